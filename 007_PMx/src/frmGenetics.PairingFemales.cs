/*
 * Fills the female pairing grid with selected individuals and gene-bank samples, then filters it
 * and moves the cursor to the first visible row. SetTabPairingFemales first clears the grid and
 * lays out its columns, which depend on m_Pop.usingVx and on the count of tableVarsPairFemales. It
 * then adds one row per eligible individual, followed by one row per sample in the active gene
 * bank. Each row keeps its Individual in the hidden last column. ResortTable reapplies a grid's
 * current sort after its contents change.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Demography;
using Genetics;
using MateRxApp;
using PMxCoreData;

namespace PMx
{
    public partial class frmGenetics : Form
    {
        #region Tab: Pairing (females)

        /// <summary>
        /// Rebuilds the grid from scratch on every call. Redraw stays off until the end so the many
        /// cell writes do not repaint one by one.
        /// </summary>
        private void SetTabPairingFemales()
        {
            fgPairFemales.Redraw = false;
            // Setting the count to 1 keeps only the fixed header row (row 0) and drops every data
            // row from the previous build.
            fgPairFemales.Rows.Count = 1;

            CleanAllCols(fgPairFemales);
            if (m_Pop.usingVx)
            {
                // Vx layout: ID, MK, MK rank, KV, then the variables, then F result, pairing and
                // the hidden Individual column. With 2 variables the grid has 9 columns: variables
                // in 4 and 5, F result in 6, pairing in 7, the object in 8.
                fgPairFemales.Cols.Count = 7 + tableVarsPairFemales.Count;
                // The KV column sits between the fixed columns and the variables, so it is locked
                // in place like them.
                fgPairFemales.Cols[3].AllowDragging = false;

                fgPairFemales[0, 3] = m_Project.StringLibrary.LookupValueFromKey("KVdynamic");
                for (int j = 0; j < tableVarsPairFemales.Count; j++)
                {
                    fgPairFemales[0, j + 4] = m_Project.StringLibrary.LookupValueFromKey(tableVarsPairFemales[j]);
                }
            }
            else
            {
                // Without Vx there is no KV column, so the variables start at column 3. With 2
                // variables the grid has 8 columns, and F result, pairing and object fall at 5, 6
                // and 7.
                fgPairFemales.Cols.Count = 6 + tableVarsPairFemales.Count;
                // Here column 3 is the first variable column, so it may be dragged like the other
                // variable columns.
                fgPairFemales.Cols[3].AllowDragging = true;

                for (int j = 0; j < tableVarsPairFemales.Count; j++)
                {
                    fgPairFemales[0, j + 3] = m_Project.StringLibrary.LookupValueFromKey(tableVarsPairFemales[j]);
                }
            }
            // The last column holds the Individual object written for each row, not display text,
            // so it is hidden.
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 1].Visible = false;

            // Only the variable columns can be reordered. The first three and the last three
            // columns keep fixed positions, because the code writes to them by index and by offset
            // from Cols.Count.
            fgPairFemales.Cols[0].AllowDragging = false;
            fgPairFemales.Cols[1].AllowDragging = false;
            fgPairFemales.Cols[2].AllowDragging = false;
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 1].AllowDragging = false;
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].AllowDragging = false;
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 3].AllowDragging = false;

            fgPairFemales[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgPairFemales[0, 1] = m_Project.StringLibrary.LookupValueFromKey("MKdynamic");
            fgPairFemales[0, 2] = m_Project.StringLibrary.LookupValueFromKey("MKdynRank");
            // Headers for the trailing columns are placed by offset from Cols.Count, so they stay
            // correct for either layout.
            fgPairFemales[0, fgPairFemales.Cols.Count - 3] = m_Project.StringLibrary.LookupValueFromKey("F Result");
            // MateRx pairing column is only shown when MateRx is in use
            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
            {
                // The pairing column takes its header from the text currently shown in cboPairs.
                fgPairFemales[0, fgPairFemales.Cols.Count - 2] = cboPairs.Text;
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].Visible = true;
            }
            else
            {
                fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].Visible = false;
            }
            // Tooltips are set only after every header has been written.
            SetToolTips(fgPairFemales);


            // Walks the master list in order, so rows follow its order until the grid is sorted or
            // filtered.
            for (int i = 0; i < m_Pop.IndividualListMaster.Count; i++)
            {
                Individual ind = m_Pop.IndividualListMaster[i];
                // An individual gets a row only if it is selected and not culled. It must also be
                // alive and genetically managed, unless the project allows dead pairs.
                if (ind.Selected && !ind.Culled)
                {
                    if (m_Project.AllowDeadPairs || (ind.Alive && ind.GenManaged))
                    {
                        fgPairFemales.Rows.Add();
                        // The Individual is stored in the hidden column so later code can map a
                        // row back to its animal.
                        fgPairFemales[fgPairFemales.Rows.Count - 1, fgPairFemales.Cols.Count - 1] = ind;
                        // Only individuals recommended to breed are affected by the checkbox. All
                        // other rows keep the default style and stay visible.
                        if (ind.Recs.breedRec == BreedRecommend.Breed)
                        {
                            if (chkPairVisible.Checked)
                            {
                                // Paired animals (recommended to breed) are either hidden or kept
                                // visible with the FCol style, depending on chkPairVisible.
                                fgPairFemales.Rows[fgPairFemales.Rows.Count - 1].Visible = false;
                            }
                            else
                            {
                                fgPairFemales.Rows[fgPairFemales.Rows.Count - 1].Style = fgPairMales.Styles["FCol"];
                            }
                        }
                        // Column 0 always holds the padded ID, whatever the layout.
                        fgPairFemales[fgPairFemales.Rows.Count - 1, 0] = ind.GetIDPadU();
                        // Males and any other sex code still get a row but are hidden. Only Female
                        // and Unknown rows can show.
                        if (ind.Sex != SexCode.Female && ind.Sex != SexCode.Unknown)
                        {
                            fgPairFemales.Rows[fgPairFemales.Rows.Count - 1].Visible = false;
                        }
                        // MK values at or below -0.999 are shown as "???" instead of a number.
                        // Valid values are shown with four decimals.
                        if (ind.MKDynamic > -0.999)
                        {
                            fgPairFemales[fgPairFemales.Rows.Count - 1, 1] = ind.MKDynamic.ToString("0.0000");
                        }
                        else
                        {
                            fgPairFemales[fgPairFemales.Rows.Count - 1, 1] = "???";
                        }
                        // The rank is written as is, without the "???" check used for the MK
                        // value.
                        fgPairFemales[fgPairFemales.Rows.Count - 1, 2] = ind.MKRankDynamic;
                        if (m_Pop.usingVx)
                        {
                            // KV uses the same -0.999 rule and four-decimal format as MK.
                            if (ind.KVDynamic > -0.999)
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, 3] = ind.KVDynamic.ToString("0.0000");
                            }
                            else
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, 3] = "???";
                            }
                            // Each table variable j is written to column j + 4 in the Vx layout.
                            // Flag, Stage and the listed numeric names get special handling, and
                            // every other name goes through InvokeIndFun.
                            for (int j = 0; j < tableVarsPairFemales.Count; j++)
                            {
                                if (tableVarsPairFemales[j] == "Flag")
                                {
                                    // Flag is shown by TableDisplayColor using the individual's
                                    // Flag, not by writing text to the cell.
                                    TableDisplayColor(fgPairFemales, fgPairFemales.Rows.Count - 1, j + 4, ind.Flag);
                                }
                                else if (tableVarsPairFemales[j] == "Stage")
                                {
                                    // Stage comes back as an index into the stage descriptions. A
                                    // negative index shows "---", so no description lookup is
                                    // tried.
                                    int index = InvokeIndFunInt(ind, tableVarsPairFemales[j]);
                                    if (index >= 0)
                                    {
                                        fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = m_Project.Demog.StageStructure.StageDescriptions[index];
                                    }
                                    else
                                    {
                                        fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = "---";
                                    }
                                }
                                else if (tableVarsPairFemales[j] == "dGDcull" || tableVarsPairFemales[j] == "dGVcull" || tableVarsPairFemales[j] == "dGDcullDynamic" || tableVarsPairFemales[j] == "dGVcullDynamic"
                                    || tableVarsPairFemales[j] == "dGDbreed" || tableVarsPairFemales[j] == "dGDbreedDynamic" || tableVarsPairFemales[j] == "dGVbreed" || tableVarsPairFemales[j] == "dGVbreedDynamic"
                                     || tableVarsPairFemales[j] == "CullValue" || tableVarsPairFemales[j] == "CullValueDynamic" || tableVarsPairFemales[j] == "BreedValue" || tableVarsPairFemales[j] == "BreedValueDynamic")
                                {
                                    // These numeric variables are read through InvokeIndFunDbl
                                    // with an extra argument of 3. Names not in this list are read
                                    // through InvokeIndFun.
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = InvokeIndFunDbl(ind, tableVarsPairFemales[j], 3);
                                }
                                else
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = InvokeIndFun(ind, tableVarsPairFemales[j]);
                                }
                            }
                        }
                        else
                        {
                            // Same per-variable rules as the Vx branch, but shifted one column
                            // left to j + 3 because there is no KV column.
                            for (int j = 0; j < tableVarsPairFemales.Count; j++)
                            {
                                if (tableVarsPairFemales[j] == "Flag")
                                {
                                    TableDisplayColor(fgPairFemales, fgPairFemales.Rows.Count - 1, j + 3, ind.Flag);
                                }
                                else if (tableVarsPairFemales[j] == "Stage")
                                {
                                    int index = InvokeIndFunInt(ind, tableVarsPairFemales[j]);
                                    if (index >= 0)
                                    {
                                        fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = m_Project.Demog.StageStructure.StageDescriptions[index];
                                    }
                                    else
                                    {
                                        fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = "---";
                                    }
                                }
                                else if (tableVarsPairFemales[j] == "dGDcull" || tableVarsPairFemales[j] == "dGDcullDynamic" || tableVarsPairFemales[j] == "dGDbreed" || tableVarsPairFemales[j] == "dGDbreedDynamic"
                                     || tableVarsPairFemales[j] == "CullValue" || tableVarsPairFemales[j] == "CullValueDynamic" || tableVarsPairFemales[j] == "BreedValue" || tableVarsPairFemales[j] == "BreedValueDynamic")
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = InvokeIndFunDbl(ind, tableVarsPairFemales[j], 3);
                                }
                                else
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = InvokeIndFun(ind, tableVarsPairFemales[j]);
                                }
                            }
                        }
                    }
                }
            }
            // now add samples
            if (m_Pop.ActiveGRB != null && m_Pop.ActiveGRB.Samples.Count > 0)
            {
                // Every sample in the active gene bank gets a row. Unlike individuals, samples do
                // not pass the Selected, Culled, Alive or GenManaged checks.
                foreach (GRBSample smp in m_Pop.ActiveGRB.Samples)
                {
                    Individual ind = smp.SampledInd;
                    fgPairFemales.Rows.Add();
                    fgPairFemales.Cols[fgPairFemales.Cols.Count - 3].Style = fgPairMales.Styles["FCol"];
                    // The SampleRow style marks these rows apart from live individuals.
                    fgPairFemales.Rows[fgPairFemales.Rows.Count - 1].Style = fgPairFemales.Styles["SampleRow"];
                    fgPairFemales[fgPairFemales.Rows.Count - 1, fgPairFemales.Cols.Count - 1] = ind;
                    // The "Sample " prefix on the ID keeps a sample row apart from a row for the
                    // same animal.
                    fgPairFemales[fgPairFemales.Rows.Count - 1, 0] = "Sample " + ind.GetIDPadU();
                    // The sex rule, MK and KV formatting and variable columns match those of
                    // individual rows, so the grid layout is the same for both row types.
                    if (ind.Sex != SexCode.Female && ind.Sex != SexCode.Unknown)
                    {
                        fgPairFemales.Rows[fgPairFemales.Rows.Count - 1].Visible = false;
                    }
                    if (ind.MKDynamic > -0.999)
                    {
                        fgPairFemales[fgPairFemales.Rows.Count - 1, 1] = ind.MKDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgPairFemales[fgPairFemales.Rows.Count - 1, 1] = "???";
                    }
                    fgPairFemales[fgPairFemales.Rows.Count - 1, 2] = ind.MKRankDynamic;
                    if (m_Pop.usingVx)
                    {
                        if (ind.KVDynamic > -0.999)
                        {
                            fgPairFemales[fgPairFemales.Rows.Count - 1, 3] = ind.KVDynamic.ToString("0.0000");
                        }
                        else
                        {
                            fgPairFemales[fgPairFemales.Rows.Count - 1, 3] = "???";
                        }
                        for (int j = 0; j < tableVarsPairFemales.Count; j++)
                        {
                            // Individual values ...
                            if (tableVarsPairFemales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairFemales, fgPairFemales.Rows.Count - 1, j + 4, ind.Flag);
                            }
                            else if (tableVarsPairFemales[j] == "Stage")
                            {
                                int index = InvokeIndFunInt(ind, tableVarsPairFemales[j]);
                                if (index >= 0)
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = m_Project.Demog.StageStructure.StageDescriptions[index];
                                }
                                else
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = "---";
                                }
                            }
                            else if (tableVarsPairFemales[j] == "dGDcull" || tableVarsPairFemales[j] == "dGVcull" || tableVarsPairFemales[j] == "dGDcullDynamic" || tableVarsPairFemales[j] == "dGVcullDynamic"
                                || tableVarsPairFemales[j] == "dGDbreed" || tableVarsPairFemales[j] == "dGDbreedDynamic" || tableVarsPairFemales[j] == "dGVbreed" || tableVarsPairFemales[j] == "dGVbreedDynamic"
                                 || tableVarsPairFemales[j] == "BreedValue" || tableVarsPairFemales[j] == "BreedValueDynamic" || tableVarsPairFemales[j] == "CullValue" || tableVarsPairFemales[j] == "CullValueDynamic")
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = InvokeIndFunDbl(ind, tableVarsPairFemales[j], 3);
                            }
                            else
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, j + 4] = InvokeIndFun(ind, tableVarsPairFemales[j]);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < tableVarsPairFemales.Count; j++)
                        {
                            // Individual values ...
                            if (tableVarsPairFemales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairFemales, fgPairFemales.Rows.Count - 1, j + 3, ind.Flag);
                            }
                            else if (tableVarsPairFemales[j] == "Stage")
                            {
                                int index = InvokeIndFunInt(ind, tableVarsPairFemales[j]);
                                if (index >= 0)
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = m_Project.Demog.StageStructure.StageDescriptions[index];
                                }
                                else
                                {
                                    fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = "---";
                                }
                            }
                            else if (tableVarsPairFemales[j] == "dGDcull" || tableVarsPairFemales[j] == "dGDcullDynamic" || tableVarsPairFemales[j] == "dGDbreed" || tableVarsPairFemales[j] == "dGDbreedDynamic"
                                 || tableVarsPairFemales[j] == "CullValue" || tableVarsPairFemales[j] == "CullValueDynamic" || tableVarsPairFemales[j] == "BreedValue" || tableVarsPairFemales[j] == "BreedValueDynamic")
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = InvokeIndFunDbl(ind, tableVarsPairFemales[j], 3);
                            }
                            else
                            {
                                fgPairFemales[fgPairFemales.Rows.Count - 1, j + 3] = InvokeIndFun(ind, tableVarsPairFemales[j]);
                            }
                        }
                    }
                }
            }


            // Every column, including the header cells, is aligned left and centred.
            for (int i = 0; i < fgPairFemales.Cols.Count; i++)
            {
                fgPairFemales.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                fgPairFemales.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
            }
            // Both the F result and pairing columns use the FCol style from this grid.
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 3].Style = fgPairFemales.Styles["FCol"];
            fgPairFemales.Cols[fgPairFemales.Cols.Count - 2].Style = fgPairFemales.Styles["FCol"];

            // Now filter the table...
            if (m_Project.AllowDeadPairs && m_Project.GenTableFilterPairFemales == null)
            {
                m_Project.GenTableFilterPairFemales = defaultFilterPairFemales;
            }
            // In any other case where no filter is stored, only the label shows the default filter
            // and the default is stored for later. The rows are not filtered on this pass.
            if (m_Project.GenTableFilterPairFemales == null)
            {
                SetFilterLabel(fgPairFemales, defaultFilterPairFemales, lblPairFemalesFilter);
                m_Project.GenTableFilterPairFemales = defaultFilterPairFemales;
            }
            else
            {
                FilterTableIndividualData(fgPairFemales, m_Project.GenTableFilterPairFemales, lblPairFemalesFilter);
            }
            // Select the first visible row
            int i2 = 1;
            // Starts at 1 to skip the header row and stops at the first row not hidden by sex, the
            // checkbox or the filter.
            while (i2 < fgPairFemales.Rows.Count && !fgPairFemales.Rows[i2].Visible)
            {
                i2++;
            }
            // If every data row is hidden, or there are none, the current row is left as it is.
            if (i2 < fgPairFemales.Rows.Count)
            {
                fgPairFemales.Row = i2;
            }
            // Column widths are fitted after all text is written, just before repainting is turned
            // back on.
            fgPairFemales.AutoSizeCols();
            fgPairFemales.Redraw = true;
        }

        /// <summary>
        /// Reapplies the sort on the column the grid last sorted by, using that column's own sort
        /// setting. If the grid has no sort column, it does nothing.
        /// </summary>
        public void ResortTable(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            if (fg.SortColumn != null)
            {
                fg.Sort(C1.Win.C1FlexGrid.SortFlags.UseColSort, fg.SortColumn.Index);
            }
        }

        #endregion
    }
}
