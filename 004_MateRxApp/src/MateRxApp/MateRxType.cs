using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using PMxCoreData;
using Genetics;

namespace MateRxApp
{
    /// <summary>
    /// Mate suitability engine: rates every male/female pairing of the managed living animals of a
    /// population with an MSI from 1 (most beneficial) to 6 (most detrimental), or 7 ("-") for a
    /// pairing that should not be made.
    /// Each pairing is measured three ways (change in gene diversity, difference in the mates'
    /// genetic values, inbreeding of the offspring). Each measure is ranked 1 to 6 by its bins:
    /// values on the beneficial side of the bin's break point fall in bins 1 to 3, the others in
    /// bins 4 to 6, and a value past the no-way point ranks 7. The ranks give the MSI, which the
    /// share of unknown ancestry of the mates can then raise.
    /// </summary>
    public class MateRxType
    {
        /// <summary>
        /// Minimum, mean and maximum of one measure over the rated pairs (or animals).
        /// </summary>
        public class StatsType
        {
            public struct Stats
            {
                public double min;
                public double mean;
                public double max;
            }

            public Stats GlobalStats;

            public StatsType(List<double> values)
            {
                // With no values all three stay 0.
                if (values.Count == 0) return;
                GlobalStats.min = double.MaxValue;
                GlobalStats.max = double.MinValue;
                double sum = 0;
                foreach (double v in values)
                {
                    if (v < GlobalStats.min) GlobalStats.min = v;
                    if (v > GlobalStats.max) GlobalStats.max = v;
                    sum += v;
                }
                GlobalStats.mean = sum / values.Count;
            }
        }

        private Population m_pop;
        private MateRxAssumptions m_Assumptions;
        private List<Individual> m_ilMales = new List<Individual>();
        private List<Individual> m_ilFemales = new List<Individual>();
        private List<Individual> m_ilOtherSex = new List<Individual>();
        private List<MSIType> m_plPairs = new List<MSIType>();
        private Dictionary<string, MSIType> m_Pairs = new Dictionary<string, MSIType>();
        private List<string> m_PotentialFounders = new List<string>();
        private BinCountType m_BinCounts;
        private StatsType m_Delta_GDStats, m_GV_DiffStats, m_FStats, m_GVStats;
        private bool m_MateRxFail;

        /// <summary>
        /// Set by the settings forms when a setting leaves its default or the defaults are restored.
        /// </summary>
        public bool IsMSISettingsDefault;

        #region Properties
        public List<Individual> ilMateRxMales { get { return m_ilMales; } }
        public List<Individual> ilMateRxFemales { get { return m_ilFemales; } }
        /// <summary>
        /// Animals of neither sex; they are paired as males and/or females as HandleUNKSexMethod says.
        /// </summary>
        public List<Individual> ilMateRxOtherSex { get { return m_ilOtherSex; } }
        /// <summary>
        /// Every rated pairing, sire first.
        /// </summary>
        public List<MSIType> plMateRxPairs { get { return m_plPairs; } }
        public MateRxAssumptions MateRx_Assumptions { get { return m_Assumptions; } }
        public MateRxEnums.GeneticValueType GeneticValueType { get { return m_Assumptions.GeneticValueType; } }
        public BinType Delta_GD_Bin { get { return m_Assumptions.Delta_GD_Bin; } }
        public BinType GV_Diff_Bin { get { return m_Assumptions.GV_Diff_Bin; } }
        public BinType F_Bin { get { return m_Assumptions.F_Bin; } }
        public BinType Unknown_Bin { get { return m_Assumptions.Unknown_Bin; } }
        public BinCountType GetBinCounts { get { return m_BinCounts; } }
        public StatsType Delta_GDStats { get { return m_Delta_GDStats; } }
        public StatsType GV_DiffStats { get { return m_GV_DiffStats; } }
        public StatsType FStats { get { return m_FStats; } }
        /// <summary>
        /// Genetic values (MK or KV, as GeneticValueType says) of the managed living animals,
        /// unknown-sex ones included however they are paired.
        /// </summary>
        public StatsType GVStats { get { return m_GVStats; } }
        /// <summary>
        /// IDs of the living founders that have no descendants yet.
        /// </summary>
        public List<string> ListPotentialFounders { get { return m_PotentialFounders; } }
        /// <summary>
        /// True when no table could be made: no animal on one side, or the rating failed.
        /// </summary>
        public bool MateRxFail { get { return m_MateRxFail; } }
        #endregion

