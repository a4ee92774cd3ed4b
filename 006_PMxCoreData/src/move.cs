/*
 * Records one stay at a location: how and when an individual arrived and left, each date paired
 * with a DateEstType. The constructor fills placeholders, setTypeIn and setTypeOut map free text
 * to MoveType by a short prefix, and DatesUsable reports whether both date estimates and the
 * dataGood flag allow the stay to be used.
 */
using System;
using System.Windows.Forms;

namespace PMxCoreData
{
	/// <summary>
	/// Summary description for move.
	/// </summary>
	public class move
	{
		public bool dataGood; // used as a flag in the import routine
		public MoveType typein;
		public DateTime datein;
		public DateEstType dateinEst;
		public MoveType typeout;
		public DateTime dateout;
		public DateEstType dateoutEst;
		public string location;
		public string notes;

		/// <summary>
		/// False when either estimate is Before, After, Undefined or Unknown, or when dataGood is
		/// false; Exact, Approximate and Range estimates pass.
		/// </summary>
		public bool DatesUsable
		{
			get
			{
				if((dateinEst.Type == DateEstTypes.After) || (dateinEst.Type == DateEstTypes.Before)
					|| (dateinEst.Type == DateEstTypes.Undefined)|| (dateinEst.Type == DateEstTypes.Unknown))
				{
					return false;
				}
				else if((dateoutEst.Type == DateEstTypes.After) || (dateoutEst.Type == DateEstTypes.Before)
					|| (dateoutEst.Type == DateEstTypes.Undefined)|| (dateoutEst.Type == DateEstTypes.Unknown))
				{
					return false;
				}
				else if(dataGood == false)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// datein starts at the DateTime default of year 1 and dateout at today, both set as exact
		/// estimates, and dataGood stays false, so DatesUsable is false until an import sets it.
		/// </summary>
		public move()
		{
			typein = MoveType.Unknown;
			typeout = MoveType.Unknown;
			datein = new System.DateTime();
			dateout = DateTime.Today;
			notes = "missing dateout";
			location = "Unknown";
			dateinEst = new DateEstType();
			dateoutEst = new DateEstType();
			this.dataGood = false;
			dateinEst.SetDateEst(datein);
			dateoutEst.SetDateEst(dateout);
		}

		public void setTypeIn(string mtype)
		{

			MoveType t = MoveType.Unknown;

			// Codes shorter than four characters become Unknown; otherwise only the first four,
			// lowercased, are compared, so "Hatched" and "birth" both give Birth.
			if ((mtype == null) || (mtype.Length < 4))
			{
				typein = t;
				return;
			}

			mtype = mtype.Substring(0,4).ToLower().Trim();
		
			switch (mtype)
			{
				case "birt": { t = MoveType.Birth; break;}
				case "hatc": { t = MoveType.Birth; break;}
				case "capt": { t = MoveType.Capture; break;}
				case "reca": { t = MoveType.Capture; break;}
				case "foun": { t = MoveType.Found; break;}
				case "impo": { t = MoveType.Import; break;}
				case "left": { t = MoveType.LeftEntry; break;}
				case "entr": { t = MoveType.LeftEntry; break;}
				case "aliv": { t = MoveType.AliveIn; break;}
				case "retu": { t = MoveType.AliveIn; break;}
				default: {t = MoveType.Unknown; break;}
			}

			typein = t;
		}

		public void setTypeOut(string mtype)
		{

			MoveType t = MoveType.Unknown;

			// Uses a three-character prefix instead, so "Died" and "Death" both give Death; a
			// prefix with no case leaves Unknown.
			if ((mtype == null) || (mtype.Length < 3))
			{
				typeout = t;
				return;
			}

			mtype = mtype.Substring(0,3).ToLower().Trim();

			switch (mtype)
			{
				case "die": { t = MoveType.Death; break; }
				case "dea": { t = MoveType.Death; break; }
				case "rel": { t = MoveType.Release; break; }
				case "los": { t = MoveType.Lost; break; }
				case "ltf": { t = MoveType.Lost; break; }
				case "exp": { t = MoveType.Export; break; }
				case "exi": { t = MoveType.RightExit; break; }
				case "rig": { t = MoveType.RightExit; break; }
				case "ali": { t = MoveType.AliveOut; break; }
			}

			typeout = t;
		}
	}
}
