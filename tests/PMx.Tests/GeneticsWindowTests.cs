/*
 * Each test builds a fresh genetics window through Opened, which writes a studbook CSV into a
 * unique temp folder, makes a project from it and keeps it in project so Dispose can remove its
 * working folder. The window and its dialogs are driven through Get and Call, which reach private
 * fields and handlers by reflection. Grids are searched through the Individual object held in each
 * row's last column. Dialog answers go through the shared responder, and tests add their own
 * answers per form name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// The genetics window of a project made from a small studbook the test writes: wild-born S x D
    /// and T x E, their full-sib sons A and C and daughters B and G, and K, the daughter of A x G;
    /// all but S, D, T and E are alive. Private handlers are called directly; message boxes and
    /// warnings are answered by a timer.
    /// </summary>
    public class GeneticsWindowTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance, so runs never share files; Dispose deletes it with
        /// everything written into it, including a saved project file.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxgenwin" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;
        /// <summary>
        /// Set by Opened; Dispose deletes its working folder only if that folder exists, so a test
        /// that never opened a window or whose folder is gone does not throw.
        /// </summary>
        private PMxProject project;

        public GeneticsWindowTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            // Only visible warnings and forms whose type name contains MessageBox are answered
            // with OK; the genetics window, the main window and other dialogs are left open unless
            // a test adds an answer for them.
            dialogs = new DialogResponder(f => f.Visible && (f is frmWarning || f.GetType().Name.Contains("MessageBox")), ok: true);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
            if (project != null && Directory.Exists(project.WorkingFolder)) Directory.Delete(project.WorkingFolder, true);
        }

        /// <summary>
        /// GetField returns null for a name that no longer exists, so a renamed field shows up as a
        /// NullReferenceException here rather than a clear failure.
        /// </summary>
        private static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Exceptions thrown inside the handler arrive wrapped in a TargetInvocationException; an
        /// overloaded method name makes GetMethod throw.
        /// </summary>
        private static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>
        /// The analysis date falls after every death in the file, so S, D, T and E are dead
        /// founders and A, B, C, G and K are the living animals the grids show.
        /// </summary>
        private frmGenetics Opened()
        {
            string ped = Path.Combine(dir, "studbook.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S;WILD;WILD;M;2000-01-01;2012-01-01", "D;WILD;WILD;F;2000-01-01;2012-01-01",
                "T;WILD;WILD;M;2000-01-01;2012-01-01", "E;WILD;WILD;F;2000-01-01;2012-01-01",
                "A;S;D;M;2005-01-01;", "B;S;D;F;2005-01-01;", "C;T;E;M;2005-01-01;", "G;T;E;F;2005-01-01;", "K;A;G;F;2010-01-01;" });
            project = new PMxProject("studbook", "", ped, TestStrings.English());
            project.GenAnalysisDate = new DateTime(2015, 1, 1);
            project.GenIterations = 100;
            // The pedigree is read into a population before Initialize runs, and the kinship-table
            // flag is set only after both, just before the window is built.
            project.ReadPedFileCreatePop();
            project.Initialize();
            project.UsingKinshipTable = true;
            return new frmGenetics(project, false, new frmMain(project));
        }

        [Fact]
        public void OpensWithTabsFilledAndDeleteHidesAnimalFromTheKinshipMatrix()
        {
            frmGenetics w = Opened();
            // Row 1, column 1 of the summary grid holds the founder count: the four wild-born
            // parents S, D, T and E.
            Assert.Equal(4, Convert.ToInt32(((C1FlexGrid)Get(w, "fgSummary"))[1, 1]));   // founders
            var kin = (C1FlexGrid)Get(w, "fgKinship");
            int a = -1, b = -1;
            // Kinship data rows start at 2 and column 0 holds a padded ID; the matrix is square in
            // the same order, so an animal's row index is also its column index.
            for (int r = 2; r < kin.Rows.Count; r++)
            {
                if (kin[r, 0].ToString().Trim() == "A") a = r;
                if (kin[r, 0].ToString().Trim() == "B") b = r;
            }
            // A and B are both children of S x D, so their kinship is 1/4, shown with four
            // decimals.
            Assert.Equal("0.2500", kin[a, b]);   // full sibs

            var e = new RowColEventArgs(a, 0);
            // The handler cancels the row delete and hides the animal's row and its matching
            // column instead, so the grid keeps its size.
            Call(w, "fgKinship_BeforeDeleteRow", kin, e);
            Assert.True(e.Cancel);
            Assert.False(kin.Rows[a].Visible);
            Assert.False(kin.Cols[a].Visible);
            Assert.Equal(project.GenPopulation.IndividualListSelected.Count, kin.Rows.Count - 2);
        }

        [Fact]
        public void FilterDialogHandsBackANewFilterAndNothingWhenEmpty()
        {
            Opened();
            // Three conditions combined as (1 OR 2) AND 3; each is added to the parallel lists
            // ColName, enColName, Op and Val, whose positions are the rule numbers in FilterRules.
            var given = new TableFilter { AllMustBeTrue = false, CompoundConditions = true, FilterRules = "(1 OR 2) AND 3" };
            foreach (var c in new[] { new[] { "Sex", "=", "Male" }, new[] { "Sex", "=", "Hermaphrodite" }, new[] { "GenManaged", "=", "true" } })
            {
                given.ColName.Add(c[0]); given.enColName.Add(c[0]); given.Op.Add(c[1]); given.Val.Add(c[2]);
            }
            given.IndsDel.Add("K");
            var dialog = new frmFilter(given, project.IndividualVarNames, project);
            // OK builds a new TableFilter with the same text and the rules turned into Polish
            // notation, while the filter passed in keeps an empty PolishRules.
            Call(dialog, "btnOK_Click", null, EventArgs.Empty);
            TableFilter got = dialog.Filter;
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.NotSame(given, got);
            Assert.Equal(given.FilterToString(), got.FilterToString());
            Assert.Equal(given.toPolish("(1 OR 2) AND 3"), got.PolishRules);
            Assert.Equal("", given.PolishRules);

            // With no filter passed in and nothing entered, OK leaves Filter null.
            var empty = new frmFilter(null, project.IndividualVarNames, project);
            Call(empty, "btnOK_Click", null, EventArgs.Empty);
            Assert.Null(empty.Filter);
        }

        [Fact]
        public void AutoPairAndAutoCullDialogsPairAndCullInThePopulation()
        {
            Opened();
            var pop = project.GenPopulation;
            // Living selected males are A and C; females are B, G and K.
            var males = pop.IndividualListSelected.Where(i => i.Alive && i.Sex == SexCode.Male).ToList();
            var females = pop.IndividualListSelected.Where(i => i.Alive && i.Sex == SexCode.Female).ToList();
            var pair = new frmAutoPair(pop, males, females, 1.0, project);
            Call(pair, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, pair.DialogResult);
            // At the 1/8 limit checked below, A may take only G, as B and K are kin at 1/4; C may
            // take B (unrelated) or K (1/8), so two pairs are possible.
            Assert.Equal(2, pop.PairList.Count);
            Assert.All(pop.PairList, p => Assert.True(pop.GetKinship(p.Sire, p.Dam) <= 0.125));   // the full sibs are never paired

            var cull = new frmAutoCull(pop, project, pop.IndividualListActive.ToList());
            ((TextBox)Get(cull, "txtNCulls")).Text = "1";
            Call(cull, "btnOK_Click", null, EventArgs.Empty);
            Assert.Single(pop.IndividualListCulls);
        }

        [Fact]
        public void ReadEmpiricalKinshipsCopiesAndRecordsTheFileAndEnablesClear()
        {
            frmGenetics w = Opened();
            string kin = Path.Combine(dir, "empkin.csv");   // this host's separator
            File.WriteAllLines(kin, new[] { "A;B;0.30" });
            // The file box and OK handler are private members declared on frmReadFile, so they are
            // looked up on that type; reflection on the derived form's own type does not return a
            // base class's private fields.
            dialogs.Answers["frmReadKinship"] = f =>
            {
                ((TextBox)typeof(frmReadFile).GetField("txtFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = kin;
                typeof(frmReadFile).GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            };
            Call(w, "btnKinshipReadEmpirical_Click", null, EventArgs.Empty);
            // The handler copies the file into the working folder and records only its bare name.
            Assert.True(File.Exists(Path.Combine(project.WorkingFolder, "empkin.csv")));
            Assert.Equal(new[] { "empkin.csv" }, project.FixedKinshipsFiles);
            Assert.True(w.btnKinshipsClearEmpirical.Enabled);
        }

        [Fact]
        public void MalesPairingGridOfAFreshWindowShowsNoFemale()
        {
            var males = (C1FlexGrid)Get(Opened(), "fgPairMales");
            // Rows from 1 skip the header; hidden rows are left out.
            var shown = Enumerable.Range(1, males.Rows.Count - 1).Where(r => males.Rows[r].Visible)
                .Select(r => ((Individual)males[r, males.Cols.Count - 1]).ID.Trim()).OrderBy(id => id);
            Assert.Equal(new[] { "A", "C" }, shown);   // B, G and K are living females
        }

        /// <summary>
        /// First throws if no row holds the ID, so a missing animal fails the test here.
        /// </summary>
        private static int RowOf(C1FlexGrid g, string id) => Enumerable.Range(1, g.Rows.Count - 1).First(r => ((Individual)g[r, g.Cols.Count - 1]).ID.Trim() == id);

        [Fact]
        public void AcceptingAPairWithTheOffspringBoxEmptyMakesNoPairAndHidesNoAnimal()
        {
            frmGenetics w = Opened();
            var males = (C1FlexGrid)Get(w, "fgPairMales");
            var females = (C1FlexGrid)Get(w, "fgPairFemales");
            males.Row = RowOf(males, "A");
            females.Row = RowOf(females, "G");
            ((TextBox)Get(w, "txtPairsNOffspring")).Text = "";
            Call(w, "btnPairAccept_Click", null, EventArgs.Empty);
            Assert.Empty(project.GenPopulation.PairList);
            // The selected-pairs grid still holds only its header row.
            Assert.Equal(1, ((C1FlexGrid)Get(w, "fgPairSelected")).Rows.Count);
            Assert.True(males.Rows[RowOf(males, "A")].Visible && females.Rows[RowOf(females, "G")].Visible);
        }

        [Fact]
        public void AfterAPairIsAcceptedEachChosenMaleColumnShowsItsOwnFigure()
        {
            frmGenetics w = Opened();
            // Replaces the male table's variables with two columns and rebuilds the tab so the
            // grid shows them.
            var vars = (List<string>)Get(w, "tableVarsPairMales");
            vars.Clear();
            vars.AddRange(new[] { "NPairs", "dGDbreedDynamic" });
            Call(w, "SetTabPairingMales");
            var males = (C1FlexGrid)Get(w, "fgPairMales");
            var females = (C1FlexGrid)Get(w, "fgPairFemales");
            males.Row = RowOf(males, "A");
            females.Row = RowOf(females, "G");
            Call(w, "btnPairAccept_Click", null, EventArgs.Empty);
            Assert.Single(project.GenPopulation.PairList);
            // The first chosen variable sits in column 3, or in column 4 when usingVx adds a
            // column before it.
            int col = project.GenPopulation.usingVx ? 4 : 3;
            foreach (string id in new[] { "A", "C" })
            {
                var ind = (Individual)males[RowOf(males, id), males.Cols.Count - 1];
                // Both males are checked against their own getters, so each column must show its
                // own value and not a neighbour's.
                Assert.Equal(ind._GetNPairs(), males[RowOf(males, id), col]);
                Assert.Equal(ind.GetdGDbreedDynamic(), males[RowOf(males, id), col + 1]);
            }
            // A now belongs to one pair; the count is text with a leading space.
            Assert.Equal(" 1", males[RowOf(males, "A"), col]);
        }

        [Fact]
        public void PairFileWithTheFAndTheDGDColumnsGivesEachPairItsMSILocationAndNotes()
        {
            frmGenetics w = Opened();
            string file = Path.Combine(dir, "pairs.txt");
            // Columns are named in the header; the pair keeps MSI 12, its location upper-cased to
            // ZOO1, and its notes as written.
            File.WriteAllLines(file, new[] { "Sire;Dam;F;Success;Offspring;dGD;dFGEincr;dFGE;MSI;Location;Notes", "A;G;0.25;1;2;0.001;0.002;0.003;12;zoo1;first" });
            Call(w, "readPairs", file);
            Pair pair = project.GenPopulation.PairList.Single();
            Assert.Equal(new object[] { "A", "G", 12, "ZOO1", "first" }, new object[] { pair.Sire.ID.Trim(), pair.Dam.ID.Trim(), pair.MSI, pair.Location, pair.Notes });
        }

        [Fact]
        public void RemoveAllAfterTwoCullsLeavesNoneCulledAndShowsBothRowsAgain()
        {
            frmGenetics w = Opened();
            var pop = w.fgCullPop;
            // The same last-column search as RowOf, applied to the cull grid.
            Func<string, int> row = id => Enumerable.Range(1, pop.Rows.Count - 1).First(r => ((Individual)pop[r, pop.Cols.Count - 1]).ID.Trim() == id);
            foreach (string id in new[] { "A", "B" })
            {
                pop.Row = row(id);
                // Each accept culls the animal in the current row and hides that row.
                Call(w, "btCullAccept_Click", null, EventArgs.Empty);
            }
            Assert.Equal(2, project.GenPopulation.IndividualListCulls.Count);
            Assert.False(pop.Rows[row("A")].Visible);

            Call(w, "btnCullRemoveAll_Click", null, EventArgs.Empty);
            Assert.Empty(project.GenPopulation.IndividualListCulls);
            // The culled grid is back to its header row.
            Assert.Equal(1, ((C1FlexGrid)Get(w, "fgCullSelected")).Rows.Count);
            Assert.True(pop.Rows[row("A")].Visible && pop.Rows[row("B")].Visible);
        }

        [Fact]
        public void ReadFilesCopiesAMovesFileGivenByAPathAndRecordsItsName()
        {
            frmGenetics w = Opened();
            string moves = Path.Combine(dir, "moves.csv");
            // One moves record for the dead founder S: a capture and then a death.
            File.WriteAllLines(moves, new[] { "S;2000-01-01;;Capture;2012-01-01;;Death" });
            ((TextBox)Get(w, "txtGeneMovesFile")).Text = moves;
            // The handler copies the file named by path into the working folder and stores its
            // bare name.
            Call(w, "btnAddFiles_Click", null, EventArgs.Empty);
            Assert.Equal("moves.csv", project.GMovesFile);
            Assert.True(File.Exists(Path.Combine(project.WorkingFolder, "moves.csv")));
        }

        [Fact]
        public void ProjectSavedAfterTheSettingsTabChangedTheIterationsReopensWithThem()
        {
            frmGenetics w = Opened();
            ((TextBox)Get(w, "txtSettingsGenedropIter")).Text = "20";
            // OK applies the settings tab, which puts 20 iterations into the population.
            Call(w, "btnOK_Click", null, EventArgs.Empty);
            Assert.Equal(20, project.GenPopulation.NumIterations);
            // With folder and file name set, SaveSmall writes into the test folder, which Dispose
            // deletes.
            PMxProject.ProjectFolder = dir;
            project.ProjectFile = "studbook.pmxproj";
            Assert.True(project.SaveSmall());

            // The reopened project uses its own working folder under dir; both the project and its
            // population must bring back 20 iterations.
            PMxProject q = new PMxProject(Path.Combine(dir, "studbook.pmxproj"), Path.Combine(dir, "reopened"), TestStrings.English());
            Assert.Equal(20, q.GenIterations);
            Assert.Equal(20, q.GenPopulation.NumIterations);
        }

        [Fact]
        public void MainWindowGeneticsSettingsKeepTheIterationsInTheProject()
        {
            Opened();
            // A second main window on the same project, with its own settings box.
            var main = new frmMain(project);
            ((TextBox)Get(main, "txtSettingsGenedropIter")).Text = "20";
            // The button opens a genetics window; a responder that answers only visible
            // frmGenetics forms closes it, and is disposed right after the call.
            using (new DialogResponder(f => f.Visible && f is frmGenetics)) Call(main, "btnAllGenetics_Click", null, EventArgs.Empty);
            Assert.Equal(20, project.GenIterations);
        }
    }
}
