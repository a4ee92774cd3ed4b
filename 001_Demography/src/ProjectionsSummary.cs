/*
 * Gathers the result members of either a life-table projection or a stage projection into one
 * common shape, assigning each property from the source member of the same name.
 */
using System.Collections.Generic;

using PMxCoreData;
using Genetics;


namespace Demography
{
    /// <summary>
    /// simplified class to hold the summary data to save and pass to early database versions.
    /// </summary>
    public class ProjectionsSummary
    {
        /// <summary>
        /// Means are held as doubles and the lower and upper bounds as int lists, matching the
        /// types of the source members assigned below.
        /// </summary>
        public List<double> MeanNMales { get; private set; }
        public List<double> MeanNFemales { get; private set; }
        public List<double> MeanNTotal { get; private set; }
        public List<int> LowerCINMales { get; private set; }
        public List<int> UpperCINMales { get; private set; }
        public List<int> LowerCINFemales { get; private set; }
        public List<int> UpperCINFemales { get; private set; }
        public List<int> LowerCINTotal { get; private set; }
        public List<int> UpperCINTotal { get; private set; }

        /// <summary>
        /// These three values and the three probabilities below are single numbers rather than
        /// lists.
        /// </summary>
        public double MeanNNextYearTotal  { get; private set; }
        public double LowerCINNextYearTotal { get; private set; }
        public double UpperCINNextYearTotal { get; private set; }
        
        public double ProbDeclineNextYear { get; private set; }
        public double ProbIncreaseNextYear { get; private set; }
        public double ProbSameSizeNextYear  { get; private set; }
        
        public double MeanStochasticRNextYear   { get; private set; }
        public double LowerStochRNextYear   { get; private set; }
        public double UpperStochRNextYear   { get; private set; }

        public double LowerCIStochROverall  { get; private set; }
        public double UpperCIStochROverall  { get; private set; }
        public double MeanStoROverall   { get; private set; }
        public double PExtinction   { get; private set; }
        /// <summary>
        /// The three plotting lists are taken as they are from the source; yData holds one int list
        /// per entry.
        /// </summary>
        public List<double> YearsToPlot { get; private set; }
        public List<int> xData  { get; private set; }
        public List<List<int>> yData    { get; private set; }



        /// <summary>
        /// All setters are private, so these two constructors are the only places where values are
        /// set; after construction the properties cannot be reassigned.
        /// </summary>
        public ProjectionsSummary(StochasticProjections lifeTableProjections)
        {
            MeanNMales = lifeTableProjections.MeanNMales;
            MeanNFemales = lifeTableProjections.MeanNFemales;
            MeanNTotal = lifeTableProjections.MeanNTotal;
            LowerCINMales = lifeTableProjections.LowerCINMales;
            UpperCINMales = lifeTableProjections.UpperCINMales;
            LowerCINFemales = lifeTableProjections.LowerCINFemales;
            UpperCINFemales = lifeTableProjections.UpperCINFemales;
            LowerCINTotal = lifeTableProjections.LowerCINTotal;
            UpperCINTotal = lifeTableProjections.UpperCINTotal;

            MeanNNextYearTotal = lifeTableProjections.MeanNNextYearTotal;
            LowerCINNextYearTotal = lifeTableProjections.LowerCINNextYearTotal;
            UpperCINNextYearTotal = lifeTableProjections.UpperCINNextYearTotal;

            ProbDeclineNextYear = lifeTableProjections.ProbDeclineNextYear;
	        ProbIncreaseNextYear = lifeTableProjections.ProbIncreaseNextYear;
	        ProbSameSizeNextYear = lifeTableProjections.ProbSameSizeNextYear;
	        
	        MeanStochasticRNextYear = lifeTableProjections.MeanStochasticRNextYear;
	        LowerStochRNextYear = lifeTableProjections.LowerStochRNextYear;
	        UpperStochRNextYear = lifeTableProjections.UpperStochRNextYear;

	        LowerCIStochROverall = lifeTableProjections.LowerCIStochROverall;
	        UpperCIStochROverall = lifeTableProjections.UpperCIStochROverall;
	        MeanStoROverall = lifeTableProjections.MeanStoROverall;
	        PExtinction = lifeTableProjections.PExtinction;
	        YearsToPlot = lifeTableProjections.YearsToPlot;
            xData = lifeTableProjections.xData;
            yData = lifeTableProjections.yData;

        }
        /// <summary>
        /// Assigns the same members in the same order from a stage projection, so a summary has the
        /// same shape whichever kind of projection produced it.
        /// </summary>
        public ProjectionsSummary(StochasticProjectionsStages stageProjections)
        {
            MeanNMales = stageProjections.MeanNMales;
            MeanNFemales = stageProjections.MeanNFemales;
            MeanNTotal = stageProjections.MeanNTotal;
            LowerCINMales = stageProjections.LowerCINMales;
            UpperCINMales = stageProjections.UpperCINMales;
            LowerCINFemales = stageProjections.LowerCINFemales;
            UpperCINFemales = stageProjections.UpperCINFemales;
            LowerCINTotal = stageProjections.LowerCINTotal;
            UpperCINTotal = stageProjections.UpperCINTotal;

            MeanNNextYearTotal = stageProjections.MeanNNextYearTotal;
            LowerCINNextYearTotal = stageProjections.LowerCINNextYearTotal;
            UpperCINNextYearTotal = stageProjections.UpperCINNextYearTotal;

            ProbDeclineNextYear = stageProjections.ProbDeclineNextYear;
            ProbIncreaseNextYear = stageProjections.ProbIncreaseNextYear;
            ProbSameSizeNextYear = stageProjections.ProbSameSizeNextYear;

            MeanStochasticRNextYear = stageProjections.MeanStochasticRNextYear;
            LowerStochRNextYear = stageProjections.LowerStochRNextYear;
            UpperStochRNextYear = stageProjections.UpperStochRNextYear;

            LowerCIStochROverall = stageProjections.LowerCIStochROverall;
            UpperCIStochROverall = stageProjections.UpperCIStochROverall;
            MeanStoROverall = stageProjections.MeanStoROverall;
            PExtinction = stageProjections.PExtinction;
            YearsToPlot = stageProjections.YearsToPlot;
            xData = stageProjections.xData;
            yData = stageProjections.yData;

        }
    }
}
