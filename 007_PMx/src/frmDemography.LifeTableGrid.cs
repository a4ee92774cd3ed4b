/*
 * Renders a demographic life table into a FlexGrid and lets the user edit and smooth the male and
 * female model tables shown in those grids. WriteLifeTableToGrid builds the header row and the
 * data rows together. Both sides advance the same column counter, so the set of columns depends on
 * the stage type, the detail level, the edition and the birth flow type. The edit handlers find
 * editable columns by matching the header text. An accepted edit is recorded as a change, written
 * into the model table, and then passed on to the demography and the dependent displays. The
 * smooth buttons change a table and call WriteLifeTableToGrid again, which also refreshes the
 * modified-data labels and the smoothing counts.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using PMxCoreData;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        //-------------------------------

        private void WriteLifeTableToGrid(C1.Win.C1FlexGrid.C1FlexGrid fg, Demography.LifeTableType lt)
        {

            lt.GetLifeTableDurationType();
            Demography.DemoEnums.LifeTableDuration ltDur = lt.LTDuration;

            // Row 0 holds the headers and column 0 holds the age labels, so data cell (r, c)
            // belongs to age class r - 1; every row index below uses that offset.
            fg.Rows.Fixed = 1;
            fg.Cols.Fixed = 1;
            //Now let's find columns to display
            if (m_Demog.IsAgeBasedStages)
            {
                //Then there should be no Vx.  Only %Vstage column per other demographic summaries
                if (m_Demog.DemoAssumptions.IsDetailedOutput)
                {
                    // At each detail level, age-based stages get one column fewer than the other
                    // branch because Vx is left out for them; detailed output adds room for BUAPs
                    // and the three Lx standard error and CI columns.
                    fg.Cols.Count = 17;
                }
                else
                {
                    fg.Cols.Count = 14;
                }
            }
            else
            {
                if (m_Demog.DemoAssumptions.IsDetailedOutput)
                {
                    fg.Cols.Count = 18;
                }
                else
                {
                    fg.Cols.Count = 15;
                }
            }

            int i;
            // j walks the header row from left to right. Each optional header must be written
            // under the same condition as its cell in the row loop, because both loops advance j
            // in the same order and a mismatch would put values under the wrong headers.
            int j = 0;
            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Age") + " (" +
                m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            // Px, Qx and Mx are written as literal, unlocalized text. The edit handlers compare
            // header text with exactly these strings, so changing them would make those columns
            // read-only.
            fg[0, j++] = "Px";
            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Mid") + " Px";

            fg[0, j++] = "Qx";

            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Qx";

            fg[0, j++] = "Lx";

            // The Lx standard error and CI columns follow Lx for pulse birth flow and follow
            // Mid Lx for continuous, so the header order and the row order below must change
            // together.
            if (PMxProject.PMxCustoms != "Lite" && m_Demog.DemoAssumptions.IsDetailedOutput
                && m_Demog.DemoAssumptions.BirthFlowType
                == Demography.DemoEnums.BirthFlowType.Pulse)
            {
                fg[0, j++] = "S.E. Lx";
                fg[0, j++] = "Lower CI Lx";
                fg[0, j++] = "Upper CI Lx";
            }

            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Mid")
                + " Lx";
            if (PMxProject.PMxCustoms != "Lite" && m_Demog.DemoAssumptions.IsDetailedOutput
                && m_Demog.DemoAssumptions.BirthFlowType
                == Demography.DemoEnums.BirthFlowType.Continuous)
            {
                fg[0, j++] = "S.E. Lx";
                fg[0, j++] = "Lower CI Lx";
                fg[0, j++] = "Upper CI Lx";
            }

            fg[0, j++] = "Mx";

            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Risk") + " Mx";

            fg[0, j++] = "Ex";

            // Vx is dropped for age-based stages, and every later column moves one place to the
            // left.
            if (!m_Demog.IsAgeBasedStages)
            {
                fg[0, j++] = "Vx";
            }

            fg[0, j++] = "Cx";

            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Births");

            fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("Deaths");

            // BUAPs is the last column and appears only with detailed output; its row value comes
            // from BirthsToUnkAgeParents.
            if (m_Demog.DemoAssumptions.IsDetailedOutput)
            {
                fg[0, j++] = m_Project.StringLibrary.LookupValueFromKey("BUAPs");
            }

            // The row count follows Px. Every other per-age list read in the loop is indexed by
            // the same i, so each must have at least Px.Count entries.
            fg.Rows.Count = lt.Px.Count + 1; //1 for fixed of 0

            for (i = 0; i < lt.Px.Count; i++)
            {
                j = 0;
                // For age-based stages the age labels come from the table itself; otherwise they
                // come from the shared demography age structure. Both are cast to AgeClassType and
                // printed with no decimals.
                if (m_Demog.IsAgeBasedStages)
                {
                    fg[i + 1, j++] = ((Demography.AgeClassType)lt).DisplayAgeClassAs[i].ToString("0");
                }
                else
                {
                    fg[i + 1, j++] = ((Demography.AgeClassType)m_Demog.AgeStructure).DisplayAgeClassAs[i].ToString("0");
                }

                // Rates are printed with three decimals, and the birth and death counts further
                // down with one.
                fg[i + 1, j++] = lt.Px[i].ToString("0.000");
                fg[i + 1, j++] = lt.PMidx[i].ToString("0.000");
                fg[i + 1, j++] = lt.Qx[i].ToString("0.000");
                fg[i + 1, j++] = lt.RiskMortality[i].ToString("0.000");

                fg[i + 1, j++] = lt.Lx[i].ToString("0.000");
                if (PMxProject.PMxCustoms != "Lite" && m_Demog.DemoAssumptions.IsDetailedOutput
                    && m_Demog.DemoAssumptions.BirthFlowType
                    == Demography.DemoEnums.BirthFlowType.Pulse)
                {
                    fg[i + 1, j++] = lt.SE_Lx[i].ToString("0.000");
                    fg[i + 1, j++] = lt.Lx_CI("Lower", i).ToString("0.000");
                    fg[i + 1, j++] = lt.Lx_CI("Upper", i).ToString("0.000");
                };

                fg[i + 1, j++] = lt.LMidx[i].ToString("0.000");
                if (PMxProject.PMxCustoms != "Lite" && m_Demog.DemoAssumptions.IsDetailedOutput
                    && m_Demog.DemoAssumptions.BirthFlowType
                    == Demography.DemoEnums.BirthFlowType.Continuous)
                {
                    fg[i + 1, j++] = lt.SE_Lx[i].ToString("0.000");
                    fg[i + 1, j++] = lt.Lx_CI("Lower", i).ToString("0.000");
                    fg[i + 1, j++] = lt.Lx_CI("Upper", i).ToString("0.000");
                };

                fg[i + 1, j++] = lt.Mx[i].ToString("0.000");
                fg[i + 1, j++] = lt.RiskFecundity[i].ToString("0.000");

                // Life expectancy is not shown for an infinite life table; a placeholder is
                // shown instead.
                if (lt.LTDuration == Demography.DemoEnums.LifeTableDuration.infinite)
                {
                    fg[i + 1, j++] = "---";
                }
                else
                {
                    fg[i + 1, j++] = lt.Ex[i].ToString("0.000");
                }
                // This is guarded by the same condition as the Vx header, so the remaining cells
                // stay aligned with their headers.
                if (!m_Demog.IsAgeBasedStages)
                {
                    fg[i + 1, j++] = lt.Vx[i].ToString("0.000");
                }
                fg[i + 1, j++] = lt.Cx[i].ToString("0.000");
                fg[i + 1, j++] = lt.Births[i].ToString("0.0");
                fg[i + 1, j++] = lt.Deaths[i].ToString("0.0");

                if (m_Demog.DemoAssumptions.IsDetailedOutput)
                {
                    fg[i + 1, j++] = lt.BirthsToUnkAgeParents[i].ToString("0.0");
                }
            }
            if (lt.LifeTableName == Demography.DemoEnums.LifeTableType.Model)
            {
                // The shaded style is bold on light gray and is added each time a model table is
                // written.
                CellStyle cs = fg.Styles.Add("shaded");
                cs.BackColor = Color.LightGray;
                cs.Font = new Font(this.Font, FontStyle.Bold);
                // Px (column 1) and Qx (column 3) are the editable inputs of the
                // model life table, so they are shaded and bolded to mark them.
                fg.Cols[1].Style = cs;
                fg.Cols[3].Style = cs;
                // Mx sits in column 7 in the short layout (Lx 5, Mid Lx 6, Mx 7). It moves to
                // column 10 when the three S.E./CI columns come before it, for example with pulse
                // flow: Lx 5, S.E. 6, Lower 7, Upper 8, Mid Lx 9, Mx 10. The grid is reused
                // between rewrites, so whichever column is not Mx this time is set back to Normal
                // to clear shading left from an earlier layout.
                if (m_Demog.DemoAssumptions.IsDetailedOutput)
                {
                    fg.Cols[10].Style = cs;
                    fg.Cols[7].Style = fg.Styles.Normal;
                }
                else
                {
                    fg.Cols[10].Style = fg.Styles.Normal;
                    fg.Cols[7].Style = cs;
                }
            }

            // Data cells and header cells are both centered before the columns are sized to their
            // contents.
            for (i = 0; i < fg.Cols.Count; i++)
            {
                fg.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                fg.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            fg.AutoSizeCols();

            // The modified-table notice appears only while the form is still initializing, so
            // redraws after edits or smoothing do not open it again.
            if (!IsfrmDemographyInitialized)
                noticeForModifiedLifeTable(lt);
            //now, change cell appearance if the LT has been changed by the user.
            if (lt.Changes.Count > 0)
            {
                // Each recorded change is highlighted at row ageClass + 1 to skip the header row.
                // Mx maps to column 7, Px to column 1, and any other variable to Qx's column 3.
                int col = 0;
                foreach (Demography.LifeTableType.LifeTableChanges change in lt.Changes)
                {
                    if (change.variable == Demography.DemoEnums.VariableModified.Mx)
                        col = 7;
                    else if (change.variable == Demography.DemoEnums.VariableModified.Px)
                        col = 1;
                    else
                        col = 3;
                    changeCellAppearance(fg, change.ageClass + 1, col);
                }
            }

            // IsModified selects the wording that invites a click for details. Any gender other
            // than Male updates the female label.
            if (lt.IsModified)
            {
                if (lt.Gender == PMxCoreData.SexCode.Male)
                    lblMaleModelData.Text = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Modified Male Model Data (click here for details)");
                else
                    lblFemaleModelData.Text = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Modified Female Model Data (click here for details)");
            }
            else
            {
                if (lt.Gender == PMxCoreData.SexCode.Male)
                    lblMaleModelData.Text = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Male Model Data");
                else
                    lblFemaleModelData.Text = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Female Model Data");
            }
            //Write the smoothings to the text on the button of the LT in the model tab
            if (lt.Gender == PMxCoreData.SexCode.Male)
            {
                // The count shown comes from the demography's stored model table for that gender,
                // not from lt. For example, after two smoothings the button reads "Smooth (2)".
                btnLTMaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" +
                    m_Demog.MaleModelLT.SmoothedNTimes.ToString() + ")";
            }
            else if (lt.Gender == PMxCoreData.SexCode.Female)
            {
                btnLTFemaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" +
                    m_Demog.FemaleModelLT.SmoothedNTimes.ToString() + ")";
            }
            else if (lt.Gender == PMxCoreData.SexCode.Hermaphrodite)
            {
                // A hermaphrodite table uses the male smooth button and shows the monoecious
                // model's smoothing count.
                btnLTMaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" +
                    m_Demog.MonoeciousModelLT.SmoothedNTimes.ToString() + ")";
            }
        }

        /// <summary>
        /// Does nothing unless IsModified is true. Otherwise it shows a short summary dialog, and
        /// only if that dialog returns OK, a detail dialog that lists the filter lines, the
        /// smoothing count and each recorded change.
        /// </summary>
        private void noticeForModifiedLifeTable(Demography.LifeTableType lt)
        {
            //display message to user about modified life table
            if (lt.IsModified == true)
            {
                string NL = "\r\n";
                string title = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Life Table has been modified");
                string message = "";
                string btnText = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("See Details");
                message = lt.Gender.ToString() + " " + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Life Table has been modified and imported from a saved file.") + NL + NL +
                    PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Changing the age classes definition will cause the life table to revert to its original state.");
                frmRichTextBox frmRTBTmp = new frmRichTextBox(title, message, btnText);
                // The summary dialog's button is labelled with the See Details text, and an OK
                // result from it is what opens the detail view.
                if (frmRTBTmp.ShowDialog() == DialogResult.OK)
                {
                    frmRTBTmp.Close();
                    title = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Details on Modified") + lt.Gender.ToString() + " " +
                        PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Life Table");
                    // The detail text starts by repeating its title, followed by one line for each
                    // filter entry.
                    message = title + NL + NL + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Filter Information") + ":" + NL;
                    btnText = PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Save Details to Report");

                    //report the details to be included in report
                    foreach (string des in lt.FilterInfo.text)
                    {
                        message += des + NL;
                    }
                    message += NL + NL;

                    // The smoothing sentence is added only when the table has been smoothed at
                    // least once.
                    if (lt.SmoothedNTimes > 0)
                    {
                        message += lt.Gender.ToString() + " " + lt.LifeTableName.ToString() +
                            PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey(" Life table has been smoothed") + " " +
                            lt.SmoothedNTimes.ToString() + " " + PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("times") + "." + NL + NL;
                    }

                    message += PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("Modifications to Life Table") + " " + lt.Gender.ToString() + " " + lt.LifeTableName.ToString() + ":" + NL;
                    foreach (Demography.LifeTableType.LifeTableChanges item in lt.Changes)
                    {
                        message += item.text + NL;
                    }
                    frmRichTextBox frmRTB = new frmRichTextBox(title, message, btnText);
                    frmRTB.ShowDialog();
                    // RTBReport is read as a static member after the detail dialog closes. When it
                    // holds text, that text is appended to the shared warning report after a blank
                    // line.
                    if (frmRichTextBox.RTBReport.Text != "")
                    {
                        PMxWarning.RTFReport.Text += "\r\n\r\n" + frmRichTextBox.RTBReport.Text;
                    }
                    frmRTB.Close();
                }
            }
        }

        /// <summary>
        /// Editing is allowed only where the header text is exactly Px, Mx or Qx. Mid Px, Risk Qx
        /// and Risk Mx carry a prefix and stay read-only, like every other column.
        /// </summary>
        private void fgLTMaleModel_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            //Not editing it under any other circumstances other than Px, Mx, or Qx
            e.Cancel = ((fgLTMaleModel[0, e.Col]).ToString() != "Px" &&
                (fgLTMaleModel[0, e.Col]).ToString() != "Mx" && (fgLTMaleModel[0, e.Col]).ToString() != "Qx");
        }

        private void fgLTMaleModel_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            PMxCoreData.PMxWarning warn = new PMxCoreData.PMxWarning();
            if (!IsNumeric(fgLTMaleModel.Editor.Text) || ((fgLTMaleModel[0, e.Col]).ToString() == "Px" &&
                System.Convert.ToDouble(fgLTMaleModel.Editor.Text) < 0) || (((fgLTMaleModel[0, e.Col]).ToString() == "Px" &&
                System.Convert.ToDouble(fgLTMaleModel.Editor.Text) > 1) ||
                (((fgLTMaleModel[0, e.Col]).ToString() == "Px") && (e.Row == 1) && (System.Convert.ToDouble(fgLTMaleModel.Editor.Text) == 0))) ||
                (((fgLTMaleModel[0, e.Col]).ToString() == "Mx") && (System.Convert.ToDouble(fgLTMaleModel.Editor.Text) < 0)) ||
                (((fgLTMaleModel[0, e.Col]).ToString() == "Qx") && (System.Convert.ToDouble(fgLTMaleModel.Editor.Text) < 0)) ||
                ((fgLTMaleModel[0, e.Col]).ToString() == "Qx") && (System.Convert.ToDouble(fgLTMaleModel.Editor.Text) > 1))
            {
                warn.Message = "Please enter a valid number";
                warn.DisplayMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after a validated value has been committed, and reads that value back from the grid
        /// cell.
        /// </summary>
        private void fgLTMaleModel_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                double editVal = System.Convert.ToDouble(fgLTMaleModel[e.Row, e.Col]);
                // Grid row r maps to age class r - 1 because row 0 holds the headers.
                int ageClassIdx = e.Row - 1;
                if ((fgLTMaleModel[0, e.Col]).ToString() == "Px")
                {
                    // RecordChange receives the old value before the array is overwritten;
                    // reversing the two steps would record the new value as the old one.
                    m_Demog.MaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Px, ageClassIdx,
                        m_Demog.MaleModelLT.Px[ageClassIdx], editVal);
                    m_Demog.MaleModelLT.Px[e.Row - 1] = editVal;
                }
                else if ((fgLTMaleModel[0, e.Col]).ToString() == "Mx")
                {
                    m_Demog.MaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Mx, ageClassIdx,
                        m_Demog.MaleModelLT.Mx[ageClassIdx], editVal);
                    m_Demog.MaleModelLT.Mx[e.Row - 1] = editVal;
                }
                else if ((fgLTMaleModel[0, e.Col]).ToString() == "Qx")
                {
                    m_Demog.MaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Qx, ageClassIdx,
                        m_Demog.MaleModelLT.Qx[ageClassIdx], editVal);
                    m_Demog.MaleModelLT.Qx[e.Row - 1] = editVal;
                }
                // Once the value is stored, the shading is refreshed and the demography is told
                // which variable changed, using the header text. The summary label, goals
                // scenario, tabs and stochastic status are then refreshed in that order.
                FixShadingForModelLTOnABSTab(fgLTMaleModel, m_Demog.MaleModelLT);
                m_Demog.LifeTableChanged(m_Demog.MaleModelLT, (string)fgLTMaleModel[0, e.Col], false);
                IsMaleLTChanged = true;

                WriteMaleSummaryStatsToLabel(lblLTMaleStatsModel, m_Demog.MaleModelLT.SummaryStats, m_Demog.MaleModelLT.LTDuration);

                m_Project.Goals.UpdateScenario();
                SetAllTabs();

                StochasticOutdated();
            }
            catch
            {
            }

            // An exception anywhere in the try block skips the remaining refresh steps, but the
            // cursor is still reset here.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Applies the same header-text gate as the male grid, so only the Px, Mx and Qx columns
        /// open an editor.
        /// </summary>
        private void fgLTFemaleModel_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            //Not editing it under any other circumstances other than Px, Mx, or Qx
            e.Cancel = ((fgLTFemaleModel[0, e.Col]).ToString() != "Px" &&
                (fgLTFemaleModel[0, e.Col]).ToString() != "Mx" && (fgLTFemaleModel[0, e.Col]).ToString() != "Qx");
        }

        /// <summary>
        /// Follows the same steps as the male handler, applied to FemaleModelLT, and also runs
        /// UpdateOverallStats after the female summary label is written.
        /// </summary>
        private void fgLTFemaleModel_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                double editVal = System.Convert.ToDouble(fgLTFemaleModel[e.Row, e.Col]);
                int ageClassIdx = e.Row - 1;
                if ((fgLTFemaleModel[0, e.Col]).ToString() == "Px")
                {
                    // As in the male handler, the old value is captured by RecordChange before the
                    // assignment replaces it.
                    m_Demog.FemaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Px, ageClassIdx,
                        m_Demog.FemaleModelLT.Px[ageClassIdx], editVal);
                    m_Demog.FemaleModelLT.Px[ageClassIdx] = editVal;
                }
                else if ((fgLTFemaleModel[0, e.Col]).ToString() == "Mx")
                {
                    m_Demog.FemaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Mx, ageClassIdx,
                        m_Demog.FemaleModelLT.Mx[ageClassIdx], editVal);
                    m_Demog.FemaleModelLT.Mx[ageClassIdx] = editVal;
                }
                else if ((fgLTFemaleModel[0, e.Col]).ToString() == "Qx")
                {
                    m_Demog.FemaleModelLT.RecordChange(Demography.DemoEnums.VariableModified.Qx, ageClassIdx,
                        m_Demog.FemaleModelLT.Qx[ageClassIdx], editVal);
                    m_Demog.FemaleModelLT.Qx[ageClassIdx] = editVal;
                }
                FixShadingForModelLTOnABSTab(fgLTFemaleModel, m_Demog.FemaleModelLT);
                m_Demog.LifeTableChanged(m_Demog.FemaleModelLT, (string)fgLTFemaleModel[0, e.Col], false);
                IsFemaleLTChanged = true;

                m_Project.Goals.UpdateScenario();

                WriteFemaleSummaryStatsToLabel(lblLTFemaleStatsModel, m_Demog.FemaleModelLT.SummaryStats, m_Demog.FemaleModelLT.LTDuration);
                UpdateOverallStats();
                SetAllTabs();

                StochasticOutdated();
            }
            catch
            {
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Applies the same rejection rules as the male grid. Px of 0 is refused only in row 1, and
        /// Mx is checked only against 0.
        /// </summary>
        private void fgLTFemaleModel_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            PMxCoreData.PMxWarning warn = new PMxCoreData.PMxWarning();
            if (!IsNumeric(fgLTFemaleModel.Editor.Text) || ((fgLTFemaleModel[0, e.Col]).ToString() == "Px" &&
                System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) < 0) || (((fgLTFemaleModel[0, e.Col]).ToString() == "Px" &&
                System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) > 1) ||
                (((fgLTFemaleModel[0, e.Col]).ToString() == "Px") && (e.Row == 1) && (System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) == 0))) ||
                (((fgLTFemaleModel[0, e.Col]).ToString() == "Mx") && (System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) < 0)) ||
                (((fgLTFemaleModel[0, e.Col]).ToString() == "Qx") && (System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) < 0)) ||
                ((fgLTFemaleModel[0, e.Col]).ToString() == "Qx") && (System.Convert.ToDouble(fgLTFemaleModel.Editor.Text) > 1))
            {
                warn.Message = "Please enter a valid number";
                warn.DisplayMessage();
                e.Cancel = true;
            }
        }

        private void btnLTMaleSmooth_Click(object sender, System.EventArgs e)
        {
            // In string-editing mode the click is passed to editPMxBtn; when that call reports the
            // click as handled, no smoothing takes place.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
            {
                return;
            }

            // Smoothing changes the table, so the grid is rebuilt. WriteLifeTableToGrid also sets
            // this button's count from MaleModelLT.SmoothedNTimes.
            m_Demog.Smooth(m_Demog.MaleModelLT);
            IsMaleLTChanged = true;

            WriteLifeTableToGrid(fgLTMaleModel, m_Demog.MaleModelLT);

            WriteMaleSummaryStatsToLabel(lblLTMaleStatsModel, m_Demog.MaleModelLT.SummaryStats, m_Demog.MaleModelLT.LTDuration);
            UpdateOverallStats();
            SetAllTabs();

            StochasticOutdated();
        }

        private void btnLTFemaleSmooth_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender))
            {
                return;
            }

            // The button text is set here and again inside WriteLifeTableToGrid, both times from
            // FemaleModelLT.SmoothedNTimes, so the two always agree.
            m_Demog.Smooth(m_Demog.FemaleModelLT);
            btnLTFemaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" +
                m_Demog.FemaleModelLT.SmoothedNTimes.ToString() + ")";
            IsFemaleLTChanged = true;

            WriteLifeTableToGrid(fgLTFemaleModel, m_Demog.FemaleModelLT);

            // The female summary label and the overall statistics are rewritten after the grid, so
            // both reflect the smoothed values.
            WriteFemaleSummaryStatsToLabel(lblLTFemaleStatsModel, m_Demog.FemaleModelLT.SummaryStats, m_Demog.FemaleModelLT.LTDuration);
            UpdateOverallStats();
            SetAllTabs();

            StochasticOutdated();
        }

    }
}
