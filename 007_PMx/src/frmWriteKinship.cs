/*
 * Lets the user choose a target file, then passes the path and the two check boxes to
 * GenPopulation.WriteMatrix and reports success or the exception message. Each button handler
 * first checks the project's string-editing mode. In that mode a click accepted by editPMxBtn goes
 * no further.
 */
using System;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Dialog that writes the kinship matrix of the project's population to a file: text, or
    /// binary when the name ends in ".bin", for every animal or only the managed ones, and as the
    /// full square matrix or its lower triangle.
    /// </summary>
    public class frmWriteKinship : Form
    {
        private PMxProject m_Project;

        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private CheckBox chkManaged;
        private CheckBox chkFull;
        private Button btnOK;
        private Button btnCancel;

        public frmWriteKinship(PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            txtFile.Text = m_Project.WorkingFolder + "\\" + m_Project.Name + "_kinships.txt";
            // Runs after InitializeComponent and after the default path is filled in, so every
            // control it relabels already exists.
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // When editPMxBtn returns true it has taken the click, so no save dialog opens.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt|" +
                             m_Project.StringLibrary.LookupValueFromKey("Binary Files") + " (*.bin)|*.bin";
            dlgSave.InitialDirectory = m_Project.WorkingFolder;
            if (dlgSave.ShowDialog() == DialogResult.OK)
                txtFile.Text = dlgSave.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            string fileName = txtFile.Text.Trim();
            // An empty or blank name does nothing and leaves the dialog open.
            if (fileName == "") return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                m_Project.GenPopulation.WriteMatrix(fileName, chkManaged.Checked, chkFull.Checked);
            }
            catch (Exception ex)
            {
                // The wait cursor is reset before the message box appears. Returning without
                // setting DialogResult keeps the dialog open for another try.
                Cursor.Current = Cursors.Default;
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Cannot write file") + ": " + fileName + "\r\n" + ex.Message);
                return;
            }
            Cursor.Current = Cursors.Default;
            MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Kinships written to") + " " + fileName);
            // Setting DialogResult closes the form with OK when it was shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblFile = new Label();
            txtFile = new TextBox();
            btnBrowse = new Button();
            chkManaged = new CheckBox();
            chkFull = new CheckBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.FileRow(lblFile, txtFile, btnBrowse, 12, btnBrowse_Click);
            DialogLayout.Check(chkManaged, "chkManaged", "Genetically managed animals only", 12, 48, true);
            DialogLayout.Check(chkFull, "chkFull", "Full matrix (otherwise the lower triangle)", 12, 74, true);
            DialogLayout.OkCancel(btnOK, "Write", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 444, 104);

            DialogLayout.FixedDialog(this, "frmWriteKinship", "Write Kinships", 444, 146, btnOK, btnCancel,
                lblFile, txtFile, btnBrowse, chkManaged, chkFull, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
