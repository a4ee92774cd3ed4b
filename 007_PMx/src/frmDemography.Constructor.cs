using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Demography;
using DemoEnums = Demography.DemoEnums;             // for demography enums
using System.IO;                                                // for file I/O
using System.Diagnostics;                       // for Debug.WriteLine

namespace PMx
{
    public partial class frmDemography : Form
    {
        List<RadioButton> rbList = new List<RadioButton>();
        List<CheckBox> cbCensusGraphSPARKS156 = new List<CheckBox>();
        List<CheckBox> cbCensusGraphSPARKS16 = new List<CheckBox>();
        List<CheckBox> cbCensusGraphMoves = new List<CheckBox>();
        List<CheckBox> cbList = new List<CheckBox>();
        bool doMethod = true;
        string ageDistTitle = "";
        /// <summary>
        /// Shared warning object built once with the message "Invalid data".
        /// </summary>
        PMxCoreData.PMxWarning badData = new PMxCoreData.PMxWarning("Invalid data");
        /// <summary>
        /// Starting tab indexes only; SetAllTabs overwrites every one of these with the page's real
        /// position, or -1 when the page has been removed.
        /// </summary>
        int maleltTab = 1;
        int femltTab = 2;
        int maleStagesTab = 3;
        int femaleStagesTab = 4;
        int maleGenericStagesTab = 5;
        int femaleGenericStagesTab = 6;
        int indTab = 7;
        int agedistTab = 8;
        int censusTab = 9;
        int seasonTab = 10;
        int projectTab = 11;
        int reproplanTab = 12;
        int addremoveTab = 13;
        int availTab = 14;
        int graphsTab = 15;
        int settingsTab = 16;
        List<whoRiskforAgeClass> whoRiskAC = new List<whoRiskforAgeClass>();

        /// <summary>
        /// Takes the project whose Demog data the form displays, and the main form, which keyboard
        /// shortcuts use for saving.
        /// </summary>
        public frmDemography(PMxProject proj, frmMain frm)
        {
            // Cleared before InitializeComponent so that RowColChange and BeforeEdit events fired
            // while controls are built and grids filled return early; it is set again at the end
            // of the constructor.
            IsfrmDemographyInitialized = false;
            this.InitializeComponent();
            m_frmMain = frm;

            // initializing
            Cursor.Current = Cursors.WaitCursor;
            m_Project = proj;
            m_Demog = proj.Demog;
            // Localizes the form's control texts before any tab titles are set below, so the "***"
            // titles written in SetAllTabs are not overwritten afterwards.
            m_Project.StringLibrary.SetStringsForForm(this);

            // setting tableFont
            fgAddRemoveOverall.Font = m_Project.TableFont;
            fgAddRemovePlans.Font = m_Project.TableFont;
            fgAgeDist.Font = m_Project.TableFont;
            fgAvailableProportion.Font = m_Project.TableFont;
            fgAvailableRemoved.Font = m_Project.TableFont;
            fgCensus.Font = m_Project.TableFont;
            fgIndividualData.Font = m_Project.TableFont;
            fgLTFemaleActual.Font = m_Project.TableFont;
            fgLTFemaleModel.Font = m_Project.TableFont;
            fgLTMaleActual.Font = m_Project.TableFont;
            fgLTMaleModel.Font = m_Project.TableFont;
            fgOverview.Font = m_Project.TableFont;
            fgReproPlanBirths.Font = m_Project.TableFont;
            fgSeasonA.Font = m_Project.TableFont;
            fgSeasonB.Font = m_Project.TableFont;
            fgTotalProject.Font = m_Project.TableFont;
            // setting table font
            fgMaleABStagesModel.Font = m_Project.TableFont;
            fgMaleABStages.Font = m_Project.TableFont;
            fgFemaleABStagesModel.Font = m_Project.TableFont;
            fgFemaleABStages.Font = m_Project.TableFont;
            fgMaleProjectionMatrix.Font = m_Project.TableFont;
            fgMaleTransitionMatrix.Font = m_Project.TableFont;
            fgMaleFecundityMatrix.Font = m_Project.TableFont;
            fgMaleFertilityMatrix.Font = m_Project.TableFont;
            fgFemaleProjectionMatrix.Font = m_Project.TableFont;
            fgFemaleTransitionMatrix.Font = m_Project.TableFont;
            fgFemaleFecundityMatrix.Font = m_Project.TableFont;
            fgFemaleFertilityMatrix.Font = m_Project.TableFont;

            // if internal edit mode is disabled, remove the tabs tagged "disable"
            if (!PMxCoreData.PMxStrings.Enabled)
            {
                // Walks backward so that RemoveAt does not shift a not-yet-checked page into the
                // slot just visited, which would skip it.
                for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
                {
                    if (tabControl1.TabPages[i].Tag != null && tabControl1.TabPages[i].Tag.ToString() == "disable")
                        tabControl1.TabPages.RemoveAt(i);
                }
            }

            // define tab indexes
            SetAllTabs();

            //Prints a message if age class 0 would hold reproduction under continuous birth flow
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable && m_Demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous) { checkAC0NoMx(m_Demog.DemoAssumptions); }
            // Window title has the form "PMx :: <project name> :: <localized Demography>".
            this.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Demography");
            UpdateAssumptionsLabel();
            Cursor.Current = Cursors.Default;
            // From here on the focus-tracking and edit handlers respond to grid events.
            IsfrmDemographyInitialized = true;
        }

