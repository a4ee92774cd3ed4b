using System;
using PMxCoreData;
using Genetics;

namespace MateRxApp
{
	/// <summary>
	/// DataType for each MSI calculated
	/// </summary>
	public class MSIType: Pair,IComparable<MSIType>
	{
		private double m_MSIDynamic;
		private double m_gv_diffDynamic;
		private double m_delta_gdDynamic;
		private bool m_NoWay;
		private double m_gv_sireDynamic;
		private double m_gv_damDynamic;
		private string keySireDam;
		private double m_gv_Offspring;
		private double m_kinship;
		public bool InvolvesPotFndr;
	
		#region Properties
		/// <summary>
		/// Display form of the MSI: values of 7 or more become "-", and when InvolvesPotFndr is
		/// set, values 4 to 6 are capped at "3.5".
		/// </summary>
		public string _MSI
		{
			get
			{
				if (MSI < 7)
				{
					if (InvolvesPotFndr && MSI >= 4)
					{
						return "3.5";
					}
					return MSI.ToString();
				}
				return "-";
			}
		}

		/// <summary>
		/// This is an integer representation of the MSI.
		/// </summary>
		public int MSI
		{
			get
			{
				// The cast truncates toward zero, so an MSIe of 3.9 reads as MSI 3.
				return (int) m_MSIDynamic;
			}
			set
			{
				// This writes only the active value; GeneticValueTypeChange later overwrites it
				// from m_msi, which nothing shown fills.
				m_MSIDynamic = value;
			}
		}		

		public double MSIe
		{
			get
			{
				return m_MSIDynamic;	// Double representation of MSI
			}
			set
			{
				m_MSIDynamic = value;
			}
		}

		/// <summary>
		/// Genetic Value Difference Between the two individuals
		/// </summary>
		public double GV_Diff
		{
			get
			{
				return m_gv_diffDynamic;
			}
			set
			{
				m_gv_diffDynamic = value;
			}
		}
		
		/// <summary>
		/// Delta gd or Gene Diversity Change for this pairing
		/// </summary>
		public double Delta_gd
		{
			get
			{
				return m_delta_gdDynamic;
			}
			set
			{
				m_delta_gdDynamic = value;
			}
		}

		/// <summary>
		/// True if one of the parents has unknown ancestry 
		/// Or individual is unknown sex and UNK_INDIV_MSI is CONVERT_TO_GUESS_M_AND_F and
		/// no known M or F is close enough.
		/// </summary>
		public bool NoWay
		{
			get
			{
				return m_NoWay;
			}
			set
			{
				m_NoWay = value;
			}
		}

		/// <summary>
		/// The value of the sire, either Genetic Value or Gene Value, depending on the type of MSITable created
		/// </summary>
		public double GV_sire
		{
			get
			{
				return m_gv_sireDynamic;
			}
			set
			{
				m_gv_sireDynamic = value;
			}
		}

		/// <summary>
		/// The value of the dam, either Genetic Value or Gene Value, depending on the type of MSITable created
		/// </summary>
		public double GV_dam
		{
			get
			{
				return m_gv_damDynamic;
			}
			set
			{
				m_gv_damDynamic = value;
			}
		}

		/// <summary>
		/// integer array of rank values [undesirable][meandam][meansire]
		/// </summary>
		public int[] Rank
		{
			get
			{
				return m_rank;
			}
			set
			{
				m_rank = value;
			}
		}
		
		/// <summary>
		/// Sire and Dam ID's with a / in between.  Used as a way of looking up MSI values and for sorting. 
		/// </summary>
		public string SireDamKey
		{
			// Built as male.ID + "/" + female.ID, so sire 12 and dam 40 give "12/40"; this is
			// compared as text, where "12/40" sorts before "2/5".
			get
			{
				return keySireDam;
			}
		}

		/// <summary>
		/// Rank values in string format
		/// </summary>
		public string RanksString
		{
			get
			{
				return m_rank[0].ToString()+"  "+m_rank[1].ToString()+"  "+m_rank[2].ToString();
			}
		}

