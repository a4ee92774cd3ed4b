/*
 * Part of Population that publishes yearly, current, dynamic and test genetic statistics, handles
 * changes to kinship weighting and parentage assumptions, and parses pedigree files and move
 * records. Every setter that affects results only stores its value until m_KinshipMatrix exists;
 * after that it starts the recalculation its value needs. Changes to the matrix set or weights
 * rebuild through FillMatrixList then CalcKinshipMatrices, some weight and flag changes call
 * ReCalcPopGen, and assumption or iteration changes call ResetCurrentVars. Both pedigree readers
 * first gather the non-blank lines, then set column positions with readFieldPlaces, then hand each
 * record to readAnim. readAnim returns the index of the last line it used, and the reading loop
 * goes on from there.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;

namespace Genetics
{
    //	Population: Reads in a pedigree file and contains the members that support the genetic/demographic
    //				calculations
	
	public partial class Population
	{
        #region GetYrPops
        /// <summary>
        /// An argument below m_AnnualPops.Count is used directly as a list index. A larger value is
        /// passed to GetAnnualPop, and a negative result from that gives 0 instead of an exception.
        /// The other Yr getters below follow the same lookup.
        /// </summary>
        public double GetGeneDiversityYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return m_AnnualPops[i].GeneDiversity;
            int n = GetAnnualPop(i);
            if (n < 0)
                return 0;
            return m_AnnualPops[n].GeneDiversity;
        }

		public double GetNumLivingDescendantsYr(int i)
		{
			if (i < m_AnnualPops.Count)
				return m_AnnualPops[i].NumLivingDescendants;
			int n = GetAnnualPop(i);
			if (n < 0)
				return 0;
			return m_AnnualPops[n].NumLivingDescendants;
		}

		public double GetGeneValueYr(int i)
		{
			if (i < m_AnnualPops.Count)
				return m_AnnualPops[i].GeneValue;
			int n = GetAnnualPop(i);
			if (n < 0)
				return 0;
			return m_AnnualPops[n].GeneValue;
		}

		public double GetMeanInbreedingYr(int i)
		{
			if (i < m_AnnualPops.Count)
				return m_AnnualPops[i].MeanInbreeding;
			int n = GetAnnualPop(i);
			if (n < 0)
				return 0;
			return m_AnnualPops[n].MeanInbreeding;
		}

		/// <summary>
		/// Founder genome equivalents are 1 / (ploidy × (1 − gene diversity)). For example, ploidy
		/// 2 and diversity 0.95 give 1 / (2 × 0.05) = 10. A diversity of exactly 1 gives positive
		/// infinity, because double division does not throw.
		/// </summary>
		public double GetFounderGenomeEquivalentsYr(int i)
        {
            if (i < m_AnnualPops.Count)
                return 1.0 / (popPloidy * (1 - m_AnnualPops[i].GeneDiversity));
            
			int n = GetAnnualPop(i);
            if (n < 0)
                return 0;
            return 1.0 / (popPloidy * (1 - m_AnnualPops[n].GeneDiversity));
        }

        /// <summary>
        /// Each _Graph wrapper has the same (Population, year) → double shape, so a single delegate
        /// type can select any yearly statistic.
        /// </summary>
        public static double _GraphGetCertainty(Population p, int year)
        {
            return p.GetCertaintyYr(year);
        }

        public static double _GraphGetCertain(Population p, int year)
        {
            return p.GetCertainYr(year);
        }

        public static double _GraphGetFGE(Population p, int year)
        {
            return p.GetFounderGenomeEquivalentsYr(year);
        }

        public static double _GraphGetGeneDiversity(Population p, int year)
        {
            return p.GetGeneDiversityYr(year);
        }

		 public static double _GraphGetGeneValue(Population p, int year)
        {
            return p.GetGeneValueYr(year);
        }

		public static double _GraphGetAnalyticKnown(Population p, int year)
        {
            return p.GetAnalyticKnownYr(year);
        }

        public static double _GraphGetPedigreeKnown(Population p, int year)
        {
            return p.GetPedKnownYr(year);
        }

        public static double _GraphGetMeanInbreeding(Population p, int year)
        {
            return p.GetMeanInbreedingYr(year);
        }

        public static double _GraphGetNumFounders(Population p, int year)
        {
            return p.GetNumFoundersYr(year);
        }

        public static double _GraphGetNumLivingDescendants(Population p, int year)
        {
            return p.GetNumLivingDescendantsYr(year);
        }

        public static double _GraphGetN(Population p, int year)
        {
            return p.GetNYr(year);
        }
        #endregion GetYrPops

        /// <summary>
        /// Returns true only when a derived value was recomputed. fixedWt is clamped to 0..1, but
        /// kinWt is clamped only from above. When there is no kinship matrix yet, the settings are
        /// stored and nothing is computed. A change to a weight or flag rebuilds the matrices. A
        /// change to the assumption alone resets only the current values.
        /// </summary>
        public bool resetGeneticAssumptions(ProbAssumptions pA, double kinWt, bool inclFndrs, bool wtGrps, double fixedWt)
        {
            if (fixedWt < 0)
                fixedWt = 0;
            if (fixedWt > 1)
                fixedWt = 1;
            if (kinWt > 1)
                kinWt = 1;

            if (m_KinshipMatrix == null)
            {
                probAssumptions = pA;
                m_FixedKinshipWt = (float)fixedWt;
                m_KinshipWt = (float)kinWt;
                // A kinship weight of zero makes later calculations skip pairs with unknown
                // relationships.
                SkipUnknownPairs = (m_KinshipWt == 0);
                m_InclFounders = inclFndrs;
                m_WtGroups = wtGrps;
                return false;
            }
            // The values are compared after the cast to float, so two doubles that differ only
            // beyond float precision count as unchanged.
            if (m_FixedKinshipWt != (float)fixedWt || m_KinshipWt != (float)kinWt || m_InclFounders != inclFndrs || m_WtGroups != wtGrps)
            {
                probAssumptions = pA;
                m_FixedKinshipWt = (float)fixedWt;
                m_KinshipWt = (float)kinWt;
                SkipUnknownPairs = (m_KinshipWt == 0);
                m_InclFounders = inclFndrs;
                m_WtGroups = wtGrps;
                FillMatrixList();
                CalcKinshipMatrices();
                return true;
            }
            // This branch is reached only when every weight and flag equals the stored one.
            // Reassigning them therefore changes nothing, and ResetCurrentVars is enough.
            if (probAssumptions != pA)
            {
                probAssumptions = pA;
                m_KinshipWt = (float)kinWt;
                SkipUnknownPairs = (m_KinshipWt == 0);
                m_InclFounders = inclFndrs;
                m_WtGroups = wtGrps;
                ResetCurrentVars();
                return true;
            }
            return false;
        }

        public ProbAssumptions ActiveProbAssumption
        {
            get
            {
                return probAssumptions;
            }
            // There is no equality check, so assigning the same assumption still resets the
            // current values once a matrix exists.
            set
            {
                probAssumptions = value;
                if (m_KinshipMatrix != null)
                    ResetCurrentVars();
            }
        }

        public GeneticsAssumptions Assumptions
        {
            get
            {
                return geneticsAssumptions;
            }
        }
		
		public bool InclFounders
		{
			get
			{
				return m_InclFounders;
			}
			// Changing whether founders are included rebuilds the matrix list and every kinship
			// matrix. A lighter ReCalcPopGen is not enough here.
			set
			{
				if (m_InclFounders == value)
					return;
				m_InclFounders = value;
				if (m_KinshipMatrix != null)
				{
					FillMatrixList();
					CalcKinshipMatrices();
				}
			}
		}

		public bool UniquePP
        {
            get { return m_UniquePP; }
            // This setter starts no recalculation even after the matrices exist.
            set
            {
                if (m_UniquePP == value)
                    return;
                m_UniquePP = value;
            }
        }
		
		public float KinshipWt 
		{
			get
			{
				return m_KinshipWt;
			}
			// Values above 1 become 1 and negatives pass through. Unlike FixedKinshipWt, a change
			// here reruns only ReCalcPopGen, not the matrix rebuild.
			set
			{
				if (m_KinshipWt == value)
					return;
				if (value > 1)
					value = 1;
				m_KinshipWt = value;
                SkipUnknownPairs = (m_KinshipWt == 0);
				if (m_KinshipMatrix != null)
                    ReCalcPopGen();
			}
		}

        public float FixedKinshipWt 
		{
			get
			{
                return m_FixedKinshipWt;
			}
			// The value is clamped to 0..1 before storing. Any change rebuilds the matrix list and
			// kinship matrices, as in resetGeneticAssumptions.
			set
			{
                if (m_FixedKinshipWt == value)
					return;
				if (value > 1)
					value = 1;
                if (value < 0)
                    value = 0;
				m_FixedKinshipWt = value;
				if (m_KinshipMatrix != null)
				{
					FillMatrixList();
					CalcKinshipMatrices();
				}
			}
		}

		public bool WtGroups 
		{
			get
			{
				return m_WtGroups;
			}
			set
			{
				if (m_WtGroups == value)
					return;
				m_WtGroups = value;
                if (m_KinshipMatrix != null)
					ReCalcPopGen();
			}
		}
		
		public int IndividualCount
		{
			get
			{
				return managedCount;
			}
		}
		
		public int NIndividuals
		{
			get
			{
				return m_NIndividuals;
			}
		}
		
		public int NGroups
		{
			get
			{
				return m_NGroups;
			}
		}
		
		public double Certain
		{
            get
            {
                return m_Certain;
			}
		}
		
		public double Certainty
		{
			get
			{
				return m_Certainty;
			}
		}

        public double NDynamic
        {
            get
            {
                return m_NDynamic;
            }
        }

        public double NIndividualsDynamic
        {
            get
            {
                return m_NIndividualsDynamic;
            }
        }
        
        public double NGroupsDynamic
        {
            get
            {
                return m_NGroupsDynamic;
            }
        }
        
        /// <summary>
        /// The *Current count and certainty properties read the same fields as IndividualCount,
        /// NIndividuals, NGroups, Certain and Certainty.
        /// </summary>
        public int NCurrent
		{
			get
			{
				return managedCount;
			}
		}
		
		public int NIndividualsCurrent
		{
			get
			{
				return m_NIndividuals;
			}
		}
		
		public int NGroupsCurrent
		{
			get
			{
				return m_NGroups;
			}
		}
		
		public double CertainCurrent
		{
			get
			{
				return m_Certain;
			}
		}
		
		public double CertaintyCurrent
		{
			get
			{
				return m_Certainty;
			}
		}
		
		/// <summary>
		/// Per-assumption arrays are indexed by the integer value of ActiveProbAssumption. Each
		/// array must therefore cover every value that property can hold.
		/// </summary>
		public double MeanGen
		{
			get
			{
                return m_MeanGen[(int)ActiveProbAssumption];
			}
		}

		public double MeanNe
		{
			get
			{
				return m_MeanNe[(int)ActiveProbAssumption];
			}
		}
		
		public double CurrentNe
		{
            get
            {
                return m_CurrentNe[(int)ActiveProbAssumption];
            }
        }

        public double CurrentNeN
        {
            get
            {
                return GetCurrentNeN(ActiveProbAssumption);
            }
        }
        
        public double CurrentNMaleBreeders
        {
            get
            {
                return GetNMaleBreeders(ActiveProbAssumption);
            }
        }
        
        public double CurrentNFemaleBreeders
        {
            get
            {
                return GetNFemaleBreeders(ActiveProbAssumption);
            }
        }

        public double PedKnownDynamic
        {
            get
            {
                return m_PedKnownDynamic;
            }
        }

        /// <summary>
        /// This blends the raw analytic known fraction with the kinship weight, counting the
        /// weighted share as fully known. With weight 0.25 and raw value 0.8 the result is 0.75 ×
        /// 0.8 + 0.25 = 0.85. Weight 1 always gives 1.
        /// </summary>
        public double AnalKnownDynamic
        {
            get
            {
                return (1 - m_KinshipWt) * m_AnalKnownDynamic + m_KinshipWt;
            }
        }
        
        public double CertainDynamic
        {
            get
            {
                return m_CertainDynamic;
            }
        }
        
        public double CertaintyDynamic
        {
            get
            {
                return m_CertaintyDynamic;
            }
        }

        public double AnalKnownCurrent
        {
            get
            {
                return (1 - m_KinshipWt) * m_AnalKnownCurrent + m_KinshipWt;
            }
        }

        public double NumAnalyticCurrent
        {
            get
            {
                return m_NumKinshipGenomesCurrent;
            }
        }

        public double PedKnownCurrent
        {
            get
            {
                return m_PedKnownCurrent;
            }
        }

        public bool SomeUncertainty
		{
			get
			{
				return this.m_SomeUncertainty;
            }
		}
		
		/// <summary>
		/// This always reads the ProbParents entry, whatever assumption is active.
		/// </summary>
		public bool SomeUNK
		{
			get
			{
                return m_SomeUNKs[(int)ProbAssumptions.ProbParents];
			}
		}
		
		public double NumLivingDescendantsDynamic
		{
			get
			{
				return m_NumLivingDescendantsDynamic;
			}
		}
		
		public double NumAnalyticDynamic
		{
			get
			{
				return m_NumKinshipGenomesDynamic;
			}
		}
		
		public double GeneDiversityDynamic
		{
			get
			{
				return m_GeneDiversityDynamic;
			}
		}

        public double GeneDiversityDynamic2
        {
            get
            {
                return m_GeneDiversityDynamic2;
            }
        }

        public double GeneValueDynamic
        {
            get
            {
                    return m_GeneValueDynamic;
            }
        }

        /// <summary>
        /// This uses the same founder-genome-equivalent formula as GetFounderGenomeEquivalentsYr,
        /// applied to the dynamic diversity.
        /// </summary>
        public double FounderGenomeEquivalentsDynamic
		{
			get
			{
                return 1.0 / (this.popPloidy * (1 - m_GeneDiversityDynamic));
			}
		}

        public double FounderGenomeEquivalentsDynamic2
        {
            get
            {
                return 1.0 / (this.popPloidy * (1 - m_GeneDiversityDynamic2));
            }
        }
        
		public int NumFoundersCurrent
		{
			get
			{
                return m_NumFounders[(int)ActiveProbAssumption];
            }
		}

        public int NumPotentialFoundersCurrent
        {
            get
            {
                return m_NumPotentialFounders[(int)ActiveProbAssumption];
            }
        }
        
		public double PotFounderGenomesSurvivingCurrent
        {
			get
			{
				return m_PotFounderGenomeSurviving[(int)ActiveProbAssumption];
			}
		}
		
        public double PotGeneDiversityCurrent
        {
			get
			{
                // This inverts the founder-genome formula: diversity = 1 − 1 / (ploidy × surviving
                // genomes). Ploidy 2 and 5 genomes give 1 − 0.1 = 0.9. Zero or negative survival
                // returns 0 rather than dividing by zero.
                if (m_PotFounderGenomeSurviving[(int)ActiveProbAssumption] > 0)
                    return 1.0 - 1.0 / (popPloidy * m_PotFounderGenomeSurviving[(int)ActiveProbAssumption]);
				return 0;
			}
		}
		
		public double FounderGenomeSurvivingCurrent
		{
			get
			{                   
                return m_FounderGenomeSurviving[(int)ActiveProbAssumption];
			}
		}

        /// <summary>
        /// This is read from the per-assumption array. It is separate from m_GeneDiversityCurrent,
        /// which is behind GeneDiversityCurrent.
        /// </summary>
        public double GDGeneDiversityCurrent
        {
            get
            {
                return m_GeneDiversity[(int)ActiveProbAssumption];
            }
        }
		
		public double MeanInbreedingDynamic
		{
			get
			{
				return m_MeanInbreedingDynamic;
			}
		}
		
		public double NumLivingDescendantsCurrent
		{
			get
			{
				return m_NumLivingDescendantsCurrent;
			}
			set
			{
				m_NumLivingDescendantsCurrent = value;
			}
		}
		
		public double NumKinshipGenomesCurrent
		{
			get
			{
				return m_NumKinshipGenomesCurrent;
			}
			set
			{
				m_NumKinshipGenomesCurrent = value;
			}
		}
		
		public double GeneDiversityCurrent
		{
			get
			{
				return m_GeneDiversityCurrent;
			}
			set
			{
				m_GeneDiversityCurrent = value;
			}
		}
		
		public double GeneValueCurrent
		{
			get
			{
				return m_GeneValueCurrent;
			}
			set
			{
				m_GeneValueCurrent = value;
			}
		}
		
		public double FounderGenomeEquivalentsCurrent
		{
			get
			{
				return 1.0 / (this.popPloidy * (1 - m_GeneDiversityCurrent));
			}
		}

        public double GDFounderGenomeEquivalentsCurrent
        {
            get
            {
                return 1.0 / (this.popPloidy * (1 - this.GDGeneDiversityCurrent));
            }
        }

        public double MeanInbreedingCurrent
		{
			get
			{
				return m_MeanInbreedingCurrent;
			}
			set
			{
				m_MeanInbreedingCurrent = value;
			}
		}
		
		/// <summary>
		/// The Test values are set from outside and compared against the dynamic values in the
		/// Delta properties below.
		/// </summary>
		public double GeneDiversityTest
		{
			get
			{
				return m_GeneDiversityTest;
			}
			set
			{
				m_GeneDiversityTest = value;
			}
		}
		
		public double GeneValueTest
		{
			get
			{
				return m_GeneValueTest;
			}
			set
			{
				m_GeneValueTest = value;
			}
		}
		
		public double KnownTest
		{
			get
			{
				return m_KnownTest;
			}
			set
			{
				m_KnownTest = value;
			}
		}
		
		public double FadjustedTest
		{
			get
			{
				return m_FadjustedTest;
			}
			set
			{
				m_FadjustedTest = value;
			}
		}
		
		public double MKTest
		{
			get
			{
				return m_MKTest;
			}
		}
		
		public double KVTest
		{
			get
			{
				return m_KVTest;
			}
		}
		
		public double FounderGenomeEquivalentsTest
		{
			get
			{
				return 1.0 / (this.popPloidy * (1 - m_GeneDiversityTest));
			}
		}
		
        /// <summary>
        /// This subtracts the raw m_AnalKnownDynamic, not the kinship-weighted AnalKnownDynamic.
        /// </summary>
        public double KnownDelta
		{
			get
			{
				return m_KnownTest - m_AnalKnownDynamic;
			}
		}
		
		public double GeneDiversityDelta
		{
			get
			{
				return m_GeneDiversityTest - m_GeneDiversityDynamic;
			}
		}
		
		public double GeneValueDelta
        {
			get
			{
				return m_GeneValueTest - m_GeneValueDynamic;
			}
		}
		
		/// <summary>
		/// This is the difference of two founder-genome-equivalent values, not the value of the
		/// difference. With ploidy 2, test diversity 0.96 gives 12.5 and dynamic diversity 0.95
		/// gives 10, so the result is 2.5.
		/// </summary>
		public double FounderGenomeEquivalentsDelta
		{
			get
			{
                return 1.0 / (this.popPloidy * (1 - m_GeneDiversityTest)) - 1.0 / (this.popPloidy * (1 - m_GeneDiversityDynamic));
			}
		}
		
		/// <summary>
		/// Returns true when something was recomputed. Before the matrix exists, only the iteration
		/// count and start date are stored; the analysis date is not.
		/// </summary>
		public bool ResetIterDates(int nIter, DateTime aDate, DateTime sDate)
		{
			if (m_KinshipMatrix == null)
			{
				m_numIterations = nIter;
				m_StartDate = sDate;
				return false;
			}
			// A new iteration count reruns ReDrop and resets current values. In this branch the
			// dates are not compared, and the analysis date is left as it was.
			if (m_numIterations != nIter)
			{
				m_numIterations = nIter;
				m_StartDate = sDate;
				ReDrop();
				ResetCurrentVars();
				return true;
			}
			// Only the calendar dates are compared, so a difference in time of day triggers
			// nothing.
			if (m_StartDate.Date != sDate.Date || m_AnalysisDate.Date != aDate.Date)
			{
				if (m_AnalysisDate.Date != aDate.Date)
				{
					// resetAlive is called before m_AnalysisDate is overwritten, because it takes
					// the old date as well as the new one.
					resetAlive(m_AnalysisDate, aDate);
					m_AnalysisDate = aDate;
				}
				m_StartDate = sDate;
				// GHistory runs for a change to either date, after both have been updated.
				GHistory();
				return true;
			}
			return false;
		}
		
		public int NumIterations
		{
			get
			{
				return m_numIterations;
			}
			// This is the same as the iteration branch of ResetIterDates: ReDrop and then
			// ResetCurrentVars, once the matrices exist.
			set
			{
				if (m_numIterations == value)
					return;
				m_numIterations = value;
				if (m_KinshipMatrix != null)
				{
					ReDrop();
					ResetCurrentVars();
				}
			}
		}
		
        public DateTime AnalysisDate
		{
			get
			{
				return m_AnalysisDate;
			}
			// Assigning here skips the resetAlive and GHistory calls that ResetIterDates makes.
			set
			{
				m_AnalysisDate = value;
			}
		}
		
        public DateTime StartDate
		{
			get
			{
				return m_StartDate;
			}
			set
			{
				m_StartDate = value;
			}
		}

		/// <summary>
		/// The list is padded with zeros up to the requested age, so ages that were never set read
		/// back as 0. From a count of 2, SetVxMale(4, d) adds three entries, leaves ages 2 and 3 at
		/// 0 and stores d at 4.
		/// </summary>
		public void SetVxMale(int age, double d)
		{
			while (age >= m_VxMale.Count)
				m_VxMale.Add(0.0);
			m_VxMale[age] = d;
		}

		/// <summary>
		/// Ages beyond the list give 0 instead of an index error.
		/// </summary>
		public double GetVxMale(int age)
		{
			if (age >= m_VxMale.Count)
				return 0;
			return m_VxMale[age];
		}
		
		public void SetVxFemale(int age, double d)
		{
			while (age >= m_VxFemale.Count)
				m_VxFemale.Add(0.0);
			m_VxFemale[age] = d;
		}

		public double GetVxFemale(int age)
		{
			if (age >= m_VxFemale.Count)
				return 0;
			return m_VxFemale[age];
		}

		public List<string> UDFvars
		{
			get
			{
				return m_UDFvars;
			}
		}

		public string WorkFolder
		{
			get
			{
				return WorkingFolder;
			}
		}

		/// <summary>
		/// The weight is tested for exactly 0 and exactly 1, and any other value maps to a Wt_
		/// variant. A pA that is neither ProbParents nor LikelyParents maps to the OmitUncertain
		/// form. For example, 0.5 with LikelyParents gives Wt_LikelyParents.
		/// </summary>
		public GeneticsAssumptions ProbAssumpToGA(ProbAssumptions pA, float kWt)
		{
			if (pA == ProbAssumptions.Undefined)
				return GeneticsAssumptions.Undefined;
			if (kWt == 0)
			{
                if (pA == ProbAssumptions.ProbParents)
                    return GeneticsAssumptions.OmitUnk_ProbParents;
                if (pA == ProbAssumptions.LikelyParents)
                    return GeneticsAssumptions.OmitUnk_LikelyParents;
                return GeneticsAssumptions.OmitUnk_OmitUncertain;
			}
			if (kWt == 1)
			{
                if (pA == ProbAssumptions.ProbParents)
                    return GeneticsAssumptions.Wild_ProbParents;
                if (pA == ProbAssumptions.LikelyParents)
                    return GeneticsAssumptions.Wild_LikelyParents;
				return GeneticsAssumptions.Wild_OmitUncertain;
			}
            if (pA == ProbAssumptions.ProbParents)
				return GeneticsAssumptions.Wt_ProbParents;
            if (pA == ProbAssumptions.LikelyParents)
				return GeneticsAssumptions.Wt_LikelyParents;
			return GeneticsAssumptions.Wt_OmitUncertain;
		}
		
		/// <summary>
		/// This maps back to the parentage assumption and drops the weight part. Unmatched values
		/// fall through to OmitUncertain.
		/// </summary>
		public ProbAssumptions GAtoProbAssump(GeneticsAssumptions ga)
		{
			if (ga == GeneticsAssumptions.Undefined)
				return ProbAssumptions.Undefined;
			if (ga == GeneticsAssumptions.Wt_LikelyParents || ga == GeneticsAssumptions.Wild_LikelyParents || ga == GeneticsAssumptions.OmitUnk_LikelyParents)
                return ProbAssumptions.LikelyParents;
			if (ga == GeneticsAssumptions.Wild_ProbParents || ga == GeneticsAssumptions.Wt_ProbParents || ga == GeneticsAssumptions.OmitUnk_ProbParents)
                return ProbAssumptions.ProbParents;
			return ProbAssumptions.OmitUncertain;
		}

		/// <summary>
		/// Builds the starting record that the readers fill in. Lists are allocated empty so fields
		/// can be appended without null checks. F starts at −1 in each of its six slots, while Gen,
		/// PedKnown, Known, Fknown and prOffspring start at 0.
		/// </summary>
		private animal DefaultAnimal()
		{
			animal an = new animal();
			an.iMatrix = -1;
			an.entity = Entity.Individual;
			an.size = 1;
			an.matetype = MatingType.Sexual;
			an.birthType = BirthType.Unknown;
            an.possDams = new List<string>();
            an.probDams = new List<double>();
            an.possSires = new List<string>();
            an.probSires = new List<double>();
            an.sirecode = ParentCode.UNK;
			an.damcode = ParentCode.UNK;
			an.UDFs = new List<string>();

			an.Moves = new List<move>();
			an.dMoves = new List<move>();
			an.Alive = false;
			an.Dam = "UNK";
			an.Sire = "UNK";
			an.Selected = false;
            an.DemSelected = false;
			an.GenManaged = true;       // defaults are true; can be altered in import or subsequently.
            an.DemManaged = true;
			// new DateTime(0) is a zero-tick date, used here and for the birth and death dates as
			// the unset value.
			an.GoneDate = new DateTime(0);
			an.GenHist = true;
			an.location = "";
			an.OtherID = "";
			an.PID = "";
			an.HouseName = "";
			an.ReproGoals = -1;

			an.SocialGroup = "";

			an.Program = "";
			an.Country = "";
			an.Region = "";
			an.Assocs = new List<string>();
			an.AsstRepro = "";
            an.ARDams = new List<string>();
            an.ARSires = new List<string>();

			an.Notes = "";
			an.Flag = System.Drawing.Color.White;
			an.sx = SexCode.Unknown;
			an.repro = ReproductiveStatus.Unknown;
			an.BDate = new DateTime(0);			// birthdate and deathdate
			an.DDate = new DateTime(0);

			an.DOBEst = new DateEstType();
            an.DODEst = new DateEstType();
			an.F = new double[6];
			for (int i = 0; i < 6; i++)
				an.F[i] = -1;
			an.Gen = new double[6];
			for (int i = 0; i < 6; i++)
				an.Gen[i] = 0;
			an.PedKnown = new double[3];
			for (int i = 0; i < 3; i++)
				an.PedKnown[i] = 0;
			an.Known = new double[3];
			for (int i = 0; i < 3; i++)
				an.Known[i] = 0;
			an.Fknown = new double[3];
			for (int i = 0; i < 3; i++)
				an.Fknown[i] = 0;
			an.prOffspring = new double[3];

			for (int i = 0; i < 3; i++)
				an.prOffspring[i] = 0;
			
			an.Vx = -1;
						
			return an;
		}
		
	
		//	Pedigree reader helper functions
		
		private bool ReadPedigreeLineage(List<animal> animals, string fileName)
		{
			// Reads a lineage-format pedigree: optional leading '#' lines, a required header, an
			// optional UDFs line, and then animal records. It returns false after GenAbort if the
			// file cannot be opened or the header is rejected.
			string fileLine = "";
			List<string> lines = new List<string>();
			
			System.IO.StreamReader sRead;
			try
			{
				sRead = new System.IO.StreamReader(fileName);
			}
			catch
			{
				GenAbort("PedigreeReadFailed");
				return false;
			}
			
			int filterNum = makeFilterInfo(fileName, SourceType.Primary);
			
			while ((fileLine = sRead.ReadLine()) != null)
			{
                if (fileLine.Trim() != "")
                {
                    // Lines starting with '*' are passed to the filter description but are still
                    // kept in the line list.
                    if (fileLine[0] == '*')
                        readFilterInfo(filterNum, fileLine);
                    lines.Add(fileLine);
                }
			}
			sRead.Close();
			
			char[] PMxArraySep = { ';', ':', ',', '\t' };
            char[] PMxArraySep2 = { ';', ':', '\t' };
            // When the current culture writes decimals with a comma, the comma is dropped from the
            // separators so values like 0,5 stay in one field.
            if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator == ",")
                PMxArraySep = PMxArraySep2;

			int iLine = 0;
			while (lines[iLine][0] == '#')
				iLine++;
			if (! readFieldPlaces(lines[iLine]))
			{
				GenAbort("Pedigree File header is missing or incomplete.");
				return false;
			}
			iLine++ ;
			// For example, "UDFs:Weight;;Colour;" yields WEIGHT, "", COLOUR, "". One trailing
			// empty name is dropped and remaining blanks are numbered by position, giving WEIGHT,
			// UDF2, COLOUR.
			if (lines[iLine].StartsWith("UDFs:"))
			{
				fieldplace.UDFs = 18;
				m_UDFvars.Clear();
				string[] vars = lines[iLine].Split(PMxArraySep);
				for (int iV = 1; iV < vars.GetLength(0); iV ++)
				{
					m_UDFvars.Add(vars[iV].ToUpper().Trim());
				}
				if (m_UDFvars.Count > 0)
				{
					if (m_UDFvars[m_UDFvars.Count - 1] == "")
						m_UDFvars.RemoveAt(m_UDFvars.Count - 1);
					for (int iV = 1; iV <= m_UDFvars.Count; iV ++)
					{
						if (m_UDFvars[iV - 1] == "")
							m_UDFvars[iV - 1] = "UDF" + iV.ToString();
					}
				}
				iLine++;
			}
			// The repro-status column is set to 98 after the header has been read.
			this.fieldplace.ReproStatus = 98;
			
			for (; iLine < lines.Count; iLine++)
			{
				// readAnim returns the last line it consumed, and the for loop then steps past it.
				iLine = readAnim(animals, lines, iLine, PMxArraySep);
			}
			
			return true;
		}

		/// <summary>
		/// Reads a .ped pedigree. A built-in header is parsed first so field positions exist even
		/// if the file has no header line. Keyword lines set dates, filter text, UDF names or a new
		/// header, and every other line is read as an animal. If the file carries little filter
		/// text, a companion .txt file is read for it.
		/// </summary>
		private bool ReadPedigreePed(List<animal> animals, string fileName)
		{
			//  Minimum header information required is "UniqueID"
			string headerLine = "UniqueID;Sire;Dam;Sex;Selected;Dead;BirthDate;DeathDate;Location;" +
					"LocalID;OtherID;UDFs";
			
			System.IO.StreamReader SR;
			try
			{
				SR = new System.IO.StreamReader(fileName);
			}
			catch
			{
				GenAbort("PedigreeReadFailed");
				return false;
			}

			// Start reading
            #region start_reading
			char[] PMxArraySep = { ';', ':'};

			if (! readFieldPlaces(headerLine))
			{
				GenAbort("Pedigree File header is missing or incomplete.");
				return false;
			}

			// 99 is the repro-status column used when the header specifies none. It is set again
			// after any header line that leaves it at −1.
			this.fieldplace.ReproStatus = 99;	// Max-index; used when there is no reprostatus specified
            #endregion

            List<string> lines = new List<string>() ;
			int filterNum = makeFilterInfo(fileName, SourceType.Primary);
			string fileLine = SR.ReadLine();
			//  old "PopLink" files have an extra header line
			if (fileLine.StartsWith("PopLink"))
            {
                fileLine = SR.ReadLine();
                fieldplace.OtherID = -1;
                fieldplace.HouseName = 10;
            }
			while (fileLine != null)
			{
                if (fileLine.Trim() != "")
                {
                    // Square brackets are replaced by spaces instead of being removed, so the
                    // column positions in the line stay the same.
                    if (fileLine.Contains("[") || fileLine.Contains("]"))
                    {
                        fileLine = fileLine.Replace('[', ' ');
                        fileLine = fileLine.Replace(']', ' ');
                    }
                    lines.Add(fileLine);
                }
                fileLine = SR.ReadLine();
			}
			SR.Close();

            for (int iLine = 0; iLine < lines.Count; iLine++)
            {
                string trimline = lines[iLine].Trim();
                if (trimline[0] == '*')
                    readFilterInfo(filterNum, trimline);
                // Keywords are matched on the upper-cased copy, but values are taken from the
                // original line.
                trimline = trimline.ToUpper();
                #region processlines
                if (trimline.StartsWith("ANALYSIS DATE: "))
                {
                    // The file's analysis date is adopted only while m_AnalysisDate still falls on
                    // today's date. Substring(15) skips the 15 characters of "ANALYSIS DATE: ".
                    if (m_AnalysisDate.Date == DateTime.Now.Date)
                        m_AnalysisDate = PMxCoreData.PMxDates.ParseDate(lines[iLine].Substring(15));
                }
                else if (trimline.StartsWith("NUMBER OF ANIMALS:"))
                {
                    // ignored
                }
                else if (trimline.StartsWith("* ID") || trimline.StartsWith("UNIQUEID") || trimline.StartsWith("STUD_ID") ||
                            trimline.StartsWith("*FIELDS:") || trimline.StartsWith("ID;"))
                {
                    headerLine = trimline;
                    if (!readFieldPlaces(headerLine))
                    {
                        GenAbort("Pedigree File header is missing or incomplete.");
                        return false;
                    }
                    if (fieldplace.ReproStatus == -1)
                        fieldplace.ReproStatus = 99;
                }
                else if (trimline.StartsWith("LOCATIONS:"))
                    readFilterInfo(filterNum, lines[iLine]);
                else if (trimline.Contains("DATES:"))
                {
                    // The line is split on spaces with empty entries removed. The second token
                    // becomes the start date and the fourth, when present, the analysis date.
                    char[] PMxSep = { ' ' };
                    string[] parts = lines[iLine].Split(PMxSep, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.GetLength(0) > 1)
                        StartDate = PMxCoreData.PMxDates.ParseDate(parts[1]);   // start date
                    if (parts.GetLength(0) > 3)
                        m_AnalysisDate = PMxCoreData.PMxDates.ParseDate(parts[3]);
                    if (trimline.StartsWith("DATES"))
                        readFilterInfo(filterNum, lines[iLine]);
                }
                else if (trimline.StartsWith("STATUS:"))
                    readFilterInfo(filterNum, lines[iLine]);
                else
                {
                    //  user-defined fields, or an animal record
                    string[] UDFs = lines[iLine].Split(PMxArraySep);
                    // The UDF names go through the same cleanup as in ReadPedigreeLineage: one
                    // trailing empty name is dropped and blanks become UDF plus their position.
                    if (trimline.StartsWith("UDFS:"))
                    {
                        m_UDFvars.Clear();
                        for (int iV = 1; iV < UDFs.GetLength(0); iV++)
                        {
                            m_UDFvars.Add(UDFs[iV].ToUpper().Trim());
                        }
                        if (m_UDFvars.Count > 0)
                        {
                            if (m_UDFvars[m_UDFvars.Count - 1] == "")
                                m_UDFvars.RemoveAt(m_UDFvars.Count - 1);
                            for (int iV = 1; iV <= m_UDFvars.Count; iV++)
                            {
                                if (m_UDFvars[iV - 1] == "")
                                    m_UDFvars[iV - 1] = "UDF" + iV.ToString();
                            }
                        }
                    }
                    else
                        iLine = readAnim(animals, lines, iLine);
                }
                #endregion
            }
            // Fewer than two lines of filter text sends the reader to a .txt file with the same
            // name. The whole path is lower-cased before ".ped" is replaced.
            if (ExportFilters[filterNum].text.Count < 2)
            {
                fileName = fileName.ToLower().Replace(".ped", ".txt");
                try
                {
                    SR = new System.IO.StreamReader(fileName);
                }
                catch
                {
                    //  no companion filter file
                    readFilterInfo(filterNum, "Filter settings not specified.");
                    return true;
                }
                while ((fileLine = SR.ReadLine()) != null)   // This will add filter info for ped files generated by PMx or PopIn
                {
                    if (fileLine != "" && fileLine.Trim() != "")
                    {
                        readFilterInfo(filterNum, fileLine);
                    }
                }
                SR.Close();
            }
            return true;
		}

		/// <summary>
		/// Parses a text move of the form "&lt;typeIn&gt; &lt;x&gt; &lt;date&gt; (&lt;est&gt;)
		/// &lt;y&gt; &lt;typeOut&gt; &lt;z&gt; &lt;date&gt; (&lt;est&gt;) at &lt;location&gt;;
		/// notes". Tokens are split on parentheses and then on spaces. At each stage where a part
		/// is missing, notes becomes IncompleteMoveRecord, replacing any notes taken from after the
		/// ';', and the fields parsed so far are kept.
		/// </summary>
		public move ProcessMoveText(string moveText)
		{
            move Mv = new move();
            string[] parts = moveText.Split(new char[] { ';' });
            if (parts.GetUpperBound(0) > 0)
            {
                Mv.notes = parts[1].Trim();
            }
            moveText = parts[0];
            int iAt = moveText.IndexOf(" at ");
            // The location is taken only when " at " starts after the sixth character, so an early
            // " at " is not treated as a location.
            if (iAt > 5)
                Mv.location = moveText.Substring(iAt + 4).Trim();

            char[] PMxCharSep2 = { '(', ')' };
            parts = moveText.Split(PMxCharSep2, System.StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length < 1)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }

            char[] PMxCharSep3 = { ' ' };
            string[] aParts = parts[0].Split(PMxCharSep3, StringSplitOptions.RemoveEmptyEntries);
            if (aParts.Length < 3)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }

            Mv.setTypeIn(aParts[0]);
            Mv.datein = PMxCoreData.PMxDates.ParseDate(aParts[2]);

            if (parts.Length < 2)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }

            // A four-character date token is taken as a year alone and marked with the "Y"
            // estimate, ignoring the bracketed estimate text.
            if (aParts[2].Length == 4)
            {
                Mv.dateinEst.SetDateEst(Mv.datein, "Y");
            }
            else
            {
                Mv.dateinEst = ParseDateEst(Mv.datein, parts[1]);
            }

            if (parts.Length < 3)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }

            aParts = parts[2].Split(PMxCharSep3, StringSplitOptions.RemoveEmptyEntries);
            if (aParts.Length < 4)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }
            // In the third part, the type out is the second token and the date out is the fourth.
            Mv.setTypeOut(aParts[1]);
            Mv.dateout = PMxCoreData.PMxDates.ParseDate(aParts[3]);

            if (parts.Length < 4)
            {
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }

            if (aParts[3].Length == 4)
            {
                Mv.dateoutEst.SetDateEst(Mv.dateout, "Y");
            }
            else
            {
                Mv.dateoutEst = ParseDateEst(Mv.dateout, parts[3]);
            }
            return Mv;
        }

        /// <summary>
        /// Parses a delimited move. Fields 1 and 2 are the date in and its estimate, 3 is the type
        /// in, 4 and 5 are the date out and its estimate, 6 is the type out, 7 the location and 8
        /// the notes. Field 0 is not read. Each stage returns early when its field is absent.
        /// </summary>
        public move ProcessMove(string moveText)
		{
			char[] MoveSep = { ';', ':', ',', '\t'};
			string[] MoveData = moveText.Split(MoveSep);
			move Mv = new move();

            // GetUpperBound below 2 means fewer than three fields, so there is no date in and no
            // estimate.
            if (MoveData.GetUpperBound(0) < 2)
            {
                // abort if there is no date field
                GenWarning("IncompleteMoveRecord");
                Mv.notes = "IncompleteMoveRecord";
                return Mv;
            }
			Mv.datein = PMxCoreData.PMxDates.ParseDate(MoveData[1]);

            // A four-character date in means a year only, so the "Y" estimate replaces field 2.
            if (MoveData[1].Length == 4)
                Mv.dateinEst.SetDateEst(Mv.datein, "Y");
            else
                Mv.dateinEst.SetDateEst(Mv.datein, MoveData[2].Trim());
            if (MoveData.GetUpperBound(0) < 3)
                return Mv;

			Mv.setTypeIn(MoveData[3]);
            if (MoveData.GetUpperBound(0) < 4)
                return Mv;

            // A blank date out leaves dateout at its default, but its estimate is still set in the
            // steps that follow.
            if (MoveData[4].Trim() != "")
            {
                Mv.dateout = PMxCoreData.PMxDates.ParseDate(MoveData[4]);
                Mv.notes = "";
            }
            if (MoveData.GetUpperBound(0) < 5)
            {
                Mv.dateoutEst.SetDateEst(Mv.dateout, "");
                return Mv;
            }
            if (MoveData[4].Length == 4)
                Mv.dateoutEst.SetDateEst(Mv.dateout, "Y");
            else
                Mv.dateoutEst.SetDateEst(Mv.dateout, MoveData[5].Trim());
            if (MoveData.GetUpperBound(0) < 6)
                return Mv;

            Mv.setTypeOut(MoveData[6]);
            if (MoveData.GetUpperBound(0) < 7)
                return Mv;

            Mv.location = MoveData[7].Trim();
            if (MoveData.GetUpperBound(0) < 8)
                return Mv;

            // Field 8 is added to any existing notes with a space between them instead of
            // replacing them.
            if (MoveData[8].Trim() != "")
            {
                if (Mv.notes.Length > 0)
                    Mv.notes = Mv.notes + " " + MoveData[8].Trim();
                else
                    Mv.notes = MoveData[8].Trim();
            }

			return Mv;
		}
	}
}
