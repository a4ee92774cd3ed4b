using System;
using System.Collections.Generic;
using System.Linq;
using PMxCoreData;

namespace Genetics
{
    public partial class Population
    {
        // Set up original versions from which temporary versions are adjusted
        private bool ResetCurrentVars()
        {
            int jj;
            // set temporary 
            ProbAssumptions gA = probAssumptions;
            GeneticsAssumptions newGA = ProbAssumpToGA(gA, m_KinshipWt);
            int iGA = (int)newGA;
            if (gA == ProbAssumptions.Undefined)
            {
                GenAbort("GAUndefined");
                return false;
            }
            WtMatrix();
            m_GeneDiversityCurrent = m_MKGeneDiversity[(int)gA];
            m_GeneValueCurrent = m_GeneValue[(int)gA];
            m_PedKnownCurrent = m_PedKnown[(int)gA];
            m_AnalKnownCurrent = m_AnalKnown[(int)gA];
            m_KnownTotalCurrent = m_AnalKnownCurrent * m_Ntotal;
            m_KVsumCurrent = m_KVsum[(int)gA];
            m_MeanInbreedingCurrent = m_MeanInbreeding[(int)gA];
            m_NInbreedingCurrent = m_NInbreeding[(int)gA];
            m_NumLivingDescendantsCurrent = m_NumLivingDescendants[(int)gA];
            m_NumKinshipGenomesCurrent = m_NumKinshipGenomes[(int)gA];
            m_NumKinVGenomesCurrent = m_NumKinVGenomes[(int)gA];

            // Adjust individual geneology and calculate contributions by offspring on parents.
            for (jj = 0; jj < m_ilMatrix.Count; jj++)
            {
                Individual tI = m_ilMatrix[jj];
                tI.MKCurrent = tI.GetMK(gA);
                tI.KVCurrent = tI.GetKV(gA);
                tI.FOKECurrent = tI.GetFOKE(gA);
                tI.GUCurrent = tI.GetGU(gA);
                tI.GUDescCurrent = tI.GetGUDescend(gA);
                tI.PrLossCurrent = tI.GetProbLoss(gA);
                //Consider when the assumption isn't pedigree and selected
                // {4j & 4s, 5j & 5s, 6j & 6s}
                tI.PedKnownUse = calcWtValue(newGA, tI, tI.GetPedKnown(gA));
                if (useKnowns)
                {
                    tI.AnalyticKnown = calcWtValue(newGA, tI, tI.GetAnalKnown(gA));
                    tI.KinKnownUse = calcWtValue(newGA, tI, tI.GetKinKnown(gA));
                }
                else
                {
                    tI.AnalyticKnown = tI.PedKnownUse;
                    tI.KinKnownUse = tI.PedKnownUse * m_PedKnownCurrent;
                }
                //Compute parental success
                tI.prOffspringCurrent = tI.GetprOffspring(gA);

                // Initially set current F and GenUp to pedigree values
                double tempFUnk, tempFWild;
                double tempGenUnk, tempGenWild;
                // (iGA % 3) selects the unknown-ancestry variant of the current assumption and
                // (iGA % 3) + 3 selects the matching wild variant. For example, iGA = 7 reads
                // slots 1 and 4. These two values feed the blend below and are also stored as FUnk
                // and FWild.
                tempFUnk = tI.GetF((GeneticsAssumptions)((iGA % 3)));
                tempFWild = tI.GetF((GeneticsAssumptions)((iGA % 3) + 3));
                tempGenUnk = tI.GetGen((GeneticsAssumptions)((iGA % 3)));
                tempGenWild = tI.GetGen((GeneticsAssumptions)((iGA % 3) + 3));
                tI.FWild = tempFWild;
                tI.FUnk = tempFUnk;
                // Assumption codes below 6 have one fixed set of knowns for the whole population,
                // so they are read directly. Codes 6 and up are blended per individual from the
                // wild and unknown values using m_KinshipWt.
                if (iGA < 6)
                {
                    // For a defined set of knowns for the entire population
                    tI.FCurrent = tI.GetF(newGA);
                    tI.GenCurrent = tI.GetGen(newGA);
                }
                else
                {
                    if (tI.AnalyticKnown > 0.0)
                    {
                        // This is a linear blend by m_KinshipWt. With a weight of 0.25, FWild =
                        // 0.10 and FUnk = 0.02, FCurrent = 0.025 + 0.015 = 0.04.
                        tI.FCurrent = m_KinshipWt * tempFWild + (1 - m_KinshipWt) * tempFUnk;
                        tI.GenCurrent = m_KinshipWt * tempGenWild + (1 - m_KinshipWt) * tempGenUnk;
                    }
                    else
                    {
                        // An individual with no analytic known ancestry takes the wild values
                        // unblended.
                        tI.FCurrent = tempFWild;
                        tI.GenCurrent = tempGenWild;
                    }
                }
                // Set Weighted Fk using new ContribKnown values
                if (tI.FCurrent > -5.0)
                {
                    double phi_k = tI.GetFk(gA);
                    // The known fraction phi_k takes the individual's own F, and the unknown
                    // remainder takes the population's 1 - GD. With F = 0.05, phi_k = 0.8 and GD =
                    // 0.9, Fkw = 0.04 + 0.1 * 0.2 = 0.06.
                    tI.Fkw = tI.FCurrent * phi_k + (1 - m_GeneDiversityCurrent) * (1 - phi_k);
                }
                else
                {
                    tI.Fkw = -10.0;   // Inbreeding coefficient or conservation contribution is undefined
                }
            }
            // Compute Gene Content by individual
            double kwSofar, kw1;
            // This is the baseline that each CullKW and BreedKW is measured against. With GD = 0.9
            // and KnownTotal = 50, kwSofar = 0.9 * (1 - 1/100) = 0.891.
            kwSofar = m_GeneDiversityCurrent * (1 - 1 / (2 * m_KnownTotalCurrent));

            for (jj = 0; jj < m_ilSelected.Count; jj++)
            {
                Individual tI = m_ilSelected[jj];

                // Compute Culling Deltas
                TestCull(tI, false);     // current culling, dynamic date testing
                                         // Set to serial MK deltas
                tI.CullDeltaGD = m_GeneDiversityTest - m_GeneDiversityCurrent;
                if (usingVx)
                {
                    tI.CullDeltaGV = m_GeneValueTest - m_GeneValueCurrent;
                }
                double tempKnownTotal;
                // The known total is recomputed after each test because the test changes
                // m_KnownTest.
                tempKnownTotal = m_KnownTotalCurrent + m_KnownTest * m_Ntotal;
                // The KW delta is only defined when both the current total and the tested total
                // are positive. Otherwise it is 0, so the 1/tempKnownTotal term is never evaluated
                // with zero.
                if (tempKnownTotal > 0 && m_KnownTotalCurrent > 0)
                {
                    kw1 = m_GeneDiversityTest * (1 - 1 / tempKnownTotal);
                    tI.CullKW = (kw1 - kwSofar);
                }
                else
                {
                    tI.CullKW = 0;
                }
                // Compute Breeding deltas
                TestSoloParent(tI, false);    // current culling, dynamic date testing
                                              // Set to serial MK deltas
                tI.BreedDeltaGD = m_GeneDiversityTest - m_GeneDiversityCurrent;
                if (usingVx)
                {
                    tI.BreedDeltaGV = m_GeneValueTest - m_GeneValueCurrent;
                }
                tempKnownTotal = m_KnownTotalCurrent + m_KnownTest * m_Ntotal;

                if (tempKnownTotal > 0 && m_KnownTotalCurrent > 0)
                {
                    kw1 = m_GeneDiversityTest * (1 - 1 / tempKnownTotal);
                    tI.BreedKW = (kw1 - kwSofar);
                }
                else
                {
                    tI.BreedKW = 0;
                }
            }
            // Need Ranks of selected based on current assumption set as standard for delta GD
            rankMK(true, false);
            if (usingVx)
            {
                rankKV(true, false);
            }
            traceFounders();
            // ResetDynamicVars copies the Current values set above, so it must run after they are
            // all final.
            ResetDynamicVars();
            GHistory();
            return true;
        }
        /*
         * GHistory construct subpopulations of individuals so that GD, GV and N can be estimated by time slices
         * bool Individual.GenManaged = true for those started or stopped in interval and selected because
         * they stayed at least one year.
         */
        public bool GHistory()
        {
            // The annual list is cleared even when history is disabled, so a stale history never
            // survives a reset.
            this.m_AnnualPops.Clear();
            if (!usingGHistory) return true;
            // Partition the m_ilGenHist into lists by dates of membership in the population.
            // m_YearPop is an array of 130 lists for all living and dead animals living during the year.
            // annual subpopulations then counts only the non-culled individuals from an active breeding, selected animal,
            //   or Genetically managed animals named in the individual's data.

            for (int jj = 0; jj < 130; jj++)
            {
                this.m_YearPop[jj] = new List<Individual>();
            }
            foreach (Individual tI in m_ilGenHist)
            {
                for (int jj = 0; jj < 130; jj++)
                {
                    // add to population list for year jj
                    if (tI.gMoves.Count == 0)
                    {
                        // Year 1 is the default DateTime, so an animal with no recorded birth date
                        // is never placed in any year.
                        if (tI.BirthDate.Year > 1)
                        {
                            // birth between 1900 and analysis date
                            if (tI.BirthDate.Year < 1900 + jj)
                            {
                                if (tI.Alive)
                                {
                                    // A living animal counts if it is genetically managed or had
                                    // not yet left by that year.
                                    if (tI.GenManaged || tI.GoneDate.Year >= 1900 + jj)
                                        m_YearPop[jj].Add(tI);
                                }
                                else
                                {
                                    // A dead animal also counts only if it died in or after year
                                    // jj.
                                    if (tI.DeathDate.Year >= 1900 + jj)
                                    {
                                        // alive sufferciently long to count
                                        if (tI.GenManaged || tI.GoneDate.Year >= 1900 + jj)
                                            m_YearPop[jj].Add(tI);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // find usable move segment. One for multi, two for managed.
                        foreach (move tM in tI.gMoves)
                        {
                            // is tM date in bounds for year jj
                            if (tM.datein.Year > 1 && tM.datein.Year < 1900 + jj &&
                                (tM.dateout.Year >= 1900 + jj || tM.typeout == MoveType.Death))
                            {
                                if (tI.GenManaged || tI.GoneDate.Year >= 1900 + jj)
                                {
                                    m_YearPop[jj].Add(tI);
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            // Find first year of interest
            int kk;
            // This finds the first non-empty year at or after m_StartDate. If there is none, kk
            // ends at 130 and no sub-populations are built.
            for (kk = 0; (kk < 130); kk++)
            {
                // ignore empty calendar years
                if (m_YearPop[kk].Count > 0)
                    if (kk + 1900 >= m_StartDate.Year)
                        break;
            }
            for (; kk < 130; kk++)
            {
                // Years after the analysis date are not reported.
                if (kk + 1900 > m_AnalysisDate.Year) break;    // count only up to the analysis date.
                SubPopulation sp = new SubPopulation(this, m_YearPop[kk], null, null, false);
                // General label for output series
                sp.AYear = 1900 + kk;
                m_AnnualPops.Add(sp);
            }
            return true;
        }
        // Set up dynamic versions to be changed in responce to number of breeders and culling
        public bool ResetDynamicVars()
        {
            // Every Dynamic value restarts from its Current counterpart. What-if changes to
            // breeders or culls therefore always start from the full current analysis.
            int jj;

            //Standard Current product will be Assum=I, Kinship wt=(Pedigree, Wild and Actual sires).
            m_CertainDynamic = m_Certain;
            m_CertaintyDynamic = m_Certainty;
            m_GeneDiversityDynamic = m_GeneDiversityCurrent;
            m_GeneValueDynamic = m_GeneValueCurrent;
            m_PedKnownDynamic = m_PedKnownCurrent;
            m_AnalKnownDynamic = m_AnalKnownCurrent;
            m_KVsumDynamic = m_KVsumCurrent;
            m_MeanInbreedingDynamic = m_MeanInbreedingCurrent;
            m_NInbreedingDynamic = m_NInbreedingCurrent;
            m_NtotalDynamic = m_Ntotal;
            m_NumLivingDescendantsDynamic = m_NumLivingDescendantsCurrent; // Should have been set in CalcPopGen
            m_NumKinshipGenomesDynamic = m_NumKinshipGenomesCurrent;
            m_NumKinVGenomesDynamic = m_NumKinVGenomesCurrent;
            m_NDynamic = managedCount;
            m_NGroupsDynamic = m_NGroups;
            m_NIndividualsDynamic = m_NIndividuals;
            // The second dynamic set is seeded from the same current values as the first.
            m_GeneDiversityDynamic2 = m_GeneDiversityCurrent;
            m_NumLivingDescendantsDynamic2 = m_NumLivingDescendantsCurrent;
            m_NumKinshipGenomesDynamic2 = m_NumKinshipGenomesCurrent;

            // Adjust individual geneology and calculate contributions by offspring on parents.
            for (jj = 0; jj < m_ilMatrix.Count; jj++)
            {
                Individual tI = m_ilMatrix[jj];
                tI.MKDynamic = tI.MKCurrent;
                tI.KVDynamic = tI.KVCurrent;
                tI.FOKEDynamic = tI.FOKECurrent;
                // The ranks copied here are the ones rankMK wrote into MKRank and KVRank during
                // ResetCurrentVars.
                tI.MKRankDynamic = tI.MKRank;
                tI.KVRankDynamic = tI.KVRank;
            }
            // Copy culling and breeding deltas of the selected individuals

            for (jj = 0; jj < m_ilSelected.Count; jj++)
            {
                Individual tI = m_ilSelected[jj];
                tI.BreedDeltaGDyn = tI.BreedDeltaGD;
                tI.CullDeltaGDyn = tI.CullDeltaGD;
                tI.BreedDeltaGVDyn = tI.BreedDeltaGV;
                tI.CullDeltaGVDyn = tI.CullDeltaGV;
                tI.BreedKWDyn = tI.BreedKW;
                tI.CullKWDyn = tI.CullKW;
            }
            return true;
        }

        /// <summary>
        /// This fills every per-assumption slot indexed by (int)pA: mean inbreeding, mean
        /// generation, known fractions, genome counts, MK and KV per selected individual, founder
        /// contributions, breeder counts and both Ne estimates. It returns false, after calling
        /// GenAbort, if an individual or founder has no kinship matrix position.
        /// </summary>
        private bool CalcPopGen(ProbAssumptions pA)
        {
            int jj, kk, ll;
            int tPos = 0;
            double tKinKnown = 0.0, sumKinKnown = 0.0;
            double popKinKnown = 0.0, popPedKnown = 0.0;
            double popMK = 0.0, popKV = 0.0;
            double sumWtTestSoFar = 0.0, sumKinTestSoFar = 0.0, totalWt = 0.0;
            double sumKinMK = 0.0, sumKV = 0.0;
            double popGenMean = 0.0, SumGenWt = 0.0;
            double sumInb = 0.0, sumInbWt = 0.0;
            double popSize = 0.0, totalKV = 0.0, popKinKV = 0.0;
            double newMean, wt, cWt, bigX;
            double testKV = 0.0, testMK = 0.0;
            Individual aI, iJ;
            Founder iF;
            double popPlWt = 1.0, ijPlWt = 1.0;    // Ploidy adjustment factors
            GeneticsAssumptions newGA = ProbAssumpToGA(pA, m_KinshipWt);
            GeneticsAssumptions pedGA = ProbAssumpToGA(pA, 0.0F);
            GeneticsAssumptions origGA = ProbAssumpToGA(pA, 1.0F);
            int iPa = (int)pA;

            foreach (Individual tI in m_ilMatrix)
            {
                // A value of -1 marks KinKnown and AnalKnown as not yet computed for this
                // assumption. This matters for individuals never reached by the loops below.
                tI.SetKinKnown(pA, -1.0);
                tI.SetAnalKnown(pA, -1.0);
            }

            // Calculate mean pedigree known known based on all living individuals
            m_NMaleBreeders[iPa] = 0.0;
            m_NFemaleBreeders[iPa] = 0.0;
            for (jj = 0; jj < m_ilActive.Count; jj++)
            {
                aI = m_ilActive[jj];
                // Ploidy weighting applies only to modes other than Autosomal and Maternal. In those
                // two modes popPlWt stays at 1.0.
                if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                {
                    popPlWt = (double)aI.Ploidy / popPloidy;
                }
                // With group weighting, an entry stands for Size animals. Otherwise each entry
                // counts once.
                if (m_WtGroups) wt = aI.Size; else wt = 1.0;
                popSize += wt * popPlWt;
                popPedKnown += wt * aI.GetPedKnown(pA) * popPlWt;
                // popSize and popPedKnown count every active animal. The weights that follow
                // exclude founders unless m_InclFounders is set.
                if (!aI.Founder || m_InclFounders)
                {
                    newMean = calcWtValue(newGA, aI, aI.GetPedKnown(pA));
                    double denom = newMean * wt;
                    denom *= popPlWt;
                    // Only positive known weights enter totalWt and totalKV. These totals are
                    // later used as divisors.
                    if (newMean > 0.0)
                    {
                        totalWt += denom;
                        if (usingVx)
                        {
                            totalKV += denom * aI.Vx;
                        }
                    }

                    // calculate means from F weighted + and - Known assumption
                    newMean = aI.GetGen(pedGA);
                    // The generation count is a blend of the pedigree and original assumptions
                    // when m_KinshipWt > 0. It is the original value alone when nothing is
                    // pedigree-known.
                    if (this.m_KinshipWt > 0.0)
                    {
                        if (aI.GetPedKnown(pA) > 0.0)
                        {
                            newMean = this.m_KinshipWt * aI.GetGen(origGA) + (1f - this.m_KinshipWt) * newMean;
                        }
                        else
                        {
                            newMean = aI.GetGen(origGA);
                        }
                    }
                    popGenMean += denom * newMean;
                    SumGenWt += denom;
                    // Inbreeding is based on Pedigree
                    if (wt != 1.0 || popPloidy >= 2 && aI.Ploidy >=2) 
                    {
                        if (useKnowns)
                        {
                            // With knowns in use, the inbreeding weight replaces the descendant
                            // weight. The replacement is scaled by m_KinshipWt plus the unweighted
                            // share of the known fraction Fk.
                            denom = wt * popPlWt * (m_KinshipWt + (1.0 - m_KinshipWt) * aI.GetFk(pA));
                        }
                        // get inbreeding coefficient using kinship adjustment
                        if (m_KinshipWt == 0.0)
                            newMean = aI.GetF(pedGA);
                        else if (m_KinshipWt == 1.0)
                            newMean = aI.GetF(origGA);
                        else
                        {
                            newMean = aI.GetF(pedGA);
                            if (newMean > -5.0)
                                newMean = this.m_KinshipWt * aI.GetF(origGA) + (1f - this.m_KinshipWt) * newMean;
                            else
                                newMean = aI.GetF(origGA);
                        }
                        // Undefined F values, at -5 or below, are left out of both the sum and its
                        // weight.
                        if (newMean > -5.0)
                        {
                            sumInb += denom * newMean;
                            sumInbWt += denom;
                        }
                    }
                } //  wt = group size
            }
            // If no animal had a defined F, mean inbreeding is 0 rather than a division by zero.
            if (sumInbWt > 0.0)
            {
                m_MeanInbreeding[iPa] = sumInb / sumInbWt;
            }
            else
            {
                m_MeanInbreeding[iPa] = 0.0;
            }
            // The total inbreeding weight is kept as the effective count behind the mean.
            m_NInbreeding[iPa] = sumInbWt;
            if (SumGenWt > 0.0)
            {
                m_MeanGen[iPa] = popGenMean / SumGenWt;
            }
            else m_MeanGen[iPa] = 0.0;

            // Calculate Kinknown for each individual

            if (useKnowns && popSize > 0)
            {
                foreach (Individual tI in m_ilMatrix)
                {
                    tKinKnown = 0.0;
                    sumKinTestSoFar = sumKV = 0.0;

                    foreach (Individual tJ in m_ilActive)
                    {
                        if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                        {
                            popPlWt = (double)tJ.Ploidy / popPloidy;
                        }
                        if (m_WtGroups) wt = tJ.Size; else wt = 1.0;
                        bigX = calcKij(newGA, tI, tJ);
                        double kinWt = bigX * wt;
                        // tKinKnown sums over all active animals. sumKinTestSoFar and sumKV sum
                        // only over those that also pass the founder rule.
                        tKinKnown += kinWt * popPlWt; // KK = known & Size weighted sum of slopes.
                        if (!tJ.Founder || m_InclFounders)
                        {
                            sumKinTestSoFar += kinWt * popPlWt;  // For Founders sum weighted by group size
                            if (usingVx)
                            {
                                sumKV += kinWt * popPlWt * tJ.Vx;
                            }
                        }
                    }
                    // Divide by total weight in population for mean weighted value in sum.
                    tKinKnown /= popSize;
                    tI.SetKinKnown(pA, tKinKnown);
                    // Only managed individuals add to the population-wide sums.
                    if (tI.GenManaged)  // calculate analytic known value only for individuals
                    {
                        if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                        {
                            popPlWt = (double)tI.Ploidy / popPloidy;
                        }
                        if (m_WtGroups) wt = tI.Size; else wt = 1.0;
                        sumKinKnown += wt * tKinKnown * popPlWt;
                        if (!tI.Founder || m_InclFounders)
                        {
                            popKinKnown += sumKinTestSoFar * wt * popPlWt;
                            if (usingVx)
                            {
                                popKinKV += sumKV * wt * popPlWt * tI.Vx;
                            }
                        }
                    }
                }
            }
            // Total overall kinknown is 1/N sum KK for each individual managed or founder
            if (popSize > 0.0)
            {
                m_PedKnown[iPa] = popPedKnown / popSize;
                // compute Total Known Slope = mean pedigree known and known & weighted sum of slopes KK
                if (useKnowns)
                {
                    m_KinKnown[iPa] = sumKinKnown / popSize;
                    // Genome counts are square roots of summed pairwise known products. For
                    // example, a popKinKnown of 400 gives 20.
                    m_NumKinshipGenomes[iPa] = System.Math.Sqrt(popKinKnown);
                    if (usingVx)
                    {
                        m_NumKinVGenomes[iPa] = System.Math.Sqrt(popKinKV);
                    }
                    m_AnalKnown[iPa] =System.Math.Sqrt(sumKinKnown / popSize);
                }
                else
                {
                    m_NumKinshipGenomes[iPa] = totalWt;
                    m_NumKinVGenomes[iPa] = totalKV;
                    // Without knowns, the analytic known equals the pedigree known, and the genome
                    // counts are the plain descendant weights.
                    m_AnalKnown[iPa] = m_PedKnown[iPa];
                }
            }
            else
            {
                m_NumKinshipGenomes[iPa] = 0.0;
                m_NumKinVGenomes[iPa] = 0.0;
                m_AnalKnown[iPa] = 0.0;
                m_KinKnown[iPa] = 0.0;
                m_PedKnown[iPa] = 0.0;
            }
            // Slope used in weighted mean value of each living (and founders).
            for (jj = 0; jj < m_ilActive.Count; jj++)
            {
                aI = m_ilActive[jj];
                if (!useKnowns)
                {
                    aI.SetAnalKnown(pA, aI.GetPedKnown(pA));
                }
                else        // use wt of 2 ways to identify pedigree known  ancestor
                {
                    aI.SetAnalKnown(pA, calcDiffNkin(pA, aI));
                }
            }

            // Store other populationwide totals
            m_NumLivingDescendants[iPa] = totalWt;
            if (usingVx)
                m_KVsum[iPa] = totalKV;

            // Count breeders of each sex
            for (jj = 0; jj < m_ilActive.Count; jj++)
            {
                aI = m_ilActive[jj];
                if (m_WtGroups) wt = aI.Size; else wt = 1.0;
                if (!aI.Founder || m_InclFounders)
                {
                    newMean = calcWtValue(newGA, aI, aI.GetAnalKnown(pA));
                    double denom = newMean * wt;
                    double prOff = aI.GetprOffspring(pA);

                    if (prOff > 0.0 && denom > 0.0)
                    {
                        // A breeder's weight is scaled by its probability of producing offspring.
                        // Individuals with zero probability or zero weight never count as
                        // breeders.
                        denom *= prOff; // adjust numbers by actual breeding success. $$ Cor 8/8/2017 needed for NBreed matching Ne

                        if (aI.Sex == SexCode.Female)
                        {
                            m_NFemaleBreeders[iPa] += denom;
                        }
                        else if (aI.Sex == SexCode.Male)
                        {
                            m_NMaleBreeders[iPa] += denom;
                        }
                        else
                        {
                            // An animal of unspecified sex counts half as a male and half as a
                            // female.
                            m_NMaleBreeders[iPa] += .5 * denom;
                            m_NFemaleBreeders[iPa] += .5 * denom;
                        }
                    }
                }

            }

            WtMatrix(pA, m_KinshipWt);

            // for MK evaluate contribution for each founder
            // Calculate Sum and contribution from each founder, set variable pointers and add MK history
            popKinKnown = popKinKV = 0.0;
            for (jj = 0; jj < m_ilSelected.Count; jj++)
            {
                aI = m_ilSelected[jj];
                // A zero known weight marks MK, KV and FOKE as not available. These are set to -1
                // and -10 so the ranking and report code can tell them apart from real values.
                if (calcWtValue(newGA, aI, aI.GetAnalKnown(pA)) == 0.0)
                {
                    aI.SetFOKE(pA, -10.0);
                    aI.SetMK(pA, -1.0);
                    aI.SetKV(pA, -1.0);                   // Set MK NA if nothing is known
                }
                else
                {
                    testMK = testKV = 0.0;
                    sumKinMK = sumKV = 0.0;
                    // Get position in the kinship matrix
                    if ((tPos = aI.iMatrix) < 0)
                    {
                        GenAbort("AnimalMissing", " ID=" + aI.ID);
                        return false;
                    }
                    newMean = calcWtValue(newGA, aI, aI.GetPedKnown(pA));
                    // With knowns in use, the individual's own weight is fixed at 1. Known
                    // adjustment comes from calcKij per pair instead.
                    if (useKnowns) newMean = 1.0;        // Consider repeat individual known in both parental positions
                    if (m_WtGroups) wt = aI.Size; else wt = 1.0;
                    double normkKnown = newMean * wt;
                    if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                    {
                        normkKnown *= (double)aI.Ploidy / popPloidy;
                    }
                    for (kk = 0; kk < m_ilActive.Count; kk++)
                    {
                        iJ = m_ilActive[kk];
                        if (!iJ.Founder || m_InclFounders)
                        {
                            if ((ll = iJ.iMatrix) < 0)
                            {
                                GenAbort("AnimalMissing", " ID=" + iJ.ID);
                                return false;
                            }
                            if (m_WtGroups) ijPlWt = iJ.Size; else ijPlWt = 1.0;
                            bigX = calcWtValue(newGA, iJ, iJ.GetPedKnown(pA));
                            // With knowns in use, the pair weight comes from calcKij for the two
                            // individuals, not from the partner's own known value.
                            if (useKnowns) bigX = calcKij(newGA, iJ, aI); // replacement descendant mating
                            double normDenom = ijPlWt * bigX;
                            if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                            {
                                normDenom *= (double)iJ.Ploidy / popPloidy;
                            }

                            // Zero-weight partners add nothing to either the kinship sum or the
                            // normalizer.
                            if (normDenom != 0.0)
                            {
                                if (useKnowns)
                                {
                                    sumKinMK += normDenom;    // used for kin known adjustment for gene content 
                                    if (usingVx)
                                    {
                                        sumKV += normDenom * iJ.Vx;
                                    }
                                }
                                double prK = 0.0;
                                // Only the lower triangle of the kinship matrix is read, with row
                                // index greater than column index. Index order must be swapped
                                // when tPos is not the larger.
                                if (tPos > ll)
                                {
                                    prK = m_KinshipMatrix[tPos][ll];
                                    //Lower triangle check For GC we need row > column
                                }
                                else
                                {
                                    prK = m_KinshipMatrix[ll][tPos];
                                }

                                // Kinship values of -1 or less are treated as missing and skipped.
                                if (prK > -1.0)
                                {
                                    tKinKnown = normDenom * prK;
                                    testMK += tKinKnown;
                                    if (usingVx)
                                    {
                                        testKV += tKinKnown * iJ.Vx;
                                    }
                                }
                            }
                        }
                    }
                    // Calculate the founder wt MK
                    if (!useKnowns)
                    {
                        // FOKE is stored before normalizing and is scaled by ploidy squared. For
                        // example, ploidy 2 and a raw sum of 0.05 give 0.2.
                        aI.SetFOKE(pA, popPloidy * popPloidy * testMK);   // Set Propotion of Known Estimate for report.
                        if (totalWt > 0.0) testMK /= totalWt;
                    }
                    else
                    {
                        // this individual limited to be selectable if in managed for MK
                        if (aI.GenManaged)
                        {
                            if (!aI.Founder || m_InclFounders)
                            {
                                // Calculate sum of weighted individual known weights 08/2017 $$Cor
                                popKinKnown += sumKinMK * normkKnown;
                                popMK += testMK * normkKnown;
                            }
                        }
                        aI.SetFOKE(pA, popPloidy * popPloidy * testMK);
                        // With knowns in use, MK is the kinship sum divided by this individual's
                        // own summed pair weights. Without knowns, the divisor is the shared
                        // totalWt.
                        if (sumKinMK > 0.0) testMK /= sumKinMK;       // Recalculate testMK now on kinship adjusted known
                        aI.SetSumKinKnown(pA, sumKinMK);
                    }
                    aI.SetMK(pA, testMK);
                   
                    if (usingVx)
                    {
                        // Calculate founder wt gain
                        if (!useKnowns)
                        {
                            if (totalKV > 0.0) testKV /= totalKV;
                        }
                        else
                        {
                            // this individual limited to be selectable if in managed for MK
                            if (aI.GenManaged)
                            {
                                if (!aI.Founder || m_InclFounders)
                                {
                                    popKinKV += sumKV * normkKnown * aI.Vx;
                                    popKV += normkKnown * testKV * aI.Vx;
                                }
                            }
                            if (sumKV > 0.0) testKV /= sumKV;       // Recalculate testKV now on kinship adjusted known
                            aI.SetSumKVKnown(pA, sumKV);
                        }
                        aI.SetKV(pA, testKV);

                    }
                    if (aI.GenManaged && !useKnowns)  // Manages the number in population for summary
                    {
                        if (!aI.Founder || m_InclFounders)
                        {
                            // Without knowns, the population MK is accumulated here from the
                            // already normalized MK. With knowns, it was accumulated before
                            // normalizing, above.
                            popMK += normkKnown * testMK;
                            if (usingVx)
                            {
                                popKV += normkKnown * testKV * aI.Vx;
                            }
                        }
                    }
                }       // if known for individual > 0
            }   // For i loop of selected individuals and of founders in diversity

            // For population with only managed individuals this diversity is for them
            // For population with managed individuals and others, the pop proportions sum to 1 for all.
            if (!useKnowns)       // Sum to 1 for all selected and all potential founders.
            {
                if (totalWt > 0.0)
                {
                    popMK /= totalWt;
                }
                else
                {
                    // With no weight, popMK = 1 makes gene diversity 0, meaning all diversity is
                    // treated as lost.
                    popMK = 1.0;
                }
                if (usingVx)
                {
                    if (totalKV > 0.0) popKV /= totalKV;
                    else popKV = 1.0;
                }
            }
            else    // sum to 1 only within the selected individuals.
            {
                if (popKinKnown > 0.0)
                {
                    popMK /= popKinKnown;
                }
                else
                {
                    popMK = 1.0;    // Put all gene diversity in lost
                }
                if (usingVx)
                {
                    if (popKinKV > 0.0)
                    {
                        popKV /= popKinKV;
                    }
                    else
                    {
                        popKV = 1.0;
                    }
                }
            }
            // Gene diversity is 1 minus the weighted mean kinship. For example, a mean kinship of
            // 0.08 gives 0.92.
            popMK = 1.0 - popMK;        // Gene Diversity
            m_MKGeneDiversity[iPa] = popMK;
            if (usingVx)
            {
                m_GeneValue[iPa] = 1.0 - popKV;
            }
            // Calculate MK for all founders  Should be based on entire potential founder population not ilFounder which may only hold selected individuals.
            // If ilFounder only has selected individuals, repeat the ilMatrix setup after SelectIndividuals to acquire list of potential founders
            // Remove individuals no longer in matrix from founders list

            int iHold = 0, iNegHold = 0;
            for (jj = 0; jj < m_ilFounder.Count; jj++)
            {
                iF = m_ilFounder[jj];
                // Founders with no matrix position are dropped before contributions are computed.
                if ((tPos = iF.iMatrix) < 0)
                {
                    if (!m_ilFounder.Remove(iF))
                    {
                        GenAbort("FounderUnknown");
                        return false;
                    }
                    // Stepping jj back after Remove keeps the element that shifted into this index
                    // from being skipped.
                    jj--;
                }
            }
            popKinKnown = 0.0;
            for (jj = 0; jj < m_ilFounder.Count; jj++)
            {
                iF = m_ilFounder[jj];
                // In the pure pedigree model without knowns, non-wild founders get zero
                // contribution and are skipped.
                if (m_KinshipWt == 0.0 && !iF.isWild && !useKnowns)  // No wild animals in wild model?
                {
                    iF.SetKContribution(pA, 0.0);
                    iF.SetDescendants(pA, 0.0);
                    iF.SetKRepresentation(pA, 0.0);
                    continue;
                }
                sumWtTestSoFar = sumKinTestSoFar = 0.0;
                if ((tPos = iF.iMatrix) < 0)
                {
                    GenAbort("FounderUnknown");
                    return false;
                }
                if (m_WtGroups) wt = iF.Size; else wt = 1.0;
                for (kk = 0; kk < m_ilActive.Count; kk++)
                {
                    iJ = m_ilActive[kk];
                    if (!iJ.Founder || m_InclFounders)
                    {
                        if ((ll = iJ.iMatrix) < 0)
                        {
                            GenAbort("AnimalMissing", " ID=" + iJ.ID);
                            return false;
                        }
                        bigX = calcWtValue(newGA, iJ, iJ.GetPedKnown(pA));
                        if (useKnowns) bigX = calcKij(newGA, iJ, iF);
                        if (m_WtGroups) ijPlWt = iJ.Size; else ijPlWt = 1.0;
                        cWt = bigX * ijPlWt;
                        if (this.inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)
                        {
                            popPlWt = ((double)iJ.Ploidy) / popPloidy;
                            cWt *= popPlWt;
                        }
                        double tPhi;
                            if (tPos > ll)
                            {
                                tPhi = m_KinshipMatrix[tPos][ll];
                                //Lower triangle check For GC we need row > column
                            }
                            else
                            {
                                tPhi = m_KinshipMatrix[ll][tPos];
                            }
                        // Only descendants with positive kinship to the founder count toward its
                        // descendants and contribution.
                        if (tPhi > 0.0)    // MK -> 0 for decendant which can't be managed.
                        {
                            sumWtTestSoFar += ijPlWt * popPlWt;
                            sumKinTestSoFar += iF.Ploidy * cWt * tPhi;

                        }
                    } // test only for qualified descendants
                }       // contribution of individual to population
                // Known total can be derived by weighting (didn't work for cloning, didn't accumulatively account for kinship)
                // Clones can be dealt with by using fake individuals to account for Knowns that aren't pedigreed for the whole pop
                // Managed individuals can add to managed Kinknown total, founders add to overall KK total
                if (sumWtTestSoFar > 0.0)
                {
                    // A founder with any descendant adds its group size, truncated to int, to the
                    // founder count. A managed founder without descendants is counted as potential
                    // instead.
                    iHold += (int)wt;
                }
                else
                    if (iF.GenManaged) iNegHold += (int)wt;
                iF.SetKContribution(pA, sumKinTestSoFar);
                iF.SetDescendants(pA, sumWtTestSoFar);
                if (!useKnowns)
                {
                    if (totalWt > 0.0)
                    {
                        // Without knowns, representation is the founder's share of totalWt. With
                        // knowns, it is normalized over all founders after this loop.
                        iF.SetKRepresentation(pA, sumKinTestSoFar / totalWt); // mean for rest of population
                    }
                    else
                    {
                        iF.SetKRepresentation(pA, 0.0);
                    }
                }
                else
                {
                    // Set K contribution of iF individual to weighted sum of MK contributons of selected animal to offspring for k in derivation of MK.
                    popKinKnown += sumKinTestSoFar;
                    iF.SetKRepresentation(pA, sumKinTestSoFar);
                }
            }   // iF  in founder list
            // Normalize K
            if (useKnowns)
            {
                for (jj = 0; jj < m_ilFounder.Count; jj++)
                {
                    iF = m_ilFounder[jj];
                    if (popKinKnown > 0.0)
                    {
                        // The founder representations then sum to 1 across the list.
                        iF.SetKRepresentation(pA, iF.GetKRepresentation(pA) / popKinKnown);
                    }
                    else
                    {
                        iF.SetKRepresentation(pA, 0.0);
                    }
                }
            }
            m_NumFounders[iPa] = iHold;
            m_NumPotentialFounders[iPa] = iNegHold;
            // Mean generation interval for calculation of Ne.
            if (m_MeanGen[iPa] > 0.0)
            {
                // Fall back calculations,  Ne = 1/{PLFM(1-(P/PL(FM+F-1))^(1/A))}
                double eOver2Ne = 1.0 - 1.0 / (popPloidy * iHold);
                // Fewer founders than 1/popPloidy leave eOver2Ne at zero or below, so Ne is set to
                // 0.
                if (eOver2Ne > 0.0 && m_MeanGen[iPa] > 0.0)
                {
                    m_MeanNe[iPa] = 1.0 / (popPloidy * (1.0 - Math.Pow((popMK / eOver2Ne), 1.0 / m_MeanGen[iPa])));
                }
                else
                {
                    m_MeanNe[iPa] = 0.0; /* $$ warning bad calcs with sack of 85 males */
                }
            }
            else
            {
                m_MeanNe[iPa] = 0.0;
            }

            if (m_NMaleBreeders[iPa] + m_NFemaleBreeders[iPa] > 0.0)
            {
                // Genetic Ne based on N parents = 2 iMale iFemale / (iMale + iFamale)   %% = 4*Fem*Male/(F + M)
                m_CurrentNe[iPa] = 4 * m_NMaleBreeders[iPa] * m_NFemaleBreeders[iPa] / (m_NFemaleBreeders[iPa] + m_NMaleBreeders[iPa]);
                if (inheritMode == InheritanceMode.Zchromosome)
                {
                    // $$Cor  2 * m * f/ (0.5 * f + 1.0 * m) = 2* m*f/(0.5*(f+2.0*m))  
                    m_CurrentNe[iPa] = 2.0 * m_NMaleBreeders[iPa] * m_NFemaleBreeders[iPa] / (m_NFemaleBreeders[iPa] + 0.5 * m_NMaleBreeders[iPa]);
                }
                else if (inheritMode == InheritanceMode.Xchromosome)
                {
                    // Here females are weighted by half instead. With the same counts, this gives
                    // 600 / 25 = 24.
                    m_CurrentNe[iPa] = 2.0 * m_NMaleBreeders[iPa] * m_NFemaleBreeders[iPa] / (0.5 * m_NFemaleBreeders[iPa] + m_NMaleBreeders[iPa]);
                }
            }
            else m_CurrentNe[iPa] = 0.0;
            // These modes replace the value computed above with the breeder count of a single sex.
            if (inheritMode == InheritanceMode.Maternal)
            {
                m_CurrentNe[iPa] = m_NFemaleBreeders[iPa];
            }
            else if (inheritMode == InheritanceMode.Ychromosome)
            {
                m_CurrentNe[iPa] = m_NMaleBreeders[iPa];
            }
            else if (inheritMode == InheritanceMode.Wchromosome)
            {
                m_CurrentNe[iPa] = m_NFemaleBreeders[iPa];
            }
            return true;
        }
        /* Sort the MK list method: If bySex, ranking's are within sex and NMK is the number of each sex in output sort.
         */
        private void rankMK(bool bySex, bool dynamic)
        {
            int i = 0;

            // Rank individuals by sex
            if (bySex)
            {
                List<Individual> QMalesMasterKeep = new List<Individual>();  // Current Loop master keep Male MK list
                List<Individual> QFemalesMasterKeep = new List<Individual>();    // Current Loop master keep Female MK list
                // Pull out individuals
                foreach (Individual tI in m_ilActive)
                {
                    // An FW individual always takes this first branch, so it is ranked among the
                    // females.
                    if (tI.Sex == SexCode.Female || tI.Sex == SexCode.Hermaphrodite)
                    {
                        if (!tI.Culled)
                        {
                            QFemalesMasterKeep.Add(tI);
                        }
                    }
                    else if (tI.Sex == SexCode.Male || tI.Sex == SexCode.Hermaphrodite)
                    {
                        if (!tI.Culled)
                        {
                            QMalesMasterKeep.Add(tI);
                        }
                    }
                }
                // Sort by MK value
                // Find best, write rank 1, find runners up
                if (dynamic)
                {
                    QFemalesMasterKeep.Sort(CompareMKDynamic);
                    QMalesMasterKeep.Sort(CompareMKDynamic);
                    for (int jj = 0; jj < QFemalesMasterKeep.Count; jj++)
                    {
                        // Rank ties at the same level
                        if (jj > 0 && (QFemalesMasterKeep[jj].MKDynamic == QFemalesMasterKeep[jj - 1].MKDynamic))
                        {
                            // Shared ranks are written once, at the last member of a tie run. i
                            // holds the index where that run began.
                            if ((jj + 1 >= QFemalesMasterKeep.Count) || QFemalesMasterKeep[jj].MKDynamic != QFemalesMasterKeep[jj + 1].MKDynamic)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QFemalesMasterKeep[kk].MKRankDynamic = i + 1;
                            }
                        }
                        else
                        {
                            // A new value starts a run. Because jj = 0 always lands here, i is
                            // reset at the start of each list and never carries over between
                            // sexes.
                            i = jj;   // First occurence 1 point below array values
                            QFemalesMasterKeep[jj].MKRankDynamic = jj + 1;
                        }
                    }
                    for (int jj = 0; jj < QMalesMasterKeep.Count; jj++)
                    {
                        // Rank ties at the same level
                        if (jj > 0 && (QMalesMasterKeep[jj].MKDynamic == QMalesMasterKeep[jj - 1].MKDynamic))
                        {
                            if ((jj + 1 >= QMalesMasterKeep.Count) || QMalesMasterKeep[jj].MKDynamic != QMalesMasterKeep[jj + 1].MKDynamic)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QMalesMasterKeep[kk].MKRankDynamic = i + 1;
                            }
                        }
                        else
                        {
                            i = jj;   // First occurence 1 point below array values
                            QMalesMasterKeep[jj].MKRankDynamic = jj + 1;
                        }
                    }
                }
                else
                {
                    QFemalesMasterKeep.Sort(CompareMKCurrent);
                    QMalesMasterKeep.Sort(CompareMKCurrent);
                    for (int jj = 0; jj < QFemalesMasterKeep.Count; jj++)
                    {
                        QFemalesMasterKeep[jj].MKRank = jj + 1;
                        // Rank ties at the same level
                        if (jj > 0 && (QFemalesMasterKeep[jj].MKCurrent == QFemalesMasterKeep[jj - 1].MKCurrent))
                        {
                            if ((jj + 1 >= QFemalesMasterKeep.Count) || QFemalesMasterKeep[jj].MKCurrent != QFemalesMasterKeep[jj + 1].MKCurrent)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QFemalesMasterKeep[kk].MKRank = i + 1;
                            }
                        }
                        else
                        {
                            i = jj;   // First occurence 1 point below array values
                            QFemalesMasterKeep[jj].MKRank = jj + 1;
                        }
                    }
                    for (int jj = 0; jj < QMalesMasterKeep.Count; jj++)
                    {
                        // Rank ties at the same level
                        if (jj > 0 && (QMalesMasterKeep[jj].MKCurrent == QMalesMasterKeep[jj - 1].MKCurrent))
                        {
                            if ((jj + 1 >= QMalesMasterKeep.Count) || QMalesMasterKeep[jj].MKCurrent != QMalesMasterKeep[jj + 1].MKCurrent)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QMalesMasterKeep[kk].MKRank = i + 1;
                            }
                        }
                        else
                        {
                            i = jj;   // First occurence 1 point below array values
                            QMalesMasterKeep[jj].MKRank = jj + 1;
                        }

                    }
                }
                // These counts are the ranked, non-culled animals of each sex. They are set only
                // by the by-sex branch.
                m_NMKMales = QMalesMasterKeep.Count;
                m_NMKFemales = QFemalesMasterKeep.Count;
            }
            else    // no sex ranking
            {
                List<Individual> QMasterKeep = new List<Individual>();  // Current Loop master keep MK list
                // Pull out individuals
                foreach (Individual tI in m_ilActive)
                {
                    if (!tI.Culled)
                    {
                        QMasterKeep.Add(tI);
                    }
                }
                // Sort by MK value
                // Find best, write rank 1, find runners up
                if (dynamic)
                {
                    QMasterKeep.Sort(CompareMKDynamic);
                    for (int jj = 0; jj < QMasterKeep.Count; jj++)
                    {
                        // Rank ties at the same level
                        if (jj > 0 && (QMasterKeep[jj].MKDynamic == QMasterKeep[jj - 1].MKDynamic))
                        {
                            if ((jj + 1 >= QMasterKeep.Count) || QMasterKeep[jj].MKDynamic != QMasterKeep[jj + 1].MKDynamic)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QMasterKeep[kk].MKRankDynamic = i + 1;
                            }
                        }
                        else
                        {
                            i = jj;   // First occurence 1 point below array values
                            QMasterKeep[jj].MKRankDynamic = jj + 1;
                        }
                    }
                }
                else
                {
                    QMasterKeep.Sort(CompareMKCurrent);
                    for (int jj = 0; jj < QMasterKeep.Count; jj++)
                    {
                        // Rank ties at the same level
                        if (jj > 0 && (QMasterKeep[jj].MKCurrent == QMasterKeep[jj - 1].MKCurrent))
                        {
                            if ((jj + 1 >= QMasterKeep.Count) || QMasterKeep[jj].MKCurrent != QMasterKeep[jj + 1].MKCurrent)
                            {
                                for (int kk = i; kk <= jj; kk++)
                                    QMasterKeep[kk].MKRank = i + 1;
                            }
                        }
                        else
                        {
                            i = jj;   // First occurence 1 point below array values
                            QMasterKeep[jj].MKRank = jj + 1;
                        }
                    }
                }
            }
        }
    }
}
