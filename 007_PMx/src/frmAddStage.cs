/*
 * Shows a modal dialog where the user merges consecutive age classes of the project's demography
 * into age-based stages, resets the stages from the model life tables, or imports stage
 * definitions from a .dat file. The constructor fills a C1FlexGrid from the demography's stage
 * containers, using one column set for a monoecious demography and male and female column groups
 * otherwise, and then blocks in ShowDialog. When an add, reset or import succeeds, the handler
 * changes the stage containers, writes them to the working folder, and redraws the grid through
 * the matching WriteDataToABStageSelectionGrid overload. Grid rows and stage indices therefore
 * stay aligned by the number of fixed header rows. Only the Description column is editable, and
 * accepted edits are copied into the stage labels. Warnings about infinite life tables and about
 * reproduction in the first stage are raised through PMxWarning and frmRichTextBox dialogs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Demography;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using LifeTableDuration = Demography.DemoEnums.LifeTableDuration;
using VariableModified = Demography.DemoEnums.VariableModified;
using BirthFlowType = Demography.DemoEnums.BirthFlowType;

namespace PMx
{
    /// <summary>
    /// An instance lives for one modal session started in its own constructor. The grid and the
    /// demography's stage containers are changed together by the handlers below, so grid rows keep
    /// matching stage indices.
    /// </summary>
    public class frmAddStage : System.Windows.Forms.Form
    {
        #region "Private Member Data"

        /// <summary>
        /// Project that supplies the string library used for the grid headers and the import dialog
        /// title; its Demog is cached in m_Demog.
        /// </summary>
        private PMxProject m_Project;
        /// <summary>
        /// Demography whose stage containers, model life tables and settings every handler reads
        /// and changes; set once in the constructor.
        /// </summary>
        private DemographyType m_Demog;
        /// <summary>
        /// Index of the fixed row that holds the column names. The grid writer sets it to 2 for the
        /// male/female layout and 1 for the monoecious one, and the edit handlers read it to find
        /// the Description column.
        /// </summary>
        private int columnHeaderRow;

        #endregion

        #region "Windows Form Designer generated code"

        /// <summary>
        /// Builds the controls, loads the grid and the infinite-life-table note, then shows the
        /// form modally. The constructor does not return until the user closes the form.
        /// </summary>
        public frmAddStage(string title, PMxProject project)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            this.Text = title;
            m_Project = project;
            m_Demog = project.Demog;

            // The layout chosen here fixes how many header rows the grid has, which the edit and
            // add handlers rely on when turning grid rows into stage indices.
            if (m_Demog.IsMonoeciousDemography)
                WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MonoeciousAgeBasedStages);
            else WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MaleAgeBasedStages, m_Demog.FemaleAgeBasedStages);

            // The note stays hidden unless a life table in use has an infinite duration. For a
            // monoecious demography only the monoecious table is checked; otherwise the male and
            // female tables are checked.
            lblLTInfinite.Visible = false;
            string infoString = null;
            if (m_Demog.IsMonoeciousDemography &&
                m_Demog.MonoeciousModelLT.LTDuration == LifeTableDuration.infinite)
            {
                lblLTInfinite.Visible = true;
                // Message texts are looked up in the shared PMxWarning string library by their
                // English key.
                infoString = PMxWarning.StringLibrary.LookupValueFromKey("Note:  life table is infinite");
            }
            else if(!m_Demog.IsMonoeciousDemography &&
                    (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite ||
                     m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite))
            {
                lblLTInfinite.Visible = true;
                // At least one sex-specific table is infinite here, so exactly one of the three
                // branches below sets infoString.
                if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite
                    && m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite)
                {
                    infoString = PMxWarning.StringLibrary.LookupValueFromKey("Note:  both male and female life tables are infinite");
                }
                else if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite)
                {
                    infoString = PMxWarning.StringLibrary.LookupValueFromKey("Note:  male life table is infinite");
                }
                else if (m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite)
                {
                    infoString = PMxWarning.StringLibrary.LookupValueFromKey("Note:  female life table is infinite");
                }
            }
            // infoString stays null when no table is infinite, which leaves the note hidden and
            // its designer text unchanged.
            if (infoString != null)
            {
                string click = PMxWarning.StringLibrary.LookupValueFromKey("(click for details)");
                lblLTInfinite.Text = infoString + " " + click;
                // Selects only the appended suffix so that only it becomes italic and underlined.
                // With a 30-character note, the selection starts at 31, after the joining space,
                // and runs for the suffix length.
                lblLTInfinite.SelectionStart = infoString.Length + 1;
                lblLTInfinite.SelectionLength = click.Length;
                lblLTInfinite.SelectionFont = new Font(lblLTInfinite.SelectionFont, FontStyle.Italic | FontStyle.Underline);
            }

            // Blocks here until Done, whose DialogResult is OK, or the window's close box ends the
            // dialog.
            this.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the 16-column male/female layout under three fixed header rows: column 0 holds
        /// the age label, column 1 the stage description, columns 2 to 8 the seven male values and
        /// columns 9 to 15 the same seven female values. It is called from the constructor and
        /// again after every add, reset or import, so each call rewrites all headers, rows and
        /// styles.
        /// </summary>
        private void WriteDataToABStageSelectionGrid(C1FlexGrid fg, AgeBasedStageContainer maleData, AgeBasedStageContainer femaleData)
        {
            fg.Cols.Count = 16;
            // Row 2 holds the column names; rows 0 and 1 hold the group titles that are merged
            // further down.
            fg.Rows.Fixed = 3;
            columnHeaderRow = 2;

            // Capitalizes the age unit name and drops its last character for the 'Per ...'
            // headers, so a name 'abcd' becomes 'Abcd' and then 'Abc'. A one-character name is
            // left as is because the loop does not run.
            string s = maleData.AgeUnit.ToString();
            s = s[0].ToString().ToUpper() + s.Substring(1);
            char[] cs = s.ToCharArray();
            s = cs[0].ToString();
            for (int i = 1; i < cs.Length - 1; i++)
                s += (cs[i].ToString());

            // Group titles for rows 0 and 1. Neighbouring identical texts merge into one cell
            // because merging is enabled for these fixed rows below. Columns 0 and 1 get no group
            // title.
            for (int i = 2; i <= 8; i++)
                fg[0, i] = "Male Data";
            for (int i = 9; i <= 15; i++)
                fg[0, i] = "Female Data";
            for (int i = 2; i <= 3; i++)
                fg[1, i] = ("Per " + s);
            for (int i = 4; i <= 8; i++)
                fg[1, i] = ("Per Stage");
            for (int i = 9; i <= 10; i++)
                fg[1, i] = ("Per " + s);
            for (int i = 11; i <= 15; i++)
                fg[1, i] = "Per Stage";

            // Column names follow the order in which the row loop fills the values. In each group,
            // 'Risk Qx' heads RiskMortality, 'Risk Mx' heads RiskFecundity, and the last column is
            // Lx.
            int col = 0;
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Age")
                           + " (" + m_Project.StringLibrary.LookupValueFromKey(maleData.AgeUnit.ToString()) + ")";
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Description");
            fg[2, col++] = "Px";
            fg[2, col++] = "Mx";
            fg[2, col++] = "Px";
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Qx";
            fg[2, col++] = "Mx";
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Mx";
            fg[2, col++] = "Lx";
            fg[2, col++] = "Px";
            fg[2, col++] = "Mx";
            fg[2, col++] = "Px";
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Qx";
            fg[2, col++] = "Mx";
            fg[2, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Mx";
            fg[2, col++] = "Lx";

            // Adds one grid row per male stage after the three fixed rows, so stage r goes to grid
            // row r + 3.
            fg.Rows.Count = maleData.AgeBasedStages.Count + 3;

            // Female values are read at the same index r as the male stage, so the female
            // container needs at least as many stages as the male one. The age and description
            // columns come from the male stage only. Every number is formatted to three decimals,
            // so 0.12345 shows as 0.123.
            for (int r = 0; r < maleData.AgeBasedStages.Count; r++)
            {
                col = 0;

                fg[r + 3, col++] = maleData.AgeBasedStages[r].AgeClassLabel;
                fg[r + 3, col++] = maleData.AgeBasedStages[r].StageLabel;
                fg[r + 3, col++] = maleData.AgeBasedStages[r].SurvivalPerProjectionInterval.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].MxPerProjectionInterval.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].Px.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].RiskMortality.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].Mx.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].RiskFecundity.ToString("0.000");
                fg[r + 3, col++] = maleData.AgeBasedStages[r].Lx.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].SurvivalPerProjectionInterval.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].MxPerProjectionInterval.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].Px.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].RiskMortality.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].Mx.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].RiskFecundity.ToString("0.000");
                fg[r + 3, col++] = femaleData.AgeBasedStages[r].Lx.ToString("0.000");
            }

            // Draws the description column with the system control background and a dark border,
            // setting it apart from the value columns.
            CellStyle csCenterBold = fg.Styles.Add("DescriptionColumn");
            csCenterBold.BackColor = System.Drawing.SystemColors.Control;
            csCenterBold.Border.Color = System.Drawing.SystemColors.ControlDark;
            fg.Cols[1].Style = csCenterBold;

            // Shades the two per-projection-interval columns of each sex, which hold survival and
            // Mx per projection interval.
            CellStyle csProjectionInterval = fg.Styles.Add("ProjectionIntervalColumn");
            csProjectionInterval.BackColor = Color.Gainsboro;
            fg.Cols[2].Style = csProjectionInterval;
            fg.Cols[3].Style = csProjectionInterval;
            fg.Cols[9].Style = csProjectionInterval;
            fg.Cols[10].Style = csProjectionInterval;

            // Merging is limited to fixed cells, and only rows 0 and 1 allow it. The group titles
            // therefore merge, but the column names in row 2 and the data never do.
            fg.AllowMerging = AllowMergingEnum.FixedOnly;
            fg.Rows[0].AllowMerging = true;
            fg.Rows[1].AllowMerging = true;
            for (int c = 0; c < fg.Cols.Count; c++)
            {
                fg.Cols[c].TextAlign = TextAlignEnum.CenterCenter;
                fg.Cols[c].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            // Sizes the columns to their content after all text and styles are in place.
            fg.AutoSizeCols();
        }


        /// <summary>
        /// Monoecious counterpart with nine columns (age, description and the seven stage values)
        /// under two fixed header rows; stage r goes to grid row r + 2.
        /// </summary>
        private void WriteDataToABStageSelectionGrid(C1FlexGrid fg, AgeBasedStageContainer monoeciousData)
        {
            fg.Cols.Count = 9;
            fg.Rows.Fixed = 2;
            columnHeaderRow = 1;

            string s = monoeciousData.AgeUnit.ToString();
            s = s[0].ToString().ToUpper() + s.Substring(1);
            char[] cs = s.ToCharArray();
            s = cs[0].ToString();
            for (int i = 1; i < cs.Length - 1; i++)
                s += (cs[i].ToString());

            // Only one row of group titles is needed, so row 0 carries the 'Per ...' texts, merged
            // across columns 2 to 3 and 4 to 8.
            for (int i = 2; i <= 3; i++)
                fg[0, i] = ("Per " + s);
            for (int i = 4; i <= 8; i++)
                fg[0, i] = ("Per Stage");

            int col = 0;
            fg[1, col++] = m_Project.StringLibrary.LookupValueFromKey("Age")
                           + " (" + m_Project.StringLibrary.LookupValueFromKey(monoeciousData.AgeUnit.ToString()) + ")";
            fg[1, col++] = m_Project.StringLibrary.LookupValueFromKey("Description");
            fg[1, col++] = "Px";
            fg[1, col++] = "Mx";
            fg[1, col++] = "Px";
            fg[1, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Qx";
            fg[1, col++] = "Mx";
            fg[1, col++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Mx";
            fg[1, col++] = "Lx";

            // Adds one row per stage after the two fixed rows, so five stages give a grid of seven
            // rows.
            fg.Rows.Count = monoeciousData.AgeBasedStages.Count + 2;

            // Same value order and three-decimal format as the male group of the other layout,
            // offset by two rows instead of three.
            for (int r = 0; r < monoeciousData.AgeBasedStages.Count; r++)
            {
                col = 0;

                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].AgeClassLabel;
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].StageLabel;
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].SurvivalPerProjectionInterval.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].MxPerProjectionInterval.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].Px.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].RiskMortality.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].Mx.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].RiskFecundity.ToString("0.000");
                fg[r + 2, col++] = monoeciousData.AgeBasedStages[r].Lx.ToString("0.000");
            }

            CellStyle csCenterBold = fg.Styles.Add("DescriptionColumn");
            csCenterBold.BackColor = System.Drawing.SystemColors.Control;
            csCenterBold.Border.Color = System.Drawing.SystemColors.ControlDark;
            fg.Cols[1].Style = csCenterBold;

            CellStyle csProjectionInterval = fg.Styles.Add("ProjectionIntervalColumn");
            csProjectionInterval.BackColor = Color.Gainsboro;
            fg.Cols[2].Style = csProjectionInterval;
            fg.Cols[3].Style = csProjectionInterval;

            // Only row 0 merges here, because row 1 holds the column names.
            fg.AllowMerging = AllowMergingEnum.FixedOnly;
            fg.Rows[0].AllowMerging = true;
            for (int c = 0; c < fg.Cols.Count; c++)
            {
                fg.Cols[c].TextAlign = TextAlignEnum.CenterCenter;
                fg.Cols[c].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            fg.AutoSizeCols();
        }

        /// <summary>
        /// Cancels every edit except in the column whose header cell in columnHeaderRow equals the
        /// text 'Description'. That header is written from the string library lookup of the same
        /// key.
        /// </summary>
        private void fgDefineABStages_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (fgDefineABStages[columnHeaderRow,e.Col].ToString() == "Description")
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// Rejects stage descriptions longer than ten characters. A ten-character text passes; an
        /// eleven-character one shows the warning and cancels the edit.
        /// </summary>
        private void fgDefineABStages_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            PMxWarning msg = new PMxWarning();

            if (fgDefineABStages[columnHeaderRow, e.Col].ToString() == "Description")
            {
                if (fgDefineABStages.Editor.Text.Length > 10)
                {
                    msg.Message = "Stage Description cannot be longer than 10 characters.";
                    msg.DisplayMessage();
                    e.Cancel = true;
                    // Also ends the editor, so the grid leaves edit mode after the warning.
                    fgDefineABStages.FinishEditing(true);
                }
            }
        }

        /// <summary>
        /// Copies a committed description into the stage objects; it runs only after ValidateEdit
        /// has accepted the text.
        /// </summary>
        private void fgDefineABStages_AfterEdit(object sender, RowColEventArgs e)
        {
            if (fgDefineABStages[columnHeaderRow, e.Col].ToString() == "Description")
            {
                if (m_Demog.IsMonoeciousDemography)
                {
                    // Subtracting the two fixed rows from the grid row gives the stage index, so
                    // grid row 4 is stage 2. The change is recorded before the label is
                    // overwritten, with -1 passed for both extra arguments.
                    m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[e.Row - 2].RecordChange(VariableModified.StageDescription, -1, -1);
                    m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[e.Row - 2].StageLabel = Convert.ToString(fgDefineABStages[e.Row, e.Col]);
                }
                else
                {
                    // With three fixed rows, grid row 4 is stage 1. The same text becomes the
                    // label of both the male and the female stage, so the two containers keep
                    // matching descriptions.
                    m_Demog.MaleAgeBasedStages.AgeBasedStages[e.Row - 3].RecordChange(VariableModified.StageDescription, -1, -1);
                    m_Demog.MaleAgeBasedStages.AgeBasedStages[e.Row - 3].StageLabel = Convert.ToString(fgDefineABStages[e.Row, e.Col]);
                    m_Demog.FemaleAgeBasedStages.AgeBasedStages[e.Row - 3].RecordChange(VariableModified.StageDescription, -1, -1);
                    m_Demog.FemaleAgeBasedStages.AgeBasedStages[e.Row - 3].StageLabel = Convert.ToString(fgDefineABStages[e.Row, e.Col]);
                }
            }
        }

        /// <summary>
        /// Merges the selected grid rows into one stage. Rows become stage indices by subtracting
        /// the fixed header rows, so in the sex-specific layout a selection of grid rows 5 to 8
        /// becomes stages 2 to 5.
        /// </summary>
        private void btnAddStage_Click(object sender, System.EventArgs e)
        {
            CellRange selectedRange = fgDefineABStages.Selection;
            int r1 = selectedRange.r1;
            int r2 = selectedRange.r2;
            // headerRows matches the fixed rows of the current layout; GenerateAgeBasedStage below
            // uses the same offsets, written as 2 and 3.
            int headerRows = 3;
            if (m_Demog.IsMonoeciousDemography)
                headerRows = 2;

            // The stage is generated only when the infinite-life-table check returns true, which
            // happens when no warning was needed or the user did not cancel it.
            if (checkForInfiniteLifeTables(r1 - headerRows, r2 - headerRows))
            {
                if (m_Demog.IsMonoeciousDemography)
                {
                    m_Demog.MonoeciousAgeBasedStages.GenerateAgeBasedStage(r1 - 2, r2 - 2);
                    // Each changed container is saved to the working folder before the grid is
                    // redrawn from it.
                    m_Demog.MonoeciousAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MonoeciousAgeBasedStages);
                }
                else
                {
                    // Both sexes are merged over the same index range so their stages stay aligned
                    // row by row.
                    m_Demog.MaleAgeBasedStages.GenerateAgeBasedStage(r1 - 3, r2 - 3);
                    m_Demog.FemaleAgeBasedStages.GenerateAgeBasedStage(r1 - 3, r2 - 3);
                    m_Demog.MaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MaleAgeBasedStages, m_Demog.FemaleAgeBasedStages);
                }
            }
            // Runs whether or not a stage was generated, returning focus to the grid and setting
            // the selection end to the first selected row.
            fgDefineABStages.Focus();
            fgDefineABStages.RowSel = r1;
        }

        /// <summary>
        /// Rebuilds the stage tables from the model life tables. It keeps the age classes up to the
        /// last one whose Lx is above 1e-10 in any table in use.
        /// </summary>
        private void btnResetStages_Click(object sender, System.EventArgs e)
        {
            // currentLT ends as one past the highest such index across all checked tables, or 0 if
            // no table has Lx above the threshold. For example, male Lx of 1.0, 0.5, 0.2, 0, 0
            // gives 3, and a female table with Lx 0.1 at index 3 then raises it to 4.
            int currentLT = 0;
            if (m_Demog.IsMaleLifeTable) {
                for (int i = m_Demog.MaleModelLT.Lx.Count - 1; i >= 0; i--) {
                    if (m_Demog.MaleModelLT.Lx[i] > 0.0000000001)
                    {
                        currentLT = i + 1;
                        break;
                    }
                }
            }
            if (m_Demog.IsFemaleLifeTable) {
                // Scanning stops above currentLT - 1, so a later table can only raise currentLT,
                // never lower it.
                for (int i = m_Demog.FemaleModelLT.Lx.Count - 1; i > currentLT - 1; i--) {
                    if (m_Demog.FemaleModelLT.Lx[i] > 0.0000000001) {
                        currentLT = i + 1;
                        break;
                    }
                }
            }
            if (m_Demog.IsMonoeciousLifeTable) {
                for (int i = m_Demog.MonoeciousModelLT.Lx.Count - 1; i > currentLT - 1; i--) {
                    if (m_Demog.MonoeciousModelLT.Lx[i] > 0.0000000001) {
                        currentLT = i + 1;
                        break;
                    }
                }
            }
            if (m_Demog.IsMonoeciousLifeTable)
            {
                // When the copy returns true, noticeForMxSetToZero is called. That method shows
                // its notice only if the first stage includes reproduction in modelMx.
                if (m_Demog.MonoeciousAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.MonoeciousModelLT, currentLT))
                    noticeForMxSetToZero(m_Demog.MonoeciousAgeBasedStages);
                m_Demog.MonoeciousAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                // The male and female tables are copied with the same currentLT, so both get the
                // same number of age classes.
                if (m_Demog.MaleAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.MaleModelLT, currentLT))
                    noticeForMxSetToZero(m_Demog.MaleAgeBasedStages);
                if (m_Demog.FemaleAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.FemaleModelLT, currentLT))
                    noticeForMxSetToZero(m_Demog.FemaleAgeBasedStages);
                // Both containers are saved only after both copies are done; the grid is then
                // redrawn from the reset containers.
                m_Demog.MaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MaleAgeBasedStages, m_Demog.FemaleAgeBasedStages);
            }
        }

        /// <summary>
        /// Imports stage definitions from a .dat file chosen by the user. The first four lines are
        /// checked here as a header. The containers then read the whole file again by its path and
        /// rebuild their stages against the current model life tables.
        /// </summary>
        private void btnImportStages_Click(object sender, EventArgs e)
        {
            // Shows a wait cursor while the file dialog and the import run.
            Cursor.Current = Cursors.WaitCursor;
            PMxWarning msg;

            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " "
                       + m_Project.StringLibrary.LookupValueFromKey("Age-Based Stage Table");
            // Offers .dat files first, with an all-files option.
            fd.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";

            if (fd.ShowDialog() == DialogResult.OK) {
                StreamReader sr;
                try
                {
                    // Any error while opening the file ends the import with a read warning.
                    sr = new StreamReader(fd.FileName);
                }
                catch
                {
                    msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("File could not be read."));
                    msg.DisplayMessage();
                    return;
                }

                try
                {
                    // The first line of the file must parse as true. A false value, or a missing
                    // line (Convert.ToBoolean on a null string gives false), stops with the
                    // not-a-stage-table warning. Any other text throws and ends in the format
                    // warning below.
                    if (!Convert.ToBoolean(sr.ReadLine()))
                    {
                        msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey(
                                "Selected file is not an age-based stage table - file not read."));
                        msg.DisplayMessage();
                        return;
                    }

                    DemographicAssumptions tempDemoAssumptions = new DemographicAssumptions();
                    // The second and third lines hold the age class unit, as the enum's integer
                    // value, and the duration. Both must equal the project's settings; otherwise
                    // the message tells the user which values to set.
                    tempDemoAssumptions.UDACUnit = (AgeClassUnitType)(Convert.ToInt32(sr.ReadLine()));
                    tempDemoAssumptions.UDACDuration = Convert.ToInt32(sr.ReadLine());
                    if (tempDemoAssumptions.UDACUnit != m_Demog.DemoAssumptions.UDACUnit ||
                        tempDemoAssumptions.UDACDuration != m_Demog.DemoAssumptions.UDACDuration)
                    {
                        msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey(
                                             "Age-based stage table selected for import has different age class definitions than the PMx project.  "
                                             + "Set age class unit and duration to ")
                                             + PMxWarning.StringLibrary.LookupValueFromKey(tempDemoAssumptions.UDACUnit.ToString())
                                             + PMxWarning.StringLibrary.LookupValueFromKey(" and ")
                                             + PMxWarning.StringLibrary.LookupValueFromKey(tempDemoAssumptions.UDACDuration.ToString())
                                             + PMxWarning.StringLibrary.LookupValueFromKey(" in Settings to use this table."));
                        msg.DisplayMessage();
                        return;
                    }
                    // The fourth header line is read and discarded.
                    int pointsYearsSymmetrical = Convert.ToInt32(sr.ReadLine());   //not utilized.
                }
                catch
                {
                    msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey(
                            "Selected file does not match expected format - file not read."));
                    msg.DisplayMessage();
                    return;
                }

                try
                {
                    // success starts false. In the sex-specific case, the female table is read
                    // only if the male read succeeded, and the final true argument is passed to
                    // every read.
                    bool success = false;
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        success = m_Demog.MonoeciousAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(
                                  fd.FileName, m_Demog.WorkingFolder, m_Demog.MonoeciousModelLT, true);
                    }
                    else
                    {
                        success = m_Demog.MaleAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(
                                  fd.FileName, m_Demog.WorkingFolder, m_Demog.MaleModelLT, true);
                        if (success)
                            success = m_Demog.FemaleAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(
                                      fd.FileName, m_Demog.WorkingFolder, m_Demog.FemaleModelLT, true);
                    }
                    if (!success)
                    {
                        msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey(
                                             "Import of Age-Based Stage table failed."));
                        msg.DisplayMessage();
                        return;
                    }

                    // Each imported container is checked for reproduction in its first stage
                    // before it is saved.
                    if (m_Demog.IsMonoeciousDemography)
                        noticeForMxSetToZero(m_Demog.MonoeciousAgeBasedStages);
                    else
                    {
                        noticeForMxSetToZero(m_Demog.MaleAgeBasedStages);
                        noticeForMxSetToZero(m_Demog.FemaleAgeBasedStages);
                    }

                    // The containers are saved and the grid redrawn only after every read has
                    // succeeded; a failure above returns without touching the grid.
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        m_Demog.MonoeciousAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                        WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MonoeciousAgeBasedStages);
                    }
                    else
                    {
                        m_Demog.MaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                        m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                        WriteDataToABStageSelectionGrid(fgDefineABStages, m_Demog.MaleAgeBasedStages, m_Demog.FemaleAgeBasedStages);
                    }
                }
                catch
                {
                    // Any exception while reading, checking, saving or redrawing ends with the
                    // same failure text as a false result.
                    msg = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey(
                        "Import of Age-Based Stage table failed."));
                    msg.DisplayMessage();
                    return;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows a notice for the container if the model Mx of any age class inside the first stage
        /// is above 1e-10. The loop runs over the first stage's duration, so a first stage of three
        /// age classes with modelMx 0, 0, 0.2 triggers at the third class. The loop assumes at
        /// least one stage exists and that modelMx has an entry for each of those age classes.
        /// </summary>
        private void noticeForMxSetToZero(AgeBasedStageContainer ABStageContainer)
        {
            for (int ageClass = 0; ageClass < ABStageContainer.AgeBasedStages[0].AgeBasedStageDuration; ageClass++) {
                if (ABStageContainer.modelMx[ageClass] > 0.0000000001) {
                    string eol = "\r\n";
                    string txt = PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table has been modified");
                    string msg = "";
                    string btnTxt = PMxWarning.StringLibrary.LookupValueFromKey("See Details");
                    msg =         PMxWarning.StringLibrary.LookupValueFromKey("Demography is set to age-based stages and reproduction cannot occur in the first stage.")
                                  + " " + PMxWarning.StringLibrary.LookupValueFromKey("Mx per projection interval for the first stage of the")
                                  + " " + ABStageContainer.Sex.ToString() + " "
                                  + PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table has been set to 0.0.")
                                  + " "
                                  + PMxWarning.StringLibrary.LookupValueFromKey("Consider redefining age class length on the Settings tab so that no age classes that comprise the first age-based stage include reproduction.")
                                  + eol + eol;
                    // The sex name is added only for male/female tables; a monoecious container
                    // gets no sex qualifier in this line.
                    if (!m_Demog.IsMonoeciousDemography)
                        msg += ABStageContainer.Sex.ToString() + " ";
                    msg +=        PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table has been modified or imported from a saved file.")
                                  + eol;
                    msg +=        PMxWarning.StringLibrary.LookupValueFromKey("Changing the age class definition will cause the age-based stage table to revert to the original Model life table for this project.");

                    // The first dialog offers a details button. OK from it opens a second dialog
                    // listing the filter information and, if the container is modified, every
                    // recorded change of every stage.
                    frmRichTextBox rtb = new frmRichTextBox(txt, msg, btnTxt);
                    if (rtb.ShowDialog() == DialogResult.OK) {
                        rtb.Close();
                        txt = PMxWarning.StringLibrary.LookupValueFromKey("Details for Modified") + " ";
                        if (!m_Demog.IsMonoeciousDemography)
                            txt = txt + ABStageContainer.Sex.ToString() + " ";
                        txt +=        PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table");
                        btnTxt = PMxWarning.StringLibrary.LookupValueFromKey("Save Details to Report");

                        msg = "";
                        msg +=        PMxWarning.StringLibrary.LookupValueFromKey("Filter Informtion") + ":" + eol;
                        foreach (string s in ABStageContainer.FilterInfo.text)
                            msg += s.ToString() + eol;
                        msg +=        eol;
                        if (ABStageContainer.IsModified) {
                            msg += PMxWarning.StringLibrary.LookupValueFromKey("Modifications to");
                            if (!m_Demog.IsMonoeciousDemography)
                                msg += " " + ABStageContainer.Sex.ToString();
                            msg += " " + PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table") + ":" + eol;
                            foreach (AgeBasedStage stage in ABStageContainer.AgeBasedStages) {
                                for (int i = 0; i < stage.Changes.Count; i++)
                                    msg += stage.Changes[i].text + eol;
                            }
                        }
                        frmRichTextBox detailsDialog = new frmRichTextBox(txt, msg, btnTxt);
                        detailsDialog.ShowDialog();
                        // Any text left in the static RTBReport box after the details dialog is
                        // appended to the shared RTFReport, with a blank line before it.
                        if (frmRichTextBox.RTBReport.Text != "")
                        {
                            PMxWarning.RTFReport.Text += "\r\n\r\n" + frmRichTextBox.RTBReport.Text;
                        }
                        detailsDialog.Close();
                    }
                    // Stops the scan after the first matching age class, whether or not details
                    // were opened, so the notice appears at most once per call.
                    break;
                }
            }
        }

        /// <summary>
        /// Explains the infinite-life-table note when it is clicked. The message is built from
        /// several library strings: which table is infinite, the warning about stages without
        /// mortality, how the final survival was set, and how to add age classes.
        /// </summary>
        private void lblInfiniteLT_Click(object sender, EventArgs e)
        {
            string msgTxt = PMxWarning.StringLibrary.LookupValueFromKey("Age-based stages cannot support infinite life tables") + "; ";
            // The branches follow the constructor's order: monoecious first, then both sexes, then
            // male or female alone. If none matches, no table-specific sentence is added.
            if (m_Demog.IsMonoeciousLifeTable)
                msgTxt += PMxWarning.StringLibrary.LookupValueFromKey("the life table is infinite.") + Environment.NewLine + Environment.NewLine;
            else if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite
                     && m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite)
                msgTxt += PMxWarning.StringLibrary.LookupValueFromKey("both life tables are infinite.") + Environment.NewLine + Environment.NewLine;
            else if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite)
                msgTxt += PMxWarning.StringLibrary.LookupValueFromKey("the male life table is infinite.") + Environment.NewLine + Environment.NewLine;
            else if (m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite)
                msgTxt += PMxWarning.StringLibrary.LookupValueFromKey("the female life table is infinite.") + Environment.NewLine + Environment.NewLine;
            msgTxt +=                       PMxWarning.StringLibrary.LookupValueFromKey("Some stages may not experience mortality (survival per projection interval = 1.0). "
                                            + "If this is the case, consider redefining stages so that at least one age class within each stage experiences mortality.")
                                            + Environment.NewLine + Environment.NewLine;

            msgTxt +=                       PMxWarning.StringLibrary.LookupValueFromKey("Survival per projection interval for the final age class of an infinite life table was set to 0.0 when the life table was initially converted to age-based stages.") + " ";
            // The paragraph about collapsing the final stage appears only when the last stage
            // spans more than one age class. For sex-specific data, only the male last stage is
            // measured.
            if ((m_Demog.IsMonoeciousLifeTable && m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[m_Demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1].AgeBasedStageDuration > 1)
                || (!m_Demog.IsMonoeciousLifeTable && m_Demog.MaleAgeBasedStages.AgeBasedStages[m_Demog.MaleAgeBasedStages.AgeBasedStages.Count - 1].AgeBasedStageDuration > 1))
            {
                msgTxt +=                   PMxWarning.StringLibrary.LookupValueFromKey("When age classes for an infinite life table were collapsed into stages, survival per projection interval for the final stage was initially adjusted so that all individuals experience mortality during the final age class included in the stage. ");
                // ValueEdited on Px of the last stage tells whether its survival was changed after
                // creation. For sex-specific data, the combined sentence needs both tables
                // infinite and both last stages edited; otherwise the male case is tried before
                // the female one.
                if (m_Demog.IsMonoeciousLifeTable && m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[m_Demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1].ValueEdited(VariableModified.Px))
                    msgTxt +=               PMxWarning.StringLibrary.LookupValueFromKey("This value was further edited following stage creation. ");
                else if (!m_Demog.IsMonoeciousLifeTable)
                {
                    if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite
                        && m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite
                        && m_Demog.MaleAgeBasedStages.AgeBasedStages[m_Demog.MaleAgeBasedStages.AgeBasedStages.Count - 1].ValueEdited(VariableModified.Px)
                        && m_Demog.FemaleAgeBasedStages.AgeBasedStages[m_Demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1].ValueEdited(VariableModified.Px))
                        msgTxt +=           PMxWarning.StringLibrary.LookupValueFromKey("This value was further edited following stage creation for both males and females. ");
                    else if (m_Demog.MaleModelLT.LTDuration == LifeTableDuration.infinite
                             && m_Demog.MaleAgeBasedStages.AgeBasedStages[m_Demog.MaleAgeBasedStages.AgeBasedStages.Count - 1].ValueEdited(VariableModified.Px))
                        msgTxt +=           PMxWarning.StringLibrary.LookupValueFromKey("This value was further edited following stage creation for males. ");
                    else if (m_Demog.FemaleModelLT.LTDuration == LifeTableDuration.infinite
                             && m_Demog.FemaleAgeBasedStages.AgeBasedStages[m_Demog.FemaleAgeBasedStages.AgeBasedStages.Count - 1].ValueEdited(VariableModified.Px))
                        msgTxt +=           PMxWarning.StringLibrary.LookupValueFromKey("This value was further edited following stage creation for females. ");
                }
            }
            msgTxt +=                       PMxWarning.StringLibrary.LookupValueFromKey("To increase the number of age classes included in the initial age-based stage table(s), change the number of age classes added to the life table on the Demographic Settings tab.");

            string titleTxt = PMxWarning.StringLibrary.LookupValueFromKey("Life Table is Infinite:");                                  
            string msg = msgTxt + Environment.NewLine + Environment.NewLine + Environment.NewLine;

            // Shown as a message with both flags false; the three trailing newlines pad the text.
            PMxWarning dialog = new PMxWarning(titleTxt,
                                               msg,
                                               false, false);
            dialog.DisplayMessage();
        }

        /// <summary>
        /// Disabling and re-enabling the read-only box as soon as it gets focus moves focus off it,
        /// so the note does not keep the focus.
        /// </summary>
        private void lblLTInfinite_Enter(object sender, EventArgs e)
        {
            lblLTInfinite.Enabled = false;
            lblLTInfinite.Enabled = true;
        }

        /// <summary>
        /// Warns when a stage about to be generated ends on the last age class and loses no
        /// survivors across its range. Returns false only if the user cancels that warning.
        /// startIndex and stopIndex are stage indices, not grid rows.
        /// </summary>
        private bool checkForInfiniteLifeTables(int startIndex, int stopIndex)
        {
            // Stays true when no warning is needed; an empty message means no dialog is shown and
            // the result is true.
            bool analysesCanStart = true;
            string message = "";
            
            // check for the selected stage is ending on the last age class);
            if (  m_Demog.IsMonoeciousDemography   // see if new stage is last class and if life table is infinite
                 && stopIndex == m_Demog.MonoeciousAgeBasedStages.AgeBasedStages.Count - 1)
            {
                // A stage that ends on the last age class and loses no survivors between its first
                // and last class marks an infinite tail. Lx is compared for Pulse and
                // midLx for Continuous. For example, a start of 0.40 and a stop of 0.40 give a
                // ratio of 1.0, which is above 0.9999999999, so the warning is raised; 0.40 to
                // 0.30 gives 0.75 and no warning. If both values are 0, the division gives NaN,
                // which compares false and raises no warning.
                if ((m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Pulse
                     && m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[stopIndex].Lx / m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[startIndex].Lx > 0.9999999999)
                    || (m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous
                     && m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[stopIndex].midLx / m_Demog.MonoeciousAgeBasedStages.AgeBasedStages[startIndex].midLx > 0.9999999999))
                {
                    message = PMxWarning.StringLibrary.LookupValueFromKey("Age-based stages cannot support infinite life tables.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("Survival per projection interval for the stage you are going to generate will be adjusted so that all individuals experience mortality during the final age class included in the stage.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("This value can be further edited if desired, after the stage has been created.");
                }
            }
            else if (!m_Demog.IsMonoeciousDemography               // sex-specific demog and it is last class
                     && stopIndex == m_Demog.MaleAgeBasedStages.AgeBasedStages.Count - 1)
            {
                // For male/female data, the checks run in order: both sexes over the threshold,
                // then males alone, then females alone. When both sexes qualify, only the combined
                // message is used. The ratio works as in the monoecious case, using Lx for pulse
                // and midLx for continuous birth flow.
                if ((m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Pulse
                     && m_Demog.MaleAgeBasedStages.AgeBasedStages[stopIndex].Lx / m_Demog.MaleAgeBasedStages.AgeBasedStages[startIndex].Lx > 0.9999999999
                     && m_Demog.FemaleAgeBasedStages.AgeBasedStages[stopIndex].Lx / m_Demog.FemaleAgeBasedStages.AgeBasedStages[startIndex].Lx > 0.9999999999)
                    || (m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous
                     && m_Demog.MaleAgeBasedStages.AgeBasedStages[stopIndex].midLx / m_Demog.MaleAgeBasedStages.AgeBasedStages[startIndex].midLx > 0.9999999999
                     && m_Demog.FemaleAgeBasedStages.AgeBasedStages[stopIndex].midLx / m_Demog.FemaleAgeBasedStages.AgeBasedStages[startIndex].midLx > 0.9999999999))
                {
                    message = PMxWarning.StringLibrary.LookupValueFromKey("Age-based stages cannot support infinite life tables.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("For both males and females, survival per projection interval for the stage you are going to generate will be adjusted so that all individuals experience mortality during the final age class included in the stage.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("These values can be further edited if desired, after the stage has been created.");
                }
                else if ((m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Pulse
                     && m_Demog.MaleAgeBasedStages.AgeBasedStages[stopIndex].Lx / m_Demog.MaleAgeBasedStages.AgeBasedStages[startIndex].Lx > 0.9999999999)
                    || (m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous
                     && m_Demog.MaleAgeBasedStages.AgeBasedStages[stopIndex].midLx / m_Demog.MaleAgeBasedStages.AgeBasedStages[startIndex].midLx > 0.9999999999))
                {
                    message = PMxWarning.StringLibrary.LookupValueFromKey("Age-based stages cannot support infinite life tables.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("For males, survival per projection interval for the stage you are going to generate will be adjusted so that all individuals experience mortality during the final age class included in the stage.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("This value can be further edited if desired, after the stage has been created.");
                }
                else if ((m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Pulse
                     && m_Demog.FemaleAgeBasedStages.AgeBasedStages[stopIndex].Lx / m_Demog.FemaleAgeBasedStages.AgeBasedStages[startIndex].Lx > 0.9999999999)
                    || (m_Demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous
                     && m_Demog.FemaleAgeBasedStages.AgeBasedStages[stopIndex].midLx / m_Demog.FemaleAgeBasedStages.AgeBasedStages[startIndex].midLx > 0.9999999999))
                {
                    message = PMxWarning.StringLibrary.LookupValueFromKey("Age-based stages cannot support infinite life tables.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("For females, survival per projection interval for the stage you are going to generate will be adjusted so that all individuals experience mortality during the final age class included in the stage.")
                              + " "
                              + PMxWarning.StringLibrary.LookupValueFromKey("This value can be further edited if desired, after the stage has been created.");
                }
            }
            if (message != "")
            {
                // Built with empty texts, then given its title and message through the
                // initializer. Only a Cancel result blocks the stage.
                PMxWarning msg = new PMxWarning("", "", true, false, true)
                      {
                          Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning - Infinite Life Table"),
                          Message = message
                      };
                if (msg.DisplayMessageReturnDialogResult() == DialogResult.Cancel)
                    analysesCanStart = false;
            }
            return analysesCanStart;
        }

        #endregion

        #region "Windows Form Designer generated code"

        /// <summary>
        /// When disposing, releases the designer components, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private C1.Win.C1FlexGrid.C1FlexGrid fgDefineABStages;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnAddStage;
        private System.Windows.Forms.Button btnResetStages;
        private System.Windows.Forms.Button btnImportStages;
        /// <summary>
        /// Its DialogResult of OK closes the modal form, which returns control from the
        /// constructor's ShowDialog call.
        /// </summary>
        private System.Windows.Forms.Button btnAddStageDone;
        /// <summary>
        /// A read-only, borderless RichTextBox used as the note label so that part of its text can
        /// be italic and underlined.
        /// </summary>
        private System.Windows.Forms.RichTextBox lblLTInfinite;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates and lays out the controls and loads the grid's StyleInfo from the form's
        /// resources. It also wires the grid edit events, the button clicks, and the note's Click
        /// and Enter to the handlers above.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddStage));
            this.fgDefineABStages = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLTInfinite = new System.Windows.Forms.RichTextBox();
            this.btnAddStageDone = new System.Windows.Forms.Button();
            this.btnImportStages = new System.Windows.Forms.Button();
            this.btnAddStage = new System.Windows.Forms.Button();
            this.btnResetStages = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fgDefineABStages)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // fgDefineABStages
            // 
            this.fgDefineABStages.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgDefineABStages.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgDefineABStages.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.fgDefineABStages.AutoClipboard = true;
            this.fgDefineABStages.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgDefineABStages.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgDefineABStages.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgDefineABStages.ColumnPickerInfo.ShowToolButton = false;
            this.fgDefineABStages.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgDefineABStages.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fgDefineABStages.Location = new System.Drawing.Point(0, 0);
            this.fgDefineABStages.Name = "fgDefineABStages";
            this.fgDefineABStages.Rows.DefaultSize = 20;
            this.fgDefineABStages.Size = new System.Drawing.Size(868, 426);
            this.fgDefineABStages.StyleInfo = resources.GetString("fgDefineABStages.StyleInfo");
            this.fgDefineABStages.TabIndex = 4;
            this.fgDefineABStages.UseCompatibleTextRendering = false;
            this.fgDefineABStages.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgDefineABStages_BeforeEdit);
            this.fgDefineABStages.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgDefineABStages_AfterEdit);
            this.fgDefineABStages.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fgDefineABStages_ValidateEdit);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.fgDefineABStages);
            this.panel1.Location = new System.Drawing.Point(211, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(875, 450);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.lblLTInfinite);
            this.panel2.Controls.Add(this.btnAddStageDone);
            this.panel2.Controls.Add(this.btnImportStages);
            this.panel2.Controls.Add(this.btnAddStage);
            this.panel2.Controls.Add(this.btnResetStages);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(205, 450);
            this.panel2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 206);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(167, 52);
            this.label3.TabIndex = 13;
            this.label3.Text = "Stage definitions can be imported from a .dat file, but stage data will be derive"+
    "d from the current Model life table data:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 40);
            this.label2.TabIndex = 12;
            this.label2.Text = "Resetting stage definitions will reset stages to the current Model life table dat" +
    "a:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 40);
            this.label1.TabIndex = 11;
            this.label1.Text = "Define age-based stages by highlighting multiple rows and merging them using the "+
    "\'Add Stage\' button:";
            // 
            // lblLTInfinite
            // 
            this.lblLTInfinite.BackColor = System.Drawing.SystemColors.Control;
            this.lblLTInfinite.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblLTInfinite.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLTInfinite.Location = new System.Drawing.Point(8, 313);
            this.lblLTInfinite.Name = "lblLTInfinite";
            this.lblLTInfinite.ReadOnly = true;
            this.lblLTInfinite.Size = new System.Drawing.Size(167, 34);
            this.lblLTInfinite.TabIndex = 10;
            this.lblLTInfinite.Text = "<LT infinite>";
            this.lblLTInfinite.Click += new System.EventHandler(this.lblInfiniteLT_Click);
            this.lblLTInfinite.Enter += new System.EventHandler(this.lblLTInfinite_Enter);
            // 
            // btnAddStageDone
            // 
            this.btnAddStageDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAddStageDone.Location = new System.Drawing.Point(123, 363);
            this.btnAddStageDone.Name = "btnAddStageDone";
            this.btnAddStageDone.Size = new System.Drawing.Size(75, 23);
            this.btnAddStageDone.TabIndex = 8;
            this.btnAddStageDone.Text = "Done";
            this.btnAddStageDone.UseVisualStyleBackColor = true;
            // 
            // btnImportStages
            // 
            this.btnImportStages.Location = new System.Drawing.Point(10, 263);
            this.btnImportStages.Name = "btnImportStages";
            this.btnImportStages.Size = new System.Drawing.Size(128, 23);
            this.btnImportStages.TabIndex = 4;
            this.btnImportStages.Text = "Import Stage Definitions";
            this.btnImportStages.UseVisualStyleBackColor = true;
            this.btnImportStages.Click += new System.EventHandler(this.btnImportStages_Click);
            // 
            // btnAddStage
            // 
            this.btnAddStage.Location = new System.Drawing.Point(10, 61);
            this.btnAddStage.Name = "btnAddStage";
            this.btnAddStage.Size = new System.Drawing.Size(75, 23);
            this.btnAddStage.TabIndex = 2;
            this.btnAddStage.Text = "Add Stage";
            this.btnAddStage.UseVisualStyleBackColor = true;
            this.btnAddStage.Click += new System.EventHandler(this.btnAddStage_Click);
            // 
            // btnResetStages
            // 
            this.btnResetStages.Location = new System.Drawing.Point(10, 156);
            this.btnResetStages.Name = "btnResetStages";
            this.btnResetStages.Size = new System.Drawing.Size(83, 23);
            this.btnResetStages.TabIndex = 3;
            this.btnResetStages.Text = "Reset Stages";
            this.btnResetStages.UseVisualStyleBackColor = true;
            this.btnResetStages.Click += new System.EventHandler(this.btnResetStages_Click);
            // 
            // frmAddStage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1086, 450);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "frmAddStage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Stage";
            ((System.ComponentModel.ISupportInitialize)(this.fgDefineABStages)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
