/*
 * Splits the population's active individuals into subpopulations by their Region text and
 * registers each with a MetaPopulation. It then builds one row of labelled statistics per
 * subpopulation and copies the upper triangle of the metapopulation's matrix into MKb. The
 * constructor has to run createMetaPop first, because getData and getMKb both read the
 * subpopulations it creates. The rows in Data follow the order of MetaPop.SubPops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Genetics;
using PMxCoreData;
using Demography;
using System.Windows.Forms;


namespace Overview
{
    public class CompareRegions
    {
        /// <summary>
        /// One labelled cell of a subpopulation row; the label is the localized text for the key
        /// passed in, and the value is boxed as given.
        /// </summary>
        public struct Datum
        {
            public string Text;
            public object Value;
            public Datum(string txt, object val)
            {
                this.Text = PMxWarning.StringLibrary.LookupValueFromKey(txt);
                this.Value = val;
            }
        }
        private MetaPopulation m_MetaPop;
        private List<SubPopulation> m_SubPops;
        DemographyType m_demog;

        private List<List<Datum>> m_Data = new List<List<Datum>>();
        Population m_pop;
        double[,] m_MKb;
        public List<List<Datum>> Data { get => m_Data; set => m_Data = value; }
        public int NStats = 11;
        public MetaPopulation MetaPop { get => m_MetaPop; set => m_MetaPop = value; }
        public List<SubPopulation> SubPops { get => m_SubPops; set => m_SubPops = value; }
        public double[,] MKb { get => m_MKb; set => m_MKb = value; }

        public CompareRegions(Population pop, DemographyType demog)
        {
            // Stored before createMetaPop so that later stages can read the population, and the
            // demography that the age-class counts ask for each individual.
            m_demog = demog;
            m_pop = pop;
            m_SubPops = new List<SubPopulation>();
            m_MetaPop = new MetaPopulation(m_pop, m_SubPops);
            createMetaPop();
            m_MKb = new double[m_SubPops.Count, m_SubPops.Count];
            m_SubPops = m_MetaPop.SubPops;
            getData();
            getMKb();
        }
        private void getMKb()
        {
            // Copies only the entries with i < j; the diagonal and lower triangle keep the array's
            // zero default. With three subpopulations the cells filled are [0,1], [0,2] and [1,2].
            for (int i = 0; i < m_SubPops.Count - 1; i++)
            {
                for (int j = i + 1; j < m_SubPops.Count; j++)
                {
                    m_MKb[i, j] = m_MetaPop.MetaMatrix[i, j];
                }
            }
        }
        private void getData()
        {
            // Every row gets the same ten entries in a fixed order, so a column index means the
            // same statistic in every row. Genetic values are rounded to three decimals.
            foreach (SubPopulation subpop in m_MetaPop.SubPops)
            {
                List<Datum> li = new List<Datum>();
                li.Add(new Datum("N", subpop.N));
                li.Add(new Datum("M.F.U", getSexRatio(subpop)));
                li.Add(new Datum("N Pre-Breeding Age", this.getNPreRepro(subpop)));
                li.Add(new Datum("N Breeding Age", this.getNBreedingAge(subpop)));
                li.Add(new Datum("N Post-Breeding Age", this.getNPostRepro(subpop)));
                li.Add(new Datum("Gene Diversity", Math.Round(subpop.GeneDiversity, 3)));
                li.Add(new Datum("Average Inbreeding", Math.Round(subpop.MeanInbreeding, 3)));
                li.Add(new Datum("Prop. Pedigree Known", Math.Round(subpop.PedKnown, 3)));
                li.Add(new Datum("# Founders", this.getFounders(subpop)));
                li.Add(new Datum("# Potential Founders", subpop.NumPotFounders));
                m_Data.Add(li);
            }
        }
        /// <summary>
        /// A founder counts only when its contribution is strictly above zero, so zero entries are
        /// skipped.
        /// </summary>
        private int getFounders(SubPopulation s)
        {
            int ctr = 0;
            foreach (double d in s.FounderContributions)
            {
                if (d > 0.00)
                {
                    ctr++;
                }
            }
            return ctr;
        }
        /// <summary>
        /// Any sex other than Male or Female counts as unknown. For example, 3 males, 5 females and
        /// 1 unknown give "3.5.1".
        /// </summary>
        private string getSexRatio(SubPopulation s)
        {
            int m = 0;
            int f = 0;
            int u = 0;
            foreach (Individual indiv in s.Members)
            {
                if (indiv.Sex == SexCode.Male)
                {
                    m++;
                }
                else if (indiv.Sex == SexCode.Female)
                {
                    f++;
                }
                else
                {
                    u++;
                }
            }
            return m.ToString() + "." + f.ToString() + "." + u.ToString();
        }
        /// <summary>
        /// Each individual is classed as pre-breeding by the demography's Overview. The count is
        /// returned as a double.
        /// </summary>
        private double getNPreRepro(SubPopulation s)
        {
            double ctr = 0;
            foreach (Individual indiv in s.Members)
            {
                if (m_demog.Overview.IsPreRepro(indiv))
                {
                    ctr++;
                }
            }
            return ctr;
        }
        private double getNPostRepro(SubPopulation s)
        {
            double ctr = 0;
            foreach (Individual indiv in s.Members)
            {
                if (m_demog.Overview.IsPostRepro(indiv))
                {
                    ctr++;
                }
            }
            return ctr;
        }
        /// <summary>
        /// Uses the same counting pattern as the pre- and post-breeding methods, but asks
        /// IsBreedingAge.
        /// </summary>
        private double getNBreedingAge(SubPopulation s)
        {
            double ctr = 0;
            foreach (Individual indiv in s.Members)
            {
                if (m_demog.Overview.IsBreedingAge(indiv))
                {
                    ctr++;
                }
            }
            return ctr;
        }
        /// <summary>
        /// First pass collects the distinct region strings in the order they are first seen, adding
        /// one empty list per region. Because every list is still empty when the names are sorted,
        /// the lists stay aligned with the sorted names by index. Example: regions "B", "A", "B"
        /// give ["B","A"], which sorts to ["A","B"], and the three individuals go to lists 1, 0 and
        /// 1.
        /// </summary>
        private void createMetaPop()
        {
            List<string> m_RegionLi = new List<string>();
            List<List<Individual>> li = new List<List<Individual>>();
            for (int ctr = 0; ctr < m_pop.IndividualListActive.Count; ctr++)
            {
                string st = m_pop.IndividualListActive[ctr].Region;
                int index = m_RegionLi.IndexOf(st);
                if (index < 0)
                {
                    m_RegionLi.Add(st);
                    li.Add(new List<Individual>());
                }
            }
            m_RegionLi.Sort();
            foreach (Individual i in m_pop.IndividualListActive)
            {
                int j = m_RegionLi.IndexOf(i.Region);
                li[j].Add(i);
            }
            // A region that is empty or only whitespace is labelled "NO REGION". Any other region
            // keeps its own text as the subpopulation name.
            for (int ctr = 0; ctr < m_RegionLi.Count; ctr++)
            {
                string txt = "NO REGION";
                if (m_RegionLi[ctr].Trim() != "")
                {
                    txt = m_RegionLi[ctr];
                }
                SubPopulation subpop = new SubPopulation(m_pop, li[ctr], txt, null, false);
                m_MetaPop.Add(subpop,false);
            }

        }

    }
}
