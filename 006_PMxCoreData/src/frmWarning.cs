/*
 * Builds a modal dialog from a PMxWarning: a read-only scrolling box for the message and a bottom
 * row of buttons whose DialogResult closes the form and tells the caller the choice.
 */
using System.Windows.Forms;

namespace PMxCoreData
{
    /// <summary>
    /// Shows a PMxWarning: its title and message, with OK, and Cancel or Abort where the warning
    /// offers them (AbortOnly shows Abort alone).
    /// </summary>
    public class frmWarning : Form
    {
        public frmWarning(PMxWarning warning)
        {
            Text = warning.Title;
            Width = 480;
            Height = 260;
            StartPosition = FormStartPosition.CenterParent;
            var txt = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Text = warning.Message };
            // Right-to-left flow puts the first button added at the right edge, so Abort, then
            // Cancel, then OK go leftwards.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Controls.Add(txt);
            Controls.Add(buttons);
            if (warning.AbortOnly)
            {
                AddButton(buttons, "Abort", DialogResult.Abort);
                // Returning here leaves the dialog without an AcceptButton.
                return;
            }
            if (warning.AbortOption) AddButton(buttons, "Abort", DialogResult.Abort);
            if (warning.CancelOption) AddButton(buttons, "Cancel", DialogResult.Cancel);
            AcceptButton = AddButton(buttons, "OK", DialogResult.OK);
        }

        private Button AddButton(FlowLayoutPanel panel, string text, DialogResult result)
        {
            // The English caption is the lookup key, so the shown text follows the strings
            // library.
            var btn = new Button { Text = PMxWarning.StringLibrary.LookupValueFromKey(text), DialogResult = result };
            panel.Controls.Add(btn);
            return btn;
        }
    }
}
