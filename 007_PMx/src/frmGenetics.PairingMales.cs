/*
 * Fills the pairing grid fgPairMales with candidate individuals and their genetic values, using
 * the population m_Pop, the project settings in m_Project and the variable list
 * tableVarsPairMales. The header layout is built first; whether m_Pop.usingVx is set decides if an
 * extra KV column sits at index 3 and shifts every variable column right by one. Rows follow for
 * each selected, non-culled individual in the master list, then one row per sample in the active
 * gene bank. Each row keeps its Individual object in a hidden last column. A stored or default
 * filter is then applied, and the first visible row becomes the current row.
 */
namespace PMx
{
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.CodeDom;
using System.CodeDom.Compiler;

using PMxCoreData;
using Genetics;

using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using CsvHelper;
using MathNet.Numerics;


using Demography;
using Goals;
using MateRx;

public partial class frmGenetics : Form
    {
        /// <summary>
        /// Rebuilds the whole table on each call, so any earlier rows, sizes and cell contents are
        /// discarded before filling. Painting stays off until the final step.
        /// </summary>
        private void SetTabPairingMales()
        {
            // FILL TABLE OF ELIGIBLE MALE GENETICS CANDIDATES //

            fgPairMales.Redraw = false;
            // Keeps only the fixed header row 0, which drops every data row from an earlier fill.
            fgPairMales.Rows.Count = 1;
            CleanAllCols(fgPairMales);

            // HEADERS
            if (m_Pop.usingVx)
            {
                // Layout with KV: ID 0, MK 1, MK rank 2, KV 3, variables from 4, then F Result,
                // the pairing column and the hidden object column at the end. With two variables
                // that is 9 columns: variables at 4 and 5, F Result at 6, pairing at 7, object at
                // 8.
                fgPairMales.Cols.Count = 7 + tableVarsPairMales.Count;
                fgPairMales.Cols[3].AllowDragging = false;
                fgPairMales[0, 3] = m_Project.StringLibrary.LookupValueFromKey("KVdynamic");
                for (int i = 0; i < tableVarsPairMales.Count; i++)
                {
                    fgPairMales[0, i + 4] = m_Project.StringLibrary.LookupValueFromKey(tableVarsPairMales[i]);
                }
            }
            else
            {
                // Layout without KV: variables start at column 3. With two variables there are 8
                // columns: variables at 3 and 4, F Result at 5, pairing at 6, object at 7. With no
                // variables, column 3 is F Result, and the lock on the last three columns below
                // turns its dragging off again.
                fgPairMales.Cols.Count = 6 + tableVarsPairMales.Count;
                fgPairMales.Cols[3].AllowDragging = true;
                for (int i = 0; i < tableVarsPairMales.Count; i++)
                {
                    fgPairMales[0, i + 3] = m_Project.StringLibrary.LookupValueFromKey(tableVarsPairMales[i]);
                }
            }
            // The last column holds the Individual object for the row and is never shown.
            fgPairMales.Cols[fgPairMales.Cols.Count - 1].Visible = false;
            fgPairMales.Cols[0].AllowDragging = false;
            fgPairMales.Cols[1].AllowDragging = false;
            fgPairMales.Cols[2].AllowDragging = false;
            // The three trailing columns (F Result, pairing, object) are locked in place, as are
            // the first three, so their fixed indices stay valid.
            fgPairMales.Cols[fgPairMales.Cols.Count - 1].AllowDragging = false;
            fgPairMales.Cols[fgPairMales.Cols.Count - 2].AllowDragging = false;
            fgPairMales.Cols[fgPairMales.Cols.Count - 3].AllowDragging = false;
            fgPairMales[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgPairMales[0, 1] = m_Project.StringLibrary.LookupValueFromKey("MKdynamic");
            fgPairMales[0, 2] = m_Project.StringLibrary.LookupValueFromKey("MKdynRank");
            // F Result is always third from the end, whatever the variable count.
            fgPairMales[0, fgPairMales.Cols.Count - 3] = m_Project.StringLibrary.LookupValueFromKey("F Result");
            // The pairing column is titled with the current text of cboPairs. It is shown only
            // when MateRx is in use and has not failed; otherwise it stays in the layout but is
            // hidden.
            if (m_Project.UsingMateRx == true && m_MateRx.MateRxFail == false)
            {
                fgPairMales[0, fgPairMales.Cols.Count - 2] = cboPairs.Text;
                fgPairMales.Cols[fgPairMales.Cols.Count - 2].Visible = true;
            }
            else
            {
                fgPairMales.Cols[fgPairMales.Cols.Count - 2].Visible = false;
            }

            // Tool tips
            SetToolTips(fgPairMales);

            // Walks the master list in order, so rows appear in master-list order before any
            // filter is applied.
            for (int i = 0; i < m_Pop.IndividualListMaster.Count; i++)
            {
                var ind = m_Pop.IndividualListMaster[i];
                if ((ind.Selected == true && ind.Culled == false))
                {
                    // When dead pairs are not allowed, individuals that are dead or not
                    // genetically managed get no row at all. When they are allowed, such
                    // individuals stay in the table.
                    if (m_Project.AllowDeadPairs == false && (!ind.Alive || !ind.GenManaged))
                    {
                        continue;
                    }

                    fgPairMales.Rows.Add();
                    // The Individual is stored before any other cell, so the row is linked to its
                    // object even if it ends up hidden.
                    fgPairMales[fgPairMales.Rows.Count - 1, fgPairMales.Cols.Count - 1] = ind;

                    // Individuals already paired (recommended to breed) are either hidden or shown
                    // greyed with the FCol style, depending on the visibility checkbox.
                    if (ind.Recs.breedRec == BreedRecommend.Breed)
                    {
                        // A checked box hides recommended-to-breed rows; an unchecked box keeps
                        // them visible with the FCol style.
                        if (chkPairVisible.Checked == true)
                        {
                            fgPairMales.Rows[fgPairMales.Rows.Count - 1].Visible = false;
                        }
                        else
                        {
                            fgPairMales.Rows[fgPairMales.Rows.Count - 1].Style = fgPairMales.Styles["FCol"];
                        }
                    }
                    fgPairMales[fgPairMales.Rows.Count - 1, 0] = ind.GetIDPadU();
                    // Rows whose sex is neither male nor female still get a row and full values,
                    // but are hidden.
                    if (ind.Sex != SexCode.Male && ind.Sex != SexCode.Female)
                    {
                        fgPairMales.Rows[fgPairMales.Rows.Count - 1].Visible = false;
                    }
                    // Any value at or below -0.999 is shown as "???". For example, -1 gives "???",
                    // while 0.1234 is shown as "0.1234" with four decimals.
                    if(ind.MKDynamic > -0.999)
                    { 
                        fgPairMales[fgPairMales.Rows.Count - 1, 1] = ind.MKDynamic.ToString("0.0000"); 
                    } 
                    else 
                    { 
                        fgPairMales[fgPairMales.Rows.Count - 1, 1] = "???";
                    }
                    // The rank is written as the raw value, without formatting.
                    fgPairMales[fgPairMales.Rows.Count - 1, 2] = ind.MKRankDynamic;

                    // In the KV layout, column 3 gets KV with the same "???" rule as MK, and each
                    // variable j is written to column j + 4.
                    if (m_Pop.usingVx)
                    {
                        if(ind.KVDynamic > -0.999)
                        { 
                            fgPairMales[fgPairMales.Rows.Count - 1, 3] = ind.KVDynamic.ToString("0.0000"); 
                        } 
                        else 
                        { 
                            fgPairMales[fgPairMales.Rows.Count - 1, 3] = "???";
                        }
                        for (int j = 0; j < tableVarsPairMales.Count; j++)
                        {
                            // Each variable name picks how its cell is filled. Flag is drawn as a
                            // colour, Stage as a text description, the listed value names through
                            // InvokeIndFunDbl with 3, and any other name through InvokeIndFun.
                            if (tableVarsPairMales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairMales, fgPairMales.Rows.Count - 1, j + 4, ind.Flag);
                            }
                            else if (tableVarsPairMales[j] == "Stage")
                            {
                                // A negative stage index shows "---"; otherwise the index selects
                                // an entry of the project's stage descriptions.
                                int s = InvokeIndFunInt(ind, tableVarsPairMales[j]);
                                if (s >= 0)
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = m_Project.Demog.StageStructure.StageDescriptions[s];
                                }
                                else
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = "---";
                                }
                            }
                            else if (tableVarsPairMales[j] == "dGDcull" || tableVarsPairMales[j] == "dGVcull" || tableVarsPairMales[j] == "dGDcullDynamic" || tableVarsPairMales[j] == "dGVcullDynamic" || tableVarsPairMales[j] == "dGDbreed" || tableVarsPairMales[j] == "dGDbreedDynamic" || tableVarsPairMales[j] == "dGVbreed" || tableVarsPairMales[j] == "dGVbreedDynamic" || tableVarsPairMales[j] == "BreedValue" || tableVarsPairMales[j] == "BreedValueDynamic" || tableVarsPairMales[j] == "CullValue" || tableVarsPairMales[j] == "CullValueDynamic")
                            {
                                // The KV layout includes the dGV names in this list. The layout
                                // without KV leaves them out, so there they fall through to
                                // InvokeIndFun.
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = InvokeIndFunDbl(ind, tableVarsPairMales[j], 3);
                            }
                            else
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = InvokeIndFun(ind, tableVarsPairMales[j]);
                            }
                        }
                    }
                    else
                    {
                        // Same dispatch as the KV branch, but variable j goes to column j + 3, and
                        // the numeric list has no dGV names.
                        for (int j = 0; j < tableVarsPairMales.Count; j++)
                        {
                            if (tableVarsPairMales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairMales, fgPairMales.Rows.Count - 1, j + 3, ind.Flag);
                            }
                            else if (tableVarsPairMales[j] == "Stage")
                            {
                                int s = InvokeIndFunInt(ind, tableVarsPairMales[j]);
                                if (s >= 0)
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = m_Project.Demog.StageStructure.StageDescriptions[s];
                                }
                                else
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = "---";
                                }
                            }
                            else if (tableVarsPairMales[j] == "dGDcull" || tableVarsPairMales[j] == "dGDcullDynamic" || tableVarsPairMales[j] == "dGDbreed" || tableVarsPairMales[j] == "dGDbreedDynamic" || tableVarsPairMales[j] == "CullValue" || tableVarsPairMales[j] == "CullValueDynamic" || tableVarsPairMales[j] == "BreedValue" || tableVarsPairMales[j] == "BreedValueDynamic")
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = InvokeIndFunDbl(ind, tableVarsPairMales[j], 3);
                            }
                            else
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = InvokeIndFun(ind, tableVarsPairMales[j]);
                            }
                        }
                    }
                }
            }

            // GRB Samples //
            if (m_Pop.ActiveGRB != null && m_Pop.ActiveGRB.Samples.Count > 0)
            {
                // Gene bank samples are appended after all individuals, labelled "Sample " plus
                // the ID and given the SampleRow style. Unlike individuals, they skip the
                // selected, culled, alive and breed-recommendation checks.
                foreach (GRBSample gs in m_Pop.ActiveGRB.Samples)
                {
                    Individual ind = gs.SampledInd;

                    fgPairMales.Rows.Add();
                    // Setting the F Result column style here repeats on each sample; the same
                    // style is set again after all rows are added.
                    fgPairMales.Cols[fgPairMales.Cols.Count - 3].Style = fgPairMales.Styles["FCol"];
                    fgPairMales.Rows[fgPairMales.Rows.Count - 1].Style = fgPairMales.Styles["SampleRow"];
                    fgPairMales[fgPairMales.Rows.Count - 1, fgPairMales.Cols.Count - 1] = ind;
                    fgPairMales[fgPairMales.Rows.Count - 1, 0] = "Sample " + ind.GetIDPadU();
                    // As for individuals, a sample whose sex is neither male nor female is added
                    // but hidden.
                    if (ind.Sex != SexCode.Male && ind.Sex != SexCode.Female)
                    {
                        fgPairMales.Rows[fgPairMales.Rows.Count - 1].Visible = false;
                    }
                    if (ind.MKDynamic > -0.999)
                    {
                        fgPairMales[fgPairMales.Rows.Count - 1, 1] = ind.MKDynamic.ToString("0.0000");
                    }
                    else
                    {
                        fgPairMales[fgPairMales.Rows.Count - 1, 1] = "???";
                    }
                    fgPairMales[fgPairMales.Rows.Count - 1, 2] = ind.MKRankDynamic;

                    // The sample cells are filled with the same KV and variable rules, and the
                    // same column offsets, as individual rows, so both kinds of row line up under
                    // one header.
                    if (m_Pop.usingVx)
                    {
                        if (ind.KVDynamic > -0.999)
                        {
                            fgPairMales[fgPairMales.Rows.Count - 1, 3] = ind.KVDynamic.ToString("0.0000");
                        }
                        else
                        {
                            fgPairMales[fgPairMales.Rows.Count - 1, 3] = "???";
                        }

                        for (int j = 0; j < tableVarsPairMales.Count; j++)
                        {
                            if (tableVarsPairMales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairMales, fgPairMales.Rows.Count - 1, j + 4, ind.Flag);
                            }
                            else if (tableVarsPairMales[j] == "Stage")
                            {
                                int s = InvokeIndFunInt(ind, tableVarsPairMales[j]);
                                if (s >= 0)
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = m_Project.Demog.StageStructure.StageDescriptions[s];
                                }
                                else
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = "---";
                                }
                            }
                            else if (tableVarsPairMales[j] == "dGDcull" || tableVarsPairMales[j] == "dGVcull" || tableVarsPairMales[j] == "dGDcullDynamic" || tableVarsPairMales[j] == "dGVcullDynamic" || tableVarsPairMales[j] == "dGDbreed" || tableVarsPairMales[j] == "dGDbreedDynamic" || tableVarsPairMales[j] == "dGVbreed" || tableVarsPairMales[j] == "dGVbreedDynamic" || tableVarsPairMales[j] == "BreedValue" || tableVarsPairMales[j] == "BreedValueDynamic" || tableVarsPairMales[j] == "CullValue" || tableVarsPairMales[j] == "CullValueDynamic")
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = InvokeIndFunDbl(ind, tableVarsPairMales[j], 3);
                            }
                            else
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 4] = InvokeIndFun(ind, tableVarsPairMales[j]);
                            }
                        }
                    }
                    else
                    {
                        // Layout without KV for samples, with variables from column 3 and the
                        // shorter numeric list.
                        for (int j = 0; j < tableVarsPairMales.Count; j++)
                        {
                            if (tableVarsPairMales[j] == "Flag")
                            {
                                TableDisplayColor(fgPairMales, fgPairMales.Rows.Count - 1, j + 3, ind.Flag);
                            }
                            else if (tableVarsPairMales[j] == "Stage")
                            {
                                int s = InvokeIndFunInt(ind, tableVarsPairMales[j]);
                                if (s >= 0)
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = m_Project.Demog.StageStructure.StageDescriptions[s];
                                }
                                else
                                {
                                    fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = "---";
                                }
                            }
                            else if (tableVarsPairMales[j] == "dGDcull" || tableVarsPairMales[j] == "dGDcullDynamic" || tableVarsPairMales[j] == "dGDbreed" || tableVarsPairMales[j] == "dGDbreedDynamic" || tableVarsPairMales[j] == "CullValue" || tableVarsPairMales[j] == "CullValueDynamic" || tableVarsPairMales[j] == "BreedValue" || tableVarsPairMales[j] == "BreedValueDynamic")
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = InvokeIndFunDbl(ind, tableVarsPairMales[j], 3);
                            }
                            else
                            {
                                fgPairMales[fgPairMales.Rows.Count - 1, j + 3] = InvokeIndFun(ind, tableVarsPairMales[j]);
                            }
                        }
                    }
                }
            }

            // Both data cells and header cells in every column are aligned left.
            for (int i = 0; i < fgPairMales.Cols.Count; i++)
            {
                fgPairMales.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                fgPairMales.Cols[i].TextAlignFixed = TextAlignEnum.LeftCenter;
            }
            // F Result and the pairing column get the FCol style after all rows exist, whether or
            // not any samples were added.
            fgPairMales.Cols[fgPairMales.Cols.Count - 3].Style = fgPairMales.Styles["FCol"];
            fgPairMales.Cols[fgPairMales.Cols.Count - 2].Style = fgPairMales.Styles["FCol"];

            // When dead pairs are allowed and no filter is stored, the default filter is stored
            // here. This makes the next check take the stored-filter branch.
            if (m_Project.AllowDeadPairs == true && m_Project.GenTableFilterPairMales == null)
            {
                // The stored filter is the same default object, so later changes to the project
                // filter start from it.
                m_Project.GenTableFilterPairMales = defaultFilterPairMales;
            }

            // With no stored filter, the rows are filtered by the default (which also sets the
            // label) and the default is remembered.
            if (m_Project.GenTableFilterPairMales == null)
            {
                // The filter runs after every row is built, so it can hide rows that the loops
                // above left visible, including sample rows.
                FilterTableIndividualData(fgPairMales, defaultFilterPairMales, lblPairMalesFilter);
                m_Project.GenTableFilterPairMales = defaultFilterPairMales;
            }
            else
            {
                FilterTableIndividualData(fgPairMales, m_Project.GenTableFilterPairMales, lblPairMalesFilter);
            }

            //Set active row to first visible row:
            int firstVisible = 1;
            // The search starts at 1 to skip the header row and stops at the first visible row. If
            // rows 1 and 2 are hidden and row 3 is visible, the loop ends with firstVisible = 3.
            for (; firstVisible < fgPairMales.Rows.Count && fgPairMales.Rows[firstVisible].Visible == false; firstVisible++)
            {                
            }
            // If every data row is hidden, firstVisible equals Rows.Count and the current row is
            // left unchanged.
            if (firstVisible < fgPairMales.Rows.Count)
            { 
                fgPairMales.Row = firstVisible;
            }

            // Columns are sized after filtering and formatting, so widths fit the final text,
            // headers included.
            fgPairMales.AutoSizeCols();
            // Painting resumes only here, once the whole table has been rebuilt.
            fgPairMales.Redraw = true;
        }
    }
}
