/*
 * Keeps genetic statistics for an Individual marked as a founder, with one slot per
 * ProbAssumptions value, so callers pick which set of results to read or write by passing that
 * assumption to the matching Get and Set pair.
 */
namespace PMxCoreData
{
	public class Founder : Individual
	{
	    /// <summary>
	    /// Each array has three slots and is indexed by casting the ProbAssumptions argument to
	    /// int, so a value outside 0 to 2 throws IndexOutOfRangeException; slots never set read as
	    /// 0.
	    /// </summary>
	    private double[] m_KRepresentation = new double[3];	// double for each of Geer, PopLink, PMx
	    private double[] m_KContribution = new double[3];
	    private double[] m_Descendants = new double[3];
	    private double[] m_Retention = new double[3];
	    private double[] m_PotRetention = new double[3];

	    public Founder()
	    {
			Founder = true;
	    }

	    /// <summary>
	    /// A founder counts as potential when it is alive and has no descendants under the given
	    /// assumption; the stored double is compared to exactly 0.
	    /// </summary>
	    public bool IsPotential(ProbAssumptions pA)
	    {
		    return (Alive == true && m_Descendants[(int)pA] == 0);
	    }
	
	    public double GetKRepresentation(ProbAssumptions pA)
	    {
		    return m_KRepresentation[(int)pA];
	    }
	
	    public void SetKRepresentation(ProbAssumptions pA, double d)
	    {
		    m_KRepresentation[(int)pA] = d;
	    }
	
	    public double GetKContribution(ProbAssumptions pA)
	    {
		    return m_KContribution[(int)pA];
	    }
	
	    public void SetKContribution(ProbAssumptions pA, double d)
	    {
		    m_KContribution[(int)pA] = d;
	    }
	    
	    public double GetRetention(ProbAssumptions pA)
	    {
		    return m_Retention[(int)pA];
	    }
	
	    public void SetRetention(ProbAssumptions pA, double d)
	    {
		    m_Retention[(int)pA] = d;
	    }
	
	    public double GetPotentialRetention(ProbAssumptions pA)
	    {
		    return m_PotRetention[(int)pA];
	    }
	
	    public void SetPotRetention(ProbAssumptions pA, double d)
	    {
		    m_PotRetention[(int)pA] = d;
	    }
	
	    public double GetDescendants(ProbAssumptions pA)
	    {
		    return m_Descendants[(int)pA];
	    }
	
	    public void SetDescendants(ProbAssumptions pA, double d)
	    {
		    m_Descendants[(int)pA] = d;
	    }

	    /// <summary>
	    /// The _Graph accessors only forward to the matching getters, giving graphing code a
	    /// parallel set of names.
	    /// </summary>
	    public double _GraphGetRepresentation(ProbAssumptions prA)
	    {
		    return GetKRepresentation(prA);
	    }

	    public double _GraphGetContribution(ProbAssumptions prA)
	    {
		    return GetKContribution(prA);
	    }

	    public double _GraphGetRetention(ProbAssumptions prA)
	    {
		    return GetRetention(prA);
	    }

	    public double _GraphGetPotentialRetention(ProbAssumptions prA)
	    {
		    return GetPotentialRetention(prA);
	    }

	    public double _GraphGetDescendants(ProbAssumptions prA)
	    {
		    return GetDescendants(prA);
	    }
	}
}
