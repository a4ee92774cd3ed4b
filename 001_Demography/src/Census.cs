/*
 * Builds a year-by-year census of a population from one of three sources and derives growth,
 * sex-ratio and neonatal mortality figures from it. The constructor picks the source: an empty
 * census path computes counts from the population's moves through CensusFromMoves, otherwise the
 * file's second line decides between a semicolon-delimited layout and a space-delimited one. Each
 * source fills parallel lists indexed by row, so index i of each list refers to Year[i]. Each
 * loader then trims leading empty years where it applies, computes lambdas and sex ratios, fills
 * the neonatal lists and writes a CSV to the working folder. After loading, the constructor
 * searches the captive-born counts for the fastest sustained growth, and callers can later compute
 * recent death rates with CalcDeathRate and average them with GetAverageDeathRate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Genetics;
using PMxCoreData;
using static Demography.DemoEnums;
using static PMxCoreData.PMxWarning;

namespace Demography
{
    /// <summary>
    /// Every populated public list holds one entry per census row, in the order the rows were
    /// loaded, and several derived lists use -9999 to mark a year that has no defined value.
    /// </summary>
    public class Census
    {
        /// <summary>
        /// Census years, one per row; every other per-row list is indexed in step with this one,
        /// and the derived calculations treat consecutive entries as consecutive years.
        /// </summary>
        public List<double> Year = new List<double>();
        /// <summary>
        /// Total alive per year; it is the denominator for lambda and the sex ratio, and, taken one
        /// year back, for death rates.
        /// </summary>
        public List<double> NTotal = new List<double>();

        public List<double> NFemale = new List<double>();
        public List<double> NMale = new List<double>();
        /// <summary>
        /// Unknown-sex counts; NTotal is read or fetched on its own rather than summed from the
        /// three sex lists.
        /// </summary>
        public List<double> NUnk = new List<double>();

        /// <summary>
        /// Wild-born counts with their sex split; the semicolon format and the moves source fill
        /// the _M, _F and _U lists, while the space format fills only NWild.
        /// </summary>
        public List<double> NWild = new List<double>();
        public List<double> WildB_M = new List<double>();
        public List<double> WildB_F = new List<double>();
        public List<double> WildB_U = new List<double>();

        /// <summary>
        /// Captive-born counts; NCaptive drives lambdaCaptiveBorn and the sustained-growth search.
        /// </summary>
        public List<double> NCaptive = new List<double>();
        public List<double> CaptiveB_M = new List<double>();
        public List<double> CaptiveB_F = new List<double>();
        public List<double> CaptiveB_U = new List<double>();

        /// <summary>
        /// Institution counts per year; the moves source fills it with zeros, and the space format
        /// uses 0 when the column is absent.
        /// </summary>
        public List<double> NInst = new List<double>();

        /// <summary>
        /// Counts whose origin is unknown, split by sex in the same way as the wild and captive
        /// groups.
        /// </summary>
        public List<double> NOriginUnk = new List<double>();
        public List<double> UnkB_M = new List<double>();
        public List<double> UnkB_F = new List<double>();
        public List<double> UnkB_U = new List<double>();

        /// <summary>
        /// Event counts per year, each with male, female and unknown-sex splits. The space format
        /// fills none of these lists, and the moves source fills only births, deaths and lost.
        /// </summary>
        public List<double> NCaptures = new List<double>();
        public List<double> Captures_M = new List<double>();
        public List<double> Captures_F = new List<double>();
        public List<double> Captures_U = new List<double>();

        public List<double> NBirths = new List<double>();
        public List<double> Births_M = new List<double>();
        public List<double> Births_F = new List<double>();
        public List<double> Births_U = new List<double>();

        public List<double> NDeaths = new List<double>();
        public List<double> Deaths_M = new List<double>();
        public List<double> Deaths_F = new List<double>();
        public List<double> Deaths_U = new List<double>();

        public List<double> NImports = new List<double>();
        public List<double> Imports_M = new List<double>();
        public List<double> Imports_F = new List<double>();
        public List<double> Imports_U = new List<double>();

        public List<double> NExports = new List<double>();
        public List<double> Exports_M = new List<double>();
        public List<double> Exports_F = new List<double>();
        public List<double> Exports_U = new List<double>();

        public List<double> NReleases = new List<double>();
        public List<double> Releases_M = new List<double>();
        public List<double> Releases_F = new List<double>();
        public List<double> Releases_U = new List<double>();

        public List<double> NLTF = new List<double>();
        public List<double> LTF_M = new List<double>();
        public List<double> LTF_F = new List<double>();
        public List<double> LTF_U = new List<double>();

        public List<double> NStillborn = new List<double>();
        public List<double> StillB_M = new List<double>();
        public List<double> StillB_F = new List<double>();
        public List<double> StillB_U = new List<double>();

        /// <summary>
        /// Neonatal deaths, at-risk counts and mortality text per year for total, male and female,
        /// filled by getNeonateMortByYear only when frequency data exist; there is no unknown-sex
        /// split.
        /// </summary>
        public List<int> NeoDeaths_T = new List<int>();
        public List<int> NeoDeaths_M = new List<int>();
        public List<int> NeoDeaths_F = new List<int>();

        public List<int> NeoRisk_T = new List<int>();    // Number of neonates at risk
        public List<int> NeoRisk_M = new List<int>();
        public List<int> NeoRisk_F = new List<int>();

        /// <summary>
        /// Mortality as text with three decimals, or "-" where no record matched the year or nobody
        /// was at risk.
        /// </summary>
        public List<string> NeoMort_T = new List<string>();
        public List<string> NeoMort_M = new List<string>();
        public List<string> NeoMort_F = new List<string>();
                
        /// <summary>
        /// Year-over-year growth of NTotal; entry 0, and any year that follows a zero total, hold
        /// -9999. The semicolon format reads these values from the file instead of computing them.
        /// </summary>
        public List<double> lambda = new List<double>();
        /// <summary>
        /// The same ratio computed over NCaptive, with the same -9999 rules.
        /// </summary>
        public List<double> lambdaCaptiveBorn = new List<double>();
        /// <summary>
        /// Geometric mean of lambda over the last n years, stored newest first: entry 0 covers the
        /// last year, entry 1 the last two, and so on. lambdaAvgAsOf holds the matching label at
        /// the same index.
        /// </summary>
        public List<double> lambdaAverage = new List<double>();
        public List<string> lambdaAvgAsOf = new List<string>();
        
        /// <summary>
        /// Fraction of males in NTotal, between 0 and 1, or -9999 when the total is zero.
        /// </summary>
        public List<double> SexRatio = new List<double>();
        /// <summary>
        /// Fraction of births that are male; it is computed only for the semicolon format and the
        /// moves source, so it stays empty for the space format.
        /// </summary>
        public List<double> BirthSexRatio = new List<double>();
        /// <summary>
        /// Males to females as text, such as "2.5 : 1", written as its own CSV column.
        /// </summary>
        public List<string> MalesToFemales = new List<string>();        

        /// <summary>
        /// Set by getNeonateMortByYear; it decides whether the writers add the nine neonatal
        /// columns to the header and to each row.
        /// </summary>
        public bool HasNeonateMort { get; private set; }
        /// <summary>
        /// True when getMaxSustainedLambda found a qualifying window; MaxSustainedLambda,
        /// MaxLambdaYearFrom and MaxLambdaYearTo carry meaning only then.
        /// </summary>
        public bool IsMaxLambdaAvailable { get; private set; }
        public double MaxSustainedLambda { get; private set; }
        public int MaxLambdaYearFrom { get; private set; }
        public int MaxLambdaYearTo { get; private set; }
        /// <summary>
        /// Localized text describing the search parameters behind MaxSustainedLambda.
        /// </summary>
        public string MaxLambdaSettings { get; private set; }

        /// <summary>
        /// Supplies the working folder, decimal format handling, frequency data and assumptions
        /// that the loaders and writers read.
        /// </summary>
        private DemographyType m_demog;
        /// <summary>
        /// Number of consecutive yearly growth steps that a window must span in the
        /// sustained-growth search.
        /// </summary>
        private int m_MaxLambdaSustain = 4;
        /// <summary>
        /// Year from which the sustained-growth search starts.
        /// </summary>
        private int m_MaxLambdaYearStart = 1980;
        /// <summary>
        /// Minimum captive-born count required at the start of each step of a window.
        /// </summary>
        private int m_MaxLambdaMinN = 20;

        /// <summary>
        /// Records which loader built this census; trimCensus reads it to know which lists hold
        /// data.
        /// </summary>
        public CensusType CensusType { get; private set; }

        /// <summary>
        /// One death-rate entry: the deaths in a year divided by the previous year's total,
        /// together with that year.
        /// </summary>
        public struct DeathRateStru
        {
            public double rate;
            public double year;
        }

        /// <summary>
        /// Filled by CalcDeathRate and null until CalcDeathRate runs.
        /// </summary>
        private List<DeathRateStru> m_DeathRates;

        /// <summary>
        /// The loader runs first so that getMaxLambdaSettings and getMaxSustainedLambda see fully
        /// populated Year and NCaptive lists. m_demog is assigned before any loader because every
        /// loader and writer reads it.
        /// </summary>
        public Census(DemographyType demog, Population pop, String census1)
        {
            m_demog = demog;

            // An empty path means there is no census file, so the counts come from the
            // population's recorded moves.
            if (census1 == "")
            {
                CensusType = CensusType.Moves;
                MovesCensus(pop);
            }
            else
            {
                // Check if version 16 census 
                using (TextReader reader = new StreamReader(census1))
                {
                    // The first line is skipped and only the second is inspected; a leading "*"
                    // there selects the semicolon format, and anything else selects the space
                    // format.
                    reader.ReadLine();
                    String s = reader.ReadLine();
                    if (s.StartsWith("*")) { CensusType = CensusType.SPARKS_16; }
                    else { CensusType = CensusType.SPARKS_156; }
                }

                if (CensusType == CensusType.SPARKS_156) { SPARKS156Census(census1); }
                else { SPARKS16Census(census1); }
            }
            // The settings text is built whether or not a window is later found, so it is set
            // after every construction.
            MaxLambdaSettings = getMaxLambdaSettings();
            IsMaxLambdaAvailable = getMaxSustainedLambda();
        }

        /// <summary>
        /// Reads the semicolon-delimited format: three header lines, then one row per year with a
        /// fixed column order that must match the pos sequence below. Lambda comes from the file,
        /// so calcLambda is not called on this path.
        /// </summary>
        private void SPARKS16Census(String census)
        {
            string line;
            char[] delimiterChars = { ';' };
            List<bool> areEvents = new List<bool>();

            using (TextReader reader = new StreamReader(census))
            {
                // The three header lines are discarded, and data starts on the fourth line.
                line = reader.ReadLine();
                line = reader.ReadLine();
                line = reader.ReadLine();

                while ((line = reader.ReadLine()) != null)
                {
                    // Lines of zero or one character are treated as blank and ignored.
                    if (line.Length > 1)
                    {
                        // A row that lacks the system decimal separator is rewritten through
                        // ConvertDecimalFormat before the fields are parsed.
                        if (!line.Contains(m_demog.SystemDecimalFormat)) line = m_demog.ConvertDecimalFormat(line);
                        string[] data = line.Split(delimiterChars);
                        // pos walks the columns in order, so adding or removing one field here
                        // shifts every later column.
                        int pos = 0;
                        Year.Add(Tools.isdouble(data[pos++]));
                        NTotal.Add(Tools.isdouble(data[pos++]));
                        NMale.Add(Tools.isdouble(data[pos++]));
                        NFemale.Add(Tools.isdouble(data[pos++]));
                        NUnk.Add(Tools.isdouble(data[pos++]));

                        NCaptures.Add(Tools.isdouble(data[pos++]));
                        Captures_M.Add(Tools.isdouble(data[pos++]));
                        Captures_F.Add(Tools.isdouble(data[pos++]));
                        Captures_U.Add(Tools.isdouble(data[pos++]));

                        NBirths.Add(Tools.isdouble(data[pos++]));  // total births
                        Births_M.Add(Tools.isdouble(data[pos++])); // male births
                        Births_F.Add(Tools.isdouble(data[pos++])); // female births
                        Births_U.Add(Tools.isdouble(data[pos++])); // unk births

                        NStillborn.Add(Tools.isdouble(data[pos++]));
                        StillB_M.Add(Tools.isdouble(data[pos++]));
                        StillB_F.Add(Tools.isdouble(data[pos++]));
                        StillB_U.Add(Tools.isdouble(data[pos++]));

                        NReleases.Add(Tools.isdouble(data[pos++]));
                        Releases_M.Add(Tools.isdouble(data[pos++]));
                        Releases_F.Add(Tools.isdouble(data[pos++]));
                        Releases_U.Add(Tools.isdouble(data[pos++]));

                        NDeaths.Add(Tools.isdouble(data[pos++]));
                        Deaths_M.Add(Tools.isdouble(data[pos++]));
                        Deaths_F.Add(Tools.isdouble(data[pos++]));
                        Deaths_U.Add(Tools.isdouble(data[pos++]));

                        NLTF.Add(Tools.isdouble(data[pos++]));
                        LTF_M.Add(Tools.isdouble(data[pos++]));
                        LTF_F.Add(Tools.isdouble(data[pos++]));
                        LTF_U.Add(Tools.isdouble(data[pos++]));

                        NImports.Add(Tools.isdouble(data[pos++]));
                        Imports_M.Add(Tools.isdouble(data[pos++]));
                        Imports_F.Add(Tools.isdouble(data[pos++]));
                        Imports_U.Add(Tools.isdouble(data[pos++]));

                        NExports.Add(Tools.isdouble(data[pos++]));
                        Exports_M.Add(Tools.isdouble(data[pos++]));
                        Exports_F.Add(Tools.isdouble(data[pos++]));
                        Exports_U.Add(Tools.isdouble(data[pos++]));

                        NWild.Add(Tools.isdouble(data[pos++]));
                        WildB_M.Add(Tools.isdouble(data[pos++]));
                        WildB_F.Add(Tools.isdouble(data[pos++]));
                        WildB_U.Add(Tools.isdouble(data[pos++]));

                        NCaptive.Add(Tools.isdouble(data[pos++]));
                        CaptiveB_M.Add(Tools.isdouble(data[pos++]));
                        CaptiveB_F.Add(Tools.isdouble(data[pos++]));
                        CaptiveB_U.Add(Tools.isdouble(data[pos++]));

                        NOriginUnk.Add(Tools.isdouble(data[pos++]));
                        UnkB_M.Add(Tools.isdouble(data[pos++]));
                        UnkB_F.Add(Tools.isdouble(data[pos++]));
                        UnkB_U.Add(Tools.isdouble(data[pos++]));

                        // Lambda is read here, which is why trimCensus must also remove leading
                        // lambda rows for this format.
                        lambda.Add(Tools.isdouble(data[pos++]));

                        // Institutions is the last column, so pos is not advanced after it.
                        NInst.Add(Tools.isdouble(data[pos]));
                        // Records whether the row has any positive value after the first field;
                        // trimCensus uses this to drop leading empty years.
                        areEvents.Add(getNEvents(data));
                    }
                }
            }

            // Trimming runs before any derived list is built, so all lists stay aligned row for
            // row.
            trimCensus(areEvents);

            // Assumes that census data are in ascending order by year
            calcLambdaCaptiveBorn();
            // It needs lambda complete and trimmed, since it reads lambda at every index of Year.
            calcLambdaAverage();
            calcSexRatio();
            // The birth sex ratio is computed here because this format supplies births.
            calcBirthSexRatio();
            calcMalesToFemales();
            // Neonatal lists are filled after trimming, so their length matches Year.
            getNeoMort();

            WriteSPARKS16CensusToFile();
        }

        /// <summary>
        /// Reads the space-delimited format. After three header lines are discarded, lines starting
        /// with "*" are skipped, and each remaining row gives totals, sex counts, origin counts and
        /// optionally institutions.
        /// </summary>
        private void SPARKS156Census(String census)
        {
            string line;
            char[] delimiterChars = { ' ' };
            List<bool> areEvents = new List<bool>();

            using (TextReader reader = new StreamReader(census))
            {
                line = reader.ReadLine();
                line = reader.ReadLine();
                line = reader.ReadLine();
                while ((line = reader.ReadLine()) != null)
                {
                    if (line != "")
                    {
                        if (line.StartsWith("*")) continue;
                        // Runs of spaces collapse to one, so Split yields one token per column;
                        // for example "a   b" becomes "a b".
                        while (line.IndexOf("  ") >= 0) { line = line.Replace("  ", " "); }

                        if (!line.Contains(m_demog.SystemDecimalFormat)) line = m_demog.ConvertDecimalFormat(line);
                        string[] data = line.Split(delimiterChars);
                        // Reading starts at token 1, so token 0 is never stored.
                        int pos = 1;
                        Year.Add(Tools.isdouble(data[pos++]));
                        NTotal.Add(Tools.isdouble(data[pos++]));
                        NMale.Add(Tools.isdouble(data[pos++]));
                        NFemale.Add(Tools.isdouble(data[pos++]));
                        NUnk.Add(Tools.isdouble(data[pos++]));

                        // One column between the unknown-sex count and the wild-born count is
                        // skipped.
                        pos++;
                        NWild.Add(Tools.isdouble(data[pos++]));
                        NCaptive.Add(Tools.isdouble(data[pos++]));
                        NOriginUnk.Add(Tools.isdouble(data[pos++]));
                        // Institutions is optional; a row without it gets 0, so NInst stays the
                        // same length as Year.
                        if (data.Length > pos) { NInst.Add(Tools.isdouble(data[pos++])); }
                        else            { NInst.Add(0.0); }

                        areEvents.Add(getNEvents(data));
                    }
                }
            }

            // After trimming, lambda is computed from NTotal because this format does not carry
            // it.
            trimCensus(areEvents);

            calcLambda();
            calcLambdaCaptiveBorn();
            calcLambdaAverage();
            calcSexRatio();
            // No births are read, so calcBirthSexRatio is not called and BirthSexRatio stays
            // empty.
            calcMalesToFemales();
            getNeoMort();

            WriteSPARKS156CensusToFile();
        }

        /// <summary>
        /// Builds the census from moves through CensusFromMoves, replacing each list wholesale with
        /// the list that object returns. No trimming is applied on this path.
        /// </summary>
        private void MovesCensus(Population m_pop)
        {           
            CensusFromMoves _census = new CensusFromMoves(m_demog, m_pop);
            
            Year = _census.GetYears();
            NTotal = _census.GetAlive();
            NMale = _census.GetAlive(SexCode.Male);
            NFemale = _census.GetAlive(SexCode.Female);
            NUnk = _census.GetAlive(SexCode.Unknown);

            NWild = _census.GetWildCaught();
            WildB_M = _census.GetWildCaught(SexCode.Male);
            WildB_F = _census.GetWildCaught(SexCode.Female);
            WildB_U = _census.GetWildCaught(SexCode.Unknown);

            NCaptive = _census.GetCaptiveBorn();
            CaptiveB_M = _census.GetCaptiveBorn(SexCode.Male);
            CaptiveB_F = _census.GetCaptiveBorn(SexCode.Female);
            CaptiveB_U = _census.GetCaptiveBorn(SexCode.Unknown);
            
            NOriginUnk = _census.GetBirthTypeUnk();
            UnkB_M = _census.GetBirthTypeUnk(SexCode.Male);
            UnkB_F = _census.GetBirthTypeUnk(SexCode.Female);
            UnkB_U = _census.GetBirthTypeUnk(SexCode.Unknown);

            NBirths = _census.GetBirths();
            Births_M = _census.GetBirths(SexCode.Male);
            Births_F = _census.GetBirths(SexCode.Female);
            Births_U = _census.GetBirths(SexCode.Unknown);

            NDeaths = _census.GetDied();
            Deaths_M = _census.GetDied(SexCode.Male);
            Deaths_F = _census.GetDied(SexCode.Female);
            Deaths_U = _census.GetDied(SexCode.Unknown);

            NLTF = _census.GetLTF();
            LTF_M = _census.GetLTF(SexCode.Male);
            LTF_F = _census.GetLTF(SexCode.Female);
            LTF_U = _census.GetLTF(SexCode.Unknown);

            // NInst gets one zero per year, so it matches Year in length.
            NInst.Clear();
            for (int i = 0; i < NTotal.Count; i++) { NInst.Add(0); }

            // Lambda is computed from NTotal because the moves source gives only counts.
            calcLambda();
            calcLambdaCaptiveBorn();
            calcLambdaAverage();
            calcSexRatio();
            calcBirthSexRatio();
            calcMalesToFemales();
            getNeoMort();

            WriteMovesCensusToFile();
        }

        /// <summary>
        /// Writes every list of the semicolon format to "PMx Census.csv" in the working folder,
        /// replacing any earlier file of that name. Header labels are looked up through
        /// StringLibrary and must stay in the same order as the row fields below. The three
        /// neonatal groups appear only when HasNeonateMort is set, and any exception shows a
        /// warning instead of propagating.
        /// </summary>
        public void WriteSPARKS16CensusToFile()
        {
            // WorkingFolder is joined to the file name by plain concatenation, so it must already
            // end with a path separator.
            String outfile = m_demog.WorkingFolder + "PMx Census.csv";
            String line;
            // A semicolon plus a space follows every field, including the last one in each line.
            String delimiter = "; ";
            // The "0" format writes counts rounded to whole numbers; for example 12.0 becomes
            // "12".
            String outFD = "0";
            try
            {
                TextWriter writer = new StreamWriter(outfile);
                line = StringLibrary.LookupValueFromKey("Year") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("# Institutions") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda from Census") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda of Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Total N") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Sex Ratio (% Males)") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Sex Ratio (#M : #F)") + delimiter;

                // Composite labels join two looked-up words with a space, such as the word for
                // total followed by the word for wild born.
                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Stillborn") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Stillborn") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Stillborn") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Stillborn") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;

                // Neonatal headers are added only when each row will carry the nine matching
                // values, which keeps the header and the rows aligned.
                if (HasNeonateMort)
                {
                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;

                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;

                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                }

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captured") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captured") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captured") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captured") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Released") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Released") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Released") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Released") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Imported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Imported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Imported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Imported") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Exported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Exported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Exported") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Exported") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;

                writer.WriteLine(line);

                // Writes one row per year, reading index i from each parallel list; a list shorter
                // than Year throws here and ends in the warning.
                for (int i = 0; i < Year.Count; i++)
                {
                    line = "";
                    line = line + Year[i].ToString(outFD) + delimiter;
                    line = line + NInst[i].ToString(outFD) + delimiter;
                    // The -9999 sentinel is written as a blank field, and a real lambda gets three
                    // decimals; for example 1.2 becomes "1.200".
                    if (lambda[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambda[i].ToString("0.000") + delimiter;
                    if (lambdaCaptiveBorn[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambdaCaptiveBorn[i].ToString("0.000") + delimiter;

                    line = line + NTotal[i].ToString(outFD) + delimiter;
                    line = line + NMale[i].ToString(outFD) + delimiter;
                    line = line + NFemale[i].ToString(outFD) + delimiter;
                    line = line + NUnk[i].ToString(outFD) + delimiter;

                    // SexRatio is a fraction written with two decimals; for example 0.4 becomes
                    // "0.40".
                    if (SexRatio[i] == -9999) line = line + " " + delimiter;
                    else line = line + SexRatio[i].ToString("0.00") + delimiter;
                    line = line + MalesToFemales[i] + delimiter;
                    line = line + NWild[i].ToString(outFD) + delimiter;
                    line = line + WildB_M[i].ToString(outFD) + delimiter;
                    line = line + WildB_F[i].ToString(outFD) + delimiter;
                    line = line + WildB_U[i].ToString(outFD) + delimiter;

                    line = line + NCaptive[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_M[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_F[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_U[i].ToString(outFD) + delimiter;

                    line = line + NOriginUnk[i].ToString(outFD) + delimiter;
                    line = line + UnkB_M[i].ToString(outFD) + delimiter;
                    line = line + UnkB_F[i].ToString(outFD) + delimiter;
                    line = line + UnkB_U[i].ToString(outFD) + delimiter;

                    line = line + NStillborn[i].ToString(outFD) + delimiter;
                    line = line + StillB_M[i].ToString(outFD) + delimiter;
                    line = line + StillB_F[i].ToString(outFD) + delimiter;
                    line = line + StillB_U[i].ToString(outFD) + delimiter;

                    line = line + NBirths[i].ToString(outFD) + delimiter;
                    line = line + Births_M[i].ToString(outFD) + delimiter;
                    line = line + Births_F[i].ToString(outFD) + delimiter;
                    line = line + Births_U[i].ToString(outFD) + delimiter;

                    line = line + NDeaths[i].ToString(outFD) + delimiter;
                    line = line + Deaths_M[i].ToString(outFD) + delimiter;
                    line = line + Deaths_F[i].ToString(outFD) + delimiter;
                    line = line + Deaths_U[i].ToString(outFD) + delimiter;

                    if (HasNeonateMort)
                    {
                        // Neonatal counts are ints and are written without a format string, while
                        // the mortality values are already text.
                        line = line + NeoDeaths_T[i].ToString() + delimiter;
                        line = line + NeoDeaths_M[i].ToString() + delimiter;
                        line = line + NeoDeaths_F[i].ToString() + delimiter;

                        line = line + NeoRisk_T[i].ToString() + delimiter;
                        line = line + NeoRisk_M[i].ToString() + delimiter;
                        line = line + NeoRisk_F[i].ToString() + delimiter;

                        line = line + NeoMort_T[i] + delimiter;
                        line = line + NeoMort_M[i] + delimiter;
                        line = line + NeoMort_F[i] + delimiter;
                    }

                    line = line + NCaptures[i].ToString(outFD) + delimiter;
                    line = line + Captures_M[i].ToString(outFD) + delimiter;
                    line = line + Captures_F[i].ToString(outFD) + delimiter;
                    line = line + Captures_U[i].ToString(outFD) + delimiter;

                    line = line + NReleases[i].ToString(outFD) + delimiter;
                    line = line + Releases_M[i].ToString(outFD) + delimiter;
                    line = line + Releases_F[i].ToString(outFD) + delimiter;
                    line = line + Releases_U[i].ToString(outFD) + delimiter;

                    line = line + NImports[i].ToString(outFD) + delimiter;
                    line = line + Imports_M[i].ToString(outFD) + delimiter;
                    line = line + Imports_F[i].ToString(outFD) + delimiter;
                    line = line + Imports_U[i].ToString(outFD) + delimiter;

                    line = line + NExports[i].ToString(outFD) + delimiter;
                    line = line + Exports_M[i].ToString(outFD) + delimiter;
                    line = line + Exports_F[i].ToString(outFD) + delimiter;
                    line = line + Exports_U[i].ToString(outFD) + delimiter;

                    line = line + NLTF[i].ToString(outFD) + delimiter;
                    line = line + LTF_M[i].ToString(outFD) + delimiter;
                    line = line + LTF_F[i].ToString(outFD) + delimiter;
                    line = line + LTF_U[i].ToString(outFD) + delimiter;

                    writer.WriteLine(line);
                }
                writer.Close();
            }
            catch
            {
                // Any failure while opening or writing the file lands here.
                PMxWarning warnings = new PMxWarning("PMx Census File Not Written");
                warnings.DisplayMessage();
            }
        }
        /// <summary>
        /// Writes the space-format census with year, total, both lambdas, sex counts, both
        /// sex-ratio forms and origin totals. The header ends without a trailing delimiter, while
        /// each row ends with one.
        /// </summary>
        public void WriteSPARKS156CensusToFile()
        {
            String outfile = m_demog.WorkingFolder + "PMx Census.csv";
            String line;
            String delimiter = "; ";
            String outFD = "0";
            try
            {
                TextWriter writer = new StreamWriter(outfile);
                // The column order here must match the row loop below, which places the total
                // before the lambdas.
                line = StringLibrary.LookupValueFromKey("Year") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Total") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda from Census") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda of Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Sex Ratio") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males:Females") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown");

                writer.WriteLine(line);
                for (int i = 0; i < Year.Count; i++)
                {
                    line = "";
                    line = line + Year[i].ToString(outFD) + delimiter;
                    line = line + NTotal[i].ToString(outFD) + delimiter;
                    if (lambda[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambda[i].ToString("0.000") + delimiter;
                    if (lambdaCaptiveBorn[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambdaCaptiveBorn[i].ToString("0.000") + delimiter;
                    line = line + NMale[i].ToString(outFD) + delimiter;
                    line = line + NFemale[i].ToString(outFD) + delimiter;
                    line = line + NUnk[i].ToString(outFD) + delimiter;
                    if (SexRatio[i] == -9999) line = line + " " + delimiter;
                    else line = line + SexRatio[i].ToString("0.00") + delimiter;
                    line = line + MalesToFemales[i] + delimiter;
                    line = line + NWild[i].ToString(outFD) + delimiter;
                    line = line + NCaptive[i].ToString(outFD) + delimiter;
                    line = line + NOriginUnk[i].ToString(outFD) + delimiter;
                    writer.WriteLine(line);
                }

                writer.Close();
            }
            catch
            {
                PMxWarning warnings = new PMxWarning("PMx Census File Not Written");
                warnings.DisplayMessage();
            }
        }
        /// <summary>
        /// Writes the moves-based census. It follows the semicolon writer's layout but omits
        /// institutions, stillborn, captures, releases, imports and exports, which this source does
        /// not fill.
        /// </summary>
        public void WriteMovesCensusToFile()
        {
            String outfile = m_demog.WorkingFolder + "PMx Census.csv";
            String line;
            String delimiter = "; ";
            String outFD = "0";
            try
            {
                TextWriter writer = new StreamWriter(outfile);
                // This header has no institutions column; lambdas follow the year directly, as in
                // the row loop.
                line = StringLibrary.LookupValueFromKey("Year") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda from Census") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Lambda of Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Total N") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Sex Ratio (% Males)") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Sex Ratio (#M : #F)") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Wild Born") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Captive Born") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Origin Unknown") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Births") + delimiter;

                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Deaths") + delimiter;

                if (HasNeonateMort)
                {
                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Deaths") + delimiter;

                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("At Risk") + delimiter;

                    line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Male") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                    line = line + StringLibrary.LookupValueFromKey("Female") + " ";
                    line = line + StringLibrary.LookupValueFromKey("Neonatal") + " " +
                        StringLibrary.LookupValueFromKey("Mortality") + delimiter;
                }

                // Lost animals close the header, matching the last four fields of each row.
                line = line + StringLibrary.LookupValueFromKey("Total") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Males") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Females") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                line = line + StringLibrary.LookupValueFromKey("Unknown Sex") + " ";
                line = line + StringLibrary.LookupValueFromKey("Lost") + delimiter;
                writer.WriteLine(line);

                for (int i = 0; i < Year.Count; i++)
                {
                    line = "";
                    line = line + Year[i].ToString(outFD) + delimiter;
                    if (lambda[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambda[i].ToString("0.000") + delimiter;
                    if (lambdaCaptiveBorn[i] == -9999) line = line + " " + delimiter;
                    else line = line + lambdaCaptiveBorn[i].ToString("0.000") + delimiter;
                    
                    line = line + NTotal[i].ToString(outFD) + delimiter;
                    line = line + NMale[i].ToString(outFD) + delimiter;
                    line = line + NFemale[i].ToString(outFD) + delimiter;
                    line = line + NUnk[i].ToString(outFD) + delimiter;

                    if (SexRatio[i] == -9999) line = line + " " + delimiter;
                    else line = line + SexRatio[i].ToString("0.00") + delimiter;
                    line = line + MalesToFemales[i] + delimiter;
                    line = line + NWild[i].ToString(outFD) + delimiter;
                    line = line + WildB_M[i].ToString(outFD) + delimiter;
                    line = line + WildB_F[i].ToString(outFD) + delimiter;
                    line = line + WildB_U[i].ToString(outFD) + delimiter;

                    line = line + NCaptive[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_M[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_F[i].ToString(outFD) + delimiter;
                    line = line + CaptiveB_U[i].ToString(outFD) + delimiter;

                    line = line + NOriginUnk[i].ToString(outFD) + delimiter;
                    line = line + UnkB_M[i].ToString(outFD) + delimiter;
                    line = line + UnkB_F[i].ToString(outFD) + delimiter;
                    line = line + UnkB_U[i].ToString(outFD) + delimiter;
                    
                    line = line + NBirths[i].ToString(outFD) + delimiter;
                    line = line + Births_M[i].ToString(outFD) + delimiter;
                    line = line + Births_F[i].ToString(outFD) + delimiter;
                    line = line + Births_U[i].ToString(outFD) + delimiter;

                    line = line + NDeaths[i].ToString(outFD) + delimiter;
                    line = line + Deaths_M[i].ToString(outFD) + delimiter;
                    line = line + Deaths_F[i].ToString(outFD) + delimiter;
                    line = line + Deaths_U[i].ToString(outFD) + delimiter;

                    if (HasNeonateMort)
                    {
                        line = line + NeoDeaths_T[i].ToString() + delimiter;
                        line = line + NeoDeaths_M[i].ToString() + delimiter;
                        line = line + NeoDeaths_F[i].ToString() + delimiter;

                        line = line + NeoRisk_T[i].ToString() + delimiter;
                        line = line + NeoRisk_M[i].ToString() + delimiter;
                        line = line + NeoRisk_F[i].ToString() + delimiter;

                        line = line + NeoMort_T[i] + delimiter;
                        line = line + NeoMort_M[i] + delimiter;
                        line = line + NeoMort_F[i] + delimiter;
                    }

                    line = line + NLTF[i].ToString(outFD) + delimiter;
                    line = line + LTF_M[i].ToString(outFD) + delimiter;
                    line = line + LTF_F[i].ToString(outFD) + delimiter;
                    line = line + LTF_U[i].ToString(outFD) + delimiter;
                    
                    writer.WriteLine(line);
                }
                writer.Close();
            }
            catch
            {
                PMxWarning warnings = new PMxWarning("PMx Census File Not Written");
                warnings.DisplayMessage();
            }
        }
        private bool getNEvents(string[] data)
        {
            for (int i = 1; i < data.Length; i++)
            {
                if (Convert.ToDouble(data[i]) > 0.0) return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the leading rows that have no events (k). If there are more than three, it
        /// removes the first k - 3 rows from every list that holds data, leaving three empty years
        /// before the first event. For example, k = 5 removes 2 rows and k = 3 removes none; each
        /// pass removes index 0, so the same front position is cut k - 3 times.
        /// </summary>
        private void trimCensus(List<bool> areEvents)
        // The very first row of SOCN captures all historical individuals
        // So trim off rows of 0's, up to 3 years
        {
            int remOffRows = 3;
            int k = 0;
            // The count stops at the first row with events; if no row has events, k equals the row
            // count.
            for (int i = 0; i < Year.Count; i++)
            {
                if (areEvents[i]) break;
                k++;
            }
            if (k > remOffRows)
            {
                for (int i = k - remOffRows; i > 0; i--)
                {
                    Year.RemoveAt(0);
                    NTotal.RemoveAt(0);
                    NMale.RemoveAt(0);
                    NFemale.RemoveAt(0);
                    NUnk.RemoveAt(0);
                    NWild.RemoveAt(0);
                    NCaptive.RemoveAt(0);
                    NOriginUnk.RemoveAt(0);
                    // NInst is checked before removal so that an empty NInst does not throw.
                    if (NInst.Count > 0) NInst.RemoveAt(0);

                    // The sex lists, event lists and lambda hold data only for the semicolon
                    // format; the space format leaves them empty and computes lambda after
                    // trimming.
                    if (CensusType == CensusType.SPARKS_16)
                    {
                        WildB_M.RemoveAt(0);
                        WildB_F.RemoveAt(0);
                        WildB_U.RemoveAt(0);
                        CaptiveB_M.RemoveAt(0);
                        CaptiveB_F.RemoveAt(0);
                        CaptiveB_U.RemoveAt(0);
                        UnkB_M.RemoveAt(0);
                        UnkB_F.RemoveAt(0);
                        UnkB_U.RemoveAt(0);
                        NCaptures.RemoveAt(0);
                        Captures_M.RemoveAt(0);
                        Captures_F.RemoveAt(0);
                        Captures_U.RemoveAt(0);
                        NBirths.RemoveAt(0);
                        Births_M.RemoveAt(0);
                        Births_F.RemoveAt(0);
                        Births_U.RemoveAt(0);
                        NStillborn.RemoveAt(0);
                        StillB_M.RemoveAt(0);
                        StillB_F.RemoveAt(0);
                        StillB_U.RemoveAt(0);
                        NReleases.RemoveAt(0);
                        Releases_M.RemoveAt(0);
                        Releases_F.RemoveAt(0);
                        Releases_U.RemoveAt(0);
                        NDeaths.RemoveAt(0);
                        Deaths_M.RemoveAt(0);
                        Deaths_F.RemoveAt(0);
                        Deaths_U.RemoveAt(0);
                        NLTF.RemoveAt(0);
                        LTF_M.RemoveAt(0);
                        LTF_F.RemoveAt(0);
                        LTF_U.RemoveAt(0);
                        NImports.RemoveAt(0);
                        Imports_M.RemoveAt(0);
                        Imports_F.RemoveAt(0);
                        Imports_U.RemoveAt(0);
                        NExports.RemoveAt(0);
                        Exports_M.RemoveAt(0);
                        Exports_F.RemoveAt(0);
                        Exports_U.RemoveAt(0);
                        lambda.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Computes lambda[i] as NTotal[i] / NTotal[i-1]; for example totals of 50 then 60 give
        /// 1.2. The first year, and any year after a zero total, get -9999.
        /// </summary>
        private void calcLambda()
        {
            // Assumes that census data are in ascending order by year
            lambda.Clear();
            lambda.Add(-9999);
            for (int i = 1; i < Year.Count; i++)
            {
                if (NTotal[i - 1] == 0) lambda.Add(-9999);
                else lambda.Add(NTotal[i] / NTotal[i - 1]);
            }
        }
        /// <summary>
        /// Works like calcLambda over captive-born counts; for example 40 then 30 gives 0.75.
        /// </summary>
        private void calcLambdaCaptiveBorn()
        {
            // Assumes that census data are in ascending order by year
            lambdaCaptiveBorn.Clear();
            lambdaCaptiveBorn.Add(-9999);  // starts a year after census
            for (int i = 1; i < Year.Count; i++)
            {
                if (NCaptive[i - 1] == 0) lambdaCaptiveBorn.Add(-9999);
                else lambdaCaptiveBorn.Add(NCaptive[i] / NCaptive[i - 1]);
            }
        }
        /// <summary>
        /// Walks from the last year backward, multiplying in one lambda per step and taking the
        /// nValid-th root, so each entry is the geometric mean of the valid lambdas in the last n
        /// years. For example, if the last two lambdas are 0.8 and then 1.2, entry 0 is 1.2 and
        /// entry 1 is sqrt(0.96), about 0.980. Entries stay -9999 until a valid lambda appears.
        /// </summary>
        private void calcLambdaAverage()
        {
            // Assumes that census data are in ascending order by year
            lambdaAverage.Clear();
            lambdaAvgAsOf.Clear();
            double product = 1;
            int nValid = 0;
            for (int i = Year.Count - 1; i >= 0; i--)
            {
                // nYears counts every year in the window, including years with -9999, so a label
                // can name more years than were averaged.
                double nYears = Year.Count - i;
                // The running product reuses the previous iteration's value, so each step only
                // multiplies in one more year; -9999 years have no defined lambda and are skipped.
                if (lambda[i] != -9999) { product *= lambda[i]; nValid++; }
                lambdaAverage.Add(nValid > 0 ? Math.Pow(product, 1.0 / nValid) : -9999);
                // The label gives the window size; for example the third entry reads "Last 3
                // years".
                lambdaAvgAsOf.Add("Last " + nYears.ToString() + " years");
            }
        }

        /// <summary>
        /// Male fraction of the total; for example 12 males out of 30 gives 0.4. A zero total gives
        /// -9999.
        /// </summary>
        private void calcSexRatio()
        {
            // Assumes that census data are in ascending order by year
            SexRatio.Clear();
            for (int i = 0; i < Year.Count; i++)
            {
                if (NTotal[i] == 0) SexRatio.Add(-9999);
                else SexRatio.Add(NMale[i] / (NTotal[i]));
            }
        }

        /// <summary>
        /// Male fraction of births; for example 6 male births out of 10 gives 0.6, and zero births
        /// gives -9999. NBirths and Births_M must have an entry for every row.
        /// </summary>
        private void calcBirthSexRatio()
        {
            // Assumes that census data are in ascending order by year
            BirthSexRatio.Clear();
            for (int i = 0; i < Year.Count; i++)
            {
                if (NBirths[i] == 0) BirthSexRatio.Add(-9999);
                else BirthSexRatio.Add((Births_M[i]) / (NBirths[i]));
            }
        }
        /// <summary>
        /// Expresses males to females with the smaller side written as 1 and the other side with
        /// one decimal. For example, 30 males and 12 females give "2.5 : 1", 10 males and 25
        /// females give "1 : 2.5", and equal nonzero counts give "1 : 1".
        /// </summary>
        private void calcMalesToFemales()
        {
            // Assumes that census data are in ascending order by year
            MalesToFemales.Clear();
            string str = "";
            for (int i = 0; i < Year.Count; i++)
            {
                // Neither sex is present.
                if (NMale[i] == 0 && NFemale[i] == 0) str = "0 : 0";
                else
                {
                    // Only one sex is present: females only gives "0 : 1", and males only gives "1
                    // : 0".
                    if (NMale[i] == 0) { str = "0 : 1"; }
                    if (NFemale[i] == 0) { str = "1 : 0"; }
                    if ((NMale[i] > 0) && (NFemale[i] > 0))
                    {
                        if (NMale[i] >= NFemale[i])
                        {
                            // The ratio is compared with exactly 1 before formatting, so 10 : 10
                            // prints "1 : 1", 11 : 10 prints "1.1 : 1", and 101 : 100 rounds to
                            // "1.0 : 1".
                            double dnm = NMale[i] / NFemale[i];
                            if (dnm == 1) str = "1 : 1";
                            else str = dnm.ToString("0.0") + " : 1";
                        }
                        else
                        {
                            double dnf = NFemale[i] / NMale[i];
                            if (dnf == 1) str = "1 : 1";
                            else str = "1 : " + dnf.ToString("0.0");
                        }
                    }
                }
                MalesToFemales.Add(str);
            }
        }
        /// <summary>
        /// Slides a window of m_MaxLambdaSustain yearly steps over NCaptive from the start year
        /// onward and keeps the window with the highest geometric mean growth. A window qualifies
        /// only if every step starts from at least m_MaxLambdaMinN animals and every step's ratio
        /// is above 1. The method returns whether any window qualified.
        /// </summary>
        private bool getMaxSustainedLambda()
        {
            MaxSustainedLambda = 0;
            bool found = false;

            double[] individualLambda = new double[m_MaxLambdaSustain + 1];
            double[] numInd = new double[m_MaxLambdaSustain + 1];
            double[] years = new double[m_MaxLambdaSustain + 1];
            int k;

            // Looks for the row whose year equals the start year exactly.
            for (k = 0; k < Year.Count; k++) if (Year[k] == m_MaxLambdaYearStart) break;

            if (k == Year.Count)
            {
                // If the census begins after the start year, the search begins at the first row.
                if (Year[0] > m_MaxLambdaYearStart) k = 0;
                else if (Year[Year.Count - 1] < m_MaxLambdaYearStart)
                {
                    // If the census ends before the start year, a warning is shown and no result
                    // is reported.
                    new PMxWarning(
                        StringLibrary.LookupValueFromKey("Census ends before") + " " 
                            + m_MaxLambdaYearStart.ToString() + ".").DisplayMessage();
                    return false;
                }
            }
            
            // The bound keeps i + m_MaxLambdaSustain inside the list, so each window spans
            // m_MaxLambdaSustain + 1 census values.
            for (int i = k; i < Year.Count - m_MaxLambdaSustain; i++)
            {
                numInd[0] = NCaptive[i];
                years[0] = Year[i];
                bool condition = true;
                for (int j = 0; j < m_MaxLambdaSustain; j++)
                {
                    numInd[j + 1] = NCaptive[i + j + 1];
                    years[j + 1] = Year[i + j + 1];
                    // A window fails at the first step that starts below the minimum count or does
                    // not grow, and the rest of that window is not examined.
                    if (NCaptive[i + j] < m_MaxLambdaMinN) { condition = false; break; }
                    individualLambda[j] = NCaptive[i + j + 1] / NCaptive[i + j];
                    if (individualLambda[j] <= 1) { condition = false; break; }
                }

                if (condition)
                {
                    // The product of consecutive ratios telescopes to the end count over the start
                    // count. For example, counts of 20, 25, 30, 36 and 40 give a product of 2 and
                    // g = 2^(1/4), about 1.189.
                    double product = 1;
                    for (int j = 0; j < m_MaxLambdaSustain; j++)
                    {
                        product *= individualLambda[j];
                    }

                    double g = Math.Pow(product, 1.0 / m_MaxLambdaSustain);
                    // The strict comparison keeps the earliest window when two windows tie.
                    if (g > MaxSustainedLambda)
                    {
                        MaxSustainedLambda = g;
                        MaxLambdaYearFrom = (int)Year[i];
                        // The span covers all m_MaxLambdaSustain steps; for example a window
                        // starting in 1990 ends in 1994.
                        MaxLambdaYearTo = (int)Year[i + m_MaxLambdaSustain];
                        found = true;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Builds the multi-line description shown with the maximum lambda, using CRLF line breaks.
        /// The growth span is m_MaxLambdaSustain times the assumptions' UDACDuration, followed by
        /// the looked-up name of the unit; for example four steps with a duration of 1 give 4.
        /// </summary>
        private string getMaxLambdaSettings()
        {
            string line = "\r\n";
            string str = StringLibrary.LookupValueFromKey("Based on captive born census") + " ";
            str = str + StringLibrary.LookupValueFromKey("of years since") + " " + m_MaxLambdaYearStart.ToString() + ",";
            str = str + line + StringLibrary.LookupValueFromKey("where Census size is") + " >= " + m_MaxLambdaMinN.ToString() + ",";
            str = str + line + StringLibrary.LookupValueFromKey("and") + " " + (m_MaxLambdaSustain * m_demog.DemoAssumptions.UDACDuration).ToString()
                + " " + StringLibrary.LookupValueFromKey(m_demog.DemoAssumptions.UDACUnit.ToString()) + " "
                + StringLibrary.LookupValueFromKey("of continuous growth.");
            return str;
        }
        /// <summary>
        /// Fills the neonatal lists for total (through the unknown code), male and female. All
        /// three calls test the same frequency table, so HasNeonateMort ends the same after each.
        /// </summary>
        private void getNeoMort()
        {
            getNeonateMortByYear(SexCode.Unknown);
            getNeonateMortByYear(SexCode.Male);
            getNeonateMortByYear(SexCode.Female);
        }
        /// <summary>
        /// Fills the lists for one sex. Every year first gets 0 deaths, 0 at risk and "-", then
        /// each record whose year matches a census year overwrites that row, and records for other
        /// years are ignored. Without frequency data the lists stay empty and HasNeonateMort is
        /// false, so the writers skip the neonatal columns. Each call appends a full set of rows,
        /// so it runs once per sex.
        /// </summary>
        private void getNeonateMortByYear(SexCode sex)
        {
            if (m_demog.FrequencyDataTable == null)
            {
                HasNeonateMort = false;
                return;
            }

            List<int> neoDeaths, neoRisk;
            List<string> neoMort;
            List<NeonateMortality> mt;
            if (sex == SexCode.Male)
            {
                mt = m_demog.FrequencyDataTable.MaleNeonateMort;
                neoMort = NeoMort_M;
                neoDeaths = NeoDeaths_M;
                neoRisk = NeoRisk_M;
            }
            else if (sex == SexCode.Female)
            {
                mt = m_demog.FrequencyDataTable.FemaleNeonateMort;

                neoDeaths = NeoDeaths_F;
                neoRisk = NeoRisk_F;
                neoMort = NeoMort_F;
            }
            else
            {
                // SexCode.Unknown selects the total neonatal table and the _T lists.
                mt = m_demog.FrequencyDataTable.TotalNeonateMort;

                neoDeaths = NeoDeaths_T ;
                neoRisk = NeoRisk_T ;
                neoMort = NeoMort_T ;
            }
            
            for (int i = 0; i < Year.Count; i++)
            {
                neoDeaths.Add(0);
                neoRisk.Add(0); 
                neoMort.Add("-");
            }

            HasNeonateMort = true;
            foreach (NeonateMortality nm in mt)
            {
                // Matches on the exact year value; IndexOf returns -1 when that year is not in the
                // census.
                int ind = Year.IndexOf(nm.year);
                if (ind != -1)
                {
                    // Deaths are the at-risk count minus the survivors; for example 10 at risk
                    // with 7 lived gives 3.
                    neoDeaths[ind] = (int)(nm.risk - nm.lived);
                    neoRisk[ind] = (int)nm.risk;
                    // With nobody at risk there is no rate, so the field keeps "-".
                    if (nm.risk == 0) neoMort[ind] = "-";
                    else neoMort[ind] = nm.GetMortalityRate.ToString("0.000");
                }
            }
        }
        
        /// <summary>
        /// Returns the index one before the first positive value, or 0 when that value sits at
        /// index 0; an all-zero or empty list also returns 0. For example, [0, 0, 5] gives 1.
        /// </summary>
        public int FindFirstYear(List<double> data)
        {
            // Assumes that census data are in ascending order by year
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i] > 0)
                {
                    if (i > 0) i--;
                    if (i == data.Count) i = 0;
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Rates from the last CalcDeathRate call, newest year first; null before the first call.
        /// </summary>
        public List<DeathRateStru> GetDeathRates
        {
            get { return m_DeathRates; }
        }
        /// <summary>
        /// Computes yearly death rates for the last x years, ending at the last year with a nonzero
        /// total, so trailing zero totals are skipped. Each rate is that year's deaths of all sexes
        /// divided by the previous year's total, or 0 when that total is zero; for example 5 deaths
        /// over a prior total of 50 gives 0.1. Because NTotal[i - 1] is read, x must not exceed the
        /// index of that last nonzero year.
        /// </summary>
        public void CalcDeathRate(int x)
        {
            m_DeathRates = new List<DeathRateStru>();
            // skip final 0 census numbers
            int j = NTotal.Count - 1;
            for (; j >= 0; j--) { if (NTotal[j] > 0) break; }

            DeathRateStru dr;
            // dr is a struct, so each Add stores a copy, and reusing dr across iterations leaves
            // earlier entries unchanged.
            dr = new DeathRateStru();
            // The loop walks backward from j, so entries come out newest first.
            for (int i = j; i > j - x; i--)
            {
                if (NTotal[i - 1] == 0) { dr.rate = 0; }
                else { dr.rate = (Deaths_F[i] + Deaths_M[i] + Deaths_U[i]) / NTotal[i - 1]; }

                dr.year = Year[i];
                m_DeathRates.Add(dr);
            }
        }
        /// <summary>
        /// Returns the arithmetic mean of the rates from CalcDeathRate, which must run first; with
        /// no entries, the double division 0 / 0 yields NaN.
        /// </summary>
        public double GetAverageDeathRate()
        {
            double r = 0;
            foreach (DeathRateStru d in m_DeathRates) { r += d.rate; }
            return r / m_DeathRates.Count;
        }
    }
}
