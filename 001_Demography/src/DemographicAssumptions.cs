/*
 * Holds settings for demographic work as public fields with no checks. Its helpers turn the
 * user-defined age class unit and duration into display text from the string library, or into a
 * length in days.
 */
using System;
using PMxCoreData;

namespace Demography
{
    public class DemographicAssumptions
    {
        public DemoEnums.BirthFlowType BirthFlowType;
        public int PadN;
        public PMxCoreData.AgeClassUnitType PadUnit;
        public int NSimulations;
        public PMxCoreData.AgeClassUnitType AgeReportingUnit;
        public int ProjectNUnits;
        public DemoEnums.ConfidenceInterval CI;
        public DemoEnums.AssigningSexToBirths SexOfBirths;

        public double LifeTablePropBirthMale;        
        public double ProjectionsPropBirthsMale;
        public ProbAssumptions MultParents;

        public bool AddUnknownAgedReproductionInProportion;
        public double PropUnknownSexMale;
        // user defined age class
         public AgeClassUnitType UDACUnit;
         public int UDACDuration;
        public double AverageMalePerFemaleMx;
        public int EarlyMortDays;

        /// <summary>
        /// Takes the unit's enum name, removes every trailing 's' with TrimEnd, and looks the
        /// result up as a string library key. A name ending in "ss" would lose both letters.
        /// </summary>
        public string GetUDACUnitSingular() { return (PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(UDACUnit.ToString().TrimEnd(new Char[] { 's' }))); }
        public string GetUDACInterval()
                {
                    string duration = "";
                    duration = UDACDuration.ToString() + " ";

			            // Only a duration of exactly 1 uses the singular label. Zero or negative
			            // durations use the plural, so 3 gives "3 " followed by the plural label.
			            if (UDACDuration == 1)
                        duration += GetUDACUnitSingular();
                    else 
                        duration += PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(UDACUnit.ToString()); 
			            return (duration);
		        }
        public double GetUDACDurationUnitsDays() { return (UDACDuration * DemographyType.ConvertUnitToDays(UDACUnit)); }
        /// <summary>
        /// Ignores the UDAC fields and converts the given pair instead. For example, a duration of
        /// 2 with a unit worth 7 days gives 14.
        /// </summary>
        public double GetUDACDurationUnitsDays(AgeClassUnitType unit, int duration) { return (duration * DemographyType.ConvertUnitToDays(unit)); }

        public bool IsDefaultAssumptions;
        public bool IsDetailedOutput;
        public bool IsSettingsFromFile;

        public bool IsReproPlanApplyToProjections;
        public bool IsProjectWithNoBirths;
        public ReproductivePlan.ReproPlanType ReproPlanType;

        public int MaxLambdaStartYear;
        public int MaxLambdaConsecutiveYears;
        public int MaxLambdaMinN;
        public int MaxProjectionN;

        public bool MonoeciousDemo;

        public bool AgeBasedStages;
        public bool GenericStages;
    }
}
