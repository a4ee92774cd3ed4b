using System;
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

            DialogLayout.Caption(lblBound, "lblBound", "Upper percentile", 80, 10);
            DialogLayout.Caption(lblValue, "lblValue", "Bin value", 240, 10);
            Controls.AddRange(new Control[] { lblBound, lblValue });
            DialogLayout.BinRows(this, lblBin, txtBound, txtValue, "txtValue", 32, 80, 150, 240, 150, false);
            DialogLayout.Row(lblNoWay, "lblNoWay", "Not considered past:", txtNoWay, "txtNoWay", 240, 204, 150, false);
            DialogLayout.Row(lblBreak, "lblBreak", "Break point:", txtBreak, "txtBreak", 240, 232, 150, false);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, null, DialogResult.Cancel), 402, 266);

            DialogLayout.FixedDialog(this, "frmMSIEditBin", "Edit Bin", 402, 308, btnOK, btnCancel,
                lblNoWay, txtNoWay, lblBreak, txtBreak, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
