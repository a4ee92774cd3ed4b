using System;
using System.Collections.Generic;
using PMxCoreData;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Genetics
	{
	public partial class Population
		{
		/// <summary>
		/// Puts a removed animal back and updates the dynamic population figures incrementally
		/// instead of recomputing them. Returns false, with an optional warning, when the animal is
		/// null or not currently removed.
		/// </summary>
		public bool UnCull(PMxCoreData.Individual cull, bool showWarning)
			{
			int i, j, k;
			double sumKinKnown = 0.0, sumKinKnownV = 0.0, new2, old2, newsum2, oldsum2, rw, kr;
			double sumKVKnown = 0.0; // Sum of kin-noknown products, and kin weighted V.
			PMxCoreData.Individual ind;
			float k00, k01;
			double w, w2;

			if (cull == null)
				{
				if (showWarning) GenWarning("UnCullMissing");
				return false;
				}
			if (!cull.Culled)
				{
				if (showWarning) GenWarning("UnCullNotCulled");
				return false;
				}
			// Clears only a Culled disposition, so any other disposition set on the record is
			// kept.
			if (cull.Recs.disp == Disposition.Culled) cull.Recs.disp = 0;  // To remove cull information.
			m_ilCulls.Remove(cull); // No gurantee that this worked.
			// The weight form and counter form are distinct, as for groups the weight can be generated 
			//|from the number of males and females.
			m_NDynamic++; // Number of animals using PMx
			if (cull.Entity == Entity.Individual) m_NIndividualsDynamic++;
			else m_NGroupsDynamic++;
			// Weight w is the group size or 1, scaled by ploidy/popPloidy except for autosomal and
			// paternal mitochondrial inheritance. rw is that weight times the known fraction.
			new2 = cull.PedKnownUse;
			if (m_WtGroups) w = cull.Size;

			else w = 1.0;
			if (inheritMode != InheritanceMode.Autosomal && inheritMode != InheritanceMode.Maternal)

				w *= (double)cull.Ploidy / (double)popPloidy;
			rw = w * new2;  
			newsum2 = new2*new2;  // Two different sums allow a correct computation of GD even if the sum is weighted.
			if (m_NtotalDynamic + w > 0)
				{
				// These are running weighted means. For example, a mean of 0.8 over a total of 4,
				// plus w=1 with 0.4, gives (3.2+0.4)/5 = 0.72. They read m_NtotalDynamic before it
				// is raised below, so that update must stay after them.
				m_PedKnownDynamic = (m_PedKnownDynamic * m_NtotalDynamic + w * cull.PedKnownUse) / (m_NtotalDynamic + w);
				m_AnalKnownDynamic = (m_AnalKnownDynamic * m_NtotalDynamic + w * cull.AnalyticKnown) / (m_NtotalDynamic + w);
				m_CertainDynamic = (m_CertainDynamic * m_NtotalDynamic + w * cull.Certain) / (m_NtotalDynamic + w);
				m_CertaintyDynamic = (m_CertaintyDynamic * m_NtotalDynamic + w * cull.Certainty) / (m_NtotalDynamic + w);
				}
			else
				{
				m_AnalKnownDynamic = 0.0;
				m_PedKnownDynamic = 0.0;
				m_CertainDynamic = 0.0;
				m_CertaintyDynamic = 0.0;
				}
			m_NtotalDynamic += w;
			// With SkipUnknownPairs, an animal with no analytic known is counted again but takes
			// no part in any kinship sum.
			if (SkipUnknownPairs && cull.AnalyticKnown == 0)
				{
				cull.Culled = false; // Possible recyle, but no change to kinships
				return true;
				}

			i = cull.iMatrix;
			double tMKDynamic = 0.0;
			double tKVDynamic = 0.0;
			double sum1 = 0.0;
			double sum2 = 0.0;
			double sum  = 0.0;
			double sumV  = 0.0;
			double sum2Vx = 0.0;
			double sumVx  = 0.0;

			if (!cull.Founder || m_InclFounders)
				{
				// The pre-update totals are kept because the mean kinships of other animals are
				// rescaled from the old denominator to the new one.
				sumKinKnown = m_NumLivingDescendantsDynamic; // Previous value.
				m_NumLivingDescendantsDynamic += rw;
				sumKVKnown = m_NumLivingDescendantsDynamic2; // Pevious value.
				m_NumLivingDescendantsDynamic2 += rw;

				if (usingVx)
					{
					sumKinKnownV = m_KVsumDynamic; // Previous value.
					m_KVsumDynamic += rw * cull.Vx;
					}
				if (cull.FCurrent > -5)
					{
					oldsum2 = m_NInbreedingDynamic;
					m_NInbreedingDynamic += rw;
					if (m_NInbreedingDynamic > 0)
						m_MeanInbreedingDynamic = (m_MeanInbreedingDynamic * oldsum2 + rw * cull.FCurrent) / m_NInbreedingDynamic;
					else m_MeanInbreedingDynamic = 0.0;
					}
				if (useKnowns)
					{
					// With known kinships, the self term k_ii and the cross terms come from
					// calcKij rather than from products of known fractions.
					newsum2 = calcKij(geneticsAssumptions, cull, cull); // Initialize k_ii.
					new2 = cull.AnalyticKnown; // Avoid calls to calckij
					rw = new2 * w; //  Weighted known.
					sum2Vx = m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic; 
					m_NumKinshipGenomesDynamic += rw;
					// GD is stored as 1 - S/N^2, so S is recovered as (1 - GD) * N^2 using the old
					// N. For example, GD 0.9 with N 10 gives S = 10. The new terms are then added
					// to S.
					sum1 = (1.0 - m_GeneDiversityDynamic) * sum2Vx;
					sumKVKnown = m_NumKinshipGenomesDynamic2 * m_NumKinshipGenomesDynamic2; 
					m_NumKinshipGenomesDynamic2 += rw;
					sum2 = (1.0 - m_GeneDiversityDynamic2) * sumKVKnown;
					tMKDynamic += newsum2 * w * m_KinshipMatrix[i][i];
					sum += newsum2 * w;
					if (usingVx)
						{
						sumKinKnownV = m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic; 
						m_NumKinVGenomesDynamic += rw * vxBaseline;
						sumV = (1.0 - m_GeneValueDynamic) * sumKinKnownV;
						tKVDynamic += newsum2 * w * cull.Vx * m_KinshipMatrix[i][i];
						sumVx += newsum2 * w * cull.Vx;
						}
					}
				else // !useKnowns
					{
					sum1 = (1.0 - m_GeneDiversityDynamic) * sumKinKnown * sumKinKnown;
					sum2 = (1.0 - m_GeneDiversityDynamic2) * sumKVKnown * sumKVKnown;
					tMKDynamic += rw * m_KinshipMatrix[i][i];
					if (usingVx)

						{
						sumV = (1.0 - m_GeneValueDynamic) * sumKinKnownV * sumKinKnownV;
						tKVDynamic += rw * cull.Vx * m_KinshipMatrix[i][i];
						}
					}

				// The diagonal term of the returned animal, weighted twice by w because both
				// members of the pair are this animal.
				sum1 += newsum2 * w * w * m_KinshipMatrix[i][i];
				sum2 += newsum2 * w * w * m_KinshipMatrix[i][i];
				if (usingVx)
					{
					sumV += newsum2 * w * w * cull.Vx * cull.Vx * m_KinshipMatrix[i][i];
					}
				}
			// Each active, non-removed animal contributes to the returned animal's mean kinship.
			// In the same pass, its own mean kinship gains the returned animal.
			for (j = 0; j < m_ilActive.Count; j++) // Active animals.
				{
				ind = m_ilActive[j];
				if (!ind.Culled)
					{
					if (!SkipUnknownPairs || ind.AnalyticKnown != 0)
						{
						k = ind.iMatrix;
						// The kinship matrix is read only as [larger index][smaller index], so
						// every lookup orders the two indices this way.
						if (i > k) k00 = m_KinshipMatrix[i][k];
						else k00 = m_KinshipMatrix[k][i];
						old2 = ind.PedKnownUse; // Previous known
						kr = new2 * old2;
						if (useKnowns)
							{
							kr = calcKij(geneticsAssumptions, cull, ind);
							rw = kr * w; // cull.Ploidy/popPloidy is correctly handled by outer w.
							old2 = calcKij(geneticsAssumptions, ind, cull); // Only used once.
							}
						if (m_WtGroups) w2 = ind.Size;
						else w2 = 1.0;
						if (inheritMode != InheritanceMode.Autosomal && 
							inheritMode != InheritanceMode.Maternal)
							w2 *= (double)ind.Ploidy / (double)popPloidy;
						double rw2 = w2*old2;
						if (!cull.Founder || m_InclFounders)
							{
							if (!useKnowns)
								{
								if (m_NumLivingDescendantsDynamic > 0)
									ind.MKDynamic = (ind.MKDynamic * sumKinKnown + rw * k00) / m_NumLivingDescendantsDynamic;
								else ind.MKDynamic = -1.0;
								if (usingVx && m_KVsumDynamic > 0)
									ind.KVDynamic = (ind.KVDynamic * sumKinKnownV + rw * cull.Vx * k00) / m_KVsumDynamic;
								else ind.KVDynamic = -1.0;
								// The value is 4 times MK times the weighted count.
								ind.FOKEDynamic = 4 * ind.MKDynamic * m_NumLivingDescendantsDynamic;
								}
							else
								{
								// In this mode each animal keeps its own known-weight sum. It is
								// read, extended by rw and written back, so it stays in step with
								// MKDynamic.
								sumKinKnown = ind.GetSumKinKnown(probAssumptions);
								if (usingVx) sumKVKnown = ind.GetSumKVKnown(probAssumptions);
								if (sumKinKnown + rw > 0)
									{
									ind.MKDynamic = (ind.MKDynamic * sumKinKnown + rw * k00) / (sumKinKnown + rw);
									ind.SetSumKinKnown(probAssumptions, sumKinKnown + rw);
									}
								else ind.MKDynamic = -1.0;
								if (usingVx && sumKVKnown + rw * cull.Vx > 0)
									{
									ind.KVDynamic = (ind.KVDynamic * sumKVKnown + rw * cull.Vx * k00) / (sumKVKnown + rw * cull.Vx);
									ind.SetSumKVKnown(probAssumptions, sumKVKnown + rw * cull.Vx);
									}
								else ind.KVDynamic = -1.0;
								ind.FOKEDynamic = 4 * ind.MKDynamic * m_NumKinshipGenomesDynamic;
								}
							}
						if (!ind.Founder || m_InclFounders)
							{
							if (i != k)
								{
								tMKDynamic += rw2 * k00;
								if (usingVx) tKVDynamic += rw2 * ind.Vx * k00;
								if (useKnowns)
									{
									sum += rw2;
									if (usingVx) sumVx += rw2 * ind.Vx;
									}
								if (!cull.Founder || m_InclFounders)
									{
									// The off-diagonal terms count twice because the kinship sum
									// runs over both orders of each pair.
									sum1 += 2 * rw * rw2 * k00;
									sum2 += 2 * rw * rw2 * k00;
									if (usingVx) sumV += 2 * rw * cull.Vx * rw2 * ind.Vx * k00;
									}
								}
							}
						}
					}
				}
			// Planned pairs count as expected offspring only under autosomal inheritance. Their
			// weight is NKids times ProbSuccess.
			if (inheritMode == InheritanceMode.Autosomal)
				for (j = 0; j < m_plPairs.Count; j++)
					{
					PMxCoreData.Pair pair = (PMxCoreData.Pair)m_plPairs[j];
					if (!SkipUnknownPairs || pair.Known != 0)
						{
						Individual dam = pair.Dam;
						Individual sire = pair.Sire;
						double prob = pair.ProbSuccess * pair.NKids;
						double damKnown = dam.PedKnownUse;
						double new3 = sire.PedKnownUse;
						rw = new2 * (damKnown + new3) * 0.5;
						if (useKnowns)
							{
							damKnown = calcKij(geneticsAssumptions, dam, cull);
							new3 = calcKij(geneticsAssumptions, sire, cull);
							rw = 0.5 * (damKnown + new3);
							}
						old2 = (damKnown + new3) * 0.5;
						if (damKnown + new3 > 0)
							{
							int n = dam.iMatrix;
							int m = sire.iMatrix;
							if (i > n) k00 = m_KinshipMatrix[i][n];
							else k00 = m_KinshipMatrix[n][i];
							if (i > m) k01 = m_KinshipMatrix[i][m];
							else k01 = m_KinshipMatrix[m][i];
							// The pair weight is ProbSuccess when m_KinshipWt is positive, and
							// otherwise the pair's Known value.
							if (m_KinshipWt > 0) old2 = pair.ProbSuccess;
							else old2 = pair.Known;
							// prob is numkids times prob success
							float k12 = (float)((damKnown * k00 + new3 * k01) / (damKnown + new3));
							tMKDynamic += old2 * k12 * prob;
							if (usingVx) tKVDynamic += old2 * vxBaseline * k12 * prob;
							if (useKnowns)
								{
								sum += old2 * prob;
								if (usingVx) sumVx += old2 * prob * vxBaseline;
								}
							if (!cull.Founder || m_InclFounders)
								{
								sum1 += 2 * rw * w * prob * k12;
								if (usingVx) sumV += 2 * rw * w * cull.Vx * prob * vxBaseline * k12;
								}
							}
						}
					}
			// The accumulated kinship of the returned animal becomes a mean by dividing by the
			// same denominator that the other animals use in this mode.
			if (!useKnowns)
				{
				if (m_NumLivingDescendantsDynamic > 0)
					tMKDynamic /= m_NumLivingDescendantsDynamic;   // This is all the computations than need a culled animel. Others use dynamics.
				if (usingVx && m_KVsumDynamic > 0)
					tKVDynamic /= m_KVsumDynamic;   // This is all the computations than need a culled animel. Others use dynamics.
				cull.FOKEDynamic = 4 * tMKDynamic * m_NumLivingDescendantsDynamic;
				}
			else
				{
				if (sum > 0)
					tMKDynamic /= sum;   // This is all the computations than need a culled animel. Others use dynamics.
				if (usingVx && sumVx > 0)
					tKVDynamic /= sumVx;   // This is all the computations than need a culled animel. Others use dynamics.
				cull.FOKEDynamic = 4 * tMKDynamic * m_NumKinshipGenomesDynamic;
				}
			cull.MKDynamic = tMKDynamic;
			if (usingVx) cull.KVDynamic = tKVDynamic;
			// The flag is cleared before reranking, so the ranking includes this animal.
			cull.Culled = false;
			rankMK(true,true);  // Always rerank
			if (usingVx) rankKV(true,true);  // Always rerank
			// A founder that is left out changes no GD sums, so the GD values above would be
			// untouched anyway.
			if (cull.Founder && !m_InclFounders) return true; // Avoid GD computation
			if (!useKnowns) // Can be empty when all animals are culled by sex
				{
				// GD = 1 - S/N^2, and it is 0 when N is 0, for example when every animal has been
				// removed.
				if (m_NumLivingDescendantsDynamic > 0)
					m_GeneDiversityDynamic = (1.0 - sum1 / (m_NumLivingDescendantsDynamic * m_NumLivingDescendantsDynamic));
				else m_GeneDiversityDynamic = 0;
				if (m_NumLivingDescendantsDynamic2 > 0)
					m_GeneDiversityDynamic2 = (1.0 - sum2 / (m_NumLivingDescendantsDynamic2 * m_NumLivingDescendantsDynamic2));
				else m_GeneDiversityDynamic2 = 0;
				if (usingVx && m_KVsumDynamic > 0)
					m_GeneValueDynamic = (1.0 - sumV / (m_KVsumDynamic * m_KVsumDynamic));
				else m_GeneValueDynamic = 0;
				}
			else
				{
				if (m_NumKinshipGenomesDynamic > 0)
					m_GeneDiversityDynamic = (1.0 - sum1 / (m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic));
				else m_GeneDiversityDynamic = 0;
				if (m_NumKinshipGenomesDynamic2 > 0)
					m_GeneDiversityDynamic2 = (1.0 - sum2 / (m_NumKinshipGenomesDynamic2 * m_NumKinshipGenomesDynamic2));
				else m_GeneDiversityDynamic2 = 0;
				if (usingVx && m_NumKinVGenomesDynamic > 0)
					m_GeneValueDynamic = (1.0 - sumV / (m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic));
				else m_GeneValueDynamic = 0;
				}
			KWDynamicCalcs();
			return true;
			}
			
		/// <summary>
		/// Removes animals from the available list, one at a time, starting from the end of the
		/// sorted order. A negative nculls does nothing and returns 0. When nculls is 0, removal
		/// goes on until a removal lowers GD. That last removal is undone and is not counted.
		/// </summary>
		public int AutoCull(List<PMxCoreData.Individual> availList, int nculls, AutoCullScheme scheme)
			{
			int i, nDone = 0;
			PMxCoreData.Individual offer;
			List<PMxCoreData.Individual> poolList = new List<PMxCoreData.Individual>();

			// The list of automatic removals is cleared on every call, including the early return.
			m_ilAutoCull.Clear();
			if (nculls < 0) return 0;

			for (i = 0; i < availList.Count; i++)
				{
				if (!availList[i].Culled) poolList.Add(availList[i]);
				}
			//Cullscheme 0 = MK, 1 = KW, 2 = this without regard to Vx, 3 = KV, 4 = K*V
			if (scheme == AutoCullScheme.DynamicMK)poolList.Sort(CompareMKDynamic);
			else if (scheme == AutoCullScheme.DynamicGD) poolList.Sort(CompareCullGDDynamic);
			else if (scheme == AutoCullScheme.DynamicGV)poolList.Sort(CompareCullGVDynamic);
			else if (scheme == AutoCullScheme.DynamicKV) poolList.Sort(CompareKVDynamic);
			else if (scheme == AutoCullScheme.CullValue) poolList.Sort(CompareCullValDynamic);
			// Each removal changes the dynamic values, so the pool is sorted again after every
			// step.
			for (i = poolList.Count - 1; i >= 0; i--)// Moust kin first
				{
				offer = (PMxCoreData.Individual)poolList[i];
				double startGD = m_GeneDiversityDynamic;
				DoCull(offer);
				m_ilAutoCull.Add(offer);  // Vector of culled soon ot be uncull.
				nDone++;
				if (nculls == 0)
					{
					if (startGD > m_GeneDiversityDynamic)
						{
						// Puts back only the removal that lowered GD. Earlier removals in this
						// call stay in effect.
						UnCull(offer);
						return nDone - 1;
						}
					}
				else if (nDone >= nculls) return nDone;  // target reached...
				poolList.Remove(offer);
				if (poolList.Count == 0) return nDone; // Nothing more to do.
				// resort list, as this patron has used one animal, and things have changed.
				if (scheme == AutoCullScheme.DynamicMK)poolList.Sort(CompareMKDynamic);
				else if (scheme == AutoCullScheme.DynamicGD) poolList.Sort(CompareCullGDDynamic);
				else if (scheme == AutoCullScheme.DynamicGV)poolList.Sort(CompareCullGVDynamic);
				else if (scheme == AutoCullScheme.DynamicKV) poolList.Sort(CompareKVDynamic);
				else if (scheme == AutoCullScheme.CullValue) poolList.Sort(CompareCullValDynamic);
				}

			return nDone;
			}
		public int AutoCull(int nculls, AutoCullScheme scheme)  // Target for MK is NI
			{
			return AutoCull(m_ilActive, nculls, scheme);
			}

		// maxkids, maxMkids and maxFkids should be integer to prevent mysiterious failures.
		public double LifetimeReproGoals(AutoPairScheme scheme, List<PMxCoreData.Individual> availList, int Target, double maxMKids,
			double maxFKids, int Limit, bool VxMult, bool allowDead)
			{
			// Goal is to get close to target in total number of progeny, or TBV or progeny with TBV, within limits.
			// using two sexes.
			// allowDead is overridden here, so the argument has no effect.
			allowDead = false;  
			// Returns -1 for nonpositive limits, a Target below 1, or a Limit below Target.
			if (maxFKids <= 0 || maxMKids <= 0 || Target < 1 || Limit < Target) return -1.0;
			if (VxMult && m_VxFemale.Count == 0)
				{
				GenWarning("NoVx");
				return m_GeneDiversityDynamic;
				}
			if (scheme != AutoPairScheme.DynamicBreedValue)
				{
				GenWarning("AutoPairSchemeInvalid");
				return m_GeneDiversityDynamic;
				}
			IsInitializing = true;
			double bestGD;
			// The per-sex bounds are truncated to integers. For example, 2.9 becomes 2.
			int Fbound = (int)maxFKids;
			int Mbound = (int)maxMKids;
			int i;
			int FSexc = 0, MSexc = 0, counter;
			int totDone = 0;
			int PListLim, startPairs;
			int startPList;
			List<PMxCoreData.Individual> MList = new List<PMxCoreData.Individual>();
			List<PMxCoreData.Individual> FList = new List<PMxCoreData.Individual>();
			// Removals made from here on are found by their position after startPList, so they can
			// be undone at the end.
			startPList = m_ilCulls.Count;
			bool queried = false; 

			for (i = 0; i < availList.Count; i++)
				{
				if (!availList[i].Culled && availList[i].GenManaged)
					{
					availList[i].LifetimeReproGoal = 0;
					if (availList[i].Sex == SexCode.Male)
						{
						MList.Add(availList[i]);
						MSexc++;
						}
					else if (availList[i].Sex == SexCode.Female)
						{
						FList.Add(availList[i]);
						FSexc++;
						}
					else
						{
						// The question is asked once. After OK, this and every later non-male,
						// non-female animal is removed for the run.
						if (availList[i].Sex == SexCode.Hermaphrodite && !queried)
							{
							DialogResult hdrs = MessageBox.Show("Lifetime Reproductive Goals algorithms do not work for Hermaphrodites. " + 
								"Hit OK to exclude Hermaphrodites, or Cancel to exit.", "PMx Warning", MessageBoxButtons.OKCancel);
							if (hdrs == DialogResult.Cancel)
								{
								for (i = m_ilCulls.Count - 1; i >= startPList; i--)
									{
									UnCull(m_ilCulls[i]);
									}
								IsInitializing = false;
								return m_GeneDiversityDynamic;
								}
							else queried = true;
							}
						DoCull(availList[i]);
						}
					}
				}
			PListLim = startPairs = PairList.Count;  // This is the starting point for the first goal pass.
			for (i = 0; i < startPairs; i++)
				{
				if (FList.Contains(PairList[i].Dam))
					{
					// Add assumed sucess to female goal, and male if this pair uses that specific male.
					PairList[i].Dam.LifetimeReproGoal += (int)(PairList[i].NKids * PairList[i].ProbSuccess);
					totDone += (int)(PairList[i].NKids * PairList[i].ProbSuccess);
					if (MList.Contains(PairList[i].Sire))
						PairList[i].Sire.LifetimeReproGoal  += (int)(PairList[i].NKids * PairList[i].ProbSuccess);
					}
				}
			if (totDone >= Target)
				{
				// The removals are undone newest first, back to the starting count, so the
				// population returns to its state on entry.
				for (i = m_ilCulls.Count - 1; i >= startPList; i--)
					{
					UnCull(m_ilCulls[i]);
					}
				IsInitializing = false;
				return m_GeneDiversityDynamic;// Early exit!! Starting GD regardless of number of culls made.
				}

			// Do unpaired selection first. Pairs and FTBV will exceed all of Target, Lim, maxFKids, maxMkids.
			if (MSexc - FSexc != 0)
				{
				MSexc -= AutoCull(MList, MSexc - FSexc, 0); 
				FSexc -= AutoCull(FList, FSexc - MSexc, 0);
				}
			// This sets how many paired removals bring the males, the females and the done count
			// near Target. For example, 5 males, 5 females, 0 done and Target 6 give (5+5+0+1-6)/2
			// = 2 rounds.
			counter = (MSexc + FSexc + totDone + 1 - Target) / 2;
			for (i = 0; i < counter; i++)  // Remove with respect to pairs.
				{
				FSexc -= AutoCull(FList, 1, 0);
				MSexc -= AutoCull(MList, 1, 0);
				}

			bool cullQ = false;
			int nPairsLoop;
			while (FSexc > 1 && MSexc > 1)
				{
				// First cull count is to drive eventually a normal termination of the loop.
				// whether Vx is used or not only counts males are truly matters.
				// However, culls that exceed progeny should not be attempted.
				// The code can't easily tell progegny culled from progeny possible over numpairs, 
				// so problems are expected near the end.
				nPairsLoop = Limit - (FSexc + MSexc + totDone);
				// The number of pairs asked for is capped so that the done count does not pass
				// Target.
				if (nPairsLoop + totDone > Target)
					nPairsLoop = Target - totDone;
				totDone += AutoPair(scheme, MList, FList, 1.1, nPairsLoop, maxMKids, 1.0, 1.0, maxFKids, VxMult);
				// This loop borrowed from AutoPair. Unlike AutoPair, 
				// end of work is determined by totDone.
				for (i = PListLim; i < PairList.Count; i++)
					{
					// With VxMult, each parent's bound is scaled by its own Vx and rounded. For
					// example, Vx 0.6 with a limit of 4 gives 2.
					if (VxMult) // transform Fbound and Mbound here
						{
						Fbound = (int)(0.5 + PairList[i].Dam.Vx * maxFKids);
						Mbound = (int)(0.5 + PairList[i].Sire.Vx * maxMKids);
						}
					if (FSexc > 1 && ((PMxCoreData.Individual)PairList[i].Dam).nPairs >= Fbound && !((PMxCoreData.Individual)PairList[i].Dam).Culled)
						{
						cullQ = DoCull((PMxCoreData.Individual)PairList[i].Dam);
						FSexc--; // Need to correct if female dead.
						}
					if (MSexc > 1 && ((PMxCoreData.Individual)PairList[i].Sire).nPairs >= Mbound 
						&& !((PMxCoreData.Individual)PairList[i].Sire).Culled)
						{
						DoCull((PMxCoreData.Individual)PairList[i].Sire);
						MSexc--;
						}
					}
				// Later passes look only at pairs added after this point.
				PListLim = PairList.Count;// Next time only look for the new ones.
				if (!cullQ)
					{
					MSexc -= AutoCull(MList, 1, 0);
					}
				if (FSexc - MSexc != 0)
					{
					FSexc -= AutoCull(FList, FSexc - MSexc, 0);
					MSexc -= AutoCull(MList, MSexc - FSexc, 0);
					}
				cullQ = false;
				counter = System.Math.Min((MSexc + FSexc + totDone - Target) / 2,MSexc + totDone - Target);
				for (i = 0; i < counter; i++)  // Remove with respect to pairs.
					{
					FSexc -= AutoCull(FList, 1, 0);
					MSexc -= AutoCull(MList, 1, 0);
					}
				}
			if (FSexc > 0 && MSexc > 0)
				totDone += AutoPair(scheme, MList, FList, 1.1, Target - totDone, maxMKids, 1.0, 1.0, maxFKids, VxMult);
			if (FSexc > 0)
				FSexc -= AutoCull(FList, FSexc, 0);
			if (MSexc > 0)
				MSexc -= AutoCull(MList, MSexc, 0);
			// GD is captured before the removals are undone. The undo restores the starting
			// figures.
			bestGD = m_GeneDiversityDynamic; // Backup some GD changes...
			for (i = m_ilCulls.Count - 1; i >= startPList; i--)
				{
				UnCull(m_ilCulls[i]);
				}
			// Each trial pair adds one to both parents' goals and is then removed. Going backward
			// keeps the indices valid while UnPair shrinks the list.
			for (i = PairList.Count - 1; i >= startPairs; i--)
				{// Rarely occurs if limits are low.
				PairList[i].Dam.LifetimeReproGoal++;
				PairList[i].Sire.LifetimeReproGoal++;
				UnPair(i);
				}
			IsInitializing = false;
			return bestGD;
			}
		public double LifetimeReproGoals(int Target, double maxMKids, double maxFKids, int Limit, bool VxMult,
			bool allowDead)
			{
			return LifetimeReproGoals(AutoPairScheme.DynamicBreedValue, m_ilSelected, Target, maxMKids, maxFKids, Limit, VxMult, allowDead);
			}
			
		/// <summary>
		/// Only the first character after trimming decides the result. A null, empty or blank string
		/// gives false.
		/// </summary>
		private bool PedFileBoolParse(string s)  // Allows for several locale dependent returns.
			{
			if (s == null || s.Trim() == "") return false;
			s = s.Trim();
			char c = s[0]; // Accept anything starting with T, t or y
				
			return (c == 'T' || c == 't' || c == '1' || c == 'y' || c == 'Y');
			}
		private bool PedFileBoolParse(char c)  // Allows for several locale dependent returns.
			{
			return (c == 'T' || c == 't' || c == '1' || c == 'y' || c == 'Y');
			}
		/// <summary>
		/// Searches a list of animals for a given ID.
		/// </summary>
		/// <param name="gan">Search string for the ID.</param>
		/// <param name="searchList">List of Individual to be searched.</param>
		/// <returns>The animal or null if not found.</returns>
		public static PMxCoreData.Individual GetIndividual(string gan, List<PMxCoreData.Individual> searchList)
			{
			int i = 0, j = -1;
			gan = gan.Trim();
			if (gan.EndsWith("  U")) gan = gan.Replace("  U", "");
			while (i < searchList.Count && j < 0)
				{
				if (string.Compare(((PMxCoreData.Individual)searchList[i]).ID, gan, true) == 0) j = i; 
				else i++;
				}
			if (j >= 0) return searchList[j];
			return null;
			}
		/// <summary>
		/// Searches the population for a certain individual.
		/// </summary>
		/// <param name="gan">Search string for the ID.</param>
		/// <returns>The animal or null if not found.</returns>
		public PMxCoreData.Individual GetIndividual(string gan)
			{
			gan = gan.Trim();
			if (gan.EndsWith("  U")) gan = gan.Replace("  U", "");
			return GetIndividual(gan, m_ilMaster);
			}
		public PMxCoreData.Founder GetFounder(string gan)
			{
			int i = 0, j = -1;
			gan = gan.Trim();
			if (gan.EndsWith("  U")) gan = gan.Replace("  U", "");
			while (i < m_ilFounder.Count && j < 0)
				{
				if (string.Compare(((PMxCoreData.Individual)m_ilFounder[i]).ID, gan, true) == 0) j = i; 
				else i++;
				}
			if (j >= 0) return (PMxCoreData.Founder)m_ilFounder[j];
			return null;
			}
		/// <summary>
		/// When no mnemonic matches, the first location is returned. When there are no locations at
		/// all, a new entry named UNKNOWN is returned.
		/// </summary>
		public LocationInfo GetLocationInfo(string mnem)
			{
			if (locations.Count > 0)
				{
				for (int i = 0; i < locations.Count; i++)
					{
					if (string.Compare(locations[i].mnemonic.Trim(), mnem.Trim(), true) == 0) return locations[i];
					}
				return locations[0];
				}
			else return new LocationInfo {mnemonic = "UNKNOWN"};
			}

		/// <summary>
		/// Returns the index of the row for that year, not a count, or -1 when the year is absent.
		/// </summary>
		public int GetAnnualPop(int yr) // Obsolete method for PMx 1.5 and earlier.
			{
			int i = 0;
			for (; i < m_AnnualPops.Count; i++)
				{
				if (yr == m_AnnualPops[i].AYear) break;
				}
			if (i < m_AnnualPops.Count) return i;
			else return -1;
			}	
		/// <summary>
		/// Kinship of two individuals, restricted to pedigree content for currently selected individuals and 
		/// relatives of those individuals.
		/// </summary>
		/// <param name="gan1">ID on one individual to be searched for in the PMx individuals list.</param>
		/// <param name="gan2">ID of the other individual to be searched.</param>
		/// <returns>Kinship.</returns>
		public double GetKinship(string gan1, string gan2)
			{
			PMxCoreData.Individual ind1 = GetIndividual(gan1.Trim()), ind2 = GetIndividual(gan2.Trim());
			if (ind1 == null || ind2 == null)
				{
				GenWarning("AnimalMissing", " ID=" + (ind1 == null ? gan1 : gan2));
				return -1.0;
				}
			return GetKinship(ind1, ind2);
			}
		/// <summary>
		/// Kinship of two individuals, restricted to pedigree content for currently selected individuals and 
		/// relatives of those individuals.
		/// </summary>
		/// <param name="ind1">One individual.</param>
		/// <param name="ind2">The other individual.</param>
		/// <returns>Kinship.</returns>
		public double GetKinship(PMxCoreData.Individual ind1, PMxCoreData.Individual ind2)
			{
			int row = ind1.iMatrix;
			if (row < 0 || row >= this.m_ilMatrix.Count)
				{
				GenWarning("AnimalMissing", " ID=" + ind1.ID);
				return -1.0;
				}
			int col = ind2.iMatrix;
			if (col < 0 || col >= this.m_ilMatrix.Count)
				{
				GenWarning("AnimalMissing", " ID=" + ind2.ID);
				return -1.0;
				}
			if (row > col) return m_KinshipMatrix[row][col];
			else return m_KinshipMatrix[col][row];
			}

		/// <summary>
		/// Known relation of two individuals, restricted to pedigree content for currently selected individuals and 
		/// relatives of those individuals.
		/// </summary>
		/// <param name="gan1">ID on one individual to be searched for in the PMx individuals list.</param>
		/// <param name="gan2">ID of the other individual to be searched.</param>
		/// <returns>Known Kinship.</returns>
		public double GetKinKnown(string gan1, string gan2)
			{
			PMxCoreData.Individual ind1 = GetIndividual(gan1.Trim()), ind2 = GetIndividual(gan2.Trim());
			if (ind1 == null || ind2 == null)
				{
				GenWarning("AnimalMissing", " ID=" + (ind1 == null ? gan1 : gan2));
				return -1.0;
				}
			return GetKinKnown(ind1, ind2);
			}
		/// <summary>
		/// Known kinship of two individuals, restricted to pedigree content for currently selected individuals and 
		/// relatives of those individuals.
		/// </summary>
		/// <param name="ind1">One individual.</param>
		/// <param name="ind2">The other individual.</param>
		/// <returns>Kinship.</returns>
		public double GetKinKnown(PMxCoreData.Individual ind1, PMxCoreData.Individual ind2)
			{
			// Without known kinships, the value is the product of the two known fractions and
			// needs no matrix index.
			if (!useKnowns) return ind1.PedKnownUse * ind2.PedKnownUse;
			int row = ind1.iMatrix;
			if (row < 0 || row >= this.m_ilMatrix.Count)
				{
				GenWarning("AnimalMissing", " ID=" + ind1.ID);
				return -1.0;
				}
			int col = ind2.iMatrix;
			if (col < 0 || col >= this.m_ilMatrix.Count)
				{
				GenWarning("AnimalMissing", " ID=" + ind2.ID);
				return -1.0;
				}
			return m_KnownMatrix[row][col];
			}
		/// <summary>
		/// The three lists are parallel. Entry n of each describes one fixed kinship, so they must
		/// always be added to together.
		/// </summary>
		public bool SetFixedKinship(PMxCoreData.Individual ind1, PMxCoreData.Individual ind2, float kin)
			{
			if (ind1 == null || ind2 == null) return false;
			FixedKinRows.Add(ind1);
			FixedKinCols.Add(ind2);
			FixedKinships.Add(kin);
			hasFixedKinships = true;
			return true;
			}
		public bool SetFixedKinship(string gan1, string gan2, float kin)
			{
			return SetFixedKinship(GetIndividual(gan1.Trim()), GetIndividual(gan2.Trim()), kin);
			}


		/// <summary>
		/// Kinship matrix of two independent sets of individuals, restricted to pedigree content for currently selected individuals and 
		/// relatives of those individuals.
		/// </summary>
		/// <param name="RowList">A ordered list of Individuals</param>
		/// <param name="ColList">An orderd list of other Individuals.</param>
		/// <returns>Rows by columns array of kinships, or null in case of an error - currently, running before a computation from scratch.</returns>
		public float [,] GetSubMatrix(List<PMxCoreData.Individual> RowList, List<PMxCoreData.Individual> ColList)
			{
			int i, j, row, col;
			float[,] areturn = new float[RowList.Count,ColList.Count];
			for (i = 0; i < RowList.Count; i++)
				{
				row = m_ilMatrix.IndexOf(RowList[i]);
				if (row < 0 || row >= m_ilMatrix.Count)
					{
					GenWarning("AnimalMissing", " ID=" + RowList[i].ID);
					return null;
					}
				for (j = 0; j < ColList.Count; j++)
					{
					col = m_ilMatrix.IndexOf(ColList[j]);
					if (col < 0 || col >= m_ilMatrix.Count)
						{
						GenWarning("AnimalMissing", " ID=" + ColList[j].ID);
						return null;
						}
					if (row > col) areturn[i,j] = m_KinshipMatrix[row][col];
					else areturn[i, j] = m_KinshipMatrix[col][row];
					}
				}
			return areturn;
			}
		
		// Very similar to COND, but restricted to members of m_ilsSelected
		// now computes mean kinship directly.
		public bool traceFounders()
			{
			int i, k;
			double rw = 1.0;
			double tVal;
			for (i = 0; i < m_ilMatrix.Count; i++)
				{
				PMxCoreData.Individual ind = m_ilMatrix[i];
				if (!ind.Founder)
					{
					ind.myFounders.Clear();
					ind.myFounderContrib.Clear();
					if (m_WtGroups) rw = ind.Size;
					foreach (PMxCoreData.Founder f in m_ilFounder)
						{
						if ((k = f.iMatrix) < 0)
							{
							this.GenAbort("FounderMissing");
							return false;
							}
						tVal = calcKij(geneticsAssumptions, ind, f);
						float tVal2;
						if (k > i) tVal2 = m_KinshipMatrix[k][i];
						else tVal2 = m_KinshipMatrix[i][k];
						// This overwrites any kinship input on the founders, no option to show in report.
						if (tVal2 > 0)
						    {
				    		double tVal3 = rw * tVal * tVal2 * f.Ploidy * ind.Ploidy / popPloidy; 
    						ind.myFounders.Add(f);
    						ind.myFounderContrib.Add(tVal3);
					        }
					    }
					}
				}
			return true;
			}


		}
	}
