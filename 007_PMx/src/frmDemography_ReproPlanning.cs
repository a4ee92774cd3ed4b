/*
 * Builds and maintains the Reproductive Planning tab of the demography form. SetTabReproPlan reads
 * the demography's ReproPlan and assumptions and fills four things: the localized labels, the
 * plan's input text boxes, a flex grid of births and pairs for each projection interval, and two
 * charts (projected N, and reproductive rates against the matrix maximum and average). Each input
 * handler follows the same path: it validates a value, stores it on ReproPlan, and calls
 * UpdateReproPlan. That method recomputes the plan, redraws this tab, rebuilds the projections,
 * reruns the stochastic projections and saves to the project file. The radio buttons switch
 * ReproPlan.PlanType among calculated births, entered births and status quo, and
 * enableReproPlanGroupboxes shows the group box that matches the stored type.
 */
#region << Using >>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Demography;
using PMx;
using PMxCoreData;
using PMxWarning = PMxCoreData.PMxWarning;
using MateRx;
#endregion << Using >>

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        #region << Methods >>
        private void SetTabReproPlan()
        {
            // reproplanTab is used as an index into tabControl1.TabPages by
            // reproPlanTabLabelToggle, so a negative value means the tab is absent and nothing on
            // it is filled.
            if (reproplanTab < 0) { return; }   // disable if one doesn't exist
                                                // Report Reproduction Planning and set the labels to the current language
            reproPlanTabLabelToggle();

            // Generic stage models only ever disable the status-quo option here; nothing in this
            // method enables it again.
            if (Demog.IsGenericStages)
            { rbReproPlanUseStatusQuo.Enabled = false; }

            // Labels are localized through two libraries, PMxWarning.StringLibrary and
            // m_Project.StringLibrary, each keyed by the English text.
            rbReproPlanUseStatusQuo.Text = PMxWarning.StringLibrary.LookupValueFromKey("Use Status Quo");
            cbReproPlanningApplyToProjections.Text = m_Project.StringLibrary.LookupValueFromKey("Apply to Projections");
            lblReproPlanningProduce.Text = m_Project.StringLibrary.LookupValueFromKey("Produce");
            txtReproPlanningBirthPerYear.Text = Demog.ReproPlan.UserEnteredBirthsPerYear.ToString();
            btnReproPlanningManualGo.Text = m_Project.StringLibrary.LookupValueFromKey("Update");
            lblReproPlanStatusQuo1.Text = PMxWarning.StringLibrary.LookupValueFromKey("Use recent rates");
            // The status-quo heading is built from the form's own font, so it follows any font
            // change made to the form.
            lblReproPlanStatusQuo1.Font = new Font(this.Font, FontStyle.Italic | FontStyle.Underline);
            lblReproPlanStatusQuo2.Text = PMxWarning.StringLibrary.LookupValueFromKey("Average over last");
            lblReproPlanStatusQuo3.Text = PMxWarning.StringLibrary.LookupValueFromKey("time intervals");

            // Stage-based models (generic or age-based) use "offspring" wording, while life-table
            // models fall to the else branch and use "births" wording.
            if (Demog.IsGenericStages || Demog.IsAgeBasedStages)
            {
                rbReproPlanCalcBirthsNeeded.Text = m_Project.StringLibrary.LookupValueFromKey("Calculate offspring needed");
                rbReproPlanEnterBirths.Text = m_Project.StringLibrary.LookupValueFromKey("Enter offspring");
                label19.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring needed to increase population from a size of");
                labelBirthSexRatio.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring sex ratio:");
                label12.Text = m_Project.StringLibrary.LookupValueFromKey("Average Offspring Group Size");
                label20.Text = m_Project.StringLibrary.LookupValueFromKey("Average Offspring Groups/Interval");
                label21.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring Needed");
                label51.Text = m_Project.StringLibrary.LookupValueFromKey("# Offspring Groups Needed");
                label21.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring Needed");
                lblReproPlanningEnterBirthsManually.Text = m_Project.StringLibrary.LookupValueFromKey("Enter offspring in table above OR");
                lblReproPlanningBirthPerYear.Text = m_Project.StringLibrary.LookupValueFromKey("offspring per time interval");
                label22.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring Needed") + ":";

                // Monoecious models have no male/female split, so the two proportion boxes and
                // their labels are hidden; this method never makes them visible again.
                if (Demog.IsMonoeciousDemography)
                {
                    // then no need for offspring sex ratio
                    labelBirthSexRatio.Text = m_Project.StringLibrary.LookupValueFromKey("Offspring sex ratio:  monoecious");
                    txtReproMales.Visible = false;
                    txtReproFemales.Visible = false;
                    label16.Visible = false;
                    label17.Visible = false;
                }
            }
            else
            {
                rbReproPlanCalcBirthsNeeded.Text = PMxWarning.StringLibrary.LookupValueFromKey("Calculate births");
                rbReproPlanEnterBirths.Text = PMxWarning.StringLibrary.LookupValueFromKey("Enter births");
                lblReproPlanningBirthPerYear.Text = m_Project.StringLibrary.LookupValueFromKey("births per time interval");
                lblReproPlanningEnterBirthsManually.Text = m_Project.StringLibrary.LookupValueFromKey("Enter births in table above OR");
            }



            // Enter values into the specs
            txtReproN0.Text = m_Demog.ReproPlan.No.ToString();
            // Fixed formats are used: NTarget shows one decimal and Lambda shows four, so a lambda
            // of 1.05 is shown as "1.0500".
            txtReproNTarget.Text = m_Demog.ReproPlan.NTarget.ToString("0.0");
            txtReproLambda.Text = m_Demog.ReproPlan.Lambda.ToString("0.0000");
            txtReproDuration.Text = m_Demog.ReproPlan.DurationOfChange.ToString();
            txtBirthsNeeded.Text = m_Demog.ReproPlan.GetBirthsNeeded;
            txtReproLitterSize.Text = m_Demog.ReproPlan.LitterSize.ToString();
            txtReproLitPerYear.Text = m_Demog.ReproPlan.LittersPerYear.ToString();
            txtReproProbSuccess.Text = m_Demog.ReproPlan.ProbSuccess.ToString();

            // Litters and pairs needed are refreshed only for the calculated-births plan; under
            // the other plan types these boxes keep whatever text they last had.
            if (Demog.ReproPlan.PlanType == ReproductivePlan.ReproPlanType.CalculatedBirths)
            {
                txtLittersNeeded.Text = m_Demog.ReproPlan.GetLittersNeeded;
                txtPairsNeeded.Text = m_Demog.ReproPlan.GetPairsNeeded;
            }

            txtReproMales.Text = m_Demog.ReproPlan.PropBirthsMale.ToString();
            // The female proportion is not stored separately; it is shown as the complement of
            // PropBirthsMale, so 0.25 male gives 0.75 female.
            txtReproFemales.Text = System.Convert.ToString(1 - m_Demog.ReproPlan.PropBirthsMale);

            // clean up the screen so only the relevent portoins are active
            enableReproPlanGroupboxes();

            // write the text that reports the simulation numbers
            labelMeanCI.Text = "* " + m_Project.StringLibrary.LookupValueFromKey("Mean") + " +/- " + m_Demog.GetCI + m_Project.StringLibrary.LookupValueFromKey("% CI");

            // The grid's interval label and the first-interval heading both append the unit text
            // from GetUDACInterval.
            label10.Text = m_Project.StringLibrary.LookupValueFromKey("time interval") + " (" + m_Demog.DemoAssumptions.GetUDACInterval() + ")";
            labelReproNeeds.Text = m_Project.StringLibrary.LookupValueFromKey("Reproductive Needs for First Time Interval") + " (" + m_Demog.DemoAssumptions.GetUDACInterval() + ")";

            // Show the users the table of reproductive needs over time
            // ====================================================
            cbReproPlanningApplyToProjections.Checked = Demog.DemoAssumptions.IsReproPlanApplyToProjections;

            #region - Create Reproductive Planning Table -
            {
                // Add some styles     
                CellStyle csNormal = fgReproPlanBirths.Styles.Add("ReproPlanNormal");
                // Four named styles are created: plain cells, bold cells (for intervals whose
                // projected mx exceeds the maximum), and plain and bold variants of the grey
                // fixed-column look.
                csNormal.Font = new Font(this.Font, FontStyle.Regular);
                CellStyle csBold = fgReproPlanBirths.Styles.Add("ReproPlanBold");
                csBold.Font = new Font(this.Font, FontStyle.Bold);
                // In the generic layout the total-births column is column 2, which carries the
                // fixed-column look, so its bold style gets the same grey background and border.
                if (m_Demog.IsGenericStages)
                {
                    csBold.BackColor = System.Drawing.Color.WhiteSmoke;
                    csBold.Border.Color = System.Drawing.Color.DarkGray;
                }
                // style for the two first cells
                CellStyle csFixedColumns = fgReproPlanBirths.Styles.Add("ReproPlanFixedColumns");
                csFixedColumns.BackColor = System.Drawing.Color.WhiteSmoke;
                csFixedColumns.Border.Color = System.Drawing.Color.DarkGray;
                CellStyle csFixedColumnsBold = fgReproPlanBirths.Styles.Add("ReproPlanFixedColumnsBold");
                csFixedColumnsBold.BackColor = System.Drawing.Color.WhiteSmoke;
                csFixedColumnsBold.Border.Color = System.Drawing.Color.DarkGray;
                csFixedColumnsBold.Font = new Font(this.Font, FontStyle.Bold);

                // Specify the table characteristics - Columns
                if (m_Demog.IsGenericStages)
                {
                    // Offspring types are stage indices, taken from the monoecious stages or the
                    // female stages; each index picks a stage description and a slot in
                    // UseTheseTotalStageBirths.
                    List<int> listOfTypes = new List<int>();
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        listOfTypes = m_Demog.MonoeciousGenericStages.ListOfOffspringTypes();
                    }
                    else
                    {
                        listOfTypes = m_Demog.FemaleGenericStages.ListOfOffspringTypes();
                    }

                    // Generic layout: column 0 holds the interval, column 1 pairs, column 2 the
                    // total, then one column per offspring type, so 2 offspring types give 5
                    // columns. There is a header row plus ProjectNUnits+1 data rows, so 10 units
                    // give 12 rows.
                    fgReproPlanBirths.Cols.Count = listOfTypes.Count + 3;
                    fgReproPlanBirths.Cols.Fixed = 1;
                    fgReproPlanBirths.Cols.Frozen = 2;
                    fgReproPlanBirths.Rows.Fixed = 1;
                    fgReproPlanBirths.Rows.Count = m_Demog.DemoAssumptions.ProjectNUnits + 2;
                    // The column-0 header is the unit name with its first letter uppercased and
                    // its last character dropped. For example "years" becomes "Years" and then,
                    // after the copy loop stops one character short, "Year".
                    string str = m_Demog.DemoAssumptions.UDACUnit.ToString();
                    str = char.ToUpper(str[0]) + str.Substring(1);
                    char[] sc = str.ToCharArray();
                    str = sc[0].ToString();
                    for (int j = 1; j < sc.Length - 1; j++)
                    {
                        str = str + sc[j].ToString();
                    }
                    fgReproPlanBirths[0, 0] = m_Project.StringLibrary.LookupValueFromKey(str);
                    fgReproPlanBirths[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Pairs");
                    fgReproPlanBirths[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Total");
                    // Column j shows the description of offspring type listOfTypes[j-3]; the
                    // offset of 3 skips the interval, pairs and total columns.
                    for (int j = 3; j < fgReproPlanBirths.Cols.Count; j++)
                    {
                        fgReproPlanBirths[0, j] = m_Demog.StageStructure.StageDescriptions[listOfTypes[j - 3]];
                    }
                    // lock each new column
                    for (int j = 3; j < fgReproPlanBirths.Cols.Count; j++)
                    {
                        // Per-stage columns are editable only while the enter-births radio is
                        // checked. This reads the radio rather than ReproPlan.PlanType, so
                        // enableReproPlanGroupboxes must already have synced the radios.
                        if (rbReproPlanEnterBirths.Checked)
                        {
                            fgReproPlanBirths.Cols[j].AllowEditing = true;
                        }
                        else
                        {
                            fgReproPlanBirths.Cols[j].AllowEditing = false;
                        }
                    }

                    // Only columns 1 and 2 (pairs and total) get the grey look here; column 0 is
                    // the grid's fixed column.
                    for (int j = 1; j <= 2; j++)
                    {
                        fgReproPlanBirths.Cols[j].Style = csFixedColumns;
                    }
                }
                else
                {
                    // Life-table and age-based layout: column 0 holds the interval, column 1
                    // births, column 2 pairs. Only the births column can be edited, and only when
                    // the plan type is EnteredBirths.
                    fgReproPlanBirths.Cols.Count = 3;
                    fgReproPlanBirths.Rows.Count = m_Demog.DemoAssumptions.ProjectNUnits + 2;
                    fgReproPlanBirths[0, 0] = m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString());
                    fgReproPlanBirths[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Births");
                    fgReproPlanBirths[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Pairs");
                    fgReproPlanBirths.Cols[1].AllowEditing = (Demog.ReproPlan.PlanType == ReproductivePlan.ReproPlanType.EnteredBirths);
                }

                // Push the reproductive needs into the table
                double MaxMx = 0;
                if (m_Demog.IsGenericStages && m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.MonoeciousGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsGenericStages && !m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.FemaleGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsAgeBasedStages && m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.MonoeciousAgeBasedStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsAgeBasedStages && !m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.FemaleAgeBasedStages.GetMaxMxPerProjectionInterval();
                }
                else if (!m_Demog.IsGenericStages && !m_Demog.IsAgeBasedStages)
                {
                    MaxMx = m_Demog.FemaleModelLT.MaxMx;
                }

                // The loop bound is inclusive, so intervals 0..ProjectNUnits fill rows
                // 1..ProjectNUnits+1, matching the row count set above.
                for (int i = 0; i <= m_Demog.DemoAssumptions.ProjectNUnits; i++)
                {
                    int j = i + 1;
                    // k is the births/total column and l is the pairs column. The generic layout
                    // swaps them (total in 2, pairs in 1) compared with the other layout (births
                    // in 1, pairs in 2).
                    int k = 1;
                    if (m_Demog.IsGenericStages) { k = 2; }
                    int l = 2;
                    if (m_Demog.IsGenericStages) { l = 1; }

                    fgReproPlanBirths[j, 0] = m_Demog.ReproPlan.Year[i];
                    fgReproPlanBirths[j, k] = m_Demog.ReproPlan.UseTheseTotalBirths[i].ToString("0.0");
                    fgReproPlanBirths[j, l] = m_Demog.ReproPlan.PairsNeeded[i].ToString("0.0");

                    // The births cell is bolded when the plan needs a higher rate than the model's
                    // maximum. For example, MaxMx 0.4 and MxProjected[i] 0.55 give a bold cell,
                    // while 0.3 gives a plain one. Only column k is restyled.
                    if (m_Demog.ReproPlan.MxProjected[i] > MaxMx)
                    {
                        // mark the cell in bold
                        if (m_Demog.IsGenericStages)
                        {
                            fgReproPlanBirths.SetCellStyle(j, k, csFixedColumnsBold);
                        }
                        else
                        {
                            fgReproPlanBirths.SetCellStyle(j, k, csBold);
                        }
                    }
                    else
                    {
                        if (m_Demog.IsGenericStages)
                        {
                            fgReproPlanBirths.SetCellStyle(j, k, csFixedColumns);
                        }
                        else
                        {
                            fgReproPlanBirths.SetCellStyle(j, k, csNormal);
                        }
                    }
                    // end of check for bolding over the max mx

                    // for generic stages calulate and push in the number of each type of offspring
                    if (m_Demog.IsGenericStages)
                    {
                        // Per-type births for row j go into columns 3 onward, in the same order as
                        // the header loop, so header and value columns line up.
                        List<int> listOfTypes = new List<int>();
                        if (m_Demog.IsMonoeciousDemography)
                        {
                            listOfTypes = m_Demog.MonoeciousGenericStages.ListOfOffspringTypes();
                        }
                        else
                        {
                            listOfTypes = m_Demog.FemaleGenericStages.ListOfOffspringTypes();
                        }

                        for (int j1 = 0; j1 < listOfTypes.Count; j1++)
                        {
                            fgReproPlanBirths[j, j1 + 3] = m_Demog.ReproPlan.UseTheseTotalStageBirths[i][listOfTypes[j1]].ToString("0.0");
                        }
                    }
                }

                // format the numbers
                fgReproPlanBirths.AutoSizeCols();
                // Every column, both header and data cells, is centred after the widths are sized
                // to content.
                for (int i = 0; i < fgReproPlanBirths.Cols.Count; i++)
                {
                    fgReproPlanBirths.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                    fgReproPlanBirths.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
                }

                // Under the "Lite" customization column 2 is hidden. That is the total column in
                // the generic layout and the pairs column in the other layout.
                if (PMxProject.PMxCustoms == "Lite")
                {
                    fgReproPlanBirths.Cols[2].Visible = false;
                }
                else
                {
                    fgReproPlanBirths.Cols[2].Visible = true;
                }
            }
            #endregion

            // plotX is declared outside both chart regions because the N chart and the mx chart
            // share the same interval x-values.
            List<double> plotX = new List<double>();

            #region - Create Reproductive Planning chart -
            {
                // create the numbers to plot
                List<double> plotY = new List<double>();

                // Projected N is plotted at each of the ProjectNUnits+1 intervals, with the y-axis
                // running from 0 to the largest projected N.
                for (int i = 0; i < m_Demog.DemoAssumptions.ProjectNUnits + 1; i++)
                {
                    plotX.Add(m_Demog.ReproPlan.Year[i]);
                    plotY.Add(m_Demog.ReproPlan.NProjected[i]);
                }
                PMxChart.DoPlot(chartRepro, m_Project.StringLibrary.LookupValueFromKey("Projected N"), m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()),
                    "N", 0, PMxChart.ListMax(plotY), plotX, plotY);
            }
            #endregion

            #region - Create Reproductive Rates chart -
            {
                string titleMx = PMxWarning.StringLibrary.LookupValueFromKey("Plan's Reproductive Rates");
                string xMx = PMxWarning.StringLibrary.LookupValueFromKey(Demog.DemoAssumptions.UDACUnit.ToString());
                string yMx = "Rate";
                List<string> seriesNames = new List<string>();
                string strSeries = "";

                // The three series names are added to seriesNames in the order max, average,
                // projected. The text built alongside names each series' colour in that same
                // order, followed by a note on where each rate comes from.
                string mxSeries1 = "";
                if (m_Demog.IsMonoeciousDemography)
                { mxSeries1 = PMxWarning.StringLibrary.LookupValueFromKey("Max Mx"); }
                else
                { mxSeries1 = PMxWarning.StringLibrary.LookupValueFromKey("Max Female Mx"); }
                seriesNames.Add(mxSeries1);
                strSeries = PMxWarning.StringLibrary.LookupValueFromKey("red") + " - " + mxSeries1 + Environment.NewLine;

                string mxSeries2 = "";
                if (m_Demog.IsMonoeciousDemography)
                { mxSeries2 = PMxWarning.StringLibrary.LookupValueFromKey("Ave Mx"); }
                else
                { mxSeries2 = PMxWarning.StringLibrary.LookupValueFromKey("Ave Female Mx"); }
                seriesNames.Add(mxSeries2);
                strSeries = strSeries + PMxWarning.StringLibrary.LookupValueFromKey("blue") + " - " + mxSeries2 + Environment.NewLine;

                string mxSeries3 = "";
                if (m_Demog.IsMonoeciousDemography)
                { mxSeries3 = PMxWarning.StringLibrary.LookupValueFromKey("Projected Mx"); }
                else
                { mxSeries3 = PMxWarning.StringLibrary.LookupValueFromKey("Projected Female Mx"); }
                seriesNames.Add(mxSeries3);
                strSeries = strSeries + PMxWarning.StringLibrary.LookupValueFromKey("black") + " - " + mxSeries3 + Environment.NewLine + Environment.NewLine;
                strSeries = strSeries + PMxWarning.StringLibrary.LookupValueFromKey("Max and Ave Mx are from the projection matrix; Projected Mx is from the table above.") + Environment.NewLine + Environment.NewLine;

                // Any warning text produced by the plan is appended after the legend text in the
                // same box.
                if (Demog.ReproPlan.MxWarning != "")
                {
                    strSeries += Demog.ReproPlan.MxWarning;
                }

                txtReproPlanMxWarning.Text = strSeries;

                // get the mx values to plot and create the matrix of mxes to plot - type  List<List<double>>
                double plotMxMax = 0;
                if (m_Demog.IsGenericStages && m_Demog.IsMonoeciousDemography)
                {
                    plotMxMax = m_Demog.MonoeciousGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsGenericStages && !m_Demog.IsMonoeciousDemography)
                {
                    plotMxMax = m_Demog.FemaleGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsAgeBasedStages && m_Demog.IsMonoeciousDemography)
                {
                    plotMxMax = m_Demog.MonoeciousAgeBasedStages.GetMaxMxPerProjectionInterval();
                }
                else if (m_Demog.IsAgeBasedStages && !m_Demog.IsMonoeciousDemography)
                {
                    plotMxMax = m_Demog.FemaleAgeBasedStages.GetMaxMxPerProjectionInterval();
                }
                else if (!m_Demog.IsGenericStages && !m_Demog.IsAgeBasedStages)
                {
                    plotMxMax = m_Demog.FemaleModelLT.MaxMx;
                }

                double plotMxMean = 0;
                if (m_Demog.IsGenericStages && m_Demog.IsMonoeciousDemography)
                {
                    plotMxMean = m_Demog.MonoeciousGenericStages.GetAverageMx();
                }
                else if (m_Demog.IsGenericStages && !m_Demog.IsMonoeciousDemography)
                {
                    plotMxMean = m_Demog.FemaleGenericStages.GetAverageMx();
                }
                else if (m_Demog.IsAgeBasedStages && m_Demog.IsMonoeciousDemography)
                {
                    plotMxMean = m_Demog.MonoeciousAgeBasedStages.GetAverageMx();
                }
                else if (m_Demog.IsAgeBasedStages && !m_Demog.IsMonoeciousDemography)
                {
                    plotMxMean = m_Demog.FemaleAgeBasedStages.GetAverageMx();
                }
                else if (!m_Demog.IsGenericStages && !m_Demog.IsAgeBasedStages)
                {
                    // For life-table models the average mx is taken over the female breeding-age
                    // range, from BreedingAges.from to BreedingAges.to.
                    plotMxMean = Demog.FemaleModelLT.GetAverageMx(Demog.FemaleModelLT.BreedingAges.from, Demog.FemaleModelLT.BreedingAges.to);
                }

                List<double> theseMxMax = new List<double>();
                List<double> theseMxMean = new List<double>();
                List<double> theseMxCurrent = new List<double>();
                // The maximum and average are constants repeated once per interval, so they draw
                // as flat reference lines beside the projected mx series.
                for (int i = 0; i < Demog.ReproPlan.UseTheseTotalBirths.Length; i++)
                {
                    theseMxMax.Add(plotMxMax);
                    theseMxMean.Add(plotMxMean);
                    theseMxCurrent.Add(Demog.ReproPlan.MxProjected[i]);
                }

                PMxChart.DoPlotMX(chartReproPlanMx, titleMx, xMx, yMx, plotX, theseMxMax, theseMxMean, theseMxCurrent, seriesNames);
            }
            #endregion
        }

        // clean up the screen so only the relevent portoins are active
        private void enableReproPlanGroupboxes()
        {
            // Each plan type enables exactly one of the three group boxes, hides the other two,
            // and checks only the matching radio. This is how the screen is put back in line with
            // a plan type loaded or set elsewhere.
            if (Demog.ReproPlan.PlanType == ReproductivePlan.ReproPlanType.CalculatedBirths)
            {
                gbReproPlanCalBirths.Enabled = true;
                gbReproPlanningManual.Visible = false;
                gbReproPlanningManual.Enabled = false;
                gbReproPlanStatusQuo.Visible = false;
                gbReproPlanStatusQuo.Enabled = false;
                rbReproPlanCalcBirthsNeeded.Checked = true;
                rbReproPlanEnterBirths.Checked = false;
                rbReproPlanUseStatusQuo.Checked = false;
            }
            else if (Demog.ReproPlan.PlanType == ReproductivePlan.ReproPlanType.EnteredBirths)
            {
                gbReproPlanCalBirths.Enabled = false;
                gbReproPlanningManual.Visible = true;
                gbReproPlanningManual.Enabled = true;
                gbReproPlanStatusQuo.Enabled = false;
                gbReproPlanStatusQuo.Visible = false;
                rbReproPlanCalcBirthsNeeded.Checked = false;
                rbReproPlanEnterBirths.Checked = true;
                rbReproPlanUseStatusQuo.Checked = false;
            }
            else
            {
                gbReproPlanCalBirths.Enabled = false;
                gbReproPlanningManual.Visible = false;
                gbReproPlanningManual.Enabled = false;
                gbReproPlanStatusQuo.Visible = true;
                gbReproPlanStatusQuo.Enabled = true;
                rbReproPlanCalcBirthsNeeded.Checked = false;
                rbReproPlanEnterBirths.Checked = false;
                rbReproPlanUseStatusQuo.Checked = true;
            }

        }

        private void reproPlanTabLabelToggle()
        {
            // The tab title is re-localized; the caller must have checked that reproplanTab is a
            // valid page index.
            tabControl1.TabPages[reproplanTab].Text = m_Project.StringLibrary.LookupValueFromKey("Reproductive Planning");
        }

        /// <summary>
        /// IsUsingSavedData is cleared before GetReproPlan runs. SetTabReproPlan comes after
        /// GetReproPlan so the tab shows the values just produced. The projections are rebuilt, and
        /// the stochastic run follows, before the settings are written last.
        /// </summary>
        private void UpdateReproPlan()
        {
            m_Demog.ReproPlan.IsUsingSavedData = false;

            // re-get the birth inputs
            m_Demog.ReproPlan.GetReproPlan();

            // Update the labels for this screen
            SetTabReproPlan();

            //Rebuild the demography and projections to include the revised fertility
            Demog.UpdateProjections();
            this.UpdateProjectionsTab();

            RunAndPlotStochasticProjections(false);

            // save these values to the project file
            m_Demog.ReproPlan.WriteReproSettingsToProjectFile();
        } // end of update reproductive plan
        #endregion << Methods >>

        #region << Event Handler >>
        /// <summary>
        /// While strings are being edited, a click is passed to editPMxBtn, and if that returns
        /// true the click goes no further. A null sender always skips that check and restores the
        /// default plan parameters.
        /// </summary>
        private void btnDefaultsReproPlan_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender))
                {
                    return;
                }
            }

            // This recipro plan is now saved in the project file
            // ==================================================
            m_Demog.ReproPlan.GetDefaultPlanParams(m_Demog);
            UpdateReproPlan();
        } // end of btnDefaultsReproPlan_Click        
        
        /// <summary>
        /// Every numeric Leave handler follows one pattern: it checks IsNumeric, converts, stores
        /// the value on ReproPlan and rebuilds everything. On bad text it shows the bad-data
        /// message and leaves both the plan and the text box unchanged.
        /// </summary>
        private void txtReproN0_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproN0.Text))
            {
                // This recipro plan is now saved in the project file
                // ==================================================
                m_Demog.ReproPlan.No = System.Convert.ToDouble(txtReproN0.Text);
                UpdateReproPlan();
            } // end of txtReproN0.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproN0_Leave
        
        private void txtReproNTarget_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproNTarget.Text))
            {
                // This recipro plan is now saved in the project file
                // ==================================================
                m_Demog.ReproPlan.NTarget = System.Convert.ToDouble(txtReproNTarget.Text);
                UpdateReproPlan();
            } // end of txtReproNTarget.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproNTarget_Leave
        
        private void txtReproLambda_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproLambda.Text))
            {
                m_Demog.ReproPlan.Lambda = Convert.ToDouble(txtReproLambda.Text);
                UpdateReproPlan();
            } // end of txtReproLambda.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproLambda_Leave
        
        private void txtReproDuration_Leave(object sender, System.EventArgs e)
        {
            int duration;
            // Both tests must pass; int.TryParse supplies the stored value, so duration only ever
            // receives a whole number.
            if (IsNumeric(txtReproDuration.Text) && int.TryParse(txtReproDuration.Text, out duration))
            {
                // Duration is parsed as an integer; a numeric but fractional entry is reported
                // as bad data.
                m_Demog.ReproPlan.DurationOfChange = duration;
                UpdateReproPlan();
            } // end of txtReproDuration.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproDuration_Leave
        
        private void txtReproMales_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproMales.Text))
            {
                // Only the male proportion is stored; the female box is rewritten as 1 minus this
                // value when UpdateReproPlan redraws the tab. No 0–1 range check is made here.
                m_Demog.ReproPlan.PropBirthsMale = System.Convert.ToDouble(txtReproMales.Text);
                UpdateReproPlan();
            } // end of txtReproMales.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproMales_Leave

        private void txtReproLitterSize_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproLitterSize.Text))
            {
                m_Demog.ReproPlan.LitterSize = System.Convert.ToDouble(txtReproLitterSize.Text);
                UpdateReproPlan();
            } // end of txtReproLitterSize.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproLitterSize_Leave
        
        private void txtReproLitPerYear_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproLitPerYear.Text))
            {
                m_Demog.ReproPlan.LittersPerYear = System.Convert.ToDouble(txtReproLitPerYear.Text);
                UpdateReproPlan();
            } // end of txtReproLitPerYear.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproLitPerYear_Leave
        
        private void txtReproProbSuccess_Leave(object sender, System.EventArgs e)
        {
            if (IsNumeric(txtReproProbSuccess.Text))
            {
                m_Demog.ReproPlan.ProbSuccess = System.Convert.ToDouble(txtReproProbSuccess.Text);
                UpdateReproPlan();
            } // end of txtReproProbSuccess.Leave
            else
            {
                badData.DisplayMessage();
            }
        } // end of txtReproProbSuccess_Leave

        /// <summary>
        /// This handler reads all three radio buttons, not just its own, to decide the plan type.
        /// While strings are being edited it does nothing at all.
        /// </summary>
        private void rbReproPlanCalcBirthsNeeded_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                // this is a free flowing list and when misspellings or localizations are made
                // the following code auto saves the string with out having to save it first
                return;
            }
            Cursor.Current = Cursors.WaitCursor;

            // RadioButton.ToString ends with "Checked: True" or "Checked: False". Events from the
            // button being unchecked are dropped, so a switch between radios is acted on once, by
            // the newly checked button.
            if (sender.ToString().Contains("False"))
            {
                // Ignore the events from setting to false
                return;
            }
            if (rbReproPlanCalcBirthsNeeded.Checked)
            {
                m_Demog.ReproPlan.PlanType = ReproductivePlan.ReproPlanType.CalculatedBirths;
                UpdateReproPlan();
            }
            else if (rbReproPlanEnterBirths.Checked)
            {
                // Switching to entered births does not rebuild the plan; it only shows the manual
                // group box and unlocks the births cells. Recalculation waits until the user
                // enters values.
                m_Demog.ReproPlan.PlanType = ReproductivePlan.ReproPlanType.EnteredBirths;
                // nothing need happen until the user chooses what to say about births
                enableReproPlanGroupboxes();
                // unlock the cells if they were in the old generic format
                initializeEnterManual();
            }
            else
            {
                // StatusQuoIntervals is assigned before GetStatusQuoMx is called, the same order
                // used in btnReproPlanStatusQuoGo_Click. Convert.ToInt32 here is not wrapped in a
                // try block.
                m_Demog.ReproPlan.PlanType = ReproductivePlan.ReproPlanType.StatusQuo;
                enableReproPlanGroupboxes();
                // Update the status quo intervals
                m_Demog.ReproPlan.StatusQuoIntervals = System.Convert.ToInt32(txtReproPlanStatusQuo.Text);
                // Get the status quo birth rate
                m_Demog.ReproPlan.StatusQuoMx = m_Demog.ReproPlan.GetStatusQuoMx();
                UpdateReproPlan();
            }

            Cursor.Current = Cursors.Default;
        } // end of reproPlanning Radio button checked changed

        private void initializeEnterManual()
        {
            // iColStart is the births column: 1 in the other layout, 2 (total) in the generic
            // layout, where the editable per-type columns start one column further right, at 3.
            int iColStart = 1;
            if (m_Demog.IsGenericStages) { iColStart = 2; }

            if (Demog.IsGenericStages)
            {
                // When changing to generic stages, there are possibly three (generic) or more (new stage definition) earlier columns.
                for (int j = iColStart + 1; j < fgReproPlanBirths.Cols.Count; j++)
                {
                    if (rbReproPlanEnterBirths.Checked)
                    {
                        fgReproPlanBirths.Cols[j].AllowEditing = true;
                    }
                    else
                    {
                        fgReproPlanBirths.Cols[j].AllowEditing = false;
                    }
                }
            }
            else
            {
                if (rbReproPlanEnterBirths.Checked)
                {
                    fgReproPlanBirths.Cols[iColStart].AllowEditing = true;
                }
                else
                {
                    fgReproPlanBirths.Cols[iColStart].AllowEditing = false;
                }
            }
            // save these values to the project file
            Demog.WriteDemogSettingstoProjectFile();

            // Settings are saved to the project file before the tab title is re-localized.
            reproPlanTabLabelToggle();
        }

        /// <summary>
        /// Same string-edit routing as the defaults button. A null sender skips it.
        /// </summary>
        private void btnReproPlanStatusQuoGo_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender))
                {
                    return;
                }
            }

            // The catch covers both the integer conversion and the whole UpdateReproPlan call, so
            // any failure in either is reported as bad data.
            try
            {
                // Update the status quo intervals
                m_Demog.ReproPlan.StatusQuoIntervals = System.Convert.ToInt32(txtReproPlanStatusQuo.Text);
                // Get the status quo birth rate
                m_Demog.ReproPlan.StatusQuoMx = m_Demog.ReproPlan.GetStatusQuoMx();

                UpdateReproPlan();
            }
            catch
            {
                badData.DisplayMessage();
            }
        } // end of status quoGo

        private void btnReproPlanningManualGo_Click(object sender, System.EventArgs e)
        {
            // A failed conversion of the births text, or any failure while filling the arrays or
            // updating, shows the bad-data message instead of throwing.
            try
            {
                // Use the entered births for every time interval
                double totalBirths = System.Convert.ToDouble(txtReproPlanningBirthPerYear.Text);
                // The entered value is stored so that SetTabReproPlan writes it back into the same
                // text box on the next redraw.
                Demog.ReproPlan.UserEnteredBirthsPerYear = totalBirths;
                // The loop bound is inclusive, so intervals 0..YearToProject all receive the same
                // total. The total is split by PropBirthsMale: 10 births with 0.4 male give 4 male
                // and 6 female.
                for (int i = 0; i <= Demog.ReproPlan.YearToProject; i++)
                {
                    Demog.ReproPlan.UseTheseTotalBirths[i] = totalBirths;
                    Demog.ReproPlan.UseTheseMaleBirths[i] = totalBirths * Demog.ReproPlan.PropBirthsMale;
                    Demog.ReproPlan.UseTheseFemaleBirths[i] = totalBirths * (1 - Demog.ReproPlan.PropBirthsMale);
                    //for generic stages status quo and data table are the same data.
                    if (Demog.IsGenericStages)
                    {
                        List<int> listOfTypes = new List<int>();
                        if (m_Demog.IsMonoeciousDemography)
                        {
                            listOfTypes = m_Demog.MonoeciousGenericStages.ListOfOffspringTypes();
                        }
                        else
                        {
                            listOfTypes = m_Demog.FemaleGenericStages.ListOfOffspringTypes();
                        }

                        // Births are shared equally among offspring types. For example, 10 births
                        // over 4 types give 2.5 each, split 1.0 male and 1.5 female at 0.4 male.
                        // With no types the division is never used because the inner loop does not
                        // run.
                        double evenlyDistributedBirths = totalBirths / listOfTypes.Count;
                        for (int j = 0; j < listOfTypes.Count; j++)
                        {
                            Demog.ReproPlan.UseTheseTotalStageBirths[i][listOfTypes[j]] = evenlyDistributedBirths;
                            Demog.ReproPlan.UseTheseMaleStageBirths[i][listOfTypes[j]] = evenlyDistributedBirths * Demog.ReproPlan.PropBirthsMale;
                            Demog.ReproPlan.UseTheseFemaleStageBirths[i][listOfTypes[j]] = evenlyDistributedBirths * (1 - Demog.ReproPlan.PropBirthsMale);
                        }
                    }
                }

                // now update everything
                UpdateReproPlan();
            }
            catch
            {
                badData.DisplayMessage();
            }
        } // end of manual use of status quo

        /// <summary>
        /// This does nothing while strings are being edited. Otherwise it only changes whether the
        /// plan feeds the projections; the plan itself is not recomputed, so UpdateReproPlan is not
        /// called.
        /// </summary>
        private void cbReproPlanningApplyToProjections_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                // this is a free flowing list and when misspellings or localizations are made
                // the following code auto saves the string with out having to save it first
                return;
            }
            // The flag is stored before the projections are rebuilt, so the rebuild, the
            // projections tab, the overall stats and the stochastic run all see the new setting.
            // The settings are saved last.
            Demog.DemoAssumptions.IsReproPlanApplyToProjections = cbReproPlanningApplyToProjections.Checked;
            reproPlanTabLabelToggle();
            Demog.UpdateProjections();
            this.UpdateProjectionsTab();
            UpdateOverallStats();
            // Could update individual graphs, but wanted Users to be able to see that the projections had changed.
            RunAndPlotStochasticProjections(false);

            // save these values to the project file
            Demog.WriteDemogSettingstoProjectFile();
        } // cbReproPlanningAssumptionsChanged
        #endregion << Event Handler >>
    }
}
