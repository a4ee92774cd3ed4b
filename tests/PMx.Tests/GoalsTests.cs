using System;
using Goals;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// Goal scenarios on a population held at N = K (lambda 1): each year keeps (1 - 1/(2Ne))^(1/T)
    /// of the gene diversity, so after Y years GD = GD0 * r^(Y/T) with r = 1 - 1/(2 N NeN).
    /// Goal: 90% GD after 100 years.
    /// </summary>
    public class GoalsTests
    {
        private static ScenarioType Scenario(double n, double gd0, ScenarioType.SolveFor x)
        {
            TestStrings.English();
            ScenarioType s = new ScenarioType((Genetics.Population)null);
            s.GetSet_CurrentN = n;
            s.GetSet_MaxAllowableN = n;
            s.GetSet_Lambda = 1;
            s.GetSet_GenerationLength = 5;
            s.GetSet_NeN = 0.3;
            s.GetSet_CurrentGD = gd0;
            s.GetSet_FndrsPerEvent = 0;
            s.GetSet_YearStop = 100;
            s.GetSet_GoalGeneDiversity = 90;
            s.GetSet_GoalYears = 100;
            s.GetSet_SolveFor = x;
            s.UpdateScenario();
            return s;
        }

        // r^20 for N 1000: 20 generations of Ne 300.
        private static readonly double Keep20 = Math.Pow(1 - 1 / 600.0, 20);

        [Fact]
        public void SolvesGeneDiversityNeNKAndGenerationLength()
        {
            // Initial GD needed: 0.9 / r^20.
            ScenarioType s = Scenario(1000, 0.95, ScenarioType.SolveFor.CurrentGD);
            Assert.Equal(0.9 / Keep20, s.GetSet_CurrentGD, 4);
            Assert.Equal("93.05", s.Solution.MessageOne);
            // Ne needed from 0.95: r = (0.9/0.95)^(1/20), Ne = 1/(2(1-r)).
            double ne = 1 / (2 * (1 - Math.Pow(0.9 / 0.95, 1 / 20.0)));
            s = Scenario(1000, 0.95, ScenarioType.SolveFor.NeN);
            Assert.Equal(ne / 1000, s.GetSet_NeN, 3);
            s = Scenario(1000, 0.95, ScenarioType.SolveFor.K);
            Assert.InRange(s.GetSet_MaxAllowableN, ne / 0.3 - 1, ne / 0.3 + 1);
            // Generation length T with r^(100/T) = 0.9/0.95.
            s = Scenario(1000, 0.95, ScenarioType.SolveFor.T);
            Assert.Equal(100 * Math.Log(1 - 1 / 600.0) / Math.Log(0.9 / 0.95), s.GetSet_GenerationLength, 2);
        }

        [Fact]
        public void DuringGoalAddsFoundersOnlyForTheShortfall()
        {
            // Held at 90%, a year's drift is made up by FGE(0.9 / r^(1/5)) - FGE(0.9) founder
            // genome equivalents, 0.4 per founder; none are added while GD is above that, as in
            // year 1 from 92%.
            ScenarioType s = Scenario(1000, 0.92, ScenarioType.SolveFor.Nothing);
            s.GetSet_GoalType = ScenarioType.GoalType.DURING;
            s.GetSet_SolveFor = ScenarioType.SolveFor.FndrsPerEvent;
            s.UpdateScenario();
            Assert.Equal(0, s.Solution.Projection[1].fndrsAdded);
            double need = 1 / (2 * (1 - 0.9 / Math.Pow(1 - 1 / 600.0, 0.2))) - 5;
            Assert.Equal(need / 0.4, s.GetSet_FndrsPerEvent, 3);
        }

        [Fact]
        public void ProjectsYearsAndFoundersNeeded()
        {
            // Nothing solved: 0.95 r^20 = 91.9% exceeds the goal, which then holds for
            // T ln(0.9/0.95) / ln(r) = 162.07 years.
            ScenarioType s = Scenario(1000, 0.95, ScenarioType.SolveFor.Nothing);
            Assert.Equal(0.95 * Keep20, s.Solution.Projection[100].GD, 6);
            Assert.EndsWith("for up to 162 years", s.Solution.MessageTwo);

            // Founders: with no drift (N 1e9) FGE = 1/(2(1-GD)) grows by FndrsPerEvent * 0.4 in each
            // of years 1..99, from 3.333 (GD 0.85) to 5 (GD 0.9).
            s = Scenario(1e9, 0.85, ScenarioType.SolveFor.FndrsPerEvent);
            Assert.Equal((5 - 1 / (2 * 0.15)) / (99 * 0.4), s.GetSet_FndrsPerEvent, 3);
            Assert.Equal(0.9, s.Solution.Projection[100].GD, 4);
        }
    }
}
