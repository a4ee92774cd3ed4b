/*
 * Moves demographic assumptions between the settings tab's controls and a DemographicAssumptions
 * object, in both directions. SetTabSettings fills the fixed lists once, then calls
 * writeSettingsToForm, which Get Defaults also uses to show the defaults without applying them.
 * Implement Changes parses every box through readSettingsFromForm, then has the main window
 * rebuild the demography and goals. Detailed output is the only setting applied the moment it
 * changes. Validating handlers check each box's range as focus leaves it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Demography;
using PMxCoreData;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        #region Settings tab
        /// <summary>
        /// Fills the settings tab from the demography's current assumptions.
        /// </summary>
        private void SetTabSettings()
        {
            // A negative settingsTab index leaves the controls untouched.
            if (settingsTab < 0) return;
            // Both unit lists follow the order of AgeClassUnitType, so an item's index is the
            // unit's value.
            if (cboAgeClassUnit.Items.Count == 0)
                foreach (string unit in Enum.GetNames(typeof(AgeClassUnitType)))
                    cboAgeClassUnit.Items.Add(m_Project.StringLibrary.LookupValueFromKey(unit));
            if (cboAgeReportUnit.Items.Count == 0)
                foreach (string unit in Enum.GetNames(typeof(AgeClassUnitType)))
                    cboAgeReportUnit.Items.Add(m_Project.StringLibrary.LookupValueFromKey(unit));
            // The parentage choices follow the order of ProbAssumptions; Undefined is not offered.
            if (cboMultipleParents.Items.Count == 0)
            {
                // readSettingsFromForm casts index i to (ProbAssumptions)i, so this order must
                // match those members' values.
                cboMultipleParents.Items.Add(m_Project.StringLibrary.LookupValueFromKey(ProbAssumptions.ProbParents.ToString()));
                cboMultipleParents.Items.Add(m_Project.StringLibrary.LookupValueFromKey(ProbAssumptions.LikelyParents.ToString()));
                cboMultipleParents.Items.Add(m_Project.StringLibrary.LookupValueFromKey(ProbAssumptions.OmitUncertain.ToString()));
            }

            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                lblStageSetting.Text = m_Project.StringLibrary.LookupValueFromKey("Demography based on stages");
                lblStageSetting.Visible = true;
            }
            else
            {
                lblStageSetting.Visible = false;
            }
            // Set before writeSettingsToForm; its CheckedChanged handler then returns early,
            // because the box already matches the assumptions.
            cbSettingsDetailedOutput.Checked = m_Demog.DemoAssumptions.IsDetailedOutput;
            writeSettingsToForm(m_Demog.DemoAssumptions);
        }

        /// <summary>
        /// Shows one set of assumptions in the settings controls; nothing is applied until
        /// "Implement Changes".
        /// </summary>
        private void writeSettingsToForm(DemographicAssumptions da)
        {
            // Each radio is set from its own test, so a later call with other assumptions, as from
            // Get Defaults, moves the selection.
            radioBirthFlowPulse.Checked = da.BirthFlowType == DemoEnums.BirthFlowType.Pulse;
            radioContinous.Checked = da.BirthFlowType == DemoEnums.BirthFlowType.Continuous;
            rbUnkMxProportion.Checked = da.AddUnknownAgedReproductionInProportion;
            rbUnkMxExclude.Checked = !da.AddUnknownAgedReproductionInProportion;
            rbUseActualSex.Checked = da.SexOfBirths == DemoEnums.AssigningSexToBirths.UseActualSex;
            rbSexAssignedInProp.Checked = da.SexOfBirths == DemoEnums.AssigningSexToBirths.UseProbBirthMaleForAll;
            txtLTPropBirthMale.Text = da.LifeTablePropBirthMale.ToString();
            txtProbUnknownSexMale.Text = da.PropUnknownSexMale.ToString();
            txtProjectionProbBirthsMale.Text = da.ProjectionsPropBirthsMale.ToString();
            txtPadN.Text = da.PadN.ToString();
            txtEarlyMortality.Text = da.EarlyMortDays.ToString();
            txtAgeClassDuration.Text = da.UDACDuration.ToString();
            // Relies on SetTabSettings having filled the unit lists in enum order; an index past
            // the items throws ArgumentOutOfRangeException.
            cboAgeClassUnit.SelectedIndex = (int)da.UDACUnit;
            cboAgeReportUnit.SelectedIndex = (int)da.AgeReportingUnit;
            // A MultParents value past the three offered items clears the selection to -1, and
            // readSettingsFromForm then leaves da.MultParents as it is.
            cboMultipleParents.SelectedIndex = (int)da.MultParents < cboMultipleParents.Items.Count ? (int)da.MultParents : -1;
            txtYearsProject.Text = da.ProjectNUnits.ToString();
            txtNIterations.Text = da.NSimulations.ToString();
            // A CI value other than these four leaves every radio unchecked, which reads back as
            // 95.
            radioCI95.Checked = da.CI == DemoEnums.ConfidenceInterval.is95;
            radioCI90.Checked = da.CI == DemoEnums.ConfidenceInterval.is90;
            radioCI75.Checked = da.CI == DemoEnums.ConfidenceInterval.is75;
            radioCI68.Checked = da.CI == DemoEnums.ConfidenceInterval.is68;
            // Shown with one decimal, so applying writes back the rounded value: 1.26 becomes 1.3.
            txtSettingsAverageFemalePerMale.Text = da.AverageMalePerFemaleMx.ToString("0.0");
            txtSettingsMaxLamYearStart.Text = da.MaxLambdaStartYear.ToString();
            txtSettingsMaxLamSequence.Text = da.MaxLambdaConsecutiveYears.ToString();
            txtSettingsMaxLamMinN.Text = da.MaxLambdaMinN.ToString();
            txtMaxN.Text = da.MaxProjectionN.ToString();
        }

        /// <summary>
        /// Copies the settings controls into the assumptions. Each text box has been checked by
        /// its Validating handler; a value that still does not parse leaves the assumptions as
        /// they were and returns false.
        /// </summary>
        private bool readSettingsFromForm(DemographicAssumptions da)
        {
            // Every box is parsed into locals before any assignment; that order is what leaves da
            // untouched when one fails.
            try
            {
                // Convert parses with the current culture and throws on text that is not a number
                // or that overflows; the catch turns that into badData's message.
                double ltPropMale = Convert.ToDouble(txtLTPropBirthMale.Text);
                double unkSexMale = Convert.ToDouble(txtProbUnknownSexMale.Text);
                double projPropMale = Convert.ToDouble(txtProjectionProbBirthsMale.Text);
                int padN = Convert.ToInt32(txtPadN.Text);
                int earlyMort = Convert.ToInt32(txtEarlyMortality.Text);
                int udacDuration = Convert.ToInt32(txtAgeClassDuration.Text);
                int projectN = Convert.ToInt32(txtYearsProject.Text);
                int nSims = Convert.ToInt32(txtNIterations.Text);
                double mxRatio = Convert.ToDouble(txtSettingsAverageFemalePerMale.Text);
                int lamStart = Convert.ToInt32(txtSettingsMaxLamYearStart.Text);
                int lamSequence = Convert.ToInt32(txtSettingsMaxLamSequence.Text);
                int lamMinN = Convert.ToInt32(txtSettingsMaxLamMinN.Text);
                int maxN = Convert.ToInt32(txtMaxN.Text);

                da.BirthFlowType = radioBirthFlowPulse.Checked ? DemoEnums.BirthFlowType.Pulse : DemoEnums.BirthFlowType.Continuous;
                da.AddUnknownAgedReproductionInProportion = rbUnkMxProportion.Checked;
                da.SexOfBirths = rbUseActualSex.Checked ? DemoEnums.AssigningSexToBirths.UseActualSex : DemoEnums.AssigningSexToBirths.UseProbBirthMaleForAll;
                da.LifeTablePropBirthMale = ltPropMale;
                da.PropUnknownSexMale = unkSexMale;
                da.ProjectionsPropBirthsMale = projPropMale;
                da.PadN = padN;
                da.EarlyMortDays = earlyMort;
                da.UDACDuration = udacDuration;
                // A list with no selection (-1) keeps the current value instead of casting -1.
                if (cboAgeClassUnit.SelectedIndex >= 0) da.UDACUnit = (AgeClassUnitType)cboAgeClassUnit.SelectedIndex;
                if (cboAgeReportUnit.SelectedIndex >= 0) da.AgeReportingUnit = (AgeClassUnitType)cboAgeReportUnit.SelectedIndex;
                if (cboMultipleParents.SelectedIndex >= 0) da.MultParents = (ProbAssumptions)cboMultipleParents.SelectedIndex;
                da.ProjectNUnits = projectN;
                da.NSimulations = nSims;
                // Tested in this order with 95 as the fallback, so an unchecked group gives 95.
                if (radioCI90.Checked) da.CI = DemoEnums.ConfidenceInterval.is90;
                else if (radioCI75.Checked) da.CI = DemoEnums.ConfidenceInterval.is75;
                else if (radioCI68.Checked) da.CI = DemoEnums.ConfidenceInterval.is68;
                else da.CI = DemoEnums.ConfidenceInterval.is95;
                da.AverageMalePerFemaleMx = mxRatio;
                da.MaxLambdaStartYear = lamStart;
                da.MaxLambdaConsecutiveYears = lamSequence;
                da.MaxLambdaMinN = lamMinN;
                da.MaxProjectionN = maxN;
                // Written here too, although its own handler has already applied it.
                da.IsDetailedOutput = cbSettingsDetailedOutput.Checked;
                return true;
            }
            catch
            {
                badData.DisplayMessage();
                return false;
            }
        }

        /// <summary>
        /// Applies the settings: the demography is rebuilt from the new assumptions through the
        /// main window, which then redraws this window.
        /// </summary>
        private void btnSettingsOK_Click(object sender, EventArgs e)
        {
            // While strings are being edited, a click edits the button's caption, and the handler
            // stops if editPMxBtn returns true.
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            DemographicAssumptions da = m_Demog.DemoAssumptions;
            // Stops before anything else if a box fails to parse; da is still unchanged then.
            if (!readSettingsFromForm(da)) return;
            // Runs after da holds the new values, so the check sees the edited birth flow.
            checkAC0NoMx(da);
            // Recomputed from the new values, so typing the defaults back in marks the assumptions
            // as default again.
            da.IsDefaultAssumptions = DemographyType.IsAssumptionsEqualDefault(da);
            IsSettingsChange = true;

            Cursor.Current = Cursors.WaitCursor;
            m_frmMain.ForceUpdate_Demog = true;
            m_frmMain.ForceUpdate_Goals = true;
            m_frmMain.ForceUpdates();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the default assumptions in the controls; they take effect with "Implement
        /// Changes".
        /// </summary>
        private void btnSettingsGetDefaults_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            writeSettingsToForm(m_Demog.DefaultAssumptions);
            // Unlike the other controls, setting this box raises CheckedChanged, which applies the
            // default detailed-output setting at once and saves it.
            cbSettingsDetailedOutput.Checked = m_Demog.DefaultAssumptions.IsDetailedOutput;
        }

        /// <summary>
        /// Appends every demographic setting to the project notes on the main window.
        /// </summary>
        private void btnDemogSettingsToNotes_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            m_frmMain.rtfReport.AppendText("\r\n" + m_Project.StringLibrary.LookupValueFromKey("Demography Settings") + "\r\n" +
                m_Demog.WriteDemogSettingstoText().Replace("\n", "\r\n"));
        }

        /// <summary>
        /// Detailed output adds columns to the life tables and writes extra files, so the change
        /// takes effect at once and the tables are redrawn.
        /// </summary>
        private void cbSettingsDetailedOutput_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings) return;
            // Returns when the box already matches, as when SetTabSettings sets it; otherwise that
            // would rewrite the project file and redraw every tab.
            if (cbSettingsDetailedOutput.Checked == m_Demog.DemoAssumptions.IsDetailedOutput) return;
            m_Demog.DemoAssumptions.IsDetailedOutput = cbSettingsDetailedOutput.Checked;
            m_Demog.DemoAssumptions.IsDefaultAssumptions = DemographyType.IsAssumptionsEqualDefault(m_Demog.DemoAssumptions);
            IsSettingsChange = true;
            // Saved to the project file at once, unlike the other settings, which wait for
            // Implement Changes.
            m_Demog.WriteDemogSettingstoProjectFile();
            SetAllTabs();
        }

        /// <summary>
        /// Choosing continuous birth flow warns when the age classes now entered would put
        /// reproduction into age class 0.
        /// </summary>
        private void radioBirthFlowType_Click(object sender, EventArgs e)
        {
            // In string-editing mode the click only edits the radio's caption.
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxRadio(Name, (RadioButton)sender);
                return;
            }
            // Only a switch to continuous from a different flow in force is checked, so choosing
            // the current flow gives no warning.
            if (radioContinous.Checked && m_Demog.DemoAssumptions.BirthFlowType != DemoEnums.BirthFlowType.Continuous)
            {
                // A separate DemographicAssumptions with continuous flow goes to checkAC0NoMx, so
                // m_Demog.DemoAssumptions stays as it was.
                DemographicAssumptions continuous = new DemographicAssumptions();
                continuous.BirthFlowType = DemoEnums.BirthFlowType.Continuous;
                checkAC0NoMx(continuous);
            }
        }
        #endregion

        #region Settings validation
        /// <summary>
        /// Age class duration and the maximum-lambda criteria take whole numbers above 0.
        /// </summary>
        private void txtAgeClassDuration_Validating_1(object sender, CancelEventArgs e)
        {
            // Setting e.Cancel keeps focus in the box until the value is acceptable; 0 and
            // negatives are both rejected.
            if (ConvertToInt(((TextBox)sender).Text) <= 0)
            {
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number greater than 0")).DisplayMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Padding age classes and early-mortality days take whole numbers of 0 or more.
        /// </summary>
        private void txtPadN_Validating(object sender, CancelEventArgs e)
        {
            // 0 passes here; only negatives cancel.
            if (ConvertToInt(((TextBox)sender).Text) < 0)
            {
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number of 0 or more")).DisplayMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The number of simulations takes the same rule: a whole number above 0.
        /// </summary>
        private void txtNIterations_Validating(object sender, CancelEventArgs e)
        {
            txtAgeClassDuration_Validating_1(sender, e);
        }

        /// <summary>
        /// Projections run for 1 to 100 time steps, the range the demography accepts.
        /// </summary>
        private void txtYearsProject_Validating(object sender, CancelEventArgs e)
        {
            // Reads txtYearsProject directly rather than sender; 0 and 101 are both rejected.
            int n = ConvertToInt(txtYearsProject.Text);
            if (n <= 0 || n > 100)
            {
                new PMxWarning(m_Project.StringLibrary.LookupValueFromKey("Please enter a whole number from 1 to 100")).DisplayMessage();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The three proportion boxes share ValidatingProb, so their range is set in that one
        /// place.
        /// </summary>
        private void txtLTPropBirthMale_Validating(object sender, CancelEventArgs e)
        {
            ValidatingProb(sender, e);
        }

        private void txtProbUnknownSexMale_Validating(object sender, CancelEventArgs e)
        {
            ValidatingProb(sender, e);
        }

        private void txtProjectionProbBirthsMale_Validating(object sender, CancelEventArgs e)
        {
            ValidatingProb(sender, e);
        }
        #endregion
    }
}
