/*
 * Holds one animal's record in a pedigree population: identity, sex, dates, parent lists with
 * parentage probabilities, offspring and mates, management flags, free-text fields, move histories
 * and many genetic results stored per assumption. Importers write values through plain properties
 * or through the string-taking _SetX methods, which parse text, map abbreviations to enums and
 * append a localized change note to Notes. Analysis code stores results through the indexed SetX
 * methods and the Current and Dynamic properties. The _GetX methods format those results for
 * tables, showing '???' or '---' while a field still holds its negative starting value, and the
 * _GraphGetX methods return the raw numbers for plotting. Descendant lists are built recursively
 * over Offspring and filtered by the inheritance mode, and ID is the key for equality, hashing,
 * lookup and ordering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using static PMxCoreData.PMxWarning;

namespace PMxCoreData
{
    /// <summary>
    /// Records are equal by ID and ordered through CompareTo on the displayed ID, which can carry a
    /// '  U' suffix, so equality and ordering do not use quite the same string.
    /// </summary>
    public class Individual :IComparable<Individual>
    {
        /// <summary>
        /// Equal only when both objects have the same runtime type and identical ID strings. The ==
        /// test is ordinal and case-sensitive, so 'a1' and 'A1' are different records here even
        /// though GetIndividual would match either one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            Individual other = (Individual)obj;
            return this.ID == other.ID;
        }

        /// <summary>
        /// Hashes the same string that Equals compares, so equal records always hash alike. Because
        /// ID is settable, a record whose ID changes while it sits in a hashed collection stays
        /// filed under the hash of its old ID.
        /// </summary>
        public override int GetHashCode()
        {
            return this.m_UniqueID.GetHashCode();
        }

        private bool m_Founder;


        /// <summary>
        /// Gone is true is death, missing, missed - "Out of the population"
        /// Gone is important - This animal was selected; did not die a demographic death.
        /// Managed becomes false when the animal is gone (dies, lost, missed)
        /// </summary>
        public bool Gone
        {
            // Gone has no field of its own: it reads and writes the negation of GenManaged, so
            // setting Gone = true is the same as GenManaged = false.
            get
            {
                return !GenManaged;
            }
            set
            {
                GenManaged = !value;
            }
        }
        /// <summary>
        /// Wraps m_GenHist, which starts true; _SetGenHist writes the same field from text.
        /// </summary>
        public bool GenHist
        {
            get
            {
                return m_GenHist;
            }
            set
            {
                m_GenHist = value;
            }
        }
 
        /// <summary>
        /// Includes History!  DemManaged becomes false when the animal is Demographically gone (dies, lost, missed)
        /// </summary>
        public bool DemManaged
        {
            get
            {
                return m_DemManaged;
            }
            set
            {
                m_DemManaged = value;
            }
        }

        /// <summary>
        /// Inverse view of m_DemManaged, the field DemManaged also reads, so DemGone = true leaves
        /// DemManaged false and the reverse.
        /// </summary>
        public bool DemGone
        {
            get
            {
                return !m_DemManaged;
            }
            set
            {
                m_DemManaged = !value;
            }
        }

        /// <summary>
        /// These are the outputs
        /// </summary>
        private string m_UniqueID = ""; //Unique ID
        /// <summary>
        /// Local ID, returned by _GetLocalID; _SetLocalID logs a 'set' note while this is empty and
        /// a 'changed from' note with the old value otherwise.
        /// </summary>
        private string m_PID = ""; //Local ID
        /// <summary>
        /// Setting Sex through the property also rewrites m_AssignedSex; writing this field
        /// directly would not.
        /// </summary>
        private SexCode m_Sex = SexCode.Unknown; //Sex
        private SexCode m_AssignedSex = SexCode.Unknown; //Sex
        private Entity m_Entity;//Entity-Animal or embryo

        private ReproductiveStatus m_ReproductiveStatus;//MN
        private MatingType m_MatingType;//MatingType

        /// <summary>
        /// A default DateTime, whose Year is 1, marks a missing birth date; SetAge, IsAliveOn,
        /// _GetBirthDate and _GetParentAges all test Year == 1 or Year &lt;= 1 for it.
        /// </summary>
        private DateTime m_BirthDate;
        private DateTime m_DeathDate;
        /// <summary>
        /// Describes how exact BirthDate is; SetAge gives no age when its Type is After, Before,
        /// Undefined or Unknown, and _GetBirthDateEst shows its DisplayAs text.
        /// </summary>
        public DateEstType DOBEst = new DateEstType();
        /// <summary>
        /// Precision of DeathDate; for a dead animal SetAge gives no age when its Type is Unknown,
        /// Before or After.
        /// </summary>
        public DateEstType DODEst = new DateEstType();
        /// <summary>
        /// Left at the default DateTime by the constructor. SetAlive treats any year below 2 as no
        /// gone date, and _GetGoneDate prints '--' for year 1.
        /// </summary>
        public DateTime GoneDate;

        private bool m_DemSelected; //Demographics only if true
        private bool m_Lost; //Is the individual lost?
        /// <summary>
        /// When true, GetAgeDays, GetAgeYears, _GetAgeDays and _GetAgeYears report no age (-1 or
        /// dashes) whatever m_Age holds.
        /// </summary>
        private bool m_ltf;  //long term fosterage?
        private bool m_Alive; //is this animal alive
        /// <summary>
        /// Read by SetAlive: an animal that is not selected is never made managed there, even when
        /// alive.
        /// </summary>
        private bool m_Selected; // is this animal selected by user criteria

        //The combination of GenManaged, GenHist, and DemManaged controls the analytic/demograhic algorithm
        //Control for the Analytic Model
        public bool GenManaged = true;  //true if yes, false if no
        /// <summary>
        /// Starts true; only GenHist, _SetGenHist and _GetGenHistory touch it.
        /// </summary>
        private bool m_GenHist = true;
 
        //Control for the Demographic Model
        private bool m_DemManaged = true;

        /// <summary>
        /// Stored through Culled and never read by other members here.
        /// </summary>
        private bool m_Culled; //if this animal was culled as predictably not mattering later.
        private int m_nPairs; //the number of breeding pairs this animal is part of.

        /// <summary>
        /// Public index that starts at -1.
        /// </summary>
        public int iMatrix = -1;

        /// <summary>
        /// Age in days, -1 when no age can be derived. SetAge and SetAgeDays write it, and every
        /// age getter treats a negative value as unknown.
        /// </summary>
        private int m_Age = -1; //derived from birthdate and status
        /// <summary>
        /// -1 until an age class is assigned; _GetAgeClass prints '---' for any negative value.
        /// </summary>
        private int m_AgeClass = -1; //created from user defined age classes using age
        private int m_StageIndex = -1;//created from user defined stages using current resource

        /// <summary>
        /// Parent code for the dam side. Single, Multiple, UNK and WILD each lead GetLineageDam to
        /// a different result, and WILD on either side makes isWild true and _GetMyFounders print
        /// 'WILD' when no founders are known.
        /// </summary>
        private ParentCode m_DamCode; //How single, multiple parentage
        private ParentCode m_SireCode;  //How single, multiple parentage
        /// <summary>
        /// Resolved dam records, filled by callers through Dam. m_DamID holds the typed IDs and
        /// m_DamProb the matching probabilities, kept parallel by index.
        /// </summary>
        private List<Individual> m_Dam = new List<Individual>(); //Pointers to the Individuals that are the parents
        private List<string> m_DamID = new List<string>(); //string input by user, retained in output.  These are not confirmed until later
        /// <summary>
        /// Entry i is the probability for m_DamID[i]; _GetDam and _GetDamProb show only as many
        /// entries as the shorter of these two lists.
        /// </summary>
        private List<double> m_DamProb = new List<double>(); //string to work with output.

        /// <summary>
        /// Resolved sire records, parallel by index to m_SireID and m_SireProb in the same way as
        /// the dam lists.
        /// </summary>
        private List<Individual> m_Sire = new List<Individual>(); //Pointers to the Individuals that are the parents
        private List<string> m_SireID = new List<string>(); //string input by user, retained in output
        private List<double> m_SireProb = new List<double>(); //string to work with output.

        //Common
        private double m_Size; //should be > = 1 , typically 1
        private double m_Certain;
        private double m_Certainty;

        //For an Individual record
        private double m_FixedKnown = -1;//overrides internal m_PedKnownUse
        /// <summary>
        /// Every three-element array below is indexed by the int value of a ProbAssumptions member
        /// through its Get/Set pair; an enum value outside 0 to 2 would throw
        /// IndexOutOfRangeException.
        /// </summary>
        private double[] m_SumKinKnown = new double[3];
        private double[] m_SumKVKnown = new double[3];
        /// <summary>
        /// Starts at -1 for each assumption, the same starting value the display code treats as
        /// unknown for the kinship figures.
        /// </summary>
        private double[] m_KinKnown = new double[] { -1, -1, -1 };
        private double[] m_pedKnown = new double[3];//proportion of offspring genomic material known in the entity
        private double[] m_AnalKnown = new double[3];//Amount of uncertainty resorbed by the analytic process;

        /// <summary>
        /// Starts at -1 for each assumption; once copied into MKCurrent, _GetMK shows '???' for
        /// anything not above -0.999.
        /// </summary>
        private double[] m_MK = new double[] { -1, -1, -1 };//Mean Kinship for each pair of animal's birthdates
        private double[] m_KV = new double[] { -1, -1, -1 };//Kinship value for each pair of animal's birthdates
        /// <summary>
        /// Starts at -10 for each assumption; when such a value reaches FOKECurrent, _GetFOKE
        /// prints '???' because it tests for exactly -10.
        /// </summary>
        private double[] m_FOKE = new double[] { -10, -10, -10 };//FOKE for each birthdate pair

        /// <summary>
        /// Six slots indexed by the int value of a GeneticsAssumptions member through GetF and
        /// SetF; each starts at -10, a value the F display getters show as '???' because they print
        /// only values above -5.
        /// </summary>
        private double[] m_F = new double[] { -10, -10, -10, -10, -10, -10 };//Status::NoGenetics, Status::Founder, Status::Analytic, Status::Pedigree, Status::GraphTwo, Status::GraphAll
        /// <summary>
        /// Three slots indexed by ProbAssumptions through GetFk and SetFk, each starting at -10.
        /// </summary>
        private double[] m_Fk = new double[] { -10, -10, -10 }; //estimated using kinships for each ProbAssumption (upper bound)

        /// <summary>
        /// Six slots indexed by GeneticsAssumptions through GetGen and SetGen; unlike m_F these
        /// start at zero.
        /// </summary>
        private double[] m_Gen = new double[6];//Generation measure, based on pedigree

        private double[] m_GU = new double[3];
        private double[] m_GUDescend = new double[3];
        private double[] m_ProbLoss = new double[3];
        /// <summary>
        /// Starts at zero for each assumption; AddPrOffspring then folds further probabilities into
        /// it as independent chances.
        /// </summary>
        private double[] m_prOffspring = new double[3];//convolved with mating type and parental probabilities

        //For GUI display
        private double m_MKCurrent = -1;//MK as selected by the user
        /// <summary>
        /// -1 means unranked; _GetMKRank prints '---' for any negative rank.
        /// </summary>
        private int m_MKRank = -1;
        /// <summary>
        /// _GetBalancedRank compares with exactly -0.1 and prints '---' only for that value, so any
        /// other number, including other negatives, is shown as a rank.
        /// </summary>
        private double m_GVBalancedRank = -0.1; // -10 or less is indication of unset or unknown
        /// <summary>
        /// Shown by _GetKV only when above -0.999, so the starting -1 prints '---'.
        /// </summary>
        private double m_KVCurrent = -1;
        private int m_KVRank = -1;
        private double m_FOKECurrent = -10;
        /// <summary>
        /// Starts at -10; _GetF prints '???' for any value at or below -5.
        /// </summary>
        private double m_FCurrent = -10;//inbreeding as selected by the user, known pedigree bounds
        private double m_GUCurrent;
        private double m_GUDescCurrent;
        private double m_GenCurrent;
        private double m_PrLossCurrent;
        private double m_prOffspringCurrent;
        /// <summary>
        /// FWild, FUnk and Fkw all start at -10 and are printed by their _Get methods only when
        /// above -5.
        /// </summary>
        private double m_FWild = -10;
        private double m_FUnk = -10;
        private double m_Fkw = -10;
        /// <summary>
        /// Starts at -1; _GetKinshipsKnown prints '---' for any negative value.
        /// </summary>
        private double m_KinKnownUse=-1; //what remains uncertain for fetal loss
        /// <summary>
        /// Starts at zero and drives the '  U' marker: _GetID and GetIDPadU append it unless this
        /// exceeds 0.999, so a new record shows the marker until a value above 0.999 is stored.
        /// </summary>
        private double m_PedKnownUse;
        /// <summary>
        /// Shown by _GetAnalyticInfluence while GenManaged is true, and used by
        /// _GetMyFounderContribs when no founder contributions are listed.
        /// </summary>
        private double m_AnalyticKnown;
        private int m_LivingOffspring;
        private int m_ma;
        private int m_pa;
        /// <summary>
        /// Dynamic mean kinship; _GetMKdynamic shows it only when above -0.999.
        /// </summary>
        private double m_MKDyn = -1;//dynamic display MK
        private int m_MKRankDyn = -1;
        private double m_KVDyn = -1;
        private int m_KVRankDyn = -1;
        private double m_FOKEDyn = -10;
        /// <summary>
        /// The delta and value fields from here on all start at -1. Their _Get display methods
        /// print them as percentages only when above -0.999, while the GetX and _GraphGetX methods
        /// scale them by 100 with no such check, so an unset -1 comes out as -100.
        /// </summary>
        private double m_CullDeltaGDyn = -1;
        private double m_CullGDyn = -1;
        private double m_CullDeltaGD = -1;
        private double m_breedDeltaGDyn = -1;
        private double m_breedDeltaGD = -1;
        private double m_CullDeltaGV = -1;
        private double m_breedDeltaGVDyn = -1;
        private double m_breedDeltaGV = -1;
        private double m_CullDeltaGVDyn = -1;
        private double m_breedKWDyn = -1;
        private double m_breedKW = -1;
        private double m_CullKWDyn = -1;
        private double m_CullKW = -1;
        
        
        /// <summary>
        /// Replaced wholesale by clearRecs, which the constructor calls, so its mates and offspring
        /// lists exist from construction on; the rec* properties and _GetRec* methods all read
        /// through it.
        /// </summary>
        public recommendation Recs;

        /// <summary>
        /// Held for callers through NeonateDeath.
        /// </summary>
        private NeonatalMort m_NeonateDeath;

        /// <summary>
        /// Management set names, joined by _GetManagementSets; m_MgtSetMK is addressed by a
        /// separate index passed in by callers.
        /// </summary>
        public List<string> myManagementSets = new List<string>();
        public List<GRBSample> myGRBSamples = new List<GRBSample>();
        public List<string> myGRBs = new List<string>();

        /// <summary>
        /// One mean kinship per management-set index; positions that were never written hold -1.
        /// </summary>
        private List<double> m_MgtSetMK = new List<double>(); //one for each Management set?

        /// <summary>
        /// Pads the list with -1 until MSindex is a valid position, then writes it. For example,
        /// with one entry and MSindex 3 it appends three entries, leaves positions 1 and 2 at -1
        /// and stores val at 3. A negative index skips the loop and throws on assignment. The
        /// result is always true.
        /// </summary>
        public bool SetMgtSetMK(int MSindex, double val)
        {
            while(m_MgtSetMK.Count <= MSindex)
            {
                m_MgtSetMK.Add(-1.0);
            }
            m_MgtSetMK[MSindex] = val;
            return true;
        }
        /// <summary>
        /// Returns -1 for any index past the end, the same value padding leaves in never-written
        /// positions, so callers cannot tell the two apart.
        /// </summary>
        public double GetMgtSetMK(int MSindex)
        {
            if (m_MgtSetMK.Count <= MSindex) return -1;
            return m_MgtSetMK[MSindex];
        }
        public void ClearMgtSetMKs()
        {
            m_MgtSetMK.Clear();
        }
        /// <summary>
        /// Out-of-range indexes are ignored; removing an entry shifts every later entry down by
        /// one, so indexes held by callers for later sets move with it.
        /// </summary>
        public void RemoveMgtSetMK(int MSindex)
        {
            if (m_MgtSetMK.Count <= MSindex) return;
            m_MgtSetMK.RemoveAt(MSindex);
        }

        /// <summary>
        /// Plain wrapper on m_GVBalancedRank; see the field for the value _GetBalancedRank treats
        /// as unset.
        /// </summary>
        public double GVBalancedRank
        {
            get
            {
                return m_GVBalancedRank;
            }
            set
            {
                m_GVBalancedRank = value;
            }
        }


        /// <summary>
        /// -1 prints '???' in _GetReproGoals; _SetReproGoals stores 0 for blank text rather than
        /// restoring -1.
        /// </summary>
        private int m_LifetimeReproGoal = -1;
        /// <summary>
        /// Defaults to 1.0; _SetVx stores 0 for blank text, and _GetVx shows the value only when it
        /// is zero or more.
        /// </summary>
        private double m_Vx = 1.0;

        /// <summary>
        /// Exposed read-only through Alleles; callers fill and read the list itself.
        /// </summary>
        private List<int> m_Alleles = new List<int>();  //Each animal can have a set of diploid sequence patterns

        /// <summary>
        /// Direct offspring records. NumberOffspring counts them, findMyDescs recurses through
        /// them, and the reproduction-year and last-birth getters read their birth dates.
        /// </summary>
        private List<Individual> m_Offspring = new List<Individual>(); //should be list of pointer to the animals with this one as a parent
        /// <summary>
        /// Prior mates, returned both by Mates and GetPriorMates and joined by _GetPriorMates.
        /// </summary>
        private List<Individual> m_myMates = new List<Individual>(); //should be list of pointer to the animals with this one as a parent
        private string m_Location = "";
        private List<string> m_Association = new List<string>();
        private string m_Region = "";
        private string m_SocialGroup = "";
        /// <summary>
        /// Missing makes _GetBirthType return an empty string; _SetBirthType stores Missing again
        /// for blank text.
        /// </summary>
        private BirthType m_BirthType = BirthType.Missing;
        private string m_Country = "";
        private string m_Program = "";//internal record keeping for PM programs, how it entered and left the population for tracking
        private string m_AsstRepro = "";
        private List<string> m_ARDams = new List<string>();
        private List<string> m_ARSires = new List<string>();
        private string m_Notes = "";
        private string m_OtherID = "";
        private string m_HouseName = "";
        /// <summary>
        /// White stands for no flag: _GetFlag returns an empty string for it and the colour's name
        /// for any other colour.
        /// </summary>
        private Color m_Flag = Color.White;

        /// <summary>
        /// Founder records for this animal. With none listed, _GetMyFounders prints 'WILD' or 'UNK'
        /// from the parent codes instead.
        /// </summary>
        public List<Individual> myFounders = new List<Individual>();
        /// <summary>
        /// Contributions shown by _GetMyFounderContribs, which falls back to AnalyticKnown when
        /// this list is empty.
        /// </summary>
        public List<double> myFounderContrib = new List<double>();
        /// <summary>
        /// Filled by findMyDescs and cleared whenever iMode is assigned, so descendant lists follow
        /// the mode last set.
        /// </summary>
        public List<Individual> myDescendants = new List<Individual>();
        public List<double> myDescContrib = new List<double>();

        private List<string> m_UDF = new List<string>();
        private List<string> m_grbUDF = new List<string>();

        //move history
        public List<move> gMoves = new List<move>();
        /// <summary>
        /// Demographic moves; IsAliveOn uses them instead of the birth and death dates whenever at
        /// least one exists.
        /// </summary>
        public List<move> dMoves = new List<move>();

        /// <summary>
        /// The recommendation getters below read Recs directly and turn its enum members into their
        /// names with ToString.
        /// </summary>
        public string recProgram {
            get
            {
                return Recs.pmp.ToString();
            }
        }
        public string breedRec{
            get 
            {
                return Recs.breedRec.ToString();
            }}
        public string disposition{
            get 
            {
                return Recs.disp.ToString();
            }
            }
        public string newLocation
        {
            get 
            {
                return Recs.newLocation;
            }
            set
            {
                Recs.newLocation = value;
            }
        }
        public string recNotes
        {
            get { return Recs.notes; }
            set { Recs.notes = value; }
        }
        /// <summary>
        /// Formats recommended mates by ID: empty list gives '', one mate gives the bare ID, and
        /// more give '[A|B|C]'.
        /// </summary>
        public string recMates
        {
            get 
            {
                if (Recs.mates.Count == 0) return "";
                if (Recs.mates.Count == 1) return Recs.mates[0].ID;
                string s = "[" + Recs.mates[0].ID;
                for (int i = 1; i < Recs.mates.Count; i++)
                {
                    s += "|" + Recs.mates[i].ID;
                }
                s += "]";
                return s;
            }
        }
        /// <summary>
        /// Same format for recommended offspring numbers, each written with the default ToString of
        /// its double value.
        /// </summary>
        public string recOffspring
        {
            get 
            { 
                if (Recs.offspring.Count == 0) return "";
                if (Recs.offspring.Count == 1) return Recs.offspring[0].ToString();
                string s = "[" + Recs.offspring[0].ToString();
                for (int i = 1; i < Recs.offspring.Count; i++)
                {
                    s += "|" + Recs.offspring[i].ToString();
                }
                s += "]";
                return s;
            }
        }
        /// <summary>
        /// Resets every recommendation to its defaults: program Unknown, DoNotBreed, Hold, no
        /// destination, empty mate and offspring lists and empty notes. Any mates held earlier are
        /// dropped with the old object.
        /// </summary>
        public void clearRecs()
        {
            Recs = new recommendation();
            Recs.pmp = PMprogram.Unknown;
            Recs.breedRec = BreedRecommend.DoNotBreed;
            Recs.disp = Disposition.Hold;
            Recs.newLocation = "";
            Recs.mates = new List<Individual>();
            Recs.offspring = new List<double>();
            Recs.notes = "";
        }
        /// <summary>
        /// Main constructor
        /// </summary>
        public Individual()//initialized to defaults
        {
            // GoneDate keeps the default DateTime, which SetAlive and _GetGoneDate treat as unset,
            // and clearRecs gives Recs its defaults.
            GoneDate = new DateTime();
            clearRecs();
        }

        public string ID
        {
            get
            {
                return m_UniqueID;
            }
            // Equals, GetHashCode, CompareTo and GetIndividual all key on this value.
            set
            {
                m_UniqueID = value;
            }
        }

        public string PID
        {
            get
            {
                return m_PID;
            }
            set
            {
                m_PID = value;
            }
        }

        public Entity Entity
        {
            get
            {
                return m_Entity;
            }
            set
            {
                m_Entity = value;
            }
        }

        public SexCode Sex
        {
            get
            {
                return m_Sex;
            }
            // Female and Male are copied into AssignedSex; Hermaphrodite, Abnormal, Asexual and
            // Unknown all reset it to Unknown. Ploidy is not recomputed here, so iMode has to be
            // assigned after Sex for the sex-linked modes to see the right sex.
            set
            {
                m_Sex = value;
                if (m_Sex == SexCode.Female)
                    m_AssignedSex = SexCode.Female;
                else if (m_Sex == SexCode.Male)
                    m_AssignedSex = SexCode.Male;
                else
                    m_AssignedSex = SexCode.Unknown;
            }
        }
        /// <summary>
        /// Can be set apart from Sex to override the copy made by the Sex setter; the next write to
        /// Sex overwrites it again.
        /// </summary>
        public SexCode AssignedSex
        {
            get{
                return m_AssignedSex;
            }
            set{
                m_AssignedSex = value;
            }
        }

        /// <summary>
        /// Description of this animal's breeding and birth
        /// </summary>
        public ReproductiveStatus ReproductiveStatus
        {
            get
            {
                return m_ReproductiveStatus;
            }
            set
            {
                m_ReproductiveStatus = value;
            }
        }
        public DateTime BirthDate
        {
            get
            {
                return m_BirthDate;
            }
            set
            {
                m_BirthDate = value;
            }
        }
        public DateTime DeathDate
        {
            get
            {
                return m_DeathDate;
            }
            set
            {
                m_DeathDate = value;
            }
        }
        /// <summary>
        /// alive is based on the input
        /// </summary>
        public bool Alive
        {
            get
            {
                return m_Alive;
            }
            set
            {
                m_Alive = value;
            }
        }
        /// <summary>
        /// Selected of false means that this animal is individually not under consideration
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
            }
        }
        public bool DemSelected
        {
            get
            {
                return m_DemSelected;
            }
            set
            {
                m_DemSelected = value;
            }
        }

        /// <summary>
        /// Culled as expected to not be important
        /// </summary>
        public bool Culled
        {
            get
            {
                return m_Culled;
            }
            set
            {
                m_Culled = value;
            }
        }
        /// <summary>
        /// Number of breeding pairs this animal will be involved with
        /// </summary>
        public int nPairs
        {
            get { return m_nPairs; }
            set { m_nPairs = value; }
        }
        /// <summary>
        /// As requested
        /// </summary>
        public int LifetimeReproGoal
        {
            get { return m_LifetimeReproGoal; }
            set { m_LifetimeReproGoal = value; }
        }
        public MatingType MatingType 
        {
            get 
            {
                return m_MatingType;
            }
            set
            {
                m_MatingType = value;
            }
        }

        public bool Founder
        {
            get
            {
                return m_Founder;
            }
            set
            {
                m_Founder = value;
            }
        }
        /// <summary>
        /// this animal has a wild parent
        /// </summary>
        public bool isWild
        {
            // True when either parent code is WILD; it is derived on every read and cannot be set.
            get
            {
                return m_DamCode == ParentCode.WILD || m_SireCode == ParentCode.WILD;
            }
        }
        public ParentCode DamCode
        {
            get
            {
                return m_DamCode;
            }
            set
            {
                m_DamCode = value;
            }
        }
        public ParentCode SireCode
        {
            get
            {
                return m_SireCode;
            }
            set
            {
                m_SireCode = value;
            }
        }
        /// <summary>
        /// Returns the record's own list, so callers that add or remove dams change this animal
        /// directly; the same holds for the other list properties below.
        /// </summary>
        public List<Individual> Dam
        {
            get
            {
                return m_Dam;
            }
        }
        public List<string> DamID
        {
            get
            {
                return m_DamID;
            }
        }
        /// <summary>
        /// Joins the typed dam IDs with plain commas and no brackets, unlike the '[a|b]' format of
        /// _GetDam, and shows all IDs whether or not each has a probability.
        /// </summary>
        public string DamIDString
        {
            get 
            {
                return string.Join(",", m_DamID);
            }
        }
        public List<double> DamProb
        {
            get
            {
                return m_DamProb;
            }
        }
        public List<Individual> Sire
        {
            get
            {
                return m_Sire;
            }
        }
        public List<string> SireID
        {
            get
            {
                return m_SireID;
            }
        }
        public string SireIDString
        {
            get
            {
                return string.Join(",", m_SireID);
            }
        }
        public List<double> SireProb
        {
            get
            {
                return m_SireProb;
            }
        }

        public List<Individual> Offspring
        {
            get
            {
                return m_Offspring;
            }
        }
        public List<Individual> Mates
        {
            get
            {
                return m_myMates;
            }
        }
        /// <summary>
        /// Builds a new list on each call, in the order of the offspring list, including default
        /// dates for offspring with no birth date.
        /// </summary>
        public List<DateTime> OffspringBirthdates
        {
            get
            {
                List < DateTime > birthdates = new List<DateTime>();
                for (int i = 0; i < m_Offspring.Count; i++)
                {
                    birthdates.Add(m_Offspring[i].BirthDate);
                }
                return birthdates;
            }
        }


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

        public string AsstRepro
        {
            get
            {
                return m_AsstRepro;
            }
            set
            {
                m_AsstRepro = value;
            }
        }

        /// <summary>
        /// The setter swaps in the caller's list, so later changes to that list show up here.
        /// </summary>
        public List<string> ARDams
        {
            get
            {
                return m_ARDams;
            }
            set
            {
                m_ARDams = value;
            }
        }
        /// <summary>
        /// An empty list gives '', a single entry comes back bare, and two or more are wrapped as
        /// '[a|b]'; most list getters in this class use this same format.
        /// </summary>
        public string ARDamsList()
        {
            if (m_ARDams.Count == 0) return "";
            if (m_ARDams.Count == 1) return m_ARDams[0];
            string s = "[" + m_ARDams[0];
            for (int i = 1; i < m_ARDams.Count; i++)
            {
                s += "|" + m_ARDams[i];
            }

            s += "]";
            return s;
        }
        /// <summary>
        /// Appends without checking for duplicates and always returns true.
        /// </summary>
        public bool AddARDam(string aR)
        {
            m_ARDams.Add(aR);
            return true;
        }
        public List<string>  ARSires
        {
            get
            {
                return m_ARSires;
            }
            set
            {
                m_ARSires = value;
            }
        }
        public string ARSiresList()
        {
            if (m_ARSires.Count == 0) return "";
            if (m_ARSires.Count == 1) return m_ARSires[0];
            string s = "[" + m_ARSires[0];
            for (int i = 1; i < m_ARSires.Count; i++)
            {
                s += "|" + m_ARSires[i];
            }

            s = s + "]";
            return s;
        }
        public bool AddARSire(string aR)
        {
            m_ARSires.Add(aR);
            return true;
        }
        public List<string> Associations
        {
            get
            {
                return m_Association;
            }
            set
            {
                m_Association = value;
            }
        }
        /// <summary>
        /// Getter joins associations in the '[a|b]' format.
        /// </summary>
        public string Assocs
        {
            get
            {
                if (m_Association.Count == 0) return "";
                if (m_Association.Count == 1) return m_Association[0];
                string s = "[" + m_Association[0];
                for (int i = 1; i < m_Association.Count; i++)
                {
                    s += "|" + m_Association[i];
                }

                s = s + "]";
                return s;
            }
            // Replaces all associations with the whole value as one entry, with no splitting;
            // _SetAssociations is the path that splits delimited text.
            set
            {
                m_Association.Clear();
                m_Association.Add(value);
            }
        }
        public bool AddAssociation(string assoc)
        {
            m_Association.Add(assoc);
            return true;
        }
        public string Region
        {
            get
            {
                return m_Region;
            }
            set
            {
                m_Region = value;
            }
        }
        public string SocialGroup
        {
            get
            {
                return m_SocialGroup;
            }
            set
            {
                m_SocialGroup = value;
            }
        }
        public string Country
        {
            get
            {
                return m_Country;
            }
            set
            {
                m_Country = value;
            }
        }
        public string Program
        {
            get
            {
                return m_Program;
            }
            set
            {
                m_Program = value;
            }
        }

        public BirthType birthType
        {
            get
            {
                return m_BirthType;
            }
            set
            {
                m_BirthType = value;
            }
        }

        //outputs
        /// <summary>
        /// mean kinship to breeding population and this animal
        /// </summary>
        public double MKDynamic
        {
            get
            {
                return m_MKDyn;
            }
            set
            {
                m_MKDyn = value;
            }
        }
        /// <summary>
        /// rank of this mk
        /// </summary>
        public int MKRankDynamic
        {
            get
            {
                return m_MKRankDyn;
            }
            set
            {
                m_MKRankDyn = value;
            }
        }
        /// <summary>
        /// kinship value to breeding population and this animal
        /// </summary>
        public double KVDynamic
        {
            get
            {
                return m_KVDyn;
            }
            set
            {
                m_KVDyn = value;
            }
        }
        /// <summary>
        /// rank of this kv
        /// </summary>
        public int KVRankDynamic
        {
            get
            {
                return m_KVRankDyn;
            }
            set
            {
                m_KVRankDyn = value;
            }
        }
        /// <summary>
        /// Inbreeding of offspring future animals may have
        /// </summary>
        public double FOKEDynamic
        {
            get
            {
                return m_FOKEDyn;
            }
            set
            {
                m_FOKEDyn = value;
            }
        }
        public double MKCurrent
        {
            get
            {
                return m_MKCurrent;
            }
            set
            {
                m_MKCurrent = value;
            }
        }
        public int MKRank
        {
            get
            {
                return m_MKRank;
            }
            set
            {
                m_MKRank = value;
            }
        }
        public double KVCurrent
        {
            get
            {
                return m_KVCurrent;
            }
            set
            {
                m_KVCurrent = value;
            }
        }
        public int KVRank
        {
            get
            {
                return m_KVRank;
            }
            set
            {
                m_KVRank = value;
            }
        }
        public double FOKECurrent
        {
            get
            {
                return m_FOKECurrent;
            }
            set
            {
                m_FOKECurrent = value;
            }
        }
        public double GUCurrent
        {
            get
            {
                return m_GUCurrent;
            }
            set
            {
                m_GUCurrent = value;
            }
        }
        public double GUDescCurrent
        {
            get
            {
                return m_GUDescCurrent;
            }
            set
            {
                m_GUDescCurrent = value;
            }
        }
        public double PrLossCurrent
        {
            get
            {
                return m_PrLossCurrent;
            }
            set
            {
                m_PrLossCurrent = value;
            }
        }
        public double FCurrent
        {
            get
            {
                return m_FCurrent;
            }
            set
            {
                m_FCurrent = value;
            }
        }
        public double GenCurrent
        {
            get
            {
                return m_GenCurrent;
            }
            set
            {
                m_GenCurrent = value;
            }
        }

        /// <summary>
        /// When used
        /// </summary>
        public double KinKnownUse
        {
            get
            {
                return m_KinKnownUse;
            }
            set
            {
                m_KinKnownUse = value;
            }
        }

        /// <summary>
        /// When used
        /// </summary>
        public double PedKnownUse
        {
            get
            {
                return m_PedKnownUse;
            }
            set
            {
                m_PedKnownUse = value;
            }
        }

        /// <summary>
        /// When used
        /// </summary>
        public double AnalyticKnown
        {
            get
            {
                return m_AnalyticKnown;
            }
            set
            {
                m_AnalyticKnown = value;
            }
        }


        public double FWild
        {
            get
            {
                return m_FWild;
            }
            set
            {
                m_FWild = value;
            }
        }
        public double FUnk
        {
            get
            {
                return m_FUnk;
            }
            set
            {
                m_FUnk = value;
            }
        }
        public double Fkw
        {
            get
            {
                return m_Fkw;
            }
            set
            {
                m_Fkw = value;
            }
        }

        /// <summary>
        /// delta G diversity  This is static, using static MK
        /// </summary>
        public double CullDeltaGD
        {
            get
            {
                return m_CullDeltaGD;
            }
            set
            {
                m_CullDeltaGD = value;
            }
        }

        /// <summary>
        /// delta G diversity E(delta G | breed) dynamic
        /// </summary>
        public double BreedDeltaGDyn
        {
            get
            {
                return m_breedDeltaGDyn;
            }
            set
            {
                m_breedDeltaGDyn = value;
            }
        }

        /// <summary>
        /// If breed, this is the reduction in diversity we'd expect.
        /// </summary>
        public double BreedDeltaGD
        {
            get
            {
                return m_breedDeltaGD;
            }
            set
            {
                m_breedDeltaGD = value;
            }
        }
        /// <summary>
        /// Static if breeding is eliminated
        /// </summary>
        public double CullDeltaGDyn
        {
            get
            {
                return m_CullDeltaGDyn;
            }
            set
            {
                m_CullDeltaGDyn = value;
            }
        }
        /// <summary>
        /// Contribution of this animal to reducing diversity if culled, dynamic
        /// </summary>
        public double CullGDyn
        {
            get
            {
                return m_CullGDyn;
            }
            set
            {
                m_CullGDyn = value;
            }
        }
        /// <summary>
        /// if culled, diversity (static)
        /// </summary>
        public double CullDeltaGV
        {
            get
            {
                return m_CullDeltaGV;
            }
            set
            {
                m_CullDeltaGV = value;
            }
        }
        /// <summary>
        /// Expected Change if bred or if culled; not stochastic
        /// </summary>
        public double BreedDeltaGVDyn
        {
            get
            {
                return m_breedDeltaGVDyn;
            }
            set
            {
                m_breedDeltaGVDyn = value;
            }
        }
        /// <summary>
        /// Expected Change if bred or if culled; not stochastic
        /// </summary>
        public double BreedDeltaGV
        {
            get
            {
                return m_breedDeltaGV;
            }
            set
            {
                m_breedDeltaGV = value;
            }
        }
        /// <summary>
        /// if culled, diversity dynamic
        /// </summary>
        public double CullDeltaGVDyn
        {
            get
            {
                return m_CullDeltaGVDyn;
            }
            set
            {
                m_CullDeltaGVDyn = value;
            }
        }
        /// <summary>
        /// Quits, Static
        /// </summary>
        public double CullKW
        {
            get
            {
                return m_CullKW;
            }
            set
            {
                m_CullKW = value;
            }
        }
        /// <summary>
        /// What the expected impact on Diversity for culling would be - dynamic
        /// </summary>
        public double CullKWDyn
        {
            get
            {
                return m_CullKWDyn;
            }
            set
            {
                m_CullKWDyn = value;
            }
        }
        /// <summary>
        /// Dynamic
        /// </summary>
        public double BreedKW
        {
            get
            {
                return m_breedKW;
            }
            set
            {
                m_breedKW = value;
            }
        }

        /// <summary>
        /// Dynamic
        /// </summary>
        public double BreedKWDyn
        {
            get
            {
                return m_breedKWDyn;
            }
            set
            {
                m_breedKWDyn = value;
            }
        }
        /// <summary>
        /// Set from outside and kept apart from NumberOffspring, which counts the offspring list.
        /// </summary>
        public int LivingOffspring
        {
            get
            {
                return m_LivingOffspring;
            }
            set
            {
                m_LivingOffspring = value;
            }
        }
        /// <summary>
        /// Derived from the offspring list each time it is read.
        /// </summary>
        public int NumberOffspring
        {
            get
            {
                return m_Offspring.Count;
            }
        }


        public double prOffspringCurrent
        {
            get
            {
                return m_prOffspringCurrent;
            }
            set
            {
                m_prOffspringCurrent = value;
            }
        }


        /// <summary>
        /// count the number of animals in the population this epitomizes in Single or Multiple - PerSe does not take this into account
        /// </summary>
        public double Size
        {
            get
            {
                return m_Size;
            }
            set
            {
                m_Size = value;
            }
        }

        /// <summary>
        /// Minimum estimate on certainty of pedigree (not per se)
        /// </summary>
        public double Certain
        {
            get
            {
                return m_Certain;
            }
            set
            {
                m_Certain = value;
            }
        }

        /// <summary>
        /// Pedigree certainty = Parentage guaranteed certain + Ped certainty from hist guaranteed certain (1 if no record)
        /// </summary>
        public double Certainty
        {
            get
            {
                return m_Certainty;
            }
            set
            {
                m_Certainty = value;
            }
        }
        /// <summary>
        /// Returns the same list object as Mates.
        /// </summary>
        public List<Individual> GetPriorMates()
        {
            return m_myMates;
        }
        /// <summary>
        /// Age has a memory of death in the past
        /// </summary>
        public int AgeDays
        {
            // Raw m_Age, returned even when ltf is true, unlike GetAgeDays.
            get
            {
                return m_Age;
            }
            set
            {
                m_Age = value;
            }
        }
        /// <summary>
        /// -1 for an unknown age or an ltf animal; otherwise the stored age in days.
        /// </summary>
        public int GetAgeDays()
        {
            if (m_Age < 0 || m_ltf) return -1;
            return m_Age;
        }
        /// <summary>
        /// Whole years by truncating days / 365.25: 730 days gives 1.998 and so 1, while 731 days
        /// gives 2.001 and so 2. Returns -1 under the same conditions as GetAgeDays.
        /// </summary>
        public int GetAgeYears()
        {
            if (m_Age < 0 || m_ltf) return -1;
            return (int)(m_Age / 365.25);
        }
        /// <summary>
        /// Same field as Lost, under a second name.
        /// </summary>
        public bool GetLost
        {
            get
            {
                return m_Lost;
            }
            set
            {
                m_Lost = value;
            }
        }
        /// <summary>
        /// Derives m_Age in days. A living animal is aged on ADate and a dead one at its death
        /// date, and each exit path below stores -1 when the dates are missing or too loosely
        /// estimated.
        /// </summary>
        public void SetAge(DateTime ADate)
        {
            // Year 1 is the default DateTime, used throughout this class as no date entered.
            if (m_BirthDate.Year == 1) //no birthdate
            {
                m_Age = -1;
                return;
            }
            // An estimate that only bounds the birth date, or has no defined type, gives no age.
            if (  DOBEst.Type == DateEstTypes.After
               || DOBEst.Type == DateEstTypes.Before
               || DOBEst.Type == DateEstTypes.Undefined
               || DOBEst.Type == DateEstTypes.Unknown)
            {
                m_Age = -1;
                return;
            }
            // Living animals are aged on ADate using date parts only, so an ADate 30 days after
            // birth gives 30 whatever the time of day.
            if (m_Alive)
            {
                m_Age = (ADate.Date - m_BirthDate.Date).Days;
            }
            else if (m_DeathDate.Year == 1
                || DODEst.Type == DateEstTypes.Unknown
                || DODEst.Type == DateEstTypes.Before
                || DODEst.Type == DateEstTypes.After)
            {
                // A dead animal with no death date, or one only bounded before or after, gets no
                // age.
                m_Age = -1;
            }
            else
            {
                // Dead animals are aged at death, so the age stops growing after that date.
                m_Age = (m_DeathDate.Date - m_BirthDate.Date).Days;
            }
        }
        /// <summary>
        /// No checks for missing dates: with a year-1 birth date the result is a very large day
        /// count, which is why _GetParentAges tests both birth dates before calling this.
        /// </summary>
        public int GetAgeOn(DateTime ADate)
        {
            return (ADate.Date - m_BirthDate.Date).Days;
        }
        /// <summary>
        /// Answers whether the animal was present on a date, using demographic moves when it has
        /// any and birth and death dates otherwise.
        /// </summary>
        public bool IsAliveOn(DateTime date)
        {
            // Without moves the animal counts as present only if it has a birth date strictly
            // before the date and is either alive or died on or after that date.
            if (dMoves.Count == 0)
            {
                if (BirthDate.Year > 1
                    && BirthDate < date
                    && (Alive || DeathDate >= date))
                {
                    return true;
                }
                return false;
            }
            // With moves, the first move that covers the date decides and the search stops there.
            bool found = false;
            foreach (move mv in dMoves)
            {
                // Moves with no entry date are skipped, as are moves that start after the date.
                if (mv.datein.Year <= 1) continue;
                if (mv.datein > date) continue;
                // A move that ended before the date still counts when it ended with AliveOut;
                // otherwise it is skipped.
                if (mv.dateout < date && mv.typeout != MoveType.AliveOut) continue;
                found = true;
                break;
            }
            return found;
        }
        /// <summary>
        /// Writes m_Age directly, bypassing the date rules in SetAge.
        /// </summary>
        public void SetAgeDays(int days)
        {
            m_Age = days;
        }
        /// <summary>
        /// Index into a table of age-class data; -1 means none assigned.
        /// </summary>
        public int AgeClass //index into global table of ageclassdata.
        {
            get
            {
                return m_AgeClass;
            }
            set
            {
                m_AgeClass = value;
            }
        }
        public int StageIndex
        {
            get
            {
                return m_StageIndex;
            }
            set
            {
                m_StageIndex = value;
            }
        }
        //other helper functions
        public bool Lost
        {
            get
            {
                return m_Lost;
            }
            set
            {
                m_Lost = value;
            }
        }
        /// <summary>
        /// Permanent foster after genetic import
        /// </summary>
        public bool ltf
        {
            get
            {
                return m_ltf;
            }
            set
            {
                m_ltf = value;
            }
        }

        public NeonatalMort NeonateDeath
        {
            get
            {
                return m_NeonateDeath;
            }
            set
            {
                m_NeonateDeath = value;
            }
        }

        /// <summary>
        /// The Get/Set pairs below read and write one slot of their array, indexed by the enum's
        /// int value, with no range check beyond the array's own.
        /// </summary>
        public double GetF(GeneticsAssumptions ga)
        {
            return m_F[(int)ga];
        }
        public void SetF(GeneticsAssumptions ga, double d)
        {
            m_F[(int)ga] = d;
        }
        public double GetFk(ProbAssumptions pa)
        {
            return m_Fk[(int)pa];
        }
        public void SetFk(ProbAssumptions pa, double d)
        {
            m_Fk[(int)pa] = d;
        }

        public double GetGen(GeneticsAssumptions ga)
        {
            return m_Gen[(int)ga];
        }
        public void SetGen(GeneticsAssumptions ga, double d)
        {
            m_Gen[(int)ga] = d;
        }

        public double GetprOffspring(ProbAssumptions pA)
        {
            return m_prOffspring[(int)pA];
        }
        public void SetprOffspring(ProbAssumptions pA, double d)
        {
            m_prOffspring[(int)pA] = d;
        }
        /// <summary>
        /// Combines probabilities as independent chances: the result is 1 minus the product of the
        /// two complements. For example, a stored 0.5 and d = 0.2 give 1 - 0.8 * 0.5 = 0.6, and
        /// adding d = 0 leaves the stored value unchanged.
        /// </summary>
        public void AddPrOffspring(ProbAssumptions pA, double d)
        {
            m_prOffspring[(int)pA] = 1 - (1 - d) * (1 - m_prOffspring[(int)pA]);
        }

        public double GetPedKnown(ProbAssumptions pA)
        {
            return m_pedKnown[(int)pA];
        }

        public double GetKinKnown(ProbAssumptions pA)
        {
            return m_KinKnown[(int)pA];
        }
        public double GetAnalKnown(ProbAssumptions pA)
        {
            return m_AnalKnown[(int)pA];
        }
        public double GetSumKinKnown(ProbAssumptions pA)
        {
            return m_SumKinKnown[(int)pA];
        }
        public double GetSumKVKnown(ProbAssumptions pA)
        {
            return m_SumKVKnown[(int)pA];
        }
        public double FixedKnown
        {
            get { return m_FixedKnown; }
            // Every assignment, even of the same value, appends a localized change note to Notes
            // before storing the value.
            set 
            { 
                m_Notes+=" " + StringLibrary.LookupValueFromKey("PedigreeKnown") + " " + StringLibrary.LookupValueFromKey("changed")+"; "; 
                m_FixedKnown = value; 
            }
        }
        public void SetPedKnown(ProbAssumptions pA, double d)
        {
            m_pedKnown[(int)pA] = d;
        }

        public void SetKinKnown(ProbAssumptions pA, double d)
        {
            m_KinKnown[(int)pA] = d;
        }
        public void SetAnalKnown(ProbAssumptions pA, double d)
        {
            m_AnalKnown[(int)pA] = d;
        }
        public void SetSumKinKnown(ProbAssumptions pA, double d)
        {
            m_SumKinKnown[(int)pA] = d;
        }
        public void SetSumKVKnown(ProbAssumptions pA, double d)
        {
            m_SumKVKnown[(int)pA] = d;
        }

        public double GetMK(ProbAssumptions pA)
        {
            return m_MK[(int)pA];
        }
        public void SetMK(ProbAssumptions pA, double d)
        {
            m_MK[(int)pA] = d;
        }

        public double GetKV(ProbAssumptions pA)
        {
            return m_KV[(int)pA];
        }
        public void SetKV(ProbAssumptions pA, double d)
        {
            m_KV[(int)pA] = d;
        }

        public double GetGU(ProbAssumptions pA)
        {
            return m_GU[(int)pA];
        }
        public void SetGU(ProbAssumptions pA, double d)
        {
            m_GU[(int)pA] = d;
        }
        public double GetGUDescend(ProbAssumptions pA)
        {
            return m_GUDescend[(int)pA];
        }
        public void SetGUDescend(ProbAssumptions pA, double d)
        {
            m_GUDescend[(int)pA] = d;
        }
        public double GetProbLoss(ProbAssumptions pA)
        {
            return m_ProbLoss[(int)pA];
        }
        public void SetProbLoss(ProbAssumptions pA, double d)
        {
            m_ProbLoss[(int)pA] = d;
        }
        public double GetFOKE(ProbAssumptions pA)
        {
            return m_FOKE[(int)pA];
        }
        public void SetFOKE(ProbAssumptions pA, double d)
        {
            m_FOKE[(int)pA] = d;
        }
        public List<int> Alleles
        {
            get
            {
                return m_Alleles;
            }
        }

        public int Ma//index into dams
        {
            get
            {
                return m_ma;
            }
            set
            {
                m_ma = value;
            }
        }
        
        public int Pa
        {
            get
            {
                return m_pa;
            }
            set
            {
                m_pa = value;
            }
        }


        /// <summary>
        /// Use for animals with late contribution
        /// </summary>
        public double Vx
        {
            get
            {
                return m_Vx;
            }
            set
            {
                m_Vx = value;
            }
        }


        public string OtherID
        {
            get
            {
                return m_OtherID;
            }
            set
            {
                m_OtherID = value;
            }
        }
        public string HouseName
        {
            get
            {
                return m_HouseName;
            }
            set
            {
                m_HouseName = value;
            }
        }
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
        public Color Flag
        {
            get
            {
                return m_Flag;
            }
            set
            {
                m_Flag = value;
            }
        }
        public List<string> UDF
        {
            get
            {
                return m_UDF;
            }
        }

        public List<string> grbUDF
        {
            get
            {
                return m_grbUDF;
            }
        }
        /// <summary>
        /// Unlike _GetUDFs, this always wraps in brackets, even for a single value, and separates
        /// with ' | ' with spaces.
        /// </summary>
        public string UDFs
        {
            get
            {
                if (m_UDF.Count == 0) return "";
                string s = "[" + m_UDF[0];
                for (int i = 1; i < m_UDF.Count; i++)
                {
                    s = s + " | " + m_UDF[i];
                }
                s = s + "]";
                return s;
            }
        }
        //move histories
        public List<move> GenMoves
        {
            get
            {
                return gMoves;
            }
        }
        /// <summary>
        /// Joins the genetic moves as '[move|move]', using brackets even when there is only one; an
        /// empty list gives ''.
        /// </summary>
        public string _GetGenMoves()
        {
            if (gMoves.Count == 0) return "";
            string s = "[" + GMove(0);
            for (int i = 1; i < gMoves.Count; i++)
            {
                s += "|" + GMove(i);
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Describes one genetic move as 'typein on yyyy-MM-dd &lt;estimate&gt; to typeout on
        /// yyyy-MM-dd &lt;estimate&gt;', followed by ' at location' and '; notes' only when those
        /// are non-empty. A missing estimate object prints '(Exact: Unknown)' instead.
        /// </summary>
        private string GMove(int i)
        {
            string s = gMoves[i].typein.ToString() + " on " + gMoves[i].datein.ToString("yyyy-MM-dd");
            if (gMoves[i].dateinEst != null)
                s += " " + gMoves[i].dateinEst.AsString();
            else
                s += " (Exact: Unknown)";
            s += " to " + gMoves[i].typeout.ToString() + " on " + gMoves[i].dateout.ToString("yyyy-MM-dd");
            if (gMoves[i].dateoutEst != null)
                s += " " + gMoves[i].dateoutEst.AsString();
            else
                s += " (Exact: Unknown)";
            if (gMoves[i].location.Length > 0)
            {
                s += " at " + gMoves[i].location;
            }
            if (gMoves[i].notes.Length > 0)
            {
                s += "; " + gMoves[i].notes;
            }
            return s;
        }

        public List<move> DemMoves
        {
            get
            {
                return dMoves;
            }
        }
        /// <summary>
        /// Same format as _GetGenMoves, for demographic moves.
        /// </summary>
        public string _GetDemMoves()
        {
            if (dMoves.Count == 0) return "";
            string s = "[" + DMove(0);
            for (int i = 1; i < dMoves.Count; i++)
            {
                s += "|" + DMove(i);
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Builds the same text as GMove, from dMoves.
        /// </summary>
        private string DMove(int i)
        {
            string s = dMoves[i].typein.ToString() + " on " + dMoves[i].datein.ToString("yyyy-MM-dd");
            if (dMoves[i].dateinEst != null)
                s += " " + dMoves[i].dateinEst.AsString();
            else
                s += " (Exact: Unknown)";
            s += " to " + dMoves[i].typeout.ToString() + " on " + dMoves[i].dateout.ToString("yyyy-MM-dd");
            if (dMoves[i].dateoutEst != null)
                s += " " + dMoves[i].dateoutEst.AsString();
            else
                s += " (Exact: Unknown)";
            if (dMoves[i].location.Length > 0)
            {
                s += " at " + dMoves[i].location;
            }
            if (dMoves[i].notes.Length > 0)
            {
                s += "; " + dMoves[i].notes;
            }
            return s;
        }
        /// <summary>
        /// Lists genetic moves first, then demographic ones. A total of one move is returned bare,
        /// with no brackets.
        /// </summary>
        public string _GetMoves()
        {
            if(dMoves.Count + gMoves.Count == 0) return "";
            if (dMoves.Count + gMoves.Count == 1)
            {
                if (gMoves.Count == 1) return GMove(0);
                else return DMove(0);
            }
            // The opening entry comes from gMoves when it has any, otherwise from dMoves.
            string s = "[";
            if (gMoves.Count > 0)
            {
                s += GMove(0);
            }
            else
            {
                s += DMove(0);
            }
            for (int i = 1; i < gMoves.Count; i++)
            {
                s += "|" + GMove(i);
            }
            // Starts the demographic loop at 1 only when the first demographic move already went
            // in as the opening entry, so no move is written twice.
            for (int i = gMoves.Count > 0 ? 0 : 1; i < dMoves.Count; i++)
            {
                s += "|" + DMove(i);
            }
            s += "]";
            return s;
        }

        private InheritanceMode m_iMode;

        /// <summary>
        /// Sets the inheritance mode and derives the ploidy from it and the current sex.
        /// </summary>
        public InheritanceMode iMode
        {
            get
            {
                return m_iMode;
            }
            set
            {
                m_iMode = value;
                // Clears descendants because they depend on the mode; _GetMyDescendants rebuilds
                // them on demand.
                myDescendants.Clear();
                // Autosomal gives 2 and Maternal 1. Y gives males 1 and all others 0, W gives
                // females 1 and others 0, X gives males 1 and others 2, and Z gives females 1 and
                // others 2. Any other mode keeps the previous ploidy.
                if (m_iMode == InheritanceMode.Autosomal) m_ploidy = 2;
                else if (m_iMode == InheritanceMode.Maternal) m_ploidy = 1;
                else if (m_iMode == InheritanceMode.Ychromosome)
                    m_ploidy = m_Sex == SexCode.Male ? 1 : 0;
                else if (m_iMode == InheritanceMode.Wchromosome)
                    m_ploidy = m_Sex != SexCode.Female ? 0 : 1;
                else if (m_iMode == InheritanceMode.Xchromosome)
                    m_ploidy = m_Sex == SexCode.Male ? 1 : 2;
                else if (m_iMode == InheritanceMode.Zchromosome)
                    m_ploidy = m_Sex == SexCode.Female ? 1 : 2;
            }
        }
        /// <summary>
        /// Set only by the iMode setter; a later change of Sex does not update it.
        /// </summary>
        private int m_ploidy = 2;
        public int Ploidy
        {
            get
            {
                return m_ploidy;
            }
        }

        //For use with the founder tree - finding an animal's descendants
        public void findMyDescs()
        {
            // Collects this animal's descendants into its own myDescendants.
            findMyDescs(this);
        }
        /// <summary>
        /// Walks down the offspring recursively, adding every descendant that carries the tracked
        /// material to anim.myDescendants. The filters use this record's own mode and sex at each
        /// level of the recursion.
        /// </summary>
        public void findMyDescs(Individual anim)
        {
            // Sexes that cannot pass the material on end the branch: males under Maternal or W
            // inheritance and females under Y.
            if (m_iMode != InheritanceMode.Autosomal)
            {
                if (m_iMode == InheritanceMode.Maternal ||
                    m_iMode == InheritanceMode.Wchromosome)
                { if (Sex == SexCode.Male) return; }
                else if (m_iMode == InheritanceMode.Ychromosome)
                {
                    if (Sex == SexCode.Female) return;
                }
            }
            foreach (Individual os in Offspring)
            {
                // Meeting the starting animal again means the pedigree has a cycle, which is
                // reported by throwing.
                if (os == anim) throw new System.Exception("An animal is its own ancestor!");
                // Skipping offspring already collected keeps shared descendants from being added
                // twice and stops repeated walks through the same lines.
                if (anim.myDescendants.Contains(os)) continue;
                // X is not passed male to male and Z not female to female; W reaches only non-male
                // offspring and Y only non-female offspring.
                if (m_iMode != InheritanceMode.Autosomal)
                {
                    if (m_iMode == InheritanceMode.Xchromosome)
                    {
                        if (Sex == SexCode.Male && os.Sex == SexCode.Male)
                            continue;
                    }
                    else if (m_iMode == InheritanceMode.Zchromosome)
                    {
                        if (Sex == SexCode.Female && os.Sex == SexCode.Female)
                            continue;
                    }
                    else if (m_iMode == InheritanceMode.Wchromosome)
                    {
                        if (os.Sex == SexCode.Male)
                            continue;
                    }
                    else if (m_iMode == InheritanceMode.Ychromosome )
                    {
                        if (os.Sex == SexCode.Female)
                            continue;
                    }
                }
                // Each accepted offspring is recorded before its own offspring are searched, so
                // the list runs depth first.
                anim.myDescendants.Add(os);
                // Offspring with children of their own are searched in turn, still collecting into
                // the starting animal's list.
                if (os.NumberOffspring > 0)
                {
                    os.findMyDescs(anim);
                }
            }
        }
        /// <summary>
        /// Appends two spaces and 'U' unless PedKnownUse exceeds 0.999; GetIndividual strips this
        /// suffix again, so displayed IDs can be looked up.
        /// </summary>
        public string _GetID()
        {
            if (m_PedKnownUse > 0.999) return m_UniqueID;
            return m_UniqueID + "  U";
        }
        /// <summary>
        /// Right-aligns IDs that parse as numbers to nine characters, so '123' becomes six spaces
        /// followed by '123'; other IDs are returned unchanged.
        /// </summary>
        public string GetIDPad()
        {
            string s = m_UniqueID;
            double temp;
            if (double.TryParse(s, out temp))
                s = s.PadLeft(9, ' ');
            return s;
        }
        /// <summary>
        /// Same padding as GetIDPad, plus the '  U' marker used by _GetID.
        /// </summary>
        public string GetIDPadU()
        {
            string s = m_UniqueID;
            double temp;
            if (double.TryParse(s, out temp))
            {
                s = s.PadLeft(9, ' ');
            }
            if (m_PedKnownUse > 0.999) return s;
            return s + "  U";
        }
        public string _GetLocalID()
        {
            return m_PID;
        }
        public string _GetUniqueID()
        {
            return m_UniqueID;
        }
        /// <summary>
        /// Looks up the sex enum name as a key in the localized string table.
        /// </summary>
        public string _GetSex()
        {
            return StringLibrary.LookupValueFromKey(m_Sex.ToString());
        }
        public string _GetLocation()
        {
            return m_Location;
        }

        public string _GetPedigreeKnown()
        {
            return m_PedKnownUse.ToString("0.0000");
        }
        public string _GetKnown()
        {
            return m_PedKnownUse.ToString("0.0000");
        }
        /// <summary>
        /// Four-decimal text, or '---' while the value is negative.
        /// </summary>
        public string _GetKinshipsKnown()
        {
            if (m_KinKnownUse < 0) return "---";
            return m_KinKnownUse.ToString("0.0000");
        }
        /// <summary>
        /// '---' while the animal is not genetically managed, whatever the stored value.
        /// </summary>
        public string _GetAnalyticInfluence()
        {
            if (!GenManaged) return "---";
            return m_AnalyticKnown.ToString("0.0000");
            
        }
        public string _GetCertainty()
        {
            return m_Certainty.ToString("0.0000");
        }
        
        /// <summary>
        /// '????' for a missing birth date, else the yyyy-MM-dd form.
        /// </summary>
        public string _GetBirthDate()
        {
            if (m_BirthDate.Year == 1) return "????";
            return m_BirthDate.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// 'U' when the birth date is missing, otherwise the estimate's own display text.
        /// </summary>
        public string _GetBirthDateEst()
        {
            if (m_BirthDate.Year == 1) return "U";
            return DOBEst.DisplayAs;
        }
        /// <summary>
        /// A lost animal prints 'Unknown' instead of True or False.
        /// </summary>
        public string _GetAlive()
        {
            if (m_Lost) return "Unknown";
            return m_Alive.ToString();
        }
        /// <summary>
        /// Prints '--' for a missing death date and also for any lost animal, even when a date is
        /// stored.
        /// </summary>
        public string _GetDeathDate()
        {
            if (m_DeathDate.Year == 1 || m_Lost) return "--";
            return m_DeathDate.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// An empty string when there is no death date; unlike _GetDeathDate, this does not check
        /// Lost.
        /// </summary>
        public string _GetDeathDateEst()
        {
            if (m_DeathDate.Year == 1) return "";
            return DODEst.DisplayAs;
        }
        public string _GetGone()
        {
            return (!GenManaged).ToString();
        }

        public string _GetDemGone()
        {
            return (!DemManaged).ToString();
        }
        public string _GetGenManaged()
        {
            return GenManaged.ToString();
        }

        public string _GetDemManaged()
        {
            return DemManaged.ToString();
        }

        public string _GetLost()
        {
            return m_Lost.ToString();
        }

        public string _GetGoneDate()
        {
            if (GoneDate.Year == 1) return "--";
            return GoneDate.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// Dam IDs up to the shorter of the ID and probability lists: none gives '', one gives the
        /// bare ID, and more give '[A|B]'.
        /// </summary>
        public string _GetDam()
        {
            int num;
            num = Math.Min(m_DamProb.Count, m_DamID.Count);//whichever is smaller
            if (num == 0) return "";
            if (num == 1) return m_DamID[0];
            string s = "[" + m_DamID[0];
            for (int i = 1; i < num; i++)
            {
                s += "|" + m_DamID[i];
            }

            s += "]";
            return s;
        }
        /// <summary>
        /// Reduces the dam to a single lineage label. A Single code with exactly one paired ID
        /// gives that ID, UNK or Multiple give 'UNK', WILD gives 'WILD', and anything else,
        /// including Single with no paired ID, gives ''.
        /// </summary>
        public string GetLineageDam()
        {
            int num;
            num = Math.Min(m_DamProb.Count, m_DamID.Count);//whichever is smaller
            if (num == 1 && DamCode == ParentCode.Single) 
                return m_DamID[0];
            if (DamCode == ParentCode.UNK || DamCode == ParentCode.Multiple) 
                return "UNK";
            if (DamCode == ParentCode.WILD) return "WILD";
            return "";
        }
        /// <summary>
        /// Same rules as GetLineageDam, applied to the sire side.
        /// </summary>
        public string GetLineageSire()
        {
            int num;
            num = Math.Min(m_SireProb.Count, m_SireID.Count);
            if (num == 1 && SireCode == ParentCode.Single) 
                return m_SireID[0];
            if (SireCode == ParentCode.UNK || SireCode == ParentCode.Multiple) 
                return "UNK";
            if (SireCode == ParentCode.WILD) return "WILD";
            return "";
        }

        /// <summary>
        /// Sire counterpart of _GetDam, with the same count limit and format.
        /// </summary>
        public string _GetSire()
        {
            int num;
            num = Math.Min(m_SireProb.Count, m_SireID.Count);
            if (num == 0) return "";
            if (num == 1) return m_SireID[0];
            string s = "[" + m_SireID[0];
            for (int i = 1; i < num; i++)
            {
                s += "|" + m_SireID[i];
            }

            s += "]";
            return s;
        }
        /// <summary>
        /// Probabilities to three decimals, limited to the entries that have a matching ID, so 0.5
        /// prints as '0.500'.
        /// </summary>
        public string _GetDamProb()
        {
            int num;
            num = Math.Min(m_DamProb.Count, m_DamID.Count);//whichever is smaller
            if (num == 0) return "";
            if (num == 1) return m_DamProb[0].ToString("0.000");
            string s = "[" + m_DamProb[0].ToString("0.000");
            for (int i = 1; i < num; i++)
            {
                s += "|" + m_DamProb[i].ToString("0.000");
            }

            s += "]";
            return s;
        }
        public string _GetSireProb()
        {
            int num;
            num = Math.Min(m_SireProb.Count, m_SireID.Count);
            if (num == 0) return "";
            if (num == 1) return m_SireProb[0].ToString("0.000");
            string s = "[" + m_SireProb[0].ToString("0.000");
            for (int i = 1; i < num; i++)
            {
                s += "|" + m_SireProb[i].ToString("0.000");
            }

            s += "]";
            return s;
        }
        /// <summary>
        /// Scales each probability by one million and truncates toward zero: 0.25 gives 250000 and
        /// 0.1234567 gives 123456.
        /// </summary>
        public string _GetSireIntProb()
        {
            int num;
            num = Math.Min(m_SireProb.Count, m_SireID.Count);
            if (num == 0) return "";
            if (num == 1) return ((int)(1000000 * m_SireProb[0])).ToString();
            string s = "[" + ((int)(1000000 * m_SireProb[0])).ToString();
            for (int i = 1; i < num; i++)
            {
                s += "|" + ((int)(1000000 * m_SireProb[i])).ToString();
            }

            s += "]";
            return s;
        }
        public string _GetDamIntProb()
        {
            int num;
            num = Math.Min(m_DamProb.Count, m_DamID.Count);//whichever is smaller
            if (num == 0) return "";
            if (num == 1) return ((int)(1000000 * m_DamProb[0])).ToString();
            string s = "[" + ((int)(1000000 * m_DamProb[0])).ToString();
            for (int i = 1; i < num; i++)
            {
                s += "|" + ((int)(1000000 * m_DamProb[i])).ToString();
            }

            s += "]";
            return s;
        }
        public string _GetGen()
        {
            return m_GenCurrent.ToString("0.0000");
        }
        /// <summary>
        /// '???' for any value at or below -5, so the starting -10 shows as unknown.
        /// </summary>
        public string _GetF()
        {
            if (m_FCurrent > -5) return m_FCurrent.ToString("0.0000");
            return "???";
        }
        public string _GetFWild()
        {
            if (m_FWild > -5) return m_FWild.ToString("0.0000");
            return "???";
        }
        public string _GetFUnk()
        {
            if (m_FUnk > -5) return m_FUnk.ToString("0.0000");
            return "???";
        }
        public string _GetFadjusted()
        {
            if (m_Fkw > -5) return m_Fkw.ToString("0.0000");
            return "???";
        }
        /// <summary>
        /// Shown only when above -0.999, which hides the starting -1.
        /// </summary>
        public string _GetMK()
        {
            if (m_MKCurrent > -0.999) return m_MKCurrent.ToString("0.0000");
            return "???";
        }
        /// <summary>
        /// Property wrapper so graph output can bind to the formatted MK text.
        /// </summary>
        public string GetMKProp { get { return _GetMK(); } }//used only in graph output

        /// <summary>
        /// Dynamic MK, hidden the same way as _GetMK.
        /// </summary>
        public string _GetMKdynamic()
        {
            if (m_MKDyn > -0.999) return m_MKDyn.ToString("0.0000");
            return "???";
        }
        /// <summary>
        /// The rank right-aligned to three characters plus 'F' or 'M' when the sex is known, so
        /// rank 7 for a female prints '  7F'; a negative rank gives '---'.
        /// </summary>
        public string _GetMKRank()
        {
            string sex = "";
            if (m_Sex == SexCode.Female) sex = "F";
            else if (m_Sex == SexCode.Male) sex = "M";
            if (m_MKRank >= 0) return m_MKRank.ToString().PadLeft(3) + sex;
            return "---";
        }
        /// <summary>
        /// One decimal plus the sex letter, so 12 for a male prints '12.0M'; only the exact value
        /// -0.1 prints '---'.
        /// </summary>
        public string _GetBalancedRank()
        {
            string sex = "";
            if (m_Sex == SexCode.Female) sex = "F";
            else if (m_Sex == SexCode.Male) sex = "M";
            if (m_GVBalancedRank != -0.1) return m_GVBalancedRank.ToString("0.0").PadLeft(3) + sex;
            return "---";
        }
        /// <summary>
        /// Compares with exactly -10, so any other negative value would be printed.
        /// </summary>
        public string _GetFOKE()
        {
            if (m_FOKECurrent != -10) return m_FOKECurrent.ToString("0.0000");
            return "???";
        }
        /// <summary>
        /// Hidden unless above -0.999.
        /// </summary>
        public string _GetKV()
        {
            if (m_KVCurrent > -0.999) return m_KVCurrent.ToString("0.0000");
            return "---";
        }
        public string _GetKVdynamic()
        {
            if (m_KVDyn > -0.999) return m_KVDyn.ToString("0.0000");
            return "---";
        }
        /// <summary>
        /// Same layout as _GetMKRank, for the KV rank.
        /// </summary>
        public string _GetKVRank()
        {
            string sex = "";
            if (m_Sex == SexCode.Female) sex = "F";
            else if (m_Sex == SexCode.Male) sex = "M";
            if (m_KVRank >= 0) return m_KVRank.ToString().PadLeft(3) + sex;
            return "---";
        }
        /// <summary>
        /// The delta and value getters from here print 100 times the stored fraction to three
        /// decimals, so 0.01234 becomes '1.234', and show dashes while the value is not above
        /// -0.999.
        /// </summary>
        public string _GetdGDbreed()
        {
            if (m_breedDeltaGD > -0.999) return (100 * m_breedDeltaGD).ToString("0.000");
            return "---";
        }
        public string _GetdGDbreedDynamic()
        {
            if (m_breedDeltaGDyn > -0.999) return (100 * m_breedDeltaGDyn).ToString("0.000");
            return "---";
        }
        public string _GetdGDcull()
        {
            if (m_CullDeltaGD > -0.999) return (100 * m_CullDeltaGD).ToString("0.000");
            return "---";
        }
        /// <summary>
        /// This one returns four dashes for an unset value instead of three.
        /// </summary>
        public string _GetdGDcullDynamic()
        {
            if (m_CullDeltaGDyn > -0.999) return (100 * m_CullDeltaGDyn).ToString("0.000");
            return "----";
        }
        public string _GetdGVbreed()
        {
            if (m_breedDeltaGV > -0.999) return (100 * m_breedDeltaGV).ToString("0.000");
            return "---";
        }
        public string _GetdGVbreedDynamic()
        {
            if (m_breedDeltaGVDyn > -0.999) return (100 * m_breedDeltaGVDyn).ToString("0.000");
            return "---";
        }
        public string _GetdGVcull()
        {
            if (m_CullDeltaGV > -0.999) return (100 * m_CullDeltaGV).ToString("0.000");
            return "---";
        }
        public string _GetdGVcullDynamic()
        {
            if (m_CullDeltaGVDyn > -0.999) return (100 * m_CullDeltaGVDyn).ToString("0.000");
            return "---";
        }
        public string _GetBreedValue()
        {
            if (m_breedKW > -0.999) return (100 * m_breedKW).ToString("0.000");
            return "---";
        }
        public string _GetBreedValueDynamic()
        {
            if (m_breedKWDyn > -0.999) return (100 * m_breedKWDyn).ToString("0.000");
            return "---";
        }
        public string _GetCullValue()
        {
            if (m_CullKW > -0.999) return (100 * m_CullKW).ToString("0.000");
            return "---";
        }
        public string _GetCullValueDyanmic()
        {
            if (m_CullKWDyn > -0.999) return (100 * m_CullKWDyn).ToString("0.000");
            return "---";
        }
        /// <summary>
        /// The numeric getters from here round 100 times the field to three decimals with no unset
        /// check, so an unset -1 returns -100.
        /// </summary>
        public double GetdGDbreed()
        {
            return Math.Round((100 * m_breedDeltaGD),3);
        }
        public double GetdGDbreedDynamic()
        {
            return Math.Round((100 * m_breedDeltaGDyn),3);
        }
        public double GetdGDcull()
        {
            return Math.Round((100 * m_CullDeltaGD),3);
        }
        public double GetdGDcullDynamic()
        {
            return Math.Round((100 * m_CullDeltaGDyn),3);
        }
        public double GetdGVbreed()
        {
            return Math.Round((100 * m_breedDeltaGV), 3);
        }
        public double GetdGVbreedDynamic()
        {
            return Math.Round((100 * m_breedDeltaGVDyn), 3);
        }
        public double GetdGVcull()
        {
            return Math.Round((100 * m_CullDeltaGV), 3);
        }
        public double GetdGVcullDynamic()
        {
            return Math.Round((100 * m_CullDeltaGVDyn), 3);
        }
        public double GetCullValue()
        {
            return Math.Round((100 * m_CullKW), 3);
        }
        public double GetCullValueDynamic()
        {
            return Math.Round((100 * m_CullKWDyn), 3);
        }
        public double GetBreedValue()
        {
            return Math.Round((100 * m_breedKW), 3);
        }
        public double GetBreedValueDynamic()
        {
            return Math.Round((100 * m_breedKWDyn), 3);
        }
        /// <summary>
        /// The GU and loss getters from here format the current value to four decimals with no
        /// unset check.
        /// </summary>
        public string _GetGUAll()
        {
            return m_GUCurrent.ToString("0.0000");
        }
        public string _GetGUDescend()
        {
            return m_GUDescCurrent.ToString("0.0000");
        }
        public string _GetProbLoss()
        {
            return m_PrLossCurrent.ToString("0.0000");
        }
        /// <summary>
        /// Days right-aligned to seven characters, or '----' for an unknown age or an ltf animal.
        /// </summary>
        public string _GetAgeDays()
        {
            if (m_Age < 0 || m_ltf) return "----";
            return m_Age.ToString().PadLeft(7);
        }
        /// <summary>
        /// Years right-aligned to three characters; the ltf test repeats the one inside
        /// GetAgeYears.
        /// </summary>
        public string _GetAgeYears()
        {
            if (GetAgeYears() < 0 || m_ltf) return "---";
            return GetAgeYears().ToString().PadLeft(3);
        }
        /// <summary>
        /// The class index right-aligned to four characters, or '---' while unassigned.
        /// </summary>
        public string _GetAgeClass()
        {
            if (m_AgeClass < 0) return "---";
            return m_AgeClass.ToString().PadLeft(4);
        }
        /// <summary>
        /// Same value as StageIndex, as a method.
        /// </summary>
        public int GetStage()
        {
            return m_StageIndex;
        }

        /// <summary>
        /// Four decimals for zero or more, else '---'.
        /// </summary>
        public string _GetVx()
        {
            if (m_Vx >= 0) return m_Vx.ToString("0.0000");
            return "---";
        }
        /// <summary>
        /// Property wrapper so graph output can bind to the formatted Vx text.
        /// </summary>
        public string GetVxProp { get { return _GetVx(); } }
        public string _GetNOffspring()
        {
            return NumberOffspring.ToString().PadLeft(3);
        }
        public string _GetNLivingOffspring()
        {
            return m_LivingOffspring.ToString().PadLeft(3);
        }
        /// <summary>
        /// '???' while the goal is negative, so the starting -1 shows as unknown.
        /// </summary>
        public string _GetReproGoals()
        {
            if (m_LifetimeReproGoal < 0) return "???";
            return m_LifetimeReproGoal.ToString().PadLeft(3);
        }
        /// <summary>
        /// Offspring IDs in list order, in the usual bare or '[A|B]' format.
        /// </summary>
        public string _GetOffspring()
        {
            if (m_Offspring.Count == 0) return "";
            if (m_Offspring.Count == 1) return m_Offspring[0].ID;
            string s = "[" + m_Offspring[0].ID;
            for (int i = 1; i < m_Offspring.Count; i++)
            {
                s += "|" + m_Offspring[i].ID;
            }
            s += "]";
            return s;
        }
        public string _GetPriorMates()
        {
            if (m_myMates.Count == 0) return "";
            if (m_myMates.Count == 1) return m_myMates[0].ID;
            string s = "[" + m_myMates[0].ID;
            for (int i = 1; i < m_myMates.Count; i++)
            {
                s += "|" + m_myMates[i].ID;
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Distinct birth years of offspring, sorted ascending. Offspring with no birth date are
        /// skipped, so three births in two years give two entries, such as '[y1|y2]'.
        /// </summary>
        public string _GetReproYears()
        {
            string s = "";
            List<int> years = new List<int>();
            for (int i = 0; i < m_Offspring.Count; i++)
            {
                int yr = m_Offspring[i].BirthDate.Year;
                if (yr <= 1) continue;
                if (!years.Contains(yr)) years.Add(yr);
            }
            years.Sort();
            if (years.Count == 0) return "";
            if (years.Count == 1) return years[0].ToString();

            s += "[" + years[0].ToString();
            for (int i = 1; i < years.Count; i++)
            {
                s += "|" + years[i].ToString();
            }

            s +="]";
            return s;
        }
        /// <summary>
        /// Starts from the default DateTime and keeps the latest offspring birth date; if no
        /// offspring has a date, it prints '--'.
        /// </summary>
        public string _GetLastReproDate()
        {
            DateTime last = new DateTime();
            for(int i=0;i<m_Offspring.Count;i++)
            {
                if (last.CompareTo(m_Offspring[i].BirthDate) < 0)
                    last = m_Offspring[i].BirthDate;
            }
            if (last.Year == 1) return "--";
            return last.ToString("yyyy-MM-dd");
        }
        /// <summary>
        /// With no founders listed it reports 'WILD' when either parent code is WILD, else 'UNK';
        /// otherwise founder IDs in the usual format.
        /// </summary>
        public string _GetMyFounders()
        {
            if (myFounders.Count == 0)
            {
                if (m_DamCode == ParentCode.WILD || m_SireCode == ParentCode.WILD) return "WILD";
                return "UNK";
            }
            if (myFounders.Count == 1) return myFounders[0].ID;
            string s = "[" + myFounders[0].ID;
            for (int i = 1; i < myFounders.Count; i++) s += "|" + myFounders[i].ID;
            s += "]";
            return s;
        }
        /// <summary>
        /// Always bracketed when contributions exist, even for one entry; with none it falls back
        /// to AnalyticKnown to three decimals.
        /// </summary>
        public string _GetMyFounderContribs()
        {
            if (myFounderContrib.Count == 0)
                return AnalyticKnown.ToString("0.000");
            string s = "[" + myFounderContrib[0].ToString("0.000");
            for (int i = 1; i < myFounderContrib.Count; i++)
            {
                s += "|" + myFounderContrib[i].ToString("0.000");
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Builds the descendant list lazily: an empty list triggers findMyDescs first, so the
        /// first call can walk the whole line below this animal and can throw on a pedigree cycle.
        /// </summary>
        public string _GetMyDescendants()
        {
            if (myDescendants.Count == 0)
            {
                // A mode set earlier has cleared the list, so this rebuilds it under the current
                // mode.
                findMyDescs();
                if (myDescendants.Count == 0) return "";
            }
            if (myDescendants.Count == 1) return myDescendants[0].ID;
            string s = "[" + myDescendants[0].ID;
            for (int i = 1; i < myDescendants.Count; i++)
            {
                s += "|" + myDescendants[i].ID;
                // The check follows the append, so at most 27 IDs (indexes 0 to 26) appear,
                // followed by '| ...' once the 27th is written.
                if (i > 25)
                {
                    s += "| ...";
                    break;
                }
            }
            s += "]";
            return s;
        }
        public string _GetEntity()
        {
            return m_Entity.ToString();
        }

        /// <summary>
        /// The size value to two decimals.
        /// </summary>
        public string _GetCount()
        {
            return m_Size.ToString("0.00");
        }

        public string _GetMatingType()
        {
            return m_MatingType.ToString();
        }
        public string _GetReproStatus()
        {
            return m_ReproductiveStatus.ToString();
        }
        public string _GetAsstRepro()
        {
            return m_AsstRepro;
        }
        public string _GetSireAR()
        {
            // Reuses ARSiresList and ARDamsList, so the output format matches theirs.
            return ARSiresList();
        }
        public string _GetDamAR()
        {
            return ARDamsList();
        }
        public string _GetRegion()
        {
            return m_Region;
        }
        public string _GetAssociations()
        {
            if (m_Association.Count == 0) return "";
            if (m_Association.Count == 1) return m_Association[0];
            string s = "[" + m_Association[0];
            for (int i = 1; i < m_Association.Count; i++)
            {
                s += "|" + m_Association[i];
            }

            s += "]";
            return s;
        }
        public string _GetCountry()
        {
            return m_Country;
        }

        public string _GetProgram()
        {
            return m_Program;
        }

        /// <summary>
        /// An empty string for Missing, the enum name otherwise.
        /// </summary>
        public string _GetBirthType()
        {
            if (m_BirthType == BirthType.Missing) return "";
            return m_BirthType.ToString();
        }
        public string _GetNotes()
        {
            return m_Notes; 
        }

        public string _GetOtherID()
        {
            return m_OtherID;
        }
        public string _GetHouseName()
        {
            return m_HouseName;
        }
        /// <summary>
        /// Uses the Color name, so a named colour gives its name and a colour built from components
        /// gives its hexadecimal name.
        /// </summary>
        public string _GetFlag()
        {
            if (m_Flag != Color.White) return m_Flag.Name;
            return "";
        }

        /// <summary>
        /// return the social group or "" if not 
        /// </summary>
        public string _GetSocialGroup()
        {
            return m_SocialGroup;
        }

        /// <summary>
        /// return the value of udf
        /// </summary>
        /// <param name="i">1-based index of the udf</param>
        public string _GetUDF(int i)
        {
            // i is 1-based and must be at least 1; a position past the end returns '' instead of
            // throwing.
            if (m_UDF.Count < i) return "";
            return m_UDF[i-1];
        }
        /// <summary>
        /// The numbered wrappers 1 to 20 below fix the index so each user field can be bound as its
        /// own column; fields past the twentieth go to _GetMoreUDFs.
        /// </summary>
        public string _GetUDF1()
        {
            return _GetUDF(1);
        }
        public string _GetUDF2()
        {
            return _GetUDF(2);
        }
        public string _GetUDF3()
        {
            return _GetUDF(3);
        }
        public string _GetUDF4()
        {
            return _GetUDF(4);
        }
        public string _GetUDF5()
        {
            return _GetUDF(5);
        }
        public string _GetUDF6()
        {
            return _GetUDF(6);
        }
        public string _GetUDF7()
        {
            return _GetUDF(7);
        }
        public string _GetUDF8()
        {
            return _GetUDF(8);
        }
        public string _GetUDF9()
        {
            return _GetUDF(9);
        }
        public string _GetUDF10()
        {
            return _GetUDF(10);
        }
        public string _GetUDF11()
        {
            return _GetUDF(11);
        }
        public string _GetUDF12()
        {
            return _GetUDF(12);
        }
        public string _GetUDF13()
        {
            return _GetUDF(13);
        }
        public string _GetUDF14()
        {
            return _GetUDF(14);
        }
        public string _GetUDF15()
        {
            return _GetUDF(15);
        }
        public string _GetUDF16()
        {
            return _GetUDF(16);
        }
        public string _GetUDF17()
        {
            return _GetUDF(17);
        }
        public string _GetUDF18()
        {
            return _GetUDF(18);
        }
        public string _GetUDF19()
        {
            return _GetUDF(19);
        }
        public string _GetUDF20()
        {
            return _GetUDF(20);
        }
        /// <summary>
        /// Return the value of udfs
        /// </summary>
        public string _GetUDFs()
        {
            // Bare value for one field, '[a|b]' for more, '' for none.
            if (m_UDF.Count == 0) return "";
            if (m_UDF.Count == 1) return m_UDF[0];
            string s = "[" + m_UDF[0];
            for (int i = 1; i < m_UDF.Count; i++)
            {
                s += "|" + m_UDF[i];
            }
            s += "]";
            return s;
        }

        /// <summary>
        /// Return the value of udfs beyond the twentieth
        /// </summary>
        public string _GetMoreUDFs()
        {
            // Fields from the twenty-first on, that is index 20 and up, in the same format.
            if (m_UDF.Count < 21) return "";
            if (m_UDF.Count == 21) return m_UDF[20];
            string s = "[" + m_UDF[20];
            for (int i = 21; i < m_UDF.Count; i++)
            {
                s += "|" + m_UDF[i];
            }
            s += "]";
            return s;
        }

        /// <summary>
        /// Management set names in the usual bare or bracketed format.
        /// </summary>
        public string _GetManagementSets()
        {
            if (myManagementSets.Count == 0) return "";
            if (myManagementSets.Count == 1) return myManagementSets[0];
            string s = "[" + myManagementSets[0];
            for (int i = 1; i < myManagementSets.Count; i++)
            {
                s += "|" + myManagementSets[i];
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Every stored MK to four decimals, including the -1 padding left by SetMgtSetMK.
        /// </summary>
        public string _GetManagementSetMKs()
        {
            if (m_MgtSetMK.Count == 0) return "";
            if (m_MgtSetMK.Count == 1) return m_MgtSetMK[0].ToString("0.0000");
            string s = "[" + m_MgtSetMK[0].ToString("0.0000");
            for (int i = 1; i < m_MgtSetMK.Count; i++)
            {
                s += "|" + m_MgtSetMK[i].ToString("0.0000");
            }
            s += "]";
            return s;
        }
        public string _GetSelected()
        {
            return m_Selected.ToString();
        }
        public string _GetDemSelected()
        {
            return m_DemSelected.ToString();
        }
        public string _GetGenHistory()
        {
            return m_GenHist.ToString();
        }
        public string _GetRecProgram()
        {
            return Recs.pmp.ToString();
        }
        public string _GetRecBreed()
        {
            return Recs.breedRec.ToString();
        }
        public string _GetRecDisposition()
        {
            return Recs.disp.ToString();
        }
        public string _GetRecDestination()
        {
            return Recs.newLocation;
        }
        public string _GetRecNotes()
        {
            return Recs.notes;
        }
        /// <summary>
        /// Counts the recommended mates in Recs, right-aligned to two characters; this is not the
        /// nPairs field.
        /// </summary>
        public string _GetNPairs()
        {
            return Recs.mates.Count.ToString().PadLeft(2);
        }
        public string _GetRecMates()
        {
            if (Recs.mates.Count == 0) return "";
            if (Recs.mates.Count == 1) return Recs.mates[0].ID;
            string s = "[" + Recs.mates[0].ID;
            for (int i = 1; i < Recs.mates.Count; i++)
            {
                s += "|" + Recs.mates[i].ID;
            }
            s += "]";
            return s;
        }
        /// <summary>
        /// Same format as recOffspring.
        /// </summary>
        public string _GetRecOffspring()
        {
            if (Recs.offspring.Count == 0) return "";
            if (Recs.offspring.Count == 1) return Recs.offspring[0].ToString();
            string s = "[" + Recs.offspring[0].ToString();
            for (int i = 1; i < Recs.offspring.Count; i++)
            {
                s += "|" + Recs.offspring[i].ToString();
            }
            s += "]";
            return s;
        }
        //GRB

        public string _GetSampleID()
        {
            // The GRB sample getters from here join one sample member across all samples in the
            // usual bare or '[a|b]' format, in sample order.
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].SampleID;
            string s = "[" + myGRBSamples[0].SampleID;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].SampleID;
            }
            s += "]";
            return s;            
        }
        public string _GetSampleLocation()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].SampleLocation;
            string s = "[" + myGRBSamples[0].SampleLocation;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].SampleLocation;
            }
            s += "]";
            return s;
        }
        public string _GetSampleOwner()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].SampleOwner;
            string s = "[" + myGRBSamples[0].SampleOwner;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].SampleOwner;
            }
            s += "]";
            return s;
        }
        public string _GetSampleDoses()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].Doses;
            string s = "[" + myGRBSamples[0].Doses;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].Doses;
            }
            s += "]";
            return s;
        }
        public string _GetSampleExpOffspr()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].ExpectedOS;
            string s = "[" + myGRBSamples[0].ExpectedOS;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].ExpectedOS;
            }
            s += "]";
            return s;
        }
        public string _GetSampleConcentration()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].Concentration;
            string s = "[" + myGRBSamples[0].Concentration;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].Concentration;
            }
            s += "]";
            return s;
        }
        public string _GetSampleVolume()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].Volume;
            string s = "[" + myGRBSamples[0].Volume;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].Volume;
            }
            s += "]";
            return s;
        }
        public string _GetSampleViability()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].Viability;
            string s = "[" + myGRBSamples[0].Viability;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].Viability;
            }
            s += "]";
            return s;
        }
        public string _GetSampleMotility()
        {
            if (myGRBSamples.Count == 0) return "";
            if (myGRBSamples.Count == 1) return myGRBSamples[0].Motility;
            string s = "[" + myGRBSamples[0].Motility;
            for (int i = 1; i < myGRBSamples.Count; i++)
            {
                s += "|" + myGRBSamples[i].Motility;
            }
            s += "]";
            return s;
        }

        /// <summary>
        /// Get the Ages of this animals Sire or Dam
        /// </summary>
        /// <param name="parent">male sex for sire, female sex for dam</param>
        /// <returns>ages in days in a formatted string</returns>
        public string _GetParentAges(SexCode parent)
        {
            // Male selects the sires and Female the dams; any other sex gives an empty string.
            List<Individual> parenta;
            if (parent == SexCode.Male) parenta = Sire;
            else if (parent == SexCode.Female) parenta = Dam;
            else return "";
            if (parenta.Count == 0) return "";
            // Each parent's age in days on this animal's birth date, always bracketed, with '---'
            // when either birth date is missing. A dam born 1000 days before this animal prints
            // 1000.
            string s = "[" + (BirthDate.Year == 1 || parenta[0].BirthDate.Year == 1 ? "---" : parenta[0].GetAgeOn(BirthDate).ToString());
            for (int i = 1; i < parenta.Count; i++)
            {
                s += "|" + (BirthDate.Year == 1 || parenta[i].BirthDate.Year == 1 ? "---" : parenta[i].GetAgeOn(BirthDate).ToString());
            }
            s += "]";
            return s;
        }

        //methods to enter data added for BatchPMx
        public bool _SetCountry(string sval)
        {
            // The text setters from here log 'set' when the field was empty and 'changed from'
            // with the old value otherwise, appending to Notes before overwriting. Each returns
            // false, while the setters further down that parse codes, dates and flags return true.
            if (m_Country == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("Country") + " " + StringLibrary.LookupValueFromKey("set")+"; "; 
            else 
                m_Notes += " " + StringLibrary.LookupValueFromKey("Country") + " " + StringLibrary.LookupValueFromKey("changed from") +" " + m_Country+"; ";
            m_Country = sval;
            return false;
        }
        public bool _SetRegion(string sval)
        {
            if (m_Region == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("Region") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else 
                m_Notes+=" " + StringLibrary.LookupValueFromKey("Region") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_Region + "; ";
            m_Region = sval;
            return false;
        }
        public bool _SetSocialGroup(string sval)
        {
            if (m_SocialGroup == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("SocialGroup") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else
                m_Notes+=" " + StringLibrary.LookupValueFromKey("SocialGroup") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_SocialGroup + "; ";
            m_SocialGroup = sval;
            return false;
        }
        /// <summary>
        /// Replaces all notes, including change notes appended earlier, and logs nothing.
        /// </summary>
        public bool _SetNotes(string sval)
        {
            m_Notes = sval;
            return false;
        }

        public bool _SetOtherID(string sval)
        {
            if (m_OtherID == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("OtherID") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else
                m_Notes+=" " + StringLibrary.LookupValueFromKey("OtherID") + " " + StringLibrary.LookupValueFromKey("changed from") +" "+ m_OtherID + "; ";
            m_OtherID = sval;
            return false;
        }
        public bool _SetHouseName(string sval)
        {
            if (m_HouseName == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("HouseName") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else
                m_Notes+=" " + StringLibrary.LookupValueFromKey("HouseName") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_HouseName + "; ";
            m_HouseName = sval;
            return false;
        }

        public bool _SetLocalID(string sval)
        {
            if (m_PID == "")
                m_Notes += " " + StringLibrary.LookupValueFromKey("LocalID") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else
                m_Notes+=" " + StringLibrary.LookupValueFromKey("LocalID") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_PID + "; ";
            m_PID = sval;
            return false;
        }
        public bool _SetLocation(string sval)
        {
            if (m_Location == "")
                m_Notes+=" " + StringLibrary.LookupValueFromKey("Location") + " " + StringLibrary.LookupValueFromKey("set") + "; ";
            else
                m_Notes+=" " + StringLibrary.LookupValueFromKey("Location") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_Location + "; ";
            m_Location = sval;
            return false;
        }
 
        /// <summary>
        /// Blank or null text stores 0. Any other text goes through Convert.ToInt32, which throws
        /// FormatException on non-numeric text. Nothing is added to Notes.
        /// </summary>
        public bool _SetReproGoals(string sval)
        {
            if (sval == null || sval == "")
                m_LifetimeReproGoal = 0;
            else 
                m_LifetimeReproGoal = Convert.ToInt32(sval);
            return false;
        }
        /// <summary>
        /// Logs the old type, then maps the text to a mating type.
        /// </summary>
        public bool _SetMatingType(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("MatingType") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_MatingType.ToString() + "; ";
            // Text shorter than three characters maps to Unknown without further checks.
            if (sval == null || sval.Length < 3)
                m_MatingType = MatingType.Unknown;
            else
            {
                sval = sval.ToUpper();
                // Matches on a three-letter English prefix of the upper-cased text or on the exact
                // upper-cased localized name, testing in order. 'clonal' becomes 'CLONAL', starts
                // with 'CLO' and gives Clonal, while unmatched text gives Other.
                if (sval.StartsWith("SEX") || sval == StringLibrary.LookupValueFromKey("Sexual").ToUpper())
                       m_MatingType = MatingType.Sexual;
                else if (sval.StartsWith("CLO") || sval == StringLibrary.LookupValueFromKey("Clone").ToUpper()) 
                      m_MatingType = MatingType.Clonal;
                else if (sval.StartsWith("HAP") || sval == StringLibrary.LookupValueFromKey("Haploid").ToUpper()) 
                      m_MatingType = MatingType.Haploid;
                else if (sval.StartsWith("MER") || sval == StringLibrary.LookupValueFromKey("Merge").ToUpper())
                       m_MatingType = MatingType.Merge;
                else if (sval.StartsWith("SEL") || sval == StringLibrary.LookupValueFromKey("Selfing").ToUpper()) 
                      m_MatingType = MatingType.Selfing;
                else if (sval.StartsWith("SPL") || sval == StringLibrary.LookupValueFromKey("Split").ToUpper()) 
                      m_MatingType = MatingType.Split;
                else if (sval.StartsWith("UNK") || sval == StringLibrary.LookupValueFromKey("Unknown").ToUpper()) 
                      m_MatingType = MatingType.Unknown;
                else 
                      m_MatingType = MatingType.Other;
            }
            return true;
        }

        /// <summary>
        /// Logs the old status, then maps blank text to Unknown and other text by its first
        /// character.
        /// </summary>
        public bool _SetReproStatus(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("ReproductiveStatus") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_ReproductiveStatus.ToString() + "; ";
            if (sval == null || sval == "")
                m_ReproductiveStatus = ReproductiveStatus.Unknown;
            else
            {
                sval = sval.ToUpper();
                // Tests C, F, P, S and U in that order, so 'sterile' gives Sterile from its 'S';
                // any other first letter gives Other unless the whole text equals a localized
                // name.
                if (sval[0] == 'C' || sval == StringLibrary.LookupValueFromKey("Contracepted").ToUpper()) 
                       m_ReproductiveStatus = ReproductiveStatus.Contracepted;
                else if (sval[0] == 'F' || sval == StringLibrary.LookupValueFromKey("Fertile").ToUpper()) 
                       m_ReproductiveStatus = ReproductiveStatus.Fertile;
                else if (sval[0] == 'P' || sval == StringLibrary.LookupValueFromKey("PostReproductive").ToUpper()) 
                       m_ReproductiveStatus = ReproductiveStatus.PostReproductive;
                else if (sval[0] == 'S' || sval == StringLibrary.LookupValueFromKey("Sterile").ToUpper()) 
                       m_ReproductiveStatus = ReproductiveStatus.Sterile;
                else if (sval[0] == 'U' || sval == StringLibrary.LookupValueFromKey("Unknown").ToUpper()) 
                       m_ReproductiveStatus = ReproductiveStatus.Unknown;
                else 
                       m_ReproductiveStatus = ReproductiveStatus.Other;
            }
            return true;
        }

        /// <summary>
        /// Logs the old value, then maps blank text to Missing and other text by prefix.
        /// </summary>
        public bool _SetBirthType(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("BirthType") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_BirthType.ToString() + "; ";
            if (sval == null || sval == "")
                m_BirthType = BirthType.Missing;
            else
            {
                sval = sval.ToUpper();
                // 'CAP' gives CaptiveBorn, a leading 'W' WildBorn, 'CON' ConceivedWild and a
                // leading 'U' Unknown; a lone 'C' matches none of these and gives Other.
                if (sval.StartsWith("CAP") || sval == StringLibrary.LookupValueFromKey("CaptiveBorn").ToUpper()) 
                    m_BirthType = BirthType.CaptiveBorn;
                else if (sval[0] == 'W' || sval == StringLibrary.LookupValueFromKey("WildBorn").ToUpper()) 
                    m_BirthType = BirthType.WildBorn;
                else if (sval.StartsWith("CON") || sval == StringLibrary.LookupValueFromKey("ConceivedWild").ToUpper()) 
                    m_BirthType = BirthType.ConceivedWild;
                else if (sval[0] == 'U' || sval == StringLibrary.LookupValueFromKey("Unknown").ToUpper()) 
                    m_BirthType = BirthType.Unknown;
                else 
                    m_BirthType = BirthType.Other;
            }
            return true;
        }
        /// <summary>
        /// Goes through the Sex property so AssignedSex follows the new value.
        /// </summary>
        public bool _SetSex(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("Sex") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_Sex.ToString() + "; ";
            if (sval == null || sval == "")
                Sex = SexCode.Unknown;
            else
            {
                sval = sval.ToUpper();
                // First letter M, F or H, or the prefixes AB and AS, choose the sex; a lone 'A' or
                // unmatched text gives Unknown.
                if (sval[0] == 'M' || sval == StringLibrary.LookupValueFromKey("Male").ToUpper()) Sex = SexCode.Male;
                else if (sval[0] == 'F' || sval == StringLibrary.LookupValueFromKey("Female").ToUpper()) Sex = SexCode.Female;
                else if (sval[0] == 'H' || sval == StringLibrary.LookupValueFromKey("Hermaphrodite").ToUpper()) Sex = SexCode.Hermaphrodite;
                else if (sval.StartsWith("AB") || sval == StringLibrary.LookupValueFromKey("Abnormal").ToUpper()) Sex = SexCode.Abnormal;
                else if (sval.StartsWith("AS") || sval == StringLibrary.LookupValueFromKey("Asexual").ToUpper()) Sex = SexCode.Asexual;
                else Sex = SexCode.Unknown;
            }
            return true;
        }
        /// <summary>
        /// Same set or changed logging as the other text setters.
        /// </summary>
        public bool _SetAsstRepro(string sval)
        {
            if (m_AsstRepro == "")
             m_Notes+=" " + StringLibrary.LookupValueFromKey("AsstRepro") + " " + StringLibrary.LookupValueFromKey("set") +"; ";   
            else 
            m_Notes+=" " + StringLibrary.LookupValueFromKey("AsstRepro") + " " + StringLibrary.LookupValueFromKey("changed from") + " " + m_AsstRepro + "; ";
            m_AsstRepro = sval;
            return false;
        }

        /// <summary>
        /// Splits the text into IDs with ParseParents and replaces the list; the previous list
        /// object is cleared first, so anyone still holding it sees it empty.
        /// </summary>
        public bool _SetSireAR(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("SireAR") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_ARSires.Clear();
            m_ARSires = ParseParents(sval);
            return false;
        }

        public bool _SetDamAR(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("DamAR") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_ARDams.Clear();
            m_ARDams = ParseParents(sval);
            return false;
        }

        /// <summary>
        /// Splits delimited text into separate associations, unlike the Assocs setter, which stores
        /// the text as one entry.
        /// </summary>
        public bool _SetAssociations(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("Associations")+" " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_Association.Clear();
            m_Association = ParseParents(sval);
            return false;
        }

        /// <summary>
        /// Set the value of udfs
        /// </summary>
        /// <param name="sval"></param>
        public bool _SetUDFs(string sval)
        {
            // Replaces all user fields with the values parsed from the text.
            m_Notes+=" "+ StringLibrary.LookupValueFromKey("UDFs")+" " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            m_UDF.Clear();
            m_UDF = ParseUDFs(sval);
            return false;
        }
        /// <summary>
        /// setting alive will affect the value of Managed
        /// </summary>
        /// <param name="sval"></param>
        /// <param name="ADate">This is the date for the analytic to use - has to be considered</param>
        public bool SetAlive(string sval, DateTime ADate)
        {
            // Sets Alive and recomputes both management flags from it, Selected and GoneDate, so
            // Selected and GoneDate should be set before this runs.
            m_Notes += " " + StringLibrary.LookupValueFromKey("Alive") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_Alive = isTrue(sval);
            // A dead or unselected animal is taken out of both the genetic and the demographic
            // model.
            if (!m_Alive || !Selected)
            {
                GenManaged = DemManaged = false;
            }
            else
            {
                // A living, selected animal is managed if it has no gone date or one after ADate.
                // For example, with GoneDate 10 days before ADate both flags become false, and
                // with GoneDate 10 days after ADate both become true.
                if (GoneDate.Year < 2 || GoneDate.Date > ADate.Date)
                {
                    GenManaged = DemManaged = true;
                }
                else
                {
                    GenManaged = DemManaged = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parses with PMxDates.ParseDate; since _SetDOBEstDate reads m_BirthDate, the birth date
        /// should be set before its estimate.
        /// </summary>
        public bool _SetBirthDate(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("BirthDate") + " " + StringLibrary.LookupValueFromKey("changed") +"; "; 
            m_BirthDate = PMxDates.ParseDate(sval);
            return true;
        }
        /// <summary>
        /// Builds the estimate from the current birth date and the estimate text.
        /// </summary>
        public bool _SetDOBEstDate(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("BirthEst") + " " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            DOBEst.fromString(m_BirthDate, sval);
            return true;
        }

        /// <summary>
        /// _SetDODEstDate reads this value, so it should be set first.
        /// </summary>
        public bool _SetDeathDate(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("DeathDate") + " " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            m_DeathDate = PMxDates.ParseDate(sval);
            return true;
        }

        public bool _SetDODEstDate(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("DeathEst") + " " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            DODEst.fromString(m_DeathDate, sval);
            return true;
        }
        /// <summary>
        /// Set Gone, which controls Analytic management
        /// </summary>
        /// <param name="sval"></param>
        public bool _SetGone(string sval)
        {
            // Writes through Gone, so GenManaged becomes the opposite of the parsed flag.
            m_Notes += " " + StringLibrary.LookupValueFromKey("Gone") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            Gone = isTrue(sval);
            return true;
        }

        /// <summary>
        /// Writes through DemGone, so DemManaged becomes the opposite of the parsed flag.
        /// </summary>
        public bool _SetDemGone(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("DemGone") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            DemGone = isTrue(sval);
            return true;
        }
        /// <summary>
        /// Set Managed, which controls Analytic management
        /// </summary>
        /// <param name="sval"></param>
        public bool _SetGenManaged(string sval)
        {
            // Writes the public GenManaged field, which Gone also reads.
            m_Notes += " " + StringLibrary.LookupValueFromKey("GenManaged") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            GenManaged = isTrue(sval);
            return true;
        }

        public bool _SetGenHist(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("GenHist") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_GenHist = isTrue(sval);
            return true;
        }

        /// <summary>
        /// Writes the same field DemManaged wraps, with no check of Alive or Selected.
        /// </summary>
        public bool _SetDemManaged(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("DemManaged") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_DemManaged = isTrue(sval);
            return true;
        }


        /// <summary>
        /// Parsed with PMxDates.ParseDate; SetAlive compares it with the analysis date.
        /// </summary>
        public bool _SetGoneDate(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("GoneDate") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            GoneDate = PMxDates.ParseDate(sval);
            return true;
        }

        public bool _SetSelected(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("Selected") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_Selected = isTrue(sval);
            return true;
        }
        public bool _SetDemSelected(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("DemSelected") + " " + StringLibrary.LookupValueFromKey("changed") + "; ";
            m_DemSelected = isTrue(sval);
            return true;
        }

        /// <summary>
        /// Parses the probabilities and replaces the list; they pair with the dam IDs by position.
        /// </summary>
        public bool _SetDamProb(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("DamProbs") + " " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            m_DamProb.Clear();
            m_DamProb = ParseParentProbs(sval);
            return true;
        }

        public bool _SetSireProb(string sval)
        {
            m_Notes += " " + StringLibrary.LookupValueFromKey("SireProbs") + " " + StringLibrary.LookupValueFromKey("changed") + "; "; 
            m_SireProb.Clear();
            m_SireProb = ParseParentProbs(sval);
            return true;
        }

        public bool _SetPedKnown(string sval)
        {
            m_Notes+=" " + StringLibrary.LookupValueFromKey("PedigreeKnown") + " " + StringLibrary.LookupValueFromKey("changed")+"; ";
            m_FixedKnown = 0.0;
            if(sval != null && sval != "")
                m_FixedKnown = Convert.ToDouble(sval);
            return true;
        }
        /// <summary>
        /// Blank text stores 0, not the default 1.0.
        /// </summary>
        public bool _SetVx(string sval)
        {
            m_Notes += " Vx " + StringLibrary.LookupValueFromKey("changed") + "; ";
            if (sval == null || sval == "")
            {
                m_Vx = 0.0;
            }
            else
            {
                m_Vx = Convert.ToDouble(sval);
            }
            return true;
        }

        /// <summary>
        /// Reads a flag from text: blank or null is false.
        /// </summary>
        private bool isTrue(string s)
        {
            if (s == null || s == "") return false;
            // True when the text starts with 1, t, T, y or Y, or equals the upper-cased localized
            // word for True, so 'yes', 'Yes', 'true' and '1' all give true while 'no' and '0' give
            // false.
            if (s[0] == '1' || s[0] == 't' || s[0] == 'T' || s[0] == 'y' || s[0] == 'Y' || s == StringLibrary.LookupValueFromKey("True").ToUpper()) return true;
            return false;
        }

        /// <summary>
        /// This parser overwrites just the ones provided
        /// </summary>
        /// <param name="s"></param>
        /// <returns>the list of udfs</returns>
        private List<string> ParseUDFs(string s)
        {
            // Blank input keeps the same number of fields, each emptied; any other input yields
            // the trimmed non-empty pieces in order.
            List<string> udfs = new List<string>();
            char[] del = { ';', ':', ',', '|', '[', ']' };
            // Trimming first means text of only spaces takes the blank path.
            s = s.Trim();
            // For blank input, one empty string is produced for each entry in m_UDF at the time of
            // the call.
            if (s == "") 
            {
                foreach (string sa in m_UDF) 
                {
                    udfs.Add("");
                }
            }
            else
            {
                // Splits on semicolon, colon, comma, pipe and square brackets, dropping empty
                // pieces, so '[a| b]' yields 'a' and 'b'.
                foreach (string sa in s.Split(del))
                {
                    if (sa == "") continue;
                    udfs.Add(sa.Trim());
                }
            }
            return udfs;
        }

        /// <summary>
        /// Splits a delimited list of parent IDs
        /// </summary>
        /// <param name="s"></param>
        private List<string> ParseParents(string s)
        {
            // Splits on the same delimiters, so '[A|B]' and 'A,B' both give A and B. Empty pieces
            // are dropped, but pieces are not trimmed, so 'A, B' keeps the space in ' B'.
            List<string> A = new List<string>();
            char[] del = { ';', ':', ',', '|', '[', ']' };
            foreach (string sa in s.Split(del))
            {
                if (sa == "") continue;
                A.Add(sa);
            }
            return A;
        }
            /// <summary>
            /// Splits like ParseParents and parses each piece as a double, so '[0.5|0.5]' gives 0.5
            /// and 0.5.
            /// </summary>
            private List<double> ParseParentProbs(string s)
        {
            List<double> sireprs = new List<double>();
            char[] del = { ';', ':', ',', '|', '[', ']' };
            foreach (string sa in s.Split(del))
            {
                if (sa == "") continue;
                sireprs.Add(Convert.ToDouble(sa));
            }
            return sireprs;
        }

        /// <summary>
        /// return the Individual whose ID is referenced in 'gan' found in the searchList
        /// Matching is case-insensitive
        /// </summary>
        /// <param name="gan"></param>
        /// <param name="searchList"></param>
        public static Individual GetIndividual(string gan, List<Individual> searchList)
        {
            // Linear search that stops at the first match and returns null when nothing matches.
            int i = 0;
            int found = -1;
            // Trimming first means an ID followed by the '  U' marker still ends with it after
            // surrounding spaces are removed.
            gan = gan.Trim();
            // Strips the marker added by _GetID, so a displayed ID can be looked up again; Replace
            // removes every occurrence of two spaces followed by U, not only the trailing one.
            if(gan.EndsWith("  U"))
                gan = gan.Replace("  U","");
            while (i < searchList.Count && found < 0)
            {
                // Compares case-insensitively, unlike Equals, so 'a1' finds a record with ID 'A1'.
                if (String.Compare(searchList[i].ID, gan, true) == 0)
                    found = i;
                else i++;
            }
            if (found >= 0)
                return searchList[found];
            return null;
        }

        /// <summary>
        /// The graph getters from here return raw stored values for plotting, without the display
        /// thresholds, so unset fields come back as their -1 or -10 starting values.
        /// </summary>
        public double _GraphGetAgeYears()
        {
            return GetAgeYears();
        }
        public double _GraphGetVx()
        {
            return m_Vx;
        }

        public double _GraphGetPedigreeKnown()
        {
            return m_PedKnownUse;
        }
        public double _GraphGetKinshipsKnown()
        {
            return m_KinKnownUse;
        }
        public double _GraphGetAnalyticInfluence()
        {
            return m_AnalyticKnown;
        }
        public double _GraphGetCertainty()
        {
            return m_Certainty;
        }
        public double _GraphGetF()
        {
            return m_FCurrent;
        }
        public double _GraphGetFUnk()
        {
            return m_FUnk;
        }
        public double _GraphGetFWild()
        {
            return m_FWild;
        }
        public double _GraphGetFadjusted()
        {
            return m_Fkw;
        }
        public double _GraphGetGen()
        {
            return m_GenCurrent;
        }
        public double _GraphGetMK()
        {
            return m_MKCurrent;
        }
        public double _GraphGetMKRank()
        {
            return m_MKRank;
        }
        public double _GraphGetBalancedRank()
        {
            return m_GVBalancedRank;
        }
        public double _GraphGetKVRank()
        {
            return m_KVRank;
        }
        public double _GraphGetFOKE()
        {
            return m_FOKECurrent;
        }
        public double _GraphGetKV()
        {
            return m_KVCurrent;
        }

        /// <summary>
        /// These scale the fraction by 100 like the display getters but do not round, and an unset
        /// -1 returns -100.
        /// </summary>
        public double _GraphGetdGDbreed()
        {
            return 100*m_breedDeltaGD;
        }
        public double _GraphGetdGDcull()
        {
            return 100*m_CullDeltaGD;
        }
        public double _GraphGetdGVbreed()
        {
            return 100*m_breedDeltaGV;
        }
        public double _GraphGetdGVcull()
        {
            return 100*m_CullDeltaGV;
        }
        public double _GraphGetBreedValue()
        {
            return 100 * m_breedKW;
        }
        public double _GraphGetCullValue()
        {
            return 100 * m_CullKW;
        }

        public double _GraphGetGUAll()
        {
            return m_GUCurrent;
        }
        public double _GraphGetGUDescend()
        {
            return m_GUDescCurrent;
        }
        public double _GraphGetProbLoss()
        {
            return m_PrLossCurrent;
        }

        public double _GraphGetSize()
        {
            return m_Size;
        }

        public double _GraphGetNOffspring()
        {
            return NumberOffspring;
        }
        public double _GraphGetNLivingOffspring()
        {
            return m_LivingOffspring;
        }

        /// <summary>
        /// 0 iff this.id==oth.id, else the order preference is mysteriously unspecified (but not ambiguous!).
        /// </summary>
        /// <param name="other"></param>
        public int CompareTo(Individual other)
        {
            // Orders by the displayed ID, including any '  U' marker, with a culture-sensitive
            // comparison, so two records with the same ID but different PedKnownUse do not compare
            // as 0.
            return String.Compare(_GetID(), other._GetID());
        }
    }
}
