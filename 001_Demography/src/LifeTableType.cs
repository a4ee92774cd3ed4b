/*
 * Holds one life table as parallel per-age-class lists: counts alive, qx, px, lx, midpoint lx and
 * px, mx, ex, vx, cx, risk counts, births, deaths and the standard error of lx. These sit beside
 * the AgeDays, AgeClassUnit and DisplayAgeClassAs lists it inherits. A table starts as zeros from
 * the constructor, is filled row by row from SPARKS fields, or is restored from a saved data file.
 * A chain of Calculate methods then derives columns from ones filled earlier: Px from Qx, Lx from
 * Px, midpoint values from Lx, then Ex, Vx and Cx, which use the growth rate r held in the summary
 * statistics. When the birth-flow assumption is Continuous, most calculations use midpoint
 * survivorship instead of Lx. Other methods interpolate survivorship and ages, average rates over
 * age ranges, read source filter metadata from several export layouts, and write the table as a
 * report or as a one-value-per-line data file that the readers parse back in the same order.
 */
using System;
using System.Collections.Generic;

using PMxCoreData;
using static Demography.DemoEnums;
using MathNet.Numerics.LinearAlgebra;


using Genetics;

namespace Demography
{ 

/// <summary>
/// One life table for one sex and table kind. Every column is indexed by the same age-class
/// position, so code that adds, removes or reloads classes touches the lists together to keep them
/// aligned.
/// </summary>
public class LifeTableType : AgeClassType {
    #region local variables

    /// <summary>
    /// Largest Mx value in the table, refreshed by CalculateStatistics through calculateMaxMx.
    /// </summary>
    private double m_MaxMx;
    /// <summary>
    /// User edits recorded by RecordChange. They are written to and read back from the saved data
    /// file in the same order as their fields.
    /// </summary>
    private List<LifeTableChanges> m_changes;
    private bool m_IsModified;
    private bool m_IsImported;
    /// <summary>
    /// First and last age-class index with positive Mx, both inclusive, set by GetBreedingAgeClass
    /// and read by the breeding-age checks.
    /// </summary>
    private BreedingAgeRange m_BreedingAges;
    
    private PMxCoreData.SexCode m_gender;
    private DemoEnums.LifeTableType m_name;
    private DemographicAssumptions m_Assumptions;
    /// <summary>
    /// Age in days of the last class with any recorded event, set by GetLastEventAgeClass or read
    /// from a saved file.
    /// </summary>
    private double m_LastEventAge;
    private DemoEnums.LifeTableDuration m_LTDuration;
    /// <summary>
    /// Text ages at which survivorship falls to fixed levels, filled by GetMedianLE.
    /// </summary>
    private median m_Median;
    /// <summary>
    /// Source metadata, filled by whichever Get...FilterInfo reader matches the data source, and
    /// saved alongside the table.
    /// </summary>
    private Genetics.Population.FilterInfo m_filterInfo = new Genetics.Population.FilterInfo();
    private SummaryStatsType m_SummaryStats;
    /// <summary>
    /// Number of times Smooth has run on this table; saved and restored with the data file.
    /// </summary>
    private int m_SmoothedNTimes;
    /// <summary>
    /// Owning demography object. It supplies assumptions, the working folder, the saved culture for
    /// dates, and the male and female model tables used by several per-individual queries.
    /// </summary>
    private DemographyType demog;

    #endregion


    #region public properties

    public double MaxMx{ get { return m_MaxMx; } set { m_MaxMx = value; } }
    public List<LifeTableChanges> Changes{ get { return m_changes; } set { m_changes = value; } }
    public bool IsModified{ get { return m_IsModified; } set { m_IsModified = value; } }
    public bool IsImported{ get { return m_IsImported; } set { m_IsImported = value; } }
    public BreedingAgeRange BreedingAges{ get { return m_BreedingAges; } set { m_BreedingAges = value; } }
    public List<double> Deaths { get { return m_Deaths; } set { m_Deaths = value; } }
    public Genetics.Population.FilterInfo FilterInfo{ get { return m_filterInfo; } set { m_filterInfo = value; } }
    public median MedianLE{ get { return m_Median; } set { m_Median = value; } }
   
    public int SmoothedNTimes { get { return m_SmoothedNTimes; } set { m_SmoothedNTimes = value; } }
   
    public SummaryStatsType SummaryStats { get { return m_SummaryStats; } set { m_SummaryStats = value; } }
    public DemoEnums.LifeTableDuration LTDuration { get { return m_LTDuration; } set { m_LTDuration = value; } }
    public DemographicAssumptions Assumptions { get { return m_Assumptions; } set { m_Assumptions = value; } }
    public List<double> Births { get { return m_Births; } set { m_Births = value; } }

    public double LastEventAge { get { return m_LastEventAge; } set { m_LastEventAge = value; } }
    public PMxCoreData.SexCode Gender { get { return m_gender; } set { m_gender = value; } }
    public DemoEnums.LifeTableType LifeTableName { get { return m_name; } set { m_name = value; } }
    
    /// <summary>
    /// Read-only reference to the list; callers change entries or clear it in place, as the readers
    /// do, rather than replacing it.
    /// </summary>
    public List<double> Lx { get { return m_Lx; } }

    public bool NoLx { get; set; }
    public List<double> LMidx { get { return m_LMidx; } set { m_LMidx = value; } }
    public List<double> PMidx { get { return m_PMidx; } set { m_PMidx = value; } }
    public List<double> Qx { get { return m_Qx; } set { m_Qx = value; } }
    public List<double> Px { get { return m_Px; } set { m_Px = value; } }
    public List<double> Mx { get { return m_Mx; } set { m_Mx = value; } }

    public bool NoMx { get; set; }
    public List<double> Ex { get { return m_Ex; } set { m_Ex = value; } }
    public List<double> Vx { get { return m_Vx; } }
    public List<double> Cx { get { return m_Cx; } }
    public List<double> RiskMortality { get { return m_RiskMortality; } set { m_RiskMortality = value; } }
    public List<double> RiskFecundity { get { return m_RiskFecundity; } set { m_RiskFecundity = value; } }
    public List<double> Alive { get { return m_Alive; } set { m_Alive = value; } }
    public List<double> BirthsToUnkAgeParents { get { return m_BirthsToUnkAgeParents; } }
    public List<double> SE_Lx { get { return m_SE_Lx; } }

    /// <summary>
    /// Builds a new list on every read, one product per age class, so changes to the result do not
    /// reach the table. Under continuous birth flow the survivorship factor is midpoint LMidx,
    /// otherwise Lx; e.g. LMidx 0.8 and Mx 0.25 give 0.2. It loops to NumberAgeClasses, so every
    /// list involved must be at least that long.
    /// </summary>
    public List<double> LxMx
    {
        get
        {
            double ret = 0.0;
            List<double> lxmx = new List<double>();

            for (int i = 0; i < NumberAgeClasses; i++)
            {
                if (Assumptions.BirthFlowType == BirthFlowType.Continuous)
                {
                    ret = m_LMidx[i] * m_Mx[i];
                }
                else
                {
                    ret = m_Lx[i] * m_Mx[i];
                }
                lxmx.Add(ret);
            }

            return lxmx;

        }
    }

    #endregion

    #region public structures

    /// <summary>
    /// Formatted ages, one per survivorship level 95, 90, 75, 50, 25 and 10 percent, holding
    /// "Undefined" when the table never falls below that level.
    /// </summary>
    public struct median
    {
        public string to_95;
        public string to_90;
        public string to_75;
        public string to_50;
        public string to_25;
        public string to_10;
    }

    /// <summary>
    /// Inclusive age-class index range of breeding, not ages in days.
    /// </summary>
    public struct BreedingAgeRange
    {
        public int from;
        public int to;
    }
    #endregion

    #region life table data
    private List<double> m_Alive = new List<double>();
    private List<double> m_Qx = new List<double>();
    private List<double> m_Px = new List<double>();
    private List<double> m_PMidx = new List<double>();
    private List<double> m_Mx = new List<double>();
    private List<double> m_Lx = new List<double>();
    private List<double> m_LMidx = new List<double>();
    private List<double> m_Vx = new List<double>();
    private List<double> m_Ex = new List<double>();
    private List<double> m_Cx = new List<double>();
    private List<double> m_RiskMortality = new List<double>();
    private List<double> m_RiskFecundity = new List<double>();
    private List<double> m_Births = new List<double>();
    private List<double> m_Deaths = new List<double>();
    private List<double> m_BirthsToUnkAgeParents = new List<double>();
    private List<double> m_SE_Lx = new List<double>();
    #endregion


    /// <summary>
    /// One recorded edit: which variable, at which age-class index, its old and new values, and a
    /// readable sentence built by RecordChange.
    /// </summary>
    public struct LifeTableChanges
    {
        public DemoEnums.VariableModified variable;
        public int ageClass;
        public double from;
        public double to;
        public string text;

    }


    #region methods

