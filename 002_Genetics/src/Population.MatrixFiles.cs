using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using PMxCoreData;

namespace Genetics
{
	/// <summary>
	/// Class encapsulates a managed population and provides many public
	/// methods for managing such population
	/// </summary>
	public partial class Population
	{
		/// <summary>
		/// Class reinitializer drops all of the lists except the Master list 
		/// and the annual populations lists.
		/// </summary>
		public bool ResetLists(bool newSelected)
		{
			// Master and annual population lists are kept, while every derived list is rebuilt
			// from the flags on the master individuals. The selected lists are cleared only when a
			// new selection is requested.
			m_ilCulls.Clear();
			m_plPairs.Clear();
			if (newSelected)
				m_ilSelected.Clear();
			m_ilActive.Clear();
			m_ilGenHist.Clear();
			if (newSelected)
				m_ilDemSelected.Clear();
			m_ilDemActive.Clear();

			managedCount = 0;
			m_NIndividuals = 0;
			m_NGroups = 0;
			for (int i = 0; i < m_ilMaster.Count; i++)
			{
				Individual ind = m_ilMaster[i];
				ind.Culled = false;
				ind.nPairs = 0;
				ind.LifetimeReproGoal = -1;
				// Each master individual's management recommendations are reset to their defaults,
				// so no state carries over from an earlier run.
				ind.Recs.pmp = PMprogram.None;
				ind.Recs.breedRec = BreedRecommend.Blank;
				ind.Recs.disp = Disposition.Blank;
				ind.Recs.newLocation = "";
				ind.Recs.mates = new List<Individual>();
				ind.Recs.offspring = new List<double>();
				ind.Recs.notes = "";
				if (ind.Selected == true)
				{
					if (newSelected)
						m_ilSelected.Add(ind);
					if (ind.GenManaged == true)
					{
						managedCount++;
						if (ind.Entity == Entity.Individual)
							m_NIndividuals++;
						else
							m_NGroups++;
					}
					// An individual enters the active lists only if it is selected. Unselected
					// individuals have all three management flags cleared in the else branch
					// below.
					if (ind.GenManaged == true)
						m_ilActive.Add(ind);
					if (ind.DemManaged == true)
						m_ilDemActive.Add(ind);
					if (ind.GenHist == true)
						m_ilGenHist.Add(ind);
				}
				else
				{
					ind.GenManaged = ind.DemManaged = ind.GenHist = false;
				}
				if (ind.DemSelected == true)
				{
					if (newSelected)
						m_ilDemSelected.Add(ind);
				}
			}

			// The matrix order is rebuilt only for a new selection, so kinship matrices already
			// stored stay aligned with m_ilMatrix otherwise.
			if (newSelected)
				FillMatrixList();

			// resetFounders and setCertainty run after the lists are rebuilt, so they see the
			// current active and selected sets.
			resetFounders();

			setCertainty();

			return true;
		}


		/// <summary>
		/// Add this individual and its ancestors to the matrix row/column list, if not already in the list.
		/// </summary>
		/// <param name="ind">Individual being inserted in the list</param>
		private bool AddMatrixList(Individual ind)
		{
			if (ind == null)
				return false;
			// A non-negative iMatrix means the individual is already placed. Callers must reset
			// iMatrix to a negative value before rebuilding the list.
			if (ind.iMatrix >= 0)
				return true;
			// parentStack holds the chain of ancestors currently being visited. Meeting an
			// individual that is already on it means the pedigree contains a cycle, which would
			// otherwise recurse without end.
			if (parentStack.Contains(ind) == true)
			{
				GenAbort("Error in pedigree structure. Individual " + ind.ID + " is its own ancestor.");
				return false;
			}
			parentStack.Add(ind);
			try
			{
				// Dams and sires are placed before the individual itself, so every parent's index
				// is lower than its offspring's. The lower-triangular kinship storage relies on
				// this ordering.
				for (int i = 0; i < ind.Dam.Count; i++)
				{
					if (((Individual)ind.Dam[i]).iMatrix < 0)
						AddMatrixList((Individual)ind.Dam[i]);
				}
				for (int i = 0; i < ind.Sire.Count; i++)
				{
					if (((Individual)ind.Sire[i]).iMatrix < 0)
						AddMatrixList((Individual)ind.Sire[i]);
				}
				if (ind.SireCode == ParentCode.Multiple || ind.DamCode == ParentCode.Multiple)
					m_SomeUncertainty = true;
				ind.iMatrix = m_ilMatrix.Count;
				m_ilMatrix.Add(ind);
				parentStack.Remove(ind);
			}
			catch
			{
				// An exception such as a stack overflow from a very deep pedigree is reported as a
				// structural error. In that case parentStack is not cleaned up.
				GenAbort("Error in pedigree structure. Possibly an individual is its own ancestor.");
				return false;
			}
			return true;
		}


