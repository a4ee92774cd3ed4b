/*
 * Fills the Overview tab's summary grid and charts from the demography object's precomputed
 * overview figures. The grid layout has three variants: generic stages, age-based stages, and
 * plain life tables. A monoecious (single-sex) data set collapses the grid to a label column and a
 * Total column. Rows are written section by section. A running gridRow marks each section's
 * header, and rowIndex walks its lines. The fixed row counts set near the top must agree with the
 * offsets added between sections. After the grid, the method draws the projection chart, either
 * seasonality bar charts or the Mx chart, and the census chart, hiding any chart that has no data
 * for the current variant.
 */
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MathNet.Numerics.LinearAlgebra;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Demography;
using MateRx;
using System.Drawing;

namespace PMx
{
    public partial class frmDemography : Form
    {
        /// <summary>
        /// Reads only figures already stored on m_Demog (its Overview, assumptions, structures and
        /// census data), so those must be computed before this is called. It rebuilds the grid from
        /// scratch on every call. The only early exit is when the tab index is negative; in that
        /// case nothing on the grid, panel or charts is touched.
        /// </summary>
        public void SetTabOverview()
        {
            if (overviewTab < 0) return; //do not proceed if the tab doesn't exist

            // Every count and statistic written into the grid below is read through this pO
            // reference.
            Demography.DemogOverviewType pO = m_Demog.Overview;

            //Clear grid
            this.fgOverview.Clear();

            //Check LifeTable/ProjectionMatrix Type and act accordingly
            if (m_Demog.IsMonoeciousDemography && !m_Demog.IsGenericStages)
            {
                // Monoecious life-table data hides the projections panel when every frequency
                // entry is unknown, when there are no births, or when no monoecious life table
                // exists. This method only ever hides the panel; it never sets it back to visible.
                if ((m_Demog.FrequencyDataTable != null && m_Demog.FrequencyDataTable.allUnknowns)
                    || !m_Demog.AreThereBirths || !m_Demog.IsMonoeciousLifeTable)
                {
                  pnlOverviewProjections.Visible = false;
                }
            }
            // Two-sex life-table data needs both a female and a male life table, plus births and
            // some known frequency data, before the projections panel is left as it was.
            // Generic-stage data skips both checks, so its panel visibility is left unchanged.
            if (!m_Demog.IsMonoeciousDemography && !m_Demog.IsGenericStages)
            {
                if ((m_Demog.FrequencyDataTable != null && m_Demog.FrequencyDataTable.allUnknowns)
                    || !m_Demog.AreThereBirths || !m_Demog.IsFemaleLifeTable || !m_Demog.IsMaleLifeTable)
                {
                  pnlOverviewProjections.Visible = false;
                }
            }
            
            //Index settings
            string indent = "     "; //Indent for appropriate columns
            // The style is red and word-wrapped. It is applied only to the Status cell at the
            // bottom, and only when that cell holds a real value.
            CellStyle style = this.fgOverview.Styles.Add("Wrap");
            style.WordWrap = true;
            style.ForeColor = Color.Red;

            //Set grid size
            int cols = 5;
            // The five base columns are labels, Total, Males, Females and Unknown, and each
            // optional sex class adds one. For example, two-sex data with abnormal and
            // hermaphroditic individuals gets 5+1+1 = 7 columns, numbered 0 to 6.
            if (m_Demog.Overview.IsAbnormal) cols++;
            if (m_Demog.Overview.IsAsexual) cols++;
            if (m_Demog.Overview.IsHermaphroditic) cols++;
            // Monoecious data overrides the sum to two columns, labels and Total, whatever the
            // optional flags say.
            if (m_Demog.IsMonoeciousDemography) cols = 2;
            this.fgOverview.Cols.Count = cols;
            this.fgOverview.Cols.Fixed = 1;
            // These totals must match the section offsets below; the last row written is the
            // Status row, at index 44, 56 or 55 respectively. A life table, for instance, ends its
            // sections at the Institutions row 11, the summary at 13, mortality at 20, survival at
            // 27, reproduction at 37, projections at 44 and the structure impact at 54, with
            // Status at 55.
            if (m_Demog.IsGenericStages)
                this.fgOverview.Rows.Count = 45;
            else if (m_Demog.IsAgeBasedStages)
                this.fgOverview.Rows.Count = 57;
            else
                this.fgOverview.Rows.Count = 56;
            // Row 0 holds the column headers, and column 0 holds the row labels.
            this.fgOverview.Rows.Fixed = 1;

            //Set column headers
            this.fgOverview[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Total");
            // Monoecious grids have only columns 0 and 1, so the per-sex headers are written only
            // for two-sex data.
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Males");
                this.fgOverview[0, 3] = m_Project.StringLibrary.LookupValueFromKey("Females");
                this.fgOverview[0, 4] = m_Project.StringLibrary.LookupValueFromKey("Unknown");
            }
            // Optional headers are placed in a fixed order: Abnormal, then Asexual, then
            // Hermaphroditic. The value columns filled further down follow the same order, so each
            // value lands under its own header.
            int col = 5;
            if (m_Demog.IsMonoeciousDemography) col=2;
            if (!m_Demog.IsMonoeciousDemography && m_Demog.Overview.IsAbnormal) this.fgOverview[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Abnormal");
            if (!m_Demog.IsMonoeciousDemography && m_Demog.Overview.IsAsexual) this.fgOverview[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Asexual");
            if (!m_Demog.IsMonoeciousDemography && m_Demog.Overview.IsHermaphroditic) this.fgOverview[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Hermaphroditic");

            // The unit name has its first letter capitalised, so "year" becomes "Year". Reading
            // [0] needs at least one character in the string.
            string projectNUnitsLabel = m_Demog.DemoAssumptions.GetUDACUnitSingular();
            projectNUnitsLabel = Char.ToUpper(projectNUnitsLabel[0]) + projectNUnitsLabel.Substring(1);

            //Fill-in indexes
            //Totals
            int gridRow = 1; //Start of contents
            // The count block runs from row 1 downwards: Totals, Pre Reproductive, Breeding, Post
            // Reproductive, Proven Breeder, Of Breeding, Contracepted, Sterilized and Fertile.
            // That is nine rows, or seven for generic stages, which have no pre- or
            // post-reproductive rows.
            int rowIndex = gridRow;
            this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Totals");
            this.fgOverview[rowIndex, 1] = pO.NTotal.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NTotal.males;
                this.fgOverview[rowIndex, 3] = pO.NTotal.females;
                this.fgOverview[rowIndex, 4] = pO.NTotal.unknown;
            }

            // Each row writes Total and then, for two-sex data only, the Males, Females and
            // Unknown counts from the same group object.
            rowIndex++;
            // Generic stages have no pre-reproductive row, so the following rows move up by one
            // and rowIndex is advanced only when the row is written.
            if (!m_Demog.IsGenericStages)
            {
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Pre Reproductive");
                this.fgOverview[rowIndex, 1] = pO.NPreRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NPreRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.NPreRepro.females;
                    this.fgOverview[rowIndex, 4] = pO.NPreRepro.unknown;
                }
                rowIndex++;
            }

            // Stage-based data (generic or age-based) labels the row by stage, while a life table
            // labels it by age. The value comes from NBreedingAge in both cases.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Breeding Stage");
            else
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Breeding Age");
            this.fgOverview[rowIndex, 1] = pO.NBreedingAge.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NBreedingAge.males;
                this.fgOverview[rowIndex, 3] = pO.NBreedingAge.females;
                this.fgOverview[rowIndex, 4] = pO.NBreedingAge.unknown;
            }
            rowIndex++;

            // The post-reproductive row is skipped for generic stages just like the
            // pre-reproductive one. Together they give the two-row difference between the seven-
            // and nine-row count blocks.
            if (!m_Demog.IsGenericStages)
            {
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Post Reproductive");
                this.fgOverview[rowIndex, 1] = pO.NPostRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NPostRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.NPostRepro.females;
                    this.fgOverview[rowIndex, 4] = pO.NPostRepro.unknown;
                }
                rowIndex++;
            }

