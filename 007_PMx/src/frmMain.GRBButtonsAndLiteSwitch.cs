/*
 * Handles several main-form actions: opening the GRB view/edit dialog and resetting GRB state when
 * it closes, opening GRB details, switching between Lite and standard string files, exporting
 * checked rows of the selection grid to a text file, flagging selection-grid edits, and disposing
 * components. The shared grbVM is built lazily by setSelectedGRBvm when null and set back to null
 * when the edit dialog closes, so each opening starts from a fresh view model.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;
using C1.Win.C1FlexGrid;
using MathNet.Numerics.RootFinding;
using MathNet.Numerics.LinearAlgebra;
using PMxCoreData;
using Genetics;
using Overview;
using Demography;
using Goals;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Distributions;
using C1.Win.C1Chart;
using MateRx;

namespace PMx
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The FormClosing handler is attached before the founder check, but when the founder
        /// setting is off only the warning appears and the dialog is never shown.
        /// </summary>
        private void btnGRBfromTable_Click(object sender, EventArgs e)
        {
            if (grbVM == null)
                setSelectedGRBvm();
            frmGRBViewEdit G = new frmGRBViewEdit(this, grbVM);
            G.FormClosing += FrmGRBViewEdit_FormClosing;
            if (!grbVM.GenFounderSetting)
            {
                PMxWarning PW = new PMxWarning("Change Settings in Genetics to Include Founders in the Calculations");
                PW.DisplayMessage();
                return;
            }
            G.ShowDialog();
        }

        private void btnGRBdetails_Click(object sender, EventArgs e)
        {
            frmGRBdetails G = new frmGRBdetails(this);
            G.ShowDialog();
        }

        /// <summary>
        /// Reloads the population GRB lists and files, clears data and selections, and discards
        /// unsaved grbVM changes before nulling it, so the next edit click rebuilds it through
        /// setSelectedGRBvm.
        /// </summary>
        private void FrmGRBViewEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            GetPopGRBs();
            GetPopGRBFiles();
            ClearDataFM();
            SelectedGRBs.Clear();
            grbVM.DontSaveChanges();
            grbVM = null;
            initializePopGRBList();
        }

        /// <summary>
        /// The menu text holds the current mode: "PMxLite" means standard is active and a click
        /// offers Lite, and any other text offers the return to standard.
        /// </summary>
        private void goLiteToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            try
            {
                // A backup to PMxStrings.bak in the local user app-data folder is always made
                // first, even if the user then answers No; when no current strings file exists,
                // the shipped file for the current mode is backed up instead.
                string sCurrentStringFile = m_Project.LocalPMxStringsFile;
                if (File.Exists(sCurrentStringFile))
                    File.Copy(sCurrentStringFile, Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                else if (goLiteToolStripMenuItem.Text == "PMxLite")
                    File.Copy(Application.StartupPath + "\\PMxStrings.xls", Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                else
                    File.Copy(Application.StartupPath + "\\PMxLite.xls", Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);

                if (goLiteToolStripMenuItem.Text == "PMxLite")
                {
                    if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Are you sure that you want to switch to default PMxLite?"), m_Project.StringLibrary.LookupValueFromKey("Go Lite"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        File.Copy(Application.StartupPath + "\\PMxLite.xls", sCurrentStringFile, true);
                        PMxProject.PMxCustoms = "Lite";
                        goLiteToolStripMenuItem.Text = "Full PMx";
                        MessageBox.Show("PMxLite functionality settings will take effect the next time that PMx is opened.");
                    }
                }
                else
                {
                    if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Are you sure that you want to switch to default PMx?"), m_Project.StringLibrary.LookupValueFromKey("Go Lite"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        File.Copy(Application.StartupPath + "\\PMxStrings.def", sCurrentStringFile, true);
                        PMxProject.PMxCustoms = "Standard";
                        goLiteToolStripMenuItem.Text = "PMxLite";
                        MessageBox.Show("Default PMx functionality settings will take effect the next time that PMx is opened.");
                    }
                }
                // Runs whichever answer was given, so PMxStrings is disabled and settings are
                // saved even when nothing was switched; any copy or save exception lands in the
                // write-access message below.
                PMxStrings.Enabled = false;
                m_Project.SavePMxSettings();
            }
            catch
            {
                MessageBox.Show("Copying of PMx settings failed. \n\n\rPossible cause is a lack of write access to the folder. \n\n\rTry running PMx in Admin mode to see if that helps.");
            }
        }

        /// <summary>
        /// In strings-editing mode a real button click may be taken over by editPMxBtn, which ends
        /// the export.
        /// </summary>
        private void btnSelectionFullExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
                if (sender != null)
                    if (m_Project.editPMxBtn(Name, (Button)sender))
                        return;

            if (radioSelection.Checked)
            {
                // With radioSelection checked, the full export handles everything and this method
                // writes nothing.
                btnExportFullAll_Click(null, null);
                return;
            }
            StreamWriter file;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Specify file to save ";

            // iCol picks the boolean grid column whose ticked rows are exported: Life Table 1,
            // Selected 2, DemManaged 3, and 4 for GenManaged or when no option is checked.
            int iCol = 4;
            if (radioLT.Checked)
            {
                saveFileDialog.Title += "Life Table list";
                iCol = 1;
            }
            else if (radioGHistory.Checked)
            {
                saveFileDialog.Title += "Selected list";
                iCol = 2;
            }
            else if (radioDManage.Checked)
            {
                saveFileDialog.Title += "DemManaged list";
                iCol = 3;
            }
            else if (radioGManage.Checked)
            {
                saveFileDialog.Title += "GenManaged list";
            }

            saveFileDialog.Filter = "TXT files (*.txt)|*.txt";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is overwritten, not appended to.
                    file = new StreamWriter(saveFileDialog.FileName, false);
                }
                catch
                {
                    MessageBox.Show("Cannot access file: " + saveFileDialog.FileName);
                    return;
                }
            }
            else
                return;
            try
            {
                // Row 0 is the header, so rows start at 1; each row whose iCol cell is true writes
                // its column 0 value as one line, so DemManaged with rows 2 and 5 ticked gives a
                // two-line file.
                for (int j = 1; j < fgSelection.Rows.Count; j++)
                {
                    if (((bool)fgSelection[j, iCol]))
                    {
                        file.WriteLine((fgSelection[j, 0]).ToString() );
                    }
                }
                file.Close();
            }
            catch
            {
                MessageBox.Show("Cannot write to file: " + saveFileDialog.FileName);
                return;
            }
        }

        /// <summary>
        /// While settingSelectionUp is true the grid is being filled by code, so those changes are
        /// not counted as user edits.
        /// </summary>
        private void fgSelection_CellChanged(object sender, RowColEventArgs e)
        {
            if (settingSelectionUp)
                return;

            SelectionChanged = true;
        }

        /// <summary>
        /// Disposes the designer components container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
