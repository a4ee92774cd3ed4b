namespace PMx
{
    partial class frmGRBdetails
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
            this.fgResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fgResults)).BeginInit();
            this.SuspendLayout();
            // 
            // fgResults
            // 
            this.fgResults.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgResults.AllowEditing = false;
            this.fgResults.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgResults.AutoResize = true;
            this.fgResults.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:112;Style:\"Font:Microsoft Sans Serif, 8.25pt;Margin" +
    "s:1, 0, 0, 0;TextEffect:Flat;TextDirection:Normal;Trimming:None;\";}\t";
            this.fgResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgResults.ExtendLastCol = true;
            this.fgResults.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.fgResults.Location = new System.Drawing.Point(0, 0);
            this.fgResults.Name = "fgResults";
            this.fgResults.Rows.DefaultSize = 19;
            this.fgResults.Size = new System.Drawing.Size(634, 292);
            this.fgResults.TabIndex = 1;
            // 
            // frmGRBdetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(634, 292);
            this.Controls.Add(this.fgResults);
            this.Name = "frmGRBdetails";
            this.ShowIcon = false;
            this.Text = "GRB Details";
            ((System.ComponentModel.ISupportInitialize)(this.fgResults)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid fgResults;
    }
}
