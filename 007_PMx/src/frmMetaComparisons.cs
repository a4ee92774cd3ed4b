/*
 * Lists the meta population's subpopulations and shows a pairwise matrix for whichever rows the
 * user selects. The constructor fills the left grid with name, N and GD, and keeps each
 * subpopulation object in a hidden extra column. It then selects every row and builds the matrix.
 * After that, each selection change rebuilds the right grid from MetaMatrix. Cells below the
 * diagonal get the "Fst" style and cells above it get the "MKb" style. IsLoading stops rebuilds
 * while the list is still being filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;
using System.Text;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public class frmMetaComparisons : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private PMxProject m_Project;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private C1FlexGrid fgCompare;
        private Panel panel2;
        private Label label2;
        private Panel pnlLegendMKb;
        private Label label1;
        private Panel pnlLegendFst;
        private Button btnSelectionUnselectedExort;
        private Button button1;
        private C1FlexGrid fgMetaPopList;
        /// <summary>
        /// Stays true until the constructor has filled and selected the list, so SelChange events
        /// raised along the way do not rebuild the matrix from partial rows.
        /// </summary>
        private bool IsLoading = true;

        public frmMetaComparisons(PMxProject prj)
        {
            InitializeComponent();
            m_Project = prj;

            //Load in the pop names.
            fgMetaPopList.Cols.Count++;
            fgMetaPopList.Cols[fgMetaPopList.Cols.Count - 1].Visible = false;
            // One fixed header row plus one row per subpopulation, so grid row i+1 holds
            // subpopulation i; UpdateCompare depends on this offset.
            fgMetaPopList.Rows.Count = m_Project.GenMetaPopulation.SubPops.Count + 1;
            for(int i=0;i<m_Project.GenMetaPopulation.SubPops.Count; i++)
            {
                fgMetaPopList[i + 1, 0] = m_Project.GenMetaPopulation.SubPops[i].Name;
                fgMetaPopList[i + 1, 1] = m_Project.GenMetaPopulation.SubPops[i].N.ToString();
                fgMetaPopList[i + 1, 2] = m_Project.GenMetaPopulation.SubPops[i].GeneDiversity.ToString("0.0000");
                fgMetaPopList[i + 1, fgMetaPopList.Cols.Count - 1] = m_Project.GenMetaPopulation.SubPops[i];
            }
            // Selecting all data rows in ListBox selection mode makes the first matrix cover every
            // subpopulation.
            fgMetaPopList.Select(1, 0, fgMetaPopList.Rows.Count - 1, fgMetaPopList.Cols.Count - 1);
            this.IsLoading = false;

            // The legend swatches copy the grid style colours so they always match the coloured
            // cells.
            pnlLegendFst.BackColor = fgCompare.Styles["Fst"].BackColor;
            pnlLegendMKb.BackColor = fgCompare.Styles["MKb"].BackColor;
            this.UpdateCompare();

            m_Project.StringLibrary.SetStringsForForm(this);

        }

        #region Event Handlers

        private void frmMetaComparisons_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
			{
                PMxHelp.LaunchHelp("MetaComparisons");
            }
        }

        private void fgMetaPopList_SelChange(object sender, EventArgs e)
        {
            if (!IsLoading)
            {
                this.UpdateCompare();
            }
        }
        private void UpdateCompare()
        {
            // With fewer than two rows selected there is no pair to compare, so the grid shrinks
            // to its single header cell.
            if (fgMetaPopList.Rows.Selected.Count < 2)
            {
                fgCompare.Rows.Count = 1;
                fgCompare.Cols.Count = 1;
                return;
            }
            
            fgCompare.Rows.Fixed = 1;
            fgCompare.Cols.Fixed = 1;
            // The grid is square and sized for the selection, e.g. 3 selected rows give 4 rows by
            // 4 columns, with names in row 0 and column 0.
            fgCompare.Cols.Count = fgCompare.Rows.Count = fgMetaPopList.Rows.Selected.Count + 1;
            for (int i = 0; i < fgMetaPopList.Rows.Selected.Count; i++)
            {
                fgCompare[0, i + 1] = fgCompare[i + 1, 0] = fgMetaPopList[fgMetaPopList.Rows.Selected[i].Index, 0];
            }
            for (int i = 0; i < fgMetaPopList.Rows.Selected.Count; i++)
            {
                for (int j = 0; j < fgMetaPopList.Rows.Selected.Count; j++)
                {
                    if (i == j)
                    {
                        fgCompare[i + 1, j + 1] = "";
                        fgCompare.SetCellStyle(i + 1, j + 1, fgCompare.Styles["Normal"]);
                    }
                    else
                    {
                        // Subtracting 1 from a grid row index gives the subpopulation index, e.g.
                        // selected rows 2 and 4 read MetaMatrix[1,3] and MetaMatrix[3,1].
                        fgCompare[i + 1, j + 1] = m_Project.GenMetaPopulation.MetaMatrix[fgMetaPopList.Rows.Selected[i].Index - 1, fgMetaPopList.Rows.Selected[j].Index - 1].ToString("0.0000");
                        // The two triangles hold different measures from MetaMatrix, so the cell's
                        // side of the diagonal decides its style.
                        if (i > j)
                        {
                            fgCompare.SetCellStyle(i + 1, j + 1, fgCompare.Styles["Fst"]);
                        }
                        else
                        {
                            fgCompare.SetCellStyle(i + 1, j + 1, fgCompare.Styles["MKb"]);
                        }
                    }
                }
            }
            // Columns are sized after all cells are filled so the widths fit the longest name and
            // value.
            fgCompare.AutoSizeCols();
            for (int i = 0; i < fgCompare.Cols.Count; i++)
            {
                fgCompare.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                fgCompare.Cols[i].TextAlignFixed = TextAlignEnum.LeftCenter;
            }

        }

        private void btnSelectionUnselectedExort_Click(object sender, EventArgs e)
        {
            // Exports the comparison matrix as currently shown, which is a single cell when fewer
            // than two rows are selected.
            frmGenetics.ExportTable(fgCompare);
        }

        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Exports the population list grid.
            frmGenetics.ExportTable(fgMetaPopList);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMetaComparisons));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.fgMetaPopList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fgCompare = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnSelectionUnselectedExort = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlLegendMKb = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlLegendFst = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgCompare)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 346);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(911, 50);
            this.panel1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(12, 8);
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
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.fgMetaPopList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.fgCompare);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(911, 346);
            this.splitContainer1.SplitterDistance = 251;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.TabStop = false;
            // 
            // fgMetaPopList
            // 
            this.fgMetaPopList.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgMetaPopList.AllowEditing = false;
            this.fgMetaPopList.ColumnInfo = "3,0,0,0,0,100,Columns:0{Width:137;Caption:\"Population\";AllowEditing:False;}\t1{Width:39;Caption:\"N\";AllowEditing:False;}\t2{Width:49;Caption:\"GD\";AllowEditing:False;}\t";
            this.fgMetaPopList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgMetaPopList.ExtendLastCol = true;
            this.fgMetaPopList.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fgMetaPopList.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMetaPopList.Location = new System.Drawing.Point(0, 0);
            this.fgMetaPopList.Name = "fgMetaPopList";
            this.fgMetaPopList.Rows.DefaultSize = 23;
            this.fgMetaPopList.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.fgMetaPopList.Size = new System.Drawing.Size(251, 346);
            this.fgMetaPopList.StyleInfo = resources.GetString("fgMetaPopList.StyleInfo");
            this.fgMetaPopList.TabIndex = 5;
            this.fgMetaPopList.SelChange += new System.EventHandler(this.fgMetaPopList_SelChange);
            // 
            // fgCompare
            // 
            this.fgCompare.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgCompare.AllowEditing = false;
            this.fgCompare.ColumnInfo = "3,0,0,0,0,100,Columns:0{Width:141;}\t1{Width:62;Caption:\"N\";}\t2{Caption:\"GD\";}\t";
            this.fgCompare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgCompare.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fgCompare.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgCompare.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fgCompare.Location = new System.Drawing.Point(0, 0);
            this.fgCompare.Name = "fgCompare";
            this.fgCompare.Rows.DefaultSize = 23;
            this.fgCompare.Size = new System.Drawing.Size(656, 304);
            this.fgCompare.StyleInfo = resources.GetString("fgCompare.StyleInfo");
            this.fgCompare.TabIndex = 7;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnSelectionUnselectedExort);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.pnlLegendMKb);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.pnlLegendFst);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 304);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(656, 42);
            this.panel2.TabIndex = 0;
            // 
            // btnSelectionUnselectedExort
            // 
            this.btnSelectionUnselectedExort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectionUnselectedExort.Location = new System.Drawing.Point(586, 6);
            this.btnSelectionUnselectedExort.Name = "btnSelectionUnselectedExort";
            this.btnSelectionUnselectedExort.Size = new System.Drawing.Size(65, 30);
            this.btnSelectionUnselectedExort.TabIndex = 17;
            this.btnSelectionUnselectedExort.Text = "Export";
            this.btnSelectionUnselectedExort.UseVisualStyleBackColor = true;
            this.btnSelectionUnselectedExort.Click += new System.EventHandler(this.btnSelectionUnselectedExort_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(143, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "MKb";
            // 
            // pnlLegendMKb
            // 
            this.pnlLegendMKb.BackColor = System.Drawing.Color.DimGray;
            this.pnlLegendMKb.Location = new System.Drawing.Point(97, 12);
            this.pnlLegendMKb.Name = "pnlLegendMKb";
            this.pnlLegendMKb.Size = new System.Drawing.Size(40, 19);
            this.pnlLegendMKb.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Fst";
            // 
            // pnlLegendFst
            // 
            this.pnlLegendFst.BackColor = System.Drawing.Color.Maroon;
            this.pnlLegendFst.Location = new System.Drawing.Point(14, 12);
            this.pnlLegendFst.Name = "pnlLegendFst";
            this.pnlLegendFst.Size = new System.Drawing.Size(40, 19);
            this.pnlLegendFst.TabIndex = 0;
            // 
            // frmMetaComparisons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(911, 396);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmMetaComparisons";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Management Set Comparisons";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMetaComparisons_KeyUp);
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fgMetaPopList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fgCompare)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
