/*
 * Builds the plan editor in code. The constructor stacks labelled boxes downward from a running y
 * position and fills a grid with one row per entry of the plan's Males list. The OK handler parses
 * every box and grid cell into locals and checks the time settings. Only then does it copy them
 * into the plan object it was given, so the caller's plan is changed in place. The demography's
 * plan collection is told of the change last, after all fields are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Demography;
using PMxCoreData;

namespace PMx
{
    /// <summary>
    /// Edits one add/remove plan: its name, when it applies, how its numbers are read, and the
    /// males and females added (positive) or removed (negative) in each age class. OK writes the
    /// values into the plan; a new plan is then added to the demography's plans, an existing one
    /// makes the plans recalculate.
    /// </summary>
    public class frmAddRemovePlan : Form
    {
        private PMxProject m_Project;
        private AddRemoveType m_Plan;
        private DemographyType m_Demog;

        private TextBox txtName;
        private TextBox txtStart;
        private TextBox txtStop;
        private TextBox txtInterval;
        private CheckBox cbActive;
        private CheckBox cbApplyToReproPlan;
        private CheckBox cbIsProportion;
        private DataGridView dgvAgeClasses;
        private Button btnOK;
        private Button btnCancel;

        public frmAddRemovePlan(PMxProject proj, AddRemoveType plan, DemographyType demog)
        {
            m_Project = proj;
            m_Plan = plan;
            m_Demog = demog;
            PMxStrings s = m_Project.StringLibrary;

            Text = s.LookupValueFromKey("Add/Remove Plan");
            DialogLayout.Frame(this, false);
            ClientSize = new Size(420, 520);

            // Each labelled row takes 30 pixels: Name at 12, Start at 42, Stop at 72 and Interval
            // at 102, then the proportion box at 132 and the grid at 160.
            int y = 12;
            txtName = DialogLayout.LabelledBox(this, s.LookupValueFromKey("Name"), plan.Name ?? "", y, 288);
            y += 30;
            txtStart = DialogLayout.LabelledBox(this, s.LookupValueFromKey("Start"), plan.StartTime.ToString(), y, 60);
            y += 30;
            txtStop = DialogLayout.LabelledBox(this, s.LookupValueFromKey("Stop"), plan.StopTime.ToString(), y, 60);
            y += 30;
            txtInterval = DialogLayout.LabelledBox(this, s.LookupValueFromKey("Interval"), plan.Interval.ToString(), y, 60);
            Controls.Add(new Label { Text = s.LookupValueFromKey("time steps"), Location = new Point(186, y + 3), AutoSize = true });

            cbActive = new CheckBox { Text = s.LookupValueFromKey("Enable"), Checked = plan.Active, Location = new Point(280, 44), AutoSize = true };
            cbApplyToReproPlan = new CheckBox { Text = s.LookupValueFromKey("Affect RP"), Checked = plan.ApplyToReproPlan, Location = new Point(280, 74), AutoSize = true };
            y += 30;
            cbIsProportion = new CheckBox { Text = s.LookupValueFromKey("Numbers are proportions"), Checked = plan.IsProportion, Location = new Point(12, y), AutoSize = true };
            Controls.AddRange(new Control[] { cbActive, cbApplyToReproPlan, cbIsProportion });
            y += 28;

            // With y at 160, the grid is 520 - 160 - 50 = 310 high and ends at 470, above the
            // buttons placed at 484; anchoring on all sides lets it grow with the window.
            dgvAgeClasses = new DataGridView
            {
                Location = new Point(12, y),
                Size = new Size(396, 520 - y - 50),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dgvAgeClasses.Columns.Add("AgeClass", s.LookupValueFromKey("Age Class"));
            dgvAgeClasses.Columns.Add("Males", s.LookupValueFromKey("Males"));
            dgvAgeClasses.Columns.Add("Females", s.LookupValueFromKey("Females"));
            // Only the count columns can be edited; the label column is never read back.
            dgvAgeClasses.Columns[0].ReadOnly = true;
            // Rows can be neither added nor deleted, so the grid keeps exactly one row per Males
            // entry and the OK loop writes back to the same indices; Females is read at those
            // indices too, so it must be at least as long.
            for (int i = 0; i < plan.Males.Count; i++)
            {
                // Age classes are labelled as on the life tables; without an age structure the
                // index is shown.
                string label = i.ToString();
                // The label comes from the age structure only when one exists and has a display
                // value for this index; with three display values, for example, the fourth row is
                // labelled 3.
                if (m_Demog.AgeStructure != null && i < ((AgeClassType)m_Demog.AgeStructure).DisplayAgeClassAs.Count)
                    label = ((AgeClassType)m_Demog.AgeStructure).DisplayAgeClassAs[i].ToString("0");
                dgvAgeClasses.Rows.Add(label, plan.Males[i].ToString(), plan.Females[i].ToString());
            }
            Controls.Add(dgvAgeClasses);

            DialogLayout.OkCancel(this, s, 252, 484, true, out btnOK, out btnCancel);
            btnOK.Click += btnOK_Click;
        }

        /// <summary>
        /// Every value is checked before any is written, so a bad entry leaves the plan unchanged
        /// and the window open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int start, stop, interval;
            List<double> males = new List<double>();
            List<double> females = new List<double>();
            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text, and the catch turns that
                // into the Invalid data warning.
                start = Convert.ToInt32(txtStart.Text);
                stop = Convert.ToInt32(txtStop.Text);
                interval = Convert.ToInt32(txtInterval.Text);
                foreach (DataGridViewRow row in dgvAgeClasses.Rows)
                {
                    // Cells are read by column position, 1 for males and 2 for females; a cell
                    // whose value is null converts to 0 rather than throwing.
                    males.Add(Convert.ToDouble(row.Cells[1].Value));
                    females.Add(Convert.ToDouble(row.Cells[2].Value));
                }
            }
            catch
            {
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Invalid data")).DisplayMessage();
                return;
            }
            // IsYearForPlan steps from start by the interval, so the interval must be positive.
            if (start < 0 || stop < start || interval < 1)
            {
                // Start 5 with Stop 3, or an interval of 0, ends here.
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Start must be 0 or more, Stop not before Start, and Interval at least 1")).DisplayMessage();
                return;
            }

            m_Plan.Name = txtName.Text.Trim();
            m_Plan.StartTime = start;
            m_Plan.StopTime = stop;
            m_Plan.Interval = interval;
            m_Plan.Active = cbActive.Checked;
            m_Plan.ApplyToReproPlan = cbApplyToReproPlan.Checked;
            m_Plan.IsProportion = cbIsProportion.Checked;
            for (int i = 0; i < males.Count; i++)
            {
                m_Plan.Males[i] = males[i];
                m_Plan.Females[i] = females[i];
            }
            // The flag is cleared before the plan is added, so editing the same plan object again
            // takes the UpdatePlan path instead of adding it a second time.
            if (m_Plan.IsNewPlan)
            {
                m_Plan.IsNewPlan = false;
                m_Demog.AddRemovePlans.AddPlan(m_Plan);
            }
            else
            {
                m_Demog.AddRemovePlans.UpdatePlan();
            }
            // Setting DialogResult is what closes the modal dialog and reports OK to the caller;
            // it is reached only after the plan and its collection are updated.
            DialogResult = DialogResult.OK;
        }
    }
}
