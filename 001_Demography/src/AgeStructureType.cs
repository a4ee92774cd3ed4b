using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;

namespace Demography
{
    public class AgeStructureType: AgeClassType
    {
        #region Constructor

        /// <summary>
        /// Constructor of the age structure.
        /// </summary>
        /// <param name="UDAC">Class with information on UDAC.</param>
        public AgeStructureType(Population pop, DemographyType demo, AgeClassType UDAC, Population.FilterInfo filter)
        {
            demog = demo;
            m_IndividualsInDemog = new List<Individual>();

            AgeDays = UDAC.AgeDays;
            AgeClassUnit = UDAC.AgeClassUnit;
            DisplayAgeClassAs = UDAC.DisplayAgeClassAs;
            NumberAgeClasses = UDAC.NumberAgeClasses;
            MaxAgeInDays = UDAC.MaxAgeInDays;
            AgeStruEffectDefinition = PMxWarning.StringLibrary.LookupValueFromKey("'Minor' if <")
                + (AgeStruEffectProbModerate * 100).ToString()
                + PMxWarning.StringLibrary.LookupValueFromKey("% chance that population will increase (decrease) while life-table lambda indicates it should decrease (increase)")
                + "\r\n" + PMxWarning.StringLibrary.LookupValueFromKey("'Moderate' effect if the chance is between ")
                + (AgeStruEffectProbModerate * 100).ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("and")
                + " " + (AgeStruEffectPropSevere * 100).ToString() + PMxWarning.StringLibrary.LookupValueFromKey("%") + "\r\n"
                + PMxWarning.StringLibrary.LookupValueFromKey("'Severe' effect if chance is > ")
                + (AgeStruEffectPropSevere * 100).ToString() + PMxWarning.StringLibrary.LookupValueFromKey("%");

            for (var i = 0; i < NumberAgeClasses; i++)
            {
                m_FemalesAlive.Add(0);
                m_FemalesStable.Add(0);
                m_MalesAlive.Add(0);
                m_MalesStable.Add(0);
                m_OthersAlive.Add(0);
                m_OthersStable.Add(0);
            }

            WhichMales = new List<List<Individual>>();
            WhichFemales = new List<List<Individual>>();
            WhichOtherSex = new List<List<Individual>>();
            for (var i = 0; i < NumberAgeClasses; i++)
            {
                WhichMales.Add(new List<Individual>());
                WhichFemales.Add(new List<Individual>());
                WhichOtherSex.Add(new List<Individual>());
            }

            FillAgeStructure(demo, pop, this, demo.FillAgeStructureWith);
        }

        #endregion

        #region Properties

        private List<double> m_Total = new List<double>();
        private List<Individual> m_Males = new List<Individual>();
        private List<Individual> m_Females = new List<Individual>();
        private List<Individual> m_Others = new List<Individual>();

        /// <summary>
        /// N males at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public List<Individual> Males
        {
            get { return m_Males; }
            set { m_Males = value; }
        }

        /// <summary>
        /// N females at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public List<Individual> Females
        {
            get { return m_Females; }
            set { m_Females = value; }
        }

        /// <summary>
        /// N animals with other sexes at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public List<Individual> Others
        {
            get { return m_Others; }
            set { m_Others = value; }
        }

        /// <summary>
        /// N animals at time 0th, for each age class. Only those with known ages are included.
        /// </summary>
        public List<double> Total
        {
            get { return m_Total; }
            set { m_Total = value; }
        }

        /// <summary>
        /// N animals at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public double NTotal
        {
            get { return m_NTotal; }
            set { m_NTotal = value; }
        }

        private double m_NTotal;

        /// <summary>
        /// Ns males at time 0th, for each age class. Only those with known ages are included.
        /// </summary>
        public List<double> MalesAlive
        {
            get { return m_MalesAlive; }
            set { m_MalesAlive = value; }
        }

        /// <summary>
        /// Ns females at time 0th, for each age class. Only those with known ages are included.
        /// </summary>
        public List<double> FemalesAlive
        {
            get { return m_FemalesAlive; }
            set { m_FemalesAlive = value; }
        }

        /// <summary>
        /// Ns of other sexes at time 0th, for each age class. Only those with known ages are included.
        /// </summary>
        public List<double> OthersAlive
        {
            get { return m_OthersAlive; }
            set { m_OthersAlive = value; }
        }

        /// <summary>
        /// Total from age structure
        /// </summary>
        public List<double> TotalAlive
        {
            get { return m_TotalAlive; }
            set { m_TotalAlive = value; }
        }

        /// <summary>
        /// Ns males for a stable population.
        /// </summary>
        public List<double> MalesStable
        {
            get { return m_MalesStable; }
        }

        /// <summary>
        /// Ns females for a stable population.
        /// </summary>
        public List<double> FemalesStable
        {
            get { return m_FemalesStable; }
        }

        /// <summary>
        /// Ns of other sexes for a stable population.
        /// </summary>
        public List<double> OthersStable
        {
            get { return m_OthersStable; }
        }

        /// <summary>
        /// N males at time 0th, with unknown ages.
        /// </summary>
        public double NMalesUnknownAge
        {
            get { return m_NMalesUnknownAge; }
            set { m_NMalesUnknownAge = value; }
        }

        /// <summary>
        /// N females at time 0th, with unknown ages.
        /// </summary>
        public double NFemalesUnknownAge
        {
            get { return m_NFemalesUnknownAge; }
            set { m_NFemalesUnknownAge = value; }
        }

        /// <summary>
        /// N animals with other sexes at time 0th, with unknown ages.
        /// </summary>
        public double NOthersUnknownAge
        {
            get { return m_NOthersUnknownAge; }
            set { m_NOthersUnknownAge = value; }
        }

        /// <summary>
        /// N males at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public double NMales
        {
            get { return m_NMales; }
            set { m_NMales = value; }
        }

        /// <summary>
        /// N females at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public double NFemales
        {
            get { return m_NFemales; }
            set { m_NFemales = value; }
        }

        /// <summary>
        /// N animals with other sexes at time 0th in the whole demography (including unkown ages).
        /// </summary>
        public double NOthers
        {
            get { return m_NOthers; }
            set { m_NOthers = value; }
        }

        /// <summary>
        /// Projections from the age structure.
        /// </summary>
        public List<AProjection> Projections
        {
            get { return m_Projections; }
            set { m_Projections = value; }
        }

        /// <summary>
        /// Projections from the stable age structure.
        /// </summary>
        public List<AProjection> ProjectionsStable
        {
            get { return m_ProjectionsStable; }
            set { m_ProjectionsStable = value; }
        }

        private List<double> m_TotalAlive;
        private double m_NMalesUnknownAge;
        private double m_NFemalesUnknownAge;
        private double m_NOthersUnknownAge;
        private double m_NMales;
        private double m_NFemales;
        private double m_NOthers;
        private List<AProjection> m_Projections;

        private List<double> m_MalesAlive = new List<double>();
        private List<double> m_FemalesAlive = new List<double>();
        private List<double> m_OthersAlive = new List<double>();
        private List<double> m_MalesStable = new List<double>();
        private List<double> m_FemalesStable = new List<double>();
        private List<double> m_OthersStable = new List<double>();

