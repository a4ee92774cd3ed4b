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
            DialogLayout.Frame(this, true);
            ClientSize = new Size(380, 110);

            lblPrompt = new Label { Text = prompt, Location = new Point(12, 12), Size = new Size(356, 18) };
            txtInput = new TextBox { Text = initialText ?? "", Location = new Point(12, 34), Size = new Size(356, 21) };
            Controls.AddRange(new Control[] { lblPrompt, txtInput });
            DialogLayout.OkCancel(this, PMxWarning.StringLibrary, 212, 72, false, out btnOK, out btnCancel);
            btnOK.DialogResult = DialogResult.OK;
            AcceptButton = btnOK;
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
