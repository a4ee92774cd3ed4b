using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;
using Demography;
using PMxCoreData;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set when a change makes the last stochastic run stale, cleared by a new run.
        /// </summary>
        private bool isStochasticOutdated;

        #region Projection tables and charts
        /// <summary>
        /// One row per projection step: the time in age-class units, N, births and the number in
        /// each age class (or stage).
        /// </summary>
        private void WriteProjectionsToGrid(C1FlexGrid fg, List<AProjection> projections)
        {
            int nClasses = projections.Count > 0 ? projections[0].Alive.Count : 0;
            fg.Rows.Count = projections.Count + 1;
            fg.Rows.Fixed = 1;
            fg.Cols.Count = 3 + nClasses;
            fg.Cols.Fixed = 1;

            fg[0, 0] = m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString());
            fg[0, 1] = "N";
            fg[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Births");
            bool isStages = m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages;
            for (int c = 0; c < nClasses; c++)
            {
                // Stage models label the classes by stage, life tables by the age the class starts at.
                if (isStages)
                {
                    if (m_Demog.StageStructure.StageDescriptions != null && c < m_Demog.StageStructure.StageDescriptions.Count)
                        fg[0, c + 3] = m_Demog.StageStructure.StageDescriptions[c];
                    else
                        fg[0, c + 3] = m_Project.StringLibrary.LookupValueFromKey("Stage") + " " + (c + 1).ToString();
                }
                else
                    fg[0, c + 3] = m_Project.StringLibrary.LookupValueFromKey("Age") + " " + ((AgeClassType)m_Demog.AgeStructure).DisplayAgeClassAs[c].ToString("0");
            }

            for (int r = 0; r < projections.Count; r++)
            {
                AProjection p = projections[r];
                fg[r + 1, 0] = p.t.ToString();
                fg[r + 1, 1] = p.NTotal.ToString("0.0");
                fg[r + 1, 2] = p.Births.ToString("0.0");
                for (int c = 0; c < nClasses && c < p.Alive.Count; c++)
                    fg[r + 1, c + 3] = p.Alive[c].ToString("0.0");
            }
            fg.AutoSizeCols();
            for (int c = 0; c < fg.Cols.Count; c++)
            {
                fg.Cols[c].TextAlign = TextAlignEnum.CenterCenter;
                fg.Cols[c].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
        }

        /// <summary>
        /// Plots N over time for a deterministic projection, with the projection from the stable
        /// structure as a second line when one is passed.
        /// </summary>
        private void plotProjections(C1Chart chart, List<AProjection> projection, List<AProjection> stable, string title)
        {
            if (projection == null || projection.Count == 0) return;
            List<double> xData = new List<double>();
            List<double> nData = new List<double>();
            foreach (AProjection p in projection)
            {
                xData.Add(p.t);
                nData.Add(p.NTotal);
            }
            List<List<double>> yData = new List<List<double>>();
            yData.Add(nData);
            List<string> labels = null;
            if (stable != null && stable.Count >= projection.Count)
            {
                List<double> stableData = new List<double>();
                for (int i = 0; i < projection.Count; i++)
                    stableData.Add(stable[i].NTotal);
                yData.Add(stableData);
                labels = new List<string>();
                labels.Add(m_Project.StringLibrary.LookupValueFromKey("Current Structure"));
                labels.Add(m_Project.StringLibrary.LookupValueFromKey("Stable Structure"));
            }
            double yMax = PMxChart.ListMax(yData);
            if (yMax <= 0) yMax = 1;
            PMxChart.DoPlot(chart, title, m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()), "N",
                0, yMax * 1.05, xData, yData, labels);
        }

        /// <summary>
        /// Plots the mean of the stochastic runs between its confidence limits, with the
        /// deterministic totals for comparison. The title is the "Stochastic Projections" string,
        /// which is what gives the series their CI, mean and deterministic line styles.
        /// </summary>
        private void plotMeanCIStochasticProjections(C1Chart chart, List<int> upperCI, List<double> mean, List<int> lowerCI, List<double> deterministic)
        {
            int n = Math.Min(Math.Min(upperCI.Count, mean.Count), lowerCI.Count);
            if (n == 0) return;
            List<double> xData = new List<double>();
            List<double> upper = new List<double>();
            List<double> lower = new List<double>();
            List<double> means = new List<double>();
            for (int i = 0; i < n; i++)
            {
                xData.Add(i * m_Demog.DemoAssumptions.UDACDuration);
                upper.Add(upperCI[i]);
                means.Add(mean[i]);
                lower.Add(lowerCI[i]);
            }
            List<List<double>> yData = new List<List<double>> { upper, means, lower };
            List<string> labels = new List<string> {
                m_Project.StringLibrary.LookupValueFromKey("Upper CI"),
                m_Project.StringLibrary.LookupValueFromKey("Mean"),
                m_Project.StringLibrary.LookupValueFromKey("Lower CI") };
            if (deterministic != null && deterministic.Count >= n)
            {
                yData.Add(deterministic.GetRange(0, n));
                labels.Add(m_Project.StringLibrary.LookupValueFromKey("Deterministic"));
            }
            double yMax = PMxChart.ListMax(yData);
            if (yMax <= 0) yMax = 1;
            PMxChart.DoPlot(chart, PMxWarning.StringLibrary.LookupValueFromKey("Stochastic Projections"),
                m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()), "N",
                0, yMax * 1.05, xData, yData, labels);
        }
        #endregion

        #region Stochastic runs
        /// <summary>
        /// Runs the stochastic projections for the current model and redraws the projection and
        /// overview tabs with their results. With showPlot the runs are also animated in their own
        /// window.
        /// </summary>
        private void RunAndPlotStochasticProjections(bool showPlot)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                m_Demog.RunStochasticProjections();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Stochastic Projections") + ": " + ex.Message).DisplayMessage();
                return;
            }
            isStochasticOutdated = false;
            if (projectTab >= 0)
                UpdateProjectionsTab();
            if (overviewTab >= 0)
                SetTabOverview();
            StochasticUpToDate();
            Cursor.Current = Cursors.Default;
            // The plot window shows itself when it is built.
            if (showPlot)
                new frmPlotStochasticProjections(m_Project);
        }

        /// <summary>
        /// Marks the last stochastic run as no longer matching the model. The status label asks
        /// for a new run, which a click on it starts.
        /// </summary>
        private void StochasticOutdated()
        {
            if (m_Demog.HasStochasticRun)
                isStochasticOutdated = true;
            StochasticUpToDate();
        }

        /// <summary>
        /// Shows in the status label whether the stochastic results are current, stale or not run.
        /// </summary>
        private void StochasticUpToDate()
        {
            if (!m_Demog.HasStochasticRun)
            {
                lblStochasticRunsStatus.Text = m_Project.StringLibrary.LookupValueFromKey("Not run (click to run)");
                lblStochasticRunsStatus.ForeColor = SystemColors.ControlText;
            }
            else if (isStochasticOutdated)
            {
                lblStochasticRunsStatus.Text = m_Project.StringLibrary.LookupValueFromKey("Outdated (click to update)");
                lblStochasticRunsStatus.ForeColor = Color.Red;
            }
            else
            {
                lblStochasticRunsStatus.Text = m_Project.StringLibrary.LookupValueFromKey("Up-to-date");
                lblStochasticRunsStatus.ForeColor = SystemColors.ControlText;
            }
        }
        #endregion

        #region Projection tab handlers
        private void btnTotalRunStochastic_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            RunAndPlotStochasticProjections(true);
        }

        /// <summary>
        /// Goes back to the deterministic projections: the stochastic results stop being shown
        /// until the next stochastic run.
        /// </summary>
        private void btnTotalRunDeterministic_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            Cursor.Current = Cursors.WaitCursor;
            m_Demog.HasStochasticRun = false;
            isStochasticOutdated = false;
            m_Demog.UpdateProjections();
            UpdateProjectionsTab();
            if (overviewTab >= 0)
                SetTabOverview();
            StochasticUpToDate();
            Cursor.Current = Cursors.Default;
        }

        private void cboProjections_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetTabProjections sets the index itself and then redraws, so only user choices
            // redraw here.
            if (!IsfrmDemographyInitialized) return;
            UpdateProjectionsTab();
        }

        private void cbTotalProjectWithNoBirths_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings) return;
            // Setting the box from the assumptions raises this event with no change to apply.
            if (cbTotalProjectWithNoBirths.Checked == m_Demog.DemoAssumptions.IsProjectWithNoBirths) return;
            Cursor.Current = Cursors.WaitCursor;
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                m_Demog.DemoAssumptions.IsProjectWithNoBirths = cbTotalProjectWithNoBirths.Checked;
                m_Demog.CreateAgeStructure();
                m_Demog.UpdateProjections();
            }
            else
            {
                m_Demog.AgeStructure.ProjectWithNoBirthsChanged(cbTotalProjectWithNoBirths.Checked);
            }
            IsProjectionsChanged = true;
            m_Demog.WriteDemogSettingstoProjectFile();
            SetAllTabs();
            StochasticOutdated();
            Cursor.Current = Cursors.Default;
        }
        #endregion
    }
}