        public List<List<Individual>> WhichMales;
        public List<List<Individual>> WhichFemales;
        public List<List<Individual>> WhichOtherSex;
        public List<Individual> WhichMalesUnkAge = new List<Individual>();
        public List<Individual> WhichFemalesUnkAge = new List<Individual>();
        public List<Individual> WhichOtherUnkAge = new List<Individual>();

        /// <summary>
        /// All the individuals that went into the age structure.
        /// </summary>
        private List<Individual> m_IndividualsInDemog;
        /// <summary>
        /// All individuals that went into the age structure.
        /// </summary>
        public List<Individual> IndividualsInDemog
        {
            get { return m_IndividualsInDemog; }
            set { m_IndividualsInDemog = value; }
        }

        /// <summary>
        /// Parameters for the projections.
        /// </summary>
        public struct ProjectParams
        {
            /// <summary>
            /// Px's from the life table, either discrete x to x+1 or continuous for 'midpoints.'
            /// </summary>
            public List<double> px;
            /// <summary>
            /// Mx's from the life table.
            /// </summary>
            public List<double> mx;
            /// <summary>
            /// Used only for continuous projections.
            /// </summary>
            public double MidL0;
            /// <summary>
            /// Discrete or continuous, etc.
            /// </summary>
            public DemoEnums.BirthFlowType type;
        }

        /// <summary>
        /// The parameters for a projection.
        /// </summary>
        public ProjectParams PParams;

        public ProjectParams ParamsMales;
        public ProjectParams ParamsFemales;

        public AgeStruEffect AgeStruEffectOnLambda;

        /// <summary>
        /// Projections from the stable age structure.
        /// </summary>
        private List<AProjection> m_ProjectionsStable;
        private double m_NMalesStable;
        private double m_NFemalesStable;
        private int m_YearsProjected = 20;
        private DemographyType demog;

        /// <summary>
        /// Total N from the last time-step of the projections.
        /// </summary>
        public double NMaxTimeStep
        {
            get { return m_Projections[m_Projections.Count - 1].NTotal; }
        }

        /// <summary>
        /// Proportion of males in the total population.
        /// </summary>
        public double SexRatioMales
        {
            // With no males and no females this is 0/0 and yields NaN, as the ratios used in the
            // projections do.
            get { return NMales / (NMales + NFemales); }
        }

        /// <summary>
        /// Proportion of females in the total population.
        /// </summary>
        public double SexRatioFemales
        {
            get { return 1 - SexRatioMales; }
        }

        /// <summary>
        /// Proportion of other sexes in the total population.
        /// </summary>
        public double SexRatioOthers
        {
            get { return NOthers / NTotal; }
        }

        public int YearsProjected
        {
            get { return m_YearsProjected; }
            set { m_YearsProjected = value; }
        }

        /// <summary>
        /// Total N from the last Stable age structure.
        /// </summary>
        public double NMalesStable
        {
            get { return m_NMalesStable; }
        }

        /// <summary>
        /// Total N from the last Stable age structure.
        /// </summary>
        public double NFemalesStable
        {
            get { return m_NFemalesStable; }
            set { m_NFemalesStable = value; }
        }

        #region PropertiesPMxCore

        public string AgeStruEffectText = "";
        public double AgeStruEffectProbModerate = 0.1;
        public double AgeStruEffectPropSevere = 0.2;
        public double AgeStruEffectLambdaModerate = 1.02;
        public double AgeStruEffectLambdaSevere = 1.05;

        public string AgeStruEffectDefinition = "";

        public enum AgeStruEffect
        {
            Minor,
            Moderate,
            Significant
        } ;

        private List<string> m_Locations = new List<string>();

        public List<string> Locations
        {
            get { return m_Locations; }
        }

        private List<string> m_Regions = new List<string>();

        public List<string> Regions
        {
            get { return m_Regions; }
        }

        private List<string> m_Associations = new List<string>();

        public List<string> Associations
        {
            get { return m_Associations; }
        }

        private List<string> m_countries = new List<string>();

        public List<string> Countries
        {
            get { return m_countries; }
        }

        #endregion

        #endregion

        #region StartTasks

        private bool IsMaxNMessageAlreadyDisplayed;

        /// <summary>
        /// Update the age structure based on a stable age structure. 
        /// ie Number/age along the lefttable (px's) * total N.
        /// </summary>
        /// <param name="demo">The demography object.</param>
        public void UpdateStableAgeStructure(DemographyType demo)
        {
            m_FemalesStable.Clear();
            m_MalesStable.Clear();

            if (demo.IsMaleLifeTable)
            {
                for (var i = 0; i < demo.MaleModelLT.Cx.Count; i++)
                    m_MalesStable.Add(demo.MaleModelLT.Cx[i] * m_NMales);
                m_NMalesStable = Tools.SumOf(m_MalesStable);
            }

            if (demo.IsFemaleLifeTable)
            {
                for (var i = 0; i < demo.FemaleModelLT.Cx.Count; i++)
                    m_FemalesStable.Add(demo.FemaleModelLT.Cx[i] * m_NFemales);
                m_NFemalesStable = Tools.SumOf(m_FemalesStable);
            }
        }

        /// <summary>
        /// Add n age classes to the age structure.
        /// </summary>
        /// <param name="nToAdd">N to add.</param>
        public void AddAgeClassesToAgeStructure(int nToAdd)
        {
            // Every per-sex list grows together so they keep the same length. NumberAgeClasses
            // follows the female list, and the Which* lists are extended too.
            for (var i = 0; i < nToAdd; i++)
            {
                WhichMales.Add(new List<Individual>());
                WhichFemales.Add(new List<Individual>());
                WhichOtherSex.Add(new List<Individual>());
                m_FemalesAlive.Add(0);
                m_FemalesStable.Add(0);
                m_MalesAlive.Add(0);
                m_MalesStable.Add(0);
                m_OthersAlive.Add(0);
                m_OthersStable.Add(0);
            }

            NumberAgeClasses = m_FemalesAlive.Count;
        }

        /// <summary>
        /// Impose a plan for availability.
        /// </summary>
        /// <param name="sex">The sex of the projection.</param>
        /// <param name="p">The projection to which the availability plan is imposed.</param>
        /// <param name="i">The age class we are in.</param>
        void imposeAvailibilityPlan(SexCode sex, AProjection plast, AProjection p, int i)
        {
            var A = demog.AvailabilityPlan;
            // The non-bitwise & still evaluates both operands, which is harmless here. A
            // fixed-size plan needs a positive size.
            if (!A.SolveForLambda & A.KeepPopAtSize <= 0)
                throw new Exception("Demograph.HarvestSupplementTargetN<=Zero");

            var HS = 0.0;
            double MaxN;

            List<double> tmpA;
            List<double> tmpE;
            double tmpSexRatio;
            if (sex == SexCode.Male)
            {
                // Index i - 1 is used because time steps start at 1 while the removal lists are
                // zero-based; the caller must never pass 0.
                tmpA = A.MalesRemoved[i - 1];
                tmpE = A.MalesPropRemove;
                tmpSexRatio = SexRatioMales;
            }
            else
            {
                tmpA = A.FemalesRemoved[i - 1];
                tmpE = A.FemalesPropRemove;
                tmpSexRatio = SexRatioFemales;
            }

            // The target N depends on the mode. Solving for lambda, the target is the previous
            // total times MaintainLambdaAt. Otherwise it is the kept size split by this sex's
            // share, for example 100 * 0.4 = 40 for males.
            if (A.SolveForLambda)
                MaxN = plast.NTotal * A.MaintainLambdaAt;
            else
                MaxN = A.KeepPopAtSize * tmpSexRatio; //if keeping pop at size, N is spread across the age classes by SRMale

            // The amount to make available is the excess over the target, never negative. Each age
            // class then gives up its proportion tmpE[h] of it, capped at what is alive there.
            HS = Math.Max(0, p.NTotal - MaxN);

            for (var h = 0; h < tmpA.Count; h++)
            {
                tmpA[h] = Math.Min(p.Alive[h], HS * tmpE[h]);
                p.Alive[h] = Math.Max(p.Alive[h] - tmpA[h], 0);
            }
        }

