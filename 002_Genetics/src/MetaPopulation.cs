using System;
using System.Collections.Generic;
using PMxCoreData;

namespace Genetics
{
    /// <summary>
    /// This is the class that simultaneously manages behaviors and calculations for all of the subpopulations in the assessment
    /// of a given population.
    /// </summary>
    public class MetaPopulation
    {

        /// <summary>
        /// Square matrix indexed by position in m_subpops. The diagonal holds gene diversity, [i,j]
        /// with i &gt; j holds Fst, and [j,i] holds relatedness. It is rebuilt from scratch on
        /// every SubPopsKinships call.
        /// </summary>
        private double[,] metaMatrix;
        private double metapopGDwithin;
        private double metapopGDbetween;
        private double metapopGDtotal;
        private List<SubPopulation> m_subpops = new List<SubPopulation>();
        private Population m_p;
        private PMxCoreData.ProbAssumptions m_prA;
        private PMxCoreData.InheritanceMode inheritMode;
        public List<double> metaMKmatrixX;
        public List<double> metaMKmatrixY;
        public List<string> metaMKID;
        public List<double> metaMKsource;
        public List<double> metaMKdest;
        private Random newRand;

        /// <summary>
        /// Constructor that takes in an existing list of SubPopulation objects.
        /// </summary>
        /// <param name="p">The Population which is being analyzed.</param>
        /// <param name="subpops">The List of SubPopulations being examined.</param>
        public MetaPopulation(Population p, List<SubPopulation> subpops)
        {
            m_subpops = subpops;
            m_p = p;
            m_prA = m_p.ActiveProbAssumption;
            inheritMode = m_p.inheritMode;
            SubPopsKinships();
        }

        /// <summary>
        /// Get the SubPopulation objects in the meta-population.
        /// </summary>
        public List<SubPopulation> SubPops
        {
            get
            {
                return m_subpops;
            }
        }

        /// <summary>
        /// Get the matrix of pairwise subpopulation kinships, in which the diagonal entries are the subpopulation Gene
        /// Diversities, the upper off-diagonal entries (below the diagonal) are the genetic distances (Fst) between the
        /// subpopulations, and the lower off-diagonal entries (above the diagonal) are the Goldstein modified-Nei
        /// relatedness values between the subpopulations.
        /// </summary>
        public double[,] MetaMatrix
        {
            get
            {
                return metaMatrix;
            }
        }

        /// <summary>
        /// Get the FST, or percent of genetic variability which lies between the subpopulations.
        /// </summary>
        public double MetapopFst
        {
            get
            {
                // FST from the meta-population measures.
                return (metapopGDtotal - metapopGDwithin) / metapopGDtotal;
            }
        }

        /// <summary>
        /// Get the percent of genetic variability that exists within the various subpopulations.
        /// </summary>
        public double MetapopGDwithin
        {
            get
            {
                return metapopGDwithin;
            }
        }

        /// <summary>
        /// Get the total percent of genetic variability that expressed.
        /// </summary>
        public double MetapopGDtotal
        {
            get
            {
                return metapopGDtotal;
            }
        }

        /// <summary>
        /// Get the percent of genetic variability that exists between the subpopulations.
        /// </summary>
        public double MetapopGDbetween
        {
            get
            {
                return metapopGDbetween;
            }
        }

        /// <summary>
        /// Get the amount of Meta-Mean Kinship within the subpopulations.
        /// </summary>
        public double MetapopMKwithin
        {
            get
            {
                return 1.0 - metapopGDwithin;
            }
        }

        /// <summary>
        /// Get the amount of Meta-Mean Kinship between the subpopulations.
        /// </summary>
        public double MetapopMKbetween
        {
            get
            {
                return 1.0 - metapopGDbetween;
            }
        }

        /// <summary>
        /// Get the total amount of Meta-Mean Kinship.
        /// </summary>
        public double MetapopMKtotal
        {
            get
            {
                return 1.0 - metapopGDtotal;
            }
        }

        /// <summary>
        /// Get the Fst between two subpopulations.
        /// </summary>
        /// <param name="sub1">The index of the first subpopulation in the subpops list.</param>
        /// <param name="sub2">The index of the second subpopulation in the subpops list.</param>
        /// <returns>The Fst value for the two subpopulations.</returns>
        public double PairFst(int sub1, int sub2)
        {
            // Fst sits below the diagonal, so the larger index must come first. Equal indices
            // return the diagonal gene diversity.
            if (sub1 > sub2)
                return metaMatrix[sub1, sub2];
            else
                return metaMatrix[sub2, sub1];
        }

        /// <summary>
        /// Get the Fst between two subpopulations.
        /// </summary>
        /// <param name="subpop1">The first SubPopulation.</param>
        /// <param name="subpop2">The other SubPopulation.</param>
        /// <returns>The Fst value for the two subpopulations.</returns>
        public double PairFst(SubPopulation subpop1, SubPopulation subpop2)
        {
            // IndexOf gives -1 for a subpopulation not in the list, which makes the array access
            // throw.
            int x = m_subpops.IndexOf(subpop1);
            int y = m_subpops.IndexOf(subpop2);

            if (x > y)
                return metaMatrix[x, y];
            else
                return metaMatrix[y, x];
        }

