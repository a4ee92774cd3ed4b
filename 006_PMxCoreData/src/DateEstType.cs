using System;

namespace PMxCoreData
{
	/// <summary>
	/// Holds one studbook date plus its estimate code, and the From/To window, unit and range in
	/// days derived from that code.
	/// </summary>
	public class DateEstType
	{
		private DateTime UNKDate = DateTime.Parse("01/01/0001");

		private DateTime m_date;        // From state of the estimate
		private string m_code;          // For matching back to UI
		private DateEstTypes m_type;    // Exact, before, after, approximate, range , unknown, and undefined
		private DateEstUnit m_unit;     // Year, month, day, or unknown
		private int m_value;            // -1 = Unknown, 0 = Exact, 1+ = other
		private DateTime m_from;        // From date
		private DateTime m_to;          // To date
		private string m_DisplayAs;
		private int m_range;			// Range in days

		// DateEst constructor
		public DateEstType()
		{
			// A fresh instance is Undefined, not Unknown; move.DatesUsable treats both as
			// unusable.
			m_type = DateEstTypes.Undefined;
			// -1 marks a range that is not determined; 0 is reserved for an exact or single-day
			// date.
			m_range = -1; // , means that range is not determined yet!
			m_DisplayAs = "Unknown";
			m_code = "Unknown";
		}

		#region accessible methods

		/// <summary>
		/// Year 1 (the DateTime default) and the unknown words win over any code, so a blank date
		/// with a valid code still ends up Unknown.
		/// </summary>
		public void SetDateEst(DateTime d, string c)
		{
			m_date = d;
			m_code = c;
			
			// Check for unknown
			if (m_date.Year == 1 || c == "Unknown" || c == "Undetermined" || c == "Indeterminate")
			{
				m_type = DateEstTypes.Unknown;
				m_DisplayAs = "Unknown";
				m_code = "Unknown";
				m_range = -1;
				return;
			}

			
			// Check for exact/old-style coding
			if ((m_code == "") || (m_code == "Exact") || (m_code == "None"))
			{
				m_type = DateEstTypes.Exact;
				m_from = m_date;
				m_to = m_date;
				m_DisplayAs = "";
				m_range = 0;
				return;
			}
			
			// Check other codings
			processDateEst();

		}

		/// <summary>
		/// Sets an exact date with no code lookup; Code keeps whatever it held before.
		/// </summary>
		public void SetDateEst(DateTime d)
		{
			this.Date = d;
			this.DisplayAs = d.ToShortDateString();
			this.From = d;
			this.To = d;
			this.Type = DateEstTypes.Exact;
			this.m_range = 0;
		}

		public DateTime Date 
		{
			get { return m_date; }
			set { m_date = value; }
		}
		
		public string Code
		{
			get { return m_code; }
			set { m_code = value; }
		}

		public DateEstTypes Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public DateEstUnit Unit
		{
			get { return m_unit; }
		}

		public int Value
		{
			get { return m_value; }
		}

		public DateTime From
		{
			get { return m_from; }
			set { m_from = value; }
		}

		public DateTime To
		{
			get { return m_to; }
			set { m_to = value; }
		}

		public string DisplayAs
		{
			get { return m_DisplayAs; }
			set { m_DisplayAs = value; }
		}

		public int RangeInDays
		{
			get { return m_range; }
			set { m_range = value; }
		}

		#endregion

		#region private methods

