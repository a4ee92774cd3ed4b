/*
 * Tallies births or deaths by calendar month for the individuals that pass a SeasonalityFilter. It
 * then reports how the monthly spread compares with a uniform one or with another Seasonality. The
 * constructor does all the work in order: it copies the filter, zeroes twelve monthly bins, walks
 * the selected individuals to fill the bins and counters while logging each decision to Data, then
 * builds the About text from those totals. Exact dates add 1 to their month, bounded estimates
 * spread a total of 1 across the months of their range, and wide or unknown dates are only
 * counted. With detailed output on, the log is also written to a semicolon-delimited file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;
using Genetics;
using System.IO;

namespace Demography
{
    public class Seasonality
    {
        #region Data Members

        /// <summary>
        /// Twelve bins, index 0 for January through 11 for December; the values are doubles because
        /// estimated dates add fractions of one.
        /// </summary>
        List<double> m_distribution; //A count of each event in each month
        int m_NUnknownDates;
        int m_nWideDateEstimates;
        int m_nDatesEstimated;
        bool m_Empty;
        SeasonalityFilter m_FilterUsed;
        string m_About;
        List<string> m_Data;
        bool m_active;
        DemographyType m_demog;
        Population m_pop;
        #endregion
        #region Properties

        public List<double> Distribution
        {
            get { return m_distribution; }
        }
        /// <summary>
        /// Every individual that reached the date checks: the distributed weight plus the unknown
        /// and too-wide dates. An estimated date spreads a total of 1 over its months, so the bins
        /// add up to one per distributed individual.
        /// </summary>
        public double NTotal
        {
            get
            {
                return (Tools.SumOf(m_distribution) + m_NUnknownDates + m_nWideDateEstimates);
            }
        }

        public double NDistributed
        {
            get
            {
                return Tools.SumOf(m_distribution);
            }
        }
        /// <summary>
        /// Same value as NDistributed, so the fractional weights of estimated dates are included.
        /// </summary>
        public double NUsableDates
        {
            get
            {
                return NDistributed;
            }
        }
        public int NUnknownDates
        {
            get { return m_NUnknownDates; }
        }
        public int NWideDateEstimates
        {
            get { return m_nWideDateEstimates; }
        }
        public int NDatesEstimated
        {
            get { return m_nDatesEstimated; }
        }
        /// <summary>
        /// Set by the constructor once the bins are filled; true when no weight went into any
        /// month.
        /// </summary>
        public bool Empty
        {
            get { return m_Empty; }
        }
        public SeasonalityFilter FilterUsed
        {
            get { return m_FilterUsed; }
        }

        public string About
        {
            get { return m_About; }
        }
        public List<string> Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        public bool Active
        {
            get { return m_active; }
            set { m_active = value; }
        }

        #endregion
        #region Constructor

        public Seasonality(SeasonalityFilter filter, DemographyType demog, Population pop)
        {
            // Works on the result of filter.Copy() rather than the caller's instance, so the
            // counts, About text and log stay tied to the filter as it was at construction.
            m_FilterUsed = filter.Copy();
            m_demog = demog;
            m_pop = pop;
            m_distribution = new List<double>();
            for (int i = 0; i < 12; i++)
                m_distribution.Add(0);
            m_Data = new List<string>();
            // Must run before AboutSeasonality and the Empty test, because both read the bins and
            // counters that this call fills.
            getDataFromIndividualList();
            m_About = AboutSeasonality();
            m_Empty = NDistributed == 0;
            m_active = true;
            // Writing comes last because it dumps the Data log built by getDataFromIndividualList.
            if (m_demog.DemoAssumptions.IsDetailedOutput)
                WriteDataUsedToFile(m_FilterUsed.Event);
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// processes the individuals in the masterlist
        /// </summary>
        private void getDataFromIndividualList()
        {
            // These placeholders come from the first entry of the master list, which must
            // therefore hold at least one individual. Event is either Births or Deaths, so both
            // are overwritten before any assessed individual uses them.
            DateTime defDate = m_pop.IndividualListMaster[0].BirthDate;
            DateEstType defDateEst = m_pop.IndividualListMaster[0].DOBEst;
            SeasonalityFilter sfilter = m_FilterUsed;
            // Candidates come from the selected list, not from the master list used for the
            // placeholders above.
            foreach (Individual ind in m_pop.IndividualListDemSelected)
            {
                if (sfilter.ExcludeNeonatalDeaths && ind.NeonateDeath == NeonatalMort.Died)
                    continue;
                bool doAssess = false;
                // For a deaths analysis, only individuals with a move whose typeout is Death are
                // kept; a births analysis likewise needs a move whose typein is Birth.
                if (sfilter.Event == SeasonalityFilter.Events.Deaths)
                {
                    bool Died = false;
                    foreach (move T in ind.dMoves)
                        if (T.typeout == MoveType.Death)
                            Died = true;
                    if (!Died)
                        continue;
                }
                if (sfilter.Event == SeasonalityFilter.Events.Births)
                {
                    bool Born = false;
                    foreach(move T in ind.dMoves)
                        if (T.typein == MoveType.Birth)
                            Born = true;
                    if (!Born)
                        continue;
                }
                // With no location filter every remaining individual is assessed; otherwise it
                // must match one of the Selected names.
                if (sfilter.FilteredOn == SeasonalityFilter.FilterType.None)
                    doAssess = true;
                else
                {
                    // FilterType.Locations has no case here, so with that filter doAssess stays
                    // false and nobody is counted.
                    switch (sfilter.FilteredOn)
                    {
                        case SeasonalityFilter.FilterType.Associations:
                            // One matching association is enough; the break leaves the loop early.
                            foreach (String s in ind.Associations)
                            {
                                if (sfilter.Selected.Contains(s))
                                {
                                    doAssess = true;
                                    break;
                                }
                            }
                            break;
                        case SeasonalityFilter.FilterType.Countries:
                            if (sfilter.Selected.Contains(ind.Country))
                                doAssess = true;
                            break;
                        case SeasonalityFilter.FilterType.Regions:
                            if (sfilter.Selected.Contains(ind.Region))
                                doAssess = true;
                            break;
                    }
                }
                // Each check skips an individual whose sex differs from the filter.
                // SexFilter.Unknown matches none of the checks, so it lets every sex through.
                if (sfilter.Sex != SeasonalityFilter.SexFilter.Any)
                {
                    if (sfilter.Sex == SeasonalityFilter.SexFilter.Abnormal && ind.Sex != SexCode.Abnormal)
                    {
                        doAssess = false;
                        continue;
                    }
                    if (sfilter.Sex == SeasonalityFilter.SexFilter.Asexual && ind.Sex != SexCode.Asexual)
                    {
                        doAssess = false;
                        continue;
                    }
                    if (sfilter.Sex == SeasonalityFilter.SexFilter.Female && ind.Sex != SexCode.Female)
                    {
                        doAssess = false;
                        continue;
                    }
                    if (sfilter.Sex == SeasonalityFilter.SexFilter.Hermaphrodity && ind.Sex != SexCode.Hermaphrodite)
                    {
                        doAssess = false;
                        continue;
                    }
                    if (sfilter.Sex == SeasonalityFilter.SexFilter.Male && ind.Sex != SexCode.Male)
                    {
                        doAssess = false;
                        continue;
                    }
                }
                if (doAssess)
                {
                    if (sfilter.Event == SeasonalityFilter.Events.Births)
                    {
                        defDate = ind.BirthDate;
                        defDateEst = ind.DOBEst;
                    }
                    else if (sfilter.Event == SeasonalityFilter.Events.Deaths)
                    {
                        defDate = ind.DeathDate;
                        defDateEst = ind.DODEst;
                    }
                    // An individual with a null estimate record is neither distributed nor counted
                    // nor logged.
                    if (defDateEst != null)
                    {
                        if (defDateEst.Type == DateEstTypes.Exact)
                        {
                            // Month runs from 1 to 12, so subtracting one gives the bin index.
                            m_distribution[defDate.Month - 1] += 1;
                            addIndToDataUsed(ind, true);
                        }
                        else
                            if (sfilter.UseExactDatesOnly && defDateEst.Type != DateEstTypes.Exact)
                        {
                            m_nWideDateEstimates++;
                            addIndToDataUsed(ind, false);

                        }
                        else
                        {
                            // An unknown-type estimate counts as an unknown date only when the
                            // year is not 1; with year 1 it falls through to the unit checks
                            // below.
                            if ((defDateEst.Type == DateEstTypes.Unknown
                                || defDateEst.Type == DateEstTypes.Undetermined
                                || defDateEst.Type == DateEstTypes.Undefined
                                || defDateEst.Type == DateEstTypes.Indeterminate)
                                && defDate.Year != 1)
                            {
                                m_NUnknownDates++;
                                addIndToDataUsed(ind, false);
                            }
                            else
                            {
                                // An estimate with an unknown unit cannot be bounded, so it is
                                // counted as too wide.
                                if (defDateEst.Unit == DateEstUnit.Unk)
                                {
                                    m_nWideDateEstimates++;
                                    addIndToDataUsed(ind, false);
                                }
                                else if (defDateEst.Unit == DateEstUnit.Day
                                         && defDateEst.Value == 0)
                                {
                                    // An estimate of zero days is treated like an exact date: the
                                    // whole count goes to its month, but it is tallied as
                                    // estimated.
                                    m_nDatesEstimated++;
                                    m_distribution[defDate.Month - 1]++;
                                    addIndToDataUsed(ind, true);
                                }
                                else
                                {
                                    // The range length is taken in whole days between From and To;
                                    // defDate itself plays no part in the spreading.
                                    TimeSpan diff = defDateEst.To - defDateEst.From;
                                    double nDays = diff.Days;
                                    if (nDays >= (365 - 5))
                                    {                                                // date range must span less than 360 days 
                                        m_nWideDateEstimates++;
                                        addIndToDataUsed(ind, false);
                                        continue;
                                    }
                                    else
                                    {
                                        m_nDatesEstimated++;
                                        addIndToDataUsed(ind, true);
                                        int pos;
                                        // The loop covers nDays + 1 days, From through To
                                        // inclusive, and each day adds 1/(nDays + 1), so the
                                        // individual adds exactly 1 in total. Example: 30 January
                                        // to 2 February gives nDays 3, that is four days of 0.25,
                                        // so January and February each gain 0.5.
                                        for (double i = 0; i <= nDays; i++)
                                        {
                                            DateTime d = defDateEst.From;
                                            d = d.AddDays(i);
                                            pos = d.Month;
                                            m_distribution[pos - 1] += (1 / (nDays + 1));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This method records what was done with each individual
        /// </summary>
        /// <param name="i"></param>
        /// <param name="IsUsed"></param>
        private void addIndToDataUsed(Individual i, bool IsUsed)
        {
            // Builds one log line of six semicolon-separated fields that match the header written
            // by WriteDataUsedToFile, for example ID; Births; Birth; date; estimate; True.
            string s = "; ";

            string txt = i.ID + s;
            txt += m_FilterUsed.Event.ToString() + s;
            // Only the date and estimate of the analysed event are written; IsUsed records whether
            // the individual went into the bins.
            if (m_FilterUsed.Event == SeasonalityFilter.Events.Births)
            {
                txt += "Birth" + s + i.BirthDate.ToShortDateString() + s;
                txt += i.DOBEst.DisplayAs;
            }
            if (m_FilterUsed.Event == SeasonalityFilter.Events.Deaths)
            {
                txt += "Death" + s + i.DeathDate.ToShortDateString() + s;
                txt += i.DODEst.DisplayAs;
            }
            txt += s + IsUsed.ToString();
            m_Data.Add(txt);
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Will write out a semicolon delimited text file of the data used in 
        /// the seasonality analysis.  This file is used as backup to 
        /// check calculations and is not the data that is summarized 
        /// for the analysis.  That data must be exactly what was used 
        /// for the computation.
        /// </summary>
        /// <param name="e"></param>
        public void WriteDataUsedToFile(SeasonalityFilter.Events e)
        {
            // WorkingFolder is joined by plain concatenation, so it needs its trailing separator
            // for the file to land inside that folder.
            string fname = m_demog.WorkingFolder + "Seasonality Data for " + e.ToString() + ".csv";
            // Any exception while opening or writing the file is swallowed, so the analysis goes
            // on without it.
            try
            {
                StreamWriter sw = new StreamWriter(fname);
                string hdr = "ID;Event Type;Event;Date;Date Est;Included in Analysis";
                sw.WriteLine(hdr);
                foreach (string line in m_Data)
                    sw.WriteLine(line);
                sw.Close();
            }
            catch
            {
                //just skip it
            }
        }

        #region Comparsions of two seasonalities: CompareTwoSeasons(Seasonality A, Seasonality B)
        public static string CompareTwoSeasons(Seasonality A, Seasonality B)
        {
            // Both arguments are twelve monthly bins, which is why eleven degrees of freedom are
            // reported.
            double test = Tools.GetChiSquare(A.Distribution, B.Distribution);
            double df = 11;
            double doubletailChiSquare = 19.6746; //from table, 11 df.


            string Compar = "";
            // A value at or above the threshold counts as significant; the chi-square value and
            // the df are appended after the message.
            if (test >= doubletailChiSquare)
                Compar = PMxWarning.StringLibrary.LookupValueFromKey("The two distributions are statistically significantly different from each other at the 0.05 level.");
            else
                Compar = PMxWarning.StringLibrary.LookupValueFromKey("The two distributions are not statistically significantly different from each other.");
            Compar += "Chi Square = " + test.ToString("0.00") + ", df = " + df.ToString();
            
            return Compar;
        }
        #endregion
        #region Produce the "About" description: AboutSeasonality()
        private string compareSeasonToUniform()
        {
            double doubletailChiSquare = 19.6746; //from table, 11 df.
            // The single-argument GetChiSquare tests these bins alone; the text reports it as a
            // comparison with a uniform distribution, using the same 11-df threshold as
            // CompareTwoSeasons.
            double test = Tools.GetChiSquare(m_distribution);
            string compar = "";
            if (test >= doubletailChiSquare)
                compar = "P[" + PMxWarning.StringLibrary.LookupValueFromKey("Uniform Distribution") + "] < 0.05. ";
            else
                compar = "P[" + PMxWarning.StringLibrary.LookupValueFromKey("Uniform Distribution") + "] > 0.05. ";
            compar += PMxWarning.StringLibrary.LookupValueFromKey("Chi-square") + " = " + test.ToString("0.00") + ", df = 11";

            return compar;
        }
        /// <summary>
        /// Produces the text which describes what the Seasonality is about
        /// </summary>
        /// <returns></returns>
        private string AboutSeasonality()
        {
            // Lines are joined with \r\n; the text lists the total, usable, too-wide and unknown
            // counts, then the uniformity test.
            string ret = "\r\n";
            string EventLangName = PMxWarning.StringLibrary.LookupValueFromKey(m_FilterUsed.Event.ToString());
            string about = "";
            // For stage-based demography a births analysis labels its total as offspring; every
            // other case uses the localized event name.
            if (m_demog.IsGenericStages || m_demog.IsAgeBasedStages)
            {
                if (m_FilterUsed.Event == SeasonalityFilter.Events.Births)
                    about += PMxWarning.StringLibrary.LookupValueFromKey("Total") + " #Offspring = " + NTotal.ToString("0") + ret;
                else
                    about += PMxWarning.StringLibrary.LookupValueFromKey("Total") + " #" + EventLangName + " = " + NTotal.ToString("0") + ret;
            }
            else
                about += PMxWarning.StringLibrary.LookupValueFromKey("Total") + " #" + EventLangName + " = " + NTotal.ToString("0") + ret;
            // NUsableDates is a double that includes fractional weights, and it is printed without
            // a format.
            about += "   # " + PMxWarning.StringLibrary.LookupValueFromKey("Usable dates") + " = " + NUsableDates.ToString() + ret;
            about += "   # " + PMxWarning.StringLibrary.LookupValueFromKey("Date estimates too wide") + " = " + m_nWideDateEstimates.ToString() + ret;
            about += "   # " + PMxWarning.StringLibrary.LookupValueFromKey("Unknown dates") + " = " + m_NUnknownDates.ToString() + ret;
            about = about + compareSeasonToUniform();
            return about;
        }
        #endregion
        #endregion
    }
}