    /// <summary>
    /// Sizes every column to nAgeClasses zero entries, with AgeDays all zero and units set to
    /// years. NumberAgeClasses is assigned before the loop because the loop bound reads it. The
    /// FilterInfo lists are created here so later readers can append to them without checks.
    /// </summary>
    public LifeTableType(DemographyType d, PMxCoreData.SexCode sex, DemoEnums.LifeTableType type, int nAgeClasses, bool isModified)
    {
        demog = d;
        m_filterInfo.OtherFilters = new List<string>();
        m_filterInfo.text = new List<string>();
        m_changes = new List<LifeTableChanges>();
        NumberAgeClasses = nAgeClasses;
        m_IsModified = isModified;
        m_IsImported = false;
        m_SummaryStats = new SummaryStatsType(d.DemoAssumptions.AgeReportingUnit);
        m_Assumptions = d.DemoAssumptions;
        m_name = type;
        m_gender = sex;

        for (int i = 0; i < NumberAgeClasses; i++)
        {
            this.AgeDays.Add(0);
            this.AgeClassUnit.Add(AgeClassUnitType.years);
            this.DisplayAgeClassAs.Add(0);
            this.m_Alive.Add(0);
            this.m_Births.Add(0);
            this.m_Cx.Add(0);
            this.m_Ex.Add(0);
            this.m_LMidx.Add(0);
            this.m_Lx.Add(0);
            this.m_Mx.Add(0);
            this.m_Px.Add(0);
            this.m_PMidx.Add(0);
            this.m_Qx.Add(0);
            this.m_RiskFecundity.Add(0);
            this.m_RiskMortality.Add(0);
            this.m_Vx.Add(0);
            this.m_Deaths.Add(0);
            this.m_BirthsToUnkAgeParents.Add(0);
            this.m_SE_Lx.Add(0);
        }
         
    } 
    /// <summary>
    /// Summary statistics run first; they are given this table and the demography and fill values
    /// such as r, which CalculateVx, CalculateCx and Smooth read later.
    /// </summary>
    public void CalculateStatistics()
    {
         
         m_SummaryStats.CalculateSummaryStats(demog, this);
         
         m_MaxMx = calculateMaxMx();
        
    }
    /// <summary>
    /// Starts from zero, so an empty Mx list or one with no positive value yields 0.
    /// </summary>
    private double calculateMaxMx()
    {
        double max = 0;
        for (int i = 0; i < m_Mx.Count; i++)
        {
            if (m_Mx[i] > max)
            {
                max = m_Mx[i];
            }
        }

        return max;

    }
    /// <summary>
    /// Appends one age class parsed from a SPARKS record. Field 0 is the count alive, 1 qx, 2 mx, 3
    /// age in whole years, 5 the number at risk of mortality and 6 the number at risk of fecundity;
    /// field 4 is not read. Births are taken as mx times fecundity risk and deaths as qx times
    /// mortality risk, e.g. qx 0.1 with 50 at risk gives 5 deaths. Derived columns get -1 until the
    /// Calculate methods fill them. Any conversion error or missing field is rethrown as one keyed
    /// exception.
    /// </summary>
    public void AddSPARKSAgeClassData(string[] sdata)
    {
        int n = DisplayAgeClassAs.Count;
        try
        {
            // SPARKS age fields are whole years and are stored as 365 days each. DisplayAgeClassAs
            // gets the row's position, counted from the classes already held.
            AgeDays.Add((Convert.ToInt32(sdata[3]))*365);
            AgeClassUnit.Add(AgeClassUnitType.years);
            DisplayAgeClassAs.Add(n++);
            m_Alive.Add(Convert.ToDouble(sdata[0]));
            m_Qx.Add(Convert.ToDouble(sdata[1]));
            m_Mx.Add(Convert.ToDouble(sdata[2]));
            m_RiskMortality.Add(Convert.ToDouble(sdata[5]));
            m_RiskFecundity.Add(Convert.ToDouble(sdata[6]));

            double d = m_Mx[m_Mx.Count - 1] * m_RiskFecundity[m_RiskFecundity.Count - 1];
            m_Births.Add(d);

            // The value -1 marks a derived column that has not been computed yet for this row.
            m_Lx.Add(-1);
            m_LMidx.Add(-1);
            m_Px.Add(-1);
            m_Cx.Add(-1);
            m_Ex.Add(-1);
            m_Vx.Add(-1);
            m_PMidx.Add(-1);

            double t = m_Qx[m_Qx.Count - 1] * m_RiskMortality[m_RiskMortality.Count - 1];
            m_Deaths.Add(t);
            m_BirthsToUnkAgeParents.Add(0.0);

            // Counts the new row so that loops bounded by NumberAgeClasses include it.
            NumberAgeClasses += 1;
        }
        catch
        {
            throw new Exception("Demography.ErrorInConvertingSPARKSDataToValues");
        }
        

    }
    
    /// <summary>
    /// Walks from the oldest class toward the youngest and stops at the first class where qx, mx,
    /// both risks and births add up to more than zero. The age returned is in days, taken from
    /// AgeDays. If no class has any event, the previously stored value is returned unchanged.
    /// </summary>
    public double GetLastEventAgeClass()
    {

        for (int i = Alive.Count - 1; i >= 0; i--)
        {
            if (m_Qx[i] + m_Mx[i] + RiskFecundity[i] + RiskMortality[i] + Births[i] > 0)
            {
                m_LastEventAge = AgeDays[i];
                break;
            }
        }
        
        return m_LastEventAge;

    }

    public void CalculatePxFromQx()
    {
        for (int i = 0; i < m_Qx.Count; i++)
        {
            m_Px[i] = 1 - (m_Qx[i]);
        }
    }

    /// <summary>
    /// Survivorship starts at 1 and is the running product of px of the earlier classes; e.g. px
    /// 0.9 and 0.8 give lx 1, 0.9 and 0.72. Requires at least one entry, since index 0 is written
    /// unconditionally.
    /// </summary>
    public void CalculateLxFromPx()
    {
        m_Lx[0] = 1.0;
        for (int i = 1; i < m_Px.Count; i++)
        {
            m_Lx[i] = m_Lx[i - 1] * m_Px[i - 1];
        }
    }

    /// <summary>
    /// Loops to NumberAgeClasses rather than the list length, so Qx and Px must hold at least that
    /// many entries.
    /// </summary>
    public void CalculateQxFromPx()
    {
        for (int i = 0; i < NumberAgeClasses; i++)
        {
            m_Qx[i] = 1 - (m_Px[i]);
        }

    }
    /// <summary>
    /// Each px is the ratio of the next lx to this one; e.g. lx 1, 0.9, 0.72 give px 0.9 and 0.8. A
    /// zero lx gives px 0, and a negative lx aborts with a keyed exception. The last class has no
    /// successor, so it copies the px before it (0.8 here); at least two classes are needed.
    /// </summary>
    public void CalculatePxFromLx()
    {
        int last;
        for (int i = 0; i < m_Lx.Count - 1; i++)
        {
            if (m_Lx[i] < 0) { throw new Exception("Demography.CalculatePxFromLxFailed"); }
            if (m_Lx[i] == 0) { m_Px[i] = 0; }
            else
            {
                m_Px[i] = m_Lx[i + 1] / m_Lx[i];
            }
        }
        last = m_Px.Count - 1;
        m_Px[last] = m_Px[last - 1];
    }
    /// <summary>
    /// Midpoint survivorship is the average of adjacent lx values; e.g. lx 1, 0.9, 0.72 give 0.95
    /// and 0.81. The last class copies the previous midpoint, unless px of the class before it is
    /// effectively zero (below 1e-9). In that case the cohort is treated as gone and the last
    /// midpoint is 0. Px must already be computed when this runs.
    /// </summary>
    public void CalculateMidLxFromLx()
    {
        int last;
        for (int i = 0; i < m_Lx.Count - 1; i++)
        {
            m_LMidx[i] = (m_Lx[i] + m_Lx[i + 1]) / 2;
        }
        last = m_LMidx.Count - 1;
        if (m_Px[last - 1] < 0.000000001)
        {
            m_LMidx[last] = 0;
        }
        else
        {
            m_LMidx[last] = m_LMidx[last - 1];
        }
    }
    /// <summary>
    /// Midpoint survival is the ratio of successive midpoint values; a non-positive denominator
    /// gives 0. The last class copies the previous value, so at least two classes are needed.
    /// </summary>
    public void CalculateMidPxFromMidLx()
    {
        int last;
        for (int i = 0; i < m_LMidx.Count - 1; i++)
        {
            if (m_LMidx[i] > 0)
            {
                m_PMidx[i] = m_LMidx[i + 1] / m_LMidx[i];
            }
            else
            {
                m_PMidx[i] = 0;
            }
        }
        last = m_PMidx.Count - 1;
        m_PMidx[last] = m_PMidx[last - 1];
    }

    /// <summary>
    /// Expectation of life. For a table whose last lx is not zero, every ex is set to 0 and the
    /// method stops. Otherwise, for each class a, it sums l weighted by the width in days of each
    /// following class, adds the last l with weight one, and divides by l at a. Example: AgeDays 0,
    /// 365, 730 and l 1, 0.5, 0 give 365 + 182.5 = 547.5 days at age 0.
    /// </summary>
    public void CalculateEx()
    {
        if (LTDuration == DemoEnums.LifeTableDuration.infinite)
        {
            for (int i = 0; i < m_Ex.Count; i++)
            {
                m_Ex[i] = 0;
            }
            return;
        }

        List<double> l = new List<double>();
        if (Assumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            l = LMidx;
        }
        else
        {
            l = Lx;
        }

        double width = 0;
        double sum = 0.0;
        for (int a = 0; a < l.Count; a++)
        {
            sum = 0.0;
            for (int s = a; s < l.Count - 1; s++)
            {
                width = (double)(AgeDays[s + 1] - AgeDays[s]);
                sum += width * l[s];
            }
            sum += l[l.Count - 1];

            // Classes nobody survives to get 0 instead of a division by zero.
            if (l[a] > 0)
            {
                m_Ex[a] = sum / l[a];
            }
            else { m_Ex[a] = 0; }
        }

        //convert expectation of life in days to units. 
        double udacDaysInUnits = demog.DemoAssumptions.UDACDuration * DemographyType.ConvertUnitToDays(m_Assumptions.UDACUnit);
        // Converts days to age-class units when the product is positive; with a 365-day class the
        // 547.5 days above become 1.5. A zero or negative product leaves ex in days.
        if (udacDaysInUnits > 0)
        {
            for (int i = 0; i < m_Ex.Count; i++)
            {
                m_Ex[i] = m_Ex[i] / udacDaysInUnits;
            }
        }

    }

