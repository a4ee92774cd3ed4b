/*
 * Builds a year-by-year census from the move records of the population's selected individuals,
 * counting entries, births, deaths, departures, losses and animals alive on a census day, each
 * split by sex. The constructor fixes the census date and calls ReadMovesCensus. That method calls
 * ClearCensus to lay out one empty row per year, then turns each usable move into events through
 * AddEvent and AddSex, and finally calls trimCensus to drop leading rows that received no data.
 * The Get methods read one named AnimalTypes field from every remaining row through reflection,
 * giving lists that line up index for index with GetYears.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using PMxCoreData;
using Genetics;




namespace Demography
{
    public class CensusFromMoves
    {

        private DemographyType m_demog;
        private Population m_pop;
        /// <summary>
        /// Its year is the first census row before trimming, and its month and day give the day in
        /// each year on which an animal is counted as alive.
        /// </summary>
        DateTime m_CensusOnDate;
        /// <summary>
        /// Rows are in year order with no gaps, so Census[k].Year equals Census[0].Year + k;
        /// AddEvent relies on this to find a row from a year.
        /// </summary>
        public List<ACensus> Census { get; private set; }


        #region Overall structure
        /// <summary>
        /// When either argument is null nothing is built and Census stays null; a non-null
        /// demography is then marked as having no census.
        /// </summary>
        public CensusFromMoves(DemographyType demog, Population pop)
        {
            m_demog = demog;
            m_pop = pop;
            if (m_pop == null || m_demog == null)
            {
                if (m_demog != null) { m_demog.IsCensus = false; }
                return;
            }
            m_CensusOnDate = PMxDates.ParseDate("18001231");
            ReadMovesCensus(m_pop);

        }
        #endregion


        #region Building Data


        /// <summary>
        /// The parameter hides the field of the same name, so the population passed in is the one
        /// read. Each call starts again from empty rows, so calling it twice does not double the
        /// counts.
        /// </summary>
        public void ReadMovesCensus(Population m_pop)
        {
          
            ClearCensus();


            foreach (Individual i in m_pop.IndividualListDemSelected)
            {
                // Individuals whose ID begins with "Mate" are left out of every count.
                if (i.ID.StartsWith("Mate")) { continue; }
                foreach (move m in i.dMoves)
                {
                    if (m.dataGood == false) { continue; }
                    
                    // A year of 1 is the DateTime default, so a move with no usable entry date is
                    // skipped.
                    if (m.datein.Year == 1) { continue; }
                    // Entry or exit dates estimated only as before or after some date are not
                    // exact enough to place in a year, so the whole move is skipped.
                    if (m.dateinEst.Type == DateEstTypes.Before ||
                        m.dateinEst.Type == DateEstTypes.After) { continue; }
                    // A move with no exit date is kept only for a living individual; it is then
                    // treated as running to the analysis date.
                    if (m.dateout.Year == 1 && i.Alive == false) { continue; }
                    if (m.dateoutEst.Type == DateEstTypes.Before ||
                        m.dateoutEst.Type == DateEstTypes.After) { continue; }

                    // Entry types not listed here add no entry event, but the move still counts
                    // toward the alive totals below.
                    switch (m.typein)
                    {
                        case MoveType.Import:
                        case MoveType.Capture:
                        case MoveType.Found:
                        case MoveType.LeftEntry:
                        case MoveType.AliveIn:
                            AddEvent("entered", m.datein,i);
                            break;
                        case MoveType.Birth:
                            AddEvent("birth", m.datein, i);
                            break;
                    }

                    // add alive for the years they exist

                    for (DateTime d = new DateTime(m.datein.Year, m_CensusOnDate.Month, m_CensusOnDate.Day); d <= (m.dateout.Year == 1 ? m_demog.AnalysisDate : m.dateout); d = d.AddYears(1))
                    {
                        // The loop starts on the census day of the entry year and steps one year
                        // at a time up to the exit date or, for an open move, the analysis date.
                        // With a census day of 31 December, a move from 1 March 2000 to 30 June
                        // 2002 counts as alive in 2000 and 2001 but not in 2002.
                        AddEvent("alive", d, i);
                    }

                    // An Unknown exit is counted as having left; exit types not listed add no
                    // event.
                    switch (m.typeout)
                    {
                        case MoveType.Export:
                        case MoveType.Release:
                        case MoveType.RightExit:
                        case MoveType.Unknown:
                            AddEvent("left", m.dateout, i);
                            break;
                        case MoveType.Death:
                            AddEvent("died", m.dateout, i);
                            break;
                        case MoveType.Lost:
                            AddEvent("lost", m.dateout, i);
                            break;
                        default:
                            break;
                    }

                }              
            }
            // Trimming waits until every move has been read, because any move may be the first to
            // mark an early year as holding data.
            trimCensus();
        }

        private void ClearCensus()
        {
            Census = new List<ACensus>();
            // Rows cover the census start year up to the year before the analysis year. With a
            // start of 1800 and an analysis date in 2020 there are 220 rows, 1800 to 2019, so
            // events in 2020 itself fall outside and are dropped.
            for (int i = 0; i <= m_demog.AnalysisDate.Year - m_CensusOnDate.Year - 1; i++)
            {
                ACensus census = new ACensus();

                census.Year = m_CensusOnDate.Year + i;
                Census.Add(census);
            }
        }

        /// <summary>
        /// Events whose year falls outside the rows are ignored. A row is flagged as holding data
        /// before its counts change, and trimCensus uses that flag.
        /// </summary>
        private void AddEvent(string type, DateTime date, Individual i)
        {
            AnimalTypes sex = new AnimalTypes();

            int yearIndex = (date.Year - Census[0].Year);
            if (yearIndex < 0 || yearIndex > Census.Count - 1) { return; }
            Census[yearIndex].IsData = true;
            switch (type)
            {
                case "entered":
                    sex = Census[yearIndex].Entered;
                    AddSex(i, sex);
                    return;
                case "birth":
                    sex = Census[yearIndex].Births;
                    AddSex(i, sex);
                    return;

                // An alive animal is counted once in Alive and once in exactly one birth-type
                // group: wild born, captive born, or unknown for any other birth type.
                case "alive":
                    sex = Census[yearIndex].Alive;
                    AddSex(i, sex);

                    if (i.birthType == BirthType.WildBorn)
                    {
                        sex = Census[yearIndex].Wildcaught;
                        AddSex(i, sex);
                        return;
                    }
                    if (i.birthType == BirthType.CaptiveBorn) 
                    {
                        sex = Census[yearIndex].CaptiveBorn;
                        AddSex(i, sex);
                        return;
                    }
                    sex = Census[yearIndex].BirthTypeUnk;
                    AddSex(i, sex);
                    return;
                   
                case "left":
                    sex = Census[yearIndex].Left;
                    AddSex(i, sex);
                    return;
                   
                case "lost":
                    sex = Census[yearIndex].LTF;
                    AddSex(i, sex);
                    return;
                    
                case "died":
                    sex = Census[yearIndex].Died;
                    AddSex(i, sex);
                    return;
                    
            }
        }

        /// <summary>
        /// For a monoecious demography every animal goes to sexOther whatever its recorded sex;
        /// otherwise any sex but female or male also goes to sexOther.
        /// </summary>
        private void AddSex(Individual i, AnimalTypes t)
        {
            if (m_demog.IsMonoeciousDemography)
            {
                t.sexOther++;
                return;
            }

            switch (i.Sex)
            {
                case SexCode.Female:
                    t.female++;
                    return;
                case SexCode.Male:
                    t.male++;
                    return;
                default:
                    t.sexOther++;
                    return;
            }

        }

        /// <summary>
        /// Counts the rows before the first one flagged as holding data and removes them from the
        /// front. With rows starting at 1800 and the first data in 1950, 150 rows are removed and
        /// Census[0].Year becomes 1950. If no row holds data, every row is removed. Later empty
        /// years are kept.
        /// </summary>
        private void trimCensus()
        {
            int startYear = 0;
            int startLocation = 0;
            for (int i = 0; i < Census.Count; i++)
            {
                if (Census[i].IsData) { break; }
                startLocation++;
                
            }
 
            // removed early non-data (orgins)
            if (startLocation > startYear)
            {
                int howmany = startLocation - startYear;
                for (int i = 0; i < howmany; i++)
                {
                    Census.RemoveAt(0);
                }
            }

        }

        #endregion

        #region consuming data
        /// <summary>
        /// Gives one year per remaining row, in the same order as the lists returned by the Get
        /// methods.
        /// </summary>
        public List<double> GetYears()
        {
            List<double> result = new List<double>();
            foreach (ACensus c in Census)
            {
                result.Add(System.Convert.ToDouble(c.Year));
            }
            return result;
        }
        /// <summary>
        /// Finds the public field of ACensus with the given name and reads it from each row; a name
        /// matching no public field gives an empty list. A null sex gives the total, Male and
        /// Female give their own counts, and any other sex code gives sexOther.
        /// </summary>
        private List<double> GetVar(string var, SexCode? sex)
        {

            List<double> result = new List<double>();
            System.Type type = typeof(ACensus);
            foreach (ACensus c in Census)
            {
                FieldInfo field = type.GetField(var);
                if (field != null)
                {
                    AnimalTypes at = (AnimalTypes)field.GetValue(c);
                    if (!sex.HasValue) { result.Add(at.Total); }
                    else if (sex == SexCode.Male) { result.Add(at.male); }
                    else if (sex == SexCode.Female) { result.Add(at.female); }
                    else { result.Add(at.sexOther); }
                }
            }
            return result;
        }

        /// <summary>
        /// Each getter names one ACensus field; the names must match those fields exactly, or the
        /// result is an empty list. GetEntered and GetLeft need the sex argument, but null still
        /// gives the total.
        /// </summary>
        public List<double> GetAlive(SexCode? sex = null)
        {
            string var = "Alive";
            return GetVar(var, sex);
        }

        public List<double> GetBirths(SexCode? sex = null)
        {
            string var = "Births";
            return GetVar(var, sex);
        }

        public List<double> GetDied(SexCode? sex = null)
        {
            string var = "Died";
            return GetVar(var, sex);
        }

        public List<double> GetEntered(SexCode? sex)
        {
            string var = "Entered";
            return GetVar(var, sex);
        }

        public List<double> GetLeft(SexCode? sex)
        {
            string var = "Left";
            return GetVar(var, sex);
        }

        public List<double> GetLTF(SexCode? sex = null)
        {
            string var = "LTF";
            return GetVar(var, sex);
        }

        public List<double> GetWildCaught(SexCode? sex = null)
        {
            string var = "Wildcaught";
            return GetVar(var, sex);
        }

        public List<double> GetCaptiveBorn(SexCode? sex = null)
        {
            string var = "CaptiveBorn";
            return GetVar(var, sex);
        }

        public List<double> GetBirthTypeUnk(SexCode? sex = null)
        {
            string var = "BirthTypeUnk";
            return GetVar(var, sex);
        }

        #endregion
    }
}
