/*
 * Keeps, for one age class and sex, running totals of demographic events (arrivals, births,
 * departures, deaths, LTF, reproduced, alive in and out, risk). Alongside them are lists of
 * WhoContributed records naming the individual, its parent and the amount each added. The
 * constructor creates every list and gathers them into llWC, which GetAllWhoContributed walks to
 * build a semicolon-separated ID string. CompareTo orders instances by Age alone, so a list of
 * them sorts by age class. AreEvents stays false until AreThereEvents is called and finds a
 * positive event total.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;

namespace Demography
{
    public class FrequencyType : IComparable
    {
        #region Private Fields

        /// <summary>
        /// Starts at -1 from the constructor until a caller assigns an age; this is the only field
        /// CompareTo looks at.
        /// </summary>
        private int m_Age;
        private double m_Arrived;
        private double m_Births;
        private double m_Left;
        private double m_Died;
        private double m_LTF;
        private double m_Reproduced;

        private double m_AliveOut;
        private double m_AliveIn;
        private double m_Risk;

        private List<WhoContributed> m_WhoAliveIn;
        private List<WhoContributed> m_WhoAliveOut;
        private List<WhoContributed> m_WhoBorn;
        private List<WhoContributed> m_WhoArrived;
        private List<WhoContributed> m_WhoLeft;
        private List<WhoContributed> m_WhoDied;
        private List<WhoContributed> m_WhoLTF;
        private List<WhoContributed> m_WhoRisk;
        private List<WhoContributed> m_WhoReproduced;

        private SexCode m_sex;

        /// <summary>
        /// Holds the same list objects as the Who fields, in the order AliveIn, AliveOut, Arrived,
        /// Born, Died, Left, LTF, Reproduced, Risk; that order sets the order of IDs returned by
        /// GetAllWhoContributed.
        /// </summary>
        private List<List<WhoContributed>> llWC;
        /// <summary>
        /// Set only by AreThereEvents, which can turn it on but never back off.
        /// </summary>
        public bool AreEvents;
        #endregion

        #region Properties
        public int Age
        {
            get { return m_Age; }
            set { m_Age = value; }
        }

        public double Arrived
        {
            get { return m_Arrived; }
            set { m_Arrived = value; }
        }

        public double Births
        {
            get { return m_Births; }
            set { m_Births = value; }
        }

        public double Left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        public double Died
        {
            get { return m_Died; }
            set { m_Died = value; }
        }

        public double LTF
        {
            get { return m_LTF; }
            set { m_LTF = value; }
        }

        public double Reproduced
        {
            get { return m_Reproduced; }
            set { m_Reproduced = value; }
        }

        public double AliveOut
        {
            get { return m_AliveOut; }
            set { m_AliveOut = value; }
        }

        public double AliveIn
        {
            get { return m_AliveIn; }
            set { m_AliveIn = value; }
        }

        public double Risk
        {
            get { return m_Risk; }
            set { m_Risk = value; }
        }

        /// <summary>
        /// Assigning a new list here, as through any Who setter, replaces the field but not the
        /// entry in llWC, so GetAllWhoContributed keeps reading the list the constructor created.
        /// </summary>
        public List<WhoContributed> WhoAliveIn
        {
            get { return m_WhoAliveIn; }
            set { m_WhoAliveIn = value; }
        }

        public List<WhoContributed> WhoAliveOut
        {
            get { return m_WhoAliveOut; }
            set { m_WhoAliveOut = value; }
        }

        public List<WhoContributed> WhoBorn
        {
            get { return m_WhoBorn; }
            set { m_WhoBorn = value; }
        }

        public List<WhoContributed> WhoArrived
        {
            get { return m_WhoArrived; }
            set { m_WhoArrived = value; }
        }

        public List<WhoContributed> WhoLeft
        {
            get { return m_WhoLeft; }
            set { m_WhoLeft = value; }
        }

        public List<WhoContributed> WhoDied
        {
            get { return m_WhoDied; }
            set { m_WhoDied = value; }
        }

        public List<WhoContributed> WhoLTF
        {
            get { return m_WhoLTF; }
            set { m_WhoLTF = value; }
        }

        public List<WhoContributed> WhoRisk
        {
            get { return m_WhoRisk; }
            set { m_WhoRisk = value; }
        }

        public List<WhoContributed> WhoReproduced
        {
            get { return m_WhoReproduced; }
            set { m_WhoReproduced = value; }
        }

        public SexCode Sex
        {
            get { return m_sex; }
            set { m_sex = value; }
        }
        #endregion
        #region Constructors
        public FrequencyType()
        {
            m_Age = -1;
            m_sex = SexCode.Unknown;
            m_WhoAliveIn = new List<WhoContributed>();
            m_WhoAliveOut = new List<WhoContributed>();
            m_WhoArrived = new List<WhoContributed>();
            m_WhoBorn = new List<WhoContributed>();
            m_WhoDied = new List<WhoContributed>();
            m_WhoLeft = new List<WhoContributed>();
            m_WhoLTF = new List<WhoContributed>();
            m_WhoReproduced = new List<WhoContributed>();
            m_WhoRisk = new List<WhoContributed>();
            AreEvents = false;
            llWC = new List<List<WhoContributed>>();
            llWC.Add(m_WhoAliveIn);
            llWC.Add(m_WhoAliveOut);
            llWC.Add(m_WhoArrived);
            llWC.Add(m_WhoBorn);
            llWC.Add(m_WhoDied);
            llWC.Add(m_WhoLeft);
            llWC.Add(m_WhoLTF);
            llWC.Add(m_WhoReproduced);
            llWC.Add(m_WhoRisk);

        }
        #endregion
        #region Public Methods
        /// <summary>
        /// One contributor to a tally: the individual, its parent and the amount it added.
        /// </summary>
        public class WhoContributed
        {
            public Individual id;
            public Individual parent;
            public double howmuch;
        }
        #endregion
        #region IComparable Members

        /// <summary>
        /// Throws InvalidCastException if o is not a FrequencyType and NullReferenceException if o
        /// is null; two instances with equal ages compare as 0 whatever their Sex or counts.
        /// </summary>
        public int CompareTo(object o)
        {
            FrequencyType fFT = (FrequencyType)o;
            return m_Age.CompareTo(fFT.m_Age);
        }

        #endregion
        #region Private  Methods
        /// <summary>
        /// Caps output at 1000 IDs; the check runs right after each append, so with exactly 1000
        /// contributors the string still ends in "..." though none were dropped. All lists empty
        /// gives an empty string.
        /// </summary>
        public string GetAllWhoContributed()
        {
            int iMx = 1000;
            int iIX = 0;
            string WhoGetStr = "";
            foreach (List<WhoContributed> ll in llWC)
            {
                foreach (WhoContributed wC in ll)
                {
                    WhoGetStr += wC.id.ID + ";";
                    iIX++;
                    if (iIX == iMx)
                    {
                        return WhoGetStr + "...";
                    }
                }
            }
            return WhoGetStr;
        }

        public void AreThereEvents()
        {
            // Risk is left out of this sum; with AliveIn 2 and Died -2 the total is 0, so the flag
            // keeps whatever value it had.
            if ((AliveIn + AliveOut + Births + Arrived + Died + Left + LTF + Reproduced) > 0)
            {
                AreEvents = true;
            }
        }
        #endregion
    }
}
