/*
 * Builds frequency tables of life-table events from the move records of selected individuals,
 * keyed by age in days, with separate tables for males, females and monoecious individuals, and
 * then derives how many individuals are at risk at each age. The constructor runs a fixed
 * sequence. validate sets each move's dataGood flag. MakeFrequencyTable turns each good move into
 * staged entry, exit and parent-reproduction counts, through incrementFrequency, processBirth and
 * processParent, and addTempToFinal merges these into the tables by age. The tables are then
 * padded with day-after rows, sorted, closed with a terminal row and cumulated by calculateRisk.
 * Reproduction that cannot be given to a parent of known age goes to a separate unknown-parent
 * tally, and neonate mortality by birth year and counts of year-wide date estimates are worked out
 * last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Genetics;
using MathNet.Numerics;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using PMxCoreData;
using MathNet.Numerics.Statistics;
using static System.Math;

namespace Demography
{
    /// <summary>
    /// The constructor fills every table and tally. GetLastEvents and the write methods are
    /// separate public calls that read the finished tables.
    /// </summary>
    public class FrequencyDataTableType
    {

        /// <summary>
        /// Pairs one staged frequency entry with a quality flag. addTempToFinal merges a
        /// reproduction entry only when gooddata is true, and processParent sets it true on each
        /// entry it builds.
        /// </summary>
        public struct FreqPlusQuality
        {
            public FrequencyType f;
            public bool gooddata;
        }

        /// <summary>
        /// Staging area for a single move. The In entries hold counts at the age of entry, the Out
        /// entries hold counts at the age of exit, and the Repro lists hold parent credits at each
        /// parent's age. MakeFrequencyTable builds a fresh one for each good move before anything
        /// is merged.
        /// </summary>
        public struct TemporaryFreqs
        {
            /// <summary>
            /// Set true for each good move. processBirth clears it when a birth fails its checks,
            /// and MakeFrequencyTable then skips the exit event and the merge for that move.
            /// </summary>
            public bool goodMoveData;

            public FreqPlusQuality maleIn;
            public FreqPlusQuality maleOut;
            /// <summary>
            /// Holds one entry per credited parent, each at that parent's age in days on the
            /// offspring's birth date; processBirth replaces the list at the start of each birth.
            /// </summary>
            public List<FreqPlusQuality> maleRepro;

            public FreqPlusQuality femaleIn;
            public FreqPlusQuality femaleOut;
            public List<FreqPlusQuality> femaleRepro;

            public FreqPlusQuality UNKIn;
            public FreqPlusQuality UNKOut;
            public List<FreqPlusQuality> UNKRepro;

            //For mono demography version
            public FreqPlusQuality monoeciousIn, monoeciousOut;
            public List<FreqPlusQuality> monoeciousRepro;
        }

        /// <summary>
        /// Running totals of reproduction credited to parents who are absent, uncertain or without
        /// an exact birth date, kept apart by sire, dam or monoecious parent. who keeps one record
        /// per credit, and OffspringWithAtLeastOneUnknownParent lists each affected offspring once.
        /// </summary>
        public struct UnkAge
        {
            public double sireNRepro;
            public double damNRepro;
            public double monoNRepro;
            public List<whoUnknownStru> who;
            public List<Individual> OffspringWithAtLeastOneUnknownParent;
        }

        /// <summary>
        /// One unknown-parent credit: the offspring, the share credited, the parent's sex role, and
        /// either the parent's ID or a label such as "Omitted", "Unk" or "None" supplied by the
        /// caller.
        /// </summary>
        public struct whoUnknownStru
        {
            public Individual id;
            public double prop;
            public SexCode parentSex;
            public string ParentID;
        }

        /// <summary>
        /// Counted by getPropDatesEstToYear: dates whose estimate range spans at least 365 days.
        /// </summary>
        public double NDatesEstimatedToYear
        {
            get { return m_NDatesEstimatedtoYear; }
            set { m_NDatesEstimatedtoYear = value; }
        }
        double m_NDatesEstimatedtoYear;
        /// <summary>
        /// Denominator for NDatesEstimatedToYear; also filled by getPropDatesEstToYear.
        /// </summary>
        public double NTotalDates
        {
            get { return m_NTotalDates; }
            set { m_NTotalDates = value; }
        }
        double m_NTotalDates;

        public Population.FilterInfo Filter
        { 
            set { m_filterInfo = value; }
            get { return m_filterInfo; }
        }
        Population.FilterInfo m_filterInfo;

        /// <summary>
        /// Counts distinct offspring, not credits. If both parents of one offspring are unknown,
        /// AddUnknown adds two records to who but lists the offspring only once, so this still
        /// rises by one.
        /// </summary>
        public double NBirthsToUnknownAgeParents
        { get { return m_BirthsToUnknownAgeParents.OffspringWithAtLeastOneUnknownParent.Count; } }

        /// <summary>
        /// Raised by processBirth only after a birth passes both of its date checks.
        /// </summary>
        public double NTotalBirths { get; set; }

        /// <summary>
        /// For example, 10 accepted births of which 3 have at least one unknown parent gives 7.
        /// </summary>
        public double NBirthstoKnownAgeParents { get { return NTotalBirths - NBirthsToUnknownAgeParents; } }

        // All sexes are designated as unknown in the filtered data
        public bool allUnknowns { get; private set; }

        /// <summary>
        /// Entries keyed by age in days. Rows added through ageExists reuse an existing row for the
        /// same age.
        /// </summary>
        public List<FrequencyType> MaleFrequencyTable { get { return m_MaleFrequencyTable; } }

        List<FrequencyType> m_MaleFrequencyTable;

        public List<FrequencyType> FemaleFrequencyTable { get { return m_FemaleFrequencyTable; } }

        List<FrequencyType> m_FemaleFrequencyTable;

        /// <summary>
        /// Written to "Unk Sex Frequency Data.csv" by writeFreqToCSV and can also be replaced from
        /// outside through the setter.
        /// </summary>
        public List<FrequencyType> UNKFrequencyTable { get { return m_UnkFrequencyTable; } set { m_UnkFrequencyTable = value; } }

        List<FrequencyType> m_UnkFrequencyTable;

        //For monoecious demography version
        public List<FrequencyType> MonoeciousFrequencyTable { get { return m_MonoeciousFrequencyTable; } }
        List<FrequencyType> m_MonoeciousFrequencyTable;

        public int TotalEvents { get { return m_TotalEvents; } }
        int m_TotalEvents;

        //Events where an unknown parent gave reproductive offspring
        public UnkAge GetBirthsToUnknownAgeParents { get { return m_BirthsToUnknownAgeParents; } }

        UnkAge m_BirthsToUnknownAgeParents;

        //Master demography details
        DemographyType demog;
        Population pop;

        /// <summary>
        /// Share of births that are male, taken from the life-table assumptions, and its
        /// complement; for example 0.52 gives probFemale 0.48. Used to scale parent credits and
        /// unknown-parent credits.
        /// </summary>
        double probMale, probFemale;

        /// <summary>
        /// One-based position of the current move within its individual's move list. It is reset
        /// for each individual and passed with warnings.
        /// </summary>
        int moveRecord;

        //Temporary work values (same as above Freq Tables)

        FreqPlusQuality fmale, ffemale, fmonoecious;
        /// <summary>
        /// Shared by MakeFrequencyTable, processBirth, processParent and addTempToFinal. It is
        /// rebuilt for each good move, so counts from one move cannot carry into the next.
        /// </summary>
        TemporaryFreqs tempf;

        //this relates the above arrays to the demography input file
        double propM, propF;

        public List<NeonateMortality> TotalNeonateMort { get { return m_TotalNeonateMort; } }

        List<NeonateMortality> m_TotalNeonateMort;
        public List<NeonateMortality> MaleNeonateMort { get { return m_MaleNeonateMort; } }

        List<NeonateMortality> m_MaleNeonateMort;
        public List<NeonateMortality> FemaleNeonateMort { get { return m_FemaleNeonateMort; } }

        List<NeonateMortality> m_FemaleNeonateMort;

        //This is another copy of the move data for ease of extraction
        public List<move> MovesList { get { return m_MovesList; } set { m_MovesList = value; ; } }

        /// <summary>
        /// MakeFrequencyTable fills this with every move of each selected, non-"Mate" individual,
        /// including moves whose dataGood is false; getPropDatesEstToYear counts dates from it.
        /// </summary>
        List<move> m_MovesList;

        public double MalesAliveIn { get { return m_MalesAliveIn; } }
        double m_MalesAliveIn;

        public double FemalesAliveIn { get { return m_FemalesAliveIn; } }
        double m_FemalesAliveIn;

        /// <summary>
        /// Set by GetLastEvents; it is null until that method has run.
        /// </summary>
        public FrequencyType LastEvent { get { return m_LastEvent; } }

        FrequencyType m_LastEvent;
        public FrequencyType LastMaleEvent { get { return m_LastMaleEvent; } }

        FrequencyType m_LastMaleEvent;
        public FrequencyType LastFemaleEvent { get { return m_LastFemaleEvent; } }
        FrequencyType m_LastFemaleEvent;

        /// <summary>
        /// The steps must run in this order. validate sets the dataGood flags that
        /// MakeFrequencyTable reads. addLastEvent takes the age of the last row, so it needs a
        /// sorted table. calculateRisk carries counts forward row by row in ascending age.
        /// </summary>
        public FrequencyDataTableType(Population p, DemographyType d, string filename, DemoEnums.MoveSource InputFileType)
        {
            m_MaleFrequencyTable = new List<FrequencyType>();
            m_FemaleFrequencyTable = new List<FrequencyType>();
            m_UnkFrequencyTable = new List<FrequencyType>();
            m_MonoeciousFrequencyTable = new List<FrequencyType>();
            m_BirthsToUnknownAgeParents = new UnkAge();
            m_BirthsToUnknownAgeParents.who = new List<whoUnknownStru>();
            m_BirthsToUnknownAgeParents.OffspringWithAtLeastOneUnknownParent = new List<Individual>();
            m_MovesList = new List<move>();

            m_TotalEvents = 0;
            // This ratio is read once here, so every birth in this build uses the same sex split.
            probMale = d.DemoAssumptions.LifeTablePropBirthMale;
            probFemale = 1.0 - probMale;
            pop = p;
            demog = d;

            validate();

            // Besides filling the tables, this sets the demography object's IsMale, IsFemale and
            // IsMonoecious life-table flags that the blocks below test.
            MakeFrequencyTable();
            // Runs on each table whatever its flag, and for flagged tables after the sort at the
            // end of MakeFrequencyTable, so adjacent rows are compared in age order.
            addNextDayEvents(m_FemaleFrequencyTable);
            addNextDayEvents(m_MaleFrequencyTable);
            addNextDayEvents(m_MonoeciousFrequencyTable);

            // A table with no births, arrivals or alive-in counts is left without a terminal row
            // and without risk values.
            if (demog.IsMaleLifeTable)
            {
                // Sorted again because addNextDayEvents appends its new rows at the end of the
                // list.
                MaleFrequencyTable.Sort();
                // Must come after the sort so the terminal row is one day past the oldest age.
                addLastEvent(m_MaleFrequencyTable);
                calculateRisk(m_MaleFrequencyTable);
            }

            if (demog.IsFemaleLifeTable)
            {
                FemaleFrequencyTable.Sort();
                addLastEvent(m_FemaleFrequencyTable);
                calculateRisk(m_FemaleFrequencyTable);
            }

            if (demog.IsMonoeciousLifeTable)
            {
                MonoeciousFrequencyTable.Sort();
                addLastEvent(m_MonoeciousFrequencyTable);
                calculateRisk(m_MonoeciousFrequencyTable);
            }

            // Hermaphrodite matches neither the male nor the female filter in
            // CalculateNeonateMortalityByYear, so this call counts every individual.
            m_MaleNeonateMort = CalculateNeonateMortalityByYear(SexCode.Male);
            // Each of these calls also sets NeonateDeath on the individuals it classifies, so the
            // total pass, which comes last, leaves the final value on every qualifying individual.
            m_FemaleNeonateMort = CalculateNeonateMortalityByYear(SexCode.Female);
            m_TotalNeonateMort = CalculateNeonateMortalityByYear(SexCode.Hermaphrodite);
            // Reads m_MovesList, which MakeFrequencyTable has already filled, and adds to the two
            // date counters.
            getPropDatesEstToYear();

            // Runs after padding and terminal rows exist, so those rows are included;
            // GetLastEvents later reads each row's AreEvents.
            foreach (FrequencyType f in m_FemaleFrequencyTable)
                f.AreThereEvents();
            foreach (FrequencyType f in m_MaleFrequencyTable)
                f.AreThereEvents();
            foreach (FrequencyType f in m_MonoeciousFrequencyTable)
                f.AreThereEvents();
        }

        /// <summary>
        /// For each row where someone leaves the table at that age (alive out, died, left or LTF),
        /// adds an empty row for the next day if the following row is more than a day older.
        /// calculateRisk subtracts a row's exits from the row after it, so this gives the drop its
        /// own day. For example, rows at 100 (1 death) and 200 gain a row at 101. The added rows go
        /// at the end and have no exits, so they never trigger further additions. The last row is
        /// handled by addLastEvent instead.
        /// </summary>
        void addNextDayEvents(List<FrequencyType> fdt)
        {
            for (int i = 0; i < fdt.Count - 1; i++)
            {
                if ((fdt[i].AliveOut + fdt[i].Died + fdt[i].Left + fdt[i].LTF) > 0 &&
                      fdt[i + 1].Age > fdt[i].Age + 1)
                {
                    FrequencyType ft = new FrequencyType();
                    ft.Age = fdt[i].Age + 1;
                    ft.Sex = fdt[i].Sex;
                    fdt.Add(ft);
                }
            }
        }

        /// <summary>
        /// Returns true if any row has a positive total of alive-in, arrivals and births. Only
        /// entry counts are summed, so a table holding only reproduction or exit rows counts as
        /// having no data.
        /// </summary>
        bool checkForData(List<FrequencyType> freqTable)
        {
            double sum = 0;
            foreach (FrequencyType ft in freqTable)
            {
                sum = sum + ft.AliveIn + ft.Arrived + ft.Births;
            }
            if (sum > 0) return true;
            return false;
        }

        void extractMoves()
        {
            List<move> ml = new List<move>();
            foreach (Individual id in pop.IndividualListMaster)
            {
                foreach (move m in id.dMoves)
                {
                    ml.Add(m);
                }
            }
        }

        /// <summary>
        /// For every selected individual, marks each move good, then clears the flag for estimated
        /// in or out dates, for a missing or estimated birth date, or for dates that conflict. Only
        /// the conflict checks log warnings; moves rejected for estimated dates are dropped
        /// silently. The move is written back into the list at the end so the new flag is kept in
        /// the list, since the loop works on a local copy.
        /// </summary>
        void validate()
        {
            //Checks that moves are good, rejects if not
            for (int i = 0; i < pop.IndividualListMaster.Count; i++)
            {
                Individual id = pop.IndividualListMaster[i];

                // Counts only the moves of selected individuals; it is used as the record number
                // in warnings.
                int recordno = 0;
                for (int j = 0; j < id.dMoves.Count; j++)
                {
                    // Moves of unselected individuals are left untouched, so they keep any
                    // dataGood value they already had.
                    if (id.DemSelected) // Individual is included in analysis.
                    {
                        move m = id.dMoves[j];
                        recordno++;
                        m.dataGood = true;

                        //Do not use records with estimated dates
                        if (m.dateinEst.Type == DateEstTypes.Between ||
                            m.dateinEst.Type == DateEstTypes.Approximate)
                        {
                            m.dataGood = false;
                        }
                        if (m.dateoutEst.Type == DateEstTypes.Between ||
                            m.dateoutEst.Type == DateEstTypes.Approximate)
                        {
                            m.dataGood = false;
                        }
                        if (id != null)
                        {
                            // Year 1 is treated as "no date" throughout this class. Without an
                            // exact birth date no age can be computed, so every move of such an
                            // individual is rejected.
                            if (id.BirthDate.Year == 1 ||
                                id.DOBEst.Type == DateEstTypes.Approximate ||
                                id.DOBEst.Type == DateEstTypes.Between)
                            {
                                m.dataGood = false;
                            }
                        }
                        // The conflict checks run only on moves still marked good, so a move with
                        // estimated dates raises no warnings.
                        if (m.dataGood)
                        {
                            if (id.BirthDate.Year != 1 && m.datein < id.BirthDate)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date in earlier than DOB for record ");
                                m.dataGood = false;
                            }
                            if (id.DeathDate.Year != 1 && m.datein > id.DeathDate)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date in later than DOD");
                                m.dataGood = false;
                            }
                            if (m.datein > DateTime.Today)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date in is a future date");
                                m.dataGood = false;
                            }
                            // A date out in year 1 marks a move that is still open, so there is
                            // nothing to compare against.
                            if (m.dateout.Year != 1 && m.datein > m.dateout)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date in is later than date out");
                                m.dataGood = false;
                            }
                            if (id.BirthDate.Year != 1 && m.dateout.Year != 1 && m.dateout < id.BirthDate)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date out is earlier than birth date");
                                m.dataGood = false;
                            }
                            if (id.DeathDate.Year != 1 && m.dateout > id.DeathDate)
                            {
                                RecordErrors(DemoEnums.ErrorType.Warning, recordno, id.ID,
                                    "Date out is later than death date");
                                m.dataGood = false;
                            }
                        }

                        id.dMoves[j] = m;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the selected individuals, skipping IDs that start with "Mate". Every move goes
        /// into m_MovesList, and each good move with known in and out types and an exact birth date
        /// is staged in tempf. Births and parent credits go through processBirth, other entries are
        /// counted as arrivals, and the exit uses the move's own out type; addTempToFinal then
        /// merges the staged counts. The flags are reset at the start of each call, so allUnknowns
        /// ends true only when at least one individual had moves and no processed move came from a
        /// male or female. It stays false if no individual had moves.
        /// </summary>
        void MakeFrequencyTable()
        {
            bool malesexperienced = false;
            bool femalesexperienced = false;

            foreach (Individual id in pop.IndividualListMaster)
            {
                //Mates don't have moves, and if any moves are missing don't process

                if (!id.ID.StartsWith("Mate") && id.DemSelected)
                {
                    moveRecord = 0;
                    if (id.dMoves.Count != 0)
                    {
                        foreach (move m in id.dMoves)
                        {
                            // Every move is listed, including those failing later checks, so
                            // getPropDatesEstToYear also counts dates from rejected moves.
                            m_MovesList.Add(m);
                            moveRecord++;
                            if (m.dataGood)
                            {
                                // Replaced for each good move; the In, Out and Repro parts all
                                // start empty before this move's counts are added.
                                tempf = new TemporaryFreqs();
                                //At this point we should have all current moves
                                tempf.goodMoveData = true;
                                tempf.femaleIn = new FreqPlusQuality();
                                tempf.femaleIn.f = new FrequencyType(); tempf.femaleIn.f.Sex = SexCode.Female;
                                tempf.femaleOut = new FreqPlusQuality();
                                tempf.femaleOut.f = new FrequencyType(); tempf.femaleOut.f.Sex = SexCode.Female;
                                tempf.femaleRepro = new List<FreqPlusQuality>();

                                tempf.maleIn = new FreqPlusQuality();
                                tempf.maleIn.f = new FrequencyType(); tempf.maleIn.f.Sex = SexCode.Male;
                                tempf.maleOut = new FreqPlusQuality();
                                tempf.maleOut.f = new FrequencyType(); tempf.maleOut.f.Sex = SexCode.Male;
                                tempf.maleRepro = new List<FreqPlusQuality>();

                                tempf.monoeciousIn = new FreqPlusQuality();
                                tempf.monoeciousIn.f = new FrequencyType(); tempf.monoeciousIn.f.Sex = SexCode.Hermaphrodite;
                                tempf.monoeciousOut = new FreqPlusQuality();
                                tempf.monoeciousOut.f = new FrequencyType(); tempf.monoeciousOut.f.Sex = SexCode.Hermaphrodite;
                                tempf.monoeciousRepro = new List<FreqPlusQuality>();

                                //get the move info.....
                                if (id.BirthDate.Year != 1 && id.DOBEst.Type != DateEstTypes.Approximate && id.DOBEst.Type != DateEstTypes.Between)
                                {
                                    // An unknown in or out type rejects the whole move, not just
                                    // that half of it.
                                    if (m.typein == MoveType.Unknown || m.typeout == MoveType.Unknown)
                                    {
                                        RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, id.ID,
                                            "In or Out Type unknown - Move ignored");
                                    }
                                    else
                                    {
                                        SexCode s = id.Sex;
                                        if (s == SexCode.Male) malesexperienced = true;
                                        if (s == SexCode.Female) femalesexperienced = true;

                                        // Ages are whole days from birth; for example, entering 30
                                        // days after birth gives agein 30.
                                        int agein = getage(id.BirthDate, m.datein);
                                        int ageout;

                                        // When estimated, put the move-out date to the analysis date;
                                        // currently the analysis date is always today's date
                                        if (m.dateout.Year == 1)
                                            ageout = getage(id.BirthDate, pop.AnalysisDate);
                                        else
                                            ageout = getage(id.BirthDate, m.dateout);

                                        // getage returns the absolute difference between two
                                        // dates, so a negative value here only means a date was
                                        // missing (year 1).
                                        if (agein < 0 || ageout < 0)
                                        {
                                            RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, id.ID,
                                                "Age in or Age out negative - Move Ignored");
                                        }
                                        else
                                        {
                                            //First deal with births
                                            if (m.typein == MoveType.Birth)
                                            {
                                                // Only a Birth entry goes through processBirth.
                                                // Every other entry type, AliveIn included, is
                                                // counted as an arrival because MoveType.Import is
                                                // passed below.
                                                processBirth(id, m, agein);
                                            }
                                            else
                                            {
                                                incrementFrequency(tempf.maleIn.f, tempf.femaleIn.f, tempf.monoeciousIn.f, MoveType.Import, id, agein);
                                            }

                                            // When processBirth rejects the birth, the already
                                            // staged entry counts are discarded with the rest of
                                            // tempf, because addTempToFinal is not reached.
                                            if (tempf.goodMoveData == false)
                                            {
                                                RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, id.ID,
                                                    "Birth Processing failed - Move event ignored");
                                            }
                                            else
                                            {
                                                // The exit is counted at the age of exit with the
                                                // move's real out type, so one move adds to two
                                                // rows: its entry age and its exit age.
                                                incrementFrequency(tempf.maleOut.f, tempf.femaleOut.f, tempf.monoeciousOut.f, m.typeout, id, ageout);
                                                addTempToFinal();
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        // The two flags are never reset inside the loop, so once any male or
                        // female move has been processed, this stays false for all later
                        // individuals.
                        if (malesexperienced == false && femalesexperienced == false) allUnknowns = true;
                        else allUnknowns = false;
                    }
                }
            }

            //check if more than one event of no data
            demog.IsFemaleLifeTable = checkForData(m_FemaleFrequencyTable);
            // These results overwrite the demography object's life-table flags, and the
            // constructor uses them to decide which tables to pad and cumulate.
            demog.IsMaleLifeTable = checkForData(m_MaleFrequencyTable);
            demog.IsMonoeciousLifeTable = checkForData(m_MonoeciousFrequencyTable);

            //sort in day order
            if (demog.IsMaleLifeTable)
                MaleFrequencyTable.Sort();
            if (demog.IsFemaleLifeTable)
                FemaleFrequencyTable.Sort();
            if (demog.IsMonoeciousLifeTable)
                MonoeciousFrequencyTable.Sort();
        }

        /// <summary>
        /// Appends an empty row one day past the last row's age so that calculateRisk has a place
        /// to subtract the exits of the oldest age. The list must be non-empty and sorted. The new
        /// row's Sex is left unset.
        /// </summary>
        void addLastEvent(List<FrequencyType> lft)
        {
            FrequencyType ft = new FrequencyType();
            int age = lft[lft.Count - 1].Age + 1;
            ft.Age = age;
            lft.Add(ft);
        }

        // Loop through all subsequent age entries
        void calculateRisk(List<FrequencyType> ft)
        {
            // The first row's risk is just its own entries; for example, 2 births at age 0 give a
            // risk of 2.
            ft[0].Risk = ft[0].Births + ft[0].AliveIn + ft[0].Arrived;
            foreach (FrequencyType.WhoContributed w in ft[0].WhoBorn)
                ft[0].WhoRisk.Add(w);
            foreach (FrequencyType.WhoContributed w in ft[0].WhoAliveIn)
                ft[0].WhoRisk.Add(w);
            foreach (FrequencyType.WhoContributed w in ft[0].WhoArrived)
                ft[0].WhoRisk.Add(w);

            // Risk[i] = Risk[i-1] + entries at row i - exits at row i-1. For example, with 2
            // births at age 0 and 1 death at age 30, the risk is 2 at ages 0 and 30 and 1 at the
            // padded row for age 31.
            for (int i = 1; i < ft.Count; i++)
            {
                ft[i].Risk = ft[i - 1].Risk + ft[i].Births + ft[i].AliveIn + ft[i].Arrived
                    - ft[i - 1].Left - ft[i - 1].AliveOut - ft[i - 1].LTF - ft[i - 1].Died;

                // WhoRisk follows the same recurrence: copy the previous row's list, add this
                // row's entrants, then remove the previous row's leavers.
                foreach (FrequencyType.WhoContributed w in ft[i - 1].WhoRisk)
                    ft[i].WhoRisk.Add(w);
                foreach (FrequencyType.WhoContributed w in ft[i].WhoBorn )
                    ft[i].WhoRisk.Add(w);
                foreach (FrequencyType.WhoContributed w in ft[i].WhoAliveIn)
                    ft[i].WhoRisk.Add(w);
                foreach (FrequencyType.WhoContributed w in ft[i].WhoArrived)
                    ft[i].WhoRisk.Add(w);

                removeWhoContributedfromRisk(ft[i].WhoRisk, ft[i - 1].WhoLeft);
                removeWhoContributedfromRisk(ft[i].WhoRisk, ft[i - 1].WhoAliveOut);
                removeWhoContributedfromRisk(ft[i].WhoRisk, ft[i - 1].WhoLTF);
                removeWhoContributedfromRisk(ft[i].WhoRisk, ft[i - 1].WhoDied);
            }
        }

        /// <summary>
        /// For each exit record, removes the first at-risk record with the same individual ID and
        /// stops. If no record matches, nothing is removed. An individual with several stays loses
        /// one record per exit.
        /// </summary>
        void removeWhoContributedfromRisk(List<FrequencyType.WhoContributed> whoRisk, List<FrequencyType.WhoContributed> whoList)
        {
            foreach (FrequencyType.WhoContributed wel  in whoList)
            {
                string idel = wel.id.ID;
                for( int i = 0; i < whoRisk.Count; i++)
                {
                    if (whoRisk[i].id.ID == idel)
                    {
                        whoRisk.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one event for one individual to the male, female and monoecious entries. Males go
        /// wholly to the male entry and females wholly to the female entry. Any other sex is split
        /// using PropUnknownSexMale; for example, 0.3 adds 0.3 to male and 0.7 to female. The
        /// monoecious entry always gets 1.0, but only in monoecious mode. All three entries take
        /// the given age, and the individual is recorded in the matching contributor list of each
        /// entry.
        /// </summary>
        private void incrementFrequency( FrequencyType fm, FrequencyType ff, FrequencyType fmono, MoveType moveType, Individual id, int age)
        {
            List<FrequencyType.WhoContributed> whoM = new List<FrequencyType.WhoContributed>();
            List<FrequencyType.WhoContributed> whoF = new List<FrequencyType.WhoContributed>();
            List<FrequencyType.WhoContributed> whoMono = new List<FrequencyType.WhoContributed>();

            if (id.Sex == SexCode.Male)
            {
                propM = 1.0;
                propF = 0.0;
            }
            else if (id.Sex == SexCode.Female)
            {
                propM = 0.0;
                propF = 1.0;
            }
            else
            {
                propM = demog.DemoAssumptions.PropUnknownSexMale;
                propF = (1 - propM);
            }

            //These may be added later - other areas should probably go out with a warning
            // that there was an attempt to alter frequencies - or should just adding to age...
            fm.Age = age;
            ff.Age = age;
            // Outside monoecious mode the monoecious entry keeps the age it was built with.
            if ( demog.IsMonoeciousDemography)
                fmono.Age = age;

            // Export, RightExit, Release and Lost all count as Left, and Import, Capture, Found
            // and LeftEntry all count as Arrived. No case here adds to LTF.
            switch (moveType)
            {
                case MoveType.Birth:
                    if(propM > 0.0) fm.Births  += propM;
                    if(propF > 0.0) ff.Births += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.Births += 1.0;
                    whoM = fm.WhoBorn;
                    whoF = ff.WhoBorn;
                    whoMono = fmono.WhoBorn;
                    break;
                case MoveType.AliveOut:
                    if(propM > 0.0) fm.AliveOut += propM;
                    if (propF > 0.0) ff.AliveOut += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.AliveOut += 1.0;
                    whoM = fm.WhoAliveOut;
                    whoF = ff.WhoAliveOut;
                    whoMono = fmono.WhoAliveOut;
                    break;
                case MoveType.Death:
                    if(propM > 0.0) fm.Died  += propM;
                    if(propF > 0.0) ff.Died  += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.Died += 1.0;
                    whoM = fm.WhoDied;
                    whoF = ff.WhoDied;
                    whoMono = fmono.WhoDied;
                    break;
                case MoveType.Export:
                case MoveType.RightExit:
                case MoveType.Release:
                case MoveType.Lost:
                    if(propM > 0.0) fm.Left   += propM;
                    if(propF > 0.0) ff.Left   += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.Left += 1.0;
                    whoM = fm.WhoLeft;
                    whoF = ff.WhoLeft;
                    whoMono = fmono.WhoLeft;
                    break;
                case MoveType.Import:
                case MoveType.Capture:
                case MoveType.Found:
                case MoveType.LeftEntry:
                    if(propM > 0.0) fm.Arrived+= propM;
                    if(propF > 0.0) ff.Arrived += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.Arrived += 1.0;
                    whoM = fm.WhoArrived;
                    whoF = ff.WhoArrived;
                    whoMono = fmono.WhoArrived;
                    break;
                case MoveType.AliveIn:
                    if(propM > 0.0) fm.AliveIn += propM;
                    if(propF > 0.0) ff.AliveIn += propF;

                    if (demog.IsMonoeciousDemography)
                        fmono.AliveIn += 1.0;
                    whoM = fm.WhoAliveIn;
                    whoF = ff.WhoAliveIn;
                    whoMono = fmono.WhoAliveIn;
                    break;
                // The warning is logged and zero is added, but the calls below still list the
                // individual in WhoLeft with their full share. As a result, calculateRisk removes
                // them from the next row's WhoRisk even though the Left count is unchanged.
                default:
                    RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, id.ID,
                        "Move event not one of the standards");
                    fm.Left += 0.0;
                    ff.Left += 0.0;
                    if (demog.IsMonoeciousDemography)
                        fmono.Left += 0.0;
                    whoM = fm.WhoLeft;
                    whoF = ff.WhoLeft;
                    whoMono = fmono.WhoLeft;
                    break;
            }

            // Zero shares are skipped by AddWhoContributed, so a male is not listed in the female
            // lists and a female is not listed in the male lists.
            AddWhoContributed(whoM, id, propM);
            AddWhoContributed(whoF, id, propF);
            if (demog.IsMonoeciousDemography)
                AddWhoContributed(whoMono, id, 1.0);

        }

        /// <summary>
        /// Validates a birth entry and credits the parents. The repro lists are replaced first so
        /// only this birth's parents are staged. Age must be 0 days and the date in must equal the
        /// birth date exactly. Because getage truncates to whole days, the second check can still
        /// fail when the two differ only by time of day. On success the birth is counted and sire
        /// and dam are credited separately through dealWithParents.
        /// </summary>
        private void processBirth(Individual i, move m, int age)
        {
            tempf.femaleRepro = new List<FreqPlusQuality>();
            tempf.maleRepro = new List<FreqPlusQuality>();
            tempf.monoeciousRepro  = new List<FreqPlusQuality>();

            //Two sanity checks (should never need)
            if (age != 0)
            {
                RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, i.ID,
                    "Birth event, but DOB in Individual different than Date In - Event ignored");
                tempf.goodMoveData = false;
                return;
            }
            // These ages are set before the date check, but on failure goodMoveData stops them
            // from being merged.
            tempf.femaleIn.f.Age = age;
            tempf.maleIn.f.Age = age;
            if (demog.IsMonoeciousDemography)
                tempf.monoeciousIn.f.Age = age;

            if (m.datein != i.BirthDate)
            {
                RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, i.ID,
                    "On birth event, Date In not the same as Birthdate - event ignored");
                tempf.goodMoveData = false;
                return;
            }

            incrementFrequency(tempf.maleIn.f, tempf.femaleIn.f, tempf.monoeciousIn.f, MoveType.Birth, i, age);
            // Counted once per accepted birth, whatever the offspring's sex split.
            NTotalBirths++;

            dealWithParents(SexCode.Male, i.Sire, i.SireCode, i.SireProb, i);
            dealWithParents(SexCode.Female, i.Dam, i.DamCode, i.DamProb, i);
        }

        /// <summary>
        /// Credits one parent role according to the MultParents assumption. offspringProb is the
        /// share used when the credit goes to the unknown tally: probMale for a sire, probFemale
        /// for a dam, or 1.0 in monoecious mode. Known parents get their listed probabilities
        /// through processParent instead. props[i] is read alongside parents[i], so the two lists
        /// must be the same length.
        /// </summary>
        void dealWithParents(SexCode sex, List<Individual> parents, ParentCode code, List<double> props, Individual m)
        {
            double offspringProb;

            if (demog.IsMonoeciousDemography)
                offspringProb = 1.0;
            else if (sex == SexCode.Male)
                offspringProb = probMale;
            else
                offspringProb = probFemale;

            ProbAssumptions multipleParents = demog.DemoAssumptions.MultParents;

            switch (multipleParents)
            {
                // Only a single listed parent is used, with its own probability. No parent or
                // several parents send the whole credit to the unknown tally as "Omitted".
                case ProbAssumptions.OmitUncertain:
                    //Ignore if more than one parent and if unknown
                    if (parents.Count == 0 || parents.Count > 1)
                    {
                        AddUnknown(m, "Omitted", sex, offspringProb);
                        return;
                    }
                    processParent(sex, parents[0], props[0], m);
                    break;
                // Picks the candidate with the highest probability. Because the comparison is
                // strict, ties keep the first candidate. If every probability is zero or below, no
                // candidate is picked and the credit goes to the unknown tally with a warning.
                case ProbAssumptions.LikelyParents:
                    //Find most likely true parent
                    if (code == ParentCode.UNK || parents.Count == 0)
                    {
                        AddUnknown(m, "Unk", sex, offspringProb);
                        return;
                    }
                    double max = 0; double cum = 0;
                    int maxindex = -1;
                    for (int i = 0; i < parents.Count; i++)
                    {
                        cum = cum + props[i];
                        if (props[i] > max)
                        {
                            maxindex = i;
                            max = props[i];
                        }
                    }

                    //Add to Unknown if no parent found
                    if (maxindex < 0)
                    {
                        string type;
                        if (sex == SexCode.Male) type = "sire";
                        else type = "dam";
                        RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, m.ID,
                            "Failure to find most likely " + type + ": Assume UNK parent");
                        AddUnknown(m, "Unk", sex, offspringProb);
                        return;
                    }

                    //Add to unknown if n < Sa* (1- p) (i.e., it could have been >1, but couldn't tell*/
                    if (cum < 1 && max <= 1.0 - cum)
                    {
                        AddUnknown(m, "Unk", sex, offspringProb);
                        return;
                    }
                    processParent(sex, parents[maxindex], props[maxindex], m);
                    break;
                // Each candidate is credited with its own probability. Any remainder when the
                // probabilities total less than 1 is not added to the unknown tally.
                case ProbAssumptions.ProbParents:
                    if (code == ParentCode.UNK || parents.Count == 0)
                    {
                        AddUnknown(m, "Unk", sex, offspringProb);
                        return;
                    }
                    for (int i = 0; i < parents.Count; i++)
                    {
                        processParent(sex, parents[i], props[i], m);
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds one parent's reproduction credit to this birth's staged lists. A null parent goes
        /// to the unknown tally at the full prop. A parent without an exact birth date also goes
        /// there, but scaled by the sex ratio (or 1.0 in monoecious mode); for example, prop 1 with
        /// probMale 0.52 credits 0.52 to the sire tally. Otherwise the parent's age in days at the
        /// offspring's birth decides the row.
        /// </summary>
        void processParent(SexCode sex, Individual parent, double prop, Individual me)
        {
            // as wrote doesn't check if Parent exists in frequency table
            if(parent == null)
            {
                RecordErrors(DemoEnums.ErrorType.Warning, moveRecord, me.ID,
"Parent comes in as null - treated as UNK");
                AddUnknown(me, "None", sex, prop);
                return;
            }

            if (parent.BirthDate.Year == 1 ||
                parent.DOBEst.Type == DateEstTypes.Approximate ||
                parent.DOBEst.Type == DateEstTypes.Between)
            {
                AddUnknown(me, parent.ID, sex, prop * (demog.IsMonoeciousDemography ? 1.0 : (sex == SexCode.Male ? probMale : probFemale)));
                return;
            }

            // This age places the credit in the parent's table at the parent's own age, not the
            // offspring's.
            int age = getage(parent.BirthDate, me.BirthDate);

            fmale = new FreqPlusQuality();
            ffemale = new FreqPlusQuality();
            fmonoecious = new FreqPlusQuality();

            fmale.f = new FrequencyType();
            ffemale.f = new FrequencyType();
            fmonoecious.f = new FrequencyType();

            fmale.f.Age = age;
            ffemale.f.Age = age;
            fmonoecious.f.Age = age;


            fmale.gooddata = true;
            ffemale.gooddata = true;
            fmonoecious.gooddata = true;

            if (demog.IsMonoeciousDemography)
            {
                //Only half counted here as FORCED to be zero in LT
                fmonoecious.f.Reproduced += prop * 0.5;
                // The contributor record keeps the full prop while the count above gets half; for
                // example, prop 1 adds 0.5 to Reproduced but lists howmuch 1.
                AddWhoContributed(fmonoecious.f.WhoReproduced, me, prop, parent);
            }
            else if (demog.DemoAssumptions.SexOfBirths == DemoEnums.AssigningSexToBirths.UseActualSex)
            {
                if (sex == SexCode.Male)
                {
                    fmale.f.Reproduced += prop;
                    AddWhoContributed(fmale.f.WhoReproduced, me, prop, parent);
                }
                else
                {
                    ffemale.f.Reproduced += prop;
                    AddWhoContributed(ffemale.f.WhoReproduced, me, prop, parent);
                }
            }
            else
            {
                if (sex == SexCode.Male)
                {
                    fmale.f.Reproduced += prop * probMale;
                    AddWhoContributed(fmale.f.WhoReproduced, me, prop * probMale, parent);
                }
                else
                {
                    ffemale.f.Reproduced += prop * probFemale;
                    AddWhoContributed(ffemale.f.WhoReproduced, me, prop * probFemale, parent);
                }
            }
            // Both the male and the female entry are staged whichever parent this is. The other
            // one carries zero reproduction but still causes addTempToFinal to create a row at
            // that age in the other sex's table if none exists.
            tempf.femaleRepro.Add(ffemale); tempf.maleRepro.Add(fmale);
            if (demog.IsMonoeciousDemography)
                tempf.monoeciousRepro.Add(fmonoecious);

        }

        /// <summary>
        /// An exact-zero share adds no record, so contributor lists hold only individuals who
        /// actually add to that count.
        /// </summary>
        void AddWhoContributed(List<FrequencyType.WhoContributed> who, Individual id, double prop)
        {
            if (prop == 0) return;
            FrequencyType.WhoContributed wc = new FrequencyType.WhoContributed();
            wc.id = id; wc.howmuch = prop;
            who.Add(wc);
        }

        /// <summary>
        /// The same as above but also records the parent, which is used for reproduction credits so
        /// the offspring and parent can both be listed.
        /// </summary>
        void AddWhoContributed(List<FrequencyType.WhoContributed> who, Individual id, double prop, Individual parent)
        {
            if (prop == 0) return;
            FrequencyType.WhoContributed wc = new FrequencyType.WhoContributed();
            wc.id = id; wc.howmuch = prop;
            wc.parent = parent;
            who.Add(wc);
        }

        /// <summary>
        /// Adds the share to the sire, dam or monoecious total. Monoecious mode overrides the sex,
        /// so there every credit goes to monoNRepro. A record is kept for each credit, and the
        /// offspring is added to the offspring list only if not already there, using a linear
        /// search.
        /// </summary>
        void AddUnknown(Individual me, string parent, SexCode sex, double prop)
        {
            //Add to the number of unknown parents
            if (demog.IsMonoeciousDemography)
                m_BirthsToUnknownAgeParents.monoNRepro += prop;
            else if (sex == SexCode.Male)
                m_BirthsToUnknownAgeParents.sireNRepro += prop;
            else
                m_BirthsToUnknownAgeParents.damNRepro += prop;

            whoUnknownStru w = new whoUnknownStru();
            //Could try and add yearofbirthNrepro of the unknown parent;
            w.id = me;
            if (parent != null) w.ParentID = parent;
            w.parentSex = sex;
            w.prop = prop;
            m_BirthsToUnknownAgeParents.who.Add(w);
            if (!m_BirthsToUnknownAgeParents.OffspringWithAtLeastOneUnknownParent.Contains(me))
                m_BirthsToUnknownAgeParents.OffspringWithAtLeastOneUnknownParent.Add(me);
        }

        /// <summary>
        /// Returns the index of the row for this age, appending an empty row first if there is
        /// none. The table is chosen by mode and sex: monoecious mode always uses the monoecious
        /// table, and a sex other than male or female falls to the UNK table. The search is linear,
        /// so each call costs the table's length.
        /// </summary>
        int ageExists(int age, SexCode sex)
        {
            int i;
            List<FrequencyType> ft;
            if (demog.IsMonoeciousDemography) ft = MonoeciousFrequencyTable;
            else if (sex == SexCode.Male) ft = MaleFrequencyTable;
            else if (sex == SexCode.Female) ft = FemaleFrequencyTable;
            else ft = UNKFrequencyTable;

            for (i = 0; i < ft.Count; i++)
            {
                if (ft[i].Age == age) return i;
            }
            FrequencyType newage = new FrequencyType();
            newage.Age = age;
            ft.Add(newage);
            return ft.Count - 1;
        }

        /// <summary>
        /// Days between two dates in either order, truncated to whole days; for example, dates 400
        /// days apart give 400 whichever comes first. Returns -1 when either date is missing (year
        /// 1).
        /// </summary>
        int getage(DateTime s, DateTime e)
        {
            if (s.Year == 1 || e.Year == 1) return -1;
            if (e > s)
                return ((e - s).Days);
            else
                return ((s - e).Days);
        }

        //the temporary values get messed up - this is the routing back to pop Tables...
        void addTempToFinal()
        {
            int index;

            // In monoecious mode only the monoecious entries are merged; otherwise only male and
            // female ones are, so the unused sex tables receive nothing from this move.
            if (demog.IsMonoeciousDemography)
            {
                // The In row and the Out row of a move can be the same age, in which case
                // ageExists returns the same row and both sets of counts add into it.
                if (tempf.monoeciousIn.f.Age >= 0)
                {
                    index = ageExists(tempf.monoeciousIn.f.Age, SexCode.Hermaphrodite);
                    add(tempf.monoeciousIn, m_MonoeciousFrequencyTable[index]);
                }
                if (tempf.monoeciousOut.f.Age >= 0)
                {
                    index = ageExists(tempf.monoeciousOut.f.Age, SexCode.Hermaphrodite);
                    add(tempf.monoeciousOut, m_MonoeciousFrequencyTable[index]);
                }
                if (tempf.monoeciousRepro.Count > 0)
                {
                    foreach (FreqPlusQuality a in tempf.monoeciousRepro)
                    {
                        if (a.gooddata)
                        {
                            index = ageExists(a.f.Age, SexCode.Hermaphrodite);
                            add(a, m_MonoeciousFrequencyTable[index]);
                        }
                    }
                }
            }
            else
            {
                if (tempf.femaleIn.f.Age >= 0)
                {
                    index = ageExists(tempf.femaleIn.f.Age, SexCode.Female);
                    add(tempf.femaleIn, m_FemaleFrequencyTable[index]);
                }
                if (tempf.femaleOut.f.Age >= 0)
                {
                    index = ageExists(tempf.femaleOut.f.Age, SexCode.Female);
                    add(tempf.femaleOut, m_FemaleFrequencyTable[index]);
                }
                if (tempf.maleIn.f.Age >= 0)
                {
                    index = ageExists(tempf.maleIn.f.Age, SexCode.Male);
                    add(tempf.maleIn, m_MaleFrequencyTable[index]);
                }
                if (tempf.maleOut.f.Age >= 0)
                {
                    index = ageExists(tempf.maleOut.f.Age, SexCode.Male);
                    add(tempf.maleOut, m_MaleFrequencyTable[index]);
                }
                if (tempf.femaleRepro.Count > 0)
                {
                    foreach (FreqPlusQuality a in tempf.femaleRepro)
                    {
                        if (a.gooddata)
                        {
                            index = ageExists(a.f.Age, SexCode.Female);
                            add(a, m_FemaleFrequencyTable[index]);
                        }
                    }
                }
                if (tempf.maleRepro.Count > 0)
                {
                    foreach (FreqPlusQuality a in tempf.maleRepro)
                    {
                        if (a.gooddata)
                        {
                            index = ageExists(a.f.Age, SexCode.Male);
                            add(a, m_MaleFrequencyTable[index]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a staged entry's counts into a table row and copies each contributor record as a
        /// new object, so the row does not share records with the staged entry. Age and Sex are
        /// overwritten with the staged values. Risk and WhoRisk are not touched here; calculateRisk
        /// fills them after all merges. Only reproduction records carry the parent across.
        /// </summary>
        void add(FreqPlusQuality t, FrequencyType m)
        {
            m.Age = t.f.Age;
            m.Sex = t.f.Sex;
            m.AliveIn += t.f.AliveIn;
            m.AliveOut += t.f.AliveOut;
            m.Arrived += t.f.Arrived;
            m.Births += t.f.Births;
            m.Died += t.f.Died;
            m.Left += t.f.Left;
            m.LTF += t.f.LTF;
            m.Reproduced += t.f.Reproduced;

            foreach (FrequencyType.WhoContributed a in t.f.WhoAliveIn)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.howmuch = a.howmuch;
                m.WhoAliveIn.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoAliveOut)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.howmuch = a.howmuch;
                m.WhoAliveOut.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoArrived)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.howmuch = a.howmuch;
                m.WhoArrived.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoDied)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.howmuch = a.howmuch;
                wcnew.id = a.id;

                m.WhoDied.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoLeft)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.howmuch = a.howmuch;
                m.WhoLeft.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoLTF)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.howmuch = a.howmuch;
                wcnew.id = a.id;
                m.WhoLTF.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoBorn)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.howmuch = a.howmuch;
                m.WhoBorn.Add(wcnew);
            }
            foreach (FrequencyType.WhoContributed a in t.f.WhoReproduced)
            {
                FrequencyType.WhoContributed wcnew = new FrequencyType.WhoContributed();
                wcnew.id = a.id;
                wcnew.parent = a.parent;
                wcnew.howmuch = a.howmuch;
                m.WhoReproduced.Add(wcnew);
            }
        }

        /// <summary>
        /// Warnings are logged to the demography object under "Frequency Tables", with the message
        /// prefixed by "ID: " and the individual's ID.
        /// </summary>
        void RecordErrors(DemoEnums.ErrorType type, int recNo, string ID, string message)
        {
            string mess = "ID: " + ID + " " + message;
            demog.AddError(type, "Frequency Tables", mess);
        }

        /// <summary>
        /// Writes one file per non-empty table into WorkingFolder, but only when detailed output is
        /// on. The file name is appended directly to WorkingFolder, so that path must end with a
        /// separator. Fields are separated by "; ". Any failure while writing is rethrown as an
        /// Exception whose message is the key shown.
        /// </summary>
        public void writeFreqToCSV()
        {
            if (demog.DemoAssumptions.IsDetailedOutput == false) return;
            string st;
            TextWriter writer;
            string delim = "; ";
            // Counts are written with three decimals, so for example 0.5 becomes 0.500.
            string sixPoint = "0.000";
            for(int i =0; i <= 3; i++ )
            {
                string filename;
                List<FrequencyType> ft;

                if (i == 0)
                {
                    filename = demog.WorkingFolder + "Male Frequency Data.csv";
                    ft = m_MaleFrequencyTable;
                }
                else if (i == 1)
                {
                    filename = demog.WorkingFolder + "Female Frequency Data.csv";
                    ft = m_FemaleFrequencyTable;
                }
                else if (i == 2)
                {
                    filename = demog.WorkingFolder + "Unk Sex Frequency Data.csv";
                    ft = m_UnkFrequencyTable;
                }
                else
                {
                    filename = demog.WorkingFolder + "Demography Frequency Data.csv";
                    ft = m_MonoeciousFrequencyTable;
                }
                if (ft.Count > 0)
                {
                    try
                    {
                        writer = new StreamWriter(filename);
                        st = "Age; Age yrs; AliveIn; AliveOut; Born; Arrived; Died; Left; LTF; Reproduced; Risk; Who";
                        writer.WriteLine(st);
                        foreach (FrequencyType f in ft)
                        {
                            st = f.Age.ToString() + delim;
                            // Age in years uses 365-day years; for example, 730 days becomes 2.00.
                            double t = f.Age / 365.0;
                            st = st + t.ToString("0.00") + delim;
                            st = st + f.AliveIn.ToString(sixPoint) + delim;
                            st = st + f.AliveOut.ToString(sixPoint) + delim;
                            st = st + f.Births.ToString(sixPoint) + delim;
                            st = st + f.Arrived.ToString(sixPoint) + delim;
                            st = st + f.Died.ToString(sixPoint) + delim;
                            st = st + f.Left.ToString(sixPoint) + delim;
                            st = st + f.LTF.ToString(sixPoint) + delim;
                            st = st + f.Reproduced.ToString(sixPoint) + delim;
                            st = st + f.Risk.ToString(sixPoint) + delim;
                            st = st + f.GetAllWhoContributed();
                            writer.WriteLine(st);
                        }
                        writer.Close();
                    }
                    catch
                    {
                        throw new Exception("Demography.WriteFrequencyFailed");
                    }
                }
            }
        }

        /// <summary>
        /// Written only with detailed output and when at least one unknown-parent credit exists.
        /// The two totals come first, then one line per credit with the share to four decimals and
        /// the parent ID or label.
        /// </summary>
        public void writeBornToUnknownAgeParentToCSV()
        {
            if (demog.DemoAssumptions.IsDetailedOutput == false) return;
            //Don't write out if no one had an unknown parent
            if (m_BirthsToUnknownAgeParents.who.Count == 0) return;

            string st;
            string delim = "; ";

            TextWriter writer;
            string filename = demog.WorkingFolder + "Births To Unknown Parents.csv";
            try
            {
                writer = new StreamWriter(filename);
                st = "Total Reproduction to Unknown or Unknown Aged Sires = " + m_BirthsToUnknownAgeParents.sireNRepro.ToString("0.00");
                writer.WriteLine(st);
                st = "Total Reproduction to Unknown or Unknown Aged Dams = " + m_BirthsToUnknownAgeParents.damNRepro.ToString("0.00");
                writer.WriteLine(st);
                st = "Offspring; How much; From which parent"; writer.WriteLine(st);

                foreach (whoUnknownStru wh in m_BirthsToUnknownAgeParents.who)
                {
                    st = wh.id.ID + delim + wh.prop.ToString("0.0000") + delim + wh.ParentID;
                    writer.WriteLine(st);
                }
                writer.Close();
            }
            catch
            {
                throw new Exception("Demography.WriteUnknownBirthsFailed");
            }
        }

        /// <summary>
        /// Writes every move of every individual in the master list, selected or not, along with
        /// its dataGood flag. Ages come from getage, so a missing date shows as -1.
        /// </summary>
        public void WriteMovesCSV(string filename)
        {
            if (demog.DemoAssumptions.IsDetailedOutput == false) return;
            filename = demog.WorkingFolder + filename;
            TextWriter writer;
            try
            {
                writer = new StreamWriter(filename);
            }
            catch
            {
                throw new Exception("Demography.MovesWriteFailure");
            }
            string st = "";
            string delim = "; ";
            st = "ID; DataGood?; Sex; Dob; DobEst; DOD; DODEst; DateIn; DateInEst; AgeIn; InType; DateOut; DateOutEst; AgeOut; OutType";
            writer.WriteLine(st);
            foreach (Individual id in pop.IndividualListMaster)
            {
                foreach (move m in id.dMoves)
                {
                    st = id.ID + delim;
                    st = st + m.dataGood.ToString() + delim;
                    st = st + id.Sex.ToString() + delim;
                    st = st + id.BirthDate.ToShortDateString() + delim;
                    st = st + id.DOBEst.Type.ToString() + delim;
                    st = st + id.DeathDate.ToShortDateString() + delim;
                    st = st + id.DODEst.Type.ToString() + delim;
                    st = st + m.datein.ToShortDateString() + delim;
                    st = st + m.dateinEst.DisplayAs + delim;
                    st = st + getage(id.BirthDate, m.datein).ToString() + delim;
                    st = st + m.typein.ToString() + delim;
                    st = st + m.dateout.ToShortDateString() + delim;
                    st = st + m.dateoutEst.DisplayAs + delim;
                    st = st + getage(id.BirthDate, m.dateout).ToString() + delim;
                    st = st + m.typeout.ToString();
                    writer.WriteLine(st);
                }
            }
            writer.Close();
        }

        /// <summary>
        /// Classifies each individual whose first DemMoves record is a birth with exact-enough
        /// dates, grouping them by birth year. Died means a death sooner than EarlyMortDays after
        /// birth; Lived means the individual was still present at or after that point. A departure
        /// before it gives Excluded, since survival cannot be known. risk counts Died plus Lived
        /// and lived counts Lived. Male and Female filter by sex; any other code includes everyone.
        /// </summary>
        public List<NeonateMortality> CalculateNeonateMortalityByYear(SexCode sex)
        {
            bool writeFile = demog.DemoAssumptions.IsDetailedOutput;
            List<NeonateMortality> ImmMort = new List<NeonateMortality>();
            int neomortdays = demog.DemoAssumptions.EarlyMortDays;

            int days = 0;
            int year = 0;
            int index = 0;
            List<double> risks = new List<double>();
            PMxCoreData.NeonatalMort mort;

            string st = "";
            string delim = "; ";
            string NL = "\r\n";
            // This file is opened on every call, even when detailed output is off, and each call
            // overwrites the last. Only the final call's content is kept, which is the total
            // (Hermaphrodite) pass.
            TextWriter writer = new StreamWriter(demog.WorkingFolder + "Neonate Mort Data.dat");
            if (writeFile)
            {
                writer.WriteLine("Gan; DOB; DOBEst; TO; Datein; DateInEst; Intype; Dateout; DOutEst; FROM; Outtype; DOD; DODEst; Year; Age; Result");
                st = "";
            }

            foreach (Individual i in pop.IndividualListMaster)
            {
                if (writeFile && i.DemMoves.Count > 0)
                {
                    writer.Write(NL);
                    st = i.ID + delim +
                          i.BirthDate.ToShortDateString() + delim +
                          i.DOBEst.DisplayAs + delim +
                          i.DOBEst.To.ToShortDateString() + delim +
                          i.DemMoves[0].datein.ToShortDateString() + delim +
                          i.DemMoves[0].dateinEst.DisplayAs + delim +
                          i.DemMoves[0].typein.ToString() + delim +
                          i.DemMoves[0].dateout.ToShortDateString() + delim +
                          i.DemMoves[0].dateoutEst.DisplayAs + delim +
                          i.DemMoves[0].dateoutEst.From.ToShortDateString() + delim +
                          i.DemMoves[0].typeout.ToString() + delim +
                          i.DeathDate.ToShortDateString() + delim +
                          i.DODEst.DisplayAs + delim;
                    writer.Write(st);
                }
                mort = NeonatalMort.Excluded;

                //See move information for mort information for early age
                if (sex == SexCode.Male && i.Sex != SexCode.Male) continue;
                if (sex == SexCode.Female && i.Sex != SexCode.Female) continue;
                if (i.DemMoves.Count == 0) continue;
                move m = i.DemMoves[0];
                // The first move must be a birth, the birth-date estimate must not be Before,
                // Approximate or Between, and the exit-date estimate must not be After, Between or
                // Approximate. Otherwise the individual is neither counted nor given a
                // NeonateDeath value in this call.
                if ((m.typein == MoveType.Birth) &&
                            i.DOBEst.Type != DateEstTypes.Before &&
                            i.DOBEst.Type != DateEstTypes.Approximate &&
                            i.DOBEst.Type != DateEstTypes.Between &&
                            m.dateoutEst.Type != DateEstTypes.After &&
                            m.dateoutEst.Type != DateEstTypes.Between &&
                            m.dateoutEst.Type != DateEstTypes.Approximate)
                {
                    // Measured from the latest possible birth date (DOBEst.To) to the earliest
                    // possible exit date (dateoutEst.From).
                    TimeSpan TS = m.dateoutEst.From - i.DOBEst.To;
                    days = TS.Days;
                    // For example, with EarlyMortDays 30: death at 10 days is Died, death at 45
                    // days is Lived, leaving at 10 days is Excluded and leaving at 45 days is
                    // Lived.
                    if (m.typeout == MoveType.Death)
                    {
                        if (TS.Days < neomortdays) mort = NeonatalMort.Died;
                        else mort = NeonatalMort.Lived;
                    }
                    else //Dissapeared or Unk
                    {
                        if (TS.Days < neomortdays) mort = NeonatalMort.Excluded;
                        else mort = NeonatalMort.Lived;
                    }

                    year = i.BirthDate.Year;
                    //Individuals leaving more than neomortdays before DOB are not counted
                    if (days < (-neomortdays))
                    {
                        mort = NeonatalMort.Excluded;
                    }

                    //Find year in NM list
                    index = neoMortContainsYear(ImmMort, year);
                    // Each birth year gets one entry, created with zero counts when the year first
                    // appears.
                    if (index == -1)
                    {
                        NeonateMortality NM = new NeonateMortality();
                        NM.year = year; NM.lived = 0; NM.risk = 0;
                        ImmMort.Add(NM);
                        index = ImmMort.Count - 1;
                    }
                    // Only Died and Lived rank above Excluded, and both add to risk. Only
                    // Lived adds to lived.
                    if (mort > NeonatalMort.Excluded) ImmMort[index].risk++;
                    if (mort == NeonatalMort.Lived) ImmMort[index].lived++;
                    // Overwritten by each call, so the last call decides the stored value.
                    i.NeonateDeath = mort;

                    if (writeFile)
                    {
                        st = year.ToString() + delim +
                              days.ToString() + delim + mort.ToString();
                        writer.Write(st);
                    }
                }
            }
            writer.Close();
            return ImmMort;
        }

        /// <summary>
        /// Linear search for the year's entry; returns -1 when the year is absent.
        /// </summary>
        int neoMortContainsYear(List<NeonateMortality> list, int yr)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].year == yr) return i;
            }
            return -1;
        }

        /// <summary>
        /// Writes one line per birth year with its counts and the mortality and survival rates from
        /// NeonateMortality to three decimals, but only when detailed output is on.
        /// </summary>
        void writeNeoMortToFile(List<NeonateMortality> list)
        {
            if (demog.DemoAssumptions.IsDetailedOutput == false) return;
            TextWriter w = new StreamWriter(demog.WorkingFolder + "Neonate Mort.dat");
            string st = "";

            w.WriteLine("Year; Lived; Risk; Mort; Surv");
            string delim = "; ";
            foreach (NeonateMortality im in list)
            {
                st = im.year.ToString() + delim +
                    im.lived.ToString() + delim +
                    im.risk.ToString() + delim +
                    im.GetMortalityRate.ToString("0.000") + delim +
                    im.GetSurvivalRate.ToString("0.000");

                w.WriteLine(st);
            }
            w.Close();
        }

        /// <summary>
        /// A move counts only when its in-date estimate is not Approximate or Between. Its out date
        /// is counted too when present and not of those types. A date whose estimate range spans
        /// 365 days or more counts as year-estimated; for example, 10 qualifying moves with 6
        /// qualifying out dates give NTotalDates 16. The counters are not reset, so a second call
        /// would add to them.
        /// </summary>
        void getPropDatesEstToYear()
        {

            foreach (move m in m_MovesList)
            {
                if (m.dateinEst.Type != DateEstTypes.Approximate &&
                    m.dateinEst.Type != DateEstTypes.Between)
                {
                    m_NTotalDates++;
                    if (m.dateinEst.RangeInDays >= 365)
                        m_NDatesEstimatedtoYear++;
                    if (m.dateoutEst.Type != DateEstTypes.Approximate &&
                    m.dateoutEst.Type != DateEstTypes.Between && m.dateout.Year != 1)
                    {
                        m_NTotalDates++;
                        if (m.dateoutEst.RangeInDays >= 365)
                            m_NDatesEstimatedtoYear++;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the oldest row with events. In monoecious mode it scans the monoecious table from
        /// the end; if no row has events, LastEvent stays an empty entry. Otherwise, when both sex
        /// tables have rows, it takes each sex's latest row with events and keeps the older age as
        /// LastEvent. If either table is empty, it uses the model life tables instead.
        /// </summary>
        public void GetLastEvents()
        {
  
            if (demog.IsMonoeciousDemography)
            {
                m_LastMaleEvent = new FrequencyType();
                m_LastFemaleEvent = new FrequencyType();
                m_LastEvent = new FrequencyType();
                if (MonoeciousFrequencyTable.Count > 0)
                {
                    for (int i = MonoeciousFrequencyTable.Count - 1; i >= 0; i--)
                    {
                        if (MonoeciousFrequencyTable[i].AreEvents)
                        {
                            m_LastEvent = MonoeciousFrequencyTable[i];
                            return;
                        }
                    }
                }
            }
            else
            {
                if (MaleFrequencyTable.Count > 0 && FemaleFrequencyTable.Count > 0)
                {
                    FrequencyType male = new FrequencyType();
                    for (int i = MaleFrequencyTable.Count - 1; i >= 0; i--)
                    {
                        if (MaleFrequencyTable[i].AreEvents)
                        {
                            male = MaleFrequencyTable[i];
                            m_LastMaleEvent = male;
                            break;
                        }
                    }

                    FrequencyType female = new FrequencyType();
                    for (int i = FemaleFrequencyTable.Count - 1; i >= 0; i--)
                    {
                        if (FemaleFrequencyTable[i].AreEvents)
                        {
                            female = FemaleFrequencyTable[i];
                            m_LastFemaleEvent = female;

                            break;
                        }
                    }

                    m_LastEvent = new FrequencyType();
                    // Equal ages go to the female row. If a sex has no row with events, its
                    // placeholder keeps the default age and the male or female last event is left
                    // unset.
                    if (male.Age > female.Age)
                    {
                        m_LastEvent = male;
                    }
                    else m_LastEvent = female;
                }
                else
                {
                    // Both ages come from the model life tables' AgeDays at the last class that
                    // still has risk, and the overall last event is the larger of the two.
                    int maleX = getLastAgeClassIndex(SexCode.Male);
                    int femaleX = getLastAgeClassIndex(SexCode.Female);

                    if (m_LastMaleEvent == null) m_LastMaleEvent = new FrequencyType();
                    if (m_LastFemaleEvent == null) m_LastFemaleEvent = new FrequencyType();
                    if (m_LastEvent == null) m_LastEvent = new FrequencyType();
                    m_LastMaleEvent.Age = (int)demog.MaleModelLT.AgeDays[maleX];
                    m_LastFemaleEvent.Age = (int)demog.FemaleModelLT.AgeDays[femaleX];
                    m_LastEvent.Age = Max(m_LastFemaleEvent.Age, m_LastMaleEvent.Age);
                }
            }
        }

        /// <summary>
        /// Scans from the last age class backward and stops at the first class with positive
        /// fecundity risk or mortality risk. Returns -1 when no class qualifies.
        /// </summary>
        private int getLastAgeClassIndex(SexCode sex)
        {
            int i;
            
            LifeTableType lt;
            if(sex == SexCode.Male) lt = demog.MaleModelLT;
            else lt = demog.FemaleModelLT;
            
            for (i = demog.MaleModelLT.Alive.Count - 1; i >= 0; i--)
            {
                if (lt.RiskFecundity[i] > 0.0 || lt.RiskMortality[i] > 0.0)
                    break;
            }
            return i;
        }
    }
}
