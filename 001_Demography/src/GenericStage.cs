/*
 * Holds one stage of a stage-structured projection model: its column of transition, Mx and
 * fertility values cut from full square matrices, the Cx, Vx and Ex values that the owning
 * container computes later, and a log of edits. UpdateList changes single entries, and
 * RecordChange adds a TableChange with readable text built from looked-up phrases. ValueEdited
 * searches that log so that recalculations can leave user edits in place.
 */
using System.Collections.Generic;
using System.Linq;

using PMxCoreData;

using MathNet.Numerics.LinearAlgebra;




namespace Demography
{
    public class GenericStage
    {
 
        #region Overall structure

        private int stageIndex;
        public int StageIndex
        {
            get { return stageIndex; }
            set { stageIndex = value; }
        }

        private string stageLabel;
        public string StageLabel
        {
            get { return stageLabel; }
            set { stageLabel = value; }
        }
        // Social Stucture
        public List<double> TransitionList { get; private set; }
        public List<double> MxList { get; private set; }
        public List<double> FertilityList { get; private set; }
        /// <summary>
        /// Both sums add up this stage's whole list, so they are totals across all destination
        /// stages.
        /// </summary>
        public double SurvivalPerProjectionInterval { get { return TransitionList.Sum(); } }
        public double MxPerProjectionInterval { get { return MxList.Sum(); } }

        /// <summary>
        /// stageIndex here is the index of the other stage in the edited entry, not the index of
        /// the stage that owns the log.
        /// </summary>
        public struct TableChange
        {
            public DemoEnums.VariableModified variable;
            public int stageIndex;
            public double from;
            public double to;
            public string text;
        }
        public double Cx { get; private set; }
        public double Vx { get; private set; }
        public double Ex { get; private set; }
        public List<TableChange> Changes { get; private set; }

        /// <summary>
        /// The stage count comes from the column count of transitions and is also used as the row
        /// count, so all three matrices must be square, share one size and have a column at
        /// stageIndex. A null fertility matrix gives all-zero fertilities. Cx, Vx and Ex stay at
        /// zero until the container sets them.
        /// </summary>
        public GenericStage(int stageIndex, string stageLabel, double[,] transitions, double[,] Mx, double[,] fertilities, List<TableChange> changes)
        {
            this.StageIndex = stageIndex;
            this.StageLabel = stageLabel;

            TransitionList = new List<double>();
            MxList = new List<double>();
            FertilityList = new List<double>();
            int numStages = transitions.GetLength(1);
            for (int i = 0; i < numStages; i++)
            {
                TransitionList.Add(transitions[i, stageIndex]);
                MxList.Add(Mx[i, stageIndex]);
                if (fertilities == null)
                {
                    FertilityList.Add(0);
                }
                else
                {
                    FertilityList.Add(fertilities[i, stageIndex]);
                }
            }



            // A supplied change list is kept and later added to, not replaced.
            if (changes == null)
            {
                Changes = new List<TableChange>();
            }
            else
            {
                this.Changes = changes;
            }
            this.Cx = 0.0;
            this.Vx = 0.0;
            this.Ex = 0.0;

        }
        #endregion

        #region Consume Table
        /// <summary>
        /// Names other than "Cx", "Vx" and "Ex" are ignored.
        /// </summary>
        public void UpdateField(string field, double value)
        {
            if (field == "Cx") { Cx = value; }
            if (field == "Vx") { Vx = value; }
            if (field == "Ex") { Ex = value; }
        }

        /// <summary>
        /// The index picks an entry in this stage's list; any variable other than the three listed
        /// changes nothing.
        /// </summary>
        public void UpdateList(DemoEnums.VariableModified var, int index, double value)
        {
            if (var == DemoEnums.VariableModified.Transition) { TransitionList[index] = value; }
            if (var == DemoEnums.VariableModified.Mx) { MxList[index] = value; }
            if (var == DemoEnums.VariableModified.Fertility) { FertilityList[index] = value; }
        }

        /// <summary>
        /// A stage description edit gets fixed text and returns at once. Transition and fertility
        /// edits get text showing both values to four decimals, so 0.5 becomes "0.5000". Any other
        /// variable, such as Mx, is logged with no text.
        /// </summary>
        public void RecordChange(DemoEnums.VariableModified var, int yIndex, string yLabel, double from, double to)
        {
            TableChange tmp = new TableChange();
            tmp.variable = var;
            tmp.stageIndex = yIndex;
            tmp.from = from;
            tmp.to = to;

            if (var == DemoEnums.VariableModified.StageDescription)
            {
                tmp.text = PMxWarning.StringLibrary.LookupValueFromKey("stage description was modified");
                Changes.Add(tmp);
                return;
            }
            if (var == DemoEnums.VariableModified.Transition)
            {
                tmp.text =
                    this.StageLabel + " " + PMxWarning.StringLibrary.LookupValueFromKey("to") + " " +
                    yLabel + " " + var.ToString() + " "+ PMxWarning.StringLibrary.LookupValueFromKey("was changed from") + " " + from.ToString("0.0000") + " " +
                        PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + to.ToString("0.0000");
            }
            if (var == DemoEnums.VariableModified.Fertility)
            {
                tmp.text =  var.ToString() +" "+ PMxWarning.StringLibrary.LookupValueFromKey("for") + " " + this.StageLabel + " " + PMxWarning.StringLibrary.LookupValueFromKey("producing") + " " +
                    yLabel + " " + PMxWarning.StringLibrary.LookupValueFromKey("was changed from") + " " + from.ToString("0.0000") + " " + 
                    PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + to.ToString("0.0000");
            }
            Changes.Add(tmp);

        }
        /// <summary>
        /// True as soon as any logged edit matches both the variable and the other stage's index.
        /// </summary>
        public bool ValueEdited(DemoEnums.VariableModified var, int yStageIndex )
        {
            bool result = false;

            for (int i = 0; i < Changes.Count; i++)
            {
                if (this.Changes[i].variable == var && this.Changes[i].stageIndex == yStageIndex)
                {
                    result = true;
                    break;
                }
            }            

            return result;
        }

        #endregion
    }
}