        /// <summary>
        /// Get the Mean Kinship between two subpopulations.
        /// </summary>
        /// <param name="sub1">The index of the first subpopulation in the subpops list.</param>
        /// <param name="sub2">The index of the second subpopulation in the subpops list.</param>
        /// <returns>The MK value for the two subpopulations.</returns>
        public double PairMK(int sub1, int sub2)
        {
            // Relatedness sits above the diagonal, so the smaller index must come first, the
            // mirror of PairFst.
            if (sub1 < sub2)
                return metaMatrix[sub1, sub2];
            else
                return metaMatrix[sub2, sub1];
        }

        /// <summary>
        /// Get the Mean Kinship between two subpopulations.
        /// </summary>
        /// <param name="subpop1">The first SubPopulation.</param>
        /// <param name="subpop2">The other SubPopulation.</param>
        /// <returns>The MK value for the two subpopulations.</returns>
        public double PairMK(SubPopulation subpop1, SubPopulation subpop2)
        {
            int x = m_subpops.IndexOf(subpop1);
            int y = m_subpops.IndexOf(subpop2);

            if (x < y)
                return metaMatrix[x, y];
            else
                return metaMatrix[y, x];
        }

        /// <summary>
        /// Set the ProbAssumptions mode for this analysis.
        /// </summary>
        public ProbAssumptions Assumptions
        {
            get
            {
                return m_prA;
            }
            set
            {
                m_prA = value;
                // Changing the assumption invalidates every cached kinship-based value, so the
                // matrix and totals are recomputed at once.
                SubPopsKinships();
            }
        }
        /// <summary>
        /// Calculate the pairwise kinships and relatedness between all the subpopulations.
        /// </summary>
        /// <returns>true, if successful.</returns>
        public bool SubPopsKinships()
        {
            // A fresh array means subpopulations with no members keep 0 in their whole row and
            // column, diagonal included.
            metaMatrix = new double[m_subpops.Count, m_subpops.Count];
            metapopGDwithin = 0.0;
            metapopGDtotal = 0.0;
            metapopGDbetween = 0.0;

            // variables
            int i, j, x, y;
            // Each unordered pair is visited once (j < i) but contributes to both directions. The
            // doubling makes the between sums count both orderings, like a full square of
            // kinships.
            double J = 2.0;
            double trNumerator = 0.0;
            double trDenominator = 0.0;
            double trBetween = 0.0;
            double K = 1.0;
            double weightX = 1.0;
            double weightY = 1.0;
            // pW is only reassigned for sex-linked modes. In autosomal and haploid modes it stays
            // 1.0, so the ploidy weighting has no effect there.
            double pW = 1.0;

            // Loop through all the subpopulations combinations
            for (i = 0; i < m_subpops.Count; i++)
            {
                // Empty subpopulations are skipped entirely. They add nothing to the within,
                // between or total sums.
                if (m_subpops[i].Members.Count != 0)
                {
                    for (j = 0; j < i; j++)
                    {
                        if (m_subpops[j].Members.Count != 0)
                        {
                            // Only [j,i] is accumulated below. [i,j] is zeroed here and later
                            // overwritten with the distance.
                            metaMatrix[i, j] = 0.0;
                            metaMatrix[j, i] = 0.0;

                            for (x = 0; x < m_subpops[i].Members.Count; x++)
                            {
                                // Check if we want to count these founders in the respective tests in the population setup. This is used to count all
                                // the other ancestors, but exclude the original founders, during a retrospective study.
                                if (!m_subpops[i].Members[x].Founder || m_p.InclFounders)
                                {
                                    // Load the x individual.
                                    Individual tempX = m_subpops[i].Members[x];

                                    // Previously known analytic genetic diversity score.
                                    double xKnown = tempX.AnalyticKnown;

                                    // Weight the individual kinship scores by the group sizes, if we have set the appropriate flag.
                                    if (m_p.WtGroups)
                                        weightX = tempX.Size;
                                    else
                                        weightX = 1.0;

                                    // Under sex-linked inheritance an individual carrying fewer
                                    // copies than the population ploidy contributes proportionally
                                    // less. Example: a haploid male in a diploid population gets
                                    // weight 0.5.
                                    if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                                        pW = (double)tempX.Ploidy / (double)m_p.popPloidy;
                                    // Applied after the optional group-size weight, so the two
                                    // weights multiply.
                                    weightX *= pW;

                                    // The product of the weighted test score and the known kinship score.
                                    double xtest = xKnown * weightX;

                                    // Y loop
                                    for (y = 0; y < m_subpops[j].Members.Count; y++)
                                    {
                                        // Check if we want to count these founders in the respective tests in the population setup. This is used to count all
                                        // the other ancestors, but exclude the original founders, during a retrospective study.
                                        if (!m_subpops[j].Members[y].Founder || m_p.InclFounders)
                                        {
                                            // Load the Y individual.
                                            Individual tempY = m_subpops[j].Members[y];

                                            // Previously known analytic genetic diversity score.
                                            double yKnown = tempY.AnalyticKnown;

                                            // Weight the individual kinship scores by the group sizes, if we have set the appropriate flag.
                                            if (m_p.WtGroups)
                                                weightY = tempY.Size;
                                            else
                                                weightY = 1.0;

                                            // Weight the new individual if it has non-standard inheritance.
                                            if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                                                pW = (double)tempY.Ploidy / (double)m_p.popPloidy;
                                            // Same weighting as for the x individual, so both
                                            // sides of each kinship term are scaled alike.
                                            weightY *= pW;

                                            // The product of the weighted test score and the known kinship score.
                                            double ytest = yKnown * weightY;

                                            // Add this kinship to the overall calculation. It is weighted to ajust if one of the animals is part of a larger or 
                                            // smaller group.
                                            metaMatrix[j, i] += xtest * ytest * m_p.GetKinship(tempX, tempY);
                                        }
                                    }
                                }
                            }
                            // Find the number of eligable Individual x Individual kinship combinations.
                            trNumerator = m_subpops[i].NumLivingDescendants * m_subpops[j].NumLivingDescendants;

                            // Calculate the gene diversity Goldstein modified-Nei relatedness between the subpopulations
                            // by calulating the mean kinship between the subpopulation and it's coresponding gene diversity.
                            double geneDiv = J * metaMatrix[j, i];
                            // The unnormalised sum is added to the meta-population total before
                            // the cell is divided into a mean below.
                            metapopGDbetween += geneDiv;
                            trBetween += J * trNumerator;
                            // Guard against division by zero when either group has no living
                            // descendants. The cell then keeps the raw sum.
                            if (trNumerator > 0) metaMatrix[j, i] /= trNumerator;

                            // Calculate the Genetic Distance between the subpopulations i,j.
                            double weightedGD = (1.0 - m_subpops[i].GeneDiversity) * m_subpops[i].NumLivingDescendants * m_subpops[i].NumLivingDescendants;
                            weightedGD += (1.0 - m_subpops[j].GeneDiversity) * m_subpops[j].NumLivingDescendants * m_subpops[j].NumLivingDescendants;

                            // geneDiv now holds the pooled kinship of the two groups combined.
                            // weightedGD is kept as the size-weighted mean within-group kinship.
                            geneDiv += weightedGD;
                            weightedGD /= (m_subpops[i].NumLivingDescendants * m_subpops[i].NumLivingDescendants + m_subpops[j].NumLivingDescendants * m_subpops[j].NumLivingDescendants);
                            // Dividing by (n_i + n_j)^2 makes the pooled value a mean over all
                            // pairs of the merged group.
                            geneDiv /= (m_subpops[i].NumLivingDescendants + m_subpops[j].NumLivingDescendants) * (m_subpops[i].NumLivingDescendants + m_subpops[j].NumLivingDescendants);
                            // Genetic distance for the pair, stored in the lower cell [i,j].
                            // Example: both groups have 10 living descendants and gene diversities
                            // 0.9 and 0.8, and the raw between-sum is 2*15 = 30. Then weightedGD =
                            // (0.1*100 + 0.2*100)/200 = 0.15, geneDiv = (30 + 30)/400 = 0.15, and
                            // the distance is 0.
                            metaMatrix[i, j] = (weightedGD - geneDiv) / (1.0 - geneDiv);
                        }
                    }
                    // Insert the gene diversity into the diagonal cell of the 2D array.
                    metaMatrix[i, i] = m_subpops[i].GeneDiversity;

                    // Calculate the overall meta-population measures
                    metapopGDwithin += (1.0 - m_subpops[i].GeneDiversity) * m_subpops[i].NumLivingDescendants * m_subpops[i].NumLivingDescendants;
                    trDenominator += m_subpops[i].NumLivingDescendants * m_subpops[i].NumLivingDescendants;
                }
            }
            // Calculate the gene diversity measures for the subpopulations.
            metapopGDtotal = metapopGDbetween + metapopGDwithin;
            // Denominator for the total: all between pairs (already doubled) plus all within
            // pairs.
            K = trBetween + trDenominator;
            // Each normalised mean kinship is turned into a gene diversity (1 - mean). With no
            // eligible pairs the measure is reported as 0, not NaN.
            if (trDenominator > 0) { metapopGDwithin /= trDenominator; metapopGDwithin = 1.0 - metapopGDwithin; }
            else { metapopGDwithin = 0; }
            if (trBetween > 0) { metapopGDbetween /= trBetween; metapopGDbetween = 1.0 - metapopGDbetween; }
            else { metapopGDbetween = 0; }
            if (K > 0) { metapopGDtotal /= K; metapopGDtotal = 1.0 - metapopGDtotal; }
            else { metapopGDtotal = 0; }
            return true;
        }

