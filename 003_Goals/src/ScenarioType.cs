/*
 * Projects a population's gene diversity year by year and searches for the value of one chosen
 * setting that just meets a gene-diversity goal. The constructor builds starting Settings from the
 * population and demography, or from fixed test values. It keeps copies of them as defaults and
 * runs UpdateScenario once. UpdateScenario picks a search range for the SolveFor target and calls
 * solver, a bisection that writes each candidate straight into the Settings field by reference and
 * judges it with HetOverTime. retrieveInformationAboutSolution then reruns the projection with
 * recording on and fills the SolutionType messages. Settings can be saved to and loaded from a
 * Name:value text file in the population's working folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Demography;
using PMxCoreData;
using System.Reflection;
using static PMxCoreData.PMxWarning;

namespace Goals
{
  /// <summary>
  /// m_Settings and m_Goals are shared state: the accessors change them, and UpdateScenario, solver
  /// and HetOverTime read them and overwrite them during a search.
  /// </summary>
  public class ScenarioType
  {    
    public enum GoalType { END, DURING };
    /// <summary>
    /// Names the single setting UpdateScenario searches for. Nothing only projects the current
    /// settings. CurrentN has no case in UpdateScenario, so it falls to the default branch and
    /// writes no messages.
    /// </summary>
    public enum SolveFor { K, T, Lambda, NeN, CurrentGD, FndrsPerEvent, YearStart, YearStop, Interval, FGEperFndr, CurrentN, Nothing };    
    private Goals m_Goals = new Goals();    
    public Goals DefaultGoals { get { return m_DefaultGoals; } }
    private Goals m_DefaultGoals = new Goals();
    private Settings m_Settings = new Settings();
    public Settings DefaultSettings { get { return m_DefaultSettings; } }
    private Settings m_DefaultSettings = new Settings();
    /// <summary>
    /// Tolerance on final gene diversity as a fraction. It is multiplied by 100 before comparing
    /// with percentages, giving a band of 0.001 percentage points around the goal.
    /// </summary>
    private double GDtolerance = 0.00001;

    /// <summary>
    /// When true, GetSettings ignores the demography and returns the SetTestSettings values with no
    /// search target.
    /// </summary>
    private bool IsTesting;
    private SolutionType m_solution;
    public SolutionType Solution
    {
      get { return m_solution; }
      set { m_solution = value; }
    }

    /// <summary>
    /// Convergence tolerance for the current search, in the searched variable's own units.
    /// SetVarTolerance sets it at the start of every solver call.
    /// </summary>
    private double VarTolerance;
    private Genetics.Population m_pop;

    /// <summary>
    /// Order matters: default goals must exist before GetSettings, which takes YearStop from their
    /// Years, and m_solution must exist before UpdateScenario, because HetOverTime clears and fills
    /// its Projection.
    /// </summary>
    public ScenarioType(Genetics.Population pop, DemographyType demog, bool alreadyShowedWarning)
    {
      m_pop = pop;
      m_DefaultGoals = GetDefaultGoals();
      // A copy, so edits made through the accessors never reach m_DefaultGoals, which
      // ResetToDefaults copies back later.
      m_Goals = m_DefaultGoals.CopyTo();
      m_Settings = GetSettings(pop, demog, m_DefaultGoals, alreadyShowedWarning);
      // Kept as an independent copy for ResetToDefaults, like the goals above.
      m_DefaultSettings = m_Settings.CopyTo();
      m_solution = new SolutionType(m_DefaultGoals.Years);
      m_solution = UpdateScenario();
    }

    /// <summary>
    /// Builds a scenario without demography, using the fixed values from SetTestSettings.
    /// </summary>
    public ScenarioType(Genetics.Population pop)
    {
      m_pop = pop;
      m_DefaultGoals = GetDefaultGoals();
      m_Goals = m_DefaultGoals.CopyTo();
      m_Settings = GetSettingsNoDemog(pop, m_DefaultGoals);
      m_DefaultSettings = m_Settings.CopyTo();
      m_solution = new SolutionType(m_DefaultGoals.Years);
      m_solution = UpdateScenario();
    }

    private Settings GetSettings(Genetics.Population pop, DemographyType demog, Goals g, bool alreadyShowedWarning)
    {
      Settings S = new Settings();

      // Test mode returns before any demographic value is read.
      if (IsTesting) { S.SetTestSettings(); S.solvefor = SolveFor.Nothing; return S; }

      //date stuff
      S.T = demog.OverallStats.TDays / PMxDates.ConvertUnitToDays(AgeClassUnitType.years); //mean generation time
      S.Lambda = demog.OverallStats.Scaled_lambda;
      // Stage-structured demographies take N from the living total of the stage structure, not
      // from CurrentN.
      if (demog.IsGenericStages || demog.IsAgeBasedStages)
              S.N = demog.StageStructure.ReturnLivingTotal();
      else  
          S.N = demog.CurrentN; //current population size
      double fndrsInN = (double)pop.ActiveProbAssumption;
      S.NeN = pop.CurrentNeN; //ratio currentNemofindividuals/currentNofindividuals
      S.Ne = S.N * S.NeN; //current N-effective
      S.GD = pop.GeneDiversityCurrent;
      // The search bounds start at the current size: MaxN and K both equal N. Founder additions
      // are off because FndrsPerEvent is 0.
      S.MaxN = S.N;
      S.MinN = 0;
      S.K = S.N;
      S.FndrsPerEvent = 0;
      S.YearStart = 0;
      S.YearStop = g.Years;
      S.Interval = 1;
      S.FGEperFndr = 0.4;
      S.NperFndr = 1;

      // Each value outside its usable range is replaced by a default and its name appended to
      // WarningMessage. For example, a T computed as 0 or above 100 becomes 5.
      string WarningMessage = "";
      if (S.T <= 0 || S.T > 100 || double.IsNaN(S.T)) { S.T = 5; WarningMessage += StringLibrary.LookupValueFromKey("Generation Length") + "; "; }
      if (S.Lambda <= 0 || S.Lambda > 3 || double.IsNaN(S.Lambda)) { S.Lambda = 1; WarningMessage += "Lambda; "; }
      // K and MaxN are reset too, because they were copied from the unusable N above.
      if (S.N <= 0 || double.IsNaN(S.N)) { S.N = 100; S.K = S.N; S.MaxN = S.N;  WarningMessage += "N; "; }
      // Checked before NeN, so an unusable NeN of 0 also makes Ne 0. Ne then falls back to 30
      // percent of N.
      if (S.Ne <= 0 ||  double.IsNaN(S.Ne)) { S.Ne = S.N * 0.3; WarningMessage += "Ne; ";}
      if (S.NeN <= 0 || double.IsNaN(S.NeN)) { S.NeN = 0.3; WarningMessage += "Ne/N; "; }      
      // Only a GD of exactly 0 or NaN is replaced, by 0.89.
      if (S.GD == 0 || double.IsNaN(S.GD)) { WarningMessage += "GD; "; S.GD = 0.89; }      
      // The message box is skipped when alreadyShowedWarning is true, even if defaults were
      // substituted.
      if (WarningMessage != "" && !alreadyShowedWarning)      
        MessageBox.Show(StringLibrary.LookupValueFromKey("Goals.Warning.UnusableData for") + ": " + WarningMessage + StringLibrary.LookupValueFromKey("using default data for these values"));
      S.solvefor = SolveFor.Nothing;
      return S;
    }

    /// <summary>
    /// Ignores both arguments and returns the test values with no search target.
    /// </summary>
    private Settings GetSettingsNoDemog(Genetics.Population pop, Goals g)    
    {
      Settings S = new Settings();
      S.SetTestSettings();
      S.solvefor = SolveFor.Nothing;
      return S;
    }

    /// <summary>
    /// The goal GD is a percentage (90) because solver and the message code compare it with
    /// projected GD multiplied by 100.
    /// </summary>
    public Goals GetDefaultGoals()
    {
      Goals G = new Goals();
      G.Years = 100;
      G.GD = 90;
      G.Goal = GoalType.END;
      return G;
    }

    #region Accessors

    /// <summary>
    /// Each property reads and writes straight through to the current m_Settings or m_Goals.
    /// Changes take effect on the next UpdateScenario call.
    /// </summary>
    public double GetSet_GenerationLength
    {
      get { return m_Settings.T; }
      set { m_Settings.T = value;}
    }
    public double GetSet_Lambda
    {
      get {return m_Settings.Lambda; }
      set { m_Settings.Lambda = value; }
    }
    public double GetSet_CurrentN
    {
      get {return m_Settings.N; }
      set { m_Settings.N = value; }
    }
    public double GetSet_Ne
    {
      get {return m_Settings.Ne; }
      set { m_Settings.Ne = value; }
    }
    public double GetSet_NeN
    {
        get { return m_Settings.NeN; }
        set { m_Settings.NeN = value; }
    }
    public double GetSet_MinN
    {
        get { return m_Settings.MinN; }
        set { m_Settings.MinN = value; }
    }
    public double GetSet_MaxAllowableN
    {
        get { return m_Settings.MaxN; }
        set { m_Settings.MaxN = value; }
    }
    public double GetSet_FndrsPerEvent
    {
      get { return m_Settings.FndrsPerEvent; }
      set {m_Settings.FndrsPerEvent = value; }
    }

    public double GetSet_YearStart
    {
      get { return m_Settings.YearStart; }
      set { m_Settings.YearStart = value;}
    }

    public double GetSet_YearStop
    {
      get { return m_Settings.YearStop; }
      set { m_Settings.YearStop = value;}
    }

    public double GetSet_Interval
    {
      get { return m_Settings.Interval; }
      set { m_Settings.Interval = value; }
    }

    public double GetSet_FGEperFndr
    {
      get { return m_Settings.FGEperFndr; }
      set { m_Settings.FGEperFndr = value; }
    }

    public double GetSet_NperFndr
    {
        get { return m_Settings.NperFndr; }
        set { m_Settings.NperFndr = value; }
    }

    public double GetSet_CurrentGD
    {
      get { return m_Settings.GD; }
      set {m_Settings.GD = value; }
    }


    public double GetSet_GoalGeneDiversity
    {
      get { return m_Goals.GD; }
      set { m_Goals.GD = value; }
    }


    public double GetSet_GoalYears
    {
      get { return m_Goals.Years; }
      set { m_Goals.Years = value; }
    }


    public SolveFor GetSet_SolveFor
    {
      get { return m_Settings.solvefor; }
      set { m_Settings.solvefor = value; }
    }

    public GoalType GetSet_GoalType
    {
      get { return m_Goals.Goal; }
      set {m_Goals.Goal = value;}
    }

#endregion

    /// <summary>
    /// Updates the scenario by solving for the current 'solvefor' variable
    /// </summary>
    /// <returns></returns>
    public SolutionType UpdateScenario()
    {

      SolveFor x = m_Settings.solvefor;
      // K caps N in HetOverTime. For every target except K it is reset from MaxN, so a K set
      // elsewhere only survives if MaxN holds it; the K case copies its result into MaxN for that
      // reason.
      if (x != SolveFor.K) m_Settings.K = m_Settings.MaxN; //assume positive growth until proven otherwise
      // solved is set only inside solver, so with SolveFor.Nothing it stays false from here on.
      solved = false;
      double beginning;
      double end;
      string definition;  //is d or i
      bool needReverse;  //whether to use decreasing value

      double answer;

      // Each case gives the search range, integer ("i") or decimal ("d") values, and the
      // direction. The settings field is passed by ref, so every candidate solver tries is written
      // into m_Settings, where HetOverTime reads it.
      switch (x)
      {
        case (SolveFor.K):
          beginning = 1; end = 10000; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.K, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.K, answer, beginning, end, needReverse);
          // Later UpdateScenario calls reset K from MaxN, so storing the result here keeps the
          // found K.
          m_Settings.MaxN = m_Settings.K;
          break;
        case (SolveFor.CurrentGD):
          beginning = .01; end = .999; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.GD, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.GD, answer, beginning, end, needReverse);
          break;
        case (SolveFor.FGEperFndr):
          beginning = .01; end = 1; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.FGEperFndr, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.FGEperFndr, answer, beginning, end, needReverse);
          break;
        case (SolveFor.FndrsPerEvent):
          beginning = 0; end = 100; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.FndrsPerEvent, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.FndrsPerEvent, answer, beginning, end, needReverse);
          break;
        case (SolveFor.Interval):
          // Searched in reverse: a met goal moves the search toward larger intervals, so an
          // integer result is the largest tried interval that met the goal.
          beginning = 1; end = m_Goals.Years; definition = "i"; needReverse = true;
          answer = solver(x, ref m_Settings.Interval, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.Interval, answer, beginning, end, needReverse);
          break;
        case (SolveFor.Lambda):
          beginning = .01; end = 100; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.Lambda, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.Lambda, answer, beginning, end, needReverse);
          break;
        case (SolveFor.NeN):
          beginning = .01; end = 2; definition = "d"; needReverse = false;
          answer = solver(x, ref m_Settings.NeN, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.NeN, answer, beginning, end, needReverse);
          break;
        case (SolveFor.T):
          beginning = .1; end = 99; definition = "d"; needReverse = false; 
          answer = solver(x, ref m_Settings.T, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.T, answer, beginning, end, needReverse);
          break;
        case (SolveFor.YearStart):
          // Bounded by one year before the current stop year and searched in reverse, so a met
          // goal moves the start later.
          beginning = 0; end = m_Settings.intYearStop - 1; definition = "i"; needReverse = true; 
          answer = solver(x, ref m_Settings.YearStart, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.YearStart, answer, beginning, end, needReverse);
          break;
        case (SolveFor.YearStop):
          // Starts one year after the current start year and ends at the goal horizon. Searched
          // forward, a met goal moves the stop earlier.
          beginning = m_Settings.intYearStart + 1; end = m_Goals.Years; definition = "i"; needReverse = false; 
          answer = solver(x, ref m_Settings.YearStop, beginning, end, definition, needReverse, false);
          retrieveInformationAboutSolution(ref m_Settings.YearStop, answer, beginning, end, needReverse);
          break;
        case (SolveFor.Nothing):
          // Projects the current settings once without searching. The GD returned is the final one
          // under END or the lowest one under DURING.
          answer = HetOverTime(false);
          // A negative projected GD becomes -3, which retrieveInformationAboutSolution treats as
          // extinction.
          if (answer < 0) answer = -3;
          retrieveInformationAboutSolution(answer);
          break;
        default:
          // With no case for the target, no messages are written and m_solution is returned
          // unchanged.
          answer = -1;
          break;
      }
      return m_solution;
    }

    /// <summary>
    /// This solves the equations
    /// </summary>
    /// <param name="var">reference to a variable</param>
    /// <param name="min">minimum value of var</param>
    /// <param name="max">maximum value that var can take on</param>
    /// <param name="type">type is either 'i' for integer, or 'd' for decimal number</param>
    /// <param name="reverse">reverse (if stuck at a low value, start high, and mid from high to low)</param>
    /// <returns>returns a double</returns>

    private bool solved;

    /// <summary>
    /// Bisection over [min, max] with inner bounds mintemp and maxtemp. Returns -1 when the
    /// candidate reaches min, -2 when it reaches max, and otherwise the found value; solved records
    /// whether the goal is met there. Example for Interval (integer, reverse, 1 to 100): 50 misses,
    /// so maxtemp=50 and var=25; 25 meets, so mintemp=25 and var=37; this repeats until var is
    /// within tolerance of a bound.
    /// </summary>
    private double solver(SolveFor x, ref double var, double min, double max, string type, bool reverse, bool record)
    {
      
      VarTolerance = SetVarTolerance(x);
      double mintemp;
      double maxtemp;

      mintemp = min;
      maxtemp = max;
      // Starts at the midpoint; an integer search from 1 to 100 starts at 50.5 truncated to 50.
      var = (mintemp + maxtemp) / 2;

      if (type == "i")  var = (int)var;  /*must be an int*/

      double x1 = 0;

      while (true)
      {
        // Each test runs the whole projection with the candidate already written into the
        // settings. With record false, Projection is cleared and left empty.
        x1 = HetOverTime(record);
        
        // At the outer minimum the search stops with -1, and solved reports whether GD there is
        // above the goal.
        if (Math.Abs(var - min) < VarTolerance)
        {
          if ((x1 * 100) > m_Goals.GD)
            solved = true;
          else 
            solved = false;
          return (-1);
        }

        if (Math.Abs(var - max) < VarTolerance)
        {
          if ((x1 * 100) > m_Goals.GD)
            solved = true;
          else 
            solved = false;
          return (-2);
        }

        // The range has shrunk to within tolerance of an inner bound. For integers the answer is
        // the bound last moved by a met goal: maxtemp going forward, mintemp in reverse. Decimals
        // keep the current candidate.
        if ((Math.Abs(var - mintemp) < VarTolerance) || (Math.Abs(var - maxtemp) < VarTolerance))
        {
          if (type == "i")
          {
            if (reverse) var = mintemp; else var = maxtemp;
          }
          solved = true;
          return var;
        }


        // When the goal is missed, the value moves upward (or downward when reversed). Otherwise,
        // an exact hit included, it moves the other way, toward the value that just meets it.
        if ((x1 * 100 < m_Goals.GD) || (x1 == -1))
        {
          if (reverse == false)
          {
            if (var >= max)
            {
              return (-1);
            }
            mintemp = var;
            var = (var + maxtemp) / 2;
          }
          else
          {
            if (var <= min)
            {
              return (-1);
            }
            maxtemp = var;
            var = (var + mintemp) / 2;
          }
          if (type == "i") var = (int)var;
        }
        else if ((x1 * 100 >= m_Goals.GD))
        {
          if (reverse == false)
          {
            if (var <= min)
            {
              return (-2);
            }
            maxtemp = var;
            var = (var + mintemp) / 2;
          }
          else
          {
            if (var >= max)
            {
              return (-2);
            }
            mintemp = var;
            var = (var + maxtemp) / 2;
          }
          if (type == "i") var = (int)var;
        }
        else break;
      }
      solved = true;
      return var;
    }

    /// <summary>
    /// Determines GD for a year based domain
    /// </summary>
    /// <param name="record">Whether or not we should record the values in the solution object</param>
    /// <returns>Returns a value for GD</returns>
    private double HetOverTime(bool record)
    {      
      // Runs year_count from 0 through m_Goals.Years inclusive. Each year it may add founders,
      // clamps N to [MinN, K], applies one year of drift loss to GD and grows N by Lambda. Returns
      // the final GD under END and the lowest GD under DURING.
      double var;
      double newvar, fndrsAdded = 0;
      double fge_required, fge_existing_after;
      double fge_after_fndr_addition, var_after_fndr_addition;
      double gd_after_fge_addition;
      double gd_at_interval;
      double temp;
      bool do_add_fndrs_that_year;
      double for_ne;
      double current_gd;
      // Starts at 1 so the first year's GD always sets the minimum.
      double lowest_gd = 1;

      var = m_Settings.N;
      current_gd = m_Settings.GD;
      SolutionType.info projinfo;
      projinfo = new SolutionType.info();

      // Cleared on every call, including non-recording ones, so after a solver run Projection is
      // empty until a recording run refills it.
      m_solution.Projection.Clear();
      for (int year_count = 0; year_count <= m_Goals.Years; year_count++)
      {
        // A founder year lies between the start and stop years and is a whole number of intervals
        // after the start. For example, start 5, stop 20 and interval 3 give years 5, 8, 11, 14,
        // 17 and 20.
        if ((year_count >= m_Settings.intYearStart) && (year_count <= m_Settings.intYearStop) && (Math.IEEERemainder(((double)year_count - (double)m_Settings.intYearStart), (double)m_Settings.intInterval) == 0))
          do_add_fndrs_that_year = true;
        else do_add_fndrs_that_year = false;

        // GD is converted to founder genome equivalents; GD 0.9 gives 1/(2*0.1) = 5.
        fge_existing_after = fge(current_gd);

        if (m_Goals.Goal == GoalType.DURING)
        {
          for_ne = var * m_Settings.NeN;
          // GD needed now so that, after Interval/T generations of loss, GD still equals the goal.
          // With goal 90, Ne 30, Interval 1 and T 5 this is 0.9 / 0.99664, about 0.9030.
          gd_at_interval = m_Goals.GD / 100 / Math.Pow((1 - (1 / (2 * for_ne))), m_Settings.Interval / m_Settings.T);
          fge_required = fge(gd_at_interval);

          if (do_add_fndrs_that_year == true)
          {
            if (m_Settings.solvefor != SolveFor.FndrsPerEvent)
              fndrsAdded = (m_Settings.FndrsPerEvent * m_Settings.FGEperFndr);
            else
            { //this adds just enough founders to meet goals during, but less than MaxFndAdd
              // When solving for founders per event, only the shortfall in founder genome
              // equivalents is added, capped at FndrsPerEvent * FGEperFndr. With no shortfall,
              // none are added.
              if (fge_required > fge_existing_after)
                fndrsAdded = Math.Min((fge_required - fge_existing_after), m_Settings.FndrsPerEvent * m_Settings.FGEperFndr);
              else fndrsAdded = 0;
            }
          }
          else fndrsAdded = 0;
        }
        else
        {
          // Under END, every founder year adds the full FndrsPerEvent * FGEperFndr.
          if (do_add_fndrs_that_year == true)
            fndrsAdded = m_Settings.FndrsPerEvent * m_Settings.FGEperFndr;
          else fndrsAdded = 0;
        }
        // fndrsAdded is in founder genome equivalents, so dividing by FGEperFndr gives the founder
        // count (0.8 / 0.4 = 2). NperFndr then turns that count into individuals added to N.
        fge_after_fndr_addition = fndrsAdded / m_Settings.FGEperFndr;
        var_after_fndr_addition = fge_after_fndr_addition * m_Settings.NperFndr;
        // Adding founders can lift N to at most K and never below MinN.
        newvar = Math.Min(var + var_after_fndr_addition, m_Settings.K);
        newvar = Math.Max(newvar, m_Settings.MinN);
        for_ne = m_Settings.NeN;
        // Founder genome equivalents add, so GD after the addition is the sum converted back: 5 +
        // 0.8 = 5.8 gives 1 - 1/11.6, about 0.9138.
        gd_after_fge_addition = fge_existing_after + fndrsAdded;
        gd_at_interval = gd(gd_after_fge_addition);
        // Ne is the clamped N times NeN, and 1/T generations pass per year. With N 100, NeN 0.3
        // and T 5, GD 0.9138 falls to about 0.9107.
        temp = Loss(gd_at_interval, (newvar * m_Settings.NeN), (1 / m_Settings.T)); //T=TE in discrete time
        double varnew;
        // Next year's N is this year's clamped N times Lambda, kept within [MinN, K].
        varnew = Math.Max(Math.Min(newvar * m_Settings.Lambda, m_Settings.K), m_Settings.MinN);

        // Each entry holds N and GD at the start of the year, before founders and loss, plus the
        // number of founders added that year.
        if (record == true)
        {
          projinfo.year = year_count;
          projinfo.N = var;
          projinfo.fndrsAdded = fge_after_fndr_addition;
          projinfo.GD = current_gd;
          m_solution.Projection.Add(projinfo);
        }
        
        // Taken before the break below, so the minimum includes the goal year itself.
        lowest_gd = Math.Min(current_gd, lowest_gd);
        var = varnew;
        // The loop stops before applying the last year's loss. END therefore returns GD at the
        // start of the goal year, which is also the last recorded value.
        if (year_count == m_Goals.Years) break;
        current_gd = temp;

      }
      
      if (m_Goals.Goal != GoalType.END) return lowest_gd;
      
      return current_gd;
    }

    /// <summary>
    /// Turns a solver result into messages. It first applies edge codes and reruns the projection
    /// with recording. Under DURING it hands off to getDuringSolutionMessages. Under END it
    /// compares the final GD with the goal, within 0.001 percentage points, to pick "not possible",
    /// "can exceed" or the formatted found value.
    /// </summary>
    private void retrieveInformationAboutSolution(ref double var, double answer, double min, double max, bool reverse)
    {
      double d = 0;
      double temp = 0;

      if (answer == -3)
      {
        populationExtinct();
        return;
      }

      // The edge codes put the search variable at that outer bound. Writing through ref changes
      // the settings field, so the rerun below uses it.
      if (answer == -1)
      {
        var = min; //already at min
      }
      if (answer == -2)
      {
        var = max; //already at max
      }
      // This rerun records the final value's trajectory. The code below indexes Projection[0]
      // through Projection[Years], which non-recording solver runs leave empty.
      if (m_Goals.Goal == GoalType.END) 
      {
        d = HetOverTime(true);
      }
      else
      {
        temp = HetOverTime(true);
      }
      // Final GD as a percentage. Under DURING d stays 0, but that path returns before d2 is used.
      double d2 = d * 100;

      if (m_Goals.Goal == GoalType.DURING)
      {
        getDuringSolutionMessages(temp, var);
        return;
      }

      // Under END, if Lambda stopped at its lower bound, K is searched as an integer from 1 to
      // 5000 and Lambda is set to K / N. d2 was computed before this search, so the messages below
      // describe the earlier projection.
      if (m_Settings.solvefor == SolveFor.Lambda && answer == -1)
      {
        answer = solver(SolveFor.K, ref m_Settings.K, 1, 5000, "i", false, true);
        if (answer < 0) answer = m_Settings.K;
        m_Settings.Lambda = answer / m_Settings.N;
      }

      if (!solved && d2 < m_Goals.GD - (GDtolerance * 100))
      {
        m_solution.MessageOne = StringLibrary.LookupValueFromKey("Goal not possible - Can maintain only") + " " + d2.ToString("00.0") + "%.";

        bool ExceedsAtBeginning;

        // Decides which follow-up message applies: either the goal is met at year 0 and later
        // lost, or it is missed at first and possibly reached later.
        if (m_solution.Projection[0].GD * 100 >= m_Goals.GD) 
          ExceedsAtBeginning = true; 
        else ExceedsAtBeginning = false;

        bool ExceedsDuringProjection = false;
        int count_of_exceed_years = 0;

        for (int i = 0; i <= m_Goals.Years; i++)
        {
          if (ExceedsAtBeginning == true && m_solution.Projection[i].GD * 100 < m_Goals.GD)
          {
            // i - 1 is the last year still at or above the goal; dropping below in year 40 gives
            // 39.
            m_solution.MaintainGoalForThisLong = i - 1;
            break;
          }

          // Counts every year at or above the goal, not only consecutive ones.
          if (ExceedsAtBeginning == false && m_solution.Projection[i].GD * 100 >= m_Goals.GD)
          {
            ExceedsDuringProjection = true;
            count_of_exceed_years++;
          }
        }
        if (ExceedsAtBeginning == true) //goal can be achieved only for a few years
          m_solution.MessageTwo = StringLibrary.LookupValueFromKey("Can maintain") + " " + m_Goals.GD.ToString("00.0") + StringLibrary.LookupValueFromKey("% for only") + " " + m_solution.MaintainGoalForThisLong.ToString("0") + " " + StringLibrary.LookupValueFromKey("years");
        if (ExceedsDuringProjection == true)
          m_solution.MessageTwo = StringLibrary.LookupValueFromKey("Can reach") + " " + m_Goals.GD.ToString("00.0") + StringLibrary.LookupValueFromKey("% for only") + " " + (count_of_exceed_years).ToString() + " " + StringLibrary.LookupValueFromKey("years total");
      
      }
      else if (d2 > m_Goals.GD + (GDtolerance * 100))
      {
        m_solution.MessageOne = StringLibrary.LookupValueFromKey("You can exceed goals and maintain") + " " + d2.ToString("0.0") + "%";
        double orig_years = m_Goals.Years;
        // Searches the horizon itself. m_Goals.Years is passed by ref as an integer, reversed from
        // the current horizon up to 10000, with K's tolerance of 0.5. HetOverTime loops to the
        // year being tried, so Years is restored after the search, but Projection keeps the last
        // horizon tried.
        answer = solver(SolveFor.K, ref m_Goals.Years, m_Goals.Years, 10000, "i", true, true);
        // An edge code is replaced by the horizon the search left in m_Goals.Years, read before it
        // is restored.
        if (answer < 0) answer = m_Goals.Years;
        m_Goals.Years = orig_years;
        m_solution.MessageTwo = StringLibrary.LookupValueFromKey("You can maintain over") + " " + m_Goals.GD.ToString("0.0") + StringLibrary.LookupValueFromKey("% for up to") + " " + answer.ToString("0") + " " + StringLibrary.LookupValueFromKey("years");
      }
      else //solution found
      {
        string temp1 = "";
        switch (m_Settings.solvefor)
        {
          case (SolveFor.CurrentGD):
            // var is a fraction here and is shown as a percentage, e.g. 0.85 becomes 85.00.
            double initialGDPercent = var * 100.0;
            if (var < m_Settings.GD)
              temp1 = temp1 +StringLibrary.LookupValueFromKey("Initial GD needs only be") + " " + initialGDPercent.ToString("00.00") + "%";
            else
              temp1 = initialGDPercent.ToString("00.00");
            break;
          case (SolveFor.FGEperFndr):
            temp1 = m_Settings.FGEperFndr.ToString("0.00");
            break;
          case (SolveFor.FndrsPerEvent):
            temp1 = m_Settings.FndrsPerEvent.ToString("0.00");
            break;
          case (SolveFor.Interval):
            temp1 = m_Settings.Interval.ToString();
            break;
          case (SolveFor.K):
            // Prefixed with a note only when the found size is below the current N.
            if (var < m_Settings.N)
              temp1 = StringLibrary.LookupValueFromKey("You only need a population size of") + " " + var.ToString("0");
            else
              temp1 = var.ToString("0");
            break;
          case (SolveFor.Lambda):
            if (var < m_Settings.Lambda)
              temp1 = StringLibrary.LookupValueFromKey("Lambda can be as low as") + " " + var.ToString("0.0000");
            temp1 = var.ToString("0.0000"); 
            break;
          case (SolveFor.NeN):
            if (var < m_Settings.NeN)
              temp1 = StringLibrary.LookupValueFromKey("Ne/N Ratio can be as low as") + " " + var.ToString("0.00");
            temp1 = var.ToString("0.00");
            break;
          case (SolveFor.T):
            temp1 = var.ToString("0.0");
            break;
          case (SolveFor.YearStart):
            temp1 = var.ToString();
            break;
          case (SolveFor.YearStop):
            temp1 = var.ToString();
            break;
          default:
            temp1 = var.ToString();
            break;
        }

        m_solution.MessageOne = temp1;
        m_solution.MessageTwo = "";
      }
    }

    /// <summary>
    /// Used for SolveFor.Nothing. answer here is a projected GD or -3, never -1 or -2, so the zero
    /// passed as the variable and both bounds is never applied.
    /// </summary>
    private void retrieveInformationAboutSolution (double answer) 
    {
      double temp = 0;
      retrieveInformationAboutSolution(ref temp, answer, temp, temp, false);
    }

    private void populationExtinct()
    {
      // Reruns the projection with recording so Projection has entries to report. The year shown
      // is the number of recorded entries, and the GD is the last entry's.
      HetOverTime(true);
      double d = m_solution.Projection[m_solution.Projection.Count - 1].GD * 100;
      m_solution.MessageOne = StringLibrary.LookupValueFromKey("Population went extinct in year") + " " + m_solution.Projection.Count.ToString();
      m_solution.MessageTwo = StringLibrary.LookupValueFromKey("At that time gene diversity was") + " " + d.ToString("0.0") + "%";
    }

    /// <summary>
    /// minH is the lowest GD over the projection and var the searched value. Both messages are
    /// rebuilt from the Projection the caller just recorded.
    /// </summary>
    private void getDuringSolutionMessages(double minH, double var)
    {
      double gg = m_Goals.GD;

      if (!solved)
      {
        m_solution.MessageOne = StringLibrary.LookupValueFromKey("Goals can not be met with these conditions");
        int counter = 0;
        
        // Counts every year whose start-of-year GD meets the goal.
        for (int i = 0; i <= m_Goals.Years; i++)
        {
          if (100 * m_solution.Projection[i].GD >= m_Goals.GD) counter++;
        }
        
        if (counter == 0)
          m_solution.MessageTwo = StringLibrary.LookupValueFromKey("Goal of") + " " + gg.ToString("00.0") + StringLibrary.LookupValueFromKey("% GD is never met");
        else
          m_solution.MessageTwo = StringLibrary.LookupValueFromKey("Goal of") + " " + gg.ToString("00.0") + StringLibrary.LookupValueFromKey("% GD is met in only") + " " + counter.ToString("0") + " " + StringLibrary.LookupValueFromKey("years");

        return;
      }
      else
      {
        string temp;
        // The number format follows the target: whole numbers for sizes and years, two decimals
        // for ratios, and four for the rest.
        switch (m_Settings.solvefor)
        {
          case (SolveFor.K):
          case (SolveFor.YearStart):
          case (SolveFor.YearStop):
          case (SolveFor.Interval):
            temp = "0";
            break;
          case (SolveFor.FGEperFndr):
          case (SolveFor.FndrsPerEvent):
          case (SolveFor.NeN):
          case (SolveFor.T):
            temp = "0.00";
            break;
          default:
            temp = "0.0000";
            break;
        }
        m_solution.MessageOne = var.ToString(temp);
        
        double minGDPercent = minH * 100;
        m_solution.MessageTwo = StringLibrary.LookupValueFromKey("Minimum gene diversity reached was") + " " + minGDPercent.ToString("00.0") + "%";
      }      
    }

    /// <summary>
    /// Convergence tolerance in each target's units. K's 0.5 is half an individual, and the horizon
    /// search in retrieveInformationAboutSolution uses it too through SolveFor.K.
    /// </summary>
    private double SetVarTolerance(SolveFor x)
    {
      switch (x)
      {
        case (SolveFor.CurrentGD):
          return 0.000001;
        case (SolveFor.CurrentN):
          return 0.01;
        case (SolveFor.FGEperFndr):
          return 0.001;
        case (SolveFor.FndrsPerEvent):
          return 0.0001;
        case (SolveFor.Interval):
          return 0.01;
        case (SolveFor.K):
          return 0.5;
        case (SolveFor.Lambda):
          return 0.00001;
        case (SolveFor.NeN):
          return 0.0001;
        case (SolveFor.T):
          return 0.001;
        case (SolveFor.YearStart):
          return 0.01;
        case (SolveFor.YearStop):
          return 0.01;
        default:
          return 0.001;
      }
    }

    /// <summary>
    /// Drift loss h * (1 - 1/(2 ne))^t. The base is clamped at 0 so an ne below 0.5 gives 0 rather
    /// than a negative base.
    /// </summary>
    private double Loss(double h, double ne, double t)
    {
      double veryslightloss = Math.Max(0, 1 - 1 / (double)(2 * ne));
      h = h * Math.Pow(veryslightloss, t);
      return h;
    }

    /// <summary>
    /// Inverse of gd below: GD 0.9 gives 5 founder genome equivalents, and GD above 1 is clamped to
    /// 0.
    /// </summary>
    private double fge(double gd)  //fndr genome equivalents
    {
      return Math.Max(0, 1 / (2 * (1 - gd)));
    }

    /// <summary>
    /// 1 - 1/(2 fge): 5 gives 0.9. Any fge of 0.5 or less gives 0 or below, which is clamped to 0.
    /// </summary>
    private double gd(double fge)  //returns gene diversity from fge
    {
      return Math.Max(0, (1 - 1 / (double)(2 * fge)));
    }

    /// <summary>
    /// Installs fresh copies so later edits leave the defaults untouched, then recomputes.
    /// UpdateScenario fills m_solution in place, so Solution reflects the reset without using the
    /// return value.
    /// </summary>
    public void ResetToDefaults()
    {
      m_Goals = m_DefaultGoals.CopyTo();
      m_Settings = m_DefaultSettings.CopyTo();      
      UpdateScenario();
    }

    public void WriteSettingsToFile()
    {
      // Written to the population's working folder, which ReadSettingsFromFile reads back.
      string goalsSettingsFile = m_pop.WorkingFolder + "Goals.Settings";
      System.IO.TextWriter fileavailable = new System.IO.StreamWriter(goalsSettingsFile);
      // GetFields returns the public fields only, so the int views of the year and interval
      // properties are not written.
      FieldInfo[] myFields = typeof(Settings).GetFields();  //settings fits a Demography.DemographicAssumptionsClass
      string Fields = "";
      try
      {
        foreach (FieldInfo field in myFields)
        {
          // One Name:value line per field. The enum field solvefor is written by its name.
          Fields = field.Name + ":" + field.GetValue(m_Settings).ToString();
          fileavailable.WriteLine(Fields);
        }
        fileavailable.Close();
      }
      catch
      {
        // Any failure deletes the partly written file and shows a warning instead of throwing.
        if (System.IO.File.Exists(goalsSettingsFile))
          System.IO.File.Delete(goalsSettingsFile);
        PMxWarning wrn = new PMxWarning("Goals Settings not saved");
        wrn.DisplayMessage();
      }
    }

    /// <summary>
    /// Reads Name:value lines back into m_Settings by reflection, line by line. It does not run
    /// UpdateScenario, so Solution keeps describing the previous settings until it is called.
    /// </summary>
    public void ReadSettingsFromFile()
    {
      System.IO.StreamReader fileavailable;
      char token = ':';
      string FieldName = "";
      string FieldValue = "";

      try
      {
        // This reads from m_pop.WorkingFolder, where the settings are written. Any exception on the
        // outer level is ignored.
        fileavailable = new System.IO.StreamReader(m_pop.WorkingFolder + "Goals.Settings");

        string[] variableList = System.IO.File.ReadAllLines(m_pop.WorkingFolder + "Goals.Settings");   //makes an array of each line

        foreach (string eachvariableItem in variableList)   //for each line
        {
          try
          {
            // Only the text before the first and second ':' is used. A line without ':' throws
            // when StringArray[1] is read and is skipped by the inner catch.
            string[] StringArray = eachvariableItem.Split(new char[] { token });  //15 lines
            FieldName = StringArray[0];
            FieldValue = StringArray[1];
            FieldInfo myInfo = typeof(Settings).GetField(FieldName);  //settings
            if (myInfo != null)
            {
              // Chooses the conversion by the field's type name. Since the fields of Settings are
              // Double or the SolveFor enum, the Double case handles the numbers.
              switch (myInfo.FieldType.Name)
              {
                case "Int32":
                  myInfo.SetValue(m_Settings, Convert.ToInt32(FieldValue));
                  break;
                case "Double":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "String":
                  myInfo.SetValue(m_Settings, FieldValue.ToString());
                  break;
                case "Boolean":
                  myInfo.SetValue(m_Settings, Convert.ToBoolean(FieldValue));
                  break;
                case "T":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "Lambda":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "N":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "Ne":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "NeN":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "GD":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "MaxN":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "MinN":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "FndrsPerEvent":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "YearEnd":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "Interval":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "FGEperFndr":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;
                case "NperFndr":
                  myInfo.SetValue(m_Settings, Convert.ToDouble(FieldValue));
                  break;

                // The SolveFor field lands here and throws, so solvefor is never read back from
                // the file.
                default:
                  throw new Exception();
              }
            }
          }
          catch
          {
            // The lines were already loaded by ReadAllLines, so the loop goes on after the reader
            // is closed.
            fileavailable.Close();
          }
        } fileavailable.Close();
      }
      catch { }
    }
  }

  /// <summary>
  /// Plain data bag for the scenario inputs. HetOverTime reads it, solver writes into it by ref,
  /// and it is saved and restored field by field.
  /// </summary>
  public class Settings
  {
    public double T;
    public double Lambda;
    public double N;
    public double Ne;
    public double NeN;
    public double GD;
    public double MaxN;
    public double MinN;
    public double K;
    public double FndrsPerEvent; //i.e. per generation
    
    public double YearStart;
    public double YearStop;
    public double Interval;

    public double FGEperFndr;
    public double NperFndr;
    

    /// <summary>
    /// Truncating integer views used by the projection; a YearStart of 2.7 is read as 2.
    /// </summary>
    public int intYearStart { get { return (int)YearStart; } set { YearStart = value; } }
    public int intYearStop { get { return (int)YearStop; } set { YearStop = value; } }
    public int intInterval { get { return (int)Interval; } set { Interval = value; } }

    public ScenarioType.SolveFor solvefor;

    /// <summary>
    /// Returns a new instance with the field values copied, so edits to the copy leave this one
    /// unchanged.
    /// </summary>
    public Settings CopyTo()
    {
      Settings s = new Settings();
      s.T = T;
      s.FGEperFndr = FGEperFndr;
      s.FndrsPerEvent = FndrsPerEvent;
      s.GD = GD;
      s.Interval = Interval;
      s.K = K;
      s.Lambda = Lambda;
      s.MaxN = MaxN;
      s.N = N;
      s.Ne = Ne;
      s.NeN = NeN;
      s.NperFndr = NperFndr;
      s.solvefor = solvefor;
      s.YearStart = YearStart;
      s.YearStop = YearStop;
      return s;
    }

    /// <summary>
    /// Fixed values used in test mode and when no demography is given. FndrsPerEvent 0 means no
    /// founders are added.
    /// </summary>
    public void SetTestSettings()
    {
      T = 5;
      Lambda = 1.2;
      N = 100;
      NeN = 0.3;
      Ne = 30;
      GD = .92;
      MaxN = 200;
      K = 200;
      FndrsPerEvent = 0; //Max allowable
      YearStart = 1;
      YearStop = 100;
      FGEperFndr = 0.4;
      NperFndr = 0.5;
      Interval = 1;
    }



  }

  /// <summary>
  /// Result of one UpdateScenario run. It holds the recorded yearly projection and two display
  /// messages.
  /// </summary>
  public class SolutionType
  {
    /// <summary>
    /// One recorded year: N and GD at the start of the year, and the number of founders added that
    /// year.
    /// </summary>
    public struct info
    {
      public int year;
      public double GD;
      public double fndrsAdded;
      public double N;
    }

    /// <summary>
    /// Cleared by every HetOverTime call and filled only when it records, so its contents belong to
    /// the most recent recording run.
    /// </summary>
    private List<info> m_projection = new List<info>();
    public List<info> Projection
    {
      get { return m_projection; }
      set { m_projection = value; }
    }

    public string MessageOne = "";
    public string MessageTwo = "";

    private double m_CanMaintainOnly;
    public double CanMaintainOnly
    {
      get { return m_CanMaintainOnly; }
      set { m_CanMaintainOnly = value; }
    }

    private double m_MaintainGoalforThisLong;
    public double MaintainGoalForThisLong
    {
      get { return m_MaintainGoalforThisLong; }
      set { m_MaintainGoalforThisLong = value; }
    }

    public SolutionType(double t)
    {
    }
  }
}
