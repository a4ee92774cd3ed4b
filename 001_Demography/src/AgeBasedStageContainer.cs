/*
 * Builds and maintains an age-based stage structure for one sex from a model life table whose age
 * classes share one unit and one length, and turns it into a stage projection matrix. Construction
 * makes one stage per model age class, records the last model age with survivorship in three
 * shared fields, and copies the model fecundity into modelMx. GenerateAgeBasedStage collapses runs
 * of neighbouring stages into one, the two update methods react to edits of the model life table
 * or of stage values, and the import method rebuilds stages by collapsing according to definitions
 * read from a text file. Construction, merging and edits end in UpdateProjectionMatrix, which
 * iterates until the dominant eigenvalue settles and then writes Lambda, R0 and the per-stage
 * matrix entries, Cx, Vx and Ex back onto the stages. The remaining methods only read the stages
 * to return summaries.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Demography
{
    public partial class AgeBasedStageContainer
    {
        public AgeClassUnitType AgeUnit { get; private set; }                     // AgeUnit to use for age-based stage analysis
        public int AgeClassDuration { get; private set; }                         // AgeClassDuration to use for age-based stage analysis
        public readonly SexCode Sex;                                              // SexCode used for this age-based stage container
        public List<AgeBasedStage> AgeBasedStages;                                // list of AgeBasedStage(s) that comprise this AgeBasedStageContainer
        public Genetics.Population.FilterInfo FilterInfo { get; private set; }    // filter copied from the life table at the time this AgeBasedStageContainer is generated
        public DemoEnums.BirthFlowType BirthFlowType { get; private set; }        // BirthFlowType assumption for this AgeBasedStageContainer
        public bool IsImported { get; private set; }                              // True if the model has been imported, false otherwise - model life table edits are then not applied
        public bool IsModified              // True if any value in the AgeBasedStageContainer has been edited by the user (Mx, Px, SurvivalPerUnit, MxPerUnit) - does not account for label edits
        {
            get
            {
                bool outVal = false;
                // Only the inner loop breaks, and outVal is never reset, so the result is true as
                // soon as any stage holds at least one recorded change whose variable is not
                // StageDescription; stages with empty Changes or only label changes leave it
                // false.
                foreach (AgeBasedStage stage in AgeBasedStages)
                {
                    for (int i = 0; i < stage.Changes.Count; i++)
                    {
                        if (stage.Changes[i].variable == DemoEnums.VariableModified.StageDescription)
                        {
                            continue;
                        }

                        outVal = true;
                        break;
                    }
                }
                return outVal;
            }
        }
        public Matrix<double> ProjectionMatrix { get; private set; }  // projection matrix corresponding to the (possibly) combined age-based stage structure
        public List<double> modelMx { get; private set; }             // unmodified age specific Mx values from the Mx in the Model Life Table
        public double Lambda { get; private set; }                    // growth rate for a particular age-based stage container
        /// <summary>
        /// Natural log of Lambda, e.g. Lambda 1.05 gives r of about 0.0488; a Lambda of 0 gives
        /// negative infinity.
        /// </summary>
        public double r => Math.Log(Lambda);
        public double R0 { get; private set; }                    // net reproductive rate for a particular age-based stage container
        /// <summary>
        /// Ratio of the logs, e.g. R0 2 and Lambda 1.1 give 0.693 / 0.0953, about 7.27 projection
        /// intervals; when Lambda is exactly 1 the denominator is zero, so double division yields
        /// infinity, or NaN if R0 is also 1.
        /// </summary>
        public double T => Math.Log(R0) / Math.Log(Lambda);
        /// <summary>
        /// Index, start-of-interval Lx and midpoint Lx of the age class just before the earliest
        /// one with no survivorship; the construction and model-edit paths set these and the
        /// survival formulas for a stage that ends the survivorship read them.
        /// </summary>
        private int finalModelIndex;
        private double finalModelLx;
        private double finalModelMidLx;

        /// <summary>
        /// When nAgeClasses is null only Sex and IsImported are set, so AgeBasedStages stays null
        /// and BirthFlowType keeps its default until AssignAgeBasedStageTableAsDeepCopyOfLT runs.
        /// </summary>
        public AgeBasedStageContainer(SexCode sex, LifeTableType ltToCopyFrom, int? nAgeClasses)
        {
            this.Sex = sex;
            IsImported = false;
            if (nAgeClasses != null) // if user had indicated a desire to generate an age-based stage container for this sex
            {
                // BirthFlowType is set before the copy because the copy ends in
                // UpdateProjectionMatrix, which picks its survival and fecundity formulas by this
                // value.
                this.BirthFlowType = ltToCopyFrom.Assumptions.BirthFlowType;
                AssignAgeBasedStageTableAsDeepCopyOfLT(ltToCopyFrom, (int)nAgeClasses);
            }
        }

        /// <summary>
        /// Checks that all model age classes share one unit and spacing, creates one stage per age
        /// class, forces zero fecundity in the first stage, locates the end of survivorship, stores
        /// the model Mx and builds the projection matrix; returns true only when the first stage's
        /// fecundity had to be zeroed.
        /// </summary>
        public bool AssignAgeBasedStageTableAsDeepCopyOfLT(LifeTableType ltToCopyFrom, int nAgeClasses)
        {
            // check for equal age unit and age duration in the model life table - needed for age-based stages (cannot import or generate for unequal age classes)
            var initUnit = ltToCopyFrom.AgeClassUnit[0];
            // Spacing is taken from the first two AgeDays entries, so the model needs at least two
            // age classes; e.g. AgeDays 0 and 365 give a spacing of 365 that every later gap must
            // match.
            var initDuration = (ltToCopyFrom.AgeDays[1] - ltToCopyFrom.AgeDays[0]);

            for (int i = 1; i < ltToCopyFrom.AgeClassUnit.Count; i++)
            {
                // The spacing test is skipped for the last age class because it has no following
                // AgeDays entry; a unit or spacing mismatch anywhere else aborts with the
                // compatibility message key.
                if (initUnit != ltToCopyFrom.AgeClassUnit[i] || (i < ltToCopyFrom.AgeClassUnit.Count - 1 && (initDuration != (ltToCopyFrom.AgeDays[i + 1] - ltToCopyFrom.AgeDays[i]))))
                {
                    throw new Exception("Demography.AgeBasedStagesNotCompatibleWithLT");
                }
            }

            IsImported = false;
            // Unit and duration are read from the life table assumptions rather than from the
            // values just checked.
            this.AgeUnit = ltToCopyFrom.Assumptions.UDACUnit;
            this.AgeClassDuration = ltToCopyFrom.Assumptions.UDACDuration;

            // The filter is copied so later changes to the life table's filter do not alter this
            // container.
            this.FilterInfo = FilterDeepCopy(ltToCopyFrom.FilterInfo);

            AgeBasedStages = new List<AgeBasedStage>();
            // Stage i is built from model age class i in the same order, so merges later collapse
            // runs of these single-age stages.
            for (int i = 0; i < nAgeClasses; i++)
            {
                AgeBasedStage stage = new AgeBasedStage(i, ltToCopyFrom, null);
                AgeBasedStages.Add(stage);
            }

            bool changeMxForFirstAge = false;
            // A first stage with fecundity above 1e-10 is recorded as an Mx change and set to
            // zero, the same variable that UpdateProjectionMatrix checks through ValueEdited
            // before deciding whether to keep a stage's value or recompute it from modelMx.
            if (AgeBasedStages[0].MxPerProjectionInterval > 1e-10)
            {
                AgeBasedStages[0].RecordChange(DemoEnums.VariableModified.Mx, AgeBasedStages[0].MxPerProjectionInterval, 0);
                AgeBasedStages[0].UpdateField("MxPerProjectionInterval", 0d);
                changeMxForFirstAge = true;
            }

            // Defaults assume survivorship lasts to the last stage; the loop below overrides them
            // when any stage has zero Lx.
            finalModelIndex = AgeBasedStages.Count - 1;
            finalModelLx = AgeBasedStages[AgeBasedStages.Count - 1].Lx;
            finalModelMidLx = AgeBasedStages[AgeBasedStages.Count - 1].midLx;

            // Walking downward, each zero Lx overwrites the fields, so the last write comes from
            // the earliest zero; e.g. Lx 1, 0.5, 0.2, 0, 0 ends with finalModelIndex 2 and
            // finalModelLx 0.2. This test is for exact zero, unlike the 1e-10 threshold used
            // elsewhere.
            for (int i = AgeBasedStages.Count - 1; i >= 0; i--)
            {
                if (AgeBasedStages[i].Lx == 0)
                {
                    finalModelLx = AgeBasedStages[i - 1].Lx;
                    finalModelMidLx = AgeBasedStages[i - 1].midLx;
                    finalModelIndex = i - 1;
                }
            }

            // modelMx is indexed by model age class, and UpdateProjectionMatrix reads it from each
            // stage's model start index onward, so it needs one entry per age covered by the
            // stages.
            this.modelMx = new List<double>();
            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                this.modelMx.Add(ltToCopyFrom.Mx[i]);
            }
            UpdateProjectionMatrix();
            return changeMxForFirstAge;
        }

        /// <summary>
        /// Only text and OtherFilters are given new lists; every other member is assigned as is, so
        /// any member of reference type remains shared with the source filter.
        /// </summary>
        public Genetics.Population.FilterInfo FilterDeepCopy(Genetics.Population.FilterInfo filterToCopyFrom)
        {
            return new Genetics.Population.FilterInfo
            {
                Type = filterToCopyFrom.Type,
                text = new List<string>(filterToCopyFrom.text),
                FileName = filterToCopyFrom.FileName,
                CommonName = filterToCopyFrom.CommonName,
                ScientificName = filterToCopyFrom.ScientificName,
                Source = filterToCopyFrom.Source,
                SourceProject = filterToCopyFrom.SourceProject,
                ExportedOn = filterToCopyFrom.ExportedOn,
                SoftwareVersion = filterToCopyFrom.SoftwareVersion,
                Scope = filterToCopyFrom.Scope,
                CompiledBy = filterToCopyFrom.CompiledBy,
                CurrentThu = filterToCopyFrom.CurrentThu,
                Locations = filterToCopyFrom.Locations,
                Association = filterToCopyFrom.Association,
                OtherFilters = new List<string>(filterToCopyFrom.OtherFilters),
                User = filterToCopyFrom.User,
                Dates = filterToCopyFrom.Dates,
                StartDate = filterToCopyFrom.StartDate,
                EndDate = filterToCopyFrom.EndDate,
                Sex = filterToCopyFrom.Sex
            };
        }

        /// <summary>
        /// Folds stages stageStartIndex+1 through stageEndIndex (inclusive) into stageStartIndex,
        /// removes them, recomputes the kept stage's survival per projection interval and rebuilds
        /// the matrix; calling it with equal indices merges nothing but still recomputes survival,
        /// labels and the matrix.
        /// </summary>
        public void GenerateAgeBasedStage(int stageStartIndex, int stageEndIndex)
        {
            // age-based stages to combine (stageStartIndex + 1 to stageEndIndex are removed, but are first incorporated into age-based stage at stageStartIndex)

            // data observed and modeled without risk applied sums
            for (int i = stageStartIndex + 1; i <= stageEndIndex; i++)
            {
                // Counts and Mx are added across the merged ages, so the stage Mx is a total over
                // its ages, matching the sums built by the other update methods; risks are
                // accumulated weighted by each merged stage's duration.
                AgeBasedStages[stageStartIndex].UpdateAgeClassDuration(AgeBasedStages[i].AgeBasedStageDuration);
                AgeBasedStages[stageStartIndex].UpdateField("Births", AgeBasedStages[stageStartIndex].Births + AgeBasedStages[i].Births);
                AgeBasedStages[stageStartIndex].UpdateField("BirthsToUnkAgeParents", AgeBasedStages[stageStartIndex].BirthsToUnkAgeParents + AgeBasedStages[i].BirthsToUnkAgeParents);
                AgeBasedStages[stageStartIndex].UpdateField("Deaths", AgeBasedStages[stageStartIndex].Deaths + AgeBasedStages[i].Deaths);
                AgeBasedStages[stageStartIndex].UpdateField("Mx", AgeBasedStages[stageStartIndex].Mx + AgeBasedStages[i].Mx);
                AgeBasedStages[stageStartIndex].UpdateField("RiskMortality", AgeBasedStages[stageStartIndex].RiskMortality + AgeBasedStages[i].RiskMortality * AgeBasedStages[i].AgeBasedStageDuration);
                AgeBasedStages[stageStartIndex].UpdateField("RiskFecundity", AgeBasedStages[stageStartIndex].RiskFecundity + AgeBasedStages[i].RiskFecundity * AgeBasedStages[i].AgeBasedStageDuration);
            }

            // After the loop the accumulated risks are divided by the stage's duration as it now
            // stands, turning the weighted sums into per-age averages.
            AgeBasedStages[stageStartIndex].UpdateField("RiskMortality", AgeBasedStages[stageStartIndex].RiskMortality / AgeBasedStages[stageStartIndex].AgeBasedStageDuration);
            AgeBasedStages[stageStartIndex].UpdateField("RiskFecundity", AgeBasedStages[stageStartIndex].RiskFecundity / AgeBasedStages[stageStartIndex].AgeBasedStageDuration);

            // parameter adjustments
            AgeBasedStages[stageStartIndex].Changes.Clear();
            // The kept stage's Changes were cleared just before, so earlier user edits on it no
            // longer count as edits; RemoveRange takes stageEndIndex - stageStartIndex entries,
            // e.g. merging 2 to 4 removes the stages at 3 and 4.
            AgeBasedStages.RemoveRange(stageStartIndex + 1, stageEndIndex - stageStartIndex); // remove the "later" age-based stage(s)

            // A stage that starts with no survivorship under the chosen flow type (start Lx for
            // pulse, midpoint Lx for continuous) gets zero survival.
            if ((BirthFlowType == DemoEnums.BirthFlowType.Pulse && AgeBasedStages[stageStartIndex].Lx < 1e-10) ||
                (BirthFlowType == DemoEnums.BirthFlowType.Continuous && AgeBasedStages[stageStartIndex].midLx < 1e-10))
            {
                AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", 0d);
            }
            else if (stageStartIndex == AgeBasedStages.Count - 1 || AgeBasedStages[stageStartIndex + 1].Lx < 1e-10)
            {
                // set equal to the survival from the age-based stage start age to the last age in the model life table with larger than 0 survivorship - if this is 1, set to 0
                int durationToUse = AgeBasedStages[stageStartIndex].AgeBasedStageDuration;
                // If the stage reaches past finalModelIndex only its ages up to it count; e.g.
                // start 5, duration 4, finalModelIndex 6 gives 8 > 6, so durationToUse is 2, and
                // start Lx 0.4 with finalModelLx 0.1 gives (0.1 / 0.4)^(1/2) = 0.5.
                if (AgeBasedStages[stageStartIndex].AgeBasedStageModelStartIndex + AgeBasedStages[stageStartIndex].AgeBasedStageDuration - 1 > finalModelIndex)
                {
                    durationToUse = finalModelIndex - AgeBasedStages[stageStartIndex].AgeBasedStageModelStartIndex + 1;
                }
                if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                {
                    AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(finalModelLx / AgeBasedStages[stageStartIndex].Lx, 1d / (double)durationToUse));
                }
                else
                {
                    AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(finalModelMidLx / AgeBasedStages[stageStartIndex].midLx, 1d / (double)durationToUse));
                }

                // A value at or near 1, as when the stage starts at the final surviving age so the
                // ratio is 1, is recorded as a Px change and replaced by 0 so the final stage does
                // not keep everyone alive.
                if (AgeBasedStages[stageStartIndex].SurvivalPerProjectionInterval > 1.0 - 1e-10)
                {
                    AgeBasedStages[stageStartIndex].RecordChange(DemoEnums.VariableModified.Px, AgeBasedStages[stageStartIndex].SurvivalPerProjectionInterval, 0);
                    AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", 0d);
                }
            }
            else if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
            {
                // Ordinary stage: the per-interval survival is the duration-th root of the Lx
                // ratio between this stage and the next, e.g. Lx 1.0 and 0.512 over 3 intervals
                // give 0.8.
                AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(AgeBasedStages[stageStartIndex + 1].Lx / AgeBasedStages[stageStartIndex].Lx, 1d / (double)(AgeBasedStages[stageStartIndex].AgeBasedStageDuration)));
            }
            else
            {
                AgeBasedStages[stageStartIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(AgeBasedStages[stageStartIndex + 1].midLx / AgeBasedStages[stageStartIndex].midLx, 1d / (double)(AgeBasedStages[stageStartIndex].AgeBasedStageDuration)));
            }

            // Indices are renumbered after removal, and only labels never edited by the user are
            // rewritten to the default numbering.
            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                AgeBasedStages[i].StageIndex = i;
                if (!AgeBasedStages[i].ValueEdited(DemoEnums.VariableModified.StageDescription))  // if default form of label (e.g. "stage 4")
                {
                    AgeBasedStages[i].StageLabel = "stage " + (i + 1).ToString();
                }
            }
            UpdateProjectionMatrix();
        }

        /// <summary>
        /// Builds the stage projection matrix by fixed-point iteration: the share of a stage's
        /// members in each of its ages depends on the growth rate, so the matrix is built with the
        /// previous eigenvalue (starting at 1), its dominant eigenvalue found, and the loop repeats
        /// until the change is below 1e-10; then Cx, Vx, R0 and Ex are derived from the final
        /// matrix.
        /// </summary>
        private void UpdateProjectionMatrix()
        {
            this.ProjectionMatrix = Matrix<double>.Build.Dense(AgeBasedStages.Count, AgeBasedStages.Count, 0);
            double prevValue = 1;
            try   // iterate up to 1000 times in the solver until the dominant eigen value converges
            {
                for (int counter = 1; counter <= 1000; counter++)   // counter is more of a safety mechanism to prevent an infinite loop - typically 7 to 10 iterations are needed
                {
                    // transitions within stage & to next stage of projection interval - mathematical permutation if multiple ages in age-based stage
                    List<List<double>> projIntTransitionRatio = new List<List<double>>();
                    for (int stageIndex = 0; stageIndex < AgeBasedStages.Count; stageIndex++)
                    {
                        // Within a stage the weight of age k is (s / previous lambda)^k,
                        // normalised to sum 1; e.g. duration 3, s 0.9, lambda 1 give weights 1,
                        // 0.9, 0.81, sum 2.71, ratios 0.369, 0.332, 0.299. The last ratio is the
                        // share in the oldest age that can leave the stage.
                        List<double> transitionRatio = new List<double>();
                        double sum = 0;
                        for (int k = 0; k < AgeBasedStages[stageIndex].AgeBasedStageDuration; k++)
                        {
                            sum += Math.Pow(AgeBasedStages[stageIndex].SurvivalPerProjectionInterval / prevValue, (double)(k)); // last value is not raised to the power of any number, e.g. SurvivalPerProjectionInterval^(AgeClassDuration-1)
                        }

                        for (int k = 0; k < AgeBasedStages[stageIndex].AgeBasedStageDuration; k++)
                        {
                            transitionRatio.Add(Math.Pow((AgeBasedStages[stageIndex].SurvivalPerProjectionInterval / prevValue), (double)(k)) / (sum));
                        }

                        projIntTransitionRatio.Add(transitionRatio);

                        // Example: s of 1, duration 3 and lambda 1 give ratios of 1/3 each, so the
                        // diagonal becomes 0.667; the stage survival is also overwritten with
                        // 0.667, so later iterations no longer enter this branch.
                        if (stageIndex == AgeBasedStages.Count - 1 && AgeBasedStages[stageIndex].AgeBasedStageDuration > 1 && AgeBasedStages[stageIndex].SurvivalPerProjectionInterval > 1.0 - 1e-10)
                        {
                            // last projection interval in a duration longer than one 
                            // handle typical case (SurvivalPerProjectionInterval ~ 1, hence Px in the last duration ~ 1, then no survival out of any of the the individual ages) so the GxMatrix value becomes zero, and the SxMatrix value becomes 1 - transitionRatio to remain on the diagonal
                            // case where SurvivalPerProjectionInterval == 1 is handled as the SurvivalPerProjectionInterval ~ 1 case
                            AgeBasedStages[stageIndex].UpdateField("GxMatrix", 0d);
                            ProjectionMatrix[stageIndex, stageIndex] = (1d - transitionRatio[AgeBasedStages[stageIndex].AgeBasedStageDuration - 1]);
                            AgeBasedStages[stageIndex].UpdateField("SxMatrix", ProjectionMatrix[stageIndex, stageIndex]);
                            AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", 1d - transitionRatio[AgeBasedStages[stageIndex].AgeBasedStageDuration - 1]);

                        }
                        else
                        {
                            // Survivors in the oldest age move to the next stage; the rest stay.
                            // With ratio 0.299 and s 0.9 this gives G 0.269 below the diagonal and
                            // S 0.631 on it, the two summing to s.
                            double transitionRatioMaxOldest = transitionRatio[AgeBasedStages[stageIndex].AgeBasedStageDuration - 1];

                            // With no next stage or no survivorship in the next stage nothing
                            // moves on, so all survivors stay on the diagonal.
                            if (stageIndex == AgeBasedStages.Count - 1 || AgeBasedStages[stageIndex + 1].Lx < 1e-10)
                            {
                                transitionRatioMaxOldest = 0; // no transition (survival in final stage equals 0)
                            }

                            // transition from one age-based stage for the final day in the projection interval
                            if (stageIndex == AgeBasedStages.Count - 1)
                            {
                                // last projection interval in a duration of 1 (could be a collapsed age-based stage too)
                                AgeBasedStages[stageIndex].UpdateField("GxMatrix", 0d);
                            }
                            else
                            {
                                ProjectionMatrix[stageIndex + 1, stageIndex] = transitionRatioMaxOldest * (AgeBasedStages[stageIndex].SurvivalPerProjectionInterval);
                                AgeBasedStages[stageIndex].UpdateField("GxMatrix", ProjectionMatrix[stageIndex + 1, stageIndex]);
                            }

                            // transition within the same age-based stage other than the first day and final day of the projection interval
                            ProjectionMatrix[stageIndex, stageIndex] = ((1d - transitionRatioMaxOldest) * (AgeBasedStages[stageIndex].SurvivalPerProjectionInterval));
                            AgeBasedStages[stageIndex].UpdateField("SxMatrix", ProjectionMatrix[stageIndex, stageIndex]);
                        }
                    }

                    // update MxPerProjectionInterval (both passed in and modeled values, which will drive the fecundity matrix)
                    List<double> MxPerProjectionIntervalList = new List<double>();
                    for (int i = 0; i < AgeBasedStages.Count; i++)
                    {
                        // A user-edited per-interval Mx is kept; otherwise it is the model Mx of
                        // the stage's ages weighted by this iteration's age shares, e.g. shares
                        // 0.369, 0.332, 0.299 with modelMx 0, 0.5, 1.0 give about 0.465. The
                        // result is written back, so it changes with lambda between iterations.
                        if (AgeBasedStages[i].ValueEdited(DemoEnums.VariableModified.Mx))
                        {
                            MxPerProjectionIntervalList.Add(AgeBasedStages[i].MxPerProjectionInterval);
                        }
                        else
                        {
                            double MxSum = 0;
                            int stageAgeIndex = AgeBasedStages[i].AgeBasedStageModelStartIndex;
                            for (int j = 0; j < projIntTransitionRatio[i].Count; j++)
                            {
                                MxSum += projIntTransitionRatio[i][j] * modelMx[stageAgeIndex];
                                stageAgeIndex++;
                            }
                            MxPerProjectionIntervalList.Add(MxSum);
                            AgeBasedStages[i].UpdateField("MxPerProjectionInterval", MxPerProjectionIntervalList[i]);
                        }
                    }

                    // fecundity transitions into the first age-based stage
                    // FxMatrix
                    for (int i = 1; i < AgeBasedStages.Count; i++)
                    {
                        double survivalRateAtoT = 0.0;
                        double fecundityRateAtoT = 0.0;
                        double productTermPreviousMxAndCurrentSurvival = 0.0;
                        if (AgeBasedStages[i].Lx > 1e-10)
                        {
                            if (i < AgeBasedStages.Count - 1)
                            {
                                // SurvivalRateAtoT: the survival rate in this stage from the start to the end of the age-based projection interval - the diagonal (SxMatrix) values
                                survivalRateAtoT = ProjectionMatrix[i, i];
                                // FecundityRateAtoT: the survival rate in the following stage from the start to the relevant age within the projection interval - the maternal transition (GxMatrix) values
                                fecundityRateAtoT = ProjectionMatrix[i + 1, i];
                                // Pulse: births come from those staying (S times this stage's Mx)
                                // plus those moving on (G times the next stage's Mx), e.g. 0.6 ×
                                // 0.4 + 0.3 × 0.8 = 0.48.
                                if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                                {
                                    productTermPreviousMxAndCurrentSurvival = (survivalRateAtoT) * MxPerProjectionIntervalList[i] + (fecundityRateAtoT) * MxPerProjectionIntervalList[i + 1];
                                }
                                else
                                {
                                    // Continuous: the square root of the first stage's survival, S
                                    // plus G in column 0, scales the average of this stage's Mx at
                                    // the interval's start and end; reading row 1 needs at least
                                    // two stages.
                                    productTermPreviousMxAndCurrentSurvival = Math.Pow(ProjectionMatrix[0, 0] + ProjectionMatrix[1, 0], 0.5) * (((1 + AgeBasedStages[i].SxMatrix) * AgeBasedStages[i].MxPerProjectionInterval
                                        + (AgeBasedStages[i].GxMatrix) * AgeBasedStages[i + 1].MxPerProjectionInterval) / 2d);
                                }
                            }
                            else
                            {
                                // In the last stage no one moves on, so only the staying survivors
                                // contribute.
                                if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                                {
                                    survivalRateAtoT = ProjectionMatrix[i, i];
                                    productTermPreviousMxAndCurrentSurvival = (survivalRateAtoT) * MxPerProjectionIntervalList[i];
                                }
                                else
                                {
                                    productTermPreviousMxAndCurrentSurvival = Math.Pow(ProjectionMatrix[0, 0] + ProjectionMatrix[1, 0], 0.5) * ((1 + AgeBasedStages[i].SxMatrix) * AgeBasedStages[i].MxPerProjectionInterval / 2d);
                                }
                            }
                        }
                        else
                        {
                            productTermPreviousMxAndCurrentSurvival = 0;
                        }

                        ProjectionMatrix[0, i] = productTermPreviousMxAndCurrentSurvival;
                        AgeBasedStages[i].UpdateField("FxMatrix", ProjectionMatrix[0, i]);
                    }

                    // find eigen values (picks the eigen value with the largest real component)
                    // these are the values of lambda = maximal Eigenvalue of the projection matrix
                    Evd<double> eigDouble = ProjectionMatrix.Evd(Symmetricity.Unknown);
                    // Only real parts are compared, and the search starts at 0, so only positive
                    // values can win; with none positive the eigenvalue stays 0 at index 0.
                    Vector<double> eigenValues = eigDouble.EigenValues.Map<double>(x => x.Real, Zeros.AllowSkip);
                    double maxRealEigenValue = 0;
                    int maxIndex = 0;
                    for (int i = 0; i < eigenValues.Count; i++)
                    {
                        if (eigenValues[i] > maxRealEigenValue)
                        {
                            maxRealEigenValue = eigenValues[i];
                            maxIndex = i;
                        }
                    }

                    // Converged when two successive dominant eigenvalues differ by less than
                    // 1e-10; otherwise the new value seeds the next iteration's age shares.
                    if (Math.Abs(prevValue - maxRealEigenValue) < 1e-10)
                    {
                        Lambda = maxRealEigenValue;

                        // age-based stage distribution (based on eigen vectors associated with the dominant eigen value)
                        Matrix<double> matrix = eigDouble.EigenVectors;
                        // The dominant eigenvector is scaled so stage 0 is 1, which also removes
                        // any sign flip, then divided by its sum so Cx sums to 1; e.g. entries 2,
                        // 1, 1 become 1, 0.5, 0.5 and then 0.5, 0.25, 0.25.
                        double normalizeFactor = 1 / matrix[0, maxIndex];
                        double sumOfEigenValues = 0;
                        for (int i = 0; i < AgeBasedStages.Count; i++)
                        {
                            sumOfEigenValues += matrix[i, maxIndex] * normalizeFactor;
                        }

                        for (int i = 0; i < AgeBasedStages.Count; i++)
                        {
                            AgeBasedStages[i].UpdateField("Cx", matrix[i, maxIndex] * normalizeFactor / sumOfEigenValues);
                        }

                        // eigen vector for reproductive values (transposed projection matrix)
                        Evd<double> eigenVector = ProjectionMatrix.Transpose().Evd(Symmetricity.Unknown);
                        Vector<double> vindex = eigenVector.EigenValues.Map<double>(x => x.Real, Zeros.AllowSkip);
                        double maxRealEigenValueVx = 0;
                        int minIndex = 0;
                        for (int i = 0; i < vindex.Count; i++)
                        {
                            if (vindex[i] > maxRealEigenValueVx)
                            {
                                maxRealEigenValueVx = vindex[i];
                                minIndex = i;
                            }
                        }

                        Matrix<double> matrix2 = eigenVector.EigenVectors;
                        double normalizeFactor2 = 1 / matrix2[0, minIndex];
                        for (int i = 0; i < AgeBasedStages.Count; i++)
                        {
                            AgeBasedStages[i].UpdateField("Vx", matrix2[i, minIndex] * normalizeFactor2);
                        }

                        // find R0
                        Matrix<double> matrixIdentity = Matrix<double>.Build.DenseIdentity(AgeBasedStages.Count, AgeBasedStages.Count);
                        // The matrix is split into fecundity (row 0, stages after the first) and
                        // survival (diagonal and subdiagonal) parts rebuilt from the values just
                        // stored on the stages.
                        Matrix<double> FecundityMatrix = Matrix<double>.Build.Dense(AgeBasedStages.Count, AgeBasedStages.Count, 0);
                        Matrix<double> SurvivalMatrix = Matrix<double>.Build.Dense(AgeBasedStages.Count, AgeBasedStages.Count, 0);

                        for (int i = 0; i < AgeBasedStages.Count; i++)
                        {
                            if (i > 0)
                            {
                                FecundityMatrix[0, i] = AgeBasedStages[i].FxMatrix;
                            }

                            SurvivalMatrix[i, i] = AgeBasedStages[i].SxMatrix; // fill diagonal
                            if (i < AgeBasedStages.Count - 1)
                            {
                                SurvivalMatrix[i + 1, i] = AgeBasedStages[i].GxMatrix;  // fill diagonal + 1
                            }
                        }

                        // The inverse of (I - survival) gives expected visits per stage; e.g.
                        // diagonal 0.5, 0.5 and subdiagonal 0.4 give inverse rows 2, 0 and 1.6, 2.
                        // R0 is the largest positive real eigenvalue of fecundity times this
                        // inverse.
                        Matrix<double> rmpFisher = matrixIdentity - SurvivalMatrix;  // fundamental matrix
                        rmpFisher = rmpFisher.Inverse();
                        Vector<double> E = (FecundityMatrix * rmpFisher).Evd(Symmetricity.Unknown).EigenValues.Map<double>(x => x.Real, Zeros.AllowSkip); // eigen values of the next-generation matrix

                        double maxRealEigenValueE = 0;
                        for (int i = 0; i < E.Count; i++)
                        {
                            if (E[i] > maxRealEigenValueE)
                            {
                                maxRealEigenValueE = E[i];
                            }
                        }

                        R0 = maxRealEigenValueE;  // R0 is maximal eigenvalue of the Ro matrix

                        // Ex is each column sum of the inverse, the expected intervals remaining
                        // for an individual entering that stage; the example above gives 3.6 for
                        // stage 0 and 2 for stage 1.
                        for (int i = 0; i < AgeBasedStages.Count; i++)
                        {
                            double sumEx = 0;
                            for (int j = 0; j < AgeBasedStages.Count; j++)
                            {
                                sumEx += rmpFisher[j, i];
                            }
                            AgeBasedStages[i].UpdateField("Ex", (sumEx));
                        }

                        prevValue = maxRealEigenValue;
                        break;
                    }
                    else
                    {
                        // After 1000 iterations without convergence the solve fails; runs usually
                        // settle much sooner, as the loop comment notes.
                        if (counter == 1000)
                        {
                            throw new Exception("Demography.AgeBasedStagesFailedToSolveForLambda");
                        }
                        prevValue = maxRealEigenValue;
                    }
                }
            }
            catch
            {
                // Every exception raised in the solve, including the iteration-limit one and any
                // from the matrix library, surfaces as this single message key, and the matrix may
                // be left partly filled.
                throw new Exception("Demography.AgeBasedStagesFailedToSolveForLambda");
            }
        }

        /// <summary>
        /// Re-derives stage survivorship and survival rates from an edited model life table,
        /// re-sums stage fecundity and rebuilds the matrix; imported tables are left untouched.
        /// </summary>
        public void UpdateAgeBasedStagesAfterModelLifeTableEdit(LifeTableType model, int? ageClassIndex)
        {
            if (IsImported)
            {
                return;
            }

            int low = 0;
            int high = AgeBasedStages.Count - 1;
            if (ageClassIndex != null)  // intended only when a model life table is edited
            {
                // sum tracks the last model age covered so far; e.g. durations 1, 3, 2 and
                // ageClassIndex 3 skip stage 0 (3 > 0) and match stage 1 (3 <= 3), so only stage
                // 1's fecundity is re-summed. A null index, or one past all stages, re-sums every
                // stage.
                int sum = -1;
                for (int i = 0; i < AgeBasedStages.Count; i++)
                {
                    if (ageClassIndex <= sum + AgeBasedStages[i].AgeBasedStageDuration)
                    {
                        low = i;
                        high = i;
                        break;
                    }
                    sum += AgeBasedStages[i].AgeBasedStageDuration;
                }
            }

            // Same downward scan as at construction, but on the model's own Lx and LMidx lists
            // with a 1e-10 threshold, ending at the age class before the earliest one with no
            // survivorship.
            for (int i = model.Lx.Count - 1; i >= 0; i--)
            {
                if (model.Lx[i] < 1e-10)
                {
                    finalModelIndex = i - 1;
                    finalModelLx = model.Lx[i - 1];
                    finalModelMidLx = model.LMidx[i - 1];
                }
            }

            // modelMx is replaced with every model Mx entry so the projection weights use the
            // edited values.
            modelMx.Clear();
            for (int i = 0; i < model.Mx.Count; i++)
            {
                modelMx.Add(model.Mx[i]);
            }

            // survival rates
            AgeBasedStages[0].UpdateField("Lx", 1.0);
            // Stage 0 Lx was set to 1 just before; its midpoint is the mean of the first two model
            // Lx values, e.g. 1 and 0.6 give 0.8.
            AgeBasedStages[0].UpdateField("midLx", (model.Lx[1] + model.Lx[0]) / 2.0);
            // Each stage's Lx and midLx chain the model Px or PMidx over its ages into the next
            // stage's start values, in order, because each stage reads the result for the one
            // before; e.g. Lx 1 with Px 0.9 and 0.8 gives 0.72, while an edited stage survival of
            // 0.85 over 2 ages gives 0.7225.
            for (int stageIndex = 0; stageIndex < AgeBasedStages.Count - 1; stageIndex++)
            {
                int modelAgeIndex = AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex + AgeBasedStages[stageIndex].AgeBasedStageDuration - 1;
                double cumlLx = AgeBasedStages[stageIndex].Lx;
                double cumlMidLx = AgeBasedStages[stageIndex].midLx;
                for (int i = AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex; i <= modelAgeIndex; i++)
                {
                    double survivalRateToCompute = model.Px[i];
                    if (AgeBasedStages[stageIndex].ValueEdited(DemoEnums.VariableModified.Px))  // if edited by user, we are changing the survivorship 
                    {
                        survivalRateToCompute = AgeBasedStages[stageIndex].SurvivalPerProjectionInterval;
                    }
                    cumlLx *= survivalRateToCompute;

                    survivalRateToCompute = model.PMidx[i];
                    if (AgeBasedStages[stageIndex].ValueEdited(DemoEnums.VariableModified.Px))  // if edited by user, we are changing the survivorship 
                    {
                        survivalRateToCompute = AgeBasedStages[stageIndex].SurvivalPerProjectionInterval;
                    }
                    cumlMidLx *= survivalRateToCompute;
                }

                AgeBasedStages[stageIndex + 1].UpdateField("Lx", cumlLx);
                AgeBasedStages[stageIndex + 1].UpdateField("midLx", cumlMidLx);
            }

            // updates SurvivalPerProjectionInterval of each age-based stage from its starting age and stage duration
            for (int stageIndex = 0; stageIndex < AgeBasedStages.Count; stageIndex++)
            {
                // survival rates
                if (!AgeBasedStages[stageIndex].ValueEdited(DemoEnums.VariableModified.Px))  // if edited by user, we are changing the transition probabilities in the age-based stage table
                {
                    // Same survival rules as a merge, except that a single-age last stage gets 0
                    // outright and stages with user-edited Px keep their value.
                    if (stageIndex == AgeBasedStages.Count - 1 || AgeBasedStages[stageIndex + 1].Lx < 1e-10)
                    {
                        if (AgeBasedStages[stageIndex].AgeBasedStageDuration == 1) // the last projecetion interval needs to have a value for Px in such a way that the Lx at the end of the projection interval is 0
                        {
                            AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", 0d);
                        }
                        else
                        {
                            int durationToUse = AgeBasedStages[stageIndex].AgeBasedStageDuration;
                            int stageModelEndIndex = AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex + AgeBasedStages[stageIndex].AgeBasedStageDuration - 1;
                            // The duration is trimmed only when the stage starts at or before
                            // finalModelIndex and ends after it; e.g. start 7, duration 3 and
                            // finalModelIndex 8 give end 9, so durationToUse is 2.
                            if (AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex <= finalModelIndex && stageModelEndIndex > finalModelIndex)  // and not an entire stage collapsed into 1 projection interval (to the left)
                            {
                                durationToUse = finalModelIndex - AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex + 1;
                            }
                            if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                            {
                                AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(finalModelLx / AgeBasedStages[stageIndex].Lx, 1d / (double)durationToUse));
                            }
                            else
                            {
                                AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(finalModelMidLx / AgeBasedStages[stageIndex].midLx, 1d / (double)durationToUse));
                            }
                        }
                    }
                    else if (BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    {
                        AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(AgeBasedStages[stageIndex + 1].Lx / AgeBasedStages[stageIndex].Lx, 1d / (double)AgeBasedStages[stageIndex].AgeBasedStageDuration));
                    }
                    else
                    {
                        AgeBasedStages[stageIndex].UpdateField("SurvivalPerProjectionInterval", Math.Pow(AgeBasedStages[stageIndex + 1].midLx / AgeBasedStages[stageIndex].midLx, 1d / (double)AgeBasedStages[stageIndex].AgeBasedStageDuration));
                    }
                }
            }

            // age-based stage fecundity sums
            for (int stageIndex = low; stageIndex <= high; stageIndex++)
            {
                // Stage Mx becomes the total model Mx over the stage's ages, unless the user
                // edited it; only the stage range picked above is re-summed.
                int modelAgeIndex = AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex + AgeBasedStages[stageIndex].AgeBasedStageDuration - 1;

                // fecundity rate sums
                if (!AgeBasedStages[stageIndex].ValueEdited(DemoEnums.VariableModified.Mx))  // if edited by user, we are changing the Mx values in the age-based stage table
                {
                    double stageSum = 0;
                    for (int i = AgeBasedStages[stageIndex].AgeBasedStageModelStartIndex; i <= modelAgeIndex; i++)
                    {
                        stageSum += modelMx[i];
                    }
                    AgeBasedStages[stageIndex].UpdateField("Mx", stageSum);
                }
            }

            UpdateProjectionMatrix();
        }

        /// <summary>
        /// After a user edit of one stage, Px changes cascade start-of-stage survivorship to all
        /// later stages and Mx changes refresh the stage's total fecundity; any other field only
        /// triggers the matrix rebuild.
        /// </summary>
        public void UpdateAgeBasedStagesAfterEdit(int stageIndex, DemoEnums.VariableModified field)
        {
            if (field == DemoEnums.VariableModified.Px)
            {
                // A survival edited to near zero forces zero survival, recorded as a Px change, on
                // every later stage except the last, since the loop stops one short of the end.
                if (AgeBasedStages[stageIndex].SurvivalPerProjectionInterval < 1e-10)
                {
                    // ensure there is no survival in later projection intervals
                    for (int i = stageIndex + 1; i < AgeBasedStages.Count - 1; i++)
                    {
                        if (AgeBasedStages[i].SurvivalPerProjectionInterval > 1e-10)
                        {
                            AgeBasedStages[i].RecordChange(DemoEnums.VariableModified.Px, AgeBasedStages[i].SurvivalPerProjectionInterval, 0);
                            AgeBasedStages[i].UpdateField("SurvivalPerProjectionInterval", 0d);
                        }
                    }
                }

                // Each later stage's Lx and midLx are the previous stage's values times its
                // survival raised to its duration; e.g. survival 0.9 over 2 intervals and previous
                // Lx 0.5 give 0.405.
                for (int i = stageIndex + 1; i < AgeBasedStages.Count; i++)
                {
                    double survivalRateToUseMid = AgeBasedStages[i - 1].SurvivalPerProjectionInterval;
                    for (int j = 1; j < AgeBasedStages[i - 1].AgeBasedStageDuration; j++)
                    {
                        survivalRateToUseMid = survivalRateToUseMid * AgeBasedStages[i - 1].SurvivalPerProjectionInterval;
                    }
                    AgeBasedStages[i].UpdateField("Lx", AgeBasedStages[i - 1].Lx * survivalRateToUseMid);
                    AgeBasedStages[i].UpdateField("midLx", AgeBasedStages[i - 1].midLx * survivalRateToUseMid);
                }
            }

            if (field == DemoEnums.VariableModified.Mx)
            {
                // fecundity rate sums
                double sum = 0;
                // The total is the per-interval Mx times the duration, e.g. 0.3 over 3 intervals
                // gives 0.9.
                for (int i = 0; i < AgeBasedStages[stageIndex].AgeBasedStageDuration; i++)
                {
                    sum += (AgeBasedStages[stageIndex].MxPerProjectionInterval);
                }
                AgeBasedStages[stageIndex].UpdateField("Mx", sum);
            }
            UpdateProjectionMatrix();
        }

        // called when importing age-based stage table
        // reads stage labels, starting age days and durations of each age-based stage
        public bool ReadAgeBasedStageDefinitionsFromDatFile(string filename, string workingFolder, LifeTableType model, bool newImport)
        {  // read age-based stage table, this method does not adjust model life table
            // A file that cannot be opened shows a warning and returns false without changing the
            // stages.
            StreamReader input;
            try { input = new StreamReader(filename); }
            catch { new PMxCoreData.PMxWarning(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table file cannot be read.")).DisplayMessage(); return false; }

            try
            {
                // The first line must be exactly the header; a missing line reads as null and
                // fails the same test.
                if (input.ReadLine() != "AgeBasedStages")
                {
                    String message = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Selected file is not an age-based stage table - file not read.");
                    PMxCoreData.PMxWarning warning = new PMxCoreData.PMxWarning(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Importing Age-Based Stage Definitions"), message);
                    warning.DisplayMessage();
                    return false;
                }
                // Layout read below: two skipped lines, the stage count, five skipped lines, then
                // per stage one skipped line, label, one skipped line, starting age in days,
                // duration in model age classes, sixteen skipped lines, and a row count followed
                // by four lines per row.
                for (int i = 1; i <= 2; i++)
                {
                    input.ReadLine();
                }
                int nAgeBasedStages = System.Convert.ToInt32(input.ReadLine());
                for (int i = 1; i <= 5; i++)
                {
                    input.ReadLine();
                }
                List<int> startingAgeDays = new List<int>();
                List<int> durationInModel = new List<int>();
                List<String> ageBasedStageLabels = new List<String>();
                for (int k = 0; k < nAgeBasedStages; k++)
                {
                    input.ReadLine();
                    ageBasedStageLabels.Add(input.ReadLine());
                    input.ReadLine();
                    startingAgeDays.Add(System.Convert.ToInt32(input.ReadLine()));
                    durationInModel.Add(System.Convert.ToInt32(input.ReadLine()));
                    for (int j = 1; j <= 16; j++)
                    {
                        input.ReadLine();
                    }
                    int tempRows = System.Convert.ToInt32(input.ReadLine());
                    for (int j = 0; j < tempRows; j++)
                    {
                        for (int i = 1; i <= 4; i++)
                        {
                            input.ReadLine();
                        }
                    }
                }

                // On a new import the stage durations must add up to the model's number of age
                // classes, otherwise a warning explains the required count and nothing changes.
                if (newImport && durationInModel.Sum() != model.NumberAgeClasses)
                {
                    String message = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table is not compatible with the current Model Life Table.");
                    message = message + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(" A total of ");
                    message = message + durationInModel.Sum().ToString();
                    message = message + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(" age classes (including the 0 age class) are required to use these stage definitions.");
                    message = message + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(" Please either import a Model Life Table with the required number of age classes or add age classes to the existing Model Life Table on the Settings tab.");
                    PMxCoreData.PMxWarning warning = new PMxCoreData.PMxWarning(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Importing Age-Based Stage Table"), message);
                    warning.DisplayMessage();
                    return false;
                }

                // after reading ages define an AgeBasedStageContainer, then sum values from one age-based stage to the next
                AgeBasedStageContainer importedAgeBasedStages = new AgeBasedStageContainer(this.Sex, model, durationInModel.Sum());
                for (int i = 0; i < nAgeBasedStages; i++)
                {
                    // Merging in order shifts later stages left, so index i + duration - 1 names
                    // the right span; e.g. durations 1, 3, 2 merge 0..0, then 1..3, then 2..3 of
                    // the shrunk list. Each call also rebuilds the temporary container's matrix.
                    importedAgeBasedStages.GenerateAgeBasedStage(i, i + durationInModel[i] - 1); // collapses the model stages into the age-based stages
                    importedAgeBasedStages.AgeBasedStages[i].StageLabel = ageBasedStageLabels[i];

                }
                // Only the stage list is taken over; the temporary container's Lambda, R0 and
                // ProjectionMatrix are not copied here.
                AgeBasedStages = importedAgeBasedStages.AgeBasedStages;

                // The first stage's fecundity is forced to zero as at construction, here clearing
                // the stage Mx total as well.
                if (AgeBasedStages[0].MxPerProjectionInterval > 1e-10)
                {
                    AgeBasedStages[0].RecordChange(DemoEnums.VariableModified.Mx, AgeBasedStages[0].MxPerProjectionInterval, 0);
                    AgeBasedStages[0].UpdateField("MxPerProjectionInterval", 0d);
                    AgeBasedStages[0].UpdateField("Mx", 0d);
                }


                input.Close();
            }
            catch
            {
                // Any read or parse failure after opening, such as a non-numeric count, shows this
                // warning and returns false.
                PMxCoreData.PMxWarning warning = new PMxCoreData.PMxWarning(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Importing Age-Based Stage Table"), PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table file cannot be read."));
                warning.DisplayMessage();
                return false;
            }

            if (newImport)  // only when first importing the age-based stage definitions
            {
                // The stage definitions are written out only on a first import, after the read
                // succeeded.
                WriteAgeBasedStagesToDatFile(filename, workingFolder); // write age definitions upon first import.
            }
            return true;
        }

        public int GetStageFromAge(int ageDays, DemographyType demographyProject)
        {
            int index = 0;
            // Converts days to a model age-class index by truncation; e.g. 800 days with 365 days
            // per class gives 2.
            int age = (int)((double)ageDays / demographyProject.DemoAssumptions.GetUDACDurationUnitsDays());
            // Returns the first stage whose last model age is at or beyond that index; durations
            // 1, 3 put index 2 in stage 1. An age past every stage returns the stage count.
            for (index = 0; index < AgeBasedStages.Count; index++)
            {
                if (age <= AgeBasedStages[index].AgeBasedStageModelStartIndex + AgeBasedStages[index].AgeBasedStageDuration - 1)
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// RiskFecundity-weighted mean of per-interval Mx over stages with Mx above 1e-10, each
        /// counted once per interval of its duration; e.g. Mx 0.4, weight 10, duration 2 and Mx
        /// 0.8, weight 5, duration 1 give 12 / 25 = 0.48. Returns 0 when the weights add to
        /// nothing.
        /// </summary>
        public double GetAverageMx()
        {
            double MxMult = 0;
            double LxMul = 0;
            double retVal;

            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                if (AgeBasedStages[i].MxPerProjectionInterval > 1e-10)
                {
                    for (int j = 1; j <= AgeBasedStages[i].AgeBasedStageDuration; j++)
                    {
                        MxMult += (AgeBasedStages[i].MxPerProjectionInterval * AgeBasedStages[i].RiskFecundity);
                        LxMul += AgeBasedStages[i].RiskFecundity;
                    }
                }
            }

            retVal = 0;
            if (LxMul > 0)
            {
                retVal = (MxMult / LxMul);
            }
            return retVal;
        }

        /// <summary>
        /// Largest per-interval Mx across stages; 0 when no stage has a positive value.
        /// </summary>
        public double GetMaxMxPerProjectionInterval()
        {
            double retVal = 0;

            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                if (AgeBasedStages[i].MxPerProjectionInterval > retVal)
                {
                    retVal = AgeBasedStages[i].MxPerProjectionInterval;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same weighting over the inclusive range start to end, but stages with zero Mx are
        /// included and pull the mean down; indices are not bounds-checked.
        /// </summary>
        public double GetAverageMx(int start, int end)
        {
            double MxMult = 0;
            double LxMul = 0;
            double retVal;

            for (int i = start; i <= end; i++)
            {
                for (int j = 1; j <= AgeBasedStages[i].AgeBasedStageDuration; j++)
                {
                    MxMult += (AgeBasedStages[i].MxPerProjectionInterval * AgeBasedStages[i].RiskFecundity);
                    LxMul += AgeBasedStages[i].RiskFecundity;
                }
            }

            retVal = 0;
            if (LxMul > 0)
            {
                retVal = (MxMult / LxMul);
            }
            return retVal;
        }

        /// <summary>
        /// Duration-weighted mean of fecundity risk for "Mx" or mortality risk for "Qx"; e.g.
        /// durations 1 and 3 with risks 2 and 6 give (2 + 18) / 4 = 5. Any other type gives 0, and
        /// an empty range gives 0 / 0, which is NaN.
        /// </summary>
        public double GetAverageRisk(int start, int end, string type)
        {
            double sum = 0;
            double count = 0;

            for (int i = start; i <= end; i++)
            {
                count += AgeBasedStages[i].AgeBasedStageDuration;
                for (int j = 1; j <= AgeBasedStages[i].AgeBasedStageDuration; j++)
                {
                    if (type == "Mx")
                    {
                        sum += AgeBasedStages[i].RiskFecundity;
                    }
                    else if (type == "Qx")
                    {
                        sum += AgeBasedStages[i].RiskMortality;
                    }
                }
            }
            return sum / count;
        }

        /// <summary>
        /// Index of the first stage with positive per-interval Mx, or -1 if none.
        /// </summary>
        public int GetFirstReproductiveStage()
        {
            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                if (AgeBasedStages[i].MxPerProjectionInterval > 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the last stage with positive per-interval Mx, or -1 if none.
        /// </summary>
        public int GetLastReproductiveStage()
        {
            for (int i = AgeBasedStages.Count - 1; i >= 0; i--)
            {
                if (AgeBasedStages[i].MxPerProjectionInterval > 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Expands stages into one survivorship point per projection interval and linearly
        /// interpolates the age at which survivorship first falls below findLx, returned in the
        /// given unit; returns -1 if it never does.
        /// </summary>
        public double GetAgeForLx(double findLx, AgeClassUnitType unit)
        {
            List<double> LxByDay = new List<double>();
            List<double> AgeByDay = new List<double>();

            // Interval length comes from the first two stages, so at least two are needed; e.g.
            // AgeDays 0 and 365 with first-stage duration 1 give 365 days.
            double stageDays = (AgeBasedStages[1].AgeDays - AgeBasedStages[0].AgeDays) / AgeBasedStages[0].AgeBasedStageDuration;

            for (int i = 0; i < AgeBasedStages.Count; i++)
            {
                LxByDay.Add(AgeBasedStages[i].Lx);
                AgeByDay.Add(AgeBasedStages[i].AgeDays);
                for (int j = 2; j <= AgeBasedStages[i].AgeBasedStageDuration; j++)
                {
                    LxByDay.Add(LxByDay[LxByDay.Count - 1] * AgeBasedStages[i].SurvivalPerProjectionInterval);
                    AgeByDay.Add(AgeByDay[AgeByDay.Count - 1] + stageDays);
                }
            }

            for (int i = 1; i < LxByDay.Count; i++)
            {
                // Example: Lx 1.0, 0.6, 0.3 at days 0, 365, 730 and findLx 0.5 stop at the third
                // point; (0.6 - 0.5) / 0.3 = 1/3 of 365 days added to 365 gives about 486.7 days,
                // then divided by the days per unit.
                if (LxByDay[i] < findLx)
                {
                    double yDiff = (LxByDay[i - 1] - LxByDay[i]);
                    double xDiff = AgeByDay[i] - AgeByDay[i - 1];

                    // Later points are reached only after the previous one was at least findLx, so
                    // this guard can trip only at the first step, when the first point is already
                    // below findLx and the second is not lower.
                    if (yDiff <= 0)
                    {
                        throw new Exception("Demography.GetMedianLEFailed");
                    }

                    double percDiff = (LxByDay[i - 1] - findLx) / yDiff;
                    return (AgeByDay[i - 1] + percDiff * xDiff) / PMxCoreData.PMxDates.ConvertUnitToDays(unit);
                }
            }

            return -1;
        }

        /// <summary>
        /// Deaths from the start of stage start to just past stage end, divided by a survivorship
        /// sum that adds each stage's start Lx and the Lx at its last age; negative indices are
        /// clamped to 0 and an invalid range returns 0.
        /// </summary>
        public double GetAverageMortality(int start, int end)
        {
            start = Math.Max(start, 0);
            end = Math.Max(end, 0);
            if (start > AgeBasedStages.Count - 1 || end > AgeBasedStages.Count - 1 || end < start)
            {
                return 0;
            }
            double LxCountSum = 0;
            for (int i = start; i <= end; i++)
            {
                LxCountSum += AgeBasedStages[i].Lx; // starting age
                double survValue = AgeBasedStages[i].Lx;
                // The Lx at the stage's last age is its start Lx times survival raised to duration
                // minus 1; for a single-age stage the start Lx is therefore counted twice.
                for (int j = 1; j < AgeBasedStages[i].AgeBasedStageDuration; j++)
                {
                    survValue = survValue * AgeBasedStages[i].SurvivalPerProjectionInterval;
                }
                LxCountSum += survValue;  // final age from survArray
            }

            double deaths = 0;
            // When the range ends at the last stage, survivors are measured at that stage's last
            // age since no later stage exists; otherwise the next stage's start Lx is used, e.g.
            // Lx 1, survival 0.8, duration 2 and next Lx 0.64 give (1 - 0.64) / 1.8 = 0.2.
            if (end == AgeBasedStages.Count - 1)
            {
                double survValue = AgeBasedStages[end].Lx;
                for (int j = 1; j < AgeBasedStages[end].AgeBasedStageDuration; j++)
                {
                    survValue = survValue * AgeBasedStages[end].SurvivalPerProjectionInterval;
                }
                deaths = (AgeBasedStages[start].Lx - survValue) / LxCountSum;
            }
            else
            {
                deaths = (AgeBasedStages[start].Lx - AgeBasedStages[end + 1].Lx) / LxCountSum;
            }

            return deaths;
        }
    }
}
