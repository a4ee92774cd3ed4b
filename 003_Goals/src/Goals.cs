/*
 * Holds one gene-diversity goal (target GD, horizon in years, and whether it applies at the end or
 * throughout), and CopyTo returns an independent duplicate.
 */
namespace Goals
{
  public class Goals
  {
    public double Years;
    public double GD;
    public ScenarioType.GoalType Goal;

    public Goals()
    {
      GD = 0.90;
      Years = 100;
      Goal = ScenarioType.GoalType.END;      
    }

    public Goals CopyTo()
    {
      Goals g = new Goals();
      g.GD = GD;
      g.Goal = Goal;
      g.Years = Years;
      return g;
    }
  }
}
