/*
 * Fills and handles the add/remove plans tab and the availability tab of the demography form, plus
 * the overview age-distribution panel and its export button. Every button handler first checks
 * `m_Project.edittingPMxStrings`; when it is set and `editPMxBtn` reports that it handled the
 * button, the click does nothing else. Plan handlers change `m_Demog.AddRemovePlans`, call
 * `UpdatePlan`, recompute `IsAddRemoveChanged` and then call `SetAllTabs` to redraw. In
 * `fgAddRemovePlans`, grid row r holds plan r-1, and fixed column numbers tie the grid events to
 * plan fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PMx;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public partial class frmDemography : Form
    {
        /// <summary>
        /// Stage-based models (generic or age-based stages) are drawn with `DrawStageDist`; all
        /// others are drawn with `DrawAgeDist`. The stable checkbox is passed to either method. The
        /// Graphics comes from `CreateGraphics`, so it is disposed here once drawing ends.
        /// </summary>
        private void pnlOverallAgeDist_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = pnlOverviewAgeDist.CreateGraphics();
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                DrawStageDist(g, pnlOverviewAgeDist.Width, pnlOverviewAgeDist.Height, 5, false, cbAgeDistShowStable.Checked);
            }
            else
            {
                DrawAgeDist(g, pnlOverviewAgeDist.Width, pnlOverviewAgeDist.Height, 5, false, cbAgeDistShowStable.Checked);
            }
            g.Dispose();
        }

        /// <summary>
        /// When the form is in string-editing mode and `editPMxBtn` handles the button, no export
        /// takes place; otherwise `fgOverview` goes to `ExportTable`.
        /// </summary>
        private void btnOverviewExport_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button) sender))
                    return;
            ExportTable(this.fgOverview);
        }

        /// <summary>
        /// Rebuilds the plan list grid, the overall added/removed grid and both charts from
        /// `m_Demog`. It returns at once when `addremoveTab` is negative or the model uses stages.
        /// </summary>
        private void SetTabAddRemove()
        {
            if (addremoveTab < 0)
                return;
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                return;
            Demography.AddRemovePlanType add = m_Demog.AddRemovePlans;

            CellStyle ul = fgAgeDist.Styles.Add("underline");
            ul.Font = new Font(this.Font, FontStyle.Underline);
            // With no plans, the charts, the overall grid, its export button and its label are
            // hidden, and the bulk Delete, Disable and Enable buttons are disabled; with one or
            // more plans, all of them come back.
            if (add.Plans.Count == 0)
            {
                chartAddRemoveN.Visible = false;
                chartAddRemovePopSize.Visible = false;
                btnAddRemoveDeleteAll.Enabled = false;
                btnAddRemoveDisableAll.Enabled = false;
                btnAddRemoveEnableALL.Enabled = false;
                fgAddRemoveOverall.Visible = false;
                btnAddRemoveExportOverall.Visible = false;
                label59.Visible = false;
            }
            else
            {
                chartAddRemoveN.Visible = true;
                chartAddRemovePopSize.Visible = true;
                btnAddRemoveDeleteAll.Enabled = true;
                btnAddRemoveDisableAll.Enabled = true;
                btnAddRemoveEnableALL.Enabled = true;
                fgAddRemoveOverall.Visible = true;
                btnAddRemoveExportOverall.Visible = true;
                label59.Visible = true;
            }

            fgAddRemovePlans.Clear();
            // Column layout: 0 Name, 1 Start, 2 Stop, 3 Interval, 4 Affect RP (checkbox), 5 Enable
            // (checkbox), 6 Edit, 7 Delete. The cell handlers below rely on these numbers.
            fgAddRemovePlans.Cols.Count = 8;
            // Row 0 is the header and rows 1 to 6, or one row for each plan when there are more,
            // hold plans. Rows past the plan count are hidden further down.
            fgAddRemovePlans.Rows.Count = Math.Max(7, add.Plans.Count + 1);
            fgAddRemovePlans.Cols.Fixed = 0;
            fgAddRemovePlans.AllowEditing = true;

            // Name, Start, Stop and Interval are read-only. Edit and Delete stay editable so that
            // `BeforeEdit` can attach a cell button to them.
            for(int i=0; i<4; i++)
                fgAddRemovePlans.Cols[i].AllowEditing = false;
            fgAddRemovePlans.Cols[6].AllowEditing = true;
            fgAddRemovePlans.Cols[7].AllowEditing = true;
            int col = 0;
            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Name");
            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Start");
            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Stop");
            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Interval");
            // Setting DataType to bool makes C1FlexGrid draw checkboxes in this column. The header
            // text goes in through Caption instead of cell (0, col).
            fgAddRemovePlans.Cols[col].DataType = typeof(bool);
            fgAddRemovePlans.Cols[col++].Caption = m_Project.StringLibrary.LookupValueFromKey("Affect RP");
            fgAddRemovePlans.Cols[col].DataType = typeof(bool); 
            fgAddRemovePlans.Cols[col++].Caption = m_Project.StringLibrary.LookupValueFromKey("Enable");

            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Edit");
            fgAddRemovePlans[0, col++] = m_Project.StringLibrary.LookupValueFromKey("Delete");




            int row = 1;
            foreach (Demography.AddRemoveType addPlan in add.Plans)
            {
                col = 0;
                fgAddRemovePlans[row, col++] = addPlan.Name;
                fgAddRemovePlans[row, col++] = addPlan.StartTime.ToString();
                fgAddRemovePlans[row, col++] = addPlan.StopTime.ToString();
                fgAddRemovePlans[row, col++] = addPlan.Interval.ToString();
                // Column 4 gets the plan's ApplyToReproPlan flag as a bool, so it shows as a
                // checkbox.
                if (addPlan.ApplyToReproPlan)
                    fgAddRemovePlans[row, col++] = true;
                else
                    fgAddRemovePlans[row, col++] = false;

                fgAddRemovePlans.SetCellStyle(row, 6, ul);
                fgAddRemovePlans[row, 6] = m_Project.StringLibrary.LookupValueFromKey("Edit");
                // Column 5 mirrors `Active`. Any active plan sets `IsAddRemoveChanged`, which
                // matches what `checkIfPlansActive` computes.
                if (addPlan.Active)
                {
                    fgAddRemovePlans[row, 5] = true;
                    IsAddRemoveChanged = true;
                }
                else
                    fgAddRemovePlans[row, 5] = false;
                fgAddRemovePlans.SetCellStyle(row, 7, ul);
                fgAddRemovePlans[row++, 7] = m_Project.StringLibrary.LookupValueFromKey("Delete");
            }
            fgAddRemovePlans.AutoSizeCols();
            for (int i = 0; i < fgAddRemovePlans.Cols.Count; i++)
            {
                fgAddRemovePlans.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fgAddRemovePlans.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            // With 2 plans, rows 1–2 are shown and rows 3–6 are hidden. With 9 plans, rows 1–9 are
            // shown and the hiding loop does not run.
            for (int i = 1; i < add.Plans.Count + 1; i++)
                fgAddRemovePlans.Rows[i].Visible = true;

            for (int i = add.Plans.Count + 1; i < 7; i++)
               fgAddRemovePlans.Rows[i].Visible = false;

            // Overall output
            fgAddRemoveOverall.Clear();
            // One header row plus one row for each time point from 0 to `ProjectNUnits` inclusive.
            // For example, 10 units give 12 rows.
            fgAddRemoveOverall.Rows.Count = m_Demog.DemoAssumptions.ProjectNUnits+2;
            fgAddRemoveOverall.Cols.Count = 4;
            fgAddRemoveOverall[0, 0] = m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString());
            fgAddRemoveOverall[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Males");
            fgAddRemoveOverall[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Females");
            fgAddRemoveOverall[0, 3] = m_Project.StringLibrary.LookupValueFromKey("Cumulative Total");
            row = 1;
            double cum = 0.0;
            // Each row's time is the unit index times `UDACDuration`; for example, a duration of 5
            // gives 0, 5, 10 and so on. The last column is a running total of males plus females.
            // If time 0 has 2.0 males and 3.0 females, and time 5 has 1.0 male and 0.0 females,
            // the column shows 5.0 and then 6.0.
            for (int i = 0; i <= m_Demog.DemoAssumptions.ProjectNUnits; i++)
            {
                int time = i * m_Demog.DemoAssumptions.UDACDuration;
                fgAddRemoveOverall[row, 0] = time.ToString();
                fgAddRemoveOverall[row, 1] = m_Demog.AddRemovePlans.MalesAddedRemoved[i].ToString("0.0");
                fgAddRemoveOverall[row, 2] = m_Demog.AddRemovePlans.FemalesAddedRemoved[i].ToString("0.0");
                cum = cum + m_Demog.AddRemovePlans.MalesAddedRemoved[i] + m_Demog.AddRemovePlans.FemalesAddedRemoved[i];
                fgAddRemoveOverall[row++, 3] = cum.ToString("0.0");
            }
            fgAddRemoveOverall.AutoSizeCols();
            for (int i = 0; i < fgAddRemoveOverall.Cols.Count; i++)
            {
                fgAddRemoveOverall.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
                fgAddRemoveOverall.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
            }

            // These labels are the same time points as the overall grid's rows and serve as the
            // bar chart's categories for `TotalAddedRemoved`.
            List<string> DateLabels = new List<string>();
            for (int i = 0; i < (m_Demog.DemoAssumptions.ProjectNUnits+1); i++)
            {
                int time = i * m_Demog.DemoAssumptions.UDACDuration;
                DateLabels.Add(time.ToString());
            }
            plotProjections(chartAddRemovePopSize, m_Demog.TotalProjection, null, m_Project.StringLibrary.LookupValueFromKey("Projections"));

            PMxChart.DoPlotBarTextLabels(chartAddRemoveN, m_Project.StringLibrary.LookupValueFromKey("Numbers Removed or Added"), m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()), "N", DateLabels, m_Demog.AddRemovePlans.TotalAddedRemoved());
        }

        /// <summary>
        /// Opens the plan dialog on a new `AddRemoveType` bound to `m_Demog`. The active flag is
        /// recomputed and the tabs redrawn whatever the dialog returns.
        /// </summary>
        private void btnAddRemovePlan_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            Demography.AddRemoveType newPlan = new Demography.AddRemoveType(m_Demog);
            frmAddRemovePlan addForm = new frmAddRemovePlan(m_Project, newPlan, m_Demog);
            addForm.ShowDialog();
            checkIfPlansActive();
            SetAllTabs();
        }
        /// <summary>
        /// Sets `IsAddRemoveChanged` to true when at least one plan is active, and to false when
        /// none is active or the list is empty.
        /// </summary>
        private void checkIfPlansActive()
        {
            IsAddRemoveChanged = false;
            foreach (Demography.AddRemoveType addPlan in m_Demog.AddRemovePlans.Plans)
                if (addPlan.Active) IsAddRemoveChanged = true;
        }

        /// <summary>
        /// Activates every plan, then recomputes the flag. With a non-empty list the flag becomes
        /// true; with an empty list it stays false.
        /// </summary>
        private void btnAddRemoveEnableALL_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            foreach (Demography.AddRemoveType addPlan in m_Demog.AddRemovePlans.Plans)
                addPlan.Active = true;
            checkIfPlansActive();
            m_Demog.AddRemovePlans.UpdatePlan();
            SetAllTabs();
        }

        /// <summary>
        /// Deactivates every plan and calls `UpdatePlan`. With no plan active, the flag can be
        /// cleared directly without scanning the list.
        /// </summary>
        private void btnAddRemoveDisableAll_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            foreach (Demography.AddRemoveType addPlan in m_Demog.AddRemovePlans.Plans)
                addPlan.Active = false;
            m_Demog.AddRemovePlans.UpdatePlan();
            IsAddRemoveChanged = false;
            SetAllTabs();
        }

        /// <summary>
        /// Plans are deactivated and `UpdatePlan` runs while they are still in the list; only after
        /// that is the list cleared and the tabs redrawn.
        /// </summary>
        private void btnAddRemoveDeleteAll_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            foreach (Demography.AddRemoveType addPlan in m_Demog.AddRemovePlans.Plans)
                addPlan.Active = false;
            m_Demog.AddRemovePlans.UpdatePlan();
            IsAddRemoveChanged = false;
            m_Demog.AddRemovePlans.Plans.Clear();
            SetAllTabs();
            // Removes the per-cell styles, such as the underline set on the Edit and Delete cells,
            // from every row below the header.
            for (int i = 1; i < fgAddRemovePlans.Rows.Count; i++)
                fgAddRemovePlans.Rows[i].Clear(ClearFlags.Style);
            btnAddRemovePlan.Focus();
        }

        /// <summary>
        /// Raised by the ellipsis button that `BeforeEdit` puts in the Edit and Delete cells. Empty
        /// cells and columns 0–4 are ignored.
        /// </summary>
        private void fgAddRemovePlans_CellButtonClick(object sender, RowColEventArgs e)
        {
            if ((string)fgAddRemovePlans[e.Row, e.Col] == "" || e.Col <= 4) return;
            // Grid row r holds plan r-1, because row 0 is the header.
            Demography.AddRemoveType addPlan = m_Demog.AddRemovePlans.Plans[e.Row - 1];
            // Column 6 opens the plan dialog and redraws on OK, column 5 toggles Active, and
            // column 7 removes the plan. After any of these, the plans are updated, the flag is
            // recomputed and the tabs are redrawn, so after OK on an edit `SetAllTabs` runs twice.
            if (e.Col == 6)
            {
                frmAddRemovePlan addForm = new frmAddRemovePlan(m_Project, addPlan, m_Demog);
                DialogResult r = addForm.ShowDialog();
                if(r == DialogResult.OK)
                    SetAllTabs();
            }
            else if (e.Col == 5)
                addPlan.Active = !addPlan.Active;
            else if (e.Col == 7)
                m_Demog.AddRemovePlans.Plans.RemoveAt(e.Row - 1);
            m_Demog.AddRemovePlans.UpdatePlan();
            checkIfPlansActive();
            SetAllTabs();
        }

        /// <summary>
        /// Handles only the two checkbox columns. The cell already holds the new checked value,
        /// which is copied into the plan.
        /// </summary>
        private void fgAddRemovePlans_CellChecked(object sender, RowColEventArgs e)
        {
            if (e.Col < 4 || e.Col > 5) return;
 
            Demography.AddRemoveType addPlan = m_Demog.AddRemovePlans.Plans[e.Row - 1];
            if (e.Col == 4)
            {
                addPlan.ApplyToReproPlan = (bool)fgAddRemovePlans[e.Row, e.Col];
            }

            if (e.Col == 5)
                addPlan.Active = (bool)fgAddRemovePlans[e.Row, e.Col];
            m_Demog.AddRemovePlans.UpdatePlan();
            checkIfPlansActive();

            SetAllTabs();
        }

        /// <summary>
        /// Blocks editing in columns 0–3. For columns 6 and 7, setting ComboList to "..." makes
        /// C1FlexGrid show a cell button that raises `CellButtonClick`.
        /// </summary>
        private void fgAddRemovePlans_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (e.Col < 4)
            {
                e.Cancel = true;
                return;
            }
            if (e.Col >= 6)
                fgAddRemovePlans.ComboList = "...";
        }

        /// <summary>
        /// In string-editing mode a handled button does nothing; otherwise the overall
        /// added/removed grid is exported.
        /// </summary>
        private void btnAddRemoveExportOverall_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            ExportTable(this.fgAddRemoveOverall);
        }

        /// <summary>
        /// Fills the availability tab: the proportion-removed grid, the removed-per-interval grid,
        /// the keep-size and lambda inputs, and the projection chart. It returns early when
        /// `availTab` is negative or the model uses stages.
        /// </summary>
        private void SetTabAvailability()
        {
            if (availTab < 0)
                return;
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                return;
            Demography.Availability avail = m_Demog.AvailabilityPlan;
            // An active availability plan is flagged by "***" after the tab title.
            if (avail.Active)
                this.tbpAvailability.Text = m_Project.StringLibrary.LookupValueFromKey("Availability") + "***";
            else
                this.tbpAvailability.Text = m_Project.StringLibrary.LookupValueFromKey("Availability");

            CellStyle bold = fgOverview.Styles.Add("bold");
            bold.Font = new Font(this.Font, FontStyle.Bold);
            CellStyle obold = fgOverview.Styles.Add("bold");
            CellStyle normal = fgOverview.Styles.Add("normal");
            CellStyle onormal = fgOverview.Styles.Add("normal");


            label31.Text = m_Project.StringLibrary.LookupValueFromKey("Time Intervals") + " = " + m_Demog.DemoAssumptions.GetUDACInterval();

            C1FlexGrid fg = new C1FlexGrid();
            fg = this.fgAvailableProportion;
            // Until the user sets a lambda, the target follows the current scaled lambda in
            // `OverallStats`.
            if(!m_Demog.AvailabilityPlan.IsUserModifiedLambda)
                m_Demog.AvailabilityPlan.MaintainLambdaAt = m_Demog.OverallStats.Scaled_lambda;
            Demography.Availability availPlan = m_Demog.AvailabilityPlan;

            // One header row and one age column, then male and female proportions to remove, with
            // one row for each age class.
            fg.Rows.Fixed = 1;
            fg.Cols.Fixed = 1;
            fg.Cols.Count = 3;
            fg.Rows.Count = m_Demog.NumberAgeClasses + 1;

            fg[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Age");
            fg[0, 1] = m_Project.StringLibrary.LookupValueFromKey("M");
            fg[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Fem");

            // The loop writes rows up to `AgeDays.Count`, while the grid has `NumberAgeClasses` +
            // 1 rows, so `AgeDays.Count` must not exceed `NumberAgeClasses`. Any non-zero
            // proportion is shown in bold.
            for (int i = 0; i < m_Demog.AgeStructure.AgeDays.Count; i++)
            {
                fg[i + 1, 0] = m_Demog.AgeStructure.DisplayAgeClassAs[i].ToString();
                fg[i + 1, 1] = availPlan.MalesPropRemove[i].ToString("0.00");
                fg[i + 1, 2] = availPlan.FemalesPropRemove[i].ToString("0.00");
                if (availPlan.MalesPropRemove[i] > 0.0)
                    fg.SetCellStyle(i + 1, 1, bold);
                else fg.SetCellStyle(i + 1, 1, normal);
                if (availPlan.FemalesPropRemove[i] > 0.0)
                    fg.SetCellStyle(i + 1, 2, bold);
                else fg.SetCellStyle(i + 1, 2, normal);
            }
            for (int i = 0; i < fg.Cols.Count; i++)
            {
                fg.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fg.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }
            fg.AllowMerging = AllowMergingEnum.Spill;
            fg.Rows[0].AllowMerging = true;
            fg.AutoResize = true;
            fg.AutoSizeCols();


            //// keep pop at size
            rbAvailableKeepPopAtSize.Checked = true;
            txtAvailableKeepPopAtSize.Text = availPlan.KeepPopAtSize.ToString();
            // The target size is split by the male sex ratio. For example, 100 with a ratio of 0.4
            // gives 40 males and 60 females, and the label reads "(40.60)".
            double MPop = availPlan.KeepPopAtSize * m_Demog.AgeStructure.SexRatioMales;
            double FPop = availPlan.KeepPopAtSize * (1.0 - m_Demog.AgeStructure.SexRatioMales);
            lblAvailableNBySex.Text = "(" + MPop.ToString("0") + "." + FPop.ToString("0") + ")";
            txtAvailableMaintainLambdaAt.Text = availPlan.MaintainLambdaAt.ToString("0.000");

            // Three fixed rows: row 0 holds interval names, row 1 holds sex, and row 2 holds
            // totals shaded light blue. Column 0 holds ages.
            fg = fgAvailableRemoved;
            fg.Styles.Add("Shaded").BackColor = System.Drawing.Color.LightBlue;
            fg.Rows[2].Style = fg.Styles["Shaded"];
            fg.Rows.Fixed = 3;
            fg.Cols.Fixed = 1;
            // Each interval takes a male/female column pair after the age column. For example, 5
            // units give 11 columns, and interval i sits in columns 2i+1 and 2i+2.
            fg.Cols.Count = m_Demog.DemoAssumptions.ProjectNUnits * 2 + 1;
            fg.Rows.Count = m_Demog.NumberAgeClasses + 3;

            fg[0, 0] = m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString());
            fg[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Age");
            fg[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Total");

            int col = 1;

            for (int i = 0; i < m_Demog.DemoAssumptions.ProjectNUnits; i++)
            {
                fg[0, col] = m_Project.StringLibrary.LookupValueFromKey("Interval") + " " + i.ToString();
                fg[0, col + 1] = "....";
                fg[1, col] = m_Project.StringLibrary.LookupValueFromKey("Males");
                fg[1, col + 1] = m_Project.StringLibrary.LookupValueFromKey("Females");
                col = col + 2;
            }

            // Age class j is written to row j+3, below the three fixed rows.
            for (int i = 0; i < m_Demog.NumberAgeClasses; i++)
                fg[i + 3, 0] = m_Demog.AgeStructure.DisplayAgeClassAs[i].ToString();

            col = 1;
            // Row 2 gets the total removed per sex for the interval. Age cells show only positive
            // amounts, in bold, and are left blank otherwise.
            for (int i = 0; i < m_Demog.DemoAssumptions.ProjectNUnits; i++)
            {
                List<double> Mremoved = availPlan.MalesRemoved[i];
                List<double> Fremoved = availPlan.FemalesRemoved[i];
                fg[2, col]     = Demography.Tools.SumOf(Mremoved).ToString("0.0");
                fg[2, col + 1] = Demography.Tools.SumOf(Fremoved).ToString("0.0");

                for (int j = 0; j < m_Demog.AgeStructure.AgeDays.Count; j++)
                {
                    if (Mremoved[j] > 0.0)
                    {
                        fg[j + 3, col] = Mremoved[j].ToString("0.0");
                        fg.SetCellStyle(j + 3, col, bold);
                    }
                    else
                        fg[j + 3, col] = "";
                    if (Fremoved[j] > 0.0)
                    {
                        fg[j + 3, col + 1] = Fremoved[j].ToString("0.0");
                        fg.SetCellStyle(j + 3, col + 1, bold);
                    }
                    else
                        fg[j + 3, col + 1] = "";
                }
                col = col + 2;
            }

            for (int i = 0; i < fg.Cols.Count; i++)
            {
                fg.Cols[i].TextAlign = TextAlignEnum.CenterCenter;
                fg.Cols[i].TextAlignFixed = TextAlignEnum.CenterCenter;
            }

            fg.AutoResize = true;
            fg.AutoSizeCols();
            fg.AllowMerging = AllowMergingEnum.Spill;
            fg.Rows[0].AllowMerging = true;

            // The radio buttons follow `SolveForLambda`, which overrides the keep-size choice made
            // above.
            if (availPlan.SolveForLambda)
            {
                rbAvailableKeepPopAtSize.Checked = false;
                rbAvailableMaintainLambdaAt.Checked = true;
            }
            else
            {
                rbAvailableKeepPopAtSize.Checked = true;
                rbAvailableMaintainLambdaAt.Checked = false;
            }

            plotProjections(chartAvailable, m_Demog.TotalProjection, null ,m_Project.StringLibrary.LookupValueFromKey("Total Projections"));
        }
    }
}
