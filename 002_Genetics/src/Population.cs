/*
 * Loads a pedigree into a Population and derives genome-certainty figures for it. The constructor
 * stores the folder, dates and uniqueness choice, then popconstruct picks a reader by file
 * extension and reads an optional NewAnimals.txt from the working folder. It then processes the
 * pedigree, counts managed individuals and groups among the selected animals, fills the matrix
 * list, and calls setCertainty to weigh how much of each managed genome traces to identified
 * parents. makeFilterInfo creates per-file export header records in ExportFilters, and
 * readFilterInfo parses header lines one at a time into the record at a given index. Most other
 * members are getters over three-slot arrays indexed by ProbAssumptions, or over the list of
 * annual subpopulations.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PMxCoreData;

namespace Genetics
{
    public partial class Population
    {
        // Assumptions
        public bool calcR;
        public bool usingPMI;

        public bool hasFixedKinships = false;
        public bool useKnowns = false;
        public bool readIAssoc = false;  // needed for older Sparks files (e.g., 1.5) that include IASSOCs as GENETICS columns.
        public bool readIAssocs = false;  // works for SPARKS 1.6
        public bool readRegion = false;  // Removed from genetics file for SPARKS 1.6, but still in spaRks
        public bool readUDFs = false;  // Many genetics files include UDFs that will be handled poorly by genetics -- mark for user as something they may want to control, though.
        public bool readGRBUDFs = false;
        /// <summary>
        /// setCertainty treats Maternal as dam-only inheritance and scales weights by ploidy in
        /// every mode other than Maternal and Autosomal.
        /// </summary>
        public InheritanceMode inheritMode = InheritanceMode.Autosomal;
        public GenomeResourceBank ActiveGRB;

        // Internal computation parameters
        private bool m_InclFounders;
        private bool m_WtGroups;
        private bool m_UniquePP;
        private int m_NMKMales = 0;
        private int m_NMKFemales = 0;

        // Computed parameters
        private bool m_SomeUncertainty;
        private int managedCount;
        private double m_Certain;
        private double m_Certainty;
        private int m_Ntotal;
        private int m_NIndividuals;
        private int m_NGroups;
        /// <summary>
        /// Set at the end of popconstruct from getCurrentnessDate.
        /// </summary>
        public DateTime CurrentnessDate;

        private double m_PedKnownDynamic;
        private double m_AnalKnownDynamic;
        /// <summary>
        /// Derived on each read rather than stored, e.g. m_NtotalDynamic 40 and m_AnalKnownDynamic
        /// 0.9 give 36; the property below does the same with the pedigree-known fraction.
        /// </summary>
        public double m_KnownTotalDynamic { get { return (m_NtotalDynamic * m_AnalKnownDynamic); } }
        public double m_PedKnownTotalDynamic { get { return (m_NtotalDynamic * m_PedKnownDynamic); } }
        private double m_CertainDynamic;
        private double m_CertaintyDynamic;
        private double m_KVsumDynamic;
        private double m_NDynamic;
        private double m_NIndividualsDynamic;
        private double m_NGroupsDynamic;
        private double m_NtotalDynamic;
        private double m_NumLivingDescendantsDynamic;
        private double m_NumKinshipGenomesDynamic;
        private double m_NumKinVGenomesDynamic;
        private double m_GeneDiversityDynamic;
        private double m_GeneValueDynamic;
        private double m_MeanInbreedingDynamic;
        private double m_NInbreedingDynamic;

        private double m_NumLivingDescendantsDynamic2;
        private double m_NumKinshipGenomesDynamic2;
        private double m_GeneDiversityDynamic2;

        private double m_PedKnownCurrent;
        private double m_KnownTotalCurrent;
        private double m_AnalKnownCurrent;
        private double m_KVsumCurrent;
        private double m_NumLivingDescendantsCurrent;
        private double m_NumKinshipGenomesCurrent;
        private double m_NumKinVGenomesCurrent;
        private double m_GeneDiversityCurrent;
        private double m_GeneValueCurrent;
        private double m_MeanInbreedingCurrent;
        private double m_NInbreedingCurrent;

        private double m_KnownTest;
        private double m_FadjustedTest;
        private double m_GeneDiversityTest;
        private double m_GeneValueTest;
        private double m_MKTest;
        private double m_KVTest;

        // Demog parameter flags
        public bool IsDemogStages = false;
        public bool usingVx = false;
        public bool usingGHistory = false;
        public int UdfCount = 0;
        public bool hasMoves = false;  // this is for the animal, not a specific move record
        public bool AddDemogData = false;
        public bool IsInitializing = false;

        // Input pedigree file identification
        public string WorkingFolder;
        public string InputFile;
        public FileSource PedFileSource = FileSource.Other;
        public FileSource GenCSVFileSource = FileSource.Other;
        public FileSource DemogCSVFileSource = FileSource.Other;

        // Master file creation parameters
        public List<FilterInfo> ExportFilters = new List<FilterInfo>();
        public List<LocationInfo> locations = new List<LocationInfo>();
        private List<MultDef> mults = new List<MultDef>();
        public FileSource CurrentCSVFileSource;
        public List<string> StageFileNames = null;

        public FieldPlace fieldplace;
        public GRBFieldPlace GRBfieldplace;
        private bool fromVortex;
        private bool indxed;
        private bool hasGen;
        private bool hasGone;
        public bool hasDemSel;
        private bool PMIhasDemSel;
        private bool hasKnown;
        private bool hasFknown;
        private bool hasNOffspring;
        private bool hasprOffspring;
        private bool hasVx;
        private Random newRand;

        public string pmxversion = "";
        public List<Individual> parentStack = new List<Individual>();

        /// <summary>
        /// Returns -1 when the file does not exist, otherwise the index of the new entry in
        /// ExportFilters. Only the bare file name is kept, and any earlier entry with that name is
        /// removed first, so reading the same file again replaces its entry instead of adding a
        /// second one. The removal loop runs backwards so RemoveAt does not shift entries it has
        /// yet to visit.
        /// </summary>
        private int makeFilterInfo(string filename, SourceType type)
        {
            FileInfo fi = new FileInfo(filename);
            if (!fi.Exists) return -1;
            filename = fi.Name;
            // delete any previous entries
            for (int i = ExportFilters.Count - 1; i >= 0; i--)
                if (ExportFilters[i].FileName == filename) ExportFilters.RemoveAt(i);
            FilterInfo info = new FilterInfo();
            info.Type = type;
            info.text = new List<string>();
            info.OtherFilters = new List<string>();
            info.text.Add(type.ToString() + " data file");
            info.text.Add("Data File Name: " + filename);
            info.FileName = filename;
            // A starting value only; an export line parsed later by readFilterInfo overwrites it.
            info.ExportedOn = fi.CreationTime;
            ExportFilters.Add(info);
            return ExportFilters.Count - 1;
        }
        /// <summary>
        /// Handles one header line for the entry at index, returning false for a bad index, a blank
        /// line, or a line with nothing after its colon. Column-header keywords, matched
        /// case-insensitively after trimming spaces and asterisks, return true without being
        /// stored, and IASSOC also sets readIAssocs. Every other nonblank line is appended to the
        /// entry's text before any key is recognised, so a line that then returns false still stays
        /// in the text.
        /// </summary>
        private bool readFilterInfo(int index, string info)
        {
            char[] delim = { ' ', '*' };
            if (index < 0 || index >= ExportFilters.Count) return false;
            string s = info.ToUpper().Trim(delim);
            if (s.StartsWith("DAM") || s.StartsWith("SIRE") || s.StartsWith("UNK") || s.StartsWith("ID") || s.StartsWith("MOVE") || s.StartsWith("UDF") || s.StartsWith("FIELD"))
                return true;
            if (s.StartsWith("IDAM") || s.StartsWith("ISIRE") || s.StartsWith("GROUP") || s.StartsWith("MULT") || s.StartsWith("INDIV")) return true;
            if (s.StartsWith("END OF INTRO"))
                return true;
            if (s.StartsWith("IASSOC"))
            {
                readIAssocs = true;
                return true;
            }
            // From here the stored text keeps its original case, while key matching and every
            // field value below use the lowercased copy, which is why Source is later compared
            // with lowercase words.
            s = info.Trim(delim);
            if (s.Length == 0) return false;
            FilterInfo f = ExportFilters[index];
            f.text.Add(s);
            info = s.ToLower();
            // The value starts 16 characters in, just past the phrase and its trailing space, and
            // the length check makes sure a few characters follow. If such a line has no colon it
            // returns false at the next check, though CurrentThu is already set.
            if (info.StartsWith("data current to") && info.Length > 20)
                f.CurrentThu = PMxDates.ParseDate(info.Substring(16));
            int i = info.IndexOf(':');
            // At least one character must follow the colon: "scope:" alone has length 6 with the
            // colon at 5, and 6 < 7 returns false.
            if (i < 0 || info.Length < 2 + i) return false;
            s = info.Substring(i + 1);
            s = s.Trim(delim);
            // Branch order matters because all tests are prefixes: "source project" reaches the
            // SourceProject branch before the broader "source" test, and lines starting "data
            // current to" are kept out of Source.
            if (info.StartsWith("common")) f.CommonName = s;
            else if (info.StartsWith("scientific")) f.ScientificName = s;
            else if (info.StartsWith("studbook") || info.StartsWith("project") || info.StartsWith("source project")) f.SourceProject = s;
            else if ((info.StartsWith("data") && !info.StartsWith("data current to")) || info.StartsWith("source")) f.Source = s;
            else if (info.StartsWith("software") || info.StartsWith("version"))
            {
                f.SoftwareVersion = s;
                if (s.ToLower().Contains("group data sheet")) PedFileSource = FileSource.GroupPed;
            }
            else if (info.StartsWith("compile")) f.CompiledBy = s;
            else if (info.StartsWith("location")) f.Locations = s;
            else if (info.StartsWith("association")) f.Association = s;
            else if (info.StartsWith("scope")) f.Scope = s;
            else if (info.StartsWith("user")) f.User = s;
            else if (info.StartsWith("other")) f.OtherFilters.Add(s);
            else if (info.StartsWith("export"))
            {
                // poplink and zims sources use ParseDate and any other source uses ParseEuroDate.
                // The choice depends on a Source line having been read earlier; without one, the
                // euro parser is used.
                if (f.Source != null && f.Source.StartsWith("poplink")) f.ExportedOn = PMxDates.ParseDate(s);
                else if (f.Source != null && f.Source.StartsWith("zims")) f.ExportedOn = PMxDates.ParseDate(s);
                else f.ExportedOn = PMxDates.ParseEuroDate(s);
            }
            else if (info.StartsWith("current"))
            {
                if (f.Source != null && f.Source.StartsWith("poplink")) f.CurrentThu = PMxDates.ParseDate(s);
                else if (f.Source != null && f.Source.StartsWith("zims")) f.CurrentThu = PMxDates.ParseDate(s);
                else f.CurrentThu = PMxDates.ParseEuroDate(s);
            }
            else if (info.StartsWith("date"))
            {
                // A range such as "a - b" splits on single spaces into start, dash and end, so
                // dParts[2] is the end date; with fewer than three parts the end equals the start.
                // Extra spaces in the value would shift these positions.
                f.Dates = s;
                // handle date range - date first, exported later
                string[] dParts = s.Split(' ');
                if (dParts.Length != 0)
                {
                    if (f.Source != null && f.Source.StartsWith("poplink"))
                    {
                        f.StartDate = PMxDates.ParseDate(dParts[0]);
                        if (dParts.Length > 2)
                            f.EndDate = PMxDates.ParseDate(dParts[2]);
                        else
                            f.EndDate = PMxDates.ParseDate(dParts[0]);
                    }
                    else if (f.Source != null && f.Source.StartsWith("zims"))
                    {
                        f.StartDate = PMxDates.ParseDate(dParts[0]);
                        if (dParts.Length > 2)
                            f.EndDate = PMxDates.ParseDate(dParts[2]);
                        else
                            f.EndDate = PMxDates.ParseDate(dParts[0]);
                    }
                    else
                    {
                        f.StartDate = PMxDates.ParseEuroDate(dParts[0]);
                        if (dParts.Length > 2)
                            f.EndDate = PMxDates.ParseEuroDate(dParts[2]);
                        else
                            f.EndDate = f.StartDate;
                    }
                }
            }
            // Writes f back into its slot; if FilterInfo is a struct, f is a copy and its changes
            // would otherwise be lost.
            ExportFilters.RemoveAt(index);
            ExportFilters.Insert(index, f);
            return true;
        }
        /// <summary>
        /// popconstruct walks the master list to record every dam-sire combination as mates.
        /// </summary>
        private List<Individual> m_ilMaster = new List<Individual>();
        private List<Individual> m_ilSelected = new List<Individual>();
        private List<Individual> m_ilGenHist = new List<Individual>();
        private List<Individual> m_ilDemSelected = new List<Individual>();
        private List<Individual> m_ilActive = new List<Individual>();
        private List<Individual> m_ilDemActive = new List<Individual>();
        private List<Individual> m_ilCulls = new List<Individual>();
        private List<Pair> m_plPairs = new List<Pair>();
        private List<Individual> m_ilMatrix = new List<Individual>();
        private List<Founder> m_ilFounder = new List<Founder>();
        private List<Individual> m_ilAutoCull = new List<Individual>();
        /// <summary>
        /// One slot per index 0 to 129; each element is null until a list is assigned to it.
        /// </summary>
        private List<Individual>[] m_YearPop = new List<Individual>[130];
        public List<SubPopulation> m_AnnualPops = new List<SubPopulation>();

        public List<Individual> FixedKinRows = new List<Individual>();
        public List<Individual> FixedKinCols = new List<Individual>();
        public List<float> FixedKinships = new List<float>();

        /// <summary>
        /// Used by the genome-equivalent and gene-diversity formulas, and as the divisor when
        /// setCertainty scales an animal's own ploidy.
        /// </summary>
        public int popPloidy = 2;

        public List<GenomeResourceBank> GRBs = new List<GenomeResourceBank>();

        public List<Individual> IndividualListMaster { get { return m_ilMaster; } }
        public List<Individual> IndividualListAutoCull { get { return m_ilAutoCull; } }
        public List<Individual> IndividualListMatrix { get { return m_ilMatrix; } }
        public List<Individual> IndividualListSelected { get { return m_ilSelected; } }
        public List<Individual> IndividualListActive { get { return m_ilActive; } set { m_ilActive = value; } }
        public List<Individual> IndividualListDemSelected { get { return m_ilDemSelected; } }
        public List<Individual> IndividualListDemActive { get { return m_ilDemActive; } }
        public List<Individual> IndividualListCulls { get { return m_ilCulls; } }
        public List<Pair> PairList { get { return m_plPairs; } }
        public List<Founder> FounderList { get { return m_ilFounder; } }

        /// <summary>
        /// Each three-element array holds one value per ProbAssumptions setting and is read back by
        /// the Get methods through a cast to int.
        /// </summary>
        private bool[] m_SomeUNKs = new bool[3];
        private double[] m_PedKnown = new double[3];
        private double[] m_KinKnown = new double[3];
        private double[] m_AnalKnown = new double[3];
        private double[] m_KVsum = new double[3];
        private int[] m_NumFounders = new int[3];
        private double[] m_NumLivingDescendants = new double[3];
        private double[] m_NumKinshipGenomes = new double[3];
        private double[] m_NumKinVGenomes = new double[3];
        private int[] m_NumPotentialFounders = new int[3];
        private double[] m_GeneValue = new double[3];
        private double[] m_FounderGenomeSurviving = new double[3];
        private double[] m_PotFounderGenomeSurviving = new double[3];
        private double[] m_MeanInbreeding = new double[3];
        private double[] m_NInbreeding = new double[3];
        private double[] m_MKGeneDiversity = new double[3];
        private double[] m_GeneDiversity = new double[3];
        private double[] m_MeanGen = new double[3];
        private double[] m_MeanNe = new double[3];
        private double[] m_CurrentNe = new double[3];
        private double[] m_NFemaleBreeders = new double[3];
        private double[] m_NMaleBreeders = new double[3];

        private DateTime m_AnalysisDate = DateTime.Now;
        private DateTime m_StartDate = DateTime.Now;
        private int m_numIterations = 10000;
        private GeneticsAssumptions geneticsAssumptions = GeneticsAssumptions.Undefined;
        private ProbAssumptions probAssumptions = ProbAssumptions.Undefined;
        private bool SkipUnknownPairs = true;
        /// <summary>
        /// Treated as a lower triangle: the Kinships getter reads only [i][j] with j &lt;= i.
        /// </summary>
        private Single[][] m_KinshipMatrix;
        private Single[][] m_KnownMatrix;
        private Single m_KinshipWt;
        private Single m_FixedKinshipWt = 1.0f;
        private List<Double> m_VxMale = new List<double>();
        private List<Double> m_VxFemale = new List<double>();
        private double vxBaseline = 1.0;
        private float[,] rMatrix;
        public bool VxChanged = true;
        private List<string> m_UDFvars = new List<string>();
        private List<string> m_GRBUDFvars = new List<string>();
        private GeneticsAssumptions priorGA = GeneticsAssumptions.Undefined;
        private ProbAssumptions priorPA = ProbAssumptions.Undefined;

        /// <summary>
        /// A null workfolder gives an empty WorkingFolder; otherwise a backslash is appended, so
        /// file names can be joined directly, as with NewAnimals.txt. The dates and UniquePP are
        /// stored before popconstruct loads the file, and all loading happens inside the
        /// constructor.
        /// </summary>
        public Population(string fileName, string workfolder, DateTime startDate, DateTime aDate, bool uniquePP)
        {
            if (null == workfolder) WorkingFolder = "";
            else WorkingFolder = workfolder + "\\";
            m_StartDate = startDate;
            m_AnalysisDate = aDate;
            UniquePP = uniquePP;
            InputFile = fileName;
            popconstruct(fileName);
        }
        /// <summary>
        /// Shows a warning and returns whatever the dialog's DisplayMessage returns.
        /// </summary>
        public bool GenWarning(string message)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Warning", message, true, true);
            return pmxWarning.DisplayMessage();
        }
        /// <summary>
        /// Always returns true after showing the message.
        /// </summary>
        private bool GenMessage(string message)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Message", message);
            pmxWarning.DisplayMessage();
            return true;
        }
        /// <summary>
        /// Only displays the message and neither throws nor stops, so callers must return on their
        /// own after calling it, as popconstruct does.
        /// </summary>
        private void GenAbort(string message)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Fatal Error", message, true);
            pmxWarning.DisplayMessage();
        }
        /// <summary>
        /// The extra text is appended uncoded to the message; the overloads below do the same.
        /// </summary>
        private bool GenWarning(string message, string extra)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Warning", message, true, true);
            pmxWarning.AddToMessageUncoded(extra);
            return pmxWarning.DisplayMessage();
        }
        private bool GenMessage(string message, string extra)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Message", message);
            pmxWarning.AddToMessageUncoded(extra);
            pmxWarning.DisplayMessage();
            return true;
        }
        private void GenAbort(string message, string extra)
        {
            PMxWarning pmxWarning = new PMxWarning("Genetics Fatal Error", message, true);
            pmxWarning.AddToMessageUncoded(extra);
            pmxWarning.DisplayMessage();
        }
        /// <summary>
        /// Returns false when a read or processing step fails. The two try blocks turn exceptions
        /// into a fatal-error message plus false, keeping format problems while reading apart from
        /// data problems while computing inbreeding.
        /// </summary>
        private bool popconstruct(string fileName)
        {
            ExportFilters.Clear();   // used very often
            m_ilMatrix.Clear();

            List<animal> raa = new List<animal>(); // raa will hold information for all pedigree inputs

            // The extension test is case-insensitive. usingPMI is set only after both PMI steps
            // succeed, and it later decides whether selected animals are added to the matrix list.
            if (fileName.ToLower().EndsWith(".pmi"))  // using true for the .pmi data
            {
                if (!ReadPedigreePMI(raa, fileName)) return false;
                if (!ProcessPMI(raa)) return false;
                usingPMI = true;
            }
            else
            // Files not saved as .pmi use the  animal structure
            {
                try
                {
                    // Extension dispatch: .dbf is refused with a fatal message, .zims marks the
                    // source as ZIMS before the CSV reader runs, .txt and .lineage use the lineage
                    // reader, and anything else falls back to the CSV reader.
                    if (fileName.ToLower().EndsWith(".ped"))
                    {
                        // .ped files use the old Pedigree.txt format so we use ReadPedigreePed
                        if (!ReadPedigreePed(raa, fileName)) return false;
                    }
                    else
                    {
                        if (fileName.ToLower().EndsWith(".dbf"))
                        {
                            GenAbort("SPARKS 1.5 dbf files are no longer supported. Please upgrade to SPARKS 1.6 or ZIMS.", "\n\rSee https://www.species360.org/products-services/zims-for-studbooks/.");
                            return false;
                        }
                        else if (fileName.ToLower().EndsWith(".csv"))
                        {
                            if (!ReadPedigreeCSV(raa, fileName)) return false;
                        }
                        else if (fileName.ToLower().EndsWith(".zims"))
                        {
                            PedFileSource = FileSource.ZIMS;
                            if (!ReadPedigreeCSV(raa, fileName)) return false;
                        }
                        else if (fileName.ToLower().EndsWith(".txt") || fileName.ToLower().EndsWith(".lineage"))
                        {
                            if (!ReadPedigreeLineage(raa, fileName)) return false;
                        }
                        else if (!ReadPedigreeCSV(raa, fileName)) return false; // with no format (or ext) default to csv
                    }
                    // Next overwrite any animals from Pedigree.txt with later information from a
                    // NewAnimals.txt file. 
                    if (System.IO.File.Exists(WorkingFolder + "NewAnimals.txt"))
                        if (!ReadPedigreeCSV(raa, WorkingFolder + "NewAnimals.txt")) return false;
                }
                catch
                {
                    // Any exception from the readers, including the NewAnimals.txt read, ends here
                    // with a generic format error.
                    GenAbort("PedigreeFileFormatWrong");
                    return false;
                }
                /* Finally we'll compute the inbreedings for the animals */
                try
                {
                    ProcessPedigree(raa); //computing inbreedings
                }
                catch
                {
                    GenAbort("PedigreeDataError");
                    return false;
                }
            }

            // Counts come from m_ilSelected: managedCount covers GenManaged animals only, split
            // into individuals and groups by Entity. Non-PMI runs add every selected animal to the
            // matrix list, managed or not.
            managedCount = 0;
            m_NIndividuals = 0;
            m_NGroups = 0;
            m_SomeUncertainty = false;  // are there UNKs in the output animals?
            for (int i = 0; i < m_ilSelected.Count; i++)
            {
                Individual pi = m_ilSelected[i];
                if (pi.GenManaged)
                {
                    managedCount++;
                    if (pi.Entity == Entity.Individual) m_NIndividuals++; else m_NGroups++;
                }
                if (!usingPMI) AddMatrixList(pi);   // NOT for PMI
            }
            // Runs over m_ilMatrix, so it must follow the loop that fills that list.
            setCertainty();
            // Merge additional parents in now, prior to computing Ne
            for (int i = 0; i < m_ilMaster.Count; i++)
            {
                // Every dam-sire combination among the listed parents becomes a mate pair, e.g.
                // two dams and one sire yield two pairs. Both sides are always added together, so
                // checking only the dam's list is enough to avoid duplicates.
                Individual pi = m_ilMaster[i];
                foreach (Individual dam in pi.Dam)
                {
                    foreach (Individual sire in pi.Sire)
                    {
                        if (!dam.Mates.Contains(sire))
                        {
                            sire.Mates.Add(dam);
                            dam.Mates.Add(sire);
                        }
                    }
                }
            }
            SetVx();   // In case we're reading a Vx column, because it may follow the tomatrix statement
            CurrentnessDate = getCurrentnessDate();
            return true;
        }
        /// <summary>
        /// Computes two fractions for each matrix animal. Certain is the share of its genome whose
        /// parent is identified, and Certainty also carries forward the parents' own Certainty, so
        /// doubt further back lowers it. Size-weighted sums over managed animals give m_Ntotal,
        /// m_Certain and m_Certainty; with no managed genomes, the two averages keep their earlier
        /// values.
        /// </summary>
        private void setCertainty()
        {
            double numGenomesTotal = 0.0;
            double numGenomesCertain = 0.0;
            double numGenomesCertainty = 0.0;
            for (var animalIndx = 0; animalIndx < m_ilMatrix.Count; animalIndx++)
            {
                Individual animal = m_ilMatrix[animalIndx];
                // && binds tighter than ||, so this reads (usingPMI && sire UNK) || dam UNK: a dam
                // UNK code sets the flag in any mode, but a sire UNK code only with PMI.
                if (usingPMI && animal.SireCode == ParentCode.UNK || animal.DamCode == ParentCode.UNK)
                    m_SomeUncertainty = true;
                animal.Certain = 0;
                // Unknown mating type: a parent counts as known when none of its listed ids starts
                // with UNK, with no probability check. An empty id list also counts as known,
                // because the loop then ends with m equal to Count.
                if (MatingType.Unknown == animal.MatingType)
                {
                    int m;
                    for (m = 0; m < animal.DamID.Count; m++)
                    {
                        if (animal.DamID[m].StartsWith("UNK")) break;
                    }
                    if (m == animal.DamID.Count)   // loop did not find UNK 
                    {
                        // Under maternal inheritance the dam carries the whole genome.
                        if (inheritMode == InheritanceMode.Maternal) animal.Certain += 1.0;
                        else animal.Certain += 0.5;
                    }
                    if (inheritMode != InheritanceMode.Maternal) // clones only count the dam
                    {
                        for (m = 0; m < animal.SireID.Count; m++)
                        {
                            if (animal.SireID[m].StartsWith("UNK")) break;
                        }
                        if (m == animal.SireID.Count)   // loop did not find UNK 
                        {
                            animal.Certain += 0.5;
                        }
                    }
                }
                else if (MatingType.Sexual == animal.MatingType && inheritMode != InheritanceMode.Maternal)
                {
                    int m;
                    for (m = 0; m < animal.DamID.Count; m++)
                    {
                        if (!animal.DamID[m].StartsWith("UNK") && animal.DamProb[m] > 0.99) break;
                    }
                    if (m < animal.DamID.Count)
                    {
                        animal.Certain += 0.5;
                    }
                    for (m = 0; m < animal.SireID.Count; m++)
                    {
                        if (!animal.SireID[m].StartsWith("UNK") && animal.SireProb[m] > 0.99) break;
                    }
                    if (m < animal.SireID.Count)
                    {
                        animal.Certain += 0.5;
                    }
                }
                else
                {
                    // Any other mating type, or sexual mating in maternal mode: only the dam
                    // matters, adding 1.0 when she is certain.
                    int m;
                    for (m = 0; m < animal.DamID.Count; m++)
                    {
                        if (!animal.DamID[m].StartsWith("UNK") && animal.DamProb[m] > 0.99) break;
                    }
                    if (m < animal.DamID.Count)
                    {
                        animal.Certain += 1.0;
                    }
                }
                // Each parent's Certainty is read as it stands now, so the result is up to date
                // only if that parent comes earlier in m_ilMatrix. The index m found in DamID or
                // SireID is used on Dam or Sire, so those lists are expected to run in the same
                // order.
                animal.Certainty = 0.0;
                if (MatingType.Sexual == animal.MatingType && inheritMode != InheritanceMode.Maternal)
                {
                    // A WILD parent counts as fully certain for its half. E.g. a wild dam plus a
                    // certain sire whose Certainty is 0.5 gives 0.5 + 0.25 = 0.75.
                    if (animal.DamCode == ParentCode.WILD)   // =="F"
                    {
                        animal.Certainty += 0.5;
                    }
                    else
                    {
                        int m;
                        for (m = 0; m < animal.DamID.Count; m++)
                        {
                            if (!animal.DamID[m].StartsWith("UNK") && animal.DamProb[m] > 0.99) break;
                        }
                        if (m < animal.Dam.Count)
                        {
                            animal.Certainty += animal.Dam[m].Certainty * 0.5;
                        }
                    }
                    if (animal.SireCode == ParentCode.WILD)   // =="F"
                    {
                        animal.Certainty += 0.5;
                    }
                    else
                    {
                        int m;
                        for (m = 0; m < animal.SireID.Count; m++)
                        {
                            if (!animal.SireID[m].StartsWith("UNK") && animal.SireProb[m] > 0.99) break;
                        }
                        if (m < animal.Sire.Count)
                        {
                            animal.Certainty += animal.Sire[m].Certainty * 0.5;
                        }
                    }
                }
                else
                {
                    // Non-sexual or maternal case: a WILD dam gives 1.0, while an Unknown mating
                    // type with a non-WILD dam leaves Certainty at 0.
                    if (animal.DamCode == ParentCode.WILD)   // =="F"
                    {
                        animal.Certainty = 1.0;
                    }
                    else if (MatingType.Unknown != animal.MatingType)
                    {
                        int m;
                        for (m = 0; m < animal.DamID.Count; m++)
                        {
                            if (!animal.DamID[m].StartsWith("UNK") && animal.DamProb[m] > 0.99) break;
                        }
                        if (m < animal.Dam.Count)
                        {
                            animal.Certainty += animal.Dam[m].Certainty;
                        }
                    }
                }
                if (animal.GenManaged)
                {
                    // Only managed animals enter the sums, weighted by Size. Outside Maternal and
                    // Autosomal modes the weight is scaled by ploidy relative to popPloidy, and
                    // the double cast avoids integer division; e.g. size 1, ploidy 1 and popPloidy
                    // 2 give 0.5 genomes.
                    double thisanimalsize = animal.Size;

                    if (inheritMode != InheritanceMode.Maternal && inheritMode != InheritanceMode.Autosomal)
                    {
                        thisanimalsize *= ((double)animal.Ploidy / popPloidy);

                    }
                    numGenomesTotal += thisanimalsize;
                    numGenomesCertain += thisanimalsize * animal.Certain;
                    numGenomesCertainty += thisanimalsize * animal.Certainty;
                }
            }
            // Truncated toward zero, so 12.5 genomes become 12.
            m_Ntotal = (int)numGenomesTotal;
            if (numGenomesTotal > 0.0)
            {
                m_Certain = numGenomesCertain / numGenomesTotal;
                m_Certainty = numGenomesCertainty / numGenomesTotal;
            }
        }
        /// <summary>
        /// Expands the lower-triangle m_KinshipMatrix into a full symmetric n-by-n array, mirroring
        /// each [i][j] to [j, i]. A new array is built on every read, so each access costs n
        /// squared time and memory.
        /// </summary>
        public float[,] Kinships
        {
            get
            {
                int rows = m_KinshipMatrix.GetLength(0);
                float[,] retKMatrix = new float[rows, rows];
                for (int i = 0; i < rows; i++) for (int j = 0; j <= i; j++)
                    {
                        retKMatrix[j, i] = retKMatrix[i, j] = m_KinshipMatrix[i][j];
                    }
                return retKMatrix;
            }
        }

        /// <summary>
        /// Counts every selected animal, including those not GenManaged, unlike managedCount in
        /// popconstruct.
        /// </summary>
        public int NManaged { get { return m_ilSelected.Count; } }

        public int NMKMales { get { return m_NMKMales; } set { m_NMKMales = value; } }
        public int NMKFemales { get { return m_NMKFemales; } set { m_NMKFemales = value; } }

        
        /// <summary>
        /// These getters index the three-slot arrays by (int)pA; a value outside 0 to 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public double GetPedKnown(ProbAssumptions pA)
        {
            return m_PedKnown[(int)pA];
        }
        public int GetNumFounders(ProbAssumptions pA)
        {
            return m_NumFounders[(int)pA];
        }
        public double GetNumLivingDescendants(ProbAssumptions pA)
        {
            return m_NumLivingDescendants[(int)pA];
        }
        public double GetNumKinshipGenomes(ProbAssumptions pA)
        {
            return m_NumKinshipGenomes[(int)pA];
        }
        public double GetNumKinVGenomes(ProbAssumptions pA)
        {
            return m_NumKinVGenomes[(int)pA];
        }
        public int GetNumPotentialFounders(ProbAssumptions pA)
        {
            return m_NumPotentialFounders[(int)pA];
        }
        public double GetGeneDiversity(ProbAssumptions pA)
        {
            return m_GeneDiversity[(int)pA];
        }
        public double GetMKGeneDiversity(ProbAssumptions pA)
        {
            return m_MKGeneDiversity[(int)pA];
        }
        public double GetPotFounderGenomesSurviving(ProbAssumptions pA)
        {
            return m_PotFounderGenomeSurviving[(int)pA];
        }
        /// <summary>
        /// Gene diversity implied by the potential founder genomes: popPloidy 2 and 10 genomes give
        /// 1 - 1/20 = 0.95. Zero genomes yields negative infinity from double division rather than
        /// an exception.
        /// </summary>
        public double GetPotGeneDiversity(ProbAssumptions pA)
        {
            return (1.0 - 1.0 / ((double)popPloidy * m_PotFounderGenomeSurviving[(int)pA]));
        }
        public double GetGeneValue(ProbAssumptions pA)
        {
            return m_GeneValue[(int)pA];
        }
        /// <summary>
        /// Inverse of the gene-diversity formula: diversity 0.95 with popPloidy 2 gives 1/(2 ×
        /// 0.05) = 10. Diversity of exactly 1 yields positive infinity.
        /// </summary>
        public double GetFounderGenomeEquivalents(ProbAssumptions pA)
        {
            return 1.0 / ((double)popPloidy * (1.0 - m_GeneDiversity[(int)pA]));
        }
        public double GetMKFounderGenomeEquivalents(ProbAssumptions pA)
        {
            return 1.0 / ((double)popPloidy * (1.0 - m_MKGeneDiversity[(int)pA]));
        }
        public double GetFounderGenomeSurviving(ProbAssumptions pA)
        {
            return m_FounderGenomeSurviving[(int)pA];
        }
        public double GetMeanInbreeding(ProbAssumptions pA)
        {
            return m_MeanInbreeding[(int)pA];
        }

        public double GetMeanNe(ProbAssumptions pA)
        {
            return m_MeanNe[(int)pA];
        }
        public double GetMeanGen(ProbAssumptions pA)
        {
            return m_MeanGen[(int)pA];
        }
        public double GetCurrentNe(ProbAssumptions pA)
        {
            return m_CurrentNe[(int)pA];
        }
        /// <summary>
        /// A NumAnalyticCurrent of zero or below returns 0 instead of dividing.
        /// </summary>
        public double GetCurrentNeN(ProbAssumptions pA)  // CurNe/N
        {
            if (this.NumAnalyticCurrent > 0.0)
                return m_CurrentNe[(int)pA] / this.NumAnalyticCurrent;
            else return 0.0;
        }

        public double GetNMaleBreeders(ProbAssumptions pA)
        {
            return m_NMaleBreeders[(int)pA];
        }
        public double GetNFemaleBreeders(ProbAssumptions pA)
        {
            return m_NFemaleBreeders[(int)pA];
        }

        /// <summary>
        /// Indexes m_AnnualPops directly; an index at or past the end gives 0.
        /// </summary>
        public int GetYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].AYear;
            else return 0;
        }
        /// <summary>
        /// Turns i into an offset from the first annual population's AYear: with a first year of
        /// 1980, 1995 gives 15 and any earlier value gives 0. Warns and returns 0 when no annual
        /// populations exist.
        /// </summary>
        public int GetYear(int i)
        {
            if (m_AnnualPops == null || m_AnnualPops.Count < 1)
            {
                GenWarning("Cannot get population year if GenHistory was not selected.");
                return 0;
            }
            if (i >= m_AnnualPops[0].AYear)
                return i - m_AnnualPops[0].AYear;
            else return 0;
        }
        /// <summary>
        /// Values of i below the list length are used as an index. Larger ones go to GetAnnualPop,
        /// whose negative result means no match and gives 0. The remaining per-year getters follow
        /// the same scheme.
        /// </summary>
        public int GetNYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].N;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0;
                return m_AnnualPops[actind].N;
            }
        }
        public int GetNIndivYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].NIndiv;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0;
                return m_AnnualPops[actind].NIndiv;
            }
        }
        public int GetNGroupsYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].NGroups;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0;
                return m_AnnualPops[actind].NGroups;
            }
        }
        /// <summary>
        /// Returns null rather than an empty list when GetAnnualPop finds no match.
        /// </summary>
        public List<Individual> GetPopMembersYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].Members;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return null;
                return m_AnnualPops[actind].Members;
            }
        }
        public int GetNumFoundersYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].NumFounders;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0;
                return m_AnnualPops[actind].NumFounders;
            }
        }
        public double GetAnalyticKnownYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].AnalKnown;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0.0;
                return m_AnnualPops[actind].AnalKnown;
            }
        }
        public double GetPedKnownYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].PedKnown;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0.0;
                return m_AnnualPops[actind].PedKnown;
            }
        }
        public double GetCertainYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].Certain;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0.0;
                return m_AnnualPops[actind].Certain;
            }
        }
        public double GetCertaintyYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].Certainty;
            else
            {
                int actind = GetAnnualPop(i);
                if (actind < 0) return 0.0;
                return m_AnnualPops[actind].Certainty;
            }
        }
    }
}
