/*
 * Handlers for the main window's Genetics and Demography buttons, its Recommendations tab, closing
 * the form and the Help menu. The Genetics handler copies the settings controls into the project
 * and its genetic population. When the analysis date has changed, it rebuilds culls and pairs,
 * marks dependent tabs stale, shows the genetics dialog and then refreshes every tab.
 * m_frmGenetics and m_frmDemog are kept between clicks and reused. tableVarsRecs holds the chosen
 * recommendation columns; it is written by the column context menu and read by the grid's edit
 * check. Recommendation edits change each individual's Recs and are redrawn through
 * SetTabRecs(m_Project.recList).
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PMxCoreData;
using C1.Win.C1FlexGrid;
using Demography;
using MateRx;
using MathNet.Numerics.Statistics;
using System.Linq.Expressions;

namespace PMx
{
    public partial class frmMain : Form
    {
		#region Buttons
		// On the Genetics tab:
		private void btnAllGenetics_Click(object sender, EventArgs e)
		{
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				// In string-editing mode, a click that editPMxBtn handles goes to the button-text
				// editor and the normal action does not run.
				return;
			}
            if (m_Project == null)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Must load a project."));
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
			// The settings controls are copied into the project before the population reset, so
			// the rebuild and the genetics dialog both use the current choices.
			m_Project.UsingMateRx = chkMateRx.Checked;
			m_Project.UsingGHistory = chkGHistory.Checked;
			m_Project.UsingKinshipTable = chkKinshipsShow.Checked;
			m_Project.AllowDeadPairs = chkAllowDead.Checked;
			// Both kinship weights are rounded to two decimals. The combo's SelectedIndex is cast
			// directly to ProbAssumptions, so the combo items must follow that enum's order.
			m_Project.GenPopulation.resetGeneticAssumptions((ProbAssumptions)cboSettingsGA.SelectedIndex, Math.Round(Convert.ToDouble(txtSettingsKinshipWt.Text), 2), chkSettingsIncludeFounders.Checked, chkSettingsWtGroups.Checked, Math.Round(Convert.ToDouble(txtSettingsFixedKinshipWt.Text), 2));
            m_Project.GenPopulation.ResetIterDates(Convert.ToInt32(txtSettingsGenedropIter.Text), dtpSettingsAnalysisDate.Value, dtpSettingsStartDate.Value);
            // These project values are read back from GenPopulation after the resets rather than
            // from the controls, so the project stores what the population now holds.
            m_Project.GenStartDate = m_Project.GenPopulation.StartDate;
            m_Project.GenIterations = m_Project.GenPopulation.NumIterations;
			m_Project.FixedKinshipWt = m_Project.GenPopulation.FixedKinshipWt;
			m_Project.KinshipWt = m_Project.GenPopulation.KinshipWt;
			m_Project.InclFounders = m_Project.GenPopulation.InclFounders;
			m_Project.WtGroups = m_Project.GenPopulation.WtGroups;
			m_Project.GenUniquePParents = m_Project.GenPopulation.UniquePP;
			m_Project.GenPrA = (int)m_Project.GenPopulation.ActiveProbAssumption;
			// Only a change of analysis date, compared by day, triggers the rebuild below. Other
			// settings reach the dialog without it.
			if (m_Project.GenAnalysisDate.Date != m_Project.GenPopulation.AnalysisDate.Date)
            {
                // An existing genetics dialog updates its own individual data. Without one, the
                // population lists are reset and recomputed, and the project's culls and pairs are
                // replayed onto them.
                if (m_frmGenetics != null)
                {
                    m_frmGenetics.updateIndivGData();
                }
                else
                {
                    m_Project.GenPopulation.ResetLists(false);
                    m_Project.GenPopulation.ReCalcPopGen();
                    foreach (Individual culls in m_Project.Culls)
                    {
                        // Only individuals that are selected, genetically managed and not yet
                        // culled are culled again. A pair is replayed only when both partners are
                        // selected.
                        if (culls.Selected && culls.Culled == false && culls.GenManaged == true)
                        {
                            m_Project.GenPopulation.DoCull(culls);
                        }
                    }
                    foreach (Pair pairs in m_Project.Pairs)
                    {
                        if (pairs.Dam.Selected && pairs.Sire.Selected)
                        {
                            m_Project.GenPopulation.DoPair(pairs.Sire, pairs.Dam, pairs.NKids, pairs.ProbSuccess, pairs.MSI);
                        }
                    }
                    // The project lists are rebuilt from the population's own cull and pair lists,
                    // so entries the replay skipped are dropped.
                    m_Project.Culls.Clear();
                    for (int i = 0; i < m_Project.GenPopulation.IndividualListCulls.Count; i++)
                    {
                        m_Project.Culls.Add(m_Project.GenPopulation.IndividualListCulls[i]);
                    }
                    m_Project.Pairs.Clear();
                    for (int i = 0; i < m_Project.GenPopulation.PairList.Count; i++)
                    {
                        m_Project.Pairs.Add(m_Project.GenPopulation.PairList[i]);
                    }
                }
                // Demography ages follow the new date only when this checkbox is ticked.
                if (chkApplyDateToDemogAge.Checked)
                {
                    ForceUpdate_Demog = true;
                }
                // These flags mark the dependent tabs stale. The recommendation list is refreshed
                // before GenAnalysisDate is stored and ForceUpdates runs.
                ForceUpdate_Genetics = true;
				ForceUpdate_Goals = true;
				ForceUpdate_Recommendations = true;
                ForceUpdate_Overview = true;
                getRecList();
				// Storing the new date means the next click with the same date skips this block.
				m_Project.GenAnalysisDate = m_Project.GenPopulation.AnalysisDate;
				ForceUpdates();
            }
			// The genetics dialog is built once and reused. It is rebuilt only when
			// ForceUpdate_Genetics is set.
			if (m_frmGenetics == null)
			{
				bool test = false;
				if (m_Project.GenPopulation.useKnowns)
				{
					// With known kinships in use, the version string is split on dots: i1 is the
					// second part, and i2 is the third part, or the fourth when there are more
					// than three. For "1.6.20190701", i1 is 6 and i2 is 20190701, so no prompt
					// appears. For "1.5.0.20200101", i1 is 5, so the user is asked.
					string[] ver = PMxProject.tVersion.Split('.');
					int i1 = Convert.ToInt32(ver[1]);
					int i2 = Convert.ToInt32(ver[2]);
					if (ver.Length > 3)
					{
						i2 = Convert.ToInt32(ver[3]);
					}
					// A Yes answer passes true to the frmGenetics constructor, which asks it to
					// recalculate the kinships.
					if ((i1 < 6 || i2 < 20190628) && MessageBox.Show("Your kinship matrix might need to be updated for improved algorithms. Do you want PMx to recalculate the kinships now?", "PMx update warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
						test = true;
				}
				m_frmGenetics = new frmGenetics(m_Project, test, this);
				ForceUpdate_Genetics = false;
			}
			else if (ForceUpdate_Genetics)
			{
				m_frmGenetics = new frmGenetics(m_Project, false, this);
				ForceUpdate_Genetics = false;
			}
            // ShowDialog blocks until the user closes the dialog.
            m_frmGenetics.ShowDialog();

            // After the dialog closes, every main tab is refreshed. The demography tab is
            // refreshed only when demography data exists.
            Cursor.Current = Cursors.WaitCursor;
            ForceUpdates();
            SetTabGenetics();			
			SetTabSelection();
			SetTabRecs(m_Project.recList);
			if (m_Project.Demog != null)
				SetTabDemog();
			SetTabOverview();
            Cursor.Current = Cursors.Default;
			SetLocationComboList();
		}
		#endregion
		#region Form/Menu events

		/// <summary>
		/// The prompts run for every close except Application.Exit. First comes the offer to save
		/// string-editing changes, then the offer to save the project; Cancel keeps the form open.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                if (m_Project.edittingPMxStrings)
                {
                    try
                    {
                        if (MessageBox.Show("Do you want to save the disabled/enabled functionalities?", "EditFunctionalities", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            // Before overwriting, the local strings file is copied to
                            // PMxStrings.bak in the user's local app data. When there is no local
                            // file, the bundled Lite or full workbook is copied instead.
                            string strPMxStrings = m_Project.LocalPMxStringsFile;
                            if (System.IO.File.Exists(strPMxStrings))
                            {
                                System.IO.File.Copy(strPMxStrings, Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                            }
                            else
                            {
                                if (PMxProject.PMxCustoms == "Lite")
                                {
                                    System.IO.File.Copy(Application.StartupPath + "\\PMxLite.xls", Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                                }
                                else
                                {
                                    System.IO.File.Copy(Application.StartupPath + "\\PMxStrings.xls", Application.LocalUserAppDataPath + "\\PMxStrings.bak", true);
                                }
                            }
                            // The same source is loaded into an off-screen grid, fixed cells
                            // included, so the edits can be merged into it.
                            C1FlexGrid fgStrings = new C1.Win.C1FlexGrid.C1FlexGrid();
                            if (System.IO.File.Exists(strPMxStrings))
                            {
                                fgStrings.LoadExcel(strPMxStrings, FileFlags.IncludeFixedCells);
                            }
                            else
                            {
                                if (PMxProject.PMxCustoms == "Lite")
                                {
                                    fgStrings.LoadExcel(Application.StartupPath + "\\PMxLite.xls", FileFlags.IncludeFixedCells);
                                }
                                else
                                {
                                    fgStrings.LoadExcel(Application.StartupPath + "\\PMxStrings.xls", FileFlags.IncludeFixedCells);
                                }
                            }
                            // Data rows start at index 4. For each row with a key in column 0, a
                            // non-blank library value for "Enable." plus that key replaces column
                            // 3; blank values leave the row unchanged.
                            for (int i = 4; i < fgStrings.Rows.Count; i++)
                            {
                                if (fgStrings[i, 0] != null)
                                {
                                    string strKey = "Enable." + fgStrings[i, 0].ToString().Trim();
                                    string strEnable = m_Project.StringLibrary.GetValueFromKey(strKey);
                                    if (strEnable.Trim() != "")
                                    {
                                        fgStrings[i, 3] = strEnable;
                                    }
                                }
                            }
                            // The merged workbook is written to the local strings path even when
                            // it was loaded from the bundled file. The customized label is then
                            // saved with the settings.
                            fgStrings.SaveExcel(strPMxStrings, FileFlags.IncludeFixedCells);
                            PMxProject.PMxCustoms = " (Customized)";
                            m_Project.SavePMxSettings();
                        }
                        Cursor.Current = Cursors.Default;
                    }
                    catch
                    {
                        // A failure while copying, loading or saving lands here. Editing mode is
                        // still switched off below.
                        MessageBox.Show("Saving edits failed. \n\n\rPossible cause is a lack of write access to the folder.\n\n\rTry running PMx in Admin mode to see if that helps.");
                    };
                    m_Project.edittingPMxStrings = false;
                }

				DialogResult dResult;
                // Yes saves through the File Save handler with null event args before closing. No
                // closes without saving.
                dResult = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to save this project before exiting?"), m_Project.StringLibrary.LookupValueFromKey("Save Project"), MessageBoxButtons.YesNoCancel);
				if (dResult == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
				if (dResult == DialogResult.Yes)
					menuFileSaveProject_Click(sender, null);
			}
		}

		private void btnDoDemog_Click(object sender, EventArgs e)
		{
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				return;
			}
			if (m_Project == null)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Must load a project."));
                return;
            }
			// The demography dialog is created once. On later opens, its overview is rebuilt from
			// the current demography and genetic population, and all its tabs are reset before it
			// is shown.
			if (m_frmDemog == null)
            {
                m_frmDemog = new frmDemography(m_Project, this);
            }
			else
			{
				m_Project.Demog.Overview = new Demography.DemogOverviewType(m_Project.Demog, m_Project.GenPopulation);
				m_frmDemog.SetAllTabs();
			}
			m_frmDemog.ShowDialog();

            // Closing the dialog refreshes the demography and overview tabs, since either may have
            // changed.
            ForceUpdates();
			SetTabDemog();
            SetTabOverview();
		}
		#endregion

		#region Recs
		/// <summary>
		/// The clicked item's check is toggled, and then the column list is rebuilt from every menu
		/// item in order.
		/// </summary>
		private void ctxRecs_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			(e.ClickedItem as ToolStripMenuItem).Checked = !(e.ClickedItem as ToolStripMenuItem).Checked;

			getRecList();

			tableVarsRecs.Clear();
			m_Project.MainTableColsRecs.Clear();
			for (int i = 0; i < ctxRecs.Items.Count; i++)
			{
				if ((ctxRecs.Items[i] as ToolStripMenuItem).Checked)
				{
					// Menu item i maps to EnglishVarNames[i], so the menu order must match that
					// list.
					tableVarsRecs.Add(m_Project.EnglishVarNames[i]);
				}
			}
			// The chosen columns are copied into the project's MainTableVarsRecs so the selection
			// is kept with the project.
			CopyStringList(tableVarsRecs, m_Project.MainTableVarsRecs);

			SetTabRecs(m_Project.recList);
		}

		private void btnRecsFilter_Click(object sender, EventArgs e)
        {
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				return;
			}
			// The filter is passed by ref so a new or changed filter is stored back in the
			// project.
			SetUpFilterIndividualData(fgRecs, ref m_Project.MainTableFilterRecs, lblRecsFilter);
		}

		private void pnlRecsBottom_Layout(object sender, LayoutEventArgs e)
		{
			// The button is right-aligned with an 8-pixel margin, and the label sits 8 pixels to
			// its left. With a panel 500 wide, a button 80 wide and a label 100 wide, the button
			// goes to 412 and the label to 304.
			btnRecsFilter.Left = pnlRecsBottom.Width - btnRecsFilter.Width - 8;
			lblRecsFilter.Left = btnRecsFilter.Left - lblRecsFilter.Width - 8;
		}
		private void fgRecs_BeforeEdit(object sender, RowColEventArgs e)
		{
			// Column indices 0 through tableVarsRecs.Count hold the chosen variables and cannot be
			// edited. The recommendation columns after them get a combo list chosen by header
			// text.
			if (e.Col <= tableVarsRecs.Count)
			{
				e.Cancel = true;
			}
			else if (fgRecs[0, e.Col].ToString() == m_Project.StringLibrary.LookupValueFromKey("Disposition"))
			{
				// Disposition values 0 through 11 (twelve entries) are cast to the enum, and their
				// localized names are each appended after a pipe.
				string str = "|";
				for (int i = 0; i <= 11; i++)
				{
					str += "|" + m_Project.StringLibrary.LookupValueFromKey(((Disposition)i).ToString());
				}
				fgRecs.ComboList = str;
			}
			else if (fgRecs[0, e.Col].ToString() == m_Project.StringLibrary.LookupValueFromKey("Breeding"))
			{
				string str = "|";
				// Breeding offers BreedRecommend values 0 through 10, which is eleven entries.
				for (int i = 0; i <= 10; i++)
				{
					str += "|" + m_Project.StringLibrary.LookupValueFromKey(((BreedRecommend)i).ToString());
				}
				fgRecs.ComboList = str;
			}
			else if (fgRecs[0, e.Col].ToString() == m_Project.StringLibrary.LookupValueFromKey("New Location"))
			{
				fgRecs.ComboList = LocationsComboList;
			}
			else
			{
				// Clearing ComboList makes any other column edit as plain text.
				fgRecs.ComboList = "";
			}
		}

		#endregion

		private void btnRecsExport_Click(object sender, EventArgs e)
        {
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				return;
			}
			ExportTables(fgRecs);
        }

        private void menuFileQuit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing with a reason other than ApplicationExitCall, so the save
            // prompts still run.
            Close();
        }

		private void btnRecSave_Click(object sender, EventArgs e)
		{
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				return;
			}
			// The chosen text file's recommendations are read into the project. The tab is redrawn
			// whether or not a file was picked.
			OpenFileDialog saveFileDialog1 = new OpenFileDialog();
			saveFileDialog1.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt";
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				m_Project.ReadRecs(saveFileDialog1.FileName);
			}
			SetTabRecs(m_Project.recList);
		}

		private void btnResetRecs_Click(object sender, EventArgs e)
		{
			/////******* NOTE: this menu is used in PMx gui for editting text strings ********/////
			if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender))
			{
				return;
			}
			// Selected individuals marked Breed are cleared to Unknown and lose their mates and
			// offspring. Each pair then sets both partners back to Breed.
			getRecList();
			foreach (Individual indiv in m_Project.GenPopulation.IndividualListSelected)
			{
				if (indiv.Recs.breedRec == BreedRecommend.Breed)
				{
					indiv.Recs.breedRec = BreedRecommend.Unknown;
					indiv.Recs.mates.Clear();
					indiv.Recs.offspring.Clear();
				}
            }
			// An individual in several pairs gains one mate and one offspring count per pair, in
			// list order, so mates[k] and offspring[k] stay aligned.
			foreach (Pair pair in m_Project.GenPopulation.PairList)
			{
				pair.Dam.Recs.breedRec = BreedRecommend.Breed;
				pair.Dam.Recs.mates.Add(pair.Sire);
				pair.Dam.Recs.offspring.Add(pair.NKids);
				pair.Sire.Recs.breedRec = BreedRecommend.Breed;
				pair.Sire.Recs.mates.Add(pair.Dam);
				pair.Sire.Recs.offspring.Add(pair.NKids);
				// Location comparisons ignore case. A partner already at the pair's location loses
				// any SendTo disposition, and other dispositions are kept.
				if (pair.Location.Trim() != "")
				{
					if (pair.Dam.Location.ToUpper() != pair.Location.ToUpper())
					{
						pair.Dam.Recs.newLocation = pair.Location;
						// A SendTo disposition is set only when no other disposition
						// exists.
						if (pair.Dam.Recs.disp == Disposition.Blank)
						{
							pair.Dam.Recs.disp = Disposition.SendTo;
						}
					}
					if (pair.Sire.Location.ToUpper() != pair.Location.ToUpper())
					{
						pair.Sire.Recs.newLocation = pair.Location;
						if (pair.Sire.Recs.disp == Disposition.Blank)
						{
							pair.Sire.Recs.disp = Disposition.SendTo;
						}
					}
					// When a partner is already at the pair's location, its newLocation is also
					// cleared. For example, a dam at "zoo a" in a pair at "Zoo A" ends with an
					// empty newLocation.
					if (pair.Dam.Location.ToUpper() == pair.Location.ToUpper())
					{
						pair.Dam.Recs.newLocation = "";
						if (pair.Dam.Recs.disp == Disposition.SendTo)
						{
							pair.Dam.Recs.disp = Disposition.Blank;
						}

					}
					if (pair.Sire.Location.ToUpper() == pair.Location.ToUpper())
					{
						pair.Sire.Recs.newLocation = "";
						if (pair.Sire.Recs.disp == Disposition.SendTo)
						{
							pair.Sire.Recs.disp = Disposition.Blank;
						}
					}
				}
				// Pair notes fill only empty individual notes. An individual in several pairs
				// therefore keeps the notes of the first pair that has any.
				if (pair.Notes.Trim() != "")
				{
					if (pair.Dam.Recs.notes.Trim() == "")
					{
						pair.Dam.Recs.notes = pair.Notes;
					}
					if (pair.Sire.Recs.notes.Trim() == "")
					{
						pair.Sire.Recs.notes = pair.Notes;
					}
				}
			}
			// Culls are handled last, so Culled overrides any SendTo set above.
			foreach (Individual indiv in m_Project.GenPopulation.IndividualListCulls)
            {
				indiv.Recs.disp = Disposition.Culled;
			}

			SetTabRecs(m_Project.recList);
		}
		private void menuHelpHelp_Click(object sender, EventArgs e)
		{
			// The help topic comes from the selected tab, for example "Main.2" for the third tab.
			PMxHelp.LaunchHelp("Main." + tabMain.SelectedIndex.ToString());
		}

		private void menuHelpManual_Click(object sender, EventArgs e)
		{
			PMxHelp.LaunchHelp();
		}

		private void menuHelpGlossary_Click(object sender, EventArgs e)
		{
			PMxHelp.LaunchHelp("Glossary");
		}

		private void frmMain_KeyUp(object sender, KeyEventArgs e)
		{
			// Only F1 is handled here; other keys pass through unchanged.
			if (e.KeyCode == Keys.F1)
            {
				menuHelpHelp_Click(sender, null);
			}
		}
	}
}
