/*
 * Runs the removal-planning (availability) controls and the census tab of the demography form. The
 * availability handlers copy per-age removal proportions and the targets from the grid and text
 * boxes into m_Demog.AvailabilityPlan, check them, then apply or reset the plan and call
 * SetAllTabs to refresh the form. SetTabCensus shows or hides the census controls depending on
 * whether census data exists and where it came from, then fills the grid and draws the chart.
 * plotCensus turns a start year into a list index through getIndex and builds bar labels with
 * yearsToStrings. Every button handler first lets editPMxBtn take the click when string editing is
 * on.
 */
using Demography;
using PMxCoreData;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public partial class frmDemography
	{		
        /// <summary>
        /// When string editing is on and editPMxBtn takes the click, nothing is computed. Otherwise
        /// every failed check throws into the catch, which shows badData and returns before the
        /// plan is applied. SolveForLambda and the per-age proportions are written into the plan as
        /// they are read, so they keep those values even when a later check rejects the input.
        /// </summary>
        void btnAvailableGo_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings)
			{
				if (sender != null)
				{
					if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; }
				}
			}

			C1FlexGrid fgTble = fgAvailableProportion;

			Availability plan = m_Demog.AvailabilityPlan;
			// The plan solves for lambda unless the keep-population-at-size option is selected.
			plan.SolveForLambda = (!rbAvailableKeepPopAtSize.Checked);

			var warn = new PMxWarning();
			try
			{
				if (!(IsNumeric(txtAvailableKeepPopAtSize.Text) && IsNumeric(txtAvailableMaintainLambdaAt.Text)))
				{
					throw (new System.Exception());
				}
				
				// Lambda must lie in (0, 3], so 3.0 passes and 3.01 fails. The population size
				// must be above zero.
				if ( (System.Convert.ToDouble(txtAvailableMaintainLambdaAt.Text) > 3) ||
        (System.Convert.ToDouble(txtAvailableMaintainLambdaAt.Text) <= 0) ||
					  (System.Convert.ToDouble(txtAvailableKeepPopAtSize.Text) <= 0) )
				{ throw (new System.Exception()); }

				double SumM = 0;
				double SumF = 0;
				// Grid row i+1 holds age class i, with males in column 1 and females in column 2.
				// A cell that is not numeric makes Convert throw, which lands in the catch.
				for (int i = 0; i < m_Demog.NumberAgeClasses; i++)
				{
					SumM += plan.MalesPropRemove[i] = System.Convert.ToDouble(fgTble[i + 1, 1]);
					SumF += plan.FemalesPropRemove[i] = System.Convert.ToDouble(fgTble[i + 1, 2]);
				}
				// Each sex's total may be 0 (no removals for that sex) or close to 1 within a
				// tolerance of 0.01. Males summing to 0 with females summing to 1.0 is accepted.
				if (((SumF != 0) && Demography.Tools.IsOutOfRange(SumF, 1, 0.01)) ||
					(SumM != 0) && (Demography.Tools.IsOutOfRange(SumM, 1, 0.01)))
				{
					throw (new System.Exception());
				}
				// If nothing was entered for either sex, a warning is shown and the plan is
				// neither applied nor activated.
				if ((SumF == 0) && (SumM == 0))
				{
					warn.Message = "No data entered";
					warn.DisplayMessage();
					return;
				}

				// The targets are stored only after every check has passed.
				plan.KeepPopAtSize = System.Convert.ToDouble(txtAvailableKeepPopAtSize.Text);
				plan.MaintainLambdaAt = System.Convert.ToDouble(txtAvailableMaintainLambdaAt.Text);
			}
			catch
			{
				badData.DisplayMessage();
				return;
			}

			m_Demog.AvailabilityPlan.ApplyRemovalPlanning();
			
			m_Demog.AvailabilityPlan.Active = true;
			SetAllTabs();
		}

		/// <summary>
		/// In string-editing mode the click may only edit the button. Otherwise the plan's removals
		/// are reset and all tabs are redrawn.
		/// </summary>
		private void btnAvailableReset_Click(object sender, EventArgs e)
		{
			if (m_Project.edittingPMxStrings)
			{
				if (sender != null)
				{
					if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; }
				}
			}

			m_Demog.AvailabilityPlan.ResetRemovalPlanning();
			SetAllTabs();
		}

		private void txtAvailableKeepPopAtSize_Leave(object sender, System.EventArgs e)
		{
			// Splits the plan's stored target size, not the text box value, by the sex ratios. For
			// example, a size of 100 with ratios 0.4 and 0.6 shows "(40.60)".
			double Males = m_Demog.AvailabilityPlan.KeepPopAtSize * m_Demog.AgeStructure.SexRatioMales;
			double Females = m_Demog.AvailabilityPlan.KeepPopAtSize * m_Demog.AgeStructure.SexRatioFemales;
			lblAvailableNBySex.Text = "(" + Males.ToString("0") + "." + Females.ToString("0") + ")";
		}

		private void btnAvailableExport_Click(object sender, System.EventArgs e)
		{
			if (m_Project.edittingPMxStrings)
			{
				if (sender != null)
				{
					if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; }
				}
			}
			ExportTable(fgAvailableRemoved);
		}

		/// <summary>
		/// TextChanged fires for any change to the text, including changes made by code, so the
		/// lambda is flagged as user-modified after any edit.
		/// </summary>
		private void txtAvailableMaintainLambdaAt_TextChanged(object sender, System.EventArgs e)
		{
			m_Demog.AvailabilityPlan.IsUserModifiedLambda = true;
		}

        #region Census Tab
		/// <summary>
		/// Returns without changing anything when censusTab is negative. With no census, or a
		/// census of Unknown type, only the not-available label and the import button are shown.
		/// </summary>
		private void SetTabCensus() {
			if (censusTab < 0) {
				return;
			}
			tbpCensus.Text = m_Project.StringLibrary.LookupValueFromKey("Census");

            if (!m_Demog.IsCensus || m_Demog.CensusData.CensusType == DemoEnums.CensusType.Unknown) {
				lblCensusNotAvailable.Visible = true;
                btnCensusImport.Visible = true;
                fgCensus.Visible = false;
                chartCensus.Visible = false;
				panel40.Visible = false;
				btnExportCensusGrid.Visible = false;
			} else {
				lblCensusNotAvailable.Visible = false;
                btnCensusImport.Visible = false;
                fgCensus.Visible = true;
                chartCensus.Visible = true;
				panel40.Visible = true;
				btnExportCensusGrid.Visible = true;
				// Message if generated (or default)
                if (Demog.CensusData.CensusType == DemoEnums.CensusType.Moves) {
					lblCensusNotAvailable.Visible = true;
					if (Demog.IsGenericStages) {
						lblCensusNotAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Census is based on inds used for demographic history.");
					}
					else {
						lblCensusNotAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Census is based on inds used to generate life tables.");
					}
					btnCensusImport.Visible = true;
					lblCensusNotAvailable.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
				} else {
					// Message if imported
					lblCensusNotAvailable.Visible = true;
					lblCensusNotAvailable.Text = m_Project.StringLibrary.LookupValueFromKey("Census is imported from a file.");
					btnCensusImport.Visible = true;
					lblCensusNotAvailable.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
				}
				// Reads Year[0] as the earliest year, so the census year list must not be empty
				// here.
				lblCensusYrStart.Text = m_Project.StringLibrary.LookupValueFromKey("Plot from year (Earliest =") + " " + m_Demog.CensusData.Year[0].ToString() + "):";
				WriteCensusToGrid();
				CellStyle cs = fgCensus.Styles.Add("shaded");
				cs.BackColor = System.Drawing.Color.LightGray;
				fgCensus.Cols[2].Style = cs;
				fgCensus.Cols[3].Style = cs;
				fgCensus.Cols[4].Style = cs;
				// The loop stops before the last column, so that column keeps its own alignment.
				for (int i = 0; i < fgCensus.Cols.Count - 1; i++) {
					fgCensus.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
				}
				fgCensus.AllowEditing = false;
				fgCensus.AllowResizing = AllowResizingEnum.Both;
				fgCensus.AllowSorting = AllowSortingEnum.None;
				fgCensus.AutoResize = true;
				btnCensusResetYearStart.Visible = false;
				// Passing 0 makes getIndex start the plot at the first year with data and write
				// that year into the start-year box.
				plotCensus(0);
				string br = "\r\n";
				txtCensusMaxLambda.SelectionAlignment = HorizontalAlignment.Center;
				// When the census provides no maximum sustained lambda, the settings that were not
				// met are shown in its place.
				if (m_Demog.CensusData.IsMaxLambdaAvailable) {
					string msg = PMxWarning.StringLibrary.LookupValueFromKey("Maximum Sustained Lambda") + ":";
					msg = msg + br + m_Demog.CensusData.MaxSustainedLambda.ToString("0.000");
					msg = msg + br + br + PMxWarning.StringLibrary.LookupValueFromKey("From") + " " + m_Demog.CensusData.MaxLambdaYearFrom.ToString();
					msg = msg + " " + PMxWarning.StringLibrary.LookupValueFromKey("to") + " " + m_Demog.CensusData.MaxLambdaYearTo.ToString();
					txtCensusMaxLambda.Text = msg;
				} else {
					txtCensusMaxLambda.Text = PMxWarning.StringLibrary.LookupValueFromKey("Criteria not met in this population")
						+ br + m_Demog.CensusData.MaxLambdaSettings;
				}
			}
		}

        /// <summary>
        /// The radio buttons choose the series (total, by sex, or by origin) and the chart type
        /// (line or bar). Each plotted series is copied from the start index, so the x values and y
        /// values line up.
        /// </summary>
        void plotCensus(int YrStart) {
            int index = getIndex(YrStart);
            List<double> YearP = new List<double>();
            YearP = Demography.Tools.CopyListDouble(m_Demog.CensusData.Year, index);
            List<string> YearS = new List<string>();
            YearS = yearsToStrings(YearP);
            if (rbCensusTotal.Checked) {
                List<double> TotalN = new List<double>();
                TotalN = Demography.Tools.CopyListDouble(m_Demog.CensusData.NTotal, index);
                if (rbCensusLineGraph.Checked) {
                    PMxChart.DoPlot(chartCensus, m_Project.StringLibrary.LookupValueFromKey("Total N"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Population Size"), 0, YearP, TotalN);
                } else {
                    PMxChart.DoPlotBarTextLabels(chartCensus, m_Project.StringLibrary.LookupValueFromKey("Total N"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Population Size"), YearS, TotalN);
                }
            } else if (rbCensusBySex.Checked) {
                List<List<double>> Raw = new List<List<double>>();
                Raw.Add(m_Demog.CensusData.NMale);
                Raw.Add(m_Demog.CensusData.NFemale);
                Raw.Add(m_Demog.CensusData.NUnk);
                List<List<double>> data = new List<List<double>>();
                List<double> temp = new List<double>();
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NMale, index);
                data.Add(temp);
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NFemale, index);
                data.Add(temp);
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NUnk, index);
                data.Add(temp);
                List<string> Labels = new List<string>();
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Males"));
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Females"));
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Sex ?"));
                if (rbCensusLineGraph.Checked) {
                    PMxChart.DoPlot(chartCensus, m_Project.StringLibrary.LookupValueFromKey("By Sex"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Number"), 0, PMxChart.ListMax(data), YearP, data, Labels);
                } else {
                    PMxChart.DoPlotBarTextLabels(chartCensus, m_Project.StringLibrary.LookupValueFromKey("By Sex"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Number"), PMxChart.ListMin(data), PMxChart.ListMax(data), YearS, data, Labels);
                }
            } else {
                List<List<double>> Raw = new List<List<double>>();
                Raw.Add(m_Demog.CensusData.NWild);
                Raw.Add(m_Demog.CensusData.NCaptive);
                Raw.Add(m_Demog.CensusData.NOriginUnk);
                List<List<double>> data = new List<List<double>>();
                List<double> temp = new List<double>();
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NWild, index);
                data.Add(temp);
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NCaptive, index);
                data.Add(temp);
                temp = Demography.Tools.CopyListDouble(m_Demog.CensusData.NOriginUnk, index);
                data.Add(temp);
                List<string> Labels = new List<string>();
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Wild Caught"));
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Captive Born"));
                Labels.Add(m_Project.StringLibrary.LookupValueFromKey("Origin ?"));
                if (rbCensusLineGraph.Checked) {
                    // The origin line chart takes its minimum from the full series in Raw. The
                    // other charts use only the trimmed data.
                    PMxChart.DoPlot(chartCensus, m_Project.StringLibrary.LookupValueFromKey("By Origin"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Number"), PMxChart.ListMin(Raw), PMxChart.ListMax(Raw), YearP, data, Labels);
                } else {
                    PMxChart.DoPlotBarTextLabels(chartCensus, m_Project.StringLibrary.LookupValueFromKey("By Origin"), m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("Number"), PMxChart.ListMin(data), PMxChart.ListMax(data), YearS, data, Labels);
                }
            }
        }

        /// <summary>
        /// Labels only about every quarter of the span so bar labels do not crowd. The step is
        /// (last year − first year) / 4, truncated and at least 1, and it is applied to list
        /// positions. For example, years 1990 to 2010 give a step of 5, which labels 1990, 1995,
        /// 2000, 2005 and 2010. All other labels stay empty.
        /// </summary>
        private List<string> yearsToStrings(List<double> years) {
            List<string> temp = new List<string>();
            int delta = (int)((years[years.Count - 1] - years[0]) / 4);
            if (delta <= 0) {
                delta = 1;
            }
            foreach (double year in years) {
                temp.Add("");
            }
            for (int i = 0; i < years.Count; i += delta) {
                temp[i] = years[i].ToString();
            }
            return temp;
        }

        /// <summary>
        /// A YrStart of 0 picks the first year where NTotal has data and writes that year into the
        /// text box. For any other value the argument is ignored and the year is read from the text
        /// box instead. A year that is not in the list gives -1 from IndexOf, which is returned as
        /// is. A parse failure falls back to index 0 and resets the box to the earliest year.
        /// </summary>
        private int getIndex(int YrStart) {
            int i;
            if (YrStart == 0) {
                i = m_Demog.CensusData.FindFirstYear(m_Demog.CensusData.NTotal); 
                txtCensusYearStartPlot.Text = m_Demog.CensusData.Year[i].ToString();
            } else {
                try {
                    YrStart = System.Convert.ToInt32(Demography.Tools.isdouble(txtCensusYearStartPlot.Text));
                    i = m_Demog.CensusData.Year.IndexOf(System.Convert.ToDouble(YrStart));
                } catch {
                    i = 0;
                    txtCensusYearStartPlot.Text = m_Demog.CensusData.Year[0].ToString();
                }
            }
            return i;
        }
        #endregion
	}
}