        /// <summary>
        /// Test the effect of moving an individual from one subpopulation to another.
        /// </summary>
        /// <param name="ind">The Individual.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible.</returns>
        public bool TestMove(Individual ind, SubPopulation source, SubPopulation dest)
        {
            // The source is checked before the destination and the method stops at the first
            // refusal, so the destination test may never run.
            if (!source.TestRemove(ind)) return false;
            if (!dest.TestAdd(ind)) return false;
            return true;
        }

        /// <summary>
        /// Test the effect of moving an individual, by GAN, from one subpopulation to another.
        /// </summary>
        /// <param name="gan">The Gene Audit Number.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible.</returns>
        public bool TestMove(string gan, SubPopulation source, SubPopulation dest)
        {
            if (!source.TestRemove(gan)) return false;

            if (!dest.TestAdd(gan)) return false;

            return true;
        }

        /// <summary>
        /// Test the effect of moving a list of individuals, by GAN, from one subpopulation to another.
        /// </summary>
        /// <param name="ganlist">The list of GANs.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible.</returns>
        public bool TestMove(List<string> ganlist, SubPopulation source, SubPopulation dest)
        {
            if (!source.TestRemove(ganlist)) return false;

            if (!dest.TestAdd(ganlist)) return false;

            return true;
        }

