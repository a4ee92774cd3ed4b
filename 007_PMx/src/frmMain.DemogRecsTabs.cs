/*
 * Fills the Demography and Recommendations tabs of the main form, and supplies shared helpers for
 * exporting grids and for filtering rows. SetTabDemog writes labelled statistics from the
 * project's demography overview into a two-column summary grid, picking rows by stage type, and
 * then plots the census chart. SetTabRecs rebuilds the recommendations grid with one row per
 * individual through FillRecsRow, and stores each Individual object in a hidden last column. It
 * then reorders columns, installs a default filter and shows rows either by filter or by a
 * supplied list. getRecList reads the visible rows back from that hidden column, and TestByOp
 * compares cell values numerically or as text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace PMx
{
    /// <summary>
    /// Main Form for the PMx GUI
    /// </summary>
    public partial class frmMain : Form
    {
        #region Demography
        public void SetTabDemog()
        {
			// The tab title is localized whenever a project exists, even if there is no demography
			// to show.
			if (m_Project != null)
				tbpDemog.Text = m_Project.StringLibrary.LookupValueFromKey("Demography");
			// If the project, its demography or its overview is missing, the panels, chart and
			// button are hidden and nothing else is drawn.
			if (m_Project == null || m_Project.Demog == null || m_Project.Demog.Overview == null)
            {
				pnlDemog.Visible = chartDemography.Visible = pnlDemogSummary.Visible = false;
                btnDoDemog.Visible = false;
                return;
            }

            // Unit suffix with a leading space, appended to age-like values; for example "12"
            // becomes "12" followed by a space and the localized unit name.
            string UDAC = " " + m_Project.StringLibrary.LookupValueFromKey(m_Project.Demog.DemoAssumptions.UDACUnit.ToString());

            var results = m_Project.Demog.Overview;

            var grid = fgDemogSummary;

            // Row counts match the rows written below: generic gives header + Size + 3 stage rows
            // + 4 life-table rows = 9, and age-based gives header + Size + Total Stages + 7 age
            // rows + 4 life-table rows = 14. With neither flag set, the count is left as it was.
            if (m_Project.Demog.IsGenericStages)
            {
                grid.Rows.Count = 9;
            }

            if (m_Project.Demog.IsAgeBasedStages)
                grid.Rows.Count = 14;

            grid[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Summary Stats");
            grid[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Values");

            // r is the next free row; each label is written at r, and the value write then
            // advances r, so a label and its value share one row.
            int r = 1;
            grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Size");
            grid[r++, 1] = results.SexRatio;

            // Generic stage models show stage counts; every other model shows life-table ages
            // instead.
            if (m_Project.Demog.IsGenericStages)
            {
                grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Total Stages");
                grid[r++, 1] = m_Project.Demog.StageStructure.StageDescriptions.Count;
                grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Reproductive Stages");
                grid[r++, 1] = results.NReproStages.totalN;
                grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Offspring Types");
                grid[r++, 1] = results.NOffspringTypes.totalN;
            }
            else
            {
                if (m_Project.Demog.IsAgeBasedStages)
                {
                    grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Total Stages");
                    grid[r++, 1] = m_Project.Demog.StageStructure.StageDescriptions.Count;
                }

                grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Life Expectancy from birth/hatch");
                // "?" marks an unknown value and is shown without a unit.
                if (results.Ex.total == "?")
                    grid[r++, 1] = results.Ex.total;
                else
                    grid[r++, 1] = results.Ex.total + UDAC;


                // The label is built from the configured day count; for example, EarlyMortDays 30
                // gives "30 " followed by the localized "day mortality".
                grid[r, 0] = m_Project.Demog.DemoAssumptions.EarlyMortDays + " " + m_Project.StringLibrary.LookupValueFromKey("day mortality");
                grid[r++, 1] = results.Mort30Day.total;

                grid[r, 0] = "25% " + m_Project.StringLibrary.LookupValueFromKey("live to");
                // A survival age is shown bare when it is "?" or equals the "final stage" text
                // from the PMxWarning string library; otherwise the unit is appended. The 10%, 5%
                // and 1% rows below follow the same rule.
                if (results.SurvL25.total == "?")
                    grid[r++, 1] = results.SurvL25.total;
                else if (results.SurvL25.total == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("final stage"))
                    grid[r++, 1] = results.SurvL25.total;
                else
                    grid[r++, 1] = results.SurvL25.total + UDAC;

                grid[r, 0] = "10% " + m_Project.StringLibrary.LookupValueFromKey("live to");
                if (results.SurvL10.total == "?")
                    grid[r++, 1] = results.SurvL10.total;
                else if (results.SurvL10.total == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("final stage"))
                    grid[r++, 1] = results.SurvL10.total;
                else
                    grid[r++, 1] = results.SurvL10.total + UDAC;

                grid[r, 0] = "5% " + m_Project.StringLibrary.LookupValueFromKey("live to");
                if (results.SurvL5.total == "?")
                    grid[r++, 1] = results.SurvL5.total;
                else if (results.SurvL5.total == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("final stage"))
                    grid[r++, 1] = results.SurvL5.total;
                else
                    grid[r++, 1] = results.SurvL5.total + UDAC;

                grid[r, 0] = "1% " + m_Project.StringLibrary.LookupValueFromKey("live to");
                if (results.SurvL1.total == "?")
                    grid[r++, 1] = results.SurvL1.total;
                else if (results.SurvL1.total == PMxCoreData.PMxWarning.StringLibrary.LookupValueFromKey("final stage"))
                    grid[r++, 1] = results.SurvL1.total;
                else
                    grid[r++, 1] = results.SurvL1.total + UDAC;

                grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Oldest living");
                // Texts longer than 10 characters keep only their first space-separated word
                // before the unit is re-added; for example, total "7 (final)" with unit " Days"
                // gives "7 (final) Days" (14 chars), which is shown as "7 Days".
                var oldestLiving = results.OldestCurrent.total + UDAC;
                if (oldestLiving.Length > 10)
                {
                    string[] words = oldestLiving.Split(' ');
                    grid[r++, 1] = words[0] + UDAC;
                }
                else
                    grid[r++, 1] = results.OldestCurrent.total + UDAC;
            }

            // Life-table rows are written for every stage type, after whichever branch ran.
            grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Lambda");
            grid[r++, 1] = results.LT_lambda.total;
            grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("r");
            grid[r++, 1] = results.LT_r.total;
            grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("Ro");
            grid[r++, 1] = results.LT_Ro.total;
            grid[r, 0] = m_Project.StringLibrary.LookupValueFromKey("T");
            grid[r++, 1] = results.LT_T.total;

            // Resizes so the value column fits the longest text just written.
            grid.AutoResize = true;
            grid.AutoSizeCol(1);

            //final results
            PMxChart.PlotCensus(m_Project, chartDemography);
        }
		#endregion

		#region Recs
		/// <summary>
		/// Fill one row of the Recs table with an individual's data and recommendations
		/// </summary>
		private void FillRecsRow(int r, PMxCoreData.Individual ind)
        {
            // Column layout: 0 holds the padded ID, 1..Count hold tableVarsRecs values,
            // Count+1..Count+7 hold the fixed recommendation columns, and the last column holds
            // the hidden Individual object. SetTabRecs writes headers at the same indices.
            fgRecs[r, 0] = ind.GetIDPad();

            for (int j = 0; j < tableVarsRecs.Count; j++)
            {
                // Stage is fetched as an int index into StageDescriptions; a negative index,
                // including the -1 returned when no Get method exists, shows "---". Every other
                // variable goes through the string getter.
                if (tableVarsRecs[j] == "Stage")
                {//Stage needs to be converted into the string value
                    int val = InvokeIndFunInt(ind, tableVarsRecs[j]);
                    if (val >= 0)
                        fgRecs[r, j + 1] = m_Project.Demog.StageStructure.StageDescriptions[val];
                    else
                        fgRecs[r, j + 1] = "---";
                }
                else
                    fgRecs[r, j + 1] = InvokeIndFun(ind, tableVarsRecs[j]);
            }

            // A Blank disposition shows an empty cell rather than a translated enum name; breeding
            // below does the same.
            if (ind.Recs.disp == PMxCoreData.Disposition.Blank)
                fgRecs[r, tableVarsRecs.Count + 1] = "";
            else
                fgRecs[r, tableVarsRecs.Count + 1] = m_Project.StringLibrary.LookupValueFromKey(ind.Recs.disp.ToString());

            fgRecs[r, tableVarsRecs.Count + 2] = ind.Recs.newLocation;

            if (ind.Recs.breedRec == PMxCoreData.BreedRecommend.Blank)
                fgRecs[r, tableVarsRecs.Count + 3] = "";
            else
                fgRecs[r, tableVarsRecs.Count + 3] = m_Project.StringLibrary.LookupValueFromKey(ind.Recs.breedRec.ToString());

            // One mate ID is shown bare, and several are shown as "[A|B|C]". With no mates the
            // cell is not written.
            if (ind.Recs.mates.Count > 0)
            {
                string mate = "";
                if (ind.Recs.mates.Count == 1)
                    mate = ind.Recs.mates[0].ID;
                else
                {
                    mate = "[" + ind.Recs.mates[0].ID;
                    for (int i = 1; i < ind.Recs.mates.Count; i++)
                        mate = mate + "|" + ind.Recs.mates[i].ID;
                    mate += "]";
                }

                fgRecs[r, tableVarsRecs.Count + 4] = mate;
            }

            // Same format for offspring counts; for example, counts 2 and 3 give "[2|3]".
            if (ind.Recs.offspring.Count > 0)
            {
                string num = "";
                if (ind.Recs.offspring.Count == 1)
                    num = ind.Recs.offspring[0].ToString();
                else
                {
                    num = "[" + ind.Recs.offspring[0].ToString();
                    for (int i = 1; i < ind.Recs.offspring.Count; i++)
                        num = num + "|" + ind.Recs.offspring[i].ToString();
                    num += "]";
                }

                fgRecs[r, tableVarsRecs.Count + 5] = num;
            }

            // The "(Not Selected)" marker is first stripped from the stored notes, so refilling
            // never stacks it. It is then added to the cell only for unselected individuals. For
            // example, "keep (Not Selected)" is stored as "keep " and shown as "keep (Not
            // Selected)".
            string notSelStr = "(" + m_Project.StringLibrary.LookupValueFromKey("Not Selected") + ")";
            ind.Recs.notes = ind.Recs.notes.Replace(notSelStr, "").TrimStart();
            fgRecs[r, tableVarsRecs.Count + 6] = ind.Recs.notes;
            if (!ind.Selected)
                fgRecs[r, tableVarsRecs.Count + 6] = ind.Recs.notes + notSelStr;
			
            fgRecs[r, tableVarsRecs.Count + 7] = ind.Notes;

            // getRecList and the recList path in SetTabRecs cast this cell back to Individual to
            // map rows to individuals.
            fgRecs[r, fgRecs.Cols.Count - 1] = ind;
        }

        public void SetTabRecs(List<PMxCoreData.Individual> recList)
        {
			// The tab title is set even when there is no population; in that case the grid is left
			// untouched.
			tbpRecs.Text = m_Project.StringLibrary.LookupValueFromKey("Recommendations");

			if (m_Project.GenPopulation != null)
            {
                // One header row plus one row per individual in the master list.
                fgRecs.Rows.Count = m_Project.GenPopulation.IndividualListMaster.Count + 1;

                // Dropping to zero columns first discards the old columns, so the rebuild starts
                // from new ones. The 9 extra columns are the ID, the 7 recommendation columns and
                // the hidden object column.
                fgRecs.Cols.Count = 0;
                fgRecs.Cols.Count = tableVarsRecs.Count + 9;
                fgRecs.Cols.Frozen = 1;      //freeze the ID column

                //headers
                fgRecs[0, 0] =	m_Project.StringLibrary.LookupValueFromKey("UniqueID");
                // Variable headers use the localized variable names at the indices FillRecsRow
                // fills.
                int i = 0;
                for (; i < tableVarsRecs.Count; i++)
                    fgRecs[0, i + 1] = m_Project.StringLibrary.LookupValueFromKey(tableVarsRecs[i]);

                fgRecs[0, tableVarsRecs.Count + 1] = m_Project.StringLibrary.LookupValueFromKey("Disposition");
                fgRecs[0, tableVarsRecs.Count + 2] = m_Project.StringLibrary.LookupValueFromKey("New Location");
                fgRecs[0, tableVarsRecs.Count + 3] = m_Project.StringLibrary.LookupValueFromKey("Breeding");
                fgRecs[0, tableVarsRecs.Count + 4] = m_Project.StringLibrary.LookupValueFromKey("With");
                fgRecs[0, tableVarsRecs.Count + 5] = m_Project.StringLibrary.LookupValueFromKey("# offspring");
                fgRecs[0, tableVarsRecs.Count + 6] = m_Project.StringLibrary.LookupValueFromKey("RecNotes");
                fgRecs[0, tableVarsRecs.Count + 7] = m_Project.StringLibrary.LookupValueFromKey("Notes");

                // Data rows start at 1 because row 0 holds the headers.
                for (i = 0; i < m_Project.GenPopulation.IndividualListMaster.Count; i++)
                {
                    PMxCoreData.Individual ind = m_Project.GenPopulation.IndividualListMaster[i];
                    FillRecsRow(i + 1, ind);
                }

                //don't let users drag the ID column or the hidden object column
                fgRecs.Cols[0].AllowDragging = false;
                // The recommendation columns and the object column are locked in place, and the
                // object column is also hidden.
                fgRecs.Cols[tableVarsRecs.Count + 1].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 2].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 3].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 4].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 5].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 6].AllowDragging = false;
                fgRecs.Cols[tableVarsRecs.Count + 7].AllowDragging = false;
                fgRecs.Cols[fgRecs.Cols.Count - 1].AllowDragging = false;
                fgRecs.Cols[fgRecs.Cols.Count - 1].Visible = false;

                //put the filtered variables in the right order
                if (m_Project.MainTableColsRecs.Count > 0)
                {
                    // Walks visible columns, and the hidden object column is skipped. Where a
                    // header differs from the saved name at the same position, FindCol looks from
                    // i+1 onward, and a non-negative result is moved to position i. Saved names
                    // therefore line up with grid column indices.
                    i = 0;
                    for (; i < fgRecs.Cols.Count; i++)
                    {
                        if (fgRecs.Cols[i].Visible)
                        {
                            if (fgRecs[0, i].ToString() != m_Project.MainTableColsRecs[i])
                            {
                                int c = FindCol(fgRecs, m_Project.MainTableColsRecs[i], i + 1);
                                if (c >= 0)
                                    fgRecs.Cols[c].Move(i);
                            }
                        }
                    }
                }

                //filter to show managed ones
                if (!hasRecsFilter && m_Project.MainTableFilterRecs == null)
                {//GenManaged=true OR DemManaged=true
                    // The default filter, built only when none was saved and none has been set up
                    // this session, is GenManaged=true OR DemManaged=true.
                    m_Project.MainTableFilterRecs = new TableFilter();
                    m_Project.MainTableFilterRecs.AllMustBeTrue = false;    //use "or"
                    m_Project.MainTableFilterRecs.AnyTrue = true;   //if none are filled OR is true

                    m_Project.MainTableFilterRecs.ColName.Add("GenManaged");
                    m_Project.MainTableFilterRecs.enColName.Add("GenManaged");
                    m_Project.MainTableFilterRecs.Val.Add("true");
                    m_Project.MainTableFilterRecs.Op.Add("=");

                    m_Project.MainTableFilterRecs.ColName.Add("DemManaged");
                    m_Project.MainTableFilterRecs.enColName.Add("DemManaged");
                    m_Project.MainTableFilterRecs.Val.Add("true");
                    m_Project.MainTableFilterRecs.Op.Add("=");
                }


                // Marks the default as handled, so a later rebuild will not recreate it even if
                // the saved filter is null.
                hasRecsFilter = true;

                // With no list, the saved filter decides which rows show. With a list, a data row
                // is shown exactly when its stored individual is in the list; the scan starts
                // after fixed and frozen rows.
                if (recList == null)
                    FilterTableIndividualData(fgRecs, m_Project.MainTableFilterRecs, lblRecsFilter);
                else
                {
                    i = fgRecs.Rows.Fixed + fgRecs.Rows.Frozen;
                    for (; i < fgRecs.Rows.Count; i++)
                    {
                        PMxCoreData.Individual ind = (PMxCoreData.Individual)fgRecs[i, fgRecs.Cols.Count - 1];

                        if (recList.Contains(ind))
                            fgRecs.Rows[i].Visible = true;
                        else
                            fgRecs.Rows[i].Visible = false;
                    }
                }

                //force all text to center vertically, aligned left
                i = 0;
                // Applies left-centre alignment to both data and header cells of every column.
                for (; i < fgRecs.Cols.Count; i++)
                    fgRecs.Cols[i].TextAlign = fgRecs.Cols[i].TextAlignFixed = TextAlignEnum.LeftCenter;
            }
        }

        //check which individuals are filtered in
        public void getRecList()
        {
            // With no grid there is nothing to read, so the list is cleared.
            if (fgRecs == null)
            {
                m_Project.recList = null;
                return;
            }

            // Collects the stored individuals of visible data rows. An empty result is stored as
            // null, so null means "none" in both early and late exits.
            m_Project.recList = new List<PMxCoreData.Individual>();
            for (int r = fgRecs.Rows.Fixed + fgRecs.Rows.Frozen; r < fgRecs.Rows.Count; r++)
            {
                if (fgRecs.Rows[r].Visible)
                    m_Project.recList.Add((PMxCoreData.Individual)fgRecs[r, fgRecs.Cols.Count - 1]);
            }
            if (m_Project.recList.Count < 1)
                m_Project.recList = null;
        }
        #endregion

        #region Both - Members
        /// <summary>
        /// Calls the public method "_Get" + funName on the individual with no arguments and returns
        /// its ToString; for example, "Sex" calls "_GetSex". Returns "ERROR" when no such method
        /// exists.
        /// </summary>
        private string InvokeIndFun(PMxCoreData.Individual ind, string funName)
        {
            MethodInfo mi = typeof(PMxCoreData.Individual).GetMethod("_Get" + funName);
			if(mi == null)
				return "ERROR";
            return mi.Invoke(ind, null).ToString();
        }

        /// <summary>
        /// Calls "Get" + funName and unboxes the result as int. Returns -1 when the method is
        /// absent, which FillRecsRow shows as "---".
        /// </summary>
        private int InvokeIndFunInt(PMxCoreData.Individual ind, string funName)
        {
            MethodInfo mi = typeof(PMxCoreData.Individual).GetMethod("Get" + funName);
            if (mi == null)
                return -1;
            return (int)mi.Invoke(ind, null);
        }
        #endregion

        #region Both - Statics
        /// <summary>
        /// Export a grid's data into a file of the users choosing 
        /// </summary>
        /// <param name="fg">The grid to export</param>
        public static void ExportTable(C1FlexGrid fg)
        {
            //get the file name
            var SaveFileDialog1 = new SaveFileDialog();
            // The format is chosen by the file name ending: txt gives tab text, xls gives Excel,
            // xlsx gives Excel in OpenXml form, and any other name gives comma text. A name ending
            // "xlsx" does not end with "xls", so the checks do not overlap. Fixed cells are
            // included so headers are exported.
            SaveFileDialog1.Filter = "TXT Files (*.txt)|*.txt|CSV Files (*.csv)|*.csv|Excel Files (*.xls)|*.xls|Excel 2007 Files (*.xlsx)|*.xlsx";
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //file export method depends on file type
                if (SaveFileDialog1.FileName.EndsWith("txt"))
                    fg.SaveGrid(SaveFileDialog1.FileName, FileFormatEnum.TextTab,
                    FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                else if (SaveFileDialog1.FileName.EndsWith("xls"))
                    fg.SaveExcel(SaveFileDialog1.FileName,
                        FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                else if (SaveFileDialog1.FileName.EndsWith("xlsx"))
                    fg.SaveExcel(SaveFileDialog1.FileName,
                        FileFlags.OpenXml |
                        FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                else
                    fg.SaveGrid(SaveFileDialog1.FileName, FileFormatEnum.TextComma,
                    FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
            }
        }

        /// <summary>
        /// Export a grid's data into a file of the users choosing 
        /// </summary>
        /// <param name="fg">The grid to export</param>
        public static void ExportTables(C1FlexGrid fg)
        {
            //get the file name
            var SaveFileDialog1 = new SaveFileDialog();
            // Writes both a tab-text and an Excel copy from one chosen name. The other name is
            // made by replacing "txt" with "xls" in the whole path; for example, "data.txt" also
            // gives "data.xls". Any other ending gets comma text only.
            SaveFileDialog1.Filter = "TXT Files (*.txt)|*.txt";
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                //file export method depends on file type
                if (SaveFileDialog1.FileName.EndsWith("txt"))
                {
                    string txtFile = SaveFileDialog1.FileName;
                    string xlsFile = txtFile.Replace("txt", "xls");
                    fg.SaveGrid(txtFile, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                    fg.SaveExcel(xlsFile, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                }
                else if (SaveFileDialog1.FileName.EndsWith("xls"))
                {
                    string xlsFile = SaveFileDialog1.FileName;
                    string txtFile = xlsFile.Replace("xls", "txt");
                    fg.SaveGrid(txtFile, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                    fg.SaveExcel(xlsFile, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
                }
                else
                    fg.SaveGrid(SaveFileDialog1.FileName, FileFormatEnum.TextComma, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
            }
        }

        /// <summary>
        /// Export a grid's data into a file of the users choosing 
        /// </summary>
        /// <param name="fg">The grid to export</param>
        public static void ExportTXTTable(C1FlexGrid fg)
        {
            //get the file name
            var SaveFileDialog1 = new SaveFileDialog();
            // Tab-delimited text only, with header cells included.
            SaveFileDialog1.Filter = "TXT Files (*.txt)|*.txt";
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                fg.SaveGrid(SaveFileDialog1.FileName, FileFormatEnum.TextTab, FileFlags.IncludeFixedCells | FileFlags.SaveMergedRanges);
            }
        }
        #endregion

        #region Filter functions
        /// <summary>
        /// Open a filter dialog window, displaying an interface between any
        /// columns of a grid's name and it's value
        /// </summary>
        /// <param name="fg">The grid to filter</param>
        /// <param name="f">The filter object</param>
        /// <param name="lbl">The label showing the filter</param>
        private void SetUpFilterIndividualData(C1FlexGrid fg, ref TableFilter f, Label lbl)
        {
            // The dialog opens on the current filter. A Retry result reopens it: for fgRecs it
            // uses the project's saved recs filter, and for other grids it uses null. Because f is
            // ref, these reassignments reach the caller even if the dialog is later cancelled.
            var frmFilter = new frmFilter(f, m_Project.IndividualVarNames, m_Project);

            var result = frmFilter.ShowDialog();
            while (result == DialogResult.Retry)
            {
                if (fg.Name == "fgRecs")
                    f = m_Project.MainTableFilterRecs;
                else
                    f = null;
                frmFilter = new frmFilter(f, m_Project.IndividualVarNames, m_Project);
                result = frmFilter.ShowDialog();
            }
            // Only OK takes the dialog's filter and applies it to the grid and label.
            if (result == DialogResult.OK)
            {
                f = frmFilter.Filter;

                FilterTableIndividualData(fg, f, lbl);
            }
        }
        #endregion

        #region Test fuctions
        private bool IsNumeric(object val)
        {
            try
            {
                Convert.ToDouble(val);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Nulls become "", so the string overload never receives null.
        /// </summary>
        private bool TestByOp(object val1, object val2, string op)
        {
            string sval1 = "";
            string sval2 = "";
            if (val1 != null)
                sval1 = val1.ToString();
            if (val2 != null)
                sval2 = val2.ToString();
            return TestByOp(sval1, sval2, op);
        }

        /// <summary>
        /// When both values parse, they are compared as doubles; for example, "10" &lt; "9" is
        /// false here, though as text it would be true. Unknown ops, including Contains and the
        /// other text ops, return false for two numbers.
        /// </summary>
        private bool TestByOp(string val1, string val2, string op)
        {
            if (IsNumeric(val1) && IsNumeric(val2))
            {
                double d1 = Convert.ToDouble(val1);
                double d2 = Convert.ToDouble(val2);
                if (op == "=") return d1 == d2;
                if (op == "<") return d1 < d2;
                if (op == "<=") return d1 <= d2;
                if (op == ">") return d1 > d2;
                if (op == ">=") return d1 >= d2;
                if (op == "!=") return d1 != d2;
                return false;
            }

            // make all strings uppercase to remove case-sensitive
            val1 = val1.ToUpper();
            val2 = val2.ToUpper();
            if (op == "Contains") return val1.Contains(val2);
            if (op == "NotContains") return !val1.Contains(val2);
            if (op == "StartsWith") return val1.StartsWith(val2);
            if (op == "EndsWith") return val1.EndsWith(val2);

            int j = String.Compare(val1, val2, true);
            if (op == "=") return j == 0;
            if (op == "<") return j < 0;
            if (op == "<=") return j <= 0;
            if (op == ">") return j > 0;
            if (op == ">=") return j >= 0;
            if (op == "!=") return j != 0;
            return false;
        }
        #endregion
    }
}
