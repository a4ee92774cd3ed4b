namespace PMx {
    using System;
    
    
    partial class frmGRBViewEdit {
        
        private global::System.ComponentModel.IContainer components;
        
        private global::System.Windows.Forms.Panel panelGRBTop;
        
        private global::System.Windows.Forms.Panel panelGRBbottom;
        
        private global::System.Windows.Forms.SplitContainer splitContainerGRB;
        
        private global::System.Windows.Forms.GroupBox groupBoxSelectedGRB;
        
        private global::System.Windows.Forms.GroupBox groupBoxGRBprioritize;
        
        private global::System.Windows.Forms.TextBox textBoxNsims;
        
        private global::System.Windows.Forms.CheckBox checkBoxLivingMales;
        
        private global::System.Windows.Forms.RadioButton radioButtonGD;
        
        private global::System.Windows.Forms.RadioButton radioButtonFGS;
        
        private global::System.Windows.Forms.GroupBox groupBoxGRBresults;
        
        private global::System.Windows.Forms.DataGridView dataGridViewResults;
        
        private global::System.Windows.Forms.Button buttonAccept;
        
        private global::System.Windows.Forms.DataGridView dataGridViewCandidates;
        
        private global::System.Windows.Forms.DataGridView dataGridViewGRB;
        
        private global::System.Windows.Forms.Panel panelGRBCloseButton;
        
        private global::System.Windows.Forms.Button buttonRemoveSelected;
        
        private global::System.Windows.Forms.Button buttonExportGRB;
        
        private global::System.Windows.Forms.Label labelCurrentGRB;
        
        private global::System.Windows.Forms.Label labelCurrentPop;
        
        private global::System.Windows.Forms.Button buttonExportCandidates;
        
        private global::System.Windows.Forms.Label labelHilightIndivids;
        
        private global::System.Windows.Forms.Button buttonGRBsave;
        
        private global::System.Windows.Forms.TextBox textBoxGRBname;
        
        private global::System.Windows.Forms.Label labelGRBname;
        
        private global::System.Windows.Forms.ListBox listBoxSelectedGRBs;
        
        private global::System.Windows.Forms.Button buttonGRBrevert;
        
        private global::System.Windows.Forms.Label labelGRBSelectResults;
        
        private global::System.Windows.Forms.LinkLabel linkLabelGRBauto;
        
        private global::System.Windows.Forms.Button buttonGRBnewOK;
        
        private global::System.Windows.Forms.GroupBox groupBoxCurrentGRB;
        
        private global::System.Windows.Forms.RadioButton radioButtonNewGRBmembers;
        
        private global::System.Windows.Forms.RadioButton radioButtonAllGRBmembers;
        
        private global::System.Windows.Forms.Label labelNewEdit;
        
        private global::System.Windows.Forms.Button buttonAcceptSettings;
        
        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        ///   Required method for Designer support - do not modify
        ///   the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGRBViewEdit));
            this.panelGRBTop = new System.Windows.Forms.Panel();
            this.groupBoxCurrentGRB = new System.Windows.Forms.GroupBox();
            this.radioButtonNewGRBmembers = new System.Windows.Forms.RadioButton();
            this.radioButtonAllGRBmembers = new System.Windows.Forms.RadioButton();
            this.linkLabelGRBauto = new System.Windows.Forms.LinkLabel();
            this.buttonGRBrevert = new System.Windows.Forms.Button();
            this.labelHilightIndivids = new System.Windows.Forms.Label();
            this.buttonRemoveSelected = new System.Windows.Forms.Button();
            this.labelCurrentGRB = new System.Windows.Forms.Label();
            this.labelCurrentPop = new System.Windows.Forms.Label();
            this.groupBoxGRBresults = new System.Windows.Forms.GroupBox();
            this.buttonGRBsave = new System.Windows.Forms.Button();
            this.dataGridViewResults = new System.Windows.Forms.DataGridView();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.labelGRBSelectResults = new System.Windows.Forms.Label();
            this.groupBoxGRBprioritize = new System.Windows.Forms.GroupBox();
            this.buttonAcceptSettings = new System.Windows.Forms.Button();
            this.textBoxNsims = new System.Windows.Forms.TextBox();
            this.radioButtonGD = new System.Windows.Forms.RadioButton();
            this.checkBoxLivingMales = new System.Windows.Forms.CheckBox();
            this.radioButtonFGS = new System.Windows.Forms.RadioButton();
            this.groupBoxSelectedGRB = new System.Windows.Forms.GroupBox();
            this.labelNewEdit = new System.Windows.Forms.Label();
            this.buttonGRBnewOK = new System.Windows.Forms.Button();
            this.textBoxGRBname = new System.Windows.Forms.TextBox();
            this.labelGRBname = new System.Windows.Forms.Label();
            this.listBoxSelectedGRBs = new System.Windows.Forms.ListBox();
            this.buttonExportGRB = new System.Windows.Forms.Button();
            this.buttonExportCandidates = new System.Windows.Forms.Button();
            this.panelGRBbottom = new System.Windows.Forms.Panel();
            this.splitContainerGRB = new System.Windows.Forms.SplitContainer();
            this.dataGridViewCandidates = new System.Windows.Forms.DataGridView();
            this.dataGridViewGRB = new System.Windows.Forms.DataGridView();
            this.panelGRBCloseButton = new System.Windows.Forms.Panel();
            this.panelGRBTop.SuspendLayout();
            this.groupBoxCurrentGRB.SuspendLayout();
            this.groupBoxGRBresults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            this.groupBoxGRBprioritize.SuspendLayout();
            this.groupBoxSelectedGRB.SuspendLayout();
            this.panelGRBbottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGRB)).BeginInit();
            this.splitContainerGRB.Panel1.SuspendLayout();
            this.splitContainerGRB.Panel2.SuspendLayout();
            this.splitContainerGRB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCandidates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGRB)).BeginInit();
            this.panelGRBCloseButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGRBTop
            // 
            this.panelGRBTop.Controls.Add(this.groupBoxCurrentGRB);
            this.panelGRBTop.Controls.Add(this.linkLabelGRBauto);
            this.panelGRBTop.Controls.Add(this.buttonGRBrevert);
            this.panelGRBTop.Controls.Add(this.labelHilightIndivids);
            this.panelGRBTop.Controls.Add(this.buttonRemoveSelected);
            this.panelGRBTop.Controls.Add(this.labelCurrentGRB);
            this.panelGRBTop.Controls.Add(this.labelCurrentPop);
            this.panelGRBTop.Controls.Add(this.groupBoxGRBresults);
            this.panelGRBTop.Controls.Add(this.groupBoxGRBprioritize);
            this.panelGRBTop.Controls.Add(this.groupBoxSelectedGRB);
            this.panelGRBTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGRBTop.Location = new System.Drawing.Point(0, 0);
            this.panelGRBTop.Name = "panelGRBTop";
            this.panelGRBTop.Size = new System.Drawing.Size(1135, 225);
            this.panelGRBTop.TabIndex = 0;
            // 
            // groupBoxCurrentGRB
            // 
            this.groupBoxCurrentGRB.Controls.Add(this.radioButtonNewGRBmembers);
            this.groupBoxCurrentGRB.Controls.Add(this.radioButtonAllGRBmembers);
            this.groupBoxCurrentGRB.Location = new System.Drawing.Point(249, 121);
            this.groupBoxCurrentGRB.Name = "groupBoxCurrentGRB";
            this.groupBoxCurrentGRB.Size = new System.Drawing.Size(305, 64);
            this.groupBoxCurrentGRB.TabIndex = 15;
            this.groupBoxCurrentGRB.TabStop = false;
            this.groupBoxCurrentGRB.Text = "Display in Current GRB Table";
            // 
            // radioButtonNewGRBmembers
            // 
            this.radioButtonNewGRBmembers.AutoSize = true;
            this.radioButtonNewGRBmembers.Location = new System.Drawing.Point(9, 40);
            this.radioButtonNewGRBmembers.Name = "radioButtonNewGRBmembers";
            this.radioButtonNewGRBmembers.Size = new System.Drawing.Size(117, 17);
            this.radioButtonNewGRBmembers.TabIndex = 1;
            this.radioButtonNewGRBmembers.Text = "Just new selections";
            this.radioButtonNewGRBmembers.UseVisualStyleBackColor = true;
            this.radioButtonNewGRBmembers.CheckedChanged += new System.EventHandler(this.radioButtonNewGRBmembers_CheckedChanged);
            // 
            // radioButtonAllGRBmembers
            // 
            this.radioButtonAllGRBmembers.AutoSize = true;
            this.radioButtonAllGRBmembers.Checked = true;
            this.radioButtonAllGRBmembers.Location = new System.Drawing.Point(9, 20);
            this.radioButtonAllGRBmembers.Name = "radioButtonAllGRBmembers";
            this.radioButtonAllGRBmembers.Size = new System.Drawing.Size(107, 17);
            this.radioButtonAllGRBmembers.TabIndex = 0;
            this.radioButtonAllGRBmembers.TabStop = true;
            this.radioButtonAllGRBmembers.Text = "All GRB members";
            this.radioButtonAllGRBmembers.UseVisualStyleBackColor = true;
            this.radioButtonAllGRBmembers.CheckedChanged += new System.EventHandler(this.radioButtonAllGRBmembers_CheckedChanged);
            // 
            // linkLabelGRBauto
            // 
            this.linkLabelGRBauto.AutoSize = true;
            this.linkLabelGRBauto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelGRBauto.Location = new System.Drawing.Point(584, 203);
            this.linkLabelGRBauto.Name = "linkLabelGRBauto";
            this.linkLabelGRBauto.Size = new System.Drawing.Size(69, 13);
            this.linkLabelGRBauto.TabIndex = 14;
            this.linkLabelGRBauto.TabStop = true;
            this.linkLabelGRBauto.Text = "Auto select...";
            this.linkLabelGRBauto.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGRBauto_Click);
            // 
            // buttonGRBrevert
            // 
            this.buttonGRBrevert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGRBrevert.Location = new System.Drawing.Point(885, 194);
            this.buttonGRBrevert.Name = "buttonGRBrevert";
            this.buttonGRBrevert.Size = new System.Drawing.Size(112, 25);
            this.buttonGRBrevert.TabIndex = 13;
            this.buttonGRBrevert.Text = "Revert to Original";
            this.buttonGRBrevert.UseVisualStyleBackColor = true;
            this.buttonGRBrevert.Click += new System.EventHandler(this.buttonGRBrevert_Click);
            // 
            // labelHilightIndivids
            // 
            this.labelHilightIndivids.AutoSize = true;
            this.labelHilightIndivids.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHilightIndivids.Location = new System.Drawing.Point(281, 203);
            this.labelHilightIndivids.Name = "labelHilightIndivids";
            this.labelHilightIndivids.Size = new System.Drawing.Size(304, 13);
            this.labelHilightIndivids.TabIndex = 12;
            this.labelHilightIndivids.Text = "Select individuals to see the result of adding them to your GRB.";
            // 
            // buttonRemoveSelected
            // 
            this.buttonRemoveSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveSelected.Location = new System.Drawing.Point(1002, 194);
            this.buttonRemoveSelected.Name = "buttonRemoveSelected";
            this.buttonRemoveSelected.Size = new System.Drawing.Size(112, 25);
            this.buttonRemoveSelected.TabIndex = 10;
            this.buttonRemoveSelected.Text = "Remove Selected";
            this.buttonRemoveSelected.UseVisualStyleBackColor = true;
            this.buttonRemoveSelected.Click += new System.EventHandler(this.buttonRemoveSelected_Click);
            // 
            // labelCurrentGRB
            // 
            this.labelCurrentGRB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCurrentGRB.AutoSize = true;
            this.labelCurrentGRB.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentGRB.Location = new System.Drawing.Point(734, 194);
            this.labelCurrentGRB.Name = "labelCurrentGRB";
            this.labelCurrentGRB.Size = new System.Drawing.Size(145, 25);
            this.labelCurrentGRB.TabIndex = 8;
            this.labelCurrentGRB.Text = "Current GRB";
            // 
            // labelCurrentPop
            // 
            this.labelCurrentPop.AutoSize = true;
            this.labelCurrentPop.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentPop.Location = new System.Drawing.Point(6, 194);
            this.labelCurrentPop.Name = "labelCurrentPop";
            this.labelCurrentPop.Size = new System.Drawing.Size(186, 25);
            this.labelCurrentPop.TabIndex = 7;
            this.labelCurrentPop.Text = "GRB Candidates";
            // 
            // groupBoxGRBresults
            // 
            this.groupBoxGRBresults.Controls.Add(this.buttonGRBsave);
            this.groupBoxGRBresults.Controls.Add(this.dataGridViewResults);
            this.groupBoxGRBresults.Controls.Add(this.buttonAccept);
            this.groupBoxGRBresults.Controls.Add(this.labelGRBSelectResults);
            this.groupBoxGRBresults.Location = new System.Drawing.Point(560, 3);
            this.groupBoxGRBresults.Name = "groupBoxGRBresults";
            this.groupBoxGRBresults.Size = new System.Drawing.Size(557, 182);
            this.groupBoxGRBresults.TabIndex = 2;
            this.groupBoxGRBresults.TabStop = false;
            this.groupBoxGRBresults.Text = "Results";
            // 
            // buttonGRBsave
            // 
            this.buttonGRBsave.Location = new System.Drawing.Point(6, 86);
            this.buttonGRBsave.Name = "buttonGRBsave";
            this.buttonGRBsave.Size = new System.Drawing.Size(106, 31);
            this.buttonGRBsave.TabIndex = 3;
            this.buttonGRBsave.Text = "Save Current GRB";
            this.buttonGRBsave.UseVisualStyleBackColor = true;
            this.buttonGRBsave.Click += new System.EventHandler(this.buttonGRBsave_Click);
            // 
            // dataGridViewResults
            // 
            this.dataGridViewResults.AllowUserToAddRows = false;
            this.dataGridViewResults.AllowUserToDeleteRows = false;
            this.dataGridViewResults.AllowUserToResizeColumns = false;
            this.dataGridViewResults.AllowUserToResizeRows = false;
            this.dataGridViewResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResults.Location = new System.Drawing.Point(118, 42);
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.ReadOnly = true;
            this.dataGridViewResults.RowHeadersVisible = false;
            this.dataGridViewResults.Size = new System.Drawing.Size(433, 134);
            this.dataGridViewResults.TabIndex = 2;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(6, 49);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(106, 31);
            this.buttonAccept.TabIndex = 0;
            this.buttonAccept.Text = "Accept Selections";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // labelGRBSelectResults
            // 
            this.labelGRBSelectResults.Location = new System.Drawing.Point(6, 14);
            this.labelGRBSelectResults.Name = "labelGRBSelectResults";
            this.labelGRBSelectResults.Size = new System.Drawing.Size(549, 32);
            this.labelGRBSelectResults.TabIndex = 4;
            this.labelGRBSelectResults.Text = resources.GetString("labelGRBSelectResults.Text");
            // 
            // groupBoxGRBprioritize
            // 
            this.groupBoxGRBprioritize.Controls.Add(this.buttonAcceptSettings);
            this.groupBoxGRBprioritize.Controls.Add(this.textBoxNsims);
            this.groupBoxGRBprioritize.Controls.Add(this.radioButtonGD);
            this.groupBoxGRBprioritize.Controls.Add(this.checkBoxLivingMales);
            this.groupBoxGRBprioritize.Controls.Add(this.radioButtonFGS);
            this.groupBoxGRBprioritize.Location = new System.Drawing.Point(249, 12);
            this.groupBoxGRBprioritize.Name = "groupBoxGRBprioritize";
            this.groupBoxGRBprioritize.Size = new System.Drawing.Size(305, 103);
            this.groupBoxGRBprioritize.TabIndex = 1;
            this.groupBoxGRBprioritize.TabStop = false;
            this.groupBoxGRBprioritize.Text = "Prioritization Settings";
            // 
            // buttonAcceptSettings
            // 
            this.buttonAcceptSettings.Location = new System.Drawing.Point(9, 73);
            this.buttonAcceptSettings.Name = "buttonAcceptSettings";
            this.buttonAcceptSettings.Size = new System.Drawing.Size(107, 24);
            this.buttonAcceptSettings.TabIndex = 5;
            this.buttonAcceptSettings.Text = "Accept Settings";
            this.buttonAcceptSettings.UseVisualStyleBackColor = true;
            this.buttonAcceptSettings.Click += new System.EventHandler(this.buttonAcceptSettings_Click);
            // 
            // textBoxNsims
            // 
            this.textBoxNsims.Location = new System.Drawing.Point(216, 20);
            this.textBoxNsims.Name = "textBoxNsims";
            this.textBoxNsims.Size = new System.Drawing.Size(71, 20);
            this.textBoxNsims.TabIndex = 4;
            this.textBoxNsims.Text = "1000";
            // 
            // radioButtonGD
            // 
            this.radioButtonGD.AutoSize = true;
            this.radioButtonGD.Checked = true;
            this.radioButtonGD.Location = new System.Drawing.Point(9, 40);
            this.radioButtonGD.Name = "radioButtonGD";
            this.radioButtonGD.Size = new System.Drawing.Size(92, 17);
            this.radioButtonGD.TabIndex = 2;
            this.radioButtonGD.TabStop = true;
            this.radioButtonGD.Text = "Gene diversity";
            this.radioButtonGD.UseVisualStyleBackColor = true;
            // 
            // checkBoxLivingMales
            // 
            this.checkBoxLivingMales.AutoSize = true;
            this.checkBoxLivingMales.Checked = true;
            this.checkBoxLivingMales.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxLivingMales.Location = new System.Drawing.Point(164, 73);
            this.checkBoxLivingMales.Name = "checkBoxLivingMales";
            this.checkBoxLivingMales.Size = new System.Drawing.Size(135, 17);
            this.checkBoxLivingMales.TabIndex = 3;
            this.checkBoxLivingMales.Text = "Select living males only";
            this.checkBoxLivingMales.UseVisualStyleBackColor = true;
            // 
            // radioButtonFGS
            // 
            this.radioButtonFGS.AutoSize = true;
            this.radioButtonFGS.Location = new System.Drawing.Point(9, 21);
            this.radioButtonFGS.Name = "radioButtonFGS";
            this.radioButtonFGS.Size = new System.Drawing.Size(206, 17);
            this.radioButtonFGS.TabIndex = 1;
            this.radioButtonFGS.Text = "Founder genomes surviving with nsims";
            this.radioButtonFGS.UseVisualStyleBackColor = true;
            // 
            // groupBoxSelectedGRB
            // 
            this.groupBoxSelectedGRB.Controls.Add(this.labelNewEdit);
            this.groupBoxSelectedGRB.Controls.Add(this.buttonGRBnewOK);
            this.groupBoxSelectedGRB.Controls.Add(this.textBoxGRBname);
            this.groupBoxSelectedGRB.Controls.Add(this.labelGRBname);
            this.groupBoxSelectedGRB.Controls.Add(this.listBoxSelectedGRBs);
            this.groupBoxSelectedGRB.Location = new System.Drawing.Point(11, 12);
            this.groupBoxSelectedGRB.Name = "groupBoxSelectedGRB";
            this.groupBoxSelectedGRB.Size = new System.Drawing.Size(232, 173);
            this.groupBoxSelectedGRB.TabIndex = 0;
            this.groupBoxSelectedGRB.TabStop = false;
            this.groupBoxSelectedGRB.Text = "Currently Selected GRB";
            // 
            // labelNewEdit
            // 
            this.labelNewEdit.AutoSize = true;
            this.labelNewEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNewEdit.ForeColor = System.Drawing.Color.Red;
            this.labelNewEdit.Location = new System.Drawing.Point(6, 149);
            this.labelNewEdit.Name = "labelNewEdit";
            this.labelNewEdit.Size = new System.Drawing.Size(222, 20);
            this.labelNewEdit.TabIndex = 5;
            this.labelNewEdit.Text = "Create new or edit existing";
            // 
            // buttonGRBnewOK
            // 
            this.buttonGRBnewOK.Enabled = false;
            this.buttonGRBnewOK.Location = new System.Drawing.Point(194, 98);
            this.buttonGRBnewOK.Name = "buttonGRBnewOK";
            this.buttonGRBnewOK.Size = new System.Drawing.Size(32, 24);
            this.buttonGRBnewOK.TabIndex = 4;
            this.buttonGRBnewOK.Text = "Ok!";
            this.buttonGRBnewOK.UseVisualStyleBackColor = true;
            this.buttonGRBnewOK.Click += new System.EventHandler(this.buttonGRBnewOK_Click);
            // 
            // textBoxGRBname
            // 
            this.textBoxGRBname.Enabled = false;
            this.textBoxGRBname.Location = new System.Drawing.Point(73, 101);
            this.textBoxGRBname.Name = "textBoxGRBname";
            this.textBoxGRBname.Size = new System.Drawing.Size(115, 20);
            this.textBoxGRBname.TabIndex = 3;
            // 
            // labelGRBname
            // 
            this.labelGRBname.AutoSize = true;
            this.labelGRBname.Enabled = false;
            this.labelGRBname.Location = new System.Drawing.Point(3, 104);
            this.labelGRBname.Name = "labelGRBname";
            this.labelGRBname.Size = new System.Drawing.Size(64, 13);
            this.labelGRBname.TabIndex = 2;
            this.labelGRBname.Text = "GRB Name:";
            // 
            // listBoxSelectedGRBs
            // 
            this.listBoxSelectedGRBs.FormattingEnabled = true;
            this.listBoxSelectedGRBs.Location = new System.Drawing.Point(6, 19);
            this.listBoxSelectedGRBs.Name = "listBoxSelectedGRBs";
            this.listBoxSelectedGRBs.Size = new System.Drawing.Size(220, 43);
            this.listBoxSelectedGRBs.TabIndex = 0;
            // 
            // buttonExportGRB
            // 
            this.buttonExportGRB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonExportGRB.Location = new System.Drawing.Point(1002, 6);
            this.buttonExportGRB.Name = "buttonExportGRB";
            this.buttonExportGRB.Size = new System.Drawing.Size(130, 25);
            this.buttonExportGRB.TabIndex = 11;
            this.buttonExportGRB.Text = "Export Current GRB";
            this.buttonExportGRB.UseVisualStyleBackColor = true;
            this.buttonExportGRB.Click += new System.EventHandler(this.buttonExportGRB_Click);
            // 
            // buttonExportCandidates
            // 
            this.buttonExportCandidates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Bottom)));
            this.buttonExportCandidates.Location = new System.Drawing.Point(3, 6);
            this.buttonExportCandidates.Name = "buttonExportCandidates";
            this.buttonExportCandidates.Size = new System.Drawing.Size(130, 25);
            this.buttonExportCandidates.TabIndex = 9;
            this.buttonExportCandidates.Text = "Export Candidates";
            this.buttonExportCandidates.UseVisualStyleBackColor = true;
            this.buttonExportCandidates.Click += new System.EventHandler(this.buttonExportPop_Click);
            // 
            // panelGRBbottom
            // 
            this.panelGRBbottom.Controls.Add(this.splitContainerGRB);
            this.panelGRBbottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGRBbottom.Location = new System.Drawing.Point(0, 225);
            this.panelGRBbottom.Margin = new System.Windows.Forms.Padding(6);
            this.panelGRBbottom.Name = "panelGRBbottom";
            this.panelGRBbottom.Size = new System.Drawing.Size(1135, 294);
            this.panelGRBbottom.TabIndex = 1;
            // 
            // splitContainerGRB
            // 
            this.splitContainerGRB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGRB.Location = new System.Drawing.Point(0, 0);
            this.splitContainerGRB.Name = "splitContainerGRB";
            // 
            // splitContainerGRB.Panel1
            // 
            this.splitContainerGRB.Panel1.Controls.Add(this.dataGridViewCandidates);
            // 
            // splitContainerGRB.Panel2
            // 
            this.splitContainerGRB.Panel2.Controls.Add(this.dataGridViewGRB);
            this.splitContainerGRB.Size = new System.Drawing.Size(1135, 294);
            this.splitContainerGRB.SplitterDistance = 655;
            this.splitContainerGRB.TabIndex = 0;
            // 
            // dataGridViewCandidates
            // 
            this.dataGridViewCandidates.AllowUserToAddRows = false;
            this.dataGridViewCandidates.AllowUserToOrderColumns = true;
            this.dataGridViewCandidates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCandidates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCandidates.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewCandidates.Name = "dataGridViewCandidates";
            this.dataGridViewCandidates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewCandidates.Size = new System.Drawing.Size(655, 294);
            this.dataGridViewCandidates.TabIndex = 0;
            this.dataGridViewCandidates.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCandidates_CellContentClick);
            // 
            // dataGridViewGRB
            // 
            this.dataGridViewGRB.AllowUserToAddRows = false;
            this.dataGridViewGRB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewGRB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewGRB.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewGRB.Name = "dataGridViewGRB";
            this.dataGridViewGRB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewGRB.Size = new System.Drawing.Size(476, 294);
            this.dataGridViewGRB.TabIndex = 3;
            this.dataGridViewGRB.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewGRB_CellContentClick);
            // 
            // panelGRBCloseButton
            // 
            this.panelGRBCloseButton.Controls.Add(this.buttonExportCandidates);
            this.panelGRBCloseButton.Controls.Add(this.buttonExportGRB);
            this.panelGRBCloseButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelGRBCloseButton.Location = new System.Drawing.Point(0, 519);
            this.panelGRBCloseButton.Name = "panelGRBCloseButton";
            this.panelGRBCloseButton.Size = new System.Drawing.Size(1135, 36);
            this.panelGRBCloseButton.TabIndex = 8;
            // 
            // frmGRBViewEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1135, 555);
            this.Controls.Add(this.panelGRBbottom);
            this.Controls.Add(this.panelGRBTop);
            this.Controls.Add(this.panelGRBCloseButton);
            this.Name = "frmGRBViewEdit";
            this.ShowIcon = false;
            this.Text = "Select Individuals to Sample";
            this.Load += new System.EventHandler(this.frmGRBViewEdit_Load);
            this.panelGRBTop.ResumeLayout(false);
            this.panelGRBTop.PerformLayout();
            this.groupBoxCurrentGRB.ResumeLayout(false);
            this.groupBoxCurrentGRB.PerformLayout();
            this.groupBoxGRBresults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
            this.groupBoxGRBprioritize.ResumeLayout(false);
            this.groupBoxGRBprioritize.PerformLayout();
            this.groupBoxSelectedGRB.ResumeLayout(false);
            this.groupBoxSelectedGRB.PerformLayout();
            this.panelGRBbottom.ResumeLayout(false);
            this.splitContainerGRB.Panel1.ResumeLayout(false);
            this.splitContainerGRB.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGRB)).EndInit();
            this.splitContainerGRB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCandidates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGRB)).EndInit();
            this.panelGRBCloseButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
