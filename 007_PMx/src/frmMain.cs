/*
 * Fills the main results window from a loaded project and rebuilds it when a project is cleared.
 * LoadProject stores the project, applies the form strings, builds the location list, and loads
 * the report file or falls back to system info. It then resets some analysis flags, calls the tab
 * set-up methods in a fixed order, decides whether the overview tab is shown, and sets the title.
 * Every set-up helper reads m_Project, so LoadProject must assign it before anything else runs.
 * The selection tab draws colour cells through a per-grid cache of styles keyed by colour name.
 * getlanguages reads the strings spreadsheet separately and turns its header columns into language
 * menu items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Resources;
using Demography;
using PMxCoreData;
using Genetics;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Overview;

namespace PMx
{
    /// <summary>
    /// The results page
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// These next few functions deal with RTF strings that need reading/writing
        /// </summary>
         
        public void readReport()
        {
            // Any exception, such as a missing file or a locked file, ends in the catch below,
            // which only shows a message and leaves the report box unchanged.
            try
            {
                // The path is the working folder and the report file name joined with a backslash,
                // and the whole file text is placed in rtfReport.Text.
                FileStream fs = new FileStream(m_Project.WorkingFolder + "\\" + m_Project.ReportFile, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                rtfReport.Text = sr.ReadToEnd();
                sr.Close();
                fs.Close();
            }
            catch
            {
                MessageBox.Show("Cannot read file: " + m_Project.WorkingFolder + "\\" + m_Project.ReportFile);
            }
        }

        /// <summary>
        /// Load up the possible languages available from the language file and creates a dropdown submenu for them 
        /// with the different languages as options
        /// </summary>
        public void getlanguages()
        {
            // This grid is never placed on the form; it is only used to read the spreadsheet so
            // its header row can be scanned.
            C1FlexGrid fgL = new C1FlexGrid();
            try
            {
                // The source is chosen in order: the project's local strings file if it exists,
                // otherwise PMxLite.xls or PMxStrings.xls in the startup folder, depending on
                // PMxProject.PMxCustoms.
                if (File.Exists(m_Project.LocalPMxStringsFile) == true)
                {
                    fgL.LoadExcel(m_Project.LocalPMxStringsFile, FileFlags.IncludeFixedCells);
                }
                else if (PMxProject.PMxCustoms == "Lite")
                {
                    fgL.LoadExcel(Application.StartupPath + "\\PMxLite.xls", FileFlags.IncludeFixedCells);
                }
                else
                {
                    fgL.LoadExcel(Application.StartupPath + "\\PMxStrings.xls", FileFlags.IncludeFixedCells);
                }
            }
            catch
            {
                MessageBox.Show("Cannot read file: " + m_Project.LocalPMxStringsFile);
                // Returning here also skips wiring the click handler on the first (English) item,
                // so no language entry responds after a read failure.
                return;
            }

            // Add English (it IS the default)
            LanguageMenuItem.DropDownItems[0].Click += new EventHandler(menuLanguage_Click);

            // Now add the other languages and link to the event handler.
            for (int i = 4; i < fgL.Cols.Count; i++)
            {
                // Language names are the row 0 headers from column 4 onward, and null or
                // whitespace-only headers are skipped; for example, a sheet with seven columns
                // whose headers 4 and 6 hold names adds two items after English.
                if (fgL[0, i] != null)
                {
                    if (fgL[0, i].ToString().Trim() == "")
                    {
                        continue;
                    }
                    // The item text is the untrimmed header, and every item shares
                    // menuLanguage_Click. Each call adds items again, and nothing here removes
                    // ones added earlier.
                    ToolStripMenuItem ts = new ToolStripMenuItem(fgL[0, i].ToString(), null, menuLanguage_Click);
                    LanguageMenuItem.DropDownItems.Add(ts);
                }
            }
        }

        /// <summary>
        /// loads a project using an existing PMxProject data structure
        /// </summary>
        /// <param name="proj"></param>
        public void LoadProject(PMxProject proj)
        {
            // The wait cursor stays until the reset at the end of this method, after every tab has
            // been built.
            Cursor.Current = Cursors.WaitCursor;

            // The project is stored first because the string library call and every SetTab method
            // below read m_Project.
            m_Project = proj;
            m_Project.StringLibrary.SetStringsForForm(this);
            SetLocationComboList();
            
            // need to read in the report file which is in RTF format
            if (m_Project.ReportFile != "" && File.Exists(m_Project.WorkingFolder + "\\" + m_Project.ReportFile))
            {
                // The report is read only when a report name is set and the file exists in the
                // working folder; otherwise the system info is written instead.
                this.readReport();
            }
            else
            {
                setSystemInfo(proj);
            }
            frmRecentProjects.UpdateFileList(proj.ProjectFile);

            m_ShowedGoalsWarning = true;

            // Only new projects with at most 500 managed individuals get these defaults. Only the
            // first Primary export filter is checked, because of the break. Example: NManaged 320,
            // new project, first Primary filter with StartDate equal to EndDate gives G history
            // off and MateRx and kinship table on. With 501 managed, the stored flags are kept.
            if (proj.GenPopulation.NManaged <= 500 && proj.IsNewProject == true)  
            {
                // probably a Goals import
                proj.UsingGHistory = true;
                foreach (Genetics.Population.FilterInfo fi in proj.GenPopulation.ExportFilters)
                {
                    if (fi.Type == PMxCoreData.SourceType.Primary)
                    {
                        if (fi.StartDate == fi.EndDate)
                        {
                            // genetic population is static
                            proj.UsingGHistory = false;
                        }
                        break;
                    }
                }
                proj.UsingMateRx = true;
                proj.UsingKinshipTable = true;
            }
            // The checkboxes mirror the project flags after the override above. SetTabGenetics can
            // still clear and disable chkMateRx when the project has no pairings.
            chkMateRx.Checked = proj.UsingMateRx;
            chkGHistory.Checked = proj.UsingGHistory;
            chkKinshipsShow.Checked = proj.UsingKinshipTable;
            chkAllowDead.Checked = proj.AllowDeadPairs;

            // Set the form stuff up:
            SetTabGenetics();
            // SetTabGenetics runs just before this and may rewrite UsingMateRx, so the later tabs
            // see the adjusted value.
            SetTabDemog();
            SetTabGoals();
            SetTabRecs(m_Project.recList);
            SetTabSelection();
            // The overview tab needs both male and female life tables and is dropped for
            // stage-based demography, because that data only exists for age-based life tables.
            // Each project loaded is checked; a tab switched off under disabled functions is not
            // put back.
            bool overview = m_Project.Demog != null && m_Project.Demog.IsMaleLifeTable && m_Project.Demog.IsFemaleLifeTable &&
                !m_Project.GenericStages && !m_Project.AgeBasedStages;
            // When it is allowed and missing, the overview tab goes back in at index 1, right
            // after the first tab. EnableTab then gets the same flag either way.
            if (!overview)
                tabMain.TabPages.Remove(tabOverview);
            else if (!tabMain.TabPages.Contains(tabOverview) && (PMxStrings.Enabled || !"disable".Equals(tabOverview.Tag)))
                tabMain.TabPages.Insert(1, tabOverview);
            EnableTab(tabOverview, overview);
            SetTabOverview();

            // The title is "PMx" plus the customs name unless that name is "Standard". For
            // example, "Lite" and a project named Zoo give "PMxLite :: Zoo".
            string title = "PMx";
            if (PMxProject.PMxCustoms != "Standard")
            {
                title += PMxProject.PMxCustoms;
            }
            this.Text = title + " :: " + m_Project.Name;
            // The menu item always offers the other edition: "Full PMx" while in Lite, and
            // "PMxLite" otherwise.
            if (PMxProject.PMxCustoms == "Lite")
            {
                goLiteToolStripMenuItem.Text = "Full PMx";
            }
            else
            {
                goLiteToolStripMenuItem.Text = "PMxLite";
            }
            
            // The stats labels are refreshed last, after every tab has been filled from the new
            // project.
            updateMainLabelStats();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Destroys the current project.
        /// </summary>
        public void ClearCurrentProject()
        {
            // Nothing happens when no project is loaded, and m_Project itself is left assigned.
            if (m_Project != null)
            {
                // The PMI file name and the cached genetics and demography forms are dropped, so
                // they are rebuilt for the next project.
                m_Project.PMIFile = "";
                m_frmGenetics = null;
                m_frmDemog = null;
                m_Project.recList = null; // Need to re-create this with each project load
                this.rtfReport.Clear();
                // Delete the working folder and its contents:
                if (Directory.Exists(m_Project.WorkingFolder) == true)
                {
                    // Only top-level files are deleted. Directory.Delete without the recursive
                    // flag throws if a subfolder remains, and that exception is not caught here.
                    string[] fileList = Directory.GetFiles(m_Project.WorkingFolder);
                    foreach (string file in fileList) File.Delete(file);
                    Directory.Delete(m_Project.WorkingFolder);
                }
            }
        }

        /// <summary>
        /// used to show locations on both genetic and demog forms
        /// </summary>
        private void SetLocationComboList()
        {
            // This collects the distinct Location values from the master individual list by a
            // linear IndexOf check, then sorts them.
            List<string> locations = new List<string>();
            for (int idx = 0; idx < m_Project.GenPopulation.IndividualListMaster.Count; idx++)
            {
                if (locations.IndexOf(m_Project.GenPopulation.IndividualListMaster[idx].Location) < 0)
                {
                    locations.Add(m_Project.GenPopulation.IndividualListMaster[idx].Location);
                }
            }
            locations.Sort();
            // The string starts with one pipe and then prefixes each location with another. For
            // example, locations "B" and "A" give "||A|B", and an empty list gives "|".
            LocationsComboList = "|";
            for (int idx = 0; idx < locations.Count; idx++)
            {
                LocationsComboList += "|" + locations[idx];
            }
        }

        // returns a cached or newly styled cell of a c1flex grid
        private int TableCellStyleIndex(C1FlexGrid fg, Color c)
        {
            // Styles are cached per grid under "add." plus Color.Name, so each colour name creates
            // one style. Non-named colours get their ARGB hex name as the key.
            if (fg.Styles.Contains("add." + c.Name))
            {
                return fg.Styles.IndexOf(fg.Styles["add." + c.Name]);
            }
            else
            {
                // The new style copies Normal and is appended, so its index is Count - 1. Back
                // colour and fore colour are both c, so any text in the cell blends into the fill.
                fg.Styles.Add("add." + c.Name, fg.Styles["Normal"]);
                fg.Styles[fg.Styles.Count - 1].BackColor = c;
                fg.Styles[fg.Styles.Count - 1].ForeColor = c;
                return fg.Styles.Count - 1;
            }
        }

        // sets a cell of a c1flex grid to have a specific color
        private void TableDisplayColor(C1FlexGrid fg, int row, int col, Color c)
        {
            int styleindex = TableCellStyleIndex(fg, c);
            fg.SetCellStyle(row, col, fg.Styles[styleindex]);
            // The cell value is the colour name, drawn in the same colour as the background, so
            // only the solid colour shows.
            fg[row, col] = c.Name;
        }
        /// <summary>
        /// This handles the proper RPN interpretation and special table displays for the selection
        /// </summary>
        private void SetTabSelection()
        {
            this.tbpSelection.Text = m_Project.StringLibrary.LookupValueFromKey("Selection");
            // This flag is raised before the grid is rebuilt and is not reset within this method.
            settingSelectionUp = true;
            // Drawing stays off until every cell is written and the table is updated at the end.
            fgSelection.Redraw = false;
            // There is one header row plus one row per individual, so individual i2 sits in row i2
            // + 1.
            fgSelection.Rows.Count = m_Project.GenPopulation.IndividualListMaster.Count + 1;
            // Setting the count to zero first discards the old columns and their settings.
            // Example: three table variables give nine columns: 0 ID, 1 to 4 checkboxes, 5 to 7
            // variables, and 8 hidden.
            fgSelection.Cols.Count = 0;
            fgSelection.Cols.Count = 5 + 1 + tableVarsSelection.Count;
            // The hidden last column holds the Individual object for each row, and it cannot be
            // dragged so its position stays fixed.
            fgSelection.Cols[fgSelection.Cols.Count - 1].Visible = false;
            fgSelection.Cols[fgSelection.Cols.Count - 1].AllowDragging = false;

            // Make the checkbox columns types
            fgSelection.Cols[1].DataType = typeof(System.Boolean);
            fgSelection.Cols[2].DataType = typeof(System.Boolean);
            fgSelection.Cols[3].DataType = typeof(System.Boolean);
            fgSelection.Cols[4].DataType = typeof(System.Boolean);
            fgSelection.Cols[0].AllowDragging = fgSelection.Cols[1].AllowDragging =
                    fgSelection.Cols[2].AllowDragging = fgSelection.Cols[3].AllowDragging =
                    fgSelection.Cols[4].AllowDragging = false;
            // The ID and the four checkbox columns stay in view while the variable columns scroll.
            fgSelection.Cols.Frozen = 5;
            fgSelection.Cols[0].AllowEditing = false;
            
            // Every column from 5 on, including the hidden one, is read-only. The loop after it
            // then makes only the four checkbox columns editable.
            for(int i = 5; i < fgSelection.Cols.Count; i++)
            {
                fgSelection.Cols[i].AllowEditing = false;
            }
            for (int i = 1; i < 5; i++)
            {
                fgSelection.Cols[i].AllowEditing = true;
            }
            fgSelection[0, 0] = m_Project.StringLibrary.LookupValueFromKey("UniqueID");
            fgSelection[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Life table");
            fgSelection[0, 2] = m_Project.StringLibrary.LookupValueFromKey("G history");
            fgSelection[0, 3] = m_Project.StringLibrary.LookupValueFromKey("D managed");
            fgSelection[0, 4] = m_Project.StringLibrary.LookupValueFromKey("G managed");
            int i2;
            for (i2 = 0; i2 < tableVarsSelection.Count; i2++)
            {
                // Variable headers are looked up in the string library by the variable's key name.
                fgSelection[0, i2 + 5] = m_Project.StringLibrary.LookupValueFromKey(tableVarsSelection[i2]);
            }
            for (i2 = 0; i2 < m_Project.GenPopulation.IndividualListMaster.Count; i2++)
            {
                Individual f = m_Project.GenPopulation.IndividualListMaster[i2];
                fgSelection[i2 + 1, 0] = f.GetIDPad();
                fgSelection[i2 + 1, 1] = f.DemSelected;
                fgSelection[i2 + 1, 2] = f.GenHist;
                fgSelection[i2 + 1, 3] = f.DemManaged;
                fgSelection[i2 + 1, 4] = f.GenManaged;
                for (int j = 0; j < tableVarsSelection.Count; j++)
                {
                    // Flag shows a colour cell, and Stage turns the returned index into a stage
                    // description, showing "---" when the index is negative. Any other variable is
                    // read by name through InvokeIndFun.
                    if (tableVarsSelection[j] == "Flag")
                    {
                        Color c = f.Flag;
                        TableDisplayColor(fgSelection, i2 + 1, j + 5, c);
                    }
                    else if (tableVarsSelection[j] == "Stage")
                    {
                        int index = InvokeIndFunInt(f, tableVarsSelection[j]);
                        if (index >= 0)
                        {
                            fgSelection[i2 + 1, j + 5] = 
                                m_Project.Demog.StageStructure.StageDescriptions[index];
                        }
                        else
                        {
                            fgSelection[i2 + 1, j + 5] = "---";
                        }
                    }
                    else
                    {
                        fgSelection[i2 + 1, j + 5] = InvokeIndFun(f, tableVarsSelection[j]);
                    }
                }
                // The row keeps its Individual in the hidden column.
                fgSelection[i2 + 1, fgSelection.Cols.Count - 1] = f;
            }

            // The saved filter is applied only if one exists. The export button text then depends
            // on whether the filter label contains the translated "Unfiltered".
            if (m_Project.MainTableFilterSelection != null)
            {
                FilterTableIndividualData(fgSelection, m_Project.MainTableFilterSelection, lblSelectionFilter);
                if (lblSelectionFilter.Text.Contains(m_Project.StringLibrary.LookupValueFromKey("Unfiltered")))
                {
                    btnSelectionFilteredExport.Text = m_Project.StringLibrary.LookupValueFromKey("Export List");
                }
                else
                {
                    btnSelectionFilteredExport.Text = m_Project.StringLibrary.LookupValueFromKey("Export Filtered List");
                }
            }

            // Both body and header text are left aligned in every column before the widths are
            // auto-sized.
            for (i2 = 0; i2 < fgSelection.Cols.Count; i2++)
            {
                fgSelection.Cols[i2].TextAlign = TextAlignEnum.LeftCenter;
                fgSelection.Cols[i2].TextAlignFixed = TextAlignEnum.LeftCenter;
            }
            fgSelection.AutoSizeCols();
            radioGManage.Checked = true; // this needs to be done every time we go through the selection or else the list is wrong
            // The table update runs after the G managed radio is checked, and drawing is turned
            // back on only afterwards.
            UpdateSelectionTable();
            fgSelection.Redraw = true;
        }

        private void SetTabGenetics()
        {
            // A null project is tolerated here, and only the tab caption and date label depend on
            // it.
            if (m_Project != null)
                tbpGenetics.Text = m_Project.StringLibrary.LookupValueFromKey("Genetics");
            if (m_Project != null && m_Project.GenPopulation != null)
                label45.Text = "Analysis Date (mm/dd/yyyy): " + m_Project.GenPopulation.AnalysisDate.ToShortDateString();

            // The panel is hidden when there is no project or population, no current individuals,
            // or no kinships. In that case nothing else on the tab is updated.
            if (m_Project == null || m_Project.GenPopulation == null || m_Project.GenPopulation.NCurrent == 0 || m_Project.GenPopulation.Kinships == null)
            {
                // Don't have the information to display yet:
                this.pnlGenetics.Visible = false;
            }
            else
            {
                this.pnlGenetics.Visible = true;

                // The chart is shown unless its Tag is "disable"; the Tag must not be null, or
                // ToString throws.
                if (this.chartGenetics.Tag.ToString() != "disable")
                    this.chartGenetics.Visible = true;
                else
                    this.chartGenetics.Visible = false;

                int c = m_Project.GenPopulation.m_AnnualPops.Count;
                int idx;
                // If there aren't any data, leave the graph empty:
                if (c == 0)
                {
                    // With no annual data, the assumptions button is shown only when groupBox3 is
                    // hidden and not disabled.
                    this.chartGenetics.Visible = false;
                    if (!this.groupBox3.Visible && this.groupBox3.Tag.ToString() != "disable")
                        this.btnShowGAssumptions.Visible = true;
                    else
                        this.btnShowGAssumptions.Visible = false;
                }
                else
                {
                    this.groupBox3.Visible = false;
                    this.btnShowGAssumptions.Visible = false;
                    List<double> xl = new List<double>();
                    List<double> yr = new List<double>();
                    List<double> yg = new List<double>();
                    for (idx = 0; idx < c; idx++)
                    {
                        // Each annual point gives a year on x, the population size on the left
                        // axis, and gene diversity on the right. The axes span 0 to the largest
                        // size and 0 to 1.
                        xl.Add(Convert.ToDouble(m_Project.GenPopulation.GetYr(idx)));
                        yr.Add(Convert.ToDouble(m_Project.GenPopulation.GetNYr(idx)));
                        yg.Add(Convert.ToDouble(m_Project.GenPopulation.GetGeneDiversityYr(idx)));
                    }

                    // For some reason the first chart when the object loads is funky, so it is plotted twice
                    PMxChart.DoPlotMultiAxes(this.chartGenetics, "",
                                           m_Project.StringLibrary.LookupValueFromKey("Year"),
                                           m_Project.StringLibrary.LookupValueFromKey("Population Size"),
                                           m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"),
                                           0, PMxChart.ListMax(yr), 0, 1, xl, yr, yg);
                    // second call
                    PMxChart.DoPlotMultiAxes(this.chartGenetics, "",
                                           m_Project.StringLibrary.LookupValueFromKey("Year"),
                                           m_Project.StringLibrary.LookupValueFromKey("Population Size"),
                                           m_Project.StringLibrary.LookupValueFromKey("Gene Diversity"),
                                           0, PMxChart.ListMax(yr), 0, 1, xl, yr, yg);	
                }

                // Write the summary stats:
                this.fgSummary[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Summary Stats");
                this.fgSummary[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Current");
                this.fgSummary[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Founders");
                // The summary grid uses fixed rows 0 to 12, with indented labels for the sub-rows
                // of Living Animals.
                this.fgSummary[1, 1] = m_Project.GenPopulation.NumFoundersCurrent;
                this.fgSummary[2, 0] = m_Project.StringLibrary.LookupValueFromKey("Living Animals");
                this.fgSummary[2, 1] = m_Project.GenPopulation.NCurrent.ToString();
                this.fgSummary[3, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Living Descendants");
                this.fgSummary[3, 1] = (m_Project.GenPopulation.NumLivingDescendantsCurrent).ToString("0.00");
                this.fgSummary[4, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Percent Pedigree Known");
                // The "0%" format multiplies by 100, so 0.853 is shown as 85%.
                this.fgSummary[4, 1] = (m_Project.GenPopulation.PedKnownCurrent).ToString("0%");
                this.fgSummary[5, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Percent Analytic Known");
                this.fgSummary[5, 1] = (m_Project.GenPopulation.AnalKnownCurrent).ToString("0%");
                // The analytic-known row is shown only when it differs from pedigree known.
                // Example: 0.85 and 0.85 hide row 5.
                if (m_Project.GenPopulation.PedKnownCurrent != m_Project.GenPopulation.AnalKnownCurrent)
                {
                    this.fgSummary.Rows[5].Visible = true;
                }
                else
                {
                    this.fgSummary.Rows[5].Visible = false;
                }
                this.fgSummary[6, 0] = "    " + m_Project.StringLibrary.LookupValueFromKey("Percent Ancestry Certain");
                this.fgSummary[6, 1] = (m_Project.GenPopulation.CertaintyCurrent).ToString("0%");
                this.fgSummary[7, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Diversity");
                this.fgSummary[7, 1] = (m_Project.GenPopulation.GeneDiversityCurrent).ToString("0.0000");
                this.fgSummary[8, 0] = m_Project.StringLibrary.LookupValueFromKey("Gene Value");
                // Gene value, and Ne/N below, show "----" when they do not apply: gene value when
                // usingVx is off, and Ne/N when no analytic individuals exist.
                if (m_Project.GenPopulation.usingVx)
                {
                    this.fgSummary[8, 1] = (m_Project.GenPopulation.GeneValueCurrent).ToString("0.0000");
                }
                else
                {
                    this.fgSummary[8, 1] = "----";
                }
                this.fgSummary[9, 0] = m_Project.StringLibrary.LookupValueFromKey("Founder Genome Equivalents");
                this.fgSummary[9, 1] = (m_Project.GenPopulation.FounderGenomeEquivalentsCurrent).ToString("0.00");
                this.fgSummary[10, 0] = m_Project.StringLibrary.LookupValueFromKey("Founder Genomes Surviving");
                this.fgSummary[10, 1] = (m_Project.GenPopulation.FounderGenomeSurvivingCurrent).ToString("0.00");
                this.fgSummary[11, 0] = m_Project.StringLibrary.LookupValueFromKey("Mean Inbreeding");
                this.fgSummary[11, 1] = (m_Project.GenPopulation.MeanInbreedingCurrent).ToString("0.0000");
                this.fgSummary[12, 0] = m_Project.StringLibrary.LookupValueFromKey("Ne/N");
                if (m_Project.GenPopulation.NumAnalyticCurrent > 0)
                {
                    double NeNow = m_Project.GenPopulation.CurrentNeN;
                    this.fgSummary[12, 1] = (NeNow).ToString("0.0000");
                }
                else
                {
                    this.fgSummary[12, 1] = "----";
                }
                this.fgSummary.AutoSizeCols();

                // Without pairings, MateRx is forced off and locked. Otherwise the project flag
                // takes the checkbox value that LoadProject set just before.
                if (m_Project.UsingPairings == false)
                {
                    m_Project.UsingMateRx = false;
                    this.chkMateRx.Checked = false;
                    this.chkMateRx.Enabled = false;
                }
                else
                {
                    this.chkMateRx.Enabled = true;
                    m_Project.UsingMateRx = this.chkMateRx.Checked;
                }

                // The order of these items must match the inheritMode values, because the mode is
                // cast straight to SelectedIndex.
                cboInheritance.Items.Clear();
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Autosomal (Mendelian)"));
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Maternal (mt)"));
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("X chromosome"));
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Y chromosome"));
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("Z chromosome"));
                cboInheritance.Items.Add(m_Project.StringLibrary.LookupValueFromKey("W chromosome"));

                // This is raised before SelectedIndex is assigned, because that assignment can
                // fire SelectedIndexChanged. It is not cleared here.
                cboInheritIsChanging = true;
                cboInheritance.SelectedIndex = (int)m_Project.GenPopulation.inheritMode;

                // setup analysis settings data members
                cboSettingsGA.Items.Clear();
                // These three items follow the order of ActiveProbAssumption values, which are
                // cast to the selected index.
                cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("ProbParents"));
                cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("LikelyParents"));
                cboSettingsGA.Items.Add(m_Project.StringLibrary.LookupValueFromKey("OmitUncertain"));
                cboSettingsGA.SelectedIndex = (int)m_Project.GenPopulation.ActiveProbAssumption;
                txtSettingsKinshipWt.Text = m_Project.GenPopulation.KinshipWt.ToString("0.00");
                chkSettingsIncludeFounders.Checked = m_Project.GenPopulation.InclFounders;
                chkSettingsWtGroups.Checked = m_Project.GenPopulation.WtGroups;
                txtSettingsFixedKinshipWt.Text = m_Project.GenPopulation.FixedKinshipWt.ToString("0.00");
                
                // gray out the settings that don't apply to this population
                cboSettingsGA.Enabled = m_Project.GenPopulation.SomeUncertainty;
                // Kinship weight can be edited when pedigree is not fully known, or when the third
                // assumption (index 2) is selected.
                txtSettingsKinshipWt.Enabled = (m_Project.GenPopulation.PedKnownCurrent != 1.0) || (cboSettingsGA.SelectedIndex == 2);
                // Group weighting applies only when there are current groups, and fixed kinship
                // weight only when the population has fixed kinships.
                chkSettingsWtGroups.Enabled = m_Project.GenPopulation.NGroupsCurrent != 0;
                txtSettingsFixedKinshipWt.Enabled = m_Project.GenPopulation.hasFixedKinships;

                dtpSettingsAnalysisDate.Value = m_Project.GenPopulation.AnalysisDate;
                dtpSettingsStartDate.Value = m_Project.GenPopulation.StartDate;
                // The genedrop iteration count is shown as plain text without formatting.
                txtSettingsGenedropIter.Text = m_Project.GenPopulation.NumIterations.ToString();
                
            } // END Else -- we have populated data, ready to set up the screen.
        } // END SetTabGenetics
    }
}
