/*
 * Builds and holds a generic stage model for one sex code: the stage columns are loaded from CSV
 * files or restored from a saved file, turned into a projection matrix, and used to derive lambda,
 * R0 and each stage's Cx, Vx and Ex. UpdateProjectionMatrix is the core step: it fills in
 * fertilities estimated from Mx and transitions where these were not imported and not edited, then
 * solves the eigen problems and the fundamental matrix. The constructor runs it once after
 * loading, and UpdateGenericStagesAfterEdit runs it again after table edits. The helper methods
 * summarise Mx and survival across stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PMxCoreData;
using Genetics;


using MathNet.Numerics.LinearAlgebra;




namespace Demography
{
    /// <summary>
    /// will contain all of the past and future versions of the staged-based social structure
    /// for a Male-Female, for Female only, or Male-only generic stage model.
    /// </summary>
    public partial class GenericStageContainer
     {

        #region overall structure 
        public readonly SexCode Sex;
        public List<GenericStage> StagesList; // has a stage for each column and row
        public int ProjectionDuration { get; private set; } // length of projection interval
        public AgeClassUnitType ProjectionUnit { get; private set; } // age clasa
        public DemoEnums.BirthFlowType BirthFlowType { get; private set; } // Birth flow timing
        public Matrix<double> ProjectionMatrix { get; private set; }
        public double Lambda  { get; private set; } // a value for this version of the social structure
        /// <summary>
        /// For example, a Lambda of 1.05 gives r of about 0.0488.
        /// </summary>
        public double r { get { return Math.Log(Lambda); }}// Growth Rate
        public double R0 { get; private set; } // Net Replacement Rate
        /// <summary>
        /// For example, an R0 of 1.5 and a Lambda of 1.1 give T = 0.4055 / 0.0953, about 4.25.
        /// </summary>
        public double T { get { return Math.Log(R0) / Math.Log(Lambda); }}// Generation length
        public bool TransitionsImported { get; private set; }
        public bool MxImported { get; private set; }
        public bool FertilitiesImported { get; private set; }
        public bool IsImported { get
            {
                if (TransitionsImported || MxImported || FertilitiesImported) { return true; }
                return false;
            } }
        /// <summary>
        /// The break leaves only the inner loop, but once result is true it stays true, so any edit
        /// other than a stage description marks the model as modified.
        /// </summary>
        public bool IsModified
        {
            get
            {
                bool result = false;
                foreach (GenericStage s in this.StagesList)
                {
                    // any change to a transition, fertility or mx occurs will show in the change,
                    // we don't record varible description changes as they don't change the outcome of things.
                    for (int i = 0; i < s.Changes.Count; i++)
                    {
                        if (s.Changes[i].variable != DemoEnums.VariableModified.StageDescription)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }
        #endregion

        #region initialize
        /// <summary>
        /// Stages must be loaded before the matrix is built, and the matrix must be built before
        /// the stages are written out. With no saved file, file name 0 is shared by both branches;
        /// Male and any other non-female code use names 1 and 2, and Female uses names 3 and 4.
        /// </summary>
        public GenericStageContainer(string filePath, Population population, SexCode sex, int projectionDuration, AgeClassUnitType projectionUnit, DemoEnums.BirthFlowType birthFlow)
        {
            this.Sex = sex;
            this.ProjectionDuration = projectionDuration;
            this.ProjectionUnit = projectionUnit;
            this.BirthFlowType = birthFlow;
            TransitionsImported = false;
            MxImported = false;
            FertilitiesImported = false;
            if (filePath == null)
            {
                // Import file Names
                if (sex != SexCode.Female)
                { InitializeStagesFromCSVFiles(population.WorkingFolder + population.StageFileNames[0], population.WorkingFolder + population.StageFileNames[1], population.WorkingFolder + population.StageFileNames[2]); }
                else
                { InitializeStagesFromCSVFiles(population.WorkingFolder + population.StageFileNames[0], population.WorkingFolder + population.StageFileNames[3], population.WorkingFolder + population.StageFileNames[4]); }
            }
            else
            {
                RestoreStagesFromDatFile(filePath);
            }

            this.UpdateProjectionMatrix(birthFlow);
            // Write stages to file
            WriteStagesToDatFile(population.WorkingFolder);
        }
        #endregion

        #region Projection
        /// <summary>
        /// Runs in a fixed order: fertilities, projection matrix, Lambda and Cx, Vx, R0, then Ex;
        /// Ex needs the inverse made for R0. Each fertility entry that was neither imported nor
        /// edited is estimated again from the current Mx and transitions, so fertilities follow
        /// edits to those values.
        /// </summary>
        private void UpdateProjectionMatrix(DemoEnums.BirthFlowType birthFlow)
        {
            ProjectionMatrix = Matrix<double>.Build.Dense(StagesList.Count, StagesList.Count, 0.0);

            // if fertilities were not imported, estimate the fertilities from the Mx (proxy for age-specific abundance) and survival transitions
            if (FertilitiesImported == false)
            {
                for (int i = 0; i < StagesList.Count; i++)
                {
                    // for every column - the stage that bears the offspring
                    for (int j = 0; j < StagesList.Count; j++)
                    {
                        // for every column - ie., each stage that will be the offspring

                        if (StagesList[i].ValueEdited(DemoEnums.VariableModified.Fertility, j) == false)
                        {// This "if" allows manual edits to the table not to be overwritten
                            // Mx + sum(surv)*Mx /2
                            double mx = StagesList[i].MxList[j];
                            // The sum weights each stage's Mx toward offspring stage j by the
                            // transition from stage i into that stage.
                            double survestX = 0;
                            for (int k = 0; k < StagesList.Count; k++)
                            {// estimate the age specific abundance for that stage and age - don't use M0 or M1
                                survestX = survestX + StagesList[i].TransitionList[k] * StagesList[k].MxList[j];
                            }
                            double fert = survestX;
                            // if continuous reproduction
                            if (birthFlow == DemoEnums.BirthFlowType.Continuous)
                            {
                                // For continuous births the estimate averages the stage's own Mx
                                // with that sum and scales it by the square root of stage j's
                                // survival. With mx 0.4, a sum of 0.3 and a survival of 0.81, fert
                                // = 0.9 × 0.35 = 0.315.
                                double mxsurvestx = (mx + survestX) / 2;
                                fert = Math.Pow(StagesList[j].SurvivalPerProjectionInterval, (0.5)) * mxsurvestx;
                            }
                            StagesList[i].UpdateList(DemoEnums.VariableModified.Fertility, j, fert);
                        }
                    }
                }
            }

            // calculate lambda 
            // Build the projection matrix
            for (int i = 0; i < StagesList.Count; i++)
            {
                for (int j = 0; j < StagesList.Count; j++)
                {
                    // Each matrix entry is the transition plus the fertility for the same pair of
                    // stages.
                    ProjectionMatrix[i, j] = StagesList[i].TransitionList[j] + StagesList[i].FertilityList[j];
                }
            }

            // Lambda
            var evdProjection = ProjectionMatrix.Evd();
            // Only the real parts of the eigenvalues are kept, and the search starts from zero, so
            // Lambda is the largest positive real part. The method throws if none is above 1e-10.
            var eigenValuesProjection = evdProjection.EigenValues.Map(x => (double)x.Real);

            double maxLambda = 0;
            int indexMaxLambda = 0;
            for (int i = 0; i < eigenValuesProjection.Count; i++)
            {
                if (eigenValuesProjection[i] > maxLambda)
                {
                    maxLambda = eigenValuesProjection[i];
                    indexMaxLambda = i;
                }
            }
            this.Lambda = maxLambda;
            if (this.Lambda < 1e-10) {
                throw new System.Exception("Demography.GenericStagesFailedToSolveForLambda");
            }
            
            // QSD
            var eigenVectorsProjection = evdProjection.EigenVectors;

            // Cx
            double ratio = 1.0 / eigenVectorsProjection[0, indexMaxLambda];
            // The dominant eigenvector is scaled so its first entry is 1 and then divided by its
            // own total, so Cx adds up to 1 whatever its sign. A vector of (2, 6, 2) becomes (1,
            // 3, 1), then 0.2, 0.6, 0.2.
            double total = 0;
            for (int i = 0; i < StagesList.Count; i++)
            {
                total = total + eigenVectorsProjection[i, indexMaxLambda] * ratio;
            }
            for (int i = 0; i < StagesList.Count; i++)
            {
                StagesList[i].UpdateField("Cx", (eigenVectorsProjection[i, indexMaxLambda] * ratio / total));
            }
            
            // Vx
            var evdProjectionTransposed = ProjectionMatrix.Transpose().Evd();
            // Vx comes from the dominant eigenvector of the transposed matrix, scaled so the first
            // stage is 1 but not divided by a total; (0.5, 1.5) becomes (1, 3).
            var eigenValuesProjectionTransposed = evdProjectionTransposed.EigenValues.Map(x => (double)x.Real);
            double maxValue = 0;
            int indexMaxValue = 0;
            for (int i = 0; i < eigenValuesProjectionTransposed.Count; i++)
            {
                if (eigenValuesProjectionTransposed[i] > maxValue)
                {
                    maxValue = eigenValuesProjectionTransposed[i];
                    indexMaxValue = i;
                }
            }
            var eigenVectorsProjectionTransposed = evdProjectionTransposed.EigenVectors;
            ratio = 1.0 / eigenVectorsProjectionTransposed[0, indexMaxValue];
            for (int i = 0; i < StagesList.Count; i++)
            {
                StagesList[i].UpdateField("Vx", eigenVectorsProjectionTransposed[i, indexMaxValue] * ratio);
            }
            // R0
            var fxEstimate = Matrix<double>.Build.DenseIdentity(StagesList.Count, StagesList.Count);
            var fx = Matrix<double>.Build.Dense(StagesList.Count, StagesList.Count, 0.0);
            var v = Matrix<double>.Build.Dense(StagesList.Count, StagesList.Count, 0.0);
            // v holds the transitions and fx the fertilities. fxEstimate is the identity, so
            // vmultiplier is I − U, whose inverse is also used for Ex. The method throws when the
            // determinant of I − U is within 1e-10 of zero, because it cannot then be inverted.
            for (int i = 0; i < StagesList.Count; i++)
            {
                for (int j = 0; j < StagesList.Count; j++)
                {
                    v[i, j] = StagesList[i].TransitionList[j];
                    fx[i, j] = StagesList[i].FertilityList[j];
                }
            }
            Matrix<double> vmultiplier = fxEstimate - v;
            var vmultiplierDeterminant = vmultiplier.Determinant();
            if (vmultiplierDeterminant < 1E-10 && vmultiplierDeterminant > -1E-10)
            {
                throw new System.Exception ("Demography.GenericStagesTransitionMatrixHasDeterminantOfZero");
            }


            var vmultiplierInverse = vmultiplier.Inverse();
            var eigenValuesR0 = (fx*vmultiplierInverse).Evd().EigenValues.Map(x => x.Real);
            // R0 is the largest positive real eigenvalue of F times the inverse of I − U; it stays
            // 0 if none is positive.
            double maxR0 = 0;
            for (int i = 0; i < eigenValuesR0.Count; i++)
            {
                if (eigenValuesR0[i] > maxR0) { maxR0 = eigenValuesR0[i]; }
            }

            this.R0 = maxR0;
                      
            // Ex
            for (int i = 0; i < StagesList.Count; i++)
            {
                // Each stage's Ex is the sum of its row of that inverse.
                double sumcolumn = 0;
                for (int j = 0; j < StagesList.Count; j++)
                {
                    // Sums the entries of the inverse of I − U.
                    sumcolumn = sumcolumn + vmultiplierInverse[i, j];
                }
                StagesList[i].UpdateField("Ex", sumcolumn);
            }
        }
        /// <summary>
        /// Returns 0 when no stage has a positive Mx total.
        /// </summary>
        public double GetMaxMxPerProjectionInterval()
        {
            double max = 0.0f;
            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StagesList[i].MxPerProjectionInterval > max) { max = StagesList[i].MxPerProjectionInterval; }
            }
            return max;
        }
        /// <summary>
        /// Only stages whose Mx total is above 1e-10 are averaged; totals of 0, 0.6 and 1.0 give
        /// 0.8. It returns 0 when no stage qualifies.
        /// </summary>
        public double GetAverageMx()
        {
            double sum = 0.0f;
            double sumDonors = 0.0f;

            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StagesList[i].MxPerProjectionInterval > 1e-10)
                {
                    sum = sum + StagesList[i].MxPerProjectionInterval;
                    sumDonors = sumDonors + 1.0;
                }
            }
            if (sumDonors > 0) { return sum / sumDonors; }
            return 0.0;
        }

        /// <summary>
        /// A stage counts as reproductive if any entry of its Mx list is above 1e-10.
        /// </summary>
        public bool StageIsReproductive(int stageIndex)
        {
            bool result = false;
            
            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StagesList[stageIndex].MxList[i] > 1e-10) { result = true; break; }
            }
            return result;
        }
        /// <summary>
        /// Gives, in ascending order and each once, every stage index that some stage produces with
        /// Mx above 1e-10.
        /// </summary>
        public List<int> ListOfOffspringTypes()
        {
            List<int> result = new List<int>();
            for (int j = 0; j < StagesList.Count; j++)
            {
                for (int i = 0; i < StagesList.Count; i++)
                {
                    if (StagesList[i].MxList[j] > 1e-10)
                    {
                        result.Add(j);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Averages one minus survival over reproductive stages; with none, the result is 0/0,
        /// which is NaN.
        /// </summary>
        public double GetAverageMortalityForBreedingStages()
        {
            double result = 0.0;
            double sum = 0.0;
            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StageIsReproductive(i))
                {
                    result = result + (1.0 - StagesList[i].SurvivalPerProjectionInterval);
                    sum++;
                }
            }
            return (result / sum);
        }
        /// <summary>
        /// Same average over non-reproductive stages, again NaN when there are none.
        /// </summary>
        public double GetAverageMortalityForNonBreedingStages()
        {
            double result = 0.0;
            double sum = 0.0;

            for (int i = 0; i < StagesList.Count; i++)
            {
                if (StageIsReproductive(i) == false)
                {
                    result = result + (1.0 - StagesList[i].SurvivalPerProjectionInterval);
                    sum++;
                }
            }
            return (result / sum);
        }

        #endregion

        #region Consume Table

        /// <summary>
        /// Edited entries are kept because the rebuild skips fertilities with a logged edit and
        /// reads the edited transitions and Mx as they are.
        /// </summary>
        public void  UpdateGenericStagesAfterEdit()
        {
            // recalculate Cx, Ex, and Vx, by rebuilding the projection matrix

            UpdateProjectionMatrix(BirthFlowType);
            
        }

        #endregion

    }
}
