/*
 * Evaluates and reverses breeding pairs in a managed population, and supplies the comparison
 * functions used to rank its individuals. TestSoloParent estimates what gene diversity and gene
 * value would become if one parent bred with an unknown mate; it writes only the m_KnownTest,
 * m_GeneDiversityTest and m_GeneValueTest fields. UnPair removes an established pair. It drops the
 * mate records, backs the pair's expected offspring out of the dynamic totals, and subtracts their
 * kinship terms against active individuals, other pairs and the pair itself. It then recomputes
 * dynamic diversity, re-ranks, and removes the pair from m_plPairs. Both read m_KinshipMatrix
 * through each individual's iMatrix, always indexing with the larger index first, and choose
 * pedigree-based or genome-count totals by useKnowns.
 */
namespace Genetics
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using PMxCoreData;

    /// <summary>
    /// Class <c>Population</c> holds a group under mangement, with all their associated
    /// genetic and breeding data.
    /// </summary>
    public partial class Population
    {
        /// <summary>
        /// See TestPair but this takes a single parent, sex of offspring unknown.
        /// </summary>
        /// <param name="mom"></param>
        /// <param name="dynamic"></param>
        /// <returns></returns>
        public bool TestSoloParent(Individual mom, bool dynamic)
        {
            // A negative iMatrix means the individual has no row in the kinship matrix, so no
            // kinship terms can be read and the test is abandoned before any field is written.
            if (mom.iMatrix < 0)
            {
                GenWarning("ParentMissing");
                return false;
            }

            /// Code is analogous to TestPair, see further comments there.
            int im_common = mom.iMatrix;
            double mKnown, nkids, am, mPedKnown, LocMKVal, NewRange, m_KV, h, v, weight, F_OC;
            double m_Know = mom.AnalyticKnown;

            // Running mean of known fraction with the candidate added as half an individual. For
            // example, m_Know 0.8, known total 40 and N 50 give (0.4 + 40) / 50.5 ≈ 0.80.
            m_KnownTest = (m_Know * 0.5 + (dynamic ? m_KnownTotalDynamic : m_KnownTotalCurrent)) / ((double)((dynamic ? m_NtotalDynamic : m_Ntotal)) + 0.5);

            // Halved because an offspring carries half of this parent's genome; nkids is fixed at
            // one expected offspring for the solo case.
            mKnown = m_Know / 2d;
            nkids = 1d;

            // Leaving here keeps the previous m_GeneDiversityTest and m_GeneValueTest values,
            // although m_KnownTest has already been updated above.
            if (mKnown == 0d) return false;

            // h and v are rebuilt from the current diversity by inverting GD = 1 - h / A². For
            // example, A = 10 and GD = 0.9 give h = 0.1 × 100 = 10. am and m_KV are the totals
            // after adding the new offspring.
            if (!useKnowns)
            {
                if (dynamic)
                {
                    am = m_NumLivingDescendantsDynamic + nkids * mKnown;
                    m_KV = m_KVsumDynamic + nkids * mKnown * vxBaseline;
                    h = (1 - m_GeneDiversityDynamic) * m_NumLivingDescendantsDynamic * m_NumLivingDescendantsDynamic;
                    v = (1 - m_GeneValueDynamic) * m_KVsumDynamic * m_KVsumDynamic;
                }
                else
                {
                    am = m_NumLivingDescendantsCurrent + nkids * mKnown;
                    m_KV = m_KVsumCurrent + nkids * mKnown * vxBaseline;
                    h = (1 - m_GeneDiversityCurrent) * m_NumLivingDescendantsCurrent * m_NumLivingDescendantsCurrent;
                    v = (1 - m_GeneValueCurrent) * m_KVsumCurrent * m_KVsumCurrent;
                }
            }
            else
            {   /// base the test on genome counts
                if (dynamic)
                {
                    am = m_NumKinshipGenomesDynamic + nkids * mKnown;
                    m_KV = m_NumKinVGenomesDynamic + nkids * mKnown * vxBaseline;
                    h = (1 - m_GeneDiversityDynamic) * m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic;
                    v = (1 - m_GeneValueDynamic) * m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic;
                }
                else
                {
                    am = m_NumKinshipGenomesCurrent + nkids * mKnown;
                    m_KV = m_NumKinVGenomesCurrent + nkids * mKnown * vxBaseline;
                    h = (1 - m_GeneDiversityCurrent) * m_NumKinshipGenomesCurrent * m_NumKinshipGenomesCurrent;
                    v = (1 - m_GeneValueCurrent) * m_NumKinVGenomesCurrent * m_NumKinVGenomesCurrent;
                }
            }
            // Adds the cross terms between the hypothetical offspring and every active, non-culled
            // individual with a nonzero known fraction.
            for (int i = 0; i < m_ilActive.Count; i++)
            {   /// identify whether this individual is related to anyone already active

                int im_active;
                Individual ind2 = m_ilActive[i];

                if (ind2.Culled) continue;
 
                /// Just note that search for relations only needs to consider "active" individuals
                /// which must be a subset of all known individuals.
                
                im_active = ind2.iMatrix;
                if (im_active < 0)
                {
                    // An active individual without a matrix row is treated as a hard error, not a
                    // warning, and stops the test with false.
                    GenAbort( "AnimalMissing"," ID=" + ind2.ID);
                    return false;
                }
                if (ind2.AnalyticKnown == 0d) continue;
                // Founders contribute no cross terms unless m_InclFounders is set.
                if (ind2.Founder && (!m_InclFounders))
                {
                    continue;
                }
                // The matrix is read with the larger index as the row, so indexes 7 and 3 always
                // read [7][3], whichever individual holds which.
                if (im_active > im_common)
                {
                    F_OC = (double)m_KinshipMatrix[im_active][im_common];
                }
                else
                {
                    F_OC = (double)m_KinshipMatrix[im_common][im_active];
                }

                if (!useKnowns)
                {
                    mPedKnown = ind2.PedKnownUse;
                    weight = mKnown * mPedKnown;
                }
                else
                {
                    // In genome-count mode m_Know is overwritten here with the kinship-known value
                    // between mom and this individual, and later steps read that updated m_Know.
                    m_Know = calcKij(geneticsAssumptions, mom, ind2); 
                    weight = 0.5 * m_Know; 
                }
                if (m_Know > 0)
                {
                    // The multiply and divide by m_Know cancel, so this is F_OC rounded to float
                    // precision; the guard only avoids dividing by zero.
                    LocMKVal = (float)(m_Know * F_OC / m_Know);
                }
                else
                {
                    LocMKVal = 0f;
                }
                // Each cross term is weighted by the known fraction of both parties; v
                // additionally scales by this individual's Vx.
                NewRange = weight * LocMKVal;
                h = h + NewRange;
                v = v + vxBaseline * ind2.Vx * NewRange;
            }

            /// Now check pairings among activated entities
            if (dynamic)
            {
                // Existing pairs are counted only in dynamic mode, because their planned offspring
                // exist only in the dynamic totals.
                for (int j = 0; j < m_plPairs.Count; j++)
                {
                    int im_damj, im_sirej;
                    Pair oldPair = m_plPairs [j];

                    im_damj = oldPair.Dam.iMatrix;
                    if (im_damj < 0)
                    {
                        GenAbort("PairDamMissing");
                        return false;
                    }
                    im_sirej = oldPair.Sire.iMatrix;
                    if (im_sirej < 0)
                    {
                        GenAbort("PairSireMissing");
                        return false;
                    }

                    // With SkipUnknownPairs on, pairs whose Known is zero add nothing to h or v.
                    if (SkipUnknownPairs && oldPair.Known == 0d) continue;  // no use in considering a pair not supporting breeding choices

                    if (im_damj > im_common)
                        F_OC = (double)m_KinshipMatrix[im_damj][im_common];
                    else
                        F_OC = (double)m_KinshipMatrix[im_common][im_damj];

                    if (im_sirej > im_common)
                        LocMKVal = (double)m_KinshipMatrix[im_sirej][im_common];
                    else
                        LocMKVal = (double)m_KinshipMatrix[im_common][im_sirej];

                    mPedKnown = oldPair.Dam.PedKnownUse;
                    // nkids is reused here to hold the sire's PedKnownUse and is reassigned before
                    // the self term below.
                    nkids = oldPair.Sire.PedKnownUse;
                    double xj = m_Know * mPedKnown;
                    double xm = m_Know * nkids;
                    if (useKnowns)
                    {
                        xj = calcKij(geneticsAssumptions, oldPair.Dam, mom);
                        xm = calcKij(geneticsAssumptions, oldPair.Sire, mom);
                        m_Know = 0.5 * (xj + xm);          // to do fair mean kinship calc, only average 2 factors of 0.5
                    }
                    if (xj + xm > 0)
                    {
                        // Known-weighted mean of kinship to the pair's dam and sire. For example,
                        // xj 0.6, xm 0.2, F_OC 0.1 and sire kinship 0.3 give (0.06 + 0.06) / 0.8 =
                        // 0.15.
                        LocMKVal = (float)((xj * F_OC + xm * LocMKVal) / (xj + xm));
                    }
                    else
                    {
                        LocMKVal = 0f;
                    }
                    // Scaled by the pair's expected successful offspring (NKids × ProbSuccess) and
                    // by the candidate's current m_Know.
                    NewRange = LocMKVal * oldPair.NKids * oldPair.ProbSuccess * m_Know;
                    h += NewRange;
                    v += vxBaseline * vxBaseline * NewRange;
                }
            }
            // Self term for the offspring's own kinship: calcKij of mom with herself in
            // genome-count mode, or the square of m_Know otherwise.
            if (useKnowns)
            {
                nkids = calcKij(geneticsAssumptions, mom, mom);
            }
            else
            {
                nkids = m_Know * m_Know;
            }
            if (m_Know > 0)
            {
                LocMKVal = (float)1;
                // Kinship with oneself is taken as 1, and the 0.25 reflects one parent's half
                // genome squared.
                NewRange = 0.25 * nkids * LocMKVal;     // account for pairing with oneself
                h += NewRange;
                v += vxBaseline * vxBaseline * NewRange;
            }

            /// Finally, we can adjust diversity calculated for those remaining
            if (am > 0)
            {
                // Diversity is one minus the accumulated kinship sum over the squared total. For
                // example, h = 2 and am = 10 give 0.98; an empty total reports 0.
                m_GeneDiversityTest = 1d - h / (am * am);  // for next pair test
            }
            else
            {
                m_GeneDiversityTest = 0d;
            }

            // Gene value follows the same formula using the Vx-weighted sum v and total m_KV.
            if (m_KV > 0)
            {
                m_GeneValueTest = 1d - v / (m_KV * m_KV);
            }
            else
            {
                m_GeneValueTest = 0d;
            }

            // True only reports that the estimate was made; the results are read from the m_*Test
            // fields.
            return true;
        }

        /// <summary>
        /// Try a pairing, so return target metrics for either single animal or a mating pair
        /// </summary>
        /// <param name="dad"></param>
        /// <param name="mom"></param>
        /// <returns></returns>
        public double TestPair(Individual dad, Individual mom)
        {
            // Convenience overload passing 1 for both numeric arguments and false for useFadj.
            return TestPair(dad, mom, 1d, 1d, false);
        }
        public double TestPair(Individual dad, Individual mom, bool useFadj)
        {
            // Same defaults as above, but forwards the caller's useFadj flag.
            return TestPair(dad, mom, 1d, 1d, useFadj);
        }

        /// <summary>
        /// Undoes only the mate bookkeeping of a pair. Running totals, diversity, rankings and
        /// m_plPairs are left untouched, so it suits only throwaway tests.
        /// </summary>
        public bool dePair(Pair tpair)   // similar, minimal cleanup for testing only
        {
            Individual dad = tpair.Sire;
            Individual mom = tpair.Dam;
            // Both counts drop even when no matching mate record is found below.
            mom.nPairs--;
            dad.nPairs--;
            // mates and offspring are parallel lists, so the same index is removed from both to
            // keep them aligned; only the first matching mate is removed.
            int rMates = mom.Recs.mates.Count;
           for (int i = 0; i < rMates; i++)
            {
                if (mom.Recs.mates[i].ID == dad.ID)
                {
                    mom.Recs.mates.RemoveAt(i);
                    mom.Recs.offspring.RemoveAt(i);
                    // no longer in pair
                    mom.Recs.breedRec = BreedRecommend.UnBreed;
                    break;
                }
            }
            rMates = dad.Recs.mates.Count;
            for (int i = 0; i < rMates; i++)
            {
                if (dad.Recs.mates[i].ID == mom.ID)
                {
                    dad.Recs.mates.RemoveAt(i);
                    dad.Recs.offspring.RemoveAt(i);
                    // no longer in pair
                    dad.Recs.breedRec = BreedRecommend.UnBreed;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Remove the effect of an established pair, useful for evaluating changes.
        /// </summary>
        /// <param name="tpair"></param>
        /// <returns></returns>
        public bool UnPair(Pair tpair)
        {
            // Reverses everything a pair contributed to the dynamic state. Totals are backed out
            // first, then h and v are rebuilt from the old diversity and have each kind of kinship
            // term subtracted, and finally diversity, rankings and the pair list are refreshed.
            int im_dum, im_s;
            double DamKnown, SireKnown, mKnown, nkids, newRange, lKnownSq, KVDadDam, KDadDam,
            KMomDam, KDadSire, KMomSire, delSumK, LocMKVal;
            double h = 0d;
            double v = 0d;

            Individual dad = tpair.Sire;
            Individual mom = tpair.Dam;
            // Pair counts and mate records change before the membership and matrix checks, so they
            // stay changed even when this method returns false.
            mom.nPairs--;
            dad.nPairs--;
            int rMates = mom.Recs.mates.Count;
/// update recs
            for (int i = 0; i < rMates; i++)
            {
                if (mom.Recs.mates[i].ID == dad.ID)
                {
                    mom.Recs.mates.RemoveAt(i);
                    mom.Recs.offspring.RemoveAt(i);
                    // no longer in pair
                    mom.Recs.breedRec = BreedRecommend.UnBreed;
                    break;
                }
            }
            rMates = dad.Recs.mates.Count;
            for (int i = 0; i < rMates; i++)
            {
                if (dad.Recs.mates[i].ID == mom.ID)
                {
                    dad.Recs.mates.RemoveAt(i);
                    dad.Recs.offspring.RemoveAt(i);
                    // no longer in pair
                    dad.Recs.breedRec = BreedRecommend.UnBreed;
                    break;
                }
            }

            // Membership is checked by reference equality unless Pair overrides Equals.
            if (!m_plPairs.Contains(tpair))
            {  // nothing to change tho it should exist just now
                GenWarning("PairMissing");
                return false;
            }

            im_dum = mom.iMatrix;
            if (im_dum < 0)
            {
                GenWarning("PairDamMissing");
                return false;
            }
            im_s = dad.iMatrix;
            if (im_s < 0)
            {
                GenWarning("PairSireMissing");
                return false;
            }

            // Known is stored pre-scaled by success probability, so dividing restores the
            // per-offspring known fraction. A ProbSuccess of zero skips the division, and that
            // case leaves early at the no-impact check below, before these values feed the
            // kinship totals.
            mKnown = tpair.Known;
            if (tpair.ProbSuccess > 0d) mKnown /= tpair.ProbSuccess;
            // Expected surviving offspring. For example, ProbSuccess 0.5 and NKids 4 give nkids =
            // 2, and every total below is reduced by that amount.
            nkids = tpair.ProbSuccess * tpair.NKids;

            DamKnown = mom.PedKnownUse;
            SireKnown = dad.PedKnownUse;
            lKnownSq = mKnown * mKnown;
            newRange = ((DamKnown + SireKnown) * 0.5 * nkids);

            // Removes a weighted contribution from a running mean using (N × mean − removed) / (N
            // − n). For example, N 20, mean 0.9 and removed 1.0 with n 2 give (18 − 1) / 18 ≈
            // 0.944.
            m_PedKnownDynamic = (m_NtotalDynamic * m_PedKnownDynamic - newRange) / (m_NtotalDynamic - nkids);

            // In genome-count mode the self-kinship weight becomes the average over the pair's
            // genome combinations: a quarter of mom-mom, dad-dad and twice mom-dad.
            if (useKnowns)
            {
                DamKnown = calcKij(geneticsAssumptions, mom, mom);
                SireKnown = calcKij(geneticsAssumptions, dad, dad);
                lKnownSq = 0.25 * (DamKnown + SireKnown + 2d * calcKij(geneticsAssumptions, mom, dad));
            }

            KVDadDam = ((dad.Certainty + mom.Certainty) * 0.5);
            // m_NtotalDynamic is decremented last, because each mean above needs the old total to
            // recover its sum.
            m_NDynamic = m_NDynamic - nkids;
            m_NIndividualsDynamic = m_NIndividualsDynamic - nkids;
            m_AnalKnownDynamic = (m_NtotalDynamic * m_AnalKnownDynamic - mKnown * nkids) / (m_NtotalDynamic - nkids);
            // Each removed offspring counts as one certain unit, hence nkids alone in the
            // numerator.
            m_CertainDynamic = (m_CertainDynamic * m_NtotalDynamic - nkids) / (m_NtotalDynamic - nkids);
            m_CertaintyDynamic = (m_CertaintyDynamic * m_NtotalDynamic - KVDadDam * nkids) / (m_NtotalDynamic - nkids);
            m_NtotalDynamic = m_NtotalDynamic - nkids;
            // A pair with no success probability, or an unknown pair being skipped, added no
            // kinship terms, so only list removal is needed; the totals above have already been
            // adjusted.
            if (tpair.ProbSuccess <= 0d ||
                (SkipUnknownPairs && tpair.Known == 0d))
            {  // no impact
                if (m_plPairs.Remove(tpair)) return true;
                GenWarning("PairMissing");
                return false;    
            }
            // Old totals are kept because individual means and the rebuilt h and v need the
            // pre-removal sums.
            double meanDyn = m_NumLivingDescendantsDynamic;
            double KVOld = m_KVsumDynamic;
            m_NumLivingDescendantsDynamic = m_NumLivingDescendantsDynamic - mKnown * nkids;
            m_KVsumDynamic = m_KVsumDynamic - mKnown * vxBaseline * nkids;
            // When no descendants remain, -1 marks the mean inbreeding as undefined.
            if (m_NumLivingDescendantsDynamic > 0)
                m_MeanInbreedingDynamic = (m_MeanInbreedingDynamic * meanDyn - mKnown * nkids * tpair.F) / m_NumLivingDescendantsDynamic;
            else
                m_MeanInbreedingDynamic = -1;
            double oldKinSq = 0;
            double oldKVSq = 0;
            // Genome-count mode rebuilds h and v from the genome totals and moves meanDyn and
            // KVOld to those totals for the per-individual updates.
            if (useKnowns)
            {
                oldKinSq = m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic;
                oldKVSq = m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic;
                meanDyn = m_NumKinshipGenomesDynamic;
                KVOld = m_NumKinVGenomesDynamic;
                m_NumKinshipGenomesDynamic = m_NumKinshipGenomesDynamic - mKnown * nkids;
                m_NumKinVGenomesDynamic = m_NumKinVGenomesDynamic - mKnown * vxBaseline * nkids;
                h = (1 - m_GeneDiversityDynamic) * oldKinSq;
                v = (1 - m_GeneValueDynamic) * oldKVSq;
            }
            else
            {
                v = (1 - m_GeneValueDynamic) * KVOld * KVOld;
                h = (1 - m_GeneDiversityDynamic) * meanDyn * meanDyn;
            }

            /// update values for active animals
            for (int k = 0; k < m_ilActive.Count; k++)
            {
                int im_d;
                // Each active individual loses its kinship to the removed offspring, both in its
                // own MK and KV and in the population sums h and v.
                Individual ind3 = m_ilActive[k];

                if (ind3.Culled) continue;
                im_d = ind3.iMatrix;

                if (im_d < 0)
                {
                    GenAbort("AnimalMissing"," ID="+ind3.ID);
                    return false;
                }
                if (ind3.AnalyticKnown == 0d) continue;
                // newRange is the known weight linking this individual to the pair's offspring,
                // and the branches use different definitions of it.
                if (useKnowns)
                {
                    DamKnown = calcKij(geneticsAssumptions, mom, ind3);
                    SireKnown = calcKij(geneticsAssumptions, dad, ind3);
                    newRange = 0.5 * (DamKnown + SireKnown);
                }
                else
                {
                    newRange = mKnown * ind3.PedKnownUse;
                }

                // Kinship to the sire goes into LocMKVal and kinship to the dam into KVDadDam,
                // which is reused here as a temporary.
                if (im_d > im_s)
                    LocMKVal = (float)m_KinshipMatrix[im_d][im_s];
                else
                    LocMKVal = (float)m_KinshipMatrix[im_s][im_d];
                if (im_d > im_dum)
                    KVDadDam = (float)m_KinshipMatrix[im_d][im_dum];
                else
                    KVDadDam = (float)m_KinshipMatrix[im_dum][im_d];
                if ((DamKnown + SireKnown) > 0)
                {
                    // Known-weighted mean of kinship to dam and sire; zero weight gives 0.
                    LocMKVal = (float)((DamKnown * KVDadDam + SireKnown * LocMKVal) / (DamKnown + SireKnown));
                }
                else
                {
                    LocMKVal = 0f;
                }
/// back off mean inbreeding in MK space
                if (!useKnowns)
                {
                    // Pedigree mode reverses the individual's running mean kinship over the old
                    // total meanDyn. FOKE is 4 × MK × total, and MK -1 with FOKE -10 mark an empty
                    // population.
                    if (m_NumLivingDescendantsDynamic > 0)
                    {
                        ind3.MKDynamic = ((ind3.MKDynamic * meanDyn) - mKnown * LocMKVal * nkids) /
                                          m_NumLivingDescendantsDynamic;
                        ind3.FOKEDynamic = 4d * ind3.MKDynamic * m_NumLivingDescendantsDynamic;
                    }
                    else
                    {
                        ind3.MKDynamic = -1d;
                        ind3.FOKEDynamic = -10d;
                    }
                    // KV is rescaled only when Vx is in use and the KV total stays positive;
                    // otherwise -1 marks it undefined.
                    if (usingVx && (m_KVsumDynamic > 0))
                    {
                        ind3.KVDynamic =
                          (ind3.KVDynamic * KVOld - mKnown * vxBaseline * LocMKVal * nkids) / m_KVsumDynamic;
                    }
                    else
                    {
                        ind3.KVDynamic = -1d;
                    }
                }
                else
                {
                    // DamKnown and SireKnown now hold this individual's kinship and KV known sums,
                    // which are reduced and stored back.
                    DamKnown = ind3.GetSumKinKnown(probAssumptions);
                    SireKnown = ind3.GetSumKVKnown(probAssumptions);
                    // If removal would leave no known weight, the individual's MK is marked -1
                    // rather than divided by zero or a negative.
                    if ((DamKnown - newRange * nkids) > 0)
                    {
                        ind3.MKDynamic = ((ind3.MKDynamic * DamKnown) - newRange * LocMKVal * nkids) /
                                          (DamKnown - newRange * nkids);
                        ind3.SetSumKinKnown(probAssumptions, DamKnown - newRange * nkids);
                        ind3.FOKEDynamic = 4d * ind3.MKDynamic * m_NumKinshipGenomesDynamic;
                    }
                    else
                    {
                        ind3.MKDynamic = -1d;
                        ind3.FOKEDynamic = -10d;
                    }
                    if (SireKnown - newRange * vxBaseline * nkids > 0)
                    {
                        ind3.KVDynamic =
                          (ind3.KVDynamic * SireKnown - newRange * vxBaseline * LocMKVal * nkids) /
                          (SireKnown - newRange * vxBaseline * nkids);
                        ind3.SetSumKVKnown(probAssumptions, SireKnown - newRange * vxBaseline * nkids);
                    }
                    else
                    {
                        ind3.KVDynamic = -1d;
                    }
                }

                // The factor 2 covers both orderings of each pair of individuals in the symmetric
                // kinship sum; founders are excluded unless InclFounders is set.
                if (!(ind3.Founder && (!InclFounders)))
                {
                    h -= 2d * newRange * LocMKVal * nkids;
                    if (usingVx)
                    {
                        v -= 2d * newRange * vxBaseline * ind3.Vx * LocMKVal * nkids;
                    }
                }
            }

            /// also fix up other pairs
            for (int i0 = 0; i0 < m_plPairs.Count; i0++)
            {
                int im_damdad, im_dsire;
                Pair ipair = m_plPairs[i0];

                // The pair being removed is skipped here; its own terms are subtracted after this
                // loop.
                if (ipair == tpair) continue;

                im_damdad = ipair.Dam.iMatrix;
                if (im_damdad < 0)
                {
                    GenAbort("PairDamMissing");
                    return false;
                }
                im_dsire = ipair.Sire.iMatrix;
                if (im_dsire < 0)
                {
                    GenAbort("PairSireMissing");
                    return false;
                }

                if (SkipUnknownPairs && ipair.Known == 0d) continue;  // no use in considering a pair not supporting breeding choices

                double damPed = ipair.Dam.PedKnownUse;
                double sirePed = ipair.Sire.PedKnownUse;
                // Four weights, one for each parent-to-parent combination between the removed pair
                // and this pair; genome-count mode replaces them with calcKij values.
                newRange = 0.5 * (damPed + sirePed) * mKnown;
                double pk1 = DamKnown * damPed;
                double pk2 = DamKnown * sirePed;
                double pk3 = SireKnown * damPed;
                double pk4 = SireKnown * sirePed;

                if (useKnowns)
                {
                    pk1 = calcKij(geneticsAssumptions, mom, ipair.Dam);
                    pk2 = calcKij(geneticsAssumptions, mom, ipair.Sire);
                    pk3 = calcKij(geneticsAssumptions, dad, ipair.Dam);
                    pk4 = calcKij(geneticsAssumptions, dad, ipair.Sire);
                    DamKnown = 0.5 * (pk1 + pk2);
                    SireKnown = 0.5 * (pk3 + pk4);
                    newRange = (DamKnown + SireKnown) * 0.5;
                }
                // The four kinships read are dam-dam, sire-dam, dam-sire and sire-sire, each with
                // the larger matrix index first.
                if (im_damdad > im_dum)
                    LocMKVal = (float)m_KinshipMatrix[im_damdad][im_dum];
                else
                    LocMKVal = (float)m_KinshipMatrix[im_dum][im_damdad];
                if (im_s > im_damdad)
                    KDadDam = (float)m_KinshipMatrix[im_s][im_damdad];
                else
                    KDadDam = (float)m_KinshipMatrix[im_damdad][im_s];
                if (im_dsire > im_dum)
                    KMomSire = (float)m_KinshipMatrix[im_dsire][im_dum];
                else
                    KMomSire = (float)m_KinshipMatrix[im_dum][im_dsire];
                if (im_s > im_dsire)
                    KDadSire = (float)m_KinshipMatrix[im_s][im_dsire];
                else
                    KDadSire = (float)m_KinshipMatrix[im_dsire][im_s];
                if (pk1 + pk3 + pk2 + pk4 > 0)
                {
                    // Known-weighted mean of the four cross kinships; all-zero weights give 0.
                    LocMKVal = (float)((pk1 * LocMKVal + pk3 * KDadDam + pk2 * KMomSire + pk4 * KDadSire) / 
                                       (pk1 + pk3 + pk2 + pk4));

                }
                else
                {
                    LocMKVal = (float)0;
                }
                // Subtracts the cross term weighted by both pairs' expected offspring, doubled for
                // symmetry.
                h = h - 2d * newRange * LocMKVal * nkids * ipair.NKids * ipair.ProbSuccess;
                if (usingVx)
                {
                    v = v - 2d * newRange * vxBaseline * vxBaseline * LocMKVal * nkids * ipair.NKids * ipair.ProbSuccess;
                }
            }

            /// finally fixup the new pair itself
            if (im_s > im_dum)
                LocMKVal = (float)m_KinshipMatrix[im_s][im_dum];
            else
                LocMKVal = (float)m_KinshipMatrix[im_dum][im_s];
            // delSumK holds the kinship between the removed pair's sire and dam.
            delSumK = LocMKVal;
            KMomDam = DamKnown * SireKnown;
            double momSq = DamKnown * DamKnown;
            double dadSq = SireKnown * SireKnown;
            if (useKnowns)
            {
                momSq = calcKij(geneticsAssumptions, mom, mom);
                dadSq = calcKij(geneticsAssumptions, dad, dad);
                KMomDam = calcKij(geneticsAssumptions, mom, dad);
            }
            // sumK is the total weight of the parental combinations; zero skips both removals
            // below.
            double sumK = momSq + dadSq + 2d * KMomDam;

            // Full siblings within the pair need NKids − 1 partner terms each. For example, NKids
            // 3 gives 2; a single offspring has none.
            if ((tpair.NKids > 1) && (sumK > 0))
            {
                // Diagonal entries give each parent's self-kinship, mixed with the sire-dam
                // kinship by the parental weights.
                LocMKVal = (float)((dadSq * m_KinshipMatrix[im_s][im_s] + momSq * m_KinshipMatrix[im_dum][im_dum] +
                                    2d * KMomDam * delSumK) / sumK);
                h -= lKnownSq * LocMKVal * nkids * tpair.ProbSuccess * (tpair.NKids - 1);   // remove the no longer included 
                if (usingVx)
                {
                    v -= lKnownSq * vxBaseline * vxBaseline * LocMKVal * nkids * tpair.ProbSuccess * (tpair.NKids - 1);   // remove the no longer included 
                }
            }

            if (sumK > 0)
            {
                // Self term for each removed offspring, treating each parent's own contribution
                // with kinship 1.
                LocMKVal = (float)((momSq + dadSq + 2d * KMomDam * delSumK) / sumK);
                h -= lKnownSq * LocMKVal * nkids * tpair.ProbSuccess;   // remove the no longer included 
                if (usingVx)
                {
                    v -= lKnownSq * vxBaseline * vxBaseline * LocMKVal * nkids * tpair.ProbSuccess;
                }
            }

            /// and reset mean diversity as ancestors change effective N
            if (!useKnowns)
            {
                // Diversity and gene value are recomputed against the reduced totals in the same
                // mode used to rebuild h and v; empty totals report 0.
                if (m_NumLivingDescendantsDynamic > 0)
                {
                    m_GeneDiversityDynamic = 1d - h / (m_NumLivingDescendantsDynamic * m_NumLivingDescendantsDynamic);
                }
                else
                {
                    m_GeneDiversityDynamic = 0d;
                }

                if (usingVx && (m_KVsumDynamic > 0))
                {
                    m_GeneValueDynamic = 1d - v / (m_KVsumDynamic * m_KVsumDynamic);
                }
                else
                {
                    m_GeneValueDynamic = 0d;
                }
            }
            else
            {
                if (m_NumKinshipGenomesDynamic > 0)
                {
                    m_GeneDiversityDynamic = 1d - h / (m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic);
                }
                else
                {
                    m_GeneDiversityDynamic = 0d;
                }

                if (usingVx && (m_NumKinVGenomesDynamic > 0))
                {
                    m_GeneValueDynamic = 1d - v / (m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic);
                }
                else
                {
                    m_GeneValueDynamic = 0d;
                }
            }

            // Re-ranking happens after every individual's MK and KV have been updated.
            rankMK(true, true);
            if (usingVx)
            {
                rankKV(true, true);
            }

            // The pair is removed only after all terms are subtracted, and the last step below
            // runs only once tpair has left m_plPairs.
            if (!m_plPairs.Remove(tpair)) // finally remove it
            {
                GenWarning("PairMissing");
                return false;
            }

            KWDynamicCalcs();

            return true;
        }
        public bool UnPair(int ip)
        {
            // No range check here; ip must be a valid index into m_plPairs.
            return UnPair(m_plPairs[ip]);
        }

        /// <summary>
        /// Summarize individual on various metrics
        /// </summary>
        /// <param name="ind1"></param>
        /// <param name="ind2"></param>
        /// <returns></returns>
        public static int CompareMKDynamic(Individual ind1, Individual ind2)
        {// comparison function for ranking an ordering based on MK
            // Ascending order by dynamic mean kinship. Nulls sort after non-nulls, and two nulls
            // compare equal.
            if (ind1 == null || ind2 == null)
            {
                if (ind1 == null)
                {
                    if (ind2 == null)
                        return 0;
                    else
                        return 1;
                }
                else
                {
                    return -1;
                }
            }
            // MKDynamic below -0.999 catches the -1 undefined marker, so those individuals sort
            // last, after all defined values.
            if (ind1.MKDynamic < -0.999 ||
                ind2.MKDynamic < -0.999)
            {
                if (ind1.MKDynamic < -0.999)
                {
                    if (ind2.MKDynamic < -0.999)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else if (ind1.MKDynamic > ind2.MKDynamic)
                return 1;
            else if (ind1.MKDynamic < ind2.MKDynamic)
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Descending order, so the largest breeding gain in gene diversity comes first; unlike the
        /// MK comparer, nulls sort first.
        /// </summary>
        public static int CompareBreedGDDynamic(Individual ind1, Individual ind2)
        {

            if (ind1 != null && ind2 != null)
            {
                if (ind1.BreedDeltaGDyn > ind2.BreedDeltaGDyn)
                    return -1;
                if (ind1.BreedDeltaGDyn < ind2.BreedDeltaGDyn)
                    return 1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return -1;
            }
            else
                return 1;
        }
        /// <summary>
        /// Same rule as CompareBreedGDDynamic, applied to the gene-value gain.
        /// </summary>
        public static int CompareBreedGVDynamic(Individual ind1, Individual ind2)
        {

            if (ind1 != null && ind2 != null)
            {
                if (ind1.BreedDeltaGVDyn > ind2.BreedDeltaGVDyn)
                    return -1;
                if (ind1.BreedDeltaGVDyn < ind2.BreedDeltaGVDyn)
                    return 1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return -1;
            }
            else
                return 1;
        }
        /// <summary>
        /// Same descending, nulls-first rule, applied to the combined breeding value BreedKWDyn.
        /// </summary>
        public static int CompareBreedValDynamic(Individual ind1, Individual ind2)
        {
            if (ind1 != null && ind2 != null)
            {
                if (ind1.BreedKWDyn > ind2.BreedKWDyn)
                    return -1;           
                if (ind1.BreedKWDyn < ind2.BreedKWDyn)
                    return 1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return -1;
            }
            else
                return 1;
        }

        /// <summary>
        /// Ascending by current mean kinship, with the -1 undefined marker sorted last. The marker
        /// test reads both arguments before the null checks below.
        /// </summary>
        private static int CompareMKCurrent(Individual ind1, Individual ind2)
        {// comparison function for ranking an ordering based on MK
            if (ind1.MKCurrent < -0.999 ||
                ind2.MKCurrent < -0.999)
            {
                if (ind1.MKCurrent < -0.999)
                {
                    if (ind2.MKCurrent < -0.999)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            if (ind1 != null && ind2 != null)
            {
                if (ind1.MKCurrent > ind2.MKCurrent)
                    return 1;
                if (ind1.MKCurrent < ind2.MKCurrent)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Ascending by dynamic KV. Nulls are checked first and sort last, and the -1 undefined
        /// marker also sorts last.
        /// </summary>
        private static int CompareKVDynamic(Individual ind1, Individual ind2)
        {// comparison function for ranking an ordering based on KV
            if (ind1 != null && ind2 != null)
            {
                if (ind1.KVDynamic < -0.999 ||
                    ind2.KVDynamic < -0.999)
                {
                    if (ind1.KVDynamic < -0.999)
                    {
                        if (ind2.KVDynamic < -0.999)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
                if (ind1.KVDynamic > ind2.KVDynamic)
                    return 1;
                if (ind1.KVDynamic < ind2.KVDynamic)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Ascending by current KV, with the undefined marker tested before the null checks, as in
        /// CompareMKCurrent.
        /// </summary>
        private static int CompareKVCurrent(Individual ind1, Individual ind2)
        {// comparison function for ranking an ordering based on KV
            if (ind1.KVCurrent < -0.999 ||
                ind2.KVCurrent < -0.999)
            {
                if (ind1.KVCurrent < -0.999)
                {
                    if (ind2.KVCurrent < -0.999)
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            if (ind1 != null && ind2 != null)
            {
                if (ind1.KVCurrent > ind2.KVCurrent)
                    return 1;
                if (ind1.KVCurrent < ind2.KVCurrent)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Ascending order by cull effect on gene diversity, so the smallest value comes first;
        /// nulls sort last.
        /// </summary>
        public static int CompareCullGDDynamic(Individual ind1, Individual ind2)
        {

            if (ind1 != null && ind2 != null)
            {
                if (ind1.CullDeltaGDyn > ind2.CullDeltaGDyn)
                    return 1;
                if (ind1.CullDeltaGDyn < ind2.CullDeltaGDyn)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Same ascending, nulls-last rule, applied to the cull effect on gene value.
        /// </summary>
        public static int CompareCullGVDynamic(Individual ind1, Individual ind2)
        {
            if (ind1 != null && ind2 != null)
            {
                if (ind1.CullDeltaGVDyn > ind2.CullDeltaGVDyn)
                    return 1;
                if (ind1.CullDeltaGVDyn < ind2.CullDeltaGVDyn)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }
        /// <summary>
        /// Same ascending, nulls-last rule, applied to the combined cull value CullKWDyn.
        /// </summary>
        public static int CompareCullValDynamic(Individual ind1, Individual ind2)
        {
            if (ind1 != null && ind2 != null)
            {
                if (ind1.CullKWDyn > ind2.CullKWDyn)
                    return 1;
                if (ind1.CullKWDyn < ind2.CullKWDyn)
                    return -1;
                return 0;
            }
            if (ind1 == null)
            {
                if (ind2 == null)
                    return 0;
                return 1;
            }
            else
                return -1;
        }

    }
}
