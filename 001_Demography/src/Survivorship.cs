using System;
using System.Collections.Generic;
using System.IO;
using PMxCoreData;


namespace Demography
{
    /// <summary>
    /// This class implements the Chiang method for calculating survivorship curves from data.
    /// </summary>
    public class LXData : IComparable
    {
        public int Age, In, Death, Out;
        public double NRisk;
        public double Qx, Px, Lx;

        public LXData(int age)
        {
            Age = age;
            Death = 0;
            In = 0;
            Out = 0;
        }

        /// <summary>
        /// Sorts by age only. obj must be an LXData or the cast throws.
        /// </summary>
        public int CompareTo(Object obj)
        {
            LXData aLX = (LXData)obj;
            return Age.CompareTo(aLX.Age);
        }
    }

    /// <summary>
    /// a class to represent a survivorship cruve, it will be able to give you a life table in PopLib format.
    /// </summary>
    public class Survivorship
    {

        List<LXData> m_Data;
        public string Title;
        public List<LXData> Data
        {
            // this is increadably bad OO but I need it for now.
            set { m_Data = value; }
            get { return m_Data; }
        }

        public List<double> Deaths
        {
            get
            {
                List<double> result = new List<double>();
                foreach (LXData lx in m_Data)
                    result.Add((double)lx.Death);

                return result;
            }
        }

        public List<double> NRisk
        {
            get
            {
                List<double> result = new List<double>();
                foreach (LXData lx in m_Data)
                    result.Add(lx.NRisk);

                return result;
            }
        }

        /// <summary>
        /// Each call builds a fresh total-sex raw table with a fixed 1-week age class assumption.
        /// AgeDays still holds the day ages taken from the data.
        /// </summary>
        public LifeTableType GetAsLifeTable
        {
            get {
                LifeTableType demo = new LifeTableType(m_demog, SexCode.Unknown, DemoEnums.LifeTableType.Raw, m_Data.Count, false);

                // fill in some data
                foreach (LXData lx in m_Data)
                {
                    demo.AgeDays.Add(lx.Age);
                    demo.Deaths.Add(lx.Death);
                    demo.RiskMortality.Add(lx.NRisk);
                    demo.Qx.Add(lx.Qx);
                    demo.Px.Add(lx.Px);
                    demo.Lx.Add(lx.Lx);
                }

                DemographicAssumptions assumptions = new DemographicAssumptions();
                assumptions.UDACDuration = 1;
                assumptions.UDACUnit = AgeClassUnitType.weeks;

                demo.Assumptions = assumptions;

                return demo;
            }
        }

