/*
 * Collects pairing settings in text boxes whose defaults come from the constructor's arguments,
 * then hands them in one call to the population's AutoPair, which pairs from the male and female
 * lists it is given. The lists are stored as references and passed on unchanged. The form keeps no
 * results of its own; the count AutoPair returns decides whether the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that pairs the males and females shown in the pairing tables automatically. The
    /// user picks the pairing scheme, how many pairs to make, the mate limits, the kinship limit
    /// and the offspring per pair; the pairs are made in the population itself, and the dialog
    /// closes with OK once at least one pair was made.
    /// </summary>
    public class frmAutoPair : Form
    {
        private Population m_Pop;
        private PMxProject m_Project;
        private List<Individual> m_Males;
        private List<Individual> m_Females;

        private Label lblAvailable;
        private Label lblScheme;
        private ComboBox cboScheme;
        private Label lblNPairs;
        private TextBox txtNPairs;
        private Label lblMaxMMates;
        private TextBox txtMaxMMates;
        private Label lblMaxFMates;
        private TextBox txtMaxFMates;
        private Label lblFLimit;
        private TextBox txtFLimit;
        private Label lblNKids;
        private TextBox txtNKids;
        private Label lblSuccess;
        private TextBox txtSuccess;
        private CheckBox chkVxMult;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// males and females are the animals visible in the pairing tables; expSuccess is the
        /// success probability typed on the pairing tab.
        /// </summary>
        public frmAutoPair(Population pop, List<Individual> males, List<Individual> females, double expSuccess, PMxProject proj)
        {
            m_Pop = pop;
            m_Males = males;
            m_Females = females;
            m_Project = proj;
            InitializeComponent();

            DialogLayout.EnumItems(cboScheme, typeof(AutoPairScheme), m_Project.StringLibrary);
            // SelectedIndex is cast back to AutoPairScheme when pairing, so the drop-down items
            // must stay in the enum's order.
            cboScheme.SelectedIndex = (int)AutoPairScheme.DynamicMK;
            lblAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Males") + ": " + males.Count.ToString() + "; " +
                                m_Project.StringLibrary.LookupValueFromKey("Females") + ": " + females.Count.ToString();
            // Each pair takes one male and one female, so the default is the smaller count; 7
            // males and 4 females give 4.
            txtNPairs.Text = Math.Min(males.Count, females.Count).ToString();
            txtSuccess.Text = expSuccess.ToString();
            // The Vx option can be used only when the population uses Vx; the call below passes
            // Checked && Enabled, so a box that is checked but disabled has no effect.
            chkVxMult.Enabled = pop.usingVx;
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When string editing is on and editPMxBtn returns true, the click edits the button's
            // text and no pairing runs.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            double npairs, maxM, maxF, fLimit, nkids, psuccess;
            // All six values, counts included, are parsed as doubles; if any fails, the method
            // returns before AutoPair and the population is untouched.
            if (!double.TryParse(txtNPairs.Text, out npairs) || !double.TryParse(txtMaxMMates.Text, out maxM) ||
                !double.TryParse(txtMaxFMates.Text, out maxF) || !double.TryParse(txtFLimit.Text, out fLimit) ||
                !double.TryParse(txtNKids.Text, out nkids) || !double.TryParse(txtSuccess.Text, out psuccess))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter numbers in every box."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // The argument order differs from the form's order: the kinship limit comes before the
            // pair count, and the female mate limit comes after the success probability.
            int nMade = m_Pop.AutoPair((AutoPairScheme)cboScheme.SelectedIndex, m_Males, m_Females, fLimit, npairs,
                                        maxM, nkids, psuccess, maxF, chkVxMult.Checked && chkVxMult.Enabled);
            Cursor.Current = Cursors.Default;
            DialogLayout.CloseIfDone(this, m_Project.StringLibrary, nMade, "No pairs could be made with these settings.", "pairs made.");
        }

        private void InitializeComponent()
        {
            lblAvailable = new Label();
            lblScheme = new Label();
            cboScheme = new ComboBox();
            lblNPairs = new Label();
            txtNPairs = new TextBox();
            lblMaxMMates = new Label();
            txtMaxMMates = new TextBox();
            lblMaxFMates = new Label();
            txtMaxFMates = new TextBox();
            lblFLimit = new Label();
            txtFLimit = new TextBox();
            lblNKids = new Label();
            txtNKids = new TextBox();
            lblSuccess = new Label();
            txtSuccess = new TextBox();
            chkVxMult = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblAvailable, "lblAvailable", null, 12, 10);
            DialogLayout.Caption(lblScheme, "lblScheme", "Pairing scheme:", 12, 37);
            DialogLayout.DropDown(cboScheme, "cboScheme", 150, 34, 160);
            DialogLayout.Row(lblNPairs, "lblNPairs", "Number of pairs:", txtNPairs, "txtNPairs", 230, 66, 80, true, "1");
            DialogLayout.Row(lblMaxMMates, "lblMaxMMates", "Maximum mates per male:", txtMaxMMates, "txtMaxMMates", 230, 96, 80, true, "1");
            DialogLayout.Row(lblMaxFMates, "lblMaxFMates", "Maximum mates per female:", txtMaxFMates, "txtMaxFMates", 230, 126, 80, true, "1");
            DialogLayout.Row(lblFLimit, "lblFLimit", "Maximum kinship of a pair:", txtFLimit, "txtFLimit", 230, 156, 80, true, "0.125");
            DialogLayout.Row(lblNKids, "lblNKids", "Offspring per pair:", txtNKids, "txtNKids", 230, 186, 80, true, "1");
            DialogLayout.Row(lblSuccess, "lblSuccess", "Probability of success:", txtSuccess, "txtSuccess", 230, 216, 80, true, "1");
            DialogLayout.Check(chkVxMult, "chkVxMult", "Scale mate limits by reproductive value (Vx)", 12, 248);
            DialogLayout.OkCancel(btnOK, "Pair", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 322, 280);

            DialogLayout.FixedDialog(this, "frmAutoPair", "Automatic Pairing", 322, 322, btnOK, btnCancel,
                lblAvailable, lblScheme, cboScheme, lblNPairs, txtNPairs, lblMaxMMates, txtMaxMMates,
                lblMaxFMates, txtMaxFMates, lblFLimit, txtFLimit, lblNKids, txtNKids, lblSuccess, txtSuccess, chkVxMult, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
