using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;
using System.Reflection;

using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;


using MathNet.Numerics;

using MateRxApp;
using PMxCoreData;
using Genetics;
using Goals;
using System.Linq;

namespace PMx
{
    public partial class frmGenetics : Form
    {

        #region form variables

        /// <summary>
        /// Project passed to the constructor. It supplies the population, the string library and
        /// the UsingKinshipTable, UsingMateRx and UsingPairings flags, which the constructor may
        /// switch off when it removes tabs.
        /// </summary>
        private PMxProject m_Project;
        /// <summary>
        /// Genetic population taken from m_Project.GenPopulation. Kinship recalculation, history
        /// building and individual lookups by ID all go through this object.
        /// </summary>
        private Population m_Pop;
        public MateRxApp.MateRxType m_MateRx;
        public MateRxApp.MateRxAssumptions m_MateRxAssumptions;
        private bool GAsettingsChanged = false;
        private bool MateRxChanged = false;

        /// <summary>
        /// Starts false, and the constructor sets it to false again as its last state change.
        /// </summary>
        private bool FileToRead = false;
        private bool showFadjusted = false;
        private frmMain m_frmMain;


        //these are used to handle the control-I and control-G combos
        private C1FlexGrid focus_fg;
        /// <summary>
        /// Text from sender.ToString() of the last grid whose selection changed. The key handler
        /// acts only when it equals the exact string "C1.Win.C1FlexGrid.C1FlexGrid".
        /// </summary>
        private string focus_Name;
        private int focus_row;
        private int focus_col;

        /// <summary>
        /// One default TableFilter per table view: founders, individuals, culls, kinship, pairwise,
        /// pair males, pair females, meta-populations and individual graphs.
        /// </summary>
        private TableFilter defaultFilterFounder;
        private TableFilter defaultFilterIndividual;
        private TableFilter defaultFilterCull;
        private TableFilter defaultFilterKinship;
        private TableFilter defaultFilterPairwise;
        private TableFilter defaultFilterPairMales;
        private TableFilter defaultFilterPairFemales;
        private TableFilter defaultFilterMeta;
        private TableFilter defaultFilterGraphInd;

        private bool settingTabMeta;
        private bool RuleTestFailed;
        private int eCol;
        private int eRow;
        public bool InheritModeChanged;
        private List<Individual> m_ilTempCulls;
        private List<Pair> m_ilTempPairs;
        private bool subhasdropped;
        private bool showAll;
        private bool cboInheritIsChanging;

        #endregion

