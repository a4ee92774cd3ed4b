using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PMxCoreData;
using Genetics;
using Demography;

namespace PMx
{
    /// <summary>
    /// One PMx project: the genetic population read from the primary pedigree file, its
    /// meta-population, demography, goals and overview, the pairs, culls and recommendations, and
    /// the columns and filters of every table. The project's data files are kept in a working
    /// folder; Save writes them with the settings into one .pmxproj file (plain XML) and the
    /// constructor reads them back from it.
    /// </summary>
    public class PMxProject
    {
        #region Program-wide
        /// <summary>
        /// The build or customization in use: "Standard", "Lite" or a customized string sheet.
        /// </summary>
        public static string PMxCustoms = "Standard";
        /// <summary>
        /// Folder of the project file last opened or saved.
        /// </summary>
        public static string ProjectFolder = "";
        /// <summary>
        /// Version of this program: major.minor.build.date.
        /// </summary>
        public static string PMxVersion = "1.8.0.20240101";
        /// <summary>
        /// Version of the program that wrote the open project file.
        /// </summary>
        public static string tVersion = PMxVersion;
        #endregion

        #region Strings and fonts
        public PMxStrings StringLibrary;
        /// <summary>
        /// While true, clicks on controls hand them to the editPMx... methods instead of acting.
        /// </summary>
        public bool edittingPMxStrings = false;
        public string LocalPMxStringsFile = "";
        public Font TableFont;
        public string TableFontName = "Tahoma";
        public float TableFontSize = 8.25f;
        public Font LabelFont;
        public string LabelFontName = "Tahoma";
        public float LabelFontSize = 8.25f;
        #endregion

        #region Project files
        public string Name = "";
        public string Description = "";
        /// <summary>
        /// Name of the project file; its folder is ProjectFolder.
        /// </summary>
        public string ProjectFile = "";
        /// <summary>
        /// Folder holding the project's data files while it is open; no separator at the end.
        /// </summary>
        public string WorkingFolder = "";
        /// <summary>
        /// Folder the primary file came from, ending in a separator.
        /// </summary>
        public string InputFolder = "";
        /// <summary>
        /// The primary pedigree file, in the working folder.
        /// </summary>
        public string PedigreeFile = "";
        /// <summary>
        /// The processed pedigree written by a full Save; read instead of the primary file while set.
        /// </summary>
        public string PMIFile = "";
        public string ReportFile = "";
        public string RecFile = "";
        public string MPrnFile = "";
        public string FPrnFile = "";
        public string MovesFile = "";
        public string CSVFile = "";
        public string GMovesFile = "";
        public string GCSVFile = "";
        public string Census1File = "";
        public string Census2File = "";
        public string UDFFile = "";
        public string StageDescriptionFile = "";
        public string MStageTransitionsFile = "";
        public string FStageTransitionsFile = "";
        public string MStageFecundityFile = "";
        public string FStageFecundityFile = "";
        public string MonoStageTransitionsFile = "";
        public string MonoStageFecundityFile = "";
        public List<string> AssocFiles = new List<string>();
        public List<string> RegionFiles = new List<string>();
        public List<string> FixedKinshipsFiles = new List<string>();
        #endregion

        #region Analyses
        public Population GenPopulation;
        public MetaPopulation GenMetaPopulation;
        public DemographyType Demog;
        public global::Goals.ScenarioType Goals;
        public global::Overview.QualityCollection Overview;
        public List<Pair> Pairs = new List<Pair>();
        public List<Individual> Culls = new List<Individual>();
        public List<Individual> MetaIndivids = new List<Individual>();
        public List<Individual> recList;
        #endregion

        #region Flags
        public bool UsingMateRx = false;
        public bool UsingGHistory = false;
        public bool UsingKinshipTable = false;
        public bool UsingPairings = true;
        public bool AllowDeadPairs = false;
        public bool UsingDemog = false;
        public bool GenericStages = false;
        public bool AgeBasedStages = false;
        public bool MonoeciousDemo = false;
        public AgeClassUnitType GenericStageProIntUnit = AgeClassUnitType.years;
        public int GenericStageProIntDuration = 1;
        public bool ApplyCullsToDemog = false;
        /// <summary>
        /// Demographic input files add to the primary file's moves instead of replacing them.
        /// </summary>
        public bool AddData = false;
        public bool AddedAnims = false;
        public bool IsNewProject = false;
        public bool IsDemogInitializing = false;
        public bool IsDateFormatEU = false;
        public bool IsfrmIndividualExpanded = false;
        public bool IndGDataChanged = false;
        public bool IndDDataChanged = false;
        public bool KinDataChanged = false;
        #endregion

