/*
 * Shows statistics for each subpopulation of the project's meta-population in two grids: a
 * per-subpopulation summary grid and a founder-by-subpopulation grid. The constructor fills the
 * summary grid once and lays out the founder grid. It stores each SubPopulation object in a hidden
 * last column and each Founder in a hidden last row, so later code can read them back from cells.
 * Picking an entry in the combo box runs fillFounderStats, which rewrites the founder cells with
 * the chosen statistic and may reveal founder columns the constructor hid. Two buttons export
 * either grid through frmGenetics.ExportTable.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Genetics;
using PMxCoreData;

namespace PMx
{
	public class frmMetaStats : Form
	{
		private PMxProject m_Project;
		private System.ComponentModel.IContainer components;
		private MetaPopulation m_metapop;
		private Panel panel1;
		private Button button1;
		private SplitContainer splitContainer1;
		private Button button2;
		private C1FlexGrid fgMetaFounders;
		private ComboBox cboFounderStat;
		private Label label31;
		private C1FlexGrid fgMetaPopList;

		public frmMetaStats(PMxProject prj)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_Project = prj;
			m_metapop = prj.GenMetaPopulation;
			// These adjustments run after InitializeComponent: the label is placed 8 pixels left
			// of the combo box, and button2 starts at half the panel's width.
			cboFounderStat.Anchor = AnchorStyles.Right;
			label31.Left = cboFounderStat.Left - label31.Width - 8;
			button2.Left = (panel1.Right - panel1.Left) / 2;
			// Column 13 carries the SubPopulation object written for each row, so it is kept out
			// of view.
			fgMetaPopList.Cols[13].Visible = false;

			// populate grids 
			fgMetaPopList.Rows.Count = m_metapop.SubPops.Count + 1;

			fgMetaPopList[0, 1] = m_Project.StringLibrary.LookupValueFromKey("N");
			fgMetaPopList[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Founders");
			fgMetaPopList[0, 3] = m_Project.StringLibrary.LookupValueFromKey("Pot.Fndrs");
			fgMetaPopList[0, 4] = m_Project.StringLibrary.LookupValueFromKey("AnalyticKnown");
			fgMetaPopList[0, 5] = m_Project.StringLibrary.LookupValueFromKey("Certainty");
			fgMetaPopList[0, 6] = m_Project.StringLibrary.LookupValueFromKey("GD");
			fgMetaPopList[0, 7] = m_Project.StringLibrary.LookupValueFromKey("GV");
			fgMetaPopList[0, 8] = m_Project.StringLibrary.LookupValueFromKey("MK");
            fgMetaPopList[0, 9] = m_Project.StringLibrary.LookupValueFromKey("FGE");
            fgMetaPopList[0, 10] = m_Project.StringLibrary.LookupValueFromKey("Mean F");
			fgMetaPopList[0, 11] = m_Project.StringLibrary.LookupValueFromKey("FGS");
			fgMetaPopList[0, 12] = m_Project.StringLibrary.LookupValueFromKey("Pot. FGS");

            double rrr;
			for(int p=0; p<m_metapop.SubPops.Count; p++)
			{
				fgMetaPopList[p + 1, 0] = m_metapop.SubPops[p].Name;
				fgMetaPopList[p + 1, 1] = m_metapop.SubPops[p].N.ToString();
				fgMetaPopList[p + 1, 2] = m_metapop.SubPops[p].NumFounders.ToString();
				fgMetaPopList[p + 1, 3] = m_metapop.SubPops[p].NumPotFounders.ToString();
				fgMetaPopList[p + 1, 4] = m_metapop.SubPops[p].AnalKnown.ToString("0.0000");
				fgMetaPopList[p + 1, 5] = m_metapop.SubPops[p].Certainty.ToString("0.0000");
				fgMetaPopList[p + 1, 6] = m_metapop.SubPops[p].GeneDiversity.ToString("0.0000");
				fgMetaPopList[p + 1, 7] = m_metapop.SubPops[p].GeneValue.ToString("0.0000");
                // The MK column is derived as 1 minus gene diversity, e.g. a GD of 0.9500 gives
                // 0.0500.
                rrr = 1 - m_metapop.SubPops[p].GeneDiversity;
				fgMetaPopList[p + 1, 8] = rrr.ToString("0.0000");
				fgMetaPopList[p + 1, 9] = m_metapop.SubPops[p].FounderGenomeEquivalents.ToString("0.000");
				fgMetaPopList[p + 1, 10] = m_metapop.SubPops[p].MeanInbreeding.ToString("0.0000");
				fgMetaPopList[p + 1, 11] = m_metapop.SubPops[p].FounderGenomesSurviving.ToString("0.000");
				fgMetaPopList[p + 1, 12] = m_metapop.SubPops[p].PotFounderGenomesSurviving.ToString("0.000");
				fgMetaPopList[p + 1, 13] = m_metapop.SubPops[p];
			}

			// The GV column is shown only when the population reports usingVx.
			if (m_Project.GenPopulation.usingVx)
				fgMetaPopList.Cols[7].Visible = true;
			else
				fgMetaPopList.Cols[7].Visible = false;

			// Potential-founder columns 3 and 12 are shown only when there are current potential
			// founders.
			if (m_Project.GenPopulation.NumPotentialFoundersCurrent > 0)
			{
				fgMetaPopList.Cols[3].Visible = true;
				fgMetaPopList.Cols[12].Visible = true;
			}
			else
			{
				fgMetaPopList.Cols[3].Visible = false;
				fgMetaPopList.Cols[12].Visible = false;
			}

			// Layout is a label column, one column per founder and a hidden last column of
			// SubPopulation objects; rows are a header, one per subpopulation and a hidden last
			// row of Founder objects. For example, 3 subpopulations and 10 founders give 5 rows
			// and 12 columns.
			fgMetaFounders.Rows.Count = m_metapop.SubPops.Count + 2;
			fgMetaFounders.Cols.Count = m_Project.GenPopulation.FounderList.Count + 2;
			fgMetaFounders[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Founders") + " >";

			for(int f=0; f<m_Project.GenPopulation.FounderList.Count; f++)
			{
				Founder thefndr = m_Project.GenPopulation.FounderList[f];
				fgMetaFounders[0, f + 1] = thefndr.GetIDPadU();
				fgMetaFounders[fgMetaFounders.Rows.Count - 1, f + 1] = thefndr;

				// A founder column starts hidden if the founder is dead with no positive
				// contribution under the active assumption, or if KinshipWt is 0 and the founder
				// is not wild.
				if (!thefndr.Alive && thefndr.GetKContribution(m_Project.GenPopulation.ActiveProbAssumption) <= 0)
					fgMetaFounders.Cols[f + 1].Visible = false;
				else if (m_Project.GenPopulation.KinshipWt == 0 && !thefndr.isWild)
					fgMetaFounders.Cols[f + 1].Visible = false;
				else
					fgMetaFounders.Cols[f + 1].Visible = true;
			}

			for(int p=0; p<m_metapop.SubPops.Count; p++)
			{
				fgMetaFounders[p + 1, 0] = m_metapop.SubPops[p].Name;
				fgMetaFounders[p + 1, fgMetaFounders.Cols.Count - 1] = m_metapop.SubPops[p];
			}

			fgMetaFounders.Cols[fgMetaFounders.Cols.Count - 1].Visible = false;
			fgMetaFounders.Rows[fgMetaFounders.Rows.Count - 1].Visible = false;

			cboFounderStat.Items.Clear();
			cboFounderStat.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Contribution"));
			cboFounderStat.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Representation"));
            cboFounderStat.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Retention"));
            cboFounderStat.Items.Add(m_Project.StringLibrary.LookupValueFromKey("PotentialRetention"));
			cboFounderStat.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Descendants"));
			// This must follow the grid setup: after Clear the index is -1, so setting it to 0
			// raises SelectedIndexChanged, and fillFounderStats then reads the hidden row and
			// column filled above.
			cboFounderStat.SelectedIndex = 0;

			m_Project.StringLibrary.SetStringsForForm(this);
		}

		#region Clean Up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		private void button1_Click(object sender, EventArgs e)
		{
			frmGenetics.ExportTable(fgMetaPopList);
		}
			
		private void button2_Click(object sender, EventArgs e)
		{
			// In string-editing mode editPMxBtn may consume the click; when it returns true, no
			// export happens.
			if(m_Project.edittingPMxStrings && sender != null)
			{
				if(m_Project.editPMxBtn(this.Name, (Button)sender))
					return;
			}
			frmGenetics.ExportTable(fgMetaFounders);
		}

		/// <summary>
		/// Rewrites every founder cell for every subpopulation with the statistic named by the
		/// combo box. It reads the SubPopulation and Founder objects back from the hidden last
		/// column and row.
		/// </summary>
		private void fillFounderStats()
		{
			for(int p=0; p<m_metapop.SubPops.Count; p++)
			{
				SubPopulation aPop = (SubPopulation)fgMetaFounders[p + 1, fgMetaFounders.Cols.Count - 1];
				for(int f = 0; f < m_Project.GenPopulation.FounderList.Count; f++)
				{
					// The combo text is matched against the same looked-up strings the constructor
					// added; any text that matches none of the four falls through to
					// contributions.
					if(cboFounderStat.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("Representation")) == 0)
						fgMetaFounders[p + 1, f + 1] = aPop.FounderRepresentations[f].ToString("0.0000");
					else if(cboFounderStat.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("Descendants")) == 0)
						fgMetaFounders[p + 1, f + 1] = aPop.FounderDescendants[f].ToString();
					else if(cboFounderStat.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("PotentialRetention")) == 0)
						fgMetaFounders[p + 1, f + 1] = aPop.FounderPotRetention[f].ToString("0.000");
					else if(cboFounderStat.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("Retention")) == 0)
						fgMetaFounders[p + 1, f + 1] = aPop.FounderRetention[f].ToString("0.000");
					else
						fgMetaFounders[p + 1, f + 1] = aPop.FounderContributions[f].ToString("0.000");

					Founder aFndr = (Founder)fgMetaFounders[fgMetaFounders.Rows.Count - 1, f + 1];
					// This step only reveals columns and never hides them again, so a column shown
					// for one statistic stays shown. A column appears when this subpopulation has
					// a positive contribution from, or contains, the founder, and kinship weight
					// is positive or the founder is wild.
					if(!fgMetaFounders.Cols[f + 1].Visible)
					{
						if((aPop.FounderContributions[f] > 0 || aPop.Members.Contains(aFndr)) &&
							(m_Project.GenPopulation.KinshipWt > 0 || aFndr.isWild))
							fgMetaFounders.Cols[f + 1].Visible = true;
					}
				}
			}
		}

		private void cboFounderStat_SelectedIndexChanged(object sender, EventArgs e)
		{
			fillFounderStats();
		}

		/// <summary>
		/// Only fgMetaFounders is wired to this handler; it passes the grid to editPMxGrid only in
		/// string-editing mode.
		/// </summary>
		private void fg_Click(object sender, EventArgs e)
		{
			if(m_Project.edittingPMxStrings && sender != null)
				m_Project.editPMxGrid(this.Name, (C1.Win.C1FlexGrid.C1FlexGrid)sender);
		}

		/// <summary>
		/// Builds the panel, combo box, buttons and the split container holding both grids. The
		/// constructor moves the label and button2 after this runs.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMetaStats));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label31 = new System.Windows.Forms.Label();
			this.cboFounderStat = new System.Windows.Forms.ComboBox();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.fgMetaPopList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.fgMetaFounders = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fgMetaFounders)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.label31);
			this.panel1.Controls.Add(this.cboFounderStat);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 501);
			this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1597, 76);
			this.panel1.TabIndex = 1;
			// 
			// label31
			// 
			this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label31.AutoSize = true;
			this.label31.Location = new System.Drawing.Point(1272, 24);
			this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(161, 17);
			this.label31.TabIndex = 25;
			this.label31.Text = "Founder data to display:";
			// 
			// cboFounderStat
			// 
			this.cboFounderStat.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.cboFounderStat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFounderStat.FormattingEnabled = true;
			this.cboFounderStat.Location = new System.Drawing.Point(1440, 18);
			this.cboFounderStat.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.cboFounderStat.Name = "cboFounderStat";
			this.cboFounderStat.Size = new System.Drawing.Size(140, 24);
			this.cboFounderStat.TabIndex = 24;
			this.cboFounderStat.SelectedIndexChanged += new System.EventHandler(this.cboFounderStat_SelectedIndexChanged);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(835, 9);
			this.button2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(65, 30);
			this.button2.TabIndex = 19;
			this.button2.Text = "Export";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.button1.Location = new System.Drawing.Point(16, 9);
			this.button1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(65, 30);
			this.button1.TabIndex = 18;
			this.button1.Text = "Export";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.fgMetaPopList);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.fgMetaFounders);
			this.splitContainer1.Size = new System.Drawing.Size(1597, 501);
			this.splitContainer1.SplitterDistance = 829;
			this.splitContainer1.SplitterWidth = 5;
			this.splitContainer1.TabIndex = 4;
			this.splitContainer1.TabStop = false;
			// 
			// fgMetaPopList
			// 
			this.fgMetaPopList.AllowEditing = false;
			this.fgMetaPopList.ColumnInfo = resources.GetString("fgMetaPopList.ColumnInfo");
			this.fgMetaPopList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgMetaPopList.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.fgMetaPopList.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgMetaPopList.Location = new System.Drawing.Point(0, 0);
			this.fgMetaPopList.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.fgMetaPopList.Name = "fgMetaPopList";
			this.fgMetaPopList.Rows.DefaultSize = 23;
			this.fgMetaPopList.Size = new System.Drawing.Size(829, 501);
			this.fgMetaPopList.StyleInfo = resources.GetString("fgMetaPopList.StyleInfo");
			this.fgMetaPopList.TabIndex = 5;
			this.fgMetaPopList.TabStop = false;
			// 
			// fgMetaFounders
			// 
			this.fgMetaFounders.AllowEditing = false;
			this.fgMetaFounders.AutoResize = true;
			this.fgMetaFounders.ColumnInfo = resources.GetString("fgMetaFounders.ColumnInfo");
			this.fgMetaFounders.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fgMetaFounders.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this.fgMetaFounders.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.fgMetaFounders.Location = new System.Drawing.Point(0, 0);
			this.fgMetaFounders.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.fgMetaFounders.Name = "fgMetaFounders";
			this.fgMetaFounders.Rows.DefaultSize = 23;
			this.fgMetaFounders.Size = new System.Drawing.Size(763, 501);
			this.fgMetaFounders.StyleInfo = resources.GetString("fgMetaFounders.StyleInfo");
			this.fgMetaFounders.TabIndex = 7;
			this.fgMetaFounders.TabStop = false;
			this.fgMetaFounders.Click += new System.EventHandler(this.fg_Click);
			// 
			// frmMetaStats
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1597, 577);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "frmMetaStats";
			this.Text = "Management Sets Statistics";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fgMetaFounders)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
