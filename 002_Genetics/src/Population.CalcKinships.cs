/*
 * Computes pairwise kinships for every individual in m_ilMatrix under one genetics assumption and
 * stores them in a lower-triangular matrix. When fixed kinships exist it also builds a full square
 * matrix of how much of each kinship rests on known pedigree. Fixed kinships are seeded first.
 * Each row j is then filled from rows already computed for its dam and sire, so a parent's values
 * are only used if that parent sits earlier in m_ilMatrix. Each individual also gets its
 * pedigree-known fraction, F, Fk and generation depth. A -1 cell means "not yet known". Finished
 * matrices go to WriteMatrix and WriteKnownMatrix.
 */
using System;
using PMxCoreData;

namespace Genetics {
    public partial class Population {
        /// <summary>
        /// Calculates a kinship matrix, optionally using genetics assumptions
        /// </summary>
        /// <returns>True when successful</returns>
        private bool CalcKinships(PMxCoreData.GeneticsAssumptions ga) {
            // T, U and V are reused scratch values. U and V hold sire and dam candidate
            // probabilities inside the loops, and T holds a pair weight or an intermediate result.
            double T, U = 1, V = 1;
            // denom collects the weight of parent pairs whose kinship could be used. Each branch
            // resets it before accumulating.
            double denom = 0;
            // prior probability assumptions
            double dam_known_prior_prob = 0, sire_known_prior_prob = 0,
                   dam_kin_prior_prob = 0, sire_kin_prior_prob = 0;
            // These stay 1 unless weightByKnown overwrites them with a parent's GetPedKnown value.
            // They carry over between loop iterations and are reset to 1 before the generation
            // loops.
            double dam_weight = 1, sire_weight = 1;
            double num = 0;
            // SirIdx and DamIdx are positions in the individual's Sire and Dam candidate lists,
            // not matrix rows. m and p hold matrix rows (iMatrix) of a dam and a sire, and j is
            // the row being computed.
            int SirIdx, DamIdx, j, k, l, m, p;
            PMxCoreData.Individual ProbAnimal;
            // srk and drk hold kinships read from the triangle. fixedKin keeps what a cell held
            // before computation, either a seeded fixed kinship or -1.
            float srk, drk, fixedKin;
            srk = drk = 0;

            // useKnowns is true only when fixed kinships exist. It switches the weighting in the
            // loops below from the parents' pedigree-known fractions to entries of m_KnownMatrix.
            useKnowns = false;
            // pro is derived from ga by GAtoProbAssump and decides how candidate parents are
            // combined. It is also the key under which GetPedKnown, SetPedKnown, GetFk and SetFk
            // store values, and it indexes m_SomeUNKs.
            PMxCoreData.ProbAssumptions pro = GAtoProbAssump(ga);

            // parents are weighted by their known pedigree fraction
            bool weightByKnown = (ga == GeneticsAssumptions.OmitUnk_ProbParents) ||
                                 (ga == GeneticsAssumptions.OmitUnk_LikelyParents) ||
                                 (ga == GeneticsAssumptions.OmitUnk_OmitUncertain);

            // For assumptions that do not weight by known pedigree, the flag for this pro is
            // cleared here. It is set again below if a selected individual turns out less than 99%
            // known. For the weighting assumptions the flag is left as it was.
            if (!weightByKnown)
                m_SomeUNKs[(int)pro] = false;

            // m_KnownMatrix is square rather than triangular because rows are filled by reading
            // entries such as [parent][j], which lie above the diagonal. Every cell starts at -1,
            // meaning not yet computed.
            if (hasFixedKinships) {
                m_KnownMatrix = new float[m_ilMatrix.Count][];
                for (j = 0; j < m_ilMatrix.Count; j++) {
                    m_KnownMatrix[j] = new float[m_ilMatrix.Count];
                    for (k = 0; k < m_ilMatrix.Count; k++) {
                        m_KnownMatrix[j][k] = -1;
                    }
                }
                useKnowns = true;
            }

            // Row j holds only columns 0..j, so the kinship of a and b is always read as [larger
            // index][smaller index]. Every cell starts at -1 so later code can tell set values (>
            // -.999) from missing ones.
            m_KinshipMatrix = new float[m_ilMatrix.Count][];
            for (j = 0; j < m_ilMatrix.Count; j++) {
                m_KinshipMatrix[j] = new float[j + 1];
                for (k = 0; k <= j; k++)
                    m_KinshipMatrix[j][k] = -1;
            }

            // Fixed kinships go into their cells before any computation. Such a cell is either
            // kept as is, when m_FixedKinshipWt is at least .999, or blended later with the
            // computed value. A fixed kinship naming an individual with no matrix row aborts the
            // calculation.
            for (j = 0; j < FixedKinships.Count; j++) {
                if ((k = FixedKinRows[j].iMatrix) < 0) {
                    GenAbort("FixedKinshipAnimalMissing");
                    return false;
                }
                if ((l = FixedKinCols[j].iMatrix) < 0) {
                    GenAbort("FixedKinshipAnimalMissing");
                    return false;
                }
                // The larger index goes first to match the triangular layout. When k equals l the
                // else branch writes a diagonal cell.
                if (k > l) m_KinshipMatrix[k][l] = FixedKinships[j];
                else m_KinshipMatrix[l][k] = FixedKinships[j];
            }

            // getKids is called once the matrices are seeded and before the per-individual pass.
            getKids(ga);

            // Rows are processed in matrix order. Each step reads parent rows and columns already
            // finished, then writes row j and, in m_KnownMatrix, its mirrored column.
            for (j = 0; j < m_ilMatrix.Count; j++) {
                double gen_denom = 0, gen_sum = 0;
                ProbAnimal = m_ilMatrix[j];

                // F starts at -10 under the known-weighted assumptions and at 0 otherwise. Some
                // branches below overwrite it; where none does, it keeps this start value.
                if (weightByKnown) {
                    ProbAnimal.SetF(ga, -10);
                } else {
                    ProbAnimal.SetF(ga, 0);
                }

                // Both chosen-parent indices are reset for every individual. They stay -1 unless
                // LikelyParents or OmitUncertain picks a candidate, and the single-parent branch
                // later tests them to see which parents exist.
                SirIdx = DamIdx = -1;
                sire_known_prior_prob = dam_known_prior_prob = 0;

                // happens when the dam is dummy
                if (ProbAnimal.DamCode == ParentCode.WILD) {
                    // dam_known_prior_prob is the fraction of the dam side's pedigree taken as
                    // known. A WILD code counts that side as fully known.
                    dam_known_prior_prob = 1;
                } else if ((ProbAnimal.DamCode == ParentCode.UNK) ||
                    (ProbAnimal.DamCode == ParentCode.None) ||
                    (ProbAnimal.Dam.Count == 0)) {
                    // UNK, None or an empty candidate list leave the dam side unknown, and DamIdx
                    // stays -1.
                    dam_known_prior_prob = 0;
                } else if ((ProbAnimal.MatingType == MatingType.Unknown) || (pro == ProbAssumptions.ProbParents)) {
                    // Under ProbParents, or with an Unknown mating type, the dam side's known
                    // fraction is the probability-weighted sum of the candidates' known fractions.
                    // Candidates at .7 and .3 with known fractions 1 and .5 give .7 + .15 = .85.
                    for (k = 0; k < ProbAnimal.Dam.Count; k++) {
                        dam_known_prior_prob += ProbAnimal.DamProb[k]
                            * ProbAnimal.Dam[k].GetPedKnown(pro);
                    }
                } else if (pro == ProbAssumptions.LikelyParents) {
                    // LikelyParents keeps the first candidate with the highest probability,
                    // because the test is strict. A candidate with probability 0 is never chosen,
                    // so an all-zero list leaves DamIdx at -1 and the known fraction at 0.
                    k = 0;
                    for (num = 0; k < ProbAnimal.Dam.Count; k++) {
                        if (num < ProbAnimal.DamProb[k]) {
                            num = ProbAnimal.DamProb[k];
                            DamIdx = k;
                        }
                    }
                    if (num > 0) {
                        dam_known_prior_prob = ProbAnimal.Dam[DamIdx].GetPedKnown(pro);
                    }
                } else if (pro == ProbAssumptions.OmitUncertain) {
                    // OmitUncertain accepts only a candidate above .99 and takes the first one
                    // found. Otherwise the dam side stays unknown and DamIdx stays -1.
                    k = 0;
                    for (; k < ProbAnimal.Dam.Count; k++) {
                        if (ProbAnimal.DamProb[k] > 0.99) {
                            DamIdx = k;
                            dam_known_prior_prob = ProbAnimal.Dam[DamIdx].GetPedKnown(pro);
                            break;
                        }
                    }
                } else {
                    // Any other pro value stops the calculation after a warning. Rows already
                    // processed keep the values written for them.
                    GenWarning("GAUndefined");
                    return false;
                }

                if (ProbAnimal.MatingType == MatingType.Sexual) {

                    // The sire side applies the same rules as the dam side. WILD counts as known;
                    // UNK, None or no candidates count as unknown. The three pro cases weight the
                    // candidates, pick the most likely, or require a candidate above .99.
                    if (ProbAnimal.SireCode == ParentCode.WILD)
                        sire_known_prior_prob = 1;
                    else if ((ProbAnimal.SireCode == ParentCode.UNK) ||
                        (ProbAnimal.SireCode == ParentCode.None) ||
                        (ProbAnimal.Sire.Count == 0))
                        sire_known_prior_prob = 0;
                    else if ((ProbAnimal.MatingType == MatingType.Unknown) || (pro == ProbAssumptions.ProbParents)) {
                        k = 0;
                        for (; k < ProbAnimal.Sire.Count; k++)
                            sire_known_prior_prob += ProbAnimal.SireProb[k] * ProbAnimal.Sire[k].GetPedKnown(pro);
                    } else if (pro == ProbAssumptions.LikelyParents) {
                        // pick most probable sire based on Prob
                        k = 0;
                        for (num = 0; k < ProbAnimal.Sire.Count; k++) {
                            if (num < ProbAnimal.SireProb[k]) {
                                num = ProbAnimal.SireProb[k];
                                SirIdx = k;
                            }
                        }
                        if (num > 0)
                            sire_known_prior_prob = ProbAnimal.Sire[SirIdx].GetPedKnown(pro);
                    } else if (pro == ProbAssumptions.OmitUncertain) {
                        k = 0;
                        for (; k < ProbAnimal.Sire.Count; k++) {
                            if (ProbAnimal.SireProb[k] > .99) {
                                SirIdx = k;
                                sire_known_prior_prob = ProbAnimal.Sire[SirIdx].GetPedKnown(pro);
                                break;
                            }
                        }
                    }
                }

                // A FixedKnown above -.9 overrides the value derived from the parents. Values at
                // or below -.9 mean none is set.
                if (ProbAnimal.FixedKnown > -.9) {
                    ProbAnimal.SetPedKnown(pro, ProbAnimal.FixedKnown);
                } else {

                    // The default is the mean of the two sides: a fully known dam side (1) and a
                    // half-known sire side (.5) give .75. The inheritance modes below replace it
                    // with the side that transmits.
                    T = (dam_known_prior_prob + sire_known_prior_prob) / 2.0;
                    ProbAnimal.SetPedKnown(pro, T);

                    // Y takes only the sire side, and W and Maternal only the dam side. Under X a
                    // male takes the dam side; under Z a female takes the sire side. The other sex
                    // keeps the mean.
                    if (inheritMode == InheritanceMode.Ychromosome) {
                        ProbAnimal.SetPedKnown(pro, sire_known_prior_prob);
                    } else if (inheritMode == InheritanceMode.Wchromosome) {
                        ProbAnimal.SetPedKnown(pro, dam_known_prior_prob);
                    } else if (inheritMode == InheritanceMode.Xchromosome) {
                        if (ProbAnimal.Sex == SexCode.Male) {
                            ProbAnimal.SetPedKnown(pro, dam_known_prior_prob);
                        }
                    } else if (inheritMode == InheritanceMode.Zchromosome) {
                        if (ProbAnimal.Sex == SexCode.Female) {
                            ProbAnimal.SetPedKnown(pro, sire_known_prior_prob);
                        }
                    } else if (inheritMode == InheritanceMode.Maternal) {
                        ProbAnimal.SetPedKnown(pro, dam_known_prior_prob);

                    } else if (ProbAnimal.MatingType != MatingType.Sexual) {
                        // a single parent passes on its value through both parental slots
                        sire_known_prior_prob = dam_known_prior_prob;
                        // SirIdx copies DamIdx, so a later test on both indices, such as the
                        // Wild_OmitUncertain rule, sees the one parent in both slots.
                        SirIdx = DamIdx;

                        ProbAnimal.SetPedKnown(pro, dam_known_prior_prob);
                    }
                }

                // The flag only records that at least one selected individual is under 99% known.
                // Once set, it is not cleared again during this pass.
                if (!weightByKnown && !m_SomeUNKs[(int)pro] &&
                    ProbAnimal.Selected && (ProbAnimal.GetPedKnown(pro) < .99)) {
                    m_SomeUNKs[(int)pro] = true;
                }

                // From here on the two prior values act as transmission weights. The
                // Wild_ProbParents and Wild_LikelyParents assumptions give both sides full weight.
                // This does not change the PedKnown value already stored above.
                if ((ga == GeneticsAssumptions.Wild_ProbParents) || (ga == GeneticsAssumptions.Wild_LikelyParents)) {
                    dam_known_prior_prob = sire_known_prior_prob = 1;
                }

                // Wild_OmitUncertain gives a side full weight unless it lists more than one
                // candidate ID and none passed the .99 rule. Two possible sires at .5 each leave
                // SirIdx at -1 and the sire weight at 0.
                if (ga == GeneticsAssumptions.Wild_OmitUncertain) {

                    if (ProbAnimal.MatingType == MatingType.Unknown) {
                        dam_known_prior_prob = sire_known_prior_prob = 1;
                    } else {

                        if ((ProbAnimal.SireID.Count > 1) && (SirIdx < 0))
                            sire_known_prior_prob = 0;
                        else
                            sire_known_prior_prob = 1;
                        if ((ProbAnimal.DamID.Count > 1) && (DamIdx < 0))
                            dam_known_prior_prob = 0;
                        else
                            dam_known_prior_prob = 1;
                    }
                } // rule G

                // Calculate probabilities of transmitting genes
                if (inheritMode == InheritanceMode.Ychromosome) {
                    // Zeroing the side that does not transmit removes it from the weighted sums
                    // below. A male under X inheritance is therefore computed from his dam alone.
                    dam_known_prior_prob = 0;
                } else if (inheritMode == InheritanceMode.Wchromosome) {
                    sire_known_prior_prob = 0;
                } else if (inheritMode == InheritanceMode.Xchromosome) {
                    if (ProbAnimal.Sex == SexCode.Male) {
                        sire_known_prior_prob = 0;
                    }
                } else if (inheritMode == InheritanceMode.Zchromosome) {
                    if (ProbAnimal.Sex == SexCode.Female) {
                        dam_known_prior_prob = 0;
                    }
                } else if (inheritMode == InheritanceMode.Maternal) {
                    sire_known_prior_prob = 0;
                }

                // With an Unknown mating type or ProbParents, every candidate parent contributes
                // in proportion to its probability. Otherwise, in the final else, only the chosen
                // DamIdx and SirIdx are used.
                if ((ProbAnimal.MatingType == MatingType.Unknown) || (pro == ProbAssumptions.ProbParents)) {
                    double knownvalue;

                    // Row j of m_KnownMatrix is built first because the kinship steps below weight
                    // by these entries. Columns run upward from 0, so an entry read as [parent][j]
                    // was already mirrored in when column parent was processed.
                    if (useKnowns) {

                        k = 0;
                        for (; k <= j; k++) {
                            PMxCoreData.Individual ColAnimal;
                            // A fixed kinship with full weight counts as fully known in both
                            // orientations.
                            if ((m_KinshipMatrix[j][k] > -.999) && (m_FixedKinshipWt > .999)) {
                                m_KnownMatrix[j][k] = m_KnownMatrix[k][j] = 1;
                            } else {
                                ColAnimal = m_ilMatrix[k];
                                sire_kin_prior_prob = dam_kin_prior_prob = 0;
                                // For a founder row the known fraction comes from the column side.
                                // Two founders give the product of their fractions, so .8 and .5
                                // give .4. On the diagonal a founder gets its own fraction
                                // squared.
                                if (ProbAnimal.Founder) {
                                    if (ColAnimal.Founder) {
                                        m_KnownMatrix[j][k] = (float)((ProbAnimal.GetPedKnown(pro) *
                                                                      ColAnimal.GetPedKnown(pro)));
                                    } else {
                                        // A founder against a non-founder column averages the
                                        // column's parents' entries with row j, weighted by their
                                        // probabilities. For a sexual individual the dam and sire
                                        // sums are halved (dam 1 and sire .5 give .75); any other
                                        // column uses the dam sum alone.
                                        l = 0;
                                        for (; l < ColAnimal.Dam.Count; l++) {
                                            m = ColAnimal.Dam[l].iMatrix;
                                            // A candidate parent with no matrix row aborts the
                                            // whole calculation, leaving values already written
                                            // for earlier rows in place.
                                            if (m < 0) {
                                                GenAbort("DamMissing");
                                                return false;
                                            }
                                            V = ColAnimal.DamProb[l];
                                            dam_kin_prior_prob += V * m_KnownMatrix[m][j];
                                        }
                                        if ((ColAnimal.MatingType == MatingType.Sexual) &&
                                            (ColAnimal.Entity == PMxCoreData.Entity.Individual)) {

                                            l = 0;
                                            for (; l < ColAnimal.Sire.Count; l++) {
                                                p = ColAnimal.Sire[l].iMatrix;
                                                if (p < 0) {
                                                    GenAbort("SireMissing");
                                                    return false;
                                                }
                                                U = ColAnimal.SireProb[l];
                                                sire_kin_prior_prob += U * m_KnownMatrix[p][j];
                                            }
                                            m_KnownMatrix[j][k] = (float)(.5 * (dam_kin_prior_prob +
                                                                         sire_kin_prior_prob));
                                        } else {
                                            m_KnownMatrix[j][k] = (float)(dam_kin_prior_prob);
                                        }
                                    }
                                } else if (ProbAnimal.FixedKnown > -.9) {
                                    // A non-founder with a FixedKnown value uses it in every
                                    // column of its row that is not a full-weight fixed cell.
                                    m_KnownMatrix[j][k] = (float)ProbAnimal.FixedKnown;
                                } else {
                                    // Otherwise the row's own parents are averaged against column
                                    // k the same way, using entries for earlier rows or already
                                    // mirrored ones.
                                    l = 0;
                                    for (; l < ProbAnimal.Dam.Count; l++) {
                                        m = ProbAnimal.Dam[l].iMatrix;
                                        if (m < 0) {
                                            GenAbort("DamMissing");
                                            return false;
                                        }
                                        V = ProbAnimal.DamProb[l];
                                        dam_kin_prior_prob += V * m_KnownMatrix[m][k];
                                    }
                                    if ((ProbAnimal.MatingType == MatingType.Sexual) &&
                                        (ProbAnimal.Entity == PMxCoreData.Entity.Individual)) {

                                        l = 0;
                                        for (; l < ProbAnimal.Sire.Count; l++) {
                                            p = ProbAnimal.Sire[l].iMatrix;
                                            if (p < 0) {
                                                GenAbort("SireMissing");
                                                return false;
                                            }
                                            U = ProbAnimal.SireProb[l];
                                            sire_kin_prior_prob += U * m_KnownMatrix[p][k];
                                        }
                                        m_KnownMatrix[j][k] = (float)(.5 * (dam_kin_prior_prob +
                                                                     sire_kin_prior_prob));
                                    } else {
                                        m_KnownMatrix[j][k] = (float)(dam_kin_prior_prob);
                                    }
                                }
                                // Where a fixed kinship was seeded, its weight counts as known.
                                // With weight .4 and a computed .5 the entry becomes .4 + .6 × .5
                                // = .7; an entry still at -1 becomes 1.
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    if (m_KnownMatrix[j][k] > -.9) {
                                        m_KnownMatrix[j][k] = m_FixedKinshipWt +
                                            (1 - m_FixedKinshipWt) * m_KnownMatrix[j][k];
                                    } else {
                                        m_KnownMatrix[j][k] = 1;
                                    }
                                }

                                // Mirroring keeps the square matrix symmetric, which later rows
                                // rely on when they read [parent][j] or [parent][k].
                                if (j != k)
                                    m_KnownMatrix[k][j] = m_KnownMatrix[j][k];
                            }
                        }
                    }

                    // knownvalue becomes the individual's Fk. It starts as the pedigree-known
                    // fraction, and the branches below may replace it.
                    knownvalue = ProbAnimal.GetPedKnown(pro);

                    // Sexual individuals of the Individual entity combine dam and sire candidates;
                    // the branches further down cover single-parent and unknown mating types.
                    if ((ProbAnimal.MatingType == MatingType.Sexual) && (ProbAnimal.Entity == PMxCoreData.Entity.Individual)) {

                        // j is diagonal
                        fixedKin = m_KinshipMatrix[j][j];
                        // The cell is computed unless a full-weight fixed kinship already occupies
                        // it. A fixed value below full weight is computed here and blended
                        // afterward.
                        if ((fixedKin < -.999) || (m_FixedKinshipWt < .999)) {
                            // A founder's self-kinship depends only on inheritance mode and sex.
                            // Autosomal gives .5 and Maternal gives 1. Y gives males 1 and others
                            // 0; W gives females 1 and others 0. X gives males 1 and others .5; Z
                            // gives females 1 and others .5.
                            if (ProbAnimal.Founder) {
                                if (inheritMode == InheritanceMode.Autosomal) {
                                    m_KinshipMatrix[j][j] = (float).5;
                                } else if (inheritMode == InheritanceMode.Ychromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Male ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Wchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Female ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Xchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Male ? 1 : (float).5;
                                } else if (inheritMode == InheritanceMode.Zchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Female ? 1 : (float).5;
                                } else if (inheritMode == InheritanceMode.Maternal) {
                                    m_KinshipMatrix[j][j] = 1;
                                }
                                // Founders get F and generation 0, and their Fk comes from the
                                // known diagonal when it exists.
                                ProbAnimal.SetF(ga, 0);
                                ProbAnimal.SetGen(ga, 0);
                                if (useKnowns) knownvalue = m_KnownMatrix[j][j];
                            } else {
                                // Without knowns the normalizer is seeded with the product of the
                                // two sides' known fractions. With knowns it starts at 0 and is
                                // built from m_KnownMatrix entries of each dam-sire pair.
                                if (!useKnowns) {
                                    dam_kin_prior_prob = dam_known_prior_prob;
                                    sire_kin_prior_prob = sire_known_prior_prob;
                                    denom = dam_known_prior_prob * sire_known_prior_prob;
                                } else {
                                    dam_kin_prior_prob = 0;
                                    sire_kin_prior_prob = 0;
                                    denom = 0;
                                }

                                num = 0;
                                // Each dam-sire candidate pair contributes the parents' kinship
                                // srk, weighted by both probabilities and by T, so F becomes the
                                // weighted mean kinship of the possible parent pairs.
                                if ((ProbAnimal.Dam.Count > 0) && (ProbAnimal.Sire.Count > 0)) {
                                    k = 0;
                                    for (; k < ProbAnimal.Dam.Count; k++) {
                                        m = ProbAnimal.Dam[k].iMatrix;
                                        if (m < 0) {
                                            GenAbort("DamMissing");
                                            return false;
                                        }
                                        if (weightByKnown)
                                            dam_weight = ProbAnimal.Dam[k].GetPedKnown(pro);
                                        V = ProbAnimal.DamProb[k];
                                        if (useKnowns) {
                                            dam_kin_prior_prob += V * System.Math.Sqrt(m_KnownMatrix[m][m]);
                                            sire_kin_prior_prob = 0;
                                        }
                                        l = 0;
                                        for (; l < ProbAnimal.Sire.Count; l++) {
                                            p = ProbAnimal.Sire[l].iMatrix;
                                            if (p < 0) {
                                                GenAbort("SireMissing");
                                                return false;
                                            }
                                            if (weightByKnown)
                                                sire_weight = ProbAnimal.Sire[l].GetPedKnown(pro);
                                            U = ProbAnimal.SireProb[l];
                                            // The parents' kinship is read with the larger index
                                            // first, as the triangle requires.
                                            if (m > p)
                                                srk = m_KinshipMatrix[m][p];
                                            else
                                                srk = m_KinshipMatrix[p][m];

                                            // T is 1 unless weightByKnown supplies the parents'
                                            // known fractions; two parents each .5 known then
                                            // count for .25. With knowns, T is instead the known
                                            // fraction of that pair's kinship.
                                            T = dam_weight * sire_weight;

                                            if (useKnowns) {
                                                T = m_KnownMatrix[m][p];
                                                denom += U * V * T;
                                                sire_kin_prior_prob += U * System.Math.Sqrt(m_KnownMatrix[p][p]);
                                            }
                                            num += T * U * V * srk;
                                        }
                                    }
                                }
                                // F = num / denom, and self-kinship is (dk² + sk² + 2·num)/(dk² +
                                // sk² + 2·denom). For one certain, fully known dam and sire with
                                // kinship .25: num .25, denom 1, F .25, self-kinship (1 + 1 +
                                // .5)/(1 + 1 + 2) = .625.
                                if (denom > 1e-6) {
                                    ProbAnimal.SetF(ga, num / denom);
                                    m_KinshipMatrix[j][j] = (float)((dam_kin_prior_prob * dam_kin_prior_prob +
                                           sire_kin_prior_prob * sire_kin_prior_prob + 2 * num)
                                           / (dam_kin_prior_prob * dam_kin_prior_prob +
                                           sire_kin_prior_prob * sire_kin_prior_prob + 2 * denom));
                                } else if ((dam_known_prior_prob > 1e-6) || (sire_known_prior_prob > 1e-6)) {
                                    // With no usable parent pair but at least one known side,
                                    // self-kinship is 1. If neither side is known, the cell keeps
                                    // its previous value.
                                    m_KinshipMatrix[j][j] = 1;
                                }
                                // Fk for a sexual non-founder is the total weight of the parent
                                // pairs that could be used.
                                knownvalue = denom;
                            }
                        }

                        // A fixed self-kinship is blended with the computed one by
                        // m_FixedKinshipWt, and F is recomputed as (2·Size·kin − 1)/(2·Size − 1);
                        // Size 1 and kin .625 give F = .25. Without a computed value the fixed one
                        // is used and counts as fully known.
                        if (fixedKin > -.999) {
                            if (m_KinshipMatrix[j][j] > -.999) {
                                srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][j];
                                m_KinshipMatrix[j][j] = srk;
                                knownvalue = m_FixedKinshipWt + (1 - m_FixedKinshipWt) * knownvalue;
                            } else {
                                m_KinshipMatrix[j][j] = fixedKin;
                                knownvalue = 1;
                            }
                            T = (2 * ProbAnimal.Size * m_KinshipMatrix[j][j] - 1) /
                                (2 * ProbAnimal.Size - 1);
                            ProbAnimal.SetF(ga, T);
                        }

                        ProbAnimal.SetFk(pro, knownvalue);

                        // Each earlier column k gets the mean of the parents' kinships with k,
                        // weighted by candidate probability and T. One certain, fully known dam
                        // and sire with kinships .25 and .125 to k give num .375, normalizer 2,
                        // result .1875.
                        k = 0;
                        for (; k < j; k++) {
                            fixedKin = m_KinshipMatrix[j][k];
                            if ((fixedKin < -.999) || (m_FixedKinshipWt < .999)) {
                                if (ProbAnimal.Founder) {
                                    // A founder is taken as unrelated to every earlier individual
                                    // unless a fixed kinship is blended in below.
                                    m_KinshipMatrix[j][k] = (float)0;
                                } else {

                                    if (useKnowns) {
                                        dam_kin_prior_prob = 0;
                                        sire_kin_prior_prob = 0;
                                    } else {
                                        dam_kin_prior_prob = dam_known_prior_prob;
                                        sire_kin_prior_prob = sire_known_prior_prob;
                                    }
                                    num = 0;

                                    l = 0;
                                    for (; l < ProbAnimal.Dam.Count; l++) {
                                        m = ProbAnimal.Dam[l].iMatrix;
                                        if (m < 0) {
                                            GenAbort("DamMissing");
                                            return false;
                                        }
                                        if (m > k)
                                            srk = m_KinshipMatrix[m][k];
                                        else
                                            srk = m_KinshipMatrix[k][m];

                                        if (weightByKnown)
                                            dam_weight = ProbAnimal.Dam[l].GetPedKnown(pro);

                                        V = ProbAnimal.DamProb[l];

                                        // A parent whose kinship with k is still -1 is dropped.
                                        // Without knowns its weight is removed from the
                                        // normalizer; with knowns its weight is never added.
                                        if (srk < -.999) {
                                            if (!useKnowns) {
                                                dam_kin_prior_prob -= V * dam_weight;
                                            }
                                        } else {
                                            T = dam_weight;
                                            if (useKnowns) {
                                                T = m_KnownMatrix[m][k];
                                                dam_kin_prior_prob += V * T;
                                            }
                                            num += T * V * srk;
                                        }
                                    }

                                    l = 0;
                                    for (; l < ProbAnimal.Sire.Count; l++) {
                                        p = ProbAnimal.Sire[l].iMatrix;
                                        if (p < 0) {
                                            GenAbort("SireMissing");
                                            return false;
                                        }

                                        if (p > k)
                                            srk = m_KinshipMatrix[p][k];
                                        else
                                            srk = m_KinshipMatrix[k][p];

                                        if (weightByKnown)
                                            sire_weight = ProbAnimal.Sire[l].GetPedKnown(pro);

                                        U = ProbAnimal.SireProb[l];

                                        if (srk < -.999) {
                                            if (!useKnowns) {
                                                sire_kin_prior_prob -= U * sire_weight;
                                            }
                                        } else {
                                            T = sire_weight;
                                            if (useKnowns) {
                                                T = m_KnownMatrix[p][k];
                                                sire_kin_prior_prob += U * T;
                                            }
                                            num += T * U * srk;
                                        }
                                    }

                                    // If no parent contributed any weight, the cell keeps its
                                    // previous value, and later rows that read it drop it in turn.
                                    if ((dam_kin_prior_prob + sire_kin_prior_prob) > 1e-6) {
                                        m_KinshipMatrix[j][k] = (float)(num /
                                            (dam_kin_prior_prob + sire_kin_prior_prob));
                                    }
                                }
                            }

                            // Off-diagonal cells are blended with fixed kinships the same way as
                            // the diagonal, but this changes neither F nor Fk.
                            if (fixedKin > -1) {
                                if (m_KinshipMatrix[j][k] > -1) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][k];
                                    m_KinshipMatrix[j][k] = srk;
                                } else {
                                    m_KinshipMatrix[j][k] = fixedKin;
                                }
                            }
                        }

