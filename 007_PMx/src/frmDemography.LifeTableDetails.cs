/*
 * Drives the life-table tabs of the demography form: resetting, importing and saving the male and
 * female model life tables, and showing who lies behind a clicked value in the actual life-table
 * grids. A click on an actual grid goes to getLTdetails, which maps the column to a detail kind,
 * turns the clicked row into a day range and walks the sex's frequency table to gather
 * contributing individuals. The gathered records go to one of the display methods, each of which
 * builds a modal grid with a header row, one row per record and a totals row. Risk details go
 * through the form-level whoRiskAC list, which getLTdetails clears and fills before
 * displayRiskDetails reads it. After a reset or import, the handlers refresh the summary stats and
 * tabs and mark stochastic results as outdated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Demography;
using PMxCoreData;
using System.Xml.Serialization;
using MathNet.Numerics.Statistics;

namespace PMx
{
    public partial class frmDemography : Form
    {
        /// <summary>
        /// The male counterpart of btnLTFemaleReset_Click.
        /// </summary>
        private void btnLTMaleReset_Click(System.Object sender, System.EventArgs e)
        {
            // In string-editing mode the click is offered to the string editor first, and a true
            // result from editPMxBtn ends the handler without resetting anything.
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            }
            // The model data is reset before any grid work, so the grid, smoothing count and stats
            // written below all reflect the restored table.
            m_Demog.ResetLifeTable(m_Demog.MaleModelLT.Gender);

            // Columns 1, 3 and 7 of every row, header included, get the light gray "shaded" style,
            // so the colouring from earlier edits is cleared.
            var nstyle = fgLTMaleModel.Styles.Add("shaded");
            nstyle.BackColor = Color.LightGray;
            for (int i = 0, loopTo = fgLTMaleModel.Rows.Count - 1; i <= loopTo; i++)
            {
                fgLTMaleModel.SetCellStyle(i, 1, nstyle);
                fgLTMaleModel.SetCellStyle(i, 3, nstyle);
                fgLTMaleModel.SetCellStyle(i, 7, nstyle);
            }
            // Emptying the change list and clearing the flag together make the table count as
            // unmodified again.
            m_Demog.MaleModelLT.Changes.Clear();
            IsMaleLTChanged = false;
            // The smoothing count shown on the button is read back from the reset table.
            btnLTMaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" + m_Demog.MaleModelLT.SmoothedNTimes + ")";
            WriteLifeTableToGrid(fgLTMaleModel, m_Demog.MaleModelLT);
            WriteMaleSummaryStatsToLabel(lblLTMaleStatsModel, m_Demog.MaleModelLT.SummaryStats, m_Demog.MaleModelLT.LTDuration);
            UpdateOverallStats();
            SetAllTabs();
            StochasticOutdated();
        }

        /// <summary>
        /// Resets the female model life table; the steps and their order match the male handler.
        /// </summary>
        private void btnLTFemaleReset_Click(System.Object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            }
            m_Demog.ResetLifeTable(m_Demog.FemaleModelLT.Gender);

            var nstyle = fgLTFemaleModel.Styles.Add("shaded");
            nstyle.BackColor = Color.LightGray;
            for (int i = 0, loopTo = fgLTFemaleModel.Rows.Count - 1; i <= loopTo; i++)
            {
                fgLTFemaleModel.SetCellStyle(i, 1, nstyle);
                fgLTFemaleModel.SetCellStyle(i, 3, nstyle);
                fgLTFemaleModel.SetCellStyle(i, 7, nstyle);
            }
            m_Demog.FemaleModelLT.Changes.Clear();
            IsFemaleLTChanged = false;
            btnLTFemaleSmooth.Text = m_Project.StringLibrary.LookupValueFromKey("Smooth") + " (" + m_Demog.FemaleModelLT.SmoothedNTimes + ")";
            WriteLifeTableToGrid(fgLTFemaleModel, m_Demog.FemaleModelLT);
            WriteFemaleSummaryStatsToLabel(lblLTFemaleStatsModel, m_Demog.FemaleModelLT.SummaryStats, m_Demog.FemaleModelLT.LTDuration);
            UpdateOverallStats();
            SetAllTabs();
            StochasticOutdated();
        }

        /// <summary>
        /// Gives one cell the light blue "changed" style; the style is registered on fgAgeDist's
        /// style collection but applied to the cell of the grid that is passed in.
        /// </summary>
        private void changeCellAppearance(C1.Win.C1FlexGrid.C1FlexGrid fg, int row, int col)
        {
            var nstyle = fgAgeDist.Styles.Add("changed");
            nstyle.BackColor = Color.LightBlue;
            fg.SetCellStyle(row, col, nstyle);
        }

        /// <summary>
        /// Unlike the button handlers, string-editing mode does not stop this handler, so the
        /// notice for the male model table is shown in either mode.
        /// </summary>
        private void lblMaleModelData_Click(System.Object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(this.Name, (Label)sender);
            }
            noticeForModifiedLifeTable(m_Demog.MaleModelLT);
        }

        private void lblFemaleModelData_Click(System.Object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                m_Project.editPMxLbl(this.Name, (Label)sender);
            }
            noticeForModifiedLifeTable(m_Demog.FemaleModelLT);
        }

        /// <summary>
        /// The sex comes from the clicked button's name, so one handler can import for either sex;
        /// a name containing "Male" selects male, and any other name selects female.
        /// </summary>
        private void btnLTMaleImport_Click(System.Object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            }
            // The wait cursor is set before the dialog opens and restored at the end whether or
            // not the user confirms.
            Cursor.Current = Cursors.WaitCursor;
            var dlgOpen = new OpenFileDialog();
            dlgOpen.Title = m_Project.StringLibrary.LookupValueFromKey("Import") + " " + m_Project.StringLibrary.LookupValueFromKey("Life Table");
            dlgOpen.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            SexCode sex;
            // Contains is case-sensitive, so "Female" does not match "Male" and a female button
            // goes to the else branch.
            if (((Button)sender).Name.ToString().Contains("Male"))
            {
                sex = SexCode.Male;
            }
            else
            {
                sex = SexCode.Female;
            }
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                // The tabs are refreshed and stochastic results marked outdated only after a file
                // was actually chosen and imported.
                Demog.ImportLifeTable(sex, dlgOpen.FileName);
                SetAllTabs();
                StochasticOutdated();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the chosen sex's model life table to a file; as with import, the sex is taken
        /// from the clicked button's name.
        /// </summary>
        private void btnLTMaleSave_Click(System.Object sender, System.EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;
            }
            var dlgSave = new SaveFileDialog();
            dlgSave.Title = PMxWarning.StringLibrary.LookupValueFromKey("Saving Life Table");
            dlgSave.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            SexCode sex;
            if (((Button)sender).Name.ToString().Contains("Male"))
            {
                sex = SexCode.Male;
            }
            else
            {
                sex = SexCode.Female;
            }

            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                if (sex==SexCode.Female)
                {
                    Demog.FemaleModelLT.WriteLTtoDataFile(dlgSave.FileName);
                }
                else
                {
                    Demog.MaleModelLT.WriteLTtoDataFile(dlgSave.FileName);
                };
            }
        }

        private void fgLTFemaleActual_Click(object sender, EventArgs e)
        {
            getLTdetails(sender, e, SexCode.Female);
        }

        private void fgLTMaleActual_Click(object sender, EventArgs e)
        {
            getLTdetails(sender, e, SexCode.Male);
        }

        /// <summary>
        /// Finds the frequency-table records behind the clicked cell of an actual life-table grid
        /// and shows them in a dialog; nothing happens when no frequency data has been built.
        /// </summary>
        private void getLTdetails(object sender, EventArgs e, SexCode sex)
        {
            if (m_Demog.FrequencyDataTable == null)
                return;
            int row, col;
            if (sex == SexCode.Male)
            {
                row = fgLTMaleActual.RowSel; col = fgLTMaleActual.ColSel;
            }
            else
            {
                row = fgLTFemaleActual.RowSel; col = fgLTFemaleActual.ColSel;
            }
            Demography.DemoEnums.LTDetails gridClicked;

            // Column map: 3 or 13 gives deaths (Qx), 7 or 12 gives births (Mx), 4 or 8 gives
            // animals at risk, and 14 gives births to unknown-age parents; any other column ends
            // the method.
            if (col == 3 | col == 13)
                gridClicked = Demography.DemoEnums.LTDetails.Qx;
            else if (col == 7 | col == 12)
                gridClicked = Demography.DemoEnums.LTDetails.Mx;
            else if (col == 4 | col == 8)
                gridClicked = Demography.DemoEnums.LTDetails.Risk;
            else if (col == 14)
                gridClicked = Demography.DemoEnums.LTDetails.BTUAP;
            else
                gridClicked = Demography.DemoEnums.LTDetails.None;

            if (gridClicked == Demography.DemoEnums.LTDetails.None)
                return;

            List<FrequencyType> sexFreq = new List<FrequencyType>();
            if (sex == SexCode.Male)
                sexFreq = m_Demog.FrequencyDataTable.MaleFrequencyTable;
            else
                sexFreq = m_Demog.FrequencyDataTable.FemaleFrequencyTable;

            List<FrequencyType.WhoContributed> whoX = new List<FrequencyType.WhoContributed>();
            // The clicked row becomes a day range [n, m); row 0 is the header, so row 3 with
            // 365-day age classes gives age class 2, n = 730 and m = 1095.
            int ageclassDays = (int)m_Demog.DemoAssumptions.GetUDACDurationUnitsDays();
            int ageclass = row - 1;
            int n = ageclass * ageclassDays;
            int m = n + ageclassDays;
            // The last entry's age is the oldest age recorded; even a column 14 click on a row
            // past that age shows the no-events message and goes no further.
            double maxAge = sexFreq[sexFreq.Count - 1].Age;
            if (n > maxAge && m > maxAge)
            {
                MessageBox.Show(PMxWarning.StringLibrary.LookupValueFromKey("No events occurred in this age class"));
                return;
            }
            // Capping m at the last recorded age lets the while loops below stop on an entry whose
            // Age is not below m instead of running past the end, given the scans treat the table
            // as sorted by ascending Age.
            if (m > maxAge)
                m = (int)maxAge;

            int i = 0;
            // Moves i to the first entry at or above the class start; the Qx and Mx cases start
            // from there.
            for (; i < sexFreq.Count; i++)
            {
                if (sexFreq[i].Age >= n)
                    break;
            }

            switch (gridClicked)
            {
                case Demography.DemoEnums.LTDetails.Qx:
                    {
                        // Deaths are gathered from every entry whose age falls in [n, m), so one
                        // individual can show up once per entry it appears in.
                        while (sexFreq[i].Age < m)
                        {
                            foreach (var fwho in sexFreq[i].WhoDied)
                            {
                                whoX.Add(fwho);
                            }
                            i++;
                        }
                        break;
                    }

                case Demography.DemoEnums.LTDetails.Mx:
                    {
                        while (sexFreq[i].Age < m)
                        {
                            foreach (var fwho in sexFreq[i].WhoReproduced)
                            {
                                // Only birth records that carry a parent are listed, because
                                // displayMxDetails reads the parent's ID, sex and birth date.
                                if (fwho.parent != null)
                                    whoX.Add(fwho);
                            }
                            i++;
                        }
                        break;
                    }

                case Demography.DemoEnums.LTDetails.Risk:
                    {
                        // whoRiskAC is shared form state and is emptied here so that
                        // displayRiskDetails shows only this age class.
                        whoRiskAC.Clear();
                        i = 0;
                        // Here the search stops at the first entry strictly above n and then steps
                        // back one, so the interval that contains n is counted too.
                        for (; i < sexFreq.Count; i++)
                        {
                            if (sexFreq[i].Age > n)
                                break;
                        }

                        i = i - 1;
                        while (sexFreq[i].Age < m)
                        {
                            // Each entry covers ages from its own Age up to the next entry's Age,
                            // clipped to [n, m) and scaled by the class length; with entries at
                            // 700, 800 and 1100 and n = 730, m = 1095, the fractions are 70/365
                            // and 295/365, which add up to 1.
                            var ageInpt = Math.Max(n, sexFreq[i].Age);
                            var ageOutpt = Math.Min(sexFreq[i + 1].Age, m);
                            double propOfyear = (ageOutpt - ageInpt) / (double)ageclassDays;
                            foreach (var fwho in sexFreq[i].WhoRisk)
                            {
                                // Records are merged by individual ID: the first sighting sets
                                // ageIn, and later ones add to the contribution and push ageOut
                                // forward.
                                int whoinARList = isWhoinWhoRiskAC(fwho);
                                if (whoinARList == -1)
                                {
                                    whoRiskforAgeClass newwho = new whoRiskforAgeClass();
                                    newwho.who = fwho.id;
                                    newwho.contribution = fwho.howmuch * propOfyear;
                                    newwho.ageIn = ageInpt;
                                    newwho.ageOut = ageOutpt;
                                    whoRiskAC.Add(newwho);
                                }
                                else
                                {
                                    whoRiskAC[whoinARList].contribution += fwho.howmuch * propOfyear;
                                    whoRiskAC[whoinARList].ageOut = ageOutpt;
                                }
                            }
                            i++;
                        }
                        break;
                    }
            }

            // Column 14 skips the switch and the frequency list entirely; displayBTUAP reads its
            // own data.
            if (gridClicked == Demography.DemoEnums.LTDetails.Qx)
                displayQxDetails(whoX, ageclass, "");
            else if (gridClicked == Demography.DemoEnums.LTDetails.Mx)
                displayMxDetails(whoX, ageclass, "");
            else if (gridClicked == Demography.DemoEnums.LTDetails.Risk)
                displayRiskDetails(ageclass, "");
            else if (gridClicked == Demography.DemoEnums.LTDetails.BTUAP)
                displayBTUAP(sex);
        }


        /// <summary>
        /// Lists births to unknown-age parents for the given sex; any sex value other than male or
        /// female uses the monosex count.
        /// </summary>
        private void displayBTUAP(SexCode sex)
        {
            double nRepro;
            if (sex == SexCode.Male)
                nRepro = m_Demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.sireNRepro;
            else if (sex == SexCode.Female)
                nRepro = m_Demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.damNRepro;
            else
                nRepro = m_Demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.monoNRepro;

            // A zero count ends the method without opening any dialog.
            if (nRepro == 0)
                return;
            frmFlexGrid frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey("Births to Unknown Age Parents N = ") + nRepro.ToString("0.0"));
            // One row per record plus the header row; there is no totals row here, because the
            // total is already in the title.
            frmWho.FG.Rows.Count = m_Demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.who.Count + 1;
            frmWho.FG.Cols.Count = 3;
            int j = 0; //header

            frmWho.FG[j, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Offspring");
            frmWho.FG[j, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Parent");
            // The post-increment on the last column moves j to the next row once each row is
            // filled.
            frmWho.FG[j++, 2] = PMxWarning.StringLibrary.LookupValueFromKey("Proportion");

            foreach (FrequencyDataTableType.whoUnknownStru who in m_Demog.FrequencyDataTable.GetBirthsToUnknownAgeParents.who)
            {
                frmWho.FG[j, 0] = who.id.ID;
                frmWho.FG[j, 1] = who.ParentID;
                frmWho.FG[j++, 2] = who.prop.ToString("0.00");
            }
            frmWho.FG.AutoSizeCols();
            frmWho.ShowDialog();
        }

        /// <summary>
        /// Linear search by ID string over whoRiskAC; returns the index of the first match, or -1
        /// if the individual has not been added yet.
        /// </summary>
        private int isWhoinWhoRiskAC(FrequencyType.WhoContributed who)
        {
            int foundid = -1;
            string whoID = who.id.ID;
            for (int i = 0; i < whoRiskAC.Count; i++)
            {
                if (whoRiskAC[i].who.ID == whoID)
                {
                    foundid = i;
                    break;
                }
            }
            return foundid;
        }

        /// <summary>
        /// Shows deaths for an age class, or for a stage when stageLabel is not empty; getLTdetails
        /// always passes an empty label, so its titles name the age class number.
        /// </summary>
        private void displayQxDetails(List<FrequencyType.WhoContributed> who, int ageclass, string stageLabel)
        {
            string baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("Individuals who have contributed to deaths in age class ");
            if (stageLabel != "")
                baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("Individuals who have contributed to deaths in ");
            frmFlexGrid frmWho;
            if (stageLabel != "")
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + stageLabel), m_Project);
            else
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + ageclass), m_Project);

            // With no fixed columns, the ID column is an ordinary cell column.
            frmWho.FG.Cols.Fixed = 0;
            // Two extra rows: row 0 holds the headers and the last row holds N and the summed
            // contribution.
            frmWho.FG.Rows.Count = who.Count + 2;
            frmWho.FG.Cols.Count = 8;
            int j = 0; //header
            frmWho.FG[j, 0] = PMxWarning.StringLibrary.LookupValueFromKey("ID");
            frmWho.FG[j, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
            frmWho.FG[j, 2] = PMxWarning.StringLibrary.LookupValueFromKey("Birth Date");
            frmWho.FG[j, 3] = PMxWarning.StringLibrary.LookupValueFromKey("Date Est");
            frmWho.FG[j, 4] = PMxWarning.StringLibrary.LookupValueFromKey("Death Date");
            frmWho.FG[j, 5] = PMxWarning.StringLibrary.LookupValueFromKey("Date Est");
            frmWho.FG[j, 6] = PMxWarning.StringLibrary.LookupValueFromKey("Age");
            frmWho.FG[j, 7] = PMxWarning.StringLibrary.LookupValueFromKey("Contribution");
            double howX = 0;
            int N = 0;
            foreach (FrequencyType.WhoContributed wwho in who)
            {
                j++;
                frmWho.FG[j, 0] = wwho.id.ID;
                frmWho.FG[j, 1] = wwho.id.Sex;
                frmWho.FG[j, 2] = wwho.id.BirthDate.ToShortDateString();
                frmWho.FG[j, 3] = wwho.id.DOBEst.DisplayAs;
                frmWho.FG[j, 4] = wwho.id.DeathDate.ToShortDateString();
                frmWho.FG[j, 5] = wwho.id.DODEst.DisplayAs;
                // Age at death in years is whole days divided by 365.25, so 3652 days shows as
                // 10.0.
                var x = (wwho.id.DeathDate - wwho.id.BirthDate);
                var ageDeath = x.Days / 365.25;
                frmWho.FG[j, 6] = ageDeath.ToString("0.0");

                frmWho.FG[j, 7] = wwho.howmuch.ToString("0.00");
                // The total is summed from the unrounded contributions, so it can differ from the
                // sum of the rounded values shown in the rows.
                howX += wwho.howmuch;
                N += 1;
            }
            j++;
            frmWho.FG[j, 0] = "N = " + N.ToString();
            frmWho.FG[j, 7] = howX.ToString("0.00");

            frmWho.FG.AutoSizeCols();
            frmWho.ShowDialog();
        }

        /// <summary>
        /// Lists births with each parent's age at the offspring's birth, for an age class or, when
        /// stageLabel is not empty, for a stage.
        /// </summary>
        private void displayMxDetails(List<FrequencyType.WhoContributed> who, int ageclass, string stageLabel)
        {
            string baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("Births in age class ");
            if (stageLabel != "")
                baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("Births in ");
            frmFlexGrid frmWho;
            if (stageLabel != "")
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + stageLabel), m_Project);
            else
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + ageclass), m_Project);

            frmWho.FG.Cols.Fixed = 0;
            frmWho.FG.Rows.Count = who.Count + 2;
            frmWho.FG.Cols.Count = 6;
            int j = 0; //header
            frmWho.FG[j, 0] = PMxWarning.StringLibrary.LookupValueFromKey("Parent");
            frmWho.FG[j, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
            frmWho.FG[j, 2] = PMxWarning.StringLibrary.LookupValueFromKey("Age");
            frmWho.FG[j, 3] = PMxWarning.StringLibrary.LookupValueFromKey("Prop");
            frmWho.FG[j, 4] = PMxWarning.StringLibrary.LookupValueFromKey("Offspring");
            frmWho.FG[j, 5] = PMxWarning.StringLibrary.LookupValueFromKey("Offspring Sex");
            double howX = 0;
            int N = 0;
            double age = 0;
            TimeSpan ageDiff;
            foreach (FrequencyType.WhoContributed wwho in who)
            {
                j++;
                frmWho.FG[j, 0] = wwho.parent.ID;
                frmWho.FG[j, 1] = wwho.parent.Sex.ToString();
                // Parent age is the gap between the two birth dates in whole days over 365.25;
                // records with no parent were dropped upstream, which keeps this line from
                // dereferencing null.
                ageDiff = wwho.id.BirthDate - wwho.parent.BirthDate;
                age = ageDiff.Days / 365.25;
                frmWho.FG[j, 2] = age.ToString("0.00");
                // Each row's proportion shows one decimal place, while the total in column 3 shows
                // two.
                frmWho.FG[j, 3] = wwho.howmuch.ToString("0.0");
                frmWho.FG[j, 4] = wwho.id.ID;
                frmWho.FG[j, 5] = wwho.id.Sex;
                howX = howX + wwho.howmuch;
                N += 1;
            }
            j++;
            frmWho.FG[j, 0] = "N = " + N.ToString();
            frmWho.FG[j, 3] = howX.ToString("0.00");

            frmWho.FG.AutoSizeCols();
            frmWho.ShowDialog();
        }

        /// <summary>
        /// Reads whoRiskAC and no argument, so getLTdetails must fill that list for the same age
        /// class before calling this.
        /// </summary>
        private void displayRiskDetails(int ageclass, string stageLabel)
        {
            string baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("At Risk in age class ");
            if (stageLabel != "")
                baseTitle = PMxWarning.StringLibrary.LookupValueFromKey("At Risk in ");
            frmFlexGrid frmWho;
            if (stageLabel != "")
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + stageLabel), m_Project);
            else
                frmWho = new frmFlexGrid(PMxWarning.StringLibrary.LookupValueFromKey(baseTitle + ageclass), m_Project);

            frmWho.AutoSize = true;
            // Leaves room for the header, the totals row and one further spare row.
            frmWho.FG.Rows.Count = whoRiskAC.Count + 3;
            frmWho.FG.Cols.Count = 5;
            int j = 0; //header
            frmWho.FG[j, 0] = PMxWarning.StringLibrary.LookupValueFromKey("ID");
            frmWho.FG[j, 1] = PMxWarning.StringLibrary.LookupValueFromKey("Sex");
            frmWho.FG[j, 2] = PMxWarning.StringLibrary.LookupValueFromKey("Age In");
            frmWho.FG[j, 3] = PMxWarning.StringLibrary.LookupValueFromKey("Age Out");
            frmWho.FG[j, 4] = PMxWarning.StringLibrary.LookupValueFromKey("Contribution");

            double howX = 0;
            int N = 0;
            foreach (whoRiskforAgeClass wwho in whoRiskAC)
            {
                j++;
                frmWho.FG[j, 0] = wwho.who.ID;
                frmWho.FG[j, 1] = wwho.who.Sex;
                frmWho.FG[j, 2] = wwho.YearsAgeIn.ToString("0.0");
                frmWho.FG[j, 3] = wwho.YearsAgeOut.ToString("0.0");
                // Each contribution is the individual's at-risk amount scaled by the share of the
                // age class it covers, merged over all of that individual's intervals.
                frmWho.FG[j, 4] = wwho.contribution.ToString("0.000");

                howX += wwho.contribution;
                N += 1;
            }
            j++;
            frmWho.FG[j, 0] = "N = " + N.ToString();
            frmWho.FG[j, 4] = howX.ToString("0.00");

            frmWho.FG.AutoSizeCols();
            frmWho.FG.AutoSizeRows();
            frmWho.ShowDialog();
        }

        /// <summary>
        /// Warns when the age-class settings would put reproduction into age class 0; stage-based
        /// projects are skipped, since age classes do not apply to them.
        /// </summary>
        private void checkAC0NoMx(DemographicAssumptions DemogAssume)
        {
            if (m_Demog.IsGenericStages || m_Demog.IsAgeBasedStages)
                return;
            // The duration comes straight from the settings controls rather than the saved
            // assumptions; if those controls give 365 days and the youngest recorded reproduction
            // is at 300 days, 365 > 300 and, with continuous birth flow, the warning is shown.
            if (DemogAssume.GetUDACDurationUnitsDays((AgeClassUnitType)cboAgeClassUnit.SelectedIndex, ConvertToInt(txtAgeClassDuration.Text))
                > Demog.MinAgeReproDays & DemogAssume.BirthFlowType == Demography.DemoEnums.BirthFlowType.Continuous)
            {
                PMxWarning warn = new PMxWarning();
                warn.Title = m_Project.StringLibrary.LookupValueFromKey("Age Classes are too short");
                warn.Message = m_Project.StringLibrary.LookupValueFromKey("Age Class 0 can not contain any reproduction.");
                warn.AddLineToMessage(m_Project.StringLibrary.LookupValueFromKey("This definition of age class length will include reproduction in Age Class 0"));
                warn.AddLineToMessage(m_Project.StringLibrary.LookupValueFromKey("This may bias (overestimate) population growth and other statistics"));
                // This line is added uncoded because it contains the actual number of days, which
                // the string library cannot hold as a fixed key.
                warn.AddLineToMessageUncoded(m_Project.StringLibrary.LookupValueFromKey("Youngest recorded age of reproduction is ") + Demog.MinAgeReproDays + m_Project.StringLibrary.LookupValueFromKey("days"));
                warn.AddLineToMessage(m_Project.StringLibrary.LookupValueFromKey("Go to Settings and set age class unit and duration accordingly"));
                warn.AddLineToMessage(m_Project.StringLibrary.LookupValueFromKey("Or change Life Table to Continuous"));
                warn.DisplayMessage();
            }
        }
    }
}
