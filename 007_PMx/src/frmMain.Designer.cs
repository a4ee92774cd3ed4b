using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using System.Drawing;
using System.Data;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid.Util;
using System.Net.Mail;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Security.Authentication;

using System.Linq.Expressions;
using CsvHelper.TypeConversion;
using MateRx;


namespace PMx
{
    public partial class frmMain : Form
    {

        #region Winforms Designer
#pragma warning disable 1591                  // suppressed warnings  
        /// <summary>
        /// Builds every control from the culture's resource file, so text and layout come from
        /// resources; layouts stay suspended and grids and charts stay in BeginInit until all
        /// properties and handlers are set, then resume.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblMainPopStats = new System.Windows.Forms.Label();
            this.btnExportNotes = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tbpReport = new System.Windows.Forms.TabPage();
            this.rtfReport = new System.Windows.Forms.RichTextBox();
            this.tabOverview = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.txtDataQualityUpper = new System.Windows.Forms.RichTextBox();
            this.chartDataQuality = new C1.Win.C1Chart.C1Chart();
            this.txtDataQuality = new System.Windows.Forms.Panel();
            this.txtDataQualityLower = new System.Windows.Forms.RichTextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnDQMoveDown = new System.Windows.Forms.Button();
            this.btnDQMoveUp = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.fgDataQuality = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnResetFactoryCriteria = new System.Windows.Forms.Button();
            this.btnViewRegionalComparisons = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.lblGenerationLength = new System.Windows.Forms.Label();
            this.btnExportDQ = new System.Windows.Forms.Button();
            this.btnEditDQ = new System.Windows.Forms.Button();
            this.btnAddRemoveDQ = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.rtbFilterInfo = new System.Windows.Forms.RichTextBox();
            this.tbpSelection = new System.Windows.Forms.TabPage();
            this.pnlSelectMain = new System.Windows.Forms.Panel();
            this.btnSelectionFullExport = new System.Windows.Forms.Button();
            this.groupDemogReplace = new System.Windows.Forms.GroupBox();
            this.radioSelection = new System.Windows.Forms.RadioButton();
            this.radioGManage = new System.Windows.Forms.RadioButton();
            this.radioDManage = new System.Windows.Forms.RadioButton();
            this.radioGHistory = new System.Windows.Forms.RadioButton();
            this.radioLT = new System.Windows.Forms.RadioButton();
            this.btnSelectionCancel = new System.Windows.Forms.Button();
            this.btnSelectionExclude = new System.Windows.Forms.Button();
            this.btnSelectionInclude = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblGSelected = new System.Windows.Forms.Label();
            this.btnSelection = new System.Windows.Forms.Button();
            this.lblLTSelected = new System.Windows.Forms.Label();
            this.lblDManaged = new System.Windows.Forms.Label();
            this.btnSelectionImport = new System.Windows.Forms.Button();
            this.btnSelectionFilteredExport = new System.Windows.Forms.Button();
            this.lblGManaged = new System.Windows.Forms.Label();
            this.fgSelection = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ctxSelection = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pIDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.birthDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deathDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aliveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlSelectionBottom = new System.Windows.Forms.Panel();
            this.btnSelectionFilter = new System.Windows.Forms.Button();
            this.lblSelectionFilter = new System.Windows.Forms.Label();
            this.btnRevert = new System.Windows.Forms.Button();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.tbpDemog = new System.Windows.Forms.TabPage();
            this.pnlDemog = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chartDemography = new C1.Win.C1Chart.C1Chart();
            this.panel1 = new System.Windows.Forms.Panel();
            this.fgDemogSummary = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.pnlDemogSummary = new System.Windows.Forms.Panel();
            this.btnDemogSendToReport = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnDoDemog = new System.Windows.Forms.Button();
            this.tbpGenetics = new System.Windows.Forms.TabPage();
            this.pnlGenBottom = new System.Windows.Forms.Panel();
            this.btnGeneticsSummarySend = new System.Windows.Forms.Button();
            this.chkAllowDead = new System.Windows.Forms.CheckBox();
            this.chkKinshipsShow = new System.Windows.Forms.CheckBox();
            this.btnAllGenetics = new System.Windows.Forms.Button();
            this.chkGHistory = new System.Windows.Forms.CheckBox();
            this.chkMateRx = new System.Windows.Forms.CheckBox();
            this.pnlGenetics = new System.Windows.Forms.Panel();
            this.btnShowGAssumptions = new System.Windows.Forms.Button();
            this.fgSummary = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtSettingsFixedKinshipWt = new System.Windows.Forms.TextBox();
            this.cboInheritance = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.lblFixedKinshipWt = new System.Windows.Forms.Label();
            this.txtSettingsKinshipWt = new System.Windows.Forms.TextBox();
            this.lblKinshipWt = new System.Windows.Forms.Label();
            this.chkSettingsWtGroups = new System.Windows.Forms.CheckBox();
            this.dtpSettingsAnalysisDate = new System.Windows.Forms.DateTimePicker();
            this.chkSettingsIncludeFounders = new System.Windows.Forms.CheckBox();
            this.txtSettingsGenedropIter = new System.Windows.Forms.TextBox();
            this.lblGA = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboSettingsGA = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkApplyDateToDemogAge = new System.Windows.Forms.CheckBox();
            this.label45 = new System.Windows.Forms.Label();
            this.dtpSettingsStartDate = new System.Windows.Forms.DateTimePicker();
            this.label24 = new System.Windows.Forms.Label();
            this.chartGenetics = new C1.Win.C1Chart.C1Chart();
            this.lblSummaryEmpty = new System.Windows.Forms.Label();
            this.tbpGoals = new System.Windows.Forms.TabPage();
            this.chartGoals = new C1.Win.C1Chart.C1Chart();
            this.pnlGoals = new System.Windows.Forms.Panel();
            this.chkSolveFor = new System.Windows.Forms.CheckBox();
            this.pnlGoalsResults = new System.Windows.Forms.Panel();
            this.lblGoalsResult = new System.Windows.Forms.Label();
            this.btnSendToProjectNotes = new System.Windows.Forms.Button();
            this.btnGoalsReset = new System.Windows.Forms.Button();
            this.cboSolveFor = new System.Windows.Forms.ComboBox();
            this.gbFounderVars = new System.Windows.Forms.GroupBox();
            this.txtFGEperFndr = new System.Windows.Forms.TextBox();
            this.lblFounderFGE = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.lblFoundersInterval = new System.Windows.Forms.Label();
            this.txtYearStop = new System.Windows.Forms.TextBox();
            this.lblFoundersStop = new System.Windows.Forms.Label();
            this.txtYearStart = new System.Windows.Forms.TextBox();
            this.lblFoundersStart = new System.Windows.Forms.Label();
            this.txtFndrsPerEvent = new System.Windows.Forms.TextBox();
            this.lblNFounders = new System.Windows.Forms.Label();
            this.gbGoal = new System.Windows.Forms.GroupBox();
            this.cboGoalType = new System.Windows.Forms.ComboBox();
            this.lbEnd2 = new System.Windows.Forms.Label();
            this.txtGoalYears = new System.Windows.Forms.TextBox();
            this.lbEnd1 = new System.Windows.Forms.Label();
            this.txtGoalGD = new System.Windows.Forms.TextBox();
            this.gbPopVars = new System.Windows.Forms.GroupBox();
            this.txtMinN = new System.Windows.Forms.TextBox();
            this.lblMinN = new System.Windows.Forms.Label();
            this.txtMaxN = new System.Windows.Forms.TextBox();
            this.lblMaxN = new System.Windows.Forms.Label();
            this.txtGD = new System.Windows.Forms.TextBox();
            this.lblGD = new System.Windows.Forms.Label();
            this.txtNeN = new System.Windows.Forms.TextBox();
            this.lblNeN = new System.Windows.Forms.Label();
            this.txtNe = new System.Windows.Forms.TextBox();
            this.lblNe = new System.Windows.Forms.Label();
            this.txtN = new System.Windows.Forms.TextBox();
            this.lblN = new System.Windows.Forms.Label();
            this.txtLambda = new System.Windows.Forms.TextBox();
            this.lblLambda = new System.Windows.Forms.Label();
            this.txtT = new System.Windows.Forms.TextBox();
            this.lblT = new System.Windows.Forms.Label();
            this.tbpRecs = new System.Windows.Forms.TabPage();
            this.fgRecs = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.ctxRecs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlRecsBottom = new System.Windows.Forms.Panel();
            this.btnRecImportList = new System.Windows.Forms.Button();
            this.btnClearRecs = new System.Windows.Forms.Button();
            this.btnRecsRemoveDeselected = new System.Windows.Forms.Button();
            this.btnRecsAddExcluded = new System.Windows.Forms.Button();
            this.btnRecsExportInst = new System.Windows.Forms.Button();
            this.btnResetRecs = new System.Windows.Forms.Button();
            this.btnRecSave = new System.Windows.Forms.Button();
            this.btnRecsExport = new System.Windows.Forms.Button();
            this.lblRecsFilter = new System.Windows.Forms.Label();
            this.btnRecsFilter = new System.Windows.Forms.Button();
            this.tbpGRB = new System.Windows.Forms.TabPage();
            this.gbSuffBankedSettings = new System.Windows.Forms.GroupBox();
            this.btnSuffBankedCalc = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.lblFieldDosesSample = new System.Windows.Forms.Label();
            this.txtSuffBanked = new System.Windows.Forms.TextBox();
            this.gbSelectedGRBSummary = new System.Windows.Forms.GroupBox();
            this.panelGRBSummaryStats = new System.Windows.Forms.Panel();
            this.dataGridViewDetailedStats = new System.Windows.Forms.DataGridView();
            this.panelGRBSummary = new System.Windows.Forms.Panel();
            this.dataGridGRBSummary = new System.Windows.Forms.DataGridView();
            this.gbYourGRBs = new System.Windows.Forms.GroupBox();
            this.labelUseGRB = new System.Windows.Forms.Label();
            this.btnApplyGRB = new System.Windows.Forms.Button();
            this.buttonDeleteGRB = new System.Windows.Forms.Button();
            this.textBoxSelectGRB = new System.Windows.Forms.TextBox();
            this.checkedLByourGRBs = new System.Windows.Forms.CheckedListBox();
            this.btnGRBfromFile = new System.Windows.Forms.Button();
            this.pnlGRBSupplement = new System.Windows.Forms.Panel();
            this.btnGRBfromTable = new System.Windows.Forms.Button();
            this.lblSupplementGRB = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveProjectAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveProjectCore = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveProjectCoreAs = new System.Windows.Forms.ToolStripMenuItem();
            this.savePMxSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToVortexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.LanguageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whereDoIGoToGetHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpManual = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpGlossary = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.userRegistrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.supportConservationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuChgLblFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuChgTblFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuGRBtab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuCustmPMx = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuEnblFxns = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuShowDisblFxns = new System.Windows.Forms.ToolStripMenuItem();
            this.goLiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileGRB = new System.Windows.Forms.OpenFileDialog();
            this.pnlBottom.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tbpReport.SuspendLayout();
            this.tabOverview.SuspendLayout();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartDataQuality)).BeginInit();
            this.txtDataQuality.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgDataQuality)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel10.SuspendLayout();
            this.tbpSelection.SuspendLayout();
            this.pnlSelectMain.SuspendLayout();
            this.groupDemogReplace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSelection)).BeginInit();
            this.ctxSelection.SuspendLayout();
            this.pnlSelectionBottom.SuspendLayout();
            this.tbpDemog.SuspendLayout();
            this.pnlDemog.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartDemography)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgDemogSummary)).BeginInit();
            this.pnlDemogSummary.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tbpGenetics.SuspendLayout();
            this.pnlGenBottom.SuspendLayout();
            this.pnlGenetics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSummary)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartGenetics)).BeginInit();
            this.tbpGoals.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartGoals)).BeginInit();
            this.pnlGoals.SuspendLayout();
            this.pnlGoalsResults.SuspendLayout();
            this.gbFounderVars.SuspendLayout();
            this.gbGoal.SuspendLayout();
            this.gbPopVars.SuspendLayout();
            this.tbpRecs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgRecs)).BeginInit();
            this.ctxRecs.SuspendLayout();
            this.pnlRecsBottom.SuspendLayout();
            this.tbpGRB.SuspendLayout();
            this.gbSuffBankedSettings.SuspendLayout();
            this.gbSelectedGRBSummary.SuspendLayout();
            this.panelGRBSummaryStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetailedStats)).BeginInit();
            this.panelGRBSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridGRBSummary)).BeginInit();
            this.gbYourGRBs.SuspendLayout();
            this.pnlGRBSupplement.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            resources.ApplyResources(this.pnlTop, "pnlTop");
            this.pnlTop.Name = "pnlTop";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblMainPopStats);
            resources.ApplyResources(this.pnlBottom, "pnlBottom");
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Click += new System.EventHandler(this.pnl_Click);
            // 
            // lblMainPopStats
            // 
            resources.ApplyResources(this.lblMainPopStats, "lblMainPopStats");
            this.lblMainPopStats.Name = "lblMainPopStats";
            // 
            // btnExportNotes
            // 
            resources.ApplyResources(this.btnExportNotes, "btnExportNotes");
            this.btnExportNotes.Name = "btnExportNotes";
            this.btnExportNotes.TabStop = false;
            this.btnExportNotes.UseVisualStyleBackColor = true;
            this.btnExportNotes.Click += new System.EventHandler(this.btnExportNotes_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tbpReport);
            this.tabMain.Controls.Add(this.tabOverview);
            this.tabMain.Controls.Add(this.tbpSelection);
            this.tabMain.Controls.Add(this.tbpDemog);
            this.tabMain.Controls.Add(this.tbpGenetics);
            this.tabMain.Controls.Add(this.tbpGoals);
            this.tabMain.Controls.Add(this.tbpRecs);
            this.tabMain.Controls.Add(this.tbpGRB);
            resources.ApplyResources(this.tabMain, "tabMain");
            this.tabMain.HotTrack = true;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            this.tabMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Selecting);
            this.tabMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabMain_Selected);
            this.tabMain.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Deselecting);
            this.tabMain.DoubleClick += new System.EventHandler(this.tab_Click);
            // 
            // tbpReport
            // 
            this.tbpReport.Controls.Add(this.btnExportNotes);
            this.tbpReport.Controls.Add(this.rtfReport);
            resources.ApplyResources(this.tbpReport, "tbpReport");
            this.tbpReport.Name = "tbpReport";
            this.tbpReport.UseVisualStyleBackColor = true;
            // 
            // rtfReport
            // 
            resources.ApplyResources(this.rtfReport, "rtfReport");
            this.rtfReport.Name = "rtfReport";
            this.rtfReport.TabStop = false;
            this.rtfReport.Click += new System.EventHandler(this.rtf_Click);
            // 
            // tabOverview
            // 
            this.tabOverview.Controls.Add(this.panel9);
            this.tabOverview.Controls.Add(this.txtDataQuality);
            this.tabOverview.Controls.Add(this.panel7);
            this.tabOverview.Controls.Add(this.panel6);
            this.tabOverview.Controls.Add(this.panel5);
            resources.ApplyResources(this.tabOverview, "tabOverview");
            this.tabOverview.Name = "tabOverview";
            this.tabOverview.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.txtDataQualityUpper);
            this.panel9.Controls.Add(this.chartDataQuality);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            this.panel9.Click += new System.EventHandler(this.pnl_Click);
            // 
            // txtDataQualityUpper
            // 
            resources.ApplyResources(this.txtDataQualityUpper, "txtDataQualityUpper");
            this.txtDataQualityUpper.Name = "txtDataQualityUpper";
            this.txtDataQualityUpper.Click += new System.EventHandler(this.rtf_Click);
            // 
            // chartDataQuality
            // 
            this.chartDataQuality.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chartDataQuality, "chartDataQuality");
            this.chartDataQuality.Name = "chartDataQuality";
            this.chartDataQuality.PropBag = resources.GetString("chartDataQuality.PropBag");
            this.chartDataQuality.Click += new System.EventHandler(this.chart_Click);
            // 
            // txtDataQuality
            // 
            this.txtDataQuality.Controls.Add(this.txtDataQualityLower);
            resources.ApplyResources(this.txtDataQuality, "txtDataQuality");
            this.txtDataQuality.Name = "txtDataQuality";
            // 
            // txtDataQualityLower
            // 
            resources.ApplyResources(this.txtDataQualityLower, "txtDataQualityLower");
            this.txtDataQualityLower.Name = "txtDataQualityLower";
            this.txtDataQualityLower.Click += new System.EventHandler(this.rtf_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.btnDQMoveDown);
            this.panel7.Controls.Add(this.btnDQMoveUp);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            this.panel7.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnDQMoveDown
            // 
            resources.ApplyResources(this.btnDQMoveDown, "btnDQMoveDown");
            this.btnDQMoveDown.Name = "btnDQMoveDown";
            this.btnDQMoveDown.UseVisualStyleBackColor = true;
            this.btnDQMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnDQMoveUp
            // 
            resources.ApplyResources(this.btnDQMoveUp, "btnDQMoveUp");
            this.btnDQMoveUp.Name = "btnDQMoveUp";
            this.btnDQMoveUp.UseVisualStyleBackColor = true;
            this.btnDQMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.fgDataQuality);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // fgDataQuality
            // 
            this.fgDataQuality.AllowEditing = false;
            this.fgDataQuality.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.fgDataQuality, "fgDataQuality");
            this.fgDataQuality.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgDataQuality.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgDataQuality.ColumnPickerInfo.ShowToolButton = false;
            this.fgDataQuality.ExtendLastCol = true;
            this.fgDataQuality.Name = "fgDataQuality";
            this.fgDataQuality.Rows.DefaultSize = 20;
            this.fgDataQuality.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgDataQuality.StyleInfo = resources.GetString("fgDataQuality.StyleInfo");
            this.fgDataQuality.UseCompatibleTextRendering = false;
            this.fgDataQuality.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.fgDataQuality_AfterSelChange_1);
            this.fgDataQuality.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnResetFactoryCriteria);
            this.panel5.Controls.Add(this.btnViewRegionalComparisons);
            this.panel5.Controls.Add(this.btnExport);
            this.panel5.Controls.Add(this.btnImport);
            this.panel5.Controls.Add(this.lblGenerationLength);
            this.panel5.Controls.Add(this.btnExportDQ);
            this.panel5.Controls.Add(this.btnEditDQ);
            this.panel5.Controls.Add(this.btnAddRemoveDQ);
            this.panel5.Controls.Add(this.panel10);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            this.panel5.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnResetFactoryCriteria
            // 
            resources.ApplyResources(this.btnResetFactoryCriteria, "btnResetFactoryCriteria");
            this.btnResetFactoryCriteria.Name = "btnResetFactoryCriteria";
            this.btnResetFactoryCriteria.UseVisualStyleBackColor = true;
            this.btnResetFactoryCriteria.Click += new System.EventHandler(this.btnResetFactoryCriteria_Click);
            // 
            // btnViewRegionalComparisons
            // 
            resources.ApplyResources(this.btnViewRegionalComparisons, "btnViewRegionalComparisons");
            this.btnViewRegionalComparisons.Name = "btnViewRegionalComparisons";
            this.btnViewRegionalComparisons.UseVisualStyleBackColor = true;
            this.btnViewRegionalComparisons.Click += new System.EventHandler(this.btnViewRegionalComparisons_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblGenerationLength
            // 
            resources.ApplyResources(this.lblGenerationLength, "lblGenerationLength");
            this.lblGenerationLength.Name = "lblGenerationLength";
            this.lblGenerationLength.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnExportDQ
            // 
            resources.ApplyResources(this.btnExportDQ, "btnExportDQ");
            this.btnExportDQ.Name = "btnExportDQ";
            this.btnExportDQ.UseVisualStyleBackColor = true;
            this.btnExportDQ.Click += new System.EventHandler(this.btnExportDQ_Click_1);
            // 
            // btnEditDQ
            // 
            resources.ApplyResources(this.btnEditDQ, "btnEditDQ");
            this.btnEditDQ.Name = "btnEditDQ";
            this.btnEditDQ.UseVisualStyleBackColor = true;
            this.btnEditDQ.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAddRemoveDQ
            // 
            resources.ApplyResources(this.btnAddRemoveDQ, "btnAddRemoveDQ");
            this.btnAddRemoveDQ.Name = "btnAddRemoveDQ";
            this.btnAddRemoveDQ.UseVisualStyleBackColor = true;
            this.btnAddRemoveDQ.Click += new System.EventHandler(this.btnAddRemove_Click);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.rtbFilterInfo);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // rtbFilterInfo
            // 
            resources.ApplyResources(this.rtbFilterInfo, "rtbFilterInfo");
            this.rtbFilterInfo.Name = "rtbFilterInfo";
            this.rtbFilterInfo.Click += new System.EventHandler(this.rtf_Click);
            // 
            // tbpSelection
            // 
            this.tbpSelection.Controls.Add(this.pnlSelectMain);
            this.tbpSelection.Controls.Add(this.pnlSelectionBottom);
            resources.ApplyResources(this.tbpSelection, "tbpSelection");
            this.tbpSelection.Name = "tbpSelection";
            this.tbpSelection.UseVisualStyleBackColor = true;
            // 
            // pnlSelectMain
            // 
            this.pnlSelectMain.Controls.Add(this.btnSelectionFullExport);
            this.pnlSelectMain.Controls.Add(this.groupDemogReplace);
            this.pnlSelectMain.Controls.Add(this.btnSelectionCancel);
            this.pnlSelectMain.Controls.Add(this.btnSelectionExclude);
            this.pnlSelectMain.Controls.Add(this.btnSelectionInclude);
            this.pnlSelectMain.Controls.Add(this.label1);
            this.pnlSelectMain.Controls.Add(this.lblGSelected);
            this.pnlSelectMain.Controls.Add(this.btnSelection);
            this.pnlSelectMain.Controls.Add(this.lblLTSelected);
            this.pnlSelectMain.Controls.Add(this.lblDManaged);
            this.pnlSelectMain.Controls.Add(this.btnSelectionImport);
            this.pnlSelectMain.Controls.Add(this.btnSelectionFilteredExport);
            this.pnlSelectMain.Controls.Add(this.lblGManaged);
            this.pnlSelectMain.Controls.Add(this.fgSelection);
            resources.ApplyResources(this.pnlSelectMain, "pnlSelectMain");
            this.pnlSelectMain.Name = "pnlSelectMain";
            this.pnlSelectMain.Click += new System.EventHandler(this.pnl_Click);
            this.pnlSelectMain.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlSelectMain_Layout);
            // 
            // btnSelectionFullExport
            // 
            resources.ApplyResources(this.btnSelectionFullExport, "btnSelectionFullExport");
            this.btnSelectionFullExport.Name = "btnSelectionFullExport";
            this.btnSelectionFullExport.UseVisualStyleBackColor = true;
            this.btnSelectionFullExport.Click += new System.EventHandler(this.btnSelectionFullExport_Click);
            // 
            // groupDemogReplace
            // 
            this.groupDemogReplace.Controls.Add(this.radioSelection);
            this.groupDemogReplace.Controls.Add(this.radioGManage);
            this.groupDemogReplace.Controls.Add(this.radioDManage);
            this.groupDemogReplace.Controls.Add(this.radioGHistory);
            this.groupDemogReplace.Controls.Add(this.radioLT);
            resources.ApplyResources(this.groupDemogReplace, "groupDemogReplace");
            this.groupDemogReplace.Name = "groupDemogReplace";
            this.groupDemogReplace.TabStop = false;
            this.groupDemogReplace.Enter += new System.EventHandler(this.group_Click);
            // 
            // radioSelection
            // 
            resources.ApplyResources(this.radioSelection, "radioSelection");
            this.radioSelection.Name = "radioSelection";
            this.radioSelection.UseVisualStyleBackColor = true;
            this.radioSelection.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioGManage
            // 
            resources.ApplyResources(this.radioGManage, "radioGManage");
            this.radioGManage.Name = "radioGManage";
            this.radioGManage.UseVisualStyleBackColor = true;
            this.radioGManage.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioDManage
            // 
            resources.ApplyResources(this.radioDManage, "radioDManage");
            this.radioDManage.Name = "radioDManage";
            this.radioDManage.UseVisualStyleBackColor = true;
            this.radioDManage.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioGHistory
            // 
            resources.ApplyResources(this.radioGHistory, "radioGHistory");
            this.radioGHistory.Name = "radioGHistory";
            this.radioGHistory.UseVisualStyleBackColor = true;
            this.radioGHistory.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioLT
            // 
            resources.ApplyResources(this.radioLT, "radioLT");
            this.radioLT.Checked = true;
            this.radioLT.Name = "radioLT";
            this.radioLT.TabStop = true;
            this.radioLT.UseVisualStyleBackColor = true;
            this.radioLT.Click += new System.EventHandler(this.radio_Click);
            // 
            // btnSelectionCancel
            // 
            resources.ApplyResources(this.btnSelectionCancel, "btnSelectionCancel");
            this.btnSelectionCancel.Name = "btnSelectionCancel";
            this.btnSelectionCancel.UseVisualStyleBackColor = true;
            this.btnSelectionCancel.Click += new System.EventHandler(this.btnSelectionCancel_Click);
            // 
            // btnSelectionExclude
            // 
            resources.ApplyResources(this.btnSelectionExclude, "btnSelectionExclude");
            this.btnSelectionExclude.Name = "btnSelectionExclude";
            this.btnSelectionExclude.UseVisualStyleBackColor = true;
            this.btnSelectionExclude.Click += new System.EventHandler(this.btnSelectionExclude_Click);
            // 
            // btnSelectionInclude
            // 
            resources.ApplyResources(this.btnSelectionInclude, "btnSelectionInclude");
            this.btnSelectionInclude.Name = "btnSelectionInclude";
            this.btnSelectionInclude.UseVisualStyleBackColor = true;
            this.btnSelectionInclude.Click += new System.EventHandler(this.btnSelectionInclude_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblGSelected
            // 
            resources.ApplyResources(this.lblGSelected, "lblGSelected");
            this.lblGSelected.Name = "lblGSelected";
            this.lblGSelected.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnSelection
            // 
            resources.ApplyResources(this.btnSelection, "btnSelection");
            this.btnSelection.Name = "btnSelection";
            this.btnSelection.UseVisualStyleBackColor = true;
            this.btnSelection.Click += new System.EventHandler(this.btnSelection_Click);
            // 
            // lblLTSelected
            // 
            resources.ApplyResources(this.lblLTSelected, "lblLTSelected");
            this.lblLTSelected.Name = "lblLTSelected";
            this.lblLTSelected.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblDManaged
            // 
            resources.ApplyResources(this.lblDManaged, "lblDManaged");
            this.lblDManaged.Name = "lblDManaged";
            this.lblDManaged.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnSelectionImport
            // 
            resources.ApplyResources(this.btnSelectionImport, "btnSelectionImport");
            this.btnSelectionImport.Name = "btnSelectionImport";
            this.btnSelectionImport.UseVisualStyleBackColor = true;
            this.btnSelectionImport.Click += new System.EventHandler(this.btnSelectionImport_Click);
            // 
            // btnSelectionFilteredExport
            // 
            resources.ApplyResources(this.btnSelectionFilteredExport, "btnSelectionFilteredExport");
            this.btnSelectionFilteredExport.Name = "btnSelectionFilteredExport";
            this.btnSelectionFilteredExport.UseVisualStyleBackColor = true;
            this.btnSelectionFilteredExport.Click += new System.EventHandler(this.btnSelectionFilteredExport_Click);
            // 
            // lblGManaged
            // 
            resources.ApplyResources(this.lblGManaged, "lblGManaged");
            this.lblGManaged.Name = "lblGManaged";
            this.lblGManaged.Click += new System.EventHandler(this.lbl_Click);
            // 
            // fgSelection
            // 
            this.fgSelection.AutoClipboard = true;
            resources.ApplyResources(this.fgSelection, "fgSelection");
            this.fgSelection.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgSelection.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgSelection.ColumnPickerInfo.ShowToolButton = false;
            this.fgSelection.ContextMenuStrip = this.ctxSelection;
            this.fgSelection.Name = "fgSelection";
            this.fgSelection.Rows.DefaultSize = 20;
            this.fgSelection.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgSelection.StyleInfo = resources.GetString("fgSelection.StyleInfo");
            this.fgSelection.UseCompatibleTextRendering = false;
            this.fgSelection.RowColChange += new System.EventHandler(this.Table_RowColChange);
            this.fgSelection.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgSelection_BeforeEdit);
            this.fgSelection.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgSelection_AfterEdit);
            this.fgSelection.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgSelection_CellChanged);
            this.fgSelection.Click += new System.EventHandler(this.fg_Click);
            // 
            // ctxSelection
            // 
            this.ctxSelection.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctxSelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pIDToolStripMenuItem,
            this.sexToolStripMenuItem,
            this.birthDateToolStripMenuItem,
            this.deathDateToolStripMenuItem,
            this.aliveToolStripMenuItem,
            this.locationToolStripMenuItem});
            this.ctxSelection.Name = "ctxSelection";
            resources.ApplyResources(this.ctxSelection, "ctxSelection");
            this.ctxSelection.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxSelection_ItemClicked);
            // 
            // pIDToolStripMenuItem
            // 
            this.pIDToolStripMenuItem.Checked = true;
            this.pIDToolStripMenuItem.CheckOnClick = true;
            this.pIDToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pIDToolStripMenuItem.Name = "pIDToolStripMenuItem";
            resources.ApplyResources(this.pIDToolStripMenuItem, "pIDToolStripMenuItem");
            // 
            // sexToolStripMenuItem
            // 
            this.sexToolStripMenuItem.Checked = true;
            this.sexToolStripMenuItem.CheckOnClick = true;
            this.sexToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sexToolStripMenuItem.Name = "sexToolStripMenuItem";
            resources.ApplyResources(this.sexToolStripMenuItem, "sexToolStripMenuItem");
            // 
            // birthDateToolStripMenuItem
            // 
            this.birthDateToolStripMenuItem.Checked = true;
            this.birthDateToolStripMenuItem.CheckOnClick = true;
            this.birthDateToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.birthDateToolStripMenuItem.Name = "birthDateToolStripMenuItem";
            resources.ApplyResources(this.birthDateToolStripMenuItem, "birthDateToolStripMenuItem");
            // 
            // deathDateToolStripMenuItem
            // 
            this.deathDateToolStripMenuItem.Checked = true;
            this.deathDateToolStripMenuItem.CheckOnClick = true;
            this.deathDateToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.deathDateToolStripMenuItem.Name = "deathDateToolStripMenuItem";
            resources.ApplyResources(this.deathDateToolStripMenuItem, "deathDateToolStripMenuItem");
            // 
            // aliveToolStripMenuItem
            // 
            this.aliveToolStripMenuItem.Checked = true;
            this.aliveToolStripMenuItem.CheckOnClick = true;
            this.aliveToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.aliveToolStripMenuItem.Name = "aliveToolStripMenuItem";
            resources.ApplyResources(this.aliveToolStripMenuItem, "aliveToolStripMenuItem");
            // 
            // locationToolStripMenuItem
            // 
            this.locationToolStripMenuItem.Checked = true;
            this.locationToolStripMenuItem.CheckOnClick = true;
            this.locationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.locationToolStripMenuItem.Name = "locationToolStripMenuItem";
            resources.ApplyResources(this.locationToolStripMenuItem, "locationToolStripMenuItem");
            // 
            // pnlSelectionBottom
            // 
            this.pnlSelectionBottom.Controls.Add(this.btnSelectionFilter);
            this.pnlSelectionBottom.Controls.Add(this.lblSelectionFilter);
            this.pnlSelectionBottom.Controls.Add(this.btnRevert);
            this.pnlSelectionBottom.Controls.Add(this.btnAddNew);
            resources.ApplyResources(this.pnlSelectionBottom, "pnlSelectionBottom");
            this.pnlSelectionBottom.Name = "pnlSelectionBottom";
            this.pnlSelectionBottom.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnSelectionFilter
            // 
            resources.ApplyResources(this.btnSelectionFilter, "btnSelectionFilter");
            this.btnSelectionFilter.Name = "btnSelectionFilter";
            this.btnSelectionFilter.UseVisualStyleBackColor = true;
            this.btnSelectionFilter.Click += new System.EventHandler(this.btnSelectionFilter_Click);
            // 
            // lblSelectionFilter
            // 
            resources.ApplyResources(this.lblSelectionFilter, "lblSelectionFilter");
            this.lblSelectionFilter.Name = "lblSelectionFilter";
            this.lblSelectionFilter.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnRevert
            // 
            resources.ApplyResources(this.btnRevert, "btnRevert");
            this.btnRevert.Name = "btnRevert";
            this.btnRevert.UseVisualStyleBackColor = true;
            this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
            // 
            // btnAddNew
            // 
            resources.ApplyResources(this.btnAddNew, "btnAddNew");
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // tbpDemog
            // 
            this.tbpDemog.Controls.Add(this.pnlDemog);
            resources.ApplyResources(this.tbpDemog, "tbpDemog");
            this.tbpDemog.Name = "tbpDemog";
            this.tbpDemog.UseVisualStyleBackColor = true;
            // 
            // pnlDemog
            // 
            this.pnlDemog.Controls.Add(this.panel3);
            this.pnlDemog.Controls.Add(this.panel1);
            this.pnlDemog.Controls.Add(this.pnlDemogSummary);
            this.pnlDemog.Controls.Add(this.panel2);
            resources.ApplyResources(this.pnlDemog, "pnlDemog");
            this.pnlDemog.Name = "pnlDemog";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chartDemography);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // chartDemography
            // 
            this.chartDemography.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chartDemography, "chartDemography");
            this.chartDemography.Name = "chartDemography";
            this.chartDemography.PropBag = resources.GetString("chartDemography.PropBag");
            this.chartDemography.TabStop = false;
            this.chartDemography.Click += new System.EventHandler(this.chart_Click);
            this.chartDemography.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.fgDemogSummary);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // fgDemogSummary
            // 
            this.fgDemogSummary.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgDemogSummary.AllowEditing = false;
            this.fgDemogSummary.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.fgDemogSummary, "fgDemogSummary");
            this.fgDemogSummary.AutoClipboard = true;
            this.fgDemogSummary.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgDemogSummary.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgDemogSummary.ColumnPickerInfo.ShowToolButton = false;
            this.fgDemogSummary.ExtendLastCol = true;
            this.fgDemogSummary.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fgDemogSummary.Name = "fgDemogSummary";
            this.fgDemogSummary.Rows.Count = 13;
            this.fgDemogSummary.Rows.DefaultSize = 21;
            this.fgDemogSummary.StyleInfo = resources.GetString("fgDemogSummary.StyleInfo");
            this.fgDemogSummary.TabStop = false;
            this.fgDemogSummary.UseCompatibleTextRendering = false;
            this.fgDemogSummary.RowColChange += new System.EventHandler(this.Table_RowColChange);
            this.fgDemogSummary.Click += new System.EventHandler(this.fg_Click);
            // 
            // pnlDemogSummary
            // 
            this.pnlDemogSummary.Controls.Add(this.btnDemogSendToReport);
            resources.ApplyResources(this.pnlDemogSummary, "pnlDemogSummary");
            this.pnlDemogSummary.Name = "pnlDemogSummary";
            this.pnlDemogSummary.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnDemogSendToReport
            // 
            resources.ApplyResources(this.btnDemogSendToReport, "btnDemogSendToReport");
            this.btnDemogSendToReport.Name = "btnDemogSendToReport";
            this.btnDemogSendToReport.UseVisualStyleBackColor = true;
            this.btnDemogSendToReport.Click += new System.EventHandler(this.btnDemogSendToReport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnDoDemog);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnDoDemog
            // 
            resources.ApplyResources(this.btnDoDemog, "btnDoDemog");
            this.btnDoDemog.Name = "btnDoDemog";
            this.btnDoDemog.UseVisualStyleBackColor = true;
            this.btnDoDemog.Click += new System.EventHandler(this.btnDoDemog_Click);
            // 
            // tbpGenetics
            // 
            this.tbpGenetics.Controls.Add(this.pnlGenBottom);
            this.tbpGenetics.Controls.Add(this.pnlGenetics);
            this.tbpGenetics.Controls.Add(this.lblSummaryEmpty);
            resources.ApplyResources(this.tbpGenetics, "tbpGenetics");
            this.tbpGenetics.Name = "tbpGenetics";
            this.tbpGenetics.UseVisualStyleBackColor = true;
            // 
            // pnlGenBottom
            // 
            this.pnlGenBottom.BackColor = System.Drawing.Color.Transparent;
            this.pnlGenBottom.Controls.Add(this.btnGeneticsSummarySend);
            this.pnlGenBottom.Controls.Add(this.chkAllowDead);
            this.pnlGenBottom.Controls.Add(this.chkKinshipsShow);
            this.pnlGenBottom.Controls.Add(this.btnAllGenetics);
            this.pnlGenBottom.Controls.Add(this.chkGHistory);
            this.pnlGenBottom.Controls.Add(this.chkMateRx);
            resources.ApplyResources(this.pnlGenBottom, "pnlGenBottom");
            this.pnlGenBottom.Name = "pnlGenBottom";
            this.pnlGenBottom.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnGeneticsSummarySend
            // 
            resources.ApplyResources(this.btnGeneticsSummarySend, "btnGeneticsSummarySend");
            this.btnGeneticsSummarySend.Name = "btnGeneticsSummarySend";
            this.btnGeneticsSummarySend.UseVisualStyleBackColor = true;
            this.btnGeneticsSummarySend.Click += new System.EventHandler(this.btnGeneticsSummarySend_Click);
            // 
            // chkAllowDead
            // 
            resources.ApplyResources(this.chkAllowDead, "chkAllowDead");
            this.chkAllowDead.Name = "chkAllowDead";
            this.chkAllowDead.UseVisualStyleBackColor = true;
            this.chkAllowDead.CheckedChanged += new System.EventHandler(this.chkAllowDead_CheckedChanged);
            this.chkAllowDead.Click += new System.EventHandler(this.chk_Click);
            // 
            // chkKinshipsShow
            // 
            resources.ApplyResources(this.chkKinshipsShow, "chkKinshipsShow");
            this.chkKinshipsShow.Checked = true;
            this.chkKinshipsShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKinshipsShow.Name = "chkKinshipsShow";
            this.chkKinshipsShow.UseVisualStyleBackColor = true;
            this.chkKinshipsShow.CheckedChanged += new System.EventHandler(this.chkKinshipsShow_CheckedChanged);
            this.chkKinshipsShow.Click += new System.EventHandler(this.chk_Click);
            // 
            // btnAllGenetics
            // 
            resources.ApplyResources(this.btnAllGenetics, "btnAllGenetics");
            this.btnAllGenetics.Name = "btnAllGenetics";
            this.btnAllGenetics.UseVisualStyleBackColor = true;
            this.btnAllGenetics.Click += new System.EventHandler(this.btnAllGenetics_Click);
            // 
            // chkGHistory
            // 
            resources.ApplyResources(this.chkGHistory, "chkGHistory");
            this.chkGHistory.Checked = true;
            this.chkGHistory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGHistory.Name = "chkGHistory";
            this.chkGHistory.UseVisualStyleBackColor = true;
            this.chkGHistory.CheckedChanged += new System.EventHandler(this.chkGHistory_CheckedChanged);
            this.chkGHistory.Click += new System.EventHandler(this.chk_Click);
            // 
            // chkMateRx
            // 
            resources.ApplyResources(this.chkMateRx, "chkMateRx");
            this.chkMateRx.Checked = true;
            this.chkMateRx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMateRx.Name = "chkMateRx";
            this.chkMateRx.UseVisualStyleBackColor = true;
            this.chkMateRx.CheckedChanged += new System.EventHandler(this.chkMateRx_CheckedChanged);
            this.chkMateRx.Click += new System.EventHandler(this.chk_Click);
            // 
            // pnlGenetics
            // 
            this.pnlGenetics.Controls.Add(this.btnShowGAssumptions);
            this.pnlGenetics.Controls.Add(this.fgSummary);
            this.pnlGenetics.Controls.Add(this.groupBox3);
            this.pnlGenetics.Controls.Add(this.chartGenetics);
            resources.ApplyResources(this.pnlGenetics, "pnlGenetics");
            this.pnlGenetics.Name = "pnlGenetics";
            // 
            // btnShowGAssumptions
            // 
            resources.ApplyResources(this.btnShowGAssumptions, "btnShowGAssumptions");
            this.btnShowGAssumptions.Name = "btnShowGAssumptions";
            this.btnShowGAssumptions.UseVisualStyleBackColor = true;
            this.btnShowGAssumptions.Click += new System.EventHandler(this.btnShowGAssumptions_Click);
            // 
            // fgSummary
            // 
            this.fgSummary.AllowEditing = false;
            this.fgSummary.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgSummary.AutoClipboard = true;
            resources.ApplyResources(this.fgSummary, "fgSummary");
            this.fgSummary.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgSummary.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgSummary.ColumnPickerInfo.ShowToolButton = false;
            this.fgSummary.ExtendLastCol = true;
            this.fgSummary.Name = "fgSummary";
            this.fgSummary.Rows.Count = 13;
            this.fgSummary.Rows.DefaultSize = 21;
            this.fgSummary.Rows.MinSize = 27;
            this.fgSummary.StyleInfo = resources.GetString("fgSummary.StyleInfo");
            this.fgSummary.TabStop = false;
            this.fgSummary.UseCompatibleTextRendering = false;
            this.fgSummary.Click += new System.EventHandler(this.fg_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.txtSettingsFixedKinshipWt);
            this.groupBox3.Controls.Add(this.cboInheritance);
            this.groupBox3.Controls.Add(this.label43);
            this.groupBox3.Controls.Add(this.lblFixedKinshipWt);
            this.groupBox3.Controls.Add(this.txtSettingsKinshipWt);
            this.groupBox3.Controls.Add(this.lblKinshipWt);
            this.groupBox3.Controls.Add(this.chkSettingsWtGroups);
            this.groupBox3.Controls.Add(this.dtpSettingsAnalysisDate);
            this.groupBox3.Controls.Add(this.chkSettingsIncludeFounders);
            this.groupBox3.Controls.Add(this.txtSettingsGenedropIter);
            this.groupBox3.Controls.Add(this.lblGA);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.cboSettingsGA);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.groupBox4);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.groupBox3.Enter += new System.EventHandler(this.group_Click);
            // 
            // txtSettingsFixedKinshipWt
            // 
            resources.ApplyResources(this.txtSettingsFixedKinshipWt, "txtSettingsFixedKinshipWt");
            this.txtSettingsFixedKinshipWt.Name = "txtSettingsFixedKinshipWt";
            this.txtSettingsFixedKinshipWt.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsFixedKinshipWt.TextChanged += new System.EventHandler(this.txtSettingsFixedKinshipWt_TextChanged);
            // 
            // cboInheritance
            // 
            this.cboInheritance.FormattingEnabled = true;
            resources.ApplyResources(this.cboInheritance, "cboInheritance");
            this.cboInheritance.Name = "cboInheritance";
            this.cboInheritance.SelectedIndexChanged += new System.EventHandler(this.cboInheritance_SelectedIndexChanged);
            this.cboInheritance.Click += new System.EventHandler(this.cbo_Click);
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            this.label43.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblFixedKinshipWt
            // 
            resources.ApplyResources(this.lblFixedKinshipWt, "lblFixedKinshipWt");
            this.lblFixedKinshipWt.Name = "lblFixedKinshipWt";
            this.lblFixedKinshipWt.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtSettingsKinshipWt
            // 
            resources.ApplyResources(this.txtSettingsKinshipWt, "txtSettingsKinshipWt");
            this.txtSettingsKinshipWt.Name = "txtSettingsKinshipWt";
            this.txtSettingsKinshipWt.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsKinshipWt.TextChanged += new System.EventHandler(this.txtSettingsKinshipWt_TextChanged);
            // 
            // lblKinshipWt
            // 
            resources.ApplyResources(this.lblKinshipWt, "lblKinshipWt");
            this.lblKinshipWt.Name = "lblKinshipWt";
            this.lblKinshipWt.Click += new System.EventHandler(this.lbl_Click);
            // 
            // chkSettingsWtGroups
            // 
            resources.ApplyResources(this.chkSettingsWtGroups, "chkSettingsWtGroups");
            this.chkSettingsWtGroups.Name = "chkSettingsWtGroups";
            this.chkSettingsWtGroups.UseVisualStyleBackColor = true;
            this.chkSettingsWtGroups.CheckedChanged += new System.EventHandler(this.chkSettingsWtGroups_CheckedChanged);
            this.chkSettingsWtGroups.Click += new System.EventHandler(this.chk_Click);
            // 
            // dtpSettingsAnalysisDate
            // 
            resources.ApplyResources(this.dtpSettingsAnalysisDate, "dtpSettingsAnalysisDate");
            this.dtpSettingsAnalysisDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSettingsAnalysisDate.Name = "dtpSettingsAnalysisDate";
            this.dtpSettingsAnalysisDate.Enter += new System.EventHandler(this.date_Click);
            // 
            // chkSettingsIncludeFounders
            // 
            resources.ApplyResources(this.chkSettingsIncludeFounders, "chkSettingsIncludeFounders");
            this.chkSettingsIncludeFounders.Name = "chkSettingsIncludeFounders";
            this.chkSettingsIncludeFounders.UseVisualStyleBackColor = true;
            this.chkSettingsIncludeFounders.CheckedChanged += new System.EventHandler(this.chkSettingsIncludeFounders_CheckedChanged);
            this.chkSettingsIncludeFounders.Click += new System.EventHandler(this.chk_Click);
            // 
            // txtSettingsGenedropIter
            // 
            resources.ApplyResources(this.txtSettingsGenedropIter, "txtSettingsGenedropIter");
            this.txtSettingsGenedropIter.Name = "txtSettingsGenedropIter";
            this.txtSettingsGenedropIter.Click += new System.EventHandler(this.txt_Click);
            this.txtSettingsGenedropIter.TextChanged += new System.EventHandler(this.txtSettingsGenedropIter_TextChanged);
            // 
            // lblGA
            // 
            resources.ApplyResources(this.lblGA, "lblGA");
            this.lblGA.Name = "lblGA";
            this.lblGA.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.Click += new System.EventHandler(this.lbl_Click);
            // 
            // cboSettingsGA
            // 
            this.cboSettingsGA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSettingsGA.FormattingEnabled = true;
            resources.ApplyResources(this.cboSettingsGA, "cboSettingsGA");
            this.cboSettingsGA.Name = "cboSettingsGA";
            this.cboSettingsGA.SelectedIndexChanged += new System.EventHandler(this.cboSettingsGA_SelectedIndexChanged);
            this.cboSettingsGA.Click += new System.EventHandler(this.cbo_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.Click += new System.EventHandler(this.lbl_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkApplyDateToDemogAge);
            this.groupBox4.Controls.Add(this.label45);
            this.groupBox4.Controls.Add(this.dtpSettingsStartDate);
            this.groupBox4.Controls.Add(this.label24);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            this.groupBox4.Enter += new System.EventHandler(this.group_Click);
            // 
            // chkApplyDateToDemogAge
            // 
            resources.ApplyResources(this.chkApplyDateToDemogAge, "chkApplyDateToDemogAge");
            this.chkApplyDateToDemogAge.Checked = true;
            this.chkApplyDateToDemogAge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkApplyDateToDemogAge.Name = "chkApplyDateToDemogAge";
            this.chkApplyDateToDemogAge.UseVisualStyleBackColor = true;
            this.chkApplyDateToDemogAge.Click += new System.EventHandler(this.chk_Click);
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // dtpSettingsStartDate
            // 
            resources.ApplyResources(this.dtpSettingsStartDate, "dtpSettingsStartDate");
            this.dtpSettingsStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSettingsStartDate.Name = "dtpSettingsStartDate";
            this.dtpSettingsStartDate.Value = new System.DateTime(1950, 1, 1, 21, 25, 0, 0);
            this.dtpSettingsStartDate.Enter += new System.EventHandler(this.date_Click);
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            this.label24.Click += new System.EventHandler(this.lbl_Click);
            // 
            // chartGenetics
            // 
            this.chartGenetics.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chartGenetics, "chartGenetics");
            this.chartGenetics.Name = "chartGenetics";
            this.chartGenetics.PropBag = resources.GetString("chartGenetics.PropBag");
            this.chartGenetics.Click += new System.EventHandler(this.chart_Click);
            this.chartGenetics.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // lblSummaryEmpty
            // 
            resources.ApplyResources(this.lblSummaryEmpty, "lblSummaryEmpty");
            this.lblSummaryEmpty.Name = "lblSummaryEmpty";
            // 
            // tbpGoals
            // 
            this.tbpGoals.Controls.Add(this.chartGoals);
            this.tbpGoals.Controls.Add(this.pnlGoals);
            resources.ApplyResources(this.tbpGoals, "tbpGoals");
            this.tbpGoals.Name = "tbpGoals";
            this.tbpGoals.UseVisualStyleBackColor = true;
            // 
            // chartGoals
            // 
            this.chartGoals.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chartGoals, "chartGoals");
            this.chartGoals.Name = "chartGoals";
            this.chartGoals.PropBag = resources.GetString("chartGoals.PropBag");
            this.chartGoals.Click += new System.EventHandler(this.chart_Click);
            this.chartGoals.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // pnlGoals
            // 
            this.pnlGoals.Controls.Add(this.chkSolveFor);
            this.pnlGoals.Controls.Add(this.pnlGoalsResults);
            this.pnlGoals.Controls.Add(this.btnSendToProjectNotes);
            this.pnlGoals.Controls.Add(this.btnGoalsReset);
            this.pnlGoals.Controls.Add(this.cboSolveFor);
            this.pnlGoals.Controls.Add(this.gbFounderVars);
            this.pnlGoals.Controls.Add(this.gbGoal);
            this.pnlGoals.Controls.Add(this.gbPopVars);
            resources.ApplyResources(this.pnlGoals, "pnlGoals");
            this.pnlGoals.Name = "pnlGoals";
            this.pnlGoals.Click += new System.EventHandler(this.pnl_Click);
            // 
            // chkSolveFor
            // 
            resources.ApplyResources(this.chkSolveFor, "chkSolveFor");
            this.chkSolveFor.Name = "chkSolveFor";
            this.chkSolveFor.UseVisualStyleBackColor = true;
            this.chkSolveFor.CheckedChanged += new System.EventHandler(this.chkSolveFor_CheckedChanged);
            this.chkSolveFor.Click += new System.EventHandler(this.chk_Click);
            // 
            // pnlGoalsResults
            // 
            this.pnlGoalsResults.Controls.Add(this.lblGoalsResult);
            resources.ApplyResources(this.pnlGoalsResults, "pnlGoalsResults");
            this.pnlGoalsResults.Name = "pnlGoalsResults";
            // 
            // lblGoalsResult
            // 
            resources.ApplyResources(this.lblGoalsResult, "lblGoalsResult");
            this.lblGoalsResult.Name = "lblGoalsResult";
            this.lblGoalsResult.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnSendToProjectNotes
            // 
            resources.ApplyResources(this.btnSendToProjectNotes, "btnSendToProjectNotes");
            this.btnSendToProjectNotes.Name = "btnSendToProjectNotes";
            this.btnSendToProjectNotes.UseVisualStyleBackColor = true;
            this.btnSendToProjectNotes.Click += new System.EventHandler(this.btnSendToProjectNotes_Click);
            // 
            // btnGoalsReset
            // 
            resources.ApplyResources(this.btnGoalsReset, "btnGoalsReset");
            this.btnGoalsReset.Name = "btnGoalsReset";
            this.btnGoalsReset.UseVisualStyleBackColor = true;
            this.btnGoalsReset.Click += new System.EventHandler(this.btnGoalsReset_Click);
            // 
            // cboSolveFor
            // 
            resources.ApplyResources(this.cboSolveFor, "cboSolveFor");
            this.cboSolveFor.FormattingEnabled = true;
            this.cboSolveFor.Name = "cboSolveFor";
            this.cboSolveFor.SelectedIndexChanged += new System.EventHandler(this.cboSolveFor_SelectedIndexChanged);
            this.cboSolveFor.Click += new System.EventHandler(this.cbo_Click);
            // 
            // gbFounderVars
            // 
            this.gbFounderVars.Controls.Add(this.txtFGEperFndr);
            this.gbFounderVars.Controls.Add(this.lblFounderFGE);
            this.gbFounderVars.Controls.Add(this.txtInterval);
            this.gbFounderVars.Controls.Add(this.lblFoundersInterval);
            this.gbFounderVars.Controls.Add(this.txtYearStop);
            this.gbFounderVars.Controls.Add(this.lblFoundersStop);
            this.gbFounderVars.Controls.Add(this.txtYearStart);
            this.gbFounderVars.Controls.Add(this.lblFoundersStart);
            this.gbFounderVars.Controls.Add(this.txtFndrsPerEvent);
            this.gbFounderVars.Controls.Add(this.lblNFounders);
            resources.ApplyResources(this.gbFounderVars, "gbFounderVars");
            this.gbFounderVars.Name = "gbFounderVars";
            this.gbFounderVars.TabStop = false;
            this.gbFounderVars.Enter += new System.EventHandler(this.group_Click);
            // 
            // txtFGEperFndr
            // 
            resources.ApplyResources(this.txtFGEperFndr, "txtFGEperFndr");
            this.txtFGEperFndr.Name = "txtFGEperFndr";
            this.txtFGEperFndr.Click += new System.EventHandler(this.txt_Click);
            this.txtFGEperFndr.Validating += new System.ComponentModel.CancelEventHandler(this.txtFGEperFndr_Validating);
            // 
            // lblFounderFGE
            // 
            resources.ApplyResources(this.lblFounderFGE, "lblFounderFGE");
            this.lblFounderFGE.Name = "lblFounderFGE";
            this.lblFounderFGE.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtInterval
            // 
            resources.ApplyResources(this.txtInterval, "txtInterval");
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Click += new System.EventHandler(this.txt_Click);
            this.txtInterval.Validating += new System.ComponentModel.CancelEventHandler(this.txtInterval_Validating);
            // 
            // lblFoundersInterval
            // 
            resources.ApplyResources(this.lblFoundersInterval, "lblFoundersInterval");
            this.lblFoundersInterval.Name = "lblFoundersInterval";
            this.lblFoundersInterval.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtYearStop
            // 
            resources.ApplyResources(this.txtYearStop, "txtYearStop");
            this.txtYearStop.Name = "txtYearStop";
            this.txtYearStop.Click += new System.EventHandler(this.txt_Click);
            this.txtYearStop.Validating += new System.ComponentModel.CancelEventHandler(this.txtYearStop_Validating);
            // 
            // lblFoundersStop
            // 
            resources.ApplyResources(this.lblFoundersStop, "lblFoundersStop");
            this.lblFoundersStop.Name = "lblFoundersStop";
            this.lblFoundersStop.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtYearStart
            // 
            resources.ApplyResources(this.txtYearStart, "txtYearStart");
            this.txtYearStart.Name = "txtYearStart";
            this.txtYearStart.Click += new System.EventHandler(this.txt_Click);
            this.txtYearStart.Validating += new System.ComponentModel.CancelEventHandler(this.txtYearStart_Validating);
            // 
            // lblFoundersStart
            // 
            resources.ApplyResources(this.lblFoundersStart, "lblFoundersStart");
            this.lblFoundersStart.Name = "lblFoundersStart";
            this.lblFoundersStart.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtFndrsPerEvent
            // 
            resources.ApplyResources(this.txtFndrsPerEvent, "txtFndrsPerEvent");
            this.txtFndrsPerEvent.Name = "txtFndrsPerEvent";
            this.txtFndrsPerEvent.Click += new System.EventHandler(this.txt_Click);
            this.txtFndrsPerEvent.Validating += new System.ComponentModel.CancelEventHandler(this.txtFndrsPerEvent_Validating);
            // 
            // lblNFounders
            // 
            resources.ApplyResources(this.lblNFounders, "lblNFounders");
            this.lblNFounders.Name = "lblNFounders";
            this.lblNFounders.Click += new System.EventHandler(this.lbl_Click);
            // 
            // gbGoal
            // 
            this.gbGoal.Controls.Add(this.cboGoalType);
            this.gbGoal.Controls.Add(this.lbEnd2);
            this.gbGoal.Controls.Add(this.txtGoalYears);
            this.gbGoal.Controls.Add(this.lbEnd1);
            this.gbGoal.Controls.Add(this.txtGoalGD);
            resources.ApplyResources(this.gbGoal, "gbGoal");
            this.gbGoal.Name = "gbGoal";
            this.gbGoal.TabStop = false;
            this.gbGoal.Enter += new System.EventHandler(this.group_Click);
            // 
            // cboGoalType
            // 
            this.cboGoalType.FormattingEnabled = true;
            resources.ApplyResources(this.cboGoalType, "cboGoalType");
            this.cboGoalType.Name = "cboGoalType";
            this.cboGoalType.SelectedIndexChanged += new System.EventHandler(this.cboGoalType_SelectedIndexChanged);
            this.cboGoalType.Click += new System.EventHandler(this.cbo_Click);
            // 
            // lbEnd2
            // 
            resources.ApplyResources(this.lbEnd2, "lbEnd2");
            this.lbEnd2.Name = "lbEnd2";
            this.lbEnd2.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtGoalYears
            // 
            resources.ApplyResources(this.txtGoalYears, "txtGoalYears");
            this.txtGoalYears.Name = "txtGoalYears";
            this.txtGoalYears.Click += new System.EventHandler(this.txt_Click);
            this.txtGoalYears.Validating += new System.ComponentModel.CancelEventHandler(this.txtGoalYears_Validating);
            // 
            // lbEnd1
            // 
            resources.ApplyResources(this.lbEnd1, "lbEnd1");
            this.lbEnd1.Name = "lbEnd1";
            this.lbEnd1.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtGoalGD
            // 
            resources.ApplyResources(this.txtGoalGD, "txtGoalGD");
            this.txtGoalGD.Name = "txtGoalGD";
            this.txtGoalGD.Click += new System.EventHandler(this.txt_Click);
            this.txtGoalGD.Validating += new System.ComponentModel.CancelEventHandler(this.txtGoalGD_Validating);
            // 
            // gbPopVars
            // 
            this.gbPopVars.Controls.Add(this.txtMinN);
            this.gbPopVars.Controls.Add(this.lblMinN);
            this.gbPopVars.Controls.Add(this.txtMaxN);
            this.gbPopVars.Controls.Add(this.lblMaxN);
            this.gbPopVars.Controls.Add(this.txtGD);
            this.gbPopVars.Controls.Add(this.lblGD);
            this.gbPopVars.Controls.Add(this.txtNeN);
            this.gbPopVars.Controls.Add(this.lblNeN);
            this.gbPopVars.Controls.Add(this.txtNe);
            this.gbPopVars.Controls.Add(this.lblNe);
            this.gbPopVars.Controls.Add(this.txtN);
            this.gbPopVars.Controls.Add(this.lblN);
            this.gbPopVars.Controls.Add(this.txtLambda);
            this.gbPopVars.Controls.Add(this.lblLambda);
            this.gbPopVars.Controls.Add(this.txtT);
            this.gbPopVars.Controls.Add(this.lblT);
            resources.ApplyResources(this.gbPopVars, "gbPopVars");
            this.gbPopVars.Name = "gbPopVars";
            this.gbPopVars.TabStop = false;
            this.gbPopVars.Enter += new System.EventHandler(this.group_Click);
            // 
            // txtMinN
            // 
            resources.ApplyResources(this.txtMinN, "txtMinN");
            this.txtMinN.Name = "txtMinN";
            this.txtMinN.Click += new System.EventHandler(this.txt_Click);
            // 
            // lblMinN
            // 
            resources.ApplyResources(this.lblMinN, "lblMinN");
            this.lblMinN.Name = "lblMinN";
            this.lblMinN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtMaxN
            // 
            resources.ApplyResources(this.txtMaxN, "txtMaxN");
            this.txtMaxN.Name = "txtMaxN";
            this.txtMaxN.Click += new System.EventHandler(this.txt_Click);
            this.txtMaxN.Validating += new System.ComponentModel.CancelEventHandler(this.txtMaxN_Validating);
            // 
            // lblMaxN
            // 
            resources.ApplyResources(this.lblMaxN, "lblMaxN");
            this.lblMaxN.Name = "lblMaxN";
            this.lblMaxN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtGD
            // 
            resources.ApplyResources(this.txtGD, "txtGD");
            this.txtGD.Name = "txtGD";
            this.txtGD.Click += new System.EventHandler(this.txt_Click);
            this.txtGD.Validating += new System.ComponentModel.CancelEventHandler(this.txtGD_Validating);
            // 
            // lblGD
            // 
            resources.ApplyResources(this.lblGD, "lblGD");
            this.lblGD.Name = "lblGD";
            this.lblGD.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtNeN
            // 
            resources.ApplyResources(this.txtNeN, "txtNeN");
            this.txtNeN.Name = "txtNeN";
            this.txtNeN.Click += new System.EventHandler(this.txt_Click);
            this.txtNeN.Validating += new System.ComponentModel.CancelEventHandler(this.txtNeN_Validating);
            // 
            // lblNeN
            // 
            resources.ApplyResources(this.lblNeN, "lblNeN");
            this.lblNeN.Name = "lblNeN";
            this.lblNeN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtNe
            // 
            resources.ApplyResources(this.txtNe, "txtNe");
            this.txtNe.Name = "txtNe";
            this.txtNe.Click += new System.EventHandler(this.txt_Click);
            this.txtNe.Validating += new System.ComponentModel.CancelEventHandler(this.txtNe_Validating);
            // 
            // lblNe
            // 
            resources.ApplyResources(this.lblNe, "lblNe");
            this.lblNe.Name = "lblNe";
            this.lblNe.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtN
            // 
            resources.ApplyResources(this.txtN, "txtN");
            this.txtN.Name = "txtN";
            this.txtN.Click += new System.EventHandler(this.txt_Click);
            this.txtN.Validating += new System.ComponentModel.CancelEventHandler(this.txtN_Validating);
            // 
            // lblN
            // 
            resources.ApplyResources(this.lblN, "lblN");
            this.lblN.Name = "lblN";
            this.lblN.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtLambda
            // 
            resources.ApplyResources(this.txtLambda, "txtLambda");
            this.txtLambda.Name = "txtLambda";
            this.txtLambda.Click += new System.EventHandler(this.txt_Click);
            this.txtLambda.Validating += new System.ComponentModel.CancelEventHandler(this.txtLambda_Validating);
            // 
            // lblLambda
            // 
            resources.ApplyResources(this.lblLambda, "lblLambda");
            this.lblLambda.Name = "lblLambda";
            this.lblLambda.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtT
            // 
            resources.ApplyResources(this.txtT, "txtT");
            this.txtT.Name = "txtT";
            this.txtT.Click += new System.EventHandler(this.txt_Click);
            this.txtT.Validating += new System.ComponentModel.CancelEventHandler(this.txtT_Validating);
            // 
            // lblT
            // 
            resources.ApplyResources(this.lblT, "lblT");
            this.lblT.Name = "lblT";
            this.lblT.Click += new System.EventHandler(this.lbl_Click);
            // 
            // tbpRecs
            // 
            this.tbpRecs.Controls.Add(this.fgRecs);
            this.tbpRecs.Controls.Add(this.pnlRecsBottom);
            resources.ApplyResources(this.tbpRecs, "tbpRecs");
            this.tbpRecs.Name = "tbpRecs";
            this.tbpRecs.UseVisualStyleBackColor = true;
            // 
            // fgRecs
            // 
            this.fgRecs.AutoClipboard = true;
            resources.ApplyResources(this.fgRecs, "fgRecs");
            this.fgRecs.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgRecs.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgRecs.ColumnPickerInfo.ShowToolButton = false;
            this.fgRecs.ContextMenuStrip = this.ctxRecs;
            this.fgRecs.ExtendLastCol = true;
            this.fgRecs.Name = "fgRecs";
            this.fgRecs.Rows.DefaultSize = 20;
            this.fgRecs.StyleInfo = resources.GetString("fgRecs.StyleInfo");
            this.fgRecs.UseCompatibleTextRendering = false;
            this.fgRecs.RowColChange += new System.EventHandler(this.Table_RowColChange);
            this.fgRecs.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgRecs_BeforeEdit);
            this.fgRecs.Click += new System.EventHandler(this.fg_Click);
            // 
            // ctxRecs
            // 
            this.ctxRecs.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ctxRecs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12});
            this.ctxRecs.Name = "ctxSelection";
            resources.ApplyResources(this.ctxRecs, "ctxRecs");
            this.ctxRecs.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ctxRecs_ItemClicked);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Checked = true;
            this.toolStripMenuItem7.CheckOnClick = true;
            this.toolStripMenuItem7.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Checked = true;
            this.toolStripMenuItem8.CheckOnClick = true;
            this.toolStripMenuItem8.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Checked = true;
            this.toolStripMenuItem9.CheckOnClick = true;
            this.toolStripMenuItem9.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Checked = true;
            this.toolStripMenuItem10.CheckOnClick = true;
            this.toolStripMenuItem10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Checked = true;
            this.toolStripMenuItem11.CheckOnClick = true;
            this.toolStripMenuItem11.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Checked = true;
            this.toolStripMenuItem12.CheckOnClick = true;
            this.toolStripMenuItem12.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            // 
            // pnlRecsBottom
            // 
            this.pnlRecsBottom.Controls.Add(this.btnRecImportList);
            this.pnlRecsBottom.Controls.Add(this.btnClearRecs);
            this.pnlRecsBottom.Controls.Add(this.btnRecsRemoveDeselected);
            this.pnlRecsBottom.Controls.Add(this.btnRecsAddExcluded);
            this.pnlRecsBottom.Controls.Add(this.btnRecsExportInst);
            this.pnlRecsBottom.Controls.Add(this.btnResetRecs);
            this.pnlRecsBottom.Controls.Add(this.btnRecSave);
            this.pnlRecsBottom.Controls.Add(this.btnRecsExport);
            this.pnlRecsBottom.Controls.Add(this.lblRecsFilter);
            this.pnlRecsBottom.Controls.Add(this.btnRecsFilter);
            resources.ApplyResources(this.pnlRecsBottom, "pnlRecsBottom");
            this.pnlRecsBottom.Name = "pnlRecsBottom";
            this.pnlRecsBottom.Click += new System.EventHandler(this.pnl_Click);
            this.pnlRecsBottom.Layout += new System.Windows.Forms.LayoutEventHandler(this.pnlRecsBottom_Layout);
            // 
            // btnRecImportList
            // 
            resources.ApplyResources(this.btnRecImportList, "btnRecImportList");
            this.btnRecImportList.Name = "btnRecImportList";
            this.btnRecImportList.UseVisualStyleBackColor = true;
            this.btnRecImportList.Click += new System.EventHandler(this.btnRecImportList_Click);
            // 
            // btnClearRecs
            // 
            resources.ApplyResources(this.btnClearRecs, "btnClearRecs");
            this.btnClearRecs.Name = "btnClearRecs";
            this.btnClearRecs.UseVisualStyleBackColor = true;
            this.btnClearRecs.Click += new System.EventHandler(this.btnClearRecs_Click);
            // 
            // btnRecsRemoveDeselected
            // 
            resources.ApplyResources(this.btnRecsRemoveDeselected, "btnRecsRemoveDeselected");
            this.btnRecsRemoveDeselected.Name = "btnRecsRemoveDeselected";
            this.btnRecsRemoveDeselected.UseVisualStyleBackColor = true;
            this.btnRecsRemoveDeselected.Click += new System.EventHandler(this.btnRecsRemoveDeselected_Click);
            // 
            // btnRecsAddExcluded
            // 
            resources.ApplyResources(this.btnRecsAddExcluded, "btnRecsAddExcluded");
            this.btnRecsAddExcluded.Name = "btnRecsAddExcluded";
            this.btnRecsAddExcluded.UseVisualStyleBackColor = true;
            this.btnRecsAddExcluded.Click += new System.EventHandler(this.btnRecsAddExcluded_Click);
            // 
            // btnRecsExportInst
            // 
            resources.ApplyResources(this.btnRecsExportInst, "btnRecsExportInst");
            this.btnRecsExportInst.Name = "btnRecsExportInst";
            this.btnRecsExportInst.UseVisualStyleBackColor = true;
            this.btnRecsExportInst.Click += new System.EventHandler(this.btnRecsExportInst_Click);
            // 
            // btnResetRecs
            // 
            resources.ApplyResources(this.btnResetRecs, "btnResetRecs");
            this.btnResetRecs.Name = "btnResetRecs";
            this.btnResetRecs.UseVisualStyleBackColor = true;
            this.btnResetRecs.Click += new System.EventHandler(this.btnResetRecs_Click);
            // 
            // btnRecSave
            // 
            resources.ApplyResources(this.btnRecSave, "btnRecSave");
            this.btnRecSave.Name = "btnRecSave";
            this.btnRecSave.UseVisualStyleBackColor = true;
            this.btnRecSave.Click += new System.EventHandler(this.btnRecSave_Click);
            // 
            // btnRecsExport
            // 
            resources.ApplyResources(this.btnRecsExport, "btnRecsExport");
            this.btnRecsExport.Name = "btnRecsExport";
            this.btnRecsExport.UseVisualStyleBackColor = true;
            this.btnRecsExport.Click += new System.EventHandler(this.btnRecsExport_Click);
            // 
            // lblRecsFilter
            // 
            resources.ApplyResources(this.lblRecsFilter, "lblRecsFilter");
            this.lblRecsFilter.Name = "lblRecsFilter";
            this.lblRecsFilter.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnRecsFilter
            // 
            resources.ApplyResources(this.btnRecsFilter, "btnRecsFilter");
            this.btnRecsFilter.Name = "btnRecsFilter";
            this.btnRecsFilter.UseVisualStyleBackColor = true;
            this.btnRecsFilter.Click += new System.EventHandler(this.btnRecsFilter_Click);
            // 
            // tbpGRB
            // 
            this.tbpGRB.Controls.Add(this.gbSuffBankedSettings);
            this.tbpGRB.Controls.Add(this.gbSelectedGRBSummary);
            this.tbpGRB.Controls.Add(this.gbYourGRBs);
            resources.ApplyResources(this.tbpGRB, "tbpGRB");
            this.tbpGRB.Name = "tbpGRB";
            this.tbpGRB.UseVisualStyleBackColor = true;
            // 
            // gbSuffBankedSettings
            // 
            this.gbSuffBankedSettings.BackColor = System.Drawing.Color.Transparent;
            this.gbSuffBankedSettings.Controls.Add(this.btnSuffBankedCalc);
            this.gbSuffBankedSettings.Controls.Add(this.comboBox1);
            this.gbSuffBankedSettings.Controls.Add(this.lblFieldDosesSample);
            this.gbSuffBankedSettings.Controls.Add(this.txtSuffBanked);
            resources.ApplyResources(this.gbSuffBankedSettings, "gbSuffBankedSettings");
            this.gbSuffBankedSettings.Name = "gbSuffBankedSettings";
            this.gbSuffBankedSettings.TabStop = false;
            // 
            // btnSuffBankedCalc
            // 
            resources.ApplyResources(this.btnSuffBankedCalc, "btnSuffBankedCalc");
            this.btnSuffBankedCalc.Name = "btnSuffBankedCalc";
            this.btnSuffBankedCalc.UseVisualStyleBackColor = true;
            this.btnSuffBankedCalc.Click += new System.EventHandler(this.btnSuffBankedCalc_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // lblFieldDosesSample
            // 
            resources.ApplyResources(this.lblFieldDosesSample, "lblFieldDosesSample");
            this.lblFieldDosesSample.Name = "lblFieldDosesSample";
            // 
            // txtSuffBanked
            // 
            this.txtSuffBanked.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtSuffBanked, "txtSuffBanked");
            this.txtSuffBanked.Name = "txtSuffBanked";
            // 
            // gbSelectedGRBSummary
            // 
            resources.ApplyResources(this.gbSelectedGRBSummary, "gbSelectedGRBSummary");
            this.gbSelectedGRBSummary.Controls.Add(this.panelGRBSummaryStats);
            this.gbSelectedGRBSummary.Controls.Add(this.panelGRBSummary);
            this.gbSelectedGRBSummary.Name = "gbSelectedGRBSummary";
            this.gbSelectedGRBSummary.TabStop = false;
            // 
            // panelGRBSummaryStats
            // 
            this.panelGRBSummaryStats.Controls.Add(this.dataGridViewDetailedStats);
            resources.ApplyResources(this.panelGRBSummaryStats, "panelGRBSummaryStats");
            this.panelGRBSummaryStats.Name = "panelGRBSummaryStats";
            // 
            // dataGridViewDetailedStats
            // 
            this.dataGridViewDetailedStats.AllowUserToAddRows = false;
            this.dataGridViewDetailedStats.AllowUserToDeleteRows = false;
            this.dataGridViewDetailedStats.AllowUserToOrderColumns = true;
            this.dataGridViewDetailedStats.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewDetailedStats.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewDetailedStats, "dataGridViewDetailedStats");
            this.dataGridViewDetailedStats.Name = "dataGridViewDetailedStats";
            this.dataGridViewDetailedStats.ReadOnly = true;
            // 
            // panelGRBSummary
            // 
            this.panelGRBSummary.Controls.Add(this.dataGridGRBSummary);
            resources.ApplyResources(this.panelGRBSummary, "panelGRBSummary");
            this.panelGRBSummary.Name = "panelGRBSummary";
            // 
            // dataGridGRBSummary
            // 
            this.dataGridGRBSummary.AllowUserToAddRows = false;
            this.dataGridGRBSummary.AllowUserToDeleteRows = false;
            this.dataGridGRBSummary.AllowUserToOrderColumns = true;
            this.dataGridGRBSummary.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridGRBSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridGRBSummary, "dataGridGRBSummary");
            this.dataGridGRBSummary.Name = "dataGridGRBSummary";
            this.dataGridGRBSummary.RowTemplate.Height = 24;
            // 
            // gbYourGRBs
            // 
            this.gbYourGRBs.Controls.Add(this.labelUseGRB);
            this.gbYourGRBs.Controls.Add(this.btnApplyGRB);
            this.gbYourGRBs.Controls.Add(this.buttonDeleteGRB);
            this.gbYourGRBs.Controls.Add(this.textBoxSelectGRB);
            this.gbYourGRBs.Controls.Add(this.checkedLByourGRBs);
            this.gbYourGRBs.Controls.Add(this.btnGRBfromFile);
            this.gbYourGRBs.Controls.Add(this.pnlGRBSupplement);
            resources.ApplyResources(this.gbYourGRBs, "gbYourGRBs");
            this.gbYourGRBs.Name = "gbYourGRBs";
            this.gbYourGRBs.TabStop = false;
            // 
            // labelUseGRB
            // 
            resources.ApplyResources(this.labelUseGRB, "labelUseGRB");
            this.labelUseGRB.Name = "labelUseGRB";
            // 
            // btnApplyGRB
            // 
            resources.ApplyResources(this.btnApplyGRB, "btnApplyGRB");
            this.btnApplyGRB.Name = "btnApplyGRB";
            this.btnApplyGRB.UseVisualStyleBackColor = true;
            this.btnApplyGRB.Click += new System.EventHandler(this.btnApplyGRB_Click);
            // 
            // buttonDeleteGRB
            // 
            resources.ApplyResources(this.buttonDeleteGRB, "buttonDeleteGRB");
            this.buttonDeleteGRB.Name = "buttonDeleteGRB";
            this.buttonDeleteGRB.UseVisualStyleBackColor = true;
            this.buttonDeleteGRB.Click += new System.EventHandler(this.buttonDeleteGRB_Click);
            // 
            // textBoxSelectGRB
            // 
            this.textBoxSelectGRB.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxSelectGRB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxSelectGRB, "textBoxSelectGRB");
            this.textBoxSelectGRB.Name = "textBoxSelectGRB";
            this.textBoxSelectGRB.ReadOnly = true;
            // 
            // checkedLByourGRBs
            // 
            this.checkedLByourGRBs.CheckOnClick = true;
            this.checkedLByourGRBs.FormattingEnabled = true;
            resources.ApplyResources(this.checkedLByourGRBs, "checkedLByourGRBs");
            this.checkedLByourGRBs.Name = "checkedLByourGRBs";
            this.checkedLByourGRBs.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedLByourGRBs_ItemCheck);
            // 
            // btnGRBfromFile
            // 
            resources.ApplyResources(this.btnGRBfromFile, "btnGRBfromFile");
            this.btnGRBfromFile.Name = "btnGRBfromFile";
            this.btnGRBfromFile.UseVisualStyleBackColor = true;
            this.btnGRBfromFile.Click += new System.EventHandler(this.btnGRBfromFile_Click);
            // 
            // pnlGRBSupplement
            // 
            this.pnlGRBSupplement.BackColor = System.Drawing.Color.SeaShell;
            this.pnlGRBSupplement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlGRBSupplement.Controls.Add(this.btnGRBfromTable);
            this.pnlGRBSupplement.Controls.Add(this.lblSupplementGRB);
            resources.ApplyResources(this.pnlGRBSupplement, "pnlGRBSupplement");
            this.pnlGRBSupplement.Name = "pnlGRBSupplement";
            // 
            // btnGRBfromTable
            // 
            resources.ApplyResources(this.btnGRBfromTable, "btnGRBfromTable");
            this.btnGRBfromTable.Name = "btnGRBfromTable";
            this.btnGRBfromTable.UseVisualStyleBackColor = true;
            this.btnGRBfromTable.Click += new System.EventHandler(this.btnGRBfromTable_Click);
            // 
            // lblSupplementGRB
            // 
            this.lblSupplementGRB.BackColor = System.Drawing.Color.SeaShell;
            resources.ApplyResources(this.lblSupplementGRB, "lblSupplementGRB");
            this.lblSupplementGRB.Name = "lblSupplementGRB";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.LanguageMenuItem,
            this.helpToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.goLiteToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNewProject,
            this.menuFileOpenProject,
            this.menuFileSaveProject,
            this.menuFileSaveProjectAs,
            this.menuSaveProjectCore,
            this.menuSaveProjectCoreAs,
            this.savePMxSettingsToolStripMenuItem,
            this.exportToVortexToolStripMenuItem,
            this.toolStripMenuItem1,
            this.menuFileQuit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // menuFileNewProject
            // 
            this.menuFileNewProject.Name = "menuFileNewProject";
            resources.ApplyResources(this.menuFileNewProject, "menuFileNewProject");
            this.menuFileNewProject.Click += new System.EventHandler(this.menuFileNewProject_Click);
            // 
            // menuFileOpenProject
            // 
            this.menuFileOpenProject.Name = "menuFileOpenProject";
            resources.ApplyResources(this.menuFileOpenProject, "menuFileOpenProject");
            this.menuFileOpenProject.Click += new System.EventHandler(this.menuFileOpenProject_Click);
            // 
            // menuFileSaveProject
            // 
            this.menuFileSaveProject.Name = "menuFileSaveProject";
            resources.ApplyResources(this.menuFileSaveProject, "menuFileSaveProject");
            this.menuFileSaveProject.Click += new System.EventHandler(this.menuFileSaveProject_Click);
            // 
            // menuFileSaveProjectAs
            // 
            this.menuFileSaveProjectAs.Name = "menuFileSaveProjectAs";
            resources.ApplyResources(this.menuFileSaveProjectAs, "menuFileSaveProjectAs");
            this.menuFileSaveProjectAs.Click += new System.EventHandler(this.menuFileSaveProjectAs_Click);
            // 
            // menuSaveProjectCore
            // 
            this.menuSaveProjectCore.Name = "menuSaveProjectCore";
            resources.ApplyResources(this.menuSaveProjectCore, "menuSaveProjectCore");
            this.menuSaveProjectCore.Click += new System.EventHandler(this.menuSaveProjectCore_Click);
            // 
            // menuSaveProjectCoreAs
            // 
            this.menuSaveProjectCoreAs.Name = "menuSaveProjectCoreAs";
            resources.ApplyResources(this.menuSaveProjectCoreAs, "menuSaveProjectCoreAs");
            this.menuSaveProjectCoreAs.Click += new System.EventHandler(this.menuSaveProjectCoreAs_Click);
            // 
            // savePMxSettingsToolStripMenuItem
            // 
            this.savePMxSettingsToolStripMenuItem.Name = "savePMxSettingsToolStripMenuItem";
            resources.ApplyResources(this.savePMxSettingsToolStripMenuItem, "savePMxSettingsToolStripMenuItem");
            this.savePMxSettingsToolStripMenuItem.Click += new System.EventHandler(this.savePMxSettingsToolStripMenuItem_Click);
            // 
            // exportToVortexToolStripMenuItem
            // 
            this.exportToVortexToolStripMenuItem.Name = "exportToVortexToolStripMenuItem";
            resources.ApplyResources(this.exportToVortexToolStripMenuItem, "exportToVortexToolStripMenuItem");
            this.exportToVortexToolStripMenuItem.Click += new System.EventHandler(this.exportToVortexToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuFileQuit
            // 
            this.menuFileQuit.Name = "menuFileQuit";
            resources.ApplyResources(this.menuFileQuit, "menuFileQuit");
            this.menuFileQuit.Click += new System.EventHandler(this.menuFileQuit_Click);
            // 
            // LanguageMenuItem
            // 
            this.LanguageMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3});
            this.LanguageMenuItem.Name = "LanguageMenuItem";
            resources.ApplyResources(this.LanguageMenuItem, "LanguageMenuItem");
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Checked = true;
            this.toolStripMenuItem3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.whereDoIGoToGetHelpToolStripMenuItem,
            this.mnuHelpAbout,
            this.menuHelpManual,
            this.menuHelpGlossary,
            this.menuHelpHelp,
            this.toolStripSeparator1,
            this.userRegistrationToolStripMenuItem,
            this.menuHelpUpdate,
            this.supportConservationToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // whereDoIGoToGetHelpToolStripMenuItem
            // 
            this.whereDoIGoToGetHelpToolStripMenuItem.Name = "whereDoIGoToGetHelpToolStripMenuItem";
            resources.ApplyResources(this.whereDoIGoToGetHelpToolStripMenuItem, "whereDoIGoToGetHelpToolStripMenuItem");
            this.whereDoIGoToGetHelpToolStripMenuItem.Click += new System.EventHandler(this.whereDoIGoToGetHelpToolStripMenuItem_Click);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            resources.ApplyResources(this.mnuHelpAbout, "mnuHelpAbout");
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // menuHelpManual
            // 
            this.menuHelpManual.Name = "menuHelpManual";
            resources.ApplyResources(this.menuHelpManual, "menuHelpManual");
            this.menuHelpManual.Click += new System.EventHandler(this.menuHelpManual_Click);
            // 
            // menuHelpGlossary
            // 
            this.menuHelpGlossary.Name = "menuHelpGlossary";
            resources.ApplyResources(this.menuHelpGlossary, "menuHelpGlossary");
            this.menuHelpGlossary.Click += new System.EventHandler(this.menuHelpGlossary_Click);
            // 
            // menuHelpHelp
            // 
            this.menuHelpHelp.Name = "menuHelpHelp";
            resources.ApplyResources(this.menuHelpHelp, "menuHelpHelp");
            this.menuHelpHelp.Click += new System.EventHandler(this.menuHelpHelp_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // userRegistrationToolStripMenuItem
            // 
            this.userRegistrationToolStripMenuItem.Name = "userRegistrationToolStripMenuItem";
            resources.ApplyResources(this.userRegistrationToolStripMenuItem, "userRegistrationToolStripMenuItem");
            this.userRegistrationToolStripMenuItem.Click += new System.EventHandler(this.userRegistrationToolStripMenuItem_Click);
            // 
            // menuHelpUpdate
            // 
            this.menuHelpUpdate.Name = "menuHelpUpdate";
            resources.ApplyResources(this.menuHelpUpdate, "menuHelpUpdate");
            this.menuHelpUpdate.Click += new System.EventHandler(this.menuHelpUpdate_Click);
            // 
            // supportConservationToolStripMenuItem
            // 
            this.supportConservationToolStripMenuItem.Name = "supportConservationToolStripMenuItem";
            resources.ApplyResources(this.supportConservationToolStripMenuItem, "supportConservationToolStripMenuItem");
            this.supportConservationToolStripMenuItem.Click += new System.EventHandler(this.supportConservationToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuChgLblFont,
            this.toolStripMenuChgTblFont,
            this.toolStripSeparator3,
            this.ToolStripMenuGRBtab,
            this.toolStripMenuCustmPMx,
            this.toolStripMenuEnblFxns,
            this.toolStripMenuShowDisblFxns});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            // 
            // toolStripMenuChgLblFont
            // 
            this.toolStripMenuChgLblFont.Name = "toolStripMenuChgLblFont";
            resources.ApplyResources(this.toolStripMenuChgLblFont, "toolStripMenuChgLblFont");
            this.toolStripMenuChgLblFont.Click += new System.EventHandler(this.changeLabelFont_MenuClick);
            // 
            // toolStripMenuChgTblFont
            // 
            this.toolStripMenuChgTblFont.Name = "toolStripMenuChgTblFont";
            resources.ApplyResources(this.toolStripMenuChgTblFont, "toolStripMenuChgTblFont");
            this.toolStripMenuChgTblFont.Click += new System.EventHandler(this.setTableFont_MenuClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // ToolStripMenuGRBtab
            // 
            this.ToolStripMenuGRBtab.Name = "ToolStripMenuGRBtab";
            resources.ApplyResources(this.ToolStripMenuGRBtab, "ToolStripMenuGRBtab");
            this.ToolStripMenuGRBtab.Click += new System.EventHandler(this.enableGRBTabToolStripMenuItem_Click);
            // 
            // toolStripMenuCustmPMx
            // 
            this.toolStripMenuCustmPMx.Name = "toolStripMenuCustmPMx";
            resources.ApplyResources(this.toolStripMenuCustmPMx, "toolStripMenuCustmPMx");
            this.toolStripMenuCustmPMx.Click += new System.EventHandler(this.customizePMx_MenuClick);
            // 
            // toolStripMenuEnblFxns
            // 
            this.toolStripMenuEnblFxns.Name = "toolStripMenuEnblFxns";
            resources.ApplyResources(this.toolStripMenuEnblFxns, "toolStripMenuEnblFxns");
            this.toolStripMenuEnblFxns.Click += new System.EventHandler(this.enableAllFunctionalities_MenuClick);
            // 
            // toolStripMenuShowDisblFxns
            // 
            this.toolStripMenuShowDisblFxns.Name = "toolStripMenuShowDisblFxns";
            resources.ApplyResources(this.toolStripMenuShowDisblFxns, "toolStripMenuShowDisblFxns");
            this.toolStripMenuShowDisblFxns.Click += new System.EventHandler(this.showDisabledFxns_MenuClick);
            // 
            // goLiteToolStripMenuItem
            // 
            resources.ApplyResources(this.goLiteToolStripMenuItem, "goLiteToolStripMenuItem");
            this.goLiteToolStripMenuItem.Name = "goLiteToolStripMenuItem";
            this.goLiteToolStripMenuItem.Click += new System.EventHandler(this.goLiteToolStripMenuItem_Click_1);
            // 
            // openFileGRB
            // 
            resources.ApplyResources(this.openFileGRB, "openFileGRB");
            this.openFileGRB.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileGRB_FileOk);
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tbpReport.ResumeLayout(false);
            this.tbpReport.PerformLayout();
            this.tabOverview.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartDataQuality)).EndInit();
            this.txtDataQuality.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgDataQuality)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.tbpSelection.ResumeLayout(false);
            this.pnlSelectMain.ResumeLayout(false);
            this.pnlSelectMain.PerformLayout();
            this.groupDemogReplace.ResumeLayout(false);
            this.groupDemogReplace.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSelection)).EndInit();
            this.ctxSelection.ResumeLayout(false);
            this.pnlSelectionBottom.ResumeLayout(false);
            this.pnlSelectionBottom.PerformLayout();
            this.tbpDemog.ResumeLayout(false);
            this.pnlDemog.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartDemography)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgDemogSummary)).EndInit();
            this.pnlDemogSummary.ResumeLayout(false);
            this.pnlDemogSummary.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tbpGenetics.ResumeLayout(false);
            this.tbpGenetics.PerformLayout();
            this.pnlGenBottom.ResumeLayout(false);
            this.pnlGenBottom.PerformLayout();
            this.pnlGenetics.ResumeLayout(false);
            this.pnlGenetics.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgSummary)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartGenetics)).EndInit();
            this.tbpGoals.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartGoals)).EndInit();
            this.pnlGoals.ResumeLayout(false);
            this.pnlGoals.PerformLayout();
            this.pnlGoalsResults.ResumeLayout(false);
            this.gbFounderVars.ResumeLayout(false);
            this.gbFounderVars.PerformLayout();
            this.gbGoal.ResumeLayout(false);
            this.gbGoal.PerformLayout();
            this.gbPopVars.ResumeLayout(false);
            this.gbPopVars.PerformLayout();
            this.tbpRecs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgRecs)).EndInit();
            this.ctxRecs.ResumeLayout(false);
            this.pnlRecsBottom.ResumeLayout(false);
            this.pnlRecsBottom.PerformLayout();
            this.tbpGRB.ResumeLayout(false);
            this.gbSuffBankedSettings.ResumeLayout(false);
            this.gbSuffBankedSettings.PerformLayout();
            this.gbSelectedGRBSummary.ResumeLayout(false);
            this.panelGRBSummaryStats.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDetailedStats)).EndInit();
            this.panelGRBSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridGRBSummary)).EndInit();
            this.gbYourGRBs.ResumeLayout(false);
            this.gbYourGRBs.PerformLayout();
            this.pnlGRBSupplement.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