                        // Generation is one more than the probability-weighted mean of all
                        // candidate parents' generations, also weighted by known fraction under
                        // weightByKnown. A dam at 2 and a sire at 4, both certain, give 4. With
                        // zero total weight, Gen is left unchanged.
                        dam_weight = sire_weight = 1;
                        l = 0;
                        for (; l < ProbAnimal.Dam.Count; l++) {
                            if (weightByKnown)
                                dam_weight = ProbAnimal.Dam[l].GetPedKnown(pro);
                            else
                                dam_weight = 1;
                            V = ProbAnimal.DamProb[l];
                            gen_denom += V * dam_weight * ProbAnimal.Dam[l].GetGen(ga);
                            gen_sum += V * dam_weight;
                        }

                        l = 0;
                        for (; l < ProbAnimal.Sire.Count; l++) {
                            if (weightByKnown)
                                sire_weight = ProbAnimal.Sire[l].GetPedKnown(pro);
                            else
                                sire_weight = 1;
                            U = ProbAnimal.SireProb[l];
                            gen_denom += U * sire_weight * ProbAnimal.Sire[l].GetGen(ga);
                            gen_sum += U * sire_weight;
                        }
                        if (gen_sum > 0)
                            ProbAnimal.SetGen(ga, 1 + gen_denom / gen_sum);
                    } else if ((ProbAnimal.MatingType == MatingType.Clonal) ||
                            (ProbAnimal.MatingType == MatingType.Selfing) ||
                            (ProbAnimal.MatingType == MatingType.Selfing) ||
                            (ProbAnimal.MatingType == MatingType.Haploid)) {
                        // single parent types

                        if (ProbAnimal.MatingType == MatingType.Haploid) {
                            // Haploid individuals get self-kinship and F of 1. Under Y inheritance
                            // non-males get self-kinship 0, and under W non-females do.
                            m_KinshipMatrix[j][j] = 1;
                            if (inheritMode == InheritanceMode.Ychromosome) {
                                if (ProbAnimal.Sex != SexCode.Male) {
                                    m_KinshipMatrix[j][j] = 0;
                                }
                            } else if (inheritMode == InheritanceMode.Wchromosome) {
                                if (ProbAnimal.Sex != SexCode.Female) {
                                    m_KinshipMatrix[j][j] = 0;
                                }
                            }
                            ProbAnimal.SetF(ga, 1);
                            if (useKnowns) {
                                knownvalue = 1;
                            }
                        } else {

                            // j is diagonal
                            fixedKin = m_KinshipMatrix[j][j];
                            // newF collects the dams' F values, which only clonal offspring use.
                            double newF = 0;
                            if ((fixedKin < -.999) ||
                                    (m_FixedKinshipWt < .999)) {

                                if (ProbAnimal.Founder) {

                                    // Founders of single-parent types use the same mode-dependent
                                    // value as sexual founders, divided by Size. A Size of 2 under
                                    // autosomal inheritance gives .25.
                                    double kin_val = .5;

                                    if (inheritMode == InheritanceMode.Autosomal) {
                                        kin_val = .5;
                                    } else if (inheritMode == InheritanceMode.Ychromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : 0;
                                    } else if (inheritMode == InheritanceMode.Wchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : 0;
                                    } else if (inheritMode == InheritanceMode.Xchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : .5;
                                    } else if (inheritMode == InheritanceMode.Zchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : .5;
                                    } else if (inheritMode == InheritanceMode.Maternal) {
                                        kin_val = 1;
                                    }

                                    m_KinshipMatrix[j][j] = (float)(kin_val / ProbAnimal.Size);

                                    ProbAnimal.SetF(ga, 0);
                                    if (useKnowns) knownvalue = m_KnownMatrix[j][j];
                                } else {
                                    // Without knowns the normalizer starts from the dam side's
                                    // known fraction. With knowns it is the sum of probability
                                    // times each dam's known diagonal, and that diagonal also
                                    // replaces dam_weight.
                                    dam_kin_prior_prob = dam_known_prior_prob;
                                    double knownSum = 0;
                                    if (useKnowns) {
                                        dam_kin_prior_prob = 0;
                                    }
                                    num = 0;

                                    k = 0;
                                    for (; k < ProbAnimal.Dam.Count; k++) {
                                        m = ProbAnimal.Dam[k].iMatrix;
                                        if (m < 0) {
                                            GenAbort("DamMissing");
                                            return false;
                                        }
                                        if (weightByKnown)
                                            dam_weight = ProbAnimal.Dam[k].GetPedKnown(pro);
                                        V = ProbAnimal.DamProb[k];
                                        if (useKnowns) {
                                            dam_weight = m_KnownMatrix[m][m];
                                            dam_kin_prior_prob += V * dam_weight;
                                        }
                                        // Clonal offspring also collect the dams' F and, with
                                        // knowns, their Fk. The Fk sum is not divided by the
                                        // normalizer.
                                        if (ProbAnimal.MatingType == MatingType.Clonal) {
                                            newF += V * dam_weight * ProbAnimal.Dam[k].GetF(ga);
                                            if (useKnowns) {
                                                knownSum += V * dam_weight * ProbAnimal.Dam[k].GetFk(pro);
                                            }
                                        }
                                        num += dam_weight * V * m_KinshipMatrix[m][m];
                                    }

                                    // Clonal offspring copy the weighted parent values. Selfed
                                    // offspring take the parent's self-kinship as F and get
                                    // .5/Size + (1 − .5/Size)·num as self-kinship. Size 1 and a
                                    // parent at .5 give F .5 and self-kinship .75.
                                    if (dam_kin_prior_prob > 1e-6) {
                                        num /= dam_kin_prior_prob;
                                        newF /= dam_kin_prior_prob;

                                        if (ProbAnimal.MatingType == MatingType.Clonal) {
                                            // copies the parent's values
                                            ProbAnimal.SetF(ga, newF);
                                            m_KinshipMatrix[j][j] = (float)num;
                                            if (useKnowns) knownvalue = knownSum;
                                        } else if (ProbAnimal.MatingType == MatingType.Selfing) {
                                            ProbAnimal.SetF(ga, num);
                                            m_KinshipMatrix[j][j] = (float)(.5 / ProbAnimal.Size + (1d - .5 / ProbAnimal.Size) * num);
                                            if (useKnowns) knownvalue = dam_kin_prior_prob;
                                        } else if (ProbAnimal.MatingType == MatingType.Selfing) {
                                            ProbAnimal.SetF(ga, num);
                                            m_KinshipMatrix[j][j] = (float)(.5 / ProbAnimal.Size + (1d - .5 / ProbAnimal.Size) * num);
                                            if (useKnowns) knownvalue = dam_kin_prior_prob;
                                        }
                                    } else if (useKnowns) {
                                        // With knowns but no usable dam weight, Fk is 0.
                                        knownvalue = 0;
                                    }
                                } // end if not founder
                            }

                            // Fixed self-kinships are blended, and F is recomputed from the
                            // result, as for sexual individuals.
                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][j] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][j];
                                    m_KinshipMatrix[j][j] = srk;
                                    knownvalue = m_FixedKinshipWt + (1 - m_FixedKinshipWt) * knownvalue;
                                } else {
                                    m_KinshipMatrix[j][j] = fixedKin;
                                    knownvalue = 1;
                                }
                                newF = (2 * ProbAnimal.Size * m_KinshipMatrix[j][j] - 1) /
                                       (2 * ProbAnimal.Size - 1);
                                ProbAnimal.SetF(ga, newF);
                            }
                        } // if not 'by

                        ProbAnimal.SetFk(pro, knownvalue);

                        // Generation follows the dam candidates only, since these mating types
                        // carry no sire side here.
                        dam_weight = 1;
                        l = 0;
                        for (; l < ProbAnimal.Dam.Count; l++) {
                            if (weightByKnown)
                                dam_weight = ProbAnimal.Dam[l].GetPedKnown(pro);
                            V = ProbAnimal.DamProb[l];
                            gen_denom += V * dam_weight * ProbAnimal.Dam[l].GetGen(ga);
                            gen_sum += V * dam_weight;
                        }
                        if (gen_sum > 0)
                            ProbAnimal.SetGen(ga, 1 + gen_denom / gen_sum);

                        // Kinship with each earlier individual is the weighted mean of the dam
                        // candidates' kinships with k. A single certain, fully known dam passes on
                        // her own values unchanged.
                        k = 0;
                        for (; k < j; k++) {
                            fixedKin = m_KinshipMatrix[j][k];
                            if (m_KinshipMatrix[j][k] < -.999 || m_FixedKinshipWt < .999) {
                                dam_kin_prior_prob = dam_known_prior_prob;
                                if (useKnowns) {
                                    dam_kin_prior_prob = 0;
                                }
                                num = 0;

                                l = 0;
                                for (; l < ProbAnimal.Dam.Count; l++) {
                                    m = ProbAnimal.Dam[l].iMatrix;
                                    if (m < 0) {
                                        GenAbort("DamMissing");
                                        return false;
                                    }
                                    if (m > k)
                                        srk = m_KinshipMatrix[m][k];
                                    else
                                        srk = m_KinshipMatrix[k][m];

                                    if (weightByKnown)
                                        dam_weight = ProbAnimal.Dam[l].GetPedKnown(pro);

                                    V = ProbAnimal.DamProb[l];

                                    if (srk < -.999) {
                                        if (!useKnowns) {
                                            dam_kin_prior_prob -= V * dam_weight;
                                        }
                                    } else {
                                        T = dam_weight;
                                        if (useKnowns) {
                                            T = m_KnownMatrix[m][k];
                                            dam_kin_prior_prob += V * T;
                                        }
                                        num += T * V * srk;
                                    }
                                }
                                if (dam_kin_prior_prob > 1e-6) {
                                    m_KinshipMatrix[j][k] = (float)(num / dam_kin_prior_prob);
                                }
                            }

                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][k];
                                    m_KinshipMatrix[j][k] = srk;
                                } else {
                                    m_KinshipMatrix[j][k] = fixedKin;
                                }
                            }
                        }

                    } else if (ProbAnimal.MatingType == MatingType.Unknown) {
                        // j is diagonal
                        fixedKin = m_KinshipMatrix[j][j];
                        double newF = 0;
                        // With an Unknown mating type the Dam list serves both parental slots:
                        // every candidate is paired with every candidate, itself included.
                        if ((m_KinshipMatrix[j][j] < -.999) || (m_FixedKinshipWt < .999)) {

                            if (ProbAnimal.Founder) {

                                // Founders use the same mode-dependent value divided by Size as in
                                // the single-parent branch.
                                double kin_val = .5;

                                if (inheritMode == InheritanceMode.Autosomal) {
                                    kin_val = .5;
                                } else if (inheritMode == InheritanceMode.Ychromosome) {
                                    kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Wchromosome) {
                                    kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Xchromosome) {
                                    kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : .5;
                                } else if (inheritMode == InheritanceMode.Zchromosome) {
                                    kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : .5;
                                } else if (inheritMode == InheritanceMode.Maternal) {
                                    kin_val = 1;
                                }

                                m_KinshipMatrix[j][j] = (float)(kin_val / ProbAnimal.Size);

                                ProbAnimal.SetF(ga, 0);
                                if (useKnowns) knownvalue = m_KnownMatrix[j][j];
                            } else {
                                if (useKnowns) {
                                    denom = 0;
                                } else {
                                    // Without knowns the normalizer starts at the square of the
                                    // dam side's known fraction, matching pairs drawn from the
                                    // same list.
                                    denom = dam_known_prior_prob * dam_known_prior_prob;
                                }
                                num = 0;

                                k = 0;
                                for (; k < ProbAnimal.Dam.Count; k++) {
                                    m = ProbAnimal.Dam[k].iMatrix;
                                    if (m < 0) {
                                        GenAbort("DamMissing");
                                        return false;
                                    }

                                    if (weightByKnown)
                                        dam_weight = ProbAnimal.Dam[k].GetPedKnown(pro);

                                    V = ProbAnimal.DamProb[k];
                                    l = 0;
                                    for (; l < ProbAnimal.Dam.Count; l++) {
                                        p = ProbAnimal.Dam[l].iMatrix;
                                        if (p < 0) {
                                            GenAbort("SireMissing");
                                            return false;
                                        }
                                        if (m > p)
                                            srk = m_KinshipMatrix[m][p];
                                        else
                                            srk = m_KinshipMatrix[p][m];

                                        if (weightByKnown)
                                            sire_weight = ProbAnimal.Dam[l].GetPedKnown(pro);

                                        U = ProbAnimal.DamProb[l];
                                        // Each ordered pair counts with the product of both
                                        // probabilities. Candidates a and b at .5 each give four
                                        // pairs of weight .25, and the pairs (a,a) and (b,b) use
                                        // each candidate's self-kinship.
                                        double pairProb = V * U;

                                        if (srk < -.999) {
                                            if (!useKnowns) {
                                                denom -= pairProb * dam_weight * sire_weight;
                                            }
                                        } else {
                                            T = dam_weight * sire_weight;
                                            if (useKnowns) {
                                                T = m_KnownMatrix[m][p];
                                                denom += pairProb * T;
                                            }
                                            num += T * pairProb * srk;
                                        }

                                    }
                                }
                                // F = num / denom, and self-kinship is .5/Size + (1 − .5/Size)·F.
                                // With Size 1 and two unrelated founder candidates at .5, each
                                // with self-kinship .5: num .25, denom 1, F .25, self-kinship
                                // .625.
                                if (denom > 0) {
                                    double f_member = .5 / ProbAnimal.Size;
                                    m_KinshipMatrix[j][j] = (float)(f_member + (1 - f_member) * num / denom);
                                    newF = num / denom;
                                    ProbAnimal.SetF(ga, newF);
                                }
                                // Fk is the pair weight that could be used, as in the sexual
                                // branch.
                                knownvalue = denom;
                            }
                        }

                        if (fixedKin > -.999) {
                            if (m_KinshipMatrix[j][j] > -.999) {
                                srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][j];
                                m_KinshipMatrix[j][j] = srk;
                                knownvalue = m_FixedKinshipWt + (1 - m_FixedKinshipWt) * knownvalue;
                            } else {
                                m_KinshipMatrix[j][j] = fixedKin;
                                knownvalue = 1;
                            }
                            newF = (2 * ProbAnimal.Size * m_KinshipMatrix[j][j] - 1) /
                                   (2 * ProbAnimal.Size - 1);
                            ProbAnimal.SetF(ga, newF);
                        }

                        ProbAnimal.SetFk(pro, knownvalue);

                        dam_weight = 1;
                        k = 0;
                        for (; k < ProbAnimal.Dam.Count; k++) {
                            if (weightByKnown)
                                dam_weight = ProbAnimal.Dam[k].GetPedKnown(pro);
                            V = ProbAnimal.DamProb[k];
                            gen_denom += V * dam_weight * ProbAnimal.Dam[k].GetGen(ga);
                            gen_sum += V * dam_weight;
                        }

                        if (gen_sum > 0)
                            ProbAnimal.SetGen(ga, 1 + gen_denom / gen_sum);

                        // Off-diagonal cells average the candidates' kinships with k the same way
                        // as for single-parent types.
                        k = 0;
                        for (; k < j; k++) {
                            fixedKin = m_KinshipMatrix[j][k];
                            if (m_KinshipMatrix[j][k] == -1 || m_FixedKinshipWt < 1) {

                                dam_kin_prior_prob = dam_known_prior_prob;
                                if (useKnowns) {
                                    dam_kin_prior_prob = 0;
                                }
                                num = 0;

                                l = 0;
                                for (; l < ProbAnimal.Dam.Count; l++) {
                                    m = ProbAnimal.Dam[l].iMatrix;
                                    if (m < 0) {
                                        GenAbort("DamMissing");
                                        return false;
                                    }
                                    if (m > k)
                                        srk = m_KinshipMatrix[m][k];
                                    else
                                        srk = m_KinshipMatrix[k][m];

                                    if (weightByKnown)
                                        dam_weight = ProbAnimal.Dam[l].GetPedKnown(pro);

                                    V = ProbAnimal.DamProb[l];

                                    if (srk < -.999) {
                                        if (!useKnowns) {
                                            dam_kin_prior_prob -= V * dam_weight;
                                        }
                                    } else {
                                        T = dam_weight;
                                        if (useKnowns) {
                                            T = m_KnownMatrix[m][k];
                                            dam_kin_prior_prob += V * T;
                                        }
                                        num += T * V * srk;
                                    }

                                }
                                // greater than a small number to avoid division errors
                                if (dam_kin_prior_prob > 1e-6) {
                                    m_KinshipMatrix[j][k] = (float)(num / dam_kin_prior_prob);
                                }
                            }

                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][k];
                                    m_KinshipMatrix[j][k] = srk;
                                } else {
                                    m_KinshipMatrix[j][k] = fixedKin;
                                }
                            }
                        }
                    }
                }
                // end of kinship calc
                else // a single chosen dam and sire are used
                {
                    // m and p become the matrix rows of the chosen dam and sire, and stay -1 when
                    // that parent is missing.
                    m = p = -1;
                    // ProbAnimal.Ma and ProbAnimal.Pa get the chosen positions in the Dam and Sire
                    // lists, or -1. Later rows read ColAnimal.Ma and ColAnimal.Pa to find this
                    // individual's parents when building m_KnownMatrix.
                    ProbAnimal.Ma = -1;
                    ProbAnimal.Pa = -1;
                    PMxCoreData.Individual RowAnimalDam = null, RowAnimalSire = null;

                    if (DamIdx >= 0) {
                        ProbAnimal.Ma = DamIdx;
                        RowAnimalDam = ProbAnimal.Dam[DamIdx];
                        m = RowAnimalDam.iMatrix;
                        if (m < 0) {
                            GenAbort("DamMissing");
                            return false;
                        }
                    }

                    // A sire is used only for sexual mating. For other types SirIdx may equal
                    // DamIdx, but p stays -1.
                    if ((SirIdx >= 0) && (ProbAnimal.MatingType == MatingType.Sexual)) {
                        ProbAnimal.Pa = SirIdx;
                        RowAnimalSire = ProbAnimal.Sire[SirIdx];
                        p = RowAnimalSire.iMatrix;
                        if (p < 0) {
                            GenAbort("SireMissing");
                            return false;
                        }
                    }

                    int colindex;
                    double newF, animal_kinship;

                    // The known row is built as in the probabilistic branch, but from the single
                    // chosen parents. The diagonal is handled separately after the columns.
                    if (useKnowns) {
                        k = 0;
                        for (; k < j; k++) {
                            if ((m_KinshipMatrix[j][k] > -.999) && (m_FixedKinshipWt > .999)) {
                                m_KnownMatrix[j][k] = m_KnownMatrix[k][j] = 1;
                            } else {
                                PMxCoreData.Individual ColAnimal = m_ilMatrix[k];
                                dam_kin_prior_prob = sire_kin_prior_prob = 0;

                                if (ProbAnimal.Founder) {
                                    if (ColAnimal.Founder) {
                                        m_KnownMatrix[j][k] = (float)(ProbAnimal.GetPedKnown(pro) *
                                                                     ColAnimal.GetPedKnown(pro));
                                    } else {
                                        // A column parent with no matrix row leaves that side at 0
                                        // here instead of aborting.
                                        if (ColAnimal.Ma >= 0) {
                                            colindex = ColAnimal.Dam[ColAnimal.Ma].iMatrix;
                                            if (colindex >= 0) dam_kin_prior_prob = m_KnownMatrix[colindex][j];
                                        }
                                        if ((ColAnimal.MatingType == MatingType.Sexual) &&
                                                (ColAnimal.Entity == PMxCoreData.Entity.Individual)) {

                                            if (ColAnimal.Pa >= 0) {
                                                colindex = ColAnimal.Sire[ColAnimal.Pa].iMatrix;
                                                if (colindex >= 0) sire_kin_prior_prob = m_KnownMatrix[colindex][j];
                                            }
                                            m_KnownMatrix[j][k] = (float)(.5 * (dam_kin_prior_prob +
                                                                         sire_kin_prior_prob));
                                        } else {
                                            m_KnownMatrix[j][k] = (float)(dam_kin_prior_prob);
                                        }
                                    }
                                } else if (ProbAnimal.FixedKnown > -.9) {
                                    m_KnownMatrix[j][k] = (float)ProbAnimal.FixedKnown;
                                } else {
                                    if (m >= 0) dam_kin_prior_prob = m_KnownMatrix[m][k];
                                    if ((ProbAnimal.MatingType == MatingType.Sexual) &&
                                        (ProbAnimal.Entity == PMxCoreData.Entity.Individual)) {
                                        if (p >= 0) sire_kin_prior_prob = m_KnownMatrix[p][k];
                                        m_KnownMatrix[j][k] = (float)(.5 * (dam_kin_prior_prob +
                                                                     sire_kin_prior_prob));
                                    } else {
                                        m_KnownMatrix[j][k] = (float)(dam_kin_prior_prob);
                                    }
                                }
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    if (m_KnownMatrix[j][k] > -.9) {
                                        m_KnownMatrix[j][k] = m_FixedKinshipWt +
                                            (1 - m_FixedKinshipWt) * m_KnownMatrix[j][k];
                                    } else {
                                        m_KnownMatrix[j][k] = 1;
                                    }
                                }

                                if (j != k)
                                    m_KnownMatrix[k][j] = m_KnownMatrix[j][k];
                            }
                        }

                        // A founder's known diagonal is its own fraction, not its square. A sexual
                        // non-founder uses the square of the mean of its parents' entries in
                        // column j: .25·(1 + .5)² = .5625 for entries 1 and .5. Other types take
                        // the dam entry.
                        if ((m_KinshipMatrix[j][j] > -.999) && (m_FixedKinshipWt > .999)) {
                            m_KnownMatrix[j][j] = 1;
                        } else {
                            if (ProbAnimal.Founder) {
                                m_KnownMatrix[j][j] = (float)(ProbAnimal.GetPedKnown(pro));
                            } else if (ProbAnimal.FixedKnown > -.9) {
                                m_KnownMatrix[j][j] = (float)(ProbAnimal.FixedKnown);
                            } else {
                                dam_kin_prior_prob = sire_kin_prior_prob = 0;

                                if (m >= 0) dam_kin_prior_prob = m_KnownMatrix[m][j];
                                if ((ProbAnimal.MatingType == MatingType.Sexual) &&
                                        (ProbAnimal.Entity == PMxCoreData.Entity.Individual)) {
                                    if (p >= 0) sire_kin_prior_prob = m_KnownMatrix[p][j];
                                    m_KnownMatrix[j][j] = (float)(.250 * (dam_kin_prior_prob +
                                        sire_kin_prior_prob) * (dam_kin_prior_prob + sire_kin_prior_prob));
                                } else {
                                    m_KnownMatrix[j][j] = (float)(dam_kin_prior_prob);
                                }
                            }

                            // A seeded fixed self-kinship raises the known diagonal by its weight,
                            // as for off-diagonal cells.
                            if (m_KinshipMatrix[j][j] > -.999) {
                                if (m_KnownMatrix[j][j] > -.9) {
                                    m_KnownMatrix[j][j] = m_FixedKinshipWt +
                                        (1 - m_FixedKinshipWt) * m_KnownMatrix[j][j];
                                } else {
                                    m_KnownMatrix[j][j] = 1;
                                }
                            }
                        }
                    }

                    newF = 0;

                    // animal_kinship plays the role knownvalue plays above: it becomes the Fk
                    // stored for this individual.
                    animal_kinship = ProbAnimal.GetPedKnown(pro);

                    // srk is the kinship between the chosen dam and sire, or 0 when either is
                    // missing.
                    if ((m >= 0) && (p >= 0)) {
                        if (m > p) srk = m_KinshipMatrix[m][p];
                        else srk = m_KinshipMatrix[p][m];
                    } else srk = 0;

                    if (ProbAnimal.MatingType == MatingType.Sexual) {
                        fixedKin = m_KinshipMatrix[j][j];
                        if ((m_KinshipMatrix[j][j] < -.999) || (m_FixedKinshipWt < .999)) {

                            // Founders use the same mode table as sexual founders in the
                            // probabilistic branch.
                            if (ProbAnimal.Founder) {
                                if (inheritMode == InheritanceMode.Autosomal) {
                                    m_KinshipMatrix[j][j] = (float).5;
                                } else if (inheritMode == InheritanceMode.Ychromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Male ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Wchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Female ? 1 : 0;
                                } else if (inheritMode == InheritanceMode.Xchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Male ? 1 : (float).5;
                                } else if (inheritMode == InheritanceMode.Zchromosome) {
                                    m_KinshipMatrix[j][j] = ProbAnimal.Sex == SexCode.Female ? 1 : (float).5;
                                } else if (inheritMode == InheritanceMode.Maternal) {
                                    m_KinshipMatrix[j][j] = 1;
                                }

                                ProbAnimal.SetF(ga, 0);
                                if (useKnowns) animal_kinship = m_KnownMatrix[j][j];
                            } else {
                                // Without knowns the side weights are the squared known fractions.
                                // With both parents and knowns, they become the parents' known
                                // diagonals, and denom becomes the pair's known entry.
                                dam_kin_prior_prob = dam_known_prior_prob * dam_known_prior_prob;
                                sire_kin_prior_prob = sire_known_prior_prob * sire_known_prior_prob;
                                denom = 0;
                                num = 0;

                                if (weightByKnown) {
                                    if (DamIdx >= 0)
                                        dam_weight = RowAnimalDam.GetPedKnown(pro);
                                    if (SirIdx >= 0)
                                        sire_weight = RowAnimalSire.GetPedKnown(pro);
                                }

                                if ((DamIdx >= 0) && (SirIdx >= 0)) {
                                    if (useKnowns) {
                                        denom = m_KnownMatrix[m][p];
                                        dam_kin_prior_prob = m_KnownMatrix[m][m];
                                        sire_kin_prior_prob = m_KnownMatrix[p][p];
                                    } else {
                                        denom = dam_known_prior_prob * sire_known_prior_prob;
                                    }
                                    // num = denom·srk, so F equals srk and self-kinship is (dk +
                                    // sk + 2·denom·srk)/(dk + sk + 2·denom). With all weights 1
                                    // and srk .25 that is 2.5/4 = .625.
                                    num = denom * srk;
                                }
                                animal_kinship = denom;
                                if (dam_kin_prior_prob > 1e-6 && sire_kin_prior_prob > 1e-6) {
                                    ProbAnimal.SetF(ga, (double)srk);
                                    m_KinshipMatrix[j][j] = (float)((dam_kin_prior_prob + sire_kin_prior_prob
                                                                 + 2 * num)
                                           / (dam_kin_prior_prob +
                                           sire_kin_prior_prob + 2 * denom));
                                } else if (dam_kin_prior_prob > 1e-6 || sire_kin_prior_prob > 1e-6) {
                                    // With only one side weighted, self-kinship is 1 and F keeps
                                    // its start value.
                                    m_KinshipMatrix[j][j] = 1;
                                }
                            }

                        }

                        if (fixedKin > -.999) {
                            if (m_KinshipMatrix[j][j] > -.999) {
                                srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][j];
                                m_KinshipMatrix[j][j] = srk;
                                animal_kinship = m_FixedKinshipWt + (1 - m_FixedKinshipWt) * animal_kinship;
                            } else {
                                m_KinshipMatrix[j][j] = fixedKin;
                                animal_kinship = 1;
                            }
                            newF = (2 * ProbAnimal.Size * m_KinshipMatrix[j][j] - 1) /
                                   (2 * ProbAnimal.Size - 1);
                            ProbAnimal.SetF(ga, newF);
                        }
                        ProbAnimal.SetFk(pro, animal_kinship);

                        // Generation is 1 plus the weighted mean of the chosen parents'
                        // generations. A dam at 3 with no chosen sire gives 4.
                        if (DamIdx >= 0) {
                            if (weightByKnown)
                                dam_weight = RowAnimalDam.GetPedKnown(pro);
                            else
                                dam_weight = 1;
                            gen_denom = dam_weight * RowAnimalDam.GetGen(ga);
                            gen_sum = dam_weight;
                        }
                        if (SirIdx >= 0) {
                            if (weightByKnown)
                                sire_weight = RowAnimalSire.GetPedKnown(pro);
                            else
                                sire_weight = 1;
                            gen_denom += sire_weight * RowAnimalSire.GetGen(ga);
                            gen_sum += sire_weight;
                        }

                        if (gen_sum > 0)
                            ProbAnimal.SetGen(ga, 1 + gen_denom / gen_sum);

                        // Each earlier column gets the average of the chosen dam's and sire's
                        // kinships with k, weighted by their known fractions, or by known entries
                        // when useKnowns. A side whose kinship is -1 gets weight 0. A dam at .25
                        // and a sire at .125, both fully known, give .1875.
                        k = 0;
                        for (; k < j; k++) {
                            fixedKin = m_KinshipMatrix[j][k];
                            if (m_KinshipMatrix[j][k] < -.999 || m_FixedKinshipWt < .999) {
                                if (ProbAnimal.Founder) {
                                    m_KinshipMatrix[j][k] = (float)0;
                                } else {
                                    num = 0;
                                    dam_kin_prior_prob = dam_known_prior_prob;
                                    sire_kin_prior_prob = sire_known_prior_prob;

                                    if (m >= 0) {
                                        if (m > k)
                                            srk = m_KinshipMatrix[m][k];
                                        else
                                            srk = m_KinshipMatrix[k][m];
                                    }
                                    if (p >= 0) {
                                        if (p > k)
                                            drk = m_KinshipMatrix[p][k];
                                        else
                                            drk = m_KinshipMatrix[k][p];
                                    }

                                    if (srk < -.999) {
                                        dam_kin_prior_prob = 0;
                                    } else if (DamIdx >= 0) {
                                        if (useKnowns) {
                                            dam_kin_prior_prob = m_KnownMatrix[m][k];
                                        }
                                        num = dam_kin_prior_prob * srk;
                                    }

                                    if (drk < -.999) {
                                        sire_kin_prior_prob = 0;
                                    } else if (SirIdx >= 0) {
                                        if (useKnowns) {
                                            sire_kin_prior_prob = m_KnownMatrix[p][k];
                                        }
                                        num += sire_kin_prior_prob * drk;
                                    }

                                    if ((dam_kin_prior_prob + sire_kin_prior_prob) > 1e-5) {
                                        m_KinshipMatrix[j][k] = (float)(num /
                                            (dam_kin_prior_prob + sire_kin_prior_prob));
                                    }
                                }
                            }

                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][k];
                                    m_KinshipMatrix[j][k] = srk;
                                } else {
                                    m_KinshipMatrix[j][k] = fixedKin;
                                }
                            }
                        }
                    } else if ((ProbAnimal.MatingType == MatingType.Clonal) ||
                            (ProbAnimal.MatingType == MatingType.Selfing) ||
                            (ProbAnimal.MatingType == MatingType.Selfing) ||
                            (ProbAnimal.MatingType == MatingType.Haploid)) {

                        if (ProbAnimal.MatingType == MatingType.Haploid) {

                            // Haploid offspring get self-kinship 1 (0 for non-males under Y,
                            // non-females under W), F 1, and one more generation than the chosen
                            // dam.
                            m_KinshipMatrix[j][j] = 1;

                            if (inheritMode == InheritanceMode.Ychromosome) {
                                if (ProbAnimal.Sex != SexCode.Male) {
                                    m_KinshipMatrix[j][j] = 0;
                                }
                            } else if (inheritMode == InheritanceMode.Wchromosome) {
                                if (ProbAnimal.Sex != SexCode.Female) {
                                    m_KinshipMatrix[j][j] = 0;
                                }
                            }

                            ProbAnimal.SetF(ga, 1);

                            if (useKnowns) {
                                animal_kinship = 1;
                            }

                            ProbAnimal.SetFk(pro, animal_kinship);

                            if (DamIdx >= 0) {
                                ProbAnimal.SetGen(ga, 1 + RowAnimalDam.GetGen(ga));
                            }
                        } else {
                            fixedKin = m_KinshipMatrix[j][j];
                            if ((m_KinshipMatrix[j][j] < -.999) || (m_FixedKinshipWt < .999)) {

                                if (ProbAnimal.Founder) {

                                    double kin_val = .5;

                                    if (inheritMode == InheritanceMode.Autosomal) {
                                        kin_val = 0.5;
                                    } else if (inheritMode == InheritanceMode.Ychromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : 0;
                                    } else if (inheritMode == InheritanceMode.Wchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : 0;
                                    } else if (inheritMode == InheritanceMode.Xchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Male ? 1 : .5;
                                    } else if (inheritMode == InheritanceMode.Zchromosome) {
                                        kin_val = ProbAnimal.Sex == SexCode.Female ? 1 : .5;
                                    } else if (inheritMode == InheritanceMode.Maternal) {
                                        kin_val = 1;
                                    }

                                    m_KinshipMatrix[j][j] = (float)(kin_val / ProbAnimal.Size);
                                    ProbAnimal.SetF(ga, 0);
                                    if (useKnowns) animal_kinship = m_KnownMatrix[j][j];
                                } else if (m >= 0) {

                                    // A clonal offspring copies its dam's F, self-kinship and Fk.
                                    // A selfed one takes the dam's self-kinship as F and .5/Size +
                                    // (1 − .5/Size) times it as its own.
                                    if (ProbAnimal.MatingType == MatingType.Clonal) {

                                        newF = RowAnimalDam.GetF(ga);
                                        ProbAnimal.SetF(ga, newF);
                                        m_KinshipMatrix[j][j] = m_KinshipMatrix[m][m];
                                        if (useKnowns) animal_kinship = RowAnimalDam.GetFk(pro);
                                    } else if (ProbAnimal.MatingType == MatingType.Selfing) {

                                        ProbAnimal.SetF(ga, (double)m_KinshipMatrix[m][m]);
                                        m_KinshipMatrix[j][j] = (float)(.5 / ProbAnimal.Size + (1d - .5 / ProbAnimal.Size) * m_KinshipMatrix[m][m]);
                                        if (useKnowns) animal_kinship = m_KnownMatrix[m][m];

                                    } else if (ProbAnimal.MatingType == MatingType.Selfing) {

                                        if (m_KinshipMatrix[m][m] > -.999) {
                                            m_KinshipMatrix[j][j] = (float)(.5 / ProbAnimal.Size + (1d - .5 / ProbAnimal.Size) *
                                                                          m_KinshipMatrix[m][m]);
                                            ProbAnimal.SetF(ga, (double)m_KinshipMatrix[m][m]);
                                        }
                                        if (useKnowns) animal_kinship = m_KnownMatrix[m][m];
                                    }
                                } else animal_kinship = 0;
                            }

                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][j] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][j];
                                    m_KinshipMatrix[j][j] = srk;
                                    animal_kinship = m_FixedKinshipWt + (1 - m_FixedKinshipWt) * animal_kinship;
                                } else {
                                    m_KinshipMatrix[j][j] = fixedKin;
                                    animal_kinship = 1;
                                }
                                newF = (2 * ProbAnimal.Size * m_KinshipMatrix[j][j] - 1) /
                                    (2 * ProbAnimal.Size - 1);
                                ProbAnimal.SetF(ga, newF);
                            }

                            ProbAnimal.SetFk(pro, animal_kinship);

                            if (DamIdx >= 0) {
                                ProbAnimal.SetGen(ga, 1 + RowAnimalDam.GetGen(ga));
                            }
                        }
                        // Single-parent offspring of every kind take their dam's kinship with each
                        // earlier individual. Founders get 0, and a dam value of -1 leaves the
                        // cell untouched.
                        k = 0;
                        for (; k < j; k++) {
                            fixedKin = m_KinshipMatrix[j][k];
                            if (m_KinshipMatrix[j][k] < -.999 || m_FixedKinshipWt < .999) {
                                if (ProbAnimal.Founder) {
                                    m_KinshipMatrix[j][k] = (float)0;
                                } else if (m >= 0) {
                                    if (m > k) srk = m_KinshipMatrix[m][k];
                                    else srk = m_KinshipMatrix[k][m];

                                    if (srk > -.999) {
                                        m_KinshipMatrix[j][k] = srk;
                                    }
                                }
                            }

                            if (fixedKin > -.999) {
                                if (m_KinshipMatrix[j][k] > -.999) {
                                    srk = m_FixedKinshipWt * fixedKin + (1 - m_FixedKinshipWt) * m_KinshipMatrix[j][k];
                                    m_KinshipMatrix[j][k] = srk;
                                } else {
                                    m_KinshipMatrix[j][k] = fixedKin;
                                }
                            }
                        }
                    } else {
                        // Any other mating type reaching this branch stops the calculation.
                        GenAbort("ProgramFlowError");
                        return false;
                    }
                } // end mating type test
            } // end for each node

            // The matrices are written only after every row succeeded. Each abort above returns
            // before this point.
            WriteMatrix(ga);
            if (useKnowns) WriteKnownMatrix(ga);

            return true;
        }
    }
}