        #region writing to various table and text boxes
        /// <summary>
        /// Writes one line of male growth statistics, for example "Growth in terms of Years: r =
        /// 0.012; λ = 1.012; Ro = 1.350; T = 24.6; N20 = 153", with "; Infinite" added for an
        /// infinite life table duration. r, λ and Ro get three decimals, T one, and N is rounded to
        /// a whole number. The number after N is ProjectNUnits, the projection length in time
        /// steps.
        /// </summary>
        void WriteMaleSummaryStatsToLabel(Label lbl, Demography.SummaryStatsType stats, Demography.DemoEnums.LifeTableDuration duration)
        {
            // The try branch adds the projected N after the stated number of time steps. If
            // building that part throws, the catch rebuilds the line without N.
            try { lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": r = " + stats.Scaled_r.ToString("0.000") + "; λ = " + stats.Scaled_lambda.ToString("0.000") + "; Ro = " + stats.Scaled_R0.ToString("0.000") + "; T = " + stats.Scaled_T.ToString("0.0") + "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Male_NMaxTimeSteps.ToString("0"); if (duration == Demography.DemoEnums.LifeTableDuration.infinite) lbl.Text += "; " + m_Project.StringLibrary.LookupValueFromKey("Infinite"); }
            catch { lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": r = " + stats.Scaled_r.ToString("0.000") + "; λ = " + stats.Scaled_lambda.ToString("0.000") + "; Ro = " + stats.Scaled_R0.ToString("0.000") + "; T = " + stats.Scaled_T.ToString("0.0") + ";"; if (duration == Demography.DemoEnums.LifeTableDuration.infinite) lbl.Text += "; " + m_Project.StringLibrary.LookupValueFromKey("Infinite"); }
        }

        /// <summary>
        /// Female counterpart of WriteMaleSummaryStatsToLabel; the only difference is that the
        /// projected N is read from Female_NMaxTimeSteps. The catch branch again writes the line
        /// without the N part if building the full text throws.
        /// </summary>
        void WriteFemaleSummaryStatsToLabel(Label lbl, Demography.SummaryStatsType stats, Demography.DemoEnums.LifeTableDuration duration)
        {
            try { lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": r = " + stats.Scaled_r.ToString("0.000") + "; λ = " + stats.Scaled_lambda.ToString("0.000") + "; Ro = " + stats.Scaled_R0.ToString("0.000") + "; T = " + stats.Scaled_T.ToString("0.0") + "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Female_NMaxTimeSteps.ToString("0"); if (duration == Demography.DemoEnums.LifeTableDuration.infinite) lbl.Text += "; " + m_Project.StringLibrary.LookupValueFromKey("Infinite"); }
            catch { lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": r = " + stats.Scaled_r.ToString("0.000") + "; λ = " + stats.Scaled_lambda.ToString("0.000") + "; Ro = " + stats.Scaled_R0.ToString("0.000") + "; T = " + stats.Scaled_T.ToString("0.0") + ";"; if (duration == Demography.DemoEnums.LifeTableDuration.infinite) lbl.Text += "; " + m_Project.StringLibrary.LookupValueFromKey("Infinite"); }
        }

        /// <summary>
        /// Writes the combined growth line. The projected total N is appended only when both sexes
        /// have life tables and there are births, since otherwise Total_NMaxTimeSteps is not shown.
        /// </summary>
        void WriteOverallSummaryStatsToLabel(Label lbl, Demography.SummaryStatsType stats)
        {
            lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": r = " + stats.Scaled_r.ToString("0.000") + "; λ = " + stats.Scaled_lambda.ToString("0.000") + "; Ro = " + stats.Scaled_R0.ToString("0.000") + "; T = " + stats.Scaled_T.ToString("0.0");
            if (m_Demog.IsFemaleLifeTable && m_Demog.IsMaleLifeTable && m_Demog.AreThereBirths) { lbl.Text += "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Total_NMaxTimeSteps.ToString("0"); }
        }

        /// <summary>
        /// Builds the assumptions summary and copies it into textBoxDemogSettings; lblAssumptions
        /// itself is hidden and only serves to assemble the text.
        /// </summary>
        void UpdateAssumptionsLabel()
        {
            Demography.DemographicAssumptions da = m_Demog.DemoAssumptions;
            String CI = da.CI.ToString();
            // Keeps two characters after the leading "0." and adds a percent sign, for example CI
            // 0.95 gives "0.95", then "95", then "95%".
            CI = CI.Substring(2, 2) + "%";
            if (m_Demog.IsGenericStages)
            {
                lblAssumptions.Text = m_Project.StringLibrary.LookupValueFromKey("Demography based on stages") + "; " + m_Project.StringLibrary.LookupValueFromKey("Projection intervals are") + " " + m_Demog.DemoAssumptions.GetUDACInterval() + "; ";
            }
            else if (m_Demog.IsAgeBasedStages)
            {
                lblAssumptions.Text = m_Project.StringLibrary.LookupValueFromKey("Demography based on stages") + "; " + m_Project.StringLibrary.LookupValueFromKey("Age classes that comprise stages are") + " " + m_Demog.DemoAssumptions.GetUDACInterval() + "; ";
            }
            else
            {
                lblAssumptions.Text = lblAssumptions.Text = m_Project.StringLibrary.LookupValueFromKey("Age classes are") + " " + m_Project.StringLibrary.LookupValueFromKey(da.GetUDACInterval()) + ";  ";
            }
            lblAssumptions.Text += m_Project.StringLibrary.LookupValueFromKey("Time steps are") + " " + m_Demog.DemoAssumptions.GetUDACInterval() + "; ";
            // Line breaks are placed differently for stage and age-class modes: stage text breaks
            // before Birth Flow, while age-class text breaks before Iterations.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) lblAssumptions.Text += "\r\n";
            lblAssumptions.Text += m_Project.StringLibrary.LookupValueFromKey("Birth Flow") + " = " + m_Project.StringLibrary.LookupValueFromKey(da.BirthFlowType.ToString()) + ";  " + m_Project.StringLibrary.LookupValueFromKey("CI") + " = " + CI;
            if (!m_Demog.IsGenericStages && !m_Demog.IsAgeBasedStages) lblAssumptions.Text += "\r\n";
            lblAssumptions.Text += m_Project.StringLibrary.LookupValueFromKey("Iterations") + " = " + (da.NSimulations).ToString() + ";  " + m_Project.StringLibrary.LookupValueFromKey("Projections") + " = " + (da.ProjectNUnits).ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("time steps");
            lblAssumptions.Visible = false;
            textBoxDemogSettings.Text = lblAssumptions.Text;
        }
        #endregion writing to various table and text boxes

        #region event handlers

        /// <summary>
        /// In string-editing mode the clicked label is first opened for text editing; in either
        /// mode a click reruns and replots the stochastic projections.
        /// </summary>
        private void lblStochasticRunsStatus_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxLbl(this.Name, (Label)sender);
            RunAndPlotStochasticProjections(false);
        }

        /// <summary>
        /// F1 opens help keyed by the selected tab position, for example "Demography.3"; since
        /// positions depend on which tabs were removed, the same page can map to different help
        /// keys.
        /// </summary>
        private void frmDemography_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PMxCoreData.PMxHelp.LaunchHelp("Demography." + tabControl1.SelectedIndex.ToString());
            }
            // Ctrl+Shift+S is tested before Ctrl+S, because the plain Ctrl+S condition would also
            // match when Shift is held.
            if (e.Control && e.Shift && e.KeyCode == Keys.S)
            {
                // user pressed Ctrl+Shift+S - Save As
                m_frmMain.menuFileSaveProjectAs_Click(this, null);
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                // user pressed Ctrl+S - Save
                m_frmMain.menuFileSaveProject_Click(this, null);
            }
        }