        /// <summary>
        /// Impose an add removal plan onto the demography's projections. Numbers or proportions
        /// of the plan are added to (or removed from) each age class of the projection.
        /// </summary>
        /// <param name="sex">The sex for which the add-remove plans are operating.</param>
        void imposeAddRemovalOnProjections(SexCode sex, AProjection p, int t, AddRemoveType plan, bool stable)
        {
            // Add-remove plans apply only in the years the plan selects. A proportion entry of
            // -0.1 removes 10% of a class, and a number entry is clamped so a class never goes
            // below zero.
            if (!plan.IsYearForPlan(t))
                return;

            var N = new List<double>();
            if (sex == SexCode.Male)
                N = plan.Males;
            else
                N = plan.Females;

            var sumArs = 0.0;

            if (plan.IsProportion)
            {
                for (var i = 0; i < p.Alive.Count; i++)
                {
                    sumArs += p.Alive[i] * N[i];
                    p.Alive[i] *= 1 + N[i];
                }
            }
            else
            {
                double pbefore;
                for (var i = 0; i < p.Alive.Count; i++)
                {
                    pbefore = p.Alive[i];
                    p.Alive[i] = Math.Max(0, p.Alive[i] + N[i]);
                    // The amount recorded is the actual change after clamping, not the planned
                    // number, so recorded removals can be smaller than planned.
                    sumArs += p.Alive[i] - pbefore;
                }
            }

            // Stable projections must leave the plan's tallies untouched, or the same plan would
            // be counted twice.
            if (!stable) // if stable age structure, don't update plan information
            {
                if (sex == SexCode.Male)
                {
                    demog.AddRemovePlans.MalesAddedRemoved[t] += sumArs;
                }
                else
                {
                    demog.AddRemovePlans.FemalesAddedRemoved[t] += sumArs;
                }
            }
        }

        /// <summary>
        /// Calculates the projections.
        /// </summary>
        public static AProjection GetNextProjection(ProjectParams pparms, AProjection plast, double births,
            bool UseTheseBirths)
        {
            var next = new AProjection(plast.NumberAgeClasses);

            // Survivors move up one class: class x at t+1 is class x-1 at t times px[x-1]. Class 0
            // is filled from births below, and anything in the last class does not carry over.
            for (var x = 1; x < pparms.px.Count; x++)
                next.Alive[x] = plast.Alive[x - 1] * pparms.px[x - 1];

            if (UseTheseBirths)
            {
                next.Births = births;
            }
            else
            {
                next.Births = 0;
                for (var x = 0; x < pparms.mx.Count - 1; x++)
                    next.Births += pparms.mx[x] * next.Alive[x];
            }

            if (pparms.type == DemoEnums.BirthFlowType.Continuous)
                next.Alive[0] = Math.Max(0, next.Births) * pparms.MidL0;
            else
                next.Alive[0] = Math.Max(0, next.Births);

            // Unlike NewGetNextProjection, the cull here starts at index mx.Count - 1, so mx must
            // not be longer than Alive.
            if (births < 0)
            {
                if (-births >= next.NTotal)
                    throw new Exception("Demography.CullMoreThanTotalN");
                var Ntocull = -births;
                for (var i = pparms.mx.Count - 1; i >= 0; i--)
                {
                    if (next.Alive[i] > 0)
                    {
                        double NtocullFromThisAC = Math.Min(Ntocull, next.Alive[i]);
                        next.Alive[i] -= NtocullFromThisAC;
                        Ntocull -= NtocullFromThisAC;
                    }

                    if (Ntocull == 0)
                        break;
                }
            }

            return next;
        }

        /// <summary>
        /// Add up separate male and female projections.
        /// </summary>
        /// <param name="A">Males</param>
        /// <param name="B">Females</param>
        /// <returns>Male and female sums.</returns>
        public List<AProjection> AddProjections(List<AProjection> A, List<AProjection> B)
        {
            List<AProjection> Add;

            if (A.Count != B.Count)
                throw new Exception("Demography.MaleFemalesYearsProjectedDifferent");
            else
                Add = new List<AProjection>();

            for (var i = 0; i < A.Count; i++)
            {
                var PA = new AProjection(A[i].NumberAgeClasses);
                PA.Births = A[i].Births + B[i].Births;
                PA.Alive = Tools.SumDoubleList(A[i].Alive, B[i].Alive);
                PA.t = A[i].t;
                Add.Add(PA);
            }
            return Add;
        }

        /// <summary>
        /// Make a projection out of the current age structure.
        /// </summary>
        /// <param name="demo">The demography object.</param>
        /// <param name="sex">The sex of the projectoin.</param>
        /// <returns>A projection of the current age structure.</returns>
        public static AProjection WriteCurrentIntoProjection(DemographyType demo, SexCode sex)
        {
            var next = new AProjection(demo.NumberAgeClasses);
            var AS = demo.AgeStructure;

            var tmpAlive = new List<double>();
            double NU = 0;
            double Ntotal = 0;
            var PM = 0.0;

            if (sex == SexCode.Male)
            {
                tmpAlive = AS.m_MalesAlive;
                NU = AS.m_NMalesUnknownAge;
                PM = AS.NMales / (AS.NMales + AS.NFemales);
            }
            else
            {
                tmpAlive = AS.m_FemalesAlive;
                NU = AS.m_NFemalesUnknownAge;
                PM = AS.NFemales / (AS.NFemales + AS.NMales);
            }

            next.Alive = Tools.CopyListDouble(tmpAlive);
            Ntotal = Tools.SumOf(next.Alive);

            // distribute all the individuals with unknown ages throughout the population in proportion to the numbers in each age class
            if (Ntotal > 0)
                for (var i = 0; i < demo.NumberAgeClasses; i++)
                    next.Alive[i] = next.Alive[i] + NU * (next.Alive[i] / Ntotal);

            for (var i = 0; i < demo.NumberAgeClasses; i++)
            {
                // Other-sex animals of known age are split between the sexes by the male or female
                // share of NMales + NFemales.
                next.Alive[i] = next.Alive[i] + (AS.m_OthersAlive[i] * PM);
            }

            // The total is recomputed so that unknown-age others are spread over the distribution
            // that already includes the known others.
            Ntotal = Tools.SumOf(next.Alive);

            // Only PM of the unknown-age others is added to each sex, so with PM 0.6 the male side
            // gets 60% and the female side the remaining 40%.
            var savedOthers = PM * AS.NOthersUnknownAge;
            var NUOthers = savedOthers;

            if (Ntotal > 0)
                for (var i = 0; i < demo.NumberAgeClasses; i++)
                    next.Alive[i] = next.Alive[i] + NUOthers * (next.Alive[i] / Ntotal);

            next.t = 0;
            next.Births = 0;

            return next;
        }

