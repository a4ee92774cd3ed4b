/*
 * Drives the pairing and culling tabs of the genetics form: selecting a row in fgPairMales or
 * fgPairFemales makes TestPair evaluate the hypothetical pair through m_Pop and write test values
 * and deltas into fgPairResults, FillPairTablesF writes each visible candidate's kinship with the
 * selected opposite-sex individual, and FillPairTablesMSI writes the MateRx measure chosen in
 * cboPairs. The pair and cull methods read the Individual object stored in the last column of each
 * grid and write results into the second- or third-from-last column. Accepting a pair commits it
 * with m_Pop.DoPair, hides or restyles the two rows, then resetPairs refreshes every dependent
 * table in a fixed order. TestCull and FillCullTableGD do the same for removing one individual,
 * and TestByOp compares two values numerically when both parse as numbers, otherwise as
 * case-insensitive text.
 */
using System;

using System.Windows.Forms;
using System.Drawing.Printing;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

using MateRxApp;
using Demography;
using Genetics;
using PMxCoreData;

namespace PMx
{
	public partial class frmGenetics : System.Windows.Forms.Form
	{
		/// <summary>
		/// Needs a data row selected in both grids (row 0 is the header) and both rows visible,
		/// otherwise fgPairResults is left as it was; row 1 of the results grid is never written
		/// here.
		/// </summary>
		private void TestPair()
		{
			if ((fgPairMales.Row > 0) && (fgPairFemales.Row > 0))
			{
				if (fgPairMales.Rows[fgPairMales.Row].Visible && fgPairFemales.Rows[fgPairFemales.Row].Visible)
				{
					PMxCoreData.Individual male = (PMxCoreData.Individual)this.fgPairMales[this.fgPairMales.Row, this.fgPairMales.Cols.Count - 1];
					PMxCoreData.Individual female = (PMxCoreData.Individual)this.fgPairFemales[this.fgPairFemales.Row, this.fgPairFemales.Cols.Count - 1];
					// The return value is the pair's kinship, and the else branch below reads
					// m_Pop's Test and Delta values after this call, so it must run first.
					double testKinship = m_Pop.TestPair(male, female, showFadjusted);

					double exptSuccess = 0;

					// A kinship below -0.999 is a sentinel for no usable kinship: row 0 shows
					// "----" and rows 2, 4 and 5 show the current dynamic population values
					// instead of test values.
					if (testKinship < -0.999)
					{
						this.fgPairResults[0, 1] = "----";

						// The MSI cell shows "???" only when MateRx is in use and has not failed;
						// otherwise it is blank.
						if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
						{
							this.fgPairResults[0, 2] = "???";
						}
						else
						{
							this.fgPairResults[0, 2] = "";
						}


						this.fgPairResults[2, 1] = m_Pop.GeneDiversityDynamic.ToString("0.0000");
						// exptSuccess is never changed from 0, so every delta cell in this branch
						// reads 0.0000.
						this.fgPairResults[2, 2] = exptSuccess.ToString("0.0000");

						if (m_Pop.usingVx)
						{
							this.fgPairResults[3, 1] = m_Pop.GeneValueDynamic.ToString("0.0000");
							this.fgPairResults[3, 2] = exptSuccess.ToString("0.0000");
						}
						else
						{
							this.fgPairResults[3, 1] = "----";
							this.fgPairResults[3, 2] = "----";
						}

						this.fgPairResults[4, 1] = m_Pop.FounderGenomeEquivalentsDynamic.ToString("0.0000");
						this.fgPairResults[4, 2] = exptSuccess.ToString("0.0000");

						this.fgPairResults[5, 1] = m_Pop.AnalKnownDynamic.ToString("0.0000");
						this.fgPairResults[5, 2] = exptSuccess.ToString("0.0000");
					}
					else
					{

						// When MateRx is usable, the MSIe of this pair goes in column 2 to three
						// decimals; a null lookup means MateRx has no entry for the pair and shows
						// "???".
						if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
						{
							MateRxApp.MSIType myMSI;
							myMSI = m_MateRx.GetMSI(male.ID, female.ID);
							if (myMSI != null)
							{
								this.fgPairResults[0, 2] = myMSI.MSIe.ToString("0.000");
							}
							else
							{
								this.fgPairResults[0, 2] = "???";
							}
						}
						else
						{
							this.fgPairResults[0, 2] = "";
						}
						this.fgPairResults[0, 1] = testKinship.ToString("0.0000");


						this.fgPairResults[2, 1] = m_Pop.GeneDiversityTest.ToString("0.0000");
						this.fgPairResults[2, 2] = m_Pop.GeneDiversityDelta.ToString("0.0000");

						// The gene value row only has numbers when the population uses Vx;
						// otherwise both cells show "----".
						if (m_Pop.usingVx)
						{
							this.fgPairResults[3, 1] = m_Pop.GeneValueTest.ToString("0.0000");
							this.fgPairResults[3, 2] = m_Pop.GeneValueDelta.ToString("0.0000");
						}
						else
						{
							this.fgPairResults[3, 1] = "----";
							this.fgPairResults[3, 2] = "----";
						}

						this.fgPairResults[4, 1] = m_Pop.FounderGenomeEquivalentsTest.ToString("0.0000");
						this.fgPairResults[4, 2] = m_Pop.FounderGenomeEquivalentsDelta.ToString("0.0000");

						this.fgPairResults[5, 1] = m_Pop.KnownTest.ToString("0.0000");
						this.fgPairResults[5, 2] = m_Pop.KnownDelta.ToString("0.0000");
					}
				}
			}
		}

