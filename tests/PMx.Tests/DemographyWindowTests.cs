/*
 * Drives the demography window and its dialogs by calling their private handlers, then checks the
 * project's demography results that those handlers change. Each test writes its input files into a
 * fresh temporary folder and builds a project through Opened. It then reads and sets private
 * controls and invokes handlers through the Get and Call reflection helpers. Modal dialogs and
 * warnings are handled by a DialogResponder made in the constructor, whose Answers map a form's
 * type name to the action run on it. Dispose stops the responder and deletes both the test folder
 * and the project's working folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Demography;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// The demography window of a project made from a small studbook the test writes: four
    /// wild-born founders from 2001 (male 3 and female 4 die), male 1 siring the young of females
    /// 2 and 4 born from 2003 to 2009, analysed on 1 Jan 2011. Private handlers are called directly; modal dialogs and warnings are answered by a
    /// timer.
    /// </summary>
    public class DemographyWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own folder. The "N"
        /// format gives 32 hex digits with no hyphens, which keeps the folder name a single path
        /// segment.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxdemwin" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Answers, used later, is keyed by a form's type name. A test adds an entry before the
        /// call that opens that dialog, and the entry stays in place until Dispose.
        /// </summary>
        private readonly DialogResponder dialogs;
        /// <summary>
        /// Set by Opened or by the wizard test, so that Dispose can also remove the working folder
        /// the project creates.
        /// </summary>
        private PMxProject project;

        /// <summary>
        /// Runs once for every test, before any window exists, so the responder is already watching
        /// when the first modal form appears.
        /// </summary>
        public DemographyWindowTests()
        {
            Directory.CreateDirectory(dir);
            // Its return value is dropped here; Opened and the wizard test call it again for the
            // value they pass on.
            TestStrings.English();
            // The main window's language list reports the strings workbook that the test
            // library removes again; that message box is closed too.
            dialogs = new DialogResponder(f => f.Visible && (f is frmWarning || f.GetType().Name == "MessageBoxForm"));
        }

        /// <summary>
        /// Disposes the responder first so that no timer tick reaches a form while the folders are
        /// being removed. Deleting dir recursively also removes the studbook and census files the
        /// test wrote.
        /// </summary>
        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
            // A test that never built a project leaves this null. The Exists check avoids a
            // DirectoryNotFoundException when no working folder was created.
            if (project != null && Directory.Exists(project.WorkingFolder)) Directory.Delete(project.WorkingFolder, true);
        }

        /// <summary>
        /// Looks only at fields declared on the object's runtime type, not at private fields of its
        /// base classes. A misspelt name makes GetField return null and fails with a
        /// NullReferenceException rather than a clear message.
        /// </summary>
        private static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Handlers are called as Call(w, name, null, EventArgs.Empty), so sender is null. An
        /// overloaded method name throws AmbiguousMatchException, and an exception inside the
        /// handler arrives wrapped in a TargetInvocationException.
        /// </summary>
        private static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>The studbook the summary above describes, written to the test folder.</summary>
        private string Studbook()
        {
            // Records are separated by semicolons. WILD parents mark founders, and an empty last
            // field means the animal is alive.
            var lines = new List<string> { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "1;WILD;WILD;M;2001-01-01;", "2;WILD;WILD;F;2001-01-01;", "3;WILD;WILD;M;2001-01-01;2006-05-01", "4;WILD;WILD;F;2001-01-01;2008-03-01" };
            // Offspring ids continue after the four founders, so the first young is 5.
            int id = 5;
            // Female 2 breeds every year from 2003 to 2009, and female 4 only until 2007, before
            // her 2008 death. That gives 7 + 5 = 12 young with ids 5 to 16. Even years give males
            // and odd years give females. Years divisible by 3 (2003, 2006, 2009) die on 1 Sep, so
            // young 5, 6, 11, 12 and 16 die. Nine animals are left alive: 1, 2, 7 to 10 and 13 to
            // 15.
            for (int y = 2003; y <= 2009; y++)
                foreach (string dam in new[] { "2", "4" })
                    if (dam == "2" || y < 2008)
                        lines.Add((id++) + ";1;" + dam + ";" + (y % 2 == 0 ? "M" : "F") + ";" + y + "-04-01;" + (y % 3 == 0 ? y + "-09-01" : ""));
            string ped = Path.Combine(dir, "studbook.csv");
            File.WriteAllLines(ped, lines);
            return ped;
        }

        /// <summary>A census in the SPARKS 1.5.6 layout (three heading lines, then a label and the
        /// year, total, males, females, unknown, a skipped column, wild, captive, unknown origin and
        /// institutions) for 2000-2010, the total rising by one a year from 4.</summary>
        private string CensusFile(string name)
        {
            // The third heading names the columns that each data row fills in order.
            var lines = new List<string> { "CENSUS", "Studbook census", "  Year Total Male Female Unk x Wild Captive Unk Inst" };
            // Each year row is consistent with itself. For 2005 the total is 9, made up of 2 males
            // and 7 females by sex, or 4 wild and 5 captive by origin, with one institution.
            // Totals run from 4 in 2000 up to 14 in 2010.
            for (int y = 2000; y <= 2010; y++)
                lines.Add("C " + y + " " + (y - 1996) + " 2 " + (y - 1998) + " 0 0 4 " + (y - 2000) + " 0 1");
            string file = Path.Combine(dir, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>The window as the main window opens it, with the main window knowing it.</summary>
        private frmDemography Opened(string studbook = null, Action<PMxProject> setUp = null)
        {
            // With no path given, a fresh default studbook is written, and this project replaces
            // any earlier one in the field that Dispose cleans up.
            project = new PMxProject("studbook", "", studbook ?? Studbook(), TestStrings.English());
            // Fixes the analysis date so that ages and the living count do not depend on the day
            // the test runs.
            project.GenAnalysisDate = new DateTime(2011, 1, 1);
            // Keeps the iteration count small for the stochastic tests.
            project.GenIterations = 100;
            // Runs before the studbook is read and the project initialised, so settings such as
            // stage files are already in place when those steps use them.
            setUp?.Invoke(project);
            project.ReadPedFileCreatePop();
            project.Initialize();
            var main = new frmMain(project);
            var window = new frmDemography(project, main);
            // The main window keeps its demography window in a private field. Setting that field
            // lets code that goes through the main window find this instance.
            typeof(frmMain).GetField("m_frmDemog", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, window);
            return window;
        }

        [Fact]
        public void OpensWithTabsFilledFromTheStudbookAndAppliesNewSettings()
        {
            frmDemography w = Opened();
            var demog = project.Demog;
            int living = project.GenPopulation.IndividualListDemActive.Count;
            // Cell [1,1] of the overview grid shows the living count, which is nine for the
            // default studbook.
            Assert.Equal(living.ToString(), Convert.ToString(((C1FlexGrid)Get(w, "fgOverview"))[1, 1]));
            var projection = (C1FlexGrid)Get(w, "fgTotalProject");
            // Two rows beyond the projected years: for 20 years, 22 rows.
            Assert.Equal(demog.DemoAssumptions.ProjectNUnits + 2, projection.Rows.Count);
            Assert.Equal(demog.TotalProjection[0].NTotal.ToString("0.0"), projection[1, 1]);
            Assert.Equal("20", ((TextBox)Get(w, "txtYearsProject")).Text);

            ((TextBox)Get(w, "txtYearsProject")).Text = "10";
            // Applying the settings builds a new demography object rather than updating the old
            // one. The projection grid is the same control as before and only gets new rows, 10 +
            // 2 = 12.
            Call(w, "btnSettingsOK_Click", null, EventArgs.Empty);
            Assert.NotSame(demog, project.Demog);
            Assert.Equal(10, project.Demog.DemoAssumptions.ProjectNUnits);
            Assert.Equal(12, projection.Rows.Count);
        }

        [Fact]
        public void EachSexsLifeTableStatsShowThatSexsProjectedN()
        {
            frmDemography w = Opened();
            // The sex labels are only told apart if the two sexes project different N values.
            Assert.NotEqual(project.Demog.Male_NMaxTimeSteps.ToString("0"), project.Demog.Female_NMaxTimeSteps.ToString("0"));
            // The stats label separates items with ';', so an exact item match checks the value's
            // spacing as well.
            Assert.Contains(" N20 = " + project.Demog.Male_NMaxTimeSteps.ToString("0"), ((Label)Get(w, "lblLTMaleStatsModel")).Text.Split(';'));
            Assert.Contains(" N20 = " + project.Demog.Female_NMaxTimeSteps.ToString("0"), ((Label)Get(w, "lblLTFemaleStatsModel")).Text.Split(';'));
            // and the male generic-stage line
            var pop = project.GenPopulation;
            // A two-stage setup: the juvenile stays with 0.2 and matures with 0.5, the adult
            // survives with 0.9, and only adults breed, with 0.4.
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "st.csv"), new[] { "Juvenile", "Adult" });
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "tr.csv"), new[] { "0.2,0", "0.5,0.9" });
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "mx.csv"), new[] { "0,0.4", "0,0" });
            // The same transition and fecundity files are listed twice, once for each sex.
            pop.StageFileNames = new List<string> { "st.csv", "tr.csv", "mx.csv", "tr.csv", "mx.csv" };
            // The container is built for males with a continuous birth flow. The label must show
            // the male N20 from the life-table projection, not a stage projection.
            Call(w, "WriteGenericStageStatsToLabel", new GenericStageContainer(null, pop, SexCode.Male, 1, AgeClassUnitType.years, DemoEnums.BirthFlowType.Continuous));
            Assert.Contains(" N20 = " + project.Demog.Male_NMaxTimeSteps.ToString("0"), ((Label)Get(w, "lblMaleGenericStagesStats")).Text.Split(';'));
        }

        [Fact]
        public void EditedReproPlanFollowsAShorterProjection()
        {
            frmDemography w = Opened();
            ((TextBox)Get(w, "txtReproNTarget")).Text = "20";
            // The Leave handler stores the target in the plan. Without it the typed 20 would not
            // be kept across the rebuild.
            Call(w, "txtReproNTarget_Leave", null, EventArgs.Empty);
            ((TextBox)Get(w, "txtYearsProject")).Text = "10";
            Call(w, "btnSettingsOK_Click", null, EventArgs.Empty);
            ReproductivePlan plan = project.Demog.ReproPlan;
            Assert.Equal(20, plan.NTarget);
            // The plan holds one birth count for each year 0 to 10 (11 in all). The grid adds one
            // heading row, giving 12.
            Assert.Equal(11, plan.UseTheseTotalBirths.Length);
            Assert.Equal(12, ((C1FlexGrid)Get(w, "fgReproPlanBirths")).Rows.Count);
        }

        [Fact]
        public void GenericStageReproPlanFollowsAChangedProjection()
        {
            string ped = Path.Combine(dir, "staged.csv");
            // No dates are given; each animal's stage comes from the STAGE column, which names
            // stages from st.csv.
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;STAGE", "S;WILD;WILD;M;Adult", "D;WILD;WILD;F;Adult", "A;S;D;M;Juvenile" });
            using (new DialogResponder(f => f.Visible && f is frmRichTextBox))   // "Projection Matrix has been modified"
            {
                frmDemography w = Opened(ped, p =>
                {
                    File.WriteAllLines(Path.Combine(p.WorkingFolder, "st.csv"), new[] { "Juvenile", "Adult" });
                    File.WriteAllLines(Path.Combine(p.WorkingFolder, "tr.csv"), new[] { "0.2,0", "0.5,0.9" });
                    File.WriteAllLines(Path.Combine(p.WorkingFolder, "mx.csv"), new[] { "0,0.4", "0,0" });
                    // Turns on generic stages before the studbook is read, so the animals' stages
                    // are matched against the stage description.
                    p.GenericStages = true;
                    p.StageDescriptionFile = "st.csv";
                    p.MStageTransitionsFile = p.FStageTransitionsFile = "tr.csv";
                    p.MStageFecundityFile = p.FStageFecundityFile = "mx.csv";
                });
                // saved with 20 years, read under 10, then saved with 10 and read under 30
                foreach (string years in new[] { "10", "30" })
                {
                    ((TextBox)Get(w, "txtReproNTarget")).Text = "20";
                    // The target is entered again on each pass, and must survive each rebuild, the
                    // one that shortens the projection and the one that lengthens it.
                    Call(w, "txtReproNTarget_Leave", null, EventArgs.Empty);
                    ((TextBox)Get(w, "txtYearsProject")).Text = years;
                    Call(w, "btnSettingsOK_Click", null, EventArgs.Empty);
                    ReproductivePlan plan = project.Demog.ReproPlan;
                    Assert.Equal(20, plan.NTarget);
                    // One stage-birth entry for each year 0 to N: 11 for 10 years, 31 for 30.
                    Assert.Equal(int.Parse(years) + 1, plan.UseTheseTotalStageBirths.Count);
                }
            }
        }

        [Fact]
        public void FractionalReproDurationIsRefusedAsBadData()
        {
            frmDemography w = Opened();
            int before = project.Demog.ReproPlan.DurationOfChange;
            ((TextBox)Get(w, "txtReproDuration")).Text = "2.5";
            // Any warning the refusal shows is closed by the responder made in the constructor.
            // The plan keeps its earlier whole-number duration.
            Call(w, "txtReproDuration_Leave", null, EventArgs.Empty);
            Assert.Equal(before, project.Demog.ReproPlan.DurationOfChange);
        }

        [Fact]
        public void EnteredBirthsAreThePlansBirthsAndDriveTheProjection()
        {
            frmDemography w = Opened();
            ((CheckBox)Get(w, "cbReproPlanningApplyToProjections")).Checked = true;
            // the overall statistics end with the applied plan's last projected N
            Assert.EndsWith("; N20 = " + project.Demog.Total_NMaxTimeSteps.ToString("0"), ((Label)Get(w, "lblOverallStats")).Text);
            // Once the checkbox applies the plan, the total projection at year 20 must agree with
            // the plan's own N to 6 decimal places.
            Assert.Equal(project.Demog.ReproPlan.NProjected[20], project.Demog.TotalProjection[20].NTotal, 6);
            ((RadioButton)Get(w, "rbReproPlanEnterBirths")).Checked = true;
            ((TextBox)Get(w, "txtReproPlanningBirthPerYear")).Text = "4";
            // Entering births replaces a plan derived from the target with a fixed 4 births in
            // every year.
            Call(w, "btnReproPlanningManualGo_Click", null, EventArgs.Empty);
            ReproductivePlan plan = project.Demog.ReproPlan;
            var grid = (C1FlexGrid)Get(w, "fgReproPlanBirths");
            Assert.Equal("4.0", grid[1, 1]);
            // The second column divides the births by litter size × litters per year × success
            // probability. For example, 2, 1 and 0.5 give 4 / 1 = 4.0.
            Assert.Equal((4 / (plan.LitterSize * plan.LittersPerYear * plan.ProbSuccess)).ToString("0.0"), grid[1, 2]);
            // each year's births enter the next year's class 0
            Assert.Equal(4.0, project.Demog.TotalProjection[1].Births, 6);
            // The same 4 births appear in every year, from the first through to the twentieth.
            Assert.Equal(4.0, project.Demog.TotalProjection[20].Births, 6);
        }

        [Fact]
        public void StatusQuoFemaleMxTakesTheFemaleShareOfTheBirths()
        {
            frmDemography w = Opened();
            ((RadioButton)Get(w, "rbReproPlanUseStatusQuo")).Checked = true;
            ReproductivePlan plan = project.Demog.ReproPlan;
            // With the default male share, females take half of the births, so the greatest mx is
            // measured here as the half share.
            double half = plan.StatusQuoMx.Max();
            Assert.True(half > 0);
            ((TextBox)Get(w, "txtReproMales")).Text = "0.25";
            Call(w, "txtReproMales_Leave", null, EventArgs.Empty);
            Call(w, "btnReproPlanStatusQuoGo_Click", null, EventArgs.Empty);
            // A male share of 0.25 leaves females 0.75 of the births, and 0.75 / 0.5 = 1.5 times
            // the earlier greatest mx.
            Assert.Equal(1.5 * half, plan.StatusQuoMx.Max(), 6);
        }

        [Fact]
        public void RebuiltDemographyProjectsWithTheAppliedPlan()
        {
            frmDemography w = Opened();
            ((TextBox)Get(w, "txtReproNTarget")).Text = "20";
            Call(w, "txtReproNTarget_Leave", null, EventArgs.Empty);
            ((CheckBox)Get(w, "cbReproPlanningApplyToProjections")).Checked = true;
            ((TextBox)Get(w, "txtYearsProject")).Text = "10";
            // Rebuilding must carry both the target and the apply-to-projections setting into the
            // new demography object.
            Call(w, "btnSettingsOK_Click", null, EventArgs.Empty);
            ReproductivePlan plan = project.Demog.ReproPlan;
            // The births the plan gives for its first year (index 0) must appear as the births of
            // projection year 1.
            Assert.Equal(plan.UseTheseTotalBirths[0], project.Demog.TotalProjection[1].Births, 6);
            Assert.Equal(plan.NProjected[10], project.Demog.TotalProjection[10].NTotal, 6);
        }

        [Theory]
        [InlineData("F")]
        [InlineData("M")]
        public void OneSexProjectOpensTheWindowWithThatSexsAgeStructure(string sex)
        {
            // eight animals of one sex, the other parent unknown: six living
            string ped = Path.Combine(dir, "onesex.csv");
            // Fields are id, first parent, birth and death. Founders get WILD for both parents.
            // Each other animal's parent takes the dam column for females or the sire column for
            // males, and the other parent is UNK, so every animal has the one sex. Animals 2 and 4
            // die, leaving six alive.
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE" }.Concat(new[] { "1;WILD;2001-01-01;", "2;WILD;2001-01-01;2007-06-01",
                "3;1;2004-04-01;", "4;1;2006-04-01;2008-09-01", "5;2;2005-04-01;", "6;3;2008-04-01;", "7;5;2009-04-01;", "8;1;2010-04-01;" }
                .Select(r => r.Split(';'))
                .Select(f => f[0] + ";" + (f[1] == "WILD" ? "WILD;WILD" : sex == "F" ? "UNK;" + f[1] : f[1] + ";UNK") + ";" + sex + ";" + f[2] + ";" + f[3])));
            frmDemography w = Opened(ped);
            // With only one sex in the studbook, the other sex's life table must be absent while
            // the window still opens.
            Assert.False(sex == "F" ? project.Demog.IsMaleLifeTable : project.Demog.IsFemaleLifeTable);
            var grid = (C1FlexGrid)Get(w, "fgAgeDist");
            // Actual counts sit in column 1 for males and 3 for females, and the stable structure
            // sits just to the right of each.
            int actual = sex == "F" ? 3 : 1;
            List<double> stable = sex == "F" ? project.Demog.AgeStructure.FemalesStable : project.Demog.AgeStructure.MalesStable;
            // six living in the actual column; the stable column ends with class 0 in the last row
            Assert.Equal(6.0, Enumerable.Range(2, grid.Rows.Count - 2).Sum(r => Convert.ToDouble(grid[r, actual])));
            // Age classes run downward to class 0, so the bottom row holds stable[0].
            Assert.Equal(stable[0].ToString("0.0"), grid[grid.Rows.Count - 1, actual + 1]);
        }

        [Fact]
        public void CensusChosenInTheNewProjectWizardIsRead()
        {
            string census = CensusFile("census.txt");
            var wizard = new frmNewProject(TestStrings.English());
            ((TextBox)Get(wizard, "txtPrimaryFile")).Text = Studbook();
            // Fills in the wizard's second page once it appears modally. Its OK handler then
            // finishes the project while btnNext_Click is still waiting.
            dialogs.Answers[nameof(frmNewProject2Xceptional)] = f =>
            {
                ((TextBox)Get(f, "txtCensus1")).Text = census;
                Call(f, "btnOK_Click", null, EventArgs.Empty);
            };
            Call(wizard, "btnNext_Click", null, EventArgs.Empty);
            project = wizard.Project;
            // Only the file name is stored, even though the full temporary path was entered.
            Assert.Equal("census.txt", project.Census1File);
            Census read = project.Demog.CensusData;
            Assert.Equal(DemoEnums.CensusType.SPARKS_156, read.CensusType);
            // Year and total columns come straight from the census rows: 2000 to 2010 and totals 4
            // to 14.
            Assert.Equal(Enumerable.Range(2000, 11).Select(y => (double)y), read.Year);
            Assert.Equal(Enumerable.Range(4, 11).Select(n => (double)n), read.NTotal);
        }

        [Fact]
        public void CensusImportKeepsTheBareFileName()
        {
            frmDemography w = Opened();
            string census = CensusFile("imported.csv");
            // Mono's open-file dialog: the file name typed into its name box, then Open
            dialogs.Answers["DialogForm"] = f =>
            {
                // Matches only the exact ComboBox type with empty text, which skips derived combo
                // boxes such as the dialog's folder or filter lists.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = census;
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            Call(w, "btnCensusImport_Click", null, EventArgs.Empty);
            // The bare name is stored, and the file is expected to exist under the working folder.
            Assert.Equal("imported.csv", project.Census1File);
            Assert.True(File.Exists(Path.Combine(project.WorkingFolder, "imported.csv")));
            Assert.True(project.Demog.IsCensus);
        }

        [Fact]
        public void AvailabilityGoFillsTheRemovalsAndLowersTheProjection()
        {
            frmDemography w = Opened();
            var demog = project.Demog;
            double before = demog.TotalProjection[1].NTotal;
            var proportions = (C1FlexGrid)Get(w, "fgAvailableProportion");
            // Rows are age + 1 and columns 1 and 2 are males and females. Setting a proportion of
            // 1 makes every animal of that class available.
            proportions[6, 1] = "1";   // males of age 5 after the first year (born 2006)
            proportions[7, 2] = "1";   // females of age 6 (born 2005)
            ((TextBox)Get(w, "txtAvailableKeepPopAtSize")).Text = "6";
            // Holding the population at 6 gives the plan removals to make in the first interval.
            Call(w, "btnAvailableGo_Click", null, EventArgs.Empty);
            // held at 6, all of them are available in the first interval: 1.5 males (after the
            // projected deaths) and 2 females, and N at year 1 falls by as many
            Availability plan = demog.AvailabilityPlan;
            Assert.Equal(1.5, plan.MalesRemoved[0][5], 6);
            Assert.Equal(2.0, plan.FemalesRemoved[0][6], 6);
            // The projected N at year 1 falls by exactly the 1.5 + 2 = 3.5 animals removed.
            Assert.Equal(before - 3.5, demog.TotalProjection[1].NTotal, 6);
        }

        [Fact]
        public void StochasticStatusFollowsRunsChangesAndTheDeterministicButton()
        {
            frmDemography w = Opened();
            var status = (Label)Get(w, "lblStochasticRunsStatus");
            var chart = (C1.Win.C1Chart.C1Chart)Get(w, "chartTotalProject");
            // false runs the stochastic projections without opening the animated plot window,
            // which the next test opens with true.
            Call(w, "RunAndPlotStochasticProjections", false);
            Assert.True(project.Demog.HasStochasticRun);
            Assert.Equal("Up-to-date", status.Text);
            Assert.Equal(4, chart.ChartGroups.Group0.ChartData.SeriesList.Count);   // upper, mean, lower, deterministic
            // Called directly here, the way a settings change would mark the run as outdated.
            Call(w, "StochasticOutdated");
            Assert.Equal("Outdated (click to update)", status.Text);
            // Going back to deterministic clears the run status and retitles the chart.
            Call(w, "btnTotalRunDeterministic_Click", null, EventArgs.Empty);
            Assert.Equal("Not run (click to run)", status.Text);
            Assert.Equal("Total Deterministic Projections", chart.Header.Text);
        }

        [Fact]
        public void StochasticPlotEndsWithTheRunsAndTheMeanAndCIs()
        {
            frmDemography w = Opened();
            Call(w, "RunAndPlotStochasticProjections", true);
            // Single fails if an earlier plot window was left open, which is why this one is
            // closed at the end.
            var plot = Application.OpenForms.OfType<frmPlotStochasticProjections>().Single();
            // the animation, one run a tick, until it ends and enables the rerun button
            while (!((Button)Get(plot, "btnReRunStochSim")).Enabled) Call(plot, "writeData");
            var chart = (C1.Win.C1Chart.C1Chart)Get(plot, "chartStochasticProjections");
            // Three series are added after the runs' series: the mean and the two confidence
            // bounds.
            Assert.Equal(project.Demog.ProjectionsSummary.yData.Count + 3, chart.ChartGroups.Group0.ChartData.SeriesList.Count);
            plot.Close();
        }

        [Fact]
        public void AddRemovePlanIsAddedOnlyWithValidEntries()
        {
            Opened();
            var demog = project.Demog;
            var plan = new AddRemoveType(demog);
            var dialog = new frmAddRemovePlan(project, plan, demog);
            // The dialog is used without being shown, so its controls are reached through its
            // Controls collection.
            var grid = dialog.Controls.OfType<DataGridView>().Single();
            var texts = dialog.Controls.OfType<TextBox>().ToList();   // name, start, stop, interval
            // Row 2, column 1 is the male entry for class 2, which the plan later holds as
            // Males[2] = 3.0.
            grid.Rows[2].Cells[1].Value = "3";
            texts[2].Text = "5";
            texts[1].Text = "6";   // stop before start: refused
            // A start of 6 with a stop of 5 fails validation, so no plan is added and the dialog
            // stays open.
            Call(dialog, "btnOK_Click", null, EventArgs.Empty);
            Assert.Empty(demog.AddRemovePlans.Plans);
            texts[1].Text = "2";
            Call(dialog, "btnOK_Click", null, EventArgs.Empty);
            // The instance passed in is the one added; it is not copied. Accepting it also clears
            // IsNewPlan and sets the dialog result to OK.
            Assert.Same(plan, demog.AddRemovePlans.Plans.Single());
            Assert.False(plan.IsNewPlan);
            Assert.Equal(new[] { 2, 5 }, new[] { plan.StartTime, plan.StopTime });
            Assert.Equal(3.0, plan.Males[2]);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }

        [Fact]
        public void DeleteAllLeavesNoPlanShownInThePlansGrid()
        {
            frmDemography w = Opened();
            var plan = new AddRemoveType(project.Demog) { Name = "plan", Active = true };
            project.Demog.AddRemovePlans.AddPlan(plan);
            // Refreshes every tab so the plans grid lists the newly added plan.
            w.SetAllTabs();
            var grid = (C1FlexGrid)Get(w, "fgAddRemovePlans");
            Assert.Equal("plan", grid[1, 0]);
            Call(w, "btnAddRemoveDeleteAll_Click", null, EventArgs.Empty);
            Assert.Empty(project.Demog.AddRemovePlans.Plans);
            // Deleting every plan leaves row 1 hidden with its cells emptied, rather than showing
            // the old plan.
            Assert.Null(grid[1, 7]);
            Assert.False(grid.Rows[1].Visible);
        }

        [Fact]
        public void SeventhPlanIsListedInThePlansGrid()
        {
            frmDemography w = Opened();
            // Seven plans need grid rows 1 to 7 beneath the heading row.
            for (int k = 1; k <= 7; k++) project.Demog.AddRemovePlans.AddPlan(new AddRemoveType(project.Demog) { Name = "plan" + k });
            Call(w, "btnAddRemoveEnableALL_Click", null, EventArgs.Empty);
            var grid = (C1FlexGrid)Get(w, "fgAddRemovePlans");
            Assert.Equal("plan7", grid[7, 0]);
            Assert.True(grid.Rows[7].Visible);
        }

        [Fact]
        public void StageMatrixEditIsWrittenIntoTheStagesAndRecorded()
        {
            Opened();
            var pop = project.GenPopulation;
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "st.csv"), new[] { "Juvenile", "Adult" });
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "tr.csv"), new[] { "0.2,0", "0.5,0.9" });
            File.WriteAllLines(Path.Combine(pop.WorkingFolder, "mx.csv"), new[] { "0,0.4", "0,0" });
            pop.StageFileNames = new List<string> { "st.csv", "tr.csv", "mx.csv", "tr.csv", "mx.csv" };
            var stages = new GenericStageContainer(null, pop, SexCode.Male, 1, AgeClassUnitType.years, DemoEnums.BirthFlowType.Continuous);
            dialogs.Answers[nameof(frmEditStageMatrix)] = f =>
            {
                // Row 1, column 0 is the juvenile-to-adult value read from tr.csv as 0.5. It is
                // stored under stage 0 as TransitionList[1].
                f.Controls.OfType<DataGridView>().Single().Rows[1].Cells[0].Value = "0.6";   // juvenile to adult
                Call(f, "btnOK_Click", null, EventArgs.Empty);
            };
            // The constructor shows the dialog modally, and the answer above edits it and presses
            // OK before the constructor returns.
            new frmEditStageMatrix("Edit Matrix", project, stages, DemoEnums.StageMatrix.Transition);
            Assert.Equal(0.6, stages.StagesList[0].TransitionList[1]);
            var change = stages.StagesList[0].Changes.Single();
            Assert.Equal(DemoEnums.VariableModified.Transition, change.variable);
            // The change records the old value, 0.5, only on the stage edited; the adult stage
            // records no change.
            Assert.Equal(0.5, change.from);
            Assert.Empty(stages.StagesList[1].Changes);
        }

        [Fact]
        public void DialogsHandBackWhatTheyCollected()
        {
            Opened();
            // the seasonality filter comes back edited, the one passed in unchanged
            SeasonalityFilter original = project.Demog.SeasonalityA.FilterUsed;
            var season = new frmSeasonalEdit(project.Demog, original);
            // Choosing the radio button copies the filter. The dialog returns its own filter and
            // leaves the one passed in set to Births.
            season.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<RadioButton>()).Last().Checked = true;   // deaths
            Call(season, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(SeasonalityFilter.Events.Deaths, season.Filter.Event);
            Assert.Equal(SeasonalityFilter.Events.Births, original.Event);

            // the message is kept for the report only when the action button closes the window
            var notice = new frmRichTextBox("title", "details", "Save Details to Report");
            // RTBReport is static, so its text is shared by every instance of the window.
            Assert.Equal("", frmRichTextBox.RTBReport.Text);
            Call(notice, "btnAction_Click", null, EventArgs.Empty);
            Assert.Equal("details", frmRichTextBox.RTBReport.Text);
            // A window whose action button is not a save button clears the shared report text as
            // soon as it is built, before any click.
            new frmRichTextBox("title", "other", "See Details");
            Assert.Equal("", frmRichTextBox.RTBReport.Text);
        }
    }
}
