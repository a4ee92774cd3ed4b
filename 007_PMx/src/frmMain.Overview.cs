/*
 * Builds and drives the data-quality overview tab. WriteQualitytoFlexGrid writes one grid row per
 * shown indicator, with a colored rating cell for rated ones. Hidden indicators take no row, so
 * grid rows and list positions differ, and qualityIndexOfRow maps one to the other for the
 * selection, move and edit handlers. The move buttons swap list entries and redraw with the moved
 * row selected. Other buttons import, export or reset the criteria or open edit dialogs, then
 * redraw. A separate dialog grid shows per-region statistics and a triangle of mean kinship
 * between regions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
    public partial class frmMain : Form
    {
        public void SetTabOverview()
        {
            // Projects with generic or age-based stages get no overview; nothing on the tab is
            // updated.
            if (m_Project.GenericStages || m_Project.AgeBasedStages)
                return;
            Demography.DemographyType dem = m_Project.Demog;
            // The export label is set before the demography check, so the button is labeled even
            // when no demography exists.
            btnExportDQ.Text = PMxWarning.StringLibrary.LookupValueFromKey("Export");
            if (dem == null) 
                return; 
            // The grid is rewritten only when both sex-specific life tables exist; otherwise its
            // previous content stays.
            if (dem.IsMaleLifeTable && dem.IsFemaleLifeTable)
                writeQualitytoFlexGrid(fgDataQuality);
            lblGenerationLength.Text = m_Project.Overview.T_Text;
            fgDataQuality.HighLight = HighLightEnum.Always;
            // Row 1 is the first row below the column titles.
            fgDataQuality.Select(1, 0);
            // Filter info comes from the male model life table; any exception there falls back to
            // the female table, whose call is not guarded.
            try
            {
                rtbFilterInfo.Text = dem.MaleModelLT.FilterInfo.ToString();
            }
            catch
            {
                rtbFilterInfo.Text = dem.FemaleModelLT.FilterInfo.ToString();
            }
        }

        private void writeQualitytoFlexGrid(C1.Win.C1FlexGrid.C1FlexGrid fg)
        {
            // The currently selected row is passed on, so a redraw keeps the same row selected.
            WriteQualitytoFlexGrid(fg, fg.RowSel);
        }

        public void WriteQualitytoFlexGrid(C1.Win.C1FlexGrid.C1FlexGrid fg, int selectIndex)
        {
            fg.Clear();
            
            Overview.QualityCollection qualities = m_Project.Overview;
         
            // 1. set up headers
            fg.Cols.Count = 4;
            // One row per shown indicator, header entries included, plus the title row; for
            // example 12 indicators with 9 shown gives 10 rows.
            fg.Rows.Count = nShow(qualities.Qualities) + 1;
            // With no fixed columns, column 0 holds indicator names as ordinary cells.
            fg.Cols.Fixed = 0;

            // The Rate objects are built only to read the color each rating uses.
            Overview.Rate rateGreen = new Overview.Rate(Overview.Rate.RatingType.Green);
            Overview.Rate rateYellow = new Overview.Rate(Overview.Rate.RatingType.Yellow);
            Overview.Rate rateOrange = new Overview.Rate(Overview.Rate.RatingType.Orange);
            Overview.Rate rateRed = new Overview.Rate(Overview.Rate.RatingType.Red);
            CellStyle style1 = fg.Styles.Add("greencell");
            style1.BackColor = rateGreen.Color;
            CellStyle style2 = fg.Styles.Add("yellowcell");
            style2.BackColor = rateYellow.Color;
            CellStyle style3 = fg.Styles.Add("orangecell");
            style3.BackColor = rateOrange.Color;
            CellStyle style4 = fg.Styles.Add("redcell");
            style4.BackColor = rateRed.Color;
            CellStyle style5 = fg.Styles.Add("normal");
            style5.BackColor = Color.White;
            style5.TextAlign = TextAlignEnum.CenterCenter;
            CellStyle HeaderStyle = fg.Styles.Add("HeaderStyle");
            HeaderStyle.Font = new Font(this.Font, FontStyle.Bold);
            HeaderStyle.BackColor = Color.LightGray;
            HeaderStyle.TextAlign = TextAlignEnum.LeftCenter;
            CellStyle leftAlign = fg.Styles.Add("leftAlign");
            leftAlign.TextAlign = TextAlignEnum.LeftCenter;
            CellStyle rightAlign = fg.Styles.Add("rightAlign");
            rightAlign.TextAlign = TextAlignEnum.RightCenter;

            // Without demography the grid keeps its size but gets no text, and the filter box
            // shows the reason.
            if (m_Project.Demog == null)
            {
                rtbFilterInfo.Text = PMxWarning.
                    StringLibrary.LookupValueFromKey("Demography needed for Overview");
                return;
            }

            fg[0, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Indicators");
            fg[0, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Value");
            fg[0, 2] = PMxWarning.StringLibrary.LookupValueFromKey("Rating");
            fg[0, 3] = PMxWarning.StringLibrary.LookupValueFromKey("Criteria");
    
            // 3. Write Rows
            int i = 1; // i tracks the row (not the indicators)
            // d walks the whole list while i advances only for shown entries, so grid row i holds
            // the i-th shown indicator, the same count qualityIndexOfRow uses.
            for (int d = 0; d < qualities.Qualities.Count; d++)
            {
                if (qualities.Qualities[d].Criteria.Show)
                {
                    // A header entry takes one bold gray row that holds just its name.
                    if (qualities.Qualities[d].Type == Overview.Quality.QualityType.Header)
                    {
                        fg[i, 0] = qualities.Qualities[d].Name;
                        fg.Rows[i].Style = HeaderStyle;
                        i++;
                    }
                    else
                    {
                        fg.SetCellStyle(i, 0, rightAlign);
                        fg.SetCellStyle(i, 1, style5);
                        fg.SetCellStyle(i, 2, style5);
                        fg.SetCellStyle(i, 3, leftAlign);
                        // A disabled indicator shows its criteria name and N/A, with no rating or
                        // criteria text.
                        if (!qualities.Qualities[d].Enabled)
                        {
                            fg[i, 0] = qualities.Qualities[d].Criteria.NameTxt;
                            fg[i++, 1] = "N/A";
                        }
                        else
                        {
                            fg[i, 0] = qualities.Qualities[d].Name;
                            fg[i, 1] = qualities.Qualities[d].ValueToString;
                            // An indicator without ratings shows only its name and value.
                            if (!qualities.Qualities[d].HasRatings)
                            {
                                i++;
                            }
                            else
                            {
                                // The rating picks the background of column 2, which then shows
                                // the rating points; column 3 shows the full criteria text.
                                switch (qualities.Qualities[d].Rating.Rating)
                                {
                                    case Overview.Rate.RatingType.Green:
                                        fg.SetCellStyle(i, 2, style1);
                                        break;
                                    case Overview.Rate.RatingType.Orange:
                                        fg.SetCellStyle(i, 2, style3);
                                        break;
                                    case Overview.Rate.RatingType.Red:
                                        fg.SetCellStyle(i, 2, style4);
                                        break;
                                    case Overview.Rate.RatingType.Yellow:
                                        fg.SetCellStyle(i, 2, style2);
                                        break;
                                    default:
                                        fg.SetCellStyle(i, 2, style5);
                                        fg[i, 2] = "N/A";
                                        break;
                                }
                                fg[i, 2] = qualities.Qualities[d].Rating.Points.ToString();
                                fg[i, 3] = qualities.Qualities[d].Criteria.ToLongString();
                                i++; 
                            }
                        }
                    }
                }
            }
            fg.AutoSizeCols();
            fg.Focus();
            // The whole row at selectIndex is selected again after the redraw, and the last
            // argument scrolls it into view.
            fg.Select(selectIndex, 0, selectIndex, fg.Cols.Count - 1, true);
        }

        /// <summary>
        /// Counts the entries whose criteria are set to show, giving the number of indicator rows;
        /// a null list counts as 0.
        /// </summary>
        private int nShow(List<Overview.Quality> dq)
        {
            int n = 0;
            if (dq == null) 
                return n;
            for (int i=0;i<dq.Count;i++)
            {
                if (dq[i].Criteria.Show)
                    n++;
            }
            return n;   
        }

        // The list index of the indicator shown in grid row row (the row's place among the shown
        // indicators, after the header row), or -1 where no shown indicator is in that row.
        private int qualityIndexOfRow(int row)
        {
            List<Overview.Quality> dq = m_Project.Overview.Qualities;
            // For example, with Show flags false, true, true, grid row 2 gives index 2: r reaches
            // 1 at d=1 and 2 at d=2. Row 0 never matches because r is at least 1 when compared.
            for (int d = 0, r = 0; d < dq.Count; d++)
                if (dq[d].Criteria.Show && ++r == row)
                    return d;
            return -1;
        }

        private void fgDataQuality_AfterSelChange_1(object sender, RangeEventArgs e)
        {
            // The selected grid row is mapped to its indicator among the shown ones.
            int p = qualityIndexOfRow(fgDataQuality.RowSel);
            // Row 0, or a row beyond the shown entries, leaves the detail panel as it was.
            if (p < 0) 
                return;
            
            Overview.Quality q = m_Project.Overview.Qualities[p];
            btnEditDQ.Enabled = true;

            // A disabled indicator fills the panel with a not-available text and cannot be edited.
            if (!q.Enabled)
            {
                txtDataQualityLower.Visible = false;
                chartDataQuality.Visible = false;
                txtDataQualityUpper.Visible = true;
                txtDataQualityUpper.Dock = DockStyle.Fill;
                txtDataQualityUpper.Text = PMxWarning.StringLibrary.LookupValueFromKey("Data not available");
                btnEditDQ.Enabled = false;
                return;

            }

            // Without ratings there is nothing to edit, but the details and chart are still shown.
            if (!q.HasRatings)
                btnEditDQ.Enabled = false;
            
            // A chart is drawn only when its first y series has points; otherwise the details text
            // fills the panel.
            if (q.HasChart && q.Chart.yData[0].Count > 0)
            {
                Overview.Quality.ChartProperties cp = q.Chart;
                txtDataQualityUpper.Visible = false;
                txtDataQualityLower.Visible = true;
                txtDataQualityLower.Text = q.Details;
                chartDataQuality.Dock = DockStyle.Fill;
                chartDataQuality.Visible = true;
                switch (cp.Type)
                {
                    case ChartType.PlotScatterLine:
                        PMxChart.DoPlotScatterLine(chartDataQuality, q.Name, cp.xAxisLabel, cp.yAxisLabel, cp.yAxisLegend,
                            PMxChart.ListMin(cp.yData), PMxChart.ListMax(cp.yData), cp.xData, cp.yData);
                        break;
                    case ChartType.Plot:
                         // The LastLx chart uses a fixed y range of 0 to 1; the others are scaled
                         // to the data's minimum and maximum.
                         if (q.Name == "LastLx")
                            PMxChart.DoPlot(chartDataQuality, q.Name, cp.xAxisLabel, cp.yAxisLabel, 0,1, cp.xData, cp.yData);
                        else
                           PMxChart.DoPlot(chartDataQuality, q.Name, cp.xAxisLabel, cp.yAxisLabel, PMxChart.ListMin(cp.yData),
                            PMxChart.ListMax(cp.yData), cp.xData, cp.yData, cp.yAxisLegend);
                        break;
                    case ChartType.PlotFreqHistogram:
                        // The limit is the largest y value divided by 20, plus 5 percent; for
                        // example, a maximum of 100 gives 100 / 20 * 1.05 = 5.25.
                        double maxFreq = PMxChart.ListMax(cp.yData) / 20.0 * 1.05;
                        PMxChart.DoPlotFreqHistogram(chartDataQuality, q.Name, cp.xAxisLabel, cp.yAxisLabel,
                            maxFreq, false, cp.yData[0]);
                        break;
                    case ChartType.BarTextLabels:
                        // Bar charts start the y axis at 0 and label x with text.
                        PMxChart.DoPlotBarTextLabels(chartDataQuality, q.Name, cp.xAxisLabel, cp.yAxisLabel,
                            0, PMxChart.ListMax(cp.yData), cp.xDataString, cp.yData[0]);
                        break;
                }
            }
            else
            {
                txtDataQualityLower.Visible = false;
                chartDataQuality.Visible = false;
                txtDataQualityUpper.Visible = true;
                txtDataQualityUpper.Dock = DockStyle.Fill;
                txtDataQualityUpper.Text = q.Details;
            }
        }

        private void btnExportDQ_Click_1(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            // The export takes whatever the grid currently shows.
            ExportTable(fgDataQuality);
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            int row = fgDataQuality.RowSel;
            // Row 1 is the top indicator row, so nothing can move above it; focus just returns to
            // the grid.
            if (row == 1)
            {
                fgDataQuality.Focus();
                return;
            } 
            // i and j are the list indices of the selected row and the shown row above it.
            // Swapping them moves the entry above the one shown before it; an out-of-range swap
            // is ignored.
            int i = qualityIndexOfRow(row), j = qualityIndexOfRow(row - 1);
            Overview.QualityCollection qualities = m_Project.Overview;
            try
            {
                Overview.Quality q = qualities.Qualities[i];
                qualities.Qualities[i] = qualities.Qualities[j];
                qualities.Qualities[j] = q;
            }
            catch
            {
                return;
            }
            // After the swap the moved entry sits one grid row higher.
            WriteQualitytoFlexGrid(fgDataQuality, row - 1);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            int row = fgDataQuality.RowSel;
            // The last grid row has no shown row below it.
            if (row == fgDataQuality.Rows.Count - 1)
            {
                fgDataQuality.Focus();
                return;      
            }
            // j is the list index of the next shown row, so hidden entries between the two are
            // skipped.
            int i = qualityIndexOfRow(row), j = qualityIndexOfRow(row + 1);
            Overview.QualityCollection qualities = m_Project.Overview;
            try
            {
                // This swaps the entry at i with the shown one below it. The moved entry lands at
                // grid row row+1.
                Overview.Quality q = qualities.Qualities[i];
                qualities.Qualities[i] = qualities.Qualities[j];
                qualities.Qualities[j] = q;
            }
            catch
            {
                return;
            }
            WriteQualitytoFlexGrid(fgDataQuality,row+1);
        }

        private void btnAddRemove_Click(object sender, EventArgs e)
        {
           if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            // The dialog receives the project's list object itself. The grid is redrawn after the
            // dialog closes, whatever its result, and keeps the current row selected.
            frmOverviewAddRemove addRemove = new frmOverviewAddRemove(m_Project.Overview.Qualities);
            addRemove.ShowDialog();
            writeQualitytoFlexGrid(fgDataQuality);
            addRemove.Close();
            addRemove.Dispose();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
           if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            // This maps the grid row to its indicator, in the same way as the selection handler.
            int i = qualityIndexOfRow(fgDataQuality.RowSel);
            // Indicators that are not editable, or have no ratings, are refused with a warning.
            if (!m_Project.Overview.Qualities[i].CanEdit || !m_Project.Overview.Qualities[i].HasRatings)
            {
                new PMxWarning("This Indicator can not be edited manually").DisplayMessage();
                return;

            }
            frmDataQualityEdit editdataquality = new frmDataQualityEdit(m_Project.Demog, m_Project.Overview, m_Project.Overview.Qualities[i]);
            editdataquality.ShowDialog();
            // The grid is redrawn only when the edit dialog reports changed data.
            if (editdataquality.UpdateData)
                writeQualitytoFlexGrid(fgDataQuality);
            editdataquality.Close();
            editdataquality.Dispose();            
        }




        private void btnImport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            OpenFileDialog importCriteriaAs = new OpenFileDialog();
            importCriteriaAs.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " " + 
                m_Project.StringLibrary.LookupValueFromKey("Settings");
            importCriteriaAs.Filter = m_Project.StringLibrary.LookupValueFromKey("BIN Files") + " (*.bin)|*.bin";
            if (importCriteriaAs.ShowDialog() == DialogResult.OK)
            {
                // After the import, UpdateAll recomputes every indicator before the redraw, so the
                // ratings follow the new criteria.
                m_Project.Overview.ImportCriteria(importCriteriaAs.FileName);
                m_Project.Overview.UpdateAll();
                writeQualitytoFlexGrid(fgDataQuality);              
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            frmSaveCriteriaAsDefault saveCriteriaAsDefault = new frmSaveCriteriaAsDefault();
            if (saveCriteriaAsDefault.ShowDialog() == DialogResult.OK)
            {
                // The dialog chooses between saving the criteria as the default and writing them
                // to a chosen .bin file.
                if (saveCriteriaAsDefault.IsSaveAsDefault)
                {
                    m_Project.Overview.ExportDefaultCriteria();
                    new PMxWarning("Exporting and Saving Default Criteria", "Done").DisplayMessage();
                }
                else
                {
                    SaveFileDialog exportCriteriaAs = new SaveFileDialog();
                    exportCriteriaAs.Filter = m_Project.StringLibrary.LookupValueFromKey("BIN Files") + " (*.bin)|*.bin";
                    if (exportCriteriaAs.ShowDialog() == DialogResult.OK)
                    {
                        m_Project.Overview.ExportCriteria(exportCriteriaAs.FileName);
                    }
                }
            }
            saveCriteriaAsDefault.Close();
        }

        /// <summary>
        /// Shows a dialog grid laid out as follows. Row 0 has region names from column 1 on. Each
        /// statistic gets one row, with one value column per region. After a blank row comes a
        /// titled block with region names across and down, holding the upper triangle of mean
        /// kinship.
        /// </summary>
        private void showRegionalComparisons()
        {
            frmFlexGrid frm = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey("Regional Comparisons"));
            Overview.CompareRegions compR = m_Project.Overview.RegionalInfo;
            int nSubPops = m_Project.Overview.RegionalInfo.SubPops.Count;
            C1FlexGrid fg = frm.FG;
            fg.Cols.Count = nSubPops + 1;
            fg.Rows.Count = compR.NStats + nSubPops + 4;

            int r = 0;
            int c = 0;
            fg[r, c++] = PMxWarning.StringLibrary.LookupValueFromKey("Property");
            // Each region's name goes into its own column, starting at column 1.
            for (int i = 0; i < nSubPops; i++)
            {
                fg.SetCellStyle(r, c, "Yellow");
                fg[0, c++] = compR.SubPops[i].Name;
            }
            r = 1;
            // Statistic labels come from region 0's list, so its order sets the rows for every
            // region's column.
            foreach (Overview.CompareRegions.Datum dum in compR.Data[0])
            {
                fg.SetCellStyle(r, 0, "Yellow");
                fg[r++, 0] = dum.Text;
            }

            c = 0;
            for (int i = 0; i < nSubPops; i++)
            {
                r = 1;
                c++;
                List<Overview.CompareRegions.Datum> data = compR.Data[i];
                for (int j = 0; j < data.Count; j++)
                    fg[r++, c] = data[j].Value;
            }
            // After the value loops r is one past the last statistic row, so this increment leaves
            // that row blank.
            r++; // add blank row;
            fg[r++, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Mean Kinship between regions");
            // Kinship values start one row below the row of names across, in the first row of
            // names down.
            int rowNameSP = r + 1;
            c = 1;
            for (int i = 0; i < nSubPops; i++)
            {
                fg[r, c++] = compR.SubPops[i].Name;
            }
            r++;
            c = 0;
            for (int i = 0; i < nSubPops; i++)
            {
                fg[r++, c] = compR.SubPops[i].Name;
            }
            r = rowNameSP;
            int start = 2;
            // Only pairs with i < j are written, with region i's row holding column j+1. With 5
            // statistics and 3 regions, MKb[0,1] lands at (9,2), MKb[0,2] at (9,3) and MKb[1,2] at
            // (10,3), each rounded to 4 decimals.
            for (int i = 0; i < nSubPops - 1; i++)
            {
                c = start;
                for (int j = i + 1; j < nSubPops; j++)
                {
                    fg[r, c++] = Math.Round(compR.MKb[i, j], 4);
                }
                r++;
                start++;
            }

            // These two steps color the names-across row and the names-down cells, at the rows the
            // layout above produced.
            r = compR.Data[0].Count + 3;
            c = 0;
            for (int i = 0; i < nSubPops + 1; i++)
                fg.SetCellStyle(r, c++, "Yellow");
            r = compR.Data[0].Count + 4;
            for (int i = 0; i < nSubPops; i++)
                fg.SetCellStyle(r++, 0, "Yellow");

            fg.AutoSizeCols();
            for (int j = 0; j < fg.Cols.Count; j++)
                fg.Cols[j].TextAlign = TextAlignEnum.CenterCenter;
            fg.Rows[0].TextAlignFixed = TextAlignEnum.CenterCenter;
            frm.ShowDialog();
        }

        private void btnViewRegionalComparisons_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            showRegionalComparisons();
        }

        private void btnResetFactoryCriteria_Click(object sender, EventArgs e)
        {
           if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            // Factory criteria replace the current ones and the indicators are updated before the
            // redraw.
            m_Project.Overview.CreateFactoryCriteriaAndUpdate();
            writeQualitytoFlexGrid(fgDataQuality);
        }
    }
}
