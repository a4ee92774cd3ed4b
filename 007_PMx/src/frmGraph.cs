using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace PMx
{
    /// <summary>
    /// Window that shows a chart on its own, at a size the user can change. The chart is rebuilt
    /// from the string its owner saved with SaveChartToString, so later redraws of the owner's
    /// chart do not change this copy. The copy can be saved as an image.
    /// </summary>
    public class frmGraph : Form
    {
        private PMxProject m_Project;
        private C1Chart chart;
        private Panel pnlBottom;
        private Button btnSave;
        private Button btnClose;

        public frmGraph(string chartString, PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            chart.LoadChartFromString(chartString);
            Text = "PMx :: " + chart.Header.Text;
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp";
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                ImageFormat format = ImageFormat.Png;
                if (dlgSave.FileName.ToLower().EndsWith(".jpg")) format = ImageFormat.Jpeg;
                else if (dlgSave.FileName.ToLower().EndsWith(".bmp")) format = ImageFormat.Bmp;
                chart.SaveImage(dlgSave.FileName, format);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            Close();
        }

        private void InitializeComponent()
        {
            chart = new C1Chart();
            pnlBottom = new Panel();
            btnSave = new Button();
            btnClose = new Button();
            pnlBottom.SuspendLayout();
            SuspendLayout();

            chart.BackColor = Color.White;
            chart.Dock = DockStyle.Fill;
            chart.Name = "chart";

            pnlBottom.Controls.Add(btnSave);
            pnlBottom.Controls.Add(btnClose);
            pnlBottom.Dock = DockStyle.Bottom;
            pnlBottom.Name = "pnlBottom";
            pnlBottom.Size = new Size(700, 40);
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            DialogLayout.Button(btnSave, "btnSave", "Save Image", 8, 6, btnSave_Click, 85, 28);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            DialogLayout.Button(btnClose, "btnClose", "Close", 607, 6, btnClose_Click, 85, 28);

            ClientSize = new Size(700, 500);
            Controls.Add(chart);
            Controls.Add(pnlBottom);
            Name = "frmGraph";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PMx";
            pnlBottom.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
