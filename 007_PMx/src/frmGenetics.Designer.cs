using System;

namespace PMx
{
    public partial class frmGenetics 
    {
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGenetics));
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblPopCurrent = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnGAChange = new System.Windows.Forms.Button();
			this.textBoxGenAssump = new System.Windows.Forms.TextBox();
			this.btnFilterIndGraphs = new System.Windows.Forms.Button();
			this.tabMain = new System.Windows.Forms.TabControl();
			this.tbpSummary = new System.Windows.Forms.TabPage();
			this.fgSummary = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSummaryExport = new System.Windows.Forms.Button();
			this.tbpFounders = new System.Windows.Forms.TabPage();
			this.pnlFounder = new System.Windows.Forms.Panel();
			this.btnFndrContCorr = new System.Windows.Forms.Button();
			this.btnIndivFndrContr = new System.Windows.Forms.Button();
			this.btnFoundersExport = new System.Windows.Forms.Button();
			this.lblFoundersFilter = new System.Windows.Forms.Label();
			this.btnFoundersFilter = new System.Windows.Forms.Button();
			this.fgFounders = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxFounders = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.tbpIndividuals = new System.Windows.Forms.TabPage();
			this.pnlIndividual = new System.Windows.Forms.Panel();
			this.btnShowAllFields = new System.Windows.Forms.Button();
			this.btnUpdatefgInd = new System.Windows.Forms.Button();
			this.btnIndividualExport = new System.Windows.Forms.Button();
			this.fgIndividuals = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxIndividuals = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.lblIndividualFilter = new System.Windows.Forms.Label();
			this.btnIndividualFilter = new System.Windows.Forms.Button();
			this.tbpKinship = new System.Windows.Forms.TabPage();
			this.label47 = new System.Windows.Forms.Label();
			this.fgKinship = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.pnlKinshipBottom = new System.Windows.Forms.Panel();
			this.cboKinshipSort = new System.Windows.Forms.ComboBox();
			this.label32 = new System.Windows.Forms.Label();
			this.btnKinshipExport = new System.Windows.Forms.Button();
			this.lblKinshipFilter = new System.Windows.Forms.Label();
			this.btnKinshipFilter = new System.Windows.Forms.Button();
			this.cboKinshipAddlCol = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.pnkKinshipLeft = new System.Windows.Forms.Panel();
			this.btnUnkKinshipReplacements = new System.Windows.Forms.Button();
			this.cboKinshipDisplay = new System.Windows.Forms.ComboBox();
			this.label44 = new System.Windows.Forms.Label();
			this.txtKinship = new System.Windows.Forms.TextBox();
			this.btnSetKinship = new System.Windows.Forms.Button();
			this.btnWriteKnowns = new System.Windows.Forms.Button();
			this.btnWriteKinships = new System.Windows.Forms.Button();
			this.btnKinshipsClearEmpirical = new System.Windows.Forms.Button();
			this.btnKinshipReadEmpirical = new System.Windows.Forms.Button();
			this.btnKinship = new System.Windows.Forms.Button();
			this.lblKinship = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.txtKinshipID2 = new System.Windows.Forms.TextBox();
			this.txtKinshipID1 = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tbpPairwise = new System.Windows.Forms.TabPage();
			this.label46 = new System.Windows.Forms.Label();
			this.fgPairwise = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.pnlPairwiseBottom = new System.Windows.Forms.Panel();
			this.cboPairwiseColsSort = new System.Windows.Forms.ComboBox();
			this.label34 = new System.Windows.Forms.Label();
			this.cboPairwiseRowsSort = new System.Windows.Forms.ComboBox();
			this.label33 = new System.Windows.Forms.Label();
			this.btnPairwiseExport = new System.Windows.Forms.Button();
			this.lblPairwiseFilter = new System.Windows.Forms.Label();
			this.btnPairwiseFilter = new System.Windows.Forms.Button();
			this.cboPairwiseAddlData = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblFNoWay = new System.Windows.Forms.Label();
			this.btnMateRxUpdate = new System.Windows.Forms.Button();
			this.lblViewDetailsMateRx = new System.Windows.Forms.Label();
			this.cboPairwise = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.btnPairwiseCalc = new System.Windows.Forms.Button();
			this.lblPairwiseResult = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.txtPairwiseID2 = new System.Windows.Forms.TextBox();
			this.txtPairwiseID1 = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.tbpPairing = new System.Windows.Forms.TabPage();
			this.label48 = new System.Windows.Forms.Label();
			this.btnSpecifyPairs = new System.Windows.Forms.Button();
			this.btnPairReproGoals = new System.Windows.Forms.Button();
			this.btnMalesExport = new System.Windows.Forms.Button();
			this.btnReadPairs = new System.Windows.Forms.Button();
			this.btnFemalesExport = new System.Windows.Forms.Button();
			this.label31 = new System.Windows.Forms.Label();
			this.cboPairs = new System.Windows.Forms.ComboBox();
			this.pnlPairRight = new System.Windows.Forms.Panel();
			this.chkFadjusted = new System.Windows.Forms.CheckBox();
			this.btnPairRemoveAll = new System.Windows.Forms.Button();
			this.chkPairVisible = new System.Windows.Forms.CheckBox();
			this.btnExportPairList = new System.Windows.Forms.Button();
			this.lblPairResults2 = new System.Windows.Forms.Label();
			this.btnPairAuto = new System.Windows.Forms.Button();
			this.lblPairResults = new System.Windows.Forms.Label();
			this.txtPairsNOffspring = new System.Windows.Forms.TextBox();
			this.lblPairOffspring = new System.Windows.Forms.Label();
			this.txtPairsExpSuccess = new System.Windows.Forms.TextBox();
			this.btnPairRemove = new System.Windows.Forms.Button();
			this.lblPairSuccess = new System.Windows.Forms.Label();
			this.btnPairAccept = new System.Windows.Forms.Button();
			this.fgPairResults = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.fgPairSelected = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.label224 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblPairFemalesFilter = new System.Windows.Forms.Label();
			this.btnPairFemalesFilter = new System.Windows.Forms.Button();
			this.lblPairMalesFilter = new System.Windows.Forms.Label();
			this.btnPairMalesFilter = new System.Windows.Forms.Button();
			this.lblPairFemales = new System.Windows.Forms.Label();
			this.fgPairFemales = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxPairFemales = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.fgPairMales = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxPairMales = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
			this.tbpCulling = new System.Windows.Forms.TabPage();
			this.pnlCullsLeft = new System.Windows.Forms.Panel();
			this.btnReadCulls = new System.Windows.Forms.Button();
			this.btnCullExport = new System.Windows.Forms.Button();
			this.lblCullFilter = new System.Windows.Forms.Label();
			this.btnCullFilter = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.fgCullPop = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxCulls = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem28 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem29 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem30 = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlCullsRight = new System.Windows.Forms.Panel();
			this.lblCullCount = new System.Windows.Forms.Label();
			this.btnCullRemoveAll = new System.Windows.Forms.Button();
			this.btnExportCulls = new System.Windows.Forms.Button();
			this.chkCullsApplyToDemog = new System.Windows.Forms.CheckBox();
			this.btnCullAuto = new System.Windows.Forms.Button();
			this.btnCullRemove = new System.Windows.Forms.Button();
			this.btnCullAccept = new System.Windows.Forms.Button();
			this.fgCullResults = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.fgCullSelected = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.tbpMetaPops = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.fgMetaPopList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnMetaDetails = new System.Windows.Forms.Button();
			this.btnMetaPopsExport = new System.Windows.Forms.Button();
			this.lblMetaOverall = new System.Windows.Forms.Label();
			this.pnlMetaLeftTop = new System.Windows.Forms.Panel();
			this.btnMetaPopReset = new System.Windows.Forms.Button();
			this.btnMetaChart = new System.Windows.Forms.Button();
			this.btnMetaPopCompare = new System.Windows.Forms.Button();
			this.btnMetaPopDel = new System.Windows.Forms.Button();
			this.btnMetaPopAdd = new System.Windows.Forms.Button();
			this.lblMetaPops = new System.Windows.Forms.Label();
			this.fgMetaInds = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.ctxMetaInds = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem31 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem32 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem34 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem35 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem36 = new System.Windows.Forms.ToolStripMenuItem();
			this.pnlMetaBottomRight = new System.Windows.Forms.Panel();
			this.btnMetaIndsExport = new System.Windows.Forms.Button();
			this.lblMetaFilter = new System.Windows.Forms.Label();
			this.btnMetaFilter = new System.Windows.Forms.Button();
			this.pnlMetaTopRight = new System.Windows.Forms.Panel();
			this.btnMetaIndividuals = new System.Windows.Forms.Button();
			this.btnMetaRemove = new System.Windows.Forms.Button();
			this.btnMetaMove = new System.Windows.Forms.Button();
			this.cboMetaPopSelect = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.tbpGraphs = new System.Windows.Forms.TabPage();
			this.tabGraphs = new System.Windows.Forms.TabControl();
			this.tbpGraphPop = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.chartPopFounder = new C1.Win.C1Chart.C1Chart();
			this.chartFGEvsTime = new C1.Win.C1Chart.C1Chart();
			this.chartPopF = new C1.Win.C1Chart.C1Chart();
			this.chartPopGD = new C1.Win.C1Chart.C1Chart();
			this.tbpGraphFounder = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.chartFounderDescendants = new C1.Win.C1Chart.C1Chart();
			this.chartFounderContrib = new C1.Win.C1Chart.C1Chart();
			this.chartFounderRentent = new C1.Win.C1Chart.C1Chart();
			this.chartFounderRepresent = new C1.Win.C1Chart.C1Chart();
			this.tbpGraphIndividual = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.chartHistogramMK = new C1.Win.C1Chart.C1Chart();
			this.chartHistogramF = new C1.Win.C1Chart.C1Chart();
			this.chartIndF = new C1.Win.C1Chart.C1Chart();
			this.chartIndMK = new C1.Win.C1Chart.C1Chart();
			this.tbpGraphCustom = new System.Windows.Forms.TabPage();
			this.chartCustom = new C1.Win.C1Chart.C1Chart();
			this.pnlGraphCustomLeft = new System.Windows.Forms.Panel();
			this.label36 = new System.Windows.Forms.Label();
			this.cboGraphFounderSort = new System.Windows.Forms.ComboBox();
			this.label35 = new System.Windows.Forms.Label();
			this.cboGraphIndSort = new System.Windows.Forms.ComboBox();
			this.lblGraphsFilter = new System.Windows.Forms.Label();
			this.btnGraphsFilter = new System.Windows.Forms.Button();
			this.label21 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label23 = new System.Windows.Forms.Label();
			this.txtGraphCumInterval = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.txtGraphHistInterval = new System.Windows.Forms.TextBox();
			this.cboGraphAgainstVarList = new System.Windows.Forms.ComboBox();
			this.radioGraphOtherVar = new System.Windows.Forms.RadioButton();
			this.radioGraphCumFreq = new System.Windows.Forms.RadioButton();
			this.radioGraphFreqHist = new System.Windows.Forms.RadioButton();
			this.radioGraphDefault = new System.Windows.Forms.RadioButton();
			this.label20 = new System.Windows.Forms.Label();
			this.lstGraphVarList = new System.Windows.Forms.ListBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.tbpSettings = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.pnlOptionalMoves = new System.Windows.Forms.Panel();
			this.label41 = new System.Windows.Forms.Label();
			this.radioAddMovesToGenes = new System.Windows.Forms.RadioButton();
			this.radioReplaceMovesGenes = new System.Windows.Forms.RadioButton();
			this.label40 = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.txtGeneCSVFile = new System.Windows.Forms.TextBox();
			this.label37 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.txtGeneMovesFile = new System.Windows.Forms.TextBox();
			this.radioAddUDFs = new System.Windows.Forms.RadioButton();
			this.radioReplaceUDFs = new System.Windows.Forms.RadioButton();
			this.label42 = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.txtGenesUDFFile = new System.Windows.Forms.TextBox();
			this.btnFixedKinships = new System.Windows.Forms.Button();
			this.btnAddFileCancel = new System.Windows.Forms.Button();
			this.btnAddFiles = new System.Windows.Forms.Button();
			this.label39 = new System.Windows.Forms.Label();
			this.label38 = new System.Windows.Forms.Label();
			this.txtAssocFile = new System.Windows.Forms.TextBox();
			this.btnRegionFile = new System.Windows.Forms.Button();
			this.txtRegionFile = new System.Windows.Forms.TextBox();
			this.btnAssocFile = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.cbPotentialFndrs = new System.Windows.Forms.CheckBox();
			this.lnklblMSIDetails = new System.Windows.Forms.LinkLabel();
			this.btnMSIGoEditBin = new System.Windows.Forms.Button();
			this.btnMSIDefaults = new System.Windows.Forms.Button();
			this.btnMSIEditWeights = new System.Windows.Forms.Button();
			this.btnMSIEditHowUnksAffectMSI = new System.Windows.Forms.Button();
			this.label30 = new System.Windows.Forms.Label();
			this.cboMSIEditBins = new System.Windows.Forms.ComboBox();
			this.label29 = new System.Windows.Forms.Label();
			this.cboMSIMethod = new System.Windows.Forms.ComboBox();
			this.label28 = new System.Windows.Forms.Label();
			this.cboMSIHandelingUnknownSex = new System.Windows.Forms.ComboBox();
			this.label27 = new System.Windows.Forms.Label();
			this.cboMSIMKDiffMethod = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.cboMSIGeneticVauleType = new System.Windows.Forms.ComboBox();
			this.label25 = new System.Windows.Forms.Label();
			this.cboMSIFBreakPointMethod = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cboInheritance = new System.Windows.Forms.ComboBox();
			this.label43 = new System.Windows.Forms.Label();
			this.chkApplyDateToDemogAge = new System.Windows.Forms.CheckBox();
			this.dtpSettingsStartDate = new System.Windows.Forms.DateTimePicker();
			this.label24 = new System.Windows.Forms.Label();
			this.dtpSettingsAnalysisDate = new System.Windows.Forms.DateTimePicker();
			this.txtSettingsGenedropIter = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label45 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.txtSettingsFixedKinshipWt = new System.Windows.Forms.TextBox();
			this.lblFixedKinshipWt = new System.Windows.Forms.Label();
			this.txtSettingsKinshipWt = new System.Windows.Forms.TextBox();
			this.lblKinshipWt = new System.Windows.Forms.Label();
			this.chkSettingsWtGroups = new System.Windows.Forms.CheckBox();
			this.chkSettingsIncludeFounders = new System.Windows.Forms.CheckBox();
			this.lblGA = new System.Windows.Forms.Label();
			this.cboSettingsGA = new System.Windows.Forms.ComboBox();
			this.panel5 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pnlBottom.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.tbpSummary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgSummary)).BeginInit();
			this.panel1.SuspendLayout();
			this.tbpFounders.SuspendLayout();
			this.pnlFounder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgFounders)).BeginInit();
			this.ctxFounders.SuspendLayout();
			this.tbpIndividuals.SuspendLayout();
			this.pnlIndividual.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgIndividuals)).BeginInit();
			this.ctxIndividuals.SuspendLayout();
			this.tbpKinship.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgKinship)).BeginInit();
			this.pnlKinshipBottom.SuspendLayout();
			this.pnkKinshipLeft.SuspendLayout();
			this.tbpPairwise.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgPairwise)).BeginInit();
			this.pnlPairwiseBottom.SuspendLayout();
			this.panel2.SuspendLayout();
			this.tbpPairing.SuspendLayout();
			this.pnlPairRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgPairResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgPairSelected)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgPairFemales)).BeginInit();
			this.ctxPairFemales.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgPairMales)).BeginInit();
			this.ctxPairMales.SuspendLayout();
			this.tbpCulling.SuspendLayout();
			this.pnlCullsLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgCullPop)).BeginInit();
			this.ctxCulls.SuspendLayout();
			this.pnlCullsRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgCullResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgCullSelected)).BeginInit();
			this.tbpMetaPops.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).BeginInit();
			this.panel3.SuspendLayout();
			this.pnlMetaLeftTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgMetaInds)).BeginInit();
			this.ctxMetaInds.SuspendLayout();
			this.pnlMetaBottomRight.SuspendLayout();
			this.pnlMetaTopRight.SuspendLayout();
			this.tbpGraphs.SuspendLayout();
			this.tabGraphs.SuspendLayout();
			this.tbpGraphPop.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartPopFounder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFGEvsTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartPopF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartPopGD)).BeginInit();
			this.tbpGraphFounder.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartFounderDescendants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFounderContrib)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFounderRentent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartFounderRepresent)).BeginInit();
			this.tbpGraphIndividual.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartHistogramMK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartHistogramF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartIndF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chartIndMK)).BeginInit();
			this.tbpGraphCustom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartCustom)).BeginInit();
			this.pnlGraphCustomLeft.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.tbpSettings.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.pnlOptionalMoves.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.groupBox2);
			this.pnlBottom.Controls.Add(this.groupBox1);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlBottom.Location = new System.Drawing.Point(0, 491);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(1135, 64);
			this.pnlBottom.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lblPopCurrent);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Location = new System.Drawing.Point(584, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(518, 54);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Dynamic Population Variables";
			this.groupBox2.Enter += new System.EventHandler(this.group_Click);
			// 
			// lblPopCurrent
			// 
			this.lblPopCurrent.AutoSize = true;
			this.lblPopCurrent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblPopCurrent.Location = new System.Drawing.Point(6, 24);
			this.lblPopCurrent.Name = "lblPopCurrent";
			this.lblPopCurrent.Size = new System.Drawing.Size(192, 17);
			this.lblPopCurrent.TabIndex = 5;
			this.lblPopCurrent.Text = "Dynamic Population GD = ;";
			this.lblPopCurrent.Click += new System.EventHandler(this.lbl_Click);
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label13.Location = new System.Drawing.Point(2, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(0, 0);
			this.label13.TabIndex = 2;
			this.label13.Text = "Dynamic Population GD = ;";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label14.Location = new System.Drawing.Point(6, 17);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(0, 0);
			this.label14.TabIndex = 4;
			this.label14.Text = "Assumptions:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnGAChange);
			this.groupBox1.Controls.Add(this.textBoxGenAssump);
			this.groupBox1.Location = new System.Drawing.Point(6, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(574, 54);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Assumptions";
			this.groupBox1.Enter += new System.EventHandler(this.group_Click);
			// 
			// btnGAChange
			// 
			this.btnGAChange.Location = new System.Drawing.Point(502, 20);
			this.btnGAChange.Name = "btnGAChange";
			this.btnGAChange.Size = new System.Drawing.Size(65, 30);
			this.btnGAChange.TabIndex = 5;
			this.btnGAChange.Text = "Change";
			this.btnGAChange.UseVisualStyleBackColor = true;
			this.btnGAChange.Click += new System.EventHandler(this.btnGAChange_Click);
			// 
			// textBoxGenAssump
			// 
			this.textBoxGenAssump.Dock = System.Windows.Forms.DockStyle.Left;
			this.textBoxGenAssump.Location = new System.Drawing.Point(3, 20);
			this.textBoxGenAssump.MaximumSize = new System.Drawing.Size(486, 32);
			this.textBoxGenAssump.Multiline = true;
			this.textBoxGenAssump.Name = "textBoxGenAssump";
			this.textBoxGenAssump.ReadOnly = true;
			this.textBoxGenAssump.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxGenAssump.Size = new System.Drawing.Size(486, 31);
			this.textBoxGenAssump.TabIndex = 7;
			this.textBoxGenAssump.Text = "displays assumptions";
			this.textBoxGenAssump.Click += new System.EventHandler(this.txt_Click);
			// 
			// btnFilterIndGraphs
			// 
			this.btnFilterIndGraphs.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.tableLayoutPanel3.SetColumnSpan(this.btnFilterIndGraphs, 2);
			this.btnFilterIndGraphs.Location = new System.Drawing.Point(509, 390);
			this.btnFilterIndGraphs.Margin = new System.Windows.Forms.Padding(0);
			this.btnFilterIndGraphs.MinimumSize = new System.Drawing.Size(100, 20);
			this.btnFilterIndGraphs.Name = "btnFilterIndGraphs";
			this.btnFilterIndGraphs.Size = new System.Drawing.Size(100, 25);
			this.btnFilterIndGraphs.TabIndex = 1;
			this.btnFilterIndGraphs.Text = "Filter";
			this.btnFilterIndGraphs.UseVisualStyleBackColor = true;
			this.btnFilterIndGraphs.Visible = false;
			this.btnFilterIndGraphs.Click += new System.EventHandler(this.btnFilterIndGraphs_Click);
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tbpSummary);
			this.tabMain.Controls.Add(this.tbpFounders);
			this.tabMain.Controls.Add(this.tbpIndividuals);
			this.tabMain.Controls.Add(this.tbpKinship);
			this.tabMain.Controls.Add(this.tbpPairwise);
			this.tabMain.Controls.Add(this.tbpPairing);
			this.tabMain.Controls.Add(this.tbpCulling);
			this.tabMain.Controls.Add(this.tbpMetaPops);
			this.tabMain.Controls.Add(this.tbpGraphs);
			this.tabMain.Controls.Add(this.tbpSettings);
			this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMain.Location = new System.Drawing.Point(0, 0);
			this.tabMain.Name = "tabMain";
			this.tabMain.SelectedIndex = 0;
			this.tabMain.Size = new System.Drawing.Size(1135, 491);
			this.tabMain.TabIndex = 1;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			this.tabMain.DoubleClick += new System.EventHandler(this.tab_Click);
			// 
			// tbpSummary
			// 
			this.tbpSummary.Controls.Add(this.fgSummary);
			this.tbpSummary.Controls.Add(this.panel1);
			this.tbpSummary.Location = new System.Drawing.Point(4, 26);
			this.tbpSummary.Name = "tbpSummary";
			this.tbpSummary.Padding = new System.Windows.Forms.Padding(3);
			this.tbpSummary.Size = new System.Drawing.Size(1127, 461);
			this.tbpSummary.TabIndex = 1;
			this.tbpSummary.Text = "Summary";
			this.tbpSummary.UseVisualStyleBackColor = true;
			// 
			// fgSummary
			// 
			this.fgSummary.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgSummary.AllowEditing = false;
			this.fgSummary.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgSummary.AutoClipboard = true;
			this.fgSummary.ColumnInfo = resources.GetString("fgSummary.ColumnInfo");
			this.fgSummary.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgSummary.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgSummary.ColumnPickerInfo.ShowToolButton = false;
			this.fgSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgSummary.Font = new System.Drawing.Font("Tahoma", 10F);
			this.fgSummary.Location = new System.Drawing.Point(3, 3);
			this.fgSummary.Name = "fgSummary";
			this.fgSummary.Rows.Count = 15;
			this.fgSummary.Rows.DefaultSize = 27;
			this.fgSummary.Rows.MinSize = 28;
			this.fgSummary.Size = new System.Drawing.Size(1121, 421);
			this.fgSummary.StyleInfo = resources.GetString("fgSummary.StyleInfo");
			this.fgSummary.TabIndex = 0;
			this.fgSummary.UseCompatibleTextRendering = false;
			this.fgSummary.Click += new System.EventHandler(this.fg_Click);
			this.fgSummary.MouseHover += new System.EventHandler(this.fg_MouseHover);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnSummaryExport);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(3, 424);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1121, 34);
			this.panel1.TabIndex = 1;
			this.panel1.Click += new System.EventHandler(this.pnl_Click);
			// 
			// btnSummaryExport
			// 
			this.btnSummaryExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSummaryExport.Location = new System.Drawing.Point(2, 4);
			this.btnSummaryExport.Name = "btnSummaryExport";
			this.btnSummaryExport.Size = new System.Drawing.Size(65, 30);
			this.btnSummaryExport.TabIndex = 15;
			this.btnSummaryExport.Text = "Export";
			this.btnSummaryExport.UseVisualStyleBackColor = true;
			this.btnSummaryExport.Click += new System.EventHandler(this.btnSummaryExport_Click);
			// 
			// tbpFounders
			// 
			this.tbpFounders.Controls.Add(this.pnlFounder);
			this.tbpFounders.Location = new System.Drawing.Point(4, 25);
			this.tbpFounders.Name = "tbpFounders";
			this.tbpFounders.Padding = new System.Windows.Forms.Padding(3);
			this.tbpFounders.Size = new System.Drawing.Size(1127, 462);
			this.tbpFounders.TabIndex = 2;
			this.tbpFounders.Text = "Founders";
			this.tbpFounders.UseVisualStyleBackColor = true;
			// 
			// pnlFounder
			// 
			this.pnlFounder.Controls.Add(this.btnFndrContCorr);
			this.pnlFounder.Controls.Add(this.btnIndivFndrContr);
			this.pnlFounder.Controls.Add(this.btnFoundersExport);
			this.pnlFounder.Controls.Add(this.lblFoundersFilter);
			this.pnlFounder.Controls.Add(this.btnFoundersFilter);
			this.pnlFounder.Controls.Add(this.fgFounders);
			this.pnlFounder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFounder.Location = new System.Drawing.Point(3, 3);
			this.pnlFounder.Name = "pnlFounder";
			this.pnlFounder.Size = new System.Drawing.Size(1121, 456);
			this.pnlFounder.TabIndex = 6;
			this.pnlFounder.Click += new System.EventHandler(this.pnl_Click);
			this.pnlFounder.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlFounder_Layout);
			// 
			// btnFndrContCorr
			// 
			this.btnFndrContCorr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnFndrContCorr.Location = new System.Drawing.Point(300, 412);
			this.btnFndrContCorr.Name = "btnFndrContCorr";
			this.btnFndrContCorr.Size = new System.Drawing.Size(160, 42);
			this.btnFndrContCorr.TabIndex = 16;
			this.btnFndrContCorr.Text = "Founder Contribution Correlations";
			this.btnFndrContCorr.UseVisualStyleBackColor = true;
			this.btnFndrContCorr.Visible = false;
			this.btnFndrContCorr.Click += new System.EventHandler(this.btnFndrContCorr_Click);
			// 
			// btnIndivFndrContr
			// 
			this.btnIndivFndrContr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnIndivFndrContr.Location = new System.Drawing.Point(122, 412);
			this.btnIndivFndrContr.Name = "btnIndivFndrContr";
			this.btnIndivFndrContr.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.btnIndivFndrContr.Size = new System.Drawing.Size(160, 42);
			this.btnIndivFndrContr.TabIndex = 15;
			this.btnIndivFndrContr.Text = "Individual Founder Contributions";
			this.btnIndivFndrContr.UseVisualStyleBackColor = true;
			this.btnIndivFndrContr.Visible = false;
			this.btnIndivFndrContr.Click += new System.EventHandler(this.btnIndivFndrContr_Click_1);
			// 
			// btnFoundersExport
			// 
			this.btnFoundersExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnFoundersExport.Location = new System.Drawing.Point(2, 424);
			this.btnFoundersExport.Name = "btnFoundersExport";
			this.btnFoundersExport.Size = new System.Drawing.Size(65, 30);
			this.btnFoundersExport.TabIndex = 14;
			this.btnFoundersExport.Text = "Export";
			this.btnFoundersExport.UseVisualStyleBackColor = true;
			this.btnFoundersExport.Click += new System.EventHandler(this.btnFoundersExport_Click);
			// 
			// lblFoundersFilter
			// 
			this.lblFoundersFilter.AutoSize = true;
			this.lblFoundersFilter.Location = new System.Drawing.Point(732, 354);
			this.lblFoundersFilter.Name = "lblFoundersFilter";
			this.lblFoundersFilter.Size = new System.Drawing.Size(116, 17);
			this.lblFoundersFilter.TabIndex = 5;
			this.lblFoundersFilter.Text = "Table is unfiltered.";
			this.lblFoundersFilter.Click += new System.EventHandler(this.lbl_Click);
			// 
			// btnFoundersFilter
			// 
			this.btnFoundersFilter.Location = new System.Drawing.Point(854, 347);
			this.btnFoundersFilter.Name = "btnFoundersFilter";
			this.btnFoundersFilter.Size = new System.Drawing.Size(65, 30);
			this.btnFoundersFilter.TabIndex = 4;
			this.btnFoundersFilter.Text = "Filter";
			this.btnFoundersFilter.UseVisualStyleBackColor = true;
			this.btnFoundersFilter.Click += new System.EventHandler(this.btnFoundersFilter_Click);
			// 
			// fgFounders
			// 
			this.fgFounders.AllowDelete = true;
			this.fgFounders.AllowEditing = false;
			this.fgFounders.AutoClipboard = true;
			this.fgFounders.ColumnInfo = "10,0,1,0,0,100,Columns:0{AllowDragging:False;}\t";
			this.fgFounders.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgFounders.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgFounders.ColumnPickerInfo.ShowToolButton = false;
			this.fgFounders.ContextMenuStrip = this.ctxFounders;
			this.fgFounders.Dock = System.Windows.Forms.DockStyle.Top;
			this.fgFounders.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgFounders.Location = new System.Drawing.Point(0, 0);
			this.fgFounders.Name = "fgFounders";
			this.fgFounders.Rows.DefaultSize = 23;
			this.fgFounders.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.fgFounders.Size = new System.Drawing.Size(1121, 341);
			this.fgFounders.StyleInfo = resources.GetString("fgFounders.StyleInfo");
			this.fgFounders.TabIndex = 0;
			this.fgFounders.UseCompatibleTextRendering = false;
			this.fgFounders.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.fgFounders_AfterDragColumn);
			this.fgFounders.RowColChange += new System.EventHandler(this.Table_RowColChange);
			this.fgFounders.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.Tables_AfterEdit);
			this.fgFounders.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.Tables_CellButtonClick);
			this.fgFounders.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgFounders_BeforeDeleteRow);
			this.fgFounders.Click += new System.EventHandler(this.fg_Click);
			this.fgFounders.MouseHover += new System.EventHandler(this.fg_MouseHover);
			// 
			// ctxFounders
			// 
			this.ctxFounders.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.ctxFounders.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6});
			this.ctxFounders.Name = "ctxSelection";
			this.ctxFounders.Size = new System.Drawing.Size(155, 160);
			this.ctxFounders.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxFounders_ItemClicked);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Checked = true;
			this.toolStripMenuItem1.CheckOnClick = true;
			this.toolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem1.Text = "PID";
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Checked = true;
			this.toolStripMenuItem2.CheckOnClick = true;
			this.toolStripMenuItem2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem2.Text = "Sex";
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Checked = true;
			this.toolStripMenuItem3.CheckOnClick = true;
			this.toolStripMenuItem3.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem3.Text = "Birth Date";
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Checked = true;
			this.toolStripMenuItem4.CheckOnClick = true;
			this.toolStripMenuItem4.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem4.Text = "Death Date";
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Checked = true;
			this.toolStripMenuItem5.CheckOnClick = true;
			this.toolStripMenuItem5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem5.Text = "Alive";
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Checked = true;
			this.toolStripMenuItem6.CheckOnClick = true;
			this.toolStripMenuItem6.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem6.Text = "Location";
			// 
			// tbpIndividuals
			// 
			this.tbpIndividuals.Controls.Add(this.pnlIndividual);
			this.tbpIndividuals.Location = new System.Drawing.Point(4, 25);
			this.tbpIndividuals.Name = "tbpIndividuals";
			this.tbpIndividuals.Size = new System.Drawing.Size(1127, 462);
			this.tbpIndividuals.TabIndex = 3;
			this.tbpIndividuals.Text = "Individuals";
			this.tbpIndividuals.UseVisualStyleBackColor = true;
			// 
			// pnlIndividual
			// 
			this.pnlIndividual.Controls.Add(this.btnShowAllFields);
			this.pnlIndividual.Controls.Add(this.btnUpdatefgInd);
			this.pnlIndividual.Controls.Add(this.btnIndividualExport);
			this.pnlIndividual.Controls.Add(this.fgIndividuals);
			this.pnlIndividual.Controls.Add(this.lblIndividualFilter);
			this.pnlIndividual.Controls.Add(this.btnIndividualFilter);
			this.pnlIndividual.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlIndividual.Location = new System.Drawing.Point(0, 0);
			this.pnlIndividual.Name = "pnlIndividual";
			this.pnlIndividual.Size = new System.Drawing.Size(1127, 462);
			this.pnlIndividual.TabIndex = 7;
			this.pnlIndividual.Click += new System.EventHandler(this.pnl_Click);
			this.pnlIndividual.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlIndividual_Layout);
			// 
			// btnShowAllFields
			// 
			this.btnShowAllFields.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnShowAllFields.Location = new System.Drawing.Point(188, 427);
			this.btnShowAllFields.Name = "btnShowAllFields";
			this.btnShowAllFields.Size = new System.Drawing.Size(129, 32);
			this.btnShowAllFields.TabIndex = 16;
			this.btnShowAllFields.Text = "Show All Columns";
			this.btnShowAllFields.UseVisualStyleBackColor = true;
			this.btnShowAllFields.Click += new System.EventHandler(this.btnShowAllFields_Click);
			// 
			// btnUpdatefgInd
			// 
			this.btnUpdatefgInd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnUpdatefgInd.Location = new System.Drawing.Point(326, 427);
			this.btnUpdatefgInd.Name = "btnUpdatefgInd";
			this.btnUpdatefgInd.Size = new System.Drawing.Size(129, 32);
			this.btnUpdatefgInd.TabIndex = 15;
			this.btnUpdatefgInd.Text = "Update Table";
			this.btnUpdatefgInd.UseVisualStyleBackColor = true;
			this.btnUpdatefgInd.Click += new System.EventHandler(this.btnUpdatefgInd_Click);
			// 
			// btnIndividualExport
			// 
			this.btnIndividualExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnIndividualExport.Location = new System.Drawing.Point(2, 427);
			this.btnIndividualExport.Name = "btnIndividualExport";
			this.btnIndividualExport.Size = new System.Drawing.Size(65, 30);
			this.btnIndividualExport.TabIndex = 14;
			this.btnIndividualExport.Text = "Export";
			this.btnIndividualExport.UseVisualStyleBackColor = true;
			this.btnIndividualExport.Click += new System.EventHandler(this.btnIndividualExport_Click);
			// 
			// fgIndividuals
			// 
			this.fgIndividuals.AllowDelete = true;
			this.fgIndividuals.AutoClipboard = true;
			this.fgIndividuals.ColumnInfo = "10,0,1,0,0,100,Columns:0{AllowDragging:False;}\t8{Width:99;}\t9{Width:112;}\t";
			this.fgIndividuals.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgIndividuals.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgIndividuals.ColumnPickerInfo.ShowToolButton = false;
			this.fgIndividuals.ContextMenuStrip = this.ctxIndividuals;
			this.fgIndividuals.Dock = System.Windows.Forms.DockStyle.Top;
			this.fgIndividuals.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgIndividuals.Location = new System.Drawing.Point(0, 0);
			this.fgIndividuals.Name = "fgIndividuals";
			this.fgIndividuals.Rows.DefaultSize = 23;
			this.fgIndividuals.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.fgIndividuals.Size = new System.Drawing.Size(1127, 342);
			this.fgIndividuals.StyleInfo = resources.GetString("fgIndividuals.StyleInfo");
			this.fgIndividuals.TabIndex = 1;
			this.fgIndividuals.UseCompatibleTextRendering = false;
			this.fgIndividuals.AfterDragColumn += new C1.Win.C1FlexGrid.DragRowColEventHandler(this.fgIndividuals_AfterDragColumn);
			this.fgIndividuals.BeforeSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.fgIndividuals_BeforeSort);
			this.fgIndividuals.AfterScroll += new C1.Win.C1FlexGrid.RangeEventHandler(this.fgIndividuals_AfterScroll);
			this.fgIndividuals.RowColChange += new System.EventHandler(this.Table_RowColChange);
			this.fgIndividuals.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.Tables_BeforeEdit);
			this.fgIndividuals.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.Tables_AfterEdit);
			this.fgIndividuals.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.Tables_CellButtonClick);
			this.fgIndividuals.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgIndividuals_BeforeDeleteRow);
			this.fgIndividuals.Click += new System.EventHandler(this.fg_Click);
			this.fgIndividuals.MouseHover += new System.EventHandler(this.fg_MouseHover);
			// 
			// ctxIndividuals
			// 
			this.ctxIndividuals.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.ctxIndividuals.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
			this.ctxIndividuals.Name = "ctxSelection";
			this.ctxIndividuals.Size = new System.Drawing.Size(155, 160);
			this.ctxIndividuals.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxIndividuals_ItemClicked);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Checked = true;
			this.toolStripMenuItem7.CheckOnClick = true;
			this.toolStripMenuItem7.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem7.Text = "PID";
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Checked = true;
			this.toolStripMenuItem8.CheckOnClick = true;
			this.toolStripMenuItem8.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem8.Text = "Sex";
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Checked = true;
			this.toolStripMenuItem9.CheckOnClick = true;
			this.toolStripMenuItem9.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem9.Text = "Birth Date";
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Checked = true;
			this.toolStripMenuItem10.CheckOnClick = true;
			this.toolStripMenuItem10.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem10.Text = "Death Date";
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Checked = true;
			this.toolStripMenuItem11.CheckOnClick = true;
			this.toolStripMenuItem11.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem11.Text = "Alive";
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Checked = true;
			this.toolStripMenuItem12.CheckOnClick = true;
			this.toolStripMenuItem12.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(154, 26);
			this.toolStripMenuItem12.Text = "Location";
			// 
			// lblIndividualFilter
			// 
			this.lblIndividualFilter.AutoSize = true;
			this.lblIndividualFilter.Location = new System.Drawing.Point(732, 354);
			this.lblIndividualFilter.Name = "lblIndividualFilter";
			this.lblIndividualFilter.Size = new System.Drawing.Size(116, 17);
			this.lblIndividualFilter.TabIndex = 5;
			this.lblIndividualFilter.Text = "Table is unfiltered.";
			this.lblIndividualFilter.Click += new System.EventHandler(this.lbl_Click);
			// 
			// btnIndividualFilter
			// 
			this.btnIndividualFilter.Location = new System.Drawing.Point(854, 347);
			this.btnIndividualFilter.Name = "btnIndividualFilter";
			this.btnIndividualFilter.Size = new System.Drawing.Size(65, 30);
			this.btnIndividualFilter.TabIndex = 4;
			this.btnIndividualFilter.Text = "Filter";
			this.btnIndividualFilter.UseVisualStyleBackColor = true;
			this.btnIndividualFilter.Click += new System.EventHandler(this.btnIndividualFilter_Click);
			// 
			// tbpKinship
			// 
			this.tbpKinship.Controls.Add(this.label47);
			this.tbpKinship.Controls.Add(this.fgKinship);
			this.tbpKinship.Controls.Add(this.pnlKinshipBottom);
			this.tbpKinship.Controls.Add(this.pnkKinshipLeft);
			this.tbpKinship.Location = new System.Drawing.Point(4, 25);
			this.tbpKinship.Name = "tbpKinship";
			this.tbpKinship.Size = new System.Drawing.Size(1127, 462);
			this.tbpKinship.TabIndex = 4;
			this.tbpKinship.Text = "Kinship Matrix";
			this.tbpKinship.UseVisualStyleBackColor = true;
			// 
			// label47
			// 
			this.label47.AutoSize = true;
			this.label47.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label47.Location = new System.Drawing.Point(304, 194);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(720, 17);
			this.label47.TabIndex = 7;
			this.label47.Text = "Kinship Matrix is not available because the option to show it was not chosen on t" +
    "he main Genetics page.";
			this.label47.Click += new System.EventHandler(this.lbl_Click);
			// 
			// fgKinship
			// 
			this.fgKinship.AllowDelete = true;
			this.fgKinship.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgKinship.AllowEditing = false;
			this.fgKinship.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgKinship.AutoClipboard = true;
			this.fgKinship.ColumnInfo = "10,0,2,0,0,100,Columns:";
			this.fgKinship.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
			this.fgKinship.ColumnPickerInfo.ShowColumnMenuItem = false;
			this.fgKinship.ColumnPickerInfo.ShowToolButton = false;
			this.fgKinship.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgKinship.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgKinship.Location = new System.Drawing.Point(204, 0);
			this.fgKinship.Name = "fgKinship";
			this.fgKinship.Rows.DefaultSize = 23;
			this.fgKinship.Rows.Fixed = 2;
			this.fgKinship.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.fgKinship.Size = new System.Drawing.Size(923, 420);
			this.fgKinship.StyleInfo = resources.GetString("fgKinship.StyleInfo");
			this.fgKinship.TabIndex = 1;
			this.fgKinship.UseCompatibleTextRendering = false;
			this.fgKinship.RowColChange += new System.EventHandler(this.Table_RowColChange);
			this.fgKinship.BeforeDeleteRow += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgKinship_BeforeDeleteRow);
			this.fgKinship.Click += new System.EventHandler(this.fg_Click);
			// 
			// pnlKinshipBottom
			// 
			this.pnlKinshipBottom.Controls.Add(this.cboKinshipSort);
			this.pnlKinshipBottom.Controls.Add(this.label32);
			this.pnlKinshipBottom.Controls.Add(this.btnKinshipExport);
			this.pnlKinshipBottom.Controls.Add(this.lblKinshipFilter);
			this.pnlKinshipBottom.Controls.Add(this.btnKinshipFilter);
			this.pnlKinshipBottom.Controls.Add(this.cboKinshipAddlCol);
			this.pnlKinshipBottom.Controls.Add(this.label15);
			this.pnlKinshipBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlKinshipBottom.Location = new System.Drawing.Point(204, 420);
			this.pnlKinshipBottom.Name = "pnlKinshipBottom";
			this.pnlKinshipBottom.Size = new System.Drawing.Size(923, 42);
			this.pnlKinshipBottom.TabIndex = 2;
			this.pnlKinshipBottom.Click += new System.EventHandler(this.pnl_Click);
			this.pnlKinshipBottom.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlKinshipBottom_Layout);
			// 
			// cboKinshipSort
			// 
			this.cboKinshipSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboKinshipSort.FormattingEnabled = true;
			this.cboKinshipSort.Location = new System.Drawing.Point(348, 12);
			this.cboKinshipSort.Name = "cboKinshipSort";
			this.cboKinshipSort.Size = new System.Drawing.Size(117, 25);
			this.cboKinshipSort.TabIndex = 16;
			this.cboKinshipSort.SelectedIndexChanged += new System.EventHandler(this.cboKinshipSort_SelectedIndexChanged);
			this.cboKinshipSort.Click += new System.EventHandler(this.cbo_Click);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(286, 15);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(59, 17);
			this.label32.TabIndex = 15;
			this.label32.Text = "Sort on:";
			this.label32.Click += new System.EventHandler(this.lbl_Click);
			// 
			// btnKinshipExport
			// 
			this.btnKinshipExport.Location = new System.Drawing.Point(6, 7);
			this.btnKinshipExport.Name = "btnKinshipExport";
			this.btnKinshipExport.Size = new System.Drawing.Size(65, 30);
			this.btnKinshipExport.TabIndex = 14;
			this.btnKinshipExport.Text = "Export";
			this.btnKinshipExport.UseVisualStyleBackColor = true;
			this.btnKinshipExport.Click += new System.EventHandler(this.btnKinshipExport_Click);
			// 
			// lblKinshipFilter
			// 
			this.lblKinshipFilter.AutoSize = true;
			this.lblKinshipFilter.Location = new System.Drawing.Point(732, 14);
			this.lblKinshipFilter.Name = "lblKinshipFilter";
			this.lblKinshipFilter.Size = new System.Drawing.Size(116, 17);
			this.lblKinshipFilter.TabIndex = 3;
			this.lblKinshipFilter.Text = "Table is unfiltered.";
			this.lblKinshipFilter.Click += new System.EventHandler(this.lbl_Click);
			// 
			// btnKinshipFilter
			// 
			this.btnKinshipFilter.Location = new System.Drawing.Point(854, 7);
			this.btnKinshipFilter.Name = "btnKinshipFilter";
			this.btnKinshipFilter.Size = new System.Drawing.Size(65, 30);
			this.btnKinshipFilter.TabIndex = 2;
			this.btnKinshipFilter.Text = "Filter";
			this.InitializeComponentPart2();
			this.InitializeComponentPart3();

            this.InitializeComponentPart4();
        }
    }
}
