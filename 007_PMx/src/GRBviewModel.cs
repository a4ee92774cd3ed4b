using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using PMxCoreData;

namespace Genetics
{
    /// <summary>
    /// The genome resource bank being made or edited: its members, the living individuals that
    /// could join it, and the gene diversity (GD) and founder genomes surviving (FGS) of each set.
    /// Edits stay in this object until SaveCurrentGRB puts the bank into the population's GRBs
    /// and writes it to the working folder.
    /// </summary>
    public class GRBviewModel
    {
        private Population m_Pop;
        private string m_Folder;
        private GRBAssumptions m_Settings = new GRBAssumptions();
        // The banks as they were opened or last saved; empty for a new bank.
        private List<GenomeResourceBank> m_Original;
        private List<Individual> m_Members = new List<Individual>();
        // Picked in a grid but not yet accepted or removed; shown only in the results.
        private List<Individual> m_Highlighted = new List<Individual>();
        private bool m_HighlightAdds;
        private List<Status> m_Candidates;

        /// <summary>
        /// The population's banks of the names given are edited as one, named after all of them;
        /// no name makes a new bank, "New GRB". Saved banks are written to folder.
        /// </summary>
        public GRBviewModel(Population pop, List<string> grbNames, string folder)
        {
            m_Pop = pop;
            m_Folder = folder;
            m_Original = pop.GRBs.Where(b => grbNames.Contains(b.GRBSettings.Name)).ToList();
            NewSelections = new List<string>();
            DisplayAll = true;
            if (m_Original.Count == 0)
                GRBName = "New GRB";
            else
                GRBName = string.Join("+", m_Original.Select(b => b.GRBSettings.Name));
            RevertToOriginal();
        }

        public string GRBName { get; set; }

        /// <summary>
        /// Founders count in the gene drop only when the genetics settings include them, and a
        /// bank may hold founders, so banks are made only with that setting on.
        /// </summary>
        public bool GenFounderSetting { get { return m_Pop.InclFounders; } }

        public bool MalesOnly { get { return m_Settings.MalesOnly; } }
        public GRBAssumptions.MaxMethod Method { get { return m_Settings.Method; } }
        public int NSims { get { return m_Settings.NSims; } }

        /// <summary>
        /// How many individuals AutoGenerateGRB adds; 0 adds while the measure still rises.
        /// </summary>
        public int NIndAuto { get; set; }

        /// <summary>
        /// False shows only the members accepted since the bank was opened or saved.
        /// </summary>
        public bool DisplayAll { get; set; }

        /// <summary>
        /// IDs accepted since the bank was opened or saved.
        /// </summary>
        public List<string> NewSelections { get; private set; }

        public List<Individual> GRBIndDisplayList
        {
            get
            {
                if (DisplayAll)
                    return new List<Individual>(m_Members);
                return m_Members.Where(i => NewSelections.Contains(i.ID)).ToList();
            }
        }

        /// <summary>
        /// Living individuals of the analysed population (only males when MalesOnly) that are not
        /// in the bank, each with the bank's GD and FGS if it were added.
        /// </summary>
        public List<Status> Candidates
        {
            get
            {
                if (m_Candidates == null)
                {
                    List<Individual> bank = analysed(m_Members);
                    List<Individual> pool = available().Where(i => !m_Members.Contains(i)).ToList();
                    double baseFgs;
                    double[] gd = gdIfAdded(bank, pool);
                    double[] fgs = fgsIfAdded(bank, pool, out baseFgs);
                    m_Candidates = new List<Status>();
                    for (int k = 0; k < pool.Count; k++)
                        m_Candidates.Add(new Status(pool[k], gd[k], fgs[k]));
                }
                return m_Candidates;
            }
        }

        /// <summary>
        /// The analysed population, the individuals available to bank, the bank, and, while
        /// individuals are picked, the bank with them added or taken out.
        /// </summary>
        public List<GRBStats> ResultsGridList
        {
            get
            {
                List<string> names = new List<string> { "Population", "Available", GRBName };
                List<Individual> bank = analysed(m_Members);
                List<List<Individual>> sets = new List<List<Individual>> { analysed(m_Pop.IndividualListActive), available(), bank };
                if (m_Highlighted.Count > 0)
                {
                    if (m_HighlightAdds)
                    {
                        names.Add(GRBName + " with selected");
                        sets.Add(bank.Union(analysed(m_Highlighted)).ToList());
                    }
                    else
                    {
                        names.Add(GRBName + " without selected");
                        sets.Add(bank.Except(m_Highlighted).ToList());
                    }
                }
                return StatsOf(names, sets);
            }
        }

