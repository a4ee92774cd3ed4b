using System;



namespace PMxCoreData

{
    /// <summary>
    /// Square table of kinship values indexed by animal position on both axes; the value for a pair
    /// is the same whichever animal comes first.
    /// </summary>
    public class KinshipMatrix
    {
        public double[,] kinships;

        public KinshipMatrix(int kount)
        {
            // Size kount by kount, every entry starting at 0; indexes must lie in 0..kount-1 or
            // the array access throws.
            kinships = new double[kount, kount];
        }
        public double getkin(int a1, int a2)
        {
            return kinships[a1, a2];
        }
        public void setkin(int a1, int a2, double kin)
        {
            // Writing both cells keeps the table symmetric, so getkin(a, b) and getkin(b, a)
            // always agree after a setkin.
            kinships[a2, a1] = kinships[a1, a2] = kin;
        }

    }

    /// <summary>
    /// Represents a possible pair of Individuals for mating
    /// </summary>
    public class Pair : IComparable
    {
        private Individual m_sire;
        private Individual m_dam;
        /// <summary>
        /// Defaults to 1, so a pair with no estimate set counts as certain to succeed.
        /// </summary>
        private double m_psuccess = 1;
        /// <summary>
        /// -5 lies outside the range of a real inbreeding coefficient, so it marks F as not yet
        /// computed.
        /// </summary>
        private double m_F = -5;
        /// <summary>
        /// Same not-computed marker as F.
        /// </summary>
        private double m_Fadj = -5;
        private double m_dGDincr;
        private double m_dGD;
        private double m_dFGEincr;
        private double m_dFGE;
        private int m_MSI;
        private double m_nkids;
        private double m_Known;
        private string m_Location = "";
        private string m_Notes = "";

        // Constructor
        public Pair() { }

        // Properties

        /// <summary>
        /// The proposed Individual as Sire
        /// </summary>
        public Individual Sire
        {
            get
            {
                return m_sire;
            }
            set
            {
                m_sire = value;
            }
        }
        /// <summary>
        /// The proposed Individual as Dam
        /// </summary>
        public Individual Dam
        {
            get
            {
                return m_dam;
            }
            set
            {
                m_dam = value;
            }
        }

        /// <summary>
        /// Optional value, often used to estimate probability of successful breeding
        /// </summary>
        public double ProbSuccess
        {
            get
            {
                return m_psuccess;
            }
            set
            {
                m_psuccess = value;
            }
        }

        public double Known
        {
            get
            {
                return m_Known;
            }
            set
            {
                m_Known = value;
            }
        }
        /// <summary>
        /// The estimated number of kids from a breeding
        /// </summary>
        public double NKids
        {
            get
            {
                return m_nkids;
            }
            set
            {
                m_nkids = value;
            }
        }

        /// <summary>
        /// The inbreeding coefficient of the projected offspring of this pair
        /// </summary>
        public double F
        {
            get
            {
                return m_F;
            }
            set
            {
                m_F = value;

            }
        }
        public double Fadj
        {
            get
            {
                return m_Fadj;
            }
            set
            {
                m_Fadj = value;
            }
        }

        /// <summary>
        /// Contribution to values by base population
        /// </summary>
        public double dGD
        {
            get
            {
                return m_dGD;
            }
            set
            {
                m_dGD = value;
            }
        }

        /// <summary>
        /// Contribution to incremental value of mating that includes a new base population expansion (dGD)
        /// usually found in Selector's differential selection
        /// </summary>
        public double dGDincr
        {
            get
            {
                return m_dGDincr;
            }
            set
            {
                m_dGDincr = value;
            }
        }
        /// <summary>
        /// Contribution to values by currently founded live animals.
        /// </summary>
        public double dFGE
        {
            get
            {
                return m_dFGE;
            }
            set
            {
                m_dFGE = value;
            }
        }
        /// <summary>
        /// Contribution to incremental value of mating that includes new contribution of a mating
        /// (dFGE) - last dFGE
        /// </summary>
        public double dFGEincr
        {
            get
            {
                return m_dFGEincr;
            }
            set
            {
                m_dFGEincr = value;
            }
        }

        /// <summary>
        /// Mating sibling index;
        /// 0 = no sib matings
        /// 1 = 1/2 sib matings included
        /// 2 = full sibling matings included
        /// </summary>
        public int MSI
        {
            get
            {
                return m_MSI;
            }
            set
            {
                m_MSI = value;
            }
        }

        /// <summary>
        /// Optional set of comments about this proposed mating
        /// </summary>
        public string Notes
        {
            get
            {
                return m_Notes;
            }
            set
            {
                m_Notes = value;
            }
        }

        /// <summary>
        /// Optional mating location
        /// </summary>
        public string Location
        {
            get
            {
                return m_Location;
            }
            set
            {
                m_Location = value;
            }
        }

        /// <summary>
        /// Sorts by configuration; it will sort, for example A1B1 ahead of A1B2
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public int CompareTo(object o)
        {
            // Throws if o is not a Pair; a null o or a pair without both parents throws on the ID
            // reads.
            Pair p = (Pair) o;
            // Joining sire ID and dam ID orders pairs by sire first, then dam, when IDs have equal
            // length; with unequal lengths the join can blur that order.
            string s1 = m_sire.ID + m_dam.ID;
            string s2 = p.Sire.ID + p.Dam.ID;
            // Ordinal-looking but culture-sensitive string comparison, as string.CompareTo uses
            // the current culture.
            return s1.CompareTo( s2 );
        }
    }
}
