/*
 * Lists animals (the members of one set, or the population's selected list) beside a checklist of
 * every management set, and keeps a wanted-membership flag array for each animal that starts from
 * its current membership. Choosing an animal copies its flags into the checklist, and ticking a
 * set writes the new state back into that animal's flags. The metapopulation is left untouched
 * until OK, which compares each set's members with the flags and passes the differences to the
 * metapopulation's Add and Remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Individual management of the management sets: for each animal, tick the sets it belongs
    /// to. When a set is being viewed only its members are listed. OK adds and removes the
    /// animals in the project's metapopulation, which recalculates the sets' statistics.
    /// </summary>
    public class frmMetaInd : Form
    {
        private PMxProject m_Project;
        private MetaPopulation m_Meta;
        private List<Individual> m_Inds = new List<Individual>();
        // the wanted membership of each listed animal, one flag per set in SubPops order
        private List<bool[]> m_Member = new List<bool[]>();
        /// <summary>
        /// True while a selection change loads the checklist, so the ItemCheck events raised by
        /// SetItemChecked are not written back into m_Member.
        /// </summary>
        private bool m_Showing;

        private Label lblInds;
        private ListBox lstInds;
        private Label lblSets;
        private CheckedListBox chkSets;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// subPopIndex is the set being viewed, as an index into SubPops, or -1 for the whole
        /// population.
        /// </summary>
        public frmMetaInd(PMxProject proj, int subPopIndex)
        {
            m_Project = proj;
            m_Meta = proj.GenMetaPopulation;
            InitializeComponent();

            // An index out of range, including -1, lists the population's selected individuals
            // instead of one set's members.
            if (subPopIndex >= 0 && subPopIndex < m_Meta.SubPops.Count)
                m_Inds.AddRange(m_Meta.SubPops[subPopIndex].Members);
            else
                m_Inds.AddRange(proj.GenPopulation.IndividualListSelected);

            foreach (SubPopulation sp in m_Meta.SubPops)
            {
                chkSets.Items.Add(sp.Name);
            }
            foreach (Individual ind in m_Inds)
            {
                // Index k matches item k of chkSets, since both follow SubPops order; m_Member[i]
                // pairs with lstInds item i and m_Inds[i].
                bool[] member = new bool[m_Meta.SubPops.Count];
                for (int k = 0; k < m_Meta.SubPops.Count; k++)
                {
                    member[k] = m_Meta.SubPops[k].Members.Contains(ind);
                }
                m_Member.Add(member);
                lstInds.Items.Add(ind.ID + "   " + ind.Location);
            }
            m_Project.StringLibrary.SetStringsForForm(this);
            if (lstInds.Items.Count > 0) lstInds.SelectedIndex = 0;
        }

        private void lstInds_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = lstInds.SelectedIndex;
            if (i < 0) return;
            m_Showing = true;
            for (int k = 0; k < chkSets.Items.Count; k++)
            {
                chkSets.SetItemChecked(k, m_Member[i][k]);
            }
            m_Showing = false;
        }

        private void chkSets_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int i = lstInds.SelectedIndex;
            if (m_Showing || i < 0) return;
            // ItemCheck fires before the box changes, so NewValue, not the item's current state,
            // is the wanted membership.
            m_Member[i][e.Index] = e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Each set gets one add and one remove of the animals whose membership changed.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            Cursor.Current = Cursors.WaitCursor;
            for (int k = 0; k < m_Meta.SubPops.Count; k++)
            {
                SubPopulation sp = m_Meta.SubPops[k];
                List<string> adds = new List<string>();
                List<string> removes = new List<string>();
                for (int i = 0; i < m_Inds.Count; i++)
                {
                    // Only differences become changes: an animal ticked and already a member, or
                    // unticked and not a member, is skipped.
                    bool now = sp.Members.Contains(m_Inds[i]);
                    if (m_Member[i][k] && !now) adds.Add(m_Inds[i].ID);
                    else if (!m_Member[i][k] && now) removes.Add(m_Inds[i].ID);
                }
                // The lists hold IDs; each call is made only when it has animals, adds before
                // removes.
                if (adds.Count > 0) m_Meta.Add(adds, sp);
                if (removes.Count > 0) m_Meta.Remove(removes, sp);
            }
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lblInds = new Label();
            lstInds = new ListBox();
            lblSets = new Label();
            chkSets = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();

            DialogLayout.Caption(lblInds, "lblInds", "Individuals", 12, 10);
            DialogLayout.Place(lstInds, "lstInds", 12, 28, 200, 290);
            lstInds.SelectedIndexChanged += new EventHandler(lstInds_SelectedIndexChanged);
            DialogLayout.Caption(lblSets, "lblSets", "Member of management sets", 224, 10);
            chkSets.CheckOnClick = true;
            DialogLayout.Place(chkSets, "chkSets", 224, 28, 220, 290);
            chkSets.ItemCheck += new ItemCheckEventHandler(chkSets_ItemCheck);
            DialogLayout.OkCancel(btnOK, "OK", btnOK_Click, btnCancel, DialogLayout.CloseWith(this, m_Project, DialogResult.Cancel), 456, 328);

            DialogLayout.FixedDialog(this, "frmMetaInd", "Individual Management", 456, 370, btnOK, btnCancel,
                lblInds, lstInds, lblSets, chkSets, btnOK, btnCancel);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
