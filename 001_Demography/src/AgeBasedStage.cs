/*
 * Models one stage of an age-based stage model. A stage is built in one of two ways: it is read
 * field by field from a saved text stream, or it is built from one row of a life table. When built
 * from a row, it copies that row's rates and counts and derives survival per projection interval.
 * The matrix, reproductive value and contribution fields start at zero until a caller sets them
 * through UpdateField. A stage can span several age classes through its duration, which feeds Px
 * and the age-class label. Edits are logged as TableChange entries with readable text, and
 * ValueEdited searches that log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PMxCoreData;

namespace Demography
{
    public class AgeBasedStage
    {
        int stageIndex;//row in life table
        string stageLabel;
        public int StageIndex { get { return stageIndex; } set { stageIndex = value; } }//row or group number
        public string StageLabel { get { return stageLabel; } set { stageLabel = value; } }

        /// <summary>
        /// A single-class stage shows just its start index, while start 3 with duration 4 gives "3
        /// - 6".
        /// </summary>
        public string AgeClassLabel
        {
            get
            {
                string sal = AgeBasedStageModelStartIndex.ToString();
                if (AgeBasedStageDuration > 1)
                    sal = AgeBasedStageModelStartIndex.ToString() + " - " + (AgeBasedStageModelStartIndex + AgeBasedStageDuration - 1).ToString();

                return sal;
            }
        }

        public double AgeDays { get; private set; }
        /// <summary>
        /// The first age class the stage covers; together with the duration this sets the covered
        /// range.
        /// </summary>
        public int AgeBasedStageModelStartIndex { get; private set; }
        public int AgeBasedStageDuration { get; private set; }

        /// <summary>
        /// These three values are only ever set from a file or through UpdateField.
        /// </summary>
        public double SxMatrix { get; private set; }
        public double GxMatrix { get; private set; }
        public double FxMatrix { get; private set; }
        public double SurvivalPerProjectionInterval { get; private set; }
        public double MxPerProjectionInterval { get; private set; }

        /// <summary>
        /// Complement of Px, for example 0.19 when Px is 0.81.
        /// </summary>
        public double Qx { get { return 1 - Px; } }
        /// <summary>
        /// Survival across the whole stage: the per-interval survival raised to the number of age
        /// classes, so 0.9 over duration 2 gives 0.81.
        /// </summary>
        public double Px { get { return Math.Pow(SurvivalPerProjectionInterval, AgeBasedStageDuration); } }

        public double Mx { get; private set; }//mortality for age class
        public double Lx { get; private set; }//survivorship at beginning of interval
        public double midLx { get; private set; }//survivorship at middle of interval
        public double Vx { get; private set; }//reprod value
        public double Ex { get; private set; }//avg reprod value
        public double Cx { get; private set; }//contribution, p186 from kreeger04

        public double RiskMortality { get; private set; }//killing from other age classes, density independent, weibull
        public double RiskFecundity { get; private set; }//killing from other age classes

        public double Births { get; private set; }
        public double Deaths { get; private set; }
        public double BirthsToUnkAgeParents { get; private set; }

        /// <summary>
        /// Log of edits to this stage's values, filled by RecordChange or read from the file.
        /// </summary>
        public List<TableChange> Changes { get; private set; }

        /// <summary>
        /// A null life table means the stage is read from the stream; otherwise rowIndex selects
        /// the life-table row to copy, and the stream is not read.
        /// </summary>
        public AgeBasedStage(int rowIndex, LifeTableType ltToCopy, StreamReader sr)
        {
            if (ltToCopy == null)//then opening from file
            {
                try
                {
                    // Each value sits on its own line, and the stream must list the fields in
                    // exactly this order.
                    this.StageIndex = Convert.ToInt32(sr.ReadLine());
                    this.StageLabel = sr.ReadLine();

                    // AgeDays is read as a double, so a saved value may have a fraction.
                    this.AgeDays = Convert.ToDouble(sr.ReadLine());
                    this.AgeBasedStageModelStartIndex = Convert.ToInt32(sr.ReadLine());
                    this.AgeBasedStageDuration = Convert.ToInt32(sr.ReadLine());

                    this.SxMatrix = Convert.ToDouble(sr.ReadLine());
                    this.GxMatrix = Convert.ToDouble(sr.ReadLine());
                    this.FxMatrix = Convert.ToDouble(sr.ReadLine());
                    this.SurvivalPerProjectionInterval = Convert.ToDouble(sr.ReadLine());
                    this.MxPerProjectionInterval = Convert.ToDouble(sr.ReadLine());

                    this.Mx = Convert.ToDouble(sr.ReadLine());
                    this.Lx = Convert.ToDouble(sr.ReadLine());
                    this.midLx = Convert.ToDouble(sr.ReadLine());
                    this.Vx = Convert.ToDouble(sr.ReadLine());
                    this.Ex = Convert.ToDouble(sr.ReadLine());
                    this.Cx = Convert.ToDouble(sr.ReadLine());
                    this.RiskMortality = Convert.ToDouble(sr.ReadLine());
                    this.RiskFecundity = Convert.ToDouble(sr.ReadLine());

                    this.Births = Convert.ToDouble(sr.ReadLine());
                    this.Deaths = Convert.ToDouble(sr.ReadLine());
                    this.BirthsToUnkAgeParents = Convert.ToDouble(sr.ReadLine());

                    Changes = new List<TableChange>();
                    // A count line comes first, followed by four lines per change: the variable as
                    // an enum integer, the old value, the new value and the text.
                    int total = Convert.ToInt32(sr.ReadLine());
                    for (int i = 0; i < total; i++)
                    {
                        TableChange chg = new TableChange();
                        chg.variable = (DemoEnums.VariableModified)(Convert.ToInt32(sr.ReadLine()));
                        chg.from = Convert.ToDouble(sr.ReadLine());
                        chg.to = Convert.ToDouble(sr.ReadLine());
                        chg.text = sr.ReadLine();
                        Changes.Add(chg);
                    }
                }
                catch
                {
                    // Any conversion or read failure shows this warning and is not rethrown;
                    // fields read before the failure keep their values and the rest stay at
                    // defaults.
                    PMxWarning pMxWarning = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Failed to create age-based stage from file."));
                    pMxWarning.DisplayMessage();
                }
            }
            else//copying from life table
            {
                this.StageIndex = rowIndex;
                // The label is one-based, so row 0 becomes "stage 1".
                this.StageLabel = "stage " + (rowIndex + 1).ToString();

                this.AgeDays = ltToCopy.AgeDays[rowIndex];
                // A stage copied from a life table starts out covering only its own row's age
                // class.
                this.AgeBasedStageModelStartIndex = rowIndex;
                this.AgeBasedStageDuration = 1;

                this.Mx = ltToCopy.Mx[rowIndex];
                this.Lx = ltToCopy.Lx[rowIndex];
                this.midLx = ltToCopy.LMidx[rowIndex];
                this.RiskMortality = ltToCopy.RiskMortality[rowIndex];
                this.RiskFecundity = ltToCopy.RiskFecundity[rowIndex];

                this.Births = ltToCopy.Births[rowIndex];
                this.Deaths = ltToCopy.Deaths[rowIndex];
                this.BirthsToUnkAgeParents = ltToCopy.BirthsToUnkAgeParents[rowIndex];

                this.Changes = new List<TableChange>();

                // The last row, or a row with near-zero midpoint survivorship, survives to no
                // further stage; a nonzero original Px is logged as changed to 0. Otherwise, pulse
                // births use the row's Px, and flow births use the ratio of the next midpoint
                // survivorship to this one, for example 0.6 over 0.8 gives 0.75. The near-zero
                // test also keeps that division away from a zero denominator.
                if (rowIndex == ltToCopy.Lx.Count - 1 || this.midLx < 1e-10)//terminal stage
                {
                    this.SurvivalPerProjectionInterval = 0;//instead of using Px from orig LT
                    if (ltToCopy.Px[rowIndex] > 1e-10)
                        RecordChange(DemoEnums.VariableModified.Px, ltToCopy.Px[rowIndex], 0.0);
                }
                else if (ltToCopy.Assumptions.BirthFlowType == DemoEnums.BirthFlowType.Pulse)
                    this.SurvivalPerProjectionInterval = ltToCopy.Px[rowIndex];
                else SurvivalPerProjectionInterval = ltToCopy.LMidx[rowIndex + 1] / this.midLx;
                this.MxPerProjectionInterval = this.Mx;

                // Derived values start at zero and are filled later through UpdateField.
                this.Cx = 0;
                this.Vx = 0;
                this.Ex = 0;
                this.SxMatrix = 0;
                this.GxMatrix = 0;
                this.FxMatrix = 0;
            }
        }

        /// <summary>
        /// Adds to the duration rather than setting it, so passing 2 to a one-class stage makes it
        /// span three classes and changes Px and the label.
        /// </summary>
        public void UpdateAgeClassDuration(int value)
        {
            AgeBasedStageDuration += value;
        }

        /// <summary>
        /// Matches field names exactly and case-sensitively; an unknown name changes nothing, and
        /// no TableChange is recorded.
        /// </summary>
        public void UpdateField(string field, double value)
        {
            if (field == "Mx")
                this.Mx = value;
            if (field == "Lx")
                this.Lx = value;
            if (field == "midLx")
                this.midLx = value;
            if (field == "Vx")
                this.Vx = value;
            if (field == "Ex")
                this.Ex = value;
            if (field == "Cx")
                this.Cx = value;
            if (field == "RiskMortality")
                this.RiskMortality = value;
            if (field == "RiskFecundity")
                this.RiskFecundity = value;
            if (field == "Births")
                this.Births = value;
            if (field == "Deaths")
                this.Deaths = value;
            if (field == "BirthsToUnkAgeParents")
                this.BirthsToUnkAgeParents = value;
            if (field == "SxMatrix")
                this.SxMatrix = value;
            if (field == "GxMatrix")
                this.GxMatrix = value;
            if (field == "FxMatrix")
                this.FxMatrix = value;
            if (field == "SurvivalPerProjectionInterval")
                this.SurvivalPerProjectionInterval = value;
            if (field == "MxPerProjectionInterval")
                this.MxPerProjectionInterval = value;
        }

        /// <summary>
        /// One logged edit: which variable changed, its old and new values, and a readable
        /// description.
        /// </summary>
        public struct TableChange
        {
            public DemoEnums.VariableModified variable;
            public double from;
            public double to;
            public string text;
        }

        /// <summary>
        /// Stage-description edits get a fixed looked-up phrase. Other edits combine the variable
        /// name, looked-up phrases, the age-class range and both values printed to four decimals.
        /// </summary>
        public void RecordChange(DemoEnums.VariableModified var, double from, double to)
        {
            TableChange tempChange = new TableChange();
            tempChange.variable = var;
            tempChange.from = from;
            tempChange.to = to;
            if (var == DemoEnums.VariableModified.StageDescription)
                tempChange.text = PMxWarning.StringLibrary.LookupValueFromKey("stage description was modified");
            else tempChange.text = var.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("for stage comprised of age classes") + " " + AgeClassLabel + " " + PMxWarning.StringLibrary.LookupValueFromKey("changed from") + " " + from.ToString("0.0000") + " " + PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + to.ToString("0.0000");
            Changes.Add(tempChange);
        }

        /// <summary>
        /// True if any logged change concerns that variable; the loop stops at the first match and
        /// reads Changes, so the list must exist.
        /// </summary>
        public bool ValueEdited(DemoEnums.VariableModified value)
        {
            bool edited = false;
            for (int i = 0; i < Changes.Count; i++)
                if (Changes[i].variable == value)
                {
                    edited = true;
                    break;
                }
            return edited;
        }
    }
}
