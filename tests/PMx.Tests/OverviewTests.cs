/*
 * Builds data-quality overviews of a generated two-region studbook and checks their ratings, the
 * criteria files, the edit and add/remove dialogs and the regional comparison. Overview runs the
 * pipeline by hand. It writes the studbook, makes a Population with kinships calculated, builds a
 * DemographyType from default assumptions with the chosen age units, and hands both to a
 * QualityCollection. Project instead has PMxProject.Initialize build the project, for tests that
 * need the main window or the edit dialog. The responder handles frmWarning and MessageBoxForm
 * windows, skipping any that report InvokeRequired.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Demography;
using Genetics;
using Overview;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// Data-quality overview of a small studbook: two unrelated wild pairs, S1 x D1 in region EU
    /// (even years) and S2 x D2 in NA (odd years), each year 2000-2017 a son and a daughter. Alive
    /// at 2020: the young of 2008, 2012, 2014 (EU, 6) and of 2009, 2011, 2015, 2017 (NA, 8), all
    /// full sibs within a region. Warning and message dialogs are closed as they open.
    /// </summary>
    public class OverviewTests : IDisposable
    {
        /// <summary>
        /// A GUID suffix keeps each test's folder separate. The studbook and the criteria files are
        /// written into it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxov" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;
        private PMxProject project;

        public OverviewTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            // A form created on another thread reports InvokeRequired as true and is left out by
            // this predicate.
            dialogs = new DialogResponder(f => (f is frmWarning || f.GetType().Name == "MessageBoxForm") && !f.InvokeRequired, ok: true);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
            if (project != null && Directory.Exists(project.WorkingFolder)) Directory.Delete(project.WorkingFolder, true);
        }

        /// <summary>
        /// Writes 4 wild founders and 36 young, a son and a daughter each year from 2000 to 2017,
        /// to ov.csv and returns its path.
        /// </summary>
        private string Studbook()
        {
            var lines = new List<string> { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE;REGION;LOCATION",
                "S1;WILD;WILD;M;1995-01-01;2012-01-01;EU;ZOO1", "D1;WILD;WILD;F;1995-01-01;2013-01-01;EU;ZOO1",
                "S2;WILD;WILD;M;1995-01-01;2014-01-01;NA;ZOO2", "D2;WILD;WILD;F;1995-01-01;2011-01-01;NA;ZOO2" };
            for (int y = 2000; y < 2018; y++)
            {
                // Even years go to S1 x D1 in EU at ZOO1, odd years to S2 x D2 in NA at ZOO2.
                string parents = y % 2 == 0 ? "S1;D1" : "S2;D2", where = y % 2 == 0 ? "EU;ZOO1" : "NA;ZOO2";
                // Young born before 2008 die at 8: for example, those of 2003 die on 2011-06-01.
                // From 2008 on, years divisible by 3 (2010, 2013, 2016) die the next 1 January,
                // and the rest have no death date.
                string death = y < 2008 ? (y + 8) + "-06-01" : (y % 3 == 0 ? (y + 1) + "-01-01" : "");
                // IDs are the sex letter plus the birth year, as in M2008. Sons are born in March
                // and daughters in April.
                lines.Add("M" + y + ";" + parents + ";M;" + y + "-03-01;" + death + ";" + where);
                lines.Add("F" + y + ";" + parents + ";F;" + y + "-04-01;" + death + ";" + where);
            }
            string path = Path.Combine(dir, "ov.csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        private QualityCollection Overview(AgeClassUnitType unit = AgeClassUnitType.years, AgeClassUnitType report = AgeClassUnitType.years)
        {
            string path = Studbook();
            // The default criteria file later appears in dir, which is passed here, as the first
            // test checks.
            Population pop = new Population(path, dir, new DateTime(1990, 1, 1), new DateTime(2020, 1, 1), false);
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            // Kinships are calculated, and must succeed, before the demography and the overview
            // are built on this population.
            Assert.True(pop.CalcKinshipMatrices());
            DemographicAssumptions assumptions = DemographyType.GetDefaultDemographicAssumptions();
            // UDACUnit sets the age class unit, and AgeReportingUnit sets the unit of reported
            // values such as T.
            assumptions.UDACUnit = unit;
            assumptions.AgeReportingUnit = report;
            var demog = new DemographyType(pop, assumptions, DemoEnums.MoveSource.Primary, path, path, "", true, false);
            return new QualityCollection(demog, pop);
        }

        /// <summary>
        /// Single throws if a name is missing or repeated, so each quality looked up here must
        /// appear exactly once.
        /// </summary>
        private static Quality Get(QualityCollection qc, Quality.QualityName name)
        {
            return qc.Qualities.Single(q => q.Criteria.Name == name);
        }

        [Fact]
        public void RatesQualitiesAgainstCriteriaAndKeepsThemInAFile()
        {
            QualityCollection qc = Overview();
            Assert.True(File.Exists(Path.Combine(dir, "DefaultPMxDataQualityCriteria.bin")));   // factory criteria written
            // Mean kinship of the 14 living: (36 * 7/24 + 64 * 9/32) / 196 = 28.5/196.
            Quality gd = Get(qc, Quality.QualityName.GD);
            // Gene diversity is 1 minus the mean kinship, about 0.8546, compared to 6 decimals.
            Assert.Equal(1 - 28.5 / 196, gd.Value, 6);
            Assert.Equal(Rate.RatingType.Orange, gd.Rating.Rating);          // factory: >= .95/.9/.85
            Quality n = Get(qc, Quality.QualityName.NLiving);
            Assert.Equal(14, n.Value);
            Assert.Equal(Rate.RatingType.Red, n.Rating.Rating);              // factory: >= 300/200/100

            // Criteria set here: N >= 20 green, >= 10 yellow; GD >= 0.86 green, >= 0.85 yellow.
            qc.CriteriaList.Single(c => c.Name == Quality.QualityName.NLiving).Breaks = new double[] { 20, 10, 5 };
            // GD 0.8546 lies between 0.85 and 0.86 and N 14 lies between 10 and 20, so both fall
            // in the yellow band.
            qc.CriteriaList.Single(c => c.Name == Quality.QualityName.GD).Breaks = new double[] { 0.86, 0.85, 0.8 };
            qc.UpdateAll();
            Assert.Equal(Rate.RatingType.Yellow, Get(qc, Quality.QualityName.NLiving).Rating.Rating);
            // A yellow GD rating is worth 1 point.
            Assert.Equal(1, Get(qc, Quality.QualityName.GD).Rating.Points);
            // GeneticPoints should equal the points summed over enabled, rated qualities of the
            // genetic summary type.
            Assert.Equal(qc.Qualities.Where(q => q.Enabled && q.HasRatings && q.Type == Quality.QualityType.GeneticSummaryStat)
                .Sum(q => q.Rating.Points), qc.GeneticPoints);

            string file = Path.Combine(dir, "mine.bin");
            // Round trip: export, reset to factory (N back to red), import, then UpdateAll before
            // the ratings are read yellow again.
            Assert.True(qc.ExportCriteria(file));
            qc.CreateFactoryCriteriaAndUpdate();
            Assert.Equal(Rate.RatingType.Red, Get(qc, Quality.QualityName.NLiving).Rating.Rating);
            Assert.True(qc.ImportCriteria(file));
            qc.UpdateAll();
            Assert.Equal(Rate.RatingType.Yellow, Get(qc, Quality.QualityName.NLiving).Rating.Rating);
            Assert.False(qc.ImportCriteria(Path.Combine(dir, "ov.csv")));                        // not a criteria file
        }

        [Theory]
        [InlineData(AgeClassUnitType.days, AgeClassUnitType.years)]
        [InlineData(AgeClassUnitType.years, AgeClassUnitType.months)]
        [InlineData(AgeClassUnitType.decades, AgeClassUnitType.years)]
        public void AgeOutliersAreRatedAgainstMultiplesOfTInTheAgeClassUnit(AgeClassUnitType unit, AgeClassUnitType report)
        {
            QualityCollection qc = Overview(unit, report);
            Quality q = Get(qc, Quality.QualityName.AgeOutlier);
            // T in days is the generation time, given in the reporting unit, times that unit's
            // length in days. The modifier is then T expressed in the age class unit.
            double tDays = Get(qc, Quality.QualityName.Generation).Value * PMxDates.ConvertUnitToDays(report);   // T is shown in the reporting unit
            Assert.Equal(tDays / PMxDates.ConvertUnitToDays(unit), q.Criteria.Modifier, 6);
            // The oldest (about 19 years) is well within 3.5 T, so nobody is listed past 4 T.
            Assert.Equal(Rate.RatingType.Green, q.Rating.Rating);
            // An age outlier would be listed in Details with "' Age = ".
            Assert.DoesNotContain("' Age = ", q.Details);
        }

        /// <summary>A project of the studbook: its overview, made as it opens, writes the default criteria file.</summary>
        private PMxProject Project()
        {
            // Initialize builds the demography and the overview, so the default criteria file
            // exists before the tests use it.
            project = new PMxProject("ov", "", Studbook(), TestStrings.English());
            project.GenAnalysisDate = new DateTime(2020, 1, 1);
            project.GenIterations = 100;
            project.Initialize();
            return project;
        }

        [Fact]
        public void DefaultPutsBackTheDefaultCriteriaOnAnOverviewBuiltFromTheDefaultFile()
        {
            PMxProject p = Project();
            QualityCollection qc = new QualityCollection(p.Demog, p.GenPopulation);   // rebuilt from the file, as on each update
            Quality gd = Get(qc, Quality.QualityName.GD);
            using (frmDataQualityEdit f = new frmDataQualityEdit(p.Demog, qc, gd))
            {
                f.Show();
                List<TextBox> boxes = f.Controls.OfType<TextBox>().ToList();  // points, break, points, ..., points
                // The break boxes are the odd-indexed ones, so three new GD breaks are entered.
                boxes[1].Text = "0.86";
                boxes[3].Text = "0.85";
                boxes[5].Text = "0.8";
                // OK writes the breaks into gd's criteria.
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }
            Assert.Equal(new[] { 0.86, 0.85, 0.8 }, gd.Criteria.Breaks);
            using (frmDataQualityEdit f = new frmDataQualityEdit(p.Demog, qc, gd))
            {
                f.Show();
                // Default is expected to restore the factory GD breaks 0.95, 0.9 and 0.85.
                f.Controls.OfType<Button>().First(b => b.Text == "Default").PerformClick();
            }
            Assert.Equal(new[] { 0.95, 0.9, 0.85 }, gd.Criteria.Breaks);
        }

        [Fact]
        public void WithAnIndicatorHiddenEditOpensTheIndicatorOfTheSelectedRow()
        {
            PMxProject p = Project();
            var main = new frmMain(p);
            // Fills the overview grid that the edit step below selects in.
            main.SetTabOverview();
            List<Quality> qualities = p.Overview.Qualities;
            // The age outlier quality is the one to hide. The quality after it must be editable
            // and rated, so that the edit dialog opens for it.
            int hidden = qualities.FindIndex(q => q.Criteria.Name == Quality.QualityName.AgeOutlier);
            Quality next = qualities[hidden + 1];
            Assert.True(next.CanEdit && next.HasRatings);
            dialogs.Answers[nameof(frmOverviewAddRemove)] = f =>
            {
                // The checked list is taken to follow the order of Qualities, so the same index
                // unchecks the age outlier.
                f.Controls.OfType<CheckedListBox>().Single().SetItemChecked(hidden, false);
                ((Button)f.AcceptButton).PerformClick();
            };
            string edited = null;
            // The edit dialog's first label starts with the quality's name and a colon.
            dialogs.Answers[nameof(frmDataQualityEdit)] = f => { edited = f.Controls.OfType<Label>().First().Text; f.Close(); };
            BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(frmMain).GetMethod("btnAddRemove_Click", priv).Invoke(main, new object[] { null, EventArgs.Empty });
            Assert.False(qualities[hidden].Criteria.Show);

            ((C1FlexGrid)typeof(frmMain).GetField("fgDataQuality", priv).GetValue(main)).Select(hidden + 1, 0);   // the row of the next shown one
            // With a header row at 0 and the hidden quality left out, grid row hidden+1 shows
            // qualities[hidden+1]. Edit has to map the row through the shown list, not index
            // Qualities directly.
            typeof(frmMain).GetMethod("btnEdit_Click", priv).Invoke(main, new object[] { null, EventArgs.Empty });
            Assert.StartsWith(next.Name + ":", edited);
        }

        [Fact]
        public void ComparesRegions()
        {
            CompareRegions r = Overview().RegionalInfo;
            // Regions are listed in order, EU then NA.
            Assert.Equal(new[] { "EU", "NA" }, r.SubPops.Select(s => s.Name));
            // EU has six living animals: the young of 2008, 2012 and 2014.
            Assert.Equal(6, r.Data[0][0].Value);
            // Living counts written as males.females.unknown: 3.3.0 in EU and 4.4.0 in NA.
            Assert.Equal("3.3.0", r.Data[0][1].Value);
            Assert.Equal("4.4.0", r.Data[1][1].Value);
            // Full sibs only: GD = 1 - (n/2 + n(n-1)/4)/n^2, 0.708 for 6 and 0.719 for 8.
            Assert.Equal(0.708, r.Data[0][5].Value);
            Assert.Equal(0.719, r.Data[1][5].Value);
            // NA's two founders are S2 and D2.
            Assert.Equal(2, r.Data[1][8].Value);                              // founders
            Assert.Equal(0.0, r.MKb[0, 1]);                                   // unrelated regions
        }
    }
}