        /// <summary>
        /// Rates all pairings of the population's managed living animals.
        /// </summary>
        /// <param name="pop">Population with its kinships and dynamic values calculated</param>
        /// <param name="assumptions">Settings used, and kept, by this engine; its bins receive
        /// the break points and values worked out here</param>
        /// <param name="calcBinValues">True to set each bin's values from its percentiles on the
        /// current pairs; false to rate with the bin values as they stand (e.g. edited)</param>
        public MateRxType(Population pop, MateRxAssumptions assumptions, bool calcBinValues)
        {
            m_pop = pop;
            m_Assumptions = assumptions;
            try
            {
                FillLists();
                List<Individual> sires = new List<Individual>(m_ilMales);
                List<Individual> dams = new List<Individual>(m_ilFemales);
                MateRxEnums.handeling_UnknownSex unk = m_Assumptions.HandleUNKSexMethod;
                if (unk == MateRxEnums.handeling_UnknownSex.ShowAsMale || unk == MateRxEnums.handeling_UnknownSex.ShowAsBoth)
                    sires.AddRange(m_ilOtherSex);
                if (unk == MateRxEnums.handeling_UnknownSex.ShowAsFemale || unk == MateRxEnums.handeling_UnknownSex.ShowAsBoth)
                    dams.AddRange(m_ilOtherSex);
                if (sires.Count == 0 || dams.Count == 0)
                {
                    m_MateRxFail = true;
                    return;
                }

                List<Individual> all = new List<Individual>(m_ilMales);
                all.AddRange(m_ilFemales);
                all.AddRange(m_ilOtherSex);
                if (m_Assumptions.GV_Diff_Method == MateRxEnums.gv_diff_method.BalancedRanks)
                {
                    SetBalancedRanks(m_ilMales);
                    SetBalancedRanks(m_ilFemales);
                    SetBalancedRanks(m_ilOtherSex);
                }

                foreach (Founder fndr in m_pop.FounderList)
                {
                    if (fndr.IsPotential(m_pop.ActiveProbAssumption)) m_PotentialFounders.Add(fndr.ID);
                }

                foreach (Individual sire in sires)
                {
                    foreach (Individual dam in dams)
                    {
                        MSIType p = new MSIType(m_pop, sire, dam, m_Assumptions.GeneticValueType, m_Assumptions.GV_Diff_Method);
                        p.InvolvesPotFndr = m_Assumptions.PotFounders &&
                            (m_PotentialFounders.Contains(sire.ID) || m_PotentialFounders.Contains(dam.ID));
                        m_plPairs.Add(p);
                        m_Pairs[p.SireDamKey] = p;
                    }
                }

                // Pairs with a mate of no known ancestry are left out of the bins and statistics:
                // the population returns no test values for them.
                List<MSIType> rated = m_plPairs.FindAll(delegate (MSIType p) { return !p.NoWay; });
                List<double> dgd = rated.ConvertAll(delegate (MSIType p) { return p.Delta_gd; });
                List<double> gvdiff = rated.ConvertAll(delegate (MSIType p) { return p.GV_Diff; });
                List<double> f = rated.ConvertAll(delegate (MSIType p) { return p.F; });
                m_Delta_GDStats = new StatsType(dgd);
                m_GV_DiffStats = new StatsType(gvdiff);
                m_FStats = new StatsType(f);
                m_GVStats = new StatsType(all.ConvertAll(delegate (Individual i)
                {
                    return m_Assumptions.GeneticValueType == MateRxEnums.GeneticValueType.Mean_Kinship ? i.MKDynamic : i.KVDynamic;
                }));

                if (calcBinValues)
                {
                    // Delta_GD keeps its own break point (0 by default: a pairing that adds gene
                    // diversity is beneficial). F breaks at the population mean F or at the mean
                    // MK, the F expected from random mating; GV_Diff at the mean difference.
                    if (m_Assumptions.F_BreakpointMethod == MateRxEnums.f_breakpointMethod.UseAverageF)
                        F_Bin.BreakPoint = m_pop.MeanInbreedingCurrent;
                    else
                    {
                        double sumMK = 0;
                        foreach (Individual i in all) sumMK += i.MKDynamic;
                        F_Bin.BreakPoint = sumMK / all.Count;
                    }
                    GV_Diff_Bin.BreakPoint = m_GV_DiffStats.GlobalStats.mean;
                    SetBinValues(Delta_GD_Bin, dgd, true);
                    SetBinValues(GV_Diff_Bin, gvdiff, false);
                    SetBinValues(F_Bin, f, false);
                }

                foreach (MSIType p in m_plPairs)
                {
                    RatePair(p);
                }
                m_BinCounts = new BinCountType(m_plPairs, m_pop.Assumptions, Unknown_Bin);
                m_MateRxFail = false;
            }
            catch
            {
                m_MateRxFail = true;
            }
        }

