/*
 * Holds one time step of a population projection: alive counts per age class, the births for that
 * step, the step index t, and per-stage offspring values with notes. The constructor fills Alive
 * with one zero per age class. NTotal sums Alive through Tools.SumOf on every read, so it follows
 * any change to the list. GetCopy builds a new snapshot, so a later step can be changed without
 * touching an earlier one.
 */
using System.Collections.Generic;

namespace Demography
{
    public class AProjection
    {
        private double m_Births;
        private int year;

        private int m_NumberAgeClasses;

        private List<double> m_alive = new List<double>();

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned through
        /// OffspringStages.
        /// </summary>
        private List<double> m_OffspringStages;


        public int NumberAgeClasses
        {
            get { return m_NumberAgeClasses; }
            set { m_NumberAgeClasses = value; }
        }

        public double Births
        {
            get { return m_Births; }
            set { m_Births = value; }
        }

        public List<double> Alive
        {
            get { return m_alive; }
            set { m_alive = value; }
        }

        public int t
        {
            get { return year; }
            set { year = value; }
        }

        public double NTotal
        {
            get
            {
                return Tools.SumOf(m_alive);
            }
        }

        public List<double> OffspringStages
        {
            get { return m_OffspringStages; }
            set { m_OffspringStages = value; }
        }

        public List<string> NegativeOffspringNotesforStages
        {
            get { return m_NegativeOffspringNotesforStages; }
            set { m_NegativeOffspringNotesforStages = value; }
        }

        private List<string> m_NegativeOffspringNotesforStages;


        public AProjection(int nAgeClasses)
        {
            m_NumberAgeClasses = nAgeClasses;
            year = 0;
            m_Births = 0;
            for (int i = 0; i < nAgeClasses; i++)
                m_alive.Add(0);
            m_NegativeOffspringNotesforStages = new List<string>();
        }

        public AProjection GetCopy()
        {
            // The constructor call builds a zero-filled Alive list that the next lines replace;
            // its count comes from NumberAgeClasses.
            AProjection m_return = new AProjection(NumberAgeClasses);
            m_return.Births = Births;
            m_return.Alive = Tools.CopyListDouble( Alive);
            m_return.year = year;
            // OffspringStages and the notes list are assigned by reference, so the copy and the
            // original share those list objects, and a change made through one shows in the other.
            m_return.m_OffspringStages = OffspringStages;
            m_return.NegativeOffspringNotesforStages = NegativeOffspringNotesforStages;
            return m_return;
        }
    }
}
