using System;
using System.Collections.Generic;


namespace Demography
{
    /// <summary>
    /// Settings for harvest, supplementation and removal planning, held per age class and sex.
    /// Applying or removing them rebuilds the owning DemographyType's age structure.
    /// </summary>
    public class HarvestSupplement
    {
        #region Harvest Supplementation
        /// <summary>
        /// Indicates whether harvest supplementation is to be employed (true) or ignored(false)
        /// </summary>
        private bool m_HS_Active;

        /// <summary>
        /// An array of NAge values.  These values indicate the intensity of harvest supplementation (or removal)
        /// that is to be applied to males of a given age class.  If this is simply a supplementation or a removal,
        /// the m_Harvest array simply holds the values (+ or -).  However, if the m_Harvest supplementation is
        /// randomly allocated based on proportions, then the highest value is 1 (i.e., supplement with all young)
        /// to 0 (do not supplement any). 
        /// </summary>
        private List<double> m_HS_Males;
        private List<double> m_HS_Females;

        /// <summary>
        /// An NAge array holding the operational values of supplementation for males or females that
        /// are to be actually used in the scaled age structure.
        /// </summary>
        private List<double> m_HS_OperationalMales;
        private List<double> m_HS_OperationalFemales;

        /// <summary>
        /// The time postion of the scaled age structure.  When currTime == m_HarvesStartTime, harvest supplementation starts.
        /// </summary>
        private int m_HS_StartTime;

        /// <summary>
        /// When currTime is greater than or equal to m_HarvestEndTime, harvest supplementation ends.
        /// </summary>
        private int m_HS_EndTime;

        /// <summary>
        /// Indicates the how frequently the harvest supplementation should be applied given the timing of the supplementation.
        /// </summary>
        private int m_HS_Interval;

        /// <summary>
        /// Used in conjunction with "no. individuals to be supplemented" (m_HarvestSupplement values) if the supplement is to be
        /// applied to individuals within a given age bin chosen at random (with replacement in terms of theoretical individuals).
        /// </summary>
        private bool m_HS_IsProportion;

        /// <summary>
        /// Add is either "1" (i.e. + for adding individuals) or is "-1" (i.e.  - for subtracting) or ignore (0). 
        /// </summary>
        private DemoEnums.HarvestSupplement m_HS_Type;

        /// <summary>
        /// If TRUE, the reproduction plan (i.e. age structure, parameter estimates for the repro plan)
        /// is done after harvest supplementation has occurred.  This would indicate that the population is expected
        /// to "grow" by the number of individuals supplemented on the average.
        /// </summary>
        private bool m_HS_ApplyToReproPlan;
        #endregion

        #region Removal Planning
        private bool m_RP_Active;

        /// <summary>
        /// Holds the N - size value that the population should be maintained.
        /// </summary>
        private double m_RP_KeepPopAtSize;

        /// <summary>
        /// Holds the lambda value.
        /// </summary>
        private double m_RP_MaintainLambdaAt;
        private List<double> m_RP_MalesPropRemove;
        private List<double> m_RP_FemalesPropRemove;
        private List<List<double>> m_RP_MalesRemoved;
        private List<List<double>> m_RP_FemalesRemoved;

        private bool m_RP_SolveForLambda;
        #endregion

        #region Public Properties
        /// <summary>
        /// This variable controls whether harvest supplementation is indicated.  If it is false, then the 
        /// supplementation routine is ignored.
        /// </summary>
        public bool HS_Active 
        { 
            get { return m_HS_Active; } 
            set { m_HS_Active = value; }
        }

        /// <summary>
        /// An NAge array indicating the number of young at certain age classes that are to be supplemented
        /// or removed during the course of a simulation.  An array of NAge values.  These values indicate the intensity of harvest supplementation (or removal)
        /// that is to be applied to males of a given age class.  If this is simply a supplementation or a removal,
        /// the m_Harvest array simply holds the values (+ or -).  However, if the m_Harvest supplementation is
        /// randomly allocated based on proportions, then the highest value is 1 (i.e., supplement with all young)
        /// to 0 (do not supplement any). 
        /// </summary>
        public List<double> HS_Males 
        {
            get { return m_HS_Males; }
            set { m_HS_Males =value; }
        }

