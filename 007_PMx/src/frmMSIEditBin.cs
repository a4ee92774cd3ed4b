using System;
using System.Drawing;
using System.Windows.Forms;
using MateRxApp;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that edits one of the mate suitability bins (change in gene diversity, mean kinship
    /// difference or offspring inbreeding): the upper percentile bound and the value of each of the
    /// six bins, the point past which a pair is not considered, and for the gene diversity bin
    /// the break point between gains and losses. The bin is changed in the MateRx assumptions on
    /// OK; the caller then rebuilds MateRx from them.
    /// </summary>
    public class frmMSIEditBin : Form
    {
        private MateRxType m_MateRx;
        private BinType m_Bin;

        private Label lblBound;
        private Label lblValue;
        private Label[] lblBin = new Label[6];
        private TextBox[] txtBound = new TextBox[6];
        private TextBox[] txtValue = new TextBox[6];
        private Label lblNoWay;
        private TextBox txtNoWay;
        private Label lblBreak;
        private TextBox txtBreak;
        private Button btnOK;
        private Button btnCancel;

        public frmMSIEditBin(MateRxType mateRx, MateRxEnums.EditBinType eBin)
        {
            m_MateRx = mateRx;
            if (eBin == MateRxEnums.EditBinType.Delta_GD) m_Bin = mateRx.Delta_GD_Bin;
            else if (eBin == MateRxEnums.EditBinType.GV_Diff) m_Bin = mateRx.GV_Diff_Bin;
            else if (eBin == MateRxEnums.EditBinType.F) m_Bin = mateRx.F_Bin;
            else m_Bin = mateRx.Unknown_Bin;
            InitializeComponent();
            Text = PMxWarning.StringLibrary.LookupValueFromKey("Edit Bin") + ": " + PMxWarning.StringLibrary.LookupValueFromKey(eBin.ToString());
            for (int i = 0; i < 6; i++)
            {
                txtBound[i].Text = m_Bin.BinP[i].ToString("R");
                txtValue[i].Text = m_Bin.BinV[i].ToString("R");
            }
            txtNoWay.Text = m_Bin.NoWayPoint.ToString("R");
            txtBreak.Text = m_Bin.BreakPoint.ToString("R");
            // Only the gene diversity bin splits gains from losses at a break point.
            txtBreak.Enabled = eBin == MateRxEnums.EditBinType.Delta_GD;
        }

        /// <summary>
        /// Bins 1 to 3 and 4 to 6 are two sets of bounds; within each set they must rise and stay
        /// at or below 1.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            double[] bounds = new double[6];
            double[] values = new double[6];
            double noWay, breakPoint;
            for (int i = 0; i < 6; i++)
            {
                if (!double.TryParse(txtBound[i].Text, out bounds[i]) || !double.TryParse(txtValue[i].Text, out values[i]) ||
                    bounds[i] < 0 || bounds[i] > 1 || (i % 3 != 0 && bounds[i] < bounds[i - 1]))
                {
                    MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Bin bounds must rise from 0 to 1."));
                    return;
                }
            }
            if (!double.TryParse(txtNoWay.Text, out noWay) || !double.TryParse(txtBreak.Text, out breakPoint))
            {
                MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Please enter numbers in every box."));
                return;
            }
            bounds.CopyTo(m_Bin.BinP, 0);
            values.CopyTo(m_Bin.BinV, 0);
            m_Bin.NoWayPoint = noWay;
            m_Bin.BreakPoint = breakPoint;
            m_MateRx.IsMSISettingsDefault = false;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblBound = new Label();
            lblValue = new Label();
            lblNoWay = new Label();
            txtNoWay = new TextBox();
            lblBreak = new Label();
            txtBreak = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblBound.AutoSize = true;
            lblBound.Location = new Point(80, 10);
            lblBound.Name = "lblBound";
            lblBound.Text = "Upper percentile";
            lblValue.AutoSize = true;
            lblValue.Location = new Point(240, 10);
            lblValue.Name = "lblValue";
            lblValue.Text = "Bin value";
            Controls.AddRange(new Control[] { lblBound, lblValue });
            for (int i = 0; i < 6; i++)
            {
                lblBin[i] = new Label();
                lblBin[i].AutoSize = true;
                lblBin[i].Location = new Point(12, 35 + 28 * i);
                lblBin[i].Name = "lblBin" + (i + 1).ToString();
                lblBin[i].Text = "Bin " + (i + 1).ToString();
                txtBound[i] = new TextBox();
                txtBound[i].Location = new Point(80, 32 + 28 * i);
                txtBound[i].Name = "txtBound" + (i + 1).ToString();
                txtBound[i].Size = new Size(150, 24);
                txtValue[i] = new TextBox();
                txtValue[i].Location = new Point(240, 32 + 28 * i);
                txtValue[i].Name = "txtValue" + (i + 1).ToString();
                txtValue[i].Size = new Size(150, 24);
                Controls.Add(lblBin[i]);
                Controls.Add(txtBound[i]);
                Controls.Add(txtValue[i]);
            }
            lblNoWay.AutoSize = true;
            lblNoWay.Location = new Point(12, 207);
            lblNoWay.Name = "lblNoWay";
            lblNoWay.Text = "Not considered past:";
            txtNoWay.Location = new Point(240, 204);
            txtNoWay.Name = "txtNoWay";
            txtNoWay.Size = new Size(150, 24);
            lblBreak.AutoSize = true;
            lblBreak.Location = new Point(12, 235);
            lblBreak.Name = "lblBreak";
            lblBreak.Text = "Break point:";
            txtBreak.Location = new Point(240, 232);
            txtBreak.Name = "txtBreak";
            txtBreak.Size = new Size(150, 24);
            btnOK.Location = new Point(234, 266);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(315, 266);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { lblNoWay, txtNoWay, lblBreak, txtBreak, btnOK, btnCancel });

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(402, 308);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMSIEditBin";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Bin";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
