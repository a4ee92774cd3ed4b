/*
 * Filters grids of individuals, counts the visible rows into a status label, and handles the
 * language menu and the project New, Open and Save commands of the main form. Filtering reads the
 * Individual object kept in each row's last column, tests it against a TableFilter and sets the
 * row's visibility. Compound filters combine the per-condition results through a postfix rule
 * evaluated on a stack, and report errors through the shared RuleTestFailed flag. Saving first
 * copies the recommendations grid back into each Individual, writes those values to a
 * semicolon-delimited file in the working folder, then writes the report and saves the project in
 * full or core form.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using C1.Win.C1Chart;

using PMxCoreData;
using Genetics;
using Demography;

namespace PMx
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region Filtering Tables

        /// <summary>
        /// Returns true on every path. Each row's Individual is tested in this order: the filter's
        /// add list, then its delete list, then one of the three condition modes. Because the add
        /// list is checked first, an ID that is in both lists stays visible.
        /// </summary>
        private bool FilterTableIndividualData(C1.Win.C1FlexGrid.C1FlexGrid fg, TableFilter filter, Label lbl)
		{
			// A null filter shows every data row and resets the label to the unfiltered text.
			if (filter == null)
			{
				UnfilterTable(fg,lbl);
				return true;
			}

			// Starts below the fixed and frozen rows, so header and frozen rows are never hidden.
			for (int i = (fg.Rows.Fixed + fg.Rows.Frozen); i < fg.Rows.Count; i++)
			{
				// The last column holds the Individual itself rather than display text, which this
				// cast depends on.
				Individual ind = (Individual)fg[i, fg.Cols.Count - 1];

				int nConditionsMet = 0;
				if (filter.IndsAdd.IndexOf(ind.ID) >= 0)
				{
					fg.Rows[i].Visible = true;
				}
				else if (filter.IndsDel.IndexOf(ind.ID) >= 0)
				{
					fg.Rows[i].Visible = false;
				}
				else if (filter.AllMustBeTrue)
				{
					// All-must-pass mode. With 3 conditions of which 2 pass, 2 != 3, so the row is
					// hidden. With no conditions, 0 == 0, so the row is shown.
					for (int j=0;j<filter.ColName.Count;j++)
					{
						if (TestByOp(InvokeIndFun(ind,filter.enColName[j]),filter.Val[j],filter.Op[j])) { nConditionsMet++; }
					}
					fg.Rows[i].Visible = (nConditionsMet == filter.ColName.Count);
				}
				else if (filter.AnyTrue)
				{
					// Any-pass mode stops at the first passing condition. With no conditions the
					// count stays 0 and the row is hidden.
					for (int j = 0; j < filter.ColName.Count; j++)
					{
						if (TestByOp(InvokeIndFun(ind, filter.enColName[j]), filter.Val[j], filter.Op[j]))
						{
							nConditionsMet++;
							break;
						}
					}
					fg.Rows[i].Visible = (nConditionsMet > 0);
				}
				else if (filter.CompoundConditions)
				{
					// Holds one result per condition, in the same order as ColName, so condition j
					// is referred to as number j+1 in the rule.
					List<bool> conditions = new List<bool>();
					for (int j = 0; j < filter.ColName.Count; j++)
					{
						if (TestByOp(InvokeIndFun(ind, filter.enColName[j]), filter.Val[j], filter.Op[j]))
						{
							conditions.Add(true);
						}
						else
						{
							conditions.Add(false);
						}
					}
					bool showRow = testRule(filter.PolishRules, conditions);
					// On a rule error the flag is cleared and the loop stops. Rows already handled
					// keep their new visibility, later rows keep their old visibility, and the
					// label is still updated below.
					if (RuleTestFailed)
					{
						RuleTestFailed = false;
						break;
					}
					fg.Rows[i].Visible = showRow;
				}
				else
				{
					fg.Cols[i].Visible = true;
				}
			}

			// Runs after all visibility changes, so the count matches what the grid now shows.
			SetFilterLabel(fg,filter,lbl);
			return true;
		}
		/// <summary>
		/// Evaluates a space-separated postfix rule over the condition results. With conditions
		/// [true, false, true], the rule "1 2 AND 3 OR" pushes T and F, AND gives F, 3 pushes T,
		/// and OR gives T. Any exception, such as an index out of range, a pop from an empty stack
		/// or a bad number, sets RuleTestFailed, shows a warning and returns false.
		/// </summary>
		private bool testRule(string rule, List<bool> conditions)
		{
			Stack<bool> myR = new Stack<bool>();
			string validnums = "0123456789";
			try
			{
				string[] ops = rule.Split(' ');
				foreach (string op in ops)
				{
					string symb = op.Trim();
					// Split(' ') yields empty tokens when spaces are repeated, and these are
					// skipped.
					if (symb.Length < 1) { continue; }
					// A token counts as a number when its first character is a digit. A token like
					// "1a" then fails in Convert and falls to the catch.
					if (validnums.Contains(symb[0].ToString()))
					{
						// Numbers are 1-based, so "1" refers to conditions[0].
						myR.Push(conditions[Convert.ToInt32(symb) - 1]);
					}
					else
					{
						if (symb == "NOT")
						{
							myR.Push(!myR.Pop());
						}
						else
						{
							// Binary operators pop two values. The top of the stack is the right
							// operand.
							bool b = myR.Pop();
							bool a = myR.Pop();
							if (symb == "AND") { myR.Push(a && b); }
							else if (symb == "OR") { myR.Push(a || b); }
							else if (symb == "NAND") { myR.Push(!(a && b)); }
							else if (symb == "NOR") { myR.Push(!(a || b)); }
							else if (symb == "XOR") { myR.Push(a && !b || !a && b); }
						}
					}
				}
				// Only the top value is returned, and anything left beneath it is ignored. An
				// empty rule makes this Pop throw, so the method returns false.
				return myR.Pop();
			}
			catch
			{
				RuleTestFailed = true;
				PMxWarning warn = new PMxWarning("Error evaluating Filter Rules; check Rule syntax, or consider reverting to the default rule." );
				warn.DisplayMessage();
				return false;
			}
		}
		/// <summary>
		/// Counts visible rows from row 1 onward, so with one fixed row the header is excluded.
		/// Convert.ToInt32 turns true into 1 and false into 0. The text comes from the string
		/// library, and the label turns red while a filter is applied.
		/// </summary>
		private void SetFilterLabel(C1.Win.C1FlexGrid.C1FlexGrid fg, TableFilter f, Label lbl)
		{
			int nRowsShown = 0;
			for (int j = 1; j < fg.Rows.Count; j++)
			{
				nRowsShown += Convert.ToInt32(fg.Rows[j].Visible);
			}
			if (f == null)
			{
				lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Unfiltered") + " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + nRowsShown.ToString() + ")";
				lbl.ForeColor = Color.Black;
			}
			else
			{
				lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Filtered") + " (" + m_Project.StringLibrary.LookupValueFromKey("showing") + " " + nRowsShown.ToString() + ")";
				lbl.ForeColor = Color.Red;
			}
		}
		/// <summary>
		/// Shows every row below the fixed and frozen rows, then relabels the grid as unfiltered.
		/// </summary>
		private void UnfilterTable(C1.Win.C1FlexGrid.C1FlexGrid fg, Label lbl)
		{
			for (int i = (fg.Rows.Fixed + fg.Rows.Frozen); i < fg.Rows.Count; i++)
			{
				fg.Rows[i].Visible = true;
			}
			SetFilterLabel(fg,null,lbl);
		}

		#endregion

		#region Finding Cols and Rows
		private int FindCol(C1.Win.C1FlexGrid.C1FlexGrid fg, string colHeader)
		{
			return FindCol(fg, colHeader, 0);
		}
		/// <summary>
		/// Returns the index of the first column whose row-0 cell text equals colHeader exactly, or
		/// -1 if none matches.
		/// </summary>
		private int FindCol(C1.Win.C1FlexGrid.C1FlexGrid fg, string colHeader,int startLooking)
		{
			for (int i = 0; i < fg.Cols.Count; i++)
			{
				if (fg[0, i].ToString() == colHeader)
				{
					return i;
				}
			}
			return -1;
		}
		#endregion

		/// <summary>
		/// Clears the target first. Passing the same list as both source and target therefore
		/// leaves it empty.
		/// </summary>
		private void CopyStringList(List<String> lFrom, List<String> lTo)
		{
			lTo.Clear();
			for (int i = 0; i < lFrom.Count; i++)
			{
				lTo.Add(lFrom[i]);
			}
		}

		#region Event Handlers
		/// <summary>
		/// Treats every item beside the clicked one as a ToolStripMenuItem when unchecking it. The
		/// clicked item's text is the language name passed to SetLanguage. After relabeling this
		/// form and any open child forms, the method clears the genetics filters, forces the
		/// demography and genetics updates, and rebuilds the goals, recommendations and selection
		/// tabs. Resetting m_ShowedGoalsWarning lets the goals warning appear again.
		/// </summary>
		private void menuLanguage_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem menu = (ToolStripMenuItem)sender;
			for (int i = 0; i < menu.GetCurrentParent().Items.Count; i++)
			{
				((ToolStripMenuItem)(menu.GetCurrentParent().Items[i])).Checked = false;
			}
			menu.Checked = true;
			Cursor.Current = Cursors.WaitCursor;
			m_Project.SetLanguage(menu.Text);
			m_Project.StringLibrary.SetStringsForForm(this);
			setStringsForAllForms();
            // Any language other than "English" shows the translation credit message.
            if (menu.Text != "English")
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Translation kindly provided by"));
            }
			if (m_frmGenetics != null)
			{
				m_frmGenetics.ClearFiltersNoTableUpdates();
			}
			ForceUpdate_Demog = true;
			ForceUpdate_Genetics = true;
			m_ShowedGoalsWarning = false;
			ForceUpdates();
			SetTabGoals(); 
			getRecList();
			SetTabRecs(m_Project.recList);
			SetTabSelection();
						
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Relabels only the child forms that already exist.
		/// </summary>
		private void setStringsForAllForms()
		{
			if (m_frmDemog != null)
			{
				m_Project.StringLibrary.SetStringsForForm(m_frmDemog);
			}
			if (m_frmGenetics != null)
			{
				m_Project.StringLibrary.SetStringsForForm(m_frmGenetics);
			}
		}
		/// <summary>
		/// Cancel aborts the command. Yes saves through the Save handler, which goes to Save As
		/// when the project has no file name yet.
		/// </summary>
		private void menuFileNewProject_Click(object sender, System.EventArgs e)
		{
			if (m_Project != null)
			{
                DialogResult saveFirst = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to save the open project first?"), m_Project.StringLibrary.LookupValueFromKey("Save Project"), MessageBoxButtons.YesNoCancel);
                if (saveFirst == DialogResult.Cancel)
                {
                    return;
                }
                if (saveFirst == DialogResult.Yes)
				{
					menuFileSaveProject_Click(sender, null);
				}
			}
			// The old string library is passed to the new project dialog, so the chosen language
			// carries over.
			PMxStrings sLib = null;
			if (m_Project != null)
			{
				sLib = m_Project.StringLibrary;
			}
			// The current project is cleared before the dialog opens, so cancelling the dialog
			// leaves no project loaded.
			ClearCurrentProject();
			frmNewProject newProj = new frmNewProject(sLib);
			if (newProj.ShowDialog() == DialogResult.OK)
			{
				LoadProject(newProj.Project);
				SetTableVars();
				ForceAllUpdates();
			}
		}
		private void menuFileOpenProject_Click(object sender, System.EventArgs e)
		{ 
			if (m_Project != null)
			{
                DialogResult savePrior = MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to save the prior open project?"), m_Project.StringLibrary.LookupValueFromKey("Save Project"), MessageBoxButtons.YesNoCancel);
                if (savePrior == DialogResult.Cancel)
                {
                    return;
                }
                if (savePrior == DialogResult.Yes)
				{
					menuFileSaveProject_Click(sender, null);
				}
			}
			OpenFileDialog ofd = new OpenFileDialog();
			// Builds a filter string of the form "description (*.pmxproj)|*.pmxproj", with the
			// description localized when a project exists.
			ofd.Filter = (m_Project != null ? m_Project.StringLibrary.LookupValueFromKey("PMx Project Files") : "PMx Project Files") + " (*.pmxproj)|*.pmxproj";
			PMxStrings sLib = null;
			if (m_Project != null)
			{
				sLib = m_Project.StringLibrary;
			}
			ClearCurrentProject();
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				LoadProject(new PMxProject(ofd.FileName, "", sLib));
			}
			// Runs whether or not a file was chosen.
			SetTableVars();
			ForceAllUpdates();
		}

		/// <summary>
		/// Sums the sizes of the files directly in the working folder. The KB figure is one tenth
		/// of bytes/1000. For 300,000,000 bytes that gives 30000, which is above 20000, so the user
		/// is asked and the prompt shows 30.0 MB. The method returns true under the threshold or
		/// when the user answers Yes.
		/// </summary>
		private bool CheckSizeContinue()
		{
			string [] fileEntries = Directory.GetFiles(m_Project.WorkingFolder);
			long totalFileSizeInBytes = 0;
			foreach (string file in fileEntries)
			{
				FileInfo finfo = new FileInfo(file);
				totalFileSizeInBytes += finfo.Length;
			}
			double totalFileSizeInKB = 0.1*totalFileSizeInBytes / 1000;
			if (totalFileSizeInKB > 20000)
			{
				return (MessageBox.Show(
                    m_Project.StringLibrary.LookupValueFromKey("Due to the size of your population, your project file could be as large as") + " " +(0.1*totalFileSizeInBytes / 1000000).ToString("0.0") + m_Project.StringLibrary.LookupValueFromKey("MB") + ".  " + m_Project.StringLibrary.LookupValueFromKey("Are you sure you want to save this file?") + "\n\r" +
					m_Project.StringLibrary.LookupValueFromKey("You can also use the File > Save Only Core Project menu to save a much smaller project file that will take longer to open in the future."),
                    m_Project.StringLibrary.LookupValueFromKey("Large File Warning"), System.Windows.Forms.MessageBoxButtons.YesNo)  == System.Windows.Forms.DialogResult.Yes);
			}
			return true;
		}
		/// <summary>
		/// Counts four flags independently across rows from 1 onward, so one individual can be
		/// counted in several totals. Generic-stage projects relabel the life-table count and the
		/// header of column 1. settingSelectionUp is cleared only after the labels are set.
		/// </summary>
		public void UpdateSelectionTable()
		{
			int i;
			int nGeneHist = 0;
			int nGeneManaged = 0;
			int nDemManaged = 0;
			int nDemHist = 0;
			for (i = 1; i < fgSelection.Rows.Count; i++)
			{
				if (((Individual)fgSelection[i, fgSelection.Cols.Count - 1]).GenManaged) { nGeneManaged++; }
				if (((Individual)fgSelection[i, fgSelection.Cols.Count - 1]).GenHist) { nGeneHist++; }
				if (((Individual)fgSelection[i, fgSelection.Cols.Count - 1]).DemManaged) { nDemManaged++; }
				if (((Individual)fgSelection[i, fgSelection.Cols.Count - 1]).DemSelected) { nDemHist++; }
			}
			lblGManaged.Text = m_Project.StringLibrary.LookupValueFromKey("Number GManaged") + " = " + nGeneManaged.ToString();
			lblGSelected.Text = m_Project.StringLibrary.LookupValueFromKey("Number GHistory") + " = " + nGeneHist.ToString();
			lblDManaged.Text = m_Project.StringLibrary.LookupValueFromKey("Number DManaged") + " = " + nDemManaged.ToString();
			lblLTSelected.Text = m_Project.StringLibrary.LookupValueFromKey("Number used in Life Tables") + " = " + nDemHist.ToString();
			if (m_Project.GenericStages)
			{
				lblLTSelected.Text = m_Project.StringLibrary.LookupValueFromKey("Number DHistory") + " = " + nDemHist.ToString();
				fgSelection[0, 1] = "D History";
			}

			settingSelectionUp = false;
		}
		/// <summary>
		/// Copies the recommendations grid back into each row's Individual. Column offsets from the
		/// last column are: -1 Individual, -3 notes, -4 offspring, -5 mates, -6 breeding, -7 new
		/// location, -8 disposition. Rows without an Individual are skipped.
		/// </summary>
		private void storeRecs()
		{
			// These are the same delimiters saveRecs writes around and between multiple entries.
			char[] delim = new char[3];
			delim[0] = '|';
			delim[1] = '[';
			delim[2] = ']';

			for (int i = 1; i < fgRecs.Rows.Count; i++)
			{
				Individual ind = (Individual)fgRecs[i, fgRecs.Cols.Count - 1];
				if (ind != null)
				{
					if (fgRecs[i, fgRecs.Cols.Count - 3] != null)
					{
						ind.Recs.notes = fgRecs[i, fgRecs.Cols.Count - 3].ToString();
					}
					else
					{
						ind.Recs.notes = "";
					}
					if (fgRecs[i, fgRecs.Cols.Count - 7] != null)
					{
						ind.Recs.newLocation = fgRecs[i, fgRecs.Cols.Count - 7].ToString();
					}
					else
					{
						ind.Recs.newLocation = "";
					}

					string dispStr = fgRecs[i, fgRecs.Cols.Count - 8].ToString().Trim();
					// Accepts either the plain key or its localized text. Any text that matches
					// neither becomes Unknown.
					if (dispStr == "Available" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Available"))
						ind.Recs.disp = Disposition.Available;
					else if (dispStr == "Export" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Export"))
						ind.Recs.disp = Disposition.Export;
					else if (dispStr == "Hold" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Hold"))
						ind.Recs.disp = Disposition.Hold;
					else if (dispStr == "Release" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Release"))
						ind.Recs.disp = Disposition.Release;
					else if (dispStr == "ImportFrom" || dispStr == m_Project.StringLibrary.LookupValueFromKey("ImportFrom"))
						ind.Recs.disp = Disposition.ImportFrom;
					else if (dispStr == "Other" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Other"))
						ind.Recs.disp = Disposition.Other;
					else if (dispStr == "ReceivedFrom" || dispStr == m_Project.StringLibrary.LookupValueFromKey("ReceiveFrom"))
						ind.Recs.disp = Disposition.ReceiveFrom;
					else if (dispStr == "SendTo" || dispStr == m_Project.StringLibrary.LookupValueFromKey("SendTo"))
						ind.Recs.disp = Disposition.SendTo;
					else if (dispStr == "SeeNotes" || dispStr == m_Project.StringLibrary.LookupValueFromKey("SeeNotes"))
						ind.Recs.disp = Disposition.SeeNotes;
					else if (dispStr == "ToBeDetermined" || dispStr == m_Project.StringLibrary.LookupValueFromKey("ToBeDetermined"))
						ind.Recs.disp = Disposition.ToBeDetermined;
					else if (dispStr == "Culled" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Culled"))
						ind.Recs.disp = Disposition.Culled;
					else
						ind.Recs.disp = Disposition.Unknown;

					// An empty breeding cell maps to Unknown, as does any unmatched text.
					if (fgRecs[i, fgRecs.Cols.Count - 6] == null)
					{
						ind.Recs.breedRec = BreedRecommend.Unknown;
					}
					else
					{
						dispStr = fgRecs[i, fgRecs.Cols.Count - 6].ToString().Trim();
						if (dispStr == "Breed" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Breed"))
							ind.Recs.breedRec = BreedRecommend.Breed;
						else if (dispStr == "DoNotBreed" || dispStr == m_Project.StringLibrary.LookupValueFromKey("DoNotBreed"))
							ind.Recs.breedRec = BreedRecommend.DoNotBreed;
						else if (dispStr == "Other" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Other"))
							ind.Recs.breedRec = BreedRecommend.Other;
						else if (dispStr == "Social" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Social"))
							ind.Recs.breedRec = BreedRecommend.Social;
						else if (dispStr == "Surplus" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Surplus"))
							ind.Recs.breedRec = BreedRecommend.Surplus;
						else if (dispStr == "SeeNotes" || dispStr == m_Project.StringLibrary.LookupValueFromKey("SeeNotes"))
							ind.Recs.breedRec = BreedRecommend.SeeNotes;
						else if (dispStr == "ToBeDetermined" || dispStr == m_Project.StringLibrary.LookupValueFromKey("ToBeDetermined"))
							ind.Recs.breedRec = BreedRecommend.ToBeDetermined;
						else if (dispStr == "Neuter" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Neuter"))
							ind.Recs.breedRec = BreedRecommend.Neuter;
						else if (dispStr == "Contracept" || dispStr == m_Project.StringLibrary.LookupValueFromKey("Contracept"))
							ind.Recs.breedRec = BreedRecommend.Contracept;
						else
							ind.Recs.breedRec = BreedRecommend.Unknown;
					}

					// Mates and offspring are rebuilt from the grid on every call rather than
					// merged.
					ind.Recs.mates.Clear();
					ind.Recs.offspring.Clear();
					string kidsStr = "";
					if (fgRecs[i, fgRecs.Cols.Count - 4] != null)
					{
						kidsStr = fgRecs[i, fgRecs.Cols.Count - 4].ToString();
					}

					string matesStr = "";
					if (fgRecs[i, fgRecs.Cols.Count - 5] != null)
					{
						matesStr = fgRecs[i, fgRecs.Cols.Count - 5].ToString();
					}

					if (matesStr.Trim() != "")
					{
						// "[A|B]" splits into "", "A", "B" and "". The empty pieces are skipped,
						// and a single ID without brackets also works.
						string[] parts = matesStr.Split(delim);
						foreach (string ms in parts)
						{
							if (ms.Trim() != "")
							{
								// Mates are looked up by ID in the genetic population, and IDs
								// that are not found are dropped.
								Individual mate = m_Project.GenPopulation.GetIndividual(ms.Trim());
								if (mate != null)
								{
									ind.Recs.mates.Add(mate);
								}
							}
						}
					}

					if (kidsStr.Trim() != "")
					{
						string[] parts = kidsStr.Split(delim);
						foreach (string ks in parts)
						{
							if (ks.Trim() != "")
							{
								// A non-numeric offspring entry is dropped, as a mate ID not found is.
								double n;
								if (double.TryParse(ks.Trim(), out n)) ind.Recs.offspring.Add(n);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Switches tabMain to another tab and back to the original before reading the grid. It
		/// then stores the grid into the individuals and rewrites RecFile.txt in the working
		/// folder. Any exception shows a message instead of throwing.
		/// </summary>
		private void saveRecs()
		{
			int sti = tabMain.SelectedIndex;
			if (sti > 0)
			{
				tabMain.SelectedIndex = 0;
			}
			else
			{
				tabMain.SelectedIndex = 1;
			}
			tabMain.SelectedIndex = sti;
			storeRecs();

			//Recs export
			m_Project.RecFile = "RecFile.txt";
			// The path is joined with a backslash.
			string outFile = m_Project.WorkingFolder + "\\" + m_Project.RecFile;
			try
			{
				FileStream fs = new FileStream(outFile, FileMode.Create);
				StreamWriter w = new StreamWriter(fs);
				w.WriteLine("Unique ID;Disposition;New Location;Breeding;With;#offspring;Recs Notes");
				for (int i = 1; i < fgRecs.Rows.Count; i++)
				{
					Individual ind = (Individual)fgRecs[i, fgRecs.Cols.Count - 1];
					if (ind != null)
					{
						string kidsStr = "";
						string matesStr = "";
						// One mate is written as a bare ID and several as "[A|B|C]", the form
						// storeRecs splits on its delimiters.
						if (ind.Recs.mates.Count > 0)
						{
							if (ind.Recs.mates.Count == 1)
							{
								matesStr = ind.Recs.mates[0].ID;
							}
							else
							{
								matesStr = "[" + ind.Recs.mates[0].ID;
								for (int j = 1; j < ind.Recs.mates.Count; j++)
								{
									matesStr += "|" + ind.Recs.mates[j].ID;
								}
								matesStr += "]";
							}
						}
						if (ind.Recs.offspring.Count > 0)
						{
							if (ind.Recs.offspring.Count == 1)
							{
								kidsStr = ind.Recs.offspring[0].ToString();
							}
							else
							{
								kidsStr = "[" + ind.Recs.offspring[0].ToString();
								for (int j = 1; j < ind.Recs.offspring.Count; j++)
								{
									kidsStr += "|" + ind.Recs.offspring[j].ToString();
								}
								kidsStr += "]";
							}
						}
						// Fields are joined with ";" in the header's order, and enums are written
						// by name.
						w.WriteLine(ind.ID + ";" + ind.Recs.disp.ToString() + ";" + ind.Recs.newLocation + ";" + ind.Recs.breedRec.ToString() + ";" + matesStr + ";" + kidsStr + ";" + ind.Recs.notes);
					}
				}
				w.Close();
				fs.Close();
			}
			catch
			{
				MessageBox.Show("Cannot save Recommendations to file: " + outFile);
			}
		}
		/// <summary>
		/// With no file name the command goes to Save As. Otherwise the recommendations and report
		/// are written before the size check, so they are written even if the user then declines
		/// the save.
		/// </summary>
		public void menuFileSaveProject_Click(object sender, System.EventArgs e)
		{
			if (m_Project.ProjectFile == "")
			{
				menuFileSaveProjectAs_Click(sender, e);
				return;
			}
			else
			{
				saveRecs();
				writeReport();
				if (CheckSizeContinue())
				{
					frmRecentProjects.UpdateFileList( m_Project.ProjectFile);
					m_Project.Save();
				}
			}
		}

		/// <summary>
		/// The size check runs before the file dialog. For "C:\p\x.pmxproj" the file becomes
		/// "x.pmxproj", the folder "C:\p" and the name "x". Replace removes every ".pmxproj" in the
		/// file name. The titles of this form and any open child forms are updated to the new name.
		/// </summary>
		public void menuFileSaveProjectAs_Click(object sender, System.EventArgs e)
		{
			if (CheckSizeContinue())
			{
				SaveFileDialog sfd = new SaveFileDialog();
				if (Directory.Exists(PMxProject.ProjectFolder))
				{
					sfd.InitialDirectory = PMxProject.ProjectFolder;
				}
				sfd.Filter = m_Project.StringLibrary.LookupValueFromKey("PMx Project Files") + " (*.pmxproj)|*.pmxproj";
				if (sfd.ShowDialog() == DialogResult.OK)
				{
					saveRecs();
					writeReport();
					string nameFull = sfd.FileName;
					// Without a backslash or slash, lastSlash is -1, so the whole string becomes the file
					// name. One at index 0 leaves ProjectFolder empty.
					int lastSlash = nameFull.LastIndexOfAny(new char[] { '\\', '/' });
					m_Project.ProjectFile = nameFull.Substring(lastSlash + 1);
					if (lastSlash > 0)
					{
						PMxProject.ProjectFolder = nameFull.Substring(0, lastSlash);
					}
					else
					{
						PMxProject.ProjectFolder = "";
					}
					nameFull = m_Project.ProjectFile;
					m_Project.Name = nameFull.Replace(".pmxproj", "");
					this.Text = "PMx :: " + m_Project.Name;
					if (m_frmGenetics != null)
					{
						m_frmGenetics.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Genetics");
					}
					if (m_frmDemog != null)
					{
						m_frmDemog.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Demography");
					}
					frmRecentProjects.UpdateFileList( m_Project.ProjectFile);
					m_Project.Save();
				}
			}
		}

		/// <summary>
		/// Saves the core project under the current file name, with no size check and no Save As
		/// fallback.
		/// </summary>
		private void menuSaveProjectCore_Click(object sender, System.EventArgs e)
		{
			saveRecs();
			writeReport();
			frmRecentProjects.UpdateFileList( m_Project.ProjectFile);
			m_Project.SaveSmall();
		}

		/// <summary>
		/// Follows the same steps as Save As but has no size check and saves through SaveSmall.
		/// </summary>
		private void menuSaveProjectCoreAs_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			if (Directory.Exists(PMxProject.ProjectFolder))
			{
				sfd.InitialDirectory = PMxProject.ProjectFolder;
			}
			sfd.Filter = m_Project.StringLibrary.LookupValueFromKey("PMx Project Files") + " (*.pmxproj)|*.pmxproj";
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				saveRecs();
				writeReport();
				string nameFull = sfd.FileName;
				int lastSlash = nameFull.LastIndexOfAny(new char[] { '\\', '/' });
				m_Project.ProjectFile = nameFull.Substring(lastSlash + 1);
				if (lastSlash > 0)
				{
					PMxProject.ProjectFolder = nameFull.Substring(0, lastSlash);
				}
				else
				{
					PMxProject.ProjectFolder = "";
				}
				nameFull = m_Project.ProjectFile;
				m_Project.Name = nameFull.Replace(".pmxproj", "");
				this.Text = "PMx :: " + m_Project.Name;
				if (m_frmGenetics != null)
				{
					m_frmGenetics.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Genetics");
				}
				if (m_frmDemog != null)
				{
					m_frmDemog.Text = "PMx :: " + m_Project.Name + " :: " + m_Project.StringLibrary.LookupValueFromKey("Demography");
				}
				frmRecentProjects.UpdateFileList( m_Project.ProjectFile);
				m_Project.SaveSmall();
			}
		}
		#endregion
	}
}
