using System;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that sets each selected animal's lifetime reproductive goal: the number of offspring
    /// it should leave so that the population reaches the target number of progeny with the
    /// least loss of gene diversity, within the per-male and per-female limits. The goals are
    /// written onto the animals by the population, and the dialog closes with OK when they were
    /// set.
    /// </summary>
    public class frmReproGoals : Form
    {
        private Population m_Pop;
        private PMxProject m_Project;

        private Label lblTarget;
        private TextBox txtTarget;
        private Label lblLimit;
        private TextBox txtLimit;
        private Label lblMaxMKids;
        private TextBox txtMaxMKids;
        private Label lblMaxFKids;
        private TextBox txtMaxFKids;
        private CheckBox chkVxMult;
        private Button btnOK;
        private Button btnCancel;

        public frmReproGoals(Population pop, PMxProject proj)
        {
            m_Pop = pop;
            m_Project = proj;
            InitializeComponent();
            // The target starts at the number of animals now being managed, enough to replace
            // them, with twice that as the upper limit.
            int n = pop.IndividualListActive.Count;
            txtTarget.Text = Math.Max(n, 1).ToString();
            txtLimit.Text = Math.Max(2 * n, 1).ToString();
            chkVxMult.Enabled = pop.usingVx;
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            int target, limit;
            double maxM, maxF;
            if (!int.TryParse(txtTarget.Text, out target) || !int.TryParse(txtLimit.Text, out limit) ||
                !double.TryParse(txtMaxMKids.Text, out maxM) || !double.TryParse(txtMaxFKids.Text, out maxF))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter numbers in every box."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            double gd = m_Pop.LifetimeReproGoals(target, maxM, maxF, limit, chkVxMult.Checked && chkVxMult.Enabled, m_Project.AllowDeadPairs);
            Cursor.Current = Cursors.Default;
            // -1 means the limits were rejected: a target below 1, a limit below the target or a
            // per-animal maximum of 0 or less.
            if (gd < 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("The target must be at least 1, the limit at least the target, and the maximum offspring above 0."));
                return;
            }
            MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Gene diversity with these goals") + " = " + gd.ToString("0.0000"));
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblTarget = new Label();
            txtTarget = new TextBox();
            lblLimit = new Label();
            txtLimit = new TextBox();
            lblMaxMKids = new Label();
            txtMaxMKids = new TextBox();
            lblMaxFKids = new Label();
            txtMaxFKids = new TextBox();
            chkVxMult = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Row(lblTarget, "lblTarget", "Target number of progeny:", txtTarget, "txtTarget", 230, 12, 70, true, "1");
            DialogLayout.Row(lblLimit, "lblLimit", "Largest number of progeny:", txtLimit, "txtLimit", 230, 42, 70, true, "1");
            DialogLayout.Row(lblMaxMKids, "lblMaxMKids", "Maximum offspring per male:", txtMaxMKids, "txtMaxMKids", 230, 72, 70, true, "5");
            DialogLayout.Row(lblMaxFKids, "lblMaxFKids", "Maximum offspring per female:", txtMaxFKids, "txtMaxFKids", 230, 102, 70, true, "5");
            DialogLayout.Check(chkVxMult, "chkVxMult", "Scale limits by reproductive value (Vx)", 12, 134);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 312, 166);

            DialogLayout.FixedDialog(this, "frmReproGoals", "Lifetime Reproductive Goals", 312, 208, btnOK, btnCancel,
                lblTarget, txtTarget, lblLimit, txtLimit, lblMaxMKids, txtMaxMKids, lblMaxFKids, txtMaxFKids, chkVxMult, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