		/// <summary>
		/// Checks whether a kinship matrix file exists for the given genetics assumptions
		/// </summary>
		/// <param name="ga">Given genetics assumptions</param>
		private bool CheckMatrix(GeneticsAssumptions ga)
		{
			string kFileName = WorkingFolder + "Kinships." + Enum.GetName(typeof(GeneticsAssumptions), ga) + ".bin";
			FileInfo fi = new FileInfo(kFileName);
			return fi.Exists;
		}

		private bool KillMatrix(GeneticsAssumptions ga)
		{
			string kFileName = WorkingFolder + "Kinships." + Enum.GetName(typeof(GeneticsAssumptions), ga) + ".bin";
			FileInfo fi = new FileInfo(kFileName);
			if (fi.Exists)
				fi.Delete();
			// Reports whether the file still exists after the delete attempt, so true means
			// deletion did not take place.
			return fi.Exists;
		}

		public void KillMatrices()
		{
			KillMatrix(GeneticsAssumptions.OmitUnk_LikelyParents);
			KillMatrix(GeneticsAssumptions.OmitUnk_OmitUncertain);
			KillMatrix(GeneticsAssumptions.OmitUnk_ProbParents);
			KillMatrix(GeneticsAssumptions.Wild_LikelyParents);
			KillMatrix(GeneticsAssumptions.Wild_OmitUncertain);
			KillMatrix(GeneticsAssumptions.Wild_ProbParents);
		}

		/// <summary>
		/// Checks that all existing kinship matrix files have the same size
		/// </summary>
		private bool testMatrixSizes()
		{
			// Matrices written by the private WriteMatrix with equal sizes hold the same number of
			// individuals. A mismatch suggests they come from different data sets.
			long nBytes = 0;   // File size of the (full triangular) kinship matrix
			string kFileName = WorkingFolder + "Kinships.OmitUnk_LikelyParents.bin";
			FileInfo fi = new FileInfo(kFileName);
			if (fi.Exists == true)
				nBytes = fi.Length;

			kFileName = WorkingFolder + "Kinships.OmitUnk_OmitUncertain.bin";
			fi = new FileInfo(kFileName);
			if (fi.Exists == true)
			{
				if (nBytes == 0)
					nBytes = fi.Length;
				else if (nBytes != fi.Length)
					return false;
			}

			kFileName = WorkingFolder + "Kinships.OmitUnk_ProbParents.bin";
			fi = new FileInfo(kFileName);
			if (fi.Exists == true)
			{
				if (nBytes == 0)
					nBytes = fi.Length;
				else if (nBytes != fi.Length)
					return false;
			}

			kFileName = WorkingFolder + "Kinships.Wild_LikelyParents.bin";
			fi = new FileInfo(kFileName);
			if (fi.Exists == true)
			{
				if (nBytes == 0)
					nBytes = fi.Length;
				else if (nBytes != fi.Length)
					return false;
			}

			kFileName = WorkingFolder + "Kinships.Wild_OmitUncertain.bin";
			fi = new FileInfo(kFileName);
			if (fi.Exists == true)
			{
				if (nBytes == 0)
					nBytes = fi.Length;
				else if (nBytes != fi.Length)
					return false;
			}

			kFileName = WorkingFolder + "Kinships.Wild_ProbParents.bin";
			fi = new FileInfo(kFileName);
			if (fi.Exists == true)
			{
				// The last file only needs checking, since no later file needs nBytes.
				if (nBytes != 0 && nBytes != fi.Length)
					return false;
			}

			// OK. Matrix not already defined, or all are the same size, so presumably all from the same data set .....
			return true;
		}


