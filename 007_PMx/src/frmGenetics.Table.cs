/*
 * Event handlers for the genetics form's tables: they build, edit and delete sub-populations from
 * the individuals grid fgMetaInds, open the comparison and genetic-analysis settings dialogs, fill
 * the kinship grid's extra variable column and run filter dialogs for several grids. The grids
 * handled here keep the Individual object in their last column, and the row loops skip the leading
 * header rows. Each filter dialog loop reopens the dialog while the user answers Retry, resetting
 * the filter to a default first, and applies the result only on OK. After sub-populations change,
 * the handlers refresh the tables through SetTabMeta or the UpdateMetaTable methods.
 */
namespace PMx
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using MateRxApp;

    using C1.Win.C1FlexGrid;


    using MathNet.Numerics.LinearAlgebra;


    using Genetics;


    using Demography;

    using PMxCoreData;


    /// <summary>
    /// Genetics Tab - data tables
    /// </summary>
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Adds new sub-populations to m_Project.GenMetaPopulation in the way picked in frmMetaAdd.
        /// The dialog's Choice string selects one branch, and each branch appends one or more
        /// SubPopulation objects built on m_Pop. The wait cursor and the final SetTabMeta refresh
        /// apply only when the dialog returns OK.
        /// </summary>
        private void btnMetaPopAdd_Click(object sender, EventArgs e)
        {
            // The second argument tells the dialog whether any rows of fgMetaInds are selected.
            PMx.frmMetaAdd dialog = new PMx.frmMetaAdd(this.m_Project, this.fgMetaInds.Rows.Selected.Count > 0);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;
                // "Empty" makes a sub-population with no members and passes false as the last
                // constructor argument, where every other branch passes true.
                if (dialog.Choice == "Empty")
                {
                    Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, new List<Individual>(), dialog.PopName, null, false);
                    m_Project.GenMetaPopulation.Add(meta);
                }
                else if (dialog.Choice == "Sel")
                {
                    List<Individual> iList = new List<Individual>();
                    for (int r = 0; r < this.fgMetaInds.Rows.Selected.Count; r++)
                    {
                        // Selected rows that the current filter has hidden are skipped, so only
                        // visible selected individuals join; the Individual comes from the grid's
                        // last column.
                        if (this.fgMetaInds.Rows.Selected[r].Visible)
                            iList.Add((Individual)this.fgMetaInds[this.fgMetaInds.Rows.Selected[r].Index, this.fgMetaInds.Cols.Count - 1]);
                    }
                    Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, iList, dialog.PopName, null, true);
                    m_Project.GenMetaPopulation.Add(meta);
                }
                else if (dialog.Choice == "Full")
                {
                    List<Individual> iList = new List<Individual>();
                    // Starts at row 1 to skip the header and takes every visible row, so the
                    // sub-population matches the currently filtered table.
                    for (int r = 1; r < this.fgMetaInds.Rows.Count; r++)
                    {
                        if(this.fgMetaInds.Rows[r].Visible)
                            iList.Add((Individual)this.fgMetaInds[this.fgMetaInds.Rows[r].Index, this.fgMetaInds.Cols.Count - 1]);
                    }
                    Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, iList, dialog.PopName, null, true);
                    m_Project.GenMetaPopulation.Add(meta);
                }
                else if (dialog.Choice == "Loc")
                {
                    // The grouping branches below work only on visible rows, so the user confirms
                    // that the current filter will shape the groups.
                    DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Generating populations by location will use the filter you have chosen for the individual table at right.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        List<string> locations = new List<string>();
                        List<List<Individual>> inds = new List<List<Individual>>();
                        // First pass: collect each distinct Location among visible rows and add
                        // one empty bucket per value, so locations and inds always have the same
                        // count.
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;
                            string location = ((Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1]).Location;
                            if (locations.IndexOf(location) < 0)
                            {
                                locations.Add(location);
                                inds.Add(new List<Individual>());
                            }
                        }
                        // If more than 1 location, sort list of locations alphabetically
                        locations.Sort();

                        // Second pass: because every bucket is still empty, sorting the names
                        // first does no harm; each individual's bucket index is looked up again in
                        // the sorted list. Example: visible locations "B", "A", "B" give locations
                        // ["A","B"], inds[0] with one individual and inds[1] with two.
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;

                            Individual ind = (Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1];
                            int index = locations.IndexOf(ind.Location);
                            // The index is found because the first pass saw the same visible rows
                            // and recorded every location among them.
                            inds[index].Add(ind);
                        }

                        for (int k = 0; k < locations.Count; k++)
                        {
                            // An empty or whitespace-only location is named "NO LOC" so the new
                            // sub-population still has a readable name.
                            string newLoc = "NO LOC";
                            if (locations[k].Trim() != "")
                            {
                                newLoc = locations[k];
                            }
                            // One sub-population is created per distinct location, in alphabetical
                            // order of the location values.
                            Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, inds[k], newLoc, null, true);
                            m_Project.GenMetaPopulation.Add(meta);
                        }
                    }
                }
                else if (dialog.Choice == "Reg")
                {
                    // Same grouping as by location, keyed on Region; after confirmation the
                    // selector cboMetaPopSelect is set to index 0 before the grid rows are read.
                    DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Generating populations by Region will use the filter you have chosen for the individual table at right.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Switch the selection of the filter criterion to the unfiltered result (ch == 0)
                        cboMetaPopSelect.SelectedIndex = 0;
                        // First pass gathers distinct Region values from visible rows, pairing
                        // each with an empty bucket.
                        List<string> regions = new List<string>();
                        List<List<Individual>> inds = new List<List<Individual>>();
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;
                            string region = ((Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1]).Region;
                            if (regions.IndexOf(region) < 0)
                            {
                                regions.Add(region);
                                inds.Add(new List<Individual>());
                            }
                        }
                        // If more than 1 region, sort list of regions alphabetically
                        regions.Sort();

                        // Fill the buckets using each individual's position in the sorted region
                        // list.
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;

                            Individual ind = (Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1];
                            int index = regions.IndexOf(ind.Region);
                            inds[index].Add(ind);
                        }

                        for (int k = 0; k < regions.Count; k++)
                        {
                            // Blank region names become "NO REGION".
                            string newReg = "NO REGION";
                            if (regions[k].Trim() != "")
                            {
                                newReg = regions[k];
                            }
                            Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, inds[k], newReg, null, true);
                            m_Project.GenMetaPopulation.Add(meta);
                        }
                    }
                }
                else if (dialog.Choice == "Assoc")
                {
                    // Grouping by association, with the same confirmation and selector reset as
                    // the region branch.
                    DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Generating populations by Association will use the filter you have chosen for the individual table at right.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Switch the selection of the filter criterion to the unfiltered result (ch == 0)
                        cboMetaPopSelect.SelectedIndex = 0;
                        List<string> assocs = new List<string>();
                        List<List<Individual>> inds = new List<List<Individual>>();
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;
                            // An individual can carry several associations; each one not yet seen
                            // adds a name and an empty bucket, while an individual with no
                            // associations adds nothing.
                            List<string> ass = ((Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1]).Associations;
                            for (int a = 0; a < ass.Count; a++)
                            {
                                if (assocs.IndexOf(ass[a]) < 0)
                                {
                                    assocs.Add(ass[a]);
                                    inds.Add(new List<Individual>());
                                }
                            }
                        }
                        // If more than 1 association, sort list of associations alphabetically
                        assocs.Sort();

                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;

                            Individual ind = (Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1];
                            // The individual is added to the bucket of every association it lists,
                            // so one individual can appear in several new sub-populations.
                            // Example: associations ["Z","Y"] put it in both the Y and Z groups.
                            for (int a = 0; a < ind.Associations.Count; a++)
                            {
                                int index = assocs.IndexOf(ind.Associations[a]);
                                inds[index].Add(ind);
                            }
                        }

                        for (int k = 0; k < assocs.Count; k++)
                        {
                            // Blank association names become "NO ASSOC".
                            string newLoc = "NO ASSOC";
                            if (assocs[k].Trim() != "")
                            {
                                newLoc = assocs[k];
                            }
                            Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, inds[k], newLoc, null, true);
                            m_Project.GenMetaPopulation.Add(meta);
                        }
                    }
                }
                else if (dialog.Choice == "Country")
                {
                    // Grouping by country, with the same confirmation and selector reset as the
                    // region branch.
                    DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Generating populations by Country will use the filter you have chosen for the individual table at right.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Switch the selection of the filter criterion to the unfiltered result (ch == 0)
                        cboMetaPopSelect.SelectedIndex = 0;
                        List<string> countries = new List<string>();
                        List<List<Individual>> inds = new List<List<Individual>>();
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;
                            // Collect distinct Country values of visible rows, one empty bucket
                            // each.
                            string country = ((Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1]).Country;
                            if (countries.IndexOf(country) < 0)
                            {
                                countries.Add(country);
                                inds.Add(new List<Individual>());
                            }
                        }
                        // If more than 1 Country, sort list of Countries alphabetically
                        countries.Sort();

                        // Place each visible individual in the bucket matching its country's
                        // sorted position.
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;

                            Individual ind = (Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1];
                            int index = countries.IndexOf(ind.Country);
                            inds[index].Add(ind);
                        }

                        for (int k = 0; k < countries.Count; k++)
                        {
                            // Blank country names become "NO COUNTRY".
                            string newLoc = "NO COUNTRY";
                            if (countries[k].Trim() != "")
                            {
                                newLoc = countries[k];
                            }
                            Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, inds[k], newLoc, null, true);
                            m_Project.GenMetaPopulation.Add(meta);
                        }
                    }
                }
                else if (dialog.Choice == "Soc")
                {
                    // Grouping by social group, with the same confirmation and selector reset as
                    // the region branch.
                    DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Generating populations by SocialGroup will use the filter you have chosen for the individual table at right.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        // Switch the selection of the filter criterion to the unfiltered result (ch == 0)
                        cboMetaPopSelect.SelectedIndex = 0;
                        List<string> socials = new List<string>();
                        List<List<Individual>> inds = new List<List<Individual>>();
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;
                            // Collect distinct SocialGroup values of visible rows, one empty
                            // bucket each.
                            string social = ((Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1]).SocialGroup;
                            if (socials.IndexOf(social) < 0)
                            {
                                socials.Add(social);
                                inds.Add(new List<Individual>());
                            }
                        }
                        // If more than 1 SocialGroup, sort list of SocialGroups alphabetically
                        socials.Sort();

                        // Place each visible individual in the bucket matching its social group's
                        // sorted position.
                        for (int k = 1; k < this.fgMetaInds.Rows.Count; k++)
                        {
                            if (!this.fgMetaInds.Rows[k].Visible)
                                continue;

                            Individual ind = (Individual)this.fgMetaInds[k, this.fgMetaInds.Cols.Count - 1];
                            int index = socials.IndexOf(ind.SocialGroup);
                            inds[index].Add(ind);
                        }

                        for (int k = 0; k < socials.Count; k++)
                        {
                            // Blank social group names become "NO SOCIAL GROUP".
                            string newSoc = "NO SOCIAL GROUP";
                            if (socials[k].Trim() != "")
                            {
                                newSoc = socials[k];
                            }
                            Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, inds[k], newSoc, null, true);
                            m_Project.GenMetaPopulation.Add(meta);
                        }
                    }
                }
                else if (dialog.Choice == "GRB")
                {
                    // One sub-population per genome resource bank of m_Pop, taking its individual
                    // list and the name in its settings; the grid and its filter play no part
                    // here.
                    foreach (GenomeResourceBank grb in m_Pop.GRBs)
                    {
                        Genetics.SubPopulation meta = new Genetics.SubPopulation(m_Pop, grb.IndividualListGRB, grb.GRBSettings.Name, null, true);
                        m_Project.GenMetaPopulation.Add(meta);
                    }
                }


                 // Rebuilds the meta tab after any choice, including when a confirmation was
                 // answered No.
                 SetTabMeta(false, false);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Opens frmMetaMove for the selected individuals so they can be moved or copied to another
        /// sub-population, then refreshes both meta tables on OK.
        /// </summary>
        private void btnMetaMove_Click(object sender, EventArgs e)
        {
            // While project strings are being edited, a click on this button goes to string
            // editing, and the handler stops when editPMxBtn returns true.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            List<string> selectedIDs = new List<string>();
            // put selected rows in a list
            for (int k = 0; k < this.fgMetaInds.Rows.Selected.Count; k++)
            {
                // Individuals are identified by the text in column 0 of each selected row.
                selectedIDs.Add(this.fgMetaInds[this.fgMetaInds.Rows.Selected[k].Index, 0].ToString());
            }
            // Combo index 0 is the unfiltered choice, so subtracting 1 turns the selector position
            // into an index into the project's sub-population list.
            frmMetaMove frm = new frmMetaMove(m_Project.GenMetaPopulation, selectedIDs, cboMetaPopSelect.SelectedIndex - 1, m_Project);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Both the individuals grid and the sub-population list are rebuilt, then
                // subhasdropped is cleared.
                UpdateMetaTableInds();
                UpdateMetaTableList();
                subhasdropped = false;
            }
        }
        /// <summary>
        /// After a Yes confirmation, removes the selected individuals from the sub-population
        /// chosen in cboMetaPopSelect and refreshes the tables.
        /// </summary>
        private void btnMetaRemove_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Are you sure you want to remove the selected individuals from this sub-population?"), m_Project.StringLibrary.LookupValueFromKey("Remove"), MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                List<string> selectedIDs = new List<string>();
                // put selected rows in a list
                for (int k = 0; k < this.fgMetaInds.Rows.Selected.Count; k++)
                {
                    // Row IDs are read from column 0, matching what btnMetaMove_Click passes on.
                    selectedIDs.Add(this.fgMetaInds[this.fgMetaInds.Rows.Selected[k].Index, 0].ToString());
                }
                // The same SelectedIndex - 1 mapping as in the move handler picks the
                // sub-population whose members are removed.
                m_Project.GenMetaPopulation.Remove(selectedIDs, m_Project.GenMetaPopulation.SubPops[cboMetaPopSelect.SelectedIndex - 1]);

                UpdateMetaTableInds();
                UpdateMetaTableList();
                subhasdropped = false;
                this.Cursor = Cursors.Default;
            }
        }
        private void pnlMetaLeftTop_Layout(object sender, LayoutEventArgs e)
        {
        }
        /// <summary>
        /// Lines up the move and remove buttons to the right of btnMetaIndividuals with a 2-pixel
        /// gap; the move button is placed first because the remove button's position depends on its
        /// Right edge.
        /// </summary>
        private void pnlMetaTopRight_Layout(object sender, LayoutEventArgs e)
        {
            this.btnMetaMove.Left = this.btnMetaIndividuals.Right + 2;
            this.btnMetaMove.Text = "Move or Copy";
            this.btnMetaRemove.Left = this.btnMetaMove.Right + 2;
        }
        /// <summary>
        /// Deletes the sub-population in the current row of fgMetaPopList after a Yes confirmation
        /// and rebuilds the meta tab.
        /// </summary>
        private void btnMetaPopDel_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Are you sure you want to remove the selected sub-population?"), m_Project.StringLibrary.LookupValueFromKey("Remove"), MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                // Column 6 of the list grid holds the sub-population's index in SubPops, so the
                // grid row need not match the list position.
                Genetics.SubPopulation subPop = m_Project.GenMetaPopulation.SubPops[(int)this.fgMetaPopList[this.fgMetaPopList.Row, 6]];
                string subPopName = subPop.Name;
                // For a named sub-population, its name is first taken out of each member's
                // myManagementSets, so no member still lists the deleted set.
                if (subPopName != "")
                {
                    for (int k = 0; k < subPop.Members.Count; k++)
                        subPop.Members[k].myManagementSets.Remove(subPopName);
                }
                m_Project.GenMetaPopulation.Remove(subPop);
                SetTabMeta(false, false);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Opens the genetic-analysis settings for m_Pop; on OK every tab is rebuilt and, when
        /// MateRx is in use, m_MateRx is rebuilt from m_Pop and the current assumptions.
        /// </summary>
        private void btnGAChange_Click(object sender, EventArgs e)
        {
           if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
               return;

            frmGASettings frm = new frmGASettings(m_Pop, m_Project);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.SetAllTabs(false);
                if (m_Project.UsingMateRx)
                {
                    m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions,true);
                }
            }
        }
        /// <summary>
        /// Opens the sub-population comparison dialog, or shows a message and returns when there
        /// are not enough sub-populations.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            // Fewer than 4 rows in fgMetaPopList is treated as fewer than two sub-populations, so
            // the list grid holds two rows beyond its sub-populations.
            if (this.fgMetaPopList.Rows.Count < 4)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("You must create at least 2 subpopulations to compare."));
                return;
            }

            frmMetaComparisons frm = new frmMetaComparisons(m_Project);
            frm.ShowDialog();
        }
        /// <summary>
        /// Fills the kinship grid's extra column with the chosen individual variable, both down
        /// column 1 and across row 1.
        /// </summary>
        private void cboKinshipAddlCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.fgKinship[1, 1] = this.cboKinshipAddlCol.SelectedItem;
            // findIndVar maps the displayed variable name to the name InvokeIndFun uses to read
            // each individual's value.
            string funName = m_Project.findIndVar(this.cboKinshipAddlCol.SelectedItem.ToString());

            // Data rows start at 2, below the two header rows.
            for (int k = 2; k < this.fgKinship.Rows.Count; k++)
            {
                Individual ind = (Individual)this.fgKinship[k, this.fgKinship.Cols.Count - 1];
                string IndVarValue = InvokeIndFun(ind, funName);
                this.fgKinship[k, 1] = IndVarValue;
                // The same value goes into header row 1 at the individual's own column, its index
                // in kinshipIndividuals plus 2. Example: the first listed individual is labelled
                // in column 2.
                this.fgKinship[1, this.kinshipIndividuals.IndexOf(ind) + 2] = IndVarValue;
            }
            // Column widths are refit to the new values.
            fgKinship.AutoSizeCols();
        }
        /// <summary>
        /// Runs frmFilter on a grid and, on OK, stores the filter through f and applies it with
        /// FilterTable. Retry resets f (defaultFilterFounder for fgFounders, null otherwise) and
        /// reopens the dialog; because f is passed by ref, the reset stays even if the user then
        /// cancels.
        /// </summary>
        private void SetUpFilter(C1FlexGrid fg, ref TableFilter f, Label lbl)
        {
            frmFilter frm = new frmFilter(fg, f, m_Project);
            DialogResult res = frm.ShowDialog();
            while (res == DialogResult.Retry)
            {
                if (fg.Name == "fgFounders")
                    f = this.defaultFilterFounder;
                else
                    f = null;
                frm = new frmFilter(fg, f, m_Project);
                res = frm.ShowDialog();
            }
            if (res == DialogResult.OK)
            {
                f = frm.Filter;
                FilterTable(fg, f, lbl);
            }
        }
        /// <summary>
        /// Same loop as SetUpFilter, but the dialog lists the project's individual variable names,
        /// Retry picks the default filter matching the grid's name (null for other grids), and OK
        /// applies FilterTableIndividualData.
        /// </summary>
        private void SetUpFilterIndividualData(C1FlexGrid fg, ref TableFilter f, Label lbl)
        {
            // set this so the selected variables are highlighted
            frmFilter frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
            DialogResult res = frm.ShowDialog();
            while (res == DialogResult.Retry)
            {
                if (fg.Name == "fgFounders")
                    f = this.defaultFilterFounder;
                else if (fg.Name == "fgKinship")
                    f = this.defaultFilterKinship;
                else if (fg.Name == "fgCullPop")
                    f = this.defaultFilterCull;
                else if (fg.Name == "fgPairMales")
                    f = this.defaultFilterPairMales;
                else if (fg.Name == "fgPairFemales")
                    f = this.defaultFilterPairFemales;
                else if (fg.Name == "fgMetaInds")
                    f = this.defaultFilterMeta;
                else
                    f = null;
                frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
                res = frm.ShowDialog();
            }
            if (res == DialogResult.OK)
            {
                f = frm.Filter;
                FilterTableIndividualData(fg, f, lbl);
            }
        }
        /// <summary>
        /// Filters a list of individuals rather than a grid; Retry always resets to
        /// defaultFilterIndividual, and the return value is true only when OK applied the filter.
        /// </summary>
        private bool SetUpFilterIndividualData(List<Individual> iList, ref TableFilter f, Label lbl)
        {
            //set this so the selected variables are highlighted
            frmFilter frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
            DialogResult res = frm.ShowDialog();
            while (res == DialogResult.Retry)
            {
                f = this.defaultFilterIndividual;
                frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
                res = frm.ShowDialog();
            }
            if (res == DialogResult.OK)
            {
                f = frm.Filter;
                FilterListIndividuals(iList, f, lbl);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as the overload above, but passes living on to FilterListIndividuals.
        /// </summary>
        private bool SetUpFilterIndividualData(List<Individual> iList, ref TableFilter f, Label lbl, bool living)
        {
            //set this so the selected variables are highlighted
            frmFilter frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
            DialogResult res = frm.ShowDialog();
            while (res == DialogResult.Retry)
            {
                f = this.defaultFilterIndividual;
                frm = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
                res = frm.ShowDialog();
            }
            if (res == DialogResult.OK)
            {
                f = frm.Filter;
                FilterListIndividuals(iList, f, lbl,living);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Kinship filter dialog that works directly on m_Project.GenTableFilterKinship, with Retry
        /// resetting it to defaultFilterKinship.
        /// </summary>
        private void btnKinshipFilter_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            // The UniqueID and GenManaged columns and the current extra column (header cell [1,1])
            // are given to the dialog as columns always shown.
            List<string> alwaysShow = new System.Collections.Generic.List<string>();
            alwaysShow.Add(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));
            alwaysShow.Add(m_Project.StringLibrary.LookupValueFromKey("GenManaged"));
            alwaysShow.Add(this.fgKinship[1, 1].ToString());
            frmFilter frm = new frmFilter(m_Project.GenTableFilterKinship, alwaysShow, m_Project);
            DialogResult res = frm.ShowDialog();
            while (res == DialogResult.Retry)
            {
                m_Project.GenTableFilterKinship = this.defaultFilterKinship;
                frm = new frmFilter(m_Project.GenTableFilterKinship, alwaysShow, m_Project);
                res = frm.ShowDialog();
            }
            if (res == DialogResult.OK)
            {
                m_Project.GenTableFilterKinship = frm.Filter;
                // The filter is applied to fgKinship only on OK; on Cancel, any Retry reset stays
                // stored in the project.
                FilterTable(fgKinship, m_Project.GenTableFilterKinship, lblKinshipFilter);
            }
        }
        private void btnFoundersFilter_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            // The founders grid filter is stored in the project's field through the ref parameter.
            SetUpFilter(this.fgFounders, ref m_Project.GenTableFilterFounder, lblFoundersFilter);
        }
        /// <summary>
        /// Filters the list behind the individuals grid; only when the filter was applied does it
        /// reset IndivGridStart to 0, rebuild the individuals tab and clear IsLoading.
        /// </summary>
        private void btnIndividualFilter_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            if (SetUpFilterIndividualData(IListIndivGrid, ref m_Project.GenTableFilterIndividual, lblIndividualFilter))
            {
                IndivGridStart = 0;
                SetTabIndividuals();
                IsLoading = false;
            }
        }
        /// <summary>
        /// Filters the males pairing grid through the project's pair-males filter.
        /// </summary>
        private void btnPairMalesFilter_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                return;

            SetUpFilterIndividualData(this.fgPairMales, ref m_Project.GenTableFilterPairMales, lblPairMalesFilter);
            // UpdatePairTables runs whatever the dialog returned, including Cancel.
            UpdatePairTables();
        }
    }
}
