/*
 * Builds and updates a Population's individuals from records and side files. ProcessPMI makes one
 * Individual per stored animal record, sorts it into the master, matrix, selected, managed and
 * founder lists, then links parents and offspring by ID in a second pass. The readers each load
 * one text file, where lines starting with '*' go to readFilterInfo under the number
 * makeFilterInfo returned. They attach UDFs, associations, regions, locations, moves and Vx values
 * to individuals already in m_ilMaster, so they need the population loaded first. resetAlive,
 * ResetPairCullLists and resetFounders recompute alive, managed, pair, cull and founder state
 * after the analysis date or the records change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using PMxCoreData;

namespace Genetics
{

	// Class for animal populations
	public partial class Population
	{
        #region Old PMI Methods

        // Process animals from the old PMI map file
        private bool ProcessPMI(List<animal> animals)
		{
			// Reused for each record in the first loop and again when linking parents, so it
			// always holds the individual being handled.
			Individual indiv;

			// clear the lists
			m_SomeUNKs[0] = false;
			// The three flags are raised below only for selected individuals whose known pedigree
			// is under 1, and only when hasKnown is set.
			m_SomeUNKs[1] = false;
			m_SomeUNKs[2] = false;

            // and the field occurrence array
            fieldplace.UDF = new int[100];

			// First pass: builds every individual and its list memberships; parent links wait for
			// the second loop because a parent may appear later in the list than its offspring.
			for (int i = 0; i < animals.Count; i++)
			{
				animal a = animals[i];
				// Any exception while copying a record lands in the catch, which aborts the whole
				// load naming that record's ID; individuals added before the failure stay in the
				// lists.
				try
				{
					// default is individual
					// start processing
					// is an individual or a founder
					if (a.Dam == "FOUNDER")
					{
						// A record whose Dam field is the literal "FOUNDER" becomes a Founder
						// object, which resetFounders later relies on when it casts members back
						// to Founder.
						indiv = new Founder();
						m_ilFounder.Add((Founder)indiv);
					}
					else
					{
						indiv = new Individual();
					}
					// Every record goes into m_ilMaster, whether or not it is later selected or
					// given a matrix index.
					m_ilMaster.Add(indiv);

					// simple stuff first
					if (indxed)
					{
						// With saved indices, a value of -1 or less keeps the individual out of
						// the kinship matrix, and any other value must equal the current matrix
						// count. The saved indices must therefore arrive as 0, 1, 2… with no gaps.
						// For example, if two individuals are already in the matrix, the next
						// indexed one must carry 2 or the load aborts.
						if (a.iMatrix > -1)
						{
							if (a.iMatrix != m_ilMatrix.Count)
							{
								GenAbort("Error in saved files. Re-create the PMx project.");
								return false;
							}
							indiv.iMatrix = a.iMatrix;
							m_ilMatrix.Add(indiv);
						}
					}
					else
					{
						// Without saved indices every individual enters the matrix at the next
						// free position, so the first record gets 0, the second 1, and so on.
						indiv.iMatrix = m_ilMatrix.Count;
						m_ilMatrix.Add(indiv);
					}

					indiv.ID = a.ID;
					indiv.Entity = a.entity;
					indiv.Size = a.size;

					// ancestors
					for (int j = 0; j < a.possSires.Count; j++)
					{
						// Possible sires and their probabilities are paired by position, so
						// probSires must have at least as many entries as possSires. The same
						// holds for the dams below.
						indiv.SireID.Add(a.possSires[j].Trim());
						indiv.SireProb.Add(a.probSires[j]);
					}
					for (int j = 0; j < a.possDams.Count; j++)
					{
						indiv.DamID.Add(a.possDams[j].Trim());
						indiv.DamProb.Add(a.probDams[j]);
					}

					indiv.SireCode = a.sirecode;
					indiv.DamCode = a.damcode;
					indiv.MatingType = a.matetype;
					indiv.Sex = a.sx;
					indiv.Alive = a.Alive;
                    indiv.BirthDate = a.BDate;
                    indiv.DOBEst = a.DOBEst;
					indiv.DeathDate = a.DDate;
                    indiv.DODEst = a.DODEst;
					// add the moves
					foreach (move m in a.Moves)
					{
						// Moves are appended as they come, so the last element of gMoves is the
						// last move in the record.
						indiv.gMoves.Add(m);
					}
                    // if the most recent move that has happened does not have something deleterious check it
                    if (indiv.gMoves.Count > 0)
					{
						// Only the final genetic move decides Lost and ltf, and only when its exit
						// date is on or before the analysis date. A later exit leaves both flags
						// at their defaults.
						move m = indiv.gMoves[indiv.gMoves.Count - 1];
						
                        if (m.dateout.Date <= m_AnalysisDate.Date)
                        {
                            if (m.typeout == MoveType.Lost)
                            {
                                indiv.Lost = true;
                            }
                            // Death, euthanasia, missing and unknown all count as lost to
                            // follow-up, while only a lost (missing) exit sets Lost.
                            if (m.typeout == MoveType.Death || m.typeout == MoveType.Death || m.typeout == MoveType.Lost || m.typeout == MoveType.Unknown)
                            {
                                indiv.ltf = true;
                            }
                        }
       
					}

                    // demographic moves
					foreach (move m in a.dMoves)
					{
						indiv.dMoves.Add(m);
					}
					// Files flagged by hasGone, or whose pmxversion parses to 20180310 or more,
					// already carry the managed flags and gone date. Older files rebuild them from
					// the moves and the alive flag.
					if (hasGone || (pmxversion != "" && Convert.ToInt32(pmxversion) >= 20180310))
					{
						indiv.GenManaged = a.GenManaged;
						indiv.DemManaged = a.DemManaged;
						indiv.GoneDate = a.GoneDate;
					}
					else
					{
						// need to check for gMove-type MoveDeath
						// added the demographic check for moves
						if (indiv.gMoves.Count > 0)
						{
							move m = indiv.gMoves[indiv.gMoves.Count - 1];
							// A final genetic move with any exit other than AliveOut fixes
							// GoneDate. If that exit falls on or before the analysis date, the
							// individual is neither genetically nor demographically managed.
							if (m.typeout != MoveType.AliveOut)
							{
								indiv.GoneDate = m.dateout;
								if (m.dateout.Date <= m_AnalysisDate.Date)
								{
									indiv.GenManaged = false;
									indiv.DemManaged = false;
								}
							}
						}
						// The alive flag read here is the stored one, before SetAge below
						// recomputes it.
						if (!indiv.Alive)	// might have died via demographic record
						{
							indiv.DemManaged = indiv.GenManaged = false;
						}
					}
					indiv.GenHist = a.GenHist;
					indiv.SetAge(m_AnalysisDate);	// set age calculates alive
					// An unselected individual is stripped of all managed and history flags,
					// whatever the file or version branch set above.
					indiv.Selected = a.Selected;
					if (!indiv.Selected)
					{
						indiv.DemManaged = indiv.GenManaged = indiv.GenHist = false;
					}
                    // check for DemSelected

                    if (PMIhasDemSel)
                    {
                        // When the file has no separate demographic selection, the genetic
                        // selection is reused for it.
                        indiv.DemSelected = a.DemSelected;
                    }
                    else
                    {
                        indiv.DemSelected = a.Selected;
                    }

                    // other optional items
                    indiv.Location = a.location;
					indiv.PID = a.PID;
					indiv.OtherID = a.OtherID;
					indiv.HouseName = a.HouseName;
					indiv.LifetimeReproGoal = a.ReproGoals;
					indiv.Vx = a.Vx;
					indiv.SocialGroup = a.SocialGroup;
					indiv.Country = a.Country;
					indiv.Region = a.Region;
					indiv.birthType = a.birthType;
					indiv.ReproductiveStatus = a.repro;
					indiv.Program = a.Program;
					indiv.AsstRepro = a.AsstRepro;

					indiv.Flag = a.Flag;
					// Leading semicolons are removed from the notes.
					indiv.Notes = a.Notes.TrimStart(';');

					// UDF values and associations are trimmed before being stored.
					for (int j = 0; j < a.UDFs.Count; j++)
					{
						indiv.UDF.Add(a.UDFs[j].Trim());
					}

					for (int j = 0; j < a.Assocs.Count; j++)
					{
						indiv.Associations.Add(a.Assocs[j].Trim());
					}
					// fill fieldplaces (for file list)
					if (indiv.Size > 1)
						fieldplace.Size = 99;
					// These checks, together with the Size check just above, set a field's
					// fieldplace entry to 99 as soon as any one individual holds a non-default
					// value in it. Nothing in this loop clears an entry again.
					if (indiv.Entity == Entity.Group)
						fieldplace.Entity = 99;
					if (indiv.Program != "")
						fieldplace.Program = 99;
					if (indiv.Flag != Color.White)
						fieldplace.Flag = 99;
					if (indiv.MatingType != MatingType.Sexual)
						fieldplace.MatingType = 99;
					if (indiv.birthType != BirthType.Unknown)
						fieldplace.BirthType = 99;
					if (indiv.DamID.Count > 1 ||
						(indiv.DamProb.Count > 0 && indiv.DamProb[0] < 1))
						fieldplace.DamProbs = 99;
					if (indiv.SireID.Count > 1 ||
						(indiv.SireProb.Count > 0 && indiv.SireProb[0] < 1))
						fieldplace.SireProbs = 99;
					if (indiv.LifetimeReproGoal >= 0)
						fieldplace.ReproGoals = 99;
					if (indiv.ReproductiveStatus != ReproductiveStatus.Unknown)
						fieldplace.ReproStatus = 99;
					if (indiv.PID != "")
						fieldplace.LocalID = 99;
					if (indiv.Country != "")
						fieldplace.Country = 99;
					if (indiv.Region != "")
						fieldplace.Region = 99;
					if (indiv.AsstRepro != "")
						fieldplace.AsstRepro = 99;
					if (indiv.HouseName != "")
						fieldplace.HouseName = 99;
					if (indiv.SocialGroup != "")
						fieldplace.SocialGroup = 99;
					if (indiv.OtherID != "")
						fieldplace.OtherID = 99;
					if (indiv.Associations.Count > 0)
						fieldplace.Assocs = 99;
					// The UDF entry is set by column position, so an individual with more than 100
					// UDF values would run past the array allocated at the start.
					for (int j = 0; j < indiv.UDF.Count; j++)
					{
						if (indiv.UDF[j] != "")
						{ fieldplace.UDF[j] = 99; }
					}

					// F:
					indiv.SetF(GeneticsAssumptions.OmitUnk_ProbParents, a.F[0]);
					// a.F and a.Gen each carry six values in the fixed order of these six
					// assumptions. The three-value arrays below follow the ProbParents,
					// LikelyParents, OmitUncertain order.
					indiv.SetF(GeneticsAssumptions.OmitUnk_LikelyParents, a.F[1]);
					indiv.SetF(GeneticsAssumptions.OmitUnk_OmitUncertain, a.F[2]);
					indiv.SetF(GeneticsAssumptions.Wild_ProbParents, a.F[3]);
					indiv.SetF(GeneticsAssumptions.Wild_LikelyParents, a.F[4]);
					indiv.SetF(GeneticsAssumptions.Wild_OmitUncertain, a.F[5]);

					// Gen
					indiv.SetGen(GeneticsAssumptions.OmitUnk_ProbParents, a.Gen[0]);
					indiv.SetGen(GeneticsAssumptions.OmitUnk_LikelyParents, a.Gen[1]);
					indiv.SetGen(GeneticsAssumptions.OmitUnk_OmitUncertain, a.Gen[2]);
					indiv.SetGen(GeneticsAssumptions.Wild_ProbParents, a.Gen[3]);
					indiv.SetGen(GeneticsAssumptions.Wild_LikelyParents, a.Gen[4]);
					indiv.SetGen(GeneticsAssumptions.Wild_OmitUncertain, a.Gen[5]);

					// Known
					indiv.SetPedKnown(ProbAssumptions.ProbParents, a.PedKnown[0]);
					indiv.SetPedKnown(ProbAssumptions.LikelyParents, a.PedKnown[1]);
					indiv.SetPedKnown(ProbAssumptions.OmitUncertain, a.PedKnown[2]);
					
					indiv.SetFk(ProbAssumptions.ProbParents, a.Fknown[0]);
					indiv.SetFk(ProbAssumptions.LikelyParents, a.Fknown[1]);
					indiv.SetFk(ProbAssumptions.OmitUncertain, a.Fknown[2]);

					// prOffspring
					indiv.SetprOffspring(ProbAssumptions.ProbParents, a.prOffspring[0]);
					indiv.SetprOffspring(ProbAssumptions.LikelyParents, a.prOffspring[1]);
					indiv.SetprOffspring(ProbAssumptions.OmitUncertain, a.prOffspring[2]);

					// Only selected individuals join the selected, genetically active,
					// demographically active and genetic-history lists. Demographic selection is
					// handled separately below.
					if (indiv.Selected)
					{
						m_ilSelected.Add(indiv);
						if (indiv.GenManaged)
						{
							m_ilActive.Add(indiv);
						}
						if (indiv.DemManaged)
						{
							m_ilDemActive.Add(indiv);
						}
						if (indiv.GenHist)
						{
							m_ilGenHist.Add(indiv);
						}
						if (hasKnown)
						{
							// Each flag records whether any selected individual has known pedigree
							// below 1 under that assumption. Index 1 is for likely parents, index
							// 2 for omitting uncertain parents and index 0 for probable parents.
							if (indiv.GetPedKnown(ProbAssumptions.LikelyParents) < 1)
							{	m_SomeUNKs[1] = true;}

							if (indiv.GetPedKnown(ProbAssumptions.OmitUncertain) < 1)
							{	m_SomeUNKs[2] = true;}

							if (indiv.GetPedKnown(ProbAssumptions.ProbParents) < 1)
							{	m_SomeUNKs[0] = true;}
						}
					}
					if (indiv.DemSelected)
					{
						m_ilDemSelected.Add(indiv);
					}
				}
				catch
				{
					GenAbort("Error in format of ID = ", a.ID);
					return false;
				}
			}

			// now fill ancestor/descendant lists
			for (int i = 0; i < m_ilMaster.Count; i++)
			{
				// Second pass: every parent ID must resolve through GetIndividual to an individual
				// already loaded, or the whole load aborts.
				indiv = m_ilMaster[i];
				// UNK, WILD and None parents have no record to link to, so their IDs are not
				// looked up.
				if (indiv.DamCode != ParentCode.UNK && indiv.DamCode != ParentCode.WILD && indiv.DamCode != ParentCode.None)
				{
					for (int j = 0; j < indiv.DamID.Count; j++)
					{
						Individual dam = GetIndividual(indiv.DamID[j]);
						if (dam == null)
						{
							GenAbort("PMIFileBad");
							return false;
						}
						// All possible dams are linked, so an individual with two candidate dams
						// appears in both dams' Offspring lists.
						indiv.Dam.Add(dam);
						dam.Offspring.Add(indiv);
						// LivingOffspring is counted once for each candidate parent of each living
						// offspring.
						if (indiv.Alive)
						{	dam.LivingOffspring++;}
					}
				}
				if (indiv.SireCode != ParentCode.UNK && indiv.SireCode != ParentCode.WILD && indiv.SireCode != ParentCode.None)
				{
					for (int j = 0; j < indiv.SireID.Count; j++)
					{
						Individual sire = GetIndividual(indiv.SireID[j]);
						if (sire == null)
						{
							GenAbort("PMIFileBad");
							return false;
						}
						// For a Merge mating type the sire-side IDs are stored in the Dam list,
						// while the parent still records the individual as offspring.
						if (indiv.MatingType != MatingType.Merge)
						{
							indiv.Sire.Add(sire);
						}
						else
						{
							indiv.Dam.Add(sire);
						}
						sire.Offspring.Add(indiv);
						if (indiv.Alive)
						{
							sire.LivingOffspring++;
						}
					}
				}
			}

			return true;
		}
        #endregion

        #region File Readers
        // read UDFs in another variant
        public bool ReadUDFs(string fileName)
        {
            // Replaces all existing UDF names and values.
            return ReadUDFs(fileName, false);
        }

        public bool AddUDFs(string fileName)
        {
            // Keeps the existing UDF names and values, and adds new columns after them.
            return ReadUDFs(fileName, true);
        }

        // Read UDFs from an outside source
        public bool ReadUDFs(string fileName, bool add)
        {

            StreamReader sIn;

            // delimiters
            char[] delim = {';', ':', ',', '\t'};  // keep quotes out of char!!! they get included otherwise!
            try
            {
				// Only opening the file is guarded, and a read failure after this point is not
				// caught here.
				sIn = new StreamReader(fileName);
            }
            catch
            {
                GenWarning("UDFReadFailed");
                return false;
            }

            string s;
            Individual indiv;

            // reset the UDFs
            if (!add)
            {
                // In replace mode both the column names and every individual's values are cleared,
                // so the indices rebuilt below start from zero.
                m_UDFvars.Clear();
                foreach (Individual i in m_ilMaster)
                {
                    i.UDF.Clear();
                }
            }

            // make a new header map
            List<int> hmap = new List<int>();

            s = "";
            List<string> lines = new List<string>();
            int filterfirst = makeFilterInfo(fileName, SourceType.UDFs);
            // Skips blank and '*' filter lines, so the first other line becomes the header. Filter
            // lines before the header are passed on as they are read.
            while (s.Trim() == "" || s[0] == '*')
            {
                s = sIn.ReadLine();
                if (s != "" && s[0] == '*')
                {
                    readFilterInfo(filterfirst, s);
                }
            }
           
            // fill the header
            string[] tok = s.Split(delim);
            // Column 0 is the ID, so headers start at token 1. Names are upper-cased and trimmed,
            // and repeated names share one slot. For example, "ID,WT,Colour,wt" gives m_UDFvars
            // [WT, COLOUR] and hmap [0, 1, 0].
            for (int i = 1; i < tok.GetLength(0); i++)
            {
                string headerString = tok[i].ToUpper().Trim();
                if (!m_UDFvars.Contains(headerString))
                {
                    m_UDFvars.Add(headerString);
                }
                hmap.Add(m_UDFvars.IndexOf(headerString));
            }

            // clean up headerstrings
            int nuniqueheaders = m_UDFvars.Count;
            if (nuniqueheaders > 0)
            {
                // An empty last name is removed, as from a trailing delimiter. Any other empty
                // name is replaced by "UDF" plus its 1-based position, so the third slot becomes
                // "UDF3".
                if (m_UDFvars[nuniqueheaders - 1] == "")
                {
                    m_UDFvars.RemoveAt(nuniqueheaders - 1);
                    nuniqueheaders = m_UDFvars.Count;
                }
                for (int i = 1; i <= nuniqueheaders; i++)
                {
                    if (m_UDFvars[i - 1] == "")
                    {
                        m_UDFvars[i - 1] = "UDF" + i;
                    }
                }
            }

            // UdfCount is the number of distinct names, and the ID column is not counted.
            UdfCount = nuniqueheaders;		// first is ID

            // read the data into a list of strings
            while ((s = sIn.ReadLine()) != null)
            {
                if (s.Trim() != "")
                {
                    if (s[0] == '*')
                    {
                        readFilterInfo(filterfirst, s);
                    }
                    else
                    {
                        // to keep commas in notes intact
                        // replace [ with ( and ] with )

                        if (s.Contains("[") || s.Contains("]"))
                        {
                            s = s.Replace('[', '(');
                            s = s.Replace(']', ')');
                        }

                        lines.Add(s);
                    }
                }
            }
            sIn.Close();

            // now process them for individuals
            for (int i = 0; i < lines.Count; i++)
            {
                // Rows are split with the same delimiters as the header. A row whose first token
                // matches no individual is skipped without any warning.
                tok = lines[i].Split(delim);
                indiv = GetIndividual(tok[0].Trim());
                if (indiv != null)
                {
                    // Pads the individual's list up to the number of names, so that any slot hmap
                    // points to exists before it is written.
                    for (int j = indiv.UDF.Count; j < nuniqueheaders; j++)
                    {
                        indiv.UDF.Add("");
                    }
                    for (int j = 1; j <= tok.GetUpperBound(0); j++)
                    {
                        // Each token is written to the slot its header column maps to. When two
                        // columns share a name, the later column's value wins.
                        indiv.UDF[hmap[j - 1]] = tok[j].Trim();
                    }
                }
            }
            return true;
        }

        public bool ClearAssocs()
        {
			// Clears the associations of each individual in m_ilMaster.
			foreach (Individual i in m_ilMaster)
			{
				i.Associations.Clear();
			}
            return true;
        }

		public bool ReadAssocs(List<string> fileNames)
		{
			// The result of each ReadAssoc is ignored, so one unreadable file does not stop the
			// rest and the method always reports success.
			foreach (string s in fileNames)
			{
				ReadAssoc(s);
			}
			return true;
		}

        public bool ReadAssoc(string fileName)
        {
            try
			{
				StreamReader sIn = new StreamReader(fileName);

                // this is from DBLink 'address book' format
                // address book number : location (field 10)
                string libname = fileName;
                if (libname.Contains("."))
                {
                    libname = libname.Substring(0, fileName.LastIndexOf('.'));
                }
                if (libname.Contains("\\") || libname.Contains("/"))
                {
                    libname = libname.Substring(1 + libname.LastIndexOfAny(new char[] { '\\', '/' }));
                }
                libname = libname.ToUpper();
                string s = "";
                List<string> addrnums = new List<string>();
                int filterfirst = makeFilterInfo(fileName, SourceType.Association);
                s = sIn.ReadLine();
                // A first line starting with "PopLink" or "ZIMS" is a header and is dropped. Any
                // other first line is kept as data.
                if (s.StartsWith("PopLink") || s.StartsWith("ZIMS"))
                {
                    s = sIn.ReadLine();  // skip past the header file
                }
                do
                {
                    if (s.Trim() != "")
                    {
                        if (s[0] == '*')
                        {
                            readFilterInfo(filterfirst, s);
                        }
                        else
                        {
                            addrnums.Add(s);
                        }
                    }
                } while ((s = sIn.ReadLine()) != null);
                sIn.Close();

                // search individuals for addrs
                foreach (Individual indiv in m_ilMaster)
                {
                    foreach (string addr in addrnums)
                    {
                        // A whole line must equal the individual's location, ignoring case only,
                        // with no trimming. The name is added at most once per individual, however
                        // many lines match.
                        if (addr.ToUpper() == indiv.Location.ToUpper() && !indiv.Associations.Contains(libname))
                        {
							indiv.Associations.Add(libname);	// only add if current lib!
							break;
						}
                    }
                }
            }
            catch
			{
                GenWarning("AssocReadFailed");
                return false;
            }
            // Reached only when the file was read without an exception.
            fieldplace.Assocs = 99;

            return true;
        }

        public bool ClearRegion()
        {
            // Clears the region of each individual in m_ilMaster.
            foreach (Individual i in m_ilMaster)
            {
                i.Region = "";
            }
            return true;
        }

		public bool ReadRegions(List<string> fileNames)
		{
			// Files are applied in order, and a later file overwrites the region set by an earlier
			// one. The result of each read is ignored.
			foreach (string s in fileNames)
			{
				ReadRegion(s);
			}
			return true;
		}

		public bool ReadRegion(string fileName)
        {
            try
			{
				StreamReader sIn = new StreamReader(fileName);

                // this is from DBLink 'address book' format
                // address book number : location (field 10)
                string libname = fileName.ToLower();
                if (libname.Contains("."))
                {
                    libname = libname.Substring(0, fileName.LastIndexOf('.'));
                }
                if (libname.Contains("\\") || libname.Contains("/"))
                {
                    libname = libname.Substring(1 + libname.LastIndexOfAny(new char[] { '\\', '/' }));
                }
                
                List<string> addrnums = new List<string>();
                int filterfirst = makeFilterInfo(fileName, SourceType.Region);
                string s = sIn.ReadLine();
                if (s.StartsWith("PopLink") || s.StartsWith("ZIMS"))
                {
                    s = sIn.ReadLine();  // skip past the header file
                }
                do
                {
                    if (s.Trim() != "")
                    {
                        if (s[0] == '*')
                        {
                            readFilterInfo(filterfirst, s);
                        }
                        else
                        {
                            addrnums.Add(s);
                        }
                    }
                } while ((s = sIn.ReadLine()) != null);
                sIn.Close();

                // search individuals for addrs
                foreach (Individual indiv in m_ilMaster)
                {
                    foreach (string addr in addrnums)
                    {
                        // A match overwrites any earlier region, and the first matching line ends
                        // the search for that individual.
                        if (addr.ToUpper() == indiv.Location.ToUpper())
                        {
                            indiv.Region = libname;
                            break;
                        }
                    }
                }
            }
            catch
			{
                GenWarning("RegionReadFailed");
                return false;
            }
            fieldplace.Region = 99;

            return true;
        }

        // Read in locations
        public bool ReadLocations(string filename)
        {
            // The list is cleared before the open is attempted. If reading fails, the method
            // returns false with no warning and leaves locations empty.
            locations.Clear();

			StreamReader sIn;
            List<string> lines = new List<string>();
            try
            {
				sIn = new StreamReader(filename);
                // read the data into a list of strings
                string s;
                int filterfirst = makeFilterInfo(filename, SourceType.Locations);
                s = sIn.ReadLine();
                if (s.StartsWith("PopLink") || s.StartsWith("ZIMS"))
                {
                    s = sIn.ReadLine();  // get rid of header line
                }
                do
                {
                    if (s.Trim() != "")
                    {
                        if (s[0] == '*')
                        {
                            readFilterInfo(filterfirst, s.Trim());
                        }
                        else
                        {
                            // to keep commas in notes intact
                            // replace [ with ( and ] with )
                            if (s.Contains("[") || s.Contains("]"))
                            {
                                s = s.Replace('[', '(');
                                s = s.Replace(']', ')');
                            }

                            lines.Add(s);
                        }
                    }
                } while ((s = sIn.ReadLine()) != null);
                sIn.Close();
            }
            catch
            {
                return false;
            }
            
            LocationInfo l;
            l = new LocationInfo();
            // A placeholder entry is always placed first, ahead of any entries from the file.
            l.mnemonic = "UNKNOWN";
            l.instcode = "000000000";
            locations.Add(l);
            
			// now process them
			
			foreach (string t in lines)
			{
				// fixed field length (240)
				if (t.Length >= 240)
				{
					if (!t.StartsWith("x ") && !t.StartsWith("MNEMONIC"))
					{
						LocationInfo loc = new LocationInfo();
						loc.mnemonic = t.Substring(0, 9);
						loc.instcode = t.Substring(9, 9);
						loc.inst = t.Substring(18, 40).Trim();
						loc.address = t.Substring(58, 35).Trim();
						loc.city = t.Substring(93, 20).Trim();
						loc.state = t.Substring(113, 20).Trim();
						loc.country = t.Substring(133, 20).Trim();
						loc.mailcode = t.Substring(153, 10).Trim();
						loc.phone = t.Substring(163, 20).Trim();
						loc.fax = t.Substring(183, 20).Trim();
						loc.email = t.Substring(203, 35).Trim();
						// The contact field takes everything from position 238 to the end of the
						// row, which is at least two characters because of the 240 check.
						loc.contact = t.Substring(238).Trim();

						locations.Add(loc);
					}
				}
			}

            return true;
        }

        // read moves from a file
        public bool ReadMoves(string fileName, char gdType, bool add)
        {

            StreamReader sIn;

            // delimiters
            char[] delim = {';', ':', ',', '\t'};  // keep quotes out of char!!! they get included otherwise!
           
            // try to open the data file
			try
			{
				sIn = new StreamReader(fileName);
			}
			catch
			{
                GenWarning("MovesReadFailed");
                return false;
			}

            Individual indiv;

            // In replace mode, type 'B' clears both move kinds, 'D' clears demographic moves and
            // 'G' clears genetic moves. An individual whose only move has notes starting with
            // "Default" keeps it.
            if (!add)
            {
                // delete the old stuff!!! 1/8/2015
                // only if other than default, for gd it will be database
                switch (gdType)
                {
                    case 'B':
                    case 'b':
                    case 'D':
                    case 'd':
                        foreach (Individual i in m_ilMaster)
                        {
                            // Demographic selection is reset to false unless the file set carries
                            // its own selection (hasDemSel) or the notes hold the DemSelected
                            // marker. Reading moves then selects again each individual that gets
                            // one.
                            if (!hasDemSel && !i.Notes.Contains(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("DemSelected")))
                            {
                                i.DemSelected = false;
                            }
                            if (i.dMoves.Count != 1 || i.dMoves[0].notes == null || !i.dMoves[0].notes.StartsWith("Default"))
                            {
                                i.dMoves.Clear();
                            }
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
                            if (i.gMoves.Count != 1 || i.gMoves[0].notes == null || !i.gMoves[0].notes.StartsWith("Default"))
                            {
                                i.gMoves.Clear();
                            }
                        }
                        break;
                }
            }

            int fileformat = makeFilterInfo(fileName, SourceType.Moves);
            string s = "";
            List<string> lines = new List<string>();
            // Filter lines have commas and spaces trimmed from both ends before readFilterInfo
            // sees them.
            char[] delimspace = {',', ' '};
            while ((s = sIn.ReadLine()) != null)
            {
                if (s.Trim() != "")
                {
                    if (s[0] == '*')
                    {
                        readFilterInfo(fileformat, s.Trim(delimspace));
                    }
                    else
                    {
                        lines.Add(s);
                    }
                }
            }
            sIn.Close();

            // now process them for individuals
            for (int i = 0; i < lines.Count; i++)
            {
                string[] tok = lines[i].Split(delim);
				try
				{
					// A failed lookup skips the line with a warning. An ID that matches no one
					// yields null and is skipped quietly.
					indiv = GetIndividual(tok[0].Trim());
				}
				catch
				{
					GenWarning("CannotFindMoveIndividual");
                    continue;
				}

                if (indiv != null)
                {
                    move m = ProcessMove(lines[i]);

                    // Moves whose notes start with "Incomplete" are dropped entirely.
                    if (!m.notes.StartsWith("Incomplete"))
                    {
                        switch (gdType)
                        {
                            case 'B':
                            case 'b':
                            case 'G':
                            case 'g':
                                // A lone "Default" move is swapped for the first real one.
                                if (indiv.gMoves.Count == 1 && indiv.gMoves[0].notes != null && indiv.gMoves[0].notes.StartsWith("Default"))
                                {
                                    indiv.gMoves.Clear();
                                }
                                indiv.gMoves.Add(m);
                                // alive indicator... only a lost (missing) exit sets Lost
                                if (m.dateout.Date <= m_AnalysisDate.Date)
                                {
                                    // Lost and ltf are recomputed from each applied move whose
                                    // exit is on or before the analysis date. With several lines
                                    // for one individual, the last such line in the file decides
                                    // both flags.
                                    if (m.typeout == MoveType.Lost && m.dateout.Date <= m_AnalysisDate.Date)
                                    {
                                        indiv.Lost = true;
                                    }
                                    else
                                    {
                                        indiv.Lost = false;
                                    }
                                    if (m.typeout == MoveType.Death || m.typeout == MoveType.Death || m.typeout == MoveType.Lost || m.typeout == MoveType.Unknown)
                                    {
                                        indiv.ltf = true;
                                    }
                                    else
                                    {
                                        indiv.ltf = false;
                                    }
                                }
                                
                                break;
                        }
                        switch (gdType)
                        {
                            case 'B':
                            case 'b':
                            case 'D':
                            case 'd':
                                if (indiv.dMoves.Count == 1 && indiv.dMoves[0].notes != null && indiv.dMoves[0].notes.StartsWith("Default"))
                                {
                                    indiv.dMoves.Clear();
                                }
                                // A demographic move that lacks an exit date is closed at the
                                // analysis date.
                                if (m.notes.Contains("missing dateout"))
                                {
                                    m.dateout = m_AnalysisDate;
                                }
                                indiv.dMoves.Add(m);
                                if (!hasDemSel && !indiv.Notes.Contains(PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("DemSelected")))
                                {
                                    indiv.DemSelected = true;
                                }
                                break;
                        }
                    }
                }
            }

            // Rebuilds the population lists from the changed moves and selections.
            ResetLists(true);

            return true;
        }

        // read vital rate data (Vx)
        public bool ReadVx(string fileName, SexCode sex)
        {
			// open the file
            StreamReader sIn;
			try
			{
				// The file is read line by line, with blank lines skipped and '*' lines treated as
				// filter data.
				sIn = new StreamReader(fileName);
			}
			catch
			{
                GenWarning("VxReadFailed");
                return false;
			}

			// put entries in a list
            string s = "";
			List<string> lines = new List<string>();
			int filterfirst = makeFilterInfo(fileName, SourceType.Vx);
            while ((s = sIn.ReadLine()) != null)
            {
                if (s.Trim() != "")
                {
                    if (s[0] == '*')
                    {
                        readFilterInfo(filterfirst, s);
                    }
                    else
                    {
                        lines.Add(s);
                    }
                }
            }
            sIn.Close();

            // Values are appended, not replaced, so reading the same sex twice doubles its table.
            // Each line is split on single spaces and the second token is parsed with the current
            // culture. For example, "3 0.42" adds 0.42.
            if (sex == SexCode.Female)
			{
				for (int i = 0; i < lines.Count; i++)
				{
					double d = Convert.ToDouble(lines[i].Split(' ')[1]);
					m_VxFemale.Add(d);
				}
			}
			else
			{
				for (int i = 0; i < lines.Count; i++)
				{
					double d = Convert.ToDouble(lines[i].Split(' ')[1]);
					m_VxMale.Add(d);
				}
			}
            return true;
        }

        // insert Vx values into the individuals
        public bool SetVx()
        {
            // Does nothing unless VxChanged is set, and fails while no female values are loaded.
            if (!VxChanged)
            {	return true;}

            if(m_VxFemale.Count == 0)
            {	return false;}

            // because we change the check box quite often, we check to see it anything changed
            // then take the Vx from the individual

			// set Vx0: assume female if demographic stages
			// also male if data loaded
			if (IsDemogStages)
			{
				// The baseline is 1 with demographic stages. Otherwise it is the mean of both
				// sexes' first values when male data exists, so 0.8 and 0.6 give 0.7, or else just
				// the female first value.
				vxBaseline = 1;
			}
			else if (m_VxMale.Count > 0)
			{
				vxBaseline = 0.5 * (m_VxFemale[0] + m_VxMale[0]);
			}
			else
			{
				vxBaseline = m_VxFemale[0];
			}
			usingVx = true;

			// now individuals
            for (int i = 0; i < m_ilMaster.Count; i++)
            {
                Individual indiv = m_ilMaster[i];
				// An individual whose notes mention "Vx" keeps its Vx. Groups get 1.
				if (!indiv.Notes.Contains("Vx"))	// can overwrite Vx specfied in the habitat file
				{
					if (indiv.Entity == Entity.Group)
					{
						indiv.Vx = 1;
						continue;
					}
					// With demographic stages, usingVx is cleared as soon as one individual
					// reaches here, even though it was set just above.
					if (IsDemogStages)			// if PPMx, ALWAYS 1
					{
						indiv.Vx = 1;
						usingVx = false;
					}
					else if (indiv.GetAgeYears() >= 0)
					{
						if (indiv.Sex == SexCode.Male)
						{
							indiv.Vx = GetVxMale(indiv.GetAgeYears());
						}
						else
						{
							indiv.Vx = GetVxFemale(indiv.GetAgeYears());
						}
					}
				}
			}

			// The kinship matrices are rebuilt only if one already exists, so Vx changes carry
			// into them.
			if (m_KinshipMatrix != null)
			{
				FillMatrixList();
				CalcKinshipMatrices();
			}
            return true;
        }
		#endregion

        #region private methods
        // adjust the alive flag for a new analysis date
        public bool resetAlive(DateTime oldADate, DateTime newADate)
        {
            Individual indiv;
            DateTime d;
            // When the analysis date moves earlier, anyone born after the new date becomes not
            // alive. Anyone whose death fell on or before the old date but after the new one
            // becomes alive again.
            if (oldADate.Date > newADate.Date)		// shortening, test to see if alive
            {
                for (int i = 0; i<m_ilMaster.Count; i++)
                {
                    indiv = m_ilMaster[i];
                    d = indiv.BirthDate;
					if (d.Date > newADate.Date)
					{	indiv.Alive = false;}
					else
					{
						d = indiv.DeathDate;
						if (d.Date <= oldADate.Date)
						{
							d = indiv.DeathDate;
							if (d.Date > newADate.Date)
							{	indiv.Alive = true;}
						}
					}
                    indiv.SetAge(newADate);

                    // genetic-demog managed
                    if (!indiv.Alive)
                    {
                        indiv.DemManaged = indiv.GenManaged = false;
                    }
                    else if (indiv.GoneDate.Year < 2 || indiv.GoneDate.Date > newADate.Date)
                    {
                        indiv.DemManaged = indiv.GenManaged = true;
                    }
                    else
                    {
                        indiv.DemManaged = indiv.GenManaged = false;
                    }

                    // and set any UNK date out to the analysis date
                    // genetic
                    if (indiv.gMoves.Count > 0)
                    {
                        move m = indiv.gMoves[indiv.gMoves.Count - 1];
                        // An open final move (AliveOut) is re-closed at the new date. It is
                        // clamped to its entry date so that the exit never falls before the entry.
                        if (m.typeout == MoveType.AliveOut)
                        {
                            if (newADate.Date < m.datein.Date)
                            {
                                m.dateout = m.datein;
                            }
                            else
                            {
                                m.dateout = newADate;
                            }
                        }
                    }
                    // demographic
                    if (indiv.dMoves.Count > 0)
                    {
                        move m = indiv.dMoves[indiv.dMoves.Count - 1];
                        if (m.typeout == MoveType.AliveOut)
                        {
                            if (newADate.Date < m.datein.Date)
                            {
                                m.dateout = m.datein;
                            }
                            else
                            {
                                m.dateout = newADate;
                            }
                        }
                    }

                }
            }
            // When the date moves later, a recorded death (year above 1) on or before the new date
            // makes the individual not alive. Otherwise, a birth after the old date and by the new
            // one makes it alive.
            if (oldADate.Date < newADate.Date)			// lengthening, test to see if alive
            {
                for (int i = 0; i<m_ilMaster.Count; i++)
                {
                    indiv = m_ilMaster[i];
                    d = indiv.DeathDate;
                    if (d.Year > 1 && d.Date <= newADate.Date)
                    {
						indiv.Alive = false;
					}
					else
					{
						d = indiv.BirthDate;
						if (d.Date > oldADate.Date)
						{
							d = indiv.BirthDate;
							if (d.Date <= newADate.Date)
							{	indiv.Alive = true;}
						}
					}
                    // Age is recomputed for every individual, whether or not its alive flag
                    // changed.
                    indiv.SetAge(newADate);

                    // genetic-demog managed
                    if (!indiv.Alive)
                    {
                        indiv.DemManaged = indiv.GenManaged = false;
                    }
                    else if (indiv.GoneDate.Year < 2 || indiv.GoneDate.Date > newADate.Date)
                    {
                        indiv.DemManaged = indiv.GenManaged = true;
                    }
                    else
                    {
                        indiv.DemManaged = indiv.GenManaged = false;
                    }

                    // and set any UNK date out to the analysis date
                    if (indiv.gMoves.Count > 0)
                    {
                        move m = indiv.gMoves[indiv.gMoves.Count-1];
                        if (m.typeout == MoveType.AliveOut)
                        {
                            m.dateout = newADate;
                        }
                    }
                    if (indiv.dMoves.Count > 0)
                    {
                        move m = indiv.dMoves[indiv.dMoves.Count-1];
                        if (m.typeout == MoveType.AliveOut)
                        {
                            m.dateout = newADate;
                        }
                    }
                }
            }
            return true;
        }

		public void ResetPairCullLists()
        {
            // remove any culls or pairs
			foreach (Individual i in m_ilCulls)
			{
				// Culls are undone on the individuals before the list itself is emptied.
				i.Culled = false;
			}
            m_ilCulls.Clear();
			foreach (Pair p in m_plPairs)
			{
				// dePair is applied to each pair before the pair list is cleared.
				dePair(p);
			}
			m_plPairs.Clear();
			// Culled and dePair only undo the records, so the dynamic figures start again from the
			// current ones, as they stand with no pair or cull; the pairs and culls read back after
			// this are then counted once.
			ResetDynamicVars();
        }
        #endregion

        public bool resetFounders()
        {
            // Rebuilds the founder list from scratch. A founder has both parent codes in UNK, WILD
            // or None and has a kinship matrix index.
            m_ilFounder.Clear();

            // find individuals that are both fdr/fdr and idx; these are the founders
            for (int i=0; i<m_ilMaster.Count; i++)
            {
                bool damfounder = false;
                bool sirefounder = false;
                Individual ind = m_ilMaster[i];

                if (ind.DamCode == ParentCode.UNK || ind.DamCode == ParentCode.WILD || ind.DamCode == ParentCode.None)
                { damfounder = true; }
                if (ind.SireCode == ParentCode.UNK || ind.SireCode == ParentCode.WILD || ind.SireCode == ParentCode.None)
                { sirefounder = true; }
                if (damfounder && sirefounder && ind.iMatrix >= 0)
                {
                    // The cast requires each such individual to have been created as a Founder
                    // object, as ProcessPMI does for "FOUNDER" records.
                    m_ilFounder.Add((Founder)ind);
                }
            }

            return true;
        }
    }
}
