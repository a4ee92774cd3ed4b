/*
 * Handles age-based stage tables on the demography form: importing a table from a .dat file,
 * exporting and smoothing the stage grids, showing which individuals contributed to a clicked grid
 * cell, shading the model life table columns, and rendering generic stage projection matrices with
 * their notices and growth statistics. After any change to a stage table, the code runs the same
 * sequence: write the stages to the working folder, let m_Demog recompute after the stage change,
 * rebuild every tab and this tab's labels, then mark stochastic results as outdated. Each button
 * handler first passes the click to the string editor when string-editing mode is on. The
 * contributor view reads the frequency table in m_Demog and, for risk, collects its results in the
 * shared whoRiskAC list before handing off to the display methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;
using PMxCoreData;
using Demography;
using CsvHelper;
using C1.Win.C1FlexGrid;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using C1.Win.C1FlexGrid.Util;

namespace PMx
{
    public partial class frmDemography : Form
    {
        /// <summary>
        /// Reads a stage table chosen by the user into stages and then refreshes the form. If the
        /// dialog is cancelled, no file is read, but the refresh steps at the end still run on the
        /// existing stages.
        /// </summary>
        public void ImportAgeBasedStageTable(LifeTableType model, AgeBasedStageContainer stages)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " " + m_Project.StringLibrary.LookupValueFromKey("Age-Based Stage Table");
            ofd.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    bool gcdvCancelled = false;
                    // A false return from the reader counts as a user cancel, so the method
                    // returns before the refresh and the stages are not rewritten.
                    if (!stages.ReadAgeBasedStagesFromDatFile(ofd.FileName, m_Demog.WorkingFolder, m_Demog.savedCulture, true))
                    {
                        gcdvCancelled = true;
                    }
                    if (gcdvCancelled) return;
                }
                catch
                {
                    // Any exception during the read shows a localized warning and skips the
                    // refresh.
                    new PMxWarning(PMxWarning.StringLibrary.LookupValueFromKey("Import of Age-Based Stage table failed.")).DisplayMessage();
                    return;
                }
            }

            // Refresh sequence after a stage change. The stages are written before m_Demog
            // recomputes, then the tabs and labels are rebuilt, and stochastic results are flagged
            // as stale because they no longer match the tables.
            stages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
            m_Demog.UpdateAfterStageTableChange();
            SetAllTabs();
            SetTabAndTableLabelsForAgeBasedStageTab(model, stages);
            StochasticOutdated();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnModelMaleStagesExport_Click(object sender, EventArgs e)
        {
            // When string-editing mode is on and editPMxBtn handles the button, the click only
            // edits the button's caption and no export happens. A null sender, as in a call from
            // code, always skips this check.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgMaleABStagesModel);
        }

        private void btnModelFemaleStagesExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgFemaleABStagesModel);
        }

        private void btnMaleStagesExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgMaleABStages);
        }

        private void btnFemaleStagesExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgFemaleABStages);
        }

        private void btnModelMaleStagesSmooth_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;

            // In a monoecious demography the male button works on the monoecious stages and life
            // table, so one handler serves both layouts.
            AgeBasedStageContainer maleABStages = null;
            if (m_Demog.IsMonoeciousDemography) maleABStages = m_Demog.MonoeciousAgeBasedStages;
            else maleABStages = m_Demog.MaleAgeBasedStages;

            LifeTableType Male = null;
            if (m_Demog.IsMonoeciousDemography)
            {
                Male = m_Demog.MonoeciousModelLT;
            }
            else
            {
                Male = m_Demog.MaleModelLT;
            }
            // Smooths the model life table first and sets the matching changed flag. The stages
            // are then rebuilt from the smoothed table, with null as the second argument, before
            // the usual write-and-refresh sequence.
            m_Demog.Smooth(Male);
            if (m_Demog.IsMonoeciousDemography) IsMonoeciousLTChanged = true;
            else IsMaleLTChanged = true;
            maleABStages.UpdateAgeBasedStagesAfterModelLifeTableEdit(Male, null);
            maleABStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
            m_Demog.UpdateAfterStageTableChange();
            SetAllTabs();
            SetTabAndTableLabelsForAgeBasedStageTab(Male, maleABStages);
            StochasticOutdated();
            // The caption shows how many times this table has been smoothed. For example, a
            // SmoothedNTimes of 2 gives the localized word for Smooth followed by " (2)".
            btnModelMaleStagesSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" + Male.SmoothedNTimes.ToString() + ")";
        }

        private void btnModelFemaleStagesSmooth_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;

            // Female counterpart of the male smoothing handler. It always uses the female table
            // and stages and has no monoecious branch.
            m_Demog.Smooth(m_Demog.FemaleModelLT);
            IsFemaleLTChanged = true;
            m_Demog.FemaleAgeBasedStages.UpdateAgeBasedStagesAfterModelLifeTableEdit(m_Demog.FemaleModelLT, null);
            m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
            m_Demog.UpdateAfterStageTableChange();
            SetAllTabs();
            SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
            StochasticOutdated();
            btnModelFemaleStagesSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" + m_Demog.FemaleModelLT.SmoothedNTimes.ToString() + ")";
        }
        /// <summary>
        /// Shows the individuals behind one clicked cell. The column header text selects deaths,
        /// births, risk or BUAP details. A non-null stageContainer means a stage grid, whose header
        /// text is read from row 1. A null stageContainer means an age-class grid, whose header is
        /// in row 0. For stage grids, nothing is shown when m_Demog's model life table for that sex
        /// is imported.
        /// </summary>
        private void fgABStagesDisplay(int column, int row, SexCode sex, C1FlexGrid fg, List<FrequencyType> fdt, AgeBasedStageContainer stageContainer)
        {
            if (m_Demog.FrequencyDataTable == null) return;
            if (stageContainer != null)
            {
                if (sex == SexCode.Male && m_Demog.MaleModelLT.IsImported)
                {
                    return;
                }
                else if (sex == SexCode.Female && m_Demog.FemaleModelLT.IsImported)
                {
                    return;
                }
                else if (sex == SexCode.Hermaphrodite && m_Demog.MonoeciousModelLT.IsImported)
                {
                    return;
                }

            }
            // For age-class grids, the clicked row is the age-class number, so row 1 is class
            // index 0. In stage grids, the first stage sits on row 2, so the stage index is
            // ageClass - 2.
            int ageClass = (int)row;
            int ii = (int)column;

            string displayType = "";
            DemoEnums.LTDetails whattodisplay = DemoEnums.LTDetails.BTUAP;

            int row0 = 0;
            if (stageContainer != null) row0 = 1;
            if (fg[row0, ii].ToString() == "Risk Qx" || fg[row0, ii].ToString() == "Risk Mx") { whattodisplay = DemoEnums.LTDetails.Risk; }
            else if (fg[row0, ii].ToString() == "Births") { whattodisplay = DemoEnums.LTDetails.Mx; }
            else if (fg[row0, ii].ToString() == "Deaths") { whattodisplay = DemoEnums.LTDetails.Qx; }
            else if (fg[row0, ii].ToString() == "BUAPs") { whattodisplay = DemoEnums.LTDetails.BTUAP; }
            else whattodisplay = DemoEnums.LTDetails.None;
            if (whattodisplay == DemoEnums.LTDetails.None) return;
            // d is the length of one age class in days, and the event window is [start, end).
            // Example: with d = 365 and row 3, i = 2, start = 730 and end = 1095. For a stage with
            // model start index 4 and duration 3, start = 1460 and end = 1460 + 3*365 = 2555.
            int d = (int)m_Demog.DemoAssumptions.GetUDACDurationUnitsDays();

            int i = ageClass - 1;
            int start = (int)i * d;
            int end = start + d;
            if (stageContainer != null)
            {
                i = stageContainer.AgeBasedStages[ageClass - 2].AgeBasedStageModelStartIndex;
                start = (int)i * d;
                end = start + d * stageContainer.AgeBasedStages[ageClass - 2].AgeBasedStageDuration;
            }

            double count = fdt[fdt.Count - 1].Age;
            if (start > count && end > count)
            {
                string s = PMxWarning.StringLibrary.LookupValueFromKey("No events occurred in this age class.");
                if (stageContainer != null) s = PMxWarning.StringLibrary.LookupValueFromKey("No events occurred in this stage.");
                MessageBox.Show(s);
                return;
            }
            if (end > count) end = (int)count;
            int someAge = 0;
            // Moves to the first frequency entry whose Age is at or after the window start. The
            // death and birth cases collect from this entry onward.
            for (someAge = 0; someAge < fdt.Count; someAge++)
            {
                if (fdt[someAge].Age >= start) break;
            }
            List<FrequencyType.WhoContributed> whoList = new List<FrequencyType.WhoContributed>();
            switch (whattodisplay)
            {
                case DemoEnums.LTDetails.Qx:
                    // Gathers everyone recorded as dying in entries whose Age falls inside the
                    // window.
                    while (fdt[someAge].Age < end)
                    {
                        foreach (FrequencyType.WhoContributed who in fdt[someAge].WhoDied) whoList.Add(who);
                        someAge++;
                    }
                    break;
                case DemoEnums.LTDetails.Mx:
                    while (fdt[someAge].Age < end)
                    {
                        // Only reproduction records that carry a parent are listed.
                        foreach (FrequencyType.WhoContributed who in fdt[someAge].WhoReproduced)
                        {
                            if (who.parent != null) whoList.Add(who);
                        }
                        someAge++;
                    }
                    break;
                // Risk is shared across time, so the scan starts at the last entry whose Age is at
                // or before start. That way the interval straddling the window start is counted
                // too.
                case DemoEnums.LTDetails.Risk:
                    whoRiskAC.Clear();
                    for (someAge = 0; someAge < fdt.Count; someAge++)
                    {
                        if (fdt[someAge].Age > start)
                            break;
                    }
                    someAge--;
                    while (fdt[someAge].Age < end)
                    {
                        // Each entry covers [Age, next entry's Age), and only its overlap with the
                        // window counts, as a fraction of one age class. Example: with d = 365 and
                        // window 730–1095, an entry covering 700–800 gives myStart 730, myEnd 800
                        // and f = 70/365 ≈ 0.19.
                        int myStart = Math.Max(start, fdt[someAge].Age);
                        int myEnd = Math.Min(fdt[someAge + 1].Age, end);
                        double f = (double)(myEnd - myStart) / (double)d;
                        foreach (FrequencyType.WhoContributed who in fdt[someAge].WhoRisk)
                        {
                            // isWhoinWhoRiskAC returns -1 for an id not yet in whoRiskAC. A new id
                            // gets its first overlap start as ageIn. A repeated id adds to its
                            // contribution and moves ageOut to the latest overlap end.
                            int isIt = isWhoinWhoRiskAC(who);
                            if (isIt == -1)
                            {
                                whoRiskforAgeClass it = new whoRiskforAgeClass();
                                it.who = who.id;
                                it.contribution = (who.howmuch * f);
                                it.ageIn = myStart;
                                it.ageOut = myEnd;
                                whoRiskAC.Add(it);
                            }
                            else
                            {
                                whoRiskAC[isIt].contribution += (who.howmuch * f);
                                whoRiskAC[isIt].ageOut = myEnd;
                            }
                        }
                        someAge++;
                    }

                    break;
            }

            displayType = "";
            // The stage label titles the detail view in stage grids and stays empty for age
            // classes. i passes on either the age-class index or the stage's model start index.
            if (stageContainer != null) displayType = stageContainer.AgeBasedStages[ageClass - 2].StageLabel;
            if (whattodisplay == DemoEnums.LTDetails.Qx)
                displayQxDetails(whoList, i, displayType);
            else if (whattodisplay == DemoEnums.LTDetails.Mx)
                displayMxDetails(whoList, i, displayType);
            else if (whattodisplay == DemoEnums.LTDetails.Risk)
                displayRiskDetails(i, displayType);
            else if (whattodisplay == DemoEnums.LTDetails.BTUAP)
                displayBTUAP(sex);
        }

        /// <summary>
        /// Shades the model life table columns on the stage tab for every row below the header.
        /// Columns 1 and 3 are always shaded. Column 10 is shaded when detailed output is checked
        /// and column 7 otherwise, and the other of the two is reset to the normal style.
        /// </summary>
        private void FixShadingForModelLTOnABSTab(C1FlexGrid fg, LifeTableType model)
        {
            CellStyle style = fg.Styles.Add("shaded");
            style.BackColor = Color.LightGray;
            style.Font = new Font(this.Font, FontStyle.Bold);
            CellStyle hiddenStyle;
            for (int i = 1; i < fg.Rows.Count; i++)
            {
                fg.SetCellStyle(i, 1, style);
                fg.SetCellStyle(i, 3, style);
            }
            if (cbSettingsDetailedOutput.Checked)
            {
                for (int i = 1; i < fg.Rows.Count; i++)
                {
                    fg.SetCellStyle(i, 10, style);
                    fg.SetCellStyle(i, 7, fg.Styles.Normal);
                }
            }
            else
            {
                for (int i = 1; i < fg.Rows.Count; i++)
                {
                    fg.SetCellStyle(i, 7, style);
                    fg.SetCellStyle(i, 10, fg.Styles.Normal);
                }
            }

            hiddenStyle = fgAgeDist.Styles.Add("changed");
            hiddenStyle.BackColor = Color.LightBlue;
            hiddenStyle.Font = new Font(this.Font, FontStyle.Bold);
            // Cells changed in the model are highlighted light blue at grid row ageClass + 1,
            // which allows for the header row: Px in column 1, Qx in column 3, and Mx in whichever
            // of columns 10 or 7 matches the detailed-output setting.
            for (int i = 0; i < model.Changes.Count; i++)
            {
                if (model.Changes[i].variable == DemoEnums.VariableModified.Px)
                    fg.SetCellStyle(model.Changes[i].ageClass + 1, 1, hiddenStyle);
                else if (model.Changes[i].variable == DemoEnums.VariableModified.Qx)
                    fg.SetCellStyle(model.Changes[i].ageClass + 1, 3, hiddenStyle);
                else if (model.Changes[i].variable == DemoEnums.VariableModified.Mx)
                {
                    if (cbSettingsDetailedOutput.Checked)
                    {
                        fg.SetCellStyle(model.Changes[i].ageClass + 1, 10, hiddenStyle);
                    }
                    else
                    {
                        fg.SetCellStyle(model.Changes[i].ageClass + 1, 7, hiddenStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Warns that stage tables will be reset when the number of age classes is edited while
        /// age-based stages are in use. An empty box gives no warning.
        /// </summary>
        private void textPadN_TextChanged(object sender, EventArgs e)
        {
            int PadN = ConvertToInt(txtPadN.Text);
            if (m_Demog.IsAgeBasedStages && PadN != m_Demog.DemoAssumptions.PadN && txtPadN.Text != "")
            {
                PMxWarning w = new PMxWarning("", "", true, false, true)
                {
                    Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning"),
                    Message = PMxWarning.StringLibrary.LookupValueFromKey("Changing the number of age classes will reset the project's Age-Based Stage Tables to the Model Life Table(s).")
                };
                // On Cancel, the text is put back to the stored PadN. That assignment fires this
                // handler again, but the value now equals PadN, so no second warning appears.
                if (w.DisplayMessageReturnDialogResult() == DialogResult.Cancel)
                    txtPadN.Text = m_Demog.DemoAssumptions.PadN.ToString();
            }
        }

        /// <summary>
        /// A negative tab index means there is nothing to fill. The modification notice appears
        /// only while the form is not yet initialized. After that, only the matrices and the
        /// statistics label are redrawn.
        /// </summary>
        private void SetTabGenericStages(int tab, GenericStageContainer stageContainer, C1FlexGrid fgProjectionMatrix, C1FlexGrid fgTransitionMatrix, C1FlexGrid fgFecundityMatrix, C1FlexGrid fgFertilityMatrix)
        {
            if (tab < 0) return;
            if (!IsfrmDemographyInitialized) noticeForGenericStageProjectionMatrix(stageContainer);
            writeProjectionMatricesToGrid(stageContainer, fgProjectionMatrix, fgTransitionMatrix, fgFecundityMatrix, fgFertilityMatrix);
            WriteGenericStageStatsToLabel(stageContainer);
        }

        /// <summary>
        /// Shown only for a projection matrix that is modified or imported. The first dialog offers
        /// details. Choosing OK opens a second dialog that lists which matrices were imported and
        /// then every recorded change text from each stage. The sex prefix is added only for Male
        /// or Female.
        /// </summary>
        private void noticeForGenericStageProjectionMatrix(GenericStageContainer stageContainer)
        {
            if (stageContainer.IsModified || stageContainer.IsImported)
            {
                System.String nl = "\r\n";
                string title = "";
                if (stageContainer.Sex == SexCode.Male || stageContainer.Sex == SexCode.Female) title = stageContainer.Sex.ToString() + " " + PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix has been modified:");
                else title = PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix has been modified:");

                string strMessage = "";
                string wButton = PMxWarning.StringLibrary.LookupValueFromKey("See Details");
                if (stageContainer.Sex == SexCode.Male || stageContainer.Sex == SexCode.Female) strMessage += (stageContainer.Sex.ToString()) + " ";
                strMessage += PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix has been modified or imported from a saved file.");
                frmRichTextBox popup=new frmRichTextBox(title, strMessage, wButton);

                if (popup.ShowDialog() == DialogResult.OK)
                {
                    popup.Close();
                    title = PMxWarning.StringLibrary.LookupValueFromKey("Details for Modified") + " ";
                    if (stageContainer.Sex == SexCode.Male || stageContainer.Sex == SexCode.Female) title = title + (stageContainer.Sex.ToString()) + " ";
                    title += PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix");

                    wButton = PMxWarning.StringLibrary.LookupValueFromKey("Save Details to Report");
                    strMessage = "";
                    if (stageContainer.IsImported)
                    {
                        if (stageContainer.TransitionsImported) strMessage = strMessage + PMxWarning.StringLibrary.LookupValueFromKey("Transition matrix was imported from a saved file.") + nl;
                        if (stageContainer.MxImported) strMessage = strMessage + PMxWarning.StringLibrary.LookupValueFromKey("Fecundity (Mx) matrix was imported from a saved file.") + nl;
                        if (stageContainer.FertilitiesImported) strMessage = strMessage + PMxWarning.StringLibrary.LookupValueFromKey("Fertility matrix was imported from a saved file.") + nl;
                        strMessage += nl;
                    }
                    if (stageContainer.IsModified)
                    {
                        strMessage = strMessage + PMxWarning.StringLibrary.LookupValueFromKey("Modifications to") + " ";
                        if (stageContainer.Sex == SexCode.Male || stageContainer.Sex == SexCode.Female) strMessage = strMessage + (stageContainer.Sex.ToString()) + " ";
                        strMessage = strMessage + PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix") + ":" + nl;
                        foreach (GenericStage stage in stageContainer.StagesList)
                        {
                            for (int i = 0; i < stage.Changes.Count; i++)
                            {
                                strMessage = strMessage + stage.Changes[i].text + nl;
                            }
                        }
                    }

                    frmRichTextBox popup1=new frmRichTextBox(title, strMessage, wButton);
                    popup1.ShowDialog();
                    // If the user saved details in the second dialog, that text is appended to the
                    // shared warning report after a blank line.
                    if (frmRichTextBox.RTBReport.Text != "") PMxWarning.RTFReport.Text += "\r\n\r\n" + frmRichTextBox.RTBReport.Text;
                    popup1.Close();

                }

            }
        }

        /// <summary>
        /// The female label is used only for Female stages; every other sex writes to the male
        /// label.
        /// </summary>
        private void WriteGenericStageStatsToLabel(GenericStageContainer stageContainer)
        {
            var lblSex = lblMaleGenericStagesStats;
            if (stageContainer.Sex == SexCode.Female) lblSex = lblFemaleGenericStagesStats;
            try{
                // The N term uses the time-step count of the stages' sex; if building the full
                // line throws, the fallback below shows the same statistics without it.
                lblSex.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") +" " + m_Project.StringLibrary.LookupValueFromKey(stageContainer.ProjectionUnit.ToString()) + ": r = " + stageContainer.r.ToString("0.000") + "; λ = " + stageContainer.Lambda.ToString("0.000") + "; Ro = " + stageContainer.R0.ToString("0.000") + "; T = " + stageContainer.T.ToString("0.0")+"; N"+m_Demog.DemoAssumptions.ProjectNUnits.ToString()+" = "+ (stageContainer.Sex == SexCode.Male ? m_Demog.Male_NMaxTimeSteps : m_Demog.Female_NMaxTimeSteps).ToString("0");
            }
            catch{
                // Same statistics as the full line above, without the N term.
                lblSex.Text = m_Project.StringLibrary.LookupValueFromKey("Growth in terms of") + " " + m_Project.StringLibrary.LookupValueFromKey(stageContainer.ProjectionUnit.ToString()) + ": r = " + stageContainer.r.ToString("0.000") + "; λ = " + stageContainer.Lambda.ToString("0.000") + "; Ro = " + stageContainer.R0.ToString("0.000") + "; T = " + stageContainer.T.ToString("0.0"); }
        }
    }
}