		/// <summary>
		/// Returns a -1,0 or 1 for sorting by sire-dam pair.
		/// </summary>
		/// <param name="otherPair"></param>
		/// <returns></returns>
		public int CompareTo(MSIType otherPair)
		{
			// Ordinal text comparison of SireDamKey, not numeric ID order; otherPair must not be
			// null.
			return this.SireDamKey.CompareTo(otherPair.SireDamKey);
		}
		#endregion
		/// <summary>
		/// Index 0 holds the Mean_Kinship form and index 1 the other form; GeneticValueTypeChange
		/// copies one set into the matching *Dynamic fields.
		/// </summary>
		private double[] m_msi = new double[2];
		private double[] m_gv_diff = new double[2];
		private double[] m_delta_gd = new double[2];
		private bool[] m_No_Way = new bool[2];
		private double[] m_gv_sire = new double[2];
		private double[] m_gv_dam = new double[2];
		/// <summary>
		/// Rank slots are [undesirable][meandam][meansire]; RanksString reads all three, so the
		/// array must keep length 3.
		/// </summary>
		private int[] m_rank = new int[3];
		private double[] m_gvOffspring = new double[2];
		
		public double GVOffspring
		{
			get
			{
				return m_gv_Offspring;
			}
		}

		/// <summary>
		/// The kinship value between the individuals
		/// </summary>
		public double Kinship
		{
			get
			{
				return m_kinship;
			}
		}

		/// <summary>
		/// MSI Constructor. Pass Two individuals along with a population object of type Population.
		/// </summary>
		/// <param name="m_pop"></param>
		/// <param name="male"></param>
		/// <param name="female"></param>
		/// <param name="gvt"></param>
		/// <param name="diffMethod"></param>
		public MSIType(Population m_pop,Individual male,Individual female,
			MateRxEnums.GeneticValueType gvt,MateRxEnums.gv_diff_method diffMethod)
		{
			this.Sire = male;
			this.Dam = female;
			// TestPair runs first, and the later reads of GeneDiversityDelta, GeneValueDelta,
			// GeneDiversityTest and GeneValueTest take their values from that call, so this order
			// must stay.
			this.F = m_pop.TestPair(male,female);
			// Mean of the two parents' known-ancestry shares, for example 0.8 and 0.6 give 0.7.
			this.Known = ((male.AnalyticKnown + female.AnalyticKnown)/2.0);
			m_delta_gd[0] = m_pop.GeneDiversityDelta; // delta gd for this pairing
			m_delta_gd[1] = m_pop.GeneValueDelta; // delta gene value for this pairing
			if (diffMethod == MateRxEnums.gv_diff_method.AbsoluteDiffs)
			{
				m_gv_diff[0] = Math.Abs(male.MKDynamic - female.MKDynamic);
				m_gv_diff[1] = Math.Abs(male.KVDynamic - female.KVDynamic);
			}
			else
			{
				// In rank mode both slots hold the same balanced-rank difference, so switching the
				// value type does not change GV_Diff.
				m_gv_diff[0] = m_gv_diff[1] = Math.Abs(male.GVBalancedRank - female.GVBalancedRank);
			}
			m_gv_sire[0] = male.MKDynamic;
			m_gv_sire[1] = male.KVDynamic;
			m_gv_dam[0] = female.MKDynamic;
			m_gv_dam[1] = female.KVDynamic;
			keySireDam = male.ID + "/" + female.ID;
			m_gvOffspring[0] = m_pop.GeneDiversityTest; // gd of this pairing
			m_gvOffspring[1] = m_pop.GeneValueTest; // gene value of this pairing
			m_kinship = m_pop.GetKinship(male,female);
			// A parent with exactly zero known ancestry marks the pairing NoWay; any nonzero
			// share, however small, does not.
			if (male.AnalyticKnown == 0.0 || female.AnalyticKnown == 0.0)
			{
				m_NoWay = true;
			}
			else
			{
				m_NoWay = false;
			}
			// This must come last so the *Dynamic fields reflect the arrays filled above.
			this.GeneticValueTypeChange(gvt);
		}
		
		/// <summary>
		/// For the MST Method we need to calculate using the MST_type.  
		/// This function switches all the important variables to the correct gv_method
		/// </summary>
		public void GeneticValueTypeChange(MateRxEnums.GeneticValueType gvt)
		{
			int index;
			// Any value other than Mean_Kinship selects index 1.
			if (gvt == MateRxEnums.GeneticValueType.Mean_Kinship)
			{
				index = 0;
			}
			else
			{
				index = 1;
			}
			this.m_MSIDynamic = m_msi[index];
			this.m_gv_diffDynamic = m_gv_diff[index];
			this.m_delta_gdDynamic = m_delta_gd[index];
			this.m_gv_sireDynamic = m_gv_sire[index];
			this.m_gv_damDynamic = m_gv_dam[index];
			// m_NoWay, Rank, F, Known and kinship have one value each and are not switched here.
			this.m_gv_Offspring = m_gvOffspring[index];
		}
	}
}
