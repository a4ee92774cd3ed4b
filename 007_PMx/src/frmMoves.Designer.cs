using C1.Win.C1FlexGrid;

namespace PMx
{
	partial class frmMoves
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
			this.fgMoves = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.btnApplyMoveEdits = new System.Windows.Forms.Button();
			this.btnCancelMoveEdit = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.fgMoves)).BeginInit();
			this.SuspendLayout();
			// 
			// fgMoves
			// 
			this.fgMoves.AllowAddNew = true;
			this.fgMoves.AllowDelete = true;
			this.fgMoves.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:62;}\t";
			this.fgMoves.Location = new System.Drawing.Point(16, 15);
			this.fgMoves.Margin = new System.Windows.Forms.Padding(4);
			this.fgMoves.Name = "fgMoves";
			this.fgMoves.Rows.DefaultSize = 19;
			this.fgMoves.Size = new System.Drawing.Size(1256, 240);
			this.fgMoves.TabIndex = 0;
			this.fgMoves.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fgMoves_BeforeEdit);
			// 
			// btnApplyMoveEdits
			// 
			this.btnApplyMoveEdits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btnApplyMoveEdits.AutoSize = true;
			this.btnApplyMoveEdits.Location = new System.Drawing.Point(845, 266);
			this.btnApplyMoveEdits.Margin = new System.Windows.Forms.Padding(4);
			this.btnApplyMoveEdits.Name = "btnApplyMoveEdits";
			this.btnApplyMoveEdits.Size = new System.Drawing.Size(111, 30);
			this.btnApplyMoveEdits.TabIndex = 16;
			this.btnApplyMoveEdits.Text = "Apply changes";
			this.btnApplyMoveEdits.UseVisualStyleBackColor = true;
			this.btnApplyMoveEdits.Click += new System.EventHandler(this.btnApplyMoveEdits_Click);
			// 
			// btnCancelMoveEdit
			// 
			this.btnCancelMoveEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancelMoveEdit.AutoSize = true;
			this.btnCancelMoveEdit.Location = new System.Drawing.Point(1151, 266);
			this.btnCancelMoveEdit.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancelMoveEdit.Name = "btnCancelMoveEdit";
			this.btnCancelMoveEdit.Size = new System.Drawing.Size(111, 30);
			this.btnCancelMoveEdit.TabIndex = 17;
			this.btnCancelMoveEdit.Text = "Cancel";
			this.btnCancelMoveEdit.UseVisualStyleBackColor = true;
			this.btnCancelMoveEdit.Click += new System.EventHandler(this.btnCancelMoveEdit_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 282);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(302, 17);
			this.label1.TabIndex = 18;
			this.label1.Text = "Remove DateIn to delete the record in that row";
			// 
			// frmMoves
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1284, 313);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnCancelMoveEdit);
			this.Controls.Add(this.btnApplyMoveEdits);
			this.Controls.Add(this.fgMoves);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "frmMoves";
			this.ShowIcon = false;
			this.Text = "Move records";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMoves_KeyUp);
			((System.ComponentModel.ISupportInitialize)(this.fgMoves)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private C1FlexGrid fgMoves;
		private System.Windows.Forms.Button btnApplyMoveEdits;
		private System.Windows.Forms.Button btnCancelMoveEdit;
		private System.Windows.Forms.Label label1;
	}
}
