/*
 * Loads the six weights of the MateRx assumptions, three for the MSI and three for the eMSI, into
 * text boxes. On OK it checks all six before writing any, so one bad entry leaves every stored
 * weight untouched. Cancel closes without writing.
 */
using System;
using System.Windows.Forms;
using MateRxApp;

namespace PMx
{
    /// <summary>
    /// Dialog that edits the weights the mate suitability index gives to its three measures
    /// (change in gene diversity, mean kinship difference and offspring inbreeding), for the MSI
    /// and for the extended eMSI. The weights are written into the MateRx assumptions on OK.
    /// </summary>
    public class frmMSIEditWeights : Form
    {
        private MateRxType m_MateRx;

        private Label lblMSI;
        private Label lbleMSI;
        private Label lblDeltaGD;
        private TextBox txtWeightDeltaGD;
        private TextBox txteWeightDeltaGD;
        private Label lblGVDiff;
        private TextBox txtWeightGVDiff;
        private TextBox txteWeightGVDiff;
        private Label lblF;
        private TextBox txtWeightF;
        private TextBox txteWeightF;
        private Button btnOK;
        private Button btnCancel;

        public frmMSIEditWeights(MateRxType mateRx)
        {
            m_MateRx = mateRx;
            InitializeComponent();
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            // The round-trip format "R" lets an unchanged value parse back to the same double on
            // OK.
            txtWeightDeltaGD.Text = a.Weight_Delta_GD.ToString("R");
            txtWeightGVDiff.Text = a.Weight_GV_Diff.ToString("R");
            txtWeightF.Text = a.Weight_F.ToString("R");
            txteWeightDeltaGD.Text = a.eWeight_Delta_GD.ToString("R");
            txteWeightGVDiff.Text = a.eWeight_GV_Diff.ToString("R");
            txteWeightF.Text = a.eWeight_F.ToString("R");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double[] w = new double[6];
            // The order of this array fixes which index of w goes to which weight in the
            // assignments below; reordering one without the other would swap weights.
            TextBox[] boxes = { txtWeightDeltaGD, txtWeightGVDiff, txtWeightF, txteWeightDeltaGD, txteWeightGVDiff, txteWeightF };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Any number of 0 or more passes, and the weights need not add up to any total.
                // The first bad box is focused so it can be corrected.
                if (!double.TryParse(boxes[i].Text, out w[i]) || w[i] < 0)
                {
                    MessageBox.Show(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Please enter a value of 0 or more."));
                    boxes[i].Focus();
                    return;
                }
            }
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            a.Weight_Delta_GD = w[0];
            a.Weight_GV_Diff = w[1];
            a.Weight_F = w[2];
            a.eWeight_Delta_GD = w[3];
            a.eWeight_GV_Diff = w[4];
            a.eWeight_F = w[5];
            // Set even when every entered weight equals the one already stored.
            m_MateRx.IsMSISettingsDefault = false;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblMSI = new Label();
            lbleMSI = new Label();
            lblDeltaGD = new Label();
            txtWeightDeltaGD = new TextBox();
            txteWeightDeltaGD = new TextBox();
            lblGVDiff = new Label();
            txtWeightGVDiff = new TextBox();
            txteWeightGVDiff = new TextBox();
            lblF = new Label();
            txtWeightF = new TextBox();
            txteWeightF = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblMSI, "lblMSI", "MSI", 170, 10);
            DialogLayout.Caption(lbleMSI, "lbleMSI", "eMSI", 250, 10);
            DialogLayout.Row(lblDeltaGD, "lblDeltaGD", "Delta GD weight:", txtWeightDeltaGD, "txtWeightDeltaGD", 150, 30, 70, true);
            DialogLayout.Box(txteWeightDeltaGD, "txteWeightDeltaGD", 230, 30, 70, true);
            DialogLayout.Row(lblGVDiff, "lblGVDiff", "MK difference weight:", txtWeightGVDiff, "txtWeightGVDiff", 150, 60, 70, true);
            DialogLayout.Box(txteWeightGVDiff, "txteWeightGVDiff", 230, 60, 70, true);
            DialogLayout.Row(lblF, "lblF", "Offspring F weight:", txtWeightF, "txtWeightF", 150, 90, 70, true);
            DialogLayout.Box(txteWeightF, "txteWeightF", 230, 90, 70, true);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, null, DialogResult.Cancel), 312, 126);

            DialogLayout.FixedDialog(this, "frmMSIEditWeights", "MSI Weights", 312, 168, btnOK, btnCancel,
                lblMSI, lbleMSI, lblDeltaGD, txtWeightDeltaGD, txteWeightDeltaGD, lblGVDiff, txtWeightGVDiff, txteWeightGVDiff,
                lblF, txtWeightF, txteWeightF, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