        /// <summary>
        /// An NAge array indicating the number of young at certain age classes that are to be supplemented
        /// or removed during the course of a simulation.  An array of NAge values.  These values indicate the intensity of harvest supplementation (or removal)
        /// that is to be applied to females of a given age class.  If this is simply a supplementation or a removal,
        /// the m_Harvest array simply holds the values (+ or -).  However, if the m_Harvest supplementation is
        /// randomly allocated based on proportions, then the highest value is 1 (i.e., supplement with all young)
        /// to 0 (do not supplement any). 
        /// </summary>
        public List<double> HS_Females 
        {
            get { return m_HS_Females; }
            set { m_HS_Females= value; }
        }

        public int HS_StartTime
        {
            get { return m_HS_StartTime; }
            set { m_HS_StartTime = value; }
        }

        public int HS_EndTime 
        {
            get { return m_HS_EndTime; }
            set { m_HS_EndTime = value; }
        }

        public int HS_Interval
        {
            get { return m_HS_Interval; }
            set { m_HS_Interval = value; }
        }

        public bool HS_ApplyToReproPlan
        {
            get { return m_HS_ApplyToReproPlan; }
            set { m_HS_ApplyToReproPlan = value; }
        }

        /// <summary>
        /// Add is either "1" (i.e. + for adding individuals) or is "-1" (i.e.  - for subtracting). 
        /// </summary>
        public DemoEnums.HarvestSupplement HS_Type 
        {
            get { return m_HS_Type; }
            set { m_HS_Type = value; }
        }

        /// <summary>
        /// If true, then the harvest supplementation values in the m_HarvestMales and m_HarvestFemales are 
        /// based on proportions to be applied to individuals chosen at random by age class.
        /// </summary>
        public bool HS_IsProportion 
        {
            get { return m_HS_IsProportion; }
            set { m_HS_IsProportion = value; }
        }
        #endregion

        #region Removal Planning
        public bool RP_Active 
        {
            get { return m_RP_Active; }
            set { m_RP_Active = value; }
        }

        public double RP_KeepPopAtSize 
        {
            get { return m_RP_KeepPopAtSize; }
            set { m_RP_KeepPopAtSize = value; }
        }

        public double RP_MaintainLambdaAt
        {
            get { return m_RP_MaintainLambdaAt; }
            set { m_RP_MaintainLambdaAt = value; }
        }

        public List<double> RP_MalesPropRemove
        {
            get { return m_RP_MalesPropRemove; }
            set { m_RP_MalesPropRemove = value; }
        }

        public List<double> RP_FemalesPropRemove 
        {
            get { return m_RP_FemalesPropRemove; }
            set { m_RP_FemalesPropRemove = value; }
        }

        public List<List<double>> RP_MalesRemoved
        {
            get { return m_RP_MalesRemoved; }
            set { m_RP_MalesRemoved = value; }
        }

        public List<List<double>> RP_FemalesRemoved
        {
            get { return m_RP_FemalesRemoved; }
            set { m_RP_FemalesRemoved = value; }
        }

        public bool RP_SolveForLambda 
        {
            get { return m_RP_SolveForLambda; }
            set { m_RP_SolveForLambda = value; }
        }

        public List<double> HS_OperationalMales
        {
            get { return m_HS_OperationalMales; }
            set { m_HS_OperationalMales = value; }
        }

        public List<double> HS_OperationalFemales
        {
            get { return m_HS_OperationalFemales; }
            set { m_HS_OperationalFemales = value; }
        }
        #endregion 

        /// <summary>
        /// Sign applied to non-proportional amounts: -1 for Harvest and +1 for every other type,
        /// including any "ignore" value.
        /// </summary>
        public int iType 
        { 
            get 
            {
                int iSuppType;
                switch (m_HS_Type)
                {
                    case DemoEnums.HarvestSupplement.Harvest:
                        iSuppType = -1;
                        break;
                    default:
                        iSuppType = 1;
                        break;
                }
                return iSuppType;
            } 
        }

        private DemographyType demog;

