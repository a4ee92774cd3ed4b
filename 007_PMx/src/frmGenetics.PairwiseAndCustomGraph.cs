/*
 * Handles the genetics form's events for pairing filters, empirical kinship import and clearing,
 * pairwise mate statistics, the custom graph, grid export and a few settings text boxes. Most
 * button handlers first offer a real click to the PMx string editor and stop if it takes it.
 * Importing or clearing kinships both end in updateKinships, which recomputes the population's
 * kinship matrices and rebuilds the MateRx object. The custom graph picks a "_GraphGet..." method
 * by reflection on Individual, Founder or Population, using the prefix and the text after the
 * colon of the selected variable. It collects that method's values and plots them through
 * PMxChart. The shared IsLoading flag is raised while lists are refilled, so the graph's combo
 * handler does not redraw mid-update.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using PMxCoreData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Genetics;
using MateRxApp;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace PMx
{
	public partial class frmGenetics : Form
	{
		//event handlers
		#region click
		private void btnPairFemalesFilter_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null )
			{
				// Only a real click, with a non-null sender, made while strings are being edited
				// is passed to the editor. Handlers called from code with null senders skip this
				// block and go straight to their action.
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changes

			SetUpFilterIndividualData(fgPairFemales, ref m_Project.GenTableFilterPairFemales, lblPairFemalesFilter);
			// Unlike the cull filter, the pair filter also refreshes the pairing tables, so they
			// reflect the new filter at once.
			UpdatePairTables();
		}

		private void btnCullFilter_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null )
			{
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changes

			SetUpFilterIndividualData(fgCullPop, ref m_Project.GenTableFilterCull, lblCullFilter);
		}

        /// <summary>
        /// Recomputes kinship-based results after the fixed (empirical) kinships change. Pairs and
        /// culls are saved before the matrices are rebuilt and read back after CalcKinshipMatrices,
        /// so the selections are carried across the recomputation. The MateRx object is rebuilt
        /// from the current population only when MateRx is in use and has not failed, so its mate
        /// statistics use the new kinships.
        /// </summary>
        private void updateKinships() {
            savePairsCulls();
            m_Pop.FillMatrixList();
            m_Pop.resetFounders();
            m_Pop.CalcKinshipMatrices();
            readPairsCulls();
            SetAllTabs(false);
            if (m_Project.UsingMateRx && !m_MateRx.MateRxFail) {
                m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions, true);
            }
		}

		/// <summary>
		/// Imports an empirical kinship file chosen in frmReadKinship. The dialog's
		/// KinshipCoefficients flag is stored on the project and passed to ReadFixedMatrix. The
		/// steps after the read run only if ReadFixedMatrix reports success.
		/// </summary>
		private void btnKinshipReadEmpirical_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null )
			{
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changes

			frmReadKinship f = new frmReadKinship(m_Project);
			if (f.ShowDialog() == DialogResult.OK)
			{
				bool bKin = f.KinshipCoefficients;
				string fileName = f.FileName;
                if (fileName != "") {
                    Cursor.Current = Cursors.WaitCursor;
                    // The report line and the GenUsingFixedKinships flag are written before the
                    // read, so both are set even when the read then fails.
                    PMxWarning.RTFReport.Text += "\r\n" + m_Project.StringLibrary.LookupValueFromKey("Kinships imported from file") + ": " + fileName + "\r\n\n";
                    m_Project.GenUsingFixedKinships = bKin;
                    Boolean read = m_Pop.ReadFixedMatrix(fileName, bKin);
                    if (read) {
                        updateKinships();
                        // The imported file is copied into the working folder under its own name.
                        // The name keeps its leading backslash or slash, so it joins the folder path
                        // directly, for example "C:\data\kin.csv" becomes WorkingFolder +
                        // "\kin.csv" (and "/data/kin.csv" WorkingFolder + "/kin.csv"). An existing
                        // copy is overwritten.
                        File.Copy(fileName, m_Project.WorkingFolder + fileName.Substring(fileName.LastIndexOfAny(new char[] { '\\', '/' })), true);
                        // The +1 drops the separator itself, so only the bare name is recorded in
                        // FixedKinshipsFiles, for example "C:\data\kin.csv" gives "kin.csv".
                        fileName = fileName.Substring(fileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                        m_Project.FixedKinshipsFiles.Add(fileName);
                        // Clearing and writing known kinships only make sense once a matrix is
                        // loaded, so both buttons are enabled here and disabled again by the clear
                        // handler.
                        btnKinshipsClearEmpirical.Enabled = true;
                        btnWriteKnowns.Enabled = true;
                    }
                    Cursor.Current = Cursors.Default;
                }
			}
		}

		/// <summary>
		/// After a Yes confirmation, drops the imported kinships from the population and forgets
		/// the recorded file names. Only then does it recompute, so updateKinships works without
		/// the fixed matrix.
		/// </summary>
		private void btnKinshipsClearEmpirical_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null )
			{
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changes
			if ( MessageBox.Show( m_Project.StringLibrary.LookupValueFromKey("Are you sure you want to clear your imported kinship matrix?"),
				m_Project.StringLibrary.LookupValueFromKey("Clear Kinships?"), MessageBoxButtons.YesNo ) == DialogResult.Yes ) {
				Cursor.Current = Cursors.WaitCursor;
				PMxWarning.RTFReport.Text += m_Project.StringLibrary.LookupValueFromKey("Imported kinships cleared") + "\r\n\n";
                m_Pop.ClearFixedKinships();
				m_Project.FixedKinshipsFiles.Clear();
                updateKinships();
                btnKinshipsClearEmpirical.Enabled = false;
				btnWriteKnowns.Enabled = false;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Changing the statistic rebuilds the pairwise grid, refills its extra-data row and
		/// column, and recomputes the single-pair result. Both handlers are called with null
		/// senders, so the string-editor check in btnPairwiseCalc_Click is bypassed.
		/// </summary>
		private void cboPairwise_SelectedIndexChanged(object sender, EventArgs e)
		{
			fillPairwiseTable();
			cboPairwiseAddlData_SelectedIndexChanged(null, null);
			btnPairwiseCalc_Click(null, null);
		}

		private void btnPairwiseCalc_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			if (m_Project.UsingMateRx && !m_MateRx.MateRxFail) {
				// Both IDs must be non-blank; otherwise the handler returns silently and leaves
				// the result label as it was.
				if (txtPairwiseID1.Text == null || txtPairwiseID1.Text.Trim() == "")
					return;
				if (txtPairwiseID2.Text == null || txtPairwiseID2.Text.Trim() == "")
					return;

				try {
					Individual iF = m_Pop.GetIndividual(txtPairwiseID1.Text.Trim());
					MSIType m;
					Individual iM = m_Pop.GetIndividual(txtPairwiseID2.Text.Trim());
					// GetMSI is given the female ID first and the male second. The order is kept
					// only when ID1 is female and ID2 is male. Every other combination, including
					// same-sex pairs, is passed swapped.
					if (iF.Sex == SexCode.Female && iM.Sex == SexCode.Male) {
						m = m_MateRx.GetMSI(txtPairwiseID1.Text.Trim(), txtPairwiseID2.Text.Trim());
					} else {
						m = m_MateRx.GetMSI(txtPairwiseID2.Text.Trim(), txtPairwiseID1.Text.Trim());
					}


					// The combo text is matched against the localized names one at a time. Some
					// branches read Text and others SelectedItem, and eMSI uses three decimals. If
					// nothing matches, the label keeps its old text but is still made visible.
					if (cboPairwise.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("eMSI")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("eMSI") + " = " + m.MSIe.ToString("0.000");
					else if (cboPairwise.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("MSI")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("MSI") + " = " + m._MSI;
					else if (cboPairwise.SelectedItem.ToString().CompareTo(m_Project.StringLibrary.LookupValueFromKey("F")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("F") + " = " + m.F.ToString("0.0000");
					else if (cboPairwise.SelectedItem.ToString().CompareTo(m_Project.StringLibrary.LookupValueFromKey("DeltaGD")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("DeltaGD") + " = " + m.Delta_gd.ToString("0.0000");
					else if (cboPairwise.SelectedItem.ToString().CompareTo(m_Project.StringLibrary.LookupValueFromKey("MKDiff")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("MKDiff") + " = " + m.GV_Diff.ToString("0.0000");
					else if (cboPairwise.SelectedItem.ToString().CompareTo(m_Project.StringLibrary.LookupValueFromKey("AnalyticInfluence")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("AnalyticInfluence") + " = " + m.Known.ToString("0.00");
					else if (cboPairwise.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("Ranks")) == 0)
						lblPairwiseResult.Text = m_Project.StringLibrary.LookupValueFromKey("Ranks") + " = " + m.RanksString;

					lblPairwiseResult.Visible = true;
				} catch {
					// Any exception in the lookup lands here, for example an ID that GetIndividual
					// cannot resolve. The label then shows "???" and both ID boxes are emptied.
					MessageBox.Show( m_Project.StringLibrary.LookupValueFromKey("Pair not found") );
					lblPairwiseResult.Text = cboPairwise.Text + " = ???";
					txtPairwiseID1.Text = "";
					txtPairwiseID2.Text = "";
				}
			}
		}

		/// <summary>
		/// Shows the chosen individual variable along the pairwise grid's header row and column.
		/// Cell [1,1] holds the variable's name. Rows from 2 hold males and columns from 2 hold
		/// females, so row 2 is ilMateRxMales[0] and column 3 is ilMateRxFemales[1].
		/// </summary>
		private void cboPairwiseAddlData_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_Project.UsingMateRx && !m_MateRx.MateRxFail) {
				fgPairwise[1, 1] = cboPairwiseAddlData.SelectedItem;
				// findIndVar turns the displayed variable name into the key that InvokeIndFun uses
				// to read each individual's value as a string.
				string iVar = m_Project.findIndVar(cboPairwiseAddlData.SelectedItem.ToString());
				for (int r = 2; r < fgPairwise.Rows.Count; r++) {
					Individual i = m_MateRx.ilMateRxMales[r - 2];
					string val;
					val = InvokeIndFun(i, iVar);
					fgPairwise[r, 1] = val;
				}
				for (int c = 2; c < fgPairwise.Cols.Count - 1; c++) {
					Individual i = m_MateRx.ilMateRxFemales[c - 2];
					string val;
					val = InvokeIndFun(i, iVar);
					fgPairwise[1, c] = val;
				}
				// Column widths are recomputed because the new values can be wider than the old
				// ones.
				fgPairwise.AutoSizeCols();
			}
		}

		private void btnPairReproGoals_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			frmReproGoals f = new frmReproGoals(m_Pop, m_Project);
			// After goals are accepted, both pairing tabs are rebuilt. IsLoading is raised around
			// the rebuild so handlers that test it skip their work meanwhile.
			if (f.ShowDialog() == DialogResult.OK) {
				Cursor.Current = Cursors.WaitCursor;
				IsLoading = true;
				SetTabPairingFemales();
				SetTabPairingMales();
				IsLoading = false;
				Cursor.Current = Cursors.Default;
			}
		}

		private void btnMetaIndividuals_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings
				&& sender != null) {
				if (m_Project.editPMxBtn(Name, (Button)sender))
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw
			if (cboMetaPopSelect.SelectedIndex > 0 && MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Because you are currently viewing subpopulation")
				+ " '" + m_Project.GenMetaPopulation.SubPops[cboMetaPopSelect.SelectedIndex - 1].Name + "', "
					+ m_Project.StringLibrary.LookupValueFromKey("the Individual Management table will only show you individuals from this form.") + "  " + m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"), m_Project.StringLibrary.LookupValueFromKey("Filter"), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}

			// frmMetaInd gets SelectedIndex - 1, so it receives -1 when no subpopulation is
			// selected. On OK, both meta tables are refreshed and subhasdropped is reset.
			if (new frmMetaInd(m_Project,cboMetaPopSelect.SelectedIndex-1).ShowDialog() == DialogResult.OK) {
				Cursor.Current = Cursors.WaitCursor;
				UpdateMetaTableList();
				UpdateMetaTableInds();
				Cursor.Current = Cursors.Default;
                this.subhasdropped = false;
			}
		}
		#endregion

		#region Graphs
		private void chart_DoubleClick(object sender, EventArgs e)
		{
			// The chart is serialized with SaveChartToString and reopened in a separate, non-modal
			// frmGraph window.
			new frmGraph(((C1Chart)sender).SaveChartToString(), this.m_Project).Show();
		}

		/// <summary>
		/// Refills the "against" list with every other variable that has the same localized prefix
		/// (Ind, Founder or Pop) as the selected one, and sets the default option's label to
		/// UniqueID or Year. Setting SelectedIndex 0 needs at least one such other variable.
		/// IsLoading stays raised until the list is filled, so the combo's handler does not redraw
		/// early; the chart is drawn once at the end.
		/// </summary>
		private void lstGraphVarList_SelectedIndexChanged(object sender, EventArgs e)
		{
			IsLoading = true;
			string v = lstGraphVarList.SelectedItem.ToString();
			if (v.StartsWith( m_Project.StringLibrary.LookupValueFromKey("Ind") ))
			{
				radioGraphDefault.Text = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
				cboGraphAgainstVarList.Items.Clear();
				for (int i = 0; i < lstGraphVarList.Items.Count; i++)
				{
					if (i != lstGraphVarList.SelectedIndex && lstGraphVarList.Items[i].ToString().StartsWith( m_Project.StringLibrary.LookupValueFromKey( "Ind" ) ) ){
						cboGraphAgainstVarList.Items.Add(lstGraphVarList.Items[i]);
					}
				}
				cboGraphAgainstVarList.SelectedIndex = 0;
			} else if (v.StartsWith( m_Project.StringLibrary.LookupValueFromKey("Founder") ))
			{
				radioGraphDefault.Text = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
                cboGraphAgainstVarList.Items.Clear();
				for (int i = 0; i < lstGraphVarList.Items.Count; i++)
				{
					if (i != lstGraphVarList.SelectedIndex && lstGraphVarList.Items[i].ToString().StartsWith( m_Project.StringLibrary.LookupValueFromKey( "Founder" ) ) ){
						cboGraphAgainstVarList.Items.Add(lstGraphVarList.Items[i]);
					}
				}
				cboGraphAgainstVarList.SelectedIndex = 0;
			} else if (v.StartsWith( m_Project.StringLibrary.LookupValueFromKey("Pop") ))
			{
				radioGraphDefault.Text = m_Project.StringLibrary.LookupValueFromKey("Year");
				cboGraphAgainstVarList.Items.Clear();
				for (int i = 0; i < lstGraphVarList.Items.Count; i++)
				{
					if (i != lstGraphVarList.SelectedIndex && lstGraphVarList.Items[i].ToString().StartsWith( m_Project.StringLibrary.LookupValueFromKey( "Pop" ) ) )
					{
						cboGraphAgainstVarList.Items.Add(lstGraphVarList.Items[i]);
					}
				}
				cboGraphAgainstVarList.SelectedIndex = 0;
			}
			IsLoading = false;
			UpdateCustomGraph();
		}

		/// <summary>
		/// Draws chartCustom from the selected variable and the checked option: per-subject values,
		/// a histogram, a cumulative histogram, or a scatter against the second variable.
		/// Individual values come from graphIndividuals, founder values from graphFounders, and
		/// population values from one call per annual population index.
		/// </summary>
		private void UpdateCustomGraph()
		{
			string v = lstGraphVarList.SelectedItem.ToString();
			if (v.StartsWith(m_Project.StringLibrary.LookupValueFromKey("Ind")))
			{
				// The variable name is the text after the colon, skipping one more character. For
				// example, "Ind: X" gives "X". findIndVar maps it to the suffix of the "_GraphGet"
				// method to call.
				string iVar = v.Substring(v.IndexOf(':') + 2);
				MethodInfo theMethod = typeof(Individual).GetMethod("_GraphGet" + m_Project.findIndVar(iVar));
				if (radioGraphDefault.Checked)
				{
					List<string> v1 = new List<string>();
					List<double> v2 = new List<double>();
					for (int i = 0; i < graphIndividuals.Count; i++)
					{
						double q = (double) theMethod.Invoke(graphIndividuals[i], null);
						// Values of -0.999 or lower are treated as missing. The ID and the value
						// are skipped together, so the two lists stay aligned.
						if (q > -.999) {
							v1.Add(graphIndividuals[i].ID);
							v2.Add(q);
						}
					}
					PMxChart.DoPlotBarTextLabels(chartCustom, iVar, m_Project.StringLibrary.LookupValueFromKey("UniqueID"), iVar, v1, v2);
				}
				else if (radioGraphFreqHist.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < graphIndividuals.Count; i++)
					{
						double q = (double) theMethod.Invoke(graphIndividuals[i], null);
						if (q > -.999) {
							v1.Add(q);
						}
					}
					// The bin interval is parsed from the text box. The Validating handlers keep
					// non-numeric text from being accepted. The false argument asks for an
					// ordinary, not cumulative, histogram.
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphHistInterval.Text), false, v1);
				}
					else if (radioGraphCumFreq.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < graphIndividuals.Count; i++)
					{
						double q = (double) theMethod.Invoke(graphIndividuals[i], null);
						if (q > -.999) {
							v1.Add(q);
						}
					}
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Cumulative Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphCumInterval.Text), true, v1);
				}
				else if (radioGraphOtherVar.Checked)
				{
					List<double> v1 = new List<double>();
					List<double> v2 = new List<double>();
					string iVar2 = cboGraphAgainstVarList.Text.Substring(cboGraphAgainstVarList.Text.IndexOf(':') + 2);
					MethodInfo theMethod2 = typeof(Individual).GetMethod("_GraphGet" + m_Project.findIndVar(iVar2));
					for (int i = 0; i < graphIndividuals.Count; i++)
					{
						// A point is kept only if both values pass the -0.999 test. The second
						// variable goes on the x list and the selected one on the y list, which
						// matches the axis titles passed to DoPlotScatter.
						double q1 =(double) theMethod.Invoke(graphIndividuals[i], null);
						double q2 = (double)theMethod2.Invoke(graphIndividuals[i], null);
						if (q2 > -.999 && q1 > -.999) {
							v1.Add(q2);
							v2.Add(q1);
						}
					}
					PMxChart.DoPlotScatter(chartCustom, iVar + " " + m_Project.StringLibrary.LookupValueFromKey("vs.") + " " + iVar2, iVar2, iVar, 0, 0, v1, v2);
				}
			}
			else if (v.StartsWith(m_Project.StringLibrary.LookupValueFromKey("Founder")))
			{
				string iVar = v.Substring(v.IndexOf(':') + 2);
				MethodInfo theMethod = typeof(Founder).GetMethod("_GraphGet" + m_Project.findIndVar(iVar));
				if (radioGraphDefault.Checked)
				{
					List<string> v1 = new List<string>();
					List<double> v2 = new List<double>();
					double val = -1;

					for (int i = 0; i < graphFounders.Count; i++)
					{
						// If Individual has no method of this name, the method exists only on
						// Founder and takes the active probability assumption as its one argument.
						// Otherwise it is called with no arguments. The same test is repeated in
						// each founder branch.
						if (typeof(Individual).GetMethod(theMethod.Name) == null)
						{
							val = (double)theMethod.Invoke(graphFounders[i], new object[] { m_Pop.ActiveProbAssumption });
						}
						else
						{
							val = (double)theMethod.Invoke(graphFounders[i], null);
						}
						// The founder bar, histogram and cumulative branches keep values of zero
						// or more. The founder scatter branch below uses the looser -0.999 test.
						if (val >= 0)
						{
							v1.Add(((Individual)graphFounders[i]).ID);
							v2.Add(val);
						}
					}
					PMxChart.DoPlotBarTextLabels(chartCustom, iVar, m_Project.StringLibrary.LookupValueFromKey("UniqueID"), iVar, 0, v1, v2);
				}
				else if (radioGraphFreqHist.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < graphFounders.Count; i++)
					{
						if (typeof(Individual).GetMethod(theMethod.Name) == null)
						{
							double val = (double)theMethod.Invoke(graphFounders[i], new object[] { m_Pop.ActiveProbAssumption });
							if (val >= 0)
							{
								v1.Add(val);
							}
						}
						else
						{
							double val = (double)theMethod.Invoke(graphFounders[i], null);
							if (val >= 0)
							{
								v1.Add(val);
							}
						}
					}
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphHistInterval.Text), false, v1);
				}
				else if (radioGraphCumFreq.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < graphFounders.Count; i++)
					{
						if (typeof(Individual).GetMethod(theMethod.Name) == null){
							double val = (double)theMethod.Invoke(graphFounders[i], new object[] { m_Pop.ActiveProbAssumption });
							if (val >= 0)
							{
								v1.Add(val);
							}
						}
						else
						{
							double val = (double)theMethod.Invoke(graphFounders[i], null);
							if (val >= 0)
							{
								v1.Add(val);
							}
						}
					}
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Cumulative Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphCumInterval.Text), true, v1);
				}
				else if (radioGraphOtherVar.Checked)
				{
					List<double> v1 = new List<double>();
					List<double> v2 = new List<double>();
					string iVar2 = cboGraphAgainstVarList.Text.Substring(cboGraphAgainstVarList.Text.IndexOf(':') + 2);
					// In the founder scatter, each of the two methods gets its own Individual-name
					// test, because one may need the probability assumption and the other may not.
					MethodInfo theMethod2 = typeof(Founder).GetMethod("_GraphGet" + m_Project.findIndVar(iVar2));
					for (int i = 0; i < graphFounders.Count; i++)
					{
						double val1;
						if (typeof(Individual).GetMethod(theMethod2.Name) == null)
						{
							val1 = (double)theMethod2.Invoke(graphFounders[i], new object[] { m_Pop.ActiveProbAssumption });
						}
						else
						{
							val1 = (double)theMethod2.Invoke(graphFounders[i], null);
						}
						double val2;
						if (typeof(Individual).GetMethod(theMethod.Name) == null)
						{
							val2 = (double)theMethod.Invoke(graphFounders[i], new object[] { m_Pop.ActiveProbAssumption });
						}
						else
						{
							val2 = (double)theMethod.Invoke(graphFounders[i], null);
						}
						if (val1 > -.999 && val2 > -.999) {
							v1.Add(val1);
							v2.Add(val2);
						}
					}
					PMxChart.DoPlotScatter(chartCustom, iVar + " " + m_Project.StringLibrary.LookupValueFromKey("vs.") + " " + iVar2, iVar2, iVar, 0, 0, v1, v2);
				}
			}
			else if (v.StartsWith(m_Project.StringLibrary.LookupValueFromKey("Pop")))
			{
				string iVar = v.Substring(v.IndexOf(':') + 2);
				// Population methods are invoked with a null target, so they are static and take
				// the population and an annual index. Years are not filtered for missing values.
				MethodInfo theMethod = typeof(Population).GetMethod("_GraphGet" + m_Project.findIndVar(iVar));
				if (radioGraphDefault.Checked)
				{
					List<double> v1 = new List<double>();
					List<double> v2 = new List<double>();
					for (int i = 0; i < m_Project.GenPopulation.m_AnnualPops.Count; i++)
					{
						// The x value is the year that GetYr returns for annual index i, so the
						// line runs over all annual populations in order.
						v1.Add(Convert.ToDouble(m_Pop.GetYr(i)));
						v2.Add((double) theMethod.Invoke(null, new object[] { m_Pop, i }));
					}
					PMxChart.DoPlot(chartCustom, iVar, m_Project.StringLibrary.LookupValueFromKey("Year"), iVar, v1, v2);
				}
				else if (radioGraphFreqHist.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < m_Project.GenPopulation.m_AnnualPops.Count; i++)
					{
						v1.Add((double)theMethod.Invoke(null, new object[] { m_Pop, i }));
					}
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphHistInterval.Text), false, v1);
				}
				else if (radioGraphCumFreq.Checked)
				{
					List<double> v1 = new List<double>();
					for (int i = 0; i < m_Project.GenPopulation.m_AnnualPops.Count; i++)
					{
						v1.Add((double)theMethod.Invoke(null, new object[] { m_Pop, i }));
					}
					PMxChart.DoPlotFreqHistogram(chartCustom, m_Project.StringLibrary.LookupValueFromKey("Cumulative Frequency of") + " " + iVar, iVar, m_Project.StringLibrary.LookupValueFromKey("Frequency"), Convert.ToDouble(txtGraphCumInterval.Text), true, v1);
				}
				else if (radioGraphOtherVar.Checked)
				{
					List<double> v1 = new List<double>();
					List<double> v2 = new List<double>();
					string iVar2 = cboGraphAgainstVarList.Text.Substring(cboGraphAgainstVarList.Text.IndexOf(':') + 2);
					MethodInfo theMethod2 = typeof(Population).GetMethod("_GraphGet" + m_Project.findIndVar(iVar2));
					for (int i = 0; i < m_Project.GenPopulation.m_AnnualPops.Count; i++)
					{	
						// This branch passes m_Project.GenPopulation to both methods, while the
						// other population branches pass m_Pop.
						v1.Add((double) theMethod2.Invoke(null, new object[] { m_Project.GenPopulation, i }));
						v2.Add((double) theMethod.Invoke(null, new object[] { m_Project.GenPopulation, i }));
					}
					PMxChart.DoPlotScatter(chartCustom, iVar + " " + m_Project.StringLibrary.LookupValueFromKey("vs.") + " " + iVar2, iVar2, iVar, v1, v2);
				}
			}
		}

		/// <summary>
		/// Redraws only outside a refill, because lstGraphVarList_SelectedIndexChanged sets
		/// SelectedIndex while IsLoading is raised.
		/// </summary>
		private void cboGraphAgainstVarList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(!IsLoading){
				UpdateCustomGraph();
			}
		}

		private void radioCustomGraph_CheckedChanged(object sender, EventArgs e)
		{
			// This handler redraws only when the scatter option ends up checked. For the other
			// options it draws nothing.
			if (radioGraphOtherVar.Checked)
			{
				UpdateCustomGraph();
			}
		}

		private void txtGraphHistInterval_Validating(object sender, CancelEventArgs e)
		{
			// Cancelling keeps focus in the box until the text is numeric. The Validated handler
			// then redraws with the new interval.
			e.Cancel = !IsNumeric(txtGraphHistInterval.Text);
		}

		private void txtGraphCumInterval_Validating(object sender, CancelEventArgs e)
		{
			e.Cancel = !IsNumeric(txtGraphCumInterval.Text);
		}

		private void txtGraphHistInterval_Validated(object sender, EventArgs e)
		{
			UpdateCustomGraph();
		}

		private void txtGraphCumInterval_Validated(object sender, EventArgs e)
		{
			UpdateCustomGraph();
		}
		#endregion

		#region btnexports
		private void btnFoundersExport_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			ExportTable(fgFounders);
		}

		private void btnIndividualExport_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			Cursor = Cursors.WaitCursor;
			// When the individual grid is paged, this step rebuilds it from the first individual
			// with room for all of them plus 10, then restores the page length. For example, with
			// a page length of 100 and 250 individuals, the grid is built with 260 rows, exported,
			// and set back to 100. IndivGridStart is left at 0.
			if (GridLength < IListIndivGrid.Count) {
				IndivGridStart = 0;
				int oldGrid = GridLength;
				GridLength = IListIndivGrid.Count + 10;
				SetTabIndividuals();
				GridLength = oldGrid;
			}
			ExportTable(fgIndividuals);
			// The grid is rebuilt again after the export, whether or not it was enlarged, so it
			// shows the current page settings.
			SetTabIndividuals();
			IsLoading = false;
			Cursor = Cursors.Default;
		}

		private void btnKinshipExport_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			ExportTable(fgKinship);
		}

		private void btnPairwiseExport_Click(object sender, EventArgs e)
		{
			// PMxString changes
			if ( m_Project.edittingPMxStrings 
				&& sender != null ){
				if ( m_Project.editPMxBtn( Name, (Button) sender ) )
					return;         // caller indicates this call is the result of a PMxEditor button press
			}
			// end PMxString changesw

			ExportTable(fgPairwise);
		}
		#endregion

		#region textbox changes
		private void txtSettingsKinshipWt_Validating(object sender, CancelEventArgs e)
		{
			if (!IsLoading) {
				try {
					double j = 0;
					// The value is rounded to two decimals before the range check. For example,
					// 1.004 becomes 1.00 and is accepted, while 1.006 becomes 1.01 and is
					// rejected. -1 passes without the check, and text that will not parse shows
					// the same message through the catch.
					j = Math.Round(Convert.ToDouble(txtSettingsKinshipWt.Text), 2);
					if (j != -1) {
						if (j < 0 || j > 1) {
							MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
							e.Cancel = true;
						}
					}
				} catch {
					MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
					e.Cancel = true;
				}
			}
		}

		private void txtSettingsFixedKinshipWt_Validating(object sender, CancelEventArgs e)
		{
			if (!IsLoading) {
				try {
					double j = 0;
					// Applies the same two-decimal rounding, the same 0-to-1 range and the same -1
					// exception as the kinship weight box.
					j = Math.Round(Convert.ToDouble(txtSettingsFixedKinshipWt.Text), 2);
					if (j != -1) {
						if (j < 0 || j > 1) {
							MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
							e.Cancel = true;
						}
					}
				} catch {
					MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Please enter a value between 0 and 1."));
					e.Cancel = true;
				}
			}
		}

		private void txtSettingsGenedropIter_Validating(object sender, CancelEventArgs e)
		{
			if (!IsLoading) {
				try {
					// The count must be a whole number of at least 1. Text such as "2.5" makes
					// Convert.ToInt32 throw, and the catch reports it. While IsLoading is raised,
					// no check is made.
					if (Convert.ToInt32(txtSettingsGenedropIter.Text) < 1) {
						MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey( "Please enter a value greater than 0." ));
						e.Cancel = true;
					}
				} catch {
					MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey( "Please enter a value greater than 0." ));
					e.Cancel = true;
				}
			}
		}
		#endregion
	}
}
