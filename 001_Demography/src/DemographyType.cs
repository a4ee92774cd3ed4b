/*
 * Builds one population's demographic analysis and keeps it consistent as it is edited. Move data,
 * frequency tables or SPARKS PRN output become per-sex raw life tables. These are mapped onto
 * user-defined age classes as actual tables and copied into editable model tables. Model tables
 * feed summary statistics, age or stage structure, deterministic and stochastic projections, a
 * reproductive plan, census and seasonality. The constructor runs these steps in a fixed order
 * because each step reads fields the previous one filled. Later edits go through LifeTableChanged
 * and UpdateAllFromNewLT, which rerun everything downstream of a model table. Generic-stage
 * demography takes its own path through InitializeGenericStages.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Genetics;
using PMxCoreData;
using System.Globalization;

namespace Demography
{
    /// <summary>
    /// Holds every table, plan and projection of one analysis. For dual-sex demography only the
    /// male and female members are filled; for monoecious demography only the monoecious ones are.
    /// Code that touches a table is therefore guarded by the IsMaleLifeTable, IsFemaleLifeTable and
    /// IsMonoeciousLifeTable flags.
    /// </summary>
    public class DemographyType
    {
        /// <summary>
        /// Exposed through DefaultUDAC only; the working age-class set is m_UDAC.
        /// </summary>
        private AgeClassType m_DefaultUDAC = new AgeClassType();
        /// <summary>
        /// Working age-class set. Its AgeDays count sizes every actual and model table, so it must
        /// be settled before createActualLifeTables and SetupModel run. CreateAgeClass replaces it
        /// in the constructor, ChangeUDAC replaces it and equalizeLifeTableASLengths rebuilds it.
        /// </summary>
        private AgeClassType m_UDAC = new AgeClassType();
        public StochasticProjectionsStages StochasticProjectionsStages;
        public ProjectionsSummary ProjectionsSummary;

        private DateTime dt;

        public bool DemogOK = true;
        /// <summary>
        /// Decimal separator of the current culture. readPRNDataFile compares each data line
        /// against it, and ConvertDecimalFormat only handles the cases where it is "," or ".".
        /// </summary>
        public string SystemDecimalFormat = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        private bool m_IsLifeTableIndependent = false;
        private Genetics.Population m_pop;
        private Genetics.Population m_popLT;
       
        public string DemogName = "";
        public DateTime AnalysisDate;

        public string PRNDecimalFormat;
        public const string COMMA = ",";
        public const string PERIOD = ".";

       
        /// <summary>
        /// Raw tables hold one row per event age in days, straight from frequency rows or PRN
        /// lines. Actual tables hold the same data regrouped into m_UDAC classes. Model tables
        /// start as copies of the actual tables and are the ones that edits, smoothing, imports and
        /// saved files change, and that statistics and projections read.
        /// </summary>
        private LifeTableType m_MaleRaw;
        private LifeTableType m_FemaleRaw;
        private LifeTableType m_MonoeciousRaw;
        private LifeTableType m_MaleModel;
        private LifeTableType m_FemaleModel;
        private LifeTableType m_MonoeciousModel;
        private LifeTableType m_MaleActual;
        private LifeTableType m_FemaleActual;
        private LifeTableType m_MonoeciousActual;

        /// <summary>
        /// Set from the frequency table's last event and passed to CreateAgeClass. It stays 0 for
        /// SPARKS input, where a raw table's own LastEventAge is used instead.
        /// </summary>
        private double m_LastEventAge; //period and cohort life table methods need to handle unknown ages differently.
        /// <summary>
        /// Number of age classes the analysis uses. It follows m_UDAC.NumberAgeClasses after
        /// CreateAgeClass, ChangeUDAC and equalizeLifeTableASLengths.
        /// </summary>
        private int m_DemogNumberAgeClasses;
        /// <summary>
        /// Largest AgeDays among demographically active individuals, found by ValidateLifeTable. It
        /// decides how many one-year classes the raw tables are extended by.
        /// </summary>
        private int m_OldestIndividual;

        /// <summary>
        /// Working assumptions read throughout the class through DemoAssumptions. CheckAssumptions
        /// may replace them wholesale with defaults.
        /// </summary>
        private DemographicAssumptions m_Assumptions;
        /// <summary>
        /// Fresh defaults whose stage flags are copied from this analysis. The mx-ratio logic keeps
        /// its AverageMalePerFemaleMx in step with the working set.
        /// </summary>
        private DemographicAssumptions m_DefaultAssumptions;
        /// <summary>
        /// Life-table mode summary, filled by updateOverallStats; stage modes use
        /// OverallStatsStages instead.
        /// </summary>
        private SummaryStatsType m_OverallStats;
        public SummaryStatsStages OverallStatsStages;
        private AgeStructureType m_AgeStructure;
        /// <summary>
        /// Sample and stable trajectories per sex, plus their totals. UpdateProjections clears the
        /// per-sex lists before refilling them, so they must already exist; SetupAgeStruProjPlans
        /// creates them.
        /// </summary>
        private List<AProjection> m_FemaleProjection;
        private List<AProjection> m_MaleProjection;
        private List<AProjection> m_TotalProjection;
        private List<AProjection> m_FemaleProjectionStable;
        private List<AProjection> m_MaleProjectionStable;
        private List<AProjection> m_TotalProjectionStable;
        private ReproductivePlan m_ReproPlan;
        /// <summary>
        /// Interval multiplier chosen in CheckAssumptions from the CI setting. The values 1.00,
        /// 1.15, 1.64 and 1.96 are the two-sided standard normal quantiles for 68, 75, 90 and 95
        /// percent.
        /// </summary>
        private double m_CI;
        private Census m_census;

        public string FemaleInputFile;
        public string MaleInputFile;
        public string CensusFile1;
        public string CensusFile2;

        /// <summary>
        /// Counts of demographically active individuals with at least one offspring, set by
        /// GetAllStats through countNReproduced.
        /// </summary>
        private int m_NMalesReproduced;
        private int m_NFemalesReproduced;
        private int m_NTotalReproduced;

        /// <summary>
        /// Makes IsLifeTablesCompatable show its dialog at most once per analysis.
        /// GetSavedLifeTable may run for several sexes, and each call may trigger a warning.
        /// </summary>
        private bool isSaveErrorDisplayed = false;

        //AStageStructure Demography Management Lists
        public StageStructureContainer StageStructure { get; private set; }
        /// <summary>
        /// Birth and death totals from the raw tables. CalculateRawLifeTables fills them through
        /// out parameters, and the constructor recomputes the birth totals afterwards so SPARKS
        /// input is covered too. FemaleBirths and MaleBirths report whether each is above zero.
        /// </summary>
        private int femaleBirths;
        private int maleBirths;
        private int totalBirths;
        private int femaleDeaths;
        private int maleDeaths;
        private int totalDeaths;

        public AgeBasedStageContainer MaleAgeBasedStages { get; private set; }
        public AgeBasedStageContainer FemaleAgeBasedStages { get; private set; }
        public AgeBasedStageContainer MonoeciousAgeBasedStages { get; private set; }

        public GenericStageContainer MaleGenericStages { get; private set; }
        public GenericStageContainer FemaleGenericStages { get; private set; }
        public GenericStageContainer MonoeciousGenericStages { get; private set; }
              
        public bool IsLifeTableIndependent
        {
            get { return m_IsLifeTableIndependent; }
            set { m_IsLifeTableIndependent = value; }
        }

        public Genetics.Population Pop
        {
            
            get { return m_pop; }
        }

        public Genetics.Population PopLT
        {
            get { return m_popLT; }
            set {m_popLT = value;}
        }

        public AgeClassType DefaultUDAC
        {
            get {return m_DefaultUDAC;}
            set {m_DefaultUDAC = value;}
        }

        /// <summary>
        /// Reads the life-table age structure, so it only works after CreateAgeStructure has taken
        /// its life-table branch; stage modes use StageStructure instead.
        /// </summary>
        public double CurrentN // was M_N
        {
            get { return m_AgeStructure.NTotal; }
        }
        public int NMalesReproduced
        {
            get { return m_NMalesReproduced; }
        }
        public int NFemalesReproduced
        {
            get { return m_NFemalesReproduced; }
        }
        public int NTotalReproduced
        {
            get { return m_NTotalReproduced; }
        }
        //flags
        public bool AllUnknowns { get; set; }
        /// <summary>
        /// Says which raw tables hold data. The constructor clears these flags before building the
        /// tables. In the SPARKS branch each flag is set only once its PRN file has been read
        /// without an exception.
        /// </summary>
        public bool IsFemaleLifeTable { get; set; }
        public bool IsMaleLifeTable { get; set; }
        public bool IsMonoeciousLifeTable { get; set; }
        /// <summary>
        /// Set by CalculateRawLifeTables and again by the constructor from the raw Births sums.
        /// Projections are only run when it is true.
        /// </summary>
        public bool AreThereBirths { get; private set; }
        public bool FemaleBirths
        {
            get
            {
                if (femaleBirths > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public bool MaleBirths
        {
            get
            {
                if (maleBirths > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Only CalculateRawLifeTables sets this flag, from the raw death totals. Together with
        /// AreThereBirths it gates the stochastic run.
        /// </summary>
        public bool AreThereDeaths { get; private set; }
        public bool IsMonoeciousDemography { get; set; }
        public bool IsGenericStages { get; set; }
        public bool IsAgeBasedStages { get; set; }


        public bool IsVxChanged; // Flag for turning vx on and off

        private Availability m_AvailabiltyPlan;
        private AddRemovePlanType m_AddRemovePlans;

        private bool m_IsCensus;
        private DemogOverviewType m_Overview;
        private Day30Mort m_Male30DayMort;
        private Day30Mort m_Female30DayMort;
        private Day30Mort m_Total30DayMort;
        public bool HasStochasticRun = false;
        private StochasticProjections m_StochasticProjections;
        private string m_workingFolder;
        /// <summary>
        /// Early-mortality estimate as a proportion, with the number at risk it was taken from.
        /// Get30DayMortality writes mortality -1.0 and samplesize 0 when no estimate could be read.
        /// </summary>
        public struct Day30Mort
        {
            public double mortality;
            public int samplesize;
        }


        /// <summary>
        /// Exposed through FillAgeStructureWith. The culls flag below is passed to every
        /// StageStructureContainer built in CreateAgeStructure.
        /// </summary>
        private DemoEnums.AgeStructureContains m_fillAgeStructureWith;
        private bool m_ApplyCullsToAgeStructure;

        public double ProbSufficient = 0.75;

        private ProbAssumptions m_ProcessMultParents;
        private FrequencyDataTableType m_FrequencyDataTable;
        private DemoEnums.MoveSource m_MovesSource;
        private HarvestSupplement m_HarvestSupplement;

        //Data Validation and Error Handling

        public struct Error
        {
            /// <summary>
            /// One note or warning collected while the analysis is built. AddError appends these,
            /// and DisplayErrors shows them together in one dialog.
            /// </summary>
            public DemoEnums.ErrorType type;
            public string process;
            public string message;
        }

        private List<Error> m_Errors = new List<Error>();

        /// <summary>
        /// Minimum reproductive age in days, taken from m_UDAC.GetMinReproAge during construction.
        /// </summary>
        private double m_MinAgeReproDays;
        
        /// <summary>
        /// Average male mx divided by average female mx over each sex's breeding ages. Rounded to
        /// one decimal and floored at 1.0, it becomes AverageMalePerFemaleMx. For example, averages
        /// of 0.3 and 0.2 give 1.5, while 0.12 and 0.2 give 0.6, which is stored as 1.0.
        /// </summary>
        private double m_MxRatio;
        private bool m_IsDemogInitializing;

        /// <summary>
        /// Two independent seasonality groups, A and B, each with its own filter. SetupSeasonality
        /// rebuilds them.
        /// </summary>
        private Seasonality m_SeasonalityA;
        private Seasonality m_SeasonalityB;
        private SeasonalityFilter m_SeasonFilterA;
        private SeasonalityFilter m_SeasonFilterB;

        /// <summary>
        /// Chooses which culture savedCulture returns; that culture is used when reading age-based
        /// stage .dat files.
        /// </summary>
        private bool m_IsDateFormatEU;

        /// <summary>
        /// Initiates a new demography analysis.
        /// </summary>
        /// <param name="pop">PMx Population</param>
        /// <param name="assumptions">Demographic assumptions</param>
        /// <param name="fileType">Move log source type</param>
        /// <param name="femaleFileName">name of the female input file</param>
        /// <param name="maleFileName">name of the male input file</param>
        /// <param name="Census1">name of the census file</param>
        /// <param name="m_initializing">Checks to see if analysis is initializing</param>
        public DemographyType(Genetics.Population pop, DemographicAssumptions assumptions, 
            DemoEnums.MoveSource fileType, string femaleFileName, string maleFileName, 
            string Census1, bool m_initializing, bool isDateFormatEU)
        {
            // The construction order matters. Assumptions and stage flags come first, then raw
            // tables, validation and Px/Lx columns, then age classes, actual and model tables,
            // saved models, statistics, census, stages, age structure, plans and projections. Each
            // step reads fields the step before filled.
            m_IsDateFormatEU = isDateFormatEU;
            m_IsDemogInitializing = m_initializing;
            

            // The stage flags must be set before CheckAssumptions, which copies them into
            // m_DefaultAssumptions.
            IsMonoeciousDemography = assumptions.MonoeciousDemo;
            IsGenericStages = assumptions.GenericStages;
            IsAgeBasedStages = assumptions.AgeBasedStages;

            m_pop = pop;
           
            AnalysisDate = m_pop.AnalysisDate;
            FemaleInputFile = femaleFileName;
            MaleInputFile = maleFileName;
            m_workingFolder = m_pop.WorkFolder;

            //set census
            if (Census1 == "")
            {
                // When no census file name is given, a census is assumed only if the population
                // has moves. CensusFile1 then stays null, which SetupCensus treats as building the
                // census from the population itself.
                if (m_pop.hasMoves)
                {
                    m_IsCensus = true;
                }
                else
                {
                    m_IsCensus = false;
                }
            }
            else
            {

                CensusFile1 = Census1;
                m_IsCensus = true;
            }


            // CheckAssumptions, called next, settles m_Assumptions. It must run before any table
            // is built, because age classes, mapping and projections all read those assumptions.
            m_MovesSource = fileType;
            
            //Pass in and make localized all demography assumptions, making sure they are valid
            CheckAssumptions(assumptions);
            
            #region Demographic Stages Management
            if (this.IsGenericStages)
            {
                // The generic-stage path needs no life tables. InitializeGenericStages runs its
                // own statistics, plans and projections, and the constructor returns once the
                // census is set up.
                this.InitializeGenericStages(m_IsDemogInitializing, m_pop, assumptions.UDACDuration, assumptions.UDACUnit, assumptions.BirthFlowType);
                SetupCensus(this.CensusFile1);
                if (IsFemaleLifeTable) { m_FemaleRaw.WriteLTToTextFile(); }
                if (IsMaleLifeTable) { m_MaleRaw.WriteLTToTextFile(); }
                if (IsMonoeciousLifeTable) { m_MonoeciousRaw.WriteLTToTextFile(); }
                return;
            }
            #endregion

            // Raw life tables are returned as class based on sex
            IsFemaleLifeTable = IsMaleLifeTable = IsMonoeciousLifeTable = false;

            // Raw tables start with zero age classes and are filled by the PRN reader or by
            // calculateRawFromFrequency. The tables of the other mode stay null.
            if (IsMonoeciousDemography)
            {
                m_MonoeciousRaw = new LifeTableType(this, SexCode.Hermaphrodite, DemoEnums.LifeTableType.Raw, 0, false);
            }
            else
            {
                m_MaleRaw = new LifeTableType(this, SexCode.Male, DemoEnums.LifeTableType.Raw, 0, false);
                m_FemaleRaw = new LifeTableType(this, SexCode.Female, DemoEnums.LifeTableType.Raw, 0, false);
            }

            if (fileType == DemoEnums.MoveSource.Sparks)
            {
                // Each sex's PRN file is read on its own. A failed read shows a warning and leaves
                // that sex's flag false, so every later step skips that table.
                try
                {
                    readPRNDataFile(SexCode.Female, femaleFileName);
                    IsFemaleLifeTable = true;
                }
                catch (Exception)
                { 
                    new PMxWarning("Error reading Female PRN File").DisplayMessage();
                }
                try
                {
                    readPRNDataFile(SexCode.Male, maleFileName);
                    IsMaleLifeTable = true;
                }
                catch (Exception) 
                {
                    new PMxWarning("Error reading Male PRN File").DisplayMessage();
                }                
            }

            else //create freqtable and call calculateRaw 
            {
                // Only the female file name is passed. The frequency table builds per-sex or
                // monoecious rows of age, risk, deaths and reproductions from the move source.
                m_FrequencyDataTable = new FrequencyDataTableType(m_pop, this, femaleFileName, m_MovesSource);

                //determine if there is enough info to create life tables.
                if (
                    (IsMonoeciousDemography && m_FrequencyDataTable.MonoeciousFrequencyTable.Count == 0)
                        ||
                    (!IsMonoeciousDemography && m_FrequencyDataTable.FemaleFrequencyTable.Count == 0
                        && m_FrequencyDataTable.MaleFrequencyTable.Count == 0)
                    )

                {
                    // Stops when there are no frequency rows: for monoecious demography when its
                    // table is empty, otherwise when both the male and female tables are empty.
                    // DemogOK becomes false and the constructor returns before any later member is
                    // built, so callers must check DemogOK.
                    PMxWarning NotEnoughInfo = new PMxWarning()
                    {
                        AbortOption = true,
                        Title = "Demography",
                        Message = "Data not sufficient to calculate life table(s)"
                    };
                    NotEnoughInfo.AddLineToMessage("Project will not include demography");
                    NotEnoughInfo.DisplayMessage();
                    IsFemaleLifeTable = IsMonoeciousLifeTable = IsMaleLifeTable = false;
                    DemogOK = false;
                    return;
                }

                // LastEvent is only valid after GetLastEvents has run.
                FrequencyDataTable.GetLastEvents();
                m_LastEventAge = FrequencyDataTable.LastEvent.Age;

                if (IsMonoeciousDemography)
                {
                    // The unknown-age flag applies only to dual-sex data; monoecious demography
                    // always reports false.
                    AllUnknowns = false;
                }
                else
                {
                    AllUnknowns = m_FrequencyDataTable.allUnknowns;
                }

                if (DemoAssumptions.IsDetailedOutput == true)
                {
                    m_FrequencyDataTable.writeFreqToCSV();
                    m_FrequencyDataTable.writeBornToUnknownAgeParentToCSV();
                }

                // Raw rows and birth and death totals are filled first. Filter information is then
                // attached to the finished raw tables according to the move source.
                CalculateRawLifeTables();
                GetFilterInfo(femaleFileName, maleFileName);

            }

            // Check Births and Deaths exist in data - used for life tables and projections
            if (IsMonoeciousDemography)
            {
                // Birth totals are recomputed from the raw Births columns so that SPARKS input,
                // which skips CalculateRawLifeTables, also sets AreThereBirths. In monoecious mode
                // the per-sex totals are zeroed, so FemaleBirths and MaleBirths report false.
                femaleBirths = 0;
                maleBirths = 0;
                totalBirths = (int)Tools.SumOf(m_MonoeciousRaw.Births);
            }
            else
            {
                femaleBirths = (int)Tools.SumOf(m_FemaleRaw.Births);
                maleBirths = (int)Tools.SumOf(m_MaleRaw.Births);
                totalBirths = femaleBirths + maleBirths;
            }

            if (totalBirths > 0)
            {
                this.AreThereBirths = true;
            }
            else
            {
                this.AreThereBirths = false;
            }

            // Validate life tables and correct age classes where Qx equals one
            if (IsFemaleLifeTable && IsMaleLifeTable || IsMonoeciousLifeTable)
            {
                // The condition reads (female and male) or monoecious. With a complete set, the
                // raw tables are extended to cover the oldest living individual before qx is
                // checked. With a single sex only the qx=1 check runs.
                ValidateLifeTable();
            }
            else
            {
                if (IsFemaleLifeTable)
                {
                    checkForQxEqualOne(m_FemaleRaw);
                }
                if (IsMaleLifeTable)
                {
                    checkForQxEqualOne(m_MaleRaw);
                }
            }

            //check if EstSexUnk day+ births are to be shared between parents
            GetBirthsToUnkAgeParents(assumptions, fileType);

            //Compute Px, Lx, Midx values
            if (IsMaleLifeTable)
            {
                // Each column is derived from the one computed before it: Px from Qx, Lx from Px,
                // mid Lx from Lx, then mid Px. The chain therefore has to run in this order.
                m_MaleRaw.CalculatePxFromQx();
                m_MaleRaw.CalculateLxFromPx();
                m_MaleRaw.CalculateMidLxFromLx();
                m_MaleRaw.CalculateMidPxFromMidLx();

                //Important to Periodic method - check that last columns are populated
                m_MaleRaw.GetLifeTableDurationType();
            }
            if (IsFemaleLifeTable)
            {

                m_FemaleRaw.CalculatePxFromQx();
                m_FemaleRaw.CalculateLxFromPx();
                m_FemaleRaw.CalculateMidLxFromLx();
                m_FemaleRaw.CalculateMidPxFromMidLx();

                //Important to Periodic method - check that last columns are populated
                m_FemaleRaw.GetLifeTableDurationType();
            }
            if (IsMonoeciousLifeTable)
            {
                m_MonoeciousRaw.CalculatePxFromQx();
                m_MonoeciousRaw.CalculateLxFromPx();
                m_MonoeciousRaw.CalculateMidLxFromLx();
                m_MonoeciousRaw.CalculateMidPxFromMidLx();
                m_MonoeciousRaw.GetLifeTableDurationType();
            }

            //set age classes to be displayed the same for m, f, and ave

            
            // For monoecious demography i.e IndependentSubPops; Needed for PMI Pedigree

            if (IsMonoeciousDemography)
            {
                // When the display ages are empty, they are filled from AgeDays truncated to whole
                // days. Frequency-built tables already add one per row. The dual-sex loop uses the
                // male count for both tables, so both raw tables must have the same number of rows
                // here.
                if (m_MonoeciousRaw.DisplayAgeClassAs.Count == 0)
                {
                    for (int i = 0; i < m_MonoeciousRaw.AgeDays.Count; i++)
                    {
                        m_MonoeciousRaw.DisplayAgeClassAs.Add((int)m_MonoeciousRaw.AgeDays[i]);
                    }
                }
            }
            // For dual sex demography
            else
            {
                if (m_MaleRaw.DisplayAgeClassAs.Count == 0)
                {
                    for (int i = 0; i < m_MaleRaw.AgeDays.Count; i++)
                    {
                        m_MaleRaw.DisplayAgeClassAs.Add((int)m_MaleRaw.AgeDays[i]);
                        m_FemaleRaw.DisplayAgeClassAs.Add((int)m_FemaleRaw.AgeDays[i]);
                    }
                }
            }

            //write to text file
            if (DemoAssumptions.IsDetailedOutput)
            {
                if (IsFemaleLifeTable) { m_FemaleRaw.WriteLTToTextFile(); }
                if (IsMaleLifeTable) { m_MaleRaw.WriteLTToTextFile(); }
                if (IsMonoeciousLifeTable) { m_MonoeciousRaw.WriteLTToTextFile(); }
            }


            //get and use 30-day mort : used when setting up UDAC
            Get30DayMortality("EXCH30D.txt");

            // The minimum reproductive age and the age-class unit are read from the current m_UDAC
            // instance before CreateAgeClass replaces it.
            m_MinAgeReproDays = m_UDAC.GetMinReproAge(this);
            m_UDAC.GetUDACUnit(this);

            try
            {
                // Frequency data gives the population-wide last event age. SPARKS input has no
                // frequency table, so the male raw table's value is used instead, or the female
                // one's when only the female PRN file was read.
                if (FrequencyDataTable != null)
                {
                    m_UDAC = m_UDAC.CreateAgeClass(m_Assumptions, m_LastEventAge);
                }
                else
                {
                    m_UDAC = m_UDAC.CreateAgeClass(m_Assumptions, (IsMaleLifeTable ? m_MaleRaw : m_FemaleRaw).LastEventAge);
                }
                m_DemogNumberAgeClasses = m_UDAC.NumberAgeClasses; //defaulting to Age Class for all individuals in the pop
            }

            catch
            {
                // On failure the analysis continues with the previous m_UDAC and number of age
                // classes; the user only gets a warning.
                new PMxWarning("Demography", "Error in Setting Up Age Classes", true).DisplayMessage();

            }

            //sets up actual life table

            createActualLifeTables();

            //create model life tables
            SetupModel();

            //Load saved models if it exits
            ReadSavedLT();

            // Statistics run after ReadSavedLT, so a compatible saved model table that replaced
            // the copied one is what feeds them.
            GetAllStats();

            //Setup Census if its there
            SetupCensus(CensusFile1);

            #region Age Based Class Management stages
            if (IsAgeBasedStages)
            {
                // Only individuals with a non-negative age and a DOB estimate of Exact, Range,
                // Before or After get a stage index from their age. Other individuals keep
                // whatever index they had.
                foreach (Individual i in pop.IndividualListDemActive)
                {
                    if (i.AgeDays >= 0)
                    {
                        if (i.DOBEst.Type == DateEstTypes.Exact ||
                            i.DOBEst.Type == DateEstTypes.Range ||
                            i.DOBEst.Type == DateEstTypes.Before ||
                            i.DOBEst.Type == DateEstTypes.After)
                        {
                            if (IsMonoeciousDemography)
                            {
                                i.StageIndex = ReturnAgeBasedStageIndex(i.AgeDays, this.MonoeciousAgeBasedStages.AgeBasedStages);
                            }
                            else
                            {
                                if (IsMaleLifeTable)
                                {
                                    i.StageIndex = ReturnAgeBasedStageIndex(i.AgeDays, this.MaleAgeBasedStages.AgeBasedStages);
                                }
                                if (IsFemaleLifeTable)
                                {
                                    i.StageIndex = ReturnAgeBasedStageIndex(i.AgeDays, this.FemaleAgeBasedStages.AgeBasedStages);
                                }
                            }


                        }
                    }
                }
            }
            #endregion

            //setup age-struct management plans
            CreateAgeStructure();

            //setup age-struct management plans
            if (IsMaleLifeTable && IsFemaleLifeTable || IsMonoeciousLifeTable)
            {
                // Builds the add/remove and availability plans, allocates the projection lists,
                // rebuilds the age structure and projects. This must come before SetupReproPlan,
                // whose UpdateProjections call clears the lists allocated here.
                SetupAgeStruProjPlans(m_initializing);
            }

            if (IsFemaleLifeTable && IsMaleLifeTable || IsMonoeciousLifeTable)
            {
                SetupReproPlan();
            }
            
            SetupSeasonality(m_pop);

            // Stochastic projections need both sex tables with known-age data, or a monoecious
            // table, and the data must contain both births and deaths.
            if ((IsFemaleLifeTable && IsMaleLifeTable) && (!AllUnknowns) || IsMonoeciousLifeTable)
            {
                if ((this.AreThereBirths && this.AreThereDeaths) == true)
                {
                    RunStochasticProjections();
                }
            }

            // Code to display to user

            m_Overview = new DemogOverviewType(this, m_pop);
            GetNBreedersForNe();
            if (m_initializing)
            {
                // Notes and warnings gathered during construction are shown only on the
                // initializing run; otherwise they stay in Errors.
                DisplayErrors();
            }
        }
        /// <summary>
        /// Formats the male and female breeder counts under the population's active parentage
        /// assumption as "males/females" with one decimal each, for example "12.5/14.0".
        /// </summary>
        public string GetNBreedersForNe()
        {
            string msg = m_pop.GetNMaleBreeders(m_pop.ActiveProbAssumption).ToString("0.0") + "/" + 
                m_pop.GetNFemaleBreeders(m_pop.ActiveProbAssumption).ToString("0.0");
            return msg;

        }
        /// <summary>
        /// Creates the actual life tables from the raw life tables
        /// </summary>
        private void createActualLifeTables()
        {
            if (IsMaleLifeTable)
            {
                // For each sex: allocate a table with one row per m_UDAC class, map the raw data
                // into it, then derive Qx. Mapping sets Lx and Px, so Qx can only come after
                // mapRawtoActual. Statistics are computed last.
                m_MaleActual = new LifeTableType(this, SexCode.Male, DemoEnums.LifeTableType.Actual, m_UDAC.AgeDays.Count, false);
                mapRawtoActual(m_UDAC, m_MaleRaw, m_MaleActual);
                m_MaleActual.CalculateQxFromPx();
                updateStatsEtc(m_MaleActual);
            }
            if (IsFemaleLifeTable)
            {
                m_FemaleActual = new LifeTableType(this, SexCode.Female, DemoEnums.LifeTableType.Actual, m_UDAC.AgeDays.Count, false);
                mapRawtoActual(m_UDAC, m_FemaleRaw, m_FemaleActual);
                m_FemaleActual.CalculateQxFromPx();
                updateStatsEtc(m_FemaleActual);
            }
            if (IsMonoeciousLifeTable)
            {
                m_MonoeciousActual = new LifeTableType(this, SexCode.Hermaphrodite, DemoEnums.LifeTableType.Actual, m_UDAC.AgeDays.Count, false);
                mapRawtoActual(m_UDAC, m_MonoeciousRaw, m_MonoeciousActual);
                m_MonoeciousActual.CalculateQxFromPx();
                updateStatsEtc(m_MonoeciousActual);
            }
            

            //Write actual tables to text file
            if (DemoAssumptions.IsDetailedOutput)
            {
                if (IsFemaleLifeTable) { m_FemaleActual.WriteLTToTextFile(); }
                if (IsMaleLifeTable) { m_MaleActual.WriteLTToTextFile(); }
                if (IsMonoeciousLifeTable) { m_MonoeciousActual.WriteLTToTextFile(); }
            }
        }
        /// <summary>
        /// Displays all demographic errors.
        /// </summary>
        private void DisplayErrors()
        {
            // Every collected message goes into one dialog as its stored text, whatever its type
            // or process.
            if (this.Errors.Count > 0)
            {
                PMxWarning Warning = new PMxWarning();
                Warning.Title = "Notes/Warnings";
                foreach (Error error in Errors)
                {
                        Warning.AddLineToMessageUncoded(error.message);
                }
                Warning.DisplayMessage();
            }
        }
        /// <summary>
        /// Certain output options exist only for a particular move source. Births to unk aged parents also have special requirements, so
        /// it is handled here
        /// </summary>
        /// <param name="assumptions">Assumptions being applied</param>
        /// <param name="fileType">Move source</param>
        private void GetBirthsToUnkAgeParents(DemographicAssumptions assumptions, DemoEnums.MoveSource fileType)
        {
            PMxWarning warning = new PMxWarning();
            // SPARKS input has no frequency table, so births to parents of unknown age are only
            // redistributed for the other move sources, and only when the assumption asks for it.
            if (fileType != DemoEnums.MoveSource.Sparks)
            {
                if (assumptions.AddUnknownAgedReproductionInProportion == true)
                {
                    if (IsMaleLifeTable) { addBirthsToUnknownAgeParents(m_MaleRaw); }
                    if (IsFemaleLifeTable) { addBirthsToUnknownAgeParents(m_FemaleRaw); }
                    if (IsMonoeciousLifeTable) { addBirthsToUnknownAgeParents(m_MonoeciousRaw); }

                    string unknownmsg = "";
                    // if > 0, then show message about how Unknown aged and sex births were added
                    if (m_FrequencyDataTable.GetBirthsToUnknownAgeParents.who.Count > 0)
                    {
                        // The share of all births whose parent age is unknown. For example, 12
                        // such births out of 200 give 6.0, shown as "6% of TOTAL births (N=200)".
                        double perUnkLT = (100.0 * m_FrequencyDataTable.NBirthsToUnknownAgeParents) / m_FrequencyDataTable.NTotalBirths;

                        if (perUnkLT > 0)
                        {
                            unknownmsg = m_FrequencyDataTable.NBirthsToUnknownAgeParents
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("births to parents with unknown ages have been added in proportion to known aged parents") + ".\r\n "
                                    + PMxWarning.StringLibrary.LookupValueFromKey("This is") + " " + perUnkLT.ToString("0") + PMxWarning.StringLibrary.LookupValueFromKey("% of TOTAL births")
                                     +" (N=" + m_FrequencyDataTable.NTotalBirths.ToString("0") + ")";
                        }
                        AddError( DemoEnums.ErrorType.Note, "Frequency Tables",unknownmsg);
                        
                    }
                    
                   


                }
            }
        }

        /// <summary>
        /// Gets zimms filter info from file and Popseq filter info from the life table header info
        /// </summary>
        /// <param name="femaleFileName">move file name for females</param>
        /// <param name="maleFileName">move file name for males</param>
        private void GetFilterInfo(string femaleFileName, string maleFileName)
        {
            // PopLink tables read their filter from each sex's move file. Exchange tables take the
            // frequency table's filter and then the ZIMS filter from the file; the monoecious
            // table uses the male file name. Primary tables share the first export filter of
            // Primary type.
            if (m_MovesSource == DemoEnums.MoveSource.PopLink)
            {
                if (IsMaleLifeTable)
                {
                    m_MaleRaw.GetPopLinkFilterInfo(SexCode.Male, maleFileName);
                }
                if (IsFemaleLifeTable)
                {
                    m_FemaleRaw.GetPopLinkFilterInfo(SexCode.Female, femaleFileName);
                }
            }
            else if (m_MovesSource == DemoEnums.MoveSource.Exchange)
            {
                if (IsMaleLifeTable) { m_MaleRaw.FilterInfo = FrequencyDataTable.Filter; }
                if (IsFemaleLifeTable) { m_FemaleRaw.FilterInfo = FrequencyDataTable.Filter; }
                if (IsMaleLifeTable) { m_MaleRaw.GetZIMSFilterInfo(maleFileName); }
                if (IsFemaleLifeTable) { m_FemaleRaw.GetZIMSFilterInfo(femaleFileName); }
                if (IsMonoeciousLifeTable) { m_MonoeciousRaw.GetZIMSFilterInfo(maleFileName); }

            }
            else if (m_MovesSource == DemoEnums.MoveSource.Primary)
            {
                foreach (Population.FilterInfo f in m_pop.ExportFilters)
                {
                    if (f.Type == SourceType.Primary)
                    {
                        if (IsMaleLifeTable)
                        {
                            m_MaleRaw.FilterInfo = f;
                        }
                        if (IsFemaleLifeTable)
                        {
                            m_FemaleRaw.FilterInfo = f;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates raw life tables from frequency tables
        /// </summary>
        private void CalculateRawLifeTables()
        {
            // Each flagged table is filled from its frequency rows, and its birth and death totals
            // come back through out parameters. The monoecious table writes straight into the
            // total counters.
            if (IsFemaleLifeTable)
            {
                calculateRawFromFrequency(m_FemaleRaw, SexCode.Female, out femaleBirths, out femaleDeaths);
            }


            if (IsMaleLifeTable)
            {
                calculateRawFromFrequency(m_MaleRaw, SexCode.Male, out maleBirths, out maleDeaths);
            }

            if (IsMonoeciousLifeTable)
            {
                calculateRawFromFrequency(m_MonoeciousRaw, SexCode.Hermaphrodite, out totalBirths, out totalDeaths);
            }


            // Both flags are cleared and then set from totals above zero. For example, 10 female
            // and 0 male births give a total of 10, so AreThereBirths is true; zero deaths in both
            // sexes leaves AreThereDeaths false.
            AreThereBirths = false; AreThereDeaths = false;
            // Check Births and Deaths exist in data - used for life tables and projections
            if (IsMonoeciousDemography)
            {
                if (totalBirths > 0)
                {
                    AreThereBirths = true;
                }
                if (totalDeaths > 0)
                {
                    AreThereDeaths = true;
                }
            }
            else
            {
                totalBirths = femaleBirths + maleBirths;

                if (totalBirths > 0)
                {
                    AreThereBirths = true;
                }
                totalDeaths = femaleDeaths + maleDeaths;

                if (totalDeaths > 0)
                {
                    AreThereDeaths = true;
                }
            }
        }

        /// <summary>
        /// Verifies assumption variables
        /// </summary>
        /// <param name="assumptions">assumptions originally passed in</param>
        private void CheckAssumptions(DemographicAssumptions assumptions)
        {
            //Default value if no assumptions are passed in

            PMxWarning warning = new PMxWarning();

            // Defaults are built first and get this analysis's stage flags, so later code that
            // falls back to them stays in the same stage mode.
            m_DefaultAssumptions = GetDefaultDemographicAssumptions();
            m_DefaultAssumptions.GenericStages = IsGenericStages;
            m_DefaultAssumptions.AgeBasedStages = IsAgeBasedStages;

            m_Assumptions = assumptions;

            //Check for consistency between assumptions

            if (m_Assumptions.BirthFlowType != DemoEnums.BirthFlowType.Continuous && m_Assumptions.BirthFlowType != DemoEnums.BirthFlowType.Pulse)
            {
                warning.AddLineToMessage("Error in Birth Flow Assumption");
                warning.AddLineToMessage("Assumed Continuous");

            }

            // The projection length must lie in 0 to 100. For example, 150 is set to 100 and adds
            // a warning, which then makes the whole set fall back to defaults, where the length is
            // 20.
            if ((m_Assumptions.ProjectNUnits < 0) || (m_Assumptions.ProjectNUnits > 100))
            {
                warning.AddLineToMessage("Number of years projected out of range (0 < t <= 100), Reset to 100");
                m_Assumptions.ProjectNUnits = 100;
            }

            // The interval multiplier is taken from the assumptions as passed in, before any
            // fallback. A fallback to defaults therefore does not change m_CI.
            if (m_Assumptions.CI == DemoEnums.ConfidenceInterval.is68){m_CI = 1.00;}
            else if (m_Assumptions.CI == DemoEnums.ConfidenceInterval.is75){m_CI = 1.15;}
            else if (m_Assumptions.CI == DemoEnums.ConfidenceInterval.is90){m_CI = 1.64;}
            else {m_CI = 1.96;}

            // Any warning replaces the entire assumption set with defaults, not just the faulty
            // field. The message is shown and also sent to the report.
            if (warning.Message != "")
            {
                warning.AddLineToMessage("Default settings will be used");
                m_Assumptions = GetDefaultDemographicAssumptions();
                warning.DisplayMessage();
                warning.SendMessageToReport();
            }

            // A MaxProjectionN of zero on the passed assumptions takes the default value.
            if (assumptions.MaxProjectionN == 0)
            {
                assumptions.MaxProjectionN = this.DefaultAssumptions.MaxProjectionN;
            }


            // The settings file is rewritten on every construction, so it always reflects the
            // assumptions in use.
            WriteDemogSettingstoProjectFile();

        }
        /// <summary>
        /// Sets up the seasonality models for groups A and B
        /// </summary>
        private void SetupSeasonality(Population pop)
        {
            //Setting up Births

            m_SeasonFilterA = new SeasonalityFilter("A");
            // Each group gets its own labelled filter, and its model is built from this analysis
            // and the population.
            m_SeasonalityA = new Seasonality(m_SeasonFilterA, this, pop);
            m_SeasonFilterB = new SeasonalityFilter("B");
            m_SeasonalityB = new Seasonality(m_SeasonFilterB, this, pop);

        }
        /// <summary>
        /// Sets up the census object
        /// </summary>
        /// <param name="Census1">Census string name</param>
        private void SetupCensus(string Census1)
        {
            try
            {


                // A null name means no census file was supplied, so the census comes from the
                // population's own individuals and a note says which set was used. Any exception
                // while building the census clears IsCensus instead of stopping the analysis.
                if (Census1 == null) //used primary stuctures
                {
                    m_census = new Census(this, m_pop,"");
                    #region census = moves -> write the message
                    string cmessage = "";
                    if (IsGenericStages)
                    {
                        cmessage = PMxWarning.StringLibrary.LookupValueFromKey("Census is based on the set of individuals used for demographic history.");                   
                    }
                    else
                    {
                        cmessage =PMxWarning.StringLibrary.LookupValueFromKey("Census is based on the set of individuals used to generate life tables.");
                    }
                    
                    AddError( DemoEnums.ErrorType.Note,"Census",cmessage);
                    #endregion
                }
                else
                {
                    m_census = new Census(this, m_pop, WorkingFolder + Census1);
                }
                this.IsCensus = true;
            }
            catch
            {
                IsCensus = false;
            }
        }
        /// <summary>
        /// Setups the reproductive plan
        /// </summary>
        private void SetupReproPlan()
        {
            //Setting up reproductive plan
            m_Assumptions.ReproPlanType = ReproductivePlan.ReproPlanType.CalculatedBirths;
            // The plan type is forced to CalculatedBirths each time the plan is rebuilt, whatever
            // the saved assumptions held. A failure below only warns, and the previous m_ReproPlan
            // stays in place.
            try
            {
                m_ReproPlan = new ReproductivePlan(this);
                // The plan's own projection update ran before the plan was set here, so an applied
                // plan is projected again now that the projections can read it.
                if (m_Assumptions.IsReproPlanApplyToProjections)
                    UpdateProjections();
            }
            catch
            {
                new PMxWarning("Demography", "Error Setting Up Reproductive Plan", true).DisplayMessage();
            }
        }
        /// <summary>
        /// Sets up age structures and projection plans
        /// </summary>
        /// <param name="m_initializing">Checks to see if analys is initializing</param>
        private void SetupAgeStruProjPlans(bool m_initializing)
        {

            m_AddRemovePlans = new AddRemovePlanType(this); // there must be a plan -- it may not have anything in it


            // The availability targets are filled further down, after the age or stage structure
            // exists.
            m_AvailabiltyPlan = new Availability(this);
            //========================================================================
            //setup age struct -- this needs to be set before projections are to work
            m_FemaleProjection = new List<AProjection>();
            // The per-sex lists are created here rather than in UpdateProjections, because
            // UpdateProjections clears them. The total lists are assigned by UpdateProjections
            // itself.
            m_FemaleProjectionStable = new List<AProjection>();
            m_MaleProjection = new List<AProjection>();
            m_MaleProjectionStable = new List<AProjection>();
            try
            {


                //Verify maximum age reached
                CreateAgeStructure();
                // Deterministic projections run for a dual-sex set with births, a monoecious table
                // with births, or generic stages. In every other case the lists stay empty.
                if ((IsFemaleLifeTable && IsMaleLifeTable && AreThereBirths) || (IsMonoeciousLifeTable && AreThereBirths) || (IsGenericStages))
                {
                    UpdateProjections();
                }

            }
            catch
            {
                // A failed structure build warns and returns early, so the availability targets
                // and the mx ratio are left unset for this call.
                PMxWarning warning = new PMxWarning();
                if (IsGenericStages || IsAgeBasedStages)
                {
                    warning = new PMxWarning(
                    PMxWarning.StringLibrary.LookupValueFromKey("Demography Error"),
                    PMxWarning.StringLibrary.LookupValueFromKey("Error in creating Stage Structure"),
                    false,
                    true);
                }
                else
                {
                    warning = new PMxWarning(
                    PMxWarning.StringLibrary.LookupValueFromKey("Demography Error"),
                    PMxWarning.StringLibrary.LookupValueFromKey("Error in creating Age Structure"),
                    false,
                    true);
                }
                warning.AddLineToMessage(PMxWarning.StringLibrary.LookupValueFromKey("Demography will not be used"));
                warning.DisplayMessage();
                return;  //skip the rest
            }

            //SetupAvailability
            if (IsGenericStages || IsAgeBasedStages)
            {
                // Availability starts by keeping the population at its current living size and
                // growth rate. Stage modes read these values from the stage structure and stage
                // statistics, life-table mode from CurrentN and the scaled lambda.
                m_AvailabiltyPlan.KeepPopAtSize = StageStructure.ReturnLivingTotal();
                m_AvailabiltyPlan.MaintainLambdaAt = OverallStatsStages.Lambda;
            }
            else
            {
                m_AvailabiltyPlan.KeepPopAtSize = CurrentN;
                m_AvailabiltyPlan.MaintainLambdaAt = OverallStats.Scaled_lambda;
            }

            // The male-to-female mx ratio only matters for dual-sex demography.
            if (IsMonoeciousDemography == false)
            {
                //calcalate ratio of average mx not accounting for age classes with 0 mx
                //=====================================================================
                if (IsGenericStages || IsAgeBasedStages)
                {
                    if (IsAgeBasedStages)
                    {
                        double AveMaleMx = MaleAgeBasedStages.GetAverageMx();
                        double AveFemaleMx = FemaleAgeBasedStages.GetAverageMx();
                        m_MxRatio = AveMaleMx / AveFemaleMx;
                    }
                    // In stage modes a fresh initialization that did not load settings from a file
                    // stores -1.0 as the ratio assumption and rewrites the settings file.
                    if (m_initializing && DemoAssumptions.IsSettingsFromFile == false)
                    {
                        DemoAssumptions.AverageMalePerFemaleMx = -1.0;
                        m_Assumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                        m_DefaultAssumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                        WriteDemogSettingstoProjectFile();
                    }

                }
                else
                {
                    // Life-table mode averages mx over each sex's breeding age range. On a fresh
                    // initialization the rounded ratio, floored at 1.0, is copied into all three
                    // assumption sets. For example, a raw ratio of 1.46 is stored as 1.5.
                    double AveMaleMx = m_MaleModel.GetAverageMx(m_MaleModel.BreedingAges.from, m_MaleModel.BreedingAges.to);
                    double AveFemaleMx = m_FemaleModel.GetAverageMx(m_FemaleModel.BreedingAges.from, m_FemaleModel.BreedingAges.to);
                    m_MxRatio = (AveMaleMx / AveFemaleMx);
                    if (m_initializing && DemoAssumptions.IsSettingsFromFile == false)
                    {
                        DemoAssumptions.AverageMalePerFemaleMx = Math.Round(Math.Max(1.0, m_MxRatio), 1);
                        m_Assumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                        m_DefaultAssumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                    }
                }


            }

        }
        /// <summary>
        /// Helper method: Gets all life table statistics gathered under projections per sex
        /// </summary>
        private void GetAllStats()
        {
            //calculate basic stats
            try
            {
                // Per-table statistics must exist before the overall summary combines them. The
                // summary object is created here because updateOverallStats writes into it rather
                // than creating it. Passing null to countNReproduced counts parents of any sex.
                if (IsMaleLifeTable) { updateStatsEtc(m_MaleModel); }
                if (IsFemaleLifeTable) { updateStatsEtc(m_FemaleModel); }
                if (IsMonoeciousLifeTable) { updateStatsEtc(m_MonoeciousModel); }

                m_OverallStats = new SummaryStatsType(m_Assumptions.AgeReportingUnit);
                updateOverallStats();

                
                m_NMalesReproduced = countNReproduced(SexCode.Male);
                m_NFemalesReproduced = countNReproduced(SexCode.Female);
                m_NTotalReproduced = countNReproduced(null);
            }
            catch
            {
                PMxWarning warning = new PMxWarning();
                warning.Message = "Error in calculating overall statistics";
                warning.AddLineToMessage("Project will not use Demography");
                warning.DisplayMessage();

            }

        }
        /// <summary>
        /// Helper method: Reads saved life tables from previous analyzes
        /// </summary>
        private void ReadSavedLT()
        {
            // A saved modified table replaces the current model only when GetSavedLifeTable finds
            // it readable, marked modified and compatible. Otherwise that model keeps its copy of
            // the actual table.
            LifeTableType savedLTMale = GetSavedLifeTable(SexCode.Male);
            LifeTableType savedLTFemale = GetSavedLifeTable(SexCode.Female);
            LifeTableType savedLTMonoecious = GetSavedLifeTable(SexCode.Hermaphrodite);
            if (savedLTMale != null) { m_MaleModel = savedLTMale.GetCopy(DemoEnums.LifeTableType.Model, this); }
            if (savedLTFemale != null) { m_FemaleModel = savedLTFemale.GetCopy(DemoEnums.LifeTableType.Model, this); }
            if (savedLTMonoecious != null) { m_MonoeciousModel = savedLTMonoecious.GetCopy(DemoEnums.LifeTableType.Model, this); }
            //Life tables in use must be of seem length; if one is not, add age classes with 0 events to the shorter table
            equalizeLifeTableASLengths();
            
            #region Saved Age Based Stages

            if (this.IsAgeBasedStages)
            {

                // lastAg becomes the index after the last class whose lx is above 1e-10. For
                // example, a male lx of [1, 0.6, 0.2, 0] gives 3. The female loop only searches
                // above the male result, so lastAg can only grow: a female table surviving to
                // index 4 raises it to 5. A monoecious table sets lastAg directly.
                int lastAg = 0;
                if (IsMaleLifeTable == true)
                {
                    for (int i = this.MaleModelLT.Lx.Count - 1; i >= 0; i--)
                    {
                        if (this.MaleModelLT.Lx[i] > 1e-10)
                        {
                            lastAg = i + 1;
                            break;
                        }
                    }
                }

                if (IsFemaleLifeTable == true)
                {
                    for (int i = this.FemaleModelLT.Lx.Count - 1; i > (lastAg - 1); i--)
                    {
                        if (this.FemaleModelLT.Lx[i] > 1e-10)
                        {
                            lastAg = i + 1;
                            break;
                        }
                    }
                }

                if (IsMonoeciousLifeTable == true)
                {
                    for (int i = this.MonoeciousModelLT.Lx.Count - 1; i >= 0; i--)
                    {
                        if (this.MonoeciousModelLT.Lx[i] > 1e-10)
                        {
                            lastAg = i + 1;
                            break;
                        }
                    }
                }
                

                // The stage containers were already created by SetupStages during SetupModel. If a
                // saved stage file exists, its definitions and stages are read into those
                // containers; otherwise a new container is built from the final model table.
                if (IsMonoeciousDemography)
                {
                    string agebasedfile = m_workingFolder + "MonoeciousAgeBasedStageTable.dat";
                    if (System.IO.File.Exists(agebasedfile) == true)
                    {
                        MonoeciousAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(agebasedfile, m_workingFolder, MonoeciousModelLT, false);
                        MonoeciousAgeBasedStages.ReadAgeBasedStagesFromDatFile(agebasedfile, m_workingFolder, this.savedCulture, false);
                    }
                    else
                    {
                        MonoeciousAgeBasedStages = new AgeBasedStageContainer(
                        SexCode.Hermaphrodite, MonoeciousModelLT, lastAg);
                    }


                }
                else
                {

                    string agebasedfile = m_workingFolder + SexCode.Male.ToString() + "AgeBasedStageTable.dat";
                    if (System.IO.File.Exists(agebasedfile) == true)
                    {
                        MaleAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(agebasedfile, m_workingFolder, MaleModelLT, false);
                        MaleAgeBasedStages.ReadAgeBasedStagesFromDatFile(agebasedfile, m_workingFolder, this.savedCulture, false);
                    }
                    else
                    {
                        MaleAgeBasedStages = new AgeBasedStageContainer(SexCode.Male, this.MaleModelLT, lastAg);
                    }



                    agebasedfile = m_workingFolder + SexCode.Female.ToString() + "AgeBasedStageTable.dat";
                    if (System.IO.File.Exists(agebasedfile) == true)
                    {
                        FemaleAgeBasedStages.ReadAgeBasedStageDefinitionsFromDatFile(agebasedfile, m_workingFolder, FemaleModelLT, false);
                        FemaleAgeBasedStages.ReadAgeBasedStagesFromDatFile(agebasedfile, m_workingFolder, this.savedCulture, false);
                    }
                    else
                    {
                        FemaleAgeBasedStages = new AgeBasedStageContainer(SexCode.Female, this.FemaleModelLT, lastAg);
                    }

                }

            }
            #endregion



        }
        /// <summary>
        /// Helper method: Sets up the model life table
        /// </summary>
        private void SetupModel()
        {
            if (IsMaleLifeTable)
            {
                // The freshly sized table is replaced by CopyActualToModel with a copy of the
                // actual table. Statistics are then computed, and the text file is written even
                // without detailed output.
                m_MaleModel = new LifeTableType(this, SexCode.Male, DemoEnums.LifeTableType.Model, m_UDAC.AgeDays.Count, false);

               
                CopyActualToModel(SexCode.Male);
                
                updateStatsEtc(m_MaleModel);
                m_MaleModel.WriteLTToTextFile();

            }
            if (IsFemaleLifeTable)
            {
                m_FemaleModel = new LifeTableType(this, SexCode.Female, DemoEnums.LifeTableType.Model, m_UDAC.AgeDays.Count, false);

                
                CopyActualToModel(SexCode.Female);
                
                updateStatsEtc(m_FemaleModel);
                m_FemaleModel.WriteLTToTextFile();

            }
            if (IsMonoeciousLifeTable)
            {
                m_MonoeciousModel = new LifeTableType(this, SexCode.Hermaphrodite, DemoEnums.LifeTableType.Model, m_UDAC.AgeDays.Count, false);

                
                CopyActualToModel(SexCode.Hermaphrodite);
                
                updateStatsEtc(m_MonoeciousModel);
                m_MonoeciousModel.WriteLTToTextFile();
            }
            
            // When life tables are used independently, each model table is marked modified, so
            // UpdateAllFromNewLT writes it to its data file.
            if (m_IsLifeTableIndependent)
            {

                if(IsMaleLifeTable) { m_MaleModel.IsModified = true; }
                if(IsFemaleLifeTable) { m_FemaleModel.IsModified = true; }
                if(IsMonoeciousLifeTable) { m_MonoeciousModel.IsModified = true; }

            }

            if (IsAgeBasedStages)
            {
                SetupStages();
            }

        }
        /// <summary>
        /// Helper method: Creates male and female life table stages - is used for stage-based life tables to determine the number of ages belonging in stages
        /// </summary>
        private void SetupStages()
        {
            // Uses the same survivor cutoff as ReadSavedLT. All sexes get stage containers
            // spanning the same number of age classes, taken from the longest-surviving model
            // table.
            int lastAg = 0;
            if (IsMaleLifeTable == true)
            {
                for (int i = this.MaleModelLT.Lx.Count - 1; i >= 0; i--)
                {
                    if (this.MaleModelLT.Lx[i] > 1e-10)
                    {
                        lastAg = i + 1;
                        break;
                    }
                }
            }

            if (IsFemaleLifeTable == true)
            {
                for (int i = this.FemaleModelLT.Lx.Count - 1; i > (lastAg-1); i--)
                {
                    if (this.FemaleModelLT.Lx[i] > 1e-10)
                    {
                        lastAg = i + 1;
                        break;
                    }
                }
            }

            if (IsMonoeciousLifeTable == true)
            {
                for (int i = this.MonoeciousModelLT.Lx.Count - 1; i >= 0; i--)
                {
                    if (this.MonoeciousModelLT.Lx[i] > 1e-10)
                    {
                        lastAg = i + 1;
                        break;
                    }
                }
            }

            if (IsMaleLifeTable == true)
            {
                MaleAgeBasedStages = new AgeBasedStageContainer(SexCode.Male, MaleModelLT, lastAg);
            }
            if (IsFemaleLifeTable == true)
            {
                FemaleAgeBasedStages = new AgeBasedStageContainer(SexCode.Female, FemaleModelLT, lastAg);
            }
            if (IsMonoeciousLifeTable == true)
            {
                MonoeciousAgeBasedStages = new AgeBasedStageContainer(SexCode.Hermaphrodite, MonoeciousModelLT, lastAg);
            }

        }
        #region Static requests
        /// <summary>
        /// Classifies a move file by its first line: PopLink if the line contains "PopLink" or
        /// starts with "Studbook ID", with or without a leading quote. Any other line gives
        /// Exchange. An unreadable or empty file also gives Exchange, because the exception is
        /// swallowed.
        /// </summary>
        public static DemoEnums.MoveSource GetMovesSource(string fileName)
        {
            DemoEnums.MoveSource result = DemoEnums.MoveSource.Exchange;

            try
            {
                StreamReader sr = new StreamReader(fileName);

                string line = sr.ReadLine();
                sr.Close();

                if (line.Contains("PopLink") || line.StartsWith("\"Studbook ID") || line.StartsWith("Studbook ID"))
                {
                    result = DemoEnums.MoveSource.PopLink;
                }
                else
                {
                    result = DemoEnums.MoveSource.Exchange;
                }
            }
            catch
            {
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Starts the stocahstic projections
        /// </summary>
        public void RunStochasticProjections()
        {
            // Stage modes and life-table mode use different stochastic engines. The overview is
            // rebuilt after HasStochasticRun is set, so the new overview is constructed with the
            // flag already true.
            if (IsGenericStages || IsAgeBasedStages)
            {
                StochasticProjectionsStages = new StochasticProjectionsStages(this);
            }
            else
            {
                m_StochasticProjections = new StochasticProjections(this);
            }

            HasStochasticRun = true;
            m_Overview = new DemogOverviewType(this, m_pop);
        }

        /// <summary>
        /// Reads PRN output from Sparks.
        /// </summary>
        /// <param name="sex">Male, female or monoecious</param>
        /// <param name="filename">Name of the PRN file</param>
        private void readPRNDataFile(SexCode sex, string filename)
        {
            // The table created here is replaced straight away by the existing raw table for the
            // sex. Any sex other than Male is read into the female table.
            LifeTableType lt = new LifeTableType(this, sex, DemoEnums.LifeTableType.Raw, 0, false);
            if (sex == SexCode.Male)
                lt = m_MaleRaw;
            else lt = m_FemaleRaw;

            // Get file filters from f05 file
            lt.GetSPARKSPrnFilterInto(sex, filename);

            using (TextReader tr = new StreamReader(filename))
            {
                string dummy;
                // Header lines are skipped up to the first blank line. A file without one reaches
                // its end, ReadLine returns null and Trim throws; the constructor catches this as
                // a failed read.
                do
                {
                    dummy = tr.ReadLine();
                }
                while (dummy.Trim() != "");                

                string line;
                char[] delim = { ' ', '-' };
                string[] values;

                // Data lines run to the next blank line or the end of the file, and lines starting
                // with '*' or '#' are skipped. A line that does not contain the system separator
                // is converted first: on a comma system, "365 0.25" becomes "365 0,25".
                while ((line = tr.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                        break;
                    if (line[0] == '*' || line[0] == '#')
                        continue;
                    else if (!line.Contains(SystemDecimalFormat))
                    {
                        line = ConvertDecimalFormat(line);
                    }
                    // Splitting on spaces and '-' turns a range such as "0-365 12 0,25" into four
                    // values, "0", "365", "12" and "0,25". Each array is handed to the table as
                    // one age-class row.
                    values = line.Split(delim, StringSplitOptions.RemoveEmptyEntries);

                    lt.AddSPARKSAgeClassData(values);
                }
            }
            if (sex == SexCode.Male)
                m_MaleRaw = lt;
            else m_FemaleRaw = lt;
        }

        /// <summary>
        /// This method calculates a raw life table from a frequency table
        /// </summary>
        /// <param name="lt">Life table being generated</param>
        /// <param name="sexCode">Sex code</param>
        /// <param name="births">Number of births resulting in the life table</param>
        /// <param name="deaths">Number of counted deaths</param>
        private void calculateRawFromFrequency(LifeTableType lt, SexCode sexCode, out int births, out int deaths)
        {
            // The frequency table is chosen by sex; any code other than Hermaphrodite or Female
            // reads the male rows.
            List<FrequencyType> frequencyTable = new List<FrequencyType>();

            if (sexCode == SexCode.Hermaphrodite)
            {
                frequencyTable = m_FrequencyDataTable.MonoeciousFrequencyTable;
            }
            else if (sexCode == SexCode.Female)
            {
                frequencyTable = m_FrequencyDataTable.FemaleFrequencyTable;
            }
            else
            {

                frequencyTable = m_FrequencyDataTable.MaleFrequencyTable;
            }


            // Each frequency row becomes one raw row. qx is deaths over risk and mx is
            // reproductions over risk, both 0 when risk is 0. For example, risk 40, 6 deaths and
            // 10 births give qx 0.15 and mx 0.25. LastEventAge ends as the last row's age.
            for (int index = 0; index < frequencyTable.Count; index++)
            {
                FrequencyType row = frequencyTable[index];
                lt.AgeDays.Add(row.Age);
                lt.LastEventAge = row.Age;
                lt.Births.Add(row.Reproduced);               
                // Mortality and fecundity risk start equal. Only RiskFecundity is later raised by
                // births to unknown-age parents.
                lt.RiskMortality.Add(row.Risk);
                lt.RiskFecundity.Add(row.Risk);
                if (row.Risk > 0)
                {
                    lt.Qx.Add((double)row.Died / (double)row.Risk);
                    lt.Mx.Add((double)row.Reproduced / (double)row.Risk);
                }
                else
                {
                    lt.Qx.Add(0.0);
                    lt.Mx.Add(0.0);
                }
                lt.Deaths.Add(row.Died);
                // Columns derived later start at -1.0. Px, Lx and the mid columns are recomputed
                // by the constructor's Calculate chain.
                lt.Alive.Add(-1.0);
                lt.Cx.Add(-1.0);
                lt.Ex.Add(-1.0);
                lt.LMidx.Add(-1.0);
                lt.Lx.Add(-1.0);
                lt.PMidx.Add(-1.0);
                lt.Px.Add(-1.0);
                lt.Vx.Add(-1.0);
                lt.AgeClassUnit.Add(AgeClassUnitType.days);
                lt.DisplayAgeClassAs.Add(row.Age);
                lt.BirthsToUnkAgeParents.Add(0);
                
            }

            // Totals are truncated to int. Fractional births added later for unknown-age parents
            // are not included here.
            births = (int)Tools.SumOf(lt.Births);
            deaths = (int)Tools.SumOf(lt.Deaths);
        }
        /// <summary>
        /// Helper method: Updates all life table stats
        /// </summary>
        public void updateOverallStats()
        {
            //update a new struct with weighted averaged for lifetables
            //=========================================================
            if (IsMonoeciousDemography)
            {
                // Stage modes rebuild OverallStatsStages from the stage containers. Dual-sex
                // values combine male and female through Tools.Average; when only one age-based
                // sex exists, its own values are used.
                if (IsGenericStages)
                {
                    OverallStatsStages = new SummaryStatsStages(MonoeciousGenericStages.ProjectionUnit);
                    OverallStatsStages.updateField("r", MonoeciousGenericStages.r);
                    OverallStatsStages.updateField("lambda", MonoeciousGenericStages.Lambda);
                    OverallStatsStages.updateField("R0", MonoeciousGenericStages.R0);
                    OverallStatsStages.updateField("T", MonoeciousGenericStages.T);

                }
                else if (IsAgeBasedStages)
                {
                    OverallStatsStages = new SummaryStatsStages(MonoeciousAgeBasedStages.AgeUnit);
                    OverallStatsStages.updateField("r", MonoeciousAgeBasedStages.r);
                    OverallStatsStages.updateField("lambda", MonoeciousAgeBasedStages.Lambda);
                    OverallStatsStages.updateField("R0", MonoeciousAgeBasedStages.R0);
                    OverallStatsStages.updateField("T", MonoeciousAgeBasedStages.T);
                }
            }
            else
            {
                if (IsGenericStages)
                {
                    OverallStatsStages = new SummaryStatsStages(MaleGenericStages.ProjectionUnit);
                    OverallStatsStages.updateField("r", Tools.Average(MaleGenericStages.r, FemaleGenericStages.r));
                    OverallStatsStages.updateField("lambda", Tools.Average(MaleGenericStages.Lambda, FemaleGenericStages.Lambda));
                    OverallStatsStages.updateField("R0", Tools.Average(MaleGenericStages.R0, FemaleGenericStages.R0));
                    OverallStatsStages.updateField("T", Tools.Average(MaleGenericStages.T, FemaleGenericStages.T));

                }
                else if (IsAgeBasedStages)
                {
                    if (!IsMaleLifeTable && !IsFemaleLifeTable) { return; }
                    else if (!IsFemaleLifeTable)
                    {
                        OverallStatsStages = new SummaryStatsStages(MaleAgeBasedStages.AgeUnit);
                        OverallStatsStages.updateField("r", MaleAgeBasedStages.r);
                        OverallStatsStages.updateField("lambda", MaleAgeBasedStages.Lambda);
                        OverallStatsStages.updateField("R0", MaleAgeBasedStages.R0);
                        OverallStatsStages.updateField("T", MaleAgeBasedStages.T);
                    }
                    else if (!IsMaleLifeTable)
                    {
                        OverallStatsStages = new SummaryStatsStages(FemaleAgeBasedStages.AgeUnit);
                        OverallStatsStages.updateField("r", FemaleAgeBasedStages.r);
                        OverallStatsStages.updateField("lambda", FemaleAgeBasedStages.Lambda);
                        OverallStatsStages.updateField("R0", FemaleAgeBasedStages.R0);
                        OverallStatsStages.updateField("T", FemaleAgeBasedStages.T);
                    }
                    else
                    {
                        OverallStatsStages = new SummaryStatsStages(MaleAgeBasedStages.AgeUnit);
                        OverallStatsStages.updateField("r", Tools.Average(MaleAgeBasedStages.r, FemaleAgeBasedStages.r));
                        OverallStatsStages.updateField("lambda", Tools.Average(MaleAgeBasedStages.Lambda, FemaleAgeBasedStages.Lambda));
                        OverallStatsStages.updateField("R0", Tools.Average(MaleAgeBasedStages.R0, FemaleAgeBasedStages.R0));
                        OverallStatsStages.updateField("T", Tools.Average(MaleAgeBasedStages.T, FemaleAgeBasedStages.T));
                    }
                }
                else
                {
                    // Life-table mode writes into the existing m_OverallStats, so GetAllStats must
                    // have created it. With a single sex that sex's values are copied; with
                    // neither, nothing changes.
                    if (!IsMaleLifeTable && !IsFemaleLifeTable) { return; }
                    if (!IsFemaleLifeTable)
                    {
                        m_OverallStats.r = m_MaleModel.SummaryStats.r;
                        m_OverallStats.TDays = m_MaleModel.SummaryStats.TDays;
                        m_OverallStats.Lambda = m_MaleModel.SummaryStats.Lambda;
                        m_OverallStats.Ro = m_MaleModel.SummaryStats.Ro;
                    }
                    else if (!IsMaleLifeTable)
                    {
                        m_OverallStats.r = m_FemaleModel.SummaryStats.r;
                        m_OverallStats.TDays = m_FemaleModel.SummaryStats.TDays;
                        m_OverallStats.Lambda = m_FemaleModel.SummaryStats.Lambda;
                        m_OverallStats.Ro = m_FemaleModel.SummaryStats.Ro;
                    }
                    else
                    {
                        m_OverallStats.r = Tools.Average(m_MaleModel.SummaryStats.r, m_FemaleModel.SummaryStats.r);
                        m_OverallStats.TDays = Tools.Average(m_MaleModel.SummaryStats.TDays, m_FemaleModel.SummaryStats.TDays);
                        m_OverallStats.Lambda = Tools.Average(m_MaleModel.SummaryStats.Lambda, m_FemaleModel.SummaryStats.Lambda);
                        m_OverallStats.Ro = Tools.Average(m_MaleModel.SummaryStats.Ro, m_FemaleModel.SummaryStats.Ro);

                        //These variables need to be calculated for LTT graph. Leslie matrix and Demography Overview uses scaled_...
                        m_OverallStats.TWeeks = m_OverallStats.TDays / 7.0;
                        m_OverallStats.TMonths = m_OverallStats.TDays * 12.0 / 365.25;


                    }
                }
            }

           
        }

        

        /// <summary>
        /// This method copies the actual life table into the model life table. if life tables are being
        /// used independently, then the model is immediately set to modified so that it can be saved if needed.
        /// If the model is adjusted, it will immediately become the saved version.
        /// </summary>
        public void CopyActualToModel()
        {
            // Copies only the female and male tables; monoecious callers use the SexCode overload.
            CopyActualToModel(SexCode.Female);
            CopyActualToModel(SexCode.Male);

        }
        /// <summary>
        /// Copies the actual life table to model life table per specified sex
        /// </summary>
        /// <param name="sex">Male or female</param>
        public void CopyActualToModel(SexCode sex)
        {
            // The model is replaced by a fresh copy relabelled as Model, with its smoothing count
            // reset to 0, so any edits to the old model are discarded.
            if (sex == SexCode.Female)
            {
                m_FemaleModel = m_FemaleActual.GetCopy(DemoEnums.LifeTableType.Model, this);
                m_FemaleModel.SmoothedNTimes = 0;
            }
            if (sex == SexCode.Male)
            {
                m_MaleModel = m_MaleActual.GetCopy(DemoEnums.LifeTableType.Model, this);
                m_MaleModel.SmoothedNTimes = 0;
            }
            if (sex == SexCode.Hermaphrodite)
            {
                m_MonoeciousModel = m_MonoeciousActual.GetCopy(DemoEnums.LifeTableType.Model, this);
                m_MonoeciousModel.SmoothedNTimes = 0;
            }

        }

        /// <summary>
        /// Validates the newly created life table
        /// </summary>
        private void ValidateLifeTable()
        {
            //find out if there are individuals older than the last age class in the raw tables. 
            //If so, add age classes until there is no one left.
            m_OldestIndividual = 0;
            // Finds the oldest active individual so the raw tables can be extended to cover every
            // living age.
            foreach (Individual ind in m_pop.IndividualListDemActive)
            {
                m_OldestIndividual = Math.Max(m_OldestIndividual, ind.AgeDays);
            }

            if (IsMonoeciousDemography)
            {
                // Each pass appends one year-long class until the second-to-last raw age is at
                // least the oldest individual's age, so each table needs at least two rows. Male
                // and female are extended together, so only the male ages are compared and both
                // tables keep the same length.
                while (m_OldestIndividual > m_MonoeciousRaw.AgeDays[m_MonoeciousRaw.AgeDays.Count - 2])
                {
                    LifeTableType.AddAgeClass(m_MonoeciousRaw, 1, AgeClassUnitType.years);
                }
                checkForQxEqualOne(m_MonoeciousRaw);
            }
            else
            {
                while (m_OldestIndividual > m_MaleRaw.AgeDays[m_MaleRaw.AgeDays.Count - 2])
                {
                    LifeTableType.AddAgeClass(m_MaleRaw, 1, AgeClassUnitType.years);
                    LifeTableType.AddAgeClass(m_FemaleRaw, 1, AgeClassUnitType.years);
                }
                checkForQxEqualOne(m_MaleRaw);
                checkForQxEqualOne(m_FemaleRaw);
            }

            
        }
        /// <summary>
        /// Reviews qx for any age class with undefined mx, and corrects them to have qx=1
        /// </summary>
        /// <param name="lifeTable">life table being corrected</param>
        private void checkForQxEqualOne(LifeTableType lifeTable)
        {
            // Only classes before the last event age class are examined. If that age is not found
            // in AgeDays, IndexOf returns -1 and nothing changes.
            int lastAgeClassWithRisk = lifeTable.AgeDays.IndexOf(lifeTable.GetLastEventAgeClass());
            for (int i = 0; i < lastAgeClassWithRisk; i++)
            {
                //the time to the first event is not considered "living": mx = 0 of needs to be set = qx = 1 before it is added to the age structure. 
                //It gets passed over by the age strucuture creation
                if (lifeTable.Qx[i] == 1)//1.0
                {
                    // simple adjustment to qx. May need to be modified later
                    lifeTable.Qx[i] = (lifeTable.RiskMortality[i] + 1) / (lifeTable.RiskMortality[i] + 2);
                    if (m_pop.usingPMI == false)
                    {
                        string msg = lifeTable.LifeTableName.ToString() + " Qx day age class " + lifeTable.AgeDays[i].ToString() + " modified from 1.0 to " + lifeTable.Qx[i].ToString("0.00");
                        AddError ( DemoEnums.ErrorType.Warning,"Life Tables",msg);
                    }
                }
            }
        }
        /// <summary>
        /// Helper method: Updates all life table stats
        /// </summary>
        /// <param name="lt">Life table needing the update</param>
        private void updateStatsEtc(LifeTableType lt)
        {
            // Shared by actual and model tables after every change. It fills the statistics, the
            // SE of lx, vx, ex and cx, then the median life expectancy and the breeding age
            // classes.
            lt.CalculateStatistics();
            lt.CalculateSEofLx();
            lt.CalculateVx();
            lt.CalculateEx();
            lt.CalculateCx();
            lt.GetMedianLE();
            lt.GetBreedingAgeClass();
        }

        /// <summary>
        /// Changes decimal delimiters from periods to commas if the system settings
        /// are in period comma format
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        public string ConvertDecimalFormat(string line)
        {
            string oldString, newString;

            // Swaps the non-system separator for the system one: on a comma system "0.25" becomes
            // "0,25", on a period system "0,25" becomes "0.25". Any other system separator throws.
            if (SystemDecimalFormat == COMMA)
            {
                oldString = PERIOD;
                newString = COMMA;
            }
            else if (SystemDecimalFormat == PERIOD)
            {
                oldString = COMMA;
                newString = PERIOD;
            }
            else throw new Exception("Demography.UnexpectedNumericalDecimalDelimiter");

            return line.Replace(oldString, newString);
        }


        /// <summary>
        /// This method maps the raw life table data into Actual life tables when age classes are specified.
        /// </summary>
        /// <param name="UDAC">The age classes to map to</param>
        /// <param name="raw">Raw life table</param>
        /// <param name="actual">Actual life table being modified to incorporate User Defined Age Classes</param>
        private void mapRawtoActual(AgeClassType UDAC, LifeTableType raw, LifeTableType actual)
        {
            // Metadata comes straight from the raw table. The first class is fixed at age 0 with
            // lx 1.
            actual.FilterInfo = raw.FilterInfo;
            actual.Gender = raw.Gender;
            actual.LifeTableName = DemoEnums.LifeTableType.Actual;
            actual.LTDuration = raw.LTDuration;
            actual.Assumptions = raw.Assumptions;
            actual.MaxAgeInDays = raw.MaxAgeInDays;
            actual.NumberAgeClasses = UDAC.NumberAgeClasses;

            //for lifetetables, the first 4 columns are not edited
            actual.AgeDays[0] = 0;
            actual.DisplayAgeClassAs[0] = 0;
            actual.Lx[0] = 1;
            actual.AgeClassUnit[0] = UDAC.AgeClassUnit[0];

            // Each class age is first looked up exactly among the raw ages. Raw ages are
            // ascending, so the search stops at the first raw age past the target.
            for (int index = 1; index < UDAC.AgeDays.Count; index++)
            {
                bool lxMapped = false;
                actual.AgeDays[index] = UDAC.AgeDays[index];
                actual.DisplayAgeClassAs[index] = UDAC.DisplayAgeClassAs[index];
                actual.AgeClassUnit[index] = UDAC.AgeClassUnit[index];

                // Doing the mapping here
                for (int raw_index = 1; raw_index < raw.AgeDays.Count; raw_index++)
                {
                    if (UDAC.AgeDays[index] == raw.AgeDays[raw_index])
                    {
                        actual.Lx[index] = raw.Lx[raw_index];
                        lxMapped = true;
                        break;
                    }
                    if (raw.AgeDays[raw_index] > UDAC.AgeDays[index])
                    {
                        break;
                    }
                }

                if (!lxMapped)
                {
                    // Ages beyond the last raw row take the last raw lx.
                    if (UDAC.AgeDays[index] > raw.AgeDays[raw.AgeDays.Count - 1])
                    {
                        actual.Lx[index] = raw.Lx[raw.Lx.Count - 1];
                        lxMapped = true;
                    }

                    if (!lxMapped)
                    {
                        // Ages between two raw rows interpolate survival within that interval.
                        // With raw ages 0 and 365, lx 1 and px 0.8, age 180 gives p = 0.493 and lx
                        // = 1 − 0.493 × 0.2 = 0.901.
                        for (int raw_index = 0; raw_index < (raw.AgeDays.Count - 1); raw_index++)
                        {
                            if (UDAC.AgeDays[index] >= raw.AgeDays[raw_index] && UDAC.AgeDays[index] < raw.AgeDays[raw_index + 1])
                            {
                                actual.AgeDays[index] = UDAC.AgeDays[index];
                                double p = (UDAC.AgeDays[index] - raw.AgeDays[raw_index]) / (raw.AgeDays[raw_index + 1] - raw.AgeDays[raw_index]);
                                actual.Lx[index] = (1 - p * (1 - raw.Px[raw_index])) * raw.Lx[raw_index];
                                break;
                            }
                        }
                    }
                }
            }

            actual.NoLx = actual.Lx.TrueForAll(x => x == 1.0);

            //RISK, Mx, Births, Deaths are here

            double ValueBirthEvents = 0;
            // Walks day by day from 0 to the last class age. On a raw row's day, its births,
            // deaths and mx go to the current class; on other days, the previous row's risk is
            // carried. At each class boundary the summed daily risk is divided by the class
            // length. For example, rows at days 0 and 30 with risk 10 and 8 in a 365-day class
            // give (300 + 2680) / 365 = 8.16. Raw ages must be whole days for the equality test to
            // match.
            double ValueMortEvents = 0;
            int ASindex = 0;
            int rawindex = 0;
            for (int i = 0; i < actual.AgeDays[actual.AgeDays.Count - 1]; i++)
            {
                if (rawindex >= raw.AgeDays.Count)
                {
                    break;
                }
                if (i == raw.AgeDays[rawindex])
                {
                    actual.Births[ASindex] += raw.Births[rawindex];
                    actual.BirthsToUnkAgeParents[ASindex] += raw.BirthsToUnkAgeParents[rawindex];
                    actual.Deaths[ASindex] += raw.Deaths[rawindex];
                    actual.Mx[ASindex] += raw.Mx[rawindex];
                    ValueBirthEvents += raw.RiskFecundity[rawindex];
                    ValueMortEvents += raw.RiskMortality[rawindex];
                    rawindex++;
                }
                else if (rawindex > 0)
                {
                    ValueBirthEvents += raw.RiskFecundity[rawindex - 1];
                    ValueMortEvents += raw.RiskMortality[rawindex - 1];
                }
                // Class length in days. For example, 6 months gives 6 × 30 = 180, and 1 year gives
                // 365.
                double actualAgeClassDuration = m_Assumptions.UDACDuration * ConvertUnitToDays(m_Assumptions.UDACUnit); // ie number of days per age class
                if ((i + 1) % actualAgeClassDuration == 0)
                {
                    actual.RiskFecundity[ASindex] = ValueBirthEvents / actualAgeClassDuration;
                    actual.RiskMortality[ASindex] = ValueMortEvents / actualAgeClassDuration;
                    ValueMortEvents = 0;
                    ValueBirthEvents = 0;
                    ASindex++;
                }
            }

            actual.NoMx = actual.Mx.TrueForAll(x => x == 0);

            // Mid values and Px are derived from the mapped Lx here, so Lx must be complete before
            // these calls; Px comes first, as the last class's mid Lx reads it.
            actual.CalculatePxFromLx();
            actual.CalculateMidLxFromLx();
            actual.CalculateMidPxFromMidLx();


            // The raw last event age is converted into class units and rounded. If a class is 365
            // days long, 1000 days becomes 2.74, rounded to 3.
            actual.LastEventAge = Math.Round(ConvertDaysToAgeUnits((int)raw.LastEventAge), 0);



            actual.FilterInfo = raw.FilterInfo;

        }

        /// <summary>
        /// Converts unit to number of days
        /// </summary>
        /// <param name="unit">Unit to convert</param>
        /// <returns>Number of days</returns>
        public static double ConvertUnitToDays(AgeClassUnitType unit)
        {
            // Fixed day counts per unit: a month is 30 days, a year 365 and a decade 3652. Any
            // other unit is treated as a year.
            if (unit == AgeClassUnitType.days)
            {
                return 1;
            }
            if (unit == AgeClassUnitType.weeks)
            {
                return 7;
            }
            if (unit == AgeClassUnitType.months)
            {
                return 30;
            }
            if (unit == AgeClassUnitType.years)
            {
                return 365;
            }
            if (unit == AgeClassUnitType.decades)
            {
                return 3652;
            }
            unit = AgeClassUnitType.years;
            return 365;
        }
        /// <summary>
        /// This method smooths a life table and updates the Px column in order to avoid 
        /// overfitting to data
        /// </summary>
        /// <param name="lt">Life table being smoothed</param>

        public void Smooth(LifeTableType lt)
        {
            // Smoothing changes Px, so the table is reprocessed through the Px edit path, which
            // rebuilds Lx, Qx and the mid columns.
            lt.Smooth();
            LifeTableChanged(lt, "Px", false);
        }
        /// <summary>
        /// Resets a changed life table and updates everything that depends on it
        /// </summary>
        /// <param name="lt">Life table being changed</param>

        public void LifeTableChanged(LifeTableType lt)
        {
            // The reset path skips column recomputation, marks the table unmodified and clears its
            // imported flag.
            LifeTableChanged(lt, "", true);
        }

        /// <summary>
        /// This method is called when a life table is changed. It marks the life table as modified, recalculates 
        /// Lx, midPx and midLx, updates Life Table statistics, overall statistics, age structure  and repro plan
        /// </summary>
        /// <param name="lt">Life table being changed</param>
        /// <param name="variable">Variable field for smoothing purposes</param>
        /// <param name="reset">Reset variable</param>
        public void LifeTableChanged(LifeTableType lt, string variable, bool reset)
        {
            if (!reset)
            {

                // An edit is refused when the first class's px or mid px is 0, and the table is
                // left unchanged.
                if (lt.Px[0] * lt.PMidx[0] == 0.0)
                {
                    new PMxWarning("P for age class 0 must be > 0.0").DisplayMessage();
                    return;
                }

                // A Px edit rebuilds Lx and then Qx from Px. Any other edit is treated as a qx
                // change, so Px is derived from Qx first. Both paths finish with the mid columns.
                if (variable == "Px")
                {
                    lt.CalculateLxFromPx();
                    lt.CalculateMidLxFromLx();
                    lt.CalculateQxFromPx();
                    lt.CalculateMidPxFromMidLx();
                }
                else
                {
                    lt.CalculatePxFromQx();
                    lt.CalculateLxFromPx();
                    lt.CalculateMidLxFromLx();
                    lt.CalculateMidPxFromMidLx();
                }
            }

            lt.IsModified = !reset;

            if (reset)
            {
                lt.IsImported = false;
            }

            lt.GetLifeTableDurationType();

            // Statistics, files and everything downstream are refreshed from the table in its new
            // state.
            UpdateAllFromNewLT(lt);


        }
        /// <summary>
        /// Helper method: Updates all values affected by a new life table
        /// </summary>
        /// <param name="lt">Life table being used</param>
        public void UpdateAllFromNewLT(LifeTableType lt)
        {
            // Statistics are refreshed and the text file rewritten. A modified table is saved to
            // its data file; an unmodified one has its "Modified" data file deleted from the
            // working folder.
            updateStatsEtc(lt);
            lt.WriteLTToTextFile();
            if (lt.IsModified)
            {
                lt.WriteLTtoDataFile();
            }
            else
            {
                string fileName = WorkingFolder + "\\Modified" + lt.Gender.ToString() + lt.LifeTableName.ToString() + ".dat";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }

            // Stage modes stop here. In life-table mode the overall statistics and mx ratio are
            // updated, the stable age structure is refreshed, projections are rerun from it, and
            // then the repro plan and the overview are rebuilt.
            if (IsGenericStages==false && IsAgeBasedStages==false)
            {
                updateOverallStats();
                if (IsMonoeciousDemography == false)
                {
                    double AveMaleMx = m_MaleModel.GetAverageMx(m_MaleModel.BreedingAges.from, m_MaleModel.BreedingAges.to);
                    double AveFemaleMx = m_FemaleModel.GetAverageMx(m_FemaleModel.BreedingAges.from, m_FemaleModel.BreedingAges.to);
                    m_MxRatio = AveMaleMx / AveFemaleMx;
                    // Every life-table edit recomputes the ratio and overwrites
                    // AverageMalePerFemaleMx in all three assumption sets, including settings that
                    // were read from a file.
                    DemoAssumptions.AverageMalePerFemaleMx = Math.Round(Math.Max(1.0, m_MxRatio), 1);
                    m_Assumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                    m_DefaultAssumptions.AverageMalePerFemaleMx = DemoAssumptions.AverageMalePerFemaleMx;
                }

                AgeStructure.UpdateStableAgeStructure(this);
                UpdateProjections();
                ReproPlan.GetReproPlan();
                m_Overview = new DemogOverviewType(this, m_pop);
            }
        }
        /// <summary>
        /// This method calls the actual life tables back into model, effectively resetting it.
        /// </summary>
        /// <param name="sex">1 call for each sex. For monoecious just pass female</param>
        public void ResetLifeTable(SexCode sex)
        {
            
            // The model becomes a fresh copy of the actual table. The reset path then marks it
            // unmodified and deletes its saved data file.
            CopyActualToModel(sex);
            
            if (sex == SexCode.Female)
            {
                LifeTableChanged(m_FemaleModel, "", true);
            }
            else if (sex == SexCode.Male)
            {
                LifeTableChanged(m_MaleModel, "", true);
            }
            else
            {
                LifeTableChanged(m_MonoeciousModel, "", true);
            }
        }
        /// <summary>
        /// Helper method: Called when the stage table is changed - recreates necessary structure to reflect changes
        /// </summary>
        
        public void UpdateAfterStageTableChange()
        {
            // The structure is rebuilt, then SetupAgeStruProjPlans rebuilds it again along with
            // the plans and projections, before the repro plan, the overview and the stage
            // statistics are refreshed.
            CreateAgeStructure();

            SetupAgeStruProjPlans(false);

            SetupReproPlan();
            m_Overview = new DemogOverviewType(this, m_pop);

            updateOverallStats();

        }
        /// <summary>
        /// Helper method: Updates projections when the assumption or life tables have changed
        /// </summary>
        public void UpdateProjections()
        {
            // The per-sex lists are cleared in place, so SetupAgeStruProjPlans must have created
            // them first.
            m_MaleProjection.Clear();
            m_MaleProjectionStable.Clear();
            m_FemaleProjection.Clear();
            m_FemaleProjectionStable.Clear();

            if (IsAgeBasedStages || IsGenericStages)
            {
                // The stage structure is projected with false and then with true. The fields then
                // refer to the container's own lists rather than holding separate ones, and the
                // CSV files are written only with detailed output.
                StageStructure.DetermininticProjections(false, DemoAssumptions, ReproPlan);
                StageStructure.DetermininticProjections(true, DemoAssumptions, ReproPlan);

                if (IsMonoeciousDemography == false)
                {
                    m_MaleProjection = StageStructure.MaleProjection;
                    m_FemaleProjection = StageStructure.FemaleProjection;
                    m_MaleProjectionStable = StageStructure.MaleProjectionStable;
                    m_FemaleProjectionStable = StageStructure.FemaleProjectionStable;
                    if (this.DemoAssumptions.IsDetailedOutput)
                    {
                        StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Male, true, m_MaleProjectionStable);
                        StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Male, false, m_MaleProjection);
                        StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Female, true, m_FemaleProjectionStable);
                        StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Female, false, m_FemaleProjection);
                    }
                }
                m_TotalProjection = StageStructure.TotalProjection;
                m_TotalProjectionStable = StageStructure.TotalProjectionStable;
                if (this.DemoAssumptions.IsDetailedOutput)
                {
                    StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Hermaphrodite, true, m_TotalProjectionStable);
                    StageStructure.WriteProjectionsCSV(this.m_workingFolder, SexCode.Hermaphrodite, false, m_TotalProjection);
                }
            }
            else
            {
                m_AgeStructure.Project(this, false); //next sample is not stable
                // Each sex is projected into the shared lists, and the totals are built by adding
                // male and female projections. The stable projections are written per sex on every
                // call.
                m_TotalProjection = m_AgeStructure.AddProjections(m_MaleProjection, m_FemaleProjection);

                m_AgeStructure.Project(this, true);
                m_TotalProjectionStable = m_AgeStructure.AddProjections(m_MaleProjectionStable, m_FemaleProjectionStable);
                m_AgeStructure.WriteProjection(SexCode.Male, MaleProjectionStable);
                m_AgeStructure.WriteProjection(SexCode.Female, FemaleProjectionStable);
            }
        }
        // Create Age Structures
        /// <summary>
        /// Short method used to create the age structure.
        /// 
        /// </summary>
        public void CreateAgeStructure()
        {
            // Stage modes build the container from the demographically active individuals and the
            // culls flag. Life-table mode builds the age structure from m_UDAC using the female
            // actual table's filter, or the male one's when there is no female table, and then
            // refreshes its stable structure.
            if (IsGenericStages)
            {
                if (IsMonoeciousDemography)
                {
                    StageStructure = new StageStructureContainer(m_pop.IndividualListDemActive, 
                        m_ApplyCullsToAgeStructure, MonoeciousGenericStages);
                }
                else
                {
                    StageStructure = new StageStructureContainer(m_pop.IndividualListDemActive, 
                        m_ApplyCullsToAgeStructure, MaleGenericStages, FemaleGenericStages);
                }
            }
            else if (IsAgeBasedStages)
            {
                if (IsMonoeciousDemography)
                {
                    StageStructure = new StageStructureContainer(m_pop.IndividualListDemActive, 
                        m_ApplyCullsToAgeStructure, MonoeciousAgeBasedStages);
                }
                else
                {
                    StageStructure = new StageStructureContainer(m_pop.IndividualListDemActive, 
                        m_ApplyCullsToAgeStructure, MaleAgeBasedStages, FemaleAgeBasedStages);
                }
            }
            else
            {
                if (IsFemaleLifeTable)
                {
                    m_AgeStructure = new AgeStructureType(m_pop, this, m_UDAC, m_FemaleActual.FilterInfo);
                }
                else
                {
                    m_AgeStructure = new AgeStructureType(m_pop, this, m_UDAC, m_MaleActual.FilterInfo);
                }
                //update age struct
                m_AgeStructure.UpdateStableAgeStructure(this);
            } 
        }

        /// <summary>
        /// This method removes a particular ID from the age structure
        /// </summary>
        /// <param name="ID">The ID string</param>
        /// <returns>A warning if the letter could not be removed</returns>
        public string RemoveIDFromAgeStructure(string ID)
        {
            // A null result from the age structure means the removal succeeded, so projections are
            // rerun. Otherwise the message is returned and the projections stay unchanged.
            string result = AgeStructure.RemoveIndividualFromAgeStructure(m_pop, ID);
            if (result == null)
            {
                UpdateProjections();
            }


            return result;
        }

        /// <summary>
        /// This method removes a particular individual from the age structure
        /// </summary>
        /// <param name="i">The individual</param>
        /// <returns>A warning if the letter could not be removed</returns>
        public string RemoveIndividualFromAgeStructure(Individual i)
        {
            string result = AgeStructure.RemoveIndividualFromAgeStructure(i);
            if (result == null)
            {
                UpdateProjections();
            }
            return result;
        }

        /// <summary>
        /// Method adds a particular ID from the age structure
        /// </summary>
        /// <param name="i">The individual</param>
        /// <returns>A warning if the letter could not be added</returns>
        public void AddIndividualToAgeStructure(Individual i)
        {
            // The same success rule as the removals applies, but any message from the add is
            // dropped.
            if (AgeStructure.AddIndividualToAgeStructure(i) == null)
            {
                UpdateProjections();
            }
        }

        /// <summary>
        /// Get the default set of demographic assumptions
        /// </summary>
        /// <returns></returns>
        public static DemographicAssumptions GetDefaultDemographicAssumptions()
        {
            
            // A new object on every call, so callers can change the result freely.
            // IsAssumptionsEqualDefault compares against these values.
            DemographicAssumptions assumptions = new DemographicAssumptions();

            assumptions.AgeReportingUnit = AgeClassUnitType.years;
            assumptions.BirthFlowType = DemoEnums.BirthFlowType.Continuous;
            assumptions.CI = DemoEnums.ConfidenceInterval.is95;
            assumptions.NSimulations = 500;
            assumptions.PadN = 1;
            assumptions.PadUnit = assumptions.AgeReportingUnit;
            assumptions.ProjectNUnits = 20;
            assumptions.SexOfBirths = DemoEnums.AssigningSexToBirths.UseProbBirthMaleForAll;
            assumptions.LifeTablePropBirthMale = 0.5;
            assumptions.ProjectionsPropBirthsMale = 0.5;
            assumptions.MultParents = ProbAssumptions.OmitUncertain;
            assumptions.AddUnknownAgedReproductionInProportion = true;
            assumptions.PropUnknownSexMale = 0.5;
            assumptions.UDACDuration = 1; //needed to calculate life tables
            assumptions.UDACUnit = AgeClassUnitType.years;
            assumptions.AverageMalePerFemaleMx = 1.0;
            assumptions.EarlyMortDays = 30;
            assumptions.IsDefaultAssumptions = true;
            assumptions.IsDetailedOutput = false;
            assumptions.IsSettingsFromFile = false;
            //Fecundity assumptions
            assumptions.IsReproPlanApplyToProjections = false; // was IsFecundityDepressed
            assumptions.IsProjectWithNoBirths = false; // was makedead
            assumptions.ReproPlanType = ReproductivePlan.ReproPlanType.CalculatedBirths;

            assumptions.MaxLambdaConsecutiveYears = 4;
            assumptions.MaxLambdaMinN = 20;
            assumptions.MaxLambdaStartYear = 1980;
            assumptions.MaxProjectionN = 20000;
            
            return assumptions;
        }
        /// <summary>
        /// This method assigns births to animals with unknown ages
        /// There are only two methods of doing this:
        ///     1. The proportion of parents of known age throughout the life. They assume a total number
        ///     of reproductions
        ///     2. The proportion of parents at the moment of birth
        /// </summary>
        /// <param name="lt">Life table being examined for births to unknown aged parents</param>
        private void addBirthsToUnknownAgeParents(LifeTableType lt)
        {
            // Nothing is redistributed when no births had parents of unknown age.
            if (m_FrequencyDataTable.GetBirthsToUnknownAgeParents.who.Count == 0) { return; }

            List<FrequencyType> freqtable = new List<FrequencyType>(); //leaving in in support of option 2      
            double totalUnknownSexParents;
            // The pool to share out is the sire reproduction count for the male table and the dam
            // count for any other table.
            if (lt.Gender == SexCode.Male)
            {
                totalUnknownSexParents = m_FrequencyDataTable.GetBirthsToUnknownAgeParents.sireNRepro;
            }
            else
            {
                totalUnknownSexParents = m_FrequencyDataTable.GetBirthsToUnknownAgeParents.damNRepro;
            }

            double totalKnownAgeParentReproductions = 0;
            double addedBirthsUnK = 0;                         

            //option 1
            //sums the total births for this parent sex
            totalKnownAgeParentReproductions = Tools.SumOf(lt.Births);


            // With no known-age births there is nothing to weight the share by. The sex's birth
            // counter is zeroed and a warning shown, and the table is left unchanged.
            if (totalKnownAgeParentReproductions == 0)
            {
                if (lt.Gender == SexCode.Male)
                {
                    maleBirths = 0;
                }
                else
                {
                    femaleBirths = 0;
                }
                string msgnobirths = "No reproduction recorded for known age " + lt.Gender.ToString() + " parents. Cannot add births to unknown age parents for " + lt.Gender.ToString() + " life table.";
                new PMxWarning(msgnobirths) { Title = "Life Table" }.DisplayMessage();
                
                return;
            }
            string msgMx1=""; //this is to be moved to the AddError statement.
            // Only classes with births are touched. When such a class has no fecundity risk, its
            // mx is set to 1.0 and the contributing parent and offspring IDs are listed in a note.
            for (int age = 0; age < lt.Mx.Count; age++)
            {
                if (lt.Births[age] != 0)
                {
                    if (lt.RiskFecundity[age] == 0)
                    {
                        lt.Mx[age] = 1.0;
                        // The class age in years is used only for the note text.
                        double ageBreedingEvents = lt.AgeDays[age] / 365.25;
                        string msgtmp = "    Parent/Offspring ";
                        
                        List<FrequencyType.WhoContributed> who;
                        if (lt.Gender == SexCode.Male)
                        {
                            who = FrequencyDataTable.MaleFrequencyTable[age].WhoReproduced;
                        }
                        else
                        {
                            who = FrequencyDataTable.FemaleFrequencyTable[age].WhoReproduced;
                        }
                        foreach (FrequencyType.WhoContributed thisWho in who)
                        {
                            msgtmp += thisWho.parent.ID + "/" + thisWho.id.ID + ":";
                        }
                        msgMx1 += msgtmp + PMxWarning.StringLibrary.LookupValueFromKey(". Age Class ") + ageBreedingEvents.ToString("0.00") + ".  Mx set to 1.0\r\n";
                    }
                    else
                    {
                        // The share is half of the class's fraction of known births times the
                        // unknown pool. For example, 4 of 20 known births with a pool of 10 adds
                        // 0.5 × 0.2 × 10 = 1.0. The births become 5, the risk goes from 16 to 17,
                        // and mx = 5 / 17 = 0.294.
                        addedBirthsUnK = 0.5 * ((lt.Births[age] / totalKnownAgeParentReproductions) * totalUnknownSexParents);
                        lt.BirthsToUnkAgeParents[age] = addedBirthsUnK;
                        lt.Births[age] += addedBirthsUnK;
                        lt.RiskFecundity[age] += addedBirthsUnK;
                        lt.Mx[age] = lt.Births[age] / lt.RiskFecundity[age];// because Mx = births / RiskFecundity
                    }   
                }
            }
            if (msgMx1 != "")
            {string msgMx2 = "Parent's age is older than the last age class with risk. Check data:\r\n";
                AddError(DemoEnums.ErrorType.Note,msgMx2 + msgMx1);}
            //write a file with distribution of Unk Age Parents
            if (DemoAssumptions.IsDetailedOutput)
            {
                // The per-sex distribution is written as a semicolon-separated file in the working
                // folder. A write failure only shows a warning.
                string females;
                if (lt.Gender == SexCode.Male)
                {
                    females = WorkingFolder + "Male Dist UNK Births.csv";
                }
                else
                {
                    females = WorkingFolder + "Female Dist UNK Births.csv";
                }
                
               
                try
                {
                    TextWriter tw = new StreamWriter(females);
                    string line = "Age Class; Old Births; Old Risk; Old Mx; BirthsNew; Births; New Risk; New Mx";
                    string seperator = "; ";
                    tw.WriteLine(line);
                    for (int i = 0; i < lt.Mx.Count; i++)
                    {
                        line = lt.AgeDays[i].ToString() + seperator + lt.Births[i].ToString() + seperator + lt.RiskFecundity[i].ToString() + seperator + lt.Mx[i].ToString() + seperator + addedBirthsUnK.ToString();
                        line += seperator + lt.Births[i].ToString() + seperator + lt.RiskFecundity[i].ToString() + seperator + lt.Mx[i].ToString();
                        tw.WriteLine(line);
                    }
                    tw.Close();
                }
                catch
                {
                    new PMxWarning("Demography", "Failure to Write Distrubution of Unknown Births to file").DisplayMessage();
                }
            }
        }

        /// <summary>
        /// This method changes the current UDAC to a user supplied UDAC 
        /// </summary>
        /// <param name="ac">The age class being changed</param>
        public void ChangeUDAC(AgeClassType ac)
        {
            //do not change the ages if the movesource is PedInfo3/EXs/Pop Link
            if (MovesSource == DemoEnums.MoveSource.Sparks) { return; }
            // The new classes rebuild the male and female actual and model tables from the raw
            // tables, discarding model edits; monoecious tables are left alone. The age structure
            // and the repro plan are rebuilt, but projections are not rerun here.
            m_UDAC = ac;
            NumberAgeClasses = m_UDAC.NumberAgeClasses;

            m_MaleActual = new LifeTableType(this, SexCode.Male, DemoEnums.LifeTableType.Actual, m_UDAC.AgeDays.Count, false);
            m_FemaleActual = new LifeTableType(this, SexCode.Female, DemoEnums.LifeTableType.Actual, m_UDAC.AgeDays.Count, false);
            m_MaleModel = new LifeTableType(this, SexCode.Male, DemoEnums.LifeTableType.Model, m_UDAC.AgeDays.Count, false);
            m_FemaleModel = new LifeTableType(this, SexCode.Female, DemoEnums.LifeTableType.Model, m_UDAC.AgeDays.Count, false);
            mapRawtoActual(m_UDAC, m_FemaleRaw, m_FemaleActual);
            mapRawtoActual(m_UDAC, m_MaleRaw, m_MaleActual);

            m_FemaleActual.CalculateQxFromPx();
            m_MaleActual.CalculateQxFromPx();
            updateStatsEtc(m_FemaleActual);
            updateStatsEtc(m_MaleActual);

            m_FemaleActual.WriteLTToTextFile();
            m_MaleActual.WriteLTToTextFile();

            CopyActualToModel();

            updateOverallStats();

            m_MaleModel.WriteLTToTextFile();
            m_FemaleModel.WriteLTToTextFile();

            CreateAgeStructure();
            m_ReproPlan = new ReproductivePlan(this);
        }

        /// <summary>
        /// Gets confidence interval
        /// </summary>
        /// <param name="ci">Confidence interval</param>
        /// <returns>The interval</returns>
        public static double GetCIPercentile(DemoEnums.ConfidenceInterval ci)
        {
            // Converts the CI setting into a fraction, for example is90 to 0.90. Any value other
            // than is68, is75 or is90 gives 0.95.
            double result;
            if (ci == DemoEnums.ConfidenceInterval.is68)
            {
                result = 0.68;
            }
            else if (ci == DemoEnums.ConfidenceInterval.is75)
            {
                result = 0.75;
            }
            else if (ci == DemoEnums.ConfidenceInterval.is90)
            {
                result = 0.90;
            }
            else
            {
                result = 0.95;
            }
            return result;
        }

        /// <summary>
        /// This method gathers any 30-day mortality available in the analysis
        /// </summary>
        /// <param name="filename">File contiaing 30-day Mortailty estimates from all samples</param>
        public void Get30DayMortality(string filename)
        {
            // For SPARKS input the per-sex estimates are marked unavailable, and only the total is
            // read from the file. Lines are read until one starts with "30"; a missing file or a
            // missing line lands in the catch and leaves the total unavailable.
            if (m_MovesSource == DemoEnums.MoveSource.Sparks)
            {
                m_Male30DayMort.mortality = -1.0;
                m_Male30DayMort.samplesize = 0;
                m_Female30DayMort.mortality = -1.0;
                m_Female30DayMort.samplesize = 0;


                TextReader tr;
                string line = "";

                try
                {
                    tr = new StreamReader(filename);

                    line = "";
                    while (!line.StartsWith("30"))
                    {
                        line = tr.ReadLine();
                    }
                    tr.Close();
                }
                catch
                {
                    m_Total30DayMort.mortality = -1.0;
                    m_Total30DayMort.samplesize = 0;
                    return;
                }
                char[] delim = { ':', '%', ' ' };
                // The split keeps empty entries, so the token positions count the empty strings
                // between adjacent delimiters. A value that fails to convert leaves the total
                // unavailable.
                string[] strings = line.Split(delim);

                try
                {
                    m_Total30DayMort.mortality = Convert.ToDouble(strings[4]) / 100.0;
                    m_Total30DayMort.samplesize = Convert.ToInt32(strings[8]);
                }
                catch
                {
                    m_Total30DayMort.mortality = -1.0;
                    m_Total30DayMort.samplesize = 0;
                }
            }
            else
            {
                double TotalDeaths = 0;
                double TotalValue = 0;

                if (IsMonoeciousDemography)
                {
                    if (IsMonoeciousLifeTable)
                    {
                        // Other sources use the raw tables directly: mortality is 1 minus lx at
                        // EarlyMortDays, and the sample size is the risk at that day.
                        m_Total30DayMort.mortality = 1.0 - m_MonoeciousRaw.GetLxForDay(DemoAssumptions.EarlyMortDays);
                        m_Total30DayMort.samplesize = m_MonoeciousRaw.GetRiskForDay(DemoAssumptions.EarlyMortDays);
                        return;
                    }
                }
                else
                {
                    if (IsMaleLifeTable)
                    {
                        m_Male30DayMort.mortality = 1.0 - m_MaleRaw.GetLxForDay(DemoAssumptions.EarlyMortDays);
                        m_Male30DayMort.samplesize = m_MaleRaw.GetRiskForDay(DemoAssumptions.EarlyMortDays);
                    }
                    if (IsFemaleLifeTable)
                    {
                        m_Female30DayMort.mortality = 1.0 - m_FemaleRaw.GetLxForDay(DemoAssumptions.EarlyMortDays);
                        m_Female30DayMort.samplesize = m_FemaleRaw.GetRiskForDay(DemoAssumptions.EarlyMortDays);
                    }

                    // The total is weighted by sample size. For example, male 0.2 with n = 50 and
                    // female 0.1 with n = 150 give 25 deaths over 200, which is 0.125.
                    if (IsFemaleLifeTable && IsMaleLifeTable)
                    {
                        TotalDeaths = m_Male30DayMort.mortality * m_Male30DayMort.samplesize + m_Female30DayMort.mortality * m_Female30DayMort.samplesize;
                        TotalValue = m_Male30DayMort.samplesize + m_Female30DayMort.samplesize;
                    }
                    else if (IsFemaleLifeTable)
                    {
                        TotalDeaths = m_Female30DayMort.mortality * m_Female30DayMort.samplesize;
                        TotalValue = m_Female30DayMort.samplesize;
                    }
                    else if (IsMaleLifeTable)
                    {
                        TotalDeaths = m_Male30DayMort.mortality * m_Male30DayMort.samplesize;
                        TotalValue = m_Male30DayMort.samplesize;
                    }
                    m_Total30DayMort.mortality = TotalDeaths / TotalValue;
                    m_Total30DayMort.samplesize = (int)TotalValue;
                }

            }
        }

        /// <summary>
        /// Compares the passed assumptions with the default assumptions.
        /// </summary>
        /// <param name="assume">Assumptions being passed</param>
        /// <returns>If the assumptions equal the defaults</returns>
        public static bool IsAssumptionsEqualDefault(DemographicAssumptions assume)
        {
            // Compares a fixed list of fields and stops at the first difference. Fields not
            // compared, such as CI, NSimulations, ProjectNUnits or EarlyMortDays, never change the
            // result.
            bool same = true;
            DemographicAssumptions defaultAssume = GetDefaultDemographicAssumptions();
            if (assume.AddUnknownAgedReproductionInProportion != defaultAssume.AddUnknownAgedReproductionInProportion)
            {
                same = false;
            }
            else if (assume.AgeReportingUnit != defaultAssume.AgeReportingUnit)
            {
                same = false;
            }
            else if (assume.BirthFlowType != defaultAssume.BirthFlowType)
            {
                same = false;
            }
            else if (assume.LifeTablePropBirthMale != defaultAssume.LifeTablePropBirthMale)
            {
                same = false;
            }
            else if (assume.MultParents != defaultAssume.MultParents)
            {
                same = false;
            }
            else if (assume.ProjectionsPropBirthsMale != defaultAssume.ProjectionsPropBirthsMale)
            {
                same = false;
            }
            else if (assume.PropUnknownSexMale != defaultAssume.PropUnknownSexMale)
            {
                same = false;
            }
            else if (assume.SexOfBirths != defaultAssume.SexOfBirths)
            {
                same = false;
            }
            else if (assume.UDACDuration != defaultAssume.UDACDuration)
            {
                same = false;
            }
            else if (assume.UDACUnit != defaultAssume.UDACUnit)
            {
                same = false;
            }
                //fecundity
            else if (assume.IsReproPlanApplyToProjections != defaultAssume.IsReproPlanApplyToProjections)
            {
                same = false;               
            }
            else if (assume.IsProjectWithNoBirths != defaultAssume.IsProjectWithNoBirths)
            {
                same = false;
            }
            else if (assume.MaxLambdaConsecutiveYears != defaultAssume.MaxLambdaConsecutiveYears)
            {
                same = false;
            }
            else if (assume.MaxLambdaMinN != defaultAssume.MaxLambdaMinN)
            {
                same = false;
            }
            else if (assume.MaxLambdaStartYear != defaultAssume.MaxLambdaStartYear)
            {
                same = false;
            }
            else if (assume.MaxProjectionN != defaultAssume.MaxProjectionN)
            {
                same = false;
            }
            return same;
        }
        /// <summary>
        /// This method converts days into UDAC age units
        /// </summary>
        /// <param name="days">number of days</param>
        /// <returns>Converted units</returns>
        public double ConvertDaysToAgeUnits(int days)
        {
            // Divides by the age-class length in days taken from the working assumptions.
            return days / m_Assumptions.GetUDACDurationUnitsDays();
        }
        /// <summary>
        /// Returns a saved life table
        /// </summary>
        /// <param name="sex">Male or female</param>
        /// <returns>Saved life table</returns>
        public LifeTableType GetSavedLifeTable(SexCode sex)
        {
            // Monoecious demography always reads the monoecious file; otherwise the file name
            // carries the sex. A missing file returns null.
            LifeTableType result = null;
            string file = "";
            if (IsMonoeciousDemography)
            {
                file = WorkingFolder + @"\ModifiedMonoeciousLifeTable.dat";
                
            }
            else
            {
                file = WorkingFolder + @"\Modified" + sex.ToString() + @"LifeTable.dat";

            }

            if(File.Exists(file)==false)
            {
                return result;
            }

            // The reader is sized from the actual table's class count, taken from the female table
            // for dual sex. A file that fails to read, or is not marked modified, returns null.
            int numberAC = 0;

            if (IsMonoeciousDemography)
            {
                numberAC = m_MonoeciousActual.NumberAgeClasses;
            }
            else
            {
                numberAC = m_FemaleActual.NumberAgeClasses;
            }

            result = new LifeTableType(this, sex, DemoEnums.LifeTableType.Model, numberAC, false);
            if (!(result.ReadLTFromDataFile(file)) || result.IsModified == false)
            {
                return null;
            }

            // Compatibility is checked against the male actual table, or the monoecious one. The
            // breeding ages, median life expectancy and minimum reproductive age are then
            // recomputed for the loaded table.
            LifeTableType actualLT = null;

            if (IsMonoeciousDemography)
            {
                actualLT = m_MonoeciousActual;
            }
            else
            {
                actualLT = m_MaleActual;

            }


            if (IsLifeTablesCompatable(actualLT, result) == false) { return null; }

            result.GetBreedingAgeClass();
            result.GetMedianLE();
            result.GetMinReproAge(this);

            return result;
        }


        /// <summary>
        /// Tests if the life table are compatiable
        /// </summary>
        /// <param name="trueLT">Actual life table</param>
        /// <param name="newLT">Model life table</param>
        /// <returns>True, if they match</returns>
        private bool IsLifeTablesCompatable(LifeTableType trueLT, LifeTableType newLT)
        {
            bool result = true;

            string warnings = "";
            string newline = "\n";

            // A different number of classes only produces a note, because
            // equalizeLifeTableASLengths pads the shorter table.
            if (newLT.NumberAgeClasses != trueLT.NumberAgeClasses)
            {
                warnings += PMxWarning.StringLibrary.LookupValueFromKey("Saved life table has a different number of age classes") + " (" 
                    + newLT.NumberAgeClasses.ToString() + ") " + PMxWarning.StringLibrary.LookupValueFromKey("than Actual life table") + " ("
                    + trueLT.NumberAgeClasses.ToString() + ")." + newline;
                warnings += PMxWarning.StringLibrary.LookupValueFromKey("Age classes will be added to the shorter life table.") + newline;
            }

            // A different class duration or unit rejects the saved table.
            if (((newLT.Assumptions.UDACDuration != trueLT.Assumptions.UDACDuration)) ||
            (newLT.Assumptions.UDACUnit != trueLT.Assumptions.UDACUnit))
            {
                result = false;
                warnings += PMxWarning.StringLibrary.LookupValueFromKey("Saved life table age classes are") + " "
                    + newLT.Assumptions.UDACDuration.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey(newLT.Assumptions.UDACUnit.ToString())
                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("but Actual life table is") + " " + trueLT.Assumptions.UDACDuration.ToString()
                    + " " + PMxWarning.StringLibrary.LookupValueFromKey(trueLT.Assumptions.UDACUnit.ToString()) + newline;
            }

            // Either message is shown once per analysis, whichever comes first.
            if (isSaveErrorDisplayed == false)
            {
                if (result == false)
                {
                    PMxWarning warning = new PMxWarning();
                    warning.SetMessageUncoded(warnings);
                    warning.AddLineToMessage("Saved Life Table will not be used");
                    warning.DisplayMessage();
                    isSaveErrorDisplayed = true;
                }
                else if (warnings != "")
                {
                    PMxWarning warning = new PMxWarning();
                    warning.Title = PMxWarning.StringLibrary.LookupValueFromKey("Note") + ":";
                    warning.SetMessageUncoded(warnings);
                    warning.DisplayMessage();
                    isSaveErrorDisplayed = true;
                }

            }
            return result;
        }
        /// <summary>
        /// This method saves the filter information to a file it can be read from
        /// </summary>
        public void WriteDemogFilterInformationToProjectFiles()
        {
            // Writes the male and female raw tables' filters, so both tables must exist.
            m_MaleRaw.WriteFilterInfoToFile("Male Demog Filter Information.filter");
            m_FemaleRaw.WriteFilterInfoToFile("Female Demog Filter Information.filter");            
        }
        /// <summary>
        /// This method saves all of the assumptions in the assumptions type to the demography file.
        /// </summary>
        public void WriteDemogSettingstoProjectFile()
        {
            // One "Name:Value" line per public field of the working assumptions, for example
            // "ProjectNUnits:20". The reader splits on ':' and keeps the second part, so a value
            // containing ':' would be cut short. Numbers are written and read in the current
            // culture.
            string file = WorkingFolder + "Demography.Settings";
            TextWriter tw = new StreamWriter(file);
            System.Reflection.FieldInfo[] fieldinfos =
            typeof(DemographicAssumptions).GetFields();
            String record = "";

            try
            {

                foreach (System.Reflection.FieldInfo fi in fieldinfos)
                {
                    record = fi.Name + ":" + fi.GetValue(DemoAssumptions).ToString();
                    tw.WriteLine(record);
                }
                tw.Close();
            }
            catch
            {
                // A partly written settings file is deleted, so a later read does not pick up half
                // of it.
                if (File.Exists(file)) { File.Delete(file); }
                new PMxWarning("Demography Settings not saved").DisplayMessage();            
            }
        }

        /// <summary>
        /// The same field listing as the settings file, with ": " separators and newlines, returned
        /// as text.
        /// </summary>
        public string WriteDemogSettingstoText()
        {
            System.Reflection.FieldInfo[] fieldinfos =
            typeof(DemographicAssumptions).GetFields();
            String strText = "";

            foreach (System.Reflection.FieldInfo fi in fieldinfos)
            {
                strText += fi.Name + ": " + fi.GetValue(DemoAssumptions).ToString() + "\n";
            }
            return strText;
        }
        /// <summary>
        /// This static method returns a DemographyAssumptions type based on the file where stored
        /// </summary>
        /// <param name="filename">Name of the file containing the demography assumptions</param>
        /// <returns>Demography assumptions</returns>
        public static DemographicAssumptions ReadDemogSettingFromProjectFile(string filename)
        {

            // Starts from a blank assumptions object, so fields missing from the file keep that
            // type's initial values rather than the defaults. Labels that match no field are
            // ignored.
            DemographicAssumptions result = new DemographicAssumptions();
            DemographicAssumptions defaultDM = GetDefaultDemographicAssumptions();

            TextReader tr;            

            char delim = ':';
            string label = "";
            string value = "";
            try
            {
                tr = new StreamReader(filename);

                foreach (string line in File.ReadAllLines(filename))
                {
                    try
                    {
                        string[] strings = line.Split(delim);

                        label = strings[0];
                        value = strings[1];
                        System.Reflection.FieldInfo field = typeof(DemographicAssumptions).GetField(label);
                        object boxedResult = result;
                        if (field != null)
                        {
                            // Each field is converted according to its type name. An unlisted type
                            // throws and, like any bad line, makes the whole read fall back to
                            // defaults with a warning.
                            switch (field.FieldType.Name)
                            {
                                case "Int32":
                                    
                                    field.SetValue(boxedResult, Convert.ToInt32(value));                                    
                                    break;
                                case "Double":
                                    
                                    field.SetValue(boxedResult, Convert.ToDouble(value));
                                    break;
                                case "String":
                                    
                                    field.SetValue(boxedResult, value.ToString());
                                    break;
                                case "Boolean":
                                    
                                    field.SetValue(boxedResult, Convert.ToBoolean(value));
                                    break;
                                case "BirthFlowType":
                                    DemoEnums.BirthFlowType birth = (DemoEnums.BirthFlowType)Enum.Parse(typeof(DemoEnums.BirthFlowType), value);
                                    field.SetValue(boxedResult, birth);
                                    break;
                                case "AgeClassUnitType":
                                    AgeClassUnitType uact = (AgeClassUnitType)Enum.Parse(typeof(AgeClassUnitType), value);
                                    field.SetValue(boxedResult, uact);
                                    break;
                                case "SecCode":
                                    SexCode code = (SexCode)Enum.Parse(typeof(SexCode), value);
                                    field.SetValue(boxedResult, code);
                                    break;
                                case "ProbAssumptions":
                                    ProbAssumptions pa = (ProbAssumptions)Enum.Parse(typeof(ProbAssumptions), value);
                                    field.SetValue(boxedResult, pa);
                                    break;
                                case "ConfidenceInterval":
                                    DemoEnums.ConfidenceInterval ci = (DemoEnums.ConfidenceInterval)Enum.Parse(typeof(DemoEnums.ConfidenceInterval), value);
                                    field.SetValue(boxedResult, ci);
                                    break;
                                case "AssigningSexToBirths":
                                    DemoEnums.AssigningSexToBirths astb = (DemoEnums.AssigningSexToBirths)Enum.Parse(typeof(DemoEnums.AssigningSexToBirths), value);
                                    field.SetValue(boxedResult, astb);
                                    break;
                                case "ReproPlanType":
                                    ReproductivePlan.ReproPlanType rpt = (ReproductivePlan.ReproPlanType)Enum.Parse(typeof(ReproductivePlan.ReproPlanType), value);
                                    break;
                                default:
                                    throw new Exception();
                            }                            
                        }
                    }
                    catch 
                    {
                        new PMxWarning("Error in reading saved Demography Settings. Default values will be used.").DisplayMessage();
                        tr.Close();
                        return Demography.DemographyType.GetDefaultDemographicAssumptions();
                    }
                }

                tr.Close();
            }
            catch
            {
                new PMxWarning("Error in reading saved Demography Settings. Default values will be used.").DisplayMessage();
                return Demography.DemographyType.GetDefaultDemographicAssumptions();                
            }

            // Only a fully read file reaches this point; it is flagged as read from a file and
            // compared with the defaults.
            result.IsDefaultAssumptions = IsAssumptionsEqualDefault(result);
            result.IsSettingsFromFile = true;
            return result;
        }

        /// <summary>
        /// Imports from a file by passing no ready-made table.
        /// </summary>
        public void ImportLifeTable(SexCode sex, string filename)
        {
            ImportLifeTable(sex, filename, null);
        }

        public void ImportLifeTable(SexCode sex, string filename, LifeTableType lt)
        {
            List<string> warnings;

            // A file import skips three lines and reads the number of age classes from the fourth,
            // then reads the table itself. Any failure warns and returns, leaving the models
            // unchanged.
            if (lt == null)
            {
                int numberAgeClasses = 0;

                TextReader tr;

                try
                {
                    tr = new StreamReader(filename);
                }
                catch
                {
                    new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table"),
                        PMxWarning.StringLibrary.LookupValueFromKey("Life Table file not recognized.")).DisplayMessage();
                    return;
                }

                try
                {
                    for (int i = 0; i < 3; i++)
                    {
                        tr.ReadLine();
                    }

                    numberAgeClasses = Convert.ToInt32(tr.ReadLine());
                }
                catch
                {
                    new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table"), PMxWarning.StringLibrary.LookupValueFromKey("Life Table file not recognized; could not determine number of age classes.")).DisplayMessage();
                    return;
                }

                try
                {
                    lt = new LifeTableType(this, sex, DemoEnums.LifeTableType.Actual, numberAgeClasses, false);
                    if (!lt.ReadLTFromDataFile(filename))
                    {
                        new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table"), PMxWarning.StringLibrary.LookupValueFromKey("Life Table import failed.")).DisplayMessage();
                        return;
                    }

                }
                catch
                {
                    new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table"), PMxWarning.StringLibrary.LookupValueFromKey("Life Table import failed.")).DisplayMessage();
                    return;
                }
            }

            //Actual Life Tables and Model Life Tables are derived from the
            // original raw life tables. If the life table assumptions do not
            // match, then the assumption attached to the imported model life
            // table do not match.
            LifeTableType currentModel = IsMonoeciousDemography ? m_MonoeciousModel : m_MaleModel;
            // The imported table must use the same class duration and unit as the current male or
            // monoecious model; otherwise the import stops.
            if (lt.Assumptions.UDACDuration != currentModel.Assumptions.UDACDuration || lt.Assumptions.UDACUnit != currentModel.Assumptions.UDACUnit)
            {
                PMxWarning warning = new PMxWarning();
                warning.Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table");
                warning.Message = PMxWarning.StringLibrary.LookupValueFromKey("Life Table import failed.");
                warning.Message += " " + PMxWarning.StringLibrary.LookupValueFromKey("Imported life table has different age classes definitions (duration and/or unit) than the current project.");
                warning.DisplayMessage();
                return;
            }

            //Compiling warnings
            if (IsAgeBasedStages)
            {
                // Age-based stages take the current model's birth flow, so the life-table checks
                // below are skipped for them.
                lt.Assumptions.BirthFlowType = currentModel.Assumptions.BirthFlowType;
            }
            warnings = new List<string>();
            if (IsAgeBasedStages==false)
            {
                if (lt.NumberAgeClasses < AgeStructure.NumberAgeClasses)
                {
                    warnings.Add(PMxWarning.StringLibrary.LookupValueFromKey("Not enough age classes in the imported life table."));
                    warnings.Add(PMxWarning.StringLibrary.LookupValueFromKey("Age classes will be added to imported life table."));
                }

                List<double> lxField = lt.Lx;
                if (lt.Assumptions.BirthFlowType == DemoEnums.BirthFlowType.Continuous)
                {
                    lxField = lt.LMidx;
                }

                // The first class where survival reaches 0 is found, using mid lx under continuous
                // birth flow. If any class from there on still has living animals, a note gives
                // that class index. For example, lx reaching 0 at class 12 while class 13 holds 2
                // females produces a note ending "(12)".
                for (int i = 0; i < lt.NumberAgeClasses; i++)
                {
                    if (lxField[i] == 0.0)
                    {
                        List<double> alive;
                        if (sex == SexCode.Female)
                        {
                            alive = AgeStructure.FemalesAlive;
                        }
                        else
                        {
                            alive = AgeStructure.MalesAlive;
                        }
                        for (int j = i; j < alive.Count; j++)
                        {
                            if (alive[j] > 0)
                            {
                                warnings.Add(PMxWarning.StringLibrary.LookupValueFromKey("NOTE: There are living animals older than the life table's maximum age of survival") + " (" + i.ToString() + ").");
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            if (warnings.Count > 0)
            {
                PMxWarning warning = new PMxWarning();
                warning.Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table");
                foreach (string s in warnings)
                {
                    warning.AddLineToMessageUncoded(s);
                }
                warning.DisplayMessage();
            }
            
            // The imported table is marked modified, so it replaces that sex's model and is saved
            // to its data file. Any sex other than Male or Female becomes the monoecious model.
            lt.GetBreedingAgeClass();
            lt.GetMedianLE();
            lt.GetMinReproAge(this);
            lt.IsModified = true;


            if (sex == SexCode.Male)
            {
                m_MaleModel = lt.GetCopy(lt.LifeTableName, this);
            }
            else if (sex == SexCode.Female)
            {
                m_FemaleModel = lt.GetCopy(lt.LifeTableName, this);
            }
            else
            {
                m_MonoeciousModel = lt.GetCopy(lt.LifeTableName, this);
            }

            

            equalizeLifeTableASLengths();


            if (IsMonoeciousDemography)
            {
                m_MonoeciousModel.WriteLTToTextFile();
                m_MonoeciousModel.WriteLTtoDataFile();
            }
            else if (sex == SexCode.Female)
            {
                m_FemaleModel.WriteLTToTextFile();
                m_FemaleModel.WriteLTtoDataFile();
            }
            else
            {
                m_MaleModel.WriteLTToTextFile();
                m_MaleModel.WriteLTtoDataFile();
            }
            // Statistics, plans, projections and the repro plan are all rebuilt from the new
            // model.
            GetAllStats();
            SetupAgeStruProjPlans(false);
            SetupReproPlan();
        }
        /// <summary>
        /// Helper Function : Adds age classes to the shorter life tables to make it the same length as the longer one
        /// </summary>
        private void equalizeLifeTableASLengths()
        {
           

            // The actual and model tables of every flagged sex are padded to the longest class
            // count, and their Lx and mid Lx are recomputed. For example, a male actual table with
            // 20 classes and a model with 25 both end up with 25.
            List<LifeTableType> lifeTables = new List<LifeTableType>();
            if (IsMaleLifeTable) { lifeTables.Add(m_MaleActual); lifeTables.Add(m_MaleModel); }
            if (IsFemaleLifeTable) { lifeTables.Add(m_FemaleActual); lifeTables.Add(m_FemaleModel); }
            if (IsMonoeciousLifeTable) { lifeTables.Add(m_MonoeciousActual); lifeTables.Add(m_MonoeciousModel); }
            int maxNumberAgeClasses = 0;


            foreach (LifeTableType lt in lifeTables)
            {
                if (lt.NumberAgeClasses > maxNumberAgeClasses) { maxNumberAgeClasses = lt.NumberAgeClasses; }
            }

            foreach (LifeTableType lt in lifeTables)
            {
                if (lt.NumberAgeClasses < maxNumberAgeClasses)
                {

                    LifeTableType.AddAgeClass(lt, (maxNumberAgeClasses - lt.NumberAgeClasses), lt.Assumptions.UDACUnit);
                    lt.CalculateLxFromPx();
                    lt.CalculateMidLxFromLx();
                }
            }
            // The working age classes are rebuilt to the largest count, so the age structure and
            // the projections match the tables.
            m_UDAC = m_UDAC.CreateAgeClass(m_Assumptions, maxNumberAgeClasses);
            m_DemogNumberAgeClasses = m_UDAC.NumberAgeClasses; 
                //Setting to match number of age classes -  for uplift backwards compatibility, but there should not be more age classes in the projection
                //than LT method
        }

        /// <summary>
        /// Determines if the move is considered as a way of removing individuals from the
        /// population.
        /// </summary>
        /// <param name="m">Move method in question</param>
        /// <returns>If the move is a removal move or not</returns>
        private bool isLost(move m)
        {
            // Release, Lost, Death and Export moves count as removals; every other move type does
            // not.
            bool result = false;

            if (m.typeout == MoveType.Release || m.typeout == MoveType.Lost || m.typeout == MoveType.Death || m.typeout == MoveType.Export)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Used to count the number of males or females that have reproduced
        /// </summary>
        /// <param name="sex">Sex to be counted - Sex type; used to be an int</param>        
        /// <returns>Count of animals of the sex that have reproduced</returns>
        private int countNReproduced(SexCode? sex)
        {
            // A null sex counts every active individual with offspring; otherwise only those of
            // that sex.
            int counter = 0;
            foreach (Individual ind in m_pop.IndividualListDemActive)
            {
                if (sex == null)
                {
                    if (ind.NumberOffspring > 0)
                    {
                        counter++;
                    }
                }
                else
                {
                    if (ind.Sex == sex && ind.NumberOffspring > 0)
                    {
                        counter++;
                    }
                }                
            }
            return counter;
        }

        /// <summary>
        /// Initializes all GenericStages related properties
        /// </summary>
        /// <param name="isInitializing">Is demography initializing</param>
        /// <param name="population">Population</param>
        /// <param name="projectionDuration">Projection duration, same value used for UDAC</param>
        /// <param name="projectionUnit">Projection unit, same value used for UDAC</param>
        /// <param name="birthFlow">Birth flow type</param>
        public void InitializeGenericStages(bool isInitializing, Population population, int projectionDuration, 
            AgeClassUnitType projectionUnit, DemoEnums.BirthFlowType birthFlow)
        {
            // Stage containers come from the saved stage file in the working folder when it
            // exists, otherwise they are built fresh from the population.
            IsFemaleLifeTable = IsMaleLifeTable = false;
            AreThereBirths = false;

            if (IsMonoeciousDemography)
            {
                string SourceFileName = m_workingFolder + "MonoeciousGenericStagesFile.dat";
                if (File.Exists(SourceFileName) == false)
                {                    
                    MonoeciousGenericStages = new GenericStageContainer(null, population, SexCode.Hermaphrodite, projectionDuration, projectionUnit, birthFlow);
                }
                else
                {
                    MonoeciousGenericStages = new GenericStageContainer(SourceFileName, population, SexCode.Hermaphrodite, projectionDuration, 
                        projectionUnit, birthFlow);
                }
            }
            else
            {
                //Male Displayable
                string SourceFileName = m_workingFolder + "MaleGenericStagesFile.dat";
                if (File.Exists(SourceFileName) == false)
                {
                    MaleGenericStages = new GenericStageContainer(null, population, SexCode.Male, projectionDuration, projectionUnit, birthFlow);
                }
                else
                {
                    MaleGenericStages = new GenericStageContainer(SourceFileName, population, SexCode.Male, projectionDuration, 
                        projectionUnit, birthFlow);
                }

                //Female Displayable
                SourceFileName = m_workingFolder + "FemaleGenericStagesFile.dat";
                if (File.Exists(SourceFileName) == false)
                {
                    FemaleGenericStages = new GenericStageContainer(null, population, SexCode.Female, projectionDuration, projectionUnit, birthFlow);
                }
                else
                {
                    FemaleGenericStages = new GenericStageContainer(SourceFileName, population, SexCode.Female, projectionDuration, 
                        projectionUnit, birthFlow);
                }
            }
            
            // Convert Stage Labels to Stage Indexs
            int UDFSwitch = population.UDFvars.FindIndex(a => a.Contains("STAGE"));
            // The first user-defined variable whose name contains "STAGE" holds each individual's
            // stage label. Without one, generic stages cannot be assigned and an exception is
            // thrown.
            if (UDFSwitch == -1)
            {
                throw new Exception("Demography.GenericStagesNotProvidedAsUDF");
            }
            List<string> StageLabels = new List<string>();
            
            // Labels are matched in upper case, and the index comes from the male or monoecious
            // stage list for every individual.
            if (IsMonoeciousDemography)
            {
                foreach (GenericStage s in MonoeciousGenericStages.StagesList)
                {
                    StageLabels.Add(s.StageLabel.ToUpper());
                }
            }
            else
            {
                foreach (GenericStage s in MaleGenericStages.StagesList)
                {
                    StageLabels.Add(s.StageLabel.ToUpper());
                }
            }
            int ErrorIndividuals = 0;
            foreach (Individual i in population.IndividualListMaster)
            {
                // For example, "juvenile" matches "Juvenile" and the UDF is rewritten as
                // "Juvenile". An unmatched label is cleared, and counted in the note only for
                // demographically managed individuals.
                i.StageIndex = StageLabels.IndexOf(i.UDF[UDFSwitch].ToUpper());
                if (i.StageIndex == -1)
                {
                    i.UDF[UDFSwitch] = "";
                    if (i.DemManaged)
                    {
                        ErrorIndividuals++;
                    }
                }
                else if (IsMonoeciousDemography)
                {
                    i.UDF[UDFSwitch] = MonoeciousGenericStages.StagesList[i.StageIndex].StageLabel;
                }
                else
                {
                    i.UDF[UDFSwitch] = MaleGenericStages.StagesList[i.StageIndex].StageLabel;
                }
            }
            if (ErrorIndividuals > 0)
            {
                string staMsg = "";
                if (ErrorIndividuals == 1)
                {
                    staMsg = PMxWarning.StringLibrary.LookupValueFromKey("A total of " + ErrorIndividuals.ToString() + " D Managed individuals is of an unknown stage.");
                }
                else
                {
                    staMsg = PMxWarning.StringLibrary.LookupValueFromKey("A total of " + ErrorIndividuals.ToString() + " D Managed individuals are of unknown stages.");
                }
                AddError(DemoEnums.ErrorType.Note, "Stages", staMsg);
            }

            //Validate the demographic moves of every selected individual
            for (int index = 0; index < m_pop.IndividualListMaster.Count; index++)
            {
                // Only moves of DemSelected individuals are checked. Unknown or undetermined in,
                // out or birth dates mark a move unusable without a message. DateTime values whose
                // Year is 1 are unset and skip the chronology checks, and each failed check adds a
                // warning.
                Individual ind = m_pop.IndividualListMaster[index];
                for (int j = 0; j < ind.dMoves.Count; j++)
                {
                    if (ind.DemSelected)
                    {
                        move thisMove = ind.dMoves[j];
                        thisMove.dataGood = true;
                        if (thisMove.dateinEst.Type == DateEstTypes.Undetermined || thisMove.dateinEst.Type == DateEstTypes.Unknown)
                        {
                            thisMove.dataGood = false;
                        }
                        if (thisMove.dateoutEst.Type == DateEstTypes.Undetermined || thisMove.dateoutEst.Type == DateEstTypes.Unknown)
                        {
                            thisMove.dataGood = false;
                        }
                        if (ind.BirthDate.Year == 1 || ind.DOBEst.Type == DateEstTypes.Unknown || ind.DOBEst.Type == DateEstTypes.Undetermined)
                        {
                            thisMove.dataGood = false;
                        }
                        if (thisMove.dataGood)
                        {
                            if (ind.BirthDate.Year != 1 && thisMove.datein < ind.BirthDate)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date in earlier than DOB for record");
                                thisMove.dataGood = false;
                            }
                            if (ind.DeathDate.Year != 1 && thisMove.datein > ind.DeathDate)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date in later than DOD");
                                thisMove.dataGood = false;
                            }
                            if (thisMove.datein > DateTime.Today)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date in is a future date");
                                thisMove.dataGood = false;
                            }
                            if (thisMove.dateout.Year != 1 && thisMove.datein > thisMove.dateout)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date in is later than date out");
                                thisMove.dataGood = false;
                            }
                            if (ind.BirthDate.Year != 1 && thisMove.dateout.Year != 1 && thisMove.dateout < ind.BirthDate)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date out is earlier than birth date");
                                thisMove.dataGood = false;
                            }
                            if (ind.DeathDate.Year != 1 && thisMove.dateout > ind.DeathDate)
                            {
                                AddError(DemoEnums.ErrorType.Warning, "Frequency Tables", "ID: " + ind.ID + " Date out is later than death date");
                                thisMove.dataGood = false;
                            }
                        }
                        ind.dMoves[j] = thisMove;
                    }
                }
            }

            // After the stages are assigned, the same downstream steps as the life-table path run,
            // and stochastic projections always run in this mode.
            GetAllStats();

            SetupAgeStruProjPlans(isInitializing);

            SetupReproPlan();

            SetupSeasonality(m_pop);
            
            RunStochasticProjections();

            m_Overview = new DemogOverviewType(this, m_pop);
            GetNBreedersForNe();

            if (isInitializing)
            {
                DisplayErrors();
            }

            DemogOK = true;
        }
        /// <summary>
        /// Returns the index of the age based stage
        /// </summary>
        /// <param name="AgeDays">Age of the individual</param>
        /// <param name="ageBasedStages">Stage container</param>
        /// <returns>Index of the age based stage</returns>
        public int ReturnAgeBasedStageIndex(int AgeDays, List<AgeBasedStage> ageBasedStages)
        {
            // Stage start ages must be ascending. An age at or past the last start gets the last
            // stage; otherwise it gets the stage whose range contains it. For example, with starts
            // [0, 365, 730], age 400 gives stage 1 and age 800 gives stage 2. An age below the
            // first start falls back to 0.
            int returnIndex = 0;

            if (AgeDays >= ageBasedStages[ageBasedStages.Count - 1].AgeDays)
            {
                returnIndex = ageBasedStages.Count - 1;
            }
            else
            {
                for (int i = 0; i < ageBasedStages.Count - 1; i++)
                {
                    if (AgeDays >= ageBasedStages[i].AgeDays && AgeDays < ageBasedStages[i + 1].AgeDays)
                    {
                        returnIndex = i;
                        break;
                    }
                }
            }

            return returnIndex;

        }
        /// <summary>
        /// Provides the probability of sufficient information on a particular sets of individuals
        /// This methods only relies on parentage info
        /// </summary>
        /// <param name="ps">Sufficiency constant</param>
        /// <returns>Probability of sufficiency</returns>
        public double GetKnownSufficient(double ps, List< Individual> list)
        {
            // A single known parent counts as 1, multiple candidates count as the highest
            // probability, and any other code counts as 0. An individual adds its mean of sire and
            // dam only when that mean reaches ps. For example, with ps 0.75, dam 1 and sire 0.6
            // add 0.8, while a mean of 0.7 adds nothing. Over two such individuals the result is
            // 0.8 / 2 = 0.4.
            double ProportionSufficient = 0;
            double sireProb, damProb;
            foreach (Individual thisInd in list)
            {
                sireProb = damProb = 0;

                if (thisInd.DamCode == ParentCode.Single || thisInd.DamCode == ParentCode.Single)
                {
                    damProb = 1;
                }
                else if (thisInd.DamCode == ParentCode.Multiple)
                {
                    foreach (double damF in thisInd.DamProb)
                    {
                        damProb = Math.Max(damProb, damF);
                    }
                }

                if (thisInd.SireCode == ParentCode.Single || thisInd.SireCode == ParentCode.Single)
                {
                    sireProb = 1;
                }
                else if (thisInd.SireCode == ParentCode.Multiple)
                {
                    foreach (double sireF in thisInd.SireProb)
                    {
                        sireProb = Math.Max(sireProb, sireF);
                    }
                }

                double IndividualProb = (sireProb + damProb) / 2.0;
                if (IndividualProb >= ps)
                {
                    ProportionSufficient += IndividualProb;
                }
            }
            return (ProportionSufficient / list.Count);
        }

        #region SystemChanges
        
        public Availability AvailabilityPlan
        {
            get { return m_AvailabiltyPlan; }
            set { m_AvailabiltyPlan = value; }
        }
        public AddRemovePlanType AddRemovePlans
        {
            get { return m_AddRemovePlans; }
            set { m_AddRemovePlans = value; }
        }

        public bool IsCensus
        {
            get { return m_IsCensus; }
            set { m_IsCensus = value; }
        }
        public DemogOverviewType Overview
        {
            get { return m_Overview; }
            set { m_Overview = value; }
        }

        public LifeTableType MaleLTRaw
        {
            get { return m_MaleRaw; }
        }
        public LifeTableType FemaleLTRaw
        {
            get { return m_FemaleRaw; }
        }
        public LifeTableType MonoeciousLTRaw
        {
            get { return m_MonoeciousRaw; }
        }

        public Day30Mort Male30DayMort
        {
            get { return m_Male30DayMort; }
            set { m_Male30DayMort = value; }
        }
        public Day30Mort Female30DayMort
        {
            get { return m_Female30DayMort; }
            set { m_Female30DayMort = value; }
        }
        public Day30Mort Total30DayMort
        {
            get { return m_Total30DayMort; }
            set { m_Total30DayMort = value; }
        }

        public StochasticProjections StochasticProjections
        {
            get { return m_StochasticProjections; }
            set { m_StochasticProjections = value; }
        }
        public string WorkingFolder
        {
            get { return m_workingFolder; }
            set { m_workingFolder = value; }
        }

        public List<Error> Errors
        {
            get { return m_Errors; }
            set { m_Errors = value; }
        }

        /// <summary>
        /// Records a message with an empty process name.
        /// </summary>
        public void AddError(DemoEnums.ErrorType type, string message)
        {
            AddError (type,"",message);
        }
        public void AddError(DemoEnums.ErrorType type, string process,string message)
        {
            Error err = new Error();
            err.type = type;
            err.process = process;
            err.message = message;
            m_Errors.Add(err);
        }
        public Census CensusData
        {
            get { return m_census; }
            set { m_census = value; }
        }
        public double CI
        {
            get { return m_CI; }
            set { m_CI = value; }
        }

        public AgeStructureType AgeStructure
        {
            get { return m_AgeStructure; }
            set { m_AgeStructure = value; }
        }
        public List<AProjection> FemaleProjection
        {
            get { return m_FemaleProjection; }
            set { m_FemaleProjection = value; }
        }
        public List<AProjection> MaleProjection
        {
            get { return m_MaleProjection; }
            set { m_MaleProjection = value; }
        }
        public List<AProjection> TotalProjection
        {
            get { return m_TotalProjection; }
            set { m_TotalProjection = value; }
        }
        public SummaryStatsType OverallStats
        {
            get { return m_OverallStats; }
            set { m_OverallStats = value; }
        }
        /// <summary>
        /// The working assumptions read by nearly every method here; replacing them does not
        /// rebuild anything.
        /// </summary>
        public DemographicAssumptions DemoAssumptions
        {
            get { return m_Assumptions; }
            set { m_Assumptions = value; }
        }
        public double LastEventAge
        {
            get { return m_LastEventAge; }
            set { m_LastEventAge = value; }
        }
        public int NumberAgeClasses
        { 
            get 
                { return m_DemogNumberAgeClasses;}
            set { m_DemogNumberAgeClasses = value; }
        }
        public LifeTableType FemaleActualLT
        {
            get { return m_FemaleActual; }
        }
        public LifeTableType MaleActualLT
        {
            get { return m_MaleActual; }
        }
        public LifeTableType FemaleModelLT
        {
            get { return m_FemaleModel; }
        }
        public LifeTableType MaleModelLT
        {
           get { return m_MaleModel; }
        }
        public LifeTableType MonoeciousModelLT
        {
            get { return m_MonoeciousModel; }
        }

        //Reproductive 
        public ReproductivePlan ReproPlan
        {
            get { return m_ReproPlan; }
            set { m_ReproPlan = value; }
        }
        #endregion
        /// <summary>
        /// Determines what files to accept into the age structure
        /// </summary>
        public DemoEnums.AgeStructureContains FillAgeStructureWith
        {
            get { return m_fillAgeStructureWith; }
            set { m_fillAgeStructureWith = value; }
        }
        /// <summary>
        /// This determines whether or not a cull plan is used
        /// </summary>
        public bool ApplyCullsToAgeStructure
        {
            get { return m_ApplyCullsToAgeStructure; }
            set { m_ApplyCullsToAgeStructure = value; }
        }
        public List<AProjection> FemaleProjectionStable
        {
            get { return m_FemaleProjectionStable; }
            set { m_FemaleProjectionStable = value; }
        }
        public List<AProjection> MaleProjectionStable
        {
            get { return m_MaleProjectionStable; }
            set { m_MaleProjectionStable = value; }
        }
        public List<AProjection> TotalProjectionStable
        {
            get { return m_TotalProjectionStable; }
            set { m_TotalProjectionStable = value; }
        }
        /// <summary>
        /// Maps onto the life-table proportion of male births in the working assumptions.
        /// </summary>
        public double PropBirthsMale
        {
            get { return m_Assumptions.LifeTablePropBirthMale; }
            set { m_Assumptions.LifeTablePropBirthMale = value; }
        }

        public ProbAssumptions ProcessMultParents
        {
            get { return m_ProcessMultParents; }
            set { m_ProcessMultParents = value; }
        }
        /// <summary>
        /// Null for SPARKS input, where no frequency table is built.
        /// </summary>
        public FrequencyDataTableType FrequencyDataTable
        {
            get { return m_FrequencyDataTable; }
        }
        /// <summary>
        /// Returns the value for the Nt in the latat time step for the male sample trajectories
        /// </summary>
        public double Male_NMaxTimeSteps
        {
            // Reads the last entry of the sample projection; an empty list throws an
            // ArgumentOutOfRangeException.
            get
            {
                return m_MaleProjection[m_MaleProjection.Count - 1].NTotal;
            }
        }
        /// <summary>
        /// Returns the Nt value at the last time step for the female sample trajectories
        /// </summary>
        public double Female_NMaxTimeSteps
        {
            get
            {
                return m_FemaleProjection[m_FemaleProjection.Count - 1].NTotal;
            }
        }
        /// <summary>
        /// Returns the Nt value at the last time step for the Monoecious trajectories
        /// </summary>
        public double Total_NMaxTimeSteps
        {
            get
            {
                return m_TotalProjection[m_TotalProjection.Count - 1].NTotal;
            }
        }
        public DemoEnums.MoveSource MovesSource
        {
            get { return m_MovesSource; }
            set { m_MovesSource = value; }
        }
        /// <summary>
        /// Returns a string containing two digits of the Confidence interval
        /// </summary>
        public string GetCI
        {
            // Takes the two characters after the enum name's prefix, so is95 gives "95".
            get
            {
                return DemoAssumptions.CI.ToString().Substring(2, 2);
            }
        }
        public HarvestSupplement HarvestOrSupplement
        {
            get { return m_HarvestSupplement; }
            set { m_HarvestSupplement = value; }
        }
        /// <summary>
        /// Minimum breeding age in days
        /// </summary>
        public double MinAgeReproDays
        {
            get { return m_MinAgeReproDays;}
            set { m_MinAgeReproDays = value; }
        }
        public DemographicAssumptions DefaultAssumptions
        {
            get { return m_DefaultAssumptions; }
        }
        /// <summary>
        /// Ratio of the Mx for males and females
        /// </summary>
        public double MxRatio 
        {
            get { return m_MxRatio; }
            set { m_MxRatio = value;}
        }
        /// <summary>
        /// Tracks if demography is initializing
        /// </summary>
        public bool IsDemogInitializing
        {
            get { return m_IsDemogInitializing; }
            set { m_IsDemogInitializing = value; }
        }
        /// <summary>
        /// Seasonality model for group A
        /// </summary>
        public Seasonality SeasonalityA
        {
            get { return m_SeasonalityA; }
            set { m_SeasonalityA = value; }
        }
        /// <summary>
        /// Seasonality model for group B
        /// </summary>
        public Seasonality SeasonalityB
        {
            get { return m_SeasonalityB; }
            set { m_SeasonalityB = value; }
        }

        /// <summary>
        /// Gets the Seasonality filter for group A
        /// </summary>
        public SeasonalityFilter SeasonFilterA
        {
            get { return m_SeasonFilterA; }
        }
        /// <summary>
        /// Gets the seasonality filter for group B
        /// </summary>
        public SeasonalityFilter SeasonFilterB
        {
            get { return m_SeasonFilterB; }
        }
        /// <summary>
        /// Returns the culture of the current regional settings, if non-default is selected from the main file
        /// saved in the main file
        /// </summary>
        public CultureInfo savedCulture
        {
            // A new culture object is created on every call.
            get
            {
                if (m_IsDateFormatEU)
                {
                    return CultureInfo.CreateSpecificCulture("nl-BE");
                }
                else
                {
                    return CultureInfo.CreateSpecificCulture("en-US");
                }
            }
        }
    }
}