        /// <summary>
        /// Move an individual, by GAN, from one subpopulation to another.
        /// </summary>
        /// <param name="gan">The Gene Audit Number.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Move(string gan, SubPopulation source, SubPopulation dest)
        {
            // Removal happens before addition. If the add fails the method returns false without
            // re-adding to the source or recomputing any values.
            if (!source.Remove(gan)) return false;

            if (!dest.Add(gan))  return false;

            // Marks the individual as newly moved and records its new location. An unknown GAN is
            // skipped without failing the move.
            Individual newInd = m_p.GetIndividual(gan);
            if (newInd != null)
            {
                newInd.Recs.disp = Disposition.SendTo;
                newInd.Recs.newLocation = dest.Name;
            }
            // Per-individual mean kinships for both touched subpopulations are refreshed before
            // the matrix is rebuilt.
            subpopMKs(source);
            subpopMKs(dest);
            return SubPopsKinships();
        }

        /// <summary>
        /// Move a list of individuals, by GAN, from one subpopulation to another.
        /// </summary>
        /// <param name="ganlist">A list of GANs.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Move(List<string> ganlist, SubPopulation source, SubPopulation dest)
        {
            if (!source.Remove(ganlist))
                return false;

            if (!dest.Add(ganlist))
                return false;

            // Every GAN in the list is tagged after the whole list has been added.
            foreach (string gan in ganlist)
            {
                Individual newInd = m_p.GetIndividual(gan);
                if (newInd != null)
                {
                    newInd.Recs.disp = Disposition.SendTo;
                    newInd.Recs.newLocation = dest.Name;
                }
            }
            subpopMKs(source);
            subpopMKs(dest);
            return SubPopsKinships();
        }

        /// <summary>
        /// Remove an individual, by GAN, from one subpopulation.
        /// </summary>
        /// <param name="gan">The Gene Audit Number.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Remove(string gan, SubPopulation source)
        {
            if (!source.Remove(gan)) return false;

            subpopMKs(source);
            return SubPopsKinships();
        }

        /// <summary>
        /// Remove a list of individuals, by GAN, from one subpopulation.
        /// </summary>
        /// <param name="ganlist">A list of GANs.</param>
        /// <param name="source">The source SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Remove(List<string> ganlist, SubPopulation source)
        {
            if (!source.Remove(ganlist)) return false;

            subpopMKs(source);
            return SubPopsKinships();
        }

        /// <summary>
        /// Remove an entire subpopulation
        /// </summary>
        /// <param name="subpop">The subpopulation to remove</param>
        /// <returns>true, if successful</returns>
        public bool Remove(SubPopulation subpop)
        {
            // The removed node is unlinked from its parent, and its children are re-parented to
            // its parent so the tree stays connected.
            if (subpop.parentPop != null)
                subpop.parentPop.childPops.Remove(subpop);
            foreach (SubPopulation sp in subpop.childPops)
            {
                sp.parentPop = subpop.parentPop;
            }

            // The index is read before the subpopulation leaves the list, so each individual drops
            // the per-subpopulation entry at the old position. Reversing these steps would remove
            // the wrong entry.
            int SPindex = SubPops.IndexOf(subpop);
            foreach (Individual ind in m_p.IndividualListSelected)
            {
                ind.RemoveMgtSetMK(SPindex);
            }
            m_subpops.Remove(subpop);
            return SubPopsKinships();
        }

        /// <summary>
        /// Add an individual, by GAN, to a subpopulation.
        /// </summary>
        /// <param name="gan">The Gene Audit Number.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Add(string gan, SubPopulation dest)
        {
            if (!dest.Add(gan)) return false;

            subpopMKs(dest);
            return SubPopsKinships();
        }

        /// <summary>
        /// Add a list of individuals, by GAN, to a subpopulation.
        /// </summary>
        /// <param name="ganlist">Gene Audit Numbers.</param>
        /// <param name="dest">The destination SubPopulation.</param>
        /// <returns>true, if move effect possible and move is successful.</returns>
        public bool Add(List<string> ganlist, SubPopulation dest)
        {
            if (!dest.Add(ganlist))
                return false;

            subpopMKs(dest);
            return SubPopsKinships();
        }

        /// <summary>
        /// Add a subpopulation to the metapopulation
        /// </summary>
        /// <param name="subpop">the subpopulation</param>
        /// <returns>true, if successful</returns>
        public bool Add(SubPopulation subpop)
        {
            // Appending first gives the new subpopulation the last index, which subpopMKs uses as
            // its slot.
            m_subpops.Add(subpop);
            subpopMKs(subpop);
            return SubPopsKinships();
        }

        /// <summary>
        /// Add a subpopulation to the metapopulation
        /// </summary>
        /// <param name="subpop">the subpopulation</param>
        /// <param name="MS">Compute MK immediately?</param>
        /// <returns>true, if successful</returns>
        public bool Add(SubPopulation subpop, bool MS)
        {
            m_subpops.Add(subpop);
            // Skipping the per-individual MK update leaves those values unset for this
            // subpopulation until subpopMKs is called. The matrix is still rebuilt.
            if (MS) subpopMKs(subpop);
            return SubPopsKinships();
        }

