/*
 * Handles the age-based stage tab of the demography form for male, female and monoecious life
 * tables. It covers grid edits to a model life table, label clicks that show notices, and the
 * reset, save and import buttons. An edit or import changes a model life table in the demography
 * object, then derives or rebuilds the matching age-based stage containers from it and writes them
 * to dat files in the working folder. After that it refreshes projections, statistics, tabs and
 * labels. In a monoecious demography the male-named grids and buttons act on the monoecious table
 * and stages, while the female controls always act on the female ones.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using PMxCoreData;
using C1.Win.C1FlexGrid;
using Demography;
using MateRx;

namespace PMx
{
	public partial class frmDemography : System.Windows.Forms.Form
	{   
        #region Age-Based Stages
        // stage parts intended for all three genders (male, female, monoecious)

        #region Age-based stages odds-n-ends
        private void fgABStagesModel_AfterEdit(RowColEventArgs e, C1.Win.C1FlexGrid.C1FlexGrid fgModel, C1.Win.C1FlexGrid.C1FlexGrid fgStages, LifeTableType model, AgeBasedStageContainer stages)
        {
            // The wait cursor is set before the try and restored after the catch. It therefore
            // returns to the default even when an exception is thrown and swallowed part way
            // through the update.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Row 0 of the model grid is the header holding the column's variable name, so
                // data row r maps to life-table index r - 1 (row 1 is index 0). The header text,
                // not the column number, selects which vector is edited.
                double value = Convert.ToDouble(fgModel[e.Row, e.Col]);
                int tthIndex = e.Row - 1;
                if (fgModel[0, e.Col].ToString() == "Px")
                {
                    // RecordChange gets the old value before the vector is overwritten, so the
                    // change list keeps what the cell held before this edit.
                    model.RecordChange(DemoEnums.VariableModified.Px, tthIndex, model.Px[tthIndex], value);
                    model.Px[e.Row - 1] = value;
                    // A survival below 1E-10 is taken as zero, and every later age is forced to
                    // zero too, with each change recorded. Example: setting grid row 3 (index 2)
                    // to 0 sets indices 3 through the last row's index to 0.0, since loop row i
                    // maps to index i - 1.
                    if (value < 1E-10)
                    {
                        for (int i = e.Row + 1; i < fgModel.Rows.Count; i++)
                        {
                            model.RecordChange(DemoEnums.VariableModified.Px, i - 1, model.Px[i - 1], 0.0);
                            model.Px[i - 1] = 0.0;
                        }
                    }
                }
                else if (fgModel[0, e.Col].ToString() == "Mx")
                {
                    // A fecundity edit touches only this one age; no later ages are changed.
                    model.RecordChange(DemoEnums.VariableModified.Mx, tthIndex, model.Mx[tthIndex], value);
                    model.Mx[e.Row - 1] = value;
                }
                else if (fgModel[0, e.Col].ToString() == "Qx")
                {
                    model.RecordChange(DemoEnums.VariableModified.Qx, tthIndex, model.Qx[tthIndex], value);
                    model.Qx[e.Row - 1] = value;
                    // A mortality within 1E-10 of one is taken as certain death, and all later
                    // ages are set to Qx = 1.0 and recorded, mirroring the Px cascade above.
                    if (value > 0.9999999999)
                    {
                        for (int j = e.Row + 1; j < fgModel.Rows.Count; j++)
                        {
                            model.RecordChange(DemoEnums.VariableModified.Qx, j - 1, model.Qx[j - 1], 1.0);
                            model.Qx[j - 1] = 1.0;
                        }
                    }
                }
                // The stage logic below reads model.Lx after LifeTableChanged has been called with
                // the edited column name and reset false, so these calls must stay ahead of it.
                changeCellAppearance(fgModel, e.Row, e.Col);
                m_Demog.LifeTableChanged(model, fgModel[0, e.Col].ToString(), reset: false);
                // Only the changed flag for the edited model's gender is set. Any gender other
                // than male or female is treated as monoecious.
                if (model.Gender == SexCode.Male)
                {
                    IsMaleLTChanged = true;
                }
                else if (model.Gender == SexCode.Female)
                {
                    IsFemaleLTChanged = true;
                }
                else
                {
                    IsMonoeciousLTChanged = true;
                }
                // flag records whether a new stage was appended because survival now reaches past
                // the last stage. Below, it chooses between updating every container of the
                // demography type and updating only the container passed in.
                bool flag = false;
                // Scans Lx from the oldest age down for the last index with survival above 1E-10.
                // If that index lies within the last stage's span (start index + duration - 1),
                // nothing is added. Example: a last stage starting at 10 with duration 5 covers
                // 10..14; a last surviving index of 14 breaks out, while 16 adds a stage at index
                // 16. If no Lx exceeds 1E-10 the loop ends with flag false.
                int k = model.Lx.Count - 1;
                while (k >= 0)
                {
                    if (!(model.Lx[k] > 1E-10))
                    {
                        k--;
                        continue;
                    }
                    if (k <= stages.AgeBasedStages[stages.AgeBasedStages.Count - 1].AgeBasedStageModelStartIndex + stages.AgeBasedStages[stages.AgeBasedStages.Count - 1].AgeBasedStageDuration - 1)
                    {
                        break;
                    }
                    // The branch follows the project's demography type, not the edited model. A
                    // monoecious project adds to the monoecious stages; otherwise a stage at index
                    // k is added to both the male and female containers, each built from its own
                    // model life table.
                    if (Demog.IsMonoeciousDemography)
                    {
                        AgeBasedStage newStage = new AgeBasedStage(k, Demog.MonoeciousModelLT, null);
                        Demog.MonoeciousAgeBasedStages.AgeBasedStages.Add(newStage);
                        Enumerable.OrderBy(Demog.MonoeciousAgeBasedStages.AgeBasedStages, (AgeBasedStage y) => y.AgeDays);
                        // After the add, each stage's StageIndex is set to its position in the
                        // list. Every stage whose description was never edited is relabelled
                        // "stage n", with n counting from 1, while user-edited labels are kept.
                        for (int l = 0; l < Demog.MonoeciousAgeBasedStages.AgeBasedStages.Count; l++)
                        {
                            Demog.MonoeciousAgeBasedStages.AgeBasedStages[l].StageIndex = l;
                            if (!Demog.MonoeciousAgeBasedStages.AgeBasedStages[l].ValueEdited(DemoEnums.VariableModified.StageDescription))
                            {
                                Demog.MonoeciousAgeBasedStages.AgeBasedStages[l].StageLabel = "stage " + (l + 1);
                            }
                        }
                    }
                    else
                    {
                        AgeBasedStage newStage = new AgeBasedStage(k, Demog.MaleModelLT, null);
                        Demog.MaleAgeBasedStages.AgeBasedStages.Add(newStage);
                        newStage = new AgeBasedStage(k, Demog.FemaleModelLT, null);
                        Demog.FemaleAgeBasedStages.AgeBasedStages.Add(newStage);
                        Enumerable.OrderBy(Demog.MaleAgeBasedStages.AgeBasedStages, (AgeBasedStage y) => y.AgeDays);
                        for (int l = 0; l < Demog.MaleAgeBasedStages.AgeBasedStages.Count; l++)
                        {
                            Demog.MaleAgeBasedStages.AgeBasedStages[l].StageIndex = l;
                            if (!Demog.MaleAgeBasedStages.AgeBasedStages[l].ValueEdited(DemoEnums.VariableModified.StageDescription))
                            {
                                Demog.MaleAgeBasedStages.AgeBasedStages[l].StageLabel = "stage " + (l + 1);
                            }
                        }
                        Enumerable.OrderBy(Demog.FemaleAgeBasedStages.AgeBasedStages, (AgeBasedStage y) => y.AgeDays);
                        // The female container is renumbered and relabelled the same way as the
                        // male one, independently of it.
                        for (int l = 0; l < Demog.FemaleAgeBasedStages.AgeBasedStages.Count; l++)
                        {
                            Demog.FemaleAgeBasedStages.AgeBasedStages[l].StageIndex = l;
                            if (!Demog.FemaleAgeBasedStages.AgeBasedStages[l].ValueEdited(DemoEnums.VariableModified.StageDescription))
                            {
                                Demog.FemaleAgeBasedStages.AgeBasedStages[l].StageLabel = "stage " + (l + 1);
                            }
                        }
                    }
                    flag = true;
                    break;
                }
                // When a stage was added, every container of the demography type is updated from
                // its own model table at the edited index and written. Otherwise only the
                // container passed in is updated and written. Each write here passes a null file
                // name and the working folder.
                if (flag)
                {
                    if (Demog.IsMonoeciousDemography)
                    {
                        Demog.MonoeciousAgeBasedStages.UpdateAgeBasedStagesAfterModelLifeTableEdit(Demog.MonoeciousModelLT, e.Row - 1);
                        Demog.MonoeciousAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    }
                    else
                    {
                        Demog.MaleAgeBasedStages.UpdateAgeBasedStagesAfterModelLifeTableEdit(Demog.MaleModelLT, e.Row - 1);
                        Demog.FemaleAgeBasedStages.UpdateAgeBasedStagesAfterModelLifeTableEdit(Demog.FemaleModelLT, e.Row - 1);
                        Demog.MaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                        Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    }
                }
                else
                {
                    stages.UpdateAgeBasedStagesAfterModelLifeTableEdit(model, e.Row - 1);
                    stages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                }
                // The project-wide refresh runs after the stage writes, and the tab labels are
                // then set for the same containers that were updated above.
                m_Demog.UpdateAfterStageTableChange();
                SetAllTabs();
                if (flag)
                {
                    if (Demog.IsMonoeciousDemography)
                    {
                        SetTabAndTableLabelsForAgeBasedStageTab(Demog.MonoeciousModelLT, Demog.MonoeciousAgeBasedStages);
                    }
                    else
                    {
                        SetTabAndTableLabelsForAgeBasedStageTab(Demog.MaleModelLT, Demog.MaleAgeBasedStages);
                        SetTabAndTableLabelsForAgeBasedStageTab(Demog.FemaleModelLT, Demog.FemaleAgeBasedStages);
                    }
                }
                else
                {
                    SetTabAndTableLabelsForAgeBasedStageTab(model, stages);
                }
                StochasticOutdated();
            }
            catch
            {
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// In string-editing mode the click first opens the label text for editing. Unlike the
        /// button handlers, it then still shows the stage-table notice. In a monoecious demography
        /// the male label reports on the monoecious stages.
        /// </summary>
        private void lblMaleStageDataStageTab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(Name, (Label)sender);
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                noticeForAgeBasedStageTable(m_Demog.MonoeciousAgeBasedStages, m_Demog.MonoeciousModelLT);
            }
            else
            {
                noticeForAgeBasedStageTable(m_Demog.MaleAgeBasedStages, m_Demog.MaleModelLT);
            }
        }

        /// <summary>
        /// Follows the same pattern as the stage label, but shows the notice for the model life
        /// table.
        /// </summary>
        private void lblMaleModelDataStageTab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(Name, (Label)sender);
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                noticeForModifiedLifeTable(m_Demog.MonoeciousModelLT);
            }
            else
            {
                noticeForModifiedLifeTable(m_Demog.MaleModelLT);
            }
        }

        /// <summary>
        /// The female labels always refer to the female tables and have no monoecious branch.
        /// </summary>
        private void lblFemaleStageDataStageTab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(Name, (Label)sender);
            }
            noticeForAgeBasedStageTable(m_Demog.FemaleAgeBasedStages, m_Demog.FemaleModelLT);
        }

        /// <summary>
        /// Shows the female model life table notice after any label-text editing.
        /// </summary>
        private void lblFemaleModelDataStageTab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(Name, (Label)sender);
            }
            noticeForModifiedLifeTable(m_Demog.FemaleModelLT);
        }

        #region Age-Based Stages bottons

        /// <summary>
        /// Both add-stage buttons run the same routine, which refreshes every gender of the
        /// demography type, not only the clicked tab.
        /// </summary>
        private void btnMaleAddStage_Click(object sender, EventArgs e)
        {
            AddStageToTable();
        }

        private void btnFemaleAddStage_Click(object sender, EventArgs e)
        {
            AddStageToTable();
        }

        /// <summary>
        /// The stage reset uses the male grid for a monoecious demography too. This handler and the
        /// female one do not check string-editing mode.
        /// </summary>
        private void btnMaleStagesReset_Click(object sender, EventArgs e)
        {
            if (m_Demog.IsMonoeciousDemography)
            {
                ResetStageTable(fgMaleABStages, m_Demog.MonoeciousAgeBasedStages, m_Demog.MonoeciousModelLT);
            }
            else
            {
                ResetStageTable(fgMaleABStages, m_Demog.MaleAgeBasedStages, m_Demog.MaleModelLT);
            }
        }

        private void btnFemaleStagesReset_Click(object sender, EventArgs e)
        {
            ResetStageTable(fgFemaleABStages, m_Demog.FemaleAgeBasedStages, m_Demog.FemaleModelLT);
        }

        /// <summary>
        /// When editPMxBtn handles the click in string-editing mode, the handler returns without
        /// acting. The same guard opens every model, save and import handler below.
        /// </summary>
        private void btnModelMaleStagesReset_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                ResetModelTableOnStageTab(fgMaleABStagesModel, m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                ResetModelTableOnStageTab(fgMaleABStagesModel, m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
            }
        }

        private void btnModelFemaleStagesReset_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            ResetModelTableOnStageTab(fgFemaleABStagesModel, m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
        }

        /// <summary>
        /// Writes the chosen model life table, in its current state, to a user-chosen file;
        /// cancelling the dialog writes nothing.
        /// </summary>
        private void btnModelMaleStagesSave_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = PMxWarning.StringLibrary.LookupValueFromKey("Saving Life Table");
            saveFileDialog.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            Button button = (Button)sender;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                if (Demog.IsMonoeciousDemography)
                {
                    Demog.MonoeciousModelLT.WriteLTtoDataFile(saveFileDialog.FileName);
                }
                else
                {
                    Demog.MaleModelLT.WriteLTtoDataFile(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Always writes the female model table, with no monoecious branch.
        /// </summary>
        private void btnModelFemaleStagesSave_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = PMxWarning.StringLibrary.LookupValueFromKey("Saving Life Table");
            saveFileDialog.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            Button button = (Button)sender;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Demog.FemaleModelLT.WriteLTtoDataFile(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Saves the stage container of the tab's gender through StagesSaveTable, with monoecious
        /// again served by the male button.
        /// </summary>
        private void btnMaleStagesSave_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            if (Demog.IsMonoeciousDemography)
            {
                StagesSaveTable(sender, Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                StagesSaveTable(sender, Demog.MaleAgeBasedStages);
            }
        }

        private void btnFemaleStagesSave_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            StagesSaveTable(sender, Demog.FemaleAgeBasedStages);
        }

        /// <summary>
        /// Importing replaces a model life table and resets the stage tables of both genders to it,
        /// so the user must confirm a warning and then pick a file. Cancelling either dialog leaves
        /// everything unchanged. The container is picked first so one variable serves both
        /// demography types.
        /// </summary>
        private void btnModelMaleStagesImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            AgeBasedStageContainer stagescontainer;
            if (m_Demog.IsMonoeciousDemography)
            {
                stagescontainer = m_Demog.MonoeciousAgeBasedStages;
            }
            else
            {
                stagescontainer = m_Demog.MaleAgeBasedStages;
            }
            PMxWarning pMxWarning = new PMxWarning("", "", true, false, true);
            pMxWarning.Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table");
            pMxWarning.Message = PMxWarning.StringLibrary.LookupValueFromKey("Importing a new life table will reset stage defintions and any current edits to the project's age-based stage table(s).");
            pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("Any imported age-based stage tables also will be reset to the project's Model Life Table(s).");
            // For a two-sex project the warning adds that the female stage tab is also reset,
            // which happens further below.
            if (!m_Demog.IsMonoeciousDemography)
            {
                pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("This warning also applies to the Female Age-Based Stage tab,");
                pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("where the Female Age-Based Stage Table will be reset to the current Female Model Life Table.");
            }
            if (pMxWarning.DisplayMessageReturnDialogResult() == DialogResult.OK)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " " + m_Project.StringLibrary.LookupValueFromKey("Life Table");
                openFileDialog.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        // A monoecious project imports under SexCode.Hermaphrodite, the gender
                        // that the monoecious model table is paired with in the reset routine
                        // below.
                        m_Demog.ImportLifeTable(SexCode.Hermaphrodite, openFileDialog.FileName);
                    }
                    else
                    {
                        m_Demog.ImportLifeTable(SexCode.Male, openFileDialog.FileName);
                    }
                    // proposedEndAgeIndex becomes one past the last age with Lx above 1E-10,
                    // taking the larger over the male and female tables. The female loop stops
                    // before reaching the male result, so it can only raise it. Example: a male
                    // last surviving index of 20 gives 21; a female last surviving index of 25
                    // raises it to 26, while 18 leaves it at 21. The monoecious scan overwrites
                    // the value whenever any of its ages survives.
                    int proposedEndAgeIndex = 0;
                    if (m_Demog.IsMaleLifeTable)
                    {
                        for (int i = m_Demog.MaleModelLT.Lx.Count - 1; i >= 0; i--)
                        {
                            if (m_Demog.MaleModelLT.Lx[i] > 1E-10)
                            {
                                proposedEndAgeIndex = i + 1;
                                break;
                            }
                        }
                    }
                    if (m_Demog.IsFemaleLifeTable)
                    {
                        for (int j = m_Demog.FemaleModelLT.Lx.Count - 1; j > proposedEndAgeIndex - 1; j--)
                        {
                            if (m_Demog.FemaleModelLT.Lx[j] > 1E-10)
                            {
                                proposedEndAgeIndex = j + 1;
                                break;
                            }
                        }
                    }
                    if (m_Demog.IsMonoeciousLifeTable)
                    {
                        for (int k = m_Demog.MonoeciousModelLT.Lx.Count - 1; k >= 0; k--)
                        {
                            if (m_Demog.MonoeciousModelLT.Lx[k] > 1E-10)
                            {
                                proposedEndAgeIndex = k + 1;
                                break;
                            }
                        }
                    }
                    LifeTableType lTModel;
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        lTModel = m_Demog.MonoeciousModelLT;
                    }
                    else
                    {
                        lTModel = m_Demog.MaleModelLT;
                    }
                    // Rebuilds the stage table as a deep copy of the model table up to the end
                    // index; a true result triggers the stage-table notice. The container is
                    // written to the working folder either way.
                    if (stagescontainer.AssignAgeBasedStageTableAsDeepCopyOfLT(lTModel, proposedEndAgeIndex))
                    {
                        noticeForAgeBasedStageTable(stagescontainer, lTModel);
                    }
                    stagescontainer.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    // In a two-sex project the female stages are reset with the same end index, as
                    // the warning announced.
                    if (!m_Demog.IsMonoeciousDemography)
                    {
                        if (m_Demog.FemaleAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.FemaleModelLT, proposedEndAgeIndex))
                        {
                            noticeForAgeBasedStageTable(m_Demog.FemaleAgeBasedStages, m_Demog.FemaleModelLT);
                        }
                        m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    }
                    // The age structure, projections, a new StochasticProjectionsStages built from
                    // the demography, and the overall statistics are rebuilt in this order before
                    // the tabs and labels refresh. The same sequence follows both model imports
                    // and the add-stage routine.
                    m_Demog.CreateAgeStructure();
                    m_Demog.UpdateProjections();
                    m_Demog.StochasticProjectionsStages = new StochasticProjectionsStages(m_Demog);
                    m_Demog.updateOverallStats();
                    SetAllTabs();
                    if (m_Demog.IsMonoeciousDemography)
                    {
                        SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
                    }
                    else
                    {
                        SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
                        SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
                    }
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Mirrors the male import without a monoecious branch. It imports under SexCode.Female,
        /// computes the same shared end index, then resets the female and then the male stage
        /// tables.
        /// </summary>
        private void btnModelFemaleStagesImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The warning names the male tab, since the male stage table is reset here too.
            PMxWarning pMxWarning = new PMxWarning("", "", true, false, true)
            {
                Title = PMxWarning.StringLibrary.LookupValueFromKey("Warning - Importing Life Table"),
                Message = PMxWarning.StringLibrary.LookupValueFromKey("Importing a new life table will reset stage defintions and any current edits to the project's age-based stage table(s).")
            };
            pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("Any imported age-based stage tables also will be reset to the project's Model Life Table(s).");
            pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("This warning also applies to the Male Age-Based Stage tab,");
            pMxWarning.Message = pMxWarning.Message + " " + PMxWarning.StringLibrary.LookupValueFromKey("where the Male Age-Based Stage Table will be reset to the current Male Model Life Table.");
            if (pMxWarning.DisplayMessageReturnDialogResult() == DialogResult.OK)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " " + m_Project.StringLibrary.LookupValueFromKey("Life Table");
                openFileDialog.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    Demog.ImportLifeTable(SexCode.Female, openFileDialog.FileName);
                    int proposedEndAgeIndex = 0;
                    if (m_Demog.IsMaleLifeTable)
                    {
                        for (int i = m_Demog.MaleModelLT.Lx.Count - 1; i >= 0; i--)
                        {
                            if (m_Demog.MaleModelLT.Lx[i] > 1E-10)
                            {
                                proposedEndAgeIndex = i + 1;
                                break;
                            }
                        }
                    }
                    if (m_Demog.IsFemaleLifeTable)
                    {
                        for (int j = m_Demog.FemaleModelLT.Lx.Count - 1; j > proposedEndAgeIndex - 1; j--)
                        {
                            if (m_Demog.FemaleModelLT.Lx[j] > 1E-10)
                            {
                                proposedEndAgeIndex = j + 1;
                                break;
                            }
                        }
                    }
                    if (m_Demog.FemaleAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.FemaleModelLT, proposedEndAgeIndex))
                    {
                        noticeForAgeBasedStageTable(m_Demog.FemaleAgeBasedStages, m_Demog.FemaleModelLT);
                    }
                    m_Demog.FemaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    // The male stages are reset with the same end index computed from both tables,
                    // even though only the female table was imported.
                    if (m_Demog.MaleAgeBasedStages.AssignAgeBasedStageTableAsDeepCopyOfLT(m_Demog.MaleModelLT, proposedEndAgeIndex))
                    {
                        noticeForAgeBasedStageTable(m_Demog.MaleAgeBasedStages, m_Demog.MaleModelLT);
                    }
                    m_Demog.MaleAgeBasedStages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
                    m_Demog.CreateAgeStructure();
                    m_Demog.UpdateProjections();
                    m_Demog.StochasticProjectionsStages = new StochasticProjectionsStages(m_Demog);
                    m_Demog.updateOverallStats();
                    SetAllTabs();
                    SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, Demog.FemaleAgeBasedStages);
                    SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Stage-table imports go through ImportAgeBasedStageTable with the model table of the
        /// tab's gender, and monoecious again uses the male tab.
        /// </summary>
        private void btnMaleStagesImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                ImportAgeBasedStageTable(m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
            }
            else
            {
                ImportAgeBasedStageTable(m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
            }
        }

        private void btnFemaleStagesImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender))
            {
                return;
            }
            ImportAgeBasedStageTable(m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
        }

        #endregion
        #endregion

        #region reset value routines

        /// <summary>
        /// Runs the full rebuild of age structure, projections, stochastic stages and statistics,
        /// then refreshes the stage tab for each gender of the demography type. In the monoecious
        /// case it returns after the single monoecious tab.
        /// </summary>
        private void AddStageToTable()
        {
            frmAddStage frmAddStage = new frmAddStage(PMxWarning.StringLibrary.LookupValueFromKey("Add Stage"), m_Project);
            m_Demog.CreateAgeStructure();
            m_Demog.UpdateProjections();
            m_Demog.StochasticProjectionsStages = new StochasticProjectionsStages(m_Demog);
            m_Demog.updateOverallStats();
            SetAllTabs();
            if (m_Demog.IsMonoeciousDemography)
            {
                SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MonoeciousModelLT, m_Demog.MonoeciousAgeBasedStages);
                return;
            }
            SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MaleModelLT, m_Demog.MaleAgeBasedStages);
            SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, m_Demog.FemaleAgeBasedStages);
        }

        /// <summary>
        /// Undoes recorded stage edits to survival and fecundity by writing each change's from
        /// value back into the stage and removing that change record. Changes to other variables
        /// stay in the list.
        /// </summary>
        private void ResetStageTable(C1FlexGrid fg, AgeBasedStageContainer stages, LifeTableType model)
        {
            for (int i = 0; i < stages.AgeBasedStages.Count; i++)
            {
                // RemoveAt shifts later changes down, so j is decremented after each removal to
                // revisit the same position. Example: with changes [Px, Mx], Px is restored and
                // removed, j returns to 0, and Mx, now at position 0, is handled next.
                for (int j = 0; j < stages.AgeBasedStages[i].Changes.Count; j++)
                {
                    if (stages.AgeBasedStages[i].Changes[j].variable == DemoEnums.VariableModified.Px)
                    {
                        stages.AgeBasedStages[i].UpdateField("SurvivalPerProjectionInterval", stages.AgeBasedStages[i].Changes[j].from);
                        stages.AgeBasedStages[i].Changes.RemoveAt(j);
                        // The container is updated for stage i and the restored variable after
                        // each single restoration, before the next change is read.
                        stages.UpdateAgeBasedStagesAfterEdit(i, DemoEnums.VariableModified.Px);
                        j--;
                    }
                    else if (stages.AgeBasedStages[i].Changes[j].variable == DemoEnums.VariableModified.Mx)
                    {
                        // In the first stage, a recorded original Mx above zero is not restored,
                        // because reproduction is not allowed there. The user is told, the change
                        // record stays in the list, and j moves past it.
                        if (i == 0 && stages.AgeBasedStages[i].Changes[j].from > 0.0)
                        {
                            new PMxWarning(
                                PMxWarning.StringLibrary.LookupValueFromKey("Reproduction cannot occur in the first stage.") + " " +
                                PMxWarning.StringLibrary.LookupValueFromKey("Mx per projection interval, which was previously set to 0.0, was not reset.")).DisplayMessage();
                        }
                        else
                        {
                            stages.AgeBasedStages[i].UpdateField("MxPerProjectionInterval", stages.AgeBasedStages[i].Changes[j].from);
                            stages.AgeBasedStages[i].Changes.RemoveAt(j);
                            stages.UpdateAgeBasedStagesAfterEdit(i, DemoEnums.VariableModified.Mx);
                            j--;
                        }
                    }
                }
            }
            // After all restorations the container is written once to the working folder.
            // updateOverallStats and UpdateAfterStageTableChange then run before the tabs and
            // labels refresh.
            stages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
            m_Demog.updateOverallStats();
            m_Demog.UpdateAfterStageTableChange();
            SetAllTabs();
            SetTabAndTableLabelsForAgeBasedStageTab(model, stages);
            StochasticOutdated();
        }

        /// <summary>
        /// Restores a model life table through ResetLifeTable for the model's gender and clears
        /// that model's change list and changed flag. It then re-derives the stage table from the
        /// model unless the stages were imported; in that case the user is warned and the stages
        /// are kept. Each gender branch reads the demography's own model of that gender rather than
        /// the model argument.
        /// </summary>
        private void ResetModelTableOnStageTab(C1FlexGrid fg, LifeTableType model, AgeBasedStageContainer stages)
        {
            if (stages.IsImported)
            {
                new PMxWarning
                {
                    Message = "Age-Based Stage Table is imported; resetting Model Life Table will not update Age-Based Stage Table."
                }.DisplayMessage();
            }
            m_Demog.ResetLifeTable(model.Gender);
            if (model.Gender == SexCode.Male)
            {
                m_Demog.MaleModelLT.Changes.Clear();
                IsMaleLTChanged = false;
                if (!stages.IsImported)
                {
                    // A null start index is passed here, where the grid edit passes the edited
                    // row's index.
                    stages.UpdateAgeBasedStagesAfterModelLifeTableEdit(m_Demog.MaleModelLT, null);
                }
            }
            else if (model.Gender == SexCode.Female)
            {
                m_Demog.FemaleModelLT.Changes.Clear();
                IsFemaleLTChanged = false;
                if (!stages.IsImported)
                {
                    stages.UpdateAgeBasedStagesAfterModelLifeTableEdit(m_Demog.FemaleModelLT, null);
                }
            }
            else if (model.Gender == SexCode.Hermaphrodite)
            {
                m_Demog.MonoeciousModelLT.Changes.Clear();
                IsMonoeciousLTChanged = false;
                if (!stages.IsImported)
                {
                    stages.UpdateAgeBasedStagesAfterModelLifeTableEdit(m_Demog.MonoeciousModelLT, null);
                }
            }
            // The stages are written to the working folder even when they were imported and left
            // unchanged.
            stages.WriteAgeBasedStagesToDatFile(null, m_Demog.WorkingFolder);
            m_Demog.UpdateAfterStageTableChange();
            SetAllTabs();
            if (model.Gender == SexCode.Male)
            {
                SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MaleModelLT, stages);
            }
            else if (model.Gender == SexCode.Female)
            {
                SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.FemaleModelLT, stages);
            }
            else if (model.Gender == SexCode.Hermaphrodite)
            {
                SetTabAndTableLabelsForAgeBasedStageTab(m_Demog.MonoeciousModelLT, stages);
            }
            StochasticOutdated();
            // Rows 1 onward of the grid, below the header, get a light-gray "shaded" style in
            // columns 1, 3 and 7.
            C1.Win.C1FlexGrid.CellStyle cellStyle = fg.Styles.Add("shaded");
            cellStyle.BackColor = System.Drawing.Color.LightGray;
            for (int k = 1; k < fg.Rows.Count; k++)
            {
                fg.SetCellStyle(k, 1, cellStyle);
                fg.SetCellStyle(k, 3, cellStyle);
                fg.SetCellStyle(k, 7, cellStyle);
            }
        }

        /// <summary>
        /// Unlike the working-folder writes elsewhere, this passes the chosen file name and a null
        /// folder; cancelling writes nothing.
        /// </summary>
        private void StagesSaveTable(object sender, AgeBasedStageContainer table)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = PMxWarning.StringLibrary.LookupValueFromKey("Saving Age-Based Stage Table");
            saveFileDialog.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            Button button = (Button)sender;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                table.WriteAgeBasedStagesToDatFile(saveFileDialog.FileName, null);
            }
        }
        #endregion
        #endregion
    }
}
