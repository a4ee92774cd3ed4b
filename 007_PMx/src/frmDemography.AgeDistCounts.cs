/*
 * Fills the fgAgeDist grid on the demography tab with either a per-class table of actual and
 * stable counts or a summary of known- and unknown-age totals. Both builders follow the same
 * steps: they clear and resize the grid, write translated headers through the project's
 * StringLibrary, fill cells from m_Demog and the AS_Show* lists, then apply a bold header style
 * and alignment. The layout depends on two flags: a monoecious demography uses one count column,
 * while separate sexes use Males, Females and Others columns. It also depends on whether classes
 * are stages or age classes. The radio-button handlers redraw through SetTabAgeDist, and the
 * filter combo reapplies the filter and resets the animation.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Demography;
using PMxCoreData;
using C1.Win.C1Chart;
using CsvHelper;

namespace PMx
{
	public partial class frmDemography : System.Windows.Forms.Form
	{
        #region Demography Tab
        /// <summary>
        /// Builds the per-class table. For separate sexes it uses a two-row header: row 0 names the
        /// sex and row 1 says Actual or Stable for each column. For a monoecious demography there
        /// is one header row.
        /// </summary>
        private void AgeDistShowCounts()
        {
            int rowstart, stagecnt;
            CellStyle cs;

            // Clearing before resizing means no value from the previous view survives. Stable
            // cells that are skipped later (no life table for that sex) therefore show empty.
            fgAgeDist.Clear();
            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist.Cols.Count = 3;  // 1 Stage, 1 Actual, 1 Stable
            }
            else
            { 
                fgAgeDist.Cols.Count = 6;  // 1 Stage, 2 Actual, 2 Stable, 1 others
            }

            // Rows are the class count plus the header rows. For example, 4 stage descriptions
            // with separate sexes gives 6 rows, 2 of them fixed.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                if (m_Demog.IsMonoeciousDemography)
                {
                    fgAgeDist.Rows.Count = m_Demog.StageStructure.StageDescriptions.Count + 1; // correct dimensions
                }
                else
                { 
                    fgAgeDist.Rows.Count = m_Demog.StageStructure.StageDescriptions.Count + 2; // correct dimensions
                }
            }
            else
            {
                // The age-class case always reserves two rows above the classes, whatever the
                // sexing.
                fgAgeDist.Rows.Count = ((AgeClassType)m_Demog.AgeStructure).NumberAgeClasses + 2; // correct dimensions
            }

            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist.Rows.Fixed = 1;
            }
            else
            { 
                fgAgeDist.Rows.Fixed = 2;
            }
            fgAgeDist.Cols.Fixed = 1;

            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                if (m_Demog.IsMonoeciousDemography)
                {
                    fgAgeDist[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Stage");
                }
                else
                { 
                    fgAgeDist[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Stage");
                }
            }
            else
            {
                // The label is the translated "Age Class" text followed by the translated unit of
                // UDACUnit in parentheses.
                fgAgeDist[1, 0] = "" + m_Project.StringLibrary.LookupValueFromKey("Age Class") +
                    " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            }

            if (m_Demog.IsMonoeciousDemography)
            {
                this.fgAgeDist[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Actual");
                this.fgAgeDist[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Stable");
            }
            else
            { 
                // Writing the same text into two adjacent header cells lets the merging enabled
                // below join them into one header spanning both Actual and Stable.
                this.fgAgeDist[0, 1] = this.fgAgeDist[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Males");
                this.fgAgeDist[0, 3] = this.fgAgeDist[0, 4] = m_Project.StringLibrary.LookupValueFromKey("Females");
                this.fgAgeDist[0, 5] = m_Project.StringLibrary.LookupValueFromKey("Others");
            this.fgAgeDist[1, 1] = this.fgAgeDist[1, 3] = m_Project.StringLibrary.LookupValueFromKey("Actual");
            this.fgAgeDist[1, 2] = this.fgAgeDist[1, 4] = m_Project.StringLibrary.LookupValueFromKey("Stable");
            this.fgAgeDist[1, 5] = m_Project.StringLibrary.LookupValueFromKey("Actual");

            }

            // rowstart is the first data row, so it equals the number of fixed header rows.
            rowstart = 2;
            if (m_Demog.IsMonoeciousDemography)
            {
                rowstart = 1;
            }
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                stagecnt = m_Demog.StageStructure.StageDescriptions.Count;
            }
            else
            {
                // For age classes the class count is taken from the length of MalesAlive, and that
                // index range is also used for the female and unknown lists.
                stagecnt = m_Demog.AgeStructure.MalesAlive.Count;
            }

            // The loop runs from the last index down, so the highest class sits in the first data
            // row. With 3 classes, index 2 goes to row rowstart and index 0 to the bottom row.
            for (int res = stagecnt - 1; res >= 0; res--)
            {
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    fgAgeDist[rowstart, 0] = m_Demog.StageStructure.StageDescriptions[res];
                }
                else
                {
                    fgAgeDist[rowstart, 0] = ((AgeClassType)m_Demog.AgeStructure).DisplayAgeClassAs[res];
                }
                if (m_Demog.IsMonoeciousDemography)
                {
                    // The "0.0" format shows one decimal, so a count of 12 displays as "12.0".
                    this.fgAgeDist[rowstart, 1] = this.AS_ShowUnks[res].Count.ToString("0.0");
                    this.fgAgeDist[rowstart, 2] =
                       m_Demog.StageStructure.StableStructure.OthersTotal[res].ToString("0.0");
                }
                else
                {
                    // With separate sexes, each sex gets an actual column and a stable column.
                    // Unsexed animals get column 5, which has an actual count only.
                    this.fgAgeDist[rowstart, 1] = this.AS_ShowMales[res].Count.ToString("0.0");
                    if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                    {
                        this.fgAgeDist[rowstart, 2] = m_Demog.StageStructure.StableStructure.MalesTotal[res].ToString("0.0");
                    }
                    else if (m_Demog.IsMaleLifeTable)
                    {
                        // The stable males exist only with a male life table; one sex leaves the cell empty.
                        this.fgAgeDist[rowstart, 2] = m_Demog.AgeStructure.MalesStable[res].ToString("0.0");
                    }
                    this.fgAgeDist[rowstart, 3] = this.AS_ShowFemales[res].Count.ToString("0.0");
                    if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                    {
                        this.fgAgeDist[rowstart, 4] = m_Demog.StageStructure.StableStructure.FemalesTotal[res].ToString("0.0");
                    }
                    else if (m_Demog.IsFemaleLifeTable)
                    {
                        // As for males: without a female life table the stable cell stays empty.
                        this.fgAgeDist[rowstart, 4] =
                            m_Demog.AgeStructure.FemalesStable[res].ToString("0.0");
                    }
                    // Column 5 holds the unsexed animals' actual counts, taken from AS_ShowUnks at
                    // the same index.
                    this.fgAgeDist[rowstart, 5] = this.AS_ShowUnks[res].Count.ToString("0.0");
                }
                rowstart++;
            }

            // The fixed width of 86 is only a starting value, because AutoSizeCols at the end
            // resizes each column to its content.
            for (int i = 0; i < this.fgAgeDist.Cols.Count; i++)
            {
                this.fgAgeDist.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                this.fgAgeDist.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                this.fgAgeDist.Cols[i].Width = 86;
            }

            // The bold style is created in fgOverview's style collection and then assigned to
            // fgAgeDist's top header row.
            cs = fgOverview.Styles.Add("bold");
            cs.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.fgOverview.Styles.Add(@"bold");
            this.fgAgeDist.Rows[0].Style = cs;

            // The cell that carries the Stage or Age Class label is also made bold. It is in row 0
            // for monoecious data and row 1 otherwise.
            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist.SetCellStyle(0, 0, cs);
            }
            else
            { 
                fgAgeDist.SetCellStyle(1, 0, cs);
            }
            // Both the grid and row 0 must allow merging for the repeated sex names to collapse
            // into spanning headers.
            this.fgAgeDist.AllowMerging = AllowMergingEnum.All;
            this.fgAgeDist.Rows[0].AllowMerging = true;

            fgAgeDist.AutoSizeCols();

        }

        /// <summary>
        /// Builds the summary table. There is one row per sex category and a total row. Known is
        /// the sum of the counts in the displayed list, unknown is the number of entries in the
        /// matching unknown-age list, and Total adds the two.
        /// </summary>
        private void AgeDistShowSummaryStats()
        {

            CellStyle cs;
            double dbTot, dbUnk, dbTotAll;

            fgAgeDist.Clear();
            fgAgeDist.Cols.Count = 4;  // Label, Known, Unknown, Total
            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist.Rows.Count = 2; // 1 fixed row, 1 totals
            }
            else
            { 
                fgAgeDist.Rows.Count = 5; // 1 fixed row, 3 sex categories, 1 totals
            }
            fgAgeDist.Rows.Fixed = 1;
            fgAgeDist.Cols.Fixed = 1;
            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Total");
            }
            else
            { 
                fgAgeDist[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Males");
                fgAgeDist[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Females");
                fgAgeDist[3, 0] = m_Project.StringLibrary.LookupValueFromKey("Others");
                fgAgeDist[4, 0] = m_Project.StringLibrary.LookupValueFromKey("Total");
            }

            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                fgAgeDist[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Known Stage");
                fgAgeDist[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Unknown Stage");
            }
            else
            {
                fgAgeDist[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Known Age");
                fgAgeDist[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Unknown Age");
            }
            fgAgeDist[0, 3] = m_Project.StringLibrary.LookupValueFromKey("Total");

            if (m_Demog.IsMonoeciousDemography)
            {
                // Example: known counts summing to 40 plus 3 unknown-age entries give a row of 40,
                // 3 and 43. The "0" format rounds to whole numbers.
                dbTot = Demography.Tools.SumOf(AS_ShowUnks);
                dbUnk = As_UnkUnkAge.Count;
                dbTotAll = dbTot + dbUnk;
                fgAgeDist[1, 1] = dbTot.ToString("0");
                fgAgeDist[1, 2] = dbUnk.ToString("0");
                fgAgeDist[1, 3] = dbTotAll.ToString("0");
            }
            else
            {
                dbTot = Demography.Tools.SumOf(AS_ShowMales);
                dbUnk = AS_MalesUNKAge.Count;
                dbTotAll = dbTot + dbUnk;
                fgAgeDist[1, 1] = dbTot.ToString("0");
                fgAgeDist[1, 2] = dbUnk.ToString("0");
                fgAgeDist[1, 3] = dbTotAll.ToString("0");

                dbTot = Demography.Tools.SumOf(AS_ShowFemales);
                dbUnk = AS_FemalesUNKAge.Count;
                dbTotAll = dbTot + dbUnk;
                fgAgeDist[2, 1] = dbTot.ToString("0");
                fgAgeDist[2, 2] = dbUnk.ToString("0");
                fgAgeDist[2, 3] = dbTotAll.ToString("0");

                dbTot = Demography.Tools.SumOf(AS_ShowUnks);
                dbUnk = As_UnkUnkAge.Count;
                dbTotAll = dbTot + dbUnk;
                fgAgeDist[3, 1] = dbTot.ToString("0");
                fgAgeDist[3, 2] = dbUnk.ToString("0");
                fgAgeDist[3, 3] = dbTotAll.ToString("0");

                // The total row adds the three known sums and the three unknown counts. For
                // example, 40+35+5 = 80 known and 3+2+1 = 6 unknown give 86 in all.
                dbTot = Demography.Tools.SumOf(AS_ShowMales) + Demography.Tools.SumOf(AS_ShowFemales) + Demography.Tools.SumOf(AS_ShowUnks);
                dbUnk = AS_MalesUNKAge.Count + AS_FemalesUNKAge.Count + As_UnkUnkAge.Count;
                dbTotAll = dbTot + dbUnk;
                fgAgeDist[4, 1] = dbTot.ToString("0");
                fgAgeDist[4, 2] = dbUnk.ToString("0");
                fgAgeDist[4, 3] = dbTotAll.ToString("0");
            }
            // As in the counts view, the bold style comes from fgOverview's styles and is applied
            // to the header row.
            cs = fgOverview.Styles.Add("bold");
            cs.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.fgOverview.Styles.Add(@"bold");
            this.fgAgeDist.Rows[0].Style = cs;

            // Only data columns 1 to 3 are centred. The label column keeps its fixed cells
            // left-aligned.
            for (int i = 1; i <= 3; i++)
            {
                this.fgAgeDist.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
            }
            fgAgeDist.Cols[0].TextAlignFixed = TextAlignEnum.LeftCenter;
            fgAgeDist.AutoSizeCols();
        }



        /// <summary>
        /// Every radio button redraws through SetTabAgeDist. Each handler returns early while the
        /// project's edittingPMxStrings flag is set, so no redraw happens then.
        /// </summary>
        private void rbAgeDistShowCounts_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings) return;

            SetTabAgeDist();
        }

        private void rbAgeStructureShowSummary_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings) return;

            SetTabAgeDist();
        }

        private void rbAgeDistShowIDs_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings) return;

            SetTabAgeDist();
        }

        /// <summary>
        /// Reapplies the filter, then calls the reset-animation handler directly with null sender
        /// and arguments. That handler therefore must not depend on either argument.
        /// </summary>
        private void cboAgeStruFilter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            filterAgeStru();
            btnResetAnimate_Click(null, null);
        }
        #endregion
	}
}