        #region Constructor
        /// <summary>
        /// Every per-age list is sized to demog.NumberAgeClasses, and the removal tables to
        /// ProjectNUnits rows by NumberAgeClasses. Those counts must not change afterwards, or the
        /// indexed loops below go out of range.
        /// </summary>
        public HarvestSupplement(DemographyType d)
        {
            demog = d;

            m_HS_Females = new List<double>();
            m_HS_Males = new List<double>();
            m_HS_OperationalFemales = new List<double>();
            m_HS_OperationalMales = new List<double>();

            m_RP_FemalesPropRemove = new List<double>();
            m_RP_MalesPropRemove = new List<double>();
            m_RP_FemalesRemoved = new List<List<double>>();
            m_RP_MalesRemoved = new List<List<double>>();


            for (int a = 0; a < demog.NumberAgeClasses; a++)
            {
                m_HS_Males.Add(0);
                m_HS_Females.Add(0);
                m_HS_OperationalFemales.Add(0);
                m_HS_OperationalMales.Add(0);
                m_RP_MalesPropRemove.Add(0);
                m_RP_FemalesPropRemove.Add(0);
            }

            for (int a = 0; a < demog.DemoAssumptions.ProjectNUnits; a++)
            {
                m_RP_FemalesRemoved.Add(new List<double>());
                m_RP_MalesRemoved.Add(new List<double>());
            }

            for (int a = 0; a < demog.DemoAssumptions.ProjectNUnits; a++)
            {
                for (int aa = 0; aa < demog.NumberAgeClasses; aa++)
                {
                    m_RP_MalesRemoved[a].Add(0);
                    m_RP_FemalesRemoved[a].Add(0);
                }
            }
         // Default() reads demog.OverallStats and demog.AgeStructure, so the DemographyType passed
         // in must be set up before this constructor runs.
         Default();
        }
        #endregion

        /// <summary>
        /// Resets harvest values and flags but leaves removal proportions and the removed tables
        /// alone; ResetRemovalPlanning clears those.
        /// </summary>
        public void Default()
        {
            for (int a = 0; a < demog.NumberAgeClasses; a++)
            {
                m_HS_Males[a] = 0;
                m_HS_Females[a] = 0;
                m_HS_OperationalFemales[a] = 0;
                m_HS_OperationalMales[a] = 0;
            }

            m_HS_Active = false;
            m_HS_ApplyToReproPlan = false;
            m_HS_IsProportion = false;
            m_HS_StartTime = 0;
            m_HS_EndTime = 0;
            m_HS_Interval = 1;

            // Removal targets start at the current scaled lambda and population size, so a plan
            // left at its defaults keeps the population as it is.
            m_RP_MaintainLambdaAt = demog.OverallStats.Scaled_lambda;
            if (demog.AgeStructure != null)
            {
                m_RP_KeepPopAtSize = demog.AgeStructure.NTotal;
            }
            else
            {
                // With no age structure yet, the size target falls back to 1.
                m_RP_KeepPopAtSize = 1;
            }
            m_RP_SolveForLambda = false;
        }

        #region Harvest Supplementation
        /// <summary>
        /// Supplement or remove individuals at certain age classes.  if the m_IsSupplementationProportion
        /// is true, then the harvest supplementation individuals are done if individuals are chosen at random.
        /// </summary>
        private void setUpOperatingSettings()
        {
            if (m_HS_IsProportion)
            {
                //in this situation the m_HarvestMales holds the threshold values in which any numbers 
                //generated from the Uniform(0,1) will also indicate an individual is to be removed.  
                if (m_HS_Type == DemoEnums.HarvestSupplement.Supplement)
                {
                    for (int a = 0; a < m_HS_Males.Count; a++)
                    {
                        // Supplement thresholds are shifted above 1. For example, 0.3 becomes 1.3.
                        m_HS_OperationalMales[a] = m_HS_Males[a] + 1;
                        m_HS_OperationalFemales[a] = m_HS_Females[a] + 1;
                    }
                }
                else
                {
                    for (int a = 0; a < m_HS_Males.Count; a++)
                    {
                        //in this case the males are considered to be removed as below the threshold value.  If 
                        //the Unif number is above the threshold value, then they are not removed.
                        if (m_HS_Males[a] > 0)
                        {
                            // Removal keeps an individual only when the uniform draw is at or
                            // below 1 - p. For example, p = 0.25 gives 0.75. Any p >= 1 is clamped
                            // to 0.
                            m_HS_OperationalMales[a] = Math.Max(0, 1 - m_HS_Males[a]);
                        }
                        else
                        {
                            // A value of zero or below becomes threshold 1, so no individual is
                            // removed.
                            m_HS_OperationalMales[a] = 1;
                        }
                        if (m_HS_Females[a] > 0)
                        {
                            m_HS_OperationalFemales[a] = Math.Max(0, 1 - m_HS_Females[a]);
                        }
                        else
                        {
                            m_HS_OperationalFemales[a] = 1;
                        }
                    }
                }

            }
            else
            {
                //this is where the iType values are used 
                double dSuppType = (double)iType;
                for (int a = 0; a < m_HS_Males.Count; a++)
                {
                    // A plain count takes the type's sign. For example, 5 under Harvest becomes
                    // -5.
                    m_HS_OperationalMales[a] = dSuppType * m_HS_Males[a];
                    m_HS_OperationalFemales[a] = dSuppType * m_HS_Females[a];
                }
            }
        }


