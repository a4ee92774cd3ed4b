/*
 * Loads the MateRx assumptions into the dialog: the unknown-genes method, and for each of six bins
 * a bound and an MSI effect. On OK it checks the edited values and copies them back into the same
 * MateRx object the dialog was given. The constructor fills the method list from the enum and then
 * the boxes. Defaults refills only the boxes, so nothing stored changes until OK.
 */
using System;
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
        /// <summary>
        /// The MateRx whose assumptions are read on opening and overwritten on OK; the dialog
        /// changes this object, not a copy of its settings.
        /// </summary>
        private MateRxType m_MateRx;

        private Label lblMethod;
        private ComboBox cboMethod;
        private Label lblBound;
        private Label lblEffect;
        /// <summary>
        /// One label and two boxes per bin, indexed 0 to 5; ShowBins and btnOK_Click both count on
        /// exactly six.
        /// </summary>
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
                // Items are added in enum order from 0, so a list index equals the enum value,
                // which the casts of SelectedIndex rely on.
                cboMethod.Items.Add(PMxWarning.StringLibrary.LookupValueFromKey(((MateRxEnums.Unknown_Genes_Method)i).ToString()));
            }
            // When Undetermined is stored, nothing is selected, and OK then leaves the stored
            // method unchanged.
            if (a.Unknown_Genes_Method != MateRxEnums.Unknown_Genes_Method.Undetermined)
                cboMethod.SelectedIndex = (int)a.Unknown_Genes_Method;
            ShowBins(a.Unknown_Bin.BinP, a.UnknownAffectMSI);
        }

        private void ShowBins(double[] bounds, double[] effects)
        {
            for (int i = 0; i < 6; i++)
            {
                // The round-trip format "R" shows each double so that parsing the unchanged text
                // on OK gives back the same value.
                txtBound[i].Text = bounds[i].ToString("R");
                txtEffect[i].Text = effects[i].ToString("R");
            }
        }

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            // Only the boxes take the defaults; Cancel after Defaults leaves the assumptions as
            // they were.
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
                // The checks stop at the first failure. One message covers bad text in either box,
                // a bound outside 0 to 1, or a bound below the one before it. Equal neighbouring
                // bounds pass, while bounds of 0.1, 0.3 and 0.2 fail at the third bin.
                if (!double.TryParse(txtBound[i].Text, out bounds[i]) || !double.TryParse(txtEffect[i].Text, out effects[i]) ||
                    bounds[i] < 0 || bounds[i] > 1 || (i > 0 && bounds[i] < bounds[i - 1]))
                {
                    MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Bin bounds must rise from 0 to 1."));
                    return;
                }
            }
            // Rising bounds that end below 1, such as 0.9, are refused here.
            if (bounds[5] != 1)
            {
                MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Bin bounds must rise from 0 to 1."));
                return;
            }
            MateRxAssumptions a = m_MateRx.MateRx_Assumptions;
            if (cboMethod.SelectedIndex >= 0) a.Unknown_Genes_Method = (MateRxEnums.Unknown_Genes_Method)cboMethod.SelectedIndex;
            // CopyTo writes into the arrays the assumptions already hold instead of replacing
            // them, and runs only after all six bins have passed.
            bounds.CopyTo(a.Unknown_Bin.BinP, 0);
            effects.CopyTo(a.UnknownAffectMSI, 0);
            m_MateRx.IsMSISettingsDefault = false;
            DialogResult = DialogResult.OK;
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

            DialogLayout.Caption(lblMethod, "lblMethod", "Effect of unknowns:", 12, 13);
            DialogLayout.DropDown(cboMethod, "cboMethod", 150, 10, 150);
            DialogLayout.Caption(lblBound, "lblBound", "Unknown share up to", 100, 44);
            DialogLayout.Caption(lblEffect, "lblEffect", "MSI effect", 230, 44);
            Controls.AddRange(new Control[] { lblMethod, cboMethod, lblBound, lblEffect });
            DialogLayout.BinRows(this, lblBin, txtBound, txtEffect, "txtEffect", 66, 100, 80, 230, 70, true);
            DialogLayout.Button(btnDefaults, "btnDefaults", "Defaults", 12, 240, btnDefaults_Click);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, null, DialogResult.Cancel), 312, 240);

            DialogLayout.FixedDialog(this, "frmMSIEditUnknownsAffectMSI", "How Unknowns Affect MSI", 312, 282, btnOK, btnCancel,
                btnDefaults, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
