using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using PMxCoreData;

namespace Genetics
{
	/// <summary>
	/// Population allows the reading of a coded study book file
	/// Accumulates lost genes by sex and age group.
	/// Opens file, resets, reads morts, moves, births records.
	/// </summary>

	public partial class Population
	{
		/// <summary>
		/// Reads and sets a passed move record
		/// </summary>

		public move ProcessNewMove(string moveText)
		{
			// The move record is positional: field 2 is the date in, 3 its estimate flag, 4
			// TypeIn, 5 date out, 6 its estimate flag, 7 TypeOut and 8 notes. A short record
			// returns early with only the fields present set.
			char[] delimiter = new char[] { ';', ':', ',', '\t' };
			string[] atext = moveText.Split(delimiter);
			move m = new move();
			// Fewer than three fields means there is no date in, so the record aborts and the
			// empty move is returned.
			if (atext.GetUpperBound(0) < 2)
			{
				GenAbort("IncompleteMoveRecord");
				return m;
			}

			// Field 2 is parsed before any estimate flag is read, so a record that ends here still
			// gets its date in.
			m.datein = PMxDates.ParseDate(atext[2]);
			if (atext.GetUpperBound(0) < 3)
			{
				m.dateinEst.SetDateEst(m.datein, "");
				return m;
			}

			// A four-character date such as 1998 is a year only, so it is marked "Y" and any
			// estimate flag in field 3 is ignored.
			if (atext[2].Length == 4)
				m.dateinEst.SetDateEst(m.datein, "Y"); // YearOnly date test support for unknown date - date fixed then.
			else
				m.dateinEst.SetDateEst(m.datein, atext[3].Trim());

			if (atext.GetUpperBound(0) < 4) return m; // no TypeIn
			m.setTypeIn(atext[4]);

			if (atext.GetUpperBound(0) < 5) return m; // no DateOut
			// A blank date out leaves dateout at its default, and notes are only reset to empty
			// when a date out is present.
			if (atext[5].Trim() != "")
			{
				m.dateout = PMxDates.ParseDate(atext[5]);
				m.notes = "";
			}

			if (atext.GetUpperBound(0) < 6)
			{
				m.dateoutEst.SetDateEst(m.dateout, "");
				return m;
			}
			// This tests the raw field length, so a blank date out never takes the year-only
			// branch.
			if (atext[5].Length == 4)
				m.dateoutEst.SetDateEst(m.dateout, "Y"); // YearOnly date test support for unknown date - date fixed then.
			else
				m.dateoutEst.SetDateEst(m.dateout, atext[6].Trim());

			if (atext.GetUpperBound(0) < 7) return m;	// no TypeOut
			m.setTypeOut(atext[7]);

			if (atext.GetUpperBound(0) < 8) return m;	// no notes
			// Notes are appended after any text already in m.notes, separated by a space.
			if (atext[8].Trim() != "")
			{
				if (m.notes.Length > 0)
					m.notes = m.notes + " " + atext[8].Trim();
				else
					m.notes = atext[8].Trim();
			}

			return m;
		}

		/// <summary>
		/// read up to 6 digit header row
		/// Ver 1.51  Add instance where no check is needed
		/// </summary>

		public bool readFieldPlaces(string fldText)
		{
			return readFieldPlaces(fldText, true);
		}

