/*
 * Fills and refreshes the pairing and culling grids on the genetics form from the current
 * population in m_Pop. UpdatePairTables rewrites the dynamic kinship columns of the male and
 * female pair grids and hides rows for culled or already paired animals. SetPairSelectedTable
 * rebuilds the selected-pairs grid from m_Pop.PairList and totals the offspring. SetTabCulls
 * builds the cull grid's columns and rows from the active individuals, then calls the cull
 * helpers, and UpdateCullTable later refreshes the values in those same rows. The pair and cull
 * grids keep each row's Individual in their last column and read it back, so the rows must exist
 * before they are refreshed.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using PMxCoreData;
using System.IO.Compression;
using C1.Win.C1FlexGrid;
using Genetics;

namespace PMx
{
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Walks the data rows of both pair grids from row 1, which skips header row 0. For each
        /// row it reads back the Individual, resets or hides the row by its breeding
        /// recommendation, and then rewrites the dynamic values of rows that are still visible.
        /// </summary>
        public void UpdatePairTables()
        {
            // Only autosomal inheritance refreshes these tables; in any other inheritance mode the
            // method returns without touching the grids or the cursor.
            if (m_Pop.inheritMode != InheritanceMode.Autosomal)
            {
                return;
            }
            // The wait cursor stays up for both grid loops and is put back to the default only
            // after the female loop ends.
            Cursor.Current = Cursors.WaitCursor;
            for (int row = 1; row < fgPairMales.Rows.Count; row++)
            {
                // The last column of each data row must hold an Individual, because the cast
                // throws on any other value.
                Individual Male = (Individual)fgPairMales[row, fgPairMales.Cols.Count - 1];
                // A male marked UnBreed (taken out of a pair) on a visible row is set back to
                // ToBeDetermined and restyled Normal, so the old pairing does not carry into this
                // refresh.
                if (Male.Recs.breedRec == BreedRecommend.UnBreed && fgPairMales.Rows[row].Visible)
                { // unpaired and Visible must have been reset; UnBreed turns to ToBeDetermined
                    Male.Recs.breedRec = BreedRecommend.ToBeDetermined;
                    fgPairMales.Rows[row].Style = fgPairMales.Styles["Normal"];
                }
                // Culled animals are always hidden. Paired animals (recommended to breed) are
                // hidden when chkPairVisible is checked; otherwise they stay visible in the FCol
                // style.
                if (Male.Culled)
                {
                    fgPairMales.Rows[row].Visible = false;
                }
                else if (Male.Recs.breedRec == BreedRecommend.Breed)
                {
                    if (chkPairVisible.Checked)
                    {
                        fgPairMales.Rows[row].Visible = false;
                    }
                    else
                    {
                        fgPairMales.Rows[row].Style = fgPairMales.Styles["FCol"];
                    }
                }
                // Values are written only for rows still visible after the hiding steps above, so
                // hidden rows keep whatever they showed before.
                if (fgPairMales.Rows[row].Visible)
                {
                    // Kinship values at or below -0.999 are shown as "???" instead of a number.
                    // For example, -1 gives "???" and 0.01234 gives "0.0123".
                    if (Male.MKDynamic > -0.999)
                    {
                        fgPairMales[row, 1] = Male.MKDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgPairMales[row, 1] = "???";
                    }
                    // Fixed layout: column 1 holds MK, column 2 its rank, and column 3 KV only
                    // when usingVx is set. The variable columns start at nextcol. For example,
                    // with usingVx set and tableVarsPairMales = ["NPairs", "dGVbreedDynamic"],
                    // NPairs goes to column 4 and dGVbreedDynamic to column 5.
                    fgPairMales[row, 2] = Male.MKRankDynamic;
                    int nextcol = 3;
                    if (m_Pop.usingVx)
                    {
                        if (m_Pop.usingVx && Male.KVDynamic > -0.999)
                        {
                            fgPairMales[row, 3] = Male.KVDynamic.ToString("0.0000");
                        }
                        else
                        {
                            fgPairMales[row, 3] = "???";
                        }
                        nextcol = 4;
                    }
                    // Each configured variable name is matched against a fixed set of names. A
                    // name outside that set leaves its cell unchanged here.
                    for (int j = 0; j < tableVarsPairMales.Count; j++)
                    {
                        if (tableVarsPairMales[j] == "dGDbreedDynamic")
                        {
                            fgPairMales[row, nextcol + j] = Male.GetdGDbreedDynamic();
                        }
                        if (tableVarsPairMales[j] == "dGDcullDynamic")
                        {
                            fgPairMales[row, nextcol + j] = Male.GetdGDcullDynamic();
                        }
                        if (tableVarsPairMales[j] == "BreedValueDynamic")
                        {
                            fgPairMales[row, nextcol + j] = Male.GetBreedValueDynamic();
                        }
                        if (tableVarsPairMales[j] == "CullValueDynamic")
                        {
                            fgPairMales[row, nextcol + j] = Male.GetCullValueDynamic();
                        }
                        if (tableVarsPairMales[j] == "NPairs")
                        {
                            fgPairMales[row, nextcol + j] = Male._GetNPairs();
                        }
                        // nextcol differs from 3 only when usingVx is set, so the dGV columns are
                        // refreshed only in that mode.
                        if (nextcol != 3)
                        {
                            if (tableVarsPairMales[j] == "dGVbreedDynamic")
                            {
                                fgPairMales[row, nextcol + j] = Male.GetdGVbreedDynamic();
                            }
                            if (tableVarsPairMales[j] == "dGVcullDynamic")
                            {
                                fgPairMales[row, nextcol + j] = Male.GetdGVcullDynamic();
                            }
                        }
                    }
                }
            }
            // Females use the same column layout and the same hide rules as males.
            for (int row = 1; row < fgPairFemales.Rows.Count; row++)
            {
                Individual Female = (Individual)fgPairFemales[row, fgPairFemales.Cols.Count - 1];
                // For females the UnBreed reset does not depend on the row being visible.
                if (Female.Recs.breedRec == BreedRecommend.UnBreed)
                { // unpaired and Visible must have been reset; UnBreed turns to ToBeDetermined
                    Female.Recs.breedRec = BreedRecommend.ToBeDetermined;
                    fgPairFemales.Rows[row].Style = fgPairFemales.Styles["Normal"];
                }
                if (Female.Culled)
                {
                    fgPairFemales.Rows[row].Visible = false;
                }
                else if (Female.Recs.breedRec == BreedRecommend.Breed)
                {
                    if (chkPairVisible.Checked)
                    {
                        fgPairFemales.Rows[row].Visible = false;
                    }
                    else
                    {
                        fgPairFemales.Rows[row].Style = fgPairFemales.Styles["FCol"];
                    }
                }
                if (fgPairFemales.Rows[row].Visible)
                {
                    if (Female.MKDynamic > -0.999)
                    {
                        fgPairFemales[row, 1] = Female.MKDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgPairFemales[row, 1] = "???";
                    }
                    fgPairFemales[row, 2] = Female.MKRankDynamic;
                    int nextcol = 3;
                    if (m_Pop.usingVx)
                    {
                        if (Female.KVDynamic > -0.999)
                        {
                            fgPairFemales[row, 3] = Female.KVDynamic.ToString("0.0000");
                        }
                        else
                        {
                            fgPairFemales[row, 3] = "???";
                        }
                        nextcol = 4;
                    }

                    for (int j = 0; j < tableVarsPairFemales.Count; j++)
                    {
                        if (tableVarsPairFemales[j] == "dGDbreedDynamic")
                        {
                            fgPairFemales[row, nextcol + j] = Female.GetdGDbreedDynamic();
                        }
                        if (tableVarsPairFemales[j] == "dGDcullDynamic")
                        {
                            fgPairFemales[row, nextcol + j] = Female.GetdGDcullDynamic();
                        }
                        if (tableVarsPairFemales[j] == "BreedValueDynamic")
                        {
                            fgPairFemales[row, nextcol + j] = Female.GetBreedValueDynamic();
                        }
                        if (tableVarsPairFemales[j] == "CullValueDynamic")
                        {
                            fgPairFemales[row, nextcol + j] = Female.GetCullValueDynamic();
                        }
                        if (tableVarsPairFemales[j] == "NPairs")
                        {
                            fgPairFemales[row, nextcol + j] = Female._GetNPairs();
                        }
                        if (nextcol != 3)
                        {
                            if (tableVarsPairFemales[j] == "dGVbreedDynamic")
                            {
                                fgPairFemales[row, nextcol + j] = Female.GetdGVbreedDynamic();
                            }
                            if (tableVarsPairFemales[j] == "dGVcullDynamic")
                            {
                                fgPairFemales[row, nextcol + j] = Female.GetdGVcullDynamic();
                            }
                        }
                    }
                }
            }
            // Restores the cursor that was set to wait before the male loop.
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Rebuilds the grid from m_Pop.PairList: row 0 is the header and row j+1 shows pair j. n
        /// sums NKids and p sums ProbSuccess times NKids, so p is the expected number of offspring.
        /// For example, pairs (0.5, 2 kids) and (0.8, 1 kid) give n = 3 and p = 1.8, shown as
        /// "1.80".
        /// </summary>
        public void SetPairSelectedTable()
        { // from m_Pop.PairList
            double n = 0;
            double p = 0;
            // Setting the row count drops rows left from a longer earlier list. An empty PairList
            // leaves only the header, and the labels then report 0 pairs and 0 offspring.
            fgPairSelected.Rows.Count = m_Pop.PairList.Count + 1;
            for (int j = 0; j < m_Pop.PairList.Count; j++)
            {
                fgPairSelected[j + 1, 0] = m_Pop.PairList[j].Sire.ID.ToString();
                fgPairSelected[j + 1, 1] = m_Pop.PairList[j].Dam.ID.ToString();
                fgPairSelected[j + 1, 2] = m_Pop.PairList[j].ProbSuccess.ToString("0.0000");
                fgPairSelected[j + 1, 3] = m_Pop.PairList[j].NKids.ToString();
                // showFadjusted decides whether column 4 shows the adjusted Fadj or the plain F of
                // the pair.
                if (showFadjusted)
                {
                    fgPairSelected[j + 1, 4] = m_Pop.PairList[j].Fadj.ToString("0.0000");
                }
                else
                {
                    fgPairSelected[j + 1, 4] = m_Pop.PairList[j].F.ToString("0.0000");
                }
                fgPairSelected[j + 1, 5] = m_Pop.PairList[j].dFGEincr.ToString("0.0000");
                fgPairSelected[j + 1, 6] = m_Pop.PairList[j].dFGE.ToString("0.0000");
                // An MSI of zero or less is shown as "--" rather than a number.
                if (m_Pop.PairList[j].MSI > 0)
                {
                    fgPairSelected[j + 1, 7] = m_Pop.PairList[j].MSI.ToString();
                }
                else
                {
                    fgPairSelected[j + 1, 7] = "--";
                }
                fgPairSelected[j + 1, 8] = m_Pop.PairList[j].Location;
                fgPairSelected[j + 1, 9] = m_Pop.PairList[j].Notes;
                // Column 10 holds the pair object itself, next to the text columns 0 to 9.
                fgPairSelected[j + 1, 10] = m_Pop.PairList[j]; // shadow col is last
                p += m_Pop.PairList[j].ProbSuccess * m_Pop.PairList[j].NKids;
                n += m_Pop.PairList[j].NKids;
            }
            fgPairSelected.AutoSizeCols();
            // Both labels are built from StringLibrary lookups. n is printed with default double
            // formatting and p with two decimals.
            lblPairResults2.Text = m_Project.StringLibrary.LookupValueFromKey("# Pairs") + " = " + m_Pop.PairList.Count + "; "
                + m_Project.StringLibrary.LookupValueFromKey("# Offspring attempted") + " = " + n;
            lblPairResults.Text = "              " + m_Project.StringLibrary.LookupValueFromKey("# Offspring expected") + " = " + p.ToString("0.00");
        }

        /// <summary>
        /// Rebuilds the cull grid from nothing, with redraw switched off until the very end. It
        /// then fills the results grid and runs the cull helpers in a fixed order.
        /// </summary>
        private void SetTabCulls()
        {
            fgCullPop.Redraw = false;
            // The apply-to-demography option can only be changed when the project has demographic
            // data, and its check state mirrors the project setting.
            chkCullsApplyToDemog.Enabled = m_Project.Demog != null;
            chkCullsApplyToDemog.Checked = m_Project.ApplyCullsToDemog;
            // Clearing all columns and keeping one row removes every old cell, leaving only the
            // header row to be filled again.
            fgCullPop.Cols.Count = 0;
            fgCullPop.Rows.Count = 1;
            if (m_Pop.usingVx)
            {
                // Column count is ID, Sex, MK, KV, the variables, dGD and the hidden Individual
                // column. For example, three variables with Vx give 9 columns: 0 ID, 1 Sex, 2 MK,
                // 3 KV, 4 to 6 variables, 7 dGD and 8 Individual. Without Vx there are 5 + count
                // columns and the variables start at column 3.
                fgCullPop.Cols.Count = 6 + tableVarsCullPop.Count;
                // With Vx, column 3 is the fixed KV column. Without Vx it is the first variable
                // column, so it may be dragged.
                fgCullPop.Cols[3].AllowDragging = false;
                fgCullPop[0, 3] = m_Project.StringLibrary.LookupValueFromKey("KVdynamic");
                for (int j = 0; j < tableVarsCullPop.Count; j++)
                {
                    fgCullPop[0, j + 4] = m_Project.StringLibrary.LookupValueFromKey(tableVarsCullPop[j]);
                }
            }
            else
            {
                fgCullPop.Cols.Count = 5 + tableVarsCullPop.Count;
                fgCullPop.Cols[3].AllowDragging = true;
                for (int j = 0; j < tableVarsCullPop.Count; j++)
                {
                    fgCullPop[0, j + 3] = m_Project.StringLibrary.LookupValueFromKey(tableVarsCullPop[j]);
                }
            }
            // The last two columns are positioned by count, so they always follow the variable
            // columns whatever their number.
            fgCullPop.Cols[fgCullPop.Cols.Count - 1].Visible = false; // don't display shadow col
            fgCullPop.Cols[fgCullPop.Cols.Count - 1].AllowDragging = false; // don't drag shadow col
            fgCullPop.Cols[fgCullPop.Cols.Count - 2].AllowDragging = false; // don't drag GD col
            fgCullPop.Cols[0].AllowDragging = false; // don't drag ID col
            fgCullPop.Cols[1].AllowDragging = false; // don't drag Sex col
            fgCullPop.Cols[2].AllowDragging = false; // don't drag MK col
            // Freezing one column keeps the ID column in view while the grid scrolls sideways.
            fgCullPop.Cols.Frozen = 1;
            fgCullPop[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgCullPop[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Sex");
            fgCullPop[0, 2] = m_Project.StringLibrary.LookupValueFromKey("MKdynamic");
            fgCullPop[0, fgCullPop.Cols.Count - 2] = m_Project.StringLibrary.LookupValueFromKey("dGDdynamic");
            SetToolTips(fgCullPop);
            // Each active individual gets one appended row, so Rows.Count - 1 is always the row
            // being filled.
            for (int j = 0; j < m_Pop.IndividualListActive.Count; j++)
            {
                fgCullPop.Rows.Add();
                Individual Ind = m_Pop.IndividualListActive[j];
                fgCullPop[fgCullPop.Rows.Count - 1, 0] = Ind.GetIDPadU();
                fgCullPop[fgCullPop.Rows.Count - 1, 1] = Ind._GetSex();
                if (Ind.MKDynamic > -0.999)
                {
                    fgCullPop[fgCullPop.Rows.Count - 1, 2] = Ind.MKDynamic.ToString("0.0000");
                }
                else
                {
                    fgCullPop[fgCullPop.Rows.Count - 1, 2] = "???";
                }
                // The variable loops below differ only in their first column: 4 with Vx and 3
                // without.
                if (m_Pop.usingVx)
                {
                    if (Ind.KVDynamic > -0.999)
                    {
                        fgCullPop[fgCullPop.Rows.Count - 1, 3] = Ind.KVDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgCullPop[fgCullPop.Rows.Count - 1, 3] = "???";
                    }
                    for (int i = 0; i < tableVarsCullPop.Count; i++)
                    {
                        // Flag is shown as a colour through TableDisplayColor, and Stage is shown
                        // as a description text. Names accepted by isKWvar are read as doubles,
                        // and any other name is read through InvokeIndFun.
                        if (tableVarsCullPop[i] == "Flag")
                        {
                            TableDisplayColor(fgCullPop, fgCullPop.Rows.Count - 1, i + 4, Ind.Flag);
                        }
                        else if (tableVarsCullPop[i] == "Stage")
                        { // Demog might be null
                            int stage = InvokeIndFunInt(Ind, tableVarsCullPop[i]);
                            // A negative stage is shown as "---". A non-negative stage indexes the
                            // stage descriptions of m_Project.Demog, so it must be a valid index
                            // there.
                            if (stage >= 0)
                            {
                                fgCullPop[fgCullPop.Rows.Count - 1, i + 4] = m_Project.Demog.StageStructure.StageDescriptions[stage];
                            }
                            else
                            {
                                fgCullPop[fgCullPop.Rows.Count - 1, i + 4] = "---";
                            }
                        }
                        else if (isKWvar(tableVarsCullPop[i]))
                        {
                            fgCullPop[fgCullPop.Rows.Count - 1, i + 4] = InvokeIndFunDbl(Ind, tableVarsCullPop[i], 5);
                        }
                        else
                        {
                            fgCullPop[fgCullPop.Rows.Count - 1, i + 4] = InvokeIndFun(Ind, tableVarsCullPop[i]);
                        }
                    }
                }
                else
                {
                    // Same per-variable rules as the Vx branch, shifted one column left because
                    // there is no KV column.
                    for (int i = 0; i < tableVarsCullPop.Count; i++)
                    {
                        if (tableVarsCullPop[i] == "Flag")
                        {
                            TableDisplayColor(fgCullPop, fgCullPop.Rows.Count - 1, i + 3, Ind.Flag);
                        }
                        else if (tableVarsCullPop[i] == "Stage")
                        { // Demog might be null
                            int stage = InvokeIndFunInt(Ind, tableVarsCullPop[i]);
                            if (stage >= 0)
                            {
                                fgCullPop[fgCullPop.Rows.Count - 1, i + 3] = m_Project.Demog.StageStructure.StageDescriptions[stage];
                            }
                            else
                            {
                                fgCullPop[fgCullPop.Rows.Count - 1, i + 3] = "---";
                            }
                        }
                        else if (isKWvar(tableVarsCullPop[i]))
                        {
                            fgCullPop[fgCullPop.Rows.Count - 1, i + 3] = InvokeIndFunDbl(Ind, tableVarsCullPop[i], 5);
                        }
                        else
                        {
                            fgCullPop[fgCullPop.Rows.Count - 1, i + 3] = InvokeIndFun(Ind, tableVarsCullPop[i]);
                        }
                    }
                }
                // Storing the Individual in the hidden last column lets UpdateCullTable find the
                // animal behind each row later.
                fgCullPop[fgCullPop.Rows.Count - 1, fgCullPop.Cols.Count - 1] = Ind; // shadow col is buddy col
                // Culled individuals still get a row but start hidden.
                fgCullPop.Rows[fgCullPop.Rows.Count - 1].Visible = !Ind.Culled;
            }
            // A saved cull filter is applied to the grid and its label. Without one, only the
            // label is set, with a null filter.
            if (m_Project.GenTableFilterCull != null)
            {
                FilterTable(fgCullPop, m_Project.GenTableFilterCull, lblCullFilter);
            }
            else
            {
                SetFilterLabel(fgCullPop, null, lblCullFilter);
            }
            for (int j = 0; j < fgCullPop.Cols.Count; j++)
            {
                fgCullPop.Cols[j].TextAlign = TextAlignEnum.LeftCenter;
                fgCullPop.Cols[j].TextAlignFixed = TextAlignEnum.LeftCenter;
            }
            // The dGD column is the second-to-last column and gets its own GDCol style.
            fgCullPop.Cols[fgCullPop.Cols.Count - 2].Style = fgCullPop.Styles["GDCol"];
            // The results grid has a header row plus four measure rows. The label of the fourth
            // row depends on whether PedKnownCurrent equals AnalKnownCurrent.
            fgCullResults.Rows.Count = 5;
            fgCullResults[0, 1] = m_Project.StringLibrary.LookupValueFromKey("New Value");
            fgCullResults[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Change");
            fgCullResults[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Diversity");
            fgCullResults[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Value");
            fgCullResults[3, 0] = m_Project.StringLibrary.LookupValueFromKey("FGE");
            if (m_Pop.PedKnownCurrent == m_Pop.AnalKnownCurrent)
            {
                fgCullResults[4, 0] = m_Project.StringLibrary.LookupValueFromKey("Pedigree Known");
            }
            else
            {
                fgCullResults[4, 0] = m_Project.StringLibrary.LookupValueFromKey("Analytic Known");
            }
            SetToolTips(fgCullResults);
            fgCullResults.AutoSizeCols();
            // These helpers run only after both grids are laid out and filled. The grid is
            // auto-sized afterwards so the final widths include their output.
            SetCullSelectedTable();
            TestCull();
            FillCullTableGD();
            fgCullPop.AutoSizeCols();
            fgCullPop.Redraw = true;
        }

        /// <summary>
        /// Refreshes the values in rows built by SetTabCulls; it adds and removes no rows. It reads
        /// each row's Individual from the last column and assumes the column layout still matches
        /// the current usingVx setting.
        /// </summary>
        public void UpdateCullTable()
        {
            // Unlike UpdatePairTables, every data row is refreshed here, hidden or not.
            for (int j = 1; j < fgCullPop.Rows.Count; j++)
            {
                Individual Ind = (Individual)fgCullPop[j, fgCullPop.Cols.Count - 1];
                int nextcol = 3;
                if (Ind.MKDynamic > -0.999)
                {
                    fgCullPop[j, 2] = Ind.MKDynamic.ToString("0.0000");
                }
                else
                {
                    fgCullPop[j, 2] = "???";
                }
                if (m_Pop.usingVx)
                {
                    if (Ind.KVDynamic > -0.999)
                    {
                        fgCullPop[j, 3] = Ind.KVDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgCullPop[j, 3] = "???";
                    }
                    nextcol = 4;
                }
                // Only the dynamic breed, cull and gene-diversity values are rewritten. Columns
                // such as Flag or Stage keep the text that SetTabCulls wrote.
                for (int i = 0; i < tableVarsCullPop.Count; i++)
                {
                    if (tableVarsCullPop[i] == "dGDbreedDynamic")
                    {
                        fgCullPop[j, nextcol + i] = Ind.GetdGDbreedDynamic();
                    }
                    if (tableVarsCullPop[i] == "dGDcullDynamic")
                    {
                        fgCullPop[j, nextcol + i] = Ind.GetdGDcullDynamic();
                    }
                    if (tableVarsCullPop[i] == "CullValueDynamic")
                    {
                        fgCullPop[j, nextcol + i] = Ind.GetCullValueDynamic();
                    }
                    if (tableVarsCullPop[i] == "BreedValueDynamic")
                    {
                        fgCullPop[j, nextcol + i] = Ind.GetBreedValueDynamic();
                    }
                    // The dGV columns exist only in Vx mode, which is the only case where nextcol
                    // is 4.
                    if (nextcol != 3)
                    {
                        if (tableVarsCullPop[i] == "dGVbreedDynamic")
                        {
                            fgCullPop[j, nextcol + i] = Ind.GetdGVbreedDynamic();
                        }
                        if (tableVarsCullPop[i] == "dGVcullDynamic")
                        {
                            fgCullPop[j, nextcol + i] = Ind.GetdGVcullDynamic();
                        }
                    }
                }
                // Rows are only ever hidden here, never shown again, so a culled animal's row
                // stays hidden until the grid is rebuilt.
                if (Ind.Culled)
                {
                    fgCullPop.Rows[j].Visible = false;
                }
            }
            // The GD column is refilled after all row values are current.
            FillCullTableGD();
        }
    }
}
