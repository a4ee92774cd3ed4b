/*
 * Shows a bank of individuals (the "GRB") as three bound grids, candidates, current members and
 * summary stats, and lets the user change it through a view model. Load copies the view model's
 * lists into three binding lists and rebinds them after every accept, remove, revert, settings
 * change or auto-select. Ticking check boxes in the candidate or member grid builds a pending list
 * of IDs; the view model highlights it and refreshes only the stats grid. Accept or Remove then
 * sends that list to the view model. Load reads mainForm and grbVmodel, so the form must be built
 * with the two-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using PMxCoreData;
using KGySoft.ComponentModel;
using Genetics;

namespace PMx
{
    public partial class frmGRBViewEdit : Form
    {
        
        #region "Global Variables"
        /// <summary>
        /// Only read in Load, for the IDs already chosen on the main form; it is null if the
        /// calling form is not a frmMain.
        /// </summary>
        private frmMain mainForm;
        /// <summary>
        /// Supplies every list shown and receives every edit; no grid data is kept here beyond
        /// copies of its lists.
        /// </summary>
        private GRBviewModel grbVmodel;
        /// <summary>
        /// IDs ticked in the candidate grid and not yet accepted; created in Load and emptied on
        /// every full refresh.
        /// </summary>
        private List<string> currentSelections;
        /// <summary>
        /// IDs ticked in the member grid and not yet removed; same lifetime as currentSelections.
        /// </summary>
        private List<string> currentRemovals;
        private List<string> newlist;
       

        /// <summary>
        /// Each binding source wraps one of the lists below once Load runs. updateResultsGrid and
        /// RefreshGRBDisplay cast DataSource back to that list type, so these sources must keep
        /// pointing at those lists.
        /// </summary>
        private BindingSource grbBindingSource = new BindingSource();
        private BindingSource candidatesBindingSource = new BindingSource();
        private BindingSource statsBindingSource = new BindingSource();
        /// <summary>
        /// These three lists are the objects the grids show; they are cleared and refilled in place
        /// rather than replaced, so the bindings stay valid.
        /// </summary>
        private SortableBindingList<Status> candidatesList = new SortableBindingList<Status>();
        private SortableBindingList<Individual> grbDisplayList = new SortableBindingList<Individual>();
        private BindingList<GRBStats> resultsGridList = new BindingList<GRBStats>();
        #endregion
        #region "Initialization"
        /// <summary>
        /// Fields are set before InitializeComponent, so the view model is in place before any
        /// designer-attached handler can fire.
        /// </summary>
        public frmGRBViewEdit(Form callingForm, GRBviewModel grbVM)
        {
            this.mainForm = callingForm as frmMain;
            grbVmodel = grbVM;
            this.InitializeComponent();
        }
        /// <summary>
        /// Returns one of two help messages, picked by whether the founder-genomes radio button is
        /// ticked.
        /// </summary>
        public string PrioritizationMethod
        {
            get
            {
               return prioritizationMethod();
            }
        }
        private string prioritizationMethod()
        {
            if (radioButtonFGS.Checked == true)
            {
                return @"Selection will be based on maximizing Founder Genomes Surviving. To maximize on GD, close this window and select 'Gene diversity' in the Prioritization Settings box.";
                
            }
            else
            {
                return @"Selection will be based on maximizing Gene Diversity. To maximize on FGS, close this window and select 'Founder genomes surviving' in the Prioritization Settings box.";
            }
        }
        /// <summary>
        /// Leaves mainForm and grbVmodel unset.
        /// </summary>
        public frmGRBViewEdit()
        {
            this.InitializeComponent();
        }
        #endregion
        #region "Form load"
        /// <summary>
        /// Order matters: the pending lists must exist before any grid click; columns are added
        /// with AutoGenerateColumns off before DataSource is set, so only the defined columns
        /// appear; lists are filled before binding; settings are pushed into the controls last.
        /// </summary>
        private void frmGRBViewEdit_Load(object sender, EventArgs e)
        {
            this.currentSelections = new List<string>();
            this.currentRemovals = new List<string>();
            listBoxSelectedGRBs.Items.Clear();
            ListBox.ObjectCollection list = listBoxSelectedGRBs.Items;
            foreach (string id in mainForm.SelectedGRBs)
            {
                list.Add(id);
            }

            buttonAccept.Enabled = false;
            buttonRemoveSelected.Enabled = false;
            // With IDs from the main form the form edits an existing bank, and revert stays off
            // until a selection is accepted; with none, the view model's current name is listed
            // instead.
            if (list.Count > 0)
            {
                labelNewEdit.Text = "Editing an existing GRB";
                labelGRBname.Enabled = true;
                textBoxGRBname.Enabled = true;
                buttonGRBnewOK.Enabled = true;
                buttonGRBrevert.Enabled = false;
            }
            else if (list.Count == 0)
            {
                list.Add(grbVmodel.GRBName);
                labelNewEdit.Text = "Creating a new GRB";
                labelGRBname.Enabled = true;
                textBoxGRBname.Enabled = true;
                buttonGRBnewOK.Enabled = true;
            }

            SetUpCandidatesGridView();
            SetUpGRBGridView();
            SetUpResultsGridView();
            this.ClearLists();
            this.initalizeLists();
            grbDisplayList.AllowNew = true;
            grbDisplayList.AllowRemove = true;
            grbDisplayList.RaiseListChangedEvents = true;
            grbBindingSource.DataSource = grbDisplayList;
            candidatesBindingSource.DataSource = candidatesList;
            statsBindingSource.DataSource = resultsGridList;

            dataGridViewCandidates.DataSource = candidatesBindingSource;
            dataGridViewGRB.DataSource = grbBindingSource;
            dataGridViewResults.DataSource = statsBindingSource;
            this.initializeSettings();
        }

        /// <summary>
        /// Column 0 is the unbound check box and column 1 the ID; both click handlers depend on
        /// this order, reading the tick from column 0 and the ID from Cells[1].
        /// </summary>
        private void SetUpCandidatesGridView()
        {
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn()
            {
                HeaderText = "Select",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
            };
            dataGridViewCandidates.Columns.Add(check);
            dataGridViewCandidates.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "ID",
                HeaderText = "ID",
                SortMode = DataGridViewColumnSortMode.Automatic
            };
            dataGridViewCandidates.Columns.Add(id);

            DataGridViewTextBoxColumn sex = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Sex",
                HeaderText = "Sex"
            };
            dataGridViewCandidates.Columns.Add(sex);

            DataGridViewTextBoxColumn location = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Location",
                HeaderText = "Location",
            };
            dataGridViewCandidates.Columns.Add(location);
            
            DataGridViewTextBoxColumn mk = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "MKCurrentDisp",
                HeaderText = "MK",
                
            };
            dataGridViewCandidates.Columns.Add(mk);

            DataGridViewTextBoxColumn gdContribution = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "GDinclDisplay",
                HeaderText = "GD if Included",

            };
            dataGridViewCandidates.Columns.Add(gdContribution);

            DataGridViewTextBoxColumn fgsContribution = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "FSGinclDisplay",
                HeaderText = "FGS if Included",

            };
            dataGridViewCandidates.Columns.Add(fgsContribution);

            DataGridViewTextBoxColumn age = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "AgeClass",
                HeaderText = "Age"
            };
            dataGridViewCandidates.Columns.Add(age);

            DataGridViewTextBoxColumn vx = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "VxDisplay",
                HeaderText = "Repro Potential (Vx)",
            };
            dataGridViewCandidates.Columns.Add(vx);

            DataGridViewTextBoxColumn sireId = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "SireIDString",
                HeaderText = "Sire"
            };
            dataGridViewCandidates.Columns.Add(sireId);

            DataGridViewTextBoxColumn damId = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "DamIDString",
                HeaderText = "Dam"
            };
            dataGridViewCandidates.Columns.Add(damId);
        }

        /// <summary>
        /// Same layout as the candidate grid, with the check box first and ID second, but bound to
        /// Individual properties and without the GD and FGS columns.
        /// </summary>
        private void SetUpGRBGridView()
        {

            dataGridViewGRB.AutoGenerateColumns = false;
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn()
            {
                HeaderText = "Select",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
            };
            dataGridViewGRB.Columns.Add(check);
            DataGridViewTextBoxColumn id = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "ID",
                HeaderText = "ID",
                SortMode = DataGridViewColumnSortMode.Automatic
            };
            dataGridViewGRB.Columns.Add(id);

            DataGridViewTextBoxColumn sex = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Sex",
                HeaderText = "Sex"
            };
            dataGridViewGRB.Columns.Add(sex);

            DataGridViewTextBoxColumn location = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "Location",
                HeaderText = "Location",
            };
            dataGridViewGRB.Columns.Add(location);

            DataGridViewTextBoxColumn mk = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "GetMKProp",
                HeaderText = "MK",
            };
            dataGridViewGRB.Columns.Add(mk);

            DataGridViewTextBoxColumn age = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "AgeClass",
                HeaderText = "Age"
            };
            dataGridViewGRB.Columns.Add(age);

            DataGridViewTextBoxColumn vx = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "GetVxProp",
                HeaderText = "Repro Potential (Vx)",
            };
            dataGridViewGRB.Columns.Add(vx);

            DataGridViewTextBoxColumn sireId = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "SireIDString",
                HeaderText = "Sire"
            };
            dataGridViewGRB.Columns.Add(sireId);

            DataGridViewTextBoxColumn damId = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "DamIDString",
                HeaderText = "Dam"
            };
            dataGridViewGRB.Columns.Add(damId);
        }

        /// <summary>
        /// The data property names must match the GRBStats members exactly, or the cells stay
        /// blank.
        /// </summary>
        private void SetUpResultsGridView()
        {
            dataGridViewResults.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn gdHeading = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "name",
                HeaderText = "Set",
            };
            gdHeading.Width = gdHeading.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCellsExceptHeader, true);
            dataGridViewResults.Columns.Add(gdHeading);

            DataGridViewTextBoxColumn gdNumber = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "n",
                HeaderText = "N",
            };
            gdNumber.Width = gdNumber.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCellsExceptHeader, true);
            dataGridViewResults.Columns.Add(gdNumber);

            DataGridViewTextBoxColumn gdResult = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "gd",
                HeaderText = "GD",
            };
            gdResult.Width = gdResult.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCellsExceptHeader, true);
            dataGridViewResults.Columns.Add(gdResult);

            DataGridViewTextBoxColumn fgsHeading = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "fgs",
                HeaderText = "FGS",
            };
            fgsHeading.Width = fgsHeading.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCellsExceptHeader, true);
            dataGridViewResults.Columns.Add(fgsHeading);

            DataGridViewTextBoxColumn avgGenHeading = new DataGridViewTextBoxColumn()
            {
                DataPropertyName = "genOfGRB",
                HeaderText = "AvgGeneration",
            };
            avgGenHeading.Width = avgGenHeading.GetPreferredWidth(DataGridViewAutoSizeColumnMode.ColumnHeader, true);
            dataGridViewResults.Columns.Add(avgGenHeading);

        }
        #endregion
        #region "Utility functions"
        /// <summary>
        /// Rebuilds all three grids from the view model after any change to selections, removals or
        /// settings. A message box is shown on every call. The rebuilt grids' check boxes start
        /// unchecked, so the pending selections and removals are cleared with them.
        /// </summary>
        private void RefreshAllData ()
        {
            this.currentSelections.Clear();
            this.currentRemovals.Clear();
            // for any stats recalculations - e.g. mkCurrents dropping or new selections and removals
            
            BindingSource bs = candidatesBindingSource.DataSource as BindingSource;
            BindingSource bsGRB = grbBindingSource.DataSource as BindingSource;
            BindingSource bsStats = statsBindingSource.DataSource as BindingSource;
            // Clearing first is required because initalizeLists only appends; each list raises
            // change events, so the bound grids redraw as it is refilled.
            this.ClearLists();
            this.initalizeLists();

            MessageBox.Show("GRB data updated!");
        }

        /// <summary>
        /// Reloads only the member grid. Which individuals appear depends on DisplayAll, which the
        /// caller sets just before this runs.
        /// </summary>
        private void RefreshGRBDisplay() //For settings allNew/AllCurrent only
        {
            SortableBindingList<Individual> grbIdList = grbBindingSource.DataSource as SortableBindingList<Individual>;
            grbIdList.Clear();
            foreach (Individual ind in grbVmodel.GRBIndDisplayList)
            {
                grbIdList.Add(ind);
            }
        }
        /// <summary>
        /// Appends to the three lists without clearing them, so calling it without ClearLists first
        /// would duplicate every row.
        /// </summary>
        private void initalizeLists()
        {

            foreach (Status status in grbVmodel.Candidates)
            {
                candidatesList.Add(status);
            }

            foreach (Individual grb in grbVmodel.GRBIndDisplayList)
            {
                grbDisplayList.Add(grb);
            }

            foreach (GRBStats stats in grbVmodel.ResultsGridList)
            {
                resultsGridList.Add(stats);
            }
        }
        /// <summary>
        /// Reloads only the stats grid. The other two grids keep their rows and check boxes, so
        /// pending ticks survive this refresh.
        /// </summary>
        private void updateResultsGrid()
        {
                BindingList<GRBStats> statsList = statsBindingSource.DataSource as BindingList<GRBStats>;
                statsList.Clear();
                foreach (GRBStats stats in grbVmodel.ResultsGridList)
                {
                    statsList.Add(stats);
                }
           
        }

        private void ClearLists()
        {
            candidatesList.Clear();
            grbDisplayList.Clear();
            resultsGridList.Clear();
        }
        /// <summary>
        /// Copies the view model's settings into the controls. If Method matches neither listed
        /// value, the radio buttons keep their designer state, which has gene diversity ticked.
        /// </summary>
        private void initializeSettings()
        {
            if (grbVmodel.MalesOnly == true)
            {
                checkBoxLivingMales.Checked = true;
            }
            if (grbVmodel.MalesOnly == false)
            {
                checkBoxLivingMales.Checked = false;
            }
            if (grbVmodel.Method == GRBAssumptions.MaxMethod.FoundersSurviving)
            {
                radioButtonFGS.Checked = true;
            }
            if (grbVmodel.Method == GRBAssumptions.MaxMethod.GeneDiversity)
            {
                radioButtonGD.Checked = true;
            }
            textBoxNsims.Text = grbVmodel.NSims.ToString();

        }
        #endregion
        #region "Event Handling"

        /// <summary>
        /// The auto-select window is modal and shares the same view model; only its accept event
        /// leads to a full rebuild here.
        /// </summary>
        private void linkLabelGRBauto_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmGRBAuto grbAuto = new frmGRBAuto(this, grbVmodel);
            grbAuto.buttonAccept_Clicked += this.frmGRBAuto_buttonAccept_Clicked;
            grbAuto.ShowDialog();
        }

        private void frmGRBAuto_buttonAccept_Clicked(object sender, EventArgs e)
        {
            this.RefreshAllData();
        }
        /// <summary>
        /// Clears the view model's new selections, then shows the close reason and the Cancel flag
        /// in a message box.
        /// </summary>
        private void FrmGRBAuto_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.grbVmodel.NewSelections.Clear();
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} = {1}", "CloseReason", e.CloseReason);
            sb.AppendLine();
            sb.AppendFormat("{0} = {1}", "Cancel", e.Cancel);
            sb.AppendLine();

            MessageBox.Show(sb.ToString(), "FormClosing Event");
        }
        /// <summary>
        /// Does nothing while no candidate is ticked. Example: when editing an existing bank, tick
        /// two candidates and click Accept; both IDs are sent, the grids rebuild, Revert becomes
        /// available and Accept stays off until the next tick.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            if (currentSelections.Count > 0)
            {
                grbVmodel.AcceptSelections(currentSelections);
                RefreshAllData();
                // Compares against the exact text Load writes, so changing that label text in Load
                // would stop Revert from ever being enabled here.
                if (labelNewEdit.Text == "Editing an existing GRB")
                {
                    buttonGRBrevert.Enabled = true;
                }
                buttonAccept.Enabled = false;
            }
        }
        /// <summary>
        /// Replaces whatever the list box held with the typed name and stores it as the bank's
        /// name, then empties the text box for the next entry.
        /// </summary>
        private void buttonGRBnewOK_Click(object sender, EventArgs e)
        {
            this.listBoxSelectedGRBs.Items.Clear();
            listBoxSelectedGRBs.Items.Add(textBoxGRBname.Text);
            grbVmodel.GRBName = textBoxGRBname.Text;
            textBoxGRBname.Clear();
        }
        /// <summary>
        /// The confirmation is shown after SaveCurrentGRB returns normally.
        /// </summary>
        private void buttonGRBsave_Click(object sender, EventArgs e)
        {
            grbVmodel.SaveCurrentGRB();
            MessageBox.Show("GRB saved!");
        }
        /// <summary>
        /// Returns false only when the stored name is exactly "New GRB"; any other name, whatever
        /// its case or spacing, counts as set.
        /// </summary>
        private Boolean checkGRBname()
        {
            if (grbVmodel.GRBName == "New GRB")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sends all three settings only when the text parses as an int; any value int.TryParse
        /// accepts, zero and negatives included, is passed on. Text such as "1e3" instead shows the
        /// message and leaves the settings unchanged.
        /// </summary>
        private void checkNumSims()
        {
                int num;
                bool correct = int.TryParse(this.textBoxNsims.Text, out num);
                if (correct)
                {
                    grbVmodel.ChangeSettings(radioButtonFGS.Checked, num, checkBoxLivingMales.Checked);
                }
                if (!correct)
                {
                    MessageBox.Show("Please enter an integer for number of simulations.",
                    "Invalid Text", MessageBoxButtons.OK);
                }
            
            
        }
        /// <summary>
        /// In gene-diversity mode the simulation count is fixed at 1000, and the box is reset to
        /// match. The refresh runs in both branches, so after a rejected number the grids are
        /// rebuilt from the unchanged settings.
        /// </summary>
        private void buttonAcceptSettings_Click(object sender, EventArgs e)
        {
            
            if (this.radioButtonFGS.Checked == true)
            {
                checkNumSims();
            }
            else
            {
                grbVmodel.ChangeSettings(radioButtonFGS.Checked, 1000, checkBoxLivingMales.Checked);
                textBoxNsims.Text = "1000";
            }
            this.RefreshAllData();
        }
        /// <summary>
        /// Acts only on the check-box column and ignores the header row (RowIndex -1). The stats
        /// grid is reloaded on every click, including clicks outside that column.
        /// </summary>
        private void dataGridViewCandidates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            if ((e.RowIndex >= 0) && (e.ColumnIndex == 0))
            {
                DataGridViewRow select = dataGridViewCandidates.Rows[e.RowIndex];
                string col = dataGridViewCandidates.CurrentCell.OwningColumn.Name;
                // When CellContentClick fires the tick is not yet committed, so the pending
                // EditedFormattedValue is copied into Value to read the box's new state.
                select.Cells[col].Value = Convert.ToBoolean(select.Cells[col].EditedFormattedValue);
                // Example: tick A, then B, and the list is [A, B]; untick A and it becomes [B],
                // and [B] is what gets highlighted.
                if (Convert.ToBoolean(select.Cells[col].Value))
                {
                    string id = select.Cells[1].Value.ToString();
                    currentSelections.Add(id);
                }
                if (!Convert.ToBoolean(select.Cells[col].Value))
                {
                    string id = select.Cells[1].Value.ToString();
                    if (currentSelections.Contains(id))
                    {
                        currentSelections.Remove(id);
                    }
                }
                grbVmodel.HighlightIndividuals(currentSelections, true);
                // Enabled even when the last tick is removed; buttonAccept_Click then does nothing
                // because the list is empty.
                buttonAccept.Enabled = true;
            }
            this.updateResultsGrid();
        }

        /// <summary>
        /// Mirror of the candidate handler for the member grid: ticks build currentRemovals, the
        /// view model highlights them with false instead of true, and Remove is enabled instead of
        /// Accept.
        /// </summary>
        private void dataGridViewGRB_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex == 0))
            {
                DataGridViewRow select = dataGridViewGRB.Rows[e.RowIndex];
                string col = dataGridViewGRB.CurrentCell.OwningColumn.Name;
                select.Cells[col].Value = Convert.ToBoolean(select.Cells[col].EditedFormattedValue);
                if (Convert.ToBoolean(select.Cells[col].Value))
                {
                    string id = select.Cells[1].Value.ToString();
                    currentRemovals.Add(id);
                }
                if (!Convert.ToBoolean(select.Cells[col].Value))
                {
                    string id = select.Cells[1].Value.ToString();
                    if (currentRemovals.Contains(id))
                    {
                        currentRemovals.Remove(id);
                    }
                }
                grbVmodel.HighlightIndividuals(currentRemovals, false);
                buttonRemoveSelected.Enabled = true;
            }
            this.updateResultsGrid();
        }

        private void buttonRemoveSelected_Click(object sender, EventArgs e)
        {
            // The rebuild clears the pending lists, and the removed rows no longer exist to be
            // unchecked.
            grbVmodel.RemoveSelected(currentRemovals);
            this.RefreshAllData();
            buttonRemoveSelected.Enabled = false;
        }
        /// <summary>
        /// Revert is turned off again after use; only a later accepted selection in edit mode turns
        /// it back on.
        /// </summary>
        private void buttonGRBrevert_Click(object sender, EventArgs e)
        {
            grbVmodel.RevertToOriginal();
            this.RefreshAllData();
            buttonGRBrevert.Enabled = false;
        }
        /// <summary>
        /// Nothing is written if the dialog is cancelled; the chosen path goes to the view model,
        /// which writes the file.
        /// </summary>
        private void buttonExportGRB_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog
            {
                Title = "Save GRB to File",
                Filter = "Text Files (*.txt)|*.txt"
            };

            if (save.ShowDialog() == DialogResult.OK)
            {
                string fileName = save.FileName;
                this.grbVmodel.ExportGRBToFile(fileName);
            }
        }
        /// <summary>
        /// Same flow as the member export, but writes the candidate list.
        /// </summary>
        private void buttonExportPop_Click(object sender, EventArgs e)
        {
            SaveFileDialog save = new SaveFileDialog
            {
                Title = "Save GRB Candidates to File",
                Filter = "Text Files (*.txt)|*.txt"
            };
            if (save.ShowDialog() == DialogResult.OK)
            {
                string fileName = save.FileName;
                grbVmodel.ExportCandidatesToFile(fileName);
            }



        }

        /// <summary>
        /// CheckedChanged fires on both radio buttons when the choice switches, once for the button
        /// being cleared and once for the one being ticked; the Checked test makes only the newly
        /// ticked one act.
        /// </summary>
        private void radioButtonNewGRBmembers_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNewGRBmembers.Checked == true)
            {
                grbVmodel.DisplayAll = false;
                this.RefreshGRBDisplay();
            }
        }

        /// <summary>
        /// The designer ticks this button before attaching the handler, so it does not run during
        /// construction, before grbBindingSource has its list.
        /// </summary>
        private void radioButtonAllGRBmembers_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonAllGRBmembers.Checked == true)
            {
                grbVmodel.DisplayAll = true;
                this.RefreshGRBDisplay();
            }
        }
        #endregion
    }
}
