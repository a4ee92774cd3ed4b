using System;
using PMxCoreData;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Genetics;

namespace Demography
{
    /// <summary>
    /// This class summarizes the litter statistics for a population.
    /// </summary>
    class ReproSummaryVM
    {
        #region Data members
        /// <summary>
        /// Reasons an individual is left out of the litter statistics; each indexes BadDataCounts.
        /// </summary>
        enum reproError { NoDam, NonRealDam, UnkBirthdate }
        Population myPopulation;

        Dictionary<string, Individual> eligibleOffspring = new Dictionary<string, Individual>();
        List<Litter2> myLitters = new List<Litter2>();
        Dictionary<string, Parent> myParents = new Dictionary<string, Parent>();
        #endregion

        #region Results/outputs
        public struct LitterStatistics
        {
            public double PropMale;
            public double PropFemale;
            public double PropUnk;
            public double ExactPropFemale;
            public double ExactPropMale;
            public double AvgLitterSize;

            public int SmallestLitter;
            public int LargestLitter;

            public Dictionary<int, int> LitterSizeDist;
            public Dictionary<int,int> SurviveToAgeX;
            public Dictionary<int,double> SurviveByLitterSize;
        }
        public LitterStatistics LitterStats;
 
        public List<int> BadDataCounts { get; private set; }

        #endregion

        #region Constructor

        public ReproSummaryVM(Population pop, int gestationLen = 0, int litterDaySpan = 0)
        {
            this.myPopulation = pop;
            this.GestationLen = gestationLen;
            this.LitterDaySpan = litterDaySpan;
            this.BadDataCounts = new List<int>(new int[Enum.GetValues(typeof(reproError)).Length]);
            this.FindEligibleIndividuals();
            this.FindLitters();
        }

        #endregion


        public int GestationLen { get; set; }
        public int LitterDaySpan { get; set; }
        public int SurvivalAge { get; set; }

        public List<Parent> Parents { get; private set; }

        #region Filter

        public List<Litter2> Litters
        {
            get { return this.FilterLitters(); }
        }
        #endregion

