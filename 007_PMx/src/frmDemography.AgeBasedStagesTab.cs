/*
 * Fills the age-based stage tabs of the demography form from an age-based stage container and the
 * model life table it was built from. SetTabAgeBasedStages is the entry point: during form setup
 * it may show a notice, then it writes and shades the model life table grid, writes the stage
 * grid, and writes the growth statistics label. The notice is a two-step popup: a summary first,
 * then, if accepted, a details dialog whose text can be appended to the shared warning report. Tab
 * titles and data labels are set separately, marked by imported and modified flags. Hermaphrodite
 * stages share the controls used for males.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Demography;
using PMxCoreData;

namespace PMx
{
	public partial class frmDemography : Form
	{
		/// <summary>
		/// Fills one age-based stage tab: the model life table the stages are built from, with its
		/// editable and edited cells shaded, the stage table, and the stage statistics.
		/// </summary>
		private void SetTabAgeBasedStages(int tab, AgeBasedStageContainer stages, C1FlexGrid fgStages, LifeTableType model, C1FlexGrid fgModel)
		{
			// A negative tab index means there is no tab to fill, so nothing on the form is
			// touched.
			if (tab < 0) return;
			// The notice about a modified, imported or infinite table appears only while the form
			// is being set up, as for the generic stages.
			if (!IsfrmDemographyInitialized) noticeForAgeBasedStageTable(stages, model);
			// The model grid must be written before its shading is fixed, because the shading is
			// applied to cells that already hold the table.
			WriteLifeTableToGrid(fgModel, model);
			FixShadingForModelLTOnABSTab(fgModel, model);
			// The stage grid and the statistics label read only the container, so their order
			// relative to the model grid does not matter.
			WriteAgeBasedStageTableToGrid(fgStages, stages);
			WriteAgeBasedStageStatsToLabel(stages);
		}

		private void WriteAgeBasedStageTableToGrid(C1FlexGrid fg, AgeBasedStageContainer table)
		{
			//Setting title and format
			fg.Rows.Fixed = 2;
			// The first six columns (age through per-interval Mi) stay visible while the per-stage
			// columns scroll; column 0 is fixed so the age labels act as row headers.
			fg.Cols.Frozen = 6;
			fg.Cols.Fixed = 1;
			// The 17 columns are age, description and 15 value columns; detailed output adds an
			// 18th for births to parents of unknown age.
			if (m_Demog.DemoAssumptions.IsDetailedOutput)
				fg.Cols.Count = 18;
			else
				fg.Cols.Count = 17;

			//Write First Row Column Headers
			string strAgeUnit = table.AgeUnit.ToString();
			// The unit name must be non-empty, since its first character is read. After the first
			// letter is capitalised, the loop below copies every character except the last, so
			// "years" becomes "Year" and the header reads "Per Year".
			strAgeUnit = char.ToUpper(strAgeUnit[0]) + strAgeUnit.Substring(1);
			char[] chararray = strAgeUnit.ToCharArray();
			strAgeUnit = chararray[0].ToString();
			for (int i = 1; i < chararray.Length - 1; i++) strAgeUnit += chararray[i];
			// Columns 2 to 6 hold values per age unit, and columns 7 to the end hold values per
			// stage.
			for (int i = 2; i <= 6; i++) fg[0, i] = "Per " + strAgeUnit;
			for (int i = 7; i < fg.Cols.Count; i++) fg[0, i] = "Per Stage";

			//Write Titles in Second Row
			int counter = 0;

			// The counter moves one column per title, so the order of these titles must match the
			// order in which the row loop below writes values.
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Age") + " (" + m_Project.StringLibrary.LookupValueFromKey(table.AgeUnit.ToString()) + ")";
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Description");
			fg[1, counter++] = "Pi";
			fg[1, counter++] = "Gi";
			fg[1, counter++] = "Fi";
			fg[1, counter++] = "σi";
			fg[1, counter++] = "Mi";
			fg[1, counter++] = "Pi";
			fg[1, counter++] = "Qi";
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Qi";
			fg[1, counter++] = "Li";
			fg[1, counter++] = "Mi";
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Mi";
			fg[1, counter++] = "Ei";
			fg[1, counter++] = "Ci";
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Births");
			fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("Deaths");
			// The BUAPs title is written only when the column count above was set to 18.
			if (m_Demog.DemoAssumptions.IsDetailedOutput)
				fg[1, counter++] = m_Project.StringLibrary.LookupValueFromKey("BUAPs");

			//Write information for remaining rows
			fg.Rows.Count = table.AgeBasedStages.Count + 2;
			// Each stage fills grid row i + 2, below the two header rows.
			for (int i = 0; i < table.AgeBasedStages.Count; i++)
			{
				counter = 0;
				// As with the titles, the counter steps one column per value. Most values are
				// shown with three decimals, while births, deaths and BUAPs are shown with one.
				fg[i + 2, counter++] = table.AgeBasedStages[i].AgeClassLabel;
				fg[i + 2, counter++] = table.AgeBasedStages[i].StageLabel;
				fg[i + 2, counter++] = table.AgeBasedStages[i].SxMatrix.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].GxMatrix.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].FxMatrix.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].SurvivalPerProjectionInterval.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].MxPerProjectionInterval.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Px.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Qx.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].RiskMortality.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Lx.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Mx.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].RiskFecundity.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Ex.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Cx.ToString("0.000");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Births.ToString("0.0");
				fg[i + 2, counter++] = table.AgeBasedStages[i].Deaths.ToString("0.0");
				if (m_Demog.DemoAssumptions.IsDetailedOutput)
					fg[i + 2, counter++] = table.AgeBasedStages[i].BirthsToUnkAgeParents.ToString("0.0");
			}

			//Formatting
			CellStyle cstyle = fg.Styles.Add("DescriptionColumn");
			// The description column is given a control-coloured background so it stands apart
			// from the numeric columns.
			cstyle.BackColor = SystemColors.Control;
			cstyle.Border.Color = SystemColors.ControlDark;
			fg.Cols[1].Style = cstyle;
			// Columns 2 to 6 are set back to the normal style.
			for (int i = 2; i <= 6; i++) fg.Cols[i].Style = fg.Styles.Normal;

			// Spill lets text run into empty neighbouring cells, and row 0 is allowed to merge so
			// the repeated "Per ..." headings can span their columns.
			fg.AllowMerging = AllowMergingEnum.Spill;
			fg.Rows[0].AllowMerging = true;
			for (int i = 0; i < fg.Cols.Count; i++)
			{
				fg.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
				fg.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
			}

			// Columns 5 and 6, survival and Mi per projection interval, are shaded gray and bold
			// in every data row. The blue style applied below is set later, so it replaces the
			// gray on changed cells.
			CellStyle changedExtincProb = fg.Styles.Add("shaded");
			changedExtincProb.BackColor = Color.LightGray;
			changedExtincProb.Font = new Font(this.Font, FontStyle.Bold);
			for (int i = 2; i < fg.Rows.Count; i++)
			{
				fg.SetCellStyle(i, 5, changedExtincProb);
				fg.SetCellStyle(i, 6, changedExtincProb);
			}

			CellStyle cstyleChangedMx = fgAgeDist.Styles.Add("changed");
			cstyleChangedMx.BackColor = Color.LightBlue;
			cstyleChangedMx.Font = new Font(this.Font, FontStyle.Bold);

			// Loop over stages that underwent changes
			for (int o = 0; o < table.AgeBasedStages.Count; o++)
			{
				// Each recorded change is mapped to a column: a Px change to column 5, an Mx
				// change to column 6. Any other variable leaves col at 0, so its cell is not
				// shaded.
				for (int p = 0; p < table.AgeBasedStages[o].Changes.Count; p++)
				{
					int col = 0;
					if (table.AgeBasedStages[o].Changes[p].variable == DemoEnums.VariableModified.Px) // Survival only
						col = 5;
					else if (table.AgeBasedStages[o].Changes[p].variable == DemoEnums.VariableModified.Mx) // Mx only
						col = 6;

					if (col > 0)	// shade cell
						fg.SetCellStyle(o + 2, col, cstyleChangedMx);
				}
			}

			// Last stage if age-based stage is larger than one age class
			if (table.AgeBasedStages[table.AgeBasedStages.Count - 1].AgeBasedStageDuration > 1)	// last stage changed
			{
				// When the last stage merges more than one age class and the model life table for
				// that sex is infinite, the survival value of the last row was altered by the
				// conversion, so it is shaded as changed. This needs at least one stage, since the
				// last element is read.
				if ((table.Sex == SexCode.Hermaphrodite && m_Demog.MonoeciousModelLT.LTDuration == Demography.DemoEnums.LifeTableDuration.infinite) ||
					(table.Sex == SexCode.Male && m_Demog.MaleModelLT.LTDuration == Demography.DemoEnums.LifeTableDuration.infinite) ||
					(table.Sex == SexCode.Female && m_Demog.FemaleModelLT.LTDuration == Demography.DemoEnums.LifeTableDuration.infinite))
					fg.SetCellStyle(fg.Rows.Count - 1, 5, cstyleChangedMx);	// shade last cell in survival column
			}

			// Columns are sized after all text and fonts are set, so the bold shaded cells fit.
			fg.AutoSizeCols();
		}

		private void noticeForAgeBasedStageTable(AgeBasedStageContainer ABStageContainer, LifeTableType lifeTable)
		{
			// The notice appears only if the table was modified or imported, or if the life table
			// is infinite; otherwise no dialog is shown.
			if (ABStageContainer.IsModified == true || ABStageContainer.IsImported == true || lifeTable.LTDuration == DemoEnums.LifeTableDuration.infinite)
			{
				string crlf = "\r\n";
				string caption = "";
				if (m_Demog.IsMonoeciousDemography == false)
					caption += ABStageContainer.Sex.ToString() + " ";
				caption += PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table has been modified:");
				string message = "";
				string button = PMxWarning.StringLibrary.LookupValueFromKey("See Details");

				//Check for zero Mx First Stage restriction
				for (int i = 0; i < ABStageContainer.AgeBasedStages[0].AgeBasedStageDuration; i++)
				{
					// Values at or below 1e-10 count as zero. For example, with a first stage of
					// three age classes and modelMx of 0, 0 and 0.2, the message is added when i
					// is 2.
					if (ABStageContainer.modelMx[i] > 1e-10)
					{
						message += PMxWarning.StringLibrary.LookupValueFromKey("Demography is set to age-based stages and reproduction cannot occur in the first stage.") + " " +
							PMxWarning.StringLibrary.LookupValueFromKey("Mx per projection interval for the first stage of the Age-Based Stage Table has been set to 0.0.") + " " +
							PMxWarning.StringLibrary.LookupValueFromKey("Consider redefining age class length on the Demographic Settings tab so that no age classes that comprise the first age-based stage include reproduction.") + crlf
							+ crlf;
						break; // Break out of age class loop here to prevent multiple of same message from appearing
					}
				}

				// An infinite life table is explained separately, because conversion to stages
				// forces the survival of the final stage to zero.
				if (lifeTable.LTDuration == Demography.DemoEnums.LifeTableDuration.infinite)
				{
					message += PMxWarning.StringLibrary.LookupValueFromKey("Demography is set to age-based stages and cannot support an infinite life table.") + " " +
						PMxWarning.StringLibrary.LookupValueFromKey("Survival per projection interval for the final stage was set to 0.0 when the life table was convereted to age-based stages.") + " ";
					// The extra sentence is added only when the final stage merges several age
					// classes, because then the forced value was changed again.
					if (ABStageContainer.AgeBasedStages[ABStageContainer.AgeBasedStages.Count - 1].AgeBasedStageDuration > 1) // last stage changed
						message += PMxWarning.StringLibrary.LookupValueFromKey("This value was further modified when age classes were collapsed to generate the current final stage.") + " ";
					message += PMxWarning.StringLibrary.LookupValueFromKey("To increase the number of age classes included in the initial age-based stage tables, change the number of age classes added to the life table on the Demographic Settings tab.") + crlf + crlf;
				}

				// Report reset to original values in the input because of age-class change
				if (m_Demog.IsMonoeciousDemography == false)
					message += ABStageContainer.Sex.ToString() + " ";
				// Whatever caused the notice, the summary always ends by saying that the table was
				// modified or imported and that a new age class definition reverts it.
				message += PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table has been modified or imported from a saved file.") + " ";
				message += PMxWarning.StringLibrary.LookupValueFromKey("Changing the age class definition will cause the age-based stage table to revert to the original Model life table for this project.");

				// Popup window with details
				frmRichTextBox frmPopup = new frmRichTextBox(caption, message, button);
				// The details dialog opens only if the summary dialog returns OK. Any other result
				// ends the notice.
				if (frmPopup.ShowDialog() == DialogResult.OK)
				{
					frmPopup.Close();

					// The caption and button are rebuilt for the details dialog. The message is
					// cleared so that the details do not repeat the summary.
					caption = PMxWarning.StringLibrary.LookupValueFromKey("Details for Modified") + " ";
					if (m_Demog.IsMonoeciousDemography == false)
						caption += ABStageContainer.Sex.ToString() + " ";
					caption += PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table");
					button = PMxWarning.StringLibrary.LookupValueFromKey("Save Details to Report");

					message = "";
					if (ABStageContainer.IsImported)
						message += PMxWarning.StringLibrary.LookupValueFromKey("Age-based stage table was imported from a saved file.") + crlf
							+ crlf;

					message += PMxWarning.StringLibrary.LookupValueFromKey("Filter Informtion") + ":" + crlf;
					// Every line of the filter text is listed, each on its own line.
					foreach (string strng in ABStageContainer.FilterInfo.text)
						message += strng + crlf;
					message += crlf;

					// Condensed stages
					for (int i = 0; i < ABStageContainer.AgeBasedStages.Count; i++)
					{
						// The first stage that spans more than one age class triggers one listing
						// of every such stage, and then the loop ends. The same list is never
						// written twice.
						if (ABStageContainer.AgeBasedStages[i].AgeBasedStageDuration > 1)
						{
							message += PMxWarning.StringLibrary.LookupValueFromKey("Stages added to") + " ";
							if (m_Demog.IsMonoeciousDemography == false)
								message += ABStageContainer.Sex.ToString() + " ";
							message += PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table") + ":" + crlf;
							foreach (AgeBasedStage stage in ABStageContainer.AgeBasedStages)
							{
								if (stage.AgeBasedStageDuration > 1)
									message += stage.StageLabel + " = " +
										PMxWarning.StringLibrary.LookupValueFromKey("Age Classes") + " " + stage.AgeClassLabel + crlf;
							}
							// If the table was not modified, no modifications section follows, so
							// the loop ends without the separating blank line.
							if (ABStageContainer.IsModified == false)
								break;
							message += crlf;
							break;
						}
					}

					// Modifications
					if (ABStageContainer.IsModified)
					{
						message += PMxWarning.StringLibrary.LookupValueFromKey("Modifications to") + " ";
						if (m_Demog.IsMonoeciousDemography == false)
							message += ABStageContainer.Sex.ToString() + " ";
						message += PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Table") + ":" + crlf;
						foreach (AgeBasedStage stage in ABStageContainer.AgeBasedStages)
						{
							// The modifications section lists the stored text of each change,
							// stage by stage, in order.
							for (int i = 0; i < stage.Changes.Count; i++)
							{
								message += stage.Changes[i].text + crlf;
							}
						}
					}
					if (lifeTable.LTDuration == DemoEnums.LifeTableDuration.infinite)
					{
						// The conversion change to Px is reported only when the last stage merges
						// several classes and the user has not edited Px for it. In that case the
						// text shows it going from 1.0000 to the current survival value.
						if (ABStageContainer.AgeBasedStages[ABStageContainer.AgeBasedStages.Count - 1].AgeBasedStageDuration > 1 && //last stage changed
							ABStageContainer.AgeBasedStages[ABStageContainer.AgeBasedStages.Count - 1].ValueEdited(DemoEnums.VariableModified.Px) == false)

							message += "Px " + PMxWarning.StringLibrary.LookupValueFromKey("for stage comprised of age classes") + " " +
								ABStageContainer.AgeBasedStages[ABStageContainer.AgeBasedStages.Count - 1].AgeClassLabel + " " +
								PMxWarning.StringLibrary.LookupValueFromKey("changed from") + " 1.0000 " +
								PMxWarning.StringLibrary.LookupValueFromKey("to") + " " +
								ABStageContainer.AgeBasedStages[ABStageContainer.AgeBasedStages.Count - 1].SurvivalPerProjectionInterval.ToString("0.0000");
					}

					frmRichTextBox frmPopup2 = new frmRichTextBox(caption, message, button);
					frmPopup2.ShowDialog();
					// Whatever the details dialog left in the shared RTBReport is appended to the
					// warning report after two blank lines. When the box is empty, the report is
					// unchanged.
					if (frmRichTextBox.RTBReport.Text != "")
						PMxWarning.RTFReport.Text += crlf + crlf + frmRichTextBox.RTBReport.Text;

					frmPopup2.Close();
				}
			}
		}

		private void SetTabAndTableLabelsForAgeBasedStageTab(LifeTableType modelLifeTable, AgeBasedStageContainer ageBasedStages)
		{
			// A change to a stage description alone does not count as modifying the stages. Any
			// change to another variable does.
			bool modifiedAgeBasedStages = false;
			foreach (AgeBasedStage stage in ageBasedStages.AgeBasedStages)
			{
				for (int i = 0; i < stage.Changes.Count; i++)
				{
					// A new stage description is a minor change, so a label-only change does not
					// count as a modification.
					if (stage.Changes[i].variable != DemoEnums.VariableModified.StageDescription)
					{   // New stage description is minor change
						// One qualifying change is enough, so this break and the one after the
						// inner loop stop both loops.
						modifiedAgeBasedStages = true;
						break;
					}
				}
				if (modifiedAgeBasedStages)
					break;
			}

			// Life Table Data
			if (modifiedAgeBasedStages || ageBasedStages.IsImported || modelLifeTable.IsModified || modelLifeTable.IsImported)
			{
				// Three asterisks in the tab title flag altered data: modified stages, or imported
				// stages, or a modified or imported model life table. Hermaphrodite stages use the
				// male tab.
				if (ageBasedStages.Sex == SexCode.Male)
					tbpAgeBasedStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Male Stages") + "***";
				else if (ageBasedStages.Sex == SexCode.Female)
					tbpAgeBasedStagesFemale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Female Stages") + "***";
				else
					tbpAgeBasedStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stages") + "***";
			}
			else
			{
				if (ageBasedStages.Sex == SexCode.Male)
					tbpAgeBasedStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Male Stages");
				else if (ageBasedStages.Sex == SexCode.Female)
					tbpAgeBasedStagesFemale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Female Stages");
				else
					tbpAgeBasedStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stages");
			}
			//-----------------------------------------------------------------

			if (modelLifeTable.IsImported)
			{
				// Imported takes precedence over modified, so a table that is both imported and
				// modified is labelled as imported.
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Imported Life Table Data (click for Details)");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleModelDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Females: Imported Life Table Data (click for Details)");
				else
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Imported Life Table Data (click for Details)");
			}
			else if (modelLifeTable.IsModified)
			{
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Modified Life Table Data (click for Details)");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleModelDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Females: Modified Life Table Data (click for Details)");
				else
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Modified Life Table Data (click for Details)");
			}
			else // Not Imported or modified
			{
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Life Table Data");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Life Table Data");
				else
					lblMaleModelDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Life Table Data");
			}
			//-----------------------------------------------------------------

			if (ageBasedStages.IsImported)
			{
				// The stage data label follows the same precedence, using the stage container's
				// flags instead of the life table's. Imported is checked before modified.
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Males: Imported Age-based Stage Data (click for Details)");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Females: Imported Age-based Stage Data (click for Details)");
				else
					lblMaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Imported Age-based Stage Data (click for Details)");
			}
			else if (modifiedAgeBasedStages)
			{
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Males: Modified Age-based Stage Data (click for Details)");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Females: Modified Age-based Stage Data (click for Details)");
				else
					lblMaleStageDataStageTab.Text =
						PMxWarning.StringLibrary.LookupValueFromKey("Modified Age-based Stage Data (click for Details)");
			}
			else // Not Imported or modified
			{
				if (ageBasedStages.Sex == SexCode.Male)
					lblMaleStageDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Age-based Stage Data");
				else if (ageBasedStages.Sex == SexCode.Female)
					lblFemaleStageDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Age-based Stage Data");
				else
					lblMaleStageDataStageTab.Text = PMxWarning.StringLibrary.LookupValueFromKey("Age-based Stage Data");
			}
			//---------------------------------------------------------------

			string note = PMxWarning.StringLibrary.LookupValueFromKey("Note: stage-based estimates of R0 and T are expected to be less accurate than estimates of r and lambda");
			// The same note goes to the female label for female stages. Male and hermaphrodite
			// stages use the male label.
			if (ageBasedStages.Sex == SexCode.Female)
				lblFemaleStagesNote.Text = note;
			else
				lblMaleStagesNote.Text = note;
		}

		// Formatting and updating overall projection statistics and asymptotic statistics below both age-based stage tables
		private void WriteOverallStageSummaryStatsToLabel(Label lbl, SummaryStatsStages stats)
		{
			// This overall label states growth in the reporting unit from the assumptions, while
			// the stage label below uses the stage container's own age unit.
			lbl.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " +
				m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.AgeReportingUnit.ToString()) + ": " +
				"r = " + stats.r.ToString("0.000") + "; " +
				"λ = " + stats.Lambda.ToString("0.000") + "; " +
				"Ro = " + stats.R0.ToString("0.000") + "; " +
				"T = " + stats.T.ToString("0.0");
			// N is appended only when a total projection exists and holds at least one step. Its
			// value is the total of the last step.
			if (m_Demog.TotalProjection != null)
				if (m_Demog.TotalProjection.Count > 0)
					lbl.Text += "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.TotalProjection[m_Demog.TotalProjection.Count - 1].NTotal.ToString("0");
		}

		private void WriteAgeBasedStageStatsToLabel(AgeBasedStageContainer ageBasedStages)
		{
			// The male label is the default, so hermaphrodite statistics also go to the male stats
			// label.
			Label ageBasedStatsLabel = lblMaleStagesStats;
			if (ageBasedStages.Sex == SexCode.Female)
				ageBasedStatsLabel = lblFemaleStagesStats;
			// If any part of building the label throws, including the N part for the sex, the
			// catch writes the label again with the growth statistics only.
			try
			{
				ageBasedStatsLabel.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " +
					m_Project.StringLibrary.LookupValueFromKey(ageBasedStages.AgeUnit.ToString()) + ": " +
					"r = " + ageBasedStages.r.ToString("0.000") + "; " +
					"λ = " + ageBasedStages.Lambda.ToString("0.000") + "; " +
					"Ro = " + ageBasedStages.R0.ToString("0.000") + "; " +
					"T = " + ageBasedStages.T.ToString("0.0");

				// Add number of simulated steps
				if (ageBasedStages.Sex == SexCode.Male)
					ageBasedStatsLabel.Text += "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Male_NMaxTimeSteps.ToString("0");
				else if (ageBasedStages.Sex == SexCode.Female)
					ageBasedStatsLabel.Text += "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Female_NMaxTimeSteps.ToString("0");
				else
					ageBasedStatsLabel.Text += "; N" + m_Demog.DemoAssumptions.ProjectNUnits.ToString() + " = " + m_Demog.Total_NMaxTimeSteps.ToString("0");
			}
			catch // if simulated stats failed just use the asymptotic stats
			{
				// The catch repeats the same growth text but leaves out the N term.
				ageBasedStatsLabel.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " +
					m_Project.StringLibrary.LookupValueFromKey(ageBasedStages.AgeUnit.ToString()) + ": " +
					"r = " + ageBasedStages.r.ToString("0.000") + "; " +
					"λ = " + ageBasedStages.Lambda.ToString("0.000") + "; " +
					"Ro = " + ageBasedStages.R0.ToString("0.000") + "; " +
					"T = " + ageBasedStages.T.ToString("0.0");
			}
		}
	}
}
