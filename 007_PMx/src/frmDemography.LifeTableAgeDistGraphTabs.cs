/*
 * Fills the male and female life table tabs, the age or stage distribution tab and the graphs tab
 * of the demography form from the shared m_Demog results and m_Project strings. It also holds
 * numeric parsing helpers, TextBox validation handlers and a chart pop-up handler. Each SetTab
 * method first checks its tab index field and does nothing when that index is negative. The chart
 * code builds one data series per sex that has a life table, takes x values from the display age
 * classes and hands both to PMxChart.DoPlot. The y-axis of each chart runs from 0 to the largest
 * plotted value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;
using MathNet.Numerics.LinearAlgebra;
using MateRx;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Demography;
using System.Linq;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets up the Male LifeTable Tab
        /// </summary>
        private void SetTabLTMale()
        {
            // The grids and labels are written only when maleltTab holds a non-negative tab index.
            if (maleltTab < 0)
            {
                return;
            }
            // The grids are filled before the Lite pass below, because that pass reads the header
            // texts that this call writes into row 0.
            WriteLifeTableToGrid(fgLTMaleActual, m_Demog.MaleActualLT);
            WriteLifeTableToGrid(fgLTMaleModel, m_Demog.MaleModelLT);
            // In the Lite edition, columns are hidden by exact match of their row-0 header text.
            // The matches are the localized "Mid" prefix plus " Px" or " Lx", and the fixed "Cx"
            // and "BUAPs". Columns are only made invisible, so column indexes stay unchanged.
            if (PMxProject.PMxCustoms == "Lite")
            {
                for (int c = 0; c < fgLTMaleActual.Cols.Count; c++)
                {
                    // Empty header cells are skipped so that ToString is never called on a null
                    // cell value.
                    if (fgLTMaleActual[0, c] != null)
                    {
                        if (fgLTMaleActual[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Px")
                        {
                            fgLTMaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleActual[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Lx")
                        {
                            fgLTMaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleActual[0, c].ToString() == "Cx")
                        {
                            fgLTMaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleActual[0, c].ToString() == "BUAPs")
                        {
                            fgLTMaleActual.Cols[c].Visible = false;
                        }
                    }
                }
                // The model grid is scanned on its own, using its own column count, with the same
                // four header matches.
                for (int c = 0; c < fgLTMaleModel.Cols.Count; c++)
                {
                    if (fgLTMaleModel[0, c] != null)
                    {
                        if (fgLTMaleModel[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Px")
                        {
                            fgLTMaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleModel[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Lx")
                        {
                            fgLTMaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleModel[0, c].ToString() == "Cx")
                        {
                            fgLTMaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTMaleModel[0, c].ToString() == "BUAPs")
                        {
                            fgLTMaleModel.Cols[c].Visible = false;
                        }
                    }
                }
            }
            // Each label gets the summary statistics and the LTDuration of the same life table,
            // actual or model.
            WriteMaleSummaryStatsToLabel(lblLTMaleStatsActual, m_Demog.MaleActualLT.SummaryStats, m_Demog.MaleActualLT.LTDuration);
            WriteMaleSummaryStatsToLabel(lblLTMaleStatsModel, m_Demog.MaleModelLT.SummaryStats, m_Demog.MaleModelLT.LTDuration);
        }

        /// <summary>
        ///Sets up the Female LifeTable Tab 
        /// </summary>
        private void SetTabLTFemale()
        {
            // The female tab mirrors the male tab: it returns early on a negative femltTab and
            // otherwise fills both grids and both labels.
            if (femltTab < 0)
            {
                return;
            }
            // The grids are filled first so that their row-0 headers exist for the Lite column
            // hiding that follows.
            WriteLifeTableToGrid(fgLTFemaleActual, m_Demog.FemaleActualLT);
            WriteLifeTableToGrid(fgLTFemaleModel, m_Demog.FemaleModelLT);
            // Same Lite rule as for males: hide the Mid Px, Mid Lx, Cx and BUAPs columns by exact
            // header text.
            if (PMxProject.PMxCustoms == "Lite")
            {
                for (int c = 0; c < fgLTFemaleActual.Cols.Count; c++)
                {
                    if (fgLTFemaleActual[0, c] != null)
                    {
                        if (fgLTFemaleActual[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Px")
                        {
                            fgLTFemaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleActual[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Lx")
                        {
                            fgLTFemaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleActual[0, c].ToString() == "Cx")
                        {
                            fgLTFemaleActual.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleActual[0, c].ToString() == "BUAPs")
                        {
                            fgLTFemaleActual.Cols[c].Visible = false;
                        }
                    }
                }
                for (int c = 0; c < fgLTFemaleModel.Cols.Count; c++)
                {
                    if (fgLTFemaleModel[0, c] != null)
                    {
                        if (fgLTFemaleModel[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Px")
                        {
                            fgLTFemaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleModel[0, c].ToString() == m_Project.StringLibrary.LookupValueFromKey("Mid") + " Lx")
                        {
                            fgLTFemaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleModel[0, c].ToString() == "Cx")
                        {
                            fgLTFemaleModel.Cols[c].Visible = false;
                        }
                        else if (fgLTFemaleModel[0, c].ToString() == "BUAPs")
                        {
                            fgLTFemaleModel.Cols[c].Visible = false;
                        }
                    }
                }
            }
            // The stats labels use the female writer, with the summary statistics and duration of
            // the matching table.
            WriteFemaleSummaryStatsToLabel(lblLTFemaleStatsActual, m_Demog.FemaleActualLT.SummaryStats, m_Demog.FemaleActualLT.LTDuration);
            WriteFemaleSummaryStatsToLabel(lblLTFemaleStatsModel, m_Demog.FemaleModelLT.SummaryStats, m_Demog.FemaleModelLT.LTDuration);
        }

        /// <summary>
        /// Sets up the Age Distribution Tab
        /// </summary>
        public void SetTabAgeDist()
        {
            // The age distribution tab is built only when agedistTab is non-negative.
            if (agedistTab < 0)
            {
                return;
            }
            // The tab title defaults to Age Distribution and is replaced by Stage Distribution
            // when either stage flag is set.
            tbpAgeDist.Text = m_Project.StringLibrary.LookupValueFromKey("Age Distribution");
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                tbpAgeDist.Text = m_Project.StringLibrary.LookupValueFromKey("Stage Distribution");
            }
            lblAgeDistTitle.Text = m_Project.StringLibrary.LookupValueFromKey("Add title") + "...";
            // The title label gets a new italic, underlined font derived from the form's own font.
            lblAgeDistTitle.Font = new Font(Font, FontStyle.Italic | FontStyle.Underline);
            cbAgeDistShowStable.Text = m_Project.StringLibrary.LookupValueFromKey("Show Stable");

            // Clearing first keeps repeated calls from adding the filter entries twice.
            cboAgeStruFilter.Items.Clear();
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("All Living"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founders"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Genetic Managed"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Wild Born"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Captive Born"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Potential Founders"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Proven Breeders"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Unproven Breeders"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Fertile"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Sterile"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Contracepted"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Reproductive"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Post Reproductive"));

            // Items keep a fixed order: 13 status filters take indexes 0 to 12 and the four
            // grouping filters take 13 to 16. Subpopulations follow from 17, so with two
            // subpopulations they sit at 17 and 18.
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Regions"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Associations"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Countries"));
            cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Locations"));
            for (int i = 0; i < m_Project.GenMetaPopulation.SubPops.Count; i++)
            {
                // Each subpopulation entry shows the localized "Subpop" label, a colon and the
                // subpopulation's name.
                cboAgeStruFilter.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Subpop") + ": " + m_Project.GenMetaPopulation.SubPops[i].Name);
            }

            // The filter starts on All Living (index 0) before filterAgeStru is run.
            cboAgeStruFilter.SelectedIndex = 0;
            filterAgeStru();

            // The grid is refreshed after filtering, in whichever of the three views the radio
            // buttons select.
            AgeStructureUpdateGrid();
            // Reset starts disabled; the block below may still enable it for generic stages.
            btnResetAnimate.Enabled = false;

            //No life tables with unknowns or no births
            if (!m_Demog.IsMaleLifeTable && !m_Demog.IsFemaleLifeTable || m_Demog.AllUnknowns || !m_Demog.AreThereBirths)
            {
                // Because && binds tighter than ||, this branch runs in three cases: when neither
                // sex has a life table, when all are unknowns, or when there are no births.
                btnAnimateAgeStructure.Enabled = false;
                btnResetAnimate.Enabled = false;
                // Generic stage projects re-enable both animation buttons even in those cases.
                if (m_Demog.IsGenericStages)
                {
                    btnAnimateAgeStructure.Enabled = true;
                    btnResetAnimate.Enabled = true;
                }
            }
        }

        private void cbShowBlackAndWhile_CheckedChanged(object sender, EventArgs e)
        {
            // While PMx strings are being edited, no redraw happens and the legend panel is left
            // as it is.
            if (m_Project.edittingPMxStrings)
            {
                return;
            }
            // The distribution is redrawn first; then the legend panel is disabled whenever the
            // black-and-white option is checked.
            DrawAgeDist();
            pnlAgeDistLegend.Enabled = !cbShowBlackAndWhile.Checked;
        }

        /// <summary>
        /// Determines which grid widget is currently selected in the age distribution window.
        /// </summary>
        private void AgeStructureUpdateGrid()
        {
            // Summary statistics are the fallback view when neither the counts nor the IDs radio
            // button is checked.
            if (rbAgeDistShowCounts.Checked)
            {
                AgeDistShowCounts();
            }
            else if (rbAgeDistShowIDs.Checked)
            {
                AgeDistShowIDs();
            }
            else
            {
                AgeDistShowSummaryStats();
            }
        }

        /// <summary>
        /// Sets up the Graphs Tab
        /// </summary>
        private void SetTabGraphs()
        {
            if (graphsTab < 0)
            {
                return;
            }
            // graphData holds a single series, or two series when both sexes have life tables.
            // When there are two, series 0 is males and series 1 is females, matching the order in
            // which the legend labels are added below.
            List<List<double>> graphData = new List<List<double>>();
            graphData.Add(new List<double>());
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
            {
                graphData.Add(new List<double>());
            }
            // When only one sex has a life table, series 0 holds that sex and the legend has just
            // its one label.
            List<double> xVal = new List<double>();
            List<string> legendLabels = new List<string>();
            if (m_Demog.IsMaleLifeTable)
            {
                legendLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Males"));
            }
            if (m_Demog.IsFemaleLifeTable)
            {
                legendLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Females"));
            }



            //Vx - population model chart
            plotMx(chartModelMx);

            // The x values are built once and reused for the Vx, Qx and Lx charts.
            for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
            {
                xVal.Add(m_Demog.AgeStructure.DisplayAgeClassAs[i]);
            }
            // The same lists are reused for every chart, so each series is emptied before it is
            // refilled.
            graphData[0].Clear();
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable) graphData[1].Clear();
            // For each age class, the model Vx values are added to the series of each sex that has
            // a life table.
            for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
            {
                if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Vx[i]);
                    graphData[1].Add(m_Demog.FemaleModelLT.Vx[i]);
                }
                else if (m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.FemaleModelLT.Vx[i]);
                }
                else if (m_Demog.IsMaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Vx[i]);
                }
            }
            // The axis title is the localized "Age" with the localized UDACUnit name in
            // parentheses, for example "Age (Years)" when UDACUnit prints as Years.
            string xAxisTitle = m_Project.StringLibrary.LookupValueFromKey("Age") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            // The y-axis runs from 0 to the largest value across all series, as found by
            // PMxChart.ListMax.
            PMxChart.DoPlot(chartVx, m_Project.StringLibrary.LookupValueFromKey("Model") + " Vx", xAxisTitle, m_Project.StringLibrary.LookupValueFromKey("Vx"), 0, PMxChart.ListMax(graphData), xVal, graphData, legendLabels);

            //Qx - probability of dying in interval fom life tables
            graphData[0].Clear();
            // The second series is cleared only when it exists; indexing graphData[1] on a
            // one-element list would throw ArgumentOutOfRangeException.
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable) graphData[1].Clear();
            // This refill uses the model Qx values in the same per-sex layout as the Vx pass.
            for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
            {
                if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Qx[i]);
                    graphData[1].Add(m_Demog.FemaleModelLT.Qx[i]);
                }
                else if (m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.FemaleModelLT.Qx[i]);
                }
                else if (m_Demog.IsMaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Qx[i]);
                }
            }
            // The Qx chart uses the same x values, axis title and legend as the Vx chart.
            PMxChart.DoPlot(chartModelQx, m_Project.StringLibrary.LookupValueFromKey("Model") + " Qx", xAxisTitle, "Qx", 0, PMxChart.ListMax(graphData), xVal, graphData, legendLabels);

            //Lx - survivorship from life tables
            graphData[0].Clear();
            // Both series are emptied again before the Lx values are loaded.
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable) graphData[1].Clear();
            for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
            {
                if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Lx[i]);
                    graphData[1].Add(m_Demog.FemaleModelLT.Lx[i]);
                }
                else if (m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.FemaleModelLT.Lx[i]);
                }
                else if (m_Demog.IsMaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Lx[i]);
                }
            }
            // Lx is plotted last, scaled from 0 to its own maximum.
            PMxChart.DoPlot(chartModelLx, m_Project.StringLibrary.LookupValueFromKey("Model") + " Lx", xAxisTitle, "Lx", 0, PMxChart.ListMax(graphData), xVal, graphData, legendLabels);
        }

        /// <summary>
        /// Plots Chart of Life Tables Mx
        /// </summary>
        public void plotMx(C1.Win.C1Chart.C1Chart chart)
        {
            // plotMx builds its own series and legend with the same layout as SetTabGraphs, so it
            // can be called with any chart.
            List<List<double>> graphData = new List<List<double>>();
            graphData.Add(new List<double>());
            if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
            {
                graphData.Add(new List<double>());
            }
            List<double> xVal = new List<double>();
            List<string> legendLabels = new List<string>();
            if (m_Demog.IsMaleLifeTable)
            {
                legendLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Males"));
            }
            if (m_Demog.IsFemaleLifeTable)
            {
                legendLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Females"));
            }
            for (int i = 0; i < m_Demog.AgeStructure.NumberAgeClasses; i++)
            {
                // The both-sexes case is tested first, so the order of the single-sex branches
                // after it has no effect on the result.
                if (m_Demog.IsMaleLifeTable && m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Mx[i]);
                    graphData[1].Add(m_Demog.FemaleModelLT.Mx[i]);
                }
                else if (m_Demog.IsMaleLifeTable)
                {
                    graphData[0].Add(m_Demog.MaleModelLT.Mx[i]);
                }
                else if (m_Demog.IsFemaleLifeTable)
                {
                    graphData[0].Add(m_Demog.FemaleModelLT.Mx[i]);
                }
                // Unlike SetTabGraphs, the x values here are collected inside the same loop as the
                // Mx values.
                xVal.Add(m_Demog.AgeStructure.DisplayAgeClassAs[i]);
            }
            string xAxisTitle = m_Project.StringLibrary.LookupValueFromKey("Age") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            // The chart is titled "Model Mx" and scaled from 0 to the largest Mx value across the
            // plotted sexes.
            PMxChart.DoPlot(chart, m_Project.StringLibrary.LookupValueFromKey("Model") + " Mx", xAxisTitle, "Mx", 0, PMxChart.ListMax(graphData), xVal, graphData, legendLabels);
        }

        /// <summary>
        /// Updates OverallStats tab for demographic statistics
        /// </summary>
        private void UpdateOverallStats()
        {
            // Stage-based projects write the stage statistics; all other projects write the
            // age-based overall statistics.
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                WriteOverallStageSummaryStatsToLabel(lblOverallStats, m_Demog.OverallStatsStages);
            }
            else
            {
                WriteOverallSummaryStatsToLabel(lblOverallStats, m_Demog.OverallStats);
            }
            // ForceUpdate_Genetics on the main form is set after every statistics update.
            m_frmMain.ForceUpdate_Genetics = true;
        }

        #region "Misc Numeric Function"

        /// <summary>
        ///  Returns True if object is numeric,otherwise it returns False
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool IsNumeric(object val)
        {
            try
            {
                System.Convert.ToDouble(val);
                return true;
            }
            catch
            {
                return false;
            }
        }//IsNumeric

        /// <summary>
        /// Returns True if object is proportion {0, 1}, otherwise false.
        /// </summary>
        public static bool IsProportion(object val)
        {
            // The range is inclusive: 0 and 1 pass, while -0.1 and 1.5 fail. Text that cannot be
            // parsed is caught and returns false.
            try
            {
                double d = System.Convert.ToDouble(val);
                if (d < 0.0 || d > 1.0)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns True if no decimal places, otherwise it returns False.
        /// </summary>
        public static bool IsInt(object val)
        {
            // The result is true when ConvertToInt gives anything other than its -1 marker. For
            // example, "3" gives 3 and returns true, while "3.5" gives -1 and returns false.
            return ConvertToInt((string)val) != -1;
        }

        /// <summary>
        /// Returns True if double
        /// </summary>
        public static bool IsDouble(object val)
        {
            try
            {
                // val is cast to string before parsing; a null string converts to 0, so it returns
                // true.
                System.Convert.ToDouble((string)val);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns integer of double, -1 if no decimal places
        /// </summary>
        public static int ConvertToInt(string txt)
        {
            double d = 0;
            try
            {
                d = Convert.ToDouble(txt);
                // Whole numbers survive the int cast unchanged. For "7.0", (int)7.0 equals 7.0, so
                // 7 is returned. For "7.25", (int) gives 7, which differs from 7.25, so -1 is
                // returned.
                if ((int)d != d)
                {
                    return -1;
                }
            }
            catch
            {
                // Text that cannot be parsed also returns -1, the same marker used for fractional
                // values.
                return -1;
            }

            return (int)d;
        }

        /// <summary>
        /// A call whose argument is typed as string binds to this overload rather than the object
        /// version above, by C# overload resolution.
        /// </summary>
        public static bool IsDouble(string txt)
        {
            // Make this bool value 'false' in case the ToDouble method
            // throws an exception.
            bool RetVal = false;
            try
            {
                Convert.ToDouble(txt);
                RetVal = true;
            }
            catch
            {
                RetVal = false;
            }

            return RetVal;
        }
        #endregion "Misc Numeric Function"

        #region "Misc Validation Rtn"

        /// <summary>
        /// Validates to check number is greater than 0, ND is valid by default!
        /// </summary>
        private void ValidatingGreaterThan0(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The sender must be a TextBox. Setting e.Cancel keeps focus in that box until a valid
            // value is entered.
            PMxWarning oWarning = new PMxWarning();
            if (!IsNumeric(((TextBox)sender).Text) || Convert.ToDouble((((TextBox)sender).Text)) <= 0)
            {
                oWarning.Message = "Please enter a value greater than 0";
                oWarning.DisplayMessage();
                e.Cancel = true;
            }
        }//ValidatingGreaterThan0

        /// <summary>
        /// Validates to check number is valid probability
        /// </summary>
        private void ValidatingProb(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PMxWarning oWarning = new PMxWarning();
            // Both ends are allowed: 0 and 1 pass, while 1.01 and -0.5 raise the warning.
            if (!IsNumeric(((TextBox)sender).Text) || Convert.ToDouble((((TextBox)sender).Text)) < 0 || Convert.ToDouble((((TextBox)sender).Text)) > 1)
            {
                oWarning.Message = "Please enter a value between 0 and 1";
                oWarning.DisplayMessage();
                e.Cancel = true;
            }
        }//ValidatingProb

        #endregion

        #region "Event Handlers"

        //Pop up bigger charts for reporting
        private void chart_DoubleClick(object sender, System.EventArgs e)
        {
            // The clicked chart's font is set to Tahoma 11 before it is serialized, so the pop-up
            // copy is drawn in that font.
            C1Chart oC1Chart = (C1.Win.C1Chart.C1Chart)sender;
            oC1Chart.Font = new Font("Tahoma", 11);
            // Only chartReproPlanMx has its legend turned on, so that the legend is part of the
            // saved copy.
            if (oC1Chart.Name == "chartReproPlanMx")
            {
                oC1Chart.Legend.Visible = true;
            }
            // The pop-up form gets a string snapshot of the chart, so later changes to the source
            // chart do not reach it.
            new PMx.frmGraph(((C1.Win.C1Chart.C1Chart)sender).SaveChartToString(), m_Project).Show();
            // After the pop-up is shown, the source chart's legend is hidden, whichever chart was
            // double-clicked.
            oC1Chart.Legend.Visible = false;
        }

        /// <summary>
        /// To test timing of pedigree conversions
        /// </summary>
        /// <param name="isStart"></param>
        private void timer(bool isStart)
        {
            // Calls must be paired: a start call stores the time in m_start, and the next stop
            // call measures from it.
            if (isStart)
            {
                m_start = DateTime.Now;
            }
            else
            {
                TimeSpan duration = DateTime.Now.Subtract(m_start);
                // The elapsed time is shown in milliseconds with four decimals, so 12.5 ms appears
                // as "12.5000".
                MessageBox.Show(duration.TotalMilliseconds.ToString("0.0000"));
            }
        }
        #endregion
    }
}