        /// <summary>
        /// Update MK of individuals
        /// </summary>
        /// <param name="SP">Subpop to compute MK in</param>
        /// <returns>always true</returns>
        public bool subpopMKs(SubPopulation SP)
        {
            // The slot is the current list position. It must be computed after any add or remove
            // has been applied to m_subpops.
            int pi = SubPops.IndexOf(SP);
            foreach (Individual ind in m_p.IndividualListSelected)
            {
                // Every selected individual gets a mean kinship to this subpopulation, members or
                // not.
                ind.SetMgtSetMK(pi, SP.GetMKinPop(true, ind));
            }
            return true;
        }

        /// <summary>
        /// Transfer individuals back and forth between subpops and determine the effect on MK in both pops
        /// </summary>
        /// <param name="xpop">first subpopulation</param>
        /// <param name="ypop">second subpopulation</param>
        /// <returns>always true</returns>
        public bool metaMKTransfers(SubPopulation xpop, SubPopulation ypop)
        {
            // The three lists are index-aligned, one entry per tested individual: all xpop members
            // first, then all ypop members.
            metaMKmatrixX = new List<double>();
            metaMKmatrixY = new List<double>();
            metaMKID = new List<string>();

            foreach (Individual ind in xpop.Members)
            {
                TestMove(ind, xpop, ypop);
                // The deltas are read from the subpopulations after the test move. The entry
                // reflects whatever the last TestMove call left in GeneDiversityDelta.
                metaMKmatrixX.Add(xpop.GeneDiversityDelta);
                metaMKmatrixY.Add(ypop.GeneDiversityDelta);
                metaMKID.Add(ind.ID);
            }
            foreach (Individual ind in ypop.Members)
            {
                TestMove(ind, ypop, xpop);
                metaMKmatrixX.Add(xpop.GeneDiversityDelta);
                metaMKmatrixY.Add(ypop.GeneDiversityDelta);
                metaMKID.Add(ind.ID);
            }
            return true;
        }

        /// <summary>
        /// Transfer individuals from one subpop to another and determine the effect on gene diversity in both pops
        /// </summary>
        /// <param name="from">source</param>
        /// <param name="to">destination</param>
        /// <returns>always true</returns>
        public bool metaMK1wayTransfers(SubPopulation from, SubPopulation to)
        {
            // Index-aligned lists with one entry per member of from, in member order.
            metaMKsource = new List<double>();
            metaMKdest = new List<double>();
            metaMKID = new List<string>();

            foreach (Individual ind in from.Members)
            {
                // The flags differ only in the first argument, so the source is evaluated for a
                // removal and the destination for an addition.
                metaMKsource.Add(from.deltaGD(false, true, ind));
                metaMKdest.Add(to.deltaGD(true, true, ind));
                metaMKID.Add(ind.ID);
            }
            return true;
        }

        /// <summary>
        /// Pick a random allele from an individual
        /// </summary>
        /// <param name="ind">The individual</param>
        /// <returns>The allele chosen</returns>
        private int pickAllele(Individual ind)
        {
            // The individual must have at least one allele. Next(0) returns 0, and indexing an
            // empty list then throws.
            int i = newRand.Next(ind.Alleles.Count);
            return ind.Alleles[i];
        }

