/*
 * Handles edits and button actions on the pairing and culling grids of the genetics form, along
 * with panel layout and kinship lookups. Each grid keeps the underlying Pair or Individual object
 * in its last column. Handlers read that object, call m_Pop (DoPair, UnPair, DoCull, UnCull) and
 * then rebuild the dependent pair, cull and statistics tables. When chkCullsApplyToDemog is
 * checked, culled individuals are removed from the project's demographic age structure, and
 * restored individuals are added back, so the two stay in step. Most handlers check IsLoading
 * first so that refilling tables from code does not trigger them. Button handlers first let
 * editPMxBtn consume the click while string-editing mode is on.
 */
using C1.Win.C1FlexGrid;
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Security;
using System.Windows.Forms;

using Genetics;

namespace PMx
{
    /// <summary>
    /// Summary description for frmGenetics.
    /// </summary>
    public partial class frmGenetics : System.Windows.Forms.Form
	{
        /// <summary>
        /// Writes an edit made in the selected-pairs grid back to the Pair stored in that row's
        /// last column. Probability of success and number of offspring cannot be changed in place,
        /// so those edits rebuild the pair. Location and notes edits change the pair and its
        /// parents' records directly.
        /// </summary>
        private void fgPairSelected_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (!IsLoading)
            {
                int r;
                r = e.Row;
                PMxCoreData.Pair p;
                p = (PMxCoreData.Pair)fgPairSelected[r, fgPairSelected.Cols.Count - 1];
                // Location and notes are read before any rebuild so they can be copied onto the
                // replacement pair.
                string loc = p.Location;
                string note = p.Notes;
                if (e.Col == 2)
                {
                    PMxCoreData.Pair outPair;
                    // Judging by the DoPair argument order, column 2 is the probability of
                    // success. A new pair is made from the edited value and the old pair's other
                    // fields, and then the old pair is removed.
                    outPair = m_Pop.DoPair(p.Sire, p.Dam, p.NKids, System.Convert.ToDouble(fgPairSelected[r, 2]), p.MSI);
                    m_Pop.UnPair(p);
                    outPair.Location = loc;
                    outPair.Notes = note;
                    // The grid is rebuilt because the row still refers to the removed Pair.
                    resetPairs();
                }
                else if (e.Col == 3)
                {
                    PMxCoreData.Pair outPair;
                    outPair = m_Pop.DoPair(p.Sire, p.Dam, System.Convert.ToDouble(fgPairSelected[r, 3]), p.ProbSuccess, p.MSI);
                    m_Pop.UnPair(p);
                    outPair.Location = loc;
                    outPair.Notes = note;
                    resetPairs();
                }
                else if (e.Col == 8)
                {
                    // The location is upper-cased so it compares equal to the parents' upper-cased
                    // locations below.
                    p.Location = fgPairSelected[r, 8].ToString().ToUpper();
                    // An empty or blank location leaves the parents' transfer records untouched.
                    if (p.Location.Trim() != "")
                    {
                        // A parent not already at the pair's location is marked for transfer
                        // there. Only Hold is promoted to SendTo, so any other disposition
                        // the keeper set is kept.
                        if (p.Location != p.Dam.Location.ToUpper())
                        {
                            p.Dam.Recs.newLocation = p.Location;
                            if (p.Dam.Recs.disp == Disposition.Hold) p.Dam.Recs.disp = Disposition.SendTo;
                        }
                        if (p.Location != p.Sire.Location.ToUpper())
                        {
                            p.Sire.Recs.newLocation = p.Location;
                            if (p.Sire.Recs.disp == Disposition.Hold) p.Sire.Recs.disp = Disposition.SendTo;
                        }

                        // This undoes a transfer for a parent that already lives at the pair's
                        // location, clearing its destination. Only SendTo is demoted to Hold, so other
                        // dispositions are left alone.
                        if (p.Dam.Location.ToUpper() == p.Location.ToUpper())
                        {
                            p.Dam.Recs.newLocation = "";
                            if (p.Dam.Recs.disp == Disposition.SendTo) p.Dam.Recs.disp = Disposition.Hold;
                        }
                        if (p.Sire.Location.ToUpper() == p.Location.ToUpper())
                        {
                            p.Sire.Recs.newLocation = "";
                            if (p.Sire.Recs.disp == Disposition.SendTo) p.Sire.Recs.disp = Disposition.Hold;
                        }
                    }
                }
                else if (e.Col == 9)
                {
                    // The pair note is appended to each parent's record notes, with "; " added
                    // only when the parent already has notes. For example, "lame" plus "watch"
                    // gives "lame; watch". Each edit appends again.
                    p.Notes = fgPairSelected[r, 9].ToString();
                    if (p.Notes.Trim() != "")
                    {
                        if (p.Dam.Recs.notes.Trim() != "") p.Dam.Recs.notes += "; ";
                        p.Dam.Recs.notes += p.Notes;
                        if (p.Sire.Recs.notes.Trim() != "") p.Sire.Recs.notes += "; ";
                        p.Sire.Recs.notes += p.Notes;
                    }
                }
            }
        }
        /// <summary>
        /// Re-runs TestCull and then the shared row-change handling whenever the cull-pool cursor
        /// moves, except during loading.
        /// </summary>
        private void fgCullPop_RowColChange(object sender, System.EventArgs e)
        {
            if (IsLoading == false)
            {
                TestCull();
                Table_RowColChange(sender, e);
            }
        }
        /// <summary>
        /// Culls the individual in the current cull-pool row. Row 0 is the header, so only rows
        /// from 1 up are acted on.
        /// </summary>
        private void btCullAccept_Click(object sender, System.EventArgs e)
        {
            int r;
            r = fgCullPop.Row;
            if (r > 0)
            {
                Individual I;
                I = (Individual)fgCullPop[r, fgCullPop.Cols.Count - 1];
                // When DoCull returns false, nothing is refreshed.
                if (m_Pop.DoCull(I))
                {
                    UpdateCullTable();
                    ResortTable(fgCullPop);
                    SetCullSelectedTable();
                    while (r < fgCullPop.Rows.Count && !fgCullPop.Rows[r].Visible) r++;
                    if (r < fgCullPop.Rows.Count)
                    {
                        fgCullPop.Row = r;
                    }
                    else
                    {
                        r = fgCullPop.Row;
                        while (r >= 0 && !fgCullPop.Rows[r].Visible) r--;
                        if (r >= 0) fgCullPop.Row = r;
                    }
                    // The age structure changes only while the checkbox is on, matching how
                    // chkCullsApplyToDemog_CheckedChanged treats existing culls.
                    if (chkCullsApplyToDemog.Checked)
                    {
                        m_Project.Demog.RemoveIndividualFromAgeStructure(I);
                    }
                    UpdatePairTables();
                    SetPairSelectedTable();
                    SetCurrentPopStatsLabel();
                }
            }
        }

