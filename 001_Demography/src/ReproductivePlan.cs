/*
 * Builds a reproductive plan. From a starting size, a growth rate and a duration, it projects the
 * population forward one step at a time and works out the births, litters and breeding pairs each
 * step needs. It handles life-table age classes, generic stages and age-based stages, each with
 * two sexes or with a single monoecious class. The constructor loads saved settings or defaults,
 * derives status quo fertility from recorded births, and then runs GetReproPlan. GetReproPlan
 * fills the per-step arrays, a variance-based range for the first step's births and a warning
 * about projected Mx. The parameters and the "use these" birth arrays persist in a settings file
 * in the working folder, written and read in the same line order.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;
using System.IO;
using Genetics;
using MathNet.Numerics.LinearAlgebra;
using System.Linq;

namespace Demography
{
    /// <summary>
    /// This class was created to calculate the Status Quo number of births.
    /// It has also been modified to incorporate the number of births calculated 
    /// by the user to achieve a certain target population.
    /// </summary>
    public class ReproductivePlan
    {
        
        /// <summary>
        /// Variable <see cref="ReproPlanType "/> used to determine
        /// how births are calculated for the reproductive plan.
        /// <para>StatusQuo, CalculatedBirths or EnteredBirths</para>
        /// </summary>
        public enum ReproPlanType { StatusQuo, CalculatedBirths, EnteredBirths };

        /// <summary>
        /// Date that the status quo counting windows step back from; GetStatusQuoMx sets it from
        /// the export filters or the analysis date.
        /// </summary>
        private DateTime m_AsOfDate;
        public DateTime AsOfDate
        {
            get { return m_AsOfDate; }
            set { m_AsOfDate = value; }
        }

        /// <summary>
        /// Text lines describing the status quo calculation: headers, one line per counting window,
        /// and the resulting averages. GetStatusQuoMx clears and refills this list, so the list
        /// must exist before that call.
        /// </summary>
        private List<string> m_StatusQuoBirths;
        public List<string> StatusQuoBirths
        {
            get { return m_StatusQuoBirths; }
            set { m_StatusQuoBirths = value; }
        }

        /// <summary>
        /// Per-class female Mx used by status quo plans: the averaged recorded rate in breeding
        /// classes and 0 in all other classes. GetStatusQuoMx returns an empty list for generic
        /// stages.
        /// </summary>
        private List<double> m_StatusQuoMx;
        public List<double> StatusQuoMx
        {
            get { return m_StatusQuoMx; }
            set { m_StatusQuoMx = value; }
        }

        /// <summary>
        /// Warning text set at the end of GetReproPlan from MxProjected; it is empty when no
        /// projected step exceeds the maximum reproductive rate.
        /// </summary>
        public string MxWarning = "";

        private ReproPlanType m_PlanType;
        public ReproPlanType PlanType { get => m_PlanType;
            // Writing the plan type also stores it in the demography assumptions, so the two stay
            // in step. Reading returns the local field.
            set { 
                m_PlanType = value;
                demo.DemoAssumptions.ReproPlanType = m_PlanType;
            }
        }

        /// <summary>
        /// Number of past intervals that GetStatusQuoMx counts births over; it defaults to 5 and is
        /// saved with the settings.
        /// </summary>
        private int m_StatusQuoIntervals;
        public int StatusQuoIntervals
        {
            get { return m_StatusQuoIntervals; }
            set { m_StatusQuoIntervals = value; }
        }

        /// <summary>
        /// Projected births per breeding female for each step, filled in GetReproPlan and then
        /// compared with the maximum rate by evaluateMxProjected.
        /// </summary>
        private double[] m_MxProjected;
        public double[] MxProjected
        {
            get { return m_MxProjected; }
            set { m_MxProjected = value; }
        }

        /// <summary>
        /// True when the settings came from the saved file. While it is true, GetReproPlan keeps
        /// the saved Lambda and NTarget as read instead of deriving one from the other.
        /// </summary>
        private bool m_IsUsingSavedData;
        public bool IsUsingSavedData
        {
            get { return m_IsUsingSavedData; }
            set { m_IsUsingSavedData = value; }
        }

        /// <summary>
        /// Written as the last line of the settings file and read back from it.
        /// </summary>
        public double UserEnteredBirthsPerYear;

        //The starting populations are vectors because 
        //these can be projected through ageing
        private AProjection m_FemalesStart;

        private AProjection m_MalesStart;

        /// <summary>
        /// Used in place of the two sexed start vectors when the demography is monoecious.
        /// </summary>
        private AProjection m_MonoeciousStart;

        /// <summary>
        /// Starting total that the current population structure is scaled to before projecting; by
        /// default it is the current living total.
        /// </summary>
        private double m_N0;
        public double No
        {
            get { return m_N0; }
            set { m_N0 = value; }
        }

        /// <summary>
        /// The m_last fields hold the values from the previous GetReproPlan call. The next call
        /// compares against them to tell whether N0, NTarget, the duration or Lambda changed.
        /// </summary>
        private double m_lastN0;

        /// <summary>
        /// Binomial variance of survivors over the first step, summed over all classes. Its square
        /// root sets the width of the births range.
        /// </summary>
        private double var;
        /// <summary>
        /// Population size aimed for after DurationOfChange steps. It is tied to N0 and Lambda by
        /// NTarget = N0 * Lambda^DurationOfChange.
        /// </summary>
        private double m_NTarget;
        public double NTarget
        {
            get { return m_NTarget; }
            set { m_NTarget = value; }
        }

        private double m_lastNTarget;

        /// <summary>
        /// Growth factor per projection step, rounded to 4 places whenever it is derived.
        /// </summary>
        private double m_Lambda;
        public double Lambda
        {
            get { return m_Lambda; }
            set { m_Lambda = value; }
        }

        private double m_lastLambda;

        /// <summary>
        /// Number of steps over which NTarget is reached; it is the exponent in the Lambda formula.
        /// </summary>
        private int m_DurationOfChange;
        public int DurationOfChange
        {
            get { return m_DurationOfChange; }
            set { m_DurationOfChange = value; }
        }

        private int m_lastDurationOfChange;

        //
        // The output variables
        private double[] m_BirthsNeeded;
        /// <summary>
        /// Total births for each step, from index 0 to YearToProject.
        /// </summary>
        public double[] BirthsNeeded
        {
            get { return m_BirthsNeeded; }
        }

        //This value is the same as BirthsNeeded unless the
        //age-based stage approach is being used
        private double[] m_UseTheseTotalBirths;
        public double[] UseTheseTotalBirths
        {
            get { return m_UseTheseTotalBirths; }
            set { m_UseTheseTotalBirths = value; }
        }

        /// <summary>
        /// Male and female counterparts of UseTheseTotalBirths. For entered births these are the
        /// inputs to the projection, and they are the values saved to file.
        /// </summary>
        private double[] m_UseTheseMaleBirths; 
        public double[] UseTheseMaleBirths
        {
            get { return m_UseTheseMaleBirths; }
            set { m_UseTheseMaleBirths = value; }
        }

        private double[] m_UseTheseFemaleBirths;
        public double[] UseTheseFemaleBirths
        {
            get { return m_UseTheseFemaleBirths; }
            set { m_UseTheseFemaleBirths = value; }
        }

        // Stage-based values
        public List<List<double>> UseTheseTotalStageBirths { get; private set; }
        /// <summary>
        /// Per-step, per-stage birth lists: the outer index is the step and the inner index is the
        /// stage. For generic stages they are both the projection's input and where its offspring
        /// are stored.
        /// </summary>
        public List<List<double>> UseTheseFemaleStageBirths { get; private set; }
        public List<List<double>> UseTheseMaleStageBirths { get; private set; }

        /// <summary>
        /// Litters per step, equal to total births divided by LitterSize.
        /// </summary>
        private double[] m_LittersNeeded;
        public double[] LittersNeeded
        {
            get { return m_LittersNeeded; }
            set { m_LittersNeeded = value; }
        }

        /// <summary>
        /// Breeding pairs per step, equal to births / (LitterSize * LittersPerYear * ProbSuccess)
        /// and floored at zero.
        /// </summary>
        private double[] m_PairsNeeded;
        public double[] PairsNeeded
        {
            get { return m_PairsNeeded; }
            set { m_PairsNeeded = value; }
        }

        /// <summary>
        /// Time of each step in interval units: step t times UDACDuration.
        /// </summary>
        private double[] m_Year;
        public double[] Year
        {
            get { return m_Year; }
            set { m_Year = value; }
        }

        /// <summary>
        /// Lower and upper births for step 0, computed as BirthsNeeded[0] minus and plus sqrt(var)
        /// times demo.CI.
        /// </summary>
        private double m_BirthsLowerEstimate;
        public double BirthsLowerEstimate { get { return m_BirthsLowerEstimate; } set { m_BirthsLowerEstimate = value; } }

        private double m_BirthsUpperEstimate;
        public double BirthsUpperEstimate { get { return m_BirthsUpperEstimate; } set { m_BirthsUpperEstimate = value; } }

        /// <summary>
        /// Display text in the form "lower &lt;&gt; central &lt;&gt; upper" for step 0's births,
        /// with one decimal each.
        /// </summary>
        public string GetBirthsNeeded
        {
            get { return m_BirthsLowerEstimate.ToString("0.0") + " <> " + m_BirthsNeeded[0].ToString("0.0") + " <> " + m_BirthsUpperEstimate.ToString("0.0"); }
        }

        private double m_LittersLowerEstimate;
        private double m_LittersUpperEstimate;

        //Length of the arrays is YearsToProject + 1
        //This is taken from DemoAssumptions.ProjectNUnits
        private int m_YearsToProject;
        public int YearToProject
        {
            get { return m_YearsToProject; }
            set { m_YearsToProject = value; }
        }

        public string GetLittersNeeded
        {
            get { return m_LittersLowerEstimate.ToString("0.0") + " <> " + m_LittersNeeded[0].ToString("0.0") + " <>" + m_LittersUpperEstimate.ToString("0.0"); }
        }

        /// <summary>
        /// Pair range derived from the births range using the same divisor as PairsNeeded, with
        /// each bound floored at zero.
        /// </summary>
        private double m_LowerPairsNeeded;
        public double LowerPairsNeeded
        {
            get { return m_LowerPairsNeeded; }
            set { m_LowerPairsNeeded = value; }
        }

        private double m_UpperPairsNeeded;
        public double UpperPairsNeeded
        {
            get { return m_UpperPairsNeeded; }
            set { m_UpperPairsNeeded = value; }
        }

        public string GetPairsNeeded
        {
            get { return m_LowerPairsNeeded.ToString("0.0") + " <> " + m_PairsNeeded[0].ToString("0.0") + " <> " + m_UpperPairsNeeded.ToString("0.0"); }
        }

        // Values for AgeStructure model

        private double[] m_maleBirths;
        private double[] m_femaleBirths;

        /// <summary>
        /// Source of every input to the plan: the population, the stage and age structures, the
        /// life tables, the assumptions and the working folder.
        /// </summary>
        private DemographyType demo;

        // Values for Generic Stage/Age Stage model
        public List<string> NegativeOffspringNotesForStages { get; private set; }

        /// <summary>
        /// Fraction of births that are male, default 0.5; female births are (1 - PropBirthsMale) of
        /// the total. LitterSize, LittersPerYear and ProbSuccess default to 1, 1 and 0.5, and they
        /// divide births into litters and pairs.
        /// </summary>
        double m_lastPropBirthsMale;
        double m_PropBirthsMale;
        public double PropBirthsMale
        {
            get { return m_PropBirthsMale; }
            set { m_PropBirthsMale = value; }
        }
        double m_lastLitterSize;
        double m_LitterSize;
        public double LitterSize
        {
            get { return m_LitterSize; }
            set { m_LitterSize = value; }
        }
        double m_lastLittersPerYear;
        double m_LittersPerYear;
        public double LittersPerYear
        {
            get { return m_LittersPerYear; }
            set { m_LittersPerYear = value; }
        }
        double m_lastProbSuccess;
        double m_ProbSuccess;
        public double ProbSuccess
        {
            get { return m_ProbSuccess; }
            set { m_ProbSuccess = value; }
        }
        /// <summary>
        /// Total population at the start of each step, recorded before that step's projection.
        /// </summary>
        private double[] m_NProjected;
        public double[] NProjected
        {
            get { return m_NProjected; }
            set { m_NProjected = value; }
        }
        public double[] MaleBirths
        {
            get { return m_maleBirths; }
            set { m_maleBirths = value; }
        }
        public double[] FemaleBirths
        {
            get { return m_femaleBirths; }
            set { m_femaleBirths = value; }
        }

        //Constructor
        public ReproductivePlan(DemographyType d)
        {

            demo = d;

            NegativeOffspringNotesForStages = new List<string>();

            // Sets the field rather than PlanType, so the value taken from the assumptions is not
            // written back to them.
            m_PlanType = d.DemoAssumptions.ReproPlanType;

            //Check to see if user has saved data
            if (File.Exists(demo.WorkingFolder + "ReproPlan.Settings"))
            {
                // The flag is set before reading. A failed read falls back to the defaults and
                // clears the flag again.
                m_IsUsingSavedData = true;
                if (ReadReproPlanSettingsFromFile() == false)
                {
                    GetDefaultPlanParams(demo);
                    m_IsUsingSavedData = false;
                }
            }
            else
            {
                GetDefaultPlanParams(demo);
                m_IsUsingSavedData = false;
            }

            // GetStatusQuoMx needs PropBirthsMale and StatusQuoIntervals, so it runs after the
            // settings load. It also fills m_StatusQuoBirths, so that list is created first.
            m_StatusQuoBirths = new List<string>();
            m_StatusQuoMx = GetStatusQuoMx();

            //This must be last
            GetReproPlan();
        }

        /// <summary>
        /// Recomputes the whole plan from the current parameters. Callers can change N0, NTarget,
        /// DurationOfChange or Lambda and call this again, and the m_last values decide which one
        /// is derived. It scales the current structure to N0, projects each step, and adds or
        /// removes individuals to meet the plan. It then sets litters and pairs, the step-0 range
        /// and the Mx warning, and may push the result into demo's projections.
        /// </summary>
        public void GetReproPlan()
        {
            //Set this to false here, it is reset if required when in the UpdateProjections() method
            demo.DemoAssumptions.IsProjectWithNoBirths = false;

            //Reset the calculations if these parameters have been altered
            if (!m_IsUsingSavedData)
            {
                // A change to N0, NTarget or the duration re-derives Lambda. Only when none of
                // these changed does a new Lambda re-derive NTarget. Example: N0 100, NTarget 121
                // and duration 2 give Lambda = 1.21^(1/2) = 1.1. Setting Lambda to 1.2 afterwards
                // gives NTarget = 100 * 1.2^2 = 144.0.
                if (m_N0 != m_lastN0 || m_NTarget != m_lastNTarget || m_DurationOfChange != m_lastDurationOfChange)
                {
                    //We extrapolate back to find Lambda
                    //NTarget = No*Lambda^T
                    //(NTarget/No) = Lambda^T
                    //Calculate Lambda
                    m_Lambda = Math.Round((Math.Pow(m_NTarget / m_N0, (1.0 / (double)m_DurationOfChange))), 4);
                }
                else if (m_Lambda != m_lastLambda)
                {
                    //Recalculate NTarget
                    m_NTarget = Math.Round(m_N0 * Math.Pow(m_Lambda, (double)m_DurationOfChange), 1);
                }
            }

            double N0Males = 0;
            double N0Females = 0;
            double N0Total = 0;
            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                if (demo.IsMonoeciousDemography)
                    m_MonoeciousStart = new AProjection(demo.StageStructure.LivingStructure.Count);
                else
                {
                    m_MalesStart = new AProjection(demo.StageStructure.LivingStructure.Count);
                    m_FemalesStart = new AProjection(demo.StageStructure.LivingStructure.Count);
                }
                for (int i = 0; i < demo.StageStructure.LivingStructure.Count; i++)
                {
                    if (demo.IsMonoeciousDemography)
                        N0Total += demo.StageStructure.LivingStructure[i].WhichOthers.Count;
                    else
                    {
                        N0Males += demo.StageStructure.LivingStructure[i].WhichMales.Count;
                        N0Females += demo.StageStructure.LivingStructure[i].WhichFemales.Count;
                        N0Total += N0Males + N0Females;
                    }
                }
                // Each class gets m_N0 times its share of the current total, and both sexes share
                // one denominator. Example: with 30 males and 70 females now and N0 200, a stage
                // holding 10 males starts with 20 males.
                for (int i = 0; i < demo.StageStructure.LivingStructure.Count; i++)
                {
                    if (demo.IsMonoeciousDemography)
                        m_MonoeciousStart.Alive[i] = m_N0 * (demo.StageStructure.LivingStructure[i].WhichOthers.Count / N0Total);
                    else
                    {
                        m_MalesStart.Alive[i] = m_N0 * (demo.StageStructure.LivingStructure[i].WhichMales.Count / (N0Males + N0Females));
                        m_FemalesStart.Alive[i] = m_N0 * (demo.StageStructure.LivingStructure[i].WhichFemales.Count / (N0Males + N0Females));
                    }
                }
            }
            else
            {
                // Life tables use the same scaling over age classes, taken from the age
                // structure's alive counts. Example: a class with 5 females out of 50 alive, with
                // N0 60, starts with 6 females.
                m_MalesStart = new AProjection(demo.NumberAgeClasses);
                m_FemalesStart = new AProjection(demo.NumberAgeClasses);
                N0Males = demo.AgeStructure.MalesAlive.Sum();
                N0Females = demo.AgeStructure.FemalesAlive.Sum();
                N0Total = N0Males + N0Females;
                for (int a = 0; a < demo.NumberAgeClasses; ++a)
                {
                    m_MalesStart.Alive[a] = m_N0 * (demo.AgeStructure.MalesAlive[a] / (N0Males + N0Females));
                    m_FemalesStart.Alive[a] = m_N0 * (demo.AgeStructure.FemalesAlive[a] / (N0Males + N0Females));
                }
            }

            // Life-table projections need survival, first-class mid-interval survivorship and
            // fertility; stage projections read their rates from the stage objects instead.
            AgeStructureType.ProjectParams maleParams = new AgeStructureType.ProjectParams();
            AgeStructureType.ProjectParams femaleParams = new AgeStructureType.ProjectParams();
            if (!demo.IsAgeBasedStages && !demo.IsGenericStages)
            {
                // Continuous births use mid-interval survival and L at age 0, because births are
                // spread over the interval. Pulse births use whole-interval survival and MidL0 =
                // 1, so the later divisions and multiplications by MidL0 leave values unchanged.
                if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                {
                    maleParams.px = demo.MaleModelLT.PMidx;
                    femaleParams.px = demo.FemaleModelLT.PMidx;
                    maleParams.MidL0 = demo.MaleModelLT.LMidx[0];
                    femaleParams.MidL0 = demo.FemaleModelLT.LMidx[0];
                }
                else
                {
                    maleParams.px = demo.MaleModelLT.Px;
                    femaleParams.px = demo.FemaleModelLT.Px;
                    maleParams.MidL0 = femaleParams.MidL0 = 1;
                }

                // Status quo plans project with the fertility averaged from recorded births; the
                // other plan types use the model life table Mx.
                if (m_PlanType == ReproPlanType.StatusQuo)
                {
                    maleParams.mx = m_StatusQuoMx;
                    femaleParams.mx = m_StatusQuoMx;
                }
                else
                {
                    maleParams.mx = demo.MaleModelLT.Mx;
                    femaleParams.mx = demo.FemaleModelLT.Mx;
                }

                maleParams.type = femaleParams.type = demo.DemoAssumptions.BirthFlowType;
            }

            int nClasses = 0;
            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                nClasses = demo.StageStructure.LivingStructure.Count;
            }
            else
            {
                nClasses = demo.NumberAgeClasses;
            }

            // Each mode fills only its own vectors; the vectors for the other modes stay as
            // placeholders of the same length. The loop starts from GetCopy results of the m_
            // start vectors and reassigns these locals at every step.
            AProjection pMalesStart = new AProjection(nClasses);
            AProjection pFemalesStart = new AProjection(nClasses);
            AProjection pMonoeciousStart = new AProjection(nClasses);
            if (demo.IsMonoeciousDemography)
                pMonoeciousStart = m_MonoeciousStart.GetCopy();
            else
            {
                pMalesStart = m_MalesStart.GetCopy();
                pFemalesStart = m_FemalesStart.GetCopy();
            }
            AProjection pMales = new AProjection(nClasses);
            AProjection pFemales = new AProjection(nClasses);
            AProjection pMonoecious = new AProjection(nClasses);

            // Resets through Tools.Zero the outputs that the loop writes step by step.
            Tools.Zero(m_BirthsNeeded);
            Tools.Zero(m_femaleBirths);
            Tools.Zero(m_maleBirths);

            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                // Entered births keep their stage lists and totals, because the projection reads
                // them as inputs. Other plans start from zero births for every stage and step, and
                // the generic-stage branch later replaces these with the projection's own
                // offspring.
                if (m_PlanType != ReproPlanType.EnteredBirths)
                {
                    Tools.Zero(m_UseTheseFemaleBirths);
                    Tools.Zero(m_UseTheseMaleBirths);
                    Tools.Zero(m_UseTheseTotalBirths);

                    UseTheseFemaleStageBirths = new List<List<double>>();
                    UseTheseMaleStageBirths = new List<List<double>>();
                    UseTheseTotalStageBirths = new List<List<double>>();

                    // One list per step from 0 to YearToProject, each holding one zero per class.
                    for (int y = 0; y <= m_YearsToProject; y++)
                    {
                        List<double> temp = new List<double>();
                        for (int st = 0; st < nClasses; st++)
                        {
                            temp.Add(0);
                        }

                        UseTheseFemaleStageBirths.Add(temp);
                        UseTheseMaleStageBirths.Add(temp);
                        UseTheseTotalStageBirths.Add(temp);
                    }
                }
            }

            NegativeOffspringNotesForStages = new List<string>();

            // For stage structures, we need to do projections to calculate the number of offspring needed,
            // but we don't need to do this ahead of time for anything other than the first time step; loop 
            // through the specified time and do projections and additions to our starting vector
            for (int t2 = 0; t2 <= m_YearsToProject; t2++)
            {
                double nTotal;
                
                // nTotal is the size at the start of this step; CalculatedBirths grows it by
                // Lambda to get this step's target.
                if (demo.IsMonoeciousDemography)
                    nTotal = pMonoeciousStart.NTotal;
                else
                    nTotal = pFemalesStart.NTotal + pMalesStart.NTotal;

                //Used for ProjectInteractive
                m_Year[t2] = ((double)t2) * demo.DemoAssumptions.UDACDuration;
                m_NProjected[t2] = nTotal;

                //Calculate NextProjection using stages
                if (demo.IsGenericStages)
                {
                    // Generic stages take per-stage births for this step and age-based stages take
                    // a single birth count. Both return the next vector together with its births
                    // or offspring.
                    if (demo.IsMonoeciousDemography)
                        pMonoecious = demo.StageStructure.NextStageProjection_GenericStages(t2, demo.DemoAssumptions, pMonoeciousStart.Alive, demo.MonoeciousGenericStages, UseTheseTotalStageBirths[t2]);
                    else
                    {
                        pFemales = demo.StageStructure.NextStageProjection_GenericStages(t2, demo.DemoAssumptions, pFemalesStart.Alive, demo.FemaleGenericStages, UseTheseFemaleStageBirths[t2]);
                        pMales = demo.StageStructure.NextStageProjection_GenericStages(t2, demo.DemoAssumptions, pMalesStart.Alive, demo.MaleGenericStages, UseTheseMaleStageBirths[t2]);
                    }
                }
                else if (demo.IsAgeBasedStages)
                {
                    if (demo.IsMonoeciousDemography)
                        pMonoecious = demo.StageStructure.NextStageProjection_AgeBasedStages(t2, demo.DemoAssumptions, pMonoeciousStart.Alive, demo.MonoeciousAgeBasedStages, m_UseTheseTotalBirths[t2]);
                    else
                    {
                        pFemales = demo.StageStructure.NextStageProjection_AgeBasedStages(t2, demo.DemoAssumptions, pFemalesStart.Alive, demo.FemaleAgeBasedStages, m_UseTheseFemaleBirths[t2]);
                        pMales = demo.StageStructure.NextStageProjection_AgeBasedStages(t2, demo.DemoAssumptions, pMalesStart.Alive, demo.MaleAgeBasedStages, m_UseTheseMaleBirths[t2]);
                    }
                }
                else
                {
                    // Life-table projection from the scaled start. Class 0 is set further down
                    // according to the plan type.
                    pFemales = AgeStructureType.NewGetNextProjection(demo, femaleParams, femaleParams.mx, SexCode.Female, pFemalesStart, 0, false);
                    pMales = AgeStructureType.NewGetNextProjection(demo, maleParams, femaleParams.mx, SexCode.Male, pMalesStart, 0, false);
                }

                var maleNTotal = pMales.Alive.Sum();
                var femaleNTotal = pFemales.Alive.Sum();

                // Add/remove plans flagged for the reproductive plan adjust the projected
                // life-table vectors before births are computed, so the births needed take them
                // into account.
                if (!demo.IsGenericStages && !demo.IsAgeBasedStages)
                {
                    //We need this here for the ProjectOnly step to get the correct population size
                    foreach (AddRemoveType plan in demo.AddRemovePlans.Plans)
                    {
                        if (plan.Active && plan.ApplyToReproPlan)
                        {
                            imposeAddRemovalPlan(plan, pMales, pFemales, t2);
                        }
                    }
                }

                //Calculate births needed to make future times equal to NTarget(T)
                if (m_PlanType == ReproPlanType.CalculatedBirths)
                {
                    //Calculate NTarget(T) - needed births at target time, calculated from N0 and Lambda
                    double N0T;
                    // The target for this step moves by Lambda but does not pass NTarget. Growth
                    // example: Lambda 1.05, nTotal 100 and NTarget 120 give min(120, 105) = 105.
                    // Decline example: Lambda 0.9, nTotal 100 and NTarget 80 give max(80, 90) =
                    // 90.
                    if (m_Lambda >= 1.0)
                    {
                        N0T = Math.Min(m_NTarget, m_Lambda * nTotal);
                    }
                    else
                    {
                        N0T = Math.Max(m_NTarget, m_Lambda * nTotal);
                    }

                    //Close the loop by adjusting the birth rate in the projections
                    //For demo.IsGenericStages or demo.IsAgeBasedStages
                    //Do not adjust the birth rate, only adjust the culling of stages as need to make N equal N0T
                    //Note that by default the birth rates have already been computed above.
                    if (demo.IsGenericStages || demo.IsAgeBasedStages)
                    {
                        if (demo.IsMonoeciousDemography)
                        {
                            // diff is the gap between this step's target and the projected stage
                            // total. The 1e-10 margin stops rounding residue from triggering a
                            // cull or an addition. A negative gap is passed on as a negative count
                            // to cull.
                            double N0TNow = pMonoecious.Alive.Sum();
                            double diff = N0T - N0TNow;

                            if (diff < -0.0000000001)
                            {
                                // If there are more culls than there are individuals to cull, then the N0 will
                                // be 0 or negative; this results in NaN values, so we want to just cut off all individuals
                                // and move along
                                CullStagesForCalculatedBirths(t2, diff, pMonoecious);
                            }
                            else if (diff > 0.0000000001)
                            {
                                AddStageOffspringForCalculatedBirths(t2, diff, pMonoecious);
                            }
                        }
                        else
                        {
                            double N0TNow = pMales.Alive.Sum() + pFemales.Alive.Sum();
                            double diff = N0T - N0TNow;

                            if (diff < -0.0000000001)
                            {
                                // If there are more culls than there are individuals to cull, then the N0 will
                                // be 0 or negative; this results in NaN values, so we want to just cut off all individuals
                                // and move along
                                CullStagesForCalculatedBirths(t2, diff, pMales, pFemales);
                            }
                            else if (diff > 0.0000000001)
                            {
                                AddStageOffspringForCalculatedBirths(t2, diff, pMales, pFemales);
                            }
                        }
                    }
                    else
                    {
                        // getSumN leaves out class 0, so the comparison is with survivors only,
                        // and class 0 is then set to whatever closes the gap. Example: target 105,
                        // 95 survivors and PropBirthsMale 0.5 give 5 male and 5 female entrants.
                        // When survivors exceed the target, diff and both counts are negative.
                        double N0 = getSumN(pMales);
                        double N0Now = getSumN(pFemales) + N0;
                        double diff = N0T - N0Now;
                        double needBirthsM = (diff) * m_PropBirthsMale;
                        double needBirthsF = (diff) * (1.0 - m_PropBirthsMale);

                        double BirthsM;
                        double BirthsF;
                        // With continuous births, class 0 holds mid-interval survivors, so births
                        // are the entrants divided by MidL0; for example, 5 / 0.8 = 6.25. With
                        // pulse births, the births equal the entrants.
                        if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                        {
                            BirthsM = needBirthsM / maleParams.MidL0;
                            BirthsF = needBirthsF / femaleParams.MidL0;
                        }
                        else
                        {
                            BirthsM = needBirthsM;
                            BirthsF = needBirthsF;
                        }

                        m_maleBirths[t2] = BirthsM;
                        m_femaleBirths[t2] = BirthsF;
                        m_BirthsNeeded[t2] = BirthsM + BirthsF;

                        // Class 0 receives the entrants, not the births, so the next step starts
                        // from survivors.
                        pMales.Alive[0] = needBirthsM;
                        pFemales.Alive[0] = needBirthsF;
                    }
                }

                // For status quo plans, age-based stages add their births through
                // AddStageOffspringForStatusQuo. Life tables take the female projection's Births
                // as the total and split it by PropBirthsMale. Generic stages get their births
                // from the projection's offspring further down.
                if (m_PlanType == ReproPlanType.StatusQuo && !demo.IsGenericStages)
                {
                    if (demo.IsAgeBasedStages)
                        if (demo.IsMonoeciousDemography)
                            AddStageOffspringForStatusQuo(t2, pMonoecious);
                        else
                            AddStageOffspringForStatusQuo(t2, pMales, pFemales);
                    else
                    {
                        m_BirthsNeeded[t2] = pFemales.Births;
                        m_femaleBirths[t2] = m_BirthsNeeded[t2] * (1.0 - m_PropBirthsMale);
                        m_maleBirths[t2] = m_BirthsNeeded[t2] * m_PropBirthsMale;
                    }
                }

                //Calculate the user-entered births for generic stage or age-based stage demographies;
                //for life tables the entered births are the births and fill class 0, as calculated ones do
                if (m_PlanType == ReproPlanType.EnteredBirths)
                {
                    // Stage modes have already projected with the entered values, so the births
                    // are read back from the projection.
                    if (demo.IsGenericStages || demo.IsAgeBasedStages)
                    {
                        if (demo.IsGenericStages)
                        {
                            if (demo.IsMonoeciousDemography)
                                m_BirthsNeeded[t2] = pMonoecious.OffspringStages.Sum();
                            else
                            {
                                m_maleBirths[t2] = pMales.OffspringStages.Sum();
                                m_femaleBirths[t2] = pFemales.OffspringStages.Sum();
                                m_BirthsNeeded[t2] = m_maleBirths[t2] + m_femaleBirths[t2];
                            }
                        }
                        if (demo.IsAgeBasedStages)
                        {
                            if (demo.IsMonoeciousDemography)
                                m_BirthsNeeded[t2] = pMonoecious.Births;
                            else
                            {
                                m_maleBirths[t2] = pMales.Births;
                                m_femaleBirths[t2] = pFemales.Births;
                                m_BirthsNeeded[t2] = m_maleBirths[t2] + m_femaleBirths[t2];
                            }
                        }
                    }
                    else
                    {
                        // Life tables use the entered arrays directly and place them in class 0
                        // after multiplying by MidL0, the reverse of the calculated case.
                        m_maleBirths[t2] = m_UseTheseMaleBirths[t2];
                        m_femaleBirths[t2] = m_UseTheseFemaleBirths[t2];
                        m_BirthsNeeded[t2] = m_UseTheseTotalBirths[t2];
                        pMales.Alive[0] = m_maleBirths[t2] * maleParams.MidL0;
                        pFemales.Alive[0] = m_femaleBirths[t2] * femaleParams.MidL0;
                    }
                }

                // For generic stages, we use this small per-stage count of births instead of
                // the single value of births in other cases
                if (demo.IsGenericStages)
                {
                    // The projection's offspring lists become this step's stored per-stage births,
                    // and their sums become the scalar totals. The total list adds male and female
                    // values stage by stage.
                    if (demo.IsMonoeciousDemography)
                    {
                        UseTheseTotalStageBirths[t2] = pMonoecious.OffspringStages;
                        m_UseTheseTotalBirths[t2] = UseTheseTotalStageBirths[t2].Sum();
                    }
                    else
                    {
                        UseTheseFemaleStageBirths[t2] = pFemales.OffspringStages;
                        UseTheseMaleStageBirths[t2] = pMales.OffspringStages;

                        List<double> temp = new List<double>();
                        for (int a = 0; a < pFemales.OffspringStages.Count; a++)
                        {
                            temp.Add(UseTheseFemaleStageBirths[t2][a] + UseTheseMaleStageBirths[t2][a]);
                        }
                        UseTheseTotalStageBirths[t2] = temp;

                        m_UseTheseFemaleBirths[t2] = UseTheseFemaleStageBirths[t2].Sum();
                        m_UseTheseMaleBirths[t2] = UseTheseMaleStageBirths[t2].Sum();
                        m_UseTheseTotalBirths[t2] = UseTheseTotalStageBirths[t2].Sum();
                    }
                }

                // Collects this step's cull and projection notes into the plan-level list, which
                // was emptied before the loop.
                if (demo.IsGenericStages || demo.IsAgeBasedStages)
                {
                    if (demo.IsMonoeciousDemography)
                    {
                        for (int a = 0; a < pMonoecious.NegativeOffspringNotesforStages.Count; a++)
                            NegativeOffspringNotesForStages.Add(pMonoecious.NegativeOffspringNotesforStages[a]);
                    }
                    else
                    {
                        for (int a = 0; a < pMales.NegativeOffspringNotesforStages.Count; a++)
                            NegativeOffspringNotesForStages.Add(pMales.NegativeOffspringNotesforStages[a]);

                        for (int a = 0; a < pFemales.NegativeOffspringNotesforStages.Count; a++)
                            NegativeOffspringNotesForStages.Add(pFemales.NegativeOffspringNotesforStages[a]);
                    }
                }

                // store the source variance for later calculation
                if (t2 == 0)
                {
                    // Each class contributes N * (1 - s) * s, the binomial variance of survivors
                    // from N individuals with survival s. Example: 100 individuals with s 0.8 give
                    // 100 * 0.2 * 0.8 = 16, whose square root is 4. Only step 0 is computed,
                    // because the range is given for the first step's births.
                    var = 0;
                    for (int i = 0; i < pMalesStart.NumberAgeClasses; ++i)
                    {
                        if (demo.IsGenericStages)
                        {
                            if (demo.IsMonoeciousDemography)
                                var += (pMonoeciousStart.Alive[i] * (1.0 - demo.MonoeciousGenericStages.StagesList[i].SurvivalPerProjectionInterval)) * demo.MonoeciousGenericStages.StagesList[i].SurvivalPerProjectionInterval;
                            else
                            {
                                var += (pMalesStart.Alive[i] * (1.0 - demo.MaleGenericStages.StagesList[i].SurvivalPerProjectionInterval)) * demo.MaleGenericStages.StagesList[i].SurvivalPerProjectionInterval;
                                var += (pFemalesStart.Alive[i] * (1.0 - demo.FemaleGenericStages.StagesList[i].SurvivalPerProjectionInterval)) * demo.FemaleGenericStages.StagesList[i].SurvivalPerProjectionInterval;
                            }
                        }
                        else if (demo.IsAgeBasedStages)
                        {
                            if (demo.IsMonoeciousDemography)
                                var += (pMonoeciousStart.Alive[i] * (1.0 - demo.MonoeciousAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval)) * demo.MonoeciousAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval;
                            else
                            {
                                var += (pMalesStart.Alive[i] * (1.0 - demo.MaleAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval)) * demo.MaleAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval;
                                var += (pFemalesStart.Alive[i] * (1.0 - demo.FemaleAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval)) * demo.FemaleAgeBasedStages.AgeBasedStages[i].SurvivalPerProjectionInterval;
                            }
                        }
                        else
                        {
                            var += (pMalesStart.Alive[i] * (1.0 - maleParams.px[i])) * maleParams.px[i];
                            var += (pFemalesStart.Alive[i] * (1.0 - femaleParams.px[i])) * femaleParams.px[i];
                        }
                    }
                }

                // The next step starts from this step's result, including any culls, additions and
                // births.
                if (demo.IsMonoeciousDemography)
                    pMonoeciousStart = pMonoecious.GetCopy();
                else
                {
                    pMalesStart = pMales.GetCopy();
                    pFemalesStart = pFemales.GetCopy();
                }

                // Births for the Mx estimate: female offspring for sexed stages, all offspring for
                // monoecious stages, and for life tables class 0 converted back to births.
                double Births;
                if (demo.IsGenericStages)
                {
                    if (demo.IsMonoeciousDemography)
                        Births = pMonoecious.OffspringStages.Sum();
                    else
                        Births = pFemales.OffspringStages.Sum();
                }
                else if (demo.IsAgeBasedStages)
                {
                    if (demo.IsMonoeciousDemography)
                        Births = pMonoecious.Births;
                    else
                        Births = pFemales.Births;
                }
                else if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                {
                    Births = pFemales.Alive[0] / femaleParams.MidL0;
                }
                else
                {
                    Births = pFemales.Alive[0];
                }

                // The denominator counts females, or monoecious individuals, in classes with a
                // positive fertility rate, taken from the projected vector. Example: 12 births
                // over 8 such females give Mx 1.5. When there are no such females, Mx is set to 0
                // instead of dividing by zero.
                double TotalFemalesMx = 0;
                if (demo.IsGenericStages || demo.IsAgeBasedStages)
                {
                    int nClass = demo.StageStructure.StageDescriptions.Count;

                    for (int i = 0; i < nClass; i++)
                    {
                        if ((demo.IsGenericStages && demo.IsMonoeciousDemography && demo.MonoeciousGenericStages.StagesList[i].MxPerProjectionInterval > 0.0000000001) ||
                            (demo.IsAgeBasedStages && demo.IsMonoeciousDemography && demo.MonoeciousAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval > 0.0000000001))
                            TotalFemalesMx += pMonoecious.Alive[i];
                        else if ((demo.IsGenericStages && !demo.IsMonoeciousDemography && demo.FemaleGenericStages.StagesList[i].MxPerProjectionInterval > 0.0000000001) ||
                            (demo.IsAgeBasedStages && !demo.IsMonoeciousDemography && demo.FemaleAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval > 0.0000000001))
                            TotalFemalesMx += pFemales.Alive[i];
                    }
                }
                else
                {
                    for (int i = 0; i < femaleParams.mx.Count; i++)
                    {
                        if (femaleParams.mx[i] > 0)
                        {
                            TotalFemalesMx += pFemales.Alive[i];
                        }
                    }
                }

                if (TotalFemalesMx > 0)
                {
                    m_MxProjected[t2] = (Births / TotalFemalesMx);
                }
                else
                {
                    m_MxProjected[t2] = 0;
                }

            }

            //Now calculate population structures over the same time
            //using BirthsNeeded so that these can be displayed against the population model

            //Not for GenericStages
            if (!demo.IsGenericStages)
            {
                // Generic stages filled the use-these arrays inside the loop. Other modes copy the
                // computed births in here, which makes them the inputs for entered-births runs and
                // the values saved to file.
                m_BirthsNeeded.CopyTo(m_UseTheseTotalBirths, 0);
                m_maleBirths.CopyTo(m_UseTheseMaleBirths, 0);
                m_femaleBirths.CopyTo(m_UseTheseFemaleBirths, 0);
            }

            // Example: 10 births, LitterSize 2, LittersPerYear 1 and ProbSuccess 0.5 give 5
            // litters and 10 / (2 * 1 * 0.5) = 10 pairs. Negative births give negative litters,
            // but pairs are floored at zero.
            for (int t1 = 0; t1 < m_BirthsNeeded.Length; ++t1)
            {
                m_LittersNeeded[t1] = (m_UseTheseTotalBirths[t1] / m_LitterSize);
                m_PairsNeeded[t1] = Math.Max(0, (m_UseTheseTotalBirths[t1] / (m_LitterSize * m_LittersPerYear * m_ProbSuccess)));
            }

            // Runs only when the assumptions say the plan applies to the projections.
            if (demo.DemoAssumptions.IsReproPlanApplyToProjections)
            {
                demo.UpdateProjections();
            }

            //this is for the drop down box for the user
            //
            //we are concerned with only births as this influences the population structure
            //more than pairs or litters which we can state is independent from the population structure
            //var is calculated from the actual variance given the projection parameters

            var z = Math.Sqrt(var);

            // Example: BirthsNeeded[0] 20, var 16 and CI 1.96 give 20 ± 4 * 1.96, that is 12.16 to
            // 27.84 births. The litter and pair ranges divide these bounds the same way as their
            // central values.
            m_BirthsLowerEstimate = (m_BirthsNeeded[0] - (z * demo.CI));
            m_BirthsUpperEstimate = (m_BirthsNeeded[0] + (z * demo.CI));

            m_LittersLowerEstimate = (m_BirthsLowerEstimate / m_LitterSize);
            m_LittersUpperEstimate = (m_BirthsUpperEstimate / m_LitterSize);

            m_LowerPairsNeeded = Math.Max(0, (m_BirthsLowerEstimate / (m_LitterSize * m_LittersPerYear * m_ProbSuccess)));
            m_UpperPairsNeeded = Math.Max(0, (m_BirthsUpperEstimate / (m_LitterSize * m_LittersPerYear * m_ProbSuccess)));

            // Snapshot of the parameters, so the next call can detect which of them changed.
            m_lastDurationOfChange = m_DurationOfChange;
            m_lastLambda = m_Lambda;
            m_lastLitterSize = m_LitterSize;
            m_lastLittersPerYear = m_LittersPerYear;
            m_lastN0 = m_N0;
            m_lastNTarget = m_NTarget;
            m_lastProbSuccess = m_ProbSuccess;
            m_lastPropBirthsMale = m_PropBirthsMale;

            MxWarning = evaluateMxProjected();
        }

        /// <summary>
        /// Applies one add/remove plan to step t's vectors when the plan covers t. Proportional
        /// plans scale each class by 1 + rate, so -0.1 removes 10% and 0.2 adds 20%. Count plans
        /// add the signed number and clamp at zero, so removing 5 from 3 leaves 0. The loop runs
        /// over the male vector's length, so the female vector and both plan arrays must be at
        /// least that long.
        /// </summary>
        private void imposeAddRemovalPlan(AddRemoveType plan, AProjection pMales,
                AProjection pFemales, int t)
        {
            if (!plan.IsYearForPlan(t))
                return;

            if (plan.IsProportion)
            {
                //Survival change
                for (int i = 0, I = pMales.Alive.Count; i < I; ++i)
                {
                    pMales.Alive[i] = pMales.Alive[i] * (1 + plan.Males[i]);
                    pFemales.Alive[i] = pFemales.Alive[i] * (1 + plan.Females[i]);
                }
            }
            else
            {
                for (int i = 0, I = pMales.Alive.Count; i < I; ++i)
                {
                    pMales.Alive[i] = Math.Max(0, pMales.Alive[i] + plan.Males[i]);
                    pFemales.Alive[i] = Math.Max(0, pFemales.Alive[i] + plan.Females[i]);
                }
            }
        }

        /// <summary>
        /// Harvest or supplement for step t, following the schedule in demo.HarvestOrSupplement.
        /// </summary>
        private void harvestSupplementReproPlan(AProjection pMales, AProjection pFemales, int t)
        {
            HarvestSupplement plan = demo.HarvestOrSupplement;
            bool applyToYear = false;
            // This scans the schedule from start to end at the given interval to see whether step
            // t is a harvest step. If HS_Interval is zero or less, only the start step is.
            for (int t2 = plan.HS_StartTime; t2 <= plan.HS_EndTime; t2 += plan.HS_Interval)
            {
                if (t2 == t)
                    applyToYear = true;
                if (plan.HS_Interval <= 0)
                    break;
            }
            if (!applyToYear)
                return;

            // Unlike add/remove plans, the proportional values here are factors applied directly:
            // 0.9 keeps 90% of a class. Count values are added and then clamped at zero.
            if (plan.HS_IsProportion)
            {
                for (int i = 0, I = pMales.Alive.Count; i < I; ++i)
                {
                    // harvest/supplement stage-specific adult mortality
                    pMales.Alive[i] = pMales.Alive[i] * plan.HS_Males[i];
                    pFemales.Alive[i] = pFemales.Alive[i] * plan.HS_Females[i];
                }
            }
            else
            {
                for (int i = 0, I = pMales.Alive.Count; i < I; ++i)
                {
                    // harvest/supplement stage-specific adult mortality
                    pMales.Alive[i] = Math.Max(0, pMales.Alive[i] + plan.HS_Males[i]);
                    pFemales.Alive[i] = Math.Max(0, pFemales.Alive[i] + plan.HS_Females[i]);
                }
            }
        }

        /// <summary>
        /// Total minus class 0, that is, individuals past the newborn class; GetReproPlan uses it
        /// to find how many entrants class 0 needs.
        /// </summary>
        private double getSumN(AProjection p)
        {
            return p.NTotal - p.Alive[0];
        }

        /// <summary>
        /// Defaults: N0 is the current total, Lambda is the model's rate per step, and the duration
        /// is 1, so NTarget is one step of growth. Every per-step array is sized to ProjectNUnits +
        /// 1, because steps 0 through ProjectNUnits are all stored.
        /// </summary>
        public void GetDefaultPlanParams(DemographyType demo)
        {
            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                m_N0 = demo.StageStructure.ReturnLivingTotal();
            }
            else
            {
                m_N0 = demo.AgeStructure.NTotal;
            }

            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                //Round to 4 places (avoids long Lambda decimals)
                m_Lambda = Math.Round(demo.OverallStatsStages.Lambda, 4);
            }
            else
            {
                // The life-table lambda is raised to the interval length in days, so that it
                // applies per projection step. Example: timeAdjust 365 and lambda 1.0001 give
                // 1.0372 after rounding to 4 places.
                double timeAdjust = (double)demo.DemoAssumptions.UDACDuration *
                PMxDates.ConvertUnitToDays(demo.DemoAssumptions.UDACUnit);

                m_Lambda = Math.Round(Math.Pow(demo.OverallStats.Lambda, timeAdjust), 4);
            }

            m_DurationOfChange = m_lastDurationOfChange = 1;

            // Example: N0 100 and Lambda 1.0372 give NTarget 103.7.
            m_NTarget = m_lastNTarget = Math.Round((m_N0 * m_Lambda), 1);

            //Number of projection steps is taken from the DemographyAssumption tab
            m_YearsToProject = demo.DemoAssumptions.ProjectNUnits;

            m_Year = new double[m_YearsToProject + 1];
            m_BirthsNeeded = new double[m_YearsToProject + 1];
            m_UseTheseTotalBirths = new double[m_YearsToProject + 1];
            m_LittersNeeded = new double[m_YearsToProject + 1];
            m_PairsNeeded = new double[m_YearsToProject + 1];
            m_maleBirths = new double[m_YearsToProject + 1];
            m_UseTheseMaleBirths = new double[m_YearsToProject + 1];
            m_femaleBirths = new double[m_YearsToProject + 1];
            m_UseTheseFemaleBirths = new double[m_YearsToProject + 1];
            m_NProjected = new double[m_YearsToProject + 1];

            // The m_last copies get the same values, so the first GetReproPlan call does not treat
            // these parameters as changed.
            m_PropBirthsMale = m_lastPropBirthsMale = 0.5;
            m_LitterSize = m_lastLitterSize = 1.0;
            m_LittersPerYear = m_lastLittersPerYear = 1.0;
            m_ProbSuccess = m_lastProbSuccess = 0.5;

            //Init the array for storing Mx calculated from projections
            m_MxProjected = new double[m_YearsToProject + 1];

            //We look at the most recent 5 intervals for status quo
            m_StatusQuoIntervals = 5;

            UseTheseFemaleStageBirths = new List<List<double>>();
            UseTheseMaleStageBirths = new List<List<double>>();
            UseTheseTotalStageBirths = new List<List<double>>();
        }

        /// <summary>
        /// Writes the parameters, the use-these birth arrays and the per-stage lists to
        /// ReproPlan.Settings, one value per line. Each array is preceded by its length. The order
        /// must match ReadReproPlanSettingsFromFile line for line. Numbers use the current
        /// culture's format. If writing throws, the partial file is deleted and a warning is shown.
        /// </summary>
        public void WriteReproSettingsToProjectFile()
        {
            string Filename = demo.WorkingFolder + "ReproPlan.Settings";

            TextWriter tw = new StreamWriter(Filename);
            try
            {
                tw.WriteLine(m_N0.ToString());
                tw.WriteLine(m_Lambda.ToString());
                tw.WriteLine(m_DurationOfChange.ToString());
                tw.WriteLine(m_NTarget.ToString());
                tw.WriteLine(m_PropBirthsMale.ToString());
                tw.WriteLine(m_LitterSize.ToString());
                tw.WriteLine(m_LittersPerYear.ToString());
                tw.WriteLine(m_ProbSuccess.ToString());

                tw.WriteLine(m_UseTheseTotalBirths.Length.ToString());
                for (int j = 0; j < m_UseTheseTotalBirths.Length; ++j)
                {
                    tw.WriteLine(m_UseTheseTotalBirths[j].ToString());
                }

                tw.WriteLine(m_UseTheseFemaleBirths.Length.ToString());
                for (int j = 0; j < m_UseTheseFemaleBirths.Length; ++j)
                {
                    tw.WriteLine(m_UseTheseFemaleBirths[j].ToString());
                }

                tw.WriteLine(m_UseTheseMaleBirths.Length.ToString());
                for (int j = 0; j < m_UseTheseMaleBirths.Length; ++j)
                {
                    tw.WriteLine(m_UseTheseMaleBirths[j].ToString());
                }

                // Nested lists are written as the outer count, then for each step its stage count
                // followed by that many values.
                tw.WriteLine(UseTheseTotalStageBirths.Count.ToString());
                for (int j = 0; j < UseTheseTotalStageBirths.Count; j++)
                {
                    tw.WriteLine(UseTheseTotalStageBirths[j].Count.ToString());
                    for (int k = 0; k < UseTheseTotalStageBirths[j].Count; k++)
                    {
                        tw.WriteLine(UseTheseTotalStageBirths[j][k].ToString());
                    }
                }

                tw.WriteLine(UseTheseMaleStageBirths.Count.ToString());
                for (int j = 0; j < UseTheseMaleStageBirths.Count; j++)
                {
                    tw.WriteLine(UseTheseMaleStageBirths[j].Count.ToString());
                    for (int k = 0; k < UseTheseMaleStageBirths[j].Count; k++)
                    {
                        tw.WriteLine(UseTheseMaleStageBirths[j][k].ToString());
                    }
                }

                tw.WriteLine(UseTheseFemaleStageBirths.Count.ToString());
                for (int j = 0; j < UseTheseFemaleStageBirths.Count; j++)
                {
                    tw.WriteLine(UseTheseFemaleStageBirths[j].Count.ToString());
                    for (int k = 0; k < UseTheseFemaleStageBirths[j].Count; k++)
                    {
                        tw.WriteLine(UseTheseFemaleStageBirths[j][k].ToString());
                    }
                }

                // The plan type is stored as its enum integer, so reordering ReproPlanType would
                // change how saved files are read.
                tw.WriteLine(Convert.ToInt32(m_PlanType));
                tw.WriteLine(Convert.ToInt32(m_StatusQuoIntervals));
                tw.WriteLine(UserEnteredBirthsPerYear.ToString());

                tw.Close();
            }
            catch
            {
                if (File.Exists(Filename))
                {
                    File.Delete(Filename);
                }

                PMxWarning war = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Proprduction Plan Settings not saved"));
                war.DisplayMessage();
            }
        }

        /// <summary>
        /// Reads the reproduction plan from the file.  Returns a boolean to determine whether or not it worked.
        /// </summary>
        /// <returns>True if the file was read.  False otherwise.</returns>
        public bool ReadReproPlanSettingsFromFile()
        {
            // Reads in the same order that WriteReproSettingsToProjectFile writes. Any exception
            // closes the reader, deletes the file, warns and returns false, and the constructor
            // then uses the defaults. ReadLine returns null at the end of the file and Convert
            // turns null into 0, so a file that ends early reads its missing values as zero
            // instead of failing.
            string Filename = demo.WorkingFolder + "ReproPlan.Settings";

            int count = 0;
            TextReader tr = null;
            try
            {
                tr = File.OpenText(Filename);

                //Convert and store the values
                m_N0 = Convert.ToDouble(tr.ReadLine());
                m_Lambda = Convert.ToDouble(tr.ReadLine());
                m_DurationOfChange = Convert.ToInt32(tr.ReadLine());
                m_NTarget = Convert.ToDouble(tr.ReadLine());
                m_PropBirthsMale = Convert.ToDouble(tr.ReadLine());
                m_LitterSize = Convert.ToDouble(tr.ReadLine());
                m_LittersPerYear = Convert.ToDouble(tr.ReadLine());
                m_ProbSuccess = Convert.ToDouble(tr.ReadLine());

                // Each saved array is rebuilt at its saved length; the resize further down matches
                // it to the current projection length.
                count = Convert.ToInt32(tr.ReadLine());
                m_UseTheseTotalBirths = new double[count];
                for (int i = 0; i < count; i++)
                {
                    m_UseTheseTotalBirths[i] = Convert.ToDouble(tr.ReadLine());
                }

                count = Convert.ToInt32(tr.ReadLine());
                m_UseTheseFemaleBirths = new double[count];
                for (int i = 0; i < count; i++)
                {
                    m_UseTheseFemaleBirths[i] = Convert.ToDouble(tr.ReadLine());
                }

                count = Convert.ToInt32(tr.ReadLine());
                m_UseTheseMaleBirths = new double[count];
                for (int i = 0; i < count; i++)
                {
                    m_UseTheseMaleBirths[i] = Convert.ToDouble(tr.ReadLine());
                }

                UseTheseTotalStageBirths = new List<List<double>>(); ;
                int outerCount = Convert.ToInt32(tr.ReadLine());
                for (int i = 0; i < outerCount; i++)
                {
                    List<double> useTheseBirths = new List<double>();
                    UseTheseTotalStageBirths.Add(useTheseBirths);

                    count = Convert.ToInt32(tr.ReadLine());
                    for (int j = 0; j < count; j++)
                    {
                        UseTheseTotalStageBirths[i].Add(Convert.ToDouble(tr.ReadLine()));
                    }
                }

                UseTheseMaleStageBirths = new List<List<double>>(); ;
                outerCount = Convert.ToInt32(tr.ReadLine());
                for (int i = 0; i < outerCount; i++)
                {
                    List<double> useTheseBirths = new List<double>();
                    UseTheseMaleStageBirths.Add(useTheseBirths);

                    count = Convert.ToInt32(tr.ReadLine());
                    for (int j = 0; j < count; j++)
                    {
                        UseTheseMaleStageBirths[i].Add(Convert.ToDouble(tr.ReadLine()));
                    }
                }

                UseTheseFemaleStageBirths = new List<List<double>>(); ;
                outerCount = Convert.ToInt32(tr.ReadLine());
                for (int i = 0; i < outerCount; i++)
                {
                    List<double> useTheseBirths = new List<double>();
                    UseTheseFemaleStageBirths.Add(useTheseBirths);

                    count = Convert.ToInt32(tr.ReadLine());
                    for (int j = 0; j < count; j++)
                    {
                        UseTheseFemaleStageBirths[i].Add(Convert.ToDouble(tr.ReadLine()));
                    }
                }

                // The plan type read here replaces the one the constructor took from the
                // assumptions. It goes straight to the field, so the assumptions are not updated.
                m_PlanType = (ReproPlanType)Convert.ToInt32(tr.ReadLine());
                m_StatusQuoIntervals = Convert.ToInt32(tr.ReadLine());
                UserEnteredBirthsPerYear = Convert.ToDouble(tr.ReadLine());

                tr.Close();
            }
            catch
            {
                if (tr != null)
                {
                    tr.Close();
                }

                if (File.Exists(Filename))
                {
                    File.Delete(Filename);
                }

                PMxWarning war = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Proprduction Plan Settings not read - using default"));
                war.DisplayMessage();

                return false;
            }


            // Only NTarget's last value is set here. The other m_last values are set at the end of
            // GetReproPlan, which skips the change check while IsUsingSavedData is true.
            m_lastNTarget = m_NTarget;

            //Number of projection steps is taken from the DemographyAssumption tab
            m_YearsToProject = demo.DemoAssumptions.ProjectNUnits;

            // The output arrays are sized from the current ProjectNUnits, not from the saved
            // lengths.
            m_Year = new double[m_YearsToProject + 1];
            m_BirthsNeeded = new double[m_YearsToProject + 1];
            m_LittersNeeded = new double[m_YearsToProject + 1];
            m_PairsNeeded = new double[m_YearsToProject + 1];
            m_maleBirths = new double[m_YearsToProject + 1];
            m_femaleBirths = new double[m_YearsToProject + 1];
            m_NProjected = new double[m_YearsToProject + 1];

            //Init the array for storing Mx calculated from projections
            m_MxProjected = new double[m_YearsToProject + 1];

            //These may have been altered
            m_lastPropBirthsMale = m_PropBirthsMale;
            m_lastLitterSize = m_LitterSize;
            m_lastLittersPerYear = m_LittersPerYear;
            m_lastProbSuccess = m_ProbSuccess;

            // The saved arrays are first cut or zero-padded to the current projection length,
            // so only the years both have are copied and the plan's years follow the projection.
            Array.Resize(ref m_UseTheseTotalBirths, m_BirthsNeeded.Length);
            Array.Resize(ref m_UseTheseMaleBirths, m_maleBirths.Length);
            Array.Resize(ref m_UseTheseFemaleBirths, m_femaleBirths.Length);

            //Copy in the saved data 
            if (demo.IsGenericStages)
            {
                int count2 = m_BirthsNeeded.Length;

                // The saved stage lists are cut in the same way, or padded with years of no births.
                foreach (List<List<double>> saved in new[] { UseTheseTotalStageBirths, UseTheseMaleStageBirths, UseTheseFemaleStageBirths })
                {
                    if (saved.Count > count2) saved.RemoveRange(count2, saved.Count - count2);
                    while (saved.Count < count2) saved.Add(new List<double>(new double[demo.StageStructure.LivingStructure.Count]));
                }
                // For generic stages, the scalar births come from summing each step's stage list;
                // the other modes copy the resized arrays.
                for (int j = 0; j < count2; j++)
                {
                    m_BirthsNeeded[j] = UseTheseTotalStageBirths[j].Sum();
                    m_maleBirths[j] = UseTheseMaleStageBirths[j].Sum();
                    m_femaleBirths[j] = UseTheseFemaleStageBirths[j].Sum();
                }
            }
            else
            {
                m_UseTheseTotalBirths.CopyTo(m_BirthsNeeded, 0);
                m_UseTheseMaleBirths.CopyTo(m_maleBirths, 0);
                m_UseTheseFemaleBirths.CopyTo(m_femaleBirths, 0);
            }

            return true;
        }

        /// <summary>
        /// Counts the projection steps whose projected Mx exceeds the maximum rate and picks a
        /// prefix by their share of all steps: over 0.99 gives "All", over 0.5 "Most", over 0.25
        /// "Many", and above zero "Some"; otherwise there is no warning. Example: 3 of 11 steps
        /// above the maximum give 0.27 and the "Many" prefix.
        /// </summary>
        private string evaluateMxProjected()
        {
            string WarningStatement = "";
            List<string> WarningPrefix = new List<string>();
            WarningPrefix.Add(PMxWarning.StringLibrary.LookupValueFromKey("Some") + " (<25%) ");
            WarningPrefix.Add(PMxWarning.StringLibrary.LookupValueFromKey("Many") + " (<50%) ");
            WarningPrefix.Add(PMxWarning.StringLibrary.LookupValueFromKey("Most") + " (>50%) ");
            WarningPrefix.Add(PMxWarning.StringLibrary.LookupValueFromKey("All") + " ");

            string RateStatement = "";

            double TotalFemalesAboveMax = 0;
            double fractionFemalesAboveMax;
            if (demo.IsGenericStages || demo.IsAgeBasedStages)
            {
                // Stage modes compare against the largest Mx in the female or monoecious stage
                // set.
                int nClass = demo.StageStructure.StageDescriptions.Count;
                double maxMx = 0;
                if (demo.IsGenericStages && demo.IsMonoeciousDemography)
                {
                    maxMx = demo.MonoeciousGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (demo.IsGenericStages && !demo.IsMonoeciousDemography)
                {
                    maxMx = demo.FemaleGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if (demo.IsAgeBasedStages && demo.IsMonoeciousDemography)
                {
                    maxMx = demo.MonoeciousAgeBasedStages.GetMaxMxPerProjectionInterval();
                }
                else if (demo.IsAgeBasedStages && !demo.IsMonoeciousDemography)
                {
                    maxMx = demo.FemaleAgeBasedStages.GetMaxMxPerProjectionInterval();
                }

                if (demo.IsMonoeciousDemography)
                    RateStatement = PMxWarning.StringLibrary.LookupValueFromKey("of these Mx rates (in bold) are higher than the maximum reproductive rate") + " (" + maxMx.ToString("0.00") + ").";
                else
                    RateStatement = PMxWarning.StringLibrary.LookupValueFromKey("of these Mx rates (in bold) are higher than the maximum reproductive rate of females") + " (" + maxMx.ToString("0.00") + ").";

                for (int i = 0; i < m_MxProjected.Length; i++)
                {
                    if (m_MxProjected[i] > maxMx)
                    {
                        TotalFemalesAboveMax++;
                    }
                }
            }
            else
            {
                // Life tables compare against the female model life table's maximum Mx.
                RateStatement = PMxWarning.StringLibrary.LookupValueFromKey("of these birth rates (in bold) are higher than the maximum reproductive rate of females") + " (" + demo.FemaleModelLT.MaxMx.ToString("0.00") + ").";
                for (int i = 0; i < m_MxProjected.Length; i++)
                {
                    if (m_MxProjected[i] > demo.FemaleModelLT.MaxMx)
                    {
                        TotalFemalesAboveMax++;
                    }
                }
            }

            fractionFemalesAboveMax = TotalFemalesAboveMax / m_MxProjected.Length;

            if (fractionFemalesAboveMax > 0.99)
            {
                //Highlighting, effect depends on fraction above max
                WarningStatement = WarningPrefix[3] + RateStatement;
            }
            else if (fractionFemalesAboveMax > 0.50)
            {
                //Highlighting, effect depends on fraction above max
                WarningStatement = WarningPrefix[2] + RateStatement;
            }
            else if (fractionFemalesAboveMax > 0.25)
            {
                //Highlighting, effect depends on fraction above max
                WarningStatement = WarningPrefix[1] + RateStatement;
            }
            else if (fractionFemalesAboveMax > 0)
            {
                //Highlighting, effect depends on fraction above max
                WarningStatement = WarningPrefix[0] + RateStatement;
            }
            else
            {
                WarningStatement = "";
            }

           
            return WarningStatement;
        }

        /// <summary>
        /// Gathers the StatusQuo Reproductive Rate
        /// </summary>
        public List<double> GetStatusQuoMx()
        {
            // Generic stages get an empty list and no status quo text.
            List<double> StatusQuoMx = new List<double>();
            if (demo.IsGenericStages)
                return StatusQuoMx;
            double TotalOffspring = 0;
            double TotalFemales = 0;
            double TotalBirths = 0;
            double TotalBreedingFemales = 0;
            double MxAve = 0;

            m_StatusQuoBirths.Clear();

            //Use the As of Date in the export filter options
            DateTime AsOf = System.Convert.ToDateTime("01/01/1900");

            //Use the first available filter date
            foreach (Genetics.Population.FilterInfo info in demo.Pop.ExportFilters)
            {
                // DateTime's default value has year 1, so the first filter with a set date is
                // used. The 1900 placeholder marks that no filter had one, in which case the
                // analysis date is used.
                if (info.CurrentThu.Year != 1)
                {
                    AsOf = info.CurrentThu;
                    break;
                }
            }

            if (AsOf.Year == 1900)
            {
                AsOf = demo.AnalysisDate;
            }

            m_AsOfDate = AsOf;

            string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("For graph on Reproductive Rates: ");
            m_StatusQuoBirths.Add(Prefix);
            Prefix = PMxWarning.StringLibrary.LookupValueFromKey("red line is max female Mx from Model Life Table");
            m_StatusQuoBirths.Add(Prefix);
            Prefix = PMxWarning.StringLibrary.LookupValueFromKey("blue line is ave female Mx (for reproductive age classes) from Model Life Table");
            m_StatusQuoBirths.Add(Prefix);
            Prefix = PMxWarning.StringLibrary.LookupValueFromKey("black dots are ave female Mx calculated from deterministic projections, given the parameters to the left");
            m_StatusQuoBirths.Add(Prefix);
            m_StatusQuoBirths.Add("\r\n");

            //Adjust from m_StatusQuoIntervals to days in UDAC duration
            //User can enter things like 550 days
            int UDADays = (int)demo.DemoAssumptions.GetUDACDurationUnitsDays();

            // Each window spans UDADays and steps back from AsOf: i = 0 covers AsOf - UDADays up
            // to AsOf, and i = 1 covers the span before that. The start is included and the end
            // excluded, so a birth on a boundary is counted once.
            for (int i = 0; i < m_StatusQuoIntervals; i++)
            {
                
                //Based upon UDAC Duration (Units + Duration)
                DateTime start = AsOf.AddDays(-UDADays * (i + 1));
                DateTime end = AsOf.AddDays(-UDADays * i);

                TotalBirths = 0;
                TotalBreedingFemales = 0;

                // Births count every selected individual born in the window, of either sex.
                // Breeding individuals are those alive at the window start and in a class with
                // positive Mx, or within breeding age for life tables.
                foreach (Individual aInd in demo.Pop.IndividualListDemSelected)
                {
                    if ((aInd.BirthDate >= start) && (aInd.BirthDate < end))
                    {
                        TotalBirths += 1;
                    }

                    if (aInd.IsAliveOn(start))
                    {
                        if (demo.IsMonoeciousDemography)
                        {
                            int ClassNumber = demo.MonoeciousAgeBasedStages.GetStageFromAge(aInd.GetAgeOn(start), demo);
                            if (demo.MonoeciousAgeBasedStages.AgeBasedStages[ClassNumber].MxPerProjectionInterval > 0.0000000001)
                                TotalBreedingFemales++;
                        }
                        else if (aInd.Sex == SexCode.Female )
                        {
                            if (demo.IsAgeBasedStages)
                            {
                                int ClassNumber = demo.FemaleAgeBasedStages.GetStageFromAge(aInd.GetAgeOn(start), demo);
                                //Range test added because the code was failing
                                //when entering two sexes and only females provided
                                if (ClassNumber < demo.FemaleAgeBasedStages.AgeBasedStages.Count)
                                {
                                    if (demo.FemaleAgeBasedStages.AgeBasedStages[ClassNumber].MxPerProjectionInterval > 0.0000000001)
                                        TotalBreedingFemales++;
                                }
                            }
                            else
                            {
                                if (demo.MaleModelLT.IsBreedingAgeOn(aInd, start))
                                {
                                    TotalBreedingFemales++;
                                }
                            }
                        }
                    }
                }
                if ((demo.IsAgeBasedStages))
                {
                    m_StatusQuoBirths.Add(start.ToShortDateString() + " - " + end.ToShortDateString() + "  " + TotalBirths.ToString("0") +
                        " " + PMxWarning.StringLibrary.LookupValueFromKey("Offspring") + "  " + TotalBreedingFemales.ToString("0") + " " + PMxWarning.StringLibrary.LookupValueFromKey("Individuals"));
                }
                else
                {
                    m_StatusQuoBirths.Add(start.ToShortDateString() + " - " + end.ToShortDateString() + "  " + TotalBirths.ToString("0") +
                        " " + PMxWarning.StringLibrary.LookupValueFromKey("Births") + "  " + TotalBreedingFemales.ToString("0") + " " + PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                }
                
                // Totals across all windows, so the average weights each window by its counts.
                TotalOffspring += TotalBirths;
                TotalFemales += TotalBreedingFemales;

            }

            // MxAve is first all offspring per breeding individual, which is shown to the user.
            // For sexed demographies it then becomes female births per female. Example: 40 births
            // and 20 breeding females give 2.0, and with PropBirthsMale 0.5 the female Mx is 20 /
            // 20 = 1.0.
            if (TotalFemales > 0)
            {
                MxAve = TotalOffspring / TotalFemales;
            }
            else
            {
                MxAve = 0;
            }

            if (demo.IsAgeBasedStages)
            {
                m_StatusQuoBirths.Add("\r\nsince " + AsOfDate.ToShortDateString() +
                " the average number of offspring produced per reproductive female per time interval, calculated from the above data, was " +
                MxAve.ToString("0.000"));
            }
            else
            {
                m_StatusQuoBirths.Add("\r\nsince " + AsOfDate.ToShortDateString() +
                " the average number of births per reproductive female per time interval, calculated from the above data, was " +
                MxAve.ToString("0.000"));
            }

            if (TotalFemales > 0)
            {
                if (demo.IsMonoeciousDemography)
                    MxAve = (TotalOffspring) / TotalFemales;
                else
                    MxAve = ((1.0 - PropBirthsMale) * TotalOffspring) / TotalFemales;
            }
            else
            {
                MxAve = 0;
            }

            m_StatusQuoBirths.Add("\r\n" + PMxWarning.StringLibrary.LookupValueFromKey("given a male/female offspring sex ratio of") + " " +
                PropBirthsMale.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("and the above data") + ", " + PMxWarning.StringLibrary.LookupValueFromKey("the 'staus quo' female Mx used for deterministic projections will be") + " " +
                MxAve.ToString("0.000"));

            StatusQuoMx = new List<double>();

            // The result has one entry per class: MxAve in classes that breed and 0 in the others.
            // Life tables use the female breeding age range, inclusive at both ends.
            if (demo.IsAgeBasedStages)
            {
                if (demo.IsMonoeciousDemography)
                {
                    for (int i = 0; i < demo.MonoeciousAgeBasedStages.AgeBasedStages.Count; i++)
                    {
                        if (demo.MonoeciousAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval > 0.0000000001)
                            StatusQuoMx.Add(MxAve);
                        else
                            StatusQuoMx.Add(0);
                    }
                }
                else
                {
                    for (int i = 0; i < demo.FemaleAgeBasedStages.AgeBasedStages.Count; i++)
                    {
                        if (demo.FemaleAgeBasedStages.AgeBasedStages[i].MxPerProjectionInterval > 0.0000000001)
                            StatusQuoMx.Add(MxAve);
                        else
                            StatusQuoMx.Add(0);
                    }
                }
            }
            else
            {
                for (int i = 0; i < demo.FemaleModelLT.Mx.Count; i++)
                {
                    if (i >= demo.FemaleModelLT.BreedingAges.from && i <= demo.FemaleModelLT.BreedingAges.to)
                    {
                        StatusQuoMx.Add(MxAve);
                    }
                    else
                    {
                        StatusQuoMx.Add(0);
                    }
                }
            }

            return StatusQuoMx;
        }
      
        // Negative culling of stages
        private void CullStagesForCalculatedBirths(int timestep, double N0T, AProjection maleProjection, AProjection femaleProjection)
        {
            // N0T here is the negative gap between the target and the projected total (diff in
            // GetReproPlan), so its size is the number of individuals to remove.
            int n = demo.StageStructure.StageDescriptions.Count;

            if (demo.IsGenericStages)
            {
                maleProjection.OffspringStages.Clear();
                femaleProjection.OffspringStages.Clear();
            }

            double N0Total = maleProjection.Alive.Sum() + femaleProjection.Alive.Sum();

            // When there are more removals than individuals, every class is set to zero. The
            // removed amounts become negative per-stage offspring for generic stages and negative
            // Births for age-based stages.
            if (System.Math.Abs(N0T) > N0Total)
            {
                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Male Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and the total number of culls entered exceeded the number of living individuals. A total of") + " " + maleProjection.Alive.Sum().ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed, with no individuals remaining.");
                maleProjection.NegativeOffspringNotesforStages.Add(Prefix);
                
                Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Female Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and the total number of culls entered exceeded the number of living individuals. A total of") + " " + femaleProjection.Alive.Sum().ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed, with no individuals remaining.");
                femaleProjection.NegativeOffspringNotesforStages.Add(Prefix);

                if (demo.IsAgeBasedStages)
                {
                    maleProjection.Births = -maleProjection.Alive.Sum();
                    femaleProjection.Births = -femaleProjection.Alive.Sum();
                }

                for (int i = 0; i < n; i++)
                {
                    if (demo.IsGenericStages)
                    {
                        maleProjection.OffspringStages.Add(-maleProjection.Alive[i]);
                    }
                    maleProjection.Alive[i] = 0;

                    if (demo.IsGenericStages)
                    {
                        femaleProjection.OffspringStages.Add(-femaleProjection.Alive[i]);
                    }
                    femaleProjection.Alive[i] = 0;
                }
            }
            else if (demo.IsGenericStages)
            {
                // Generic stages remove from each stage in proportion to its share of the combined
                // total, and the negative amounts are also recorded as that stage's offspring.
                // Example: with a total of 100, a stage holding 40 and N0T -10, the stage loses 4.
                for (int i = 0; i < n; i++)
                {
                    double value = N0T * (maleProjection.Alive[i] / N0Total);
                    maleProjection.Alive[i] += value;
                    maleProjection.OffspringStages.Add(value);

                    value = N0T * (femaleProjection.Alive[i] / N0Total);
                    femaleProjection.Alive[i] += value;
                    femaleProjection.OffspringStages.Add(value);
                }

                maleProjection.Births = maleProjection.OffspringStages.Sum();
                femaleProjection.Births = femaleProjection.OffspringStages.Sum();

                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Male Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + (Math.Abs(N0T) * (maleProjection.Alive.Sum() / N0Total)).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed across stages, in proportion to the starting stage distribution.");
                maleProjection.NegativeOffspringNotesforStages.Add(Prefix);

                Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Female Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + (Math.Abs(N0T) * (femaleProjection.Alive.Sum() / N0Total)).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed across stages, in proportion to the starting stage distribution.");
                femaleProjection.NegativeOffspringNotesforStages.Add(Prefix);
            }
            else if (demo.IsAgeBasedStages)
            {
                maleProjection.Births = 0;
                femaleProjection.Births = 0;

                // Age-based stages remove from the oldest stage backwards until Rem reaches zero.
                // In each stage, females lose their share of what is still to be removed, then
                // males cover the rest up to their count. Example: Rem -10 and an oldest stage of
                // 6 females and 4 males: females lose 6, leaving Rem -4, then males lose 4,
                // leaving Rem 0. Births become the negative total removed.
                double Rem = N0T;
                for (int i = n - 1; i >= 0 && Rem < 0; --i)
                {
                    double perM = maleProjection.Alive[i] + femaleProjection.Alive[i];
                    // Empty stages are skipped, which also avoids dividing by zero.
                    if (perM == 0) continue;
                    double remF = Math.Min(femaleProjection.Alive[i], Math.Abs(Rem) * (femaleProjection.Alive[i] / perM));
                    femaleProjection.Alive[i] -= remF;
                    femaleProjection.Births -= remF;
                    Rem += remF;

                    double remM = Math.Min(maleProjection.Alive[i], Math.Abs(Rem));
                    maleProjection.Alive[i] -= remM;
                    maleProjection.Births -= remM;
                    Rem += remM;
                }

                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Male Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + Math.Abs(maleProjection.Births).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed from the oldest stage(s).");
                maleProjection.NegativeOffspringNotesforStages.Add(Prefix);

                Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Female Projection") + " ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + Math.Abs(femaleProjection.Births).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed from the oldest stage(s).");
                femaleProjection.NegativeOffspringNotesforStages.Add(Prefix);
            }

            // Stores this step's (possibly negative) births in the plan arrays.
            m_maleBirths[timestep] = maleProjection.Births;
            m_femaleBirths[timestep] = femaleProjection.Births;
            m_BirthsNeeded[timestep] = maleProjection.Births + femaleProjection.Births;
        }

        private void CullStagesForCalculatedBirths(int timestep, double N0T, AProjection projection)
        {
            // Monoecious version with the same three cases. For age-based stages, Births records
            // N0T itself before the oldest-first removal.
            int n = demo.StageStructure.StageDescriptions.Count;

            if (demo.IsGenericStages)
                projection.OffspringStages.Clear();

            double N0Total = projection.Alive.Sum();

            if (System.Math.Abs(N0T) > N0Total)
            {
                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and the total number of culls entered exceeded the number of living individuals. A total of") + " " + projection.Alive.Sum().ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed, with no individuals remaining.");
                projection.NegativeOffspringNotesforStages.Add(Prefix);

                if (demo.IsAgeBasedStages)
                    projection.Births = -projection.Alive.Sum();

                for (int i = 0; i < n; i++)
                {
                    if (demo.IsGenericStages)
                        projection.OffspringStages.Add(-projection.Alive[i]);
                    projection.Alive[i] = 0;
                }
            }
            else if (demo.IsGenericStages)
            {
                for (int i = 0; i < n; i++)
                {
                    double value = N0T * (projection.Alive[i] / N0Total);
                    projection.Alive[i] += value;
                    projection.OffspringStages.Add(value);
                }

                projection.Births = projection.OffspringStages.Sum();

                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": ";
                Prefix += PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + Math.Abs(N0T).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed across stages, in proportion to the starting stage distribution.");
                projection.NegativeOffspringNotesforStages.Add(Prefix);
            }
            else if (demo.IsAgeBasedStages)
            {
                projection.Births = N0T;

                double Rem = N0T;
                for (int i = n - 1; i >= 0 && Rem < 0; --i)
                {
                    double removed = Math.Min(projection.Alive[i], Math.Abs(Rem));
                    projection.Alive[i] -= removed;
                    Rem += removed;
                }

                string Prefix = PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + timestep.ToString() + ": " + PMxWarning.StringLibrary.LookupValueFromKey("No offspring were generated and a total of") + " " + Math.Abs(N0T).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("individuals were removed from the oldest stage(s).");
                projection.NegativeOffspringNotesforStages.Add(Prefix);
            }

            // Only the total is stored, since there is no sex split.
            m_BirthsNeeded[timestep] = projection.Births;
        }

        // Combine stages births to the alive portion for calculated births
        private void AddStageOffspringForCalculatedBirths(int timestep, double N0T, AProjection maleProjection, AProjection femaleProjection)
        {
            // Adds the positive gap as new offspring for sexed stages and records the births that
            // produce them.
            int n = demo.StageStructure.StageDescriptions.Count;

            //Different procedure for Generic and age-based/semelparous stage
            if (demo.IsGenericStages)
            {
                //Copy the stage population to the vector class
                Vector<double> g0 = Vector<double>.Build.Dense(femaleProjection.Alive.Count);
                for (int i = 0; i < femaleProjection.Alive.Count; ++i)
                {
                    g0[i] = femaleProjection.Alive[i];
                }

                //Copy the Fertility Matrix from demo to the appropriate Matrix class
                Matrix<double> aProjectionMatrix = Matrix<double>.Build.Dense(femaleProjection.Alive.Count, femaleProjection.Alive.Count, 0.0);
                // Entry [k, j] is stage j's fertility into stage k, so g1[k] counts the offspring
                // placed in stage k by the female population.
                for (int j = 0; j < n; j++)
                {
                    for (int k = 0; k < n; k++)
                    {
                        aProjectionMatrix[k, j] = demo.FemaleGenericStages.StagesList[j].FertilityList[k];
                    }
                }

                //The matrices must be the same order and size.
                Vector<double> g1 = aProjectionMatrix * g0;

                List<double> SumFemaleBirths = new List<double>();
                List<double> SumMaleBirths = new List<double>();
                List<double> FemaleSuccessfulBirths = new List<double>();
                // Per stage, female births are recovered by dividing by sqrt(survival), the
                // survival over half an interval. Male births follow from the sex ratio as F / (1
                // - p) - F; for example, p 0.6 and 4 females give 6 males. Male survivors equal
                // the births for pulse flow and are scaled by sqrt(male survival) otherwise.
                for (int i = 0; i < n; i++)
                {
                    SumFemaleBirths.Add(g1[i] / Math.Pow(demo.FemaleGenericStages.StagesList[i].SurvivalPerProjectionInterval, 0.5));
                    SumMaleBirths.Add((SumFemaleBirths[i] / ((1.0 - m_PropBirthsMale))) - SumFemaleBirths[i]);
                    if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    {
                        FemaleSuccessfulBirths.Add(SumMaleBirths[i]);
                    }
                    else
                    {
                        FemaleSuccessfulBirths.Add(SumMaleBirths[i] * Math.Pow(demo.MaleGenericStages.StagesList[i].SurvivalPerProjectionInterval, 0.5));
                    }
                }

                // Now figure out what the totals for the sum of these births was
                // so that we can ratio our target births Sum(N(T)) - Sum(N(0)) by them, get values,
                // and add them
                List<double> AddMaleBirths = new List<double>();
                List<double> AddAdjMaleBirths = new List<double>();
                List<double> AddFemaleBirths = new List<double>();
                List<double> AddAdjFemaleBirths = new List<double>();
                // The gap is shared across stages in proportion to each stage's female and male
                // survivors. Example: g1 [0, 6], male survivors [0, 6] and gap 3 give 1.5 of each
                // sex in stage 1. Alive gains these survivors, while OffspringStages records them
                // as births, divided by sqrt(survival) for continuous flow.
                double SumFemaleBirthsTotal = g1.Sum() + FemaleSuccessfulBirths.Sum();
                for (int i = 0; i < n; i++)
                {
                    AddMaleBirths.Add(N0T * (FemaleSuccessfulBirths[i] / SumFemaleBirthsTotal));
                    if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                        AddAdjMaleBirths.Add(AddMaleBirths[i]);
                    else
                        AddAdjMaleBirths.Add(AddMaleBirths[i] / (Math.Pow(demo.MaleGenericStages.StagesList[i].SurvivalPerProjectionInterval, 0.5)));

                    AddFemaleBirths.Add(N0T * (g1[i] / SumFemaleBirthsTotal));
                    if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    {
                        AddAdjFemaleBirths.Add(AddFemaleBirths[i]);
                    }
                    else
                        AddAdjFemaleBirths.Add(AddFemaleBirths[i] / (Math.Pow(demo.FemaleGenericStages.StagesList[i].SurvivalPerProjectionInterval, 0.5)));
                }

                //Add these births to the alive portions
                maleProjection.OffspringStages.Clear();
                femaleProjection.OffspringStages.Clear();

                for (int i = 0; i < n; i++)
                {
                    maleProjection.Alive[i] += AddMaleBirths[i];
                    maleProjection.OffspringStages.Add(AddAdjMaleBirths[i]);

                    femaleProjection.Alive[i] += AddFemaleBirths[i];
                    femaleProjection.OffspringStages.Add(AddAdjFemaleBirths[i]);
                }

                maleProjection.Births = maleProjection.OffspringStages.Sum();
                femaleProjection.Births = femaleProjection.OffspringStages.Sum();
            }
            else if (demo.IsAgeBasedStages)
            {
                // In this case, the births really come from the start of the timestep and are split amongst two stages,
                // so it's easier to just treat them exactly as births happening at the start of the time step
                double S0 = N0T / ((1 / (1.0 - m_PropBirthsMale) - 1) * Math.Pow(demo.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5) + Math.Pow(demo.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5));
                double AdditionMale = S0 / (1.0 - m_PropBirthsMale) - S0;
                double AdditionFemale = S0;

                maleProjection.Births = AdditionMale;
                femaleProjection.Births = AdditionFemale;

                if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                {
                    maleProjection.Alive[0] += AdditionMale;
                    femaleProjection.Alive[0] += AdditionFemale;
                }
                else
                {
                    maleProjection.Alive[0] += AdditionMale * Math.Pow(demo.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
                    femaleProjection.Alive[0] += AdditionFemale * Math.Pow(demo.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
                }
            }

            // Records each sex's births and their sum for this step.
            m_maleBirths[timestep] = maleProjection.Births;
            m_femaleBirths[timestep] = femaleProjection.Births;
            m_BirthsNeeded[timestep] = maleProjection.Births + femaleProjection.Births;
        }

        /// <summary>
        /// Monoecious version. Generic stages split the gap across stages in proportion to g1 from
        /// the monoecious fertility matrix, add it to Alive, and record births divided by
        /// sqrt(survival) for continuous flow. Age-based stages add the whole gap to class 0 and
        /// record births as the gap, or as the gap over sqrt(class-0 survival). Example: gap 9 and
        /// class-0 survival 0.81 give 10 births.
        /// </summary>
        private void AddStageOffspringForCalculatedBirths(int timestep, double N0T, AProjection projection)
        {
            int n = demo.StageStructure.StageDescriptions.Count;

            //Different procedure for Generic and age-based/semelparous stage
            if (demo.IsGenericStages)
            {
                //Copy the stage population to the vector class
                Vector<double> g0 = Vector<double>.Build.Dense(projection.Alive.Count);
                for (int i = 0; i < projection.Alive.Count; ++i)
                {
                    g0[i] = projection.Alive[i];
                }

                //Copy the Fertility Matrix from demo to the appropriate Matrix class
                Matrix<double> aProjectionMatrix = Matrix<double>.Build.Dense(projection.Alive.Count, projection.Alive.Count, 0.0);
                for (int j = 0; j < n; j++)
                {
                    for (int k = 0; k < n; k++)
                    {
                        aProjectionMatrix[k, j] = demo.MonoeciousGenericStages.StagesList[j].FertilityList[k];
                    }
                }

                //The matrices must be the same order and size.
                Vector<double> g1 = aProjectionMatrix * g0;

                List<double> SumBirths = new List<double>();
                List<double> SuccessfulBirths = new List<double>();
                double SumBirthsTotal = g1.Sum();
                for (int i = 0; i < n; i++)
                {
                    SumBirths.Add(N0T * (g1[i] / SumBirthsTotal));
                    if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    {
                        SuccessfulBirths.Add(SumBirths[i]);
                    }
                    else
                    {
                        SuccessfulBirths.Add(SumBirths[i] / (Math.Pow(demo.MonoeciousGenericStages.StagesList[i].SurvivalPerProjectionInterval, 0.5)));
                    }
                }

                projection.OffspringStages.Clear();
                for (int i = 0; i < n; i++)
                {
                    projection.Alive[i] += SumBirths[i];
                    projection.OffspringStages.Add(SuccessfulBirths[i]);
                }

                projection.Births = projection.OffspringStages.Sum();
            }
            else if (demo.IsAgeBasedStages)
            {
                // In this case, the births really come from the start of the timestep,
                // so it's easier to just treat them exactly as births happening at the start of the time step
                projection.Alive[0] += N0T;
                if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    projection.Births = N0T;
                else
                    projection.Births = N0T / Math.Pow(demo.MonoeciousAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
            }

            m_BirthsNeeded[timestep] = projection.Births;
        }

        // Copied from ProjectOnly()
        private void AddStageOffspringForStatusQuo(int timestep, AProjection maleProjection, AProjection femaleProjection)
        {
            // GetReproPlan calls this only for age-based stages; generic stages return at once.
            if (demo.IsGenericStages)
                return;

            int n = demo.StageStructure.StageDescriptions.Count;

            // Builds a matrix whose only filled row, row 0, holds the births each female stage
            // produces at the status quo Mx, so g1[0] is the total of newborns. Stages with a
            // status quo Mx at or below 1e-10 get no entry.
            Vector<double> g0 = Vector<double>.Build.Dense(n);
            for (int i = 0; i < femaleProjection.Alive.Count; ++i)
            {
                g0[i] = femaleProjection.Alive[i];
            }

            Matrix<double> aProjectionMatrix = Matrix<double>.Build.Dense(n, n, 0.0);

            for (int j = 0; j < n; j++)
            {
                double AgeM, AgeF, BirthRate;

                // Status quo adjust to Mx, only estimated if needed
                if (m_StatusQuoMx[j] > 0.0000000001)
                {
                    // Pulse: a female who stays in stage j (entry [j, j]) breeds at stage j's
                    // rate, and one who moves on (entry [j+1, j]) breeds at stage j+1's rate.
                    // Continuous: the rates at the start and end of the interval are averaged,
                    // weighted by Sx and Gx, and scaled by sqrt of class-0 survival to give
                    // mid-interval survivors. The last stage has no next-stage term.
                    AgeM = demo.FemaleAgeBasedStages.ProjectionMatrix[j, j];
                    AgeF = demo.FemaleAgeBasedStages.ProjectionMatrix[j + 1, j];

                    if (j < n - 1)
                    {
                        if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                        {
                            BirthRate = AgeM * m_StatusQuoMx[j] + AgeF * m_StatusQuoMx[j + 1];
                        }
                        else
                        {
                            BirthRate = Math.Pow(demo.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5) * (((1.0 + demo.FemaleAgeBasedStages.AgeBasedStages[j].SxMatrix) * m_StatusQuoMx[j] + demo.FemaleAgeBasedStages.AgeBasedStages[j].GxMatrix * m_StatusQuoMx[j + 1]) / 2.0);
                        }
                    }
                    else
                    {
                        if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                        {
                            BirthRate = AgeM * m_StatusQuoMx[j];
                        }
                        else
                        {
                            BirthRate = Math.Pow(demo.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5) * ((1.0 + demo.FemaleAgeBasedStages.AgeBasedStages[j].SxMatrix) * m_StatusQuoMx[j] / 2.0);
                        }
                    }

                    aProjectionMatrix[0, j] = BirthRate;
                }
            }

            // Example: g1[0] 9 and class-0 survival 0.81 put 9 into female class 0 and give female
            // Births of 9 / 0.9 = 10. With PropBirthsMale 0.5, male Births is 10, and under
            // continuous flow male class 0 gains 10 * 0.9 = 9.
            Vector<double> g1 = aProjectionMatrix * g0;

            femaleProjection.Alive[0] += g1[0];

            if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
            {
                femaleProjection.Births = g1[0];
            }
            else
            {
                femaleProjection.Births = g1[0] / Math.Pow(demo.FemaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
            }

            double AdditionMale = (femaleProjection.Births / ((1.0 - m_PropBirthsMale))) - femaleProjection.Births;
            maleProjection.Births = AdditionMale;

            if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
            {
                maleProjection.Alive[0] += AdditionMale;
                //female added above
            }
            else
            {
                maleProjection.Alive[0] += AdditionMale * Math.Pow(demo.MaleAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
            }

            m_maleBirths[timestep] = maleProjection.Births;
            m_femaleBirths[timestep] = femaleProjection.Births;
            m_BirthsNeeded[timestep] = maleProjection.Births + femaleProjection.Births;
        }

        /// <summary>
        /// Monoecious version of the same calculation, using the monoecious stage rates. All
        /// newborns go to class 0 and Births is their total, with no sex split.
        /// </summary>
        private void AddStageOffspringForStatusQuo(int timestep, AProjection projection)
        {
            if (demo.IsGenericStages)
                return;

            // copied from ProjectOnly()
            int n = demo.StageStructure.StageDescriptions.Count;

            Vector<double> g0 = Vector<double>.Build.Dense(n);
            for (int i = 0; i < projection.Alive.Count; ++i)
            {
                g0[i] = projection.Alive[i];
            }

            Matrix<double> aProjectionMatrix = Matrix<double>.Build.Dense(n, n, 0.0);

            for (int j = 0; j < n; j++)
            {
                double AgeSelf, AgeNext, BirthRate;

                // Status quo adjust to Mx, only estimated if needed
                if (m_StatusQuoMx[j] > 0.0000000001)
                {
                    AgeSelf = demo.MonoeciousAgeBasedStages.ProjectionMatrix[j, j];
                    AgeNext = demo.MonoeciousAgeBasedStages.ProjectionMatrix[j + 1, j];

                    if (j < n - 1)
                    {
                        if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                        {
                            BirthRate = AgeSelf * m_StatusQuoMx[j] + AgeNext * m_StatusQuoMx[j + 1];
                        }
                        else
                        {
                            BirthRate = Math.Pow(demo.MonoeciousAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5) * (((1.0 + demo.MonoeciousAgeBasedStages.AgeBasedStages[j].SxMatrix) * m_StatusQuoMx[j] + demo.MonoeciousAgeBasedStages.AgeBasedStages[j].GxMatrix * m_StatusQuoMx[j + 1]) / 2.0);
                        }
                    }
                    else
                    {
                        if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                        {
                            BirthRate = AgeSelf * m_StatusQuoMx[j];
                        }
                        else
                        {
                            BirthRate = Math.Pow(demo.MonoeciousAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5) * ((1.0 + demo.MonoeciousAgeBasedStages.AgeBasedStages[j].SxMatrix) * m_StatusQuoMx[j] / 2.0);
                        }
                    }

                    aProjectionMatrix[0, j] = BirthRate;
                }
            }

            Vector<double> g1 = aProjectionMatrix * g0;

            projection.Alive[0] += g1[0];

            if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
            {
                projection.Births = g1[0];
            }
            else
            {
                projection.Births = g1[0] / Math.Pow(demo.MonoeciousAgeBasedStages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
            }

            m_BirthsNeeded[timestep] = projection.Births;
        }
    }
}
