using System;
using System.Collections.Generic;
using System.Drawing;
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

            foreach (AutoPairScheme s in Enum.GetValues(typeof(AutoPairScheme)))
            {
                cboScheme.Items.Add(m_Project.StringLibrary.LookupValueFromKey(s.ToString()));
            }
            cboScheme.SelectedIndex = (int)AutoPairScheme.DynamicMK;
            lblAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Males") + ": " + males.Count.ToString() + "; " +
                                m_Project.StringLibrary.LookupValueFromKey("Females") + ": " + females.Count.ToString();
            txtNPairs.Text = Math.Min(males.Count, females.Count).ToString();
            txtSuccess.Text = expSuccess.ToString();
            chkVxMult.Enabled = pop.usingVx;
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            double npairs, maxM, maxF, fLimit, nkids, psuccess;
            if (!double.TryParse(txtNPairs.Text, out npairs) || !double.TryParse(txtMaxMMates.Text, out maxM) ||
                !double.TryParse(txtMaxFMates.Text, out maxF) || !double.TryParse(txtFLimit.Text, out fLimit) ||
                !double.TryParse(txtNKids.Text, out nkids) || !double.TryParse(txtSuccess.Text, out psuccess))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter numbers in every box."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            int nMade = m_Pop.AutoPair((AutoPairScheme)cboScheme.SelectedIndex, m_Males, m_Females, fLimit, npairs,
                                        maxM, nkids, psuccess, maxF, chkVxMult.Checked && chkVxMult.Enabled);
            Cursor.Current = Cursors.Default;
            if (nMade <= 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No pairs could be made with these settings."));
                return;
            }
            MessageBox.Show(nMade.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("pairs made."));
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
        }

        private static void Row(Label lbl, string name, string text, TextBox txt, string txtName, string value, int y)
        {
            lbl.AutoSize = true;
            lbl.Location = new Point(12, y + 3);
            lbl.Name = name;
            lbl.Text = text;
            txt.Location = new Point(230, y);
            txt.Name = txtName;
            txt.Size = new Size(80, 24);
            txt.Text = value;
            txt.TextAlign = HorizontalAlignment.Center;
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

            lblAvailable.AutoSize = true;
            lblAvailable.Location = new Point(12, 10);
            lblAvailable.Name = "lblAvailable";
            lblScheme.AutoSize = true;
            lblScheme.Location = new Point(12, 37);
            lblScheme.Name = "lblScheme";
            lblScheme.Text = "Pairing scheme:";
            cboScheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cboScheme.Location = new Point(150, 34);
            cboScheme.Name = "cboScheme";
            cboScheme.Size = new Size(160, 24);
            Row(lblNPairs, "lblNPairs", "Number of pairs:", txtNPairs, "txtNPairs", "1", 66);
            Row(lblMaxMMates, "lblMaxMMates", "Maximum mates per male:", txtMaxMMates, "txtMaxMMates", "1", 96);
            Row(lblMaxFMates, "lblMaxFMates", "Maximum mates per female:", txtMaxFMates, "txtMaxFMates", "1", 126);
            Row(lblFLimit, "lblFLimit", "Maximum kinship of a pair:", txtFLimit, "txtFLimit", "0.125", 156);
            Row(lblNKids, "lblNKids", "Offspring per pair:", txtNKids, "txtNKids", "1", 186);
            Row(lblSuccess, "lblSuccess", "Probability of success:", txtSuccess, "txtSuccess", "1", 216);
            chkVxMult.AutoSize = true;
            chkVxMult.Location = new Point(12, 248);
            chkVxMult.Name = "chkVxMult";
            chkVxMult.Text = "Scale mate limits by reproductive value (Vx)";
            btnOK.Location = new Point(154, 280);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "Pair";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(235, 280);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(322, 322);
            Controls.AddRange(new Control[] { lblAvailable, lblScheme, cboScheme, lblNPairs, txtNPairs, lblMaxMMates, txtMaxMMates,
                lblMaxFMates, txtMaxFMates, lblFLimit, txtFLimit, lblNKids, txtNKids, lblSuccess, txtSuccess, chkVxMult, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAutoPair";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Automatic Pairing";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
