/*
 * Builds the population's pedigree from loaded animal records in two passes. The first pass turns
 * each animal into an Individual, or a Founder when neither parent is known. Along the way it
 * normalises parent codes, expands MULT/GROUP definitions into weighted candidate parents, and
 * derives mating type, group size and a default move history. It then files the individual into
 * the selected, managed and historical lists and marks used columns in fieldplace. The second pass
 * links parent IDs to objects, creating sterile placeholder founders for parents absent from the
 * data and a pseudofounder when only one parent is unknown. Finally it pads every individual's UDF
 * list to the widest record seen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;

namespace Genetics
{
	public partial class Population
	{
		/// <summary>
		/// Returns false as soon as a record fails to parse or names itself as a parent.
		/// Individuals already added to the lists at that point stay there.
		/// </summary>
		private bool ProcessPedigree(List<animal> animals)
		{
			// Dates still at an unset or implausible year get defaults. A default DateTime has
			// year 1, so an unset start date becomes 1950-01-01 and an unset analysis date becomes
			// the current time.
			if (m_StartDate.Year < 1700)
			{
				m_StartDate = PMxDates.ParseDate("19500101");
			}
			if (m_AnalysisDate.Year < 1900)
			{
				m_AnalysisDate = System.DateTime.Now;
			}

			Individual ind;
			// Both hold the user's answer to the incomplete-probability prompts: -1 means not
			// asked yet, 1 means rescale and 0 means pad with UNK. They live outside the loop, so
			// each question is asked at most once and the answer applies to every later animal.
			int setallocation = -1, datesetallocation = -1;
			int i;
			animal anim;
			string sire, dam;
			bool founder, pseudofounder;
			double probsum;
			List<double> editprob;
			move gmv;

			for (i = 0; i < animals.Count; ++i)
			{
				anim = animals[i];
				try
				{
					sire = anim.Sire.Trim().ToUpper();
					dam = anim.Dam.Trim().ToUpper();
					founder = false;
					pseudofounder = false;

					// Blank and "UND" mean unknown for both parents, and "NONE" means unknown only
					// for a dam. The founder flag comes from the dam and the pseudofounder flag
					// from the sire, where SPLIT also counts as no known sire.
					if (dam == "" || dam == "UND")
						dam = "UNK";
					if (sire == "" || sire == "UND")
						sire = "UNK";
					if (dam == "NONE")
						dam = "UNK";
					if (dam == "WILD" || dam == "UNK" || dam == "UNKNOWN")
						founder = true;
					if (sire == "WILD" || sire == "UNK" || sire == "UNKNOWN" || sire == "SPLIT")
						pseudofounder = true;

					// Possible sires can come from a MULT definition matched by its ID, and then
					// also from one matched by this offspring's ID. A definition already taken by
					// its ID is not added again.
					if (sire.StartsWith("MULT") || sire.StartsWith("GROUP") || sire.StartsWith("MLT") )
					{
						if (anim.possSires.Count == 0)
						{
							foreach (MultDef md in mults)
							{
								if (md.MultID == sire)
								{
									foreach (string sid in md.SireID)
									{
										anim.possSires.Add(sid);
									}
									foreach (double sp in md.SireProb)
									{
										anim.probSires.Add(sp);
									}
									foreach (string sar in md.SireAR)
									{
										anim.ARSires.Add(sar);
									}
									break;
								}
							}
						}
						foreach (MultDef md in mults)
						{
							if ((md.offspringID == anim.ID) && (md.MultID != sire))
							{
								foreach (string sid in md.SireID)
								{
									anim.possSires.Add(sid);
								}
								foreach (double sp in md.SireProb)
								{
									anim.probSires.Add(sp);
								}
								foreach (string sar in md.SireAR)
								{
									anim.ARSires.Add(sar);
								}
								break;
							}

						}
						// No candidate sire was found in any definition, so the sire is treated as
						// unknown for the Founder decision.
						if (anim.possSires.Count == 0)
							pseudofounder = true;
					}
					if (dam.StartsWith("MULT") || dam.StartsWith("GROUP") || dam.StartsWith("MLT") )
					{
						if (anim.possDams.Count == 0)
						{
							foreach (MultDef md in mults)
							{
								if (md.MultID == dam)
								{
									foreach (string did in md.DamID)
									{
										anim.possDams.Add(did);
									}
									foreach (double dp in md.DamProb)
									{
										anim.probDams.Add(dp);
									}
									foreach (string dar in md.DamAR)
									{
										anim.ARDams.Add(dar);
									}
									break;
								}
							}
						}
						foreach (MultDef md in mults)
						{
							if ((md.offspringID == anim.ID) && (md.MultID != dam))
							{
								foreach (string did in md.DamID)
								{
									anim.possDams.Add(did);
								}
								foreach (double dp in md.DamProb)
								{
									anim.probDams.Add(dp);
								}
								foreach (string dar in md.DamAR)
								{
									anim.ARDams.Add(dar);
								}
								break;
							}

						}
						// Mirrors the sire case: an unresolved MULT/GROUP dam counts as unknown.
						if (anim.possDams.Count == 0)
							founder = true;
					}

					// Only an animal with both parents unknown becomes a Founder. Every animal,
					// Founder or not, also goes into m_ilMaster.
					if ((founder) && (pseudofounder))
					{
						ind = new Founder();
						m_ilFounder.Add((Founder)ind);
					}
					else
					{
						ind = new Individual();
					}
					m_ilMaster.Add(ind);
					ind.ID = anim.ID.Trim().ToUpper();

					// All three prefixes are five letters long, so Substring(5) takes the digits
					// after them. For example "GROUP12" gives Size 12. Non-numeric text after the
					// prefix aborts the whole load.
					if (sire.StartsWith("GROUP") || sire.StartsWith("MERGE") || sire.StartsWith("SPLIT"))
					{
						ind.Entity = Entity.Group;
						if (sire.Length > 5)
						{
							try
							{
								ind.Size = Convert.ToDouble(sire.Substring(5));
							}
							catch
							{
								GenAbort("InvalidSireID");
								return false;
							}
						}
					}
					if (anim.entity == Entity.Group)
					{
						ind.MatingType = MatingType.Merge;
					}
					if (anim.possSires.Count > 0)
					{
						if (sire.StartsWith("GROUP"))
						{
							ind.MatingType = MatingType.Merge;
						}
						// Sums above 1.1 are read as percentages and scaled down, except for GROUP
						// sires. editprob is the same list as anim.probSires, so the scaling
						// changes the animal's stored values. Example: 60 and 30 give probsum 0.9.
						// After a No answer, UNK is added with 0.1. After a Yes answer, each value
						// is divided by 0.9, giving 0.667 and 0.333.
						probsum = 0.0;
						if (anim.possSires.Count == anim.probSires.Count)
						{
							for (int j = 0; j < anim.probSires.Count; j++)
							{
								probsum += anim.probSires[j];
							}
							if (!(sire.StartsWith("GROUP")) && (probsum > 1.1))
							{
								probsum *= 0.01;
								for (int j = 0; j < anim.probSires.Count; j++)
								{
									editprob = anim.probSires;
									editprob[j] *= 0.01;
								}
							}
							// Once the user has answered Yes (setallocation 1), this block is
							// skipped, and the division below does the rescaling.
							if ((probsum < 0.99) && (setallocation < 1))
							{
								if (setallocation == -1)
								{
									if (MessageBox.Show("A MULT sire has probabilities that add to less than 100%. Do you want PMx to readjust all such cases so that they do add to 100% (answer Yes), or let PMx fill in the gap with an UNK (answer No)?", "Incomplete MULT sire probabilities", MessageBoxButtons.YesNo) == DialogResult.Yes)
										setallocation = 1;
									else
										setallocation = 0;
								}
								if (setallocation == 0)
								{
									anim.possSires.Add("UNK");
									anim.probSires.Add(1.0 - probsum);
									probsum = 1.0;
								}
							}

							// A GROUP sire with no size in its ID takes the raw probability sum as
							// its size; GROUP sums were not percent-scaled above. For example,
							// weights 3 and 2 give Size 5 and probabilities 0.6 and 0.4.
							if ((sire.StartsWith("GROUP")) && (ind.Size == 0.0))
								ind.Size = probsum;
							for (int j = 0; j < anim.possSires.Count; j++)
							{
								ind.SireID.Add(anim.possSires[j].Trim().ToUpper());
								ind.SireProb.Add(anim.probSires[j] / probsum);
							}
						}
						else    // assign equal probabilities to all
						{
							if ((sire.StartsWith("GROUP")) && (ind.Size == 0.0))
								ind.Size = anim.possSires.Count;
							probsum = 1.0 / anim.possSires.Count;
							for (int j = 0; j < anim.possSires.Count; j++)
							{
								ind.SireID.Add(anim.possSires[j].Trim().ToUpper());
								ind.SireProb.Add(probsum);
							}
						}
					}
					else if ((sire.StartsWith("MULT")) || (sire.StartsWith("GROUP")) || (sire.StartsWith("MLT")))
					{
						ind.SireID.Add("UNK");
						ind.SireProb.Add(1.0);
					}
					else if (sire.StartsWith("MERGE"))
					{
						ind.MatingType = MatingType.Merge;
					}
					else if (sire.StartsWith("SPLIT"))
					{
						ind.MatingType = MatingType.Split;
					}
					else if (sire.StartsWith("CLONE"))
					{
						ind.MatingType = MatingType.Clonal;
					}
					else if (sire.StartsWith("SELF"))
					{
						ind.MatingType = MatingType.Selfing;
					}
					else if (sire.StartsWith("EXTRACT"))
					{
						ind.MatingType = MatingType.Split;
					}
					else if (sire.StartsWith("HAPLOID") || sire.StartsWith("AUTO") || sire.StartsWith("NONE"))
					{
						ind.MatingType = MatingType.Haploid;
					}
					else
					{
						ind.SireID.Add(sire);
						ind.SireProb.Add(1.0);
					}
					// fieldplace entries are set to 99 when a record carries a value for that
					// field, and nothing here resets them to another value.
					if (ind.MatingType != MatingType.Sexual)
						fieldplace.MatingType = 99;

					if (anim.possDams.Count > 0)
					{
						probsum = 0.0;
						if (anim.possDams.Count == anim.probDams.Count)
						{
							for (int k = 0; k < anim.probDams.Count; k++)
							{
								probsum += anim.probDams[k];
							}

							// Unlike the sire test, percentage scaling of dam probabilities is
							// skipped based on the individual being a group, not on the dam's
							// prefix.
							if ((probsum > 1.1) && (ind.Entity != Entity.Group))
							{
								probsum *= 0.01;
								for (int k = 0; k < anim.probDams.Count; k++)
								{
									editprob = anim.probDams;
									editprob[k] *= 0.01;
								}
							}
							// Unlike the sire test, this has no check on the earlier answer. After
							// a Yes answer (1) the padding branch is simply not taken.
							if (probsum < 0.99)
							{
								if (datesetallocation == -1)
								{
									if (MessageBox.Show("A MULT dam has probabilities that add to less than 100%. Do you want PMx to readjust all such cases so that they do add to 100% (answer Yes), or let PMx fill in the gap with an UNK (answer No)?", "Incomplete MULT dam probabilities", MessageBoxButtons.YesNo) == DialogResult.Yes)
										datesetallocation = 1;
									else
										datesetallocation = 0;
								}
								if (datesetallocation == 0)
								{
									anim.possDams.Add("UNK");
									anim.probDams.Add(1.0 - probsum);
									probsum = 1.0;
								}
							}
							// A group's size gains the dam side's contribution: the number after
							// "GROUP" in the dam ID, or the probability sum for a bare "GROUP".
							// Example: sire "GROUP3" and dam "GROUP4" give Size 3 + 4 = 7.
							if (ind.Entity == Entity.Group)
							{
								if ((sire.StartsWith("GROUP") || (ind.Size == 0.0)))
								{
									if(dam.StartsWith("GROUP"))
									{
										if (dam.Length < 6)
											ind.Size += probsum;
										else
										{
											try
											{
												ind.Size += Convert.ToDouble(dam.Substring(5));
											}
											catch
											{
												GenAbort("InvalidDamID");
												return false;
											}
										}
									}
								}
							}
							for (int k = 0; k < anim.possDams.Count; k++)
							{
								ind.DamID.Add(anim.possDams[k].Trim().ToUpper());
								ind.DamProb.Add(anim.probDams[k] / probsum);
							}
						}
						else    // assign equal probabilities to all
						{
							// Same size rule as above, but a bare "GROUP" dam adds the candidate
							// count instead of a probability sum.
							if (ind.Entity == Entity.Group)
							{
								if ((sire.StartsWith("GROUP")) || (ind.Size == 0.0))
								{
									if(dam.StartsWith("GROUP"))
									{
										if (dam.Length < 6)
											ind.Size += anim.possDams.Count;
										else
										{
											try
											{
												ind.Size += Convert.ToDouble(dam.Substring(5));
											}
											catch
											{
												GenAbort("InvalidDamID");
												return false;
											}
										}
									}
								}
							}
							probsum = 1.0 / anim.possDams.Count;
							for (int k = 0; k < anim.possDams.Count; k++)
							{
								ind.DamID.Add(anim.possDams[k].Trim().ToUpper());
								ind.DamProb.Add(probsum);
							}
						}
					}
					else if ((dam.StartsWith("MULT")) || (dam.StartsWith("GROUP")) || (dam.StartsWith("MLT")))
					{
						ind.DamID.Add("UNK");
						ind.DamProb.Add(1.0);
					}
					else
					{
						ind.DamID.Add(dam);
						ind.DamProb.Add(1.0);
					}
					// Values given directly on the record take priority over those derived from
					// the parent codes. Entity, mating type and a size above 1 all override, and a
					// size of 0 becomes 1.
					if (ind.Size == 0)
						ind.Size = 1.0;
					if (anim.entity == Entity.Group)
						ind.Entity = Entity.Group;
					if (anim.matetype != MatingType.Sexual)
						ind.MatingType = anim.matetype;
					if (anim.size > 1.0)
						ind.Size = anim.size;
					ind.Sex = anim.sx;
					ind.Alive = anim.Alive;
					ind.BirthDate = anim.BDate;
					ind.DOBEst = anim.DOBEst;
					ind.DeathDate = anim.DDate;
					ind.DODEst = anim.DODEst;
					ind.SetAge(m_AnalysisDate);
					// Each recorded move is placed in both the genetic (gMoves) and demographic
					// (dMoves) histories.
					foreach (move mv1 in anim.Moves)
					{
						ind.gMoves.Add(mv1);
						ind.dMoves.Add(mv1);
					}

					// Only the last move decides status. If it does not end alive and ends on or
					// before the analysis date, the individual stops being managed. Lost sets
					// Lost, and Lost or Death sets ltf.
					if (ind.gMoves.Count > 0)
					{
						gmv = ind.gMoves[ind.gMoves.Count - 1];
						if (gmv.typeout != MoveType.AliveOut)
						{
							ind.GoneDate = gmv.dateout;
							if (gmv.dateout.Date <= m_AnalysisDate.Date)
							{
								ind.GenManaged = false;
								ind.DemManaged = false;
								if (gmv.typeout == MoveType.Lost)
									ind.Lost = true;
								if (gmv.typeout == MoveType.Lost || gmv.typeout == MoveType.Lost || gmv.typeout == MoveType.Death || gmv.typeout == MoveType.Death)
									ind.ltf = true;
							}
						}
					}
					else
					{
						// With no recorded moves, one move from birth is built. It ends at the
						// analysis date for a living animal and at the death date otherwise, so
						// later code can always read a last move.
						move basemove = new move();
						basemove.datein = ind.BirthDate;
						basemove.dateinEst = ind.DOBEst;
						basemove.typein = MoveType.Birth;
						basemove.location = anim.location;
						if (ind.Alive)
						{
							basemove.typeout = MoveType.AliveOut;
							basemove.dateout = m_AnalysisDate;
							basemove.dateoutEst.SetDateEst(basemove.dateout, "");
						}
						else
						{
							basemove.typeout = MoveType.Death;
							basemove.dateout = ind.DeathDate;
							basemove.dateoutEst = ind.DODEst;
							ind.GoneDate = ind.DeathDate;
						}
						basemove.notes = "Default created from birth and death dates";
						ind.gMoves.Add(basemove);
						if (ind.dMoves.Count == 0)
						{
							ind.dMoves.Add(basemove);
						}
						// hasMoves is set when a default move was built, unless the pedigree came
						// from a SPARKS file.
						if (PedFileSource != FileSource.SPARKS)
							hasMoves = true;
					}

					ind.Selected = anim.Selected;
					ind.GenHist = anim.GenHist;

					// An unselected individual is excluded from all management and history. A
					// selected but dead one keeps GenHist but is not managed.
					if (!ind.Selected)
						ind.DemManaged = ind.GenManaged = ind.GenHist = false;
					else if (!ind.Alive)
						ind.GenManaged = ind.DemManaged = false;

					if (ind.Selected)
						m_ilSelected.Add(ind);
					if (ind.GenManaged)
						m_ilActive.Add(ind);
					if (ind.DemManaged)
						m_ilDemActive.Add(ind);
					if (ind.GenHist)
						m_ilGenHist.Add(ind);
					// Without a separate demographic selection column, the genetic selection is
					// reused.
					if (hasDemSel)
					{
						ind.DemSelected = anim.DemSelected;
					}
					else
					{
						ind.DemSelected = anim.Selected;
					}
					if (ind.DemSelected)
						m_ilDemSelected.Add(ind);
					ind.Location = anim.location;
					ind.PID = anim.PID;
					ind.OtherID = anim.OtherID;
					ind.HouseName = anim.HouseName;
					ind.LifetimeReproGoal = anim.ReproGoals;
					ind.SocialGroup = anim.SocialGroup;
					ind.Country = anim.Country;
					ind.AsstRepro = anim.AsstRepro;
					ind.Region = anim.Region;
					ind.birthType = anim.birthType;
					ind.ReproductiveStatus = anim.repro;
					ind.Program = anim.Program;
					ind.Flag = anim.Flag;
					ind.Notes = anim.Notes.TrimStart(';');
					for (int xx = 0; xx < anim.UDFs.Count; xx++)
					{
						ind.UDF.Add(anim.UDFs[xx].Trim());
					}
					ind.Associations = anim.Assocs;
					if (anim.Program.Trim() != "")
						ind.Associations.Add(anim.Program.Trim());
					// UdfCount keeps the widest UDF count seen, which the padding after the second
					// pass relies on.
					if (anim.UDFs.Count > UdfCount) UdfCount = anim.UDFs.Count;
					for (int xx = 0; xx < anim.UDFs.Count; xx++)
					{
						if (ind.UDF[xx] != "")
							fieldplace.UDF[xx] = 99;
					}
					if (ind.Size > 1.0) fieldplace.Size = 99;
					if (ind.Entity == Entity.Group) fieldplace.Entity = 99;
					if (ind.Program != "") fieldplace.Program = 99;
					if (ind.Associations.Count > 0) fieldplace.Assocs = 99;
					if (ind.ARDams.Count > 0) fieldplace.DamAR = 99;
					if (ind.ARSires.Count > 0) fieldplace.SireAR = 99;
					if (ind.Flag != Color.White) fieldplace.Flag = 99;
					if (ind.MatingType != MatingType.Sexual) fieldplace.MatingType = 99;
					if ((ind.Dam.Count > 1) || ((ind.DamProb.Count > 0) && (ind.DamProb[0] < 1.0))) fieldplace.DamProbs = 99;
					if ((ind.Sire.Count > 1) || ((ind.SireProb.Count > 0) && (ind.SireProb[0] < 1.0))) fieldplace.SireProbs = 99;
					if (ind.LifetimeReproGoal >= 0) fieldplace.ReproGoals = 99;


				}
				catch
				{
					// Any exception while reading a record stops processing and reports that
					// record's ID.
					GenAbort("Error in format of ID = " + anim.ID);
					return false;
				}
			}

			// ct is read once, so placeholder founders appended to m_ilMaster during this loop are
			// not themselves visited.
			int unknown = 0, wildcount = 0, ct = m_ilMaster.Count;
			for (int a = 0; a < ct; a++)
			{
				ind = m_ilMaster[a];
				if (ind.DamID.Count == 0)
				{
					ind.DamID.Add("UNK");
					ind.DamProb.Add(1.0);
				}
				for (int j = 0; j < ind.DamID.Count; j++) // assign dam
				{
					// A lone UNK or WILD dam only sets the code. UNK or WILD inside a candidate
					// list instead gets a placeholder individual below.
					if (((ind.DamID[j] == "UNK") || (ind.DamID[j] == "UNKNOWN")) && (ind.DamID.Count == 1))
					{
						ind.DamCode = ParentCode.UNK;
						break;
					}
					else if ((ind.DamID.Count == 1) && (ind.DamID[j] == "WILD"))
					{
						ind.DamCode = ParentCode.WILD;
						break;
					}
					else
					{
						if (ind.ID == ind.DamID[j])
						{
							GenWarning("Problem in record for individual " + ind.ID);
							GenAbort("Individual cannot be its own dam");
							return false;
						}
						// A dam ID not found becomes a sterile, dead, unselected female Founder.
						// Exactly "WILD", "UNK" or "UNKNOWN" is numbered from counters shared by
						// dams and sires, e.g. "UNK-0", then "UNK-1". Any other ID keeps its own
						// name.
						Individual ind2 = GetIndividual(ind.DamID[j]);
						if (ind2 == null)	// not on list of individuals
						{
							ind2 = new Founder();
							m_ilFounder.Add((Founder)ind2);
							m_ilMaster.Add(ind2);
							if ((ind.DamID[j].StartsWith("WILD")) || (ind.DamID[j].StartsWith("WLD")))
							{
								ind2.DamCode = ParentCode.WILD;
								ind2.SireCode = ParentCode.WILD;
								ind2.Certainty = 1.0;
								ind2.Certain = 1.0;
								ind2.DamID.Add("WILD");
								ind2.SireID.Add("WILD");
							}
							else
							{
								ind2.DamCode = ParentCode.UNK;
								ind2.SireCode = ParentCode.UNK;
								ind2.DamID.Add("UNK");
								ind2.SireID.Add("UNK");
							}
							ind2.DamProb.Add(1.0);
							ind2.SireProb.Add(1.0);
							ind2.Sex = SexCode.Female;
							ind2.ReproductiveStatus = ReproductiveStatus.Sterile;    // cannot reproduce
							if (ind.DamID[j] == "WILD")
							{
								ind.DamID[j] += "-" + wildcount.ToString();
								wildcount++;
							}
							else if ((ind.DamID[j] == "UNK") || (ind.DamID[j] == "UNKNOWN"))
							{
								ind.DamID[j] += "-" + unknown.ToString();
								unknown++;
							}
							ind2.ID = ind.DamID[j];
							ind2.Alive = false;
							ind2.DemManaged = ind2.GenManaged = false;
							ind2.DemSelected = ind2.Selected = ind2.GenHist = false;
							ind2.Size = 1.0;
							ind2.BirthDate = new DateTime();
							ind2.DeathDate = new DateTime();
							ind2.Location = ind.Location;
							ind2.PID = "Unknown Dam";
						}
						// update living counts
						// record parental code for those individuals
						ind.Dam.Add(ind2);
						ind2.Offspring.Add(ind);
						ind.DamCode = ParentCode.Single;
						if (ind.Alive) { ind2.LivingOffspring++; }
					}
				}
				// Non-sexual individuals without sires keep an empty list, so the sire loop does
				// nothing for them.
				if ((ind.SireID.Count == 0) && (ind.MatingType == MatingType.Sexual))
				{
					ind.SireID.Add("UNK");
					ind.SireProb.Add(1.0);
				}
				for (int j = 0; j < ind.SireID.Count; j++) // assign sire
				{
					if (((ind.SireID[j] == "UNK") || (ind.SireID[j] == "UNKNOWN")) && (ind.SireID.Count == 1))
					{
						ind.SireCode = ParentCode.UNK;
						break;
					}
					else if ((ind.SireID.Count == 1) && (ind.SireID[j] == "WILD"))
					{
						ind.SireCode = ParentCode.WILD;
						break;
					}
					else
					{
						if (ind.ID == ind.SireID[j])
						{
							GenWarning("Problem in record for individual " + ind.ID);
							GenAbort("Individual cannot be its own sire");
							return false;
						}
						// Same placeholder rules as for dams, but the placeholder is male.
						Individual ind2 = GetIndividual(ind.SireID[j]);
						if (ind2 == null)	// not on list of individuals
						{
							ind2 = new Founder();
							m_ilFounder.Add((Founder)ind2);
							m_ilMaster.Add(ind2);
							if ((ind.SireID[j].StartsWith("WILD")) || (ind.SireID[j].StartsWith("WLD")))
							{
								ind2.DamCode = ParentCode.WILD;
								ind2.SireCode = ParentCode.WILD;
								ind2.Certain = 1.0;
								ind2.Certainty = 1.0;
								ind2.DamID.Add("WILD");
								ind2.SireID.Add("WILD");
							}
							else
							{
								ind2.DamCode = ParentCode.UNK;
								ind2.SireCode = ParentCode.UNK;
								ind2.DamID.Add("UNK");
								ind2.SireID.Add("UNK");
							}
							ind2.DamProb.Add(1.0);
							ind2.SireProb.Add(1.0);
							ind2.Sex = SexCode.Male;
							ind2.ReproductiveStatus = ReproductiveStatus.Sterile;    // cannot reproduce
							if (ind.SireID[j] == "WILD")
							{
								ind.SireID[j] += "-" + wildcount.ToString();
								wildcount++;
							}
							else if ((ind.SireID[j] == "UNK") || (ind.SireID[j] == "UNKNOWN"))
							{
								ind.SireID[j] += "-" + unknown.ToString();
								unknown++;
							}
							ind2.ID = ind.SireID[j];
							ind2.Size = 1.0;
							ind2.Alive = false;
							ind2.DemManaged = ind2.GenManaged = false;
							ind2.DemSelected = ind2.Selected = ind2.GenHist = false;
							ind2.BirthDate = new DateTime();
							ind2.DeathDate = new DateTime();
							ind2.Location = ind.Location;
							ind2.PID = "Unknown Sire";
						}
						// For a merge, each source recorded as a sire is stored as an extra dam
						// with its sire probability, so all of a group's sources sit in Dam.
						if (ind.MatingType != MatingType.Merge)
						{
							ind.Sire.Add(ind2);
						}
						else
						{
							ind.Dam.Add(ind2);
							ind.DamProb.Add(ind.SireProb[j]);
						}
						ind2.Offspring.Add(ind);
						ind.SireCode = ParentCode.Single;

						if (ind.Alive)
						{
							ind2.LivingOffspring++;
						}
					}
				}
				// A sexual individual with exactly one unknown or wild parent gets a pseudofounder
				// for that parent. damok true means the dam is the missing one.
				if (ind.MatingType == MatingType.Sexual)
				{
					bool damok = false, sireok = false;
					if ((ind.DamCode == ParentCode.UNK) || (ind.DamCode == ParentCode.WILD))
						damok = true;
					if ((ind.SireCode == ParentCode.UNK) || (ind.SireCode == ParentCode.WILD))
						sireok = true;
					if (damok != sireok)
					{
						String id;
						// With UniquePP every offspring gets its own pseudofounder, e.g.
						// "DamOfX1". Otherwise offspring of the same known mate share one. For
						// example, two offspring of sire S1 with unknown dams both link to
						// "MateOfS1".
						if (damok)
							if (UniquePP)
								id = "DamOf" + ind.ID;
							else
								id = "MateOf" + ind.Sire[0].ID;
						else if (UniquePP)
							id = "SireOf" + ind.ID;
						else
							id = "MateOf" + ind.Dam[0].ID;
						Individual ind3;
						if ((ind3 = GetIndividual(id, m_ilMaster)) == null)
						{
							ind3 = new Founder();
							// The pseudofounder is wild, with certainty 1, when the offspring is
							// wild; otherwise its own parents are unknown.
							if (ind.isWild)
							{
								ind3.Certain = ind3.Certainty = 1.0;
								ind3.DamID.Add("WILD");
								ind3.DamProb.Add(1.0);
								ind3.SireProb.Add(1.0);
								ind3.SireID.Add("WILD");
							}
							else
							{
								ind3.DamID.Add("UNK");
								ind3.SireID.Add("UNK");
								ind3.DamProb.Add(1.0);
								ind3.SireProb.Add(1.0);
							}
							m_ilFounder.Add((Founder)ind3);
							m_ilMaster.Add(ind3);
							// Both of the pseudofounder's parent codes copy the code of the parent
							// it replaces, and it takes that parent's sex.
							if (damok)
							{
								ind3.DamCode = ind.DamCode;
								ind3.SireCode = ind.DamCode;
								ind3.Sex = SexCode.Female;
							}
							else
							{
								ind3.DamCode = ind.SireCode;
								ind3.SireCode = ind.SireCode;
								ind3.Sex = SexCode.Male;
							}
							ind3.ID = id;
							ind3.Alive = false;
							ind3.GenManaged = ind3.DemManaged = false;
							ind3.GenHist = false;
							ind3.ReproductiveStatus = ReproductiveStatus.Sterile;    // cannot reproduce
							ind3.Size = 1.0;
							ind3.BirthDate = new DateTime();
							ind3.DOBEst = new DateEstType();
							ind3.DOBEst.DisplayAs = "Unknown";
							ind3.DeathDate = new DateTime();
							ind3.Location = ind.Location;
							ind3.PID = "PseudoFounder-" + id;
						}
						// The unknown parent's entries are replaced entirely by the pseudofounder
						// with probability 1.
						if (damok)
						{
							ind.Dam.Clear();
							ind.DamProb.Clear();
							ind.DamID.Clear();

							ind.Dam.Add(ind3);
							ind.DamProb.Add(1.0);
							ind.DamID.Add(ind3.ID);
							ind3.Offspring.Add(ind);
							ind.DamCode = ParentCode.Single;
							if (ind.Alive) { ind3.LivingOffspring++; }
						}
						else
						{
							ind.Sire.Clear();
							ind.SireID.Clear();
							ind.SireProb.Clear();

							ind.Sire.Add(ind3);
							ind.SireProb.Add(1.0);
							ind.SireID.Add(ind3.ID);
							ind3.Offspring.Add(ind);
							ind.SireCode = ParentCode.Single;
							if (ind.Alive) { ind3.LivingOffspring++; }
						}

					}
				}

				// These checks come after all linking, so merge sources added to Dam are counted
				// too.
				if (ind.Dam.Count > 1)
					ind.DamCode = ParentCode.Multiple;
				if (ind.Sire.Count > 1)
					ind.SireCode = ParentCode.Multiple;
			}
			// make sure all individuals have at least UdfCount UDF values, adding default UDF names and empty values
			for (int h = UDFvars.Count; h < UdfCount; h++)
				m_UDFvars.Add("udf" + (h + 1).ToString());
			// Empty strings pad each individual to UdfCount, keeping indexes valid for every UDF
			// column.
			for (int a = 0; a < m_ilMaster.Count; a++)
			{
				ind = m_ilMaster[a];
				for (int h = ind.UDF.Count; h < UdfCount; h++)
					ind.UDF.Add("");
			}

			return true;
		}

		/// <summary>
		/// Maps free text to an AR code by case-insensitive prefix, and the first matching branch
		/// wins. "FRESH" and "FROZ" are tested before the bare "F" (not assisted), and "NOT" before
		/// "N". Text that matches no prefix, including an empty string, gives Unknown.
		/// </summary>
		private AR ARcode(string arstring)
		{
			if ((arstring.ToUpper().StartsWith("AR")) || (arstring.ToUpper().StartsWith("ASST")) || (arstring.ToUpper().StartsWith("T")) || (arstring.ToUpper().StartsWith("Y")))
			{
				return AR.AsstRepro;
			}
			else if ((arstring.ToUpper().StartsWith("AI")) || (arstring.ToUpper().StartsWith("ART")))
			{
				return AR.AI;
			}
			else if (arstring.ToUpper().StartsWith("EMB"))
			{
				return AR.EmbryoDonor;
			}
			else if (arstring.ToUpper().StartsWith("FRESH"))
			{
				return AR.FreshAI;
			}
			else if (arstring.ToUpper().StartsWith("FROZ"))
			{
				return AR.FrozenAI;
			}
			else if (arstring.ToUpper().StartsWith("NOT") || arstring.ToUpper().StartsWith("N") || arstring.ToUpper().StartsWith("F"))
			{
				return AR.NotAsstRepro;
			}
			else if (arstring.ToUpper().StartsWith("OTH"))
			{
				return AR.Other;
			}
			else
			{
				return AR.Unknown;
			}
		}




	}
}
