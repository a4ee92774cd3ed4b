using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Demography;
using Genetics;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// A small studbook in a temp folder, analysed once: females 1-4 and male 5 enter at birth
    /// (1 Jan 2001); 1 dies at day 182, 2 at day 547; 3 and 5 have a daughter 6 and a son 7 on
    /// 1 Jan 2002; female 8 enters aged 9 and dies at day 3469. Analysis date 1 Jan 2011,
    /// birth-pulse life tables in one-year classes.
    /// </summary>
    public class DemographyFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pmx-demog-" + Guid.NewGuid().ToString("N"));
        public readonly DemographyType Demog;
        public readonly Population Pop;

        public DemographyFixture()
        {
            TestStrings.English();
            Directory.CreateDirectory(Dir);
            string ped = Path.Combine(Dir, "ped.csv"), moves = Path.Combine(Dir, "moves.csv");
            File.WriteAllLines(ped, new[] {
                "ID;Dam;Sire;Sex;BirthDate;DeathDate;Location",
                "1;UNK;UNK;F;2001-01-01;2001-07-02;ZOO", "2;UNK;UNK;F;2001-01-01;2002-07-02;ZOO",
                "3;UNK;UNK;F;2001-01-01;;ZOO", "4;UNK;UNK;F;2001-01-01;;ZOO", "5;UNK;UNK;M;2001-01-01;;ZOO",
                "6;3;5;F;2002-01-01;;ZOO", "7;3;5;M;2002-01-01;;ZOO", "8;UNK;UNK;F;2001-01-01;2010-07-02;ZOO" });
            File.WriteAllLines(moves, new[] {
                "1;2001-01-01;;Capture;2001-07-02;;Death", "2;2001-01-01;;Capture;2002-07-02;;Death",
                "3;2001-01-01;;Capture;2011-01-01;;Alive", "4;2001-01-01;;Capture;2011-01-01;;Alive",
                "5;2001-01-01;;Capture;2011-01-01;;Alive", "6;2002-01-01;;Birth;2011-01-01;;Alive",
                "7;2002-01-01;;Birth;2011-01-01;;Alive", "8;2010-01-01;;Capture;2010-07-02;;Death" });
            var pop = Pop = new Population(ped, Dir, new DateTime(2001, 1, 1), new DateTime(2011, 1, 1), false);
            pop.ReadMoves(moves, 'B', false);
            pop.ActiveProbAssumption = ProbAssumptions.ProbParents;
            var assume = DemographyType.GetDefaultDemographicAssumptions();
            assume.BirthFlowType = DemoEnums.BirthFlowType.Pulse;
            assume.NSimulations = 50;
            Demog = new DemographyType(pop, assume, DemoEnums.MoveSource.Exchange, moves, moves, "", false, false);
        }

        public void Dispose() { try { Directory.Delete(Dir, true); } catch { } }
    }

    public class DemographyTests : IClassFixture<DemographyFixture>
    {
        private readonly DemographyFixture f;
        public DemographyTests(DemographyFixture fixture) { f = fixture; }

        [Fact]
        public void FemaleLifeTableFromBirthsAndDeaths()
        {
            // Day 182: 5 females at risk (1-4, 6), one dies; day 547: 4 at risk (2-4, 6), one dies.
            // Age 1: 2 births x 0.5 female share to 4 females at risk.
            var lt = f.Demog.FemaleActualLT;
            Assert.Equal(0.2, lt.Qx[0], 6);
            Assert.Equal(0.8, lt.Px[0], 6);
            Assert.Equal(0.25, lt.Qx[1], 6);
            Assert.Equal(new[] { 1.0, 0.8, 0.6 }, lt.Lx.Take(3).Select(x => Math.Round(x, 6)));
            Assert.Equal(new[] { 0.0, 0.25, 0.0 }, lt.Mx.Take(3).Select(x => Math.Round(x, 6)));
            Assert.Equal(2.0 / 3, lt.Px[9], 6);  // female 8: 3 at risk at age 9.5
        }

        [Fact]
        public void CensusFromMovesCountsAliveBirthsAndDeathsPerYear()
        {
            var c = f.Demog.CensusData;
            Assert.Equal(new[] { 2001.0, 2002.0 }, c.Year.Take(2));
            Assert.Equal(new[] { 4.0, 5.0 }, c.NTotal.Take(2));   // alive on 31 December
            Assert.Equal(new[] { 0.0, 2.0 }, c.NBirths.Take(2));
            Assert.Equal(new[] { 1.0, 1.0 }, c.NDeaths.Take(2));
        }

        [Fact]
        public void CensusFromMovesCountsAStayLeftOpenAsAliveUpToTheAnalysisDate()
        {
            // Female 3's stay with no date out, as the moves editor keeps a blank one.
            move stay = f.Pop.IndividualListDemSelected.First(i => i.ID == "3").dMoves[0];
            DateTime dateout = stay.dateout;
            stay.dateout = default(DateTime);
            try { Assert.Equal(f.Demog.CensusData.NTotal, new CensusFromMoves(f.Demog, f.Pop).GetAlive()); }
            finally { stay.dateout = dateout; }
        }

        /// <summary>A fresh demography of the fixture's studbook under changed assumptions.</summary>
        private DemographyType FixtureDemography(Action<DemographicAssumptions> set, string movesFile = "moves.csv", string pedFile = "ped.csv")
        {
            string moves = Path.Combine(f.Dir, movesFile);
            var pop = new Population(Path.Combine(f.Dir, pedFile), f.Dir, new DateTime(2001, 1, 1), new DateTime(2011, 1, 1), false);
            pop.ReadMoves(moves, 'B', false);
            pop.ActiveProbAssumption = ProbAssumptions.ProbParents;
            var assume = DemographyType.GetDefaultDemographicAssumptions();
            assume.BirthFlowType = DemoEnums.BirthFlowType.Pulse;
            assume.NSimulations = 10;
            set(assume);
            return new DemographyType(pop, assume, DemoEnums.MoveSource.Exchange, moves, moves, "", false, false);
        }

        [Fact]
        public void MonoeciousOverviewCountsTheLivingInItsTotals()
        {
            var o = FixtureDemography(a => a.MonoeciousDemo = a.AgeBasedStages = true).Overview;
            Assert.Equal("5", o.NTotal.total);
            Assert.Equal("5", o.NTotal.unknown);
        }

        [Fact]
        public void ReproductiveSummaryGroupsLittersAndMakesNoneWithoutKnownDams()
        {
            // 6 and 7: one litter of dam 3
            Assert.Equal(2, new ReproductiveSummary(f.Demog, f.Pop, 2, 100).Litters.Single().Members.Count);
            string ped = Path.Combine(f.Dir, "founders.csv");
            File.WriteAllLines(ped, new[] { "ID;Dam;Sire;Sex;BirthDate;DeathDate;Location", "1;UNK;UNK;F;2001-01-01;;ZOO", "2;UNK;UNK;M;2001-01-01;;ZOO" });
            var founders = new Population(ped, f.Dir, new DateTime(2001, 1, 1), new DateTime(2011, 1, 1), false);
            Assert.Equal(0, new ReproductiveSummary(f.Demog, founders, 2, 100).NLitters);
        }

        [Fact]
        public void DeterministicProjectionAgesTheLivingAnimals()
        {
            // Living: females in classes 10, 10, 9, males in 10, 9; px(9) = 2/3, the last class ends.
            var p = f.Demog.TotalProjection;
            Assert.Equal(5.0, p[0].NTotal, 6);
            Assert.Equal(4 + 2.0 / 3, p[1].NTotal, 6);
            Assert.Equal(1 + 2.0 / 3, p[2].NTotal, 6);
        }

        [Fact]
        public void StochasticProjectionMeanLiesWithinItsConfidenceLimits()
        {
            var s = f.Demog.StochasticProjections;
            Assert.Equal(5.0, s.MeanNTotal[0]);
            for (int t = 0; t < s.MeanNTotal.Count; t++)
                Assert.InRange(s.MeanNTotal[t], s.LowerCINTotal[t], s.UpperCINTotal[t]);
            Assert.True(s.LowerCINTotal[1] < s.UpperCINTotal[1]);
        }

        [Fact]
        public void StochasticGrowthRatesLeaveOutRunsExtinctAtTheFirstStep()
        {
            // The fixture's studbook, but both males die in 2005: every run has no male after
            // step 1, so it ends there and adds no growth rate.
            string ped = Path.Combine(f.Dir, "ped-nomales.csv"), moves = Path.Combine(f.Dir, "moves-nomales.csv");
            Func<string, bool> male = l => l.StartsWith("5;") || l.StartsWith("7;");
            File.WriteAllLines(ped, File.ReadAllLines(Path.Combine(f.Dir, "ped.csv")).Select(l => male(l) ? l.Replace(";;ZOO", ";2005-01-01;ZOO") : l));
            File.WriteAllLines(moves, File.ReadAllLines(Path.Combine(f.Dir, "moves.csv")).Select(l => male(l) ? l.Replace("2011-01-01;;Alive", "2005-01-01;;Death") : l));
            var pop = new Population(ped, f.Dir, new DateTime(2001, 1, 1), new DateTime(2011, 1, 1), false);
            pop.ReadMoves(moves, 'B', false);
            pop.ActiveProbAssumption = ProbAssumptions.ProbParents;
            var assume = DemographyType.GetDefaultDemographicAssumptions();
            assume.BirthFlowType = DemoEnums.BirthFlowType.Pulse;
            assume.NSimulations = 10;
            StochasticProjections s;
            using (new DialogResponder(w => w.Visible && w is frmWarning))  // "No Living Males"
                s = new DemographyType(pop, assume, DemoEnums.MoveSource.Exchange, moves, moves, "", false, false).StochasticProjections;
            Assert.Equal(1.0, s.PExtinction);
            Assert.Empty(s.StochasticROverall);
            Assert.Equal(0.0, s.MeanRFemales);
            Assert.Equal(0.0, s.MeanStoROverall);
        }

        [Fact]
        public void DeletingTheOnlyAddRemovePlanTakesItOutOfTheProjection()
        {
            var d = FixtureDemography(a => { });
            double n1 = d.TotalProjection[1].NTotal;
            var plan = new AddRemoveType(d) { StartTime = 1, StopTime = 1 };
            plan.Females[1] = 2;
            d.AddRemovePlans.AddPlan(plan);
            Assert.Equal(n1 + 2, d.TotalProjection[1].NTotal, 6);
            d.AddRemovePlans.DeletePlan(0);
            Assert.Equal(n1, d.TotalProjection[1].NTotal, 6);
            Assert.All(d.AddRemovePlans.TotalAddedRemoved(), n => Assert.Equal(0.0, n));
        }

        [Fact]
        public void ReproductivePlanGivesBirthsNeededForTargetGrowth()
        {
            var rp = f.Demog.ReproPlan;
            rp.No = 5; rp.NTarget = 6; rp.DurationOfChange = 1;
            rp.GetReproPlan();
            Assert.Equal(1.2, rp.Lambda, 6);
            // 6 wanted next year, 4 + 2/3 survive: 4/3 births, half of them male.
            Assert.Equal(4.0 / 3, rp.BirthsNeeded[0], 6);
            Assert.Equal(2.0 / 3, rp.MaleBirths[0], 6);
        }

        [Fact]
        public void ReproductivePlanSettingsKeepFractionalValuesThroughASave()
        {
            var d = FixtureDemography(a => { });
            var rp = d.ReproPlan;
            rp.No = 5.5; rp.UserEnteredBirthsPerYear = 2.5;
            rp.WriteReproSettingsToProjectFile();
            try
            {
                using (new DialogResponder(w => w.Visible && w is frmWarning))   // "not read - using default"
                    Assert.True(rp.ReadReproPlanSettingsFromFile());
                Assert.Equal(5.5, rp.No);
                Assert.Equal(2.5, rp.UserEnteredBirthsPerYear);
            }
            finally { File.Delete(d.WorkingFolder + "ReproPlan.Settings"); }
        }

        [Fact]
        public void CalculatedBirthsCullPassesOverEmptyAgeBasedStages()
        {
            // Animals 6 and 7 born in 2004: after one step the living sit in stages 8 and 11 with
            // 9 and 10 empty. The "*" lines give the moves a filter the stage tables copy.
            File.WriteAllLines(Path.Combine(f.Dir, "ped-gap.csv"), File.ReadAllLines(Path.Combine(f.Dir, "ped.csv")).Select(l => l.Replace("2002-01-01", "2004-01-01")));
            File.WriteAllLines(Path.Combine(f.Dir, "moves-gap.csv"), new[] { "* Moves export", "* Other Filters: none" }.Concat(File.ReadAllLines(Path.Combine(f.Dir, "moves.csv")).Select(l => l.Replace("2002-01-01", "2004-01-01"))));
            var rp = FixtureDemography(a => a.AgeBasedStages = true, "moves-gap.csv", "ped-gap.csv").ReproPlan;
            rp.No = 5; rp.NTarget = 1; rp.DurationOfChange = 1;
            rp.GetReproPlan();
            // 4 culled: stage 11's 2 females and 1 male, then half of stage 8's pair.
            Assert.Equal(-2.5, rp.FemaleBirths[0], 9);
            Assert.Equal(-4.0, rp.BirthsNeeded[0], 9);
            Assert.Equal(1.0, rp.NProjected[1], 9);
        }

        [Fact]
        public void BadMalePrnLeavesTheProjectWithTheFemaleLifeTable()
        {
            string ped = Path.Combine(f.Dir, "undated.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "D;WILD;WILD;F", "A;S;D;M", "B;S;D;F" });
            var project = new PMxProject("prn", "", ped, TestStrings.English());
            // SPARKS PRN tables (lx qx mx age-to riskM riskF); one male qx is not a number
            string[] rows = { "1.000 0.200 0.000 0-1 10 10", "0.800 0.250 0.500 1-2 8 8", "0.600 1.000 0.500 2-3 6 6" };
            File.WriteAllLines(Path.Combine(project.WorkingFolder, "female.prn"), new[] { "Check after data", "Test", "Testus", "Female", "" }.Concat(rows));
            File.WriteAllLines(Path.Combine(project.WorkingFolder, "male.prn"), new[] { "Check after data", "Test", "Testus", "Male", "" }.Concat(rows.Select(r => r.Replace("0.250", "x.25"))));
            project.FPrnFile = "female.prn";
            project.MPrnFile = "male.prn";
            try
            {
                // the warning about the male file, and the main window's language notice
                using (new DialogResponder(w => w.Visible && (w is frmWarning || w.GetType().Name == "MessageBoxForm")))
                {
                    project.Initialize();
                    new frmMain(project);
                }
                Assert.True(project.Demog.IsFemaleLifeTable);
                Assert.False(project.Demog.IsMaleLifeTable);
                Assert.Equal(0.25, project.Demog.FemaleModelLT.Qx[1], 6);
            }
            finally { Directory.Delete(project.WorkingFolder, true); }
        }

        /// <summary>A model life table of three one-year classes, px 0.5, 0.8, 0 and Mx 0, 1, 3.</summary>
        private LifeTableType LeslieTable()
        {
            var lt = new LifeTableType(f.Demog, SexCode.Female, DemoEnums.LifeTableType.Model, 3, false);
            double[] px = { 0.5, 0.8, 0 }, lx = { 1, 0.5, 0.4 }, mx = { 0, 1, 3 };
            for (int i = 0; i < 3; i++)
            {
                lt.AgeDays[i] = 365 * i; lt.Px[i] = px[i]; lt.Lx[i] = lx[i]; lt.LMidx[i] = lx[i]; lt.Mx[i] = mx[i];
            }
            return lt;
        }

        private AgeBasedStageContainer SmallLeslie() { return new AgeBasedStageContainer(SexCode.Female, LeslieTable(), 3); }

        [Fact]
        public void LeslieMatrixGivesLambdaAndGenerationLength()
        {
            // Pre-breeding matrix [[0, 0.8 x 3, 0], [0.5, 0, 0], [0, 0.8, 0]]: lambda^2 = 0.5 x 2.4.
            var stages = SmallLeslie();
            Assert.Equal(2.4, stages.ProjectionMatrix[0, 1], 6);
            Assert.Equal(Math.Sqrt(1.2), stages.Lambda, 6);
            Assert.Equal(1.2, stages.R0, 6);
            Assert.Equal(2.0, stages.T, 6);
        }

        [Fact]
        public void BirthFlowLeslieTableIsSolvedWithBirthFlowFecundity()
        {
            // Fecundity of stage i is sqrt(P00 + P10) x ((1 + Sx) x Mx(i) + Gx x Mx(i+1)) / 2:
            // sqrt(0.5) x 1.7 for stage 1 and sqrt(0.5) x 1.5 for stage 2.
            var lt = LeslieTable();
            lt.Assumptions = DemographyType.GetDefaultDemographicAssumptions();   // birth flow
            var stages = new AgeBasedStageContainer(SexCode.Female, lt, 3);
            Assert.Equal(Math.Sqrt(0.5) * 1.7, stages.ProjectionMatrix[0, 1], 6);
            Assert.Equal(Math.Sqrt(0.5) * (0.5 * 1.7 + 0.4 * 1.5), stages.R0, 6);
        }

        [Fact]
        public void MergedOldestStageBreedsFromItsSurvivors()
        {
            // Classes px 0.5, 0.8, 0.25, 0 and Mx 0, 1, 3, 3; merging the last two gives an oldest
            // stage keeping (0.1 / 0.4)^(1/2) = 0.5 a year, so its fecundity is 0.5 x 3 and
            // R0 = 0.5 x 2.4 + 0.4 / (1 - 0.5) x 1.5 = 2.4.
            var lt = new LifeTableType(f.Demog, SexCode.Female, DemoEnums.LifeTableType.Model, 4, false);
            double[] px = { 0.5, 0.8, 0.25, 0 }, lx = { 1, 0.5, 0.4, 0.1 }, mx = { 0, 1, 3, 3 };
            for (int i = 0; i < 4; i++)
            {
                lt.AgeDays[i] = 365 * i; lt.Px[i] = px[i]; lt.Lx[i] = lx[i]; lt.LMidx[i] = lx[i]; lt.Mx[i] = mx[i];
            }
            var stages = new AgeBasedStageContainer(SexCode.Female, lt, 4);
            stages.GenerateAgeBasedStage(2, 3);
            Assert.Equal(1.5, stages.ProjectionMatrix[0, 2], 6);
            Assert.Equal(2.4, stages.R0, 6);
        }

        [Fact]
        public void StageProjectionStartsFromTheLivingStageStructure()
        {
            // Stages of the living: 6 in 0, 3 and 4 in 1, 5 in 2, 7 unknown (spread 1:2:1).
            var stage = new System.Collections.Generic.Dictionary<string, int> { { "3", 1 }, { "4", 1 }, { "5", 2 }, { "6", 0 }, { "7", -1 } };
            foreach (var ind in f.Pop.IndividualListDemActive) ind.StageIndex = stage[ind.ID];
            var structure = new StageStructureContainer(f.Pop.IndividualListDemActive, false, SmallLeslie());
            Assert.Equal(new[] { 1, 2, 1 }, structure.LivingStructure.Select(s => s.WhichOthers.Count));
            structure.DetermininticProjections(false, f.Demog.DemoAssumptions, null);
            Assert.Equal(new[] { 1.25, 2.5, 1.25 }, structure.TotalProjection[0].Alive);
            // [[0, 2.4, 0], [0.5, 0, 0], [0, 0.8, 0]] x (1.25, 2.5, 1.25)
            Assert.Equal(new[] { 6.0, 0.625, 2.0 }, structure.TotalProjection[1].Alive.Select(x => Math.Round(x, 9)));
            Assert.Equal(6.0, structure.TotalProjection[1].Births, 9);
        }

        [Fact]
        public void AgeBasedStageTableRoundTripsThroughItsDatFile()
        {
            var stages = SmallLeslie();
            stages.GenerateAgeBasedStage(1, 2);
            stages.AgeBasedStages[1].StageLabel = "adults";
            string file = Path.Combine(f.Dir, "stages.dat");
            stages.WriteAgeBasedStagesToDatFile(file, null);

            var read = new AgeBasedStageContainer(SexCode.Female, null, null);
            Assert.True(read.ReadAgeBasedStagesFromDatFile(file, f.Dir, CultureInfo.InvariantCulture, false));
            Assert.Equal(new[] { "stage 1", "adults" }, read.AgeBasedStages.Select(s => s.StageLabel));
            Assert.Equal(2, read.AgeBasedStages[1].AgeBasedStageDuration);
            Assert.Equal(stages.Lambda, read.Lambda, 9);
            Assert.Equal(stages.ProjectionMatrix.ToArray(), read.ProjectionMatrix.ToArray());
            // The definitions reader of the stage import reads the same layout.
            Assert.True(read.ReadAgeBasedStageDefinitionsFromDatFile(file, f.Dir, LeslieTable(), false));
        }

    }
}