        private void frmDemography_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode.ToString() == @"I")
                {
                    // focus_Name holds sender.ToString() from Table_RowColChange, so the test
                    // compares the grid control's string form with the C1FlexGrid type name.
                    if (focus_Name == "C1.Win.C1FlexGrid.C1FlexGrid")
                    {
                        // Any exception while reading the cell or opening the forms is swallowed,
                        // so the keystroke simply does nothing.
                        try
                        {
                            frmIndividual.OpenIndividualFormsFromString(focus_fg[focus_row, focus_col].ToString(), m_Project);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        private void Table_RowColChange(object sender, EventArgs e)
        {
            if (IsfrmDemographyInitialized)
            {
                focus_Name = sender.ToString();
                focus_fg = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
                focus_col = focus_fg.ColSel;
                focus_row = focus_fg.RowSel;
            }
        }

        /// <summary>
        /// Decides, before an edit starts, whether the cell shows a "..." button for viewing a list
        /// instead of plain editing.
        /// </summary>
        private void fgIndividualData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {


            // Grid events raised while the form is still being built are ignored.
            if (!IsfrmDemographyInitialized)
            {
                return;
            }
            int oldRow = 0;
            int oldCol = 0;
            if (oldCol == e.Col && oldRow == e.Row)
            {
                return;
            }

            //When user edits it will bring up a "..." box if it is a cell of lists such as sires or dams offspring types
            int newCol = e.Col;
            int newRow = e.Row;
            // The column header in row 0 and the cell are read at focus_row and focus_col, which
            // Table_RowColChange recorded, not at e.Row and e.Col.
            C1.Win.C1FlexGrid.C1FlexGrid fgrid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;

            // Headers are compared with the localized "Sires" and "Dams" texts, so the match
            // follows the current string library language.
            if (fgrid[0, focus_col].ToString() == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Sires") || fgrid[0, focus_col].ToString() == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Dams"))
            {
                if (fgrid[focus_row, focus_col].ToString().Contains("|"))
                {
                    // ComboList "..." makes the C1FlexGrid cell show an ellipsis button; clicking
                    // it raises CellButtonClick, which opens the list popup.
                    fgrid.ComboList = "...";
                    return;
                }
            }

            // Any other cell has its button cleared, so a "..." left over from a Sires or Dams
            // cell does not carry over.
            fgrid.ComboList = "";

        }

        #region forms for sires and dams and finding offspring
        /// <summary>
        /// Opens a modal list of the entries packed in a Sires or Dams cell, titled with the column
        /// header.
        /// </summary>
        private void fgIndividualData_CellButtonClick(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1.Win.C1FlexGrid.C1FlexGrid myFlexGrid = (C1.Win.C1FlexGrid.C1FlexGrid)sender;
            string cellValue = myFlexGrid[e.Row, e.Col].ToString();
            // Drops the first and last character of the cell text before splitting on "|", for
            // example a cell "[A|B]" gives "A|B" and then the items A and B.
            cellValue = cellValue.Substring(1, cellValue.Length - 2);
            string variableName = myFlexGrid[0, e.Col].ToString();
            // The dialog opens 4 pixels up and left of the mouse pointer, so it appears over the
            // clicked button.
            new frmListDisplay(cellValue.Split('|'), variableName, m_Project) { Left = Cursor.Position.X - 4, Top = Cursor.Position.Y - 4 }.ShowDialog();
        }
        #endregion forms for sires and dams and finding offspring

        #endregion event handlers

        #region Tab Control

        /// <summary>
        /// Removes the tabs that do not fit the current demography mode, recomputes every tab
        /// index, fills each remaining tab, marks changed tabs with "***" and refreshes the summary
        /// labels. The fill and title steps depend on the indexes being recomputed after removal.
        /// </summary>
        public void SetAllTabs()
        {
            overviewTab = tabControl1.TabPages.IndexOf(tbpOverview);
            indTab = tabControl1.TabPages.IndexOf(tbpIndividualData);
            agedistTab = tabControl1.TabPages.IndexOf(tbpAgeDist);
            censusTab = tabControl1.TabPages.IndexOf(tbpCensus);
            seasonTab = tabControl1.TabPages.IndexOf(tbpSeason);
            graphsTab = tabControl1.TabPages.IndexOf(tbpGraphs);
            settingsTab = tabControl1.TabPages.IndexOf(tbpSettings);
            // male and female lifetable
            maleltTab = tabControl1.TabPages.IndexOf(tbpLTMale);
            femltTab = tabControl1.TabPages.IndexOf(tbpLTFemale);
            // stages or age-based stages
            maleStagesTab = tabControl1.TabPages.IndexOf(tbpAgeBasedStagesMale);
            femaleStagesTab = tabControl1.TabPages.IndexOf(tbpAgeBasedStagesFemale);
            // generic stages
            maleGenericStagesTab = tabControl1.TabPages.IndexOf(tbpGenericStagesMale);
            femaleGenericStagesTab = tabControl1.TabPages.IndexOf(tbpGenericStagesFemale);
            // projects
            projectTab = tabControl1.TabPages.IndexOf(tbpTotalProject);
            reproplanTab = tabControl1.TabPages.IndexOf(tbpReproPlan);
            addremoveTab = tabControl1.TabPages.IndexOf(tbpAddRemove);
            availTab = tabControl1.TabPages.IndexOf(tbpAvailability);

            // Generic-stage mode keeps only the generic-stage tabs of this group, and only the
            // male one for monoecious data, since both sexes then share MonoeciousGenericStages.
            if (m_Demog.IsGenericStages)
            {
                // only display the generic-stage tabs
                tabControl1.TabPages.Remove(tbpLTMale);
                tabControl1.TabPages.Remove(tbpLTFemale);
                tabControl1.TabPages.Remove(tbpAgeBasedStagesMale);
                tabControl1.TabPages.Remove(tbpAgeBasedStagesFemale);
                if (m_Demog.IsMonoeciousDemography)
                    tabControl1.TabPages.Remove(tbpGenericStagesFemale);
            }
            else
            {
                // igonore generic stages
                tabControl1.TabPages.Remove(tbpGenericStagesMale);
                tabControl1.TabPages.Remove(tbpGenericStagesFemale);
                // Monoecious age-based data is shown on the male stage tab alone; both life table
                // tabs and the female stage tab are removed.
                if (m_Demog.IsAgeBasedStages && m_Demog.IsMonoeciousDemography) 
                {
                    // only display male stages for monoecious
                    tabControl1.TabPages.Remove(tbpLTMale);
                    tabControl1.TabPages.Remove(tbpLTFemale);
                    tabControl1.TabPages.Remove(tbpAgeBasedStagesFemale);
                }
                else
                {
                    // don't display life table info if user didn't define
                    if (!m_Demog.IsMaleLifeTable)
                    {
                        tabControl1.TabPages.Remove(tbpLTMale);
                        tabControl1.TabPages.Remove(tbpAgeBasedStagesMale);
                    }
                    else if (m_Demog.IsAgeBasedStages)
                    {
                        tabControl1.TabPages.Remove(tbpLTMale);
                    }
                    else
                    {
                        tabControl1.TabPages.Remove(tbpAgeBasedStagesMale);
                    }

                    if (!m_Demog.IsFemaleLifeTable)
                    {
                        tabControl1.TabPages.Remove(tbpLTFemale);
                        tabControl1.TabPages.Remove(tbpAgeBasedStagesFemale);
                    }
                    else if (m_Demog.IsAgeBasedStages)
                    {
                        tabControl1.TabPages.Remove(tbpLTFemale);
                    }
                    else
                    {
                        tabControl1.TabPages.Remove(tbpAgeBasedStagesFemale);
                    }
                }
            }
            if (!m_Demog.IsGenericStages)
            {
                // don't display projection tabs without life tables and births
                if (m_Demog.IsMonoeciousDemography && (!m_Demog.IsMonoeciousLifeTable || !m_Demog.AreThereBirths) || !m_Demog.IsMonoeciousDemography && (!m_Demog.IsMaleLifeTable || !m_Demog.IsFemaleLifeTable || !m_Demog.AreThereBirths))
                {
                    tabControl1.TabPages.Remove(tbpTotalProject);
                    tabControl1.TabPages.Remove(tbpReproPlan);
                    tabControl1.TabPages.Remove(tbpAddRemove);
                    tabControl1.TabPages.Remove(tbpAvailability);
                }
            } 
            // don't display other tabs
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                tabControl1.TabPages.Remove(tbpAddRemove);
                tabControl1.TabPages.Remove(tbpAvailability);
                tabControl1.TabPages.Remove(tbpGraphs);
            }
            
            // Compute, clean up, and format the right stuff on each tab before displaying it

            // redefine the indexes after removing stages tabs
            overviewTab = tabControl1.TabPages.IndexOf(tbpOverview);
            indTab = tabControl1.TabPages.IndexOf(tbpIndividualData);
            agedistTab = tabControl1.TabPages.IndexOf(tbpAgeDist);
            censusTab = tabControl1.TabPages.IndexOf(tbpCensus);
            seasonTab = tabControl1.TabPages.IndexOf(tbpSeason);
            graphsTab = tabControl1.TabPages.IndexOf(tbpGraphs);
            settingsTab = tabControl1.TabPages.IndexOf(tbpSettings);
            // male and female lifetable
            maleltTab = tabControl1.TabPages.IndexOf(tbpLTMale);
            femltTab = tabControl1.TabPages.IndexOf(tbpLTFemale);
            // stages or age-based stages
            maleStagesTab = tabControl1.TabPages.IndexOf(tbpAgeBasedStagesMale);
            femaleStagesTab = tabControl1.TabPages.IndexOf(tbpAgeBasedStagesFemale);
            // generic stages
            maleGenericStagesTab = tabControl1.TabPages.IndexOf(tbpGenericStagesMale);
            femaleGenericStagesTab = tabControl1.TabPages.IndexOf(tbpGenericStagesFemale);
            // projects
            projectTab = tabControl1.TabPages.IndexOf(tbpTotalProject);
            reproplanTab = tabControl1.TabPages.IndexOf(tbpReproPlan);
            addremoveTab = tabControl1.TabPages.IndexOf(tbpAddRemove);
            availTab = tabControl1.TabPages.IndexOf(tbpAvailability);


            // life tables
            if (maleltTab >= 0)
                SetTabLTMale();
            if (femltTab >= 0)
                SetTabLTFemale();

            // age-based stages
            if (maleStagesTab >= 0)
            {
                // Monoecious data is loaded into the male grids, matching the removal of the
                // female stage tab above.
                if (m_Demog.IsMonoeciousDemography)
                    SetTabAgeBasedStages(maleStagesTab, m_Demog.MonoeciousAgeBasedStages, fgMaleABStages, m_Demog.MonoeciousModelLT, fgMaleABStagesModel);
                else
                    SetTabAgeBasedStages(maleStagesTab, m_Demog.MaleAgeBasedStages, fgMaleABStages, m_Demog.MaleModelLT, fgMaleABStagesModel);
            }

            if (femaleStagesTab >= 0)
                SetTabAgeBasedStages(femaleStagesTab, m_Demog.FemaleAgeBasedStages, fgFemaleABStages, m_Demog.FemaleModelLT, fgFemaleABStagesModel);

            // generic stages
            if (maleGenericStagesTab >= 0)
            {
                if (m_Demog.IsMonoeciousDemography)
                    SetTabGenericStages(maleGenericStagesTab, m_Demog.MonoeciousGenericStages, fgMaleProjectionMatrix, fgMaleTransitionMatrix, fgMaleFecundityMatrix, fgMaleFertilityMatrix);
                else
                    SetTabGenericStages(maleGenericStagesTab, m_Demog.MaleGenericStages, fgMaleProjectionMatrix, fgMaleTransitionMatrix, fgMaleFecundityMatrix, fgMaleFertilityMatrix);
            }

            if (femaleGenericStagesTab >= 0)
                SetTabGenericStages(femaleGenericStagesTab, m_Demog.FemaleGenericStages, fgFemaleProjectionMatrix, fgFemaleTransitionMatrix, fgFemaleFecundityMatrix, fgFemaleFertilityMatrix);

            if (seasonTab >= 0)
                SetTabSeason();

            if (overviewTab >= 0)
                SetTabOverview();
            if (indTab >= 0)
                SetTabIndividual();
            if (agedistTab >= 0)
                SetTabAgeDist();
            if (censusTab >= 0)
                SetTabCensus();
            if (graphsTab >= 0)
            {
                SetTabGraphs();
                SetTabGraphCustom();
            }
            if (settingsTab >= 0)
                SetTabSettings();
            if (projectTab >= 0)
                SetTabProjections();
            if (reproplanTab >= 0)
                SetTabReproPlan();
            if (addremoveTab >= 0)
                SetTabAddRemove();
            if (availTab >= 0)
                SetTabAvailability();

            // A "***" suffix marks a life table tab whose data was changed in this form or whose
            // model life table is flagged as modified.
            if (maleltTab >= 0)
            {
                if (IsMaleLTChanged || m_Demog.MaleModelLT.IsModified)
                    tabControl1.TabPages[maleltTab].Text = m_Project.StringLibrary.LookupValueFromKey("Male Life Table") + "***";
                else
                    tabControl1.TabPages[maleltTab].Text = m_Project.StringLibrary.LookupValueFromKey("Male Life Table");
            }
            if (femltTab >= 0)
            {
                if (IsFemaleLTChanged || m_Demog.FemaleModelLT.IsModified)
                    tabControl1.TabPages[femltTab].Text = m_Project.StringLibrary.LookupValueFromKey("Female Life Table") + "***";
                else
                    tabControl1.TabPages[femltTab].Text = m_Project.StringLibrary.LookupValueFromKey("Female Life Table");
            }
            if (maleStagesTab >= 0)
            {
                if (m_Demog.IsMonoeciousDemography)
                    SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
                else
                    SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
            }
            if (femaleStagesTab >= 0)
                SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
            if (maleGenericStagesTab >= 0)
            {
                if (m_Demog.IsMonoeciousDemography)
                    SetTabAndTableLabelsForGenericStageTab(m_Demog.MonoeciousGenericStages);
                else
                    SetTabAndTableLabelsForGenericStageTab(m_Demog.MaleGenericStages);
            }
            if (femaleGenericStagesTab >= 0)
                SetTabAndTableLabelsForGenericStageTab(m_Demog.FemaleGenericStages);
            if (projectTab >= 0)
            {
                if (IsProjectionsChanged)
                    tabControl1.TabPages[projectTab].Text = m_Project.StringLibrary.LookupValueFromKey("Projections") + "***";
                else
                    tabControl1.TabPages[projectTab].Text = m_Project.StringLibrary.LookupValueFromKey("Projections");
            }
            if (addremoveTab >= 0)
            {
                if (IsAddRemoveChanged)
                    tabControl1.TabPages[addremoveTab].Text = m_Project.StringLibrary.LookupValueFromKey("Add/Remove") + "***";
                else
                    tabControl1.TabPages[addremoveTab].Text = m_Project.StringLibrary.LookupValueFromKey("Add/Remove");
            }

            // Settings are also marked with "***" whenever the assumptions differ from the
            // defaults, even with no edit in this session.
            if (settingsTab >= 0)
            {
                if (IsSettingsChange || !m_Demog.DemoAssumptions.IsDefaultAssumptions)
                    tabControl1.TabPages[settingsTab].Text = m_Project.StringLibrary.LookupValueFromKey("Settings") + "***";
                else
                    tabControl1.TabPages[settingsTab].Text = m_Project.StringLibrary.LookupValueFromKey("Settings");
            }

            // Run last, after every tab is filled, so the overall stats, the assumptions text and
            // the stochastic status reflect the final state.
            UpdateOverallStats();
            UpdateAssumptionsLabel();
            StochasticUpToDate();
        }
        #endregion Tab Control
    }
}
