/*
 * Keeps a chosen subset of a pedigree population and summarises its genetics: the weighted share
 * of known ancestry, mean inbreeding, kinship-based gene diversity and gene value, and each
 * founder's descent and representation within the subset. The constructor copies settings from the
 * owning Population, registers with an optional parent and runs CalcSubPopGen, which fetches a
 * kinship submatrix for the current member list and writes either the main statistics or, in test
 * mode, a parallel set of *Test fields. TestAdd and TestRemove change the member list for a
 * moment, run the test calculation and undo the change, so callers can read the *Delta properties.
 * Add and Remove keep the change, update each individual's management-set tags, recompute, and
 * then call ResetTestVars so every delta is zero again. deltaGD and GetMKinPop estimate the effect
 * of one individual from pairwise kinships without building a submatrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PMxCoreData;

// SubPopulation class

namespace Genetics
{
    public class SubPopulation
    {
        private Population m_p;
        private ProbAssumptions prA;
        private InheritanceMode inheritMode;
        bool useKnowns;
        bool usingVx;
        bool InclFounders;
        bool WtGroups;

        private string m_Name = "";
        public SubPopulation parentPop;
        public List<SubPopulation> childPops = new List<SubPopulation>();
        private List<Individual> m_ilMembers = new List<Individual>();
        private int m_AYear;
        private int m_N;
        private int m_NIndiv;
        private int m_NGroups;
        private double m_Ntotal; // sum of the sizes 
        private double m_PedKnown;
        private double m_AnalKnown;
        private double m_Certain;
        private double m_Certainty;
        /// <summary>
        /// Vx-weighted counterpart of m_NumLivingDescendants, set only when usingVx; deltaGD uses
        /// it as the total weight for gene value.
        /// </summary>
        private double m_KVsum;
        /// <summary>
        /// Holds founderRetention from CalcSubPopGen, the sum of positive known-weighted
        /// contributions of counted members, not a head count; deltaGD uses it as the total weight
        /// W in GD = 1 - sum(w_i w_j k_ij) / W².
        /// </summary>
        private double m_NumLivingDescendants;
        private double m_GeneDiversity;
        private double m_GeneValue;
        private double m_MeanInbreeding;
        private int m_NumFounders;
        private int m_PotFounders = 0;
        /// <summary>
        /// These three lists hold one entry per founder in m_p.FounderList, in the same order, and
        /// are rebuilt only by a non-test CalcSubPopGen; founders with no descendant in the subset
        /// still get an entry, with value 0.
        /// </summary>
        private List<double> m_FounderContrib = new List<double>();
        private List<double> m_FounderDescend = new List<double>();
        private List<double> m_FounderReps = new List<double>(); // Meuwissen et al 2012, but in percentage rather than proportion - multiplied by 100
        public List<double> FounderRetention = new List<double>(); // MA04 definition current g.c. per founder as proportion of total founder genomes in pop
        public List<double> FounderPotRetention = new List<double>();
        private int popPloidy = 2;

        // Constructor /////////////////////////////////////////////////////////

        public SubPopulation(Population p, List<Individual> members, string spname, SubPopulation parent, bool AddToInds)
        {
            // The caller's list object is stored, not a copy, so Add and Remove here also change
            // the caller's list, and its order sets the row and column order of the kinship
            // submatrix.
            m_ilMembers = members;
            if (spname != null)
            {
                m_Name = spname;
                if(AddToInds)
                {
                    for (int i = 0; i < m_ilMembers.Count; i++)
                    {
                        m_ilMembers[i].myManagementSets.Add(spname);
                    }
                }
            }
            // Settings are copied once, so later changes to these Population settings are not seen
            // here, except where code reads m_p directly (GetMKinPop reads m_p.InclFounders).
            m_p = p; prA = p.ActiveProbAssumption; inheritMode = p.inheritMode; popPloidy = p.popPloidy;
            useKnowns = m_p.useKnowns;
            usingVx = m_p.usingVx;
            InclFounders = m_p.InclFounders;
            WtGroups = m_p.WtGroups;
            parentPop = parent;
            if (parentPop != null) { parentPop.childPops.Add(this); }
            // Anything whose Entity is not Individual is counted as a group.
            m_NIndiv = 0; m_NGroups = 0;
            for (int i = 0; i < m_ilMembers.Count; i++)
            {
                if (m_ilMembers[i].Entity == Entity.Individual) { m_NIndiv++; }
                else { m_NGroups++; }
            }
            // The test fields must be filled after the main calculation, so that every *Delta
            // property starts at zero.
            CalcSubPopGen();
            ResetTestVars();
        }
        public List<Individual> Members { get { return m_ilMembers; }}
        public List<double> FounderContributions { get { return m_FounderContrib; } }
        public List<double> FounderDescendants { get { return m_FounderDescend; } }
        public List<double> FounderRepresentations { get { return m_FounderReps; } }
        public string Name { get { return m_Name; } set { m_Name = value; } }
        public int AYear { get { return m_AYear; } set { m_AYear = value; } }
        public int N { get { return m_N; } set { m_N = value; } }
        public int NIndiv { get { return m_NIndiv; } set { m_NIndiv = value; } }
        public int NGroups { get { return m_NGroups; } set { m_NGroups = value; } }
        public int NumFounders { get { return m_NumFounders; } set { m_NumFounders = value; } }
        public int NumPotFounders { get { return m_PotFounders; } }
        public double PedKnown { get { return m_PedKnown; } set { m_PedKnown = value; } }
        public double AnalKnown { get { return m_AnalKnown; } set { m_AnalKnown = value; } }
        public double Certain { get { return m_Certain; } set { m_Certain = value; } }
        public double Certainty { get { return m_Certainty; } set { m_Certainty = value; } }
        public double NumLivingDescendants { get { return m_NumLivingDescendants; } set { m_NumLivingDescendants = value; } }
        public double GeneDiversity { get { return m_GeneDiversity; } set { m_GeneDiversity = value; } }
        public double GeneValue { get { return m_GeneValue; } set { m_GeneValue = value; } }
        /// <summary>
        /// Example: with popPloidy 2 and GeneDiversity 0.9 this gives 1 / (2 × 0.1) = 5; a
        /// GeneDiversity of 1 divides by zero and gives infinity.
        /// </summary>
        public double FounderGenomeEquivalents { get { return (1 / (popPloidy * (1 - m_GeneDiversity))); } }
        public double MeanInbreeding { get { return m_MeanInbreeding; } set { m_MeanInbreeding = value; } }

        public int NTest { get { return m_NTest; } set { m_NTest = value; } }
        public double KnownTest { get { return m_KnownTest; } set { m_KnownTest = value; } }
        public double NumLivingDescendantsTest { get { return m_NumLivingDescendantsTest; } set { m_NumLivingDescendantsTest = value; } }
        public double GeneDiversityTest { get { return m_GeneDiversityTest; } set { m_GeneDiversityTest = value; } }
        public double GeneValueTest { get { return m_GeneValueTest; } set { m_GeneValueTest = value; } }
        public double FounderGenomeEquivalentsTest { get { return (1 / (popPloidy * (1 - m_GeneDiversityTest))); } }
        public double MeanInbreedingTest { get { return m_MeanInbreedingTest; } set { m_MeanInbreedingTest = value; } }

        private int m_NTest;
        private double m_KnownTest;
        private double m_NumLivingDescendantsTest;
        private double m_GeneDiversityTest;
        private double m_GeneValueTest;
        private double m_MeanInbreedingTest;

        /// <summary>
        /// Each delta is the test value minus the committed value, so it is meaningful only between
        /// a Test* call and the next ResetTestVars, Add or Remove.
        /// </summary>
        public int NDelta { get { return (m_NTest - m_N); } }
        public double KnownDelta { get { return (m_KnownTest - m_AnalKnown); } }

        public double NumLivingDescendantsDelta { get { return (m_NumLivingDescendantsTest - m_NumLivingDescendants); } }
        public double GeneDiversityDelta { get { return (m_GeneDiversityTest - m_GeneDiversity); } }
        public double GeneValueDelta { get { return (m_GeneValueTest - m_GeneValue); } }
        public double FounderGenomeEquivalentsDelta { get { return ((1 / (popPloidy * (1 - m_GeneDiversityTest))) - (1 / (popPloidy * (1 - m_GeneDiversity)))); } }
        public double MeanInbreedingDelta { get { return (m_MeanInbreedingTest - m_MeanInbreeding); } }
        /// <summary>
        /// After a test run these hold the normalised Mk and Kv of the last member in the list
        /// only, not a population mean.
        /// </summary>
        public double testMK;
        public double testKV;
        private double m_PotFounderGenomeSurviving;
        private double m_FounderGenomeSurviving;

        public double FounderGenomesSurviving { get { return (m_FounderGenomeSurviving); } set { m_FounderGenomeSurviving = value; } }
        public double PotFounderGenomesSurviving { get { return (m_PotFounderGenomeSurviving); } set { m_PotFounderGenomeSurviving = value; } }

        /// <summary>
        /// Filled at the start of CalcSubPopGen and set back to null on both of its return paths,
        /// so it holds data only while a calculation is running.
        /// </summary>
        private float[,] m_KinsubMatrix;

        // Public function: CalcSubPopGen /////////////////////////////////////

        public bool CalcSubPopGen(bool test)
        {
            // Makes three passes: weighted per-member sums, a pairwise kinship double sum for gene
            // diversity and value, and, outside test mode only, a pass over every founder. When
            // test is true, it writes only the *Test fields and returns before the founder
            // statistics, so the founder lists and counts keep their committed values.
            int i, j;
            double pKnown = 0, pKnownSum = 0, pKnownVxSum = 0, numPossFounders = 0;
            double pCertain = 0, pCertainty = 0, founderRetention = 0, numLivingDescendants = 0;
            double Mk, Kv, inbreeding = 0, inbreedingSum = 0;
            int numMembers = 0, numFounders = 0;

            double ploidyScaler = 1;
            Individual indOuter, indInner;
            Founder fo;
            double ploidyRatio = 1;
            double tscaler = 1;

            // The same list is passed for rows and columns, so m_KinsubMatrix[i, j] lines up with
            // the indices i and j of m_ilMembers used in the loops below.
            m_KinsubMatrix = m_p.GetSubMatrix(m_ilMembers, m_ilMembers);

            #region calculate Known PedKnown values for group

            for (i = 0; i < m_ilMembers.Count; i++)
            {
                indOuter = ((Individual)m_ilMembers[i]);
                numMembers++;

                // Each member's weight is its Size when groups are weighted, otherwise 1.
                if (WtGroups) { ploidyScaler = indOuter.Size; } else { ploidyScaler = 1; }

                double iKnown = indOuter.AnalyticKnown;

                // For inheritance modes other than autosomal and maternal, the weight is scaled by
                // the ratio of the member's ploidy to the population ploidy; for example, a
                // ploidy-1 member in a ploidy-2 population counts half.
                if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal) { 
                    ploidyScaler *= (double)indOuter.Ploidy / popPloidy; 
                }
                double tempval = iKnown * ploidyScaler;
                pKnownSum += tempval;
                pKnown += indOuter.PedKnownUse * ploidyScaler;
                numLivingDescendants += ploidyScaler;

                pCertain += indOuter.Certain * ploidyScaler;
                pCertainty += indOuter.Certainty * ploidyScaler;

                // Founders are left out of retention, Vx and inbreeding totals unless InclFounders
                // is set, and members whose known-weighted value is zero or below add nothing to
                // retention.
                if (!indOuter.Founder || InclFounders)
                {
                    // founder retention as sum of all keeps
                    if (tempval > 0) 
                    { 
                        founderRetention += tempval;
                        if (usingVx) { pKnownVxSum += tempval * indOuter.Vx; }
                    }
                    // Inbreeding is a known-weighted mean; members with a negative FCurrent are
                    // skipped, both in the sum and in its weight.
                    Mk = indOuter.FCurrent; if (Mk >= 0) { inbreedingSum += tempval * Mk; inbreeding += (tempval); } 
                }
            }

            #endregion

            // Calculate chained variables: summary stat calculations
            if (test) { 
                // In test mode only the count, known fraction, retention and inbreeding are
                // stored; the PedKnown and Certain totals are discarded.
                m_NTest = numMembers; 
                if (numLivingDescendants > 0) { m_KnownTest = pKnownSum / numLivingDescendants; }
                m_NumLivingDescendantsTest = founderRetention; 
                if (inbreeding > 0) { m_MeanInbreedingTest = inbreedingSum / inbreeding; }
                 
            }
            else
            {
                m_N = numMembers; m_Ntotal = numLivingDescendants;
                // With zero total weight the averages are not divided and keep their previous
                // values instead of becoming NaN.
                if (numLivingDescendants > 0)
                {
                    m_PedKnown = pKnown / numLivingDescendants;
                    m_AnalKnown = pKnownSum / numLivingDescendants;
                    m_Certain = pCertain / numLivingDescendants;
                    m_Certainty = pCertainty / numLivingDescendants;
                }
                m_NumLivingDescendants = founderRetention;
                if (usingVx) { m_KVsum = pKnownVxSum; }
                if (inbreeding > 0) { m_MeanInbreeding = inbreedingSum / inbreeding; }
            }

            // Calculate GD GV AK AV AS by MK or K
            double mksum = 0, kvsum = 0, knownSum = 0, knownVxSum = 0;
            Mk = Kv = 0;
            ploidyScaler = 1;

            for (i = 0; i < m_ilMembers.Count; i++)
            {
                indOuter = (Individual)m_ilMembers[i];
                Mk = Kv = 0;
                double pKnownInner = 0, pKnownVxInner = 0;

                double pKnownOuter = indOuter.PedKnownUse;
                // When useKnowns is set, the outer member's weight is 1, because the known
                // fraction moves into the pairwise calcKij factor for each inner member.
                if (useKnowns) { pKnownOuter = 1; }

                if (WtGroups) { ploidyScaler = indOuter.Size; } else { ploidyScaler = 1; }
                if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal) { ploidyScaler *= (double)indOuter.Ploidy / popPloidy; }

                double ploidyPKnownOuter = ploidyScaler * pKnownOuter;

                for (j = 0; j < m_ilMembers.Count; j++)
                {
                    indInner = ((Individual)m_ilMembers[j]);
                    if (!indInner.Founder || InclFounders)
                    {
                        double pKnownInner2 = indInner.PedKnownUse;
                        // Pairwise known weight of the inner member relative to the outer one; it
                        // replaces the single PedKnownUse value.
                        if (useKnowns) { pKnownInner2 = m_p.calcKij(m_p.Assumptions, indInner, indOuter); }
                        if (WtGroups) { tscaler = indInner.Size; }
                        double tploidyScaler = tscaler * pKnownInner2;
                        if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal) { tploidyScaler *= (double)indInner.Ploidy / popPloidy; }
                        // Pairs with zero or negative weight are skipped, so they add neither
                        // kinship nor weight.
                        if (tploidyScaler <= 0) { continue; }
                        if (useKnowns) { pKnownInner += tploidyScaler; pKnownVxInner += tploidyScaler * indInner.Vx; }

                        double tKsi = m_KinsubMatrix[i, j];

                        Mk += tploidyScaler * tKsi;
                        if (usingVx) { Kv += tploidyScaler * tKsi * indInner.Vx; }

                    } // end Founder Check (InclFdrs
                } // end inner loop

                // Without knowns, each member's weighted kinship row is divided by the total
                // weight and added in again weighted by its own weight, giving mean kinship =
                // sum(w_i w_j k_ij) / W². Example: two members of weight 1 with self-kinship 0.5
                // and mutual kinship 0 give Mk = 0.25 each, mksum = 0.5, then 0.5 / 2 = 0.25, so
                // GD = 0.75.
                if (!useKnowns) { Mk /= founderRetention; if (usingVx) { Kv /= pKnownVxSum; } if (!indOuter.Founder || InclFounders) { mksum += ploidyPKnownOuter * Mk; if (usingVx) { kvsum += ploidyPKnownOuter * Kv * indOuter.Vx; } } }
                else
                {
                    // With knowns, the raw row sum is added to mksum before Mk is normalised, and
                    // knownSum collects the matching pairwise weights, so the division below is a
                    // pairwise-weighted mean.
                    if (!indOuter.Founder || InclFounders) { knownSum += pKnownInner * ploidyPKnownOuter; mksum += Mk * ploidyPKnownOuter; }
                    Mk /= pKnownInner; 
                    if (usingVx) { if (!indOuter.Founder || InclFounders) {  knownVxSum += pKnownVxInner * ploidyPKnownOuter * indOuter.Vx; kvsum += ploidyPKnownOuter * Kv * indOuter.Vx; } Kv /= pKnownVxInner; }
                }

            } // end outer loop

            if (test) { testMK = Mk; testKV = Kv; }
            if (!useKnowns)
            {
                // With no retained weight, mksum is forced to 1, so GD is 0; this also replaces
                // any NaN left by the division by founderRetention in the loop above.
                if (founderRetention > 0) { mksum /= founderRetention; }
                else { mksum = 1; }

                if (usingVx)
                {
                    if (pKnownVxSum > 0) { kvsum /= pKnownVxSum; }
                    else { kvsum = 1; }
                }
            }
            else  // using knowns
            {
                if (knownSum > 0) { mksum /= knownSum; }
                else { mksum = 1; }

                if (usingVx)
                {
                    if (knownVxSum > 0) { kvsum /= knownVxSum; }
                    else { kvsum = 1; }
                }
            }

            // A test run returns here after freeing the matrix, without touching the founder lists
            // or founder counts.
            if (test) { m_GeneDiversityTest = 1 - mksum; if (usingVx) { m_GeneValueTest = 1 - kvsum; } m_KinsubMatrix = null; return true; }
            else      { m_GeneDiversity = 1 - mksum; if (usingVx) { m_GeneValue = 1 - kvsum; } }

            // Calculate Founder Contributions and Retentions (MA04 and Meuwissen 2012) referred to here as Descendants and Representations
            bool foundCount;
            m_FounderReps.Clear();
            m_FounderDescend.Clear();
            m_FounderContrib.Clear();
                
            for (i = 0; i < m_p.FounderList.Count; i++)
            {
                foundCount = false;
                fo = m_p.FounderList[i];
                // With group weighting, the founder's Size sets how much it adds to the founder
                // counts below.
                if (WtGroups) { ploidyScaler = fo.Size; }
                double fo_desc = 0;
                double fo_pors = 0;
                double fo_contrib = 0;
                for (j = 0; j < m_ilMembers.Count; j++)
                {
                    indInner = (Individual)m_ilMembers[j];

                    if (!indInner.Founder || InclFounders)
                    {
                        double Kil = m_p.GetKinship(fo, indInner);

                        double pKnownInner = indInner.PedKnownUse;
                        if (useKnowns) { pKnownInner = m_p.calcKij(m_p.Assumptions, indInner, fo); }
                        if (WtGroups) { tscaler = indInner.Size; }
                        double t1Scaler = tscaler * pKnownInner;
                        if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal) { ploidyRatio = (double)indInner.Ploidy / popPloidy; t1Scaler *= ploidyRatio; }

                        // A founder counts as represented through a member only when their kinship
                        // is positive.
                        if (Kil > 0)
                        {
                            foundCount = true;
                            fo_desc += tscaler * ploidyRatio; // this should account for sex-linked and cyto-nuc weights
                            // Example: a founder of ploidy 2, a member with weight 1 and known
                            // fraction 1, and kinship 0.25 add 2 × 1 × 0.25 = 0.5.
                            fo_pors += ((Founder)(fo)).Ploidy * t1Scaler * Kil; // this is now what would have been fo_rep, and has additional inheritance weighting above
                        }
                    }
                } // end inner loop
                // The representation is the raw sum divided by total retention; 0.5 with
                // founderRetention 4 gives 0.125. With zero retention it stays 0.
                if (founderRetention > 0) { fo_contrib = fo_pors / founderRetention; } // should create fractional rep for individual founder time step data in founder matrix
                // FounderContributions receives the raw sum and FounderRepresentations the
                // normalised value.
                m_FounderContrib.Add(fo_pors);
                m_FounderDescend.Add(fo_desc);
                m_FounderReps.Add(fo_contrib);

                // Founder Retention Calculations
                if (m_p.KinshipWt != 0.0f || fo.isWild)
                {
                    // Founder counts apply only when kinship weighting is on or the founder is
                    // wild. A founder with a descendant in the subset counts as a founder, while
                    // one with no descendant that is itself a member counts as a potential
                    // founder. Adding 0.5 before the int cast rounds non-negative weights half up:
                    // 2.4 becomes 2 and 2.5 becomes 3.
                    if (foundCount) { numFounders += (int)(ploidyScaler + 0.5); }
                    else if (m_ilMembers.Contains(fo)) { numPossFounders += (int)(ploidyScaler + 0.5); } // weighted on int instead of doubles due to rounding errors being introduced in earlier versions
                }
            } // end founder outer loop
            m_NumFounders = numFounders;
            m_PotFounders = (int)numPossFounders;

            m_KinsubMatrix = null;
            return true;
        }

        public bool CalcSubPopGen()
        {
            return CalcSubPopGen(false);
        }

        // Public function: ResetTestVars /////////////////////////////////////

        public bool ResetTestVars()
        {
            // Copies the committed statistics into the test fields, which sets every *Delta
            // property to zero.
            m_NTest = m_N;
            m_KnownTest = m_AnalKnown;
            m_NumLivingDescendantsTest = m_NumLivingDescendants;
            m_GeneDiversityTest = m_GeneDiversity;
            m_GeneValueTest = m_GeneValue;
            m_MeanInbreedingTest = m_MeanInbreeding;

            return true;
        }

        // Public function: TestRemove /////////////////////////////////////////
        public bool TestRemove(Individual ind)
        {
            if (ind == null) { return false; }
            // ind must be a member; the index is kept so that it goes back at the same position,
            // which keeps the member order the submatrix relies on.
            int newindex = m_ilMembers.IndexOf(ind);
            m_ilMembers.RemoveAt(newindex);
            CalcSubPopGen(true);
            m_ilMembers.Insert(newindex, ind);

            return true;
        }

        public bool TestRemove(string gan)
        {
            Individual indiv = m_p.GetIndividual(gan);
            if(indiv == null) { return false; }
            int newindex = m_ilMembers.IndexOf(indiv);
            m_ilMembers.RemoveAt(newindex);
            CalcSubPopGen(true);
            m_ilMembers.Insert(newindex, indiv);

            return true;
        }

        public bool TestRemove(List<string> ganlist)
        {
            // Each name is removed by List.Remove, which drops its first match. The same
            // individuals are appended at the end afterwards, so the member order can differ from
            // before the call.
            for (int i = 0; i < ganlist.Count; i++)
            {
                Individual indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                m_ilMembers.Remove(indiv);
            }
            CalcSubPopGen(true);
            for (int i = 0; i < ganlist.Count; i++)
            {
                Individual indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                m_ilMembers.Add(indiv);
            }

            return true;
        }

        public bool Remove(string gan)
        {
            Individual indiv = m_p.GetIndividual(gan);
            if (indiv == null) { return false; }
            // Removing a non-member is a no-op for the list, but the statistics are still
            // recomputed.
            m_ilMembers.Remove(indiv);
            if (m_Name != "") { indiv.myManagementSets.Remove(m_Name); }
            // Committed statistics are recomputed first and then copied to the test fields, so any
            // pending test result is discarded.
            CalcSubPopGen(false);
            ResetTestVars();
            return true;
        }

        public bool Remove(List<string> ganlist)
        {
            for (int i = 0; i < ganlist.Count; i++)
            {
                Individual indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                m_ilMembers.Remove(indiv);
                if (m_Name != "") { indiv.myManagementSets.Remove(m_Name); }
            }
            CalcSubPopGen(false);
            ResetTestVars();
            return true;
        }

        // Public function: TestAdd /////////////////////////////////////////

        public bool TestAdd(Individual ind)
        {
            if (ind == null) { return false; }
            // The candidate is appended, so after the test calculation it is the last element and
            // RemoveAt restores the list exactly.
            m_ilMembers.Add(ind);
            CalcSubPopGen(true);
            m_ilMembers.RemoveAt(m_ilMembers.Count - 1);
            return true;
        }

        public bool TestAdd(string gan)
        {
            Individual indiv = m_p.GetIndividual(gan);
            if (indiv == null) { return false; }
            m_ilMembers.Add(indiv);
            CalcSubPopGen(true);
            m_ilMembers.RemoveAt(m_ilMembers.Count - 1);
            return true;
        }

        public bool TestAdd(List<string> ganlist)
        {
            Individual indiv;
            for (int i = 0; i < ganlist.Count; i++)
            {
                indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                // The candidates are appended, and afterwards List.Remove drops the first match of
                // each, so an individual already in the list loses its earlier entry instead of
                // the appended one.
                m_ilMembers.Add(indiv);
            }
            CalcSubPopGen(true);
            for (int i = 0; i < ganlist.Count; i++)
            {
                indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                m_ilMembers.Remove(indiv);
            }
            return true;
        }

        // Public function: Add /////////////////////////////////////////

        public bool Add(Individual ind)
        {
            if (ind == null) { return false; }
            // No duplicate check is made, so adding an existing member gives it double weight in
            // every sum.
            m_ilMembers.Add(ind);
            if (m_Name != "") { ind.myManagementSets.Add(m_Name); }
            CalcSubPopGen(false);
            ResetTestVars();
            return true;
        }

        public bool Add(String gan)
        {
            Individual indiv = m_p.GetIndividual(gan);
            if (indiv == null) { return false; }
            // Delegates so that tagging, recomputation and test reset happen in one place.
            Add(indiv);
            return true;
        }

        public bool Add(List<Individual> indlist)
        {
            foreach (Individual indiv in indlist)
            {
                if (indiv == null) { return false; }
                // The whole batch is added and tagged before one recomputation, instead of one per
                // individual.
                m_ilMembers.Add(indiv);
                if (m_Name != "") { indiv.myManagementSets.Add(m_Name); }
            }
            CalcSubPopGen(false);
            ResetTestVars();
            return true;
        }

        public bool Add(List<string> ganlist)
        {
            Individual indiv;
            for (int i = 0; i < ganlist.Count; i++)
            {
                indiv = m_p.GetIndividual(ganlist[i]);
                if (indiv == null) { return false; }
                m_ilMembers.Add(indiv);
                if (m_Name != "") { indiv.myManagementSets.Add(m_Name); }
            }
            CalcSubPopGen(false);
            ResetTestVars();
            return true;
        }

        public double deltaGD(bool IsAdd, bool IsGDNotGV, Individual newI)
        {
            // Estimates the change in gene diversity (IsGDNotGV) or gene value caused by adding or
            // removing newI. It expands the weighted double sum by one row and column and uses
            // only the kinships of newI, not a new submatrix. Excluded founders give 0.
            if (newI.Founder && !InclFounders) { return 0; }
            double factor = 0;
            double scaler = 1;
            if (WtGroups) { scaler  = newI.Size; }

            double newIknown = newI.AnalyticKnown;
            double newNLivingDesc = 0;
            double oldNLivingDesc = this.NumLivingDescendants;
            double oldKvsum = this.m_KVsum;
            double newKvsum = 0;
            double sum12 = 0;
            double oldGD = this.GeneDiversity;
            double oldGV = this.GeneValue;

            double sum3 = 0;
            double V4 = 0;

            foreach (Individual innerI in Members)
            {
                if (innerI.Founder && !InclFounders) { continue; }
                double iknown = innerI.PedKnownUse;
                if (useKnowns) { newIknown = m_p.calcKij(m_p.Assumptions, newI, innerI);
                                   iknown = m_p.calcKij(m_p.Assumptions, innerI, newI); }

                // Cross term between newI and each member. When removing, newI is itself a member,
                // so its own diagonal term is included here as well.
                double kinTerm = m_p.GetKinship(innerI.ID, newI.ID) * innerI.Size * iknown * newI.Size * newIknown;
                sum12 += kinTerm;
                sum3 += kinTerm * innerI.Vx * newI.Vx;
            }
            if (useKnowns) { newIknown = m_p.calcKij(m_p.Assumptions, newI, newI); }
            // Diagonal term of newI; with knowns, the pairwise known fraction is taken of newI
            // against itself.
            factor = m_p.GetKinship(newI.ID, newI.ID) * newI.Size*newI.Size*newIknown*newIknown;
            V4 = factor*newI.Vx*newI.Vx;
            
            double y = 0;
            if(IsAdd) 
            {
                // Example: old weight 10 and old GD 0.9 give an old numerator of 100 × 0.1 = 10;
                // adding newI with weight 1, sum12 0.5 and factor 0.5 gives 10 + 1 + 0.5 = 11.5
                // over 11², so y ≈ 0.90496 and the return value is about 0.00496.
                newNLivingDesc = oldNLivingDesc + (scaler * newI.AnalyticKnown);
                newKvsum = oldKvsum + (scaler * newI.AnalyticKnown * newI.Vx);
                if (IsGDNotGV)
                {
                    y = 1 - 1 / (newNLivingDesc * newNLivingDesc) * (oldNLivingDesc * oldNLivingDesc * (1 - oldGD) + 2 * sum12 + factor);
                }
                else
                {
                    y = 1 - 1 / (newKvsum * newKvsum) * (oldKvsum * oldKvsum * (1 - oldGV) + 2 * sum3 + V4);
                }
            }
            else // subtracting an individual from the Subpopulation
            {
                newNLivingDesc = oldNLivingDesc - (scaler * newI.AnalyticKnown);
                newKvsum = oldKvsum - (scaler * newI.AnalyticKnown * newI.Vx);

                if (IsGDNotGV)
                {
                    // Subtracting 2 × sum12 removes the cross terms twice and the diagonal twice,
                    // because sum12 includes newI's own term; adding factor back leaves the
                    // diagonal removed exactly once.
                    y = 1 - 1 / (newNLivingDesc * newNLivingDesc) * (oldNLivingDesc * oldNLivingDesc * (1 - oldGD) - 2 * sum12 + factor);
                }
                else
                {
                    y = 1 - 1 / (newKvsum * newKvsum) * (oldKvsum * oldKvsum * (1 - oldGV) - 2 * sum3 + V4);
                }
            }
            // The result is a change relative to the committed GD or GV, not a new level.
            if (IsGDNotGV) { return y - oldGD; } else { return y - oldGV; }
        }

        public double GetMKinPop(bool IsMK, Individual newI)
        {
            // Returns the known-weighted mean kinship of newI to the counted members plus itself,
            // or its Vx-weighted mean when IsMK is false. The result is kVal / K or kVVal / KV.
            double K = 0;
            double KV = 0;
            double kVal = 0;
            double kVVal = 0;

            double scaler = 1;
            double newScaler = 0;
            Individual oldI;
            double newIknown = newI.PedKnownUse;
            for (int i = 0; i < Members.Count; i++)
            {
                oldI = Members[i];
                // An entry with newI's ID is skipped, so newI's own diagonal is added exactly once
                // after the loop, whether or not it is a member.
                if (oldI.ID == newI.ID) { continue; }
                if (WtGroups) { scaler = oldI.Size; }else { scaler = 1; }
                double oldIknown = oldI.PedKnownUse;
                if (useKnowns)
                {
                    oldIknown = m_p.calcKij(m_p.Assumptions, oldI, newI); newIknown = m_p.calcKij(m_p.Assumptions, newI, oldI);
                }
                if (!oldI.Founder || InclFounders)
                {
                    K += (oldIknown * scaler);
                    KV += (((oldIknown) * scaler) * oldI.Vx);

                    if (WtGroups) { newScaler = newI.Size; }else { newScaler = 1; }
                    double tKsiK = m_p.GetKinship(newI, oldI);

                    kVal += ((oldIknown * scaler) * (tKsiK));
                    kVVal += (oldIknown * scaler) * (tKsiK) * oldI.Vx;
                }
            }
            // The self term is weighted by newI.Size and AnalyticKnown; the weight added to K uses
            // newScaler, which is set only inside the loop.
            if (!newI.Founder || m_p.InclFounders)
            {
                K += (newI.AnalyticKnown * newScaler);
                KV += (newI.AnalyticKnown) * newI.Vx * newScaler;
                if (useKnowns) { newIknown = m_p.calcKij(m_p.Assumptions, newI, newI); }
                double tKsii = m_p.GetKinship(newI, newI);
                kVal += tKsii*newIknown* newI.Size;
                kVVal += tKsii * newI.Size * newIknown * newI.Vx;
            }
            double cur_kval = 0; 
            if (IsMK) { cur_kval = kVal/K; }
            else { cur_kval = kVVal/KV; }
            return cur_kval;
        }

        public bool IsIndividualInThisSubPop(Individual ind)
        {
            bool ans = false;

            // Membership is tested with List.IndexOf, which uses the element type's Equals.
            if(Members.IndexOf(ind) >= 0)
            {
                ans = true;
            }
            return ans;
        }
       }

}
