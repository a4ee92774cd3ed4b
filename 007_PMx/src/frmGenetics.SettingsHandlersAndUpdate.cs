/*
 * Imports extra data files into the genetics population and reacts to edits of the genetics and
 * MateRx settings. It also rebuilds the pair and cull lists after data changes, pages and sorts
 * the large individuals grid, and asks about pending work whenever the user switches tabs. Text
 * and combo handlers only set flags (FileToRead, GAsettingsChanged, MateRxChanged) and enable
 * buttons. tabMain_SelectedIndexChanged reads those flags and offers to run btnAddFiles_Click or
 * btnOK_Click. Most button handlers first pass the click to m_Project.editPMxBtn while PMx strings
 * are being edited, and stop if it returns true. updateIndivGData must call savePairsCulls before
 * the population lists are reset, because readPairsCulls replays the saved pairs and culls
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;
using MateRxApp;
using System.IO;
using System.Security.Cryptography;
using Genetics;



namespace PMx
{
    public partial class frmGenetics : Form
    {

        #region Control events
        /// <summary>
        /// Reads the five file boxes in a fixed order: association, region, gene moves, gene CSV,
        /// then UDF. An empty box is skipped. Each file is read into m_Pop and copied into the
        /// working folder, overwriting any file of the same name, and only its bare name is kept in
        /// the project. tabMain_SelectedIndexChanged also calls this with a null sender.
        /// </summary>
        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            // A null sender means a call from code, which skips the string-edit check. A real
            // click while strings are edited goes to editPMxBtn, and a true result consumes the
            // click so no files are read.
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            // The flag is cleared before any reading, so it stays false even if a read or copy
            // below throws part way.
            FileToRead = false;
            string thisFile = txtAssocFile.Text.Trim();
            if (thisFile != "")
            {
                
                // The file is read from the path the user chose, before the copy is made.
                m_Pop.ReadAssoc(thisFile); 
                // The substring keeps the leading \ or /, so the working folder path must not
                // end in one. For C:\data\a.txt the suffix is \a.txt.
                string newPath = m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }));
                File.Copy(thisFile, newPath, true);
                // Only the name after the last \ or / is stored, e.g. a.txt. A path with neither
                // gives LastIndexOfAny -1 and the whole string is kept here, but the
                // Substring used above would throw first.
                thisFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);      
                m_Project.AssocFiles.Add(thisFile);
                // The menu item at the same index as "Associations" in EnglishVarNames is used, so
                // the context menu must list its items in EnglishVarNames order. When the name is
                // absent (-1), the table columns are left unchanged.
                int idx = m_Project.EnglishVarNames.IndexOf("Associations");
                if (idx >= 0)
                {
                    // The columns are rebuilt only when the Associations column was hidden. If it
                    // is already shown, the table keeps its current layout.
                    if (((ToolStripMenuItem)ctxIndividuals.Items[idx]).Checked == false)
                    {
                        ((ToolStripMenuItem)ctxIndividuals.Items[idx]).Checked = true;
                        // The column list is rebuilt in menu order from every checked item, not
                        // just the new one. It is then copied into GenTableVarsIndividuals so the
                        // project keeps the choice.
                        tableVarsIndividuals.Clear();
                        for (int idv = 0; idv < ctxIndividuals.Items.Count; idv++)
                        {
                            if (((ToolStripMenuItem)ctxIndividuals.Items[idv]).Checked == true)
                                tableVarsIndividuals.Add(m_Project.EnglishVarNames[idv]);
                        }
                        CopyStringList(tableVarsIndividuals, m_Project.GenTableVarsIndividuals);
                        // IsLoading is set to false after every SetTabIndividuals call in this
                        // file.
                        IsLoading = true;
                        SetTabIndividuals();
                        IsLoading = false;
                    }
                }

            }
            // Region files follow the same steps as association files, using ReadRegion,
            // RegionFiles and the "Region" column.
            thisFile = txtRegionFile.Text.Trim();
            if (thisFile != "")
            {
                m_Pop.ReadRegion(thisFile);
                string newPath = m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }));
                File.Copy(thisFile, newPath, true);
                thisFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                m_Project.RegionFiles.Add(thisFile);
                int idx = m_Project.EnglishVarNames.IndexOf("Region");
                if (idx >= 0)
                {
                    if (((ToolStripMenuItem)ctxIndividuals.Items[idx]).Checked == false)
                    {
                        ((ToolStripMenuItem)ctxIndividuals.Items[idx]).Checked = true;
                        tableVarsIndividuals.Clear();
                        for (int idv = 0; idv < ctxIndividuals.Items.Count; idv++)
                        {
                            if (((ToolStripMenuItem)ctxIndividuals.Items[idv]).Checked == true)
                                tableVarsIndividuals.Add(m_Project.EnglishVarNames[idv]);
                        }
                        CopyStringList(tableVarsIndividuals, m_Project.GenTableVarsIndividuals);
                        IsLoading = true;
                        SetTabIndividuals();
                        IsLoading = false;
                    }
                }

            }
            
            // The moves file is copied before it is read, unlike the two blocks above. Only one
            // name is kept in GMovesFile, so a later file replaces the earlier name. GHistory runs
            // after the moves are read.
            thisFile = txtGeneMovesFile.Text.Trim();
            if (thisFile != "")
            {
                File.Copy(thisFile, m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' })), true);
                // The radio button's state is passed through as the third argument, together with
                // the 'g' code.
                m_Pop.ReadMoves(thisFile, 'g', radioAddMovesToGenes.Checked);
                thisFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                m_Project.GMovesFile = thisFile;
                m_Pop.GHistory();
            }
            // The CSV moves file is handled like the .mov file, except that kinships are
            // recalculated before GHistory runs.
            thisFile = txtGeneCSVFile.Text.Trim();
            if (thisFile != "")
            {
                File.Copy(thisFile, m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' })), true);
                m_Pop.ReadMovesCSV(thisFile, 'g', radioAddMovesToGenes.Checked);
                thisFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                m_Project.GCSVFile = thisFile;
                updateKinships();
                m_Pop.GHistory();
            }
            // The UDF file is the only one whose text box is cleared after reading. The empty text
            // makes txtGenesUDFFile_TextChanged leave FileToRead and the button alone.
            thisFile = txtGenesUDFFile.Text.Trim();
            if (thisFile != "")
            {
                File.Copy(thisFile, m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' })), true);
                m_Project.UDFFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                m_Pop.ReadUDFs(thisFile, radioAddUDFs.Checked);

                // Each UDF variable read from the file renames its placeholder string by position.
                // For example, the second entry of UDFvars becomes the value stored under key
                // "UDF2", after a lookup in the string library.
                for (int iuv = 0; iuv < m_Pop.UDFvars.Count; iuv++)
                {
                    int iv = iuv + 1;
                    string newuv = m_Project.StringLibrary.LookupValueFromKey(m_Pop.UDFvars[iuv]);
                    m_Project.StringLibrary.replaceString("UDF" + iv.ToString(), newuv);
                }
                // nUDFs is set to the new count first, then the main form's table variables, the
                // individual variables and every tab are refreshed.
                m_Project.nUDFs = m_Pop.UDFvars.Count;
                m_frmMain.SetTableVars();
                SetIndividualVars();
                SetAllTabs(false);
                txtGenesUDFFile.Text = "";
            }
            
            // The button stays disabled until a file box receives non-empty text again.
            btnAddFiles.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the individuals tab and clears IsLoading afterwards, as the other
        /// SetTabIndividuals callers do.
        /// </summary>
        private void btnUpdatefgInd_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            SetTabIndividuals();
            IsLoading = false;
        }

        /// <summary>
        /// Opens the kinship-reading dialog. On OK with a file name, the file is read as kinship
        /// coefficients or as the other matrix form, depending on the dialog's KinshipCoefficients
        /// choice.
        /// </summary>
        private void btnFixedKinships_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            frmReadKinship frmKin = new frmReadKinship(m_Project);
            if (frmKin.ShowDialog() == DialogResult.OK)
            {
                bool kincoef = frmKin.KinshipCoefficients;
                string thisFile = frmKin.FileName;
                if (thisFile != "")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // GenUsingFixedKinships is stored before the read, so it changes even when
                    // ReadFixedMatrix returns false.
                    m_Project.GenUsingFixedKinships = kincoef;
                    // Only a successful read updates kinships, enables the clear button, copies
                    // the file and records its bare name. A failed read leaves all four unchanged.
                    if (m_Pop.ReadFixedMatrix(thisFile, kincoef))
                    {
                        updateKinships();
                        btnKinshipsClearEmpirical.Enabled = true;
                        File.Copy(thisFile, m_Project.WorkingFolder + thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' })), true);
                        thisFile = thisFile.Substring(thisFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                        m_Project.FixedKinshipsFiles.Add(thisFile);
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// The pair grids are first refiltered, which can show rows again. After that, when the box
        /// is checked, paired individuals (whose recommendation is Breed) are hidden.
        /// </summary>
        private void chkPairVisible_CheckedChanged(object sender, EventArgs e)
        {
            FilterTableIndividualData(fgPairMales, m_Project.GenTableFilterPairMales, lblPairMalesFilter);
            FilterTableIndividualData(fgPairFemales, m_Project.GenTableFilterPairFemales, lblPairFemalesFilter);
            if (chkPairVisible.Checked == false)
                return;
            // The Individual object sits in the last column of each pair grid. Row 0 is the
            // header, so the scan starts at row 1.
            int individualCol = fgPairMales.Cols.Count  - 1;
            for (int i = 1; i < fgPairMales.Rows.Count; i++)
            {
                if (((Individual)fgPairMales[i, individualCol]).Recs.breedRec == BreedRecommend.Breed)
                    fgPairMales.Rows[i].Visible = false;
            }
            individualCol = fgPairFemales.Cols.Count - 1;
            for (int i = 1; i < fgPairFemales.Rows.Count; i++)
            {
                if (((Individual)fgPairFemales[i, individualCol]).Recs.breedRec == BreedRecommend.Breed)
                    fgPairFemales.Rows[i].Visible = false;
            }
        }

        /// <summary>
        /// Lets the user pick a .mov file, with a filter label taken from the string library.
        /// Setting the text fires txtGeneMovesFile_TextChanged, which enables Add Files and sets
        /// FileToRead.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            OpenFileDialog popen = new OpenFileDialog();
            popen.Filter = m_Project.StringLibrary.LookupValueFromKey("Moves Files") + " (*.mov)|*.mov";
            if (popen.ShowDialog() == DialogResult.OK)
                txtGeneMovesFile.Text = popen.FileName;
        }

        /// <summary>
        /// Same as the moves picker but for .csv files, filling txtGeneCSVFile.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            OpenFileDialog popen = new OpenFileDialog();
            popen.Filter = "CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv";
            if (popen.ShowDialog() == DialogResult.OK)
                txtGeneCSVFile.Text = popen.FileName;
        }
        /// <summary>
        /// Copies the radio button's state into the project whenever it changes.
        /// </summary>
        private void radioAddMovesToGenes_CheckedChanged(object sender, EventArgs e)
        {
            m_Project.GenMovesAdd = radioAddMovesToGenes.Checked;
        }
        /// <summary>
        /// F1 opens the help topic for the current tab. For example, the third tab (index 2) gives
        /// "Genetics.2".
        /// </summary>
        private void frmGenetics_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+S must be tested before Ctrl+S, because the Ctrl+S test alone would also
            // match when Shift is held.
            if (e.KeyCode == Keys.F1)
                PMxHelp.LaunchHelp("Genetics." + tabMain.SelectedIndex);
            else if (e.Control && e.Shift && e.KeyCode == Keys.S)
                m_frmMain.menuFileSaveProjectAs_Click(this, null);
            else if (e.Control && e.KeyCode == Keys.S)
                m_frmMain.menuFileSaveProject_Click(this, null);
        }
        /// <summary>
        /// Hide keeps the form object and its state, so it can be shown again without being
        /// rebuilt.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
        /// <summary>
        /// After a Yes to the localized prompt, removes every subpopulation from the
        /// meta-population, then redraws the management sets tab.
        /// </summary>
        private void btnMetaPopReset_Click(object sender, EventArgs e)
        {

            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Are you sure you want to reset the management sets tab?"),
                m_Project.StringLibrary.LookupValueFromKey("Reset"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                SubPopulation mySub;
                string subname;
                // Index 0 is always taken, so the loop ends only because Remove shrinks SubPops.
                // Each member loses the management-set entry named after its subpopulation first.
                // A subpopulation with an empty name skips that step.
                while (m_Project.GenMetaPopulation.SubPops.Count > 0)
                {
                    mySub = m_Project.GenMetaPopulation.SubPops[0];
                    subname = mySub.Name;
                    if (subname != "")
                    {
                        for (int i = 0; i < mySub.Members.Count; i++)
                            mySub.Members[i].myManagementSets.Remove(subname);
                    }
                    m_Project.GenMetaPopulation.Remove(m_Project.GenMetaPopulation.SubPops[0]);
                }
                SetTabMeta(false, true);
                this.Cursor = Cursors.Default;
            }
        }

        #region MSI

        /// <summary>
        /// Does nothing unless the project uses MateRx. The four combo box indexes are cast
        /// straight to MateRx enums, so each list's item order must match its enum order. A new
        /// MateRxType is then built from m_Pop and the updated assumptions.
        /// </summary>
        private void readMateRxSettingsFromForm(bool initializeLists)
        {
            if (m_Project.UsingMateRx)
            {
                m_MateRxAssumptions.F_BreakpointMethod = (MateRxEnums.f_breakpointMethod)cboMSIFBreakPointMethod.SelectedIndex;
                m_MateRxAssumptions.GeneticValueType = (MateRxEnums.GeneticValueType)cboMSIGeneticVauleType.SelectedIndex;
                // The waypoint is changed only when the difference method changes, so a bin that
                // was edited by hand is kept otherwise. It is 1 for AbsoluteDiffs and 9999 for any
                // other method.
                if (m_MateRxAssumptions.GV_Diff_Method != (MateRxEnums.gv_diff_method)cboMSIMKDiffMethod.SelectedIndex)
                {
                    m_MateRxAssumptions.GV_Diff_Method = (MateRxEnums.gv_diff_method)cboMSIMKDiffMethod.SelectedIndex;
                    if (m_MateRxAssumptions.GV_Diff_Method == MateRxEnums.gv_diff_method.AbsoluteDiffs)
                        m_MateRx.GV_Diff_Bin.NoWayPoint = 1;
                    else
                        m_MateRx.GV_Diff_Bin.NoWayPoint = 9999;
                }
                // Unknown-sex handling is compared before it is assigned, so a change is seen and
                // the pairwise lists are rebuilt even when the caller passed false.
                if (m_MateRxAssumptions.HandleUNKSexMethod != (MateRxEnums.handeling_UnknownSex)cboMSIHandelingUnknownSex.SelectedIndex)
                    initializeLists = true;
                m_MateRxAssumptions.HandleUNKSexMethod = (MateRxEnums.handeling_UnknownSex)cboMSIHandelingUnknownSex.SelectedIndex;
                m_MateRxAssumptions.MSIMethod = (MateRxEnums.MSI_method)cboMSIMethod.SelectedIndex;
                m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions, true);

                // MateRxChanged is cleared before the failure check, so a failed build leaves the
                // flag false and the pairwise table unfilled.
                MateRxChanged = false;
                if (m_MateRx.MateRxFail == true)
                    return;
                if (initializeLists)
                    SetTabPairwiseInfo();
                fillPairwiseTable();
            }
        }

        /// <summary>
        /// Flips both pairwise sort flags, then rebuilds MateRx with list reinitialisation forced
        /// on.
        /// </summary>
        private void btnMateRxUpdate_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            sortPairwiseOrder = !sortPairwiseOrder;
            sortPairwiseColOrder = !sortPairwiseColOrder;
            readMateRxSettingsFromForm(true);
        }

        #endregion

        /// <summary>
        /// Shows the pair dialog modally and then refreshes whatever the dialog result. The
        /// selected-pairs grid gains nspecpairs rows, then the pair tables, their sort, the
        /// selected table, pair test, population stats and cull tables are refreshed.
        /// </summary>
        private void btnSpecifyPairs_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            frmSpecifyPairs frmSpec = new frmSpecifyPairs(m_Project);
            frmSpec.ShowDialog();
            fgPairSelected.Rows.Count += frmSpec.nspecpairs;
            UpdatePairTables();
            ResortTable(fgPairMales); ResortTable(fgPairFemales);
            SetPairSelectedTable();
            TestPair(); SetCurrentPopStatsLabel();
            UpdateCullTable();
            SetCullSelectedTable();
        }
        #endregion
        #region tabMain_SelectedIndexChanged
        /// <summary>
        /// Runs on every tab switch. Pending work is handled in this order: settings, new files,
        /// individual genetic data, kinship data, then demographic data. The main form is always
        /// refreshed at the end. A tab switch cannot be undone, so Cancel acts like No in each
        /// prompt.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (GAsettingsChanged)
            {
                // Only Yes applies the settings through btnOK_Click. No and Cancel just clear the
                // flags, which leaves the form's controls showing the unapplied values.
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to apply your new Genetics Settings?"),
                    m_Project.StringLibrary.LookupValueFromKey("Update Settings"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                    btnOK_Click(sender, null);
                else
                {
                    // In this case we need to reset the parameters so that the form agrees with the settings structure variables.
                    // There is an argument that we should both always read and always write in all cancelable events.
                    GAsettingsChanged = false;
                    MateRxChanged = false;
                }
            }
            // Yes reads the files by calling btnAddFiles_Click with a null sender, which skips the
            // string-edit check. Otherwise the flag is dropped and the boxes keep their text.
            if (FileToRead)
            {
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to read the new files in Genetics Settings?"),
                                    m_Project.StringLibrary.LookupValueFromKey("Update Settings"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                    btnAddFiles_Click(null, null);
                else
                    FileToRead = false;
            }
            // Each data flag is cleared before its prompt. A No or Cancel therefore discards the
            // change for good, and no later tab switch asks again.
            if (m_Project.IndGDataChanged)
            {
                m_Project.IndGDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Genetics to include your data changes?"),
                    m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // A Yes sets the three ForceUpdate flags, and m_frmMain.ForceUpdates is called
                    // at the end of this handler.
                    updateIndivGData();
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true; //these correctly reflect changes in genetic information
                }
            }
            if (m_Project.KinDataChanged)
            {
                m_Project.KinDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Genetics to include your data changes?"),
                    m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    updateKinships();
                    MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Genetics updated with new data."));
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true; //these correctly reflect changes in genetic information
                }
            }
            // Demographic changes are not recalculated here. Yes only sets the demography, goals
            // and recommendations flags for the main form.
            if (m_Project.IndDDataChanged)
            {
                m_Project.IndDDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Demography to include your data changes?"),
                    m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    m_frmMain.ForceUpdate_Demog = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true;
                }
            }
            // These three main-form calls run after every tab switch, whatever the answers above.
            m_frmMain.UpdateSelectionTable();
            m_frmMain.getRecList();
            m_frmMain.ForceUpdates();

        }

        #endregion
        #region Update Pairing/Cull Lists
        /// <summary>
        /// The parameterless form always recalculates population genetics.
        /// </summary>
        public void updateIndivGData() { updateIndivGData(true); }
        /// <summary>
        /// Copies the current cull and pair references into temporary lists so they survive when
        /// the population's own lists are reset. It must run before ResetLists or
        /// ResetPairCullLists.
        /// </summary>
        public void savePairsCulls()
        {
            m_ilTempCulls = new List<Individual>();
            foreach (Individual anind in m_Pop.IndividualListCulls)
                m_ilTempCulls.Add(anind);
            m_ilTempPairs = new List<Pair>();
            foreach (Pair apair in m_Pop.PairList)
                m_ilTempPairs.Add(apair);
        }
        /// <summary>
        /// Clears the population's pair and cull lists and replays the saved ones. The result is
        /// always false.
        /// </summary>
        public bool readPairsCulls()
        {
            m_Pop.ResetPairCullLists();
            foreach (Individual anind in m_ilTempCulls)
            {
                // A saved individual is culled again only if it is non-null, still Selected and
                // not already Culled. Individuals that fail any test drop out of the cull list.
                if (anind != null && anind.Selected == true && anind.Culled == false)
                {
                    m_Pop.DoCull(anind);
                    // With the demography option checked, each replayed cull also removes the
                    // animal from the age structure.
                    if (chkCullsApplyToDemog.Checked)
                        m_Project.Demog.RemoveIndividualFromAgeStructure(anind);
                }
            }

            Pair thispair;
            foreach (Pair apair in m_ilTempPairs)
            {
                 // Each pair is rebuilt from its saved sire, dam, offspring count, success
                 // probability and MSI. Location and notes are copied only when DoPair returns a
                 // pair, so a null result drops that pair.
                 thispair = m_Pop.DoPair(apair.Sire, apair.Dam, apair.NKids,apair.ProbSuccess,apair.MSI);
                if (thispair != null)
                {
                    thispair.Location = apair.Location;
                    thispair.Notes = apair.Notes;
                }
            }
            return false;
        }

        /// <summary>
        /// Order matters: pairs and culls are saved, the recommendation grid is saved, the lists
        /// are reset, genetics are recalculated if asked, and the saved pairs and culls are
        /// replayed. Recs.tmp is then read from the working folder after saveRecGrid has run.
        /// </summary>
        public void updateIndivGData(bool reCalc)
        {
            Cursor.Current = Cursors.WaitCursor;
            savePairsCulls();
            m_frmMain.saveRecGrid();
            m_Pop.ResetLists(false);
            if (reCalc)
                m_Pop.ReCalcPopGen();
            readPairsCulls();
            m_Project.ReadRecs(m_Project.WorkingFolder + "\\Recs.tmp");

            // The cull and pairing tabs are rebuilt only after the replay, so they show the
            // restored lists. The method always ends with the same message box.
            IsLoading = true;
            SetTabCulls();
            SetTabPairing();
            IsLoading = false;
            m_Project.IndGDataChanged = false;
            Cursor.Current = Cursors.Default;
            MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Genetics updated with new data."));
        }
        #endregion
        #region Events in Flexgrids
        /// <summary>
        /// When the list is longer than GridLength, the grid holds only a window of it. The
        /// built-in sort is then cancelled, and the whole list is sorted through IListSortVar and
        /// IListSortOrder and shown from the first row. Shorter lists use the grid's own sort.
        /// </summary>
        private void fgIndividuals_BeforeSort(object sender, SortColEventArgs e)
        {
            if (IListIndivGrid.Count > GridLength)
            {
                // The sort variable is found from the column's header text in row 0.
                sortVar = m_Project.findIndVar(fgIndividuals[0, e.Col].ToString());
                // Clicking the same column again reverses the order. A new column keeps the
                // current direction.
                if (sortVar == IListSortVar)
                    IListSortOrder = !IListSortOrder;
                IListSortVar = sortVar;
                IndivGridStart = 0;
                IndivSort = true;
                SetTabIndividuals();
                IsLoading = false;
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Pages through the list by moving IndivGridStart. For example, with GridLength 100 and
        /// 250 individuals, scrolling past row 98 moves the start from 0 to min(95, 150) = 95. Each
        /// new window overlaps the last one by 5 rows.
        /// </summary>
        private void fgIndividuals_AfterScroll(object sender, RangeEventArgs e)
        {
            if ((fgIndividuals.BottomRow > GridLength - 2) && ((IndivGridStart + GridLength) < IListIndivGrid.Count))
            {
                int oldRow = fgIndividuals.Row;
                int oldStart = IndivGridStart;
                IndivGridStart = Math.Min(IndivGridStart + GridLength - 5, IListIndivGrid.Count - GridLength);
                SetTabIndividuals();
                // The cursor stays on the same individual. With oldRow 99 and a shift of 95, the
                // new row is 4, and it is never placed above row 3.
                fgIndividuals.Row = Math.Max(3, oldRow - (IndivGridStart - oldStart));
                fgIndividuals.TopRow = 3;
            }
            else
            {
                // Scrolling near the top pages back by GridLength - 5, never below 0.
                if ((IndivGridStart > 0) && (fgIndividuals.TopRow < 2))
                {
                    int oldRow = fgIndividuals.Row;
                    int oldStart = IndivGridStart;
                    int lastTop = fgIndividuals.TopRow;
                    int ylen = 1 + fgIndividuals.BottomRow - fgIndividuals.TopRow;
                    IndivGridStart = Math.Max(IndivGridStart - (GridLength - 5), 0);
                    SetTabIndividuals();
                    // Example: start 95, GridLength 100, TopRow 1 and 20 visible rows give a new
                    // start of 0. newrow is min(1 + 95, 100 - 20 - 2) = 78, so Row becomes 96 and
                    // TopRow 78.
                    int newrow = Math.Min(lastTop + (oldStart - IndivGridStart), GridLength - ylen - 2);
                    fgIndividuals.Row = newrow + ylen - 2;
                    fgIndividuals.TopRow = newrow;
                }
            }
            IsLoading = false;
        }
        /// <summary>
        /// After a column drag, the male pair column list is rebuilt in the grid's new order. Only
        /// visible columns from index 4 up to Cols.Count - 4 are read, leaving out the first four
        /// and last three columns. Each header text is mapped through findIndVar.
        /// </summary>
        private void fgPairMales_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            m_Project.GenTableVarsPairMales.Clear();
            tableVarsPairMales.Clear();
            for (int ic = 4; ic < fgPairMales.Cols.Count - 3; ic++)
            {
                if (fgPairMales.Cols[ic].Visible)
                {
                    m_Project.GenTableVarsPairMales.Add(m_Project.findIndVar(fgPairMales[0, ic].ToString()));
                }
            }
            CopyStringList(m_Project.GenTableVarsPairMales, tableVarsPairMales);
        }
        /// <summary>
        /// Same as the male handler, for the female pair grid and its two lists.
        /// </summary>
        private void fgPairFemales_AfterDragColumn(object sender, DragRowColEventArgs e)
        {
            m_Project.GenTableVarsPairFemales.Clear();
            tableVarsPairFemales.Clear();
            for (int ic = 4; ic < fgPairFemales.Cols.Count - 3; ic++)
            {
                if (fgPairFemales.Cols[ic].Visible)
                {
                    m_Project.GenTableVarsPairFemales.Add(m_Project.findIndVar(fgPairFemales[0, ic].ToString()));
                }
            }
            CopyStringList(m_Project.GenTableVarsPairFemales, tableVarsPairFemales);
        }
        /// <summary>
        /// Shows the column's tooltip from the user data stored on its header cell in row 0. A
        /// column outside the grid, or a cast or lookup that throws, leaves the tip empty.
        /// </summary>
        private void fg_MouseHover(object sender, EventArgs e)
        {
            C1FlexGrid tgrid = (C1FlexGrid)sender;
            int col = tgrid.MouseCol;
            string tip = "";
            try
            {
                if (col >= 0 && col < tgrid.Cols.Count)
                    tip = (string)tgrid.GetUserData(0, col);
            }
            catch { }
            toolTip1.SetToolTip(tgrid, tip);
        }
        #endregion
        #region Settings
        /// <summary>
        /// Every settings edit below enables OK and sets GAsettingsChanged, which
        /// tabMain_SelectedIndexChanged checks on the next tab switch.
        /// </summary>
        private void txtSettingsKinshipWt_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void cboSettingsGA_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void chkSettingsIncludeFounders_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void chkSettingsWtGroups_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void txtSettingsFixedKinshipWt_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        /// <summary>
        /// While PMx strings are being edited, date picker changes are ignored and do not mark the
        /// settings as changed.
        /// </summary>
        private void dtpSettingsAnalysisDate_ValueChanged(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
                return; //change due to edit string event
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void dtpSettingsStartDate_ValueChanged(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
                return; //change due to edit string event
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        private void txtSettingsGenedropIter_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        /// <summary>
        /// MSI combos also set MateRxChanged and disable the bin edit button. Choosing a
        /// non-default index clears IsMSISettingsDefault. Choosing the default again does not set
        /// it back to true.
        /// </summary>
        private void cboMSIFBreakPointMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnMSIGoEditBin.Enabled = false;
            if (cboMSIFBreakPointMethod.SelectedIndex != 0)
                m_MateRx.IsMSISettingsDefault = false;
        }

        private void cboMSIGeneticVauleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnMSIGoEditBin.Enabled = false;
            if (cboMSIGeneticVauleType.SelectedIndex != 0)
                m_MateRx.IsMSISettingsDefault = false;
        }

        private void cboMSIMKDiffMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnMSIGoEditBin.Enabled = false;
            // For the difference method the default is index 1, while the other MSI combos use
            // index 0.
            if (cboMSIMKDiffMethod.SelectedIndex != 1)
                m_MateRx.IsMSISettingsDefault = false;
        }

        private void cboMSIHandelingUnknownSex_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnMSIGoEditBin.Enabled = false;
            if (cboMSIHandelingUnknownSex.SelectedIndex != 0)
                m_MateRx.IsMSISettingsDefault = false;
        }
        #endregion
        /// <summary>
        /// Non-empty text enables Add Files and marks a pending read. Clearing the text changes
        /// neither.
        /// </summary>
        private void txtAssocFile_TextChanged(object sender, EventArgs e)
        {
            if (txtAssocFile.Text.Trim() != "")
            {
                btnAddFiles.Enabled = true;
                FileToRead = true;
            }
        }

        private void txtRegionFile_TextChanged(object sender, EventArgs e)
        {
            if (txtRegionFile.Text.Trim() != "")
            {
                btnAddFiles.Enabled = true;
                FileToRead = true;
            }
        }

        private void txtGeneMovesFile_TextChanged(object sender, EventArgs e)
        {
            if (txtGeneMovesFile.Text.Trim() != "")
            {
                btnAddFiles.Enabled = true;
                FileToRead = true;
            }
        }

        private void txtGeneCSVFile_TextChanged(object sender, EventArgs e)
        {
            if (txtGeneCSVFile.Text.Trim() != "")
            {
                btnAddFiles.Enabled = true;
                FileToRead = true;
            }
        }

        /// <summary>
        /// Un-culls every individual listed in the selected-culls grid, skipping header row 0 and
        /// taking each Individual from the last column. Afterwards the cull tables and cull test
        /// are refreshed, and the pair grids are refiltered and rebuilt.
        /// </summary>
        private void btnCullRemoveAll_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            Cursor.Current = Cursors.WaitCursor;
            int icol = fgCullSelected.Cols.Count - 1; Individual anind;
            // Each removal is undone in the model first. Only when UnCull succeeds is the row
            // shown again in the population grid (whose Individual sits in its own last column)
            // and the animal put back into the demographic age structure.
            for (int ir = 1; ir < fgCullSelected.Rows.Count; ir++)
            {
                anind = (Individual)fgCullSelected[ir, icol];
                if (m_Pop.UnCull(anind))
                {
                    // The population grid is searched by reference for the same Individual, and
                    // the search stops at the first match.
                    for (int ip = 1; ip < fgCullPop.Rows.Count; ip++)
                        if (anind == (Individual)fgCullPop[ip, fgCullPop.Cols.Count - 1])
                        {
                            fgCullPop.Rows[ip].Visible = true;
                            break;
                        }
                    if (chkCullsApplyToDemog.Checked)
                        m_Project.Demog.AddIndividualToAgeStructure(anind);
                }
            }
            UpdateCullTable();
            TestCull();
            SetCullSelectedTable();
            FilterTableIndividualData(fgPairMales, m_Project.GenTableFilterPairMales, lblPairMalesFilter);
            FilterTableIndividualData(fgPairFemales, m_Project.GenTableFilterPairFemales, lblPairFemalesFilter);
            UpdatePairTables();
            SetPairSelectedTable();
            SetCurrentPopStatsLabel();
            Cursor.Current = Cursors.Default;
        }
        

        /// <summary>
        /// Lets the user pick a UDF file, offering .udf, .csv and .txt filters with localized
        /// labels.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            OpenFileDialog popen = new OpenFileDialog();
            popen.Filter = m_Project.StringLibrary.LookupValueFromKey("UDF Files") + " (*.udf)|*.udf|" +
                m_Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv|" +
                m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (popen.ShowDialog() == DialogResult.OK)
                txtGenesUDFFile.Text = popen.FileName;
        }

        /// <summary>
        /// Like the other file boxes, non-empty text enables Add Files and sets FileToRead.
        /// </summary>
        private void txtGenesUDFFile_TextChanged(object sender, EventArgs e)
        {
            if (txtGenesUDFFile.Text.Trim() != "")
            {
                btnAddFiles.Enabled = true;
                FileToRead = true;
            }
        }
    }
}
