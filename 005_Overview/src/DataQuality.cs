/*
 * Rates data-quality and status measures by colour and points. A Criteria holds ordered break
 * values, one Rate per bin, unit text and a comparison direction. A Quality holds a measured
 * value, and setting Value looks up its Rate by comparing that value with the Criteria breaks
 * scaled by Modifier, so Criteria must be assigned before Value whenever HasRatings is true.
 * ToLongString renders the same breaks as text, and ObjectToSeralize pairs a criteria list with
 * the date it was updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PMxCoreData;
using Genetics;
using Demography;
using System.Resources;

namespace Overview
{
    [Serializable()]
    public class Rate
    {
        /// <summary>
        /// Undetermined is the rating of a Rate built with no arguments. It maps to black and to
        /// empty label text.
        /// </summary>
        public enum RatingType { Green, Yellow, Orange, Red, Undetermined };
        public RatingType Rating;
        public int Points;
        public static Color GetGreen()
        {
            return Color.Lime;
        }
        public static Color GetYellow()
        {
            return Color.Yellow;
        }
        public static Color GetOrange()
        {
            return Color.Orange;
        }
        public static Color GetRed()
        {
            return Color.Red;
        }
        /// <summary>
        /// Maps each rating to its display colour; Undetermined, or any other value, falls through
        /// to black.
        /// </summary>
        public Color Color
        {
            get
            {
                if (Rating == RatingType.Green)
                {
                    return GetGreen();
                }
                else if (Rating == RatingType.Yellow)
                {
                    return GetYellow();
                }
                else if (Rating == RatingType.Orange)
                {
                    return GetOrange();
                }
                else if (Rating == RatingType.Red)
                {
                    return GetRed();
                }
                else
                {
                    return Color.Black;
                }
            }
        }
        public string txtColor
        {
            get
            {
                return GetColorTxt(this.Rating);
            }
        }
        /// <summary>
        /// Returns the localized label for a rating. Undetermined returns an empty string, so the
        /// colour line built by ToLongString shows no text for that bin.
        /// </summary>
        public static string GetColorTxt(RatingType rate)
        {
            if (rate == RatingType.Green)
            {
                return PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Green");
            }
            else if (rate == RatingType.Yellow)
            {
                return PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Yellow");
            }
            else if (rate == RatingType.Orange)
            {
                return PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Orange");
            }
            else if (rate == RatingType.Red)
            {
                return PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Red");
            }
            else
            {
                return "";
            }
        }
        public Rate(RatingType rating, int points)
        {
            this.Rating = rating;
            this.Points = points;
        }
        public Rate(Rate rate)
        {
            this.Rating = rate.Rating;
            this.Points = rate.Points;
        }
        public Rate()
        {
            this.Rating = RatingType.Undetermined;
            this.Points = 0;
        }
        /// <summary>
        /// Points keeps the int default of 0 here.
        /// </summary>
        public Rate(RatingType rating)
        {
            this.Rating = rating;
        }

        /// <summary>
        /// Gives a new Rate object with the same rating and points, so changing the copy leaves the
        /// original unchanged.
        /// </summary>
        public Rate Copy()
        {
            return new Rate(this.Rating, this.Points);
        }

    }

    /// <summary>
    /// Describes how one measure is rated. A value is placed into one of NBins bins, divided by
    /// NBins-1 break values, and each bin has its own Rate. The code reads Breaks and TextPlus up
    /// to index NBins-2, and Rates up to NBins-1.
    /// </summary>
    [Serializable()]
    public class Criteria
    {
        public bool IsModify;
        public Quality.QualityName Name;
        public string NameTxt;
        private int m_NBins;

        public int NDecimalsForValue;
        public bool IsUpdateNeeded;
        /// <summary>
        /// One Rate per bin, in bin order. GetRating on Quality returns these same objects, not
        /// copies.
        /// </summary>
        private Rate[] m_Rates;

        public Rate[] Rates
        {
            get
            {
                return m_Rates;
          
            }
            set
            {
                m_Rates = value;
             
            }
        }
        /// <summary>
        /// Thresholds between adjacent bins. For less-than criteria they are read as ascending; for
        /// greater-than criteria, as descending.
        /// </summary>
        private double[] m_Breaks;
        public double[] Breaks
        {
            get
            {
                return m_Breaks;
            }
            set
            {
                m_Breaks = value;
            }
        }
        /// <summary>
        /// Scales every break before it is compared or displayed. For example, a break of 0.1 with
        /// a Modifier of 100 acts as 10.
        /// </summary>
        public double Modifier = 1.00;
        /// <summary>
        /// True places a value in the first bin whose scaled break it does not exceed. False places
        /// it in the first bin whose scaled break it meets or exceeds.
        /// </summary>
        public bool IsLessThan = true;

        public int NDecForBreaks = 2;
        public bool Show = true;

        public int NBins
        {
            get
            {
                return m_NBins;
            }
            set
            {
                m_NBins = value;
            }
        }

        /// <summary>
        /// Unit text printed after each break in ToLongString, one entry per break.
        /// </summary>
        private string[] m_TextPlus;
        public string[] TextPlus
        {
            get
            {
                return m_TextPlus;
            }
            set
            {
                m_TextPlus = value;
            }
        }
        /// <summary>
        /// The arrays are kept as references, so a caller that changes them later also changes this
        /// criteria.
        /// </summary>
        public Criteria(Quality.QualityName name, string nametxt, int nBins, bool isLessThan, double[] breaks, Rate[] rates, string[] textPlus, int ndec)
        {
            this.Name = name;
            this.NameTxt = nametxt;
            this.NBins = nBins;
            this.IsLessThan = isLessThan;
            this.Breaks = breaks;
            this.Rates = rates;
            this.TextPlus = textPlus;
            this.NDecimalsForValue = ndec;
        }
        /// <summary>
        /// Used for header rows. NBins stays 0 and the arrays stay null, so ToLongString returns an
        /// empty string for such a criteria.
        /// </summary>
        public Criteria(Quality.QualityName name, string nametxt)
        {
            this.Name = name;
            this.NameTxt = nametxt;
        }

        /// <summary>
        /// Builds two lines: the colour bins with their breaks, then the points for each bin. For
        /// less-than criteria with NBins 3, breaks {5,10}, Modifier 1, no decimals and rates Green,
        /// Yellow, Red, the first line reads "Green ≤ 5 % &lt;  Yellow ≤ 10 % &lt;  Red". The
        /// second line repeats this layout with the points values after the "Points" label.
        /// </summary>
        public string ToLongString()
        {
            // If any bin has no Rate, the method returns an empty string before it indexes into
            // the arrays.
            for (int ctr = 0; ctr < m_NBins; ctr++ )
            {
                if (Rates[ctr] == null)
                {
                    return "";
                }
            }
            String txt = "";
            String fmt = "";
            string lo = " ≤ ";
            string lt = " <  ";
            string go = " ≥ ";
            string gt = " > ";
            string bl = "\r\n";
            string lblPts = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Points") + ": ";
            String brk = "";
            // Greater-than criteria swap both symbols, giving "≥" within a bin and ">" between
            // bins. This mirrors the test used by GetRating.
            if (IsLessThan)
            {
                brk = lt;
                lo = " ≤ ";
            }
            else
            {
                brk = gt;
                lo = go;
            }
            fmt = Quality.getStringFormat(NDecimalsForValue);
            // Only 2, 3 or 4 bins produce text; any other count leaves the result empty.
            switch (NBins)
            {
                case 2:
                    txt = Rates[0].txtColor + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].txtColor + bl;
                    txt = txt + lblPts + Rates[0].Points.ToString() + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].Points.ToString();
                    break;
                case 3:
                    txt = Rates[0].txtColor + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].txtColor + lo + (Breaks[1] * Modifier).ToString(fmt) + " " + TextPlus[1] + brk + Rates[2].txtColor + bl;
                    txt = txt + lblPts + Rates[0].Points.ToString() + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].Points.ToString() + lo + (Breaks[1] * Modifier).ToString(fmt) + " " + TextPlus[1] + brk + Rates[2].Points.ToString();
                    break;
                case 4:
                    txt = Rates[0].txtColor + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].txtColor + lo + (Breaks[1] * Modifier).ToString(fmt) + " " + TextPlus[1] + brk + Rates[2].txtColor + lo + (Breaks[2] * Modifier).ToString(fmt) + " " + TextPlus[2] + brk + Rates[3].txtColor + bl;
                    txt = txt + lblPts + Rates[0].Points.ToString() + lo + (Breaks[0] * Modifier).ToString(fmt) + " " + TextPlus[0] + brk + Rates[1].Points.ToString() + lo + (Breaks[1] * Modifier).ToString(fmt) + " " + TextPlus[1] + brk + Rates[2].Points.ToString() + lo + (Breaks[2] * Modifier).ToString(fmt) + " " + TextPlus[2] + brk + Rates[3].Points.ToString();
                    break;
            }
            return txt;
        }

        /// <summary>
        /// Breaks, Rates and TextPlus are shared with the original rather than duplicated. Fields
        /// that are not passed, such as Modifier, Show and IsUpdateNeeded, take their field
        /// defaults in the copy.
        /// </summary>
        public Criteria Copy()
        {
            return new Criteria(this.Name, this.NameTxt, this.NBins, this.IsLessThan, this.Breaks, this.Rates, this.TextPlus, this.NDecimalsForValue)
                { IsModify = this.IsModify, NDecForBreaks = this.NDecForBreaks };

        }
    }

    /// <summary>
    /// One row of the overview: a measure's value, its display text, optional chart data and the
    /// Rate it earns under its Criteria. Header rows carry only a name.
    /// </summary>
    [Serializable()]
    public class Quality
    {

        public enum QualityName {
            Header, // Do not add to worksheet, "Status at a Glance",
            LastLx, // "Date of Last Survivorship for Females",
            Currentness, // "Currentness Data Quality Score",
            NRisk, // "Average Number at Risk",
            AgeOutlier, // "Percent Age Outliers",
            CommonName, // "Common Name",
            ScientificName, // "Scientific Name",
            CurrentDate, // "Date of Studbook",
            BirthsUnkParents, // "Percent Births with Unknown Parents",
            UnkSex, // "Percent of Known Ages with Unknown Sex",
            UnkBirthDates, // "Percent of Known Ages with Unknown Birth Dates",
            LTFDeaths, // "Percent of Known Ages with Death Dates Recorded as LTF",
            LastMx, // "Date of Last Mortality for Females",
            SuspectDates,// "Percent Living with Suspect Birth Dates",
            LastEventDate, // "Date of Last Event",
            PropDatesYearEst, // "Percent with Year-Estimated Birth Dates",
            EarlyMortRecorded, // "Percent Early Mortality Recorded",
            PropPedKnown, // "Percent Ancestors Known",
            PropPedCertain, // "Percent Estimated Ancestors",
            PropWithLocalIDs, // "Percent with Local IDs Known",
            PropTempIDs, // "Percent with Temporary IDs",
            NTotal, // "Number of Individuals Ever Known",
            NLiving, // "Number of Living Individuals",
            RegionsN20, // "Number of Regions",
            SexRatio, // "Observed Sex Ratio (M:F:U)",
            NInstitutions, // "Number of Institutions",
            PropPreBreedingAge, // "Percent Pre-Breeding Age",
            PropBreedingAge, // "Percent Breeding Age",
            PropPostBreedingAge, // "Percent Post-Breeding Age",
            AgeStruEffect, // "Age Structure Effect",
            ThirtyDayMort, // "30-Day Mortality",
            LifeExpectancy, // "Life Expectancy",
            Survive25, // "25% Survivorship",
            Survive10, // "10% Survivorship",
            LifeTableLambda, // "λ",
            LambdaLast3Years, // "λ for Last Three Years",
            MaxSustainedLambda, // "Instrinsic Rate of Increase",
            Generation, // "Generation Time",
            Founders, // "Number of Founders",
            PotFounders, // "Number of Potential Founders",
            GD, // "Gene Diversity",
            MK, // "Mean Kinship",
            FGE, // "Founder Genome Equivalent",
            Inbreeding, // "Mean Inbreeding",
            NeN,  // "Ne/N",
            DemogDQPoints, // "Demographic Data Quality Status Score",
            GeneticDQPoints, // "Genetic Data Quality Status Score",
            DemogStatusPoints, // "Demographic Status Score",
            GeneticStatusPoints, // "Genetic Status Score",
        };
        /// <summary>
        /// Groups each row by data-quality or summary kind; Label, Points and Header mark rows
        /// other than measures.
        /// </summary>
        public enum QualityType { DemographicDataQuality, GeneticDataQuality, AllDataQuality, GeneticSummaryStat, DemographicSummaryStat, Label, Points, Header };
        
        /// <summary>
        /// Reads and writes the Criteria's NameTxt, so a Criteria must be present first.
        /// </summary>
        public string Name
        {
            get { return this.Criteria.NameTxt; }
            set { this.Criteria.NameTxt = value; }
        }
        public QualityType Type;
        private string m_Details;
        public string Details
        {
            get { return m_Details; }
            set { m_Details = value; }
        }
        public string Database;
        public bool HasChart;
        public ChartProperties Chart;
        private double m_Value;
        /// <summary>
        /// Every assignment reruns GetRating. Assigning a value with HasRatings still true and no
        /// Criteria would dereference a null Criteria.
        /// </summary>
        public double Value
        {
            get { return m_Value; }
            set { 
                m_Value = value;
                GetRating();
            }
        }

        private string m_StringValue;
        public string StringValue
        {
            get { return m_StringValue; }
            set { m_StringValue = value; }
        }

        /// <summary>
        /// Disabled rows show "N/A". Rated rows format the number with the Criteria's decimal
        /// count, and unrated rows show StringValue as stored.
        /// </summary>
        public string ValueToString
        {
            get
            {
                if (Enabled)
                {
                    if (HasRatings)
                    {
                        String fmt = getStringFormat(this.Criteria.NDecimalsForValue);
                        return m_Value.ToString(fmt);
                    }
                    else
                    {
                        return StringValue;
                    }
                }
                else
                {
                    return "N/A";
                }

            }

        }
        /// <summary>
        /// When a rating applies, this refers to one of the Criteria's own Rate objects, not a
        /// copy.
        /// </summary>
        private Rate m_Rating;
        public Rate Rating
        {
            get { return m_Rating; }
            set { m_Rating = value; }
        }
        private Criteria m_Criteria;
        public Criteria Criteria
        {
            get { return m_Criteria; }
            set { m_Criteria = value; }
        }
        /// <summary>
        /// Set to false for text-only measures, so that GetRating returns at once and ValueToString
        /// shows StringValue.
        /// </summary>
        public bool HasRatings = true;
        public bool CanEdit = true;

        public string green = PMxWarning.StringLibrary.LookupValueFromKey("Green");
        public string yellow = PMxWarning.StringLibrary.LookupValueFromKey("Yellow");
        public string orange = PMxWarning.StringLibrary.LookupValueFromKey("Orange");
        public string red = PMxWarning.StringLibrary.LookupValueFromKey("Red");
        public bool Enabled = true;

        /// <summary>
        /// Chart is a struct field, so its lists can be assigned without creating the struct first.
        /// Criteria stays null in this constructor.
        /// </summary>
        public Quality()
        {
            this.Chart.xData = new List<double>();
            this.Chart.xDataString = new List<string>();
            this.Chart.yAxisLegend = new List<string>();
            this.Chart.yData = new List<List<double>>();
        }
        /// <summary>
        /// Makes a non-editable header row whose Criteria exists only to carry the name.
        /// </summary>
        public Quality(string txt)
        {
            m_Criteria = new Criteria(QualityName.Header, txt);
            Name = txt;
            this.Type = QualityType.Header;
            CanEdit = false;
        }

        /// <summary>
        /// Leaves m_Rating unchanged when ratings are off or NBins is not 2, 3 or 4. Each break is
        /// multiplied by Modifier before it is compared.
        /// </summary>
        public void GetRating()
        {
            if (HasRatings == false)
            {
                return;
            }
            // A tie with a break goes to the lower bin. With breaks {5,10} and Modifier 1, a value
            // of 5 gives Rates[0], 7 gives Rates[1] and 12 gives Rates[2].
            if (m_Criteria.IsLessThan == true)
            {
                switch (m_Criteria.NBins)
                {
                    case 2:
                        if (this.Value <= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        break;
                    case 3:
                        if (this.Value <= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else if (this.Value <= m_Criteria.Breaks[1] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[2];
                        }
                        break;
                    case 4:
                        if (this.Value <= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else if (this.Value <= m_Criteria.Breaks[1] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        else if (this.Value <= m_Criteria.Breaks[2] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[2];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[3];
                        }
                        break;
                }
                return;
            }
            else
            {
                // Here a tie also goes to the lower bin. With breaks {90,80}, a value of 95 or 90
                // gives Rates[0], 85 gives Rates[1] and 70 gives Rates[2].
                switch (m_Criteria.NBins)
                {
                    case 2:
                        if (this.Value >= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        break;
                    case 3:
                        if (this.Value >= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else if (this.Value >= m_Criteria.Breaks[1] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[2];
                        }
                        break;
                    case 4:
                        if (this.Value >= m_Criteria.Breaks[0] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[0];
                        }
                        else if (this.Value >= m_Criteria.Breaks[1] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[1];
                        }
                        else if (this.Value >= m_Criteria.Breaks[2] * this.Criteria.Modifier)
                        {
                            m_Rating = m_Criteria.Rates[2];
                        }
                        else
                        {
                            m_Rating = m_Criteria.Rates[3];
                        }
                        break;
                }
                return;
            }
        }

        /// <summary>
        /// Data for an optional chart of the measure. yData holds one series per entry, with its
        /// labels in yAxisLegend.
        /// </summary>
        [System.Serializable]
        public struct ChartProperties
        {
            public PMxCoreData.ChartType Type;
            public List<double> xData;
            public List<string> xDataString;
            public List<List<double>> yData;
            public string xAxisLabel;
            public string yAxisLabel;
            public List<string> yAxisLegend;
        }

        /// <summary>
        /// Returns a numeric format with n decimal places for n from 0 to 3. Every other n,
        /// including negative values, gets four decimals. For example, n = 2 gives "0.00", which
        /// formats 3.14159 as "3.14".
        /// </summary>
        public static string getStringFormat(int n)
        {
            string st = "";
            if (n == 0)
            {
                st = "0";
            }
            else if (n == 1)
            {
                st = "0.0";
            }
            else if (n == 2)
            {
                st = "0.00";
            }
            else if (n == 3)
            {
                st = "0.000";
            }
            else
            {
                st = "0.0000";
            }
            return st;
        }
    }

    /// <summary>
    /// Holds a criteria list together with the date those criteria were updated, so both can be
    /// serialized as one object. The list is kept by reference.
    /// </summary>
    [Serializable()]
    public class ObjectToSeralize
    {
        private List<Criteria> m_CriteriaList;
        private DateTime m_DateDQCriteriaUpdated;

        public ObjectToSeralize(List<Criteria> cList, DateTime DateDQCriteriaUpdated)
        {
            m_DateDQCriteriaUpdated = DateDQCriteriaUpdated;
            m_CriteriaList = cList;
        }

        public List<Criteria> CriteriaList { get => m_CriteriaList; set => m_CriteriaList = value; }
        public DateTime DateDQCriteriaUpdated { get => m_DateDQCriteriaUpdated; set => m_DateDQCriteriaUpdated = value; }
    }
}
