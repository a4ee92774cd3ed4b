/*
 * Fills two grids on the genetics form from the population object m_Pop. The summary grid has a
 * fixed set of 28 rows, with Current and Dynamic columns and one extra column per recorded year.
 * The founders grid has one row per founder, nine fixed columns, the user-chosen variable columns,
 * and a hidden last column that holds each founder object. Header text comes from the project
 * string library, and SetToolTips turns each header back into a variable name to store its
 * definition text. After filling, SetTabFounders applies the project's saved filter and restores
 * the saved column order.
 */
#region LibraryImports

using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PMxCoreData;

using C1.Win.C1FlexGrid;

#endregion LibraryImports

namespace PMx
{
    public partial class frmGenetics : System.Windows.Forms.Form
    {
        /// <summary>
        /// Column 0 holds row labels, column 1 Current values, column 2 Dynamic values, and columns
        /// from 3 onward one year each. For example, with 5 annual populations the grid gets 8
        /// columns and year t is written to column t+3. Every row index is hard-coded, so adding a
        /// statistic means raising Rows.Count and shifting every later index.
        /// </summary>
        private void SetTabSummary()
        {
            int t, nyr;
            // Without genetic history nyr is 0, so the grid keeps only three columns and every
            // per-year loop below does nothing.
            if (m_Pop.usingGHistory) nyr = m_Pop.m_AnnualPops.Count; else nyr = 0;
            fgSummary.Rows.Count = 28;
            fgSummary.Cols.Count = 3 + nyr;
            for (t = 0; t < nyr; t++)
                fgSummary[0, t + 3] = m_Pop.GetYr(t).ToString();

            // Starts at 1 so the label column keeps its own width until AutoSizeCols runs at the
            // end.
            for (t = 1; t < fgSummary.Cols.Count; t++)
            {
                this.fgSummary.Cols[t].Width = 55;
                this.fgSummary.Cols[t].TextAlign = TextAlignEnum.CenterCenter;
                this.fgSummary.Cols[t].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            fgSummary[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Current");
            fgSummary[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Dynamic");
            // Runs after the row 0 headers are written, because SetToolTips reads row 0 text;
            // column 0 has no header here and gets an empty tip.
            SetToolTips(fgSummary);


            // Rows such as this one leave the Dynamic cell blank; rows 2, 12, 13 and 18 to 27 fill
            // only the Current column.
            fgSummary[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Founders");
            fgSummary[1, 1] = m_Pop.NumFoundersCurrent;
            for (t = 0; t < nyr; t++)
                fgSummary[1, t + 3] = m_Pop.GetNumFoundersYr(t).ToString();

            // The four leading spaces indent sub-rows under the heading row just above them.
            fgSummary[2, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Potential (additional)");
            fgSummary[2, 1] = m_Pop.NumPotentialFoundersCurrent;

            fgSummary[3, 0] = m_Project.StringLibrary.LookupValueFromKey("Living Animals");

            fgSummary[4, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("N Individuals");
            fgSummary[4, 1] = m_Pop.NIndividualsCurrent.ToString();
            fgSummary[4, 2] = m_Pop.NIndividualsDynamic.ToString("0.00");
            // Sums the per-year counts so the row can be hidden when every year is zero.
            int subTot = 0;
            for (t = 0; t < nyr; t++)
            {
                fgSummary[4, t + 3] = m_Pop.GetNIndivYr(t).ToString();
                subTot += m_Pop.GetNIndivYr(t);
            }

            // When nyr is 0 the sum stays 0, so this row is hidden whenever there is no yearly
            // history, even though the Current and Dynamic cells are filled.
            fgSummary.Rows[4].Visible = subTot > 0;


            fgSummary[5, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("N Groups");
            fgSummary[5, 1] = m_Pop.NGroupsCurrent.ToString();
            fgSummary[5, 2] = m_Pop.NGroupsDynamic.ToString("0.00");
            subTot = 0;
            for (t = 0; t < nyr; t++)
            {
                fgSummary[5, t + 3] = m_Pop.GetNGroupsYr(t).ToString();
                subTot += m_Pop.GetNGroupsYr(t);
            }
            fgSummary.Rows[5].Visible = subTot > 0;

            fgSummary[6, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Living Descendants");
            fgSummary[6, 1] = m_Pop.NumLivingDescendantsCurrent.ToString("0.00");
            fgSummary[6, 2] = m_Pop.NumLivingDescendantsDynamic.ToString("0.00");
            for (t = 0; t < nyr; t++)
                fgSummary[6, t + 3] = m_Pop.GetNumLivingDescendantsYr(t).ToString("0.00");


            fgSummary[7, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("% Pedigree Known");
            fgSummary[7, 1] = m_Pop.PedKnownCurrent.ToString("0.0%");
            fgSummary[7, 2] = m_Pop.PedKnownDynamic.ToString("0.0%");
            for (t = 0; t < nyr; t++)
                fgSummary[7, t + 3] = m_Pop.GetPedKnownYr(t).ToString("0%");

            fgSummary[8, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("% Analytic Known");
            fgSummary[8, 1] = m_Pop.AnalKnownCurrent.ToString("0.0%");
            fgSummary[8, 2] = m_Pop.AnalKnownDynamic.ToString("0.0%");
            // When useKnowns is set, the yearly analytic-known cells show "---" instead of values.
            if (!m_Pop.useKnowns)
            {
                for (t = 0; t < nyr; t++)
                    fgSummary[8, t + 3] = m_Pop.GetAnalyticKnownYr(t).ToString("0%");
            }
            else
            {
                for (t = 0; t < nyr; t++)
                    fgSummary[8, t + 3] = "---";
            }
            // The analytic row is shown only when its current value differs from the
            // pedigree-known value. For example, 0.95 and 0.95 hide it.
            if (m_Pop.PedKnownCurrent != m_Pop.AnalKnownCurrent)
                fgSummary.Rows[8].Visible = true;
            else
                fgSummary.Rows[8].Visible = false;

            fgSummary[9, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("% Ancestry Certain");
            fgSummary[9, 1] = m_Pop.CertaintyCurrent.ToString("0.0%");
            fgSummary[9, 2] = m_Pop.CertaintyDynamic.ToString("0.0%");
            for (t = 0; t < nyr; t++)
                fgSummary[9, t + 3] = m_Pop.GetCertaintyYr(t).ToString("0%");


            fgSummary[10, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Diversity");

            fgSummary[11, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Based on Kinship Matrix");
            fgSummary[11, 1] = m_Pop.GeneDiversityCurrent.ToString("0.0000");
            fgSummary[11, 2] = m_Pop.GeneDiversityDynamic.ToString("0.0000");
            for (t = 0; t < nyr; t++)
                fgSummary[11, t + 3] = m_Pop.GetGeneDiversityYr(t).ToString("0.0000");

            fgSummary[12, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Based on Gene Drop");
            fgSummary[12, 1] = m_Pop.GDGeneDiversityCurrent.ToString("0.0000");

            fgSummary[13, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Potential");
            // A value of zero or less is shown as "----" rather than as a number; the Gene Value
            // row below follows the same rule.
            if (m_Pop.PotGeneDiversityCurrent > 0)
                fgSummary[13, 1] = m_Pop.PotGeneDiversityCurrent.ToString("0.0000");
            else
                fgSummary[13, 1] = "----";

            fgSummary[14, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Value");
            if (m_Pop.GeneValueCurrent > 0)
                fgSummary[14, 1] = m_Pop.GeneValueCurrent.ToString("0.0000");
            else
                fgSummary[14, 1] = "----";
            if (m_Pop.GeneValueDynamic > 0)
                fgSummary[14, 2] = m_Pop.GeneValueDynamic.ToString("0.0000");
            else
                fgSummary[14, 2] = "----";
            for (t = 0; t < nyr; t++)
            {
                if (m_Pop.GetGeneValueYr(t) > 0)
                    fgSummary[14, t + 3] = m_Pop.GetGeneValueYr(t).ToString("0.0000");
                else
                    fgSummary[14, t + 3] = "----";
            }


            fgSummary[15, 0] = m_Project.StringLibrary.LookupValueFromKey("Population Mean Kinship");
            // Mean kinship is derived as 1 minus gene diversity. For example, a diversity of
            // 0.9650 gives 0.0350, for Current, Dynamic and each year alike.
            double d = 1 - m_Pop.GeneDiversityCurrent;
            fgSummary[15, 1] = d.ToString("0.0000");
            d = 1 - m_Pop.GeneDiversityDynamic;
            fgSummary[15, 2] = d.ToString("0.0000");
            for (t = 0; t < nyr; t++)
            {
                d = 1 - m_Pop.GetGeneDiversityYr(t);
                fgSummary[15, t + 3] = d.ToString("0.0000");
            }

            fgSummary[16, 0] = m_Project.StringLibrary.LookupValueFromKey("Founder Genome Equivalents");

            fgSummary[17, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Based on Kinship Matrix");
            fgSummary[17, 1] = m_Pop.FounderGenomeEquivalentsCurrent.ToString("0.00");
            fgSummary[17, 2] = m_Pop.FounderGenomeEquivalentsDynamic.ToString("0.00");
            for (t = 0; t < nyr; t++)
                fgSummary[17, t + 3] = m_Pop.GetFounderGenomeEquivalentsYr(t).ToString("0.00");
            fgSummary[18, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Based on Gene Drop");
            fgSummary[18, 1] = m_Pop.GDFounderGenomeEquivalentsCurrent.ToString("0.00");

            fgSummary[19, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Potential");
            fgSummary[19, 1] = m_Pop.PotFounderGenomesSurvivingCurrent.ToString("0.00");

            fgSummary[20, 0] = m_Project.StringLibrary.LookupValueFromKey("Founder Genomes Surviving");
            fgSummary[20, 1] = m_Pop.FounderGenomeSurvivingCurrent.ToString("0.00");

            fgSummary[21, 0] = m_Project.StringLibrary.LookupValueFromKey("Mean Inbreeding Current");
            fgSummary[21, 1] = m_Pop.MeanInbreedingCurrent.ToString("0.0000");
            fgSummary[21, 2] = m_Pop.MeanInbreedingDynamic.ToString("0.0000");
            for (t = 0; t < nyr; t++)
                fgSummary[21, t + 3] = m_Pop.GetMeanInbreedingYr(t).ToString("0.0000");

            fgSummary[22, 0] = m_Project.StringLibrary.LookupValueFromKey("Mean Ne");
            fgSummary[22, 1] = m_Pop.MeanNe.ToString("0.00");
            fgSummary[23, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Over Generations:");
            fgSummary[23, 1] = m_Pop.MeanGen.ToString("0.00");

            fgSummary[24, 0] = m_Project.StringLibrary.LookupValueFromKey("Current Ne");
            fgSummary[24, 1] = m_Pop.CurrentNe.ToString("0.00");
            fgSummary[25, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Based on Breeding Males:");
            fgSummary[25, 1] = m_Pop.CurrentNMaleBreeders.ToString("0.0");
            fgSummary[26, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("and Breeding Females:");
            fgSummary[26, 1] = m_Pop.CurrentNFemaleBreeders.ToString("0.0");

            fgSummary[27, 0] = m_Project.StringLibrary.LookupValueFromKey("Ne/N");
            d = m_Pop.CurrentNeN;
            // Ne/N is printed only when NumAnalyticCurrent is positive; otherwise the cell shows
            // "----".
            if (m_Pop.NumAnalyticCurrent > 0)
                fgSummary[27, 1] = d.ToString("0.0000");
            else
                fgSummary[27, 1] = "----";

            fgSummary.AutoSizeCols();
        }

        /// <summary>
        /// Returns true for exactly these twelve variable names. SetTabFounders sends these names
        /// through InvokeIndFunDbl with the argument 5 instead of InvokeIndFun.
        /// </summary>
        bool isKWvar(string svar)
        {
            return svar == "dGDcull" || svar == "dGVcull" ||
            svar == "dGDcullDynamic" || svar == "dGVcullDynamic" ||
            svar == "dGDbreed" || svar == "dGDbreedDynamic" ||
            svar == "dGVbreed" || svar == "dGVbreedDynamic" ||
            svar == "BreedValue" || svar == "BreedValueDynamic" ||
            svar == "CullValue" || svar == "CullValueDynamic";
        }
        /// <summary>
        /// Column layout: 0 to 8 are fixed, 9 to 9+n-1 hold the n entries of tableVarsFounders, and
        /// the last column, index n+9, is hidden. For example, with 3 variables there are 13
        /// columns, the variables sit in 9 to 11, and column 12 is hidden. Row t+1 holds
        /// FounderList[t]. Redraw is switched off until the end so the grid is not repainted on
        /// every cell write.
        /// </summary>
        private void SetTabFounders()
        {
            fgFounders.Redraw = false;
            // Setting the count to zero first drops the existing columns, including any moved by
            // an earlier call, before the grid is rebuilt at the new size.
            fgFounders.Cols.Count = 0;
            fgFounders.Cols.Count = tableVarsFounders.Count + 10;
            // Freezing one column keeps the UniqueID column in view while scrolling sideways.
            fgFounders.Cols.Frozen = 1;
            fgFounders.Rows.Count = m_Pop.FounderList.Count + 1;
            fgFounders[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgFounders[0, 1] =  m_Project.StringLibrary.LookupValueFromKey("Sex");
            fgFounders[0, 2] =  m_Project.StringLibrary.LookupValueFromKey("Age");
            fgFounders[0, 3] =  m_Project.StringLibrary.LookupValueFromKey("Alive");
            fgFounders[0, 4] = m_Project.StringLibrary.LookupValueFromKey("Representation");
            fgFounders[0, 5] = m_Project.StringLibrary.LookupValueFromKey("Contribution");
            fgFounders[0, 6] = m_Project.StringLibrary.LookupValueFromKey("AlleleRetention");
            fgFounders[0, 7] = m_Project.StringLibrary.LookupValueFromKey("PotentialRetention");
            fgFounders[0, 8] = m_Project.StringLibrary.LookupValueFromKey("Descendants");
            int idx;
            for (idx = 0; idx < tableVarsFounders.Count; idx++)
                fgFounders[0, idx + 9] = m_Project.StringLibrary.LookupValueFromKey(tableVarsFounders[idx]);
            SetToolTips(fgFounders);

            for (int t = 0; t < m_Pop.FounderList.Count; t++)
            {
                fgFounders[t + 1, 0] = m_Pop.FounderList[t].GetIDPadU();
                fgFounders[t + 1, 1] = m_Pop.FounderList[t]._GetSex();
                // A negative age is shown as "U"; other ages are padded to two characters.
                int age = m_Pop.FounderList[t].GetAgeYears();
                if (age >= 0)
                    fgFounders[t + 1, 2] = age.ToString().PadLeft(2);
                else
                    fgFounders[t + 1, 2] = "U";
                fgFounders[t + 1, 3] = m_Pop.FounderList[t].Alive.ToString();
                // Each founder statistic is computed under the population's ActiveProbAssumption,
                // so changing that setting needs a refill for the grid to match.
                fgFounders[t + 1, 4] = m_Pop.FounderList[t].GetKRepresentation(m_Pop.ActiveProbAssumption).ToString("0.0000");
                fgFounders[t + 1, 5] = m_Pop.FounderList[t].GetKContribution(m_Pop.ActiveProbAssumption).ToString("0.0000").PadLeft(7);
                fgFounders[t + 1, 6] = m_Pop.FounderList[t].GetRetention(m_Pop.ActiveProbAssumption).ToString("0.0000");
                fgFounders[t + 1, 7] = m_Pop.FounderList[t].GetPotentialRetention(m_Pop.ActiveProbAssumption).ToString("0.0000");
                fgFounders[t + 1, 8] = m_Pop.FounderList[t].GetDescendants(m_Pop.ActiveProbAssumption).ToString("0.0").PadLeft(5);


                for (idx = 0; idx < tableVarsFounders.Count; idx++)
                {
                    // Flag cells are coloured through TableDisplayColor instead of holding text.
                    // Stage is an integer index into StageDescriptions, and a negative index shows
                    // "---".
                    if (tableVarsFounders[idx] == "Flag")
                        TableDisplayColor(fgFounders, t + 1, idx + 9, m_Pop.FounderList[t].Flag);
                    else if (tableVarsFounders[idx] == "Stage")
                    {
                        int stage = this.InvokeIndFunInt(m_Pop.FounderList[t], tableVarsFounders[idx]);
                        if (stage >= 0)
                            fgFounders[t + 1, idx + 9] = m_Project.Demog.StageStructure.StageDescriptions[stage];
                        else
                            fgFounders[t + 1, idx + 9] = "---";
                    }
                    else if (isKWvar(tableVarsFounders[idx]))
                        fgFounders[t + 1, idx + 9] = this.InvokeIndFunDbl(m_Pop.FounderList[t], tableVarsFounders[idx], 5);
                    else
                        fgFounders[t + 1, idx + 9] = this.InvokeIndFun(m_Pop.FounderList[t], tableVarsFounders[idx]);
                }
                // Stores the founder object itself, not text, in the last column; that column is
                // hidden and cannot be dragged.
                fgFounders[t + 1, fgFounders.Cols.Count - 1] = m_Pop.FounderList[t];
            }

            fgFounders.Cols[fgFounders.Cols.Count-1].Visible = false;
            fgFounders.Cols[fgFounders.Cols.Count - 1].AllowDragging = false;
            // Column 0 cannot be dragged either, so it stays first and frozen.
            fgFounders.Cols[0].AllowDragging = false;

            fgFounders.AutoSizeCols();

            // Writes the default filter back to the project when none is set, so later calls find
            // a saved filter.
            if (m_Project.GenTableFilterFounder == null)
                m_Project.GenTableFilterFounder = defaultFilterFounder;
            // The filter runs only when there is at least one founder row beneath the header.
            if (fgFounders.Rows.Count > 1)
                FilterTable(fgFounders, m_Project.GenTableFilterFounder, lblFoundersFilter);

            //restore the project table order
            if (m_Project.GenTableColsFounders.Count > 0)
            {
                int c;
                // Walks positions 1 up to the second-to-last column, skipping UniqueID and the
                // hidden object column. Where a visible header's variable name differs from the
                // saved name at the same position, it finds the saved column with FindCol and
                // moves it into that position. A column FindCol cannot find (result below 0) is
                // left where it is.
                for (idx = 1; idx < fgFounders.Cols.Count - 1; idx++)
                {
                    if (fgFounders.Cols[idx].Visible)
                        if (fgFounders[0, idx] != null)
                            if (m_Project.findIndVar(fgFounders[0, idx].ToString()) != m_Project.GenTableColsFounders[idx])
                            {
                                c = FindCol(fgFounders, m_Project.GenTableColsFounders[idx], 0);
                                if (c >= 0)
                                    fgFounders.Cols[c].Move(idx);
                            }
                }
            }
            // Alignment is set on every column, header cells included, after the moves are done.
            for (idx = 0; idx < fgFounders.Cols.Count; idx++)
            {
                fgFounders.Cols[idx].TextAlign = TextAlignEnum.LeftCenter;
                fgFounders.Cols[idx].TextAlignFixed = TextAlignEnum.LeftCenter;
            }

            this.fgFounders.Redraw = true;
        }
        /// <summary>
        /// For each column, maps the header text to a variable name with findIndVar and looks up
        /// "Def." plus that name. A lookup that returns the key unchanged is treated as having no
        /// definition. The result, or an empty string, is stored as user data on the header cell. A
        /// null or empty header also gets an empty string.
        /// </summary>
        private void SetToolTips(C1FlexGrid fg)
        {
            for (int c = 0; c < fg.Cols.Count; c++)
            {
                if (fg[0, c] == null || fg[0, c].ToString() == "")
                    fg.SetUserData(0, c, "");
                else
                {
                    string v = m_Project.findIndVar(fg[0, c].ToString());
                    string s = m_Project.StringLibrary.LookupValueFromKey("Def." + v);
                    if (s != "Def." + v)
                        fg.SetUserData(0, c, s);
                    else
                        fg.SetUserData(0, c, "");
                }
            }
        }

    }
}
