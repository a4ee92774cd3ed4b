/*
 * Form event handlers and helpers for the records grid, the selection grid, the tab control and
 * the report box. The selection importers read ID lists into the checkbox columns 1 to 4 of
 * fgSelection, which hold the life-table, genetic-history, demographic-managed and genetic-managed
 * flags. Other handlers build text summaries that go into rtfReport, or copy checkbox states into
 * flags on m_Project. Importers set settingSelectionUp before they write cells. They call
 * UpdateSelectionTable and set SelectionChanged only after a successful read. That flag makes a
 * later tab switch or column change offer to apply the selection through btnSelection_Click.
 */
namespace PMx
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using C1.Win.C1Chart;
    using C1.Win.C1FlexGrid;
    using Demography;
    using PMxCoreData;

    public partial class frmMain : Form
    {
        /// <summary>
        /// Appends a grid row for each living individual in the master list whose Selected flag is
        /// false. Redraw is switched off for the loop so the grid repaints once at the end, not
        /// after every added row.
        /// </summary>
        private void btnRecsAddExcluded_Click(object sender, EventArgs e)
        {
            // When string editing is on, editPMxBtn may take the click for itself, and the handler
            // then stops. A null sender, as in a call from code, always skips this check and runs
            // the handler.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            fgRecs.Redraw = false;
            for (int x = 0; x < m_Project.GenPopulation.IndividualListMaster.Count; x++)
            {
                Individual ind = m_Project.GenPopulation.IndividualListMaster[x];
                if (!ind.Selected && ind.Alive)
                {
                    int i = fgRecs.Rows.Add().Index;
                    FillRecsRow(i, ind);
                    // The cell at tableVarsRecs.Count + 6 gets the record notes followed by a
                    // space and the translated "(Excluded)" marker. This tells these added rows
                    // apart from rows that came from the selection.
                    fgRecs[i, tableVarsRecs.Count + 6] = ind.Recs.notes + " " + m_Project.StringLibrary.LookupValueFromKey("(Excluded)");
                }
            }
            fgRecs.Redraw = true;

        }

        /// <summary>
        /// Removes each grid row whose Individual, kept in the last column, is no longer Selected.
        /// The scan starts at Rows.Fixed so header rows are never tested or removed.
        /// </summary>
        private void btnRecsRemoveDeselected_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            fgRecs.Redraw = false;
            for (int x = fgRecs.Rows.Fixed; x < fgRecs.Rows.Count; )
            {
                // The index moves on only when a row is kept. Removing a row shifts the next row
                // up into index x, so that row must be tested again at the same index.
                if (!((Individual)fgRecs[x, fgRecs.Cols.Count - 1]).Selected) fgRecs.Rows.Remove(x);
                else x++;
            }
            fgRecs.Redraw = true;
        }

        /// <summary>
        /// Only checking the box sets ForceUpdate_Genetics. Unchecking changes the project flag
        /// without forcing a genetics recalculation, and the three handlers below follow the same
        /// pattern.
        /// </summary>
        private void chkMateRx_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMateRx.Checked) ForceUpdate_Genetics = true;
            m_Project.UsingMateRx = chkMateRx.Checked;
        }

        private void chkKinshipsShow_CheckedChanged(object sender, EventArgs e)
        {
            if (chkKinshipsShow.Checked) ForceUpdate_Genetics = true;
            m_Project.UsingKinshipTable = chkKinshipsShow.Checked;
		}

		private void chkAllowDead_CheckedChanged(object sender, EventArgs e)
		{
			if (chkAllowDead.Checked) ForceUpdate_Genetics = true;
			m_Project.AllowDeadPairs = chkAllowDead.Checked;
		}

		private void chkGHistory_CheckedChanged(object sender, EventArgs e)
        {
            if (chkGHistory.Checked) ForceUpdate_Genetics = true;
            m_Project.UsingGHistory = chkGHistory.Checked;
        }

        /// <summary>
        /// Toggles a column of the selection table from the context menu. If the selection has
        /// unapplied edits, the user is first asked to apply them. Only Yes applies them. No and
        /// Cancel still go on to toggle the column.
        /// </summary>
        private void ctxSelection_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (SelectionChanged)
            {
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Changing table columns requires first applying recent changes to selection. Would you like to update to your new Selection?"),
                 m_Project.StringLibrary.LookupValueFromKey("Update Selection"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // Null arguments bypass the string-editing guard in btnSelection_Click, so the
                    // selection is applied directly.
                    this.btnSelection_Click(null, null);
                }
            }

            ((ToolStripMenuItem)e.ClickedItem).Checked = !((ToolStripMenuItem)e.ClickedItem).Checked;
            // The column list is rebuilt from scratch on each click. Unchecking an item therefore
            // drops its variable without any separate removal step.
            this.tableVarsSelection.Clear();
            for (int x = 0; x < ctxSelection.Items.Count; x++)
            {
                // Menu item x maps to EnglishVarNames[x] by position, so the menu items must stay
                // in the same order as that list. The cast also requires that every item is a
                // ToolStripMenuItem.
                if (((ToolStripMenuItem)ctxSelection.Items[x]).Checked) this.tableVarsSelection.Add(m_Project.EnglishVarNames[x]);
            }
            // Copies the new column list into the project so the choice stays with it, then
            // SetTabSelection rebuilds the grid with those columns.
            this.CopyStringList(this.tableVarsSelection, m_Project.MainTableVarsSelection);
            this.SetTabSelection();
        }

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Leaving the first tab with unapplied selection edits triggers a prompt. The flag is
            // cleared before the prompt, so answering No or Cancel does not bring the same
            // question back on the next tab switch.
            if (tabMain.SelectedIndex > 0 && SelectionChanged)
            {
                SelectionChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update to your new Selection?"),
                 m_Project.StringLibrary.LookupValueFromKey("Update Selection"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    btnSelection_Click(null, null);
                }
            }
            // On tab index 3 the demography run button gets focus.
            if (tabMain.SelectedIndex == 3) this.btnDoDemog.Focus();

            // On tab index 4 the assumptions box and its show button are set. A visible genetics
            // chart hides both. A groupBox3 Tag of "disable" also hides both. Otherwise the box
            // opens by itself when any genetic setting differs from Autosomal, GenPrA 0, no group
            // weighting, founders not included, FixedKinshipWt 1 or KinshipWt 0. With all of those
            // values the box stays hidden and only the button shows.
            if (tabMain.SelectedIndex == 4)
            {
                if (chartGenetics.Visible)
                    groupBox3.Visible = btnShowGAssumptions.Visible = false;
                else
                    if (groupBox3.Tag.ToString() != "disable")
                        if (m_Project.GenInheritMode != (int)InheritanceMode.Autosomal || m_Project.GenPrA != 0.0 || m_Project.WtGroups || m_Project.InclFounders || m_Project.FixedKinshipWt != 1 || m_Project.KinshipWt != 0.0)
                    {
                        groupBox3.Visible = true;
                        btnShowGAssumptions.Visible = false;
                    }
                    else
                    {
                        groupBox3.Visible = false;
                        btnShowGAssumptions.Visible = true;
                    }
                else
                    groupBox3.Visible = btnShowGAssumptions.Visible = false;
                this.btnAllGenetics.Focus();
            }

            // && binds tighter than ||, so this matches index 5 when seven tabs exist, or index 4
            // when six exist. That shift reflects a tab being absent. With six tabs, index 4 also
            // ran the genetics branch above.
            if (tabMain.TabCount == 7 && tabMain.SelectedIndex == 5 || tabMain.TabCount == 6 && tabMain.SelectedIndex == 4)
            {
                // gaveGoalsWarning is set only after a warning has been shown. While demography
                // holds life tables for both sexes, each visit to this tab checks again, and no
                // warning appears.
                if (!gaveGoalsWarning)
                {
                    if (m_Project.Demog == null)
                    {
                        new PMxWarning("Goals", "No demographic data available. Using default values.").DisplayMessage();
                        gaveGoalsWarning = true;
                    }
                    else
                    {
                        // Both the male and the female life tables must be present. Missing either
                        // one gives the one-sex warning.
                        if (!m_Project.Demog.IsMaleLifeTable || !m_Project.Demog.IsFemaleLifeTable)
                        {
                            new PMxWarning("Goals", "Only data for one sex available. Using default values.").DisplayMessage();
                            gaveGoalsWarning = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a separate, non-modal graph window for the double-clicked chart. The chart's saved
        /// string is passed rather than the chart object, so the window rebuilds its own chart from
        /// that string.
        /// </summary>
        public void chart_DoubleClick(object sender, EventArgs e)
        {
            C1Chart chart = (C1Chart)sender;
            frmGraph frmGraph = new frmGraph(chart.SaveChartToString(), m_Project);
            frmGraph.Show();
        }

        private void btnDemogSendToReport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            // The summary is appended to the end of rtfReport, so each click adds another copy
            // after any text already there.
            this.rtfReport.AppendText(writeDemogMainOverviewToProjectNotes());
        }

        /// <summary>
        /// Builds a translated label, a tab and a value for each line, ending lines with CRLF. Most
        /// values come from the .total field of the overview statistics. This method needs
        /// m_Project.Demog to be set, because it reads Overview and DemoAssumptions from it.
        /// </summary>
        private string writeDemogMainOverviewToProjectNotes()
        {
            string report = "";
            string tab = "\t";
            string newline = "\r\n";
            DemogOverviewType demoOverview = m_Project.Demog.Overview;
            report += m_Project.StringLibrary.LookupValueFromKey("Demographic Summary") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Size") + tab + demoOverview.SexRatio + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Life Expectancy") + tab + demoOverview.Ex.total + newline;
            // The label begins with the configured early-mortality window. For example,
            // EarlyMortDays of 30 gives "30 day mortality" followed by a tab and the Mort30Day
            // total.
            report += m_Project.Demog.DemoAssumptions.EarlyMortDays.ToString() + " " +
                m_Project.StringLibrary.LookupValueFromKey("day mortality") + tab + demoOverview.Mort30Day.total + newline;
            // These four lines print the ages reached by 25%, 10%, 5% and 1% of individuals. The
            // percent text is fixed and only "live to" is translated.
            report += "25% " + m_Project.StringLibrary.LookupValueFromKey("live to") + tab + demoOverview.SurvL25.total + newline;
            report += "10% " + m_Project.StringLibrary.LookupValueFromKey("live to") + tab + demoOverview.SurvL10.total + newline;
            report += "5% " + m_Project.StringLibrary.LookupValueFromKey("live to") + tab + demoOverview.SurvL5.total + newline;
            report += "1% " + m_Project.StringLibrary.LookupValueFromKey("live to") + tab + demoOverview.SurvL1.total + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Oldest living") + tab + demoOverview.OldestCurrent.total + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Lambda") + tab + demoOverview.LT_lambda.total + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("r") + tab + demoOverview.LT_r.total + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Ro") + tab + demoOverview.LT_Ro.total + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("T") + tab + demoOverview.LT_T.total + newline;
            return report;
        }

        private void btnSendToProjectNotes_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            // Appends the goals text from writeGoalsToReport to the end of the report box.
            this.rtfReport.AppendText(writeGoalsToReport());
        }

        private void btnGeneticsSummarySend_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            this.rtfReport.AppendText(writeGeneticsToReport());
        }

        /// <summary>
        /// Builds the genetic summary from the population's current statistics. The space padding
        /// after each translated label roughly lines the values up before the tab. The text starts
        /// with a blank line so it stands apart from earlier report text.
        /// </summary>
        private string writeGeneticsToReport()
        {
            string report = "";
            string tab = "\t";
            string newline = "\r\n";
            report += newline + m_Project.StringLibrary.LookupValueFromKey("Genetic Summary") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Founders") + "                   " + tab + m_Project.GenPopulation.NumFoundersCurrent.ToString() + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Potential (additional)") + " " + m_Project.StringLibrary.LookupValueFromKey("Founders") + " " + m_Project.GenPopulation.NumPotentialFoundersCurrent.ToString() + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Living Animals") + "          " + tab + m_Project.GenPopulation.NCurrent.ToString() + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Living Descendants") + "      " + tab + m_Project.GenPopulation.NumLivingDescendantsCurrent.ToString("0.00") + newline;
            // The "0%" format multiplies by 100 and rounds. For example, 0.873 prints as "87%".
            report += m_Project.StringLibrary.LookupValueFromKey("% Pedigree Known") + "        " + tab + m_Project.GenPopulation.PedKnownCurrent.ToString("0%") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("% Ancestry Certain") + "      " + tab + m_Project.GenPopulation.CertaintyCurrent.ToString("0%") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Gene Diversity") + "          " + tab + m_Project.GenPopulation.GeneDiversityCurrent.ToString("0.0000") + newline;
            // Mean kinship is not read from the population but derived as 1 minus gene diversity.
            // For example, a diversity of 0.9500 prints a mean kinship of 0.0500.
            report += m_Project.StringLibrary.LookupValueFromKey("Population Mean Kinship") + " " + tab + (1.0 - m_Project.GenPopulation.GeneDiversityCurrent).ToString("0.0000") + newline;
            // The gene value line is written only when the population has usingVx set.
            if (m_Project.GenPopulation.usingVx)
            {
                report += m_Project.StringLibrary.LookupValueFromKey("Gene Value") + "               " + tab + m_Project.GenPopulation.GeneValueCurrent.ToString("0.0000") + newline;
            }
            report += m_Project.StringLibrary.LookupValueFromKey("Founder Genome Equivalents") + tab + m_Project.GenPopulation.FounderGenomeEquivalentsCurrent.ToString("0.00") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Founder Genomes Surviving") + " " + tab + m_Project.GenPopulation.FounderGenomeSurvivingCurrent.ToString("0.00") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Potential Gene Diversity") + "  " + tab + m_Project.GenPopulation.PotGeneDiversityCurrent.ToString("0.0000") + newline;
            report += m_Project.StringLibrary.LookupValueFromKey("Mean Inbreeding") + "           " + tab + m_Project.GenPopulation.MeanInbreedingCurrent.ToString("0.0000") + newline;
            // The cast forces floating-point division. For example, a CurrentNe of 40 over 80
            // living descendants prints 0.5000. A zero count gives no exception under double
            // division.
            double nOverN = m_Project.GenPopulation.CurrentNe / (double)m_Project.GenPopulation.NumLivingDescendantsCurrent;
            report += m_Project.StringLibrary.LookupValueFromKey("Ne/N") + "                           " + tab + nOverN.ToString("0.0000") + newline + newline;
            return report;
        }

        private void savePMxSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SavePMxSettings returns success as a bool, and the matching translated message is
            // shown.
            if (m_Project.SavePMxSettings()) MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("PMx settings saved"));
            else MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Settings could not be saved"));
        }

        private void btnClearRecs_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            // getRecList is called before every individual's records are cleared. SetTabRecs then
            // rebuilds the records tab from m_Project.recList.
            getRecList();
            foreach (Individual ind in m_Project.GenPopulation.IndividualListMaster)
            {
                ind.clearRecs();
            }
            this.SetTabRecs(m_Project.recList);
        }

        private void btnSelectionImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            OpenFileDialog fileDialog = new OpenFileDialog();
            // The label says TXT, but the pattern matches every file.
            fileDialog.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.*)|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Setting for import is based on the mode in radioGroup on Selection tab
                if (this.radioSelection.Checked) readSelection(fileDialog.FileName, true);
                else readSelection(fileDialog.FileName, false);
            }
        }

        /// <summary>
        /// Replaces one or more selection flag columns from a file, in one of two layouts. If the
        /// first line, upper-cased, starts with UNIQUEID, it is a header naming the true/false
        /// columns. Otherwise each line's first token is an ID to mark. For each chosen column,
        /// rows listed in the file become true and all other rows become false.
        /// </summary>
        private void readSelection(string filename, bool all)
        {
            StreamReader inStream; string instring, id;
            // sep splits plain ID lines on spaces as well. sep_alt is used for header-format lines
            // and leaves spaces inside fields.
            char[] sep = { ';', ':', ',', '\t', ' ' };
            char[] sep_alt = { ';', ':', ',', '\t' };
            try
            {
                inStream = new StreamReader(filename);
                List<string> ltList = new List<string>();
                List<string> ghList = new List<string>();
                List<string> dmList = new List<string>();
                List<string> gmList = new List<string>();

                // Read whole file once, first to determine if in TRUSTED format, and then write into a List
                instring = inStream.ReadLine().ToUpper();
                if (instring.StartsWith("UNIQUEID"))
                {
                    // Each flag column takes part only if its name appears in the header.
                    // Upper-casing the first line makes these tests case-insensitive.
                    bool hasLT = instring.Contains("LIFE TABLE");
                    bool hasAH = instring.Contains("HISTORY");
                    bool hasDM = instring.Contains("D MANAGED");
                    bool hasGM = instring.Contains("G MANAGED");
                    while ((instring = inStream.ReadLine()) != null)
                    {
                        if (instring.Trim() != "" && !instring.StartsWith("*"))
                        {
                            // Read line based on format
                            string[] fields = instring.Trim().Split(sep_alt);
                            // Trim('U') strips every leading and trailing U, then the whitespace.
                            // For example, "U123" becomes "123".
                            id = fields[0].Trim(new char[] { 'U' }); id = id.Trim();
                            // Fields are read in a fixed order: life table, history, D managed, G
                            // managed. Columns named in the header are taken in that order,
                            // whatever order the header lists them in.
                            int index = 1;
                            if (hasLT && fields.Length > index)
                            {
                                // Any value starting with T counts as true, such as "T" or "TRUE".
                                // All other values leave the ID out.
                                if (fields[index].ToUpper().StartsWith("T")) ltList.Add(id);
                                index++;
                            }
                            if (hasAH && fields.Length > index)
                            {
                                if (fields[index].ToUpper().StartsWith("T")) ghList.Add(id);
                                index++;
                            }
                            if (hasDM && fields.Length > index)
                            {
                                if (fields[index].ToUpper().StartsWith("T")) dmList.Add(id);
                                index++;
                            }
                            if (hasGM && fields.Length > index)
                            {
                                if (fields[index].ToUpper().StartsWith("T")) gmList.Add(id);
                            }
                        }
                    }
                }
                else
                {
                    // A do-while is used because the first line was already read for the header
                    // test. That line must be processed as an ID line before the next read.
                    do
                    {
                        // Starts with "*" is a comment/remark line; do not acknowledge
                        if (instring.Trim() != "" && !instring.StartsWith("*"))
                        {
                            // Read with ':' or ' ' or ',' or ';' or tab as ID delimiter!!!
                            id = instring.Trim().Split(sep)[0].Trim();
                            // An unknown ID prompts the user. Cancel closes the file and returns
                            // before any grid cell changes. OK keeps going, and the ID is still
                            // added, though no grid row will match it.
                            Individual ind = m_Project.GenPopulation.GetIndividual(id);
                            if (ind == null && MessageBox.Show("Cannot include ID:" + id +
                                " because it does not exist in the project data. OK to continue; Cancel to end the import.", "Selection warning", MessageBoxButtons.OKCancel)
                                == DialogResult.Cancel)
                            {
                                inStream.Close();
                                return;
                            }
                            // Checks for the radio buttons apply only in this plain layout. The
                            // header layout fills every list named in its header, and the radio
                            // buttons then decide which columns the loop below writes.
                            if (this.radioLT.Checked | all) ltList.Add(id);
                            if (this.radioGHistory.Checked | all) ghList.Add(id);
                            if (this.radioDManage.Checked | all) dmList.Add(id);
                            if (this.radioGManage.Checked | all) gmList.Add(id);
                        }
                    } while ((instring = inStream.ReadLine()) != null);
                }
                inStream.Close();

                // Now make the assignments
                settingSelectionUp = true; // skip Individual events
                int ind_Col = this.fgSelection.Cols.Count - 1;
                // Row 0 is taken as the only fixed header row. The Individual for each row is read
                // from the grid's last column.
                for (int i = 1; i < this.fgSelection.Rows.Count; i++)
                {
                    Individual ind = (Individual)this.fgSelection[i, ind_Col];

                    id = ind.ID;

                    // Each chosen column is overwritten for every row, so individuals missing from
                    // the file are deselected.
                    if (this.radioLT.Checked | all) fgSelection[i, 1] = ltList.Contains(id);
                    if (this.radioGHistory.Checked | all)
                    {
                        if (ghList.Contains(id)) this.fgSelection[i, 2] = true;
                        else this.fgSelection[i, 2] = false;
                    }
                    if (this.radioDManage.Checked | all)
                    {
                        // A demographic-managed flag is set only for living individuals. A listed
                        // dead individual gets false.
                        if (ind.Alive && dmList.Contains(id)) this.fgSelection[i, 3] = true;
                        else this.fgSelection[i, 3] = false;
                    }
                    if (this.radioGManage.Checked | all)
                    {
                        if (gmList.Contains(id)) this.fgSelection[i, 4] = true;
                        else this.fgSelection[i, 4] = false;
                    }
                }
            }
            catch
            {
                // Any exception while reading or assigning shows this message and skips
                // UpdateSelectionTable. Cells written before the failure keep their new values.
                System.Windows.Forms.MessageBox.Show("Cannot read file: " + filename);
                return;
            }
            // Input was OK - carry it forward
            UpdateSelectionTable();
            SelectionChanged = true;
        }

        /// <summary>
        /// Marks the IDs in a file as included in the chosen flag columns, without clearing any
        /// others. It also adds a translated note to each changed individual.
        /// </summary>
        private void readSelectionInclusions(string filename, bool all)
        {
            StreamReader inStream; string instring, id;
            char[] sep = { ';', ':', ',', '\t', ' ' };
            try
            {
                inStream = new StreamReader(filename);
                List<string> ltList = new List<string>();
                List<string> ghList = new List<string>();
                List<string> dmList = new List<string>();
                List<string> gmList = new List<string>();

                // Read whole file once, first to determine if in TRUSTED format, and then write into a List
                while ((instring = inStream.ReadLine()) != null)
                {
                    // Starts with "*" is a comment/remark line; do not acknowledge
                    if (instring.Trim() != "" && !instring.StartsWith("UniqueID") && !instring.StartsWith("*"))
                    {
                        // Read with ':' or ' ' or ',' or ';' or tab as ID delimiter!!!
                        id = instring.Trim().Split(sep)[0].Trim();
                        Individual ind = m_Project.GenPopulation.GetIndividual(id);
                        if (ind == null && MessageBox.Show("Cannot include ID:" + id +
                            " because it does not exist in the project data. OK to continue; Cancel to end the import.", "Selection warning", MessageBoxButtons.OKCancel)
                            == DialogResult.Cancel)
                        {
                            inStream.Close();
                            return;
                        }
                        if (this.radioLT.Checked | all) ltList.Add(id);
                        if (this.radioGHistory.Checked | all) ghList.Add(id);
                        if (this.radioDManage.Checked | all) dmList.Add(id);
                        if (this.radioGManage.Checked | all) gmList.Add(id);
                    }
                }
                inStream.Close();

                settingSelectionUp = true; // skip Individual events
                int ind_Col = this.fgSelection.Cols.Count - 1;
                // Note texts come from the static PMxWarning string library, for example
                // "GenHistory included; ".
                string ghNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("GenHistory") + " " + PMxWarning.StringLibrary.LookupValueFromKey("included") + "; ";
                string dmNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("DemManaged") + " " + PMxWarning.StringLibrary.LookupValueFromKey("included") + "; ";
                string gmNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("GenManaged") + " " + PMxWarning.StringLibrary.LookupValueFromKey("included") + "; ";
                for (int i = 1; i < this.fgSelection.Rows.Count; i++)
                {
                    Individual ind = (Individual)this.fgSelection[i, ind_Col];

                    id = ind.ID;

                    // | binds tighter than &&, so this reads as (radio checked or all) and listed.
                    // Unlisted rows keep their current value.
                    if (this.radioLT.Checked | all && ltList.Contains(id)) fgSelection[i, 1] = true;
                    if (this.radioGHistory.Checked | all && ghList.Contains(id))
                    {
                        this.fgSelection[i, 2] = true;
                        // A note is added only if it is not already in the notes, so importing the
                        // same file again does not repeat it.
                        if (!ind.Notes.Contains(ghNote)) ind.Notes += " " + ghNote;
                    }
                    // As in the full import, the demographic-managed flag is set only for living
                    // individuals.
                    if (this.radioDManage.Checked | all && ind.Alive && dmList.Contains(id))
                    {
                        this.fgSelection[i, 3] = true;
                        if (!ind.Notes.Contains(dmNote)) ind.Notes += " " + dmNote;
                    }
                    if (this.radioGManage.Checked | all && gmList.Contains(id))
                    {
                        this.fgSelection[i, 4] = true;
                        if (!ind.Notes.Contains(gmNote)) ind.Notes += " " + gmNote;
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Cannot read file: " + filename);
                return;
            }
            // Input was OK - carry it forward
            UpdateSelectionTable();
            SelectionChanged = true;
        }

        /// <summary>
        /// Mirrors the inclusion import but sets the listed flags to false and adds "excluded"
        /// notes. Unknown IDs are not reported here. The demographic flag is cleared whether or not
        /// the individual is alive.
        /// </summary>
        private void readSelectionExclusions(string filename, bool all)
        {
            StreamReader inStream; string instring, id;
            char[] sep = { ';', ':', ',', '\t', ' ' };
            try
            {
                inStream = new StreamReader(filename);
                List<string> ltList = new List<string>();
                List<string> ghList = new List<string>();
                List<string> dmList = new List<string>();
                List<string> gmList = new List<string>();

                // Read whole file once, first to determine if in TRUSTED format, and then write into a List
                while ((instring = inStream.ReadLine()) != null)
                {
                    // Starts with "*" is a comment/remark line; do not acknowledge
                    if (instring.Trim() != "" && !instring.StartsWith("UniqueID") && !instring.StartsWith("*"))
                    {
                        // Read with ':' or ' ' or ',' or ';' or tab as ID delimiter!!!
                        id = instring.Trim().Split(sep)[0].Trim();
                        if (this.radioLT.Checked | all) ltList.Add(id);
                        if (this.radioGHistory.Checked | all) ghList.Add(id);
                        if (this.radioDManage.Checked | all) dmList.Add(id);
                        if (this.radioGManage.Checked | all) gmList.Add(id);
                    }
                }
                inStream.Close();

                settingSelectionUp = true; // skip Individual events
                int ind_Col = this.fgSelection.Cols.Count - 1;
                string ghNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("GenHistory") + " " + PMxWarning.StringLibrary.LookupValueFromKey("excluded") + "; ";
                string dmNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("DemManaged") + " " + PMxWarning.StringLibrary.LookupValueFromKey("excluded") + "; ";
                string gmNote = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("GenManaged") + " " + PMxWarning.StringLibrary.LookupValueFromKey("excluded") + "; ";
                for (int i = 1; i < this.fgSelection.Rows.Count; i++)
                {
                    Individual ind = (Individual)this.fgSelection[i, ind_Col];

                    id = ind.ID;

                    // Only listed rows change. Rows missing from the file keep whatever flags they
                    // had.
                    if (this.radioLT.Checked | all && ltList.Contains(id)) fgSelection[i, 1] = false;
                    if (this.radioGHistory.Checked | all && ghList.Contains(id))
                    {
                        this.fgSelection[i, 2] = false;
                        if (!ind.Notes.Contains(ghNote)) ind.Notes += " " + ghNote;
                    }
                    if (this.radioDManage.Checked | all && dmList.Contains(id))
                    {
                        this.fgSelection[i, 3] = false;
                        if (!ind.Notes.Contains(dmNote)) ind.Notes += " " + dmNote;
                    }
                    if (this.radioGManage.Checked | all && gmList.Contains(id))
                    {
                        this.fgSelection[i, 4] = false;
                        if (!ind.Notes.Contains(gmNote)) ind.Notes += " " + gmNote;
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Cannot read file: " + filename);
                return;
            }
            // Input was OK - carry it forward
            UpdateSelectionTable();
            SelectionChanged = true;
        }
        /// <summary>
        /// Read the ID list in the given text file and match it against the existing individuals
        /// </summary>
        /// <returns>List of individuals whose IDs in the file match existing IDs; null if there are none or the file cannot be read</returns>
        public List<Individual> ReadRecList(string fileName)
        {
            StreamReader inStream;
            char[] sep = { ';', ':', '\t' };
            try
            {
                inStream = new StreamReader(fileName);
                Individual ind;

                List<Individual> recList = new List<Individual>();

                string instring;
                while ((instring = inStream.ReadLine()) != null)
                {
                    // Starts with "*" is a comment/remark line; ignore.  Also ignore "UniqueID" header line; 
                    if (instring.Trim() != "" && !instring.StartsWith("UniqueID") &&!instring.StartsWith("*"))
                    {
                        string[] fields = instring.Split(sep);
                        ind = m_Project.GenPopulation.GetIndividual(fields[0].Trim());
                        if(ind != null) recList.Add(ind);
                    }
                }
                inStream.Close();
                // A file with no matching IDs returns null, as a read failure does. Callers
                // therefore cannot tell an empty list from an error.
                if (recList == null || recList.Count < 1) return null;
                else return recList;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Cannot read file: " + fileName);
                return null;
            }
        }

        private void btnRecImportList_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.*)|*.*";
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The rec list is replaced by whatever the file yields, which may be null.
                m_Project.recList = ReadRecList(fileDialog.FileName);
            }
            else
                m_Project.recList = null;
            this.SetTabRecs(m_Project.recList);
        }

        private void btnExportNotes_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button) sender)) { return; }
            SaveFileDialog saveTextFileDialog = new SaveFileDialog();
            // The dialog suggests Report.rtf in the project folder and shows only .rtf files.
            saveTextFileDialog.FileName = PMxProject.ProjectFolder + "\\Report.rtf";
            saveTextFileDialog.InitialDirectory = PMxProject.ProjectFolder;
            saveTextFileDialog.Filter = m_Project.StringLibrary.LookupValueFromKey("PMx Project Notes") + " (*.rtf)|*.rtf";
            if (saveTextFileDialog.ShowDialog() == DialogResult.OK)
            {
                // RichTextBox.SaveFile with only a path writes the contents in rich text format.
                this.rtfReport.SaveFile(saveTextFileDialog.FileName);

            }
        }


    }
}
