/*
 * Builds and refreshes the metapopulation tab of the genetics form, and holds the shared grid
 * export and column-menu handlers. SetTabMeta lays out the individuals grid header and the
 * subpopulation summary grid, fills the selector combo and picks a selection. When the full
 * population ends up selected, it filters the table and captures the visible individuals into the
 * project's meta list. UpdateMetaTableList refreshes the summary rows, including pairwise MK and
 * Fst against the selected subpopulation, and UpdateMetaTableInds fills individual rows while
 * storing each Individual in a hidden last column that fillMetaIndList reads back. The static
 * export methods save a C1FlexGrid through a save dialog, and each context-menu handler rebuilds
 * its variable list from the checked items before redrawing its tab.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Data.Odbc;

using C1.Win.C1FlexGrid;

using PMxCoreData;
using Demography;
using Genetics;
using C1.Win.C1Chart;
using System.Linq;

namespace PMx
{
    public partial class frmGenetics : System.Windows.Forms.Form
    {
        /// <summary>
        /// With useLastSubPop true, the last summary row and last combo item are selected;
        /// otherwise the full population is selected and Delete is disabled. With newFilter true,
        /// or when no filter is stored, the project filter is reset to defaultFilterMeta.
        /// </summary>
        private void SetTabMeta(bool useLastSubPop, bool newFilter)
        {
            // UpdateMetaTableList skips its grid refresh while this flag is true, so it cannot
            // read half-built rows; the flag is cleared at the end of this method.
            settingTabMeta = true;            

            // construct the table
            fgMetaInds.Rows.Count = 1;
            // Shrinking to one column before resizing drops the columns of the previous layout.
            // This lets the new column set start with fresh settings.
            fgMetaInds.Cols.Count = 1;
            // Layout is five fixed columns, then one per chosen variable, then one hidden
            // reference column. For example, 3 variables give 9 columns: variables at 5 to 7 and
            // the hidden column at 8.
            fgMetaInds.Cols.Count = tableVarsMetaInds.Count + 6;
            // Freezing column 0 keeps the ID column in view when scrolling sideways.
            fgMetaInds.Cols.Frozen = 1;
            fgMetaInds[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgMetaInds[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Sex");
            fgMetaInds[0, 2] = m_Project.StringLibrary.LookupValueFromKey("MK");
            fgMetaInds[0, 3] = m_Project.StringLibrary.LookupValueFromKey("PedigreeKnown");
            fgMetaInds[0, 4] = m_Project.StringLibrary.LookupValueFromKey("Location");


            for (int i = 0; i < tableVarsMetaInds.Count; i++)
            {
                // Variable j goes to column j + 5, after the five fixed columns;
                // UpdateMetaTableInds writes to the same positions.
                fgMetaInds[0, i + 5] = m_Project.StringLibrary.LookupValueFromKey(tableVarsMetaInds[i]);
            }

            // this last column not for display, just holds a reference to the individual
            fgMetaInds.Cols[fgMetaInds.Cols.Count - 1].Visible = false;
            // The hidden last column holds the Individual object for each row, which
            // fillMetaIndList casts back. For that reason it must stay last.
            fgMetaInds.Cols[fgMetaInds.Cols.Count - 1].AllowDragging = false;

            // don't allow dragging columns
            fgMetaInds.Cols[0].AllowDragging = false;
            // UpdateMetaTableInds writes columns 0 to 4 by fixed index, so these columns keep
            // their positions.
            fgMetaInds.Cols[1].AllowDragging = false;
            fgMetaInds.Cols[2].AllowDragging = false;
            fgMetaInds.Cols[3].AllowDragging = false;
            fgMetaInds.Cols[4].AllowDragging = false;

            // construct the population list
            MetaPopulation v = m_Project.GenMetaPopulation;
            // Row 0 is the header, row 1 is the full population and row k + 2 is SubPops[k]. For
            // example, 3 subpopulations give 5 rows.
            fgMetaPopList.Rows.Count = v.SubPops.Count + 2;
            fgMetaPopList.Rows.Frozen = 1;
            // Columns 1 to 3 hold N, gene diversity and mean inbreeding, and columns 4 and 5 hold
            // pairwise MK and Fst. Column 6 is hidden and stores the subpopulation index.
            fgMetaPopList.Cols.Count = 7;
            fgMetaPopList.Cols[6].Visible = false;
            cboMetaPopSelect.Items.Clear();
            // Combo item 0 is the full population and item k + 1 is SubPops[k]. Code elsewhere
            // relies on this when it subtracts 1 from SelectedIndex.
            cboMetaPopSelect.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Full Population"));
            fgMetaPopList[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Population");
            fgMetaPopList[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Full Population");
            fgMetaPopList[1, 1] = m_Pop.NCurrent;
            fgMetaPopList[1, 2] = m_Pop.GeneDiversityCurrent.ToString("0.0000");
            fgMetaPopList[1, 3] = m_Pop.MeanInbreedingCurrent.ToString("0.0000");
            // Pairwise columns start blank here; UpdateMetaTableList fills them when a
            // subpopulation is selected.
            fgMetaPopList[1, 4] = "";
            fgMetaPopList[1, 5] = "";
            // An index of -1 marks the full-population row, so UpdateMetaTableList leaves it out
            // of its subpopulation list.
            fgMetaPopList[1, 6] = -1;

            // The Details button is enabled only while at least one subpopulation exists.
            if (v.SubPops.Count > 0)
            {
                btnMetaDetails.Enabled = true;
            }
            else
            {
                btnMetaDetails.Enabled = false;
            }
            
            for (int i = 0; i < v.SubPops.Count; i++)
            {
                fgMetaPopList[i + 2, 0] = v.SubPops[i].Name;                
                fgMetaPopList[i + 2, 1] = v.SubPops[i].N.ToString();
                fgMetaPopList[i + 2, 2] = v.SubPops[i].GeneDiversity.ToString("0.0000");
                fgMetaPopList[i + 2, 3] = v.SubPops[i].MeanInbreeding.ToString("0.0000");                
                fgMetaPopList[i + 2, 4] = "";
                fgMetaPopList[i + 2, 5] = "";
                fgMetaPopList[i + 2, 6] = i;
                cboMetaPopSelect.Items.Add(v.SubPops[i].Name);
            }

            if (newFilter || m_Project.GenTableFilterMeta == null)
            {
                m_Project.GenTableFilterMeta = defaultFilterMeta;
            }

            // if the user adds a list or deselects, we want to change the pop to full, but
            // if the user chooses a comparison, then we want to make that comparison a list
            if (useLastSubPop)
            {
                // The last row and last combo item are the final subpopulation. With no
                // subpopulations, they are row 1 and item 0, so the full population is selected
                // and the block below runs.
                fgMetaPopList.Row = fgMetaPopList.Rows.Count - 1;
                cboMetaPopSelect.SelectedIndex = cboMetaPopSelect.Items.Count - 1;
            }
            else
            {
                fgMetaPopList.Row = 1;
                cboMetaPopSelect.SelectedIndex = 0;
                // Delete is disabled only in this branch; when useLastSubPop is true, its state is
                // left unchanged.
                btnMetaPopDel.Enabled = false;
            }
            // Filtering and the meta list refresh happen here only for the full population; a
            // subpopulation selection skips both.
            if (cboMetaPopSelect.SelectedIndex == 0)
            {
                FilterTableIndividualData(fgMetaInds, m_Project.GenTableFilterMeta, lblMetaFilter);
                // fillMetaIndList keeps only rows that are visible after filtering, so it has to
                // run after the filter call.
                fillMetaIndList();
            }
            subhasdropped = false;
            // Widths are sized after the headers are written, so header text is taken into
            // account.
            fgMetaInds.AutoSizeCols();
            settingTabMeta = false;
        }

        // controls the list of subpopulations on the left
        public void UpdateMetaTableList()
        {
            // Only the grid refresh depends on the flag; the overall label at the end is updated
            // on every call.
            if (!settingTabMeta)
            {
                // update the list (we only need to add more)
                List<int> sp = new List<int>();
                // Collects the subpopulation indices already shown, in their current row order,
                // starting at row 1. The -1 of the full-population row and any index no longer in
                // SubPops are skipped.
                for (int i = 1; i < fgMetaPopList.Rows.Count; i++)
                {
                    // Every row from 1 up is expected to hold an int in column 6, as SetTabMeta
                    // and this method write.
                    int param = (int)fgMetaPopList[i, 6];
                    if (param > -1 && param < m_Project.GenMetaPopulation.SubPops.Count)
                    {
                        sp.Add(param);
                    }
                }
                // add any meta-populations that have not been added to the list yet
                for (int i = 0; i < m_Project.GenMetaPopulation.SubPops.Count; i++)
                {
                    if (!sp.Contains(i))
                    {
                        sp.Add(i);
                    }
                }
                // The list only grows here, up to header plus full population plus one row per
                // subpopulation.
                while (fgMetaPopList.Rows.Count < m_Project.GenMetaPopulation.SubPops.Count + 2)
                {
                    fgMetaPopList.Rows.Add();
                }
                // Row 1 is rewritten on each call so its figures follow the current population.
                fgMetaPopList[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Full Population");
                fgMetaPopList[1, 1] = m_Pop.NCurrent;
                fgMetaPopList[1, 2] = m_Pop.GeneDiversityCurrent.ToString("0.0000");
                fgMetaPopList[1, 3] = m_Pop.MeanInbreedingCurrent.ToString("0.0000");    
                fgMetaPopList[1, 4] = "";
                fgMetaPopList[1, 5] = "";
                fgMetaPopList[1, 6] = -1;

                // re-draw the subpops
                for (int i = 0; i < sp.Count; i++)
                {
                    // Row i + 2 is drawn from SubPops[sp[i]], which keeps the existing display
                    // order.
                    SubPopulation subpop = m_Project.GenMetaPopulation.SubPops[sp[i]];
                    fgMetaPopList[i + 2, 0] = subpop.Name;
                    fgMetaPopList[i + 2, 1] = subpop.N.ToString();
                    fgMetaPopList[i + 2, 2] = subpop.GeneDiversity.ToString("0.0000");
                    fgMetaPopList[i + 2, 3] = subpop.MeanInbreeding.ToString("0.0000");
                    fgMetaPopList[i + 2, 6] = sp[i];
                    // Combo index k stands for SubPops[k - 1], so sp[i] + 1 equals the selection
                    // on the selected subpopulation's own row. Pairwise values are left blank on
                    // that row and whenever the full population is selected.
                    if (cboMetaPopSelect.SelectedIndex == 0 || cboMetaPopSelect.SelectedIndex == (sp[i] + 1))
                    {
                        fgMetaPopList[i + 2, 4] = "";
                        fgMetaPopList[i + 2, 5] = "";
                    }
                    else
                    {
                        // PairMK and PairFst take sp[i], the same subpopulation whose name and
                        // figures are shown in this row, whatever the row order.
                        fgMetaPopList[i + 2, 4] = m_Project.GenMetaPopulation.PairMK(sp[i], cboMetaPopSelect.SelectedIndex - 1).ToString("0.0000");
                        // SelectedIndex - 1 turns the combo position into a subpopulation index.
                        // For example, selection 2 compares each row against SubPops[1].
                        fgMetaPopList[i + 2, 5] = m_Project.GenMetaPopulation.PairFst(sp[i], cboMetaPopSelect.SelectedIndex - 1).ToString("0.0000");
                    }
                }
            }
            // Shows the four metapopulation-wide statistics on one line, each to four decimals,
            // with labels from the string library.
            lblMetaOverall.Text = m_Project.StringLibrary.LookupValueFromKey("GDw") + " = " +
                m_Project.GenMetaPopulation.MetapopGDwithin.ToString("0.0000") + "; " +
                m_Project.StringLibrary.LookupValueFromKey("MKw") + " = " +
                m_Project.GenMetaPopulation.MetapopMKwithin.ToString("0.0000") + "; " +
                m_Project.StringLibrary.LookupValueFromKey("MKb") + " = " +
                m_Project.GenMetaPopulation.MetapopMKbetween.ToString("0.0000") + "; " +
                m_Project.StringLibrary.LookupValueFromKey("Fst") + " = " +
                m_Project.GenMetaPopulation.MetapopFst.ToString("0.0000");

        }

        /// <summary>
        /// Rebuilds the project's MetaIndivids from every visible data row, reading the Individual
        /// that UpdateMetaTableInds stored in the hidden last column. Rows hidden by the filter are
        /// left out.
        /// </summary>
        private void fillMetaIndList()
        {
            m_Project.MetaIndivids.Clear();
            for (int i = 1; i < fgMetaInds.Rows.Count; i++){
                if (fgMetaInds.Rows[i].Visible)
                {
                    PMxCoreData.Individual ind = (PMxCoreData.Individual)fgMetaInds[i, fgMetaInds.Cols.Count - 1];
                    m_Project.MetaIndivids.Add(ind);
                }
            }
        }

        // updates the list of individuals for the selected pop
        public void UpdateMetaTableInds()
        {
            // Redraw is switched off during the bulk fill and switched back on at the end of the
            // method.
            fgMetaInds.Redraw = false;
            // Drops all data rows before sizing for the new selection; only the header row
            // remains.
            fgMetaInds.Rows.Count = 1;
            MetaPopulation v = m_Project.GenMetaPopulation;
            // Index 0 shows the population's selected individual list; any other index shows one
            // subpopulation's members.
            if (cboMetaPopSelect.SelectedIndex == 0)
            {
                fgMetaInds.Rows.Count = m_Pop.IndividualListSelected.Count + 1;
                for (int i = 0; i < m_Pop.IndividualListSelected.Count; i++)
                {
                    PMxCoreData.Individual ind = m_Pop.IndividualListSelected[i];
                    // Columns 0 to 4 follow the header order set in SetTabMeta: ID, sex, MK,
                    // pedigree known and location.
                    fgMetaInds[i + 1, 0] = ind.GetIDPad();
                    fgMetaInds[i + 1, 1] = ind._GetSex();
                    fgMetaInds[i + 1, 2] = ind.MKCurrent.ToString("0.0000");
                    fgMetaInds[i + 1, 3] = ind.PedKnownUse.ToString("0.0000");
                    fgMetaInds[i + 1, 4] = ind.Location;
                    for (int j = 0; j < tableVarsMetaInds.Count; j++)
                    {
                        // Flag is shown as a cell colour and Stage as a description. Variables for
                        // which isKWvar holds go through InvokeIndFunDbl, and all others through
                        // InvokeIndFun.
                        if (tableVarsMetaInds[j] == "Flag")
                        {
                            TableDisplayColor(fgMetaInds, i + 1, j + 5, m_Pop.IndividualListSelected[i].Flag);
                        }
                        else if (tableVarsMetaInds[j] == "Stage")
                        {
                            int param = InvokeIndFunInt(ind, tableVarsMetaInds[j]);
                            // A negative stage index has no description, so the cell shows "---".
                            if (param >= 0)
                            {
                                fgMetaInds[i + 1, j + 5] = m_Project.Demog.StageStructure.StageDescriptions[param];
                            }
                            else
                            {
                                fgMetaInds[i + 1, j + 5] = "---";
                            }
                        }
                        else if (isKWvar(tableVarsMetaInds[j]))
                        {
                            fgMetaInds[i + 1, j + 5] = InvokeIndFunDbl(m_Pop.IndividualListSelected[i], tableVarsMetaInds[j], 5);
                        }
                        else
                        {
                            fgMetaInds[i + 1, j + 5] = InvokeIndFun(m_Pop.IndividualListSelected[i], tableVarsMetaInds[j]);
                        }
                    }
                    // Stores the Individual itself in the hidden column so fillMetaIndList can
                    // recover it by row.
                    fgMetaInds[i + 1, fgMetaInds.Cols.Count - 1] = ind;
                }
            }
            else
            {
                // choose the subpopulation, show all individuals in it
                SubPopulation sp = v.SubPops[cboMetaPopSelect.SelectedIndex - 1];
                // SelectedIndex k shows SubPops[k - 1]. The grid is sized to one header row plus
                // sp.N data rows, then filled from sp.Members.
                fgMetaInds.Rows.Count = sp.N + 1;
                // Each member row uses the same column layout and per-variable rules as the
                // full-population branch.
                for (int i = 0; i < sp.Members.Count; i++)
                {
                    PMxCoreData.Individual ind = sp.Members[i];
                    fgMetaInds[i + 1, 0] = ind.GetIDPad();
                    fgMetaInds[i + 1, 1] = ind._GetSex();
                    fgMetaInds[i + 1, 2] = ind.MKCurrent.ToString("0.0000");
                    fgMetaInds[i + 1, 3] = ind.PedKnownUse.ToString("0.0000");
                    fgMetaInds[i + 1, 4] = ind.Location;
                    for (int j = 0; j < tableVarsMetaInds.Count; j++)
                    {
                        if (tableVarsMetaInds[j] == "Flag")
                        {
                            TableDisplayColor(fgMetaInds, i + 1, j + 5, sp.Members[i].Flag);
                        }
                        else if (tableVarsMetaInds[j] == "Stage")
                        {
                            int param = InvokeIndFunInt(ind, tableVarsMetaInds[j]);
                            if (param >= 0)
                            {
                                fgMetaInds[i + 1, j + 5] = m_Project.Demog.StageStructure.StageDescriptions[param];
                            }
                            else
                            {
                                fgMetaInds[i + 1, j + 5] = "---";
                            }
                        }
                        else if (isKWvar(tableVarsMetaInds[j]))
                        {
                            fgMetaInds[i + 1, j + 5] = InvokeIndFunDbl(sp.Members[i], tableVarsMetaInds[j], 5);
                        }
                        else
                        {
                            fgMetaInds[i + 1, j + 5] = InvokeIndFun(sp.Members[i], tableVarsMetaInds[j]);
                        }
                    }
                    // As above, the hidden column keeps the row's Individual for fillMetaIndList.
                    fgMetaInds[i + 1, fgMetaInds.Cols.Count - 1] = ind;
                }
            }
            // Re-enables drawing so the grid repaints once with all new rows.
            fgMetaInds.Redraw = true;
        }

        /// <summary>
        /// The format is chosen from how the chosen file name ends, not from the filter index.
        /// Names ending in txt are saved as tab-separated text, xls and xlsx as Excel, and anything
        /// else (for example csv) as comma-separated text. Headers are included and only visible
        /// cells are written, which leaves out hidden reference columns.
        /// </summary>
        public static void ExportTable(C1FlexGrid fg)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = "TXT Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv|Excel Files (*.xls)|*.xls|Excel 2007 Files (*.xlsx)|*.xlsx";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The test is on the raw ending without a dot. The xls test does not match names
                // ending in xlsx, so those reach the OpenXml branch.
                if (saveFileDialog.FileName.EndsWith("txt"))
                    C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, saveFileDialog.FileName, FileFormatEnum.TextTab,
                        FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                else if (saveFileDialog.FileName.EndsWith("xls"))
                    C1.Win.C1FlexGrid.Extensions.SaveExcel(fg, saveFileDialog.FileName, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                else if (saveFileDialog.FileName.EndsWith("xlsx"))
                    C1.Win.C1FlexGrid.Extensions.SaveExcel(fg, saveFileDialog.FileName,  FileFlags.OpenXml | FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                else
                    C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, saveFileDialog.FileName, FileFormatEnum.TextComma,
                        FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
            }
        }

        /// <summary>
        /// One dialog produces both a tab-separated text file and an Excel file of the same grid.
        /// The second name is derived by text replacement, for example report.txt gives report.xls.
        /// </summary>
        public static void ExportTables(C1FlexGrid fg)
        {
            // save the table as a TXT and XLS
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "TXT Files (*.txt)|*.txt";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string tempfileTxt = "";
                string tempfileXls = "";

                // For a txt name the xls name is derived, and for an xls name the txt name is
                // derived. Both files are written in each case.
                if (saveFileDialog.FileName.EndsWith("txt"))
                {
                    tempfileTxt = saveFileDialog.FileName;
                    tempfileXls = tempfileTxt.Replace("txt", "xls");
                    C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, tempfileTxt, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                    C1.Win.C1FlexGrid.Extensions.SaveExcel(fg, tempfileXls, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                }
                else if (saveFileDialog.FileName.EndsWith("xls"))
                {
                    tempfileXls = saveFileDialog.FileName;
                    tempfileTxt = tempfileXls.Replace("xls", "txt");
                    C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, tempfileTxt, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                    C1.Win.C1FlexGrid.Extensions.SaveExcel(fg, tempfileXls, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                }
                else
                {
                    // Any other ending gets only a comma-separated text file at the chosen name.
                    C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, saveFileDialog.FileName, FileFormatEnum.TextComma, FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
                }
            }
        }

        /// <summary>
        /// Saves the grid as tab-separated text with headers and visible cells only.
        /// </summary>
        public static void ExportTXTTable(C1FlexGrid fg)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "TXT Files (*.txt)|*.txt";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, saveFileDialog.FileName, FileFormatEnum.TextTab,
                    FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
            }
        }

        /// <summary>
        /// Unlike the xls path of ExportTable, which uses SaveExcel, this one writes through
        /// SaveGrid with FileFormatEnum.TextCustom.
        /// </summary>
        public static void ExportXLSTable(C1FlexGrid fg)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "XLS Files (*.xls)|*.xls";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                C1.Win.C1FlexGrid.Extensions.SaveGrid(fg, saveFileDialog.FileName, FileFormatEnum.TextCustom,
                    FileFlags.IncludeFixedCells | FileFlags.VisibleOnly);
            }
        }
                               
        /// <summary>
        /// Rebuilds the meta variable list from all checked items. Menu item i maps to
        /// EnglishVarNames[i], so menu order has to match that list.
        /// </summary>
        private void ctxMetaInds_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;

            // A wait cursor is shown while the tab is rebuilt and reset to the default at the end.
            Cursor.Current = Cursors.WaitCursor;
            tableVarsMetaInds.Clear();
            int i;
            for (i = 0; i < ctxMetaInds.Items.Count; i++)
                if (((ToolStripMenuItem)ctxMetaInds.Items[i]).Checked)
                    tableVarsMetaInds.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsMetaInds, m_Project.GenTableVarsMetaInds);

            // SetTabMeta(false, false) resets the row and combo to the full population. The
            // current row and selection are saved here and restored after the rebuild.
            int selectedSubPop = cboMetaPopSelect.SelectedIndex;
            int row = fgMetaPopList.Row;
            SetTabMeta(false, false);
            fgMetaPopList.Row = row;
            cboMetaPopSelect.SelectedIndex = selectedSubPop;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Founder columns follow the same toggle-and-rebuild pattern. Here the project's founder
        /// column list is also cleared, and IsLoading is set around SetTabFounders instead of
        /// restoring a selection.
        /// </summary>
        private void ctxFounders_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;

            tableVarsFounders.Clear();
            m_Project.GenTableColsFounders.Clear();

            for (int i = 0; i < ctxFounders.Items.Count; i++)
                if (((ToolStripMenuItem)ctxFounders.Items[i]).Checked)
                    tableVarsFounders.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsFounders, m_Project.GenTableVarsFounders);
            IsLoading = true;
            SetTabFounders();
            IsLoading = false;
        }

        /// <summary>
        /// Individuals-table columns are rebuilt from checked items, stored through CopyStringList,
        /// and redrawn by SetTabIndividuals with IsLoading set.
        /// </summary>
        private void ctxIndividuals_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
            tableVarsIndividuals.Clear();

            for (int i = 0; i < ctxIndividuals.Items.Count; i++)
                if (((ToolStripMenuItem)ctxIndividuals.Items[i]).Checked)
                    tableVarsIndividuals.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsIndividuals, m_Project.GenTableVarsIndividuals);
            IsLoading = true;
            SetTabIndividuals();
            IsLoading = false;
        }

        /// <summary>
        /// Male pairing columns are rebuilt the same way, and SetTabPairingMales redraws them.
        /// </summary>
        private void ctxPairMales_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
            tableVarsPairMales.Clear();

            for (int i = 0; i < ctxPairMales.Items.Count; i++)
                if (((ToolStripMenuItem)ctxPairMales.Items[i]).Checked)
                    tableVarsPairMales.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsPairMales, m_Project.GenTableVarsPairMales);
            IsLoading = true;
            SetTabPairingMales();
            IsLoading = false;
        }

        /// <summary>
        /// Female pairing columns are rebuilt the same way, and SetTabPairingFemales redraws them.
        /// </summary>
        private void ctxPairFemales_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
            tableVarsPairFemales.Clear();

            for (int i = 0; i < ctxPairFemales.Items.Count; i++)
                if (((ToolStripMenuItem)ctxPairFemales.Items[i]).Checked)
                    tableVarsPairFemales.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsPairFemales, m_Project.GenTableVarsPairFemales);
            IsLoading = true;
            SetTabPairingFemales();
            IsLoading = false;
        }

        /// <summary>
        /// Cull columns follow the same pattern. The project's stored cull list is cleared before
        /// CopyStringList receives the rebuilt list.
        /// </summary>
        private void ctxCulls_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
            tableVarsCullPop.Clear();
            m_Project.GenTableVarsCullPop.Clear();

            for (int i = 0; i < ctxCulls.Items.Count; i++)
                if (((ToolStripMenuItem)ctxCulls.Items[i]).Checked)
                    tableVarsCullPop.Add(m_Project.EnglishVarNames[i]);

            CopyStringList(tableVarsCullPop, m_Project.GenTableVarsCullPop);
            IsLoading = true;
            SetTabCulls();
            IsLoading = false;
        }
    }
}
