using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PMxCoreData;

namespace Demography
{
    /// <summary>
    /// Reading the generic stages from their CSV files and saving and restoring them in the
    /// working folder's .dat file.
    /// </summary>
    public partial class GenericStageContainer
    {
        /// <summary>
        /// The stages file holds one stage label per line (the first comma-separated field). The
        /// transitions and Mx files hold a square matrix with one row per line: the value in row i,
        /// column j is the flow from stage j into stage i. Fertilities are then derived from them.
        /// </summary>
        private void InitializeStagesFromCSVFiles(string stagesFile, string transitionsFile, string mxFile)
        {
            List<string> labels = File.ReadAllLines(stagesFile).Where(l => l.Trim() != "")
                .Select(l => l.Split(',')[0].Trim().Trim('"')).ToList();
            double[,] transitions = ReadCSVMatrix(transitionsFile, labels.Count);
            double[,] mx = ReadCSVMatrix(mxFile, labels.Count);

            StagesList = new List<GenericStage>();
            for (int i = 0; i < labels.Count; i++)
            {
                StagesList.Add(new GenericStage(i, labels[i], transitions, mx, null, null));
            }
            TransitionsImported = true;
            MxImported = true;
            FertilitiesImported = false;
        }

        private static double[,] ReadCSVMatrix(string file, int n)
        {
            double[,] matrix = new double[n, n];
            string[] lines = File.ReadAllLines(file).Where(l => l.Trim() != "").ToArray();
            for (int i = 0; i < n; i++)
            {
                string[] values = lines[i].Split(',');
                for (int j = 0; j < n; j++)
                {
                    matrix[i, j] = Convert.ToDouble(values[j].Trim());
                }
            }
            return matrix;
        }

        /// <summary>
        /// Name of the stage file in the working folder, e.g. FemaleGenericStagesFile.dat; a
        /// monoecious model's is MonoeciousGenericStagesFile.dat.
        /// </summary>
        private string DatFileName(string workingFolder)
        {
            string name = Sex == SexCode.Hermaphrodite ? "Monoecious" : Sex.ToString();
            return workingFolder + name + "GenericStagesFile.dat";
        }

        /// <summary>
        /// One value per line: "GenericStages", the three imported flags, the number of stages,
        /// then for each stage its index, label, transitions, Mx and fertilities (one per stage)
        /// and its recorded changes.
        /// </summary>
        public void WriteStagesToDatFile(string workingFolder)
        {
            try
            {
                using (TextWriter tw = new StreamWriter(DatFileName(workingFolder)))
                {
                    tw.WriteLine("GenericStages");
                    tw.WriteLine(TransitionsImported.ToString());
                    tw.WriteLine(MxImported.ToString());
                    tw.WriteLine(FertilitiesImported.ToString());
                    tw.WriteLine(StagesList.Count.ToString());
                    foreach (GenericStage s in StagesList)
                    {
                        tw.WriteLine(s.StageIndex.ToString());
                        tw.WriteLine(s.StageLabel);
                        foreach (double v in s.TransitionList.Concat(s.MxList).Concat(s.FertilityList)) { tw.WriteLine(v.ToString("R")); }
                        tw.WriteLine(s.Changes.Count.ToString());
                        foreach (GenericStage.TableChange c in s.Changes)
                        {
                            tw.WriteLine(((int)c.variable).ToString());
                            tw.WriteLine(c.stageIndex.ToString());
                            tw.WriteLine(c.from.ToString("R"));
                            tw.WriteLine(c.to.ToString("R"));
                            tw.WriteLine(c.text);
                        }
                    }
                }
            }
            catch
            {
                new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Generic stages were not saved.")).DisplayMessage();
            }
        }

        private void RestoreStagesFromDatFile(string filePath)
        {
            using (StreamReader sr = new StreamReader(filePath))
            {
                if (sr.ReadLine() != "GenericStages")
                {
                    throw new Exception("Demography.GenericStagesFileNotRead");
                }
                TransitionsImported = Convert.ToBoolean(sr.ReadLine());
                MxImported = Convert.ToBoolean(sr.ReadLine());
                FertilitiesImported = Convert.ToBoolean(sr.ReadLine());
                int n = Convert.ToInt32(sr.ReadLine());
                double[,] transitions = new double[n, n];
                double[,] mx = new double[n, n];
                double[,] fertilities = new double[n, n];
                List<string> labels = new List<string>();
                List<List<GenericStage.TableChange>> changes = new List<List<GenericStage.TableChange>>();
                for (int j = 0; j < n; j++)
                {
                    sr.ReadLine(); // the stage index is its position
                    labels.Add(sr.ReadLine());
                    foreach (double[,] matrix in new[] { transitions, mx, fertilities })
                    {
                        for (int i = 0; i < n; i++) { matrix[i, j] = Convert.ToDouble(sr.ReadLine()); }
                    }
                    List<GenericStage.TableChange> stageChanges = new List<GenericStage.TableChange>();
                    int nChanges = Convert.ToInt32(sr.ReadLine());
                    for (int k = 0; k < nChanges; k++)
                    {
                        GenericStage.TableChange c = new GenericStage.TableChange();
                        c.variable = (DemoEnums.VariableModified)Convert.ToInt32(sr.ReadLine());
                        c.stageIndex = Convert.ToInt32(sr.ReadLine());
                        c.from = Convert.ToDouble(sr.ReadLine());
                        c.to = Convert.ToDouble(sr.ReadLine());
                        c.text = sr.ReadLine();
                        stageChanges.Add(c);
                    }
                    changes.Add(stageChanges);
                }
                StagesList = new List<GenericStage>();
                for (int j = 0; j < n; j++)
                {
                    StagesList.Add(new GenericStage(j, labels[j], transitions, mx, fertilities, changes[j]));
                }
            }
        }
    }
}