        /// <summary>
        /// MSI record of a pairing, or null when the two were not paired. The sire's ID comes
        /// first; a pair given the other way round is found as well.
        /// </summary>
        public MSIType GetMSI(string sireID, string damID)
        {
            MSIType p;
            if (m_Pairs.TryGetValue(sireID + "/" + damID, out p)) return p;
            if (m_Pairs.TryGetValue(damID + "/" + sireID, out p)) return p;
            return null;
        }

        /// <summary>
        /// Sorts the managed living animals (the population's active list, culls left out) by sex.
        /// </summary>
        private void FillLists()
        {
            foreach (Individual ind in m_pop.IndividualListActive)
            {
                if (ind.Culled) continue;
                if (ind.Sex == SexCode.Male) m_ilMales.Add(ind);
                else if (ind.Sex == SexCode.Female) m_ilFemales.Add(ind);
                else m_ilOtherSex.Add(ind);
            }
        }

        /// <summary>
        /// Ranks the animals of one sex by genetic value, 1 for the best (lowest MK, or lowest KV),
        /// stretched over 1..N of the largest group so that ranks of males and females can be
        /// compared: rank r of n becomes (r - 0.5) * N / n + 0.5, e.g. 1 of 2 against N = 4 gives
        /// 1.5 and 2 of 2 gives 3.5. Tied values share the mean of their ranks.
        /// </summary>
        private void SetBalancedRanks(List<Individual> il)
        {
            if (il.Count == 0) return;
            int nMax = Math.Max(m_ilMales.Count, Math.Max(m_ilFemales.Count, m_ilOtherSex.Count));
            bool useMK = m_Assumptions.GeneticValueType == MateRxEnums.GeneticValueType.Mean_Kinship;
            List<Individual> sorted = new List<Individual>(il);
            sorted.Sort(delegate (Individual a, Individual b)
            {
                return useMK ? a.MKDynamic.CompareTo(b.MKDynamic) : a.KVDynamic.CompareTo(b.KVDynamic);
            });
            int i = 0;
            while (i < sorted.Count)
            {
                double v = useMK ? sorted[i].MKDynamic : sorted[i].KVDynamic;
                int j = i;
                while (j + 1 < sorted.Count && (useMK ? sorted[j + 1].MKDynamic : sorted[j + 1].KVDynamic) == v) j++;
                // Ranks i+1..j+1 share their mean.
                double rank = (i + j + 2) / 2.0;
                for (int k = i; k <= j; k++)
                {
                    sorted[k].GVBalancedRank = (rank - 0.5) * nMax / sorted.Count + 0.5;
                }
                i = j + 1;
            }
        }

