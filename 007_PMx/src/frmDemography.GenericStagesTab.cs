/*
 * Shows a stage container's projection, transition, fecundity and fertility matrices in four flex
 * grids and keeps the generic-stage tab's captions in step with that container.
 * writeProjectionMatricesToGrid sizes and labels each grid from the stage list, fills it with
 * values formatted to three decimals, and highlights the cells named in each stage's change list.
 * Clicking a matrix caption opens the matrix editor through EditStageMatrix, which then updates
 * the container, its data file and the demography, and refreshes the tabs and captions. The male
 * tab and labels also serve any container that is neither male nor female, such as the monoecious
 * one. SetTabAndTableLabelsForGenericStageTab adds asterisks to the tab title for imported or
 * modified containers and marks imported matrices in their captions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;
using Goals;
using MathNet.Numerics.LinearAlgebra;
using Demography;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra.Factorization;
using MathNet.Numerics;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills four grids from one container. Column j+1 of each grid shows stage j, and row i+1
        /// shows entry i of that stage's list, so row 0 and column 0 hold the stage labels. Styling
        /// and column sizing are done only after every cell is written.
        /// </summary>
        private void writeProjectionMatricesToGrid(Demography.GenericStageContainer stageContainer,
        C1.Win.C1FlexGrid.C1FlexGrid fgProjectionMatrix, C1.Win.C1FlexGrid.C1FlexGrid fgTransitionMatrix,
        C1.Win.C1FlexGrid.C1FlexGrid fgFecundityMatrix, C1.Win.C1FlexGrid.C1FlexGrid fgFertilityMatrix)
        {
            // Caption text depends only on the container's Sex and import or modified flags, so it
            // is refreshed alongside the grid contents.
            SetTabAndTableLabelsForGenericStageTab(stageContainer);

            // One fixed row and one fixed column hold the stage labels, so value cells start at
            // index 1 on both axes.
            fgProjectionMatrix.Rows.Fixed = 1;
            fgProjectionMatrix.Cols.Fixed = 1;

            fgTransitionMatrix.Rows.Fixed = 1;
            fgTransitionMatrix.Cols.Fixed = 1;

            fgFecundityMatrix.Rows.Fixed = 1;
            fgFecundityMatrix.Cols.Fixed = 1;

            fgFertilityMatrix.Rows.Fixed = 1;
            fgFertilityMatrix.Cols.Fixed = 1;

            // The count is the stage count plus one for the header. For example, 3 stages give 4
            // by 4 grids holding a 3 by 3 block of values. With no stages, only the header cell
            // remains.
            fgProjectionMatrix.Cols.Count = stageContainer.StagesList.Count + 1;
            fgTransitionMatrix.Cols.Count = stageContainer.StagesList.Count + 1;
            fgFecundityMatrix.Cols.Count = stageContainer.StagesList.Count + 1;
            fgFertilityMatrix.Cols.Count = stageContainer.StagesList.Count + 1;

            fgProjectionMatrix.Rows.Count = stageContainer.StagesList.Count + 1;
            fgTransitionMatrix.Rows.Count = stageContainer.StagesList.Count + 1;
            fgFecundityMatrix.Rows.Count = stageContainer.StagesList.Count + 1;
            fgFertilityMatrix.Rows.Count = stageContainer.StagesList.Count + 1;

            // Every matrix is square over the same stages, so each label goes on both axes at the
            // same offset.
            for (int i = 0; i < stageContainer.StagesList.Count; i++)
            {
                fgProjectionMatrix[0, i + 1] = stageContainer.StagesList[i].StageLabel;
                fgProjectionMatrix[i + 1, 0] = stageContainer.StagesList[i].StageLabel;

                fgTransitionMatrix[0, i + 1] = stageContainer.StagesList[i].StageLabel;
                fgTransitionMatrix[i + 1, 0] = stageContainer.StagesList[i].StageLabel;

                fgFecundityMatrix[0, i + 1] = stageContainer.StagesList[i].StageLabel;
                fgFecundityMatrix[i + 1, 0] = stageContainer.StagesList[i].StageLabel;

                fgFertilityMatrix[0, i + 1] = stageContainer.StagesList[i].StageLabel;
                fgFertilityMatrix[i + 1, 0] = stageContainer.StagesList[i].StageLabel;
            }

            // Cell (i+1, j+1) reads entry i from stage j, so each grid column lists one stage's
            // values. ProjectionMatrix is read as [j, i] to follow the same layout. For example,
            // ProjectionMatrix[0, 2] = 0.25 appears at grid row 3, column 1 as "0.250".
            for (int i = 0; i < stageContainer.StagesList.Count; i++)
                for (int j = 0; j < stageContainer.StagesList.Count; j++)
                {
                    // The "0.000" format rounds to three places, so 0.12345 shows as "0.123". The
                    // grids therefore hold text, not the numbers themselves.
                    fgProjectionMatrix[i + 1, j + 1] = stageContainer.ProjectionMatrix[j, i].ToString("0.000");
                    fgTransitionMatrix[i + 1, j + 1] = stageContainer.StagesList[j].TransitionList[i].ToString("0.000");
                    fgFecundityMatrix[i + 1, j + 1] = stageContainer.StagesList[j].MxList[i].ToString("0.000");
                    fgFertilityMatrix[i + 1, j + 1] = stageContainer.StagesList[j].FertilityList[i].ToString("0.000");
                }

            // Spill merging lets long header text in row 0 run into empty neighbouring cells.
            // Merging is enabled only on that row.
            fgProjectionMatrix.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            fgProjectionMatrix.Rows[0].AllowMerging = true;

            fgTransitionMatrix.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            fgTransitionMatrix.Rows[0].AllowMerging = true;

            fgFecundityMatrix.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            fgFecundityMatrix.Rows[0].AllowMerging = true;

            fgFertilityMatrix.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Spill;
            fgFertilityMatrix.Rows[0].AllowMerging = true;

            C1.Win.C1FlexGrid.CellStyle newStyle;

            newStyle = fgTransitionMatrix.Styles.Add("normal");

            // The value-cell style is the transition grid's Normal style with its text centred.
            // That one style object is then applied to all four grids.
            newStyle = fgTransitionMatrix.Styles.Normal;
            newStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;

            // The grids are square, so the column count bounds both loops. SetCellStyle takes the
            // row first, so (j, i) reaches every value cell but skips the fixed header row and
            // column.
            for (int i = 1; i < fgProjectionMatrix.Cols.Count; i++)
                for (int j = 1; j < fgProjectionMatrix.Cols.Count; j++)
                {
                    fgProjectionMatrix.SetCellStyle(j, i, newStyle);
                    fgTransitionMatrix.SetCellStyle(j, i, newStyle);
                    fgFecundityMatrix.SetCellStyle(j, i, newStyle);
                    fgFertilityMatrix.SetCellStyle(j, i, newStyle);
                }

            // TextAlignFixed centres the fixed cells of each column, including the label column at
            // index 0.
            for (int j = 0; j < fgProjectionMatrix.Cols.Count; j++)
            {
                fgProjectionMatrix.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                fgTransitionMatrix.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                fgFecundityMatrix.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                fgFertilityMatrix.Cols[j].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            }

            // Cells that hold an edited value get a light blue background, centred text and a bold
            // version of the form's font.
            C1.Win.C1FlexGrid.CellStyle changedStyle = fgTransitionMatrix.Styles.Add("changed");
            changedStyle.BackColor = Color.LightBlue;
            changedStyle.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
            changedStyle.Font = new Font(this.Font, FontStyle.Bold);

            // Each change record belongs to stage i and names an entry by stageIndex. It marks row
            // stageIndex+1, column i+1, which matches the fill layout above. The variable field
            // chooses the grid; any other variable kind marks nothing, and the projection grid is
            // never highlighted.
            for (int i = 0; i < stageContainer.StagesList.Count; i++)
                for (int chg = 0; chg < stageContainer.StagesList[i].Changes.Count; chg++)
                    if (stageContainer.StagesList[i].Changes[chg].variable == DemoEnums.VariableModified.Transition)
                        fgTransitionMatrix.SetCellStyle((int)stageContainer.StagesList[i].Changes[chg].stageIndex + 1, (int)i + 1, changedStyle);
                    else if (stageContainer.StagesList[i].Changes[chg].variable == DemoEnums.VariableModified.Mx)
                        fgFecundityMatrix.SetCellStyle((int)stageContainer.StagesList[i].Changes[chg].stageIndex + 1, (int)i + 1, changedStyle);
                    else if (stageContainer.StagesList[i].Changes[chg].variable == DemoEnums.VariableModified.Fertility)
                        fgFertilityMatrix.SetCellStyle((int)stageContainer.StagesList[i].Changes[chg].stageIndex + 1, (int)i + 1, changedStyle);
            // Sizing is done last so that column widths fit the final text, including the bold
            // highlighted cells.
            fgProjectionMatrix.AutoSizeCols();
            fgTransitionMatrix.AutoSizeCols();
            fgFecundityMatrix.AutoSizeCols();
            fgFertilityMatrix.AutoSizeCols();
        }

        /// <summary>
        /// In string-editing mode, editPMxBtn gets the click first; if it returns true, the export
        /// is skipped. A null sender always exports.
        /// </summary>
        private void btnMaleStagesProjMatrixExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            ExportTable(fgMaleProjectionMatrix);
        }

        private void btnFemaleStagesProjMatrixExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null) && m_Project.editPMxBtn(this.Name, (Button)sender)) return;
            ExportTable(fgFemaleProjectionMatrix);
        }

        /// <summary>
        /// In string-editing mode the label's text is offered for editing, but the matrix editor
        /// still opens afterwards. The male caption edits the monoecious container when the
        /// demography is monoecious, because that container uses the male tab.
        /// </summary>
        private void lblMaleGenericStagesTransitionMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            if (m_Demog.IsMonoeciousDemography)
            {
                EditStageMatrix(m_Demog.MonoeciousGenericStages, DemoEnums.StageMatrix.Transition);
            }
            else
            {
                EditStageMatrix(m_Demog.MaleGenericStages, DemoEnums.StageMatrix.Transition);
            }
        }
        private void lblMaleGenericStagesFecundityMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            if (m_Demog.IsMonoeciousDemography)
            {
                EditStageMatrix(m_Demog.MonoeciousGenericStages, DemoEnums.StageMatrix.Fecundity);
            }
            else
            {
                EditStageMatrix(m_Demog.MaleGenericStages, DemoEnums.StageMatrix.Fecundity);
            }
        }
        private void lblMaleGenericStagesFertilityMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            if (m_Demog.IsMonoeciousDemography)
            {
                EditStageMatrix(m_Demog.MonoeciousGenericStages, DemoEnums.StageMatrix.Fertility);
            }
            else
            {
                EditStageMatrix(m_Demog.MaleGenericStages, DemoEnums.StageMatrix.Fertility);
            }
        }
        /// <summary>
        /// Female captions always edit the female container; a monoecious demography never uses the
        /// female tab.
        /// </summary>
        private void lblFemaleGenericStagesTransitionMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            EditStageMatrix(m_Demog.FemaleGenericStages, DemoEnums.StageMatrix.Transition);
        }
        private void lblFemaleGenericStagesFecundityMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            EditStageMatrix(m_Demog.FemaleGenericStages, DemoEnums.StageMatrix.Fecundity);
        }
        private void lblFemaleGenericStagesFertilityMatrix_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && (sender != null)) m_Project.editPMxLbl(this.Name, (Label)sender);

            EditStageMatrix(m_Demog.FemaleGenericStages, DemoEnums.StageMatrix.Fertility);
        }

        /// <summary>
        /// Runs the editor on a container, then passes the result on. The container is updated
        /// first, then written and used to refresh the demography; that happens before the tabs are
        /// redrawn, so they show the edited values.
        /// </summary>
        private void EditStageMatrix(Demography.GenericStageContainer stageContainer, DemoEnums.StageMatrix matrixType)
        {
            // The editor receives the container itself and the matrix type to edit. The steps
            // below work from the container's state once the constructor returns.
            frmEditStageMatrix addNew = new frmEditStageMatrix(PMxWarning.StringLibrary.LookupValueFromKey("Edit Matrix"), m_Project, stageContainer, matrixType);
            // Runs before the file write and the demography update, which both read from the
            // container.
            stageContainer.UpdateGenericStagesAfterEdit();
            stageContainer.WriteStagesToDatFile(m_Demog.WorkingFolder);
            m_Demog.UpdateAfterStageTableChange();
            // SetAllTabs runs before the captions are reset, so captions reflect any flags the
            // edit changed.
            SetAllTabs();
            SetTabAndTableLabelsForGenericStageTab(stageContainer);
            // The edit changes the stage matrices, so stochastic results computed earlier are
            // flagged as out of date.
            StochasticOutdated();
        }

        /// <summary>
        /// Sets the tab title, the projection caption, the three editable matrix captions and the
        /// note for the tab that matches the container's Sex. A container that is neither male nor
        /// female writes to the male controls.
        /// </summary>
        private void SetTabAndTableLabelsForGenericStageTab(Demography.GenericStageContainer stageContainer)
        {
            // Three asterisks after the tab title show that the container was imported or
            // modified; otherwise the plain title is restored.
            if (stageContainer.IsImported || stageContainer.IsModified)
            {
                if (stageContainer.Sex == SexCode.Male)
                {
                    tbpGenericStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Male Stages") + "***";
                }
                else if (stageContainer.Sex == SexCode.Female)
                {
                    tbpGenericStagesFemale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Female Stages") + "***";
                }
                else
                {
                    // Neither male nor female: the single tab shares the male page, titled simply
                    // "Stages".
                    tbpGenericStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Stages") + "***";
                }
            }
            else
            {
                if (stageContainer.Sex == SexCode.Male)
                {
                    tbpGenericStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Male Stages"); ;
                }
                else if (stageContainer.Sex == SexCode.Female)
                {
                    tbpGenericStagesFemale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Female Stages"); ;
                }
                else
                {
                    tbpGenericStagesMale.Text = PMxWarning.StringLibrary.LookupValueFromKey("Stages"); ;
                }
            }

            // The projection caption has no imported variant, since it is not edited directly.
            if (stageContainer.Sex == SexCode.Male)
            {
                lblMaleGenericStagesProjectionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Projection Matrix");
            }
            else if (stageContainer.Sex == SexCode.Female)
            {
                lblFemaleGenericStagesProjectionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Projection Matrix");
            }
            else
            {
                lblMaleGenericStagesProjectionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Projection Matrix");
            }

            // Each matrix caption reads "Imported" according to its own flag, so one container can
            // show imported and computed matrices side by side.
            if (stageContainer.Sex == SexCode.Male)
            {
                if (stageContainer.TransitionsImported)
                    lblMaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Imported Transition Matrix (click to edit)");
                else
                    lblMaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Transition Matrix (click to edit)");

                if (stageContainer.MxImported)
                    lblMaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Imported Fecundity (Mx) Matrix (click to edit)");
                else
                    lblMaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Fecundity (Mx) Matrix (click to edit)");

                if (stageContainer.FertilitiesImported)
                    lblMaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Imported Fertility Matrix (click to edit)");
                else
                    lblMaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Males: Fertility Matrix (click to edit)");
            }
            else if (stageContainer.Sex == SexCode.Female)
            {
                if (stageContainer.TransitionsImported)
                    lblFemaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Imported Transition Matrix (click to edit)");
                else
                    lblFemaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Transition Matrix (click to edit)");

                if (stageContainer.MxImported)
                    lblFemaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Imported Fecundity (Mx) Matrix (click to edit)");
                else
                    lblFemaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Fecundity (Mx) Matrix (click to edit)");

                if (stageContainer.FertilitiesImported)
                    lblFemaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Imported Fertility Matrix (click to edit)");
                else
                    lblFemaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Females: Fertility Matrix (click to edit)");
            }
            else
            {
                if (stageContainer.TransitionsImported)
                    lblMaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Imported Transition Matrix (click to edit)");
                else
                    lblMaleGenericStagesTransitionMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Transition Matrix (click to edit)");

                if (stageContainer.MxImported)
                    lblMaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Imported Fecundity (Mx) Matrix (click to edit)");
                else
                    lblMaleGenericStagesFecundityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Fecundity (Mx) Matrix (click to edit)");

                if (stageContainer.FertilitiesImported)
                    lblMaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Imported Fertility Matrix (click to edit)");
                else
                    lblMaleGenericStagesFertilityMatrix.Text = PMxWarning.StringLibrary.LookupValueFromKey("Fertility Matrix (click to edit)");
            }

            // The same note goes to the female label only for a female container; male and all
            // other containers use the male label.
            string note = PMxWarning.StringLibrary.LookupValueFromKey("Note: stage-based estimates of R0 and T are expected to be less accurate than estimates of r and lambda");
            if (stageContainer.Sex == SexCode.Female)
            {
                lblFemaleGenericStagesNote.Text = note;
            }
            else
            {
                lblMaleGenericStagesNote.Text = note;
            }
        }

        /// <summary>
        /// Standard disposal: designer components are released only when disposing is true, and the
        /// base form is always disposed after them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
