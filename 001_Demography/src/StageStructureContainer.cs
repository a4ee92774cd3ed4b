using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PMxCoreData;
using Genetics;

using MathNet.Numerics.LinearAlgebra;

namespace Demography
{
    /// <summary>
    /// The living animals sorted into the stages of a generic or an age-based stage model, and the
    /// deterministic projections made from them. Built with one stage container the model is
    /// monoecious and every animal is held with the other sexes; built with two, the first holds
    /// the males' stages and the second the females'.
    /// </summary>
    public class StageStructureContainer
    {
        private readonly GenericStageContainer m_MaleGeneric, m_FemaleGeneric, m_MonoeciousGeneric;
        private readonly AgeBasedStageContainer m_MaleAgeBased, m_FemaleAgeBased, m_MonoeciousAgeBased;
        private readonly bool m_IsMonoecious;

        // Limits of the stage structure effect: a chance of the opposite trend above 0.1 is
        // moderate and above 0.2 severe; a lambda ratio from 1.02 is moderate and above 1.05 severe.
        private const double EffectProbModerate = 0.1;
        private const double EffectProbSevere = 0.2;
        private const double EffectLambdaModerate = 1.02;
        private const double EffectLambdaSevere = 1.05;

        public List<string> StageDescriptions { get; private set; }
        public List<StageLiving> LivingStructure { get; private set; }
        public List<Individual> WhichMalesUnknownStage { get; private set; }
        public List<Individual> WhichFemalesUnknownStage { get; private set; }
        public List<Individual> WhichOthersUnknownStage { get; private set; }
        public StageStable StableStructure { get; private set; }

        public List<string> Locations { get; private set; }
        public List<string> Regions { get; private set; }
        public List<string> Associations { get; private set; }
        public List<string> Countries { get; private set; }

        public List<AProjection> MaleProjection { get; private set; }
        public List<AProjection> FemaleProjection { get; private set; }
        public List<AProjection> TotalProjection { get; private set; }
        public List<AProjection> MaleProjectionStable { get; private set; }
        public List<AProjection> FemaleProjectionStable { get; private set; }
        public List<AProjection> TotalProjectionStable { get; private set; }

        #region Initialize
        public StageStructureContainer(List<Individual> individuals, bool applyCulls, GenericStageContainer monoecious)
        {
            m_IsMonoecious = true;
            m_MonoeciousGeneric = monoecious;
            Fill(individuals, applyCulls, monoecious.StagesList.Select(s => s.StageLabel).ToList());
        }

        /// <summary>
        /// The stage labels are taken from the male stages; both sexes share one stage order.
        /// </summary>
        public StageStructureContainer(List<Individual> individuals, bool applyCulls, GenericStageContainer males, GenericStageContainer females)
        {
            m_MaleGeneric = males;
            m_FemaleGeneric = females;
            Fill(individuals, applyCulls, males.StagesList.Select(s => s.StageLabel).ToList());
        }

        public StageStructureContainer(List<Individual> individuals, bool applyCulls, AgeBasedStageContainer monoecious)
        {
            m_IsMonoecious = true;
            m_MonoeciousAgeBased = monoecious;
            Fill(individuals, applyCulls, monoecious.AgeBasedStages.Select(s => s.StageLabel).ToList());
        }

        public StageStructureContainer(List<Individual> individuals, bool applyCulls, AgeBasedStageContainer males, AgeBasedStageContainer females)
        {
            m_MaleAgeBased = males;
            m_FemaleAgeBased = females;
            Fill(individuals, applyCulls, males.AgeBasedStages.Select(s => s.StageLabel).ToList());
        }

