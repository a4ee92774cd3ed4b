using System;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Asks where the overview criteria go: saved as the default criteria (IsSaveAsDefault) or
    /// exported to a file of the user's choosing. OK returns DialogResult.OK.
    /// </summary>
    public class frmSaveCriteriaAsDefault : Form
    {
        private RadioButton radioDefault;
        private RadioButton radioFile;
        private Button btnOK;
        private Button btnCancel;

        public frmSaveCriteriaAsDefault()
        {
            InitializeComponent();
        }

        public bool IsSaveAsDefault
        {
            get { return radioDefault.Checked; }
        }

        private void InitializeComponent()
        {
            Label lblQuestion = new Label();
            radioDefault = new RadioButton();
            radioFile = new RadioButton();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblQuestion.Text = PMxWarning.StringLibrary.LookupValueFromKey("Export the criteria:");
            lblQuestion.SetBounds(12, 12, 330, 20);
            radioDefault.Text = PMxWarning.StringLibrary.LookupValueFromKey("Save as the default criteria");
            radioDefault.SetBounds(24, 38, 318, 22);
            radioFile.Text = PMxWarning.StringLibrary.LookupValueFromKey("Export to a file");
            radioFile.SetBounds(24, 62, 318, 22);
            radioFile.Checked = true;
            btnOK.Text = PMxWarning.StringLibrary.LookupValueFromKey("OK");
            btnOK.SetBounds(186, 96, 75, 26);
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = PMxWarning.StringLibrary.LookupValueFromKey("Cancel");
            btnCancel.SetBounds(267, 96, 75, 26);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { lblQuestion, radioDefault, radioFile, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(354, 134);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmSaveCriteriaAsDefault";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = PMxWarning.StringLibrary.LookupValueFromKey("Export Criteria");
            ResumeLayout(false);
        }
    }
}
