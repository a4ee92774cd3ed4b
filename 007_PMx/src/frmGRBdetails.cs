/*
 * Window showing a small summary table. The constructor sizes the grid to 5 by 5 with one bold
 * fixed header row. It writes the column headings Set, N, GD, FGS and Avg G, and the row labels
 * Population, Core Set, Available and GRB. The remaining cells are left empty.
 */
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;

namespace PMx
{
    public partial class frmGRBdetails : Form
    {
        #region References
        private frmMain mainForm;
        #endregion
        public frmGRBdetails(System.Windows.Forms.Form callingForm)
        {
            // This is null when the caller is not a frmMain.
            mainForm = callingForm as frmMain;
            InitializeComponent();
            this.fgResults.Styles.Add("bold").Font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            this.fgResults.Cols.Count = 5;
            this.fgResults.Rows.Count = 5;
            // Only row 0 is fixed, so it holds the headings and rows 1 to 4 carry the set labels.
            this.fgResults.Rows.Fixed = 1;
            this.fgResults.Rows[0].Style = this.fgResults.Styles["bold"];
            this.fgResults.SetCellStyle(0, 0, this.fgResults.Styles["bold"]);
            int i = 0;
            int j = 0;
            this.fgResults[i, j++] = "Set";
            this.fgResults[i, j++] = "N";
            this.fgResults[i, j++] = "GD";
            this.fgResults[i, j++] = "FGS";
            this.fgResults[i, j++] = "Avg G";
            i = 1;
            this.fgResults[i++, 0] = "Population";
            this.fgResults[i++, 0] = "Core Set";
            this.fgResults[i++, 0] = "Available";
            this.fgResults[i++, 0] = "GRB";
            // Runs after all labels are written, so the column widths fit the text.
            this.fgResults.AutoSizeCols();
        }
    }
}
