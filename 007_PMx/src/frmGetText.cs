using System;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Asks for one line of text. The box starts with the text passed in; after OK the entered
    /// text is in TextFromUser.
    /// </summary>
    public class frmGetText : Form
    {
        private Label lblPrompt;
        private TextBox txtInput;
        private Button btnOK;
        private Button btnCancel;

        public frmGetText(string title, string prompt, string initialText)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 110);

            lblPrompt = new Label { Text = prompt, Location = new Point(12, 12), Size = new Size(356, 18) };
            txtInput = new TextBox { Text = initialText ?? "", Location = new Point(12, 34), Size = new Size(356, 21) };
            btnOK = new Button { Text = PMxWarning.StringLibrary.LookupValueFromKey("OK"), DialogResult = DialogResult.OK, Location = new Point(212, 72), Size = new Size(75, 26) };
            btnCancel = new Button { Text = PMxWarning.StringLibrary.LookupValueFromKey("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(293, 72), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The text in the box, trimmed of surrounding spaces.
        /// </summary>
        public string TextFromUser
        {
            get { return txtInput.Text.Trim(); }
        }
    }
}
