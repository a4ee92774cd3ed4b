/*
 * Wraps an Individual as a parent and derives reproductive statistics from its offspring birth
 * dates. On construction it sorts those dates in place, and every later result depends on that
 * ascending order: ages at reproduction, the earliest and last of them, birth intervals and the
 * per-year check. Litters are attached from outside through AddLitter. Post-reproductive status
 * comes straight from the individual's ReproductiveStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;

namespace Demography
{
	class Parent
	{
        List<DateTime> offspringBirthDates;
        public Parent(Individual parent, int gestationLength = 0)
        {
            this.ThisParent = parent;
            this.GestationLength = gestationLength;
            // The individual's own list is sorted, and the field below refers to that same list
            // object. Any later change to it also changes these results.
            this.ThisParent.OffspringBirthdates.Sort();
            this.offspringBirthDates = this.ThisParent.OffspringBirthdates;
            this.MyLitters = new List<Litter2>();
        }

        public Individual ThisParent { get; private set; }

        public DateEstUnit MyDOBEst
        {
            get { return this.ThisParent.DOBEst.Unit; }
        }

        public int GestationLength { get; set; }

        public List<int> AgesAtRepro 
        { 
            get { return this.GetAgesAtRepro(); } 
        }
        
        public int EarliestReproAge 
        { 
            // After the sort, index 0 is the earliest birth. With no offspring this throws.
            get { return GetAgesAtRepro()[0]; } 
        }
        
        public int LastReproAge 
        { 
            get { return this.GetAgesAtRepro()[this.GetAgesAtRepro().Count-1]; } 
        }

        public bool PostRepro
        {
            get { return this.IsPostRepro(); }
        }

        public List<Litter2> MyLitters { get; private set; }

        public List<int> MyIBI
        {
            get { return this.GetInterBirthIntervals(); }
        }

        private List<int> GetAgesAtRepro()
        {
            List<int> theseAgesAtRepro = new List<int>();

            for (int b=0; b < this.offspringBirthDates.Count; b++)
            {
                // Stays -1 when the sex is neither Female nor Male.
                int age = -1;
                if(this.ThisParent.Sex == SexCode.Female)
                {
                    age = this.ThisParent.GetAgeOn(this.offspringBirthDates[b]);
                }
                else if(this.ThisParent.Sex == SexCode.Male)
                {
                    // A male's age is moved back by the gestation length. For example, an age of
                    // 1000 days with a gestation of 180 gives 820. With the default gestation of 0
                    // the age is unchanged.
                    age = this.ThisParent.GetAgeOn(this.offspringBirthDates[b])-this.GestationLength;
                }
                
                theseAgesAtRepro.Add(age);
            }
            return theseAgesAtRepro;
        }

        private List<int> GetInterBirthIntervals()
        {
            List<int> interBirthIntervals = new List<int>();
            for(int d = 1; d < this.offspringBirthDates.Count; d++)
            {
                TimeSpan ts = this.offspringBirthDates[d].Subtract(this.offspringBirthDates[(d-1)]);
                // Fractional days are truncated. Three birth dates give two intervals, and
                // littermates born on the same day give 0.
                int interval = (int)ts.TotalDays;
                interBirthIntervals.Add(interval);
            }

            return interBirthIntervals;
        }

        public void AddLitter(Litter2 litter)
        {
            this.MyLitters.Add(litter);
        }

        private bool IsPostRepro()
        {
            PMxCoreData.ReproductiveStatus repStatus = this.ThisParent.ReproductiveStatus;

            // Sterile parents count as post-reproductive as well.
            if(repStatus.Equals(ReproductiveStatus.PostReproductive) || repStatus.Equals(ReproductiveStatus.Sterile))
                    return true;

            return false;
        }

        public bool ReproducedThisYear(DateTime year)
        {
            // Only the Year part of the argument is used.
            return this.offspringBirthDates.Any(d => d.Year == year.Year);
        }

    }
}
