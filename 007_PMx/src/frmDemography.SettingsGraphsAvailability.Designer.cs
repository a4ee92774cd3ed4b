using System;
using System.Linq;

using System.Data;
using System.Text;
using System.Windows.Forms;

using System.ComponentModel;



using PMx;



using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;


namespace PMx
{
    public partial class frmDemography : Form
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDemography));
            this.txtNIterations.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtNIterations.Click += new System.EventHandler(this.txt_Click);
            this.txtNIterations.Validating += new System.ComponentModel.CancelEventHandler(this.txtNIterations_Validating);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(74, 143);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(119, 13);
            this.label34.TabIndex = 96;
            this.label34.Text = "For early mortality use:";
            this.label34.Click += new System.EventHandler(this.lbl_Click);
            // 
            // cboAgeClassUnit
            // 
            this.cboAgeClassUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAgeClassUnit.FormattingEnabled = true;
            this.cboAgeClassUnit.Location = new System.Drawing.Point(350, 106);
            this.cboAgeClassUnit.Name = "cboAgeClassUnit";
            this.cboAgeClassUnit.Size = new System.Drawing.Size(89, 21);
            this.cboAgeClassUnit.TabIndex = 94;
            this.cboAgeClassUnit.Click += new System.EventHandler(this.cbo_Click);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(74, 108);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(86, 13);
            this.label49.TabIndex = 92;
            this.label49.Text = "Age classes are:";
            this.label49.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(76, 413);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(87, 13);
            this.label43.TabIndex = 91;
            this.label43.Text = "Multiple parents:";
            this.label43.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(426, 379);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(33, 13);
            this.label46.TabIndex = 90;
            this.label46.Text = "male.";
            this.label46.Click += new System.EventHandler(this.lbl_Click);
            // 
            // cboMultipleParents
            // 
            this.cboMultipleParents.FormattingEnabled = true;
            this.cboMultipleParents.Location = new System.Drawing.Point(188, 411);
            this.cboMultipleParents.Name = "cboMultipleParents";
            this.cboMultipleParents.Size = new System.Drawing.Size(161, 21);
            this.cboMultipleParents.TabIndex = 86;
            this.cboMultipleParents.Click += new System.EventHandler(this.cbo_Click);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(76, 379);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(227, 13);
            this.label45.TabIndex = 88;
            this.label45.Text = "When calculating Life Table, Unknown sex are";
            this.label45.Click += new System.EventHandler(this.lbl_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.label44);
            this.groupBox11.Controls.Add(this.txtLTPropBirthMale);
            this.groupBox11.Controls.Add(this.rbSexAssignedInProp);
            this.groupBox11.Controls.Add(this.rbUseActualSex);
            this.groupBox11.Location = new System.Drawing.Point(71, 284);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(391, 71);
            this.groupBox11.TabIndex = 87;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Assign sex to births in Life Table:";
            this.groupBox11.Enter += new System.EventHandler(this.group_Click);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(220, 46);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(29, 13);
            this.label44.TabIndex = 63;
            this.label44.Text = "male";
            this.label44.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtLTPropBirthMale
            // 
            this.txtLTPropBirthMale.Location = new System.Drawing.Point(164, 44);
            this.txtLTPropBirthMale.Name = "txtLTPropBirthMale";
            this.txtLTPropBirthMale.Size = new System.Drawing.Size(47, 21);
            this.txtLTPropBirthMale.TabIndex = 62;
            this.txtLTPropBirthMale.Text = "20";
            this.txtLTPropBirthMale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtLTPropBirthMale.Click += new System.EventHandler(this.txt_Click);
            this.txtLTPropBirthMale.Validating += new System.ComponentModel.CancelEventHandler(this.txtLTPropBirthMale_Validating);
            // 
            // rbSexAssignedInProp
            // 
            this.rbSexAssignedInProp.AutoSize = true;
            this.rbSexAssignedInProp.Location = new System.Drawing.Point(8, 46);
            this.rbSexAssignedInProp.Name = "rbSexAssignedInProp";
            this.rbSexAssignedInProp.Size = new System.Drawing.Size(120, 17);
            this.rbSexAssignedInProp.TabIndex = 61;
            this.rbSexAssignedInProp.Text = "Treat each birth as:";
            this.rbSexAssignedInProp.UseVisualStyleBackColor = true;
            this.rbSexAssignedInProp.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbUseActualSex
            // 
            this.rbUseActualSex.AutoSize = true;
            this.rbUseActualSex.Location = new System.Drawing.Point(8, 20);
            this.rbUseActualSex.Name = "rbUseActualSex";
            this.rbUseActualSex.Size = new System.Drawing.Size(97, 17);
            this.rbUseActualSex.TabIndex = 60;
            this.rbUseActualSex.Text = "Use Actual Sex";
            this.rbUseActualSex.UseVisualStyleBackColor = true;
            this.rbUseActualSex.Click += new System.EventHandler(this.radio_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.rbUnkMxExclude);
            this.groupBox10.Controls.Add(this.rbUnkMxProportion);
            this.groupBox10.Location = new System.Drawing.Point(71, 178);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(391, 49);
            this.groupBox10.TabIndex = 85;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Distribute Unassigned Mx";
            this.groupBox10.Enter += new System.EventHandler(this.group_Click);
            // 
            // rbUnkMxExclude
            // 
            this.rbUnkMxExclude.AutoSize = true;
            this.rbUnkMxExclude.Location = new System.Drawing.Point(190, 21);
            this.rbUnkMxExclude.Name = "rbUnkMxExclude";
            this.rbUnkMxExclude.Size = new System.Drawing.Size(62, 17);
            this.rbUnkMxExclude.TabIndex = 1;
            this.rbUnkMxExclude.Text = "Exclude";
            this.rbUnkMxExclude.UseVisualStyleBackColor = true;
            this.rbUnkMxExclude.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbUnkMxProportion
            // 
            this.rbUnkMxProportion.AutoSize = true;
            this.rbUnkMxProportion.Checked = true;
            this.rbUnkMxProportion.Location = new System.Drawing.Point(8, 21);
            this.rbUnkMxProportion.Name = "rbUnkMxProportion";
            this.rbUnkMxProportion.Size = new System.Drawing.Size(111, 17);
            this.rbUnkMxProportion.TabIndex = 0;
            this.rbUnkMxProportion.TabStop = true;
            this.rbUnkMxProportion.Text = "In prop. to known";
            this.rbUnkMxProportion.UseVisualStyleBackColor = true;
            this.rbUnkMxProportion.Click += new System.EventHandler(this.radio_Click);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.radioContinous);
            this.groupBox9.Controls.Add(this.radioBirthFlowPulse);
            this.groupBox9.Location = new System.Drawing.Point(71, 43);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(391, 49);
            this.groupBox9.TabIndex = 84;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Birth Flow is:";
            this.groupBox9.Enter += new System.EventHandler(this.group_Click);
            // 
            // radioContinous
            // 
            this.radioContinous.AutoSize = true;
            this.radioContinous.Checked = true;
            this.radioContinous.Location = new System.Drawing.Point(173, 20);
            this.radioContinous.Name = "radioContinous";
            this.radioContinous.Size = new System.Drawing.Size(79, 17);
            this.radioContinous.TabIndex = 1;
            this.radioContinous.TabStop = true;
            this.radioContinous.Text = "Continuous";
            this.radioContinous.UseVisualStyleBackColor = true;
            this.radioContinous.Click += new System.EventHandler(this.radioBirthFlowType_Click);
            // 
            // radioBirthFlowPulse
            // 
            this.radioBirthFlowPulse.AutoSize = true;
            this.radioBirthFlowPulse.Location = new System.Drawing.Point(6, 19);
            this.radioBirthFlowPulse.Name = "radioBirthFlowPulse";
            this.radioBirthFlowPulse.Size = new System.Drawing.Size(50, 17);
            this.radioBirthFlowPulse.TabIndex = 0;
            this.radioBirthFlowPulse.Text = "Pulse";
            this.radioBirthFlowPulse.UseVisualStyleBackColor = true;
            this.radioBirthFlowPulse.Click += new System.EventHandler(this.radioBirthFlowType_Click);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(156, 247);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(124, 13);
            this.label37.TabIndex = 82;
            this.label37.Text = "age classes to life tables";
            this.label37.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(76, 247);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(26, 13);
            this.label36.TabIndex = 80;
            this.label36.Text = "Add";
            this.label36.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblProjectUnites
            // 
            this.lblProjectUnites.AutoSize = true;
            this.lblProjectUnites.Location = new System.Drawing.Point(702, 76);
            this.lblProjectUnites.Name = "lblProjectUnites";
            this.lblProjectUnites.Size = new System.Drawing.Size(56, 13);
            this.lblProjectUnites.TabIndex = 75;
            this.lblProjectUnites.Text = "time steps";
            this.lblProjectUnites.Click += new System.EventHandler(this.lbl_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblMxRatio);
            this.groupBox3.Controls.Add(this.lblMaxFemalesPerMale);
            this.groupBox3.Controls.Add(this.txtSettingsAverageFemalePerMale);
            this.groupBox3.Location = new System.Drawing.Point(577, 203);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(391, 71);
            this.groupBox3.TabIndex = 74;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Stochastic Projections";
            this.groupBox3.Enter += new System.EventHandler(this.group_Click);
            // 
            // lblMxRatio
            // 
            this.lblMxRatio.AutoSize = true;
            this.lblMxRatio.Location = new System.Drawing.Point(14, 48);
            this.lblMxRatio.Name = "lblMxRatio";
            this.lblMxRatio.Size = new System.Drawing.Size(133, 13);
            this.lblMxRatio.TabIndex = 2;
            this.lblMxRatio.Text = "(Ratio of Male/Female Mx)";
            this.lblMxRatio.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblMaxFemalesPerMale
            // 
            this.lblMaxFemalesPerMale.AutoSize = true;
            this.lblMaxFemalesPerMale.Location = new System.Drawing.Point(12, 26);
            this.lblMaxFemalesPerMale.Name = "lblMaxFemalesPerMale";
            this.lblMaxFemalesPerMale.Size = new System.Drawing.Size(177, 13);
            this.lblMaxFemalesPerMale.TabIndex = 1;
            this.lblMaxFemalesPerMale.Text = "Maximum # Females bred per Male:";
            this.lblMaxFemalesPerMale.Click += new System.EventHandler(this.lbl_Click);
            // 
            // txtSettingsAverageFemalePerMale
            // 
            this.txtSettingsAverageFemalePerMale.Location = new System.Drawing.Point(240, 22);
            this.txtSettingsAverageFemalePerMale.Name = "txtSettingsAverageFemalePerMale";
            this.txtSettingsAverageFemalePerMale.Size = new System.Drawing.Size(41, 21);
            this.txtSettingsAverageFemalePerMale.TabIndex = 0;
            this.txtSettingsAverageFemalePerMale.Click += new System.EventHandler(this.txt_Click);
            // 
            // btnSettingsGetDefaults
            // 
            this.btnSettingsGetDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingsGetDefaults.AutoSize = true;
            this.btnSettingsGetDefaults.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSettingsGetDefaults.Location = new System.Drawing.Point(852, 469);
            this.btnSettingsGetDefaults.Name = "btnSettingsGetDefaults";
            this.btnSettingsGetDefaults.Size = new System.Drawing.Size(70, 30);
            this.btnSettingsGetDefaults.TabIndex = 73;
            this.btnSettingsGetDefaults.Text = "Defaults";
            this.btnSettingsGetDefaults.UseVisualStyleBackColor = true;
            this.btnSettingsGetDefaults.Click += new System.EventHandler(this.btnSettingsGetDefaults_Click);
            // 
            // btnSettingsOK
            // 
            this.btnSettingsOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingsOK.Location = new System.Drawing.Point(929, 469);
            this.btnSettingsOK.Name = "btnSettingsOK";
            this.btnSettingsOK.Size = new System.Drawing.Size(126, 30);
            this.btnSettingsOK.TabIndex = 71;
            this.btnSettingsOK.Text = "Implement Changes";
            this.btnSettingsOK.UseVisualStyleBackColor = true;
            this.btnSettingsOK.Click += new System.EventHandler(this.btnSettingsOK_Click);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.radioCI68);
            this.groupBox12.Controls.Add(this.radioCI75);
            this.groupBox12.Controls.Add(this.radioCI90);
            this.groupBox12.Controls.Add(this.radioCI95);
            this.groupBox12.Location = new System.Drawing.Point(577, 137);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(391, 49);
            this.groupBox12.TabIndex = 67;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Select Confidence Interval";
            this.groupBox12.Enter += new System.EventHandler(this.group_Click);
            // 
            // radioCI68
            // 
            this.radioCI68.AutoSize = true;
            this.radioCI68.Location = new System.Drawing.Point(279, 20);
            this.radioCI68.Name = "radioCI68";
            this.radioCI68.Size = new System.Drawing.Size(48, 17);
            this.radioCI68.TabIndex = 31;
            this.radioCI68.Text = "68%";
            this.radioCI68.UseVisualStyleBackColor = true;
            this.radioCI68.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioCI75
            // 
            this.radioCI75.AutoSize = true;
            this.radioCI75.Location = new System.Drawing.Point(197, 20);
            this.radioCI75.Name = "radioCI75";
            this.radioCI75.Size = new System.Drawing.Size(48, 17);
            this.radioCI75.TabIndex = 30;
            this.radioCI75.Text = "75%";
            this.radioCI75.UseVisualStyleBackColor = true;
            this.radioCI75.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioCI90
            // 
            this.radioCI90.AutoSize = true;
            this.radioCI90.Location = new System.Drawing.Point(109, 20);
            this.radioCI90.Name = "radioCI90";
            this.radioCI90.Size = new System.Drawing.Size(48, 17);
            this.radioCI90.TabIndex = 29;
            this.radioCI90.Text = "90%";
            this.radioCI90.UseVisualStyleBackColor = true;
            this.radioCI90.Click += new System.EventHandler(this.radio_Click);
            // 
            // radioCI95
            // 
            this.radioCI95.AutoSize = true;
            this.radioCI95.Checked = true;
            this.radioCI95.Location = new System.Drawing.Point(15, 20);
            this.radioCI95.Name = "radioCI95";
            this.radioCI95.Size = new System.Drawing.Size(48, 17);
            this.radioCI95.TabIndex = 28;
            this.radioCI95.TabStop = true;
            this.radioCI95.Text = "95%";
            this.radioCI95.UseVisualStyleBackColor = true;
            this.radioCI95.Click += new System.EventHandler(this.radio_Click);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(872, 296);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(33, 13);
            this.label47.TabIndex = 65;
            this.label47.Text = "male.";
            this.label47.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(577, 296);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(183, 13);
            this.label48.TabIndex = 63;
            this.label48.Text = "For projections, birth are treated as ";
            this.label48.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(577, 76);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(58, 13);
            this.label40.TabIndex = 51;
            this.label40.Text = "Project for";
            this.label40.Click += new System.EventHandler(this.lbl_Click);
            // 
            // cboAgeReportUnit
            // 
            this.cboAgeReportUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAgeReportUnit.FormattingEnabled = true;
            this.cboAgeReportUnit.Location = new System.Drawing.Point(788, 41);
            this.cboAgeReportUnit.Name = "cboAgeReportUnit";
            this.cboAgeReportUnit.Size = new System.Drawing.Size(89, 21);
            this.cboAgeReportUnit.TabIndex = 50;
            this.cboAgeReportUnit.Click += new System.EventHandler(this.cbo_Click);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(577, 43);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(165, 13);
            this.label39.TabIndex = 49;
            this.label39.Text = "Report results using time unit as:";
            this.label39.Click += new System.EventHandler(this.lbl_Click);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(577, 109);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(168, 13);
            this.label38.TabIndex = 48;
            this.label38.Text = "Number iterations for simulations:";
            this.label38.Click += new System.EventHandler(this.lbl_Click);
            // 
            // tbpGraphs
            // 
            this.tbpGraphs.Controls.Add(this.tabGraphs);
            this.tbpGraphs.Location = new System.Drawing.Point(4, 22);
            this.tbpGraphs.Name = "tbpGraphs";
            this.tbpGraphs.Size = new System.Drawing.Size(1105, 524);
            this.tbpGraphs.TabIndex = 7;
            this.tbpGraphs.Text = "Graphs";
            this.tbpGraphs.UseVisualStyleBackColor = true;
            // 
            // tabGraphs
            // 
            this.tabGraphs.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabGraphs.Controls.Add(this.tbpGraphStandard);
            this.tabGraphs.Controls.Add(this.tbpGraphCustom);
            this.tabGraphs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabGraphs.Location = new System.Drawing.Point(0, 0);
            this.tabGraphs.Name = "tabGraphs";
            this.tabGraphs.SelectedIndex = 0;
            this.tabGraphs.Size = new System.Drawing.Size(1105, 524);
            this.tabGraphs.TabIndex = 2;
            this.tabGraphs.DoubleClick += new System.EventHandler(this.tab_Click);
            // 
            // tbpGraphStandard
            // 
            this.tbpGraphStandard.Controls.Add(this.tableLayoutPanel5);
            this.tbpGraphStandard.Location = new System.Drawing.Point(4, 25);
            this.tbpGraphStandard.Name = "tbpGraphStandard";
            this.tbpGraphStandard.Padding = new System.Windows.Forms.Padding(3);
            this.tbpGraphStandard.Size = new System.Drawing.Size(1097, 495);
            this.tbpGraphStandard.TabIndex = 0;
            this.tbpGraphStandard.Text = "Standard";
            this.tbpGraphStandard.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Controls.Add(this.chartVx, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.chartModelQx, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.chartModelLx, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.chartModelMx, 0, 0);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(1091, 489);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // chartVx
            // 
            this.chartVx.BackColor = System.Drawing.Color.Transparent;
            this.chartVx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartVx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartVx.Location = new System.Drawing.Point(548, 3);
            this.chartVx.Name = "chartVx";
            this.chartVx.PropBag = resources.GetString("chartVx.PropBag");
            this.chartVx.Size = new System.Drawing.Size(540, 238);
            this.chartVx.TabIndex = 11;
            this.chartVx.Click += new System.EventHandler(this.chart_Click);
            this.chartVx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // chartModelQx
            // 
            this.chartModelQx.BackColor = System.Drawing.Color.Transparent;
            this.chartModelQx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartModelQx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartModelQx.Location = new System.Drawing.Point(3, 247);
            this.chartModelQx.Name = "chartModelQx";
            this.chartModelQx.PropBag = resources.GetString("chartModelQx.PropBag");
            this.chartModelQx.Size = new System.Drawing.Size(539, 239);
            this.chartModelQx.TabIndex = 10;
            this.chartModelQx.Click += new System.EventHandler(this.chart_Click);
            this.chartModelQx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // chartModelLx
            // 
            this.chartModelLx.BackColor = System.Drawing.Color.Transparent;
            this.chartModelLx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartModelLx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartModelLx.Location = new System.Drawing.Point(548, 247);
            this.chartModelLx.Name = "chartModelLx";
            this.chartModelLx.PropBag = resources.GetString("chartModelLx.PropBag");
            this.chartModelLx.Size = new System.Drawing.Size(540, 239);
            this.chartModelLx.TabIndex = 9;
            this.chartModelLx.Click += new System.EventHandler(this.chart_Click);
            this.chartModelLx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // chartModelMx
            // 
            this.chartModelMx.BackColor = System.Drawing.Color.Transparent;
            this.chartModelMx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartModelMx.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartModelMx.Location = new System.Drawing.Point(3, 3);
            this.chartModelMx.Name = "chartModelMx";
            this.chartModelMx.PropBag = resources.GetString("chartModelMx.PropBag");
            this.chartModelMx.Size = new System.Drawing.Size(539, 238);
            this.chartModelMx.TabIndex = 8;
            this.chartModelMx.Click += new System.EventHandler(this.chart_Click);
            this.chartModelMx.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // tbpGraphCustom
            // 
            this.tbpGraphCustom.Controls.Add(this.panel50);
            this.tbpGraphCustom.Location = new System.Drawing.Point(4, 25);
            this.tbpGraphCustom.Name = "tbpGraphCustom";
            this.tbpGraphCustom.Size = new System.Drawing.Size(1097, 495);
            this.tbpGraphCustom.TabIndex = 1;
            this.tbpGraphCustom.Text = "Custom";
            this.tbpGraphCustom.UseVisualStyleBackColor = true;
            // 
            // panel50
            // 
            this.panel50.Controls.Add(this.panel49);
            this.panel50.Controls.Add(this.panel47);
            this.panel50.Controls.Add(this.panel46);
            this.panel50.Controls.Add(this.panel43);
            this.panel50.Controls.Add(this.panel57);
            this.panel50.Controls.Add(this.panel55);
            this.panel50.Controls.Add(this.panel51);
            this.panel50.Controls.Add(this.panel42);
            this.panel50.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel50.Location = new System.Drawing.Point(0, 0);
            this.panel50.Name = "panel50";
            this.panel50.Size = new System.Drawing.Size(1097, 495);
            this.panel50.TabIndex = 0;
            // 
            // panel49
            // 
            this.panel49.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel49.Controls.Add(this.tblGraphsCensusVariables2);
            this.panel49.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel49.Location = new System.Drawing.Point(278, 102);
            this.panel49.Name = "panel49";
            this.panel49.Size = new System.Drawing.Size(246, 299);
            this.panel49.TabIndex = 10;
            // 
            // tblGraphsCensusVariables2
            // 
            this.tblGraphsCensusVariables2.ColumnCount = 2;
            this.tblGraphsCensusVariables2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphsCensusVariables2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphsCensusVariables2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblGraphsCensusVariables2.Location = new System.Drawing.Point(0, 0);
            this.tblGraphsCensusVariables2.Name = "tblGraphsCensusVariables2";
            this.tblGraphsCensusVariables2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tblGraphsCensusVariables2.RowCount = 5;
            this.tblGraphsCensusVariables2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsCensusVariables2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsCensusVariables2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsCensusVariables2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsCensusVariables2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsCensusVariables2.Size = new System.Drawing.Size(244, 297);
            this.tblGraphsCensusVariables2.TabIndex = 0;
            // 
            // panel47
            // 
            this.panel47.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel47.Location = new System.Drawing.Point(263, 102);
            this.panel47.Name = "panel47";
            this.panel47.Size = new System.Drawing.Size(15, 299);
            this.panel47.TabIndex = 8;
            this.panel47.Click += new System.EventHandler(this.pnl_Click);
            // 
            // panel46
            // 
            this.panel46.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel46.Controls.Add(this.tblGraphsVariables);
            this.panel46.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel46.Location = new System.Drawing.Point(46, 102);
            this.panel46.Name = "panel46";
            this.panel46.Size = new System.Drawing.Size(217, 299);
            this.panel46.TabIndex = 6;
            // 
            // tblGraphsVariables
            // 
            this.tblGraphsVariables.ColumnCount = 2;
            this.tblGraphsVariables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphsVariables.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphsVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblGraphsVariables.Location = new System.Drawing.Point(0, 0);
            this.tblGraphsVariables.Name = "tblGraphsVariables";
            this.tblGraphsVariables.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tblGraphsVariables.RowCount = 5;
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblGraphsVariables.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblGraphsVariables.Size = new System.Drawing.Size(215, 297);
            this.tblGraphsVariables.TabIndex = 2;
            // 
            // panel43
            // 
            this.panel43.Controls.Add(this.cbShowLxCIs);
            this.panel43.Controls.Add(this.btnGraphsClearSelection);
            this.panel43.Controls.Add(this.panel45);
            this.panel43.Controls.Add(this.panel44);
            this.panel43.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel43.Location = new System.Drawing.Point(46, 401);
            this.panel43.Name = "panel43";
            this.panel43.Size = new System.Drawing.Size(512, 94);
            this.panel43.TabIndex = 5;
            this.panel43.Click += new System.EventHandler(this.pnl_Click);
            // 
            // cbShowLxCIs
            // 
            this.cbShowLxCIs.AutoSize = true;
            this.cbShowLxCIs.Location = new System.Drawing.Point(346, 48);
            this.cbShowLxCIs.Name = "cbShowLxCIs";
            this.cbShowLxCIs.Size = new System.Drawing.Size(77, 17);
            this.cbShowLxCIs.TabIndex = 4;
            this.cbShowLxCIs.Text = "checkBox1";
            this.cbShowLxCIs.UseVisualStyleBackColor = true;
            this.cbShowLxCIs.CheckedChanged += new System.EventHandler(this.cbShowLxCIs_CheckedChanged);
            // 
            // btnGraphsClearSelection
            // 
            this.btnGraphsClearSelection.Location = new System.Drawing.Point(258, 41);
            this.btnGraphsClearSelection.Name = "btnGraphsClearSelection";
            this.btnGraphsClearSelection.Size = new System.Drawing.Size(62, 30);
            this.btnGraphsClearSelection.TabIndex = 3;
            this.btnGraphsClearSelection.Text = "Clear";
            this.btnGraphsClearSelection.UseVisualStyleBackColor = true;
            this.btnGraphsClearSelection.Click += new System.EventHandler(this.btnGraphsClearSelection_Click);
            // 
            // panel45
            // 
            this.panel45.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel45.Controls.Add(this.tblGraphMaleFemale);
            this.panel45.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel45.Location = new System.Drawing.Point(0, 29);
            this.panel45.Name = "panel45";
            this.panel45.Size = new System.Drawing.Size(217, 65);
            this.panel45.TabIndex = 1;
            // 
            // tblGraphMaleFemale
            // 
            this.tblGraphMaleFemale.ColumnCount = 2;
            this.tblGraphMaleFemale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphMaleFemale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphMaleFemale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblGraphMaleFemale.Location = new System.Drawing.Point(0, 0);
            this.tblGraphMaleFemale.Name = "tblGraphMaleFemale";
            this.tblGraphMaleFemale.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.tblGraphMaleFemale.RowCount = 2;
            this.tblGraphMaleFemale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphMaleFemale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblGraphMaleFemale.Size = new System.Drawing.Size(215, 63);
            this.tblGraphMaleFemale.TabIndex = 1;
            // 
            // panel44
            // 
            this.panel44.Controls.Add(this.lblGraphsTotalsOnly);
            this.panel44.Controls.Add(this.lblGraphsFor);
            this.panel44.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel44.Location = new System.Drawing.Point(0, 0);
            this.panel44.Name = "panel44";
            this.panel44.Size = new System.Drawing.Size(512, 29);
            this.panel44.TabIndex = 0;
            // 
            // lblGraphsTotalsOnly
            // 
            this.lblGraphsTotalsOnly.AutoSize = true;
            this.lblGraphsTotalsOnly.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphsTotalsOnly.Location = new System.Drawing.Point(120, 3);
            this.lblGraphsTotalsOnly.Name = "lblGraphsTotalsOnly";
            this.lblGraphsTotalsOnly.Size = new System.Drawing.Size(75, 13);
            this.lblGraphsTotalsOnly.TabIndex = 4;
            this.lblGraphsTotalsOnly.Text = "* Total N Only";
            this.lblGraphsTotalsOnly.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblGraphsFor
            // 
            this.lblGraphsFor.AutoSize = true;
            this.lblGraphsFor.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphsFor.Location = new System.Drawing.Point(0, 12);
            this.lblGraphsFor.Name = "lblGraphsFor";
            this.lblGraphsFor.Size = new System.Drawing.Size(89, 13);
            this.lblGraphsFor.TabIndex = 3;
            this.lblGraphsFor.Text = "Plot Variable For:";
            this.lblGraphsFor.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel57
            // 
            this.panel57.Controls.Add(this.lblGraphsPlotVariables);
            this.panel57.Controls.Add(this.lblGraphsType);
            this.panel57.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel57.Location = new System.Drawing.Point(46, 63);
            this.panel57.Name = "panel57";
            this.panel57.Size = new System.Drawing.Size(512, 39);
            this.panel57.TabIndex = 3;
            // 
            // lblGraphsPlotVariables
            // 
            this.lblGraphsPlotVariables.AutoSize = true;
            this.lblGraphsPlotVariables.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphsPlotVariables.Location = new System.Drawing.Point(3, 23);
            this.lblGraphsPlotVariables.Name = "lblGraphsPlotVariables";
            this.lblGraphsPlotVariables.Size = new System.Drawing.Size(83, 13);
            this.lblGraphsPlotVariables.TabIndex = 2;
            this.lblGraphsPlotVariables.Text = "Variable to Plot:";
            this.lblGraphsPlotVariables.Click += new System.EventHandler(this.lbl_Click);
            // 
            // lblGraphsType
            // 
            this.lblGraphsType.AutoSize = true;
            this.lblGraphsType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGraphsType.Location = new System.Drawing.Point(3, 3);
            this.lblGraphsType.Name = "lblGraphsType";
            this.lblGraphsType.Size = new System.Drawing.Size(104, 13);
            this.lblGraphsType.TabIndex = 1;
            this.lblGraphsType.Text = "Life Table Graphs";
            this.lblGraphsType.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel55
            // 
            this.panel55.Controls.Add(this.gbGraphSelectType);
            this.panel55.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel55.Location = new System.Drawing.Point(46, 0);
            this.panel55.Name = "panel55";
            this.panel55.Size = new System.Drawing.Size(512, 63);
            this.panel55.TabIndex = 1;
            this.panel55.Click += new System.EventHandler(this.pnl_Click);
            // 
            // gbGraphSelectType
            // 
            this.gbGraphSelectType.Controls.Add(this.rbGraphsCensusType);
            this.gbGraphSelectType.Controls.Add(this.rbGraphsLifeTableType);
            this.gbGraphSelectType.Location = new System.Drawing.Point(0, 7);
            this.gbGraphSelectType.Name = "gbGraphSelectType";
            this.gbGraphSelectType.Size = new System.Drawing.Size(254, 47);
            this.gbGraphSelectType.TabIndex = 0;
            this.gbGraphSelectType.TabStop = false;
            this.gbGraphSelectType.Text = "Select Graph Type";
            // 
            // rbGraphsCensusType
            // 
            this.rbGraphsCensusType.AutoSize = true;
            this.rbGraphsCensusType.Location = new System.Drawing.Point(136, 20);
            this.rbGraphsCensusType.Name = "rbGraphsCensusType";
            this.rbGraphsCensusType.Size = new System.Drawing.Size(87, 17);
            this.rbGraphsCensusType.TabIndex = 3;
            this.rbGraphsCensusType.TabStop = true;
            this.rbGraphsCensusType.Text = "Census Type";
            this.rbGraphsCensusType.UseVisualStyleBackColor = true;
            // 
            // rbGraphsLifeTableType
            // 
            this.rbGraphsLifeTableType.AutoSize = true;
            this.rbGraphsLifeTableType.Location = new System.Drawing.Point(2, 20);
            this.rbGraphsLifeTableType.Name = "rbGraphsLifeTableType";
            this.rbGraphsLifeTableType.Size = new System.Drawing.Size(97, 17);
            this.rbGraphsLifeTableType.TabIndex = 2;
            this.rbGraphsLifeTableType.TabStop = true;
            this.rbGraphsLifeTableType.Text = "Life-table Type";
            this.rbGraphsLifeTableType.UseVisualStyleBackColor = true;
            // 
            // panel51
            // 
            this.panel51.Controls.Add(this.panel54);
            this.panel51.Controls.Add(this.panel53);
            this.panel51.Controls.Add(this.panel52);
            this.panel51.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel51.Location = new System.Drawing.Point(558, 0);
            this.panel51.Name = "panel51";
            this.panel51.Size = new System.Drawing.Size(539, 495);
            this.panel51.TabIndex = 0;
            // 
            // panel54
            // 
            this.panel54.Controls.Add(this.chartGraphs);
            this.panel54.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel54.Location = new System.Drawing.Point(0, 45);
            this.panel54.Margin = new System.Windows.Forms.Padding(0);
            this.panel54.Name = "panel54";
            this.panel54.Size = new System.Drawing.Size(539, 350);
            this.panel54.TabIndex = 2;
            // 
            // chartGraphs
            // 
            this.chartGraphs.BackColor = System.Drawing.Color.Transparent;
            this.chartGraphs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartGraphs.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartGraphs.Location = new System.Drawing.Point(0, 0);
            this.chartGraphs.Name = "chartGraphs";
            this.chartGraphs.PropBag = resources.GetString("chartGraphs.PropBag");
            this.chartGraphs.Size = new System.Drawing.Size(539, 350);
            this.chartGraphs.TabIndex = 3;
            this.chartGraphs.Click += new System.EventHandler(this.chart_Click);
            this.chartGraphs.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel53
            // 
            this.panel53.Controls.Add(this.btnGraphsGoBackToFirstYear);
            this.panel53.Controls.Add(this.btnGraphUpdateChart);
            this.panel53.Controls.Add(this.txtGraphPlotFrom);
            this.panel53.Controls.Add(this.lblGraphPlotFrom);
            this.panel53.Controls.Add(this.gbGraphGraphType);
            this.panel53.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel53.Location = new System.Drawing.Point(0, 395);
            this.panel53.Name = "panel53";
            this.panel53.Size = new System.Drawing.Size(539, 100);
            this.panel53.TabIndex = 1;
            this.panel53.Click += new System.EventHandler(this.pnl_Click);
            // 
            // btnGraphsGoBackToFirstYear
            // 
            this.btnGraphsGoBackToFirstYear.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGraphsGoBackToFirstYear.Location = new System.Drawing.Point(173, 70);
            this.btnGraphsGoBackToFirstYear.Name = "btnGraphsGoBackToFirstYear";
            this.btnGraphsGoBackToFirstYear.Size = new System.Drawing.Size(28, 20);
            this.btnGraphsGoBackToFirstYear.TabIndex = 32;
            this.btnGraphsGoBackToFirstYear.Text = "<<";
            this.btnGraphsGoBackToFirstYear.UseVisualStyleBackColor = true;
            this.btnGraphsGoBackToFirstYear.Click += new System.EventHandler(this.btnGraphsGoBackToFirstYear_Click);
            // 
            // btnGraphUpdateChart
            // 
            this.btnGraphUpdateChart.Location = new System.Drawing.Point(269, 42);
            this.btnGraphUpdateChart.Name = "btnGraphUpdateChart";
            this.btnGraphUpdateChart.Size = new System.Drawing.Size(117, 30);
            this.btnGraphUpdateChart.TabIndex = 31;
            this.btnGraphUpdateChart.Text = "Update Chart";
            this.btnGraphUpdateChart.UseVisualStyleBackColor = true;
            this.btnGraphUpdateChart.Click += new System.EventHandler(this.btnGraphUpdateChart_Click);
            // 
            // txtGraphPlotFrom
            // 
            this.txtGraphPlotFrom.Location = new System.Drawing.Point(170, 42);
            this.txtGraphPlotFrom.Name = "txtGraphPlotFrom";
            this.txtGraphPlotFrom.Size = new System.Drawing.Size(75, 21);
            this.txtGraphPlotFrom.TabIndex = 30;
            // 
            // lblGraphPlotFrom
            // 
            this.lblGraphPlotFrom.AutoSize = true;
            this.lblGraphPlotFrom.Location = new System.Drawing.Point(170, 21);
            this.lblGraphPlotFrom.Name = "lblGraphPlotFrom";
            this.lblGraphPlotFrom.Size = new System.Drawing.Size(79, 13);
            this.lblGraphPlotFrom.TabIndex = 29;
            this.lblGraphPlotFrom.Text = "Plot from year:";
            this.lblGraphPlotFrom.Click += new System.EventHandler(this.lbl_Click);
            // 
            // gbGraphGraphType
            // 
            this.gbGraphGraphType.Controls.Add(this.rbGraphsBarAndLine);
            this.gbGraphGraphType.Controls.Add(this.rbGraphBarGraph);
            this.gbGraphGraphType.Controls.Add(this.rbGraphLineGraph);
            this.gbGraphGraphType.Location = new System.Drawing.Point(57, 6);
            this.gbGraphGraphType.Name = "gbGraphGraphType";
            this.gbGraphGraphType.Size = new System.Drawing.Size(105, 91);
            this.gbGraphGraphType.TabIndex = 28;
            this.gbGraphGraphType.TabStop = false;
            this.gbGraphGraphType.Text = "Graph type";
            this.gbGraphGraphType.Enter += new System.EventHandler(this.group_Click);
            // 
            // rbGraphsBarAndLine
            // 
            this.rbGraphsBarAndLine.AutoSize = true;
            this.rbGraphsBarAndLine.Location = new System.Drawing.Point(8, 64);
            this.rbGraphsBarAndLine.Name = "rbGraphsBarAndLine";
            this.rbGraphsBarAndLine.Size = new System.Drawing.Size(73, 17);
            this.rbGraphsBarAndLine.TabIndex = 2;
            this.rbGraphsBarAndLine.Text = "Line && Bar";
            this.rbGraphsBarAndLine.UseVisualStyleBackColor = true;
            // 
            // rbGraphBarGraph
            // 
            this.rbGraphBarGraph.AutoSize = true;
            this.rbGraphBarGraph.Location = new System.Drawing.Point(8, 41);
            this.rbGraphBarGraph.Name = "rbGraphBarGraph";
            this.rbGraphBarGraph.Size = new System.Drawing.Size(72, 17);
            this.rbGraphBarGraph.TabIndex = 1;
            this.rbGraphBarGraph.Text = "Bar graph";
            this.rbGraphBarGraph.UseVisualStyleBackColor = true;
            this.rbGraphBarGraph.CheckedChanged += new System.EventHandler(this.rbGraphBarGraph_CheckedChanged);
            // 
            // rbGraphLineGraph
            // 
            this.rbGraphLineGraph.AutoSize = true;
            this.rbGraphLineGraph.Checked = true;
            this.rbGraphLineGraph.Location = new System.Drawing.Point(8, 20);
            this.rbGraphLineGraph.Name = "rbGraphLineGraph";
            this.rbGraphLineGraph.Size = new System.Drawing.Size(75, 17);
            this.rbGraphLineGraph.TabIndex = 0;
            this.rbGraphLineGraph.TabStop = true;
            this.rbGraphLineGraph.Text = "Line graph";
            this.rbGraphLineGraph.UseVisualStyleBackColor = true;
            this.rbGraphLineGraph.CheckedChanged += new System.EventHandler(this.rbGraphLineGraph_CheckedChanged);
            // 
            // panel52
            // 
            this.panel52.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel52.Location = new System.Drawing.Point(0, 0);
            this.panel52.Name = "panel52";
            this.panel52.Size = new System.Drawing.Size(539, 45);
            this.panel52.TabIndex = 0;
            this.panel52.Click += new System.EventHandler(this.pnl_Click);
            // 
            // panel42
            // 
            this.panel42.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel42.Location = new System.Drawing.Point(0, 0);
            this.panel42.Name = "panel42";
            this.panel42.Size = new System.Drawing.Size(46, 495);
            this.panel42.TabIndex = 4;
            // 
            // tbpAvailability
            // 
            this.tbpAvailability.Controls.Add(this.panel18);
            this.tbpAvailability.Controls.Add(this.panel17);
            this.tbpAvailability.Controls.Add(this.panel16);
            this.tbpAvailability.Controls.Add(this.panel14);
            this.tbpAvailability.Location = new System.Drawing.Point(4, 22);
            this.tbpAvailability.Name = "tbpAvailability";
            this.tbpAvailability.Padding = new System.Windows.Forms.Padding(3);
            this.tbpAvailability.Size = new System.Drawing.Size(1105, 524);
            this.tbpAvailability.TabIndex = 13;
            this.tbpAvailability.Text = "Availability";
            this.tbpAvailability.UseVisualStyleBackColor = true;
            // 
            // panel18
            // 
            this.panel18.Controls.Add(this.fgAvailableRemoved);
            this.panel18.Controls.Add(this.panel28);
            this.panel18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel18.Location = new System.Drawing.Point(471, 45);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(631, 476);
            this.panel18.TabIndex = 3;
            // 
            // fgAvailableRemoved
            // 
            this.fgAvailableRemoved.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgAvailableRemoved.AutoClipboard = true;
            this.fgAvailableRemoved.ColumnInfo = "10,1,0,0,0,100,Columns:";
            this.fgAvailableRemoved.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgAvailableRemoved.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgAvailableRemoved.ColumnPickerInfo.ShowToolButton = false;
            this.fgAvailableRemoved.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgAvailableRemoved.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgAvailableRemoved.Location = new System.Drawing.Point(10, 0);
            this.fgAvailableRemoved.Name = "fgAvailableRemoved";
            this.fgAvailableRemoved.Rows.DefaultSize = 20;
            this.fgAvailableRemoved.Size = new System.Drawing.Size(621, 476);
            this.fgAvailableRemoved.StyleInfo = resources.GetString("fgAvailableRemoved.StyleInfo");
            this.fgAvailableRemoved.TabIndex = 31;
            this.fgAvailableRemoved.UseCompatibleTextRendering = false;
            this.fgAvailableRemoved.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel28
            // 
            this.panel28.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel28.Location = new System.Drawing.Point(0, 0);
            this.panel28.Name = "panel28";
            this.panel28.Size = new System.Drawing.Size(10, 476);
            this.panel28.TabIndex = 0;
            // 
            // panel17
            // 
            this.panel17.Controls.Add(this.fgAvailableProportion);
            this.panel17.Controls.Add(this.panel19);
            this.panel17.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel17.Location = new System.Drawing.Point(324, 45);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(147, 476);
            this.panel17.TabIndex = 2;
            // 
            // fgAvailableProportion
            // 
            this.fgAvailableProportion.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgAvailableProportion.AutoClipboard = true;
            this.fgAvailableProportion.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.fgAvailableProportion.ColumnInfo = "10,1,0,0,0,100,Columns:0{Width:62;}\t";
            this.fgAvailableProportion.ColumnPickerInfo.SearchMode = C1.Win.C1FlexGrid.ColumnPickerSearchMode.None;
            this.fgAvailableProportion.ColumnPickerInfo.ShowColumnMenuItem = false;
            this.fgAvailableProportion.ColumnPickerInfo.ShowToolButton = false;
            this.fgAvailableProportion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgAvailableProportion.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgAvailableProportion.Location = new System.Drawing.Point(0, 87);
            this.fgAvailableProportion.Name = "fgAvailableProportion";
            this.fgAvailableProportion.Rows.DefaultSize = 20;
            this.fgAvailableProportion.Size = new System.Drawing.Size(147, 389);
            this.fgAvailableProportion.StyleInfo = resources.GetString("fgAvailableProportion.StyleInfo");
            this.fgAvailableProportion.TabIndex = 30;
            this.fgAvailableProportion.UseCompatibleTextRendering = false;
            this.fgAvailableProportion.Click += new System.EventHandler(this.fg_Click);
            // 
            // panel19
            // 
            this.panel19.Controls.Add(this.textBox3);
            this.panel19.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel19.Location = new System.Drawing.Point(0, 0);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(147, 87);
            this.panel19.TabIndex = 0;
            // 
            // textBox3
            // 
            this.textBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox3.Font = new System.Drawing.Font("Tahoma", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox3.Location = new System.Drawing.Point(0, 0);
            this.textBox3.Multiline = true;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox3.Size = new System.Drawing.Size(147, 84);
            this.textBox3.TabIndex = 18;
            this.textBox3.Text = "Enter what proportion of removals will be available from each age/sex class. Each" +
    " sex should sum to 1.0";
            this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBox3.Click += new System.EventHandler(this.txt_Click);
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.label31);
            this.panel16.Controls.Add(this.panel34);
            this.panel16.Controls.Add(this.btnAvailableExport);
            this.panel16.Controls.Add(this.btnAvailableReset);
            this.panel16.Controls.Add(this.btnAvailableGo);
            this.panel16.Controls.Add(this.groupBox15);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel16.Location = new System.Drawing.Point(3, 45);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(321, 476);
            this.panel16.TabIndex = 1;
            this.panel16.Click += new System.EventHandler(this.pnl_Click);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(26, 3);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(84, 13);
            this.label31.TabIndex = 34;
            this.label31.Text = "Time Interval = ";
            this.label31.Click += new System.EventHandler(this.lbl_Click);
            // 
            // panel34
            // 
            this.panel34.Controls.Add(this.chartAvailable);
            this.panel34.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel34.Location = new System.Drawing.Point(0, 230);
            this.panel34.Name = "panel34";
            this.panel34.Size = new System.Drawing.Size(321, 246);
            this.panel34.TabIndex = 33;
            // 
            // chartAvailable
            // 
            this.chartAvailable.BackColor = System.Drawing.Color.Transparent;
            this.chartAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartAvailable.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartAvailable.Location = new System.Drawing.Point(0, 0);
            this.chartAvailable.Name = "chartAvailable";
            this.chartAvailable.PropBag = resources.GetString("chartAvailable.PropBag");
            this.chartAvailable.Size = new System.Drawing.Size(321, 246);
            this.chartAvailable.TabIndex = 9;
            this.chartAvailable.Click += new System.EventHandler(this.chart_Click);
            // 
            // btnAvailableExport
            // 
            this.btnAvailableExport.AutoSize = true;
            this.btnAvailableExport.Location = new System.Drawing.Point(192, 110);
            this.btnAvailableExport.Name = "btnAvailableExport";
            this.btnAvailableExport.Size = new System.Drawing.Size(62, 30);
            this.btnAvailableExport.TabIndex = 32;
            this.btnAvailableExport.Text = "Export";
            this.btnAvailableExport.UseVisualStyleBackColor = true;
            this.btnAvailableExport.Click += new System.EventHandler(this.btnAvailableExport_Click);
            // 
            // btnAvailableReset
            // 
            this.btnAvailableReset.AutoSize = true;
            this.btnAvailableReset.Location = new System.Drawing.Point(98, 110);
            this.btnAvailableReset.Name = "btnAvailableReset";
            this.btnAvailableReset.Size = new System.Drawing.Size(62, 30);
            this.btnAvailableReset.TabIndex = 31;
            this.btnAvailableReset.Text = "Reset";
            this.btnAvailableReset.UseVisualStyleBackColor = true;
            this.btnAvailableReset.Click += new System.EventHandler(this.btnAvailableReset_Click);
            // 
            // btnAvailableGo
            // 
            this.btnAvailableGo.AutoSize = true;
            this.btnAvailableGo.Location = new System.Drawing.Point(10, 110);
            this.btnAvailableGo.Name = "btnAvailableGo";
            this.btnAvailableGo.Size = new System.Drawing.Size(62, 30);
            this.btnAvailableGo.TabIndex = 30;
            this.btnAvailableGo.Text = "Go";
            this.btnAvailableGo.UseVisualStyleBackColor = true;
            this.btnAvailableGo.Click += new System.EventHandler(this.btnAvailableGo_Click);
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.lblAvailableNBySex);
            this.groupBox15.Controls.Add(this.rbAvailableMaintainLambdaAt);
            this.groupBox15.Controls.Add(this.txtAvailableMaintainLambdaAt);
            this.groupBox15.Controls.Add(this.rbAvailableKeepPopAtSize);
            this.groupBox15.Controls.Add(this.txtAvailableKeepPopAtSize);
            this.groupBox15.Location = new System.Drawing.Point(10, 22);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(305, 82);
            this.groupBox15.TabIndex = 29;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "# that can be removed while:";
            this.groupBox15.Enter += new System.EventHandler(this.group_Click);
            // 
            // lblAvailableNBySex
            // 
            this.lblAvailableNBySex.AutoSize = true;
            this.lblAvailableNBySex.Location = new System.Drawing.Point(242, 27);
            this.lblAvailableNBySex.Name = "lblAvailableNBySex";
            this.lblAvailableNBySex.Size = new System.Drawing.Size(41, 13);
            this.lblAvailableNBySex.TabIndex = 29;
            this.lblAvailableNBySex.Text = "label60";
            this.lblAvailableNBySex.Click += new System.EventHandler(this.lbl_Click);
            // 
            // rbAvailableMaintainLambdaAt
            // 
            this.rbAvailableMaintainLambdaAt.AutoSize = true;
            this.rbAvailableMaintainLambdaAt.Location = new System.Drawing.Point(6, 54);
            this.rbAvailableMaintainLambdaAt.Name = "rbAvailableMaintainLambdaAt";
            this.rbAvailableMaintainLambdaAt.Size = new System.Drawing.Size(136, 17);
            this.rbAvailableMaintainLambdaAt.TabIndex = 26;
            this.rbAvailableMaintainLambdaAt.Text = "Maintaining Lambda at:";
            this.rbAvailableMaintainLambdaAt.UseVisualStyleBackColor = true;
            this.rbAvailableMaintainLambdaAt.Click += new System.EventHandler(this.radio_Click);
            // 
            // txtAvailableMaintainLambdaAt
            // 
            this.txtAvailableMaintainLambdaAt.Location = new System.Drawing.Point(178, 52);
            this.txtAvailableMaintainLambdaAt.Name = "txtAvailableMaintainLambdaAt";
            this.txtAvailableMaintainLambdaAt.Size = new System.Drawing.Size(65, 21);
            this.txtAvailableMaintainLambdaAt.TabIndex = 28;
            this.txtAvailableMaintainLambdaAt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAvailableMaintainLambdaAt.Click += new System.EventHandler(this.txt_Click);
            this.txtAvailableMaintainLambdaAt.TextChanged += new System.EventHandler(this.txtAvailableMaintainLambdaAt_TextChanged);
            // 
            // rbAvailableKeepPopAtSize
            // 
            this.rbAvailableKeepPopAtSize.AutoSize = true;
            this.rbAvailableKeepPopAtSize.Checked = true;
            this.rbAvailableKeepPopAtSize.Location = new System.Drawing.Point(6, 25);
            this.rbAvailableKeepPopAtSize.Name = "rbAvailableKeepPopAtSize";
            this.rbAvailableKeepPopAtSize.Size = new System.Drawing.Size(122, 17);
            this.rbAvailableKeepPopAtSize.TabIndex = 25;
            this.rbAvailableKeepPopAtSize.TabStop = true;
            this.rbAvailableKeepPopAtSize.Text = "Keeping Pop at size:";
            this.rbAvailableKeepPopAtSize.UseVisualStyleBackColor = true;
            this.rbAvailableKeepPopAtSize.Click += new System.EventHandler(this.radio_Click);
            // 
            // txtAvailableKeepPopAtSize
            // 
            this.txtAvailableKeepPopAtSize.Location = new System.Drawing.Point(178, 23);
            this.txtAvailableKeepPopAtSize.Name = "txtAvailableKeepPopAtSize";
            this.txtAvailableKeepPopAtSize.Size = new System.Drawing.Size(53, 21);
            this.txtAvailableKeepPopAtSize.TabIndex = 27;
            this.txtAvailableKeepPopAtSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAvailableKeepPopAtSize.Click += new System.EventHandler(this.txt_Click);
            this.txtAvailableKeepPopAtSize.Leave += new System.EventHandler(this.txtAvailableKeepPopAtSize_Leave);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.labelNumbAgesAnimToRemo);
            this.panel14.Controls.Add(this.labelHowManyAnimalsToRemove);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Location = new System.Drawing.Point(3, 3);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(1099, 42);
            this.panel14.TabIndex = 0;
            // 
            // labelNumbAgesAnimToRemo
            // 
            this.labelNumbAgesAnimToRemo.AutoSize = true;
            this.labelNumbAgesAnimToRemo.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNumbAgesAnimToRemo.Location = new System.Drawing.Point(476, 15);
            this.labelNumbAgesAnimToRemo.Name = "labelNumbAgesAnimToRemo";
        }
    }
}
