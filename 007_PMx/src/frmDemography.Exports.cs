/*
 * Handles the demography form's reproductive-plan births grid, its export buttons, and the layout
 * of the age or stage distribution grid that lists individual IDs. An edit in the births grid is
 * first checked as a number, then written into the plan's total, male and female birth arrays.
 * After that, UpdateReproPlan runs and the projected Mx column is restyled. Each export button
 * returns early when the project is in string-editing mode; otherwise it hands a grid to
 * ExportTable, which picks the file format from the chosen file's extension. AgeDistShowIDs
 * rebuilds fgAgeDist and stores the count-column positions in m_maleCol, m_femaleCol and m_UnkCol.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
using PMxCoreData;
using Demography;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
namespace PMx
{
    /// <summary>
    /// Demography form purpose is to display demographic results
    /// </summary>
    public partial class frmDemography : Form
    {
        #region Reproductive Plan
        /// <summary>
        /// Only in EnteredBirths mode, tries to parse the editor text as a double. If that fails it
        /// shows badData's message and cancels the edit, so text that is not a number never reaches
        /// the cell or the AfterEdit handler.
        /// </summary>
        private void fgReproPlanBirths_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (Demog.ReproPlan.PlanType == Demography.ReproductivePlan.ReproPlanType.EnteredBirths)
            {
                double test;
                try
                {
                    test = Convert.ToDouble(fgReproPlanBirths.Editor.Text);
                }
                catch
                {
                    badData.DisplayMessage();
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Writes the edited value into the plan arrays. Grid row r maps to plan index r-1 because
        /// row 0 is the header. In generic-stage mode, column c maps to offspring type
        /// myOffSpringTypes[c-3], so the first editable births column is 3.
        /// </summary>
        private void fgReproPlanBirths_AfterEdit(object sender, RowColEventArgs e)
        {
            if (Demog.ReproPlan.PlanType != Demography.ReproductivePlan.ReproPlanType.EnteredBirths) return;

            double x = Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);

            if (Demog.IsGenericStages)
            {
                // The empty list is replaced by the offspring types of whichever stage set
                // applies: monoecious or female.
                List<int> myOffSpringTypes = new List<int>();
                if (m_Demog.IsMonoeciousDemography)
                {
                    myOffSpringTypes = m_Demog.MonoeciousGenericStages.ListOfOffspringTypes();
                }
                else
                {
                    myOffSpringTypes = m_Demog.FemaleGenericStages.ListOfOffspringTypes();
                }
                // For example, an edit at row 2, column 4 stores the value in
                // UseTheseTotalStageBirths[1][myOffSpringTypes[1]].
                Demog.ReproPlan.UseTheseTotalStageBirths[e.Row - 1][myOffSpringTypes[e.Col - 3]] = Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
                // Monoecious demography keeps only the total; the sex split is skipped.
                if (!Demog.IsMonoeciousDemography)
                {
                    // Splits the total by PropBirthsMale. For example, 20 births with
                    // PropBirthsMale 0.4 give 8 male and 12 female for that offspring type.
                    Demog.ReproPlan.UseTheseMaleStageBirths[e.Row - 1][myOffSpringTypes[e.Col - 3]] = Demog.ReproPlan.PropBirthsMale * Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
                    Demog.ReproPlan.UseTheseFemaleStageBirths[e.Row - 1][myOffSpringTypes[e.Col - 3]] = (1 - Demog.ReproPlan.PropBirthsMale) * Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
                }
                
            }
            else
            {
                // Without generic stages there is one value per row, so row 1 sets index 0 of each
                // array.
                Demog.ReproPlan.UseTheseTotalBirths[e.Row - 1] = Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
                Demog.ReproPlan.UseTheseMaleBirths[e.Row - 1] = Demog.ReproPlan.PropBirthsMale * Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
                Demog.ReproPlan.UseTheseFemaleBirths[e.Row - 1] = (1 - Demog.ReproPlan.PropBirthsMale) * Convert.ToDouble(fgReproPlanBirths[e.Row, e.Col]);
            }

            // Runs after the plan arrays hold the new value, and MxProjected is only read after
            // this call returns.
            UpdateReproPlan();

            if (m_Demog.IsGenericStages)
            {
                // The two styles differ only in the bold font. Column 2 of a row gets the bold
                // style when that interval's projected Mx exceeds MaxMx.
                CellStyle cs = fgReproPlanBirths.Styles.Add("FixedColumns");
                cs.BackColor = System.Drawing.Color.WhiteSmoke;
                cs.Border.Color = System.Drawing.Color.DarkGray;
                CellStyle csBold = fgReproPlanBirths.Styles.Add("FixedColumnsBold");
                csBold.BackColor = System.Drawing.Color.WhiteSmoke;
                csBold.Border.Color = Color.DarkGray;
                csBold.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
                // Inside this block IsGenericStages is true, so exactly one of the two branches
                // below sets MaxMx.
                double MaxMx = 0;
                if(m_Demog.IsGenericStages && m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.MonoeciousGenericStages.GetMaxMxPerProjectionInterval();
                }
                else if(m_Demog.IsGenericStages && !m_Demog.IsMonoeciousDemography)
                {
                    MaxMx = m_Demog.FemaleGenericStages.GetMaxMxPerProjectionInterval();
                }
                // Runs ProjectNUnits+1 times (i = 0..ProjectNUnits) on grid rows
                // 1..ProjectNUnits+1. For example, ProjectNUnits 5 styles rows 1–6, so MxProjected
                // needs at least 6 entries.
                for(int i = 0; i <= m_Demog.DemoAssumptions.ProjectNUnits; i++) //C1 index starts at 1
                {
                    int row = i + 1;
                    int col = 2;
                    // The comparison is strict, so an Mx equal to the maximum keeps the normal
                    // style.
                    if (m_Demog.ReproPlan.MxProjected[i] > MaxMx)
                    {
                        fgReproPlanBirths.SetCellStyle(row, col, csBold);
                    }
                    else
                    {
                        fgReproPlanBirths.SetCellStyle(row, col, cs);
                    }
                }
            }
        }

        /// <summary>
        /// Show status quo birth list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblReproPlanStatusQuo1_DoubleClick(object sender, EventArgs e)
        {
            // Opens a modal list of StatusQuoBirths under a localized title. A form shown with
            // ShowDialog is not disposed when it closes, hence the explicit Dispose.
            frmListDisplay frmList = new frmListDisplay(Demog.ReproPlan.StatusQuoBirths, PMxWarning.StringLibrary.LookupValueFromKey("Recent Reproductive Rates"));
            frmList.ShowDialog();
            frmList.Dispose();
        }


        #endregion

        #region LifeTables
        /// <summary>
        /// Comparison method by year in
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <returns></returns>
        private int compareByYearIn(List<double> x1, List<double> x2)
        {
            // Orders two lists by their first element, ascending. Both lists must hold at least
            // one value.
            return x1[0].CompareTo(x2[0]);
        }


        /// <summary>
        /// Export method for male life table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMaleActualExport_Click(object sender, EventArgs e)
        {
            // The && chain calls editPMxBtn only when string editing is on and the click came from
            // a control (sender not null). If editPMxBtn returns true, the click is treated as
            // handled and no export happens. The sender must be a Button, or the cast throws.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgLTMaleActual);
        }

        /// <summary>
        /// Export method for male model life table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLTMaleModelExport_Click(object sender, EventArgs e)
        {
            // Same editing-mode check as the other export buttons, applied to the male model life
            // table.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgLTMaleModel);
        }

        /// <summary>
        /// Export method for female life table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLTFemaleActualExport_Click(object sender, EventArgs e)
        {
            // Same editing-mode check, applied to the female actual life table.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgLTFemaleActual);
        }

        /// <summary>
        /// Export method for female model life table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLTFemaleModelExport_Click(object sender, EventArgs e)
        {
            // Same editing-mode check, applied to the female model life table.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgLTFemaleModel);
        }
        #endregion

        #region Age and stage distributions
        /// <summary>
        /// Exports entire age dist table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAgeDistExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgAgeDist);
        }

        /// <summary>
        /// Exports the age distribution png
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAgeDistPlotExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            // Renders the distribution plot at a fixed 1000 x 1000 pixels and writes it as PNG.
            // Nothing happens if the dialog is cancelled.
            SaveFileDialog exportSaveFile = new SaveFileDialog();
            exportSaveFile.Filter = "PNG " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.png)|*.png";
            if (exportSaveFile.ShowDialog() == DialogResult.OK)
            {
                // A new Bitmap starts fully transparent, so it is painted white before drawing.
                Bitmap png = new Bitmap(1000, 1000);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(png);
                g.FillRectangle(new SolidBrush(System.Drawing.Color.White), 0, 0, 1000, 1000);
                // Stage-based models use the stage drawing and all others the age drawing. Both
                // get size 14 and the current state of cbAgeDistShowStable.
                if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    DrawStageDist(g, 1000, 1000, 14, true, cbAgeDistShowStable.Checked);
                }
                else
                {
                    DrawAgeDist(g, 1000, 1000, 14, true, cbAgeDistShowStable.Checked);
                }
                g.Dispose();
                png.Save(exportSaveFile.FileName, ImageFormat.Png);
            }
        }
        #endregion
        #region Total Project
        private void btnTotalProjectExport_Click(object sender, EventArgs e)
        {
            // Same editing-mode check, applied to the total projection grid.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgTotalProject);
        }
        #endregion

        private void btnReproPlanExport_Click(object sender, EventArgs e)
        {
            // Same editing-mode check, applied to the reproductive plan births grid.
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(Name, (Button)sender)) return;
            ExportTable(fgReproPlanBirths);
        }


        #region Helper Methods
        #region Export Table
        /// <summary>
        /// Export with an empty dialog title.
        /// </summary>
        private void ExportTable(C1FlexGrid fg)
        {
            ExportTable(fg, "");
        }

        private void ExportTable(C1FlexGrid fg, string title)
        {
            SaveFileDialog exportSaveFile = new SaveFileDialog();
            exportSaveFile.Title = title;
            // Offers txt, csv, xls and xlsx, in that order. The format actually written is decided
            // below from the file name, not from the filter index.
            exportSaveFile.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt|CSV " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.csv)|*.csv|" + m_Project.StringLibrary.LookupValueFromKey("Excel Files") + " (*.xls)|*.xls|" + m_Project.StringLibrary.LookupValueFromKey("Excel 2007 Files") + " (*.xlsx)|*.xlsx";
            if (exportSaveFile.ShowDialog() == DialogResult.OK)
            {
                // "a.xlsx" does not end with "xls", so the two Excel cases cannot collide: "a.xls"
                // gives binary Excel, "a.xlsx" gives OpenXml, "a.txt" gives tab text, and any
                // other name (including .csv) gives comma text. EndsWith is case-sensitive here,
                // so "A.TXT" is saved comma-separated. Every branch saves only visible cells and
                // includes fixed header cells.
                if (exportSaveFile.FileName.EndsWith("xls"))
                {
                    fg.SaveExcel(exportSaveFile.FileName, FileFlags.VisibleOnly | FileFlags.IncludeFixedCells);
                }
                else if (exportSaveFile.FileName.EndsWith("xlsx"))
                {
                    fg.SaveExcel(exportSaveFile.FileName, FileFlags.VisibleOnly | FileFlags.IncludeFixedCells | FileFlags.OpenXml);
                }
                else if (exportSaveFile.FileName.EndsWith("txt"))
                {
                    fg.SaveGrid(exportSaveFile.FileName, FileFormatEnum.TextTab, FileFlags.VisibleOnly | FileFlags.IncludeFixedCells);
                }
                else
                {
                    fg.SaveGrid(exportSaveFile.FileName, FileFormatEnum.TextComma, FileFlags.VisibleOnly | FileFlags.IncludeFixedCells);
                }
            }
        }
        #endregion

        #region Export TXTTable
        /// <summary>
        /// Variant that offers only tab-separated text, with the same visible-only,
        /// fixed-cells-included flags.
        /// </summary>
        private void ExportTXTTable(C1FlexGrid fg)
        {
            ExportTXTTable(fg, "");
        }

        private void ExportTXTTable(C1FlexGrid fg, string title)
        {
            SaveFileDialog exportSaveFile = new SaveFileDialog();
            exportSaveFile.Title = title;
            exportSaveFile.Filter = "TXT " + m_Project.StringLibrary.LookupValueFromKey("Files") + " (*.txt)|*.txt";
            if (exportSaveFile.ShowDialog() == DialogResult.OK)
            {
                fg.SaveGrid(exportSaveFile.FileName, FileFormatEnum.TextTab, FileFlags.VisibleOnly | FileFlags.IncludeFixedCells);
            }
        }
        #endregion

        /// <summary>
        /// Show the Age Distribution IDs
        /// </summary>
        private void AgeDistShowIDs()
        {
            // Rebuilds fgAgeDist from the AS_ and As_ lists. It sets row and column counts,
            // headers, per-class counts with IDs, a numbering row and an unknown-age row.
            fgAgeDist.Clear();

            // Each width is at least 1 column, and also covers the larger of MaxN's value for the
            // per-class lists and the unknown-age count for that sex.
            int maleMax = Math.Max(Math.Max(1, Demography.Tools.MaxN(AS_ShowMales)), AS_MalesUNKAge.Count);
            int femaleMax = Math.Max(Math.Max(1, Demography.Tools.MaxN(AS_ShowFemales)), AS_FemalesUNKAge.Count);
            int unkMax = Math.Max(Math.Max(1, Demography.Tools.MaxN(AS_ShowUnks)), As_UnkUnkAge.Count);

            // Bold version of the form font, applied below to the header row and the count
            // columns.
            CellStyle style = fgOverview.Styles.Add("bold");
            style.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            CellStyle labels = fgOverview.Styles.Add("bold");

            // Gray bold style that marks count cells and the numbering row.
            CellStyle gray = fgAgeDist.Styles.Add("shaded");
            gray.BackColor = Color.LightGray;
            gray.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);

            if (m_Demog.IsMonoeciousDemography)
            {
                // Monoecious layout is col 0 label, col 1 count, then unkMax ID columns. The other
                // layout is label, male IDs, # M, # F, female IDs, a spacer, # ?, then unknown-sex
                // IDs. For example, maleMax 2, femaleMax 3, unkMax 1 gives 11 columns with # M at
                // 3, # F at 4, the spacer at 8 and # ? at 9.
                fgAgeDist.Cols.Count =       2+ unkMax;
            }
            else
            {
                fgAgeDist.Cols.Count =       5 + maleMax + femaleMax + unkMax;
            }
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                // Header row, one row per class, then a numbering row and an unknown-age row. For
                // example, 4 classes give 7 rows.
                fgAgeDist.Rows.Count = m_Demog.StageStructure.StageDescriptions.Count + 3;
            }
            else
            {
                fgAgeDist.Rows.Count = m_Demog.AgeStructure.NumberAgeClasses + 3;
            }
            fgAgeDist.Rows.Fixed = 1;
            fgAgeDist.Cols.Fixed = 1;

            if (m_Demog.IsMonoeciousDemography)
            {
                // -1 marks that no male or female columns exist; every later use of these fields
                // is guarded by the monoecious check.
                m_maleCol = -1;
                m_femaleCol = -1;
            }
            else
            {
                m_maleCol = maleMax + 1;
                m_femaleCol = m_maleCol + 1;
            }
            if (m_Demog.IsMonoeciousDemography)
            {
                m_UnkCol = 1;
            }
            else
            {
                // Female IDs occupy femaleCol+1..femaleCol+femaleMax, and one spacer column
                // follows before the unknown-sex count.
                m_UnkCol = m_femaleCol + femaleMax + 2;
            }

            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                fgAgeDist[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Stage");
            }
            else
            {
                fgAgeDist[0, 0] = m_Project.StringLibrary.LookupValueFromKey("Age Class") + " (" + m_Project.StringLibrary.LookupValueFromKey(m_Demog.DemoAssumptions.UDACUnit.ToString()) + ")";
            }

            if (!m_Demog.IsMonoeciousDemography)
            {
                // Each "IDs" header sits beside its count column, on the side its IDs spread
                // toward: left of # M and right of # F.
                fgAgeDist[0, m_maleCol - 1] = m_Project.StringLibrary.LookupValueFromKey("IDs");
                fgAgeDist[0, m_maleCol] = "# M";
                fgAgeDist.SetCellStyle(0, m_maleCol, gray);
                fgAgeDist[0, m_femaleCol + 1] = m_Project.StringLibrary.LookupValueFromKey("IDs");
                fgAgeDist[0, m_femaleCol] = "# F";
                fgAgeDist.SetCellStyle(0, m_femaleCol, gray);
            }

            fgAgeDist[0, m_UnkCol + 1] = m_Project.StringLibrary.LookupValueFromKey("IDs");
            if (m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist[0, m_UnkCol] = "#";
            }
            else
            {
                fgAgeDist[0, m_UnkCol] = "# ?";
            }
            fgAgeDist.SetCellStyle(0, m_UnkCol, gray);
            fgAgeDist.Rows[0].Style = style;
            if (!m_Demog.IsMonoeciousDemography) fgAgeDist.Cols[m_maleCol].Style = style;
            if (!m_Demog.IsMonoeciousDemography) fgAgeDist.Cols[m_femaleCol].Style = style;
            fgAgeDist.Cols[m_UnkCol].Style = style;

            int r,  c;
            List<Individual> curMales = new List<Individual>();
            List<Individual> curFemales = new List<Individual>();
            List<Individual> curUnks = new List<Individual>();

            int curRow = 1;
            // Walks classes from last to first, so the highest class appears in row 1. The loop
            // length comes from AS_ShowMales even in monoecious mode, so all three lists must have
            // one entry per class.
            for (r = AS_ShowMales.Count - 1; r >= 0; r--)
            {
                if(m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                {
                    fgAgeDist[curRow, 0] = m_Demog.StageStructure.StageDescriptions[r];
                }
                else
                {
                    fgAgeDist[curRow, 0] = m_Demog.AgeStructure.DisplayAgeClassAs[r];
                }
                if (!m_Demog.IsMonoeciousDemography)
                {
                    fgAgeDist[curRow, m_maleCol] = AS_ShowMales[r].Count.ToString("0");
                    fgAgeDist.SetCellStyle(curRow, m_maleCol, gray);
                    fgAgeDist[curRow, m_femaleCol] = AS_ShowFemales[r].Count.ToString("0");
                    fgAgeDist.SetCellStyle(curRow, m_femaleCol, gray);
                }
                fgAgeDist[curRow, m_UnkCol] = AS_ShowUnks[r].Count.ToString("0");
                fgAgeDist.SetCellStyle(curRow, m_UnkCol, gray);

                curMales = AS_ShowMales[r];
                // Male IDs are written right to left from the count column, so the first male in
                // the list sits nearest # M. For example, with m_maleCol 3, two IDs land in
                // columns 2 and 1.
                c = m_maleCol - 1;
                for (int i = 0; i < curMales.Count; i++)
                {

                    fgAgeDist[curRow, c--] = curMales[i].ID;
                }
                curFemales = AS_ShowFemales[r];
                c = m_femaleCol + 1;
                for (int i = 0; i < curFemales.Count; i++)
                {
                    fgAgeDist[curRow, c++] = curFemales[i].ID;
                }
                curUnks = AS_ShowUnks[r];
                c = m_UnkCol + 1;
                for (int i = 0; i < curUnks.Count; i++)
                {
                    fgAgeDist[curRow, c++] = curUnks[i].ID;
                }
                curRow++;
            }
            // The second-to-last row numbers the ID columns, counting outward from each count
            // column starting at 1.
            curRow = fgAgeDist.Rows.Count - 2;


            if (!m_Demog.IsMonoeciousDemography)
            {
                int curN = 1;
                for (c = m_maleCol - 1; c > 0; c--)
                {
                    fgAgeDist[curRow, c] = curN.ToString();
                    fgAgeDist.SetCellStyle(curRow, c, gray);
                    curN++;
                }
                curN = 1;
                // Stops at m_UnkCol-2, which is the last female ID column, so the spacer column
                // stays unnumbered.
                for (c = m_femaleCol + 1; c <= m_UnkCol - 2; c++)
                {
                    fgAgeDist[curRow, c] = curN.ToString();
                    fgAgeDist.SetCellStyle(curRow, c, gray);
                    curN++;
                }
            }
            int cn = 1;
            for (c = m_UnkCol + 1; c < m_UnkCol + 1 + unkMax; c++)
            {
                fgAgeDist[curRow, c] = cn.ToString();
                fgAgeDist.SetCellStyle(curRow, c, gray);
                cn++;
            }
            // The last row lists individuals whose age or stage is unknown, using the same column
            // directions as the class rows.
            curRow = fgAgeDist.Rows.Count - 1;


            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
            {
                fgAgeDist[curRow, 0] = m_Project.StringLibrary.LookupValueFromKey("Stage") + " ??";
            }
            else
            {
                fgAgeDist[curRow, 0] = m_Project.StringLibrary.LookupValueFromKey("Age") + " ??";
            }
            if (!m_Demog.IsMonoeciousDemography)
            {
                fgAgeDist[curRow, m_maleCol] 
                    = AS_MalesUNKAge.Count.ToString("0");
                fgAgeDist.SetCellStyle(curRow, m_maleCol, gray);
                c = m_maleCol - 1;
                for (r = 0; r < AS_MalesUNKAge.Count; r++)
                {
                    fgAgeDist[curRow, c--] = AS_MalesUNKAge[r].ID;
                }
                fgAgeDist[curRow, m_femaleCol] = AS_FemalesUNKAge.Count.ToString("0");
                fgAgeDist.SetCellStyle(curRow, m_femaleCol, gray);
                c = m_femaleCol + 1;
                for (r = 0; r < AS_FemalesUNKAge.Count; r++)
                {
                    fgAgeDist[curRow, c++] = AS_FemalesUNKAge[r].ID;
                }
            }
            fgAgeDist[curRow, m_UnkCol] = As_UnkUnkAge.Count.ToString("0");
            fgAgeDist.SetCellStyle(curRow, m_UnkCol, gray);
            c = m_UnkCol + 1;
            for (r = 0; r < As_UnkUnkAge.Count; r++)
            {
                fgAgeDist[curRow, c++] = As_UnkUnkAge[r].ID;
            }
            if (!m_Demog.IsMonoeciousDemography)
            {
                // Puts three spaces in the spacer column so AutoSizeCols gives it some width
                // instead of treating it as empty.
                fgAgeDist[1, m_UnkCol - 1] = "   ";
            }
            fgAgeDist.AutoSizeCols();
            for (c = 0; c < fgAgeDist.Cols.Count; c++)
            {
                fgAgeDist.Cols[c].TextAlign = TextAlignEnum.CenterBottom;
            }
            fgAgeDist.SetCellStyle(0, 0, style);
            fgAgeDist.Cols[0].TextAlignFixed = TextAlignEnum.CenterBottom;
            fgAgeDist.Rows[0].TextAlignFixed = TextAlignEnum.CenterBottom;
            // Merging applies only to fixed cells. In the header row, adjacent cells with
            // identical text can merge.
            fgAgeDist.AllowMerging = AllowMergingEnum.FixedOnly;
            fgAgeDist.Rows[0].AllowMerging = true;
            // Leaves the selection on the top-left header cell after the rebuild.
            fgAgeDist.Select(0, 0);
        }
        #endregion
    }
}