		/// <summary>
		/// Every position starts at -1 so a column missing from the header stays recognisably
		/// absent; callers test for values below zero.
		/// </summary>
		public bool readFieldPlaces(string fldText, bool checkFields)
		{
			fieldplace.UniqueID = -1;
			fieldplace.Dam = -1;
			fieldplace.Sire = -1;
			fieldplace.BDate = -1;
			fieldplace.BEst = -1;
			fieldplace.Age = -1;
			fieldplace.DDate = -1;
			fieldplace.DEst = -1;
			fieldplace.DateIn = -1;
			fieldplace.InEst = -1;
			fieldplace.DateOut = -1;
			fieldplace.OutEst = -1;
			fieldplace.Sex = -1;
			fieldplace.BirthType = -1;
			fieldplace.ReproStatus = -1;
			fieldplace.LocalID = -1;
			fieldplace.Location = -1;
			fieldplace.Country = -1;
			fieldplace.Region = -1;
			fieldplace.AsstRepro = -1;
			fieldplace.SireAR = -1;
			fieldplace.DamAR = -1;
			fieldplace.Assocs = -1;
			fieldplace.HouseName = -1;
			fieldplace.SocialGroup = -1;
			fieldplace.Selected = -1;
			fieldplace.DemSelected = -1;
			fieldplace.GenHist = -1;
			fieldplace.Alive = -1;
			fieldplace.Dead = -1;
			fieldplace.OtherID = -1;
			fieldplace.Broods = -1;
			fieldplace.Rearing = -1;
			fieldplace.UDFs = -1;
			// A new array is allocated on each call, so at most 100 unrecognised columns are kept
			// as UDFs and the rest are dropped.
			fieldplace.UDF = new int[100];
			for (int i = 0; i < fieldplace.UDF.Length; i++)
				fieldplace.UDF[i] = -1;
			fieldplace.Notes = -1;
			fieldplace.Size = -1;
			fieldplace.MatingType = -1;
			fieldplace.SireProbs = -1;
			fieldplace.DamProbs = -1;
			fieldplace.Flag = -1;
			fieldplace.Program = -1;
			fieldplace.ReproGoals = -1;
			fieldplace.Vx = -1;
			fieldplace.Entity = -1;

			int UDFWhere = 0;
			char[] delimiter = new char[] { ',', ';', ':', '\t' };
			fldText = fldText.Trim();
			string[] fld = fldText.Split(delimiter);
			for (int i = 0; i < fld.Length; i++)
			{

				string var = fld[i].Trim();
				// Empty names are skipped but their index is still counted, so positions keep
				// matching the column numbers of data rows.
				if ((var == "") || (var[0] == '*'))
					continue;   //  *Fields may occur if a group is loaded

				// The first match wins for Dam, Sire, Alive and BDate, so a repeated header keeps
				// its earliest column. For the other fields the last match wins.
				switch (var.ToUpper())
				{
					case "UNIQUEID":
					case "STUD_ID":
					case "STUDBOOK":
					case "STUDBOOKID":
					case "ID":
						fieldplace.UniqueID = i;
						break;
					case "DAM_ID":
					case "DAMID":
					case "DAM":
						// A header with both DAM_ID and DAM uses whichever comes first.
						if (fieldplace.Dam < 0) fieldplace.Dam = i;
						break;
					case "SIRE_ID":
					case "SIREID":
					case "SIRE":
						if (fieldplace.Sire < 0) fieldplace.Sire = i;
						break;
					case "SEX":
						fieldplace.Sex = i;
						break;
					case "SELECTED":
					case "GENSELECTED":
					case "SELECT":
						fieldplace.Selected = i;
						break;
					case "DEMSELECTED":
					case "DSELECTED":
						fieldplace.DemSelected = i;
						hasDemSel = true;
						break;
					case "GENHIST":
					case "GENHISTORY":
						fieldplace.GenHist = i;
						break;
					case "BIRTHTYPE":
						fieldplace.BirthType = i;
						break;
					case "COUNT":
					case "SIZE":
						fieldplace.Size = i;
						break;
					case "ENTITY":
					case "GROUP":
						fieldplace.Entity = i;
						break;
					case "REPROSTATUS":
					case "REPROSTAT":
					case "REPSTAT":
						fieldplace.ReproStatus = i;
						break;
					case "ALIVE":
					case "LIVING":
						if (fieldplace.Alive < 0) fieldplace.Alive = i;
						break;
					case "DEAD":
						fieldplace.Dead = i;
						break;
					case "DOB":
					case "BDATE":
					case "BIRTHDATE":
						if (fieldplace.BDate < 0) fieldplace.BDate = i;
						break;
					case "BIRTH_EST":
					case "DOBEST":
						fieldplace.BEst = i;
						break;
					case "AGE":
						fieldplace.Age = i;
						break;
					case "DEATHDATE":
					case "DDATE":
					case "DOD":
						fieldplace.DDate =  i;
						break;
					case "DODEST":
					case "DEATH_EST":
						fieldplace.DEst = i;
						break;
					case "DATEIN":
						fieldplace.DateIn = i;
						break;
					case "IN_EST":
					case "DATEIN_EST":
						fieldplace.InEst = i;
						break;
					case "DATEOUT":
						fieldplace.DateOut = i;
						break;
					case "OUT_EST":
					case "DATEOUT_EST":
						fieldplace.OutEst = i;
						break;
					case "LOCATION":
					case "POPULATION":
					case "POP":
						fieldplace.Location = i;
						break;
					case "PROGRAM":
					case "REGION":
						fieldplace.Region = i;
						readRegion = true;
						break;
					case "ASSOC":
					case "ASSOCIATION":
					case "ASSOCS":
					case "ASSOCIATIONS":
						fieldplace.Assocs = i;
						readIAssocs = true;
						break;
					case "COUNTRY":
						fieldplace.Country = i;
						break;
					case "ASSTREP":
					case "ASSTREPRO":
					case "ASSISTEDTREPRODUCTION":
						fieldplace.AsstRepro = i;
						break;
					case "LOCALID":
					case "LOCAL_ID":
						fieldplace.LocalID = i;
						break;
					case "COMMENT":
						// A COMMENT column also marks the next column as the start of the UDFs, so
						// a header "ID,DAM,COMMENT" gives Notes = 2 and UDFs = 3.
						fieldplace.UDFs = i+1;
						fieldplace.Notes = i;
						break;
					case "OTHERID":
						fieldplace.OtherID = i;
						break;
					case "SOCIAL":
					case "SOCIALGRP":
					case "SOCIALGROUP":
						fieldplace.SocialGroup = i;
						break;
					case "HOUSENAME":
					case "NAME":
						fieldplace.HouseName = i;
						break;
					case "NOTES":
						fieldplace.Notes = i;
						break;
					case "UDFS":
					case "UDF1":
					case "UDF":
						fieldplace.UDFs = i;
						readUDFs = true;
						break;
					case "VX":
						fieldplace.Vx = i;
						break;
					// Any unrecognised name is taken as a user field, and its name is added to
					// m_UDFvars in the same order as its UDF slot.
					default:  // UDF - not sure of what doesn't end here due to above Commment
						if (UDFWhere < fieldplace.UDF.Length)
						{
							fieldplace.UDF[UDFWhere] = i;
							UDFWhere++;
							// m_UDFvars is never cleared here, so names build up across calls.
							m_UDFvars.Add(var);
							readUDFs = true;
						}
						break;
				}
			}

			// When checkFields is false, a header without UniqueID or Dam is still accepted.
			if (checkFields)
			{
				if (fieldplace.UniqueID < 0 || fieldplace.Dam < 0 )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Bring in field places for GRBase extracts
		/// </summary>
		/// <param name="fldText"></param>
		/// <returns></returns>

		public bool readGRBFieldPlaces(string fldText)
		{
			GRBfieldplace.ID = -1;
			GRBfieldplace.SampleID = -1;
			GRBfieldplace.SampleDoses = -1;
			GRBfieldplace.ExpectedOS = -1;
			GRBfieldplace.Owner = -1;
			GRBfieldplace.Location = -1;
			GRBfieldplace.Motility = -1;
			GRBfieldplace.Concentration = -1;
			GRBfieldplace.Viability = -1;
			GRBfieldplace.Volume = -1;
			GRBfieldplace.Notes = -1;

			int UDFWhere = 0;
			char[] delimiter = new char[] { ',', ';', ':', '\t' };
			fldText = fldText.Trim();
			string[] fld = fldText.Split(delimiter);
			for (int i = 0; i < fld.Length; i++)
			{
				string var = fld[i].Trim();
				if ((var == "") || (var[0] == '*'))
					continue;   //  *Fields may occur if a group is loaded

				switch (var.ToUpper())
				{
					case "UNIQUEID":
					case "STUD_ID":
					case "STUDBOOK":
					case "STUDBOOKID":
					case "ID":
					case "INDIVIDUALID":
					case "INDIVIDUAL":
						GRBfieldplace.ID = i;
						break;
					case "SAMPLEID":
					case "SAMPLE":
					case "SAMPLE#":
					case "SAMPLENO":
					case "SAMPLENUM":
						GRBfieldplace.SampleID = i;
						break;
					case "SAMPLEDOSES":
					case "DOSES":
					case "DOSE":
						GRBfieldplace.SampleDoses = i;
						break;
					case "EXPECTEDOS":
					case "EXPECTEDOFFSPRING":
					case "EXPECTED#OFFPSRING":
					case "OFFSPRING":
						GRBfieldplace.ExpectedOS = i;
						break;
					case "OWNER":
					case "SAMPLEOWNER":
						GRBfieldplace.Owner = i;
						break;
					case "LOCATION":
						GRBfieldplace.Location = i;
						break;
					case "MOTILITY":
						GRBfieldplace.Motility = i;
						break;
					case "CONCENTRATION":
					case "CONC":
						GRBfieldplace.Concentration = i;
						break;
					case "VIABILITY":
					case "VIAB":
						GRBfieldplace.Viability = i;
						break;
					case "VOLUME":
					case "VOL":
						GRBfieldplace.Volume = i;
						break;
					case "NOTES":
						GRBfieldplace.Notes = i;
						break;
					case "UDFS":
					case "UDF1":
					case "UDF":
						GRBfieldplace.UDFs = i;
						readGRBUDFs = true;
						break;
					default:  // UDF - not sure of what doesn't end here due to above Commment
						// GRBfieldplace.UDF is not reallocated here, so its length and its earlier
						// contents come from elsewhere.
						if (UDFWhere < GRBfieldplace.UDF.Length)
						{
							GRBfieldplace.UDF[UDFWhere] = i;
							UDFWhere++;
							m_UDFvars.Add(var);
							readGRBUDFs = true;
						}
						break;
				}
			}

			// Only the individual ID column is required in a sample-bank header.
			if (GRBfieldplace.ID < 0)
				return false;
			return true;
		}

		/// <summary>
		///	the main routine for CSV pedigree files
		/// </summary>

		private bool ReadPedigreeCSV(List<animal> animals, string fileName)
		{

			StreamReader bkRdr;
			try { bkRdr = new StreamReader(fileName); }
			catch
			{
				GenAbort("PedigreeReadFailed");
				return false;
			}

			List<string> arrText = new List<string>();

			// The filter-info slot is created before reading, so star lines and the LOCATIONS,
			// STATUS and DATES lines can be stored against this file.
			int fiIndex = makeFilterInfo(fileName, SourceType.Primary);

			string sItem = bkRdr.ReadLine();
			if (sItem == null)
			{
				bkRdr.Close();
				GenAbort("PedigreeReadFailed");
				return false;
			}
			// Only one leading marker line is skipped. A $Scenario line is kept and read as data.
			if (sItem.StartsWith("PopLink"))
				sItem = bkRdr.ReadLine();       // Pop link 2 has a first line of form PopLink 2.0
			else if(sItem.StartsWith("ZIMS"))
                sItem = bkRdr.ReadLine();		// ZIMS has the first line as ZIMS - ignore

			else if (sItem.StartsWith("$Scenario"))
				fromVortex = true;

			char[] delimiterSpaceOrComma = new char[] { ',', ' ' };
			while (sItem != null)
			{
				//**** Ignore empty rows
				if (sItem.Trim() != "" && !sItem.ToLower().StartsWith("number of animals"))
				{
					// Brackets become spaces rather than being removed, so the text on either side
					// stays separate.
					if (sItem.Contains("[") || sItem.Contains("]"))
					{
						//OK to strip brackets because no zoos have names (yet)
						sItem = sItem.Replace('[', ' ');
						sItem = sItem.Replace(']', ' ');
					}

					// A line starting with '$' is not stored as data. Star lines are stored, and
					// also go to the filter info.
					if (sItem[0] != '$')  // PMx exclusion for animals in other populations
						arrText.Add(sItem.Trim().ToUpper());

					if (sItem[0] == '*')
						readFilterInfo(fiIndex, sItem.Trim(delimiterSpaceOrComma));
				}
				sItem = bkRdr.ReadLine();
			}
			bkRdr.Close();

			//*****  Start reading the specific rows

			char[] delimiter = new char[] { ';', ':', '\t' };
			int FieldRow = -1;
			int j;
			// The header search stops after about 31 lines, so a header placed lower is never
			// found and the file aborts below.
			for (j = 0; j < arrText.Count; j++)
			{
				if (arrText[j].StartsWith("* ID") || arrText[j].StartsWith("STUD_ID") || arrText[j].StartsWith("STUDBOOKID")
						|| arrText[j].StartsWith("*FIELDS:") || arrText[j].StartsWith("ID;"))
				{
					string fieldText = arrText[j];
					if (!readFieldPlaces(fieldText))
					{
						GenAbort("Pedigree File header is missing or incomplete.");	// or there is no pop link heading
						return false;
					}
					FieldRow = j;
					break;
				}

				if (j > 30)
					break;  // handles samples or xls copy/paste including clipboard

			}

			// This overrides any ReproStatus column found in the header with 99.
			if (fromVortex)
				fieldplace.ReproStatus = 99;

			if (PedFileSource == FileSource.PopLink || PedFileSource == FileSource.ZIMS)
			{ 
				if (fieldplace.ReproStatus == -1)		// PopLink 2,  may not have RS - assume 9 (unknown) for all
					fieldplace.ReproStatus = 99;
			}

			// This check also fails when no header row matched, because every field place
			// then keeps its earlier value.
			if (FieldRow < 0 || fieldplace.Dam < 0 || fieldplace.UniqueID < 0)
			{
				GenAbort("Pedigree File header is missing or incomplete.");		// or there is no pop link heading
				return false;
			}

			//  *********  Read through the rest of the animals

			char[] delimiterSpace = new char[] { ' ' };
			for (j = 0; j < arrText.Count; j++)
			{
				string sD = arrText[j];

				// Any exception in a record aborts the whole read and names the failing record.
				try
				{
					if (j == FieldRow) continue;

					if (sD.Length < 3) continue;	    // occurs with Vortex, ignore
					if (sD.StartsWith("STUDBOOKID;")) 
						continue;	// error condition

					if (fromVortex && sD.StartsWith("ID;"))
						continue;

					// Star lines other than date lines go on to the checks below rather than being
					// skipped.
					if (sD[0] == '*')	// don't know what it contains - would not be FieldRow or fields
					{
						if (sD.Contains("ANALYSIS DATE:") || sD.Contains("EXPORT ON") || sD.Contains("EXPORTED ON"))	// ZIMS has export on : date time, not euro format date
						{
							string[] atext = sD.Split(delimiterSpace, StringSplitOptions.RemoveEmptyEntries);
							foreach (string s in atext)
							{
								if (s.Contains("/") && s.Length > 7)
								{
									DateTime dt = PMxDates.ParseEuroDate(s);
									// A parsed year of 1900 or earlier is taken as a failed parse,
									// so the analysis date is left unchanged and the rest of the
									// line is not scanned.
									if (dt.Year <= 1900)
										break;
									m_AnalysisDate = dt;
									break;
								}
								if (s.Contains("-") && s.Length > 7)
								{
									DateTime dt = PMxDates.ParseDate(s);
									if (dt.Year <= 1900)
										break;
									m_AnalysisDate = dt;
									break;
								}
							}
							continue;
						}
					}

					if (sD.StartsWith("STUD_ID"))  // no Star start
						continue;

					if (sD.StartsWith("LOCATIONS:"))
					{
						readFilterInfo(fiIndex, sD.Trim(delimiterSpaceOrComma));
						continue;
					}

					if (sD.StartsWith("DATES:") || sD.StartsWith("*DATES:"))	// Start of History star in Vortex
					{
						if (sD[0] != '*')
							readFilterInfo(fiIndex, sD.Trim(delimiterSpaceOrComma));

						string[] atext = arrText[j].Split(delimiterSpace, StringSplitOptions.RemoveEmptyEntries);
						// A line that is just "DATES:" carries no range and is skipped.
						if (atext.GetLength(0) == 1) continue;		// maybe no pedigree history in Vortex
						if (atext[1].Contains("/"))
						{
							m_StartDate = PMxDates.ParseEuroDate(atext[1]);
							if (atext.GetLength(0) > 3)
								m_AnalysisDate = PMxDates.ParseEuroDate(atext[3]);
						}
						else if (atext[1].Contains("-"))
						{
							m_StartDate = PMxDates.ParseDate(atext[1]);
							if (atext.GetLength(0) > 3)
								m_AnalysisDate = PMxDates.ParseDate(atext[3]);
						}
						else if (atext.GetLength(0) > 3)
						{
							// Without '/' or '-', tokens 3 and 7 are taken as bare years and given
							// January 1 by appending "0101".
							m_StartDate = PMxDates.ParseDate(atext[3].Trim() + "0101");
							if (atext.GetLength(0) > 7)
								m_AnalysisDate = PMxDates.ParseDate(atext[7].Trim() + "0101");
						}
						continue;
					}

					// The extra space before DATES moves every token one place to the right, so
					// token 2 is the start date and token 4 is the analysis date.
					if (sD.StartsWith("*  DATES:") || sD.StartsWith("* DATES:"))  // Studbook history in Vortex
					{
						string[] atext = arrText[j].Split(delimiterSpace, StringSplitOptions.RemoveEmptyEntries);
						if (atext.GetLength(0) < 3) continue;  // maybe no pedigree history in Vortex
						if (atext[2].Contains("/"))
						{
							m_StartDate = PMxDates.ParseEuroDate(atext[2]);
							if (atext.GetLength(0) > 4)
								m_AnalysisDate = PMxDates.ParseEuroDate(atext[4]);
						}
						else if (atext[2].Contains("-"))
						{
							m_StartDate = PMxDates.ParseDate(atext[2]);
							if (atext.GetLength(0) > 4)
								m_AnalysisDate = PMxDates.ParseDate(atext[4]);
						}
						else if (atext.GetLength(0) > 4)
						{
							m_StartDate = PMxDates.ParseDate(atext[4].Trim() + "0101");
							if (atext.GetLength(0) > 8)
								m_AnalysisDate = PMxDates.ParseDate(atext[8].Trim() + "0101");
						}
						continue;
					}

					if (sD.StartsWith("STATUS:"))
					{
						readFilterInfo(fiIndex, sD.Trim(delimiterSpaceOrComma));
						continue;
					}

					// This split omits the comma, so commas stay inside data fields.
					string[] adelim = arrText[j].Split(delimiter);
					if (sD.StartsWith("* UDFS:") || sD.StartsWith("UDFS:") || sD.StartsWith("*UDFS:"))
					{
						// Don't clear because it could be in another population in in this sbk
						for (int i = 1; i < adelim.GetLength(0); i++)
						{
							m_UDFvars.Add(adelim[i].ToUpper().Trim());
						}

						if (m_UDFvars.Count > 0)
						{
							if (m_UDFvars[m_UDFvars.Count - 1] == "")
								m_UDFvars.RemoveAt(m_UDFvars.Count - 1);		// Vortex file may end in separator
																							// Need UDF name, even blank so fields align
							for (int i = 1; i <= m_UDFvars.Count; i++)
								if (m_UDFvars[i - 1] == "")
									m_UDFvars[i - 1] = "UDF" + i.ToString();
						}
						continue;
					}
					// readAnim returns the last line it used, and the loop's j++ then moves past
					// that animal's notes lines.
					j = readAnim(animals, arrText, j);
				} catch 
				{
					GenAbort("Error in record: " + sD);
					return false;
				}
			}
			return true;
		}

		//  An animal record is read from the arrText list
		//  item is an index to the first one of the record
		//	return the index of the animal's notes, or next animal (only if error).
		// The above is a bit confusing -  reads notes too.
		private int readAnim(List<animal> animals, List<string> arrText, int i)
		{
			char[] delimiter = new char[] { ';', ':', '\t' };
			return readAnim(animals, arrText, i, delimiter);
		}

		//  Reads the record at arrText[i], split on the given delimiters, into a new animal using
		//  the column places set by readFieldPlaces. Comment and '*' lines are passed over. Lines
		//  after the record that start with "NOTES" are added to its notes, and the index of the
		//  last of them is returned. A record that cannot be read is reported and left out, and
		//  its own index is returned so the caller goes on with the next line.
		private int readAnim(List<animal> animals, List<string> arrText, int i, char[] delimiter)
		{
			string line = arrText[i].Trim();
			if (line == "" || line[0] == '#' || line[0] == '*')
				return i;

			string[] fld = line.Split(delimiter);
			for (int k = 0; k < fld.Length; k++) fld[k] = fld[k].Trim();
			// A column place outside this record's fields (such as the 98 or 99 used when a file
			// has no repro-status column) reads as empty.
			Func<int, string> col = (int place) => (place >= 0 && place < fld.Length) ? fld[place] : "";

			animal an = DefaultAnimal();
			try
			{
				if (fieldplace.UniqueID >= fld.Length || fieldplace.Dam >= fld.Length || fieldplace.Sire >= fld.Length
					|| col(fieldplace.UniqueID) == "")
					throw new FormatException();
				an.ID = col(fieldplace.UniqueID).ToUpper();

				// Several candidate parents may share one column, e.g. "A12|A40"; each then gets
				// an equal share when the pedigree is processed.
				string s = col(fieldplace.Dam).ToUpper();
				if (s != "") an.Dam = s;
				if (s.Contains("|")) an.possDams = ParseParents(s);
				s = col(fieldplace.Sire).ToUpper();
				if (s != "") an.Sire = s;
				if (s.Contains("|")) an.possSires = ParseParents(s);

				s = col(fieldplace.Sex).ToUpper();
				if (s.StartsWith("M")) an.sx = SexCode.Male;
				else if (s.StartsWith("F")) an.sx = SexCode.Female;
				else if (s.StartsWith("H") || s.StartsWith("B")) an.sx = SexCode.Hermaphrodite;
				else if (s.StartsWith("AB")) an.sx = SexCode.Abnormal;
				else if (s.StartsWith("AS")) an.sx = SexCode.Asexual;

				an.BDate = PMxDates.ParseDate(col(fieldplace.BDate));
				if (fieldplace.BEst >= 0) an.DOBEst.SetDateEst(an.BDate, col(fieldplace.BEst));
				else an.DOBEst.SetDateEst(an.BDate, col(fieldplace.BDate).Length == 4 ? "Y" : "");
				an.DDate = PMxDates.ParseDate(col(fieldplace.DDate));
				if (fieldplace.DEst >= 0) an.DODEst.SetDateEst(an.DDate, col(fieldplace.DEst));
				else an.DODEst.SetDateEst(an.DDate, col(fieldplace.DDate).Length == 4 ? "Y" : "");

				// Without an Alive or Dead column an animal is alive unless it has a death date;
				// without a Selected column every animal is selected.
				if (fieldplace.Alive >= 0) an.Alive = PedFileBoolParse(col(fieldplace.Alive));
				else if (fieldplace.Dead >= 0) an.Alive = !PedFileBoolParse(col(fieldplace.Dead));
				else an.Alive = an.DDate.Year <= 1;
				an.Selected = fieldplace.Selected < 0 || PedFileBoolParse(col(fieldplace.Selected));
				an.DemSelected = fieldplace.DemSelected < 0 ? an.Selected : PedFileBoolParse(col(fieldplace.DemSelected));
				if (fieldplace.GenHist >= 0) an.GenHist = PedFileBoolParse(col(fieldplace.GenHist));

				s = col(fieldplace.BirthType).ToUpper();
				if (s.StartsWith("CAP")) an.birthType = BirthType.CaptiveBorn;
				else if (s.StartsWith("W")) an.birthType = BirthType.WildBorn;
				else if (s.StartsWith("CON")) an.birthType = BirthType.ConceivedWild;
				else if (s != "" && !s.StartsWith("U")) an.birthType = BirthType.Other;

				s = col(fieldplace.ReproStatus).ToUpper();
				if (s.StartsWith("C")) an.repro = ReproductiveStatus.Contracepted;
				else if (s.StartsWith("F")) an.repro = ReproductiveStatus.Fertile;
				else if (s.StartsWith("S")) an.repro = ReproductiveStatus.Sterile;
				else if (s.StartsWith("P")) an.repro = ReproductiveStatus.PostReproductive;

				s = col(fieldplace.MatingType).ToUpper();
				if (s.StartsWith("SEX")) an.matetype = MatingType.Sexual;
				else if (s.StartsWith("CLO")) an.matetype = MatingType.Clonal;
				else if (s.StartsWith("SEL")) an.matetype = MatingType.Selfing;
				else if (s.StartsWith("MER")) an.matetype = MatingType.Merge;
				else if (s.StartsWith("SPL")) an.matetype = MatingType.Split;
				else if (s.StartsWith("HAP")) an.matetype = MatingType.Haploid;

				if (col(fieldplace.Entity).ToUpper().StartsWith("G")) an.entity = Entity.Group;
				if (col(fieldplace.Size) != "") an.size = Convert.ToDouble(col(fieldplace.Size));
				if (col(fieldplace.ReproGoals) != "") an.ReproGoals = Convert.ToInt32(col(fieldplace.ReproGoals));
				if (col(fieldplace.Vx) != "") an.Vx = Convert.ToDouble(col(fieldplace.Vx));

				an.location = col(fieldplace.Location);
				an.PID = col(fieldplace.LocalID);
				an.OtherID = col(fieldplace.OtherID);
				an.HouseName = col(fieldplace.HouseName);
				an.SocialGroup = col(fieldplace.SocialGroup);
				an.Region = col(fieldplace.Region);
				an.Country = col(fieldplace.Country);
				an.AsstRepro = col(fieldplace.AsstRepro);
				an.ARSires = ParseParents(col(fieldplace.SireAR));
				an.ARDams = ParseParents(col(fieldplace.DamAR));
				an.Assocs = ParseParents(col(fieldplace.Assocs));
				an.Notes = col(fieldplace.Notes);

				// UDF values run from the UDFs column to the end of the record, or sit in the
				// columns of unrecognised header names.
				if (fieldplace.UDFs >= 0)
				{
					for (int k = fieldplace.UDFs; k < fld.Length; k++) an.UDFs.Add(fld[k]);
				}
				else
				{
					for (int k = 0; k < fieldplace.UDF.Length && fieldplace.UDF[k] >= 0; k++) an.UDFs.Add(col(fieldplace.UDF[k]));
				}
			}
			catch
			{
				GenWarning("Error in record: ", line);
				return i;
			}

			while (i + 1 < arrText.Count && arrText[i + 1].Trim().ToUpper().StartsWith("NOTES"))
			{
				i++;
				string note = arrText[i].Trim();
				int c = note.IndexOfAny(new char[] { ':', ';' });
				an.Notes += "; " + (c < 0 ? "" : note.Substring(c + 1).Trim());
			}
			animals.Add(an);
			return i;
		}

	}
}
