/*
 * Loads census rows from a semicolon-separated file in the project working folder into the census
 * grid, then overwrites row 0 with localized column headers picked by census type. The header
 * blocks must list columns in the same order as the file, because each header is written by
 * position and not matched by name. The other handlers belong to the census tab's controls.
 * Buttons first let the string-editing mode claim the click. Radio buttons, the update button and
 * the year reset all end in checkYrStart, passing the current start-year text, and the export
 * button hands the filled grid to ExportTable.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using PMxCoreData;

using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using Demography;
using Genetics;


namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        #region EventHandlers
        /// <summary>
        /// Fills fgCensus in two steps. First it loads the whole file, fixed cells included, so row
        /// 0 briefly holds whatever header text the file carries. Then it replaces that row with
        /// lookup strings. If the load fails, the method shows a warning and throws, so no headers
        /// are written and the caller must catch the exception.
        /// </summary>
        private void WriteCensusToGrid()
        {

            // The path is built by plain concatenation with a backslash, so WorkingFolder is
            // expected without a trailing separator. The file name is fixed, so each load reads
            // the same file.
            string tmpImportFile = m_Project.WorkingFolder + "\\PMx Census.csv";
                // Keeps the grid's current separators so they can be put back once this load has
                // used its own.
                string tmpClipSeparators = fgCensus.ClipSeparators;
                // For C1FlexGrid text loads, the first character of ClipSeparators splits columns
                // and the second splits rows. A file line like "2001;12;0.98" therefore fills
                // three cells of one row.
                fgCensus.ClipSeparators = ";\r";
            try
            {
                // IncludeFixedCells puts the file's first row and column into the grid's fixed
                // cells rather than the scrollable area. That is why row 0 exists to be relabelled
                // below.
                fgCensus.LoadGrid(tmpImportFile, FileFormatEnum.TextCustom, FileFlags.IncludeFixedCells);
            }
            catch
            {
                // Every load exception ends up here, whether the file is missing, locked or
                // malformed, and the user sees one generic message.
                PMxWarning myErr = new PMxWarning("Census data cannot be loaded");
                myErr.DisplayMessage();
                // Throwing a new, message-less Exception stops the method before the restore and
                // header steps, and it drops the details of the original error.
                throw new Exception();
            }
                // Restores the saved separators after a successful load, so other clipboard or
                // text operations on fgCensus use their usual settings again.
                fgCensus.ClipSeparators = tmpClipSeparators;
            

            // Each census type gets its own header layout, and iCol is post-incremented from 0 so
            // every label lands one column to the right of the last. A census type that matches
            // none of the three blocks keeps the header text loaded from the file.
            if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_16)
            {
                // Running column index. Its final value equals the number of columns labelled,
                // which is 54 here without neonatal columns and 63 with them.
                int iCol = 0;

                // Every label comes from StringLibrary by key, so the visible text follows the
                // project's string table rather than the key itself.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Year");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("# Institutions");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Lambda from Census");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Lambda of Captive Born");

                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total N");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio (% Males)");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio (#M : #F)");
                //    Origin
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                // The origin section uses groups of four (total, males, females, unknown sex) for
                // wild born, captive born, origin unknown and stillborn. After the ten basic
                // columns at indices 0–9, these fill indices 10–25.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                // Stillborn is the fourth group of the origin section here, which pushes the
                // births group to start at index 26.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Stillborn");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Stillborn");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Stillborn");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Stillborn");

                //    BirthStatus
                
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                // The births and deaths groups occupy indices 26–33, each ordered total, male,
                // female, unknown sex.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                
                // When HasNeonateMort is true, nine extra columns are inserted: deaths, at risk
                // and mortality, each for total, male and female, with no unknown-sex column.
                // Every later header shifts right by nine, so Total Captured lands at index 34
                // without neonatal data and at 43 with it. The file must carry the same optional
                // columns.
                if (m_Demog.CensusData.HasNeonateMort)
                {
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("At Risk");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("At Risk");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("At Risk");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("Mortality");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male")  + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal")+ " " + m_Project.StringLibrary.LookupValueFromKey("Mortality");
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Mortality");
                }
                // The movement groups follow: captured, released, imported, exported and lost,
                // four columns each, adding 20 columns to close the layout.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Captured");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Captured");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Captured");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Captured");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Released");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Released");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Released");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Released");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Imported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Imported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") +" " + m_Project.StringLibrary.LookupValueFromKey("Imported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Imported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Exported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Exported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Exported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Exported");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
            }

            // The SPARKS_156 layout is much shorter, at 12 columns (indices 0–11). Its origin
            // columns are single counts per origin instead of sex breakdowns, and it has no
            // births, deaths or movement groups.
            if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.SPARKS_156)
            {
                int iCol = 0;

                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Year");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total N");
                // The lambda header here is a literal Greek letter and not a lookup, so it is the
                // same in every language setting.
                fgCensus[0, iCol++] = "λ";
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Lambda Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males:Females");
                // Wild born, captive born and origin unknown each take one column here, at indices
                // 9, 10 and 11.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
            }

            // The Moves layout follows SPARKS_16 but drops the institutions column, the stillborn
            // group and the captured/released/imported/exported groups. That gives 9 basic columns
            // (0–8), origin 9–20, births and deaths 21–28, then lost: 33 columns in all, or 42
            // with neonatal data.
            if (m_Demog.CensusData.CensusType == DemoEnums.CensusType.Moves)
            {
                int iCol = 0;

                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Year");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Lambda from Census");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Lambda of Captive Born");

                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total N");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio (% Males)");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio (#M : #F)");
                //    Origin
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Wild Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Males") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Females") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Origin Unknown");
                //    BirthStatus
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Births");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths");
                // The same nine optional neonatal columns as above. Here they shift the lost group
                // from indices 29–32 to 38–41.
                if (m_Demog.CensusData.HasNeonateMort)
                {
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total")   + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Deaths"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("At Risk"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("At Risk"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("At Risk"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Mortality"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Mortality"); ;
                    fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Neonatal") + " " + m_Project.StringLibrary.LookupValueFromKey("Mortality"); ;
                }
                // Lost is the only movement group in this layout, and it closes the header row.
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Total") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Male") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Female") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");
                fgCensus[0, iCol++] = m_Project.StringLibrary.LookupValueFromKey("Unknown Sex") + " " + m_Project.StringLibrary.LookupValueFromKey("Lost");

            }
            // Column widths are recalculated after relabelling, because the looked-up headers can
            // be wider or narrower than the text loaded from the file.
            fgCensus.AutoSizeCols();

        }

        /// <summary>
        /// Puts the plotting start year back to the first census year, re-runs checkYrStart with
        /// that value, then hides the reset button until something shows it again.
        /// </summary>
        private void btnCensusResetYearStart_Click(object sender, System.EventArgs e)
        {
            // In string-editing mode the click is passed to editPMxBtn first, and the handler
            // stops when that call returns true, so a click meant to edit the button's caption
            // does not also reset the year.
            if (m_Project.edittingPMxStrings)
            { if ((sender != null)) { if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; } } }

            // Reads the first entry of CensusData.Year, so census data with at least one year must
            // be loaded before this button is used. For example, if Year starts at 1985, the text
            // box is set to "1985".
            txtCensusYearStartPlot.Text = m_Demog.CensusData.Year[0].ToString();
            checkYrStart(txtCensusYearStartPlot.Text);
            // Hides the button once the start year matches the first census year again.
            btnCensusResetYearStart.Visible = false;
        }

       
        /// <summary>
        /// Switching the chart to totals re-runs checkYrStart with the text already in the box.
        /// WinForms raises CheckedChanged when a radio button is unchecked as well as when it is
        /// checked, so one switch can trigger more than one call.
        /// </summary>
        private void rbCensusTotal_CheckedChanged(object sender, System.EventArgs e)
        {
            checkYrStart(txtCensusYearStartPlot.Text);
        }
        /// <summary>
        /// Same call as the total option, for the by-sex choice. Each display option re-checks the
        /// same start-year text.
        /// </summary>
        private void rbCensusBySex_CheckedChanged(object sender, System.EventArgs e)
        {
            checkYrStart(txtCensusYearStartPlot.Text);
        }
        
        /// <summary>
        /// Same call, for the by-origin choice.
        /// </summary>
        private void rbByOrigin_CheckedChanged(object sender, System.EventArgs e)
        {
            checkYrStart(txtCensusYearStartPlot.Text);
        }
        /// <summary>
        /// Also lets string-editing mode take the click first, then exports fgCensus as it stands.
        /// The export therefore carries the localized headers written in WriteCensusToGrid, not the
        /// file's own header row.
        /// </summary>
        private void btnExportCensusGrid_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            { if ((sender != null)) { if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; } } }

            ExportTable(fgCensus);
        }
        /// <summary>
        /// The histogram option re-checks the start year the same way as the other display choices.
        /// </summary>
        private void rbCensusHistogram_CheckedChanged(object sender, System.EventArgs e)
        {
            checkYrStart(txtCensusYearStartPlot.Text);
        }

        /// <summary>
        /// Re-runs checkYrStart with whatever the user has typed, after the same string-editing
        /// guard used by the other buttons.
        /// </summary>
        private void btnCensusChartUpdate_Click(object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            { if ((sender != null)) { if (m_Project.editPMxBtn(this.Name, (System.Windows.Forms.Button)sender)) { return; } } }

            checkYrStart(txtCensusYearStartPlot.Text);
        }

        #endregion
    }
}
