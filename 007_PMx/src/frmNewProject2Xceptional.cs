/*
 * Collects the extra input files for a new project in one dialog: a male/female PRN life-table
 * pair, demography and genetics move-record CSVs, or stage projection matrices, plus census, UDF,
 * association and region files. The constructor sets the heading from whether the primary data
 * already had moves and locks fields for file types already read. The three radio buttons pick one
 * demographic mode, and radioCheckChanged and the checkbox handlers keep the other controls
 * consistent with it. On Create, btnOK_Click runs its checks, including
 * ValidateGenericStageMatrices and InputFilesCanBeCopied. It then resets the Project file names,
 * copies each chosen file into WorkingFolder, records the bare names and stage flags on Project,
 * and sets DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using PMxCoreData;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics;

namespace PMx
{
    /// <summary>
    /// A modal wizard step. InitializeComponent gives the Back button DialogResult.Cancel and the
    /// Cancel button DialogResult.Abort, and Create ends with DialogResult.OK only when all checks
    /// pass and every copy completes. Some Project values are written before the checks finish:
    /// IsNewProject at the start of btnOK_Click, and GenericStageProIntDuration before the matrices
    /// are validated. Those values stay set even if the form is left open after a failed check.
    /// </summary>
    public class frmNewProject2Xceptional : Form
    {
        /// <summary>
        /// The project passed to the constructor. It supplies the string library, InputFolder and
        /// WorkingFolder, and the string-editing hooks, and it receives every file name and flag
        /// chosen here. All handlers read and write this one object.
        /// </summary>
        PMxProject Project;

        /// <summary>
        /// Designer container released in Dispose. InitializeComponent as written never assigns it,
        /// so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnRegionFile;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtRegionFile;
        private System.Windows.Forms.Button btnAssocFile;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtAssocFile;
        private System.Windows.Forms.Button btnUDFFile;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtUDFFile;
        private System.Windows.Forms.Label lblDemogInput;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnCensus1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCensus1;
        /// <summary>
        /// Monoecious flag. It starts disabled, is enabled only by radioCheckChanged (CSV or
        /// matrices mode) or checkBoxAgeBasedStages_CheckChanged, and in matrices mode it hides the
        /// male matrix row and sends the female boxes to the Mono file names.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxMonoecious;
        private System.Windows.Forms.CheckBox checkBoxAgeBasedStages;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Holds the stage labels box and the four matrix boxes. Its female/male labels and the
        /// male row are hidden while monoecious is checked.
        /// </summary>
        private System.Windows.Forms.GroupBox boxProjectionMatrices;
        private System.Windows.Forms.Button btnStageLabels;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtStageLabels;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnMaleFecundities;
        private System.Windows.Forms.Button btnFemaleFecundities;
        private System.Windows.Forms.Button btnMaleTransitions;
        private System.Windows.Forms.Button btnFemaleTransitions;
        private System.Windows.Forms.TextBox txtMaleFecundities;
        private System.Windows.Forms.TextBox txtMaleTransitions;
        private System.Windows.Forms.TextBox txtFemaleFecundities;
        private System.Windows.Forms.TextBox txtFemaleTransitions;
        /// <summary>
        /// One of the three mode radios. All three share radioCheckChanged for CheckedChanged and
        /// radio_Click for string editing.
        /// </summary>
        private System.Windows.Forms.RadioButton radioProjectionMatrices;
        /// <summary>
        /// Holds the demography and genetics CSV rows. In matrices mode the group stays enabled but
        /// the demography row (label2, txtDCSV, btnDCSV) is disabled, leaving only the genetics
        /// CSV.
        /// </summary>
        private System.Windows.Forms.GroupBox boxCSVs;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnGCSV;
        private System.Windows.Forms.TextBox txtGCSV;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDCSV;
        /// <summary>
        /// Typing or browsing here raises txtDCSV_TextChanged, which fills txtGCSV when that box is
        /// empty.
        /// </summary>
        private System.Windows.Forms.TextBox txtDCSV;
        private System.Windows.Forms.GroupBox boxPRNs;
        private System.Windows.Forms.TextBox txtFemalePRN;
        private System.Windows.Forms.Button btnFemalePRN;
        private System.Windows.Forms.Button btnMalePRN;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMalePRN;
        private System.Windows.Forms.RadioButton radioCSV;
        private System.Windows.Forms.RadioButton radioPRN;
        /// <summary>
        /// Generic-stages flag. radioCheckChanged checks and enables it only in matrices mode, and
        /// checkBoxStages_CheckChanged refuses to let it be unchecked there.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxStages;
        private System.Windows.Forms.Label lblProInt;
        /// <summary>
        /// Projection interval length. btnOK_Click parses it as an int only in matrices mode and
        /// stores it as GenericStageProIntDuration.
        /// </summary>
        private System.Windows.Forms.TextBox txtProIntDuration;
        /// <summary>
        /// Unit list filled by radioCheckChanged with the first five AgeClassUnitType members in
        /// value order. btnOK_Click casts SelectedIndex straight back to that enum, so item order
        /// must match the enum values.
        /// </summary>
        private System.Windows.Forms.ComboBox cboProIntUnit;

        public frmNewProject2Xceptional(PMxProject proj)
        {
            // Must run first: every line below sets properties on controls that
            // InitializeComponent creates.
            InitializeComponent();

            Project = proj;

            // The heading text depends on hasMoves. With moves already in the primary data, the
            // extra demography is labelled optional and a default census file is looked for.
            // Without moves it is labelled required.
            lblDemogInput.Text = Project.StringLibrary.LookupValueFromKey("Demography Input Files");
            if (Project.GenPopulation.hasMoves)
            {
                lblDemogInput.Text += " (" + Project.StringLibrary.LookupValueFromKey("Optional -- specify additional demographic data") + ")";

                // InputFolder is joined to the name with no separator added. The census box is
                // prefilled only if that exact joined path exists.
                string censusFile1 = proj.InputFolder + "PMXCENS.CSV"; //default first census file
                if (File.Exists(censusFile1))
                    txtCensus1.Text = censusFile1;
            }
            else
                lblDemogInput.Text += " (" + Project.StringLibrary.LookupValueFromKey("Required -- demographic data were not included in the Primary file") + ")";

            // Chained assignment: Checked is set to false, and that same value then sets Enabled.
            // No mode is selected at start, so all three file groups and the interval controls
            // stay disabled until a radio is picked.
            boxPRNs.Enabled = radioPRN.Checked = false;
            boxCSVs.Enabled = radioCSV.Checked = false;
            boxProjectionMatrices.Enabled = radioProjectionMatrices.Checked = false;
            lblProInt.Enabled = false;
            txtProIntDuration.Enabled = false;
            cboProIntUnit.Enabled = false;

            // For each of associations, regions and UDFs already read from the primary input, the
            // text box and its browse button are disabled. The box stays empty, so btnOK_Click and
            // InputFilesCanBeCopied skip that file.
            if (proj.GenPopulation.readIAssocs)
            {
                txtAssocFile.Enabled = false;
                btnAssocFile.Enabled = false;
            }

            if (proj.GenPopulation.readRegion)
            {
                txtRegionFile.Enabled = false;
                btnRegionFile.Enabled = false;
            }

            if (proj.GenPopulation.readUDFs)
            {
                txtUDFFile.Enabled = false;
                btnUDFFile.Enabled = false;
            }

            btnOK.Focus();
        }

        /// <summary>
        /// Receives keys from any focused control because InitializeComponent sets KeyPreview to
        /// true. F1 opens the help topic for this step.
        /// </summary>
        private void frmNewProject2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PMxHelp.LaunchHelp("NewProject2Xceptional");
            }
        }

        /// <summary>
        /// Steps run in a fixed order: the no-demography prompt, the matrices-mode checks, the copy
        /// pre-check, clearing the file names, the copies, the flags, and finally DialogResult.
        /// Each early return leaves the dialog open with the user's entries intact. Setting
        /// DialogResult at the end closes the modal form with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Project.IsNewProject = true;

            //Warning (if demography information doesn't exist)
            if (!Project.GenPopulation.hasMoves &&
                (txtDCSV.Text.Trim() == ""))
            {
                // The prompt appears only when all of these hold: the primary data have no moves,
                // there is no demography CSV, the PRN pair is incomplete (either box blank), and
                // all four matrix boxes are empty. Example: a female PRN with a blank male PRN and
                // no matrices still prompts. Answering No returns, and Yes carries on without
                // demographic files.
                if (txtFemalePRN.Text.Trim() == "" || txtMalePRN.Text.Trim() == "") //no census file and no demography file
                {
                    if (txtFemaleTransitions.Text.Trim() == "" && txtFemaleFecundities.Text.Trim() == "" &&
                        txtMaleTransitions.Text.Trim() == "" && txtMaleFecundities.Text.Trim() == "") //no additional stage-based demography file
                    {
                        if (MessageBox.Show(Project.StringLibrary.LookupValueFromKey("The primary input file you selected doesn't have adequate demographic information.  You must either add additional demographic input files or continue without Demography.  Would you like to continue without Demography?"), Project.StringLibrary.LookupValueFromKey("Warning"), MessageBoxButtons.YesNo) == DialogResult.No)
                            return;
                    }
                }
            }

            // Reused for each file in turn during the copy sequence below.
            string FileName;
            // Stage checks run only in projection-matrix mode. In the other modes the stage labels
            // and matrix boxes are cleared by radioCheckChanged, so they add nothing.
            if (radioProjectionMatrices.Checked)
            {
                if(txtStageLabels.Text.Trim() == "")
                {
                    MessageBox.Show(Project.StringLibrary.LookupValueFromKey("Stage labels must be provided for stage-based demography."), Project.StringLibrary.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                    return;
                }

                // Each transition/fecundity pair must be both filled or both blank. Example: a
                // female transitions file with a blank female fecundities box shows the warning
                // and returns. The four-way test below covers the same female pair, and in
                // monoecious mode the male boxes are cleared and hidden, so their terms are false.
                if (checkBoxMonoecious.Checked)
                {
                    if ((txtFemaleTransitions.Text.Trim() == "" && txtFemaleFecundities.Text.Trim() != "") || (txtFemaleTransitions.Text.Trim() != "" && txtFemaleFecundities.Text.Trim() == ""))
                    {
                        MessageBox.Show(Project.StringLibrary.LookupValueFromKey("Both a transition matrix and a fecundity matrix must be provided for stage-based demography."), Project.StringLibrary.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                        return;
                    }
                }

                if (
                    (txtFemaleTransitions.Text.Trim() == "" && txtFemaleFecundities.Text.Trim() != "") ||
                    (txtFemaleTransitions.Text.Trim() != "" && txtFemaleFecundities.Text.Trim() == "") ||
                    (txtMaleTransitions.Text.Trim() == "" && txtMaleFecundities.Text.Trim() != "") ||
                    (txtMaleTransitions.Text.Trim() != "" && txtMaleFecundities.Text.Trim() == "")
                    )
                {
                    MessageBox.Show(Project.StringLibrary.LookupValueFromKey("Both a transition matrix and a fecundity matrix must be provided for stage-based demography."), Project.StringLibrary.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                    return;
                }

                // TryParse accepts any int, including 0 and negatives, and those are stored as
                // they are. Text that is not an int resets the box to 1 and returns, so the user
                // can accept the default on the next Create.
                int proIntDuration = 0;
                if (!int.TryParse(txtProIntDuration.Text, out proIntDuration))
                {
                    MessageBox.Show(Project.StringLibrary.LookupValueFromKey("The projection interval length for generic stage-based demography must be an integer."), Project.StringLibrary.LookupValueFromKey("Warning"), MessageBoxButtons.OK);
                    txtProIntDuration.Text = "1";
                    return;
                }

                // Stored before ValidateGenericStageMatrices runs, so the value stays on Project
                // even if that validation fails.
                Project.GenericStageProIntDuration = proIntDuration;

                // Female boxes go in as the 01 files and male boxes as the 02 files. The 02 files
                // are ignored when monoecious is checked. Blank paths, including all four blank,
                // fail the open-and-close phase inside the method, so matrices mode cannot pass
                // without matrices.
                if (!ValidateGenericStageMatrices(txtStageLabels.Text.Trim(), txtFemaleTransitions.Text.Trim(), txtMaleTransitions.Text.Trim(),
                    txtFemaleFecundities.Text.Trim(), txtMaleFecundities.Text.Trim()))
                    return;

                // The combo index maps directly to an AgeClassUnitType value because
                // radioCheckChanged adds the items in enum order. Example: index 0 maps to enum
                // value 0.
                Project.GenericStageProIntUnit = (PMxCoreData.AgeClassUnitType)cboProIntUnit.SelectedIndex;
            }

            // Runs before any Project file name is cleared or any file copied. A failure here
            // therefore leaves the Project file names from a previous Create untouched.
            if (!InputFilesCanBeCopied())
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The input files could not be validated.") + " ";
                warn.DisplayMessage();
                return;
            }

            //Clear filenames
            Project.MPrnFile = "";
            // Resets the names so a mode not chosen this time leaves no name from an earlier pass.
            // UDFFile and Census1File are not reset here and are only overwritten when their box
            // is filled. AssocFiles and RegionFiles are lists that each successful copy appends
            // to. MovesFile and GMovesFile are cleared but no branch below assigns them.
            Project.FPrnFile = "";
            Project.MovesFile = "";
            Project.CSVFile = "";
            Project.GMovesFile = "";
            Project.GCSVFile = "";
            Project.StageDescriptionFile = "";
            Project.MStageTransitionsFile = "";
            Project.FStageTransitionsFile = "";
            Project.MStageFecundityFile = "";
            Project.FStageFecundityFile = "";
            Project.MonoStageTransitionsFile = "";
            Project.MonoStageFecundityFile = "";

            FileName = txtMalePRN.Text.Trim();
            if (FileName != "")
            {
                // Substring from LastIndexOfAny keeps the leading backslash (or slash), so the copy
                // target is WorkingFolder followed directly by it. The stored name uses +1 to drop it.
                // Example: "C:\in\mstud.prn" is copied to WorkingFolder + "\mstud.prn" and stored
                // as "mstud.prn". Each path must contain a backslash or slash. Copies overwrite, so two
                // inputs with the same file name leave only the later one.
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.MPrnFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // Same copy-and-store pattern as the male PRN above: the copy keeps the leading
            // separator, and the stored name drops it.
            FileName = txtFemalePRN.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.FPrnFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // The demography CSV goes to CSVFile. Only CSV mode enables this box, and it is blank
            // in matrices mode.
            FileName = txtDCSV.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.CSVFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // The genetics CSV goes to GCSVFile. txtDCSV_TextChanged may have filled this box with
            // the demography path itself, in which case the same file is copied twice and named in
            // both properties.
            FileName = txtGCSV.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.GCSVFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // The stage labels box is filled only in matrices mode, because radioCheckChanged
            // clears it on every mode change.
            FileName = txtStageLabels.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.StageDescriptionFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // With monoecious checked, the female boxes become the single Mono transitions and
            // fecundity files and the F names stay blank. Otherwise they become the female stage
            // files.
            if (checkBoxMonoecious.Checked)
            {
                FileName = txtFemaleTransitions.Text.Trim();
                if (FileName != "")
                {
                    System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                    Project.MonoStageTransitionsFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                }

                FileName = txtFemaleFecundities.Text.Trim();
                if (FileName != "")
                {
                    System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                    Project.MonoStageFecundityFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                }
            }
            else
            {
                FileName = txtFemaleTransitions.Text.Trim();
                if (FileName != "")
                {
                    System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                    Project.FStageTransitionsFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                }

                FileName = txtFemaleFecundities.Text.Trim();
                if (FileName != "")
                {
                    System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                    Project.FStageFecundityFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                }
            }

            // In monoecious matrices mode the male boxes were cleared and hidden by
            // checkBoxMonoecious_CheckChanged, so these two copies are skipped.
            FileName = txtMaleTransitions.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.MStageTransitionsFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            FileName = txtMaleFecundities.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.MStageFecundityFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            FileName = txtUDFFile.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.UDFFile = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // Appended rather than assigned. The name is added to the project's association list,
            // as the region file is below.
            FileName = txtAssocFile.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.AssocFiles.Add(FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
            }

            FileName = txtRegionFile.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.RegionFiles.Add(FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1));
            }

            Project.GenPopulation.AddDemogData = Project.AddData;

            FileName = txtCensus1.Text.Trim();
            if (FileName != "")
            {
                System.IO.File.Copy(FileName, Project.WorkingFolder + FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                Project.Census1File = FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }

            // The flags are copied from the checkboxes as they stand at Create.
            Project.MonoeciousDemo = checkBoxMonoecious.Checked;

            Project.GenericStages = checkBoxStages.Checked;
            Project.AgeBasedStages = checkBoxAgeBasedStages.Checked;
            
            // IsDemogStages is only ever set to true here. If neither stage option is checked, it
            // keeps whatever value it already had.
            if (Project.GenericStages || Project.AgeBasedStages)
                Project.GenPopulation.IsDemogStages = true;

            // Assigning DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns false when any path to be copied is missing, has no backslash or slash, or
        /// already names its own copy target in the working folder.
        /// </summary>
        private bool InputFilesCanBeCopied()
        {
            // These thirteen boxes are the same ones btnOK_Click copies. A new file box must be
            // added here as well, or it skips this pre-check. Blank boxes are skipped.
            foreach (TextBox txt in new TextBox[] { txtMalePRN, txtFemalePRN, txtDCSV, txtGCSV, txtStageLabels, txtFemaleTransitions, txtFemaleFecundities, txtMaleTransitions, txtMaleFecundities, txtUDFFile, txtAssocFile, txtRegionFile, txtCensus1 })
            {
                string fileName = txt.Text.Trim();
                if (fileName == "")
                    continue;
                // Without a backslash or slash, LastIndexOfAny returns -1, and the Substring(-1)
                // in btnOK_Click would throw ArgumentOutOfRangeException. A nonexistent file is
                // rejected here as well.
                if (fileName.LastIndexOfAny(new char[] { '\\', '/' }) < 0 || !File.Exists(fileName))
                    return false;
                // The target is built exactly as in btnOK_Click: WorkingFolder followed by the
                // separator and the file name.
                string target = Project.WorkingFolder + fileName.Substring(fileName.LastIndexOfAny(new char[] { '\\', '/' }));
                // GetFullPath resolves relative segments, and the comparison ignores case.
                // Example: with WorkingFolder "C:\work", the path "c:\Work\f.prn" resolves to the
                // same file as its target "C:\work\f.prn" and is refused.
                if (string.Equals(Path.GetFullPath(fileName), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Works in two phases. First it opens and closes each needed file to confirm it can be
        /// read. Then it parses each file, skipping any line that contains "*". Each matrix must
        /// have exactly as many rows as there are label lines, and each row as many non-empty comma
        /// fields. Each transition matrix T must also give a determinant of I − T outside ±1e-10.
        /// Fecundity values are only counted, never parsed as numbers. It returns false after
        /// showing a warning for the first failure.
        /// </summary>
        private bool ValidateGenericStageMatrices(string stageLabelsFile, string transitionsFile01, string transitionsFile02, string fecunditiesFile01, string fecunditiesFile02)
        {
            StreamReader sr;
            string aLine;

            try
            {
                // Any open failure, including a blank path (which StreamReader rejects), lands in
                // the catch below. The male 02 files are opened only when monoecious is unchecked.
                sr = new StreamReader(stageLabelsFile);
                sr.Close();
                sr = new StreamReader(transitionsFile01);
                sr.Close();
                sr = new StreamReader(fecunditiesFile01);
                sr.Close();
                if (!checkBoxMonoecious.Checked)
                {
                    sr = new StreamReader(transitionsFile02);
                    sr.Close();
                    sr = new StreamReader(fecunditiesFile02);
                    sr.Close();
                }
            }
            catch
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("One or more files needed to initialize generic stages is missing or could not be read."));
                warn.DisplayMessage();

                return false;
            }

            // Any exception in the parsing phase, such as a non-numeric cell or an index error,
            // falls to the generic "could not be validated" catch.
            try
            {
                char[] delimiter = new char[] { ',' };
                string[] arrIn;

                //Load Stage Labels
                sr = new StreamReader(stageLabelsFile);
                List<string> stageLabels = new List<string>();

                while (!sr.EndOfStream)
                {
                    aLine = sr.ReadLine();
                    // Lines containing "*" anywhere are skipped, here and in every matrix file.
                    if (!aLine.Contains("*"))
                    {
                        // RemoveEmptyEntries drops blank fields. An empty or comma-only line gives
                        // an empty array, so arrIn[0] throws and the outer catch reports the files
                        // as not validated.
                        arrIn = aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        if (arrIn[0].Trim() != "")
                            stageLabels.Add(aLine);
                    }
                }
                sr.Close();
                // The stage count is the number of non-comment label lines. The whole line is
                // stored, but only the count is used below.
                int nStageLabels = stageLabels.Count;

                //Load Transitions Matrix 
                sr = new StreamReader(transitionsFile01);
                List<string[]> transitionsMatrix01 = new List<string[]>();
                while (!sr.EndOfStream)
                {
                    aLine = sr.ReadLine();
                    if (!aLine.Contains("*"))
                    {
                        arrIn = aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        // Checks the column count of each row. Example: with 3 labels, the row
                        // "0.1,0.2" has 2 fields and is rejected. Because empty entries are
                        // removed, "0.1,,0.2" also counts as 2.
                        if (arrIn.Length != nStageLabels)
                        {
                            PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                            warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The dimentions of one or more of the projection matrices don't match the number of stages in the Stage Labels file.");
                            warn.DisplayMessage();
                            return false;
                        }
                        transitionsMatrix01.Add(arrIn);
                    }
                }
                sr.Close();

                //Load Fecundities Matrix 
                sr = new StreamReader(fecunditiesFile01);
                List<string[]> fecunditiesMatrix01 = new List<string[]>();
                
                while (!sr.EndOfStream)
                {
                    aLine = sr.ReadLine();
                    if (!aLine.Contains("*"))
                    {
                        arrIn = aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                        if (arrIn.Length != nStageLabels)
                        {
                            PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                            warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The dimentions of one or more of the projection matrices don't match the number of stages in the Stage Labels file.");
                            warn.DisplayMessage();
                            return false;
                        }
                        fecunditiesMatrix01.Add(arrIn);
                    }
                }
                sr.Close();

                //Load additional matrices if the input is for demography of sexes
                List<string[]> transitionsMatrix02 = new List<string[]>();
                List<string[]> fecunditiesMatrix02 = new List<string[]>();
                
                if (!checkBoxMonoecious.Checked)
                {
                    sr = new StreamReader(transitionsFile02);
                    while (!sr.EndOfStream)
                    {
                        aLine = sr.ReadLine();
                        if (!aLine.Contains("*"))
                        {
                            arrIn = aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                            if (arrIn.Length != nStageLabels)
                            {
                                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The dimentions of one or more of the projection matrices don't match the number of stages in the Stage Labels file.");
                                warn.DisplayMessage();
                                return false;
                            }
                            transitionsMatrix02.Add(arrIn);
                        }
                    }
                    sr.Close();

                    sr = new StreamReader(fecunditiesFile02);
                    while (!sr.EndOfStream)
                    {
                        aLine = sr.ReadLine();
                        if (!aLine.Contains("*"))
                        {
                            arrIn = aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                            if (arrIn.Length != nStageLabels)
                            {
                                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The dimentions of one or more of the projection matrices don't match the number of stages in the Stage Labels file.");
                                warn.DisplayMessage();
                                return false;
                            }
                            fecunditiesMatrix02.Add(arrIn);
                        }
                    }
                }

                // The row count is checked only after all files are read. Example: 3 labels and 4
                // data rows in the transitions file passes every column check but fails here. The
                // 02 lists stay empty and are not compared when monoecious is checked.
                if (transitionsMatrix01.Count != nStageLabels || fecunditiesMatrix01.Count != nStageLabels || (!checkBoxMonoecious.Checked && (transitionsMatrix02.Count != nStageLabels || fecunditiesMatrix02.Count != nStageLabels)))
                {
                    PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                    warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The dimentions of one or more of the projection matrices don't match the number of stages in the Stage Labels file.");
                    warn.DisplayMessage();
                    return false;
                }

                //Checks transitions females for discrepancies
                Matrix<double> transitionMonoM = Matrix<double>.Build.Dense(nStageLabels, nStageLabels, 0d);
                for (int i = 0; i < nStageLabels; i++)
                {
                    for (int j = 0; j < nStageLabels; j++)
                    {
                        transitionMonoM[i, j] = double.Parse(transitionsMatrix01[i][j].Trim());
                    }
                }

                //Fundamental Matrix for females: (I-L)^-1
                Matrix<double> identityMonoF = Matrix<double>.Build.DenseIdentity(nStageLabels, nStageLabels);
                // Example with 2 stages: T = [[0,0],[0.5,0.8]] gives I − T = [[1,0],[−0.5,0.2]]
                // with determinant 0.2, which passes. T = [[0,0],[0,1]] gives determinant 0, which
                // is refused.
                double dMono = (identityMonoF - transitionMonoM).Determinant();

                // A tolerance of ±1e-10 is used rather than an exact zero test, because the
                // determinant is a floating-point result.
                if (dMono < 0.0000000001 && dMono > -0.0000000001) //If the determinant of the fundamental matrix is 0, the Ro cannot be calculated
                {
                    PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                    warn.Message = "";
                    // The wording names the female matrix when there are two sexes and the single
                    // transition matrix when monoecious.
                    if(!checkBoxMonoecious.Checked)
                        warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("The fundamental matrix detrived from the female transition matrix has a determinant of zero; Ro cannot be calculated.") + " ";
                    else
                        warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("The fundamental matrix detrived from the transition matrix has a determinant of zero; Ro cannot be calculated.") + " ";

                    warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("Please provide a transition matrix for which Ro can be calculated.");
                    warn.DisplayMessage();

                    return false;
                }

                //Checks transitions males for discrepancies
                if(!checkBoxMonoecious.Checked)
                {
                    // Reuses the same matrix and identity, overwriting every cell with the male
                    // transitions before the same determinant test.
                    for (int i = 0; i < nStageLabels; i++)
                    {
                        for (int j = 0; j < nStageLabels; j++)
                        {
                            transitionMonoM[i, j] = double.Parse(transitionsMatrix02[i][j].Trim());
                        }
                    }

                    //Fundamental Matrix for males: (I-L)^-1
                    dMono = (identityMonoF - transitionMonoM).Determinant();

                    if (dMono < 0.0000000001 && dMono > -0.0000000001) //If the determinant of the fundamental matrix is 0, the Ro cannot be calculated
                    {
                        PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                        warn.Message = "";
                        if(!checkBoxMonoecious.Checked)
                            warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("The fundamental matrix detrived from the male transition matrix has a determinant of zero; Ro cannot be calculated.") + " ";
                        
                        warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("Please provide a transition matrix for which Ro can be calculated.");
                        warn.DisplayMessage();

                        return false;
                    }
                }

                // The finally block also closes the last reader opened. That covers the early
                // dimension-warning returns, which leave the try without reaching this line.
                sr.Close();
            }
            catch
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Input File Warning"), "");
                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("The input files could not be validated.") + " ";                    
                warn.DisplayMessage();

                return false;
            }
            finally
            {
                sr.Close();
            }

            return true;
        }

        /// <summary>
        /// Wired to CheckedChanged on all three radios, so it also runs for the radio being
        /// unchecked. Each run first resets every mode-specific box, checkbox and interval control,
        /// then enables what the checked radio needs. Switching mode therefore discards any paths
        /// already entered.
        /// </summary>
        private void radioCheckChanged(object sender, EventArgs e)
        {
            boxPRNs.Enabled = radioPRN.Checked;
            boxCSVs.Enabled = radioCSV.Checked;
            boxProjectionMatrices.Enabled = radioProjectionMatrices.Checked;
            
            txtFemalePRN.Text = txtMalePRN.Text = "";
            txtDCSV.Text = txtGCSV.Text = "";
            txtStageLabels.Text = txtFemaleTransitions.Text = txtFemaleFecundities.Text = txtMaleTransitions.Text = txtMaleFecundities.Text = "";
            // Setting Checked here can raise checkBoxMonoecious_CheckChanged. Checking it is not
            // allowed in this state, so only the false path runs.
            checkBoxMonoecious.Enabled = checkBoxMonoecious.Checked = false;
            // In matrices mode, generic stages is forced on and enabled. In any other mode it is
            // cleared and disabled. The false case runs only when matrices mode is off, so
            // checkBoxStages_CheckChanged raises no warning.
            if (radioProjectionMatrices.Checked)
                checkBoxStages.Enabled = checkBoxStages.Checked = true;
            else
                checkBoxStages.Enabled = checkBoxStages.Checked = false;

            checkBoxAgeBasedStages.Enabled = checkBoxAgeBasedStages.Checked = false;
            
            lblProInt.Enabled = false;
            txtProIntDuration.Enabled = false;
            txtProIntDuration.Text = "";
            cboProIntUnit.Enabled = false;
            // The unit list is emptied before the matrices branch refills it, so repeated mode
            // changes never duplicate its items.
            cboProIntUnit.Items.Clear();
            cboProIntUnit.Text = "";

            if (radioPRN.Checked)
            {
                checkBoxAgeBasedStages.Enabled = true;
            }

            if (radioCSV.Checked)
            {
                // Re-enables the demography CSV row that matrices mode disables inside the shared
                // boxCSVs group.
                label2.Enabled = txtDCSV.Enabled = btnDCSV.Enabled = true;
                checkBoxMonoecious.Enabled = true; 
                checkBoxAgeBasedStages.Enabled = true; //age-based for move rate calculations
            }

            if (radioProjectionMatrices.Checked)
            {
                boxCSVs.Enabled = true;
                label2.Enabled = txtDCSV.Enabled = btnDCSV.Enabled = false;
                checkBoxMonoecious.Enabled = true; //generic stages
                lblProInt.Enabled = true;
                txtProIntDuration.Enabled = true;
                cboProIntUnit.Enabled = true;

                // Adds the localized names of enum values 0 to 4 in order. This is what lets
                // btnOK_Click cast SelectedIndex back to AgeClassUnitType.
                for (int PU = 0; PU < 5; PU++)
                {
                    cboProIntUnit.Items.Add(Project.StringLibrary.LookupValueFromKey(((AgeClassUnitType)PU).ToString()));
                }

                // Defaults to years and a duration of 1, so Create works without the user touching
                // the interval.
                cboProIntUnit.SelectedIndex = Convert.ToInt32(AgeClassUnitType.years);
                txtProIntDuration.Text = "1";
            }
            
        }

        /// <summary>
        /// Monoecious may be checked only while a stage option is checked. Otherwise it warns and
        /// unchecks, which re-enters this handler with Checked false and skips the warning. In
        /// matrices mode generic stages is always checked, so monoecious is accepted there.
        /// </summary>
        private void checkBoxMonoecious_CheckChanged(object sender, EventArgs e)
        {
            if (checkBoxMonoecious.Checked && !checkBoxStages.Checked && !checkBoxAgeBasedStages.Checked)
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Demography Warning"));
                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("Monoecious demography is currently only available with one of the stage-based demography options.") + " ";
                warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("Please first select either Generic Stages or Age-based Stages.");

                warn.DisplayMessage();
                checkBoxMonoecious.Checked = false;
            }

            // In matrices mode every toggle clears all four matrix paths. Monoecious hides the
            // Female/Male labels and the male row, and unchecking it shows them again.
            if (radioProjectionMatrices.Checked) //update fields for generic stages
            {
                txtFemaleTransitions.Text = txtFemaleFecundities.Text = "";
                txtMaleTransitions.Text = txtMaleFecundities.Text = "";
                if (checkBoxMonoecious.Checked && radioProjectionMatrices.Checked)
                {
                    label7.Visible = label8.Visible = false;
                    label10.Visible = txtMaleTransitions.Visible = btnMaleTransitions.Visible = false;
                    label14.Visible = txtMaleFecundities.Visible = btnMaleFecundities.Visible = false;
                }
                if (!checkBoxMonoecious.Checked && radioProjectionMatrices.Checked)
                {
                    label7.Visible = label8.Visible = true;
                    label10.Visible = txtMaleTransitions.Visible = btnMaleTransitions.Visible = true;
                    label14.Visible = txtMaleFecundities.Visible = btnMaleFecundities.Visible = true;
                }
            }
        }

        /// <summary>
        /// Unchecking age-based stages while monoecious is on warns and clears monoecious, which
        /// itself raises checkBoxMonoecious_CheckChanged.
        /// </summary>
        private void checkBoxAgeBasedStages_CheckChanged(object sender, EventArgs e)
        {
            if (checkBoxMonoecious.Checked && !checkBoxAgeBasedStages.Checked)
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Demography Warning"));
                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("Monoecious demography is currently only available with one of the stage-based demography options.") + " ";
                warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("Please reselect Age-based Stages if demography is monoecious.");

                warn.DisplayMessage();
                checkBoxMonoecious.Checked = false;
            }

            // Enables monoecious when age-based is checked and the mode is neither PRN nor
            // matrices, which means CSV mode or no mode selected.
            if (checkBoxAgeBasedStages.Checked && !radioPRN.Checked && !radioProjectionMatrices.Checked && !radioProjectionMatrices.Checked)
                checkBoxMonoecious.Enabled = true;
        }

        /// <summary>
        /// In matrices mode generic stages cannot be turned off. The handler warns and rechecks it,
        /// and that re-entry sees Checked true and does nothing more.
        /// </summary>
        private void checkBoxStages_CheckChanged(object sender, EventArgs e)
        {
            if (radioProjectionMatrices.Checked && !checkBoxStages.Checked)
            {
                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Demography Warning"));
                warn.Message = PMxWarning.StringLibrary.LookupValueFromKey("Demography must be based on generic stages if projection matrices are provided (above).") + " ";
                warn.Message += PMxWarning.StringLibrary.LookupValueFromKey("Please select a different type of demographic input option if demography is not based on generic stages.");

                warn.DisplayMessage();
                checkBoxStages.Checked = true;
            }
        }

        /// <summary>
        /// In string-editing mode the click goes to editPMxBtn first, and the file dialog is
        /// skipped when that call returns true. Every browse handler below uses the same gate.
        /// </summary>
        private void btnMalePRN_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("PRN Files") + " (*.prn)|*.prn";

            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtMalePRN.Text = dlog.FileName;
                // Pairs the files: if the female box is empty and the chosen name starts with m or
                // M, it looks in the same folder for the name with its first letter replaced by a
                // lowercase f. Example: "C:\d\Mlion.prn" prefills "C:\d\flion.prn" if that file
                // exists.
                int pos = dlog.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                string fn = dlog.FileName.Substring(pos + 1);
                if (txtFemalePRN.Text.Trim() == "")
                    if (fn.StartsWith("m") || fn.StartsWith("M"))
                        if (File.Exists(dlog.FileName.Substring(0, pos + 1) + "f" + fn.Substring(1)))
                            txtFemalePRN.Text = dlog.FileName.Substring(0, pos + 1) + "f" + fn.Substring(1);
            }
        }

        private void btnFemalePRN_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("PRN Files") + " (*.prn)|*.prn";
            // Only this PRN dialog starts in InputFolder. The male dialog uses the system default
            // folder.
            dlog.InitialDirectory = Project.InputFolder;

            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtFemalePRN.Text = dlog.FileName;
                int pos = dlog.FileName.LastIndexOfAny(new char[] { '\\', '/' });
                string fn = dlog.FileName.Substring(pos + 1);
                // Mirror of the male pairing. Example: "C:\d\Flion.prn" prefills "C:\d\mlion.prn"
                // if that file exists.
                if (txtMalePRN.Text.Trim() == "")
                    if (fn.StartsWith("f") || fn.StartsWith("F"))
                        if (File.Exists(dlog.FileName.Substring(0, pos + 1) + "m" + fn.Substring(1)))
                            txtMalePRN.Text = dlog.FileName.Substring(0, pos + 1) + "m" + fn.Substring(1);
            }
        }

        private void btnDCSV_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtDCSV.Text = dlog.FileName;
            }
        }

        private void btnGCSV_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtGCSV.Text = dlog.FileName;
            }
        }

        /// <summary>
        /// Fills the genetics CSV only when it is empty. A demography path ending in
        /// "demographic.csv" (case-sensitive) is tried with "genetic.csv" in place of every
        /// occurrence, falling back to the demography path if that file does not exist. Any other
        /// path is copied as is. Example: "C:\d\lion_demographic.csv" gives "C:\d\lion_genetic.csv"
        /// when that file exists.
        /// </summary>
        private void txtDCSV_TextChanged(Object sender, EventArgs e)
        {
            if (txtGCSV.Text.Trim() == "")
            {
                //Try to find a matching genetic CSV
                if (txtDCSV.Text.Trim().EndsWith("demographic.csv") == true)
                {
                    txtGCSV.Text = txtDCSV.Text.Replace("demographic.csv", "genetic.csv");
                    if (File.Exists(txtGCSV.Text) == false)
                        txtGCSV.Text = txtDCSV.Text;
                }
                else
                    txtGCSV.Text = txtDCSV.Text;
            }
        }

        /// <summary>
        /// Checks the labels file before accepting it. The first comma field of each line not
        /// containing "*" must be at most 10 characters after trimming; "Juveniles01" has 11 and is
        /// refused. The path reaches txtStageLabels only if every line passes. A read error or an
        /// empty line ends in the "could not be read" warning.
        /// </summary>
        private void btnStageLabels_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";

            if (dlog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    StreamReader sr = new StreamReader(dlog.FileName);

                    string aLine;
                    char[] delimiter = new char[] { ',' };

                    while (!sr.EndOfStream)
                    {
                        aLine = sr.ReadLine();
                        if (!aLine.Contains("*"))
                        {
                            if (aLine.Split(delimiter, StringSplitOptions.RemoveEmptyEntries)[0].Trim().Length > 10)
                            {
                                PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Stage labels cannot be longer than 10 characters."));
                                warn.DisplayMessage();
                                return;
                            }
                        }
                    }
                }
                catch
                {
                    PMxWarning warn = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Stage labels file could not be read."));
                    warn.DisplayMessage();
                    return;
                }

                txtStageLabels.Text = dlog.FileName;
            }
        }

        /// <summary>
        /// Takes any CSV path with no content check. Dimensions and determinants are tested only on
        /// Create by ValidateGenericStageMatrices.
        /// </summary>
        private void btnFemaleTransitions_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtFemaleTransitions.Text = dlog.FileName;
            }
        }

        private void btnFemaleFecundities_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtFemaleFecundities.Text = dlog.FileName;
            }
        }

        private void btnMaleTransitions_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtMaleTransitions.Text = dlog.FileName;
            }
        }

        private void btnMaleFecundities_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtMaleFecundities.Text = dlog.FileName;
            }
        }

        /// <summary>
        /// Census input may be CSV or plain text. The path is copied into WorkingFolder on Create
        /// and stored as Census1File.
        /// </summary>
        private void btnCensus1_Click_1(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv|" + Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtCensus1.Text = dlog.FileName;
            }
        }

        /// <summary>
        /// UDF, association and region browsers each offer their own extension plus CSV and text.
        /// These boxes are disabled by the constructor when the primary input already supplied that
        /// file type.
        /// </summary>
        private void btnUDFFile_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("UDF Files") + " (*.udf)|*.udf|" + Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv|" + Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtUDFFile.Text = dlog.FileName;
            }
        }

        private void btnAssocFile_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("Assoc Files") + " (*.fed)|*.fed|" + Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv|" + Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtAssocFile.Text = dlog.FileName;
            }
        }

        private void btnRegionFile_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                if (Project.editPMxBtn(Name, (Button)sender)) return;

            OpenFileDialog dlog = new OpenFileDialog();
            dlog.Filter = Project.StringLibrary.LookupValueFromKey("Region Files") + " (*.rgn)|*.rgn|" + Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv|" + Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (dlog.ShowDialog() == DialogResult.OK)
            {
                txtRegionFile.Text = dlog.FileName;
            }
        }

        /// <summary>
        /// Acts only in string-editing mode, passing the clicked label to the project's label
        /// editor. Otherwise a click does nothing.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                Project.editPMxLbl(Name, (Label)sender);
        }

        private void txt_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                Project.editPMxTextBox(Name, (TextBox)sender);
        }

        private void radio_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
                Project.editPMxRadio(Name, (RadioButton)sender);
        }

        /// <summary>
        /// Outside string-editing mode this handler does nothing. Going back comes from the
        /// button's DialogResult, which InitializeComponent sets to Cancel.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (Project.edittingPMxStrings && sender != null)
            {
                Project.editPMxBtn(Name, (Button)sender);
                return;
            }
        }

        /// <summary>
        /// Standard designer cleanup: disposes the component container when called from Dispose,
        /// then lets the base Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. The three radios share radioCheckChanged. Four labels
        /// and the census, UDF, association and region text boxes route clicks to the string
        /// editors. KeyPreview is set for F1 help. The monoecious and generic-stages checkboxes
        /// start disabled. btnBack returns Cancel and btnCancel returns Abort.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRegionFile = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.txtRegionFile = new System.Windows.Forms.TextBox();
            this.btnAssocFile = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtAssocFile = new System.Windows.Forms.TextBox();
            this.btnUDFFile = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.txtUDFFile = new System.Windows.Forms.TextBox();
            this.lblDemogInput = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCensus1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCensus1 = new System.Windows.Forms.TextBox();
            this.checkBoxMonoecious = new System.Windows.Forms.CheckBox();
            this.checkBoxAgeBasedStages = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.boxProjectionMatrices = new System.Windows.Forms.GroupBox();
            this.btnStageLabels = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.txtStageLabels = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnMaleFecundities = new System.Windows.Forms.Button();
            this.btnFemaleFecundities = new System.Windows.Forms.Button();
            this.btnMaleTransitions = new System.Windows.Forms.Button();
            this.btnFemaleTransitions = new System.Windows.Forms.Button();
            this.txtMaleFecundities = new System.Windows.Forms.TextBox();
            this.txtMaleTransitions = new System.Windows.Forms.TextBox();
            this.txtFemaleFecundities = new System.Windows.Forms.TextBox();
            this.txtFemaleTransitions = new System.Windows.Forms.TextBox();
            this.radioProjectionMatrices = new System.Windows.Forms.RadioButton();
            this.boxCSVs = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnGCSV = new System.Windows.Forms.Button();
            this.txtGCSV = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDCSV = new System.Windows.Forms.Button();
            this.txtDCSV = new System.Windows.Forms.TextBox();
            this.boxPRNs = new System.Windows.Forms.GroupBox();
            this.txtFemalePRN = new System.Windows.Forms.TextBox();
            this.btnFemalePRN = new System.Windows.Forms.Button();
            this.btnMalePRN = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMalePRN = new System.Windows.Forms.TextBox();
            this.radioCSV = new System.Windows.Forms.RadioButton();
            this.radioPRN = new System.Windows.Forms.RadioButton();
            this.checkBoxStages = new System.Windows.Forms.CheckBox();
            this.lblProInt = new System.Windows.Forms.Label();
            this.txtProIntDuration = new System.Windows.Forms.TextBox();
            this.cboProIntUnit = new System.Windows.Forms.ComboBox();
            this.boxProjectionMatrices.SuspendLayout();
            this.boxCSVs.SuspendLayout();
            this.boxPRNs.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRegionFile
            // 
            this.btnRegionFile.Location = new System.Drawing.Point(612, 445);
            this.btnRegionFile.Name = "btnRegionFile";
            this.btnRegionFile.Size = new System.Drawing.Size(28, 21);
            this.btnRegionFile.TabIndex = 64;
            this.btnRegionFile.Text = "...";
            this.btnRegionFile.UseVisualStyleBackColor = true;
            this.btnRegionFile.Click += new System.EventHandler(this.btnRegionFile_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(14, 449);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(46, 13);
            this.label16.TabIndex = 63;
            this.label16.Text = "Regions";
            this.label16.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtRegionFile
            // 
            this.txtRegionFile.Location = new System.Drawing.Point(115, 445);
            this.txtRegionFile.Name = "txtRegionFile";
            this.txtRegionFile.Size = new System.Drawing.Size(490, 20);
            this.txtRegionFile.TabIndex = 11;
            this.txtRegionFile.Click += new System.EventHandler(this.txt_Click);
            // 
            // btnAssocFile
            // 
            this.btnAssocFile.Location = new System.Drawing.Point(612, 416);
            this.btnAssocFile.Name = "btnAssocFile";
            this.btnAssocFile.Size = new System.Drawing.Size(28, 21);
            this.btnAssocFile.TabIndex = 61;
            this.btnAssocFile.Text = "...";
            this.btnAssocFile.UseVisualStyleBackColor = true;
            this.btnAssocFile.Click += new System.EventHandler(this.btnAssocFile_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(14, 420);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(66, 13);
            this.label15.TabIndex = 60;
            this.label15.Text = "Associations";
            this.label15.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtAssocFile
            // 
            this.txtAssocFile.Location = new System.Drawing.Point(115, 416);
            this.txtAssocFile.Name = "txtAssocFile";
            this.txtAssocFile.Size = new System.Drawing.Size(490, 20);
            this.txtAssocFile.TabIndex = 10;
            this.txtAssocFile.Click += new System.EventHandler(this.txt_Click);
            // 
            // btnUDFFile
            // 
            this.btnUDFFile.Location = new System.Drawing.Point(612, 387);
            this.btnUDFFile.Name = "btnUDFFile";
            this.btnUDFFile.Size = new System.Drawing.Size(28, 21);
            this.btnUDFFile.TabIndex = 54;
            this.btnUDFFile.Text = "...";
            this.btnUDFFile.UseVisualStyleBackColor = true;
            this.btnUDFFile.Click += new System.EventHandler(this.btnUDFFile_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 391);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(34, 13);
            this.label6.TabIndex = 53;
            this.label6.Text = "UDFs";
            this.label6.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtUDFFile
            // 
            this.txtUDFFile.Location = new System.Drawing.Point(115, 387);
            this.txtUDFFile.Name = "txtUDFFile";
            this.txtUDFFile.Size = new System.Drawing.Size(490, 20);
            this.txtUDFFile.TabIndex = 9;
            this.txtUDFFile.Click += new System.EventHandler(this.txt_Click);
            // 
            // lblDemogInput
            // 
            this.lblDemogInput.AutoSize = true;
            this.lblDemogInput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDemogInput.Location = new System.Drawing.Point(7, 9);
            this.lblDemogInput.Name = "lblDemogInput";
            this.lblDemogInput.Size = new System.Drawing.Size(194, 13);
            this.lblDemogInput.TabIndex = 58;
            this.lblDemogInput.Text = "Optional Demographic Input Files";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 334);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 13);
            this.label1.TabIndex = 66;
            this.label1.Text = "Additional Optional Input Files";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnCancel.Location = new System.Drawing.Point(421, 489);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(63, 24);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(509, 489);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(63, 24);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Create";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(333, 489);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(63, 24);
            this.btnBack.TabIndex = 13;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCensus1
            // 
            this.btnCensus1.Location = new System.Drawing.Point(611, 358);
            this.btnCensus1.Name = "btnCensus1";
            this.btnCensus1.Size = new System.Drawing.Size(28, 21);
            this.btnCensus1.TabIndex = 70;
            this.btnCensus1.Text = "...";
            this.btnCensus1.UseVisualStyleBackColor = true;
            this.btnCensus1.Click += new System.EventHandler(this.btnCensus1_Click_1);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 362);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 69;
            this.label3.Text = "Census";
            this.label3.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtCensus1
            // 
            this.txtCensus1.Location = new System.Drawing.Point(114, 358);
            this.txtCensus1.Name = "txtCensus1";
            this.txtCensus1.Size = new System.Drawing.Size(490, 20);
            this.txtCensus1.TabIndex = 8;
            this.txtCensus1.Click += new System.EventHandler(this.txt_Click);
            // 
            // checkBoxMonoecious
            // 
            this.checkBoxMonoecious.AutoSize = true;
            this.checkBoxMonoecious.Enabled = false;
            this.checkBoxMonoecious.Location = new System.Drawing.Point(709, 358);
            this.checkBoxMonoecious.Name = "checkBoxMonoecious";
            this.checkBoxMonoecious.Size = new System.Drawing.Size(145, 17);
            this.checkBoxMonoecious.TabIndex = 71;
            this.checkBoxMonoecious.Text = "Monoecious demography";
            this.checkBoxMonoecious.UseVisualStyleBackColor = true;
            this.checkBoxMonoecious.CheckedChanged += new System.EventHandler(this.checkBoxMonoecious_CheckChanged);
            // 
            // checkBoxAgeBasedStages
            // 
            this.checkBoxAgeBasedStages.AutoSize = true;
            this.checkBoxAgeBasedStages.Location = new System.Drawing.Point(709, 387);
            this.checkBoxAgeBasedStages.Name = "checkBoxAgeBasedStages";
            this.checkBoxAgeBasedStages.Size = new System.Drawing.Size(111, 17);
            this.checkBoxAgeBasedStages.TabIndex = 72;
            this.checkBoxAgeBasedStages.Text = "Age-based stages";
            this.checkBoxAgeBasedStages.UseVisualStyleBackColor = true;
            this.checkBoxAgeBasedStages.CheckedChanged += new System.EventHandler(this.checkBoxAgeBasedStages_CheckChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(709, 334);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(114, 13);
            this.label5.TabIndex = 73;
            this.label5.Text = "Additional Settings";
            // 
            // boxProjectionMatrices
            // 
            this.boxProjectionMatrices.Controls.Add(this.btnStageLabels);
            this.boxProjectionMatrices.Controls.Add(this.label17);
            this.boxProjectionMatrices.Controls.Add(this.txtStageLabels);
            this.boxProjectionMatrices.Controls.Add(this.label13);
            this.boxProjectionMatrices.Controls.Add(this.label14);
            this.boxProjectionMatrices.Controls.Add(this.label9);
            this.boxProjectionMatrices.Controls.Add(this.label10);
            this.boxProjectionMatrices.Controls.Add(this.label7);
            this.boxProjectionMatrices.Controls.Add(this.label8);
            this.boxProjectionMatrices.Controls.Add(this.btnMaleFecundities);
            this.boxProjectionMatrices.Controls.Add(this.btnFemaleFecundities);
            this.boxProjectionMatrices.Controls.Add(this.btnMaleTransitions);
            this.boxProjectionMatrices.Controls.Add(this.btnFemaleTransitions);
            this.boxProjectionMatrices.Controls.Add(this.txtMaleFecundities);
            this.boxProjectionMatrices.Controls.Add(this.txtMaleTransitions);
            this.boxProjectionMatrices.Controls.Add(this.txtFemaleFecundities);
            this.boxProjectionMatrices.Controls.Add(this.txtFemaleTransitions);
            this.boxProjectionMatrices.Enabled = false;
            this.boxProjectionMatrices.Location = new System.Drawing.Point(240, 203);
            this.boxProjectionMatrices.Name = "boxProjectionMatrices";
            this.boxProjectionMatrices.Size = new System.Drawing.Size(636, 109);
            this.boxProjectionMatrices.TabIndex = 90;
            this.boxProjectionMatrices.TabStop = false;
            // 
            // btnStageLabels
            // 
            this.btnStageLabels.Location = new System.Drawing.Point(458, 14);
            this.btnStageLabels.Name = "btnStageLabels";
            this.btnStageLabels.Size = new System.Drawing.Size(28, 21);
            this.btnStageLabels.TabIndex = 75;
            this.btnStageLabels.Text = "...";
            this.btnStageLabels.UseVisualStyleBackColor = true;
            this.btnStageLabels.Click += new System.EventHandler(this.btnStageLabels_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 18);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 13);
            this.label17.TabIndex = 88;
            this.label17.Text = "Stage labels";
            // 
            // txtStageLabels
            // 
            this.txtStageLabels.Location = new System.Drawing.Point(172, 14);
            this.txtStageLabels.Name = "txtStageLabels";
            this.txtStageLabels.Size = new System.Drawing.Size(279, 20);
            this.txtStageLabels.TabIndex = 74;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(368, 53);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 87;
            this.label13.Text = "Fecundities";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(368, 80);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 13);
            this.label14.TabIndex = 86;
            this.label14.Text = "Fecundities";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(90, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 85;
            this.label9.Text = "Transitions";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(90, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 13);
            this.label10.TabIndex = 84;
            this.label10.Text = "Transitions";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 71;
            this.label7.Text = "Female";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 13);
            this.label8.TabIndex = 70;
            this.label8.Text = "Male";
            // 
            // btnMaleFecundities
            // 
            this.btnMaleFecundities.Location = new System.Drawing.Point(597, 76);
            this.btnMaleFecundities.Name = "btnMaleFecundities";
            this.btnMaleFecundities.Size = new System.Drawing.Size(28, 21);
            this.btnMaleFecundities.TabIndex = 83;
            this.btnMaleFecundities.Text = "...";
            this.btnMaleFecundities.UseVisualStyleBackColor = true;
            this.btnMaleFecundities.Click += new System.EventHandler(this.btnMaleFecundities_Click);
            // 
            // btnFemaleFecundities
            // 
            this.btnFemaleFecundities.Location = new System.Drawing.Point(597, 49);
            this.btnFemaleFecundities.Name = "btnFemaleFecundities";
            this.btnFemaleFecundities.Size = new System.Drawing.Size(28, 21);
            this.btnFemaleFecundities.TabIndex = 82;
            this.btnFemaleFecundities.Text = "...";
            this.btnFemaleFecundities.UseVisualStyleBackColor = true;
            this.btnFemaleFecundities.Click += new System.EventHandler(this.btnFemaleFecundities_Click);
            // 
            // btnMaleTransitions
            // 
            this.btnMaleTransitions.Location = new System.Drawing.Point(317, 76);
            this.btnMaleTransitions.Name = "btnMaleTransitions";
            this.btnMaleTransitions.Size = new System.Drawing.Size(28, 21);
            this.btnMaleTransitions.TabIndex = 81;
            this.btnMaleTransitions.Text = "...";
            this.btnMaleTransitions.UseVisualStyleBackColor = true;
            this.btnMaleTransitions.Click += new System.EventHandler(this.btnMaleTransitions_Click);
            // 
            // btnFemaleTransitions
            // 
            this.btnFemaleTransitions.Location = new System.Drawing.Point(317, 49);
            this.btnFemaleTransitions.Name = "btnFemaleTransitions";
            this.btnFemaleTransitions.Size = new System.Drawing.Size(28, 21);
            this.btnFemaleTransitions.TabIndex = 74;
            this.btnFemaleTransitions.Text = "...";
            this.btnFemaleTransitions.UseVisualStyleBackColor = true;
            this.btnFemaleTransitions.Click += new System.EventHandler(this.btnFemaleTransitions_Click);
            // 
            // txtMaleFecundities
            // 
            this.txtMaleFecundities.Location = new System.Drawing.Point(439, 76);
            this.txtMaleFecundities.Name = "txtMaleFecundities";
            this.txtMaleFecundities.Size = new System.Drawing.Size(150, 20);
            this.txtMaleFecundities.TabIndex = 80;
            // 
            // txtMaleTransitions
            // 
            this.txtMaleTransitions.Location = new System.Drawing.Point(159, 76);
            this.txtMaleTransitions.Name = "txtMaleTransitions";
            this.txtMaleTransitions.Size = new System.Drawing.Size(150, 20);
            this.txtMaleTransitions.TabIndex = 79;
            // 
            // txtFemaleFecundities
            // 
            this.txtFemaleFecundities.Location = new System.Drawing.Point(439, 49);
            this.txtFemaleFecundities.Name = "txtFemaleFecundities";
            this.txtFemaleFecundities.Size = new System.Drawing.Size(150, 20);
            this.txtFemaleFecundities.TabIndex = 78;
            // 
            // txtFemaleTransitions
            // 
            this.txtFemaleTransitions.Location = new System.Drawing.Point(159, 49);
            this.txtFemaleTransitions.Name = "txtFemaleTransitions";
            this.txtFemaleTransitions.Size = new System.Drawing.Size(150, 20);
            this.txtFemaleTransitions.TabIndex = 77;
            // 
            // radioProjectionMatrices
            // 
            this.radioProjectionMatrices.AutoSize = true;
            this.radioProjectionMatrices.Location = new System.Drawing.Point(27, 249);
            this.radioProjectionMatrices.Name = "radioProjectionMatrices";
            this.radioProjectionMatrices.Size = new System.Drawing.Size(184, 17);
            this.radioProjectionMatrices.TabIndex = 89;
            this.radioProjectionMatrices.TabStop = true;
            this.radioProjectionMatrices.Text = "Projection matrices in .CSV format";
            this.radioProjectionMatrices.UseVisualStyleBackColor = true;
            this.radioProjectionMatrices.CheckedChanged += new System.EventHandler(this.radioCheckChanged);
            this.radioProjectionMatrices.Click += new System.EventHandler(this.radio_Click);
            // 
            // boxCSVs
            // 
            this.boxCSVs.Controls.Add(this.label4);
            this.boxCSVs.Controls.Add(this.btnGCSV);
            this.boxCSVs.Controls.Add(this.txtGCSV);
            this.boxCSVs.Controls.Add(this.label2);
            this.boxCSVs.Controls.Add(this.btnDCSV);
            this.boxCSVs.Controls.Add(this.txtDCSV);
            this.boxCSVs.Location = new System.Drawing.Point(240, 117);
            this.boxCSVs.Name = "boxCSVs";
            this.boxCSVs.Size = new System.Drawing.Size(636, 71);
            this.boxCSVs.TabIndex = 88;
            this.boxCSVs.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 13);
            this.label4.TabIndex = 73;
            this.label4.Text = "for Genetics";
            // 
            // btnGCSV
            // 
            this.btnGCSV.Location = new System.Drawing.Point(460, 40);
            this.btnGCSV.Name = "btnGCSV";
            this.btnGCSV.Size = new System.Drawing.Size(28, 21);
            this.btnGCSV.TabIndex = 72;
            this.btnGCSV.Text = "...";
            this.btnGCSV.UseVisualStyleBackColor = true;
            this.btnGCSV.Click += new System.EventHandler(this.btnGCSV_Click);
            // 
            // txtGCSV
            // 
            this.txtGCSV.Location = new System.Drawing.Point(174, 41);
            this.txtGCSV.Name = "txtGCSV";
            this.txtGCSV.Size = new System.Drawing.Size(279, 20);
            this.txtGCSV.TabIndex = 71;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 70;
            this.label2.Text = "for Demography";
            // 
            // btnDCSV
            // 
            this.btnDCSV.Location = new System.Drawing.Point(460, 13);
            this.btnDCSV.Name = "btnDCSV";
            this.btnDCSV.Size = new System.Drawing.Size(28, 21);
            this.btnDCSV.TabIndex = 69;
            this.btnDCSV.Text = "...";
            this.btnDCSV.UseVisualStyleBackColor = true;
            this.btnDCSV.Click += new System.EventHandler(this.btnDCSV_Click);
            // 
            // txtDCSV
            // 
            this.txtDCSV.Location = new System.Drawing.Point(174, 14);
            this.txtDCSV.Name = "txtDCSV";
            this.txtDCSV.Size = new System.Drawing.Size(279, 20);
            this.txtDCSV.TabIndex = 1;
            this.txtDCSV.TextChanged += new System.EventHandler(this.txtDCSV_TextChanged);
            // 
            // boxPRNs
            // 
            this.boxPRNs.Controls.Add(this.txtFemalePRN);
            this.boxPRNs.Controls.Add(this.btnFemalePRN);
            this.boxPRNs.Controls.Add(this.btnMalePRN);
            this.boxPRNs.Controls.Add(this.label11);
            this.boxPRNs.Controls.Add(this.label12);
            this.boxPRNs.Controls.Add(this.txtMalePRN);
            this.boxPRNs.Location = new System.Drawing.Point(241, 31);
            this.boxPRNs.Name = "boxPRNs";
            this.boxPRNs.Size = new System.Drawing.Size(636, 71);
            this.boxPRNs.TabIndex = 85;
            this.boxPRNs.TabStop = false;
            // 
            // txtFemalePRN
            // 
            this.txtFemalePRN.Location = new System.Drawing.Point(171, 14);
            this.txtFemalePRN.Name = "txtFemalePRN";
            this.txtFemalePRN.Size = new System.Drawing.Size(279, 20);
            this.txtFemalePRN.TabIndex = 6;
            // 
            // btnFemalePRN
            // 
            this.btnFemalePRN.Location = new System.Drawing.Point(457, 14);
            this.btnFemalePRN.Name = "btnFemalePRN";
            this.btnFemalePRN.Size = new System.Drawing.Size(28, 21);
            this.btnFemalePRN.TabIndex = 69;
            this.btnFemalePRN.Text = "...";
            this.btnFemalePRN.UseVisualStyleBackColor = true;
            this.btnFemalePRN.Click += new System.EventHandler(this.btnFemalePRN_Click);
            // 
            // btnMalePRN
            // 
            this.btnMalePRN.Location = new System.Drawing.Point(457, 42);
            this.btnMalePRN.Name = "btnMalePRN";
            this.btnMalePRN.Size = new System.Drawing.Size(28, 21);
            this.btnMalePRN.TabIndex = 68;
            this.btnMalePRN.Text = "...";
            this.btnMalePRN.UseVisualStyleBackColor = true;
            this.btnMalePRN.Click += new System.EventHandler(this.btnMalePRN_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 13);
            this.label11.TabIndex = 67;
            this.label11.Text = "Female";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(30, 13);
            this.label12.TabIndex = 65;
            this.label12.Text = "Male";
            // 
            // txtMalePRN
            // 
            this.txtMalePRN.Location = new System.Drawing.Point(171, 42);
            this.txtMalePRN.Name = "txtMalePRN";
            this.txtMalePRN.Size = new System.Drawing.Size(279, 20);
            this.txtMalePRN.TabIndex = 7;
            // 
            // radioCSV
            // 
            this.radioCSV.AutoSize = true;
            this.radioCSV.Location = new System.Drawing.Point(27, 144);
            this.radioCSV.Name = "radioCSV";
            this.radioCSV.Size = new System.Drawing.Size(160, 17);
            this.radioCSV.TabIndex = 86;
            this.radioCSV.Text = "Move records in .CSV format";
            this.radioCSV.UseVisualStyleBackColor = true;
            this.radioCSV.CheckedChanged += new System.EventHandler(this.radioCheckChanged);
            this.radioCSV.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioPRN
            // 
            this.radioPRN.AutoSize = true;
            this.radioPRN.Location = new System.Drawing.Point(27, 58);
            this.radioPRN.Name = "radioPRN";
            this.radioPRN.Size = new System.Drawing.Size(145, 17);
            this.radioPRN.TabIndex = 87;
            this.radioPRN.Text = "Life tables in .PRN format";
            this.radioPRN.UseVisualStyleBackColor = true;
            this.radioPRN.CheckedChanged += new System.EventHandler(this.radioCheckChanged);
            this.radioPRN.Click += new System.EventHandler(this.radio_Click);
            // 
            // checkBoxStages
            // 
            this.checkBoxStages.AutoSize = true;
            this.checkBoxStages.Enabled = false;
            this.checkBoxStages.Location = new System.Drawing.Point(709, 416);
            this.checkBoxStages.Name = "checkBoxStages";
            this.checkBoxStages.Size = new System.Drawing.Size(97, 17);
            this.checkBoxStages.TabIndex = 91;
            this.checkBoxStages.Text = "Generic stages";
            this.checkBoxStages.UseVisualStyleBackColor = true;
            this.checkBoxStages.CheckedChanged += new System.EventHandler(this.checkBoxStages_CheckChanged);
            // 
            // lblProInt
            // 
            this.lblProInt.AutoSize = true;
            this.lblProInt.Location = new System.Drawing.Point(724, 439);
            this.lblProInt.Name = "lblProInt";
            this.lblProInt.Size = new System.Drawing.Size(117, 13);
            this.lblProInt.TabIndex = 92;
            this.lblProInt.Text = "Projection intervals are:";
            // 
            // txtProIntDuration
            // 
            this.txtProIntDuration.Location = new System.Drawing.Point(727, 461);
            this.txtProIntDuration.Name = "txtProIntDuration";
            this.txtProIntDuration.Size = new System.Drawing.Size(44, 20);
            this.txtProIntDuration.TabIndex = 93;
            // 
            // cboProIntUnit
            // 
            this.cboProIntUnit.FormattingEnabled = true;
            this.cboProIntUnit.Location = new System.Drawing.Point(777, 461);
            this.cboProIntUnit.Name = "cboProIntUnit";
            this.cboProIntUnit.Size = new System.Drawing.Size(98, 21);
            this.cboProIntUnit.TabIndex = 94;
            // 
            // frmNewProject2Xceptional
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 528);
            this.Controls.Add(this.cboProIntUnit);
            this.Controls.Add(this.txtProIntDuration);
            this.Controls.Add(this.lblProInt);
            this.Controls.Add(this.checkBoxStages);
            this.Controls.Add(this.boxProjectionMatrices);
            this.Controls.Add(this.radioProjectionMatrices);
            this.Controls.Add(this.boxCSVs);
            this.Controls.Add(this.boxPRNs);
            this.Controls.Add(this.radioPRN);
            this.Controls.Add(this.radioCSV);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.checkBoxAgeBasedStages);
            this.Controls.Add(this.checkBoxMonoecious);
            this.Controls.Add(this.btnCensus1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCensus1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnRegionFile);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtRegionFile);
            this.Controls.Add(this.btnAssocFile);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtAssocFile);
            this.Controls.Add(this.lblDemogInput);
            this.Controls.Add(this.btnUDFFile);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtUDFFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNewProject2Xceptional";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PMx :: Create a new project";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmNewProject2_KeyUp);
            this.boxProjectionMatrices.ResumeLayout(false);
            this.boxProjectionMatrices.PerformLayout();
            this.boxCSVs.ResumeLayout(false);
            this.boxCSVs.PerformLayout();
            this.boxPRNs.ResumeLayout(false);
            this.boxPRNs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
