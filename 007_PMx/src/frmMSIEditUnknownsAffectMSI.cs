using System;
using System.Drawing;
using System.Windows.Forms;
using MateRxApp;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that edits how unknown ancestry changes the mate suitability index: the method, and
    /// for each of the six bins of a pair's unknown share its upper bound and the MSI effect of
    /// falling in it. The settings are written into the MateRx assumptions on OK.
    /// </summary>
    public class frmMSIEditUnknownsAffectMSI : Form
    {
        private MateRxType m_MateRx;

        private Label lblMethod;
        private ComboBox cboMethod;
        private Label lblBound;
        private Label lblEffect;
        private Label[] lblBin = new Label[6];
        private TextBox[] txtBound = new TextBox[6];
        private TextBox[] txtEffect = new TextBox[6];
        private Button btnDefaults;
        private Button btnOK;
        private Button btnCancel;

        public frmMSIEditUnknownsAffectMSI(MateRxType mateRx)
        {
            m_MateRx = mateRx;
            InitializeComponent();
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            // Undetermined is the last member and is not a method to choose.
            for (int i = 0; i < (int)MateRxEnums.Unknown_Genes_Method.Undetermined; i++)
            {
                cboMethod.Items.Add(PMxWarning.StringLibrary.LookupValueFromKey(((MateRxEnums.Unknown_Genes_Method)i).ToString()));
            }
            if (a.Unknown_Genes_Method != MateRxEnums.Unknown_Genes_Method.Undetermined)
                cboMethod.SelectedIndex = (int)a.Unknown_Genes_Method;
            ShowBins(a.Unknown_Bin.BinP, a.UnknownAffectMSI);
        }

        private void ShowBins(double[] bounds, double[] effects)
        {
            for (int i = 0; i < 6; i++)
            {
                txtBound[i].Text = bounds[i].ToString("R");
                txtEffect[i].Text = effects[i].ToString("R");
            }
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            ShowBins(a.GetDefaultUnknownBin().BinP, a.GetDefaultUnknownEffectMSI());
        }

        /// <summary>
        /// The bounds must rise from bin to bin and the last one must be 1, so every share falls
        /// in a bin.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            double[] bounds = new double[6];
            double[] effects = new double[6];
            for (int i = 0; i < 6; i++)
            {
                if (!double.TryParse(txtBound[i].Text, out bounds[i]) || !double.TryParse(txtEffect[i].Text, out effects[i]) ||
                    bounds[i] < 0 || bounds[i] > 1 || (i > 0 && bounds[i] < bounds[i - 1]))
                {
                    MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Bin bounds must rise from 0 to 1."));
                    return;
                }
            }
            if (bounds[5] != 1)
            {
                MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Bin bounds must rise from 0 to 1."));
                return;
            }
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            if (cboMethod.SelectedIndex >= 0) a.Unknown_Genes_Method = (MateRxEnums.Unknown_Genes_Method)cboMethod.SelectedIndex;
            bounds.CopyTo(a.Unknown_Bin.BinP, 0);
            effects.CopyTo(a.UnknownAffectMSI, 0);
            m_MateRx.IsMSISettingsDefault = false;
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblMethod = new Label();
            cboMethod = new ComboBox();
            lblBound = new Label();
            lblEffect = new Label();
            btnDefaults = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblMethod.AutoSize = true;
            lblMethod.Location = new Point(12, 13);
            lblMethod.Name = "lblMethod";
            lblMethod.Text = "Effect of unknowns:";
            cboMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMethod.Location = new Point(150, 10);
            cboMethod.Name = "cboMethod";
            cboMethod.Size = new Size(150, 24);
            lblBound.AutoSize = true;
            lblBound.Location = new Point(100, 44);
            lblBound.Name = "lblBound";
            lblBound.Text = "Unknown share up to";
            lblEffect.AutoSize = true;
            lblEffect.Location = new Point(230, 44);
            lblEffect.Name = "lblEffect";
            lblEffect.Text = "MSI effect";
            Controls.AddRange(new Control[] { lblMethod, cboMethod, lblBound, lblEffect });
            for (int i = 0; i < 6; i++)
            {
                lblBin[i] = new Label();
                lblBin[i].AutoSize = true;
                lblBin[i].Location = new Point(12, 69 + 28 * i);
                lblBin[i].Name = "lblBin" + (i + 1).ToString();
                lblBin[i].Text = "Bin " + (i + 1).ToString();
                txtBound[i] = new TextBox();
                txtBound[i].Location = new Point(100, 66 + 28 * i);
                txtBound[i].Name = "txtBound" + (i + 1).ToString();
                txtBound[i].Size = new Size(80, 24);
                txtBound[i].TextAlign = HorizontalAlignment.Center;
                txtEffect[i] = new TextBox();
                txtEffect[i].Location = new Point(230, 66 + 28 * i);
                txtEffect[i].Name = "txtEffect" + (i + 1).ToString();
                txtEffect[i].Size = new Size(70, 24);
                txtEffect[i].TextAlign = HorizontalAlignment.Center;
                Controls.Add(lblBin[i]);
                Controls.Add(txtBound[i]);
                Controls.Add(txtEffect[i]);
            }
            btnDefaults.Location = new Point(12, 240);
            btnDefaults.Name = "btnDefaults";
            btnDefaults.Size = new Size(75, 30);
            btnDefaults.Text = "Defaults";
            btnDefaults.Click += new EventHandler(btnDefaults_Click);
            btnOK.Location = new Point(144, 240);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(225, 240);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.AddRange(new Control[] { btnDefaults, btnOK, btnCancel });

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(312, 282);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMSIEditUnknownsAffectMSI";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "How Unknowns Affect MSI";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
