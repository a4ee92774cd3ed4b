using System;
using System.IO;
using System.Linq;
using Genetics;
using MateRxApp;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// MateRx on a small pedigree read with unknown ancestors left unknown: A, B full sibs of the
    /// dead founders S1 x D1, E a half sib of A (S1 x D2), V of S2 and an unknown dam (half known),
    /// U of unknown parents, W and X wild-born (potential founders). Males A, U, V, X; females B, E, W.
    /// </summary>
    public class MateRxTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxmrx" + Guid.NewGuid().ToString("N"));

        public MateRxTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private Population Pedigree()
        {
            string path = Path.Combine(dir, "mrx.csv");
            File.WriteAllLines(path, new[] {
                "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S1;WILD;WILD;M;2000-01-01;2010-01-01", "D1;WILD;WILD;F;2000-01-01;2010-01-01",
                "S2;WILD;WILD;M;2000-01-01;2010-01-01", "D2;WILD;WILD;F;2000-01-01;2010-01-01",
                "A;S1;D1;M;2005-01-01;", "B;S1;D1;F;2005-01-01;", "E;S1;D2;F;2005-01-01;",
                "U;UNK;UNK;M;2005-01-01;", "V;S2;UNK;M;2005-01-01;",
                "W;WILD;WILD;F;2005-01-01;", "X;WILD;WILD;M;2005-01-01;" });
            Population pop = new Population(path, dir, new DateTime(1990, 1, 1), new DateTime(2020, 1, 1), false);
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 0.0, false, false, 1.0);   // unknowns omitted
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            return pop;
        }

        [Fact]
        public void RatesPairsByBinsAndUnknownAncestry()
        {
            Population pop = Pedigree();
            MateRxAssumptions a = new MateRxAssumptions(pop);
            MateRxType m = new MateRxType(pop, a, true);

            Assert.False(m.MateRxFail);
            Assert.Equal(new[] { "A", "U", "V", "X" }, m.ilMateRxMales.Select(i => i.ID));
            Assert.Equal(new[] { "B", "E", "W" }, m.ilMateRxFemales.Select(i => i.ID));
            Assert.Equal(12, m.plMateRxPairs.Count);
            Assert.Equal(new[] { "U", "W", "X" }, m.ListPotentialFounders.OrderBy(s => s));
            Assert.Equal(0.125, m.F_Bin.NoWayPoint);   // mean F of the living is 0

            // Unrelated: offspring F 0 is the lowest F, bin 1.
            MSIType xw = m.GetMSI("X", "W");
            Assert.Equal(0.0, xw.F, 6);
            Assert.Equal(1, xw.Rank[2]);
            // Related (half sibs, kinship 1/8): F at the no-way point is detrimental but allowed.
            MSIType ae = m.GetMSI("A", "E");
            Assert.Equal(0.125, ae.F, 6);
            Assert.Equal(4, ae.Rank[2]);
            Assert.False(ae.NoWay);
            Assert.Equal(ae.Rank.Max(), ae.MSI);        // Tulsa: the worst of the three ranks
            // Offspring inbred (full sibs, F 1/4 above 0.125): F ranks 7, the pair is "-".
            MSIType ab = m.GetMSI("A", "B");
            Assert.Equal(0.25, ab.F, 6);
            Assert.Equal(7, ab.Rank[2]);
            Assert.True(ab.NoWay);
            Assert.Equal("-", ab._MSI);
            Assert.Same(ab, m.GetMSI("B", "A"));
            // Unknown ancestry: U has none known, so no pairing with U is rated.
            Assert.All(m.ilMateRxFemales, f => Assert.Equal(7, m.GetMSI("U", f.ID).MSI));
            // V is half known: V x B is 1/4 unknown, in the third unknown bin, whose MSI value 5
            // is the pair's minimum.
            MSIType vb = m.GetMSI("V", "B");
            Assert.Equal(0.75, vb.Known, 6);
            Assert.True(vb.Rank.Max() < 5);
            Assert.Equal(5, vb.MSI);
            // A potential founder's pair of MSI 4 to 6 shows as 3.5.
            MSIType aw = m.GetMSI("A", "W");
            Assert.InRange(aw.MSI, 4, 6);
            Assert.Equal("3.5", aw._MSI);
            Assert.Equal(12, m.GetBinCounts.GetBinCounts_MSI.Sum());
            Assert.Equal(m.plMateRxPairs.Count(p => p.MSI == 7), m.GetBinCounts.GetBinCounts_MSI[6]);

            // Without the unknown effect V x B keeps its worst rank; Weighted takes the mean rank.
            a.Unknown_Genes_Method = MateRxEnums.Unknown_Genes_Method.NoEffect;
            a.MSIMethod = MateRxEnums.MSI_method.Weighted;
            m = new MateRxType(pop, a, false);
            vb = m.GetMSI("V", "B");
            Assert.Equal(vb.Rank.Average(), vb.MSIe, 6);
            Assert.Equal((int)vb.Rank.Average(), vb.MSI);
        }

        [Fact]
        public void MsiTableAndSettingsFile()
        {
            Population pop = Pedigree();
            MateRxType m = new MateRxType(pop, new MateRxAssumptions(pop), true);
            MateRxViewType view = new MateRxViewType(m, "ALL", MateRxEnums.MSIInfo.MSI);
            Assert.Equal(4, view.NTop);
            Assert.Equal(3, view.NLeft);
            for (int x = 0; x < view.NTop; x++)
                for (int y = 0; y < view.NLeft; y++)
                {
                    int msi = m.GetMSI(view.ilTop[x].ID, view.ilLeft[y].ID).MSI;
                    Assert.Equal(msi == 7 ? "-" : msi.ToString(), view.Data[x, y]);
                }
            Assert.Equal("-", view.Data[0, 0]);   // A x B
            Assert.Throws<Exception>(() => new MateRxViewType(m, "nowhere", MateRxEnums.MSIInfo.MSI));

            m.MateRx_Assumptions.MSIMethod = MateRxEnums.MSI_method.Weighted;
            m.F_Bin.NoWayPoint = 0.25;
            m.WriteMSISettingsToFile();
            MateRxAssumptions read = MateRxType.ReadMSISettingFromFile(pop);
            Assert.Equal(MateRxEnums.MSI_method.Weighted, read.MSIMethod);
            Assert.Equal(0.25, read.F_Bin.NoWayPoint);
            Assert.Equal(m.Delta_GD_Bin.BinV, read.Delta_GD_Bin.BinV);
            File.WriteAllText(Path.Combine(dir, "MSI.Settings"), "not settings");
            Assert.Null(MateRxType.ReadMSISettingFromFile(pop));
        }
    }
}