        /// <summary>
        /// Fill a projection with the stable age structure.
        /// </summary>
        /// <param name="demo">The demography object.</param>
        /// <param name="sex">The sex of this projection.</param>
        /// <returns>A projection filled with the stable age struture.</returns>
        AProjection WriteStableIntoProjection(DemographyType demo, SexCode sex, int n)
        {
            var next = new AProjection(demo.NumberAgeClasses);

            double NMF = 0;
            var AS = demo.AgeStructure;
            var Cx = new List<double>();

            // distribute others the same way as total population numbers are distributed between sexes
            var PM = AS.NMales / (AS.NMales + AS.NFemales);

            if (sex == SexCode.Male)
            {
                Cx = demo.MaleModelLT.Cx;
                NMF = AS.NMales;
                NMF += AS.NOthers * PM;
            }
            else
            {
                Cx = demo.FemaleModelLT.Cx;
                NMF = AS.NFemales;
                NMF += AS.NOthers * (1 - PM);
            }

            // A positive n replaces the sex's own total with n * PM. PM is the male share even
            // when building the female projection, so both sexes would get the same total.
            if (n > 0)
                NMF = n * PM;

            // The stable structure is the total times the life table's Cx per class, so Cx must
            // have at least NumberAgeClasses entries.
            for (var i = 0; i < demo.NumberAgeClasses; i++)
                next.Alive[i] = NMF * Cx[i];

            next.t = 0;
            next.Births = 0;

            return next;
        } // end write Stable into Projection

        public void FillAgeStructure(DemographyType demo, Population pop,
            AgeStructureType AgeStru, DemoEnums.AgeStructureContains type)
        {
            foreach (var ind in pop.IndividualListDemActive)
            {
                switch (type)
                {
                    case DemoEnums.AgeStructureContains.Imported:
                        if (!ind.Alive)
                            continue;
                        if (demo.ApplyCullsToAgeStructure && ind.Culled)
                            continue;
                        break;

                    case DemoEnums.AgeStructureContains.Selected:
                        if (!ind.Alive || !ind.DemManaged)
                            continue;
                        if (demo.ApplyCullsToAgeStructure && ind.Culled)
                            continue;
                        break;
                    default:
                        throw new Exception("Demography.AgeStructureFillTypeNotSelected");
                }

                // A negative age or any of these imported or estimated birth-date types counts as
                // unknown age. These animals go into the totals and the unknown-age lists, never
                // into an age class.
                if (ind.AgeDays < 0 || ind.DOBEst.Type == DateEstTypes.Unknown ||
                    ind.DOBEst.Type == DateEstTypes.Undefined ||
                    ind.DOBEst.Type == DateEstTypes.Undetermined ||
                    ind.DOBEst.Type == DateEstTypes.Indeterminate)
                {
                    if (ind.Sex == SexCode.Female)
                    {
                        AgeStru.m_NFemalesUnknownAge++;
                        AgeStru.m_NFemales++;
                        WhichFemalesUnkAge.Add(ind);
                    }
                    else if (ind.Sex == SexCode.Male)
                    {
                        AgeStru.m_NMalesUnknownAge++;
                        AgeStru.m_NMales++;
                        WhichMalesUnkAge.Add(ind);
                    }
                    else
                    {
                        AgeStru.m_NOthersUnknownAge++;
                        AgeStru.m_NOthers++;
                        WhichOtherUnkAge.Add(ind);
                    }
                    AgeStru.m_NTotal++;
                }
                else
                {
                    var ageclass = GetAgeClass(this, ind);
                    // The individual keeps the class returned by GetAgeClass; the clamp to the
                    // last class below affects only the counting.
                    ind.AgeClass = ageclass;
                    // Animals at or beyond the start of the last class are pooled there.
                    if (ind.AgeDays >= AgeDays[AgeStru.NumberAgeClasses - 1])
                        ageclass = AgeStru.NumberAgeClasses - 1;

                    if (ind.Sex == SexCode.Male)
                    {
                        AgeStru.m_MalesAlive[ageclass]++;
                        AgeStru.m_NMales++;
                        WhichMales[ageclass].Add(ind);
                    }
                    else if (ind.Sex == SexCode.Female)
                    {
                        AgeStru.m_FemalesAlive[ageclass]++;
                        AgeStru.m_NFemales++;
                        WhichFemales[ageclass].Add(ind);
                    }
                    else
                    {
                        AgeStru.m_OthersAlive[ageclass]++;
                        AgeStru.m_NOthers++;
                        WhichOtherSex[ageclass].Add(ind);
                    }
                    AgeStru.m_NTotal++;
                }
            }

            var warn = new PMxWarning();
            // NTotal counts all animals, including others and unknown ages, so "No Living Animals"
            // means nothing passed the filter.
            if (AgeStru.NTotal == 0)
                warn.Message = "No Living Animals";
            else
            {
                if (AgeStru.m_NFemales == 0)
                    warn.Message = "No Living Females";
                if (AgeStru.m_NMales == 0)
                    warn.AddLineToMessage("No Living Males");
            }
            if (warn.Message != "")
                warn.DisplayMessage();

            // Plans are imposed before the flat lists are rebuilt, so added "New" animals appear
            // in Males/Females and IndividualsInDemog and removed ones do not.
            if (demo.AddRemovePlans != null)
            {
                foreach (var plan in demo.AddRemovePlans.Plans)
                {
                    if (!plan.Active)
                        continue;

                    imposeAddRemovalOnCurrentAS(plan);
                }
            }

            //refill male, female etc lists to include unknown ages
            foreach (var agemales in WhichMales)
            {
                foreach (var m in agemales)
                {
                    m_Males.Add(m);
                    m_IndividualsInDemog.Add(m);
                }
            }
            foreach (var agefemales in WhichFemales)
            {
                foreach (var f in agefemales)
                {
                    m_Females.Add(f);
                    m_IndividualsInDemog.Add(f);
                }
            }
            foreach (var ageothers in WhichOtherSex)
            {
                foreach (var o in ageothers)
                {
                    m_Others.Add(o);
                    m_IndividualsInDemog.Add(o);
                }
            }

            foreach (var m in WhichMalesUnkAge)
            {
                m_Males.Add(m);
                m_IndividualsInDemog.Add(m);
            }
            foreach (var f in WhichFemalesUnkAge)
            {
                m_Females.Add(f);
                m_IndividualsInDemog.Add(f);
            }
            foreach (var o in WhichOtherUnkAge)
            {
                m_Others.Add(o);
                m_IndividualsInDemog.Add(o);
            }


            getRegionsEtc();
        }

        /// <summary>
        /// Get all individuals in this demography by their location, so the Im/Ex managers can know
        /// the Ns for each location quickly. Also returns the regions in use.
        /// </summary>
        void getRegionsEtc()
        {
            // Empty strings are skipped. Each list is unique and sorted after the scan.
            foreach (var x in m_IndividualsInDemog)
            {
                if (x.Location != "" && !m_Locations.Contains(x.Location))
                    m_Locations.Add(x.Location);
                if (x.Region != "" && !m_Regions.Contains(x.Region))
                    m_Regions.Add(x.Region);
                if (x.Associations.Count>0)
                {
                    foreach (var asso in x.Associations)
                    {
                        if (asso != "" && !m_Associations.Contains(asso))
                            m_Associations.Add(asso);
                    }
                }
                if (x.Country != "" && !m_countries.Contains(x.Country))
                    m_countries.Add(x.Country);                
            }
            m_Locations.Sort();
            m_Regions.Sort();
            m_Associations.Sort();
            m_countries.Sort();
        } // end getRegionsEtc