        /// <summary>
        /// Size, GD, FGS (one gene drop of NSims iterations for all sets) and mean generation of
        /// each set; an empty set has zeros.
        /// </summary>
        public List<GRBStats> StatsOf(List<string> names, List<List<Individual>> sets)
        {
            double[] fgs = foundersSurviving(sets);
            List<GRBStats> stats = new List<GRBStats>();
            for (int k = 0; k < sets.Count; k++)
            {
                List<Individual> set = analysed(sets[k]);
                double gd = 0, gen = 0;
                if (set.Count > 0)
                {
                    gd = m_Pop.GetGDofIndividualList(set);
                    gen = m_Pop.GetMeanGen(set);
                }
                stats.Add(new GRBStats(names[k], sets[k].Count, Math.Round(gd, 4), Math.Round(fgs[k], 3), Math.Round(gen, 2)));
            }
            return stats;
        }

        public void ChangeSettings(bool maxFoundersSurviving, int nSims, bool malesOnly)
        {
            m_Settings.Method = maxFoundersSurviving ? GRBAssumptions.MaxMethod.FoundersSurviving : GRBAssumptions.MaxMethod.GeneDiversity;
            m_Settings.NSims = nSims;
            m_Settings.MalesOnly = malesOnly;
            m_Candidates = null;
        }

        /// <summary>
        /// The picked individuals are shown in the results as added (add) or taken out (!add).
        /// </summary>
        public void HighlightIndividuals(List<string> ids, bool add)
        {
            m_Highlighted = byID(ids);
            m_HighlightAdds = add;
        }

        public void AcceptSelections(List<string> ids)
        {
            foreach (Individual ind in byID(ids))
                addMember(ind);
            m_Highlighted.Clear();
            m_Candidates = null;
        }

        public void RemoveSelected(List<string> ids)
        {
            foreach (Individual ind in byID(ids))
            {
                m_Members.Remove(ind);
                NewSelections.Remove(ind.ID);
            }
            m_Highlighted.Clear();
            m_Candidates = null;
        }

        /// <summary>
        /// Back to the members the banks had when opened or last saved.
        /// </summary>
        public void RevertToOriginal()
        {
            m_Members = new List<Individual>();
            foreach (GenomeResourceBank grb in m_Original)
                foreach (Individual ind in grb.IndividualListGRB)
                    if (!m_Members.Contains(ind))
                        m_Members.Add(ind);
            NewSelections.Clear();
            m_Highlighted.Clear();
            m_Candidates = null;
        }

        /// <summary>
        /// Unsaved edits are dropped; the population's banks were never changed by them.
        /// </summary>
        public void DontSaveChanges()
        {
            RevertToOriginal();
        }

