/*
 * Fills two tabs of the genetics form: a paged grid of individuals with one column per chosen
 * variable, and the pairing tab with its selected-pairs table, ranking results grid and ranking
 * choice list. SetTabIndividuals rebuilds the individual list and header row only while IsLoading
 * is set. It then sorts when IndivSort is on and shows the page starting at IndivGridStart.
 * FindCol maps a header back to a variable key through findIndVar. SetTabPairing returns early
 * when pairings are off; otherwise it builds headers and calls fill helpers that differ by whether
 * MateRx is in use and has not failed.
 */
using System;
using System.Windows.Forms;
using PMxCoreData;
using Genetics;
using Goals;
using MateRxApp;
using System.Linq;
using C1.Win.C1FlexGrid;

namespace PMx
{
	public partial class frmGenetics : Form
	{
        private void SetTabIndividuals()
        {
            // isReloading stays true until the rebuild finishes at the end, and Redraw is off so
            // the grid is not painted half-filled.
            isReloading = true;
            fgIndividuals.Redraw = false;
            int i;

            if (IsLoading)
            {
                //  Find the individuals to be displayed
                if (m_Project.GenTableFilterIndividual != null)
                {
                    // A stored filter decides which individuals are listed and what the filter
                    // label shows.
                    FilterListIndividuals(this.IListIndivGrid, m_Project.GenTableFilterIndividual, this.lblIndividualFilter);
                }
                else
                {
                    // With no filter, the selected individuals are copied in their existing order.
                    IListIndivGrid.Clear();
                    for (int a = 0; a < m_Pop.IndividualListSelected.Count; a++)
                    {
                        IListIndivGrid.Add(m_Pop.IndividualListSelected[a]);
                    }
                    SetFilterLabel(null, this.lblIndividualFilter, IListIndivGrid.Count);
                }

                // Setting the count to zero first drops old columns. The grid then has a UniqueID
                // column, one column per variable and a hidden last column holding the Individual
                // object. For example, 3 variables give 5 columns, with index 4 hidden.
                fgIndividuals.Cols.Count = 0;
                fgIndividuals.Cols.Count = 2 + tableVarsIndividuals.Count;
                // Dragging is disabled on the ID and hidden columns so they stay at index 0 and
                // Cols.Count - 1, where the code below writes them.
                fgIndividuals.Cols.Frozen = 1;
                fgIndividuals.Cols[fgIndividuals.Cols.Count - 1].Visible = false;
                fgIndividuals.Cols[fgIndividuals.Cols.Count - 1].AllowDragging = false;
                fgIndividuals.Cols[0].AllowDragging = false;

                fgIndividuals.Rows.Count = 1;
                fgIndividuals[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");

                for (int a = 0; a < this.tableVarsIndividuals.Count; a++)
                {
                    fgIndividuals[0, a + 1] =
                        m_Project.StringLibrary.LookupValueFromKey(tableVarsIndividuals[a]);
                }

                SetToolTips(fgIndividuals);
                setVarToolTips();
            }

            //  Fill selected individuals grid 
            IsLoading = true;
            if (IndivSort)
            {
                // The stored sort key and order are put into sortVar and sortOrder before the list
                // is sorted with CompareInd.
                this.sortVar = this.IListSortVar;
                this.sortOrder = this.IListSortOrder;
                IListIndivGrid.Sort(CompareInd);
            }

            fgIndividuals.Rows.Count = 1;
            // Shows at most GridLength rows. For example, 250 individuals, IndivGridStart 200 and
            // GridLength 100 leave 50 remaining, so the grid gets 51 rows including the header.
            if (IListIndivGrid.Count - IndivGridStart >= GridLength)
            {
                fgIndividuals.Rows.Count = GridLength + 1;
            }
            else
            {
                fgIndividuals.Rows.Count = 1 + IListIndivGrid.Count - IndivGridStart;
            }

            for (i = 0; i < fgIndividuals.Rows.Count - 1; i++)
            {
                // Grid row i + 1 shows list item i + IndivGridStart.
                Individual row = IListIndivGrid[i + IndivGridStart];
                fgIndividuals[i + 1, 0] = row.GetIDPad();

                for (int c = 0; c < tableVarsIndividuals.Count; c++)
                {
                    if (tableVarsIndividuals[c] == "Flag")
                    {
                        TableDisplayColor(fgIndividuals, i + 1, c + 1, row.Flag);
                    }
                    else if (tableVarsIndividuals[c] == "Stage")
                    {
                        // A negative stage value shows "---"; otherwise it indexes
                        // StageDescriptions.
                        int rval = InvokeIndFunInt(row, tableVarsIndividuals[c]);
                        if (rval >= 0)
                        {
                            fgIndividuals[i + 1, c + 1] = m_Project.Demog.StageStructure.StageDescriptions[rval];
                        }
                        else
                        {
                            fgIndividuals[i + 1, c + 1] = "---";
                        }

                    }
                    else
                    {
                        // Variables for which isKWvar returns true are read through
                        // InvokeIndFunDbl with the argument 5; all others are read through
                        // InvokeIndFun.
                        if (isKWvar(this.tableVarsIndividuals[c]))
                        {
                            fgIndividuals[i + 1, c + 1] = InvokeIndFunDbl(row, tableVarsIndividuals[c], 5);
                        }
                        else
                        {
                            fgIndividuals[i + 1, c + 1] = InvokeIndFun(row, tableVarsIndividuals[c]);
                        }

                    }

                }

                // Keeps the Individual in the hidden column so a grid row can be mapped back to
                // its object.
                fgIndividuals[i + 1, fgIndividuals.Cols.Count - 1] = row;
            }

            // Centres both the cells and the fixed header text in every column.
            for (int c = 0; c < fgIndividuals.Cols.Count; c++)
            {
                fgIndividuals.Cols[c].TextAlign = TextAlignEnum.CenterCenter;
                fgIndividuals.Cols[c].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            //  automatic display
            fgIndividuals.AutoSizeCols();

            fgIndividuals.Redraw = true;

            isReloading = false;
        }

        private int FindCol(C1FlexGrid fg, string colHeader)
        {
            // Searches from the first column.
            return FindCol(fg, colHeader, 0);
        }

        private int FindCol(C1FlexGrid fg, string colHeader, int startLooking)
        {
            for (int i = startLooking; i < fg.Cols.Count; i++)
            {
                if (fg[0, i] != null)
                {
                    // colHeader is compared with the key findIndVar returns for the header text,
                    // not with the text itself. Null headers are skipped, the first match at or
                    // after startLooking is returned, and -1 means no match.
                    if (m_Project.findIndVar(fg[0, i].ToString()) == colHeader)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private void SetTabPairing()
        {
            // With pairings off, only label48 is shown and no pairing grid is touched.
            if (m_Project.UsingPairings == false)
            {
                label48.Visible = true;
                return;
            }
            label48.Visible = false;

            IsLoading = true;

            fgPairSelected.Rows.Count = 1;
            // Ten labelled columns plus a hidden eleventh at index 10.
            fgPairSelected.Cols.Count = 11;
            fgPairSelected.Cols[10].Visible = false;

            fgPairSelected[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Sire");
            fgPairSelected[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Dam");
            fgPairSelected[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Success");
            fgPairSelected[0, 3] = m_Project.StringLibrary.LookupValueFromKey("ExpOffspring");
            fgPairSelected[0, 4] = m_Project.StringLibrary.LookupValueFromKey("F");
            fgPairSelected[0, 5] = m_Project.StringLibrary.LookupValueFromKey("dFGEincr");
            fgPairSelected[0, 6] = m_Project.StringLibrary.LookupValueFromKey("dFGE");
            fgPairSelected[0, 7] = m_Project.StringLibrary.LookupValueFromKey("MSI");
            fgPairSelected[0, 8] = m_Project.StringLibrary.LookupValueFromKey("Location");
            fgPairSelected[0, 9] = m_Project.StringLibrary.LookupValueFromKey("Notes");

            SetToolTips(fgPairSelected);

            //PAIR RANKING RESULTS GRID

            fgPairResults.Rows.Count = 6;
            // The title of the results grid depends on MateRx being in use and not failed.
            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
            {
                fgPairResults[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Offspring F and Pair MSI");
            }
            else
            {
                fgPairResults[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Offspring F");
            }
            fgPairResults[1, 1] = m_Project.StringLibrary.LookupValueFromKey("New Value");
            fgPairResults[1, 2] = m_Project.StringLibrary.LookupValueFromKey("Change");
            fgPairResults[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Diversity");
            fgPairResults[3, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Value");
            fgPairResults[4, 0] = m_Project.StringLibrary.LookupValueFromKey("FGE");
            // Row 5 reads Pedigree Known when the two known-current values are equal, otherwise
            // Analytic Known.
            if (m_Pop.PedKnownCurrent == m_Pop.AnalKnownCurrent)

            {
                fgPairResults[5, 0] = m_Project.StringLibrary.LookupValueFromKey("Pedigree Known");
            }
            else
            {
                fgPairResults[5, 0] = m_Project.StringLibrary.LookupValueFromKey("Analytic Known");
            }
            fgPairResults.AutoSizeCols();

            cboPairs.Items.Clear();
            // With MateRx active, the ranking choices are listed and MSI is preselected. Otherwise
            // the male and female tables are filled directly.
            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
            {
                cboPairs.Items.Add(m_Project.StringLibrary.LookupValueFromKey("MSI"));
                cboPairs.Items.Add(m_Project.StringLibrary.LookupValueFromKey("eMSI"));
                cboPairs.Items.Add(m_Project.StringLibrary.LookupValueFromKey("DeltaGD"));
                cboPairs.Items.Add(m_Project.StringLibrary.LookupValueFromKey("MKDiff"));
                cboPairs.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Ranks"));
                cboPairs.SelectedIndex = cboPairs.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("MSI"));
            }
            else
            {
                SetTabPairingMales();
                SetTabPairingFemales();
            }
            // The selected-pairs table, TestPair and the F tables run in every case. The MSI
            // tables are filled only when MateRx is active and has not failed.
            SetPairSelectedTable();
            TestPair();
            FillPairTablesF();
            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
            {
                FillPairTablesMSI();
            }
        }

    }
}