        DemographyType m_demog;
        /// <summary>
        /// Here is where we create a data set from a list of individuals
        /// </summary>
        /// <param name="iList"></param>
        /// <param name="title"></param>
        public Survivorship(DemographyType demog, List<Individual> iList, string title)
        {
            m_Data = new List<LXData>();
            Title = title;
            m_demog = demog;

            // we will use this to calculate
            int ageIn, ageOut, index;
            LXData lx;

            foreach (Individual lev in iList)
            {
                if (lev.BirthDate.Year != 1)
                {
                    foreach (move m in lev.dMoves)
                    {
                        // Both dates must be set, or the ages computed below would be meaningless.
                        if (m.datein.Year != 1 && m.dateout.Year != 1) // need to make sure this is the right value
                        {
                            ageIn = (m.datein - lev.BirthDate).Days;
                            ageOut = (m.dateout - lev.BirthDate).Days;

                            index = ageExists(ageIn);
                            if (index == -1)
                            {
                                LXData newData = new LXData(ageIn);
                                newData.In++;
                                m_Data.Add(newData);
                            }
                            else
                                m_Data[index].In++;           // increment the entry            

                            index = ageExists(ageOut);
                            if (index == -1)
                                lx = new LXData(ageOut);           // add a new entry on the out age   
                            else    // they are already in the data, use their entry to store what happens
                                lx = m_Data[index];

                            //record the exit codes
                            if (m.typeout == MoveType.Export || m.typeout == MoveType.RightExit || m.typeout == MoveType.Lost || m.typeout == MoveType.Release || m.typeout == MoveType.Unknown)
                                lx.Out++;
                            else if (m.typeout == MoveType.Death)
                                lx.Death++;

                            // Checks the index found for the out-age, so an existing entry is
                            // never added twice.
                            if (index == -1)// if there were not already an entry save it
                                m_Data.Add(lx);

                        }
                    }
                }
            }

            // sort in order of age and assign risks set.  Baby step- 
            m_Data.Sort();
            if (m_Data.Count == 0)
                return;

            // Assign the first number of in's as the risk set
            m_Data[0].NRisk = m_Data[0].In;
            for (int i = 1; i < m_Data.Count; i++)
            {
                // At risk at age i is those at risk before, plus new entries, minus the exits and
                // deaths of the previous age. Entries at the first age that are present before
                // their exits are not counted.
                m_Data[i].NRisk = m_Data[i - 1].NRisk + m_Data[i].In - m_Data[i - 1].Out - m_Data[i - 1].Death;
            }

            // Baby Step - Now do Qx, Px, and Lx
            m_Data[0].Lx = 1;

            for (int i = 0; i < m_Data.Count; i++)
            {
                lx = m_Data[i];
                if (lx.NRisk > 0)
                    lx.Qx = lx.Death / lx.NRisk;
                else
                    lx.Qx = 0;              // risk set sometime can be zero, you can't do this is real life
                lx.Px = 1 - lx.Qx;

                // Lx is the product of all earlier Px. For example, Px of 0.9 then 0.8 gives Lx
                // values of 1, 0.9 and 0.72.
                if (i > 0)
                    lx.Lx = m_Data[i - 1].Lx * m_Data[i - 1].Px;
            }
        }

        /// <summary>
        /// Given an age this function will tell us the index of ages with that age
        /// </summary>
        /// <param name="agein">the age in days</param>
        /// <returns>the index in m_Data, -1 if it doesn't exist</returns>
        private int ageExists(int agein)
        {
            for (int j = 0; j < m_Data.Count; j++)
                if (m_Data[j].Age == agein)
                    return j;

            return -1;
        }

        /// <summary>
        /// A file that cannot be opened ends the call silently and writes nothing.
        /// </summary>
        public void WriteSurvivorshipToFile(string filename)
        {
            TextWriter tw;
            string sep = "; ";
            string formatting = "0.0000";
            try
            {
                tw = new StreamWriter(filename);
            }
            catch 
            {
                return;
            }

            tw.WriteLine(this.Title);
            tw.WriteLine("Age; Ins; Outs; Deaths; Risk; Qx; Px; Lx");

            foreach (LXData lx in m_Data)
                tw.WriteLine(lx.Age.ToString() + sep + lx.In.ToString() + sep + lx.Out.ToString() + sep + lx.Death.ToString() + sep + lx.NRisk.ToString("0.0") + sep + lx.Qx.ToString(formatting) + sep + lx.Px.ToString(formatting) + sep + lx.Lx.ToString(formatting));
            
            tw.Close();
        }

        /// <summary>
        /// This method returns a list of strings that could be displayed in the GUI
        /// </summary>
        /// <returns></returns>
        public List<string> ViewDataAsStrings()
        {
            List<string> Output = new List<string>();

            string sep = "   ";
            string formatting = "0.000";

            Output.Add(this.Title);
            Output.Add("Age   In  Out Death   Risk    Qx  Px  Lx");

            foreach (LXData lx in m_Data)
                Output.Add(lx.Age.ToString() + sep + lx.In.ToString() + sep + lx.Out.ToString() + sep + lx.Death.ToString() + sep + lx.NRisk.ToString("0.0") + sep + lx.Qx.ToString(formatting) + sep + lx.Px.ToString(formatting) + sep + lx.Lx.ToString(formatting));

            return Output;
        }
    }
}
