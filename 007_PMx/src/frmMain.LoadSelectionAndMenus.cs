/*
 * Handles the main form's tab navigation, the selection grid and its export, several menu
 * commands, and the click handlers used while interface strings are edited. The selection grid has
 * the ID in column 0 and four tick columns. The radio buttons choose which tick column the Include
 * and Exclude buttons and direct edits may change. SelectionChanged records ticks not yet applied.
 * Most button handlers first check edittingPMxStrings and return without acting when editPMxBtn
 * takes the click.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using PMxCoreData;

namespace PMx
{
    public partial class frmMain : Form
    {
        #region Form and tabs
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Exceptions left unhandled on the UI thread are routed to ApplicationThreadException.
            Application.ThreadException += new ThreadExceptionEventHandler(ApplicationThreadException);
            // Keeps the menu tick in step with the shared PMxStrings.ShowAll flag, which
            // showDisabledFxns_MenuClick toggles.
            toolStripMenuShowDisblFxns.Checked = PMxStrings.ShowAll;
        }

        /// <summary>
        /// A page whose function is switched off in the strings sheet cannot be opened.
        /// </summary>
        private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Only a Tag of exactly "disable" blocks a page; pages with no Tag can always be
            // opened, and cancelling keeps the current page in view.
            if (e.TabPage != null && e.TabPage.Tag != null && e.TabPage.Tag.ToString() == "disable")
                e.Cancel = true;
        }

        /// <summary>
        /// The selection page shows the counts of the data as they now are.
        /// </summary>
        private void tabMain_Selected(object sender, TabControlEventArgs e)
        {
            // Skipped while isLoading is set, so changing pages during loading does not rebuild
            // the table.
            if (e.TabPage == tbpSelection && !isLoading)
                UpdateSelectionTable();
        }

        private void btnShowGAssumptions_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            // Shows groupBox3 and hides the button that showed it.
            groupBox3.Visible = true;
            btnShowGAssumptions.Visible = false;
        }
        #endregion

        #region Selection tab
        /// <summary>
        /// The selection column the radio buttons name: 1 life table, 2 genetic history, 3
        /// demographically managed, 4 genetically managed; 0 for the whole selection (all four).
        /// </summary>
        private int selectionColumn()
        {
            // With none of the four checked the result is 0, which setSelectionColumn and
            // fgSelection_BeforeEdit treat as all four columns.
            if (radioLT.Checked) return 1;
            if (radioGHistory.Checked) return 2;
            if (radioDManage.Checked) return 3;
            if (radioGManage.Checked) return 4;
            return 0;
        }

        /// <summary>
        /// Ticks or clears the chosen selection column for every row the filter shows.
        /// </summary>
        private void setSelectionColumn(bool value)
        {
            int col = selectionColumn();
            // Starts below the fixed header rows and skips rows the filter hides. With col 2 only
            // column 2 of each shown row changes; with col 0, columns 1 to 4 all do.
            for (int i = fgSelection.Rows.Fixed; i < fgSelection.Rows.Count; i++)
            {
                if (!fgSelection.Rows[i].Visible) continue;
                for (int c = 1; c <= 4; c++)
                    if (col == 0 || c == col) fgSelection[i, c] = value;
            }
            // Set whether or not any cell actually changed value.
            SelectionChanged = true;
        }

        private void btnSelectionInclude_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            setSelectionColumn(true);
        }

        private void btnSelectionExclude_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            setSelectionColumn(false);
        }

        /// <summary>
        /// Drops the ticks not yet applied and shows the selection as it is.
        /// </summary>
        private void btnSelectionCancel_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null && m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            SetTabSelection();
            SelectionChanged = false;
        }

        /// <summary>
        /// Only the selection column the radio buttons name can be ticked (any of the four for the
        /// whole selection); nothing is edited while strings are being edited.
        /// </summary>
        private void fgSelection_BeforeEdit(object sender, RowColEventArgs e)
        {
            int col = selectionColumn();
            // Column 0, the ID, is never editable, and nor is any column past 4. With radioDManage
            // checked (column 3), an edit in column 2 is cancelled; with no radio checked, columns
            // 1 to 4 are all open.
            if (m_Project.edittingPMxStrings || e.Col < 1 || e.Col > 4 || (col != 0 && e.Col != col))
                e.Cancel = true;
        }

        private void fgSelection_AfterEdit(object sender, RowColEventArgs e)
        {
            // Edits made while settingSelectionUp is set do not mark the selection as changed;
            // this handler neither sets nor clears that flag.
            if (!settingSelectionUp)
                SelectionChanged = true;
        }

        /// <summary>
        /// Writes the ID and the four selection ticks of every row, tab-separated.
        /// </summary>
        private void btnExportFullAll_Click(object sender, EventArgs e)
        {
            exportSelection(false);
        }

        /// <summary>
        /// As btnExportFullAll_Click, for the rows the filter shows.
        /// </summary>
        private void btnExportFilteredAll_Click(object sender, EventArgs e)
        {
            exportSelection(true);
        }

        private void exportSelection(bool visibleOnly)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Specify file to save Selection list";
            sfd.Filter = "TXT files (*.txt)|*.txt";
            // Any result but OK, closing the dialog included, ends without writing anything.
            if (sfd.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // Passing false overwrites an existing file instead of appending to it.
                using (StreamWriter w = new StreamWriter(sfd.FileName, false))
                {
                    // Starts at row 0, so the fixed header rows are written too, unlike
                    // setSelectionColumn, which starts at Rows.Fixed. Convert.ToString turns a
                    // null cell into an empty field, so every line keeps five fields.
                    for (int i = 0; i < fgSelection.Rows.Count; i++)
                    {
                        if (visibleOnly && !fgSelection.Rows[i].Visible) continue;
                        string line = Convert.ToString(fgSelection[i, 0]);
                        for (int c = 1; c <= 4; c++)
                            line += "\t" + Convert.ToString(fgSelection[i, c]);
                        w.WriteLine(line);
                    }
                }
            }
            catch
            {
                // Any exception while opening or writing the file ends here with this message.
                MessageBox.Show("Cannot write to file: " + sfd.FileName);
            }
        }
        #endregion

        #region Menus
        private void customizePMx_MenuClick(object sender, EventArgs e)
        {
            EditPMxStrings frm = new EditPMxStrings(m_Project, this);
            // Modal, so the menu command returns only after the strings editor closes.
            frm.ShowDialog();
        }

        /// <summary>
        /// Shows the functions switched off in the strings sheet in red, or hides them again.
        /// </summary>
        private void showDisabledFxns_MenuClick(object sender, EventArgs e)
        {
            PMxStrings.ShowAll = !PMxStrings.ShowAll;
            toolStripMenuShowDisblFxns.Checked = PMxStrings.ShowAll;
            // The strings are applied again, first to this form and then through
            // setStringsForAllForms, so the toggled ShowAll flag shows on the controls.
            m_Project.StringLibrary.SetStringsForForm(this);
            setStringsForAllForms();
        }

        private void exportToVortexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The Vortex model reads both the male and the female life table.
            if (m_Project.Demog == null || m_Project.Demog.IsMaleLifeTable == false ||
                m_Project.Demog.IsFemaleLifeTable == false)
            {
                new PMxWarning("Vortex", "No demographic data available.").DisplayMessage();
                return;
            }
            // One VortexProject is kept between calls and rebuilt only when none exists or it was
            // made for another project; newVProj tells frmVortexParams which of the two cases it
            // got.
            bool newVProj = VProj == null || VProj.m_Project != m_Project;
            if (newVProj)
                VProj = new VortexProject(m_Project);
            frmVortexParams frm = new frmVortexParams(VProj, newVProj);
            frm.ShowDialog();
        }

        private void userRegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openWebPage("User registration page");
        }

        private void supportConservationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openWebPage("Support conservation page");
        }

        /// <summary>
        /// Opens the web address the strings sheet gives for the key.
        /// </summary>
        private void openWebPage(string key)
        {
            // The key names an entry of the strings sheet whose value is the address to open.
            string url = m_Project.StringLibrary.GetValueFromKey(key);
            try
            {
                // Mono (6.6 on) starts no web address itself, so there xdg-open hands it to the browser.
                if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", url);
                else System.Diagnostics.Process.Start(url);
            }
            catch
            {
                // Any exception from starting the process, on either platform, shows this message.
                MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Unable to connect to the web server."));
            }
        }
        #endregion

        #region Editing strings: controls handed to the project's editPMx methods
        /// <summary>
        /// These handlers act only while strings are being edited and pass the form's Name with the
        /// control. Each casts sender to the type it is written for, so it must be wired only to
        /// controls of that type.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxLbl(Name, (Label)sender);
        }

        private void txt_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTextBox(Name, (TextBox)sender);
        }

        private void chk_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCheckBox(Name, (CheckBox)sender);
        }

        private void cbo_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCombo(Name, (ComboBox)sender);
        }

        private void radio_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxRadio(Name, (RadioButton)sender);
        }

        private void group_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGroup(Name, (GroupBox)sender);
        }

        private void pnl_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxPanel(Name, (Panel)sender);
        }

        /// <summary>
        /// Same rule as above, for C1FlexGrid controls.
        /// </summary>
        private void fg_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGrid(Name, (C1FlexGrid)sender);
        }

        private void chart_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxChart(Name, (C1.Win.C1Chart.C1Chart)sender);
        }

        private void rtf_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxRtf(Name, (RichTextBox)sender);
        }

        private void date_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxDate(Name, (DateTimePicker)sender);
        }

        private void tab_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTab(Name, (TabControl)sender);
        }
        #endregion
    }
}
