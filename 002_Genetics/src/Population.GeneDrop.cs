/*
 * Computes two pedigree summaries for a Population. UseKinships walks m_ilMatrix once to give each
 * individual a pedigree-known fraction and a generation number under a chosen GeneticsAssumptions.
 * GeneDrop runs a Monte Carlo gene drop: it gives founders unique allele ids, passes them down
 * m_ilMatrix for iter rounds, and tallies which ids survive in m_ilActive. Both walks read values
 * stored on parents earlier in the same walk, so parents are expected before their offspring in
 * m_ilMatrix. GeneDrop reads the GetPedKnown values that UseKinships sets. It stores
 * per-individual GU, GUDescend and ProbLoss, per-founder retention and population totals in arrays
 * indexed by ProbAssumptions.
 */
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace Genetics
{//Class Population

    public partial class Population
    {
        /// <summary>
        /// Returns false without computing anything when hasprOffspring, hasKnown and hasGen are
        /// all set, or when an abort is raised. Otherwise it fills pedigree-known and generation
        /// for every individual in m_ilMatrix and returns true. Each individual reads only its
        /// parents' stored values, so a parent listed after its offspring contributes whatever it
        /// held before this call.
        /// </summary>
        private bool UseKinships(GeneticsAssumptions ga)
        {
            // When the pmxversion string orders before "20180415", getKids is run before anything
            // else.
            if (pmxversion.CompareTo("20180415") < 0)
            {
                getKids(ga);
            }
            if (hasprOffspring && hasKnown && hasGen) { return false; }
            double KnownDam, KnownSire;
            int i, n, d, s;
            Individual ind;
            // pA is the parentage rule derived from ga; it indexes m_SomeUNKs and the
            // per-assumption values stored on each individual.
            ProbAssumptions pA = GAtoProbAssump(ga);
            // notBrute is false only for the three OmitUnk assumptions. For those, the m_SomeUNKs
            // entry is neither reset nor set below, so it keeps its earlier value.
            bool notBrute = !(ga == GeneticsAssumptions.OmitUnk_OmitUncertain ||
                ga == GeneticsAssumptions.OmitUnk_LikelyParents || ga == GeneticsAssumptions.OmitUnk_ProbParents);
            if (notBrute) 
            { m_SomeUNKs[(int)pA] = false; }

            // Each parent contributes a known fraction between the wild case (1.0) and the unknown
            // case (0.0). d and s record which single candidate was chosen, so the generation step
            // can reuse it; they stay -1 when no single parent was chosen.
            for (i = 0; i < m_ilMatrix.Count; i++)
            {
                double w = 0.0, totWt = 0.0;
                ind = m_ilMatrix[i];
                s = d = -1;
                KnownDam = KnownSire = 0.0;
                if (ind.DamCode == ParentCode.WILD)
                {
                    KnownDam = 1.0;
                }
                else if (ind.DamCode == ParentCode.UNK || ind.DamCode == ParentCode.None
                    || ind.Dam.Count == 0)
                {
                    KnownDam = 0.0;
                }
                else if (ind.MatingType == MatingType.Unknown || pA == ProbAssumptions.ProbParents)
                {
                    // Probability-weighted average over candidate dams, used for unknown mating
                    // type or ProbParents. For example, DamProb 0.6 and 0.4 with known fractions
                    // 1.0 and 0.5 give 0.6 + 0.2 = 0.8. If the probabilities sum below 1, the
                    // shortfall counts as unknown.
                    for (n = 0; n < ind.Dam.Count; n++)
                    {
                        KnownDam += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA);
                    }
                }
                else if (pA == ProbAssumptions.LikelyParents)
                {
                    // Picks the dam with the highest DamProb; the strict comparison keeps the
                    // first of tied dams.
                    n = 0;
                    double prob = 0.0;
                    for (; n < ind.Dam.Count; n++)
                    {
                        if (prob < ind.DamProb[n])
                        {
                            prob = ind.DamProb[n];
                            d = n;
                        }
                    }
                    // When no probability is positive, d stays -1 and KnownDam stays 0.
                    if (prob > 0.0)
                    {
                        KnownDam = ind.Dam[d].GetPedKnown(pA);
                    }
                }
                else if (pA == ProbAssumptions.OmitUncertain)
                {
                    // Only a dam with DamProb above 0.99 counts as certain, and the first one
                    // found is used. Otherwise the dam is treated as unknown (0).
                    n = 0;
                    for (; n < ind.Dam.Count; n++)
                    {
                        if (ind.DamProb[n] > 0.99)
                        {
                            d = n;
                            KnownDam = ind.Dam[d].GetPedKnown(pA);
                            break;
                        }
                    }
                }
                else
                {
                    // Any other assumption stops the pass. Values already stored for earlier
                    // individuals in this pass remain.
                    GenAbort("GAUndefined");
                    return false;
                }

                // For sexual mating the sire is resolved the same ways and the result is the mean
                // of both parents. Other mating types take the dam's value alone.
                if (ind.MatingType == MatingType.Sexual)
                {
                    if (ind.SireCode == ParentCode.WILD)
                    {
                        KnownSire = 1.0;
                    }
                    else if (ind.SireCode == ParentCode.UNK || ind.SireCode == ParentCode.None
                        || ind.Sire.Count == 0)
                    {
                        KnownSire = 0.0;
                    }
                    else if (ind.MatingType == MatingType.Unknown || pA == ProbAssumptions.ProbParents)
                    {
                        for (n = 0; n < ind.Sire.Count; n++)
                        {
                            KnownSire += ind.SireProb[n] * ind.Sire[n].GetPedKnown(pA);
                        }
                    }
                    else if (pA == ProbAssumptions.LikelyParents)
                    {
                        n = 0;
                        double prob = 0.0;
                        for (; n < ind.Sire.Count; n++)
                        {
                            if (prob < ind.SireProb[n])
                            {
                                prob = ind.SireProb[n];
                                s = n;
                            }
                        }
                        if (prob > 0.0)
                        {
                            KnownSire = ind.Sire[s].GetPedKnown(pA);
                        }
                    }
                    else if (pA == ProbAssumptions.OmitUncertain)
                    {
                        n = 0;
                        for (; n < ind.Sire.Count; n++)
                        {
                            if (ind.SireProb[n] > 0.99)
                            {
                                s = n;
                                KnownSire = ind.Sire[s].GetPedKnown(pA);
                                break;
                            }
                        }
                    }

                    // A FixedKnown above -0.999 overrides the computed value, so any value of -1
                    // or below means the value is not fixed.
                    if (ind.FixedKnown > -0.999)
                    {
                        ind.SetPedKnown(pA, ind.FixedKnown);
                    }
                    else
                    {
                        // For example, a wild dam (1.0) and an unknown sire (0.0) give 0.5.
                        ind.SetPedKnown(pA, (KnownDam + KnownSire) * 0.5);
                    }
                }
                else
                {
                    // Non-sexual offspring have one parent, so the sire slots mirror the dam's.
                    KnownSire = KnownDam;
                    s = d;
                    if (ind.FixedKnown > -0.999)
                    {
                        ind.SetPedKnown(pA, ind.FixedKnown);
                    }
                    else
                    {
                        ind.SetPedKnown(pA, KnownDam);
                    }
                }

                // Records whether any selected individual is under 99% known for this assumption;
                // once set it stays set for the rest of the pass.
                if (notBrute && !m_SomeUNKs[(int)pA] && ind.Selected && ind.GetPedKnown(pA) < 0.99)
                {
                    m_SomeUNKs[(int)pA] = true;
                }

                // Generation is one more than the mean of the parents' generations, each weighted
                // by probability times known fraction. Unknown parents therefore drop out of the
                // mean rather than counting as generation 0. A sexual record whose Entity is not
                // Individual matches no branch here and keeps its previous generation.
                if (ind.MatingType == MatingType.Unknown || pA == ProbAssumptions.ProbParents)
                {
                    if (ind.MatingType == MatingType.Sexual && ind.Entity == Entity.Individual)
                    {
                        for (n = 0; n < ind.Dam.Count; n++)
                        {
                            // For example, a fully known dam at generation 2 and a half-known sire
                            // at generation 4, both with probability 1, give w = 2 + 2 = 4 and
                            // totWt = 1.5. The generation is 1 + 4/1.5 ≈ 3.67.
                            w += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA) * ind.Dam[n].GetGen(ga);
                            totWt += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA);
                        }
                        for (n = 0; n < ind.Sire.Count; n++)
                        {
                            w += ind.SireProb[n] * ind.Sire[n].GetPedKnown(pA) * ind.Sire[n].GetGen(ga);
                            totWt += ind.SireProb[n] * ind.Sire[n].GetPedKnown(pA);
                        }

                        // When every parent is unknown or has zero probability, totWt is 0 and the
                        // previous generation is kept instead of dividing by zero.
                        if (totWt > 0.0)
                        {
                            ind.SetGen(ga, 1.0 + w / totWt);
                        }
                    }
                    else if (ind.MatingType == MatingType.Clonal || ind.MatingType == MatingType.Selfing
                        || ind.MatingType == MatingType.Haploid || ind.MatingType == MatingType.Selfing)
                    {
                        // Clonal, selfing and haploid offspring take their generation from dams
                        // only.
                        for (n = 0; n < ind.Dam.Count; n++)
                        {
                            w += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA) * ind.Dam[n].GetGen(ga);
                            totWt += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA);
                        }

                        if (totWt > 0.0)
                        {
                            ind.SetGen(ga, 1.0 + w / totWt);
                        }
                    }
                    else if (ind.MatingType == MatingType.Unknown)
                    {
                        for (n = 0; n < ind.Dam.Count; n++)
                        {
                            w += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA) * ind.Dam[n].GetGen(ga);
                            totWt += ind.DamProb[n] * ind.Dam[n].GetPedKnown(pA);
                        }

                        if (totWt > 0.0)
                        {
                            ind.SetGen(ga, 1.0 + w / totWt);
                        }
                    }
                }
                else
                {
                    // LikelyParents and OmitUncertain use the single indices d and s picked above.
                    // An index of -1 (wild, unknown or no qualifying candidate) leaves that parent
                    // out.
                    Individual damInd = null, sireInd = null;
                    if (d >= 0)
                    {
                        damInd = ind.Dam[d];
                    }
                    if (s >= 0 && ind.MatingType == MatingType.Sexual)
                    {
                        sireInd = ind.Sire[s];
                    }

                    if (ind.MatingType == MatingType.Sexual)
                    {
                        if (d >= 0)
                        {
                            w += damInd.GetPedKnown(pA) * damInd.GetGen(ga);
                            totWt += damInd.GetPedKnown(pA);
                        }
                        if (s >= 0)
                        {
                            w += sireInd.GetPedKnown(pA) * sireInd.GetGen(ga);
                            totWt += sireInd.GetPedKnown(pA);
                        }

                        if (totWt > 0.0)
                        {
                            ind.SetGen(ga, 1.0 + w / totWt);
                        }
                    }
                    else if (ind.MatingType == MatingType.Clonal || ind.MatingType == MatingType.Selfing
                        || ind.MatingType == MatingType.Haploid || ind.MatingType == MatingType.Selfing)
                    {
                        // A single-parent offspring weights its chosen dam by 1.0 rather than by
                        // its known fraction, so its generation is the dam's plus one whenever a
                        // dam was chosen.
                        if (d >= 0)
                        {
                            w += damInd.GetGen(ga);
                            totWt += 1.0;
                        }

                        if (totWt > 0.0)
                        {
                            ind.SetGen(ga, 1.0 + w / totWt);
                        }
                    }
                    else
                    {
                        // Mating types other than sexual, clonal, selfing and haploid stop the
                        // pass here.
                        GenAbort("ProgramFlowError");
                        return false;
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// Draws one entry uniformly from the parent's current allele list. An entry of -1 (unknown
        /// origin) is passed on unchanged, so unknown ancestry propagates down the pedigree.
        /// </summary>
        private int pickAllele(Individual ind)
        {
            int i;

            i = newRand.Next(ind.Alleles.Count);
            return ind.Alleles[i];
        }

        /// <summary>
        /// Returns false only for an undefined assumption. With calcR it also averages pairwise
        /// scores into rMatrix and writes them out.
        /// </summary>
        public bool GeneDrop(ProbAssumptions pA, int iter)//1.6.0
        {
            if (calcR)
            {
                // rMatrix is sized by m_ilMatrix but indexed below by positions in m_ilActive. A
                // new array is made on each call, so sums from an earlier call are not carried
                // over.
                rMatrix = new float[m_ilMatrix.Count, m_ilMatrix.Count];

                for (int i = 0; i < m_ilMatrix.Count; i++)
                {
                    for (int k = 0; k <= i; k++)
                    {
                        rMatrix[k, i] = rMatrix[i, k] = 0.0f;
                    }
                }
            }

            int n, g, f, j, splitcnt;
            Individual ind;
            Founder foundInd;
            List<int> founderID, founderGender;
            List<double> founderWeight;

            founderID = new List<int>();
            founderGender = new List<int>();
            founderWeight = new List<double>();

            if (pA == ProbAssumptions.Undefined)
            {
                // An undefined assumption raises a warning and leaves all results untouched.
                GenWarning("GAUndefined");
                return false;
            }

            // With no living descendants for pA, every output for this assumption is zeroed and
            // the simulation is skipped, still returning true.
            if (m_NumLivingDescendants[(int)pA] == 0.0)
            {
                m_GeneDiversity[(int)pA] = 0.0;
                m_PotFounderGenomeSurviving[(int)pA] = 0.0;
                m_FounderGenomeSurviving[(int)pA] = 0.0;

                for (n = 0; n < m_ilActive.Count; n++)
                {
                    ind = m_ilActive[n];
                    ind.SetGU(pA, 0.0);
                    ind.SetGUDescend(pA, 0.0);
                    ind.SetProbLoss(pA, 0.0);
                }
                for (n = 0; n < m_ilFounder.Count; n++)
                {
                    foundInd = m_ilFounder[n];
                    foundInd.SetRetention(pA, 0.0);
                    foundInd.SetPotRetention(pA, 0.0);
                }
                return true;
            }

            Thread.Sleep(1);
            // newRand is replaced on each call and drives every random draw below, including those
            // in pickAllele.
            newRand = new System.Random();

            // allowSelf decides whether a sexual offspring receives a sire allele, and allowClone
            // whether it receives a dam allele. Maternal and W modes drop the sire copy and Y mode
            // drops the dam copy. In X and Z modes the flags are switched per offspring below and
            // carry over to the next offspring.
            bool allowSelf = true, allowClone = true;
            if (inheritMode == InheritanceMode.Maternal)
            {
                allowSelf = false;
            }
            else if (inheritMode == InheritanceMode.Ychromosome)
            {
                allowClone = false;
            }
            else if (inheritMode == InheritanceMode.Wchromosome)
            {
                allowSelf = false;
            }

            // Every founder allele copy gets a unique id equal to its position in founderID, which
            // maps the id back to the founder's index; founderGender and founderWeight get a
            // matching slot. For example, an autosomal founder 0 of Size 1 receives ids 0 and 1,
            // then a male X-linked founder 1 receives id 2 only.
            for (splitcnt = 0; splitcnt < m_ilFounder.Count; splitcnt++)
            {
                foundInd = m_ilFounder[splitcnt];
                foundInd.Alleles.Clear();
                for (f = 0; f < foundInd.Size; f++)
                {
                    foundInd.Alleles.Add(founderID.Count);
                    founderID.Add(splitcnt);
                    founderGender.Add(0);
                    founderWeight.Add(1.0);
                    //One entry for each allele
                    if (inheritMode == InheritanceMode.Autosomal || (inheritMode == InheritanceMode.Xchromosome
                        && foundInd.Sex != SexCode.Male) || (inheritMode == InheritanceMode.Zchromosome && foundInd.Sex != SexCode.Female))
                    {
                        // A second copy is added for autosomal loci, for X in non-males and for Z
                        // in non-females; every other case gets one copy per step of Size.
                        foundInd.Alleles.Add(founderID.Count);
                        founderID.Add(splitcnt);
                        founderGender.Add(0);
                        founderWeight.Add(1.0);
                    }
                }
            }

            // For LikelyParents, Ma and Pa are fixed once before the rounds to the
            // highest-probability dam and sire (first of ties), or -1 when none is positive.
            // Founders are skipped unless m_InclFounders is set. Unknown mating types are skipped
            // because they pick a dam per allele.
            if (pA == ProbAssumptions.LikelyParents)
            { //Freeze root probs to maximize probability
                for (n = 0; n < m_ilMatrix.Count; n++)
                {
                    ind = m_ilMatrix[n];
                    if (!ind.Founder || m_InclFounders)
                    {
                        if (ind.MatingType != MatingType.Unknown)
                        {
                            ind.Ma = ind.Pa = -1;
                            double prob = 0.0;
                            for (f = 0; f < ind.Dam.Count; f++)
                            {
                                if (prob < ind.DamProb[f])
                                {
                                    prob = ind.DamProb[f];
                                    ind.Ma = f;
                                }
                            }
                            prob = 0.0;
                            for (f = 0; f < ind.Sire.Count; f++)
                            {
                                if (prob < ind.SireProb[f])
                                {
                                    prob = ind.SireProb[f];
                                    ind.Pa = f;
                                }
                            }
                        }
                    }
                }
            }
            else if (pA == ProbAssumptions.OmitUncertain)
            { //Freeze root probs to maximize probability
                // OmitUncertain fixes Ma and Pa to the first candidate above 0.99, or -1, so
                // uncertain parentage counts as unknown in every round. ProbParents instead draws
                // new parents each round below.
                for (n = 0; n < m_ilMatrix.Count; n++)
                {
                    ind = m_ilMatrix[n];
                    if (!ind.Founder || m_InclFounders)
                    {
                        if (ind.MatingType != MatingType.Unknown)
                        {
                            ind.Ma = ind.Pa = -1;
                            for (f = 0; f < ind.Dam.Count; f++)
                            {
                                if (ind.DamProb[f] > 0.99)
                                {
                                    ind.Ma = f;
                                    break;
                                }
                            }
                            for (f = 0; f < ind.Sire.Count; f++)
                            {
                                if (ind.SireProb[f] > 0.99)
                                {
                                    ind.Pa = f;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // These accumulate over all rounds. sharedFounder counts, per founder, its allele ids
            // seen among counted individuals. The per-individual arrays count ids carried solely
            // by that individual and sum founder weights. The f-prefixed arrays cover wild
            // founders only, and the W-suffixed counts also include genetically managed founders.
            int[] sharedFounder = new int[m_ilFounder.Count];
            int[] fAllelesKept = new int[m_ilActive.Count];
            int[] fAllelesKeptW = new int[m_ilActive.Count];
            double[] fGenomeKept = new double[m_ilActive.Count];
            // totFGenKept_sum gathers one diversity value per round; totFGenKept_prod only holds
            // each carrier's Vx in the weighting loop.
            double totFGenKept_sum = 0.0, totFGenKept_prod = 1.0;
            int[] indAllelesKept = new int[m_ilActive.Count];
            int[] IndAllelesKeptW = new int[m_ilActive.Count];
            double[] IndGenomeKept = new double[m_ilActive.Count];

            for (f = 0; f < m_ilFounder.Count; f++)
            {
                sharedFounder[f] = 0;
            }
            for (n = 0; n < m_ilActive.Count; n++)
            {
                fAllelesKept[n] = 0;
                fAllelesKeptW[n] = 0;
                fGenomeKept[n] = 0.0;
                indAllelesKept[n] = 0;
                IndAllelesKeptW[n] = 0;
                IndGenomeKept[n] = 0.0;
            }

            // Set in any round with no wild allele copies while m_KinshipWt is positive. It then
            // stays set and makes the per-individual results use unblended values.
            bool kinshipZero = false;

            for (g = 0; g < iter; g++)
            { //Repeated N times: Time intensive
                for (n = 0; n < m_ilMatrix.Count; n++)
                { //Build new individuals in matrix with all 1:2n diploid entries with allele numbers
                    // Offspring draw from their parents' Alleles as filled in this same round, so
                    // parents must come earlier in m_ilMatrix; founders keep the ids assigned
                    // above.
                    ind = m_ilMatrix[n];
                    if (!ind.Founder)
                    {
                        int Ploidy = ind.Ploidy;
                        ind.Alleles.Clear();//1.5.5

                        if (pA == ProbAssumptions.ProbParents)
                        {
                            if (ind.MatingType != MatingType.Unknown)
                            {
                                ind.Ma = ind.Pa = -1;
                                // ProbParents draws a fresh dam and sire each round by walking
                                // cumulative probabilities. For example, DamProb {0.3, 0.7} and a
                                // draw of 0.5 pass 0.3 and stop at 1.0, choosing index 1.
                                double Prob = newRand.NextDouble();
                                f = 0;
                                double ProbSum = 0.0;
                                for (; f < ind.Dam.Count; f++)
                                {
                                    ProbSum += ind.DamProb[f];
                                    if (Prob <= ProbSum)
                                    {
                                        break;
                                    }
                                }
                                // If the probabilities sum to less than the draw, the walk ends
                                // past the list and the parent stays -1, so the shortfall is the
                                // chance of an unknown parent. For example, a single dam at 0.6 is
                                // missed on draws above 0.6.
                                if (f < ind.Dam.Count)
                                {
                                    ind.Ma = f;
                                }
                                Prob = newRand.NextDouble();
                                f = 0;
                                ProbSum = 0.0;
                                for (; f < ind.Sire.Count; f++)
                                {
                                    ProbSum += ind.SireProb[f];
                                    if (Prob <= ProbSum)
                                    {
                                        break;
                                    }
                                }
                                if (f < ind.Sire.Count)
                                {
                                    ind.Pa = f;
                                }
                            }
                        }
                        // A sexual offspring holds at most one sire allele followed by one dam
                        // allele, whatever its Size. The inheritance mode clears the parent that
                        // cannot pass the locus: for Y only a male's sire contributes, and for W
                        // only a female's dam.
                        if (ind.MatingType == MatingType.Sexual)
                        {
                            if (inheritMode == InheritanceMode.Maternal)
                            {
                                ind.Pa = -1;
                            }
                            else if (inheritMode == InheritanceMode.Ychromosome)
                            {
                                ind.Ma = -1;
                                if (ind.Sex != SexCode.Male)
                                {
                                    ind.Pa = -1;
                                }
                            }
                            else if (inheritMode == InheritanceMode.Xchromosome)
                            {
                                // X males and Z females carry a single copy, so the flag is
                                // switched off for them and back on for the other sex.
                                if (ind.Sex == SexCode.Male)
                                {
                                    ind.Pa = -1;
                                    allowSelf = false;
                                }
                                else
                                {
                                    allowSelf = true;
                                }
                            }
                            else if (inheritMode == InheritanceMode.Wchromosome)
                            {
                                ind.Pa = -1;
                                if (ind.Sex != SexCode.Female)
                                {
                                    ind.Ma = -1;
                                }
                            }
                            else if (inheritMode == InheritanceMode.Zchromosome)
                            {
                                if (ind.Sex == SexCode.Female)
                                {
                                    ind.Ma = -1;
                                    allowClone = false;
                                }
                                else
                                {
                                    allowClone = true;
                                }
                            }

                            // A missing parent gives -1, so the slot is kept and known ids stay
                            // paired.
                            if (allowSelf)
                            {
                                if (ind.Pa >= 0)
                                {
                                    ind.Alleles.Add(pickAllele(ind.Sire[ind.Pa]));
                                }
                                else
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                            if (allowClone)
                            {
                                if (ind.Ma >= 0)
                                {
                                    ind.Alleles.Add(pickAllele(ind.Dam[ind.Ma]));
                                }
                                else
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (ind.MatingType == MatingType.Selfing || ind.MatingType == MatingType.Selfing)
                        {
                            if (ind.Ma >= 0)
                            {
                                // Selfing fills Ploidy × Size slots, each an independent draw from
                                // the dam, so the offspring may be homozygous or carry both dam
                                // copies.
                                for (f = 0; f < Ploidy * ind.Size; f++)
                                {
                                    ind.Alleles.Add(pickAllele(ind.Dam[ind.Ma]));
                                }
                            }
                            else
                            {
                                for (f = 0; f < Ploidy * ind.Size; f++)
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (ind.MatingType == MatingType.Clonal)
                        {
                            if (ind.Ma >= 0)
                            {
                                for (f = 0; f < Ploidy * ind.Size; f++)
                                {
                                    // Clonal offspring copy the dam's list position by position,
                                    // so the dam must already hold at least Ploidy × Size entries.
                                    ind.Alleles.Add(ind.Dam[ind.Ma].Alleles[f]);
                                }
                            }
                            else
                            {
                                for (f = 0; f < Ploidy * ind.Size; f++)
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (ind.MatingType == MatingType.Haploid)
                        {
                            //Childs gene composition equals parents. Only alleles in 2 are kept
                            if (ind.Ma >= 0)
                            {
                                // Haploid offspring take one random dam allele and repeat it when
                                // Ploidy exceeds 1, so the copies are always identical.
                                int n1 = pickAllele(ind.Dam[ind.Ma]);
                                ind.Alleles.Add(n1);
                                if (Ploidy > 1)
                                {
                                    ind.Alleles.Add(n1);
                                }
                            }
                            else
                            {
                                ind.Alleles.Add(-1);
                                if (Ploidy > 1)
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                        }
                        else if (ind.MatingType == MatingType.Unknown)
                        {
                            //Select randomly from a parent (alleles stay in one chromosome only)
                            double ploidyfactor = 1.0;
                            // Unknown mating type uses two copies per Size for autosomal loci, and
                            // on a coin flip for X or Z; otherwise it uses one.
                            if (inheritMode == InheritanceMode.Autosomal || (inheritMode == InheritanceMode.Xchromosome
                                && newRand.Next(2) == 1) || (inheritMode == InheritanceMode.Zchromosome && newRand.Next(2) == 1))
                            {
                                ploidyfactor = 2.0;
                            }
                            int nAll = (int)(ploidyfactor * ind.Size);//May favor paternal for odd number of chromosomes!!!!
                            // A fractional count is rounded up at random. For example, Size 0.75
                            // with two copies gives 1.5 and nAll 1, plus one more allele when the
                            // draw is below 2 × 0.75 − 1 = 0.5.
                            if (nAll < (ploidyfactor * ind.Size) && newRand.NextDouble() < 2.0 * ind.Size - nAll)
                            {
                                nAll++;
                            }
                            for (f = 0; f < nAll; f++)
                            {
                                int sire;
                                double probsum = 0.0;
                                // Each allele independently picks a dam by cumulative DamProb; the
                                // loop variable sire walks the dams. A draw beyond the summed
                                // probabilities gives -1.
                                double prob = newRand.NextDouble();
                                for (sire = 0; sire < ind.Dam.Count; sire++)
                                {
                                    probsum += ind.DamProb[sire];
                                    if (probsum >= prob)
                                    {
                                        break;
                                    }
                                }
                                if (sire < ind.Dam.Count)
                                {
                                    ind.Alleles.Add(pickAllele(ind.Dam[sire]));
                                }
                                else
                                {
                                    ind.Alleles.Add(-1);
                                }
                            }
                        }
                        else
                        {
                            //Missing, Whole are set aside in m_matix to assure indices remain valid. Not dealt with here
                        }
                    }
                }

                //Determine L, U and weights (to be done for each fpeel)
                for (f = 0; f < founderID.Count; f++)
                {
                    // Each round, founderGender is rebuilt as the number of copies of each id
                    // among counted individuals. founderWeight becomes a product of per-carrier
                    // factors.
                    founderGender[f] = 0;
                    founderWeight[f] = 1.0;
                }
                for (n = 0; n < m_ilActive.Count; n++)
                {
                    ind = m_ilActive[n];
                    if (!ind.Founder || m_InclFounders)
                    {
                        // The carrier's Vx sets the factor applied to each of its known alleles.
                        totFGenKept_prod = ind.Vx;
                        for (f = 0; f < ind.Alleles.Count; f++)
                        {
                            if (ind.Alleles[f] >= 0)
                            {
                                founderGender[ind.Alleles[f]]++;
                                if (inheritMode == InheritanceMode.Autosomal || inheritMode == InheritanceMode.Zchromosome ||
                                    inheritMode == InheritanceMode.Xchromosome || inheritMode == InheritanceMode.Wchromosome ||
                                    inheritMode == InheritanceMode.Ychromosome
                                    )//1.6.7 Last added after spotting bug
                                {
                                    // Each carrier multiplies the weight by 0.25 to the power Vx.
                                    // Vx 0.5 gives 0.5, and carriers with Vx 0.5 and 1 together
                                    // leave 0.5 × 0.25 = 0.125; Vx 0 changes nothing.
                                    founderWeight[ind.Alleles[f]] *=
                                        Math.Pow(0.25, totFGenKept_prod);
                                }
                                else if (inheritMode == InheritanceMode.Maternal && ind.Sex != SexCode.Male)
                                {
                                    // For maternal inheritance only non-male carriers change the
                                    // weight. Vx of 0.5 or more zeroes it, and smaller Vx scales
                                    // it by 2(0.5 − Vx); for example, Vx 0.2 gives 0.6.
                                    if (totFGenKept_prod >= 0.5)
                                    {
                                        founderWeight[ind.Alleles[f]] = 0;
                                    }
                                    else
                                    {
                                        founderWeight[ind.Alleles[f]] *= 2 * (0.5 - totFGenKept_prod);
                                    }
                                }
                            }
                        }
                    }
                }
                double wtall = 1.0;
                double wtGeneCoun = 1.0;
                int ngenessame = 0, ngenetot = 0;
                // ngenetot counts all copies and ngenessame only copies from wild founders. Each
                // id present adds one to its founder's sharedFounder tally.
                for (f = 0; f < founderID.Count; f++)
                {
                    if (founderGender[f] > 0)
                    {
                        sharedFounder[founderID[f]]++;
                        ngenetot += founderGender[f];
                        if (m_ilFounder[founderID[f]].isWild)
                        {
                            ngenessame += founderGender[f];
                        }
                    }
                }
                for (f = 0; f < founderID.Count; f++)
                {
                    if (founderGender[f] > 0)
                    {
                        // Both values are one minus the sum of squared id frequencies. For
                        // example, counts 2, 1 and 1 out of 4 give 1 − (0.25 + 0.0625 + 0.0625) =
                        // 0.625. wtall uses frequencies among wild copies only.
                        double fFrac = ((double)founderGender[f]) / (double)ngenetot;
                        wtGeneCoun -= fFrac * fFrac;
                        if (m_ilFounder[founderID[f]].isWild)
                        {
                            fFrac = ((double)founderGender[f]) / (double)ngenessame;
                            wtall -= fFrac * fFrac;
                        }
                    }
                }
                // wtall stays exactly 1.0 only when no wild copy was counted. Otherwise the round
                // adds a blend weighted by m_KinshipWt; for example, weight 0.5 with values 0.6
                // and 0.8 adds 0.7.
                if (wtall < 1.0)
                {
                    totFGenKept_sum += ((m_KinshipWt * wtGeneCoun) + (1 - m_KinshipWt) * wtall);
                }
                else if (m_KinshipWt > 0.0)
                {
                    // With no wild copies the round adds only the all-founder value. If
                    // m_KinshipWt is 0 or below, such a round adds nothing, though the total is
                    // still divided by iter.
                    totFGenKept_sum += wtGeneCoun;
                    kinshipZero = true;
                }
                for (n = 0; n < m_ilActive.Count; n++)
                {
                    ind = m_ilActive[n];
                    // minbelow is the count an id must have in founderGender to belong solely to
                    // this individual. For founders it stays 0, so a founder scores an id only
                    // when no counted individual carries it.
                    int minbelow = 1;
                    if (ind.Founder)
                    {
                        minbelow = 0;
                    }
                    for (f = 0; f < ind.Alleles.Count; f++)
                    {
                        int allele = ind.Alleles[f];
                        if (allele >= 0)
                        {
                            Founder fnd = m_ilFounder[founderID[allele]];
                            if (!ind.Founder)
                            {
                                minbelow = 1;
                                // For offspring, minbelow is one plus the earlier copies of the
                                // same id in its own list, so only the last copy can match. For
                                // example, a homozygote holding both copies of an id counted twice
                                // scores it once, at its second slot.
                                for (j = 0; j < f; j++)
                                {
                                    if (allele == ind.Alleles[j])
                                    {
                                        minbelow++;
                                    }
                                }
                            }
                            if (founderGender[allele] == minbelow)
                            {
                                IndAllelesKeptW[n]++;
                                if (!fnd.GenManaged)
                                {
                                    indAllelesKept[n]++;
                                }
                                if (fnd.isWild)
                                {
                                    fAllelesKeptW[n]++;
                                    if (!fnd.GenManaged)
                                    {
                                        fAllelesKept[n]++;
                                    }
                                }
                            }
                            // Every known allele adds its founder weight, whether or not it is
                            // shared.
                            IndGenomeKept[n] += founderWeight[allele];
                            if (fnd.isWild)
                            {
                                fGenomeKept[n] += founderWeight[allele];
                            }
                        }
                    }
                }
                if (calcR)
                {
                    for (n = 0; n < m_ilActive.Count; n++)
                    {
                        ind = m_ilActive[n];

                        // Only individuals with exactly two allele entries are compared. Each
                        // unordered pair, including self-pairs, is visited once, with j ≥ n.
                        if (ind.Alleles.Count == 2)
                        {
                            for (j = n; j < m_ilActive.Count; j++)
                            {
                                double w;
                                double csh = 0.0;//Shared contribution
                                Individual ind2 = m_ilActive[j];

                                if (ind2.Alleles.Count == 2)
                                {
                                    w = 0.0;
                                    // csh is the chance that one entry drawn from each genotype is
                                    // the same known id: AA–AA gives 1, AA–AB 0.5, AB–AB 0.5 and
                                    // AB–AC 0.25. w scores the same cases 1, 0.75, 1 and 0.5.
                                    // Entries of -1 never match.
                                    if (ind.Alleles[0] >= 0 && ind.Alleles[0] == ind.Alleles[1])
                                    {
                                        if (ind2.Alleles[0] >= 0 && ind2.Alleles[0] == ind2.Alleles[1])
                                        {
                                            if (ind2.Alleles[0] == ind.Alleles[1])
                                            {
                                                w = csh = 1.0;//Same homozygotes
                                            }
                                        }
                                        else
                                        {
                                            if ((ind2.Alleles[0] >= 0 && ind.Alleles[0] == ind2.Alleles[0]) ||
                                                (ind2.Alleles[1] >= 0 && ind.Alleles[0] == ind2.Alleles[1])
                                                )
                                            {
                                                w = 0.75;
                                                csh = 0.5;//Mate has 1 in common with target homozygote
                                            }
                                        }
                                    }
                                    else if (ind2.Alleles[0] >= 0 && ind2.Alleles[0] == ind2.Alleles[1])
                                    {
                                        if ((ind.Alleles[0] >= 0 && ind.Alleles[0] == ind2.Alleles[0]) ||
                                            (ind.Alleles[1] >= 0 && ind.Alleles[1] == ind2.Alleles[0])
                                            )
                                        {
                                            w = 0.75;
                                            csh = 0.5;//Target has 1 in common with mate homozygote
                                        }
                                    }
                                    else
                                    {
                                        if (ind.Alleles[0] >= 0 && ind.Alleles[1] >= 0
                                            && ind2.Alleles[0] >= 0 && ind2.Alleles[1] >= 0
                                            && ((ind.Alleles[0] == ind2.Alleles[0] && ind.Alleles[1] == ind2.Alleles[1]) ||
                                            (ind.Alleles[0] == ind2.Alleles[1] && ind.Alleles[1] == ind2.Alleles[0])))
                                        {
                                            w = 1.0;
                                            csh = 0.5;//Same heterozygotes
                                        }
                                        else if ((ind.Alleles[0] >= 0 &&
                                            (ind.Alleles[0] == ind2.Alleles[0] || ind.Alleles[0] == ind2.Alleles[1])) ||
                                            (ind.Alleles[1] >= 0 &&
                                            (ind.Alleles[1] == ind2.Alleles[0] || ind.Alleles[1] == ind2.Alleles[1])
                                            ))
                                        {
                                            w = 0.5;
                                            csh = 0.25;//One heterozygote in common
                                        }
                                    }
                                    // csh sums go in the lower triangle, including the diagonal,
                                    // and w sums in the upper triangle, so one matrix carries both
                                    // scores.
                                    rMatrix[j, n] += (float)csh;
                                    if (n != j)
                                    {
                                        rMatrix[n, j] += (float)w;
                                    }
                                }
                            }
                        }
                    }
                }
            } //repeat N

            if (calcR)
            {
                //Calculate
                for (n = 0; n < m_ilActive.Count; n++)
                {
                    for (j = 0; j < m_ilActive.Count; j++)
                    {
                        // Dividing by iter turns each sum into a mean per round.
                        rMatrix[n, j] = (float)((double)rMatrix[n, j] / (double)iter);
                    }
                }
                //Write
                WriteRMatrix(pA);
                WriteRFMatrix(pA);
            }

            // These are the Wild and OmitUnk variants of the same parentage rule, passed to
            // calcWtValue for the two score sets; LikelyParents is used for any other pA.
            GeneticsAssumptions ga, ga_w;
            ga = GeneticsAssumptions.Wild_LikelyParents;
            ga_w = GeneticsAssumptions.OmitUnk_LikelyParents;
            if (pA == ProbAssumptions.OmitUncertain)
            {
                ga = GeneticsAssumptions.Wild_OmitUncertain;
                ga_w = GeneticsAssumptions.OmitUnk_OmitUncertain;
            }
            else if (pA == ProbAssumptions.ProbParents)
            {
                ga = GeneticsAssumptions.Wild_ProbParents;
                ga_w = GeneticsAssumptions.OmitUnk_ProbParents;
            }

            // Mean per-round diversity value.
            m_GeneDiversity[(int)pA] = totFGenKept_sum / iter;

            double wt;
            double T, U, TP, UP, Loss;
            double T_W, U_W, TP_W, UP_W, Loss_W;

            wt = 1.0;//March 2019

            for (j = 0; j < m_ilActive.Count; j++)
            {
                n = j;
                ind = m_ilActive[n];
                T = U = TP = UP = Loss = 0.0;
                T_W = U_W = TP_W = UP_W = Loss_W = 0.0;

                //Different peel Weights March 23, 2019

                wt = calcWtValue(ga, ind, ind.GetPedKnown(pA));//March 2019

                // Scaling by Ploidy × Size × iter turns round sums into rates per copy. For
                // example, a diploid of Size 1 over 1000 rounds with a factor of 1 divides by
                // 2000. A non-positive weight leaves the scores at 0.
                wt *= ind.Ploidy * ind.Size * iter;
                if (wt > 0.0)
                {
                    T = indAllelesKept[n] / wt;
                    U = IndAllelesKeptW[n] / wt;
                    Loss = IndGenomeKept[n] / wt;
                }

                wt = calcWtValue(ga_w, ind, ind.GetPedKnown(pA));
                wt *= ind.Ploidy * ind.Size * iter;
                if (wt > 0.0)
                {
                    T_W = fAllelesKept[n] / wt;
                    U_W = fAllelesKeptW[n] / wt;
                    Loss_W = fGenomeKept[n] / wt;
                }
                // Without kinshipZero the values are blended by m_KinshipWt; for example, weight
                // 0.5 with T 0.2 and T_W 0.4 stores 0.3.
                if (kinshipZero)
                {
                    ind.SetGU(pA, T);
                    ind.SetGUDescend(pA, U);
                    ind.SetProbLoss(pA, Loss);
                }
                else
                {
                    ind.SetGU(pA, (m_KinshipWt * T) + ((1 - m_KinshipWt) * T_W));
                    ind.SetGUDescend(pA, (m_KinshipWt * U) + ((1 - m_KinshipWt) * U_W));
                    ind.SetProbLoss(pA, (m_KinshipWt * Loss) + ((1 - m_KinshipWt) * Loss_W));
                }
            }

            double denomall = 0, denomallW = 0, thisall, thisallW;

            for (f = 0; f < m_ilFounder.Count; f++)
            {
                foundInd = m_ilFounder[f];
                // A founder with Ploidy 0 gets zero retention and adds nothing to the totals.
                if (foundInd.Ploidy == 0)
                {
                    foundInd.SetRetention(pA, 0.0);
                    foundInd.SetPotRetention(pA, 0.0);
                }
                else
                {
                    // fRet is the share of this founder's allele ids seen per round. For example,
                    // Ploidy 2, 1000 rounds and a tally of 1500 give 0.75.
                    double fRet = sharedFounder[f] / ((double)foundInd.Ploidy * (double)iter);
                    double fRet_w = fRet;
                    // Potential retention treats a genetically managed founder as fully kept (1.0)
                    // when it carries the locus in this mode. That means any sex for autosomal, X
                    // and Z, non-males for maternal, males for Y and females for W.
                    if (foundInd.GenManaged)
                    {
                        if (inheritMode == InheritanceMode.Autosomal)
                        {
                            fRet_w = 1.0;
                        }
                        else if (inheritMode == InheritanceMode.Maternal)
                        {
                            if (foundInd.Sex != SexCode.Male)
                            {
                                fRet_w = 1.0;
                            }
                        }
                        else if (inheritMode == InheritanceMode.Ychromosome)
                        {
                            if (foundInd.Sex == SexCode.Male)
                            {
                                fRet_w = 1.0;
                            }
                        }
                        else if (inheritMode == InheritanceMode.Xchromosome)
                        {
                            fRet_w = 1.0;
                        }
                        else if (inheritMode == InheritanceMode.Wchromosome)
                        {
                            if (foundInd.Sex == SexCode.Female)
                            {
                                fRet_w = 1.0;
                            }
                        }
                        else if (inheritMode == InheritanceMode.Zchromosome)
                        {
                            fRet_w = 1.0;
                        }
                    }
                    // Non-wild founders are discounted by m_KinshipWt in both figures.
                    if (!foundInd.isWild)
                    {
                        fRet *= m_KinshipWt;
                        fRet_w *= m_KinshipWt;
                    }

                    // X non-males and Z non-females count twice in the totals, once per copy;
                    // those modes' totals are halved after the loop.
                    thisall = fRet;
                    if (inheritMode == InheritanceMode.Xchromosome && foundInd.Sex != SexCode.Male)
                    {
                        thisall += fRet;//Women have 2 chromosomes
                    }
                    if (inheritMode == InheritanceMode.Zchromosome && foundInd.Sex != SexCode.Female)
                    {
                        thisall += fRet;
                    }
                    denomall += thisall;

                    thisallW = fRet_w;
                    if (inheritMode == InheritanceMode.Xchromosome && foundInd.Sex != SexCode.Male)
                    {
                        thisallW += fRet_w;
                    }
                    if (inheritMode == InheritanceMode.Zchromosome && foundInd.Sex != SexCode.Female)
                    {
                        thisallW += fRet_w;
                    }
                    denomallW += thisallW;

                    // Retention is stored per step of Size.
                    foundInd.SetRetention(pA, fRet / foundInd.Size);
                    foundInd.SetPotRetention(pA, fRet_w / foundInd.Size);
                }
            }

            //March 24, 2019
            if (inheritMode == InheritanceMode.Xchromosome || inheritMode == InheritanceMode.Zchromosome)
            {
                // Halving offsets the doubled counts, so the X and Z totals are on the same scale
                // as single-copy founders.
                denomall /= 2.0;
                denomallW /= 2.0;
            }

            // The two population totals for pA: one for all founders, and a potential one that
            // counts managed founders as fully kept.
            m_PotFounderGenomeSurviving[(int)pA] = denomallW;
            m_FounderGenomeSurviving[(int)pA] = denomall;
            return true;
        }// end geneDrop()

    }//end class Population

}//end namespace
