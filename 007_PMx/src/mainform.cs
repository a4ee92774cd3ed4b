using C1.Win.C1Chart; 
using C1.Win.C1FlexGrid;
using Genetics;
using Goals;
using PedSexType = System.Int16;
using PedTrackType = System.Int32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Demography;
using Overview;
using PMxCoreData;
using KGySoft.ComponentModel;


namespace PMx
    { public partial class frmMain : Form
    {
        /// <summary>
        /// English variable names of the columns shown in the selection grid; SetTableVars fills
        /// this from the project's saved list, or from a default set when that list is empty.
        /// </summary>
        private List<string> tableVarsSelection = new List<string>();
        /// <summary>
        /// Same as tableVarsSelection, but for the recommendations grid, whose default set has no
        /// Alive column.
        /// </summary>
        private List<string> tableVarsRecs = new List<string>();
        private String LocationsComboList = "";
        /// <summary>
        /// Project that every tab reads from and writes to; the project constructor assigns it
        /// before anything else touches it.
        /// </summary>
        private PMxProject m_Project;
        private Goals.ScenarioType m_scenario;
        /// <summary>
        /// Static, so code can reach the report box through the class without a form instance; each
        /// constructor points it at that form's rtfReport, so the most recently built form wins.
        /// </summary>
        public static RichTextBox Report;
        private Genetics.GRBviewModel grbVM;
        public List<String> SelectedGRBs;
        private string selectedGRBName;
        private frmGenetics m_frmGenetics = null;
        private frmDemography m_frmDemog = null;
        /// <summary>
        /// Each flag asks ForceUpdates to rebuild one part of the window; ForceUpdates clears a
        /// flag only after that part has been rebuilt.
        /// </summary>
        public bool ForceUpdate_Genetics, ForceUpdate_Demog, ForceUpdate_Recommendations, ForceUpdate_Goals, ForceUpdate_Overview;
        public bool SelectionChanged;
        private bool gaveGoalsWarning = false;

        /// <summary>
        /// True while a constructor runs; Table_RowColChange ignores events during that time, so
        /// the focus fields reflect only the user's own moves.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Binding sources and lists for the genome resource bank grids; the BindingList types
        /// raise change notices so bound grids can follow edits to the lists.
        /// </summary>
        private BindingSource grbBindingSource = new BindingSource();
        private BindingSource statsBindingSource = new BindingSource();
        private BindingSource popGRBsBindingSource = new BindingSource();
        private SortableBindingList<PMxCoreData.GRBSample> grbDisplayList = new SortableBindingList<PMxCoreData.GRBSample>();
        private BindingList<Genetics.GRBStats> resultsGridList = new BindingList<Genetics.GRBStats>();
        private BindingList<Genetics.GenomeResourceBank> popGRBsList = new BindingList<Genetics.GenomeResourceBank>();

        private C1FlexGrid focus_fg;
        private string focus_Name;
        private int focus_row;
        private int focus_col;
        private bool hasRecsFilter = false;
        private bool RuleTestFailed = false;
        public bool reverting = false;
        public bool cboInheritIsChanging = false;
        private bool m_ShowedGoalsWarning = false;
        private VortexProject VProj;
        private bool settingSelectionUp = false;

        /// <summary>
        /// Fields from here on are the form's controls, created and laid out by
        /// InitializeComponent.
        /// </summary>
        private IContainer components;
        private Panel pnlTop;
        private Panel pnlBottom;
        private TabControl tabMain;
        private TabPage tbpReport;
        private TabPage tbpGenetics;
        private TabPage tbpDemog;
        public RichTextBox rtfReport;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem menuFileNewProject;
        private ToolStripMenuItem menuFileOpenProject;
        private ToolStripMenuItem menuFileSaveProject;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem menuFileQuit;
        private ToolStripMenuItem menuFileSaveProjectAs;
        private Label lblSummaryEmpty;
        private Panel pnlGenetics;
        private C1FlexGrid fgSummary;
        private Panel pnlGenBottom;
        private ToolStripMenuItem menuSaveProjectCore;
        private ToolStripMenuItem menuSaveProjectCoreAs;
        private C1Chart chartGenetics;
        private Panel pnlDemog;
        private Panel panel2;
        private Panel pnlDemogSummary;
        private TabPage tbpGoals;
        private Panel pnlGoals;
        private GroupBox gbGoal;
        private Label lbEnd2;
        private TextBox txtGoalYears;
        private Label lbEnd1;
        private TextBox txtGoalGD;
        private GroupBox gbPopVars;
        private TextBox txtMinN;
        private Label lblMinN;
        private TextBox txtMaxN;
        private Label lblMaxN;
        private TextBox txtGD;
        private Label lblGD;
        private TextBox txtNeN;
        private Label lblNeN;
        private TextBox txtNe;
        private Label lblNe;
        private TextBox txtN;
        private Label lblN;
        private TextBox txtLambda;
        private Label lblLambda;
        private TextBox txtT;
        private Label lblT;
        private GroupBox gbFounderVars;
        private TextBox txtFGEperFndr;
        private Label lblFounderFGE;
        private TextBox txtInterval;
        private Label lblFoundersInterval;
        private TextBox txtYearStop;
        private Label lblFoundersStop;
        private TextBox txtYearStart;
        private Label lblFoundersStart;
        private TextBox txtFndrsPerEvent;
        private Label lblNFounders;
        private ComboBox cboSolveFor;
        private ComboBox cboGoalType;
        private Button btnGoalsReset;
        private Button btnAllGenetics;
        private C1Chart chartGoals;
        private Panel panel3;
        private C1Chart chartDemography;
        private Panel panel1;
        private Button btnDoDemog;
        private ToolStripMenuItem LanguageMenuItem;
        private ToolStripMenuItem toolStripMenuItem3;
        private Button btnSendToProjectNotes;
        private CheckBox chkGHistory;
        private CheckBox chkMateRx;
        private TabPage tbpRecs;
        private C1FlexGrid fgRecs;
        private Panel pnlRecsBottom;
        private Button btnRecsExport;
        private Label lblRecsFilter;
        private Button btnRecsFilter;
        private ContextMenuStrip ctxRecs;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private Button btnRecSave;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem menuHelpManual;
        private ToolStripMenuItem menuHelpHelp;
        private Button btnResetRecs;
        private CheckBox chkKinshipsShow;
        private CheckBox chkAllowDead;
        private Button btnRecsExportInst;
        private TabPage tbpSelection;
        private Panel pnlSelectionBottom;
        private Button btnSelection;
        private Panel pnlSelectMain;
        private Label lblGManaged;
        private Label lblSelectionFilter;
        private Button btnSelectionFilter;
        private Button btnSelectionFilteredExport;
        private ToolStripMenuItem menuHelpUpdate;
        private Button btnRevert;
        private ToolStripMenuItem mnuHelpAbout;
        private Button btnRecsAddExcluded;
        private Button btnRecsRemoveDeselected;
        private GroupBox groupBox4;
        private DateTimePicker dtpSettingsStartDate;
        private Label label24;
        private DateTimePicker dtpSettingsAnalysisDate;
        private TextBox txtSettingsGenedropIter;
        private Label label5;
        private Label label2;
        private GroupBox groupBox3;
        private TextBox txtSettingsFixedKinshipWt;
        private Label lblFixedKinshipWt;
        private TextBox txtSettingsKinshipWt;
        private Label lblKinshipWt;
        private CheckBox chkSettingsWtGroups;
        private CheckBox chkSettingsIncludeFounders;
        private Label lblGA;
        private ComboBox cboSettingsGA;
        private ContextMenuStrip ctxSelection;
        private ToolStripMenuItem pIDToolStripMenuItem;
        private ToolStripMenuItem sexToolStripMenuItem;
        private ToolStripMenuItem birthDateToolStripMenuItem;
        private ToolStripMenuItem deathDateToolStripMenuItem;
        private ToolStripMenuItem aliveToolStripMenuItem;
        private ToolStripMenuItem locationToolStripMenuItem;
        private Label lblMainPopStats;
        private Button btnDemogSendToReport;
        private Button btnGeneticsSummarySend;
        private Panel pnlGoalsResults;
        private Label lblGoalsResult;
        private ToolStripMenuItem menuHelpGlossary;
        private CheckBox chkApplyDateToDemogAge;
        private ToolStripMenuItem savePMxSettingsToolStripMenuItem;
        private C1FlexGrid fgDemogSummary;
        private Button btnClearRecs;
        private Button btnSelectionImport;
        private Button btnRecImportList;
        private Button btnExportNotes;
        private Button btnAddNew;
        private C1FlexGrid fgSelection;
        private TabPage tabOverview;
        private Panel panel9;
        private C1Chart chartDataQuality;
        private Panel txtDataQuality;
        private Panel panel7;
        private Button btnDQMoveDown;
        private Button btnDQMoveUp;
        private Panel panel6;
        private C1FlexGrid fgDataQuality;
        private Panel panel5;
        private Button btnExportDQ;
        private Button btnEditDQ;
        private Button btnAddRemoveDQ;
        private Panel panel10;
        private RichTextBox rtbFilterInfo;
        private RichTextBox txtDataQualityUpper;
        private RichTextBox txtDataQualityLower;
        private Label lblGenerationLength;
        private Button btnExport;
        private Button btnImport;
        private Button btnViewRegionalComparisons;
        private Button btnResetFactoryCriteria;
        private ComboBox cboInheritance;
        private Label label43;
        private ToolStripMenuItem whereDoIGoToGetHelpToolStripMenuItem;
        private CheckBox chkSolveFor;
        private ToolStripMenuItem supportConservationToolStripMenuItem;
        private ToolStripMenuItem userRegistrationToolStripMenuItem;
        private ToolStripMenuItem exportToVortexToolStripMenuItem;
        private Label label45;
        private Button btnShowGAssumptions;
        private Label lblLTSelected;
        private Label lblDManaged;
        private Label lblGSelected;
        private Button btnSelectionExclude;
        private Button btnSelectionInclude;
        private Label label1;
        private Button btnSelectionCancel;
        private GroupBox groupDemogReplace;
        private RadioButton radioSelection;
        private RadioButton radioGManage;
        private RadioButton radioDManage;
        private RadioButton radioGHistory;
        private RadioButton radioLT;
        private ToolStripSeparator toolStripSeparator1;
        private TabPage tbpGRB;
        private GroupBox gbYourGRBs;
        private Button btnGRBfromTable;
        private Button btnGRBfromFile;
        private GroupBox gbSuffBankedSettings;
        private Label lblFieldDosesSample;
        private GroupBox gbSelectedGRBSummary;
        private Panel panelGRBSummary;
        private DataGridView dataGridGRBSummary;
        private Panel panelGRBSummaryStats;
        private ComboBox comboBox1;
        private TextBox txtSuffBanked;
        private CheckedListBox checkedLByourGRBs;
        private Button btnSuffBankedCalc;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuGRBtab;
        private ToolStripMenuItem toolStripMenuChgLblFont;
        private ToolStripMenuItem toolStripMenuChgTblFont;
        private ToolStripSeparator toolStripSeparator3;
        public ToolStripMenuItem toolStripMenuCustmPMx;
        private ToolStripMenuItem toolStripMenuEnblFxns;
        private ToolStripMenuItem toolStripMenuShowDisblFxns;
        private OpenFileDialog openFileGRB;
        private TextBox textBoxSelectGRB;
        private Label lblSupplementGRB;
        private Button buttonDeleteGRB;
        private Panel pnlGRBSupplement;
        private Button btnApplyGRB;
        private ToolStripMenuItem goLiteToolStripMenuItem;
        private DataGridView dataGridViewDetailedStats;
        private Label labelUseGRB;
        private Button btnSelectionFullExport;

        public frmMain()
        { isLoading = true;
          InitializeComponent();
          getlanguages();
          // Applied after InitializeComponent, so the project's table font replaces the designer
          // font on all five flexgrids.
          fgDataQuality.Font = m_Project.TableFont;
          fgDemogSummary.Font = m_Project.TableFont;
          fgRecs.Font = m_Project.TableFont;
          fgSelection.Font = m_Project.TableFont;
          fgSummary.Font = m_Project.TableFont;

          // Builds the column lists and the check marks in the two grid context menus.
          SetTableVars(); 

          pnlGenetics.Dock = DockStyle.Fill;
          // Links the static Report field to this form's report box.
          Report = rtfReport;

          // The menu item shows the action that would switch the current state, so its text says
          // disable when advanced functions are on and enable when they are off.
          if (PMxStrings.Enabled)
            toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Disable advanced functionalities");
          else
            toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Enable all functionalities");

          ToolStripMenuGRBtab.Visible = true; // this is the item that lets turn on/off the Entire GRB tab, default = off
          ToolStripMenuGRBtab.Enabled = true;

          // Without pairings, the mate checkbox is unchecked and locked so it cannot be switched
          // on.
          if (m_Project.UsingPairings == false) // added 5/26/21
          {
            chkMateRx.Checked = false;
            chkMateRx.Enabled = false;
          }

          // The null test comes first, so the life table properties are read only when a
          // demography exists; losing either sex's life table is enough to drop the Overview tab.
          if (m_Project.Demog == null || m_Project.Demog.IsMaleLifeTable == false ||
              m_Project.Demog.IsFemaleLifeTable == false)
          {
              tabMain.TabPages.Remove(tabOverview);
              // Also disables the page's child controls, even though the page has already left the
              // tab control.
              frmMain.EnableTab(tabOverview, false);
          }
          // From here on, grid focus changes are recorded.
          isLoading = false;
        }


        /// <summary>
        /// Order matters: controls are built, the project and report hooks are set, language
        /// strings and column lists are loaded, LoadProject fills the tabs, and only then are
        /// features hidden based on project settings.
        /// </summary>
        public frmMain(PMxProject proj)
        {   isLoading = true;
            InitializeComponent();
            m_Project = proj;
            // Assigned before LoadProject, so anything that reaches PMxWarning.RTFReport during
            // loading finds this form's report box.
            PMxWarning.RTFReport = rtfReport;
            Report = rtfReport;

            getlanguages();


            SetTableVars();
            LoadProject(proj);

            if(m_Project.GenericStages) // default opening displays Demographic LifeTable
            {
              // Relabels the life table radio button with fixed English text, not a looked-up
              // string.
              radioLT.Text = "D History";
            }

            // Controls whose Tag is "disable" count as advanced and are hidden while advanced
            // functions are off.
            if (PMxStrings.Enabled == false) // Advanced functions are default not visible. Never show if disabled.
            {
              // Runs backward so RemoveAt does not shift pages not yet visited; with pages 0 to 3,
              // removing page 1 on a forward pass would move page 2 into index 1 and skip it.
              for(int tp = tabMain.TabPages.Count -1; tp >= 0 ; tp--)
              {
                if(tabMain.TabPages[tp].Tag != null)
                {
                  if(tabMain.TabPages[tp].Tag.ToString() == "disable") // remove tab with demog genetics etc
                  {
                    tabMain.TabPages.RemoveAt(tp);
                  }
                }

                // Charts and group boxes sit inside tabs that remain, so they are made invisible
                // instead of removed.
                if(chartGenetics.Tag.ToString() == "disable")
                { // Do not display the genetics histogram
                  chartGenetics.Visible = false;
                }

                if(groupBox3.Tag.ToString() == "disable")
                { // Hide shared ancestor setting selection
                   // The chained assignment hides the shared ancestor settings group and its
                   // assumptions button together.
                   btnShowGAssumptions.Visible = groupBox3.Visible = false;
                }
              }

            }

            tabMain.TabPages.Remove(tbpGRB); // removing it in the MAIN starting form so it is not duplicated.

            updateMainLabelStats();
            pnlGenetics.Dock = DockStyle.Fill;

            if (PMxStrings.Enabled)
                toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Disable advanced functionalities");
            else
                toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Enable all functionalities");

            if(m_Project.UsingPairings == false) // added 5/26/21 
            {
              chkMateRx.Checked = false;
              chkMateRx.Enabled = false;
            }

            // Stage-based projects lose the GRB tab menu item and have the customisation,
            // enable-functions, show-disabled and Vortex export menu items both disabled and
            // hidden.
            if(m_Project.GenericStages || m_Project.AgeBasedStages)
            {
              ToolStripMenuGRBtab.Enabled = false;
              toolStripMenuCustmPMx.Enabled = false;
              toolStripMenuCustmPMx.Visible = false;
              toolStripMenuEnblFxns.Enabled = false;
              toolStripMenuEnblFxns.Visible = false;
              toolStripMenuShowDisblFxns.Enabled = false;
              toolStripMenuShowDisblFxns.Visible = false;
              exportToVortexToolStripMenuItem.Enabled = false;
              exportToVortexToolStripMenuItem.Visible = false;
            }

            isLoading = false;
        }

        /// <summary>
        /// Sets Enabled on each direct child of the page; in WinForms, nested controls act as
        /// disabled when their parent is disabled. The page's own Enabled value is left unchanged.
        /// </summary>
        public static void EnableTab(TabPage page, bool enable)
        {
            foreach (Control ctl in page.Controls)
                ctl.Enabled = enable;
        }

        /// <summary>
        /// Handles thread exceptions by showing the exception message in a box with a localised
        /// caption; the exception is not rethrown, so the program keeps running.
        /// </summary>
        public void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, m_Project.StringLibrary.LookupValueFromKey("An exception occurred:"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }


        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only on Ctrl combinations; other keys pass through untouched.
            if (e.Control == true)
            {
                if (e.KeyCode.ToString() == "I") // my way to remap from I to whatever key is pressed
                {
                    Form c = (Form)sender;
                    // Proceeds only when the name stored by Table_RowColChange matches the
                    // flexgrid type name; before any grid has been focused, focus_Name is null and
                    // the test fails.
                    if (focus_Name == typeof(C1FlexGrid).ToString())
                    {
                        // Any failure is dropped on purpose; for example, an empty cell holds
                        // null, and calling ToString on it throws, so nothing opens.
                        try
                        {
                            frmIndividual.OpenIndividualFormsFromString(focus_fg[focus_row, focus_col].ToString(), m_Project);
                        }
                        catch
                        {
                            // do nothing
                        }
                    }
                }
            }
        }

        private void Table_RowColChange(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                focus_Name = sender.ToString();
                focus_fg = (C1FlexGrid)sender;
                focus_col = focus_fg.ColSel;
                focus_row = focus_fg.RowSel;
            }
        }

        /// <summary>
        /// Sets all five update flags so ForceUpdates rebuilds every part, then also refreshes the
        /// selection table, which has no flag of its own; a wait cursor is shown throughout.
        /// </summary>
        public void ForceAllUpdates()
        { Cursor.Current = Cursors.WaitCursor;
          ForceUpdate_Demog = ForceUpdate_Genetics = ForceUpdate_Goals = ForceUpdate_Recommendations = ForceUpdate_Overview = true;
          ForceUpdates();
          UpdateSelectionTable();
          Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Demography is rebuilt before genetics because SetVxFromDemog reads m_Project.Demog;
        /// goals, recommendations and overview follow and see the refreshed values.
        /// </summary>
        public void ForceUpdates()
        {   if (ForceUpdate_Demog)
            {
                if (m_Project.UsingDemog)
                {
                    // Builds a new DemographyType from the current population, reusing the old
                    // object's assumptions, move source and file names, so m_Project.Demog must
                    // already exist when UsingDemog is set.
                    m_Project.Demog = new DemographyType(m_Project.GenPopulation, m_Project.Demog.DemoAssumptions, 
                        m_Project.Demog.MovesSource,
                        m_Project.Demog.FemaleInputFile, m_Project.Demog.MaleInputFile, m_Project.Demog.CensusFile1,
                        m_Project.IsDemogInitializing, m_Project.IsDateFormatEU);
                    // An open demography window is given the new object and redrawn, or it would
                    // keep showing the replaced one.
                    if (m_frmDemog != null)
                    {
                        m_frmDemog.Demog = m_Project.Demog;
                        m_frmDemog.SetAllTabs();
                    }
                    SetTabDemog();
                }
                else
                {
                    // Without demography, the panels, chart and button are both hidden and
                    // disabled.
                    pnlDemog.Visible = chartDemography.Visible = pnlDemogSummary.Visible = btnDoDemog.Visible = false;
                    pnlDemog.Enabled = chartDemography.Enabled = pnlDemogSummary.Enabled = btnDoDemog.Enabled = false;
                }
                ForceUpdate_Demog = false;
            }

            if (ForceUpdate_Genetics)
            {   // (re-)calculate indiv Vxs in case pre-/post-selection distribution is desired, & pop Q etc. and set tables etc etc
                // Saving before the recalculation and reading back after it keeps the window's
                // pair and cull entries across the rebuild.
                if (m_frmGenetics != null) // might have values that need saving still
                { m_frmGenetics.savePairsCulls(); }
                // SetVx must run before the genetics window and tab are refreshed, because both
                // display the recalculated values.
                // The demography's Vx by age is handed to the population first, so a rebuilt
                // demography or an edited model life table reaches the animals.
                m_Project.SetVxFromDemog();
                m_Project.GenPopulation.SetVx(); // recalcs any indiv with different GenHistory
                if (m_frmGenetics != null)
                { m_frmGenetics.readPairsCulls();
                  m_frmGenetics.SetAllTabs(false);
                  // The mate suggestions are refreshed only for projects that use them.
                  if (m_Project.UsingMateRx == true) // added 5/26/21
                  {  m_frmGenetics.SetMateRx(); }
                }
                SetTabGenetics();
                ForceUpdate_Genetics = false;
            }
            if (ForceUpdate_Goals)
            {
                SetTabGoals();
                ForceUpdate_Goals = false;
            }
            if (ForceUpdate_Recommendations)
            {
                SetTabRecs(m_Project.recList);
                ForceUpdate_Recommendations = false;
            }
            // When Demog is null this block is skipped and the flag stays set, so the overview is
            // tried again on a later call.
            if (ForceUpdate_Overview)
               if (m_Project.Demog != null) {
                  // Stage-based projects keep their existing Overview object; only other projects
                  // get a new QualityCollection, but the tab is refreshed in both cases.
                  if (!m_Project.Demog.IsGenericStages && !m_Project.Demog.IsAgeBasedStages) {
                     m_Project.Overview = new Overview.QualityCollection(m_Project.Demog, m_Project.GenPopulation);
                  }
                  SetTabOverview();
                  ForceUpdate_Overview = false;
               }
            // Runs on every call, even when no flag was set.
            updateMainLabelStats();
        }

        /// <summary>
        /// Copies the project's saved column lists, or falls back to defaults when a saved list is
        /// empty, then rebuilds both context menus from IndividualVarNames and ticks the chosen
        /// columns.
        /// </summary>
        public void SetTableVars()
        {
            if (m_Project.MainTableVarsSelection.Count > 0)
                CopyStringList(m_Project.MainTableVarsSelection, tableVarsSelection);
            else
            {
                tableVarsSelection.Clear();
                tableVarsSelection.Add("Location");
                // HouseName joins the default selection columns only when fieldplace.HouseName is
                // above zero.
                if (m_Project.GenPopulation.fieldplace.HouseName > 0)
                    tableVarsSelection.Add("HouseName");
                tableVarsSelection.Add("LocalID");
                tableVarsSelection.Add("Sex");
                tableVarsSelection.Add("Alive");
                tableVarsSelection.Add("AgeYears");
            }

            if (m_Project.MainTableVarsRecs.Count > 0)
                CopyStringList(m_Project.MainTableVarsRecs, tableVarsRecs);
            else
            {
                tableVarsRecs.Clear();
                tableVarsRecs.Add("Location");
                tableVarsRecs.Add("LocalID");
                tableVarsRecs.Add("Sex");
                tableVarsRecs.Add("AgeYears");
            }
            int i;
            // Both menus are cleared first, so repeated calls do not add duplicate items.
            ctxRecs.Items.Clear();
            ctxSelection.Items.Clear();
            // Refreshes the project's variable name lists, which the menus and index lookups below
            // depend on.
            m_Project.SetIndVars();
            for (i = 0; i < m_Project.IndividualVarNames.Count; i++)
            {
                ctxRecs.Items.Add(m_Project.IndividualVarNames[i]);
                ctxSelection.Items.Add(m_Project.IndividualVarNames[i]);
                // These four variables stay visible in the selection menu but cannot be picked
                // there; the recommendations menu leaves them enabled.
                if (m_Project.IndividualVarNames[i] == "GenHistory" || m_Project.IndividualVarNames[i] == "GenManaged" || m_Project.IndividualVarNames[i] == "DemManaged" || m_Project.IndividualVarNames[i] == "DemSelected")
                    ctxSelection.Items[i].Enabled = false;
            }
            for (i = 0; i < tableVarsRecs.Count; i++)
            {
                // The index found in EnglishVarNames is used to pick a menu item built from
                // IndividualVarNames, so both lists must share one order; for example, if "Sex" is
                // at index 3, item 3 is ticked. Names not found return -1 and are skipped.
                int j = m_Project.EnglishVarNames.IndexOf(tableVarsRecs[i]);
                if (j >= 0)
                    ((ToolStripMenuItem)ctxRecs.Items[j]).Checked = true;
            }
            for (i = 0; i < tableVarsSelection.Count; i++)
            {
                int j = m_Project.EnglishVarNames.IndexOf(tableVarsSelection[i]);
                if (j >= 0)
                    ((ToolStripMenuItem)ctxSelection.Items[j]).Checked = true;
            }
        }

        /// <summary>
        /// Writes a header only when the report holds 10 characters or fewer, so an existing report
        /// is never overwritten; the first assignment replaces the whole text.
        /// </summary>
        private void setSystemInfo(PMxProject proj)
        {
            if (rtfReport.TextLength > 10)
                return;
            // Every new line starts with a space after the line break.
            String newl = "\r\n ";
            String colon = ": ";
            rtfReport.Text = m_Project.StringLibrary.LookupValueFromKey("PMx Project") + colon + proj.Name;
            rtfReport.Text += newl + m_Project.StringLibrary.LookupValueFromKey("Created") + colon + DateTime.Now.ToString("yyyy-MM-dd") + "  " + m_Project.StringLibrary.LookupValueFromKey("by PMx version ") + PMxProject.PMxVersion;
            rtfReport.Text += newl + m_Project.StringLibrary.LookupValueFromKey("File") + colon + (PMxProject.ProjectFolder) + "\\" + proj.ProjectFile;
            // A description of one character or less is left out.
            if (proj.Description.Length > 1) rtfReport.Text += newl + m_Project.StringLibrary.LookupValueFromKey("Description") + colon + proj.Description;
            // Each export filter gets a blank line, then one line for each of its text entries.
            for (int i = 0; i < proj.GenPopulation.ExportFilters.Count; i++)
            {
                rtfReport.Text += newl;
                for (int j = 0; j < proj.GenPopulation.ExportFilters[i].text.Count; j++)
                {
                    rtfReport.Text += newl + proj.GenPopulation.ExportFilters[i].text[j];
                }
            }
            // The heading appears only if at least one of the four demographic files is named.
            if (proj.MPrnFile != "" || proj.FPrnFile != "" || proj.Census1File != "" || proj.Census2File != "")
                rtfReport.Text += newl + newl + m_Project.StringLibrary.LookupValueFromKey("Demographic input files");
            if (proj.MPrnFile != "") rtfReport.Text += newl + "MPrn " + m_Project.StringLibrary.LookupValueFromKey("file") + colon + proj.MPrnFile;
            if (proj.FPrnFile != "") rtfReport.Text += newl + "FPrn " + m_Project.StringLibrary.LookupValueFromKey("file") + colon + proj.FPrnFile;
            if (proj.Census1File != "") rtfReport.Text += newl + m_Project.StringLibrary.LookupValueFromKey("Census1 file") + colon + proj.Census1File;
            if (proj.Census2File != "") rtfReport.Text += newl + m_Project.StringLibrary.LookupValueFromKey("Census2 file") + colon + proj.Census2File;
            if (proj.Demog != null) { 
               // Life table filter text is written only for Sparks move sources.
               if (proj.Demog.MovesSource == DemoEnums.MoveSource.Sparks) {
                  // Filter text may be null or empty; both are skipped so no empty heading is
                  // written. A male PRN file that could not be read leaves no male table.
                  if (proj.Demog.IsMaleLifeTable && proj.Demog.MaleActualLT.FilterInfo.text != null && proj.Demog.MaleActualLT.FilterInfo.text.Count > 0)
                  {
                     rtfReport.Text += newl + newl + m_Project.StringLibrary.LookupValueFromKey("Male LifeTable filter") + colon;
                     foreach (String s in proj.Demog.MaleActualLT.FilterInfo.text)
                        rtfReport.Text += newl + s;
                  }
                  if (proj.Demog.FemaleActualLT.FilterInfo.text != null && proj.Demog.FemaleActualLT.FilterInfo.text.Count > 0)
                  {
                     rtfReport.Text += newl + newl + m_Project.StringLibrary.LookupValueFromKey("Female LifeTable filter") + colon;
                     foreach (String s in proj.Demog.FemaleActualLT.FilterInfo.text)
                        rtfReport.Text += newl + s;
                  }
                  rtfReport.Text += newl + newl;
               }
            }
            // AppendText adds to the end rather than replacing the text; each demography error is
            // followed by a blank line.
            rtfReport.AppendText("\r\n \r\n ");
            if (proj.Demog != null)
               foreach (DemographyType.Error e in proj.Demog.Errors)
                    rtfReport.AppendText(e.message + "\r\n \r\n ");
        }

        /// <summary>
        /// Saves the report box's Text to Report.rtf in the working folder and records that file
        /// name on the project.
        /// </summary>
        public void writeReport()
        {   // v2.5 always writes to Project/Report.rtf
            m_Project.ReportFile = "Report.rtf";
            // FileMode.Create replaces any existing Report.rtf.
            FileStream fs = new FileStream((m_Project.WorkingFolder + "\\Report.rtf"), FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);

            sw.Write(rtfReport.Text);
            // Closing the writer first flushes its buffer into the stream before the stream is
            // closed.
            sw.Close();
            fs.Close();
        }
    } // class frmMain
} // namespace PMx
