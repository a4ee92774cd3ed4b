/*
 * Drives the main window's menu handlers, the customizing dialogs and the record windows of a
 * throwaway project, and checks grids, labels, dialogs and written files afterwards. Private
 * handlers and fields are reached by reflection through Get and Call. Each test gets its own
 * temporary folder, and most tests build their project through Made, which keeps it in the project
 * field so that Dispose can remove its working folder. A DialogResponder watches every visible
 * form except the main and individual windows. Its Answers entries, keyed by form type name, fill
 * in file dialogs or press buttons, and its Shown list records each form as "type: text".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>These tests write the per-user strings workbook, which other tests read: they run alone.</summary>
    [CollectionDefinition("User strings workbook", DisableParallelization = true)]
    public class UserStringsWorkbookCollection { }

    /// <summary>
    /// The main window's help and customizing menus and the record windows, on a project made from
    /// a small studbook the test writes: wild-born founders 1 (male) and 2 (female) from 2000, their
    /// young 3 (male, dead 2012) to 6, analysed on 1 Jan 2020. Dialogs are answered by a timer.
    /// </summary>
    [Collection("User strings workbook")]
    public class MainMenuTests : IDisposable
    {
        /// <summary>The update address tests/PMx.Tests/App.config gives the program.</summary>
        private const int UpdatePort = 18765;

        /// <summary>
        /// A GUID suffix gives each test instance its own folder, so tests never share studbook or
        /// project files. Dispose deletes the folder recursively.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pmxmenu" + Guid.NewGuid().ToString("N"));
        private readonly DialogResponder dialogs;
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the static library
        /// before TestStrings.English runs. Dispose puts it back.
        /// </summary>
        private readonly PMxStrings strings = PMxWarning.StringLibrary;
        /// <summary>
        /// Captured for the same reason: the settings-loading tests can change this static name.
        /// </summary>
        private readonly string customs = PMxProject.PMxCustoms;
        /// <summary>
        /// Set by Made or directly by a test. It stays null when a test builds no project, and
        /// Dispose checks for that.
        /// </summary>
        private PMxProject project;

        public MainMenuTests()
        {
            Directory.CreateDirectory(dir);
            TestStrings.English();
            // frmMain and frmIndividual are driven by the tests themselves. Every other visible
            // form, such as message boxes and file dialogs, is left to the responder.
            dialogs = new DialogResponder(f => f.Visible && !(f is frmMain) && !(f is frmIndividual));
        }

        public void Dispose()
        {
            dialogs.Dispose();
            PMxWarning.StringLibrary = strings;
            PMxProject.PMxCustoms = customs;
            // File.Delete does not throw when the file is absent, so tests that never wrote the
            // user workbook pass through here too.
            File.Delete(TestStrings.UserWorkbookPath);
            Directory.Delete(dir, true);
            // The project's working folder lies outside dir, so it is removed separately when it
            // still exists.
            if (project != null && Directory.Exists(project.WorkingFolder)) Directory.Delete(project.WorkingFolder, true);
        }

        /// <summary>
        /// Reads a private instance field by name. GetField returns null for an unknown name, so a
        /// misspelt name shows up here as a NullReferenceException.
        /// </summary>
        private static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// Invokes a private instance method, usually a handler called with sender and EventArgs.
        /// An exception thrown inside arrives wrapped in a TargetInvocationException.
        /// </summary>
        private static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);

        /// <summary>
        /// Writes the six-animal studbook: semicolon-separated, WILD for wild-born parents, and an
        /// empty DEATHDATE for the living. It then builds a project with the given strings, setting
        /// the analysis date and iteration count before Initialize.
        /// </summary>
        private PMxProject Made(PMxStrings library)
        {
            string ped = Path.Combine(dir, "studbook.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE", "1;WILD;WILD;M;2000-01-01;", "2;WILD;WILD;F;2000-01-01;",
                "3;1;2;M;2004-03-01;2012-05-01", "4;1;2;F;2006-03-01;", "5;1;2;M;2008-03-01;", "6;1;2;F;2010-03-01;" });
            project = new PMxProject("studbook", "", ped, library);
            project.GenAnalysisDate = new DateTime(2020, 1, 1);
            project.GenIterations = 100;
            project.Initialize();
            return project;
        }

        /// <summary>
        /// Starts the stub update server under python3 on UpdatePort, offering the given version.
        /// It then polls with TCP connects, up to 100 tries 50 ms apart, about 5 seconds. The
        /// process is returned even if the server never answered.
        /// </summary>
        private static Process UpdateServer(string version)
        {
            // Climbs five folders from the test output folder to reach the stubs tree.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/UpdateServer/update_server.py"));
            // The script path is quoted so that spaces in it survive. With UseShellExecute false,
            // python3 is started directly.
            Process p = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + UpdatePort + " --version " + version) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                // The connection is only a probe and is closed at once. A SocketException means
                // nothing is listening yet, so the loop waits and tries again.
                try { using (new TcpClient("127.0.0.1", UpdatePort)) return p; }
                catch (SocketException) { Thread.Sleep(50); }
            }
            return p;
        }

        [Fact]
        public void ExportToVortexOfAOneSexProjectIsRefusedWithTheWarning()
        {
            // A females-only pedigree with one unknown sire. With no males, the export handler is
            // expected to show the no-demographic-data warning.
            string ped = Path.Combine(dir, "females.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE", "1;WILD;WILD;F;2000-01-01", "2;WILD;WILD;F;2003-01-01", "3;UNK;1;F;2006-01-01" });
            project = new PMxProject("females", "", ped, TestStrings.English());
            project.Initialize();
            // File > Export to Vortex
            Call(new frmMain(project), "exportToVortexToolStripMenuItem_Click", null, EventArgs.Empty);
            // Shown entries hold the form type name, a colon and the message. The last entry is
            // the warning the export produced.
            Assert.Equal("frmWarning: No demographic data available.", dialogs.Shown.Last());
        }

        [Fact]
        public void FileOpenGivesTheOverviewTabOnlyToAProjectWithBothLifeTables()
        {
            // ProjectFolder is static and the project file names below are relative to it. The
            // open dialog is later given full paths under dir.
            PMxProject.ProjectFolder = dir;
            var main = new frmMain(Made(TestStrings.English()));
            project.ProjectFile = "studbook.pmxproj";
            Assert.True(project.Save());
            string ped = Path.Combine(dir, "females.csv");
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE", "1;WILD;WILD;F;2000-01-01", "2;WILD;WILD;F;2003-01-01", "3;UNK;1;F;2006-01-01" });
            // A second, females-only project is saved beside the first. Its working folder is
            // deleted after the save, so opening it depends on the saved file alone.
            var females = new PMxProject("females", "", ped, TestStrings.English()) { ProjectFile = "females.pmxproj" };
            females.Initialize();
            Assert.True(females.Save());
            Directory.Delete(females.WorkingFolder, true);
            var tabs = (TabControl)Get(main, "tabMain");
            var overview = (TabPage)Get(main, "tabOverview");
            // The dated two-sex studbook starts with the overview tab present.
            Assert.Contains(overview, tabs.TabPages.Cast<TabPage>());
            // Females first, then the two-sex studbook: the overview tab and the DQ export button
            // are expected to go and then come back.
            foreach (string file in new[] { "females.pmxproj", "studbook.pmxproj" })
            {
                // File > Open: the save question is answered No, the file named in the open dialog
                dialogs.Answers["MessageBoxForm"] = f => f.DialogResult = DialogResult.No;
                dialogs.Answers["DialogForm"] = f =>
                {
                    // The visible DropDown-style combo box is taken as the open dialog's file name
                    // box. The '&' is stripped because a caption may carry a mnemonic.
                    AllControls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.Visible).Text = Path.Combine(dir, file);
                    AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                };
                Call(main, "menuFileOpenProject_Click", null, EventArgs.Empty);
                // Expected true only for studbook.pmxproj, the project that has both life tables.
                Assert.Equal(file == "studbook.pmxproj", tabs.TabPages.Contains(overview));
                Assert.Equal(file == "studbook.pmxproj", ((Button)Get(main, "btnExportDQ")).Enabled);
            }
            main.ClearCurrentProject();
            main.Dispose();
        }

        [Fact]
        public void FileNewCancelledAtTheSaveQuestionKeepsTheOpenProject()
        {
            var main = new frmMain(Made(TestStrings.English()));
            // File > New project: the save question is cancelled
            Call(main, "menuFileNewProject_Click", null, EventArgs.Empty);
            // The working folder still existing shows that the open project was kept.
            Assert.True(Directory.Exists(project.WorkingFolder));
            main.ClearCurrentProject();
            main.Dispose();
        }

        [Fact]
        public void UpdateCheckShowsOnlyANewerVersionAndReportsNoServer()
        {
            var main = new frmMain(Made(TestStrings.English()));
            // Cleared so that only the dialogs of the three update checks are compared at the end.
            dialogs.Shown.Clear();
            string offered = null;
            // The first label of frmUpdate is kept, so the offered and current versions can be
            // checked, and the form is closed.
            dialogs.Answers["frmUpdate"] = f => { offered = f.Controls.OfType<Label>().First().Text; f.Close(); };
            // Run 99.0.0, which should open frmUpdate, and then 1.0.0, which should give the
            // no-updates message.
            foreach (string version in new[] { "99.0.0", "1.0.0" })
            {
                using (Process server = UpdateServer(version))
                {
                    Call(main, "menuHelpUpdate_Click", null, EventArgs.Empty);
                    // The server is killed and awaited before the next start, so the port is free
                    // again.
                    server.Kill();
                    server.WaitForExit();
                }
            }
            // A third check with no server running, which should report the connection failure.
            Call(main, "menuHelpUpdate_Click", null, EventArgs.Empty);
            Assert.Contains("99.0.0", offered);
            Assert.Contains(PMxProject.PMxVersion, offered);
            // Exactly two message boxes, in this order: the no-updates one for 1.0.0, then the
            // connection failure. 99.0.0 produced none.
            Assert.Equal(new[] { "MessageBoxForm: No updates available at this time. Thanks for checking.", "MessageBoxForm: Unable to connect to the web server." },
                dialogs.Shown.Where(s => s.StartsWith("MessageBoxForm")));
        }

        [Fact]
        public void HelpManualHandsTheShippedManualByItsFullPathToTheOpener()
        {
            // A fake xdg-open records its first argument. It writes to a temporary file beside
            // itself and then renames that file to record, so record only ever appears complete.
            string opener = Path.Combine(dir, "xdg-open"), record = Path.Combine(dir, "opened"), path = Environment.GetEnvironmentVariable("PATH");
            File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" > \"$0.tmp\" && mv \"$0.tmp\" " + record + "\n");
            // The script has to be executable to be found and run as a command.
            Process.Start("chmod", "+x " + opener).WaitForExit();
            // dir goes ahead of the real PATH entries, so the fake opener is found first.
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + path);
            // PATH is restored in finally even if the handler throws.
            try { Call(new frmMain(Made(TestStrings.English())), "menuHelpManual_Click", null, EventArgs.Empty); }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            // The opener may run after the handler returns, so the record file is polled for up to
            // about 5 seconds.
            for (int i = 0; i < 100 && !File.Exists(record); i++) Thread.Sleep(50);
            string opened = File.ReadAllText(record).Trim();
            Assert.Equal(Path.Combine(Application.StartupPath, "PMxManual.pdf"), opened); // beside the runner, which starts the tests
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(opened)))); // and it ships
        }

        [Fact]
        public void FunctionSwitchedOffWhileCustomizingIsSavedAndOffAtNextStart()
        {
            // A minimal user workbook: a header row plus the Font and Size rows, with no entries
            // for any control.
            string[][] sheet = { new[] { "Key", "English", "Tooltip", "Enable" }, new[] { "Font", "Tahoma" }, new[] { "Size", "8.25" } };
            TestStrings.WriteWorkbook(TestStrings.UserWorkbookPath, sheet);
            // This library is built after the workbook is written, so it reads the sheet above.
            var main = new frmMain(Made(new PMxStrings("English")));
            // Shown so that the label's Visible reflects its own state. A control on a form that
            // is not shown reports Visible as false.
            main.Show();
            var label = (Label)Get(main, "lblMainPopStats");
            Assert.True(label.Visible);
            // With the editing flag set, a label click is expected to switch the label off. The
            // key is the form name, a dot and the control name.
            project.edittingPMxStrings = true;
            Call(main, "lbl_Click", label, EventArgs.Empty);
            Assert.Contains("frmMain.lblMainPopStats", project.StringLibrary.disabledStrings);

            string saved = Path.Combine(dir, "custom.xls");
            dialogs.Answers["DialogForm"] = f =>
            {
                ComboBox name = AllControls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.Visible);
                // The save dialog is given the full path of custom.xls in dir.
                name.Text = saved;
                AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
            };
            // A new EditPMxStrings writes the strings, including the disabled key, through the
            // save dialog answered above.
            Call(new EditPMxStrings(project, main), "btnSavePMxStrings_Click", null, EventArgs.Empty);

            // Copying the saved sheet over the user workbook makes the next PMxStrings read it, as
            // the program does when it next starts.
            File.Copy(saved, TestStrings.UserWorkbookPath, true);
            PMxStrings next = new PMxStrings("English");
            // Enable keys are the control key prefixed with "Enable.".
            Assert.Equal("disable", next.GetValueFromKey("Enable.frmMain.lblMainPopStats"));
            // Applying the new strings to the same window hides the switched-off label.
            next.SetStringsForForm(main);
            Assert.False(label.Visible);
            main.Dispose();
        }

        [Fact]
        public void ChangeLabelFontReachesAMainWindowLabelThroughTheShippedSheet()
        {
            // The shipped strings sheet in the test output folder becomes the user workbook, so
            // lblN gets its English text from it.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PMxStrings.xls"), TestStrings.UserWorkbookPath, true);
            var main = new frmMain(Made(new PMxStrings("English")));
            var label = (Label)Get(main, "lblN");
            project.LabelFontSize = 14f; // the saved size; the font dialog is cancelled
            // With the font dialog cancelled, the handler is expected to apply the saved size to
            // the window's labels.
            Call(main, "changeLabelFont_MenuClick", null, EventArgs.Empty);
            Assert.Equal(14f, label.Font.Size);
            Assert.Equal("Population size (N)", label.Text);
            main.Dispose();
        }

        [Fact]
        public void SheetWithASecondLanguageLoadsAndTheLanguageIsListed()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PMxStrings.xls"), TestStrings.UserWorkbookPath, true);
            string deutsch = Path.Combine(dir, "deutsch.xls");
            // Columns after Enable hold further languages. Here Deutsch has its own Font and Size
            // rows and one translated label.
            TestStrings.WriteWorkbook(deutsch, new[] { new[] { "Key", "English", "Tooltip", "Enable", "Deutsch" }, new[] { "Font", "Tahoma", null, null, "Arial" },
                new[] { "Size", "8.25", null, null, "9" }, new[] { "frmMain.lblN", "Population size (N)", null, null, "Populationsgröße (N)" } });
            var main = new frmMain(Made(TestStrings.English()));
            dialogs.Shown.Clear();
            dialogs.Answers["DialogForm"] = f =>
            {
                AllControls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.Visible).Text = deutsch;
                AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            };
            // Loading the sheet should show only one message: the new settings apply from the next
            // start.
            Call(new EditPMxStrings(project, main), "btnLoadStrings_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "MessageBoxForm: New functionality settings will take effect the next time that PMx is opened." }, dialogs.Shown);
            // A second main window on the same project reads the languages as it is built, so
            // Deutsch should appear in its language menu.
            var next = new frmMain(project);
            Assert.Contains("Deutsch", ((ToolStripMenuItem)Get(next, "LanguageMenuItem")).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            main.Dispose();
            next.Dispose();
        }

        [Fact]
        public void GoalsChartUnderATranslatedYearTitleAnnotatesItsYears()
        {
            // TestStrings.Load builds a library for the named language from these rows. The Year
            // key's Deutsch value becomes the goals axis title.
            PMxStrings deutsch = TestStrings.Load("Deutsch", new[] { new[] { "Key", "English", "Tooltip", "Enable", "Deutsch" },
                new[] { "Font", "Tahoma", null, null, "Arial" }, new[] { "Size", "8.25", null, null, "9" }, new[] { "Year", "Year", null, null, "Jahr" } });
            var main = new frmMain(Made(deutsch));
            var axis = ((C1.Win.C1Chart.C1Chart)Get(main, "chartGoals")).ChartArea.AxisX;
            Assert.Equal("Jahr", axis.Text);
            Assert.Equal(C1.Win.C1Chart.AnnotationMethodEnum.Values, axis.AnnoMethod); // the year numbers, as under "Year"
            main.Dispose();
        }

        /// <summary>
        /// Yields every descendant depth-first, each control before its own children, so controls
        /// nested deep in a file dialog are reached. It is lazy: nothing is visited until the
        /// result is enumerated.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        [Fact]
        public void LostMoveEditedInTheMovesWindowEndsManagementAndFollowUp()
        {
            Made(TestStrings.English());
            // Animal 5 is a living male born 2008-03-01.
            Individual ind = project.GenPopulation.GetIndividual("5");
            var moves = new frmMoves(project);
            // Loads the animal's moves. With one move the grid has the header row plus one data
            // row.
            moves.fillIndMoves(ind, true);
            var grid = (C1FlexGrid)Get(moves, "fgMoves");
            Assert.Equal(2, grid.Rows.Count);
            // Column 4 takes the date out and column 6 the move type out, as the assertions on
            // GoneDate and typeout below confirm.
            grid[1, 4] = "2015-06-01";
            grid[1, 6] = "Lost";
            Call(moves, "btnApplyMoveEdits_Click", null, EventArgs.Empty);
            Assert.Equal(MoveType.Lost, ind.gMoves.Single().typeout);
            Assert.Equal(new DateTime(2015, 6, 1), ind.GoneDate);
            // A lost move is expected to end genetic management, set the lost and ltf flags, and
            // mark the project data as changed.
            Assert.False(ind.GenManaged);
            Assert.True(ind.Lost);
            Assert.True(ind.ltf);
            Assert.True(project.IndGDataChanged);
        }

        [Fact]
        public void MoveAddedInTheMovesWindowWithOnlyADateInIsSavedBesideTheOldOne()
        {
            Made(TestStrings.English());
            Individual ind = project.GenPopulation.GetIndividual("5");
            var moves = new frmMoves(project);
            moves.fillIndMoves(ind, true);
            var grid = (C1FlexGrid)Get(moves, "fgMoves");
            // Raising the row count to 3 adds one empty row for a new move.
            grid.Rows.Count = 3;
            // Only column 1, the date in, is filled; the handler is expected to keep this partial
            // move.
            grid[2, 1] = "2015-06-01";
            Call(moves, "btnApplyMoveEdits_Click", null, EventArgs.Empty);
            // The old move starts at birth, 2008-03-01, and the new one follows it, both kept in
            // date order.
            Assert.Equal(new[] { new DateTime(2008, 3, 1), new DateTime(2015, 6, 1) }, ind.gMoves.Select(m => m.datein));
        }

        [Fact]
        public void IndividualWindowShowsTheRecordAndOpensTheParents()
        {
            Made(TestStrings.English());
            // Opens a record window for ID 4, a female born 2006-03-01.
            frmIndividual.OpenIndividualFormsFromString("4", project);
            // DoEvents lets the new form finish showing, so it appears in Application.OpenForms.
            Application.DoEvents();
            var record = Application.OpenForms.OfType<frmIndividual>().Single();
            Assert.Equal("Sex: Female", ((Label)Get(record, "lblSex")).Text);
            Assert.Equal("DOB: 2006-03-01", ((Label)Get(record, "lblDOB")).Text);
            // Clicking the sire label opens animal 1, so two record windows exist, each titled by
            // ID.
            Call(record, "lblSire_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "1", "4" }, Application.OpenForms.OfType<frmIndividual>().Select(f => f.Text).OrderBy(t => t));
            // ToList copies the forms first, because closing a form changes OpenForms during the
            // loop.
            foreach (frmIndividual f in Application.OpenForms.OfType<frmIndividual>().ToList()) f.Close();
        }

        [Fact]
        public void IndividualWindowOfAFemaleInAFemaleOnlyProjectShowsHerLifeExpectancy()
        {
            string ped = Path.Combine(dir, "females.csv");
            // Females only, one unknown sire per young, and an analysis date of 2011.
            File.WriteAllLines(ped, new[] { "STUD_ID;SIRE;DAM;SEX;BIRTHDATE;DEATHDATE", "1;WILD;WILD;F;2000-01-01;", "2;WILD;WILD;F;2000-01-01;2007-06-01",
                "3;UNK;1;F;2004-04-01;", "4;UNK;1;F;2006-04-01;2008-09-01", "5;UNK;2;F;2005-04-01;", "6;UNK;3;F;2008-04-01;" });
            project = new PMxProject("females", "", ped, TestStrings.English());
            project.GenAnalysisDate = new DateTime(2011, 1, 1);
            project.Initialize();
            Assert.False(project.Demog.IsMaleLifeTable);
            Individual ind = project.GenPopulation.GetIndividual("3");
            frmIndividual.OpenIndividualFormsFromString("3", project);
            var record = Application.OpenForms.OfType<frmIndividual>().Single();
            // The expected text joins her age in years with the female model life table's
            // expectancy for her, using the same calls the window is expected to use.
            Assert.Equal("Age/Life Ex: " + ind._GetAgeYears() + "/" + project.Demog.FemaleModelLT._GetIndividualsEx(ind), ((Label)Get(record, "lblAge")).Text);
            record.Close();
        }

        [Fact]
        public void RevertAnsweredNoLeavesTheNextApplyKeepingThePairs()
        {
            var main = new frmMain(Made(TestStrings.English()));
            // A pair of 1 and his daughter 4 is made before Revert.
            project.Pairs.Add(project.GenPopulation.DoPair("1", "4", 1.0, 1.0));
            dialogs.Answers["MessageBoxForm"] = f => f.DialogResult = DialogResult.No;
            // The Revert button itself is passed as sender.
            Call(main, "btnRevert_Click", Get(main, "btnRevert"), EventArgs.Empty);
            // Apply selection after a No must not drop the pair.
            Call(main, "btnSelection_Click", null, EventArgs.Empty);
            Assert.Equal("1 x 4", string.Join(",", project.Pairs.Select(p => p.Sire.ID.Trim() + " x " + p.Dam.ID.Trim())));
            main.ClearCurrentProject();
            main.Dispose();
        }

        [Fact]
        public void SaveProjectDropsANonNumericOffspringEntryAndWritesTheRest()
        {
            PMxProject.ProjectFolder = dir;
            var main = new frmMain(Made(TestStrings.English()));
            project.ProjectFile = "studbook.pmxproj";
            var recs = (C1FlexGrid)Get(main, "fgRecs");
            // The last fgRecs column holds the Individual. Rows start at 1 to skip the header.
            int row = Enumerable.Range(1, recs.Rows.Count - 1).First(r => ((Individual)recs[r, recs.Cols.Count - 1]).ID.Trim() == "4");
            // The fourth column from the end takes offspring in the [a|b] form. "abc" is not
            // numeric and should be dropped, while 2 is kept.
            recs[row, recs.Cols.Count - 4] = "[abc|2]";
            // File > Save project
            main.menuFileSaveProject_Click(null, EventArgs.Empty);
            // RecFile.txt is semicolon-separated, and field 5 holds the offspring count.
            Assert.Contains(File.ReadAllLines(Path.Combine(project.WorkingFolder, "RecFile.txt")), l => l.Split(';')[0].Trim() == "4" && l.Split(';')[5] == "2");
            main.ClearCurrentProject();
            main.Dispose();
        }

        [Fact]
        public void AnimalsEnteredInAddAnimalsAreWrittenAndShownAgain()
        {
            Made(TestStrings.English());
            var add = new frmAddAnimals(project);
            var grid = (C1FlexGrid)Get(add, "fgInds");
            // Columns 0 to 2 take the ID, sire and dam: new animal n7, with 5 as sire and 4 as
            // dam.
            grid[1, 0] = "n7";
            grid[1, 1] = "5";
            grid[1, 2] = "4";
            Call(add, "btnAccept_Click", null, EventArgs.Empty);
            // The new ID comes back upper-cased.
            Assert.Equal(new List<string> { "N7" }, add.newIDs);
            // Index 2 is the first animal's line. Fields that were not entered are written as
            // Unknown, False or blank.
            Assert.Equal("ID: N7; 5; 4; Unknown; Unknown; False; False; ; ; Unknown; ", File.ReadAllLines(Path.Combine(project.WorkingFolder, "NewAnimals.txt"))[2]);
            var again = (C1FlexGrid)Get(new frmAddAnimals(project), "fgInds");
            // When read back into a new window's grid, values carry a leading space.
            Assert.Equal(" N7", again[1, 0]);
            Assert.Equal(" 5", again[1, 1]);
        }

        [Fact]
        public void AddAnimalsOpensAgainAfterANoteWithASemicolon()
        {
            Made(TestStrings.English());
            var add = new frmAddAnimals(project);
            var grid = (C1FlexGrid)Get(add, "fgInds");
            grid[1, 0] = "n7";
            // Column 10 takes the note. Its semicolon is also the file's field separator, and the
            // note must still come back whole.
            grid[1, 10] = "ill; treated";
            Call(add, "btnAccept_Click", null, EventArgs.Empty);
            var again = (C1FlexGrid)Get(new frmAddAnimals(project), "fgInds");
            Assert.Equal(" ill; treated", again[1, 10]);
        }
    }
}
