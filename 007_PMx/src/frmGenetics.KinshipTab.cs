/*
 * Sets up and fills three grids on the genetics form: a list of culled individuals, a square
 * kinship matrix over kinshipIndividuals, and a male-by-female pairwise matrix built from the
 * MateRx lists. The Set methods size each grid, write its fixed headers and reset the related
 * combo boxes and text boxes. The Fill methods then write values into cells whose positions depend
 * on that sizing, so a grid must be set up from the same lists before it is filled. Each grid
 * keeps a hidden last column that holds the Individual object for its row, so a row can be mapped
 * back to its animal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PMxCoreData;
using MateRxApp;
using C1.Win.C1FlexGrid;
using Genetics;
using System.Linq;

namespace PMx
{
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Rebuilds the culled-animals grid from m_Pop.IndividualListCulls, writing ID, location
        /// and notes per row; with an empty list only the header row remains and the label reads a
        /// count of 0.
        /// </summary>
        public void SetCullSelectedTable()
        {
            // One header row plus one row per culled individual, so 5 culls give 6 rows.
            fgCullSelected.Rows.Count = 1 + m_Pop.IndividualListCulls.Count;
            fgCullSelected.Cols.Count = 4;
            // Column 3 holds the Individual object itself, which the loop writes into the last
            // column, and is kept out of view.
            fgCullSelected.Cols[3].Visible = false;
            fgCullSelected[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgCullSelected[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Location");
            fgCullSelected[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Notes");

            for (int i = 0; i < m_Pop.IndividualListCulls.Count; i++)
            {
                fgCullSelected[i + 1, 0] = m_Pop.IndividualListCulls[i].ID;
                fgCullSelected[i + 1, 1] = m_Pop.IndividualListCulls[i].Location;
                fgCullSelected[i + 1, 2] = m_Pop.IndividualListCulls[i].Recs.notes;
                //pass animal object into animal's row
                fgCullSelected[i + 1, fgCullSelected.Cols.Count - 1] = m_Pop.IndividualListCulls[i];
            }
            // The count and the looked-up text are joined with no separator of their own, so any
            // spacing has to come from the string library entry.
            lblCullCount.Text = m_Pop.IndividualListCulls.Count.ToString() + m_Project.StringLibrary.LookupValueFromKey(" animals culled.");
        }

        /// <summary>
        /// Prepares the kinship grid layout, the display, sort and extra-column combos and the
        /// button states; FillKinshipTable writes the matrix values into the cells sized here.
        /// </summary>
        private void SetTabKinship()
        {
            fgKinship.BeginUpdate();
            cboKinshipDisplay.Items.Clear();

            try
            {
                int tempIndividualKinshipListCount = kinshipIndividuals.Count;

                // Layout is two header rows and two leading columns, n matrix cells, then two
                // trailing columns for GenManaged and the Individual. With 10 individuals: 12 rows
                // and 14 columns, matrix at rows and columns 2 to 11, GenManaged in column 12, the
                // object in column 13.
                fgKinship.Rows.Count = tempIndividualKinshipListCount + 2;
                fgKinship.Cols.Count = tempIndividualKinshipListCount + 4;

                // Both trailing columns hold data for code rather than for display, so they are
                // hidden.
                fgKinship.Cols[fgKinship.Cols.Count - 1].Visible = false;
                fgKinship.Cols[fgKinship.Cols.Count - 2].Visible = false;

                fgKinship[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
                fgKinship[0, 1] = "  ";

                fgKinship[1, 0] = "  ";

                fgKinship[0, fgKinship.Cols.Count - 2] = m_Project.StringLibrary.LookupValueFromKey("GenManaged");
                fgKinship[1, fgKinship.Cols.Count - 2] = "  ";

                fgKinship[0, fgKinship.Cols.Count - 1] = "  ";
                fgKinship[1, fgKinship.Cols.Count - 1] = "  ";

                // Item order matters: index 0 is the computed kinships view and index 1 the known
                // kinships view, and FillKinshipTable picks its source by comparing the combo text
                // with the "Kinships" entry.
                cboKinshipDisplay.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Kinships"));
                cboKinshipDisplay.Items.Add(m_Project.StringLibrary.LookupValueFromKey("KinshipKnown"));

                // isSetting stays raised while the combo selections and the filter are applied
                // below and is cleared only after FilterTable returns.
                isSetting = true;
                cboKinshipDisplay.SelectedIndex = 0;

                txtKinshipID1.Text = "";
                txtKinshipID2.Text = "";

                for (int i = 0; i < fgKinship.Cols.Count; i++)
                {
                    fgKinship.Cols[i].TextAlign = TextAlignEnum.LeftCenter;
                    fgKinship.Cols[i].TextAlignFixed = TextAlignEnum.LeftCenter;
                }

                // Writing known kinships and clearing empirical kinships are only enabled when the
                // project has at least one fixed kinships file.
                btnWriteKnowns.Enabled = false;

                if (m_Project.FixedKinshipsFiles.Count == 0)
                {
                    btnKinshipsClearEmpirical.Enabled = false;
                }
                else
                {
                    btnKinshipsClearEmpirical.Enabled = true;
                    btnWriteKnowns.Enabled = true;
                }

                cboKinshipSort.Items.Clear();
                for (int i = 0; i < m_Project.IndividualVarNames.Count; ++i)
                {
                    cboKinshipSort.Items.Add(m_Project.IndividualVarNames[i]);
                }

                cboKinshipAddlCol.Items.Clear();
                for (int i = 0; i < m_Project.IndividualVarNames.Count; ++i)
                {
                    cboKinshipAddlCol.Items.Add(m_Project.IndividualVarNames[i]);
                }

                // IndexOf gives -1 when the looked-up name is not among the variable names, and a
                // SelectedIndex of -1 leaves the combo with no selection.
                cboKinshipSort.SelectedIndex = cboKinshipSort.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));
                cboKinshipAddlCol.SelectedIndex = cboKinshipAddlCol.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("Location"));

                // A project with no kinship filter yet gets the default one, so FilterTable always
                // receives a filter object.
                if (m_Project.GenTableFilterKinship == null)
                {
                    m_Project.GenTableFilterKinship = defaultFilterKinship;
                }

                FilterTable(fgKinship, m_Project.GenTableFilterKinship, lblKinshipFilter);
                isSetting = false;
                // Columns are sized after all headers and the filter have been applied, so widths
                // match the final content.
                fgKinship.AutoSizeCols();
            }
            finally
            {
                // EndUpdate sits in finally so the grid resumes painting even when setup throws.
                fgKinship.EndUpdate();
            }
        }

        void FillKinshipTable()
        {
            // speeds up filling a flexgrid when there is flashing or hourglass busy cursor issues

            fgKinship.Redraw = false;

            int i, j;
            bool viewKinships;
            // True when the display combo shows the computed kinships entry; any other selection
            // shows known kinships instead.
            viewKinships = (m_Project.StringLibrary.LookupValueFromKey("Kinships") == m_Project.StringLibrary.LookupValueFromKey(cboKinshipDisplay.Text));
               
            // column headers first
            for (j = 0; j < kinshipIndividuals.Count; j++)
            {
                // Matrix columns start at 2, after the ID and spacer columns, so individual j
                // heads column j + 2.
                fgKinship[0, j + 2] = kinshipIndividuals[j].GetIDPad();
            }

            // moving on down the rows, left corner
            for (i = 0; i < kinshipIndividuals.Count; i++)
            {
                Individual I1 = kinshipIndividuals[i];
                fgKinship[i + 2, 0] = I1.GetIDPad();
                // The last column gets the Individual object and the one before it the GenManaged
                // value, matching the two hidden columns set up in SetTabKinship.
                fgKinship[i + 2, fgKinship.Cols.Count - 1] = I1;
                fgKinship[i + 2, fgKinship.Cols.Count - 2] = I1.GenManaged;

                for (j = 0; j < kinshipIndividuals.Count; j++)
                {
                    Individual I2 = kinshipIndividuals[j];

                    double P = 0;

                    if (viewKinships)
                    {
                        // The same ordered list drives rows and columns, so cell (i + 2, j + 2)
                        // holds the value for the pair (i, j) and the diagonal holds each
                        // individual paired with itself.
                        P = m_Pop.GetKinship(I1, I2);
                    }
                    else
                    {
                        P = m_Pop.GetKinKnown(I1, I2);
                    }

                    // Exactly zero prints as "0", values above -1 print with four decimals (0.125
                    // becomes "0.1250"), and -1 or below prints as "---".
                    if (P == 0)
                    {
                        fgKinship[i + 2, j + 2] = P.ToString("0");
                    }
                    else if (P > -1)
                    {
                        fgKinship[i + 2, j + 2] = P.ToString("0.0000");
                    }
                    else
                    {
                        fgKinship[i + 2, j + 2] = "---";
                    }
                }
            }

            // Painting was switched off at the start so the cell-by-cell writes above do not
            // redraw the grid each time.
            fgKinship.Redraw = true;
        }
        /// <summary>
        /// Enables the pairwise controls, fills the display and sort combos and sizes fgPairwise
        /// from the MateRx male and female lists; fillPairwiseTable writes the cells afterwards.
        /// </summary>
        void SetTabPairwiseInfo()
        {
            fgPairwise.BeginUpdate();
            try
            {

                cboPairwise.Enabled = true;
                fgPairwise.Enabled = true;
                txtPairwiseID1.Enabled = true;
                txtPairwiseID2.Enabled = true;
                lblViewDetailsMateRx.Enabled = true;
                cboPairwiseAddlData.Enabled = true;
                btnPairwiseCalc.Enabled = true;
                btnPairwiseExport.Enabled = true;
                btnPairwiseFilter.Enabled = true;
                btnMateRxUpdate.Enabled = true;

                cboPairwise.Items.Clear();
                cboPairwiseAddlData.Items.Clear();

                // The details label gets the form font in italic and underline.
                lblViewDetailsMateRx.Font = new Font(this.Font, FontStyle.Italic | FontStyle.Underline);

                for (int i = 0; i < m_Project.IndividualVarNames.Count; ++i)
                {
                    cboPairwiseAddlData.Items.Add(m_Project.IndividualVarNames[i]);
                }

                // fillPairwiseTable chooses its branch by comparing the looked-up combo text with
                // these same keys, so the keys here and there must stay in step.
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("MSI"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("eMSI"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("DeltaGD"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("MKDiff"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("F"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("AnalyticInfluence"));
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("KinshipKnown"));
                // The suffix is appended to the looked-up text, which is why fillPairwiseTable
                // matches this item with StartsWith rather than equality.
                cboPairwise.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Ranks") + " (dGD MKdiff F)");

                // Shows the F bin's NoWayPoint to three decimals next to the F display.
                lblFNoWay.Text = "(" + m_Project.StringLibrary.LookupValueFromKey("NoWay for F") + " = " + m_MateRx.F_Bin.NoWayPoint.ToString("0.000") + ")";

                // Rows: two header rows plus one per male. Columns: two leading columns, one per
                // female, and a hidden last column holding the male object. With 4 males and 6
                // females: 6 rows and 9 columns, females in columns 2 to 7, hidden column 8.
                fgPairwise.Rows.Count = m_MateRx.ilMateRxMales.Count + 2;
                fgPairwise.Cols.Count = m_MateRx.ilMateRxFemales.Count + 3;
                fgPairwise.Cols[fgPairwise.Cols.Count - 1].Visible = false;

                fgPairwise[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
                // The corner cells label the axes: males run down the rows and females across the
                // columns.
                fgPairwise[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Males") + " V";

                fgPairwise[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Females") + " >";

                cboPairwiseAddlData.SelectedIndex = cboPairwiseAddlData.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("Location"));
                // MSI is the default display; as with the other combos, a key missing from the
                // items leaves no selection.
                cboPairwise.SelectedIndex = cboPairwise.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("MSI"));

                cboPairwiseRowsSort.Items.Clear();
                cboPairwiseColsSort.Items.Clear();

                for (int i = 0; i < m_Project.IndividualVarNames.Count; ++i)
                {
                    cboPairwiseColsSort.Items.Add(m_Project.IndividualVarNames[i]);
                    cboPairwiseRowsSort.Items.Add(m_Project.IndividualVarNames[i]);
                }

                cboPairwiseRowsSort.SelectedIndex = cboPairwiseRowsSort.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));
                cboPairwiseColsSort.SelectedIndex = cboPairwiseColsSort.Items.IndexOf(m_Project.StringLibrary.LookupValueFromKey("UniqueID"));

                txtPairwiseID1.Text = "";
                txtPairwiseID2.Text = "";

                for (int i = 0; i < fgPairwise.Cols.Count; i++)
                {
                    // Every column, fixed header cells included, is aligned center-bottom.
                    fgPairwise.Cols[i].TextAlign = TextAlignEnum.CenterBottom;
                    fgPairwise.Cols[i].TextAlignFixed = TextAlignEnum.CenterBottom;
                }

                fgPairwise.AutoSizeCols();
            }
            finally
            {
                fgPairwise.EndUpdate();
            }
        }


        /// <summary>
        /// Writes male and female headers with their styles, then fills the matrix for the measure
        /// chosen in cboPairwise; a pair with no MSI record shows "???" in most views.
        /// </summary>
        void fillPairwiseTable()
        { 
            fgPairwise.BeginUpdate();

            Individual M, F;

            for (int i = 0; i < m_MateRx.ilMateRxFemales.Count; i++)
            {
                fgPairwise[0, i + 2] = m_MateRx.ilMateRxFemales[i].GetIDPad();

                // ActiveGRB may be null, and only then is the membership check skipped; a female
                // in the GRB list gets an " in GRB" suffix and the SampleRow style on both header
                // rows of her column.
                if (m_Pop.ActiveGRB != null && m_Pop.ActiveGRB.IndividualListGRB.Contains(m_MateRx.ilMateRxFemales[i]))
                {
                    fgPairwise[0, i + 2] = m_MateRx.ilMateRxFemales[i].GetIDPad() + " in GRB";
                    fgPairwise.SetCellStyle(0, i + 2, "SampleRow");
                    fgPairwise.SetCellStyle(1, i + 2, "SampleRow");
                }
                else
                {
                    fgPairwise.SetCellStyle(0, i + 2, "SelectedColumnHeader");
                    fgPairwise.SetCellStyle(1, i + 2, "SelectedColumnHeader");
                }
            }

            for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
            {
                fgPairwise[i + 2, 0] = m_MateRx.ilMateRxMales[i].GetIDPad();
                // The male object goes in the hidden last column so a row can be mapped back to
                // its Individual.
                fgPairwise[i + 2, fgPairwise.Cols.Count - 1] = m_MateRx.ilMateRxMales[i];

                if (m_Pop.ActiveGRB != null && m_Pop.ActiveGRB.IndividualListGRB.Contains(m_MateRx.ilMateRxMales[i]))
                {
                    fgPairwise.SetCellStyle(i + 2, 0, "SampleRow");
                    fgPairwise.SetCellStyle(i + 2, 1, "SampleRow");
                    fgPairwise[i + 2, 0] = m_MateRx.ilMateRxMales[i].GetIDPad() + " in GRB";
                }
                else
                {
                    fgPairwise.SetCellStyle(i + 2, 0, "Frozen");
                    fgPairwise.SetCellStyle(i + 2, 1, "Frozen");
                }
            }

            // With nothing selected only the headers are written, and painting is resumed before
            // the early return.
            if (cboPairwise.SelectedItem == null)
            {
                fgPairwise.EndUpdate();
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Each branch below compares this text with the looked-up value of one key, in the
            // same way the combo items were built.
            string display = m_Project.StringLibrary.LookupValueFromKey(cboPairwise.Text);

            if (display == m_Project.StringLibrary.LookupValueFromKey("eMSI"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        // Pair values are looked up by male ID then female ID; a null result means
                        // no record for that pair.
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = p.MSIe.ToString("0.000");
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("MSI"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            // Unlike the other views, MSI is stored as the raw value rather than a
                            // formatted string.
                            fgPairwise[i + 2, j + 2] = p._MSI;
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("F"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            // The F and AnalyticInfluence views cast the record to Pair to reach
                            // fields beyond MSIType.
                            fgPairwise[i + 2, j + 2] = ((Pair)p).F.ToString("0.0000");
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("MKDiff"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = p.GV_Diff.ToString("0.0000");
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("MKRank"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("DeltaGD"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = p.Delta_gd.ToString("0.0000");
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("AnalyticInfluence"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];
                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = ((Pair)p).Known.ToString("0.0000");
                        }
                    }
                }
            }
            else if (display == m_Project.StringLibrary.LookupValueFromKey("KinshipKnown"))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];

                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];

                        // Known kinship is read from the population rather than from the MSI
                        // records, and -1 marks an unknown value.
                        double k = m_Pop.GetKinKnown(F, M);

                        if (k == -1)
                        {
                            fgPairwise[i + 2, j + 2] = "???";
                            continue;
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = k.ToString("0.0000");
                        }
                    }
                }
            }
            else if (display.StartsWith(m_Project.StringLibrary.LookupValueFromKey("Ranks")))
            {
                for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
                {
                    M = m_MateRx.ilMateRxMales[i];

                    for (int j = 0; j < m_MateRx.ilMateRxFemales.Count; j++)
                    {
                        F = m_MateRx.ilMateRxFemales[j];
                        MSIType p = m_MateRx.GetMSI(M.ID, F.ID);

                        // Missing pairs show an empty cell here instead of "???".
                        if (p == null)
                        {
                            fgPairwise[i + 2, j + 2] = "";
                        }
                        else
                        {
                            fgPairwise[i + 2, j + 2] = p.RanksString;
                        }
                    }
                }
            }

            // When potential founders are assumed, their header IDs are marked after all other
            // header text has been written.
            if (m_MateRxAssumptions.PotFounders)
            {
                addPFtoIDforPotentialFounders();
            }

            fgPairwise.EndUpdate();

            // The wait cursor set before the value loops is reset once painting resumes.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Appends " PF" to each male row header and female column header whose ID is in
        /// ListPotentialFounders, after any " in GRB" suffix. It appends to what the cell already
        /// holds, so it relies on fillPairwiseTable rewriting the headers first.
        /// </summary>
        void addPFtoIDforPotentialFounders()
        {
            for (int i = 0; i < m_MateRx.ilMateRxMales.Count; i++)
            {
                if (m_MateRx.ListPotentialFounders.Contains(m_MateRx.ilMateRxMales[i].ID))
                {
                    fgPairwise[i + 2, 0] = fgPairwise[i + 2, 0] + " PF";
                }
            }

            for (int i = 0; i < m_MateRx.ilMateRxFemales.Count; i++)
            {
                if (m_MateRx.ListPotentialFounders.Contains(m_MateRx.ilMateRxFemales[i].ID))
                {
                    fgPairwise[0, i + 2] = fgPairwise[0, i + 2] + " PF";
                }
            }
        }
    }
}
