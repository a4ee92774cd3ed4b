/*
 * Click handlers used while captions are being edited. Each casts the clicked control to its own
 * control type and passes it, with this form's Name as the key, to the project's editPMx method
 * for that type. The same test on edittingPMxStrings gates every handler, so outside editing mode
 * these clicks do nothing here. A handler must be wired only to controls of the type it casts to,
 * or the cast throws.
 */
using System;
using System.Windows.Forms;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        #region "PMxStrings - Translation Methods"
        /// <summary>
        /// All of these handlers act only while captions are being edited: the clicked control is
        /// handed to the project's matching editPMx method. At other times a click on the control
        /// does nothing here.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            // The sender check keeps a null control from reaching editPMxLbl. The (Label) cast
            // itself would pass a null through unchanged.
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxLbl(Name, (Label)sender);
        }
        private void pnl_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxPanel(Name, (Panel)sender);
        }
        private void group_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGroup(Name, (GroupBox)sender);
        }
        private void fg_Click(object sender, EventArgs e)
        {
            // The C1 grid and chart types are written in full because this file has no using line
            // for their namespaces.
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxGrid(Name, (C1.Win.C1FlexGrid.C1FlexGrid)sender);
        }
        private void chart_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxChart(Name, (C1.Win.C1Chart.C1Chart)sender);
        }
        private void chk_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCheckBox(Name, (CheckBox)sender);
        }
        private void cbo_Click(object sender, EventArgs e)
        {
            // Name is the form's own Name, not the combo's name, so the edit is filed under this
            // form.
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxCombo(Name, (ComboBox)sender);
        }
        private void txt_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTextBox(Name, (TextBox)sender);
        }
        private void radio_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxRadio(Name, (RadioButton)sender);
        }
        private void rtf_Click(object sender, EventArgs e)
        {
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxRtf(Name, (RichTextBox)sender);
        }
        /// <summary>
        /// Wired to the tab controls' double click; the selected page is the one edited.
        /// </summary>
        private void tab_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one receives the whole TabControl, not a page.
            if (m_Project.edittingPMxStrings && sender != null)
                m_Project.editPMxTab(Name, (TabControl)sender);
        }
        #endregion
    }
}