		/// <summary>
		/// Translate SPARKS/VisualStudbook date estimations
		/// </summary>
		/// <returns>true if processed sucessfully</returns>
		private bool processSPARKS ()
		{
			string mydiv = "/";

            // Codes are matched case-sensitively here, unlike the ZIMS parser, which lowercases
            // first.
            switch (m_code)
            {
                case "U":
                    m_type = DateEstTypes.Unknown; // Unknown DE
                    m_range = -1;
                    break;
                case "Y":
                    m_type = DateEstTypes.Range; // Specified year
                    // Dates are built as month/day/year text, so PMxDates.ParseDate must read that
                    // order.
                    m_from = PMxDates.ParseDate("01/01/" + m_date.Year.ToString());
                    m_to = PMxDates.ParseDate("12/31/" + m_date.Year.ToString());
                    m_unit = DateEstUnit.Year;
                    m_value = 0;
                    // The range is fixed at 365 even in leap years, and at 30 for any month below.
                    m_range = 365;
                    break;
                case "M":
                    m_type = DateEstTypes.Range; // Specified month
                    m_from = PMxDates.ParseDate(m_date.Month.ToString() + mydiv + "01/" + m_date.Year.ToString());
                    // DaysInMonth gives the real month end, for example 29 for February 2024.
                    int temp = System.DateTime.DaysInMonth(Date.Year, m_date.Month);
                    m_to = PMxDates.ParseDate(m_date.Month.ToString() + mydiv + temp.ToString() + mydiv + m_date.Year.ToString());
                    m_unit = DateEstUnit.Month;
                    m_value = 0;
                    m_range = 30;
                    break;
                case "D":
                    m_type = DateEstTypes.Approximate; // Specified day
                    m_from = m_date;
                    m_to = m_date;
                    m_unit = DateEstUnit.Day;
                    m_value = 0;
                    m_range = 0;
                    break;
                // "Y1", "1" and "R1" are different spellings of the same code; all three mean plus
                // or minus one year.
                case "Y1":
                case "1":
                case "R1":
                    yearRange(1);
                    break;
                case "Y2":
                case "2":
                case "R2":
                    yearRange(2);
                    break;
                case "Y3":
                case "3":
                case "R3":
                    yearRange(3);
                    break;
                case "Y4":
                case "4":
                case "R4":
                    yearRange(4);
                    break;
                case "Y5":
                case "5":
                case "R5":
                    yearRange(5);
                    break;
                case "Y6":
                case "6":
                case "R6":
                    yearRange(6);
                    break;
                case "Y7":
                case "7":
                case "R7":
                    yearRange(7);
                    break;
                case "Y8":
                case "8":
                case "R8":
                    yearRange(8);
                    break;
                case "Y9":
                case "9":
                case "R9":
                    yearRange(9);
                    break;
                // The letters B through J, skipping D, stand for plus or minus 2 to 9 months.
                case "B":
                case "M2":
                    monthRange(2);
                    break;
                case "C":
                case "M3":
                    monthRange(3);
                    break;
                case "E":
                case "M4":
                    monthRange(4);
                    break;
                case "F":
                case "M5":
                    monthRange(5);
                    break;
                case "G":
                case "M6":
                    monthRange(6);
                    break;
                case "H":
                case "M7":
                    monthRange(7);
                    break;
                case "I":
                case "M8":
                    monthRange(8);
                    break;
                case "J":
                case "M9":
                    monthRange(9);
                    break;
                default:
                    // Not a valid code
                    return false;
            }
            return true;
		}

