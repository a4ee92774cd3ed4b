/*
 * Saves an age-based stage container to a text file with one value per line, and loads it back.
 * The writer and the reader walk the same fixed order, so a field added to one must be added to
 * the other at the same place. WriteList and ReadList store a string list as a count line followed
 * by that many lines. The reader builds the stages, Mx list and filter in locals and assigns them
 * only once the whole file has been read, then rebuilds the projection matrix. I/O and parse
 * failures show a warning instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using PMxCoreData;

namespace Demography
{
    /// <summary>
    /// The age-based stage table's .dat file, one value per line: "AgeBasedStages", the sex and
    /// age unit codes, the number of stages, then age class duration, birth flow code, IsImported,
    /// lambda and R0. Each stage follows in the order AgeBasedStage reads it (index, label, age in
    /// days, start index, duration, 16 values, changes). The model Mx, the last model age with
    /// survivors and the filter close the file. ReadAgeBasedStageDefinitionsFromDatFile reads the
    /// same layout up to the end of the stages.
    /// </summary>
    public partial class AgeBasedStageContainer
    {
        /// <summary>
        /// With a working folder the table goes to its file there (e.g. MaleAgeBasedStageTable.dat,
        /// MonoeciousAgeBasedStageTable.dat); otherwise to filename.
        /// </summary>
        public void WriteAgeBasedStagesToDatFile(string filename, string workingFolder)
        {
            // The folder is joined by plain concatenation, so it must end with a separator:
            // "work/" with a Female table gives "work/FemaleAgeBasedStageTable.dat".
            if (workingFolder != null)
            {
                // A hermaphrodite table is named Monoecious; any other sex uses its enum name.
                string name = Sex == SexCode.Hermaphrodite ? "Monoecious" : Sex.ToString();
                filename = workingFolder + name + "AgeBasedStageTable.dat";
            }
            try
            {
                using (TextWriter tw = new StreamWriter(filename))
                {
                    tw.WriteLine("AgeBasedStages");
                    // Enums are stored as integers and cast back on reading, so their numeric
                    // values must stay stable for saved files to load.
                    tw.WriteLine(((int)Sex).ToString());
                    tw.WriteLine(((int)AgeUnit).ToString());
                    tw.WriteLine(AgeBasedStages.Count.ToString());
                    tw.WriteLine(AgeClassDuration.ToString());
                    tw.WriteLine(((int)BirthFlowType).ToString());
                    tw.WriteLine(IsImported.ToString());
                    // The "R" format writes a double so that it parses back to the same value.
                    tw.WriteLine(Lambda.ToString("R"));
                    tw.WriteLine(R0.ToString("R"));
                    foreach (AgeBasedStage s in AgeBasedStages)
                    {
                        tw.WriteLine(s.StageIndex.ToString());
                        tw.WriteLine(s.StageLabel);
                        tw.WriteLine(s.AgeDays.ToString());
                        tw.WriteLine(s.AgeBasedStageModelStartIndex.ToString());
                        tw.WriteLine(s.AgeBasedStageDuration.ToString());
                        // These 16 values must stay in the order AgeBasedStage's reading
                        // constructor expects them.
                        double[] values = { s.SxMatrix, s.GxMatrix, s.FxMatrix, s.SurvivalPerProjectionInterval, s.MxPerProjectionInterval,
                            s.Mx, s.Lx, s.midLx, s.Vx, s.Ex, s.Cx, s.RiskMortality, s.RiskFecundity, s.Births, s.Deaths, s.BirthsToUnkAgeParents };
                        foreach (double v in values) { tw.WriteLine(v.ToString("R")); }
                        // The count comes first so the reader knows how many four-line changes
                        // follow.
                        tw.WriteLine(s.Changes.Count.ToString());
                        foreach (AgeBasedStage.TableChange c in s.Changes)
                        {
                            tw.WriteLine(((int)c.variable).ToString());
                            tw.WriteLine(c.from.ToString("R"));
                            tw.WriteLine(c.to.ToString("R"));
                            tw.WriteLine(c.text);
                        }
                    }
                    // The Mx list is stored as its count followed by that many values.
                    tw.WriteLine(modelMx.Count.ToString());
                    foreach (double mx in modelMx) { tw.WriteLine(mx.ToString("R")); }
                    tw.WriteLine(finalModelIndex.ToString());
                    tw.WriteLine(finalModelLx.ToString("R"));
                    tw.WriteLine(finalModelMidLx.ToString("R"));

                    tw.WriteLine(FilterInfo.Association);
                    tw.WriteLine(FilterInfo.CommonName);
                    tw.WriteLine(FilterInfo.CompiledBy);
                    // Dates are written in the current culture's short date format, which is why
                    // the reader is given the culture to parse them with.
                    tw.WriteLine(FilterInfo.CurrentThu.ToShortDateString());
                    tw.WriteLine(FilterInfo.Dates);
                    tw.WriteLine(FilterInfo.EndDate.ToShortDateString());
                    tw.WriteLine(FilterInfo.ExportedOn.ToShortDateString());
                    tw.WriteLine(FilterInfo.FileName);
                    tw.WriteLine(FilterInfo.Locations);
                    // A null list is written as an empty one.
                    WriteList(tw, FilterInfo.OtherFilters);
                    tw.WriteLine(FilterInfo.ScientificName);
                    tw.WriteLine(FilterInfo.Scope);
                    tw.WriteLine(FilterInfo.SoftwareVersion);
                    tw.WriteLine(FilterInfo.Source);
                    tw.WriteLine(FilterInfo.SourceProject);
                    tw.WriteLine(FilterInfo.StartDate.ToShortDateString());
                    WriteList(tw, FilterInfo.text);
                    tw.WriteLine(((int)FilterInfo.Type).ToString());
                    tw.WriteLine(FilterInfo.User);
                    tw.WriteLine(((int)FilterInfo.Sex).ToString());
                }
            }
            catch
            {
                // On any failure the table is reported as not saved, and the file may be left
                // partly written.
                new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table was not saved.")).DisplayMessage();
            }
        }

        private static void WriteList(TextWriter tw, List<string> list)
        {
            // A zero count makes ReadList return an empty list, so a null list comes back as an
            // empty one.
            if (list == null) { tw.WriteLine("0"); return; }
            tw.WriteLine(list.Count.ToString());
            foreach (string s in list) { tw.WriteLine(s); }
        }

        private static List<string> ReadList(TextReader tr)
        {
            List<string> list = new List<string>();
            // A count of zero or less reads no lines and returns an empty list.
            int n = Convert.ToInt32(tr.ReadLine());
            for (int i = 0; i < n; i++) { list.Add(tr.ReadLine()); }
            return list;
        }

        /// <summary>
        /// Restores the whole table from its .dat file, reading the filter's dates in the culture
        /// they were saved in, and rebuilds the projection matrix. A new import marks the table as
        /// imported. Returns false, after a warning, when the file is not an age-based stage table
        /// or cannot be read.
        /// </summary>
        public bool ReadAgeBasedStagesFromDatFile(string filename, string workingFolder, CultureInfo culture, bool newImport)
        {
            try
            {
                using (StreamReader sr = new StreamReader(filename))
                {
                    // The first line must be the marker, or nothing else is read and nothing is
                    // changed.
                    if (sr.ReadLine() != "AgeBasedStages")
                    {
                        new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Importing Age-Based Stage Table"),
                            PMxWarning.StringLibrary.LookupValueFromKey("Selected file is not an age-based stage table - file not read.")).DisplayMessage();
                        return false;
                    }
                    // The file's sex line is skipped, so a table saved for another sex loads under
                    // this container's Sex.
                    sr.ReadLine(); // sex: the container keeps its own
                    AgeUnit = (AgeClassUnitType)Convert.ToInt32(sr.ReadLine());
                    int nStages = Convert.ToInt32(sr.ReadLine());
                    AgeClassDuration = Convert.ToInt32(sr.ReadLine());
                    BirthFlowType = (DemoEnums.BirthFlowType)Convert.ToInt32(sr.ReadLine());
                    // The file's flag is only combined with newImport further down, after reading
                    // succeeds.
                    bool imported = Convert.ToBoolean(sr.ReadLine());
                    // Lambda and R0 are skipped because UpdateProjectionMatrix recomputes them
                    // after loading.
                    sr.ReadLine(); // lambda and R0 are solved again below
                    sr.ReadLine();

                    List<AgeBasedStage> stages = new List<AgeBasedStage>();
                    // Each stage's constructor reads that stage's own lines from sr, which leaves
                    // the reader at the next stage.
                    for (int i = 0; i < nStages; i++) { stages.Add(new AgeBasedStage(0, null, sr)); }

                    List<double> mx = new List<double>();
                    int nMx = Convert.ToInt32(sr.ReadLine());
                    for (int i = 0; i < nMx; i++) { mx.Add(Convert.ToDouble(sr.ReadLine())); }
                    // Unlike the stages, these three fields are set as soon as they are read,
                    // before the rest of the file is checked.
                    finalModelIndex = Convert.ToInt32(sr.ReadLine());
                    finalModelLx = Convert.ToDouble(sr.ReadLine());
                    finalModelMidLx = Convert.ToDouble(sr.ReadLine());

                    Genetics.Population.FilterInfo f = new Genetics.Population.FilterInfo();
                    f.Association = sr.ReadLine();
                    f.CommonName = sr.ReadLine();
                    f.CompiledBy = sr.ReadLine();
                    // Dates are parsed with the culture passed in rather than the current one.
                    f.CurrentThu = PMxDates.StringToDate(sr.ReadLine(), culture);
                    f.Dates = sr.ReadLine();
                    f.EndDate = PMxDates.StringToDate(sr.ReadLine(), culture);
                    f.ExportedOn = PMxDates.StringToDate(sr.ReadLine(), culture);
                    f.FileName = sr.ReadLine();
                    f.Locations = sr.ReadLine();
                    f.OtherFilters = ReadList(sr);
                    f.ScientificName = sr.ReadLine();
                    f.Scope = sr.ReadLine();
                    f.SoftwareVersion = sr.ReadLine();
                    f.Source = sr.ReadLine();
                    f.SourceProject = sr.ReadLine();
                    f.StartDate = PMxDates.StringToDate(sr.ReadLine(), culture);
                    f.text = ReadList(sr);
                    f.Type = (SourceType)Convert.ToInt32(sr.ReadLine());
                    f.User = sr.ReadLine();
                    f.Sex = (SexCode)Convert.ToInt32(sr.ReadLine());

                    // These assignments come after every read has succeeded, so a read failure
                    // leaves the previous stages, Mx and filter in place.
                    AgeBasedStages = stages;
                    modelMx = mx;
                    FilterInfo = f;
                    // Once imported, a table stays imported: a file saved with True loads as
                    // imported even when newImport is false.
                    IsImported = newImport || imported;
                }
            }
            catch
            {
                // A missing file or an unparsable line lands here: the method returns false
                // without rebuilding the projection matrix.
                new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Importing Age-Based Stage Table"),
                    PMxWarning.StringLibrary.LookupValueFromKey("Age-Based Stage Table file cannot be read.")).DisplayMessage();
                return false;
            }
            // This runs outside the try, so its exceptions are not caught here and reach the
            // caller.
            UpdateProjectionMatrix();
            return true;
        }
    }
}