        #region Genetics settings
        public DateTime GenAnalysisDate = DateTime.Today;
        public DateTime GenStartDate = DateTime.Today;
        public int GenIterations = 10000;
        /// <summary>
        /// ProbAssumptions as int.
        /// </summary>
        public int GenPrA = 0;
        /// <summary>
        /// InheritanceMode as int.
        /// </summary>
        public int GenInheritMode = 0;
        public float KinshipWt = 0f;
        public float FixedKinshipWt = 1f;
        public bool InclFounders = false;
        public bool WtGroups = false;
        public bool GenUniquePParents = false;
        public bool GenUsingFixedKinships = false;
        public bool GenMovesAdd = false;
        public int nUDFs = 0;
        #endregion

        #region Tables
        /// <summary>
        /// Column variables shown in the tables, in the current language; same order as EnglishVarNames.
        /// </summary>
        public List<string> IndividualVarNames = new List<string>();
        public List<string> EnglishVarNames = new List<string>();
        public List<string> MainTableVarsSelection = new List<string>();
        public List<string> MainTableVarsRecs = new List<string>();
        public List<string> MainTableColsRecs = new List<string>();
        public List<string> GenTableVarsIndividuals = new List<string>();
        public List<string> GenTableVarsFounders = new List<string>();
        public List<string> GenTableColsFounders = new List<string>();
        public List<string> GenTableVarsCullPop = new List<string>();
        public List<string> GenTableVarsPairMales = new List<string>();
        public List<string> GenTableVarsPairFemales = new List<string>();
        public List<string> GenTableVarsMetaInds = new List<string>();
        // Fields, not properties: the forms pass them by ref to their filter dialogs.
        public TableFilter MainTableFilterSelection;
        public TableFilter MainTableFilterRecs;
        public TableFilter GenTableFilterIndividual;
        public TableFilter GenTableFilterFounder;
        public TableFilter GenTableFilterCull;
        public TableFilter GenTableFilterPairMales;
        public TableFilter GenTableFilterPairFemales;
        public TableFilter GenTableFilterKinship;
        public TableFilter GenTableFilterPairwise;
        public TableFilter GenTableFilterMeta;
        public TableFilter GenTableFilterGraphInd;
        #endregion

        #region Saved in the project file
        // The fields written to and read from the project file, by name.
        private static readonly string[] SettingFields = {
            "Name", "Description", "InputFolder", "PedigreeFile", "PMIFile", "ReportFile", "RecFile",
            "MPrnFile", "FPrnFile", "MovesFile", "CSVFile", "GMovesFile", "GCSVFile", "Census1File", "Census2File",
            "UDFFile", "StageDescriptionFile", "MStageTransitionsFile", "FStageTransitionsFile",
            "MStageFecundityFile", "FStageFecundityFile", "MonoStageTransitionsFile", "MonoStageFecundityFile",
            "UsingMateRx", "UsingGHistory", "UsingKinshipTable", "UsingPairings", "AllowDeadPairs", "UsingDemog",
            "GenericStages", "AgeBasedStages", "MonoeciousDemo", "GenericStageProIntUnit", "GenericStageProIntDuration",
            "ApplyCullsToDemog", "AddData", "AddedAnims", "IsDateFormatEU", "IsfrmIndividualExpanded",
            "GenAnalysisDate", "GenStartDate", "GenIterations", "GenPrA", "GenInheritMode", "KinshipWt", "FixedKinshipWt",
            "InclFounders", "WtGroups", "GenUniquePParents", "GenUsingFixedKinships", "GenMovesAdd" };
        private static readonly string[] ListFields = {
            "AssocFiles", "RegionFiles", "FixedKinshipsFiles",
            "MainTableVarsSelection", "MainTableVarsRecs", "MainTableColsRecs", "GenTableVarsIndividuals",
            "GenTableVarsFounders", "GenTableColsFounders", "GenTableVarsCullPop", "GenTableVarsPairMales",
            "GenTableVarsPairFemales", "GenTableVarsMetaInds" };
        private static readonly string[] FilterFields = {
            "MainTableFilterSelection", "MainTableFilterRecs", "GenTableFilterIndividual", "GenTableFilterFounder",
            "GenTableFilterCull", "GenTableFilterPairMales", "GenTableFilterPairFemales", "GenTableFilterKinship",
            "GenTableFilterPairwise", "GenTableFilterMeta", "GenTableFilterGraphInd" };
        #endregion

