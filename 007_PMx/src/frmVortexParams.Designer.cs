namespace PMx
{
    partial class frmVortexParams
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridVortexParams = new System.Windows.Forms.DataGridView();
            this.VParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VParamEst = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnVortexCopyToModel = new System.Windows.Forms.Button();
            this.btnVortexRunST = new System.Windows.Forms.Button();
            this.btnVortexModel = new System.Windows.Forms.Button();
            this.btnVortexClose = new System.Windows.Forms.Button();
            this.btnVortexAccept = new System.Windows.Forms.Button();
            this.btnVortexRun = new System.Windows.Forms.Button();
            this.btnVortexAddModel = new System.Windows.Forms.Button();
            this.btnVortexDeleteModel = new System.Windows.Forms.Button();
            this.btnVortexReset = new System.Windows.Forms.Button();
            this.cboPopField = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridVortexParams)).BeginInit();
            this.SuspendLayout();
            // 
            // gridVortexParams
            // 
            this.gridVortexParams.AllowUserToAddRows = false;
            this.gridVortexParams.AllowUserToDeleteRows = false;
            this.gridVortexParams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridVortexParams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.VParam,
            this.VParamEst,
            this.VModel});
            this.gridVortexParams.Location = new System.Drawing.Point(31, 23);
            this.gridVortexParams.Name = "gridVortexParams";
            this.gridVortexParams.RowHeadersWidth = 51;
            this.gridVortexParams.RowTemplate.Height = 24;
            this.gridVortexParams.Size = new System.Drawing.Size(996, 565);
            this.gridVortexParams.TabIndex = 0;
            this.gridVortexParams.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridVortexParams_CellValueChanged);
            // 
            // VParam
            // 
            this.VParam.Frozen = true;
            this.VParam.HeaderText = "Parameter";
            this.VParam.MinimumWidth = 6;
            this.VParam.Name = "VParam";
            this.VParam.ReadOnly = true;
            this.VParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.VParam.Width = 125;
            // 
            // VParamEst
            // 
            this.VParamEst.HeaderText = "Initial Estimate";
            this.VParamEst.MinimumWidth = 6;
            this.VParamEst.Name = "VParamEst";
            this.VParamEst.ReadOnly = true;
            this.VParamEst.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.VParamEst.Width = 125;
            // 
            // VModel
            // 
            this.VModel.HeaderText = "Model";
            this.VModel.MinimumWidth = 6;
            this.VModel.Name = "VModel";
            this.VModel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.VModel.Width = 125;
            // 
            // btnVortexCopyToModel
            // 
            this.btnVortexCopyToModel.Location = new System.Drawing.Point(142, 644);
            this.btnVortexCopyToModel.Name = "btnVortexCopyToModel";
            this.btnVortexCopyToModel.Size = new System.Drawing.Size(185, 33);
            this.btnVortexCopyToModel.TabIndex = 1;
            this.btnVortexCopyToModel.Text = "Copy Estimates to Others";
            this.btnVortexCopyToModel.UseVisualStyleBackColor = true;
            this.btnVortexCopyToModel.Click += new System.EventHandler(this.btnVortexCopyToModel_Click);
            // 
            // btnVortexRunST
            // 
            this.btnVortexRunST.Enabled = false;
            this.btnVortexRunST.Location = new System.Drawing.Point(72, 441);
            this.btnVortexRunST.Name = "btnVortexRunST";
            this.btnVortexRunST.Size = new System.Drawing.Size(180, 33);
            this.btnVortexRunST.TabIndex = 2;
            this.btnVortexRunST.Text = "Run Sensitivity Analysis";
            this.btnVortexRunST.UseVisualStyleBackColor = true;
            this.btnVortexRunST.Visible = false;
            // 
            // btnVortexModel
            // 
            this.btnVortexModel.Location = new System.Drawing.Point(739, 644);
            this.btnVortexModel.Name = "btnVortexModel";
            this.btnVortexModel.Size = new System.Drawing.Size(144, 33);
            this.btnVortexModel.TabIndex = 3;
            this.btnVortexModel.Text = "Export for Vortex";
            this.btnVortexModel.UseVisualStyleBackColor = true;
            this.btnVortexModel.Click += new System.EventHandler(this.btnExportModel_Click);
            // 
            // btnVortexClose
            // 
            this.btnVortexClose.Location = new System.Drawing.Point(946, 644);
            this.btnVortexClose.Name = "btnVortexClose";
            this.btnVortexClose.Size = new System.Drawing.Size(76, 33);
            this.btnVortexClose.TabIndex = 4;
            this.btnVortexClose.Text = "Close";
            this.btnVortexClose.UseVisualStyleBackColor = true;
            this.btnVortexClose.Click += new System.EventHandler(this.btnVortexClose_Click);
            // 
            // btnVortexAccept
            // 
            this.btnVortexAccept.Location = new System.Drawing.Point(333, 644);
            this.btnVortexAccept.Name = "btnVortexAccept";
            this.btnVortexAccept.Size = new System.Drawing.Size(127, 33);
            this.btnVortexAccept.TabIndex = 5;
            this.btnVortexAccept.Text = "Accept Models";
            this.btnVortexAccept.UseVisualStyleBackColor = true;
            this.btnVortexAccept.Click += new System.EventHandler(this.btnVortexAccept_Click);
            // 
            // btnVortexRun
            // 
            this.btnVortexRun.Enabled = false;
            this.btnVortexRun.Location = new System.Drawing.Point(6, 515);
            this.btnVortexRun.Name = "btnVortexRun";
            this.btnVortexRun.Size = new System.Drawing.Size(210, 33);
            this.btnVortexRun.TabIndex = 6;
            this.btnVortexRun.Text = "Run Vortex simulation";
            this.btnVortexRun.UseVisualStyleBackColor = true;
            this.btnVortexRun.Visible = false;
            // 
            // btnVortexAddModel
            // 
            this.btnVortexAddModel.Location = new System.Drawing.Point(466, 644);
            this.btnVortexAddModel.Name = "btnVortexAddModel";
            this.btnVortexAddModel.Size = new System.Drawing.Size(99, 33);
            this.btnVortexAddModel.TabIndex = 7;
            this.btnVortexAddModel.Text = "Add Model";
            this.btnVortexAddModel.UseVisualStyleBackColor = true;
            this.btnVortexAddModel.Click += new System.EventHandler(this.btnVortexAddModel_Click);
            // 
            // btnVortexDeleteModel
            // 
            this.btnVortexDeleteModel.Location = new System.Drawing.Point(571, 644);
            this.btnVortexDeleteModel.Name = "btnVortexDeleteModel";
            this.btnVortexDeleteModel.Size = new System.Drawing.Size(107, 33);
            this.btnVortexDeleteModel.TabIndex = 8;
            this.btnVortexDeleteModel.Text = "Delete Model";
            this.btnVortexDeleteModel.UseVisualStyleBackColor = true;
            this.btnVortexDeleteModel.Click += new System.EventHandler(this.btnVortexDeleteModel_Click);
            // 
            // btnVortexReset
            // 
            this.btnVortexReset.Location = new System.Drawing.Point(61, 644);
            this.btnVortexReset.Name = "btnVortexReset";
            this.btnVortexReset.Size = new System.Drawing.Size(75, 33);
            this.btnVortexReset.TabIndex = 9;
            this.btnVortexReset.Text = "Reset";
            this.btnVortexReset.UseVisualStyleBackColor = true;
            this.btnVortexReset.Click += new System.EventHandler(this.btnVortexReset_Click);
            // 
            // cboPopField
            // 
            this.cboPopField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPopField.FormattingEnabled = true;
            this.cboPopField.Location = new System.Drawing.Point(809, 610);
            this.cboPopField.Margin = new System.Windows.Forms.Padding(4);
            this.cboPopField.Name = "cboPopField";
            this.cboPopField.Size = new System.Drawing.Size(204, 24);
            this.cboPopField.TabIndex = 42;
            this.cboPopField.SelectedIndexChanged += new System.EventHandler(this.cboPopField_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(514, 610);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(275, 26);
            this.label4.TabIndex = 41;
            this.label4.Text = "Select field to designate Population:";
            // 
            // frmVortexParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1052, 690);
            this.Controls.Add(this.cboPopField);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnVortexReset);
            this.Controls.Add(this.btnVortexDeleteModel);
            this.Controls.Add(this.btnVortexAddModel);
            this.Controls.Add(this.btnVortexRun);
            this.Controls.Add(this.btnVortexAccept);
            this.Controls.Add(this.btnVortexClose);
            this.Controls.Add(this.btnVortexModel);
            this.Controls.Add(this.btnVortexRunST);
            this.Controls.Add(this.btnVortexCopyToModel);
            this.Controls.Add(this.gridVortexParams);
            this.Name = "frmVortexParams";
            this.Text = "Vortex Parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVortexParams_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridVortexParams)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView gridVortexParams;
        private System.Windows.Forms.Button btnVortexCopyToModel;
        private System.Windows.Forms.Button btnVortexRunST;
        private System.Windows.Forms.Button btnVortexModel;
        private System.Windows.Forms.Button btnVortexClose;
        private System.Windows.Forms.Button btnVortexAccept;
        private System.Windows.Forms.Button btnVortexRun;
        private System.Windows.Forms.Button btnVortexAddModel;
        private System.Windows.Forms.Button btnVortexDeleteModel;
        private System.Windows.Forms.Button btnVortexReset;
        private System.Windows.Forms.ComboBox cboPopField;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridViewTextBoxColumn VParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn VParamEst;
        private System.Windows.Forms.DataGridViewTextBoxColumn VModel;
    }
}