        /// <summary>
        /// Perform a simulation of Mendelian reproduction
        /// </summary>
        /// <param name="iter">The number of iterations to perform</param>
        /// <returns>Always true</returns>
        public bool SubGeneDrop(int iter)
        {
            int i, j, k, x, z;
            double tP, tM;
            Individual kind;
            Founder temp;
            // The assumption is captured once, so parent choice stays fixed for the whole
            // simulation.
            ProbAssumptions xprA = m_prA;
            inheritMode = m_p.inheritMode;

            // Dictionary for Founder Ganats so that no series of digits appears more than once, thus eliminating ambiguity
            List<int> ganatDict = new List<int>();
            bool doMa = true;
            bool doPa = true;
            int[,] FGSurv;

            // Fill the retention vectors with 0s so that averaging across populations works correctly.
            // Always make sure that there is an increment step for each new vector inserted below.
            for (i = 0; i < m_subpops.Count; i++)
            {
                // Each retention list is reset to one zero per founder, so its index lines up with
                // FounderList and the later assignments by index succeed.
                SubPopulation tempPop = (SubPopulation)m_subpops[i];
                tempPop.FounderRetention.Clear();
                tempPop.FounderPotRetention.Clear();
                // Subpopulations with no living descendants are zeroed here. Others are
                // overwritten in the retention section at the end.
                if (tempPop.NumLivingDescendants == 0.0)
                {
                    tempPop.PotFounderGenomesSurviving = 0.0;
                    tempPop.FounderGenomesSurviving = 0.0;
                }
                for (x = 0; x < m_p.FounderList.Count; x++)
                {
                    tempPop.FounderRetention.Add(0.0);      // <== WARNING Add() if new vector is added
                    tempPop.FounderPotRetention.Add(0.0);
                }
            }

            // Write ganat dictionary, to make each allele sequence unique so we can count them later.
            for (i = 0; i < m_p.FounderList.Count; i++)
            {
                temp = (Founder)m_p.FounderList[i];
                // Founders are re-seeded with fresh tokens each run, so tokens from an earlier run
                // never leak in.
                temp.Alleles.Clear();
                for (j = 0; j < temp.Size; j++)
                {
                    // allele is index of a 3-digit (or fewer) integer unique to this founder.
                    temp.Alleles.Add(ganatDict.Count);

                    // picks the 3-digit integer associated with founder i and inserts into ganatDict so we always store the founder's number.
                    ganatDict.Add(i);

                    // repeats for heterozygotes
                    if (inheritMode == InheritanceMode.Autosomal ||
                        (inheritMode == InheritanceMode.Xchromosome && temp.Sex != SexCode.Male) ||
                        (inheritMode == InheritanceMode.Zchromosome && temp.Sex != SexCode.Female))
                    {
                        temp.Alleles.Add(ganatDict.Count);
                        ganatDict.Add(i);
                    }
                }
            }

            // introduce a brief pause to allow the random number generator to initialize
            System.Threading.Thread.Sleep(1);
            newRand = new Random();

            doMa = true;
            doPa = true;

            // Haploid and Y_linked_XY transmit only through the dam, Y_linked only through the
            // sire. X_linked and YX_linked are decided per individual below.
            if (inheritMode == InheritanceMode.Maternal) { doPa = false; }
            else if (inheritMode == InheritanceMode.Ychromosome) { doMa = false; }
            else if (inheritMode == InheritanceMode.Wchromosome) { doPa = false; }

            // first pick all the parents based on relative probabilities of being parents
            if (xprA == ProbAssumptions.LikelyParents)
            {
                // Most-likely mode fixes one dam and one sire per individual before iterating. The
                // strict comparison keeps the first parent among ties. If every probability is 0
                // the parent stays -1 (unknown).
                for (i = 0; i < m_p.IndividualListMatrix.Count; i++)
                {
                    kind = (Individual)m_p.IndividualListMatrix[i];
                    // Founders are skipped unless included, so they keep their seeded tokens.
                    if (!kind.Founder || m_p.InclFounders)
                    {
                        // Individuals of this mating type choose a dam per copy inside the
                        // iteration loop, so no fixed parent is picked here.
                        if (kind.MatingType != MatingType.Merge)
                        {
                            kind.Ma = -1;
                            kind.Pa = -1;
                            tM = 0.0;
                            tP = 0.0;
                            for (j = 0; j < kind.Dam.Count; j++)
                            {
                                if (tM < kind.DamProb[j])
                                {
                                    tM = kind.DamProb[j];
                                    kind.Ma = j;
                                }
                            }
                            for (j = 0; j < kind.Sire.Count; j++)
                            {
                                if (tP < kind.SireProb[j])
                                {
                                    tP = kind.SireProb[j];
                                    kind.Pa = j;
                                }
                            }
                        }
                    }
                }
            }
            else if (xprA == ProbAssumptions.OmitUncertain)
            {
                for (i = 0; i < m_p.IndividualListMatrix.Count; i++)
                {
                    kind = (Individual)m_p.IndividualListMatrix[i];
                    if (!kind.Founder || m_p.InclFounders)
                    {
                        if (kind.MatingType != MatingType.Merge)
                        {
                            kind.Ma = -1;
                            kind.Pa = -1;
                            for (j = 0; j < kind.Dam.Count; j++)
                            {
                                // In known mode only a parent with probability above 0.99 counts.
                                // Otherwise the parent stays -1 and yields unknown alleles.
                                if (kind.DamProb[j] > 0.99)
                                {
                                    kind.Ma = j;
                                    break;
                                }
                            }
                            for (j = 0; j < kind.Sire.Count; j++)
                            {
                                if (kind.SireProb[j] > 0.99)
                                {
                                    kind.Pa = j;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Per subpopulation and per founder, this counts the iterations in which each of the
            // founder's tokens was present, summed over its tokens.
            FGSurv = new int[SubPops.Count, m_p.FounderList.Count];
            for (k = 0; k < m_subpops.Count; k++)
            {
                for (i = 0; i < m_p.FounderList.Count; i++)
                {
                    FGSurv[k, i] = 0;
                }
            }


            // start the iterations
            for (z = 0; z < iter; z++)
            {
                // Individuals are processed in list order. A parent appearing later than its
                // offspring is sampled from alleles left over from the previous iteration (or the
                // seeding).
                for (j = 0; j < m_p.IndividualListMatrix.Count; j++)
                {
                    kind = (Individual)m_p.IndividualListMatrix[j];

                    // Founders are never re-sampled, so their tokens are the only source of new
                    // alleles.
                    if (!kind.Founder)
                    {
                        int ploid = kind.Ploidy;
                        kind.Alleles.Clear();

                        if (xprA == ProbAssumptions.ProbParents)
                        {
                            if (kind.MatingType != MatingType.Merge)
                            {
                                kind.Ma = -1;
                                kind.Pa = -1;
                                // Random mode draws new parents each iteration by subtracting
                                // probabilities from one uniform roll. If the probabilities sum to
                                // less than the roll, the parent stays -1.
                                double rol = newRand.NextDouble();
                                for (i = 0; i < kind.Dam.Count; i++)
                                {
                                    rol -= kind.DamProb[i];
                                    if (rol <= 0.0) { break; }
                                }
                                if (i < kind.Dam.Count) { kind.Ma = i; }

                                rol = newRand.NextDouble();
                                for (i = 0; i < kind.Sire.Count; i++)
                                {
                                    rol -= kind.SireProb[i];
                                    if (rol <= 0.0) { break; }
                                }
                                if (i < kind.Sire.Count) { kind.Pa = i; }
                            }
                        }

                        if (kind.MatingType == MatingType.Sexual)
                        {
                            if (inheritMode == InheritanceMode.Maternal)
                            {
                                kind.Pa = -1;
                            }
                            else if (inheritMode == InheritanceMode.Ychromosome)
                            {
                                kind.Ma = -1;
                                if (kind.Sex != SexCode.Male) { kind.Pa = -1; }
                            }
                            else if (inheritMode == InheritanceMode.Xchromosome)
                            {
                                // Under X-linkage males get only a maternal copy. doPa is reset
                                // for each individual because it is shared across the loop.
                                if (kind.Sex == SexCode.Male) { kind.Pa = -1; doPa = false; }
                                else { doPa = true; }
                            }
                            else if (inheritMode == InheritanceMode.Wchromosome)
                            {
                                kind.Pa = -1;
                                if (kind.Sex != SexCode.Female) { kind.Ma = -1; }
                            }
                            else if (inheritMode == InheritanceMode.Zchromosome)
                            {
                                // Under YX-linkage females get only a paternal copy, the mirror of
                                // the X-linked case.
                                if (kind.Sex == SexCode.Female) { kind.Ma = -1; doMa = false; }
                                else { doMa = true; }
                            }
                            // The paternal copy is added before the maternal one. -1 records an
                            // allele from an unknown parent and is ignored when counting.
                            if (doPa)
                            {
                                if (kind.Pa >= 0) { kind.Alleles.Add(pickAllele(kind.Sire[kind.Pa])); }
                                else { kind.Alleles.Add(-1); }
                            }
                            if (doMa)
                            {
                                if (kind.Ma >= 0) { kind.Alleles.Add(pickAllele(kind.Dam[kind.Ma])); }
                                else { kind.Alleles.Add(-1); }
                            }
                        }
                        else if (kind.MatingType == MatingType.Selfing || kind.MatingType == MatingType.Selfing)
                        {
                            if (kind.Ma >= 0)
                            {
                                // Each of ploid * Size copies is drawn independently from the dam,
                                // so the same dam allele can repeat.
                                for (i = 0; i < ploid * kind.Size; i++)
                                {
                                    kind.Alleles.Add(pickAllele(kind.Dam[kind.Ma]));
                                }
                            }
                            else
                            {
                                for (i = 0; i < ploid * kind.Size; i++)
                                {
                                    kind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (kind.MatingType == MatingType.Clonal)
                        {
                            if (kind.Ma >= 0)
                            {
                                for (i = 0; i < ploid * kind.Size; i++)
                                {
                                    // Clones copy the dam's alleles position by position. The dam
                                    // needs at least ploid * Size alleles or this throws.
                                    kind.Alleles.Add(kind.Dam[kind.Ma].Alleles[i]);
                                }
                            }
                            else
                            {
                                for (i = 0; i < ploid * kind.Size; i++)
                                {
                                    kind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (kind.MatingType == MatingType.Haploid)
                        {
                            if (kind.Ma >= 0)
                            {
                                // Selfing draws one allele and duplicates it, so polyploid
                                // offspring are homozygous for the drawn token.
                                i = pickAllele(kind.Dam[kind.Ma]);
                                kind.Alleles.Add(i);
                                if (ploid > 1) { kind.Alleles.Add(i); }
                            }
                            else
                            {
                                kind.Alleles.Add(-1);
                                if (ploid > 1) { kind.Alleles.Add(-1); }
                            }
                        }
                        else if (kind.MatingType == MatingType.Merge)
                        {
                            for (i = 0; i < kind.Size; i++)
                            {
                                double PPx = 0.0;
                                double rol = newRand.NextDouble();
                                int cw;
                                // A dam is chosen per unit of Size by cumulative probability. Both
                                // copies of that unit come from the same dam.
                                for (cw = 0; cw < kind.Dam.Count; cw++)
                                {
                                    PPx += kind.DamProb[cw];
                                    if (PPx >= rol) { break; }
                                }
                                if (cw < kind.Dam.Count)
                                {
                                    kind.Alleles.Add(pickAllele(kind.Dam[cw]));
                                }
                                else
                                {
                                    kind.Alleles.Add(-1);
                                }

                                // Sex-linked modes give a second copy only with probability one
                                // half.
                                if (inheritMode == InheritanceMode.Autosomal ||
                                    (inheritMode == InheritanceMode.Xchromosome && (newRand.Next(2) == 1)) ||
                                    (inheritMode == InheritanceMode.Zchromosome && (newRand.Next(2) == 1)))
                                {
                                    if (cw < kind.Dam.Count)
                                    {
                                        kind.Alleles.Add(pickAllele(kind.Dam[cw]));
                                    }
                                    else
                                    {
                                        kind.Alleles.Add(-1);
                                    }
                                }
                            }
                        }
                    }

                    // Record Founder Representation for this iteration
                }
                // Token counts are reset per subpopulation, so presence is judged within each
                // subpopulation separately.
                int[] FGcounts = new int[ganatDict.Count];
                for (k = 0; k < m_subpops.Count; k++)
                {
                    SubPopulation tempPop = SubPops[k];

                    // Fill new array with 0s
                    for (x = 0; x < ganatDict.Count; x++) { FGcounts[x] = 0; }

                    // Count all the founder genes present in the descendants and add to FounderGenomeCounts
                    for (i = 0; i < tempPop.Members.Count; i++)
                    {
                        kind = tempPop.Members[i];

                        // if the individual is a descendant, or we're counting all genomes ever
                        if (!kind.Founder || m_p.InclFounders)
                        {
                            // count each genome
                            for (j = 0; j < kind.Alleles.Count; j++)
                            {
                                // Unknown-parent alleles (-1) are skipped. Every other value is a
                                // valid token index into ganatDict.
                                if (kind.Alleles[j] >= 0) { FGcounts[kind.Alleles[j]]++; }
                            }
                        }
                    }

                    for (x = 0; x < ganatDict.Count; x++)
                    {
                        // if any were found, increment the count of genome samples from this founder
                        // i.e. if one genome is present, iterate the counter once but not all presenets.
                        if (FGcounts[x] > 0)
                        {
                            // Presence, not copy number, is counted. Ten copies of one token in an
                            // iteration still add just 1 for its founder.
                            FGSurv[k, ganatDict[x]]++;
                        }
                    }
                }
            }

            // ----------------
            // Start of section to compute Founder Retention
            // ----------------

            for (k = 0; k < SubPops.Count; k++)
            {
                double PFGS = 0.0; // PotFounderGenomesSurviving;
                double FGS = 0.0; // FounderGenomesSurviving;
                double FGP2 = 0.0; // FounderGenomesSurviving half, prepped for 2-allele transmitting ancestors
                SubPopulation tempPop = SubPops[k];

                // Record retention percentage for each founder individually
                // for each founder in the dictionary
                for (i = 0; i < m_p.FounderList.Count; i++)
                {
                    temp = (Founder)m_p.FounderList[i];

                    // if a founder has no genes in the pedigree, skip this founder
                    if (temp.Ploidy == 0)
                    {
                        tempPop.FounderRetention[i] = 0.0;
                        tempPop.FounderPotRetention[i] = 0.0;
                    }
                    else
                    {
                        // Fraction of the founder's copies surviving, averaged over iterations.
                        // Example: a diploid founder whose two tokens both survive in 50 of 100
                        // iterations and one survives in the other 50 gives 150 / (2*100) = 0.75.
                        double tempFGP2 = FGSurv[k, i] / ((double)temp.Ploidy * (double)iter);

                        // pot is counts what would be passed on including unknown inbreeding coeffs, due to non-managed ancestors
                        // divide by ploidy, which is equivalent to number of alleles example 1-allele fem in 2n, 3n or 4n gives 1.0; male gives 0.0
                        double tempFGS = tempFGP2;
                        // A genetically managed founder is credited with full potential retention
                        // where its sex can carry the locus. Otherwise potential equals the
                        // simulated fraction.
                        if (temp.GenManaged)
                        {
                            if (inheritMode == InheritanceMode.Autosomal)
                            {
                                tempFGS = 1.0;
                            }
                            else if (inheritMode == InheritanceMode.Maternal)
                            {
                                if (temp.Sex != SexCode.Male) { tempFGS = 1.0; }
                            }
                            else if (inheritMode == InheritanceMode.Ychromosome)
                            {
                                if (temp.Sex == SexCode.Male) { tempFGS = 1.0; }
                            }
                            else if (inheritMode == InheritanceMode.Xchromosome)
                            {
                                tempFGS = 1.0;
                            }
                            else if (inheritMode == InheritanceMode.Wchromosome)
                            {
                                if (temp.Sex == SexCode.Female) { tempFGS = 1.0; }
                            }
                            else if (inheritMode == InheritanceMode.Zchromosome)
                            {
                                tempFGS = 1.0;
                            }
                        }


                        // if individuals in the subanalyzed should not have undercounted genes, adjust their relative retention.
                        // the adjust for sex is appropriate for breeding animals in the total population, but not for incorrectly given
                        // final animals in the xanalyzed population, because they would all be passed youngest e.g. v-matings
                        // kinship wt determines of the cohort is within the focus of interest (e.g., wild vs. managed)
                        if (!temp.isWild)
                        {
                            tempFGP2 *= m_p.KinshipWt;
                            tempFGS *= m_p.KinshipWt;
                        }
                        FGP2 += tempFGP2;
                        // Founders carrying two copies under sex-linkage count twice toward the
                        // subpopulation totals, consistent with the extra token seeded for them.
                        if (inheritMode == InheritanceMode.Xchromosome && temp.Sex != SexCode.Male) { FGP2 += tempFGP2; }
                        if (inheritMode == InheritanceMode.Zchromosome && temp.Sex != SexCode.Female) { FGP2 += tempFGP2; }

                        FGS += tempFGS;
                        if (inheritMode == InheritanceMode.Xchromosome && temp.Sex != SexCode.Male) { FGS += tempFGS; }
                        if (inheritMode == InheritanceMode.Zchromosome && temp.Sex != SexCode.Female) { FGS += tempFGS; }

                        // potential genomes are what used to be defined as FGS
                        // divide by ploidy, which is equivalent to number of alleles example 1-allele fem in 2n, 3n or 4n gives 1.0; male gives 0.0
                        tempPop.FounderRetention[i] = tempFGP2 / temp.Size;
                        tempPop.FounderPotRetention[i] = tempFGS / temp.Size;
                    }
                }
                // Both totals are overwritten here for every subpopulation, including those zeroed
                // at the start.
                tempPop.PotFounderGenomesSurviving = FGS;
                tempPop.FounderGenomesSurviving = FGP2;
            }

            // ----------------
            // End of section to compute Founder Retention
            // ----------------

            return true;
        }
    }
}
