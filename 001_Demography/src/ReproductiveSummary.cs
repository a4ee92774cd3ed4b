/*
 * Builds reproductive statistics for a population from its pedigree links. The ReproductiveSummary
 * constructor runs the steps in a fixed order. It groups offspring with a single dam and a known
 * birth date into litters. It computes each parent's age at every offspring's birth by sex,
 * reduces these to first and last ages per parent, and takes means and medians. It then measures
 * the gaps between a dam's successive litters and bins them for a frequency plot. Later steps read
 * lists filled by earlier ones, so the call order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;
using Genetics;

namespace Demography
{
    /// <summary>
    /// Wraps one offspring while litters are grouped. key joins the IDs of all its dams, each
    /// followed by a colon, then its birth date as yyyy/MM/dd. Sorting on it therefore puts each
    /// dam's offspring together in birth-date order.
    /// </summary>
    internal class indivData
    {
        public Individual i;
        public string ma;
        public string key;
        public bool Surveyed;
        public bool MaBDEst;

        public indivData(Individual me)
        {
            i = me;

            ma = "";

            foreach (Individual ind in me.Dam)
            {
                ma = ma + ind.ID + ":";
            }

            key = ma + me.BirthDate.ToString("yyyy/MM/dd"); //add birthdate

            Surveyed = true;
        }
    }

    /// <summary>
    /// Computes the mean litter size and a size histogram once, in the constructor, from the litter
    /// list it is given.
    /// </summary>
    public class LitterStatistics
    {
        private List<List<Litter>> m_LitterSizeDistribution;
        private double m_AverageLitterSize;
        private DemographyType m_demog;
        private List<Litter> m_Litters;

        public List<List<Litter>> LitterSizeDistribution
        {
            get { return m_LitterSizeDistribution; }
        }

        public double AverageLitterSize
        {
            get { return m_AverageLitterSize; }
        }

        public LitterStatistics(DemographyType demog, List<Litter> litters)
        {
            m_AverageLitterSize = 0.0;
            m_LitterSizeDistribution = new List<List<Litter>>();
            m_Litters = litters;

            m_AverageLitterSize = calculateAverageLS();
            calculateLitterSizeDist();
        }

        /// <summary>
        /// Sums member counts over all litters and divides by the number of litters; for sizes 2, 3
        /// and 4 it returns 3.0.
        /// </summary>
        private double calculateAverageLS()
        {
            double ls = 0.0;

            foreach (Litter li in m_Litters)
            { ls += li.LitterSize; }

            return ls / m_Litters.Count;
        }

        /// <summary>
        /// Entry k holds the litters with exactly k + 1 members, for sizes from 1 up to the largest
        /// found, and sizes with no litter get an empty list. For sizes 1, 3 and 3 the result is
        /// one litter, then an empty list, then two litters.
        /// </summary>
        private void calculateLitterSizeDist()
        {
            int mls = 0;

            foreach (Litter li in m_Litters)
            {
                if (li.LitterSize > mls) { mls = li.LitterSize; }
            }

            for (int i = 0; i < mls; i++)
            {
                List<Litter> tlit = new List<Litter>();

                foreach (Litter li in m_Litters)
                {
                    if (li.LitterSize == i + 1)
                    { tlit.Add(li); }
                }

                m_LitterSizeDistribution.Add(tlit);
            }
        }
    }

    /// <summary>
    /// Counts males, females and others among the demographic-selected individuals. From these it
    /// formats proportions, a census string and a significance label taken from a chi-square over
    /// the male and female counts.
    /// </summary>
    public class BirthSexRatio
    {
        public string B_TotalSexRatio;
        public string B_EstSexRatio;
        public string B_Census;
        public string PValue;

        public double CS;

        public double Males;
        public double Females;
        public double Unknown;
        public double EstPropMale;
        public double EstPropFemale;
        public double PropMale;
        public double PropFemale;
        public double PropUnk;
        public int N;

        public BirthSexRatio(Population pop, DemographyType m_demog)
        {
            N = pop.IndividualListDemSelected.Count;

            foreach (Individual ind in pop.IndividualListDemSelected)
            {
                switch (ind.Sex)
                {
                    case SexCode.Female:
                        Females += 1;
                        break;

                    case SexCode.Male:
                        Males += 1;
                        break;

                    default:
                        Unknown += 1;
                        break;
                }
            }

            // Unknown sex is excluded here. With 6 males, 4 females and 2 unknown, EstPropMale is
            // 0.60, while PropMale below is 6 / 12 = 0.50.
            EstPropMale = Males / (Males + Females);
            EstPropFemale = 1 - EstPropMale;

            PropMale = Males / N;
            PropFemale = Females / N;
            PropUnk = Unknown / N;

            // For the counts above this gives "0.50/0.33/0.17"; the estimated string gives
            // "0.60/0.40" and the census "6.4.2".
            B_TotalSexRatio = PropMale.ToString("0.00") + "/" + PropFemale.ToString("0.00") + "/" + PropUnk.ToString("0.00");

            B_EstSexRatio = EstPropMale.ToString("0.00") + "/" + EstPropFemale.ToString("0.00");

            B_Census = Males.ToString("0") + "." + Females.ToString("0") + "." + Unknown.ToString("0");

            List<double> values = new List<double>();

            values.Add(Males);
            values.Add(Females);

            // Only males and females enter the test; unknowns are left out.
            double CS = Tools.GetChiSquare(values);

            // Stars are appended to the total ratio string: two at or above 5.024, one at or above
            // 3.841, none otherwise, and PValue gets the matching label.
            if (CS >= 5.024)
            {
                B_TotalSexRatio += "**";
                PValue = "p <= 0.01";
            }
            else if (CS >= 3.841)
            {
                B_TotalSexRatio += "*";
                PValue = "p <= 0.05";
            }
            else
            { PValue = "p > 0.05"; }
        }
    }

    /// <summary>
    /// One parent-offspring link with both birth dates and the parent's age in days when the
    /// offspring was born.
    /// </summary>
    public class AgeOfRepro
    {
        public Individual Offspring;
        public Individual Parent;
        public DateTime DateOfBirth;
        public double AgeAtBirthDays; //males adjusted for gestation length
        public double InterBirthInterval;
        public DateTime DateOfParentBirth;
        public string BirthLocation;

        /// <summary>
        /// Returns a new AgeOfRepro with every listed field set from this one.
        /// </summary>
        public AgeOfRepro CopyTo()
        {
            AgeOfRepro copie = new AgeOfRepro()
            {
                AgeAtBirthDays = this.AgeAtBirthDays,
                BirthLocation = this.BirthLocation,
                DateOfBirth = this.DateOfBirth,
                DateOfParentBirth = this.DateOfParentBirth,
                InterBirthInterval = this.InterBirthInterval,
                Offspring = this.Offspring,
                Parent = this.Parent
            };

            return copie;
        }
    }

    /// <summary>
    /// One gap between two successive litters of the same dam. Off1 and Off2 are the first listed
    /// members of the earlier and the later litter, and IBI is the gap in whole days.
    /// </summary>
    public class InterBirthInterval
    {
        public Individual Dam;
        public Individual Off1;
        public Individual Off2;
        public int IBI;
    }

    public class ReproductiveSummary
    {
        /// <summary>
        /// A parent paired with its offspring list, as built by GetParentOffspring.
        /// </summary>
        public struct PO
        {
            public Individual Parent;
            public List<Individual> Offspring;

            public int NOffspring
            {
                get { return Offspring.Count; }
            }
        }

        /// <summary>
        /// Mean and median of one age-at-reproduction list, in days.
        /// </summary>
        public struct AORStats
        {
            public double median;
            public double mean;
        }

        /// <summary>
        /// One bar of the interval histogram: the bin's lower edge as text and the number of
        /// intervals that fall in it.
        /// </summary>
        public struct IBIPlotData
        {
            public string xlableIBI;
            public double yFreq;
        }

        private List<Litter> m_Litters;
        public List<Litter> Litters
        { get { return m_Litters; } }

        public int NLitters
        { get { return m_Litters.Count; } }

        //this is how many days older a dam has to be for another born record to be counted as potentially another litter
        private int m_DaysRangeForLitter;

        public int DaysRangeForLitter
        {
            get { return m_DaysRangeForLitter; }
            set { m_DaysRangeForLitter = value; }
        }

        public bool MultMoms;

        private List<AgeOfRepro> m_MaleAgeOfReproData;
        private List<AgeOfRepro> m_FemaleAgeOfReproData;
        public List<AgeOfRepro> MaleAgeOfReproData
        {
            get { return m_MaleAgeOfReproData; }
        }
        public List<AgeOfRepro> FemaleAgeOfReproData
        {
            get { return m_FemaleAgeOfReproData; }
        }

        private List<AgeOfRepro> m_MaleAgeOfFIRSTReproData;
        private List<AgeOfRepro> m_FemaleAgeOfFIRSTReproData;
        public List<AgeOfRepro> MaleAgeOfFIRSTReproData
        {
            get { return m_MaleAgeOfFIRSTReproData; }
        }
        public List<AgeOfRepro> FemaleAgeOfFIRSTReproData
        {
            get { return m_FemaleAgeOfFIRSTReproData; }
        }

        private List<AgeOfRepro> m_MaleAgeOfLASTReproData;
        private List<AgeOfRepro> m_FemaleAgeOfLASTReproData;
        public List<AgeOfRepro> MaleAgeOfLASTReproData
        {
            get { return m_MaleAgeOfLASTReproData; }
        }
        public List<AgeOfRepro> FemaleAgeOfLASTReproData
        {
            get { return m_FemaleAgeOfLASTReproData; }
        }

        /// <summary>
        /// Mean and median ages per sex for all, first and last reproduction, filled near the end
        /// of the constructor.
        /// </summary>
        private AORStats MaleFIRST;
        private AORStats MaleALL;
        private AORStats MaleLAST;
        private AORStats FemaleFIRST;
        private AORStats FemaleALL;
        private AORStats FemaleLAST;

        /// <summary>
        /// Filled by getInterBirthIntervals and then read by getIBIPlotData.
        /// </summary>
        private List<InterBirthInterval> m_lIBI;
        private List<IBIPlotData> m_IBIPlotData;
        public List<InterBirthInterval> ListIBI
        {
            get { return m_lIBI; }
        }

        public List<IBIPlotData> IBIFreqData
        {
            get { return m_IBIPlotData; }
        }

        private List<PO> m_ParentOffspring;
        public List<PO> ParentOffspring
        {
            get { return m_ParentOffspring; }
        }

        //to hold gestation length
        private int gest;

        public int GestLength
        {
            get { return gest; }
        }

        private Population m_pop;
        private DemographyType m_demog;

        /// <summary>
        /// days becomes the litter grouping window, and g the gestation length in days that is
        /// subtracted from male ages. The all-ages lists must exist before the first and last steps
        /// read them, and all six lists must exist before the means and medians. The litters must
        /// exist before the intervals, and the intervals before the plot data.
        /// </summary>
        public ReproductiveSummary(DemographyType demog, Population pop, int days, int g)
        {
            m_pop = pop;
            m_demog = demog;

            gest = g;

            MultMoms = anyMultMoms();

            m_DaysRangeForLitter = days;
            m_Litters = new List<Litter>();
            getLitters();

            LitterStatistics LS = new LitterStatistics(m_demog, m_Litters);

            BirthSexRatio BSR = new BirthSexRatio(m_pop, m_demog);

            getAgeOfReproData(SexCode.Female);
            getAgeOfReproData(SexCode.Male);

            getFIRSTAgeOfReproData(SexCode.Female);
            getFIRSTAgeOfReproData(SexCode.Male);

            getLASTAgeOfReproData(SexCode.Female);
            getLASTAgeOfReproData(SexCode.Male);

            MaleALL.mean = getMeanAOR(SexCode.Male, m_MaleAgeOfReproData);
            MaleALL.median = getMedianAOR(SexCode.Male, m_MaleAgeOfReproData);

            MaleFIRST.mean = getMeanAOR(SexCode.Male, m_MaleAgeOfFIRSTReproData);
            MaleFIRST.median = getMedianAOR(SexCode.Male, m_MaleAgeOfFIRSTReproData);

            MaleLAST.mean = getMeanAOR(SexCode.Male, m_MaleAgeOfLASTReproData);
            MaleLAST.median = getMedianAOR(SexCode.Male, m_MaleAgeOfLASTReproData);

            FemaleALL.mean = getMeanAOR(SexCode.Female, m_FemaleAgeOfReproData);
            FemaleALL.median = getMedianAOR(SexCode.Female, m_FemaleAgeOfReproData);

            FemaleFIRST.mean = getMeanAOR(SexCode.Female, m_FemaleAgeOfFIRSTReproData);
            FemaleFIRST.median = getMedianAOR(SexCode.Female, m_FemaleAgeOfFIRSTReproData);

            FemaleLAST.mean = getMeanAOR(SexCode.Female, m_FemaleAgeOfLASTReproData);
            FemaleLAST.median = getMedianAOR(SexCode.Female, m_FemaleAgeOfLASTReproData);

            getInterBirthIntervals();
            getIBIPlotData();
        }

        /// <summary>
        /// Takes each master-list individual with a dam listed, dam code Single and a known birth
        /// date, then sorts by key so each dam's offspring lie together in date order. It then
        /// walks that order: an offspring joins the open litter when it has the same dam string and
        /// was born within DaysRangeForLitter days of that litter's first member, otherwise it
        /// opens a new litter. IDs run L1, L2 and so on in sorted order.
        /// </summary>
        private void getLitters()
        {
            List<indivData> lc = new List<indivData>();
            indivData ic;

            foreach (Individual i in m_pop.IndividualListMaster)
            {
                if (i.Dam.Count != 0)
                {
                    if (i.DamCode == ParentCode.Single)
                    {
                        // Year 1 is the year of DateTime's default value, and it is read here as a
                        // missing birth date.
                        if (i.BirthDate.Year != 1)
                        {
                            //no missing birthdates
                            ic = new indivData(i);
                            lc.Add(ic);
                        }
                    }
                }
            }

            lc.Sort((x, y) => x.key.CompareTo(y.key));

            int lnum = 1;
            List<int> ltups = new List<int>();

            // Without an offspring that has a known dam and a known birth date there are no litters.
            if (lc.Count == 0) return;
            // The first sorted offspring opens litter 1. mom, key, LBDOB and mKey describe the
            // open litter and are replaced each time a new one starts.
            Individual mom = lc[0].i;
            string key = lc[0].ma;
            DateTime LBDOB = lc[0].i.BirthDate;
            string mKey = lc[0].key;

            ltups.Add(0);

            for (int i = 1; i < lc.Count; i++)
            {
                // The distance is measured from the litter's first member, not the previous one.
                // With a 3-day window, births on days 0, 2 and 5 give litters {0, 2} and {5},
                // because day 5 is 5 days from day 0.
                TimeSpan ts = LBDOB - lc[i].i.BirthDate;

                int diff = (int)Math.Abs(ts.TotalDays);

                if (lc[i].ma == key && diff <= m_DaysRangeForLitter)
                {
                    ltups.Add(i);
                }
                else
                {
                    // A litter is written out when the next offspring starts a new one; the
                    // group still open after the last offspring is added after the loop.
                    Litters.Add(makeLitter(lnum, LBDOB, mom, mKey, ltups, lc));
                    lnum++;
                    ltups.Clear();

                    mom = lc[i].i;
                    key = lc[i].ma;
                    LBDOB = lc[i].i.BirthDate;
                    mKey = lc[i].key;

                    ltups.Add(i);
                }
            }

            Litters.Add(makeLitter(lnum, LBDOB, mom, mKey, ltups, lc));
        }

        /// <summary>
        /// The litter numbered lnum, born on LBDOB to mom's dam, holding the offspring of lc at
        /// the positions in ltups.
        /// </summary>
        private Litter makeLitter(int lnum, DateTime LBDOB, Individual mom, string mKey, List<int> ltups, List<indivData> lc)
        {
            // The date estimate comes from the first member's DOBEst, and Mother is the first
            // entry of that member's dam list.
            Litter li = new Litter();
            li.ID = "L" + lnum.ToString();
            li.DOLB = LBDOB;
            li.DOLBEst = mom.DOBEst;
            li.Mother = mom.Dam[0];
            li.key = mKey;

            foreach (int imemb in ltups)
            {
                li.Members.Add(lc[imemb].i);
            }

            return li;
        }

        /// <summary>
        /// Returns true at the first active demographic individual with two or more dams, and false
        /// if there is none.
        /// </summary>
        private bool anyMultMoms()
        {
            foreach (Individual ind in m_pop.IndividualListDemActive)
            {
                if (ind.Dam.Count > 1)
                { return true; }
            }

            return false;
        }

        /// <summary>
        /// Builds one record per parent-offspring link of the given sex over the whole master list.
        /// A link is skipped when either birth date is missing, and an offspring with two dams or
        /// sires gives two records.
        /// </summary>
        private void getAgeOfReproData(PMxCoreData.SexCode sex)
        {
            List<AgeOfRepro> laor;

            if (sex == SexCode.Female)
            {
                m_FemaleAgeOfReproData = new List<AgeOfRepro>();
                laor = m_FemaleAgeOfReproData;
            }
            else
            {
                m_MaleAgeOfReproData = new List<AgeOfRepro>();
                laor = m_MaleAgeOfReproData;
            }

            foreach (Individual ind in m_pop.IndividualListMaster)
            {
                List<Individual> parList;

                if (sex == SexCode.Male)
                { parList = ind.Sire; }
                else
                { parList = ind.Dam; }

                foreach (Individual par in parList)
                {
                    if (par.BirthDate.Year != 1)
                    {
                        if (ind.BirthDate.Year != 1)
                        {
                            AgeOfRepro AOR = new AgeOfRepro();
                            AOR.DateOfBirth = ind.BirthDate;
                            AOR.DateOfParentBirth = par.BirthDate;
                            AOR.Offspring = ind;
                            AOR.Parent = par;

                            TimeSpan difference = ind.BirthDate - par.BirthDate;
                            // For example, a sire born 1000 days before the offspring with a
                            // gestation length of 150 gets 850; dams keep the plain difference.
                            if (sex == SexCode.Male)
                            { AOR.AgeAtBirthDays = difference.TotalDays - gest; }
                            else
                            { AOR.AgeAtBirthDays = difference.TotalDays; }

                            laor.Add(AOR);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the record with the smallest age for each parent ID. The all-ages list is sorted
        /// by parent ID, then by ascending age, so the first record in each ID run is that parent's
        /// youngest age at reproduction. This must run after getAgeOfReproData for the same sex.
        /// </summary>
        private void getFIRSTAgeOfReproData(PMxCoreData.SexCode sex)
        {
            List<AgeOfRepro> fAOR, aAOR; ;

            if (sex == SexCode.Male)
            {
                m_MaleAgeOfFIRSTReproData = new List<AgeOfRepro>();
                fAOR = m_MaleAgeOfFIRSTReproData;
                aAOR = m_MaleAgeOfReproData;
            }
            else
            {
                m_FemaleAgeOfFIRSTReproData = new List<AgeOfRepro>();
                fAOR = m_FemaleAgeOfFIRSTReproData;
                aAOR = m_FemaleAgeOfReproData;
            }

            List<AgeOfRepro> sortedList = aAOR.OrderBy(x => x.Parent.ID).ThenBy(x => x.AgeAtBirthDays).ToList();
            // With no records the first-age list stays empty.
            if (sortedList.Count == 0) return;

            string id = sortedList[0].Parent.ID;
            AgeOfRepro aor = sortedList[0];

            // A parent's record is added when the next parent starts, and the final parent in
            // the sorted order after the loop.
            foreach (AgeOfRepro ao in sortedList)
            {
                if (ao.Parent.ID != id)
                {
                    fAOR.Add(aor);
                    id = ao.Parent.ID;
                    aor = ao;
                }
            }

            fAOR.Add(aor);
        }

        /// <summary>
        /// Works like the first-age step but sorts ages in descending order, so each parent's
        /// oldest age is kept. A parent with ages 400, 900 and 650 days yields 900 here and 400 in
        /// the first-age list.
        /// </summary>
        private void getLASTAgeOfReproData(PMxCoreData.SexCode sex)
        {
            List<AgeOfRepro> lAOR, aAOR; ;

            if (sex == SexCode.Male)
            {
                m_MaleAgeOfLASTReproData = new List<AgeOfRepro>();
                lAOR = m_MaleAgeOfLASTReproData;
                aAOR = m_MaleAgeOfReproData;
            }
            else
            {
                m_FemaleAgeOfLASTReproData = new List<AgeOfRepro>();
                lAOR = m_FemaleAgeOfLASTReproData;
                aAOR = m_FemaleAgeOfReproData;
            }

            List<AgeOfRepro> sortedList = aAOR.OrderBy(x => x.Parent.ID).ThenByDescending(x => x.AgeAtBirthDays).ToList();
            if (sortedList.Count == 0) return;

            string id = sortedList[0].Parent.ID;
            AgeOfRepro aor = sortedList[0];

            foreach (AgeOfRepro ao in sortedList)
            {
                if (ao.Parent.ID != id)
                {
                    lAOR.Add(aor);
                    id = ao.Parent.ID;
                    aor = ao;
                }
            }

            lAOR.Add(aor);
        }

        private double getMedianAOR(SexCode sex, List<AgeOfRepro> laor)
        {
            double med;
            // Works on a sorted copy, so the order of the caller's list is left unchanged.
            List<AgeOfRepro> tlaor = laor.OrderBy(x => x.AgeAtBirthDays).ToList();

            // Despite its name, this holds the count. For example, with ages 100, 200, 300, 400, m
            // = 2 and the median is (300 + 200) / 2 = 250. With no records it is NaN, as the mean is.
            int odd = tlaor.Count();
            int m = tlaor.Count() / 2;
            if (odd == 0) return double.NaN;

            if (odd % 2 == 0)
            {
                med = (tlaor[m].AgeAtBirthDays + tlaor[m - 1].AgeAtBirthDays) / 2;
            }
            else
            {
                med = tlaor[m].AgeAtBirthDays;
            }

            return med;
        }

        /// <summary>
        /// Divides the sum by the count; for an empty list that is 0 / 0, which gives NaN for
        /// doubles.
        /// </summary>
        private double getMeanAOR(SexCode sex, List<AgeOfRepro> laor)
        {
            double ncount = 0;
            double sum = 0;

            foreach (AgeOfRepro AOR in laor)
            {
                sum += AOR.AgeAtBirthDays;
                ncount += 1;
            }

            return sum / ncount;
        }

        /// <summary>
        /// Sorts litters by mother ID, then by birth date, and takes the gap between each litter
        /// and the one before it when both have the same mother. The first litter of each mother
        /// only resets momID, and gaps of zero days are skipped. For one mother's litters on days
        /// 0, 200 and 450 this gives 200 and 250.
        /// </summary>
        private void getInterBirthIntervals()
        {
            m_lIBI = new List<InterBirthInterval>();

            List<Litter> sorted = Litters.OrderBy(x => x.Mother.ID).ThenBy(x => x.DOLB).ToList();
            if (sorted.Count == 0) return;

            string momID = sorted[0].Mother.ID;

            for (int i = 1; i < m_Litters.Count; i++)
            {
                Litter l = sorted[i];

                if (l.Mother.ID == momID)
                {
                    TimeSpan ts = l.DOLB - sorted[i - 1].DOLB;

                    if (ts.TotalDays != 0)
                    {
                        InterBirthInterval I = new InterBirthInterval();

                        I.Dam = l.Mother;
                        I.Off1 = sorted[i - 1].Members[0];
                        I.Off2 = l.Members[0];
                        // The cast drops any fraction of a day.
                        I.IBI = (int)ts.TotalDays;

                        m_lIBI.Add(I);
                    }
                }
                else
                {
                    momID = l.Mother.ID;
                }
            }
        }

        /// <summary>
        /// Bins the intervals into a histogram. The bin width is 1.2 times the range, truncated,
        /// then integer-divided by 18, with a minimum of 1. Edges run from one width below the
        /// minimum to at most one width above the maximum. For intervals 200, 250 and 380 the range
        /// is 180 and the width is 216 / 18 = 12, giving edges 188, 200, up to 392, and 17 bins.
        /// </summary>
        private void getIBIPlotData()
        {
            m_IBIPlotData = new List<IBIPlotData>();

            // With no intervals, mins stays above maxs, the width falls back to 1 and the edge
            // loop adds nothing, so the plot data ends up empty.
            int mins = 9999999;
            int maxs = 0;

            foreach (InterBirthInterval ibi in m_lIBI)
            {
                if (ibi.IBI < mins) { mins = ibi.IBI; }
                if (ibi.IBI > maxs) { maxs = ibi.IBI; }
            }

            List<int> Points = new List<int>();

            int range = maxs - mins;

            int c = (int)(1.2 * range) / 18;
            if (c < 1) { c = 1; }

            for (int i = mins - c; i <= maxs + c; i = i + c)
            { Points.Add(i); }

            for (int i = 0; i < Points.Count - 1; i++)
            {
                IBIPlotData ipd = new IBIPlotData();

                foreach (InterBirthInterval ibi in m_lIBI)
                {
                    // A bin includes its lower edge and excludes its upper one, so in the example
                    // above 380 is counted in the bin labelled 380.
                    if (ibi.IBI >= Points[i] && ibi.IBI < Points[i + 1])
                    {
                        ipd.yFreq += 1;
                    }
                }

                ipd.xlableIBI = Points[i].ToString();

                m_IBIPlotData.Add(ipd);
            }
        }

        /// <summary>
        /// Returns the individuals of the given sex that have at least one offspring, each paired
        /// with its offspring list. livingParents selects the active list; otherwise the master
        /// list is used.
        /// </summary>
        public List<PO> GetParentOffspring(PMxCoreData.SexCode sex, bool livingParents)
        {
            List<PO> lpo = new List<PO>();

            List<Individual> lind;

            if (livingParents)
            { lind = m_pop.IndividualListActive; }
            else //everybody
            { lind = m_pop.IndividualListMaster; }

            foreach (Individual ind in lind)
            {
                if (ind.Sex == sex)
                {
                    if (ind.NumberOffspring > 0)
                    {
                        PO po = new PO();
                        po.Parent = ind;
                        po.Offspring = ind.Offspring;
                        lpo.Add(po);
                    }
                }
            }

            //sort from least to greatest number of offspring
            List<PO> temp = lpo.OrderBy(x => x.NOffspring).ToList();

            return temp;
        }
    }
}