        /// <summary>
        /// Impose an add removal plan onto the demography. This adds or removes individuals from the age structure.
        /// </summary>
        /// <param name="plan">The add remove plan: proportion or a number per age class.</param>
        void imposeAddRemovalOnCurrentAS(AddRemoveType plan)
        {
            if (!plan.Active)
                return;

            // Only plans starting at time 0 change the current structure; later ones apply in the
            // projections.
            if (plan.StartTime > 0)
                return;


            int thisN = 0;
            if (plan.IsProportion)
            {
                for (int i = 0; i < m_MalesAlive.Count; i++)
                {
                    //males                    
                    thisN = (int)(WhichMales[i].Count * plan.Males[i]);

                    // if N is negative: must remove individuals
                    if (thisN < 0)
                    {
                        // Removal takes from the front of the class list, which is the order in
                        // which FillAgeStructure added them.
                        for (int j = 0; j > thisN; j--)
                            WhichMales[i].RemoveAt(0);
                    }
                    // if N is positive: must add individuals
                    else if (thisN > 0)
                    {
                        for (int j = 0; j < thisN; j++)
                        {
                            Individual existing;
                            existing = new Individual();
                            existing.Sex = SexCode.Male;
                            // Added animals are aged i * 365 days, which treats the class index as
                            // years regardless of AgeClassUnit.
                            existing.BirthDate = DateTime.Now.AddDays(-i * 365); // use i*365 for days, as growing DOB not implemented in PMx yet
                            existing.AgeDays = i * 365;
                            existing.AgeClass = demog.MaleModelLT.GetAgeClassFromDays(existing.AgeDays);
                            // Every added animal has the ID "New", so FindIndividual treats them
                            // all as the same individual.
                            existing.ID = "New"; // to match AR plan 
                            WhichMales[i].Add(existing);
                        }
                    }
                    m_NMales += thisN;
                    m_MalesAlive[i] = WhichMales[i].Count;

                    //add/remove plans

                    demog.AddRemovePlans.MalesAddedRemoved[0] += thisN;
                    demog.AddRemovePlans.MalesARCurrent[i] += thisN;

                    // go to female list  
                    //females
                    thisN = (int)(WhichFemales[i].Count * plan.Females[i]);

                    // if N is negative: must remove individuals
                    if (thisN < 0)
                    {
                        // cull first on list = youngest females
                        for (int j = 0; j > thisN; j--)
                            WhichFemales[i].RemoveAt(0);
                    }
                    // if N is positive: must add individuals
                    else if (thisN > 0)
                    {
                        for (int j = 0; j < thisN; j++)
                        {
                            Individual existing;
                            existing = new Individual();
                            existing.Sex = SexCode.Female;
                            existing.BirthDate = DateTime.Now.AddDays(-i * 365); // use i*365 for days, as growing DOB not implemented in PMx yet
                            existing.AgeDays = i * 365;
                            existing.AgeClass = demog.FemaleModelLT.GetAgeClassFromDays(existing.AgeDays);
                            existing.ID = "New"; // to match AR plan 
                            WhichFemales[i].Add(existing);
                        }
                    }
                    m_NFemales += thisN;
                    m_FemalesAlive[i] = WhichFemales[i].Count;

                    demog.AddRemovePlans.FemalesAddedRemoved[0] += thisN;
                    demog.AddRemovePlans.FemalesARCurrent[i] += thisN;
                }
            }
            else
            {
                for (int i = 0; i < m_FemalesAlive.Count; i++)
                {
                    //males
                    thisN = 0;
                    if (plan.Males[i] != 0)
                    {
                        if (plan.Males[i] < 0)
                        {
                            // Removing at least as many as the class holds empties it, and the
                            // recorded change is the actual count removed, not the plan number.
                            if (-1 * plan.Males[i] >= WhichMales[i].Count) // removing more/equal individuals than in AC
                            {
                                thisN = -WhichMales[i].Count;
                                WhichMales[i].Clear();
                            }
                            else
                            {
                                // Removal runs while j is greater than the negative plan value,
                                // for example -2.5 removes 3. thisN is then truncated to -2, so a
                                // fractional number leaves count and tally out of step.
                                for (int j = 0; j > plan.Males[i]; j--) // N str is negative, so count should be negative
                                    WhichMales[i].RemoveAt(0);
                                thisN = (int)plan.Males[i];
                            }
                        }
                        else
                        {
                            // Additions loop while j < plan value, so 2.5 adds 3 animals while
                            // thisN records 2.
                            for (int j = 0; j < plan.Males[i]; j++)
                            {
                                Individual existing;
                                existing = new Individual();
                                existing.Sex = SexCode.Male;
                                existing.BirthDate = DateTime.Now.AddDays(-i * 365); // use i*365 for days, as growing DOB not implemented in PMx yet
                                existing.AgeDays = i * 365;
                                existing.AgeClass = demog.MaleModelLT.GetAgeClassFromDays(existing.AgeDays);
                                existing.ID = "New"; // to match AR plan 
                                WhichMales[i].Add(existing);
                            }
                            thisN = (int)plan.Males[i];
                        }
                        m_NMales += thisN;
                        m_MalesAlive[i] = WhichMales[i].Count;
                        demog.AddRemovePlans.MalesAddedRemoved[0] += thisN;
                        demog.AddRemovePlans.MalesARCurrent[i] += thisN;
                    }

                    // go to female list  
                    //females
                    thisN = 0;
                    if (plan.Females[i] != 0)
                    {
                        // if N is negative: must remove individuals
                        if (plan.Females[i] < 0)
                        {
                            if (-1 * plan.Females[i] >= WhichFemales[i].Count) // removing more/equal individuals than in AC
                            {
                                thisN = -WhichFemales[i].Count;
                                WhichFemales[i].Clear();
                            }
                            else
                            {
                                for (int j = 0; j > plan.Females[i]; j--)
                                {
                                    WhichFemales[i].RemoveAt(0); // remove first on list ie youngest females
                                }
                                thisN = (int)plan.Females[i];
                            }
                        }
                        else // if N is positive: must add individuals
                        {
                            for (int j = 0; j < plan.Females[i]; j++)
                            {
                                Individual existing;
                                existing = new Individual();
                                existing.Sex = SexCode.Female;
                                existing.BirthDate = DateTime.Now.AddDays(-i * 365); // use i*365 for days, as growing DOB
                                                                                     // not implemented in PMx yet
                                existing.AgeDays = i * 365;
                                existing.AgeClass = demog.FemaleModelLT.GetAgeClassFromDays(existing.AgeDays);
                                existing.ID = "New"; // to match AR plan 
                                WhichFemales[i].Add(existing);
                            }
                            thisN = (int)plan.Females[i];
                        }
                        m_NFemales += thisN;
                        m_FemalesAlive[i] = WhichFemales[i].Count;
                        demog.AddRemovePlans.FemalesAddedRemoved[0] += thisN;
                        demog.AddRemovePlans.FemalesARCurrent[i] += thisN;
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Age classes that the animal fits into.
        /// </summary>
        /// <returns>-1 for unknown, 0 to n-1 for known ages.</returns>
        int GetAgeClass(AgeStructureType AS, Individual i)
        {
            // The age is in days despite the variable name; any negative value means unknown age.
            double tmpAgeYears = Convert.ToDouble(i.AgeDays);

            //I hope there is no place in the program that sets the AC to -1 manually.
            //If that happens, the age structure built here in Demography code gets buggy.
            //After creating the age structure, you cannot detect anymore which animal actually 
            //has unknown age, and which one has been assigned AC manually as - 1.
            //E.g., the resulting age structure is misleading in having more or less animals
            //with unknown ages and more or less animals in known age classes.
            //Missing knowledge about the fact whether the animals has really unknown age or
            //has been assigned an AC of -1 manually, is the underlying problem.
            if (tmpAgeYears < 0)
                return -1;

            // Class a covers [AgeDays[a], AgeDays[a+1]). An age below AgeDays[0] or at or beyond
            // the last boundary falls through to the warning and is placed in the last class.
            for (int a = 0; a < AS.NumberAgeClasses - 1; a++)
            {
                // the upper bound helps to keep the AC structure consistent with the previous ageclass, but
                // at the same time can get around problems where the age-class domain is not uniformally covered (no coverage in an Age-Class)
                if (i.AgeDays >= AS.AgeDays[a] && i.AgeDays < AS.AgeDays[a + 1])
                {
                    return a;
                }
            }

            var tmp = PMxWarning.StringLibrary.LookupValueFromKey("Age of Individual") + " " + i.ID + " (" +
                         i.AgeDays.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("days") + ") " +
                         PMxWarning.StringLibrary.LookupValueFromKey(
                             "is older than maximum age class in life table") + " (" +
                         AgeDays[AS.NumberAgeClasses - 1].ToString() + " " +
                         PMxWarning.StringLibrary.LookupValueFromKey("days") + "). ";
            var warn = new PMxWarning();
            warn.SetMessageUncoded(tmp);
            warn.DisplayMessage();
            return AS.NumberAgeClasses - 1;
        }


        /// <summary>
        /// Add an individual to the age structure. Update Ns too.
        /// </summary>
        /// <param name="i">The individual to add.</param>
        /// <returns>Null if succesfull, an error string if not..</returns>
        public string AddIndividualToAgeStructure(Individual i)
        {
            var ac = i.AgeClass;
            i.DemManaged = true;

            // Unknown-age animals are added to the unknown lists only, and only if their ID is not
            // already there. They are not added to IndividualsInDemog, and NMales and NFemales are
            // not changed.
            if (ac < 0)
            {
                int foundFirst;
                if (i.Sex == SexCode.Male)
                {
                    foundFirst = FindIndividual(i, WhichMalesUnkAge);
                    if (foundFirst < 0)
                    {
                        m_NMalesUnknownAge++;
                        WhichMalesUnkAge.Add(i);
                    }
                }
                else if (i.Sex == SexCode.Female)
                {
                    foundFirst = FindIndividual(i, WhichFemalesUnkAge);
                    if (foundFirst < 0)
                    {
                        m_NFemalesUnknownAge++;
                        WhichFemalesUnkAge.Add(i);
                    }
                }
                else
                {
                    foundFirst = FindIndividual(i, WhichOtherUnkAge);
                    if (foundFirst < 0)
                    {
                        m_NOthersUnknownAge++;
                        WhichOtherUnkAge.Add(i);
                    }
                }
                return "";
            }

            var exists = 0;

            if (i.Sex == SexCode.Male)
                exists = FindIndividual(i, WhichMales[ac]);
            else if (i.Sex == SexCode.Female)
                exists = FindIndividual(i, WhichFemales[ac]);
            else
                exists = FindIndividual(i, WhichOtherSex[ac]);

            if (exists >= 0)
                return "Animal already in age structure";

            // Adding a known-age animal updates the per-class count and lists but not NMales,
            // NFemales or NTotal.
            if (i.Sex == SexCode.Male)
            {
                MalesAlive[ac]++;
                WhichMales[ac].Add(i);
            }
            else if (i.Sex == SexCode.Female)
            {
                FemalesAlive[ac]++;
                WhichFemales[ac].Add(i);
            }
            else
            {
                OthersAlive[ac]++;
                WhichOtherSex[ac].Add(i);
            }

            m_IndividualsInDemog.Add(i);

            return null;
        }

        /// <summary>
        /// Remove an individual from the age structure.
        /// </summary>
        /// <param name="ID">The ID of the individual to remove.</param>
        /// <returns>A message as a string to display. Null if successful.</returns>
        public string RemoveIndividualFromAgeStructure(Population pop, string ID)
        {
            var i = pop.GetIndividual(ID);
            return RemoveIndividualFromAgeStructure(i);
        }

        /// <summary>
        /// Remove an individual from the age structure.
        /// </summary>
        /// <param name="i">The individual to remove.</param>
        /// <returns>A message as a string to display. Null if successful.</returns>
        public string RemoveIndividualFromAgeStructure(Individual i)
        {
            var ac = i.AgeClass;
            i.DemManaged = false;

            // An animal with a negative class is only marked unmanaged here and stays in the
            // unknown-age lists.
            if (ac < 0)
                return "No Age";

            var exists = 0;

            if (i.Sex == SexCode.Male)
                exists = FindIndividual(i, WhichMales[ac]);
            else if (i.Sex == SexCode.Female)
                exists = FindIndividual(i, WhichFemales[ac]);
            else
                exists = FindIndividual(i, WhichOtherSex[ac]);

            if (exists < 0)
                return "Not in age structure";

            if (i.Sex == SexCode.Male)
            {
                MalesAlive[ac]--;
                // List.Remove uses reference equality, unlike the ID match above, so an animal
                // found by ID but held as a different object is counted down without being removed
                // from the list.
                WhichMales[ac].Remove(i);
            }
            else if (i.Sex == SexCode.Female)
            {
                FemalesAlive[ac]--;
                WhichFemales[ac].Remove(i);
            }
            else
            {
                OthersAlive[ac]--;
                WhichOtherSex[ac].Remove(i);
            }

            WhichFemalesUnkAge.Remove(i);
            WhichMalesUnkAge.Remove(i);
            WhichOtherUnkAge.Remove(i);
            m_IndividualsInDemog.Remove(i);

            return null;
        }

        /// <summary>
        /// Find an individual in a list of Individuals.
        /// </summary>
        /// <param name="i">The individual to find.</param>
        /// <param name="list">A List of individuals to search.</param>
        /// <returns>-1 if individual is not found, and i's position in the list if it is found.</returns>
        public int FindIndividual(Individual i, List<Individual> list)
        {
            for (var j = 0; j < list.Count; j++)
            {
                // Matching is by ID, not reference, so two records with the same ID count as one.
                if (i.ID == list[j].ID)
                    return j;
            }
            return -1;
        }

        /// <summary> 
        /// Sets the IsProjectWithNoBirths property. This needs to recreate the age 
        /// structure, because it is a trigger point, and update the projections.
        /// </summary>
        /// <param name="IsChecked">The new value of the setting.</param>
        public void ProjectWithNoBirthsChanged(bool IsChecked)
        {
            // A value equal to the current setting returns early, so the age structure is rebuilt
            // only when the setting actually changes.
            if (IsChecked == demog.DemoAssumptions.IsProjectWithNoBirths)
                return;
            demog.DemoAssumptions.IsProjectWithNoBirths = IsChecked;
            // The age structure must be rebuilt before the projections are updated, because the
            // rebuild clears the projections.
            demog.CreateAgeStructure();
            demog.UpdateProjections(); // CreateAgeStructure broke the projections
        } // end ProjectWithNoBirthsChanged

        /// <summary> 
        /// Sums two list of doubles, with other being multiplyed by half.
        /// </summary>        
        /// <returns>A list with the known values plus half of the other values.</returns>
        /// <exception cref="Exception">Thrown if the two lists are not same length.</exception>
        public static List<double> Add50PerOtherSex(List<double> known, List<double> other)
        {
            if (known.Count != other.Count)
                throw new Exception("Demography:SumTwoListDoubleFailed");

            var newList = new List<double>();

            for (var i = 0; i < known.Count; i++)
                newList.Add(known[i] + other[i] / 2);

            return newList;
        } // end SumTwoListDouble

        /// <summary>
        /// Return the oldest individuals in a list.
        /// </summary>
        /// <param name="list">The list of non-saved animals.</param>
        /// <returns>A list of the oldest individuals.</returns>
        public List<Individual> GetListOldest(List<Individual> list)
        {
            var retList = new List<Individual>();

            // Starting at -1 means an empty list returns empty. Unknown ages of exactly -1 are
            // returned only when every animal has that age.
            var oldest = -1;
            foreach (var ind in list)
            {
                if (ind.AgeDays > oldest)
                    oldest = ind.AgeDays;
            }
            foreach (var ind in list)
            {
                if (ind.AgeDays == oldest)
                    retList.Add(ind);
            }

            return retList;
        } // end GetListOldest

        /// <summary>
        /// Get the N for each time-step from the projections.
        /// </summary>
        /// <param name="sex">The sex of the projction, or all of them.</param>
        /// <returns>The N totals for each time step.</returns>
        public List<double> GetProjectionTotals(SexCode sex)
        {
            var Nvals = new List<double>();
            List<AProjection> proj;
            if (sex == SexCode.Male)
                proj = demog.MaleProjection;
            else if (sex == SexCode.Female)
                proj = demog.FemaleProjection;
            else
                proj = demog.TotalProjection;

            // ProjectNUnits + 1 entries are read, including time 0, so the projection must hold
            // that many steps.
            for (var x = 0; x <= demog.DemoAssumptions.ProjectNUnits; x++)
                Nvals.Add(proj[x].NTotal);

            return Nvals;
        }

        #endregion      

        #region ProjectDemography

        /// <summary>
        /// Project the population.
        /// </summary>
        /// <param name="demo">The demography object.</param>
        /// <param name="Stable">If stable age structure or not.</param>
        public void Project(DemographyType demo, bool Stable)
        {
            List<AProjection> MFHP;
            List<AProjection> MFAP;
            if (Stable)
            {
                MFHP = demo.MaleProjectionStable;
                MFAP = demo.FemaleProjectionStable;
            }
            else
            {
                MFHP = demo.MaleProjection;
                MFAP = demo.FemaleProjection;
            }

            var f = new AProjection(demo.NumberAgeClasses);
            var m = new AProjection(demo.NumberAgeClasses);

            // write in time 0th age structure to projections
            if (!Stable)
            {
                // The variable names are swapped: f holds the male projection and m the female
                // one, and everything below (MFHP = male list, MFAP = female list) follows that
                // pairing, so renaming one side means renaming all uses.
                f = WriteCurrentIntoProjection(demo, SexCode.Male);  // males
                m = WriteCurrentIntoProjection(demo, SexCode.Female); // females
            }
            else
            {
                f = WriteStableIntoProjection(demo, SexCode.Male, 0); // males
                m = WriteStableIntoProjection(demo, SexCode.Female, 0); // females
            }

            MFHP.Add(f.GetCopy());

            MFAP.Add(m.GetCopy());


            // ParamsMales.mx is set from the female table on purpose to match NewGetNextProjection
            // calls, which pass the female mx for both sexes.
            ParamsFemales.mx = demo.FemaleModelLT.Mx;
            ParamsMales.mx = demo.FemaleModelLT.Mx;

            ParamsMales.type = demo.DemoAssumptions.BirthFlowType;
            ParamsFemales.type = demo.DemoAssumptions.BirthFlowType;

            if (demo.DemoAssumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
            {
                ParamsFemales.px = demo.FemaleModelLT.PMidx;
                ParamsMales.px = demo.MaleModelLT.PMidx;
            }
            else
            {
                ParamsFemales.px = demo.FemaleModelLT.Px;
                ParamsMales.px = demo.MaleModelLT.Px;
            }

            // MidL0 is used only for continuous birth flow, where newborns entering class 0 are
            // births times LMidx[0].
            ParamsMales.MidL0 = demo.MaleModelLT.LMidx[0];
            ParamsFemales.MidL0 = demo.FemaleModelLT.LMidx[0];

            var pmOld = m.GetCopy();
            var pfOld = f.GetCopy();

            // There is one slot per time step including 0. Step i uses the planned births of step
            // i - 1.
            var MBirths = new double[demo.DemoAssumptions.ProjectNUnits + 1];
            var FBirths = new double[demo.DemoAssumptions.ProjectNUnits + 1];

            if (demo.ReproPlan != null && demo.DemoAssumptions.IsReproPlanApplyToProjections)
            {
                // CopyTo throws if a plan's birth list is longer than ProjectNUnits + 1.
                demo.ReproPlan.UseTheseMaleBirths.CopyTo(MBirths, 0);
                demo.ReproPlan.UseTheseFemaleBirths.CopyTo(FBirths, 0);
            }


            for (var i = 1; i <= demo.DemoAssumptions.ProjectNUnits; i++)
            {
                pfOld = f.GetCopy();
                pmOld = m.GetCopy();

                if (demo.ReproPlan != null && demo.DemoAssumptions.IsReproPlanApplyToProjections)
                {
                    // if RP is active and I used it in the projections, use that for future projections
                    m = NewGetNextProjection(demo, ParamsFemales, ParamsFemales.mx, SexCode.Female, pmOld, FBirths[i-1],
                        true);
                    // The male projection reuses the female mx, as ParamsMales.mx was also set
                    // from the female life table; only the px and MidL0 differ by sex.
                    f = NewGetNextProjection(demo, ParamsMales, ParamsFemales.mx, SexCode.Male, pfOld, MBirths[i-1], true);
                }
                else if (demog.DemoAssumptions.IsProjectWithNoBirths)
                {
                    // if not RP, maybe the user wants no births ever
                    m = NewGetNextProjection(demo, ParamsFemales, ParamsFemales.mx, SexCode.Female, pmOld, 0, true);
                    f = NewGetNextProjection(demo, ParamsMales, ParamsFemales.mx, SexCode.Male, pfOld, 0, true);
                }
                else // the normal case
                {
                    m = NewGetNextProjection(demo, ParamsFemales, ParamsFemales.mx, SexCode.Female, pmOld, 0, false);
                    // Male births are derived from female births and the male proportion. Example:
                    // 30 female births with ProjectionsPropBirthsMale 0.5 gives 30 * 0.5 / 0.5 =
                    // 30 male births; with 0.4 it gives 30 * 0.4 / 0.6 = 20. A proportion of 1
                    // divides by zero.
                    var mBO = (m.Births * (demo.DemoAssumptions.ProjectionsPropBirthsMale) /
                               (1 - demo.DemoAssumptions.ProjectionsPropBirthsMale));
                    f = NewGetNextProjection(demo, ParamsMales, ParamsFemales.mx, SexCode.Male, pfOld, mBO, true);
                }

                // at this point the ps are new and have all of their suff: alive, births,
                // and they need to have their time set.
                f.t = i * demo.DemoAssumptions.UDACDuration;
                m.t = i * demo.DemoAssumptions.UDACDuration;

                if (demo.AddRemovePlans != null)
                foreach (var plan in demo.AddRemovePlans.Plans)
                {
                    if (!plan.Active)
                        continue;

                    imposeAddRemovalOnProjections(SexCode.Male, f, i, plan, Stable);
                    imposeAddRemovalOnProjections(SexCode.Female, m, i, plan, Stable);
                }

                // The availability plan only runs for the non-stable projection, and the previous
                // step (pfOld/pmOld) supplies the base when solving for lambda.
                if (!Stable && demo.AvailabilityPlan.Active)
                {
                    imposeAvailibilityPlan(SexCode.Male, pfOld, f, i);
                    imposeAvailibilityPlan(SexCode.Female, pmOld, m, i);
                }

                // When the combined N goes over MaxProjectionN, both sexes are scaled by the same
                // factor and that capped state is copied into every remaining time step. The loop
                // then ends, so no further add/remove or availability plans run. Example: 120 + 80
                // = 200 against a max of 150 gives a scale of 0.75.
                if (f.NTotal + m.NTotal > demog.DemoAssumptions.MaxProjectionN)
                {
                    var scale = demog.DemoAssumptions.MaxProjectionN / (f.NTotal + m.NTotal);
                    var fem = new AProjection(demog.NumberAgeClasses);
                    var mal = new AProjection(demog.NumberAgeClasses);
                    for (var j = 0; j < fem.NumberAgeClasses; j++)
                    {
                        fem.Alive[j] = f.Alive[j] * scale;
                        mal.Alive[j] = m.Alive[j] * scale;
                    }
                    fem.Births = f.Births;
                    mal.Births = m.Births;
                    for (var j = i; j <= demo.DemoAssumptions.ProjectNUnits; j++)
                    {
                        // Here t holds the step index j, not j * UDACDuration as in the normal
                        // steps, so the time of the capped rows differs when UDACDuration is not
                        // 1.
                        mal.t = fem.t = j;
                        MFHP.Add(fem.GetCopy());
                        MFAP.Add(mal.GetCopy());
                    }
                    // The warning is shown only once for the lifetime of this object, but the cap
                    // is applied on every call.
                    if (IsMaxNMessageAlreadyDisplayed)
                        break;
                    else
                    {
                        var warn = new PMxCoreData.PMxWarning();
                        warn.Title = "Maximum N reached in Projections";
                        warn.Message = "Projections will be leveled off at Max N (" +
                                       demog.DemoAssumptions.MaxProjectionN.ToString("0") + ")";
                        warn.DisplayMessage();
                        IsMaxNMessageAlreadyDisplayed = true;
                        break;
                    }
                }

                // Step i is appended only after the plans have been applied, so the stored values
                // are net of additions, removals and availability.
                MFHP.Add(f.GetCopy());
                MFAP.Add(m.GetCopy());
            }
        }

        // end Project

        /// <summary>
        /// Calculates the projections.
        /// </summary>
        public static AProjection NewGetNextProjection(DemographyType demog, ProjectParams pparms, List<double> mx,
            SexCode sex, AProjection plast, double births, bool UseTheseBirths)
        {
            var next = new AProjection(plast.NumberAgeClasses);

            for (var x = 1; x < pparms.px.Count; x++)
                next.Alive[x] = plast.Alive[x - 1] * pparms.px[x - 1];

            if (UseTheseBirths)
            {
                next.Births = births;
            }
            else
            {
                // With UseTheseBirths false and a male projection, Births stays at its initial
                // value, so male births must always be passed in explicitly.
                if (sex == SexCode.Female)
                {
                    next.Births = 0; // if you change births because of proportion it should be reset
                    // if I'm taking only births from female list, I have to use all MX
                    double SumAB = 0;
                    for (int i = 0; i < mx.Count; i++)
                    {
                        // Summing 2 * mx * N and then taking the female share below turns female
                        // fecundity into female births. Example: mx 0.25 on 10 females gives 5
                        // births in all, and 2.5 females when the male proportion is 0.5.
                        SumAB += (2 * mx[i] * next.Alive[i]); // times 2 because only half are females
                    }
                    next.Births = SumAB * (1 - demog.DemoAssumptions.ProjectionsPropBirthsMale);
                }
            }

            if (pparms.type == DemoEnums.BirthFlowType.Continuous)
                next.Alive[0] = Math.Max(0, next.Births) * pparms.MidL0;
            else
                next.Alive[0] = Math.Max(0, next.Births);

            // A negative births value means a cull, taken from the oldest age class downward until
            // the amount is used up. Example: births -5 with Alive [4, 3, 2] removes 2 from the
            // last class and 3 from the middle one, leaving [4, 0, 0].
            if (births < 0) // culling starts with the oldest age classes
            {
                // The whole projection must hold more than the cull; culling exactly NTotal or
                // more throws rather than leaving an empty projection.
                if (-births >= next.NTotal)
                    throw new Exception("Demography.CullMoreThanTotalN");
                var Ntocull = -births;
                for (var i = next.Alive.Count-1; i >= 0; i--)
                {
                    if (next.Alive[i] > 0)
                    {
                        double NtocullFromThisAC = Math.Min(Ntocull, next.Alive[i]);
                        next.Alive[i] -= NtocullFromThisAC;
                        Ntocull -= NtocullFromThisAC;
                    }

                    if (Ntocull == 0)
                        break;
                }
            }

            return next;
        }

        #endregion

        #region WriteIntoOuputFiles

        public void WriteProjection(SexCode sex, List<AProjection> projection)
        {
            if (!demog.DemoAssumptions.IsDetailedOutput)
                return;

            // The file goes into WorkingFolder by plain string joining, so the folder must end
            // with a separator. Fields are separated by "; ".
            var file = sex.ToString() + " Projection.csv";
            file = demog.WorkingFolder + file;

            try
            {
                // If writing throws, the writer is not closed and the file can stay locked.
                System.IO.TextWriter tw = new System.IO.StreamWriter(file);

                var SPL = "; ";
                var tmp = "Year" + SPL + "N" + SPL + "Births";
                tw.WriteLine(tmp);

                foreach (var p in projection)
                {
                    tmp = p.t.ToString() + SPL;
                    tmp = tmp + p.NTotal.ToString() + SPL;

                    tmp = tmp + p.Births.ToString();
                    tw.WriteLine(tmp);
                }

                tw.Close();
            }
            catch
            {
                throw new Exception("Demography.WriteLTFailed");
            }
        }

        #endregion

        private int countAnimalsAt(string loc)
        {
            var n = 0;
            foreach (var ind in m_IndividualsInDemog)
            {
                if (ind.Location == loc)
                    n++;
            }
            return n;
        }
    }
}
