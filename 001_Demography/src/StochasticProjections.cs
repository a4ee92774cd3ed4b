/*
 * Runs a Monte Carlo projection of an age- and sex-structured population and keeps summary
 * statistics of the runs. The constructor does all the work. For each simulation it draws a
 * starting age structure from the observed one, then advances it one step at a time: individual
 * survival draws, Poisson births, optional birth plans, add/remove plans and availability plans. A
 * run counts as extinct once either sex reaches zero. Per-step counts and per-simulation log
 * growth rates go into shared lists. After the last simulation the constructor computes means and
 * percentile bounds, then hands itself to a ProjectionsSummary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PMxCoreData;

namespace Demography
{
    public class StochasticProjections
    {

        private PMxWarning w = new PMxWarning();
        /// <summary>
        /// Scratch list reused by BreedWithLimitedFemales: it is cleared and refilled on each call,
        /// one entry per candidate female.
        /// </summary>
        private List<breeder> breeders;

        /// <summary>
        /// Step indices 0..ProjectNUnits, one more entry than the number of projected steps, used
        /// as the x axis for yData.
        /// </summary>
        public List<int> xData = new List<int>();
        /// <summary>
        /// One list per simulation holding the total size at each step. Entry 0 is the observed
        /// AgeStructure.NTotal, and steps after an extinction hold zeros.
        /// </summary>
        public List<List<int>> yData = new List<List<int>>();


        /// <summary>
        /// Outer index is the step (0..ProjectNUnits), inner list holds one count per simulation.
        /// GetCIsStochasticProjections sorts each inner list in place, so after construction the
        /// entries no longer follow simulation order.
        /// </summary>
        private List<List<int>> m_NMales;
        public List<List<int>> NMales
        {
            get { return m_NMales; }
        }
        private List<List<int>> m_NFemales;
        public List<List<int>> NFemales
        {
            get { return m_NFemales; }
        }
        private List<List<int>> m_NTotal;
        public List<List<int>> NTotal
        {
            get { return m_NTotal; }
        }
        /// <summary>
        /// One mean log growth rate per simulation, taken over its non-extinct steps and not yet
        /// rescaled. Simulations that die out at the first step add nothing, and the list is sorted
        /// in place when the bounds are computed.
        /// </summary>
        private List<double> m_StochasticROverall;
        public List<double> StochasticROverall
        {
            get { return m_StochasticROverall; }
        }
        private List<double> m_RMales;
        public List<double> RMales
        {
            get { return m_RMales; }
        }
        private List<double> m_RFemales;
        public List<double> RFemales
        {
            get { return m_RFemales; }
        }
        private double m_MeanRMales;
        public double MeanRMales
        {
            get { return m_MeanRMales; }
        }
        private double m_MeanRFemales;
        public double MeanRFemales
        {
            get { return m_MeanRFemales; }
        }
        private double m_LowerCIRMales;
        public double LowerCIRMales
        {
            get { return m_LowerCIRMales; }
        }
        private double m_UpperCIRMales;
        public double UpperCIRMales
        {
            get { return m_UpperCIRMales; }
        }
        private double m_LowerCIRFemales;
        public double LowerCIRFemales
        {
            get { return m_LowerCIRFemales; }
        }
        private double m_UpperCIRFemales;
        public double UpperCIRFemales
        {
            get { return m_UpperCIRFemales; }
        }
        private double m_MeanStoROverall;
        public double MeanStoROverall
        {
            get { return m_MeanStoROverall; }
        }
        private double m_LowerCIStochROverall;
        public double LowerCIStochROverall
        {
            get { return m_LowerCIStochROverall; }
            set { m_LowerCIStochROverall = value; }
        }
        private double m_UpperCIStocchROverall;

        public double UpperCIStochROverall
        {
            get { return m_UpperCIStocchROverall; }
            set { m_UpperCIStocchROverall = value; }
        }
        /// <summary>
        /// Log growth of the total over the first step, one entry per simulation that survives that
        /// step.
        /// </summary>
        private List<double> m_StochasticRNextYear;
        private double m_MeanStochasticRNextYear;
        public double MeanStochasticRNextYear
        {
            get { return m_MeanStochasticRNextYear; }
        }
        private double m_LowerStochRNextYear;
        public double LowerStochRNextYear
        {
            get { return m_LowerStochRNextYear; }
        }
        private double m_UpperStochRNextYear;
        public double UpperStochRNextYear
        {
            get { return m_UpperStochRNextYear; }
        }
        private List<double> m_MeanNMales;
        public List<double> MeanNMales
        {
            get { return m_MeanNMales; }
        }
        private List<double> m_MeanNFemales;
        public List<double> MeanNFemales
        {
            get { return m_MeanNFemales; }
        }
        private List<double> m_MeanNTotal;
        public List<double> MeanNTotal
        {
            get { return m_MeanNTotal; }
            set { m_MeanNTotal = value; }
        }
        private List<int> m_LowerCINMales;
        public List<int> LowerCINMales
        {
            get { return m_LowerCINMales; }
        }
        private List<int> m_UpperCINMales;
        public List<int> UpperCINMales
        {
            get { return m_UpperCINMales; }
        }
        private List<int> m_LowerCINFemales;
        public List<int> LowerCINFemales
        {
            get { return m_LowerCINFemales; }
        }
        private List<int> m_UpperCINFemales;
        public List<int> UpperCINFemales
        {
            get { return m_UpperCINFemales; }
        }
        private List<int> m_LowerCINTotal;
        public List<int> LowerCINTotal
        {
            get { return m_LowerCINTotal; }
        }
        private List<int> m_UpperCINTotal;
        public List<int> UpperCINTotal
        {
            get { return m_UpperCINTotal; }
        }
        /// <summary>
        /// Counts extinct simulations during the run, then the constructor divides it by NSims to
        /// give a proportion.
        /// </summary>
        private double m_PE;
        public double PExtinction
        {
            get { return m_PE; }
        }
        /// <summary>
        /// Pairs a female's age class with a uniform random key, so sorting on the key shuffles the
        /// candidate breeders.
        /// </summary>
        private struct breeder
        {
            public double age;
            public double xrand;
        }
        public int NSims
        {
            get { return m_nsims; }
            set { m_nsims = value; }
        }
        /// <summary>
        /// Like the other two next-year probabilities, this holds a raw tally while the simulations
        /// run and a fraction of NSims afterwards.
        /// </summary>
        private double m_ProbDeclineNextYear;
        public double ProbDeclineNextYear
        {
            get { return m_ProbDeclineNextYear; }
            set { m_ProbDeclineNextYear = value; }
        }
        private double m_ProbIncreaseNextYear;
        public double ProbIncreaseNextYear
        {
            get { return m_ProbIncreaseNextYear; }
            set { m_ProbIncreaseNextYear = value; }
        }
        private double m_ProbSameSizeNextYear;
        public double ProbSameSizeNextYear
        {
            get { return m_ProbSameSizeNextYear; }
            set { m_ProbSameSizeNextYear = value; }
        }
        /// <summary>
        /// Per-age-class counts of males and females; index i is age class i.
        /// </summary>
        public struct AS
        {
            public List<int> males;
            public List<int> females;
        }

        /// <summary>
        /// asLast holds the counts entering a step and asNow the counts being built. The lists are
        /// shared by reference, so helpers that take an AS by value still change these counts.
        /// </summary>
        private AS asLast;
        private AS asNow;

        /// <summary>
        /// Per-age survival probabilities, taken from PMidx for continuous birth flow and from Px
        /// otherwise. Entry i-1 moves an animal from class i-1 to class i.
        /// </summary>
        private List<double> pxM;
        private List<double> pxF;
        private List<double> Mx;

        private DemographyType demog;
        private Random rand;
        /// <summary>
        /// Cumulative Poisson probabilities of litter size, one list per age class and indexed by
        /// age. The list is empty where female Mx is zero.
        /// </summary>
        private List<List<double>> cumPoissons;

        private int m_nsims;

        /// <summary>
        /// Totals of the current and previous step, compared only at step 1 to tally increase,
        /// decline or no change.
        /// </summary>
        private int NTotalNow;
        private int NTotalLast;

        private int m_LowerCIFinalNMales;
        public int LowerCIFinalNMales
        {
            get { return m_LowerCIFinalNMales; }
        }
        private double m_MeanFinalNMales;
        public double MeanFinalNMales
        {
            get { return m_MeanFinalNMales; }
        }
        private int m_UpperCIFinalNMales;
        public int UpperCIFinalNMales
        {
            get { return m_UpperCIFinalNMales; }
        }
        private int m_LowerCIFinalNFemales;
        public int LowerCIFinalNFemales
        {
            get { return m_LowerCIFinalNFemales; }
        }
        private double m_MeanFinalNFemales;
        public double MeanFinalNFemales
        {
            get { return m_MeanFinalNFemales; }
        }
        private int m_UpperCIFinalNFemales;
        public int UpperCIFinalNFemales
        {
            get { return m_UpperCIFinalNFemales; }
        }
        private int m_LowerCIFinalNTotal;
        public int LowerCIFinalNTotal
        {
            get { return m_LowerCIFinalNTotal; }
        }
        private double m_MeanFinalNTotal;
        public double MeanFinalNTotal
        {
            get { return m_MeanFinalNTotal; }
        }
        private int m_UpperCIFinalNTotal;
        public int UpperCIFinalNTotal
        {
            get { return m_UpperCIFinalNTotal; }
        }
        private int m_LowerCINNextYearTotal;
        public int LowerCINNextYearTotal
        {
            get { return m_LowerCINNextYearTotal; }
            set { m_LowerCINNextYearTotal = value; }
        }
        private double m_MeanNNextYearTotal;
        public double MeanNNextYearTotal
        {
            get { return m_MeanNNextYearTotal; }
            set { m_MeanNNextYearTotal = value; }
        }
        private int m_UpperCINNextYearTotal;
        public int UpperCINNextYearTotal
        {
            get { return m_UpperCINNextYearTotal; }
            set { m_UpperCINNextYearTotal = value; }
        }
        /// <summary>
        /// Builds 0, 1, 2, ... as doubles, one per entry of MeanNTotal, so it matches the length of
        /// the mean series.
        /// </summary>
        public List<double> YearsToPlot
        {
            get
            {
                List<double> temp = new List<double>();
                for (int i = 0; i < m_MeanNTotal.Count; i++)
                {
                    temp.Add(Convert.ToDouble(i));
                }
                return temp;
            }
        }
        /// <summary>
        /// Multiplies the count of breeding-age males to give how many females can breed in a step.
        /// It is read from AverageMalePerFemaleMx.
        /// </summary>
        private double m_AverageFemalesPerMale;
        public StochasticProjections(DemographyType d)
        {

            demog = d;
            // Created without a seed, so each construction gives a different random sequence and
            // different results.
            rand = new Random();


            m_AverageFemalesPerMale = d.DemoAssumptions.AverageMalePerFemaleMx;
            m_NMales = new List<List<int>>();
            m_NFemales = new List<List<int>>();
            m_NTotal = new List<List<int>>();
            // One inner list per step 0..ProjectNUnits. Every simulation adds exactly one value to
            // each step, either a count or a zero after extinction.
            for (int i = 0; i <= demog.DemoAssumptions.ProjectNUnits; i++)
            {
                m_NFemales.Add(new List<int>());
                m_NMales.Add(new List<int>());
                m_NTotal.Add(new List<int>());
            }

            m_MeanNFemales = new List<double>();
            m_LowerCINFemales = new List<int>();
            m_UpperCINFemales = new List<int>();

            m_MeanNMales = new List<double>();
            m_LowerCINMales = new List<int>();
            m_UpperCINMales = new List<int>();

            m_MeanNTotal = new List<double>();
            m_LowerCINTotal = new List<int>();
            m_UpperCINTotal = new List<int>();


            m_RMales = new List<double>();
            m_RFemales = new List<double>();
            m_StochasticROverall = new List<double>();
            m_StochasticRNextYear = new List<double>();

            asLast.females = new List<int>();
            asLast.males = new List<int>();
            asNow.females = new List<int>();
            asNow.males = new List<int>();
            // Sizes every per-age list to NumberAgeClasses so later code can index by age without
            // adding entries.
            for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
            {
                asLast.females.Add(0);
                asLast.males.Add(0);
                asNow.females.Add(0);
                asNow.males.Add(0);
            }
            if (demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
            {
                pxM = demog.MaleModelLT.PMidx;
                pxF = demog.FemaleModelLT.PMidx;
            }
            else
            {
                pxM = demog.MaleModelLT.Px;
                pxF = demog.FemaleModelLT.Px;
            }

            for (int t = 0; t <= demog.DemoAssumptions.ProjectNUnits; t++)
            {
                m_MeanNFemales.Add(0);
                m_MeanNMales.Add(0);
                m_MeanNTotal.Add(0);
            }

            // cumPoissons must exist before GeneratePoissonDistributions fills it, and both must
            // be ready before the simulation loop breeds any female.
            Mx = demog.FemaleModelLT.Mx;
            cumPoissons = new List<List<double>>();
            GeneratePoissonDistributions();

            int nmales = 0;
            int nfemales = 0;
            double rtotal = 0;
            double rmales = 0;
            double rfemales = 0;
            double nroutines = 0;

            breeders = new List<breeder>();
            for (int t = 0; t < demog.DemoAssumptions.ProjectNUnits + 1; t++)
            {
                xData.Add(t);
            }
            m_nsims = demog.DemoAssumptions.NSimulations;
            // Each simulation restarts from the observed age structure. Only the lists indexed by
            // step, the growth-rate lists and the tallies carry over between simulations.
            for (int n = 1; n <= m_nsims; n++)
            {
                List<int> yd = new List<int>();

                // Fills asLast and records the step-0 counts, but yd begins with the observed
                // total rather than the sampled one.
                WriteCurrentAliveToStochasticAgeStru();
                yd.Add((int)demog.AgeStructure.NTotal);
                rtotal = 0;
                rmales = 0;
                rfemales = 0;
                nroutines = 0;
                for (int t = 1; t <= demog.DemoAssumptions.ProjectNUnits; t++)
                {
                    ProjectToNextYear(t);
                    nmales = Convert.ToInt32(Tools.SumOf(asNow.males));
                    nfemales = Convert.ToInt32(Tools.SumOf(asNow.females));

                    // Losing all of either sex ends the run. The remaining steps, including this
                    // one, get zeros so that every step list keeps one entry per simulation.
                    if (nmales == 0 || nfemales == 0)
                    {
                        m_PE = m_PE + 1;
                        ZeroAgeClasses();

                        for (int z = t; z <= demog.DemoAssumptions.ProjectNUnits; z++)
                        {
                            m_NMales[z].Add(0);
                            m_NFemales[z].Add(0);
                            m_NTotal[z].Add(0);
                            yd.Add(0);
                        }

                        break;
                    }
                    else
                    {
                        // Over the ceiling, counts are rescaled and then re-summed, because
                        // rounding per age class can leave the total a little off MaxProjectionN.
                        if (nmales + nfemales > demog.DemoAssumptions.MaxProjectionN)
                        {
                            setAsNowToMaxN(asNow);
                            nmales = Convert.ToInt32(Tools.SumOf(asNow.males));
                            nfemales = Convert.ToInt32(Tools.SumOf(asNow.females));
                            m_NFemales[t].Add(nfemales);
                            m_NMales[t].Add(nmales);
                            NTotalNow = nmales + nfemales;
                            m_NTotal[t].Add(NTotalNow);
                            yd.Add(NTotalNow);
                        }
                        else
                        {
                            m_NMales[t].Add(nmales);
                            m_NFemales[t].Add(nfemales);
                            m_NTotal[t].Add(Convert.ToInt32(nfemales + nmales));
                            NTotalNow = nmales + nfemales;
                            yd.Add(NTotalNow);
                        }
                        // Each step adds ln(N_t / N_t-1) for males, females and the total, using
                        // counts after any capping. Total growth from 40 to 44 adds ln(1.1) ≈
                        // 0.0953, and the sums are later divided by the number of steps taken.
                        double remp = System.Math.Log(nmales / (double)Tools.SumOf(asLast.males));
                        rmales += remp;
                        remp = System.Math.Log(nfemales / (double)Tools.SumOf(asLast.females));
                        rfemales += remp;
                        remp = System.Math.Log((nmales + nfemales) / (double)(Tools.SumOf(asLast.males) + Tools.SumOf(asLast.females)));
                        rtotal += remp;
                        nroutines += 1;
                        // Only the first step feeds the next-year rate and the tallies. A run that
                        // dies out at step 1 adds to none of the three tallies, so the three
                        // probabilities can sum to less than one.
                        if (t == 1)
                        {
                            m_StochasticRNextYear.Add(remp);
                            if (NTotalNow > NTotalLast)
                            {
                                m_ProbIncreaseNextYear += 1;
                            }
                            else if (NTotalNow < NTotalLast)
                            {
                                m_ProbDeclineNextYear += 1;
                            }
                            else
                            {
                                m_ProbSameSizeNextYear += 1;
                            }
                        }
                    }
                    // Moves this step's counts into asLast and clears asNow, because
                    // ProjectToNextYear adds into asNow rather than assigning it.
                    CopyNowToLast();

                }
                // If extinction happens at the first step, nroutines is zero and the simulation
                // adds no growth rates.
                if (nroutines > 0)
                {
                    m_RMales.Add(rmales / nroutines);
                    m_RFemales.Add(rfemales / nroutines);
                    m_StochasticROverall.Add(rtotal / nroutines);
                }
                // Still done after an early break, since the extinction branch has already padded
                // yd to full length.
                yData.Add(yd);
            }
            // Means over all simulations, extinct ones included as zeros. They are taken before
            // GetCIsStochasticProjections sorts the same lists.
            for (int t = 0; t <= demog.DemoAssumptions.ProjectNUnits; t++)
            {
                m_MeanNFemales[t] = Tools.AverageList(m_NFemales[t]);
                m_MeanNMales[t] = Tools.AverageList(m_NMales[t]);
                m_MeanNTotal[t] = Tools.AverageList(m_NTotal[t]);
            }
            int ft = demog.DemoAssumptions.ProjectNUnits;
            m_MeanFinalNMales = Tools.AverageList(m_NMales[ft]);
            m_MeanFinalNFemales = Tools.AverageList(m_NFemales[ft]);
            m_MeanFinalNTotal = Tools.AverageList(m_NTotal[ft]);
            m_MeanNNextYearTotal = Tools.AverageList(m_NTotal[1]);
            m_MeanRMales = ScaledR(Tools.AverageList(m_RMales));
            m_MeanRFemales = ScaledR(Tools.AverageList(m_RFemales));
            m_MeanStoROverall = ScaledR(Tools.AverageList(m_StochasticROverall));
            m_MeanStochasticRNextYear = ScaledR(Tools.AverageList(m_StochasticRNextYear));
            // Turns the raw counts into fractions of NSims.
            m_ProbDeclineNextYear = m_ProbDeclineNextYear / m_nsims;
            m_ProbIncreaseNextYear = m_ProbIncreaseNextYear / m_nsims;
            m_ProbSameSizeNextYear = m_ProbSameSizeNextYear / m_nsims;
            m_PE = m_PE / m_nsims;
            // Removals were summed over every simulation in imposeAvailabilityPlan, so dividing by
            // NSims gives the mean removed per simulation. The plan's lists are changed in place.
            if (demog.AvailabilityPlan.Active == true)
            {
                Availability plan = demog.AvailabilityPlan;
                List<double> males;
                List<double> females;
                for (int t = 0; t <= demog.DemoAssumptions.ProjectNUnits; t++)
                {
                    males = plan.MalesRemoved[t];
                    females = plan.FemalesRemoved[t];
                    for (int i = 0; i < males.Count; i++)
                    {
                        males[i] = males[i] / m_nsims;
                        females[i] = females[i] / m_nsims;
                    }
                }
            }
            // The bounds must be filled in before ProjectionsSummary is built from this object.
            GetCIsStochasticProjections();
            demog.ProjectionsSummary = new ProjectionsSummary(this);

        }
        /// <summary>
        /// Scales every class by MaxProjectionN / total and rounds half up. For 60 males and 90
        /// females with a ceiling of 100 the ratio is 0.667, so a class of 10 becomes 7. The
        /// returned copy is ignored, because the lists are shared with the caller's asNow.
        /// </summary>
        private AS setAsNowToMaxN(AS asNow)
        {
            double males = Tools.SumOf(asNow.males);
            double females = Tools.SumOf(asNow.females);
            double total = males + females;
            double rat = demog.DemoAssumptions.MaxProjectionN / total;
            for (int i = 0; i < asNow.females.Count; i++)
            {
                asNow.females[i] = (int)(asNow.females[i] * rat + 0.5);
                asNow.males[i] = (int)(asNow.males[i] * rat + 0.5);
            }
            return asNow;
        }
        /// <summary>
        /// For each series it sorts the values and reads the entries at rank Count·cip and
        /// Count·(1−cip). These are empirical percentile bounds. Growth rates are rescaled with
        /// ScaledR and counts are used as is.
        /// </summary>
        private void GetCIsStochasticProjections()
        {
            List<int> x = new List<int>();
            List<int> y = new List<int>();
            List<int> z = new List<int>();
            // cip is the fraction cut from each tail, so a 0.95 percentile gives cip = 0.025.
            double cip = 0.5 * (1 - DemographyType.GetCIPercentile(demog.DemoAssumptions.CI));
            m_LowerCINFemales.Clear();
            m_UpperCINFemales.Clear();
            m_LowerCINMales.Clear();
            m_UpperCINMales.Clear();
            m_LowerCINTotal.Clear();
            m_UpperCINTotal.Clear();
            for (int i = 0; i <= demog.DemoAssumptions.ProjectNUnits; i++)
            {
                x = m_NFemales[i];
                y = m_NMales[i];
                z = m_NTotal[i];
                if (x.Count == 0)
                {
                    m_LowerCINFemales.Add(0);
                    m_UpperCINFemales.Add(0);
                    m_LowerCINMales.Add(0);
                    m_UpperCINMales.Add(0);
                    m_LowerCINTotal.Add(0);
                    m_UpperCINTotal.Add(0);
                }
                else
                {
                    // Convert.ToInt32 rounds half to even. With 100 simulations and cip 0.025, the
                    // upper rank 97.5 becomes 98 and the lower rank 2.5 becomes 2. Math.Min keeps
                    // the upper rank within the list.
                    double xd = x.Count * (1 - cip);
                    double xlo = x.Count * cip;
                    int index = Math.Min(x.Count - 1, Convert.ToInt32(xd));
                    int lower = Convert.ToInt32(xlo);
                    // Sorting in place reorders the per-step lists that NMales, NFemales and
                    // NTotal expose.
                    x.Sort();
                    y.Sort();
                    z.Sort();
                    m_LowerCINFemales.Add(x[lower]);
                    m_UpperCINFemales.Add(x[index]);
                    m_LowerCINMales.Add(y[lower]);
                    m_UpperCINMales.Add(y[index]);
                    m_LowerCINTotal.Add(z[lower]);
                    m_UpperCINTotal.Add(z[index]);

                }
            }

            // The ranks are computed before the Count check. If no simulation produced rates, the
            // guard skips indexing and these bounds keep their earlier values.
            double d = m_StochasticROverall.Count * (1 - cip);
            double lower2 = m_StochasticROverall.Count * cip;
            int index2 = Math.Min(m_StochasticROverall.Count - 1, Convert.ToInt32(d));
            int lower3 = Convert.ToInt32(lower2);
            m_StochasticROverall.Sort();
            if (m_StochasticROverall.Count > 0)
            {
                m_LowerCIStochROverall = ScaledR(m_StochasticROverall[lower3]);
                m_UpperCIStocchROverall = ScaledR(m_StochasticROverall[index2]);
            }

            d = m_StochasticRNextYear.Count * (1 - cip);
            lower2 = m_StochasticRNextYear.Count * cip;
            index2 = Math.Min(m_StochasticRNextYear.Count - 1, Convert.ToInt32(d));
            lower3 = Convert.ToInt32(lower2);
            m_StochasticRNextYear.Sort();
            if (m_StochasticRNextYear.Count > 0)
            {
                m_LowerStochRNextYear = ScaledR(m_StochasticRNextYear[lower3]);
                m_UpperStochRNextYear = ScaledR(m_StochasticRNextYear[index2]);
            }

            d = m_RMales.Count * (1 - cip);
            lower2 = m_RMales.Count * cip;
            index2 = Math.Min(m_RMales.Count - 1, Convert.ToInt32(d));
            lower3 = Convert.ToInt32(lower2);
            m_RMales.Sort();
            if (m_RMales.Count > 0)
            {
                m_LowerCIRMales = ScaledR(m_RMales[lower3]);
                m_UpperCIRMales = ScaledR(m_RMales[index2]);
            }

            d = m_RFemales.Count * (1 - cip);
            lower2 = m_RFemales.Count * cip;
            index2 = Math.Min(m_RFemales.Count - 1, Convert.ToInt32(d));
            lower3 = Convert.ToInt32(lower2);
            m_RFemales.Sort();
            if (m_RFemales.Count > 0)
            {
                m_LowerCIRFemales = ScaledR(m_RFemales[lower3]);
                m_UpperCIRFemales = ScaledR(m_RFemales[index2]);
            }


            // The last step's lists were already sorted by the loop above, so sorting them again
            // changes nothing.
            int last = demog.DemoAssumptions.ProjectNUnits;
            if (m_NMales[last].Count == 0)
            {
                m_LowerCIFinalNMales = 0;
                m_UpperCIFinalNMales = 0;
            }
            else
            {
                d = m_NMales[last].Count * (1 - cip);
                lower2 = m_NMales[last].Count * cip;
                index2 = Math.Min(m_NMales[last].Count - 1, Convert.ToInt32(d));
                lower3 = Convert.ToInt32(lower2);
                m_NMales[last].Sort();
                m_LowerCIFinalNMales = m_NMales[last][lower3];
                m_UpperCIFinalNMales = m_NMales[last][index2];
            }


            if (m_NFemales[last].Count == 0)
            {
                m_LowerCIFinalNFemales = 0;
                m_UpperCIFinalNFemales = 0;
            }
            else
            {
                d = m_NFemales[last].Count * (1 - cip);
                lower2 = m_NFemales[last].Count * cip;
                index2 = Math.Min(m_NFemales[last].Count - 1, Convert.ToInt32(d));
                lower3 = Convert.ToInt32(lower2);
                m_NFemales[last].Sort();
                m_LowerCIFinalNFemales = m_NFemales[last][lower3];
                m_UpperCIFinalNFemales = m_NFemales[last][index2];
            }


            if (m_NTotal[last].Count == 0)
            {
                m_LowerCIFinalNTotal = 0;
                m_UpperCIFinalNTotal = 0;
            }
            else
            {
                d = m_NTotal[last].Count * (1 - cip);
                lower2 = m_NTotal[last].Count * cip;
                index2 = Math.Min(m_NTotal[last].Count - 1, Convert.ToInt32(d));
                lower3 = Convert.ToInt32(lower2);
                m_NTotal[last].Sort();
                m_LowerCIFinalNTotal = m_NTotal[last][lower3];
                m_UpperCIFinalNTotal = m_NTotal[last][index2];
            }
            // Step 1 gives the next-year bounds on the total, read from an already sorted list.
            if (m_NTotal[1].Count == 0)
            {
                m_LowerCINNextYearTotal = 0;
                m_UpperCINNextYearTotal = 0;
            }
            else
            {
                d = m_NTotal[1].Count * (1 - cip);
                lower2 = m_NTotal[1].Count * cip;
                index2 = Math.Min(m_NTotal[1].Count - 1, Convert.ToInt32(d));
                lower3 = Convert.ToInt32(lower2);
                m_NTotal[1].Sort();
                m_LowerCINNextYearTotal = m_NTotal[1][lower3];
                m_UpperCINNextYearTotal = m_NTotal[1][index2];
            }



        }
        /// <summary>
        /// Besides the counts, it carries NTotalNow into NTotalLast for the step-1 comparison.
        /// </summary>
        private void CopyNowToLast()
        {
            for (int i = 0; i < demog.NumberAgeClasses; i++)
            {
                asLast.females[i] = asNow.females[i];
                asLast.males[i] = asNow.males[i];
                asNow.females[i] = 0;
                asNow.males[i] = 0;
            }
            NTotalLast = NTotalNow;
        }
        /// <summary>
        /// Clears both structures after an extinction so that no counts remain in them.
        /// </summary>
        private void ZeroAgeClasses()
        {
            for (int i = 0; i < demog.NumberAgeClasses; i++)
            {
                asLast.females[i] = 0;
                asLast.males[i] = 0;
                asNow.females[i] = 0;
                asNow.males[i] = 0;
            }
        }


        /// <summary>
        /// Builds one simulation's starting structure in asLast from the observed data, then
        /// records it as step 0. Known-sex counts are assigned rather than added, so earlier
        /// contents of asLast are overwritten. Animals of unknown sex or age are placed at random.
        /// </summary>
        public void WriteCurrentAliveToStochasticAgeStru()
        {
            AgeStructureType temp = demog.AgeStructure;
            // Share of males among animals of known sex, used as the chance that an animal of
            // unknown sex is male.
            double propMales = temp.NMales / (temp.NMales + temp.NFemales);
            for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
            {
                asLast.females[i] = Convert.ToInt32(temp.FemalesAlive[i]);
                asLast.males[i] = Convert.ToInt32(temp.MalesAlive[i]);
                // Each animal of unknown sex in this age class becomes female when the draw
                // exceeds propMales, and male otherwise.
                for (int z = 0; z < temp.OthersAlive[i]; z++)
                {
                    if (rand.NextDouble() > propMales)
                    {
                        asLast.females[i] = asLast.females[i] + 1;
                    }
                    else
                    {
                        asLast.males[i] = asLast.males[i] + 1;
                    }
                }
            }
            List<double> props = new List<double>();
            for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
            {
                props.Add(0);
            }
            // Animals of unknown age are spread over ages in proportion to the current age
            // distribution of their sex. If that sex has no animals of known age, they are not
            // placed.
            if (temp.NMalesUnknownAge > 0)
            {
                int tot = Convert.ToInt32(Tools.SumOf(asLast.males));
                if (tot > 0)
                {
                    for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
                    {
                        props[i] = Convert.ToDouble(asLast.males[i]) / Convert.ToDouble(tot);
                    }
                    assignUnknown(props, asLast.males, (int)temp.NMalesUnknownAge);
                }
            }
            if (temp.NFemalesUnknownAge > 0)
            {
                int tot = Convert.ToInt32(Tools.SumOf(asLast.females));
                if (tot > 0)
                {
                    for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
                    {
                        props[i] = Convert.ToDouble(asLast.females[i]) / Convert.ToDouble(tot);
                    }
                    assignUnknown(props, asLast.females, (int)temp.NFemalesUnknownAge);
                }
            }
            // Animals of unknown sex and age get a sex first, then an age. Both age distributions
            // are fixed before the loop, so placements made inside it don't change later draws.
            if (temp.NOthersUnknownAge > 0)
            {
                List<double> propM = new List<double>();
                List<double> propF = new List<double>();
                int totM = Convert.ToInt32(Tools.SumOf(asLast.males));
                int totF = Convert.ToInt32(Tools.SumOf(asLast.females));
                for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
                {
                    propM.Add(Convert.ToDouble(asLast.males[i]) / Convert.ToDouble(totM));

                }
                for (int i = 0; i < demog.AgeStructure.NumberAgeClasses; i++)
                {
                    propF.Add(Convert.ToDouble(asLast.females[i]) / Convert.ToDouble(totF));

                }
                for (int i = 0; i < temp.NOthersUnknownAge; i++)
                {
                    if (rand.NextDouble() <= propMales)
                    {
                        // A fresh copy is passed each time because assignUnknown turns its list
                        // into cumulative sums in place. Reusing propM would sum it again on every
                        // call.
                        assignUnknown(new List<double>(propM), asLast.males, 1);
                    }
                    else
                    {
                        assignUnknown(new List<double>(propF), asLast.females, 1);
                    }
                }

            }

            // Step-0 counts use the sampled structure, and NTotalLast is set so step 1 has a
            // baseline.
            int nmales = Convert.ToInt32(Tools.SumOf(asLast.males));
            int nfemales = Convert.ToInt32(Tools.SumOf(asLast.females));

            m_NMales[0].Add(nmales);
            m_NFemales[0].Add(nfemales);
            m_NTotal[0].Add(Convert.ToInt32(nmales + nfemales));
            NTotalLast = nmales + nfemales;

        }
        /// <summary>
        /// Adds n animals, or AgeStructure.NTotal when n is 0, to asLast without clearing it first.
        /// Each animal's sex is drawn with propMales and its age from the cumulative life-table Cx
        /// column of that sex.
        /// </summary>
        public void WriteStableToStochasticAgeStru(int n)
        {
            AgeStructureType temp = demog.AgeStructure;
            double propMales = temp.NMales / (temp.NMales + temp.NFemales);

            double total = 0;
            List<double> probM = new List<double>();
            List<double> probF = new List<double>();
            // Turns Cx into running sums so that RandSelectAge can pick an age by inverse lookup.
            probM.Add(demog.MaleModelLT.Cx[0]);
            probF.Add(demog.FemaleModelLT.Cx[0]);
            for (int i = 1; i < demog.NumberAgeClasses; i++)
            {
                probM.Add(demog.MaleModelLT.Cx[i] + probM[probM.Count - 1]);
                probF.Add(demog.FemaleModelLT.Cx[i] + probF[probF.Count - 1]);
            }
            if (n == 0)
            {
                total = temp.NTotal;
            }
            else
            {
                total = n;
            }
            for (int i = 0; i < total; i++)
            {
                if (rand.NextDouble() <= propMales)
                {
                    asLast.males[RandSelectAge(probM)] += 1;
                }
                else
                {
                    asLast.females[RandSelectAge(probF)] += 1;
                }
            }
        }

        /// <summary>
        /// Returns the first index whose cumulative value is at least a uniform draw. For [0.2,
        /// 0.5, 1.0] a draw of 0.35 gives 1, and a draw above every entry gives prop.Count.
        /// </summary>
        private int RandSelectAge(List<double> prop)
        {
            double u = rand.NextDouble();
            int hit = 0;
            for (; hit < prop.Count; hit++)
            {
                if (u <= prop[hit])
                {
                    break;
                }
            }
            return hit;
        }
        /// <summary>
        /// Changes prop into cumulative sums in place, then adds n animals to list at randomly
        /// chosen indices. For [0.25, 0.75] the sums become [0.25, 1.0].
        /// </summary>
        private void assignUnknown(List<double> prop, List<int> list, int n)
        {
            for (int i = 1; i < prop.Count; i++)
            {
                prop[i] += prop[i - 1];
            }
            for (int i = 0; i < n; i++)
            {
                list[RandSelectAge(prop)] += 1;
            }
        }
        /// <summary>
        /// Advances asLast into asNow by one step. Order matters: survival first, then births from
        /// the survivors, then first-year mortality for continuous birth flow, then add/remove
        /// plans, then the availability plan. The animals in the last age class are not carried
        /// forward.
        /// </summary>
        public void ProjectToNextYear(int t)
        {
            // Each animal survives independently with probability px of its age and moves up one
            // class.
            for (int i = 1; i < demog.NumberAgeClasses; i++)
            {
                for (int j = 0; j < asLast.males[i - 1]; j++)
                {
                    asNow.males[i] += RandSurvive(pxM[i - 1]);
                }
                for (int j = 0; j < asLast.females[i - 1]; j++)
                {
                    asNow.females[i] += RandSurvive(pxF[i - 1]);
                }
            }
            // Returning here also skips first-year mortality and both kinds of plan.
            if (demog.DemoAssumptions.IsProjectWithNoBirths == true)
            {
                return;
            }
            // Breeding males are the survivors between the first and last age with positive male
            // Mx. With no positive entry the range is empty and the count is zero.
            int fab = getFirstAgeBreeding(demog.MaleModelLT.Mx);
            int lab = getLastAgeBreeding(demog.MaleModelLT.Mx);
            int Nmales = 0;
            for (int i = fab; i <= lab; i++)
            {
                Nmales += asNow.males[i];
            }
            int Nfemales = getTotalNBreedingAgeFemales();
            // With a reproduction plan, births are fixed by the plan for step t−1. The male share
            // is truncated and the rest are female, so 7 births at 0.5 give 3 males and 4 females.
            if (demog.DemoAssumptions.IsReproPlanApplyToProjections == true)
            {
                int Nbirth = Convert.ToInt32(System.Math.Round(demog.ReproPlan.UseTheseTotalBirths[t - 1]));
                asNow.males[0] = (int)(Nbirth * demog.ReproPlan.PropBirthsMale);
                asNow.females[0] = Nbirth - asNow.males[0];
            }
            else
            {
                // When males can't cover every breeding female, only (int)(males × ratio) random
                // females breed. For example, 3 males at 2.5 cover 7 of 10 females.
                if (Nmales * m_AverageFemalesPerMale < Nfemales)
                {
                    Nfemales = (int)(Nmales * m_AverageFemalesPerMale);
                    BreedWithLimitedFemales(Nfemales, getFirstAgeBreeding(Mx), getLastAgeBreeding(Mx), t);
                }
                else
                {
                    BreedWithAllFemales();
                }
            }
            // For continuous birth flow, newborns also pass a survival draw using LMidx[0].
            if (demog.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
            {
                AgeClassZeroMortality();
            }
            // Plans run in the order stored, each acting on counts already changed by the ones
            // before it.
            foreach (AddRemoveType plan in demog.AddRemovePlans.Plans)
            {
                if (plan.Active == true)
                {
                    imposeAddRemovalPlan(plan, t);
                }
            }
            // Runs last so that removals act on the counts after births and plans.
            if (demog.AvailabilityPlan.Active == true)
            {
                imposeAvailabilityPlan(asLast, asNow, t);
            }

        }

        /// <summary>
        /// Sums surviving females between the first and last ages with positive female Mx. Classes
        /// inside that range with zero Mx are still counted.
        /// </summary>
        private int getTotalNBreedingAgeFemales()
        {
            int first = getFirstAgeBreeding(Mx);
            int last = getLastAgeBreeding(Mx);
            int m = 0;
            for (int i = first; i <= last; i++)
            {
                m += asNow.females[i];
            }
            return m;
        }

        /// <summary>
        /// Removes any excess over a target for each sex, spreading it over ages by the plan's
        /// proportions. It adds the amounts removed to plan.MalesRemoved[t] and
        /// plan.FemalesRemoved[t], which the constructor later averages over NSims.
        /// </summary>
        private void imposeAvailabilityPlan(AS last, AS now, int t)
        {
            Availability plan = demog.AvailabilityPlan;
            PMxWarning w = new PMxWarning();
            // Shows an abort-only warning for a fixed target at or below zero. The code below
            // still runs.
            if (plan.SolveForLambda == false && plan.KeepPopAtSize <= 0)
            {
                w.Title = "Stochastic Projections";
                w.Message = "Solution for Target Population Size is Below 0";
                w.AbortOnly = true;
                w.DisplayMessage();


            }
            double nmalesToRemove = 0;
            double nfemalesToRemove = 0;
            double maleTarget;
            double femaleTarget;
            List<double> males = new List<double>();
            List<double> females = new List<double>();
            // In lambda mode the target is last step's total for each sex times MaintainLambdaAt.
            // Otherwise it is KeepPopAtSize split by the sex ratios.
            if (plan.SolveForLambda == true)
            {
                maleTarget = (Tools.SumOf(last.males)) * plan.MaintainLambdaAt;
                femaleTarget = (Tools.SumOf(last.females)) * plan.MaintainLambdaAt;

            }
            else
            {
                maleTarget = plan.KeepPopAtSize * demog.AgeStructure.SexRatioMales;
                femaleTarget = plan.KeepPopAtSize * demog.AgeStructure.SexRatioFemales;

            }


            // Only an excess is removed, never a shortfall added. For 40 males against a target of
            // 30, 10 are removed.
            nmalesToRemove = Math.Max(0, (Tools.SumOf(now.males) - maleTarget));
            nfemalesToRemove = Math.Max(0, (Tools.SumOf(now.females) - femaleTarget));

            List<double> malesRemoved = plan.MalesRemoved[t];
            List<double> femalesRemoved = plan.FemalesRemoved[t];
            // Each class loses its share of the excess, capped by its count. With an excess of 10
            // and share 0.25 from a class of 4, 2.5 is recorded as removed and the class becomes
            // (int)1.5 = 1.
            for (int i = 0; i < plan.MalesPropRemove.Count; i++)
            {
                males.Add(Math.Min(now.males[i], nmalesToRemove * plan.MalesPropRemove[i]));
                now.males[i] = (int)Math.Max(now.males[i] - males[i], 0);
                malesRemoved[i] = malesRemoved[i] + males[i];
                females.Add(Math.Min(now.females[i], nfemalesToRemove * plan.FemalesPropRemove[i]));
                now.females[i] = (int)Math.Max(now.females[i] - females[i], 0);
                femalesRemoved[i] = femalesRemoved[i] + females[i];


            }

        }
        /// <summary>
        /// Applies one add/remove plan to asNow only in the years the plan selects. The net change
        /// for each sex is summed into the plan tallies for step t, which add up across
        /// simulations.
        /// </summary>
        private void imposeAddRemovalPlan(AddRemoveType plan, int t)
        {

            if (plan.IsYearForPlan(t) == false)
            {
                return;
            }
            else
            {
                double tempMales = 0;
                double tempFemales = 0;
                // Proportional mode scales each class by 1 + p with half-to-even rounding, but
                // tallies the unrounded count × p. For 10 animals at −0.15 the class becomes 8 and
                // the tally is −1.5.
                if (plan.IsProportion == true)
                {
                    for (int i = 0; i < asNow.males.Count; i++)
                    {
                        tempMales = tempMales + (asNow.males[i] * plan.Males[i]);
                        tempFemales = tempFemales + (asNow.females[i] * plan.Females[i]);
                        asNow.males[i] = Convert.ToInt32(asNow.males[i] * (1 + plan.Males[i]));
                        asNow.females[i] = Convert.ToInt32(asNow.females[i] * (1 + plan.Females[i]));
                    }

                }
                else
                {
                    // Absolute mode adds the plan count but never goes below zero, and tallies the
                    // actual change. For 3 animals and −5 the class becomes 0 and the tally is −3.
                    double original;
                    for (int i = 0; i < asNow.females.Count; i++)
                    {
                        original = asNow.males[i];
                        asNow.males[i] = (int)Math.Max(0, (asNow.males[i] + plan.Males[i]));
                        tempMales = tempMales + (asNow.males[i] - original);
                        original = asNow.females[i];
                        asNow.females[i] = (int)Math.Max(0, (asNow.females[i] + plan.Females[i]));
                        tempFemales = tempFemales + (asNow.females[i] - original);
                    }
                }
                demog.AddRemovePlans.MalesAddedRemoved[t] = demog.AddRemovePlans.MalesAddedRemoved[t] + tempMales;
                demog.AddRemovePlans.FemalesAddedRemoved[t] = demog.AddRemovePlans.FemalesAddedRemoved[t] + tempFemales;
            }
        }

        /// <summary>
        /// Replaces each newborn count with the number that pass a survival draw at LMidx[0].
        /// </summary>
        private void AgeClassZeroMortality()
        {
            int toKeep = 0;
            for (int i = 0; i < asNow.males[0]; i++)
            {
                toKeep += RandSurvive(demog.MaleModelLT.LMidx[0]);
            }
            asNow.males[0] = toKeep;
            toKeep = 0;
            for (int i = 0; i < asNow.females[0]; i++)
            {
                toKeep += RandSurvive(demog.FemaleModelLT.LMidx[0]);
            }
            asNow.females[0] = toKeep;
        }

        /// <summary>
        /// Every female in a class with nonzero female Mx gets a litter draw.
        /// </summary>
        private void BreedWithAllFemales()
        {

            for (int i = 0; i < demog.NumberAgeClasses; i++)
            {
                if (demog.FemaleModelLT.Mx[i] != 0)
                {
                    for (int j = 0; j < asNow.females[i]; j++)
                    {
                        BreedFemaleOfAge(i);
                    }
                }

            }
        }

        /// <summary>
        /// Picks nFemales females at random, without replacement, from ages first..last. If fewer
        /// candidates exist, all of them breed.
        /// </summary>
        private void BreedWithLimitedFemales(int nFemales, int first, int last, int t)
        {
            breeders.Clear();
            for (int i = first; i <= last; i++)
            {
                for (int j = 0; j < asNow.females[i]; j++)
                {
                    breeder temp = new breeder();
                    temp.age = i;
                    temp.xrand = rand.NextDouble();
                    breeders.Add(temp);
                }
            }
            // Sorting on uniform keys puts the candidates in random order, so taking the first
            // ones is a random sample.
            breeders.Sort(compareByRand);
            for (int i = 0; i < Math.Min(nFemales, breeders.Count); i++)
            {
                BreedFemaleOfAge(breeders[i].age);
            }
        }
        private int compareByRand(breeder b1, breeder b2)
        {
            return b1.xrand.CompareTo(b2.xrand);
        }
        /// <summary>
        /// Draws a litter size for one female by inverse lookup in her age class's cumulative
        /// Poisson table. Each young is male with probability ProjectionsPropBirthsMale and is
        /// added to age class 0 of asNow.
        /// </summary>
        private void BreedFemaleOfAge(double a)
        {
            int ageI = Convert.ToInt32(a);
            double u = rand.NextDouble();
            List<double> cumPoisson = cumPoissons[ageI];
            int nBirths = 0;
            // The litter is the first k where u is below the cumulative probability. For mean 1
            // the table starts about 0.368, 0.736, 0.920, so u = 0.5 gives 1. An empty table gives
            // 0.
            for (; nBirths < cumPoisson.Count; nBirths++)
            {
                if (u < cumPoisson[nBirths])
                {
                    break;
                }
            }
            for (int i = 0; i < nBirths; i++)
            {
                u = rand.NextDouble();
                if (u < demog.DemoAssumptions.ProjectionsPropBirthsMale)
                {
                    asNow.males[0] += 1;
                }
                else
                {
                    asNow.females[0] += 1;
                }
            }
        }
        /// <summary>
        /// Returns the index of the first positive rate, or mx.Count when none is positive.
        /// </summary>
        private int getFirstAgeBreeding(List<double> mx)
        {
            int first = 0;
            for (; first < mx.Count; first++)
            {
                if (mx[first] > 0)
                {
                    break;
                }
            }
            return first;
        }
        /// <summary>
        /// Returns the index of the last positive rate, or −1 when none is positive, so loops from
        /// first to last then do nothing.
        /// </summary>
        private int getLastAgeBreeding(List<double> mx)
        {
            int last = mx.Count - 1;
            for (; last >= 0; last--)
            {
                if (mx[last] > 0)
                {
                    break;
                }
            }
            return last;
        }

        /// <summary>
        /// Bernoulli draw: 1 with probability p, else 0. A p of 0 or less always gives 0, and a p
        /// of 1 or more always gives 1.
        /// </summary>
        private int RandSurvive(double p)
        {
            double u = rand.NextDouble();
            if (u <= p)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds one cumulative Poisson list for each age class so that index j matches age class
        /// j, as BreedFemaleOfAge expects.
        /// </summary>
        private void GeneratePoissonDistributions()
        {
            double cp = 0;
            double mean = 0;
            double fact = 1;
            double val;
            for (int j = 0; j < demog.NumberAgeClasses; j++)
            {

                List<double> cpl = new List<double>();
                // An empty entry is still added for zero-fecundity classes to keep the indexing by
                // age.
                if (demog.FemaleModelLT.Mx[j] == 0)
                {
                    cumPoissons.Add(cpl);
                    continue;
                }
                cp = 0;
                // The Poisson mean is twice female Mx. For Mx = 0.5 the mean is 1 and P(0) = e^−1
                // ≈ 0.368.
                mean = 2 * demog.FemaleModelLT.Mx[j];
                fact = 1;
                for (int k = 0; k < 100; k++)
                {
                    // The factorial is updated step by step rather than recomputed, with 0! and 1!
                    // both equal to 1.
                    if (k <= 1)
                    {
                        fact = 1;
                    }
                    else
                    {
                        fact = fact * k;
                    }
                    val = System.Math.Pow(mean, k) * System.Math.Exp(-mean) / fact;
                    cp = cp + val;
                    cpl.Add(cp);
                    // Stops at the first sum of at least 0.999999, or after 100 terms. That sum is
                    // already in the list, so setting cp to 1 changes no entry.
                    if (cp >= 0.999999)
                    {
                        cp = 1;
                        break;
                    }
                }
                cumPoissons.Add(cpl);
            }

        }
        /// <summary>
        /// Rescales a per-step rate: it divides by the days from GetUDACDurationUnitsDays and
        /// multiplies by the days of the age reporting unit. For example, 0.05 with 30 and 365
        /// gives about 0.608.
        /// </summary>
        private double ScaledR(double r)
        {
            return r / demog.DemoAssumptions.GetUDACDurationUnitsDays() * DemographyType.ConvertUnitToDays(demog.DemoAssumptions.AgeReportingUnit);
        }
    }
}