        /// <summary>
        /// Living animals (less culls when applyCulls) go to the stage their StageIndex names; an
        /// index outside the stages puts them in the unknown-stage lists.
        /// </summary>
        private void Fill(List<Individual> individuals, bool applyCulls, List<string> labels)
        {
            StageDescriptions = labels;
            LivingStructure = new List<StageLiving>();
            for (int i = 0; i < labels.Count; i++) { LivingStructure.Add(new StageLiving()); }
            WhichMalesUnknownStage = new List<Individual>();
            WhichFemalesUnknownStage = new List<Individual>();
            WhichOthersUnknownStage = new List<Individual>();
            Locations = new List<string>();
            Regions = new List<string>();
            Associations = new List<string>();
            Countries = new List<string>();

            foreach (Individual ind in individuals)
            {
                if (!ind.Alive) { continue; }
                if (applyCulls && ind.Culled) { continue; }

                bool known = ind.StageIndex >= 0 && ind.StageIndex < labels.Count;
                if (m_IsMonoecious || (ind.Sex != SexCode.Male && ind.Sex != SexCode.Female))
                {
                    if (known) { LivingStructure[ind.StageIndex].WhichOthers.Add(ind); }
                    else { WhichOthersUnknownStage.Add(ind); }
                }
                else if (ind.Sex == SexCode.Male)
                {
                    if (known) { LivingStructure[ind.StageIndex].WhichMales.Add(ind); }
                    else { WhichMalesUnknownStage.Add(ind); }
                }
                else
                {
                    if (known) { LivingStructure[ind.StageIndex].WhichFemales.Add(ind); }
                    else { WhichFemalesUnknownStage.Add(ind); }
                }

                // Empty strings are skipped and each list holds a value once.
                if (ind.Location != "" && !Locations.Contains(ind.Location)) { Locations.Add(ind.Location); }
                if (ind.Region != "" && !Regions.Contains(ind.Region)) { Regions.Add(ind.Region); }
                foreach (string asso in ind.Associations)
                {
                    if (asso != "" && !Associations.Contains(asso)) { Associations.Add(asso); }
                }
                if (ind.Country != "" && !Countries.Contains(ind.Country)) { Countries.Add(ind.Country); }
            }
            Locations.Sort();

            // The stable structure spreads each sex's living total, unknown stages and half of the
            // other sexes included, over the stable stage distribution Cx.
            StableStructure = new StageStable();
            if (m_IsMonoecious)
            {
                double n = ReturnLivingTotal();
                foreach (double cx in GetCx(SexCode.Hermaphrodite)) { StableStructure.OthersTotal.Add(cx * n); }
            }
            else
            {
                double nMales = StartingVector(SexCode.Male).Sum();
                double nFemales = StartingVector(SexCode.Female).Sum();
                foreach (double cx in GetCx(SexCode.Male)) { StableStructure.MalesTotal.Add(cx * nMales); }
                foreach (double cx in GetCx(SexCode.Female)) { StableStructure.FemalesTotal.Add(cx * nFemales); }
            }
        }
        #endregion

        #region Living animals
        public List<Individual> ReturnLivingIndividuals()
        {
            List<Individual> result = new List<Individual>();
            foreach (StageLiving s in LivingStructure)
            {
                result.AddRange(s.WhichMales);
                result.AddRange(s.WhichFemales);
                result.AddRange(s.WhichOthers);
            }
            result.AddRange(WhichMalesUnknownStage);
            result.AddRange(WhichFemalesUnknownStage);
            result.AddRange(WhichOthersUnknownStage);
            return result;
        }

        public double ReturnLivingTotal()
        {
            return ReturnLivingIndividuals().Count;
        }

        /// <summary>
        /// The oldest living animals of the sex (all sexes for null); several when they tie.
        /// </summary>
        public List<Individual> ReturnOldestLiving(SexCode? sex)
        {
            List<Individual> list = ReturnLivingIndividuals();
            if (sex.HasValue) { list = list.FindAll(i => i.Sex == sex.Value); }
            int oldest = -1;
            foreach (Individual i in list) { oldest = Math.Max(oldest, i.AgeDays); }
            return list.FindAll(i => i.AgeDays == oldest);
        }

        /// <summary>
        /// The number of that sex per stage plus half the animals of other sexes in the stage.
        /// </summary>
        public List<double> Add50PerOtherSex(SexCode sex)
        {
            List<double> known = new List<double>();
            List<double> other = new List<double>();
            foreach (StageLiving s in LivingStructure)
            {
                known.Add(sex == SexCode.Male ? s.WhichMales.Count : s.WhichFemales.Count);
                other.Add(s.WhichOthers.Count);
            }
            return AgeStructureType.Add50PerOtherSex(known, other);
        }