        #region controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tbpFounders;
        private C1FlexGrid fgFounders;
        private System.Windows.Forms.ContextMenuStrip ctxFounders;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.TabPage tbpIndividuals;
        private System.Windows.Forms.ContextMenuStrip ctxIndividuals;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.TabPage tbpKinship;
        private System.Windows.Forms.TabPage tbpPairing;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblPairFemales;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip ctxPairMales;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ContextMenuStrip ctxPairFemales;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.Label label224;
        private C1FlexGrid fgPairResults;
        private System.Windows.Forms.Button btnPairAccept;
        private System.Windows.Forms.Label lblPairSuccess;
        private System.Windows.Forms.TextBox txtPairsNOffspring;
        private System.Windows.Forms.Label lblPairOffspring;
        private System.Windows.Forms.TextBox txtPairsExpSuccess;
        private System.Windows.Forms.Button btnPairRemove;
        private System.Windows.Forms.Label lblPairResults;
        private System.Windows.Forms.TabPage tbpCulling;
        private System.Windows.Forms.ContextMenuStrip ctxCulls;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem27;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem30;
        private C1FlexGrid fgKinship;
        private System.Windows.Forms.Panel pnkKinshipLeft;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lblKinship;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtKinshipID2;
        private System.Windows.Forms.TextBox txtKinshipID1;
        private System.Windows.Forms.Button btnKinship;
        private System.Windows.Forms.Button btnPairAuto;
        private System.Windows.Forms.TabPage tbpMetaPops;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlMetaLeftTop;
        private System.Windows.Forms.Label lblMetaPops;
        private C1FlexGrid fgMetaInds;
        private System.Windows.Forms.Panel pnlMetaTopRight;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnMetaPopDel;
        private System.Windows.Forms.Button btnMetaPopAdd;
        private System.Windows.Forms.ComboBox cboMetaPopSelect;
        private System.Windows.Forms.Button btnMetaMove;
        private System.Windows.Forms.Button btnMetaRemove;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnGAChange;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblPopCurrent;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnMetaPopCompare;
        private System.Windows.Forms.Panel pnlKinshipBottom;
        private System.Windows.Forms.ComboBox cboKinshipAddlCol;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnKinshipFilter;
        private System.Windows.Forms.Label lblKinshipFilter;
        private System.Windows.Forms.Label lblFoundersFilter;
        private System.Windows.Forms.Button btnFoundersFilter;
        private System.Windows.Forms.Label lblIndividualFilter;
        private System.Windows.Forms.Button btnIndividualFilter;
        private System.Windows.Forms.Label lblPairFemalesFilter;
        private System.Windows.Forms.Button btnPairFemalesFilter;
        private System.Windows.Forms.Label lblPairMalesFilter;
        private System.Windows.Forms.Button btnPairMalesFilter;
        private System.Windows.Forms.Panel pnlIndividual;
        private System.Windows.Forms.Panel pnlFounder;
        private System.Windows.Forms.Panel pnlPairRight;
        private System.Windows.Forms.TabPage tbpPairwise;
        private C1FlexGrid fgPairwise;
        private System.Windows.Forms.Panel pnlPairwiseBottom;
        private System.Windows.Forms.Label lblPairwiseFilter;
        private System.Windows.Forms.Button btnPairwiseFilter;
        private System.Windows.Forms.ComboBox cboPairwiseAddlData;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cboPairwise;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnPairwiseCalc;
        private System.Windows.Forms.Label lblPairwiseResult;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtPairwiseID2;
        private System.Windows.Forms.TextBox txtPairwiseID1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabPage tbpSettings;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtSettingsKinshipWt;
        private System.Windows.Forms.Label lblKinshipWt;
        private System.Windows.Forms.CheckBox chkSettingsWtGroups;
        private System.Windows.Forms.CheckBox chkSettingsIncludeFounders;
        private System.Windows.Forms.Label lblGA;
        private System.Windows.Forms.ComboBox cboSettingsGA;
        private System.Windows.Forms.TextBox txtSettingsGenedropIter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpSettingsAnalysisDate;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnPairReproGoals;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblMetaOverall;
        private System.Windows.Forms.Button btnMetaIndividuals;
        private System.Windows.Forms.TabPage tbpGraphs;
        private System.Windows.Forms.TabControl tabGraphs;
        private System.Windows.Forms.TabPage tbpGraphPop;
        private System.Windows.Forms.TabPage tbpGraphFounder;
        private System.Windows.Forms.TabPage tbpGraphIndividual;
        private System.Windows.Forms.TabPage tbpGraphCustom;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private C1Chart chartFGEvsTime;
        private C1Chart chartPopF;
        private C1Chart chartPopGD;
        private C1Chart chartPopFounder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private C1Chart chartFounderDescendants;
        private C1Chart chartFounderContrib;
        private C1Chart chartFounderRentent;
        private C1Chart chartFounderRepresent;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private C1Chart chartIndMK;
        private C1Chart chartIndF;
        private C1Chart chartCustom;
        private System.Windows.Forms.Panel pnlGraphCustomLeft;
        private System.Windows.Forms.ListBox lstGraphVarList;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.RadioButton radioGraphFreqHist;
        private System.Windows.Forms.RadioButton radioGraphDefault;
        private System.Windows.Forms.RadioButton radioGraphCumFreq;
        private System.Windows.Forms.ComboBox cboGraphAgainstVarList;
        private System.Windows.Forms.RadioButton radioGraphOtherVar;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtGraphCumInterval;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtGraphHistInterval;
        private System.Windows.Forms.Button btnFoundersExport;
        private System.Windows.Forms.Button btnIndividualExport;
        private System.Windows.Forms.Button btnKinshipExport;
        private System.Windows.Forms.Button btnPairwiseExport;
        private System.Windows.Forms.DateTimePicker dtpSettingsStartDate;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lblPairResults2;
        private System.Windows.Forms.Label lblFixedKinshipWt;
        private System.Windows.Forms.TextBox txtSettingsFixedKinshipWt;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cboMSIGeneticVauleType;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cboMSIFBreakPointMethod;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cboMSIMKDiffMethod;
        private System.Windows.Forms.Button btnMSIEditWeights;
        private System.Windows.Forms.Button btnMSIEditHowUnksAffectMSI;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cboMSIEditBins;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cboMSIMethod;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cboMSIHandelingUnknownSex;
        private System.Windows.Forms.Button btnMSIDefaults;
        private System.Windows.Forms.Button btnMSIGoEditBin;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblViewDetailsMateRx;
        private System.Windows.Forms.Button btnMetaChart;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cboPairs;
        private System.Windows.Forms.ComboBox cboKinshipSort;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Panel pnlCullsRight;
        private System.Windows.Forms.CheckBox chkCullsApplyToDemog;
        private System.Windows.Forms.Button btnCullAuto;
        private System.Windows.Forms.Button btnCullRemove;
        private System.Windows.Forms.Button btnCullAccept;
        private C1FlexGrid fgCullResults;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlCullsLeft;
        private System.Windows.Forms.Label lblCullFilter;
        private System.Windows.Forms.Button btnCullFilter;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlMetaBottomRight;
        private System.Windows.Forms.Label lblMetaFilter;
        private System.Windows.Forms.Button btnMetaFilter;
        private System.Windows.Forms.Button btnCullExport;
        private System.Windows.Forms.Button btnMetaPopsExport;
        private System.Windows.Forms.Button btnMetaIndsExport;
        private System.Windows.Forms.ComboBox cboPairwiseRowsSort;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cboPairwiseColsSort;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Button btnWriteKinships;
        private System.Windows.Forms.Button btnMalesExport;
        private System.Windows.Forms.Button btnFemalesExport;
        private System.Windows.Forms.Button btnReadPairs;
        private System.Windows.Forms.Button btnExportPairList;
        private System.Windows.Forms.Button btnExportCulls;
        private System.Windows.Forms.Button btnReadCulls;
        private System.Windows.Forms.Label lblGraphsFilter;
        private System.Windows.Forms.Button btnGraphsFilter;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox cboGraphFounderSort;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox cboGraphIndSort;
        private System.Windows.Forms.Button btnFilterIndGraphs;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button btnRegionFile;
        private System.Windows.Forms.TextBox txtRegionFile;
        private System.Windows.Forms.Button btnAssocFile;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtAssocFile;
        private System.Windows.Forms.Button btnAddFileCancel;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnUpdatefgInd;
        private System.Windows.Forms.Button btnFixedKinships;
        private System.Windows.Forms.CheckBox chkPairVisible;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox txtGeneCSVFile;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox txtGeneMovesFile;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.RadioButton radioAddMovesToGenes;
        private System.Windows.Forms.RadioButton radioReplaceMovesGenes;
        private System.Windows.Forms.Button btnMetaPopReset;
        private System.Windows.Forms.Button btnMateRxUpdate;
        private System.Windows.Forms.Button btnSpecifyPairs;
        private System.Windows.Forms.ContextMenuStrip ctxMetaInds;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem31;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem32;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem36;
        private C1FlexGrid fgIndividuals;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnPairRemoveAll;
        private System.Windows.Forms.CheckBox chkApplyDateToDemogAge;
        private System.Windows.Forms.Label lblFNoWay;
        private System.Windows.Forms.Button btnCullRemoveAll;
        private System.Windows.Forms.RadioButton radioAddUDFs;
        private System.Windows.Forms.RadioButton radioReplaceUDFs;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.TextBox txtGenesUDFFile;
        private System.Windows.Forms.Button btnMetaDetails;
        private System.Windows.Forms.Button btnSetKinship;
        private System.Windows.Forms.TextBox txtKinship;
        private C1FlexGrid fgPairMales;
        private System.Windows.Forms.LinkLabel lnklblMSIDetails;
        private C1FlexGrid fgPairFemales;
        private System.Windows.Forms.Button btnShowAllFields;
        private C1FlexGrid fgCullSelected;
        private System.Windows.Forms.Label lblCullCount;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox cboInheritance;
        private C1FlexGrid fgMetaPopList;
        private C1FlexGrid fgPairSelected;
        private System.Windows.Forms.Button btnFndrContCorr;
        private System.Windows.Forms.Button btnIndivFndrContr;
        private System.Windows.Forms.Panel pnlOptionalMoves;
        private System.Windows.Forms.CheckBox chkFadjusted;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ComboBox cboKinshipDisplay;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox textBoxGenAssump;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TabPage tbpSummary;
        private C1FlexGrid fgSummary;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnSummaryExport;
        public C1FlexGrid fgCullPop;
        public System.Windows.Forms.Button btnKinshipsClearEmpirical;
        private System.Windows.Forms.Button btnKinshipReadEmpirical;
        public System.Windows.Forms.Button btnWriteKnowns;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.CheckBox cbPotentialFndrs;
        private C1Chart chartHistogramMK;
        private C1Chart chartHistogramF;
        private System.Windows.Forms.Button btnUnkKinshipReplacements;

