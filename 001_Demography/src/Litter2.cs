/*
 * Groups offspring identified as one litter and answers questions about it: its size, its sexes
 * and ages, how many survived to a given age, and where it was born. The constructor copies the
 * offspring list and then looks up the birthplace, because that lookup reads the first littermate.
 * The parent, date-estimate and place properties all read the first littermate and its first Dam
 * or Sire entry, so they assume every littermate shares those parents. Enumeration runs over a
 * copy of the list through LitterEnumerator.
 */
using System;
using System.Linq;
using System.Collections;
using PMxCoreData;
using System.Collections.Generic;

namespace Demography
{
	/// <summary>
	/// Links together offspring that are identified as being in the same litter
	/// </summary>
	public class Litter2 : IEnumerable
    {
		/// <summary>
		/// Keeps the order the caller gave. Because so many members read element 0, an empty list
		/// makes the constructor throw ArgumentOutOfRangeException.
		/// </summary>
		private readonly List<Individual> littermates = new List<Individual>();
		
		public Litter2(List<Individual> litterList)
        {
            // The elements are copied before GetPlaceOfBirth runs, so later changes to litterList
            // do not alter this litter.
            this.littermates.AddRange(litterList);
            GetPlaceOfBirth();
        }

        /// <summary>
        /// Set only by the constructor. It stays null when the dam has no move dated on or before
        /// the birth.
        /// </summary>
        public string Location { get; private set; }

        public string Country
        {
            get { return this.littermates[0].Dam[0].Country; }
        }

        public string Region
        {
            get { return this.littermates[0].Dam[0].Region; }
        }

        public List<string> Association
        {
            get { return this.littermates[0].Dam[0].Associations; }
        }

        public int Size
        {
            // Counts through the Littermates property, which builds a fresh copy on each call.
            get { return this.Littermates.Count(); }
        }

        public Individual Dam
        {
            get { return this.littermates[0].Dam[0]; }
        }

        public Individual Sire
        {
            get { return this.littermates[0].Sire[0]; }
        }

        public DateEstUnit DamDOBEst
        {
            get { return this.littermates[0].Dam[0].DOBEst.Unit; }
        }

        public DateEstUnit SireDOBEst
        {
            get { return this.littermates[0].Sire[0].DOBEst.Unit; }
        }

        public DateEstUnit LitterEOBEst
        {
            get { return this.littermates[0].DOBEst.Unit; }
        }

        public List<SexCode> SexesOfLitter
        {
            get { return this.GetSexesOfLitter(); }
        }

        public List<int> AgesOfLitter
        {
            get { return this.GetLitterAges(); }
        }

        public List<Individual> Littermates
        {
	        // Each call returns a new list, so callers cannot add, remove or reorder littermates.
	        // The Individual objects themselves are shared, not copied.
	        get { return new List<Individual>(this.littermates); }
        }

        private List<SexCode> GetSexesOfLitter()
        {
            List<SexCode> theseSexes = new List<SexCode>();
            foreach (Individual littermate in littermates)
            {
                    theseSexes.Add(littermate.Sex);
            }
            return theseSexes;
        }


        private List<int> GetLitterAges()
        {
            List<int> theseAges = new List<int>();
            foreach (Individual littermate in littermates)
            {
                theseAges.Add(littermate.AgeDays);
            }
            return theseAges;
        }

        /// <summary>
        ///  Returns the number of offspring that survived to a certain age (in days). 
        ///  The default is 1 day, so just returns the number of live offspring.
        /// </summary>
        /// <param name="age">Age in days to check survival</param>
        /// <returns>Number of offspring still alive at what age</returns>
        public double SurviveToAge(int age = 1)
        {
            // The count is whole but is returned as a double. For example, ages 0, 3 and 40 with
            // the default age of 1 give 2.
            double livingOffspring = 0;
            List<int> theseAges = this.GetLitterAges();
            foreach (int myAge in theseAges)
            {
                // The test is inclusive, so an offspring exactly at the given age counts as
                // surviving.
                if (myAge >= age)
                    livingOffspring++;
            }
            return livingOffspring;
        }

        private void GetPlaceOfBirth()
        {
            Individual baby = this.littermates[0];
            DateTime birthdate = baby.BirthDate;
            // Takes the last move, in list order, whose entry date is on or before the birth
            // date, so the result depends on the order of DemMoves. Location stays null when no
            // move qualifies.
            for(int i = this.Dam.DemMoves.Count - 1; i >= 0; i--)
            {
                DateTime dateIn = this.Dam.DemMoves[i].datein;
                int compareDates = DateTime.Compare(birthdate, dateIn);
                // A result of zero or more means the birth fell on or after the move-in date.
                if(compareDates == 0 || compareDates > 0)
                {
                    this.Location = Dam.DemMoves[i].location; 
                    break;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        /// <summary>
        /// This typed overload lets foreach yield Individual without a cast. The enumerator works
        /// on a copy, so changes to the litter do not affect a loop already running.
        /// </summary>
        public LitterEnumerator GetEnumerator()
		    {
			    return new LitterEnumerator(this.Littermates);
		    }
    }

    #region Litter Enumerator

	public class LitterEnumerator : IEnumerator
    {
        public List<Individual> _litter;

        /// <summary>
        /// Starts before the first element, so MoveNext must be called before Current is read.
        /// </summary>
        int position = -1;

        public LitterEnumerator(List<Individual> list)
        {
            _litter = list;
        }

        public bool MoveNext()
        {
            position++;
            return (position < _litter.Count);
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public Individual Current
        {
            get
            {
                try
                {
                    // Reading before the first MoveNext, or after MoveNext has returned false,
                    // indexes -1 or Count. That error is turned into InvalidOperationException, as
                    // the IEnumerator convention expects.
                    return _litter[position];
                }
                catch (ArgumentOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }
    }

    #endregion litter enumerator
}
