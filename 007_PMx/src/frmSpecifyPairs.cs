using System;
using System.Collections.Generic;
using System.Drawing;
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

            lblSire.AutoSize = true;
            lblSire.Location = new Point(12, 10);
            lblSire.Name = "lblSire";
            lblSire.Text = "Sire";
            cboSire.Location = new Point(12, 28);
            cboSire.Name = "cboSire";
            cboSire.Size = new Size(100, 24);
            lblDam.AutoSize = true;
            lblDam.Location = new Point(118, 10);
            lblDam.Name = "lblDam";
            lblDam.Text = "Dam";
            cboDam.Location = new Point(118, 28);
            cboDam.Name = "cboDam";
            cboDam.Size = new Size(100, 24);
            lblNKids.AutoSize = true;
            lblNKids.Location = new Point(224, 10);
            lblNKids.Name = "lblNKids";
            lblNKids.Text = "# Offspring";
            txtNKids.Location = new Point(224, 28);
            txtNKids.Name = "txtNKids";
            txtNKids.Size = new Size(70, 24);
            txtNKids.Text = "1";
            txtNKids.TextAlign = HorizontalAlignment.Center;
            lblSuccess.AutoSize = true;
            lblSuccess.Location = new Point(300, 10);
            lblSuccess.Name = "lblSuccess";
            lblSuccess.Text = "Success";
            txtSuccess.Location = new Point(300, 28);
            txtSuccess.Name = "txtSuccess";
            txtSuccess.Size = new Size(70, 24);
            txtSuccess.Text = "1";
            txtSuccess.TextAlign = HorizontalAlignment.Center;
            btnAdd.Location = new Point(376, 26);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(75, 28);
            btnAdd.Text = "Add";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            lstPairs.Location = new Point(12, 62);
            lstPairs.Name = "lstPairs";
            lstPairs.Size = new Size(439, 130);
            btnClose.Location = new Point(376, 200);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(75, 30);
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            AcceptButton = btnAdd;
            CancelButton = btnClose;
            ClientSize = new Size(463, 242);
            Controls.AddRange(new Control[] { lblSire, cboSire, lblDam, cboDam, lblNKids, txtNKids, lblSuccess, txtSuccess, btnAdd, lstPairs, btnClose });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSpecifyPairs";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Specify Pairs";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
