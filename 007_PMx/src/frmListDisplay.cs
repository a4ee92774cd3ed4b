using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Small dialog that lists the items of one table cell (such as a parent's possible sires or
    /// their probabilities), one per line, titled with the variable's name. The lines can be
    /// edited; displayString gives them back in the cell form "[a|b|c]".
    /// </summary>
    public class frmListDisplay : Form
    {
        private Label lblTitle;
        private TextBox txtItems;
        private Button btnOK;

        /// <summary>
        /// The non-empty lines, trimmed, joined as "[a|b|c]".
        /// </summary>
        public string displayString
        {
            get
            {
                List<string> items = new List<string>();
                foreach (string line in txtItems.Lines)
                {
                    if (line.Trim() != "") items.Add(line.Trim());
                }
                return "[" + string.Join("|", items.ToArray()) + "]";
            }
        }

        public frmListDisplay(IList<string> items, string title)
        {
            InitializeComponent();
            lblTitle.Text = title;
            Text = title;
            string[] lines = new string[items.Count];
            items.CopyTo(lines, 0);
            txtItems.Lines = lines;
            if (PMxWarning.StringLibrary != null) PMxWarning.StringLibrary.SetStringsForForm(this);
        }

        public frmListDisplay(IList<string> items, string title, PMxProject proj)
            : this(items, title)
        {
            proj.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            txtItems = new TextBox();
            btnOK = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblTitle, "lblTitle", null, 8, 8);
            txtItems.Location = new Point(8, 28);
            txtItems.Multiline = true;
            txtItems.Name = "txtItems";
            txtItems.ScrollBars = ScrollBars.Vertical;
            txtItems.Size = new Size(224, 150);
            DialogLayout.Button(btnOK, "btnOK", "OK", 157, 186, btnOK_Click, 75, 28);

            ClientSize = new Size(240, 222);
            Controls.Add(lblTitle);
            Controls.Add(txtItems);
            Controls.Add(btnOK);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmListDisplay";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
