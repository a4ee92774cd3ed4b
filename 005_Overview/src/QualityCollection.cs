/*
 * Builds, scores and stores a table of population indicators. Each Criteria, holding thresholds
 * and rates, becomes a Quality row with a value, details text and an optional chart, drawn from
 * the demography results, the Population and the regional comparison. The constructor loads
 * criteria from a binary file in the working folder, or builds the factory list and writes it,
 * then calls UpdateAll. UpdateAll runs its steps in a fixed order: rows are rebuilt from
 * tempCriteriaList, rated rows are summed into eight point totals, the four points-summary rows
 * are refilled from those totals, and CriteriaList is copied back from the rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Demography;
using Genetics;
using PMxCoreData;

namespace Overview
{
    /// <summary>
    /// Works on the one DemographyType and Population pair given to the constructor. Values are
    /// read from those objects only while UpdateAll or one of its steps runs, so each row shows
    /// their state at that moment. Nothing here refreshes the rows when those objects change later.
    /// </summary>
    public class QualityCollection
    {
        /// <summary>
        /// Source of the life tables, summary statistics, census series, frequency table and
        /// assumptions that nearly every row reads. It stays null when the constructor returns
        /// early, and any later update that reads it then throws.
        /// </summary>
        private DemographyType m_demog;
        /// <summary>
        /// Scaled generation length, copied once from OverallStats at construction time.
        /// </summary>
        private double T;
        /// <summary>
        /// Generation length in days, copied once at construction. LastEventDate uses it as the
        /// look-back window before the analysis date and as the divisor that turns the days since
        /// the last event into generations.
        /// </summary>
        private double TDays;
        /// <summary>
        /// Display text for generation length, assigned at the end of the constructor and appended
        /// to the NRisk and AgeOutlier details. The first UpdateAll inside the constructor runs
        /// before it is assigned, and C# string concatenation treats the null as empty text.
        /// </summary>
        public string T_Text;
        private Population m_pop;
        /// <summary>
        /// Full path of the criteria file inside the demography working folder. The startup import
        /// reads it and ExportDefaultCriteria writes it, so both use the same file.
        /// </summary>
        private string m_DefaultCriteriaFilename;
        /// <summary>
        /// Per-region subpopulations built from the same population and demography in the
        /// constructor; only the RegionsN20 row reads them.
        /// </summary>
        private CompareRegions m_RegionalInfo;
        /// <summary>
        /// Sum of Rating.Points over enabled, rated rows of type DemographicDataQuality and
        /// AllDataQuality, rebuilt from zero by every UpdateScores call.
        /// </summary>
        private int m_DemographicDataQualityPoints;
        /// <summary>
        /// Highest reachable value of the demographic data-quality total: each counted row adds the
        /// Points of the last Rate in its criteria.
        /// </summary>
        private int m_MaxDemogDQPoints;
        /// <summary>
        /// Sum of Rating.Points over enabled, rated rows of type GeneticDataQuality and
        /// AllDataQuality, so AllDataQuality points count here and in the demographic total.
        /// </summary>
        private int m_GeneticDataQualityPoints;
        private int m_MaxGeneticDQPoints;
        /// <summary>
        /// Status points summed from enabled, rated DemographicSummaryStat rows; its maximum comes
        /// from the last Rate of each counted row.
        /// </summary>
        private int m_DemographicPoints;
        private int m_MaxDemogPoints;
        /// <summary>
        /// Status points summed from enabled, rated GeneticSummaryStat rows; its maximum comes from
        /// the last Rate of each counted row.
        /// </summary>
        private int m_GeneticPoints;
        private int m_MaxGeneticPoints;
        private string m_StartUpFolder;

        /// <summary>
        /// Stamp read from the last criteria file that ImportCriteria loaded. The constructor
        /// compares it with m_DateDQFileUpdated to decide whether to offer the factory criteria.
        /// </summary>
        public DateTime VersionDateDQDefaultFile;
        /// <summary>
        /// Stamp of the factory criteria set kept in this class. ExportCriteria writes it into
        /// every file, so a file written here does not compare as older on the next start.
        /// </summary>
        private DateTime m_DateDQFileUpdated;

        /// <summary>
        /// The rows in display order, one for each criterion in tempCriteriaList. The setter swaps
        /// the list without recomputing the totals, the points rows or CriteriaList.
        /// </summary>
        public List<Quality> Qualities
        {
            get
            {
                return m_Qualities;
            }

            set
            {
                m_Qualities = value;
            }
        }

        /// <summary>
        /// Factory or imported criteria that ResetCriteriaToItsDefault, FindInCriteriaList and
        /// FindIndexInCriteriaList read. After a successful startup import it is the same list
        /// object as tempCriteriaList, so an import changes both.
        /// </summary>
        public List<Criteria> DefaultCriteriaList
        {
            get
            {
                return m_defaultCriteriaList;
            }

            set
            {
                m_defaultCriteriaList = value;
            }
        }

        /// <summary>
        /// Criteria taken back from the current rows by UpdateCriteriaList, so it reflects edits
        /// made through UpdateQualitiesFromCriteria and ResetCriteriaToItsDefault once that method
        /// runs again.
        /// </summary>
        public List<Criteria> CriteriaList
        {
            get
            {
                return m_CriteriaList;
            }

            set
            {
                m_CriteriaList = value;
            }
        }

        public string DefaultCriteriaFilename
        {
            get
            {
                return m_DefaultCriteriaFilename;
            }

            set
            {
                m_DefaultCriteriaFilename = value;
            }
        }

        /// <summary>
        /// Regional comparison built by the constructor; replacing it affects only the next
        /// RegionsN20 row that is built.
        /// </summary>
        public CompareRegions RegionalInfo
        {
            get
            {
                return m_RegionalInfo;
            }

            set
            {
                m_RegionalInfo = value;
            }
        }

        /// <summary>
        /// Totals exposed for display. Setting one does not change the points rows until
        /// UpdatePoints runs, and UpdateScores overwrites every total.
        /// </summary>
        public int DemographicDataQualityPoints
        {
            get
            {
                return m_DemographicDataQualityPoints;
            }

            set
            {
                m_DemographicDataQualityPoints = value;
            }
        }

        public int MaxDemogDGPoints
        {
            get
            {
                return m_MaxDemogDQPoints;
            }

            set
            {
                m_MaxDemogDQPoints = value;
            }
        }

        public int GeneticDataQualityPoints
        {
            get
            {
                return m_GeneticDataQualityPoints;
            }

            set
            {
                m_GeneticDataQualityPoints = value;
            }
        }

        public int MaxGeneticDQPoints
        {
            get
            {
                return m_MaxGeneticDQPoints;
            }

            set
            {
                m_MaxGeneticDQPoints = value;
            }
        }

        public int DemographicPoints
        {
            get
            {
                return m_DemographicPoints;
            }

            set
            {
                m_DemographicPoints = value;
            }
        }

        public int MaxDemogPoints
        {
            get
            {
                return m_MaxDemogPoints;
            }

            set
            {
                m_MaxDemogPoints = value;
            }
        }

        public int GeneticPoints
        {
            get
            {
                return m_GeneticPoints;
            }

            set
            {
                m_GeneticPoints = value;
            }
        }

        public int MaxGeneticPoints
        {
            get
            {
                return m_MaxGeneticPoints;
            }

            set
            {
                m_MaxGeneticPoints = value;
            }
        }

        /// <summary>
        /// Exposes the factory stamp; assigning it changes the stamp that later exports write into
        /// the criteria file.
        /// </summary>
        public DateTime DateDGDefaultFileUpdated
        {
            get
            {
                return m_DateDQFileUpdated;
            }

            set
            {
                m_DateDQFileUpdated = value;
            }
        }

        /// <summary>
        /// Localized labels that name the data set behind a row. Each row copies one of them, after
        /// the localized database prefix, into q.Database and appends it at the end of its Details.
        /// The lookups run once per instance, when the fields are initialized.
        /// </summary>
        private string database = PMxWarning.StringLibrary.LookupValueFromKey("Database") + ": ";
        private string dataAllselected = PMxWarning.StringLibrary.LookupValueFromKey("All selected individuals");
        private string dataUsedinLT = PMxWarning.StringLibrary.LookupValueFromKey("Individuals used in life table calculations");
        private string dataUsedinGenetics = PMxWarning.StringLibrary.LookupValueFromKey("Data used in Genetics");
        private string dataLiving = PMxWarning.StringLibrary.LookupValueFromKey("All living animals");
        private string dataSPARKSCensus = PMxWarning.StringLibrary.LookupValueFromKey("Studbook Census Export");

        /// <summary>
        /// Last write time of the running assembly's file, read once per instance from the file
        /// system.
        /// </summary>
        public DateTime DateOverviewBuild = new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime;

        /// <summary>
        /// Rows rebuilt by UpdateQualities. The list is cleared and refilled in place, so
        /// references to the list stay valid but references to old rows no longer reflect the
        /// table.
        /// </summary>
        private List<Quality> m_Qualities = new List<Quality>();
        private List<Criteria> m_defaultCriteriaList = new List<Criteria>();
        private List<Criteria> m_CriteriaList = new List<Criteria>();
        /// <summary>
        /// Working criteria list that UpdateQualities turns into rows. ImportCriteria clears and
        /// refills this same object, and CreateFactoryCriteriaAndUpdate replaces it with a fresh
        /// list. While it is also the default list, an import changes both.
        /// </summary>
        private List<Criteria> tempCriteriaList = new List<Criteria>();
        /// <summary>
        /// Carriage return plus line feed, used to break lines in every Details text.
        /// </summary>
        private string cr = "\r\n";

        public QualityCollection(DemographyType demog, Population pop)
        {
            // With either argument null, the instance keeps only its field initializers: empty
            // lists, null demography and population. UpdateAll then does nothing because
            // tempCriteriaList is empty, but CreateFactoryCriteriaAndUpdate reads m_demog and
            // throws.
            if(demog == null || pop == null)
            {
                return;
            }
            m_demog = demog;
            // Both generation values are captured once. Later changes to OverallStats reach only
            // code that reads m_demog directly, such as setDefaultCriteria and getModifier.
            TDays = m_demog.OverallStats.TDays;
            T = m_demog.OverallStats.Scaled_T;
            m_pop = pop;

            // The file name is fixed, so every collection built on the same working folder reads
            // and writes one shared default criteria file.
            m_DefaultCriteriaFilename = m_demog.WorkingFolder + "\\DefaultPMxDataQualityCriteria.bin";

            // Built before any row, because the first UpdateAll reads it for RegionsN20.
            m_RegionalInfo = new CompareRegions(m_pop, m_demog);

            // Fixed stamp of the factory criteria set. A loaded file whose stored stamp is earlier
            // triggers the prompt below.
            m_DateDQFileUpdated = PMxDates.ParseDate("05/02/2013");// This is the date of the default DQI file coming with the Overview

            // ImportCriteria returns false for a missing, locked or unreadable file, or for one
            // that does not deserialize as ObjectToSeralize. On success it fills tempCriteriaList
            // and sets VersionDateDQDefaultFile.
            if (ImportCriteria(m_DefaultCriteriaFilename))       // if default file exists
            {
                // This assignment shares the list object instead of copying it, so the defaults
                // and the working list stay identical until one of them is replaced.
                m_defaultCriteriaList = tempCriteriaList;           // the imported criteria are the defaults
                // Files written by ExportCriteria carry m_DateDQFileUpdated, so only a file
                // stamped earlier than that reaches this prompt.
                if (VersionDateDQDefaultFile < m_DateDQFileUpdated)
                {
                    // The message lines describe the three choices the dialog offers; the shown
                    // code handles only the OK result.
                    PMxWarning defaulFileWarning = new PMxWarning("Data Quality Indicators",
                        "Data Quality File definitions have been updated",
                        true,
                        true,
                        true);
                    defaulFileWarning.AddLineToMessage(string.Format("Your default Data Quality Setting file ('DefaultPMxDataQualityCriteria.bin')" +
                        " may not be up-to-date"));
                    defaulFileWarning.AddLineToMessage("");
                    defaulFileWarning.AddLineToMessage("Select 'OK' to use updated Data Quality Indicators");
                    defaulFileWarning.AddLineToMessage("Select 'Cancel' to use your current file");
                    defaulFileWarning.AddLineToMessage("Select 'Exit PMx' to Exit PMx");
                    // OK rebuilds the factory criteria, reruns UpdateAll and overwrites the file.
                    // Any other result keeps the imported criteria in use here.
                    DialogResult result = defaulFileWarning.DisplayMessageReturnDialogResult();
                    if (result == DialogResult.OK)
                    {
                        CreateFactoryCriteriaAndUpdate();
                    }
                }
            }
            else                                                    // create default data quality file
            {
                // When no usable file exists, the factory list becomes both the defaults and the
                // working list. It is also written to m_DefaultCriteriaFilename so the next start
                // finds it.
                CreateFactoryCriteriaAndUpdate();
            }
            // Runs on every path. After a factory rebuild this is a second full pass over the same
            // criteria, with the same result.
            UpdateAll();



            // T
            string TU = m_demog.DemoAssumptions.UDACUnit.ToString();
            // Generation length converted from days to the age-class unit with one decimal,
            // followed by the localized unit name.
            string TstringDisplay = PMxDates.ConvertDaysToUnit((int)m_demog.OverallStats.TDays, m_demog.DemoAssumptions.UDACUnit).ToString("0.0") + " " + PMxWarning.StringLibrary.LookupValueFromKey(TU);
            // Adds the whole-day count in brackets, so the same text shows T in the display unit
            // and in days.
            T_Text = PMxWarning.StringLibrary.LookupValueFromKey("Generation Length") + " (T) = " + TstringDisplay + " (" + m_demog.OverallStats.TDays.ToString("0") + " " + PMxWarning.StringLibrary.LookupValueFromKey("days") + ")";
        }

        /// <summary>
        /// The order matters. UpdateScores reads the ratings of the rows made by UpdateQualities,
        /// UpdatePoints reads the totals from UpdateScores, and UpdateCriteriaList copies criteria
        /// from the final rows. Rows are rebuilt from tempCriteriaList, so criteria copied into
        /// single rows by UpdateQualitiesFromCriteria are replaced.
        /// </summary>
        public void UpdateAll()
        {
            UpdateQualities();
            UpdateScores();
            UpdatePoints();
            UpdateCriteriaList(Qualities);
        }

        /// <summary>
        /// Uses setDefaultCriteria, which reads generation length from m_demog, so it needs a
        /// non-null demography. The same new list becomes the defaults and the working list, the
        /// rows are rebuilt, and the result is written to the default file. A failed write shows
        /// only in ExportCriteria's return value, which ExportDefaultCriteria drops.
        /// </summary>
        public void CreateFactoryCriteriaAndUpdate()
        {
            m_defaultCriteriaList = tempCriteriaList = setDefaultCriteria();
            UpdateAll();
            ExportDefaultCriteria();
        }

        /// <summary>
        /// Update the DGPoints, MaxDGPoints, DemogPoints, MaxDemogPoints
        /// </summary>
        public void UpdateScores()
        {
            // All eight totals restart at zero, so repeated calls replace the totals instead of
            // adding to them.
            m_DemographicPoints = 0;
            m_MaxDemogPoints = 0;
            m_GeneticPoints = 0;
            m_MaxGeneticPoints = 0;
            m_DemographicDataQualityPoints = 0;
            m_MaxDemogDQPoints = 0;
            m_GeneticDataQualityPoints = 0;
            m_MaxGeneticDQPoints = 0;
            // Only enabled rows with HasRatings true count. Label, Points and Header rows are
            // skipped, so the summary rows never add to the totals they display. Each counted row
            // adds its Rating.Points, and adds the Points of the last entry in Criteria.Rates to
            // the maximum. An empty Rates array throws here, and this method has no catch.
            foreach (Quality q in m_Qualities)
            {
                if (q.Enabled == true)
                {
                    if (q.HasRatings == false)
                    {
                        continue;
                    }
                    else if (q.Type == Quality.QualityType.Label)
                    {
                        continue;
                    }
                    else if (q.Type == Quality.QualityType.Points)
                    {
                        continue;
                    }
                    else if (q.Type == Quality.QualityType.Header)
                    {
                        continue;
                    }
                    else if (q.Type == Quality.QualityType.DemographicDataQuality)
                    {
                        this.m_DemographicDataQualityPoints += q.Rating.Points;
                        // Example: with standardBins the last Rate is Red worth 3, so a row rated
                        // Yellow adds 1 to the total and 3 to the maximum. A row using the raised
                        // points of NRisk or PropPedKnown adds 12 to the maximum.
                        this.m_MaxDemogDQPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                    }
                    else if (q.Type == Quality.QualityType.GeneticDataQuality)
                    {
                        this.m_GeneticDataQualityPoints += q.Rating.Points;
                        this.m_MaxGeneticDQPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                    }
                    else if (q.Type == Quality.QualityType.AllDataQuality)
                    {
                        // AllDataQuality rows add the same points and the same maximum to both the
                        // demographic and the genetic data-quality totals.
                        this.m_DemographicDataQualityPoints += q.Rating.Points;
                        this.m_MaxDemogDQPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                        this.m_GeneticDataQualityPoints += q.Rating.Points;
                        this.m_MaxGeneticDQPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                    }
                    else if (q.Type == Quality.QualityType.GeneticSummaryStat)
                    {
                        // Summary-stat rows feed the status totals, not the data-quality totals,
                        // so the two kinds of concern are reported separately.
                        this.m_GeneticPoints += q.Rating.Points;
                        this.m_MaxGeneticPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                    }
                    else if (q.Type == Quality.QualityType.DemographicSummaryStat) {
                        this.m_DemographicPoints += q.Rating.Points;
                        this.m_MaxDemogPoints += q.Criteria.Rates[q.Criteria.Rates.Length - 1].Points;
                    }
                }
            }
        }

        /// <summary>
        /// Update the qualities object
        /// </summary>
        public void UpdateQualities()
        {
            // Clearing first drops the old Quality objects rather than updating them. Each
            // Criteria in tempCriteriaList yields one new row, in the same order.
            this.m_Qualities.Clear();
            foreach (Criteria c in this.tempCriteriaList)
            {
                this.m_Qualities.Add(UpdateThisQuality(c));
            }
        }

        /// <summary>
        /// Refills the four points-summary rows after UpdateScores, overwriting the values
        /// UpdateThisQuality gave them from older totals. Each becomes a Points row whose Value is
        /// earned points over maximum points and whose Rating.Points is the earned points.
        /// </summary>
        private void UpdatePoints()
        {
            foreach (Quality q in m_Qualities)
            {
                // There is no default case, so rows with any other name are left as
                // UpdateThisQuality built them.
                Quality.QualityName name = q.Criteria.Name;
                switch (name)
                {
                    case Quality.QualityName.DemogDQPoints:
                        try
                        {
                            q.Type = Quality.QualityType.Points;
                            q.HasChart = false;
                            // Example: 6 earned points of a 24 maximum give 0.25. Both operands
                            // are doubles, so a zero maximum gives NaN or infinity instead of an
                            // exception, and the catch below does not disable the row.
                            q.Value = (double)m_DemographicDataQualityPoints / (double)m_MaxDemogDQPoints;
                            q.Rating.Points = m_DemographicDataQualityPoints;
                            // Details show the earned and maximum points, the status colour, a
                            // blank line, then the long criteria text.
                            q.Details = m_DemographicDataQualityPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxDemogDQPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                            // status
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                            // criteria
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                            // Set explicitly, so the row is shown and rated even if an earlier
                            // state disabled it.
                            q.HasRatings = true;
                            q.Enabled = true;
                        }
                        catch
                        {
                            // Any exception, such as a null Rating or Criteria, disables only this
                            // row; the loop goes on with the others.
                            q.Enabled = false;
                        }
                        break;
                    // Uses the genetic data-quality total and maximum, built the same way as the
                    // demographic row above.
                    case Quality.QualityName.GeneticDQPoints:
                        try
                        {
                            q.Type = Quality.QualityType.Points;
                            q.HasChart = false;
                            q.Value = (double)m_GeneticDataQualityPoints / (double)m_MaxGeneticDQPoints;
                            q.Rating.Points = m_GeneticDataQualityPoints;
                            q.Details = m_GeneticDataQualityPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxGeneticDQPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                            // status
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                            // criteria
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                            q.HasRatings = true;
                            q.Enabled = true;
                        }
                        catch
                        {
                            q.Enabled = false;
                        }
                        break;
                    // Status rows use the summary-stat totals; this one shows the demographic
                    // status points.
                    case Quality.QualityName.DemogStatusPoints:
                        try
                        {
                            q.Type = Quality.QualityType.Points;
                            q.HasChart = false;
                            q.Value = (double)m_DemographicPoints / (double)m_MaxDemogPoints;
                            q.Rating.Points = m_DemographicPoints;
                            q.Details = m_DemographicPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxDemogPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                            // status
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                            // criteria
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                            q.HasRatings = true;
                            q.Enabled = true;
                        }
                        catch
                        {
                            q.Enabled = false;
                        }
                        break;
                    // Shows the genetic status points against their maximum.
                    case Quality.QualityName.GeneticStatusPoints:
                        try
                        {
                            q.Type = Quality.QualityType.Points;
                            q.HasChart = false;
                            q.Value = (double)m_GeneticPoints / (double)m_MaxGeneticPoints;
                            q.Rating.Points = m_GeneticPoints;
                            q.Details = m_GeneticPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxGeneticPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                            // status
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                            // criteria
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                            q.HasRatings = true;
                            q.Enabled = true;
                        }
                        catch
                        {
                            q.Enabled = false;
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Update quality based on Criteria c
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private Quality UpdateThisQuality(Criteria c)
        {
            // Builds one row from one criterion. Each case fills Type, Value or StringValue,
            // Details and, where charted, Chart inside its own try, so an indicator whose inputs
            // fail is disabled without affecting the others.
            Quality q = new Quality();
            // The criterion object itself is attached, not a copy. Changes made here, such as
            // Modifier or IsLessThan, also land in tempCriteriaList and, after a startup import,
            // in the defaults.
            q.Criteria = c;
            // Modifier is 1 unless IsModify is set; otherwise it is the generation length in the
            // age-class unit. Only the AgeOutlier case multiplies a break by it.
            q.Criteria.Modifier = getModifier(q);

            // based on the quality, do something
            Quality.QualityName name = c.Name;
            // A name with no case returns a row that carries only its criterion and the Quality
            // defaults.
            switch (name)
            {
                // Section separators have no value and no rating, and users cannot edit them.
                case Quality.QualityName.Header:
                    q.Type = Quality.QualityType.Header;
                    q.CanEdit = false;
                    break;
                // During UpdateQualities these totals still hold the values from the previous
                // UpdateScores, zero on the first pass. UpdatePoints replaces them once the new
                // totals exist.
                case Quality.QualityName.DemogDQPoints:
                    try
                    {
                        q.Type = Quality.QualityType.Points;
                        q.HasChart = false;
                        // On the first pass both operands are zero, so Value is NaN until
                        // UpdatePoints recomputes it.
                        q.Value = (double)m_DemographicDataQualityPoints / (double)m_MaxDemogDQPoints;
                        q.Rating.Points = m_DemographicDataQualityPoints;
                        q.Details = m_DemographicDataQualityPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxDemogDQPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.GeneticDQPoints:
                    try
                    {
                        q.Type = Quality.QualityType.Points;
                        q.HasChart = false;
                        q.Value = (double)m_GeneticDataQualityPoints / (double)m_MaxGeneticDQPoints;
                        q.Rating.Points = m_GeneticDataQualityPoints;
                        q.Details = m_GeneticDataQualityPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxGeneticDQPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.DemogStatusPoints:
                    try
                    {
                        q.Type = Quality.QualityType.Points;
                        q.HasChart = false;
                        q.Value = (double)m_DemographicPoints / (double)m_MaxDemogPoints;
                        q.Rating.Points = m_DemographicPoints;
                        q.Details = m_DemographicPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxDemogPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.GeneticStatusPoints:
                    try
                    {
                        q.Type = Quality.QualityType.Points;
                        q.HasChart = false;
                        q.Value = (double)m_GeneticPoints / (double)m_MaxGeneticPoints;
                        q.Rating.Points = m_GeneticPoints;
                        q.Details = m_GeneticPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("of Maximim") + " "
                                    + m_MaxGeneticPoints.ToString()
                                    + " " + PMxWarning.StringLibrary.LookupValueFromKey("Points") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString();
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Counts the regions whose N is at least 20 and charts every region's N by name.
                // Example: regions with N of 35, 12 and 20 give a Value of 2 and three bars.
                case Quality.QualityName.RegionsN20:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.Database = database + this.dataLiving;
                        q.HasChart = true;
                        q.Value = 0;
                        // A single bar series: one N per region, in the same order as the names
                        // added to xDataString.
                        List<double> Ns = new List<double>();
                        foreach (SubPopulation s in m_RegionalInfo.SubPops)
                        {
                            if (s.N >= 20)
                            {
                                q.Value += 1;
                            }

                            q.Chart.xDataString.Add(s.Name);
                            Ns.Add((double)s.N);
                        }
                        q.Chart.yData.Add(Ns);
                        // Details list the count, then each region's name and N, then status,
                        // criteria and database.
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Number of regions with N >= 20: ") + q.ValueToString + cr;
                        foreach (SubPopulation s in m_RegionalInfo.SubPops)
                        {
                            q.Details += s.Name + ": " + s.N + cr;
                        }
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // database
                        q.Details += q.Database;
                        // Bars are labelled by region name rather than by a numeric x value.
                        q.Chart.Type = ChartType.BarTextLabels;
                        q.Chart.xAxisLabel = "N";
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;

                case Quality.QualityName.LastLx:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.Database = database + this.dataUsedinLT;
                        double malelx = 0, femalelx = 0;
                        // Continuous birth flow reads the midpoint series LMidx, otherwise Lx.
                        // Only the female table's assumption decides, and the same series is used
                        // for both sexes. Last throws on an empty series, which disables the row.
                        if (m_demog.FemaleActualLT.Assumptions.BirthFlowType == Demography.DemoEnums.BirthFlowType.Continuous)
                        {
                            malelx = m_demog.MaleActualLT.LMidx.Last();
                            femalelx = m_demog.FemaleActualLT.LMidx.Last();
                        }
                        else
                        {
                            malelx = m_demog.MaleActualLT.Lx.Last();
                            femalelx = m_demog.FemaleActualLT.Lx.Last();
                        }
                        // The larger final survivorship of the two sexes is reported, and a tie is
                        // labelled Females. Example: male 0.05 and female 0.12 give 0.12 for
                        // Females.
                        q.Value = Math.Max(malelx, femalelx);
                        SexCode LastLxSex;
                        if (malelx > femalelx)
                            LastLxSex = SexCode.Male;
                        else
                            LastLxSex = SexCode.Female;
                        // Details show the reported value, the sex it came from, status, criteria,
                        // both sexes' values with three decimals, then the database label.
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Last value of Lx") + " = " + q.Value.ToString("0.000") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For sex where this is higher") + " (";
                        if (LastLxSex == SexCode.Male)
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Males");
                        else
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Females");
                        q.Details += ")" + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Males") + ": " + malelx.ToString("0.000") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Females") + ": " + femalelx.ToString("0.000") + cr;
                        // database
                        q.Details += q.Database;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = Tools.ConvertIntListToDouble(this.m_demog.MaleActualLT.DisplayAgeClassAs);
                        // The chart uses the same series choice as the value, with males added
                        // first to match the legend order.
                        if (m_demog.FemaleActualLT.Assumptions.BirthFlowType == Demography.DemoEnums.BirthFlowType.Continuous)
                        {
                            q.Chart.yData.Add(m_demog.MaleActualLT.LMidx);
                            q.Chart.yData.Add(m_demog.FemaleActualLT.LMidx);
                        }
                        else
                        {
                            q.Chart.yData.Add(m_demog.MaleActualLT.Lx);
                            q.Chart.yData.Add(m_demog.FemaleActualLT.Lx);
                        }

                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                        q.Chart.yAxisLabel = "Lx";
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Rated in both data-quality totals as AllDataQuality; it measures how far the
                // data's current date lags the analysis date.
                case Quality.QualityName.Currentness:
                    try
                    {
                        q.Type = Quality.QualityType.AllDataQuality;
                        q.HasChart = false;
                        // Only the first export filter is read; an empty filter list throws and
                        // disables the row.
                        Population.FilterInfo filter = m_pop.ExportFilters[0];
                        // Year 1 is DateTime's minimum and is read as no current date set, so the
                        // row is disabled. This break leaves the switch directly, skipping the
                        // rest of the case.
                        if(filter.CurrentThu.Year ==1)
                        {
                            q.Enabled = false;
                            break;
                        }
                        DateTime date = m_pop.ExportFilters[0].CurrentThu;
                        // Whole days from the current date to the analysis date. A current date
                        // after the analysis date gives a negative value. Example: a current date
                        // 45 days before the analysis date gives 45. The factory bounds for this
                        // row are already in days, so its IsModify is false.
                        TimeSpan ts = m_pop.AnalysisDate - date;
                        q.Value = ts.Days;
                        q.Details = "# " + PMxWarning.StringLibrary.LookupValueFromKey("Days between Current Date and Analysis Date") + " = " + q.Value.ToString() + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // --------------
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Current Date") + ": " + date.ToShortDateString() + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Analysis Date") + ": " + m_pop.AnalysisDate.ToLongDateString();
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;

                // Reports the youngest age at which the smoothed number at risk drops below 20,
                // taking the earlier of the two sexes.
                case Quality.QualityName.NRisk:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        // Each sex's mortality risk series is smoothed, then getNrisk returns the
                        // display age where the smoothed count first falls below 20.
                        int malenrisk = getNrisk(smoothRisk(m_demog.MaleActualLT), m_demog.MaleActualLT.Assumptions.AgeReportingUnit);
                        int femalenrisk = getNrisk(smoothRisk(m_demog.FemaleActualLT), m_demog.FemaleActualLT.Assumptions.AgeReportingUnit);
                        // The earlier age of the two sexes is reported, and a tie goes to Males.
                        // Example: males drop below 20 at age 6 and females at age 9, giving 6 for
                        // Males.
                        q.Value = Math.Min(malenrisk, femalenrisk);
                        SexCode lowsex;
                        if (malenrisk <= femalenrisk)
                            lowsex = SexCode.Male;
                        else
                            lowsex = SexCode.Female;

                        q.Database = database + this.dataUsedinLT;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.PlotScatterLine;
                        // The chart shows the raw and the smoothed risk of the sex that set the
                        // value, so the reader sees where smoothing crossed 20.
                        if (lowsex == SexCode.Male)
                        {
                            q.Chart.xData = Tools.ConvertIntListToDouble(this.m_demog.MaleActualLT.DisplayAgeClassAs);
                            q.Chart.yData.Add(m_demog.MaleActualLT.RiskMortality);
                            q.Chart.yData.Add(smoothRisk(m_demog.MaleActualLT));
                        }
                        else
                        {
                            q.Chart.xData = Tools.ConvertIntListToDouble(this.m_demog.FemaleActualLT.DisplayAgeClassAs);
                            q.Chart.yData.Add(m_demog.FemaleActualLT.RiskMortality);
                            q.Chart.yData.Add(smoothRisk(m_demog.FemaleActualLT));
                        }

                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLabel = "# " + PMxWarning.StringLibrary.LookupValueFromKey("at Risk");
                        q.Chart.yAxisLegend.Add("# " + PMxWarning.StringLibrary.LookupValueFromKey("Risk"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Smoothed") + " # " + PMxWarning.StringLibrary.LookupValueFromKey("Risk"));

                        // Details show the age with one decimal, the sex, status, criteria, both
                        // sexes' ages, the generation length text and the database label.
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Age when Smoothed N Risk first < 20") + " = " + q.Value.ToString("0.0") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For sex where this occurs earliest") + " (";
                        if (lowsex == SexCode.Male)
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Males");
                        else
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Females");
                        q.Details += ")" + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Males") + ": " + malenrisk.ToString() + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Females") + ": " + femalenrisk.ToString() + cr;
                        q.Details += T_Text + cr;
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;

                // Finds the oldest selected individual and lists every individual older than a cut
                // taken from the criteria breaks scaled by generation length.
                case Quality.QualityName.AgeOutlier:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        int maxage = 0;
                        // Largest AgeDays among the selected individuals, starting from 0, so an
                        // empty selection reports age 0.
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            if (i.AgeDays > maxage)
                                maxage = i.AgeDays;
                        }
                        q.Database = database + this.dataAllselected;
                        // Ages are converted to the age-class unit of the female life table's
                        // assumptions, which the listing and the cut below also use.
                        q.Value = PMxDates.ConvertDaysToUnit(maxage, m_demog.FemaleActualLT.Assumptions.UDACUnit);
                        // The second-to-last break sets the age cut for the listing. With fewer
                        // than two breaks index 0 is used, and an empty Breaks array throws and
                        // disables the row.
                        int lastbreakindex = q.Criteria.Breaks.Length - 2;
                        if (lastbreakindex < 0)
                        {
                            lastbreakindex = 0;
                        }
                        List<Individual> oldestage = new List<Individual>();
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            // Ages are compared in the age-class unit against the break times
                            // Modifier. Example: factory breaks 3.5, 4 and 5 with a Modifier of 8
                            // give a cut of 4 × 8 = 32, and every selected individual older than
                            // 32 units is listed by ID.
                            if (PMxDates.ConvertDaysToUnit(i.AgeDays, m_demog.FemaleActualLT.Assumptions.UDACUnit) > (q.Criteria.Breaks[lastbreakindex] * q.Criteria.Modifier))
                            {
                                oldestage.Add(i);
                            }
                        }
                        q.HasChart = false;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Age of Oldest Individual") + " = "
                            + q.Value.ToString("0.0") + " " + m_demog.FemaleActualLT.Assumptions.UDACUnit.ToString() + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        q.Details += T_Text + cr;
                        // The heading prints the unscaled break with a T suffix, while the listing
                        // used the break after scaling by Modifier.
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Individuals with age") + " > " + q.Criteria.Breaks[lastbreakindex].ToString("0.0") + "T" + cr;
                        foreach (Individual i in oldestage)
                        {
                            q.Details += " '" + i.ID + "' Age = " + PMxDates.ConvertDaysToUnit(i.AgeDays, m_demog.FemaleActualLT.Assumptions.UDACUnit).ToString("0.0") + " " + cr;
                        }
                        q.Details += cr + q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Unrated text rows: each shows StringValue only and, with HasRatings false, never
                // reaches the totals.
                case Quality.QualityName.CommonName:
                    try
                    {
                        q.Type = Quality.QualityType.Label;
                        q.HasChart = false;
                        // Title-cased common name from the first export filter; an empty filter
                        // list throws and disables the row.
                        q.StringValue = Tools.ToTitleCase(m_pop.ExportFilters[0].CommonName);
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.ScientificName:
                    try
                    {
                        q.Type = Quality.QualityType.Label;
                        q.HasChart = false;
                        q.StringValue = Tools.ToTitleCase(m_pop.ExportFilters[0].ScientificName);
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.CurrentDate:
                    try
                    {
                        q.Type = Quality.QualityType.Label;
                        q.HasChart = false;
                        // Short-date text of the first export filter's current date.
                        q.StringValue = m_pop.ExportFilters[0].CurrentThu.ToShortDateString();
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;

                // Share of births whose parents have unknown age, from the frequency table that
                // the life-table calculation uses.
                case Quality.QualityName.BirthsUnkParents:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.Database = database + this.dataUsedinLT;
                        // Both counts come from FrequencyDataTable; a null table throws here and
                        // disables the row.
                        double value = m_demog.FrequencyDataTable.NBirthsToUnknownAgeParents / m_demog.FrequencyDataTable.NTotalBirths;
                        q.Value = value;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of Births to Unknown-Aged Parents") + " = " + q.Value.ToString("0.00") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Births to Unknown Age Parents") + " = " + m_demog.FrequencyDataTable.NBirthsToUnknownAgeParents.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Births to Known Age Parents") + " = " + m_demog.FrequencyDataTable.NBirthstoKnownAgeParents.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Total Births") + " = " + m_demog.FrequencyDataTable.NTotalBirths.ToString() + cr;
                        // database
                        q.Details += q.Database;
                        q.HasChart = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Rated in both data-quality totals; it reports how much of the clean selected
                // data has a sex other than male or female.
                case Quality.QualityName.UnkSex:
                    try
                    {
                        q.Type = Quality.QualityType.AllDataQuality;
                        q.HasChart = false;
                        // A null FrequencyDataTable is turned into an exception so the catch
                        // disables the row, even though the counts below come from the selected
                        // individuals.
                        if (m_demog.FrequencyDataTable == null)
                        {
                            throw new Exception();
                        }
                        bool goodmove = true;
                        double nan = 0;  //unknown sex
                        double nas = 0;  //abnormal sex
                        double nos = 0;  //abnormal sex
                        double nher = 0;  //hermaphrodites
                        double nmale = 0;
                        double nfemale = 0;
                        double notherms = 0;  //males and females
                        double notnher = 0;  //all other sexes

                        // An individual is counted only if every one of its moves has dataGood
                        // set; one bad move removes it from all counts. Sex codes outside the six
                        // listed cases are not counted.
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            goodmove = true;
                            foreach (move m in i.dMoves)
                            {
                                if (!m.dataGood)
                                {
                                    goodmove = false;
                                    break;
                                }
                            }
                            if (goodmove)
                            {
                                switch (i.Sex)
                                {
                                    case SexCode.Male:
                                        nmale++;
                                        break;
                                    case SexCode.Female:
                                        nfemale++;
                                        break;
                                    case SexCode.Asexual:
                                        nas++;
                                        break;
                                    case SexCode.Abnormal:
                                        nos++;
                                        break;
                                    case SexCode.Hermaphrodite:
                                        nher++;
                                        break;
                                    case SexCode.Unknown:
                                        nan++;
                                        break;
                                }
                                // notherms sums males and females; notnher sums asexual, abnormal,
                                // hermaphrodite and unknown.
                                notherms = nmale + nfemale;
                                notnher = nas + nos + nher + nan;
                            }
                        }
                        q.Database = database + this.dataUsedinLT;
                        // With no unknown, male or female individual counted, the throw disables
                        // the row.
                        if (nan + notherms == 0)
                        {
                            throw new Exception();
                        }
                        // Example: 90 males and females plus 6 unknown and 4 hermaphrodites give
                        // 10 / (10 + 90) = 0.10.
                        q.Value = notnher / (notnher + notherms);
                        q.HasChart = false;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of animals in data with ??? Sex") + " = " + q.Value.ToString("0.00") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += "# ??? " + PMxWarning.StringLibrary.LookupValueFromKey("Sex") + " = " + nan.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Males") + " = " + nmale.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Females") + " = " + nfemale.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Abnormal") + PMxWarning.StringLibrary.LookupValueFromKey("Sex") + " = " + nas.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Abnormal") + PMxWarning.StringLibrary.LookupValueFromKey("Sex") + " = " + nos.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Asexual") + " = " + nas.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Hermaphrodites") + " = " + nher.ToString() + cr;
                        // database
                        q.Details += q.Database;
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Share of selected individuals whose birth date is missing or marked as not
                // estimated.
                case Quality.QualityName.UnkBirthDates:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = false;
                        double unkdates = 0;
                        if (m_demog.FrequencyDataTable == null)
                        {
                            throw new Exception();
                        }
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            // Year 1, DateTime's minimum, is treated as no birth date. Estimate
                            // types Unknown and Undetermined also count, even when a date is
                            // filled in.
                            if (i.BirthDate.Year == 1 || i.DOBEst.Type == DateEstTypes.Unknown || i.DOBEst.Type == DateEstTypes.Undetermined)
                            {
                                unkdates++;
                            }
                        }
                        q.Database = database + this.dataAllselected;
                        // Divided by every selected individual. Example: 15 of 200 give 0.075. An
                        // empty selection gives 0/0 in double arithmetic, which is NaN, not an
                        // exception.
                        q.Value = unkdates / m_pop.IndividualListDemSelected.Count;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of")
                            + " " + PMxWarning.StringLibrary.LookupValueFromKey("Births with Date") + " ??? = "
                            + q.Value.ToString("0.00") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Births with Date") + " ??? = " + unkdates.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Total Births") + " = " + m_pop.IndividualListDemSelected.Count.ToString() + cr;
                        // database
                        q.Details += q.Database;
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Ratio of moves ending as lost to follow-up to moves ending in death, over all
                // moves of the selected individuals.
                case Quality.QualityName.LTFDeaths:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = false;
                        q.Database = database + this.dataAllselected;
                        if (m_demog.FrequencyDataTable == null)
                        {
                            throw new Exception();
                        }
                        double ltfs = 0;
                        double deaths = 0;
                        // Every move of every selected individual is checked, so an individual
                        // whose records hold several exits contributes each one. Example: 3 lost
                        // and 30 deaths give 0.10.
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            foreach (move m in i.dMoves)
                            {
                                if (m.typeout == MoveType.Lost)
                                {
                                    ltfs++;
                                }
                                if (m.typeout == MoveType.Death)
                                {
                                    deaths++;
                                }
                            }
                        }
                        // Both counts are doubles, so zero deaths give infinity or NaN rather than
                        // an exception.
                        q.Value = ltfs / deaths;
                        q.HasChart = false;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Ratio of Animals LTF Over Deaths") + " = " + q.Value.ToString("0.00") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += "# LTF = " + ltfs.ToString() + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Deaths") + " = " + deaths.ToString() + cr;
                        // database
                        q.Details += q.Database;
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;

                // Reports mortality at the age of the last recorded event, taking the higher of
                // the two sexes.
                case Quality.QualityName.LastMx:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = true;
                        q.Database = database + this.dataAllselected;
                        double malemx = 0, femalemx = 0;
                        // LastEventAge is truncated to an index into Mx, and an age past the end
                        // of the series gives 0 for that sex. Example: a last event age of 14.7
                        // reads Mx[14].
                        if ((int)m_demog.MaleActualLT.LastEventAge <= m_demog.MaleActualLT.Mx.Count - 1)
                        {
                            malemx = m_demog.MaleActualLT.Mx[(int)(m_demog.MaleActualLT.LastEventAge)];
                        }
                        else
                        {
                            malemx = 0;
                        }
                        if ((int)(m_demog.FemaleActualLT.LastEventAge) <= m_demog.FemaleActualLT.Mx.Count - 1)
                        {
                            femalemx = m_demog.FemaleActualLT.Mx[(int)(m_demog.FemaleActualLT.LastEventAge)];
                        }
                        else
                        {
                            femalemx = 0;
                        }

                        // The larger of the two sexes is reported, and a tie is labelled Females.
                        q.Value = Math.Max(malemx, femalemx);
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        // Both sexes' Mx are charted over the male table's display ages.
                        q.Chart.xData = Tools.ConvertIntListToDouble(this.m_demog.MaleActualLT.DisplayAgeClassAs);
                        q.Chart.yData.Add(m_demog.MaleActualLT.Mx);
                        q.Chart.yData.Add(m_demog.FemaleActualLT.Mx);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                        q.Chart.yAxisLabel = "Mx";
                        SexCode LastMxSex;
                        if (malemx > femalemx)
                            LastMxSex = SexCode.Male;
                        else
                            LastMxSex = SexCode.Female;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Mx at oldest age") + " = " + q.Value.ToString("0.000") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For sex where this is higher") + " (";
                        if (LastMxSex == SexCode.Male)
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Males");
                        else
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Females");
                        q.Details += ")" + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Males") + ": " + malemx.ToString("0.000") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("For Females") + ": " + femalemx.ToString("0.000") + cr;
                        // The age of last event shown is the larger of the two sexes, with no
                        // decimals.
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Age of last event") + ": " + Math.Max(m_demog.MaleActualLT.LastEventAge, m_demog.FemaleActualLT.LastEventAge).ToString("0") + cr;
                        // database
                        q.Details += q.Database;
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Tests whether birth and death dates fall on Jan 1, Jul 1 or Dec 31 more often
                // than chance, and turns the chi-square result into a coarse p level.
                case Quality.QualityName.SuspectDates:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = false;
                        q.Database = database + this.dataUsedinLT;

                        if (m_demog.FrequencyDataTable == null)
                        {
                            throw new Exception();
                        }
                        // origin dates and death dates only
                        double jan1s = 0;
                        double jul1s = 0;
                        double dec31s = 0;
                        double other = 0;
                        double totaldates = 0;
                        // Each selected individual adds exactly two dates, birth and death. A date
                        // counts as Jan 1, Jul 1 or Dec 31 only when its estimate type is Exact;
                        // otherwise it falls into other.
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            if (i.BirthDate.Month == 1 && i.BirthDate.Day == 1 && i.DOBEst.Type == DateEstTypes.Exact)
                            {
                                jan1s++;
                            }
                            else if (i.BirthDate.Month == 7 && i.BirthDate.Day == 1 && i.DOBEst.Type == DateEstTypes.Exact)
                            {
                                jul1s++;
                            }
                            else if (i.BirthDate.Month == 12 && i.BirthDate.Day == 31 && i.DOBEst.Type == DateEstTypes.Exact)
                            {
                                dec31s++;
                            }
                            else
                            {
                                other++;
                            }
                            if (i.DeathDate.Month == 1 && i.DeathDate.Day == 1 && i.DODEst.Type == DateEstTypes.Exact)
                            {
                                jan1s++;
                            }
                            else if (i.DeathDate.Month == 7 && i.DeathDate.Day == 1 && i.DODEst.Type == DateEstTypes.Exact)
                            {
                                jul1s++;
                            }
                            else if (i.DeathDate.Month == 12 && i.DeathDate.Day == 31 && i.DODEst.Type == DateEstTypes.Exact)
                            {
                                dec31s++;
                            }
                            else
                            {
                                other++;
                            }
                        }
                        // Observed counts in the order Jan 1, Jul 1, Dec 31, other; the expected
                        // list uses the same order, and GetChiSquare pairs the two by position.
                        List<double> obs = new List<double>();
                        obs.Add(jan1s);
                        obs.Add(jul1s);
                        obs.Add(dec31s);
                        obs.Add(other);
                        // Expected counts assume every day of a 365-day year is equally likely:
                        // one 365th of all dates for each of the three days, and the rest,
                        // truncated to a whole number, for other. Example: 730 dates give 2
                        // expected for each of the three days.
                        totaldates = jan1s + jul1s + dec31s + other;
                        double expectjan1s;
                        double expectjul1s;
                        double expectdec31s;
                        double expectother;

                        expectjan1s = totaldates / 365.0;
                        expectjul1s = totaldates / 365.0;
                        expectdec31s = totaldates / 365.0;
                        expectother = (int)(totaldates * (1 - 1.0 / 365.0 * 3));

                        List<double> expec = new List<double>()
                        {
                            expectjan1s, expectjul1s, expectdec31s, expectother
                        };
                        // Compares the four observed counts with the four expected ones; the
                        // comment gives three degrees of freedom.
                        double chi = Tools.GetChiSquare(obs, expec);      //df=3
                        // If the three special days are on average no more frequent than expected,
                        // Value is 1 whatever the chi-square, so only an excess of those days
                        // leads to a lower p level.
                        double jan1absK = (jan1s + jul1s + dec31s) / 3;
                        double expectjan1absK = (expectjan1s + expectjul1s + expectdec31s) / 3;
                        double p05 = 7.8147;
                        double p075 = 6.9046;
                        // Value holds a p level, not the statistic: chi-square at or above p05
                        // gives 0.05, at or above p075 gives 0.075, at or above 4.065 gives 0.1,
                        // otherwise 1. Example: a chi-square of 5.0 with those days
                        // over-represented gives 0.1.
                        if (expectjan1absK >= jan1absK)
                            q.Value = 1;  // not significant, ie, nothing different about the dates
                        else if (chi >= p05)
                            q.Value = .05;
                        else if (chi >= p075)
                            q.Value = .075;
                        else if (chi >= 4.065)
                            q.Value = .1;
                        else
                            q.Value = 1;   // not significant

                        // Two tabs separate the label, observed and expected columns of the table
                        // in Details.
                        string tab = "\t\t";
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Suspected use of Jan 1, July 1, and Dec 31 dates instead of Unknown Dates") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Dates screened are Birth and Death dates") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        q.Details += tab + PMxWarning.StringLibrary.LookupValueFromKey("Observed") + tab + PMxWarning.StringLibrary.LookupValueFromKey("Expected") + cr;
                        q.Details += tab + "# " + PMxWarning.StringLibrary.LookupValueFromKey("Dates") + tab + "# " + PMxWarning.StringLibrary.LookupValueFromKey("Dates") + cr;
                        q.Details += "Jan 1 " + tab + jan1s.ToString() + tab + expectjan1s.ToString("0.0") + cr;
                        q.Details += "Jul 1 " + tab + jul1s.ToString() + tab + expectjul1s.ToString("0.0") + cr;
                        q.Details += "Dec 31" + tab + dec31s.ToString() + tab + expectdec31s.ToString("0.0") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Other") + tab + other.ToString() + tab + expectother.ToString() + cr + cr;
                        // The chosen p level is printed after "p <=" with three decimals, beside
                        // the chi-square with two.
                        q.Details += "Chi-square = " + chi.ToString("0.00") + "; df = 3; p <= " + q.Value.ToString("0.000") + "." + cr + cr;

                        // criteria
                        q.Details += q.Criteria.ToLongString() + cr;
                        // database
                        q.Details += q.Database;
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Finds the most recent dated entry or exit within one generation length of the
                // analysis date, reports how many days before the analysis date it was, and charts
                // daily event counts.
                case Quality.QualityName.LastEventDate:
                    try
                    {
                        q.Type = Quality.QualityType.AllDataQuality;
                        q.HasChart = true;
                        // Sets IsLessThan on the shared criterion every time the row is built, so
                        // this setting holds whatever islt value the factory list or an imported
                        // file gave.
                        q.Criteria.IsLessThan = true;
                        q.Database = database + this.dataAllselected;
                        q.HasRatings = true;
                        q.Enabled = true;
                        DateTime lastDate;
                        MoveType lastEvent = MoveType.Unknown;
                        List<Event> events = new List<Event>();
                        // Only events on or after one generation length before the analysis date
                        // are collected.
                        DateTime date = m_pop.AnalysisDate.AddDays(-TDays);
                        int ind = 0;
                        foreach (Individual i in m_pop.IndividualListDemSelected)
                        {
                            foreach (move move in i.dMoves)
                            {
                                // Entries count births, captures, finds and imports. Either side
                                // of a move is skipped when its estimate type is Unknown or
                                // Undetermined or its date is year 1.
                                if (move.typein == MoveType.Birth || move.typein == MoveType.Capture || move.typein == MoveType.Found || move.typein == MoveType.Import)
                                {
                                    if (move.dateinEst.Type != DateEstTypes.Unknown && move.dateinEst.Type != DateEstTypes.Undetermined)
                                    {
                                        if (move.datein.Year != 1)
                                        {
                                            if (move.datein >= date)
                                            {
                                                // Events are grouped by exact DateTime: the first
                                                // move on a date creates an Event, and later moves
                                                // on the same date add to its counts.
                                                ind = indexOfEventWithDate(events, move.datein);
                                                if (ind == -1)
                                                {
                                                    Event e = new Event(m_pop);
                                                    e.Date = move.datein;
                                                    events.Add(e);
                                                    ind = events.Count - 1;
                                                }
                                                switch (move.typein)
                                                {
                                                    case MoveType.Birth:
                                                        events[ind].BirthCount++;
                                                        break;
                                                    case MoveType.Capture:
                                                        events[ind].CaptureCount++;
                                                        break;
                                                    case MoveType.Found:
                                                        events[ind].FoundCount++;
                                                        break;
                                                    case MoveType.Import:
                                                        events[ind].ImportCount++;
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Exits count deaths, exports and releases, with the same date
                                // checks as entries.
                                if (move.typeout == MoveType.Death || move.typeout == MoveType.Export || move.typeout == MoveType.Release)
                                {
                                    if (move.dateoutEst.Type != DateEstTypes.Unknown && move.dateoutEst.Type != DateEstTypes.Undetermined)
                                    {
                                        if (move.dateout.Year != 1)
                                        {
                                            if (move.dateout >= date)
                                            {
                                                ind = indexOfEventWithDate(events, move.dateout);
                                                if (ind == -1)
                                                {
                                                    Event e = new Event(m_pop);
                                                    e.Date = move.dateout;
                                                    events.Add(e);
                                                    ind = events.Count - 1;
                                                }
                                                switch (move.typeout)
                                                {
                                                    case MoveType.Death:
                                                        events[ind].DeathCount++;
                                                        break;
                                                    case MoveType.Export:
                                                        events[ind].ExportCount++;
                                                        break;
                                                    case MoveType.Release:
                                                        events[ind].ReleaseCount++;
                                                        break;
                                                }
                                            }
                                        }
                                    }



                                }
                            }
                        }
                        // When no dated event falls inside the window, the throw disables the row.
                        if (events.Count == 0)
                            throw new Exception();
                        // The code reads events[0] as the most recent date, so it relies on
                        // Event's ordering putting the latest date, the smallest
                        // DaysSinceAnalysisDate, first.
                        events.Sort();
                        Event lastEvents = events[0];
                        lastDate = lastEvents.Date;
                        string MultipleEventsString = "";

                        // More than one move on the latest date is reported as Multiple; otherwise
                        // the single counted move type names the event.
                        if (lastEvents.TotalCount > 1)
                            lastEvent = MoveType.Multiple;
                        else if (lastEvents.BirthCount == 1)
                            lastEvent = MoveType.Birth;
                        else if (lastEvents.CaptureCount == 1)
                            lastEvent = MoveType.Capture;
                        else if (lastEvents.DeathCount == 1)
                            lastEvent = MoveType.Death;
                        else if (lastEvents.ExportCount == 1)
                            lastEvent = MoveType.Export;
                        else if (lastEvents.FoundCount == 1)
                            lastEvent = MoveType.Found;
                        else if (lastEvents.ImportCount == 1)
                            lastEvent = MoveType.Import;
                        else if (lastEvents.ReleaseCount == 1)
                            lastEvent = MoveType.Release;
                        else
                            lastEvent = MoveType.Unknown;

                        q.Database = database + this.dataAllselected;
                        // Value is the number of days from the latest event to the analysis date.
                        q.Value = lastEvents.DaysSinceAnalysisDate;
                        q.Chart.Type = ChartType.BarTextLabels;
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Days before Analysis Date");
                        q.Chart.yAxisLabel = "#" + PMxWarning.StringLibrary.LookupValueFromKey("Events");
                        q.Chart.yAxisLegend.Add("");
                        q.Chart.xData = new List<double>();
                        q.Chart.yData = new List<List<double>>();
                        List<double> ns = new List<double>();
                        // Chart span: DaysSinceAnalysisDate of the 30th most recent event, or of
                        // the oldest one when there are fewer. Example: 12 events with the oldest
                        // 40 days back give a span of 40.
                        int max30 = events[Math.Min(events.Count, 30) - 1].DaysSinceAnalysisDate;
                        // Adds an empty Event for each day in the span that has none, so the chart
                        // gets one bar per day, including days without events.
                        for (int i = 0; i < max30; i++)
                        {
                            DateTime foo = m_pop.AnalysisDate.AddDays(-i);
                            if (indexOfEventWithDate(events, foo) == -1)
                            {
                                Event e = new Event(m_pop);
                                e.Date = foo;
                                events.Add(e);
                            }

                        }
                        // After re-sorting, the first span entries are plotted as days before the
                        // analysis date against the total count for that day.
                        events.Sort();
                        for (int i = 0; i < max30; i++)
                        {
                            q.Chart.xData.Add((double)events[i].DaysSinceAnalysisDate);
                            ns.Add((double)events[i].TotalCount);
                        }
                        q.Chart.yData.Add(ns);
                        foreach (double i in q.Chart.xData)
                        {
                            // x labels are the day counts as whole-number text, matching the bar
                            // labels chart type.
                            q.Chart.xDataString.Add(i.ToString("0"));
                        }
                        string eventString = "";
                        if (lastEvent == MoveType.Multiple)
                            eventString = "Multiple";
                        else
                            eventString = lastEvent.ToString();

                        // One combined line for several events on the latest date; otherwise the
                        // localized event type is named.
                        if (lastEvents.TotalCount > 1)
                            MultipleEventsString = PMxWarning.StringLibrary.LookupValueFromKey("Last events recorded were on")
                                                    + " " + lastDate.ToShortDateString();
                        else
                            MultipleEventsString = PMxWarning.StringLibrary.LookupValueFromKey("Last event recorded")
                                + " (" + PMxWarning.StringLibrary.LookupValueFromKey(eventString) + ") "
                                + PMxWarning.StringLibrary.LookupValueFromKey("was on") + " "
                                + lastDate.ToShortDateString();


                        // The generations figure is Value divided by TDays. Example: 900 days with
                        // TDays of 3000 prints 0.3.
                        q.Details = q.Name + cr + MultipleEventsString + cr
                                    + PMxWarning.StringLibrary.LookupValueFromKey("This was") + " "
                                    + q.Value + " "
                                    + PMxWarning.StringLibrary.LookupValueFromKey("days before the Analysis Date")
                                    + " (" + (q.Value / TDays).ToString("0.0") + " " + PMxWarning.StringLibrary.LookupValueFromKey("Generations") + ")" + cr
                                    + PMxWarning.StringLibrary.LookupValueFromKey("Analysis Date") + " "
                                    + PMxWarning.StringLibrary.LookupValueFromKey("is") + " "
                                    + m_pop.AnalysisDate.ToShortDateString() + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Plot shows approximately the last 30 events") + cr + cr;
                        q.Details += q.Criteria.ToLongString() + cr;
                        // database
                        q.Details += q.Database;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Share of dates estimated to a year or more, taken from the frequency table.
                case Quality.QualityName.PropDatesYearEst:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;
                        // A null FrequencyDataTable throws here and disables the row.
                        q.Value = m_demog.FrequencyDataTable.NDatesEstimatedToYear / m_demog.FrequencyDataTable.NTotalDates;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of Dates estimated to >= 365 days") + " = "
                            + q.ValueToString + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // values
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Dates estimated >= 365 days") + " = "
                            + m_demog.FrequencyDataTable.NDatesEstimatedToYear.ToString("0") + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("Total # dates") + " = " + m_demog.FrequencyDataTable.NTotalDates.ToString("0") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Does not include Unknown dates") + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Compares first-age-class mortality with second-age-class mortality, pooling the
                // sexes weighted by their numbers at risk.
                case Quality.QualityName.EarlyMortRecorded:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicDataQuality;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Enabled = true;
                        q.Database = database + this.dataUsedinLT;
                        if (m_demog.FrequencyDataTable == null)
                        {
                            throw new Exception();
                        }
                        // Age class 0 mortality is pooled over both sexes, each Qx weighted by its
                        // number at risk; age class 1 is pooled the same way, and Value is their
                        // ratio. Example: Qx0 of 0.4 and 0.3 with 50 at risk each give 0.35; Qx1
                        // of 0.1 for both gives 0.1; Value is 3.5.
                        double v1 = m_demog.MaleActualLT.Qx[0] * m_demog.MaleActualLT.RiskMortality[0]
                                     + (m_demog.FemaleActualLT.Qx[0] * m_demog.FemaleActualLT.RiskMortality[0]);
                        double v2 = m_demog.FemaleActualLT.RiskMortality[0] + m_demog.MaleActualLT.RiskMortality[0];
                        double q02 = v1 / v2;
                        double v3 = m_demog.MaleActualLT.Qx[1] * m_demog.MaleActualLT.RiskMortality[1]
                                     + (m_demog.FemaleActualLT.Qx[1] * m_demog.FemaleActualLT.RiskMortality[1]);
                        double v4 = m_demog.FemaleActualLT.RiskMortality[1] + m_demog.MaleActualLT.RiskMortality[1];
                        double q12 = v3 / v4;
                        q.Value = q02 / q12;
                        q.Chart.Type = ChartType.Plot;
                        List<double> malemx = new List<double>();
                        List<double> femalemx = new List<double>();
                        // Charts the first five age classes, so a life table with fewer than five
                        // classes throws and disables the row.
                        for (int i = 0; i < 5; i++)
                        {
                            femalemx.Add(m_demog.FemaleActualLT.Qx[i]);
                            malemx.Add(m_demog.MaleActualLT.Qx[i]);
                            q.Chart.xData.Add((double)this.m_demog.MaleActualLT.DisplayAgeClassAs[i]);
                        }
                        q.Chart.yData.Add(femalemx);
                        q.Chart.yData.Add(malemx);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                        q.Chart.yAxisLabel = "Qx";

                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Ratio of Q(0)/Q(1)") + " = " + q.Value.ToString("0.00") + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;


                        q.Details += "Q(0) = " + q02.ToString("0.00") + cr;
                        q.Details += "Q(1) = " + q12.ToString("0.00") + cr;
                        // database
                        q.Details += q.Database;
                    }
                    catch
                    {

                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropPedKnown:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticDataQuality;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;
                        // Proportion of ancestry known for the current population, taken directly
                        // from the Population.
                        q.Value = m_pop.PedKnownCurrent;

                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of ancestry known") + " = " + q.ValueToString + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropPedCertain:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticDataQuality;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;
                        // Certainty proportion taken from the Population; the details add a
                        // sentence defining certain parentage.
                        q.Value = m_pop.CertaintyCurrent;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of ancestry Certain") + " = " + q.ValueToString + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Certain parentage is when there is only one known sire and one known dam") + cr + cr;
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                // Share of the whole studbook whose local ID is a real value rather than a
                // placeholder.
                case Quality.QualityName.PropWithLocalIDs:
                    try
                    {
                        q.Type = Quality.QualityType.AllDataQuality;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;

                        double localIDCount = 0;
                        // Values that count as having no local ID, including the empty string.
                        string[] localIDs = { "NONE", "UNK", "______", "________", ""};
                        // Scans IndividualListMaster, the whole studbook rather than the selected
                        // set, and skips IDs that start with Mate.
                        foreach(Individual i in m_pop.IndividualListMaster)
                        {
                            if(!i.ID.StartsWith("Mate") && localIDs.Contains(i._GetLocalID()))
                            {
                                localIDCount += 1;
                            }
                        }
                        // Value is the share with a real local ID. Example: 50 placeholders over a
                        // count of 1000 give 0.95. countExcludeMateOf runs again for the details
                        // line, scanning the list a second time.
                        q.Value = 1 - localIDCount / countExcludeMateOf();
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of all studbook with local IDs") + " = " + q.ValueToString + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("with no local IDs") + " = " + localIDCount.ToString("0") + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("in Studbook") + " = " + countExcludeMateOf() + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Scans entire studbook, not just exported set") + cr + cr;
                        q.Details += q.Database;
                        q.Enabled = true;


                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropTempIDs:
                    try
                    {
                        q.Type = Quality.QualityType.AllDataQuality;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;

                        double tempIDCount = 0;
                        foreach (Individual i in m_pop.IndividualListMaster)
                        {
                            // Temporary IDs are those starting with T, skipping IDs that start
                            // with Mate.
                            if (!i.ID.StartsWith("Mate") && i.ID.StartsWith("T"))
                            {
                                tempIDCount += 1;
                            }
                        }
                        // Example: 30 temporary IDs over a count of 1000 give 0.03.
                        q.Value = tempIDCount / countExcludeMateOf();
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Proportion of all studbook with Temporary IDs") + " = " + q.ValueToString + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("with Temporary IDs") + " = " + tempIDCount.ToString("0") + cr;
                        q.Details += "# " + PMxWarning.StringLibrary.LookupValueFromKey("in Studbook") + " = " + countExcludeMateOf() + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Temporary IDs start with T") + cr + cr;
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.NTotal:
                        try
                        {
                            q.Type = Quality.QualityType.Label;
                            q.HasChart = false;
                            // Studbook size as text, excluding IDs that start with MateOf, DamOf
                            // or SireOf.
                            q.StringValue = countExcludeMateOf().ToString();
                            q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Number animals in studbook");
                            q.HasRatings = false;
                            q.Enabled = true;
                        }
                        catch
                        {
                            q.Enabled = false;
                        }
                        break;
                case Quality.QualityName.NLiving:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        // Living count from AgeStructure, rated as a demographic status value.
                        q.Value = m_demog.AgeStructure.NTotal;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Number alive");
                        q.HasRatings = true;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.SexRatio:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataLiving;
                        // Share of the less numerous sex in the living total.
                        q.Value = Math.Min(m_demog.AgeStructure.NMales / m_demog.AgeStructure.NTotal, m_demog.AgeStructure.NFemales / m_demog.AgeStructure.NTotal);
                        string fewersex = "";
                        // With more females the fewer sex is Males; otherwise, ties included, it
                        // is Females.
                        if (m_demog.AgeStructure.NFemales > m_demog.AgeStructure.NMales)
                            fewersex = PMxWarning.StringLibrary.LookupValueFromKey("Males");
                        else
                            fewersex = PMxWarning.StringLibrary.LookupValueFromKey("Females");
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Sex ratio") + " = " + m_demog.Overview.SexRatio + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Ratio of fewer sex to total N") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Ratio of") + " " + fewersex + " "
                            + PMxWarning.StringLibrary.LookupValueFromKey("to Total") + " = "
                            + q.ValueToString + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.NInstitutions:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasRatings = true;
                        q.Database = database + this.dataLiving;
                        // Current institution count, with the census years and their institution
                        // counts as the chart.
                        q.Value = m_demog.Overview.NInstitutions;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = m_demog.CensusData.Year;
                        q.Chart.yData.Add(m_demog.CensusData.NInst);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Year");
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Institutions"));
                        q.Chart.yAxisLabel = "N";
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Number of Current Institutions") + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropPreBreedingAge:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataLiving;
                        q.Value = Convert.ToDouble(m_demog.Overview.NPreRepro.total) / Convert.ToDouble(m_demog.Overview.NTotal.total);
                        q.Details = "N " + PMxWarning.StringLibrary.LookupValueFromKey("Total") + " = " + m_demog.Overview.NTotal.total + cr;
                        q.Details += "N " + PMxWarning.StringLibrary.LookupValueFromKey("Pre-Breeding Age") + " = " + m_demog.Overview.NPreRepro.total + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropBreedingAge:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;
                        // Same form as the pre-breeding row, with breeding-age animals as the
                        // numerator.
                        q.Value = Convert.ToDouble(m_demog.Overview.NBreedingAge.total) / Convert.ToDouble(m_demog.Overview.NTotal.total);
                        q.Details = "N " + PMxWarning.StringLibrary.LookupValueFromKey("Total") + " = " + m_demog.Overview.NTotal.total + cr;
                        q.Details += "N " + PMxWarning.StringLibrary.LookupValueFromKey("Breeding Age") + " = " + m_demog.Overview.NBreedingAge.total + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PropPostBreedingAge:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;
                        // Same form again, with post-breeding animals as the numerator.
                        q.Value = Convert.ToDouble(m_demog.Overview.NPostRepro.total) / Convert.ToDouble(m_demog.Overview.NTotal.total);
                        q.Details = "N " + PMxWarning.StringLibrary.LookupValueFromKey("Total") + " = " + m_demog.Overview.NTotal.total + cr;
                        q.Details += "N " + PMxWarning.StringLibrary.LookupValueFromKey("Post-Breeding Age") + " = " + m_demog.Overview.NPostRepro.total + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.AgeStruEffect:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataAllselected;

                        // The cast truncates toward zero, so an effect of 1.8 becomes 1, fitting
                        // the integer bounds of the factory criterion.
                        q.Value = (int)(m_demog.AgeStructure.AgeStruEffectOnLambda);
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = m_demog.ProjectionsSummary.YearsToPlot;
                        // The lower and upper projected totals are converted to double so all
                        // three series fit the chart's double lists.
                        q.Chart.yData.Add(m_demog.ProjectionsSummary.LowerCINTotal.ConvertAll(x => (double)x));
                        q.Chart.yData.Add(m_demog.ProjectionsSummary.MeanNTotal);
                        q.Chart.yData.Add(m_demog.ProjectionsSummary.UpperCINTotal.ConvertAll(x => (double)x));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Lower 95%"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Mean"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Upper 95%"));
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Year");
                        q.Chart.yAxisLabel = "N";

                        // The criteria line is written out here from fixed colour and severity
                        // words rather than from ToLongString.
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Unstable age structures can make a population grow differently than predicted") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Effect of Age Structure on Growth") + ": " + m_demog.AgeStructure.AgeStruEffectOnLambda.ToString() + cr;
                        q.Details += m_demog.AgeStructure.AgeStruEffectText + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + PMxWarning.StringLibrary.LookupValueFromKey("Green") + " (0) ≤ " + PMxWarning.StringLibrary.LookupValueFromKey("Minor") + " ≤ " + PMxWarning.StringLibrary.LookupValueFromKey("Yellow") + " (1) ≤ " + PMxWarning.StringLibrary.LookupValueFromKey("Moderate") + " ≤ " + PMxWarning.StringLibrary.LookupValueFromKey("Orange") + " (2) ≤ " + PMxWarning.StringLibrary.LookupValueFromKey("Severe") + cr + cr;
                        q.Details += m_demog.AgeStructure.AgeStruEffectDefinition + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.ThirtyDayMort:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinLT;
                        // Value is read directly from Total30DayMort; the details hold only
                        // status, criteria and database.
                        q.Value = m_demog.Total30DayMort.mortality;
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                     
                case Quality.QualityName.LifeExpectancy:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        // Life expectancy is shown as text and is not rated.
                        q.StringValue = m_demog.Overview.Ex.total;
                        // "∞" marks a sex whose value is infinite. That sex is left out of the
                        // chart, and with both infinite there is no chart and no details.
                        if (m_demog.Overview.Ex.males == "∞" && m_demog.Overview.Ex.females == "∞")
                        {
                            q.HasChart = false;
                        }
                        else
                        {
                            q.HasChart = true;
                        }
                        
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = Tools.ConvertIntListToDouble(m_demog.MaleActualLT.DisplayAgeClassAs);
                        if (m_demog.Overview.Ex.males != "∞")
                        {
                            q.Chart.yData.Add(m_demog.MaleActualLT.Ex);
                            q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                        }
                        if (m_demog.Overview.Ex.females != "∞")
                        {
                            q.Chart.yData.Add(m_demog.FemaleActualLT.Ex);
                            q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                        }
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLabel = "Ex";
                        // Details say which sexes the shown value covers: females only, males only
                        // or the average of both.
                        if (m_demog.Overview.Ex.females == "∞" && m_demog.Overview.Ex.males == "∞")
                        {
                            q.Details = "";
                        }
                        else
                        {
                            if(m_demog.Overview.Ex.females != "∞" && m_demog.Overview.Ex.males == "∞")
                            {
                                q.Details = PMxWarning.StringLibrary.LookupValueFromKey("For females only, males = ∞");
                            }
                            else if(m_demog.Overview.Ex.females == "∞" && m_demog.Overview.Ex.males != "∞")
                            {
                                q.Details = PMxWarning.StringLibrary.LookupValueFromKey("For males only, females = ∞");
                            }
                            else
                            {
                                q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Average of males and females");
                            }
                        } 
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.Survive25:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        // Charts female then male Lx, matching the legend order; StringValue is
                        // the 25% survival age text.
                        q.Chart.xData = Tools.ConvertIntListToDouble(m_demog.FemaleActualLT.DisplayAgeClassAs);
                        q.Chart.yData.Add(m_demog.FemaleActualLT.Lx);
                        q.Chart.yData.Add(m_demog.MaleActualLT.Lx);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLabel = "Lx";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Female"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Male"));
                        q.StringValue = m_demog.Overview.SurvL25.total;
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.Survive10:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.Plot;
                        // Same chart as the 25% row; only the text value differs.
                        q.Chart.xData = Tools.ConvertIntListToDouble(m_demog.FemaleActualLT.DisplayAgeClassAs);
                        q.Chart.yData.Add(m_demog.FemaleActualLT.Lx);
                        q.Chart.yData.Add(m_demog.MaleActualLT.Lx);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLabel = "Lx";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Female"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Male"));
                        q.StringValue = m_demog.Overview.SurvL10.total;
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.LifeTableLambda:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinLT;
                        // Life-table lambda converted to double; a value that cannot be converted
                        // throws and disables the row.
                        q.Value = Convert.ToDouble(m_demog.Overview.LifeTableLambda);
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Average of male and female lambdas") + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.LambdaLast3Years:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataSPARKSCensus;
                        double meanLambda = 1;
                        string mlstr = "";
                        // Multiplies the last three census lambdas and keeps their text, newest
                        // first. Fewer than three values give a negative index and disable the
                        // row.
                        for (int i = 0; i < 3; i++)
                        {
                            meanLambda *= m_demog.CensusData.lambda[m_demog.CensusData.lambda.Count - 1 - i];
                            mlstr += m_demog.CensusData.lambda[m_demog.CensusData.lambda.Count - 1 - i].ToString("0.000");
                            if (i < 2)
                                mlstr += ", ";
                        }
                        // Geometric mean of the three. Example: 1.02, 0.98 and 1.05 multiply to
                        // 1.04958, whose cube root is about 1.016.
                        q.Value = Math.Pow(meanLambda, 1.0 / 3.0);
                        q.Chart.Type = ChartType.Plot;
                        // The chart shows up to the last ten census years, or all of them when
                        // there are fewer.
                        int max = Math.Min(10, m_demog.CensusData.lambda.Count);
                        List<double> lambda = new List<double>();
                        for (int i = m_demog.CensusData.lambda.Count - max; i < m_demog.CensusData.lambda.Count; i++)
                        {
                            lambda.Add(m_demog.CensusData.lambda[i]);
                            q.Chart.xData.Add(m_demog.CensusData.Year[i]);
                        }
                        q.Chart.yData.Add(lambda);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Year");
                        q.Chart.yAxisLabel = "Lambda";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Lambda"));
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Lambda last 3 years:") + " = " + mlstr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.MaxSustainedLambda:
                    // Checked outside the try: missing census data or no max lambda available
                    // disables the row without throwing.
                    if (m_demog.CensusData == null || !m_demog.CensusData.IsMaxLambdaAvailable)
                    {
                        q.Enabled = false;
                        break;
                    }
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataSPARKSCensus;
                        q.Value = m_demog.CensusData.MaxSustainedLambda;
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = m_demog.CensusData.Year;
                        q.Chart.yData.Add(m_demog.CensusData.NTotal);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Year");
                        q.Chart.yAxisLabel = "N";
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Maximum Sustained Lambda") + ": " + q.Value.ToString("0.000") + cr;
                        // Details give the value with three decimals and the first and last year
                        // of its span.
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("From") + " " + m_demog.CensusData.MaxLambdaYearFrom.ToString();
                        q.Details += " " + PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + m_demog.CensusData.MaxLambdaYearTo.ToString() + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.Generation:
                    try
                    {
                        q.Type = Quality.QualityType.DemographicSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinLT;
                        // Scaled generation length; the chart shows LxMx by age for each sex.
                        q.Value = m_demog.OverallStats.Scaled_T;
                        q.Chart.Type = ChartType.Plot;
                        q.Chart.xData = Tools.ConvertIntListToDouble(this.m_demog.MaleActualLT.DisplayAgeClassAs);
                        q.Chart.yData.Add(m_demog.MaleActualLT.LxMx);
                        q.Chart.yData.Add(m_demog.FemaleActualLT.LxMx);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Age") + " (" + PMxWarning.StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + ")";
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Males"));
                        q.Chart.yAxisLegend.Add(PMxWarning.StringLibrary.LookupValueFromKey("Females"));
                        q.Chart.yAxisLabel = "LxMx";
                        // Details also give each sex's own scaled T with one decimal.
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Male") + " T = " + m_demog.MaleActualLT.SummaryStats.Scaled_T.ToString("0.0") + cr;
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Female") + " T = " + m_demog.FemaleActualLT.SummaryStats.Scaled_T.ToString("0.0") + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.Founders:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinGenetics;
                        // Value is the population's founder count; the loop below only builds the
                        // chart.
                        q.Value = m_pop.NumFoundersCurrent;
                        q.Chart.Type = ChartType.BarTextLabels;
                        List<double> reps = new List<double>();
                        // The chart lists only founders whose representation under the active
                        // probability assumption is nonzero.
                        foreach (Founder f in m_pop.FounderList)
                        {
                            if (f.GetKRepresentation(m_pop.ActiveProbAssumption) != 0)
                            {
                                q.Chart.xDataString.Add(f.ID);
                                reps.Add(f.GetKRepresentation(m_pop.ActiveProbAssumption));
                            }
                        }
                        q.Chart.yData.Add(reps);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Founder");
                        q.Chart.yAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Representation");
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Founders with representation") + " >= 0" + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.PotFounders:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinGenetics;
                        // Value is the population's potential-founder count; the loop below builds
                        // the chart and the Vx figures.
                        q.Value = m_pop.NumPotentialFoundersCurrent;
                        double vxzero = 0;
                        List<double> vxs = new List<double>();
                        double nvx = 0;
                        foreach (Founder f in m_pop.FounderList)
                        {
                            // Living founders with zero representation are collected; their Vx
                            // values are charted and summed, and vxzero counts those with Vx above
                            // 0.
                            if (f.Alive && f.GetKRepresentation(m_pop.ActiveProbAssumption) == 0)
                            {
                                vxs.Add(f.Vx);
                                nvx+= f.Vx;
                                if (f.Vx > 0)
                                {
                                    vxzero++;
                                }
                            }
                        }
                        // The histogram is shown only when the Vx values sum above zero.
                        if(nvx > 0)
                        {
                            q.HasChart = true;
                            q.Chart.Type = ChartType.PlotFreqHistogram;
                            q.Chart.yData.Add(vxs);
                            q.Chart.xAxisLabel = "Vx (" + PMxWarning.StringLibrary.LookupValueFromKey("Reproductive Value") + ")";
                            q.Chart.yAxisLabel = "# " + PMxWarning.StringLibrary.LookupValueFromKey("Potential Founders");
                        }
                        else
                        {
                            q.HasChart = false;
                        }
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        if (m_pop.usingVx)
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Potential founders with Vx > 0") + "= " + vxzero.ToString("0") + cr;
                        // The second figure is Value minus those with positive Vx. Example: Value
                        // 12 with 5 positive gives 7. Both lines appear only when the population
                        // uses Vx.
                        if (m_pop.usingVx)
                            q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Potential founders with Vx = 0") + " = "
                                + (q.Value - vxzero).ToString("0") + cr + cr;
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.GD:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinGenetics;
                        // Current gene diversity taken directly from the Population.
                        q.Value = m_pop.GeneDiversityCurrent;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.MK:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasChart = true;
                        q.Chart.Type = ChartType.PlotFreqHistogram;
                        List<double> mks = new List<double>();
                        // Histogram of current mean kinship for every active individual.
                        foreach (Individual i in m_pop.IndividualListActive)
                        {
                            mks.Add(i.MKCurrent);
                        }
                        q.Chart.yData.Add(mks);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Mean Kinship") + " > 0";
                        q.Chart.yAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Frequency");
                        q.HasRatings = false;
                        q.Database = database + this.dataUsedinGenetics;
                        // The shown value is 1 minus gene diversity with three decimals. Example:
                        // diversity 0.92 shows 0.080.
                        q.StringValue = (1 - m_pop.GeneDiversityCurrent).ToString("0.000");
                        q.Details = "";
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.FGE:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        // FGE shown with one decimal and no rating.
                        q.StringValue = m_pop.FounderGenomeEquivalentsCurrent.ToString("0.0");
                        q.Details = "";
                        q.HasRatings = false;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.Inbreeding:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasChart = true;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinGenetics;
                        // Zero gene diversity is turned into an exception, so the row is disabled.
                        if (m_pop.GeneDiversityCurrent == 0)
                        {
                            throw new Exception();
                        }
                        q.Value = m_pop.MeanInbreedingCurrent;
                        q.Chart.Type = ChartType.PlotFreqHistogram;
                        List<double> Fs = new List<double>();
                        double maxF = 0;
                        // Only individuals with positive inbreeding are charted, and the largest
                        // of them is kept for the details.
                        foreach (Individual i in m_pop.IndividualListActive)
                        {
                            if (i.FCurrent > 0)
                            {
                                Fs.Add(i.FCurrent);
                                if (i.FCurrent > maxF)
                                {
                                    maxF = i.FCurrent;
                                }
                            }
                        }
                        // With no positive value the chart is hidden and the maximum shown is 0.
                        if (maxF == 0)
                        {
                            q.HasChart = false;
                        }
                        q.Chart.yData.Add(Fs);
                        q.Chart.xAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Inbreeding Coefficient") + " > 0";
                        q.Chart.yAxisLabel = PMxWarning.StringLibrary.LookupValueFromKey("Frequency");
                        q.Details = PMxWarning.StringLibrary.LookupValueFromKey("Maximum Inbreeding") + " = " + maxF.ToString("0.000") + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
                case Quality.QualityName.NeN:
                    try
                    {
                        q.Type = Quality.QualityType.GeneticSummaryStat;
                        q.HasChart = false;
                        q.HasRatings = true;
                        q.Database = database + this.dataUsedinGenetics;
                        // With no living descendants the throw disables the row instead of
                        // dividing by zero.
                        if (m_pop.NumLivingDescendantsCurrent == 0)
                        {
                            throw new Exception();
                        }
                        q.Value = m_pop.CurrentNe / m_pop.NumLivingDescendantsCurrent;
                        // A ratio of 0.5 or more forces a Red rating, replacing whatever rating
                        // the row already had. Example: a ratio of 0.6 is shown as Red, a ratio of
                        // 0.45 keeps its rating.
                        if (q.Value >= .5)
                            q.Rating = new Rate(Rate.RatingType.Red);
                        q.Details = "Ne = " + m_pop.CurrentNe.ToString("0.0") + cr;
                        q.Details += "N = " + m_pop.NumLivingDescendantsCurrent.ToString("0") + cr;
                        q.Details += "Ne / N = " + q.ValueToString + cr + cr;
                        // status
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Status") + ": " + q.Rating.txtColor + cr + cr;
                        // criteria
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("Criteria") + ": " + q.Criteria.ToLongString() + cr;
                        // Details state the forced Red rule after the normal criteria text.
                        q.Details += PMxWarning.StringLibrary.LookupValueFromKey("If Ne/N >= .5, Status defined as RED") + cr + cr;
                        // database
                        q.Details += q.Database;
                        q.Enabled = true;
                    }
                    catch
                    {
                        q.Enabled = false;
                    }
                    break;
            }
            return q;
        }

        /// <summary>
        /// Counts studbook entries, skipping IDs that begin with MateOf, DamOf or SireOf. The whole
        /// master list is scanned on each call.
        /// </summary>
        private int countExcludeMateOf()
        {
            int ct = 0;
            foreach(Individual i in m_pop.IndividualListMaster)
            {
                if(!i.ID.StartsWith("MateOf") && !i.ID.StartsWith("DamOf") && !i.ID.StartsWith("SireOf"))
                {
                    ct++;
                }
            }
            return ct;
        }

        /// <summary>
        /// Get the modifier for this quality
        /// </summary>
        /// <param name="q"></param>
        /// <returns></returns>
        private double getModifier(Quality q)
        {
            // Criteria with IsModify false keep their breaks unscaled.
            if (q.Criteria.IsModify == false)
            {
                return 1;
            }
            double numbreeding = 0;
            // Generation length expressed in the age-class unit: precomputed values for days,
            // weeks and months, TDays divided by the days in one unit for years and decades, and 1
            // for any other unit.
            switch (m_demog.DemoAssumptions.UDACUnit)
            {
                case AgeClassUnitType.days:
                    numbreeding = m_demog.OverallStats.TDays;
                    break;
                case AgeClassUnitType.weeks:
                    numbreeding = m_demog.OverallStats.TWeeks;
                    break;
                case AgeClassUnitType.months:
                    numbreeding = m_demog.OverallStats.TMonths;
                    break;
                case AgeClassUnitType.years:
                case AgeClassUnitType.decades:
                    // Years and decades share this branch; ConvertUnitToDays gives the day count
                    // of one unit.
                    numbreeding = m_demog.OverallStats.TDays / PMxDates.ConvertUnitToDays(m_demog.DemoAssumptions.UDACUnit);
                    break;
                default:
                    numbreeding = 1;
                    break;
            }
            return numbreeding;
        }

        /// <summary>
        /// Update the criteria list
        /// </summary>
        /// <param name="qList"></param>
        public void UpdateCriteriaList(List<Quality> qList)
        {
            // Rebuilds from the given rows, keeping each row's own Criteria object, so
            // CriteriaList follows the row order.
            m_CriteriaList.Clear();
            foreach (Quality q in qList)
            {
                m_CriteriaList.Add(q.Criteria);
            }
        }

        /// <summary>
        /// Returns a display age, not a count of animals.
        /// </summary>
        private int getNrisk(List<double> risk, AgeClassUnitType ageReportingUnit)
        {
            int nRisk = -1;
            int i;
            // Scans for the first age class whose smoothed risk is below 20. Example: risk of 120,
            // 80, 45, 19 and 8 over display ages 0 to 4 returns 3.
            for (i = 0; i < risk.Count; i++)
            {
                if (risk[i] < 20)
                {
                    // The age is always read from MaleModelLT's display ages, whichever sex's risk
                    // is passed in.
                    nRisk = m_demog.MaleModelLT.DisplayAgeClassAs[i];
                    break;
                }
            }
            // When no class is below 20, the loop ends with i equal to the count, so the last age
            // class is returned. An empty series makes that index -1, and the throw is caught by
            // the NRisk case.
            if (nRisk == -1)
            {
                nRisk = m_demog.MaleModelLT.DisplayAgeClassAs[i - 1];
            }
            return nRisk;
        }

        private List<double> smoothRisk(LifeTableType lt)
        {
            List<double> newRisk = new List<double>();
            bool done = false;
            int i = 0;
            // Up to 10 tries; the loop stops early when monotonic reports a non-increasing series.
            // The last try's result is returned whether or not it is non-increasing.
            while (done != true)
            {
                if (i == 10)
                {
                    break;
                }
                // Each try smooths lt.RiskMortality itself, not the previous result.
                newRisk = Tools.TukeySmooth(lt.RiskMortality);
                done = monotonic(newRisk);
                i++;
            }
            return newRisk;
        }

        /// <summary>
        /// True when no element exceeds the one before it, so empty and single-element lists are
        /// true. Example: 5, 5, 3 is true and 5, 6 is false.
        /// </summary>
        private bool monotonic(List<double> dlist)
        {
            bool isMonotonic = true;
            for (int i = 1; i < dlist.Count; i++)
            {
                if (dlist[i] > dlist[i - 1])
                {
                    isMonotonic = false;
                    break;
                }
            }
            return isMonotonic;
        }

        /// <summary>
        /// Four rates worth 0, 1, 2 and 3 points. A new array and new Rate objects are built on
        /// each call, so setDefaultCriteria can change one criterion's points without touching
        /// others.
        /// </summary>
        private static Rate[] standardBins()
        {
            Rate[] rates = { new Rate(Rate.RatingType.Green, 0),
                new Rate(Rate.RatingType.Yellow, 1),
                new Rate(Rate.RatingType.Orange, 2),
                new Rate(Rate.RatingType.Red, 3) };
            return rates;
        }

        /// <summary>
        /// Serializes the current criteria with the factory stamp into a binary file and reports
        /// success as a bool.
        /// </summary>
        public bool ExportCriteria(string filename)
        {
            try
            {
                // Refreshes CriteriaList from the current rows first, so the file holds the
                // criteria as edited in the rows, not DefaultCriteriaList.
                UpdateCriteriaList(m_Qualities);
                // The wrapper pairs the list with m_DateDQFileUpdated, which the next import reads
                // back into VersionDateDQDefaultFile.
                ObjectToSeralize objectToWrite = new ObjectToSeralize(m_CriteriaList, m_DateDQFileUpdated);
                // Make a file stream and format that makes it easier for .NET to read/write the data
                BinaryFormatter writer = new BinaryFormatter();
                // FileMode.Create replaces an existing file of the same name.
                Stream stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                writer.Serialize(stream, objectToWrite);
                stream.Close();
                return true;
            }
            catch
            {
                // Any exception gives false; callers learn nothing more about the cause.
                return false;
            }
        }

        /// <summary>
        /// Loads criteria and their stamp from a file written by ExportCriteria; returns false on
        /// any failure.
        /// </summary>
        public bool ImportCriteria(string filename)
        {
            try
            {
                // Get a special reader
                BinaryFormatter deserializer = new BinaryFormatter();
                // Open the file for reading
                Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                // Deserialization finishes before tempCriteriaList is cleared, so a failed read
                // leaves the working list unchanged.
                ObjectToSeralize objectToWrite = (ObjectToSeralize)deserializer.Deserialize(stream);
                stream.Close();
                // Refills the existing list object instead of replacing it, which also changes
                // DefaultCriteriaList while the two share it. Rows are not rebuilt until UpdateAll
                // runs.
                tempCriteriaList.Clear();
                for (int i = 0; i < objectToWrite.CriteriaList.Count; i++)
                {
                    tempCriteriaList.Add(objectToWrite.CriteriaList[i]);
                }
                // The stored stamp is kept for the constructor's comparison.
                VersionDateDQDefaultFile = objectToWrite.DateDQCriteriaUpdated;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the factory criteria from fixed bounds and rates, some of them scaled by the
        /// current generation length.
        /// </summary>
        private List<Criteria> setDefaultCriteria()
        {
            // Factory criteria in display order: identification labels, points summary, data
            // quality, demographic indicators, then genetic indicators, each section after a
            // Header.
            List<Criteria> crits = new List<Criteria>();
            // default identification and clarification
            // commonName & scientific name
            Criteria c;
            double[] bounds;
            // Holding variables reused for every criterion; rates and modstrs are replaced before
            // each use.
            Rate[] rates = new Rate[4];
            bool islt;
            Quality.QualityName qual;
            int ndec;
            int nmods;
            string[] modstrs = new string[4];

            // identification and summary information
            qual = Quality.QualityName.CommonName;
            // Label rows use the two-argument constructor only, with no bounds or rates, and are
            // not rated.
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Common Name"));
            crits.Add(c);
            qual = Quality.QualityName.ScientificName;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Scientific Name"));
            crits.Add(c);
            qual = Quality.QualityName.CurrentDate;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Current to"));
            crits.Add(c);


            // POINTS section  6 points
            qual = Quality.QualityName.Header;
            // Header rows only mark sections; UpdateThisQuality makes them non-editable.
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Points Summary"));
            crits.Add(c);
            // Total DQ Points (tallies all data quality issues)
            qual = Quality.QualityName.DemogDQPoints;
            // Rated rows are built twice: the first constructor supplies NameTxt from the
            // localized name, and the second adds decimals, direction, bounds, rates and label
            // strings. The factory lists pair islt true with rising bounds and islt false with
            // falling bounds.
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Demography Data Quality Issues"));
            ndec = 4;
            islt = true;
            // Bounds on the share of maximum points that UpdatePoints computes.
            bounds = new double[] { 0.2, 0.35, 0.5 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            qual = Quality.QualityName.GeneticDQPoints;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Genetic Data Quality Issues"));
            ndec = 4;
            islt = true;
            bounds = new double[] { 0.2, 0.35, 0.5 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            qual = Quality.QualityName.DemogStatusPoints;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Demography Status Concerns"));
            ndec = 4;
            islt = true;
            bounds = new double[] { 0.2, 0.35, 0.5 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            qual = Quality.QualityName.GeneticStatusPoints;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Genetic Status Concerns"));
            ndec = 4;
            islt = true;
            bounds = new double[] { 0.2, 0.35, 0.5 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);


            // Demographic Data Quality section  12 points
            qual = Quality.QualityName.Header;
            // Starts the data-quality section, whose rows feed the data-quality totals.
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Data Quality"));
            crits.Add(c);
            // currentness
            qual = Quality.QualityName.Currentness;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Days since Current"));
            ndec = 4;
            islt = true;
            // Local copy of generation length in days. These bounds are already in days, so
            // IsModify is set false below. Example: TDays of 3000 give bounds of 750, 1000 and
            // 1500 days.
            double TDays = m_demog.OverallStats.TDays;
            bounds = new double[] { .25 * TDays, TDays / 3.0, TDays * .5 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "(1/4 T)", "(1/3 T)", "(1/2 T)" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.IsModify = false;
            crits.Add(c);
            // Age Outliers
            qual = Quality.QualityName.AgeOutlier;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Age Outliers"));
            ndec = 4;
            islt = true;
            // Bounds are multiples of generation length; IsModify true makes getModifier return T
            // in the age-class unit, which the AgeOutlier case multiplies in.
            bounds = new double[] { 3.5, 4, 5 };
            rates = standardBins();
            nmods = 1;
            modstrs = new string[] { "(3.5T)", "(4 T)", "(5 T)" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            // Breaks are shown with one decimal, such as 3.5.
            c.NDecForBreaks = 1;
            c.IsModify = true;
            crits.Add(c);
            // Births from ? Age Parents
            qual = Quality.QualityName.BirthsUnkParents;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Births from ? Age Parents"));
            ndec = 4;
            islt = true;
            // Proportion bounds rising from 0.1 to 0.3; lower values fall in the better bins.
            bounds = new double[] { 0.1, 0.2, 0.3 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // Proportion ??? Sex
            qual = Quality.QualityName.UnkSex;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion") + " ??? "
                + PMxWarning.StringLibrary.LookupValueFromKey("Sex"));
            ndec = 4;
            islt = true;
            bounds = new double[] { 0.1, 0.2, 0.3 };    //keep proportions at two decimals, at least .10, max = .30
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // Proportion Birth Dates ???
            qual = Quality.QualityName.UnkBirthDates;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion") + " ??? "
                + PMxWarning.StringLibrary.LookupValueFromKey("Birth Dates"));
            ndec = 4;
            islt = true;
            bounds = new double[] { 0.1, 0.2, 0.3 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // Proportion dates Estimated to >= Year
            qual = Quality.QualityName.PropDatesYearEst;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion dates Estimated to >= Year"));
            ndec = 4;
            islt = true;
            // Slightly tighter proportion bounds than the other share rows.
            bounds = new double[] { 0.1, 0.15, 0.2 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // Days Since Last Event
            qual = Quality.QualityName.LastEventDate;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Days Since Last Event"));
            ndec = 4;
            islt = false;
            // Bounds in days at a quarter, a half and three quarters of generation length, read
            // live from m_demog.
            bounds = new double[] { .25 * m_demog.OverallStats.TDays, .5 * m_demog.OverallStats.TDays, .75 * m_demog.OverallStats.TDays };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "(1/4T)", "(1/2T)", "(3/4T)" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            // The bounds are already in days, so no scaling by Modifier is wanted.
            c.IsModify = false;
            crits.Add(c);

            // Check for suspect dates
            qual = Quality.QualityName.SuspectDates;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Suspect")
                + " " + PMxWarning.StringLibrary.LookupValueFromKey("Dates") + " p=");
            ndec = 4;
            islt = false;
            // This row's Value is only ever 1, 0.1, 0.075 or 0.05, and these bounds sit just above
            // the last three.
            bounds = new double[] { .100010, .07500010, .0500010 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "(p)", "(p)", "(p)" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // Early Mortality recorded
            qual = Quality.QualityName.EarlyMortRecorded;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Early Mortality Recorded"));
            ndec = 4;
            islt = false;
            // Bounds on the Q(0)/Q(1) ratio, falling with islt false.
            bounds = new double[] { 2, 1.5, 1.2 };
            rates = standardBins();
            nmods = 1;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 1;
            crits.Add(c);

            // Last Lx
            qual = Quality.QualityName.LastLx;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Last") + " Lx");
            ndec = 4;
            islt = true;
            // Bounds on the final survivorship value; the first bound is zero.
            bounds = new double[] { .0, .1, .2 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // Last Mx
            qual = Quality.QualityName.LastMx;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Last") + " Mx");
            ndec = 2;
            islt = true;
            // One bound and two rates, Green and Orange.
            bounds = new double[] { 0 };
            rates = new Rate[] { new Rate(Rate.RatingType.Green), new Rate(Rate.RatingType.Orange) };
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // >= 20 Risk Sizes
            qual = Quality.QualityName.NRisk;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("N Risk sufficient to age"));
            ndec = 4;
            islt = false;
            // Bounds in generations, falling from 2 T to T.
            bounds = new double[] { 2, 1.5, 1 };
            rates = standardBins();
            // Points for this criterion are raised to 0, 4, 8 and 12, so it can add up to 12 to
            // the demographic data-quality maximum.
            rates[1].Points = 4;
            rates[2].Points = 8;
            rates[3].Points = 12;
            nmods = 0;
            modstrs = new string[] { "(2T)", "(1.5 T)", "(T)" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 1;
            c.IsModify = true;
            crits.Add(c);

            // LTF to Deaths ratio
            qual = Quality.QualityName.LTFDeaths;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("LTF/Deaths"));
            ndec = 4;
            islt = true;
            // LTF to deaths bounds rising from 0.1 to 0.3.
            bounds = new double[] { 0.1, 0.2, 0.3 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // proportion animals temp numbers
            qual = Quality.QualityName.PropTempIDs;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion with Temp Numbers"));
            ndec = 4;
            islt = true;
            // Temporary-ID share bounds rising from 0.05 to 0.15.
            bounds = new double[] { 0.05, 0.1, 0.15 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // proportion animals with local IDs
            qual = Quality.QualityName.PropWithLocalIDs;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion with Local IDs"));
            ndec = 4;
            islt = false;
            // Local-ID share bounds falling from 0.9, since a higher share is better here.
            bounds = new double[] { 0.9, 0.8, 0.7 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // proportion ancestry certain
            qual = Quality.QualityName.PropPedCertain;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion Pedigree Certain"));
            ndec = 4;
            islt = false;
            // Pedigree certainty bounds falling from 0.95 to 0.75.
            bounds = new double[] { 0.95, 0.90, 0.75 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // proportion ancestry known
            qual = Quality.QualityName.PropPedKnown;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion Pedigree Known"));
            ndec = 4;
            islt = false;
            bounds = new double[] { 0.95, 0.90, 0.75 };
            rates = standardBins();
            // Also weighted 0, 4, 8 and 12, so this row can add up to 12 to the genetic
            // data-quality maximum.
            rates[1].Points = 4;
            rates[2].Points = 8;
            rates[3].Points = 12;
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // STUDBOOK INFORMATION SECTION ---------------------------------------
            // 4 Demographic points
            qual = Quality.QualityName.Header;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Demographic Indicators"));
            crits.Add(c);

            //// Demographic Indicators Section
            //// Number animals in SB
            qual = Quality.QualityName.NTotal;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Studbook Size"));
            crits.Add(c);
            // 4 Institutions
            qual = Quality.QualityName.NInstitutions;
            c = new Criteria(qual, "# " + PMxWarning.StringLibrary.LookupValueFromKey("Current Institutions"));
            ndec = 4;
            islt = false;
            // Institution count bounds; NDecForBreaks 0 shows them as whole numbers.
            bounds = new double[] { 20, 10, 5 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 0;
            crits.Add(c);
            // 4CurrentN
            // This is total living, no filters
            qual = Quality.QualityName.NLiving;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Number Living"));
            ndec = 4;
            islt = false;
            // Living-count bounds falling from 300 to 100, shown as whole numbers.
            bounds = new double[] { 300, 200, 100 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 0;
            crits.Add(c);
            // 4Regions with N > 20
            qual = Quality.QualityName.RegionsN20;
            c = new Criteria(qual, "# " + PMxWarning.StringLibrary.LookupValueFromKey("Regions with N >= 20"));
            ndec = 4;
            islt = false;
            // Region-count bounds falling from 4 to 2, shown as whole numbers.
            bounds = new double[] { 4, 3, 2 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 0;
            crits.Add(c);
            // 4SexRatio
            qual = Quality.QualityName.SexRatio;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Sex Ratio"));
            ndec = 4;
            islt = false;
            // Bounds on the fewer sex's share, falling from 0.4 to 0.3.
            bounds = new double[] { .4, .35, .3 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // 4PropAnimalsPopBins
            // N Pre-repro
            qual = Quality.QualityName.PropPreBreedingAge;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion Pre-Breeding age"));
            ndec = 4;
            islt = false;
            // Pre-breeding share bounds falling from 0.3 to 0.1.
            bounds = new double[] { 0.3, 0.2, 0.1 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // 4 N Repro
            qual = Quality.QualityName.PropBreedingAge;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion Breeding age"));
            ndec = 4;
            islt = false;
            bounds = new double[] { 0.3, 0.2, 0.1 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // N Post-repro
            qual = Quality.QualityName.PropPostBreedingAge;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Proportion Post-Breeding age"));
            ndec = 4;
            islt = true;
            // Post-breeding share bounds rising, since a larger post-breeding share is rated
            // worse.
            bounds = new double[] { 0.1, 0.2, 0.3 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // age structure
            qual = Quality.QualityName.AgeStruEffect;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Age Structure Effect on Growth"));
            ndec = 3;
            islt = true;
            // Three rates, Green, Orange and Red, against bounds 0, 1 and 2, fitting the integer
            // Value the AgeStruEffect case produces.
            bounds = new double[] { 0, 1, 2 };
            rates = new Rate[] { new Rate(Rate.RatingType.Green), new Rate(Rate.RatingType.Orange), new Rate(Rate.RatingType.Red) };
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // 30 day mortality rate
            qual = Quality.QualityName.ThirtyDayMort;
            c = new Criteria(qual, "30 " + PMxWarning.StringLibrary.LookupValueFromKey("Day Mortality"));
            ndec = 4;
            islt = true;
            // Thirty-day mortality bounds rising from 0.30 to 0.50.
            bounds = new double[] { 0.30, 0.40, 0.50 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // Life Expectancy (E0)
            qual = Quality.QualityName.LifeExpectancy;
            // Unrated display rows for life expectancy and the two survival ages.
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Life Expectancy"));
            crits.Add(c);
            // Survive to Age 25% and 10%
            qual = Quality.QualityName.Survive25;
            c = new Criteria(qual, "25% " + PMxWarning.StringLibrary.LookupValueFromKey("Survive to Age"));
            crits.Add(c);
            qual = Quality.QualityName.Survive10;
            c = new Criteria(qual, "10% " + PMxWarning.StringLibrary.LookupValueFromKey("Survive to Age"));
            crits.Add(c);

            // lambda 
            qual = Quality.QualityName.LifeTableLambda;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Life-Table Lambda"));
            ndec = 4;
            islt = false;
            // Lambda bounds falling from 1.02 to 0.95.
            bounds = new double[] { 1.02, 0.98, 0.95 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // Last 3 yrs lambda
            // mean of last three yrs lambda
            qual = Quality.QualityName.LambdaLast3Years;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Lambda last 3 years"));
            ndec = 4;
            islt = false;
            bounds = new double[] { 1.02, 0.98, 0.95 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            // max. sustained lambda
            qual = Quality.QualityName.MaxSustainedLambda;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Max. sustained lambda"));
            ndec = 4;
            islt = false;
            // Maximum sustained lambda bounds falling from 1.07 to 1.01.
            bounds = new double[] { 1.07, 1.03, 1.01 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // generation length
            qual = Quality.QualityName.Generation;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Generation length (yrs)"));
            ndec = 4;
            islt = false;
            // Generation-length bounds falling from 10 to 2, shown with one decimal.
            bounds = new double[] { 10, 5, 2 };
            rates = standardBins();
            nmods = 2;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 1;
            crits.Add(c);


            // Genetic Indicators Section -----------------------------------------
            // 4 Genetic Points
            qual = Quality.QualityName.Header;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Genetic Indicators"));
            crits.Add(c);

            qual = Quality.QualityName.Founders;
            c = new Criteria(qual, "# " + PMxWarning.StringLibrary.LookupValueFromKey("Founders"));
            ndec = 4;
            islt = false;
            // Founder count bounds falling from 25 to 10, shown as whole numbers.
            bounds = new double[] { 25, 15, 10 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 0;
            crits.Add(c);

            qual = Quality.QualityName.PotFounders;
            c = new Criteria(qual, "# " + PMxWarning.StringLibrary.LookupValueFromKey("Potential Founders"));
            ndec = 4;
            islt = false;
            // Potential-founder count bounds, the same as for founders.
            bounds = new double[] { 25, 15, 10 };
            rates = standardBins();
            nmods = 0;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 0;
            crits.Add(c);

            qual = Quality.QualityName.GD;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Gene Diversity"));
            ndec = 4;
            islt = false;
            // Gene diversity bounds falling from 0.95 to 0.85.
            bounds = new double[] { 0.95, 0.9, 0.85 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            qual = Quality.QualityName.FGE;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("FGE"));
            crits.Add(c);

            qual = Quality.QualityName.MK;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Average") + " MK");
            ndec = 4;
            islt = true;
            // Mean kinship bounds rising from 0.05 to 0.15.
            bounds = new double[] { .05, .1, .15 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);

            qual = Quality.QualityName.Inbreeding;
            c = new Criteria(qual, PMxWarning.StringLibrary.LookupValueFromKey("Average inbreeding"));
            ndec = 4;
            islt = true;
            // Inbreeding bounds rising, shown with three decimals.
            bounds = new double[] { .0625, 0.075, .125 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            c.NDecForBreaks = 3;
            crits.Add(c);

            qual = Quality.QualityName.NeN;
            c = new Criteria(qual, "Ne / N");
            ndec = 4;
            islt = false;
            // Ne/N bounds falling from 0.3 to 0.1; the NeN case separately forces Red at 0.5 or
            // more.
            bounds = new double[] { .3, .2, .1 };
            rates = standardBins();
            nmods = 3;
            modstrs = new string[] { "", "", "" };
            c = new Criteria(qual, c.NameTxt, ndec, islt, bounds, rates, modstrs, nmods);
            crits.Add(c);
            // The list is returned new; the caller decides whether it becomes the defaults and the
            // working list.
            return crits;

        }

        /// <summary>
        /// Puts a copy of the default criterion back on the row with the same Name.
        /// </summary>
        public void ResetCriteriaToItsDefault(Criteria c)
        {
            // Looks up the criterion's position among the defaults and its row by Name; if either
            // is missing, nothing changes.
            int index = FindIndexInCriteriaList(c.Name);
            int qualIndex = FindQualityIndexFromCriteria(c);
            if (index >= 0 && qualIndex >= 0)
            {
                // A copy is assigned, so later edits to the row do not alter the default. The
                // row's Value and Rating are not recomputed here.
                this.m_Qualities[qualIndex].Criteria = this.m_defaultCriteriaList[index].Copy();
            }
        }

        /// <summary>
        /// Replaces one row's criterion with a copy of c and re-rates that row.
        /// </summary>
        public void UpdateQualitiesFromCriteria(Criteria c)
        {
            // A name with no row gives -1 and the list indexer throws, so callers must pass a
            // criterion whose Name is present.
            int index = FindQualityIndexFromCriteria(c);
            this.m_Qualities[index].Criteria = c.Copy();
            // Flagging the copy lets UpdateRatings(false) re-rate just this row. Totals and points
            // rows are not recomputed, and a later UpdateAll rebuilds from tempCriteriaList,
            // replacing this copy.
            this.m_Qualities[index].Criteria.IsUpdateNeeded = true;
            UpdateRatings(false);
        }

        public int FindQualityIndexFromCriteria(Criteria c)
        {
            // Returns the first row whose criterion has the same Name, or -1.
            for (int i = 0; i < m_Qualities.Count; i++)
            {
                if (m_Qualities[i].Criteria.Name == c.Name)
                {
                    return i;
                }
            }
            return -1;
        }

        public void UpdateRatings(bool IsALL)
        {
            // false re-rates only rows whose criteria have IsUpdateNeeded set; true re-rates every
            // row.
            if (!IsALL)
            {
                foreach (Quality q in this.m_Qualities)
                {
                    if (q.Criteria.IsUpdateNeeded)
                    {
                        q.GetRating();
                    }
                }
            }
            else
            {
                foreach (Quality q in this.m_Qualities)
                {
                    q.GetRating();
                }
            }
        }

        public Criteria FindInCriteriaList(Quality.QualityName qualityName)
        {
            // Returns a copy of the first default with that name, so callers may edit it freely;
            // null when none matches.
            foreach (Criteria c in this.m_defaultCriteriaList)
            {
                if (c.Name == qualityName)
                {
                    return c.Copy();
                }
            }
            return null;
        }

        public int FindIndexInCriteriaList(Quality.QualityName qName)
        {
            // Position in DefaultCriteriaList, or -1; it need not match the row's index in
            // Qualities.
            for (int i = 0; i < this.m_defaultCriteriaList.Count; i++)
            {
                if (this.m_defaultCriteriaList[i].Name == qName)
                {
                    return i;
                }
            }
            return -1;
        }

        private int indexOfEventWithDate(List<Event> events, DateTime date)
        {
            // Linear search on exact DateTime equality, time of day included. LastEventDate calls
            // it once per counted move and once per charted day.
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].Date == date)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Export the criteria list from this QualityCollection to the default file
        /// </summary>
        public void ExportDefaultCriteria()
        {
            // Writes the criteria of the current rows, edits included, to the default file; the
            // success flag from ExportCriteria is discarded.
            ExportCriteria(m_DefaultCriteriaFilename);
        }
    }
}