        /// <summary>
        /// Opens a saved project: the data files are written into a working folder (workFolder, or a
        /// new temporary folder when empty) and the analyses are rebuilt from them.
        /// </summary>
        public PMxProject(string projectFile, string workFolder, PMxStrings strings)
        {
            SetUp(strings, workFolder);
            string fullName = Path.GetFullPath(projectFile);
            ProjectFolder = Path.GetDirectoryName(fullName);
            ProjectFile = Path.GetFileName(fullName);
            Name = Path.GetFileNameWithoutExtension(fullName);

            List<string[]> pairs = new List<string[]>();
            List<string> culls = new List<string>();
            XmlDocument doc = new XmlDocument();
            doc.Load(fullName);
            XmlElement root = doc.DocumentElement;
            tVersion = root.GetAttribute("Version");
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement el = node as XmlElement;
                if (el == null) continue;
                if (el.Name == "File")
                {
                    string target = Path.Combine(WorkingFolder, Path.GetFileName(el.GetAttribute("Name")));
                    if (el.GetAttribute("Encoding") == "base64")
                        File.WriteAllBytes(target, Convert.FromBase64String(el.InnerText));
                    else
                        File.WriteAllText(target, el.InnerText, new UTF8Encoding(false));
                }
                else if (el.Name == "Pair")
                {
                    pairs.Add(new string[] { el.GetAttribute("Sire"), el.GetAttribute("Dam"), el.GetAttribute("NKids"), el.GetAttribute("ProbSuccess"), el.GetAttribute("MSI") });
                }
                else if (el.Name == "Cull")
                {
                    culls.Add(el.InnerText);
                }
                else if (Array.IndexOf(ListFields, el.Name) >= 0)
                {
                    List<string> list = (List<string>)GetType().GetField(el.Name).GetValue(this);
                    list.Clear();
                    foreach (XmlNode item in el.ChildNodes)
                        if (item.Name == "Item") list.Add(item.InnerText);
                }
                else if (Array.IndexOf(FilterFields, el.Name) >= 0)
                {
                    TableFilter filter = new TableFilter();
                    filter.FilterFromString(el.InnerText);
                    GetType().GetField(el.Name).SetValue(this, filter);
                }
                else if (Array.IndexOf(SettingFields, el.Name) >= 0)
                {
                    FieldInfo fi = GetType().GetField(el.Name);
                    fi.SetValue(this, FromText(fi.FieldType, el.InnerText));
                }
            }

            ReadPedFileCreatePop();
            readSelection(Path.Combine(WorkingFolder, "Selected.txt"));
            Initialize();

            // Pairs and culls are made again on the rebuilt population.
            foreach (string id in culls)
            {
                Individual ind = GenPopulation.GetIndividual(id);
                if (ind != null && ind.Selected && !ind.Culled && ind.GenManaged)
                    GenPopulation.DoCull(ind);
            }
            foreach (string[] p in pairs)
            {
                Individual sire = GenPopulation.GetIndividual(p[0]);
                Individual dam = GenPopulation.GetIndividual(p[1]);
                if (sire != null && dam != null)
                    GenPopulation.DoPair(sire, dam, ToDouble(p[2]), ToDouble(p[3]), Convert.ToInt32(p[4]));
            }
            Culls.AddRange(GenPopulation.IndividualListCulls);
            Pairs.AddRange(GenPopulation.PairList);
            if (RecFile != "" && File.Exists(Path.Combine(WorkingFolder, RecFile)))
                ReadRecs(Path.Combine(WorkingFolder, RecFile));
        }

        /// <summary>
        /// Starts a new project from a primary pedigree file, which is copied into a new working
        /// folder and read. Initialize completes it once the optional demographic files are chosen.
        /// </summary>
        public PMxProject(string name, string description, string pedigreeFile, PMxStrings strings)
        {
            SetUp(strings, "");
            Name = name;
            Description = description;
            string fullName = Path.GetFullPath(pedigreeFile);
            InputFolder = Path.GetDirectoryName(fullName) + Path.DirectorySeparatorChar;
            PedigreeFile = Path.GetFileName(fullName);
            File.Copy(fullName, Path.Combine(WorkingFolder, PedigreeFile), true);
            tVersion = PMxVersion;
            ReadPedFileCreatePop();
        }