		private bool processPopLink()
		{
            string mydiv = "/";

			if (m_code == "Day")
			{
				m_type = DateEstTypes.Approximate; // Specified day
				m_from = m_date;
				m_to = m_date;
				m_unit = DateEstUnit.Day;
				m_value = 1;
				m_range = 0;
			}
			else if (m_code == "Month")
			{
				m_type = DateEstTypes.Range; // Specified month
				m_from = PMxDates.ParseDate(m_date.Month.ToString() + mydiv + "01/" + m_date.Year.ToString());
				int temp = System.DateTime.DaysInMonth(Date.Year, m_date.Month);
				m_to = PMxDates.ParseDate(m_date.Month.ToString() + mydiv + temp.ToString() + mydiv + m_date.Year.ToString());
				m_unit = DateEstUnit.Month;
				m_value = 1;
				m_range = 30;
			}
			else if (m_code == "Year")
			{
				m_type = DateEstTypes.Range; // Specified year
				m_from = PMxDates.ParseDate("01/01/" + m_date.Year.ToString());
				m_to = PMxDates.ParseDate("12/31/" + m_date.Year.ToString());
				m_unit = DateEstUnit.Year;
				m_value = 1;
				m_range = 365;
			}
			else
			{
				// Expects at least three space-separated parts, such as "+/- 3 Months"; fewer
				// parts reject the code.
				string[] components = m_code.Split(new char[]{' '});
				int n = 0;

				try
				{
					// ToInt16 fails on text that is not a number or is above 32767, and the code
					// is then rejected.
					n = System.Convert.ToInt16(components[1]);
				}
				catch
				{
					return false;
				}

				if (components.Length < 3)
				{
					return false;
				}

				// Only the first letter of the unit word is checked, case-sensitively.
				if (components[2].StartsWith("D"))
				{
					dayRange(n);
				}
				else if (components[2].StartsWith("M"))
				{
					monthRange(n);
				}
				else if (components[2].StartsWith("Y"))
				{
					yearRange(n);
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// A bad code still keeps the raw date as both ends of the window, but is typed Unknown
		/// with range -1.
		/// </summary>
		private void badEst()
		{
			m_type = DateEstTypes.Unknown;
			m_code = "Bad";
			m_DisplayAs = "Bad Date Estimate";
			m_from = m_date;
			m_to = m_date;
			m_unit = DateEstUnit.Unk;
			m_value = 0;
			m_range = -1;
		}

		private bool processZIMS()
		{
			// Lowercased so that "ApproxB", "approxb" and similar spellings all match.
			string s = m_code.ToLower();
			
			if (s.StartsWith("approxb"))
			{
				m_type = DateEstTypes.Before; // Before
				m_from = UNKDate;
				m_to = m_date;
				m_unit = DateEstUnit.Day;
				m_value = -1;
				m_range = 0;
			}
			else if (s.StartsWith("approxa"))
			{
				m_type = DateEstTypes.After; // After
				m_from = m_date;
				// An open-ended "after" estimate runs to the current clock time, so To depends on
				// when it is parsed.
				m_to = DateTime.Now;
				m_unit = DateEstUnit.Day;
				m_value = -1;
				m_range = 0;
			}
			else if (s.StartsWith("+/-"))
			{
				// The same three-part layout as in PopLink applies, so a short code is rejected.
				string[] components = s.Split(new char[]{' '});
				int n = 0;

				try
				{
					n = System.Convert.ToInt16(components[1]);
				}
				catch
				{
					return false;
				}

				if (components.Length < 3)
				{
					return false;
				}

				if (components[2].StartsWith("day"))
				{
					dayRange(n);
				}
				else if (components[2].StartsWith("month"))
				{
					monthRange(n);
				}
				else if (components[2].StartsWith("year"))
				{
					yearRange(n);
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Interprets the code as a ZIMS, SPARKS or PopLink date estimation,
		/// or marks it as a bad estimate.
		/// </summary>
		private void processDateEst()
		{
			// Will throw exceptions is code isn't good.

			m_DisplayAs = m_code;

			// Check ZIMS Date Estimations
			if (processZIMS())
			{
				return;
			}

			// Check SPARKS Date Estimations
			if (processSPARKS())
			{
				return;
			}

			// Check PopLink date estimation
			if (processPopLink())
			{
				return;
			}

			// At this point, we have a bad date estimation.
			// Not exact, SPARKS, ZIMS, or PopLink.
			badEst();
		}


		/// <summary>
		/// Creates a range surrounding the date from
		/// i.)  365.25 * n days before the date to
		/// ii). 365.25 * n days after the date
		/// </summary>
		/// <param name="i">The number of years before and after</param>
		private void yearRange(int i)
		{
			m_type = DateEstTypes.Range; // +- n Years
			// Fractional days allow for leap years; for example, n = 2 gives plus or minus 730.5
			// days, while RangeInDays is 730.
			m_from = m_date.AddDays(-365.25 * i); 
			m_to = m_date.AddDays(365.25 * i);
			m_unit = DateEstUnit.Year;
			m_value = i;
			m_range = i * 365;
		}

		/// <summary>
		/// Creates a range surrounding the date from
		/// i.) 30 * n days before the date to
		/// ii) 30 * n days after the date
		/// </summary>
		/// <param name="i">The number of months before and after</param>
		private void monthRange(int i)
		{
			m_type = DateEstTypes.Range; // +- n Months
			// A month is taken as 30 days, so n = 3 gives plus or minus 90 days.
			m_from = m_date.AddDays(-30 * i);
			m_to = m_date.AddDays(30 * i);
			m_unit = DateEstUnit.Month;
			m_value = i;
			m_range = 30 * i;
		}

		/// <summary>
		/// Creates a range surrounding the date from
		/// i.) 1 * n days before the day
		/// ii) 1 * n days after the day
		/// </summary>
		/// <param name="i">The number of days before and after the date</param>
		private void dayRange(int i)
		{
			m_type = DateEstTypes.Range; // +- n days
			m_from = m_date.AddDays(-1 * i);
			m_to = m_date.AddDays(i);
			m_unit = DateEstUnit.Day;
			// Value is always 1 here, not n; RangeInDays holds the day count.
			m_value = 1;
			m_range = i;
		}

		#endregion

		public string AsString()
		{
			string myCode;
			if (m_code == null || m_code == "" || m_code == "None")
			{
				myCode = "Exact";
			}
			else
			{
				myCode = m_code;
			}
			
			return "(" + myCode + ")";
		}

		public void fromString(System.DateTime tdate, string sdateest)
		{
			
			string[] parts;
			// Takes the first token between brackets or after a colon, so "(Y2)" or "[Y2]" gives
			// "Y2". An empty or all-delimiter string means exact.
			parts = sdateest.Split(new char[]{'(', ')', ':', '[', ']'}, StringSplitOptions.RemoveEmptyEntries);
			
			if (parts.Length == 0)
			{
				this.SetDateEst(tdate, "");
			}
			else
			{
				this.SetDateEst(tdate, parts[0]);
			}
			

		}
		
	}
}
