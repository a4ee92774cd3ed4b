using System;
using System.Drawing;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Dialog that chooses how new management sets are made: one set, empty or from the selected
    /// or all listed animals, under a name; or one set per location, region, association,
    /// country, social group or genome resource bank. Choice holds the code of the option and
    /// PopName the name typed.
    /// </summary>
    public class frmMetaAdd : Form
    {
        private PMxProject m_Project;

        private RadioButton radioEmpty;
        private RadioButton radioSel;
        private RadioButton radioFull;
        private Label lblName;
        private TextBox txtName;
        private RadioButton radioLoc;
        private RadioButton radioReg;
        private RadioButton radioAssoc;
        private RadioButton radioCountry;
        private RadioButton radioSoc;
        private RadioButton radioGRB;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// "Empty", "Sel", "Full", "Loc", "Reg", "Assoc", "Country", "Soc" or "GRB".
        /// </summary>
        public string Choice = "";

        /// <summary>
        /// The name for a single new set.
        /// </summary>
        public string PopName
        {
            get { return txtName.Text.Trim(); }
        }

        /// <summary>
        /// haveSelection tells whether rows are selected in the individuals table, which a set
        /// made from the selection needs.
        /// </summary>
        public frmMetaAdd(PMxProject proj, bool haveSelection)
        {
            m_Project = proj;
            InitializeComponent();
            radioSel.Enabled = haveSelection;
            radioGRB.Enabled = proj.GenPopulation.GRBs.Count > 0;
            txtName.Text = m_Project.StringLibrary.LookupValueFromKey("Set") + " " + (proj.GenMetaPopulation.SubPops.Count + 1).ToString();
            m_Project.StringLibrary.SetStringsForForm(this);
            if (haveSelection) radioSel.Checked = true;
            else radioFull.Checked = true;
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            // Only a single set takes the typed name; the grouped sets are named after their group.
            txtName.Enabled = radioEmpty.Checked || radioSel.Checked || radioFull.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            if (radioEmpty.Checked) Choice = "Empty";
            else if (radioSel.Checked) Choice = "Sel";
            else if (radioFull.Checked) Choice = "Full";
            else if (radioLoc.Checked) Choice = "Loc";
            else if (radioReg.Checked) Choice = "Reg";
            else if (radioAssoc.Checked) Choice = "Assoc";
            else if (radioCountry.Checked) Choice = "Country";
            else if (radioSoc.Checked) Choice = "Soc";
            else if (radioGRB.Checked) Choice = "GRB";
            if (txtName.Enabled && PopName == "")
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a name."));
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
        }

        private void Radio(RadioButton r, string name, string text, int y)
        {
            r.AutoSize = true;
            r.Location = new Point(12, y);
            r.Name = name;
            r.Text = text;
            r.CheckedChanged += new EventHandler(radio_CheckedChanged);
        }

        private void InitializeComponent()
        {
            radioEmpty = new RadioButton();
            radioSel = new RadioButton();
            radioFull = new RadioButton();
            lblName = new Label();
            txtName = new TextBox();
            radioLoc = new RadioButton();
            radioReg = new RadioButton();
            radioAssoc = new RadioButton();
            radioCountry = new RadioButton();
            radioSoc = new RadioButton();
            radioGRB = new RadioButton();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            Radio(radioEmpty, "radioEmpty", "An empty set", 12);
            Radio(radioSel, "radioSel", "A set of the selected animals", 36);
            Radio(radioFull, "radioFull", "A set of all animals listed", 60);
            lblName.AutoSize = true;
            lblName.Location = new Point(30, 89);
            lblName.Name = "lblName";
            lblName.Text = "Name:";
            txtName.Location = new Point(90, 86);
            txtName.Name = "txtName";
            txtName.Size = new Size(190, 24);
            Radio(radioLoc, "radioLoc", "One set per location", 122);
            Radio(radioReg, "radioReg", "One set per region", 146);
            Radio(radioAssoc, "radioAssoc", "One set per association", 170);
            Radio(radioCountry, "radioCountry", "One set per country", 194);
            Radio(radioSoc, "radioSoc", "One set per social group", 218);
            Radio(radioGRB, "radioGRB", "One set per genome resource bank", 242);
            btnOK.Location = new Point(124, 274);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(205, 274);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(292, 316);
            Controls.AddRange(new Control[] { radioEmpty, radioSel, radioFull, lblName, txtName, radioLoc, radioReg, radioAssoc,
                radioCountry, radioSoc, radioGRB, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMetaAdd";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add Management Sets";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