        private void SetUp(PMxStrings strings, string workFolder)
        {
            if (strings == null) strings = new PMxStrings();
            StringLibrary = strings;
            PMxWarning.StringLibrary = strings;
            try
            {
                string appData = Application.LocalUserAppDataPath;
                appData = appData.Remove(appData.LastIndexOf(Path.DirectorySeparatorChar));
                LocalPMxStringsFile = Path.Combine(appData, "PMxStrings.xls");
                ReadPMxSettings(Path.Combine(appData, "PMxSettings.txt"));
            }
            catch
            {
                // no per-user folder: the defaults stand
            }
            TableFont = new Font(TableFontName, TableFontSize);
            LabelFont = new Font(LabelFontName, LabelFontSize);

            if (workFolder == null || workFolder.Trim() == "")
                workFolder = Path.Combine(Path.Combine(Path.GetTempPath(), "PMxProjects"), Guid.NewGuid().ToString("N").Substring(0, 12));
            WorkingFolder = workFolder.TrimEnd('\\', '/');
            Directory.CreateDirectory(WorkingFolder);
        }

        #region Building the analyses
        /// <summary>
        /// Reads the population from the processed pedigree (PMIFile) when one was saved, else from
        /// the primary file.
        /// </summary>
        public bool ReadPedFileCreatePop()
        {
            string file = PedigreeFile;
            if (PMIFile != "" && File.Exists(Path.Combine(WorkingFolder, PMIFile)))
                file = PMIFile;
            else
                PMIFile = "";
            GenPopulation = new Population(Path.Combine(WorkingFolder, file), WorkingFolder, GenStartDate, GenAnalysisDate, GenUniquePParents);
            return GenPopulation.IndividualListMaster.Count > 0;
        }

        /// <summary>
        /// Sets the selection that Apply selection last saved (the selection table as tab-separated
        /// text: ID, life table, G history, D managed and G managed, header row first) on the
        /// animals it lists, as Apply selection does, before the analyses are built.
        /// </summary>
        private void readSelection(string fileName)
        {
            if (!File.Exists(fileName)) return;
            string[] lines = File.ReadAllLines(fileName);
            for (int l = 1; l < lines.Length; l++)
            {
                string[] f = lines[l].Split('\t');
                Individual ind = f.Length < 5 ? null : GenPopulation.GetIndividual(f[0].Trim());
                if (ind == null) continue;
                ind.DemSelected = f[1] == bool.TrueString;
                ind.GenHist = f[2] == bool.TrueString;
                ind.DemManaged = f[3] == bool.TrueString;
                ind.GenManaged = f[4] == bool.TrueString;
                ind.Selected = ind.GenHist || ind.GenManaged || ind.DemManaged;
            }
            GenPopulation.ResetLists(true);
        }

