/*
 * Builds the custom graph tab of the demography form, switches it between life-table and census
 * modes, and handles importing a census file. SetTabGraphCustom creates the radio buttons and
 * check boxes in the shared lists rbList, cbList and the three census-type lists, sets their
 * defaults, hooks their change events and then opens life-table mode. setCustomGraphsToLifeTable
 * and setCustomGraphsToCensus refill the same table panels from those lists, relabel the shared
 * cbList boxes for the mode, apply defaults and redraw through chartCustomGraph. Both set doMethod
 * false before changing controls and true again just before charting. Importing a census replaces
 * CensusData and refreshes the census, overview and graph tabs.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace PMx
{
    public partial class frmDemography : Form
    {
        #region Graph Tabs
        /// <summary>
        /// Returns the index in CensusData.Year of the year typed in syear and redraws the census
        /// from it. For a Year list of 1990, 1991, 1992, "1991" gives index 1 and calls
        /// plotCensus(1991). Text that won't convert, such as "abc", throws into the catch, which
        /// calls plotCensus(0) and returns 0. A year that converts but is absent from the list is
        /// still plotted, and the -1 from IndexOf becomes 0. The reset-start button shows only when
        /// the result is past the first year.
        /// </summary>
        private int checkYrStart(string syear)
        {
            int newYear = 0;
            int iyear = 0;
            try
            {
                newYear = Convert.ToInt32(syear);
                // Year holds doubles, so the integer year is converted before IndexOf, which
                // matches by value equality.
                iyear = m_Demog.CensusData.Year.IndexOf(Convert.ToDouble(newYear));
                plotCensus(newYear);
            }
            catch
            {
                plotCensus(0);
                iyear = 0;
            }
            if (iyear == -1) { iyear = 0; }
            if (iyear == 0)
            {
                btnCensusResetYearStart.Visible = false;
            }
            else
            {
                btnCensusResetYearStart.Visible = true;
            }
            return iyear;
        }

        private void btnCensusImport_Click(object sender, EventArgs e)
        {
            // In string-editing mode a real click (sender not null) goes first to editPMxBtn; when
            // that returns true the click is consumed and no file dialog opens.
            if ((m_Project.edittingPMxStrings) && (sender != null))
            {
                if (m_Project.editPMxBtn(this.Name, (Button)sender)) { return; }
            }
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = m_Project.StringLibrary.LookupValueFromKey("Open") + " " + m_Project.StringLibrary.LookupValueFromKey("Census File");
            // Each filter entry is a label and a pattern joined by a bar; CSV comes first, so it
            // is the entry shown when the dialog opens.
            ofd.Filter = m_Project.StringLibrary.LookupValueFromKey("CSV Files") + " (*.csv)|*.csv" +
                           "|" + m_Project.StringLibrary.LookupValueFromKey("Text Files") + " (*.txt)|*.txt";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Keeps only the text after the last backslash or slash, so the stored name is a
                // file name without its folder.
                m_Project.Census1File = ofd.FileName.Substring(ofd.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                // The Census constructor reads the chosen file; if it or the copy throws, IsCensus
                // is set false. The copy goes into the working folder under the stored file name
                // and overwrites any file already there.
                try
                {
                    m_Demog.CensusData = new Demography.Census(m_Demog, m_Demog.Pop, ofd.FileName);
                    m_Demog.IsCensus = true;
                    System.IO.File.Copy(ofd.FileName, Demog.WorkingFolder + m_Project.Census1File, true);
                }
                catch
                {
                    m_Demog.IsCensus = false;
                }
                // The tabs are refreshed whether or not the load succeeded, so they pick up the
                // new IsCensus and CensusData.
                SetTabCensus();
                SetTabOverview();
                SetTabGraphs();     // always
                SetTabGraphCustom();// always
            }
        }

        private void SetTabGraphCustom()
        {
            // Nothing is built when graphsTab is negative.
            if (graphsTab < 0) { return; }

            // doMethod stays false while the controls are created and defaulted, and is set true
            // after the events are wired.
            doMethod = false;
            // Initial Tab Custom Graphs
            txtGraphPlotFrom.Text = "0";
            lblGraphsTotalsOnly.Text = "*" + m_Project.StringLibrary.LookupValueFromKey("Total N Only");
            lblGraphsTotalsOnly.Visible = false;
            rbGraphsBarAndLine.Visible = false;

            // SPARKS 1.5 and 1.6
            RadioButton rb0 = new RadioButton();
            // Ten radio buttons for the life-table variables; their texts are set later by
            // setCustomGraphsToLifeTable, and rbList[0] is the default choice.
            RadioButton rb1 = new RadioButton();
            RadioButton rb2 = new RadioButton();
            RadioButton rb3 = new RadioButton();
            RadioButton rb4 = new RadioButton();
            RadioButton rb5 = new RadioButton();
            RadioButton rb6 = new RadioButton();
            RadioButton rb7 = new RadioButton();
            RadioButton rb8 = new RadioButton();
            RadioButton rb9 = new RadioButton();
            rbList.Add(rb0);
            rbList.Add(rb1);
            rbList.Add(rb2);
            rbList.Add(rb3);
            rbList.Add(rb4);
            rbList.Add(rb5);
            rbList.Add(rb6);
            rbList.Add(rb7);
            rbList.Add(rb8);
            rbList.Add(rb9);
            rbList[0].Checked = true;
            cbShowLxCIs.Enabled = true;
            for (int i = 1; i < 10; i++) { rbList[i].Checked = false; }

            // Six boxes for SPARKS_156 census variables; only the first, N, starts checked.
            CheckBox cb10 = new CheckBox();
            CheckBox cb11 = new CheckBox();
            CheckBox cb12 = new CheckBox();
            CheckBox cb13 = new CheckBox();
            CheckBox cb14 = new CheckBox();
            CheckBox cb15 = new CheckBox();
            cb10.Text = "N";
            cb11.Text = m_Project.StringLibrary.LookupValueFromKey("Wild Born");
            cb12.Text = m_Project.StringLibrary.LookupValueFromKey("Captive Born");
            cb13.Text = m_Project.StringLibrary.LookupValueFromKey("Origin") + " ???";
            cb14.Text = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio");
            cb15.Text = "λ N";
            cbCensusGraphSPARKS156.Add(cb10);
            cbCensusGraphSPARKS156.Add(cb11);
            cbCensusGraphSPARKS156.Add(cb12);
            cbCensusGraphSPARKS156.Add(cb13);
            cbCensusGraphSPARKS156.Add(cb14);
            cbCensusGraphSPARKS156.Add(cb15);
            cbCensusGraphSPARKS156[0].Checked = true;
            for (int i = 1; i < 6; i++) { cbCensusGraphSPARKS156[i].Checked = false; }

            // SPARKS 1.7
            CheckBox cb20 = new CheckBox();
            // Seventeen boxes for SPARKS_16; setCustomGraphsToCensus puts the first ten in
            // tblGraphsVariables and the last seven, from Sex Ratio onward, in
            // tblGraphsCensusVariables2.
            CheckBox cb21 = new CheckBox();
            CheckBox cb22 = new CheckBox();
            CheckBox cb23 = new CheckBox();
            CheckBox cb24 = new CheckBox();
            CheckBox cb25 = new CheckBox();
            CheckBox cb26 = new CheckBox();
            CheckBox cb27 = new CheckBox();
            CheckBox cb28 = new CheckBox();
            CheckBox cb29 = new CheckBox();
            CheckBox cb30 = new CheckBox();
            CheckBox cb31 = new CheckBox();
            CheckBox cb32 = new CheckBox();
            CheckBox cb33 = new CheckBox();
            CheckBox cb34 = new CheckBox();
            CheckBox cb35 = new CheckBox();
            CheckBox cb36 = new CheckBox();
            cb20.Text = "N";
            cb21.Text = "# " + m_Project.StringLibrary.LookupValueFromKey("Institutions");
            cb22.Text = m_Project.StringLibrary.LookupValueFromKey("Births");
            cb23.Text = m_Project.StringLibrary.LookupValueFromKey("Deaths");
            cb24.Text = m_Project.StringLibrary.LookupValueFromKey("Captures");
            cb25.Text = m_Project.StringLibrary.LookupValueFromKey("Releases");
            cb26.Text = m_Project.StringLibrary.LookupValueFromKey("Imports");
            cb27.Text = m_Project.StringLibrary.LookupValueFromKey("Exports");
            cb28.Text = m_Project.StringLibrary.LookupValueFromKey("Stillbirths");
            cb29.Text = m_Project.StringLibrary.LookupValueFromKey("Lost");
            cb30.Text = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio");
            cb31.Text = m_Project.StringLibrary.LookupValueFromKey("Birth Sex Ratio");
            cb32.Text = "λ N";
            cb33.Text = "λ " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
            cb34.Text = m_Project.StringLibrary.LookupValueFromKey("Wild Born");
            cb35.Text = m_Project.StringLibrary.LookupValueFromKey("Captive Born");
            cb36.Text = m_Project.StringLibrary.LookupValueFromKey("Origin") + " ???";
            cbCensusGraphSPARKS16.Add(cb20);
            cbCensusGraphSPARKS16.Add(cb21);
            cbCensusGraphSPARKS16.Add(cb22);
            cbCensusGraphSPARKS16.Add(cb23);
            cbCensusGraphSPARKS16.Add(cb24);
            cbCensusGraphSPARKS16.Add(cb25);
            cbCensusGraphSPARKS16.Add(cb26);
            cbCensusGraphSPARKS16.Add(cb27);
            cbCensusGraphSPARKS16.Add(cb28);
            cbCensusGraphSPARKS16.Add(cb29);
            cbCensusGraphSPARKS16.Add(cb30);
            cbCensusGraphSPARKS16.Add(cb31);
            cbCensusGraphSPARKS16.Add(cb32);
            cbCensusGraphSPARKS16.Add(cb33);
            cbCensusGraphSPARKS16.Add(cb34);
            cbCensusGraphSPARKS16.Add(cb35);
            cbCensusGraphSPARKS16.Add(cb36);
            cbCensusGraphSPARKS16[0].Checked = true;
            for (int i = 1; i < 17; i++) { cbCensusGraphSPARKS16[i].Checked = false; }

            // Moves
            CheckBox cb40 = new CheckBox();
            // Eleven boxes for Moves; the first eight go in the main table and the last three
            // (Wild Born, Captive Born, Origin) in the second table.
            CheckBox cb41 = new CheckBox();
            CheckBox cb42 = new CheckBox();
            CheckBox cb43 = new CheckBox();
            CheckBox cb44 = new CheckBox();
            CheckBox cb45 = new CheckBox();
            CheckBox cb46 = new CheckBox();
            CheckBox cb47 = new CheckBox();
            CheckBox cb48 = new CheckBox();
            CheckBox cb49 = new CheckBox();
            CheckBox cb50 = new CheckBox();
            cb40.Text = "N";
            cb41.Text = m_Project.StringLibrary.LookupValueFromKey("Births");
            cb42.Text = m_Project.StringLibrary.LookupValueFromKey("Deaths");
            cb43.Text = m_Project.StringLibrary.LookupValueFromKey("Lost");
            cb44.Text = m_Project.StringLibrary.LookupValueFromKey("Sex Ratio");
            cb45.Text = m_Project.StringLibrary.LookupValueFromKey("Birth Sex Ratio");
            cb46.Text = "λ N";
            cb47.Text = "λ " + m_Project.StringLibrary.LookupValueFromKey("Captive Born");
            cb48.Text = m_Project.StringLibrary.LookupValueFromKey("Wild Born");
            cb49.Text = m_Project.StringLibrary.LookupValueFromKey("Captive Born");
            cb50.Text = m_Project.StringLibrary.LookupValueFromKey("Origin") + " ???";
            cbCensusGraphMoves.Add(cb40);
            cbCensusGraphMoves.Add(cb41);
            cbCensusGraphMoves.Add(cb42);
            cbCensusGraphMoves.Add(cb43);
            cbCensusGraphMoves.Add(cb44);
            cbCensusGraphMoves.Add(cb45);
            cbCensusGraphMoves.Add(cb46);
            cbCensusGraphMoves.Add(cb47);
            cbCensusGraphMoves.Add(cb48);
            cbCensusGraphMoves.Add(cb49);
            cbCensusGraphMoves.Add(cb50);
            cbCensusGraphMoves[0].Checked = true;
            for (int i = 1; i < 11; i++) { cbCensusGraphMoves[i].Checked = false; }

            // Common to All Three Above
            CheckBox cb60 = new CheckBox();
            // Four boxes shared by both modes, with texts set per mode: Actual Data, Model Data,
            // Males, Females for life tables and Total, Males, Females, unknown sex for census.
            // These defaults leave the first off and the other three on.
            CheckBox cb61 = new CheckBox();
            CheckBox cb62 = new CheckBox();
            CheckBox cb63 = new CheckBox();
            cbList.Add(cb60);
            cbList.Add(cb61);
            cbList.Add(cb62);
            cbList.Add(cb63);
            cbList[0].Checked = false;
            cbList[1].Checked = true;
            cbList[2].Checked = true;
            cbList[3].Checked = true;
            
            // Do Initial Settings
            rbGraphsLifeTableType.Checked = true;

            // Set Events
            if (IsfrmDemographyInitialized == false)
            {
                // Every radio button and variable box in all five lists shares the one handler
                // rbListCheckChanged; these subscriptions are made only while
                // IsfrmDemographyInitialized is false.
                for (int i = 0; i < 10; i++) { rbList[i].CheckedChanged += new EventHandler(rbListCheckChanged); }
                for (int i = 0; i < 6; i++) { cbCensusGraphSPARKS156[i].CheckedChanged += new EventHandler(rbListCheckChanged); }
                for (int i = 0; i < 17; i++) { cbCensusGraphSPARKS16[i].CheckedChanged += new EventHandler(rbListCheckChanged); }
                for (int i = 0; i < 11; i++) { cbCensusGraphMoves[i].CheckedChanged += new EventHandler(rbListCheckChanged); }
                for (int i = 0; i < 4; i++) { cbList[i].CheckedChanged += new EventHandler(rbListCheckChanged); }
                // On the first build this handler is attached after rbGraphsLifeTableType was
                // checked above, so that setting does not run it.
                rbGraphsLifeTableType.CheckedChanged += new EventHandler(rbGraphsLifeTableType_CheckedChanged);
            }
            doMethod = true;
            // Life-table mode is the starting view; the census choice is enabled only when
            // CensusData exists.
            setCustomGraphsToLifeTable();
            if (m_Demog.CensusData == null) { rbGraphsCensusType.Enabled = false; }
            else{ rbGraphsCensusType.Enabled = true; }
        }

        /// <summary>
        /// Puts the custom graph panel in life-table mode: it relabels the headings, reloads the
        /// ten variable radio buttons into tblGraphsVariables, relabels cbList as data source and
        /// sex filters, hides the census year controls, applies defaults and draws the chart.
        /// </summary>
        private void setCustomGraphsToLifeTable()
        {
            // Set Label Annotation
            doMethod = false;
            lblGraphsType.Text = m_Project.StringLibrary.LookupValueFromKey("Life Table Graphs");
            lblGraphsPlotVariables.Text = m_Project.StringLibrary.LookupValueFromKey("Variable to Plot") + ":";
            lblGraphsFor.Text = m_Project.StringLibrary.LookupValueFromKey("Plot Variable For") + ":";
            // Set Mx, Qx, Px, etc. Choices
            tblGraphsVariables.Controls.Clear();
            // Lx, Mx, Px, Qx, Ex, Vx, Cx and LxMx are fixed symbols, so only the two risk variants
            // go through the string library.
            rbList[0].Text = "Lx";
            rbList[1].Text = "Mx";
            rbList[2].Text = "Px";
            rbList[3].Text = "Qx";
            rbList[4].Text = "Ex";
            rbList[5].Text = "Vx";
            rbList[6].Text = "Cx";
            rbList[7].Text = "LxMx";
            rbList[8].Text = m_Project.StringLibrary.LookupValueFromKey("Risk Qx");
            rbList[9].Text = m_Project.StringLibrary.LookupValueFromKey("Risk Mx");
            // With continuous birth flow, Lx and Px are tagged as mid-interval values.
            if (m_Demog.DemoAssumptions.BirthFlowType == Demography.DemoEnums.BirthFlowType.Continuous)
            {
                string tmpLegend = " (" + m_Project.StringLibrary.LookupValueFromKey("Mid") + ")";
                rbList[0].Text += tmpLegend;
                rbList[2].Text += tmpLegend;
            }
            // Adding the radio buttons to one table panel makes them one mutually exclusive group,
            // since WinForms radio buttons in the same container uncheck each other.
            for (int i = 0; i < 10; i++) { tblGraphsVariables.Controls.Add(rbList[i]); }
            cbShowLxCIs.Text = m_Project.StringLibrary.LookupValueFromKey("Show Lx CIs");

            // Set Actual/Model/Male/Female
            tblGraphMaleFemale.Controls.Clear();
            for (int i = 0; i < 4; i++) { tblGraphMaleFemale.Controls.Add(cbList[i]); }
            cbList[0].Text = m_Project.StringLibrary.LookupValueFromKey("Actual Data");
            cbList[1].Text = m_Project.StringLibrary.LookupValueFromKey("Model Data");
            cbList[2].Text = m_Project.StringLibrary.LookupValueFromKey("Males");
            cbList[3].Text = m_Project.StringLibrary.LookupValueFromKey("Females");
            // When only one sex has a life table, the other sex's box is disabled and the
            // available one is checked. With no male table, for example, Males is disabled and
            // Females checked.
            if (m_Demog.IsMaleLifeTable == false)
            {
                cbList[2].Enabled = false;
                cbList[3].Checked = true;
            }
            if (m_Demog.IsFemaleLifeTable == false)
            {
                cbList[3].Enabled = false;
                cbList[2].Checked = true;
            }

            //  Set Using-Census Clutter Off
            lblGraphPlotFrom.Visible = false;
            // The plot-from-year controls, the back-to-first-year button and panel49 are hidden
            // here; setCustomGraphsToCensus shows the year controls again.
            txtGraphPlotFrom.Visible = false;
            btnGraphUpdateChart.Visible = false;
            btnGraphsGoBackToFirstYear.Visible = false;
            panel49.Visible = false;
            //  Set Defaults
            customGraphClear();
            // After customGraphClear the defaults are Lx and Model Data. Males is added only when
            // both sex tables exist; otherwise the single sex checked above stays selected.
            rbList[0].Checked = true;
            cbList[1].Checked = true;
            if ((m_Demog.IsMaleLifeTable == true) && (m_Demog.IsFemaleLifeTable == true))
            {
                cbList[2].Checked = true;
            }
            doMethod = true;
            // Chart
            chartCustomGraph();
        }

        /// <summary>
        /// Puts the custom graph panel in census mode: it loads the variable boxes that match the
        /// census type, relabels cbList as Total, Males, Females and unknown sex, shows the
        /// plot-from-year controls preset to the earliest census year, applies defaults and draws
        /// the chart.
        /// </summary>
        private void setCustomGraphsToCensus()
        {
            // Set Label Annotation
            doMethod = false;
            PMxCoreData.PMxWarning wrn = new PMxCoreData.PMxWarning();
            // Without census data a warning is shown and the method returns before any control is
            // changed.
            if (m_Demog.CensusData == null)
            {
                wrn.Title = "Census Error"; wrn.Message = "Census not available"; wrn.DisplayMessage(); return;
            }
            lblGraphsType.Text = m_Project.StringLibrary.LookupValueFromKey("Census Graphs");
            lblGraphsPlotVariables.Text = m_Project.StringLibrary.LookupValueFromKey("Variable(s) to Plot") + ":";
            lblGraphsFor.Text = m_Project.StringLibrary.LookupValueFromKey("Plot Variable(s) For") + ":";
            // Set Census-Type Variables
            tblGraphsVariables.Controls.Clear();
            // Placement depends on census type: SPARKS_156 puts all six boxes in one table and
            // hides the second table, while SPARKS_16 and Moves split their boxes across both
            // tables.
            if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.SPARKS_156)
            {
                panel49.Visible = false;
                tblGraphsCensusVariables2.Visible = false;
                for (int i = 0; i < 6; i++) { tblGraphsVariables.Controls.Add(cbCensusGraphSPARKS156[i]); }
            }
            else if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.SPARKS_16)
            {
                panel49.Visible = true;
                tblGraphsCensusVariables2.Visible = true;
                for (int i = 0; i < 10; i++) { tblGraphsVariables.Controls.Add(cbCensusGraphSPARKS16[i]); }
                for (int i = 10; i < 17; i++) { tblGraphsCensusVariables2.Controls.Add(cbCensusGraphSPARKS16[i]); }
            }
            else if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.Moves)
            {
                panel49.Visible = true;
                tblGraphsCensusVariables2.Visible = true;
                for (int i = 0; i < 8; i++) { tblGraphsVariables.Controls.Add(cbCensusGraphMoves[i]); }
                for (int i = 8; i < 11; i++) { tblGraphsCensusVariables2.Controls.Add(cbCensusGraphMoves[i]); }
            }

            // Set Census-Same Males/Females regardless of Sex Types
            for (int i = 0; i < 4; i++) { tblGraphMaleFemale.Controls.Add(cbList[i]); }
            cbList[0].Text = m_Project.StringLibrary.LookupValueFromKey("Total");
            cbList[1].Text = m_Project.StringLibrary.LookupValueFromKey("Males");
            cbList[2].Text = m_Project.StringLibrary.LookupValueFromKey("Females");
            cbList[3].Text = m_Project.StringLibrary.LookupValueFromKey("??? Sex");
            // Year[0] is taken as the earliest census year, both in the label and as the starting
            // value of the plot-from box.
            lblGraphPlotFrom.Text = m_Project.StringLibrary.LookupValueFromKey("Plot from year (Earliest = ") + m_Demog.CensusData.Year[0].ToString() + "):";
            // Make Census Start At Year-If-Critical
            lblGraphPlotFrom.Visible = true;
            txtGraphPlotFrom.Text = m_Demog.CensusData.Year[0].ToString();
            txtGraphPlotFrom.Visible = true;
            btnGraphUpdateChart.Visible = true;
            //  Set Defaults
            customGraphClear();
            // The defaults are the first variable, N, of the active census type plus Total only,
            // with the three sex boxes cleared.
            if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.SPARKS_156) { cbCensusGraphSPARKS156[0].Checked = true; }
            else if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.SPARKS_16) { cbCensusGraphSPARKS16[0].Checked = true; }
            else if (m_Demog.CensusData.CensusType == Demography.DemoEnums.CensusType.Moves) { cbCensusGraphMoves[0].Checked = true; }
            cbList[0].Checked = true;
            for (int i = 1; i < 4; i++) { cbList[i].Checked = false; }
            doMethod = true;
            chartCustomGraph();
        }
        #endregion
    }
}
