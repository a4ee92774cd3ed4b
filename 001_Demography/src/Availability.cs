/*
 * Holds removal-planning settings for a DemographyType: the share of males and females to remove
 * in each age class, per-step tables of removed counts, and the targets for population size and
 * lambda. The constructor sizes every list from the demography's age-class count and projection
 * length. It then calls Default, which seeds the targets from current statistics.
 * ApplyRemovalPlanning and ResetRemovalPlanning each set Active first, then rebuild the age
 * structure, then rerun the projections, in that order.
 */
using System.Collections.Generic;

namespace Demography
{
    public class Availability
    {
        private bool m_Active;
        
        private double m_KeepPopAtSize;
        private double m_MaintainLambdaAt;

        private List<double> m_MalesPropRemove;
        private List<double> m_FemalesPropRemove;

        /// <summary>
        /// Indexed [step][ageClass]. The constructor gives ProjectNUnits + 1 rows, so steps 0
        /// through ProjectNUnits each have a row.
        /// </summary>
        private List<List<double>> m_MalesRemoved;
        private List<List<double>> m_FemalesRemoved;

        private bool m_SolveForLambda;
        /// <summary>
        /// Default does not reset this public flag; only ResetRemovalPlanning clears it.
        /// </summary>
        public bool IsUserModifiedLambda;

        private DemographyType m_demog;

        public bool Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        public double KeepPopAtSize
        {
            get { return m_KeepPopAtSize; }
            set { m_KeepPopAtSize = value; }
        }

        public double MaintainLambdaAt
        {
            get { return m_MaintainLambdaAt; }
            set { m_MaintainLambdaAt = value; }
        }

        public List<double> MalesPropRemove
        {
            get { return m_MalesPropRemove; }
            set { m_MalesPropRemove = value; }
        }

        public List<double> FemalesPropRemove
        {
            get { return m_FemalesPropRemove; }
            set { m_FemalesPropRemove = value; }
        }

        public List<List<double>> MalesRemoved
        {
            get { return m_MalesRemoved; }
            set { m_MalesRemoved = value; }
        }

        public List<List<double>> FemalesRemoved
        {
            get { return m_FemalesRemoved; }
            set { m_FemalesRemoved = value; }
        }

        public bool SolveForLambda
        {
            get { return m_SolveForLambda; }
            set { m_SolveForLambda = value; }
        }

        public Availability(DemographyType d)
        {
            m_demog = d;
            m_FemalesPropRemove = new List<double>();
            m_MalesPropRemove = new List<double>();
            m_FemalesRemoved = new List<List<double>>();
            m_MalesRemoved = new List<List<double>>();

            for (var i = 0; i < m_demog.NumberAgeClasses; i++)
            {
                m_MalesPropRemove.Add(0);
                m_FemalesPropRemove.Add(0);
            }

            for (var j = 0; j <= m_demog.DemoAssumptions.ProjectNUnits; j++)  
            {
                m_FemalesRemoved.Add(new List<double>());
                m_MalesRemoved.Add(new List<double>());
            }

            // With ProjectNUnits 10 and 5 age classes, this fills 11 rows with 5 zeros each. The
            // rows must already exist from the loop above.
            for (var i = 0; i <= m_demog.DemoAssumptions.ProjectNUnits; i++)  
                    for (var j = 0; j < m_demog.NumberAgeClasses; j++)  
                {
                    m_MalesRemoved[i].Add(0);
                    m_FemalesRemoved[i].Add(0);
                }

            // Default runs last because it reads m_demog, which must be set first. It also
            // dereferences OverallStats, so the demography needs its statistics before this
            // constructor is called.
            this.Default();
        }

        public void Default()
        {
            m_MaintainLambdaAt = m_demog.OverallStats.Scaled_lambda;
            // When no age structure exists yet, the size target falls back to 1.
            if (m_demog.AgeStructure != null)
                m_KeepPopAtSize = m_demog.AgeStructure.NTotal;
            else
                m_KeepPopAtSize = 1;
            m_SolveForLambda = false;
        }

        /// <summary>
        /// Rebuilds the age structure after setting Active, then reruns the projections, which
        /// fill in the planned removals.
        /// </summary>
        public void ApplyRemovalPlanning()
        {
            m_Active = true;

            m_demog.CreateAgeStructure();
            m_demog.UpdateProjections(); // CreateAgeStructure broke the projections
        }

        public void ResetRemovalPlanning()
        {
            // Both proportion lists are cleared using the females' count. This relies on the
            // constructor having given both lists the same length.
            for (var i = 0; i < FemalesPropRemove.Count; i++)
            {
                m_FemalesPropRemove[i] = 0;
                m_MalesPropRemove[i] = 0;
            }

            // Uses <= so every row, index 0 to ProjectNUnits, is cleared; with ProjectNUnits
            // 10, rows 0 to 10 are cleared.
            for (var t = 0; t <= m_demog.DemoAssumptions.ProjectNUnits; t++)  
            {
                var m = m_MalesRemoved[t];
                var f = m_FemalesRemoved[t];
                for (var i = 0; i < m_demog.NumberAgeClasses; i++)
                {
                    m[i] = 0;
                    f[i] = 0;
                }
            }

                m_SolveForLambda = false;
            m_MaintainLambdaAt = m_demog.OverallStats.Scaled_lambda;
            // Unlike Default, this reads AgeStructure with no null test, so an age structure must
            // exist when the reset is called.
            m_KeepPopAtSize = m_demog.AgeStructure.NTotal;
            IsUserModifiedLambda = false;
            
            // Turned off before rebuilding so the new age structure and projections are made
            // without removals.
            m_Active = false;
            m_demog.CreateAgeStructure();
            m_demog.UpdateProjections(); // CreateAgeStructure broke the projections
        }
    }
}