        /// <summary>
        /// The living animals of a sex per stage as a projection start: half the other sexes are
        /// added (all of them in a monoecious model), and the animals of unknown stage are spread
        /// over the stages in proportion to the known counts.
        /// </summary>
        private List<double> StartingVector(SexCode sex)
        {
            List<double> alive;
            double unknown;
            if (m_IsMonoecious)
            {
                alive = LivingStructure.Select(s => (double)s.WhichOthers.Count).ToList();
                unknown = WhichOthersUnknownStage.Count;
            }
            else
            {
                alive = Add50PerOtherSex(sex);
                unknown = (sex == SexCode.Male ? WhichMalesUnknownStage.Count : WhichFemalesUnknownStage.Count)
                    + WhichOthersUnknownStage.Count / 2.0;
            }
            double known = alive.Sum();
            if (known > 0)
            {
                for (int i = 0; i < alive.Count; i++) { alive[i] += unknown * alive[i] / known; }
            }
            return alive;
        }
        #endregion

        #region Stage models
        private List<double> GetCx(SexCode sex)
        {
            if (m_MonoeciousGeneric != null || m_MaleGeneric != null)
            {
                return GetGeneric(sex).StagesList.Select(s => s.Cx).ToList();
            }
            return GetAgeBased(sex).AgeBasedStages.Select(s => s.Cx).ToList();
        }

        private GenericStageContainer GetGeneric(SexCode sex)
        {
            if (m_IsMonoecious) { return m_MonoeciousGeneric; }
            return sex == SexCode.Male ? m_MaleGeneric : m_FemaleGeneric;
        }

        private AgeBasedStageContainer GetAgeBased(SexCode sex)
        {
            if (m_IsMonoecious) { return m_MonoeciousAgeBased; }
            return sex == SexCode.Male ? m_MaleAgeBased : m_FemaleAgeBased;
        }

        /// <summary>
        /// Splits a sex's projection matrix into survival (U) and fertility (F), A = U + F. For
        /// age-based stages F is the first row (FxMatrix) and U the Sx diagonal and Gx
        /// sub-diagonal.
        /// </summary>
        private void GetMatrices(SexCode sex, out Matrix<double> survival, out Matrix<double> fertility)
        {
            if (m_MonoeciousGeneric != null || m_MaleGeneric != null)
            {
                List<GenericStage> g = GetGeneric(sex).StagesList;
                survival = Matrix<double>.Build.Dense(g.Count, g.Count, (i, j) => g[j].TransitionList[i]);
                fertility = Matrix<double>.Build.Dense(g.Count, g.Count, (i, j) => g[j].FertilityList[i]);
            }
            else
            {
                List<AgeBasedStage> a = GetAgeBased(sex).AgeBasedStages;
                survival = Matrix<double>.Build.Dense(a.Count, a.Count,
                    (i, j) => i == j ? a[j].SxMatrix : (i == j + 1 ? a[j].GxMatrix : 0.0));
                fertility = Matrix<double>.Build.Dense(a.Count, a.Count, (i, j) => (i == 0 && j > 0) ? a[j].FxMatrix : 0.0);
            }
        }
        #endregion

