/*
 * Lets the user edit individuals directly in the grid tables and change the genetics and
 * MateRx/MSI settings, then pushes those changes into the project and the main form when OK is
 * pressed or the form closes. Tables_BeforeEdit decides per column whether a cell may be edited,
 * Tables_CellButtonClick opens the list, move or color dialogs for bracketed and Flag cells, and
 * Tables_AfterEdit writes the typed value into the Individual kept in each row's last column and
 * raises the project's data-changed flags. The settings handlers set GAsettingsChanged and
 * MateRxChanged and enable OK, and btnOK_Click applies them to the population.
 * frmGenetics_FormClosing reads these flags to decide which prompts to show. When btnOK_Click
 * finds a new inheritance mode it sets InheritModeChanged and closes the form, so the closing
 * handler skips every other prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PMxCoreData;
using Genetics;
using C1.Win.C1FlexGrid;
using MateRxApp;

namespace PMx
{
    public partial class frmGenetics : Form
    {
        /// <summary>
        /// Runs the close-time follow-up. An inheritance-mode mismatch is handled first and returns
        /// early, so culls, pairs and data prompts are skipped in that case. Cancel in any of these
        /// YesNoCancel prompts is treated like No and does not stop the form from closing.
        /// </summary>
        private void frmGenetics_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set by btnOK_Click just before it closes the form after applying a new inheritance
            // mode. The flag is cleared here so the next close goes through the full path.
            if (InheritModeChanged)
            {
                InheritModeChanged = false;
                return;
            }
            // The project still holds a mode that differs from the population's. Yes applies it
            // through btnOK_Click, and any other answer copies the population's mode back into the
            // project.
            if (m_Project.GenInheritMode != (int)m_Pop.inheritMode)
            {
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to apply the change to the Inheritance mode?"), m_Project.StringLibrary.LookupValueFromKey("Update Settings"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes) btnOK_Click(sender, null);
                else m_Project.GenInheritMode = (int)m_Pop.inheritMode;
                return;
            }
            // Copies the population's cull and pair lists into the project lists element by
            // element, so the project reflects the choices made in this form.
            m_Project.Culls.Clear();
            for (int i = 0; i < m_Pop.IndividualListCulls.Count; i++) m_Project.Culls.Add(m_Pop.IndividualListCulls[i]);
            m_Project.Pairs.Clear();
            for (int i = 0; i < m_Pop.PairList.Count; i++) m_Project.Pairs.Add(m_Pop.PairList[i]);
            // Settings were changed but OK was not pressed. Declining clears both change flags so
            // the edits are dropped.
            if (GAsettingsChanged)
            {
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to apply your new Genetics Settings?"), m_Project.StringLibrary.LookupValueFromKey("Update Settings"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes) btnOK_Click(sender, null);
                else { GAsettingsChanged = false; MateRxChanged = false; }
            }
            // Yes reads the pending files through btnAddFiles_Click. Any other answer clears the
            // flag.
            if (FileToRead)
            {
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to read the new files in Genetics Settings?"), m_Project.StringLibrary.LookupValueFromKey("Update Settings"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes) btnAddFiles_Click(null, null);
                else FileToRead = false;
            }
            // Each data-changed flag is cleared before the prompt, so answering No drops the
            // pending update rather than asking again later. These flags are set by
            // Tables_AfterEdit according to which column was edited.
            if (m_Project.IndGDataChanged)
            {
                m_Project.IndGDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Genetics to include your data changes?"), m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    // Rebuilds individual genetic data and marks the genetics, goals and
                    // recommendations views for refresh before the selection table is redrawn.
                    updateIndivGData();
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true;
                    m_frmMain.UpdateSelectionTable();
                }
            }
            // Kinship-related edits (PedigreeKnown, SireProb, DamProb) are applied through
            // updateKinships, followed by a confirmation message.
            if (m_Project.KinDataChanged)
            {
                m_Project.KinDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Genetics to include your data changes?"), m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    updateKinships();
                    MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Genetics updated with new data."));
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true;
                    m_frmMain.UpdateSelectionTable();
                }
            }
            // Demographic edits need no recalculation here; they only mark the demography, goals
            // and recommendations views for refresh.
            if (m_Project.IndDDataChanged)
            {
                m_Project.IndDDataChanged = false;
                if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Would you like to update Demography to include your data changes?"), m_Project.StringLibrary.LookupValueFromKey("Update Data"), MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                {
                    m_frmMain.ForceUpdate_Demog = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true;
                    m_frmMain.UpdateSelectionTable();
                }
            }
            // Every close that gets this far rebuilds the recommendation list and runs the forced
            // updates queued above, with the wait cursor shown meanwhile.
            Cursor.Current = Cursors.WaitCursor;
            m_frmMain.getRecList();
            m_frmMain.ForceUpdates();

            // When culls are set to apply to demography, the demography overview is rebuilt from
            // the current genetic population so it reflects the culls just copied.
            if (m_Project.ApplyCullsToDemog)
            {
                m_Project.Demog.Overview = new Demography.DemogOverviewType(m_Project.Demog, m_Project.GenPopulation);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Decides whether the cell about to be edited may change, using the column's variable name
        /// (resolved from the header by findIndVar). It also sets the tooltip and the cell's combo
        /// list before editing starts.
        /// </summary>
        private void Tables_BeforeEdit(object sender, RowColEventArgs e)
        {

            // Skips the check while the tables are being refilled, so programmatic changes are not
            // blocked.
            if (isReloading)
                return;

            // Row 0 holds the column headers, which are never checked here.
            if (e.Row == 0)
            {
                return;
            }

            if (eCol == e.Col && eRow == e.Row) // stop the editing twice
            {
                return;
            }
            // Remembers the cell so the guard above can return when the same cell raises
            // BeforeEdit again; in that case Cancel is left at its default and the edit goes
            // ahead.
            eCol = e.Col;
            eRow = e.Row;

            C1FlexGrid Tbl = (C1FlexGrid)sender;

            bool okToEdit = false;

            // Clears any ellipsis button left over from the previous cell before this one is
            // classified.
            Tbl.ComboList = "";
            toolTip1.SetToolTip(Tbl, (string)Tbl.GetUserData(0, eCol));

            string tableVar = (Tbl[0, eCol]).ToString();
            tableVar = m_Project.findIndVar(tableVar);

            // A value wrapped in brackets is a list. Lists, and every Flag cell, get an ellipsis
            // button that raises Tables_CellButtonClick. Only the probability, move and Flag lists
            // may be opened for editing.
            if ((Tbl[eRow, eCol] != null && Tbl[eRow, eCol].ToString().StartsWith("[") &&
                Tbl[eRow, eCol].ToString().EndsWith("]")) ||
                tableVar == "Flag")
            {
                Tbl.ComboList = "...";
                if (tableVar == "SireProb" || tableVar == "DamProb" || tableVar == "Flag" || tableVar == "GenMoves" || tableVar == "DemMoves")
                {
                    okToEdit = true;
                }
                else
                {
                    toolTip1.SetToolTip(Tbl, m_Project.StringLibrary.LookupValueFromKey("This variable cannot be edited"));
                }
            }
            else if (tableVar == "Notes" ||
                     tableVar == "OtherID" ||
                     tableVar == "LocalID" ||
                     tableVar == "Location" ||
                     tableVar == "SocialGroup" ||
                     tableVar == "Associations" ||
                     tableVar == "Region" ||
                     tableVar == "ReproGoals")
            {
                okToEdit = true;
            }
            else if (tableVar == "AsstRepro" ||
                     tableVar == "SireAR" ||
                     tableVar == "DamAR" ||
                     tableVar == "Country" ||
                     tableVar == "Vx" ||
                     tableVar == "HouseName" ||
                     tableVar.StartsWith("UDF"))
            {
                okToEdit = true;
            }
            else if (tableVar == "Alive" ||
                     tableVar == "Gone" ||
                     tableVar == "DemGone" ||
                     tableVar == "GenManaged" ||
                     tableVar == "DemManaged" ||
                     tableVar == "DeathDate" ||
                     tableVar == "DeathDateEst" ||
                     tableVar == "BirthDate" ||
                     tableVar == "BirthDateEst" ||
                     tableVar == "GoneDate")
            {
                okToEdit = true;
            }
            else if (tableVar == "PedigreeKnown" ||
                     tableVar == "SireProb" ||
                     tableVar == "DamProb" ||
                     tableVar == "GenMoves" ||
                     tableVar == "DemMoves" ||
                     tableVar == "DemSelected")
            {
                okToEdit = true;
            }

            else if (tableVar == "Sex")
            {
                // Coded fields show the tooltip built by setVarToolTips listing the accepted
                // values; that method must have run first or the tooltip is empty.
                toolTip1.SetToolTip(Tbl, tooltipSex);
                okToEdit = true;
            }
            else if (tableVar == "BirthType")
            {
                toolTip1.SetToolTip(Tbl, tooltipBirthType);
                okToEdit = true;
            }
            else if (tableVar == "ReproStatus")
            {
                toolTip1.SetToolTip(Tbl, tooltipReproStatus);
                okToEdit = true;
            }
            else
            {
                toolTip1.SetToolTip(Tbl, m_Project.StringLibrary.LookupValueFromKey("This variable cannot be edited"));
            }
            // Any column not matched above is cancelled, so unknown variables are read-only by
            // default.
            e.Cancel = !okToEdit;

           
        }

        /// <summary>
        /// Builds the localized "possible values" tooltips for the Sex, BirthType and ReproStatus
        /// columns, which Tables_BeforeEdit shows while those cells are edited. Each tooltip joins
        /// localized value names with "; ", ending with Unknown.
        /// </summary>
        private void setVarToolTips()
        {
            string tt = m_Project.StringLibrary.LookupValueFromKey("Possible values are:") + " ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Male") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Female") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Hermaphrodite") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Asexual") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Abnormal") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Unknown");
            tooltipSex = tt;

            tt = m_Project.StringLibrary.LookupValueFromKey("Possible values are:") + " ";
            tt += m_Project.StringLibrary.LookupValueFromKey("WildBorn") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("CaptiveBorn") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("ConceivedWild") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Other") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Unknown");
            tooltipBirthType = tt;

            tt = m_Project.StringLibrary.LookupValueFromKey("Possible values are:") + " ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Fertile") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Sterile") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Contracepted") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("PostReproductive") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Other") + "; ";
            tt += m_Project.StringLibrary.LookupValueFromKey("Unknown");
            tooltipReproStatus = tt;

        }

        /// <summary>
        /// Colors one cell by giving it a style filled with the color. The cell's text is the
        /// color's ARGB integer, for example "-65536" for opaque red.
        /// </summary>
        private void TableDisplayColor(C1FlexGrid fg, int row, int col, Color c)
        {
            int i = TableCellStyleIndex(fg, c);
            fg.SetCellStyle(row, col, fg.Styles[i]);
            fg[row, col] = c.ToArgb().ToString();
        }

        /// <summary>
        /// Returns the index of a grid style named "add." plus the color's ARGB value, creating it
        /// from the Normal style when it is missing. Back and fore colors are equal, so the stored
        /// ARGB text cannot be read. Repeated colors reuse one style, so the style count grows only
        /// with the number of distinct colors.
        /// </summary>
        private int TableCellStyleIndex(C1FlexGrid fg, Color c)
        {
            // For opaque red the key is "add.-65536". A second red cell finds it here and does not
            // add another style.
            if (fg.Styles.Contains("add." + c.ToArgb().ToString()))
            {
                return fg.Styles.IndexOf(fg.Styles["add." + c.ToArgb().ToString()]);
            }
            else
            {
                fg.Styles.Add("add." + c.ToArgb().ToString(), fg.Styles["Normal"]);
                fg.Styles[fg.Styles.Count - 1].BackColor = c;
                fg.Styles[fg.Styles.Count - 1].ForeColor = c;
                return fg.Styles.Count - 1;
            }
        }

        /// <summary>
        /// Handles the ellipsis button that Tables_BeforeEdit enables. Flag cells get a color
        /// picker, move columns open the move editor, and other bracketed lists open a list viewer
        /// whose result is written back only for SireProb and DamProb.
        /// </summary>
        private void Tables_CellButtonClick(object sender, RowColEventArgs e)
        {
            C1FlexGrid Tbl = (C1FlexGrid)sender;

            // The Flag column is matched on its localized header text here, not through findIndVar
            // as the other columns are.
            if ((Tbl[0, e.Col]).ToString() == m_Project.StringLibrary.LookupValueFromKey("Flag"))
            {
                ColorDialog cd = new ColorDialog();
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    // The chosen color is applied to every selected row from r1 to r2, not only
                    // the clicked one. Each row's Individual is read from the last column, and its
                    // Flag is updated along with the cell.
                    int r = Tbl.Selection.r1;
                    while (r <= Tbl.Selection.r2)
                    {
                        ((Individual)Tbl[r, Tbl.Cols.Count - 1]).Flag=cd.Color;
                        int i = TableCellStyleIndex(Tbl, cd.Color);
                        Tbl.SetCellStyle(r, e.Col, Tbl.Styles[i]);
                        Tbl[r, e.Col] = cd.Color.ToArgb().ToString();
                        r++;
                    }
                }
            }
            else
            {
                // The grid's last column holds the row's Individual object, which all edits here
                // and in Tables_AfterEdit write to.
                Individual ind = (Individual)Tbl[e.Row, Tbl.Cols.Count - 1];
                string tableVar = (Tbl[0, e.Col]).ToString();
                tableVar = m_Project.findIndVar(tableVar);

                if (tableVar == "DemMoves")
                {
                    // The second argument to fillIndMoves selects demographic moves (false) or
                    // genetic moves (true).
                    frmMoves frm = new frmMoves(m_Project);
                    frm.fillIndMoves(ind, false);
                    frm.ShowDialog();
                }
                else if (tableVar == "GenMoves")
                {
                    frmMoves frm = new frmMoves(m_Project);
                    frm.fillIndMoves(ind, true);
                    frm.ShowDialog();
                }
                else
                {
                    // Strips the surrounding brackets and splits on '|'. For "[A|B]" the dialog
                    // receives the items "A" and "B", and it opens just above and left of the
                    // cursor.
                    frmListDisplay frm = new frmListDisplay(Tbl[e.Row, e.Col].ToString().Substring(1, Tbl[e.Row, e.Col].ToString().Length - 2).Split(new Char[] { '|' }), 
                    Tbl[0, e.Col].ToString(), m_Project);
                    frm.Left = Cursor.Position.X - 4;
                    frm.Top = Cursor.Position.Y - 4;
                    frm.ShowDialog();

                    // Both the cell and the Individual take the dialog's displayString.
                    // KinDataChanged is set so the close-time prompt offers to update kinships.
                    if (tableVar == "SireProb")
                    {
                        Tbl[e.Row, e.Col] = frm.displayString;
                        ind._SetSireProb(frm.displayString);
                        m_Project.KinDataChanged = true;
                    }
                    if (tableVar == "DamProb")
                    {
                        Tbl[e.Row, e.Col] = frm.displayString;
                        ind._SetDamProb(frm.displayString);
                        m_Project.KinDataChanged = true;
                    }
                }
            }

        }

        /// <summary>
        /// Writes an edited cell back to its row's Individual after the edit ends. Setters parse
        /// the trimmed text, and coded or date fields then overwrite the cell with the Individual's
        /// own getter output, so the grid shows the value actually stored. The flags raised here
        /// decide which update prompts appear at close.
        /// </summary>
        private void Tables_AfterEdit(object sender, RowColEventArgs e)
        {
            C1FlexGrid Tbl = (C1FlexGrid)sender;
            Individual ind = (Individual)Tbl[e.Row, Tbl.Cols.Count - 1];

            string v = Tbl[e.Row, e.Col].ToString().Trim();
            string tableVar = (Tbl[0, e.Col]).ToString();
            tableVar = m_Project.findIndVar(tableVar);

            // Text and location-style fields are stored without raising any data-changed flag, so
            // editing them triggers no update prompt at close.
            if (tableVar == "Notes")
            {
                ind.Notes = v;
            }
            else if (tableVar == "LocalID")
            {
                ind.PID = v;
            }
            else if (tableVar == "OtherID")
            {
                ind.OtherID = v;
            }
            else if (tableVar == "Location")
            {
                ind._SetLocation(v);
            }
            else if (tableVar == "SocialGroup")
            {
                ind.SocialGroup = v;
            }
            else if (tableVar == "HouseName")
            {
                ind.HouseName = v;
            }
            else if (tableVar == "Country")
            {
                ind.Country = v;
            }
            else if (tableVar == "Region")
            {
                ind.Region = v;
            }
            else if (tableVar == "AsstRepro")
            {
                ind._SetAsstRepro(v);
            }
            else if (tableVar == "Associations")
            {
                ind._SetAssociations(v);
            }
            else if (tableVar == "SireAR")
            {
                ind._SetSireAR(v);
            }
            else if (tableVar == "DamAR")
            {
                ind._SetDamAR(v);
            }
            else if (tableVar == "ReproGoals")
            {
                ind._SetReproGoals(v);
            }
            // changeable fields in Individual Data Summary
            else if (tableVar == "Sex")
            {
                // Sex affects both analyses, so both the genetic and the demographic data flags
                // are set.
                ind._SetSex(v);
                Tbl[e.Row, e.Col] = ind._GetSex();
                m_Project.IndGDataChanged = true;
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "ReproStatus")
            {
                ind._SetReproStatus(v);
                Tbl[e.Row, e.Col] = ind._GetReproStatus();
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "BirthType")
            {
                ind._SetBirthType(v);
                Tbl[e.Row, e.Col] = ind._GetBirthType();
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "BirthDate")
            {
                // Date edits recompute age against the population's analysis date, so the age
                // column matches the new birth or death date.
                ind._SetBirthDate(v);
                Tbl[e.Row, e.Col] = ind._GetBirthDate();
                ind.SetAge(m_Pop.AnalysisDate);
                m_Project.IndDDataChanged = true;
                m_Project.IndGDataChanged = true;
            }
            else if (tableVar == "BirthDateEst")
            {
                ind._SetDOBEstDate(v);
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "DeathDate")
            {
                ind._SetDeathDate(v);
                Tbl[e.Row, e.Col] = ind._GetDeathDate();
                ind.SetAge(m_Pop.AnalysisDate);
                m_Project.IndDDataChanged = true;
                m_Project.IndGDataChanged = true;
            }
            else if (tableVar == "DeathDateEst")
            {
                ind._SetDODEstDate(v);
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "Alive")
            {
                // SetAlive takes the analysis date as well as the text, and age is recomputed
                // afterwards.
                ind.SetAlive(v, m_Pop.AnalysisDate);
                Tbl[e.Row, e.Col] = ind._GetAlive();
                ind.SetAge(m_Pop.AnalysisDate);
                m_Project.IndGDataChanged = true;
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "Gone")
            {
                ind._SetGone(v);
                Tbl[e.Row, e.Col] = ind._GetGone();
                // A Year of 1 is DateTime's default value, meaning no gone date was set. Marking
                // the individual gone then fills in the analysis date.
                if (ind.Gone && ind.GoneDate.Year == 1)
                    ind.GoneDate = m_Pop.AnalysisDate;
                m_Project.IndGDataChanged = true;
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "GenManaged")
            {
                ind._SetGenManaged(v);
                Tbl[e.Row, e.Col] = ind._GetGenManaged();
                // Taking an individual out of genetic management likewise stamps the analysis date
                // as its gone date when none is set.
                if (!ind.GenManaged && ind.GoneDate.Year == 1) ind.GoneDate = m_Pop.AnalysisDate;
                m_Project.IndGDataChanged = true;
            }
            else if (tableVar == "GoneDate")
            {
                ind._SetGoneDate(v);
                Tbl[e.Row, e.Col] = ind._GetGoneDate();
                // Derives genetic management from the new date. A gone date on or before the
                // analysis date clears GenManaged; a date one day after it sets GenManaged true.
                // The two conditions cover every date, so one branch always runs.
                if (ind.GoneDate.Date <= m_Pop.AnalysisDate.Date)
                    ind.GenManaged = false;
                else if (ind.GoneDate.Date > m_Pop.AnalysisDate.Date)
                    ind.GenManaged = true;
                m_Project.IndDDataChanged = true;
                m_Project.IndGDataChanged = true;
            }
            else if (tableVar == "DemGone")
            {
                ind._SetDemGone(v);
                Tbl[e.Row, e.Col] = ind._GetDemGone();
                m_Project.IndDDataChanged = true;
                // Keeps IndividualListDemActive in step with DemManaged after the change. The
                // IndexOf checks stop duplicate adds and removal of absent entries.
                if (ind.DemManaged && m_Pop.IndividualListDemActive.IndexOf(ind) < 0) m_Pop.IndividualListDemActive.Add(ind);
                if (!ind.DemManaged && m_Pop.IndividualListDemActive.IndexOf(ind) >= 0) m_Pop.IndividualListDemActive.Remove(ind);
            }
            else if (tableVar == "DemManaged")
            {
                ind._SetDemManaged(v);
                Tbl[e.Row, e.Col] = ind._GetDemManaged();
                m_Project.IndDDataChanged = true;
                if (ind.DemManaged && m_Pop.IndividualListDemActive.IndexOf(ind) < 0) m_Pop.IndividualListDemActive.Add(ind);
                if (!ind.DemManaged && m_Pop.IndividualListDemActive.IndexOf(ind) >= 0) m_Pop.IndividualListDemActive.Remove(ind);
            }
            else if (tableVar == "DemSelected")
            {
                ind._SetDemSelected(v);
                Tbl[e.Row, e.Col] = ind._GetDemSelected();
                m_Project.IndDDataChanged = true;
                // Same membership sync for IndividualListDemSelected, driven by DemSelected.
                if (ind.DemSelected && m_Pop.IndividualListDemSelected.IndexOf(ind) < 0) m_Pop.IndividualListDemSelected.Add(ind);
                if (!ind.DemSelected && m_Pop.IndividualListDemSelected.IndexOf(ind) >= 0) m_Pop.IndividualListDemSelected.Remove(ind);
            }
            else if (tableVar == "Vx")
            {
                ind._SetVx(v);
                m_Project.IndGDataChanged = true;
                m_Project.IndDDataChanged = true;
            }
            else if (tableVar == "PedigreeKnown")
            {
                // Pedigree and parent-probability edits set only KinDataChanged, which leads to
                // updateKinships at close.
                ind._SetPedKnown(v);
                m_Project.KinDataChanged = true;
            }
            else if (tableVar == "SireProb")
            {
                ind._SetSireProb(v);
                m_Project.KinDataChanged = true;
            }
            else if (tableVar == "DamProb")
            {
                ind._SetDamProb(v);
                m_Project.KinDataChanged = true;
            }
            else if (tableVar == "UDFs")
            {
                ind._SetUDFs(v);
            }
            else
            {
                // Numbered user-defined columns map to zero-based slots, so "UDF1" writes
                // ind.UDF[0]. A match returns at once, so the reflection step below is not
                // reached.
                for (int i = 0; i < m_Pop.UDFvars.Count; i++)
                {
                    if (tableVar == "UDF" + (i + 1).ToString())
                    {
                        ind.UDF[i] = v;
                        return;
                    }
                }
                // Any other column is read back through a public "_Get" method of the same name on
                // Individual, so the cell reverts to the stored value. If no such method exists
                // the typed text stays in the cell.
                System.Reflection.MethodInfo method = typeof(Individual).GetMethod("_Get" + tableVar);
                if (method == null) return;
                Tbl[e.Row, e.Col] = method.Invoke(ind, null).ToString();
            }
        }

        /// <summary>
        /// In string-editing mode editPMxBtn may take the click for editing the button's text, and
        /// then no dialog opens. Calls with a null sender skip that check. Otherwise the weights
        /// dialog edits m_MateRx, and the settings are marked changed for btnOK_Click.
        /// </summary>
        private void btnMSIEditWeights_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                if (sender != null)
                {
                    bool edit = m_Project.editPMxBtn(this.Name, (Button)sender);
                    if (edit) return;
                }
            }
            frmMSIEditWeights frm = new frmMSIEditWeights(m_MateRx);
            m_Project.StringLibrary.SetStringsForForm(frm);
            frm.ShowDialog();
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnOK.Enabled = true;
        }

        /// <summary>
        /// Same string-editing check, then opens the dialog for how unknowns affect MSI on the
        /// current MateRx, marking the settings changed.
        /// </summary>
        private void btnMSIEditHowUnksAffectMSI_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                if (sender != null)
                {
                    bool edit = m_Project.editPMxBtn(this.Name, (Button)sender);
                    if (edit) return;
                }
            }
            frmMSIEditUnknownsAffectMSI frm = new frmMSIEditUnknownsAffectMSI(m_MateRx);
            m_Project.StringLibrary.SetStringsForForm(frm);
            frm.ShowDialog();
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnOK.Enabled = true;
        }

        private void btnMSIGoEditBin_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings)
            {
                if (sender != null)
                {
                    bool edit = m_Project.editPMxBtn(this.Name, (Button)sender);
                    if (edit) return;
                }
            }
            // The combo's index is cast straight to EditBinType, so the combo items must stay in
            // the enum's order.
            MateRxEnums.EditBinType eBin = (MateRxEnums.EditBinType)cboMSIEditBins.SelectedIndex;
            if (eBin == MateRxEnums.EditBinType.Unknowns)
            {
                frmMSIEditUnknownsAffectMSI frm = new frmMSIEditUnknownsAffectMSI(m_MateRx);
                m_Project.StringLibrary.SetStringsForForm(frm);
                frm.ShowDialog();
            }
            else
            {
                // After a bin is edited, m_MateRx is rebuilt from the population and current
                // assumptions, passing false. This button sets GAsettingsChanged but not
                // MateRxChanged.
                frmMSIEditBin frm = new frmMSIEditBin(m_MateRx, eBin);
                m_Project.StringLibrary.SetStringsForForm(frm);
                frm.ShowDialog();
                m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions, false);
            }
            GAsettingsChanged = true;
            btnOK.Enabled = true;
        }

        /// <summary>
        /// Calls SetTabSettings and clears both change flags, so closing the form later will not
        /// ask to apply the discarded settings. The main tab is then selected again.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.None;
            SetTabSettings();
            GAsettingsChanged = false;
            MateRxChanged = false;
            tabMain.SelectedIndex = 0;
        }

        /// <summary>
        /// Index 0 disables the weights editor, and any other index marks the MSI settings as
        /// non-default. The bin editor stays disabled until btnOK_Click enables it again.
        /// </summary>
        private void cboMSIMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnOK.Enabled = true;
            btnMSIGoEditBin.Enabled = false;
            if (cboMSIMethod.SelectedIndex != 0) m_MateRx.IsMSISettingsDefault = false;
            if (cboMSIMethod.SelectedIndex == 0) btnMSIEditWeights.Enabled = false;
            else btnMSIEditWeights.Enabled = true;
        }

        /// <summary>
        /// Writes the checkbox straight into the assumptions. Unchecking marks the MSI settings as
        /// non-default.
        /// </summary>
        private void cbPotentialFndrs_CheckedChanged(object sender, EventArgs e)
        {
            GAsettingsChanged = true;
            MateRxChanged = true;
            btnOK.Enabled = true;
            m_MateRxAssumptions.PotFounders = cbPotentialFndrs.Checked;
            if (!m_MateRxAssumptions.PotFounders) m_MateRx.IsMSISettingsDefault = false;
        }

        /// <summary>
        /// Replaces the assumptions with fresh ones for the population and pushes each enum value
        /// into its combo, whose index equals the enum's integer value.
        /// </summary>
        private void btnMSIDefaults_Click(object sender, EventArgs e)
        {
            m_MateRxAssumptions = new MateRxAssumptions(m_Pop);
            // Changing a combo index or the checkbox raises their change handlers, and those can
            // set IsMSISettingsDefault to false. It is therefore set back to true only at the end,
            // after all controls are updated.
            cboMSIFBreakPointMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.F_BreakpointMethod);
            cboMSIGeneticVauleType.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.GeneticValueType);
            cboMSIMKDiffMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.GV_Diff_Method);
            cboMSIHandelingUnknownSex.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.HandleUNKSexMethod);
            cboMSIMethod.SelectedIndex = Convert.ToInt32(m_MateRxAssumptions.MSIMethod);
            cbPotentialFndrs.Checked = m_MateRxAssumptions.PotFounders;
            btnOK.Enabled = true;
            GAsettingsChanged = true;
            MateRxChanged = true;
            m_MateRx.IsMSISettingsDefault = true;
        }

        /// <summary>
        /// Applies the settings tab to the population and project. The order matters: pairs and
        /// culls are saved first, then genetic assumptions and iteration/date settings are reset.
        /// Exactly one of three refresh paths runs, and the project then copies the population's
        /// values.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // While the form is loading, nothing is applied and only the buttons and flags are
            // reset.
            if (!IsLoading)
            {
                savePairsCulls();
                bool updateAll;
                updateAll = m_Pop.resetGeneticAssumptions((ProbAssumptions)cboSettingsGA.SelectedIndex, Math.Round(Convert.ToDouble(txtSettingsKinshipWt.Text), 2), chkSettingsIncludeFounders.Checked, chkSettingsWtGroups.Checked, Math.Round(Convert.ToDouble(txtSettingsFixedKinshipWt.Text), 2));
                bool updatePairsSeps = m_Pop.ResetIterDates(Convert.ToInt32(txtSettingsGenedropIter.Text), dtpSettingsAnalysisDate.Value, dtpSettingsStartDate.Value);
                // MateRx settings are read from the form and written to file only when they
                // changed and the project uses MateRx.
                if (MateRxChanged && m_Project.UsingMateRx)
                {
                    readMateRxSettingsFromForm(false);
                    m_MateRx.WriteMSISettingsToFile();
                }
                // A new analysis date triggers the widest refresh: individual data, pairs and
                // culls, the recommendation list and the selection table. Demography is included
                // only when the date is set to apply to demographic ages. The project's stored
                // date is updated last so the comparison matches next time.
                if (m_Project.GenAnalysisDate.Date != m_Pop.AnalysisDate.Date)
                {
                    updateIndivGData(false);
                    if (chkApplyDateToDemogAge.Checked)
                        m_frmMain.ForceUpdate_Demog = true;
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdate_Recommendations = true;
                    updatePairsSeps = readPairsCulls();
                    m_frmMain.getRecList();
                    m_frmMain.ForceUpdates();
                    m_frmMain.UpdateSelectionTable();
                    m_Project.GenAnalysisDate = m_Pop.AnalysisDate;
                }
                else if (updateAll)
                {
                    // Changed genetic assumptions rebuild the data and force updates. VxChanged is
                    // set false while ForceUpdates runs and set true again afterwards.
                    updateIndivGData(false);
                    updatePairsSeps = readPairsCulls();
                    m_frmMain.ForceUpdate_Genetics = true;
                    m_Pop.VxChanged = false;
                    m_frmMain.ForceUpdate_Goals = true;
                    m_frmMain.ForceUpdates();
                    m_Pop.VxChanged = true;
                }
                else if (m_Project.GenInheritMode == (int)m_Pop.inheritMode)
                {
                    if (updatePairsSeps)
                        updatePairsSeps = readPairsCulls();
                    if (MateRxChanged && m_Project.UsingMateRx) m_MateRx = new MateRxType(m_Pop, m_MateRxAssumptions, true);
                    SetAllTabs(false);
                }

                // Copies the population's applied values into the project so they are stored with
                // it.
                m_Project.GenStartDate = m_Pop.StartDate;
                m_Project.GenIterations = m_Pop.NumIterations;
                m_Project.FixedKinshipWt = m_Pop.FixedKinshipWt;
                m_Project.KinshipWt = m_Pop.KinshipWt;
                m_Project.InclFounders = m_Pop.InclFounders;
                m_Project.WtGroups = m_Pop.WtGroups;
                m_Project.GenPrA = (int)m_Pop.ActiveProbAssumption;
            }
            GAsettingsChanged = false;
            btnOK.Enabled = false;
            btnMSIGoEditBin.Enabled = true;
            this.DialogResult = DialogResult.None;
            tabMain.SelectedIndex = 0;
            Cursor.Current = Cursors.Default;
            // A different inheritance mode is copied into the project, the main form is reverted,
            // and this form closes. InheritModeChanged tells frmGenetics_FormClosing to skip its
            // prompts for this close.
            if (m_Project.GenInheritMode != (int)m_Pop.inheritMode)
            {
                m_Project.GenInheritMode = (int)m_Pop.inheritMode;
                m_frmMain.revert();
                this.InheritModeChanged = true;
                this.Close();
            }
        }
    }
}
