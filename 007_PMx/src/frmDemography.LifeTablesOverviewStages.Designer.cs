using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDemography));
            this.fgLTFemaleModel.ColumnPickerInfo.ShowToolButton = false;
            this.fgLTFemaleModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgLTFemaleModel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgLTFemaleModel.Location = new System.Drawing.Point(4, 29);
            this.fgLTFemaleModel.Name = "fgLTFemaleModel";
            this.fgLTFemaleModel.Rows.DefaultSize = 20;
            this.fgLTFemaleModel.Size = new System.Drawing.Size(536, 411);
            this.fgLTFemaleModel.StyleInfo = resources.GetString("fgLTFemaleModel.StyleInfo");
            this.fgLTFemaleModel.TabIndex = 5;
            this.fgLTFemaleModel.UseCompatibleTextRendering = false;
            this.fgLTFemaleModel.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgLTFemaleModel_BeforeEdit);
            this.fgLTFemaleModel.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgLTFemaleModel_AfterEdit);
            this.fgLTFemaleModel.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(fgLTFemaleModel_ValidateEdit);
            this.fgLTFemaleModel.Click += new System.EventHandler(fg_Click);
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.btnLTFemaleSave);
            this.panel12.Controls.Add(this.btnLTFemaleImport);
            this.panel12.Controls.Add(this.btnLTFemaleModelExport);
            this.panel12.Controls.Add(this.btnLTFemaleReset);
            this.panel12.Controls.Add(this.btnLTFemaleSmooth);
            this.panel12.Controls.Add(this.lblLTFemaleStatsModel);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel12.Location = new System.Drawing.Point(4, 440);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(536, 68);
            this.panel12.TabIndex = 4;
            // 
            // btnLTFemaleSave
            // 
            this.btnLTFemaleSave.Location = new System.Drawing.Point(424, 42);
            this.btnLTFemaleSave.Name = "btnLTFemaleSave";
            this.btnLTFemaleSave.Size = new System.Drawing.Size(100, 26);
            this.btnLTFemaleSave.TabIndex = 17;
            this.btnLTFemaleSave.Text = "Save";
            this.btnLTFemaleSave.UseVisualStyleBackColor = true;
            this.btnLTFemaleSave.Click += new System.EventHandler(this.btnLTMaleSave_Click);
            // 
            // btnLTFemaleImport
            // 
            this.btnLTFemaleImport.Location = new System.Drawing.Point(320, 42);
            this.btnLTFemaleImport.Name = "btnLTFemaleImport";
            this.btnLTFemaleImport.Size = new System.Drawing.Size(100, 26);
            this.btnLTFemaleImport.TabIndex = 16;
            this.btnLTFemaleImport.Text = "Import";
            this.btnLTFemaleImport.UseVisualStyleBackColor = true;
            this.btnLTFemaleImport.Click += new System.EventHandler(this.btnLTMaleImport_Click);
            // 
            // btnLTFemaleModelExport
            // 
            this.btnLTFemaleModelExport.Location = new System.Drawing.Point(8, 42);
            this.btnLTFemaleModelExport.Name = "btnLTFemaleModelExport";
            this.btnLTFemaleModelExport.Size = new System.Drawing.Size(100, 26);
            this.btnLTFemaleModelExport.TabIndex = 15;
            this.btnLTFemaleModelExport.Text = "Export";
            this.btnLTFemaleModelExport.UseVisualStyleBackColor = true;
            this.btnLTFemaleModelExport.Click += new System.EventHandler(this.btnLTFemaleModelExport_Click);
            // 
            // btnLTFemaleReset
            // 
            this.btnLTFemaleReset.Location = new System.Drawing.Point(112, 42);
            this.btnLTFemaleReset.Name = "btnLTFemaleReset";
            this.btnLTFemaleReset.Size = new System.Drawing.Size(100, 26);
            this.btnLTFemaleReset.TabIndex = 5;
            this.btnLTFemaleReset.Text = "Reset Table";
            this.btnLTFemaleReset.UseVisualStyleBackColor = true;
            this.btnLTFemaleReset.Click += new System.EventHandler(this.btnLTFemaleReset_Click);
            // 
            // btnLTFemaleSmooth
            // 
            this.btnLTFemaleSmooth.Location = new System.Drawing.Point(216, 42);
            this.btnLTFemaleSmooth.Name = "btnLTFemaleSmooth";
            this.btnLTFemaleSmooth.Size = new System.Drawing.Size(100, 26);
            this.btnLTFemaleSmooth.TabIndex = 4;
            this.btnLTFemaleSmooth.Text = "Smooth";
            this.btnLTFemaleSmooth.UseVisualStyleBackColor = true;
            this.btnLTFemaleSmooth.Click += new System.EventHandler(this.btnLTFemaleSmooth_Click);
            // 
            // lblLTFemaleStatsModel
            // 
            this.lblLTFemaleStatsModel.Location = new System.Drawing.Point(8, 4);
            this.lblLTFemaleStatsModel.Name = "lblLTFemaleStatsModel";
            this.lblLTFemaleStatsModel.Size = new System.Drawing.Size(512, 34);
            this.lblLTFemaleStatsModel.TabIndex = 1;
            this.lblLTFemaleStatsModel.Text = "r = ; etc.";
            this.lblLTFemaleStatsModel.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.lblFemaleModelData);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel13.Location = new System.Drawing.Point(4, 4);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(536, 25);
            this.panel13.TabIndex = 3;
            // 
            // lblFemaleModelData
            // 
            this.lblFemaleModelData.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFemaleModelData.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFemaleModelData.Location = new System.Drawing.Point(0, 0);
            this.lblFemaleModelData.Name = "lblFemaleModelData";
            this.lblFemaleModelData.Size = new System.Drawing.Size(536, 24);
            this.lblFemaleModelData.TabIndex = 1;
            this.lblFemaleModelData.Text = "Females: Model Data";
            this.lblFemaleModelData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFemaleModelData.Click += new System.EventHandler(this.lblFemaleModelData_Click);
            // 
            // tbpLTMale
            // 
            this.tbpLTMale.Controls.Add(this.tableLayoutPanel1);
            this.tbpLTMale.Location = new System.Drawing.Point(4, 22);
            this.tbpLTMale.Name = "tbpLTMale";
            this.tbpLTMale.Padding = new System.Windows.Forms.Padding(3);
            this.tbpLTMale.Size = new System.Drawing.Size(1105, 524);
            this.tbpLTMale.TabIndex = 0;
            this.tbpLTMale.Text = "Male Life Table";
            this.tbpLTMale.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1099, 518);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.fgLTMaleActual);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(4);
            this.panel2.Size = new System.Drawing.Size(543, 512);
            this.panel2.TabIndex = 0;
            // 
            // fgLTMaleActual
            // 
            this.fgLTMaleActual.AllowEditing = false;
            this.fgLTMaleActual.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgLTMaleActual.AutoClipboard = true;
            this.fgLTMaleActual.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgLTMaleActual.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgLTMaleActual.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgLTMaleActual.ColumnPickerInfo.ShowToolButton = false;
            this.fgLTMaleActual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgLTMaleActual.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgLTMaleActual.Location = new System.Drawing.Point(4, 29);
            this.fgLTMaleActual.Name = "fgLTMaleActual";
            this.fgLTMaleActual.Rows.DefaultSize = 20;
            this.fgLTMaleActual.Size = new System.Drawing.Size(535, 443);
            this.fgLTMaleActual.StyleInfo = resources.GetString("fgLTMaleActual.StyleInfo");
            this.fgLTMaleActual.TabIndex = 2;
            this.fgLTMaleActual.UseCompatibleTextRendering = false;
            this.fgLTMaleActual.Click += new System.EventHandler(this.fgLTMaleActual_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btnMaleActualExport);
            this.panel4.Controls.Add(this.lblLTMaleStatsActual);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(4, 472);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(535, 36);
            this.panel4.TabIndex = 1;
            // 
            // btnMaleActualExport
            // 
            this.btnMaleActualExport.Location = new System.Drawing.Point(-1, 4);
            this.btnMaleActualExport.Name = "btnMaleActualExport";
            this.btnMaleActualExport.Size = new System.Drawing.Size(62, 30);
            this.btnMaleActualExport.TabIndex = 15;
            this.btnMaleActualExport.Text = "Export";
            this.btnMaleActualExport.UseVisualStyleBackColor = true;
            this.btnMaleActualExport.Click += new System.EventHandler(this.btnMaleActualExport_Click);
            // 
            // lblLTMaleStatsActual
            // 
            this.lblLTMaleStatsActual.Location = new System.Drawing.Point(62, 4);
            this.lblLTMaleStatsActual.Name = "lblLTMaleStatsActual";
            this.lblLTMaleStatsActual.Size = new System.Drawing.Size(466, 32);
            this.lblLTMaleStatsActual.TabIndex = 0;
            this.lblLTMaleStatsActual.Text = "r = ; etc.";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelMalesActData);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(4, 4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(535, 25);
            this.panel3.TabIndex = 0;
            // 
            // labelMalesActData
            // 
            this.labelMalesActData.BackColor = System.Drawing.Color.Transparent;
            this.labelMalesActData.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMalesActData.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMalesActData.Location = new System.Drawing.Point(0, 0);
            this.labelMalesActData.Name = "labelMalesActData";
            this.labelMalesActData.Size = new System.Drawing.Size(535, 21);
            this.labelMalesActData.TabIndex = 2;
            this.labelMalesActData.Text = "Males: Actual Data";
            this.labelMalesActData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelMalesActData.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.fgLTMaleModel);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(552, 3);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(4);
            this.panel5.Size = new System.Drawing.Size(544, 512);
            this.panel5.TabIndex = 1;
            // 
            // fgLTMaleModel
            // 
            this.fgLTMaleModel.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgLTMaleModel.AutoClipboard = true;
            this.fgLTMaleModel.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgLTMaleModel.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgLTMaleModel.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgLTMaleModel.ColumnPickerInfo.ShowToolButton = false;
            this.fgLTMaleModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgLTMaleModel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgLTMaleModel.Location = new System.Drawing.Point(4, 29);
            this.fgLTMaleModel.Name = "fgLTMaleModel";
            this.fgLTMaleModel.Rows.DefaultSize = 20;
            this.fgLTMaleModel.Size = new System.Drawing.Size(536, 411);
            this.fgLTMaleModel.StyleInfo = resources.GetString("fgLTMaleModel.StyleInfo");
            this.fgLTMaleModel.TabIndex = 5;
            this.fgLTMaleModel.UseCompatibleTextRendering = false;
            this.fgLTMaleModel.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgLTMaleModel_BeforeEdit);
            this.fgLTMaleModel.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgLTMaleModel_AfterEdit);
            this.fgLTMaleModel.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(fgLTMaleModel_ValidateEdit);
            this.fgLTMaleModel.Click += new System.EventHandler(fg_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnLTMaleSave);
            this.panel6.Controls.Add(this.btnLTMaleImport);
            this.panel6.Controls.Add(this.btnLTMaleModelExport);
            this.panel6.Controls.Add(this.btnLTMaleReset);
            this.panel6.Controls.Add(this.btnLTMaleSmooth);
            this.panel6.Controls.Add(this.lblLTMaleStatsModel);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(4, 440);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(536, 68);
            this.panel6.TabIndex = 4;
            // 
            // btnLTMaleSave
            // 
            this.btnLTMaleSave.Location = new System.Drawing.Point(424, 42);
            this.btnLTMaleSave.Name = "btnLTMaleSave";
            this.btnLTMaleSave.Size = new System.Drawing.Size(100, 26);
            this.btnLTMaleSave.TabIndex = 19;
            this.btnLTMaleSave.Text = "Save";
            this.btnLTMaleSave.UseVisualStyleBackColor = true;
            this.btnLTMaleSave.Click += new System.EventHandler(this.btnLTMaleSave_Click);
            // 
            // btnLTMaleImport
            // 
            this.btnLTMaleImport.Location = new System.Drawing.Point(320, 42);
            this.btnLTMaleImport.Name = "btnLTMaleImport";
            this.btnLTMaleImport.Size = new System.Drawing.Size(100, 26);
            this.btnLTMaleImport.TabIndex = 18;
            this.btnLTMaleImport.Text = "Import";
            this.btnLTMaleImport.UseVisualStyleBackColor = true;
            this.btnLTMaleImport.Click += new System.EventHandler(this.btnLTMaleImport_Click);
            // 
            // btnLTMaleModelExport
            // 
            this.btnLTMaleModelExport.Location = new System.Drawing.Point(8, 42);
            this.btnLTMaleModelExport.Name = "btnLTMaleModelExport";
            this.btnLTMaleModelExport.Size = new System.Drawing.Size(100, 26);
            this.btnLTMaleModelExport.TabIndex = 15;
            this.btnLTMaleModelExport.Text = "Export";
            this.btnLTMaleModelExport.UseVisualStyleBackColor = true;
            this.btnLTMaleModelExport.Click += new System.EventHandler(this.btnLTMaleModelExport_Click);
            // 
            // btnLTMaleReset
            // 
            this.btnLTMaleReset.Location = new System.Drawing.Point(112, 42);
            this.btnLTMaleReset.Name = "btnLTMaleReset";
            this.btnLTMaleReset.Size = new System.Drawing.Size(100, 26);
            this.btnLTMaleReset.TabIndex = 3;
            this.btnLTMaleReset.Text = "Reset Table";
            this.btnLTMaleReset.UseVisualStyleBackColor = true;
            this.btnLTMaleReset.Click += new System.EventHandler(this.btnLTMaleReset_Click);
            // 
            // btnLTMaleSmooth
            // 
            this.btnLTMaleSmooth.Location = new System.Drawing.Point(216, 42);
            this.btnLTMaleSmooth.Name = "btnLTMaleSmooth";
            this.btnLTMaleSmooth.Size = new System.Drawing.Size(100, 26);
            this.btnLTMaleSmooth.TabIndex = 2;
            this.btnLTMaleSmooth.Text = "Smooth";
            this.btnLTMaleSmooth.UseVisualStyleBackColor = true;
            this.btnLTMaleSmooth.Click += new System.EventHandler(this.btnLTMaleSmooth_Click);
            // 
            // lblLTMaleStatsModel
            // 
            this.lblLTMaleStatsModel.Location = new System.Drawing.Point(8, 4);
            this.lblLTMaleStatsModel.Name = "lblLTMaleStatsModel";
            this.lblLTMaleStatsModel.Size = new System.Drawing.Size(512, 34);
            this.lblLTMaleStatsModel.TabIndex = 1;
            this.lblLTMaleStatsModel.Text = "r = ; etc.";
            this.lblLTMaleStatsModel.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.lblMaleModelData);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(4, 4);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(536, 25);
            this.panel7.TabIndex = 3;
            // 
            // lblMaleModelData
            // 
            this.lblMaleModelData.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMaleModelData.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaleModelData.Location = new System.Drawing.Point(0, 0);
            this.lblMaleModelData.Name = "lblMaleModelData";
            this.lblMaleModelData.Size = new System.Drawing.Size(536, 21);
            this.lblMaleModelData.TabIndex = 1;
            this.lblMaleModelData.Text = "Males: Model Data";
            this.lblMaleModelData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaleModelData.Click += new System.EventHandler(this.lblMaleModelData_Click);
            // 
            // tbpOverview
            // 
            this.tbpOverview.BackColor = System.Drawing.Color.Transparent;
            this.tbpOverview.Controls.Add(this.tableLayoutPanel6);
            this.tbpOverview.Controls.Add(this.panel15);
            this.tbpOverview.Location = new System.Drawing.Point(4, 22);
            this.tbpOverview.Name = "tbpOverview";
            this.tbpOverview.Padding = new System.Windows.Forms.Padding(3);
            this.tbpOverview.Size = new System.Drawing.Size(1105, 524);
            this.tbpOverview.TabIndex = 10;
            this.tbpOverview.Text = "Overview";
            this.tbpOverview.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.pnlOverviewAgeDist, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.pnlOverviewCensus, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.pnlOverviewProjections, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.pnlOverviewMx, 1, 1);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(561, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(541, 518);
            this.tableLayoutPanel6.TabIndex = 5;
            // 
            // pnlOverviewAgeDist
            // 
            this.pnlOverviewAgeDist.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlOverviewAgeDist.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOverviewAgeDist.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverviewAgeDist.Location = new System.Drawing.Point(3, 3);
            this.pnlOverviewAgeDist.Name = "pnlOverviewAgeDist";
            this.pnlOverviewAgeDist.Size = new System.Drawing.Size(264, 253);
            this.pnlOverviewAgeDist.TabIndex = 0;
            this.pnlOverviewAgeDist.Click += new System.EventHandler(this.pnl_Click);
            this.pnlOverviewAgeDist.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlOverallAgeDist_Paint);
            // 
            // pnlOverviewCensus
            // 
            this.pnlOverviewCensus.Controls.Add(this.chartOverviewCensus);
            this.pnlOverviewCensus.Controls.Add(this.lblOverviewCensus);
            this.pnlOverviewCensus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverviewCensus.Location = new System.Drawing.Point(273, 3);
            this.pnlOverviewCensus.Name = "pnlOverviewCensus";
            this.pnlOverviewCensus.Size = new System.Drawing.Size(265, 253);
            this.pnlOverviewCensus.TabIndex = 1;
            // 
            // chartOverviewCensus
            // 
            this.chartOverviewCensus.BackColor = System.Drawing.Color.Transparent;
            this.chartOverviewCensus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartOverviewCensus.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartOverviewCensus.Location = new System.Drawing.Point(0, 0);
            this.chartOverviewCensus.Name = "chartOverviewCensus";
            this.chartOverviewCensus.PropBag = resources.GetString("chartOverviewCensus.PropBag");
            this.chartOverviewCensus.Size = new System.Drawing.Size(265, 253);
            this.chartOverviewCensus.TabIndex = 9;
            this.chartOverviewCensus.Click += new System.EventHandler(this.chart_Click);
            this.chartOverviewCensus.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // lblOverviewCensus
            // 
            this.lblOverviewCensus.AutoSize = true;
            this.lblOverviewCensus.Location = new System.Drawing.Point(50, 101);
            this.lblOverviewCensus.Name = "lblOverviewCensus";
            this.lblOverviewCensus.Size = new System.Drawing.Size(108, 13);
            this.lblOverviewCensus.TabIndex = 10;
            this.lblOverviewCensus.Text = "Census Not Available";
            // 
            // pnlOverviewProjections
            // 
            this.pnlOverviewProjections.Controls.Add(this.chartOverviewProjections);
            this.pnlOverviewProjections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverviewProjections.Location = new System.Drawing.Point(3, 262);
            this.pnlOverviewProjections.Name = "pnlOverviewProjections";
            this.pnlOverviewProjections.Size = new System.Drawing.Size(264, 253);
            this.pnlOverviewProjections.TabIndex = 2;
            // 
            // chartOverviewProjections
            // 
            this.chartOverviewProjections.BackColor = System.Drawing.Color.Transparent;
            this.chartOverviewProjections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartOverviewProjections.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartOverviewProjections.Location = new System.Drawing.Point(0, 0);
            this.chartOverviewProjections.Name = "chartOverviewProjections";
            this.chartOverviewProjections.PropBag = resources.GetString("chartOverviewProjections.PropBag");
            this.chartOverviewProjections.Size = new System.Drawing.Size(264, 253);
            this.chartOverviewProjections.TabIndex = 9;
            this.chartOverviewProjections.Click += new System.EventHandler(this.chart_Click);
            this.chartOverviewProjections.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // pnlOverviewMx
            // 
            this.pnlOverviewMx.Controls.Add(this.chartOverviewOffspring);
            this.pnlOverviewMx.Controls.Add(this.chartOverviewDeaths);
            this.pnlOverviewMx.Controls.Add(this.chartOverviewMx);
            this.pnlOverviewMx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOverviewMx.Location = new System.Drawing.Point(273, 262);
            this.pnlOverviewMx.Name = "pnlOverviewMx";
            this.pnlOverviewMx.Size = new System.Drawing.Size(265, 253);
            this.pnlOverviewMx.TabIndex = 3;
            // 
            // chartOverviewOffspring
            // 
            this.chartOverviewOffspring.BackColor = System.Drawing.Color.Transparent;
            this.chartOverviewOffspring.Dock = System.Windows.Forms.DockStyle.Top;
            this.chartOverviewOffspring.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartOverviewOffspring.Location = new System.Drawing.Point(0, 0);
            this.chartOverviewOffspring.Name = "chartOverviewOffspring";
            this.chartOverviewOffspring.PropBag = resources.GetString("chartOverviewOffspring.PropBag");
            this.chartOverviewOffspring.Size = new System.Drawing.Size(265, 126);
            this.chartOverviewOffspring.TabIndex = 11;
            // 
            // chartOverviewDeaths
            // 
            this.chartOverviewDeaths.BackColor = System.Drawing.Color.Transparent;
            this.chartOverviewDeaths.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.chartOverviewDeaths.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartOverviewDeaths.Location = new System.Drawing.Point(0, 127);
            this.chartOverviewDeaths.Name = "chartOverviewDeaths";
            this.chartOverviewDeaths.PropBag = resources.GetString("chartOverviewDeaths.PropBag");
            this.chartOverviewDeaths.Size = new System.Drawing.Size(265, 126);
            this.chartOverviewDeaths.TabIndex = 10;
            // 
            // chartOverviewMx
            // 
            this.chartOverviewMx.BackColor = System.Drawing.Color.Transparent;
            this.chartOverviewMx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartOverviewMx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartOverviewMx.Location = new System.Drawing.Point(0, 0);
            this.chartOverviewMx.Name = "chartOverviewMx";
            this.chartOverviewMx.PropBag = resources.GetString("chartOverviewMx.PropBag");
            this.chartOverviewMx.Size = new System.Drawing.Size(265, 253);
            this.chartOverviewMx.TabIndex = 9;
            this.chartOverviewMx.Click += new System.EventHandler(this.chart_Click);
            this.chartOverviewMx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel15
            // 
            this.panel15.Controls.Add(this.fgOverview);
            this.panel15.Controls.Add(this.panel31);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel15.Location = new System.Drawing.Point(3, 3);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(558, 518);
            this.panel15.TabIndex = 4;
            // 
            // fgOverview
            // 
            this.fgOverview.AllowEditing = false;
            this.fgOverview.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.Both;
            this.fgOverview.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgOverview.AutoClipboard = true;
            this.fgOverview.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgOverview.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgOverview.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgOverview.ColumnPickerInfo.ShowToolButton = false;
            this.fgOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgOverview.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgOverview.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fgOverview.Location = new System.Drawing.Point(0, 0);
            this.fgOverview.Name = "fgOverview";
            this.fgOverview.Rows.DefaultSize = 20;
            this.fgOverview.Size = new System.Drawing.Size(558, 478);
            this.fgOverview.StyleInfo = resources.GetString("fgOverview.StyleInfo");
            this.fgOverview.TabIndex = 3;
            this.fgOverview.UseCompatibleTextRendering = false;
            this.fgOverview.RowColChange += new System.EventHandler(this.Table_RowColChange);
            this.fgOverview.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel31
            // 
            this.panel31.Controls.Add(this.btnOverviewExport);
            this.panel31.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel31.Location = new System.Drawing.Point(0, 478);
            this.panel31.Name = "panel31";
            this.panel31.Size = new System.Drawing.Size(558, 40);
            this.panel31.TabIndex = 0;
            this.panel31.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnOverviewExport
            // 
            this.btnOverviewExport.Location = new System.Drawing.Point(2, 6);
            this.btnOverviewExport.Name = "btnOverviewExport";
            this.btnOverviewExport.Size = new System.Drawing.Size(62, 30);
            this.btnOverviewExport.TabIndex = 0;
            this.btnOverviewExport.Text = "Export";
            this.btnOverviewExport.UseVisualStyleBackColor = true;
            this.btnOverviewExport.Click += new System.EventHandler(this.btnOverviewExport_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbpOverview);
            this.tabControl1.Controls.Add(this.tbpLTMale);
            this.tabControl1.Controls.Add(this.tbpLTFemale);
            this.tabControl1.Controls.Add(this.tbpAgeBasedStagesMale);
            this.tabControl1.Controls.Add(this.tbpAgeBasedStagesFemale);
            this.tabControl1.Controls.Add(this.tbpGenericStagesMale);
            this.tabControl1.Controls.Add(this.tbpGenericStagesFemale);
            this.tabControl1.Controls.Add(this.tbpIndividualData);
            this.tabControl1.Controls.Add(this.tbpAgeDist);
            this.tabControl1.Controls.Add(this.tbpCensus);
            this.tabControl1.Controls.Add(this.tbpSeason);
            this.tabControl1.Controls.Add(this.tbpTotalProject);
            this.tabControl1.Controls.Add(this.tbpReproPlan);
            this.tabControl1.Controls.Add(this.tbpAddRemove);
            this.tabControl1.Controls.Add(this.tbpAvailability);
            this.tabControl1.Controls.Add(this.tbpGraphs);
            this.tabControl1.Controls.Add(this.tbpSettings);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1113, 550);
            this.tabControl1.TabIndex = 2;
            this.tabControl1.DoubleClick += new System.EventHandler(this.tab_Click);
            // 
            // tbpAgeBasedStagesMale
            // 
            this.tbpAgeBasedStagesMale.Controls.Add(this.tableLayoutPanel3);
            this.tbpAgeBasedStagesMale.Location = new System.Drawing.Point(4, 22);
            this.tbpAgeBasedStagesMale.Name = "tbpAgeBasedStagesMale";
            this.tbpAgeBasedStagesMale.Padding = new System.Windows.Forms.Padding(3);
            this.tbpAgeBasedStagesMale.Size = new System.Drawing.Size(1105, 524);
            this.tbpAgeBasedStagesMale.TabIndex = 17;
            this.tbpAgeBasedStagesMale.Text = "Male ABStages";
            this.tbpAgeBasedStagesMale.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.panel73, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panel70, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1099, 518);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // panel73
            // 
            this.panel73.Controls.Add(this.fgMaleABStages);
            this.panel73.Controls.Add(this.panel74);
            this.panel73.Controls.Add(this.panel75);
            this.panel73.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel73.Location = new System.Drawing.Point(552, 3);
            this.panel73.Name = "panel73";
            this.panel73.Padding = new System.Windows.Forms.Padding(4);
            this.panel73.Size = new System.Drawing.Size(544, 512);
            this.panel73.TabIndex = 3;
            // 
            // fgMaleABStages
            // 
            this.fgMaleABStages.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgMaleABStages.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgMaleABStages.AutoClipboard = true;
            this.fgMaleABStages.ColumnInfo = "10,1,0,0,0,100,Columns:5{Style:\"Margins:1, 0, 0, 0;TextEffect:Flat;TextDirection:N" +
    "ormal;Trimming:None;\";}\t";
            this.fgMaleABStages.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgMaleABStages.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgMaleABStages.ColumnPickerInfo.ShowToolButton = false;
            this.fgMaleABStages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgMaleABStages.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMaleABStages.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fgMaleABStages.Location = new System.Drawing.Point(4, 29);
            this.fgMaleABStages.Name = "fgMaleABStages";
            this.fgMaleABStages.Rows.DefaultSize = 20;
            this.fgMaleABStages.Size = new System.Drawing.Size(536, 370);
            this.fgMaleABStages.StyleInfo = resources.GetString("fgMaleABStages.StyleInfo");
            this.fgMaleABStages.TabIndex = 5;
            this.fgMaleABStages.UseCompatibleTextRendering = false;
            this.fgMaleABStages.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgMaleABStages_BeforeEdit);
            this.fgMaleABStages.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgMaleABStages_AfterEdit);
            this.fgMaleABStages.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(fgMaleABStages_ValidateEdit);
            // 
            // panel74
            // 
            this.panel74.Controls.Add(this.lblMaleStagesNote);
            this.panel74.Controls.Add(this.btnMaleDefineStages);
            this.panel74.Controls.Add(this.btnMaleStagesSave);
            this.panel74.Controls.Add(this.btnMaleStagesImport);
            this.panel74.Controls.Add(this.btnMaleStagesExport);
            this.panel74.Controls.Add(this.btnMaleStagesReset);
            this.panel74.Controls.Add(this.lblMaleStagesStats);
            this.panel74.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel74.Location = new System.Drawing.Point(4, 399);
            this.panel74.Name = "panel74";
            this.panel74.Size = new System.Drawing.Size(536, 109);
            this.panel74.TabIndex = 4;
            // 
            // lblMaleStagesNote
            // 
            this.lblMaleStagesNote.Location = new System.Drawing.Point(3, 3);
            this.lblMaleStagesNote.Name = "lblMaleStagesNote";
            this.lblMaleStagesNote.Size = new System.Drawing.Size(384, 37);
            this.lblMaleStagesNote.TabIndex = 2;
            this.lblMaleStagesNote.Text = "<Ro/T note>";
            // 
            // btnMaleDefineStages
            // 
            this.btnMaleDefineStages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaleDefineStages.Location = new System.Drawing.Point(417, 6);
            this.btnMaleDefineStages.Name = "btnMaleDefineStages";
            this.btnMaleDefineStages.Size = new System.Drawing.Size(100, 26);
            this.btnMaleDefineStages.TabIndex = 0;
            this.btnMaleDefineStages.Text = "Define Stages";
            this.btnMaleDefineStages.UseVisualStyleBackColor = true;
            this.btnMaleDefineStages.Click += new System.EventHandler(this.btnMaleAddStage_Click);
            // 
            // btnMaleStagesSave
            // 
            this.btnMaleStagesSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMaleStagesSave.Location = new System.Drawing.Point(383, 78);
            this.btnMaleStagesSave.Name = "btnMaleStagesSave";
            this.btnMaleStagesSave.Size = new System.Drawing.Size(100, 26);
            this.btnMaleStagesSave.TabIndex = 19;
            this.btnMaleStagesSave.Text = "Save";
            this.btnMaleStagesSave.UseVisualStyleBackColor = true;
            this.btnMaleStagesSave.Click += new System.EventHandler(this.btnMaleStagesSave_Click);
            // 
            // btnMaleStagesImport
            // 
            this.btnMaleStagesImport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMaleStagesImport.Location = new System.Drawing.Point(277, 78);
            this.btnMaleStagesImport.Name = "btnMaleStagesImport";
            this.btnMaleStagesImport.Size = new System.Drawing.Size(100, 26);
            this.btnMaleStagesImport.TabIndex = 18;
            this.btnMaleStagesImport.Text = "Import";
            this.btnMaleStagesImport.UseVisualStyleBackColor = true;
            this.btnMaleStagesImport.Click += new System.EventHandler(this.btnMaleStagesImport_Click);
            // 
            // btnMaleStagesExport
            // 
            this.btnMaleStagesExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMaleStagesExport.Location = new System.Drawing.Point(65, 77);
            this.btnMaleStagesExport.Name = "btnMaleStagesExport";
            this.btnMaleStagesExport.Size = new System.Drawing.Size(100, 26);
            this.btnMaleStagesExport.TabIndex = 15;
            this.btnMaleStagesExport.Text = "Export";
            this.btnMaleStagesExport.UseVisualStyleBackColor = true;
            this.btnMaleStagesExport.Click += new System.EventHandler(this.btnMaleStagesExport_Click);
            // 
            // btnMaleStagesReset
            // 
            this.btnMaleStagesReset.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMaleStagesReset.Location = new System.Drawing.Point(171, 77);
            this.btnMaleStagesReset.Name = "btnMaleStagesReset";
            this.btnMaleStagesReset.Size = new System.Drawing.Size(100, 26);
            this.btnMaleStagesReset.TabIndex = 3;
            this.btnMaleStagesReset.Text = "Reset Edits";
            this.btnMaleStagesReset.UseVisualStyleBackColor = true;
            this.btnMaleStagesReset.Click += new System.EventHandler(this.btnMaleStagesReset_Click);
            // 
            // lblMaleStagesStats
            // 
            this.lblMaleStagesStats.Location = new System.Drawing.Point(3, 44);
            this.lblMaleStagesStats.Name = "lblMaleStagesStats";
            this.lblMaleStagesStats.Size = new System.Drawing.Size(512, 34);
            this.lblMaleStagesStats.TabIndex = 1;
            this.lblMaleStagesStats.Text = "r = ; etc.";
            // 
            // panel75
            // 
            this.panel75.Controls.Add(this.lblMaleStageDataStageTab);
            this.panel75.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel75.Location = new System.Drawing.Point(4, 4);
            this.panel75.Name = "panel75";
            this.panel75.Size = new System.Drawing.Size(536, 25);
            this.panel75.TabIndex = 3;
            // 
            // lblMaleStageDataStageTab
            // 
            this.lblMaleStageDataStageTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMaleStageDataStageTab.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaleStageDataStageTab.Location = new System.Drawing.Point(0, 0);
            this.lblMaleStageDataStageTab.Name = "lblMaleStageDataStageTab";
            this.lblMaleStageDataStageTab.Size = new System.Drawing.Size(536, 21);
            this.lblMaleStageDataStageTab.TabIndex = 1;
            this.lblMaleStageDataStageTab.Text = "Males: Age-based Stages";
            this.lblMaleStageDataStageTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaleStageDataStageTab.Click += new System.EventHandler(this.lblMaleStageDataStageTab_Click);
            // 
            // panel70
            // 
            this.panel70.Controls.Add(this.fgMaleABStagesModel);
            this.panel70.Controls.Add(this.panel71);
            this.panel70.Controls.Add(this.panel72);
            this.panel70.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel70.Location = new System.Drawing.Point(3, 3);
            this.panel70.Name = "panel70";
            this.panel70.Padding = new System.Windows.Forms.Padding(4);
            this.panel70.Size = new System.Drawing.Size(543, 512);
            this.panel70.TabIndex = 2;
            // 
            // fgMaleABStagesModel
            // 
            this.fgMaleABStagesModel.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgMaleABStagesModel.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgMaleABStagesModel.AutoClipboard = true;
            this.fgMaleABStagesModel.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgMaleABStagesModel.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgMaleABStagesModel.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgMaleABStagesModel.ColumnPickerInfo.ShowToolButton = false;
            this.fgMaleABStagesModel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgMaleABStagesModel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMaleABStagesModel.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fgMaleABStagesModel.Location = new System.Drawing.Point(4, 29);
            this.fgMaleABStagesModel.Name = "fgMaleABStagesModel";
            this.fgMaleABStagesModel.Rows.DefaultSize = 20;
            this.fgMaleABStagesModel.Size = new System.Drawing.Size(535, 410);
            this.fgMaleABStagesModel.StyleInfo = resources.GetString("fgMaleABStagesModel.StyleInfo");
            this.fgMaleABStagesModel.TabIndex = 2;
            this.fgMaleABStagesModel.UseCompatibleTextRendering = false;
            this.fgMaleABStagesModel.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgMaleABStagesModel_BeforeEdit);
            this.fgMaleABStagesModel.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgMaleABStagesModel_AfterEdit);
            this.fgMaleABStagesModel.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(fgMaleABStagesModel_ValidateEdit);
            // 
            // panel71
            // 
            this.panel71.Controls.Add(this.btnModelMaleStagesSave);
            this.panel71.Controls.Add(this.btnModelMaleStagesImport);
            this.panel71.Controls.Add(this.btnModelMaleStagesReset);
            this.panel71.Controls.Add(this.btnModelMaleStagesSmooth);
            this.panel71.Controls.Add(this.btnModelMaleStagesExport);
            this.panel71.Controls.Add(this.lblMaleStagesStatsModel);
            this.panel71.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel71.Location = new System.Drawing.Point(4, 439);
            this.panel71.Name = "panel71";
            this.panel71.Size = new System.Drawing.Size(535, 69);
            this.panel71.TabIndex = 1;
            // 
            // btnModelMaleStagesSave
            // 
            this.btnModelMaleStagesSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnModelMaleStagesSave.Location = new System.Drawing.Point(428, 37);
            this.btnModelMaleStagesSave.Name = "btnModelMaleStagesSave";
            this.btnModelMaleStagesSave.Size = new System.Drawing.Size(100, 26);
            this.btnModelMaleStagesSave.TabIndex = 20;
            this.btnModelMaleStagesSave.Text = "Save";
            this.btnModelMaleStagesSave.UseVisualStyleBackColor = true;
            this.btnModelMaleStagesSave.Click += new System.EventHandler(this.btnModelMaleStagesSave_Click);
            // 
            // btnModelMaleStagesImport
            // 
            this.btnModelMaleStagesImport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnModelMaleStagesImport.Location = new System.Drawing.Point(322, 38);
            this.btnModelMaleStagesImport.Name = "btnModelMaleStagesImport";
            this.btnModelMaleStagesImport.Size = new System.Drawing.Size(100, 26);
            this.btnModelMaleStagesImport.TabIndex = 19;
            this.btnModelMaleStagesImport.Text = "Import";
            this.btnModelMaleStagesImport.UseVisualStyleBackColor = true;
            this.btnModelMaleStagesImport.Click += new System.EventHandler(this.btnModelMaleStagesImport_Click);
            // 
            // btnModelMaleStagesReset
            // 
            this.btnModelMaleStagesReset.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnModelMaleStagesReset.Location = new System.Drawing.Point(110, 38);
            this.btnModelMaleStagesReset.Name = "btnModelMaleStagesReset";
            this.btnModelMaleStagesReset.Size = new System.Drawing.Size(100, 26);
            this.btnModelMaleStagesReset.TabIndex = 16;
            this.btnModelMaleStagesReset.Text = "Reset Edits";
            this.btnModelMaleStagesReset.UseVisualStyleBackColor = true;
            this.btnModelMaleStagesReset.Click += new System.EventHandler(this.btnModelMaleStagesReset_Click);
            // 
            // btnModelMaleStagesSmooth
            // 
            this.btnModelMaleStagesSmooth.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnModelMaleStagesSmooth.Location = new System.Drawing.Point(216, 38);
            this.btnModelMaleStagesSmooth.Name = "btnModelMaleStagesSmooth";
            this.btnModelMaleStagesSmooth.Size = new System.Drawing.Size(100, 26);
            this.btnModelMaleStagesSmooth.TabIndex = 2;
            this.btnModelMaleStagesSmooth.Text = "Smooth";
            this.btnModelMaleStagesSmooth.UseVisualStyleBackColor = true;
            this.btnModelMaleStagesSmooth.Click += new System.EventHandler(this.btnModelMaleStagesSmooth_Click);
            // 
            // btnModelMaleStagesExport
            // 
            this.btnModelMaleStagesExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnModelMaleStagesExport.Location = new System.Drawing.Point(4, 38);
            this.btnModelMaleStagesExport.Name = "btnModelMaleStagesExport";
            this.btnModelMaleStagesExport.Size = new System.Drawing.Size(100, 26);
            this.btnModelMaleStagesExport.TabIndex = 15;
            this.btnModelMaleStagesExport.Text = "Export";
            this.btnModelMaleStagesExport.UseVisualStyleBackColor = true;
            this.btnModelMaleStagesExport.Click += new System.EventHandler(this.btnModelMaleStagesExport_Click);
            // 
            // lblMaleStagesStatsModel
            // 
            this.lblMaleStagesStatsModel.Location = new System.Drawing.Point(3, 4);
            this.lblMaleStagesStatsModel.Name = "lblMaleStagesStatsModel";
            this.lblMaleStagesStatsModel.Size = new System.Drawing.Size(466, 32);
            this.lblMaleStagesStatsModel.TabIndex = 0;
            this.lblMaleStagesStatsModel.Text = "r = ; etc.";
            // 
            // panel72
            // 
            this.panel72.Controls.Add(this.lblMaleModelDataStageTab);
            this.panel72.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel72.Location = new System.Drawing.Point(4, 4);
            this.panel72.Name = "panel72";
            this.panel72.Size = new System.Drawing.Size(535, 25);
            this.panel72.TabIndex = 0;
            // 
            // lblMaleModelDataStageTab
            // 
            this.lblMaleModelDataStageTab.BackColor = System.Drawing.Color.Transparent;
            this.lblMaleModelDataStageTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMaleModelDataStageTab.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaleModelDataStageTab.Location = new System.Drawing.Point(0, 0);
            this.lblMaleModelDataStageTab.Name = "lblMaleModelDataStageTab";
            this.lblMaleModelDataStageTab.Size = new System.Drawing.Size(535, 21);
            this.lblMaleModelDataStageTab.TabIndex = 2;
            this.lblMaleModelDataStageTab.Text = "Males: Model Data";
            this.lblMaleModelDataStageTab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMaleModelDataStageTab.Click += new System.EventHandler(this.lblMaleModelDataStageTab_Click);
            // 
            // tbpAgeBasedStagesFemale
            // 
            this.tbpAgeBasedStagesFemale.Controls.Add(this.tableLayoutPanel7);
            this.tbpAgeBasedStagesFemale.Location = new System.Drawing.Point(4, 22);
            this.tbpAgeBasedStagesFemale.Name = "tbpAgeBasedStagesFemale";
            this.tbpAgeBasedStagesFemale.Padding = new System.Windows.Forms.Padding(3);
            this.tbpAgeBasedStagesFemale.Size = new System.Drawing.Size(1105, 524);
            this.tbpAgeBasedStagesFemale.TabIndex = 18;
            this.tbpAgeBasedStagesFemale.Text = "Female ABStages";
            this.tbpAgeBasedStagesFemale.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Controls.Add(this.panel79, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.panel76, 0, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(1099, 518);
            this.tableLayoutPanel7.TabIndex = 1;
            // 
            // panel79
            // 
            this.panel79.Controls.Add(this.fgFemaleABStages);
            this.panel79.Controls.Add(this.panel80);
            this.panel79.Controls.Add(this.panel81);
            this.panel79.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel79.Location = new System.Drawing.Point(552, 3);
            this.panel79.Name = "panel79";
            this.panel79.Padding = new System.Windows.Forms.Padding(4);
            this.panel79.Size = new System.Drawing.Size(544, 512);
            this.panel79.TabIndex = 4;
            // 
            // fgFemaleABStages
            // 
            this.fgFemaleABStages.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgFemaleABStages.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgFemaleABStages.AutoClipboard = true;
            this.fgFemaleABStages.ColumnInfo = "10,1,0,0,0,100,Columns:5{Style:\"Margins:1, 0, 0, 0;TextEffect:Flat;TextDirection:N" +
    "ormal;Trimming:None;\";}\t";
            this.fgFemaleABStages.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.Highlight;
            this.fgFemaleABStages.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgFemaleABStages.ColumnPickerInfo.ShowToolButton = false;
            this.fgFemaleABStages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgFemaleABStages.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgFemaleABStages.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Always;
            this.fgFemaleABStages.Location = new System.Drawing.Point(4, 29);
            this.fgFemaleABStages.Name = "fgFemaleABStages";
            this.fgFemaleABStages.Rows.DefaultSize = 20;
            this.fgFemaleABStages.Size = new System.Drawing.Size(536, 370);
            this.fgFemaleABStages.StyleInfo = resources.GetString("fgFemaleABStages.StyleInfo");
            this.fgFemaleABStages.TabIndex = 5;
            this.fgFemaleABStages.UseCompatibleTextRendering = false;
            this.fgFemaleABStages.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgFemaleABStages_BeforeEdit);
            this.fgFemaleABStages.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(fgFemaleABStages_AfterEdit);
            this.fgFemaleABStages.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(fgFemaleABStages_ValidateEdit);
            // 
            // panel80
            // 
            this.panel80.Controls.Add(this.lblFemaleStagesNote);
            this.panel80.Controls.Add(this.btnFemaleDefineStages);
            this.panel80.Controls.Add(this.btnFemaleStagesSave);
            this.panel80.Controls.Add(this.btnFemaleStagesImport);
            this.panel80.Controls.Add(this.btnFemaleStagesExport);
            this.panel80.Controls.Add(this.btnFemaleStagesReset);
            this.panel80.Controls.Add(this.lblFemaleStagesStats);
            this.panel80.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel80.Location = new System.Drawing.Point(4, 399);
            this.panel80.Name = "panel80";
            this.panel80.Size = new System.Drawing.Size(536, 109);
            this.panel80.TabIndex = 4;
            // 
            // lblFemaleStagesNote
            // 
            this.lblFemaleStagesNote.Location = new System.Drawing.Point(3, 3);
            this.lblFemaleStagesNote.Name = "lblFemaleStagesNote";
            this.lblFemaleStagesNote.Size = new System.Drawing.Size(384, 37);
            this.lblFemaleStagesNote.TabIndex = 21;
            this.lblFemaleStagesNote.Text = "<Ro/T note>";
            // 
            // btnFemaleDefineStages
            // 
            this.btnFemaleDefineStages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFemaleDefineStages.Location = new System.Drawing.Point(417, 6);
            this.btnFemaleDefineStages.Name = "btnFemaleDefineStages";
            this.btnFemaleDefineStages.Size = new System.Drawing.Size(100, 26);
            this.btnFemaleDefineStages.TabIndex = 20;
            this.btnFemaleDefineStages.Text = "Define Stages";
            this.btnFemaleDefineStages.UseVisualStyleBackColor = true;
            this.btnFemaleDefineStages.Click += new System.EventHandler(this.btnFemaleAddStage_Click);
            // 
            // btnFemaleStagesSave
            // 
            this.btnFemaleStagesSave.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFemaleStagesSave.Location = new System.Drawing.Point(383, 78);
            this.btnFemaleStagesSave.Name = "btnFemaleStagesSave";
            this.btnFemaleStagesSave.Size = new System.Drawing.Size(100, 26);
            this.btnFemaleStagesSave.TabIndex = 19;
            this.btnFemaleStagesSave.Text = "Save";
            this.btnFemaleStagesSave.UseVisualStyleBackColor = true;
            this.btnFemaleStagesSave.Click += new System.EventHandler(this.btnFemaleStagesSave_Click);
            // 
            // btnFemaleStagesImport
            // 
            this.btnFemaleStagesImport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFemaleStagesImport.Location = new System.Drawing.Point(277, 78);
            this.btnFemaleStagesImport.Name = "btnFemaleStagesImport";
            this.btnFemaleStagesImport.Size = new System.Drawing.Size(100, 26);
            this.btnFemaleStagesImport.TabIndex = 18;
            this.btnFemaleStagesImport.Text = "Import";
            this.btnFemaleStagesImport.UseVisualStyleBackColor = true;
            this.btnFemaleStagesImport.Click += new System.EventHandler(this.btnFemaleStagesImport_Click);
            // 
            // btnFemaleStagesExport
            // 
            this.btnFemaleStagesExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFemaleStagesExport.Location = new System.Drawing.Point(65, 77);
            this.btnFemaleStagesExport.Name = "btnFemaleStagesExport";
            this.btnFemaleStagesExport.Size = new System.Drawing.Size(100, 26);
            this.btnFemaleStagesExport.TabIndex = 15;
            this.btnFemaleStagesExport.Text = "Export";
            this.btnFemaleStagesExport.UseVisualStyleBackColor = true;
            this.btnFemaleStagesExport.Click += new System.EventHandler(this.btnFemaleStagesExport_Click);
            // 
            // btnFemaleStagesReset
            // 
            this.btnFemaleStagesReset.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnFemaleStagesReset.Location = new System.Drawing.Point(171, 77);
            this.btnFemaleStagesReset.Name = "btnFemaleStagesReset";
            this.btnFemaleStagesReset.Size = new System.Drawing.Size(100, 26);
            this.btnFemaleStagesReset.TabIndex = 3;
            this.btnFemaleStagesReset.Text = "Reset Edits";
            this.btnFemaleStagesReset.UseVisualStyleBackColor = true;
            this.btnFemaleStagesReset.Click += new System.EventHandler(this.btnFemaleStagesReset_Click);
            // 
            // lblFemaleStagesStats
            // 
            this.lblFemaleStagesStats.Location = new System.Drawing.Point(3, 44);
            this.lblFemaleStagesStats.Name = "lblFemaleStagesStats";
            this.lblFemaleStagesStats.Size = new System.Drawing.Size(512, 34);
            this.lblFemaleStagesStats.TabIndex = 1;
            this.lblFemaleStagesStats.Text = "r = ; etc.";
            // 
            // panel81
            // 
            this.panel81.Controls.Add(this.lblFemaleStageDataStageTab);
            this.panel81.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel81.Location = new System.Drawing.Point(4, 4);
        }
    }
}
