/*
 * A Windows Forms dialog that changes which application features are hidden by rewriting a
 * per-user Excel workbook of strings, where column 0 holds a string key and column 3 holds a
 * disable mark. Every action that overwrites that local workbook first copies the current one to
 * PMxStrings.bak in the local app-data folder. If no local workbook exists yet, the static
 * PMxProject.PMxCustoms value chooses the bundled Lite or standard workbook instead, both for the
 * backup and for loading. The disable button works as a two-click toggle keyed on the project's
 * edittingPMxStrings flag: the first click loads a sample project, and the second writes the
 * collected disabledStrings and exits. The other buttons replace the workbook with the defaults or
 * the Lite set, export the current marks to a chosen file, or merge a chosen file in; the new
 * settings take effect on the next start.
 */
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public class EditPMxStrings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts as the caller's project; loadTestProject replaces it with a newly opened project
        /// that keeps the same string library.
        /// </summary>
        private PMxProject m_Project;
        /// <summary>
        /// The main form, used to rename its customization menu item and to clear and reload
        /// projects.
        /// </summary>
        private frmMain m_frmMain;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDisableFunction;
        private System.Windows.Forms.Button btnDefaultFunctions;
        private System.Windows.Forms.Button btnGoLite;
        private System.Windows.Forms.Button btnLoadStrings;
        private System.Windows.Forms.Button btnSavePMxStrings;

        /// <summary>
        /// Both captions are set from the project's edittingPMxStrings flag, so reopening the
        /// dialog in the middle of a customization session shows the "Stop" wording; this replaces
        /// the caption set in InitializeComponent.
        /// </summary>
        public EditPMxStrings(PMxProject proj, frmMain frmM)
        {
            InitializeComponent();
            m_Project = proj;
            m_frmMain = frmM;
            if (!m_Project.edittingPMxStrings)
            {
                btnDisableFunction.Text = "Start disabling functionalities";
                frmM.toolStripMenuCustmPMx.Text = "Customize PMx";
            }
            else
            {
                btnDisableFunction.Text = "Stop disabling functionalities";
                frmM.toolStripMenuCustmPMx.Text = "End PMx customization";
            }
        }

        /// <summary>
        /// The project flag chooses the mode: while editing, this click offers to save the marks
        /// and then ends editing; otherwise it offers to start editing. The form closes after
        /// either path.
        /// </summary>
        public void btnDisableFunction_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                try
                {
                    // On No, nothing is written, but the code after the try block still turns
                    // editing mode off, so the collected marks are not kept for a later save.
                    if (System.Windows.Forms.MessageBox.Show("Do you want to save the disabled/enabled functionalities?", "EditFunctionalities", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        //save copy of current file
                        String strFile = m_Project.LocalPMxStringsFile;
                        // The backup is written before the workbook is touched, so a failed save
                        // still leaves a copy of the last workbook.
                        if (System.IO.File.Exists(strFile))
                        {
                            System.IO.File.Copy(strFile, System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                        }
                        else
                        {
                            if (PMxProject.PMxCustoms == "Lite")
                            {
                                System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                            }
                            else
                            {
                                System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                            }
                        }

                        //load current excel into grid
                        C1FlexGrid grdStrings = new C1FlexGrid();
                        if (System.IO.File.Exists(strFile))
                        {
                            grdStrings.LoadExcel(strFile, FileFlags.KeepUserAttributes);
                        }
                        else
                        {
                            if (PMxProject.PMxCustoms == "Lite")
                            {
                                grdStrings.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", FileFlags.KeepUserAttributes);
                            }
                            else
                            {
                                grdStrings.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", FileFlags.KeepUserAttributes);
                            }
                        }

                        // Entry i mirrors grid row i, with an empty string for a null key, so
                        // IndexOf on a key returns its grid row directly.
                        List<String> rowHasString = new List<String>();
                        int rownumber;

                        for (int i = 0; i < grdStrings.Rows.Count; i++)
                        {
                            if (grdStrings[i, 0] != null)
                            {
                                rowHasString.Add(grdStrings[i, 0].ToString());
                            }
                            else
                            {
                                rowHasString.Add("");
                            }
                            // Existing lowercase "disable" marks are cleared so that only strings
                            // in the current disabledStrings set end up marked; any other text in
                            // column 3, such as "DISABLED", is left in place.
                            if (grdStrings[i, 3] != null)
                            {
                                if (grdStrings[i, 3].ToString() == "disable")
                                {
                                    grdStrings[i, 3] = "";
                                }
                            }
                        }

                        // For example, if "Graphs" sits in row 12 with an empty column 3, row 12
                        // gets "disable"; if "Graphs" is not in column 0, a new row is appended
                        // holding the key, two empty cells and "disable".
                        foreach (string s in m_Project.StringLibrary.disabledStrings)
                        {
                            rownumber = rowHasString.IndexOf(s);
                            if (rownumber >= 0) //found in existing PMxStrings.xls
                            {
                                // A row already marked "DISABLED" keeps that mark instead of being
                                // downgraded to "disable".
                                if (grdStrings[rownumber, 3] == null || grdStrings[rownumber, 3].ToString() != "DISABLED")
                                {
                                    grdStrings[rownumber, 3] = "disable";
                                }
                            }
                            else //add new rows to grdStrings
                            {
                                // The old row count is the index of the row about to be added;
                                // growing the count by one creates that row.
                                rownumber = grdStrings.Rows.Count;
                                grdStrings.Rows.Count = grdStrings.Rows.Count + 1;
                                grdStrings[rownumber, 0] = s;
                                grdStrings[rownumber, 1] = "";
                                grdStrings[rownumber, 2] = "";
                                grdStrings[rownumber, 3] = "disable";
                            }
                        }

                        //save grid into PMxStrings.xls
                        grdStrings.SaveExcel(strFile, FileFlags.KeepUserAttributes);
                        Cursor.Current = Cursors.Default;
                        // After a successful save the settings are stored, the project is cleared
                        // and the process ends, so the lines after the try block run only when No
                        // was chosen or an exception was caught.
                        PMxProject.PMxCustoms = " (Customized)";
                        m_Project.SavePMxSettings();
                        System.Windows.Forms.MessageBox.Show("New functionality settings will take effect the next time that PMx is opened.\n\n\r       PMx will now close.");
                        m_frmMain.ClearCurrentProject();
                        System.Environment.Exit(0);
                    }
                }
                catch
                {
                    // Any exception from copying, loading or saving lands here, and editing mode
                    // is then switched off just as on No.
                    System.Windows.Forms.MessageBox.Show("Saving edits failed. \n\n\rPossible cause is a lack of write access to the PMx program folder.\n\n\rTry running PMx in Admin mode to see if that helps.");
                }

                //turn off editpmxstrings
                m_Project.edittingPMxStrings = false;
                btnDisableFunction.Text = "Start disabling functionalities";
                m_frmMain.toolStripMenuCustmPMx.Text = "Customize PMx";
            }
            else
            {
                // Editing mode is switched on only if the user accepts both warnings and the
                // sample project loads.
                if (System.Windows.Forms.MessageBox.Show("You have entered the PMxLite zone. If you are not sure what you are doing here, escape while you still can! \n\n\rThis feature can fundamentally change how PMx works on your computer.\n\n\rNavigate around PMx and click on any features (labels, tables, graphs. etc.) that you want to hide. When you are done specifying options, return to this menu to stop, and then save or cancel your selections.", "Customizing PMx", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    if (System.Windows.Forms.MessageBox.Show("PMx will load a sample project for disabling and enabling functionalities. \n\n\rBe sure to save your existing project (if you have made any changes) before continuing with the customization.\n\n\rCancel to return to your project if you need to save changes.", "Customizing PMx", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {

                        if (loadTestProject())
                        {
                            //turn on editting of pmx settings
                            m_Project.edittingPMxStrings = true;
                            btnDisableFunction.Text = "Stop disabling functionalities";
                            m_frmMain.toolStripMenuCustmPMx.Text = "End PMx customization";
                        }
                    }
                }
            }
            Close();
        }

        /// <summary>
        /// Keeps the current string library, clears the open project and opens a fixed sample
        /// project with that library, so that clicks made while editing fill the same library's
        /// disabledStrings.
        /// </summary>
        private  bool loadTestProject()
        {
            PMxStrings pmxstrings = m_Project.StringLibrary;
            m_frmMain.ClearCurrentProject();
            try
            {
                m_Project = new PMxProject("C:\\PMxProjects\\Samples\\TestProject.pmxproj", "", pmxstrings);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("PMx could not find TestProject.pmxproj\n\n\rYou need to specify a project to be used for the customization.");
                //ask for his project
                OpenFileDialog dlg = new OpenFileDialog();
                // If the constructor above threw, m_Project was never reassigned, so this lookup
                // still uses the previous project's library.
                dlg.Filter = m_Project.StringLibrary.LookupValueFromKey("PMx Project Files") + " (*.pmxproj)|*.pmxproj";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // If the dialog is cancelled, m_Project stays the previous project object, and
                    // that object is what gets reloaded below.
                    m_Project = new PMxProject(dlg.FileName, "", pmxstrings);
                }
            }
            m_frmMain.LoadProject(m_Project);
            m_frmMain.SetTableVars();
            m_frmMain.ForceAllUpdates();
            // Every path that does not throw returns true; a failure when opening the project the
            // user picked propagates out of this method.
            return true;
        }

        /// <summary>
        /// Backs up the current workbook, overwrites the local workbook with the bundled
        /// PMxStrings.def, and marks the settings as "Standard".
        /// </summary>
        private void btnDefaultFunctions_Click(object sender, System.EventArgs e)
        {
            try
            {
                //save copy of current file
                string strFile = m_Project.LocalPMxStringsFile;
                if (System.IO.File.Exists(strFile))
                {
                    System.IO.File.Copy(strFile, System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                }
                else
                {
                    if (PMxProject.PMxCustoms == "Lite")
                    {
                        System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                    }
                    else
                    {
                        System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                    }
                }

                //copy default settings
                System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.def", strFile, true);
                System.Windows.Forms.MessageBox.Show("Default functionality settings will take effect the next time that PMx is opened.");
                PMxProject.PMxCustoms = "Standard";

                // Disable any setting currently in effect
                PMxCoreData.PMxStrings.Enabled = false;
                // Saves settings after PMxCustoms and Enabled have changed, so the stored settings
                // record "Standard".
                m_Project.SavePMxSettings();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Copying of default settings failed. \n\n\rPossible cause is a lack of write access to the folder. \n\n\rTry running PMx in Admin mode to see if that helps.");
            }
        }

        /// <summary>
        /// Same sequence as restoring defaults, except that the local workbook is overwritten with
        /// the bundled PMxLite.xls and the mode is recorded as "Lite".
        /// </summary>
        private void btnGoLite_Click(object sender, System.EventArgs e)
        {
            try
            {
                //save copy of current file
                string strFile = m_Project.LocalPMxStringsFile;
                if (System.IO.File.Exists(strFile))
                {
                    System.IO.File.Copy(strFile, System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                }
                else
                {
                    if (PMxProject.PMxCustoms == "Lite")
                    {
                        System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                    }
                    else
                    {
                        System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                    }
                }

                //copy Lite settings
                System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", strFile, true);
                PMxProject.PMxCustoms = "Lite";
                PMxCoreData.PMxStrings.Enabled = false;
                m_Project.SavePMxSettings();
                System.Windows.Forms.MessageBox.Show("PMxLite functionality settings will take effect the next time that PMx is opened.");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Copying of PMxLite setttings failed. \n\n\rPossible cause is a lack of write access to the folder. \n\n\rTry running PMx in Admin mode to see if that helps.");
            }
        }

        /// <summary>
        /// Builds the same marked grid as the disable save, starting from the local workbook or the
        /// bundled fallback, but writes it only to the file the user picks; the local workbook is
        /// not changed and no backup is made.
        /// </summary>
        private void btnSavePMxStrings_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Excel File (*.xls)|*.xls";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //load file into grid
                string strFile = m_Project.LocalPMxStringsFile;
                C1FlexGrid grdimport = new C1FlexGrid();
                if (System.IO.File.Exists(strFile))
                {
                    grdimport.LoadExcel(strFile, FileFlags.KeepUserAttributes);
                }
                else
                {
                    if (PMxProject.PMxCustoms == "Lite")
                    {
                        grdimport.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", FileFlags.KeepUserAttributes);
                    }
                    else
                    {
                        grdimport.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", FileFlags.KeepUserAttributes);
                    }
                }

                List<String> rowHasString = new List<String>();
                int rownumber;
                for (int i = 0; i < grdimport.Rows.Count; i++)
                {
                    if (grdimport[i, 0] != null)
                    {
                        rowHasString.Add(grdimport[i, 0].ToString());
                    }
                    else
                    {
                        rowHasString.Add("");
                    }
                    // As in the disable save, old "disable" marks are cleared first so the
                    // exported file reflects only the current disabledStrings.
                    if (grdimport[i, 3] != null)
                    {
                        if (grdimport[i, 3].ToString() == "disable")
                        {
                            grdimport[i, 3] = "";
                        }
                    }
                }

                foreach (string s in m_Project.StringLibrary.disabledStrings)
                {
                    rownumber = rowHasString.IndexOf(s);
                    if (rownumber >= 0) //found in existing PMxStrings.xls
                    {
                        if (grdimport[rownumber, 3] == null || grdimport[rownumber, 3].ToString() != "DISABLED")
                        {
                            grdimport[rownumber, 3] = "disable";
                        }
                    }
                    else //add new rows to grdimport
                    {
                        rownumber = grdimport.Rows.Count;
                        grdimport.Rows.Count = grdimport.Rows.Count + 1;
                        grdimport[rownumber, 0] = s;
                        grdimport[rownumber, 1] = "";
                        grdimport[rownumber, 2] = "";
                        grdimport[rownumber, 3] = "disable";
                    }
                }

                //save away
                grdimport.SaveExcel(dlg.FileName, FileFlags.KeepUserAttributes);
                // The chosen path without its extension is stored as the customization name; for
                // example, "C:\\Temp\\Mine.xls" becomes "C:\\Temp\\Mine". Replace removes every
                // ".xls" in the path, not just the last one.
                PMxProject.PMxCustoms = dlg.FileName.Replace(".xls", "");
                System.Windows.Forms.MessageBox.Show("Current customization saved in: " + dlg.FileName);
            }
            
        }
        
        /// <summary>
        /// Merges a user-chosen workbook into the local one: the local workbook, or the bundled
        /// fallback, is the base; extra header columns and matching rows come from the imported
        /// file, and the result overwrites the local workbook.
        /// </summary>
        private void btnLoadStrings_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel File (*.xls)|*.xls";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //load PMxStrings.xls into grdPMxStrings
                    string strFile = m_Project.LocalPMxStringsFile;

                    //save copy of current file
                    if (System.IO.File.Exists(strFile))
                    {
                        System.IO.File.Copy(strFile, System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                    }
                    else
                    {
                        if (PMxProject.PMxCustoms == "Lite")
                        {
                            System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                        }
                        else
                        {
                            System.IO.File.Copy(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", System.Windows.Forms.Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                        }
                    }

                    //load file into grid
                    C1FlexGrid grdimport = new C1FlexGrid();
                    // The imported file is read in full before the base is loaded; a read failure
                    // is reported by the catch below.
                    grdimport.LoadExcel(dlg.FileName, FileFlags.KeepUserAttributes);

                    //load PMxStrings.xls (or newer copy) into new grid to merge with file
                    C1FlexGrid grdOrigin = new C1FlexGrid();
                    if (System.IO.File.Exists(strFile))
                    {
                        grdOrigin.LoadExcel(strFile, FileFlags.KeepUserAttributes);
                    }
                    else
                    {
                        if (PMxProject.PMxCustoms == "Lite")
                        {
                            grdOrigin.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxLite.xls", FileFlags.KeepUserAttributes);
                        }
                        else
                        {
                            grdOrigin.LoadExcel(System.Windows.Forms.Application.StartupPath + @"\PMxStrings.xls", FileFlags.KeepUserAttributes);
                        }
                    }
                    List<String> rowHasString = new List<String>();
                    int i, j, rownumber;

                    //get list of existing strings
                    for (i = 0; i < grdOrigin.Rows.Count; i++)
                    {
                        if (grdOrigin[i, 0] != null)
                        {
                            rowHasString.Add(grdOrigin[i, 0].ToString());
                        }
                        else
                        {
                            rowHasString.Add("");
                        }
                    }

                    //find last language or comments columns and then add new translations/comments to the origin (instead of after the source/dest columns)
                    for (i = 4; i < grdimport.Cols.Count; i++)
                    {
                        if (grdimport[0, i] == null || grdimport[0, i].ToString() == "") break;
                    }
                    for (j = 4; j < grdOrigin.Cols.Count; j++)
                    {
                        if (grdOrigin[0, j] == null || grdOrigin[0, j].ToString() == "") break;
                    }

                    //add new source columns from grdimport to grdOrigin before existing destination columns (so as not to bork the file structure)
                    grdOrigin.Cols.Count = Math.Max(grdOrigin.Cols.Count, i);
                    // Only rows 0 to 2 are copied here, which treats them as the header rows; data
                    // rows start at 3 below.
                    for (int q = j; q < i; q++)
                    {
                        grdOrigin[0, q] = grdimport[0, q];
                        grdOrigin[1, q] = grdimport[1, q];
                        grdOrigin[2, q] = grdimport[2, q];
                    }

                    //add new translations in grdimport to grdOrigin
                    for (int ii = 3; ii < grdimport.Rows.Count; ii++)
                    {
                        if (grdimport[ii, 0] != null && grdimport[ii, 0].ToString() != "")
                        {
                            rownumber = rowHasString.IndexOf(grdimport[ii, 0].ToString());
                            if (rownumber >= 0) //found in existing PMxStrings.xls or newer
                            {
                                // For a matching key, column 3 is overwritten with the imported
                                // value even if that value is null, followed by the columns found
                                // only in the import.
                                grdOrigin[rownumber, 3] = grdimport[ii, 3];
                                for (int jj = j; jj < i; jj++)
                                {
                                    grdOrigin[rownumber, jj] = grdimport[ii, jj];
                                }
                            }
                            else //add new resources to grdOrigin
                            {
                                rownumber = grdOrigin.Rows.Count;
                                grdOrigin.Rows.Count = grdOrigin.Rows.Count + 1;
                                // A new row copies only the columns both grids have, so a wider
                                // import is cut off at the base's width.
                                int kmax = Math.Min(grdimport.Cols.Count, grdOrigin.Cols.Count);
                                for (int k = 0; k < kmax; k++)
                                {
                                    grdOrigin[rownumber, k] = grdimport[ii, k];
                                }
                            }
                        }
                    }

                    //save away
                    grdOrigin.SaveExcel(strFile, FileFlags.KeepUserAttributes);
                    // Stores the imported file's path without ".xls" as the customization name, as
                    // the save button does.
                    PMxProject.PMxCustoms = dlg.FileName.Replace(".xls", "");
                    System.Windows.Forms.MessageBox.Show("New functionality settings will take effect the next time that PMx is opened.");
                }
                catch
                {
                    // Both the backup and the final save write to disk, so a write failure in
                    // either one ends up here.
                    System.Windows.Forms.MessageBox.Show("Loading PMxStrings from your file failed. \n\n\rPossible cause is a lack of write access to the folder. \n\n\rTry running PMx in Admin mode to see if that helps.");
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer component container only on explicit disposal; the base class
            // handles the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the fixed layout and connects each of the five buttons to its Click handler
        /// above; the disable button's caption set here is always replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDisableFunction = new System.Windows.Forms.Button();
            this.btnDefaultFunctions = new System.Windows.Forms.Button();
            this.btnGoLite = new System.Windows.Forms.Button();
            this.btnLoadStrings = new System.Windows.Forms.Button();
            this.btnSavePMxStrings = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(48, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(690, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "This window allows you to customize PMx by disabling some PMx functionalities.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(252, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(196, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "What do you want to do?";
            // 
            // btnDisableFunction
            // 
            this.btnDisableFunction.Location = new System.Drawing.Point(233, 108);
            this.btnDisableFunction.Name = "btnDisableFunction";
            this.btnDisableFunction.Size = new System.Drawing.Size(290, 38);
            this.btnDisableFunction.TabIndex = 2;
            this.btnDisableFunction.Text = "Disable some functionalities";
            this.btnDisableFunction.UseVisualStyleBackColor = true;
            this.btnDisableFunction.Click += new System.EventHandler(this.btnDisableFunction_Click);
            // 
            // btnDefaultFunctions
            // 
            this.btnDefaultFunctions.Location = new System.Drawing.Point(233, 152);
            this.btnDefaultFunctions.Name = "btnDefaultFunctions";
            this.btnDefaultFunctions.Size = new System.Drawing.Size(290, 35);
            this.btnDefaultFunctions.TabIndex = 3;
            this.btnDefaultFunctions.Text = "Restore PMx defaults";
            this.btnDefaultFunctions.UseVisualStyleBackColor = true;
            this.btnDefaultFunctions.Click += new System.EventHandler(this.btnDefaultFunctions_Click);
            // 
            // btnGoLite
            // 
            this.btnGoLite.Location = new System.Drawing.Point(233, 193);
            this.btnGoLite.Name = "btnGoLite";
            this.btnGoLite.Size = new System.Drawing.Size(290, 31);
            this.btnGoLite.TabIndex = 4;
            this.btnGoLite.Text = "Go Lite";
            this.btnGoLite.UseVisualStyleBackColor = true;
            this.btnGoLite.Click += new System.EventHandler(this.btnGoLite_Click);
            // 
            // btnLoadStrings
            // 
            this.btnLoadStrings.Location = new System.Drawing.Point(233, 266);
            this.btnLoadStrings.Name = "btnLoadStrings";
            this.btnLoadStrings.Size = new System.Drawing.Size(290, 30);
            this.btnLoadStrings.TabIndex = 5;
            this.btnLoadStrings.Text = "Load settings from a file";
            this.btnLoadStrings.UseVisualStyleBackColor = true;
            this.btnLoadStrings.Click += new System.EventHandler(this.btnLoadStrings_Click);
            // 
            // btnSavePMxStrings
            // 
            this.btnSavePMxStrings.Location = new System.Drawing.Point(233, 230);
            this.btnSavePMxStrings.Name = "btnSavePMxStrings";
            this.btnSavePMxStrings.Size = new System.Drawing.Size(290, 30);
            this.btnSavePMxStrings.TabIndex = 6;
            this.btnSavePMxStrings.Text = "Save current settings to a file";
            this.btnSavePMxStrings.UseVisualStyleBackColor = true;
            this.btnSavePMxStrings.Click += new System.EventHandler(this.btnSavePMxStrings_Click);
            // 
            // EditPMxStrings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(903, 318);
            this.Controls.Add(this.btnSavePMxStrings);
            this.Controls.Add(this.btnLoadStrings);
            this.Controls.Add(this.btnGoLite);
            this.Controls.Add(this.btnDefaultFunctions);
            this.Controls.Add(this.btnDisableFunction);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "EditPMxStrings";
            this.Text = "Customization";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