    /// <summary>
    /// Reproductive value: for each age x, the sum over later ages a of
    /// exp(-r·AgeDays[a])·l[a]·mx[a], scaled by exp(r·AgeDays[x]) divided by l[x]. r is multiplied
    /// by ages in days, and CalculateStatistics must have run so that r is current. With r = 0 it
    /// reduces to the remaining l·mx divided by l[x]. Classes with zero l get 0.
    /// </summary>
    public void CalculateVx()
    {
        List<double> l = new List<double>();
        if (Assumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            l = LMidx;
        }
        else
        {
            l = Lx;
        }
        double r = m_SummaryStats.r;

        double sum = 0.0;

        for (int x = 0; x < l.Count; x++)
        {
            sum = 0;
            for (int a = x; a < l.Count; a++)
            {
                sum += Math.Exp(-r * AgeDays[a]) * l[a] * m_Mx[a];
            }
            if (l[x] > 0)
            {
                m_Vx[x] = Math.Exp(r * AgeDays[x]) * (1 / l[x]) * sum;
            }
            else { m_Vx[x] = 0; }
        }


    }
    /// <summary>
    /// Stable age distribution: each class's l discounted by exp(-r·AgeDays), divided by the total
    /// of those terms so the column sums to 1. Example with r = 0 and l 1, 0.5, 0: 0.667, 0.333 and
    /// 0. A total of zero or less throws a keyed exception before any entry is written.
    /// </summary>
    public void CalculateCx()
    {
        //sum (l(a)*(exp(-rx))
        List<double> l = new List<double>();
        if (Assumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            l = LMidx;
        }
        else
        {
            l = Lx;
        }
        double sumDenominator = 0.0;
        // sum the denominator
        for (int a = 0; a < l.Count; a++)
        {
            sumDenominator += l[a] * Math.Exp(-1.0 * m_SummaryStats.r * AgeDays[a]);
        }
        if (sumDenominator <= 0)
        {
            throw new Exception("Demography.CalculateCxFailed");
        }

        // calculate Cx
        for (int a = 0; a < l.Count; a++)
        {
            m_Cx[a] = (l[a] * Math.Exp(-1.0 * m_SummaryStats.r * AgeDays[a])) / sumDenominator;
        }

    }


    /// <summary>
    /// Builds a table for the given demography and table kind, then fills it from this one. The
    /// lists come from the Tools copy helpers, and AgeClassUnit is rebuilt item by item into a new
    /// list. Summary statistics come from their own GetCopy. Changes is the same List object as in
    /// this table, so RecordChange on either table adds to both. The name passed in wins over the
    /// one copied at the start.
    /// </summary>
    public LifeTableType GetCopy(DemoEnums.LifeTableType type, DemographyType demo)
    {
        LifeTableType l = new LifeTableType(demo, Gender, type, NumberAgeClasses, m_IsModified);
        l.m_IsModified = this.m_IsModified;
        l.m_IsImported = this.m_IsImported;
        l.LifeTableName = this.LifeTableName;
        l.Gender = this.Gender;
        l.LTDuration = this.LTDuration;
        l.Assumptions = this.Assumptions;

        l.LifeTableName = type;


        l.AgeDays = Tools.CopyListDouble(AgeDays);

        l.AgeClassUnit = new List<AgeClassUnitType>();
        foreach (AgeClassUnitType item in AgeClassUnit)
        {
            l.AgeClassUnit.Add(item);
        }

        l.DisplayAgeClassAs = Tools.CopyListInt(DisplayAgeClassAs);
        l.MaxAgeInDays = this.MaxAgeInDays;
        l.NumberAgeClasses = this.NumberAgeClasses;
        l.SmoothedNTimes = this.SmoothedNTimes;
        l.m_Alive = Tools.CopyListDouble(this.m_Alive);
        l.m_Cx = Tools.CopyListDouble(this.m_Cx);
        l.m_Ex = Tools.CopyListDouble(this.m_Ex);
        l.m_Lx = Tools.CopyListDouble(this.m_Lx);
        l.m_LMidx = Tools.CopyListDouble(this.m_LMidx);
        l.m_LastEventAge = this.m_LastEventAge;
        l.m_Mx = Tools.CopyListDouble(this.m_Mx);
        l.m_Px = Tools.CopyListDouble(this.m_Px);
        l.m_PMidx = Tools.CopyListDouble(this.PMidx);
        l.m_Qx = Tools.CopyListDouble(this.m_Qx);
        l.m_Deaths = Tools.CopyListDouble(this.m_Deaths);
        l.m_Births = Tools.CopyListDouble(this.m_Births);
        l.m_BirthsToUnkAgeParents = Tools.CopyListDouble(this.m_BirthsToUnkAgeParents);
        l.m_RiskMortality = Tools.CopyListDouble(this.m_RiskMortality);
        l.m_RiskFecundity = Tools.CopyListDouble(this.m_RiskFecundity);
        l.m_Vx = Tools.CopyListDouble(this.m_Vx);
        l.m_SE_Lx = Tools.CopyListDouble(this.m_SE_Lx);

        l.m_Assumptions = this.m_Assumptions;
        l.m_LastEventAge = this.m_LastEventAge;
        l.m_filterInfo = this.m_filterInfo;
        l.m_SummaryStats = m_SummaryStats.GetCopy();
        l.MedianLE = MedianLE;
        l.BreedingAges = BreedingAges;
        l.Changes = Changes;
        return l;
    }

    /// <summary>
    /// A table is bounded only when its last lx is exactly zero; any positive remainder, however
    /// small, marks it infinite, and CalculateEx then zeroes ex.
    /// </summary>
    public void GetLifeTableDurationType()
    {
        if (this.Lx[Lx.Count - 1] == 0)
        {
            LTDuration = LifeTableDuration.bounded;
        }
        else
        {
            LTDuration = LifeTableDuration.infinite;
        }
    }

    /// <summary>
    /// Appends nToAdd classes, each one unit beyond the previous last age. The display value is
    /// that age divided by the unit length and rounded; e.g. with a 365-day unit and a last age of
    /// 730, the new class starts at 1095 and shows as 3. New classes get px 1 and zero elsewhere.
    /// At least one class must already exist. NumberAgeClasses is reset to the AgeDays count.
    /// </summary>
    public static void AddAgeClass(LifeTableType lt, int nToAdd,  AgeClassUnitType unit)
    {
        
        if (nToAdd == 0) { return; }

        for (int i = 1; i <= nToAdd; i++)
        {
            lt.AgeDays.Add(lt.AgeDays[lt.AgeDays.Count-1] + PMxDates.ConvertUnitToDays(unit));
            lt.AgeClassUnit.Add(unit);
            int t = (int)Math.Round(lt.AgeDays[lt.AgeDays.Count-1] / PMxDates.ConvertUnitToDays(unit), 0);
            lt.DisplayAgeClassAs.Add(t);
            lt.m_Cx.Add(0);
            lt.m_Ex.Add(0);
            lt.m_LMidx.Add(0);
            lt.m_Lx.Add(0);
            lt.m_Mx.Add(0);
            lt.m_PMidx.Add(0);
            lt.m_Px.Add(1);
            lt.m_Qx.Add(0);
            lt.m_Deaths.Add(0);
            lt.m_RiskFecundity.Add(0);
            lt.m_RiskMortality.Add(0);
            lt.m_Vx.Add(0);
            lt.m_Births.Add(0);
            lt.m_BirthsToUnkAgeParents.Add(0);
            lt.m_SE_Lx.Add(0);
            lt.Alive.Add(0);
        }

        lt.NumberAgeClasses = lt.AgeDays.Count;
    }
    /// <summary>
    /// Drops classes from the end, at most nToDelete of them. It stops at the first class that has
    /// positive qx, mx or either risk, so classes holding data are never dropped. It also stops
    /// once no classes remain.
    /// </summary>
    public static  void RemoveAgeClass(LifeTableType lt,int nToDelete)
    {
        int last = lt.AgeDays.Count - 1;
        for (int i = 1; i <= nToDelete; i++)
        {
            if (lt.Qx[last] > 0 || lt.Mx[last] > 0 || lt.RiskFecundity[last] > 0 || lt.RiskMortality[last] > 0)
            {
                return;
            }

            lt.AgeDays.RemoveAt(last);
            lt.AgeClassUnit.RemoveAt(last);
            lt.DisplayAgeClassAs.RemoveAt(last);
            lt.m_Alive.RemoveAt(last);
            lt.m_Cx.RemoveAt(last);
            lt.m_Ex.RemoveAt(last);
            lt.m_LMidx.RemoveAt(last);
            lt.m_Lx.RemoveAt(last);
            lt.m_Mx.RemoveAt(last);
            lt.m_PMidx.RemoveAt(last);
            lt.m_Px.RemoveAt(last);
            lt.m_Qx.RemoveAt(last);
            lt.m_RiskFecundity.RemoveAt(last);
            lt.m_RiskMortality.RemoveAt(last);
            lt.m_Vx.RemoveAt(last);
            lt.m_Births.RemoveAt(last);
            lt.m_Deaths.RemoveAt(last);

            last = lt.AgeDays.Count - 1;
            if (last < 0) { return; }
        }
    }


