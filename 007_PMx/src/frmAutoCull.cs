using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that removes animals from the population automatically, one at a time, choosing
    /// each next one by the chosen measure. A count of 0 goes on until the next removal would
    /// lower gene diversity. The culls are made in the population itself, and the dialog closes
    /// with OK once at least one animal was culled.
    /// </summary>
    public class frmAutoCull : Form
    {
        private Population m_Pop;
        private PMxProject m_Project;
        private List<Individual> m_Available;

        private Label lblAvailable;
        private Label lblScheme;
        private ComboBox cboScheme;
        private Label lblNCulls;
        private TextBox txtNCulls;
        private Label lblNCullsNote;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// available holds the animals left visible in the culling table; only they can be culled.
        /// </summary>
        public frmAutoCull(Population pop, PMxProject proj, List<Individual> available)
        {
            m_Pop = pop;
            m_Project = proj;
            m_Available = available;
            InitializeComponent();

            DialogLayout.EnumItems(cboScheme, typeof(AutoCullScheme), m_Project.StringLibrary);
            cboScheme.SelectedIndex = (int)AutoCullScheme.DynamicMK;
            lblAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Animals available") + ": " + available.Count.ToString();
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            int nculls;
            if (!int.TryParse(txtNCulls.Text, out nculls) || nculls < 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number of 0 or more."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            int nDone = m_Pop.AutoCull(m_Available, nculls, (AutoCullScheme)cboScheme.SelectedIndex);
            Cursor.Current = Cursors.Default;
            DialogLayout.CloseIfDone(this, m_Project.StringLibrary, nDone, "No animals were culled.", "animals culled.");
        }

        private void InitializeComponent()
        {
            lblAvailable = new Label();
            lblScheme = new Label();
            cboScheme = new ComboBox();
            lblNCulls = new Label();
            txtNCulls = new TextBox();
            lblNCullsNote = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblAvailable, "lblAvailable", null, 12, 10);
            DialogLayout.Caption(lblScheme, "lblScheme", "Cull by:", 12, 37);
            DialogLayout.DropDown(cboScheme, "cboScheme", 130, 34, 150);
            DialogLayout.Row(lblNCulls, "lblNCulls", "Number to cull:", txtNCulls, "txtNCulls", 130, 66, 60, true, "0");
            DialogLayout.Place(lblNCullsNote, "lblNCullsNote", 12, 96, 268, 34);
            lblNCullsNote.Text = "0 culls until a further cull would lower gene diversity.";
            DialogLayout.OkCancel(btnOK, "Cull", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 292, 138);

            DialogLayout.FixedDialog(this, "frmAutoCull", "Automatic Culling", 292, 180, btnOK, btnCancel,
                lblAvailable, lblScheme, cboScheme, lblNCulls, txtNCulls, lblNCullsNote, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
