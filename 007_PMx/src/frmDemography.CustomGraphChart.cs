/*
 * Rebuilds the custom graph in chartGraphs from the current state of the form's check boxes and
 * radio buttons. In life-table mode it takes one column, chosen through rbList, from each selected
 * life table and plots it against age classes. Otherwise it takes census series chosen by the
 * boxes for the active census type, split by the categories in cbList, and plots them against
 * census years from a chosen start year. Series build up in yValues, with legend names in
 * variableNames, and a final step draws them as a line, bar or bar-and-line graph through
 * PMxChart. Invalid or empty selections return early, either hiding the chart or showing a
 * PMxWarning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using System.Drawing.Drawing2D;
using Demography;
using PMx;

using PMxCoreData;

namespace PMx
{
    /// <summary> Demography Form </summary>
    public partial class frmDemography : Form
    {
        #region "Graphs Demography"

        /// <summary>
        /// Reads the selection controls and assembles x values, y series, legend names, title and
        /// axis labels, then makes one of three PMxChart drawing calls. No early return draws a new
        /// plot. Some hide chartGraphs, some leave it as it was, and the bar-count limit calls
        /// customGraphClear first.
        /// </summary>
        private void chartCustomGraph()
        {

            // When doMethod is false the whole redraw is skipped and no control is touched.
            if (!doMethod) return;

            // Holds one inner list per plotted series, in the order the series are added, and
            // PMxChart receives it together with variableNames for the legend. In the census
            // branch each series and its name are added side by side, so index i in both lists
            // refers to the same series.
            List<List<Double>> yValues = new List<List<double>>();

            // Holds the legend names for the series and is passed to PMxChart alongside yValues.
            List<string> variableNames = new List<string>();

            // Holds the x values shared by all series: age-class values in life-table mode, census
            // years trimmed to the start year in census mode.
            List<double> xValues = new List<double>();

            // Filled only just before the bar and bar-and-line calls, where the x values are
            // passed as text labels produced by yearsToStrings.
            List<string> yearStrYvalues = new List<string>();
            // Axis labels are set by whichever branch builds the data, and the bar-and-line view
            // replaces yLbl with N.
            string xLbl = "";
            string yLbl = "";

            // In census mode the title is built from checkbox texts; in life-table mode it is the
            // text of the chosen radio button.
            string graphTitle = "";
            // Holds the comma-separated texts of the checked cbList boxes, appended to the census
            // title after the looked-up word for "for".
            string listCategories = "";

            // Index of the first checked radio button in rbList. It picks the life-table column
            // and supplies the title and y label, and it stays 0 when none of the first ten
            // buttons is checked.
            int choiceNumber = 0;

            // The two modes give cbList different meanings. Here boxes 0 and 1 pick actual and
            // model tables and boxes 2 and 3 pick male and female. In census mode the four boxes
            // pick which total, male, female and unknown series are added.
            if (rbGraphsLifeTableType.Checked)
            {
                yValues.Clear();
                variableNames.Clear();
                xValues.Clear();

                // At least one of actual or model must be checked, and, in the next test, at least
                // one of male or female. Otherwise nothing is plotted, and these two returns leave
                // the chart's visibility unchanged.
                if (!cbList[0].Checked && !cbList[1].Checked) return;

                if (!cbList[2].Checked && !cbList[3].Checked) return;


                // A column radio button must be checked before anything is drawn. With none
                // checked, the chart is hidden rather than left showing an older plot.
                Boolean rbChecked = false;
                foreach (System.Windows.Forms.RadioButton rb in rbList)
                {
                    if (rb.Checked == true)
                    {
                        rbChecked = true;
                        break;
                    }
                }
                if (!rbChecked)
                {
                    chartGraphs.Visible = false;
                    return;
                }
                else
                {
                    chartGraphs.Visible = true;
                }

                // Graph the checked item
                List<LifeTableType> obList = new List<LifeTableType>();

                // Tables are collected in a fixed order: male actual, female actual, male model,
                // female model. Each legend name is added at the same moment as its table, so
                // names follow that order. Example: actual and model with female only gives
                // FemaleActualLT, then FemaleModelLT.
                if (cbList[0].Checked)
                {
                    if (cbList[2].Checked)
                    {
                        // Male Actual
                        obList.Add(m_Demog.MaleActualLT);
                        // The legend text is the string library's value for the key, not the key
                        // itself.
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Male Actual"));
                    }
                    if (cbList[3].Checked)
                    {
                        // Female Actual
                        obList.Add(m_Demog.FemaleActualLT);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Female Actual"));
                    }
                }
                if (cbList[1].Checked)
                {
                    if (cbList[2].Checked)
                    {
                        // Male Model
                        obList.Add(m_Demog.MaleModelLT);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Male Model"));
                    }
                    if (cbList[3].Checked)
                    {
                        // Female Model
                        obList.Add(m_Demog.FemaleModelLT);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Female Model"));
                    }
                }

                // Maps the checked button to a column, following the switch below: 0 Lx or LMidx,
                // 1 Mx, 2 Px or PMidx, 3 Qx, 4 Ex, 5 Vx, 6 Cx, 7 LxMx, 8 RiskMortality, 9
                // RiskFecundity. Only indexes 0 to 9 are examined, so a checked button beyond them
                // leaves choiceNumber at 0.
                for (int i = 0; i < 10; i++)
                {
                    if (rbList[i].Checked == true)
                    {
                        choiceNumber = i;
                        break;
                    }
                }

                // The confidence-interval box is shown only for detailed output and enabled only
                // for the first column. Disabling it does not uncheck it, but the CI series are
                // built only inside case 0, so other columns never receive them.
                cbShowLxCIs.Visible = m_Demog.DemoAssumptions.IsDetailedOutput;
                cbShowLxCIs.Enabled = choiceNumber == 0 ? true : false;

                // Created once and used by the Ex check inside the loop.
                PMxWarning pmxWarning = new PMxWarning();


                // Each selected table adds one series for the chosen column. In case 0 with CIs
                // requested it adds two more right after it. Example: two tables with CIs give six
                // series, three per table.
                foreach (LifeTableType lt in obList)
                {
                    switch (choiceNumber)
                    {
                        case 0:
                            // With the continuous birth flow, midpoint columns (LMidx, PMidx) are
                            // plotted instead of Lx and Px.
                            if (m_Demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                                yValues.Add(lt.LMidx);
                            else
                                yValues.Add(lt.Lx);
                            // The lower and upper bounds come from Lx_CI for each index of lt.Lx.
                            // They are appended as two extra series under the names Lower CI and
                            // Upper CI.
                            if (cbShowLxCIs.Checked == true)
                            {
                                List<double> smallCIs = new List<double>();
                                List<double> bigCIs = new List<double>();

                                for (int j = 0; j < lt.Lx.Count; j++)
                                {
                                    smallCIs.Add(lt.Lx_CI("Lower", j));
                                    bigCIs.Add(lt.Lx_CI("Upper", j));
                                }
                                yValues.Add(smallCIs);
                                variableNames.Add("Lower CI");
                                yValues.Add(bigCIs);
                                variableNames.Add("Upper CI");
                            }
                            break;
                        // Case labels are not in index order: case 1 (Mx) comes after case 3. This
                        // does not change which index maps to which column.
                        case 2:
                            if (m_Demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                                yValues.Add(lt.PMidx);
                            else
                                yValues.Add(lt.Px);
                            break;
                        case 3:
                            yValues.Add(lt.Qx);
                            break;
                        case 1:
                            yValues.Add(lt.Mx);
                            break;
                        case 4:
                            // Ex cannot be drawn for an infinite life table. The warning
                            // aborts the whole redraw, so no other selected table is drawn either.
                            if (lt.LTDuration == DemoEnums.LifeTableDuration.infinite)
                            {
                                // The chart was already made visible above, so after the warning
                                // and this return it keeps showing its previous plot.
                                pmxWarning.Message = "Ex not available for this life table";
                                pmxWarning.DisplayMessage();
                                return;
                            }
                            yValues.Add(lt.Ex);
                            break;
                        case 5:
                            yValues.Add(lt.Vx);
                            break;
                        case 6:
                            yValues.Add(lt.Cx);
                            break;
                        case 7:
                            yValues.Add(lt.LxMx);
                            break;
                        case 8:
                            yValues.Add(lt.RiskMortality);
                            break;
                        case 9:
                            yValues.Add(lt.RiskFecundity);
                            break;
                    }
                }
                // The x axis always has NumberAgeClasses points, taken from DisplayAgeClassAs and
                // converted to double, whatever the length of each series.
                for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
                {
                    xValues.Add(Convert.ToDouble(m_Demog.AgeStructure.DisplayAgeClassAs[i]));
                }

                // The title and the y label are both the text of the chosen radio button.
                graphTitle = rbList[choiceNumber].Text;
                yLbl = rbList[choiceNumber].Text;
                // The x label reads "Age (unit)". The unit is found by looking up the name of the
                // UDACUnit enum value in the string library.
                xLbl = m_Project.StringLibrary.LookupValueFromKey("Age") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            }
            else
            {
                // Census mode. Series come from m_Demog.CensusData, and its CensusType decides
                // which checkbox array is read: SPARKS_156, SPARKS_16 or Moves.
                yValues.Clear();
                variableNames.Clear();
                xValues.Clear();
                yearStrYvalues.Clear();

                bool isChecked = false;
                // && binds tighter than ||, so this reads as (SPARKS_16 and any of boxes 1, 10,
                // 11, 12, 13) or (Moves and any of boxes 4 to 7). These boxes add series that do
                // not use cbList (institutions, sex ratios, λ), so they count as a drawable
                // selection even with no category checked.
                if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16 && (cbCensusGraphSPARKS16[10].Checked || cbCensusGraphSPARKS16[11].Checked || cbCensusGraphSPARKS16[12].Checked || cbCensusGraphSPARKS16[13].Checked || cbCensusGraphSPARKS16[1].Checked) ||  m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves && (cbCensusGraphMoves[4].Checked || cbCensusGraphMoves[5].Checked || cbCensusGraphMoves[6].Checked || cbCensusGraphMoves[7].Checked))
                {
                    isChecked = true;
                    // When counts (box 0) and institutions (box 1) are both chosen and
                    // IsGenderTotalChecked returns false, cbList[0] is ticked, so the count block
                    // below adds NTotal as a series.
                    if(cbCensusGraphSPARKS16[1].Checked && cbCensusGraphSPARKS16[0].Checked && !IsGenderTotalChecked())
                        cbList[0].Checked=true;
                }
                else
                {
                    // Otherwise the graph needs a checked category in cbList and at least one
                    // checked variable box for the current census type. The inner break leaves
                    // only the inner loop, and the outer loop keeps scanning the remaining
                    // categories, which does not change the result.
                    foreach (System.Windows.Forms.CheckBox cb in cbList)
                    {
                        if (cb.Checked == true)
                        {
                            // The census type decides which array of variable boxes must have a
                            // checked entry.
                            if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_156)
                            {
                                foreach (System.Windows.Forms.CheckBox graphVar in cbCensusGraphSPARKS156)
                                {
                                    {
                                        if (graphVar.Checked == true)
                                        {
                                            isChecked = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16)
                            {
                                foreach (System.Windows.Forms.CheckBox graphVar in cbCensusGraphSPARKS16)
                                {
                                    {
                                        if (graphVar.Checked == true)
                                        {
                                            isChecked = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if(m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves)
                            {
                                foreach (System.Windows.Forms.CheckBox graphVar in cbCensusGraphMoves)
                                {
                                    {
                                        if (graphVar.Checked == true)
                                        {
                                            isChecked = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For any other census type the scan stops with isChecked still
                                // false, so the chart is hidden below.
                                break;
                            }                           
                        }
                    }
                }


                if (!isChecked)
                {
                    chartGraphs.Visible = false;
                    return;
                }
                else
                {
                    chartGraphs.Visible = true;
                }

                // Each flag marks one group of variables that needs its own y scale. checkNoYearNo
                // is set by the count boxes, checkRatio by the λ boxes and checkBarGraph by the
                // sex-ratio boxes.
                bool checkRatio = false;
                bool checkLambda = false;
                bool checkNoYearNo = false;
                bool checkBarGraph = false;

                // SPARKS_156: boxes 0 to 3 are counts, box 4 is the sex ratio and box 5 is λ,
                // matching the series added further down.
                if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_156)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (cbCensusGraphSPARKS156[j].Checked)
                        {
                            checkNoYearNo = true;
                        }
                    }
                    if (cbCensusGraphSPARKS156[4].Checked)
                        checkBarGraph = true;
                    if (cbCensusGraphSPARKS156[5].Checked)
                        checkRatio = true;

                }
                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16)
                {
                    // SPARKS_16: counts are boxes 0, 2 to 9 and 14 to 16. Boxes 10 and 11 are sex
                    // ratios and boxes 12 and 13 are λ. Box 1 (institutions) belongs to no group,
                    // so it can be combined with any of them.
                    if (cbCensusGraphSPARKS16[0].Checked)
                    {
                        checkNoYearNo = true;
                    }
                    for (int j = 2; j < 10; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                        {
                            checkNoYearNo = true;
                        }
                    }
                    for (int j = 14; j < 17; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                        {
                            checkNoYearNo = true;
                        }
                    }
                    if (cbCensusGraphSPARKS16[10].Checked)
                        checkBarGraph = true;
                    if (cbCensusGraphSPARKS16[12].Checked || cbCensusGraphSPARKS16[13].Checked)
                        checkRatio = true;

                    if (cbCensusGraphSPARKS16[11].Checked)
                        checkBarGraph = true;
                }
                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves)
                {
                    // Moves: counts are boxes 0 to 3 and 8 to 10, boxes 4 and 5 are sex ratios,
                    // and boxes 6 and 7 are λ.
                    for (int j = 0; j < 4; j++)
                    {
                        if (cbCensusGraphMoves[j].Checked)
                        {
                            checkNoYearNo = true;
                        }
                    }
     
                    for (int j = 8; j < 11; j++)
                    {
                        if (cbCensusGraphMoves[j].Checked)
                        {
                            checkNoYearNo = true;
                        }
                    }
                    if (cbCensusGraphMoves[4].Checked)
                        checkBarGraph = true;
                    if (cbCensusGraphMoves[6].Checked || cbCensusGraphMoves[7].Checked)
                        checkRatio = true;

                    if (cbCensusGraphMoves[5].Checked)
                        checkBarGraph = true;
                }

                // Used only for the combination warning below.
                PMxWarning pMxWarning = new PMxWarning();

                // Any two groups together are refused with a warning, and chartGraphs stays
                // visible with its previous plot. Example: SPARKS_16 with box 2 (NBirths) and box
                // 12 (λ) sets checkNoYearNo and checkRatio, so the first term is true.
                if (checkNoYearNo && checkRatio || checkNoYearNo && checkBarGraph || checkNoYearNo && checkLambda|| checkBarGraph && checkLambda || checkBarGraph && checkRatio || checkLambda && checkRatio)
                {
                    pMxWarning.Message = "Can't plot this combination of variables together";
                    pMxWarning.DisplayMessage();
                    return;
                }

                // Short alias used by all the series blocks below.
                Census census = m_Demog.CensusData;

                if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_156)
                {
                    // The totals-only label is shown whenever the census is SPARKS_156.
                    lblGraphsTotalsOnly.Visible = true;
                    // Box 0 adds one count series per checked category in cbList. The legend name
                    // is the category text and the variable text joined by a space.
                    if (cbCensusGraphSPARKS156[0].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NTotal);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS156[0].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.NMale);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS156[0].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.NFemale);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS156[0].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.NUnk);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS156[0].Text);
                        }
                    }
                    // Boxes 1 to 3 ignore cbList and add a single total series each, with a fixed
                    // legend key.
                    if (cbCensusGraphSPARKS156[1].Checked)
                    {
                        yValues.Add(census.NWild);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Total Wildborn*"));
                    }
                    if (cbCensusGraphSPARKS156[2].Checked)
                    {
                        yValues.Add(census.NCaptive);

                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Total Captive Born*"));
                    }
                    if (cbCensusGraphSPARKS156[3].Checked)
                    {
                        yValues.Add(census.NOriginUnk);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Total Origin Unknown*"));
                    }
                    // The sex-ratio series is followed by a constant 0.5 series of the same
                    // length, drawn as a reference line over the same x points.
                    if (cbCensusGraphSPARKS156[4].Checked)
                    {
                        yValues.Add(census.SexRatio);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio: % Males"));
                        // The reference list has one 0.5 entry per point of census.SexRatio.
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.SexRatio.Count; q++)
                            yDoubles.Add(0.5);
                        yValues.Add(yDoubles);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio") + " = 0.5");

                    }
                    // λ is paired the same way with a constant 1.0 reference series sized to
                    // census.lambda.
                    if (cbCensusGraphSPARKS156[5].Checked)
                    {
                        yValues.Add(census.lambda);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Total") + " λ N");
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.lambda.Count; q++)
                            yDoubles.Add(1.0);
                        yValues.Add(yDoubles);
                        variableNames.Add("λ = 1.0");
                    }

                }

                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16)
                {
                    // The bar-and-line view is offered only when exactly counts and institutions
                    // are selected among boxes 0 to 16. That view plots series 0 as bars and
                    // the institution series as a line.
                    bool isBar = false;
                    if (cbCensusGraphSPARKS16[0].Checked && cbCensusGraphSPARKS16[1].Checked)
                        isBar = true;
                    for (int j = 2; j < 17; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                        { 
                            isBar = false; 
                            break; 
                        }
                    }
                    // Hiding the bar-and-line choice also moves a checked bar-and-line selection
                    // over to the line graph. The drawing step below then takes the line-graph
                    // branch instead.
                    if(isBar)
                        rbGraphsBarAndLine.Visible = true;
                    else
                    {
                        rbGraphsBarAndLine.Visible = false;
                        if (rbGraphsBarAndLine.Checked)
                            rbGraphLineGraph.Checked = true;
                    }

                    // Each count block adds up to four series in cbList order: total, male,
                    // female, unknown. Example: with males and females checked and box 0 on, the
                    // series are NMale, then NFemale.
                    if (cbCensusGraphSPARKS16[0].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NTotal);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[0].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.NMale);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[0].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.NFemale);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[0].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.NUnk);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[0].Text);
                        }
                    }
                    // Institutions ignore cbList and add a single series. It is added after the
                    // box 0 counts, so it is the last series when only boxes 0 and 1 are checked,
                    // and the bar-and-line view relies on that.
                    if (cbCensusGraphSPARKS16[1].Checked)
                    {
                        yValues.Add(census.NInst);
                        variableNames.Add("N " + m_Project.StringLibrary.LookupValueFromKey("Institutions"));
                    }
                    if (cbCensusGraphSPARKS16[2].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NBirths);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[2].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Births_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[2].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Births_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[2].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Births_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[2].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[3].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NDeaths);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[3].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Deaths_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[3].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Deaths_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[3].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Deaths_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[3].Text);
                        }
                    }
                    // Box 8 is handled here, before box 4, so its series come before the series of
                    // boxes 4 to 7 in yValues and in the legend.
                    if (cbCensusGraphSPARKS16[8].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NStillborn);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[8].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.StillB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[8].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.StillB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[8].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.StillB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[8].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[4].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NCaptures);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[4].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Captures_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[4].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Captures_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[4].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Captures_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[4].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[5].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NReleases);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[5].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Releases_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[5].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Releases_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[5].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Releases_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[5].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[6].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NImports);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[6].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Imports_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[6].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Imports_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[6].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Imports_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[6].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[7].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NExports);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[7].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Exports_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[7].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Exports_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[7].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Exports_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[7].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[9].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NLTF);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[9].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.LTF_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[9].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.LTF_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[9].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.LTF_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[9].Text);
                        }
                    }
                    // Adds the sex ratio and its 0.5 reference series, as in the SPARKS_156
                    // branch.
                    if (cbCensusGraphSPARKS16[10].Checked)
                    {
                        yValues.Add(census.SexRatio);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio"));
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.SexRatio.Count; q++)
                            yDoubles.Add(0.5);
                        yValues.Add(yDoubles);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio") + " = 0.5");
                    }
                    if (cbCensusGraphSPARKS16[11].Checked)
                    {
                        yValues.Add(census.BirthSexRatio);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Birth Sex Ratio"));
                        // The 0.5 reference is added only when box 10 has not already added one,
                        // so at most one such line is drawn. Example: boxes 10 and 11 give
                        // SexRatio, the 0.5 line, then BirthSexRatio.
                        if (!cbCensusGraphSPARKS16[10].Checked)
                        {
                            List<double> yDoubles = new List<double>();
                            for (int q = 0; q < census.BirthSexRatio.Count; q++)
                                yDoubles.Add(0.5);
                            yValues.Add(yDoubles);
                            variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio") + " = 0.5");
                        }
                    }
                    // Adds λ N and its 1.0 reference series.
                    if (cbCensusGraphSPARKS16[12].Checked)
                    {
                        yValues.Add(census.lambda);
                        variableNames.Add("λ N");
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.lambda.Count; q++)
                            yDoubles.Add(1.0);
                        yValues.Add(yDoubles);
                        variableNames.Add("λ = 1.0");
                    }
                    if (cbCensusGraphSPARKS16[13].Checked)
                    {
                        yValues.Add(census.lambdaCaptiveBorn);
                        variableNames.Add("λ " + m_Project.StringLibrary.LookupValueFromKey("Captive Born"));
                        // As with the birth sex ratio, no second 1.0 line is added when box 12
                        // already added one. The reference length is taken from census.lambda.
                        if (!cbCensusGraphSPARKS16[12].Checked)
                        {
                            List<double> yDoubles = new List<double>();
                            for (int q = 0; q < census.lambda.Count; q++)
                                yDoubles.Add(1.0);
                            yValues.Add(yDoubles);
                            variableNames.Add("λ = 1.0");
                        }
                    }
                    // Boxes 14 to 16 follow the same per-category pattern with the Wild, Captive
                    // and Unk series.
                    if (cbCensusGraphSPARKS16[14].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NWild);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[14].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.WildB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[14].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.WildB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[14].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.WildB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[14].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[15].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NCaptive);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[15].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.CaptiveB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[15].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.CaptiveB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[15].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.CaptiveB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[15].Text);
                        }
                    }
                    if (cbCensusGraphSPARKS16[16].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NUnk);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphSPARKS16[16].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.UnkB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphSPARKS16[16].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.UnkB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphSPARKS16[16].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.UnkB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphSPARKS16[16].Text);
                        }
                    }
                }

                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves)
                {
                    // Moves uses the same per-category pattern with its own box numbering: 0
                    // counts, 1 births, 2 deaths, 3 LTF, then 8 to 10 for the Wild, Captive and
                    // Unk series.
                    if (cbCensusGraphMoves[0].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NTotal);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[0].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.NMale);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[0].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.NFemale);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[0].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.NUnk);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[0].Text);
                        }
                    }
                    if (cbCensusGraphMoves[1].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NBirths);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[1].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Births_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[1].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Births_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[1].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Births_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[1].Text);
                        }
                    }
                    if (cbCensusGraphMoves[2].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NDeaths);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[2].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.Deaths_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[2].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.Deaths_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[2].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.Deaths_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[2].Text);
                        }
                    }
                    if (cbCensusGraphMoves[3].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NLTF);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[3].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.LTF_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[3].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.LTF_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[3].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.LTF_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[3].Text);
                        }
                    }
                    // Boxes 4 to 7 mirror SPARKS_16 boxes 10 to 13, including the rule that adds
                    // at most one 0.5 line and one 1.0 reference line.
                    if (cbCensusGraphMoves[4].Checked)
                    {
                        yValues.Add(census.SexRatio);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio"));
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.SexRatio.Count; q++)
                            yDoubles.Add(0.5);
                        yValues.Add(yDoubles);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio") + " = 0.5");
                    }
                    if (cbCensusGraphMoves[5].Checked)
                    {
                        yValues.Add(census.BirthSexRatio);
                        variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Birth Sex Ratio"));
                        if (!cbCensusGraphMoves[4].Checked)
                        {
                            List<double> yDoubles = new List<double>();
                            for (int q = 0; q < census.BirthSexRatio.Count; q++)
                                yDoubles.Add(0.5);
                            yValues.Add(yDoubles);
                            variableNames.Add(m_Project.StringLibrary.LookupValueFromKey("Sex Ratio") + " = 0.5");
                        }
                    }
                    if (cbCensusGraphMoves[6].Checked)
                    {
                        yValues.Add(census.lambda);
                        variableNames.Add("λ N");
                        List<double> yDoubles = new List<double>();
                        for (int q = 0; q < census.lambda.Count; q++)
                            yDoubles.Add(1.0);
                        yValues.Add(yDoubles);
                        variableNames.Add("λ = 1.0");
                    }
                    if (cbCensusGraphMoves[7].Checked)
                    {
                        yValues.Add(census.lambdaCaptiveBorn);
                        variableNames.Add("λ " + m_Project.StringLibrary.LookupValueFromKey("Captive Born"));
                        if (!cbCensusGraphMoves[6].Checked)
                        {
                            List<double> yDoubles = new List<double>();
                            for (int q = 0; q < census.lambda.Count; q++)
                                yDoubles.Add(1.0);
                            yValues.Add(yDoubles);
                            variableNames.Add("λ = 1.0");
                        }
                    }
                    if (cbCensusGraphMoves[8].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NWild);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[8].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.WildB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[8].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.WildB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[8].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.WildB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[8].Text);
                        }
                    }
                    if (cbCensusGraphMoves[9].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NCaptive);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[9].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.CaptiveB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[9].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.CaptiveB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[9].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.CaptiveB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[9].Text);
                        }
                    }
                    if (cbCensusGraphMoves[10].Checked)
                    {
                        if (cbList[0].Checked)
                        {
                            yValues.Add(census.NUnk);
                            variableNames.Add(cbList[0].Text + " " + cbCensusGraphMoves[10].Text);
                        }
                        if (cbList[1].Checked)
                        {
                            yValues.Add(census.UnkB_M);
                            variableNames.Add(cbList[1].Text + " " + cbCensusGraphMoves[10].Text);
                        }
                        if (cbList[2].Checked)
                        {
                            yValues.Add(census.UnkB_F);
                            variableNames.Add(cbList[2].Text + " " + cbCensusGraphMoves[10].Text);
                        }
                        if (cbList[3].Checked)
                        {
                            yValues.Add(census.UnkB_U);
                            variableNames.Add(cbList[3].Text + " " + cbCensusGraphMoves[10].Text);
                        }
                    }
                }

                // The title is built only now, after all series exist. Count labels are joined
                // with ", ", while sex-ratio and λ selections replace the whole title. That works
                // because the combination check above keeps them apart from counts.
                if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_156)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        if (cbCensusGraphSPARKS156[j].Checked)
                        {
                            if (graphTitle == "")
                            {
                                graphTitle = cbCensusGraphSPARKS156[j].Text;
                            }
                            else
                            {
                                graphTitle += ", " + cbCensusGraphSPARKS156[j].Text;
                            }
                        }
                    }
                    // Box 5 is tested after box 4, so λ would win, but the combination check stops
                    // both from reaching this point.
                    if (cbCensusGraphSPARKS156[4].Checked)
                        graphTitle = cbCensusGraphSPARKS156[4].Text;
                    if (cbCensusGraphSPARKS156[5].Checked)
                        graphTitle = cbCensusGraphSPARKS156[5].Text;
                }
                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16)
                {
                    if (cbCensusGraphSPARKS16[0].Checked)
                    {
                        if (graphTitle == "")
                        {
                            graphTitle = cbCensusGraphSPARKS16[0].Text;
                        }
                        else
                        {
                            graphTitle += ", " + cbCensusGraphSPARKS16[0].Text;
                        }
                    }
                    for (int j = 2; j < 10; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                        {
                            if (graphTitle == "")
                            {
                                graphTitle = cbCensusGraphSPARKS16[j].Text;
                            }
                            else
                            {
                                graphTitle += ", " + cbCensusGraphSPARKS16[j].Text;
                            }
                        }
                    }
                    for (int j = 14; j < 17; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                        {
                            if (graphTitle == "")
                            {
                                graphTitle = cbCensusGraphSPARKS16[j].Text;
                            }
                            else
                            {
                                graphTitle += ", " + cbCensusGraphSPARKS16[j].Text;
                            }
                        }
                    }
                    // Either sex-ratio box (10 or 11) replaces the title with one shared label. λ
                    // box 12 then replaces it again, and box 13 is appended. Example: boxes 12 and
                    // 13 give box 12's text, ", ", then box 13's text.
                    for (int j = 10; j < 12; j++)
                    {
                        if (cbCensusGraphSPARKS16[j].Checked)
                            graphTitle = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio: % Males");
                    }
                    if (cbCensusGraphSPARKS16[12].Checked)
                        graphTitle = cbCensusGraphSPARKS16[12].Text;
                    if (cbCensusGraphSPARKS16[13].Checked)
                    {
                        if (graphTitle == "")
                        {
                            graphTitle = cbCensusGraphSPARKS16[13].Text;
                        }
                        else
                        {
                            graphTitle += ", " + cbCensusGraphSPARKS16[13].Text;
                        }
                    }
                    // Institutions go at the front of the title. Example: boxes 0 and 1 give "# ",
                    // the looked-up Institutions, ", ", then box 0's text.
                    if (cbCensusGraphSPARKS16[1].Checked)
                    {
                        if (graphTitle == "")
                        {
                            graphTitle = "# " + m_Project.StringLibrary.LookupValueFromKey("Institutions");
                        }
                        else
                        {
                            graphTitle = "# " + m_Project.StringLibrary.LookupValueFromKey("Institutions") + ", " + graphTitle;
                        }
                    }
                }
                else if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves)
                {
                    if (cbCensusGraphMoves[0].Checked)
                    {
                        if (graphTitle == "")
                        {
                            graphTitle = cbCensusGraphMoves[0].Text;
                        }
                        else
                        {
                            graphTitle += ", " + cbCensusGraphMoves[0].Text;
                        }
                    }
                    for (int j = 1; j < 4; j++)
                    {
                        if (cbCensusGraphMoves[j].Checked)
                        {
                            if (graphTitle == "")
                            {
                                graphTitle = cbCensusGraphMoves[j].Text;
                            }
                            else
                            {
                                graphTitle += ", " + cbCensusGraphMoves[j].Text;
                            }
                        }
                    }
                    for (int j = 8; j < 11; j++)
                    {
                        if (cbCensusGraphMoves[j].Checked)
                        {
                            if (graphTitle == "")
                            {
                                graphTitle = cbCensusGraphMoves[j].Text;
                            }
                            else
                            {
                                graphTitle += ", " + cbCensusGraphMoves[j].Text;
                            }
                        }
                    }
                    // Follows the same title rules as SPARKS_16, with boxes 4 and 5 as the sex
                    // ratios and 6 and 7 as λ.
                    for (int j = 4; j < 6; j++)
                    {
                        if (cbCensusGraphMoves[j].Checked)
                            graphTitle = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio: % Males");
                    }
                    if (cbCensusGraphMoves[6].Checked)
                        graphTitle = cbCensusGraphMoves[6].Text;
                    if (cbCensusGraphMoves[7].Checked)
                    {
                        if (graphTitle == "")
                        {
                            graphTitle = cbCensusGraphMoves[7].Text;
                        }
                        else
                        {
                            graphTitle += ", " + cbCensusGraphMoves[7].Text;
                        }
                    }
                }
                // && binds tighter than ||, so the category suffix is added when none of SPARKS_16
                // boxes 10 to 13 is checked, or when none of Moves boxes 4 to 7 is checked. Both
                // arrays are read whatever the census type.
                if (!cbCensusGraphSPARKS16[10].Checked && !cbCensusGraphSPARKS16[11].Checked && !cbCensusGraphSPARKS16[12].Checked && !cbCensusGraphSPARKS16[13].Checked || !cbCensusGraphMoves[4].Checked && !cbCensusGraphMoves[5].Checked && !cbCensusGraphMoves[6].Checked && !cbCensusGraphMoves[7].Checked)
                {
                    // Example: title "A" with the first two cbList boxes checked becomes "A", the
                    // looked-up word for "for", then the two box texts joined by ", ".
                    graphTitle = graphTitle + " " + m_Project.StringLibrary.LookupValueFromKey("for") + " ";
                    for (int j = 0; j < 4; j++)
                    {
                        if (cbList[j].Checked)
                        {
                            if (listCategories == "")
                            {
                                listCategories = cbList[j].Text;
                            }
                            else
                            {
                                listCategories += ", " + cbList[j].Text;
                            }
                        }
                    }
                    graphTitle += listCategories;
                }
                // checkYrStart interprets the text in txtGraphPlotFrom. A result of 0 resets the
                // box to the first census year and hides the back-to-first-year button; any other
                // result shows the button.
                int startYear = checkYrStart(txtGraphPlotFrom.Text);
                if (startYear == 0)
                {
                    // Reads Year[0] directly, so this path expects at least one census year.
                    txtGraphPlotFrom.Text = m_Demog.CensusData.Year[0].ToString();
                    btnGraphsGoBackToFirstYear.Visible = false;
                }
                else
                {
                    btnGraphsGoBackToFirstYear.Visible = true;
                }
                // Every series and the Year list are passed to CopyListDouble with the same
                // startYear, so x and y lists are cut the same way and keep their point-for-point
                // pairing.
                for (int i = 0; i < yValues.Count; i++)
                {
                    yValues[i] = Demography.Tools.CopyListDouble(yValues[i], startYear);                      
                }
                xValues = Demography.Tools.CopyListDouble(m_Demog.CensusData.Year, startYear);

                // The y label defaults to N. A λ selection changes it, and a sex-ratio selection,
                // tested second, would override that, though the two cannot be selected together.
                xLbl = m_Project.StringLibrary.LookupValueFromKey("Year");
                yLbl = "N";
                if (cbCensusGraphSPARKS156[5].Checked || cbCensusGraphSPARKS16[12].Checked || cbCensusGraphSPARKS16[13].Checked || cbCensusGraphMoves[6].Checked || cbCensusGraphMoves[7].Checked)
                    yLbl = "λ"; // Y Lbl is actually λ values
                if (cbCensusGraphSPARKS156[4].Checked || cbCensusGraphSPARKS16[10].Checked || cbCensusGraphSPARKS16[11].Checked || cbCensusGraphMoves[4].Checked || cbCensusGraphMoves[5].Checked)
                    yLbl = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio (% Males)"); // Y Lbl is actually SexRatio (% males) values
            }

            // The line-graph branch serves both modes, and its range checks read the census boxes
            // even in life-table mode.
            if (rbGraphLineGraph.Checked)
            {
                Double yMin = 0;
                Double YMax = 0 ;
                bool yValuesModified = false;

                // For λ the axis is padded by 0.1 on both sides and kept from going below 0.
                // Example: ListMin 0.85 and ListMax 1.2 give 0.75 to 1.3. The 1.0 reference series
                // is part of yValues, so it takes part in these bounds.
                if (cbCensusGraphSPARKS156[5].Checked || cbCensusGraphSPARKS16[12].Checked || cbCensusGraphSPARKS16[13].Checked || cbCensusGraphMoves[6].Checked || cbCensusGraphMoves[7].Checked)
                {
                    yMin = Math.Max(0, PMxChart.ListMin(yValues) - 0.1);
                    YMax = PMxChart.ListMax(yValues) + 0.1;
                    yValuesModified = true;
                }
                    

                // For sex ratios the same padding applies, with the top also capped at 1. Example:
                // ListMin 0.3 and ListMax 0.95 give 0.2 to 1.0.
                if (cbCensusGraphSPARKS156[4].Checked || cbCensusGraphSPARKS16[10].Checked || cbCensusGraphSPARKS16[11].Checked || cbCensusGraphMoves[4].Checked || cbCensusGraphMoves[5].Checked)
                {
                    yMin = Math.Max(0, PMxChart.ListMin(yValues) - 0.1);
                    YMax = Math.Min(1, PMxChart.ListMax(yValues) + 0.1);
                    yValuesModified = true;
                }

                if (yValuesModified)
                {
                    PMxChart.DoPlot(chartGraphs, graphTitle, xLbl, yLbl, yMin, YMax, xValues, yValues, variableNames);
                } 

                else
                {
                    // All other selections, including every life-table plot, run the axis from 0
                    // to ListMax over all series.
                    PMxChart.DoPlot(chartGraphs, graphTitle, xLbl, yLbl, 0, PMxChart.ListMax(yValues), xValues, yValues, variableNames);
                }
            }
            else if (rbGraphBarGraph.Checked)
            {
                if (rbGraphsCensusType.Checked)
                {
                    // In census mode with a sex-ratio or λ box checked, the bar view drops the
                    // series at index 1, which is the reference line added right after the first
                    // ratio or λ series. Example: SPARKS_16 boxes 10 and 11 give SexRatio, the 0.5
                    // line and BirthSexRatio, leaving SexRatio and BirthSexRatio.
                    if (cbCensusGraphSPARKS156[4].Checked || cbCensusGraphSPARKS16[10].Checked || cbCensusGraphSPARKS16[11].Checked || cbCensusGraphSPARKS16[12].Checked || cbCensusGraphSPARKS16[13].Checked || cbCensusGraphMoves[4].Checked || cbCensusGraphMoves[5].Checked || cbCensusGraphMoves[6].Checked || cbCensusGraphMoves[7].Checked)
                    {
                        yValues.RemoveAt(1);
                        variableNames.RemoveAt(1);
                        // Every entry equal to -9999 is then set to 0 in each remaining list
                        // before the bars are drawn. The lists are changed in place.
                        foreach (var list in yValues)
                        {
                            for (int j = 0; j < list.Count; j++)
                            {
                                if (list[j] == -9999)
                                {
                                    list[j] = 0;
                                }
                            }
                        }
                    }
                }
                // The bar view takes at most three series. Example: box 0 with all four categories
                // checked gives four series and is refused; customGraphClear runs before the
                // return.
                if (yValues.Count > 3)
                {
                    new PMxWarning("Maximum of three variables").DisplayMessage();
                    customGraphClear();
                    return;
                }
                // The x values become category labels. In life-table mode these are the age
                // values, which also go through yearsToStrings.
                yearStrYvalues = yearsToStrings(xValues);
                // Bars run from 0 to ListMax over all series.
                PMxChart.DoPlotBarTextLabels(chartGraphs, graphTitle, xLbl, yLbl, 0, PMxChart.ListMax(yValues), yearStrYvalues, yValues, variableNames);
            }
            else
            {
                // The bar-and-line view draws yValues[0] as bars on an N axis and the last series
                // (institutions, added after the counts) as a line on an institution axis scaled
                // from 0 to the largest NInst value.
                yearStrYvalues = yearsToStrings(xValues);
                // This view builds its own axis titles: N for the bars, the looked-up Year for x,
                // and "# " plus the looked-up Institutions for the line axis.
                yLbl = "N";
                string year = m_Project.StringLibrary.LookupValueFromKey("Year");
                string instituion = "# " + m_Project.StringLibrary.LookupValueFromKey("Institutions");

                // Only the first and the last series are passed. The bar axis is scaled to ListMax
                // over all series and the institution axis runs from 0 to ListMax of NInst.
                // Example: totals and males with boxes 0 and 1 give NTotal, NMale, NInst. NTotal
                // becomes the bars, NInst the line, and NMale is not drawn.
                PMxChart.DoPlotXYBar(chartGraphs, graphTitle, year, yLbl, instituion, 0, PMxChart.ListMax(yValues), 0, PMxChart.ListMax(m_Demog.CensusData.NInst), yearStrYvalues, yValues[0], yValues[yValues.Count - 1], 2);
            }
        }

        #endregion
    }
}
