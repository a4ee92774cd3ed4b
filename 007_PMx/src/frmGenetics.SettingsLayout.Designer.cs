using System;
using System.Windows.Forms;


namespace PMx
{
    public partial class frmGenetics : System.Windows.Forms.Form
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGenetics));
            //
            // label23
            //
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 116);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(68, 17);
            this.label23.TabIndex = 8;
            this.label23.Text = "Interval =";
            //
            // txtGraphCumInterval
            //
            this.txtGraphCumInterval.Location = new System.Drawing.Point(86, 113);
            this.txtGraphCumInterval.Name = "txtGraphCumInterval";
            this.txtGraphCumInterval.Size = new System.Drawing.Size(57, 24);
            this.txtGraphCumInterval.TabIndex = 7;
            this.txtGraphCumInterval.Text = "0.20";
            this.txtGraphCumInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtGraphCumInterval.Validating += new System.ComponentModel.CancelEventHandler(this.txtGraphCumInterval_Validating);
            this.txtGraphCumInterval.Validated += new EventHandler(this.txtGraphCumInterval_Validated);
            //
            // label22
            //
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(17, 66);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(68, 17);
            this.label22.TabIndex = 6;
            this.label22.Text = "Interval =";
            //
            // txtGraphHistInterval
            //
            this.txtGraphHistInterval.Location = new System.Drawing.Point(86, 63);
            this.txtGraphHistInterval.Name = "txtGraphHistInterval";
            this.txtGraphHistInterval.Size = new System.Drawing.Size(57, 24);
            this.txtGraphHistInterval.TabIndex = 5;
            this.txtGraphHistInterval.Text = "0.20";
            this.txtGraphHistInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtGraphHistInterval.Validating += new System.ComponentModel.CancelEventHandler(this.txtGraphHistInterval_Validating);
            this.txtGraphHistInterval.Validated += new EventHandler(this.txtGraphHistInterval_Validated);
            //
            // cboGraphAgainstVarList
            //
            this.cboGraphAgainstVarList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGraphAgainstVarList.FormattingEnabled = true;
            this.cboGraphAgainstVarList.Location = new System.Drawing.Point(6, 165);
            this.cboGraphAgainstVarList.Name = "cboGraphAgainstVarList";
            this.cboGraphAgainstVarList.Size = new System.Drawing.Size(167, 25);
            this.cboGraphAgainstVarList.TabIndex = 4;
            this.cboGraphAgainstVarList.SelectedIndexChanged += new EventHandler(this.cboGraphAgainstVarList_SelectedIndexChanged);
            //
            // radioGraphOtherVar
            //
            this.radioGraphOtherVar.AutoSize = true;
            this.radioGraphOtherVar.Location = new System.Drawing.Point(6, 142);
            this.radioGraphOtherVar.Name = "radioGraphOtherVar";
            this.radioGraphOtherVar.Size = new System.Drawing.Size(133, 21);
            this.radioGraphOtherVar.TabIndex = 3;
            this.radioGraphOtherVar.Text = "Another Variable:";
            this.radioGraphOtherVar.UseVisualStyleBackColor = true;
            this.radioGraphOtherVar.CheckedChanged += new EventHandler(this.radioCustomGraph_CheckedChanged);
            //
            // radioGraphCumFreq
            //
            this.radioGraphCumFreq.AutoSize = true;
            this.radioGraphCumFreq.Location = new System.Drawing.Point(6, 90);
            this.radioGraphCumFreq.Name = "radioGraphCumFreq";
            this.radioGraphCumFreq.Size = new System.Drawing.Size(166, 21);
            this.radioGraphCumFreq.TabIndex = 2;
            this.radioGraphCumFreq.Text = "Cumulative Frequency";
            this.radioGraphCumFreq.UseVisualStyleBackColor = true;
            this.radioGraphCumFreq.CheckedChanged += new EventHandler(this.radioGraphCumFreq_CheckedChanged);
            //
            // radioGraphFreqHist
            //
            this.radioGraphFreqHist.AutoSize = true;
            this.radioGraphFreqHist.Location = new System.Drawing.Point(6, 43);
            this.radioGraphFreqHist.Name = "radioGraphFreqHist";
            this.radioGraphFreqHist.Size = new System.Drawing.Size(160, 21);
            this.radioGraphFreqHist.TabIndex = 1;
            this.radioGraphFreqHist.Text = "Frequency Histogram";
            this.radioGraphFreqHist.UseVisualStyleBackColor = true;
            this.radioGraphFreqHist.CheckedChanged += new EventHandler(this.radioGraphFreqHist_CheckedChanged);
            //
            // radioGraphDefault
            //
            this.radioGraphDefault.AutoSize = true;
            this.radioGraphDefault.Checked = true;
            this.radioGraphDefault.Location = new System.Drawing.Point(6, 20);
            this.radioGraphDefault.Name = "radioGraphDefault";
            this.radioGraphDefault.Size = new System.Drawing.Size(104, 21);
            this.radioGraphDefault.TabIndex = 0;
            this.radioGraphDefault.TabStop = true;
            this.radioGraphDefault.Text = "Individual ID";
            this.radioGraphDefault.UseVisualStyleBackColor = true;
            this.radioGraphDefault.CheckedChanged += new EventHandler(this.radioGraphDefault_CheckedChanged);
            //
            // label20
            //
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 9);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(120, 17);
            this.label20.TabIndex = 1;
            this.label20.Text = "Choose a variable:";
            this.label20.Click += new EventHandler(this.lbl_Click);
            //
            // lstGraphVarList
            //
            this.lstGraphVarList.FormattingEnabled = true;
            this.lstGraphVarList.ItemHeight = 17;
            this.lstGraphVarList.Location = new System.Drawing.Point(4, 30);
            this.lstGraphVarList.MinimumSize = new System.Drawing.Size(0, 179);
            this.lstGraphVarList.Name = "lstGraphVarList";
            this.lstGraphVarList.Size = new System.Drawing.Size(173, 174);
            this.lstGraphVarList.TabIndex = 0;
            this.lstGraphVarList.Click += new EventHandler(this.listbox_Click);
            this.lstGraphVarList.SelectedIndexChanged += new EventHandler(this.lstGraphVarList_SelectedIndexChanged);
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1127, 10);
            this.panel4.TabIndex = 0;
            //
            // tbpSettings
            //
            this.tbpSettings.Controls.Add(this.groupBox7);
            this.tbpSettings.Controls.Add(this.btnCancel);
            this.tbpSettings.Controls.Add(this.btnOK);
            this.tbpSettings.Controls.Add(this.groupBox5);
            this.tbpSettings.Controls.Add(this.groupBox4);
            this.tbpSettings.Controls.Add(this.groupBox3);
            this.tbpSettings.Location = new System.Drawing.Point(4, 25);
            this.tbpSettings.Name = "tbpSettings";
            this.tbpSettings.Size = new System.Drawing.Size(1127, 462);
            this.tbpSettings.TabIndex = 9;
            this.tbpSettings.Text = "Settings";
            this.tbpSettings.UseVisualStyleBackColor = true;
            //
            // groupBox7
            //
            this.groupBox7.Controls.Add(this.pnlOptionalMoves);
            this.groupBox7.Controls.Add(this.radioAddUDFs);
            this.groupBox7.Controls.Add(this.radioReplaceUDFs);
            this.groupBox7.Controls.Add(this.label42);
            this.groupBox7.Controls.Add(this.button4);
            this.groupBox7.Controls.Add(this.txtGenesUDFFile);
            this.groupBox7.Controls.Add(this.btnFixedKinships);
            this.groupBox7.Controls.Add(this.btnAddFileCancel);
            this.groupBox7.Controls.Add(this.btnAddFiles);
            this.groupBox7.Controls.Add(this.label39);
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.txtAssocFile);
            this.groupBox7.Controls.Add(this.btnRegionFile);
            this.groupBox7.Controls.Add(this.txtRegionFile);
            this.groupBox7.Controls.Add(this.btnAssocFile);
            this.groupBox7.Location = new System.Drawing.Point(740, 15);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(380, 350);
            this.groupBox7.TabIndex = 25;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Additional Data Files";
            this.groupBox7.Enter += new System.EventHandler(this.group_Click);
            //
            // pnlOptionalMoves
            //
            this.pnlOptionalMoves.Controls.Add(this.label41);
            this.pnlOptionalMoves.Controls.Add(this.radioAddMovesToGenes);
            this.pnlOptionalMoves.Controls.Add(this.radioReplaceMovesGenes);
            this.pnlOptionalMoves.Controls.Add(this.label40);
            this.pnlOptionalMoves.Controls.Add(this.button3);
            this.pnlOptionalMoves.Controls.Add(this.txtGeneCSVFile);
            this.pnlOptionalMoves.Controls.Add(this.label37);
            this.pnlOptionalMoves.Controls.Add(this.button2);
            this.pnlOptionalMoves.Controls.Add(this.txtGeneMovesFile);
            this.pnlOptionalMoves.Location = new System.Drawing.Point(10, 130);
            this.pnlOptionalMoves.Name = "pnlOptionalMoves";
            this.pnlOptionalMoves.Size = new System.Drawing.Size(362, 156);
            this.pnlOptionalMoves.TabIndex = 92;
            this.pnlOptionalMoves.Click += new System.EventHandler(this.pnl_Click);
            //
            // label41
            //
            this.label41.Location = new System.Drawing.Point(0, 6);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(368, 24);
            this.label41.TabIndex = 84;
            this.label41.Text = "Optional specification of moves in and out of Genetic view";
            //
            // radioAddMovesToGenes
            //
            this.radioAddMovesToGenes.AutoSize = true;
            this.radioAddMovesToGenes.Location = new System.Drawing.Point(32, 122);
            this.radioAddMovesToGenes.Name = "radioAddMovesToGenes";
            this.radioAddMovesToGenes.Size = new System.Drawing.Size(197, 21);
            this.radioAddMovesToGenes.TabIndex = 86;
            this.radioAddMovesToGenes.Text = "Add Moves to Primary Data";
            this.radioAddMovesToGenes.UseVisualStyleBackColor = true;
            this.radioAddMovesToGenes.CheckedChanged += new EventHandler(this.radioAddMovesToGenes_CheckedChanged);
            this.radioAddMovesToGenes.Click += new EventHandler(this.radio_Click);
            //
            // radioReplaceMovesGenes
            //
            this.radioReplaceMovesGenes.AutoSize = true;
            this.radioReplaceMovesGenes.Checked = true;
            this.radioReplaceMovesGenes.Location = new System.Drawing.Point(30, 94);
            this.radioReplaceMovesGenes.Name = "radioReplaceMovesGenes";
            this.radioReplaceMovesGenes.Size = new System.Drawing.Size(217, 21);
            this.radioReplaceMovesGenes.TabIndex = 85;
            this.radioReplaceMovesGenes.TabStop = true;
            this.radioReplaceMovesGenes.Text = "Replace Moves in Primary Data";
            this.radioReplaceMovesGenes.UseVisualStyleBackColor = true;
            this.radioReplaceMovesGenes.Click += new EventHandler(this.radio_Click);
            //
            // label40
            //
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(10, 64);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(52, 17);
            this.label40.TabIndex = 83;
            this.label40.Text = "CSV file";
            this.label40.Click += new EventHandler(this.lbl_Click);
            //
            // button3
            //
            this.button3.Location = new System.Drawing.Point(278, 66);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(28, 21);
            this.button3.TabIndex = 82;
            this.button3.Text = "...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            //
            // txtGeneCSVFile
            //
            this.txtGeneCSVFile.Location = new System.Drawing.Point(112, 60);
            this.txtGeneCSVFile.Name = "txtGeneCSVFile";
            this.txtGeneCSVFile.Size = new System.Drawing.Size(159, 24);
            this.txtGeneCSVFile.TabIndex = 81;
            this.txtGeneCSVFile.Click += new EventHandler(this.txt_Click);
            this.txtGeneCSVFile.TextChanged += new EventHandler(this.txtGeneCSVFile_TextChanged);
            //
            // label37
            //
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(9, 38);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(66, 17);
            this.label37.TabIndex = 80;
            this.label37.Text = "Moves file";
            this.label37.Click += new EventHandler(this.lbl_Click);
            //
            // button2
            //
            this.button2.Location = new System.Drawing.Point(277, 38);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(28, 21);
            this.button2.TabIndex = 79;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            //
            // txtGeneMovesFile
            //
            this.txtGeneMovesFile.Location = new System.Drawing.Point(112, 32);
            this.txtGeneMovesFile.Name = "txtGeneMovesFile";
            this.txtGeneMovesFile.Size = new System.Drawing.Size(158, 24);
            this.txtGeneMovesFile.TabIndex = 78;
            this.txtGeneMovesFile.Click += new EventHandler(this.txt_Click);
            this.txtGeneMovesFile.TextChanged += new EventHandler(this.txtGeneMovesFile_TextChanged);
            //
            // radioAddUDFs
            //
            this.radioAddUDFs.AutoSize = true;
            this.radioAddUDFs.Location = new System.Drawing.Point(164, 104);
            this.radioAddUDFs.Name = "radioAddUDFs";
            this.radioAddUDFs.Size = new System.Drawing.Size(89, 21);
            this.radioAddUDFs.TabIndex = 91;
            this.radioAddUDFs.Text = "Add UDFs";
            this.radioAddUDFs.UseVisualStyleBackColor = true;
            this.radioAddUDFs.Click += new EventHandler(this.radio_Click);
            //
            // radioReplaceUDFs
            //
            this.radioReplaceUDFs.AutoSize = true;
            this.radioReplaceUDFs.Checked = true;
            this.radioReplaceUDFs.Location = new System.Drawing.Point(40, 104);
            this.radioReplaceUDFs.Name = "radioReplaceUDFs";
            this.radioReplaceUDFs.Size = new System.Drawing.Size(112, 21);
            this.radioReplaceUDFs.TabIndex = 90;
            this.radioReplaceUDFs.TabStop = true;
            this.radioReplaceUDFs.Text = "Replace UDFs";
            this.radioReplaceUDFs.UseVisualStyleBackColor = true;
            this.radioReplaceUDFs.Click += new EventHandler(this.radio_Click);
            //
            // label42
            //
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(17, 74);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(53, 17);
            this.label42.TabIndex = 89;
            this.label42.Text = "UDF file";
            this.label42.Click += new EventHandler(this.lbl_Click);
            //
            // button4
            //
            this.button4.Location = new System.Drawing.Point(285, 75);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(28, 21);
            this.button4.TabIndex = 88;
            this.button4.Text = "...";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click_1);
            //
            // txtGenesUDFFile
            //
            this.txtGenesUDFFile.Location = new System.Drawing.Point(150, 72);
            this.txtGenesUDFFile.Name = "txtGenesUDFFile";
            this.txtGenesUDFFile.Size = new System.Drawing.Size(130, 24);
            this.txtGenesUDFFile.TabIndex = 87;
            this.txtGenesUDFFile.Click += new EventHandler(this.txt_Click);
            this.txtGenesUDFFile.TextChanged += new EventHandler(this.txtGenesUDFFile_TextChanged);

            //
            // btnFixedKinships
            //
            this.btnFixedKinships.Location = new System.Drawing.Point(24, 316);
            this.btnFixedKinships.Name = "btnFixedKinships";
            this.btnFixedKinships.Size = new System.Drawing.Size(170, 27);
            this.btnFixedKinships.TabIndex = 77;
            this.btnFixedKinships.Text = "Read Empirical Kinships";
            this.btnFixedKinships.UseVisualStyleBackColor = true;
            this.btnFixedKinships.Click += new EventHandler(this.btnFixedKinships_Click);
            //
            // btnAddFileCancel
            //
            this.btnAddFileCancel.DialogResult = DialogResult.Cancel;
            this.btnAddFileCancel.Location = new System.Drawing.Point(270, 316);
            this.btnAddFileCancel.Name = "btnAddFileCancel";
            this.btnAddFileCancel.Size = new System.Drawing.Size(97, 27);
            this.btnAddFileCancel.TabIndex = 75;
            this.btnAddFileCancel.Text = "Cancel";
            this.btnAddFileCancel.UseVisualStyleBackColor = true;
            this.btnAddFileCancel.Click += new EventHandler(this.btnAddFileCancel_Click);
            //
            // btnAddFiles
            //
            this.btnAddFiles.Location = new System.Drawing.Point(270, 288);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(97, 27);
            this.btnAddFiles.TabIndex = 74;
            this.btnAddFiles.Text = "Read Files";
            this.btnAddFiles.UseVisualStyleBackColor = true;
            this.btnAddFiles.Click += new EventHandler(this.btnAddFiles_Click);
            //
            // label39
            //
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(17, 50);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(56, 17);
            this.label39.TabIndex = 73;
            this.label39.Text = "Regions";
            this.label39.Click += new EventHandler(this.lbl_Click);
            //
            // label38
            //
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(17, 26);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(81, 17);
            this.label38.TabIndex = 72;
            this.label38.Text = "Associations";
            this.label38.Click += new EventHandler(this.lbl_Click);
            //
            // txtAssocFile
            //
            this.txtAssocFile.Location = new System.Drawing.Point(149, 18);
            this.txtAssocFile.Name = "txtAssocFile";
            this.txtAssocFile.Size = new System.Drawing.Size(130, 24);
            this.txtAssocFile.TabIndex = 71;
            this.txtAssocFile.Click += new EventHandler(this.txt_Click);
            this.txtAssocFile.TextChanged += new EventHandler(this.txtAssocFile_TextChanged);
            //
            // btnRegionFile
            //
            this.btnRegionFile.Location = new System.Drawing.Point(285, 48);
            this.btnRegionFile.Name = "btnRegionFile";
            this.btnRegionFile.Size = new System.Drawing.Size(28, 21);
            this.btnRegionFile.TabIndex = 70;
            this.btnRegionFile.Text = "...";
            this.btnRegionFile.UseVisualStyleBackColor = true;
            this.btnRegionFile.Click += new EventHandler(this.btnRegionFile_Click);
            //
            // txtRegionFile
            //
            this.txtRegionFile.Location = new System.Drawing.Point(149, 45);
            this.txtRegionFile.Name = "txtRegionFile";
            this.txtRegionFile.Size = new System.Drawing.Size(130, 24);
            this.txtRegionFile.TabIndex = 66;
            this.txtRegionFile.Click += new EventHandler(this.txt_Click);
            this.txtRegionFile.TextChanged += new EventHandler(this.txtRegionFile_TextChanged);
            //
            // btnAssocFile
            //
            this.btnAssocFile.Location = new System.Drawing.Point(285, 20);
            this.btnAssocFile.Name = "btnAssocFile";
            this.btnAssocFile.Size = new System.Drawing.Size(28, 21);
            this.btnAssocFile.TabIndex = 68;
            this.btnAssocFile.Text = "...";
            this.btnAssocFile.UseVisualStyleBackColor = true;
            this.btnAssocFile.Click += new EventHandler(this.btnAssocFile_Click);

            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(1219, 307);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(63, 39);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnOK
            //
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(962, 412);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(152, 30);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = "Implement changes";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // groupBox5
            //
            this.groupBox5.Controls.Add(this.cbPotentialFndrs);
            this.groupBox5.Controls.Add(this.lnklblMSIDetails);
            this.groupBox5.Controls.Add(this.btnMSIGoEditBin);
            this.groupBox5.Controls.Add(this.btnMSIDefaults);
            this.groupBox5.Controls.Add(this.btnMSIEditWeights);
            this.groupBox5.Controls.Add(this.btnMSIEditHowUnksAffectMSI);
            this.groupBox5.Controls.Add(this.label30);
            this.groupBox5.Controls.Add(this.cboMSIEditBins);
            this.groupBox5.Controls.Add(this.label29);
            this.groupBox5.Controls.Add(this.cboMSIMethod);
            this.groupBox5.Controls.Add(this.label28);
            this.groupBox5.Controls.Add(this.cboMSIHandelingUnknownSex);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.cboMSIMKDiffMethod);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Controls.Add(this.cboMSIGeneticVauleType);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.cboMSIFBreakPointMethod);
            this.groupBox5.Location = new System.Drawing.Point(375, 15);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(359, 369);
            this.groupBox5.TabIndex = 21;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "MateRx Settings";
            this.groupBox5.Enter += new System.EventHandler(this.group_Click);
            //
            // cbPotentialFndrs
            //
            this.cbPotentialFndrs.AutoSize = true;
            this.cbPotentialFndrs.Location = new System.Drawing.Point(23, 236);
            this.cbPotentialFndrs.Name = "cbPotentialFndrs";
            this.cbPotentialFndrs.Size = new System.Drawing.Size(263, 21);
            this.cbPotentialFndrs.TabIndex = 18;
            this.cbPotentialFndrs.Text = "Max(MSI) = 3.5 for Potential Founders";
            this.cbPotentialFndrs.UseVisualStyleBackColor = true;
            this.cbPotentialFndrs.CheckedChanged += new EventHandler(this.cbPotentialFndrs_CheckedChanged);
            //
            // lnklblMSIDetails
            //
            this.lnklblMSIDetails.AutoSize = true;
            this.lnklblMSIDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnklblMSIDetails.Location = new System.Drawing.Point(256, 318);
            this.lnklblMSIDetails.Name = "lnklblMSIDetails";
            this.lnklblMSIDetails.Size = new System.Drawing.Size(59, 17);
            this.lnklblMSIDetails.TabIndex = 17;
            this.lnklblMSIDetails.TabStop = true;
            this.lnklblMSIDetails.Text = "Details...";
            this.lnklblMSIDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblMSIDetails_LinkClicked);
            //
            // btnMSIGoEditBin
            //
            this.btnMSIGoEditBin.Location = new System.Drawing.Point(285, 202);
            this.btnMSIGoEditBin.Name = "btnMSIGoEditBin";
            this.btnMSIGoEditBin.Size = new System.Drawing.Size(48, 23);
            this.btnMSIGoEditBin.TabIndex = 15;
            this.btnMSIGoEditBin.Text = "Go";
            this.btnMSIGoEditBin.UseVisualStyleBackColor = true;
            this.btnMSIGoEditBin.Click += new EventHandler(this.btnMSIGoEditBin_Click);
            //
            // btnMSIDefaults
            //
            this.btnMSIDefaults.AutoSize = true;
            this.btnMSIDefaults.Location = new System.Drawing.Point(23, 329);
            this.btnMSIDefaults.Name = "btnMSIDefaults";
            this.btnMSIDefaults.Size = new System.Drawing.Size(99, 27);
            this.btnMSIDefaults.TabIndex = 14;
            this.btnMSIDefaults.Text = "Use Defaults";
            this.btnMSIDefaults.UseVisualStyleBackColor = true;
            this.btnMSIDefaults.Click += new EventHandler(this.btnMSIDefaults_Click);
            //
            // btnMSIEditWeights
            //
            this.btnMSIEditWeights.AutoSize = true;
            this.btnMSIEditWeights.Enabled = false;
            this.btnMSIEditWeights.Location = new System.Drawing.Point(23, 300);
            this.btnMSIEditWeights.Name = "btnMSIEditWeights";
            this.btnMSIEditWeights.Size = new System.Drawing.Size(97, 27);
            this.btnMSIEditWeights.TabIndex = 13;
            this.btnMSIEditWeights.Text = "Edit Weights";
            this.btnMSIEditWeights.UseVisualStyleBackColor = true;
            this.btnMSIEditWeights.Click += new EventHandler(this.btnMSIEditWeights_Click);
            //
            // btnMSIEditHowUnksAffectMSI
            //
            this.btnMSIEditHowUnksAffectMSI.AutoSize = true;
            this.btnMSIEditHowUnksAffectMSI.Location = new System.Drawing.Point(23, 271);
            this.btnMSIEditHowUnksAffectMSI.Name = "btnMSIEditHowUnksAffectMSI";
            this.btnMSIEditHowUnksAffectMSI.Size = new System.Drawing.Size(264, 27);
            this.btnMSIEditHowUnksAffectMSI.TabIndex = 12;
            this.btnMSIEditHowUnksAffectMSI.Text = "Edit how unknown pedigree affects MSI";
            this.btnMSIEditHowUnksAffectMSI.UseVisualStyleBackColor = true;
            this.btnMSIEditHowUnksAffectMSI.Click += new EventHandler(this.btnMSIEditHowUnksAffectMSI_Click);
            //
            // label30
            //
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(18, 206);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(58, 17);
            this.label30.TabIndex = 11;
            this.label30.Text = "Edit Bin:";
            this.label30.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIEditBins
            //
            this.cboMSIEditBins.FormattingEnabled = true;
            this.cboMSIEditBins.Location = new System.Drawing.Point(169, 203);
            this.cboMSIEditBins.Name = "cboMSIEditBins";
            this.cboMSIEditBins.Size = new System.Drawing.Size(110, 25);
            this.cboMSIEditBins.TabIndex = 10;
            this.cboMSIEditBins.Click += new EventHandler(this.cbo_Click);
            //
            // label29
            //
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(18, 170);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(85, 17);
            this.label29.TabIndex = 9;
            this.label29.Text = "MSI Method:";
            this.label29.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIMethod
            //
            this.cboMSIMethod.FormattingEnabled = true;
            this.cboMSIMethod.Location = new System.Drawing.Point(195, 167);
            this.cboMSIMethod.Name = "cboMSIMethod";
            this.cboMSIMethod.Size = new System.Drawing.Size(140, 25);
            this.cboMSIMethod.TabIndex = 8;
            this.cboMSIMethod.SelectedIndexChanged += new System.EventHandler(this.cboMSIMethod_SelectedIndexChanged);
            this.cboMSIMethod.Click += new EventHandler(this.cbo_Click);
            //
            // label28
            //
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(18, 134);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(135, 17);
            this.label28.TabIndex = 7;
            this.label28.Text = "For Unknown Sexes:";
            this.label28.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIHandelingUnknownSex
            //
            this.cboMSIHandelingUnknownSex.FormattingEnabled = true;
            this.cboMSIHandelingUnknownSex.Location = new System.Drawing.Point(195, 131);
            this.cboMSIHandelingUnknownSex.Name = "cboMSIHandelingUnknownSex";
            this.cboMSIHandelingUnknownSex.Size = new System.Drawing.Size(140, 25);
            this.cboMSIHandelingUnknownSex.TabIndex = 6;
            this.cboMSIHandelingUnknownSex.SelectedIndexChanged += new System.EventHandler(this.cboMSIHandelingUnknownSex_SelectedIndexChanged);
            this.cboMSIHandelingUnknownSex.Click += new EventHandler(this.cbo_Click);
            //
            // label27
            //
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(18, 98);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(105, 17);
            this.label27.TabIndex = 5;
            this.label27.Text = "MK Diff Method:";
            this.label27.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIMKDiffMethod
            //
            this.cboMSIMKDiffMethod.FormattingEnabled = true;
            this.cboMSIMKDiffMethod.Location = new System.Drawing.Point(195, 95);
            this.cboMSIMKDiffMethod.Name = "cboMSIMKDiffMethod";
            this.cboMSIMKDiffMethod.Size = new System.Drawing.Size(140, 25);
            this.cboMSIMKDiffMethod.TabIndex = 4;
            this.cboMSIMKDiffMethod.SelectedIndexChanged += new System.EventHandler(this.cboMSIMKDiffMethod_SelectedIndexChanged);
            this.cboMSIMKDiffMethod.Click += new EventHandler(this.cbo_Click);
            //
            // label26
            //
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(18, 62);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(129, 17);
            this.label26.TabIndex = 3;
            this.label26.Text = "Genetic Value Type:";
            this.label26.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIGeneticVauleType
            //
            this.cboMSIGeneticVauleType.FormattingEnabled = true;
            this.cboMSIGeneticVauleType.Location = new System.Drawing.Point(195, 59);
            this.cboMSIGeneticVauleType.Name = "cboMSIGeneticVauleType";
            this.cboMSIGeneticVauleType.Size = new System.Drawing.Size(140, 25);
            this.cboMSIGeneticVauleType.TabIndex = 2;
            this.cboMSIGeneticVauleType.SelectedIndexChanged += new System.EventHandler(this.cboMSIGeneticVauleType_SelectedIndexChanged);
            this.cboMSIGeneticVauleType.Click += new EventHandler(this.cbo_Click);
            //
            // label25
            //
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(18, 26);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(93, 17);
            this.label25.TabIndex = 1;
            this.label25.Text = "F Break Point:";
            this.label25.Click += new EventHandler(this.lbl_Click);
            //
            // cboMSIFBreakPointMethod
            //
            this.cboMSIFBreakPointMethod.FormattingEnabled = true;
            this.cboMSIFBreakPointMethod.Location = new System.Drawing.Point(195, 23);
            this.cboMSIFBreakPointMethod.Name = "cboMSIFBreakPointMethod";
            this.cboMSIFBreakPointMethod.Size = new System.Drawing.Size(140, 25);
            this.cboMSIFBreakPointMethod.TabIndex = 0;
            this.cboMSIFBreakPointMethod.SelectedIndexChanged += new System.EventHandler(this.cboMSIFBreakPointMethod_SelectedIndexChanged);
            this.cboMSIFBreakPointMethod.Click += new EventHandler(this.cbo_Click);
            //
            // groupBox4
            //
            this.groupBox4.Controls.Add(this.cboInheritance);
            this.groupBox4.Controls.Add(this.label43);
            this.groupBox4.Controls.Add(this.chkApplyDateToDemogAge);
            this.groupBox4.Controls.Add(this.dtpSettingsStartDate);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.dtpSettingsAnalysisDate);
            this.groupBox4.Controls.Add(this.txtSettingsGenedropIter);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.label45);
            this.groupBox4.Location = new System.Drawing.Point(12, 262);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(356, 168);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Other Settings";
            this.groupBox4.Enter += new System.EventHandler(this.group_Click);
            //
            // cboInheritance
            //
            this.cboInheritance.FormattingEnabled = true;
            this.cboInheritance.Location = new System.Drawing.Point(166, 131);
            this.cboInheritance.Name = "cboInheritance";
            this.cboInheritance.Size = new System.Drawing.Size(163, 25);
            this.cboInheritance.TabIndex = 33;
            this.cboInheritance.SelectedIndexChanged += new System.EventHandler(this.cboInheritance_SelectedIndexChanged);
            this.cboInheritance.Click += new EventHandler(this.cbo_Click);
            //
            // label43
            //
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.Location = new System.Drawing.Point(10, 134);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(113, 17);
            this.label43.TabIndex = 32;
            this.label43.Text = "Inheritance Mode";
            this.label43.Click += new EventHandler(this.lbl_Click);
            //
            // chkApplyDateToDemogAge
            //
            this.chkApplyDateToDemogAge.AutoSize = true;
            this.chkApplyDateToDemogAge.Checked = true;
            this.chkApplyDateToDemogAge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkApplyDateToDemogAge.Location = new System.Drawing.Point(18, 46);
            this.chkApplyDateToDemogAge.Name = "chkApplyDateToDemogAge";
            this.chkApplyDateToDemogAge.Size = new System.Drawing.Size(287, 21);
            this.chkApplyDateToDemogAge.TabIndex = 30;
            this.chkApplyDateToDemogAge.Text = "Apply date to Demographic Age Structure";
            this.chkApplyDateToDemogAge.UseVisualStyleBackColor = true;
            this.chkApplyDateToDemogAge.CheckedChanged += new EventHandler(this.chkApplyDateToDemogAge_CheckedChanged);
            this.chkApplyDateToDemogAge.Click += new EventHandler(this.chk_Click);
            //
            // dtpSettingsStartDate
            //
            this.dtpSettingsStartDate.CustomFormat = "";
            this.dtpSettingsStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSettingsStartDate.Location = new System.Drawing.Point(224, 72);
            this.dtpSettingsStartDate.Name = "dtpSettingsStartDate";
            this.dtpSettingsStartDate.Size = new System.Drawing.Size(105, 24);
            this.dtpSettingsStartDate.TabIndex = 29;
            this.dtpSettingsStartDate.Value = new System.DateTime(1950, 1, 1, 21, 25, 0, 0);
            this.dtpSettingsStartDate.ValueChanged += new System.EventHandler(this.dtpSettingsStartDate_ValueChanged);
            this.dtpSettingsStartDate.Enter += new System.EventHandler(this.date_Click);
            //
            // label24
            //
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(10, 76);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(176, 17);
            this.label24.TabIndex = 28;
            this.label24.Text = "Start  Date (mm/dd/yyyy):";
            this.label24.Click += new EventHandler(this.lbl_Click);
            //
            // dtpSettingsAnalysisDate
            //
            this.dtpSettingsAnalysisDate.CustomFormat = "";
            this.dtpSettingsAnalysisDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSettingsAnalysisDate.Location = new System.Drawing.Point(224, 21);
            this.dtpSettingsAnalysisDate.Name = "dtpSettingsAnalysisDate";
            this.dtpSettingsAnalysisDate.Size = new System.Drawing.Size(105, 24);
            this.dtpSettingsAnalysisDate.TabIndex = 27;
            this.dtpSettingsAnalysisDate.ValueChanged += new System.EventHandler(this.dtpSettingsAnalysisDate_ValueChanged);
            this.dtpSettingsAnalysisDate.Enter += new System.EventHandler(this.date_Click);
            //
            // txtSettingsGenedropIter
            //
            this.txtSettingsGenedropIter.Location = new System.Drawing.Point(256, 101);
            this.txtSettingsGenedropIter.Name = "txtSettingsGenedropIter";
            this.txtSettingsGenedropIter.Size = new System.Drawing.Size(73, 24);
            this.txtSettingsGenedropIter.TabIndex = 26;
            this.txtSettingsGenedropIter.Text = "10000";
            this.txtSettingsGenedropIter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSettingsGenedropIter.Click += new EventHandler(this.txt_Click);
            this.txtSettingsGenedropIter.TextChanged += new EventHandler(this.txtSettingsGenedropIter_TextChanged);
            this.txtSettingsGenedropIter.Validating += new System.ComponentModel.CancelEventHandler(this.txtSettingsGenedropIter_Validating);
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(134, 17);
            this.label5.TabIndex = 1;
            this.label5.Text = "Genedrop Iterations:";
            this.label5.Click += new EventHandler(this.lbl_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(189, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Analysis Date (mm/dd/yyyy):";
            this.label2.Click += new EventHandler(this.lbl_Click);
            //
            // label45
            //
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(25, 48);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(189, 17);
            this.label45.TabIndex = 34;
            this.label45.Text = "Analysis Date (mm/dd/yyyy):";
            //
            // groupBox3
            //
            this.groupBox3.Controls.Add(this.txtSettingsFixedKinshipWt);
            this.groupBox3.Controls.Add(this.lblFixedKinshipWt);
            this.groupBox3.Controls.Add(this.txtSettingsKinshipWt);
            this.groupBox3.Controls.Add(this.lblKinshipWt);
            this.groupBox3.Controls.Add(this.chkSettingsWtGroups);
            this.groupBox3.Controls.Add(this.chkSettingsIncludeFounders);
            this.groupBox3.Controls.Add(this.lblGA);
            this.groupBox3.Controls.Add(this.cboSettingsGA);
            this.groupBox3.Location = new System.Drawing.Point(12, 15);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(356, 241);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Genetic Assumptions";
            this.groupBox3.Enter += new System.EventHandler(this.group_Click);
            //
            // txtSettingsFixedKinshipWt
            //
            this.txtSettingsFixedKinshipWt.Location = new System.Drawing.Point(256, 197);
            this.txtSettingsFixedKinshipWt.Name = "txtSettingsFixedKinshipWt";
            this.txtSettingsFixedKinshipWt.Size = new System.Drawing.Size(54, 24);
            this.txtSettingsFixedKinshipWt.TabIndex = 26;
            this.txtSettingsFixedKinshipWt.Text = "0.50";
            this.txtSettingsFixedKinshipWt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSettingsFixedKinshipWt.Click += new EventHandler(this.txt_Click);
            this.txtSettingsFixedKinshipWt.TextChanged += new EventHandler(this.txtSettingsFixedKinshipWt_TextChanged);
            this.txtSettingsFixedKinshipWt.Validating += new System.ComponentModel.CancelEventHandler(this.txtSettingsFixedKinshipWt_Validating);

            //
            // lblFixedKinshipWt
            //
            this.lblFixedKinshipWt.AutoSize = true;
            this.lblFixedKinshipWt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFixedKinshipWt.Location = new System.Drawing.Point(6, 200);
            this.lblFixedKinshipWt.Name = "lblFixedKinshipWt";
            this.lblFixedKinshipWt.Size = new System.Drawing.Size(235, 17);
            this.lblFixedKinshipWt.TabIndex = 25;
            this.lblFixedKinshipWt.Text = "Weight to assign to empirical Kinships";
            this.lblFixedKinshipWt.Click += new EventHandler(this.lbl_Click);
            //
            // txtSettingsKinshipWt
            //
            this.txtSettingsKinshipWt.Location = new System.Drawing.Point(50, 101);
            this.txtSettingsKinshipWt.Name = "txtSettingsKinshipWt";
            this.txtSettingsKinshipWt.Size = new System.Drawing.Size(54, 24);
            this.txtSettingsKinshipWt.TabIndex = 24;
            this.txtSettingsKinshipWt.Text = "0.00";
            this.txtSettingsKinshipWt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtSettingsKinshipWt.Click += new EventHandler(this.txt_Click);
            this.txtSettingsKinshipWt.TextChanged += new EventHandler(this.txtSettingsKinshipWt_TextChanged);
            this.txtSettingsKinshipWt.Validating += new System.ComponentModel.CancelEventHandler(this.txtSettingsKinshipWt_Validating);
            //
            // lblKinshipWt
            //
            this.lblKinshipWt.AutoSize = true;
            this.lblKinshipWt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKinshipWt.Location = new System.Drawing.Point(6, 74);
            this.lblKinshipWt.Name = "lblKinshipWt";
            this.lblKinshipWt.Size = new System.Drawing.Size(345, 17);
            this.lblKinshipWt.TabIndex = 23;
            this.lblKinshipWt.Text = "Value (proportion WILD) to assign to Unknown parents";
            this.lblKinshipWt.Click += new EventHandler(this.lbl_Click);
            //
            // chkSettingsWtGroups
            //
            this.chkSettingsWtGroups.AutoSize = true;
            this.chkSettingsWtGroups.Location = new System.Drawing.Point(13, 169);
            this.chkSettingsWtGroups.Name = "chkSettingsWtGroups";
            this.chkSettingsWtGroups.Size = new System.Drawing.Size(122, 21);
            this.chkSettingsWtGroups.TabIndex = 22;
            this.chkSettingsWtGroups.Text = "Weight Groups";
            this.chkSettingsWtGroups.UseVisualStyleBackColor = true;
            this.chkSettingsWtGroups.CheckedChanged += new EventHandler(this.chkSettingsWtGroups_CheckedChanged);
            this.chkSettingsWtGroups.Click += new EventHandler(this.chk_Click);
            //
            // chkSettingsIncludeFounders
            //
            this.chkSettingsIncludeFounders.AutoSize = true;
            this.chkSettingsIncludeFounders.Location = new System.Drawing.Point(13, 135);
            this.chkSettingsIncludeFounders.Name = "chkSettingsIncludeFounders";
            this.chkSettingsIncludeFounders.Size = new System.Drawing.Size(135, 21);
            this.chkSettingsIncludeFounders.TabIndex = 21;
            this.chkSettingsIncludeFounders.Text = "Include Founders";
            this.chkSettingsIncludeFounders.UseVisualStyleBackColor = true;
            this.chkSettingsIncludeFounders.CheckedChanged += new EventHandler(this.chkSettingsIncludeFounders_CheckedChanged);
            this.chkSettingsIncludeFounders.Click += new EventHandler(this.chk_Click);
            //
            // lblGA
            //
            this.lblGA.AutoSize = true;
            this.lblGA.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGA.Location = new System.Drawing.Point(10, 21);
            this.lblGA.Name = "lblGA";
            this.lblGA.Size = new System.Drawing.Size(151, 17);
            this.lblGA.TabIndex = 20;
            this.lblGA.Text = "Parentage Assumptions";
            this.lblGA.Click += new EventHandler(this.lbl_Click);
            //
            // cboSettingsGA
            //
            this.cboSettingsGA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSettingsGA.FormattingEnabled = true;
            this.cboSettingsGA.Location = new System.Drawing.Point(13, 40);
            this.cboSettingsGA.Name = "cboSettingsGA";
            this.cboSettingsGA.Size = new System.Drawing.Size(142, 25);
            this.cboSettingsGA.TabIndex = 19;
            this.cboSettingsGA.SelectedIndexChanged += new System.EventHandler(this.cboSettingsGA_SelectedIndexChanged);
            this.cboSettingsGA.Click += new EventHandler(this.cbo_Click);

            //
            // panel5
            //
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 100);
            this.panel5.TabIndex = 0;
            //
            // frmGenetics
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1135, 555);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.pnlBottom);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmGenetics";
            this.StartPosition =  FormStartPosition.CenterScreen;
            this.Text = "PMx :: Genetics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGenetics_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmGenetics_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmGenetics_KeyUp);

            this.pnlBottom.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tbpSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgSummary)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tbpFounders.ResumeLayout(false);
            this.pnlFounder.ResumeLayout(false);
            this.pnlFounder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgFounders)).EndInit();
            this.ctxFounders.ResumeLayout(false);
            this.tbpIndividuals.ResumeLayout(false);
            this.pnlIndividual.ResumeLayout(false);
            this.pnlIndividual.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgIndividuals)).EndInit();
            this.ctxIndividuals.ResumeLayout(false);
            this.tbpKinship.ResumeLayout(false);
            this.tbpKinship.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgKinship)).EndInit();
            this.pnlKinshipBottom.ResumeLayout(false);
            this.pnlKinshipBottom.PerformLayout();
            this.pnkKinshipLeft.ResumeLayout(false);
            this.pnkKinshipLeft.PerformLayout();
            this.tbpPairwise.ResumeLayout(false);
            this.tbpPairwise.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgPairwise)).EndInit();
            this.pnlPairwiseBottom.ResumeLayout(false);
            this.pnlPairwiseBottom.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tbpPairing.ResumeLayout(false);
            this.tbpPairing.PerformLayout();
            this.pnlPairRight.ResumeLayout(false);
            this.pnlPairRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgPairResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgPairSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgPairFemales)).EndInit();
            this.ctxPairFemales.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgPairMales)).EndInit();
            this.ctxPairMales.ResumeLayout(false);
            this.tbpCulling.ResumeLayout(false);
            this.pnlCullsLeft.ResumeLayout(false);
            this.pnlCullsLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgCullPop)).EndInit();
            this.ctxCulls.ResumeLayout(false);
            this.pnlCullsRight.ResumeLayout(false);
            this.pnlCullsRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgCullResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgCullSelected)).EndInit();
            this.tbpMetaPops.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).EndInit();
            this.panel3.ResumeLayout(false);
            this.pnlMetaLeftTop.ResumeLayout(false);
            this.pnlMetaLeftTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMetaInds)).EndInit();
            this.ctxMetaInds.ResumeLayout(false);
            this.pnlMetaBottomRight.ResumeLayout(false);
            this.pnlMetaBottomRight.PerformLayout();
            this.pnlMetaTopRight.ResumeLayout(false);
            this.pnlMetaTopRight.PerformLayout();
            this.tbpGraphs.ResumeLayout(false);
            this.tabGraphs.ResumeLayout(false);
            this.tbpGraphPop.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartPopFounder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFGEvsTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPopF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPopGD)).EndInit();
            this.tbpGraphFounder.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartFounderDescendants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFounderContrib)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFounderRentent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartFounderRepresent)).EndInit();
            this.tbpGraphIndividual.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartHistogramMK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartHistogramF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIndF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartIndMK)).EndInit();
            this.tbpGraphCustom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartCustom)).EndInit();
            this.pnlGraphCustomLeft.ResumeLayout(false);
            this.pnlGraphCustomLeft.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.tbpSettings.ResumeLayout(false);
            this.tbpSettings.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.pnlOptionalMoves.ResumeLayout(false);
            this.pnlOptionalMoves.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();



            this.ResumeLayout(false);
        }
    }
}
