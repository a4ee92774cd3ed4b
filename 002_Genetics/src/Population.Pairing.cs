/*
 * Keeps a running "dynamic" projection of population genetics as breeding pairs are added, and
 * scores candidate pairs against that projection. DoPair appends a Pair to m_plPairs and advances
 * the dynamic totals by the pair's expected offspring (probability of success times number of
 * kids). It then re-weights every active individual's dynamic mean kinship and KV, rebuilds gene
 * diversity and gene value, reranks, and calls KWDynamicCalcs. TestPair runs the same arithmetic
 * into the m_*Test fields without adding a pair or changing the dynamic totals. calcKij and
 * calcWtValue blend known kinship with m_KinshipWt according to the chosen GeneticsAssumptions.
 * Every off-diagonal kinship lookup reads m_KinshipMatrix as [larger index][smaller index].
 */
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Genetics {
	/// <summary>
	/// Contains the global population status and analytic calculation routines.
	/// </summary>
	public partial class Population {
		/// <summary>
		/// Assigns competition ranks (tied values share the lowest rank of their run) to non-culled
		/// active individuals. The order comes from CompareKVDynamic or CompareKVCurrent. The ranks
		/// go to KVRankDynamic when dynamic is true and to KVRank otherwise. With bySex true, sires
		/// and dams are ranked in separate lists. For example, sorted values a, b, b, c get ranks
		/// 1, 2, 2, 4.
		/// </summary>
		private void rankKV(bool bySex, bool dynamic) {
			int start = 0;
			if (bySex) {
				List<Individual> dams = new List<Individual>();
				List<Individual> sires = new List<Individual>();
				foreach (Individual ind in m_ilActive) {
					// Males and hermaphrodites go to the sire list, so they are tested before the
					// female branch.
					if (ind.Sex == SexCode.Male || ind.Sex == SexCode.Hermaphrodite) {
						if (!ind.Culled) {
							sires.Add(ind);
						}
					} else if (ind.Sex == SexCode.Female || ind.Sex == SexCode.Hermaphrodite) {
						if (!ind.Culled) {
							dams.Add(ind);
						}
					}
				}
				if (dynamic) {
					sires.Sort(CompareKVDynamic);
					dams.Sort(CompareKVDynamic);
					for (int i = 0; i < sires.Count; i++) {
						// A value equal to its predecessor extends a tie run that began at start.
						// The run is written only at its last member, when the list ends or the
						// next value differs. Tracing a, b, b, c: i=1 sets start=1 and rank 2; i=2
						// closes the run and gives indices 1..2 rank 2; i=3 sets start=3 and rank
						// 4.
						if (i > 0 && sires[i].KVDynamic == sires[i - 1].KVDynamic) {
							//if i exceeds count, or next pair is not equal value
							if (i + 1 >= sires.Count || sires[i].KVDynamic != sires[i + 1].KVDynamic) {
								for (int j = start; j <= i; j++) {
									sires[j].KVRankDynamic = start + 1;
								}
							}
						} else {
							// A new value opens a run, and its rank is its 1-based position.
							start = i;
							sires[i].KVRankDynamic = i + 1;
						}
					}
					// start is not reset here, but every dam run opens through the else branch,
					// which sets start before any tie can close.
					for (int i = 0; i < dams.Count; i++) {
						if (i > 0 && dams[i].KVDynamic == dams[i - 1].KVDynamic) {
							if (i + 1 >= dams.Count || dams[i].KVDynamic != dams[i + 1].KVDynamic) {
								for (int j = start; j <= i; j++) {
									dams[j].KVRankDynamic = start + 1;
								}
							}
						} else {
							start = i;
							dams[i].KVRankDynamic = i + 1;
						}
					}
				} else {
					sires.Sort(CompareKVCurrent);
					dams.Sort(CompareKVCurrent);
					for (int i = 0; i < sires.Count; i++) {
						// This provisional rank is overwritten in both branches below, either at
						// the close of a tie run or when a new run opens.
						sires[i].KVRank = i + 1;
						if (i > 0 && sires[i].KVCurrent == sires[i - 1].KVCurrent) {
							if (i + 1 >= sires.Count || sires[i].KVCurrent != sires[i + 1].KVCurrent) {
								for (int j = start; j <= i; j++) {
									sires[j].KVRank = start + 1;
								}
							}
						} else {
							start = i;
							sires[i].KVRank = i + 1;
						}
					}
					for (int i = 0; i < dams.Count; i++) {
						if (i > 0 && dams[i].KVCurrent == dams[i - 1].KVCurrent) {
							if (i + 1 >= dams.Count || dams[i].KVCurrent != dams[i + 1].KVCurrent) {
								for (int j = start; j <= i; j++) {
									dams[j].KVRank = start + 1;
								}
							}
						} else {
							start = i;
							dams[i].KVRank = i + 1;
						}
					}
				}
			} else {
				// Ranks the sexes together in one list. Only culled individuals are left out.
				List<Individual> everyone = new List<Individual>();
				foreach (Individual ind in m_ilActive) {
					if (!ind.Culled) {
						everyone.Add(ind);
					}
				}
				if (dynamic) {
					everyone.Sort(CompareKVDynamic);

					for (int i = 0; i < everyone.Count; i++) {
						if (i > 0 && everyone[i].KVDynamic == everyone[i - 1].KVDynamic) {
							if (i + 1 >= everyone.Count || everyone[i].KVDynamic != everyone[i + 1].KVDynamic) {
								for (int j = start; j <= i; j++) {
									everyone[j].KVRankDynamic = start + 1;
								}
							}
						} else {
							start = i;
							everyone[i].KVRankDynamic = i + 1;
						}
					}
				} else {
					everyone.Sort(CompareKVCurrent);
					for (int i = 0; i < everyone.Count; i++) {
						if (i > 0 && everyone[i].KVCurrent == everyone[i - 1].KVCurrent) {
							if (i + 1 >= everyone.Count || everyone[i].KVCurrent != everyone[i + 1].KVCurrent) {
								for (int j = start; j <= i; j++) {
									everyone[j].KVRank = start + 1;
								}
							}
						} else {
							start = i;
							everyone[i].KVRank = i + 1;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns m_NumKinshipGenomes for pA minus the square root of that count squared, less
		/// ind's known-matrix entries against each counted individual. The diagonal entry is taken
		/// once and every other entry twice. For example, a count of 10 with a self entry of 0.5
		/// and one other entry of 0.25 gives num = 100 - 0.5 - 0.5 = 99, so the result is about 10
		/// - 9.95 = 0.05.
		/// </summary>
		private double calcDiffNkin(ProbAssumptions pA, Individual ind) {
			double ret = 0;

			ret = m_NumKinshipGenomes[(int)pA];

			// A zero count short-circuits to 0 before any square root is taken.
			if (ret == 0)
				return 0;
			int i = ind.iMatrix;
			double num = ret * ret;
			foreach (Individual iterate in m_ilActive) {
				// Founders contribute only when m_InclFounders is set.
				if (!iterate.Founder || m_InclFounders) {
					int j = iterate.iMatrix;
					double z = 2;
					if (i == j)
						z = 1;
					num -= z * m_KnownMatrix[i][j];
				}
			}
			ret -= System.Math.Sqrt(num);
			return ret;
		}

		/// <summary>
		/// Adjusts weighted values for nonstandard conditions
		/// </summary>
		/// <param name="ga">Overall procedure</param>
		/// <param name="val">Value to be adjusted</param>
		/// <param name="ind">Current individual</param>
		public double calcWtValue(GeneticsAssumptions ga, Individual ind, double val) {
			// kuse starts at 1 and loses 0.5 for each parent that has more than one candidate
			// whose first probability is below 0.99. So under OmitUncertain, with both parents
			// uncertain, kuse is 0.
			ProbAssumptions pA = GAtoProbAssump(ga);
			double kuse = 1;
			if (pA == ProbAssumptions.OmitUncertain) {
				if (ind.SireProb.Count > 1 && ind.SireProb[0] < 0.99) {
					kuse -= 0.5;
				}
				if (ind.DamProb.Count > 1 && ind.DamProb[0] < 0.99) {
					kuse -= 0.5;
				}
			}
			// Wild assumptions ignore val and return kuse alone. OmitUnk assumptions and clonal
			// individuals return val unchanged.
			if (ga == GeneticsAssumptions.Wild_ProbParents || ga == GeneticsAssumptions.Wild_LikelyParents ||
				ga == GeneticsAssumptions.Wild_OmitUncertain) {
				return kuse;
			} else if (ga == GeneticsAssumptions.OmitUnk_ProbParents
				|| ga == GeneticsAssumptions.OmitUnk_LikelyParents
				|| ga == GeneticsAssumptions.OmitUnk_OmitUncertain
				|| ind.MatingType == MatingType.Clonal) {
				return val;
			} else {
				// Blends kuse and val by m_KinshipWt. For example, with a weight of 0.2, kuse of
				// 0.5 and val of 0.8, the result is 0.1 + 0.64 = 0.74.
				val = m_KinshipWt * kuse + (1 - m_KinshipWt) * val;
				return val;
			}
		}

		/// <summary>
		/// Calculate kinship between two individuals
		/// </summary>
		/// <param name="ga">Analysis type</param>
		/// <param name="ind">First individual</param>
		/// <param name="indj">Second individual</param>
		public double calcKij(GeneticsAssumptions ga, Individual ind, Individual indj) {
			// Same kuse and assumption handling as calcWtValue. Only ind's parentage affects kuse,
			// so the result is not symmetric in ind and indj.
			ProbAssumptions pA = GAtoProbAssump(ga);
			double kuse = 1;
			if (pA == ProbAssumptions.OmitUncertain) {
				if (ind.SireProb.Count > 1 && ind.SireProb[0] < 0.99) {
					kuse -= 0.5;
				}
				if (ind.DamProb.Count > 1 && ind.DamProb[0] < 0.99) {
					kuse -= 0.5;
				}
			}
			// The Wild branch returns before any matrix index is checked, so a missing individual
			// is not reported here.
			if (ga == GeneticsAssumptions.Wild_ProbParents || ga == GeneticsAssumptions.Wild_LikelyParents ||
				ga == GeneticsAssumptions.Wild_OmitUncertain) {
				return kuse;
			}
			int i = ind.iMatrix;
			if (i < 0) {
				GenAbort("AnimalMissing", " ID=" + ind.ID);
				return 0;
			}
			// Without useKnowns the value is ind's own pedigree-known fraction and indj is not
			// consulted. With useKnowns it is the pairwise known-matrix entry, clamped to be
			// non-negative.
			double ret = ind.GetPedKnown(pA);
			if (useKnowns) {
				int j = indj.iMatrix;
				if (j < 0) {
					GenAbort("AnimalMissing", " ID=" + indj.ID);
					return 0;
				}
				ret = m_KnownMatrix[i][j];
				if (ret < 0) {
					ret = 0;
				}
			}
			if (ga == GeneticsAssumptions.OmitUnk_ProbParents
				|| ga == GeneticsAssumptions.OmitUnk_LikelyParents
				|| ga == GeneticsAssumptions.OmitUnk_OmitUncertain
				|| ind.MatingType == MatingType.Clonal)
				return ret;

			// Same weighted blend as calcWtValue, with the kinship value taking the place of val.
			ret = m_KinshipWt * kuse + (1 - m_KinshipWt) * ret;
			return ret;
		}

		/// <summary>
		/// For each non-culled active individual, measures how breeding it alone, and then culling
		/// it, would change dynamic gene diversity and value. The code reads the m_*Test fields
		/// that TestSoloParent and TestCull leave behind. It must run after DoPair has finished
		/// updating the dynamic totals.
		/// </summary>
		private void KWDynamicCalcs() {
			// Baseline against which each individual's breed and cull outcomes are compared.
			double dd = m_GeneDiversityDynamic * (1 - 1 / (2 * m_KnownTotalDynamic));
			for (int i = 0; i < m_ilActive.Count; i++) {
				Individual ind = m_ilActive[i];
				if (ind.Culled)   //if ind has been culled, move to next i
					continue;
				TestSoloParent(ind, true);
				ind.BreedDeltaGDyn = m_GeneDiversityTest - m_GeneDiversityDynamic;
				if (usingVx) {
					ind.BreedDeltaGVDyn = m_GeneValueTest - m_GeneValueDynamic;
				}
				// Projected known total when this individual's test outcome is added. The effect
				// stays 0 unless both this and the current known total are positive, so the result
				// of a division by a zero total is discarded.
				double total = m_KnownTotalDynamic + m_KnownTest * m_NtotalDynamic;
				double ee = m_GeneDiversityTest * (1 - (1 / (total)));
				if ((total) > 0 && m_KnownTotalDynamic > 0) {
					ind.BreedKWDyn = ee - dd;
				} else {
					ind.BreedKWDyn = 0;
				}
				// TestCull overwrites the same test fields, so the breed effects above must be
				// stored first.
				TestCull(ind, true);
				ind.CullDeltaGDyn = m_GeneDiversityTest - m_GeneDiversityDynamic;
				if (usingVx) {
					ind.CullDeltaGVDyn = m_GeneValueTest - m_GeneValueDynamic;
				}
				total = m_KnownTotalDynamic + m_KnownTest * m_NtotalDynamic;
				ee = m_GeneDiversityTest * (1 - (1 / (total)));
				if ((total) > 0 && m_KnownTotalDynamic > 0) {
					ind.CullKWDyn = ee - dd;
				} else {
					ind.CullKWDyn = 0;
				}
			}
		}

		/// <summary>
		/// Records each pairing with discrete probabilistic values for average kinship, average mean kinship, and average kinship values.
		/// </summary>
		/// <param name="dad">Sire of the resulting individual</param>
		/// <param name="mom">Dam of the resulting individual</param>
		/// <param name="nkids">Number of offspring</param>
		/// <param name="psuccess">Mean probability of successfull production</param>
		public Pair DoPair(Individual dad, Individual mom, double nkids, double psuccess) {
			// Records the pair with an MSI of 0.
			return DoPair(dad, mom, nkids, psuccess, 0);
		}

		/// <summary>
		/// Records each pairing with discrete probabilistic values for average kinship, average mean kinship, and average kinship values.
		/// </summary>
		/// <param name="dad">Sire of the resulting individual</param>
		/// <param name="mom">Dam of the resulting individual</param>
		/// <param name="nkids">Number of offspring</param>
		/// <param name="psuccess">Mean probability of successfull production</param>
		/// <param name="pMSI">MSI of the pair</param>
		public Pair DoPair(Individual dad, Individual mom, double nkids, double psuccess, int pMSI) {
			// Missing parents are reported and yield null before the pair is added or any state
			// changes.
			int neworigin, iorigin, jorigin;
			double detailwt;

			double currGD = m_GeneDiversityDynamic;
			double currGD2 = m_GeneDiversityDynamic2;
			if (dad == null || (jorigin = dad.iMatrix) < 0) {
				GenWarning("PairSireMissing");
				return null;
			}
			if (mom == null || (iorigin = mom.iMatrix) < 0) {
				GenWarning("PairDamMissing");
				return null;
			}

			// The pair is appended before the kinship sums are computed. The loop over earlier
			// pairs below stops at Count - 1 so that this entry is skipped there, and its own
			// offspring terms are added separately afterwards.
			Pair position = new Pair();
			m_plPairs.Add(position);
			position.Dam = mom;
			position.Sire = dad;
			position.ProbSuccess = psuccess;
			position.NKids = nkids;
			position.MSI = pMSI;

			mom.nPairs++;
			dad.nPairs++;
			// Expected number of offspring from this pair, used as the weight for every dynamic
			// running average.
			double shifted = psuccess * nkids;

			// Breeding recommendations are recorded only outside initialization, but pair counts
			// are raised either way.
			if (!IsInitializing) {
				mom.Recs.breedRec = BreedRecommend.Breed;
				mom.Recs.mates.Add(dad);
				mom.Recs.offspring.Add(nkids);

				dad.Recs.breedRec = BreedRecommend.Breed;
				dad.Recs.mates.Add(mom);
				dad.Recs.offspring.Add(nkids);
			}

			if (iorigin > jorigin) {
				position.F = m_KinshipMatrix[iorigin][jorigin];
			} else {
				position.F = m_KinshipMatrix[jorigin][iorigin];
			}

			// kijval is the parents' mean known fraction, and detailwt is its square, the weight
			// of offspring-to-offspring terms.
			double pedkmom = mom.PedKnownUse, pedksire = dad.PedKnownUse;
			double kijval = 0.5 * (pedksire + pedkmom);
			detailwt = kijval * kijval;
			// Running weighted average: for example, 0.8 over a total of 10 plus kijval 0.5 at
			// weight 2 gives (8 + 1) / 12 = 0.75. m_NtotalDynamic itself advances only later, and
			// only when psuccess is positive.
			m_PedKnownDynamic = (m_PedKnownDynamic * m_NtotalDynamic + kijval * shifted) / (m_NtotalDynamic + shifted);

			m_NDynamic += shifted;
			m_NIndividualsDynamic += shifted;
			// The totals before this pair are kept so that existing averages can be rescaled: old
			// mean × old total + new contribution, divided by the new total.
			double OldN = m_NumLivingDescendantsDynamic;
			double OldN2 = m_NumLivingDescendantsDynamic2;
			double OldKV = m_KVsumDynamic;
			m_NumLivingDescendantsDynamic += kijval * shifted;
			m_KVsumDynamic += kijval * vxBaseline * shifted;
			if (m_NumLivingDescendantsDynamic > 0)
				m_MeanInbreedingDynamic = (m_MeanInbreedingDynamic * OldN + kijval * shifted * position.F) / m_NumLivingDescendantsDynamic;
			else
				m_MeanInbreedingDynamic = -1;

			// With useKnowns, parent weights come from calcKij, and detailwt becomes the quarter
			// sum of the parents' self and mutual weights.
			if (useKnowns) {
				pedkmom = calcKij(geneticsAssumptions, mom, mom);
				pedksire = calcKij(geneticsAssumptions, dad, dad);
				detailwt = (pedkmom + pedksire + 2 * calcKij(geneticsAssumptions, mom, dad)) * 0.25;
				kijval = (mom.AnalyticKnown + dad.AnalyticKnown) * 0.5;
			}
			// Fadj mixes the pair's kinship with 1 - current gene diversity in proportion to the
			// unknown fraction.
			position.Fadj = kijval * position.F + (1 - kijval) * (1 - m_GeneDiversityCurrent);
			// A pair with no chance of success stays recorded and counted, but it adds nothing to
			// the diversity sums.
			if (psuccess <= 0)                //did this pair produce babies?
				return position;
			position.Known = kijval * psuccess;
			double certaintyval = (mom.Certainty + dad.Certainty) * 0.5;
			m_AnalKnownDynamic = (m_AnalKnownDynamic * m_NtotalDynamic + kijval * shifted) / (m_NtotalDynamic + shifted);

			m_CertainDynamic = (m_CertainDynamic * m_NtotalDynamic + (shifted)) / (m_NtotalDynamic + shifted);
			m_CertaintyDynamic = (m_CertaintyDynamic * m_NtotalDynamic + certaintyval * shifted) / (m_NtotalDynamic + shifted);

			m_NtotalDynamic += shifted;
			// Pairs of wholly unknown parentage can be left out of the diversity update by
			// SkipUnknownPairs.
			if (kijval == 0 && SkipUnknownPairs) {
				return position;
			}
			double deno = 0, deno2 = 0, deno3 = 0;
			double nextGD, nextGD2, nextGV;
			// Each nextG* starts as (1 - diversity) × old count², which is the accumulated kinship
			// sum. New contributions are added to it, and it is divided by the new count² at the
			// end to give 1 - mean kinship.
			if (useKnowns) {
				deno = m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic;
				deno3 = m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic;
				OldN = m_NumKinshipGenomesDynamic;
				OldKV = m_NumKinVGenomesDynamic;
				m_NumKinshipGenomesDynamic += kijval * shifted;
				m_NumKinVGenomesDynamic += kijval * vxBaseline * shifted;
				nextGD = (1 - m_GeneDiversityDynamic) * deno;
				nextGV = (1 - m_GeneValueDynamic) * deno3;
				deno2 = m_NumKinshipGenomesDynamic2 * m_NumKinshipGenomesDynamic2;
				nextGD2 = (1 - m_GeneDiversityDynamic2) * deno2;
			} else {
				nextGD = (1 - m_GeneDiversityDynamic) * OldN * OldN;
				nextGD2 = (1 - m_GeneDiversityDynamic2) * OldN2 * OldN2;
				nextGV = (1 - m_GeneValueDynamic) * OldKV * OldKV;
			}

			// The second diversity series is advanced only in these locals, so the stored ...2
			// totals keep their values, and position.dGD is measured from currGD2.
			OldN2 += kijval * shifted;
			double keepNKD2 = m_NumKinshipGenomesDynamic2 + kijval * shifted;

			for (int i = 0; i < m_ilActive.Count; i++) {
				Individual indi = m_ilActive[i];
				if (indi.Culled) {
					continue;
				}
				if ((neworigin = indi.iMatrix) < 0) {
					GenAbort("AnimalMissing", " ID=" + indi.ID);
					return null;
				}

				// Individuals with no known fraction are skipped entirely.
				if (indi.AnalyticKnown != 0) {
					float difskv, difskvs;
					if (neworigin > iorigin) {
						difskv = m_KinshipMatrix[neworigin][iorigin];
					} else {
						difskv = m_KinshipMatrix[iorigin][neworigin];
					}
					if (neworigin > jorigin) {
						difskvs = m_KinshipMatrix[neworigin][jorigin];
					} else {
						difskvs = m_KinshipMatrix[jorigin][neworigin];
					}

					double indwt;
					if (useKnowns) {
						pedkmom = calcKij(geneticsAssumptions, mom, indi);
						pedksire = calcKij(geneticsAssumptions, dad, indi);
						indwt = 0.5 * (pedkmom + pedksire);
					} else {
						double pedkind = indi.PedKnownUse;
						indwt = kijval * pedkind;
					}
					float kw;
					// kw is the kinship of indi to the prospective offspring: its kinships to dam
					// and sire averaged by the parent weights, or 0 when both weights are 0.
					if ((pedkmom + pedksire) > 0) {
						kw = (float)((pedkmom * difskv + pedksire * difskvs) / (pedkmom + pedksire));
					} else {
						kw = 0;
					}
					if (!useKnowns) {

						// Without useKnowns the mean kinship is rescaled by the population count
						// saved in OldN. With useKnowns each individual keeps its own known-weight
						// sums, which are updated here alongside the mean.
						if (m_NumLivingDescendantsDynamic > 0) {
							indi.MKDynamic = (indi.MKDynamic * OldN + kijval * kw * shifted) / m_NumLivingDescendantsDynamic;
						} else {
							indi.MKDynamic = -1;
						}
						if (m_KVsumDynamic > 0) {
							indi.KVDynamic = (indi.KVDynamic * OldKV + kijval * vxBaseline * kw * shifted) / m_KVsumDynamic;
						} else {
							indi.KVDynamic = -1;
						}
						indi.FOKEDynamic = 4 * indi.MKDynamic * m_NumLivingDescendantsDynamic;
					} else {
						double oldKK = indi.GetSumKinKnown(probAssumptions);
						double oldKV = indi.GetSumKVKnown(probAssumptions);
						if (oldKK + indwt * shifted > 0) {
							indi.MKDynamic = (indi.MKDynamic * oldKK + indwt * kw * shifted) / (oldKK + indwt * shifted);
							indi.SetSumKinKnown(probAssumptions, (oldKK + indwt * shifted));
							indi.FOKEDynamic = 4 * indi.MKDynamic * m_NumKinshipGenomesDynamic;
						} else {
							indi.MKDynamic = -1;
							// -1 and -10 mark mean kinship and FOKE as undefined when the
							// individual's known weight is not positive.
							indi.FOKEDynamic = -10;
						}
						if (oldKV + indwt * vxBaseline * shifted > 0) {
							indi.KVDynamic = (indi.KVDynamic * oldKV + indwt * vxBaseline * kw * shifted) / (oldKV + indwt * vxBaseline * shifted);
							indi.SetSumKVKnown(probAssumptions, (oldKV + indwt * vxBaseline * shifted));
						} else {
							indi.KVDynamic = -1;
						}
					}
					// Founders still get updated MK and KV but are left out of the diversity sums
					// unless m_InclFounders is set.
					if (!indi.Founder || m_InclFounders) {
						nextGD += 2 * indwt * kw * shifted;
						nextGD2 += 2 * indwt * kw * shifted;
						nextGV += 2 * indwt * vxBaseline * indi.Vx * kw * shifted;
					}
				}
			}
			for (int i = 0; i < m_plPairs.Count - 1; i++) {
				Pair cpair = m_plPairs[i];
				int matrdam = cpair.Dam.iMatrix;
				int matrsire = cpair.Sire.iMatrix;

				// Earlier pairs whose parents lost their matrix index are skipped here, whereas
				// TestPair aborts on them.
				if (matrsire < 0 || matrdam < 0) {
					continue;
				}
				if (SkipUnknownPairs && cpair.Known == 0) {
					continue;
				}
				double pairdam = cpair.Dam.PedKnownUse;
				double pairsire = cpair.Sire.PedKnownUse;
				double pairwt = 0.5 * (pairdam + pairsire) * kijval;
				double pk1ji = pedkmom * pairdam;
				double pk2ji = pedkmom * pairsire;
				double pk1jj = pedksire * pairdam;
				double pk2jj = pedksire * pairsire;

				if (useKnowns) {
					pk1ji = calcKij(geneticsAssumptions, mom, cpair.Dam);
					pk2ji = calcKij(geneticsAssumptions, mom, cpair.Sire);
					pk1jj = calcKij(geneticsAssumptions, dad, cpair.Dam);
					pk2jj = calcKij(geneticsAssumptions, dad, cpair.Sire);
					pedkmom = 0.5 * (pk1ji + pk2ji);
					pedksire = 0.5 * (pk1jj + pk2jj);
					pairwt = (pedkmom + pedksire) * 0.5;
				}
				float difskv, difskvs, difskv3, difskvs4;
				if (matrdam > iorigin) {
					difskv = m_KinshipMatrix[matrdam][iorigin];
				} else {
					difskv = m_KinshipMatrix[iorigin][matrdam];
				}
				if (matrdam > jorigin) {
					difskvs = m_KinshipMatrix[matrdam][jorigin];
				} else {
					difskvs = m_KinshipMatrix[jorigin][matrdam];
				}
				if (matrsire > iorigin) {
					difskv3 = m_KinshipMatrix[matrsire][iorigin];
				} else {
					difskv3 = m_KinshipMatrix[iorigin][matrsire];
				}
				if (matrsire > jorigin) {
					difskvs4 = m_KinshipMatrix[matrsire][jorigin];
				} else {
					difskvs4 = m_KinshipMatrix[jorigin][matrsire];
				}
				float kw;
				// kw averages the four kinships between this pair's parents and the earlier pair's
				// parents, weighted by their known products. It is then scaled by the earlier
				// pair's expected offspring and by this pair's weight.
				if ((pk1ji + pk1jj + pk2ji + pk2jj) > 0) {
					kw = (float)((pk1ji * difskv + pk1jj * difskvs + pk2ji * difskv3 + pk2jj * difskvs4) / (pk1ji + pk1jj + pk2ji + pk2jj));
				} else {
					kw = 0;
				}
				double tempo = kw * cpair.NKids * cpair.ProbSuccess;
				tempo *= 2 * pairwt * shifted;
				nextGD += tempo;
				nextGV += tempo * vxBaseline * vxBaseline;
			}
			float difsMate;
			if (jorigin > iorigin) {
				difsMate = m_KinshipMatrix[jorigin][iorigin];
			} else {
				difsMate = m_KinshipMatrix[iorigin][jorigin];
			}
			double detailwt2 = pedkmom * pedksire;
			double ki = pedkmom * pedkmom;
			double kj = pedksire * pedksire;
			if (useKnowns) {
				ki = calcKij(geneticsAssumptions, mom, mom);
				kj = calcKij(geneticsAssumptions, dad, dad);
				detailwt2 = calcKij(geneticsAssumptions, mom, dad);
			}
			double denom = ki + kj + 2 * detailwt2;
			float kwOffspring;
			// Kinship among this pair's own offspring. With unit weights the sibling term is (Kjj
			// + Kii + 2Kij) / 4, counted nkids - 1 times. The self term below becomes (2 + 2F) / 4
			// = 0.5 × (1 + F).
			if (nkids > 1 && denom > 0) {
				kwOffspring = (float)((kj * m_KinshipMatrix[jorigin][jorigin] + ki * m_KinshipMatrix[iorigin][iorigin] + 2 * detailwt2 * difsMate) / denom);
				nextGD += detailwt * kwOffspring * shifted * psuccess * (nkids - 1);
				nextGD2 += detailwt * kwOffspring * shifted * psuccess * (nkids - 1);
				nextGV += detailwt * vxBaseline * vxBaseline * kwOffspring * shifted * psuccess * (nkids - 1);
			}
			if (denom > 0) {
				kwOffspring = (float)((ki + kj + 2 * detailwt2 * difsMate) / denom);
				nextGD += detailwt * kwOffspring * shifted * psuccess;
				nextGD2 += detailwt * kwOffspring * shifted * psuccess;
				nextGV += detailwt * vxBaseline * vxBaseline * kwOffspring * shifted * psuccess;
			}

			// Turns each accumulated kinship sum into diversity, 1 - sum / count². A zero count
			// yields 0 instead of dividing.
			if (!useKnowns) {
				if (m_NumLivingDescendantsDynamic > 0) {
					m_GeneDiversityDynamic = 1 - nextGD / (m_NumLivingDescendantsDynamic * m_NumLivingDescendantsDynamic);
				} else {
					m_GeneDiversityDynamic = 0;
				}
				if (OldN2 > 0) {
					nextGD2 = 1 - nextGD2 / (OldN2 * OldN2);
				} else {
					nextGD2 = 0;
				}
				if (m_KVsumDynamic > 0) {
					m_GeneValueDynamic = 1 - nextGV / (m_KVsumDynamic * m_KVsumDynamic);
				} else {
					m_GeneValueDynamic = 0;
				}
			} else {
				if (m_NumKinshipGenomesDynamic > 0) {
					m_GeneDiversityDynamic = 1 - nextGD / (m_NumKinshipGenomesDynamic * m_NumKinshipGenomesDynamic);
				} else {
					m_GeneDiversityDynamic = 0;
				}

				if (keepNKD2 > 0) {
					nextGD2 = 1 - nextGD2 / (keepNKD2 * keepNKD2);
				} else {
					nextGD2 = 0;
				}
				if (m_NumKinVGenomesDynamic > 0) {
					m_GeneValueDynamic = 1 - nextGV / (m_NumKinVGenomesDynamic * m_NumKinVGenomesDynamic);
				} else {
					m_GeneValueDynamic = 0;
				}
			}
			// Ranks are refreshed from the new dynamic values. KV ranks are refreshed only when Vx
			// is in use.
			rankMK(true, true);
			if (this.usingVx) {
				rankKV(true, true);
			}

			// 0.5 / (1 - diversity) converts gene diversity to founder genome equivalents. For
			// example, 0.9 gives 5 and 0.95 gives 10, so a move from 0.9 to 0.95 makes dFGE 5.
			double backf = 0.5 / ((1 - currGD2));
			double gd1 = 0.5 / ((1 - currGD));

			position.dGDincr = m_GeneDiversityDynamic - currGD;
			position.dGD = nextGD2 - currGD2;

			double forwardf = 0.5 / ((1 - nextGD2));
			double forwardg = 0.5 / ((1 - m_GeneDiversityDynamic));
			position.dFGE = forwardf - backf;
			position.dFGEincr = forwardg - gd1;

			// Must follow the dynamic updates, because each individual's breed and cull effects
			// are measured from them.
			KWDynamicCalcs();
			return position;
		}

		/// <summary>
		/// Records each pairing with discrete probabilistic values for average kinship, average mean kinship, and average kinship values.
		/// </summary>
		/// <param name="dadgan">Sire of the resulting individual</param>
		/// <param name="momgan">Dam of the resulting individual</param>
		/// <param name="nkids">Number of offspring</param>
		/// <param name="psuccess">Mean probability of successfull production</param>
		public Pair DoPair(string dadgan, string momgan, double nkids, double psuccess) {
			// Names are trimmed before lookup. An unknown name reaches the null checks and yields
			// null with a warning.
			return DoPair(GetIndividual(dadgan.Trim()), GetIndividual(momgan.Trim()), nkids, psuccess);
		}

		/// <summary>
		/// Records each pairing with discrete probabilistic values for average kinship, average mean kinship, and average kinship values.
		/// </summary>
		/// <param name="dadgan">Sire of the resulting individual</param>
		/// <param name="momgan">Dam of the resulting individual</param>
		/// <param name="nkids">Number of offspring</param>
		/// <param name="psuccess">Mean probability of successfull production</param>
		/// <param name="MSI">MSI of the pair</param>
		public Pair DoPair(string dadgan, string momgan, double nkids, double psuccess, int MSI) {
			// Same as the four-argument string overload, but passes MSI through.
			return DoPair(GetIndividual(dadgan.Trim()), GetIndividual(momgan.Trim()), nkids, psuccess, MSI);
		}

		/// <summary>
		/// Assesses a pairing without incrementing the overall averages.
		/// </summary>
		/// <param name="dad">Sire to assess</param>
		/// <param name="mom">Dam to assess</param>
		/// <param name="nkids">Potential number of offspring</param>
		/// <param name="psuccess">Probability of success</param>
		/// <param name="useFadj">Recommend strictly based on expectation if true, otherwise F + Adjust</param>
		public double TestPair(Individual dad, Individual mom, double nkids, double psuccess, bool useFadj) {
			// Returns the pair's kinship, or the F-adjusted value when useFadj is true. It returns
			// -2 for a missing sire, -3 for a missing dam and -1 for a missing individual. As a
			// side effect it fills m_KnownTest, m_GeneDiversityTest, m_GeneValueTest, m_MKTest and
			// m_KVTest without changing the pair list or dynamic totals.
			int iorigin, neworigin, jorigin;
			double detailwt, kijval;

			double pedid = psuccess * nkids;

			double tkin = 0, tkv = 0;
			if (dad == null || (jorigin = dad.iMatrix) < 0) {
				GenWarning("PairSireMissing");
				return -2;
			}
			if (mom == null || (iorigin = mom.iMatrix) < 0) {
				GenWarning("PairDamMissing");
				return -3;
			}
			double kinship;
			if (iorigin > jorigin) {
				kinship = m_KinshipMatrix[iorigin][jorigin];
			} else {
				kinship = m_KinshipMatrix[jorigin][iorigin];
			}
			double pedkmom, pedksire;
			if (!useKnowns) {
				pedkmom = mom.PedKnownUse;
				pedksire = dad.PedKnownUse;
				kijval = (pedkmom + pedksire) * 0.5;
				detailwt = kijval * kijval;
			} else {
				pedkmom = calcKij(geneticsAssumptions, mom, mom);
				pedksire = calcKij(geneticsAssumptions, dad, dad);
				detailwt = (pedkmom + pedksire + 2 * calcKij(geneticsAssumptions, mom, dad)) * 0.25;
				kijval = (mom.AnalyticKnown + dad.AnalyticKnown) * 0.5;
			}

			if (useFadj) {
				kinship = kinship * kijval + (1 - kijval) * (1 - m_GeneDiversityCurrent);
			}

			// With no chance of success, or with kijval of 0, only the kinship is returned. In
			// those cases the test diversity fields keep their earlier values.
			if (psuccess <= 0)
				return kinship;
			m_KnownTest = (m_AnalKnownDynamic * m_NtotalDynamic + kijval * pedid) / (m_NtotalDynamic + pedid);
			double num, denom2, denom3, denomkv;
			if (kijval == 0) {
				return kinship;
			}
			// num and denom2 are projected counts including this pair. denom3 and denomkv start as
			// the current kinship sums, using the same (1 - diversity) × count² form as DoPair.
			if (!useKnowns) {
				num = m_NumLivingDescendantsDynamic + kijval * pedid;
				denom2 = m_KVsumDynamic + kijval * vxBaseline * pedid;
				denom3 = (1 - m_GeneDiversityDynamic) * (m_NumLivingDescendantsDynamic) * (m_NumLivingDescendantsDynamic);
				denomkv = (1 - m_GeneValueDynamic) * (m_KVsumDynamic) * (m_KVsumDynamic);
			} else {
				num = m_NumKinshipGenomesDynamic + kijval * pedid;
				denom2 = m_NumKinVGenomesDynamic + kijval * vxBaseline * pedid;
				denom3 = (1 - m_GeneDiversityDynamic) * (m_NumKinshipGenomesDynamic) * (m_NumKinshipGenomesDynamic);
				denomkv = (1 - m_GeneValueDynamic) * (m_NumKinVGenomesDynamic) * (m_NumKinVGenomesDynamic);
			}
			float difskv, difskvs, difskv3, difskvs4, kw;
			int i = 0;
			while (i < m_ilActive.Count) {
				Individual ind = m_ilActive[i];
				if (ind.Culled) {
					i++;
					continue;
				}
				if ((neworigin = ind.iMatrix) < 0) {
					GenAbort("AnimalMissing", " ID=" + ind.ID);
					return -1;
				}

				if (ind.AnalyticKnown == 0) {
					i++;
					continue;
				}
				// Unlike DoPair, founders are skipped entirely here unless m_InclFounders is set.
				if (ind.Founder == false || m_InclFounders) {
					if (neworigin > iorigin) {
						difskv = m_KinshipMatrix[neworigin][iorigin];
					} else {
						difskv = m_KinshipMatrix[iorigin][neworigin];
					}
					if (jorigin > neworigin) {
						difskvs = m_KinshipMatrix[jorigin][neworigin];
					} else {
						difskvs = m_KinshipMatrix[neworigin][jorigin];
					}
					double indwt;
					if (!useKnowns) {
						double pedkind = ind.PedKnownUse;
						indwt = kijval * pedkind;
					} else {
						pedkmom = calcKij(geneticsAssumptions, mom, ind);
						pedksire = calcKij(geneticsAssumptions, dad, ind);
						indwt = (pedkmom + pedksire) * 0.5;
					}
					if ((pedkmom + pedksire) > 0) {
						kw = (float)((pedkmom * difskv + pedksire * difskvs) / (pedkmom + pedksire));
					} else {
						kw = 0;
					}

					// The doubled term feeds the diversity sums, while half of it feeds tkin and
					// tkv, the candidate offspring's kinship totals.
					double tempo = 2 * indwt * kw * pedid;
					denom3 += tempo;
					denomkv += vxBaseline * ind.Vx * tempo;
					tempo *= 0.5;
					tkin += tempo;
					tkv += ind.Vx * tempo;
				}
				i++;
			}
			i = 0;

			// Every existing pair is included, since TestPair never adds its own candidate to the
			// list.
			while (i < m_plPairs.Count) {
				Pair cpair = m_plPairs[i];
				int matrdam = cpair.Dam.iMatrix;
				int matrsire = cpair.Sire.iMatrix;
				if (matrdam < 0) {
					GenAbort("PairDamMissing");
					return -3;
				}
				if (matrsire < 0) {
					GenAbort("PairSireMissing");
					return -2;
				}
				if (!SkipUnknownPairs || cpair.Known != 0) {

					if (matrdam > iorigin) {
						difskv = m_KinshipMatrix[matrdam][iorigin];
					} else {
						difskv = m_KinshipMatrix[iorigin][matrdam];
					}
					if (jorigin > matrdam) {
						difskvs = m_KinshipMatrix[jorigin][matrdam];
					} else {
						difskvs = m_KinshipMatrix[matrdam][jorigin];
					}
					if (matrsire > iorigin) {
						difskv3 = m_KinshipMatrix[matrsire][iorigin];
					} else {
						difskv3 = m_KinshipMatrix[iorigin][matrsire];
					}
					if (jorigin > matrsire) {
						difskvs4 = m_KinshipMatrix[jorigin][matrsire];
					} else {
						difskvs4 = m_KinshipMatrix[matrsire][jorigin];
					}

					double pairdam = cpair.Dam.PedKnownUse;
					double pairsire = cpair.Sire.PedKnownUse;
					double pairwt = 0.5 * (pairdam + pairsire) * kijval;

					double pk1ji = pedkmom * pairdam;
					double pk2ji = pedkmom * pairsire;
					double pk1jj = pedksire * pairdam;
					double pk2jj = pedksire * pairsire;

					// With useKnowns, pedkmom and pedksire are replaced by per-pair averages, and
					// these carry into the offspring terms that follow.
					if (useKnowns) {
						pk1ji = calcKij(geneticsAssumptions, mom, cpair.Dam);
						pk2ji = calcKij(geneticsAssumptions, mom, cpair.Sire);
						pk1jj = calcKij(geneticsAssumptions, dad, cpair.Dam);
						pk2jj = calcKij(geneticsAssumptions, dad, cpair.Sire);
						pedkmom = (pk1ji + pk2ji) / 2;
						pedksire = (pk1jj + pk2jj) / 2;
						pairwt = (pedkmom + pedksire) * 0.5;

					}

					if ((pk1ji + pk1jj + pk2ji + pk2jj) > 0) {
						kw = (float)((pk1ji * difskv + pk1jj * difskvs + pk2ji * difskv3 + pk2jj * difskvs4) / (pk1ji + pk1jj + pk2ji + pk2jj));
					} else {
						kw = 0;
					}
					double tempo = kw * cpair.NKids * cpair.ProbSuccess;
					tempo *= 2 * pairwt * pedid;
					denom3 += tempo;
					denomkv += vxBaseline * vxBaseline * tempo;
					tempo *= 0.5;
					tkin += tempo;
					tkv += vxBaseline * tempo;
				}
				i++;
			}

			if (jorigin > iorigin) {
				difskv = m_KinshipMatrix[jorigin][iorigin];
			} else {
				difskv = m_KinshipMatrix[iorigin][jorigin];
			}
			double detailwt2;
			double ki, kj;
			if (!useKnowns) {
				detailwt2 = pedkmom * pedksire;
				ki = pedkmom * pedkmom;
				kj = pedksire * pedksire;
			} else {
				ki = calcKij(geneticsAssumptions, mom, mom);
				kj = calcKij(geneticsAssumptions, dad, dad);
				detailwt2 = calcKij(geneticsAssumptions, mom, dad);
			}

			double denom = ki + kj + 2 * detailwt2;
			// The same offspring sibling and self terms as in DoPair, here weighted by psuccess
			// and the expected offspring count.
			if (nkids > 1 && denom > 0) {
				kw = (float)((kj * m_KinshipMatrix[jorigin][jorigin] + ki * m_KinshipMatrix[iorigin][iorigin] + 2 * detailwt2 * difskv) / denom);
				double deno = detailwt * kw * psuccess * (nkids - 1) * pedid;
				denom3 += deno;
				denomkv += vxBaseline * vxBaseline * deno;
				tkin += deno;
				tkv += vxBaseline * deno;
			}
			if (denom > 0) {
				kw = (float)((ki + kj + 2 * detailwt2 * difskv) / denom);
				double deno = psuccess * detailwt * kw * pedid;
				denom3 += deno;
				denomkv += vxBaseline * vxBaseline * deno;
				tkin += deno;
				tkv += vxBaseline * deno;
			}

			if (num > 0) {
				m_GeneDiversityTest = 1 - (denom3 / (num * num));
			} else {
				m_GeneDiversityTest = 0;
			}
			if (denom2 > 0) {
				m_GeneValueTest = 1 - (denomkv / (denom2 * denom2));
			} else {
				m_GeneValueTest = 0;
			}
			// Mean kinship and KV of the candidate offspring, divided per kid and by the projected
			// counts.
			m_MKTest = tkin / (nkids * num);
			m_KVTest = tkv / (nkids * denom2);
			return kinship;
		}
	}
}
