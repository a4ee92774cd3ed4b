/*
 * Controls editing of the age-based stage grids and their model life-table grids on the demography
 * form, with one pair of grids for females and one for males, and the male pair also serving
 * monoecious demographies. Each grid's BeforeEdit handler opens only the rate columns for typing.
 * Clicks on the Risk Qx, Risk Mx, Births, Deaths and BUAPs columns open a detail display instead,
 * and every other cell is refused. The shared ValidateEdit routines check range and survival
 * consistency, show a PMxWarning and cancel bad input. The stage AfterEdit routine then records
 * the change, rebuilds the stages, writes them to disk, recalculates the model and refreshes every
 * tab.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using C1.Win.C1Chart;
using System.ComponentModel;
using Axis = C1.Win.C1Chart.Axis;
using PMxCoreData;
using MathNet.Numerics.Statistics;
using MateRx;

namespace PMx
{
    /// <summary>
    /// Summary description for frmDemography.
    /// </summary>
    public partial class frmDemography : System.Windows.Forms.Form
    {
        #region fgMaleABStages events
        /// <summary>
        /// Row 0 of the stage grid holds a period caption and row 1 the column name, so data rows
        /// start at 2. Only the per-year Px and Mx columns may be typed into.
        /// </summary>
        private void fgMaleABStages_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (fgMaleABStages[0, e.Col] != null && fgMaleABStages[0, e.Col].ToString() == "Per Year")
            {
                // Returning without setting Cancel lets the grid open its editor for this cell.
                if (fgMaleABStages[1, e.Col].ToString() == "Px" || fgMaleABStages[1, e.Col].ToString() == "Mx")
                {
                    return;
                }
            }

            // These summary columns act like buttons: the click opens a breakdown of the clicked
            // cell, and the edit is always cancelled.
            if (fgMaleABStages[1, e.Col].ToString() == "Risk Qx" || fgMaleABStages[1, e.Col].ToString() == "Risk Mx"
                || fgMaleABStages[1, e.Col].ToString() == "Births" || fgMaleABStages[1, e.Col].ToString() == "Deaths"
                || fgMaleABStages[1, e.Col].ToString() == "BUAPs")
            {
                // The breakdown is offered only when neither the stage table nor the model life
                // table was imported. In a monoecious demography the same male grid is fed from
                // the monoecious tables with the hermaphrodite code.
                if(!m_Demog.IsMonoeciousDemography  && !m_Demog.MaleAgeBasedStages.IsImported && !m_Demog.MaleModelLT.IsImported)
                { 
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Male, fgMaleABStages, m_Demog.FrequencyDataTable.MaleFrequencyTable, m_Demog.MaleAgeBasedStages);
                    e.Cancel = true;
                }
                else if (m_Demog.IsMonoeciousDemography && !m_Demog.MonoeciousAgeBasedStages.IsImported && !m_Demog.MonoeciousModelLT.IsImported)
                {
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Hermaphrodite, fgMaleABStages, m_Demog.FrequencyDataTable.MonoeciousFrequencyTable, m_Demog.MonoeciousAgeBasedStages);
                    e.Cancel = true;
                }
                else
                {
                    // If either table was imported, the click is swallowed with no display.
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                // Every other column in the stage grid is read-only.
                e.Cancel = true;
            }
        }

        private void fgMaleABStages_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // The male and female grids share one validation routine, so both follow the same
            // rules.
            fgABStages_ValidateEdit(e, fgMaleABStages);
        }

        private void fgMaleABStages_AfterEdit(object sender, RowColEventArgs e)
        {
            // The male grid writes into the monoecious stages and life table when the demography
            // is monoecious, and into the male ones otherwise.
            if (m_Demog.IsMonoeciousDemography)
            {
                fgABStages_AfterEdit(e, fgMaleABStages, m_Demog.MonoeciousAgeBasedStages, m_Demog.MonoeciousModelLT);
            }
            else
            {
                fgABStages_AfterEdit(e, fgMaleABStages, m_Demog.MaleAgeBasedStages, m_Demog.MaleModelLT);
            }
        }

        /// <summary>
        /// Works like the male handler but has no monoecious branch, because the female grid is
        /// always backed by the female tables.
        /// </summary>
        private void fgFemaleABStages_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (fgFemaleABStages[0, e.Col] != null && fgFemaleABStages[0, e.Col].ToString() == "Per Year")
            {
                if (fgFemaleABStages[1, e.Col].ToString() == "Px" || fgFemaleABStages[1, e.Col].ToString() == "Mx")
                {
                    return;
                }
            }

            if (fgFemaleABStages[1, e.Col].ToString() == "Risk Qx" || fgFemaleABStages[1, e.Col].ToString() == "Risk Mx"
                || fgFemaleABStages[1, e.Col].ToString() == "Births" || fgFemaleABStages[1, e.Col].ToString() == "Deaths"
                || fgFemaleABStages[1, e.Col].ToString() == "BUAPs")
            {
                // The breakdown is shown only if neither the female stage table nor the female
                // model life table was imported; otherwise the click is simply cancelled.
                if (!m_Demog.FemaleAgeBasedStages.IsImported && !m_Demog.FemaleModelLT.IsImported)
                {
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Female, fgFemaleABStages, m_Demog.FrequencyDataTable.FemaleFrequencyTable, m_Demog.FemaleAgeBasedStages);
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }

            }
            else
            {
                e.Cancel = true;
            }
        }

        private void fgFemaleABStages_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            fgABStages_ValidateEdit(e, fgFemaleABStages);
        }

        private void fgFemaleABStages_AfterEdit(object sender, RowColEventArgs e)
        {
            fgABStages_AfterEdit(e, fgFemaleABStages, m_Demog.FemaleAgeBasedStages, m_Demog.FemaleModelLT);
        }

        /// <summary>
        /// Reads the pending text from fg.Editor, since the cell still holds the old value at this
        /// point. Any rejection both sets e.Cancel and calls FinishEditing(true) to discard the
        /// typed text.
        /// </summary>
        private void fgABStages_ValidateEdit(ValidateEditEventArgs e, C1.Win.C1FlexGrid.C1FlexGrid fg)
        {

            PMxWarning warning = new PMxWarning();

            if (fg[1, e.Col].ToString() == "Px" && IsNumeric(fg.Editor.Text) && System.Convert.ToDouble(fg.Editor.Text) >= 0 && System.Convert.ToDouble(fg.Editor.Text) <= 1 && !(e.Row == 2 && System.Convert.ToDouble(fg.Editor.Text) <= 0))
            {
                // Values at or below 1e-10 count as zero, so comparisons are not thrown off by
                // rounding.
                if (System.Convert.ToDouble(fg.Editor.Text) > 0.0000000001 )
                {
                    // Scans the earlier stages, rows 2 to e.Row-1. For example, with Px of 0.8 in
                    // row 2 and 0 in row 3, typing 0.5 into row 4 is refused, because no one
                    // survives past row 3.
                    for (int i = 2; i < e.Row; i++)
                    {
                        if (System.Convert.ToDouble(fg[i, e.Col].ToString()) < 0.0000000001 )
                        {
                            warning.Message = "Px cannot be > 0.0 because the Px for at least one preceeding stage is 0.0 (no individuals survive to this stage).";
                            warning.DisplayMessage();
                            e.Cancel = true;
                            fg.FinishEditing(true);
                            return;
                        }
                    }
                }
                else
                {
                    // A zero Px is allowed only after confirmation. Choosing Cancel in the dialog
                    // rejects it, and any other answer lets the zero be committed.
                    string type = "Warning";
                    string message = "Setting Px to 0.0 will automatically change the Px of all proceeding stages to 0.0, because no individuals will survive this stage.";
                    warning = new PMxWarning(type, message, true, false);

                    if (warning.DisplayMessageReturnDialogResult() == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        fg.FinishEditing(true);
                        return;
                    }
                }
            }
            else if (fg[1, e.Col].ToString() == "Mx" && IsNumeric(fg.Editor.Text) && e.Row != 2 && System.Convert.ToDouble(fg.Editor.Text) > 0.0000000001)
            {
                // Positive Mx on a later stage: finds the first column whose row-1 caption is Lx
                // and checks Lx in the edited row. The break stops the scan after that first Lx
                // column whether or not it rejects.
                for (int j = 0; j < fg.Cols.Count; j++)
                {
                    if (fg[1, j].ToString() == "Lx")
                    {
                        // With Lx at or near zero, no individuals reach this stage, so a positive
                        // Mx is refused.
                        if (System.Convert.ToDouble(fg[e.Row, j].ToString()) < 0.0000000001)
                        {
                            warning.Message = "Mx cannot be > 0.0 because Lx = 0.0 (no individuals survive to this stage).";
                            warning.DisplayMessage();
                            e.Cancel = true;
                            fg.FinishEditing(true);
                            return;
                        }
                        break;
                    }
                }
            }
            else if (!(IsNumeric(fg.Editor.Text)) || ((((fg[1, e.Col].ToString() == "Px") && (System.Convert.ToDouble(fg.Editor.Text) < 0))) || ((fg[1, e.Col].ToString() == "Px") && (System.Convert.ToDouble(fg.Editor.Text) > 1))) || ((fg[1, e.Col].ToString() == "Px") && (e.Row == 2) && (System.Convert.ToDouble(fg.Editor.Text) <= 0)) || (((fg[1, e.Col].ToString() == "Mx") && (System.Convert.ToDouble(fg.Editor.Text) < 0))) || ((fg[1, e.Col].ToString() == "Mx") && (e.Row == 2) && (System.Convert.ToDouble(fg.Editor.Text) > 0)))
            {
                // This branch catches non-numeric text, Px outside [0,1], Px of 0 or less on the
                // first stage, negative Mx and positive Mx on the first stage. A zero Mx on a
                // later stage matches none of these and is accepted.
                if (fg[1, e.Col].ToString() == "Px")
                {
                    warning.Message = "Please enter a valid number between 0.0 and 1.0.  Px of first stage must be > 0.0.";
                }
                else if (fg[1, e.Col].ToString() == "Mx")
                {
                    warning.Message = "Please enter a valid number between 0.0 and 1.0.  Mx of first stage must be 0.0.";
                }
                warning.DisplayMessage();
                e.Cancel = true;
                fg.FinishEditing(true);
            }
        }

        /// <summary>
        /// Runs after the grid has committed the value, so the new number is read back from the
        /// cell. e.Row-2 converts the grid row to the stage index, because stage data starts at row
        /// 2.
        /// </summary>
        private void fgABStages_AfterEdit(RowColEventArgs e, C1.Win.C1FlexGrid.C1FlexGrid fg, Demography.AgeBasedStageContainer stages, Demography.LifeTableType model)
        {
            // The wait cursor covers the full recalculation chain. It is put back at the end only
            // when the chain finishes.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                double value = System.Convert.ToDouble(fg[e.Row, e.Col]);

                // Defaults to Px. BeforeEdit lets only the Px and Mx columns reach this point, so
                // one of the two branches below normally overwrites it.
                Demography.DemoEnums.VariableModified modified = Demography.DemoEnums.VariableModified.Px;

                if (fg[1, e.Col].ToString() == "Px")
                {
                    // The change is recorded with the stage's current value before UpdateField
                    // overwrites it, so the old value is still there to be captured.
                    stages.AgeBasedStages[e.Row-2].RecordChange(Demography.DemoEnums.VariableModified.Px, stages.AgeBasedStages[e.Row-2].SurvivalPerProjectionInterval, value);
                    stages.AgeBasedStages[e.Row-2].UpdateField("SurvivalPerProjectionInterval", value);
                    modified = Demography.DemoEnums.VariableModified.Px;
                }
                else if (fg[1, e.Col].ToString() == "Mx")
                {
                    stages.AgeBasedStages[e.Row-2].RecordChange(Demography.DemoEnums.VariableModified.Mx, stages.AgeBasedStages[e.Row-2].MxPerProjectionInterval, value);
                    stages.AgeBasedStages[e.Row-2].UpdateField("MxPerProjectionInterval", value);
                    modified = Demography.DemoEnums.VariableModified.Mx;
                }

                // Order matters: the stages are rebuilt from the edited index first, then saved to
                // the working folder, then the model rates are recomputed from them. After that
                // the tabs are refreshed from the new results.
                stages.UpdateAgeBasedStagesAfterEdit(e.Row-2, modified);
                stages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);

                //Recalculate all model rates, etc.
                m_Demog.UpdateAfterStageTableChange();

                //Update all tabs that may show affected tables
                this.SetAllTabs();
                // Refreshes the age-based stage tab's labels for this sex's model and stages after
                // the general tab refresh.
                this.SetTabAndTableLabelsForAgeBasedStageTab(model, stages);

                // Any edit to a stage rate makes earlier stochastic results stale.
                StochasticOutdated();

            }// try
            catch
            {
                // Any failure in the steps above is raised as this single exception, with the key
                // string as its message.
                throw new Exception("Demography.AgeBasedStageEditsFailed");
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion

        #region fgMaleABStagesModel events
        /// <summary>
        /// The model grid has a single caption row (row 0) and data from row 1. Its Px, Qx and Mx
        /// columns are opened for editing.
        /// </summary>
        private void fgMaleABStagesModel_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (((fgMaleABStagesModel[0, e.Col].ToString() == "Px") || (fgMaleABStagesModel[0, e.Col].ToString() == "Qx") || (fgMaleABStagesModel[0, e.Col].ToString() == "Mx")))
            {
                return;
            }

            if(fgMaleABStagesModel[0, e.Col].ToString() == "Risk Qx" || fgMaleABStagesModel[0, e.Col].ToString() == "Risk Mx" 
                || fgMaleABStagesModel[0, e.Col].ToString() == "Births" || fgMaleABStagesModel[0, e.Col].ToString() == "Deaths" 
                || fgMaleABStagesModel[0, e.Col].ToString() == "BUAPs")
            {
                // Unlike the stage grid, only the model life table's import flag is checked here.
                // An imported stage table is instead caught during validation.
                if (!m_Demog.IsMonoeciousDemography && !m_Demog.MaleModelLT.IsImported)
                {
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Male, fgMaleABStagesModel, m_Demog.FrequencyDataTable.MaleFrequencyTable, null);
                    e.Cancel = true;
                }
                else if (m_Demog.IsMonoeciousDemography && !m_Demog.MonoeciousModelLT.IsImported)
                {
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Hermaphrodite, fgMaleABStagesModel, m_Demog.FrequencyDataTable.MonoeciousFrequencyTable, null);
                    e.Cancel = true;
                }
                else
                {
                    // With an imported model life table, summary-column clicks do nothing.
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                // All other model-grid columns are read-only.
                e.Cancel = true;
            }
        }

        private void fgMaleABStagesModel_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Validation needs the matching stage container so it can refuse model edits when
            // those stages were imported.
            if (m_Demog.IsMonoeciousDemography)
            {
                fgABStagesModel_ValidateEdit(e, fgMaleABStagesModel, m_Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                fgABStagesModel_ValidateEdit(e, fgMaleABStagesModel, m_Demog.MaleAgeBasedStages);
            }
        }

        private void fgMaleABStagesModel_AfterEdit(object sender, RowColEventArgs e)
        {
            if (m_Demog.IsMonoeciousDemography)
            {
                // Both the model grid and the stage grid are passed on, together with the matching
                // life table and stages: monoecious ones for a monoecious demography, male ones
                // otherwise.
                fgABStagesModel_AfterEdit(e, fgMaleABStagesModel, fgMaleABStages, m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                fgABStagesModel_AfterEdit(e, fgMaleABStagesModel, fgMaleABStages, m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
            }

        }

        /// <summary>
        /// Works like the male model handler, always using the female tables.
        /// </summary>
        private void fgFemaleABStagesModel_BeforeEdit(object sender, RowColEventArgs e)
        {
            if (((fgFemaleABStagesModel[0, e.Col].ToString() == "Px") || (fgFemaleABStagesModel[0, e.Col].ToString() == "Qx") || (fgFemaleABStagesModel[0, e.Col].ToString() == "Mx")))
            {
                return;
            }

            if (fgFemaleABStagesModel[0, e.Col].ToString() == "Risk Qx" || fgFemaleABStagesModel[0, e.Col].ToString() == "Risk Mx"
                || fgFemaleABStagesModel[0, e.Col].ToString() == "Births" || fgFemaleABStagesModel[0, e.Col].ToString() == "Deaths"
                || fgFemaleABStagesModel[0, e.Col].ToString() == "BUAPs")
            {
                if (!m_Demog.FemaleModelLT.IsImported)
                {
                    // A null stage container is passed because the model grid shows life-table
                    // rows, not stages.
                    fgABStagesDisplay(e.Col, e.Row, SexCode.Female, fgFemaleABStagesModel, m_Demog.FrequencyDataTable.FemaleFrequencyTable, null);
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void fgFemaleABStagesModel_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Female model edits are validated against the female stage container.
            fgABStagesModel_ValidateEdit(e, fgFemaleABStagesModel, m_Demog.FemaleAgeBasedStages);
        }

        private void fgFemaleABStagesModel_AfterEdit(object sender, RowColEventArgs e)
        {
            // The female stage grid is passed alongside the model grid, with the female life table
            // and stages.
            fgABStagesModel_AfterEdit(e, fgFemaleABStagesModel, fgFemaleABStages, m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
        }

        /// <summary>
        /// Follows the same pattern as the stage-grid validator, but data rows start at 1 and there
        /// is an extra Qx column. The Px and Qx paths run only when the stage table is not
        /// imported.
        /// </summary>
        private void fgABStagesModel_ValidateEdit(ValidateEditEventArgs e, C1.Win.C1FlexGrid.C1FlexGrid fg, Demography.AgeBasedStageContainer stages)
        {
            PMxWarning warning = new PMxWarning();

            // First age class is row 1. Px must be numeric, within [0,1], and above zero there.
            if (fg[0, e.Col].ToString() == "Px" && !stages.IsImported && IsNumeric(fg.Editor.Text) && System.Convert.ToDouble(fg.Editor.Text) >= 0 && System.Convert.ToDouble(fg.Editor.Text) <= 1 && !(e.Row == 1 && System.Convert.ToDouble(fg.Editor.Text) <= 0))
            {
                if (System.Convert.ToDouble(fg.Editor.Text) > 0.0000000001 )
                {
                    // Checks every earlier age class, rows 1 to e.Row-1, for a Px at or near zero.
                    for (int i = 1; i < e.Row; i++)
                    {
                        if (System.Convert.ToDouble(fg[i, e.Col].ToString()) < 0.0000000001 )
                        {
                            warning.Message = "Px cannot be > 0.0 because the Px for at least one preceeding age class is 0.0 (no individuals survive to this age class).";
                            warning.DisplayMessage();
                            e.Cancel = true;
                            fg.FinishEditing(true);
                            return;
                        }
                    }
                }
                else
                {
                    // A zero Px needs confirmation. Cancel rejects it, and any other answer keeps
                    // it.
                    string type = "Warning";
                    string message = "Setting Px to 0.0 will automatically change the Px of all proceeding age classes to 0.0, because no individuals will survive this age class.";
                    warning = new PMxWarning(type, message, true, false);

                    if (warning.DisplayMessageReturnDialogResult() == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        fg.FinishEditing(true);
                        return;
                    }
                }
            }
            else if (fg[0, e.Col].ToString() == "Qx" && !stages.IsImported && IsNumeric(fg.Editor.Text) && System.Convert.ToDouble(fg.Editor.Text) >= 0 && System.Convert.ToDouble(fg.Editor.Text) <= 1)
            {
                // Qx is the mirror of Px: a value below 1 (within 1e-10) is refused if any earlier
                // Qx is effectively 1. For example, with Qx of 0.2 and 1.0 in rows 1 and 2, typing
                // 0.4 into row 3 is refused.
                if (System.Convert.ToDouble(fg.Editor.Text) < 0.9999999999)
                {
                    for (int i = 1; i < e.Row; i++)
                    {
                        if (System.Convert.ToDouble(fg[i, e.Col].ToString()) > 0.9999999999)
                        {
                            warning.Message = "Qx cannot be < 1.0 because the Qx for at least one preceeding age class is 1.0 (no individuals survive to this age class).";
                            warning.DisplayMessage();
                            e.Cancel = true;
                            fg.FinishEditing(true);
                            return;
                        }
                    }
                }
                else
                {
                    // A Qx of 1 needs confirmation in the same way a zero Px does.
                    string type = "Warning";
                    string message = "Setting Qx to 1.0 will automatically change the Qx of all proceeding age classes to 1.0, because no individuals will survive this age class.";
                    warning = new PMxWarning(type, message, true, false);

                    if (warning.DisplayMessageReturnDialogResult() == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        fg.FinishEditing(true);
                        return;
                    }
                }
            }
            else
            {
                // Other columns, and Px or Qx values not handled above, get this range check. Px
                // and Qx must lie in [0,1], with Px above 0 and Qx below 1 in the first class. Mx
                // must be at least 0, and 0 in the first class.
                if (!(IsNumeric(fg.Editor.Text)) || ((((fg[0, e.Col].ToString() == "Px") && (System.Convert.ToDouble(fg.Editor.Text) < 0))) || ((fg[0, e.Col].ToString() == "Px") && (System.Convert.ToDouble(fg.Editor.Text) > 1))) || ((fg[0, e.Col].ToString() == "Px") && (e.Row == 1) && (System.Convert.ToDouble(fg.Editor.Text) <= 0)) || (((fg[0, e.Col].ToString() == "Mx") && (System.Convert.ToDouble(fg.Editor.Text) < 0))) || ((fg[0, e.Col].ToString() == "Mx") && (e.Row == 1) && (System.Convert.ToDouble(fg.Editor.Text) > 0)) || ((fg[0, e.Col].ToString() == "Qx") && (System.Convert.ToDouble(fg.Editor.Text) < 0)) || ((fg[0, e.Col].ToString() == "Qx") && (System.Convert.ToDouble(fg.Editor.Text) > 1)))
                {
                    // The message is picked by case. First-class Px of 0 or less and first-class
                    // Qx of 1 or more have their own text, and every other failure, non-numeric
                    // input included, gets the third message.
                    if (fg[0, e.Col].ToString() == "Px" && e.Row == 1 && IsNumeric(fg.Editor.Text) && System.Convert.ToDouble(fg.Editor.Text) <= 0)
                    {
                        warning.Message = "Please enter a valid number between 0.0 and 1.0.  Px of first age class must be > 0.0.";
                    }
                    else if (fg[0, e.Col].ToString() == "Qx" && e.Row == 1 && IsNumeric(fg.Editor.Text) && System.Convert.ToDouble(fg.Editor.Text) >= 1)
                    {
                        warning.Message = "Please enter a valid number between 0.0 and 1.0.  Qx of first age class must be < 1.0.";
                    }
                    else
                    {
                        warning.Message = "Please enter a valid number between 0.0 and 1.0.  Mx of first stage must be 0.0.";
                    }
                    warning.DisplayMessage();
                    e.Cancel = true;
                    fg.FinishEditing(true);
                }

                // Prevent Model editing when stages are imported
                if (stages.IsImported) 
                {
                    // Reached on every model edit while the stage table is imported, because the
                    // Px and Qx paths require it not to be. This can show a second message after
                    // the range-check one, and the edit is cancelled either way.
                    warning.Message = "Model Table can't be edited if Age-Based Stage Table is imported; edits can't be applied.";
                    warning.DisplayMessage();
                    e.Cancel = true;
                    fg.FinishEditing(true);
                }
            }
        }
        #endregion
    }
}
