/*
 * Builds small pedigrees as semicolon-separated CSV files in a per-test temporary folder, loads
 * them into a Population, and then drives the genome resource bank view model, the data quality
 * criteria editor, the main window's GRB tab and the Vortex export against them. Each Population
 * must go through resetGeneticAssumptions, ResetIterDates and CalcKinshipMatrices before a view
 * model reads its gene diversity. Project-based tests build a PMxProject from the dated pedigree,
 * set the analysis date and iterations before Initialize, and delete the project's own working
 * folder in a finally block. The DialogResponder closes warning and message dialogs as they appear
 * and records their text, which one test reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Genetics;
using Overview;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// The genome resource bank's view model on a small family (S x D dead wild founders, their
    /// living son A and daughter B, and C of A x B), the overview's criteria editor, and the Vortex
    /// export and the main window's GRB tab on a project made from a pedigree with dates. Warning and message dialogs are closed
    /// as they open.
    /// </summary>
    public class ResourceBankTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives every test instance its own folder, so files such as order.txt
        /// and Bank.grb.csv from one test never reach another; Dispose removes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxgrb" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;

        public ResourceBankTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            // Only frmWarning and the standard message box form are closed, and only when the form
            // can be handled from the current thread.
            dialogs = new DialogResponder(f => (f is frmWarning || f.GetType().Name == "MessageBoxForm") && !f.InvokeRequired);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
        }

        private Population Family()
        {
            string path = Path.Combine(dir, "family.csv");
            File.WriteAllLines(path, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S;WILD;WILD;M;2000-01-01;2010-01-01", "D;WILD;WILD;F;2000-01-01;2010-01-01",
                "A;S;D;M;2005-01-01;", "B;S;D;F;2005-01-01;", "C;A;B;F;2010-01-01;" });
            Population pop = new Population(path, dir, new DateTime(1990, 1, 1), new DateTime(2020, 1, 1), false);
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, true, false, 1.0);
            pop.ResetIterDates(200, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            // The assertion stops the test here if kinship could not be computed, since every gene
            // diversity checked below is derived from these matrices.
            Assert.True(pop.CalcKinshipMatrices());
            return pop;
        }

        [Fact]
        public void AutoSelectionBanksWhileGeneDiversityRisesAndTheSavedBankCanBeEditedAndReverted()
        {
            Population pop = Family();
            GRBviewModel vm = new GRBviewModel(pop, new List<string>(), dir);
            vm.ChangeSettings(false, 200, false);                  // all living, ranked by GD
            // With NIndAuto at 0 the selection below stops once adding the next candidate would
            // lower gene diversity, so C is left as the only candidate.
            vm.NIndAuto = 0;
            string order = Path.Combine(dir, "order.txt");
            vm.AutoGenerateGRB(order);
            // A (GD 0.5), then B (kinship 0.25: 1 - 1.5/4); C would lower it to 1 - 3.625/9.
            Assert.Equal(new[] { "A", "B" }, vm.GRBIndDisplayList.Select(i => i.ID));
            Assert.Equal(3, File.ReadAllLines(order).Length);
            // GD of {A, B} is 1 minus mean kinship: selfs 0.5 + 0.5 plus A-B 0.25 twice gives 1.5
            // over 4 cells, 0.375, so GD 0.625.
            Assert.Equal(0.625, vm.ResultsGridList.Single(s => s.name == "New GRB").gd, 4);
            Status c = vm.Candidates.Single();
            Assert.Equal("C", c.ID);
            // Adding C: C's self kinship is 0.5(1 + 0.25) = 0.625 and A-C, B-C are each 0.5(0.5 +
            // 0.25) = 0.375, so the sum is 1.5 + 0.625 + 4 × 0.375 = 3.625 over 9 cells.
            Assert.Equal(1 - 3.625 / 9, c.GDincluded, 6);

            vm.GRBName = "Bank";
            // Saving adds the bank to pop.GRBs, tags each member's myGRBs with its name and writes
            // Bank.grb.csv into the folder.
            vm.SaveCurrentGRB();
            Assert.Equal(new[] { "A", "B" }, pop.GRBs.Single().IndividualListGRB.Select(i => i.ID));
            Assert.Contains("Bank", pop.GetIndividual("A").myGRBs);
            Assert.Equal(3, File.ReadAllLines(Path.Combine(dir, "Bank.grb.csv")).Length);   // header and a sample each

            // Passing the saved bank's name opens it for editing; RemoveSelected changes only the
            // displayed list, which RevertToOriginal resets to the saved members.
            GRBviewModel edit = new GRBviewModel(pop, new List<string> { "Bank" }, dir);
            edit.RemoveSelected(new List<string> { "B" });
            Assert.Equal(new[] { "A" }, edit.GRBIndDisplayList.Select(i => i.ID));
            edit.RevertToOriginal();
            Assert.Equal(new[] { "A", "B" }, edit.GRBIndDisplayList.Select(i => i.ID));
        }

        [Fact]
        public void LivingMalesAreTheCandidatesAndOneSonHoldsHalfOfEachFoundersGenome()
        {
            Population pop = Family();
            GRBviewModel vm = new GRBviewModel(pop, new List<string>(), dir);
            Assert.True(vm.MalesOnly);
            // By default only living males are candidates, and A is the only living male in this
            // family.
            Assert.Equal("A", vm.Candidates.Single().ID);
            Assert.Equal(1.0, vm.Candidates.Single().FGSincluded, 6);   // one gene of S and one of D in every drop
            vm.HighlightIndividuals(new List<string> { "A" }, true);
            // HighlightIndividuals appends a statistics row; for A alone, GD is 1 minus his self
            // kinship 0.5.
            GRBStats withA = vm.ResultsGridList.Last();
            Assert.Equal(1, withA.n);
            Assert.Equal(0.5, withA.gd, 4);
        }

        /// <summary>
        /// A pedigree with birth and death dates, enough for life tables of both sexes.
        /// </summary>
        private string Dated()
        {
            // Four wild-born founders in two locations, then one son and one daughter born each
            // year from 2000 to 2017.
            var lines = new List<string> { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE;LOCATION",
                "S1;WILD;WILD;M;1995-01-01;2012-01-01;ZOO1", "D1;WILD;WILD;F;1995-01-01;2013-01-01;ZOO1",
                "S2;WILD;WILD;M;1995-01-01;2014-01-01;ZOO2", "D2;WILD;WILD;F;1995-01-01;2011-01-01;ZOO2" };
            for (int y = 2000; y < 2018; y++)
            {
                string parents = y % 2 == 0 ? "S1;D1" : "S2;D2", where = y % 2 == 0 ? "ZOO1" : "ZOO2";
                // Births before 2008 die at age eight; later births die the next January when the
                // year is divisible by 3 and otherwise stay alive, leaving 14 living (2008, 2010,
                // 2011, 2013, 2014, 2016, 2017, two each).
                string death = y < 2008 ? (y + 8) + "-06-01" : (y % 3 == 0 ? (y + 1) + "-01-01" : "");
                lines.Add("M" + y + ";" + parents + ";M;" + y + "-03-01;" + death + ";" + where);
                lines.Add("F" + y + ";" + parents + ";F;" + y + "-04-01;" + death + ";" + where);
            }
            string path = Path.Combine(dir, "dated.csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void EditedCriteriaRateTheIndicatorAgainAndDefaultPutsThemBack()
        {
            string path = Dated();
            Population pop = new Population(path, dir, new DateTime(1990, 1, 1), new DateTime(2020, 1, 1), false);
            pop.resetGeneticAssumptions(ProbAssumptions.ProbParents, 1.0, false, false, 1.0);
            pop.ResetIterDates(100, new DateTime(2020, 1, 1), new DateTime(1990, 1, 1));
            Assert.True(pop.CalcKinshipMatrices());
            var demog = new Demography.DemographyType(pop, Demography.DemographyType.GetDefaultDemographicAssumptions(), Demography.DemoEnums.MoveSource.Primary, path, path, "", true, false);
            QualityCollection qc = new QualityCollection(demog, pop);
            Quality gd = qc.Qualities.Single(q => q.Criteria.Name == Quality.QualityName.GD);
            Assert.Equal(Rate.RatingType.Orange, gd.Rating.Rating);         // 0.8546 against >= .95/.9/.85

            using (frmDataQualityEdit f = new frmDataQualityEdit(demog, qc, gd))
            {
                f.Show();
                List<TextBox> boxes = f.Controls.OfType<TextBox>().ToList();  // points, break, points, ..., points
                boxes[3].Text = "0.80";                                        // descending breaks are required
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                // Breaks 0.95, 0.80, 0.85 are not descending, so OK refuses the edit and
                // UpdateData stays false.
                Assert.False(f.UpdateData);
                boxes[1].Text = "0.86";
                boxes[3].Text = "0.85";
                boxes[5].Text = "0.8";
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                // With breaks 0.86, 0.85, 0.8, GD 0.8546 misses 0.86 but meets 0.85, so it falls
                // in the second band instead of the third.
                Assert.True(f.UpdateData);
            }
            Assert.Equal(Rate.RatingType.Yellow, gd.Rating.Rating);
            Assert.Equal(new[] { 0.86, 0.85, 0.8 }, gd.Criteria.Breaks);

            using (frmDataQualityEdit f = new frmDataQualityEdit(demog, qc, gd))
            {
                f.Show();
                // Default restores the original breaks, so the same GD 0.8546 is rated Orange
                // again.
                f.Controls.OfType<Button>().First(b => b.Text == "Default").PerformClick();
            }
            Assert.Equal(Rate.RatingType.Orange, gd.Rating.Rating);
        }

        [Fact]
        public void TickingABankOnTheGRBTabMakesItActiveAndFillsItsStatistics()
        {
            PMxProject p = new PMxProject("dated", "", Dated(), TestStrings.English());
            try
            {
                p.GenAnalysisDate = new DateTime(2020, 1, 1);
                p.GenIterations = 100;
                p.Initialize();
                GRBviewModel vm = new GRBviewModel(p.GenPopulation, new List<string>(), p.WorkingFolder);
                // A bank holding only M2017, so its statistics row must show n 1.
                vm.AcceptSelections(new List<string> { "M2017" });
                vm.GRBName = "Bank";
                vm.SaveCurrentGRB();
                var main = new frmMain(p);
                BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
                // The menu handler is private, so reflection runs it to build the GRB tab and its
                // bank list.
                typeof(frmMain).GetMethod("enableGRBTabToolStripMenuItem_Click", priv).Invoke(main, new object[] { null, EventArgs.Empty });
                var banks = (CheckedListBox)typeof(frmMain).GetField("checkedLByourGRBs", priv).GetValue(main);
                var stats = (DataGridView)typeof(frmMain).GetField("dataGridViewDetailedStats", priv).GetValue(main);

                // Ticking the first bank makes it the population's active bank and refills the
                // grid with Population, Available and bank rows; unticking clears ActiveGRB.
                banks.SetItemChecked(0, true);
                Assert.Same(p.GenPopulation.GRBs.Single(), p.GenPopulation.ActiveGRB);
                var rows = ((IEnumerable<GRBStats>)stats.DataSource).ToList();
                Assert.Equal(new[] { "Population", "Available", "Bank" }, rows.Select(r => r.name));
                Assert.Equal(1, rows[2].n);
                banks.SetItemChecked(0, false);
                Assert.Null(p.GenPopulation.ActiveGRB);
            }
            finally
            {
                Directory.Delete(p.WorkingFolder, true);
            }
        }

        [Fact]
        public void SufficientlyBankedCountsTheIndividualsByTheDosesOfTheirSamples()
        {
            PMxProject p = new PMxProject("dated", "", Dated(), TestStrings.English());
            try
            {
                p.GenAnalysisDate = new DateTime(2020, 1, 1);
                p.GenIterations = 100;
                p.Initialize();
                // The bank file is written directly with 12, 8 and 3 doses, so against the
                // threshold of 5 two of the three samples qualify.
                File.WriteAllLines(Path.Combine(p.WorkingFolder, "Bank.grb.csv"), new[] { "ID,SampleID,Doses", "M2017,a,12", "F2016,b,8", "M2014,c,3" });
                var main = new frmMain(p);
                BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(frmMain).GetMethod("enableGRBTabToolStripMenuItem_Click", priv).Invoke(main, new object[] { null, EventArgs.Empty });
                ((CheckedListBox)typeof(frmMain).GetField("checkedLByourGRBs", priv).GetValue(main)).SetItemChecked(0, true);
                ((TextBox)typeof(frmMain).GetField("txtSuffBanked", priv).GetValue(main)).Text = "5";
                typeof(frmMain).GetMethod("btnSuffBankedCalc_Click", priv).Invoke(main, new object[] { null, EventArgs.Empty });
                // The result is shown in a message box, which the responder closes and whose text
                // it keeps.
                Assert.Contains("2 of 3 individuals are sufficiently banked.", dialogs.Shown.Last());
            }
            finally
            {
                Directory.Delete(p.WorkingFolder, true);
            }
        }

        [Fact]
        public void VortexExportWritesTheProjectAndItsStudbook()
        {
            PMxProject p = new PMxProject("dated", "", Dated(), TestStrings.English());
            try
            {
                p.GenAnalysisDate = new DateTime(2020, 1, 1);
                p.GenIterations = 100;
                p.Initialize();
                Assert.NotNull(p.Demog);
                // ProjectFolder is static; pointing it at the test folder puts the Vortex output
                // under dir/Vortex.
                PMxProject.ProjectFolder = dir;
                VortexProject vortex = new VortexProject(p);
                Assert.True(vortex.createVortexXML());
                string xml = File.ReadAllText(Path.Combine(dir, "Vortex", "dated.xml"));
                Assert.Contains("<nscenes>2</nscenes>", xml);
                // One studbook line per animal after the header; the 14 living are in the managed population 1.
                string[] stud = File.ReadAllLines(Path.Combine(dir, "Vortex", "dated.vxt")).Where(l => l.Trim() != "").ToArray();
                // 4 founders plus 36 animals born 2000 to 2017 give 40 studbook lines after the
                // header.
                Assert.Equal(40, stud.Length - 1);
                // The eighth field holds the population; only the 14 living animals are expected
                // in population 1.
                Assert.Equal(14, stud.Skip(1).Count(l => l.Split(';')[7].Trim() == "1"));
            }
            finally
            {
                Directory.Delete(p.WorkingFolder, true);
            }
        }
    }
}
