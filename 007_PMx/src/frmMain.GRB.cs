using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using CsvHelper;
using CsvHelper.Configuration;
using Genetics;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// The genome resource bank tab: the population's banks, each read from a CSV file of samples
    /// (one row a sample, its individual's ID in an "ID" column) kept in the working folder as
    /// "name.grb.csv", the samples of the banks ticked, and the banks made from the table of
    /// individuals through frmGRBViewEdit.
    /// </summary>
    public partial class frmMain : Form
    {
        private const string GRBFileEnd = ".grb.csv";

        private void enableGRBTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabMain.TabPages.Contains(tbpGRB))
            {
                tabMain.TabPages.Remove(tbpGRB);
                ToolStripMenuGRBtab.Checked = false;
                return;
            }
            tabMain.TabPages.Add(tbpGRB);
            ToolStripMenuGRBtab.Checked = true;
            GetPopGRBs();
            GetPopGRBFiles();
            ClearDataFM();
            initializePopGRBList();
            tabMain.SelectedTab = tbpGRB;
        }

        /// <summary>
        /// The list of the population's banks, as the population holds them.
        /// </summary>
        private void GetPopGRBs()
        {
            popGRBsList.Clear();
            foreach (GenomeResourceBank grb in m_Project.GenPopulation.GRBs)
                popGRBsList.Add(grb);
        }

        /// <summary>
        /// Adds the bank files of the working folder that the population does not hold yet.
        /// </summary>
        private void GetPopGRBFiles()
        {
            foreach (string file in Directory.GetFiles(m_Project.WorkingFolder, "*" + GRBFileEnd))
            {
                string name = Path.GetFileName(file);
                name = name.Substring(0, name.Length - GRBFileEnd.Length);
                if (findPopGRB(name) == null)
                {
                    GenomeResourceBank grb = readGRBFile(name, file);
                    if (grb != null)
                    {
                        m_Project.GenPopulation.GRBs.Add(grb);
                        popGRBsList.Add(grb);
                    }
                }
            }
        }

        private GenomeResourceBank findPopGRB(string name)
        {
            foreach (GenomeResourceBank grb in m_Project.GenPopulation.GRBs)
                if (grb.GRBSettings.Name == name)
                    return grb;
            return null;
        }

        /// <summary>
        /// Reads a bank's samples and ties each to its individual; samples of unknown individuals
        /// are left out. Null when the file cannot be read.
        /// </summary>
        private GenomeResourceBank readGRBFile(string name, string file)
        {
            GenomeResourceBank grb = new GenomeResourceBank();
            grb.GRBSettings.Name = name;
            try
            {
                CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture);
                config.HeaderValidated = null;
                config.MissingFieldFound = null;
                using (StreamReader sr = new StreamReader(file))
                using (CsvReader csv = new CsvReader(sr, config))
                {
                    foreach (GRBSample sample in csv.GetRecords<GRBSample>())
                    {
                        Individual ind = m_Project.GenPopulation.GetIndividual(("" + sample.IndividualID).Trim());
                        if (ind == null) continue;
                        sample.SampledInd = ind;
                        sample.GRB = name;
                        grb.Samples.Add(sample);
                        if (!grb.IndividualListGRB.Contains(ind)) grb.IndividualListGRB.Add(ind);
                        if (!ind.myGRBSamples.Contains(sample)) ind.myGRBSamples.Add(sample);
                        if (!ind.myGRBs.Contains(name)) ind.myGRBs.Add(name);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Cannot read file: ") + file + "\r\n" + ex.Message);
                return null;
            }
            return grb;
        }

        /// <summary>
        /// Empties the sample and statistics tables of the tab.
        /// </summary>
        private void ClearDataFM()
        {
            grbDisplayList.Clear();
            resultsGridList.Clear();
            dataGridGRBSummary.DataSource = null;
            dataGridViewDetailedStats.DataSource = null;
        }

        /// <summary>
        /// Lists the population's banks with none ticked.
        /// </summary>
        private void initializePopGRBList()
        {
            if (SelectedGRBs == null)
                SelectedGRBs = new List<string>();
            SelectedGRBs.Clear();
            checkedLByourGRBs.Items.Clear();
            foreach (GenomeResourceBank grb in popGRBsList)
                checkedLByourGRBs.Items.Add(grb.GRBSettings.Name, false);
            buttonDeleteGRB.Enabled = false;
        }

        /// <summary>
        /// The view model of frmGRBViewEdit, for the banks ticked (a new bank when none is).
        /// </summary>
        private void setSelectedGRBvm()
        {
            if (SelectedGRBs == null)
                SelectedGRBs = new List<string>();
            grbVM = new GRBviewModel(m_Project.GenPopulation, SelectedGRBs, m_Project.WorkingFolder);
        }

        private void checkedLByourGRBs_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_Project.edittingPMxStrings) { return; }
            // the new state is not in CheckedItems until this event has run
            string name = checkedLByourGRBs.Items[e.Index].ToString();
            if (SelectedGRBs == null)
                SelectedGRBs = new List<string>();
            if (e.NewValue == CheckState.Checked && !SelectedGRBs.Contains(name))
                SelectedGRBs.Add(name);
            else if (e.NewValue != CheckState.Checked)
                SelectedGRBs.Remove(name);
            grbVM = null;
            buttonDeleteGRB.Enabled = SelectedGRBs.Count > 0;
            // the bank ticked last is the one the genetics tables and the sample window use
            m_Project.GenPopulation.ActiveGRB = SelectedGRBs.Count > 0 ? findPopGRB(SelectedGRBs[SelectedGRBs.Count - 1]) : null;

            grbDisplayList.Clear();
            foreach (string selected in SelectedGRBs)
            {
                GenomeResourceBank grb = findPopGRB(selected);
                if (grb == null) continue;
                foreach (GRBSample sample in grb.Samples)
                    grbDisplayList.Add(sample);
            }
            grbBindingSource.DataSource = grbDisplayList;
            dataGridGRBSummary.DataSource = grbBindingSource;

            // the statistics of the ticked banks against the population
            resultsGridList.Clear();
            if (SelectedGRBs.Count > 0)
            {
                setSelectedGRBvm();
                foreach (GRBStats stats in grbVM.ResultsGridList)
                    resultsGridList.Add(stats);
            }
            dataGridViewDetailedStats.DataSource = resultsGridList;
        }

        private void btnGRBfromFile_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            openFileGRB.ShowDialog();
        }

        private void openFileGRB_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            textBoxSelectGRB.Text = openFileGRB.FileName;
        }

        /// <summary>
        /// Reads the chosen bank file into the population and keeps a copy in the working folder.
        /// </summary>
        private void btnApplyGRB_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            string file = textBoxSelectGRB.Text.Trim();
            if (file == "" || !File.Exists(file))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please choose a GRB file."));
                return;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            if (name.EndsWith(".grb")) name = name.Substring(0, name.Length - 4);
            if (findPopGRB(name) != null)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("A GRB of this name exists already.") + " " + name);
                return;
            }
            GenomeResourceBank grb = readGRBFile(name, file);
            if (grb == null)
                return;
            File.Copy(file, Path.Combine(m_Project.WorkingFolder, name + GRBFileEnd), true);
            m_Project.GenPopulation.GRBs.Add(grb);
            popGRBsList.Add(grb);
            textBoxSelectGRB.Text = "";
            ClearDataFM();
            initializePopGRBList();
        }

        /// <summary>
        /// Removes the ticked banks from the population and the working folder.
        /// </summary>
        private void buttonDeleteGRB_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            foreach (string name in SelectedGRBs)
            {
                GenomeResourceBank grb = findPopGRB(name);
                if (grb == null) continue;
                foreach (Individual ind in grb.IndividualListGRB)
                {
                    ind.myGRBs.Remove(name);
                    ind.myGRBSamples.RemoveAll(delegate (GRBSample s) { return s.GRB == name; });
                }
                m_Project.GenPopulation.GRBs.Remove(grb);
                if (m_Project.GenPopulation.ActiveGRB == grb)
                    m_Project.GenPopulation.ActiveGRB = null;
                string file = Path.Combine(m_Project.WorkingFolder, name + GRBFileEnd);
                if (File.Exists(file))
                    File.Delete(file);
            }
            GetPopGRBs();
            ClearDataFM();
            initializePopGRBList();
        }

        /// <summary>
        /// Counts, in the ticked banks, the individuals whose samples hold at least the number of
        /// doses entered.
        /// </summary>
        private void btnSuffBankedCalc_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            int needed;
            if (!int.TryParse(txtSuffBanked.Text.Trim(), out needed))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number of doses."));
                return;
            }
            Dictionary<Individual, int> doses = new Dictionary<Individual, int>();
            foreach (GRBSample sample in grbDisplayList)
            {
                int d;
                doses.TryGetValue(sample.SampledInd, out d);
                doses[sample.SampledInd] = d + sample.DosesOfSample();
            }
            int banked = 0;
            foreach (int d in doses.Values)
                if (d >= needed) banked++;
            MessageBox.Show(banked.ToString() + " " + m_Project.StringLibrary.LookupValueFromKey("of") + " " + doses.Count.ToString() + " " +
                m_Project.StringLibrary.LookupValueFromKey("individuals are sufficiently banked."));
        }
    }
}
