/*
 * Trims each individual's candidate parents and then credits each remaining candidate with the
 * share of that offspring it is assumed to have produced. A single pass over m_ilMaster first
 * clears dams or sires according to inheritMode and sex. Unless the assumption is one of the three
 * OmitUnk kinds, the pass then moves each individual's parent probabilities onto the parent
 * objects. Those values go into a slot chosen by the ProbAssumptions derived from the assumption.
 * That slot is zeroed across the whole population before the pass, so the additions made during it
 * start from zero.
 */
using PMxCoreData;

namespace Genetics
{
    public partial class Population
    {
        /// <summary>
        /// Clears the parents that the inheritance mode excludes for each individual (i.e. m_ilMaster).
        /// Then, in the parent nodes, populates .prOffspring (offspring probability) with the
        /// probability that that parent is the actual parent of the individual.
        /// </summary>
        private bool getKids(GeneticsAssumptions ga)
        {
            // dInd and sInd hold the index of the chosen dam or sire under LikelyParents or
            // OmitUncertain, and -1 means none was chosen.
            int dInd, sInd, k, n;
            double pr;
            ProbAssumptions pa = GAtoProbAssump(ga);
            bool bDefined = (ga == GeneticsAssumptions.OmitUnk_ProbParents || ga == GeneticsAssumptions.OmitUnk_LikelyParents ||
                ga == GeneticsAssumptions.OmitUnk_OmitUncertain);

			if (!bDefined)
			{
				foreach (Individual indiv in m_ilMaster)
					indiv.SetprOffspring(pa, 0);
			}
			for (int z = 0; z < m_ilMaster.Count; z++)	// start with individuals here
			{
				Individual indiv = m_ilMaster[z];
				
				// Reset for every individual so an index picked for the previous individual cannot
				// be reused, since the OmitUncertain branches test for >= 0.
				dInd = sInd = -1;
                if (inheritMode == InheritanceMode.Maternal)
                {
                    // The parent list, its probability list and its code are cleared together, so
                    // Dam[k] stays paired with DamProb[k] and the code checks below skip the
                    // cleared side.
                    indiv.Sire.Clear(); indiv.SireProb.Clear(); indiv.SireCode = ParentCode.None;
                }
                else if (inheritMode == InheritanceMode.Ychromosome)
                {
                    indiv.Dam.Clear(); indiv.DamProb.Clear(); indiv.DamCode = ParentCode.None;
                    // Under PATRILINEAL, males keep only their sires and females lose both
                    // parents.
                    if (indiv.Sex != SexCode.Male)
                    {
                        indiv.Sire.Clear(); indiv.SireProb.Clear(); indiv.SireCode = ParentCode.None;
                    }
                }
                else if (inheritMode == InheritanceMode.Xchromosome)
                {
                    // Under GYNANDROMORPHIC, males lose their sires and females keep both parents.
                    if (indiv.Sex == SexCode.Male)
                    {
                        indiv.Sire.Clear(); indiv.SireProb.Clear(); indiv.SireCode = ParentCode.None;
                    }
                }
                else if (inheritMode == InheritanceMode.Wchromosome)
                {
                    indiv.Sire.Clear(); indiv.SireProb.Clear(); indiv.SireCode = ParentCode.None;
                    // Under GYNANDROMORPHIC_MATRILINEAL, everyone loses sires and males also
                    // lose dams, so only females keep a parent.
                    if (indiv.Sex != SexCode.Female)
                    {
                        indiv.Dam.Clear(); indiv.DamProb.Clear(); indiv.DamCode = ParentCode.None;
                    }
                }
                else if (inheritMode == InheritanceMode.Zchromosome && indiv.Sex == SexCode.Female)
                {
                    indiv.Dam.Clear(); indiv.DamProb.Clear(); indiv.DamCode = ParentCode.None;
                }


                // For the three OmitUnk assumptions nothing is written to the parents, so only the
                // trimming above takes effect.
                if (!bDefined)
                {
                    // Dams coded WILD or UNK, or with an empty candidate list, contribute nothing.
                    if (indiv.DamCode != ParentCode.None && indiv.DamCode != ParentCode.WILD && indiv.DamCode != ParentCode.UNK &&
                        indiv.Dam.Count > 0)
                    {
                        // An Unknown mating type forces the spreading branch even under
                        // LikelyParents or OmitUncertain. With DamProb {0.3, 0.7} the two dams
                        // gain 0.3 and 0.7, and a dam of several offspring collects the sum.
                        if (indiv.MatingType == MatingType.Unknown || pa == ProbAssumptions.ProbParents)
                        {	// add probability factors for each possible parent
                            for (k = 0; k < indiv.Dam.Count; k++)
                            {
                                indiv.Dam[k].AddPrOffspring(pa, indiv.DamProb[k]);
                            }
                        }
                        else if (pa == ProbAssumptions.LikelyParents)
                        {	// assume the most probable case
                            k = 0; pr = 0;
                            // The strict < keeps the first of tied maxima, so {0.3, 0.6, 0.1} ends
                            // with pr 0.6 and dInd 1. If every probability is zero, pr stays 0 and
                            // no dam is credited.
                            for (; k < indiv.Dam.Count; k++)
                            {
                                if (pr < indiv.DamProb[k])
                                {
                                    pr = indiv.DamProb[k];
                                    dInd = k;
                                }
                            }
                            if (pr > 0)
                            {
                                // The value is set rather than added, so a dam picked by several
                                // offspring still holds 1.0.
                                indiv.Dam[dInd].SetprOffspring(pa, 1.0);
                            }
                        }
                        else if (pa == ProbAssumptions.OmitUncertain)
                        {
                            k = 0;
                            // Takes the first candidate above 0.99, so {0.995, 0.005} picks index
                            // 0 and {0.5, 0.5} picks none.
                            for (; k < indiv.Dam.Count; k++)
                            {
                                if (indiv.DamProb[k] > 0.99)
                                {
                                    dInd = k;
                                    break;
                                }
                            }
                            if (dInd >= 0)
                            {
                                indiv.Dam[dInd].SetprOffspring(pa, 1.0);
                            }
                        }
                        else
                        {
                            // Returns false partway through the pass, and values already written
                            // for earlier individuals stay in place.
                            GenWarning("GAUndefined"); // can't get here, since GeneticsAssumption must have match to switch
                            return false;
                        }
                    }
                    // Sire shares are assigned for natural and artificial mating, the latter
                    // spread over every candidate as for dams.
                    if ((indiv.MatingType == MatingType.Sexual || indiv.MatingType == MatingType.Unknown) &&
                        indiv.SireCode != ParentCode.None && indiv.SireCode != ParentCode.WILD && indiv.SireCode != ParentCode.UNK &&
                        indiv.Sire.Count > 0)
                    {
                        // The same three cases as for dams, using SireProb and sInd. An
                        // unrecognised pa credits no sire here and does not stop the pass.
                        if (indiv.MatingType == MatingType.Unknown || pa == ProbAssumptions.ProbParents)
                        {	// add probability factors for each possible parent
                            for (k = 0; k < indiv.Sire.Count; k++)
                            {
                                indiv.Sire[k].AddPrOffspring(pa, indiv.SireProb[k]);
                            }
                        }
                        else if (pa == ProbAssumptions.LikelyParents)
                        {	// assume the most probable case
                            k = 0; pr = 0;
                            for (; k < indiv.Sire.Count; k++)
                            {
                                if (pr < indiv.SireProb[k])
                                {
                                    pr = indiv.SireProb[k];
                                    sInd = k;
                                }
                            }
                            if (pr > 0)
                            {
                                indiv.Sire[sInd].SetprOffspring(pa, 1.0);
                            }
                        }
                        else if (pa == ProbAssumptions.OmitUncertain)
                        {
                            k = 0;
                            for (; k < indiv.Sire.Count; k++)
                            {
                                if (indiv.SireProb[k] > 0.99)
                                {
                                    sInd = k;
                                    break;
                                }
                            }
                            if (sInd >= 0)
                            {
                                indiv.Sire[sInd].SetprOffspring(pa, 1.0);
                            }
                        }
                    }
                }
            }
            // Returns true once every individual is processed, including the OmitUnk cases where
            // only trimming happened.
            return true;
        }
    }
}
