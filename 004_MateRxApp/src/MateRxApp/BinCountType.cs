/*
 * Tallies mate pairs into seven-slot histograms for the Delta_GD, GV_Diff and F ranks, the MSI
 * score and the pair's unknown-ancestry share. All of them are filled once in the constructor and
 * then read through the getters.
 */
using System;
using System.Collections.Generic;
using PMxCoreData;

namespace MateRxApp
{
    public class BinCountType
    {
        private Int32[] m_Delta_GD = new Int32[7];
        private Int32[] m_GV_Diff = new Int32[7];
        private Int32[] m_F = new Int32[7];
        private Int32[] m_MSI = new Int32[7];
        private Int32[] m_unknown = new Int32[7];

        public BinCountType(List<MSIType> pairs, GeneticsAssumptions ga, BinType UnknownBin)
        {
            int[] Ranks;

            foreach (MSIType P in pairs)
            {
                Ranks = P.Rank;
                // NoWay pairs always count in the last MSI slot, and a rank counter gets its last
                // slot only when that rank is 7.
                if (P.NoWay)
                {
                    m_MSI[6] += 1;
                    if (Ranks[0] == 7) m_Delta_GD[6] += 1;
                    if (Ranks[1] == 7) m_GV_Diff[6] += 1;
                    if (Ranks[2] == 7) m_F[6] += 1;
                }
                else
                {
                    try //there are somtimes errors
                    {
                        // Ranks 1 to 7 map to slots 0 to 6; an out-of-range value throws, and the
                        // catch skips to the next pair.
                        m_Delta_GD[Ranks[0] - 1] += 1;
                        m_GV_Diff[Ranks[1] - 1] += 1;
                        m_F[Ranks[2] - 1] += 1;
                        m_MSI[P.MSI - 1] += 1;
                    }
                    catch { continue; }

                    // Sire 0.8 and dam 0.6 known give 0.3 unknown, which first fits the default
                    // BinP[3] = 0.5, so slot 3 counts it.
                    double percentUnknown = 1.0
                    - ((P.Sire.AnalyticKnown + P.Dam.AnalyticKnown) / 2.0);

                    // Only five boundaries are tested, so a share above BinP[4] is not counted.
                    for (int i = 0; i <= 4; i++)
                    {
                        if (percentUnknown <= UnknownBin.BinP[i])
                        {
                            m_unknown[i] += 1;
                            break;
                        }
                    }
                }
            }
        }

        public Int32[] GetBinCounts_Delta_GD
        { get { return m_Delta_GD; } }

        public Int32[] GetBinCounts_GC_Diff
        { get { return m_GV_Diff; } }

        public Int32[] GetBinCounts_F
        { get { return m_F; } }

        public Int32[] GetBinCounts_MSI
        { get { return m_MSI; } }

        public Int32[] GetBinCounts_Unknown
        { get { return m_unknown; } }
    }
}
