using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using PMxCoreData;
using Genetics;

namespace PMx
{
    /// <summary>
    /// Event handlers that the designer parts wire to the genetics window's controls.
    /// </summary>
    public partial class frmGenetics : Form
    {
        #region Kinship tab
        /// <summary>
        /// Switching between kinships and known kinships refills the matrix, then reapplies the
        /// kinship filter. The pair typed on the left is recalculated with the new coefficient.
        /// </summary>
        private void cboKinshipDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetTabKinship sets the first item while it builds the grid, and fills the matrix
            // itself through the sort combo.
            if (isSetting || IsLoading) return;
            Cursor.Current = Cursors.WaitCursor;
            FillKinshipTable();
            FilterTable(fgKinship, m_Project.GenTableFilterKinship, lblKinshipFilter);
            fgKinship.AutoSizeCols();
            btnKinship_Click(null, null);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fixes the kinship of the two animals typed on the left at the value in the kinship box,
        /// then recalculates every kinship so the fixed value takes effect.
        /// </summary>
        private void btnSetKinship_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            if (txtKinshipID1.Text.Trim() == "" || txtKinshipID2.Text.Trim() == "") return;

            float kin;
            if (!float.TryParse(txtKinship.Text.Trim(), out kin) || kin < 0 || kin > 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
                return;
            }
            if (!m_Pop.SetFixedKinship(txtKinshipID1.Text.Trim(), txtKinshipID2.Text.Trim(), kin))
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Pair not found"));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            PMxWarning.RTFReport.Text += m_Project.StringLibrary.LookupValueFromKey("Kinship specified") + ": " + txtKinshipID1.Text.Trim() + " x " + txtKinshipID2.Text.Trim() + " = " + kin.ToString("0.0000") + "\r\n\n";
            updateKinships();
            btnWriteKnowns.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the matrix of known kinships of the managed animals to a file.
        /// </summary>
        private void btnWriteKnowns_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt|" +
                             m_Project.StringLibrary.LookupValueFromKey("Binary Files") + " (*.bin)|*.bin";
            dlgSave.InitialDirectory = m_Project.WorkingFolder;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                if (!m_Pop.WriteKnownMatrix(dlgSave.FileName))
                    MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Cannot write file") + ": " + dlgSave.FileName);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads a file of replacement animals with the year each one entered, writes their
        /// kinships from that year's population mean kinship into a kinship file in the working
        /// folder, and reads that file in as empirical kinships.
        /// </summary>
        private void btnUnkKinshipReplacements_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" +
                             m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (dlgOpen.ShowDialog() != DialogResult.OK) return;

            string replFile = dlgOpen.FileName;
            string kinName = Path.GetFileNameWithoutExtension(replFile) + "_kinships.csv";
            string kinFile = m_Project.WorkingFolder + "\\" + kinName;
            Cursor.Current = Cursors.WaitCursor;
            if (m_Pop.ReadReplacementKinships(replFile, kinFile))
            {
                PMxWarning.RTFReport.Text += "\r\n" + m_Project.StringLibrary.LookupValueFromKey("Kinships imported from file") + ": " + kinFile + "\r\n\n";
                m_Project.GenUsingFixedKinships = true;
                if (m_Pop.ReadFixedMatrix(kinFile, true))
                {
                    updateKinships();
                    m_Project.FixedKinshipsFiles.Add(kinName);
                    btnKinshipsClearEmpirical.Enabled = true;
                    btnWriteKnowns.Enabled = true;
                }
            }
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Pairing and culling tabs
        /// <summary>
        /// Shows the offspring F of the selected pairs and of the test pair either plain or
        /// adjusted for unknown ancestry.
        /// </summary>
        private void chkFadjusted_CheckedChanged(object sender, EventArgs e)
        {
            showFadjusted = chkFadjusted.Checked;
            if (IsLoading) return;
            SetPairSelectedTable();
            TestPair();
            FillPairTablesF();
        }

        /// <summary>
        /// Only the notes column of the selected culls can be edited; the ID, location and the
        /// hidden Individual column cannot.
        /// </summary>
        private void fgCullSelected_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (!IsLoading)
            {
                e.Cancel = e.Col != 2;
            }
        }

