/*
 * Fills a checked list with each indicator's name, ticked by its Criteria.Show, and on OK copies
 * every tick back by position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Chooses which indicators the overview table shows: one tick per indicator, in the table's
    /// order, set from and written back to each indicator's Criteria.Show. Cancel leaves them as
    /// they were.
    /// </summary>
    public class frmOverviewAddRemove : Form
    {
        private List<Overview.Quality> m_Qualities;
        private CheckedListBox lstQualities;
        private Button btnOK;
        private Button btnCancel;

        public frmOverviewAddRemove(List<Overview.Quality> qualities)
        {
            m_Qualities = qualities;
            InitializeComponent();
            foreach (Overview.Quality q in m_Qualities)
                lstQualities.Items.Add(q.Name, q.Criteria.Show);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Items were added in m_Qualities order, so item i belongs to m_Qualities[i].
            for (int i = 0; i < m_Qualities.Count; i++)
                m_Qualities[i].Criteria.Show = lstQualities.GetItemChecked(i);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lstQualities = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            Panel pnlButtons = new Panel();
            SuspendLayout();

            lstQualities.CheckOnClick = true;
            lstQualities.Dock = DockStyle.Fill;
            lstQualities.IntegralHeight = false;

            btnOK.Text = PMxWarning.StringLibrary.LookupValueFromKey("OK");
            btnOK.SetBounds(200, 8, 75, 26);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = PMxWarning.StringLibrary.LookupValueFromKey("Cancel");
            btnCancel.SetBounds(281, 8, 75, 26);
            btnCancel.DialogResult = DialogResult.Cancel;

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 42;
            pnlButtons.Controls.AddRange(new Control[] { btnOK, btnCancel });

            Controls.Add(lstQualities);
            Controls.Add(pnlButtons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(364, 480);
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "frmOverviewAddRemove";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = PMxWarning.StringLibrary.LookupValueFromKey("Add or remove indicators");
            ResumeLayout(false);
        }
    }
}