        #region Projections
        /// <summary>
        /// One interval of a generic stage model: the survivors move by the transitions and the
        /// given births per stage (entered births; negative values remove animals) join them.
        /// For continuous birth flow a birth enters alive with the square root of the stage's
        /// survival. A stage cannot fall below zero; the shortfall is noted.
        /// </summary>
        public AProjection NextStageProjection_GenericStages(int t, DemographicAssumptions assumptions, List<double> alive,
            GenericStageContainer stages, List<double> stageBirths)
        {
            int n = stages.StagesList.Count;
            AProjection next = new AProjection(n);
            next.t = (t + 1) * assumptions.UDACDuration;
            next.OffspringStages = new List<double>();
            for (int i = 0; i < n; i++)
            {
                double survivors = 0;
                for (int j = 0; j < n; j++) { survivors += stages.StagesList[j].TransitionList[i] * alive[j]; }
                double births = stageBirths == null ? 0 : stageBirths[i];
                double entering = births;
                if (assumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                {
                    entering = births * Math.Pow(stages.StagesList[i].SurvivalPerProjectionInterval, 0.5);
                }
                next.Alive[i] = survivors + entering;
                if (next.Alive[i] < 0)
                {
                    next.NegativeOffspringNotesforStages.Add(PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + t.ToString() + ": " +
                        PMxWarning.StringLibrary.LookupValueFromKey("More individuals were removed than were living in stage") + " " + StageDescriptions[i]);
                    next.Alive[i] = 0;
                }
                next.OffspringStages.Add(births);
            }
            next.Births = next.OffspringStages.Sum();
            return next;
        }

        /// <summary>
        /// One interval of an age-based stage model: the survivors stay (Sx) or move on (Gx) and
        /// the given births enter the first stage (with the square root of its survival for
        /// continuous birth flow). Negative births remove animals from the oldest stages first.
        /// </summary>
        public AProjection NextStageProjection_AgeBasedStages(int t, DemographicAssumptions assumptions, List<double> alive,
            AgeBasedStageContainer stages, double births)
        {
            int n = stages.AgeBasedStages.Count;
            AProjection next = new AProjection(n);
            next.t = (t + 1) * assumptions.UDACDuration;
            for (int i = 0; i < n; i++)
            {
                next.Alive[i] = stages.AgeBasedStages[i].SxMatrix * alive[i];
                if (i > 0) { next.Alive[i] += stages.AgeBasedStages[i - 1].GxMatrix * alive[i - 1]; }
            }
            next.Births = births;
            if (births >= 0)
            {
                if (assumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                {
                    next.Alive[0] += births * Math.Pow(stages.AgeBasedStages[0].SurvivalPerProjectionInterval, 0.5);
                }
                else { next.Alive[0] += births; }
            }
            else
            {
                double toRemove = -births;
                for (int i = n - 1; i >= 0 && toRemove > 0; i--)
                {
                    double removed = Math.Min(toRemove, next.Alive[i]);
                    next.Alive[i] -= removed;
                    toRemove -= removed;
                }
                if (toRemove > 0)
                {
                    next.NegativeOffspringNotesforStages.Add(PMxWarning.StringLibrary.LookupValueFromKey("Timestep") + " " + t.ToString() + ": " +
                        PMxWarning.StringLibrary.LookupValueFromKey("More individuals were removed than were living; none remain."));
                }
            }
            return next;
        }

        /// <summary>
        /// Projects ProjectNUnits intervals from the living stage structure, or from the stable
        /// structure. Births come from the fertility matrix: in a two-sex model from the females,
        /// with male births in the ratio ProjectionsPropBirthsMale. A reproductive plan applied to
        /// projections supplies the births instead, and IsProjectWithNoBirths gives none.
        /// </summary>
        public void DetermininticProjections(bool stable, DemographicAssumptions assumptions, ReproductivePlan plan)
        {
            bool useEnteredBirths = plan != null && assumptions.IsReproPlanApplyToProjections;
            bool useNoBirths = !useEnteredBirths && assumptions.IsProjectWithNoBirths;
            List<AProjection> males = new List<AProjection>();
            List<AProjection> females = new List<AProjection>();
            List<AProjection> total = new List<AProjection>();

            if (m_IsMonoecious)
            {
                AProjection p = new AProjection(StageDescriptions.Count);
                p.Alive = stable ? new List<double>(StableStructure.OthersTotal) : StartingVector(SexCode.Hermaphrodite);
                total.Add(p);
                for (int i = 1; i <= assumptions.ProjectNUnits; i++)
                {
                    if (useEnteredBirths || useNoBirths)
                    {
                        p = NextFromPlan(i - 1, assumptions, p.Alive, SexCode.Hermaphrodite, useEnteredBirths ? plan : null);
                    }
                    else
                    {
                        p = NextFromMatrix(i, assumptions, p.Alive, SexCode.Hermaphrodite, null);
                    }
                    total.Add(p);
                }
            }
            else
            {
                AProjection m = new AProjection(StageDescriptions.Count);
                AProjection f = new AProjection(StageDescriptions.Count);
                m.Alive = stable ? new List<double>(StableStructure.MalesTotal) : StartingVector(SexCode.Male);
                f.Alive = stable ? new List<double>(StableStructure.FemalesTotal) : StartingVector(SexCode.Female);
                males.Add(m);
                females.Add(f);
                total.Add(AddProjections(m, f));
                double maleRatio = assumptions.ProjectionsPropBirthsMale / (1 - assumptions.ProjectionsPropBirthsMale);
                for (int i = 1; i <= assumptions.ProjectNUnits; i++)
                {
                    if (useEnteredBirths || useNoBirths)
                    {
                        m = NextFromPlan(i - 1, assumptions, m.Alive, SexCode.Male, useEnteredBirths ? plan : null);
                        f = NextFromPlan(i - 1, assumptions, f.Alive, SexCode.Female, useEnteredBirths ? plan : null);
                    }
                    else
                    {
                        AProjection fNext = NextFromMatrix(i, assumptions, f.Alive, SexCode.Female, null);
                        List<double> maleBirths = fNext.OffspringStages.Select(b => b * maleRatio).ToList();
                        m = NextFromMatrix(i, assumptions, m.Alive, SexCode.Male, maleBirths);
                        f = fNext;
                    }
                    males.Add(m);
                    females.Add(f);
                    total.Add(AddProjections(m, f));
                }
            }

            if (stable)
            {
                MaleProjectionStable = males;
                FemaleProjectionStable = females;
                TotalProjectionStable = total;
            }
            else
            {
                MaleProjection = males;
                FemaleProjection = females;
                TotalProjection = total;
            }
        }

        /// <summary>
        /// Step i by the matrices: survivors by U and offspring by F times the animals of this
        /// sex, or the offspring given in births (per stage) instead of F.
        /// </summary>
        private AProjection NextFromMatrix(int i, DemographicAssumptions assumptions, List<double> alive, SexCode sex, List<double> births)
        {
            Matrix<double> survival, fertility;
            GetMatrices(sex, out survival, out fertility);
            Vector<double> n = Vector<double>.Build.DenseOfEnumerable(alive);
            Vector<double> offspring = births == null ? fertility * n : Vector<double>.Build.DenseOfEnumerable(births);
            AProjection next = new AProjection(alive.Count);
            next.Alive = (survival * n + offspring).ToList();
            next.OffspringStages = offspring.ToList();
            next.Births = offspring.Sum();
            next.t = i * assumptions.UDACDuration;
            return next;
        }

        /// <summary>
        /// Step t + 1 with the births of the plan's time step t (none when plan is null).
        /// </summary>
        private AProjection NextFromPlan(int t, DemographicAssumptions assumptions, List<double> alive, SexCode sex, ReproductivePlan plan)
        {
            if (m_MonoeciousGeneric != null || m_MaleGeneric != null)
            {
                List<List<double>> stageBirths = null;
                if (plan != null)
                {
                    stageBirths = sex == SexCode.Male ? plan.UseTheseMaleStageBirths :
                        (sex == SexCode.Female ? plan.UseTheseFemaleStageBirths : plan.UseTheseTotalStageBirths);
                }
                List<double> births = (stageBirths != null && t < stageBirths.Count) ? stageBirths[t] : null;
                return NextStageProjection_GenericStages(t, assumptions, alive, GetGeneric(sex), births);
            }
            double[] planBirths = null;
            if (plan != null)
            {
                planBirths = sex == SexCode.Male ? plan.UseTheseMaleBirths :
                    (sex == SexCode.Female ? plan.UseTheseFemaleBirths : plan.UseTheseTotalBirths);
            }
            double b = (planBirths != null && t < planBirths.Length) ? planBirths[t] : 0;
            return NextStageProjection_AgeBasedStages(t, assumptions, alive, GetAgeBased(sex), b);
        }

        private static AProjection AddProjections(AProjection a, AProjection b)
        {
            AProjection sum = new AProjection(a.NumberAgeClasses);
            sum.Alive = Tools.SumDoubleList(a.Alive, b.Alive);
            sum.Births = a.Births + b.Births;
            sum.t = a.t;
            return sum;
        }

        /// <summary>
        /// N at each time step of a projection: Male, Female, or the total for any other sex.
        /// </summary>
        public List<double> GetProjectionTotals(SexCode sex, bool stable)
        {
            List<AProjection> proj;
            if (sex == SexCode.Male) { proj = stable ? MaleProjectionStable : MaleProjection; }
            else if (sex == SexCode.Female) { proj = stable ? FemaleProjectionStable : FemaleProjection; }
            else { proj = stable ? TotalProjectionStable : TotalProjection; }
            return proj.Select(p => p.NTotal).ToList();
        }

        /// <summary>
        /// Writes "Year; N; Births" per time step to the folder, e.g. "Male Stable Projection.csv";
        /// a monoecious projection is named Monoecious.
        /// </summary>
        public void WriteProjectionsCSV(string folder, SexCode sex, bool stable, List<AProjection> projection)
        {
            string name = sex == SexCode.Hermaphrodite ? "Monoecious" : sex.ToString();
            string file = folder + name + (stable ? " Stable" : "") + " Projection.csv";
            try
            {
                using (TextWriter tw = new StreamWriter(file))
                {
                    string SPL = "; ";
                    tw.WriteLine("Year" + SPL + "N" + SPL + "Births");
                    foreach (AProjection p in projection)
                    {
                        tw.WriteLine(p.t.ToString() + SPL + p.NTotal.ToString() + SPL + p.Births.ToString());
                    }
                }
            }
            catch
            {
                throw new Exception("Demography.WriteProjectionsFailed");
            }
        }
        #endregion

        #region Effect of the stage structure
        /// <summary>
        /// Compares the stage model's lambda with the stochastic lambda of the next year, as the
        /// age structure status does for life tables, and describes the difference.
        /// </summary>
        public string StageStructureEffectText(double lambda, ProjectionsSummary summary)
        {
            double stochLambda = Math.Exp(summary.MeanStochasticRNextYear);
            if (lambda <= 0 || stochLambda <= 0) { return "N/A"; }
            double ratio = lambda > stochLambda ? lambda / stochLambda : stochLambda / lambda;
            PMxStrings s = PMxWarning.StringLibrary;

            if (lambda <= 1 && summary.ProbIncreaseNextYear > EffectProbModerate && summary.ProbIncreaseNextYear <= EffectProbSevere)
                return s.LookupValueFromKey("Moderate chance that the population will increase instead of decrease as predicted");
            if (lambda >= 1 && summary.ProbDeclineNextYear > EffectProbModerate && summary.ProbDeclineNextYear <= EffectProbSevere)
                return s.LookupValueFromKey("Moderate chance that the population will decrease instead of increase as predicted");
            if (lambda <= 1 && summary.ProbIncreaseNextYear > EffectProbSevere)
                return s.LookupValueFromKey("Significant chance that the population will increase instead of decrease as predicted");
            if (lambda >= 1 && summary.ProbDeclineNextYear > EffectProbSevere)
                return s.LookupValueFromKey("Significant chance that the population will decrease instead of increase as predicted");
            if (ratio >= EffectLambdaModerate && ratio <= EffectLambdaSevere)
                return s.LookupValueFromKey(stochLambda > lambda ? "Actual growth rate is moderately more than predicted" : "Actual growth rate is moderately less than predicted");
            if (ratio > EffectLambdaSevere)
                return s.LookupValueFromKey(stochLambda > lambda ? "Actual growth rate is significantly more than predicted" : "Actual growth rate is significantly less than predicted");
            return "OK";
        }
        #endregion
    }
}
