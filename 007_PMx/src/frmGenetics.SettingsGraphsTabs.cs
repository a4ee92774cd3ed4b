/*
 * Fills the Settings tab, the Graphs tab and the population summary from the current population
 * (m_Pop and m_Project.GenPopulation) and the MateRx assumptions. SetTabSettings fills each combo
 * box in a fixed order and then casts a stored enum value to int to use as SelectedIndex, so the
 * item order and the enum order have to line up. SetTabGraphs sorts and filters the graph lists
 * only while IsLoading is set. On every call it redraws the yearly, founder and individual charts
 * and rebuilds the graph variable list by reflection over methods whose names start with
 * "_GraphGet". SetCurrentPopStatsLabel writes the dynamic statistics into lblPopCurrent and into
 * fixed cells of fgSummary, and SetTabMeta forwards to an overload with fixed arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using PMxCoreData;
using C1.Win.C1Chart;
using Genetics;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Each combo box is cleared before it is refilled, so calling this more than once does not
        /// duplicate entries. Each stored value is then selected by its integer value, which only
        /// works while items are added in the enum's order.
        /// </summary>
        private void SetTabSettings()
        {
            // The six entries are added in the order that inheritMode's integer value indexes. For
            // example, an inheritMode with underlying value 2 selects the third item, the "X
            // chromosome" label.
            cboInheritance.Items.Clear();
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Autosomal (Mendelian)"));
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Maternal (mt)"));
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("X chromosome"));
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Y chromosome"));
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Z chromosome"));
            cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("W chromosome"));
            cboInheritance.SelectedIndex = (int)m_Pop.inheritMode;

            // Same pattern with three entries: ActiveProbAssumption cast to int picks one of them,
            // so its value has to fall in 0 to 2 for the SelectedIndex assignment to succeed.
            cboSettingsGA.Items.Clear();
            cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("ProbParents"));
            cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("LikelyParents"));
            cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("OmitUncertain"));
            cboSettingsGA.SelectedIndex = (int)m_Pop.ActiveProbAssumption;

            // The weights are shown with two decimals, so 0.5 appears as "0.50".
            txtSettingsKinshipWt.Text = m_Pop.KinshipWt.ToString("0.00");
            chkSettingsIncludeFounders.Checked = m_Pop.InclFounders;
            chkSettingsWtGroups.Checked = m_Pop.WtGroups;
            txtSettingsFixedKinshipWt.Text = m_Pop.FixedKinshipWt.ToString("0.00");

            // Each control is enabled under its own condition: the probability assumption when
            // some uncertainty exists, the kinship weight unless PedKnownCurrent is exactly 1,
            // group weighting when there is at least one current group, and the fixed weight only
            // when fixed kinships exist.
            cboSettingsGA.Enabled = m_Pop.SomeUncertainty;
            txtSettingsKinshipWt.Enabled = m_Pop.PedKnownCurrent != 1;
            chkSettingsWtGroups.Enabled = m_Pop.NGroupsCurrent != 0;
            txtSettingsFixedKinshipWt.Enabled = m_Pop.hasFixedKinships;

            // The date is shown in short form, and this label's enabled state is always the
            // opposite of label2's.
            label45.Text = "Analysis Date (mm/dd/yyyy): " + m_Pop.AnalysisDate.ToShortDateString();
            label45.Enabled = !label2.Enabled;
            dtpSettingsAnalysisDate.Value = m_Pop.AnalysisDate;
            dtpSettingsStartDate.Value = m_Pop.StartDate;
            txtSettingsGenedropIter.Text = m_Pop.NumIterations.ToString();

            /// MSI assumptions tab
            cboMSIFBreakPointMethod.Enabled = true;
            // All MSI controls start out enabled here. The check further down turns them off again
            // when MateRx is not in use or has failed, so that check has to stay after this block.
            cboMSIGeneticVauleType.Enabled = true;
            cboMSIMKDiffMethod.Enabled = true;
            cboMSIHandelingUnknownSex.Enabled = true;
            cboMSIMethod.Enabled = true;
            btnMSIEditWeights.Enabled = true;
            btnMSIDefaults.Enabled = true;
            btnMSIEditHowUnksAffectMSI.Enabled = true;
            lnklblMSIDetails.Enabled = true;
            lnklblMSIDetails.Text = PMxWarning.StringLibrary.LookupValueFromKey("Details") + "...";
            cbPotentialFndrs.Text = PMxWarning.StringLibrary.LookupValueFromKey("Max(MSI) = 3.5 for Potential Founders");
            cbPotentialFndrs.Enabled = true;

            // Clearing all six MSI combo boxes before the loops keeps repeated calls from stacking
            // items.
            cboMSIFBreakPointMethod.Items.Clear();
            cboMSIGeneticVauleType.Items.Clear();
            cboMSIHandelingUnknownSex.Items.Clear();
            cboMSIMethod.Items.Clear();
            cboMSIMKDiffMethod.Items.Clear();
            cboMSIEditBins.Items.Clear();

            // Each loop casts the indices 0..n-1 to a MateRx enum and uses the enum name as a
            // string-library key, so item i stands for enum value i. The hard-coded counts (2, 2,
            // 2, 4, 2, 4) bound the values that can be selected below; a stored value past its
            // count would be out of range for SelectedIndex.
            for (int i = 0; i < 2; i++)
            {
                cboMSIFBreakPointMethod.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.f_breakpointMethod)i).ToString()));
            }
            for (int i = 0; i < 2; i++)
            {
                cboMSIGeneticVauleType.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.GeneticValueType)i).ToString()));
            }
            for (int i = 0; i < 2; i++)
            {
                cboMSIMKDiffMethod.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.gv_diff_method)i).ToString()));
            }
            for (int i = 0; i < 4; i++)
            {
                cboMSIHandelingUnknownSex.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.handeling_UnknownSex)i).ToString()));
            }
            for (int i = 0; i < 2; i++)
            {
                cboMSIMethod.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.MSI_method)i).ToString()));
            }
            for (int i = 0; i < 4; i++)
            {
                cboMSIEditBins.Items.Add(m_Project.StringLibrary.LookupValueFromKey(((MateRxApp.MateRxEnums.EditBinType)i).ToString()));
            }

            // Convert.ToInt32 on an enum returns its underlying number. Because of the loops
            // above, that number is also the item's index.
            cboMSIFBreakPointMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.F_BreakpointMethod);
            cboMSIGeneticVauleType.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.GeneticValueType);
            cboMSIMKDiffMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.GV_Diff_Method);
            cboMSIHandelingUnknownSex.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.HandleUNKSexMethod);
            cboMSIMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.MSIMethod);

            // Weight editing is turned off for the Tulsa MSI method and on for any other method.
            if (m_MateRxAssumptions.MSIMethod == MateRxApp.MateRxEnums.MSI_method.Tulsa)
            {
                btnMSIEditWeights.Enabled = false;
            }
            else
            {
                btnMSIEditWeights.Enabled = true;
            }
            // The bin editor always starts at its first entry; no stored bin choice is read here.
            cboMSIEditBins.SelectedIndex = 0;
            cbPotentialFndrs.Checked = m_MateRxAssumptions.PotFounders;

            // This block overrides every enable made above when the project is not using MateRx or
            // MateRx reports failure. It also disables cboMSIEditBins and btnMSIGoEditBin, which
            // the block above never enables.
            if (!m_Project.UsingMateRx || m_MateRx.MateRxFail)
            {
                cboMSIFBreakPointMethod.Enabled = false;
                cboMSIGeneticVauleType.Enabled = false;
                cboMSIMKDiffMethod.Enabled = false;
                cboMSIHandelingUnknownSex.Enabled = false;
                cboMSIMethod.Enabled = false;
                btnMSIEditWeights.Enabled = false;
                cboMSIEditBins.Enabled = false;
                btnMSIDefaults.Enabled = false;
                btnMSIEditHowUnksAffectMSI.Enabled = false;
                btnMSIGoEditBin.Enabled = false;
                lnklblMSIDetails.Enabled = false;
                cbPotentialFndrs.Enabled = false;
            }


            // These three assignments run in every case, so the add-files and OK buttons end up
            // disabled and btnMSIGoEditBin ends up enabled whatever the MateRx check decided.
            btnAddFiles.Enabled = false;
            btnOK.Enabled = false;
            btnMSIGoEditBin.Enabled = true;
        }

        /// <summary>
        /// Sort combos, sort state and the individual filter are reset only while IsLoading is set.
        /// The charts and the variable list are rebuilt from the current graphIndividuals and
        /// graphFounders on every call.
        /// </summary>
        private void SetTabGraphs()
        {
            int i;
            // set up variables that don't change unless alleles added, etc.
            if (IsLoading)
            {
                // The individual sort combo lists each name in IndividualVarNames, while the
                // founder sort combo gets four fixed keys.
                cboGraphIndSort.Items.Clear();
                cboGraphFounderSort.Items.Clear();
                for (i = 0; i < m_Project.IndividualVarNames.Count; i++)
                {
                    cboGraphIndSort.Items.Add(m_Project.IndividualVarNames[i]);
                }
                cboGraphFounderSort.Items.Add(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));
                cboGraphFounderSort.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Representation"));
                cboGraphFounderSort.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Retention"));
                cboGraphFounderSort.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Descendants"));
                sortGraphIndVar = "UniqueID";
                sortGraphIndOrder = true;
                // sortVar and sortOrder are copied from the graph settings just before
                // graphIndividuals.Sort(CompareInd), so the shared sort fields hold the graph's
                // choice at the moment the sort runs.
                sortVar = sortGraphIndVar;
                sortOrder = sortGraphIndOrder;
                graphIndividuals.Sort(CompareInd);
                sortGraphFounderVar = "UniqueID";
                sortGraphFounderOrder = true;
                graphFounders.Sort(CompareFounder);
                // The stored graph filter is reset to defaultFilterGraphInd and applied to
                // graphIndividuals, with lblGraphsFilter passed along for display.
                m_Project.GenTableFilterGraphInd = defaultFilterGraphInd;
                FilterListIndividuals(graphIndividuals, m_Project.GenTableFilterGraphInd, lblGraphsFilter);
            }

            List<double> x;
            List<double> y;
            // iTimes is the number of annual population records. When it is zero, the four
            // time-series charts are hidden rather than drawn empty.
            int iTimes = m_Project.GenPopulation.m_AnnualPops.Count;

            if (iTimes > 0)
            {
                chartPopGD.Visible = true;
                chartPopFounder.Visible = true;
                chartPopF.Visible = true;
                chartFGEvsTime.Visible = true;

                x = new List<double>();
                y = new List<double>();

                // Each time series pairs GetYr(i) with one yearly statistic, so three annual
                // records give three (year, value) points.
                for (i = 0; i < iTimes; i++)
                {
                    x.Add(Convert.ToDouble(m_Project.GenPopulation.GetYr(i)));
                    y.Add(Convert.ToDouble(m_Project.GenPopulation.GetGeneDiversityYr(i)));
                }
                // This call passes two numbers (0, 1) where the other three DoPlot calls pass only
                // 0, so it goes through a different overload.
                PMxChart.DoPlot(chartPopGD, m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"), 0, 1, x, y);

                x = new List<double>();
                y = new List<double>();

                for (i = 0; i < iTimes; i++)
                {
                    x.Add(Convert.ToDouble(m_Project.GenPopulation.GetYr(i)));
                    y.Add(Convert.ToDouble(m_Project.GenPopulation.GetNumFoundersYr(i)));
                }
                PMxChart.DoPlot(chartPopFounder, m_Project.StringLibrary.LookupValueFromKey("Founders"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Founders"), 0, x, y);

                x = new List<double>();
                y = new List<double>();

                for (i = 0; i < iTimes; i++)
                {
                    x.Add(Convert.ToDouble(m_Project.GenPopulation.GetYr(i)));
                    y.Add(Convert.ToDouble(m_Project.GenPopulation.GetFounderGenomeEquivalentsYr(i)));
                }
                PMxChart.DoPlot(chartFGEvsTime, m_Project.StringLibrary.LookupValueFromKey("Founder Genome Equivalents"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("FGE"), 0, x, y);

                x = new List<double>();
                y = new List<double>();

                for (i = 0; i < iTimes; i++)
                {
                    x.Add(Convert.ToDouble(m_Project.GenPopulation.GetYr(i)));
                    y.Add(Convert.ToDouble(m_Project.GenPopulation.GetMeanInbreedingYr(i)));
                }
                PMxChart.DoPlot(chartPopF, m_Project.StringLibrary.LookupValueFromKey("Mean Inbreeding"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Mean F"), 0, x, y);
            }
            else
            {
                chartPopGD.Visible = false;
                chartPopFounder.Visible = false;
                chartPopF.Visible = false;
                chartFGEvsTime.Visible = false;
            }

            // update founder graphs
            List<string> xS = new List<string>();
            // Each of the four founder bar charts walks graphFounders in its current sort order.
            // It labels bars with the founder ID and takes values under the population's
            // ActiveProbAssumption.
            y = new List<double>();
            for (i = 0; i < graphFounders.Count; i++)
            {
                xS.Add(graphFounders[i].ID);
                y.Add(graphFounders[i].GetKRepresentation(m_Project.GenPopulation.ActiveProbAssumption));
            }
            PMxChart.DoPlotBarTextLabels(chartFounderRepresent, m_Project.StringLibrary.LookupValueFromKey("Founder Representation"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("Representation"), 0, xS, y);

            xS = new List<string>();
            y = new List<double>();
            for (i = 0; i < graphFounders.Count; i++)
            {
                xS.Add(graphFounders[i].ID);
                y.Add(graphFounders[i].GetDescendants(m_Project.GenPopulation.ActiveProbAssumption));
            }
            PMxChart.DoPlotBarTextLabels(chartFounderDescendants, m_Project.StringLibrary.LookupValueFromKey("Founder Descendants"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("Descendants"), 0, xS, y);

            xS = new List<string>();
            y = new List<double>();
            for (i = 0; i < graphFounders.Count; i++)
            {
                xS.Add(graphFounders[i].ID);
                y.Add(graphFounders[i].GetKContribution(m_Project.GenPopulation.ActiveProbAssumption));
            }
            PMxChart.DoPlotBarTextLabels(chartFounderContrib, m_Project.StringLibrary.LookupValueFromKey("Founder Contribution"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("Contribution"), 0, xS, y);

            xS = new List<string>();
            y = new List<double>();
            for (i = 0; i < graphFounders.Count; i++)
            {
                xS.Add(graphFounders[i].ID);
                y.Add(graphFounders[i].GetPotentialRetention(m_Project.GenPopulation.ActiveProbAssumption));
            }
            PMxChart.DoPlotBarTextLabels(chartFounderRentent, m_Project.StringLibrary.LookupValueFromKey("Founder Retention"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("Retention"), 0, xS, y);


            // update individual graphs
            xS = new List<string>();
            y = new List<double>();
            // Mean kinship values of -0.999 or less are skipped. The skipped individuals get no
            // bar, and the labels and values stay paired one to one.
            for (i = 0; i < graphIndividuals.Count; i++)
            {
                double value = graphIndividuals[i].MKCurrent;
                if (value > -0.999)
                {
                    xS.Add(graphIndividuals[i].ID);
                    y.Add(value);
                }
            }
            PMxChart.DoPlotBarTextLabels(chartIndMK, m_Project.StringLibrary.LookupValueFromKey("Mean Kinship"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("Mean Kinship"), 0, xS, y);

            xS = new List<string>();
            y = new List<double>();
            for (i = 0; i < graphIndividuals.Count; i++)
            {
                double value = graphIndividuals[i].FCurrent;
                // For inbreeding the cutoff is different: only values above -5 are plotted.
                if (value > -5)
                {
                    xS.Add(graphIndividuals[i].ID);
                    y.Add(value);
                }
            }
            PMxChart.DoPlotBarTextLabels(chartIndF, m_Project.StringLibrary.LookupValueFromKey("Inbreeding"),
                                     m_Project.StringLibrary.LookupValueFromKey("UniqueID"),
                                     m_Project.StringLibrary.LookupValueFromKey("F"), 0, xS, y);

            // make kinship freq hist
            List<double> firstList = new List<double>();
            // The mean kinship histogram uses the same -0.999 cutoff as the bar chart above, so
            // both charts cover the same individuals.
            for (i = 0; i < graphIndividuals.Count; i++)
            {
                double value = graphIndividuals[i].MKCurrent;
                if (value > -0.999)
                {
                    firstList.Add(value);
                }
            }
            // The fifth argument is 1% of the largest value, so a maximum of 0.25 gives 0.0025.
            PMxChart.DoPlotFreqHistogram(chartHistogramMK, m_Project.StringLibrary.LookupValueFromKey("Frequency Histogram for Mean Kinship"),
                                                          m_Project.StringLibrary.LookupValueFromKey("Mean Kinship"),
                                                          m_Project.StringLibrary.LookupValueFromKey("Frequency"),
                                                          (PMxChart.ListMax(firstList) * 0.01), false, firstList);
            // make F freq hist
            firstList = new List<double>();
            for (i = 0; i < graphIndividuals.Count; i++)
            {
                double value = graphIndividuals[i].FCurrent;
                if (value > -5)
                {
                    firstList.Add(value);
                }
            }
            // Here the axis title is the literal "F" and is not looked up in the string library.
            // The size argument is again 1% of the list maximum.
            PMxChart.DoPlotFreqHistogram(chartHistogramF, m_Project.StringLibrary.LookupValueFromKey("Frequency Histogram for Inbreeding"),
                                        "F",
                                        m_Project.StringLibrary.LookupValueFromKey("Frequency"),
                                        (PMxChart.ListMax(firstList) * 0.01), false, firstList);

            // update graph listbox
            // individual characteristics
            lstGraphVarList.Items.Clear();
            // The list is cleared first. Every public method of Individual whose name starts with
            // "_GraphGet" then adds one entry, and the rest of the name is the string-library key,
            // so "_GraphGetMK" would look up "MK". With generic or age-based stages, names
            // containing Vx, BalancedRank, KV, dGV or ProbLoss are skipped.
            MethodInfo[] methods = typeof(Individual).GetMethods();
            for (i = 0; i < methods.Length; i++)
            {
                if (methods[i].Name.StartsWith("_GraphGet"))
                {
                    string src = methods[i].Name.Substring("_GraphGet".Length);
                    string strName = m_Project.StringLibrary.LookupValueFromKey(src);
                    if (m_Project.GenericStages || m_Project.AgeBasedStages)
                    {
                        if (src.Contains("Vx") || src.Contains("BalancedRank") || src.Contains("KV") || src.Contains("dGV") || src.Contains("ProbLoss"))
                            continue;
                    }
                        lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Ind") + ": " + strName);
                }
            }
            // founder characteristics
            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founder") + ": " + m_Project.StringLibrary.LookupValueFromKey("Representation"));
            // The founder entries are fixed and not found by reflection. They are always added,
            // even when there are no founders.
            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founder") + ": " + m_Project.StringLibrary.LookupValueFromKey("Retention"));
            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founder") + ": " + m_Project.StringLibrary.LookupValueFromKey("Descendants"));
            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founder") + ": " + m_Project.StringLibrary.LookupValueFromKey("Contribution"));
            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Founder") + ": " + m_Project.StringLibrary.LookupValueFromKey("PotentialRetention"));

            // population characteristics
            if (iTimes > 0)
            {
                // Population entries come from Population's "_GraphGet" methods only when annual
                // records exist. With generic or age-based stages, names containing "GeneValue"
                // are left out.
                methods = typeof(Population).GetMethods();
                for (i = 0; i < methods.Length; i++)
                {
                    if (methods[i].Name.StartsWith("_GraphGet"))
                    {
                        if (m_Project.GenericStages || m_Project.AgeBasedStages)
                        {
                            if (methods[i].Name.Contains("GeneValue"))
                                continue;
                        }
                            lstGraphVarList.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Pop") + ": " + m_Project.StringLibrary.LookupValueFromKey(methods[i].Name.Substring("_GraphGet".Length)));
                    }
                }
            }
            // Setting Sorted reorders every entry by its displayed text, so the order of the
            // additions above does not matter. The five founder entries mean the list is never
            // empty when index 0 is selected.
            lstGraphVarList.Sorted = true;
            lstGraphVarList.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the one-line summary shown below the pedigree and fills column 2 of fixed rows in
        /// fgSummary, all from the population's dynamic values.
        /// </summary>
        public void SetCurrentPopStatsLabel()
        {
            // update population labels listed below pedigree
            lblPopCurrent.Text = m_Project.StringLibrary.LookupValueFromKey("GD") + " = " +
                                 m_Pop.GeneDiversityDynamic.ToString("0.0000");
            // The gene value part is added only when GeneValueDynamic is above zero. The same test
            // below decides between a number and "----" in row 14.
            if (m_Pop.GeneValueDynamic > 0)
            {
                lblPopCurrent.Text = lblPopCurrent.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("GV") + " = " + m_Pop.GeneValueDynamic.ToString("0.0000");
            }
            // Mean kinship is derived and not read directly, so a gene diversity of 0.9512 shows
            // MK = 0.0488. Row 15 below uses the same formula.
            double MK = 1.0 - m_Pop.GeneDiversityDynamic;
            lblPopCurrent.Text = lblPopCurrent.Text + "; " + m_Project.StringLibrary.LookupValueFromKey("MK") + " = " + MK.ToString("0.0000") + "; " +
                                 m_Project.StringLibrary.LookupValueFromKey("% Known") + " = " + m_Pop.AnalKnownDynamic.ToString("0.0%") + "; " +
                                 m_Project.StringLibrary.LookupValueFromKey("N") + " = " + m_Pop.NDynamic.ToString("0.0");

            // update table on left side of window
            fgSummary[4, 2] = m_Pop.NIndividualsDynamic.ToString("0.00");
            // The row indexes are fixed positions in fgSummary. This method leaves rows 10, 12,
            // 13, 16 and 18 to 20 untouched.
            fgSummary[5, 2] = m_Pop.NGroupsDynamic.ToString("0.00");
            fgSummary[6, 2] = m_Pop.NumLivingDescendantsDynamic.ToString("0.00");
            // The "0.0%" format multiplies by 100, so 0.875 is shown as "87.5%".
            fgSummary[7, 2] = m_Pop.PedKnownDynamic.ToString("0.0%");
            fgSummary[8, 2] = m_Pop.AnalKnownDynamic.ToString("0.0%");
            fgSummary[9, 2] = m_Pop.CertaintyDynamic.ToString("0.0%");
            fgSummary[11, 2] = m_Pop.GeneDiversityDynamic.ToString("0.0000");
            if (m_Pop.GeneValueDynamic > 0)
            {
                fgSummary[14, 2] = m_Pop.GeneValueDynamic.ToString("0.0000");
            }
            else
            {
                // "----" stands in for the gene value whenever it is zero or negative.
                fgSummary[14, 2] = "----";
            }
            double k = 1.0 - m_Pop.GeneDiversityDynamic;
            fgSummary[15, 2] = k.ToString("0.0000");
            fgSummary[17, 2] = m_Pop.FounderGenomeEquivalentsDynamic.ToString("0.00");
            fgSummary[21, 2] = m_Pop.MeanInbreedingDynamic.ToString("0.0000");
        }

        /// <summary>
        /// The parameterless form always passes false and then true to the two-argument SetTabMeta.
        /// </summary>
        private void SetTabMeta()
        {
            SetTabMeta(false, true);
        }

    }
}
