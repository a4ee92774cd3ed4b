using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Dialog that picks a file of pairs to read into the pairing tab. The caller reads FileName
    /// after OK and makes each pair listed in it.
    /// </summary>
    public class frmReadPairs : Form
    {
        private PMxProject m_Project;

        private Label lblFormat;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The chosen file; empty when none was chosen.
        /// </summary>
        public string FileName
        {
            get { return txtFile.Text.Trim(); }
        }

        public frmReadPairs(PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt|CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" + m_Project.StringLibrary.LookupValueFromKey("All Files") + " (*.*)|*.*";
            dlgOpen.InitialDirectory = m_Project.WorkingFolder;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
                txtFile.Text = dlgOpen.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            if (FileName == "" || !File.Exists(FileName))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please choose an existing file."));
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblFormat = new Label();
            lblFile = new Label();
            txtFile = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblFormat.Location = new Point(12, 10);
            lblFormat.Name = "lblFormat";
            lblFormat.Size = new Size(420, 62);
            lblFormat.Text = "A header line, then one pair per line: Dam ID; Sire ID; probability of success; number of offspring; location; notes (separated by ; : or tab). A file exported from the selected pairs can be read back.";
            lblFile.AutoSize = true;
            lblFile.Location = new Point(12, 81);
            lblFile.Name = "lblFile";
            lblFile.Text = "File:";
            txtFile.Location = new Point(50, 78);
            txtFile.Name = "txtFile";
            txtFile.Size = new Size(300, 24);
            btnBrowse.Location = new Point(357, 76);
            btnBrowse.Name = "btnBrowse";
            btnBrowse.Size = new Size(75, 28);
            btnBrowse.Text = "Browse...";
            btnBrowse.Click += new EventHandler(btnBrowse_Click);
            btnOK.Location = new Point(276, 116);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "Read";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(357, 116);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 158);
            Controls.AddRange(new Control[] { lblFormat, lblFile, txtFile, btnBrowse, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReadPairs";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Read Pair File";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
