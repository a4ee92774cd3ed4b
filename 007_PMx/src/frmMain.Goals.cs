/*
 * Runs the Goals tab of the main form, which projects gene diversity and population size for a
 * management scenario and reports whether a retention goal can be met. SetTabGoals fills the two
 * combo boxes and builds a Goals.ScenarioType from the genetic population, adding the demography
 * only when both life tables exist. It stores the scenario in m_Project.Goals and m_scenario, then
 * calls PaintGoals. Each text box's Validating handler range-checks its entry, writes it into the
 * scenario, stores the result of UpdateScenario in Solution and repaints. PaintGoals refreshes
 * every text box, the result label and the chart, and writeGoalsToReport renders the same scenario
 * as tab-indented text. The Validating handlers use m_scenario and m_Project.Goals with no null
 * check, so they rely on SetTabGoals having built a scenario first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Drawing2D;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
	public partial class frmMain : System.Windows.Forms.Form
	{
        #region ===============================================================   SCENARIO and Ne TAB
        /// <summary>
        /// Rebuilds the Goals tab from the current project. The tab is hidden and no scenario is
        /// built when there is no genetic population, or when building the scenario throws.
        /// Otherwise it replaces m_Project.Goals with a new scenario, so any values edited earlier
        /// on this tab are discarded.
        /// </summary>
        public void SetTabGoals()
        {
            tbpGoals.Text = m_Project.StringLibrary.LookupValueFromKey("Goals");

            // With no genetic population the method returns before touching m_scenario, which
            // keeps whatever scenario it held before.
            if (m_Project.GenPopulation == null)
            {
                this.pnlGoals.Visible = false;
                this.chartGoals.Visible = false;
                return;
            }
            else
            {
                this.pnlGoals.Visible = true;
                this.chartGoals.Visible = true;
            }

            // BeginUpdate and EndUpdate stop the list from redrawing while it is cleared and
            // refilled. The item order here is the index order that
            // cboSolveFor_SelectedIndexChanged maps to SolveFor values, so the two must be changed
            // together.
            cboSolveFor.BeginUpdate();
            cboSolveFor.Items.Clear();

            // The trailing numbers are the SelectedIndex of each item. Index 10, "Nothing", is the
            // one PaintGoals checks by its leading word to drop the "name =" prefix from the
            // result.
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Generation Length"));               //0
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Lambda")); 	                        //1
            cboSolveFor.Items.Add("K");     //max n                 //2
            cboSolveFor.Items.Add("Ne/N");		        //3
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"));		            //4
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Fndrs Per Event"));                  //5
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Year to start Fndrs"));                            //6
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Year to stop Fndrs"));                            //7
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Years between events"));               //8
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("FGE per Founder"));                        //9
            cboSolveFor.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Nothing - Use values"));  //10

            cboSolveFor.EndUpdate();
            cboGoalType.BeginUpdate();
            cboGoalType.Items.Clear();
            // Index 0 maps to GoalType.END and every other index to DURING in
            // cboGoalType_SelectedIndexChanged.
            cboGoalType.Items.Add(m_Project.StringLibrary.LookupValueFromKey("at the END of"));    //0
            cboGoalType.Items.Add(m_Project.StringLibrary.LookupValueFromKey("DURING"));            //1
            cboGoalType.EndUpdate();

            // Setting these indexes can raise the selection handlers while m_scenario still holds
            // the previous scenario, or null on the first call. The handlers therefore act on that
            // older object, or return at once, before the new scenario is assigned below.
            cboSolveFor.SelectedIndex = 10;
            cboGoalType.SelectedIndex = 0;

            try
            {
                // The demography-aware constructor is used only when a demography exists with both
                // a male and a female life table. A missing table on either side falls back to the
                // constructor that takes only the genetic population.
                if (m_Project.Demog == null || (m_Project.Demog.IsMaleLifeTable == false || m_Project.Demog.IsFemaleLifeTable == false))
                {
                    m_Project.Goals = new Goals.ScenarioType(m_Project.GenPopulation);
                }
                else
                {
                    m_Project.Goals = new Goals.ScenarioType(m_Project.GenPopulation, m_Project.Demog, m_ShowedGoalsWarning);
                }
            }
            catch 
            {
                // If a constructor throws, the assignment to m_Project.Goals never happens, so it
                // keeps its previous value while m_scenario is set to null. The cboSolveFor and
                // cboGoalType handlers then return early.
                PMxWarning wngLife = new PMxWarning("Goals", "Error Loading Goals", true);
                wngLife.DisplayMessage();
                m_scenario = null;
                this.pnlGoals.Visible = false;
                this.chartGoals.Visible = false;
                return;
            }

            // m_scenario and m_Project.Goals now refer to the same object. The handlers below read
            // and write through both names.
            m_scenario = m_Project.Goals;   //this sets the scenario for the goals tab portion of frmMain

            PaintGoals();
        }

        /// <summary>
        /// Writes the one-line population summary into lblMainPopStats. Pedigree and analytic known
        /// fractions are scaled to percentages, and demographic lambda is appended when an overview
        /// exists.
        /// </summary>
        private void updateMainLabelStats()
        {
            if (m_Project.GenPopulation != null)
            {
                // The known fractions are 0–1 values turned into percentages. For example, 0.875
                // becomes 87.5 and is shown as "87.5".
                double ped = 100* m_Project.GenPopulation.PedKnownCurrent;
                double anal = 100* m_Project.GenPopulation.AnalKnownCurrent;
                double n = m_Project.GenPopulation.NCurrent;

                //line 1 ************** Population size stats
                double liven = n;
                // The living count comes from the stage structure when the project uses generic or
                // age-based stages, and from the demography's CurrentN otherwise. With no
                // demography it stays equal to the genetic N.
                if (m_Project.Demog != null)
                {
                    if (m_Project.GenericStages || m_Project.AgeBasedStages)
                    {
                        liven = m_Project.Demog.StageStructure.ReturnLivingTotal();
                    }
                    else
                    {
                        liven = m_Project.Demog.CurrentN;
                    }
                }

                // When both counts agree, one "Managed N" is shown. Otherwise both are shown: for
                // example, genetic N 50 and demographic count 48 give "Managed N(G) = 50;  Managed
                // N(D) = 48;  ".
                if (n == liven)
                {
                    lblMainPopStats.Text = m_Project.StringLibrary.LookupValueFromKey("Managed N") + " = " + n.ToString() + ";  ";
                }
                else
                {
                    lblMainPopStats.Text = m_Project.StringLibrary.LookupValueFromKey("Managed N(G)") + " = " + n.ToString() + ";  "
                                         + m_Project.StringLibrary.LookupValueFromKey("Managed N(D)") + " = " + liven.ToString() + ";  ";
                }
                lblMainPopStats.Text += m_Project.StringLibrary.LookupValueFromKey("% Pedigree Known") + " = " + ped.ToString("0.0") + ";  "
                             + m_Project.StringLibrary.LookupValueFromKey("% Analytic Known") + " = " + anal.ToString("0.0") + ";  "
                             + m_Project.StringLibrary.LookupValueFromKey("Current Gene Diversity") + " = " + m_Project.GenPopulation.GeneDiversityCurrent.ToString("0.000") + ";  "
                             + m_Project.StringLibrary.LookupValueFromKey("Potential Gene Diversity") + " = " + m_Project.GenPopulation.PotGeneDiversityCurrent.ToString("0.000") + ";  ";

            }

            // This block runs even when GenPopulation is null. In that case it appends to whatever
            // text the label already held, because the label is only reset inside the block above.
            if (m_Project.Demog != null && m_Project.Demog.Overview != null)
            {
                lblMainPopStats.Text += m_Project.StringLibrary.LookupValueFromKey("Lambda") + " = " +m_Project.Demog.Overview.LifeTableLambda;
            }
        }

        /// <summary>
        /// Copies every scenario value into its text box with a fixed number format, then sets the
        /// result label and redraws the chart. The Validating handlers call it after each
        /// recalculation, so the boxes show the values UpdateScenario settled on, rounded to these
        /// formats.
        /// </summary>
        private void PaintGoals()
		{
            txtT.Text = m_scenario.GetSet_GenerationLength.ToString("0.0");
            txtLambda.Text = m_scenario.GetSet_Lambda.ToString("0.0000");

            txtN.Text = m_scenario.GetSet_CurrentN.ToString("0");
            // Ne is not read from the scenario but derived as Ne/N times N. For example, 0.3 × 120
            // shows "36.0". Whatever was typed into txtNe is overwritten by this product.
            txtNe.Text = (m_scenario.GetSet_NeN * m_scenario.GetSet_CurrentN).ToString("0.0");
            txtNeN.Text = m_scenario.GetSet_NeN.ToString("0.0000");

            txtGD.Text = m_scenario.GetSet_CurrentGD.ToString("0.000000");
            txtMaxN.Text = m_scenario.GetSet_MaxAllowableN.ToString("0");

            txtFndrsPerEvent.Text = m_scenario.GetSet_FndrsPerEvent.ToString("0.00");
            txtYearStart.Text = m_scenario.GetSet_YearStart.ToString("0");
            txtYearStop.Text = m_scenario.GetSet_YearStop.ToString("0");
            txtInterval.Text = m_scenario.GetSet_Interval.ToString("0");

            txtFGEperFndr.Text = m_scenario.GetSet_FGEperFndr.ToString("0.00");

            // The goal is a percentage, and the "00.0" format pads to two integer digits, so 90
            // shows "90.0" and 5 shows "05.0".
            txtGoalGD.Text = m_scenario.GetSet_GoalGeneDiversity.ToString("00.0");
            txtGoalYears.Text = m_scenario.GetSet_GoalYears.ToString("0");

            string s = m_scenario.Solution.MessageOne + "\r\n" + m_scenario.Solution.MessageTwo;

            // The two solution messages are shown as they are when either one contains the
            // localized "not possible" text, or when the solve-for choice is "Nothing". Otherwise
            // they are prefixed with the selected solve-for name, as in "Lambda = " followed by
            // the first message.
            if (s.Contains(m_Project.StringLibrary.LookupValueFromKey("not possible")) == true)
            {
                lblGoalsResult.Text = s;
            }
            else if (cboSolveFor.Text.StartsWith(m_Project.StringLibrary.LookupValueFromKey("Nothing")))
            {
                lblGoalsResult.Text = s;
            }
            else
            {
                lblGoalsResult.Text = cboSolveFor.Text + " = " + m_scenario.Solution.MessageOne + "\r\n" + m_scenario.Solution.MessageTwo;
            }

            SetGoalsChart(m_scenario);
		}

        

        /// <summary>
        /// Plots the projection on a two-axis chart: year on X, population size on the primary Y
        /// axis and gene diversity on the secondary Y axis. The parameter has the same name as the
        /// m_scenario field and hides it inside this method.
        /// </summary>
        private void SetGoalsChart(Goals.ScenarioType m_scenario)
        {
            //******multi axis chart

            System.Int32 i;

            // The goal horizon is truncated to whole years, and Projection must hold at least that
            // many entries or indexing throws. For example, 25.0 goal years plots projection
            // entries 0 to 24.
            int numYears = (int)m_scenario.GetSet_GoalYears;
            List<double> rowlist = new List<double>();
            List<double> valueslist1 = new List<double>();
            List<double> valueslist2 = new List<double>();

            for (i = 0; i < numYears; i++)
            {
                rowlist.Add((double)m_scenario.Solution.Projection[i].year);
                valueslist2.Add((double)m_scenario.Solution.Projection[i].N);
                valueslist1.Add(m_scenario.Solution.Projection[i].GD);

            }

            // The size axis runs from 0 to 10% above the largest projected N, so a peak of 200
            // gives an axis top of 220. The gene diversity axis is fixed at 0.75 to 1.0.
            PMxChart.DoPlotMultiAxes(chartGoals, "",
                    m_Project.StringLibrary.LookupValueFromKey("Year"),
                    m_Project.StringLibrary.LookupValueFromKey("Population Size"),
                    m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"),
                    0, 1.1 * PMxChart.ListMax(valueslist2), 0.75, 1.0,
                        rowlist, valueslist2, valueslist1);
        }

        #region secondary to CalculateandGraph

        private double isdouble(string p)
        {
            try
            {
                return Convert.ToDouble(p);
            }
            catch
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
            }

            return 1.0;
        }
        #endregion

        #endregion

        #region BUTTONS

        /// <summary>
        /// Restores the scenario defaults and selects solve-for index 0 (generation length). In
        /// string-editing mode a real click is first offered to editPMxBtn, and it ends here if
        /// that call reports it handled the click.
        /// </summary>
        private void cmdReset_Click(object sender, System.EventArgs e) //goals tab
        {
            if (m_Project.edittingPMxStrings == true && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender) == true) return;
            }
            m_scenario.ResetToDefaults();
            // Changing the index runs cboSolveFor_SelectedIndexChanged, which recalculates with
            // the new solve-for value before the repaint below.
            cboSolveFor.SelectedIndex = 0;
            PaintGoals();
        }

        /// <summary>
        /// Same reset as cmdReset_Click, except that it selects index 10, "Nothing", so the
        /// defaults are used as they are. The selection handler then also unchecks chkSolveFor and
        /// disables the combo box.
        /// </summary>
        private void btnGoalsReset_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings == true && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender) == true) return;
            }
            m_scenario.ResetToDefaults();
            cboSolveFor.SelectedIndex = 10;
            PaintGoals();
        }

        #endregion

        #region WRITING TO TEXTBOX / RICH TEXT BOXES

        #region goals report


        /// <summary>
        /// Builds the plain-text goals report from m_Project.Goals rather than m_scenario. Lines
        /// end in CRLF, detail lines are tab-indented and labels are separated from values by "; ".
        /// The text ends after the second solution message, with no trailing newline.
        /// </summary>
        public string writeGoalsToReport()
        {
            string Value = "";
            string Space1 = "\t";
            string Space2 = "\r\n";
            string Space3 = "; ";
            string Space4 = " ";
            
            Value = Value + m_Project.StringLibrary.LookupValueFromKey("Population Goals") + Space2;

            Value = Value + m_Project.StringLibrary.LookupValueFromKey("Goal: Retain") + "  ";
            Value = Value + m_Project.Goals.GetSet_GoalGeneDiversity.ToString("0.00") + " ";
            Value = Value + m_Project.StringLibrary.LookupValueFromKey("of the Gene Diversity") + " ";
            // Only DURING gets the "throughout the next" wording; END and any other goal type get
            // "at the end of".
            if (m_Project.Goals.GetSet_GoalType == Goals.ScenarioType.GoalType.DURING)
            {
                Value = Value + m_Project.StringLibrary.LookupValueFromKey("throughout the next") + " ";
            }
            else
            {
                Value = Value + m_Project.StringLibrary.LookupValueFromKey("at the end of") + " ";
            }
            Value = Value + m_Project.Goals.GetSet_GoalYears.ToString() + Space4 + m_Project.StringLibrary.LookupValueFromKey("years") + Space2;

            Value = Value + m_Project.StringLibrary.LookupValueFromKey("Population Variables:") + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Generation Length") + Space3 + m_Project.Goals.GetSet_GenerationLength.ToString("0.0") + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Maximum potential lambda") + Space3 + m_Project.Goals.GetSet_Lambda.ToString("0.0000") + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Current N") + Space3 + m_Project.Goals.GetSet_CurrentN.ToString() + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Current Ne") + Space3 + m_Project.Goals.GetSet_Ne.ToString("0.0") + Space2;
            Value = Value + Space1 + "Ne/N" + Space3 + m_Project.Goals.GetSet_NeN.ToString("0.00") + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Current Gene Diversity") + Space3 + m_Project.Goals.GetSet_CurrentGD.ToString("0.0000") + Space2;
            Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Maximum N") + Space3 + m_Project.Goals.GetSet_MaxAllowableN.ToString() + Space2;

            // The founder block is replaced by one "No founders added" line only when founders per
            // event is exactly 0.0. Any positive value lists all six founder variables, followed
            // by a blank line.
            if (m_Project.Goals.GetSet_FndrsPerEvent == 0.0)
            {
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("No founders added") + Space2;
            }
            else
            {
                Value = Value + m_Project.StringLibrary.LookupValueFromKey("Founder Related Variables") + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("New founders per Addition event") + Space3 + m_Project.Goals.GetSet_FndrsPerEvent.ToString() + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Year to start adding founders") + Space3 + m_Project.Goals.GetSet_YearStart.ToString() + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Years between events") + Space3 + m_Project.Goals.GetSet_Interval.ToString() + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("Year to stop adding founders") + Space3 + m_Project.Goals.GetSet_YearStop.ToString() + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("FGE per Founder") + Space3 + m_Project.Goals.GetSet_FGEperFndr.ToString("0.00") + Space2;
                Value = Value + Space1 + m_Project.StringLibrary.LookupValueFromKey("N per Founder") + Space3 + m_Project.Goals.GetSet_NperFndr.ToString() + Space2 + Space2;

            }

            Value = Value + m_Project.StringLibrary.LookupValueFromKey("Solving for") + " ";

            // There is no default case, so a SolveFor value not listed here adds nothing after
            // "Solving for ". The labels are report wording and do not all match the combo box
            // item texts.
            switch (m_Project.Goals.GetSet_SolveFor) {
                case Goals.ScenarioType.SolveFor.CurrentGD:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Current Gene Diversity");
                    break;
                case Goals.ScenarioType.SolveFor.CurrentN:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Current N");
                    break;
                case Goals.ScenarioType.SolveFor.FGEperFndr:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("FGE per Founder");
                    break;
                case Goals.ScenarioType.SolveFor.FndrsPerEvent:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Founders Per Event");
                    break;
                case Goals.ScenarioType.SolveFor.Interval:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Years between founder events");
                    break;
                case Goals.ScenarioType.SolveFor.K:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Maximum population size");
                    break;
                case Goals.ScenarioType.SolveFor.Lambda:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Lambda");
                    break;
                case Goals.ScenarioType.SolveFor.NeN:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Ne/N");
                    break;
                case Goals.ScenarioType.SolveFor.Nothing:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Nothing - used variables as are");
                    break;
                case Goals.ScenarioType.SolveFor.T:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Generation length");
                    break;
                case Goals.ScenarioType.SolveFor.YearStart:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Year to start adding founders");
                    break;
                case Goals.ScenarioType.SolveFor.YearStop:
                    Value = Value + m_Project.StringLibrary.LookupValueFromKey("Year to stop adding founders");
                    break;
            };
            Value = Value + Space2 + m_Project.StringLibrary.LookupValueFromKey("Results:") + Space2;
            Value = Value + Space1 + m_Project.Goals.Solution.MessageOne + Space2;
            Value = Value + Space1 + m_Project.Goals.Solution.MessageTwo;

            return Value;
        }

        #endregion

        #endregion


        #region LABELS / MISC COMMANDS

        private void lblNeN_Click(object sender, System.EventArgs e)
        {

        }

        #endregion


        #region EVENTS tab events -- scenario and ne

        /// <summary>
        /// Maps the combo index to a SolveFor value using the item order built in SetTabGoals,
        /// stores it in the scenario and recalculates. It returns at once while no scenario exists,
        /// which includes the selection made during SetTabGoals on its first call.
        /// </summary>
        private void cboSolveFor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_scenario == null) return;

            // The first assignment is overwritten at once; Nothing is the starting value before
            // the switch.
            Goals.ScenarioType.SolveFor Var = Goals.ScenarioType.SolveFor.K;
            Var = Goals.ScenarioType.SolveFor.Nothing;

            //based on the index
            switch (cboSolveFor.SelectedIndex)
            {
                // Indexes 0 to 9 follow the order of the items added in SetTabGoals. Inserting an
                // item there shifts every mapping below.
                case 0:
                    Var = Goals.ScenarioType.SolveFor.T;
                    break;
                case 1:
                    Var = Goals.ScenarioType.SolveFor.Lambda;
                    break;
                case 2:
                    Var = Goals.ScenarioType.SolveFor.K;
                    break;
                case 3:
                    Var = Goals.ScenarioType.SolveFor.NeN;
                    break;
                case 4:
                    Var = Goals.ScenarioType.SolveFor.CurrentGD;
                    break;
                case 5:
                    Var = Goals.ScenarioType.SolveFor.FndrsPerEvent;
                    break;
                case 6:
                    Var = Goals.ScenarioType.SolveFor.YearStart;
                    break;
                case 7:
                    Var = Goals.ScenarioType.SolveFor.YearStop;
                    break;
                case 8:
                    Var = Goals.ScenarioType.SolveFor.Interval;
                    break;
                case 9:
                    Var = Goals.ScenarioType.SolveFor.FGEperFndr;
                    break;
                // Choosing "Nothing" also unchecks chkSolveFor and disables this combo box, so the
                // user cannot pick another target from it while it stays disabled.
                case 10:
                    Var = Goals.ScenarioType.SolveFor.Nothing;
                    chkSolveFor.Checked = false;
                    this.cboSolveFor.Enabled = false;
                    break;
                // The default case catches any other index, including -1 when nothing is selected,
                // and falls back to K.
                default:
                    Var = Goals.ScenarioType.SolveFor.K;
                    break;
            }

            m_scenario.GetSet_SolveFor = Var;

            // Unlike the Validating handlers, this handler does not store the return value of
            // UpdateScenario in Solution. The repaint shows whatever Solution holds after that
            // call.
            if (m_Project.Goals != null)
            {
                m_Project.Goals.UpdateScenario();
                PaintGoals();
            }
        }

        /// <summary>
        /// Only records the goal type; as the comment in SetTabGoals notes, index 0 is END and
        /// every other index is DURING. Nothing is recalculated or repainted here, so the new type
        /// takes effect at the next UpdateScenario call made by another handler.
        /// </summary>
        private void cboGoalType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_scenario == null) return;

            if (cboGoalType.SelectedIndex == 0) //
            {
                m_scenario.GetSet_GoalType = Goals.ScenarioType.GoalType.END;
            }
            else
            {
                m_scenario.GetSet_GoalType = Goals.ScenarioType.GoalType.DURING;
            }
        }

        #endregion

        #region EVENTS goals
        /// <summary>
        /// Every Validating handler below follows the same pattern. Bad or out-of-range text shows
        /// a message and sets e.Cancel, which keeps focus in the box and leaves the scenario
        /// unchanged. Accepted text is stored, Solution is recomputed and the tab is repainted.
        /// Here, generation length must be above 0 and at most 100.
        /// </summary>
        private void txtT_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtT.Text) == false || Convert.ToDouble(txtT.Text) <= 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            else if (Convert.ToDouble(txtT.Text) > 100)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "100");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_GenerationLength = isdouble(txtT.Text);
            // UpdateScenario is called on m_Project.Goals after the value was set through
            // m_scenario; this works because SetTabGoals made both names refer to one object.
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Lambda must lie from 0.01 to 100 inclusive.
        /// </summary>
        private void txtLambda_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtLambda.Text) == false || Convert.ToDouble(txtLambda.Text) < 0.01)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtLambda.Text) > 100)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "100");
                e.Cancel = true;
                return;
            }
            m_scenario.GetSet_Lambda = isdouble(txtLambda.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// N must be a whole number from 1 up to the scenario's maximum allowable N. It is checked
        /// as an int but stored as a double through isdouble.
        /// </summary>
        private void txtN_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtN.Text) == false || (frmDemography.ConvertToInt(txtN.Text)) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtN.Text)) > m_Project.Goals.GetSet_MaxAllowableN)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + m_Project.Goals.GetSet_MaxAllowableN.ToString());
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_CurrentN = isdouble(txtN.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Ne must be from 1 up to the maximum allowable N. PaintGoals then rewrites this box from
        /// Ne/N × N, so what it shows depends on how the scenario handles a new Ne.
        /// </summary>
        private void txtNe_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtNe.Text) == false || Convert.ToDouble(txtNe.Text) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtNe.Text) > m_Project.Goals.GetSet_MaxAllowableN)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + m_Project.Goals.GetSet_MaxAllowableN.ToString());
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_Ne = isdouble(txtNe.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Ne/N must lie from 0.01 to 2.0 inclusive.
        /// </summary>
        private void txtNeN_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtNeN.Text) == false || Convert.ToDouble(txtNeN.Text) < 0.01)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtNeN.Text) > 2)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "2.0");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_NeN = isdouble(txtNeN.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Current gene diversity is a proportion from 0.01 to 0.999, unlike the goal, which is
        /// entered as a percentage.
        /// </summary>
        private void txtGD_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtGD.Text) == false || Convert.ToDouble(txtGD.Text) < 0.01)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtGD.Text) > 0.999)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "0.999");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_CurrentGD = isdouble(txtGD.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Maximum N must be a whole number from 1 to 5000. It is also the upper bound that the N
        /// and Ne handlers check against.
        /// </summary>
        private void txtMaxN_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtMaxN.Text) == false || (frmDemography.ConvertToInt(txtMaxN.Text)) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtMaxN.Text)) > 5000)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "5000");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_MaxAllowableN = isdouble(txtMaxN.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Founders per event may be 0, meaning no founders are added, and up to 100; it may be
        /// fractional.
        /// </summary>
        private void txtFndrsPerEvent_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtFndrsPerEvent.Text) == false || Convert.ToDouble(txtFndrsPerEvent.Text) < 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtFndrsPerEvent.Text) > 100)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "100");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_FndrsPerEvent = isdouble(txtFndrsPerEvent.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// The start year must be a whole number from 0 up to the current stop year, so start and
        /// stop bound each other.
        /// </summary>
        private void txtYearStart_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtYearStart.Text) == false || (frmDemography.ConvertToInt(txtYearStart.Text)) < 0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtYearStart.Text)) > m_Project.Goals.GetSet_YearStop)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + m_Project.Goals.GetSet_YearStop.ToString());
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_YearStart = isdouble(txtYearStart.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// Years between founder events must be a whole number from 1 to 99.
        /// </summary>
        private void txtInterval_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtInterval.Text) == false || (frmDemography.ConvertToInt(txtInterval.Text)) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtInterval.Text)) > 99)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "99");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_Interval = isdouble(txtInterval.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// The stop year must be at least the start year and at most the goal horizon. Non-integer
        /// text also gets the "Minimum value of" message, since both failures share the first test.
        /// </summary>
        private void txtYearStop_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtYearStop.Text) == false || (frmDemography.ConvertToInt(txtYearStop.Text)) < m_Project.Goals.GetSet_YearStart)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Minimum value of") + m_Project.Goals.GetSet_YearStart.ToString());
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtYearStop.Text)) > m_Project.Goals.GetSet_GoalYears)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + m_Project.Goals.GetSet_GoalYears.ToString("0"));
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_YearStop = isdouble(txtYearStop.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// FGE per founder must lie from 0.01 to 2.0 inclusive.
        /// </summary>
        private void txtFGEperFndr_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtFGEperFndr.Text) == false || Convert.ToDouble(txtFGEperFndr.Text) < 0.01)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Invalid data"));
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtFGEperFndr.Text) > 2.0)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "2.0");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_FGEperFndr = isdouble(txtFGEperFndr.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// The goal horizon must be a whole number of years from 1 to 1000. It sets how many
        /// projection years SetGoalsChart plots and the upper bound for the stop year.
        /// </summary>
        private void txtGoalYears_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsInt(txtGoalYears.Text) == false || (frmDemography.ConvertToInt(txtGoalYears.Text)) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Minimum value of") + "1");
                e.Cancel = true;
                return;
            }
            if ((frmDemography.ConvertToInt(txtGoalYears.Text)) > 1000)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "1000");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_GoalYears = isdouble(txtGoalYears.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }

        /// <summary>
        /// The gene diversity goal is a percentage from 1 to 99.99, shown by PaintGoals with the
        /// "00.0" format. Non-numeric text gets the "Minimum value of" message, because it fails
        /// the same first test.
        /// </summary>
        private void txtGoalGD_Validating(object sender, CancelEventArgs e)
        {
            if (frmDemography.IsDouble(txtGoalGD.Text) == false || Convert.ToDouble(txtGoalGD.Text) < 1)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Minimum value of") + "1");
                e.Cancel = true;
                return;
            }
            if (Convert.ToDouble(txtGoalGD.Text) > 99.99)
            {
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Maximum value of") + "99.99");
                e.Cancel = true;
                return;
            }

            m_scenario.GetSet_GoalGeneDiversity = isdouble(txtGoalGD.Text);
            m_Project.Goals.Solution = m_Project.Goals.UpdateScenario();
            PaintGoals();
        }


        #endregion


    }
}
