/*
 * Shows the population's current genetic assumptions and lets them be changed. On OK the kinship
 * values are checked, and the population recalculates through resetGeneticAssumptions. The
 * settings the population then holds are copied into the project, so later work starts from them.
 * Controls for settings that do not apply to this population are disabled when the dialog opens.
 */
using System;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that changes the genetic assumptions of the population: how uncertain parentage is
    /// treated, the value given to unknown parents, whether founders are included and groups
    /// weighted, and the weight of empirical kinships. OK recalculates the population with them
    /// and keeps them in the project.
    /// </summary>
    public class frmGASettings : Form
    {
        /// <summary>
        /// The population that the dialog reads on opening and recalculates on OK.
        /// </summary>
        private Population m_Pop;
        private PMxProject m_Project;

        private Label lblGA;
        private ComboBox cboGA;
        private Label lblKinshipWt;
        private TextBox txtKinshipWt;
        private CheckBox chkIncludeFounders;
        private CheckBox chkWtGroups;
        private Label lblFixedKinshipWt;
        private TextBox txtFixedKinshipWt;
        private Button btnOK;
        private Button btnCancel;

        public frmGASettings(Population pop, PMxProject proj)
        {
            m_Pop = pop;
            m_Project = proj;
            // Controls must exist before the combo is filled and the values loaded.
            InitializeComponent();
            // Same items, order and enabling as the settings tab: the combo index is the
            // ProbAssumptions value.
            cboGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("ProbParents"));
            cboGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("LikelyParents"));
            cboGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("OmitUncertain"));
            // The cast works only while the three items stay in ProbAssumptions order.
            cboGA.SelectedIndex = (int)pop.ActiveProbAssumption;
            txtKinshipWt.Text = pop.KinshipWt.ToString("0.00");
            chkIncludeFounders.Checked = pop.InclFounders;
            chkWtGroups.Checked = pop.WtGroups;
            txtFixedKinshipWt.Text = pop.FixedKinshipWt.ToString("0.00");
            m_Project.StringLibrary.SetStringsForForm(this);
            // The kinship box is disabled when PedKnownCurrent is exactly 1. The groups box is
            // disabled when there are no current groups.
            cboGA.Enabled = pop.SomeUncertainty;
            txtKinshipWt.Enabled = pop.PedKnownCurrent != 1;
            chkWtGroups.Enabled = pop.NGroupsCurrent != 0;
            txtFixedKinshipWt.Enabled = pop.hasFixedKinships;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            double kinWt, fixedWt;
            // -1 is accepted for the unknown-parent value, as on the settings tab.
            if (!double.TryParse(txtKinshipWt.Text, out kinWt) || !double.TryParse(txtFixedKinshipWt.Text, out fixedWt) ||
                (Math.Round(kinWt, 2) != -1 && (kinWt < 0 || kinWt > 1)) || fixedWt < 0 || fixedWt > 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            m_Pop.resetGeneticAssumptions((ProbAssumptions)cboGA.SelectedIndex, Math.Round(kinWt, 2), chkIncludeFounders.Checked,
                                          chkWtGroups.Checked, Math.Round(fixedWt, 2));
            // The values are read back from the population rather than from the inputs, so the
            // project keeps what the population actually applied.
            m_Project.GenPrA = (int)m_Pop.ActiveProbAssumption;
            m_Project.KinshipWt = m_Pop.KinshipWt;
            m_Project.FixedKinshipWt = m_Pop.FixedKinshipWt;
            m_Project.InclFounders = m_Pop.InclFounders;
            m_Project.WtGroups = m_Pop.WtGroups;
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblGA = new Label();
            cboGA = new ComboBox();
            lblKinshipWt = new Label();
            txtKinshipWt = new TextBox();
            chkIncludeFounders = new CheckBox();
            chkWtGroups = new CheckBox();
            lblFixedKinshipWt = new Label();
            txtFixedKinshipWt = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblGA, "lblGA", "Parentage Assumptions", 12, 12);
            DialogLayout.DropDown(cboGA, "cboGA", 12, 30, 160);
            DialogLayout.Caption(lblKinshipWt, "lblKinshipWt", "Value (proportion WILD) to assign to Unknown parents", 12, 64);
            DialogLayout.Box(txtKinshipWt, "txtKinshipWt", 12, 82, 60, true);
            DialogLayout.Check(chkIncludeFounders, "chkIncludeFounders", "Include Founders", 12, 116);
            DialogLayout.Check(chkWtGroups, "chkWtGroups", "Weight Groups", 12, 142);
            DialogLayout.Row(lblFixedKinshipWt, "lblFixedKinshipWt", "Weight to assign to empirical Kinships", txtFixedKinshipWt, "txtFixedKinshipWt", 280, 170, 60, true);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 352, 206);

            DialogLayout.FixedDialog(this, "frmGASettings", "Genetic Assumptions", 352, 248, btnOK, btnCancel,
                lblGA, cboGA, lblKinshipWt, txtKinshipWt, chkIncludeFounders, chkWtGroups,
                lblFixedKinshipWt, txtFixedKinshipWt, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
