using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Genetics;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// Small pedigrees written to a temp folder and read through Population's own readers: S and D
    /// are unrelated wild-born founders (dead), A and B their full-sib son and daughter, and C the
    /// daughter of A x B; A, B and C are alive. Warning dialogs are closed as they open and their
    /// text is kept in shown.
    /// </summary>
    public class GeneticsTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxgen" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;
        private PMxProject project;

        public GeneticsTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            dialogs = new DialogResponder(f => f is frmWarning && !f.InvokeRequired, ok: true);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
            if (project != null) Directory.Delete(project.WorkingFolder, true);
        }

        private Population Read(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllLines(path, lines);
            return new Population(path, dir, new DateTime(1990, 1, 1), new DateTime(2020, 1, 1), false);
        }

        /// <summary>The family read from CSV, its kinships and gene drop computed with unknowns as wild.</summary>
        private Population Analysed()
        {
            Population pop = Read("family.csv",
                "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S;WILD;WILD;M;2000-01-01;2010-01-01",
                "D;WILD;WILD;F;2000-01-01;2010-01-01",
                "A;S;D;M;2005-01-01;",
                "B;S;D;F;2005-01-01;",
                "C;A;B;F;2010-01-01;");
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(2000, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            return pop;
        }

        [Theory]
        [InlineData("family.csv", "STUD_ID;SIRE;DAM;SEX;DEATHDATE", "{0};{1};{2};{3};{4}")]
        [InlineData("family.ped", null, "{0};{1};{2};{3};T;{5}")]   // .ped without a header: UniqueID;Sire;Dam;Sex;Selected;Dead
        [InlineData("family.txt", "ID,SIRE,DAM,SEX,DEAD", "{0},{1},{2},{3},{5}")]
        public void ReadsEachPedigreeFormatAndReportsTheMalformedLine(string name, string header, string row)
        {
            var rows = new List<string>();
            if (header != null) rows.Add(header);
            foreach (var r in new[] { "S WILD WILD M 2010-01-01 T", "D WILD WILD F 2010-01-01 T", "A S D M  F", "B S D F  F", "C A B F  F" })
                rows.Add(string.Format(row, r.Split(' ')));
            rows.Insert(3, "BADLINE");

            Population pop = Read(name, rows.ToArray());

            Assert.Equal(new[] { "A", "B", "C", "D", "S" }, pop.IndividualListMaster.Select(i => i.ID).OrderBy(s => s));
            Individual c = pop.GetIndividual("C");
            Assert.Equal("A", c.Sire.Single().ID);
            Assert.Equal("B", c.Dam.Single().ID);
            Assert.Equal(SexCode.Female, c.Sex);
            Assert.Equal(new[] { "A", "B", "C" }, pop.IndividualListActive.Select(i => i.ID).OrderBy(s => s));
            Assert.Equal(ParentCode.WILD, pop.GetIndividual("S").DamCode);
            Assert.Contains(dialogs.Shown, m => m.Contains("BADLINE"));
        }

        [Fact]
        public void ADamWrittenUnknownIsTreatedAsUNK()
        {
            Population pop = Read("unk.csv", "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "A;S;UNK;F", "B;S;UNKNOWN;M");
            // Both half-sibs get the sire's one pseudo-founder mate, not a placeholder of their own.
            Assert.Same(pop.GetIndividual("A").Dam.Single(), pop.GetIndividual("B").Dam.Single());
        }

        [Fact]
        public void KinshipInbreedingMeanKinshipAndFounderGenomeEquivalents()
        {
            Population pop = Analysed();
            Assert.Equal(0.25, pop.GetKinship("S", "A"), 6);     // parent-offspring
            Assert.Equal(0.25, pop.GetKinship("A", "B"), 6);     // full sibs
            Assert.Equal(0.375, pop.GetKinship("A", "C"), 6);
            Assert.Equal(0.25, pop.GetIndividual("C").FCurrent, 6);  // offspring of full sibs
            Assert.Equal(0.0, pop.GetIndividual("A").FCurrent, 6);
            // Mean kinship over the living A, B, C, self-kinship included: A (.5+.25+.375)/3,
            // C (.375+.375+.625)/3; population mean 29/72, so GD 43/72 and FGE 1/(2*29/72) = 36/29.
            Assert.Equal(0.375, pop.GetIndividual("A").MKCurrent, 6);
            Assert.Equal(11.0 / 24, pop.GetIndividual("C").MKCurrent, 6);
            Assert.Equal(43.0 / 72, pop.GetMKGeneDiversity(ProbAssumptions.ProbParents), 6);
            Assert.Equal(36.0 / 29, pop.GetMKFounderGenomeEquivalents(ProbAssumptions.ProbParents), 6);
        }

        [Fact]
        public void FixedKinshipMatrixWithValuesSeparatedBySemicolonAndSpaceIsRead()
        {
            Population pop = Read("family.csv", "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "D;WILD;WILD;F", "A;S;D;M");
            // The old matrix layout: the IDs, then the lower triangle row by row.
            string kin = Path.Combine(dir, "kin.txt");
            File.WriteAllLines(kin, new[] { "S", "D", "0.5", "0.25; 0.5" });
            Assert.True(pop.ReadFixedMatrix(kin, true));
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            Assert.Equal(0.25, pop.GetKinship("S", "D"), 6);
        }

        [Fact]
        public void GeneDropRetainsTheExpectedDiversity()
        {
            Population pop = Analysed();
            // 2000 drops of the two founders' four alleles: retained diversity near 43/72 = 0.597.
            double gd = pop.GetGeneDiversity(ProbAssumptions.ProbParents);
            Assert.InRange(gd, 0.56, 0.64);
            Assert.InRange(pop.GetFounderGenomeEquivalents(ProbAssumptions.ProbParents), 1.1, 1.4);
        }

        [Theory]
        [InlineData(ProbAssumptions.ProbParents, 0.125, 0.1875)]   // half a father; half-sib plus half full-sib
        [InlineData(ProbAssumptions.LikelyParents, 0.25, 0.25)]    // the first of two equal sires: full sibs
        [InlineData(ProbAssumptions.OmitUncertain, 0.0, 0.25)]     // sire left out: kinship through the dam alone
        public void UncertainSireFollowsTheParentageRule(ProbAssumptions rule, double kinToS1, double kinToY)
        {
            Population pop = Read("uncertain.csv", "STUD_ID;SIRE;DAM;SEX",
                "S1;WILD;WILD;M", "S2;WILD;WILD;M", "D;WILD;WILD;F", "X;S1|S2;D;F", "Y;S1;D;M");
            pop.resetGeneticAssumptions(rule, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            Assert.True(pop.SomeUncertainty);
            Assert.Equal(kinToS1, pop.GetKinship("X", "S1"), 6);
            Assert.Equal(kinToY, pop.GetKinship("X", "Y"), 6);
        }

        [Fact]
        public void KinshipOfAnIdNotInThePopulationIsReportedMissing()
        {
            Population pop = Analysed();
            Assert.Equal(-1.0, pop.GetKinship("A", "NOBODY"));
            Assert.Equal(-1.0, pop.GetKinKnown("NOBODY", "A"));
        }

        [Theory]
        [InlineData(ProbAssumptions.ProbParents)]
        [InlineData(ProbAssumptions.LikelyParents)]
        [InlineData(ProbAssumptions.OmitUncertain)]
        public void ArtificialMatingSpreadsTheOffspringOverEveryCandidateSireAsOverDams(ProbAssumptions rule)
        {
            Population pop = Read("artificial.csv", "STUD_ID;SIRE;DAM;SEX", "S1;WILD;WILD;M", "S2;WILD;WILD;M", "D;WILD;WILD;F", "X;S1|S2;D;F");
            pop.GetIndividual("X").MatingType = MatingType.Unknown;
            pop.resetGeneticAssumptions(rule, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            Assert.Equal(new[] { 0.5, 0.5, 1.0 }, "S1 S2 D".Split(' ').Select(id => Math.Round(pop.GetIndividual(id).GetprOffspring(rule), 6)));
        }

        /// <summary>S and D (founders) have son A and daughter B; the locus's line of descent follows the mode.</summary>
        [Theory]
        [InlineData(InheritanceMode.Xchromosome, 0.0, 0.5, 0.5, 0.25)]    // a son's copy from his mother, a daughter's from each parent
        [InlineData(InheritanceMode.Ychromosome, 1.0, 0.0, 0.0, 0.0)]     // father to son only
        [InlineData(InheritanceMode.Zchromosome, 0.25, 0.5, 0.5, 0.0)]    // a daughter's copy from her father, a son's from each parent
        [InlineData(InheritanceMode.Wchromosome, 0.0, 0.0, 0.0, 1.0)]     // mother to daughter only
        public void SexLinkedModesPassTheLocusToTheRightSex(InheritanceMode mode, double kinSA, double kinSB, double kinDA, double kinDB)
        {
            Population pop = Read("sexlinked.csv", "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "D;WILD;WILD;F", "A;S;D;M", "B;S;D;F");
            pop.inheritMode = mode;
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            Assert.Equal(new[] { kinSA, kinSB, kinDA, kinDB }, new[] { "SA", "SB", "DA", "DB" }.Select(p => pop.GetKinship(p.Substring(0, 1), p.Substring(1))));
        }

        [Fact]
        public void ArtificiallyMatedFemaleUnderXLinkageSometimesCarriesTwoCopies()
        {
            Population pop = Read("xlinked.csv", "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "D;WILD;WILD;F", "A;S;D;F");
            pop.inheritMode = InheritanceMode.Xchromosome;
            Individual a = pop.GetIndividual("A");
            a.MatingType = MatingType.Unknown;
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            // One or two copies at even odds, drop by drop: forty drops give both.
            var copies = Enumerable.Range(0, 40).Select(i => pop.GeneDrop(ProbAssumptions.ProbParents, 1) ? a.Alleles.Count : 0).Distinct();
            Assert.Equal(new[] { 1, 2 }, copies.OrderBy(c => c));
        }

        [Fact]
        public void MetaPopulationTotalsCombineWithinAndBetween()
        {
            Population pop = Analysed();
            var one = new SubPopulation(pop, new List<Individual> { pop.GetIndividual("A") }, "one", null, false);
            var two = new SubPopulation(pop, new List<Individual> { pop.GetIndividual("B"), pop.GetIndividual("C") }, "two", null, false);
            var meta = new MetaPopulation(pop, new List<SubPopulation> { one, two });

            // Within: {A} 1 - .5, {B,C} 1 - (.5+.625+2*.375)/4; weighted by N^2: 1 - (.5 + 4*.46875)/5.
            Assert.Equal(0.525, meta.MetapopGDwithin, 6);
            // Between: A-B .25 and A-C .375, both orders over 2*1*2 pairs.
            Assert.Equal(1 - 1.25 / 4, meta.MetapopGDbetween, 6);
            // The total over every pair is the whole living population's gene diversity.
            Assert.Equal(43.0 / 72, meta.MetapopGDtotal, 6);
            Assert.Equal(0.5, meta.MetaMatrix[0, 0], 6);
        }

        [Fact]
        public void RegionAndAssociationReadFromAPathAreNamedByTheirBareFileNames()
        {
            Population pop = Read("zoos.csv", "STUD_ID;SIRE;DAM;SEX;LOCATION", "A;WILD;WILD;M;ZOO1", "B;WILD;WILD;F;ZOO2");
            string east = Path.Combine(dir, "east.txt");   // this host's separator
            File.WriteAllLines(east, new[] { "ZOO1" });
            Assert.True(pop.ReadRegion(east));
            Assert.Equal("east", pop.GetIndividual("A").Region);
            Assert.Equal("", pop.GetIndividual("B").Region);
            File.WriteAllLines(Path.Combine(dir, "west.txt"), new[] { "ZOO2" });
            Assert.True(pop.ReadAssoc(Path.Combine(dir, "west.txt")));
            Assert.Equal(new[] { "WEST" }, pop.GetIndividual("B").Associations);
        }

        [Fact]
        public void DeathReadFromAMovesFileKeepsTheAnimalDeadWithItsDeathDate()
        {
            Population pop = Read("zoo.csv", "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE", "A;WILD;WILD;M;2001-01-01;2001-07-02");
            File.WriteAllLines(Path.Combine(dir, "moves.csv"), new[] { "A;2001-01-01;;Capture;2001-07-02;;Death" });
            Assert.True(pop.ReadMoves(Path.Combine(dir, "moves.csv"), 'g', false));
            Individual a = pop.GetIndividual("A");
            Assert.Equal("False", a._GetAlive());
            Assert.Equal("2001-07-02", a._GetDeathDate());
        }

        /// <summary>
        /// A dated two-sex studbook made into a project, whose demography computes: dead founders
        /// S x D and T x E have A, B and C, G; A x G have K and N, C x B have L.
        /// </summary>
        private PMxProject VxProject()
        {
            Func<double, string> ago = y => DateTime.Today.AddDays(-(int)(y * 365.25)).ToString("yyyy-MM-dd");
            string ped = Path.Combine(dir, "vx.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S;WILD;WILD;M;" + ago(14.5) + ";" + ago(4.5), "D;WILD;WILD;F;" + ago(14.5) + ";" + ago(4.5),
                "T;WILD;WILD;M;" + ago(14.5) + ";" + ago(4.5), "E;WILD;WILD;F;" + ago(14.5) + ";" + ago(4.5),
                "A;S;D;M;" + ago(11.5), "B;S;D;F;" + ago(11.5), "C;T;E;M;" + ago(9.5), "G;T;E;F;" + ago(9.5),
                "K;A;G;F;" + ago(4.5), "L;C;B;M;" + ago(3.5), "N;A;G;M;" + ago(2.5) });
            project = new PMxProject("vx", "", ped, TestStrings.English());
            project.Initialize();
            return project;
        }

        [Fact]
        public void ProjectGivesEachAnimalItsAgesVxSoKinshipValueAndGeneValueAreComputed()
        {
            PMxProject p = VxProject();
            Population pop = p.GenPopulation;
            Assert.True(pop.usingVx);
            Individual[] living = "A B C G K L N".Split(' ').Select(pop.GetIndividual).ToArray();
            double[] v = living.Select(i => (i.Sex == SexCode.Male ? p.Demog.MaleModelLT : p.Demog.FemaleModelLT).Vx[i.GetAgeYears()]).ToArray();
            Assert.Equal(v, living.Select(i => i.Vx));
            // Kinships of the living by hand: self 1/2; parent, child or full sib 1/4; aunt, uncle
            // or first cousin 1/8 (x8 below). KV is the Vx-weighted mean kinship to the living;
            // Gene Value is 1 - the Vx-weighted mean of KV.
            int[,] k8 = { { 4, 2, 0, 0, 2, 1, 2 }, { 2, 4, 0, 0, 1, 2, 1 }, { 0, 0, 4, 2, 1, 2, 1 }, { 0, 0, 2, 4, 2, 1, 2 },
                          { 2, 1, 1, 2, 4, 1, 2 }, { 1, 2, 2, 1, 1, 4, 1 }, { 2, 1, 1, 2, 2, 1, 4 } };
            double[] kv = Enumerable.Range(0, 7).Select(i => Enumerable.Range(0, 7).Sum(j => k8[i, j] / 8.0 * v[j]) / v.Sum()).ToArray();
            Assert.Equal(kv[6], living[6].KVCurrent, 6);
            Assert.Equal(1 - Enumerable.Range(0, 7).Sum(i => kv[i] * v[i]) / v.Sum(), pop.GeneValueCurrent, 6);
        }

        [Fact]
        public void StaticKVAutoPairMovesPastAFemaleWithNoMaleUnderTheKinshipLimit()
        {
            Population pop = VxProject().GenPopulation;
            // Lowest KV first: females B, G, K; males C, A, L, N. K is kin of 1/8 or more to every male.
            var males = "A C L N".Split(' ').Select(pop.GetIndividual).ToList();
            var females = "B G K".Split(' ').Select(pop.GetIndividual).ToList();
            int n = 0;
            Assert.True(Task.Run(() => n = pop.AutoPair(AutoPairScheme.StaticKV, males, females, 0.1, 3.0, 1.0, 1.0, 1.0, 1.0, false)).Wait(20000));
            Assert.Equal(2, n);
            Assert.Equal("C B;A G", string.Join(";", pop.PairList.Select(x => x.Sire.ID + " " + x.Dam.ID)));
        }
        /// <summary>
        /// Living breeders read from CSV: unrelated wild-born M1, M2 and F1, and full sibs F4, F5
        /// and M4 of the dead founders P x Q, with any further rows given.
        /// </summary>
        private Population Breeders(params string[] more)
        {
            var rows = new List<string> { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE", "M1;WILD;WILD;M", "M2;WILD;WILD;M", "F1;WILD;WILD;F",
                "P;WILD;WILD;M;2000-01-01;2001-01-01", "Q;WILD;WILD;F;2000-01-01;2001-01-01", "F4;P;Q;F", "F5;P;Q;F", "M4;P;Q;M" };
            rows.AddRange(more);
            Population pop = Read("breeders.csv", rows.ToArray());
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            return pop;
        }

        [Fact]
        public void LifetimeGoalsCountAPlannedPairAndStopWhenItMeetsTheTarget()
        {
            Population pop = Breeders();
            pop.DoPair("M1", "F1", 4, 1.0);
            pop.LifetimeReproGoals(3, 5, 5, 6, false, false);
            Assert.Equal("M1 4;M2 0;F1 4;F4 0;F5 0;M4 0", string.Join(";", "M1 M2 F1 F4 F5 M4".Split(' ').Select(id => id + " " + pop.GetIndividual(id).LifetimeReproGoal)));
            Assert.Single(pop.PairList);
            Assert.DoesNotContain(pop.IndividualListMaster, a => a.Culled);
            // Removals after the run are recorded again.
            Assert.True(pop.DoCull(pop.GetIndividual("M2")));
            Assert.Equal(Disposition.Culled, pop.GetIndividual("M2").Recs.disp);
        }

        [Theory]
        [InlineData(AutoPairScheme.DynamicBreedValue, 0, false)]   // a target below 1
        [InlineData(AutoPairScheme.DynamicMK, 3, false)]           // a scheme the goals do not use
        [InlineData(AutoPairScheme.DynamicBreedValue, 3, true)]    // Vx asked for but never computed
        public void LifetimeGoalsTurnedDownLeaveLaterRemovalsRecorded(AutoPairScheme scheme, int target, bool vx)
        {
            Population pop = Breeders();
            pop.LifetimeReproGoals(scheme, pop.IndividualListActive, target, 2, 2, 6, vx, false);
            Assert.True(pop.DoCull(pop.GetIndividual("M2")));
            Assert.Equal(Disposition.Culled, pop.GetIndividual("M2").Recs.disp);
        }

        [Fact]
        public void LifetimeGoalsCancelledAtAHermaphroditePutBackTheAnimalsAlreadySetAside()
        {
            Population pop = Breeders("A1;WILD;WILD;AS", "H1;WILD;WILD;H");
            dialogs.Answers["MessageBoxForm"] = f => f.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            pop.LifetimeReproGoals(3, 2, 2, 6, false, false);
            Assert.DoesNotContain(pop.IndividualListMaster, a => a.Culled);
            Assert.True(pop.DoCull(pop.GetIndividual("M2")));
            Assert.Equal(Disposition.Culled, pop.GetIndividual("M2").Recs.disp);
        }

        [Theory]
        [InlineData(3, 1)]
        [InlineData(1, 3)]
        public void LifetimeGoalsKeepEachSexWithinItsOwnLimit(int maxM, int maxF)
        {
            Population pop = Breeders();
            pop.LifetimeReproGoals(6, maxM, maxF, 12, false, false);
            Assert.All(pop.IndividualListActive, a => Assert.InRange(a.LifetimeReproGoal, 0, a.Sex == SexCode.Male ? maxM : maxF));
            Assert.Contains(pop.IndividualListActive, a => a.LifetimeReproGoal > 1);
            Assert.Empty(pop.PairList);
        }
    }
}
