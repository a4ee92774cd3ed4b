using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PMx
{
    /// <summary>
    /// The dialogs that pick an existing file to read: a note on the file's format, the file box
    /// with its Browse button, any options of the dialog below it, and Read and Cancel. Read
    /// closes with OK only when the file exists; the caller reads FileName after OK.
    /// </summary>
    public abstract class frmReadFile : Form
    {
        protected PMxProject m_Project;
        private string m_Filter;
        private bool m_BrowseInWorkingFolder;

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

        protected frmReadFile(PMxProject proj)
        {
            m_Project = proj;
        }

        /// <summary>
        /// Builds the dialog and sets its strings. filter is the Browse dialog's file filter;
        /// options are laid out by the dialog from y = 114, and move Read and Cancel down a row.
        /// </summary>
        protected void Build(string name, string text, string format, string filter, bool browseInWorkingFolder, params Control[] options)
        {
            m_Filter = filter;
            m_BrowseInWorkingFolder = browseInWorkingFolder;
            InitializeComponent(name, text, format, options);
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = m_Filter;
            if (m_BrowseInWorkingFolder) dlgOpen.InitialDirectory = m_Project.WorkingFolder;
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

        private void InitializeComponent(string name, string text, string format, Control[] options)
        {
            lblFormat = new Label();
            lblFile = new Label();
            txtFile = new TextBox();
            btnBrowse = new Button();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Place(lblFormat, "lblFormat", 12, 10, 420, 62);
            lblFormat.Text = format;
            DialogLayout.FileRow(lblFile, txtFile, btnBrowse, 78, btnBrowse_Click);
            int optionsHeight = options.Length > 0 ? 30 : 0;
            DialogLayout.OkCancel(btnOK, "Read", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 444, 116 + optionsHeight);

            List<Control> controls = new List<Control> { lblFormat, lblFile, txtFile, btnBrowse };
            controls.AddRange(options);
            controls.Add(btnOK);
            controls.Add(btnCancel);
            DialogLayout.FixedDialog(this, name, text, 444, 158 + optionsHeight, btnOK, btnCancel, controls.ToArray());
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
