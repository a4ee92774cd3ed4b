using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Demography;
using MathNet.Numerics.LinearAlgebra;
using CsvHelper;

namespace PMx
{
	public partial class frmDemography : Form
	{
        /// <summary>
        /// Add/remove charts start hidden; status-quo and manual-birth groups share one spot.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDemography));
            labelNumbAgesAnimToRemo.Size = new System.Drawing.Size(375, 17);
            labelNumbAgesAnimToRemo.TabIndex = 18;
            labelNumbAgesAnimToRemo.Text = "Numbers and ages of animals that could be removed:";
            labelNumbAgesAnimToRemo.Click += new System.EventHandler(this.lbl_Click);
            labelHowManyAnimalsToRemove.AutoSize = true;
            labelHowManyAnimalsToRemove.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelHowManyAnimalsToRemove.Location = new System.Drawing.Point(10, 15);
            labelHowManyAnimalsToRemove.Name = "labelHowManyAnimalsToRemove";
            labelHowManyAnimalsToRemove.Size = new System.Drawing.Size(268, 17);
            labelHowManyAnimalsToRemove.TabIndex = 17;
            labelHowManyAnimalsToRemove.Text = "How Many Animals Can Be Removed?";
            labelHowManyAnimalsToRemove.Click += new System.EventHandler(this.lbl_Click);
            tbpAddRemove.Controls.Add(this.panel36);
            tbpAddRemove.Controls.Add(this.panel35);
            tbpAddRemove.Controls.Add(this.panel33);
            tbpAddRemove.Controls.Add(this.panel29);
            tbpAddRemove.Location = new System.Drawing.Point(4, 22);
            tbpAddRemove.Name = "tbpAddRemove";
            tbpAddRemove.Padding = new System.Windows.Forms.Padding(3);
            tbpAddRemove.Size = new System.Drawing.Size(1105, 524);
            tbpAddRemove.TabIndex = 12;
            tbpAddRemove.Text = "Add/Remove";
            tbpAddRemove.UseVisualStyleBackColor = true;
            // 
            // panel36
            // 
            panel36.Controls.Add(this.chartAddRemoveN);
            panel36.Dock = System.Windows.Forms.DockStyle.Fill;
            panel36.Location = new System.Drawing.Point(663, 200);
            panel36.Name = "panel36";
            panel36.Size = new System.Drawing.Size(439, 321);
            panel36.TabIndex = 3;
            // 
            // chartAddRemoveN
            // 
            this.chartAddRemoveN.BackColor = System.Drawing.Color.Transparent;
            this.chartAddRemoveN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartAddRemoveN.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartAddRemoveN.Location = new System.Drawing.Point(0, 0);
            this.chartAddRemoveN.Name = "chartAddRemoveN";
            this.chartAddRemoveN.PropBag = resources.GetString("chartAddRemoveN.PropBag");
            this.chartAddRemoveN.Size = new System.Drawing.Size(439, 321);
            this.chartAddRemoveN.TabIndex = 11;
            this.chartAddRemoveN.Visible = false;
            this.chartAddRemoveN.Click += new System.EventHandler(this.chart_Click);
            // 
            // panel35
            // 
            panel35.Controls.Add(this.chartAddRemovePopSize);
            panel35.Dock = System.Windows.Forms.DockStyle.Top;
            panel35.Location = new System.Drawing.Point(663, 3);
            panel35.Name = "panel35";
            panel35.Size = new System.Drawing.Size(439, 197);
            panel35.TabIndex = 2;
            // 
            // chartAddRemovePopSize
            // 
            this.chartAddRemovePopSize.BackColor = System.Drawing.Color.Transparent;
            this.chartAddRemovePopSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartAddRemovePopSize.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartAddRemovePopSize.Location = new System.Drawing.Point(0, 0);
            this.chartAddRemovePopSize.Name = "chartAddRemovePopSize";
            this.chartAddRemovePopSize.PropBag = resources.GetString("chartAddRemovePopSize.PropBag");
            this.chartAddRemovePopSize.Size = new System.Drawing.Size(439, 197);
            this.chartAddRemovePopSize.TabIndex = 11;
            this.chartAddRemovePopSize.Visible = false;
            this.chartAddRemovePopSize.Click += new System.EventHandler(this.chart_Click);
            // 
            // panel33
            // 
            panel33.Controls.Add(this.fgAddRemoveOverall);
            panel33.Controls.Add(this.panel38);
            panel33.Controls.Add(this.panel37);
            panel33.Dock = System.Windows.Forms.DockStyle.Left;
            panel33.Location = new System.Drawing.Point(436, 3);
            panel33.Name = "panel33";
            panel33.Size = new System.Drawing.Size(227, 518);
            panel33.TabIndex = 1;
            // 
            // fgAddRemoveOverall
            // 
            this.fgAddRemoveOverall.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgAddRemoveOverall.AutoClipboard = true;
            this.fgAddRemoveOverall.ColumnInfo = "3,1,0,0,0,100,Columns:0{Width:83;Name:\"Name\";Caption:\"Year\";}\t1{Width:63;Captio" +
    "n:\"Males\";}\t2{Width:48;Caption:\"Females\";}\t";
            this.fgAddRemoveOverall.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgAddRemoveOverall.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgAddRemoveOverall.ColumnPickerInfo.ShowToolButton = false;
            this.fgAddRemoveOverall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgAddRemoveOverall.ExtendLastCol = true;
            this.fgAddRemoveOverall.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgAddRemoveOverall.Location = new System.Drawing.Point(0, 32);
            this.fgAddRemoveOverall.Name = "fgAddRemoveOverall";
            this.fgAddRemoveOverall.Rows.DefaultSize = 20;
            this.fgAddRemoveOverall.Size = new System.Drawing.Size(227, 450);
            this.fgAddRemoveOverall.StyleInfo = resources.GetString("fgAddRemoveOverall.StyleInfo");
            this.fgAddRemoveOverall.TabIndex = 38;
            this.fgAddRemoveOverall.UseCompatibleTextRendering = false;
            this.fgAddRemoveOverall.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel38
            // 
            panel38.Controls.Add(this.btnAddRemoveExportOverall);
            panel38.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel38.Location = new System.Drawing.Point(0, 482);
            panel38.Name = "panel38";
            panel38.Size = new System.Drawing.Size(227, 36);
            panel38.TabIndex = 1;
            // 
            // btnAddRemoveExportOverall
            // 
            this.btnAddRemoveExportOverall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddRemoveExportOverall.Location = new System.Drawing.Point(160, 5);
            this.btnAddRemoveExportOverall.Name = "btnAddRemoveExportOverall";
            this.btnAddRemoveExportOverall.Size = new System.Drawing.Size(62, 30);
            this.btnAddRemoveExportOverall.TabIndex = 37;
            this.btnAddRemoveExportOverall.Text = "Export";
            this.btnAddRemoveExportOverall.UseVisualStyleBackColor = true;
            this.btnAddRemoveExportOverall.Click += new System.EventHandler(this.btnAddRemoveExportOverall_Click);
            // 
            // panel37
            // 
            panel37.Controls.Add(this.label59);
            panel37.Dock = System.Windows.Forms.DockStyle.Top;
            panel37.Location = new System.Drawing.Point(0, 0);
            panel37.Name = "panel37";
            panel37.Size = new System.Drawing.Size(227, 32);
            panel37.TabIndex = 0;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(6, 10);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(165, 13);
            this.label59.TabIndex = 0;
            this.label59.Text = "Total Removed/Added each year";
            this.label59.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel29
            // 
            panel29.Controls.Add(this.fgAddRemovePlans);
            panel29.Controls.Add(this.textBox4);
            panel29.Controls.Add(this.btnAddRemoveDeleteAll);
            panel29.Controls.Add(this.btnAddRemoveDisableAll);
            panel29.Controls.Add(this.btnAddRemoveEnableALL);
            panel29.Controls.Add(this.btnAddRemovePlan);
            panel29.Controls.Add(this.label57);
            panel29.Controls.Add(this.label58);
            panel29.Dock = System.Windows.Forms.DockStyle.Left;
            panel29.Location = new System.Drawing.Point(3, 3);
            panel29.Name = "panel29";
            panel29.Size = new System.Drawing.Size(433, 518);
            panel29.TabIndex = 0;
            panel29.Click += new System.EventHandler(this.pnl_Click);
            // 
            // fgAddRemovePlans
            // 
            this.fgAddRemovePlans.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgAddRemovePlans.AutoClipboard = true;
            this.fgAddRemovePlans.ColumnInfo = "10,1,0,0,0,100,Columns:0{Name:\"Name\";Caption:\"Name\";}\t1{Width:47;Caption:\"Info1" +
    "\";}\t2{Width:48;Caption:\"Info2\";}\t3{Width:42;Caption:\"Action\";}\t4{Width:55;}\t" +
    "5{Width:44;}\t";
            this.fgAddRemovePlans.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgAddRemovePlans.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgAddRemovePlans.ColumnPickerInfo.ShowToolButton = false;
            this.fgAddRemovePlans.ExtendLastCol = true;
            this.fgAddRemovePlans.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgAddRemovePlans.Location = new System.Drawing.Point(18, 117);
            this.fgAddRemovePlans.Name = "fgAddRemovePlans";
            this.fgAddRemovePlans.Rows.DefaultSize = 20;
            this.fgAddRemovePlans.Size = new System.Drawing.Size(397, 133);
            this.fgAddRemovePlans.StyleInfo = resources.GetString("fgAddRemovePlans.StyleInfo");
            this.fgAddRemovePlans.TabIndex = 37;
            this.fgAddRemovePlans.UseCompatibleTextRendering = false;
            this.fgAddRemovePlans.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgAddRemovePlans_BeforeEdit);
            this.fgAddRemovePlans.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgAddRemovePlans_CellButtonClick);
            this.fgAddRemovePlans.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgAddRemovePlans_CellChecked);
            this.fgAddRemovePlans.Click += new System.EventHandler(this.fg_Click);
            // 
            // textBox4
            // 
            this.textBox4.BackColor = System.Drawing.SystemColors.Menu;
            this.textBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox4.Location = new System.Drawing.Point(5, 30);
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size(422, 68);
            this.textBox4.TabIndex = 44;
            this.textBox4.Text = "Define Supplementation or Removal Plans that each specify the number of animals o" +
    "f different sex and age classes to add or remove. Each plan can have a different" +
    " time schedule.";
            this.textBox4.Click += new System.EventHandler(this.txt_Click);
            // 
            // btnAddRemoveDeleteAll
            // 
            this.btnAddRemoveDeleteAll.AutoSize = true;
            this.btnAddRemoveDeleteAll.Location = new System.Drawing.Point(14, 343);
            this.btnAddRemoveDeleteAll.Name = "btnAddRemoveDeleteAll";
            this.btnAddRemoveDeleteAll.Size = new System.Drawing.Size(117, 27);
            this.btnAddRemoveDeleteAll.TabIndex = 43;
            this.btnAddRemoveDeleteAll.Text = "Delete All Plans";
            this.btnAddRemoveDeleteAll.UseVisualStyleBackColor = true;
            this.btnAddRemoveDeleteAll.Click += new System.EventHandler(this.btnAddRemoveDeleteAll_Click);
            // 
            // btnAddRemoveDisableAll
            // 
            this.btnAddRemoveDisableAll.AutoSize = true;
            this.btnAddRemoveDisableAll.Location = new System.Drawing.Point(14, 314);
            this.btnAddRemoveDisableAll.Name = "btnAddRemoveDisableAll";
            this.btnAddRemoveDisableAll.Size = new System.Drawing.Size(123, 27);
            this.btnAddRemoveDisableAll.TabIndex = 42;
            this.btnAddRemoveDisableAll.Text = "Disable All Plans";
            this.btnAddRemoveDisableAll.UseVisualStyleBackColor = true;
            this.btnAddRemoveDisableAll.Click += new System.EventHandler(this.btnAddRemoveDisableAll_Click);
            // 
            // btnAddRemoveEnableALL
            // 
            this.btnAddRemoveEnableALL.AutoSize = true;
            this.btnAddRemoveEnableALL.Location = new System.Drawing.Point(14, 285);
            this.btnAddRemoveEnableALL.Name = "btnAddRemoveEnableALL";
            this.btnAddRemoveEnableALL.Size = new System.Drawing.Size(120, 27);
            this.btnAddRemoveEnableALL.TabIndex = 41;
            this.btnAddRemoveEnableALL.Text = "Enable All Plans";
            this.btnAddRemoveEnableALL.UseVisualStyleBackColor = true;
            this.btnAddRemoveEnableALL.Click += new System.EventHandler(this.btnAddRemoveEnableALL_Click);
            // 
            // btnAddRemovePlan
            // 
            this.btnAddRemovePlan.AutoSize = true;
            this.btnAddRemovePlan.Location = new System.Drawing.Point(14, 256);
            this.btnAddRemovePlan.Name = "btnAddRemovePlan";
            this.btnAddRemovePlan.Size = new System.Drawing.Size(75, 27);
            this.btnAddRemovePlan.TabIndex = 40;
            this.btnAddRemovePlan.Text = "Add Plan";
            this.btnAddRemovePlan.UseVisualStyleBackColor = true;
            this.btnAddRemovePlan.Click += new System.EventHandler(this.btnAddRemovePlan_Click);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label57.Location = new System.Drawing.Point(15, 101);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(124, 13);
            this.label57.TabIndex = 39;
            this.label57.Text = "Currently Defined Plans:";
            this.label57.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label58.Location = new System.Drawing.Point(15, 10);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(228, 17);
            this.label58.TabIndex = 38;
            this.label58.Text = "Add and/or Remove Individuals";
            this.label58.Click += new System.EventHandler(this.lbl_Click);
            // 
            // tbpReproPlan
            // 
            this.tbpReproPlan.Controls.Add(this.chartRepro);
            this.tbpReproPlan.Controls.Add(this.panel67);
            this.tbpReproPlan.Controls.Add(this.panel23);
            this.tbpReproPlan.Location = new System.Drawing.Point(4, 22);
            this.tbpReproPlan.Name = "tbpReproPlan";
            this.tbpReproPlan.Size = new System.Drawing.Size(1105, 524);
            this.tbpReproPlan.TabIndex = 6;
            this.tbpReproPlan.Text = "Reproductive Planning";
            this.tbpReproPlan.UseVisualStyleBackColor = true;
            // 
            // chartRepro
            // 
            this.chartRepro.BackColor = System.Drawing.Color.Transparent;
            this.chartRepro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartRepro.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartRepro.Location = new System.Drawing.Point(643, 0);
            this.chartRepro.Name = "chartRepro";
            this.chartRepro.PropBag = resources.GetString("chartRepro.PropBag");
            this.chartRepro.Size = new System.Drawing.Size(462, 303);
            this.chartRepro.TabIndex = 9;
            this.chartRepro.Click += new System.EventHandler(this.chart_Click);
            this.chartRepro.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel67
            // 
            panel67.Controls.Add(this.txtReproPlanMxWarning);
            panel67.Controls.Add(panel69);
            panel67.Controls.Add(panel68);
            panel67.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel67.Location = new System.Drawing.Point(643, 303);
            panel67.Name = "panel67";
            panel67.Size = new System.Drawing.Size(462, 221);
            panel67.TabIndex = 1;
            panel67.Click += new System.EventHandler(this.pnl_Click);
            // 
            // txtReproPlanMxWarning
            // 
            this.txtReproPlanMxWarning.BackColor = System.Drawing.SystemColors.Control;
            this.txtReproPlanMxWarning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtReproPlanMxWarning.Location = new System.Drawing.Point(272, 32);
            this.txtReproPlanMxWarning.Name = "txtReproPlanMxWarning";
            this.txtReproPlanMxWarning.Size = new System.Drawing.Size(158, 173);
            this.txtReproPlanMxWarning.TabIndex = 3;
            this.txtReproPlanMxWarning.Text = "";
            this.txtReproPlanMxWarning.Click += new System.EventHandler(this.rtf_Click);
            // 
            // panel69
            // 
            panel69.Controls.Add(this.chartReproPlanMx);
            panel69.Dock = System.Windows.Forms.DockStyle.Left;
            panel69.Location = new System.Drawing.Point(0, 16);
            panel69.Name = "panel69";
            panel69.Size = new System.Drawing.Size(257, 205);
            panel69.TabIndex = 2;
            // 
            // chartReproPlanMx
            // 
            this.chartReproPlanMx.BackColor = System.Drawing.Color.Transparent;
            this.chartReproPlanMx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartReproPlanMx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartReproPlanMx.Location = new System.Drawing.Point(0, 0);
            this.chartReproPlanMx.Name = "chartReproPlanMx";
            this.chartReproPlanMx.PropBag = resources.GetString("chartReproPlanMx.PropBag");
            this.chartReproPlanMx.Size = new System.Drawing.Size(257, 205);
            this.chartReproPlanMx.TabIndex = 0;
            this.chartReproPlanMx.Click += new System.EventHandler(this.chart_Click);
            this.chartReproPlanMx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel68
            // 
            panel68.Dock = System.Windows.Forms.DockStyle.Top;
            panel68.Location = new System.Drawing.Point(0, 0);
            panel68.Name = "panel68";
            panel68.Size = new System.Drawing.Size(462, 16);
            panel68.TabIndex = 1;
            // 
            // panel23
            // 
            panel23.Controls.Add(this.gbReproPlanStatusQuo);
            panel23.Controls.Add(this.cbReproPlanningApplyToProjections);
            panel23.Controls.Add(this.groupBox7);
            panel23.Controls.Add(this.gbReproPlanCalBirths);
            panel23.Controls.Add(this.gbReproPlanningManual);
            panel23.Controls.Add(this.btnReproPlanExport);
            panel23.Controls.Add(this.label22);
            panel23.Controls.Add(this.fgReproPlanBirths);
            panel23.Dock = System.Windows.Forms.DockStyle.Left;
            panel23.Location = new System.Drawing.Point(0, 0);
            panel23.Name = "panel23";
            panel23.Size = new System.Drawing.Size(643, 524);
            panel23.TabIndex = 0;
            panel23.Click += new System.EventHandler(this.pnl_Click);
            // 
            // gbReproPlanStatusQuo
            // 
            gbReproPlanStatusQuo.Controls.Add(this.btnReproPlanStatusQuoGo);
            gbReproPlanStatusQuo.Controls.Add(this.lblReproPlanStatusQuo3);
            gbReproPlanStatusQuo.Controls.Add(this.txtReproPlanStatusQuo);
            gbReproPlanStatusQuo.Controls.Add(this.lblReproPlanStatusQuo2);
            gbReproPlanStatusQuo.Controls.Add(this.lblReproPlanStatusQuo1);
            gbReproPlanStatusQuo.Location = new System.Drawing.Point(372, 362);
            gbReproPlanStatusQuo.Name = "gbReproPlanStatusQuo";
            gbReproPlanStatusQuo.Size = new System.Drawing.Size(262, 77);
            gbReproPlanStatusQuo.TabIndex = 95;
            gbReproPlanStatusQuo.TabStop = false;
            gbReproPlanStatusQuo.Enter += new System.EventHandler(this.group_Click);
            // 
            // btnReproPlanStatusQuoGo
            // 
            this.btnReproPlanStatusQuoGo.AutoSize = true;
            this.btnReproPlanStatusQuoGo.Location = new System.Drawing.Point(188, 12);
            this.btnReproPlanStatusQuoGo.Name = "btnReproPlanStatusQuoGo";
            this.btnReproPlanStatusQuoGo.Size = new System.Drawing.Size(64, 30);
            this.btnReproPlanStatusQuoGo.TabIndex = 5;
            this.btnReproPlanStatusQuoGo.Text = "Update";
            this.btnReproPlanStatusQuoGo.UseVisualStyleBackColor = true;
            this.btnReproPlanStatusQuoGo.Click += new System.EventHandler(this.btnReproPlanStatusQuoGo_Click);
            // 
            // lblReproPlanStatusQuo3
            // 
            this.lblReproPlanStatusQuo3.AutoSize = true;
            this.lblReproPlanStatusQuo3.Location = new System.Drawing.Point(168, 44);
            this.lblReproPlanStatusQuo3.Name = "lblReproPlanStatusQuo3";
            this.lblReproPlanStatusQuo3.Size = new System.Drawing.Size(34, 13);
            this.lblReproPlanStatusQuo3.TabIndex = 4;
            this.lblReproPlanStatusQuo3.Text = "years";
            this.lblReproPlanStatusQuo3.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtReproPlanStatusQuo
            // 
            this.txtReproPlanStatusQuo.Location = new System.Drawing.Point(130, 41);
            this.txtReproPlanStatusQuo.Name = "txtReproPlanStatusQuo";
            this.txtReproPlanStatusQuo.Size = new System.Drawing.Size(28, 21);
            this.txtReproPlanStatusQuo.TabIndex = 3;
            this.txtReproPlanStatusQuo.Text = "5";
            this.txtReproPlanStatusQuo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproPlanStatusQuo.Click += new System.EventHandler(this.txt_Click);
            // 
            // lblReproPlanStatusQuo2
            // 
            this.lblReproPlanStatusQuo2.AutoSize = true;
            this.lblReproPlanStatusQuo2.Location = new System.Drawing.Point(6, 44);
            this.lblReproPlanStatusQuo2.Name = "lblReproPlanStatusQuo2";
            this.lblReproPlanStatusQuo2.Size = new System.Drawing.Size(93, 13);
            this.lblReproPlanStatusQuo2.TabIndex = 2;
            this.lblReproPlanStatusQuo2.Text = "Average over last";
            this.lblReproPlanStatusQuo2.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblReproPlanStatusQuo1
            // 
            this.lblReproPlanStatusQuo1.AutoSize = true;
            this.lblReproPlanStatusQuo1.Location = new System.Drawing.Point(6, 19);
            this.lblReproPlanStatusQuo1.Name = "lblReproPlanStatusQuo1";
            this.lblReproPlanStatusQuo1.Size = new System.Drawing.Size(107, 13);
            this.lblReproPlanStatusQuo1.TabIndex = 1;
            this.lblReproPlanStatusQuo1.Text = "Use recent birth rate";
            this.lblReproPlanStatusQuo1.Click += new System.EventHandler(this.lbl_Click);
            this.lblReproPlanStatusQuo1.DoubleClick += new System.EventHandler(this.lblReproPlanStatusQuo1_DoubleClick);
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(this.rbReproPlanEnterBirths);
            groupBox7.Controls.Add(this.rbReproPlanCalcBirthsNeeded);
            groupBox7.Controls.Add(this.rbReproPlanUseStatusQuo);
            groupBox7.Location = new System.Drawing.Point(7, 4);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new System.Drawing.Size(359, 70);
            groupBox7.TabIndex = 96;
            groupBox7.TabStop = false;
            groupBox7.Text = "Select Planning Method";
            groupBox7.Enter += new System.EventHandler(this.group_Click);
            // 
            // rbReproPlanEnterBirths
            // 
            this.rbReproPlanEnterBirths.AutoSize = true;
            this.rbReproPlanEnterBirths.Location = new System.Drawing.Point(15, 44);
            this.rbReproPlanEnterBirths.Name = "rbReproPlanEnterBirths";
            this.rbReproPlanEnterBirths.Size = new System.Drawing.Size(81, 17);
            this.rbReproPlanEnterBirths.TabIndex = 2;
            this.rbReproPlanEnterBirths.Text = "Enter births";
            this.rbReproPlanEnterBirths.UseVisualStyleBackColor = true;
            this.rbReproPlanEnterBirths.CheckedChanged += new System.EventHandler(this.rbReproPlanCalcBirthsNeeded_CheckedChanged);
            this.rbReproPlanEnterBirths.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbReproPlanCalcBirthsNeeded
            // 
            this.rbReproPlanCalcBirthsNeeded.AutoSize = true;
            this.rbReproPlanCalcBirthsNeeded.Checked = true;
            this.rbReproPlanCalcBirthsNeeded.Location = new System.Drawing.Point(15, 21);
            this.rbReproPlanCalcBirthsNeeded.Name = "rbReproPlanCalcBirthsNeeded";
            this.rbReproPlanCalcBirthsNeeded.Size = new System.Drawing.Size(138, 17);
            this.rbReproPlanCalcBirthsNeeded.TabIndex = 1;
            this.rbReproPlanCalcBirthsNeeded.TabStop = true;
            this.rbReproPlanCalcBirthsNeeded.Text = "Calculate births needed";
            this.rbReproPlanCalcBirthsNeeded.UseVisualStyleBackColor = true;
            this.rbReproPlanCalcBirthsNeeded.CheckedChanged += new System.EventHandler(this.rbReproPlanCalcBirthsNeeded_CheckedChanged);
            this.rbReproPlanCalcBirthsNeeded.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbReproPlanUseStatusQuo
            // 
            this.rbReproPlanUseStatusQuo.AutoSize = true;
            this.rbReproPlanUseStatusQuo.Location = new System.Drawing.Point(195, 21);
            this.rbReproPlanUseStatusQuo.Name = "rbReproPlanUseStatusQuo";
            this.rbReproPlanUseStatusQuo.Size = new System.Drawing.Size(100, 17);
            this.rbReproPlanUseStatusQuo.TabIndex = 0;
            this.rbReproPlanUseStatusQuo.Text = "Use Status Quo";
            this.rbReproPlanUseStatusQuo.UseVisualStyleBackColor = true;
            this.rbReproPlanUseStatusQuo.CheckedChanged += new System.EventHandler(this.rbReproPlanCalcBirthsNeeded_CheckedChanged);
            this.rbReproPlanUseStatusQuo.Click += new System.EventHandler(this.radio_Click);
            // 
            // gbReproPlanCalBirths
            // 
            gbReproPlanCalBirths.Controls.Add(this.labelReproNeeds);
            gbReproPlanCalBirths.Controls.Add(this.labelInfMort);
            gbReproPlanCalBirths.Controls.Add(this.label53);
            gbReproPlanCalBirths.Controls.Add(this.btnDefaultReproPlan);
            gbReproPlanCalBirths.Controls.Add(this.txtLittersNeeded);
            gbReproPlanCalBirths.Controls.Add(this.label51);
            gbReproPlanCalBirths.Controls.Add(this.labelMeanCI);
            gbReproPlanCalBirths.Controls.Add(this.label28);
            gbReproPlanCalBirths.Controls.Add(this.label27);
            gbReproPlanCalBirths.Controls.Add(this.txtPairsNeeded);
            gbReproPlanCalBirths.Controls.Add(this.txtBirthsNeeded);
            gbReproPlanCalBirths.Controls.Add(this.txtReproFemales);
            gbReproPlanCalBirths.Controls.Add(this.txtReproMales);
            gbReproPlanCalBirths.Controls.Add(this.labelBirthSexRatio);
            gbReproPlanCalBirths.Controls.Add(this.label17);
            gbReproPlanCalBirths.Controls.Add(this.label16);
            gbReproPlanCalBirths.Controls.Add(this.txtReproDuration);
            gbReproPlanCalBirths.Controls.Add(this.txtReproLitterSize);
            gbReproPlanCalBirths.Controls.Add(this.label10);
            gbReproPlanCalBirths.Controls.Add(this.txtReproLitPerYear);
            gbReproPlanCalBirths.Controls.Add(this.txtReproLambda);
            gbReproPlanCalBirths.Controls.Add(this.txtReproProbSuccess);
            gbReproPlanCalBirths.Controls.Add(this.txtReproNTarget);
            gbReproPlanCalBirths.Controls.Add(this.txtReproN0);
            gbReproPlanCalBirths.Controls.Add(this.label9);
            gbReproPlanCalBirths.Controls.Add(this.label15);
            gbReproPlanCalBirths.Controls.Add(this.label4);
            gbReproPlanCalBirths.Controls.Add(this.label7);
            gbReproPlanCalBirths.Controls.Add(this.label11);
            gbReproPlanCalBirths.Controls.Add(this.label12);
            gbReproPlanCalBirths.Controls.Add(this.label19);
            gbReproPlanCalBirths.Controls.Add(this.label20);
            gbReproPlanCalBirths.Controls.Add(this.label21);
            gbReproPlanCalBirths.ForeColor = System.Drawing.SystemColors.ControlText;
            gbReproPlanCalBirths.Location = new System.Drawing.Point(7, 74);
            gbReproPlanCalBirths.Name = "gbReproPlanCalBirths";
            gbReproPlanCalBirths.Size = new System.Drawing.Size(359, 396);
            gbReproPlanCalBirths.TabIndex = 95;
            gbReproPlanCalBirths.TabStop = false;
            gbReproPlanCalBirths.Text = "Set Parameter Values";
            gbReproPlanCalBirths.Enter += new System.EventHandler(this.group_Click);
            // 
            // labelReproNeeds
            // 
            this.labelReproNeeds.AutoSize = true;
            this.labelReproNeeds.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReproNeeds.Location = new System.Drawing.Point(6, 256);
            this.labelReproNeeds.Name = "labelReproNeeds";
            this.labelReproNeeds.Size = new System.Drawing.Size(218, 13);
            this.labelReproNeeds.TabIndex = 92;
            this.labelReproNeeds.Text = "Reproductive needs per time interval";
            this.labelReproNeeds.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelReproNeeds.Click += new System.EventHandler(this.lbl_Click);
            // 
            // labelInfMort
            // 
            this.labelInfMort.AutoSize = true;
            this.labelInfMort.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInfMort.Location = new System.Drawing.Point(4, 372);
            this.labelInfMort.Name = "labelInfMort";
            this.labelInfMort.Size = new System.Drawing.Size(138, 13);
            this.labelInfMort.TabIndex = 91;
            this.labelInfMort.Text = "** Includes infant mortality";
            this.labelInfMort.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(308, 312);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(13, 13);
            this.label53.TabIndex = 90;
            this.label53.Text = "*";
            this.label53.Click += new System.EventHandler(this.lbl_Click);
            // 
            // btnDefaultReproPlan
            // 
            this.btnDefaultReproPlan.AutoSize = true;
            this.btnDefaultReproPlan.Location = new System.Drawing.Point(300, 12);
            this.btnDefaultReproPlan.Name = "btnDefaultReproPlan";
            this.btnDefaultReproPlan.Size = new System.Drawing.Size(57, 27);
            this.btnDefaultReproPlan.TabIndex = 87;
            this.btnDefaultReproPlan.Text = "Reset";
            this.btnDefaultReproPlan.UseVisualStyleBackColor = true;
            this.btnDefaultReproPlan.Click += new System.EventHandler(this.btnDefaultsReproPlan_Click);
            // 
            // txtLittersNeeded
            // 
            this.txtLittersNeeded.Location = new System.Drawing.Point(172, 313);
            this.txtLittersNeeded.Name = "txtLittersNeeded";
            this.txtLittersNeeded.ReadOnly = true;
            this.txtLittersNeeded.Size = new System.Drawing.Size(134, 21);
            this.txtLittersNeeded.TabIndex = 89;
            this.txtLittersNeeded.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtLittersNeeded.Click += new System.EventHandler(this.txt_Click);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(12, 315);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(88, 13);
            this.label51.TabIndex = 88;
            this.label51.Text = "# Litters Needed";
            this.label51.Click += new System.EventHandler(this.lbl_Click);
            // 
            // labelMeanCI
            // 
            this.labelMeanCI.AutoSize = true;
            this.labelMeanCI.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMeanCI.Location = new System.Drawing.Point(206, 372);
            this.labelMeanCI.Name = "labelMeanCI";
            this.labelMeanCI.Size = new System.Drawing.Size(75, 13);
            this.labelMeanCI.TabIndex = 86;
            this.labelMeanCI.Text = "* Mean +/- CI";
            this.labelMeanCI.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(306, 284);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(13, 13);
            this.label28.TabIndex = 85;
            this.label28.Text = "*";
            this.label28.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(306, 342);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(13, 13);
            this.label27.TabIndex = 84;
            this.label27.Text = "*";
            this.label27.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtPairsNeeded
            // 
            this.txtPairsNeeded.Location = new System.Drawing.Point(172, 342);
            this.txtPairsNeeded.Name = "txtPairsNeeded";
            this.txtPairsNeeded.ReadOnly = true;
            this.txtPairsNeeded.Size = new System.Drawing.Size(134, 21);
            this.txtPairsNeeded.TabIndex = 83;
            this.txtPairsNeeded.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPairsNeeded.Click += new System.EventHandler(this.txt_Click);
            // 
            // txtBirthsNeeded
            // 
            this.txtBirthsNeeded.Location = new System.Drawing.Point(172, 284);
            this.txtBirthsNeeded.Name = "txtBirthsNeeded";
            this.txtBirthsNeeded.ReadOnly = true;
            this.txtBirthsNeeded.Size = new System.Drawing.Size(134, 21);
            this.txtBirthsNeeded.TabIndex = 82;
            this.txtBirthsNeeded.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBirthsNeeded.Click += new System.EventHandler(this.txt_Click);
            // 
            // txtReproFemales
            // 
            this.txtReproFemales.Location = new System.Drawing.Point(213, 136);
            this.txtReproFemales.Name = "txtReproFemales";
            this.txtReproFemales.ReadOnly = true;
            this.txtReproFemales.Size = new System.Drawing.Size(45, 21);
            this.txtReproFemales.TabIndex = 73;
            this.txtReproFemales.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproFemales.Click += new System.EventHandler(this.txt_Click);
            this.txtReproFemales.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingProb);
            // 
            // txtReproMales
            // 
            this.txtReproMales.Location = new System.Drawing.Point(119, 136);
            this.txtReproMales.Name = "txtReproMales";
            this.txtReproMales.Size = new System.Drawing.Size(45, 21);
            this.txtReproMales.TabIndex = 72;
            this.txtReproMales.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproMales.Click += new System.EventHandler(this.txt_Click);
            this.txtReproMales.Leave += new System.EventHandler(this.txtReproMales_Leave);
            this.txtReproMales.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingProb);
            // 
            // labelBirthSexRatio
            // 
            this.labelBirthSexRatio.AutoSize = true;
            this.labelBirthSexRatio.Location = new System.Drawing.Point(12, 138);
            this.labelBirthSexRatio.Name = "labelBirthSexRatio";
            this.labelBirthSexRatio.Size = new System.Drawing.Size(78, 13);
            this.labelBirthSexRatio.TabIndex = 62;
            this.labelBirthSexRatio.Text = "Birth sex ratio:";
            this.labelBirthSexRatio.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(261, 138);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(46, 13);
            this.label17.TabIndex = 61;
            this.label17.Text = "Females";
            this.label17.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(167, 138);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 59;
            this.label16.Text = "Males";
            this.label16.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtReproDuration
            // 
            this.txtReproDuration.Location = new System.Drawing.Point(106, 98);
            this.txtReproDuration.Name = "txtReproDuration";
            this.txtReproDuration.Size = new System.Drawing.Size(43, 21);
            this.txtReproDuration.TabIndex = 58;
            this.txtReproDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproDuration.Click += new System.EventHandler(this.txt_Click);
            this.txtReproDuration.Leave += new System.EventHandler(this.txtReproDuration_Leave);
            this.txtReproDuration.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // txtReproLitterSize
            // 
            this.txtReproLitterSize.Location = new System.Drawing.Point(206, 164);
            this.txtReproLitterSize.Name = "txtReproLitterSize";
            this.txtReproLitterSize.Size = new System.Drawing.Size(76, 21);
            this.txtReproLitterSize.TabIndex = 71;
            this.txtReproLitterSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproLitterSize.Click += new System.EventHandler(this.txt_Click);
            this.txtReproLitterSize.Leave += new System.EventHandler(this.txtReproLitterSize_Leave);
            this.txtReproLitterSize.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(150, 100);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 57;
            this.label10.Text = "years";
            this.label10.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtReproLitPerYear
            // 
            this.txtReproLitPerYear.Location = new System.Drawing.Point(206, 192);
            this.txtReproLitPerYear.Name = "txtReproLitPerYear";
            this.txtReproLitPerYear.Size = new System.Drawing.Size(76, 21);
            this.txtReproLitPerYear.TabIndex = 70;
            this.txtReproLitPerYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproLitPerYear.Click += new System.EventHandler(this.txt_Click);
            this.txtReproLitPerYear.Leave += new System.EventHandler(this.txtReproLitPerYear_Leave);
            this.txtReproLitPerYear.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // txtReproLambda
            // 
            this.txtReproLambda.Location = new System.Drawing.Point(150, 72);
            this.txtReproLambda.Name = "txtReproLambda";
            this.txtReproLambda.Size = new System.Drawing.Size(58, 21);
            this.txtReproLambda.TabIndex = 56;
            this.txtReproLambda.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproLambda.Click += new System.EventHandler(this.txt_Click);
            this.txtReproLambda.Leave += new System.EventHandler(this.txtReproLambda_Leave);
            this.txtReproLambda.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // txtReproProbSuccess
            // 
            this.txtReproProbSuccess.Location = new System.Drawing.Point(206, 220);
            this.txtReproProbSuccess.Name = "txtReproProbSuccess";
            this.txtReproProbSuccess.Size = new System.Drawing.Size(76, 21);
            this.txtReproProbSuccess.TabIndex = 69;
            this.txtReproProbSuccess.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproProbSuccess.Click += new System.EventHandler(this.txt_Click);
            this.txtReproProbSuccess.Leave += new System.EventHandler(this.txtReproProbSuccess_Leave);
            this.txtReproProbSuccess.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingProb);
            // 
            // txtReproNTarget
            // 
            this.txtReproNTarget.Location = new System.Drawing.Point(234, 44);
            this.txtReproNTarget.Name = "txtReproNTarget";
            this.txtReproNTarget.Size = new System.Drawing.Size(43, 21);
            this.txtReproNTarget.TabIndex = 55;
            this.txtReproNTarget.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproNTarget.Click += new System.EventHandler(this.txt_Click);
            this.txtReproNTarget.Leave += new System.EventHandler(this.txtReproNTarget_Leave);
            this.txtReproNTarget.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // txtReproN0
            // 
            this.txtReproN0.Location = new System.Drawing.Point(70, 44);
            this.txtReproN0.Name = "txtReproN0";
            this.txtReproN0.Size = new System.Drawing.Size(58, 21);
            this.txtReproN0.TabIndex = 54;
            this.txtReproN0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtReproN0.Click += new System.EventHandler(this.txt_Click);
            this.txtReproN0.Leave += new System.EventHandler(this.txtReproN0_Leave);
            this.txtReproN0.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingGreaterThan0);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 100);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 13);
            this.label9.TabIndex = 53;
            this.label9.Text = "over the next ";
            this.label9.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 343);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(95, 13);
            this.label15.TabIndex = 66;
            this.label15.Text = "# Pairings Needed";
            this.label15.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 13);
            this.label4.TabIndex = 52;
            this.label4.Text = "with a growth rate of";
            this.label4.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 222);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(150, 13);
            this.label7.TabIndex = 65;
            this.label7.Text = "Proportion of Pairs that Breed";
            this.label7.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(130, 44);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 13);
            this.label11.TabIndex = 51;
            this.label11.Text = "to a new size of";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 166);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 64;
            this.label12.Text = "Average Litter Size";
            this.label12.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(12, 26);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(292, 42);
            this.label19.TabIndex = 50;
            this.label19.Text = "Births needed to increase the population from a size of";
            this.label19.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 194);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(144, 13);
            this.label20.TabIndex = 63;
            this.label20.Text = "Average Litters/time interval";
            this.label20.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 282);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(89, 13);
            this.label21.TabIndex = 60;
            this.label21.Text = "Births Needed **";
            this.label21.Click += new System.EventHandler(this.lbl_Click);
            // 
            // gbReproPlanningManual
            // 
            gbReproPlanningManual.Controls.Add(this.btnReproPlanningManualGo);
            gbReproPlanningManual.Controls.Add(this.lblReproPlanningBirthPerYear);
            gbReproPlanningManual.Controls.Add(this.txtReproPlanningBirthPerYear);
            gbReproPlanningManual.Controls.Add(this.lblReproPlanningProduce);
            gbReproPlanningManual.Controls.Add(this.lblReproPlanningEnterBirthsManually);
            gbReproPlanningManual.Location = new System.Drawing.Point(370, 364);
            gbReproPlanningManual.Name = "gbReproPlanningManual";
            gbReproPlanningManual.Size = new System.Drawing.Size(264, 80);
            gbReproPlanningManual.TabIndex = 94;
            gbReproPlanningManual.TabStop = false;
            // 
            // btnReproPlanningManualGo
            // 
            this.btnReproPlanningManualGo.AutoSize = true;
            this.btnReproPlanningManualGo.Location = new System.Drawing.Point(200, 12);
            this.btnReproPlanningManualGo.Name = "btnReproPlanningManualGo";
            this.btnReproPlanningManualGo.Size = new System.Drawing.Size(37, 27);
            this.btnReproPlanningManualGo.TabIndex = 5;
            this.btnReproPlanningManualGo.Text = "Go";
            this.btnReproPlanningManualGo.UseVisualStyleBackColor = true;
            this.btnReproPlanningManualGo.Click += new System.EventHandler(this.btnReproPlanningManualGo_Click);
            // 
            // lblReproPlanningBirthPerYear
            // 
            this.lblReproPlanningBirthPerYear.AutoSize = true;
            this.lblReproPlanningBirthPerYear.Location = new System.Drawing.Point(106, 44);
            this.lblReproPlanningBirthPerYear.Name = "lblReproPlanningBirthPerYear";
            this.lblReproPlanningBirthPerYear.Size = new System.Drawing.Size(78, 13);
            this.lblReproPlanningBirthPerYear.TabIndex = 4;
            this.lblReproPlanningBirthPerYear.Text = "births per year";
            // 
            // txtReproPlanningBirthPerYear
            // 
            this.txtReproPlanningBirthPerYear.Location = new System.Drawing.Point(68, 41);
            this.txtReproPlanningBirthPerYear.Name = "txtReproPlanningBirthPerYear";
            this.txtReproPlanningBirthPerYear.Size = new System.Drawing.Size(28, 21);
            this.txtReproPlanningBirthPerYear.TabIndex = 3;
            // 
            // lblReproPlanningProduce
            // 
            this.lblReproPlanningProduce.AutoSize = true;
            this.lblReproPlanningProduce.Location = new System.Drawing.Point(6, 44);
            this.lblReproPlanningProduce.Name = "lblReproPlanningProduce";
            this.lblReproPlanningProduce.Size = new System.Drawing.Size(46, 13);
            this.lblReproPlanningProduce.TabIndex = 2;
            this.lblReproPlanningProduce.Text = "Produce";
            // 
            // lblReproPlanningEnterBirthsManually
            // 
            this.lblReproPlanningEnterBirthsManually.AutoSize = true;
            this.lblReproPlanningEnterBirthsManually.Location = new System.Drawing.Point(6, 19);
            this.lblReproPlanningEnterBirthsManually.Name = "lblReproPlanningEnterBirthsManually";
            this.lblReproPlanningEnterBirthsManually.Size = new System.Drawing.Size(152, 13);
            this.lblReproPlanningEnterBirthsManually.TabIndex = 1;
            this.lblReproPlanningEnterBirthsManually.Text = "Enter births in table above OR";
            // 
            // btnReproPlanExport
            // 
            this.btnReproPlanExport.Location = new System.Drawing.Point(372, 333);
            this.btnReproPlanExport.Name = "btnReproPlanExport";
            this.btnReproPlanExport.Size = new System.Drawing.Size(62, 30);
            this.btnReproPlanExport.TabIndex = 81;
            this.btnReproPlanExport.Text = "Export";
            this.btnReproPlanExport.UseVisualStyleBackColor = true;
            this.btnReproPlanExport.Click += new System.EventHandler(this.btnReproPlanExport_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(464, 10);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(78, 13);
            this.label22.TabIndex = 80;
            this.label22.Text = "Births Needed:";
            this.label22.Click += new System.EventHandler(this.lbl_Click);
            // 
            // fgReproPlanBirths
            // 
            this.fgReproPlanBirths.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgReproPlanBirths.AutoClipboard = true;
            this.fgReproPlanBirths.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:70;AllowEditing:False;}\t2{AllowEditing:False;}\t";
            this.fgReproPlanBirths.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgReproPlanBirths.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgReproPlanBirths.ColumnPickerInfo.ShowToolButton = false;
            this.fgReproPlanBirths.ExtendLastCol = true;
            this.fgReproPlanBirths.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgReproPlanBirths.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.fgReproPlanBirths.Location = new System.Drawing.Point(372, 31);
            this.fgReproPlanBirths.Name = "fgReproPlanBirths";
            this.fgReproPlanBirths.Rows.DefaultSize = 20;
            this.fgReproPlanBirths.Size = new System.Drawing.Size(262, 296);
            this.fgReproPlanBirths.StyleInfo = resources.GetString("fgReproPlanBirths.StyleInfo");
            this.fgReproPlanBirths.TabIndex = 79;
            this.fgReproPlanBirths.UseCompatibleTextRendering = false;
            this.fgReproPlanBirths.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgReproPlanBirths_AfterEdit);
            this.fgReproPlanBirths.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fgReproPlanBirths_ValidateEdit);
            this.fgReproPlanBirths.Click += new System.EventHandler(this.fg_Click);
            // 
            // tbpTotalProject
            // 
            this.tbpTotalProject.Controls.Add(tableLayoutPanel4);
            this.tbpTotalProject.Controls.Add(panel32);
            this.tbpTotalProject.Location = new System.Drawing.Point(4, 22);
            this.tbpTotalProject.Name = "tbpTotalProject";
            this.tbpTotalProject.Size = new System.Drawing.Size(1105, 524);
            this.tbpTotalProject.TabIndex = 5;
            this.tbpTotalProject.Text = "Projections";
            this.tbpTotalProject.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel4.Controls.Add(panel20, 1, 0);
            tableLayoutPanel4.Controls.Add(panel22, 0, 0);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 34);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tableLayoutPanel4.Size = new System.Drawing.Size(1105, 490);
            tableLayoutPanel4.TabIndex = 1;
            // 
            // panel20
            // 
            panel20.Controls.Add(this.chartTotalProject);
            panel20.Controls.Add(panel21);
            panel20.Dock = System.Windows.Forms.DockStyle.Fill;
            panel20.Location = new System.Drawing.Point(555, 3);
            panel20.Name = "panel20";
            panel20.Padding = new System.Windows.Forms.Padding(4);
            panel20.Size = new System.Drawing.Size(547, 484);
            panel20.TabIndex = 1;
            // 
            // chartTotalProject
            // 
            this.chartTotalProject.BackColor = System.Drawing.Color.Transparent;
            this.chartTotalProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartTotalProject.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartTotalProject.Location = new System.Drawing.Point(4, 4);
            this.chartTotalProject.Name = "chartTotalProject";
            this.chartTotalProject.PropBag = resources.GetString("chartTotalProject.PropBag");
            this.chartTotalProject.Size = new System.Drawing.Size(539, 440);
            this.chartTotalProject.TabIndex = 8;
            this.chartTotalProject.Click += new System.EventHandler(this.chart_Click);
            this.chartTotalProject.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel21
            // 
            panel21.Controls.Add(this.btnTotalRunDeterministic);
            panel21.Controls.Add(this.btnTotalRunStochastic);
            panel21.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel21.Location = new System.Drawing.Point(4, 444);
            panel21.Name = "panel21";
            panel21.Size = new System.Drawing.Size(539, 36);
            panel21.TabIndex = 0;
            panel21.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnTotalRunDeterministic
            // 
            this.btnTotalRunDeterministic.AutoSize = true;
            this.btnTotalRunDeterministic.Location = new System.Drawing.Point(126, 4);
            this.btnTotalRunDeterministic.Name = "btnTotalRunDeterministic";
            this.btnTotalRunDeterministic.Size = new System.Drawing.Size(99, 30);
            this.btnTotalRunDeterministic.TabIndex = 19;
            this.btnTotalRunDeterministic.Text = "Deterministic";
            this.btnTotalRunDeterministic.UseVisualStyleBackColor = true;
            this.btnTotalRunDeterministic.Click += new System.EventHandler(this.btnTotalRunDeterministic_Click);
            // 
            // btnTotalRunStochastic
            // 
            this.btnTotalRunStochastic.AutoSize = true;
            this.btnTotalRunStochastic.Location = new System.Drawing.Point(8, 4);
            this.btnTotalRunStochastic.Name = "btnTotalRunStochastic";
            this.btnTotalRunStochastic.Size = new System.Drawing.Size(87, 30);
            this.btnTotalRunStochastic.TabIndex = 18;
            this.btnTotalRunStochastic.Text = "Stochastic";
            this.btnTotalRunStochastic.UseVisualStyleBackColor = true;
            this.btnTotalRunStochastic.Click += new System.EventHandler(this.btnTotalRunStochastic_Click);
            // 
            // panel22
            // 
            panel22.Controls.Add(this.fgTotalProject);
            panel22.Controls.Add(panel30);
            panel22.Dock = System.Windows.Forms.DockStyle.Fill;
            panel22.Location = new System.Drawing.Point(3, 3);
            panel22.Name = "panel22";
            panel22.Padding = new System.Windows.Forms.Padding(4);
            panel22.Size = new System.Drawing.Size(546, 484);
            panel22.TabIndex = 0;
            // 
            // fgTotalProject
            // 
            this.fgTotalProject.AllowEditing = false;
            this.fgTotalProject.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgTotalProject.AutoClipboard = true;
            this.fgTotalProject.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgTotalProject.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgTotalProject.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgTotalProject.ColumnPickerInfo.ShowToolButton = false;
            this.fgTotalProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgTotalProject.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgTotalProject.Location = new System.Drawing.Point(4, 4);
            this.fgTotalProject.Name = "fgTotalProject";
            this.fgTotalProject.Rows.DefaultSize = 20;
            this.fgTotalProject.Size = new System.Drawing.Size(538, 440);
            this.fgTotalProject.StyleInfo = resources.GetString("fgTotalProject.StyleInfo");
            this.fgTotalProject.TabIndex = 0;
            this.fgTotalProject.UseCompatibleTextRendering = false;
            this.fgTotalProject.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel30
            // 
            panel30.Controls.Add(this.cbTotalProjectWithNoBirths);
            panel30.Controls.Add(this.btnTotalProjectExport);
            panel30.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel30.Location = new System.Drawing.Point(4, 444);
            panel30.Name = "panel30";
            panel30.Size = new System.Drawing.Size(538, 36);
            panel30.TabIndex = 1;
            panel30.Click += new System.EventHandler(this.pnl_Click);
            // 
            // cbTotalProjectWithNoBirths
            // 
            this.cbTotalProjectWithNoBirths.AutoSize = true;
            this.cbTotalProjectWithNoBirths.Location = new System.Drawing.Point(104, 11);
            this.cbTotalProjectWithNoBirths.Name = "cbTotalProjectWithNoBirths";
            this.cbTotalProjectWithNoBirths.Size = new System.Drawing.Size(128, 17);
            this.cbTotalProjectWithNoBirths.TabIndex = 19;
            this.cbTotalProjectWithNoBirths.Text = "Project with no births";
            this.cbTotalProjectWithNoBirths.UseVisualStyleBackColor = true;
            this.cbTotalProjectWithNoBirths.CheckedChanged += new System.EventHandler(this.cbTotalProjectWithNoBirths_CheckedChanged);
            this.cbTotalProjectWithNoBirths.Click += new System.EventHandler(this.chk_Click);
            // 
            // btnTotalProjectExport
            // 
            this.btnTotalProjectExport.Location = new System.Drawing.Point(3, 5);
            this.btnTotalProjectExport.Name = "btnTotalProjectExport";
            this.btnTotalProjectExport.Size = new System.Drawing.Size(62, 30);
            this.btnTotalProjectExport.TabIndex = 16;
            this.btnTotalProjectExport.Text = "Export";
            this.btnTotalProjectExport.UseVisualStyleBackColor = true;
            this.btnTotalProjectExport.Click += new System.EventHandler(this.btnTotalProjectExport_Click);
            // 
            // panel32
            // 
            panel32.Controls.Add(this.labelDisplayProj);
            panel32.Controls.Add(this.cboProjections);
            panel32.Dock = System.Windows.Forms.DockStyle.Top;
            panel32.Location = new System.Drawing.Point(0, 0);
            panel32.Name = "panel32";
            panel32.Size = new System.Drawing.Size(1105, 34);
            panel32.TabIndex = 2;
            // 
            // labelDisplayProj
            // 
            this.labelDisplayProj.AutoSize = true;
        }
    }
}
