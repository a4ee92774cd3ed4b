/*
 * Shows the results held in a MateRxApp.MateRxType in one of two read-only grids, and the user
 * picks which one with two radio buttons. The constructor stores the project and the result
 * object, builds the controls, and then calls PickGrid. PickGrid hides one grid and rebuilds the
 * other from m_MateRx every time the choice changes. The bin grid holds four six-row blocks of
 * per-bin statistics plus a row of MSI counts, and the individual grid has one row per pair.
 * Labels come from the project's StringLibrary, Export hands the grid that is showing to
 * frmGenetics.ExportTable, and F1 opens help.
 */
using C1.Win.C1FlexGrid;
using Demography;
using PMxCoreData;
using System;
using System.Collections.Generic;

namespace PMx
{

    public class frmMateRxViewAdvancedSettings : System.Windows.Forms.Form
    {
        System.ComponentModel.IContainer components;
        System.Windows.Forms.Panel panel1;
        C1.Win.C1FlexGrid.C1FlexGrid fgMateRxAdvancedSettingsBins;
        System.Windows.Forms.Button btnMateRxAdvancedSettingsExport;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.RadioButton rbMateRxAdvancedIndividualData;
        System.Windows.Forms.RadioButton rbMateRxAdvancedSettingsBins;
        private PMxProject m_Project;
        private MateRxApp.MateRxType m_MateRx;
        /// <summary>
        /// Loop counter used by ShowIndividualDataGrid; ShowBinGrid declares its own local i, which
        /// hides this field.
        /// </summary>
        private int i;
        C1.Win.C1FlexGrid.C1FlexGrid fgMateRxIndividualData;
        System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Both fields must be set before PickGrid runs, because PickGrid reads them straight away
        /// to fill the first grid. InitializeComponent checks the bin radio button, so the form
        /// opens on the bin grid.
        /// </summary>
        public frmMateRxViewAdvancedSettings(PMxProject proj, MateRxApp.MateRxType mateRx)
        {
            m_Project = proj;
            m_MateRx = mateRx;

            InitializeComponent();
            PickGrid();
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so F1 reaches this handler even when a child
        /// control has focus.
        /// </summary>
        private void frmMateRxViewAdvancedSettings_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                PMxCoreData.PMxHelp.LaunchHelp("MateRxViewAdvancedSettings");
            }
        }
        /// <summary>
        /// Both grids are docked to fill the same panel, so the one made visible is the only one on
        /// screen. That grid is refilled from scratch on each call.
        /// </summary>
        private void PickGrid()
        {
            if (rbMateRxAdvancedSettingsBins.Checked == true)
            {
                fgMateRxIndividualData.Visible = false;
                fgMateRxAdvancedSettingsBins.Visible = true;
                ShowBinGrid();
            }
            else
            {
                fgMateRxAdvancedSettingsBins.Visible = false;
                fgMateRxIndividualData.Visible = true;
                ShowIndividualDataGrid();
            }
        }
        private void ShowIndividualDataGrid()
        {
            C1.Win.C1FlexGrid.C1FlexGrid g = fgMateRxIndividualData;
            // The 14 columns match the 14 header labels below. Cols.Fixed = 0 leaves no row-header
            // column, and the one extra row is the header, so an empty pair list shows only the
            // header.
            g.Cols.Count = 14;
            g.Rows.Count = m_MateRx.plMateRxPairs.Count + 1;
            g.Rows.Fixed = 1;
            g.Cols.Fixed = 0;
            int j = 0;
            // j is post-incremented on each assignment, which walks across the columns in order.
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Sire");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Dam");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Sire") + " MK";
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Dam") + " MK";
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("% Known");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Delta GD");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("GV Diff");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("F");
            g[0, j++] = "MK " + m_Project.StringLibrary.LookupValueFromKey("Offspring");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Rank GD");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Rank Diff");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Rank F");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("MSI");
            g[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Ext. MSI");
            int r = 1;
            // r moves on only at the last cell of a row, so each pair fills exactly one row,
            // starting at row 1.
            List<MateRxApp.MSIType>.Enumerator plMr = m_MateRx.plMateRxPairs.GetEnumerator();
            while (plMr.MoveNext() == true)
            {
                j = 0;
                g[r, j++] = plMr.Current.Sire.ID;
                g[r, j++] = plMr.Current.Dam.ID;
                g[r, j++] = plMr.Current.Sire.MKDynamic.ToString("0.00000");
                g[r, j++] = plMr.Current.Dam.MKDynamic.ToString("0.00000");
                g[r, j++] = plMr.Current.Known.ToString("0.00");
                g[r, j++] = plMr.Current.Delta_gd.ToString("0.00000");
                g[r, j++] = plMr.Current.GV_Diff.ToString("0.00000");
                g[r, j++] = plMr.Current.F.ToString("0.000");
                g[r, j++] = plMr.Current.GVOffspring.ToString("0.00000");
                // Rank entries 0, 1 and 2 go under the Rank GD, Rank Diff and Rank F headers, in
                // that order.
                g[r, j++] = plMr.Current.Rank[0].ToString();
                g[r, j++] = plMr.Current.Rank[1].ToString();
                g[r, j++] = plMr.Current.Rank[2].ToString();
                g[r, j++] = plMr.Current._MSI;
                g[r++, j++] = plMr.Current.MSIe.ToString("0.0000");
            }
            for (i = 0; i < g.Cols.Count; i++)
            {
                g.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
            }
            g.AutoSizeCols();
        }
        private void ShowBinGrid()
        {
            int i;
            C1.Win.C1FlexGrid.C1FlexGrid g = fgMateRxAdvancedSettingsBins;
            // Column 0 holds labels, columns 1 to 3 hold beneficial bins, column 4 the break
            // point, columns 5 to 7 detrimental bins and column 8 the no-way point. The 27 rows
            // are two header rows, four blocks starting at rows 2, 8, 14 and 20, and the MSI row
            // 26.
            g.Cols.Count = 9;
            g.Rows.Count = 27;
            g.Rows.Fixed = 2;
            // The same text goes into three neighbouring cells so that FixedOnly merging draws it
            // as one header spanning those columns.
            g[0, 3] = g[0, 2] = g[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Beneficial");

            g[0, 7] = g[0, 6] = g[0, 5] = m_Project.StringLibrary.LookupValueFromKey("Detrimental");

            g.AllowMerging = AllowMergingEnum.FixedOnly;
            for (i = 1; i < 4; i++)
            {
                g[1, i] = i.ToString();
            }
            // Columns 5 to 7 get the numbers 4 to 6, skipping column 4, which holds the break
            // point label; for example, i = 4 writes "4" into column 5.
            for (i = 4; i < 7; i++)
            {
                g[1, i + 1] = i.ToString();
            }
            g[1, 4] = m_Project.StringLibrary.LookupValueFromKey("Break Point");
            g[1, 8] = m_Project.StringLibrary.LookupValueFromKey("No Way");

            // Each block has a title row at i*6+2 and then four data rows; i = 0 gives rows 3 to
            // 6, and i = 3 gives rows 21 to 24.
            for (i = 0; i < 4; i++)
            {
                g[i * 6 + 3, 0] = m_Project.StringLibrary.LookupValueFromKey("Percentiles");
                g[i * 6 + 4, 0] = m_Project.StringLibrary.LookupValueFromKey("Value");
                g[i * 6 + 5, 0] = "#";
                g[i * 6 + 6, 0] = "%";
            }
            g[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Delta Gene Diversity");
            g[8, 0] = m_Project.StringLibrary.LookupValueFromKey("Difference in GV");
            g[14, 0] = m_Project.StringLibrary.LookupValueFromKey("Inbr. Coefficient");
            g[20, 0] = m_Project.StringLibrary.LookupValueFromKey("Unknown Pedigree");


            // Starting rows 3, 9, 15 and 21 sit one row below the matching block titles set just
            // above.
            fillGrid(3, m_MateRx.GetBinCounts.GetBinCounts_Delta_GD, m_MateRx.Delta_GD_Bin.BinP, m_MateRx.Delta_GD_Bin.BinV,
                    m_MateRx.Delta_GD_Bin.BreakPoint, m_MateRx.Delta_GD_Bin.NoWayPoint);
            fillGrid(9, m_MateRx.GetBinCounts.GetBinCounts_GC_Diff, m_MateRx.GV_Diff_Bin.BinP, m_MateRx.GV_Diff_Bin.BinV,
                  m_MateRx.GV_Diff_Bin.BreakPoint, m_MateRx.GV_Diff_Bin.NoWayPoint);
            fillGrid(15, m_MateRx.GetBinCounts.GetBinCounts_F, m_MateRx.F_Bin.BinP, m_MateRx.F_Bin.BinV,
                  m_MateRx.F_Bin.BreakPoint, m_MateRx.F_Bin.NoWayPoint);
            fillGrid(21, m_MateRx.GetBinCounts.GetBinCounts_Unknown, m_MateRx.Unknown_Bin.BinP, m_MateRx.Unknown_Bin.BinV,
                  m_MateRx.Unknown_Bin.BreakPoint, m_MateRx.Unknown_Bin.NoWayPoint);

            g[26, 0] = m_Project.StringLibrary.LookupValueFromKey("MSI Value");
            // The seven MSI counts fill columns 1 to 3 and 5 to 8, skipping the break point column
            // 4.
            g[26, 1] = m_MateRx.GetBinCounts.GetBinCounts_MSI[0].ToString();
            g[26, 2] = m_MateRx.GetBinCounts.GetBinCounts_MSI[1].ToString();
            g[26, 3] = m_MateRx.GetBinCounts.GetBinCounts_MSI[2].ToString();
            g[26, 5] = m_MateRx.GetBinCounts.GetBinCounts_MSI[3].ToString();
            g[26, 6] = m_MateRx.GetBinCounts.GetBinCounts_MSI[4].ToString();
            g[26, 7] = m_MateRx.GetBinCounts.GetBinCounts_MSI[5].ToString();
            g[26, 8] = m_MateRx.GetBinCounts.GetBinCounts_MSI[6].ToString();
            g.Cols[0].TextAlignFixed = TextAlignEnum.RightBottom;
            for (i = 1; i < g.Cols.Count; i++)
            {
                g.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
                g.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            }
            g.AutoSizeCols();
        }

        /// <summary>
        /// Writes one metric block starting at row r. The six bins j = 0 to 5 go to columns 1, 2,
        /// 3, 5, 6 and 7, and the rows hold, in order, the percentile, the bin value, the count and
        /// that count's share of the total. bincount, BinP and BinV each need at least six entries,
        /// and sum_count totals every entry of bincount.
        /// </summary>
        private void fillGrid(int r, int[] bincount, double[] BinP, double[] BinV, double breakpoint, double noway)
        {
            int c;
            double sum_count, sum_P;
            C1.Win.C1FlexGrid.C1FlexGrid g = fgMateRxAdvancedSettingsBins;
            for (int j = 0; j < 6; j++)
            {
                if (j < 3)
                {
                    c = j + 1;
                }
                else
                {
                    c = j + 2;
                }
                sum_count = Tools.SumOf(bincount);
                g[r, c] = BinP[j].ToString("0.00");
                g[r + 1, c] = BinV[j].ToString("0.00000");
                g[r + 2, c] = bincount[j].ToString();
                // The share is a fraction, not multiplied by 100; counts {2,3,5,0,0,0} give 10 in
                // total and 0.20 in the first cell. If every count is zero, the double division
                // gives NaN.
                sum_P = (double)bincount[j] / sum_count;
                g[r + 3, c] = sum_P.ToString("0.00");
            }
            // The break point and no-way values go only into the value row, in the two columns the
            // bin loop skips.
            g[r + 1, 4] = breakpoint.ToString("0.00000");
            g[r + 1, 8] = noway.ToString("0.00000");
        }

        /// <summary>
        /// Exports whichever grid matches the radio button, which is the grid PickGrid last made
        /// visible.
        /// </summary>
        private void btnMateRxAdvancedSettingsExport_Click(object sender, EventArgs e)
        {
            if (rbMateRxAdvancedSettingsBins.Checked == true)
            {
                frmGenetics.ExportTable(fgMateRxAdvancedSettingsBins);
            }
            else
            {
                frmGenetics.ExportTable(fgMateRxIndividualData);
            }
        }

        /// <summary>
        /// Only this radio button is wired. Both buttons share a group box, so any change of choice
        /// also changes this button's state, and PickGrid runs once per switch.
        /// </summary>
        private void rbMateRxAdvancedIndividualData_CheckedChanged(object sender, EventArgs e)
        {
            PickGrid();
        }

        private void btnMateRxEditAdvanced_Click(object sender, EventArgs e)
        {
            Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMateRxViewAdvancedSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.fgMateRxIndividualData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fgMateRxAdvancedSettingsBins = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btnMateRxAdvancedSettingsExport = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbMateRxAdvancedIndividualData = new System.Windows.Forms.RadioButton();
            this.rbMateRxAdvancedSettingsBins = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxIndividualData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxAdvancedSettingsBins)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.fgMateRxIndividualData);
            this.panel1.Controls.Add(this.fgMateRxAdvancedSettingsBins);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1041, 468);
            this.panel1.TabIndex = 0;
            // 
            // fgMateRxIndividualData
            // 
            this.fgMateRxIndividualData.AllowEditing = false;
            this.fgMateRxIndividualData.ColumnInfo = "10,1,0,0,0,90,Columns:0{Caption:\"Sire\";Style:\"BackColor:Window;\";}\t1{Caption:\"%" +
    " known\";}\t2{Caption:\"Dam\";}\t3{Caption:\"% known\";}\t4{Caption:\"dGD\";}\t5{Capti" +
    "on:\"GV Diff\";}\t6{Caption:\"F\";}\t";
            this.fgMateRxIndividualData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgMateRxIndividualData.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMateRxIndividualData.Location = new System.Drawing.Point(0, 0);
            this.fgMateRxIndividualData.Margin = new System.Windows.Forms.Padding(4);
            this.fgMateRxIndividualData.Name = "fgMateRxIndividualData";
            this.fgMateRxIndividualData.Rows.DefaultSize = 23;
            this.fgMateRxIndividualData.Size = new System.Drawing.Size(1041, 468);
            this.fgMateRxIndividualData.StyleInfo = resources.GetString("fgMateRxIndividualData.StyleInfo");
            this.fgMateRxIndividualData.TabIndex = 3;
            // 
            // fgMateRxAdvancedSettingsBins
            // 
            this.fgMateRxAdvancedSettingsBins.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgMateRxAdvancedSettingsBins.AllowEditing = false;
            this.fgMateRxAdvancedSettingsBins.ColumnInfo = resources.GetString("fgMateRxAdvancedSettingsBins.ColumnInfo");
            this.fgMateRxAdvancedSettingsBins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgMateRxAdvancedSettingsBins.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMateRxAdvancedSettingsBins.Location = new System.Drawing.Point(0, 0);
            this.fgMateRxAdvancedSettingsBins.Margin = new System.Windows.Forms.Padding(4);
            this.fgMateRxAdvancedSettingsBins.Name = "fgMateRxAdvancedSettingsBins";
            this.fgMateRxAdvancedSettingsBins.Rows.DefaultSize = 23;
            this.fgMateRxAdvancedSettingsBins.Size = new System.Drawing.Size(1041, 468);
            this.fgMateRxAdvancedSettingsBins.StyleInfo = resources.GetString("fgMateRxAdvancedSettingsBins.StyleInfo");
            this.fgMateRxAdvancedSettingsBins.TabIndex = 2;
            // 
            // btnMateRxAdvancedSettingsExport
            // 
            this.btnMateRxAdvancedSettingsExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMateRxAdvancedSettingsExport.AutoSize = true;
            this.btnMateRxAdvancedSettingsExport.Location = new System.Drawing.Point(45, 23);
            this.btnMateRxAdvancedSettingsExport.Margin = new System.Windows.Forms.Padding(4);
            this.btnMateRxAdvancedSettingsExport.Name = "btnMateRxAdvancedSettingsExport";
            this.btnMateRxAdvancedSettingsExport.Size = new System.Drawing.Size(65, 30);
            this.btnMateRxAdvancedSettingsExport.TabIndex = 2;
            this.btnMateRxAdvancedSettingsExport.Text = "Export";
            this.btnMateRxAdvancedSettingsExport.UseVisualStyleBackColor = true;
            this.btnMateRxAdvancedSettingsExport.Click += new System.EventHandler(this.btnMateRxAdvancedSettingsExport_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbMateRxAdvancedIndividualData);
            this.groupBox1.Controls.Add(this.rbMateRxAdvancedSettingsBins);
            this.groupBox1.Location = new System.Drawing.Point(184, 12);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(428, 53);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display:";
            // 
            // rbMateRxAdvancedIndividualData
            // 
            this.rbMateRxAdvancedIndividualData.AutoSize = true;
            this.rbMateRxAdvancedIndividualData.Location = new System.Drawing.Point(223, 18);
            this.rbMateRxAdvancedIndividualData.Margin = new System.Windows.Forms.Padding(4);
            this.rbMateRxAdvancedIndividualData.Name = "rbMateRxAdvancedIndividualData";
            this.rbMateRxAdvancedIndividualData.Size = new System.Drawing.Size(120, 21);
            this.rbMateRxAdvancedIndividualData.TabIndex = 1;
            this.rbMateRxAdvancedIndividualData.Text = "Individual data";
            this.rbMateRxAdvancedIndividualData.UseVisualStyleBackColor = true;
            this.rbMateRxAdvancedIndividualData.CheckedChanged += new System.EventHandler(this.rbMateRxAdvancedIndividualData_CheckedChanged);
            // 
            // rbMateRxAdvancedSettingsBins
            // 
            this.rbMateRxAdvancedSettingsBins.AutoSize = true;
            this.rbMateRxAdvancedSettingsBins.Checked = true;
            this.rbMateRxAdvancedSettingsBins.Location = new System.Drawing.Point(35, 18);
            this.rbMateRxAdvancedSettingsBins.Margin = new System.Windows.Forms.Padding(4);
            this.rbMateRxAdvancedSettingsBins.Name = "rbMateRxAdvancedSettingsBins";
            this.rbMateRxAdvancedSettingsBins.Size = new System.Drawing.Size(81, 21);
            this.rbMateRxAdvancedSettingsBins.TabIndex = 0;
            this.rbMateRxAdvancedSettingsBins.TabStop = true;
            this.rbMateRxAdvancedSettingsBins.Text = "Bin data";
            this.rbMateRxAdvancedSettingsBins.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.btnMateRxAdvancedSettingsExport);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 475);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1041, 73);
            this.panel2.TabIndex = 4;
            // 
            // frmMateRxViewAdvancedSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1041, 548);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMateRxViewAdvancedSettings";
            this.ShowIcon = false;
            this.Text = "MateRx Advanced Settings";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMateRxViewAdvancedSettings_KeyUp);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxIndividualData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxAdvancedSettingsBins)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
