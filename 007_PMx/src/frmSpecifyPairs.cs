using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog for making pairs by hand: pick a sire and a dam among the animals that can be
    /// paired, give the offspring and the probability of success, and Add makes the pair in the
    /// population. nspecpairs counts the pairs made, for the caller's selected-pairs table.
    /// </summary>
    public class frmSpecifyPairs : Form
    {
        private PMxProject m_Project;
        private Population m_Pop;

        private Label lblSire;
        private ComboBox cboSire;
        private Label lblDam;
        private ComboBox cboDam;
        private Label lblNKids;
        private TextBox txtNKids;
        private Label lblSuccess;
        private TextBox txtSuccess;
        private Button btnAdd;
        private ListBox lstPairs;
        private Button btnClose;

        /// <summary>
        /// The number of pairs made while the dialog was open.
        /// </summary>
        public int nspecpairs = 0;

        public frmSpecifyPairs(PMxProject proj)
        {
            m_Project = proj;
            m_Pop = proj.GenPopulation;
            InitializeComponent();
            // As in the pairing tables, only living managed animals are offered unless dead pairs
            // are allowed; hermaphrodites may be either parent.
            foreach (Individual ind in m_Pop.IndividualListSelected)
            {
                if (ind.Culled || !(m_Project.AllowDeadPairs || (ind.Alive && ind.GenManaged))) continue;
                if (ind.Sex == SexCode.Male || ind.Sex == SexCode.Hermaphrodite) cboSire.Items.Add(ind.ID);
                if (ind.Sex == SexCode.Female || ind.Sex == SexCode.Hermaphrodite) cboDam.Items.Add(ind.ID);
            }
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            if (cboSire.Text.Trim() == "" || cboDam.Text.Trim() == "") return;
            double nkids, psuccess;
            if (!double.TryParse(txtNKids.Text, out nkids) || !double.TryParse(txtSuccess.Text, out psuccess))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter numbers in every box."));
                return;
            }
            Pair p = m_Pop.DoPair(cboSire.Text.Trim(), cboDam.Text.Trim(), nkids, psuccess);
            if (p == null)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Pair not made") + ": " + cboSire.Text.Trim() + " x " + cboDam.Text.Trim());
                return;
            }
            nspecpairs++;
            lstPairs.Items.Add(p.Sire.ID + " x " + p.Dam.ID + "  (" + nkids.ToString() + "; " + psuccess.ToString() + ")");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = nspecpairs > 0 ? DialogResult.OK : DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblSire = new Label();
            cboSire = new ComboBox();
            lblDam = new Label();
            cboDam = new ComboBox();
            lblNKids = new Label();
            txtNKids = new TextBox();
            lblSuccess = new Label();
            txtSuccess = new TextBox();
            btnAdd = new Button();
            lstPairs = new ListBox();
            btnClose = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblSire, "lblSire", "Sire", 12, 10);
            DialogLayout.Place(cboSire, "cboSire", 12, 28, 100, 24);
            DialogLayout.Caption(lblDam, "lblDam", "Dam", 118, 10);
            DialogLayout.Place(cboDam, "cboDam", 118, 28, 100, 24);
            DialogLayout.Caption(lblNKids, "lblNKids", "# Offspring", 224, 10);
            DialogLayout.Box(txtNKids, "txtNKids", 224, 28, 70, true);
            txtNKids.Text = "1";
            DialogLayout.Caption(lblSuccess, "lblSuccess", "Success", 300, 10);
            DialogLayout.Box(txtSuccess, "txtSuccess", 300, 28, 70, true);
            txtSuccess.Text = "1";
            DialogLayout.Button(btnAdd, "btnAdd", "Add", 376, 26, btnAdd_Click, 75, 28);
            DialogLayout.Place(lstPairs, "lstPairs", 12, 62, 439, 130);
            DialogLayout.Button(btnClose, "btnClose", "Close", 376, 200, btnClose_Click);

            DialogLayout.FixedDialog(this, "frmSpecifyPairs", "Specify Pairs", 463, 242, btnAdd, btnClose,
                lblSire, cboSire, lblDam, cboDam, lblNKids, txtNKids, lblSuccess, txtSuccess, btnAdd, lstPairs, btnClose);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
