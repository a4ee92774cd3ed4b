/*
 * Defines the enumerations used across the demography code as types nested in one class, so other
 * code names them as DemoEnums.Name, for example DemoEnums.BirthFlowType.
 */
namespace Demography
{
    /// <summary>
    /// The class has no fields and an empty constructor, and the nested enums need no instance.
    /// </summary>
    public class DemoEnums
    {
        public DemoEnums() { }
        /// <summary>
        /// Members take integer values from their order, starting at zero, so reordering or
        /// inserting members changes the number behind any value that is stored or cast.
        /// </summary>
        public enum AgeClassReproType
        {
            Pre_Reproductive,
            Breeding_Age,
            Post_Reproductive,
            Undetermined
        }
        
        public enum AssigningSexToBirths 
        { 
          UseActualSex,
          UseProbBirthMaleForAll
        };
        
        public enum LifeTableType
        {
            Raw,
            Actual,
            Model
        }
		public enum ErrorType { Note, Warning, Critical, Fatal }
        public enum VariableModified { Px, Qx, Mx, StageDescription, Transition, Fertility }; 
        public enum CensusType { SPARKS_156, SPARKS_16, Moves, Unknown }
        public enum ConfidenceInterval { is95, is90, is75, is68 };
        public enum PRNSource { SPARKS, PopLink};
        public enum HarvestSupplement { Harvest, Supplement };
        public enum MoveSource { Sparks, ZIMS, PopLink, Exchange, Moves, Primary, PRN };
        public enum LTDetails { Qx, Mx, Risk, BTUAP, None };
        public enum LifeTableDuration { bounded, infinite };
        public enum DecimalSeperatorType { Period, Comma };
        public enum RateType {AgeClass, Qx, Px, Lx, Mx, RiskLx, RishMx, Ex, Vx, Cx };
        public enum CensusGraphType { TotalN, BySex, ByOrigin, Custom };
        public enum BirthFlowType { Pulse, Continuous };
        public enum AgeStructureContains {Imported, Selected};
        public enum StageMatrix { Transition, Fecundity, Fertility };
        public enum AgeStruFilter
		{
            Alive,
			Founder,
			WildBorn,
			CaptiveBorn,
            PotentialFounder,
            ProvenBreeder,
            UnprovenBreeder,
            GenManaged,
            Fertile,
            Sterile,
            Contracepted,
            Reproductive, 
            PostRepro,
            Subpopulation,
            Regions,
            Associations,
            Countries,
            Locations
        }
    }
}
