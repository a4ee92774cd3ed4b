    /*
     * Handles most of the genetics form's user actions. It opens dialogs, re-sorts and re-filters
     * the kinship, pairwise and graph tables, records column order after a column drag, exports
     * grids, and reads pair and cull lists from delimited text files. Most click handlers first
     * check whether the project is in string-editing mode and, if so, hand the control to the
     * string editor instead of acting. The sort handlers share the form-wide sortVar and sortOrder
     * fields that CompareInd and CompareFounder read, so those fields must be set just before each
     * Sort call. readPairs and readCulls apply each line to m_Pop and then run a fixed sequence of
     * table refreshes.
     */
    using PMxCoreData;
    using C1.Win.C1Chart;
    using C1.Win.C1FlexGrid;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    namespace PMx
    {
        public partial class frmGenetics : Form
        {
            /// <summary>
            /// In string-editing mode the click is consumed only when editPMxLinkLabel reports it
            /// handled the label. Otherwise the MateRx settings dialog opens, but only if MateRx is
            /// in use and has not failed. The dialog's strings are set from the string library
            /// before it is shown.
            /// </summary>
            private void lnklblMSIDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxLinkLabel(this.Name, (LinkLabel)sender))
                {
                    return;
                }

                if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
                {
                    var frm = new frmMateRxViewSettings(m_Project, m_MateRx);
                    m_Project.StringLibrary.SetStringsForForm(frm);
                    frm.ShowDialog();
                }
            }

            private void lblViewDetailsMateRx_Click(object sender, System.EventArgs e)
            {
                // Unlike the link-label handler, editing mode returns here whatever editPMxLbl
                // does. The dialog below is also shown without SetStringsForForm being called on
                // it.
                if (m_Project.edittingPMxStrings && sender != null)
                {
                    m_Project.editPMxLbl(this.Name, (Label)sender);
                    return; // don't do anything if editing string
                }
                if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
                {
                    var frm = new frmMateRxViewSettings(m_Project, m_MateRx);
                    // Ignore from the settings dialog (its Edit button) switches to the Settings tab.
                    if (frm.ShowDialog() == DialogResult.Ignore)
                    {
                        tabMain.SelectedTab = tbpSettings;
                    }
                }
            }
            private void btnMetaChart_Click(object sender, EventArgs e)
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }
                // The chart dialog is given the meta-population grid itself, not a copy of its
                // values, and runs modally.
                var frm = new frmMetaChart(m_Project, fgMetaPopList);
                frm.ShowDialog();
            }

            private void cboPairs_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                // The previous IsLoading value is restored rather than cleared. If this runs
                // during an outer load, the outer load's flag stays set after the two pairing tabs
                // are rebuilt.
                var wasLoading = IsLoading;
                IsLoading = true;
                SetTabPairingMales();
                SetTabPairingFemales();
                IsLoading = wasLoading;
            }

            private void btnPairwiseFilter_Click(object sender, EventArgs e)  //Handles btnPairwiseFilter.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // The filter dialog offers two variables: the localized UniqueID label, and
                // whatever header text currently sits in cell [1,1] of the pairwise grid (the row
                // factor chosen for the extra data column).
                List<string> varList = new List<string>();
                varList.Add(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));
                varList.Add(fgPairwise[1, 1].ToString()); // add row factor
                frmFilter frmFilter = new frmFilter(m_Project.GenTableFilterPairwise, varList, m_Project);
                DialogResult result = frmFilter.ShowDialog();

                // Retry from the filter dialog means reset. The project filter goes back to the
                // default and the dialog reopens on it, as many times as Retry is returned. Cancel
                // or any other result leaves the previous filter in place.
                while (result == DialogResult.Retry)
                {
                    m_Project.GenTableFilterPairwise = defaultFilterPairwise;
                    frmFilter = new frmFilter(m_Project.GenTableFilterPairwise, varList, m_Project);
                    result = frmFilter.ShowDialog();
                }

                if (result == DialogResult.OK)
                {
                    // Only OK stores the dialog's filter and reapplies it to the grid, updating
                    // the filter label.
                    m_Project.GenTableFilterPairwise = frmFilter.Filter;
                    FilterTable(fgPairwise, m_Project.GenTableFilterPairwise, lblPairwiseFilter);
                }
            }

            private void cboKinshipSort_SelectedIndexChanged(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                string currentVar = sortKinshipVar;
                // The combo shows display names, and findIndVar maps them back to the variable key
                // used for sorting.
                sortKinshipVar = (string)m_Project.findIndVar(cboKinshipSort.SelectedItem.ToString());
                // Choosing the same variable again while not loading flips the order. A new
                // variable, or any call during loading, resets the order to true. Example: sorting
                // by the same variable twice gives true then false, and switching variables
                // returns it to true.
                if (!IsLoading && currentVar == sortKinshipVar)
                {
                    sortKinshipOrder = !sortKinshipOrder;
                }
                else
                {
                    sortKinshipOrder = true;
                }
                // CompareInd reads the shared sortVar and sortOrder fields, so they are set from
                // the kinship-specific values before the Sort call.
                sortOrder = sortKinshipOrder;
                sortVar = sortKinshipVar;
                kinshipIndividuals.Sort(CompareInd);
                FillKinshipTable();

                // After the table is refilled, the extra data column is rewritten. Cell [1,1] gets
                // the chosen variable's display name. Each data row's Individual is taken from the
                // grid's last column, and its value is written both into column 1 of that row and
                // into header row 1 at the column for the same individual. Example: the individual
                // at index 0 of kinshipIndividuals gets its value at [r,1] and at [1,2].
                if (!IsLoading)
                {
                    string varName = (string)m_Project.findIndVar(cboKinshipAddlCol.SelectedItem.ToString());
                    fgKinship[1, 1] = cboKinshipAddlCol.SelectedItem;
                    for (int r = 2; r < fgKinship.Rows.Count; r++)
                    {
                        Individual row = (Individual)fgKinship[r, fgKinship.Cols.Count - 1];
                        string val = InvokeIndFun(row, varName);
                            fgKinship[r, 1] = val;
                        fgKinship[1, kinshipIndividuals.IndexOf(row) + 2] = val;
                    }
                    FilterTable(fgKinship, m_Project.GenTableFilterKinship, lblKinshipFilter);
                }
                // The columns are resized after the values are written, so widths fit the new
                // content, including during loading.
                fgKinship.AutoSizeCols();
                Cursor.Current = Cursors.Default;

            }

            private void pnlCullsLeft_Layout(object sender, LayoutEventArgs e)
            {

            }

            private void pnlMetaBottomRight_Layout(object sender, LayoutEventArgs e)
            {
                // The filter button is right-aligned 8 pixels from the panel's right edge, and its
                // label sits 8 pixels to the left of the button. Example: panel width 400 and
                // button width 75 put the button at 317; a label 100 wide then goes to 209.
                btnMetaFilter.Left = pnlMetaBottomRight.Width - btnMetaFilter.Width - 8;
                lblMetaFilter.Left = btnMetaFilter.Left - lblMetaFilter.Width - 8;
            }

            private void btnMetaFilter_Click(object sender, EventArgs e)  //Handles btnMetaFilter.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // The meta filter is passed by ref so that SetUpFilterIndividualData can replace
                // the project's stored filter along with filtering the grid.
                SetUpFilterIndividualData(fgMetaInds, ref m_Project.GenTableFilterMeta, lblMetaFilter);
            }

            private void btnSummaryExport_Click(object sender, EventArgs e)  //Handles btnSummaryExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // Each export button passes its own grid to the shared ExportTable routine.
                ExportTable(fgSummary);
            }

            private void btnCullExport_Click(object sender, EventArgs e)  //Handles btnCullExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                ExportTable(fgCullPop);
            }

            private void btnMetaPopsExport_Click(object sender, EventArgs e)  //Handles btnMetaPopsExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                ExportTable(fgMetaPopList);
            }

            private void btnMetaIndsExport_Click(object sender, EventArgs e)  //Handles btnMetaIndsExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                ExportTable(fgMetaInds);
            }

            private void cboPairwiseRowsSort_SelectedIndexChanged(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                string currentVar = sortPairwiseVar;
                // Same toggle rule as the kinship sort: repeating the variable outside loading
                // flips sortPairwiseOrder, and otherwise it resets to true.
                sortPairwiseVar = (string)m_Project.findIndVar(cboPairwiseRowsSort.SelectedItem.ToString());
                if ((!IsLoading && currentVar == sortPairwiseVar))
                {
                    sortPairwiseOrder = !sortPairwiseOrder;
                }
                else
                {
                    sortPairwiseOrder = true;
                }
                sortVar = sortPairwiseVar;
                sortOrder = sortPairwiseOrder;
                // Rows of the pairwise table follow the order of the male list, so sorting the
                // males reorders the rows. During loading the table is not refilled here.
                m_MateRx.ilMateRxMales.Sort(CompareInd);
                if (!IsLoading)
                {
                    fillPairwiseTable();
                }
                // Column 1 holds the extra data for each row. Row r maps to the male at index r -
                // 2, since rows 0 and 1 are headers. Example: grid row 2 shows the first male in
                // the sorted list.
                fgPairwise[1, 1] = cboPairwiseAddlData.SelectedItem;
                string varName = (string)m_Project.findIndVar(cboPairwiseAddlData.SelectedItem.ToString());
                for (int r = 2; r < fgPairwise.Rows.Count; r++)
                {
                    Individual row = m_MateRx.ilMateRxMales[r - 2];
                    string val = InvokeIndFun(row, varName);
                    fgPairwise[r, 1] = val;
                }
                // Filtering is applied only outside loading, matching the refill condition above.
                if (!IsLoading)
                {
                    FilterTable(fgPairwise, m_Project.GenTableFilterPairwise, lblPairwiseFilter);
                }
                Cursor.Current = Cursors.Default;
            }

            private void cboPairwiseColsSort_SelectedIndexChanged(object sender, EventArgs e)
            {
                Cursor.Current = Cursors.WaitCursor;
                string currentVar = sortPairwiseColVar;
                // Same toggle rule applied to the female (column) sort.
                sortPairwiseColVar = (string)m_Project.findIndVar(cboPairwiseColsSort.SelectedItem.ToString());
                if ((!IsLoading && currentVar == sortPairwiseColVar))
                {
                    sortPairwiseColOrder = !sortPairwiseColOrder;
                }
                else
                {
                    sortPairwiseColOrder = true;
                }
                sortVar = sortPairwiseColVar;
                sortOrder = sortPairwiseColOrder;
                // Columns of the pairwise table follow the female list. Unlike the row handler,
                // this one refills and refilters the table even while loading.
                m_MateRx.ilMateRxFemales.Sort(CompareInd);
                fillPairwiseTable();
                fgPairwise[1, 1] = cboPairwiseAddlData.SelectedItem;
                string varName = (string)m_Project.findIndVar(cboPairwiseAddlData.SelectedItem.ToString());
                // Header row 1 gets the extra data for each female column. Column c maps to the
                // female at index c - 2, and the grid's last column is excluded from the loop.
                // Example: with 10 columns, c runs from 2 to 8 and covers females 0 to 6.
                for (int c = 2; c < fgPairwise.Cols.Count - 1; c++)
                {
                    Individual col = m_MateRx.ilMateRxFemales[c - 2];
                    string val = InvokeIndFun(col, varName);
                    fgPairwise[1, c] = val;
                }
                FilterTable(fgPairwise, m_Project.GenTableFilterPairwise, lblPairwiseFilter);
                Cursor.Current = Cursors.Default;
            }

            private void fgCullPop_AfterDragColumn(object sender, DragRowColEventArgs e)  //Handles fgCullPop.AfterDragColumn
            {
                // The project list and the form's local list are both rebuilt from the grid's new
                // column order. Only visible columns from index 4 up to Count - 3 are kept, and
                // each header text is mapped back to its variable key. Example: with 12 columns, c
                // runs from 4 to 9. The local list is then filled as a copy of the project list.
                m_Project.GenTableVarsCullPop.Clear();
                tableVarsCullPop.Clear();

                for (int c = 4; c < fgCullPop.Cols.Count - 2; c++) //4 to a b c d actual; d to last FOUND
                {
                    if (((RowCol)fgCullPop.Cols[c]).Visible == true)
                    {
                        m_Project.GenTableVarsCullPop.Add((string)m_Project.findIndVar(fgCullPop[0, c].ToString()));
                    }
                }
                CopyStringList(m_Project.GenTableVarsCullPop, tableVarsCullPop);
            }

            private void fgMetaInds_AfterDragColumn(object sender, DragRowColEventArgs e)  //Handles fgMetaInds.AfterDragColumn
            {
                // Here hidden columns are kept as well. The range runs from index 5 through Count
                // - 2 inclusive. Example: with 12 columns, c runs from 5 to 10. The copy then goes
                // from the local list into the project list, the reverse of the cull-table
                // handler.
                tableVarsMetaInds.Clear();

                for (int c = 5; c < fgMetaInds.Cols.Count - 2 + 1; c++) //5 to a b c d actual; e to last FOUND (plus extra for checkboxes)
                {
                    tableVarsMetaInds.Add((string)m_Project.findIndVar(fgMetaInds[0, c].ToString()));
                }
                CopyStringList(tableVarsMetaInds, m_Project.GenTableVarsMetaInds);
            }

            private void fgSelection_AfterDragColumn(object sender, DragRowColEventArgs e)  //Handles fgSelection.AfterDragColumn
            {

            }

            private void fgIndividuals_AfterDragColumn(object sender, DragRowColEventArgs e)  //Handles fgIndividuals.AfterDragColumn
            {
                // Every visible column after the first, locked ID column is recorded in its new
                // order. The local list is then copied into the project's list.
                tableVarsIndividuals.Clear();
                m_Project.GenTableVarsIndividuals.Clear();

                for (int c = 1; c < fgIndividuals.Cols.Count; c++) //starting at second column - first is locked ID
                {
                    if (((RowCol)fgIndividuals.Cols[c]).Visible == true)
                    {
                        tableVarsIndividuals.Add((string)m_Project.findIndVar(fgIndividuals[0, c].ToString()));
                    }
                }
                CopyStringList(tableVarsIndividuals, m_Project.GenTableVarsIndividuals);
            }

            private void fgFounders_AfterDragColumn(object sender, DragRowColEventArgs e)  //Handles fgFounders.AfterDragColumn
            {
                // Unlike the other drag handlers, this one scans from column 0, so the first
                // column's header is mapped through findIndVar too. Only the project list is
                // updated, with no local copy.
                m_Project.GenTableColsFounders.Clear();
                for (int c = 0; c < fgFounders.Cols.Count; c++)
                {
                    if (((RowCol)fgFounders.Cols[c]).Visible == true)
                    {
                        m_Project.GenTableColsFounders.Add((string)m_Project.findIndVar(fgFounders[0, c].ToString()));
                    }
                }
            }

            private void btnWriteKinships_Click(object sender, EventArgs e)  //Handles btnWriteKinships.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // The kinship-writing dialog is given only the project and runs modally.
                frmWriteKinship frm = new frmWriteKinship(m_Project);
                frm.ShowDialog();
            }

            private DialogResult ExportMergedMKLists()
            {
                // Asks whether to export the merged lists and returns the user's Yes/No/Cancel
                // choice. The callers treat Yes as a merged export, No as a single-table export,
                // and Cancel as doing nothing. The prompt's strings come from PMxWarning's string
                // library, not the project's.
                DialogResult response;
                String title = PMxWarning.StringLibrary.LookupValueFromKey("Export Merged MK Lists");
                response = MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("Export merged MK Lists?") + "\r\n\r\n" + PMxWarning.StringLibrary.LookupValueFromKey("If YES, save as xls file"), title, MessageBoxButtons.YesNoCancel);
                return response;
            }

            private void btnFemalesExport_Click(object sender, EventArgs e)  //Handles btnFemalesExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // Shared by both pairing-list export buttons, so either one can produce the merged
                // export.
                DialogResult response = ExportMergedMKLists();
                if (response == DialogResult.Cancel)
                {
                    return;
                }
                else if (response == DialogResult.Yes)
                {
                    // Building an ExportMergedMKLists from the males, females and selected-pairs
                    // grids is the whole merged-export step here. The instance is not used after
                    // construction.
                    ExportMergedMKLists exp = new ExportMergedMKLists(fgPairMales, fgPairFemales, fgPairSelected);
                    return;
                }

                // The second- and third-to-last columns are hidden only while ExportTable runs and
                // are made visible again right after. Example: with 12 columns, columns 10 and 9
                // are hidden during the export.
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].Visible = false;
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 3].Visible = false;
                ExportTable(fgPairFemales);
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].Visible = true;
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 3].Visible = true;
            }

            private void btnMalesExport_Click(object sender, EventArgs e)  //Handles btnMalesExport.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                DialogResult response = ExportMergedMKLists();
                if (response == DialogResult.Cancel)
                {
                    return;
                }
                else if (response == DialogResult.Yes)
                {
                    ExportMergedMKLists exp = new ExportMergedMKLists(fgPairMales, fgPairFemales, fgPairSelected);
                    return;
                }

                // Same temporary hiding of the second- and third-to-last columns as the females
                // export, applied to the males grid.
                fgPairMales.Cols[fgPairMales.Cols.Count - 2].Visible = false;
                fgPairMales.Cols[fgPairMales.Cols.Count - 3].Visible = false;
                ExportTable(fgPairMales);
                fgPairMales.Cols[fgPairMales.Cols.Count - 2].Visible = true;
                fgPairMales.Cols[fgPairMales.Cols.Count - 3].Visible = true;
            }

            private void readPairs(string sfile)
            {
                StreamReader sr;
                string line, sdam, ssire;
                // Default values for each pair: fert and age fall back to 1.0 on lines that lack
                // those fields, and days stays 0 unless a dGD header is present.
                double age = 1.0;
                double fert = 1.0;
                int days = 0;
                Pair pr;
                int addColumn = 0;
                int addDGD = 0;
                // Fields are split on semicolon, colon or tab. Commas are not delimiters here,
                // unlike readCulls.
                char[] Delims = new char[] { ';', ':', '\t' };
                try
                {
                    sr = new StreamReader(sfile);
                    // The first line is read as a header only. It decides the column offsets and
                    // is never paired.
                    line = sr.ReadLine();
                    string[] items = line.Split(Delims);
                    // If the header's third field is "F", one extra column sits after sire, so
                    // fert, age and every later field move right by one.
                    if (items.GetUpperBound(0) > 1 && items[2].Trim() == "F")
                    {
                        addColumn = 1;
                    }
                    // A header that names dGD or dFGEincr means four extra columns sit before the
                    // days field, so days is read at index 3 + 4 = 7 (8 with the F column) and
                    // location and notes shift by four as well.
                    if (line.Contains("dGD") || line.Contains("dFGEincr"))
                    {
                        addDGD = 4;
                    }
                    while ((line = sr.ReadLine()) != null)
                    {
                        pr = null;
                        // Each data line is dam, sire, then optional fert, age, four dGD columns,
                        // days, location and notes. Blank lines and lines with fewer than two
                        // fields create no pair.
                        if (line.Trim() != "")
                        {
                            items = line.Split(Delims);
                            if (items.GetUpperBound(0) > 0)
                            {
                                sdam = items[0].Trim();
                                ssire = items[1].Trim();
                                // GetUpperBound(0) > k means index k + 1 exists. This test
                                // therefore reads fert only when index 2 + addColumn is present,
                                // and falls back to 1.0 otherwise. Example: "A1;B2" gives fert 1.0
                                // and age 1.0.
                                if (items.GetUpperBound(0) > 1 + addColumn)
                                {
                                    fert = Convert.ToDouble(items[2 + addColumn]);
                                }
                                else
                                {
                                    fert = 1.0;
                                }
                                if (items.GetUpperBound(0) > 2 + addColumn)
                                {
                                    age = Convert.ToDouble(items[3 + addColumn]);
                                }
                                else
                                {
                                    age = 1.0;
                                }
                                // Days is read only when dGD columns are present. A "--" or a
                                // missing field gives 0. Example: with addColumn 0 and addDGD 4,
                                // days comes from index 7.
                                if (addDGD > 0)
                                {
                                    if (items.GetUpperBound(0) > 2 + addColumn + addDGD)
                                    {
                                        if (items[3 + addColumn + addDGD] != "--")
                                        {
                                            days = Convert.ToInt32(items[3 + addColumn + addDGD]);
                                        }
                                        else
                                        {
                                            days = 0;
                                        }
                                    }
                                    else
                                    {
                                        days = 0;
                                    }
                                }
                                // The pair is formed in m_Pop with the parsed values. A null
                                // result means the pair was not made, and the rest of the line is
                                // then ignored.
                                pr = m_Pop.DoPair(sdam, ssire, age, fert, days);
                                if (pr != null)
                                {
                                    if ((items.GetUpperBound(0) > 3 + addColumn + addDGD))
                                    {
                                        // Location is stored trimmed and in upper case; notes are
                                        // stored trimmed only.
                                        pr.Location = items[4 + addColumn + addDGD].ToUpper().Trim();
                                    }
                                    if ((items.GetUpperBound(0) > 4 + addColumn + addDGD))
                                    {
                                        pr.Notes = items[5 + addColumn + addDGD].Trim();
                                    }
                                }
                            }
                        }
                        // One row is added to the selected-pairs grid for each pair that DoPair
                        // accepted. The rows are filled by the table refresh after the loop.
                        if (pr != null)
                        {
                            fgPairSelected.Rows.Add();
                        }
                    }
                    sr.Close();
                }
                catch
                {
                    // Any failure, including a number that Convert cannot parse, shows this
                    // message and returns before the refresh steps below run.
                    MessageBox.Show("Cannot read file: " + sfile);
                    return;
                }
                // After a successful read, the pair tables are rebuilt and re-sorted, the
                // selected-pairs table is set, and the pair test and population stats label are
                // updated. The cull tables are refreshed last.
                UpdatePairTables();
                ResortTable(fgPairMales);
                ResortTable(fgPairFemales);
                SetPairSelectedTable();
                TestPair();
                SetCurrentPopStatsLabel();
                UpdateCullTable();
                SetCullSelectedTable();
            }


            private void btnReadPairs_Click(object sender, EventArgs e)  //Handles btnReadPairs.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                frmReadPairs frmRead = new frmReadPairs(m_Project);

                if (frmRead.ShowDialog() == DialogResult.OK)
                {
                    string fileName = frmRead.FileName;
                    // An OK from the dialog with an empty file name reads nothing.
                    if (fileName != "")
                    {
                        readPairs(fileName);
                    }
                }
            }

            private void btnExportPairList_Click(object sender, EventArgs e)  //Handles btnExportPairList.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }
                ExportTables(fgPairSelected);  // not that good, but export pairing sel tables can't be done by specific rows/cols at this time
            }

            private void btnExportCulls_Click(object sender, EventArgs e) //Handles btnExportCulls.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                ExportTable(fgCullSelected);  // export selected culls - doesn't work perfectly either
            }

            // Culls can apply to all models or demographic only
            private void readCulls(string filename)
            {
                // Each non-blank line that is not the header line is split on semicolon, colon,
                // comma or tab. Its first field is the UniqueID and its optional third field is a
                // note. The ID is looked up in the full population, and the cull applies only if
                // the individual exists, is selected, is not already culled, and DoCull succeeds.
                StreamReader sr;
                string line, sUniqueID;
                char[] Delims = new char[] { ';', ':', ',', '\t' };
                try
                {
                    sr = new StreamReader(filename);
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.Trim() != "")
                        {
                            if (!(line.StartsWith("UniqueID,Location")))
                            {
                                string[] items = line.Split(Delims);
                                sUniqueID = items[0].Trim();
                                Individual ind = m_Pop.GetIndividual(sUniqueID); // culls are in the complete data set, not just what's selected
                                if ((!(ind == null)) && ind.Selected && !ind.Culled && m_Pop.DoCull(ind))
                                {
                                    // The cull grid's current row is saved before the refresh, so
                                    // the cursor can be placed back on a visible row afterwards.
                                    int srow = fgCullPop.Row;
                                    // The cull tables are refreshed once per accepted cull, inside
                                    // the loop, so the selected-culls grid already has the new row
                                    // when the note is written.
                                    UpdateCullTable();
                                    ResortTable(fgCullPop);
                                    SetCullSelectedTable();
                                    // The note goes to column 2 of the last row of the
                                    // selected-culls grid, taken as this cull's row, and into the
                                    // individual's notes record. The second field of the line is
                                    // not used here.
                                    if (items.Length > 2)
                                    {
                                        fgCullSelected[fgCullSelected.Rows.Count - 1, 2] = items[2].Trim();
                                        ind.Recs.notes = items[2].Trim();
                                    }
                                    
                                    // Moves down from the saved row to the first visible row. If
                                    // none is found below, it searches upward from the grid's
                                    // current row instead. Example: saved row 5, with rows 5 and 6
                                    // hidden and row 7 visible, selects row 7.
                                    while ((srow < fgCullPop.Rows.Count) && ((!fgCullPop.Rows[srow].Visible)))
                                    {
                                        srow += 1;
                                    }
                                    if (srow < fgCullPop.Rows.Count)
                                    {
                                        fgCullPop.Row = srow;
                                    }
                                    else
                                    {
                                        srow = fgCullPop.Row;
                                        while ((srow >= 0) && ((!fgCullPop.Rows[srow].Visible)))
                                        {
                                            srow -= 1;
                                        }
                                        if (srow >= 0)
                                        {
                                            fgCullPop.Row = srow;
                                        }
                                    }
                                    // Removal from the age structure happens only when the option
                                    // to apply culls to the demographic model is checked.
                                    if (chkCullsApplyToDemog.Checked)
                                    {
                                        m_Project.Demog.RemoveIndividualFromAgeStructure(ind);
                                    }
                                }
                            }
                        }
                    }
                    sr.Close();
                }
                catch
                {
                    MessageBox.Show("Cannot read file: " + filename);
                    return;
                }
                // The pair tables and stats label are refreshed once after the whole file, unlike
                // the cull tables, which are refreshed per cull. A read error returns before these
                // run.
                UpdatePairTables();
                SetPairSelectedTable();
                SetCurrentPopStatsLabel();
            }

            private void btnReadCulls_Click(object sender, EventArgs e)  //Handles btnReadCulls.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                frmReadCulls frmRead = new frmReadCulls(m_Project);

                if (frmRead.ShowDialog() == DialogResult.OK)
                {
                    string fileName = frmRead.FileName;
                    // An OK with an empty file name reads nothing.
                    if (fileName != "")
                    {
                        readCulls(fileName);
                    }
                }
            }

            private void btnGraphsFilter_Click(object sender, EventArgs e)  ///Handles btnGraphsFilter.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // Offers the full list of individual variables, unlike the pairwise filter. A
                // Retry reset loops back to the default graph filter, as in the pairwise handler.
                frmFilter frmFilter = new frmFilter(m_Project.GenTableFilterGraphInd, m_Project.IndividualVarNames, m_Project);
                DialogResult result = frmFilter.ShowDialog();
                while (result == DialogResult.Retry)
                {
                    m_Project.GenTableFilterGraphInd = defaultFilterGraphInd;
                    frmFilter = new frmFilter(m_Project.GenTableFilterGraphInd, m_Project.IndividualVarNames, m_Project);
                    result = frmFilter.ShowDialog();
                }
                if (result == DialogResult.OK)
                {
                    m_Project.GenTableFilterGraphInd = frmFilter.Filter;
                    FilterListIndividuals(graphIndividuals, m_Project.GenTableFilterGraphInd, lblGraphsFilter);
                }
                // The graph tab is rebuilt whatever the dialog result. The selected graph
                // variable's index is saved first and set back afterwards, so the same variable
                // stays chosen.
                int graphind = lstGraphVarList.SelectedIndex;
                SetTabGraphs();
                lstGraphVarList.SelectedIndex = graphind;
            }

            private void cboGraphIndSort_SelectedIndexChanged(object sender, EventArgs e)
            {
                string currentVar = sortGraphIndVar;
                // Same toggle rule as the other sort combos: repeating the variable outside
                // loading flips the order, and otherwise it resets to true.
                sortGraphIndVar = (string)m_Project.findIndVar(cboGraphIndSort.SelectedItem.ToString());
                if ((!IsLoading && currentVar == sortGraphIndVar))
                {
                    sortGraphIndOrder = !sortGraphIndOrder;
                }
                else
                {
                    sortGraphIndOrder = true;
                }
                sortVar = sortGraphIndVar;
                sortOrder = sortGraphIndOrder;
                // Sorts the graph individuals with the shared sort fields, then rebuilds the graph
                // tab while keeping the current graph variable selected.
                graphIndividuals.Sort(CompareInd);
                int graphind = lstGraphVarList.SelectedIndex;
                SetTabGraphs();
                lstGraphVarList.SelectedIndex = graphind;
            }

            private void cboGraphFounderSort_SelectedIndexChanged(object sender, EventArgs e)
            {
                string currentVar = sortGraphFounderVar;
                // Same toggle rule, applied to the founder list.
                sortGraphFounderVar = (string)m_Project.findIndVar(cboGraphFounderSort.SelectedItem.ToString());
                if ((!IsLoading && currentVar == sortGraphFounderVar))
                {
                    sortGraphFounderOrder = !sortGraphFounderOrder;
                }
                else
                {
                    sortGraphFounderOrder = true;
                }
                sortVar = sortGraphFounderVar;
                sortOrder = sortGraphFounderOrder;
                // Founders use CompareFounder instead of CompareInd. Only the custom graph is
                // redrawn, not the whole graph tab.
                graphFounders.Sort(CompareFounder);
                UpdateCustomGraph();
            }

            private void btnFilterIndGraphs_Click(object sender, EventArgs e)  //Handles btnFilterIndGraphs.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // Same logic as btnGraphsFilter_Click: Retry resets to the default graph filter,
                // OK applies the new filter, and the graph tab is rebuilt with the selection kept.
                frmFilter frmFilter = new frmFilter(m_Project.GenTableFilterGraphInd, m_Project.IndividualVarNames, m_Project);
                DialogResult result = frmFilter.ShowDialog();
                while (result == DialogResult.Retry)
                {
                    m_Project.GenTableFilterGraphInd = defaultFilterGraphInd;
                    frmFilter = new frmFilter(m_Project.GenTableFilterGraphInd, m_Project.IndividualVarNames, m_Project);
                    result = frmFilter.ShowDialog();
                }
                if (result == DialogResult.OK)
                {
                    m_Project.GenTableFilterGraphInd = frmFilter.Filter;
                    FilterListIndividuals(graphIndividuals, m_Project.GenTableFilterGraphInd, lblGraphsFilter);
                }
                int graphind = lstGraphVarList.SelectedIndex;
                SetTabGraphs();
                lstGraphVarList.SelectedIndex = graphind;
            }

            private void btnAssocFile_Click(object sender, EventArgs e)  //Handles btnAssocFile.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                OpenFileDialog dlgOpen = new OpenFileDialog();
                // The dialog offers three file types (.fed, .csv, .txt) with localized labels.
                // Picking a file only fills the text box and does not read it.
                dlgOpen.Filter = m_Project.StringLibrary.LookupValueFromKey("Assoc Files") + " (*.fed)|*.fed" +
                                    "|CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv" +
                                    "|" + m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    txtAssocFile.Text = dlgOpen.FileName;
                }
            }

            private void btnRegionFile_Click(object sender, EventArgs e)  //Handles btnRegionFile.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                OpenFileDialog dlgOpen = new OpenFileDialog();
                // Same as the association-file picker, with .rgn as the first file type.
                dlgOpen.Filter = m_Project.StringLibrary.LookupValueFromKey("Region Files") + " (*.rgn)|*.rgn" +
                                    "|CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv" +
                                    "|" + m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
                if (dlgOpen.ShowDialog() == DialogResult.OK)
                {
                    txtRegionFile.Text = dlgOpen.FileName;
                }
            }

            private void btnAddFileCancel_Click(object sender, EventArgs e)  //Handles btnAddFileCancel.Click
            {
                if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
                {
                    return; // don't do anything if editing string
                }

                // Clears the read flag and both file paths. Setting the form's DialogResult to
                // None keeps a modally shown form from closing on this click.
                FileToRead = false;
                txtRegionFile.Text = "";
                txtAssocFile.Text = "";
                DialogResult = DialogResult.None;
            }
        }
    }
