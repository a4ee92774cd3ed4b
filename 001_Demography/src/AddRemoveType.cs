/*
 * Keeps the list of add/remove plans, where each plan gives per-age-class numbers of males and
 * females to add or remove over a schedule of time steps. AddRemovePlanType owns the plan list and
 * two sets of accumulators: one indexed by projection year and one indexed by age class. Adding,
 * deleting, enabling or disabling a plan runs UpdatePlan. That method zeroes the accumulators,
 * asks the shared DemographyType to rebuild its age structure and projections, and then refreshes
 * the reproductive plan. AddRemoveType holds one plan's settings, and IsYearForPlan decides
 * whether a time step falls on its schedule.
 */
using System.Collections.Generic;
namespace Demography
{
    /// <summary>
    /// AddRemoveType contains a class for a single instance of a 
    /// AddRemovePlan and a class for a plan consisting of a 
    /// list of AddRemoveTypes
    /// </summary>
    public class AddRemovePlanType
    {
        /// <summary>
        /// One entry per age class, unlike the per-year lists below.
        /// </summary>
        public List<double> MalesARCurrent, FemalesARCurrent;
        public List<double> MalesAddedRemoved, FemalesAddedRemoved; /* indexed by year */
        /// <summary>
        /// Combines both sexes' per-year lists through Tools.SumDoubleList.
        /// </summary>
        public List<double> TotalAddedRemoved()
        {
            return Tools.SumDoubleList(MalesAddedRemoved, FemalesAddedRemoved);
        }

        private List<AddRemoveType> m_Plans;
        public List<AddRemoveType> Plans { get { return m_Plans; } }
        DemographyType m_demog;
        public AddRemovePlanType(DemographyType demog)
        {
            m_demog = demog;
            m_Plans = new List<AddRemoveType>();
            MalesAddedRemoved = new List<double>();
            FemalesAddedRemoved = new List<double>();
            // Uses <= so there is one slot per year from 0 through ProjectNUnits inclusive, for
            // example 11 entries when ProjectNUnits is 10.
            for (int i = 0; i <= demog.DemoAssumptions.ProjectNUnits; i++)
            {
                MalesAddedRemoved.Add(0);
                FemalesAddedRemoved.Add(0);
            }

            MalesARCurrent = new List<double>();
            FemalesARCurrent = new List<double>();
            for (int i = 0; i < m_demog.NumberAgeClasses; i++)
            {
                MalesARCurrent.Add(0);
                FemalesARCurrent.Add(0);
            }
        }
        /// <summary>
        /// Every list change triggers a full UpdatePlan, so adding several plans recomputes
        /// projections once per plan.
        /// </summary>
        public void AddPlan(AddRemoveType plan)
        {
            m_Plans.Add(plan);
            UpdatePlan();
        }
        /// <summary>
        /// The index must refer to an existing plan, or List.RemoveAt throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void DeletePlan(int index)
        {
            m_Plans.RemoveAt(index);
            UpdatePlan();
        }
        /// <summary>
        /// Recomputes only when the state actually changes, so disabling an already inactive plan
        /// does nothing.
        /// </summary>
        public void DisablePlan(int index)
        {
            if (m_Plans[index].Active)
            {
                m_Plans[index].Active = false;
                UpdatePlan();
            }
        }
        public void EnablePlan(int index)
        {
            if (!m_Plans[index].Active)
            {
                m_Plans[index].Active = true;
                UpdatePlan();
            }
        }
        /// <summary>
        /// zeroes the add/remove totals, rebuilds the age structure,
        /// updates projections and refreshes the Reproductive Plan
        /// </summary>
        public void UpdatePlan()
        {
            // The accumulators are cleared before the rebuild so that totals from the previous
            // plan set do not remain.
            Tools.Zero(MalesAddedRemoved);
            Tools.Zero(MalesARCurrent);
            Tools.Zero(FemalesAddedRemoved);
            Tools.Zero(FemalesARCurrent);


            m_demog.CreateAgeStructure(); //reset age structure to minimize weirdness from previous 
            //adds or removes and/or changes to N0

            m_demog.UpdateProjections();

            // Runs after the projections are rebuilt.
            m_demog.ReproPlan.GetReproPlan();

        }
    }

    /// <summary>
    /// One add/remove plan: per-age-class male and female amounts, a start-to-stop schedule with a
    /// step interval, and flags for proportion mode and for use in the reproductive plan.
    /// </summary>
    public class AddRemoveType
    {
        public bool IsNewPlan;
        DemographyType m_demog;
        bool m_Active;
        List<double> m_Males, m_Females;
        int m_StartTime, m_StopTime, m_Interval;
        bool m_ApplyToReproPlan, m_IsProportion;
        string m_Name;
        public bool Active { get { return m_Active; } set { m_Active = value; } }
        public List<double> Males { get { return m_Males; } set { m_Males = value; } }
        public List<double> Females { get { return m_Females; } set { m_Females = value; } }
        public int StartTime { get { return m_StartTime; } set { m_StartTime = value; } }
        public int StopTime { get { return m_StopTime; } set { m_StopTime = value; } }
        public int Interval { get { return m_Interval; } set { m_Interval = value; } }
        public bool ApplyToReproPlan { get { return m_ApplyToReproPlan; } set { m_ApplyToReproPlan = value; } }
        public bool IsProportion { get { return m_IsProportion; } set { m_IsProportion = value; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public AddRemoveType(DemographyType d)
        {
            m_demog = d;
            IsNewPlan = true; //until set false when added to a list of Add/Removes
            m_Females = new List<double>();
            m_Males = new List<double>();
            // Both lists are sized from NumberAgeClasses when the plan is constructed.
            for (int i = 0; i < m_demog.NumberAgeClasses; i++)
            {
                m_Males.Add(0);
                m_Females.Add(0);
            }
            Default();
        }
        /// <summary>
        /// Resets amounts to zero and the schedule to start 0, stop 0, interval 1, so a default
        /// plan matches only time step 0.
        /// </summary>
        public void Default()
        {
            for (int i = 0; i < m_demog.NumberAgeClasses; i++)
            {
                m_Males[i] = 0;
                m_Females[i] = 0;
            }
            m_Active = true;
            m_ApplyToReproPlan = false;
            m_IsProportion = false;

            m_StartTime = 0;
            m_StopTime = 0;
            m_Interval = 1;
        }
        /// <summary>
        /// Walks the schedule from start to stop in steps of Interval; for start 2, stop 10 and
        /// interval 3, times 2, 5 and 8 match but 10 does not, and a stop below start matches
        /// nothing.
        /// </summary>
        public bool IsYearForPlan(int t)
        {
            for (int r = m_StartTime; r <= m_StopTime; r = r + m_Interval)
                if (t == r)
                    return true;

            return false;
        }
    }
}