        /// <summary>
        /// Sets the bin's six values from its six percentiles: the beneficial values (at or on the
        /// good side of the break point), sorted from best to worst, give BinV[0..2], the
        /// detrimental values BinV[3..5]. A side without values takes the break point.
        /// </summary>
        private void SetBinValues(BinType bin, List<double> values, bool higherIsBetter)
        {
            List<double> good = new List<double>();
            List<double> bad = new List<double>();
            foreach (double v in values)
            {
                if (Goodness(v, higherIsBetter) >= Goodness(bin.BreakPoint, higherIsBetter)) good.Add(v);
                else bad.Add(v);
            }
            Comparison<double> bestFirst = delegate (double a, double b)
            {
                return Goodness(b, higherIsBetter).CompareTo(Goodness(a, higherIsBetter));
            };
            good.Sort(bestFirst);
            bad.Sort(bestFirst);
            for (int k = 0; k < 6; k++)
            {
                List<double> side = k < 3 ? good : bad;
                if (side.Count == 0)
                {
                    bin.BinV[k] = bin.BreakPoint;
                    continue;
                }
                // The value at the percentile: e.g. 1/3 of 6 values is the 2nd best, 0 the best.
                int idx = (int)Math.Ceiling(bin.BinP[k] * side.Count - 1e-9) - 1;
                if (idx < 0) idx = 0;
                if (idx > side.Count - 1) idx = side.Count - 1;
                bin.BinV[k] = side[idx];
            }
        }

        private static double Goodness(double v, bool higherIsBetter)
        {
            return higherIsBetter ? v : -v;
        }

        /// <summary>
        /// Rank 1..6 of a value in a bin set, or 7 past the no-way point.
        /// </summary>
        private static int Rank(BinType bin, double v, bool higherIsBetter)
        {
            double g = Goodness(v, higherIsBetter);
            if (g < Goodness(bin.NoWayPoint, higherIsBetter)) return 7;
            int first = g >= Goodness(bin.BreakPoint, higherIsBetter) ? 0 : 3;
            for (int k = first; k < first + 3; k++)
            {
                if (g >= Goodness(bin.BinV[k], higherIsBetter)) return k + 1;
            }
            return first + 3;
        }

        /// <summary>
        /// Ranks the pair's three measures and sets its MSI.
        /// Tulsa: the MSI is the worst of the three ranks. Weighted: the weighted mean of the ranks
        /// (MSIe), whose whole part is the MSI. A rank of 7, or a mate of no known ancestry, makes
        /// the pair NoWay with MSI 7. Otherwise the unknown share of the mates' ancestry, through
        /// its unknown bin, can raise the MSI (MSI_Minimum: to at least the bin's MSI value;
        /// MSI_Incremented: by that value; MSI_Assigned: to that value, where it is not 0), up to 7.
        /// </summary>
        private void RatePair(MSIType p)
        {
            MateRxAssumptions a = m_Assumptions;
            int[] r = new int[3];
            r[0] = Rank(Delta_GD_Bin, p.Delta_gd, true);
            r[1] = Rank(GV_Diff_Bin, p.GV_Diff, false);
            r[2] = Rank(F_Bin, p.F, false);
            p.Rank = r;
            if (r[0] == 7 || r[1] == 7 || r[2] == 7) p.NoWay = true;
            if (p.NoWay)
            {
                p.MSIe = 7;
                return;
            }

            double msi;
            if (a.MSIMethod == MateRxEnums.MSI_method.Weighted)
            {
                double wsum = a.Weight_Delta_GD + a.Weight_GV_Diff + a.Weight_F;
                msi = wsum > 0 ? (a.Weight_Delta_GD * r[0] + a.Weight_GV_Diff * r[1] + a.Weight_F * r[2]) / wsum : r[0];
            }
            else
            {
                msi = Math.Max(r[0], Math.Max(r[1], r[2]));
            }

            double unknown = 1.0 - p.Known;
            double effect = 0;
            for (int i = 0; i < 6; i++)
            {
                if (unknown <= Unknown_Bin.BinP[i])
                {
                    effect = a.UnknownAffectMSI[i];
                    break;
                }
            }
            switch (a.Unknown_Genes_Method)
            {
                case MateRxEnums.Unknown_Genes_Method.MSI_Minimum:
                    if (msi < effect) msi = effect;
                    break;
                case MateRxEnums.Unknown_Genes_Method.MSI_Incremented:
                    msi += effect;
                    break;
                case MateRxEnums.Unknown_Genes_Method.MSI_Assigned:
                    if (effect > 0) msi = effect;
                    break;
            }
            if (msi > 7) msi = 7;
            p.MSIe = msi;
        }

