using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// Dialog that picks a file of empirical (e.g. molecular) kinships to read and says whether it
    /// holds kinship or relatedness coefficients; relatedness values are halved when read. The
    /// caller reads FileName and KinshipCoefficients after OK.
    /// </summary>
    public class frmReadKinship : Form
    {
        private PMxProject m_Project;

        private Label lblFormat;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private RadioButton radioKinship;
        private RadioButton radioRelatedness;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// The chosen file; empty when none was chosen.
        /// </summary>
        public string FileName
        {
            get { return txtFile.Text.Trim(); }
        }

        /// <summary>
        /// True when the file holds kinship coefficients, false for relatedness.
        /// </summary>
        public bool KinshipCoefficients
        {
            get { return radioKinship.Checked; }
        }

        public frmReadKinship(PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" +
                             m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt|" +
                             m_Project.StringLibrary.LookupValueFromKey("All Files") + " (*.*)|*.*";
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
            radioKinship = new RadioButton();
            radioRelatedness = new RadioButton();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblFormat.Location = new Point(12, 10);
            lblFormat.Name = "lblFormat";
            lblFormat.Size = new Size(420, 62);
            lblFormat.Text = "One pair per line: ID1; ID2; value (separated by ; : space or tab). Lines starting with * are filter lines. Values of -1 mark an unknown pair.";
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
            radioKinship.AutoSize = true;
            radioKinship.Checked = true;
            radioKinship.Location = new Point(12, 114);
            radioKinship.Name = "radioKinship";
            radioKinship.Text = "Kinship coefficients";
            radioRelatedness.AutoSize = true;
            radioRelatedness.Location = new Point(200, 114);
            radioRelatedness.Name = "radioRelatedness";
            radioRelatedness.Text = "Relatedness coefficients";
            btnOK.Location = new Point(276, 146);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "Read";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(357, 146);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(444, 188);
            Controls.AddRange(new Control[] { lblFormat, lblFile, txtFile, btnBrowse, radioKinship, radioRelatedness, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReadKinship";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Read Empirical Kinships";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
