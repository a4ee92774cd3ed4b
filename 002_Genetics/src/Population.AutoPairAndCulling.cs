/*
 * Chooses mating pairs automatically and removes individuals from the living population while
 * keeping its running genetic statistics current. AutoPair narrows the supplied males and females
 * to those not culled and below their mate limit, orders both with the comparator of the chosen
 * scheme, then walks the females and pairs each through DoPair with the first male whose kinship
 * to her is within fLimit. DoCull marks an individual culled and subtracts its share from the
 * dynamic totals, gene diversity, gene value and each living animal's mean kinship, then reranks.
 * TestCull runs the same subtraction as a forecast and assigns only the three ...Test fields. The
 * Ranked schemes call DoCull and UnCull in turn, so their ordering depends on the dynamic values
 * DoCull maintains; every kinship lookup reads m_KinshipMatrix with the larger iMatrix index as
 * the row.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;

namespace Genetics
{
    public partial class Population
    {
        // Helper method to fold the automatic pairing to make the pairing process easier
        // and to deal with parameters that have been folded together in other methods

        #region Automatic pairing service methods
        public int AutoPair(AutoPairScheme pairscheme,
                            List<Individual> MKMales, List<Individual> MKFemales,
                            double fLimit, double npairs,
                            double maxMMates, double nkids, double psuccess, double maxFMates,
                            bool VxMult)
        {
            // Returns the number of pairs made. n counts those pairs; t and u hold the current
            // female and male mate limits, and q is the male chosen for the current female.
            int n = 0,
                t, u,
                c, d, e, i;
            Individual p, q = null;
            List<Individual> getmales = new List<Individual>(),
                getfemales = new List<Individual>();
            double f;


            // Nonpositive mate limits, a negative kinship limit or fewer than one requested pair
            // make no pairs; npairs is a double, so a value of 0.5 also returns 0 here.
            if (maxFMates <= 0 || maxMMates <= 0 || fLimit < 0 || npairs < 1)
            {
                return 0;
            }
            // Mate limits scaled by Vx need at least one entry in m_VxFemale; without one a
            // warning is raised and nothing is paired.
            if (VxMult && m_VxFemale.Count == 0)
            {
                GenWarning("NoVx");
                return 0;
            }

            // t and u start at the fixed limits, truncated toward zero, so a maxFMates of 2.7
            // allows 2 mates.
            t = (int)maxFMates;
            u = (int)maxMMates;
            for (c = 0; c < MKFemales.Count; c++)
            {
                p = MKFemales[c];
                if (VxMult)
                    t = (int)(0.5 + maxFMates * p.Vx);
                if (!p.Culled && p.nPairs < t)
                    getfemales.Add(MKFemales[c]);
            }
            for (c = 0; c < MKMales.Count; c++)
            {
                p = MKMales[c];
                if (VxMult)
                    u = (int)(0.5 + maxMMates * p.Vx);
                if (!p.Culled && p.nPairs < u)
                    getmales.Add(MKMales[c]);
            }
            // Both sexes need at least one candidate for any pairing to happen.
            if (getmales.Count == 0 || getfemales.Count == 0)
            {
                return 0;
            }

            // Sort available male parents and female parents by the criterion of the pairing scheme
            bool doInbCheck = pairscheme == AutoPairScheme.DynamicMK || pairscheme == AutoPairScheme.DynamicGV ||
                              pairscheme == AutoPairScheme.DynamicGD || pairscheme == AutoPairScheme.DynamicKV ||
                              pairscheme == AutoPairScheme.DynamicBreedValue;

            // Only the Dynamic schemes set doInbCheck, which makes the pairing loop drop finished
            // females and re-sort both lists after each female; in that loop the Static and Ranked
            // schemes keep the order set here. Both lists use the same comparator, and a scheme
            // with no branch here raises a warning and pairs nothing.
            if (pairscheme == AutoPairScheme.DynamicGV || pairscheme == AutoPairScheme.StaticGV ||
                pairscheme == AutoPairScheme.RankedGV)
            {
                getfemales.Sort(CompareBreedGVDynamic);
                getmales.Sort(CompareBreedGVDynamic);
            }
            else if (pairscheme == AutoPairScheme.DynamicGD || pairscheme == AutoPairScheme.StaticGD ||
                     pairscheme == AutoPairScheme.RankedGD)
            {
                getfemales.Sort(CompareBreedGDDynamic);
                getmales.Sort(CompareBreedGDDynamic);
            }
            else if (pairscheme == AutoPairScheme.DynamicMK || pairscheme == AutoPairScheme.StaticMK ||
                     pairscheme == AutoPairScheme.RankedMK)
            {
                getfemales.Sort(CompareMKDynamic);
                getmales.Sort(CompareMKDynamic);
            }
            else if (pairscheme == AutoPairScheme.DynamicKV || pairscheme == AutoPairScheme.StaticKV ||
                     pairscheme == AutoPairScheme.RankedKV)
            {
                getfemales.Sort(CompareKVDynamic);
                getmales.Sort(CompareKVDynamic);
            }
            else if (pairscheme == AutoPairScheme.DynamicBreedValue || pairscheme == AutoPairScheme.StaticBreedValue)
            {
                getfemales.Sort(CompareBreedValDynamic);
                getmales.Sort(CompareBreedValDynamic);
            }
            else
            {
                GenWarning("UndefinedAutoPairScheme");
                return 0;
            }

            // The approach here for balancing the list of available animals is to take
            // those that will not be used and first remember them, cull them, and then 
            // resort the list of animals BEFORE doing an UnCull on the removed list objects  
            if (pairscheme == AutoPairScheme.RankedMK || pairscheme == AutoPairScheme.RankedGD ||
                pairscheme == AutoPairScheme.RankedGV || pairscheme == AutoPairScheme.RankedKV)
            {
                // variables to hold the animals which will be removed to balance the lists
                List<Individual> removedMalesAvail = new List<Individual>();
                List<Individual> removedFemalesAvail = new List<Individual>();

                // remove unbalanced animals from the lists
                int z = getmales.Count;
                int zz = getfemales.Count;
                // r is how many more males than females there are. When positive the male loop
                // removes that many animals from the end of the sorted male list; when negative
                // the female loop runs -r times on the female list. Example: 7 males and 4 females
                // give r = 3, so the last three males are removed.
                int r = z - zz;

                // remove the males
                for (c = 0; c < r; c++)
                {
                    z--;
                    p = getmales[z];
                    removedMalesAvail.Add(p);
                    // DoCull can change the dynamic MK and KV values of the animals still living,
                    // so the shortened list is sorted again after each removal.
                    DoCull(p);
                    getmales.RemoveAt(z);
                    if (pairscheme == AutoPairScheme.RankedGV)
                    {
                        getmales.Sort(CompareBreedGVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedGD)
                    {
                        getmales.Sort(CompareBreedGDDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedMK)
                    {
                        getmales.Sort(CompareMKDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedKV)
                    {
                        getmales.Sort(CompareKVDynamic);
                    }
                }

                // remove the females
                for (c = 0; c > r; c--)
                {
                    zz--;
                    p = getfemales[zz];
                    removedFemalesAvail.Add(p);
                    DoCull(p);
                    getfemales.RemoveAt(zz);
                    if (pairscheme == AutoPairScheme.RankedGV)
                    {
                        getfemales.Sort(CompareBreedGVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedGD)
                    {
                        getfemales.Sort(CompareBreedGDDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedMK)
                    {
                        getfemales.Sort(CompareMKDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedKV)
                    {
                        getfemales.Sort(CompareKVDynamic);
                    }
                }

                // remove a balanced number of both animals
                for (c = 0; c < z; c++)
                {
                    zz--;
                    p = getmales[zz];
                    removedMalesAvail.Add(p);
                    DoCull(p);
                    getmales.RemoveAt(zz);
                    if (pairscheme == AutoPairScheme.RankedGV)
                    {
                        getmales.Sort(CompareBreedGVDynamic);
                        getfemales.Sort(CompareBreedGVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedGD)
                    {
                        getmales.Sort(CompareBreedGDDynamic);
                        getfemales.Sort(CompareBreedGDDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedMK)
                    {
                        getmales.Sort(CompareMKDynamic);
                        getfemales.Sort(CompareMKDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedKV)
                    {
                        getmales.Sort(CompareKVDynamic);
                        getfemales.Sort(CompareKVDynamic);
                    }

                    p = getfemales[zz];
                    removedFemalesAvail.Add(p);
                    DoCull(p);
                    getfemales.RemoveAt(zz);
                    if (pairscheme == AutoPairScheme.RankedGV)
                    {
                        getmales.Sort(CompareBreedGVDynamic);
                        getfemales.Sort(CompareBreedGVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedGD)
                    {
                        getmales.Sort(CompareBreedGDDynamic);
                        getfemales.Sort(CompareBreedGDDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedMK)
                    {
                        getmales.Sort(CompareMKDynamic);
                        getfemales.Sort(CompareMKDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.RankedKV)
                    {
                        getmales.Sort(CompareKVDynamic);
                        getfemales.Sort(CompareKVDynamic);
                    }
                }

                // re-include the number of males that were blanaced in order to reset them back to where they were
                for (c = removedMalesAvail.Count; c > 0; c--)
                {
                    // Every removed animal is passed to UnCull and appended to the end of its
                    // list, in reverse order of removal.
                    UnCull(removedMalesAvail[c - 1]);
                    getmales.Add(removedMalesAvail[c - 1]);
                }

                // re-include the females that were balanced in order to reset them back to where they were
                for (c = removedFemalesAvail.Count; c > 0; c--)
                {
                    UnCull(removedFemalesAvail[c - 1]);
                    getfemales.Add(removedFemalesAvail[c - 1]);
                }
            }

            // Pair each female with the first available male whose kinship to her
            // does not exceed the limit.
            c = 0;
            // c only advances in schemes without the inbreeding check, past a female with no
            // match or at her mate limit; with the check the current female is removed or the
            // list resorted, so index c keeps pointing at the top-ranked female.
            while (c < getfemales.Count)
            {
                // e is this female's kinship matrix index. With VxMult her limit t is recomputed,
                // because t may still hold the limit of another female from the filtering loop.
                p = getfemales[c];
                e = p.iMatrix;
                if (VxMult) t = (int)(0.5 + maxFMates * p.Vx);
                for (d = 0; d < getmales.Count; d++)
                {
                    q = getmales[d];
                    i = q.iMatrix;
                    // The row is always the larger index, so a male at 3 and a female at 7 read
                    // m_KinshipMatrix[7][3]. The search stops at the first male, in sorted order,
                    // at or under fLimit; if none qualifies, d ends equal to getmales.Count.
                    if (e > i)
                        f = m_KinshipMatrix[e][i];
                    else
                        f = m_KinshipMatrix[i][e];
                    if (f <= fLimit)
                        break;
                }
                if (d < getmales.Count)
                {
                    // DoPair takes the male first. Reaching npairs ends the whole call at once,
                    // even part way through the female list.
                    DoPair(q, p, nkids, psuccess);
                    n++;
                    if (n >= npairs)
                    {
                        return n;
                    }
                    // With VxMult the male's limit comes from his own Vx; otherwise u still holds
                    // the truncated maxMMates. A male at his limit is removed so later females
                    // skip him, and an empty male list ends pairing.
                    if (VxMult)
                        u = (int)(0.5 + maxMMates * q.Vx);
                    if (q.nPairs >= u)
                    {
                        getmales.Remove(q);
                    }
                    if (getmales.Count == 0)
                    {
                        return n;
                    }
                }
                else
                {
                    // -1 marks the female as unmatched so the inbreeding check below removes her,
                    // or a scheme without the check moves past her.
                    d = -1;   // no match found for this indiv
                }
                if (doInbCheck)
                {
                    // An unmatched female or one at her limit is dropped; a matched female below
                    // her limit stays and is tried again after both lists are re-sorted with the
                    // pairing just made taken into account.
                    if (d < 0 || p.nPairs >= t)
                    {
                        getfemales.Remove(p);
                    }
                    if (getfemales.Count == 0)
                    {
                        return n;
                    }

                    if (pairscheme == AutoPairScheme.DynamicGV)
                    {
                        getfemales.Sort(CompareBreedGVDynamic);
                        getmales.Sort(CompareBreedGVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.DynamicGD)
                    {
                        getfemales.Sort(CompareBreedGDDynamic);
                        getmales.Sort(CompareBreedGDDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.DynamicMK)
                    {
                        getfemales.Sort(CompareMKDynamic);
                        getmales.Sort(CompareMKDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.DynamicKV)
                    {
                        getfemales.Sort(CompareKVDynamic);
                        getmales.Sort(CompareKVDynamic);
                    }
                    else if (pairscheme == AutoPairScheme.DynamicBreedValue)
                    {
                        getfemales.Sort(CompareBreedValDynamic);
                        getmales.Sort(CompareBreedValDynamic);
                    }
                }
                else if (d < 0 || p.nPairs >= t)
                {
                    // Static and Ranked schemes move to the next female only when she found no
                    // mate or reached her limit; a matched female below her limit is tried again
                    // at the same index.
                    c++;
                }
            }
            // Reached when every female has been dropped or passed over before npairs was met.
            return n;
        }

        /// <summary>
        /// Same pairing without Vx scaling: the int counts widen to double and VxMult is false, so
        /// m_VxFemale is never checked and every animal gets the fixed maxMMates or maxFMates
        /// limit.
        /// </summary>
        public int AutoPair(AutoPairScheme pairscheme,
            List<Individual> availList1, List<Individual> availList2, 
            double fLimit, int npairs, int maxMMates, double nkids, double psuccess, int maxFMates)
        {          
            return AutoPair(pairscheme, availList1, availList2, fLimit, npairs,
                    maxMMates, nkids, psuccess, maxFMates, false);
        }
        #endregion Automatic pairing service methods       
        #region Culling methods
        /// <summary>
        /// Forecasts gene diversity and gene value as if cull were removed, without culling it:
        /// results go to m_GeneDiversityTest and m_GeneValueTest, and m_KnownTest gets the weighted
        /// mean known fraction without cull. dynamic chooses the Dynamic or Current baselines, and
        /// only the dynamic form counts offspring of planned pairs. Returns false for a missing or
        /// ineligible animal, true otherwise.
        /// </summary>
        public bool TestCull(Individual cull, bool dynamic)
        {
            int c,
                d, e;
            double i, n, p, q, r;
            double s = 0;
            Individual t;
            float u, v;
            double w = 1, x = 1;
            if (dynamic)
            {
                // The Test fields first receive the baseline values, so any early return leaves
                // them describing the population unchanged.
                m_GeneDiversityTest = m_GeneDiversityDynamic;
                m_GeneValueTest = m_GeneValueDynamic;
                m_KnownTest = m_AnalKnownDynamic;
            }
            else
            {
                m_GeneDiversityTest = m_GeneDiversityCurrent;
                m_GeneValueTest = m_GeneValueCurrent;
                m_KnownTest = m_AnalKnownCurrent;
            }
            // Only a live, genetically managed animal can be tested; null, already culled or
            // unmanaged animals return false.
            if (cull == null || (cull.Culled || (!cull.GenManaged)))
            {
                return false;
            }
            n = cull.PedKnownUse;
            double y = n * n;
            // w is the animal's weight: its Size when groups are weighted, scaled by
            // Ploidy/popPloidy outside autosomal and maternal inheritance, so a group of 3 with
            // ploidy 1 in a population of ploidy 2 weighs 1.5.
            if (m_WtGroups)
                w = cull.Size;
            else
                w = 1;
            if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                w *= cull.Ploidy / (double)popPloidy;
            double z = w * n;   // living genome equivalents
            // Taking w units and z known genome equivalents out of the totals gives the mean
            // without cull: a total of 8 over 10 units, with z = 0.5 and w = 1, gives 7.5/9, about
            // 0.833.
            if (dynamic)
                m_KnownTest = (m_KnownTotalDynamic - z) / (m_NtotalDynamic - w);
            else
                m_KnownTest = (m_KnownTotalCurrent - z) / (m_Ntotal - w);
            // Founders count toward the diversity sums only when m_InclFounders is set; otherwise
            // the Test diversity values keep the baseline and true is returned.
            if (!cull.Founder || m_InclFounders)
            {
                // An animal with no analytic known genome is taken to contribute nothing, so the
                // baseline diversity stands.
                if (SkipUnknownPairs && cull.AnalyticKnown == 0) return true;
                d = cull.iMatrix; // row or column index into kinship matrix for this animal
                double aa = 0, ab = 0;
                i = q = 0;
                if (!useKnowns)
                {
                    // r rebuilds the weighted kinship sum from the stored diversity, since
                    // diversity is 1 minus that sum over the squared genome count; s does the same
                    // for gene value with the Vx-weighted total q. Example: 10 genome equivalents
                    // at diversity 0.9 give r = 0.1 * 100 = 10.
                    if (dynamic)
                    {
                        i = m_NumLivingDescendantsDynamic;
                        r = (1 - m_GeneDiversityDynamic) * i * i;
                        if (usingVx)
                        {
                            q = m_KVsumDynamic;
                            s = (1 - m_GeneValueDynamic) * q * q;
                        }
                    }
                    else
                    {
                        i = m_NumLivingDescendantsCurrent;
                        r = (1 - m_GeneDiversityCurrent) * i * i;
                        if (usingVx)
                        {
                            q = m_KVsumCurrent;
                            s = (1 - m_GeneValueCurrent) * q * q;
                        }
                    }
                    // The denominators lose cull's genome equivalents, and for gene value its
                    // Vx-weighted share.
                    i -= z;
                    if (usingVx)
                        q -= z * cull.Vx;
                }
                else
                {
                    // With known-genome accounting the self factor comes from calcKij of cull with
                    // itself and the counts from AnalyticKnown. aa and ab first hold the old
                    // squared counts to recover r and s, then are overwritten with the squared
                    // counts left after removing cull, which become the new denominators.
                    y = calcKij(geneticsAssumptions, cull, cull);
                    n = cull.AnalyticKnown;
                    z = n * w;  // known genome equivalents
                    if (dynamic)
                    {
                        aa = m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic;
                        r = (1 - m_GeneDiversityDynamic) * aa;
                        if (usingVx)
                        {
                            ab = m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic;
                            s = (1 - m_GeneValueDynamic) * ab;
                        }
                        aa = (m_NumKinshipGenomesDynamic - z) * (m_NumKinshipGenomesDynamic - z);
                        ab = (m_NumKinVGenomesDynamic - z * vxBaseline) * (m_NumKinVGenomesDynamic - z * vxBaseline);
                    }
                    else
                    {
                        aa = m_NumKinshipGenomesCurrent * m_NumKinshipGenomesCurrent;
                        r = (1 - m_GeneDiversityCurrent) * aa;
                        if (usingVx)
                        {
                            ab = m_NumKinVGenomesCurrent * m_NumKinVGenomesCurrent;
                            s = (1 - m_GeneValueCurrent) * ab;
                        }
                        aa = (m_NumKinshipGenomesCurrent - z) * (m_NumKinshipGenomesCurrent - z);
                        ab = (m_NumKinVGenomesCurrent - z * vxBaseline) * (m_NumKinVGenomesCurrent - z * vxBaseline);
                    }
                }
                // Removes cull's own term: weight squared times the self factor times the diagonal
                // entry. Continuing the example, a diagonal of 0.5 with w and y of 1 leaves r =
                // 9.5.
                r -= w * w * y * m_KinshipMatrix[d][d];
                if (usingVx)
                    s -= w * w * cull.Vx * cull.Vx * y * m_KinshipMatrix[d][d];
                // Each other living animal removes its cross term with cull twice, because the
                // kinship sum holds both (cull, t) and (t, cull). One partner at kinship 0.25 with
                // weights of 1 takes r to 9.0, and with i = 9 the forecast diversity is 1 - 9/81,
                // about 0.889.
                for (c = 0; c < m_ilActive.Count; c++)
                {
                    t = m_ilActive[c];
                    if (!t.Culled)
                    {
                        if ((e = t.iMatrix) < 0)
                        {
                            // A living animal with no matrix index aborts and returns false;
                            // m_KnownTest then already holds the new mean while the diversity
                            // fields still hold the baseline.
                            GenAbort("AnimalMissing", " ID=" + t.ID);
                            return false;
                        }
                        if (!t.Founder || m_InclFounders)
                        {
                            if (d != e)
                            {
                                if (!SkipUnknownPairs || t.AnalyticKnown != 0)
                                {
                                    p = t.PedKnownUse;
                                    // ac weights the cross term by the product of both animals'
                                    // known fractions, or by calcKij when known genomes are used.
                                    double ac = n * p;
                                    if (useKnowns)
                                    {
                                        ac = calcKij(geneticsAssumptions, t, cull);
                                    }
                                    if (m_WtGroups) x = t.Size;
                                    else x = 1;
                                    if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                                        x *= t.Ploidy / (double)popPloidy;
                                    if (d > e) u = m_KinshipMatrix[d][e];
                                    else u = m_KinshipMatrix[e][d];
                                    r -= 2 * w * x * ac * u;
                                    if (usingVx)
                                        s -= 2 * ac * w * cull.Vx * x * t.Vx * u;
                                }
                            }
                        }
                    }
                }
                // Each planned pair adds its expected offspring, ProbSuccess times NKids. cull's
                // kinship to that offspring is the average of its kinship to dam and sire,
                // weighted by hd and hs: hd = hs = 1 with kinships 0.25 and 0.125 gives 0.1875.
                if (dynamic && inheritMode == InheritanceMode.Autosomal)
                {
                    for (c = 0; c < m_plPairs.Count; c++)
                    {
                        Pair pr = m_plPairs[c];
                        if (!SkipUnknownPairs || (pr.Known != 0))
                        {
                            float ff;
                            double pp = pr.ProbSuccess * pr.NKids;
                            Individual pair_sire = pr.Sire, pair_dam = pr.Dam;
                            double hd = pair_dam.PedKnownUse, hs = pair_sire.PedKnownUse;
                            double ac = n * (hd + hs) * 0.5;
                            if (useKnowns)
                            {
                                double Kij0 = calcKij(geneticsAssumptions, pair_dam, cull),
                                       Kij1 = calcKij(geneticsAssumptions, pair_sire, cull);
                                hd = Kij0;
                                hs = Kij1;
                                ac = 0.5 * (Kij0 + Kij1);
                            }
                            // A pair whose parent weights sum to zero is skipped, which also keeps
                            // the weighted average from dividing by zero.
                            if (hd + hs > 0) // Don't go forward if there's a problem
                            {
                                int k = pair_dam.iMatrix, l = pair_sire.iMatrix;
                                if (d > k) u = m_KinshipMatrix[d][k];
                                else u = m_KinshipMatrix[k][d];
                                if (d > l) v = m_KinshipMatrix[d][l];
                                else v = m_KinshipMatrix[l][d];
                                ff = (float)((hd * u + hs * v) / (hd + hs));
                                r -= 2 * ac * w * pp * ff;
                                s -= 2 * ac * cull.Vx * w * pp * vxBaseline * ff;
                            }
                        }
                    }
                }
                // The forecast is 1 minus the reduced sum over the reduced squared count; a count
                // of zero or less gives 0 in place of the division.
                if (!useKnowns)
                {
                    if (i > 0)
                        m_GeneDiversityTest = 1 - r / (i * i);
                    else
                        m_GeneDiversityTest = 0;
                    if (q > 0)
                        m_GeneValueTest = 1 - s / (q * q);
                    else
                        m_GeneValueTest = 0;
                }
                else
                {
                    if (aa > 0)
                        m_GeneDiversityTest = 1 - r / aa;
                    else
                        m_GeneDiversityTest = 0;
                    if (ab > 0)
                        m_GeneValueTest = 1 - s / ab;
                    else
                        m_GeneValueTest = 0;
                }
            }
            return true;
        }
        /// <summary>
        /// Culls with the warning shown when the animal cannot be culled.
        /// </summary>
        public bool DoCull(Individual cull)
        {
            return DoCull(cull, true);
        }
        /// <summary>
        /// Removes cull from the living population: records it in m_ilCulls, marks it Culled,
        /// lowers the dynamic counts and weighted means, then subtracts its terms from dynamic gene
        /// diversity, the second diversity, gene value and the mean kinship of living animals. A
        /// null, already culled, unmanaged or unindexed animal returns false with nothing changed,
        /// and the warning is raised only when showWarning is true.
        /// </summary>
        public bool DoCull(Individual cull, bool showWarning)
        {
            int c,
                d, e;
            double i, n, p, q, r, s;
            double t = 0, u = 0, v = 0;
            // d is read before the checks so that a negative index is rejected along with the
            // other cases.
            d = cull == null ? -1 : cull.iMatrix;
            if (cull == null || (cull.Culled || (!cull.GenManaged)) || d < 0)
            {
                if (showWarning) GenWarning("CullUnavailable");
                return false;
            }
            Individual w;
            float x, y;
            double z, aa;
            double ab = 1, ac = 1;
            // ab weights the animal exactly as w does in TestCull.
            if (m_WtGroups)
                ab = cull.Size;
            else
                ab = 1;
            if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                ab *= cull.Ploidy / (double)popPloidy;
            m_ilCulls.Add(cull);
            cull.Culled = true;
            // The disposition record is left untouched while the population is initializing.
            if (!IsInitializing) cull.Recs.disp = Disposition.Culled;
            m_NDynamic--;
            // m_NDynamic drops by one, and so does either the individual count or the group count,
            // depending on Entity.
            if (cull.Entity == Entity.Individual)
                m_NIndividualsDynamic--;
            else
                m_NGroupsDynamic--;

            // Update population parameters
            if ((m_NtotalDynamic - ab) > 0)
            {
                // Each weighted mean loses cull's share before m_NtotalDynamic is reduced, since
                // undoing the average needs the old total: 10 units at a mean of 0.8, less a known
                // use of 0.5 at weight 1, give 7.5/9, about 0.833. With no weight left, all four
                // means are set to 0.
                m_PedKnownDynamic = (m_NtotalDynamic * m_PedKnownDynamic - cull.PedKnownUse * ab) / (m_NtotalDynamic - ab);
                m_AnalKnownDynamic = (m_NtotalDynamic * m_AnalKnownDynamic - cull.AnalyticKnown * ab) / (m_NtotalDynamic - ab);
                m_CertainDynamic = (m_CertainDynamic * m_NtotalDynamic - cull.Certain * ab) / (m_NtotalDynamic - ab);
                m_CertaintyDynamic = (m_CertaintyDynamic * m_NtotalDynamic - cull.Certainty * ab) / (m_NtotalDynamic - ab);
            }
            else
            {
                m_AnalKnownDynamic = 0;
                m_PedKnownDynamic = 0;
                m_CertainDynamic = 0;
                m_CertaintyDynamic = 0;
            }
            m_NtotalDynamic -= ab;

            // Nothing more to update if the individual has been analyzed as having no genes at REs
            if (SkipUnknownPairs && cull.AnalyticKnown == 0)
            {
                return true;
            }
            if (!cull.Founder || m_InclFounders)
            {
                // i, z, q and t keep the totals from before this cull, used below as old
                // denominators; ae is cull's weighted known genome, subtracted from each living
                // total.
                i = m_NumLivingDescendantsDynamic;
                z = m_NumLivingDescendantsDynamic2;
                q = m_NInbreedingDynamic;
                n = cull.PedKnownUse;
                r = n * n;
                double ae = n * ab;
                m_NumLivingDescendantsDynamic2 -= ae;
                m_NumLivingDescendantsDynamic -= ae;
                if (usingVx)
                {
                    t = m_KVsumDynamic;
                    m_KVsumDynamic -= ae * cull.Vx;
                }
                // Only animals whose FCurrent is above -5 enter the inbreeding mean, which is
                // undone in the same way as the means above; with none left the mean is 0.
                if (cull.FCurrent > -5)
                {
                    m_NInbreedingDynamic -= ae;
                    if (m_NInbreedingDynamic > 0)
                    {
                        m_MeanInbreedingDynamic = (m_MeanInbreedingDynamic * q - ae * cull.FCurrent) / m_NInbreedingDynamic;
                    }
                    else
                    {
                        m_MeanInbreedingDynamic = 0;
                    }
                }
                double af = 0, ag = 0, ah = 0;

                // recalculate (usingKinship) or update (!usingKinship) gene diversity among living animals
                if (useKnowns)
                {
                    // With known-genome accounting the self factor comes from calcKij and the
                    // counts from AnalyticKnown. u, aa and v start as the old weighted kinship
                    // sums for diversity, the second diversity and gene value, recovered from the
                    // stored values and the old squared counts, less cull's own term.
                    r = calcKij(geneticsAssumptions, cull, cull);
                    n = cull.AnalyticKnown;
                    ae = n * ab;
                    af = m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic;
                    m_NumKinshipGenomesDynamic -= ae;
                    u = (1 - m_GeneDiversityDynamic) * af;
                    u -= (ab * ab * r * m_KinshipMatrix[d][d]);
                    ag = m_NumKinshipGenomesDynamic2 * m_NumKinshipGenomesDynamic2;
                    m_NumKinshipGenomesDynamic2 -= ae;
                    aa = (1 - m_GeneDiversityDynamic2) * ag;
                    aa -= ab * ab * r * m_KinshipMatrix[d][d];
                    if (usingVx)
                    {
                        ah = m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic;
                        m_NumKinVGenomesDynamic -= ae * vxBaseline;
                        v = (1 - m_GeneValueDynamic) * ah;
                        v -= (ab * ab * cull.Vx * cull.Vx * r * m_KinshipMatrix[d][d]);
                    }
                }
                else
                {
                    // Without known-genome accounting the same sums are rebuilt from the old
                    // totals i and z, and from t for gene value, with a self term of ae squared
                    // times the diagonal.
                    u = (1 - m_GeneDiversityDynamic) * i * i;
                    u -= ae * ae * m_KinshipMatrix[d][d];
                    aa = (1 - m_GeneDiversityDynamic2) * z * z;
                    aa -= ae * ae * m_KinshipMatrix[d][d];
                    if (usingVx)
                    {
                        v = (1 - m_GeneValueDynamic) * t * t;
                        v -= ae * ae * cull.Vx * cull.Vx * m_KinshipMatrix[d][d];
                    }
                }
                // Each living indexed animal with a nonzero analytic known part has its mean
                // kinship recomputed, founders included. A negative index aborts and returns false
                // after cull has already been recorded as culled.
                for (c = 0; c < m_ilActive.Count; c++)
                {
                    w = m_ilActive[c];
                    if (!w.Culled)
                    {
                        if ((e = w.iMatrix) < 0)
                        {
                            GenAbort("AnimalMissing", " ID=" + w.ID);
                            return false;
                        }
                        if (w.AnalyticKnown != 0)
                        {
                            p = w.PedKnownUse;
                            s = n * p;
                            if (useKnowns)
                            {
                                s = calcKij(geneticsAssumptions, w, cull);
                            }
                            if (d > e)
                            {
                                x = m_KinshipMatrix[d][e];
                            }
                            else
                            {
                                x = m_KinshipMatrix[e][d];
                            }
                            if (!useKnowns)
                            {
                                // Mean kinship is a weighted sum over the total, so removing cull
                                // gives (MK * old total - ae * kinship) / new total: MK 0.2 over
                                // 10, with ae 1 and kinship 0.3, gives 1.7/9, about 0.189. An
                                // empty population sets -1, and FOKEDynamic becomes 4 times the
                                // new MK times the new total.
                                if (m_NumLivingDescendantsDynamic > 0)

                                    w.MKDynamic = (w.MKDynamic * i - ae * x) / m_NumLivingDescendantsDynamic;
                                else
                                    w.MKDynamic = -1;
                                if (usingVx && m_KVsumDynamic > 0)
                                {
                                    w.KVDynamic = (w.KVDynamic * t - ae * cull.Vx * x) / m_KVsumDynamic;
                                }
                                else
                                    w.KVDynamic = -1;
                                w.FOKEDynamic = 4 * w.MKDynamic * m_NumLivingDescendantsDynamic;
                            }
                            else
                            {
                                // With known genomes each animal's own stored kinship sum from
                                // GetSumKinKnown serves as the old denominator, and the reduced
                                // sum is written back through SetSumKinKnown; the KV sums are
                                // handled the same way.
                                if (af - ae > 0)
                                {
                                    af = w.GetSumKinKnown(probAssumptions);
                                    w.MKDynamic = (w.MKDynamic * af - ae * x) / (af - ae);
                                    w.SetSumKinKnown(probAssumptions, af - ae);
                                }
                                else
                                    w.MKDynamic = -1;
                                if (usingVx && ah - ae * cull.Vx > 0)
                                {
                                    ah = w.GetSumKVKnown(probAssumptions);
                                    w.KVDynamic = (w.KVDynamic * ah - ae * cull.Vx * x) / (ah - ae * cull.Vx);
                                    w.SetSumKVKnown(probAssumptions, ah - ae * cull.Vx);
                                }
                                else
                                    w.KVDynamic = -1;
                                w.FOKEDynamic = 4 * w.MKDynamic * m_NumKinshipGenomesDynamic;
                            }
                            // Cross terms with cull are removed twice from the diversity sums, and
                            // from gene value when Vx is used, but only for animals that count
                            // toward diversity and never for cull itself.
                            if (!w.Founder || m_InclFounders)
                            {
                                if (d != e)
                                {
                                    if (m_WtGroups) ac = w.Size;
                                    else ac = 1;
                                    if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                                        ac *= w.Ploidy / (double)popPloidy;
                                    u -= 2 * ac * ab * s * x;
                                    aa -= 2 * ac * ab * s * x;
                                    if (usingVx)
                                        v -= 2 * ab * cull.Vx * ac * s * w.Vx * x;
                                }
                            }
                        }
                    }
                }
                // In autosomal populations the planned pairs lower the sums by cull's kinship to
                // their expected offspring, weighted as in TestCull.
                if (inheritMode == InheritanceMode.Autosomal)
                {
                    for (c = 0; c < m_plPairs.Count; c++)
                    {
                        Pair pr = m_plPairs[c];
                        if (!SkipUnknownPairs || (pr.Known != 0))
                        {
                            float ff;
                            double pp = pr.ProbSuccess * pr.NKids;
                            Individual pair_sire = pr.Sire, pair_dam = pr.Dam;
                            double hd = pair_dam.PedKnownUse, hs = pair_sire.PedKnownUse;
                            s = n * (hd + hs) * 0.5;  // Kij is the avg of the kinships of cull to dam and cull to sire
                            if (useKnowns)
                            {
                                double Kij0 = calcKij(geneticsAssumptions, pair_dam, cull),
                                       Kij1 = calcKij(geneticsAssumptions, pair_sire, cull);
                                hd = Kij0;
                                hs = Kij1;
                                s = 0.5 * (Kij0 + Kij1);
                            }
                            if (hd + hs > 0)
                            // go forward if the sum of the ultimate genome equiv of the parents is >0
                            {
                                int k = pair_dam.iMatrix, l = pair_sire.iMatrix;
                                if (d > k) x = m_KinshipMatrix[d][k];
                                else x = m_KinshipMatrix[k][d];
                                if (d > l) y = m_KinshipMatrix[d][l];
                                else y = m_KinshipMatrix[l][d];
                                ff = (float)((hd * x + hs * y) / (hd + hs));
                                u -= 2 * s * ab * pp * ff;
                                if (usingVx)
                                    v -= 2 * s * ab * cull.Vx * vxBaseline * ff * pp;
                            }
                        }
                    }
                }
                // wt keeps the diversity from before this cull so the change can be stored on
                // cull.
                double wt = m_GeneDiversityDynamic;
                if (!useKnowns)
                {
                    if (m_NumLivingDescendantsDynamic > 0)
                    {
                        m_GeneDiversityDynamic = 1 - u / (m_NumLivingDescendantsDynamic * m_NumLivingDescendantsDynamic);
                    }
                    else m_GeneDiversityDynamic = 0;
                    if (m_NumLivingDescendantsDynamic2 > 0)
                    {
                        m_GeneDiversityDynamic2 = 1 - aa / (m_NumLivingDescendantsDynamic2 * m_NumLivingDescendantsDynamic2);
                    }
                    else m_GeneDiversityDynamic2 = 0;
                    if (usingVx && m_KVsumDynamic > 0)
                    {
                        m_GeneValueDynamic = 1 - v / (m_KVsumDynamic * m_KVsumDynamic);
                    }
                    else
                        m_GeneValueDynamic = 0;
                }
                else
                {
                    if (m_NumKinshipGenomesDynamic > 0)
                    {
                        m_GeneDiversityDynamic = 1 - u / (m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic);
                    }
                    else m_GeneDiversityDynamic = 0;
                    if (m_NumKinshipGenomesDynamic2 > 0)
                    {
                        m_GeneDiversityDynamic2 = 1 - aa / (m_NumKinshipGenomesDynamic2 * m_NumKinshipGenomesDynamic2);
                    }
                    else m_GeneDiversityDynamic2 = 0;
                    if (usingVx && m_NumKinVGenomesDynamic > 0)
                    {
                        m_GeneValueDynamic = 1 - v / (m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic);
                    }
                    else
                        m_GeneValueDynamic = 0;
                }
                cull.CullGDyn = m_GeneDiversityDynamic;
                cull.CullDeltaGDyn = m_GeneDiversityDynamic - wt;
                // With the new totals and mean kinships in place, the dependent calculations, the
                // MK ranks, and the KV ranks when Vx is in use, are refreshed.
                KWDynamicCalcs();
                rankMK(true, true);
                if (usingVx) rankKV(true, true);
            }
            return true;
        }

        /// <summary>
        /// Passes true as the second argument, as the one-argument DoCull does.
        /// </summary>
        public bool UnCull(Individual cull)
        {
            return UnCull(cull, true);
        }
        #endregion Culling methods
    }

}
