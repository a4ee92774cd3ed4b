/*
 * Builds the main form's reports and applies its selection changes. The institution export copies
 * the visible rows of the recommendations grid into a scratch grid, groups them by current
 * location and inserts label rows for each institution before passing the table to ExportTable.
 * Applying the selection copies the check-box columns of fgSelection into each Individual's flags.
 * It then rebuilds the kinship and population lists, puts pairs, culls and recommendations back,
 * prunes named subpopulations and saves the grid to Selected.txt. Revert reloads the imported
 * pedigree and sets the shared reverting flag, so the next apply clears pairs, culls and
 * recommendations instead of restoring them.
 */
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace PMx
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region export

        /// <summary>
        /// Gives each current location its own section: the location name, the institution details
        /// when they are known, the animals now there, and then the animals whose New Location is
        /// that place. Places that appear only as a New Location get their own sections at the end.
        /// The report is built in a scratch grid, so fgRecs itself is never reordered or given
        /// extra rows.
        /// </summary>
        private void btnRecsExportInst_Click(object sender, EventArgs e)
        {
            // In string-editing mode, a click that editPMxBtn claims is consumed here. A non-null
            // sender is cast to Button, so this handler must only be wired to buttons.
            if (m_Project.edittingPMxStrings)
            {
                //this checks to see if an edit window is currently open, if yes, then bring that to the foreground and cancel the current click event
                if (sender != null && m_Project.editPMxBtn(Name, (Button)sender))
                {
                    return;
                }
            }

            C1FlexGrid fg = new C1FlexGrid();
            fg.Rows.Count = fgRecs.Rows.Count;
            fg.Cols.Count = fgRecs.Cols.Count;
            fg.Rows.Fixed = fgRecs.Rows.Fixed;
            fg.Cols.Fixed = fgRecs.Cols.Fixed;
            int i, j;
            for (i = 0; i < fgRecs.Cols.Count; i++) { fg.Cols[i].Visible = fgRecs.Cols[i].Visible; }
            int newrow = 0;
            // Only visible rows are copied, packed to the top, and newrow counts them. For
            // example, 10 rows with 3 hidden give newrow = 7, and the rows left over at the bottom
            // are then cut off.
            for (i = 0; i < fgRecs.Rows.Count; i++)
            {
                if (fgRecs.Rows[i].Visible)
                {
                    for (j = 0; j < fgRecs.Cols.Count; j++)
                    {
                        fg[newrow, j] = fgRecs[i, j];
                    }
                    newrow++;
                }
            }
            fg.Rows.Count = newrow;
            // Headers are matched through the string library, so the lookups follow the localized
            // header text. If any of the three columns is missing, a message is shown and nothing
            // is exported.
            int locCol = FindCol(fg, m_Project.StringLibrary.LookupValueFromKey("Location"));
            if (locCol < 0)
            {
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No Location information."));
                return;
            }
            int newlocCol = FindCol(fg, m_Project.StringLibrary.LookupValueFromKey("New Location"));
            if (newlocCol < 0)
            {
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No New Location information."));
                return;
            }
            int dispCol = FindCol(fg, m_Project.StringLibrary.LookupValueFromKey("Disposition"));
            if (dispCol < 0)
            {
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No Disposition."));
                return;
            }
            // Sorting by location makes the rows of one institution contiguous, which the section
            // loop below depends on.
            fg.Sort(SortFlags.Ascending, locCol);
            string prevloc = "";
            List<string> locs = new System.Collections.Generic.List<string>();
            // The loop has no increment step. On a repeated location it moves on with i++. When a
            // new location starts, the InsertTableRow calls push i past the rows they insert, so i
            // ends up on the same data row again, which then matches prevloc. The comparison trims
            // spaces and ignores case, and because prevloc starts empty, the first data row always
            // opens a section.
            for (i = 1; i < fg.Rows.Count; )
            {
                if (String.Compare(fg[i, locCol].ToString().Trim(), prevloc, true) != 0)
                {
                    // A non-empty prevloc means the previous institution's section is still open.
                    // It is closed here by listing the animals bound for it before the new header
                    // is written.
                    if (prevloc != "")
                    {
                        i = InsertTableRow(fg, i, "");
                        List<object[]> blist = new List<object[]>();
                        // The rows are first copied into arrays, because the inserts below shift
                        // the row indices. Label rows only set column 0, so the null test on New
                        // Location passes over them unless New Location is itself column 0.
                        for (int k = 1; k < fg.Rows.Count; k++)
                        {
                            if (fg.Rows[k].Visible && fg[k, newlocCol] != null && String.Compare(fg[k, newlocCol].ToString().Trim(), prevloc, true) == 0)
                            {
                                blist.Add(new object[fg.Cols.Count]);
                                for (j = 0; j < fg.Cols.Count; j++)
                                {
                                    blist[blist.Count - 1][j] = fg[k, j];
                                }
                            }
                        }
                        if (blist.Count > 0)
                        {
                            i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Animals planned to be moved to this institution:"));
                            for (int k = 0; k < blist.Count; k++)
                            {
                                // Each incoming animal gets a new row at i. Its location cell is
                                // rewritten as a "From" text, so an animal at A bound for B shows
                                // up under B as "From A".
                                fg.Rows.Insert(i);
                                for (j = 0; j < fg.Cols.Count; j++)
                                {
                                    if (j == locCol)
                                    {
                                        String loc = "From " + blist[k][j].ToString();
                                        fg[i, j] = loc;
                                    }
                                    else
                                    {
                                        fg[i, j] = blist[k][j];
                                    }
                                }
                                // The last column is cast to Individual, so every copied data row
                                // must carry its Individual there. A SendTo disposition is shown
                                // as "To" in the Disposition cell.
                                if (((Individual)fg[i, fg.Cols.Count - 1]).Recs.disp == Disposition.SendTo)
                                {
                                    fg[i, dispCol] = m_Project.StringLibrary.LookupValueFromKey("To");
                                }
                                i++;
                            }
                            i = InsertTableRow(fg, i, "");
                        }
                        i = InsertTableRow(fg, i, "");
                    }
                    // InsertTableRow inserted the labels above the row that differed, so i still
                    // points at that row. Its location becomes the new prevloc and is added to
                    // locs.
                    prevloc = fg[i, locCol].ToString().Trim();
                    locs.Add(prevloc);
                    i = InsertTableRow(fg, i, prevloc);
                    // A mnemonic of "UNKNOWN" means no institution details are available, so only
                    // the location name heads the section.
                    Genetics.Population.LocationInfo linfo = m_Project.GenPopulation.GetLocationInfo(prevloc);
                    if (linfo.mnemonic != "UNKNOWN")
                    {
                        i = InsertTableRow(fg, i, linfo.inst);
                        i = InsertTableRow(fg, i, linfo.address + ", " + linfo.city + ", " + linfo.state + " " + linfo.mailcode + ", " + linfo.country);
                        i = InsertTableRow(fg, i, "Tel: " + linfo.phone + "; fax: " + linfo.fax + "; e-mail: " + linfo.email);
                        i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Contact:") + " " + linfo.contact);
                    }
                    i = InsertTableRow(fg, i, "");
                    i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Animals currently at the institution:"));
                }
                else
                {
                    i++;
                }
            }
            // The loop never closes the last institution's section, so its incoming list is
            // written here by the same steps.
            i = InsertTableRow(fg, i, "");
            List<object[]> ilist = new List<object[]>();
            for (int k = 1; k < fg.Rows.Count; k++)
            {
                if (fg.Rows[k].Visible && fg[k, newlocCol] != null && String.Compare(fg[k, newlocCol].ToString().Trim(), prevloc, true) == 0)
                {
                    ilist.Add(new object[fg.Cols.Count]);
                    for (j = 0; j < fg.Cols.Count; j++)
                    {
                        ilist[ilist.Count - 1][j] = fg[k, j];
                    }
                }
            }
            if (ilist.Count > 0)
            {
                i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Animals planned to be moved to this institution:"));
                for (int k = 0; k < ilist.Count; k++)
                {
                    fg.Rows.Insert(i);
                    for (j = 0; j < fg.Cols.Count; j++)
                    {
                        if (j == locCol)
                        {
                            String loc = "From " + ilist[k][j].ToString();
                            fg[i, j] = loc;
                        }
                        else
                        {
                            fg[i, j] = ilist[k][j];
                        }
                    }
                    if (((Individual)fg[i, fg.Cols.Count - 1]).Recs.disp == Disposition.SendTo)
                    {
                        fg[i, dispCol] = m_Project.StringLibrary.LookupValueFromKey("To");
                    }
                    i++;
                }
                i = InsertTableRow(fg, i, "");
            }
            i = InsertTableRow(fg, i, "");
            // By now i equals the row count, so the rows added below land past rec_rows. The scan
            // is capped there, which keeps it on the rows that existed before this pass.
            int rec_rows = fg.Rows.Count;
            // Destinations that are not yet in locs have no current animals, so they get a section
            // holding only incoming animals. locs.Contains is an exact, case-sensitive match,
            // while the row matching below ignores case.
            for (int k = 1; k < rec_rows; k++)
            {
                if (fg.Rows[k].Visible && fg[k, newlocCol] != null)
                {
                    prevloc = fg[k, newlocCol].ToString().Trim();
                    if (prevloc != "" && !locs.Contains(prevloc))
                    {
                        i = InsertTableRow(fg, i, "");
                        i = InsertTableRow(fg, i, "");
                        i = InsertTableRow(fg, i, prevloc);
                        locs.Add(prevloc);
                        Genetics.Population.LocationInfo linfo = m_Project.GenPopulation.GetLocationInfo(prevloc);
                        if (linfo.mnemonic != "UNKNOWN")
                        {
                            i = InsertTableRow(fg, i, linfo.inst);
                            i = InsertTableRow(fg, i, linfo.address + ", " + linfo.city + ", " + linfo.state + " " + linfo.mailcode + ", " + linfo.country);
                            i = InsertTableRow(fg, i, "Tel: " + linfo.phone + "; fax: " + linfo.fax + "; e-mail: " + linfo.email);
                            i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Contact:") + " " + linfo.contact);
                        }
                        i = InsertTableRow(fg, i, "");
                        ilist = new List<object[]>();
                        // This inner scan starts at row 0 and, like the outer one, stays below
                        // rec_rows, so section rows appended during the pass are never read back
                        // as animals.
                        for (int m = 0; m < rec_rows; m++)
                        {
                            if (fg.Rows[m].Visible && fg[m, newlocCol] != null && String.Compare(fg[m, newlocCol].ToString().Trim(), prevloc, true) == 0)
                            {
                                ilist.Add(new object[fg.Cols.Count]);
                                for (j = 0; j < fg.Cols.Count; j++)
                                {
                                    ilist[ilist.Count - 1][j] = fg[m, j];
                                }
                            }
                        }
                        if (ilist.Count > 0)
                        {
                            i = InsertTableRow(fg, i, m_Project.StringLibrary.LookupValueFromKey("Animals planned to be moved to this institution:"));
                            for (int m = 0; m < ilist.Count; m++)
                            {
                                fg.Rows.Insert(i);
                                for (j = 0; j < fg.Cols.Count; j++)
                                {
                                    if (j == locCol)
                                    {
                                        String loc = "From " + ilist[m][j].ToString();
                                        fg[i, j] = loc;
                                    }
                                    else
                                    {
                                        fg[i, j] = ilist[m][j];
                                    }
                                }
                                if (((Individual)fg[i, fg.Cols.Count - 1]).Recs.disp == Disposition.SendTo)
                                {
                                    fg[i, dispCol] = m_Project.StringLibrary.LookupValueFromKey("To");
                                }
                                i++;
                            }
                        }
                    }
                }
            }
            // ExportTable receives the finished scratch grid.
            ExportTable(fg);
        }

        /// <summary>
        /// Inserts an empty row at row, puts s in column 0 and returns the index just after it, so
        /// calls can be chained. For example, with row = 5 the label lands on row 5, the old row 5
        /// moves to 6, and 6 is returned.
        /// </summary>
        int InsertTableRow(C1FlexGrid fg, int row, string s)
        {
            fg.Rows.Insert(row);
            fg[row, 0] = s;
            return row + 1;
        }

        #endregion

        #region selection tab

        /// <summary>
        /// SetUpFilterIndividualData takes the project's selection filter by reference. The export
        /// button's caption then follows the filter label: "Export List" while it reads
        /// "Unfiltered", otherwise "Export Filtered List".
        /// </summary>
        private void btnSelectionFilter_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                //this checks to see if an edit window is currently open, if yes, then bring that to the foreground and cancel the current click event
                if (sender != null && m_Project.editPMxBtn(Name, (Button)sender))
                {
                    return;
                }
            }

            SetUpFilterIndividualData(fgSelection, ref m_Project.MainTableFilterSelection, lblSelectionFilter);
            if (lblSelectionFilter.Text.Contains(m_Project.StringLibrary.LookupValueFromKey("Unfiltered"))) { btnSelectionFilteredExport.Text = m_Project.StringLibrary.LookupValueFromKey("Export List"); }
            else { btnSelectionFilteredExport.Text = m_Project.StringLibrary.LookupValueFromKey("Export Filtered List"); }
        }

        /// <summary>
        /// Writes column 0 of each visible row whose chosen check column is true, one value per
        /// line. The radio buttons map to the same columns that btnSelection_Click reads: Life
        /// Table to 1, Selected to 2, DemManaged to 3, and GenManaged or no choice to 4. The
        /// radioSelection choice is handed to btnExportFilteredAll_Click instead.
        /// </summary>
        private void btnSelectionFilteredExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                //this checks to see if an edit window is currently open, if yes, then bring that to the foreground and cancel the current click event
                if (sender != null && m_Project.editPMxBtn(Name, (Button)sender))
                {
                    return;
                }
            }

            if (radioSelection.Checked)
            {
                btnExportFilteredAll_Click(null, null);
                return;
            }

            StreamWriter wr;
            System.Windows.Forms.SaveFileDialog fdlg = new System.Windows.Forms.SaveFileDialog();
            fdlg.Title = "Specify file to save ";
            int col = 4;
            if (radioLT.Checked) { fdlg.Title += "Life Table list"; col = 1; }
            else if (radioGHistory.Checked) { fdlg.Title += "Selected list"; col = 2; }
            else if (radioDManage.Checked) { fdlg.Title += "DemManaged list"; col = 3; }
            else if (radioGManage.Checked) { fdlg.Title += "GenManaged list"; }
            fdlg.Filter = "TXT files (*.txt)|*.txt";
            // Cancelling the dialog returns without writing anything. The file is opened for
            // overwrite, and if it cannot be opened a message is shown and the method returns.
            if (fdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    wr = new StreamWriter(fdlg.FileName, false);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Cannot access file: " + fdlg.FileName);
                    return;
                }
            }
            else
            {
                return;
            }
            try
            {
                // Row 0 holds the headers and is skipped. The chosen column is cast to bool, so
                // its cells must hold booleans.
                for (int i = 1; i < fgSelection.Rows.Count; i++)
                {
                    if (fgSelection.Rows[i].Visible && (bool)fgSelection[i, col])
                    {
                        wr.WriteLine(fgSelection[i, 0].ToString());
                    }
                }
                wr.Close();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Cannot write to file: " + fdlg.FileName);
            }
        }

        private void pnlSelectMain_Layout(object sender, LayoutEventArgs e)
        {
        }

        /// <summary>
        /// Every row is made visible first, because the VisibleOnly flag would otherwise leave
        /// filtered rows out of Recs.tmp. btnSelection_Click reads this file back through ReadRecs
        /// after the population lists have been rebuilt.
        /// </summary>
        public void saveRecGrid()
        {
            for (int i = 0; i < fgRecs.Rows.Count; i++)
            {
                fgRecs.Rows[i].Visible = true;
            }
            fgRecs.SaveGrid(m_Project.WorkingFolder + "\\Recs.tmp", FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
        }

        /// <summary>
        /// Applies the selection check boxes to the population. It either restores or, after a
        /// revert, clears pairs, culls and recommendations. It then rebuilds the genetics data,
        /// refreshes the views and saves the selection grid.
        /// </summary>
        private void btnSelection_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                //this checks to see if an edit window is currently open, if yes, then bring that to the foreground and cancel the current click event
                if (sender != null && m_Project.editPMxBtn(Name, (Button)sender))
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            // While reverting, the project and population pair and cull lists and the
            // recommendations are emptied. Otherwise the recommendations are saved to Recs.tmp
            // before anything is reset, so they can be read back afterwards.
            if (reverting)
            {
                m_Project.Culls.Clear();
                m_Project.Pairs.Clear();

                m_Project.GenPopulation.IndividualListCulls.Clear();
                m_Project.GenPopulation.PairList.Clear();

                btnClearRecs_Click(null, null);
            }
            else
            {
                saveRecGrid();
            }
            // The last column holds the Individual, and columns 1 to 4 hold its flags. Selected is
            // true when any of GenHist, GenManaged or DemManaged is set, so a row with only column
            // 1 checked ends up with Selected false.
            int colInd = fgSelection.Cols.Count - 1;
            for (int i = 1; i < fgSelection.Rows.Count; i++)
            {
                Individual ind = (Individual)fgSelection[i, colInd];
                ind.GenManaged = (bool)fgSelection[i, 4];
                ind.GenHist = (bool)fgSelection[i, 2];
                ind.DemManaged = (bool)fgSelection[i, 3];
                ind.DemSelected = (bool)fgSelection[i, 1];
                ind.Selected = ind.GenHist || ind.GenManaged || ind.DemManaged;
            }

            if (m_frmGenetics != null)
            {
                // Pairs and culls are saved before the lists are reset and read back after the
                // recompute. Neither step runs while reverting, so a revert starts with none.
                if (!reverting)
                {
                    m_frmGenetics.savePairsCulls();
                }
                // The matrix list is rebuilt for the new selection, so the kinships and the
                // genetic figures are computed again for it, as the genetics window's first run does.
                m_Project.GenPopulation.ResetLists(true);
                m_Project.GenPopulation.CalcKinshipMatrices();
                // kinshipIndividuals is refilled only when the kinship table is in use, while
                // graphIndividuals is always refilled with the selected individuals.
                if (m_Project.UsingKinshipTable)
                {
                    m_frmGenetics.kinshipIndividuals.Clear();
                    foreach (Individual ind in m_Project.GenPopulation.IndividualListSelected)
                    {
                        m_frmGenetics.kinshipIndividuals.Add(ind);
                    }
                }
                m_frmGenetics.graphIndividuals.Clear();
                foreach (Individual ind in m_Project.GenPopulation.IndividualListSelected)
                {
                    m_frmGenetics.graphIndividuals.Add(ind);
                }
                // Named subpopulations drop members that are no longer selected, and each dropped
                // member loses the set's name from myManagementSets. The j-- makes up for the
                // shift after a removal. For example, with members [a, b, c] and b unselected at j
                // = 1, b is removed, j falls back to 0, and the loop step brings it to 1, which is
                // now c.
                for (int i = 0; i < m_Project.GenMetaPopulation.SubPops.Count; i++)
                {
                    Genetics.SubPopulation spop = m_Project.GenMetaPopulation.SubPops[i];
                    string mkSetName = spop.Name;
                    if (mkSetName != "")
                    {
                        for (int j = 0; j < spop.Members.Count; j++)
                        {
                            Individual ind = spop.Members[j];
                            if (!ind.Selected)
                            {
                                ind.myManagementSets.Remove(mkSetName);
                                spop.Members.Remove(ind);
                                j--;
                            }
                        }
                        // Once a subpopulation has been pruned, its genetics are recalculated and
                        // its test variables reset. This branch also calls subpopMKs for it.
                        spop.CalcSubPopGen(false);
                        spop.ResetTestVars();
                        m_Project.GenMetaPopulation.subpopMKs(spop);
                    }
                }
                m_frmGenetics.UpdateMetaTableInds();
                m_frmGenetics.UpdateMetaTableList();

                // Only founders with a positive contribution under the ProbParents assumption are
                // put back on the founder graph list.
                m_frmGenetics.graphFounders.Clear();
                foreach (Founder f in m_Project.GenPopulation.FounderList)
                {
                    if (f.GetKContribution(ProbAssumptions.ProbParents) > 0d)
                    {
                        m_frmGenetics.graphFounders.Add(f);
                    }
                }
                if (!reverting)
                { 
                    m_frmGenetics.readPairsCulls();
                    // The recommendations saved to Recs.tmp at the start of this method are read
                    // back here.
                    m_Project.recList = m_Project.ReadRecs(m_Project.WorkingFolder + "\\Recs.tmp");
                    m_Project.recList = null;
                }
                ForceAllUpdates();

                Cursor.Current = Cursors.Default;

                // The change notice is added to the warning report only once. When reverting, it
                // is removed again.
                if (!PMxWarning.RTFReport.Text.Contains(m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data")))
                {
                    PMxWarning.RTFReport.Text += m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data") + "\r\n\n";
                }
                if (reverting) { PMxWarning.RTFReport.Text = PMxWarning.RTFReport.Text.Replace(m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data"), ""); }
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Selection updated!"));

                // The project's cull and pair lists are refilled from the population lists, so
                // they match the recomputed state.
                m_Project.Culls.Clear();
                for (int i = 0; i < m_Project.GenPopulation.IndividualListCulls.Count; i++)
                {
                    m_Project.Culls.Add(m_Project.GenPopulation.IndividualListCulls[i]);
                }
                m_Project.Pairs.Clear();
                for (int i = 0; i < m_Project.GenPopulation.PairList.Count; i++)
                {
                    m_Project.Pairs.Add(m_Project.GenPopulation.PairList[i]);
                }
            }
            else
            {
                // Without a genetics window, the saved culls and pairs are replayed into the
                // population directly. A cull is replayed only for an individual that is still
                // selected, not yet culled and genetically managed. A pair is replayed only when
                // both parents are still selected. The project lists are then rebuilt from the
                // population, so any entry that was skipped is dropped.
                m_Project.GenPopulation.ResetLists(true);
                m_Project.GenPopulation.CalcKinshipMatrices();
                if (!reverting)
                {
                    foreach (Individual ind in m_Project.Culls)
                    {
                        if (ind.Selected && !ind.Culled && ind.GenManaged)
                        {
                            m_Project.GenPopulation.DoCull(ind);
                        }
                    }
                    foreach (Pair pr in m_Project.Pairs)
                    {
                        if (pr.Dam.Selected && pr.Sire.Selected)
                        {
                            m_Project.GenPopulation.DoPair(pr.Sire, pr.Dam, pr.NKids, pr.ProbSuccess, pr.MSI);
                        }
                    }
                    m_Project.Culls.Clear();
                    for (int i = 0; i < m_Project.GenPopulation.IndividualListCulls.Count; i++)
                    {
                        m_Project.Culls.Add(m_Project.GenPopulation.IndividualListCulls[i]);
                    }
                    m_Project.Pairs.Clear();
                    for (int i = 0; i < m_Project.GenPopulation.PairList.Count; i++)
                    {
                        m_Project.Pairs.Add(m_Project.GenPopulation.PairList[i]);
                    }
                    m_Project.recList = m_Project.ReadRecs(m_Project.WorkingFolder + "\\Recs.tmp");
                    m_Project.recList = null;
                }
                // Unselected members are pruned from named subpopulations in the same way as in
                // the branch above, but subpopMKs is not called here.
                for (int i = 0; i < m_Project.GenMetaPopulation.SubPops.Count; i++)
                {
                    Genetics.SubPopulation spop = m_Project.GenMetaPopulation.SubPops[i];
                    string mkSetName = spop.Name;
                    if (mkSetName != "")
                    {
                        for (int j = 0; j < spop.Members.Count; j++)
                        {
                            Individual ind = spop.Members[j];
                            if (!ind.Selected)
                            {
                                ind.myManagementSets.Remove(mkSetName);
                                spop.Members.Remove(ind);
                                j--;
                            }
                        }
                        spop.CalcSubPopGen(false);
                        spop.ResetTestVars();
                    }
                }
                ForceAllUpdates();
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Selection updated!"));
            }

            // The selection grid is saved as tab-separated text, including the header row and only
            // its visible rows.
            fgSelection.SaveGrid(m_Project.WorkingFolder + "\\Selected.txt", FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);

            // SelectionChanged is cleared because the grid now matches the population. reverting
            // is lowered below, so a revert affects only one apply.
            SelectionChanged = false;

            SetTabSelection();

            // The change notice is added to the main report only once and is removed again when
            // the apply follows a revert.
            if (!rtfReport.Text.Contains(m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data")))
            {
                rtfReport.AppendText(m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data") + "\r\n\n");
            }
            if (reverting) { rtfReport.Text = rtfReport.Text.Replace(m_Project.StringLibrary.LookupValueFromKey("Selected population was changed from the originally imported data"), ""); }
            reverting = false;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region menus
        /// <summary>
        /// Downloads a version string from an address taken from the app settings, or from a
        /// built-in default when no setting exists. The product name decides which setting is used.
        /// Any failure, including a download error or a string that does not parse into three
        /// numbers, ends in the "Unable to connect" message.
        /// </summary>
        private void menuHelpUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                byte[] raw;
                if (System.Windows.Forms.Application.ProductName != "PMxceptional")
                {
                    raw = wc.DownloadData(System.Configuration.ConfigurationManager.AppSettings["PMxVersionAddress"] ?? @"https://updates.example/software/PMxVersion.php");
                }
                else
                {
                    raw = wc.DownloadData(System.Configuration.ConfigurationManager.AppSettings["PMxceptionalVersionAddress"] ?? @"https://updates.example/software/PMxceptionalVersion.php");
                }
                string webString = System.Text.Encoding.ASCII.GetString(raw, 0, raw.Length);
                wc.Dispose();
                string[] sub = webString.Split(new Char[] { '.' });
                string[] sub2 = PMxProject.PMxVersion.Split(new char[] { '.' });
                bool needsUpdate = false;

                int iMajor = Convert.ToInt32(sub[0]);
                int iMinor = Convert.ToInt32(sub[1]);
                int iBuild = Convert.ToInt32(sub[2]);
                // Each version is packed into one integer as major times 10000, plus minor times
                // 100, plus build. For example, "3.2.15" becomes 30215. frmUpdate is shown only
                // when the web number is strictly greater than the local one.
                int webversion = iMajor * 10000 + iMinor * 100 + iBuild;

                iMajor = Convert.ToInt32(sub2[0]);
                iMinor = Convert.ToInt32(sub2[1]);
                iBuild = Convert.ToInt32(sub2[2]);
                int myversion = iMajor * 10000 + iMinor * 100 + iBuild;

                if (webversion > myversion) { needsUpdate = true; }

                if (needsUpdate)
                {
                    // frmUpdate is given the raw downloaded string, not the packed number.
                    frmUpdate fm = new frmUpdate(webString, m_Project.StringLibrary);
                    fm.ShowDialog();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("No updates available at this time. Thanks for checking."));
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Unable to connect to the web server."));
            }
        }

        #endregion

        /// <summary>
        /// Raises reverting and then runs the revert handler with a null sender. A null sender
        /// skips the edit check and the confirmation prompt. reverting stays raised until
        /// btnSelection_Click finishes, so the next apply clears pairs, culls and recommendations.
        /// </summary>
        public void revert()
        {
            reverting = true;
            btnRevert_Click(null, null);
        }

        /// <summary>
        /// Reloads the imported pedigree, deletes the kinship files saved in the working folder and
        /// rebuilds every tab from the reloaded project.
        /// </summary>
        private void btnRevert_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                //this checks to see if an edit window is currently open, if yes, then bring that to the foreground and cancel the current click event
                if (sender != null && m_Project.editPMxBtn(Name, (Button)sender))
                {
                    return;
                }
            }

            // A confirmation is asked only for a real button click that is not btnAddNew. The
            // btnAddNew path also leaves SelectionChanged as it was at the end.
            if (sender != null && sender != btnAddNew)
            {
                reverting = true;
                // On No, reverting is lowered again, so a later Apply keeps pairs, culls and
                // recommendations.
                if (System.Windows.Forms.MessageBox.Show("Reverting to imported data will clear Pairs, Culls, and Recommendations, but will keep any Added new individuals. Do you want to proceed?", "PMx Selection", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    reverting = false;
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;
            m_Project.PMIFile = "";

            // The six kinship files, one for each combination of the Wild and OmitUnk prefixes
            // with the three parent-assumption suffixes, are deleted when present. This leaves no
            // matrix from the previous population in the working folder.
            string OutputFile = m_Project.WorkingFolder + "\\Kinships.OmitUnk_LikelyParents.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }
            OutputFile = m_Project.WorkingFolder + "\\Kinships.OmitUnk_OmitUncertain.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }
            OutputFile = m_Project.WorkingFolder + "\\Kinships.OmitUnk_ProbParents.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }
            OutputFile = m_Project.WorkingFolder + "\\Kinships.Wild_LikelyParents.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }
            OutputFile = m_Project.WorkingFolder + "\\Kinships.Wild_OmitUncertain.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }
            OutputFile = m_Project.WorkingFolder + "\\Kinships.Wild_ProbParents.bin";
            if (File.Exists(OutputFile))
            {
                File.Delete(OutputFile);
            }

            // The pedigree is read again and the project is initialized before any tab is rebuilt
            // from it.
            m_Project.ReadPedFileCreatePop();
            m_Project.Initialize();

            // The genetics window reference is dropped before SetTabGenetics. cboInheritIsChanging
            // is kept across that call, so the check at the end sees the value from before the
            // rebuild.
            m_frmGenetics = null;
            bool temp1 = cboInheritIsChanging;
            SetTabGenetics();
            cboInheritIsChanging = temp1;

            SetTabSelection();

            SetTabRecs(null);

            // The demography tab is rebuilt only when demography data exist.
            if (m_Project.Demog != null)
            {
                SetTabDemog();
            }

            SetTabOverview();

            // SelectionChanged is raised so the reloaded data count as a pending change. It is not
            // raised while the inheritance choice is changing or for btnAddNew.
            if (!cboInheritIsChanging && sender != btnAddNew) { SelectionChanged = true; }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Opens the About dialog modally for the current project.
        /// </summary>
        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            frmAbout f = new frmAbout(m_Project);
            f.ShowDialog();
        }
    }
}
