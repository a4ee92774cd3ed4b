/*
 * Handles the demography form's custom graph controls, its two seasonality panels and its
 * individual data grid. The seasonality panels run through one path: SetTabSeason binds the top
 * (A) and bottom (B) controls into sControls and labels the 17-row grids, and updateSeasons then
 * calls seasonWriteToForm for each active result and refreshes the comparison text. Editing or
 * clearing a side replaces or deactivates m_Demog.SeasonalityA or B and redraws. The individual
 * tab rebuilds one shared grid as either a list of living animals or a list of demographic moves,
 * depending on a radio button and on whether frequency data exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;

using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using PMxCoreData;
using Demography;
using Overview;

namespace PMx
{
	public partial class frmDemography : Form
	{
		#region Event handlers

		/// <summary>
		/// Every change to the plot options, plus the plot and update buttons, funnels into
		/// chartCustomGraph, so the chart is always redrawn from the current control state.
		/// </summary>
		private void btnGraphsPlot_Click(object sender, EventArgs e)
		{
			chartCustomGraph();
		}
		private void rbGraphsLifeTableType_CheckedChanged(object sender, EventArgs e)
		{
			// The life table and census graph types each show their own set of series controls, so
			// this swaps the whole set.
			if (rbGraphsLifeTableType.Checked)
			{
				setCustomGraphsToLifeTable();
			}
			else
			{
				setCustomGraphsToCensus();
			}
		}
		private void cbShowLxCIs_CheckedChanged(object sender, EventArgs e)
		{
			chartCustomGraph();
		}
		private void rbGraphLineGraph_CheckedChanged(object sender, EventArgs e)
		{
			chartCustomGraph();
		}
		private void btnGraphsGoBackToFirstYear_Click(object sender, EventArgs e)
		{
			// While PMx strings are being edited, a button click may be taken over to edit that
			// button's text. A true result from editPMxBtn ends the handler before its normal
			// action runs. A null sender skips this check.
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}

			// Resets the plot start to the first year in the census data before redrawing.
			txtGraphPlotFrom.Text = m_Demog.CensusData.Year[0].ToString();
			chartCustomGraph();
		}
		private void btnGraphsClearSelection_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}

			customGraphClear();
		}
		/// <summary>
		/// Unchecks every series box for the current graph type, hides the chart and returns to a
		/// line graph. doMethod is false for the whole reset and set back to true only at the end.
		/// </summary>
		private void customGraphClear()
		{
			doMethod = false;
			// Life table mode uses the rbList radio buttons. Census mode instead uses three census
			// checkbox groups. Both modes share cbList.
			if (rbGraphsLifeTableType.Checked)
			{
				foreach (RadioButton rb in rbList) rb.Checked = false;
				foreach (CheckBox cb in cbList) cb.Checked = false;
			}
			else
			{
				foreach (CheckBox cb in cbCensusGraphSPARKS156) cb.Checked = false;
				foreach (CheckBox cb in cbCensusGraphSPARKS16) cb.Checked = false;
				foreach (CheckBox cb in cbCensusGraphMoves) cb.Checked = false;
				foreach (CheckBox cb in cbList) cb.Checked = false;
			}
			chartGraphs.Visible = false;

			rbGraphLineGraph.Checked = true;
			doMethod = true;
		}
		/// <summary>
		/// Determines if any of the gender total is checked
		/// </summary>
		/// <returns></returns>
		private bool IsGenderTotalChecked()
		{
			// Stops at the first checked box. An empty cbList gives false.
			foreach (CheckBox cb in cbList)
			{
				if (cb.Checked) return true;
			}
			return false;
		}
		public void rbListCheckChanged(Object sender, EventArgs e)
		{
			chartCustomGraph();
		}
		private void btnGraphUpdateChart_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}

			chartCustomGraph();
		}
		private void rbGraphBarGraph_CheckedChanged(object sender, EventArgs e)
		{
			chartCustomGraph();
		}
		private void txtCensusMaxLambda_DoubleClick(object sender, EventArgs e)
		{
			// Shows the settings used to compute the maximum sustained lambda in a message window.
			new PMxWarning("Criteria for calculating Maximum Sustained Lambda", m_Demog.CensusData.MaxLambdaSettings).DisplayMessage();
		}
		#endregion

		#region Season

		private void SetTabSeason()
		{
			// A negative seasonTab means the season tab is not in use, so nothing is built.
			if (seasonTab < 0) return;

			// Index 0 holds the top (A) controls and index 1 the bottom (B) controls.
			// seasonWriteToForm and makeVisible pick a side by these indexes, so the order must
			// stay A then B.
			sControls = new List<SeasonControls>();
			SeasonControls sc;
			sc = new SeasonControls();
			sc.lblEvents = lblSeasonAEvents;
			sc.lblFilteredOn = lblSeasonAFilteredOn;
			sc.lblTitle = lblSeasonATitle;
			sc.txtAbout = txtAAbout;
			sc.btnEdit = btnSeasonAEdit;
			sc.btnClear = btnSeasonAClear;
			sc.chart = chartSeasonA;
			sc.fg = fgSeasonA;
			sControls.Add(sc);

			sc = new SeasonControls();
			sc.lblEvents = lblSeasonBEvents;
			sc.lblFilteredOn = lblSeasonBFilteredOn;
			sc.lblTitle = lblSeasonBTitle;
			sc.txtAbout = txtBAbout;
			sc.txtAbout = txtBAbout;
			sc.btnEdit = btnSeasonBEdit;
			sc.btnClear = btnSeasonBClear;
			sc.chart = chartSeasonB;
			sc.fg = fgSeasonB;
			sControls.Add(sc);

			string tmpStr = ":  ";

			sControls[0].lblEvents.Text = sControls[1].lblEvents.Text = PMxWarning.StringLibrary.LookupValueFromKey("Events Shown") + tmpStr;
			sControls[0].lblFilteredOn.Text = sControls[1].lblFilteredOn.Text = PMxWarning.StringLibrary.LookupValueFromKey("Filtered On") + tmpStr;
			sControls[0].lblTitle.Text = sControls[1].lblTitle.Text = PMxWarning.StringLibrary.LookupValueFromKey("Title") + tmpStr;

			sControls[0].txtAbout.Text = sControls[1].txtAbout.Text = m_Demog.SeasonalityA.About;

			sControls[0].btnEdit.Text = sControls[1].btnEdit.Text = PMxWarning.StringLibrary.LookupValueFromKey("Edit");
			sControls[0].btnClear.Text = sControls[1].btnClear.Text = PMxWarning.StringLibrary.LookupValueFromKey("Clear");
			btnSeasonExportChart.Text = PMxWarning.StringLibrary.LookupValueFromKey("Export");
			btnSeasonExportData.Text = btnSeasonExportChart.Text;
			cbSeasonCompareSeasons.Enabled = true;

			// Each grid has a label column and a value column. Row 0 is the header, rows 1 to 12
			// are the months, and rows 13 to 16 are the total and the three date-quality counts
			// that seasonWriteToForm fills in.
			fgSeasonA.Cols.Count = fgSeasonB.Cols.Count = 2;
			fgSeasonA.Rows.Count = fgSeasonB.Rows.Count = 17;

			//fixed rows
			fgSeasonA[0, 0] = fgSeasonB[0, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Month");
			fgSeasonA[0, 1] = fgSeasonB[0, 1] = PMxWarning.StringLibrary.LookupValueFromKey("N");
			List<string> months = getMonthNames();

			for (int ii = 0; ii < 12; ii++)
			{
				fgSeasonA[ii + 1, 0] = fgSeasonB[ii + 1, 0] = months[ii];
			}

			fgSeasonA[13, 0] = fgSeasonB[13, 0] = PMxWarning.StringLibrary.LookupValueFromKey("N") + " " + PMxWarning.StringLibrary.LookupValueFromKey("Total");
			fgSeasonA[14, 0] = fgSeasonB[14, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Date Unusable");
			fgSeasonA[15, 0] = fgSeasonB[15, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Date Unknown");
			fgSeasonA[16, 0] = fgSeasonB[16, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Dates Estimated");

			// For generic or age-based stages, the top panel's default title says offspring
			// produced rather than births. The bottom panel always defaults to deaths.
			if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
			{
				m_Demog.SeasonalityA.FilterUsed.Title = PMxWarning.StringLibrary.LookupValueFromKey("Offspring Produced");
			}
			else
			{
				m_Demog.SeasonalityA.FilterUsed.Title = PMxWarning.StringLibrary.LookupValueFromKey("Births");
			}
			m_Demog.SeasonalityB.FilterUsed.Title = PMxWarning.StringLibrary.LookupValueFromKey("Deaths");

			updateSeasons();
		}
		/// <summary>
		/// Get a list of localized month names
		/// </summary>
		/// <returns></returns>
		private System.Collections.Generic.List<string> getMonthNames()
		{
			System.Collections.Generic.List<string> months = new System.Collections.Generic.List<string>
			{
				PMxWarning.StringLibrary.LookupValueFromKey("January"),
				PMxWarning.StringLibrary.LookupValueFromKey("February"),
				PMxWarning.StringLibrary.LookupValueFromKey("March"),
				PMxWarning.StringLibrary.LookupValueFromKey("April"),
				PMxWarning.StringLibrary.LookupValueFromKey("May"),
				PMxWarning.StringLibrary.LookupValueFromKey("June"),
				PMxWarning.StringLibrary.LookupValueFromKey("July"),
				PMxWarning.StringLibrary.LookupValueFromKey("August"),
				PMxWarning.StringLibrary.LookupValueFromKey("September"),
				PMxWarning.StringLibrary.LookupValueFromKey("October"),
				PMxWarning.StringLibrary.LookupValueFromKey("November"),
				PMxWarning.StringLibrary.LookupValueFromKey("December")
			};
			return months;
		}
		/// <summary>
		/// Writes a seasonality result to its grid, labels and chart (for the seasonality tab)
		/// </summary>
		/// <param name="s">the seasonality result to be shown</param>
		/// <param name="aORb">"A" for the top set of controls, otherwise the bottom set</param>
		private void seasonWriteToForm(Seasonality s, string aORb)
		{
			SeasonControls sc = new SeasonControls();

			// "A" selects the top controls. Any other string selects the bottom ones.
			if (aORb == "A") { sc = sControls[0]; } else sc = sControls[1];
			// makeVisible also writes s.Active back onto the matching m_Demog seasonality, which
			// keeps the controls and the model flag in step.
			if (s.Active == false) makeVisible(aORb, false);
			else makeVisible(aORb, true);

			// In stage-based projects a births filter is labelled as offspring. Every other event
			// uses its enum name as the lookup key.
			if ((m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages) && s.FilterUsed.Event == SeasonalityFilter.Events.Births)
			{
				sc.lblEvents.Text = PMxWarning.StringLibrary.LookupValueFromKey("Events Shown") + ": " + PMxWarning.StringLibrary.LookupValueFromKey("Offspring");
			}
			else
			{
				sc.lblEvents.Text = PMxWarning.StringLibrary.LookupValueFromKey("Events Shown") + ": " + PMxWarning.StringLibrary.LookupValueFromKey(s.FilterUsed.Event.ToString());
			}

			sc.lblFilteredOn.Text = PMxWarning.StringLibrary.LookupValueFromKey("Filtered On") + ": " + s.FilterUsed.FilteredOnString;
			sc.lblTitle.Text = PMxWarning.StringLibrary.LookupValueFromKey("Title") + ": " + PMxWarning.StringLibrary.LookupValueFromKey(s.FilterUsed.Title);
			sc.txtAbout.Text = s.About;

			// Monthly counts show as whole numbers and the total with one decimal, so a total of
			// 42 appears as "42.0".
			for (int ii = 0; ii < 12; ii++) sc.fg[ii + 1, 1] = s.Distribution[ii].ToString("0");
			sc.fg[13, 1] = s.NTotal.ToString("0.0");
			// The "Date Unusable" row takes NWideDateEstimates, "Date Unknown" takes NUnknownDates
			// and "Dates Estimated" takes NDatesEstimated.
			int n = s.NWideDateEstimates;

			sc.fg[14, 1] = n.ToString();
			n = s.NUnknownDates;

			sc.fg[15, 1] = n.ToString();
			n = s.NDatesEstimated;
			sc.fg[16, 1] = n.ToString();

			sc.fg.AutoResize = true;
			sc.fg.AutoSizeCols();

			// The value column of both grids fills the width left after the label column, measured
			// on grid A. For example, a grid 200 pixels wide with an 80-pixel label column gives a
			// 120-pixel value column.
			int fgWidth = fgSeasonA.Width;
			int fgColOneWidth = fgSeasonA.Cols[0].Width;
			fgSeasonA.Cols[1].Width = fgSeasonB.Cols[1].Width = fgWidth - fgColOneWidth;
			fgSeasonA.ScrollBars = fgSeasonB.ScrollBars = ScrollBars.Both;

			fgSeasonA.Cols[1].TextAlign = fgSeasonB.Cols[1].TextAlign = TextAlignEnum.CenterCenter;
			fgSeasonA.Cols[1].TextAlignFixed = fgSeasonB.Cols[1].TextAlignFixed = TextAlignEnum.CenterCenter;

			//draw chart
			string title = s.FilterUsed.Title;

			List<string> months = getMonthNames();
			// Blanks every second month label, starting with February, so the bar chart's axis
			// shows January, March, May and so on while all 12 bars remain.
			for (int ii = 1; ii < months.Count; ii += 2)
			{
				months[ii] = "";
			}
			List<double> graphData = s.Distribution;

			//use blank strings for months
			PMxChart.DoPlotBarTextLabels(sc.chart, title, PMxWarning.StringLibrary.LookupValueFromKey("Months"),
											PMxWarning.StringLibrary.LookupValueFromKey("N"), months, graphData);
		}
		/// <summary>
		/// Shows or hides one side's labels, chart and grid, sets that side's Active flag, and
		/// turns its edit button into "Add" when hidden.
		/// </summary>
		private void makeVisible(string AorB, bool IsVisible)
		{
			SeasonControls sc;

			if (AorB == "A")
			{
				sc = sControls[0];
				if (IsVisible) m_Demog.SeasonalityA.Active = true; else m_Demog.SeasonalityA.Active = false;
			}
			else
			{
				sc = sControls[1];
				if (IsVisible) m_Demog.SeasonalityB.Active = true; else m_Demog.SeasonalityB.Active = false;
			}

			// Comparing seasons only makes sense with two results, so the compare checkbox is
			// disabled and the comparison text hidden unless both sides are active.
			if (m_Demog.SeasonalityA.Active && m_Demog.SeasonalityB.Active)
			{
				cbSeasonCompareSeasons.Enabled = true;
				if (cbSeasonCompareSeasons.Checked) rtbSeason.Visible = true; else rtbSeason.Visible = false;
			}
			else
			{
				cbSeasonCompareSeasons.Enabled = false;
				rtbSeason.Visible = false;
			}
			sc.lblEvents.Visible = IsVisible;
			sc.lblFilteredOn.Visible = IsVisible;
			sc.lblTitle.Visible = IsVisible;
			sc.txtAbout.Visible = IsVisible;
			sc.btnClear.Enabled = IsVisible;

			if (IsVisible) sc.btnEdit.Text = PMxWarning.StringLibrary.LookupValueFromKey("Edit"); else sc.btnEdit.Text = PMxWarning.StringLibrary.LookupValueFromKey("Add");
			sc.chart.Visible = IsVisible;
			sc.fg.Visible = IsVisible;
		}
		private void updateSeasons()
		{
			// An inactive side is not written here and its controls keep their current state.
			if (m_Demog.SeasonalityA.Active) seasonWriteToForm(m_Demog.SeasonalityA, "A");
			if (m_Demog.SeasonalityB.Active) seasonWriteToForm(m_Demog.SeasonalityB, "B");
			compareSeasons();
		}
		private void compareSeasons()
		{
			// Comparison text is produced only when both sides are active and the user has asked
			// to compare.
			if (m_Demog.SeasonalityA.Active && m_Demog.SeasonalityB.Active && cbSeasonCompareSeasons.Checked)
			{
				rtbSeason.Visible = true;
				rtbSeason.Text = Seasonality.CompareTwoSeasons(m_Demog.SeasonalityA, m_Demog.SeasonalityB);
			}
			else
			{
				rtbSeason.Visible = false;
			}
		}
		private void cbSeasonCompareSeasons_CheckedChanged(object sender, EventArgs e)
		{
			//just updates seasonality comparison
			if (m_Project.edittingPMxStrings) return;
			compareSeasons();
		}
		private void btnSeasonExportData_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}
			// Each active grid is exported on its own, top first. A side with an empty filter
			// title uses a generic grid name instead.
			String title = "";
			if (m_Demog.SeasonalityA.Active)
			{
				if (m_Demog.SeasonalityA.FilterUsed.Title == "")
				{
					title = PMxWarning.StringLibrary.LookupValueFromKey("Top Grid");
				}
				else
				{
					title = m_Demog.SeasonalityA.FilterUsed.Title;
				}
				ExportTable(fgSeasonA, title);
			}
			if (m_Demog.SeasonalityB.Active)
			{
				if (m_Demog.SeasonalityB.FilterUsed.Title == "")
				{
					title = PMxWarning.StringLibrary.LookupValueFromKey("Bottom Grid");
				}
				else
				{
					title = m_Demog.SeasonalityB.FilterUsed.Title;
				}
				ExportTable(fgSeasonB, title);
			}
		}
		private void btnSeasonExportChart_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}
			// One save dialog is shown for each active chart. Cancelling one skips only that
			// chart.
			if (m_Demog.SeasonalityA.Active)
			{
				SaveFileDialog save = new SaveFileDialog();
				save.Title = PMxWarning.StringLibrary.LookupValueFromKey("Top Chart");
				save.Filter = "PNG " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.png)|*.png";
				if (save.ShowDialog() == DialogResult.OK)
				{
					chartSeasonA.SaveImage(save.FileName as String, ImageFormat.Png);
				}
			}
			if (m_Demog.SeasonalityB.Active)
			{
				SaveFileDialog save = new SaveFileDialog();
				save.Title = PMxWarning.StringLibrary.LookupValueFromKey("Top Chart");
				save.Filter = "PNG " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.png)|*.png";
				if (save.ShowDialog() == DialogResult.OK)
				{
					chartSeasonB.SaveImage(save.FileName as String, ImageFormat.Png);
				}
			}
		}
		private void seasonEdit(string AorB)
		{
			SeasonalityFilter filter;
			// The dialog starts from the side's current filter.
			if (AorB == "A") filter = m_Demog.SeasonalityA.FilterUsed; else filter = m_Demog.SeasonalityB.FilterUsed;

			// Dsiplay the Seasonal edit form.
			frmSeasonalEdit frm = new frmSeasonalEdit(m_Demog, filter);
			// On OK, a new Seasonality built from the dialog's filter replaces the whole side
			// before the form is refreshed. On cancel, the old result is kept. The dialog is
			// disposed in both cases.
			if (frm.ShowDialog() == DialogResult.OK)
			{
				if (AorB == "A") m_Demog.SeasonalityA = new Seasonality(frm.Filter, m_Demog, m_Project.GenPopulation);
				else m_Demog.SeasonalityB = new Seasonality(frm.Filter, m_Demog, m_Project.GenPopulation);

				//update the UI based on the seasonal edit.
				updateSeasons();
			}
			frm.Dispose();

		}
		private void btnSeasonAEdit_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}
			seasonEdit("A");

		}
		private void btnSeasonBEdit_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}

			seasonEdit("B");
		}
		private void btnSeasonAClear_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}
			// Setting Active false and writing the side back hides its controls and offers "Add"
			// instead of "Edit". The result object itself stays in m_Demog.
			m_Demog.SeasonalityA.Active = false;
			seasonWriteToForm(m_Demog.SeasonalityA, "A");

		}
		private void btnSeasonBClear_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}

			m_Demog.SeasonalityB.Active = false;
			seasonWriteToForm(m_Demog.SeasonalityB, "B");
		}
		#endregion

		#region Individual Data
		/// <summary>
		/// Fills set up the tab under Individual Data
		/// </summary>
		public void SetTabIndividual()
		{
			// A negative indTab means the individual data tab is not in use.
			if (indTab < 0) return;

			btnIndividualDataExport.Text = PMxWarning.StringLibrary.LookupValueFromKey("Export");
			rbIndividualDataLiving.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show Data in Living Individuals");
			// Generic stages have no move view, so that radio button is hidden. Age-based stages
			// call the move view life table data.
			if (m_Demog.IsGenericStages)
			{
				rbIndividualDataMoveData.Visible = false;
			}
			else if (m_Demog.IsAgeBasedStages)
			{
				rbIndividualDataMoveData.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show Life Table Data");
			}
			else
			{
				rbIndividualDataMoveData.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show Data that created the life tables");
			}
			lblIndividualData.Text = PMxWarning.StringLibrary.LookupValueFromKey("Ages as of") + " " + m_Project.GenAnalysisDate.ToShortDateString();
			C1FlexGrid fg = fgIndividualData;
			RadioButton rbLiving = rbIndividualDataLiving;
			// Without a frequency data table there is no move data to show, so the move view is
			// disabled and the living view is used whatever the radio button says.
			if (m_Demog.FrequencyDataTable == null)
			{
				rbIndividualDataMoveData.Enabled = false;
				individualShowLiving();
			}
			else if (rbLiving.Checked)
			{
				individualShowLiving();
			}
			else
			{
				individualShowDemoMoveData();
			}
			for (int ii = 0; ii < fg.Cols.Count; ii++)
			{
				fg.Cols[ii].TextAlign = TextAlignEnum.CenterCenter;
				fg.Cols[ii].TextAlignFixed = TextAlignEnum.CenterCenter;
			}
			// Living rows keep the ID column fixed. Move rows also fix Sex, so ID and sex stay in
			// view while scrolling.
			if (rbIndividualDataLiving.Checked)
			{
				fg.Cols.Fixed = 1;
			}
			else
			{
				fg.Cols.Fixed = 2;
			}
			fg.AutoSizeCols();
			// AutoSearch lets typing jump to a matching row, searched from the top.
			fg.AutoSearch = AutoSearchEnum.FromTop;
		}

		/// <summary>
		/// One row per living animal in the demographic population, with its age as of the
		/// analysis date. Several possible sires or dams show as a bracketed list, which the grid
		/// opens in a list window.
		/// </summary>
		private void individualShowLiving()
		{
			C1FlexGrid fg = fgIndividualData;
			List<PMxCoreData.Individual> living = m_Demog.Pop.IndividualListDemActive;
			fg.Clear();
			fg.Rows.Fixed = 1;
			fg.Cols.Count = 9;
			// One header row plus one row per living animal, so data for living[r] goes in grid
			// row r + 1.
			fg.Rows.Count = living.Count + 1;
			int c = 0;
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("ID");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Birth Date");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Date Est");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Age");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Sires");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Dams");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Location");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Offspring");
			for (int r = 0; r < living.Count; r++)
			{
				PMxCoreData.Individual ind = living[r];
				c = 0;
				fg[r + 1, c++] = ind.ID;
				fg[r + 1, c++] = PMxWarning.StringLibrary.LookupValueFromKey(ind.Sex.ToString());
				fg[r + 1, c++] = ind.BirthDate.ToShortDateString();
				fg[r + 1, c++] = ind.DOBEst.Code;
				// An unknown age (or long-term fosterage) is left blank.
				int ageDays = ind.GetAgeDays();
				// Age in years uses 365.25 days per year. For example, 3653 days gives 10.0. A
				// negative day count is shown as a blank cell.
				fg[r + 1, c++] = ageDays < 0 ? "" : (ageDays / 365.25).ToString("0.0");
				fg[r + 1, c++] = ind._GetSire();
				fg[r + 1, c++] = ind._GetDam();
				fg[r + 1, c++] = ind.Location;
				fg[r + 1, c++] = ind.NumberOffspring.ToString();
			}
		}

		/// <summary>
		/// One row per demographic move of each animal used for the demography, the records the
		/// life tables (or stage data) were built from.
		/// </summary>
		private void individualShowDemoMoveData()
		{
			C1FlexGrid fg = fgIndividualData;
			List<PMxCoreData.Individual> used = m_Demog.Pop.IndividualListDemSelected;
			int nRows = 0;
			// The row count is the total number of moves across the selected animals. For example,
			// animals with 3 and 1 moves give 4 data rows plus the header.
			foreach (PMxCoreData.Individual ind in used) nRows += ind.dMoves.Count;
			fg.Clear();
			fg.Rows.Fixed = 1;
			fg.Cols.Count = 9;
			fg.Rows.Count = nRows + 1;
			int c = 0;
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("ID");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Type In");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Date In");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Date Est");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Type Out");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Date Out");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Date Est");
			fg[0, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Location");
			// r is a running row index across all animals because each animal adds a variable
			// number of rows.
			int r = 1;
			foreach (PMxCoreData.Individual ind in used)
			{
				foreach (PMxCoreData.move m in ind.dMoves)
				{
					c = 0;
					fg[r, c++] = ind.ID;
					fg[r, c++] = PMxWarning.StringLibrary.LookupValueFromKey(ind.Sex.ToString());
					fg[r, c++] = PMxWarning.StringLibrary.LookupValueFromKey(m.typein.ToString());
					fg[r, c++] = m.datein.ToShortDateString();
					// Move dates may lack an estimate code, and a missing one is shown as a blank
					// cell.
					fg[r, c++] = m.dateinEst != null ? m.dateinEst.Code : "";
					fg[r, c++] = PMxWarning.StringLibrary.LookupValueFromKey(m.typeout.ToString());
					fg[r, c++] = m.dateout.ToShortDateString();
					fg[r, c++] = m.dateoutEst != null ? m.dateoutEst.Code : "";
					fg[r, c++] = m.location;
					r++;
				}
			}
		}

		/// <summary>
		/// The two views are radio buttons, so this runs whenever the view changes.
		/// </summary>
		private void rbIndividualDataMoveData_CheckedChanged(object sender, EventArgs e)
		{
			// Ignored before the form has finished initializing and while strings are being
			// edited. Otherwise the tab is rebuilt under a wait cursor, because the grid can be
			// large.
			if (!IsfrmDemographyInitialized || m_Project.edittingPMxStrings) return;
			Cursor.Current = Cursors.WaitCursor;
			SetTabIndividual();
			Cursor.Current = Cursors.Default;
		}

		private void btnIndividualDataExport_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings && sender != null)
			{
				if (m_Project.editPMxBtn(this.Name, (Button)sender)) return;
			}
			ExportTable(fgIndividualData);
		}
		#endregion
	}
}