        #region MSI settings file
        private static string SettingsFile(Population pop)
        {
            return pop.WorkFolder + "MSI.Settings";
        }

        /// <summary>
        /// Writes the assumptions to MSI.Settings in the population's work folder, one value a
        /// line, in the order ReadMSISettingFromFile reads them.
        /// </summary>
        public void WriteMSISettingsToFile()
        {
            MateRxAssumptions a = m_Assumptions;
            using (TextWriter tw = new StreamWriter(SettingsFile(m_pop)))
            {
                tw.WriteLine((int)a.F_BreakpointMethod);
                tw.WriteLine((int)a.GeneticValueType);
                tw.WriteLine((int)a.GV_Diff_Method);
                tw.WriteLine((int)a.HandleUNKSexMethod);
                tw.WriteLine((int)a.MSIMethod);
                tw.WriteLine((int)a.Unknown_Genes_Method);
                tw.WriteLine(a.PotFounders);
                foreach (double w in new double[] { a.Weight_Delta_GD, a.Weight_F, a.Weight_GV_Diff,
                    a.eWeight_Delta_GD, a.eWeight_F, a.eWeight_GV_Diff })
                    tw.WriteLine(w.ToString("R", CultureInfo.InvariantCulture));
                foreach (BinType b in new BinType[] { a.Delta_GD_Bin, a.GV_Diff_Bin, a.F_Bin, a.Unknown_Bin })
                {
                    for (int i = 0; i < 6; i++) tw.WriteLine(b.BinP[i].ToString("R", CultureInfo.InvariantCulture));
                    for (int i = 0; i < 6; i++) tw.WriteLine(b.BinV[i].ToString("R", CultureInfo.InvariantCulture));
                    tw.WriteLine(b.BreakPoint.ToString("R", CultureInfo.InvariantCulture));
                    tw.WriteLine(b.NoWayPoint.ToString("R", CultureInfo.InvariantCulture));
                }
                for (int i = 0; i < 6; i++) tw.WriteLine(a.UnknownAffectMSI[i].ToString("R", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Reads the assumptions WriteMSISettingsToFile wrote; null when the file is missing or
        /// cannot be read as settings.
        /// </summary>
        public static MateRxAssumptions ReadMSISettingFromFile(Population pop)
        {
            try
            {
                string[] lines = File.ReadAllLines(SettingsFile(pop));
                int n = 0;
                Func<double> next = delegate () { return double.Parse(lines[n++], CultureInfo.InvariantCulture); };
                MateRxAssumptions a = new MateRxAssumptions(pop);
                a.F_BreakpointMethod = (MateRxEnums.f_breakpointMethod)(int)next();
                a.GeneticValueType = (MateRxEnums.GeneticValueType)(int)next();
                a.GV_Diff_Method = (MateRxEnums.gv_diff_method)(int)next();
                a.HandleUNKSexMethod = (MateRxEnums.handeling_UnknownSex)(int)next();
                a.MSIMethod = (MateRxEnums.MSI_method)(int)next();
                a.Unknown_Genes_Method = (MateRxEnums.Unknown_Genes_Method)(int)next();
                a.PotFounders = bool.Parse(lines[n++]);
                a.Weight_Delta_GD = next();
                a.Weight_F = next();
                a.Weight_GV_Diff = next();
                a.eWeight_Delta_GD = next();
                a.eWeight_F = next();
                a.eWeight_GV_Diff = next();
                foreach (BinType b in new BinType[] { a.Delta_GD_Bin, a.GV_Diff_Bin, a.F_Bin, a.Unknown_Bin })
                {
                    for (int i = 0; i < 6; i++) b.BinP[i] = next();
                    for (int i = 0; i < 6; i++) b.BinV[i] = next();
                    b.BreakPoint = next();
                    b.NoWayPoint = next();
                }
                for (int i = 0; i < 6; i++) a.UnknownAffectMSI[i] = next();
                return a;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