        /// <summary>
        /// Identify group of individual who are eligibility to be used in the litter statistics
        /// Note: will be counting births.
        /// </summary>
        private void FindEligibleIndividuals()
        {
            foreach (Individual indiv in this.myPopulation.IndividualListMaster)
            {
                //Everything used to find litters and parents requires at least the dam (and meaning at least one parent).
                if (indiv.Dam.Count == 0)
                    BadDataCounts[(int)reproError.NoDam]++;

                //Make sure the dam is real
                else if (indiv.DamCode != ParentCode.Single)
                    BadDataCounts[(int)reproError.NonRealDam]++;

                else
                {
                    //get birth date if test if unknown - can't use this time.
                    if (indiv.BirthDate.Year == 1)
                        BadDataCounts[(int)reproError.UnkBirthdate]++;
                    else
                    {
                        // Key is dam ID followed by the birth date as yyyyMMdd, so sorting groups
                        // offspring by dam and orders dates within a dam by true date order. A
                        // running count is appended so offspring of the same dam born on the same
                        // day still get distinct keys.
                        string StrOrder = indiv.Dam[0].ID + indiv.BirthDate.ToString("yyyyMMdd") + eligibleOffspring.Count.ToString("D10");
                        // BadDataCounts, eligibleOffspring and myParents are read and written
                        // here, so they must already hold collections before the constructor calls
                        // this method.
                        eligibleOffspring.Add(StrOrder, indiv);

                        // If this individual's parent is not in the database, then make a new parent and into the database.
                        if (!myParents.ContainsKey(indiv.Dam[0].ID))
                        {
                            // GestationLen is read while the constructor runs, so it comes in as
                            // the constructor's argument.
                            Parent p = new Parent(indiv.Dam[0], GestationLen);
                            this.myParents.Add(indiv.Dam[0].ID, p);
                        }

                        //dito
                        if (indiv.Sire.Count > 0 && !myParents.ContainsKey(indiv.Sire[0].ID))
                        {
                            Parent p = new Parent(indiv.Sire[0], GestationLen);
                            this.myParents.Add(indiv.Sire[0].ID, p);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Walks the sorted keys and starts a new litter whenever the dam changes or the gap from
        /// the previous offspring exceeds LitterDaySpan. Returns without litters when there are no
        /// eligible offspring.
        /// </summary>
        private void FindLitters()
        {
            List<string> key_list = eligibleOffspring.Keys.ToList();
            key_list.Sort();
            if (key_list.Count == 0)
                return;

           string prevDamID = eligibleOffspring[key_list[0]].Dam[0].ID;
           DateTime DOB = eligibleOffspring[key_list[0]].BirthDate;
           List<Individual> litter = new List<Individual>() { eligibleOffspring[key_list[0]] };

            for (int i = 1; i < key_list.Count; i++)
            {
                string currDamID = eligibleOffspring[key_list[i]].Dam[0].ID;
                // The gap is measured from the previous offspring, not the first in the litter, so
                // with a span of 1, births on days 1, 2 and 3 all fall in one litter.
                TimeSpan DaysBetween = DOB- eligibleOffspring[key_list[i]].BirthDate;
                int DayDiff = (int)(Math.Abs(DaysBetween.TotalDays));
              
                // key_list is sorted firstly by dam and secondly by dob
                // Therefore, some point there will be a new dob and dam. Can use that to make the litters.
                if ((currDamID == prevDamID) && (DayDiff <= LitterDaySpan))
                {
                    //Same dam, and within the specified litter day range (usually fairly small, ex. 1-2 days)
                    //Add offspring to the litter
                    litter.Add(eligibleOffspring[key_list[i]]);

                    prevDamID = eligibleOffspring[key_list[i]].Dam[0].ID;
                    DOB = eligibleOffspring[key_list[i]].BirthDate;
                }

                else // New litter found
                {
                    // This litter is handed on and then the same list is cleared below, so the
                    // Litter2 sees those changes unless its constructor copies the list.
                    this.addLitter(litter);

                    // Create space for a new litter
                     litter.Clear();
                    // Add first ind. of new litter
                     litter.Add(eligibleOffspring[key_list[i]]);
                   
                    // storing prev ind in case this is one of the defining litter inds. (new DOB or Dam)
                    prevDamID = eligibleOffspring[key_list[i]].Dam[0].ID;
                    DOB = eligibleOffspring[key_list[i]].BirthDate;
                }
            }

            this.addLitter(litter);
        }

        /// <summary>
        /// Adds the litter and credits it to the parents of its own first offspring.
        /// </summary>
        private void addLitter(List<Individual> litter)
        {
            Litter2 NewLitter = new Litter2(litter);
            this.myLitters.Add(NewLitter);
            this.myParents[litter[0].Dam[0].ID].AddLitter(NewLitter);
            if (litter[0].Sire.Count > 0)
                this.myParents[litter[0].Sire[0].ID].AddLitter(NewLitter);
        }

        /// <summary>
        /// Always returns an empty list, so every statistic built from Litters works on no litters.
        /// </summary>
        private List<Litter2> FilterLitters()
        {
            List<Litter2> litters = new List<Litter2>();

            this.FilterParents(litters);
            return litters;
        }

        #region parent methods
        private void FilterParents(List<Litter2> litters)
        {
            List<Parent> parents = new List<Parent>();
            this.Parents = parents;
        }

        private void CalculateLitterStats()
        {
            this.LitterSurvival();
        }

        private void PrepareDataForFigures()
        {

        }
        #endregion
        #region Get Stat Methods
        private void CalculateParentStats()
        {
        }

        public void ShowIndividualsUsed()
        {
        }


        public void GetDataWarnings()
        {
        }
        #endregion

        #region Litter methods

        private void AddToLitter(Individual i)
        {

        }

        #endregion

        #region Statistical tests
        /// <summary>
        /// Fills the proportions in LitterStats. With no offspring the totals are zero and every
        /// proportion is NaN, because double division by zero does not throw.
        /// </summary>
        private void BirthSexStats(List<Litter2> litter_list)
        {
            double males = 0;
            double females = 0;
            double unknowns = 0;
            // Iterates the Litters property rather than litter_list, so the argument is ignored.
            foreach (Litter2 litt in Litters)
            {
                foreach (Individual i in litt)
                {
                    switch (i.Sex)
                    {
                        case SexCode.Male:
                            {
                                males += 1;
                                break;
                            }
                        case SexCode.Female:
                            {
                                females += 1;
                                break;
                            }
                        case SexCode.Unknown:
                            {
                                unknowns += 1;
                                break;
                            }
                    }
                }
            }

            double total = males + females + unknowns;

            LitterStats.PropMale = males / total;
            LitterStats.PropFemale = females / total;
            LitterStats.PropUnk = unknowns / total;

            // Only offspring of known sex count here, e.g. 3 males and 1 female give 0.75.
            LitterStats.ExactPropMale = males / (males + females);
            // With the example above this yields 1 - 0.75 = 0.25.
            LitterStats.ExactPropFemale = 1 - LitterStats.ExactPropMale;
        }

        /// <summary>
        /// Records how many litters there are of each size, plus the smallest and largest size.
        /// ElementAt(0) throws when there are no litters.
        /// </summary>
        private void LitterSizeDist(List<Litter2> litter2s)
        {
            // Sort litters
            var tempLitters = from litter in Litters
                              group litter by litter.Size into sizeGroup
                              orderby sizeGroup.Key
                              select new { size = sizeGroup.Key, count = sizeGroup.Count() };

            LitterStats.LitterSizeDist = tempLitters.ToDictionary(k => k.size, v => v.count);
            // The query is re-evaluated on each use, so Litters is rebuilt for every ElementAt and
            // Count call.
            LitterStats.SmallestLitter = tempLitters.ElementAt(0).size;
            LitterStats.LargestLitter = tempLitters.ElementAt(tempLitters.Count() - 1).size;
        }

        /// <summary>
        /// Buckets litters by rounded survival to SurvivalAge and also averages survival within
        /// each litter size.
        /// </summary>
        private void LitterSurvival()
        {
            // Group Litters based on the percent of individuals expected to survive to the defined age.
            var tempLitters = from percGroup in (from l in Litters
                                                 select new { l, percent = GetPercent(l) })
                              group percGroup.l by percGroup.percent into pcentGroup
                              orderby pcentGroup.Key
                              select new { point = pcentGroup.Key, count = pcentGroup.Count() };

            LitterStats.SurviveToAgeX = tempLitters.ToDictionary(k => k.point, v => v.count);


            // Group Litters based on Litter Size then find the survival rate for each size group
            var tempLitters2 = from sizeGroup in (from L2 in Litters
                                                 group L2 by L2.Size into sizeGroup
                                                 orderby sizeGroup.Key
                                                 select sizeGroup)
                              select new { size = sizeGroup.Key, survival = sizeGroup.Average(l => l.SurviveToAge(SurvivalAge)) };
            LitterStats.SurviveByLitterSize = tempLitters2.ToDictionary(k => k.size, v => v.survival);
        }

        /// <summary>
        /// Utility method to return the rounded survival to SurvivalAge in a given litter.
        /// Used in the LitterSurvival method.
        /// </summary>
        /// <param name="litter"></param>
        /// <returns></returns>
        protected int GetPercent(Litter2 litter)
        {
            // Math.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
            return (int)Math.Round(litter.SurviveToAge(SurvivalAge));
        }
        #endregion
    }
}