		/// <summary>
		/// Loops over every visible data row of each grid (from 1, skipping the header) and writes
		/// its kinship with the selected partner of the other sex into Cols.Count - 3; the selected
		/// rows themselves get the kinship of the selected pair.
		/// </summary>
		private void FillPairTablesF()
		{
			if ((this.fgPairMales.Row > 0) && (this.fgPairFemales.Row > 0))
			{
				if (this.fgPairMales.Rows[this.fgPairMales.Row].Visible && this.fgPairFemales.Rows[this.fgPairFemales.Row].Visible)
				{
					PMxCoreData.Individual male = (PMxCoreData.Individual)this.fgPairMales[this.fgPairMales.Row, this.fgPairMales.Cols.Count - 1];
					PMxCoreData.Individual female = (PMxCoreData.Individual)this.fgPairFemales[this.fgPairFemales.Row, this.fgPairFemales.Cols.Count - 1];

					for (int i = 1; i < this.fgPairMales.Rows.Count; i++)
					{
						if (this.fgPairMales.Rows[i].Visible)
						{
							PMxCoreData.Individual otherMale = (PMxCoreData.Individual)this.fgPairMales[i, this.fgPairMales.Cols.Count - 1];
							double kinshipPair = m_Pop.GetKinship(otherMale, female);
							// The same -0.999 sentinel as in TestPair marks an unknown kinship,
							// written as "???".
							if (kinshipPair > -0.999)
							{
								if (showFadjusted)
								{
									// The adjusted value weights pedigree kinship by the pair's
									// mean known fraction and fills the rest with 1 - current gene
									// diversity; for known 0.4 and 0.6, kinship 0.25 and diversity
									// 0.9, knowledgeAB is 0.5 and the result is 0.125 + 0.05 =
									// 0.175.
									double knowledgeAB = 0.5 * (otherMale.AnalyticKnown + female.AnalyticKnown); // for pair
									kinshipPair = knowledgeAB * kinshipPair + (1 - knowledgeAB) * (1 - m_Pop.GeneDiversityCurrent);
								}

								// Stored as a rounded double rather than a string, unlike the
								// "???" case.
								this.fgPairMales[i, this.fgPairMales.Cols.Count - 3] = System.Math.Round(kinshipPair, 4);
							}
							else
							{
								this.fgPairMales[i, this.fgPairMales.Cols.Count - 3] = "???";
							}
						}
					}

					// Mirrors the male loop, pairing each visible female with the selected male.
					for (int i = 1; i < this.fgPairFemales.Rows.Count; i++)
					{
						if (this.fgPairFemales.Rows[i].Visible)
						{
							PMxCoreData.Individual otherFemale = (PMxCoreData.Individual)this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 1];
							double kinshipPair = m_Pop.GetKinship(male, otherFemale);
							if (kinshipPair > -0.999)
							{
								if (showFadjusted)
								{
									double knowledgeAB = 0.5 * (otherFemale.AnalyticKnown + male.AnalyticKnown); // for pair
									kinshipPair = knowledgeAB * kinshipPair + (1 - knowledgeAB) * (1 - m_Pop.GeneDiversityCurrent);
								}

								this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 3] = System.Math.Round(kinshipPair, 4);
							}
							else
							{
								this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 3] = "???";
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only called from the row-change handlers when MateRx is usable. The cboPairs text is
		/// matched against localized labels to choose test_op; text that matches none leaves 0,
		/// which blanks cells that have an MSI entry and writes "???" for those without one.
		/// </summary>
		private void FillPairTablesMSI()
		{
			if ((this.fgPairMales.Row > 0) && (this.fgPairFemales.Row > 0))
			{
				if (this.fgPairMales.Rows[this.fgPairMales.Row].Visible && this.fgPairFemales.Rows[this.fgPairFemales.Row].Visible)
				{
					PMxCoreData.Individual male = (PMxCoreData.Individual) this.fgPairMales[this.fgPairMales.Row, this.fgPairMales.Cols.Count - 1];
					PMxCoreData.Individual female = (PMxCoreData.Individual) this.fgPairFemales[this.fgPairFemales.Row, this.fgPairFemales.Cols.Count - 1];

					string maleID = male.ID;
					string femaleID = female.ID;
					int test_op = 0;
					// Exact comparison of the displayed label with the string library value for
					// each key, so a label change in the library changes which option matches.
					if (this.cboPairs.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("eMSI")) == 0)
					{
						test_op = 1;
					}
					else if (this.cboPairs.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("MSI")) == 0)
					{
						test_op = 2;
					}
					else if (this.cboPairs.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("DeltaGD")) == 0)
					{
						test_op = 3;
					}
					else if (this.cboPairs.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("MKDiff")) == 0)
					{
						test_op = 4;
					}
					else if (this.cboPairs.Text.CompareTo(m_Project.StringLibrary.LookupValueFromKey("Ranks")) == 0)
					{
						test_op = 6;
					}

					for (int i = 1; i < this.fgPairMales.Rows.Count; i++)
					{
						if (this.fgPairMales.Rows[i].Visible)
						{
							PMxCoreData.Individual otherMale = (PMxCoreData.Individual)this.fgPairMales[i, this.fgPairMales.Cols.Count - 1];
							MateRxApp.MSIType myMSI;
							myMSI = this.m_MateRx.GetMSI(otherMale.ID, femaleID);
							// MSI values go in Cols.Count - 2, beside the kinship column filled by
							// FillPairTablesF.
							if (myMSI != null)
							{
								if (test_op == 1)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = myMSI.MSIe.ToString("0.000");
								}
								else if (test_op == 2)
								{
									// _MSI is written as it is, without the numeric formatting the
									// other options use.
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = myMSI._MSI;
								}
								else if (test_op == 3)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = myMSI.Delta_gd.ToString("0.0000");
								}
								else if (test_op == 4)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = myMSI.GV_Diff.ToString("0.0000");
								}
								else if (test_op == 6)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = myMSI.RanksString;
								}
								else
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = "";
								}
							}
							else
							{
								// Without a MateRx entry, only the gene diversity change (option
								// 3) and gene value difference (option 4) can be rebuilt from
								// m_Pop as test minus current, e.g. 0.9512 - 0.9500 gives 0.0012;
								// the other options show "???". The handlers call TestPair before
								// this method, so fgPairResults is already written before these
								// per-row tests run.
								double gdTestvalue;
								double vxTestValue;
								m_Pop.TestPair(otherMale, female);
								gdTestvalue = (m_Pop.GeneDiversityTest - m_Pop.GeneDiversityCurrent);
								vxTestValue = (m_Pop.GeneValueTest - m_Pop.GeneValueCurrent);
								if (test_op == 3)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = gdTestvalue.ToString("0.0000");
								}
								else if (test_op == 4)
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = vxTestValue.ToString("0.0000");
								}
								else
								{
									this.fgPairMales[i, this.fgPairMales.Cols.Count - 2] = "???";
								}
							}
						}
					}

					// Mirrors the male loop, looking up each visible female against the selected
					// male's ID.
					for (int i = 1; i < this.fgPairFemales.Rows.Count; i++)
					{
						if (this.fgPairFemales.Rows[i].Visible)
						{
							PMxCoreData.Individual otherFemale = (PMxCoreData.Individual)this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 1];
							MateRxApp.MSIType myMSI;
							myMSI = this.m_MateRx.GetMSI(maleID, otherFemale.ID);
							if (myMSI != null)
							{
								if (test_op == 1)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = myMSI.MSIe.ToString("0.000");
								}
								else if (test_op == 2)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = myMSI._MSI;
								}
								else if (test_op == 3)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = myMSI.Delta_gd.ToString("0.0000");
								}
								else if (test_op == 4)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = myMSI.GV_Diff.ToString("0.0000");
								}
								else if (test_op == 6)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = myMSI.RanksString;
								}
								else
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = "";
								}
							}
							else
							{
								double gdTestvalue;
								double vxTestValue;
								m_Pop.TestPair(male, otherFemale);
								gdTestvalue = (m_Pop.GeneDiversityTest - m_Pop.GeneDiversityCurrent);
								vxTestValue = (m_Pop.GeneValueTest - m_Pop.GeneValueCurrent);
								if (test_op == 3)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = gdTestvalue.ToString("0.0000");
								}
								else if (test_op == 4)
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = vxTestValue.ToString("0.0000");
								}
								else
								{
									this.fgPairFemales[i, this.fgPairFemales.Cols.Count - 2] = "???";
								}
							}
						}
					}
				}
			}

		}



		/// <summary>
		/// Evaluates removing the individual in the selected visible row of fgCullPop; when
		/// m_Pop.TestCull returns false the results grid is left unchanged. Rows 1 to 4 hold
		/// diversity, gene value, founder genome equivalents and known fraction.
		/// </summary>
		private void TestCull()
		{
			if (this.fgCullPop.Row > 0)
			{
				if (this.fgCullPop.Rows[this.fgCullPop.Row].Visible)
				{
					PMxCoreData.Individual male = (PMxCoreData.Individual) this.fgCullPop[this.fgCullPop.Row, this.fgCullPop.Cols.Count - 1];
					bool testKinship = m_Pop.TestCull(male, true);
					if (testKinship)
					{
						this.fgCullResults[1, 1] = m_Pop.GeneDiversityTest.ToString("0.0000");
						this.fgCullResults[1, 2] = m_Pop.GeneDiversityDelta.ToString("0.0000");

						if (m_Pop.usingVx)
						{
							this.fgCullResults[2, 1] = m_Pop.GeneValueTest.ToString("0.0000");
							this.fgCullResults[2, 2] = m_Pop.GeneValueDelta.ToString("0.0000");
						}
						else
						{
							this.fgCullResults[2, 1] = "----";
							this.fgCullResults[2, 2] = "----";
						}

						this.fgCullResults[3, 1] = m_Pop.FounderGenomeEquivalentsTest.ToString("0.0000");
						this.fgCullResults[3, 2] = m_Pop.FounderGenomeEquivalentsDelta.ToString("0.0000");

						this.fgCullResults[4, 1] = m_Pop.KnownTest.ToString("0.0000");
						this.fgCullResults[4, 2] = m_Pop.KnownDelta.ToString("0.0000");
					}
				}
			}
		}

		/// <summary>
		/// Runs TestCull for every visible row and stores the gene diversity change, rounded to 5
		/// places, in Cols.Count - 2; rows whose test returns false keep their previous value.
		/// </summary>
		private void FillCullTableGD()
		{
			for (int i = 1; i < this.fgCullPop.Rows.Count; i++)
			{
				if (this.fgCullPop.Rows[i].Visible)
				{
					PMxCoreData.Individual male = (PMxCoreData.Individual)this.fgCullPop[i, this.fgCullPop.Cols.Count - 1];
					bool testKinship = m_Pop.TestCull(male, true);

					if (testKinship)
					{
						this.fgCullPop[i, this.fgCullPop.Cols.Count - 2] = System.Math.Round(m_Pop.GeneDiversityDelta, 5);
					}
				}
			}
		}

		/// <summary>
		/// The IsLoading guard keeps these calculations from running while the grids are being
		/// filled. The results grid is written first, then the kinship column, then the MSI column
		/// when MateRx is usable, and finally the shared row-change handling.
		/// </summary>
		private void fgPairMales_RowColChange(object sender, System.EventArgs e)
		{
			if (!this.IsLoading)
			{
				TestPair();
				FillPairTablesF();
				if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
				{
					FillPairTablesMSI();
				}

				this.Table_RowColChange(sender, e);
			}
		}

		/// <summary>
		/// Same sequence as the male handler, so selecting in either grid refreshes both.
		/// </summary>
		private void fgPairFemales_RowColChange(object sender, System.EventArgs e)
		{
			if (!this.IsLoading)
			{
				TestPair();
				FillPairTablesF();
				if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
				{
					FillPairTablesMSI();
				}

				this.Table_RowColChange(sender, e);
			}
		}

		/// <summary>
		/// Both text boxes must parse as doubles, otherwise the click does nothing. f_MSI stays 0
		/// when MateRx is unused, failed or has no entry for the pair, and a null from DoPair
		/// aborts before any grid is changed.
		/// </summary>
		private void btnPairAccept_Click(object sender, System.EventArgs e)
		{
			if ((this.fgPairMales.Row > 0) && (this.fgPairFemales.Row > 0))
			{
				double nOffspring;
				double expSuccess;
				if (!double.TryParse(this.txtPairsNOffspring.Text, out nOffspring) || !double.TryParse(this.txtPairsExpSuccess.Text, out expSuccess))
				{
					return;
				}

				PMxCoreData.Individual male = (PMxCoreData.Individual)this.fgPairMales[this.fgPairMales.Row, this.fgPairMales.Cols.Count - 1];
				PMxCoreData.Individual female = (PMxCoreData.Individual)this.fgPairFemales[this.fgPairFemales.Row, this.fgPairFemales.Cols.Count - 1];
				int f_MSI = 0;
				if (m_Project.UsingMateRx && !m_MateRx.MateRxFail)
				{
					MateRxApp.MSIType myMSI;
					myMSI = this.m_MateRx.GetMSI(male.ID, female.ID);
					if (myMSI != null)
					{
						f_MSI = myMSI.MSI;
					}
				}

				if ((m_Pop.DoPair(male, female, nOffspring, expSuccess, f_MSI) == null))
				{
					return;
				}

				// A row is added to fgPairSelected after DoPair succeeds. SetPairSelectedTable,
				// called from resetPairs, fills it afterwards.
				this.fgPairSelected.Rows.Add();

				// With chkPairVisible checked, the paired rows are hidden, which also removes them
				// from the kinship and MSI loops; otherwise they stay visible with the FCol style.
				if (this.chkPairVisible.Checked)
				{
					this.fgPairMales.Rows[this.fgPairMales.Row].Visible = false;
					this.fgPairFemales.Rows[this.fgPairFemales.Row].Visible = false;
				}
				else
				{
					this.fgPairMales.Rows[this.fgPairMales.Row].Style = this.fgPairMales.Styles["FCol"];
					this.fgPairFemales.Rows[this.fgPairFemales.Row].Style = this.fgPairFemales.Styles["FCol"];
				}

				resetPairs();
			}
		}

		/// <summary>
		/// Rebuilds the pair tables, resorts both grids, then refills the selected-pairs table and
		/// reruns TestPair on the current selection, then the population label and both cull
		/// tables. The result is always true.
		/// </summary>
		private bool resetPairs()
		{
			this.UpdatePairTables();

			this.ResortTable(this.fgPairMales);
			this.ResortTable(this.fgPairFemales);

			this.SetPairSelectedTable();
			this.TestPair();
			this.SetCurrentPopStatsLabel();

			this.UpdateCullTable();
			this.SetCullSelectedTable();

			return true;
		}

		private bool IsNumeric(object val)
		{
			try
			{
				Convert.ToDouble(val);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Null values become empty strings so the string overload never receives null.
		/// </summary>
		private bool TestByOp(object val1, object val2, string op)
		{
			string v1 = "";
			string v2 = "";
			if (val1 != null)
				v1 = val1.ToString();
			if (val2 != null)
				v2 = val2.ToString();
			return TestByOp(v1, v2, op);
		}

		/// <summary>
		/// When both values parse, they are compared as numbers: "10" &gt; "9.5" is true here,
		/// where a text comparison would put "10" first. An operator not in the list returns false.
		/// </summary>
		private bool TestByOp(string val1, string val2, string op)
		{
			double d1;
			double d2;

			if (IsNumeric(val1.ToString()) && IsNumeric(val2.ToString()))
			{
				d1 = Convert.ToDouble(val1);
				d2 = Convert.ToDouble(val2);
				if (op == "=")
					return d1 == d2;
				if (op == "<")
					return d1 < d2;
				if (op == "<=")
					return d1 <= d2;
				if (op == ">")
					return d1 > d2;
				if (op == ">=")
					return d1 >= d2;
				if (op == "!=")
					return !(d1 == d2);
				return false;
			}
			else
			{
				// Uppercasing both values makes the contains, starts-with and ends-with tests
				// case-insensitive. Those four operator names come from the string library, while
				// the comparison symbols below are literal.
				val1 = val1.ToUpper();
				val2 = val2.ToUpper();

				string cont = m_Project.StringLibrary.LookupValueFromKey("Contains");
				string ncont = m_Project.StringLibrary.LookupValueFromKey("NotContains");
				string sw = m_Project.StringLibrary.LookupValueFromKey("StartsWith");
				string ew = m_Project.StringLibrary.LookupValueFromKey("EndsWith");
				if (op == cont)
				{
					return val1.Contains(val2);
				}
				if (op == ncont)
				{
					return !val1.Contains(val2);
				}
				if (op == sw)
				{
					return val1.StartsWith(val2);
				}
				if (op == ew)
				{
					return val1.EndsWith(val2);
				}

				// Case-insensitive comparison for the symbol operators when at least one value is
				// not numeric, e.g. "5" against "abc".
				int result = string.Compare(val1, val2, true);
				if (op == "=")
					return (result == 0);
				if (op == "<")
					return (result < 0);
				if (op == "<=")
					return (result <= 0);
				if (op == ">")
					return (result > 0);
				if (op == ">=")
					return (result >= 0);
				if (op == "!=")
					return (result != 0);
				else
					return false;
			}
		}
	}
}
