namespace PMx
{
    partial class frmGRBAuto
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGRBAuto));
            this.lblAutoGRB = new System.Windows.Forms.Label();
            this.lblNumIndivid = new System.Windows.Forms.Label();
            this.lblOptimize = new System.Windows.Forms.Label();
            this.checkBoxExport = new System.Windows.Forms.CheckBox();
            this.textBoxNumIndivid = new System.Windows.Forms.TextBox();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelGRBAutoMethod = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblAutoGRB
            // 
            this.lblAutoGRB.Location = new System.Drawing.Point(12, 9);
            this.lblAutoGRB.Name = "lblAutoGRB";
            this.lblAutoGRB.Size = new System.Drawing.Size(593, 33);
            this.lblAutoGRB.TabIndex = 1;
            this.lblAutoGRB.Text = resources.GetString("lblAutoGRB.Text");
            // 
            // lblNumIndivid
            // 
            this.lblNumIndivid.AutoSize = true;
            this.lblNumIndivid.Location = new System.Drawing.Point(12, 97);
            this.lblNumIndivid.Name = "lblNumIndivid";
            this.lblNumIndivid.Size = new System.Drawing.Size(78, 13);
            this.lblNumIndivid.TabIndex = 2;
            this.lblNumIndivid.Text = "# of individuals";
            // 
            // lblOptimize
            // 
            this.lblOptimize.AutoSize = true;
            this.lblOptimize.Location = new System.Drawing.Point(158, 97);
            this.lblOptimize.Name = "lblOptimize";
            this.lblOptimize.Size = new System.Drawing.Size(97, 13);
            this.lblOptimize.TabIndex = 3;
            this.lblOptimize.Text = "Enter 0 to optimize.";
            // 
            // checkBoxExport
            // 
            this.checkBoxExport.AutoSize = true;
            this.checkBoxExport.Location = new System.Drawing.Point(15, 132);
            this.checkBoxExport.Name = "checkBoxExport";
            this.checkBoxExport.Size = new System.Drawing.Size(110, 17);
            this.checkBoxExport.TabIndex = 4;
            this.checkBoxExport.Text = "Export ordered list";
            this.checkBoxExport.UseVisualStyleBackColor = true;
            // 
            // textBoxNumIndivid
            // 
            this.textBoxNumIndivid.Location = new System.Drawing.Point(96, 94);
            this.textBoxNumIndivid.Name = "textBoxNumIndivid";
            this.textBoxNumIndivid.Size = new System.Drawing.Size(56, 20);
            this.textBoxNumIndivid.TabIndex = 5;
            this.textBoxNumIndivid.Text = "0";
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(348, 134);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(96, 36);
            this.buttonAccept.TabIndex = 6;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(450, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 36);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelGRBAutoMethod
            // 
            this.labelGRBAutoMethod.BackColor = System.Drawing.Color.SeaShell;
            this.labelGRBAutoMethod.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelGRBAutoMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGRBAutoMethod.Location = new System.Drawing.Point(12, 47);
            this.labelGRBAutoMethod.Name = "labelGRBAutoMethod";
            this.labelGRBAutoMethod.Size = new System.Drawing.Size(593, 37);
            this.labelGRBAutoMethod.TabIndex = 8;
            this.labelGRBAutoMethod.Text = "Selection will be based on maximizing Founder Genomes Surviving. To maximize on GD" +
    ", close this window and select \'GD\' in the Prioritization Settings box on the V" +
    "iew or Edit a GRB window.";
            // 
            // frmGRBAuto
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(617, 196);
            this.Controls.Add(this.labelGRBAutoMethod);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.textBoxNumIndivid);
            this.Controls.Add(this.checkBoxExport);
            this.Controls.Add(this.lblOptimize);
            this.Controls.Add(this.lblNumIndivid);
            this.Controls.Add(this.lblAutoGRB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(633, 235);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(633, 235);
            this.Name = "frmGRBAuto";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Automatic GRB Selection";
            this.Load += new System.EventHandler(this.frmGRBAuto_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label lblAutoGRB;
        private System.Windows.Forms.Label lblNumIndivid;
        private System.Windows.Forms.Label lblOptimize;
        private System.Windows.Forms.CheckBox checkBoxExport;
        private System.Windows.Forms.TextBox textBoxNumIndivid;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelGRBAutoMethod;
    }
}
