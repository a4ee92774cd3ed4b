namespace PMx
{
    using System;
    
    
    /// <summary>
    ///Clase frmDemography
    ///</summary>
    public partial class frmDemography : System.Windows.Forms.Form
    {
        
        private void InitializeComponent()
        {
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.lblStochasticRunsStatus = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblOverallStats = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxDemogSettings = new System.Windows.Forms.TextBox();
            this.lblAssumptions = new System.Windows.Forms.Label();
            this.cbReproPlanningApplyToProjections = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tbpSettings = new System.Windows.Forms.TabPage();
            this.lblStageSetting = new System.Windows.Forms.Label();
            this.txtMaxN = new System.Windows.Forms.TextBox();
            this.lblMaxN = new System.Windows.Forms.Label();
            this.btnDemogSettingsToNotes = new System.Windows.Forms.Button();
            this.gbSettingsMaxLambda = new System.Windows.Forms.GroupBox();
            this.lblSettingsMaxLamTimeSteps = new System.Windows.Forms.Label();
            this.txtSettingsMaxLamSequence = new System.Windows.Forms.TextBox();
            this.txtSettingsMaxLamMinN = new System.Windows.Forms.TextBox();
            this.txtSettingsMaxLamYearStart = new System.Windows.Forms.TextBox();
            this.lblSettingsMaxLamMinN = new System.Windows.Forms.Label();
            this.lblSettingsMaxLamConsecutive = new System.Windows.Forms.Label();
            this.lblSettingsMaxLambdaYearStart = new System.Windows.Forms.Label();
            this.cbSettingsDetailedOutput = new System.Windows.Forms.CheckBox();
            this.label35 = new System.Windows.Forms.Label();
            this.txtEarlyMortality = new System.Windows.Forms.TextBox();
            this.txtAgeClassDuration = new System.Windows.Forms.TextBox();
            this.txtProbUnknownSexMale = new System.Windows.Forms.TextBox();
            this.txtPadN = new System.Windows.Forms.TextBox();
            this.txtProjectionProbBirthsMale = new System.Windows.Forms.TextBox();
            this.txtYearsProject = new System.Windows.Forms.TextBox();
            this.txtNIterations = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cboAgeClassUnit = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.cboMultipleParents = new System.Windows.Forms.ComboBox();
            this.label45 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtLTPropBirthMale = new System.Windows.Forms.TextBox();
            this.rbSexAssignedInProp = new System.Windows.Forms.RadioButton();
            this.rbUseActualSex = new System.Windows.Forms.RadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.rbUnkMxExclude = new System.Windows.Forms.RadioButton();
            this.rbUnkMxProportion = new System.Windows.Forms.RadioButton();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.radioContinous = new System.Windows.Forms.RadioButton();
            this.radioBirthFlowPulse = new System.Windows.Forms.RadioButton();
            this.label37 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.lblProjectUnites = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblMxRatio = new System.Windows.Forms.Label();
            this.lblMaxFemalesPerMale = new System.Windows.Forms.Label();
            this.txtSettingsAverageFemalePerMale = new System.Windows.Forms.TextBox();
            this.btnSettingsGetDefaults = new System.Windows.Forms.Button();
            this.btnSettingsOK = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.radioCI68 = new System.Windows.Forms.RadioButton();
            this.radioCI75 = new System.Windows.Forms.RadioButton();
            this.radioCI90 = new System.Windows.Forms.RadioButton();
            this.radioCI95 = new System.Windows.Forms.RadioButton();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.cboAgeReportUnit = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.tbpGraphs = new System.Windows.Forms.TabPage();
            this.tabGraphs = new System.Windows.Forms.TabControl();
            this.tbpGraphStandard = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.chartVx = new C1.Win.C1Chart.C1Chart();
            this.chartModelQx = new C1.Win.C1Chart.C1Chart();
            this.chartModelLx = new C1.Win.C1Chart.C1Chart();
            this.chartModelMx = new C1.Win.C1Chart.C1Chart();
            this.tbpGraphCustom = new System.Windows.Forms.TabPage();
            this.panel50 = new System.Windows.Forms.Panel();
            this.panel49 = new System.Windows.Forms.Panel();
            this.tblGraphsCensusVariables2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel47 = new System.Windows.Forms.Panel();
            this.panel46 = new System.Windows.Forms.Panel();
            this.tblGraphsVariables = new System.Windows.Forms.TableLayoutPanel();
            this.panel43 = new System.Windows.Forms.Panel();
            this.cbShowLxCIs = new System.Windows.Forms.CheckBox();
            this.btnGraphsClearSelection = new System.Windows.Forms.Button();
            this.panel45 = new System.Windows.Forms.Panel();
            this.tblGraphMaleFemale = new System.Windows.Forms.TableLayoutPanel();
            this.panel44 = new System.Windows.Forms.Panel();
            this.lblGraphsTotalsOnly = new System.Windows.Forms.Label();
            this.lblGraphsFor = new System.Windows.Forms.Label();
            this.panel57 = new System.Windows.Forms.Panel();
            this.lblGraphsPlotVariables = new System.Windows.Forms.Label();
            this.lblGraphsType = new System.Windows.Forms.Label();
            this.panel55 = new System.Windows.Forms.Panel();
            this.gbGraphSelectType = new System.Windows.Forms.GroupBox();
            this.rbGraphsCensusType = new System.Windows.Forms.RadioButton();
            this.rbGraphsLifeTableType = new System.Windows.Forms.RadioButton();
            this.panel51 = new System.Windows.Forms.Panel();
            this.panel54 = new System.Windows.Forms.Panel();
            this.chartGraphs = new C1.Win.C1Chart.C1Chart();
            this.panel53 = new System.Windows.Forms.Panel();
            this.btnGraphsGoBackToFirstYear = new System.Windows.Forms.Button();
            this.btnGraphUpdateChart = new System.Windows.Forms.Button();
            this.txtGraphPlotFrom = new System.Windows.Forms.TextBox();
            this.lblGraphPlotFrom = new System.Windows.Forms.Label();
            this.gbGraphGraphType = new System.Windows.Forms.GroupBox();
            this.rbGraphsBarAndLine = new System.Windows.Forms.RadioButton();
            this.rbGraphBarGraph = new System.Windows.Forms.RadioButton();
            this.rbGraphLineGraph = new System.Windows.Forms.RadioButton();
            this.panel52 = new System.Windows.Forms.Panel();
            this.panel42 = new System.Windows.Forms.Panel();
            this.tbpAvailability = new System.Windows.Forms.TabPage();
            this.panel18 = new System.Windows.Forms.Panel();
            this.fgAvailableRemoved = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel28 = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.fgAvailableProportion = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel19 = new System.Windows.Forms.Panel();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.panel16 = new System.Windows.Forms.Panel();
            this.label31 = new System.Windows.Forms.Label();
            this.panel34 = new System.Windows.Forms.Panel();
            this.chartAvailable = new C1.Win.C1Chart.C1Chart();
            this.btnAvailableExport = new System.Windows.Forms.Button();
            this.btnAvailableReset = new System.Windows.Forms.Button();
            this.btnAvailableGo = new System.Windows.Forms.Button();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.lblAvailableNBySex = new System.Windows.Forms.Label();
            this.rbAvailableMaintainLambdaAt = new System.Windows.Forms.RadioButton();
            this.txtAvailableMaintainLambdaAt = new System.Windows.Forms.TextBox();
            this.rbAvailableKeepPopAtSize = new System.Windows.Forms.RadioButton();
            this.txtAvailableKeepPopAtSize = new System.Windows.Forms.TextBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.labelNumbAgesAnimToRemo = new System.Windows.Forms.Label();
            this.labelHowManyAnimalsToRemove = new System.Windows.Forms.Label();
            this.tbpAddRemove = new System.Windows.Forms.TabPage();
            this.panel36 = new System.Windows.Forms.Panel();
            this.chartAddRemoveN = new C1.Win.C1Chart.C1Chart();
            this.panel35 = new System.Windows.Forms.Panel();
            this.chartAddRemovePopSize = new C1.Win.C1Chart.C1Chart();
            this.panel33 = new System.Windows.Forms.Panel();
            this.fgAddRemoveOverall = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel38 = new System.Windows.Forms.Panel();
            this.btnAddRemoveExportOverall = new System.Windows.Forms.Button();
            this.panel37 = new System.Windows.Forms.Panel();
            this.label59 = new System.Windows.Forms.Label();
            this.panel29 = new System.Windows.Forms.Panel();
            this.fgAddRemovePlans = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.btnAddRemoveDeleteAll = new System.Windows.Forms.Button();
            this.btnAddRemoveDisableAll = new System.Windows.Forms.Button();
            this.btnAddRemoveEnableALL = new System.Windows.Forms.Button();
            this.btnAddRemovePlan = new System.Windows.Forms.Button();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.tbpReproPlan = new System.Windows.Forms.TabPage();
            this.chartRepro = new C1.Win.C1Chart.C1Chart();
            this.panel67 = new System.Windows.Forms.Panel();
            this.txtReproPlanMxWarning = new System.Windows.Forms.RichTextBox();
            this.panel69 = new System.Windows.Forms.Panel();
            this.chartReproPlanMx = new C1.Win.C1Chart.C1Chart();
            this.panel68 = new System.Windows.Forms.Panel();
            this.panel23 = new System.Windows.Forms.Panel();
            this.gbReproPlanStatusQuo = new System.Windows.Forms.GroupBox();
            this.btnReproPlanStatusQuoGo = new System.Windows.Forms.Button();
            this.lblReproPlanStatusQuo3 = new System.Windows.Forms.Label();
            this.txtReproPlanStatusQuo = new System.Windows.Forms.TextBox();
            this.lblReproPlanStatusQuo2 = new System.Windows.Forms.Label();
            this.lblReproPlanStatusQuo1 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rbReproPlanEnterBirths = new System.Windows.Forms.RadioButton();
            this.rbReproPlanCalcBirthsNeeded = new System.Windows.Forms.RadioButton();
            this.rbReproPlanUseStatusQuo = new System.Windows.Forms.RadioButton();
            this.gbReproPlanCalBirths = new System.Windows.Forms.GroupBox();
            this.labelReproNeeds = new System.Windows.Forms.Label();
            this.labelInfMort = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.btnDefaultReproPlan = new System.Windows.Forms.Button();
            this.txtLittersNeeded = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.labelMeanCI = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtPairsNeeded = new System.Windows.Forms.TextBox();
            this.txtBirthsNeeded = new System.Windows.Forms.TextBox();
            this.txtReproFemales = new System.Windows.Forms.TextBox();
            this.txtReproMales = new System.Windows.Forms.TextBox();
            this.labelBirthSexRatio = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtReproDuration = new System.Windows.Forms.TextBox();
            this.txtReproLitterSize = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtReproLitPerYear = new System.Windows.Forms.TextBox();
            this.txtReproLambda = new System.Windows.Forms.TextBox();
            this.txtReproProbSuccess = new System.Windows.Forms.TextBox();
            this.txtReproNTarget = new System.Windows.Forms.TextBox();
            this.txtReproN0 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.gbReproPlanningManual = new System.Windows.Forms.GroupBox();
            this.btnReproPlanningManualGo = new System.Windows.Forms.Button();
            this.lblReproPlanningBirthPerYear = new System.Windows.Forms.Label();
            this.txtReproPlanningBirthPerYear = new System.Windows.Forms.TextBox();
            this.lblReproPlanningProduce = new System.Windows.Forms.Label();
            this.lblReproPlanningEnterBirthsManually = new System.Windows.Forms.Label();
            this.btnReproPlanExport = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.fgReproPlanBirths = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tbpTotalProject = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.panel20 = new System.Windows.Forms.Panel();
            this.chartTotalProject = new C1.Win.C1Chart.C1Chart();
            this.panel21 = new System.Windows.Forms.Panel();
            this.btnTotalRunDeterministic = new System.Windows.Forms.Button();
            this.btnTotalRunStochastic = new System.Windows.Forms.Button();
            this.panel22 = new System.Windows.Forms.Panel();
            this.fgTotalProject = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel30 = new System.Windows.Forms.Panel();
            this.cbTotalProjectWithNoBirths = new System.Windows.Forms.CheckBox();
            this.btnTotalProjectExport = new System.Windows.Forms.Button();
            this.panel32 = new System.Windows.Forms.Panel();
            this.labelDisplayProj = new System.Windows.Forms.Label();
            this.cboProjections = new System.Windows.Forms.ComboBox();
            this.tbpSeason = new System.Windows.Forms.TabPage();
            this.tableSeasonality = new System.Windows.Forms.TableLayoutPanel();
            this.panel48 = new System.Windows.Forms.Panel();
            this.txtAAbout = new System.Windows.Forms.TextBox();
            this.btnSeasonAClear = new System.Windows.Forms.Button();
            this.btnSeasonAEdit = new System.Windows.Forms.Button();
            this.lblSeasonATitle = new System.Windows.Forms.Label();
            this.lblSeasonAFilteredOn = new System.Windows.Forms.Label();
            this.lblSeasonAEvents = new System.Windows.Forms.Label();
            this.panel56 = new System.Windows.Forms.Panel();
            this.txtBAbout = new System.Windows.Forms.TextBox();
            this.btnSeasonBClear = new System.Windows.Forms.Button();
            this.btnSeasonBEdit = new System.Windows.Forms.Button();
            this.lblSeasonBTitle = new System.Windows.Forms.Label();
            this.lblSeasonBFilteredOn = new System.Windows.Forms.Label();
            this.lblSeasonBEvents = new System.Windows.Forms.Label();
            this.panel58 = new System.Windows.Forms.Panel();
            this.cbSeasonCompareSeasons = new System.Windows.Forms.CheckBox();
            this.rtbSeason = new System.Windows.Forms.RichTextBox();
            this.panel59 = new System.Windows.Forms.Panel();
            this.chartSeasonA = new C1.Win.C1Chart.C1Chart();
            this.panel62 = new System.Windows.Forms.Panel();
            this.fgSeasonA = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel60 = new System.Windows.Forms.Panel();
            this.chartSeasonB = new C1.Win.C1Chart.C1Chart();
            this.panel63 = new System.Windows.Forms.Panel();
            this.fgSeasonB = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel61 = new System.Windows.Forms.Panel();
            this.panel64 = new System.Windows.Forms.Panel();
            this.btnSeasonExportData = new System.Windows.Forms.Button();
            this.btnSeasonExportChart = new System.Windows.Forms.Button();
            this.tbpCensus = new System.Windows.Forms.TabPage();
            this.fgCensus = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel41 = new System.Windows.Forms.Panel();
            this.btnCensusImport = new System.Windows.Forms.Button();
            this.lblCensusNotAvailable = new System.Windows.Forms.Label();
            this.btnExportCensusGrid = new System.Windows.Forms.Button();
            this.panel39 = new System.Windows.Forms.Panel();
            this.chartCensus = new C1.Win.C1Chart.C1Chart();
            this.panel40 = new System.Windows.Forms.Panel();
            this.txtCensusMaxLambda = new System.Windows.Forms.RichTextBox();
            this.btnCensusResetYearStart = new System.Windows.Forms.Button();
            this.btnCensusChartUpdate = new System.Windows.Forms.Button();
            this.txtCensusYearStartPlot = new System.Windows.Forms.TextBox();
            this.lblCensusYrStart = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rbCensusHistogram = new System.Windows.Forms.RadioButton();
            this.rbCensusLineGraph = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbByOrigin = new System.Windows.Forms.RadioButton();
            this.rbCensusBySex = new System.Windows.Forms.RadioButton();
            this.rbCensusTotal = new System.Windows.Forms.RadioButton();
            this.tbpAgeDist = new System.Windows.Forms.TabPage();
            this.tableLayoutAgeDist = new System.Windows.Forms.TableLayoutPanel();
            this.panel24 = new System.Windows.Forms.Panel();
            this.pnlAgeDist = new System.Windows.Forms.Panel();
            this.panel25 = new System.Windows.Forms.Panel();
            this.cbShowBlackAndWhile = new System.Windows.Forms.CheckBox();
            this.pnlAgeDistLegend = new System.Windows.Forms.Panel();
            this.lblMFBreed = new System.Windows.Forms.Label();
            this.lblMFNonBreed = new System.Windows.Forms.Label();
            this.boxOtherBreed = new System.Windows.Forms.Panel();
            this.lblOtherNonBreed = new System.Windows.Forms.Label();
            this.boxOtherNonBreed = new System.Windows.Forms.Panel();
            this.lblOtherBreed = new System.Windows.Forms.Label();
            this.boxMFBreed = new System.Windows.Forms.Panel();
            this.boxMFNonBreed = new System.Windows.Forms.Panel();
            this.cbAgeDistShowStable = new System.Windows.Forms.CheckBox();
            this.lblAgeDistTitle = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.cboAgeStruFilter = new System.Windows.Forms.ComboBox();
            this.btnAgeDistPlotExport = new System.Windows.Forms.Button();
            this.btnResetAnimate = new System.Windows.Forms.Button();
            this.btnAnimateAgeStructure = new System.Windows.Forms.Button();
            this.panel26 = new System.Windows.Forms.Panel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rbAgeStructureShowSummary = new System.Windows.Forms.RadioButton();
            this.rbAgeDistShowIDs = new System.Windows.Forms.RadioButton();
            this.rbAgeDistShowCounts = new System.Windows.Forms.RadioButton();
            this.fgAgeDist = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel27 = new System.Windows.Forms.Panel();
            this.btnAgeDistExport = new System.Windows.Forms.Button();
            this.tbpLTFemale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.fgLTFemaleActual = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel9 = new System.Windows.Forms.Panel();
            this.btnLTFemaleActualExport = new System.Windows.Forms.Button();
            this.lblLTFemaleStatsActual = new System.Windows.Forms.Label();
            this.panel10 = new System.Windows.Forms.Panel();
            this.labelFemActData = new System.Windows.Forms.Label();
            this.panel11 = new System.Windows.Forms.Panel();
            this.fgLTFemaleModel = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel12 = new System.Windows.Forms.Panel();
            this.btnLTFemaleSave = new System.Windows.Forms.Button();
            this.btnLTFemaleImport = new System.Windows.Forms.Button();
            this.btnLTFemaleModelExport = new System.Windows.Forms.Button();
            this.btnLTFemaleReset = new System.Windows.Forms.Button();
            this.btnLTFemaleSmooth = new System.Windows.Forms.Button();
            this.lblLTFemaleStatsModel = new System.Windows.Forms.Label();
            this.panel13 = new System.Windows.Forms.Panel();
            this.lblFemaleModelData = new System.Windows.Forms.Label();
            this.tbpLTMale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fgLTMaleActual = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btnMaleActualExport = new System.Windows.Forms.Button();
            this.lblLTMaleStatsActual = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelMalesActData = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.fgLTMaleModel = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnLTMaleSave = new System.Windows.Forms.Button();
            this.btnLTMaleImport = new System.Windows.Forms.Button();
            this.btnLTMaleModelExport = new System.Windows.Forms.Button();
            this.btnLTMaleReset = new System.Windows.Forms.Button();
            this.btnLTMaleSmooth = new System.Windows.Forms.Button();
            this.lblLTMaleStatsModel = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lblMaleModelData = new System.Windows.Forms.Label();
            this.tbpOverview = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlOverviewAgeDist = new System.Windows.Forms.Panel();
            this.pnlOverviewCensus = new System.Windows.Forms.Panel();
            this.chartOverviewCensus = new C1.Win.C1Chart.C1Chart();
            this.lblOverviewCensus = new System.Windows.Forms.Label();
            this.pnlOverviewProjections = new System.Windows.Forms.Panel();
            this.chartOverviewProjections = new C1.Win.C1Chart.C1Chart();
            this.pnlOverviewMx = new System.Windows.Forms.Panel();
            this.chartOverviewOffspring = new C1.Win.C1Chart.C1Chart();
            this.chartOverviewDeaths = new C1.Win.C1Chart.C1Chart();
            this.chartOverviewMx = new C1.Win.C1Chart.C1Chart();
            this.panel15 = new System.Windows.Forms.Panel();
            this.fgOverview = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel31 = new System.Windows.Forms.Panel();
            this.btnOverviewExport = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbpAgeBasedStagesMale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel73 = new System.Windows.Forms.Panel();
            this.fgMaleABStages = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel74 = new System.Windows.Forms.Panel();
            this.lblMaleStagesNote = new System.Windows.Forms.Label();
            this.btnMaleDefineStages = new System.Windows.Forms.Button();
            this.btnMaleStagesSave = new System.Windows.Forms.Button();
            this.btnMaleStagesImport = new System.Windows.Forms.Button();
            this.btnMaleStagesExport = new System.Windows.Forms.Button();
            this.btnMaleStagesReset = new System.Windows.Forms.Button();
            this.lblMaleStagesStats = new System.Windows.Forms.Label();
            this.panel75 = new System.Windows.Forms.Panel();
            this.lblMaleStageDataStageTab = new System.Windows.Forms.Label();
            this.panel70 = new System.Windows.Forms.Panel();
            this.fgMaleABStagesModel = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel71 = new System.Windows.Forms.Panel();
            this.btnModelMaleStagesSave = new System.Windows.Forms.Button();
            this.btnModelMaleStagesImport = new System.Windows.Forms.Button();
            this.btnModelMaleStagesReset = new System.Windows.Forms.Button();
            this.btnModelMaleStagesSmooth = new System.Windows.Forms.Button();
            this.btnModelMaleStagesExport = new System.Windows.Forms.Button();
            this.lblMaleStagesStatsModel = new System.Windows.Forms.Label();
            this.panel72 = new System.Windows.Forms.Panel();
            this.lblMaleModelDataStageTab = new System.Windows.Forms.Label();
            this.tbpAgeBasedStagesFemale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.panel79 = new System.Windows.Forms.Panel();
            this.fgFemaleABStages = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel80 = new System.Windows.Forms.Panel();
            this.lblFemaleStagesNote = new System.Windows.Forms.Label();
            this.btnFemaleDefineStages = new System.Windows.Forms.Button();
            this.btnFemaleStagesSave = new System.Windows.Forms.Button();
            this.btnFemaleStagesImport = new System.Windows.Forms.Button();
            this.btnFemaleStagesExport = new System.Windows.Forms.Button();
            this.btnFemaleStagesReset = new System.Windows.Forms.Button();
            this.lblFemaleStagesStats = new System.Windows.Forms.Label();
            this.panel81 = new System.Windows.Forms.Panel();
            this.lblFemaleStageDataStageTab = new System.Windows.Forms.Label();
            this.panel76 = new System.Windows.Forms.Panel();
            this.fgFemaleABStagesModel = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel77 = new System.Windows.Forms.Panel();
            this.btnModelFemaleStagesSave = new System.Windows.Forms.Button();
            this.btnModelFemaleStagesImport = new System.Windows.Forms.Button();
            this.btnModelFemaleStagesReset = new System.Windows.Forms.Button();
            this.btnModelFemaleStagesSmooth = new System.Windows.Forms.Button();
            this.btnModelFemaleStagesExport = new System.Windows.Forms.Button();
            this.lblFemaleStagesStatsModel = new System.Windows.Forms.Label();
            this.panel78 = new System.Windows.Forms.Panel();
            this.lblFemaleModelDataStageTab = new System.Windows.Forms.Label();
            this.tbpGenericStagesMale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.fgMaleFecundityMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblMaleGenericStagesFecundityMatrix = new System.Windows.Forms.Label();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.fgMaleFertilityMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblMaleGenericStagesFertilityMatrix = new System.Windows.Forms.Label();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.fgMaleTransitionMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblMaleGenericStagesTransitionMatrix = new System.Windows.Forms.Label();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.btnMaleStagesProjMatrixExport = new System.Windows.Forms.Button();
            this.lblMaleGenericStagesStats = new System.Windows.Forms.Label();
            this.lblMaleGenericStagesNote = new System.Windows.Forms.Label();
            this.fgMaleProjectionMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblMaleGenericStagesProjectionMatrix = new System.Windows.Forms.Label();
            this.tbpGenericStagesFemale = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.lblFemaleGenericStagesTransitionMatrix = new System.Windows.Forms.Label();
            this.fgFemaleTransitionMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.btnFemaleStagesProjMatrixExport = new System.Windows.Forms.Button();
            this.lblFemaleGenericStagesStats = new System.Windows.Forms.Label();
            this.fgFemaleProjectionMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblFemaleGenericStagesNote = new System.Windows.Forms.Label();
            this.lblFemaleGenericStagesProjectionMatrix = new System.Windows.Forms.Label();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.fgFemaleFecundityMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblFemaleGenericStagesFecundityMatrix = new System.Windows.Forms.Label();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.fgFemaleFertilityMatrix = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lblFemaleGenericStagesFertilityMatrix = new System.Windows.Forms.Label();
            this.tbpIndividualData = new System.Windows.Forms.TabPage();
            this.panel66 = new System.Windows.Forms.Panel();
            this.lblIndividualData = new System.Windows.Forms.Label();
            this.rbIndividualDataMoveData = new System.Windows.Forms.RadioButton();
            this.rbIndividualDataLiving = new System.Windows.Forms.RadioButton();
            this.btnIndividualDataExport = new System.Windows.Forms.Button();
            this.panel65 = new System.Windows.Forms.Panel();
            this.fgIndividualData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.pnlBottom.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tbpSettings.SuspendLayout();
            this.gbSettingsMaxLambda.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tbpGraphs.SuspendLayout();
            this.tabGraphs.SuspendLayout();
            this.tbpGraphStandard.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartVx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartModelQx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartModelLx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartModelMx)).BeginInit();
            this.tbpGraphCustom.SuspendLayout();
            this.panel50.SuspendLayout();
            this.panel49.SuspendLayout();
            this.panel46.SuspendLayout();
            this.panel43.SuspendLayout();
            this.panel45.SuspendLayout();
            this.panel44.SuspendLayout();
            this.panel57.SuspendLayout();
            this.panel55.SuspendLayout();
            this.gbGraphSelectType.SuspendLayout();
            this.panel51.SuspendLayout();
            this.panel54.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartGraphs)).BeginInit();
            this.panel53.SuspendLayout();
            this.gbGraphGraphType.SuspendLayout();
            this.tbpAvailability.SuspendLayout();
            this.panel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgAvailableRemoved)).BeginInit();
            this.panel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgAvailableProportion)).BeginInit();
            this.panel19.SuspendLayout();
            this.panel16.SuspendLayout();
            this.panel34.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAvailable)).BeginInit();
            this.groupBox15.SuspendLayout();
            this.panel14.SuspendLayout();
            this.tbpAddRemove.SuspendLayout();
            this.panel36.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAddRemoveN)).BeginInit();
            this.panel35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartAddRemovePopSize)).BeginInit();
            this.panel33.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgAddRemoveOverall)).BeginInit();
            this.panel38.SuspendLayout();
            this.panel37.SuspendLayout();
            this.panel29.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgAddRemovePlans)).BeginInit();
            this.tbpReproPlan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartRepro)).BeginInit();
            this.panel67.SuspendLayout();
            this.panel69.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartReproPlanMx)).BeginInit();
            this.panel23.SuspendLayout();
            this.gbReproPlanStatusQuo.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.gbReproPlanCalBirths.SuspendLayout();
            this.gbReproPlanningManual.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgReproPlanBirths)).BeginInit();
            this.tbpTotalProject.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.panel20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartTotalProject)).BeginInit();
            this.panel21.SuspendLayout();
            this.panel22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgTotalProject)).BeginInit();
            this.panel30.SuspendLayout();
            this.panel32.SuspendLayout();
            this.tbpSeason.SuspendLayout();
            this.tableSeasonality.SuspendLayout();
            this.panel48.SuspendLayout();
            this.panel56.SuspendLayout();
            this.panel58.SuspendLayout();
            this.panel59.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSeasonA)).BeginInit();
            this.panel62.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSeasonA)).BeginInit();
            this.panel60.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSeasonB)).BeginInit();
            this.panel63.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSeasonB)).BeginInit();
            this.panel61.SuspendLayout();
            this.panel64.SuspendLayout();
            this.tbpCensus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgCensus)).BeginInit();
            this.panel41.SuspendLayout();
            this.panel39.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartCensus)).BeginInit();
            this.panel40.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tbpAgeDist.SuspendLayout();
            this.tableLayoutAgeDist.SuspendLayout();
            this.panel24.SuspendLayout();
            this.panel25.SuspendLayout();
            this.pnlAgeDistLegend.SuspendLayout();
            this.panel26.SuspendLayout();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgAgeDist)).BeginInit();
            this.panel27.SuspendLayout();
            this.tbpLTFemale.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgLTFemaleActual)).BeginInit();
            this.panel9.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgLTFemaleModel)).BeginInit();
            this.panel12.SuspendLayout();
            this.panel13.SuspendLayout();
            this.tbpLTMale.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgLTMaleActual)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgLTMaleModel)).BeginInit();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.tbpOverview.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.pnlOverviewCensus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartOverviewCensus)).BeginInit();
            this.pnlOverviewProjections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartOverviewProjections)).BeginInit();
            this.pnlOverviewMx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartOverviewOffspring)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOverviewDeaths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartOverviewMx)).BeginInit();
            this.panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgOverview)).BeginInit();
            this.panel31.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tbpAgeBasedStagesMale.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel73.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleABStages)).BeginInit();
            this.panel74.SuspendLayout();
            this.panel75.SuspendLayout();
            this.panel70.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleABStagesModel)).BeginInit();
            this.panel71.SuspendLayout();
            this.panel72.SuspendLayout();
            this.tbpAgeBasedStagesFemale.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.panel79.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleABStages)).BeginInit();
            this.panel80.SuspendLayout();
            this.panel81.SuspendLayout();
            this.panel76.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleABStagesModel)).BeginInit();
            this.panel77.SuspendLayout();
            this.panel78.SuspendLayout();
            this.tbpGenericStagesMale.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleFecundityMatrix)).BeginInit();
            this.tableLayoutPanel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleFertilityMatrix)).BeginInit();
            this.tableLayoutPanel17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleTransitionMatrix)).BeginInit();
            this.tableLayoutPanel18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMaleProjectionMatrix)).BeginInit();
            this.tbpGenericStagesFemale.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleTransitionMatrix)).BeginInit();
            this.tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleProjectionMatrix)).BeginInit();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleFecundityMatrix)).BeginInit();
            this.tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFemaleFertilityMatrix)).BeginInit();
            this.tbpIndividualData.SuspendLayout();
            this.panel66.SuspendLayout();
            this.panel65.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgIndividualData)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.groupBox14);
            this.pnlBottom.Controls.Add(this.groupBox2);
            this.pnlBottom.Controls.Add(this.groupBox1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 550);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1113, 65);
            this.pnlBottom.TabIndex = 0;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.lblStochasticRunsStatus);
            this.groupBox14.Controls.Add(this.label52);
            this.groupBox14.Location = new System.Drawing.Point(916, 2);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(184, 57);
            this.groupBox14.TabIndex = 8;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Stochastic Runs:";
            this.groupBox14.Enter += new System.EventHandler(this.group_Click);
            // 
            // lblStochasticRunsStatus
            // 
            this.lblStochasticRunsStatus.AutoSize = true;
            this.lblStochasticRunsStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStochasticRunsStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblStochasticRunsStatus.Location = new System.Drawing.Point(6, 24);
            this.lblStochasticRunsStatus.Name = "lblStochasticRunsStatus";
            this.lblStochasticRunsStatus.Size = new System.Drawing.Size(70, 13);
            this.lblStochasticRunsStatus.TabIndex = 3;
            this.lblStochasticRunsStatus.Text = "Up-to-date";
            this.lblStochasticRunsStatus.Click += new System.EventHandler(this.lblStochasticRunsStatus_Click);
            // 
            // label52
            // 
            this.label52.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(2, 16);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(0, 0);
            this.label52.TabIndex = 2;
            this.label52.Text = "Dynamic Population GD = ;";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblOverallStats);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Location = new System.Drawing.Point(548, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(362, 57);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Overall Statistics";
            this.groupBox2.Enter += new System.EventHandler(this.group_Click);
            // 
            // lblOverallStats
            // 
            this.lblOverallStats.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverallStats.Location = new System.Drawing.Point(6, 16);
            this.lblOverallStats.Name = "lblOverallStats";
            this.lblOverallStats.Size = new System.Drawing.Size(350, 37);
            this.lblOverallStats.TabIndex = 5;
            this.lblOverallStats.Text = "r = ; lambda = etc.";
            this.lblOverallStats.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(2, 16);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(0, 0);
            this.label13.TabIndex = 2;
            this.label13.Text = "Dynamic Population GD = ;";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxDemogSettings);
            this.groupBox1.Controls.Add(this.lblAssumptions);
            this.groupBox1.Location = new System.Drawing.Point(8, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 57);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            this.groupBox1.Enter += new System.EventHandler(this.group_Click);
            // 
            // textBoxDemogSettings
            // 
            this.textBoxDemogSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxDemogSettings.Location = new System.Drawing.Point(3, 17);
            this.textBoxDemogSettings.MaximumSize = new System.Drawing.Size(530, 32);
            this.textBoxDemogSettings.Multiline = true;
            this.textBoxDemogSettings.Name = "textBoxDemogSettings";
            this.textBoxDemogSettings.ReadOnly = true;
            this.textBoxDemogSettings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDemogSettings.Size = new System.Drawing.Size(530, 32);
            this.textBoxDemogSettings.TabIndex = 3;
            this.textBoxDemogSettings.TabStop = false;
            this.textBoxDemogSettings.Text = this.lblAssumptions.Text;
            this.textBoxDemogSettings.Click += new System.EventHandler(this.txt_Click);
            // 
            // lblAssumptions
            // 
            this.lblAssumptions.AutoEllipsis = true;
            this.lblAssumptions.AutoSize = true;
            this.lblAssumptions.Location = new System.Drawing.Point(6, 18);
            this.lblAssumptions.Name = "lblAssumptions";
            this.lblAssumptions.Size = new System.Drawing.Size(35, 13);
            this.lblAssumptions.TabIndex = 0;
            this.lblAssumptions.Text = "label3";
            this.lblAssumptions.Visible = false;
            // 
            // cbReproPlanningApplyToProjections
            // 
            this.cbReproPlanningApplyToProjections.AutoSize = true;
            this.cbReproPlanningApplyToProjections.Location = new System.Drawing.Point(455, 340);
            this.cbReproPlanningApplyToProjections.Name = "cbReproPlanningApplyToProjections";
            this.cbReproPlanningApplyToProjections.Size = new System.Drawing.Size(152, 17);
            this.cbReproPlanningApplyToProjections.TabIndex = 93;
            this.cbReproPlanningApplyToProjections.Text = "Apply births to projections";
            this.cbReproPlanningApplyToProjections.UseVisualStyleBackColor = true;
            this.cbReproPlanningApplyToProjections.CheckedChanged += new System.EventHandler(this.cbReproPlanningApplyToProjections_CheckedChanged);
            this.cbReproPlanningApplyToProjections.Click += new System.EventHandler(this.chk_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(942, 15);
            this.panel1.TabIndex = 1;
            // 
            // tbpSettings
            // 
            this.tbpSettings.Controls.Add(this.lblStageSetting);
            this.tbpSettings.Controls.Add(this.txtMaxN);
            this.tbpSettings.Controls.Add(this.lblMaxN);
            this.tbpSettings.Controls.Add(this.btnDemogSettingsToNotes);
            this.tbpSettings.Controls.Add(this.gbSettingsMaxLambda);
            this.tbpSettings.Controls.Add(this.cbSettingsDetailedOutput);
            this.tbpSettings.Controls.Add(this.label35);
            this.tbpSettings.Controls.Add(this.txtEarlyMortality);
            this.tbpSettings.Controls.Add(this.txtAgeClassDuration);
            this.tbpSettings.Controls.Add(this.txtProbUnknownSexMale);
            this.tbpSettings.Controls.Add(this.txtPadN);
            this.tbpSettings.Controls.Add(this.txtProjectionProbBirthsMale);
            this.tbpSettings.Controls.Add(this.txtYearsProject);
            this.tbpSettings.Controls.Add(this.txtNIterations);
            this.tbpSettings.Controls.Add(this.label34);
            this.tbpSettings.Controls.Add(this.cboAgeClassUnit);
            this.tbpSettings.Controls.Add(this.label49);
            this.tbpSettings.Controls.Add(this.label43);
            this.tbpSettings.Controls.Add(this.label46);
            this.tbpSettings.Controls.Add(this.cboMultipleParents);
            this.tbpSettings.Controls.Add(this.label45);
            this.tbpSettings.Controls.Add(this.groupBox11);
            this.tbpSettings.Controls.Add(this.groupBox10);
            this.tbpSettings.Controls.Add(this.groupBox9);
            this.tbpSettings.Controls.Add(this.label37);
            this.tbpSettings.Controls.Add(this.label36);
            this.tbpSettings.Controls.Add(this.lblProjectUnites);
            this.tbpSettings.Controls.Add(this.groupBox3);
            this.tbpSettings.Controls.Add(this.btnSettingsGetDefaults);
            this.tbpSettings.Controls.Add(this.btnSettingsOK);
            this.tbpSettings.Controls.Add(this.groupBox12);
            this.tbpSettings.Controls.Add(this.label47);
            this.tbpSettings.Controls.Add(this.label48);
            this.tbpSettings.Controls.Add(this.label40);
            this.tbpSettings.Controls.Add(this.cboAgeReportUnit);
            this.tbpSettings.Controls.Add(this.label39);
            this.tbpSettings.Controls.Add(this.label38);
            this.tbpSettings.Location = new System.Drawing.Point(4, 22);
            this.tbpSettings.Name = "tbpSettings";
            this.tbpSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tbpSettings.Size = new System.Drawing.Size(1105, 524);
            this.tbpSettings.TabIndex = 9;
            this.tbpSettings.Text = "Settings";
            this.tbpSettings.UseVisualStyleBackColor = true;
            // 
            // lblStageSetting
            // 
            this.lblStageSetting.AutoSize = true;
            this.lblStageSetting.Location = new System.Drawing.Point(68, 16);
            this.lblStageSetting.Name = "lblStageSetting";
            this.lblStageSetting.Size = new System.Drawing.Size(75, 13);
            this.lblStageSetting.TabIndex = 104;
            this.lblStageSetting.Text = "<stage label>";
            // 
            // txtMaxN
            // 
            this.txtMaxN.Location = new System.Drawing.Point(907, 73);
            this.txtMaxN.Name = "txtMaxN";
            this.txtMaxN.Size = new System.Drawing.Size(81, 21);
            this.txtMaxN.TabIndex = 103;
            this.txtMaxN.Click += new System.EventHandler(this.txt_Click);
            // 
            // lblMaxN
            // 
            this.lblMaxN.AutoSize = true;
            this.lblMaxN.Location = new System.Drawing.Point(823, 76);
            this.lblMaxN.Name = "lblMaxN";
            this.lblMaxN.Size = new System.Drawing.Size(61, 13);
            this.lblMaxN.TabIndex = 102;
            this.lblMaxN.Text = "Maximum N";
            this.lblMaxN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnDemogSettingsToNotes
            // 
            this.btnDemogSettingsToNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDemogSettingsToNotes.AutoSize = true;
            this.btnDemogSettingsToNotes.Location = new System.Drawing.Point(692, 469);
            this.btnDemogSettingsToNotes.Name = "btnDemogSettingsToNotes";
            this.btnDemogSettingsToNotes.Size = new System.Drawing.Size(156, 30);
            this.btnDemogSettingsToNotes.TabIndex = 101;
            this.btnDemogSettingsToNotes.Text = "Send to Project Notes";
            this.btnDemogSettingsToNotes.UseVisualStyleBackColor = true;
            this.btnDemogSettingsToNotes.Click += new System.EventHandler(this.btnDemogSettingsToNotes_Click);
            // 
            // gbSettingsMaxLambda
            // 
            this.gbSettingsMaxLambda.Controls.Add(this.lblSettingsMaxLamTimeSteps);
            this.gbSettingsMaxLambda.Controls.Add(this.txtSettingsMaxLamSequence);
            this.gbSettingsMaxLambda.Controls.Add(this.txtSettingsMaxLamMinN);
            this.gbSettingsMaxLambda.Controls.Add(this.txtSettingsMaxLamYearStart);
            this.gbSettingsMaxLambda.Controls.Add(this.lblSettingsMaxLamMinN);
            this.gbSettingsMaxLambda.Controls.Add(this.lblSettingsMaxLamConsecutive);
            this.gbSettingsMaxLambda.Controls.Add(this.lblSettingsMaxLambdaYearStart);
            this.gbSettingsMaxLambda.Location = new System.Drawing.Point(577, 327);
            this.gbSettingsMaxLambda.Name = "gbSettingsMaxLambda";
            this.gbSettingsMaxLambda.Size = new System.Drawing.Size(509, 88);
            this.gbSettingsMaxLambda.TabIndex = 100;
            this.gbSettingsMaxLambda.TabStop = false;
            this.gbSettingsMaxLambda.Text = "Criteria for Max Sustained Lambda";
            this.gbSettingsMaxLambda.Enter += new System.EventHandler(this.group_Click);
            // 
            // lblSettingsMaxLamTimeSteps
            // 
            this.lblSettingsMaxLamTimeSteps.AutoSize = true;
            this.lblSettingsMaxLamTimeSteps.Location = new System.Drawing.Point(172, 54);
            this.lblSettingsMaxLamTimeSteps.Name = "lblSettingsMaxLamTimeSteps";
            this.lblSettingsMaxLamTimeSteps.Size = new System.Drawing.Size(56, 13);
            this.lblSettingsMaxLamTimeSteps.TabIndex = 5;
            this.lblSettingsMaxLamTimeSteps.Text = "time steps";
            this.lblSettingsMaxLamTimeSteps.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtSettingsMaxLamSequence
            // 
            this.txtSettingsMaxLamSequence.Location = new System.Drawing.Point(104, 51);
            this.txtSettingsMaxLamSequence.Name = "txtSettingsMaxLamSequence";
            this.txtSettingsMaxLamSequence.Size = new System.Drawing.Size(62, 21);
            this.txtSettingsMaxLamSequence.TabIndex = 4;
            this.txtSettingsMaxLamSequence.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsMaxLamSequence.Validating += new System.ComponentModel.CancelEventHandler(this.txtAgeClassDuration_Validating_1);
            // 
            // txtSettingsMaxLamMinN
            // 
            this.txtSettingsMaxLamMinN.Location = new System.Drawing.Point(372, 22);
            this.txtSettingsMaxLamMinN.Name = "txtSettingsMaxLamMinN";
            this.txtSettingsMaxLamMinN.Size = new System.Drawing.Size(62, 21);
            this.txtSettingsMaxLamMinN.TabIndex = 4;
            this.txtSettingsMaxLamMinN.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsMaxLamMinN.Validating += new System.ComponentModel.CancelEventHandler(this.txtAgeClassDuration_Validating_1);
            // 
            // txtSettingsMaxLamYearStart
            // 
            this.txtSettingsMaxLamYearStart.Location = new System.Drawing.Point(194, 23);
            this.txtSettingsMaxLamYearStart.Name = "txtSettingsMaxLamYearStart";
            this.txtSettingsMaxLamYearStart.Size = new System.Drawing.Size(62, 21);
            this.txtSettingsMaxLamYearStart.TabIndex = 3;
            this.txtSettingsMaxLamYearStart.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsMaxLamYearStart.Validating += new System.ComponentModel.CancelEventHandler(this.txtAgeClassDuration_Validating_1);
            // 
            // lblSettingsMaxLamMinN
            // 
            this.lblSettingsMaxLamMinN.AutoSize = true;
            this.lblSettingsMaxLamMinN.Location = new System.Drawing.Point(276, 26);
            this.lblSettingsMaxLamMinN.Name = "lblSettingsMaxLamMinN";
            this.lblSettingsMaxLamMinN.Size = new System.Drawing.Size(74, 13);
            this.lblSettingsMaxLamMinN.TabIndex = 2;
            this.lblSettingsMaxLamMinN.Text = "Exclude if N <";
            this.lblSettingsMaxLamMinN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblSettingsMaxLamConsecutive
            // 
            this.lblSettingsMaxLamConsecutive.AutoSize = true;
            this.lblSettingsMaxLamConsecutive.Location = new System.Drawing.Point(13, 54);
            this.lblSettingsMaxLamConsecutive.Name = "lblSettingsMaxLamConsecutive";
            this.lblSettingsMaxLamConsecutive.Size = new System.Drawing.Size(67, 13);
            this.lblSettingsMaxLamConsecutive.TabIndex = 1;
            this.lblSettingsMaxLamConsecutive.Text = "Sequence of";
            this.lblSettingsMaxLamConsecutive.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblSettingsMaxLambdaYearStart
            // 
            this.lblSettingsMaxLambdaYearStart.AutoSize = true;
            this.lblSettingsMaxLambdaYearStart.Location = new System.Drawing.Point(13, 28);
            this.lblSettingsMaxLambdaYearStart.Name = "lblSettingsMaxLambdaYearStart";
            this.lblSettingsMaxLambdaYearStart.Size = new System.Drawing.Size(136, 13);
            this.lblSettingsMaxLambdaYearStart.TabIndex = 0;
            this.lblSettingsMaxLambdaYearStart.Text = "Start lambda check at year";
            this.lblSettingsMaxLambdaYearStart.Click += new System.EventHandler(this.lbl_Click);
            // 
            // cbSettingsDetailedOutput
            // 
            this.cbSettingsDetailedOutput.AutoSize = true;
            this.cbSettingsDetailedOutput.Location = new System.Drawing.Point(429, 444);
            this.cbSettingsDetailedOutput.Name = "cbSettingsDetailedOutput";
            this.cbSettingsDetailedOutput.Size = new System.Drawing.Size(174, 17);
            this.cbSettingsDetailedOutput.TabIndex = 99;
            this.cbSettingsDetailedOutput.Text = "Generate Detailed Output Files";
            this.cbSettingsDetailedOutput.UseVisualStyleBackColor = true;
            this.cbSettingsDetailedOutput.CheckedChanged += new System.EventHandler(this.cbSettingsDetailedOutput_CheckedChanged);
            this.cbSettingsDetailedOutput.Click += new System.EventHandler(this.chk_Click);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(290, 143);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(30, 13);
            this.label35.TabIndex = 98;
            this.label35.Text = "days";
            this.label35.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtEarlyMortality
            // 
            this.txtEarlyMortality.Location = new System.Drawing.Point(238, 141);
            this.txtEarlyMortality.Name = "txtEarlyMortality";
            this.txtEarlyMortality.Size = new System.Drawing.Size(29, 21);
            this.txtEarlyMortality.TabIndex = 97;
            this.txtEarlyMortality.Text = "30";
            this.txtEarlyMortality.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtEarlyMortality.Click += new System.EventHandler(this.txt_Click);
            this.txtEarlyMortality.Validating += new System.ComponentModel.CancelEventHandler(this.txtPadN_Validating);
            // 
            // txtAgeClassDuration
            // 
            this.txtAgeClassDuration.Location = new System.Drawing.Point(300, 106);
            this.txtAgeClassDuration.Name = "txtAgeClassDuration";
            this.txtAgeClassDuration.Size = new System.Drawing.Size(29, 21);
            this.txtAgeClassDuration.TabIndex = 93;
            this.txtAgeClassDuration.Click += new System.EventHandler(this.txt_Click);
            this.txtAgeClassDuration.Validating += new System.ComponentModel.CancelEventHandler(this.txtAgeClassDuration_Validating_1);
            // 
            // txtProbUnknownSexMale
            // 
            this.txtProbUnknownSexMale.Location = new System.Drawing.Point(364, 377);
            this.txtProbUnknownSexMale.Name = "txtProbUnknownSexMale";
            this.txtProbUnknownSexMale.Size = new System.Drawing.Size(57, 21);
            this.txtProbUnknownSexMale.TabIndex = 89;
            this.txtProbUnknownSexMale.Click += new System.EventHandler(this.txt_Click);
            this.txtProbUnknownSexMale.Validating += new System.ComponentModel.CancelEventHandler(this.txtProbUnknownSexMale_Validating);
            // 
            // txtPadN
            // 
            this.txtPadN.Location = new System.Drawing.Point(116, 245);
            this.txtPadN.Name = "txtPadN";
            this.txtPadN.Size = new System.Drawing.Size(29, 21);
            this.txtPadN.TabIndex = 81;
            this.txtPadN.TextChanged += new System.EventHandler(this.textPadN_TextChanged);
            this.txtPadN.Validating += new System.ComponentModel.CancelEventHandler(this.txtPadN_Validating);
            // 
            // txtProjectionProbBirthsMale
            // 
            this.txtProjectionProbBirthsMale.Location = new System.Drawing.Point(808, 294);
            this.txtProjectionProbBirthsMale.Name = "txtProjectionProbBirthsMale";
            this.txtProjectionProbBirthsMale.Size = new System.Drawing.Size(50, 21);
            this.txtProjectionProbBirthsMale.TabIndex = 64;
            this.txtProjectionProbBirthsMale.Click += new System.EventHandler(this.txt_Click);
            this.txtProjectionProbBirthsMale.Validating += new System.ComponentModel.CancelEventHandler(this.txtProjectionProbBirthsMale_Validating);
            // 
            // txtYearsProject
            // 
            this.txtYearsProject.Location = new System.Drawing.Point(654, 74);
            this.txtYearsProject.Name = "txtYearsProject";
            this.txtYearsProject.Size = new System.Drawing.Size(38, 21);
            this.txtYearsProject.TabIndex = 52;
            this.txtYearsProject.Text = "20";
            this.txtYearsProject.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtYearsProject.Click += new System.EventHandler(this.txt_Click);
            this.txtYearsProject.Validating += new System.ComponentModel.CancelEventHandler(this.txtYearsProject_Validating);
            // 
            // txtNIterations
            // 
            this.txtNIterations.Location = new System.Drawing.Point(810, 107);
            this.txtNIterations.Name = "txtNIterations";
            this.txtNIterations.Size = new System.Drawing.Size(56, 21);
            this.txtNIterations.TabIndex = 47;
            this.txtNIterations.Text = "1000";
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
            this.InitializeComponentPart7();
        }
    }
}
