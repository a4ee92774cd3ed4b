/*
 * Handles adding animals, leaving one tab, and switching all functionalities on or off. Adding
 * animals runs a dialog, saves the four check columns of the selection grid by animal ID, rebuilds
 * the project through the revert handler, then re-applies the saved checks by ID. New animals are
 * checked according to their own flags. Leaving the tab at index 6 runs storeRecs first. Toggling
 * functionalities flips the string library's enabled state, reloads strings and the title for
 * every form, and forces the demographic and genetic views to recompute before the goal,
 * recommendation and selection tabs are redrawn.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Demography;
using PMxCoreData;
using Genetics;
using MateRx;
using Goals;
using C1.Win.C1FlexGrid;

namespace PMx
{
    public partial class frmMain : Form
    {
        private void btnAddNew_Click(object sender, EventArgs e)
        {
           // In string-editing mode a click edits this button's label instead; the action itself
           // runs only when editPMxBtn returns false.
           if (m_Project.edittingPMxStrings && sender != null)
                if (m_Project.editPMxBtn(this.Name, (Button)sender))
                    return;

            frmAddAnimals addAnimals = new frmAddAnimals(m_Project);

            if (addAnimals.ShowDialog() == DialogResult.OK)
            {
                List<string> selectDem = new List<string>();
                List<string> selectGen = new List<string>();
                List<string> selectGenAlive = new List<string>();
                List<string> selectGenOutput = new List<string>();
                // The last column holds each row's Individual and columns 1 to 4 hold the check
                // states; row 0 is the header.
                int col = fgSelection.Cols.Count - 1;
                // Checks are saved by ID, not by row, so they can be matched again after the
                // revert below rebuilds the grid.
                for (int j = 1; j < fgSelection.Rows.Count; j++)
                {
                    string ID = ((Individual)fgSelection[j,col]).ID;
                    if ((bool)fgSelection[j,1])
                        selectDem.Add(ID);
                    if ((bool)fgSelection[j,2])
                        selectGen.Add(ID);
                    if ((bool)fgSelection[j,3])
                        selectGenAlive.Add(ID);
                    if ((bool)fgSelection[j,4])
                        selectGenOutput.Add(ID);
                }

                // The flag and the reverting switch are set before the revert handler is called,
                // so both are in place while it runs.
                m_Project.AddedAnims = true;
                reverting = false;
                btnRevert_Click(btnAddNew, null);

                // Each new animal is checked by its own flags: column 1 by DemSelected, column 2
                // by GenHist, and columns 3 and 4 only when it also has GenHist and is alive.
                foreach (string addedID in addAnimals.newIDs)
                {
                    Individual ind = m_Project.GenPopulation.GetIndividual(addedID);
                    if (ind.DemSelected)
                        selectDem.Add(addedID);
                    if (ind.GenHist)
                    {
                        selectGen.Add(addedID);
                        if (ind.Alive)
                        {
                            selectGenAlive.Add(addedID);
                            selectGenOutput.Add(addedID);
                        }
                    }
                }

                // A row whose ID is in none of the lists ends up unchecked in every column.
                for (int j = 1; j < fgSelection.Rows.Count; j++)
                {
                    string ID = ((Individual)fgSelection[j,col]).ID;
                    fgSelection[j,1] = selectDem.Contains(ID);
                    fgSelection[j,2] = selectGen.Contains(ID);
                    fgSelection[j,3] = selectGenAlive.Contains(ID);
                    fgSelection[j,4] = selectGenOutput.Contains(ID);
                }
            }
        }

        private void tabMain_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // storeRecs runs before the tab at index 6 is left.
            if (tabMain.SelectedIndex == 6)
                storeRecs();
        }

        private void enableAllFunctionalities_MenuClick(object sender, System.EventArgs e)
        {
            // The state is toggled first, so SetStringsForForm and the menu text below read the
            // new value.
            PMxStrings.Enabled = !PMxStrings.Enabled;
            Cursor.Current = Cursors.WaitCursor;
            m_Project.StringLibrary.SetStringsForForm(this);
            string title = "PMx";
            // A non-standard customization name is appended directly after PMx in the title,
            // before the project name.
            if (PMxProject.PMxCustoms != "Standard")
                title += PMxProject.PMxCustoms;
            this.Text = title + " :: " + m_Project.Name;
            setStringsForAllForms();

            toolStripMenuCustmPMx.Visible = true;
            label45.Enabled = !label2.Enabled;
            if (PMxStrings.Enabled)
                toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Disable advanced functionalities");
            else
                toolStripMenuEnblFxns.Text = m_Project.StringLibrary.LookupValueFromKey("Enable all functionalities");
            // If the genetics form exists, its filters are cleared without a table refresh before
            // the forced updates below.
            if (m_frmGenetics != null)
                m_frmGenetics.ClearFiltersNoTableUpdates();

            // Both flags are set so ForceUpdates recomputes the demographic and genetic views even
            // when nothing else marked them stale.
            ForceUpdate_Demog = true;
            ForceUpdate_Genetics = true;
            ForceUpdates();
            SetTabGoals();
            SetTabRecs(m_Project.recList);
            SetTabSelection();
            Cursor.Current = Cursors.Default;
        }
    }
}