		/// <summary>
		/// Writes kinship matrix for the current genetics assumptions to a binary file
		/// </summary>
		/// <param name="ga">Given genetics assumptions</param>
		private bool WriteMatrix(GeneticsAssumptions ga)
		{
			if (ga == GeneticsAssumptions.Undefined)
			{
				GenWarning("GAUndefined");
				return false;
			}
			string kFileName = WorkingFolder + "Kinships." + Enum.GetName(typeof(GeneticsAssumptions), ga) + ".bin";
			FileStream fs = new FileStream(kFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			BinaryWriter br = new BinaryWriter(fs);
			// Layout is an Int32 count followed by the lower triangle in row order, diagonal last,
			// as 32-bit floats. ReadMatrix depends on exactly this layout.
			br.Write(m_ilMatrix.Count);
			for (int i = 0; i < m_ilMatrix.Count; i++)
			{
				for (int j = 0; j <= i; j++)
					br.Write(m_KinshipMatrix[i][j]);
			}
			br.Close();
			fs.Close();
			// The matrix in memory now matches this file, so a later ReadMatrix with the same
			// assumption can skip the read.
			priorGA = ga;
			return true;
		}

		/// <summary>
		/// Writes known kinship matrix for the probabilistic assumption that matches the given genetics assumption
		/// </summary>
		/// <param name="ga">Given genetics assumption</param>
		private bool WriteKnownMatrix(GeneticsAssumptions ga)
		{
			ProbAssumptions pa = GAtoProbAssump(ga);
			return WriteKnownMatrix(pa);
		}

		/// <summary>
		/// Writes kinship matrix for the current known kinships assumption to a binary file
		/// </summary>
		/// <param name="pa">Given probabilistic assumption</param>
		private bool WriteKnownMatrix(ProbAssumptions pa)
		{
			if (pa == ProbAssumptions.Undefined)
			{
				GenWarning("PrAUndefined");
				return false;
			}
			if (useKnowns == false)
				return false;
			string kFileName = WorkingFolder + "Knowns." + Enum.GetName(typeof(ProbAssumptions), pa) + ".bin";
			FileStream fs = new FileStream(kFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			BinaryWriter br = new BinaryWriter(fs);
			br.Write(m_ilMatrix.Count);
			for (int i = 0; i < m_ilMatrix.Count; i++)
			{
				// The knowns matrix is written in full rather than as a triangle, because
				// ReadKnownMatrix reads m by m values.
				for (int j = 0; j < m_ilMatrix.Count; j++)
					br.Write(m_KnownMatrix[i][j]);
			}
			br.Close();
			fs.Close();
			priorPA = pa;
			return true;
		}

		/// <summary>
		/// Writes full matric of r values under the current/specified probabilistic assumptions
		/// </summary>		/// <param name="pa">Given probabilistic assumptions</param>
		private bool WriteRFMatrix(ProbAssumptions pa)
		{
			if (rMatrix == null)
				return false;
			if (pa == ProbAssumptions.Undefined)
			{
				GenWarning("PrAUndefined");
				return false;
			}
			string kFileName = WorkingFolder + "rf." + Enum.GetName(typeof(ProbAssumptions), pa) + ".txt";
			FileStream fs = new FileStream(kFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			StreamWriter sw = new StreamWriter(fs);
			sw.Write("          ");
			// rMatrix is indexed by position in m_ilActive, not in m_ilMatrix, so both must have
			// been built from the same active list.
			for (int i = 0; i < m_ilActive.Count; i++)
				sw.Write(m_ilActive[i].ID.PadLeft(10));
			sw.WriteLine();
			for (int i = 0; i < m_ilActive.Count; i++)
			{
				sw.Write(m_ilActive[i].ID.PadLeft(10));
				for (int j = 0; j < m_ilActive.Count; j++)
					sw.Write("  {0:N6}", rMatrix[i, j]);
				sw.WriteLine();
			}
			sw.Close();
			fs.Close();
			return true;
		}

		/// <summary>
		/// Writes full matric of r values under the current/specified probabilistic assumptions
		/// </summary>		/// <param name="pa">Given probabilistic assumptions</param>
		private bool WriteRMatrix(ProbAssumptions pa)
		{
			if (m_KinshipMatrix == null)
				return false;
			if (pa == ProbAssumptions.Undefined)
			{
				GenWarning("PrAUndefined");
				return false;
			}
			string kFileName = WorkingFolder + "r." + Enum.GetName(typeof(ProbAssumptions), pa) + ".txt";
			FileStream fs = new FileStream(kFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
			StreamWriter sw = new StreamWriter(fs);
			sw.Write("          ");
			for (int i = 0; i < m_ilMatrix.Count; i++)
				if (m_ilMatrix[i].GenManaged)
					sw.Write(m_ilMatrix[i].ID.PadLeft(10));
			sw.WriteLine();
			for (int i = 0; i < m_ilMatrix.Count; i++)
			{
				if (m_ilMatrix[i].GenManaged)
				{
					sw.Write(m_ilMatrix[i].ID.PadLeft(10));
					for (int j = 0; j < m_ilMatrix.Count; j++)
					{
						if (m_ilMatrix[j].GenManaged)
						{
							// The correlation form is r = k(i,j) / sqrt(k(i,i) * k(j,j)). Example:
							// with k(i,j) = 0.25 and both diagonals 0.5, r = 0.25 / 0.5 = 0.5. The
							// index order is swapped so that only the stored lower triangle is
							// read.
							double rr = (m_KinshipMatrix[i][i] * m_KinshipMatrix[j][j]);
							if (i > j)
								rr = m_KinshipMatrix[i][j] / Math.Sqrt(rr);
							else
								rr = m_KinshipMatrix[j][i] / Math.Sqrt(rr);
							sw.Write("  {0:N6}", rr);
						}
					}
					sw.WriteLine();
				}
			}
			sw.Close();
			fs.Close();
			return true;
		}

		/// <summary>
		/// Save its pairwise index of relatedness/inbreeding, "kinship." as a matrix of ASCII characters, or as binary values if the file name ends in ".bin". Regular, by-pedigree kinships are used here; no knowns.
		/// </summary>
		/// <param name="fileName">Name of file being saved.</param>
		/// <param name="managed">Include only managed individuals if true</param>
		/// <param name="full">Write the full kinship matrix, not just the upper triangular</param>
		public bool WriteMatrix(string fileName, bool managed, bool full)
		{
			int i, j;
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);

			if (fileName.EndsWith(".bin"))
			{
				//write the binary file
				BinaryWriter bw = new BinaryWriter(fs);
				// The count written here is the number of rows that follow, so a reader can use
				// this header to size a filtered file.
				bw.Write(countRows(managed));
				for (i = 0; i < m_ilMatrix.Count; i++)
				{
					if (managed == false || m_ilMatrix[i].GenManaged)
					{
						// With full set to false, only the lower triangle up to the diagonal is
						// written. The upper half is served by reading the mirrored lower entry.
						int nCols = full ? m_ilMatrix.Count : i + 1;
						for (j = 0; j < nCols; j++)
						{
							if (managed == false || m_ilMatrix[j].GenManaged)
							{
								if (j <= i)
									bw.Write(m_KinshipMatrix[i][j]);
								else
									bw.Write(m_KinshipMatrix[j][i]);
							}
						}
					}
				}
				bw.Close();
			}
			else
			{
				//write the ASCII file
				StreamWriter sw = new StreamWriter(fs);
				sw.Write("          ");

				for (i = 0; i < m_ilMatrix.Count; i++)
					if (managed == false || m_ilMatrix[i].GenManaged)
						sw.Write(m_ilMatrix[i].ID.PadLeft(10));
				sw.WriteLine();
				for (i = 0; i < m_ilMatrix.Count; i++)
				{
					if (managed == false || m_ilMatrix[i].GenManaged)
					{
						sw.Write(m_ilMatrix[i].ID.PadLeft(10));
						if (full)
							for (j = 0; j < m_ilMatrix.Count; j++)
							{
								if (managed == false || m_ilMatrix[j].GenManaged)
								{
									if (j <= i)
										sw.Write("  {0:N6}", m_KinshipMatrix[i][j]);
									else
										sw.Write("  {0:N6}", m_KinshipMatrix[j][i]);
								}
							}
						else
							for (j = 0; j <= i; j++)
							{
								if (managed == false || m_ilMatrix[j].GenManaged)
									sw.Write("  {0:N6}", m_KinshipMatrix[i][j]);
							}

						sw.WriteLine();
					}
				}
				sw.Close();
			}

			fs.Close();
			return true;
		}


		public bool WriteMatrix(string fileName)
		{
			return WriteMatrix(fileName, true, true);
		}


		/// <summary>
		/// Save the knowns matrix of known kinships as a matrix of ASCII characters, or as binary values if the file name ends in ".bin"
		/// </summary>
		public bool WriteKnownMatrix(string fileName, bool managed)
		{
			if (useKnowns == false)
				return false;
			int i, j;
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);

			if (fileName.EndsWith(".bin"))
			{
				//write the binary file
				BinaryWriter bw = new BinaryWriter(fs);
				// As with the kinship export, the header holds the number of rows written.
				bw.Write(countRows(managed));
				for (i = 0; i < m_ilMatrix.Count; i++)
				{
					if (managed == false || m_ilMatrix[i].GenManaged)
					{
						for (j = 0; j < m_ilMatrix.Count; j++)
						{
							if (managed == false || m_ilMatrix[j].GenManaged)
								bw.Write(m_KnownMatrix[i][j]);
						}
					}
				}
				bw.Close();
			}
			else
			{
				//write the ASCII file
				StreamWriter sw = new StreamWriter(fs);
				sw.Write("          ");
				for (i = 0; i < m_ilMatrix.Count; i++)
					if (managed == false || m_ilMatrix[i].GenManaged)
						sw.Write(m_ilMatrix[i].ID.PadLeft(10));
				sw.WriteLine();
				for (i = 0; i < m_ilMatrix.Count; i++)
				{
					if (managed == false || m_ilMatrix[i].GenManaged)
					{
						sw.Write(m_ilMatrix[i].ID.PadLeft(10));
						for (j = 0; j < m_ilMatrix.Count; j++)
						{
							if (managed == false || m_ilMatrix[j].GenManaged)
								sw.Write("  {0:N6}", m_KnownMatrix[i][j]);
						}
						sw.WriteLine();
					}
				}
				sw.Close();
			}

			fs.Close();
			return true;
		}


		public bool WriteKnownMatrix(string fileName)
		{
			return WriteKnownMatrix(fileName, true);
		}

		private int countRows(bool managed)
		{
			int n = 0;
			for (int i = 0; i < m_ilMatrix.Count; i++)
				if (managed == false || m_ilMatrix[i].GenManaged)
					n++;
			return n;
		}


		/// <summary>
		/// Save the founder representation as the matrix of "kinships" of non-founders with founders
		/// </summary>
		private bool WriteFounderReps(string fileName, bool managed)
		{
			int i, j;
			FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);

			//write the ASCII file
			StreamWriter sw = new StreamWriter(fs);
			sw.WriteLine("Founder representations in descendant population. Founders across the top; Descendants down the side.");
			sw.Write("          ");
			for (j = 0; j < m_ilMatrix.Count; j++)
				if (m_ilMatrix[j].Founder && ((Founder)m_ilMatrix[j]).GetPotentialRetention(probAssumptions) > 0)
					sw.Write(m_ilMatrix[j].ID.PadLeft(10));
			sw.WriteLine();
			for (i = 0; i < m_ilMatrix.Count; i++)
			{
				if (!managed || m_ilMatrix[i].GenManaged)
				{
					if (!m_ilMatrix[i].Founder)
					{
						sw.Write(m_ilMatrix[i].ID.PadLeft(10));
						for (j = 0; j < m_ilMatrix.Count; j++)
							if (m_ilMatrix[j].Founder && ((Founder)m_ilMatrix[j]).GetPotentialRetention(probAssumptions) > 0)
							{
								if (j <= i)
									sw.Write("  {0:N6}", 2f * m_KinshipMatrix[i][j]);
								else
									sw.Write("  {0:N6}", 2f * m_KinshipMatrix[j][i]);
							}
						sw.WriteLine();
					}
				}
			}
			sw.Close();

			fs.Close();
			return true;
		}


		/// <summary>
		/// Get kinship matrix for the given genetics assumption
		/// </summary>
		/// <param name="ga">Given genetics assumption</param>
		private bool ReadMatrix(GeneticsAssumptions ga)
		{
			if (ga == GeneticsAssumptions.Undefined)
			{
				GenWarning("GAUndefined");
				return false;
			}

			// Check to see if assumptions differ from the default assumptions for this default pedigree type and switch if appropriate.

			int ia = (int)ga;
			GeneticsAssumptions actualGA = ga;
			if (m_SomeUncertainty == false)
				ia = ia + 1 - ia % 3;     // Drop any uncertainty assumption (and any UNK assumption)
			// The remainder picks which of three flags to test, so m_SomeUNKs must hold at least
			// three entries. When that flag is false, the index moves by a whole group of three to
			// the matching assumption under the other treatment.
			if (m_SomeUNKs[ia % 3] == false)
			{               // Drop any UNK assumption
				if (ia < 3) ia += 3;   // Move from Wild to OmitUnk
				else if (ia > 5) ia -= 3;  // Move from OmitUnk to Wild
			}
			actualGA = (GeneticsAssumptions)ia;
			// This comparison is made against the substituted assumption, so two requested
			// assumptions that reduce to the same one share the loaded matrix without rereading
			// the file.
			if (actualGA == priorGA)
				return true;  // We already have it

			// OK, now we need to open and read the matrix with the needed assumptions .....

			string kFileName = WorkingFolder + "Kinships." + Enum.GetName(typeof(GeneticsAssumptions), actualGA) + ".bin";
			FileStream fs;
			try
			{
				fs = new FileStream(kFileName, FileMode.Open, FileAccess.ReadWrite);
			}
			catch
			{
				// Any failure to open the file falls back to recomputing the kinships, yet the
				// method still returns false. Callers therefore cannot treat false as meaning that
				// no matrix is available.
				CalcKinships(actualGA);
				return false;
			}
			BinaryReader br = new BinaryReader(fs);
			try
			{
				int m = br.ReadInt32();
				// The stored matrix is lower triangular, so row i has i + 1 entries and the
				// diagonal is the last one. The reads below must follow the same order that the
				// private WriteMatrix uses.
				m_KinshipMatrix = new float[m][];
				for (int i = 0; i < m; i++)
					m_KinshipMatrix[i] = new float[i + 1];
				for (int i = 0; i < m; i++)
				{
					for (int j = 0; j < i; j++)
					{
						m_KinshipMatrix[i][j] = br.ReadSingle();
						// A NaN off the diagonal is taken to mean a corrupt or stale file, and the
						// matrix is recomputed in place of using it. The diagonal is not checked.
						if (float.IsNaN(m_KinshipMatrix[i][j]))
						{
							br.Close();
							fs.Close();
							CalcKinships(actualGA);
							return false;
						}
					}
					m_KinshipMatrix[i][i] = br.ReadSingle();
				}
				br.Close();
				fs.Close();
				// geneticsAssumptions records the assumption the caller asked for, while priorGA
				// records the one actually loaded. The two differ whenever a substitution took
				// place above.
				geneticsAssumptions = ga;
				priorGA = actualGA;

				if (hasFixedKinships)
					ReadKnownMatrix(ga);
			}
			catch
			{
				br.Close();
				fs.Close();
				CalcKinships(actualGA);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Get kinship matrix for the given known kinship assumption
		/// </summary>
		/// <param name="ga">Given genetics assumption</param>
		private bool ReadKnownMatrix(GeneticsAssumptions ga)
		{
			return ReadKnownMatrix(GAtoProbAssump(ga));
		}

		/// <summary>
		/// Get kinship matrix for the given known kinship assumption
		/// </summary>
		/// <param name="pa">Given probabilistic assumption</param>
		private bool ReadKnownMatrix(ProbAssumptions pa)
		{
			if (pa == ProbAssumptions.Undefined)
			{
				GenWarning("PrAUndefined");
				return false;
			}
			if (hasFixedKinships == false)
				return false;

			// Check to see if assumptions differ from the default assumptions for this default pedigree type and switch if appropriate.

			int ia = (int)pa;
			ProbAssumptions actualPA = pa;

			// Without uncertain parentage, every probabilistic assumption reduces to the one with
			// value 1, so only that knowns file is ever read.
			if (m_SomeUncertainty == false)
				ia = 1;
			actualPA = (ProbAssumptions)ia;

			if (actualPA == priorPA)
				return true;  // We already have it

			// OK, now we need to open and read the matrix with the needed assumptions .....

			string kFileName = WorkingFolder + "Knowns." + Enum.GetName(typeof(ProbAssumptions), actualPA) + ".bin";
			FileStream fs;
			try
			{
				fs = new FileStream(kFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Delete);
			}
			catch
			{
				// When the knowns file is missing, kinships are recomputed under the last loaded
				// genetics assumption, not under one derived from pa.
				CalcKinships(priorGA);
				return false;
			}
			BinaryReader br = new BinaryReader(fs);
			try
			{
				int m = br.ReadInt32();
				m_KnownMatrix = new float[m][];
				for (int i = 0; i < m; i++)
					m_KnownMatrix[i] = new float[m];
				for (int i = 0; i < m; i++)
				{
					for (int j = 0; j < m; j++)
					{
						m_KnownMatrix[i][j] = br.ReadSingle();
					}
				}
				br.Close();
				fs.Close();
				useKnowns = true;
				priorPA = actualPA;
			}
			catch
			{
				br.Close();
				fs.Close();
				CalcKinships(priorGA);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Get kinship matrix for the given genetics assumption, and merge it with the current 
		/// matrix, using kWt for weighting the incoming matrix, and if kWt is negative, using the
		/// known kinships for that weighting.
		/// </summary>
		/// <param name="ga">Given genetics assumption</param>
		/// <param name="kWt">Weighting</param>
		private bool MergeMatrix(GeneticsAssumptions ga, float kWt)
		{
			if (ga == GeneticsAssumptions.Undefined)
			{
				GenWarning("GAUndefined");
				return false;
			}

			// Check to see if assumptions differ from the default assumptions for this default pedigree type and switch if appropriate.

			int ia = (int)ga;
			GeneticsAssumptions actualGA = ga;
			// The same assumption substitution as in ReadMatrix is applied here. It must stay in
			// step with that method so that the merge reads the file ReadMatrix would have used.
			if (m_SomeUncertainty == false)
				ia = ia + 1 - ia % 3;     // Drop any uncertainty assumptions
			if (m_SomeUNKs[ia % 3] == false)
			{               // Drop any UNK assumption
				if (ia < 3) ia += 3;   // Move from Wild to OmitUnk
				else if (ia > 5) ia -= 3;  // Move from OmitUnk to Wild
			}
			actualGA = (GeneticsAssumptions)ia;

			// OK, now we need to open and read the matrix with the needed assumptions .....

			string kFileName = WorkingFolder + "Kinships." + Enum.GetName(typeof(GeneticsAssumptions), actualGA) + ".bin";
			ProbAssumptions pa = GAtoProbAssump(ga);
			FileStream fs;
			try
			{
				fs = new FileStream(kFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Delete);
			}
			catch
			{
				GenAbort("KinshipsFileOpenFailed");
				return false;
			}
			BinaryReader br = new BinaryReader(fs);
			int m = br.ReadInt32();
			// Merging works element by element, so the file must describe the same number of
			// individuals, in the same order, as the current matrix list.
			if (m != m_ilMatrix.Count)
			{
				br.Close();
				fs.Close();
				GenAbort("WrongMatrixCount");
				return false;
			}


			float val;
			if (kWt >= 0)
			{
				for (int i = 0; i < m; i++)
				{
					for (int j = 0; j < i; j++)
					{
						val = br.ReadSingle();
						// A current value of -1 or below acts as a marker that no value exists
						// yet. In that case the incoming value is taken unweighted in place of
						// being blended.
						if (m_KinshipMatrix[i][j] > -1)
							val = val * kWt + (1f - kWt) * m_KinshipMatrix[i][j];
						m_KinshipMatrix[i][j] = val;
					}
					val = br.ReadSingle();
					if (m_KinshipMatrix[i][i] > -1)
						val = val * kWt + (1f - kWt) * m_KinshipMatrix[i][i];
					m_KinshipMatrix[i][i] = val;
				}
			}
			else
			{
				float wt;
				for (int i = 0; i < m; i++)
				{
					// With a negative kWt, the weight comes from the row individual's known
					// fraction, and it is given to the current value rather than to the incoming
					// one. The weighting is therefore the reverse of the kWt branch.
					wt = (float)m_ilMatrix[i].GetAnalKnown(pa);
					for (int j = 0; j < i; j++)
					{
						val = br.ReadSingle();
						if (m_KinshipMatrix[i][j] > -1)
							val = val * (1f - wt) + wt * m_KinshipMatrix[i][j];
						m_KinshipMatrix[i][j] = val;
					}
					val = br.ReadSingle();
					if (m_KinshipMatrix[i][i] > -1)
						val = val * (1f - wt) + wt * m_KinshipMatrix[i][i];
					m_KinshipMatrix[i][i] = val;
				}
			}
			br.Close();
			fs.Close();
			// The merged matrix matches no single stored file, so the cached assumption is
			// cleared. This forces the next ReadMatrix to reload from disk.
			priorGA = GeneticsAssumptions.Undefined;
			return true;
		}

		/// <summary>
		/// Read a matrix of fixed/external kinships.  File can be either a simple 
		/// ASCII matrix with or without rows and columns of IDs, or the modern 
		/// formatting of having lines of "Ped; kink" to indicate known/unknown 
		/// kinship assigned to individuals in the pedigree, plus lines of 
		/// "Ped; Ped; kink" to indicate kinship. If the file contained written 
		/// kinships, internally-calculated ones should be and will be ignored.
		/// </summary>
		/// <param name="filename">Name of external kinship file</param>
		public bool ReadFixedMatrix(string filename, bool krCode)
		{
			string line = "";
			List<string> lines = new List<string>();
			StreamReader sr;

			int filter;
			try
			{
				sr = new StreamReader(filename);
			}
			catch
			{
				GenWarning("FixedKinshipOpenFailed");
				return false;
			}
			filter = makeFilterInfo(filename, SourceType.FixedKinships);
			while ((line = sr.ReadLine()) != null)
			{
				if (line.Trim() == "")
					continue;
				if (line[0] == '*')
				{
					readFilterInfo(filter, line);
					continue;
				}
				lines.Add(line);
			}
			sr.Close();
			if (lines.Count == 0)
				return false;

			char[] delims = { ';', ':', ' ', '\t' };
			// These flags are set before parsing, so they stay set even when an ID lookup fails
			// and the method aborts partway through.
			hasFixedKinships = true;
			useKnowns = true;

			double kFactor = 1f;
			// krCode set to false means the file holds relatedness values, which are halved into
			// kinships. Example: a relatedness of 0.5 becomes a kinship of 0.25.
			if (krCode == false)
				kFactor = 0.5f;

			// The format is chosen from the first data line alone, and an empty file is
			// rejected above. More than two fields means the pairwise listing format, while one or
			// two fields means the old matrix layout.
			string[] parts = lines[0].Split(delims, StringSplitOptions.RemoveEmptyEntries);
			float val;
			if (parts.Length > 2)
			{ // Kinship listing format, "ID1; ID2; kink"
				for (int i = 0; i < lines.Count; i++)
				{
					parts = lines[i].Split(delims, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 3)
					{
						Individual anml1 = GetIndividual(parts[0].Trim());
						if (anml1 == null)
						{
							GenAbort("FixedKinshipAnimalMissing", " ID=" + parts[0].Trim());
							return false;
						}
						Individual anml2 = GetIndividual(parts[1].Trim());
						if (anml2 == null)
						{
							GenAbort("FixedKinshipAnimalMissing", " ID=" + parts[1].Trim());
							return false;
						}
						val = Convert.ToSingle(parts[2]);
						// Values of -1 or below mark pairs with unknown kinship, and those pairs
						// are skipped.
						if (val > -1)
						{
							FixedKinRows.Add(anml1);
							FixedKinCols.Add(anml2);
							FixedKinships.Add((float)(kFactor * val));
						}
					}
				}
			}
			else
			{   // Else assume (OLD FORMAT) matrix of kinships, probably smaller than or not ordered by pedigree.
				// The old layout is assumed to hold n ID lines followed by n lower-triangular
				// value lines, so an odd line count drops the last line.
				int n = lines.Count / 2;
				List<Individual> anml = new List<Individual>();
				for (int i = 0; i < n; i++)
				{
					parts = lines[i].Split(delims, StringSplitOptions.RemoveEmptyEntries);
					Individual anml1 = GetIndividual(parts[0].Trim());
					if (anml1 == null)
					{
						GenAbort("FixedKinshipAnimalMissing", " ID=" + parts[0].Trim());
						return false;
					}
					anml.Add(anml1);
					if (parts.Length > 1)
						anml1._SetPedKnown(parts[1].Trim());
				}
				for (int i = 0; i < n; i++)
				{
					// Repeated delimiters create no empty fields, so values may be aligned with
					// several delimiters.
					parts = lines[i + n].Split(delims, StringSplitOptions.RemoveEmptyEntries);
					for (int j = 0; j <= i; j++)
					{
						val = Convert.ToSingle(parts[j]);
						if (val > -1)
						{
							FixedKinRows.Add(anml[i]);
							FixedKinCols.Add(anml[j]);
							FixedKinships.Add((float)(kFactor * val));
						}
					}
				}
			}
			return true;
		}

		public bool ClearFixedKinships()
		{
			FixedKinCols.Clear();
			FixedKinRows.Clear();
			FixedKinships.Clear();
			hasFixedKinships = false;
			useKnowns = false;
			return true;
		}

		public bool ReadFixedKinshipMatrix(string filename)
		{
			// The result of the inner call is discarded, so these wrappers return true even when
			// reading fails.
			ReadFixedMatrix(filename, true);
			return true;

		}

		public bool ReadFixedMatrix(string filename)
		{
			ReadFixedMatrix(filename, true);
			return true;
		}

		public bool ReadFixedRelMatrix(string filename)
		{
			ReadFixedMatrix(filename, false);
			return true;
		}

		/// <summary>
		/// This method reads a matrix of MKs from specified replacement values (first column has year, MK for replacements in that year in the second column), and it sets 
		/// GeneratePop mode on with AnnualPopSize with appropriate Nf and Nm. Then it creates a kinship file by testing MKs and kinships for those values.
		/// This method is for STARTING a new simulation, not for updating.
		/// </summary>
		public bool ReadReplacementKinships(string filename, string kinfilename)
		{
			int i;
			string line = "";
			List<string> lines = new List<string>();
			List<string> annualMKs = new List<string>();
			List<int> newPopYears = new List<int>();
			StreamReader sr;
			StreamWriter sw;

			int filter;
			if (m_AnnualPops == null || m_AnnualPops.Count < 1)
			{
				GenWarning("Cannot use annual MKs if GenHistory was not selected.");
				return false;
			}
			try
			{
				sr = new StreamReader(filename);
			}
			catch
			{
				GenWarning("ReplacementKinshipOpenFailed");
				return false;
			}
			filter = makeFilterInfo(filename, SourceType.ReplacementKinships);
			while ((line = sr.ReadLine()) != null)
			{
				if (line.Trim() == "")
					continue;
				if (line[0] == '*')
				{
					readFilterInfo(filter, line);
					continue;
				}
				lines.Add(line);
			}
			sr.Close();

			sw = new StreamWriter(kinfilename, false);
			sw.WriteLine("* file of empirical kinships created from annual population MKs");

			char[] delims = { ';', ':', ' ', '\t' };
			string[] parts;

			for (i = 0; i < lines.Count; i++)
			{
				parts = lines[i].Split(delims, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2)
				{
					Individual anml = GetIndividual(parts[0].Trim());
					if (anml == null)
					{
						GenAbort("FixedKinshipAnimalMissing", " ID=" + parts[0].Trim());
						return false;
					}
					string newID = anml.ID;
					int y = GetYear(Convert.ToInt32(parts[1]));
					// roj is one minus the gene diversity of year y, used here as that year's mean
					// kinship. It is written as the replacement's kinship with each animal in that
					// year's population.
					double roj = 1.0 - GetGeneDiversityYr(y);
					List<Individual> pop = GetPopMembersYr(y);
					foreach (Individual each in pop)
					{
						if (newID.Trim() != each.ID.Trim())
							sw.WriteLine(newID + "; " + each.ID + "; " + roj.ToString("0.00000"));
					}
					// Self-kinship is built as 0.5 * (1 + inbreeding) with the mean kinship as the
					// inbreeding value. Example: roj = 0.1 gives 0.55.
					double mk = 0.5 + 0.5 * roj;
					sw.WriteLine(newID + "; " + newID + "; " + mk.ToString("0.00000"));
					// Replacements assigned to the same year are also given the year's mean
					// kinship with one another. Each pair is written only once, because the
					// earlier replacement is recorded after its own lines.
					for (int j = 0; j < annualMKs.Count; j++)
					{
						if (y == newPopYears[j])
							sw.WriteLine(newID + "; " + annualMKs[j] + "; " + roj.ToString("0.00000"));
					}
					annualMKs.Add(newID);
					newPopYears.Add(y);
				}
			}
			sw.Close();

			return true;
		}

		private string intStr(object val)
		{
			// Scales a value to millionths and truncates toward zero. Example: 0.1234567 gives
			// "123456". The argument must be a boxed double, or the cast throws.
			return (int)(1000000.0 * (double)val) + "";
		}
	}
}
