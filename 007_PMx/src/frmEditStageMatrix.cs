using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Demography;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Edits one matrix (transitions, fecundities or fertilities) of a generic stage container in
    /// place. Column j is the stage the flow comes from and row i the stage it goes to. The
    /// window is shown modally by its constructor; on OK each changed value is recorded as a
    /// change of its stage and written into the container, and the caller rebuilds from there.
    /// </summary>
    public class frmEditStageMatrix : Form
    {
        private PMxProject m_Project;
        private GenericStageContainer m_Stages;
        private DemoEnums.VariableModified m_Variable;
        private DataGridView dgvMatrix;
        private Button btnOK;
        private Button btnCancel;

        public frmEditStageMatrix(string title, PMxProject proj, GenericStageContainer stageContainer, DemoEnums.StageMatrix matrixType)
        {
            m_Project = proj;
            m_Stages = stageContainer;
            if (matrixType == DemoEnums.StageMatrix.Transition) m_Variable = DemoEnums.VariableModified.Transition;
            else if (matrixType == DemoEnums.StageMatrix.Fecundity) m_Variable = DemoEnums.VariableModified.Mx;
            else m_Variable = DemoEnums.VariableModified.Fertility;
            PMxStrings s = m_Project.StringLibrary;

            Text = title + ": " + s.LookupValueFromKey(matrixType.ToString());
            DialogLayout.Frame(this, false);
            int n = m_Stages.StagesList.Count;
            ClientSize = new Size(Math.Min(900, 140 + 90 * n), Math.Min(600, 110 + 24 * n));

            Controls.Add(new Label { Text = s.LookupValueFromKey("Columns are the stage of origin, rows the stage reached"),
                Location = new Point(12, 8), AutoSize = true });
            dgvMatrix = new DataGridView
            {
                Location = new Point(12, 30),
                Size = new Size(ClientSize.Width - 24, ClientSize.Height - 76),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersWidth = 120
            };
            for (int j = 0; j < n; j++)
                dgvMatrix.Columns.Add("Stage" + j.ToString(), m_Stages.StagesList[j].StageLabel);
            for (int i = 0; i < n; i++)
            {
                object[] values = new object[n];
                for (int j = 0; j < n; j++)
                    values[j] = valueOf(j, i).ToString("0.0000");
                int row = dgvMatrix.Rows.Add(values);
                dgvMatrix.Rows[row].HeaderCell.Value = m_Stages.StagesList[i].StageLabel;
            }
            Controls.Add(dgvMatrix);

            DialogLayout.OkCancel(this, s, ClientSize.Width - 174, ClientSize.Height - 38, true, out btnOK, out btnCancel);
            btnOK.Click += btnOK_Click;

            ShowDialog();
        }

        /// <summary>
        /// The value for the flow from stage j into stage i in the matrix being edited.
        /// </summary>
        private double valueOf(int j, int i)
        {
            GenericStage stage = m_Stages.StagesList[j];
            if (m_Variable == DemoEnums.VariableModified.Transition) return stage.TransitionList[i];
            if (m_Variable == DemoEnums.VariableModified.Mx) return stage.MxList[i];
            return stage.FertilityList[i];
        }

        /// <summary>
        /// All cells are read first, so a bad entry changes nothing and keeps the window open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int n = m_Stages.StagesList.Count;
            double[,] values = new double[n, n];
            try
            {
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                    {
                        values[i, j] = Convert.ToDouble(dgvMatrix.Rows[i].Cells[j].Value);
                        if (values[i, j] < 0) throw new FormatException();
                    }
            }
            catch
            {
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Please enter a value of 0 or more")).DisplayMessage();
                return;
            }
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                {
                    double from = valueOf(j, i);
                    // Values are compared as shown, so an untouched cell is not recorded as a change.
                    if (from.ToString("0.0000") == values[i, j].ToString("0.0000")) continue;
                    m_Stages.StagesList[j].RecordChange(m_Variable, i, m_Stages.StagesList[i].StageLabel, from, values[i, j]);
                    m_Stages.StagesList[j].UpdateList(m_Variable, i, values[i, j]);
                }
            DialogResult = DialogResult.OK;
        }
    }
}
