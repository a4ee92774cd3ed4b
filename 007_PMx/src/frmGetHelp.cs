using System;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Help > Where do I go to get help: lists the help the Help menu offers.
    /// </summary>
    public class frmGetHelp : Form
    {
        private Label lblHelp;
        private Button btnOK;

        public frmGetHelp()
        {
            InitializeComponent();
            PMxStrings s = PMxWarning.StringLibrary;
            Text = s.LookupValueFromKey("Where do I go to get help?");
            lblHelp.Text = s.LookupValueFromKey("Help > Manual opens the manual.") + "\r\n\r\n"
                + s.LookupValueFromKey("F1 or Help > Help opens the manual at the page for the tab in view.") + "\r\n\r\n"
                + s.LookupValueFromKey("Help > Glossary opens the glossary of terms.");
            btnOK.Text = s.LookupValueFromKey("OK");
        }

        private void InitializeComponent()
        {
            lblHelp = new Label();
            btnOK = new Button();
            SuspendLayout();

            lblHelp.SetBounds(12, 12, 390, 96);
            btnOK.SetBounds(327, 116, 75, 26);
            btnOK.DialogResult = DialogResult.OK;

            Controls.AddRange(new Control[] { lblHelp, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new System.Drawing.Size(414, 154);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmGetHelp";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
