/*
 * Tests the strings workbook lookup, date parsing and conversion, and the parsing of sex and dates
 * on Individual. TestStrings builds an HSSF workbook from string rows, loads a PMxStrings from it
 * and deletes the file again. English() caches a keyless library in the static
 * PMxWarning.StringLibrary so that later tests can share it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using PMxCoreData;
using Xunit;

namespace PMx.Tests
{
    /// <summary>
    /// Writes a strings workbook where PMxStrings looks first (the per-user data folder) and sets
    /// the static string library every part reads.
    /// </summary>
    public static class TestStrings
    {
        /// <summary>
        /// Load writes to and deletes one fixed path, so this lock keeps tests that xUnit runs in
        /// parallel from overwriting or deleting each other's workbook.
        /// </summary>
        private static readonly object Gate = new object();

        public static string UserWorkbookPath
        {
            // GetDirectoryName drops the last folder of LocalUserAppDataPath, so the workbook
            // lands in that folder's parent.
            get { return Path.Combine(Path.GetDirectoryName(Application.LocalUserAppDataPath), "PMxStrings.xls"); }
        }

        /// <summary>
        /// A null entry in rows leaves its cell uncreated, so a null and an empty string are
        /// different in the sheet; the btnHelp row relies on this with "" in its Deutsch column.
        /// </summary>
        public static void WriteWorkbook(string path, string[][] rows)
        {
            var wb = new HSSFWorkbook();
            var sheet = wb.CreateSheet("Strings");
            for (int r = 0; r < rows.Length; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    if (rows[r][c] != null) row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            // The using block closes the file before PMxStrings opens it.
            using (var fs = File.Create(path)) wb.Write(fs);
        }

        /// <summary>Loads a library from the given rows, then removes the workbook again.</summary>
        public static PMxStrings Load(string language, string[][] rows)
        {
            lock (Gate)
            {
                WriteWorkbook(UserWorkbookPath, rows);
                // The finally clause deletes the workbook even when the constructor throws, so the
                // next Load never picks up a stale file.
                try { return new PMxStrings(language); }
                finally { File.Delete(UserWorkbookPath); }
            }
        }

        /// <summary>An English library with no keys: every lookup gives back its key.</summary>
        public static PMxStrings English()
        {
            // The library is only built when the static is null; a library already set elsewhere
            // is returned unchanged.
            if (PMxWarning.StringLibrary == null)
                PMxWarning.StringLibrary = Load("English", new[] { new[] { "Key", "English" }, new[] { "Font", "Tahoma" }, new[] { "Size", "8.25" } });
            return PMxWarning.StringLibrary;
        }
    }

    public class CoreDataTests
    {
        /// <summary>
        /// The columns are Key, English, Tip, Switch and Deutsch. The last row repeats
        /// frmMain.btnOK so the duplicate gets reported.
        /// </summary>
        private static readonly string[][] Sheet =
        {
            new[] { "Key", "English", "Tip", "Switch", "Deutsch" },
            new[] { "Font", "Tahoma", null, null, "Arial" },
            new[] { "Size", "9", null, null, "10" },
            new[] { "frmMain.btnOK", "OK", "Accept the values", null, "Annehmen" },
            new[] { "frmMain.btnHelp", "Help", null, "disable", "" },
            new[] { "frmMain.btnOK", "Duplicate", null, null, null },
        };

        [Fact]
        public void StringsWorkbookGivesTextTipSwitchAndFallbacks()
        {
            // The test passes "deutsch" in lower case and expects the "Deutsch" column to be used.
            var de = TestStrings.Load("deutsch", Sheet);
            Assert.Equal("Annehmen", de.LookupValueFromKey("frmMain.btnOK"));
            Assert.Equal("Help", de.LookupValueFromKey("frmMain.btnHelp")); // blank cell: column 1
            Assert.Equal("Accept the values", de.GetValueFromKey("Tip.frmMain.btnOK"));
            Assert.Contains("frmMain.btnHelp", de.disabledStrings);
            Assert.Equal("enable", de.GetValueFromKey("Enable.frmMain.toolStripMenuEnblFxns"));
            Assert.Contains("Duplicate Key: frmMain.btnOK", de.MissingStrings);
            // The Size row's Deutsch cell, "10", sets the font size.
            Assert.Equal(10f, de.myFont.Size);

            // For a missing key, GetValueFromKey gives "", LookupValueFromKey gives the key
            // itself, and the key is added to MissingStrings.
            Assert.Equal("", de.GetValueFromKey("No.such.key"));
            Assert.Equal("No.such.key", de.LookupValueFromKey("No.such.key"));
            Assert.Contains("No.such.key", de.MissingStrings);

            // With no column for the language, lookups fall back to the English column.
            var unknownLanguage = TestStrings.Load("Klingon", Sheet);
            Assert.Equal("OK", unknownLanguage.LookupValueFromKey("frmMain.btnOK"));
        }

        [Fact]
        public void DatesParseInUsEuropeanAndIsoForms()
        {
            Assert.Equal(new DateTime(2000, 8, 15), PMxDates.ParseDate("8/15/2000"));
            Assert.Equal(new DateTime(2000, 8, 15), PMxDates.ParseDate("2000-Aug-15"));
            Assert.Equal(new DateTime(1999, 1, 1), PMxDates.ParseDate("1999"));
            // A two-digit year is expected to give default(DateTime).
            Assert.Equal(default(DateTime), PMxDates.ParseDate("8/5/20"));
            // The same text gives day-month under en-GB and month-day under en-US.
            Assert.Equal(new DateTime(2000, 8, 5), PMxDates.StringToDate("5/8/2000", new CultureInfo("en-GB")));
            Assert.Equal(new DateTime(2000, 5, 8), PMxDates.StringToDate("5/8/2000", new CultureInfo("en-US")));
            Assert.Equal("20000805", PMxDates.DateToString(new DateTime(2000, 8, 5)));
            // 30.4375 is 365.25 / 12.
            Assert.Equal(30.4375, PMxDates.ConvertUnitToDays(AgeClassUnitType.months));
            // Assert.Throws needs the exact type, so an unknown unit must throw plain Exception.
            Assert.Throws<Exception>(() => PMxDates.ConvertUnitToDays((AgeClassUnitType)99));
        }

        [Fact]
        public void IndividualParsesSexAndDates()
        {
            TestStrings.English();
            var ind = new Individual();
            ind._SetSex("m");
            Assert.Equal(SexCode.Male, ind.Sex);
            ind._SetSex("Female");
            Assert.Equal(SexCode.Female, ind.Sex);
            ind._SetSex("abnormal");
            Assert.Equal(SexCode.Abnormal, ind.Sex);
            ind._SetSex("");
            Assert.Equal(SexCode.Unknown, ind.Sex);
            ind._SetBirthDate("2001-03-04");
            ind._SetDeathDate("6/30/2010");
            Assert.Equal(new DateTime(2001, 3, 4), ind.BirthDate);
            Assert.Equal(new DateTime(2010, 6, 30), ind.DeathDate);
        }
    }
}
