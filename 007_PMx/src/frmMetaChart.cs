using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

namespace PMx
{
    /// <summary>
    /// Dialog that charts one statistic of the management sets (N, gene diversity, inbreeding,
    /// mean kinship or Fst with the selected set) as a bar per row of the management-set list.
    /// The values are read from that list as it is shown, so the chart follows its sort order.
    /// </summary>
    public class frmMetaChart : Form
    {
        private PMxProject m_Project;
        private C1FlexGrid m_List;

        private Panel pnlTop;
        private Label lblStat;
        private ComboBox cboStat;
        private C1Chart chartMeta;

        /// <summary>
        /// fgMetaPopList is the list of management sets: the name in column 0 and the statistics
        /// in columns 1 to 5, headed in row 0.
        /// </summary>
        public frmMetaChart(PMxProject proj, C1FlexGrid fgMetaPopList)
        {
            m_Project = proj;
            m_List = fgMetaPopList;
            InitializeComponent();
            for (int c = 1; c < m_List.Cols.Count && c <= 5; c++)
            {
                object head = m_List[0, c];
                cboStat.Items.Add(head == null || head.ToString().Trim() == "" ? c.ToString() : head.ToString());
            }
            m_Project.StringLibrary.SetStringsForForm(this);
            // Column 2 is gene diversity; the first statistic is taken when there are fewer columns.
            if (cboStat.Items.Count > 1) cboStat.SelectedIndex = 1;
            else if (cboStat.Items.Count > 0) cboStat.SelectedIndex = 0;
        }

        private void cboStat_SelectedIndexChanged(object sender, EventArgs e)
        {
            int col = cboStat.SelectedIndex + 1;
            List<string> names = new List<string>();
            List<double> values = new List<double>();
            for (int r = 1; r < m_List.Rows.Count; r++)
            {
                if (!m_List.Rows[r].Visible || m_List[r, 0] == null) continue;
                double v;
                // Comparison columns are blank for the full population and the selected set.
                if (m_List[r, col] == null || !double.TryParse(m_List[r, col].ToString(), out v)) continue;
                names.Add(m_List[r, 0].ToString());
                values.Add(v);
            }
            string stat = cboStat.SelectedItem.ToString();
            PMxChart.DoPlotBarTextLabels(chartMeta, stat, m_Project.StringLibrary.LookupValueFromKey("Population"), stat, 0, names, values);
        }

        private void InitializeComponent()
        {
            pnlTop = new Panel();
            lblStat = new Label();
            cboStat = new ComboBox();
            chartMeta = new C1Chart();
            pnlTop.SuspendLayout();
            SuspendLayout();

            pnlTop.Controls.Add(lblStat);
            pnlTop.Controls.Add(cboStat);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(640, 36);
            DialogLayout.Caption(lblStat, "lblStat", "Statistic:", 8, 10);
            DialogLayout.DropDown(cboStat, "cboStat", 80, 6, 150);
            cboStat.SelectedIndexChanged += new EventHandler(cboStat_SelectedIndexChanged);
            chartMeta.BackColor = Color.White;
            chartMeta.Dock = DockStyle.Fill;
            chartMeta.Name = "chartMeta";

            ClientSize = new Size(640, 440);
            Controls.Add(chartMeta);
            Controls.Add(pnlTop);
            Name = "frmMetaChart";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Management Sets";
            pnlTop.ResumeLayout(false);
            pnlTop.PerformLayout();
            ResumeLayout(false);
        }
    }
}
