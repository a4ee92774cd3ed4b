using System;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// The control-building steps the code-built dialogs share: captions, boxes, label and box
    /// rows, buttons, the OK/Cancel row and the frame of a fixed dialog, and the close of a
    /// dialog that reports how many things it did. Control names are kept
    /// as given, since the strings library finds each control's text by its name.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// A label sized to its text; text is null for a label filled in later.
        /// </summary>
        internal static void Caption(Label lbl, string name, string text, int x, int y)
        {
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y);
            lbl.Name = name;
            if (text != null) lbl.Text = text;
        }

        /// <summary>
        /// Where a control stands, its name and size.
        /// </summary>
        internal static void Place(Control c, string name, int x, int y, int width, int height)
        {
            c.Location = new Point(x, y);
            c.Name = name;
            c.Size = new Size(width, height);
        }

        /// <summary>
        /// A one-line box; numbers are shown centred.
        /// </summary>
        internal static void Box(TextBox txt, string name, int x, int y, int width, bool centred)
        {
            Place(txt, name, x, y, width, 24);
            if (centred) txt.TextAlign = HorizontalAlignment.Center;
        }

        /// <summary>
        /// A caption at the left edge and its box at boxX, the caption 3 lower so their text lines
        /// up; value is the box's starting text (null for none).
        /// </summary>
        internal static void Row(Label lbl, string lblName, string text, TextBox txt, string txtName, int boxX, int y, int width,
                                 bool centred, string value = null)
        {
            Caption(lbl, lblName, text, 12, y + 3);
            Box(txt, txtName, boxX, y, width, centred);
            if (value != null) txt.Text = value;
        }

        /// <summary>
        /// For dialogs built in their constructor: a caption at the left edge and beside it, at
        /// x = 120, a box with the given text, both added to the form; the box is returned.
        /// </summary>
        internal static TextBox LabelledBox(Form form, string caption, string text, int y, int width)
        {
            form.Controls.Add(new Label { Text = caption, Location = new Point(12, y + 3), AutoSize = true });
            TextBox txt = new TextBox { Text = text, Location = new Point(120, y), Size = new Size(width, 21) };
            form.Controls.Add(txt);
            return txt;
        }

        /// <summary>
        /// A list to choose from that cannot be typed in.
        /// </summary>
        internal static void DropDown(ComboBox cbo, string name, int x, int y, int width)
        {
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;
            Place(cbo, name, x, y, width, 24);
        }

        /// <summary>
        /// The items of a list are the looked-up texts of the enum's members, in their order, so
        /// the selected index is the member's value.
        /// </summary>
        internal static void EnumItems(ComboBox cbo, Type enumType, PMxStrings strings)
        {
            foreach (object member in Enum.GetValues(enumType))
            {
                cbo.Items.Add(strings.LookupValueFromKey(member.ToString()));
            }
        }

        internal static void Check(CheckBox chk, string name, string text, int x, int y, bool isChecked = false)
        {
            chk.AutoSize = true;
            chk.Checked = isChecked;
            chk.Location = new Point(x, y);
            chk.Name = name;
            chk.Text = text;
        }

        internal static void Radio(RadioButton radio, string name, string text, int x, int y, EventHandler checkedChanged = null)
        {
            radio.AutoSize = true;
            radio.Location = new Point(x, y);
            radio.Name = name;
            radio.Text = text;
            if (checkedChanged != null) radio.CheckedChanged += checkedChanged;
        }

        internal static void Button(Button btn, string name, string text, int x, int y, EventHandler click, int width = 75, int height = 30)
        {
            Place(btn, name, x, y, width, height);
            btn.Text = text;
            btn.Click += click;
        }

        /// <summary>
        /// The OK and Cancel buttons at the bottom right of a dialog width wide.
        /// </summary>
        internal static void OkCancel(Button ok, string okText, EventHandler okClick, Button cancel, EventHandler cancelClick, int width, int y)
        {
            Button(ok, "btnOK", okText, width - 168, y, okClick);
            Button(cancel, "btnCancel", "Cancel", width - 87, y, cancelClick);
        }

        /// <summary>
        /// The OK and Cancel buttons of a dialog built in its constructor, OK at x and Cancel
        /// beside it, their texts looked up; Cancel closes the dialog and is its CancelButton.
        /// Sizable dialogs keep them at the bottom right.
        /// </summary>
        internal static void OkCancel(Form form, PMxStrings s, int x, int y, bool keepBottomRight, out Button ok, out Button cancel)
        {
            ok = new Button { Text = s.LookupValueFromKey("OK"), Location = new Point(x, y), Size = new Size(75, 26) };
            cancel = new Button { Text = s.LookupValueFromKey("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(x + 81, y), Size = new Size(75, 26) };
            if (keepBottomRight)
            {
                ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            }
            form.Controls.AddRange(new Control[] { ok, cancel });
            form.CancelButton = cancel;
        }

        /// <summary>
        /// A click handler that closes the dialog with the given result, unless the click was
        /// taken for editing the button's text (only when a project is given).
        /// </summary>
        internal static EventHandler CloseWith(Form form, PMxProject proj, DialogResult result)
        {
            return delegate (object sender, EventArgs e)
            {
                if (proj != null && proj.edittingPMxStrings && sender != null && proj.editPMxBtn(form.Name, (Button)sender)) return;
                form.DialogResult = result;
            };
        }

        /// <summary>
        /// After a dialog's action: when nothing was done it says so and stays open, otherwise it
        /// tells how many were done and closes with OK.
        /// </summary>
        internal static void CloseIfDone(Form form, PMxStrings s, int nDone, string noneKey, string doneKey)
        {
            if (nDone <= 0)
            {
                MessageBox.Show(s.LookupValueFromKey(noneKey));
                return;
            }
            MessageBox.Show(nDone.ToString() + " " + s.LookupValueFromKey(doneKey));
            form.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The "File:" caption, the box for the file name and its Browse button, in a row at y.
        /// </summary>
        internal static void FileRow(Label lbl, TextBox txt, Button browse, int y, EventHandler browseClick)
        {
            Caption(lbl, "lblFile", "File:", 12, y + 3);
            Box(txt, "txtFile", 50, y, 300, false);
            Button(browse, "btnBrowse", "Browse...", 357, y - 2, browseClick, 75, 28);
        }

        /// <summary>
        /// The six rows of a mate suitability bin table, 28 apart from y: "Bin n", the bin's upper
        /// bound and one value of the bin, in the box named valueName and n.
        /// </summary>
        internal static void BinRows(Form form, Label[] lblBin, TextBox[] txtBound, TextBox[] txtValue, string valueName, int y,
                                     int boundX, int boundWidth, int valueX, int valueWidth, bool centred)
        {
            for (int i = 0; i < 6; i++)
            {
                string n = (i + 1).ToString();
                lblBin[i] = new Label();
                txtBound[i] = new TextBox();
                txtValue[i] = new TextBox();
                Row(lblBin[i], "lblBin" + n, "Bin " + n, txtBound[i], "txtBound" + n, boundX, y + 28 * i, boundWidth, centred);
                Box(txtValue[i], valueName + n, valueX, y + 28 * i, valueWidth, centred);
                form.Controls.Add(lblBin[i]);
                form.Controls.Add(txtBound[i]);
                form.Controls.Add(txtValue[i]);
            }
        }

        /// <summary>
        /// Centred on its owner, no minimize box and not in the taskbar; a fixed dialog can also
        /// be neither resized nor maximized.
        /// </summary>
        internal static void Frame(Form form, bool fixedSize)
        {
            if (fixedSize)
            {
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
            }
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Ends the building of a fixed dialog: its Enter and Esc buttons, size, the controls not
        /// yet added, its frame, name and title.
        /// </summary>
        internal static void FixedDialog(Form form, string name, string text, int width, int height, Button accept, Button cancel,
                                         params Control[] controls)
        {
            form.AcceptButton = accept;
            form.CancelButton = cancel;
            form.ClientSize = new Size(width, height);
            form.Controls.AddRange(controls);
            Frame(form, true);
            form.Name = name;
            form.Text = text;
        }
    }
}
