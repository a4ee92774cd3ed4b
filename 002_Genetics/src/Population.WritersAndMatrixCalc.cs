/*
 * Writes the population out as text files and runs the kinship and gene-drop calculations for each
 * parentage model. WritePMI writes one semicolon-separated row per individual: matrix members come
 * first, then every remaining individual with index -1. It then writes the founder report, pop and
 * lineage files next to it. FillMatrixList rebuilds m_ilMatrix, which the calculation and copy
 * routines below iterate over. CalcKinshipMatrices computes the matrices and UseKinshipMatrices
 * reads them from file. Both run LikelyParents first, then either repeat the work for
 * OmitUncertain and ProbParents or copy the LikelyParents results into them when m_SomeUncertainty
 * is false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using PMxCoreData;

namespace Genetics
{
    public partial class Population
    {
        // Population of individuals, for Genetic Analysis

        public bool WritePMI(string filename)
        {
         	// New output format, goes in the FOUNDERS.REP area.
		    
		    string	d, e, i, n, p, q;
            // These locals are reused by both row loops below and are overwritten for every
            // individual before its row is written.
            string	r, s, t, u, v, w;
            string x, y, z, aa, ab, ac, ad, ae;

		    // FileMode.Create truncates any existing file of that name, and FileShare.Delete lets
		    // other processes delete it while it is open.
		    FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
            StreamWriter sw = new StreamWriter(fs);
		    
		    // The first header line carries pmxversion; the next header line lists, in order, the
		    // columns every data row below fills.
		    sw.WriteLine("*PMx version date " + this.pmxversion);
		    sw.Write("*Individual Data Format: Index; UniqueID; Founder; Entity; Size; MatingType; BirthType; SireIDS; SireProbs; DamIDs; DamProbs; ");
		    sw.Write("SireCode; DamCode; ARSires; ARDams; ");
            sw.Write("Sex; ReproStatus; Selected; DemSelected; Alive; BirthDate; BirthEst; DeathDate; DeathEst; ");
            sw.Write("Location; PID; HouseName; OtherID; Associations; Country; Region; Program; ");
            sw.Write("AsstRepro; SocialGroup; Flag; ");
            sw.Write("ReproGoals; Vx; ");
            sw.Write("prOffspring(Prob); prOffspring(Likely); prOffspring(Omit); ");
            sw.Write("K(Prob); K(Likely); K(Omit); ");
            sw.Write("Fk(Prob); Fk(Likely); Fk(Omit); ");
            sw.Write("Gen(OmitU-Prob); Gen(OmitU-Likely); Gen(OmitU-Omit); Gen(Wild-Prob); Gen(Wild-Likely); Gen(Wild-Omit); ");
            sw.Write("F(OmitU-Prob); F(OmitU-Likely); F(OmitU-Omit); F(Wild-Prob); F(Wild-Likely); F(Wild-Omit); ");
            sw.WriteLine("UDFs; gMoves; dMoves; GenManaged; DemManaged; GoneDate; GenHist; Notes");
		    
		    // write UDF Column Titles
		    if(m_UDFvars.Count > 0)
		    {
                // Only written when UDF variables exist, so the line is optional for readers. For
                // example, variables "Weight" and "Clan" give "UDFs: Weight: Clan".
                string strLine = "UDFs";

			    foreach(string s1 in m_UDFvars)
			    {
				    strLine += ": " + s1;
			    }

			    sw.WriteLine(strLine);
		    }
		    
		    
		    // Write out matrix items first -- allows us to read file later in 2-tiered format
		    for(int i1 = 0; i1 < m_ilMatrix.Count; i1++)
		    {
			    // The first column of these rows is indiv.iMatrix, the individual's position in
			    // the matrix.
			    Individual indiv = m_ilMatrix[i1];
			    
			    // "(Exact)" is written when an individual has no birth or death estimate object.
			    string DOBest = "(Exact)";
			    string DODest = "(Exact)";

			    // The (object) cast compares the reference itself, so any == operator the estimate
			    // type defines is bypassed.
			    if((object)indiv.DOBEst != null) DOBest = indiv.DOBEst.AsString();
			    if((object)indiv.DODEst != null) DODest = indiv.DODEst.AsString();

			    // d..q hold the six F values and r..w the six Gen values, OmitUnk before Wild in
			    // both groups. x..z hold the three GetPedKnown values, which land under the K
			    // headers, and aa..ac hold the three Fk values.
			    d = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_ProbParents));
			    e = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_LikelyParents)); 
			    i = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_OmitUncertain));
			    n = intStr(indiv.GetF(GeneticsAssumptions.Wild_ProbParents));
			    p = intStr(indiv.GetF(GeneticsAssumptions.Wild_LikelyParents));
			    q = intStr(indiv.GetF(GeneticsAssumptions.Wild_OmitUncertain));

			    r = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_ProbParents));
			    s = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_LikelyParents));
			    t = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_OmitUncertain));
			    u = intStr(indiv.GetGen(GeneticsAssumptions.Wild_ProbParents));
			    v = intStr(indiv.GetGen(GeneticsAssumptions.Wild_LikelyParents));
			    w = intStr(indiv.GetGen(GeneticsAssumptions.Wild_OmitUncertain));

			    x = intStr(indiv.GetPedKnown(ProbAssumptions.ProbParents));
			    y = intStr(indiv.GetPedKnown(ProbAssumptions.LikelyParents));
			    z = intStr(indiv.GetPedKnown(ProbAssumptions.OmitUncertain));
			    
			    aa = intStr(indiv.GetFk(ProbAssumptions.ProbParents));
			    ab = intStr(indiv.GetFk(ProbAssumptions.LikelyParents));
			    ac = intStr(indiv.GetFk(ProbAssumptions.OmitUncertain));
			    // ad and ae are the sire and dam probability strings written next to the sire and
			    // dam IDs.
			    ad = indiv._GetSireIntProb();
			    ae = indiv._GetDamIntProb();

                // 1: Common information
                sw.Write(""+indiv.iMatrix + "; " + indiv.ID + "; " + indiv.Founder.ToString() + "; " + indiv.Entity.ToString() + "; " + Convert.ToInt32(indiv.Size) + "; " + indiv.MatingType.ToString() + "; " + indiv.birthType.ToString() + "; " + indiv._GetSire() + "; " + ad + "; " + indiv._GetDam() + "; " + ae + "; ");
			    // The column order from here to the end of the row must match the header written
			    // above, field for field; inserting a field without changing the header shifts
			    // every later column.
			    sw.Write(indiv.SireCode.ToString() + "; " + indiv.DamCode.ToString() + "; " + indiv.ARSiresList() + "; " + indiv.ARDamsList() + "; ");
                sw.Write(indiv.Sex.ToString() + "; " + indiv.ReproductiveStatus.ToString() + "; " + indiv.Selected.ToString() + "; " + indiv.DemSelected.ToString() + "; " + indiv.Alive.ToString() + "; " + indiv._GetBirthDate() + "; " + DOBest + "; " + indiv._GetDeathDate() + "; " + DODest + "; ");
                sw.Write(indiv.Location + "; " + indiv.PID + "; " + indiv.HouseName + "; " + indiv.OtherID + "; " + indiv.Assocs + "; " + indiv.Country + "; " + indiv.Region + "; " + indiv.Program + "; ");
                sw.Write(indiv.AsstRepro + "; ");
                // Flag is written as its ToArgb integer, so a fully opaque colour comes out as a
                // negative number.
                sw.Write(indiv.SocialGroup + "; " + indiv.Flag.ToArgb().ToString() + "; ");
                sw.Write(indiv.LifetimeReproGoal.ToString() + "; " + indiv.Vx.ToString() + "; ");
                // The three prOffspring values are written with plain ToString rather than intStr,
                // unlike the assumption columns that follow.
                sw.Write(indiv.GetprOffspring(ProbAssumptions.ProbParents).ToString() + "; " + indiv.GetprOffspring(ProbAssumptions.LikelyParents).ToString() + "; " + indiv.GetprOffspring(ProbAssumptions.OmitUncertain).ToString() + "; ");
			    sw.Write( x + "; " + y + "; " + z + "; ");
			    sw.Write( aa + "; " + ab + "; " + ac + "; ");
                sw.Write( r + "; " + s + "; " + t + "; " + u + "; " + v + "; " + w + "; ");
                sw.Write( d + "; " + e + "; " + i + "; " + n + "; " + p + "; " + q + "; ");
                // UDFs is written as one field; the column titles for it come from the optional
                // UDFs header line.
                sw.WriteLine( indiv.UDFs + "; " + indiv._GetGenMoves() + "; " + indiv._GetDemMoves() + "; " + indiv.GenManaged.ToString() + "; " + indiv.DemManaged.ToString() + "; " + indiv._GetGoneDate() + "; " + indiv.GenHist.ToString() + "; " + indiv.Notes );
		    }

		
		    // Write out non-matrix items apart from individuals file (and other final stats)
		    for (int i1 = 0; i1 < m_ilMaster.Count; i1++)
		    {
			    // FillMatrixList resets iMatrix to -1 for everyone before rebuilding the matrix,
			    // so a negative index here means the individual was not written in the first loop.
			    Individual indiv = m_ilMaster[i1];
			    if (indiv.iMatrix < 0)
			    {
				    string DOBest = "(Exact)";
				    string DODest = "(Exact)";

				    if ((object)indiv.DOBEst != null) DOBest = indiv.DOBEst.AsString();
				    if ((object)indiv.DODEst != null) DODest = indiv.DODEst.AsString();

				    d = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_ProbParents));
				    e = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_LikelyParents));
				    i = intStr(indiv.GetF(GeneticsAssumptions.OmitUnk_OmitUncertain));
				    n = intStr(indiv.GetF(GeneticsAssumptions.Wild_ProbParents));
				    p = intStr(indiv.GetF(GeneticsAssumptions.Wild_LikelyParents));
				    q = intStr(indiv.GetF(GeneticsAssumptions.Wild_OmitUncertain));

				    r = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_ProbParents));
				    s = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_LikelyParents));
				    t = intStr(indiv.GetGen(GeneticsAssumptions.OmitUnk_OmitUncertain));
				    u = intStr(indiv.GetGen(GeneticsAssumptions.Wild_ProbParents));
				    v = intStr(indiv.GetGen(GeneticsAssumptions.Wild_LikelyParents));
				    w = intStr(indiv.GetGen(GeneticsAssumptions.Wild_OmitUncertain));

				    x = intStr(indiv.GetPedKnown(ProbAssumptions.ProbParents));
				    y = intStr(indiv.GetPedKnown(ProbAssumptions.LikelyParents));
				    z = intStr(indiv.GetPedKnown(ProbAssumptions.OmitUncertain));

				    aa = intStr(indiv.GetFk(ProbAssumptions.ProbParents));
				    ab = intStr(indiv.GetFk(ProbAssumptions.LikelyParents));
				    ac = intStr(indiv.GetFk(ProbAssumptions.OmitUncertain));
				    
				    ad = indiv._GetSireIntProb();
				    ae = indiv._GetDamIntProb();

				    // Non-matrix rows have the same layout as matrix rows, but the index column is
				    // the literal -1.
				    sw.Write("-1; " + indiv.ID + "; " + indiv.Founder.ToString() + "; " + indiv.Entity.ToString() + "; " + Convert.ToInt32(indiv.Size) + "; " + indiv.MatingType.ToString() + "; " + indiv.birthType.ToString() + "; " + indiv._GetSire() + "; " + ad + "; " + indiv._GetDam() + "; " + ae + "; ");
				    sw.Write(indiv.SireCode.ToString() + "; " + indiv.DamCode.ToString() + "; " + indiv.ARSiresList() + "; " + indiv.ARDamsList() + "; ");
                    sw.Write(indiv.Sex.ToString() + "; " + indiv.ReproductiveStatus.ToString() + "; " + indiv.Selected.ToString() + "; " + indiv.DemSelected.ToString() + "; " + indiv.Alive.ToString() + "; " + indiv._GetBirthDate() + "; " + DOBest + "; " + indiv._GetDeathDate() + "; " + DODest + "; ");
                    sw.Write(indiv.Location + "; " + indiv.PID + "; " + indiv.HouseName + "; " + indiv.OtherID + "; " + indiv.Assocs + "; " + indiv.Country + "; " + indiv.Region + "; " + indiv.Program + "; ");
                    sw.Write(indiv.AsstRepro + "; ");
                    sw.Write(indiv.SocialGroup + "; " + indiv.Flag.ToArgb().ToString() + "; ");
				    sw.Write(indiv.LifetimeReproGoal.ToString() + "; ");
				    sw.Write(indiv.Vx.ToString() + "; ");
                    sw.Write(indiv.GetprOffspring(ProbAssumptions.ProbParents).ToString() + "; " + indiv.GetprOffspring(ProbAssumptions.LikelyParents).ToString() + "; " + indiv.GetprOffspring(ProbAssumptions.OmitUncertain).ToString() + "; ");
				    sw.Write(x + "; " + y + "; " + z + "; ");
				    sw.Write(aa + "; " + ab + "; " + ac + "; ");
                    sw.Write(r + "; " + s + "; " + t + "; " + u + "; " + v + "; " + w + "; ");
                    sw.Write(d + "; " + e + "; " + i + "; " + n + "; " + p + "; " + q + "; ");
                    sw.WriteLine(indiv.UDFs + "; " + indiv._GetGenMoves() + "; " + indiv._GetDemMoves() + "; " + indiv.GenManaged.ToString() + "; " + indiv.DemManaged.ToString() + "; " + indiv._GetGoneDate() + "; " + indiv.GenHist.ToString() + "; " + indiv.Notes);
			    }
		    }
		    
		    // The writer is closed here so the .pmi contents are flushed before the companion
		    // files are written.
		    sw.Close();
		    fs.Close();
		    
		    // string.Replace swaps every lowercase "pmi" in the path, so "study.pmi" gives
		    // "study.rep", "study.pop" and "study.Lineage.txt".
		    WriteFounderReps(filename.Replace("pmi","rep"),true);
		    WritePopFile(filename.Replace("pmi","pop"),false);
		    WriteLineageFile(filename.Replace("pmi","Lineage.txt"));
		    
		    // Always returns true; exceptions from file creation or writing reach the caller
		    // instead.
		    return true;
	
        }

        /// <summary>
        /// Writes a semicolon-separated table of matrix individuals. When managed is true, only
        /// GenManaged individuals are written; WritePMI passes false, so every matrix individual
        /// appears.
        /// </summary>
        public bool WritePopFile(string filename, bool managed)
        {
            int i1;

            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
            StreamWriter sw = new StreamWriter(fs);

            // The first three headers are padded to match the ten-character right-aligned ID
            // columns of the rows.
            sw.Write("  UniqueID;       PID;   OtherID;    Entity; Size; MatingType; Sex; Alive; Selected; Flag; BDate; DDate; Age; Location; Associations; Region; ReproStatus; UDFs; Notes;");
            sw.Write("Known; Gen; Vx; NOffspring; NLiveOffspring; F; MK; FOKE; KV; GUall; GUdescend; ProbLoss; LifetimeReproGoal; ");
            sw.WriteLine("Sires; SireProbs; Dams; DamProbs");

            for (i1 = 0; i1 < m_ilMatrix.Count; i1++)
            {
                Individual indiv = m_ilMatrix[i1];
                if (!managed || indiv.GenManaged)
                {
                    // Don't output unmanaged individuals for MatrixX only for Poptool, but always for Country Reports...

                    sw.Write(indiv.ID.PadLeft(10) + "; " + indiv.PID.PadLeft(10) + "; " + indiv.OtherID.PadLeft(10) + "; ");
                    // Size is formatted with two decimals, so 1 becomes "1.00", unlike the whole
                    // number written to the .pmi.
                    sw.Write(indiv.Entity.ToString() + "; " + (indiv.Size).ToString("0.00") + "; " + indiv.MatingType.ToString() + "; " + indiv.Sex.ToString() + "; " + indiv.Alive.ToString() + "; " + indiv.Selected.ToString() + "; " + indiv.Flag.ToArgb().ToString() + "; ");
                    // The header lists UDFs before Notes, and each row writes them in that order.
                    sw.Write(indiv._GetBirthDate() + "; " + indiv._GetDeathDate() + "; " + indiv.GetAgeYears().ToString() + "; " + indiv.Location + "; " + indiv.Assocs + "; " + indiv.Region + "; " + indiv.ReproductiveStatus.ToString() + "; " + indiv.UDFs + "; " + indiv.Notes + "; ");
                    // These statistics come from the individual's _Get* string accessors, not from
                    // the per-assumption getters used in the .pmi.
                    sw.Write(indiv._GetPedigreeKnown() + "; " + indiv._GetGen() + "; " + indiv._GetVx() + "; " + indiv._GetNOffspring() + "; " + indiv._GetNLivingOffspring() + "; " + indiv._GetF() + "; " + indiv._GetMK() + "; " + indiv._GetFOKE() + "; " + indiv._GetKV() + "; " + indiv._GetGUAll() + "; " + indiv._GetGUDescend() + "; " + indiv._GetProbLoss() + "; " + indiv.LifetimeReproGoal.ToString() + "; ");
                    // Sire and dam IDs are each followed by their probability column, in the order
                    // given by the last header line.
                    sw.WriteLine(indiv._GetSire() + "; " + indiv._GetSireProb() + "; " + indiv._GetDam() + "; " + indiv._GetDamProb());
                }
            }

            sw.Close();
            fs.Close();

            return true;
        }

        /// <summary>
        /// Writes a comma-separated lineage table of all matrix individuals, with one extra column
        /// per UDF variable. Placeholder values followed by a comma are blanked out.
        /// </summary>
        public bool WriteLineageFile(string filename)
        {
            int i1;

            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Delete);
            StreamWriter sw = new StreamWriter(fs);

            // Each UDF variable adds ", name" to the header, so the UDF columns follow ProbLoss.
            string strHeader = "";
            if (m_UDFvars.Count > 0)
            {
                foreach (string strVar in m_UDFvars)
                {
                    strHeader += ", " + strVar;
                }
            }

            sw.WriteLine("UniqueID, Dam, Sire, Sex, HouseName, Selected, Living, Age, Vx, Location, Gen, Known, NOffspring, F, MK, KV, GUall, GUdescend, ProbLoss" + strHeader);

            for (i1 = 0; i1 < m_ilMatrix.Count; i1++)
            {
                Individual indiv = m_ilMatrix[i1];

                // Lineage dam and sire come from GetLineageDam and GetLineageSire rather than the
                // _GetDam and _GetSire used by the other files.
                string strLine = indiv.ID.PadLeft(10) + ", " + indiv.GetLineageDam() + ", " + indiv.GetLineageSire() + ", " + indiv.Sex.ToString() + ", " + indiv._GetHouseName() + ", " + indiv.Selected.ToString() + ", " + indiv.Alive.ToString() + ", " + indiv.GetAgeYears().ToString() + ", " + indiv._GetVx() + ", " + indiv.Location+", ";
                strLine += indiv._GetGen() + ", " + indiv._GetPedigreeKnown() + ", " + indiv._GetNOffspring() + ", " + indiv._GetF() + ", " + indiv._GetMK() + ", " + indiv._GetKV() + ", " + indiv._GetGUAll() + ", " + indiv._GetGUDescend() + ", " + indiv._GetProbLoss();

                // Removes placeholder text that is followed by a comma, so ", ----, " becomes ", ,
                // " and the column is left empty.
                strLine = strLine.Replace("----,", ",");
                strLine = strLine.Replace("???,", ",");

                string strUDF = "";
                // Writes the individual's own UDF values in stored order, each preceded by a
                // comma.
                for (int i2 = 0; i2 < indiv.UDF.Count; i2++)
                {
                    strUDF += "," + indiv.UDF[i2];
                }
                // Pads with empty fields up to the number of UDF variables so every row has the
                // same column count. For example, with 3 variables and 1 value this adds two ", "
                // fields; with more values than variables it adds none.
                for (int i2 = indiv.UDF.Count; i2 < m_UDFvars.Count; i2++)
                {
                    strUDF += ", ";
                }

                strLine += strUDF;

                sw.WriteLine(strLine);
            }

            sw.Close();
            fs.Close();

            return true;	
        }

        /// <summary>
        /// Rebuilds m_ilMatrix from scratch: the fixed-kinship rows first, in their stored order,
        /// then the selected animals. It returns false and stops at the first fixed-kinship row
        /// that cannot be added, leaving the list partly filled.
        /// </summary>
        public bool FillMatrixList()
        {
            m_ilMatrix.Clear();

            // Make sure everybody is disjoint...
            foreach (Individual indiv in m_ilMaster)
            {
                // Every individual is marked as outside the matrix first. WritePMI relies on a
                // negative iMatrix to find the individuals it still has to write.
                indiv.iMatrix = -1;
            }

            // The uncertainty flag is cleared before the list is rebuilt.
            m_SomeUncertainty = false;

            // First set up the fixed kinship matrix only, in order
            for (int i1 = 0; i1 < FixedKinships.Count; i1++)
            {
                // Fixed-kinship rows go in before any selected animal, so they occupy the first
                // matrix positions.
                if (!AddMatrixList(FixedKinRows[i1]))
                {
                    // A missing fixed-kinship animal aborts the genetic analysis through GenAbort
                    // with that key.
                    GenAbort("FixedKinshipAnimalMissing");
                    return false;
                }
            }

            // Then add all living selected breeding animals
            for (int i1 = 0; i1 < m_ilSelected.Count; i1++)
            {
                // The result of AddMatrixList is not checked here, so a selected animal that
                // cannot be added is passed over silently.
                AddMatrixList(m_ilSelected[i1]);
            }
            return true;
        }

        // All Monte Carlo/Matrix Stuff begins here!
        public bool CalcKinshipMatrices()
        {
            // Calcs kinship matrices from scratch.
            KillMatrices();
            // Autosomal, X and Z inheritance use ploidy 2; any other inheritance mode sets ploidy
            // to 1.
            popPloidy = 2;
            if ((inheritMode != InheritanceMode.Autosomal) && (inheritMode != InheritanceMode.Xchromosome) && (inheritMode != InheritanceMode.Zchromosome))
                popPloidy = 1;

            foreach (Individual indiv in m_ilMaster)
            {
                // Every individual in the master list, not only matrix members, gets the
                // population's inheritance mode before kinships are calculated.
                indiv.iMode = inheritMode;
            }

            // The Wild LikelyParents matrix is always computed first; m_SomeUncertainty and
            // m_SomeUNKs are read only after this call.
            CalcKinships(GeneticsAssumptions.Wild_LikelyParents);

            if (!m_SomeUncertainty)
            {
                // Without uncertainty, all three parentage models share the LikelyParents unknown
                // flag, so the OmitUncertain and ProbParents branches below follow the same
                // choice.
                m_SomeUNKs[(int)ProbAssumptions.OmitUncertain] = m_SomeUNKs[(int)ProbAssumptions.LikelyParents];
                m_SomeUNKs[(int)ProbAssumptions.ProbParents] = m_SomeUNKs[(int)ProbAssumptions.LikelyParents];
            }

            // The OmitUnk matrix is calculated only when LikelyParents has unknowns; otherwise the
            // Wild F and Gen values are copied into the OmitUnk slot.
            if (m_SomeUNKs[(int)ProbAssumptions.LikelyParents])
            {
                CalcKinships(GeneticsAssumptions.OmitUnk_LikelyParents);
            }
            else
            {
                CopyF(GeneticsAssumptions.Wild_LikelyParents, GeneticsAssumptions.OmitUnk_LikelyParents);
            }

            // Population statistics and the gene drop for a model run only after both its Wild and
            // OmitUnk kinships are in place.
            CalcPopGen(ProbAssumptions.LikelyParents);
            GeneDrop(ProbAssumptions.LikelyParents, m_numIterations);

            // With no uncertainty, the OmitUncertain and ProbParents results are copied from
            // LikelyParents instead of being computed.
            if (!m_SomeUncertainty)
            {
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.OmitUncertain);
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.ProbParents);
            }
            else
            {
                // Each uncertain model repeats the same sequence as LikelyParents: Wild kinship,
                // then OmitUnk kinship or a copy of F, then CalcPopGen and GeneDrop.
                CalcKinships(GeneticsAssumptions.Wild_OmitUncertain);

                if (m_SomeUNKs[(int)ProbAssumptions.OmitUncertain])
                {
                    CalcKinships(GeneticsAssumptions.OmitUnk_OmitUncertain);
                }
                else
                {
                    CopyF(GeneticsAssumptions.Wild_OmitUncertain, GeneticsAssumptions.OmitUnk_OmitUncertain);
                }
                CalcPopGen(ProbAssumptions.OmitUncertain);
                GeneDrop(ProbAssumptions.OmitUncertain, m_numIterations);

                CalcKinships(GeneticsAssumptions.Wild_ProbParents);

                if (m_SomeUNKs[(int)ProbAssumptions.ProbParents])
                {
                    CalcKinships(GeneticsAssumptions.OmitUnk_ProbParents);
                }
                else
                {
                    CopyF(GeneticsAssumptions.Wild_ProbParents, GeneticsAssumptions.OmitUnk_ProbParents);
                }
                CalcPopGen(ProbAssumptions.ProbParents);
                GeneDrop(ProbAssumptions.ProbParents, m_numIterations);
            }

            // Erase current information (go back to either weighted or observed)
			// Can't erase in MonteCarlo if you have Kinship weighting on!!
			if (probAssumptions != ProbAssumptions.Undefined)
            {
                // Current values are reset only when a parentage model is defined; when
                // probAssumptions is Undefined they are left as they are.
                ResetCurrentVars();
            }

            return true;
        }

        /// <summary>
        /// Mirrors CalcKinshipMatrices, but each kinship matrix is loaded by ReadMatrix instead of
        /// being calculated. UseKinships runs only when the read succeeds, so a failed read leaves
        /// that assumption's values as they were.
        /// </summary>
        public bool UseKinshipMatrices()
        {
            // Calcs kinship matrices from file.
            // testMatrixSizes ensures that matched sets of MatrixX output and .pmi are provided.

            if (!testMatrixSizes())
            {
                // A size mismatch discards the current matrices, but the method still goes on to
                // try each ReadMatrix call below.
                KillMatrices();
            }
            if (ReadMatrix(GeneticsAssumptions.Wild_LikelyParents))
            {
                UseKinships(GeneticsAssumptions.Wild_LikelyParents);
            }
            if (m_SomeUNKs[(int)ProbAssumptions.LikelyParents])
            {
                if (ReadMatrix(GeneticsAssumptions.OmitUnk_LikelyParents))
                {
                    UseKinships(GeneticsAssumptions.OmitUnk_LikelyParents);
                }
            }
            else
            {
                // With no LikelyParents unknowns, the Wild values are copied into the OmitUnk slot
                // instead of reading a second matrix.
                CopyF(GeneticsAssumptions.Wild_LikelyParents, GeneticsAssumptions.OmitUnk_LikelyParents);
            }
            // Ploidy and each individual's inheritance mode are set here, before the first
            // CalcPopGen, rather than before the matrices are read.
            popPloidy = 2;
            if ((inheritMode != InheritanceMode.Autosomal) && (inheritMode != InheritanceMode.Xchromosome) && (inheritMode != InheritanceMode.Zchromosome))
                popPloidy = 1;
            foreach (Individual indiv in m_ilMaster)
            {
                indiv.iMode = inheritMode;
            }
            CalcPopGen(ProbAssumptions.LikelyParents);
            GeneDrop(ProbAssumptions.LikelyParents, m_numIterations);

            // Unlike CalcKinshipMatrices, the OmitUncertain and ProbParents matrices are read only
            // when uncertainty exists.
            if (m_SomeUncertainty)
            {
                if (ReadMatrix(GeneticsAssumptions.Wild_OmitUncertain))
                {
                    UseKinships(GeneticsAssumptions.Wild_OmitUncertain);
                }

                if (m_SomeUNKs[(int)ProbAssumptions.OmitUncertain])
                {
                    if (ReadMatrix(GeneticsAssumptions.OmitUnk_OmitUncertain))
                    {
                        UseKinships(GeneticsAssumptions.OmitUnk_OmitUncertain);
                    }
                }
                else
                {
                    CopyF(GeneticsAssumptions.Wild_OmitUncertain, GeneticsAssumptions.OmitUnk_OmitUncertain);
                }
                CalcPopGen(ProbAssumptions.OmitUncertain);
                GeneDrop(ProbAssumptions.OmitUncertain, m_numIterations);

                if (ReadMatrix(GeneticsAssumptions.Wild_ProbParents))
                {
                    UseKinships(GeneticsAssumptions.Wild_ProbParents);
                }

                if (m_SomeUNKs[(int)ProbAssumptions.ProbParents])
                {
                    if (ReadMatrix(GeneticsAssumptions.OmitUnk_ProbParents))
                    {
                        UseKinships(GeneticsAssumptions.OmitUnk_ProbParents);
                    }
                }
                else
                {
                    CopyF(GeneticsAssumptions.Wild_ProbParents, GeneticsAssumptions.OmitUnk_ProbParents);
                }
                CalcPopGen(ProbAssumptions.ProbParents);
                GeneDrop(ProbAssumptions.ProbParents, m_numIterations);
            }
            else
            {
                // The unknown flags are copied here, after the LikelyParents branch has already
                // been taken, so they only affect later readers of m_SomeUNKs.
                m_SomeUNKs[(int)ProbAssumptions.OmitUncertain] = m_SomeUNKs[(int)ProbAssumptions.LikelyParents];
                m_SomeUNKs[(int)ProbAssumptions.ProbParents] = m_SomeUNKs[(int)ProbAssumptions.LikelyParents];

                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.OmitUncertain);
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.ProbParents);
            }

            // Erase current information (go back to either weighted or observed)
			// Can't erase in MonteCarlo if you have Kinship weighting on!!
			if (probAssumptions != ProbAssumptions.Undefined)
            {
                // As in CalcKinshipMatrices, the reset is skipped when probAssumptions is
                // Undefined.
                ResetCurrentVars();
            }

            return true;
        }

        /// <summary>
        /// Sets geneticsAssumptions to the matrix that matches pA and kWt. A single matrix is
        /// loaded directly; a weighted one is built by reading the OmitUnk matrix and merging in
        /// the Wild matrix with weight kWt. Always returns true.
        /// </summary>
        private bool WtMatrix(ProbAssumptions pA, float kWt)
        {
            // Weights matrix for most current iteration of kinship
            GeneticsAssumptions gA = ProbAssumpToGA(pA, kWt);

            // Individual matrices first
            if (gA < GeneticsAssumptions.Wt_ProbParents)
            {
                // The comparison relies on the declaration order of GeneticsAssumptions: every
                // value below Wt_ProbParents is treated as one stored matrix.
                ReadMatrix(gA);
                geneticsAssumptions = gA;
                return true;
            }

            if (pA == ProbAssumptions.LikelyParents)
            {
                // OmitUnk must be read before the merge, because MergeMatrix combines the Wild
                // matrix with what ReadMatrix has just loaded.
                ReadMatrix(GeneticsAssumptions.OmitUnk_LikelyParents);
                MergeMatrix(GeneticsAssumptions.Wild_LikelyParents, kWt);
                geneticsAssumptions = GeneticsAssumptions.Wt_LikelyParents;
                return true;
            }

            if (pA == ProbAssumptions.OmitUncertain)
            {
                ReadMatrix(GeneticsAssumptions.OmitUnk_OmitUncertain);
                MergeMatrix(GeneticsAssumptions.Wild_OmitUncertain, kWt);
                geneticsAssumptions = GeneticsAssumptions.Wt_OmitUncertain;
                return true;
            }
            if (pA == ProbAssumptions.ProbParents)
            {
                ReadMatrix(GeneticsAssumptions.OmitUnk_ProbParents);
                MergeMatrix(GeneticsAssumptions.Wild_ProbParents, kWt);
                geneticsAssumptions = GeneticsAssumptions.Wt_ProbParents;
                return true;
            }
            // A pA that matches none of the three models leaves geneticsAssumptions unchanged.
            return true;
        }

        private bool WtMatrix()
        {
            // Uses the current parentage model and the stored kinship weight.
            return WtMatrix(probAssumptions, m_KinshipWt);
        }

        /// <summary>
        /// Reruns population statistics and gene drops for every parentage model. It then reweights
        /// the matrix for the model that was active on entry and resets the current values
        /// unconditionally.
        /// </summary>
        public bool ReCalcPopGen()
        {
            // Recalcs MK, FOKE, GV when Kinship Wt, Dem Pars have been changed...
            ProbAssumptions savePrA = probAssumptions;
            CalcPopGen(ProbAssumptions.LikelyParents);
            GeneDrop(ProbAssumptions.LikelyParents, m_numIterations);
            if (m_SomeUncertainty)
            {
                CalcPopGen(ProbAssumptions.OmitUncertain);
                GeneDrop(ProbAssumptions.OmitUncertain, m_numIterations);
                CalcPopGen(ProbAssumptions.ProbParents);
                GeneDrop(ProbAssumptions.ProbParents, m_numIterations);
            }
            else
            {
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.OmitUncertain);
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.ProbParents);
            }

            // savePrA was taken on entry, so the reweighting follows the model that was active
            // before the recalculations.
            WtMatrix(savePrA, m_KinshipWt);

            ResetCurrentVars();

            return true;
        }
        /// <summary>
        /// Repeats only the gene drops, or copies the LikelyParents results when there is no
        /// uncertainty. Kinship-based statistics, matrix weighting and current values are left
        /// untouched.
        /// </summary>
        public bool ReDrop()
        {
            // Recalcs Gene Drop when dem pars change...
            GeneDrop(ProbAssumptions.LikelyParents, m_numIterations);
            if (m_SomeUncertainty)
            {
                GeneDrop(ProbAssumptions.OmitUncertain, m_numIterations);
                GeneDrop(ProbAssumptions.ProbParents, m_numIterations);
            }
            else
            {
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.OmitUncertain);
                CopyResults(ProbAssumptions.LikelyParents, ProbAssumptions.ProbParents);
            }
            return true;
        }

        /// <summary>
        /// Copies every per-model result from paSource to paDest. This covers the population-level
        /// arrays and the values held on matrix, selected, active and founder individuals. Always
        /// returns true.
        /// </summary>
        private bool CopyResults(ProbAssumptions paSource, ProbAssumptions paDest)
        {
            // Copies results from most recent Gene Drop.  Used only when Omission=Uncertainty, but
            // all models produced exactly same results.  Just a speed thing.
            int i1;
            GeneticsAssumptions gaSource;
            GeneticsAssumptions gaDest;

            // The population arrays are indexed by the numeric value of ProbAssumptions.
            int iSource = (int)paSource;
            int iDest = (int)paDest;

            m_KinKnown[(int)iDest] = m_KinKnown[(int)iSource];
            m_PedKnown[(int)iDest] = m_PedKnown[(int)iSource];
            m_AnalKnown[(int)iDest] = m_AnalKnown[(int)iSource];
            m_KVsum[(int)iDest] = m_KVsum[(int)iSource];

            m_NumLivingDescendants[(int)iDest] = m_NumLivingDescendants[(int)iSource];
            m_NumKinshipGenomes[(int)iDest] = m_NumKinshipGenomes[(int)iSource];
            m_NumKinVGenomes[(int)iDest] = m_NumKinVGenomes[(int)iSource];

            m_MeanInbreeding[(int)iDest] = m_MeanInbreeding[(int)iSource];
            m_NInbreeding[(int)iDest] = m_NInbreeding[(int)iSource];
            m_MKGeneDiversity[(int)iDest] = m_MKGeneDiversity[(int)iSource];
            m_GeneDiversity[(int)iDest] = m_GeneDiversity[(int)iSource];
            m_GeneValue[(int)iDest] = m_GeneValue[(int)iSource];
            m_NumFounders[(int)iDest] = m_NumFounders[(int)iSource];
            m_NumPotentialFounders[(int)iDest] = m_NumPotentialFounders[(int)iSource];
            m_FounderGenomeSurviving[(int)iDest] = m_FounderGenomeSurviving[(int)iSource];
            m_PotFounderGenomeSurviving[(int)iDest] = m_PotFounderGenomeSurviving[(int)iSource];

            m_MeanGen[(int)iDest] = m_MeanGen[(int)iSource];
            m_MeanNe[(int)iDest] = m_MeanNe[(int)iSource];
            m_CurrentNe[(int)iDest] = m_CurrentNe[(int)iSource];
            m_NMaleBreeders[(int)iDest] = m_NMaleBreeders[(int)iSource];
            m_NFemaleBreeders[(int)iDest] = m_NFemaleBreeders[(int)iSource];


            // Individual results (F, Gen, KV)
            for (i1 = 0; i1 < m_ilMatrix.Count; i1++)
            {
                // ProbAssumpToGA is called at weight 0.0 and again at 1.0, and F and Gen are
                // copied for each assumption it returns.
                gaDest = ProbAssumpToGA(paDest, 0.0f);
                gaSource = ProbAssumpToGA(paSource, 0.0f);
                m_ilMatrix[i1].SetF(gaDest, m_ilMatrix[i1].GetF(gaSource));
                m_ilMatrix[i1].SetGen(gaDest, m_ilMatrix[i1].GetGen(gaSource));
                gaDest = ProbAssumpToGA(paDest, 1.0f);
                gaSource = ProbAssumpToGA(paSource, 1.0f);
                m_ilMatrix[i1].SetF(gaDest, m_ilMatrix[i1].GetF(gaSource));
                m_ilMatrix[i1].SetGen(gaDest, m_ilMatrix[i1].GetGen(gaSource));
                // PedKnown, KinKnown, Fk and prOffspring are keyed by ProbAssumptions, so they
                // need no mapping.
                m_ilMatrix[i1].SetPedKnown(paDest, m_ilMatrix[i1].GetPedKnown(paSource));
                m_ilMatrix[i1].SetKinKnown(paDest, m_ilMatrix[i1].GetKinKnown(paSource));
                m_ilMatrix[i1].SetFk(paDest, m_ilMatrix[i1].GetFk(paSource));
                m_ilMatrix[i1].SetprOffspring(paDest, m_ilMatrix[i1].GetprOffspring(paSource));
            }

            // MK, KV, FOKE and the kinship sums are copied only for selected individuals.
            for (i1 = 0; i1 < m_ilSelected.Count; i1++)
            {
                m_ilSelected[i1].SetMK(paDest, m_ilSelected[i1].GetMK(paSource));
                m_ilSelected[i1].SetKV(paDest, m_ilSelected[i1].GetKV(paSource));
                m_ilSelected[i1].SetFOKE(paDest, m_ilSelected[i1].GetFOKE(paSource));
                m_ilSelected[i1].SetSumKinKnown(paDest, m_ilSelected[i1].GetSumKinKnown(paSource));
                m_ilSelected[i1].SetSumKVKnown(paDest, m_ilSelected[i1].GetSumKVKnown(paSource));
            }

            // Genome uniqueness, descendant uniqueness, loss probability and AnalKnown are copied
            // only for active individuals.
            for (i1 = 0; i1 < m_ilActive.Count; i1++)
            {
                m_ilActive[i1].SetGU(paDest, m_ilActive[i1].GetGU(paSource));
                m_ilActive[i1].SetGUDescend(paDest, m_ilActive[i1].GetGUDescend(paSource));
                m_ilActive[i1].SetProbLoss(paDest, m_ilActive[i1].GetProbLoss(paSource));
                m_ilActive[i1].SetAnalKnown(paDest, m_ilActive[i1].GetAnalKnown(paSource));
            }
            // Contribution, representation, retention and descendant values are copied only for
            // founders.
            for (i1 = 0; i1 < m_ilFounder.Count; i1++)
            {
                m_ilFounder[i1].SetKContribution(paDest, m_ilFounder[i1].GetKContribution(paSource));
                m_ilFounder[i1].SetKRepresentation(paDest, m_ilFounder[i1].GetKRepresentation(paSource));
                m_ilFounder[i1].SetRetention(paDest, m_ilFounder[i1].GetRetention(paSource));
                m_ilFounder[i1].SetPotRetention(paDest, m_ilFounder[i1].GetPotentialRetention(paSource));
                m_ilFounder[i1].SetDescendants(paDest, m_ilFounder[i1].GetDescendants(paSource));
            }
            return true;
        }

        /// <summary>
        /// Copies F and Gen from one genetics assumption to another, for matrix individuals only.
        /// Individuals outside m_ilMatrix keep whatever gaDest values they already had.
        /// </summary>
        private bool CopyF(GeneticsAssumptions gaSource, GeneticsAssumptions gaDest)
        {
            // Copies F results (Individual or Group) from gaSource to gaDest
            // Used when one of Preg, Repro probs are unknown...

            for (int i1 = 0; i1 < m_ilMatrix.Count; i1++)
            {
                m_ilMatrix[i1].SetF(gaDest, m_ilMatrix[i1].GetF(gaSource));
                m_ilMatrix[i1].SetGen(gaDest, m_ilMatrix[i1].GetGen(gaSource));
            }

            return true;
        }
    }
}
