using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Dialog that removes animals from the population automatically, one at a time, choosing
    /// each next one by the chosen measure. A count of 0 goes on until the next removal would
    /// lower gene diversity. The culls are made in the population itself, and the dialog closes
    /// with OK once at least one animal was culled.
    /// </summary>
    public class frmAutoCull : Form
    {
        private Population m_Pop;
        private PMxProject m_Project;
        private List<Individual> m_Available;

        private Label lblAvailable;
        private Label lblScheme;
        private ComboBox cboScheme;
        private Label lblNCulls;
        private TextBox txtNCulls;
        private Label lblNCullsNote;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// available holds the animals left visible in the culling table; only they can be culled.
        /// </summary>
        public frmAutoCull(Population pop, PMxProject proj, List<Individual> available)
        {
            m_Pop = pop;
            m_Project = proj;
            m_Available = available;
            InitializeComponent();

            foreach (AutoCullScheme s in Enum.GetValues(typeof(AutoCullScheme)))
            {
                cboScheme.Items.Add(m_Project.StringLibrary.LookupValueFromKey(s.ToString()));
            }
            cboScheme.SelectedIndex = (int)AutoCullScheme.DynamicMK;
            lblAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Animals available") + ": " + available.Count.ToString();
            m_Project.StringLibrary.SetStringsForForm(this);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            int nculls;
            if (!int.TryParse(txtNCulls.Text, out nculls) || nculls < 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number of 0 or more."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            int nDone = m_Pop.AutoCull(m_Available, nculls, (AutoCullScheme)cboScheme.SelectedIndex);
            Cursor.Current = Cursors.Default;
            if (nDone <= 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No animals were culled."));
                return;
            }
            MessageBox.Show(nDone.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("animals culled."));
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            lblAvailable = new Label();
            lblScheme = new Label();
            cboScheme = new ComboBox();
            lblNCulls = new Label();
            txtNCulls = new TextBox();
            lblNCullsNote = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblAvailable.AutoSize = true;
            lblAvailable.Location = new Point(12, 10);
            lblAvailable.Name = "lblAvailable";
            lblScheme.AutoSize = true;
            lblScheme.Location = new Point(12, 37);
            lblScheme.Name = "lblScheme";
            lblScheme.Text = "Cull by:";
            cboScheme.DropDownStyle = ComboBoxStyle.DropDownList;
            cboScheme.Location = new Point(130, 34);
            cboScheme.Name = "cboScheme";
            cboScheme.Size = new Size(150, 24);
            lblNCulls.AutoSize = true;
            lblNCulls.Location = new Point(12, 69);
            lblNCulls.Name = "lblNCulls";
            lblNCulls.Text = "Number to cull:";
            txtNCulls.Location = new Point(130, 66);
            txtNCulls.Name = "txtNCulls";
            txtNCulls.Size = new Size(60, 24);
            txtNCulls.Text = "0";
            txtNCulls.TextAlign = HorizontalAlignment.Center;
            lblNCullsNote.Location = new Point(12, 96);
            lblNCullsNote.Name = "lblNCullsNote";
            lblNCullsNote.Size = new Size(268, 34);
            lblNCullsNote.Text = "0 culls until a further cull would lower gene diversity.";
            btnOK.Location = new Point(124, 138);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 30);
            btnOK.Text = "Cull";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(205, 138);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 30);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(292, 180);
            Controls.AddRange(new Control[] { lblAvailable, lblScheme, cboScheme, lblNCulls, txtNCulls, lblNCullsNote, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAutoCull";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Automatic Culling";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
