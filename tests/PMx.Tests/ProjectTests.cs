/*
 * Round-trips projects built from small pedigrees through Save, SaveSmall and reopening, and
 * drives main window handlers that change the selection, the recommendations or the settings. Made
 * writes the five-animal family, dated or not, and builds an initialized project; Opened rebuilds
 * a project from a saved .pmxproj. Both record the working folder they create, so Dispose can
 * delete each of them along with dir. Applied, the route several tests take to change which
 * animals are managed, edits the selection grid and runs Apply selection by reflection. The
 * responder answers frmWarning and any form whose type name contains MessageBox.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// A project made from a small pedigree the test writes (S x D founders, their son A and
    /// daughter B, and E, a wild-born male), saved to a .pmxproj file and opened again, or shown in
    /// the main window. Warnings and message boxes are closed as they open.
    /// </summary>
    public class ProjectTests : IDisposable
    {
        /// <summary>
        /// A GUID suffix keeps each test's pedigrees and project files apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxproj" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;
        /// <summary>
        /// Every working folder made, including those of reopened projects, is collected here for
        /// Dispose.
        /// </summary>
        private readonly List<string> workFolders = new List<string>();

        public ProjectTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            dialogs = new DialogResponder(f => f is frmWarning || f.GetType().Name.Contains("MessageBox"), ok: true);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            Directory.Delete(dir, true);
            foreach (string w in workFolders)
                if (Directory.Exists(w)) Directory.Delete(w, true);
        }

        /// <summary>The family; when dated, each with a birth date (founders 2000, A and B 2005), as
        /// the main window's demography and overview tabs need.</summary>
        private PMxProject Made(bool dated = false)
        {
            // Both pedigrees hold the same five animals. The undated one has no BIRTHDATE column,
            // and such a project opens without demography, as one test below checks.
            string ped = Path.Combine(dir, "family.csv");
            File.WriteAllLines(ped, dated
                ? new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE", "S;WILD;WILD;M;2000-01-01", "D;WILD;WILD;F;2000-01-01", "A;S;D;M;2005-01-01", "B;S;D;F;2005-01-01", "E;WILD;WILD;M;2000-01-01" }
                : new[] { "STUD_ID;SIRE;DAM;SEX", "S;WILD;WILD;M", "D;WILD;WILD;F", "A;S;D;M", "B;S;D;F", "E;WILD;WILD;M" });
            PMxProject p = new PMxProject("family", "a test", ped, TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            p.GenAnalysisDate = new DateTime(2020, 1, 1);
            p.GenIterations = 200;
            p.Initialize();
            return p;
        }

        private PMxProject Opened(string file)
        {
            // This constructor reads a saved project file, whose path is given in full.
            PMxProject p = new PMxProject(file, "", TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            return p;
        }

        /// <summary>
        /// Clears the G managed box of the animal's row (none when id is null) in the main window's
        /// selection table and clicks Apply selection.
        /// </summary>
        private static void Applied(frmMain main, string id)
        {
            // The grid's last column holds the Individual, and column 4 is the G managed box.
            var grid = (C1FlexGrid)typeof(frmMain).GetField("fgSelection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            for (int r = 1; r < grid.Rows.Count; r++)
                if (((Individual)grid[r, grid.Cols.Count - 1]).ID == id) grid[r, 4] = false;
            // Apply selection runs even when no box was changed.
            typeof(frmMain).GetMethod("btnSelection_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        [Theory]
        [InlineData(true)]    // Save: with the processed pedigree and its kinships
        [InlineData(false)]   // SaveSmall: the primary file only, kinships computed again
        public void SavedProjectOpensWithTheSameAnimalsSettingsPairsAndCulls(bool full)
        {
            PMxProject p = Made();
            // A and B are full sibs, so their kinship is 0.25.
            Assert.Equal(0.25, p.GenPopulation.GetKinship("A", "B"), 6);
            p.KinshipWt = 0.5f;
            p.UsingMateRx = true;
            p.GenTableVarsIndividuals.Add("Location");
            p.MainTableFilterRecs = new TableFilter();
            p.MainTableFilterRecs.ColName.Add("Sex");
            // E is paired with B (weights 2 and 1) and A is culled. The population's lists are
            // then copied into the project lists, which the saved file is expected to keep.
            p.GenPopulation.DoPair(p.GenPopulation.GetIndividual("E"), p.GenPopulation.GetIndividual("B"), 2, 1);
            p.GenPopulation.DoCull(p.GenPopulation.GetIndividual("A"));
            p.Pairs.AddRange(p.GenPopulation.PairList);
            p.Culls.AddRange(p.GenPopulation.IndividualListCulls);
            // ProjectFolder is static, and the file name below is relative to it.
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            Assert.True(full ? p.Save() : p.SaveSmall());

            PMxProject q = Opened(Path.Combine(dir, "family.pmxproj"));

            // Each animal is compared as its ID, sex, sire IDs and dam IDs joined together.
            // Sorting makes the order of the lists irrelevant.
            Assert.Equal(p.GenPopulation.IndividualListMaster.Select(i => i.ID + i.Sex + string.Join("", i.Sire.Select(s => s.ID)) + string.Join("", i.Dam.Select(d => d.ID))).OrderBy(s => s),
                         q.GenPopulation.IndividualListMaster.Select(i => i.ID + i.Sex + string.Join("", i.Sire.Select(s => s.ID)) + string.Join("", i.Dam.Select(d => d.ID))).OrderBy(s => s));
            Assert.Equal(0.25, q.GenPopulation.GetKinship("A", "B"), 6);
            // PMIFile names Pedigree.pmi only after a full save, and is empty after SaveSmall.
            Assert.Equal(full ? "Pedigree.pmi" : "", q.PMIFile);
            Assert.Equal("family", q.Name);
            Assert.Equal("a test", q.Description);
            Assert.Equal(0.5f, q.KinshipWt);
            Assert.True(q.UsingMateRx);
            Assert.Equal(new DateTime(2020, 1, 1), q.GenAnalysisDate);
            Assert.Equal(new[] { "Location" }, q.GenTableVarsIndividuals);
            Assert.Equal(new[] { "Sex" }, q.MainTableFilterRecs.ColName);
            Assert.Equal("E B", string.Join(";", q.Pairs.Select(x => x.Sire.ID + " " + x.Dam.ID)));
            Assert.Equal("A", string.Join(";", q.Culls.Select(x => x.ID)));
        }

        [Fact]
        public void OldestLivingAnimalsSurviveTheFirstStochasticYear()
        {
            // Founders die at 12, their young (born 2005) live on in the class of the last event age.
            string ped = Path.Combine(dir, "nine.csv");
            // When the founders die in 2012, five animals remain alive: A, B, C and G (born 2005)
            // and K (born 2010). The first stochastic year's mean total is expected to keep all
            // five.
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE",
                "S;WILD;WILD;M;2000-01-01;2012-01-01", "D;WILD;WILD;F;2000-01-01;2012-01-01", "T;WILD;WILD;M;2000-01-01;2012-01-01",
                "E;WILD;WILD;F;2000-01-01;2012-01-01", "A;S;D;M;2005-01-01;", "B;S;D;F;2005-01-01;", "C;T;E;M;2005-01-01;",
                "G;T;E;F;2005-01-01;", "K;A;G;F;2010-01-01;" });
            PMxProject p = new PMxProject("nine", "", ped, TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            // Unlike Made, no analysis date or iteration count is set before Initialize.
            p.Initialize();
            Assert.Equal(5.0, p.Demog.StochasticProjections.MeanNTotal[1]);
        }

        [Fact]
        public void UndatedStudbookOpensInTheMainWindowWithoutDemography()
        {
            PMxProject p = Made();
            // Building the window is the first check: it must not fail on a project without
            // demography.
            new frmMain(p);
            Assert.Null(p.Demog);
        }

        [Fact]
        public void DeadAnimalsKeepTheirDeathDatesThroughTwoFullSaves()
        {
            string ped = Path.Combine(dir, "dead.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE", "S;WILD;WILD;M;2000-01-01;2012-01-01",
                "D;WILD;WILD;F;2000-01-01;", "A;S;D;M;2005-01-01;", "B;S;D;F;2005-01-01;" });
            PMxProject p = new PMxProject("dead", "", ped, TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            p.Initialize();
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "dead.pmxproj";
            Assert.True(p.Save());
            // The reopened project is saved a second time over the same file, and a third open
            // reads S back.
            Assert.True(Opened(Path.Combine(dir, "dead.pmxproj")).Save());

            Individual s = Opened(Path.Combine(dir, "dead.pmxproj")).GenPopulation.GetIndividual("S");

            Assert.Equal("2012-01-01", s._GetDeathDate());
            // _GetAlive returns text, and S is dead.
            Assert.Equal("False", s._GetAlive());
        }

        [Fact]
        public void FemaleOnlyStudbookOpensInTheMainWindow()
        {
            string ped = Path.Combine(dir, "females.csv");
            // Three females only, so no male life table can be made.
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE", "D;WILD;WILD;F;2000-01-01", "G;WILD;WILD;F;2003-01-01", "H;WILD;WILD;F;2006-01-01" });
            PMxProject p = new PMxProject("females", "", ped, TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            p.Initialize();
            new frmMain(p);
            Assert.False(p.Demog.IsMaleLifeTable);
        }

        [Fact]
        public void SavedProjectWithAUDFFileReopensWithTheFilesColumnNames()
        {
            PMxProject p = Made();
            // The UDF file sits in the working folder and is named relatively. Its columns after
            // STUD_ID become each animal's UDF values.
            File.WriteAllLines(Path.Combine(p.WorkingFolder, "udf.csv"), new[] { "STUD_ID;WEIGHT;COLOUR", "A;12;red", "B;9;grey" });
            p.UDFFile = "udf.csv";
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            Assert.True(p.SaveSmall());

            PMxProject q = Opened(Path.Combine(dir, "family.pmxproj"));

            Assert.Equal(new[] { "12", "red" }, q.GenPopulation.GetIndividual("A").UDF);
            // EnglishVarNames holds the generic names UDF1 and UDF2. IndividualVarNames, at the
            // same index, holds the file's own headers.
            Assert.Equal(new[] { "WEIGHT", "COLOUR" }, new[] { "UDF1", "UDF2" }.Select(u => q.IndividualVarNames[q.EnglishVarNames.IndexOf(u)]));
        }

        [Fact]
        public void LabelFontSavedInTheSettingsFileIsTheStringsFontOfTheNextProjectOpened()
        {
            PMxProject p = Made();
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            Assert.True(p.SaveSmall());
            // The size is changed after the project save, so it reaches only the settings file.
            p.LabelFontSize = 11;
            // Options > Save PMx settings
            Assert.True(p.SavePMxSettings());
            try
            {
                // The strings given here start at 8.25, so a size of 11 can only come from
                // PMxSettings.txt.
                PMxProject q = new PMxProject(Path.Combine(dir, "family.pmxproj"), "",
                    TestStrings.Load("English", new[] { new[] { "Key", "English" }, new[] { "Font", "Tahoma" }, new[] { "Size", "8.25" } }));
                workFolders.Add(q.WorkingFolder);
                Assert.Equal(11f, q.StringLibrary.myFont.Size);
            }
            finally
            {
                // The settings file sits beside the user workbook. It and the static font size are
                // reset, so later projects start at 8.25.
                File.Delete(Path.Combine(Path.GetDirectoryName(TestStrings.UserWorkbookPath), "PMxSettings.txt"));
                PMxStrings.myFontSize = 8.25f;
            }
        }

        [Fact]
        public void GenericStagesAreReadFromTheStageFilesTheProjectNames()
        {
            string ped = Path.Combine(dir, "staged.csv");
            // The STAGE values mix cases: "adult" and "Adult".
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;STAGE", "S;WILD;WILD;M;adult", "D;WILD;WILD;F;Adult", "A;S;D;M;juvenile" });
            PMxProject p = new PMxProject("staged", "", ped, TestStrings.English());
            workFolders.Add(p.WorkingFolder);
            // Stage names in file order: index 0 is Juvenile, index 1 is Adult.
            File.WriteAllLines(Path.Combine(p.WorkingFolder, "st.csv"), new[] { "Juvenile", "Adult" });
            // Comma-separated rows. Stage 0's list is read from the first column, so its entry 1
            // is 0.5 from the second row.
            File.WriteAllLines(Path.Combine(p.WorkingFolder, "mtr.csv"), new[] { "0.2,0", "0.5,0.9" });
            File.WriteAllLines(Path.Combine(p.WorkingFolder, "ftr.csv"), new[] { "0.1,0", "0.6,0.8" });
            File.WriteAllLines(Path.Combine(p.WorkingFolder, "mx.csv"), new[] { "0,0.4", "0,0" });
            // The stage flags and files are set before Initialize. The same fecundity file serves
            // both sexes.
            p.GenericStages = true;
            p.StageDescriptionFile = "st.csv";
            p.MStageTransitionsFile = "mtr.csv";
            p.MStageFecundityFile = "mx.csv";
            p.FStageTransitionsFile = "ftr.csv";
            p.FStageFecundityFile = "mx.csv";
            p.Initialize();
            Assert.Equal(new[] { "Juvenile", "Adult" }, p.Demog.MaleGenericStages.StagesList.Select(s => s.StageLabel));
            Assert.Equal(0.5, p.Demog.MaleGenericStages.StagesList[0].TransitionList[1]);
            Assert.Equal(0.6, p.Demog.FemaleGenericStages.StagesList[0].TransitionList[1]);
            // Stage matching ignores case, so "adult" and "Adult" both give index 1, and juvenile
            // gives index 0.
            Assert.Equal(new[] { 1, 1, 0 }, new[] { "S", "D", "A" }.Select(id => p.GenPopulation.GetIndividual(id).StageIndex));
        }

        [Fact]
        public void RecommendationsAreReadFromTheSavedListAndTheSavedTable()
        {
            PMxProject p = Made();
            string list = Path.Combine(dir, "RecFile.txt");
            // Mates and offspring are given as [a|b] lists. X is not in the pedigree, so only B is
            // returned.
            File.WriteAllLines(list, new[] { "Unique ID;Disposition;New Location;Breeding;With;#offspring;Recs Notes",
                                             "B;SendTo;ZOO2;Breed;[A|E];[1|2];note", "X;Hold;;Breed;;;unknown animal" });
            Assert.Equal(new[] { "B" }, p.ReadRecs(list).Select(i => i.ID));
            Individual b = p.GenPopulation.GetIndividual("B");
            Assert.Equal(Disposition.SendTo, b.Recs.disp);
            Assert.Equal(BreedRecommend.Breed, b.Recs.breedRec);
            Assert.Equal("ZOO2", b.Recs.newLocation);
            Assert.Equal(new[] { "A", "E" }, b.Recs.mates.Select(m => m.ID));
            Assert.Equal(new[] { 1.0, 2.0 }, b.Recs.offspring);

            // the table as saved: ID, one variable, the recommendation columns, notes and the object
            string table = Path.Combine(dir, "Recs.tmp");
            // Tab-separated, with the ID padded by spaces and the animal column last. E is still
            // found, so the padding is trimmed when matching.
            File.WriteAllLines(table, new[] { "UniqueID\tSex\tDisposition\tNew Location\tBreeding\tWith\t#\tNotes\tInd notes\t",
                                              "   E\tM\t\t\tDoNotBreed\t\t\t\t\tE" });
            Assert.Equal(new[] { "E" }, p.ReadRecs(table).Select(i => i.ID));
            // An empty disposition cell reads back as Blank.
            Assert.Equal(Disposition.Blank, p.GenPopulation.GetIndividual("E").Recs.disp);
            Assert.Equal(BreedRecommend.DoNotBreed, p.GenPopulation.GetIndividual("E").Recs.breedRec);
        }

        [Fact]
        public void RecommendationsTheGridSavesToRecsTmpComeBackInTheirOwnFields()
        {
            PMxProject p = Made(true);
            Individual b = p.GenPopulation.GetIndividual("B");
            b.Recs.disp = Disposition.SendTo;
            b.Recs.newLocation = "ZOO2";
            b.Recs.breedRec = BreedRecommend.Breed;
            b.Recs.mates = new List<Individual> { p.GenPopulation.GetIndividual("A"), p.GenPopulation.GetIndividual("E") };
            b.Recs.offspring = new List<double> { 1, 2 };
            b.Recs.notes = "move her";
            // Apply selection saves the recommendations table to Recs.tmp (variable columns first,
            // the hidden animal column left out), rebuilds the lists and reads the file back.
            Applied(new frmMain(p), null);
            Assert.Equal(Disposition.SendTo, b.Recs.disp);
            Assert.Equal("ZOO2", b.Recs.newLocation);
            Assert.Equal(BreedRecommend.Breed, b.Recs.breedRec);
            Assert.Equal(new[] { "A", "E" }, b.Recs.mates.Select(m => m.ID));
            Assert.Equal(new[] { 1.0, 2.0 }, b.Recs.offspring);
            Assert.Equal("move her", b.Recs.notes);
        }

        [Fact]
        public void FilterValuesWithColonsAndSemicolonsComeBackWholeAndOldPlainFiltersStillRead()
        {
            PMxProject p = Made();
            // The values include colons and semicolons, the separators of the older plain filter
            // strings, and "%3A" must also come back as written.
            p.MainTableFilterRecs = new TableFilter { AllMustBeTrue = false, AnyTrue = true, CompoundConditions = true, FilterRules = "A OR B" };
            p.MainTableFilterRecs.ColName.AddRange(new[] { "Time: in", "Notes" });
            p.MainTableFilterRecs.Op.AddRange(new[] { ">=", "=" });
            p.MainTableFilterRecs.Val.AddRange(new[] { "12:30", "fed; 50%3A" });
            p.MainTableFilterRecs.IndsAdd.Add("E");
            // An empty value selects animals that have no location.
            p.MainTableFilterSelection = new TableFilter { ColName = { "Location" }, Op = { "=" }, Val = { "" } };   // animals with no location
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            Assert.True(p.SaveSmall());

            PMxProject q = Opened(Path.Combine(dir, "family.pmxproj"));
            TableFilter f = q.MainTableFilterRecs;

            Assert.Equal(new[] { "Time: in", "Notes" }, f.ColName);
            Assert.Equal(new[] { ">=", "=" }, f.Op);
            Assert.Equal(new[] { "12:30", "fed; 50%3A" }, f.Val);
            Assert.Equal(new[] { "E" }, f.IndsAdd);
            Assert.True(!f.AllMustBeTrue && f.AnyTrue && f.CompoundConditions);
            Assert.Equal("A OR B", f.FilterRules);
            // An empty value comes back as one empty string, not as an empty list.
            Assert.Equal(new[] { "" }, q.MainTableFilterSelection.Val);

            // From this older colon-and-semicolon form, the values Male and 5% and the deleted
            // animal A are read. The flags set AllMustBeTrue and clear AnyTrue.
            f.FilterFromString("Sex;Age:Sex;Age:=;>:Male;5%::A:True:False:False:");   // as saved before
            Assert.Equal(new[] { "Male", "5%" }, f.Val);
            Assert.Equal(new[] { "A" }, f.IndsDel);
            Assert.True(f.AllMustBeTrue && !f.AnyTrue);
        }

        /// <summary>Customize PMx > Load settings from a file, answering the file dialog with the given file.</summary>
        private void LoadSettings(PMxProject p, string file)
        {
            dialogs.Answers["DialogForm"] = f =>
            {
                // Gathers the dialog's controls breadth-first: the list grows while the loop runs,
                // so each added control's children are appended in turn.
                List<System.Windows.Forms.Control> all = new List<System.Windows.Forms.Control> { f };
                for (int i = 0; i < all.Count; i++) all.AddRange(all[i].Controls.Cast<System.Windows.Forms.Control>());
                all.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown && c.Visible).Text = file;
                all.OfType<System.Windows.Forms.Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            // EditPMxStrings is given a new main window on the same project.
            typeof(EditPMxStrings).GetMethod("btnLoadStrings_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new EditPMxStrings(p, new frmMain(p)), new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void SettingsFileSwitchesOffItsFirstKeyTooAndOneThatFailsToLoadLeavesTheBuildAsItWas()
        {
            PMxProject p = Made(true);
            // bad.xls is plain text, so loading it as a workbook fails.
            string customs = PMxProject.PMxCustoms, bad = Path.Combine(dir, "bad.xls"), sheet = Path.Combine(dir, "mine.xls");
            File.WriteAllText(bad, "not a workbook");
            TestStrings.WriteWorkbook(sheet, new[] { new[] { "Key", "English", "Tooltip", "Enable" }, new[] { "Font", "Tahoma" }, new[] { "Size", "8.25" },
                new[] { "frmMain.tbpReport", "Report", null, "disable" }, new[] { "frmMain.tabOverview", "Overview", null, "disable" } });
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PMxStrings.xls"), TestStrings.UserWorkbookPath, true);   // its first key is frmMain.tbpReport
            // Set to "Lite" so the test can see that a failed load leaves it unchanged.
            PMxProject.PMxCustoms = "Lite";
            try
            {
                LoadSettings(p, bad);
                // The failed load ends with this message.
                Assert.StartsWith("MessageBoxForm: Loading PMxStrings from your file failed.", dialogs.Shown.Last());
                Assert.Equal("Lite", PMxProject.PMxCustoms);

                LoadSettings(p, sheet);
                PMxStrings next = new PMxStrings("English");
                // After a good load, both keys are disabled in the user workbook, including
                // tbpReport, the shipped sheet's first key. PMxCustoms becomes the loaded sheet's
                // path without its extension.
                Assert.Equal("disable", next.GetValueFromKey("Enable.frmMain.tabOverview"));
                Assert.Equal("disable", next.GetValueFromKey("Enable.frmMain.tbpReport"));
                Assert.Equal(Path.Combine(dir, "mine"), PMxProject.PMxCustoms);
            }
            finally
            {
                PMxProject.PMxCustoms = customs;
                File.Delete(TestStrings.UserWorkbookPath);
            }
        }

        [Fact]
        public void CulledRecommendationComesBackCulledFromTheSavedProject()
        {
            PMxProject p = Made(true);
            p.GenPopulation.DoCull(p.GenPopulation.GetIndividual("A"));
            p.Culls.AddRange(p.GenPopulation.IndividualListCulls);
            frmMain main = new frmMain(p);
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            // File > Save core project: the recommendations grid is stored and written to RecFile.txt
            typeof(frmMain).GetMethod("menuSaveProjectCore_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty });

            PMxProject q = Opened(Path.Combine(dir, "family.pmxproj"));

            // A's cull comes back from the saved project as the Culled disposition.
            Assert.Equal(Disposition.Culled, q.GenPopulation.GetIndividual("A").Recs.disp);
        }

        [Fact]
        public void ApplyingASmallerSelectionGivesTheGeneDiversityOfTheAnimalsLeft()
        {
            PMxProject p = Made(true);
            frmMain main = new frmMain(p);
            // Living founders (S, D, E) are left out, so GD is 1 - mean kinship of A and B: full
            // sibs, 0.25 to each other and 0.5 each to itself, 1 - 1.5/4 = 0.625. With B no longer
            // managed, A alone: 1 - 0.5 = 0.5.
            Assert.Equal(0.625, p.GenPopulation.GeneDiversityCurrent, 6);
            // Clearing B's box and applying leaves A as the only managed animal.
            Applied(main, "B");
            Assert.Equal(0.5, p.GenPopulation.GeneDiversityCurrent, 6);
        }

        [Fact]
        public void CoreSavedProjectReopensWithTheAppliedSelection()
        {
            PMxProject p = Made(true);
            // B is dropped from management before the core save.
            Applied(new frmMain(p), "B");
            PMxProject.ProjectFolder = dir;
            p.ProjectFile = "family.pmxproj";
            Assert.True(p.SaveSmall());

            PMxProject q = Opened(Path.Combine(dir, "family.pmxproj"));

            Assert.False(q.GenPopulation.GetIndividual("B").GenManaged);
            Assert.True(q.GenPopulation.GetIndividual("A").GenManaged);
            // GD is 0.5 with A alone, as in the previous test.
            Assert.Equal(0.5, q.GenPopulation.GeneDiversityCurrent, 6);
        }
    }
}