        /// <summary>
        /// An edited note is stored on the culled animal's record, the same place a cull file's
        /// note goes.
        /// </summary>
        private void fgCullSelected_AfterEdit(object sender, RowColEventArgs e)
        {
            if (IsLoading || e.Col != 2) return;
            Individual ind = fgCullSelected[e.Row, fgCullSelected.Cols.Count - 1] as Individual;
            if (ind == null) return;
            object v = fgCullSelected[e.Row, 2];
            ind.Recs.notes = v == null ? "" : v.ToString().Trim();
        }

        private void fgFounders_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgFounders, e, lblFoundersFilter);
        }

        private void fgIndividuals_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgIndividuals, e, lblIndividualFilter);
        }

        private void fgKinship_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgKinship, e, lblKinshipFilter);
        }

        private void fgPairwise_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgPairwise, e, lblPairwiseFilter);
        }

        private void fgPairMales_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgPairMales, e, lblPairMalesFilter);
        }

        private void fgPairFemales_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgPairFemales, e, lblPairFemalesFilter);
        }

        private void fgCullPop_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            HideDeletedRow(fgCullPop, e, lblCullFilter);
        }

        /// <summary>
        /// The Delete key never removes an animal from a table: the row is hidden instead (and
        /// in the square kinship matrix the animal's column too), and the filter label says rows
        /// are being hidden.
        /// </summary>
        private void HideDeletedRow(C1FlexGrid fg, RowColEventArgs e, Label lbl)
        {
            e.Cancel = true;
            if (e.Row < fg.Rows.Fixed || e.Row >= fg.Rows.Count) return;
            fg.Rows[e.Row].Visible = false;
            if (fg == fgKinship && e.Row < fg.Cols.Count)
            {
                fg.Cols[e.Row].Visible = false;
            }
            SetFilterLabel(fg, lbl);
        }
        #endregion

        #region Management sets tab
        /// <summary>
        /// After sorting, the sub-population shown on the right follows the row that is now
        /// current.
        /// </summary>
        private void fgMetaPopList_AfterSort(object sender, SortColEventArgs e)
        {
            fgMetaPopList_RowColChange(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the per-subpopulation statistics for the management sets.
        /// </summary>
        private void btnMetaDetails_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            frmMetaStats frm = new frmMetaStats(m_Project);
            frm.ShowDialog();
        }
        #endregion

        #region Founders and individuals tabs
        /// <summary>
        /// Computes the correlations between the founders' contributions to the living animals
        /// and exports them as a founder by founder table.
        /// </summary>
        private void btnFndrContCorr_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            Cursor.Current = Cursors.WaitCursor;
            FounderCorr corr = new FounderCorr(m_Pop);
            corr.CalculateFounderCorrelations();
            C1FlexGrid fg = new C1FlexGrid();
            fg.Rows.Count = corr.NFounders + 1;
            fg.Cols.Count = corr.NFounders + 1;
            fg[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            for (int f1 = 0; f1 < corr.NFounders; f1++)
            {
                fg[0, f1 + 1] = corr.Founders[f1].ID;
                fg[f1 + 1, 0] = corr.Founders[f1].ID;
                for (int f2 = 0; f2 < corr.NFounders; f2++)
                {
                    fg[f1 + 1, f2 + 1] = corr.FCorrelations[f1, f2].ToString("0.0000");
                }
            }
            Cursor.Current = Cursors.Default;
            ExportTable(fg);
        }

        /// <summary>
        /// Exports each living animal's contribution from every founder, one row per animal.
        /// </summary>
        private void btnIndivFndrContr_Click_1(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            Cursor.Current = Cursors.WaitCursor;
            FounderCorr corr = new FounderCorr(m_Pop);
            corr.CalculateFounderContributions();
            C1FlexGrid fg = new C1FlexGrid();
            fg.Rows.Count = m_Pop.IndividualListActive.Count + 1;
            fg.Cols.Count = corr.NFounders + 1;
            fg[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            for (int f = 0; f < corr.NFounders; f++)
            {
                fg[0, f + 1] = corr.Founders[f].ID;
            }
            for (int i = 0; i < m_Pop.IndividualListActive.Count; i++)
            {
                fg[i + 1, 0] = m_Pop.IndividualListActive[i].ID;
                for (int f = 0; f < corr.NFounders; f++)
                {
                    fg[i + 1, f + 1] = corr.FContributions[i, f].ToString("0.0000");
                }
            }
            Cursor.Current = Cursors.Default;
            ExportTable(fg);
        }

        /// <summary>
        /// Switches the individuals table between every variable and the default columns.
        /// </summary>
        private void btnShowAllFields_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) return;

            showAll = !showAll;
            if (showAll)
            {
                tableVarsIndividuals.Clear();
                foreach (string v in m_Project.EnglishVarNames)
                {
                    if (v != "UniqueID") tableVarsIndividuals.Add(v);
                }
                btnShowAllFields.Text = m_Project.StringLibrary.LookupValueFromKey("Show Default Columns");
            }
            else
            {
                resetIndividualFields();
                btnShowAllFields.Text = m_Project.StringLibrary.LookupValueFromKey("Show All Columns");
            }
            // The column menu lines up with EnglishVarNames, as in ctxIndividuals_ItemClicked.
            for (int i = 0; i < ctxIndividuals.Items.Count && i < m_Project.EnglishVarNames.Count; i++)
            {
                ((ToolStripMenuItem)ctxIndividuals.Items[i]).Checked = tableVarsIndividuals.Contains(m_Project.EnglishVarNames[i]);
            }
            CopyStringList(tableVarsIndividuals, m_Project.GenTableVarsIndividuals);
            Cursor.Current = Cursors.WaitCursor;
            IsLoading = true;
            SetTabIndividuals();
            IsLoading = false;
            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Graphs tab
        private void radioGraphDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGraphDefault.Checked)
            {
                UpdateCustomGraph();
            }
        }

        private void radioGraphFreqHist_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGraphFreqHist.Checked)
            {
                UpdateCustomGraph();
            }
        }

        private void radioGraphCumFreq_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGraphCumFreq.Checked)
            {
                UpdateCustomGraph();
            }
        }

        /// <summary>
        /// The custom graph is redrawn when its page is shown, so it reflects sorting and
        /// filtering done on the other graph pages.
        /// </summary>
        private void tabGraphs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsLoading && tabGraphs.SelectedTab == tbpGraphCustom && lstGraphVarList.SelectedIndex >= 0)
            {
                UpdateCustomGraph();
            }
        }
        #endregion

        #region Settings tab
        /// <summary>
        /// The combo is filled in InheritanceMode order. The new mode is put on the population at
        /// once; applying the settings then compares it with the project's mode.
        /// </summary>
        private void cboInheritance_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading || cboInheritIsChanging || cboInheritance.SelectedIndex < 0) return;
            cboInheritIsChanging = true;
            m_Pop.inheritMode = (InheritanceMode)cboInheritance.SelectedIndex;
            cboInheritIsChanging = false;
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }

        private void chkApplyDateToDemogAge_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = true;
            GAsettingsChanged = true;
        }
        #endregion

        #region "PMxStrings - Translation Methods"
        /// <summary>
        /// These handlers act only while captions are being edited; they hand the control to the
        /// project's string editor.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxLbl(Name, (Label)sender);
        }

        private void label7_Click(object sender, EventArgs e)
        {
            lbl_Click(sender, e);
        }

        private void label18_Click(object sender, EventArgs e)
        {
            lbl_Click(sender, e);
        }

        private void pnl_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxPanel(Name, (Panel)sender);
        }

        private void group_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGroup(Name, (GroupBox)sender);
        }

        private void fg_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGrid(Name, (C1FlexGrid)sender);
        }

        private void chart_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxChart(Name, (C1Chart)sender);
        }

        private void chk_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCheckBox(Name, (CheckBox)sender);
        }

        private void txt_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTextBox(Name, (TextBox)sender);
        }

        private void listbox_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxListBox(Name, (ListBox)sender);
        }

        private void cbo_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCombo(Name, (ComboBox)sender);
        }

        private void radio_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxRadio(Name, (RadioButton)sender);
        }

        private void tab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTab(Name, (TabControl)sender);
        }

        private void date_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxDate(Name, (DateTimePicker)sender);
        }
        #endregion
    }
}
