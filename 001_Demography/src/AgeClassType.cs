/*
 * Builds and holds a table of age classes: the start age of each class in days, the unit each
 * class is shown in, and a whole-unit display value derived from the two. The two CreateAgeClass
 * overloads fill a new instance from the assumptions' duration and unit, then call
 * CalculateAgeClassDisplay so the display values match the day ages. ValidateAgeClasses checks the
 * finished lists. GetUDACUnit picks a unit from the earliest age with positive fecundity, which it
 * gets from GetMinReproAge.
 */
using System;
using System.Collections.Generic;
using static Demography.DemoEnums;
using PMxCoreData;
namespace Demography
{
	public class AgeClassType
	{
		double m_MaxAgeInDays;
		int m_NumberAgeClasses;
		/// <summary>
		/// Start age of each class in days. Entries line up by index with m_AgeUnit and
		/// m_DisplayAgeClassAs.
		/// </summary>
		List<double> m_Age = new List<double>();
		List<AgeClassUnitType> m_AgeUnit = new List<AgeClassUnitType>();
		List<int> m_DisplayAgeClassAs = new List<int>();
		public List<double> AgeDays
		{
			get{ return m_Age;}
			set{ m_Age = value;}
		}
		public List<int> DisplayAgeClassAs
		{
			get{ return m_DisplayAgeClassAs;}
			set{ m_DisplayAgeClassAs = value;}
		}
		public double MaxAgeInDays
		{
			get{ return m_MaxAgeInDays;}
			set{ m_MaxAgeInDays = value;}
		}
		public int NumberAgeClasses
		{
			get{ return m_NumberAgeClasses;}
			set{ m_NumberAgeClasses = value;}
		}
		public List<AgeClassUnitType> AgeClassUnit
		{
			get{ return m_AgeUnit;}
			set{ m_AgeUnit = value;}
		}
		/// <summary>
		/// Works on the argument, not on this instance. It rebuilds the display list from the first
		/// NumberAgeClasses entries, so AgeDays and AgeClassUnit must each hold at least that many.
		/// </summary>
		public void CalculateAgeClassDisplay( AgeClassType ac )
		{
			ac.DisplayAgeClassAs.Clear();
			for ( int i = 0; i < ac.NumberAgeClasses; i++ )
			{
				// If the unit converts to 7 days, then 14 days displays as 2, and 10 days (1.43)
				// rounds to 1.
				int age = (int)Math.Round ( ac.AgeDays[ i ] / PMxDates.ConvertUnitToDays( ac.AgeClassUnit[ i ] ), 0 );
				ac.DisplayAgeClassAs.Add ( age );
			}
		}
		
		/// <summary>
		/// AgeClassUnit is rebuilt as a new list here, so adding to or removing from the copy's
		/// unit list leaves this instance's list unchanged.
		/// </summary>
		public AgeClassType GetCopy()
		{
			AgeClassType newac = new AgeClassType();
			newac.AgeDays = Tools.CopyListDouble(this.AgeDays);
			newac.DisplayAgeClassAs = Tools.CopyListInt ( this.DisplayAgeClassAs );
			newac.MaxAgeInDays = this.MaxAgeInDays;
			newac.NumberAgeClasses = this.NumberAgeClasses;
			newac.AgeClassUnit = new List<AgeClassUnitType>();
			foreach(AgeClassUnitType acu in AgeClassUnit )
			{
				newac.AgeClassUnit.Add( acu );
			}
			return newac;
		}
		/// <summary>
		/// The loop starts at index 1, so the first class's display value is never checked.
		/// DisplayAgeClassAs needs as many entries as AgeDays. Equal neighbouring ages count as out
		/// of sequence, and each failing check adds its own fatal entry. A list of zero or one ages
		/// returns an ErrorType with nothing added.
		/// </summary>
		public ErrorType ValidateAgeClasses()
		{
			ErrorType et = new ErrorType();
			string srce = "User Defined Age Class";
			for (int i =1; i < AgeDays.Count; i++)
			{
				if ( AgeDays[i] <= AgeDays[i-1] )
				{
					et.Add ( DemoEnums.ErrorType.Fatal, srce, "Age " + AgeDays[i].ToString("0") + " out of sequence");
				}
				if ( DisplayAgeClassAs[i] < 0 )
				{
					et.Add ( DemoEnums.ErrorType.Fatal, srce, "Display age incorrect for age " + AgeDays[i].ToString());
				}			
			}
			
			return et;
			
		}
        /// <summary>
        /// Creates an age class using the UDAC duration.
        /// </summary>
        public AgeClassType CreateAgeClass ( DemographicAssumptions assumptions, double lastage)
		{
			AgeClassType ac = new AgeClassType();
			ac.MaxAgeInDays = lastage;
			int i = 0;
			// This is the last age plus PadN units of padding, truncated to whole days. For
			// example, with lastage 365, PadN 2 and a unit of 30 days, it gives 425.
			int endVal = (int)(ac.MaxAgeInDays + assumptions.PadN * DemographyType.ConvertUnitToDays(assumptions.UDACUnit));
			// The bound is inclusive. With a 30-day step and endVal 425, the ages are 0, 30, …,
			// 420.
			while ( i <= endVal)
			{
				ac.AgeDays.Add( i );
				ac.AgeClassUnit.Add( assumptions.UDACUnit );
                // The step is truncated to whole days, e.g. a duration of 1.5 weeks gives 10 days.
                // A duration under one day gives a step of one day.
                i += Math.Max( 1, (int)(assumptions.UDACDuration * DemographyType.ConvertUnitToDays(assumptions.UDACUnit)) );
            }
            ac.NumberAgeClasses = ac.AgeDays.Count;
			CalculateAgeClassDisplay ( ac );
			return ac;
		}
		
