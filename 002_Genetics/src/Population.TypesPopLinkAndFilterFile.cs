/*
 * Declares the record types used while loading and exporting population data, and implements a few
 * file and statistics routines on the population. ReadMovesPopLinkCSV reads a moves export in
 * PopLink or ZIMS format and gathers its '*' header lines through makeFilterInfo and
 * readFilterInfo. It then adds one move per matched animal to the genetic list (gMoves), the
 * demographic list (dMoves) or both. After that it recomputes the Lost, ltf and managed flags from
 * each animal's last genetic move. WriteFilterFile and ReadFilterFile store ExportFilters as a
 * line-per-field text file, so both must keep the same field order. The remaining helpers look up
 * a user-defined field value, compute mean kinship and gene diversity over a list, export a simple
 * pedigree and average GetGen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using PMxCoreData;
using static PMxCoreData.PMxWarning;

namespace Genetics
{
	public partial class Population
	{

		#region TypeDeclarations
		/// <summary>
		///		Structure to store variables that relate to the locations of the animal within the file 
		/// as a whole.
		/// </summary>
		public struct FieldPlace
		{
			/// <summary>
			/// Each int holds the position of the named field within an input record; the struct
			/// only records where fields sit, not their values.
			/// </summary>
			public int UniqueID;	// place in data file to record unique ID
			public int Dam;
			public int Sire;
			public int BDate;
			public int BEst;
			public int Age;			// age of animal
			public int DDate;
			public int DEst;
			public int DateIn;		// place in data file to record date first accessioned
			public int InEst;
			public int DateOut;		// place in data file to record the date of exit before death
			public int OutEst;
			public int Sex;
			public int BirthType;
			public int ReproStatus;	// place in data file to record reproductive status
			public int LocalID;		// place to store the local mnemonic for the local ID
			public int Location;	// place to store Locations
			public int Country;
			public int Region;
			public int AsstRepro;		// ID of animal created by artificial reproductive technology
			public int SireAR;
			public int DamAR;
			public int Assocs;
			public int HouseName;
			public int SocialGroup;
			public int Selected;
			public int DemSelected;
			public int GenHist;
			public int Alive;
			public int Dead;
			public int OtherID;
			public int Broods;
			public int Rearing;
			public int UDFs;		// array of UDF fields in problem
			/// <summary>
			/// Reference-type member, so it stays null in a default FieldPlace until an array is
			/// assigned.
			/// </summary>
			public int[] UDF;
			public int Notes;
			public int Size;
			public int MatingType;
			public int SireProbs;
			public int DamProbs;
			public int Flag;
			public int Program;
			public int ReproGoals;
			public int Vx;
			public int Entity;
		}



		/// <summary>
		/// Holds field positions for a second record layout, used the same way as FieldPlace; UDF
		/// is likewise null until assigned.
		/// </summary>
		public struct GRBFieldPlace
		{
			public int ID;
			public int SampleID;
			public int SampleDoses;
			public int ExpectedOS;
			public int Owner;
			public int Location;
			public int Motility;
			public int Concentration;
			public int Viability;
			public int Volume;
			public int Notes;
			public int UDFs;		// array of UDF fields in problem
			public int[] UDF;

		}

		/// <summary>
		/// Plain text details of one location, with no parsing or validation done here.
		/// </summary>
		public struct LocationInfo
		{
			public string mnemonic;
			public string instcode;
			public string inst;
			public string address;
			public string city;
			public string state;
			public string country;
			public string mailcode;
			public string phone;
			public string fax;
			public string email;
			public string contact;
		}

		/// <summary>
		/// Describes one data source; WriteFilterFile and ReadFilterFile serialize these fields, so
		/// a new field must be added to both in the same position.
		/// </summary>
		public struct FilterInfo
		{
			public SourceType Type;
			public List<string> text;
			public string FileName;
			public string CommonName;
			public string ScientificName;
			public string Source;
			public string SourceProject;
			public DateTime ExportedOn;
			public string SoftwareVersion;
			public string Scope;
			public string CompiledBy;
			public DateTime CurrentThu;
			public string Locations;
			public string Association;
			public List<string> OtherFilters;
			public string User;
			public string Dates;
			public DateTime StartDate, EndDate;
			public SexCode Sex;

			/// <summary>
			/// Joins the non-empty entries of text, each followed by CRLF; a null list or one with
			/// only empty strings yields the localized "No file information" text instead.
			/// </summary>
			public override string ToString()
			{
				string txt = "";
				string Nline = "\r\n";
				if (text != null)
				{
					foreach (string r in text)
					{
						if (r != "")
						{
							txt += r + Nline;
						}
					}
				}
				if (txt == "")
				{
					return StringLibrary.LookupValueFromKey("No file information");
				}
				return txt;
			}
		}

		/// <summary>
		/// Private per-animal working record, holding either a single Sire/Dam or lists of possible
		/// parents with probabilities, plus per-animal genetic arrays.
		/// </summary>
		private struct animal
		{
			public int iMatrix;
			public string ID;
			public Entity entity;
			public double size;
			public MatingType matetype;
			public BirthType birthType;
			public string Sire;
			public string Dam;
			public List<string> possSires;
			public List<double> probSires;
			public List<string> possDams;
			public List<double> probDams;
			public ParentCode sirecode;
			public ParentCode damcode;
			public SexCode sx;
			public ReproductiveStatus repro;
			public bool Selected;
			public bool DemSelected;
			public bool GenManaged;
			public bool DemManaged;
			public DateTime GoneDate;
			public bool GenHist;
			public bool Alive;
			public DateTime BDate;
			public DateEstType DOBEst;
			public DateTime DDate;
			public DateEstType DODEst;
			public string location;
			public string SocialGroup;
			public string PID;
			public string HouseName;
			public string OtherID;
			public int ReproGoals;
			public string Region;
			public string Country;
			public string Program;
			public string AsstRepro;
			public List<string> ARDams;
			public List<string> ARSires;
			public string Notes;
			public List<string> Assocs;
			public List<string> UDFs;
			public List<move> Moves;
			public List<move> dMoves;
			public Color Flag;
			public double[] F;
			public double[] Gen;
			public double[] PedKnown;
			public double[] Known;
			public double[] Fknown;
			public double[] prOffspring;
			public double Vx;
		}

		/// <summary>
		/// Groups one offspring ID with lists of candidate sire and dam IDs, their probabilities,
		/// and the sire and dam lists named AR.
		/// </summary>
		private struct MultDef
		{
			public string MultID;
			public string offspringID;
			public List<string> SireID;
			public List<double> SireProb;
			public List<string> DamID;
			public List<double> DamProb;
			public List<string> DamAR;
			public List<string> SireAR;
		}


		#endregion

		#region PopLinkAndZIMS
		/// <summary>
		/// Reads moves and poplink data into the population as a single move as birth to 
		/// last
		/// </summary>
		public bool ReadMovesPopLinkCSV(string fileName, char gdType, bool add)
		{
			//gdType='o' other, do not add other default information to gMoved or dMoved
			List<string>readin = new List<string>();
			// gdType 'B'/'b' updates both move lists, 'G'/'g' only gMoves and 'D'/'d' only dMoves;
			// any other value reads the file but changes neither list or the managed flags.
			StreamReader sr; Individual ind=null;
			move mv;
			bool isZIMS=false;
			// Data rows are split on semicolon, colon or comma; splitchar only trims commas and
			// spaces off the ends of '*' filter lines.
			char[] delStr = { ';', ':', ',' };
			char[] splitchar = { ',',' '};
			int FilterCount;
			try
			{
				// If the file cannot be opened, GenAbort reports it and nothing in the population
				// has been changed yet.
				sr = new StreamReader(fileName);
			}
			catch
			{
				GenAbort("MovesCSVReadFailed");
				return false;
			}
			// Replace mode: existing moves in the chosen lists are cleared, except a lone move
			// whose notes start with "Default", which survives until a real row replaces it.
			if (!add)
			{
				switch (gdType)
				{
					case 'B':
					case 'b':
					case 'D':
					case 'd':
						foreach (Individual i in m_ilMaster)
						{
							// Unless hasDemSel is set or the notes carry the DemSelected marker,
							// demographic selection is reset here and set again only for animals
							// that get a row.
							if (!hasDemSel)
							{
								if (!i.Notes.Contains(StringLibrary.LookupValueFromKey("DemSelected")))
								{
									i.DemSelected = false;
								}
							}
							if (i.dMoves.Count == 1)							{
								if (i.dMoves[0].notes!=null && i.dMoves[0].notes.StartsWith("Default"))
								{
									continue;
								}
							}
							i.dMoves.Clear();
						}
						break;
				}
				switch (gdType)
				{
					case 'B':
					case 'b':
					case 'G':
					case 'g':
						foreach (Individual i in m_ilMaster)
						{							
							if (i.gMoves.Count == 1)
							{
								if (i.gMoves[0].notes!=null && i.gMoves[0].notes.StartsWith("Default"))
								{
									continue;
								}
							}
							i.gMoves.Clear();
						}
						break;
				}
			}
			readin.Clear();
			// The returned index ties every later '*' line to the filter entry created for this
			// file.
			FilterCount=makeFilterInfo(fileName, SourceType.Moves);
			// An optional "PopLink" line and then an optional "ZIMS" line are skipped; only the
			// ZIMS line changes behaviour, through the notes text on each move.
			string getStr = sr.ReadLine();
			if (getStr != null && getStr.StartsWith("PopLink"))
			{
				getStr = sr.ReadLine();
			}
			if (getStr != null && getStr.StartsWith("ZIMS"))
			{
				isZIMS = true;
				getStr = sr.ReadLine();
			}
			while (getStr != null)
			{				
				if (getStr.Trim()!="")
				{
					// Lines starting with '*' are header metadata, blank lines are dropped, and
					// every other line is kept for parsing.
					if (getStr[0] == '*')
					{
						readFilterInfo(FilterCount,getStr.Trim(splitchar));
					}
					else
					{
						readin.Add(getStr);
					}
					
				}
				if (sr.EndOfStream == true)
				{
					break;
				}
				getStr = sr.ReadLine();				
			}
			sr.Close();
			string[] s;			
			// Starts at 1 so readin[0], the column header row, is not parsed as an animal.
			for (int i = 1; i < readin.Count; i++)
			{
				s = readin[i].Split(delStr);
				// Quotes are stripped from every field, but only when the first field begins with
				// a quote.
				if (s[0].StartsWith(ConstantValues.DQUOTE))
				{
					for (int j = 0; j < s.Length; j++)
					{
						s[j] = s[j].Replace(ConstantValues.DQUOTE, "");
					}
				}
				//s[8] is code
				//s[12] typeout

				//datein and typeIn
				//dateout and typeOut
				ind = GetIndividual(s[0].Trim());
				// Rows whose ID matches no individual are skipped without any message.
				if (ind != null)
				{
					mv = new move();
					if (isZIMS)
					{
						mv.notes = "From ZIMS data set";
					}
					else
					{
						mv.notes = "From PopLink data set";
					}
					mv.dataGood = true;
					// Fields used: 0 ID, 3–4 birth date and estimate, 5–6 date in and estimate, 8
					// type in, 9–10 date out and estimate, 12 type out; a row needs at least 13
					// fields for these indexes.
					ind.BirthDate = PMxDates.ParseDate(s[3]);
					ind.DOBEst.SetDateEst(ind.BirthDate, s[4].Trim());
					mv.datein = PMxDates.ParseDate(s[5]);
					mv.dateinEst.SetDateEst(mv.datein, s[6].Trim());
					string ts = s[8];
					mv.setTypeIn(ts);
					// An empty date out becomes the analysis date, the notes gain " missing
					// dateout", and the exit type is AliveOut for a living animal or Death
					// otherwise.
					if (s[9].Trim() == "")
					{
						mv.dateout = m_AnalysisDate;
						mv.notes += " missing dateout";
						if (ind.Alive)
						{
							mv.typeout = MoveType.AliveOut;
						}
						else
						{
							mv.typeout = MoveType.Death;
						}
					}
					else
					{
						mv.dateout = PMxDates.ParseDate(s[9]);
					}
					mv.dateoutEst.SetDateEst(mv.dateout, s[10].Trim());
					
					// A non-empty type out overrides the default above; a Death exit also copies
					// the exit date and its estimate to the individual's death date.
					string s1 = s[12].Trim();
					if (s1 != "")
					{
						mv.setTypeOut(s1);
						if (mv.typeout == MoveType.Death)
						{
							ind.DeathDate = mv.dateout;
							ind.DODEst = mv.dateoutEst;
						}
					}
					mv.location = "";
					switch (gdType)
					{
						case 'B':
						case 'b':
						case 'G':
						case 'g':
							
								// A lone default move is dropped when the first real row arrives;
								// later rows for the same animal are appended, giving one move per
								// row.
								if (ind.gMoves.Count == 1)
								{
									if (ind.gMoves[0].notes!=null && ind.gMoves[0].notes.StartsWith("Default"))
									{
										ind.gMoves.Clear();
									}
								}
							
							ind.gMoves.Add(mv);
							break;
					}

					switch (gdType)
					{
						case 'B':
						case 'b':
						case 'D':
						case'd':
							
								if (ind.dMoves.Count == 1)
								{
									if (ind.dMoves[0].notes != null && ind.dMoves[0].notes.StartsWith("Default"))
									{
										ind.dMoves.Clear();
									}
								}							
							if (mv.notes.Contains("missing dateout"))
							{
								mv.dateout = m_AnalysisDate;
							}
							ind.dMoves.Add(mv);
							// Gives demographic selection back to each animal that received a row,
							// under the same hasDemSel and marker conditions as the reset above.
							if(!hasDemSel)
							{
								if (!ind.Notes.Contains(StringLibrary.LookupValueFromKey("DemSelected")))
								{
									ind.DemSelected = true;
								}
							}
							break;
					}
				}
			}
			// Flag recomputation runs only for modes that load gMoves and covers every individual,
			// including those absent from the file.
			switch(gdType)
			{
				case 'B':
				case 'b':
				case 'g':
				case 'G':
					
						foreach (Individual ind1 in m_ilMaster)
						{
							if (ind1.gMoves.Count > 0)
							{
								move m = ind1.gMoves[ind1.gMoves.Count - 1];
								
								// Lost and ltf change only when the last genetic move ended on or
								// before the analysis date; ltf is true for Lost, Export or
								// Unknown exits.
								if(m.dateout.Date<=m_AnalysisDate.Date)
								{
									if(m.typeout==MoveType.Lost)
									{
										ind1.Lost=true;
									}
									else
									{
										ind1.Lost=false;
									}
									if(m.typeout==MoveType.Lost ||m.typeout==MoveType.Export||m.typeout==MoveType.Export || m.typeout==MoveType.Unknown)
									{
										ind1.ltf=true;
									}
									else
									{
										ind1.ltf=false;
									}
								}
							}
							// Note markers lock flags: GenManaged, Gone or GoneDate keep the
							// genetic flags unchanged, while DemGone or DemManaged keep the
							// demographic ones.
							bool doGen=true;
							bool doDem=true;
							if (ind1.Notes.Contains(" "+StringLibrary.LookupValueFromKey("GenManaged")))
							{
								doGen=false;
							}
							if (ind1.Notes.Contains(" " + StringLibrary.LookupValueFromKey("Gone")))
							{
								doGen=false;
							}
							if (ind1.Notes.Contains(StringLibrary.LookupValueFromKey("GoneDate")))
							{
								doGen=false;
							}
							if (ind1.Notes.Contains(StringLibrary.LookupValueFromKey("DemGone")))
							{
								doDem=false;
							}
							if (ind1.Notes.Contains(StringLibrary.LookupValueFromKey("DemManaged")))
							{
								doDem=false;
							}
							if (doGen || doDem)
							{
								if (doGen)
								{
									// Managed flags start from Selected and are then switched off
									// for exits other than AliveOut dated on or before the
									// analysis date, or for dead animals. For example, a selected
									// animal whose last move is a Death before the analysis date
									// gets GoneDate set and both flags false.
									if(ind1.Selected)
									{
										ind1.GenManaged=true;
									}
									else
									{
										ind1.GenManaged=false;
									}
								}
								if(doDem)
								{
									if(ind1.Selected)
									{
										ind1.DemManaged=true;
									}
									else
									{
										ind1.DemManaged=false;
									}
								}
								if (ind1.gMoves.Count > 0)
								{
									move m = ind1.gMoves[ind1.gMoves.Count - 1];
									if (m.typeout != MoveType.AliveOut)
									{
										if (doGen)
										{
											ind1.GoneDate = m.dateout;
										}
										
										if (m.dateout.Date <= m_AnalysisDate.Date)
										{
											if (doGen)
											{
												ind1.GenManaged = false;
											}
											if (doDem)
											{
												ind1.DemManaged = false;
											}
										}
									}
								}
								if (!ind1.Alive)
								{
									if(doGen)
									{
											ind1.GenManaged = false;
									}
									if (doDem)
									{
										ind1.DemManaged = false;
									}
								}
								
							}
						}
						break;
			}
			// Runs after all moves and flags are updated, so the rebuilt lists see the new state.
			ResetLists(true);
			return true;
		}

		
		#endregion

		#region FilterInformation
		/// <summary>
		/// Writes the filter count first, then each filter's fields in fixed order; dates use short
		/// date form, enums their int values, and lists a count line followed by the items, with
		/// "0" for a null list.
		/// </summary>
		public void WriteFilterFile()
		{
			// WorkingFolder is concatenated directly, so it must end with a path separator.
			TextWriter tw = new StreamWriter(WorkingFolder + "FilterInformation.filter");
			tw.WriteLine(ExportFilters.Count.ToString());//0
			foreach (FilterInfo f in ExportFilters)
			{
				tw.WriteLine(f.Association);
				tw.WriteLine(f.CommonName);
				tw.WriteLine(f.CompiledBy);
				tw.WriteLine(f.CurrentThu.ToShortDateString());
				tw.WriteLine(f.Dates);
				tw.WriteLine(f.EndDate.ToShortDateString());
				tw.WriteLine(f.ExportedOn.ToShortDateString());
				tw.WriteLine(f.FileName);
				tw.WriteLine(f.Locations);
				if (f.OtherFilters != null)
				{
					tw.WriteLine(f.OtherFilters.Count.ToString());
					foreach (string s in f.OtherFilters)
					{
						tw.WriteLine(s);
					}
				}
				else
				{
					tw.WriteLine("0");
				}
				tw.WriteLine(f.ScientificName);
				tw.WriteLine(f.Scope);
				tw.WriteLine(((int)f.Sex).ToString());
				tw.WriteLine(f.SoftwareVersion);
				tw.WriteLine(f.Source);
				tw.WriteLine(f.SourceProject);
				tw.WriteLine(f.StartDate.ToShortDateString());
				if (f.text != null)
				{
					tw.WriteLine(f.text.Count.ToString());
					foreach (string s in f.text)
					{
						tw.WriteLine(s);
					}
				}
				else
				{
					tw.WriteLine("0");
				}
				tw.WriteLine(((int)f.Type).ToString());
				tw.WriteLine(f.User);
			}
			tw.Close();
		}

		public bool ReadFilterFile()
		{
			// Clears ExportFilters first, so a failed read leaves only the filters parsed before
			// the error; any format error returns false.
			ExportFilters.Clear();
			string filename = WorkingFolder + "FilterInformation.filter";
			TextReader tr = null;
			
			FilterInfo f=new FilterInfo();
			int ct,ct1,i;
			try
			{
				tr = new StreamReader(filename);
				// ToInt16 limits the filter count to 32767.
				ct=Convert.ToInt16(tr.ReadLine());
				for(i=0;i<ct;i++)
				{
					f.Association = tr.ReadLine();
					f.CommonName = tr.ReadLine();
					f.CompiledBy = tr.ReadLine();
					// Dates are parsed with the current culture and written by ToShortDateString,
					// so the file only round-trips under matching culture settings;
					// CurrentnessDate ends up as the last filter's value.
					f.CurrentThu = Convert.ToDateTime(tr.ReadLine());
					CurrentnessDate = f.CurrentThu;
					f.Dates = tr.ReadLine();
					f.EndDate = Convert.ToDateTime(tr.ReadLine());
					f.ExportedOn = Convert.ToDateTime(tr.ReadLine());
					f.FileName = tr.ReadLine();
					f.Locations = tr.ReadLine();
					ct1=Convert.ToInt32(tr.ReadLine());
					// New lists for each entry keep filters from sharing lists, even though the
					// struct variable f is reused.
					f.OtherFilters= new List<string>();
					for(int j=0;j<ct1;j++)
					{
						f.OtherFilters.Add(tr.ReadLine());
					}
					f.ScientificName = tr.ReadLine();
					f.Scope = tr.ReadLine();
					f.Sex = (SexCode)Convert.ToInt32(tr.ReadLine());
					f.SoftwareVersion = tr.ReadLine();
					f.Source = tr.ReadLine();
					f.SourceProject = tr.ReadLine();
					f.StartDate = Convert.ToDateTime(tr.ReadLine());
					ct1 = Convert.ToInt32(tr.ReadLine());
					f.text = new List<string>();
					for (int j = 0; j < ct1; j++)
					{
						f.text.Add(tr.ReadLine());
					}
					f.Type=(SourceType)Convert.ToInt32(tr.ReadLine());
					f.User=tr.ReadLine();

					ExportFilters.Add(f);
				}
				tr.Close();
			}
			catch
			{
				if (tr != null)
				{
					tr.Close();
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the earliest CurrentThu among filters, ignoring unset dates (year 1) and any
		/// date after tomorrow; with none left it returns default(DateTime). Example: filters dated
		/// year 1 and March give March.
		/// </summary>
		private DateTime getCurrentnessDate()
		{
			DateTime d = new DateTime();
			DateTime noDate = DateTime.Now.AddDays(1);
			DateTime compdate = noDate;
			foreach (FilterInfo i in ExportFilters)
			{
				if (i.CurrentThu.Year != 1)
				{
					if (i.CurrentThu < compdate)
					{
						compdate = i.CurrentThu;
					}
				}
			}
			if (compdate == noDate)
			{
				return d;
			}
			return compdate;
		}
		#endregion

		#region
		public string GetAnimUDF(Individual ind, string UDFname)
		{
			int j;
			// Looks up the trimmed name in m_UDFvars and uses its position as the index into the
			// individual's UDF values; an unknown name or a too-short value list returns "".
			j = m_UDFvars.IndexOf((UDFname.Trim()));
			if (j < 0)
			{
				return "";
			}
			if (ind.UDF.Count <= j)
			{
				return "";
			}
			return ind.UDF[j];
		}

		/// <summary>
		///  Compute the mean coefficient of an individual list. Treats animals in the list as 
		///  a random mating population - affects this value by being inbred itself.  Not likely a
		///  good tool for inbreeding regression. Likely a great tool for individuals
		/// </summary>
		public double[] GetMKofIndividualList(List<Individual> iList)
		{
			// An empty list returns null; each entry is the individual's mean kinship with every
			// list member, itself included. Two unrelated non-inbred animals each get (0.5 + 0) /
			// 2 = 0.25.
			if(iList.Count==0)
			{
				return null;
			}
			double[] mk = new double[iList.Count];
			double mk1 = 0;
			int k = 0;
			foreach (Individual i in iList)
			{
				mk1 = 0;
				foreach (Individual j in iList)
				{
					mk1 += GetKinship(i, j);
				}
				mk[k] = mk1/iList.Count;
				k++;
			}
			return mk;
		}

		/// <summary>
		///  Compute the mean diversity (1-gd) of an individual list. Treats animals in the list as 
		///  a random mating population - affects this value by animals being inbred itself.  
		///  Not likely a great tool for inbreeding regression. Likely a great tool for combinations 
		/// </summary>
		public double GetGDofIndividualList(List<Individual> iList)
		{
			// Sums self-kinships and each unordered pair once, doubling pairs to count all n²
			// ordered pairs. Two unrelated non-inbred animals give 1 − (1.0 + 0) / 4 = 0.75; an
			// empty list gives NaN.
			double t1 = 0, t2 = 0;
			double n = iList.Count;
			foreach (Individual i in iList)
			{
				t1 += GetKinship(i, i);
			}
			for (int i=0;i<n-1;i++)
			{
				for (int j = i+1; j < n; j++)
				{
					t2 += GetKinship(iList[i], iList[j]);
				}
			}
			return 1.0-(t1 + 2.0 * t2) / (n * n);
		}

		/// <summary>
		/// Writes the simple pedigree information to a csv or tab delimited file to transfer
		/// to a third party program
		/// </summary>
		public bool WriteIDPedigreeToFile()
		{
			string dlim;
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Filter = "TXT Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv";
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Names ending in "txt" get tab delimiters and all others commas; a cancelled
				// dialog or a file that cannot be opened returns false.
				if (saveFileDialog1.FileName.EndsWith("txt"))
				{
					dlim = "\t";
				}
				else
				{
					dlim = ",";
				}
				string s = "";
				TextWriter tw;
				int sire, dam;
				try
				{
					tw = new StreamWriter(saveFileDialog1.FileName);
				}
				catch 
				{
					return false;
				}
				tw.WriteLine("Stbk#"+dlim+"DOB"+ dlim+"Dam"+dlim+
					"Sire" + dlim + "ME" + dlim + "MA" + dlim + "PA");
				foreach (Individual i in IndividualListMaster)
				{
					s = i.ID + dlim;
					s += i.BirthDate.ToShortDateString() + dlim;
					// Only the first listed dam and sire are written, with "-1" for a missing
					// parent. ME, MA and PA are the iMatrix indexes of the animal, its dam and its
					// sire.
					if (i.Dam.Count>0)
					{
						s += i.Dam[0].ID + dlim;
						dam = i.Dam[0].iMatrix;
					}
					else
					{
						s += "-1" + dlim;
						dam = -1;
					}
					if (i.Sire.Count > 0)
					{
						s += i.Sire[0].ID + dlim;
						sire = i.Sire[0].iMatrix;
					}
					else
					{
						s += "-1" + dlim;
						sire = -1;
					}
					s += i.iMatrix.ToString() + dlim + dam.ToString() + dlim + sire.ToString();
					tw.WriteLine(s);
				}
				tw.Close();
				return true;
			}
			return false;
		}

		public double GetMeanGen(List<Individual> iList)
		{
			double ap = 0;
			foreach (Individual i1 in iList)
			{
				ap += i1.GetGen(Assumptions);
			}
			// An empty list gives 0/0, so the result is NaN rather than an error.
			ap = ap / iList.Count;
			return ap;
		}
		#endregion
	}
}
