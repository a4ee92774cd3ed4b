/*
 * Reacts to changes on the settings tab and to related menu items. A change of inheritance mode is
 * confirmed first, then resets the project through the revert handler. The cboInheritIsChanging
 * flag makes the event raised when the handler sets the combo box return at once. Edits to genetic
 * settings only mark the goal, overview and genetic views stale; a change to gene-drop iterations
 * marks only genetics. The font menu items store the chosen font on the project and apply it
 * either to the grids or to the labels of all forms.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PMxCoreData;
using Demography;

namespace PMx
{
    public partial class frmMain : Form
    {
        private void cboInheritance_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard swallows the event raised while loading, or when this handler sets
            // SelectedIndex itself, and clears the flag.
            if (cboInheritIsChanging || isLoading)
            {
                cboInheritIsChanging = false;
                return;
            }
            if (MessageBox.Show(m_Project.StringLibrary.LookupValueFromKey("Caution: changing to an alternative Inheritance Mode will re-set the project back to the initially imported data files.") + "  " + 
                m_Project.StringLibrary.LookupValueFromKey("Do you want to continue?"),
                        m_Project.StringLibrary.LookupValueFromKey("Inheritance Mode"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                m_Project.GenInheritMode = cboInheritance.SelectedIndex;
                // Pairings stay on only for inheritance mode 0; any other mode unchecks and
                // disables the MateRx check box.
                m_Project.UsingPairings = m_Project.GenInheritMode == 0;
                chkMateRx.Checked = m_Project.UsingPairings;
                chkMateRx.Enabled = m_Project.UsingPairings;
               
                // With the flag set, any SelectedIndexChanged raised before this handler ends
                // returns at the guard; the flag is cleared at the end in both branches.
                cboInheritIsChanging = true;
                reverting = true;
                btnRevert_Click(null, null);
                this.Cursor = Cursors.Default;
            }
            else
            {
                cboInheritIsChanging = true;
                // Declining puts the combo box back to the stored mode; the event this raises is
                // caught by the guard.
                cboInheritance.SelectedIndex = m_Project.GenInheritMode;
            }
            cboInheritIsChanging = false;
        }

        private void txtSettingsKinshipWt_TextChanged(object sender, EventArgs e)
        {
            changedGeneticSettings();
        }

        /// <summary>
        /// Only flags are set here; the affected views rebuild later, when the flags are read.
        /// </summary>
        private void changedGeneticSettings()
        {
            ForceUpdate_Goals = true;
            ForceUpdate_Overview = true;
            ForceUpdate_Genetics = true;
        }

        private void chkSettingsIncludeFounders_CheckedChanged(object sender, EventArgs e)
        {
            changedGeneticSettings();
        }

        private void chkSettingsWtGroups_CheckedChanged(object sender, EventArgs e)
        {
            changedGeneticSettings();
        }

        private void cboSettingsGA_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 2 enables the kinship weight box; other choices leave its enabled state
            // unchanged.
            if (cboSettingsGA.SelectedIndex == 2)
                txtSettingsKinshipWt.Enabled = true;
            changedGeneticSettings();
        }

        private void txtSettingsFixedKinshipWt_TextChanged(object sender, EventArgs e)
        {
            changedGeneticSettings();
        }

        private void txtSettingsGenedropIter_TextChanged(object sender, EventArgs e)
        {
            // The iteration count affects only genetics, so goals and the overview are not
            // flagged.
            ForceUpdate_Genetics = true;
        }

        private void whereDoIGoToGetHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmGetHelp frm = new frmGetHelp();
            frm.ShowDialog();
        }

        private void setTableFont_MenuClick(object sender, EventArgs e)
        {
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = m_Project.TableFont;
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                // Size and name are stored alongside the font, and the five grids get the new font
                // right away.
                m_Project.TableFontSize = dlgFont.Font.Size;
                m_Project.TableFontName = dlgFont.Font.Name;
                m_Project.TableFont = dlgFont.Font;
                fgDataQuality.Font = m_Project.TableFont;
                fgDemogSummary.Font = m_Project.TableFont;
                fgRecs.Font = m_Project.TableFont;
                fgSelection.Font = m_Project.TableFont;
                fgSummary.Font = m_Project.TableFont;
            }
        }

        private void changeLabelFont_MenuClick(object sender, EventArgs e)
        {
            new PMxWarning("Changing font size can cause problems for fitting labels in windows.").DisplayMessage();
            FontDialog dlgFont = new FontDialog();
            dlgFont.Font = m_Project.LabelFont;
            if (dlgFont.ShowDialog() == DialogResult.OK)
            {
                m_Project.LabelFontSize = dlgFont.Font.Size;
                m_Project.LabelFontName = dlgFont.Font.Name;
                m_Project.LabelFont = dlgFont.Font;
            }
            // Fonts and strings are reloaded for all forms even when the dialog is cancelled,
            // using the stored name and size.
            m_Project.StringLibrary.LoadFont(m_Project.LabelFontName, m_Project.LabelFontSize);
            m_Project.StringLibrary.SetStringsForForm(this);
            setStringsForAllForms();
        }

        private void chkSolveFor_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSolveFor.Checked)
            {
                cboSolveFor.Enabled = true;
                cboSolveFor.DroppedDown = true;
            }
            else
            {
                // Unchecking resets the solve-for choice to index 10 and locks it; checking
                // enables it and opens the list at once.
                cboSolveFor.SelectedIndex = 10;
                cboSolveFor.Enabled = false;
            }
        }
    }
}