    /// <summary>
    /// Runs the Tools smoothing helper over Px and Mx, counts the pass, then rescales Mx by the
    /// reciprocal of the Euler sum computed with the current r. For example, a sum of 1.25
    /// multiplies every Mx by 0.8. Lx and the other derived columns are not recomputed here.
    /// </summary>
    public void Smooth()
    {
        double eulerAfterSmoothing = 0.0;
        this.m_Px = Tools.TukeySmooth(this.m_Px);
        this.m_Mx = Tools.TukeySmooth(this.m_Mx);
        SmoothedNTimes++;
        eulerAfterSmoothing = this.SummaryStats.calcEuler(this, this.SummaryStats.r);
        double lifexp = 1 / eulerAfterSmoothing;
        for (int i = 0; i < this.m_Mx.Count; i++)
        {
            this.m_Mx[i] *= lifexp;
        }
    }
    /// <summary>
    /// Finds the age at which Lx first drops below each of the six levels, in the default
    /// assumptions' unit. Each result is formatted to one decimal, or "Undefined" when GetAgeForLx
    /// reports -1. GetAgeForLx can throw when Lx at the first class is already below a level.
    /// </summary>
    public void GetMedianLE()
    {
        double[] val = { 0.95, 0.90, 0.75, 0.5, 0.25, 0.10 };
        string s;
        for (int i = 0; i < val.Length; i++)
        {
            double age = GetAgeForLx(val[i], demog.DefaultAssumptions.UDACUnit);
            if (age < 0) { s = "Undefined"; }
            else
            {
                s = age.ToString("0.0");
            }
            if (i == 0) { m_Median.to_95 = s; }
            else if (i == 1) { m_Median.to_90 = s; }
            else if (i == 2) { m_Median.to_75 = s; }
            else if (i == 3) { m_Median.to_50 = s; }
            else if (i == 4) { m_Median.to_25 = s; }
            else { m_Median.to_10 = s; }
        }
    }
    /// <summary>
    /// Writes a human-readable report, but only when detailed output is on. The file name is built
    /// with spaces; the separator then switches to "; " for the columns. Standard-error and
    /// confidence columns appear only when the SE list has entries, and they are computed per row
    /// through Lx_CI. Any exception, including one from opening the file, is caught and shown as a
    /// warning.
    /// </summary>
    public void WriteLTToTextFile()
    {
        if (demog.DemoAssumptions.IsDetailedOutput == false) { return; }
        string sep = " ";
        string filename = "";
        if (demog.IsMonoeciousLifeTable)
        {
            filename = demog.WorkingFolder + "Monoecious" + sep + LifeTableName.ToString() + sep + "Life Table.csv";
        }
        else { filename = demog.WorkingFolder + Gender.ToString() + sep + LifeTableName.ToString() + sep + "Life Table.csv"; }

        sep = "; ";
        string textToFile;
        string format = "0.0000";


        try
        {
            System.IO.TextWriter dataWriter = new System.IO.StreamWriter(filename);

            // Write header
            textToFile = "Age"; textToFile += sep;
            textToFile += "Age yrs"; textToFile += sep;
            textToFile += "Qx"; textToFile += sep;
            textToFile += "Deaths"; textToFile += sep;
            textToFile += "RiskMortality"; textToFile += sep;
            textToFile += "Px"; textToFile += sep;
            textToFile += "Lx"; textToFile += ";";
            
            if (m_SE_Lx.Count > 0)
            {
                textToFile += "S.E."; textToFile += sep;
                textToFile += "Lower C.I."; textToFile += sep;
                textToFile += "Upper C.I."; textToFile += sep;
            }
            textToFile += "MidPx"; textToFile += sep;
            textToFile += "MidLx"; textToFile += sep;
            textToFile += "Births"; textToFile += sep;
            textToFile += "Mx"; textToFile += sep;
            textToFile += "Risk Fecundity"; textToFile += sep;
            textToFile += "Ex"; textToFile += sep;
            textToFile += "Cx"; textToFile += sep;
            textToFile += "Vx"; 
            dataWriter.WriteLine(textToFile);

            // Write body
            for (int i = 0; i < this.AgeDays.Count; i++)
            {
                textToFile = this.DisplayAgeClassAs[i].ToString() + sep;
                // Converts the class start age from days into age-class units for the "Age yrs"
                // column; e.g. 730 days with 365-day classes shows as 2.00.
                double d = (double)(this.AgeDays[i]) / (double)(demog.DemoAssumptions.GetUDACDurationUnitsDays());
                textToFile += d.ToString("0.00") + sep;
                textToFile += this.Qx[i].ToString(format) + sep;
                textToFile += this.Deaths[i].ToString() + sep;
                textToFile += this.RiskMortality[i].ToString(format) + sep;
                textToFile += this.Px[i].ToString(format) + sep;
                textToFile += this.Lx[i].ToString(format) + sep;
                if (m_SE_Lx.Count > 0)
                {
                    textToFile += m_SE_Lx[i].ToString(format) + sep;
                    textToFile += Lx_CI("Lower", i).ToString(format) + sep;
                    textToFile += Lx_CI("Upper", i).ToString(format) + sep;
                }
                textToFile += this.PMidx[i].ToString(format) + sep;
                textToFile += this.LMidx[i].ToString(format) + sep;
                textToFile += this.Births[i].ToString() + sep;
                textToFile += this.Mx[i].ToString(format) + sep;
                textToFile += this.RiskFecundity[i].ToString(format) + sep;
                textToFile += this.Ex[i].ToString(format) + sep;
                textToFile += this.Cx[i].ToString(format) + sep;
                textToFile += this.Vx[i].ToString(format) + sep;
                textToFile += this.BirthsToUnkAgeParents[i].ToString(format) + sep;
                dataWriter.WriteLine(textToFile);
                
                

            }


            // skip 3 lines
            textToFile = "";
            for (int r = 0; r < 3; r++)
            {
            dataWriter.WriteLine(textToFile);
            }


            //Summary Statistics
            format = "0.00000";
            textToFile = "Summary Stats";
            dataWriter.WriteLine(textToFile);
            textToFile = "Lambda =; " + this.SummaryStats.Scaled_lambda.ToString(format);
            dataWriter.WriteLine(textToFile);
            textToFile = "r =; " + this.SummaryStats.Scaled_r.ToString(format);
            dataWriter.WriteLine(textToFile);
            textToFile = "Ro = ;" + this.SummaryStats.Scaled_R0.ToString(format);
            dataWriter.WriteLine(textToFile);
            textToFile = "T =;" + this.SummaryStats.Scaled_T.ToString("0.00");
            dataWriter.WriteLine(textToFile);

            dataWriter.Close();
        }
        catch
        {
            PMxWarning w = new PMxWarning();
            w.SetMessageUncoded("Life Table failed to write to text file");
            w.DisplayMessage();
        }
    }
    /// <summary>
    /// Returns the stored value as is; no new object is made here.
    /// </summary>
    public Genetics.Population.FilterInfo CopyFilterInfo()
    {
       
        return m_filterInfo;
    }

    /// <summary>
    /// Survivorship at an age in days, using midpoint values under continuous birth flow. An exact
    /// class boundary returns that class's value. Between boundaries it interpolates linearly; e.g.
    /// l 1 at day 0 and 0.8 at day 365 give 1 − 0.2·(100/365) ≈ 0.945 for day 100. Ages past the
    /// last class start return -1.
    /// </summary>
    public double GetLxForDay(int age)
    {
        List<double> l;
        if (Assumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            l = LMidx;
        }
        else
        {
            l = Lx;
        }
        double previousLx = l[0];
        double ret = -1;
        for (int i = 1; i < AgeDays.Count; i++)
        {
            if (AgeDays[i] == age) { return l[i]; }
            if (AgeDays[i] > age)
            {
                double percent = (double)(age - AgeDays[i - 1]) / (double)(AgeDays[i] - AgeDays[i - 1]);
                ret = previousLx - ((previousLx - l[i]) * percent);
                break;
            }
            previousLx = l[i];
        }

        return ret;
    }

    /// <summary>
    /// Inverse lookup on Lx, always Lx even under continuous flow. It finds the first class whose
    /// Lx is below the target and interpolates between that class and the one before. Example: Lx 1
    /// at day 0 and 0.4 at day 365, target 0.5: 0.5/0.6 of the gap gives about 304 days, then
    /// divides by the unit's days. It returns -1 when Lx never drops below the target, and throws
    /// when Lx does not fall across the found gap.
    /// </summary>
    public double GetAgeForLx(double lx, AgeClassUnitType unit)
    {
        double p;
        double percent;
        double daysInUnit;
        double age = 0.0;
        double days;
        bool success = false;

        for (int i = 1; i < m_Lx.Count; i++)
        {
            if (Lx[i] < lx)
            {
                p = Lx[i - 1] - Lx[i];
                days = AgeDays[i] - AgeDays[i - 1];
                if (p <= 0)
                {
                    throw new Exception("Demography.GetMedianLEFailed");

                }
                percent = (Lx[i - 1] - lx) / p;
                age = AgeDays[i - 1] + (percent * days);
                daysInUnit = PMxDates.ConvertUnitToDays(unit);
                age = age / daysInUnit;
                success = true;

                break;
            }
        }
        if (success == false) { age = -1; }

        return age;
    }
    /// <summary>
    /// Returns the mortality risk of the class containing day x, truncated to int. It finds the
    /// first class starting after x and steps back one. A day before the second boundary maps to
    /// class 0, and a day past the last boundary maps to the last class.
    /// </summary>
    public int GetRiskForDay(int x)
    {
        int i = 0;
        for (i = 0; i < RiskMortality.Count; i++)
        {
            if (AgeDays[i] > x) { break; }
        }
        int ret = 0;
        if (i == 0)
        {
            ret = (int)RiskMortality[0];
        }
        else
        {
            ret = (int)RiskMortality[i - 1];
        }

        return ret;
    }

    /// <summary>
    /// Probability of surviving from age1 to age2, both in days. It uses the demography's male or
    /// female model table rather than this one, taking the ratio of interpolated survivorship at
    /// the two ages. Non-positive or non-ascending ages, and sexes other than male or female,
    /// return -1.
    /// </summary>
    public double GetProbSurviving(PMxCoreData.SexCode sex, int age1, int age2)
    {
        if (age1 <= 0 || age2 <= 0) { return -1; }
        if (age2 <= age1) { return -1; }
        LifeTableType l;
        if (sex == SexCode.Male)
        {
            l = demog.MaleModelLT;

        }
        else if (sex == SexCode.Female)
        {
             l = demog.FemaleModelLT;
        }
        else { return -1; }
        double lx1 = l.GetLxForDay(age1);
        double lx2 = l.GetLxForDay(age2);

        return (lx2 / lx1);
    }

    /// <summary>
    /// Average mortality over classes start..end, computed from Lx as the drop from start to just
    /// after end, divided by the sum of Lx over the range. Example: Lx 1, 0.9, 0.72, start 0, end 1
    /// give (1 − 0.72) / 1.9 ≈ 0.147. Negative bounds are raised to 0. A start past the table
    /// returns 0. End is capped two below the count so end+1 stays in range.
    /// </summary>
    public double GetAverageMortality(int start, int end)
    {
        // based on Gompertz Equation https://www.ncbi.nlm.nih.gov/pmc/articles/PMC5578563/
        //SxAV = (ln S0 –ln St) / ∑i=0t–1 Si

        start = Math.Max(start, 0);
        end = Math.Max(end, 0);

        double sum = 0;
        
        List<double> lx = new List<double>();
        lx = Lx;
        if (start >= lx.Count)
        {
            return 0;
        }
        end = Math.Min(end, lx.Count - 2);

        for (int i = start; i <= end; i++)
        {
            sum += lx[i];
        }

        double d = (lx[start] - lx[end+1])/sum;

        return d;
    }