        /// <summary>
        /// Adds candidates one at a time, each the one that raises the bank's GD (or FGS) most,
        /// NIndAuto of them or, with 0, while the measure still rises. The order, with the
        /// measure after each addition, is written to fileName when one is given.
        /// </summary>
        public void AutoGenerateGRB(string fileName)
        {
            bool byFgs = m_Settings.Method == GRBAssumptions.MaxMethod.FoundersSurviving;
            List<Individual> bank = analysed(m_Members);
            List<Individual> pool = available().Where(i => !m_Members.Contains(i)).ToList();
            double current = bank.Count > 0 ? m_Pop.GetGDofIndividualList(bank) : 0;
            List<string> lines = new List<string> { "Rank\tID\tSex\tLocation\t" + (byFgs ? "FGS" : "GD") };
            int added = 0;
            while (pool.Count > 0 && (NIndAuto <= 0 || added < NIndAuto))
            {
                double[] value;
                if (byFgs)
                    value = fgsIfAdded(bank, pool, out current);
                else
                    value = gdIfAdded(bank, pool);
                int best = 0;
                for (int k = 1; k < pool.Count; k++)
                    if (value[k] > value[best])
                        best = k;
                if (NIndAuto <= 0 && bank.Count > 0 && !(value[best] > current))
                    break;
                Individual ind = pool[best];
                bank.Add(ind);
                addMember(ind);
                pool.RemoveAt(best);
                current = value[best];
                added++;
                lines.Add(added + "\t" + ind.ID + "\t" + ind.Sex + "\t" + ind.Location + "\t" + current.ToString(byFgs ? "0.000" : "0.0000"));
            }
            m_Highlighted.Clear();
            m_Candidates = null;
            if (fileName != null)
                File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Puts the bank into the population's GRBs, in place of one of the same name, and writes
        /// it to the working folder. Members keep the samples they had in the banks
        /// opened; a member without one gets a new sample record.
        /// </summary>
        public void SaveCurrentGRB()
        {
            GenomeResourceBank grb = new GenomeResourceBank();
            grb.GRBSettings.Name = GRBName;
            foreach (Individual ind in m_Members)
            {
                grb.IndividualListGRB.Add(ind);
                List<GRBSample> samples = m_Original.SelectMany(b => b.Samples).Where(s => s.SampledInd == ind).Distinct().ToList();
                if (samples.Count == 0)
                    samples.Add(new GRBSample(ind));
                grb.Samples.AddRange(samples);
            }
            int at = m_Pop.GRBs.FindIndex(b => b.GRBSettings.Name == GRBName);
            if (at >= 0)
            {
                detach(m_Pop.GRBs[at]);
                if (m_Pop.ActiveGRB == m_Pop.GRBs[at])
                    m_Pop.ActiveGRB = grb;
                m_Pop.GRBs[at] = grb;
            }
            else
                m_Pop.GRBs.Add(grb);
            attach(grb);
            writeGRBFile(grb, m_Folder);
            m_Original = new List<GenomeResourceBank> { grb };
            NewSelections.Clear();
        }

        public void ExportGRBToFile(string fileName)
        {
            List<string> lines = new List<string> { "ID\tSex\tLocation\tMK\tAge\tVx\tSire\tDam" };
            foreach (Individual ind in m_Members)
                lines.Add(ind.ID + "\t" + ind.Sex + "\t" + ind.Location + "\t" + ind.GetMKProp + "\t" + ind._GetAgeClass().Trim() + "\t" +
                          ind.GetVxProp + "\t" + ind.SireIDString + "\t" + ind.DamIDString);
            File.WriteAllLines(fileName, lines);
        }

        public void ExportCandidatesToFile(string fileName)
        {
            List<string> lines = new List<string> { "ID\tSex\tLocation\tMK\tGD if included\tFGS if included\tAge\tVx\tSire\tDam" };
            foreach (Status s in Candidates)
                lines.Add(s.ID + "\t" + s.Sex + "\t" + s.Location + "\t" + s.MKCurrentDisp + "\t" + s.GDinclDisplay + "\t" + s.FSGinclDisplay + "\t" +
                          s.AgeClass.Trim() + "\t" + s.VxDisplay + "\t" + s.SireIDString + "\t" + s.DamIDString);
            File.WriteAllLines(fileName, lines);
        }

        #region Bank files
        /// <summary>
        /// A bank is kept in the working folder as "name.grb.csv", one sample a row, where the
        /// main window's GRB tab reads it back.
        /// </summary>
        private static void writeGRBFile(GenomeResourceBank grb, string folder)
        {
            string name = grb.GRBSettings.Name;
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            using (StreamWriter writer = new StreamWriter(Path.Combine(folder, name + ".grb.csv"), false))
            using (CsvWriter csv = new CsvWriter(writer, CultureInfo.InvariantCulture))
                csv.WriteRecords(grb.Samples);
        }

        /// <summary>
        /// Records the bank on its individuals: its name in myGRBs and its samples in
        /// myGRBSamples.
        /// </summary>
        private static void attach(GenomeResourceBank grb)
        {
            foreach (GRBSample s in grb.Samples)
            {
                s.GRB = grb.GRBSettings.Name;
                if (!s.SampledInd.myGRBSamples.Contains(s))
                    s.SampledInd.myGRBSamples.Add(s);
            }
            foreach (Individual ind in grb.IndividualListGRB)
                if (!ind.myGRBs.Contains(grb.GRBSettings.Name))
                    ind.myGRBs.Add(grb.GRBSettings.Name);
        }

        private static void detach(GenomeResourceBank grb)
        {
            foreach (GRBSample s in grb.Samples)
                s.SampledInd.myGRBSamples.Remove(s);
            foreach (Individual ind in grb.IndividualListGRB)
                ind.myGRBs.Remove(grb.GRBSettings.Name);
        }
        #endregion

        #region Sets and measures
        private void addMember(Individual ind)
        {
            if (m_Members.Contains(ind))
                return;
            m_Members.Add(ind);
            NewSelections.Add(ind.ID);
        }

        private List<Individual> byID(List<string> ids)
        {
            List<Individual> inds = new List<Individual>();
            foreach (string id in ids)
            {
                Individual ind = m_Pop.GetIndividual(id);
                if (ind != null && !inds.Contains(ind))
                    inds.Add(ind);
            }
            return inds;
        }

        /// <summary>
        /// Only individuals in the kinship matrix have kinships; others are left out of the
        /// measures.
        /// </summary>
        private List<Individual> analysed(List<Individual> inds)
        {
            return inds.Where(i => i.iMatrix >= 0 && i.iMatrix < m_Pop.IndividualListMatrix.Count).ToList();
        }

        /// <summary>
        /// The living individuals of the analysed population that may be banked.
        /// </summary>
        private List<Individual> available()
        {
            return analysed(m_Pop.IndividualListActive).Where(i => i.Alive && (!m_Settings.MalesOnly || i.Sex == SexCode.Male)).ToList();
        }

        /// <summary>
        /// GD of the bank with each candidate added: 1 minus the mean of the kinship matrix of
        /// the n+1 individuals, self-kinships included, from the bank's kinship sum and the
        /// candidate's kinships to the bank.
        /// </summary>
        private double[] gdIfAdded(List<Individual> bank, List<Individual> pool)
        {
            double sum = 0;
            foreach (Individual i in bank)
                foreach (Individual j in bank)
                    sum += m_Pop.GetKinship(i, j);
            double n = bank.Count + 1;
            double[] gd = new double[pool.Count];
            for (int k = 0; k < pool.Count; k++)
            {
                double withC = sum + m_Pop.GetKinship(pool[k], pool[k]);
                foreach (Individual i in bank)
                    withC += 2.0 * m_Pop.GetKinship(pool[k], i);
                gd[k] = 1.0 - withC / (n * n);
            }
            return gd;
        }

        /// <summary>
        /// FGS of the bank with each candidate added, all from one gene drop; baseFgs is the
        /// bank's own FGS in that drop.
        /// </summary>
        private double[] fgsIfAdded(List<Individual> bank, List<Individual> pool, out double baseFgs)
        {
            List<List<Individual>> sets = new List<List<Individual>> { bank };
            foreach (Individual c in pool)
                sets.Add(new List<Individual>(bank) { c });
            double[] all = foundersSurviving(sets);
            baseFgs = all[0];
            return all.Skip(1).ToArray();
        }

        /// <summary>
        /// Founder genomes surviving in each set, from one gene drop of NSims iterations over a
        /// meta-population of the sets; an empty set has none. The sets join the meta-population
        /// after it is made, because the drop does not use the kinships between sets that its
        /// constructor computes.
        /// </summary>
        private double[] foundersSurviving(List<List<Individual>> sets)
        {
            double[] fgs = new double[sets.Count];
            List<int> used = new List<int>();
            for (int k = 0; k < sets.Count; k++)
                if (analysed(sets[k]).Count > 0)
                    used.Add(k);
            if (used.Count == 0)
                return fgs;
            List<SubPopulation> subs = new List<SubPopulation> { new SubPopulation(m_Pop, analysed(sets[used[0]]), "GRB set 0", null, false) };
            MetaPopulation meta = new MetaPopulation(m_Pop, subs);
            for (int u = 1; u < used.Count; u++)
                meta.SubPops.Add(new SubPopulation(m_Pop, analysed(sets[used[u]]), "GRB set " + u, null, false));
            meta.SubGeneDrop(Math.Max(1, m_Settings.NSims));
            for (int u = 0; u < used.Count; u++)
                fgs[used[u]] = meta.SubPops[u].FounderGenomesSurviving;
            return fgs;
        }
        #endregion
    }
}
