using System;
using System.Drawing;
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
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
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
            if (fileName == "") return;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                m_Project.GenPopulation.WriteMatrix(fileName, chkManaged.Checked, chkFull.Checked);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Cannot write file") + ": " + fileName + "\r\n" + ex.Message);
                return;
            }
            Cursor.Current = Cursors.Default;
            MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Kinships written to") + " " + fileName);
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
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

            lblFile.AutoSize = true;
            lblFile.Location = new Point(12, 15);
            lblFile.Name = "lblFile";
            lblFile.Text = "File:";
            txtFile.Location = new Point(50, 12);
            txtFile.Name = "txtFile";
            txtFile.Size = new Size(300, 24);
            btnBrowse.Location = new Point(357, 10);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(75, 28);
            btnBrowse.Text = "Browse...";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            chkManaged.AutoSize = true;
            chkManaged.Checked = true;
            chkManaged.Location = new Point(12, 48);
            chkManaged.Name = "chkManaged";
            chkManaged.Text = "Genetically managed animals only";
            chkFull.AutoSize = true;
            chkFull.Checked = true;
            chkFull.Location = new Point(12, 74);
            chkFull.Name = "chkFull";
            chkFull.Text = "Full matrix (otherwise the lower triangle)";
            btnOK.Location = new Point(276, 104);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "Write";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(357, 104);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 146);
            Controls.AddRange(new Control[] { lblFile, txtFile, btnBrowse, chkManaged, chkFull, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmWriteKinship";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Write Kinships";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