    /// <summary>
    /// Mean of the mortality risk when the code is 'm', and of the fecundity risk for any other
    /// character, over the inclusive range. Bounds are clamped to 0 and end to the last index; e.g.
    /// risks 10, 20, 30 with start 0 and end 5 average the three values to 20.
    /// </summary>
    public double GetAverageRisk(char r, int start, int end)
    {
        start = Math.Max(start, 0);
        end = Math.Max(end, 0);

        List<double> l;
        if (r == 'm')
        {
            l = RiskMortality;
        }
        else { l = RiskFecundity; }
        end = Math.Min(end, l.Count - 1);
        double sum = 0.0;
        for (int i = start; i <= end; i++)
        {
            sum += l[i];
        }

        return (sum / (end - start + 1));
    }

    /// <summary>
    /// Mean Mx over start..end, weighted by the number at risk of fecundity; e.g. Mx 0.2 and 0.4
    /// with risks 10 and 30 give (2 + 12) / 40 = 0.35. Returns 0 when the total weight is not
    /// positive. Only end is clamped; start must be a valid index.
    /// </summary>
    public double GetAverageMx(int start, int end)
    {
        // weighted by risk fecundity
        double ret;
        double sum = 0.0;
        double sum2 = 0.0;

        end = Math.Min(end, m_Mx.Count - 1);
        for (int i = start; i <= end; i++)
        {
            sum += this.m_Mx[i] * this.m_RiskFecundity[i];
            sum2 += this.m_RiskFecundity[i];
        }
        if (sum2 <= 0) { ret = 0; }
        else
        {
            ret = sum / sum2;
        }

        return ret;
    }
    /// <summary>
    /// Sets the breeding range to the first and last classes with positive Mx. When no class has
    /// positive Mx, the forward scan ends at the last index and the backward result of -1 is
    /// replaced, so both ends point at the last class; e.g. 10 classes give 9 to 9.
    /// </summary>
    public void GetBreedingAgeClass()
    {
        int from = 0;
        for (from = 0; from < this.AgeDays.Count - 1; from++)
        {
            if (Mx[from] > 0) { break; }
        }
        m_BreedingAges.from = from;

        from = AgeDays.Count - 1;
        for (from = AgeDays.Count - 1; from >= 0; from--)
        {
            if (Mx[from] > 0) { break; }
        }
        m_BreedingAges.to = from;
        if (from == -1) { m_BreedingAges.to = AgeDays.Count - 1; }

    }

