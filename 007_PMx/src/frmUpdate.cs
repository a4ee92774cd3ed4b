/*
 * Builds a small fixed dialog whose label shows the server's version above the running
 * PMxProject.PMxVersion, with all visible text taken from the PMxStrings lookup. Its single button
 * serves as both accept and cancel button, so Enter and Escape close it with OK.
 */
using System;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Help > Check for updates, when the update server names a newer version than this one:
    /// shows both versions.
    /// </summary>
    public class frmUpdate : Form
    {
        private Label lblMessage;
        private Button btnOK;

        /// <param name="webVersion">The version text the update server returned, e.g. "1.8.2".</param>
        public frmUpdate(string webVersion, PMxStrings strings)
        {
            InitializeComponent();
            Text = strings.LookupValueFromKey("Update available");
            // Trim removes spaces or a trailing line break from the server's text before it is
            // joined into the label.
            lblMessage.Text = strings.LookupValueFromKey("A newer version is available:") + " " + webVersion.Trim() + "\r\n"
                + strings.LookupValueFromKey("This version:") + " " + PMxProject.PMxVersion;
            btnOK.Text = strings.LookupValueFromKey("OK");
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            btnOK = new Button();
            SuspendLayout();

            lblMessage.SetBounds(12, 12, 330, 44);
            btnOK.SetBounds(267, 64, 75, 26);
            btnOK.DialogResult = DialogResult.OK;

            Controls.AddRange(new Control[] { lblMessage, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new System.Drawing.Size(354, 102);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmUpdate";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
