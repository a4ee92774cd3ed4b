/*
 * Shows a fixed-size About dialog. InitializeComponent lays out three labels and an OK button, and
 * the constructor then fills them from the project's string library, so every caption follows the
 * project's language.
 */
using System;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Help > About: the program's name and version, the customization in use, and the open
    /// project with the version that wrote its file.
    /// </summary>
    public class frmAbout : Form
    {
        private PMxProject m_Project;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblProject;
        private Button btnOK;

        public frmAbout(PMxProject proj)
        {
            m_Project = proj;
            InitializeComponent();
            PMxStrings s = m_Project.StringLibrary;
            Text = s.LookupValueFromKey("About") + " " + Application.ProductName;
            lblProduct.Text = Application.ProductName + " (" + s.LookupValueFromKey(PMxProject.PMxCustoms) + ")";
            lblVersion.Text = s.LookupValueFromKey("Version") + " " + PMxProject.PMxVersion;
            lblProject.Text = s.LookupValueFromKey("Project") + ": " + m_Project.Name + "\r\n" + m_Project.ProjectFile
                + "\r\n" + s.LookupValueFromKey("Saved with version") + " " + PMxProject.tVersion;
            btnOK.Text = s.LookupValueFromKey("OK");
        }

        /// <summary>
        /// OK is both the accept and the cancel button and returns DialogResult.OK, so Enter,
        /// Escape and a click all close the dialog the same way.
        /// </summary>
        private void InitializeComponent()
        {
            lblProduct = new Label();
            lblVersion = new Label();
            lblProject = new Label();
            btnOK = new Button();
            SuspendLayout();

            lblProduct.SetBounds(12, 12, 360, 22);
            lblProduct.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            lblVersion.SetBounds(12, 40, 360, 20);
            lblProject.SetBounds(12, 66, 360, 56);
            btnOK.SetBounds(297, 130, 75, 26);
            btnOK.DialogResult = DialogResult.OK;

            Controls.AddRange(new Control[] { lblProduct, lblVersion, lblProject, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new System.Drawing.Size(384, 168);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmAbout";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