        /// <summary>
        /// Adds the project's other files to the population, computes the genetics with the
        /// project's settings and builds the meta-population, demography and overview. Pairs,
        /// culls and recommendations start empty.
        /// </summary>
        public void Initialize()
        {
            IsDemogInitializing = true;
            Population pop = GenPopulation;
            pop.inheritMode = (InheritanceMode)GenInheritMode;
            UsingPairings = GenInheritMode == 0;
            pop.AddDemogData = AddData;
            pop.usingGHistory = UsingGHistory;

            if (UDFFile != "")
            {
                pop.ReadUDFs(Path.Combine(WorkingFolder, UDFFile));
                // As after Read Files, each UDF slot key, UDF1, UDF2 and so on, is renamed to the
                // variable name read from the file.
                for (int iuv = 0; iuv < pop.UDFvars.Count; iuv++)
                    StringLibrary.replaceString("UDF" + (iuv + 1).ToString(), StringLibrary.LookupValueFromKey(pop.UDFvars[iuv]));
            }
            if (AssocFiles.Count > 0) pop.ReadAssocs(FullNames(AssocFiles));
            if (RegionFiles.Count > 0) pop.ReadRegions(FullNames(RegionFiles));
            if (GMovesFile != "") pop.ReadMoves(Path.Combine(WorkingFolder, GMovesFile), 'g', GenMovesAdd);
            if (GCSVFile != "" && GCSVFile != CSVFile) pop.ReadMovesCSV(Path.Combine(WorkingFolder, GCSVFile), 'g', GenMovesAdd);
            if (CSVFile != "")
                pop.ReadMovesCSV(Path.Combine(WorkingFolder, CSVFile), CSVFile == GCSVFile ? 'b' : 'd', AddData);
            if (MovesFile != "") pop.ReadMoves(Path.Combine(WorkingFolder, MovesFile), 'd', AddData);
            foreach (string kinFile in FixedKinshipsFiles)
                pop.ReadFixedMatrix(Path.Combine(WorkingFolder, kinFile), GenUsingFixedKinships);
            nUDFs = pop.UDFvars.Count;

            // The settings are set before the kinships are computed, as the population reads them then.
            pop.resetGeneticAssumptions((ProbAssumptions)GenPrA, KinshipWt, InclFounders, WtGroups, FixedKinshipWt);
            pop.ResetIterDates(GenIterations, GenAnalysisDate, GenStartDate);
            if (PMIFile != "")
                pop.UseKinshipMatrices();
            else
                pop.CalcKinshipMatrices();
            pop.GHistory();

            GenMetaPopulation = new MetaPopulation(pop, new List<SubPopulation>());
            Pairs.Clear();
            Culls.Clear();
            MetaIndivids.Clear();
            recList = null;

            Demog = null;
            Overview = null;
            // A population read from the processed pedigree has its moves but not the flag, so a
            // saved project keeps the demography it had.
            UsingDemog = UsingDemog || pop.hasMoves || CSVFile != "" || MovesFile != "" || (MPrnFile != "" && FPrnFile != "") ||
                (GenericStages && (FStageTransitionsFile != "" || MonoStageTransitionsFile != ""));
            if (UsingDemog)
            {
                if (GenericStages || AgeBasedStages) pop.IsDemogStages = true;
                // the generic stages are read from the stage files named here: description, then
                // transitions and fecundity for males (or monoecious animals), then for females
                if (GenericStages)
                    pop.StageFileNames = new List<string> { StageDescriptionFile,
                        MonoeciousDemo ? MonoStageTransitionsFile : MStageTransitionsFile, MonoeciousDemo ? MonoStageFecundityFile : MStageFecundityFile,
                        FStageTransitionsFile, FStageFecundityFile };
                DemographicAssumptions assumptions;
                if (File.Exists(Path.Combine(WorkingFolder, "Demography.Settings")))
                    assumptions = DemographyType.ReadDemogSettingFromProjectFile(Path.Combine(WorkingFolder, "Demography.Settings"));
                else
                    assumptions = DemographyType.GetDefaultDemographicAssumptions();
                assumptions.MonoeciousDemo = MonoeciousDemo;
                assumptions.GenericStages = GenericStages;
                assumptions.AgeBasedStages = AgeBasedStages;
                if (GenericStages)
                {
                    assumptions.UDACUnit = GenericStageProIntUnit;
                    assumptions.UDACDuration = GenericStageProIntDuration;
                }
                if (MPrnFile != "" && FPrnFile != "")
                    Demog = new DemographyType(pop, assumptions, DemoEnums.MoveSource.Sparks,
                        Path.Combine(WorkingFolder, FPrnFile), Path.Combine(WorkingFolder, MPrnFile), CensusName(), true, IsDateFormatEU);
                else if (CSVFile != "")
                    Demog = new DemographyType(pop, assumptions, DemographyType.GetMovesSource(Path.Combine(WorkingFolder, CSVFile)),
                        Path.Combine(WorkingFolder, CSVFile), Path.Combine(WorkingFolder, CSVFile), CensusName(), true, IsDateFormatEU);
                else
                    Demog = new DemographyType(pop, assumptions, DemoEnums.MoveSource.Primary,
                        Path.Combine(WorkingFolder, PedigreeFile), Path.Combine(WorkingFolder, PedigreeFile), CensusName(), true, IsDateFormatEU);
                // Data that gives no life table (no birth dates) leaves a demography that says the
                // project will not include it: the project goes on without demography.
                if (!Demog.DemogOK) { Demog = null; UsingDemog = false; }
                else { SetVxFromDemog(); pop.SetVx(); }
                if (Demog != null && !Demog.IsGenericStages && !Demog.IsAgeBasedStages)
                    Overview = new global::Overview.QualityCollection(Demog, pop);
            }
            SetIndVars();
            IsDemogInitializing = false;
        }

        /// <summary>
        /// Hands each sex's reproductive value (Vx) from the model life tables, the ones the
        /// projections use, to the population by age in whole years: age y takes the value of the
        /// age class holding day y * 365.25 (AgeDays gives each class's start). The population's
        /// SetVx then gives each animal its age's value.
        /// </summary>
        public void SetVxFromDemog()
        {
            if (Demog == null) return;
            LifeTableType[] lts = { Demog.IsFemaleLifeTable ? Demog.FemaleModelLT : null, Demog.IsMaleLifeTable ? Demog.MaleModelLT : null };
            for (int s = 0; s < 2; s++)
                for (int y = 0; lts[s] != null && y * 365.25 <= lts[s].AgeDays[lts[s].AgeDays.Count - 1]; y++)
                {
                    double vx = lts[s].Vx[lts[s].AgeDays.FindLastIndex(d => d <= y * 365.25)];
                    if (s == 0) GenPopulation.SetVxFemale(y, vx); else GenPopulation.SetVxMale(y, vx);
                }
        }