        /// <summary>
        /// Opens the auto-cull dialog over the individuals currently visible in the cull pool, then
        /// refreshes every cull and pair view if the dialog returns OK.
        /// </summary>
        private void btnCullAuto_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            }
            // A snapshot of the culls made before the dialog lets the loop at the end remove only
            // newly culled individuals from the age structure. For example, with {A,B} before and
            // {A,B,C} after, only C is removed.
            List<Individual> oldCulls = new List<Individual>();
            if (chkCullsApplyToDemog.Checked)
            {
                for (int i = 1; i < fgCullSelected.Rows.Count; i++)
                {
                    oldCulls.Add((Individual)fgCullSelected[i, fgCullSelected.Cols.Count - 1]);
                }
            }

            // Only visible rows are passed, so the pool's current filter limits the candidates.
            // Row 0 is the header.
            List<Individual> toIter = new List<Individual>();
            for(int i = 1; i < fgCullPop.Rows.Count; i++)
            {
                if (fgCullPop.Rows[i].Visible) toIter.Add((Individual)fgCullPop[i, fgCullPop.Cols.Count - 1]);
            }

            frmAutoCull frmAuto = new frmAutoCull(m_Pop, m_Project, toIter);
            
            if (frmAuto.ShowDialog() == DialogResult.OK)
            {
                UpdateCullTable();
                ResortTable(fgCullPop);
                SetCullSelectedTable();
                TestCull();

                UpdatePairTables();
                SetPairSelectedTable();
                TestPair();
                SetCurrentPopStatsLabel();
                if (chkCullsApplyToDemog.Checked)
                {
                    for (int i = 1; i < fgCullSelected.Rows.Count; i++)
                    {
                        Individual I = (Individual)fgCullSelected[i, fgCullSelected.Cols.Count - 1];
                        if (oldCulls.IndexOf(I) < 0) m_Project.Demog.RemoveIndividualFromAgeStructure(I);
                    }
                }
            }
        }
        /// <summary>
        /// Reverses the cull selected in the culled list and makes that individual visible in the
        /// pool again.
        /// </summary>
        private void btnCullRemove_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            }
            int r;
            r = fgCullSelected.Row;
            if (r > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                Individual I;
                I = (Individual)fgCullSelected[r, fgCullSelected.Cols.Count - 1];
                if (m_Pop.UnCull(I))
                {
                    // The first pool row holding the same Individual reference is unhidden.
                    for(int i = 1; i < fgCullPop.Rows.Count; i++)
                    {
                        if (I == (Individual)fgCullPop[i, fgCullPop.Cols.Count - 1])
                        {
                            fgCullPop.Rows[i].Visible = true;
                            break;
                        }
                    }
                    // The individual returns to the age structure only when culls are being
                    // applied to demographics.
                    if (chkCullsApplyToDemog.Checked)
                    {
                        m_Project.Demog.AddIndividualToAgeStructure(I);
                    }
                    UpdateCullTable();
                    TestCull();
                    SetCullSelectedTable();

                    // The pair male and female grids are refiltered with their saved filters so
                    // their visible rows reflect the restored individual.
                    FilterTableIndividualData(fgPairMales, m_Project.GenTableFilterPairMales, this.lblPairMalesFilter);
                    FilterTableIndividualData(fgPairFemales, m_Project.GenTableFilterPairFemales, this.lblPairFemalesFilter);

                    UpdatePairTables();
                    SetPairSelectedTable();
                    SetCurrentPopStatsLabel();

                }
                // The cursor is reset whether or not UnCull succeeded.
                Cursor.Current = Cursors.Default;
            }
        }
	/// <summary>
	/// Toggling moves every individual in the culled list out of or back into the age structure,
	/// then records the setting on the project. During loading nothing is moved or recorded.
	/// </summary>
	private void chkCullsApplyToDemog_CheckedChanged(object sender, System.EventArgs e)
	{
            if (IsLoading == false)
            {
                if (chkCullsApplyToDemog.Checked)
                {
                    for (int i = 1; i < fgCullSelected.Rows.Count; i++)
                    {
                        Individual I;
                        I = (Individual)fgCullSelected[i, fgCullSelected.Cols.Count - 1];
                        m_Project.Demog.RemoveIndividualFromAgeStructure(I);
                    }
                }
                else
                {
                    for (int i = 1; i < fgCullSelected.Rows.Count; i++)
                    {
                        Individual I;
                        I = (Individual)fgCullSelected[i, fgCullSelected.Cols.Count - 1];
                        m_Project.Demog.AddIndividualToAgeStructure(I);
                    }
                }
                m_Project.ApplyCullsToDemog = chkCullsApplyToDemog.Checked;
            }
	}
      /// <summary>
      /// Sizes the cull-pool grid to fill the left panel, leaving a filter row 8 px below it, and
      /// lines up the export and read buttons with the filter button.
      /// </summary>
      private void tbpCulling_Layout(object sender, LayoutEventArgs e)
        {
            fgCullPop.Height = pnlCullsLeft.Height - fgCullPop.Top - (btnCullFilter.Height) - 16;
            fgCullPop.Width = pnlCullsLeft.Width - 16;
            btnCullFilter.Left = fgCullPop.Right - btnCullFilter.Width;
            lblCullFilter.Left = btnCullFilter.Left - lblCullFilter.Width - 8;
            btnCullFilter.Top = fgCullPop.Bottom + 8;
            lblCullFilter.Top = btnCullFilter.Top + 4;
            btnCullExport.Top = btnCullFilter.Top;
            btnReadCulls.Top = btnCullFilter.Top;

            // On the right panel, Remove sits 28 px above the bottom and Remove All sits 26 px
            // below it. The selected-culls grid ends 8 px above Remove.
            btnCullRemove.Top = pnlCullsRight.Height - btnCullRemove.Height - 28;
            btnExportCulls.Top = btnCullRemove.Top;
            lblCullCount.Top = btnCullRemove.Top;
            btnCullRemoveAll.Top = btnCullRemove.Top + 26;
            fgCullSelected.Height = btnCullRemove.Top - fgCullSelected.Top - 8;

        }

        /// <summary>
        /// Lets the individuals grid fill the panel above a right-aligned filter button, with the
        /// filter label placed 8 px to its left.
        /// </summary>
        private void pnlIndividual_Layout(object sender, LayoutEventArgs e)
        {
            fgIndividuals.Height = pnlIndividual.Height - btnIndividualFilter.Height - 16;
            btnIndividualFilter.Left = pnlIndividual.Width - btnIndividualFilter.Width - 8;
            btnIndividualFilter.Top = fgIndividuals.Bottom + 8;
            lblIndividualFilter.Top = btnIndividualFilter.Top + 4;
            lblIndividualFilter.Left = btnIndividualFilter.Left - lblIndividualFilter.Width - 8;
        }

        /// <summary>
        /// Applies the same filter-button layout as the individuals panel to the founders panel.
        /// </summary>
        private void pnlFounder_Layout(object sender, LayoutEventArgs e)
        {
            fgFounders.Height = pnlFounder.Height - btnFoundersFilter.Height - 16;
            btnFoundersFilter.Left = pnlFounder.Width - btnFoundersFilter.Width - 8;
            btnFoundersFilter.Top = fgFounders.Bottom + 8;
            lblFoundersFilter.Top = btnFoundersFilter.Top + 4;
            lblFoundersFilter.Left = btnFoundersFilter.Left - lblFoundersFilter.Width - 8;
        }

        /// <summary>
        /// Right-aligns the filter label and button when both fit to the right of the sort combo.
        /// Otherwise they are placed directly after the combo. For example, with panel 600, button
        /// 80, label 100 and combo ending at 300, the test 404 &gt; 300 holds, so the button goes
        /// at 512 and the label at 404.
        /// </summary>
        private void pnlKinshipBottom_Layout(object sender, LayoutEventArgs e)
        {
            if(pnlKinshipBottom.Width - btnKinshipFilter.Width - lblKinshipFilter.Width - 16 > cboKinshipSort.Right)
            {
                btnKinshipFilter.Left = pnlKinshipBottom.Width - btnKinshipFilter.Width - 8;
                lblKinshipFilter.Left = btnKinshipFilter.Left - lblKinshipFilter.Width - 8;
            }
            else
            {
                lblKinshipFilter.Left = cboKinshipSort.Right + 8;
                btnKinshipFilter.Left = lblKinshipFilter.Right + 8;
            }
        }

        /// <summary>
        /// Uses the same fit test as the kinship panel, with the additional-data combo as the left
        /// boundary.
        /// </summary>
        private void pnlPairwiseBottom_Layout(object sender, LayoutEventArgs e)
        {
            if (pnlPairwiseBottom.Width - btnPairwiseFilter.Width - lblPairwiseFilter.Width - 16 > cboPairwiseAddlData.Right)
            {
                btnPairwiseFilter.Left = pnlPairwiseBottom.Width - btnPairwiseFilter.Width - 8;
                lblPairwiseFilter.Left = btnPairwiseFilter.Left - lblPairwiseFilter.Width - 8;
            }
            else
            {
                lblPairwiseFilter.Left = cboPairwiseAddlData.Right + 8;
                btnPairwiseFilter.Left = lblPairwiseFilter.Right + 8;
            }
        }


        /// <summary>
        /// Shows the kinship between the two entered IDs. If either ID is blank, the handler
        /// returns and the result field is left as it was.
        /// </summary>
        private void btnKinship_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            }
            if (txtKinshipID1.Text == null || txtKinshipID1.Text.Trim() == "") return;
            if (txtKinshipID2.Text == null || txtKinshipID2.Text.Trim() == "") return;

            string coefficientType = m_Project.StringLibrary.LookupValueFromKey(cboKinshipDisplay.Text);

            try
            {
                // Standard kinship is computed first and is replaced by known kinship when the
                // display choice maps to KinshipKnown. Values are shown to four decimals.
                txtKinship.Text = m_Pop.GetKinship(txtKinshipID1.Text.Trim(), txtKinshipID2.Text.Trim()).ToString("0.0000");
                if (coefficientType == m_Project.StringLibrary.LookupValueFromKey("KinshipKnown")) txtKinship.Text = m_Pop.GetKinKnown(txtKinshipID1.Text.Trim(), txtKinshipID2.Text.Trim()).ToString("0.0000");
            }
            catch (System.Exception ee)
            {
                // Any exception from the lookup is shown to the user, and the result field is
                // cleared.
                MessageBox.Show(ee.Message);
                txtKinship.Text = "";
            }
        }

        /// <summary>
        /// Runs the auto-pair dialog over the visible male and female candidates and refreshes the
        /// pair and cull views if the dialog returns OK.
        /// </summary>
        private void btnPairAuto_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            }
            List<Individual> males, females;
            males = new List<Individual>();
            females = new List<Individual>();

            for (int i = 1; i < fgPairMales.Rows.Count; i++)
            {
                if (fgPairMales.Rows[i].Visible) males.Add((Individual)fgPairMales[i, fgPairMales.Cols.Count - 1]);
            }
            for (int i = 1; i < fgPairFemales.Rows.Count; i++)
            {
                if (fgPairFemales.Rows[i].Visible) females.Add((Individual)fgPairFemales[i, fgPairFemales.Cols.Count - 1]);
            }
            double expSuccess;
            // An expected success value that cannot be parsed defaults to 1.
            if (!double.TryParse(txtPairsExpSuccess.Text, out expSuccess)) expSuccess = 1;
            frmAutoPair auto = new frmAutoPair(this.m_Pop, males, females, expSuccess, m_Project);
            if (auto.ShowDialog() == DialogResult.OK)
            {
                // IsLoading is held true while tables are rebuilt so that edit and row-change
                // handlers ignore the changes. TestPair runs only after it is cleared.
                IsLoading = true;
                UpdatePairTables();
                ResortTable(fgPairMales);
                ResortTable(fgPairFemales);
                SetPairSelectedTable();
                IsLoading = false;
                TestPair();

                SetCurrentPopStatsLabel();
                // Cull tables are refreshed as well, since pairing changes the population the cull
                // views show.
                UpdateCullTable();
                SetCullSelectedTable();
            }
        }

        /// <summary>
        /// Delete is enabled only past row 1, so the first data row cannot be deleted. Column 6
        /// plus one selects the combo item; for example, a value of 0 selects item 1.
        /// </summary>
        private void fgMetaPopList_RowColChange(object sender, System.EventArgs e)
        {
            btnMetaPopDel.Enabled = (fgMetaPopList.Row > 1);
            if (fgMetaPopList.Row > 0)
            {
                cboMetaPopSelect.SelectedIndex = (int)fgMetaPopList[fgMetaPopList.Row, 6] + 1;
            }
        }

        /// <summary>
        /// Item 0 also reapplies the meta filter and refills the list. Remove is enabled only for
        /// items after 0.
        /// </summary>
        private void cboMetaPopSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateMetaTableInds();
            UpdateMetaTableList();
            if (cboMetaPopSelect.SelectedIndex == 0)
            {
                FilterTableIndividualData(fgMetaInds, m_Project.GenTableFilterMeta, this.lblMetaFilter);
                fillMetaIndList();
            }
            btnMetaRemove.Enabled = cboMetaPopSelect.SelectedIndex > 0;
        }

    }
}