		/// <summary>
		/// Gives nAgeClasses evenly spaced ages starting at 0, with the step truncated to whole
		/// days. MaxAgeInDays stays 0, and zero or negative counts give empty lists.
		/// </summary>
		public AgeClassType CreateAgeClass ( DemographicAssumptions assumptions, int nAgeClasses )
		{
			AgeClassType ac = new AgeClassType();
			for (int i = 0; i < nAgeClasses; i++ )
			{
                ac.AgeDays.Add( i * (int)(assumptions.UDACDuration * DemographyType.ConvertUnitToDays(assumptions.UDACUnit)) );
                ac.AgeClassUnit.Add( assumptions.UDACUnit );
            }
            ac.NumberAgeClasses = ac.AgeDays.Count;
			CalculateAgeClassDisplay ( ac );
			return ac; 
		}
		
        /// <summary>
        /// A Sparks move source always gives years. Otherwise the earliest reproductive age in days
        /// is banded: under 7 gives days, under 30 weeks, under 365 months, and anything else
        /// years. For example, 200 days gives months.
        /// </summary>
        internal AgeClassUnitType GetUDACUnit(DemographyType demog)
		{
			AgeClassUnitType acu = AgeClassUnitType.years ;
			double minReproAge = 0;
			if ( demog.MovesSource == DemoEnums.MoveSource.Sparks )
			{
				acu = AgeClassUnitType.years ;
			}
			else
			{
				getAveExitAge( demog );
				minReproAge = GetMinReproAge( demog );

				if ( minReproAge < 7.0 )
				{
					acu = AgeClassUnitType.days ;
				}
				else if ( minReproAge < 30.0)
				{
					acu = AgeClassUnitType.weeks;
				}
				else if (minReproAge < 365.0 )
				{
					acu = AgeClassUnitType.months;
				}
				else
				{
					acu = AgeClassUnitType.years ;
				}
			}
			
			return acu;
		}
        /// <summary>
        /// Get lowest age with non-zero fecundity.
        /// For two sex sims based on first age of repro for either sex
        /// </summary>
        /// <param name="demog">Demography object</param>
        /// <returns>Age</returns>
		public double GetMinReproAge(DemographyType demog)
		{
			double minfemaleageatrisk = 100.0;
			double minmaleageatrisk = 100.0;
			double minReproAge = 10000;
			int i;
			if ( demog.IsMonoeciousDemography )
			{
				for ( int j=0;  j < demog.MonoeciousLTRaw.Mx.Count; j++ )
				{
					if ( demog.MonoeciousLTRaw.Mx[j] > 0)
					{
						minReproAge = demog.MonoeciousLTRaw.AgeDays[ j ];
						break;
					}
				}
			}
			else
			{
				for ( i=0;  i < demog.MaleLTRaw.Mx.Count; i++ )
				{
					if ( demog.MaleLTRaw.Mx[i] > 0)
					{
						minmaleageatrisk = demog.MaleLTRaw.AgeDays[ i ];
						break;
					}
				}

				for ( i=0;  i < demog.FemaleLTRaw.Mx.Count; i++ )
				{
					if ( demog.FemaleLTRaw.Mx[i] > 0)
					{
						minfemaleageatrisk = demog.FemaleLTRaw.AgeDays[ i ];
						break;
					}
				}
				minReproAge = Math.Min( minfemaleageatrisk, minmaleageatrisk );
			}

			return minReproAge;
		}
		
		/// <summary>
		/// Computes the death-weighted mean age, sum(Age×Died)/sum(Died). For example, ages 1 and 3
		/// with 2 and 1 deaths give (2+3)/3 ≈ 1.67. With no deaths the division is 0/0 and yields
		/// NaN.
		/// </summary>
		private double getAveExitAge( DemographyType demog )
		{
			if ( demog.IsMonoeciousDemography )
			{
				double ageAtDeath = 0.0;
				double deaths = 0.0;
				foreach ( FrequencyType ft in demog.FrequencyDataTable.MonoeciousFrequencyTable )
				{
					ageAtDeath += ( ft.Age * ft.Died);
					deaths += ft.Died;
				}
				return ( ageAtDeath / deaths );
			}
			else	//Dioecious demog
			{
				// Both sexes are pooled into one mean rather than averaging two separate means.
				double ageAtDeathMale = 0.0;
				double ageAtDeathFemale = 0.0;
				double male_deaths = 0.0;
				double female_deaths = 0.0;
				foreach ( FrequencyType ft in demog.FrequencyDataTable.MaleFrequencyTable )
				{
					ageAtDeathMale += ( ft.Age * ft.Died );
					male_deaths += ft.Died;
				}
				foreach ( FrequencyType ft in demog.FrequencyDataTable.FemaleFrequencyTable )
				{
					ageAtDeathFemale += ( ft.Age * ft.Died );
					female_deaths += ft.Died;
				}
				return ( ( ageAtDeathFemale + ageAtDeathMale ) / ( female_deaths + male_deaths ) );
			}
			
		}
		
		public AgeClassType()
		{
		}
	}
}