    /// <summary>
    /// Reads filter metadata from a SPARKS or PopLink print file, chosen by the first line; an
    /// unknown first line shows a warning and returns with nothing read. For SPARKS, lines two to
    /// four are common name, scientific name and sex, with Female whenever the line contains
    /// "emale". Other lines are matched by key substrings in a fixed order, so the first matching
    /// key wins. Every matched line is also appended to the raw text list.
    /// </summary>
    public void GetSPARKSPrnFilterInto(PMxCoreData.SexCode sex, string filename)
    {
        PRNSource prnsource = PRNSource.SPARKS; 
        //read prn for filter info
        int i = 0;
        using (System.IO.TextReader prn = new System.IO.StreamReader(filename))
        {
            string line;
            while ((line = prn.ReadLine()) != null)
            {
                i++;
                if (i == 1)
                {
                    if (line.Contains("PopLink"))
                    {
                        prnsource = DemoEnums.PRNSource.PopLink;
                    }
                    else if (line.Contains("Check after data"))
                    {
                        prnsource = DemoEnums.PRNSource.SPARKS;
                    }
                    else
                    {
                        PMxWarning w = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Unknown PRN file type"));
                        w.AddLineToMessageUncoded("No filter information");
                        w.DisplayMessage();
                        return; 
                    }

                    
                }
                else
                {
                    // The value is the text between the first and second colons, or the whole line
                    // when it has no colon.
                    string s1 = line;
                    string[] sep = line.Split(':');
                    if (sep.Length > 1){ s1 = sep[1]; }

 
                    if (prnsource == DemoEnums.PRNSource.SPARKS && i <= 4)
                    {
                        if (i == 2) { 
                            m_filterInfo.CommonName = line;
                            m_filterInfo.text.Add(line);
                        }
                        else if (i == 3){
                            m_filterInfo.ScientificName = line; 
                            m_filterInfo.text.Add(line);
                        }
                        else if (i == 4)
                        {
                            if (line.Contains("emale")) { m_filterInfo.Sex = SexCode.Female; }
                            else { m_filterInfo.Sex = SexCode.Male; }
                            m_filterInfo.text.Add(line);

                        }
                    }
                    else if (line.Contains("ommon")) //common name
                    {
                        m_filterInfo.CommonName = s1;
                        m_filterInfo.text.Add(line);
                    }

                    else if (line.Contains("ientific")) { 
                        m_filterInfo.ScientificName = s1;
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("xport")) {
                        // Splits on colons and the letter f, so the piece parsed as a date ends at
                        // the next colon or f after the first colon.
                        char[] ch = { ':','f'};


                        string[] s = line.Split(ch);
                        m_filterInfo.ExportedOn = Convert.ToDateTime(s[1]);
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("ompiled")) {
                        m_filterInfo.CompiledBy = s1;
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("cope")) {
                        m_filterInfo.Scope = s1;
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("Locations")) {
                        m_filterInfo.Locations = s1;
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("Dates")) {
                        m_filterInfo.Dates = s1;
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("urrent"))
                    {
                        // An empty current-through field falls back to the export date read
                        // earlier, so the export line must come first to be used.
                        char a = ':';
                        string[] s = line.Split(a);
                        if (s.Length > 1 && s[1].Trim().Length > 0)
                        {
                            m_filterInfo.CurrentThu = Convert.ToDateTime(s[1]);
                        }
                        else
                        {
                            m_filterInfo.CurrentThu = m_filterInfo.ExportedOn;
                        }
                        m_filterInfo.text.Add(line);
 
                    }
                    else if (line.Contains("ssociat")) {
                        m_filterInfo.Association = s1; 
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("ersion")) {
                        m_filterInfo.SoftwareVersion = s1; 
                        m_filterInfo.text.Add(line);
                    }
                    else if (line.Contains("ther Filter")) { m_filterInfo.text.Add(line); }
                    else if (line.Contains(":"))
                    {
                        m_filterInfo.text.Add(line);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The file actually read is this fixed report name, relative to the current directory. If it
    /// cannot be opened, the method returns without changes.
    /// </summary>
    public void GetPopLinkFilterInfo(PMxCoreData.SexCode sex, string filename)
    {
        filename = "ANALYTICAL SURVIVAL STATISTICS REPORT.htm";

        System.IO.StreamReader sr;
        try
        {
             sr = new System.IO.StreamReader(filename);
        }
        catch
        {
            return;
        }

        // Every line of the report is kept in order and also appended to the raw filter text.
        string l = "";
        List<string> s = new List<string>();
        while (l != null)
        {
            l = sr.ReadLine();
            if (l != null)
            {
                s.Add(l);
                m_filterInfo.text.Add(l);
            }

        }
        sr.Close();
        // Fields are taken from fixed positions in the list of report lines. Each chosen line is
        // split on angle brackets, and the third piece is the text after the first tag; e.g.
        // "<td>Name</td>" gives "Name". A report with fewer lines than the highest position used
        // raises an index exception.
        char[] del = { '>', '<' };
        string[] c = s[14].Split(del);
        m_filterInfo.CompiledBy = c[2];
        char[] del3 = { 'f', '<' };
        c = s[11].Split(del3);
        m_filterInfo.CurrentThu = PMxCoreData.PMxDates.ParseDate(c[2]);
        c = s[25].Split(del);
        m_filterInfo.Dates = c[2];
        char[] del2 = { ':', '<' };
        c = s[19].Split(del2);
        m_filterInfo.ExportedOn = PMxCoreData.PMxDates.ParseDate(c[2]);
        c = s[26].Split(del);
        m_filterInfo.Locations = c[2];
        c = s[9].Split(del);
        m_filterInfo.Scope = c[2];
        c = s[17].Split(del);
        m_filterInfo.OtherFilters.Add(c[2]);
        c = s[18].Split(del);
        m_filterInfo.OtherFilters.Add(c[2]);
        c = s[20].Split(del);
        m_filterInfo.OtherFilters.Add(c[2]);
        c = s[21].Split(del);
        m_filterInfo.OtherFilters.Add(c[2]);


    }
    /// <summary>
    /// Reads metadata from a ZIMS export. If the file cannot be opened, it returns unchanged.
    /// Otherwise the raw text list is replaced with a new one, the first comma field of the header
    /// line is kept, and the metadata lines that follow are read.
    /// </summary>
    public void GetZIMSFilterInfo(string filename)
    {

        System.IO.StreamReader sr;

        try
        {
            sr = new System.IO.StreamReader(filename);
        }
        catch
        {
            return;
        }
        m_filterInfo.text = new List<string>();
        string l = "";
        List<string> s = new List<string>();
        l = sr.ReadLine();
        string[] line;
        line = l.Split(',');
        s.Add(line[0]);
        m_filterInfo.text.Add(line[0]);

        l = sr.ReadLine();
        // Metadata lines are the run of lines marked with asterisks; reading stops at the first
        // line without one.
        while (l.Contains("*"))
        {
            line = l.Split(',');
            string s1 = line[0].Trim('*');
            // A studbook name split by a comma is joined back with its second field.
            if(s1.Contains("Studbook Name") && line.Length > 1 && line[1] != null) { s1 += line[1]; } ;
            
            s.Add(s1);
            
            m_filterInfo.text.Add(s1);
            l = sr.ReadLine();
        }

        sr.Close();

        // Each collected line is split on colons and tested against every key separately, not with
        // else-if, so a label containing several keys sets several fields. The value is the text
        // between the first and second colons, with leading spaces trimmed.
        for (int j = 0; j < s.Count; j++)
        {
            string[] st = s[j].Split(':');
            if (st[0].Contains("Common Name"))
            {
                m_filterInfo.CommonName = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Scientific Name"))
            {
                m_filterInfo.ScientificName = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Source"))
            {
                m_filterInfo.Source = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Studbook Name"))
            {
                m_filterInfo.SourceProject = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Exported On"))
            {
                m_filterInfo.ExportedOn = Convert.ToDateTime(st[1].TrimStart(' '));
            }
            if (st[0].Contains("version"))
            {
                m_filterInfo.SoftwareVersion = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Current"))
            {
                // An empty current-through value takes the export date, which works only if that
                // line came earlier in the list.
                if (st[1].TrimStart(' ').Length > 0)
                {
                    m_filterInfo.CurrentThu = Convert.ToDateTime(st[1].TrimStart(' '));
                }
                else { m_filterInfo.CurrentThu = m_filterInfo.ExportedOn; }
            }
            if (st[0].Contains("Compiled"))
            {
                m_filterInfo.CompiledBy = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Scope"))
            {
                m_filterInfo.Scope = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Dates"))
            {
                m_filterInfo.Dates = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Location"))
            {
                m_filterInfo.Locations = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Association"))
            {
                m_filterInfo.Association = st[1].TrimStart(' ');
            }
            if (st[0].Contains("User"))
            {
                m_filterInfo.User = st[1].TrimStart(' ');
            }
            if (st[0].Contains("Other Filters"))
            {
                if (m_filterInfo.OtherFilters == null) { m_filterInfo.OtherFilters = new List<string>();}
                m_filterInfo.OtherFilters.Add(st[1].TrimStart(' '));

            }
        }
        m_filterInfo.FileName = filename;


    }
    /// <summary>
    /// Reads Exchange.txt from the current directory. The first line and blank lines are skipped,
    /// Locations and Dates lines are stored whole, and every other line goes to OtherFilters. Any
    /// failure adds a single "No information available" entry instead.
    /// </summary>
    public void GetExchangeDotTxtFileFilterInfo()
    {
        try
        {
            System.IO.TextReader dataReader = new System.IO.StreamReader("Exchange.txt");
            string l = "";
            int i = 0;
            while (l != null)
            {
                l = dataReader.ReadLine();
                if (i++ == 0) { continue; }
                if (l == null || l == "" || l.Trim() == "") { continue; }

                if (l.Contains("Locations"))
                {
                    m_filterInfo.Locations = l;
                }
                else if (l.Contains("Dates"))
                {
                    m_filterInfo.Dates = l;
                }
                else
                {
                    m_filterInfo.OtherFilters.Add(l);
                }
            }

            dataReader.Close();
        }
        catch
        {
            m_filterInfo.OtherFilters.Add("No information available");
        }
    }

    /// <summary>
    /// Converts an age in days to an age-class index by dividing by the days per class and
    /// truncating toward zero; e.g. 800 days with 365-day classes gives class 2.
    /// </summary>
    public int GetAgeClassFromDays(int age)
    {
        return (int)(age / demog.DemoAssumptions.GetUDACDurationUnitsDays());
    }
    /// <summary>
    /// An empty name makes the main overload choose its default file in the working folder.
    /// </summary>
    public void WriteLTtoDataFile()
    {
        WriteLTtoDataFile(string.Empty);
    }
    /// <summary>
    /// Saves the table one value per line, in exactly the order ReadLTFromDataFile reads it back.
    /// The order is header scalars, a row count, 17 values per class, the filter block, then the
    /// change records. An existing file is deleted first. Any failure is shown as a warning rather
    /// than thrown. Dates are written with ToShortDateString, so the reader parses them with the
    /// demography's saved culture.
    /// </summary>
    public void WriteLTtoDataFile(string filename)
    {
        if (filename == string.Empty)
        {
            if (demog.IsMonoeciousLifeTable) { filename = demog.WorkingFolder + "ModifiedMonoeciousLifeTable.dat"; }
            else { filename = demog.WorkingFolder + "Modified" + Gender.ToString() + "LifeTable.dat"; }

        }
        if (System.IO.File.Exists(filename))
        {
            System.IO.File.Delete(filename);
        }
        try
        {
            using (System.IO.TextWriter dataWriter = new System.IO.StreamWriter(filename))
            {
                dataWriter.WriteLine(this.IsModified.ToString());
                dataWriter.WriteLine(this.LastEventAge.ToString());
                dataWriter.WriteLine(this.MaxAgeInDays.ToString());
                dataWriter.WriteLine(this.NumberAgeClasses.ToString());
                dataWriter.WriteLine(this.Assumptions.UDACDuration.ToString());
                dataWriter.WriteLine(((int)this.Assumptions.UDACUnit).ToString());
                dataWriter.WriteLine(SmoothedNTimes.ToString());
                dataWriter.WriteLine(this.AgeDays.Count.ToString());
                // The per-class value order here must match both readers; the fallback reader
                // expects the same order without the unknown-age-parent births value.
                for (int i = 0; i < AgeDays.Count; i++)
                {
                    dataWriter.WriteLine(Alive[i].ToString());
                    dataWriter.WriteLine(DisplayAgeClassAs[i].ToString());
                    dataWriter.WriteLine(AgeDays[i].ToString());
                    dataWriter.WriteLine(Qx[i].ToString());
                    dataWriter.WriteLine(Deaths[i].ToString());
                    dataWriter.WriteLine(RiskMortality[i].ToString());
                    dataWriter.WriteLine(Px[i].ToString());
                    dataWriter.WriteLine(Lx[i].ToString());
                    dataWriter.WriteLine(PMidx[i].ToString());
                    dataWriter.WriteLine(LMidx[i].ToString());
                    dataWriter.WriteLine(Births[i].ToString());
                    dataWriter.WriteLine(BirthsToUnkAgeParents[i].ToString());
                    dataWriter.WriteLine(Mx[i].ToString());
                    dataWriter.WriteLine(RiskFecundity[i].ToString());
                    dataWriter.WriteLine(Ex[i].ToString());
                    dataWriter.WriteLine(Cx[i].ToString());
                    dataWriter.WriteLine(Vx[i].ToString());
                    
               

                }
                dataWriter.WriteLine(this.FilterInfo.Association);
                dataWriter.WriteLine(this.FilterInfo.CommonName);
                dataWriter.WriteLine(this.FilterInfo.CompiledBy);
                dataWriter.WriteLine(this.FilterInfo.CurrentThu.ToShortDateString());
                dataWriter.WriteLine(this.FilterInfo.Dates);
                dataWriter.WriteLine(this.FilterInfo.EndDate.ToShortDateString());
                dataWriter.WriteLine(this.FilterInfo.ExportedOn.ToShortDateString());
                dataWriter.WriteLine(this.FilterInfo.FileName);
                dataWriter.WriteLine(this.FilterInfo.Locations);
                // Lists are written as a count line followed by that many entries; a null list is
                // written as count 0.
                if (this.FilterInfo.OtherFilters == null) { dataWriter.WriteLine("0"); }
                else
                {
                    dataWriter.WriteLine(this.FilterInfo.OtherFilters.Count.ToString());
                    foreach (string s in this.FilterInfo.OtherFilters)
                    {
                        dataWriter.WriteLine(s);
                    }
                }
                dataWriter.WriteLine(this.FilterInfo.ScientificName);
                dataWriter.WriteLine(this.FilterInfo.Scope);
                dataWriter.WriteLine(this.FilterInfo.SoftwareVersion);
                dataWriter.WriteLine(this.FilterInfo.Source);
                dataWriter.WriteLine(this.FilterInfo.SourceProject);
                dataWriter.WriteLine(this.FilterInfo.StartDate.ToShortDateString());
                if (this.FilterInfo.text == null) { dataWriter.WriteLine("0"); }
                else
                {
                    dataWriter.WriteLine(this.FilterInfo.text.Count.ToString());
                    foreach (string s in this.FilterInfo.text)
                    {
                        dataWriter.WriteLine(s);
                    }
         
                }
                dataWriter.WriteLine(((int)this.FilterInfo.Type).ToString());
                dataWriter.WriteLine(this.FilterInfo.User);
                // Each change is stored as age class, old value, text, new value and the
                // variable's integer code, the same order the readers use.
                dataWriter.WriteLine(Changes.Count.ToString());
                foreach (LifeTableChanges c in Changes)
                {
                    dataWriter.WriteLine(c.ageClass);
                    dataWriter.WriteLine(c.from.ToString());
                    dataWriter.WriteLine(c.text);
                    dataWriter.WriteLine(c.to.ToString());
                    dataWriter.WriteLine(((int)c.variable).ToString());

                }
            }
        }
        catch
        {
            PMxWarning w = new PMxWarning("Modified Life Table Not Saved");
            w.DisplayMessage();
            return;
        }

    }
    /// <summary>
    /// Restores a table saved by WriteLTtoDataFile, marking it imported. Age-class duration and
    /// unit come from the file, while birth-flow type comes from the current demography. Lists are
    /// cleared in place, then refilled from the row count in the file. AgeClassUnit is instead
    /// sized from the header's NumberAgeClasses. Any parse failure closes the reader and retries
    /// the whole file with the fallback reader.
    /// </summary>
    public bool ReadLTFromDataFile (string filename)
    {
        System.IO.TextReader dataReader;
        try
        {
            dataReader = new System.IO.StreamReader(filename);
        }
        catch
        {
            PMxWarning w = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Saved Life Table can not be read"));
            w.DisplayMessage();
            return false;
        }
        int n;
        try
        {
            IsImported = true; 
            IsModified = Convert.ToBoolean(dataReader.ReadLine());
            LastEventAge = Convert.ToDouble(dataReader.ReadLine());
            MaxAgeInDays = Convert.ToDouble(dataReader.ReadLine());
            NumberAgeClasses = Convert.ToInt32(dataReader.ReadLine());
            DemographicAssumptions a = new DemographicAssumptions();
            a.UDACDuration = Convert.ToInt32(dataReader.ReadLine());
            a.UDACUnit = (AgeClassUnitType)(Convert.ToInt32(dataReader.ReadLine()));
            a.BirthFlowType = demog.DemoAssumptions.BirthFlowType;

            Assumptions = a;
            SmoothedNTimes = Convert.ToInt32(dataReader.ReadLine());
            AgeClassUnit.Clear();
            for (int i = 0; i < NumberAgeClasses; i++) { AgeClassUnit.Add(a.UDACUnit); }
            Alive.Clear();
            DisplayAgeClassAs.Clear();
            AgeDays.Clear();
            Qx.Clear();
            Deaths.Clear();
            RiskMortality.Clear();
            Px.Clear();
            Lx.Clear();
            PMidx.Clear();
            LMidx.Clear();
            Births.Clear();
            Mx.Clear();
            RiskFecundity.Clear();
            Ex.Clear();
            Cx.Clear();
            Vx.Clear();
            BirthsToUnkAgeParents.Clear();

            n = Convert.ToInt32(dataReader.ReadLine());

            for (int i = 0; i < n; i++)
            {


                Alive.Add(Convert.ToDouble(dataReader.ReadLine()));
                string s = dataReader.ReadLine();
                DisplayAgeClassAs.Add(Convert.ToInt32(s));
                AgeDays.Add(Convert.ToDouble(dataReader.ReadLine()));
                Qx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Deaths.Add(Convert.ToDouble(dataReader.ReadLine()));
                RiskMortality.Add(Convert.ToDouble(dataReader.ReadLine()));
                Px.Add(Convert.ToDouble(dataReader.ReadLine()));
                Lx.Add(Convert.ToDouble(dataReader.ReadLine()));
                PMidx.Add(Convert.ToDouble(dataReader.ReadLine()));
                LMidx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Births.Add(Convert.ToDouble(dataReader.ReadLine()));
                BirthsToUnkAgeParents.Add(Convert.ToDouble(dataReader.ReadLine()));
                Mx.Add(Convert.ToDouble(dataReader.ReadLine()));
                RiskFecundity.Add(Convert.ToDouble(dataReader.ReadLine()));
                Ex.Add(Convert.ToDouble(dataReader.ReadLine()));
                Cx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Vx.Add(Convert.ToDouble(dataReader.ReadLine()));
                
            }
            // A fresh FilterInfo is built and assigned only after all its fields have been read.
            Genetics.Population.FilterInfo f = new Genetics.Population.FilterInfo();
            f.OtherFilters = new List<string>();
            f.text = new List<string>();
            f.Association = dataReader.ReadLine();
            f.CommonName = dataReader.ReadLine();
            f.CompiledBy = dataReader.ReadLine();
            f.CurrentThu = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.Dates = dataReader.ReadLine();
            f.EndDate = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.ExportedOn = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.FileName = dataReader.ReadLine();
            f.Locations = dataReader.ReadLine();

            n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++) { f.OtherFilters.Add(dataReader.ReadLine()); }

            f.ScientificName = dataReader.ReadLine();
            f.Scope = dataReader.ReadLine();
            f.SoftwareVersion = dataReader.ReadLine();
            f.Source = dataReader.ReadLine();
            f.SourceProject = dataReader.ReadLine();
            f.StartDate = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++) { f.text.Add(dataReader.ReadLine()); }
            f.Type = (PMxCoreData.SourceType)(Convert.ToInt32(dataReader.ReadLine()));
            f.User = dataReader.ReadLine();
            FilterInfo = f;
            m_changes.Clear();
             n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++)
            {
                LifeTableChanges c; 
                c.ageClass = Convert.ToInt32(dataReader.ReadLine());
                c.from = Convert.ToDouble(dataReader.ReadLine());
                c.text = dataReader.ReadLine();
                c.to = Convert.ToDouble(dataReader.ReadLine());
                c.variable = (DemoEnums.VariableModified)(Convert.ToInt32(dataReader.ReadLine())); 
                m_changes.Add(c);
            }
        }
        catch
        {
            dataReader.Close();
            return ReadLTFromDataFilePre2018(filename);
        }
        dataReader.Close();
        return true;
    }
    /// <summary>
    /// Fallback reader for data files whose rows have 16 values, with no unknown-age-parent births;
    /// that column is filled with zeros. Birth-flow type is not copied from the demography here. On
    /// failure it warns that the model table will be recalculated and returns false; values already
    /// read stay in place.
    /// </summary>
    public bool ReadLTFromDataFilePre2018(string filename)
    {
        System.IO.TextReader dataReader;
        try
        {
            dataReader = new System.IO.StreamReader(filename);
        }
        catch
        {
            PMxWarning w = new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Saved Life Table can not be read"));
            w.DisplayMessage();
            return false;
        }
        int n;
        
        try
        {
            IsImported = true;
            IsModified = Convert.ToBoolean(dataReader.ReadLine());
            LastEventAge = Convert.ToDouble(dataReader.ReadLine());
            MaxAgeInDays = Convert.ToDouble(dataReader.ReadLine());
            NumberAgeClasses = Convert.ToInt32(dataReader.ReadLine());
            DemographicAssumptions d = new DemographicAssumptions();
            d.UDACDuration = Convert.ToInt32(dataReader.ReadLine());
            d.UDACUnit = (AgeClassUnitType)(Convert.ToInt32(dataReader.ReadLine()));

            Assumptions = d;
            SmoothedNTimes = Convert.ToInt32(dataReader.ReadLine());
            AgeClassUnit.Clear();
            for (int i = 0; i < NumberAgeClasses; i++) { AgeClassUnit.Add(d.UDACUnit); }
            this.Alive.Clear();
            DisplayAgeClassAs.Clear();
            AgeDays.Clear();
            Qx.Clear();
            Deaths.Clear();
            RiskMortality.Clear();
            Px.Clear();
            Lx.Clear();
            PMidx.Clear();
            LMidx.Clear();
            Births.Clear();
            Mx.Clear();
            RiskFecundity.Clear();
            Ex.Clear();
            Cx.Clear();
            Vx.Clear();
            BirthsToUnkAgeParents.Clear();

            n = Convert.ToInt32(dataReader.ReadLine());

            for (int i = 0; i < n; i++)
            {
               

                Alive.Add(Convert.ToDouble(dataReader.ReadLine()));
                DisplayAgeClassAs.Add(Convert.ToInt32(dataReader.ReadLine()));
                AgeDays.Add(Convert.ToDouble(dataReader.ReadLine()));
                Qx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Deaths.Add(Convert.ToDouble(dataReader.ReadLine()));
                RiskMortality.Add(Convert.ToDouble(dataReader.ReadLine()));
                Px.Add(Convert.ToDouble(dataReader.ReadLine()));
                Lx.Add(Convert.ToDouble(dataReader.ReadLine()));
                PMidx.Add(Convert.ToDouble(dataReader.ReadLine()));
                LMidx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Births.Add(Convert.ToDouble(dataReader.ReadLine()));
                BirthsToUnkAgeParents.Add(0);
                Mx.Add(Convert.ToDouble(dataReader.ReadLine()));
                RiskFecundity.Add(Convert.ToDouble(dataReader.ReadLine()));
                Ex.Add(Convert.ToDouble(dataReader.ReadLine()));
                Cx.Add(Convert.ToDouble(dataReader.ReadLine()));
                Vx.Add(Convert.ToDouble(dataReader.ReadLine()));
                
            }
            Genetics.Population.FilterInfo f = new Genetics.Population.FilterInfo();
            f.OtherFilters = new List<string>();
            f.text = new List<string>();
            f.Association = dataReader.ReadLine();
            f.CommonName = dataReader.ReadLine();
            f.CompiledBy = dataReader.ReadLine();
            f.CurrentThu = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.Dates = dataReader.ReadLine();
            f.EndDate = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.ExportedOn = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            f.FileName = dataReader.ReadLine();
            f.Locations = dataReader.ReadLine();

            n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++) { f.OtherFilters.Add(dataReader.ReadLine()); }

            f.ScientificName = dataReader.ReadLine();
            f.Scope = dataReader.ReadLine();
            f.SoftwareVersion = dataReader.ReadLine();
            f.Source = dataReader.ReadLine();
            f.SourceProject = dataReader.ReadLine();
            f.StartDate = PMxDates.StringToDate(dataReader.ReadLine(), demog.savedCulture);
            n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++) { f.text.Add(dataReader.ReadLine()); }
            f.Type = (PMxCoreData.SourceType)(Convert.ToInt32(dataReader.ReadLine()));
            f.User = dataReader.ReadLine();
            FilterInfo = f;
            m_changes.Clear();
            n = Convert.ToInt32(dataReader.ReadLine());
            for (int i = 0; i < n; i++)
            {
                LifeTableChanges c; 
                c.ageClass = Convert.ToInt32(dataReader.ReadLine());
                c.from = Convert.ToDouble(dataReader.ReadLine());
                c.text = dataReader.ReadLine();
                c.to = Convert.ToDouble(dataReader.ReadLine());
                c.variable = (DemoEnums.VariableModified)(Convert.ToInt32(dataReader.ReadLine()));
                m_changes.Add(c);
            }
            
        }
        catch
        {
            dataReader.Close();
            PMxWarning w = new PMxWarning("Failed to read saved Life Table File");
            w.AddLineToMessage("Model Life Table will be recalculated from data");
            w.DisplayMessage();
            return false;
        }
        dataReader.Close();
        return true;
    }
    /// <summary>
    /// Writes the same filter block as the data file into the working folder. Nothing is caught
    /// here, so open or write errors reach the caller.
    /// </summary>
    public void WriteFilterInfoToFile(string filename)
    {
        filename = demog.WorkingFolder + @"//" + filename;
        System.IO.TextWriter dataWriter = new System.IO.StreamWriter(filename);
        dataWriter.WriteLine(this.FilterInfo.Association);
        dataWriter.WriteLine(this.FilterInfo.CommonName);
        dataWriter.WriteLine(this.FilterInfo.CompiledBy);
        dataWriter.WriteLine(this.FilterInfo.CurrentThu.ToShortDateString());
        dataWriter.WriteLine(this.FilterInfo.Dates);
        dataWriter.WriteLine(this.FilterInfo.EndDate.ToShortDateString());
        dataWriter.WriteLine(this.FilterInfo.ExportedOn.ToShortDateString());
        dataWriter.WriteLine(this.FilterInfo.FileName);
        dataWriter.WriteLine(this.FilterInfo.Locations);
        if (this.FilterInfo.OtherFilters == null) { dataWriter.WriteLine("0"); }
        else
        {
            dataWriter.WriteLine(this.FilterInfo.OtherFilters.Count.ToString());
            foreach (string s in this.FilterInfo.OtherFilters)
            {
                dataWriter.WriteLine(s);
            }
        }
        dataWriter.WriteLine(this.FilterInfo.ScientificName);
        dataWriter.WriteLine(this.FilterInfo.Scope);
        dataWriter.WriteLine(this.FilterInfo.SoftwareVersion);
        dataWriter.WriteLine(this.FilterInfo.Source);
        dataWriter.WriteLine(this.FilterInfo.SourceProject);
        dataWriter.WriteLine(this.FilterInfo.StartDate.ToShortDateString());
        if (this.FilterInfo.text == null) { dataWriter.WriteLine("0"); }
        else
        {
            dataWriter.WriteLine(this.FilterInfo.text.Count.ToString());
            foreach (string s in this.FilterInfo.text)
            {
                dataWriter.WriteLine(s);
            }
         
        }
        dataWriter.WriteLine(((int)this.FilterInfo.Type).ToString());
        dataWriter.WriteLine(this.FilterInfo.User);
        dataWriter.Close();
    }
    /// <summary>
    /// Returns the model table's ex for an individual's current age class as text with one decimal.
    /// It returns "-" when the age is unknown (-1), when the sex is neither male nor female or has
    /// no model table, when that table's last lx is not zero, or when the age class falls outside
    /// its ex list. The class is computed from this table's demography assumptions.
    /// </summary>
    public string _GetIndividualsEx(PMxCoreData.Individual i)
    {
        string ret = "-";
        // age unknown - impossible to calculate
        if (i.AgeDays == -1) { return ret; }
        LifeTableType l = null;
        if (i.Sex == PMxCoreData.SexCode.Male)
        {

            if (demog.MaleModelLT == null) { return ret; }
             l = demog.MaleModelLT;

        }
        else if (i.Sex == PMxCoreData.SexCode.Female)
        {
           if (demog.FemaleModelLT == null) { return ret; }
            l = demog.FemaleModelLT;
        }
        else { return ret; }
        if (l.LTDuration == DemoEnums.LifeTableDuration.infinite) { return ret; }

        
               
        int age = GetAgeClassFromDays(i.AgeDays);
        if (age >= l.Ex.Count || age < 0) { return ret; }
        ret = l.Ex[age].ToString("0.0");
        return ret;
        
    }

    /// <summary>
    /// Appends an edit record whose text joins the variable name, the age class and both values at
    /// four decimals, with looked-up phrases between them.
    /// </summary>
    public void RecordChange(DemoEnums.VariableModified var, int age, double from, double to)
    {
        LifeTableChanges c;
        c.variable = var;
        c.ageClass = age;
        c.from = from;
        c.to = to;
        c.text = var.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("for age class") + " " + age.ToString() + " " +
            PMxWarning.StringLibrary.LookupValueFromKey("changed from") + " " + from.ToString("0.0000") + " " + PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + to.ToString("0.0000");

        m_changes.Add(c);
    }

    /// <summary>
    /// Sums twice Mx times the number in each class, over classes with positive Mx. The count list
    /// must be at least as long as Mx. For example, Mx 0.25 with 4 individuals adds 2.
    /// </summary>
    public double GetNumberOfBirthsPossible(List<int> ageStru)
    {
        double sum = 0.0;
        for (int i = 0; i < m_Mx.Count; i++)
        {
            if (m_Mx[i] > 0)
            {
                sum += m_Mx[i] * ageStru[i] * 2;
            }
        }

        return sum;
    }
    /// <summary>
    /// Same sum as the integer overload, for fractional counts.
    /// </summary>
    public double GetNumberOfBirthsPossible(List<double> ageStru)
    {
        double sum = 0.0;
        for (int i = 0; i < m_Mx.Count; i++)
        {
            if (m_Mx[i] > 0)
            {
                sum += m_Mx[i] * ageStru[i] * 2;
            }
        }

        return sum;
    }

    /// <summary>
    /// Checks the individual's age class against the breeding range of the model table for its sex.
    /// When that fails, or the sex is neither, it falls back to the overlap of the male and female
    /// ranges; e.g. 2–10 and 3–8 accept classes 3 to 8. Both model tables must exist.
    /// </summary>
    public bool IsBreedingAge(PMxCoreData.Individual i)
    {
        if (i.Sex == SexCode.Male)
        {
            if (i.AgeClass >= demog.MaleModelLT.BreedingAges.from && i.AgeClass <= demog.MaleModelLT.BreedingAges.to) { return true; }
        }
        else if (i.Sex == SexCode.Female)
        {
            if (i.AgeClass >= demog.FemaleModelLT.BreedingAges.from && i.AgeClass <= demog.FemaleModelLT.BreedingAges.to) { return true; }
        }

        if (i.AgeClass >= Math.Max(demog.MaleModelLT.BreedingAges.from, demog.FemaleModelLT.BreedingAges.from) &&
            i.AgeClass <= Math.Min(demog.MaleModelLT.BreedingAges.to, demog.FemaleModelLT.BreedingAges.to)) { return true; }

        return false;
    }

    /// <summary>
    /// Same test as IsBreedingAge, but the age class comes from the individual's age in days on the
    /// given date.
    /// </summary>
    public bool IsBreedingAgeOn(PMxCoreData.Individual i, DateTime date)
    {
        int ageDays = i.GetAgeOn(date);
        int age = GetAgeClassFromDays(ageDays);
        if (i.Sex == SexCode.Male)
        {
            if (age >= demog.MaleModelLT.BreedingAges.from && age <= demog.MaleModelLT.BreedingAges.to) { return true; }
        }
        else if (i.Sex == SexCode.Female)
        {
            if (age >= demog.FemaleModelLT.BreedingAges.from && age <= demog.FemaleModelLT.BreedingAges.to) { return true; }
        }

        if (age >= Math.Max(demog.MaleModelLT.BreedingAges.from, demog.FemaleModelLT.BreedingAges.from) &&
            age <= Math.Min(demog.MaleModelLT.BreedingAges.to, demog.FemaleModelLT.BreedingAges.to)) { return true; }


        return false;
    }

    /// <summary>
    /// Standard error of survivorship, built cumulatively from the youngest class. Each entry is l
    /// times the square root of two terms: deaths over risk times (risk minus deaths) for the
    /// previous class, plus the squared relative error carried from the previous class. Example: l
    /// 0.9, 10 deaths among 100 at risk and no prior error give 0.9·√(10/9000) ≈ 0.030. A NaN
    /// result, e.g. from 0/0 with nobody at risk, is stored as 0.
    /// </summary>
    public void CalculateSEofLx()
    {
        //Svd = Ld* ((dxd/(Nxd (Nxd - dxd)) + (s(Ld-1)/Ld-1)^2)^1/2
        //S.E. (Lx)d = (Lx)d (dx(d-1)/(Nx(d-1)(Nx(d-1) - dx(d-1)) + (S.E. (Lx)d-1/ (Lx)d-1 )^2)^1/2
        m_SE_Lx[0] = 0;
        List<double> l = new List<double>();
        if (demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            l = m_LMidx;
        }
        else { l = m_Lx; }
        for (int i = 1; i < m_SE_Lx.Count; i++)
        {
            try
            {
                m_SE_Lx[i] = l[i] * Math.Sqrt((m_Deaths[i - 1] / (m_RiskMortality[i - 1] * (m_RiskMortality[i - 1] - m_Deaths[i - 1])) +
                   Math.Pow(((m_SE_Lx[i - 1] / l[i - 1])), 2)));

                if (Double.IsNaN(m_SE_Lx[i])) { m_SE_Lx[i] = 0; }
            }
            catch { m_SE_Lx[i] = 0; }
        }
    }

    /// <summary>
    /// Confidence limit for survivorship at a class, using midpoint values under continuous flow.
    /// The point value t is raised to exp(∓z·SE/(t·ln t)). Since ln t is negative below 1, the
    /// lower limit uses the larger power. Example: t 0.5, SE 0.05, z 1.96 give about 0.40 and 0.59.
    /// NaN results and exceptions both yield 0.
    /// </summary>
    public double Lx_CI(string type, int age)
    {
        // mean+e^Za/σμ
        //μ is the point estimate lx
        //σ is the standard error estimate for lx
        //Z is the Z-value for the desired confidence; the lower and upper limits are calculated with negative and positive Z
        double t;

        if (demog.DemoAssumptions.BirthFlowType == BirthFlowType.Continuous)
        {
            t = m_LMidx[age];
        }
        else { t = m_Lx[age]; }
        double ret;
        try
        {
            double z = Tools.ZValue(demog.DemoAssumptions.CI);
            if (type == "Lower")
            {
                ret = Math.Pow(t, Math.Exp(-1.0 * z / Math.Log(t) * (m_SE_Lx[age] / t)));
            }
            else
            {
                ret = Math.Pow(t, Math.Exp(z / Math.Log(t) * (m_SE_Lx[age] / t)));
            }
        }
        catch { ret = 0; }
        if (Double.IsNaN(ret)) { return 0; }
        return ret;
    }
    #endregion
}
}
