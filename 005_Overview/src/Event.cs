/*
 * Tallies, for one date, the individuals that entered the population (births, founders, imports
 * and captures) and those that left (deaths, exports and releases). Events compare in reverse date
 * order, so sorting puts the latest first.
 */
using System;
using Genetics;
using PMxCoreData;

namespace Overview
{
    public class Event : IComparable<Event>
    {
        public System.DateTime Date;

        public int BirthCount;
        public int FoundCount;
        public int ImportCount;
        public int CaptureCount;
        public int DeathCount;
        public int ExportCount;
        public int ReleaseCount;
        Population m_pop;

        public Event(Population pop)
        {
            m_pop = pop;
        }

        /// <summary>
        /// The comparison is reversed, so List.Sort puts later dates first. An event dated after
        /// another one sorts ahead of it.
        /// </summary>
        public int CompareTo(Event other)
        {
            return other.Date.CompareTo(this.Date);
        }
        public int TotalIn
        {
            get { return this.BirthCount + this.FoundCount + this.ImportCount + this.CaptureCount; }
        }
        public int TotalOut
        {
            get { return this.DeathCount + this.ExportCount + this.ReleaseCount; }
        }
        public int TotalCount
        {
            get { return this.TotalIn + this.TotalOut; }
        }
        /// <summary>
        /// Whole days from Date to the population's AnalysisDate. The value is negative when Date
        /// falls after the analysis date.
        /// </summary>
        public int DaysSinceAnalysisDate
        {
            get { return (this.m_pop.AnalysisDate - this.Date).Days; }
        }
    }
}