        private string CensusName()
        {
            return Census1File;
        }

        private List<string> FullNames(List<string> names)
        {
            List<string> full = new List<string>();
            foreach (string n in names) full.Add(Path.Combine(WorkingFolder, n));
            return full;
        }
        #endregion

        #region Saving
        /// <summary>
        /// Writes the whole project: settings, data files, and the processed pedigree with its
        /// kinship matrices, so that it opens without recomputing them.
        /// </summary>
        public bool Save()
        {
            PMIFile = "Pedigree.pmi";
            // The processed pedigree carries the date of the version that writes it.
            GenPopulation.pmxversion = PMxVersion.Substring(PMxVersion.LastIndexOf('.') + 1);
            if (!GenPopulation.WritePMI(Path.Combine(WorkingFolder, PMIFile)))
                PMIFile = "";
            return write(true);
        }

        /// <summary>
        /// Writes the settings and input files only; the genetics are recomputed when it is opened.
        /// </summary>
        public bool SaveSmall()
        {
            return write(false);
        }

        private bool write(bool full)
        {
            string fullName = Path.Combine(ProjectFolder, ProjectFile);
            string savedPMI = PMIFile;
            if (!full) PMIFile = "";
            try
            {
                XmlWriterSettings xs = new XmlWriterSettings();
                xs.Indent = true;
                xs.NewLineHandling = NewLineHandling.Entitize;
                using (XmlWriter w = XmlWriter.Create(fullName, xs))
                {
                    w.WriteStartElement("PMxProject");
                    w.WriteAttributeString("Version", PMxVersion);
                    foreach (string f in SettingFields)
                        w.WriteElementString(f, ToText(GetType().GetField(f).GetValue(this)));
                    foreach (string f in ListFields)
                    {
                        w.WriteStartElement(f);
                        foreach (string item in (List<string>)GetType().GetField(f).GetValue(this))
                            w.WriteElementString("Item", item);
                        w.WriteEndElement();
                    }
                    foreach (string f in FilterFields)
                    {
                        TableFilter filter = (TableFilter)GetType().GetField(f).GetValue(this);
                        if (filter != null) w.WriteElementString(f, filter.FilterToString());
                    }
                    foreach (Pair p in Pairs)
                    {
                        w.WriteStartElement("Pair");
                        w.WriteAttributeString("Sire", p.Sire.ID);
                        w.WriteAttributeString("Dam", p.Dam.ID);
                        w.WriteAttributeString("NKids", ToText(p.NKids));
                        w.WriteAttributeString("ProbSuccess", ToText(p.ProbSuccess));
                        w.WriteAttributeString("MSI", p.MSI.ToString());
                        w.WriteEndElement();
                    }
                    foreach (Individual ind in Culls)
                        w.WriteElementString("Cull", ind.ID);
                    foreach (string file in Directory.GetFiles(WorkingFolder))
                    {
                        string fname = Path.GetFileName(file);
                        if (!full && (fname == savedPMI || fname.EndsWith(".bin")))
                            continue;
                        byte[] bytes = File.ReadAllBytes(file);
                        w.WriteStartElement("File");
                        w.WriteAttributeString("Name", fname);
                        string text = plainText(bytes);
                        if (text == null)
                        {
                            w.WriteAttributeString("Encoding", "base64");
                            w.WriteString(Convert.ToBase64String(bytes));
                        }
                        else
                            w.WriteString(text);
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                new PMxWarning("Project could not be saved", ex.Message).DisplayMessage();
                return false;
            }
            finally
            {
                PMIFile = savedPMI;
            }
            return true;
        }

        /// <summary>
        /// The file's text when it is UTF-8 that XML can hold as it is, else null.
        /// </summary>
        private static string plainText(byte[] bytes)
        {
            UTF8Encoding utf8 = new UTF8Encoding(false);
            string text = utf8.GetString(bytes);
            if (!Convert.ToBase64String(utf8.GetBytes(text)).Equals(Convert.ToBase64String(bytes)))
                return null;
            foreach (char c in text)
                if (c < ' ' && c != '\t' && c != '\r' && c != '\n')
                    return null;
            return text;
        }

        private static string ToText(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value == null ? "" : value.ToString();
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(DateTime)) return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static double ToDouble(string text)
        {
            return Convert.ToDouble(text, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Recommendations
        /// <summary>
        /// Reads recommendations into the individuals they name, from the file the main form saves
        /// (fields split by ';': ID, disposition, new location, breeding, mates, offspring, notes)
        /// or from the recommendations table saved as tab-separated text. Returns the individuals read.
        /// </summary>
        public List<Individual> ReadRecs(string fileName)
        {
            List<Individual> read = new List<Individual>();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(fileName);
            }
            catch
            {
                return read;
            }
            if (lines.Length < 1) return read;
            bool table = lines[0].Contains("\t");
            char[] listDelim = { '|', '[', ']' };
            // disposition, new location, breeding, mates, offspring and notes follow one another
            // from the Disposition column of the header row (its name or its text in the current
            // language), wherever the table's variable and hidden columns put it
            int d = Array.FindIndex(lines[0].Split(table ? '\t' : ';'), h => h.Trim() == "Disposition" || h.Trim() == StringLibrary.LookupValueFromKey("Disposition"));
            for (int l = 1; l < lines.Length; l++)
            {
                string[] f = lines[l].Split(table ? '\t' : ';');
                if (d < 1 || f.Length < d + 6) continue;
                Individual ind = GenPopulation.GetIndividual(f[0].Trim());
                if (ind == null) continue;
                ind.Recs.disp = (Disposition)recEnum(typeof(Disposition), f[d], (int)Disposition.Unknown);
                ind.Recs.newLocation = f[d + 1];
                ind.Recs.breedRec = (BreedRecommend)recEnum(typeof(BreedRecommend), f[d + 2], (int)BreedRecommend.Unknown);
                ind.Recs.mates.Clear();
                foreach (string m in f[d + 3].Split(listDelim, StringSplitOptions.RemoveEmptyEntries))
                {
                    Individual mate = GenPopulation.GetIndividual(m.Trim());
                    if (mate != null) ind.Recs.mates.Add(mate);
                }
                ind.Recs.offspring.Clear();
                foreach (string k in f[d + 4].Split(listDelim, StringSplitOptions.RemoveEmptyEntries))
                {
                    double n;
                    if (double.TryParse(k.Trim(), out n)) ind.Recs.offspring.Add(n);
                }
                ind.Recs.notes = f[d + 5];
                read.Add(ind);
            }
            return read;
        }

        /// <summary>
        /// A Disposition or BreedRecommend from its name or its text in the current language; an
        /// empty cell is Blank, other text Unknown.
        /// </summary>
        private int recEnum(Type type, string text, int unknown)
        {
            text = text.Trim();
            if (text == "")
                return (int)Enum.Parse(type, "Blank");
            foreach (string n in Enum.GetNames(type))
                if (text == n || text == StringLibrary.LookupValueFromKey(n))
                    return (int)Enum.Parse(type, n);
            return unknown;
        }
        #endregion

        #region Languages, variables and settings
        /// <summary>
        /// Switches every string of the program and the help index to another language.
        /// </summary>
        public void SetLanguage(string language)
        {
            StringLibrary = new PMxStrings(language);
            StringLibrary.LoadFont(LabelFontName, LabelFontSize);
            PMxWarning.StringLibrary = StringLibrary;
            try
            {
                PMxHelp.LoadHelp(language);
            }
            catch
            {
                // no help index: help opens the manual at its start
            }
            SetIndVars();
        }

        /// <summary>
        /// Lists the individual variables the tables can show (the Individual getters named _Get
        /// plus the variable, UDFs up to those read), in English and in the current language.
        /// </summary>
        public void SetIndVars()
        {
            EnglishVarNames.Clear();
            IndividualVarNames.Clear();
            if (GenPopulation != null) nUDFs = GenPopulation.UDFvars.Count;
            foreach (MethodInfo mi in typeof(Individual).GetMethods())
            {
                if (!mi.Name.StartsWith("_Get") || mi.GetParameters().Length > 0 || mi.IsStatic) continue;
                string v = mi.Name.Substring(4);
                int u;
                if (v.StartsWith("UDF") && int.TryParse(v.Substring(3), out u) && u > nUDFs) continue;
                if (EnglishVarNames.Contains(v)) continue;
                EnglishVarNames.Add(v);
                IndividualVarNames.Add(StringLibrary.LookupValueFromKey(v));
            }
        }

        /// <summary>
        /// The English variable name of a column header, which may be in the current language.
        /// </summary>
        public string findIndVar(string name)
        {
            int i = IndividualVarNames.IndexOf(name);
            if (i >= 0) return EnglishVarNames[i];
            return name;
        }

        /// <summary>
        /// Saves the per-user settings (build, fonts, advanced functions) beside the user's
        /// strings file.
        /// </summary>
        public bool SavePMxSettings()
        {
            try
            {
                string file = Path.Combine(Path.GetDirectoryName(LocalPMxStringsFile), "PMxSettings.txt");
                List<string> lines = new List<string>();
                lines.Add("PMxCustoms=" + PMxCustoms);
                lines.Add("TableFontName=" + TableFontName);
                lines.Add("TableFontSize=" + ToText(TableFontSize));
                lines.Add("LabelFontName=" + LabelFontName);
                lines.Add("LabelFontSize=" + ToText(LabelFontSize));
                lines.Add("Enabled=" + PMxStrings.Enabled.ToString());
                lines.Add("ShowAll=" + PMxStrings.ShowAll.ToString());
                File.WriteAllLines(file, lines.ToArray());
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void ReadPMxSettings(string file)
        {
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int i = line.IndexOf('=');
                if (i < 0) continue;
                string key = line.Substring(0, i);
                string val = line.Substring(i + 1);
                if (key == "PMxCustoms") PMxCustoms = val;
                else if (key == "TableFontName") TableFontName = val;
                else if (key == "TableFontSize") TableFontSize = Convert.ToSingle(val, CultureInfo.InvariantCulture);
                else if (key == "LabelFontName") { LabelFontName = val; StringLibrary.LoadFont(LabelFontName, LabelFontSize); }
                else if (key == "LabelFontSize") { LabelFontSize = Convert.ToSingle(val, CultureInfo.InvariantCulture); StringLibrary.LoadFont(LabelFontName, LabelFontSize); }
                else if (key == "Enabled") PMxStrings.Enabled = Convert.ToBoolean(val);
                else if (key == "ShowAll") PMxStrings.ShowAll = Convert.ToBoolean(val);
            }
        }
        #endregion

        #region Editing the strings and functions
        // While edittingPMxStrings is set, a click on a control switches its function off or on
        // again: its "Enable." string becomes "disable" (shown in red) or "enable". frmMain saves
        // these strings to the user's strings file when editing ends. Each returns true, so the
        // click does nothing else.
        private bool editPMxItem(string formName, string controlName, Action<Color> colour)
        {
            string key = "Enable." + formName + "." + controlName;
            if (StringLibrary.GetValueFromKey(key) == "disable")
            {
                StringLibrary.replaceString(key, "enable");
                colour(SystemColors.ControlText);
            }
            else
            {
                StringLibrary.replaceString(key, "disable");
                colour(Color.Red);
            }
            return true;
        }

        private bool editPMxControl(string formName, Control c)
        {
            return editPMxItem(formName, c.Name, delegate (Color col) { c.ForeColor = col; });
        }

        public bool editPMxBtn(string formName, Button c) { return editPMxControl(formName, c); }
        public bool editPMxLbl(string formName, Label c) { return editPMxControl(formName, c); }
        public bool editPMxLinkLabel(string formName, LinkLabel c) { return editPMxControl(formName, c); }
        public bool editPMxTextBox(string formName, TextBox c) { return editPMxControl(formName, c); }
        public bool editPMxRadio(string formName, RadioButton c) { return editPMxControl(formName, c); }
        public bool editPMxCheckBox(string formName, CheckBox c) { return editPMxControl(formName, c); }
        public bool editPMxCombo(string formName, ComboBox c) { return editPMxControl(formName, c); }
        public bool editPMxListBox(string formName, ListBox c) { return editPMxControl(formName, c); }
        public bool editPMxPanel(string formName, Panel c) { return editPMxControl(formName, c); }
        public bool editPMxGroup(string formName, GroupBox c) { return editPMxControl(formName, c); }
        public bool editPMxGrid(string formName, C1.Win.C1FlexGrid.C1FlexGrid c) { return editPMxControl(formName, c); }
        public bool editPMxChart(string formName, C1.Win.C1Chart.C1Chart c) { return editPMxControl(formName, c); }
        public bool editPMxRtf(string formName, RichTextBox c) { return editPMxControl(formName, c); }
        public bool editPMxDate(string formName, DateTimePicker c) { return editPMxControl(formName, c); }

        /// <summary>
        /// A tab control hands over its selected page.
        /// </summary>
        public bool editPMxTab(string formName, TabControl c)
        {
            TabPage page = c.SelectedTab;
            if (page == null) return false;
            return editPMxItem(formName, page.Name, delegate (Color col) { page.ForeColor = col; });
        }
        #endregion
    }
}