        public void ApplyHarvestSupplement()
        {
            // Projection with no births is switched off before the age structure is rebuilt, so
            // births are always included after applying.
            demog.DemoAssumptions.IsProjectWithNoBirths = false;
            // Operating values must be computed before CreateAgeStructure reads them.
            setUpOperatingSettings();
            m_HS_Active = true;
            demog.CreateAgeStructure();
            if (m_HS_ApplyToReproPlan)
            {
                // The repro plan is rebuilt only when asked for; otherwise it stays based on the
                // age structure from before supplementation.
                demog.ReproPlan.GetReproPlan();
            }
        }

        public void RemoveHarvestSupplement()
        {
            demog.DemoAssumptions.IsProjectWithNoBirths = false;
            m_HS_Active = false;
            setUpOperatingSettings();
            demog.CreateAgeStructure();
            // Unlike apply, this always rebuilds the repro plan, so any plan that included
            // supplementation is replaced.
            demog.ReproPlan.GetReproPlan();
            
        }

        /// <summary>
        /// Checks to see if the supplementation will occur at the currTime.
        /// </summary>
        /// <param name="t">currTime postion in the scaled age structure.</param>
        /// <returns>
        /// TRUE if the start time, end time, and interval variables all indicate that the t value
        /// is in the sequence as defined by the harvest supplementation variables.  Otherwise FALSE.
        /// </returns>
        public bool IsYearForHarvestSupplement(int t)
        {
            int iCountTime = m_HS_StartTime;
            while (iCountTime <= m_HS_EndTime)
            {
                if (t == iCountTime)
                {
                    return true;
                }
                else
                {
                    if (m_HS_Interval <= 0)
                    {
                        break;
                    }
                    iCountTime = iCountTime + m_HS_Interval;
                }
            }
            return false;
        }
        #endregion

        #region Removal Planning
        public void ApplyRemovalPlanning()
        {
            demog.DemoAssumptions.IsProjectWithNoBirths = false;
            this.m_RP_Active = true;
            demog.CreateAgeStructure();
        }

        /// <summary>
        /// Clears every removal setting, brings the targets back to the current lambda and size,
        /// and rebuilds the age structure. AgeStructure must not be null here.
        /// </summary>
        public void ResetRemovalPlanning()
        {
            demog.DemoAssumptions.IsProjectWithNoBirths = false;
            for (int a = 0; a < RP_FemalesPropRemove.Count; a++)
            {
                m_RP_FemalesPropRemove[a] = 0;
                m_RP_MalesPropRemove[a] = 0;
            }

            for (int a = 0; a < demog.DemoAssumptions.ProjectNUnits; a++)
            {
                // Assumes the removed tables still have ProjectNUnits rows; if ProjectNUnits has
                // grown since construction, indexing fails.
                List<double> MR = m_RP_MalesRemoved[a];
                List<double> FR = m_RP_FemalesRemoved[a];
                for (int aa = 0; aa < demog.NumberAgeClasses; aa++)
                {
                    MR[aa] = 0;
                    FR[aa] = 0;
                }
            }

            m_RP_SolveForLambda = false;
            m_RP_MaintainLambdaAt = demog.OverallStats.Scaled_lambda;
            m_RP_KeepPopAtSize = demog.AgeStructure.NTotal;
            m_RP_Active = false;
            demog.CreateAgeStructure();
        }
        #endregion
    }
}
