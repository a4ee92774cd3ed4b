using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// A window holding one read-only grid, FG, which the caller sizes and fills before showing
    /// the window. A style named "Yellow" is there for highlighting label cells.
    /// </summary>
    public class frmFlexGrid : Form
    {
        private C1FlexGrid m_fg;
        private Button btnClose;
        private PMxProject m_Project;

        public frmFlexGrid(string title)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 420);

            m_fg = new C1FlexGrid();
            m_fg.Name = "FG";
            m_fg.AllowEditing = false;
            m_fg.Dock = DockStyle.Fill;
            m_fg.Rows.Fixed = 1;
            m_fg.Cols.Fixed = 1;
            m_fg.Styles.Add("Yellow").BackColor = Color.Yellow;

            Panel pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 38 };
            btnClose = new Button { Text = PMxWarning.StringLibrary.LookupValueFromKey("Close"), DialogResult = DialogResult.Cancel, Size = new Size(75, 26),
                Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnClose.Location = new Point(pnlBottom.Width - btnClose.Width - 12, 6);
            pnlBottom.Controls.Add(btnClose);
            Controls.Add(m_fg);
            Controls.Add(pnlBottom);
            CancelButton = btnClose;
        }

        /// <summary>
        /// The project's table font is used when a project is passed.
        /// </summary>
        public frmFlexGrid(string title, PMxProject proj) : this(title)
        {
            m_Project = proj;
            if (m_Project != null && m_Project.TableFont != null)
                m_fg.Font = m_Project.TableFont;
        }

        public C1FlexGrid FG
        {
            get { return m_fg; }
        }
    }
}
