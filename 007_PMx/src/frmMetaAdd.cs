using System;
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

            EventHandler changed = new EventHandler(radio_CheckedChanged);
            DialogLayout.Radio(radioEmpty, "radioEmpty", "An empty set", 12, 12, changed);
            DialogLayout.Radio(radioSel, "radioSel", "A set of the selected animals", 12, 36, changed);
            DialogLayout.Radio(radioFull, "radioFull", "A set of all animals listed", 12, 60, changed);
            DialogLayout.Caption(lblName, "lblName", "Name:", 30, 89);
            DialogLayout.Box(txtName, "txtName", 90, 86, 190, false);
            DialogLayout.Radio(radioLoc, "radioLoc", "One set per location", 12, 122, changed);
            DialogLayout.Radio(radioReg, "radioReg", "One set per region", 12, 146, changed);
            DialogLayout.Radio(radioAssoc, "radioAssoc", "One set per association", 12, 170, changed);
            DialogLayout.Radio(radioCountry, "radioCountry", "One set per country", 12, 194, changed);
            DialogLayout.Radio(radioSoc, "radioSoc", "One set per social group", 12, 218, changed);
            DialogLayout.Radio(radioGRB, "radioGRB", "One set per genome resource bank", 12, 242, changed);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 292, 274);

            DialogLayout.FixedDialog(this, "frmMetaAdd", "Add Management Sets", 292, 316, btnOK, btnCancel,
                radioEmpty, radioSel, radioFull, lblName, txtName, radioLoc, radioReg, radioAssoc,
                radioCountry, radioSoc, radioGRB, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