        #endregion

        #region Fix up GUI

        private void frmGenetics_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode.ToString() == "I")
                {
                    Form ff = (Form)sender;
                    if (focus_Name == "C1.Win.C1FlexGrid.C1FlexGrid")
                    {
                        try
                        {
                            // A null cell value throws here. The empty catch below absorbs that,
                            // and no form opens.
                            string sID = focus_fg[focus_row, focus_col].ToString();
                            // Digits are joined in order and everything else is dropped. For
                            // example "F-12a3" yields "123", which goes to frmIndividual together
                            // with the project.
                            frmIndividual.OpenIndividualFormsFromString(string.Join("", sID.Where(Char.IsDigit)), m_Project);
                        }
                        catch { }
                    }
                }
            }
            if (e.Control)
            {
                // Same digit extraction as Ctrl+I, but the ID is resolved through
                // m_Pop.GetIndividual so that the individual's GRB samples can be checked.
                if (e.KeyCode.ToString() == "G")
                {
                    Form ff = (Form)sender;
                    if (focus_Name == "C1.Win.C1FlexGrid.C1FlexGrid")
                    {
                        try
                        {
                            string sID = focus_fg[focus_row, focus_col].ToString();
                            string ss = string.Join("", sID.Where(Char.IsDigit));
                            Individual ss2 = m_Pop.GetIndividual(ss);
                            // The sample form opens only when the individual has at least one GRB
                            // sample. With zero samples the user gets a message instead.
                            if (ss2.myGRBs.Count > 0)
                            {
                                frmGRBSample frmGRB = new frmGRBSample(ss2, m_Project);
                                frmGRB.Show();
                            }
                            else
                            {
                                MessageBox.Show("No GRB sample(s) associated with selected individual");
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Shared selection-change handler for the grids. It records which grid and which cell are
        /// current so the keyboard shortcuts know what to read.
        /// </summary>
        private void Table_RowColChange(object sender, EventArgs e)
        {
            // Events raised while IsLoading is true are ignored, so selection changes fired while
            // grids are being filled during loading do not become the focus. IsLoading starts
            // true.
            if (IsLoading) { return; }
            focus_Name = sender.ToString();
            // The cast assumes the handler is attached only to C1FlexGrid controls. Any other
            // sender would throw InvalidCastException.
            focus_fg = (C1FlexGrid)sender;
            focus_col = focus_fg.ColSel;
            focus_row = focus_fg.RowSel;
        }

        #endregion


        /// <summary>
        /// Sets up the form in a fixed order: controls, project and population, optional kinship
        /// recalculation or history build, MateRx assumptions, individual variables and localized
        /// strings. After that it removes disabled tabs, fills the kinship and graph lists, applies
        /// the default filters and draws the tabs without a full reset.
        /// </summary>
        public frmGenetics(PMxProject proj, bool firstRun, frmMain frm)
        {
            // Must run before anything else here, because the following lines use controls such as
            // tabMain and fgPairSelected that it creates.
            InitializeComponent();
            m_frmMain = frm;
            
            tabMain.SelectedIndex = 0;
            m_Project = proj;
            m_Pop = proj.GenPopulation;
            // The population's usingGHistory setting is copied from the project each time the form
            // opens.
            m_Pop.usingGHistory = proj.UsingGHistory;
            // Trims fgPairSelected to a single row, dropping any data rows left in it.
            fgPairSelected.Rows.Count = 1;
            if (firstRun)
            {
                // The kinship recalculation is bracketed by saving and then re-reading pairs and
                // culls, so pairs and culls that existed before the recalculation are brought back
                // after it.
                savePairsCulls();	// save any existing pairs and culls
                m_Pop.CalcKinshipMatrices();
                readPairsCulls();  // re-read the  pairs and culls
                // Sets the main form's ForceUpdate_Goals flag only on this first-run path, where
                // kinships have just been recomputed.
                m_frmMain.ForceUpdate_Goals = true;
            }
            
            else
            {
                // On later openings GHistory runs only when the population has no annual
                // populations yet, so a history that already exists is not rebuilt.
                if (m_Pop.m_AnnualPops.Count == 0)
                {
                    m_Pop.GHistory();
                }
            }

            // The assumptions are built from m_Pop on every opening, even when MateRx is off.
            // SetMateRx runs only when the project uses MateRx.
            m_MateRxAssumptions = new MateRxApp.MateRxAssumptions(m_Pop);
            if (m_Project.UsingMateRx)
            {
                SetMateRx();
            }
            SetIndividualVars();
            // Applies the project's string library to this form's controls and to toolTip1.
            m_Project.StringLibrary.SetStringsForForm(this, toolTip1);

            // When PMxStrings is not enabled, every tab whose Tag is "disable" is removed from the
            // main tab control.
            if (!PMxStrings.Enabled)
            {
                // Loops from the last index down because RemoveAt shifts later tabs left. A
                // forward loop would skip the tab that follows each removed one.
                for (int i = tabMain.TabPages.Count - 1; i >= 0; i--)
                {
                    // Checking Tag for null first keeps untagged tabs from throwing on ToString().
                    if (tabMain.TabPages[i].Tag != null)
                        if (tabMain.TabPages[i].Tag.ToString() == "disable")
                        {
                            // Removing one of these three tabs also turns off its project flag.
                            // The kinship list below depends on this, since it reads
                            // UsingKinshipTable after the loop has finished.
                            if (tabMain.TabPages[i].Name == "tbpKinship")
                            {
                                m_Project.UsingKinshipTable = false;
                            }
                            else if (tabMain.TabPages[i].Name == "tbpPairwise")
                            {
                                m_Project.UsingMateRx = false;
                            }
                            else if (tabMain.TabPages[i].Name == "tbpPairing")
                            {
                                m_Project.UsingPairings = false;
                            }
                            // Tabs with the "disable" tag but any other name are removed without
                            // changing a flag.
                            tabMain.TabPages.RemoveAt(i);
                        }
                }
            }
            // Runs after the tab loop, so if the kinship tab was just removed this block is
            // skipped and kinshipIndividuals stays as it was when it was initialized.
            if (m_Project.UsingKinshipTable)
            {
                kinshipIndividuals.Clear();
                // The selected individuals are copied into a separate list, so the kinship view
                // can change its own list without touching IndividualListSelected.
                foreach (Individual x in m_Pop.IndividualListSelected)
                {
                    kinshipIndividuals.Add(x);
                }
            }

            // Both graph lists are cleared and rebuilt on every opening. Individual graphs start
            // with all selected individuals.
            graphIndividuals.Clear();
            graphFounders.Clear();
            foreach (Individual x in m_Pop.IndividualListSelected)
            {
                graphIndividuals.Add(x);
            }
            // A founder is graphed when its potential retention under ProbParents is above zero.
            // If not, it is graphed only when the population uses knowns and the founder has
            // descendants. For example, a founder with zero potential retention and two
            // descendants is included only if useKnowns is true.
            foreach (Founder x in m_Pop.FounderList)
            {
                if (x.GetPotentialRetention(ProbAssumptions.ProbParents) > 0)
                {
                    graphFounders.Add(x);
                }
                else if (m_Pop.useKnowns)
                {
                    if (x.GetDescendants(ProbAssumptions.ProbParents) > 0)
                    {
                        graphFounders.Add(x);
                    }
                }
            }

            // Default filters are applied before the tabs are drawn, so the first fill of
            // SetAllTabs uses them.
            defaultFilters();

            // Draws the tabs with false, unlike the parameterless overload, which passes true.
            SetAllTabs(false);
            FileToRead = false;
            // The title reads "PMx :: " plus the project name, " :: " and the localized value
            // looked up under the key "Genetics".
            this.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Genetics");

        }

        #region form variables

        // Tables
        private List<string> tableVarsFounders = new List<string>();
        /// <summary>
        /// Lists of variable names, one list per table: individuals, pair males, pair females, cull
        /// population and meta-population individuals.
        /// </summary>
        private List<string> tableVarsIndividuals = new List<string>();
        private List<string> tableVarsPairMales = new List<string>();
        private List<string> tableVarsPairFemales = new List<string>();
        private List<string> tableVarsCullPop = new List<string>();
        private List<string> tableVarsMetaInds = new List<string>();
        /// <summary>
        /// Individuals shown in the kinship table. The constructor fills it from
        /// IndividualListSelected, but only when the kinship table is in use.
        /// </summary>
        public List<Individual> kinshipIndividuals = new List<Individual>();
        /// <summary>
        /// Individuals and founders drawn in the graph tabs. The constructor refills both lists on
        /// every opening.
        /// </summary>
        public List<Individual> graphIndividuals = new List<Individual>();
        public List<Founder> graphFounders = new List<Founder>();
        /// <summary>
        /// Starts true, and while it stays true Table_RowColChange ignores selection events.
        /// </summary>
        private bool IsLoading = true;
        private int GridLength = 500;
        private List<Individual> IListIndivGrid = new List<Individual>();
        // for building tooltips
        private string tooltipSex = "";
        private string tooltipReproStatus = "";
        private string tooltipBirthType = "";

        /// <summary>
        /// Sort key and direction for the kinship table. The starting value orders by UniqueID.
        /// </summary>
        private string sortKinshipVar = "UniqueID";
        private bool sortKinshipOrder = true;
        /// <summary>
        /// Shared sort key and direction for CompareInd and CompareFounder. "UniqueID" compares
        /// padded IDs, and true means ascending, because it returns s1.CompareTo(s2) rather than
        /// the reverse.
        /// </summary>
        private string sortVar = "UniqueID";
        private bool sortOrder = true;
        /// <summary>
        /// The pairwise row and column sorts start with an empty key, unlike the other sort keys,
        /// which start as "UniqueID".
        /// </summary>
        private string sortPairwiseVar = "";
        private bool sortPairwiseOrder = true;
        private string sortPairwiseColVar = "";
        private bool sortPairwiseColOrder = true;
        /// <summary>
        /// Sort keys and directions for the individual and founder graphs. Both start on UniqueID
        /// in ascending order.
        /// </summary>
        private string sortGraphIndVar = "UniqueID";
        private bool sortGraphIndOrder = true;
        private string sortGraphFounderVar = "UniqueID";
        private bool sortGraphFounderOrder = true;
        private int IndivGridStart = 0;
        private bool IndivSort;
        private bool IListSortOrder = true;
        private string IListSortVar = "";

        private bool isReloading = false;
        private bool isSetting = false;

        #endregion

        #region Misc

        /// <summary>
        /// Comparison for sorting individuals by sortVar, with sortOrder choosing the direction. It
        /// compares padded IDs, raw strings, left-padded strings or rounded doubles, depending on
        /// which variable is selected, and it reads the values through reflection on Individual.
        /// </summary>
        private int CompareInd(Individual ind1, Individual ind2)
        {
            string s1 = "";
            string s2 = "";
            // Marker value: d1 keeps it only when the numeric branch did not run, and the check
            // after the branches uses it to pick a number or a string comparison.
            double d1 = -123.123;
            double d2 = -123.123;

            if (sortVar == "UniqueID")
            {
                // Padded IDs are compared as strings, so the padding decides where IDs of
                // different lengths fall.
                s1 = ind1.GetIDPad();
                s2 = ind2.GetIDPad();

                if (sortOrder)
                    return s1.CompareTo(s2);
                else
                    return s2.CompareTo(s1);
            }
            else  // attempt to call the get method for the other variables
            {
                // Looks up a public method named "_Get" plus sortVar, for example "_GetAge" when
                // sortVar is "Age". If no such method exists the two individuals compare as equal.
                MethodInfo mInfo = typeof(Individual).GetMethod("_Get" + sortVar);
                if (mInfo == null)
                    return 0;

                // Free-text variables such as UDFs, location, notes, social group, associations,
                // assisted reproduction fields and region are compared as plain strings returned
                // by their _Get method.
                if (sortVar.StartsWith("UDF") || sortVar == "Location" || sortVar == "Notes" || sortVar.Contains("UDF") ||
                    sortVar == "SocialGroup" || sortVar == "Associations" || sortVar == "AsstRepro" || sortVar == "SireAR" || sortVar == "DamAR" || sortVar == "Region")
                {
                    s1 = mInfo.Invoke(ind1, null).ToString();
                    s2 = mInfo.Invoke(ind2, null).ToString();

                }
                else if (sortVar == "dGDcull" || sortVar == "dGDbreed" || sortVar == "dGVcull" || sortVar == "dGVbreed" ||
                    sortVar == "dGDcullDynamic" || sortVar == "dGDbreedDynamic" || sortVar == "dGVcullDynamic" || sortVar == "dGVbreedDynamic" ||
                    sortVar == "BreedValue" || sortVar == "BreedValueDynamic" || sortVar == "CullValue" || sortVar == "CullValueDynamic")
                {
                    // These derived breeding and culling values are read through "Get" plus
                    // sortVar rather than "_Get". The result must be a boxed double for the cast
                    // to succeed.
                    mInfo = typeof(Individual).GetMethod("Get" + sortVar);
                    // Values are rounded to three decimals before comparing, so 0.12349 and 0.1231
                    // both become 0.123 and compare as equal.
                    d1 = Math.Round((double)mInfo.Invoke(ind1, null), 3);
                    d2 = Math.Round((double)mInfo.Invoke(ind2, null), 3);
                }
                else
                {
                    // Other values are right-aligned in nine characters, so numbers compare by
                    // size. For example "7" becomes eight spaces then 7, which sorts before "12"
                    // because a space is less than '1'. Values longer than nine characters are not
                    // padded.
                    s1 = mInfo.Invoke(ind1, null).ToString().PadLeft(9, ' ');
                    s2 = mInfo.Invoke(ind2, null).ToString().PadLeft(9, ' ');
                }
            }
            int x;
            // d1 differs from the marker only after the numeric branch, so that path compares
            // doubles and every other path compares the strings prepared above.
            if (d1 != -123.123)
            {
                if (sortOrder)
                    x = d1.CompareTo(d2);
                else
                    x = d2.CompareTo(d1);
            }
            else
            {
                if (sortOrder)
                    x = s1.CompareTo(s2);
                else
                    x = s2.CompareTo(s1);
            }
            return x;
        }

        /// <summary>
        /// Comparison for sorting founders by sortVar, with sortOrder choosing the direction.
        /// "UniqueID" compares padded IDs. Otherwise the prefix of sortVar selects representation,
        /// retention or descendant counts, computed under the project's probability assumptions.
        /// </summary>
        private int CompareFounder(Founder find1, Founder find2)
        {
            if (sortVar == "UniqueID")
            {
                string s1 = find1.GetIDPad();
                string s2 = find2.GetIDPad();
                if (sortOrder)
                    return s1.CompareTo(s2);
                else
                    return s2.CompareTo(s1);
            }

            double d1 = 0;
            double d2 = 0;
            // GenPrA from the project is cast to ProbAssumptions and passed to every founder
            // getter below, so the sort follows the project's current setting.
            ProbAssumptions prA = (ProbAssumptions)m_Project.GenPrA;
            // Only the prefix is tested, so any key starting with "Rep", "Ret" or "Desc" picks
            // that measure. Any other key leaves both values at zero, and every pair then compares
            // as equal.
            if (sortVar.StartsWith("Rep"))
            {
                d1 = find1.GetKRepresentation(prA);
                d2 = find2.GetKRepresentation(prA);
            }
            else if (sortVar.StartsWith("Ret"))
            {
                d1 = find1.GetRetention(prA);
                d2 = find2.GetRetention(prA);
            }
            else if (sortVar.StartsWith("Desc"))
            {
                d1 = find1.GetDescendants(prA);
                d2 = find2.GetDescendants(prA);
            }

            if (sortOrder)
            {
                return d1.CompareTo(d2);
            }
            else
            {
                return d2.CompareTo(d1);
            }
        }

        #endregion

        /// <summary>
        /// Parameterless overload that redraws every tab with true.
        /// </summary>
        public void SetAllTabs() { SetAllTabs(true); }


    }
}
