/*
 * Runs a Monte Carlo projection of a stage-structured population and keeps summary statistics for
 * reporting. The constructor does all the work. It first builds stage transition matrices with
 * their cumulative columns, cumulative Poisson offspring distributions, and half-interval newborn
 * survival values, either per sex or for a single monoecious set. It then runs NSimulations
 * independent trajectories: each starts from GenerateStartingStructure, steps forward with
 * ProjectToNextTimestepDioecious or ProjectToNextTimestepMonoecious, is capped at MaxProjectionN,
 * and is recorded through AddStructureToResults. Finally it averages counts, turns tallies into
 * probabilities, computes percentile bounds in GetCIsForProjections, builds plotting series and
 * assigns a new ProjectionsSummary to the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Demography
{
    public class StochasticProjectionsStages
    {
        /// <summary>
        /// One population snapshot, with one count per stage in each list once filled. In
        /// monoecious runs only NTotal carries counts and NMales and NFemales stay at zero. In
        /// dioecious runs NTotal[i] is rebuilt as NMales[i] + NFemales[i] after each change.
        /// </summary>
        public class TimestepStructure
        {
            public List<int> NMales = new List<int>();
            public List<int> NFemales = new List<int>();
            public List<int> NTotal = new List<int>();
        }

        /// <summary>
        /// Indexed [timestep][simulation]. There is one inner list per timestep from 0 to
        /// ProjectNUnits, and each gains exactly one summed count per simulation. NFemales and
        /// NTotal share this layout, which is what lets the simulation loop read NTotal[i][p] for
        /// the current run p.
        /// </summary>
        private List<List<int>> NMales;
        public List<double> MeanNMales { get; private set; }
        private List<List<int>> NFemales;
        public List<double> MeanNFemales { get; private set; }
        private List<List<int>> NTotal;
        public List<double> MeanNTotal { get; private set; }
        /// <summary>
        /// Percentile bounds per timestep, filled by GetCIsForProjections from sorted copies of the
        /// per-simulation counts; they stay null until that method runs.
        /// </summary>
        public List<int> LowerCINMales { get; private set; }
        public List<int> UpperCINMales { get; private set; }
        public List<int> LowerCINFemales { get; private set; }
        public List<int> UpperCINFemales { get; private set; }
        public List<int> LowerCINTotal { get; private set; }
        public List<int> UpperCINTotal { get; private set; }
        /// <summary>
        /// Mean total at timestep 1 across simulations, together with its percentile bounds, all
        /// taken from NTotal[1].
        /// </summary>
        public double MeanNNextYearTotal { get; private set; }
        public double LowerCINNextYearTotal { get; private set; }
        public double UpperCINNextYearTotal { get; private set; }
        /// <summary>
        /// These three start as tallies of simulations whose total at timestep 1 rose, fell or
        /// stayed level, and are divided by NSimulations at the end. Runs that are extinct at
        /// timestep 1 are counted in PExtinction instead, so the three need not sum to 1.
        /// </summary>
        public double ProbDeclineNextYear { get; private set; }
        public double ProbIncreaseNextYear { get; private set; }
        public double ProbSameSizeNextYear { get; private set; }
        /// <summary>
        /// Growth-rate summaries, all passed through ScaledR so they are expressed per
        /// age-reporting unit rather than per projection unit.
        /// </summary>
        public double MeanStochasticRNextYear { get; private set; }
        public double LowerStochRNextYear { get; private set; }
        public double UpperStochRNextYear { get; private set; }
        public double LowerCIStochROverall { get; private set; }
        public double UpperCIStochROverall { get; private set; }
        public double MeanStoROverall { get; private set; }
        /// <summary>
        /// Starts as a count of simulations that reached a total of zero at any timestep. Each run
        /// adds at most one, because it stops at its first zero. It becomes a fraction of
        /// NSimulations at the end.
        /// </summary>
        public double PExtinction { get; private set; }
        public List<double> YearsToPlot { get; private set; }
        /// <summary>
        /// xData holds the timestep indices 0..ProjectNUnits, and yData holds one list of total
        /// counts per simulation in run order, used for plotting individual trajectories.
        /// </summary>
        public List<int> xData { get; private set; }
        public List<List<int>> yData { get; private set; }

        private int nStages;
        /// <summary>
        /// Transition matrices are stored as [to, from]: column i holds the probability that an
        /// individual in stage i is in each stage j one interval later. Only the matrices for the
        /// project's sex system are filled; the others stay all zero.
        /// </summary>
        private double[,] maleTransitionMatrix;
        private double[,] femaleTransitionMatrix;
        private double[,] monoeciousTransitionMatrix;
        /// <summary>
        /// One cumulative array per from-stage, built from that stage's column. Its last value is
        /// the stage's total survival, so a uniform roll above it selects no stage and means death.
        /// </summary>
        private List<double[]> maleCumulativeTransitionDistributions;
        private List<double[]> femaleCumulativeTransitionDistributions;
        private List<double[]> monoeciousCumulativeTransitionDistributions;
        /// <summary>
        /// Indexed [parent stage][offspring stage][k], where entry k is the cumulative Poisson
        /// probability that one parent produces at most k progeny into that offspring stage. An
        /// empty innermost list marks no reproduction for that pair of stages.
        /// </summary>
        private List<List<List<double>>> malePoissonMxDistributions;
        private List<List<List<double>>> femalePoissonMxDistributions;
        private List<List<List<double>>> monoeciousPoissonMxDistributions;
        /// <summary>
        /// Square root of each stage's total survival. When births are continuous, it is the chance
        /// that a newborn placed in that stage survives to be counted.
        /// </summary>
        private double[] maleOffspringMidSurvival;
        private double[] femaleOffspringMidSurvival;
        private double[] monoeciousOffspringMidSurvival;
        /// <summary>
        /// StochasticRNextYear gets one log growth ratio per simulation that survives timestep 1.
        /// StochasticROverall gets one mean of the per-step log ratios per simulation that has any
        /// ratio at all.
        /// </summary>
        private List<double> StochasticRNextYear;
        private List<double> StochasticROverall;

        /// <summary>
        /// A single generator, seeded by the system clock, drives every draw in this class, so
        /// repeated runs on the same inputs give different results.
        /// </summary>
        private Random random = new Random();

        public StochasticProjectionsStages(DemographyType demographyProject)
        {
            // One inner list per timestep including timestep 0, which is why the loop bound is
            // inclusive.
            NMales = new List<List<int>>();
            NFemales = new List<List<int>>();
            NTotal = new List<List<int>>();
            for (int i = 0; i <= demographyProject.DemoAssumptions.ProjectNUnits; i++)
            {
                NMales.Add(new List<int>());
                NFemales.Add(new List<int>());
                NTotal.Add(new List<int>());
            }
            MeanNMales = new List<double>();
            MeanNFemales = new List<double>();
            MeanNTotal = new List<double>();
            MeanNNextYearTotal = 0;
            MeanStochasticRNextYear = 0;
            StochasticRNextYear = new List<double>();
            StochasticROverall = new List<double>();
            ProbDeclineNextYear = 0;
            ProbIncreaseNextYear = 0;
            ProbSameSizeNextYear = 0;
            MeanStoROverall = 0;
            PExtinction = 0;
            YearsToPlot = new List<double>();
            // Every matrix, array and per-stage list below has this length, and all stage indices
            // range from 0 to nStages - 1.
            nStages = demographyProject.StageStructure.StageDescriptions.Count;
            for (int i = 0; i <= demographyProject.DemoAssumptions.ProjectNUnits; i++)
            {
                YearsToPlot.Add(i);
            }
            // generate transition distributions
            maleTransitionMatrix = new double[nStages, nStages];
            femaleTransitionMatrix = new double[nStages, nStages];
            monoeciousTransitionMatrix = new double[nStages, nStages];

            maleCumulativeTransitionDistributions = new List<double[]>();
            femaleCumulativeTransitionDistributions = new List<double[]>();
            monoeciousCumulativeTransitionDistributions = new List<double[]>();

            // Only one branch runs. For a monoecious project the male and female matrices stay
            // zero and their cumulative lists stay empty, and the reverse holds for a dioecious
            // project.
            if (demographyProject.IsMonoeciousDemography)
            {
                if (demographyProject.IsGenericStages)
                {
                    FillTransitionMatrices(demographyProject.MonoeciousGenericStages.StagesList,
                        monoeciousTransitionMatrix, monoeciousCumulativeTransitionDistributions);
                }
                else if (demographyProject.IsAgeBasedStages)
                {
                    FillTransitionMatrices(demographyProject.MonoeciousAgeBasedStages.AgeBasedStages,
                        monoeciousTransitionMatrix, monoeciousCumulativeTransitionDistributions);
                }
            }
            else
            {
                if (demographyProject.IsGenericStages)
                {
                    FillTransitionMatrices(demographyProject.MaleGenericStages.StagesList,
                        maleTransitionMatrix, maleCumulativeTransitionDistributions);
                    FillTransitionMatrices(demographyProject.FemaleGenericStages.StagesList,
                        femaleTransitionMatrix, femaleCumulativeTransitionDistributions);
                }
                else if (demographyProject.IsAgeBasedStages)
                {
                    FillTransitionMatrices(demographyProject.MaleAgeBasedStages.AgeBasedStages,
                        maleTransitionMatrix, maleCumulativeTransitionDistributions);
                    FillTransitionMatrices(demographyProject.FemaleAgeBasedStages.AgeBasedStages,
                        femaleTransitionMatrix, femaleCumulativeTransitionDistributions);
                }
            }

            // generate Poisson distributions. Poisson[i][j] = a cumulative Poisson distribution i.e. 1 number for
            // each potential value that Poisson can take, with values = P(X<=x) for x = 0,1,2,... 
            // For each stage there will be a distribution for male and for female offspring. The offspring distributions
            // for Mx values are different for each stage producing those Mx values.
            malePoissonMxDistributions = new List<List<List<double>>>();
            femalePoissonMxDistributions = new List<List<List<double>>>();
            monoeciousPoissonMxDistributions = new List<List<List<double>>>();
            // For each parent stage i, builds one distribution per offspring stage j. The mean
            // passed on is Mx divided by this sex's share of births. For example, female Mx 0.6
            // with ProjectionsPropBirthsMale 0.4 gives a Poisson mean of 0.6 / 0.6 = 1.0 for
            // progeny of either sex.
            for (int i = 0; i < nStages; i++)
            {
                List<List<double>> tempMaleSet = new List<List<double>>();
                List<List<double>> tempFemaleSet = new List<List<double>>();
                List<List<double>> tempMonSet = new List<List<double>>();         
                if (demographyProject.IsGenericStages)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        if (demographyProject.IsMonoeciousDemography)
                        {
                            // A share of 1 leaves the Poisson mean equal to Mx, because a
                            // monoecious parent's progeny are not split by sex.
                            List<double> temp = GenerateCumulativePoissonDistribution(
                            demographyProject.MonoeciousGenericStages.StagesList[i].MxList[j], 1);
                            tempMonSet.Add(temp);
                        }
                        else
                        {
                            List<double> temp = GenerateCumulativePoissonDistribution(
                            demographyProject.FemaleGenericStages.StagesList[i].MxList[j], 
                                (1 - demographyProject.DemoAssumptions.ProjectionsPropBirthsMale));
                            // The female distribution sets how many progeny each breeding female
                            // has, and BreedFemaleOfStage later assigns each progeny a sex. The
                            // male distribution is only checked for being non-empty, to decide
                            // which male stages count as breeders.
                            tempFemaleSet.Add(temp);
                            temp = GenerateCumulativePoissonDistribution(
                            demographyProject.MaleGenericStages.StagesList[i].MxList[j],
                                demographyProject.DemoAssumptions.ProjectionsPropBirthsMale);
                            tempMaleSet.Add(temp);
                        }
                    }
                }
                else if (demographyProject.IsAgeBasedStages)
                {
                    // scaling for Age-based stages - the current input is reproduced production (i.e. independent of sex), we need to divide this by
                    // e.g. 1 - propMaleOffspring to get average survival per female progeny
                    if (demographyProject.IsMonoeciousDemography)
                    {
                        // Age-based stages take their single Mx per projection interval and place
                        // all resulting births in offspring stage 0.
                        List<double> temp = GenerateCumulativePoissonDistribution(
                        demographyProject.MonoeciousAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval, 1);
                        tempMonSet.Add(temp);
                        // monoecious & age-based breed only into the first age-based stage
                        temp = new List<double>(); // zero reproduction
                        // One shared empty list fills offspring stages 1..nStages-1, so births
                        // never go there. The same instance is added repeatedly, and nothing later
                        // writes to it.
                        for (int j = 1; j < nStages; j++)
                        {
                            tempMonSet.Add(temp);
                        }
                    }
                    else
                    {
                        List<double> temp = GenerateCumulativePoissonDistribution(
                        demographyProject.FemaleAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval,
                            (1 - demographyProject.DemoAssumptions.ProjectionsPropBirthsMale));
                        tempFemaleSet.Add(temp);
                        temp = GenerateCumulativePoissonDistribution(
                            demographyProject.MaleAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval,
                            demographyProject.DemoAssumptions.ProjectionsPropBirthsMale);
                        tempMaleSet.Add(temp);
                        // age-based stages breed only at the first age-based stage (reproductive age)
                        temp = new List<double>(); // zero reproduction
                        for (int j = 1; j < nStages; j++)
                        {
                            tempFemaleSet.Add(temp);
                            tempMaleSet.Add(temp);
                        }
                    }
                }
                // Exactly one outer list grows per parent stage, so the list for the unused sex
                // system stays empty.
                if (demographyProject.IsMonoeciousDemography)
                    monoeciousPoissonMxDistributions.Add(tempMonSet);
                else
                {
                    malePoissonMxDistributions.Add(tempMaleSet);
                    femalePoissonMxDistributions.Add(tempFemaleSet);
                }
            }
            // generate offspring and mid-survival values: how each stage contributes to offspring calcs
            // sub-survival values (more progeny the lower the mortality proability)
            maleOffspringMidSurvival = new double[nStages];
            femaleOffspringMidSurvival = new double[nStages];
            monoeciousOffspringMidSurvival = new double[nStages];
            // The column sum for stage i is its total survival, counting both staying and moving.
            // Its square root stands for survival over half an interval; for example, 0.64 gives
            // 0.8. For the unused sex system the sums stay 0 and so do the results.
            for (int i = 0; i < nStages; i++)
            {
                double malesSum = 0;
                double femalesSum = 0;
                double monsSum = 0;
                for (int j = 0; j < nStages; j++)
                {
                    if (demographyProject.IsMonoeciousDemography)
                        monsSum += monoeciousTransitionMatrix[j, i];
                    else
                    {
                        malesSum += maleTransitionMatrix[j, i];
                        femalesSum += femaleTransitionMatrix[j, i];
                    }
                        
                }
                monoeciousOffspringMidSurvival[i] = Math.Pow(monsSum, 0.5);
                maleOffspringMidSurvival[i] = Math.Pow(malesSum, 0.5);
                femaleOffspringMidSurvival[i] = Math.Pow(femalesSum, 0.5);
            }
            // Do simulations here
            for (int p = 0; p < demographyProject.DemoAssumptions.NSimulations; p++)
            {
                double rSum = 0;
                int rCounter = 0;
                // generate starting structure
                TimestepStructure startingStructure = new TimestepStructure();
                TimestepStructure tempStructure = new TimestepStructure();
                // startingStructure serves as the previous-step state and is overwritten with each
                // step's result before the next step.
                startingStructure = GenerateStartingStructure(demographyProject);
                AddStructureToResults(0, startingStructure);
                // project to each new timestep
                for (int i = 1; i <= demographyProject.DemoAssumptions.ProjectNUnits; i++)
                {
                    if (demographyProject.IsMonoeciousDemography)
                        tempStructure = ProjectToNextTimestepMonoecious(i - 1, demographyProject, startingStructure);
                    else
                        tempStructure = ProjectToNextTimestepDioecious(i - 1, demographyProject, startingStructure);
                    // scale the population to max size.
                    if (tempStructure.NTotal.Sum() > demographyProject.DemoAssumptions.MaxProjectionN)
                    {
                        double propMax = (double)demographyProject.DemoAssumptions.MaxProjectionN / (double)tempStructure.NTotal.Sum();
                        for (int j = 0; j < nStages; j++)
                        {
                            if (demographyProject.IsMonoeciousDemography)
                                tempStructure.NTotal[j] = (int)Math.Round(tempStructure.NTotal[j] * propMax, MidpointRounding.AwayFromZero);
                            else
                            {
                                tempStructure.NMales[j] = (int)Math.Round(tempStructure.NMales[j] * propMax, MidpointRounding.AwayFromZero);
                                tempStructure.NFemales[j] = (int)Math.Round(tempStructure.NFemales[j] * propMax, MidpointRounding.AwayFromZero);
                                tempStructure.NTotal[j] = tempStructure.NMales[j] + tempStructure.NFemales[j];
                            }

                        }

                    }
                    // Records this run's sums at timestep i, so NTotal[i][p] on the next line is
                    // this run's current total.
                    AddStructureToResults(i, tempStructure);
                    // On extinction, the remaining timesteps get zero totals so that every
                    // timestep still holds NSimulations entries, and the run stops. Stopping here
                    // also means the log ratio below is only ever taken when the current total is
                    // positive.
                    if (NTotal[i][p] == 0) // extinction
                    {
                        PExtinction += 1;
                        TimestepStructure emptyStructure = new TimestepStructure();
                        emptyStructure.NMales = new List<int>();
                        emptyStructure.NFemales = new List<int>();
                        emptyStructure.NTotal = new List<int>();
                        for (int j = 0; j < nStages; j++)
                        {
                            emptyStructure.NMales.Add(0);
                            emptyStructure.NFemales.Add(0);
                            emptyStructure.NTotal.Add(0);
                        }
                        for (int j = i + 1; j <= demographyProject.DemoAssumptions.ProjectNUnits; j++)
                        {
                            AddStructureToResults(j, emptyStructure);
                        }
                        break;
                    }
                    // log of the ratio of current to previous timesteps
                    double r = Math.Log(NTotal[i][p] / (double)NTotal[i - 1][p]);
                    rSum += r;
                    rCounter += 1;
                    // Only the first step feeds the next-year statistics. Runs that are extinct at
                    // step 1 never reach this point, so they add to PExtinction and not to
                    // ProbDeclineNextYear.
                    if (i == 1)
                    {
                        StochasticRNextYear.Add(r);
                        if (NTotal[i][p] > NTotal[i - 1][p])
                            ProbIncreaseNextYear += 1;
                        else if (NTotal[i][p] < NTotal[i - 1][p])
                            ProbDeclineNextYear += 1;
                        else
                            ProbSameSizeNextYear += 1;
                    }
                    // Copies values rather than the reference, because tempStructure is replaced
                    // on the next step while startingStructure must keep this step's counts.
                    // NMales.Count equals nStages in both the monoecious and the dioecious
                    // structures.
                    startingStructure.NMales.Clear();
                    startingStructure.NFemales.Clear();
                    startingStructure.NTotal.Clear();
                    for (int j = 0; j < tempStructure.NMales.Count; j ++)
                    {
                        startingStructure.NMales.Add(tempStructure.NMales[j]);
                        startingStructure.NFemales.Add(tempStructure.NFemales[j]);
                        startingStructure.NTotal.Add(tempStructure.NTotal[j]);
                    }
                }
                // overall stochasticR
                if (rCounter > 0)
                    StochasticROverall.Add(rSum / rCounter);
            }
            // average each timestep across simulations
            for (int i = 0; i <= demographyProject.DemoAssumptions.ProjectNUnits; i++)
            {
                // Averages each timestep's per-simulation sums, including the zeros written for
                // extinct runs.
                MeanNMales.Add(Tools.AverageList(NMales[i]));
                MeanNFemales.Add(Tools.AverageList(NFemales[i]));
                MeanNTotal.Add(Tools.AverageList(NTotal[i]));
            }
            // Timestep 1 is the next-year projection. ScaledR converts the mean log rates from
            // projection units into the reporting unit.
            MeanNNextYearTotal = Tools.AverageList(NTotal[1]);
            MeanStochasticRNextYear = ScaledR(Tools.AverageList(StochasticRNextYear), demographyProject);
            MeanStoROverall = ScaledR(Tools.AverageList(StochasticROverall), demographyProject);
            // Turns the event tallies into proportions of all simulations.
            ProbDeclineNextYear = ProbDeclineNextYear / demographyProject.DemoAssumptions.NSimulations;
            ProbIncreaseNextYear = ProbIncreaseNextYear / demographyProject.DemoAssumptions.NSimulations;
            ProbSameSizeNextYear = ProbSameSizeNextYear / demographyProject.DemoAssumptions.NSimulations;
            PExtinction = PExtinction / demographyProject.DemoAssumptions.NSimulations;
            // Must run after the simulation loop, since it reads the completed per-timestep count
            // lists and both r lists.
            GetCIsForProjections(demographyProject);
            // for plotting the results of each simulation
            xData = new List<int>();
            yData = new List<List<int>>();
            for (int i = 0; i < demographyProject.DemoAssumptions.ProjectNUnits + 1; i++)
            {
                xData.Add(i);
            }
            // Reads NTotal[j][i], which relies on each timestep list holding exactly one entry per
            // simulation in run order.
            for (int i = 0; i < demographyProject.DemoAssumptions.NSimulations; i++)
            {
                List<int> t = new List<int>();
                for (int j = 0; j < demographyProject.DemoAssumptions.ProjectNUnits + 1; j++)
                {
                    t.Add(NTotal[j][i]);
                }
                yData.Add(t);
            }
            // put mean values here
            demographyProject.ProjectionsSummary = new ProjectionsSummary(this);
        }

        /// <summary>
        /// Produce a transition matrix based on either generic stages or age-based stages
        /// </summary>
        /// <param name="genericStages"></param>
        /// <param name="transitionMatrix"></param>
        /// <param name="cumulativeMatrix"></param>
        private void FillTransitionMatrices(List<GenericStage> genericStages, double[,] transitionMatrix,
            List<double[]> cumulativeMatrix)
        {
            // Copies stage i's TransitionList into column i, so entry [j, i] is the probability of
            // going from stage i to stage j. The cumulative arrays are then rebuilt from each
            // column; Clear stops repeated calls from appending a second set.
            for (int i = 0; i < nStages; i++)
            {
                for (int j = 0; j < nStages; j++)
                {
                    transitionMatrix[j, i] = genericStages[i].TransitionList[j];
                }
            }
            cumulativeMatrix.Clear();
            for (int i = 0; i < nStages; i++)
            {
                double[] currentList = new double[nStages];
                for (int j = 0; j < nStages; j++)
                {
                    currentList[j] = transitionMatrix[j, i];
                }
                cumulativeMatrix.Add(CumulativeDistribution(currentList));
            }
        }

        /// <summary>
        /// Produce a transition matrix based on either generic stages or age-based stages
        /// </summary>
        /// <param name="ageBasedStages"></param>
        /// <param name="transitionMatrix"></param>
        /// <param name="cumulativeMatrix"></param>
        private void FillTransitionMatrices(List<AgeBasedStage> ageBasedStages, double[,] transitionMatrix,
            List<double[]> cumulativeMatrix)
        {
            // i is from
            for (int i = 0; i < nStages; i++)
            {
                // j is to
                for (int j = 0; j < nStages; j++)
                {
                    // Age-based stages allow only staying, with SxMatrix on the diagonal, or
                    // advancing one stage, with GxMatrix just below it. The last stage has no row
                    // i + 1, so its GxMatrix is not placed. For example, Sx 0.2 and Gx 0.7 give a
                    // cumulative column of 0 up to stage i, then 0.2, then 0.9 onward, leaving 0.1
                    // as death.
                    if (j == i)
                        transitionMatrix[j, i] = ageBasedStages[i].SxMatrix;
                    else if (j == i + 1)
                        transitionMatrix[j, i] = ageBasedStages[i].GxMatrix;
                    else
                        transitionMatrix[j, i] = 0.00;
                }
            }
            // Each cumulative array is taken from the from-stage column, matching the [to, from]
            // layout used by the projection methods.
            cumulativeMatrix.Clear();
            for (int i = 0; i < nStages; i++)
            {
                double[] currentList = new double[nStages];
                for (int j = 0; j < nStages; j++)
                {
                    currentList[j] = transitionMatrix[j, i];
                }
                cumulativeMatrix.Add(CumulativeDistribution(currentList));
            }
        }

        /// <summary>
        /// Running sum over the first nStages entries; for example, [0.1, 0.5, 0.3] becomes [0.1,
        /// 0.6, 0.9]. The result is not normalised, so its last value can be below 1, and the
        /// shortfall acts as death for transition columns.
        /// </summary>
        private double[] CumulativeDistribution(double[] originalDistribution)
        {
            double[] outputDistribution = new double[nStages];
            outputDistribution[0] = originalDistribution[0];
            for (int i = 1; i < nStages; i++)
            {
                outputDistribution[i] = outputDistribution[i - 1] + originalDistribution[i];
            }
            return outputDistribution;
        }

        /// <summary>
        /// Builds P(X &lt;= k) for k = 0, 1, 2 and so on for a Poisson variable, with each term
        /// computed as mean^k · e^-mean / k!. It stops once the running total reaches 0.999999 or
        /// after 100 terms, so the list is finite and the small remaining tail is dropped. For
        /// example, mean 1 gives 0.368, 0.736, 0.920, 0.981 and so on.
        /// </summary>
        private List<double> GenerateCumulativePoissonDistribution(double Mx, double propThisSexOffspring)
        {
            List<double> cumulativePoissonDistribution = new List<double>();
            // An Mx at or near zero returns an empty list, which the callers read as no breeding
            // for that pair of parent stage and offspring stage.
            if (Mx < 0.0000000001) // no progeny
            {
                return cumulativePoissonDistribution;
            }
            double temp = 0;
            double A;
            // Dividing by this sex's share of births turns a per-sex Mx into a mean for all
            // progeny; for example, Mx 0.5 with a share of 0.5 gives a mean of 1.0.
            double mean = Mx / propThisSexOffspring; // set mean = Mx if single-sex reproduction
            double fact = 1;
            for (int j = 0; j < 100; j++)
            {
                // fact holds j!. It is 1 for j = 0 and j = 1 and is multiplied by j on each later
                // pass, so it is never recomputed from scratch.
                if (j <= 1)
                    fact = 1;
                else
                    fact *= j;
                A = (Math.Pow(mean, j) * Math.Exp(-mean)) / fact;
                temp += A;
                cumulativePoissonDistribution.Add(temp);
                if (temp >= 0.999999)
                {
                    break;
                }
            }
            return cumulativePoissonDistribution;
        }

        /// <summary>
        /// Inverse-CDF draw that returns the first index whose cumulative value is at least a
        /// uniform roll in [0, 1). For example, with [0.2, 0.9, 0.9], a roll of 0.5 returns 1,
        /// while a roll of 0.95 matches nothing and returns -1, which the transition callers read
        /// as death.
        /// </summary>
        private int SelectStageFromStructure(double[] cumulativeProportions)
        {
            double roll = random.NextDouble();
            for (int i = 0; i < cumulativeProportions.Length; i++)
            {
                if (roll <= cumulativeProportions[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Generate a starting stage structure from the starting stage structure of input, breaking down the
        /// 'unknown' stages in a random way that maintains the known proportions.
        /// </summary>
        public TimestepStructure GenerateStartingStructure(DemographyType demographyProject)
        {
            // Counts with a known stage, per stage, for males, females and individuals of unknown
            // sex, followed by the totals of each sex whose stage is unknown.
            int[] sUM = new int[nStages];
            int[] sUF = new int[nStages];
            int[] sUX = new int[nStages];
            int tTM = 0;
            int tTF = 0;
            int tTX = 0;
            for (int i = 0; i < nStages; i++)
            {
                sUM[i] = demographyProject.StageStructure.LivingStructure[i].WhichMales.Count;
                sUF[i] = demographyProject.StageStructure.LivingStructure[i].WhichFemales.Count;
                sUX[i] = demographyProject.StageStructure.LivingStructure[i].WhichOthers.Count;
            }           
            tTM += demographyProject.StageStructure.WhichMalesUnknownStage.Count;
            tTF += demographyProject.StageStructure.WhichFemalesUnknownStage.Count;
            tTX += demographyProject.StageStructure.WhichOthersUnknownStage.Count;
            TimestepStructure startingStructure = new TimestepStructure();
            // Monoecious: all individuals with a known stage are pooled into NTotal, then each
            // individual with an unknown stage goes to a stage drawn in proportion to those known
            // counts. For example, known totals [30, 10] give cumulative [0.75, 1.0], so about
            // three in four land in stage 0.
            if (demographyProject.IsMonoeciousDemography)
            {
                for (int i = 0; i < nStages; i++)
                {
                    startingStructure.NMales.Add(0);
                    startingStructure.NFemales.Add(0);
                    startingStructure.NTotal.Add(sUM[i] + sUF[i] + sUX[i]);
                }
                int totalToAdd = tTM + tTF + tTX;
                double[] proportions = new double[nStages];
                double popSize = startingStructure.NTotal.Sum();
                for (int i = 0; i < nStages; i++)
                {
                    proportions[i] = startingStructure.NTotal[i] / popSize;
                }
                proportions = CumulativeDistribution(proportions);
                for (int i = 0; i < totalToAdd; i++)
                {
                    int selectedStage = SelectStageFromStructure(proportions);
                    startingStructure.NTotal[selectedStage] = startingStructure.NTotal[selectedStage] + 1;
                }
            }
            else
            {
                // Share of males among individuals whose sex is known, used to give a sex to each
                // individual of unknown sex. For example, 40 males and 60 females give 0.4.
                double SexProp = (double)sUM.Sum() / ((double)sUM.Sum() + (double)sUF.Sum());
                // set up the living structure
                for (int i = 0; i < nStages; i++)
                {
                    startingStructure.NMales.Add(sUM[i]);
                    startingStructure.NFemales.Add(sUF[i]);
                    // Individuals of unknown sex but known stage stay in that stage and become
                    // male with probability SexProp.
                    for (int j = 0; j < sUX[i]; j++)
                    {
                        if (random.NextDouble() <= SexProp)
                            startingStructure.NMales[i] = startingStructure.NMales[i] + 1;
                        else
                            startingStructure.NFemales[i] = startingStructure.NFemales[i] + 1;
                    }
                }
                // Males with an unknown stage are spread in proportion to the male stage counts
                // built so far, which already include the sex-assigned individuals. The female
                // block below does the same for females.
                if (tTM > 0)
                {
                    double[] proportions = new double[nStages];
                    double popSize = startingStructure.NMales.Sum();
                    for (int i = 0; i < nStages; i++)
                    {
                        proportions[i] = startingStructure.NMales[i] / popSize;
                    }
                    proportions = CumulativeDistribution(proportions);
                    for (int i = 0; i < tTM; i++)
                    {
                        int selectedStage = SelectStageFromStructure(proportions);
                        startingStructure.NMales[selectedStage] = startingStructure.NMales[selectedStage] + 1;
                    }
                }
                if (tTF > 0)
                {
                    double[] proportions = new double[nStages];
                    double popSize = startingStructure.NFemales.Sum();
                    for (int i = 0; i < nStages; i++)
                    {
                        proportions[i] = startingStructure.NFemales[i] / popSize;
                    }
                    proportions = CumulativeDistribution(proportions);
                    for (int i = 0; i < tTF; i++)
                    {
                        int selectedStage = SelectStageFromStructure(proportions);
                        startingStructure.NFemales[selectedStage] = startingStructure.NFemales[selectedStage] + 1;
                    }
                }
                // Individuals with neither sex nor stage known first get a sex from SexProp and
                // then a stage from that sex's proportions. The proportions are fixed before the
                // loop, so additions made inside it do not shift later draws.
                if (tTX > 0)
                {
                    double[] maleProps = new double[nStages];
                    double malePopSize = startingStructure.NMales.Sum();
                    double[] femaleProps = new double[nStages];
                    double femalePopSize = startingStructure.NFemales.Sum();
                    for (int i = 0; i < nStages; i++)
                    {
                        maleProps[i] = startingStructure.NMales[i] / malePopSize;
                        femaleProps[i] = startingStructure.NFemales[i] / femalePopSize;
                    }
                    maleProps = CumulativeDistribution(maleProps);
                    femaleProps = CumulativeDistribution(femaleProps);
                    for (int i = 0; i < tTX; i++)
                    {
                        if (random.NextDouble() <= SexProp)
                        {
                            int selectedStage = SelectStageFromStructure(maleProps);
                            startingStructure.NMales[selectedStage] = startingStructure.NMales[selectedStage] + 1;
                        }
                        else
                        {
                            int selectedStage = SelectStageFromStructure(femaleProps);
                            startingStructure.NFemales[selectedStage] = startingStructure.NFemales[selectedStage] + 1;
                        }
                    }
                }
                // set up total structure based on stages
                for (int i = 0; i < nStages; i++)
                {
                    startingStructure.NTotal.Add(startingStructure.NMales[i] + startingStructure.NFemales[i]);
                }
            }
            return startingStructure; // return total starting structure
        }

        /// <summary>
        /// Projects female and male stages independently. Each of the genericStages has a propensity to
        /// stay put or move to another stage. The random proportion is also generated for each generic stage. From 0 to the
        /// threshold for the first stage is grounds to produce a next year count of this stage. If the random number is higher
        /// than the first stage but less than the j threshold, the counter will increment for the (j-1)th stage.
        /// </summary>
        public TimestepStructure ProjectToNextTimestepDioecious(int timestep, DemographyType demographyProject,
            TimestepStructure previousStructure)
        {
            // All stages start at zero. Survivors and births are added to this new structure, and
            // previousStructure is only read.
            TimestepStructure nextTimestep = new TimestepStructure();
            for (int i = 0; i < nStages; i++)
            {
                nextTimestep.NMales.Add(0);
                nextTimestep.NFemales.Add(0);
                nextTimestep.NTotal.Add(0);
            }
            // Each individual in stage i draws independently from stage i's cumulative transition
            // column and either moves to the selected stage or dies. For example, 100 females
            // whose column sums to 0.8 leave about 80 survivors spread across the destination
            // stages.
            for (int i = 0; i < nStages; i++)
            {
                for (int j = 0; j < previousStructure.NMales[i]; j++)
                {
                    double roll = random.NextDouble();
                    int selected = SelectStageFromStructure(maleCumulativeTransitionDistributions[i]);
                    if (selected != -1) // if -1 then mortality, no entry to next timestep
                    {
                        nextTimestep.NMales[selected] = nextTimestep.NMales[selected] + 1;
                    }
                }
                for (int j = 0; j < previousStructure.NFemales[i]; j++)
                {
                    double roll = random.NextDouble();
                    int selected = SelectStageFromStructure(femaleCumulativeTransitionDistributions[i]);
                    if (selected != -1)
                    {
                        nextTimestep.NFemales[selected] = nextTimestep.NFemales[selected] + 1;
                    }
                }
            }
            // With births switched off, only survival applies, and the totals are set before
            // returning.
            if (demographyProject.DemoAssumptions.IsProjectWithNoBirths)
            {
                for (int i = 0; i < nStages; i++)
                {
                    nextTimestep.NTotal[i] = nextTimestep.NMales[i] + nextTimestep.NFemales[i];
                }
                return nextTimestep;
            }
            // ReproPlan mode adds a fixed number of births for each parent stage i and offspring
            // stage j, taken from the plan arrays and independent of how many parents survived.
            // With continuous birth flow each newborn in stage j survives with that sex's
            // mid-survival value for j; otherwise every planned birth is added.
            if (demographyProject.DemoAssumptions.IsReproPlanApplyToProjections)
            {
                // ReproPlan to Born Unknown in each state
                for (int i = 0; i < nStages; i++)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        // most distributions are zero, produce no offspring in these cases
                        for (int k = 0; k < demographyProject.ReproPlan.UseTheseMaleStageBirths[i][j]; k++)
                        {
                            if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                            {
                                double prop = random.NextDouble();
                                if (prop <= maleOffspringMidSurvival[j])
                                    nextTimestep.NMales[j] = nextTimestep.NMales[j] + 1;
                            }
                            else
                                nextTimestep.NMales[j] = nextTimestep.NMales[j] + 1;
                        }
                        for (int k = 0; k < demographyProject.ReproPlan.UseTheseFemaleStageBirths[i][j]; k++)
                        {
                            if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                            {
                                double prop = random.NextDouble();
                                if (prop <= femaleOffspringMidSurvival[j])
                                    nextTimestep.NFemales[j] = nextTimestep.NFemales[j] + 1;
                            }
                            else
                                nextTimestep.NFemales[j] = nextTimestep.NFemales[j] + 1;
                        }
                    }
                }
            }
            else
            {
                // Mx defined breeding
                int rawReproductiveMales = 0;
                // Counts surviving males in any stage that has at least one non-empty male Mx
                // distribution. The break keeps a stage from being counted once per offspring
                // stage.
                for (int i = 0; i < nStages; i++)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        if (malePoissonMxDistributions[i][j].Count > 0)
                        {
                            rawReproductiveMales += nextTimestep.NMales[i];
                            break; // all males breed at any Mx so count them and go onto next stage
                        }
                    }
                }
                // One entry per female able to breed, holding her stage after transition. The list
                // is built before any breeding, so newborns added below do not breed in the same
                // step.
                List<int> reproductiveFemales = new List<int>();
                for (int i = 0; i < nStages; i++)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        if (femalePoissonMxDistributions[i][j].Count > 0)
                        {
                            for (int k = 0; k < nextTimestep.NFemales[i]; k++) // add all stage entries where breeding can occur
                            {
                                reproductiveFemales.Add(i);
                            }
                            break; // all females breed at any Mx so count them and go onto next stage
                        }
                    }
                }
                // When AverageMalePerFemaleMx is set and the male count times that ratio,
                // truncated by the int cast, is below the number of such females, only that many
                // females breed. They are drawn without replacement through RemoveAt. For example,
                // 10 males at a ratio of 2.0 let 20 of 30 females breed.
                if (demographyProject.DemoAssumptions.AverageMalePerFemaleMx > 0 &&
                    (int)(rawReproductiveMales * demographyProject.DemoAssumptions.AverageMalePerFemaleMx) < reproductiveFemales.Count)
                {
                    // input parameter has been set for a specific number of
                    // male breders per breeding female
                    int malesToBreed =
                        (int)(rawReproductiveMales * demographyProject.DemoAssumptions.AverageMalePerFemaleMx);
                    for (int i = 0; i < malesToBreed; i++)
                    {
                        int femaleToBreed = random.Next(0, reproductiveFemales.Count);
                        nextTimestep = BreedFemaleOfStage(demographyProject, nextTimestep, reproductiveFemales[femaleToBreed]);
                        reproductiveFemales.RemoveAt(femaleToBreed);
                    }
                }
                else
                {
                    // free ratio of males to females - default function
                    for (int i = 0; i < reproductiveFemales.Count; i++)
                    {
                        nextTimestep = BreedFemaleOfStage(demographyProject, nextTimestep, reproductiveFemales[i]);
                    }
                }
            }
            // totals per stage
            for (int i = 0; i < nStages; i++)
            {
                nextTimestep.NTotal[i] = nextTimestep.NMales[i] + nextTimestep.NFemales[i];
            }
            return nextTimestep;
        }

        public TimestepStructure ProjectToNextTimestepMonoecious(int timestep, DemographyType demographyProject,
            TimestepStructure previousStructure)
        {
            // Monoecious projection only updates NTotal. NMales and NFemales are kept at zero with
            // length nStages so the copy step in the constructor sees lists of equal length.
            TimestepStructure nextTimestep = new TimestepStructure();
            for (int i = 0; i < nStages; i++)
            {
                nextTimestep.NMales.Add(0);
                nextTimestep.NFemales.Add(0);
                nextTimestep.NTotal.Add(0);
            }
            for (int i = 0; i < nStages; i++)
            {
                // Same per-individual survival draw as the dioecious version, using the monoecious
                // cumulative columns.
                for (int j = 0; j < previousStructure.NTotal[i]; j++)
                {
                    double roll = random.NextDouble();
                    int selected = SelectStageFromStructure(monoeciousCumulativeTransitionDistributions[i]);
                    if (selected != -1)
                        nextTimestep.NTotal[selected] = nextTimestep.NTotal[selected] + 1;
                }
            }
            // With births off, the survivors are returned as they are; NTotal is already the only
            // count this method fills.
            if (demographyProject.DemoAssumptions.IsProjectWithNoBirths)
            {
                return nextTimestep;
            }
            // Fixed births come from UseTheseTotalStageBirths, with the same continuous-flow
            // survival rule as the dioecious version.
            if (demographyProject.DemoAssumptions.IsReproPlanApplyToProjections)
            {
                // ReproPlan to Born Unknown in each state
                for (int i = 0; i < nStages; i++)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        // most distributions are zero, produce no offspring in these cases
                        for (int k = 0; k < demographyProject.ReproPlan.UseTheseTotalStageBirths[i][j]; k++)
                        {
                            if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                            {
                                double prop = random.NextDouble();
                                if (prop <= monoeciousOffspringMidSurvival[j])
                                    nextTimestep.NTotal[j] = nextTimestep.NTotal[j] + 1;
                            }
                            else
                                nextTimestep.NTotal[j]++;
                        }
                    }
                }
            }
            else
            {
                // Mx defined breeding
                List<int> reproductiveIndividuals = new List<int>();
                // Lists one entry per surviving individual in any stage that has a non-empty Mx
                // distribution, recording that individual's stage.
                for (int i = 0; i < nStages; i++)
                {
                    for (int j = 0; j < nStages; j++)
                    {
                        if (monoeciousPoissonMxDistributions[i][j].Count > 0)
                        {
                            for (int k = 0; k < nextTimestep.NTotal[i]; k++) // add all stage entries where breeding can occur
                            {
                                reproductiveIndividuals.Add(i);
                            }
                            break; // all individuals breed at any Mx so count them and go onto next stage
                        }
                    }
                }
                // For each breeder and each offspring stage j, one uniform roll picks the progeny
                // count k. An empty distribution skips the inner loop, so that stage gets nothing.
                // For example, with mean 1 a roll of 0.8 passes 0.368 and 0.736 and stops at
                // 0.920, giving 2 progeny. A roll at or above the last stored value falls in the
                // dropped tail and gives no progeny.
                for (int i = 0; i < reproductiveIndividuals.Count; i++)
                {
                    // remember the i^th individual is in stage *index* above, and individuals are all the same sex for breeding
                    // distributions, hence monoeciousPoissonMxDistributions[index]. Then [j] indexes the stage into which
                    // these progeny are born.
                    for (int j = 0; j < monoeciousPoissonMxDistributions[reproductiveIndividuals[i]].Count; j++)
                    {
                        double roll = random.NextDouble();
                        for (int k = 0; k < monoeciousPoissonMxDistributions[reproductiveIndividuals[i]][j].Count; k++)
                        {
                            // k = number of progeny produced from this one parent individual
                            if (roll < monoeciousPoissonMxDistributions[reproductiveIndividuals[i]][j][k])
                            {
                                // once the cumulative probability exceeds the roll, produce k progeny
                                // and go on to the next distribution j.
                                for (int l = 0; l < k; l++)
                                {
                                    if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                                    {
                                        // The progeny count is already fixed and the loop breaks
                                        // afterwards, so reusing roll for each newborn's survival
                                        // does not change the count.
                                        roll = random.NextDouble();
                                        if (roll <= monoeciousOffspringMidSurvival[j])
                                            nextTimestep.NTotal[j] = nextTimestep.NTotal[j] + 1;
                                    }
                                    else
                                        nextTimestep.NTotal[j] = nextTimestep.NTotal[j] + 1;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return nextTimestep;
        }

        /// <summary>
        /// All progeny from this one female are set in an ASB model at the reproductive age-based stage
        /// </summary>
        /// <param name="demographyProject"></param>
        /// <param name="currentStructure"></param>
        /// <param name="stage"></param>
        /// <returns></returns>
        private TimestepStructure BreedFemaleOfStage(DemographyType demographyProject, TimestepStructure currentStructure, int stage)
        {
            // newStructure is the same object as currentStructure, so offspring are added in
            // place, and the caller's reassignment gets back the same instance.
            TimestepStructure newStructure = currentStructure;
            // go through all breeding distributions for this female
            for (int k = 0; k < femalePoissonMxDistributions[stage].Count; k++)
            {
                // For each offspring stage k, one roll picks this female's progeny count as the
                // first index l whose cumulative probability exceeds the roll, as in the
                // monoecious method.
                double roll = random.NextDouble();
                // go through number of progeny from 0, 1, 2,... per this female, produce progeny when roll is small enough
                for (int l = 0; l < femalePoissonMxDistributions[stage][k].Count; l++)
                {
                    if (roll < femalePoissonMxDistributions[stage][k][l])
                    {
                        // add all progeny produced
                        for (int m = 0; m < l; m++)
                        {
                            // Because the Poisson mean is female Mx divided by (1 -
                            // ProjectionsPropBirthsMale), expected female progeny per female
                            // equals female Mx. For example, Mx 0.6 with a male share of 0.4 gives
                            // a mean of 1.0, or on average 0.6 female and 0.4 male progeny.
                            if (random.NextDouble() <= demographyProject.DemoAssumptions.ProjectionsPropBirthsMale)
                            {
                                // progeny is male

                                if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                                {
                                    roll = random.NextDouble();
                                    // Newborn survival is looked up by the offspring stage k, not
                                    // by the mother's stage.
                                    if (roll <= maleOffspringMidSurvival[k])
                                        newStructure.NMales[k] = newStructure.NMales[k] + 1;
                                }
                                else
                                    newStructure.NMales[k] = newStructure.NMales[k] + 1;

                            }
                            else
                            {
                                // progeny is female

                                if (demographyProject.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                                {
                                    roll = random.NextDouble();
                                    if (roll <= femaleOffspringMidSurvival[k])
                                        newStructure.NFemales[k] = newStructure.NFemales[k] + 1;
                                }
                                else
                                    newStructure.NFemales[k] = newStructure.NFemales[k] + 1;

                            }
                        }
                        break; // hop out of loop l, on to the next breeding distribution k
                    }
                }
            }
            return newStructure;
        }

        /// <summary>
        /// Appends the per-stage sums at the given timestep. Each simulation must call it exactly
        /// once per timestep so that the [timestep][simulation] indexing stays aligned.
        /// </summary>
        private void AddStructureToResults(int timestep, TimestepStructure newStructure)
        {
            NMales[timestep].Add(newStructure.NMales.Sum());
            NFemales[timestep].Add(newStructure.NFemales.Sum());
            NTotal[timestep].Add(newStructure.NTotal.Sum());
        }

        private void GetCIsForProjections(DemographyType demographyProject)
        {
            LowerCINFemales = new List<int>();
            UpperCINFemales = new List<int>();
            LowerCINMales = new List<int>();
            UpperCINMales = new List<int>();
            LowerCINTotal = new List<int>();
            UpperCINTotal = new List<int>();
            int[,] temp;
            // two-tailed CI
            double twoTailedCI = 0.5 * (1 - DemographyType.GetCIPercentile(demographyProject.DemoAssumptions.CI));
            // For each timestep, sorts a copy of the per-simulation values and reads them at the
            // ranks from ReturnRanks, while an empty list gives bounds of 0. Copying leaves the
            // stored lists in simulation order, which the yData construction afterwards depends
            // on.
            for (int i = 0; i <= demographyProject.DemoAssumptions.ProjectNUnits; i++)
            {
                // males
                List<int> currentList = Tools.CopyListInt(NMales[i]);
                if (currentList.Count == 0)
                {
                    LowerCINMales.Add(0);
                    UpperCINMales.Add(0);
                }
                else
                {
                    currentList.Sort();
                    temp = ReturnRanks(currentList.Count, twoTailedCI);
                    LowerCINMales.Add(currentList[temp[0, 0]]);
                    UpperCINMales.Add(currentList[temp[0, 1]]);

                }
                // females
                currentList = Tools.CopyListInt(NFemales[i]);
                if (currentList.Count == 0)
                {
                    LowerCINFemales.Add(0);
                    UpperCINFemales.Add(0);
                }
                else
                {
                    currentList.Sort();
                    temp = ReturnRanks(currentList.Count, twoTailedCI);
                    LowerCINFemales.Add(currentList[temp[0, 0]]);
                    UpperCINFemales.Add(currentList[temp[0, 1]]);

                }
                // total
                currentList = Tools.CopyListInt(NTotal[i]);
                if (currentList.Count == 0)
                {
                    LowerCINTotal.Add(0);
                    UpperCINTotal.Add(0);
                }
                else
                {
                    currentList.Sort();
                    temp = ReturnRanks(currentList.Count, twoTailedCI);
                    LowerCINTotal.Add(currentList[temp[0, 0]]);
                    UpperCINTotal.Add(currentList[temp[0, 1]]);

                }
            }
            // The r bounds come from the sorted per-simulation r values and are converted to the
            // reporting unit by ScaledR, just as the mean values are.
            List<double> currentDblList = Tools.CopyListDouble(StochasticROverall);
            if (currentDblList.Count == 0)
            {
                LowerCIStochROverall = 0;
                UpperCIStochROverall = 0;
            }
            else
            {
                currentDblList.Sort();
                temp = ReturnRanks(currentDblList.Count, twoTailedCI);
                LowerCIStochROverall = ScaledR(currentDblList[temp[0, 0]], demographyProject);
                UpperCIStochROverall = ScaledR(currentDblList[temp[0, 1]], demographyProject);
            }
            currentDblList = Tools.CopyListDouble(StochasticRNextYear);
            if (currentDblList.Count == 0)
            {
                LowerStochRNextYear = 0;
                UpperStochRNextYear = 0;
            }
            else
            {
                currentDblList.Sort();
                temp = ReturnRanks(currentDblList.Count, twoTailedCI);
                LowerStochRNextYear = ScaledR(currentDblList[temp[0, 0]], demographyProject);
                UpperStochRNextYear = ScaledR(currentDblList[temp[0, 1]], demographyProject);
            }
            // Bounds for the next-year total use the timestep-1 counts, the same data behind
            // MeanNNextYearTotal.
            List<int> currentIntList = Tools.CopyListInt(NTotal[1]);
            if (currentIntList.Count == 0)
            {
                LowerCINNextYearTotal = 0;
                UpperCINNextYearTotal = 0;
            }
            else
            {
                currentIntList.Sort();
                temp = ReturnRanks(currentIntList.Count, twoTailedCI);
                LowerCINNextYearTotal = currentIntList[temp[0, 0]];
                UpperCINNextYearTotal = currentIntList[temp[0, 1]];
            }
        }

        /// <summary>
        /// Ranks to get with a succesfully calculated C.I. (not with rounding errors)
        /// </summary>
        /// <returns></returns>
        private int[,] ReturnRanks(int count, double percentile)
        {
            // Returns zero-based indices [lower, upper] into a sorted list of count values.
            // Convert.ToInt32 rounds halves to even. For example, a count of 1000 with 0.025 gives
            // 25 and 975, while a count of 10 gives 0.25 → 0 and 9.75 → 10, which is capped to 9
            // so the index stays inside the list.
            int[,] returnRanks = new int[1, 2];
            double temp1 = count * percentile;
            double temp2 = count * (1 - percentile);
            returnRanks[0, 0] = Convert.ToInt32(temp1);
            returnRanks[0, 1] = Math.Min(count - 1, Convert.ToInt32(temp2));
            return returnRanks;
        }

        /// <summary>
        /// Scales r from the units of analysis to the age reporting unit.
        /// </summary>
        private double ScaledR(double r, DemographyType demographyProject)
        {
            // Converts r per projection unit into r per reporting unit through days: it divides by
            // the projection unit's length in days and multiplies by the reporting unit's length
            // in days. For example, a 365-day unit with a 30-day reporting unit gives r × 30 /
            // 365.
            return (r / demographyProject.DemoAssumptions.GetUDACDurationUnitsDays()) * 
                DemographyType.ConvertUnitToDays(demographyProject.DemoAssumptions.AgeReportingUnit);
        }

    }
}