            // Proven breeders are followed by a double-indented sub-row counting the proven
            // breeders within breeding age or stage.
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Proven Breeder");
            this.fgOverview[rowIndex, 1] = pO.NProvBreed.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NProvBreed.males;
                this.fgOverview[rowIndex, 3] = pO.NProvBreed.females;
                this.fgOverview[rowIndex, 4] = pO.NProvBreed.unknown;
            }
            rowIndex++;
            if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                this.fgOverview[rowIndex, 0] = indent + indent + m_Project.StringLibrary.LookupValueFromKey("Of Breeding Stage");
            else
                this.fgOverview[rowIndex, 0] = indent + indent + m_Project.StringLibrary.LookupValueFromKey("Of Breeding Age");
            // Only this row and the Proven Breeder row above it never receive optional-column
            // values; the optional fill below steps over both.
            this.fgOverview[rowIndex, 1] = pO.NProvenBrdAge.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NProvenBrdAge.males;
                this.fgOverview[rowIndex, 3] = pO.NProvenBrdAge.females;
                this.fgOverview[rowIndex, 4] = pO.NProvenBrdAge.unknown;
            }
            rowIndex++;

            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Contracepted");
            this.fgOverview[rowIndex, 1] = pO.NContracepted.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NContracepted.males;
                this.fgOverview[rowIndex, 3] = pO.NContracepted.females;
                this.fgOverview[rowIndex, 4] = pO.NContracepted.unknown;
            }
            rowIndex++;

            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Sterilized");
            this.fgOverview[rowIndex, 1] = pO.NSterilized.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NSterilized.males;
                this.fgOverview[rowIndex, 3] = pO.NSterilized.females;
                this.fgOverview[rowIndex, 4] = pO.NSterilized.unknown;
            }
            rowIndex++;

            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Fertile");
            this.fgOverview[rowIndex, 1] = pO.NFertile.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.NFertile.males;
                this.fgOverview[rowIndex, 3] = pO.NFertile.females;
                this.fgOverview[rowIndex, 4] = pO.NFertile.unknown;
            }
            rowIndex++;

            // Monoecious grids have two columns, so this block never runs for them even when the
            // optional flags are set.
            if (this.fgOverview.Cols.Count > 5) //Fill-in optional columns
            {
                // For example, if only the asexual and hermaphroditic flags are set, the asexual
                // values go in column 5 and the hermaphroditic values in column 6, matching the
                // headers written earlier.
                int optionalColIndex = 4; //Start at the last non-optional column, and increment the column index before filling it in
                if (pO.IsAbnormal)
                {
                    optionalColIndex++;
                    // Rewinding to row 1 lets each optional column walk the same rows as the base
                    // columns. The same skips are applied, so a generic-stage grid writes Breeding
                    // to row 2 and Fertile to row 7.
                    rowIndex = gridRow;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NTotal.abnormal;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPreRepro.abnormal;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NBreedingAge.abnormal;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPostRepro.abnormal;
                    // Two rows are stepped over, Proven Breeder and its Of Breeding sub-row,
                    // leaving those cells empty in every optional column.
                    rowIndex += 2; //Skip proven breeder rows
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NContracepted.abnormal;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NSterilized.abnormal;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NFertile.abnormal;
                }
                if (pO.IsAsexual)
                {
                    optionalColIndex++;
                    rowIndex = gridRow;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NTotal.asexual;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPreRepro.asexual;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NBreedingAge.asexual;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPostRepro.asexual;
                    rowIndex += 2; //Skip proven breeder rows
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NContracepted.asexual;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NSterilized.asexual;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NFertile.asexual;
                }
                if (pO.IsHermaphroditic)
                {
                    optionalColIndex++;
                    rowIndex = gridRow;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NTotal.hermaphrodite;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPreRepro.hermaphrodite;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NBreedingAge.hermaphrodite;
                    if (!m_Demog.IsGenericStages) this.fgOverview[rowIndex++, optionalColIndex] = pO.NPostRepro.hermaphrodite;
                    rowIndex += 2; //Skip proven breeder rows
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NContracepted.hermaphrodite;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NSterilized.hermaphrodite;
                    this.fgOverview[rowIndex++, optionalColIndex] = pO.NFertile.hermaphrodite;
                }
            }
            // The Institutions row sits at a fixed index, which leaves one blank row after Fertile
            // (row 8 for generic stages, row 10 otherwise). Whatever rowIndex held after the
            // optional fill is discarded here.
            if (m_Demog.IsGenericStages)
                rowIndex = 9;
            else
                rowIndex = 11;
            this.fgOverview[rowIndex, 0] = "# " + m_Project.StringLibrary.LookupValueFromKey("Institutions");
            // The institution count is written as text and only in the Total column.
            this.fgOverview[rowIndex, 1] = pO.NInstitutions.ToString();
            // The next section starts two rows down, past one blank separator. That puts it at row
            // 11 for generic stages and row 13 otherwise.
            gridRow = rowIndex + 2;

            rowIndex = gridRow;
            // The summary header names the age reporting unit by looking up the enum's name in the
            // string library. Stage data calls it a projection matrix summary, and life tables
            // call it a life-table summary.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Projection Matrix Summary") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ")";
            else
                this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Life Table Summary") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ")";
            rowIndex++;
            // The r, λ, T and Ro rows have no Unknown or optional values; only Total and, for
            // two-sex data, Males and Females are written.
            this.fgOverview[rowIndex, 0] = indent + "r";
            this.fgOverview[rowIndex, 1] = pO.LT_r.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.LT_r.males;
                this.fgOverview[rowIndex, 3] = pO.LT_r.females;
            }
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + "λ";
            this.fgOverview[rowIndex, 1] = pO.LT_lambda.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.LT_lambda.males;
                this.fgOverview[rowIndex, 3] = pO.LT_lambda.females;
            }
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + "T";
            this.fgOverview[rowIndex, 1] = pO.LT_T.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.LT_T.males;
                this.fgOverview[rowIndex, 3] = pO.LT_T.females;
            }
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + "Ro";
            this.fgOverview[rowIndex, 1] = pO.LT_Ro.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.LT_Ro.males;
                this.fgOverview[rowIndex, 3] = pO.LT_Ro.females;
            }
            rowIndex++;
            // The label is built from the projection length and the looked-up unit name, so it
            // follows the assumptions. The value is always taken from LT_N20.
            this.fgOverview[rowIndex, 0] = indent + "N " + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString());
            this.fgOverview[rowIndex, 1] = pO.LT_N20.total;
            if (!m_Demog.IsMonoeciousDemography)
            {
                this.fgOverview[rowIndex, 2] = pO.LT_N20.males;
                this.fgOverview[rowIndex, 3] = pO.LT_N20.females;
            }
            rowIndex++;

            // Adding 7 skips the header, the five statistic rows and one blank row. A life table,
            // for example, moves from 13 to 20.
            gridRow = gridRow + 7;//Skip empty row
            rowIndex = gridRow;
            this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Mortality");
            rowIndex++;
            if (m_Demog.IsGenericStages)
            {
                // For generic stages, the plain Mortality header written one row up is replaced by
                // "Mortality per" and the capitalised unit. The header row is reached with
                // rowIndex-1 because rowIndex has already moved on.
                this.fgOverview[rowIndex-1, 0] = m_Project.StringLibrary.LookupValueFromKey("Mortality per") + " " + projectNUnitsLabel;
                // Generic stages report three averages: non-reproductive, reproductive and
                // offspring stages.
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Non-Repro Stage Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortNonReproStages.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortNonReproStages.males;
                    this.fgOverview[rowIndex, 3] = pO.MortNonReproStages.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Repro Stage Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortReproStages.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortReproStages.males;
                    this.fgOverview[rowIndex, 3] = pO.MortReproStages.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Offspring Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortOffspringStages.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortOffspringStages.males;
                    this.fgOverview[rowIndex, 3] = pO.MortOffspringStages.females;
                }
            }
            else if (m_Demog.IsAgeBasedStages)
            {
                // The label shows the configured early-mortality day count. The value always comes
                // from Mort30Day, whatever number of days the label shows.
                this.fgOverview[rowIndex, 0] = indent + m_Demog.DemoAssumptions.EarlyMortDays.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("Day Mortality");
                this.fgOverview[rowIndex, 1] = pO.Mort30Day.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Mort30Day.males;
                    this.fgOverview[rowIndex, 3] = pO.Mort30Day.females;
                }
                rowIndex++;

                // Age-based stages report six mortality rows in total. The extra one compared with
                // a life table is the per-unit stage 0 rate on the next row.
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Stage 0 Mortality");
                this.fgOverview[rowIndex, 1] = pO.Mort0AgeClass.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Mort0AgeClass.males;
                    this.fgOverview[rowIndex, 3] = pO.Mort0AgeClass.females;
                }
                rowIndex++;

                // This per-unit stage 0 mortality row exists only in the age-based layout. It
                // accounts for the +8 offset below, against +7 for life tables.
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Stage 0 Mortality per") + " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.Mort0StagePerInterval.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Mort0StagePerInterval.males;
                    this.fgOverview[rowIndex, 3] = pO.Mort0StagePerInterval.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Pre-Repro Mortality per") + " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.MortPreRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortPreRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortPreRepro.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Repro Mortality per")+ " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.MortRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortRepro.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Post-Repro Mortality per") + " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.MortPostrepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortPostrepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortPostrepro.females;
                }
            }
            else
            {
                // This life-table branch writes the Males and Females columns only for two-sex
                // data, because a monoecious grid has no columns 2 and 3.
                this.fgOverview[rowIndex, 0] = indent + m_Demog.DemoAssumptions.EarlyMortDays.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("Day Mortality");
                this.fgOverview[rowIndex, 1] = pO.Mort30Day.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Mort30Day.males;
                    this.fgOverview[rowIndex, 3] = pO.Mort30Day.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("0 Age Class Mortality");
                this.fgOverview[rowIndex, 1] = pO.Mort0AgeClass.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Mort0AgeClass.males;
                    this.fgOverview[rowIndex, 3] = pO.Mort0AgeClass.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Pre-Repro Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortPreRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortPreRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortPreRepro.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Repro Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortRepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortRepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortRepro.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Avg. Post-Repro Mortality");
                this.fgOverview[rowIndex, 1] = pO.MortPostrepro.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.MortPostrepro.males;
                    this.fgOverview[rowIndex, 3] = pO.MortPostrepro.females;
                }
            }
            // Each offset is the section's value rows plus its header and a blank row: 3+2 = 5 for
            // generic stages, 6+2 = 8 for age-based and 5+2 = 7 for life tables.
            if (m_Demog.IsGenericStages)
                gridRow = gridRow + 5;
            else if (m_Demog.IsAgeBasedStages)
                gridRow = gridRow + 8;
            else
                gridRow = gridRow + 7;

            rowIndex = gridRow;
            // Only the non-generic layouts append the reporting unit to the Survival header.
            if (m_Demog.IsGenericStages)
                this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Survival");
            else
                this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Survival") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            rowIndex++;

            // Generic stages list only the two oldest-age rows. The other layouts list five
            // survivorship thresholds, life expectancy and the same two oldest-age rows, eight
            // rows in all.
            if (m_Demog.IsGenericStages)
            {
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Currently Living");
                this.fgOverview[rowIndex, 1] = pO.OldestCurrent.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.OldestCurrent.males;
                    this.fgOverview[rowIndex, 3] = pO.OldestCurrent.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Recorded");
                this.fgOverview[rowIndex, 1] = pO.OldestRecorded.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.OldestRecorded.males;
                    this.fgOverview[rowIndex, 3] = pO.OldestRecorded.females;
                }
            }
            else
            {
                // Each Lx row holds the value stored for that survivorship level. The 0.50, 0.25,
                // 0.10, 0.05 and 0.01 labels are fixed text, not looked up.
                this.fgOverview[rowIndex, 0] = indent + "Lx = 0.50";
                this.fgOverview[rowIndex, 1] = pO.SurvL50.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.SurvL50.males;
                    this.fgOverview[rowIndex, 3] = pO.SurvL50.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + "Lx = 0.25";
                this.fgOverview[rowIndex, 1] = pO.SurvL25.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.SurvL25.males;
                    this.fgOverview[rowIndex, 3] = pO.SurvL25.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + "Lx = 0.10";
                this.fgOverview[rowIndex, 1] = pO.SurvL10.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.SurvL10.males;
                    this.fgOverview[rowIndex, 3] = pO.SurvL10.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + "Lx = 0.05";
                this.fgOverview[rowIndex, 1] = pO.SurvL5.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.SurvL5.males;
                    this.fgOverview[rowIndex, 3] = pO.SurvL5.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + "Lx = 0.01";
                this.fgOverview[rowIndex, 1] = pO.SurvL1.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.SurvL1.males;
                    this.fgOverview[rowIndex, 3] = pO.SurvL1.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Life Expectancy");
                this.fgOverview[rowIndex, 1] = pO.Ex.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.Ex.males;
                    this.fgOverview[rowIndex, 3] = pO.Ex.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Currently Living");
                this.fgOverview[rowIndex, 1] = pO.OldestCurrent.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.OldestCurrent.males;
                    this.fgOverview[rowIndex, 3] = pO.OldestCurrent.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Recorded");
                this.fgOverview[rowIndex, 1] = pO.OldestRecorded.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.OldestRecorded.males;
                    this.fgOverview[rowIndex, 3] = pO.OldestRecorded.females;
                }
            }

            // As before, the offset is the value rows plus two: 2+2 = 4 for generic stages and 8+2
            // = 10 otherwise.
            if (m_Demog.IsGenericStages)
                gridRow = gridRow + 4;
            else
                gridRow = gridRow + 10;

            rowIndex = gridRow;
            this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Reproduction");
            rowIndex++;
            // The reproduction counts use the totalN, malesN and femalesN members rather than the
            // total, males and females members used elsewhere.
            if (m_Demog.IsGenericStages)
            {
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("N Reproduced");
                this.fgOverview[rowIndex, 1] = pO.NReproduced.totalN;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NReproduced.malesN;
                    this.fgOverview[rowIndex, 3] = pO.NReproduced.femalesN;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("N Reproductive Stages");
                this.fgOverview[rowIndex, 1] = pO.NReproStages.totalN;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NReproStages.malesN;
                    this.fgOverview[rowIndex, 3] = pO.NReproStages.femalesN;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("N Offspring Types");
                this.fgOverview[rowIndex, 1] = pO.NOffspringTypes.totalN;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NOffspringTypes.malesN;
                    this.fgOverview[rowIndex, 3] = pO.NOffspringTypes.femalesN;
                }
                rowIndex++;

                // The average Mx label carries the capitalised unit built at the start of the
                // method.
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Average Mx per") + " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.ReproAvgMx.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.ReproAvgMx.males;
                    this.fgOverview[rowIndex, 3] = pO.ReproAvgMx.females;
                }
            }
            else
            {
                // Non-generic data has five reproduction rows. Age-based data labels them by stage
                // and life tables by age class, but the values come from the same fields in both.
                if (m_Demog.IsAgeBasedStages)
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("N Reproduced");
                else
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Total N Reproduced in Selected Set");
                this.fgOverview[rowIndex, 1] = pO.NReproduced.totalN;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.NReproduced.malesN;
                    this.fgOverview[rowIndex, 3] = pO.NReproduced.femalesN;
                }
                rowIndex++;

                if (m_Demog.IsAgeBasedStages)
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Youngest Reproductive Stage");
                else
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Youngest Reproductive Age Class");
                this.fgOverview[rowIndex, 1] = pO.ReproEarliest.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.ReproEarliest.males;
                    this.fgOverview[rowIndex, 3] = pO.ReproEarliest.females;
                }
                rowIndex++;

                if (m_Demog.IsAgeBasedStages)
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Reproductive Stage");
                else
                    this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Oldest Reproductive Age Class");
                this.fgOverview[rowIndex, 1] = pO.ReproLatest.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.ReproLatest.males;
                    this.fgOverview[rowIndex, 3] = pO.ReproLatest.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Average Mx per") + " " + projectNUnitsLabel;
                this.fgOverview[rowIndex, 1] = pO.ReproAvgMx.total;
                if (!m_Demog.IsMonoeciousDemography)
                {
                    this.fgOverview[rowIndex, 2] = pO.ReproAvgMx.males;
                    this.fgOverview[rowIndex, 3] = pO.ReproAvgMx.females;
                }
                rowIndex++;

                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("N Births to Unknown Age Parents");
                // Births to parents of unknown age are shown only as a single total.
                this.fgOverview[rowIndex, 1] = pO.NBirthsToUnknownParents;
            }

            // A duration of 1 uses the singular unit name, while any other duration uses the
            // enum's name. The first letter is then capitalised, with an empty result left as it
            // is, for the "Next N units" labels below.
            string projectedUnits = "";
            if (m_Demog.DemoAssumptions.UDACDuration == 1)
            {
                projectedUnits = m_Demog.DemoAssumptions.GetUDACUnitSingular();
            }
            else
            {
                projectedUnits = m_Demog.DemoAssumptions.UDACUnit.ToString();
            }
            if (!string.IsNullOrEmpty(projectedUnits))
                projectedUnits = Char.ToUpper(projectedUnits[0]) + projectedUnits.Substring(1);

            // Generic reproduction has 4 rows and the others have 5, so 6 and 7 move past the
            // header, the values and one blank row.
            if (m_Demog.IsGenericStages)
                gridRow = gridRow + 6;
            else
                gridRow = gridRow + 7;

            rowIndex = gridRow;
            this.fgOverview[rowIndex, 0] = m_Project.StringLibrary.LookupValueFromKey("Projections") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            rowIndex++;
            // The projection rows fill the Total column only, and each value is written exactly as
            // stored.
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Prob. Extinction (N Iterations)");
            this.fgOverview[rowIndex, 1] = pO.ProbExtinction;
            rowIndex++;
            // The label is built from the duration and the unit, so a duration of 1 reads with the
            // singular unit and any other duration with the plural name.
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Size Next") + " " + m_Demog.DemoAssumptions.UDACDuration.ToString() + " " + projectedUnits;
            this.fgOverview[rowIndex, 1] = pO.SizeNextYear;
            rowIndex++;
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Projection Matrix Lambda");
            else
                this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Life-table Lambda");
            this.fgOverview[rowIndex, 1] = pO.LifeTableLambda;
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Lambda Last 3 Years");
            // "N/A" is annotated with a census hint only when census data is missing or holds
            // fewer than three lambda values. If census data has three or more lambdas, an "N/A"
            // is shown bare.
            if (pO.LambdaLast3Years == "N/A" && ((m_Demog.CensusData == null) || m_Demog.CensusData.lambda.Count < 3))
                this.fgOverview[rowIndex, 1] = pO.LambdaLast3Years + " (" + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("census required") + ")";
            else
                this.fgOverview[rowIndex, 1] = pO.LambdaLast3Years;
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Stoch. Long-term Lambda");
            this.fgOverview[rowIndex, 1] = pO.StochasticOverallLambda;
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Stoch. Lambda Next") + " " + m_Demog.DemoAssumptions.UDACDuration.ToString() + " " + projectedUnits;
            this.fgOverview[rowIndex, 1] = pO.StochasticLambdaNextYear;
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Prob[Increase Next") + " " + m_Demog.DemoAssumptions.UDACDuration.ToString() + " " + projectedUnits + "]";
            this.fgOverview[rowIndex, 1] = pO.ProbIncrease;
            rowIndex++;
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Prob[Decrease Next") + " " + m_Demog.DemoAssumptions.UDACDuration.ToString() + " " + projectedUnits + "]";
            this.fgOverview[rowIndex, 1] = pO.ProbDecrease;
            // Adding 2 leaves one blank row before the structure impact section, which is labelled
            // by stage or by age to match the data type.
            rowIndex+=2; //Skip empty row
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                this.fgOverview[rowIndex++, 0] = m_Project.StringLibrary.LookupValueFromKey("Stage Structure Impact");
            else
                this.fgOverview[rowIndex++, 0] = m_Project.StringLibrary.LookupValueFromKey("Age Structure Impact");
            this.fgOverview[rowIndex, 0] = indent + m_Project.StringLibrary.LookupValueFromKey("Status");
            // The columns are auto-sized before the Status text is written, so column 1's width
            // comes from the values above it. The long status text then wraps inside that width.
            this.fgOverview.AutoResize = true;
            this.fgOverview.AutoSizeCols();
            this.fgOverview[rowIndex, 1] = m_Demog.Overview.AgeStruStatus;
            // The red wrapping style and the left-centred label style are applied only when a real
            // status is present. An "N/A" status keeps the default look.
            if (m_Demog.Overview.AgeStruStatus != "N/A") //Color only if filled in
            {
                this.fgOverview.SetCellStyle(rowIndex, 1, style);
                CellStyle style2 = this.fgOverview.Styles.Add("leftCenterFixed");
                style2.TextAlign = TextAlignEnum.LeftCenter;
                this.fgOverview.SetCellStyle(rowIndex, 0, style2);
            }
            // Growing this row's height lets the wrapped status text show in full.
            this.fgOverview.AutoSizeRow(rowIndex++);

            //Alignment
            //Set first column text to the bottom left
            fgOverview.Cols[0].TextAlign = TextAlignEnum.LeftBottom;

            // Set the header style to align all text at the bottom center
            fgOverview.Rows[0].TextAlignFixed = TextAlignEnum.CenterBottom;

            //Set interior columns to CenterBottom
            for (int i = 1; i < fgOverview.Cols.Count; ++i)
            {
                // Every column from 1 to the last, including any optional columns, is
                // bottom-centred in both its fixed and its scrollable cells.
                fgOverview.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
                fgOverview.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            }
            

            //Plot
            if (m_Demog.HasStochasticRun)
            {
                // The observed totals come from the stage structure for stage data and from the
                // age structure otherwise, with SexCode.Unknown passed in both calls. They are
                // drawn together with the stochastic mean and its upper and lower confidence
                // bands.
                List<double> obsN = new List<double>();
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    obsN = m_Demog.StageStructure.GetProjectionTotals(SexCode.Unknown, false);
                }
                else
                {
                    obsN = m_Demog.AgeStructure.GetProjectionTotals(SexCode.Unknown);
                }
                plotMeanCIStochasticProjections(this.chartOverviewProjections, m_Demog.ProjectionsSummary.UpperCINTotal, m_Demog.ProjectionsSummary.MeanNTotal, m_Demog.ProjectionsSummary.LowerCINTotal, obsN);
            }
            else //Plot deterministic
            {
                if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    // Deterministic stage data plots the total projection against its stable
                    // projection.
                    plotProjections(this.chartOverviewProjections, m_Demog.StageStructure.TotalProjection, m_Demog.StageStructure.TotalProjectionStable, m_Project.StringLibrary.LookupValueFromKey("Deterministic Projections"));
                }
                else if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable && m_Demog.AreThereBirths)
                {
                    // A life table is plotted only when male and female tables both exist and
                    // there are births, and it has no stable curve. In any other case no
                    // projection is drawn on this chart.
                    plotProjections(this.chartOverviewProjections, m_Demog.TotalProjection, null, m_Project.StringLibrary.LookupValueFromKey("Deterministic Projections"));
                }
            }

            // Stage data replaces the Mx chart with two monthly seasonality bar charts, drawn from
            // the SeasonalityA and SeasonalityB objects in that order.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                //Turn off Mx chart and plot seasonality
                chartOverviewMx.Visible = false;

                Demography.Seasonality S;
                S = m_Demog.SeasonalityA;
                string chartTitle = S.FilterUsed.Title;

                // The month initials are fixed text and are shared by both seasonality charts as
                // the category labels.
                List<string> categoryX = new List<string>{
                        "J","F","M","A","M","J","J","A","S","O","N","D"};

                List<double> observedFreq = S.Distribution;

                PMxChart.DoPlotBarTextLabels(chartOverviewOffspring, chartTitle, PMxWarning.StringLibrary.LookupValueFromKey("Months"),
                        PMxWarning.StringLibrary.LookupValueFromKey("N"),
                        categoryX, observedFreq);


                S = m_Demog.SeasonalityB;
                chartTitle = S.FilterUsed.Title;

                observedFreq = S.Distribution;

                PMxChart.DoPlotBarTextLabels(chartOverviewDeaths, chartTitle, PMxWarning.StringLibrary.LookupValueFromKey("Months"),
                        PMxWarning.StringLibrary.LookupValueFromKey("N"),
                        categoryX, observedFreq);
            }
            else
            {
                // Life tables show the Mx chart and hide both seasonality charts.
                chartOverviewOffspring.Visible = false;
                chartOverviewDeaths.Visible = false;
                plotMx(this.chartOverviewMx);
            }

            //Census 
            if (m_Demog.IsCensus)
            {
                // The four series are added in the order males, females, total and institutions.
                // The legend names below must stay in the same order to label them correctly.
                List<List<double>> nSexClassData = new List<List<double>>();
                nSexClassData.Add(m_Demog.CensusData.NMale);
                nSexClassData.Add(m_Demog.CensusData.NFemale);
                nSexClassData.Add(m_Demog.CensusData.NTotal);
                nSexClassData.Add(m_Demog.CensusData.NInst);
                List<string> XSeriesText = new List<string>();
                XSeriesText.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                XSeriesText.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                XSeriesText.Add(PMxWarning.StringLibrary.LookupValueFromKey("Total"));
                XSeriesText.Add(PMxWarning.StringLibrary.LookupValueFromKey("Institutions"));
                List<double> categoryY = m_Demog.CensusData.Year;
                string chartTitle = PMxWarning.StringLibrary.LookupValueFromKey("Census");
                string catAxisLbl = PMxWarning.StringLibrary.LookupValueFromKey("Year");
                string numAxisLbl = "N";
                // The N axis runs from 0 to the largest total count, with census years as the
                // categories.
                double numMin = 0;
                double numMax = PMxChart.ListMax(m_Demog.CensusData.NTotal);
                PMxChart.DoPlot(this.chartOverviewCensus, chartTitle, catAxisLbl, numAxisLbl, numMin, numMax, categoryY, nSexClassData, XSeriesText);
            }
            else
            {
                // Without census data the census chart is hidden and nothing is plotted on it.
                chartOverviewCensus.Visible = false;
            }
        }
    }
}
