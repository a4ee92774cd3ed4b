/*
 * Shows a finished MateRx run's summary statistics and assumptions in a grid, next to a chart that
 * switches between an MSI bar chart and a scatter of male and female MK or KV values. The
 * constructor fills the grid once from the MateRx object, sets localized captions and draws the
 * MSI chart to match the radio button that starts checked. Toggling the radio buttons redraws the
 * shared chart through plotMSI or plotMK, and plotMK draws through DoMultiPlotScatter. The Edit
 * button sets DialogResult to Ignore, which closes the form when it was opened with ShowDialog.
 * Export writes the grid through frmGenetics.ExportTXTTable, and double-clicking the chart opens
 * it in a separate frmGraph window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using PMxCoreData;
using C1.Win.C1Chart;
using MateRxApp;

namespace PMx
{
    public class frmMateRxViewSettings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the string library used for the grid labels and the chart titles.
        /// </summary>
        private PMxProject m_Project;
        /// <summary>
        /// Holds the data shown on this form: the statistics, the assumptions, the MSI bin counts
        /// and the male and female lists. The chart methods read it again on every redraw.
        /// </summary>
        private MateRxType m_MateRx;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnMateRxExportSettings;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMateRxSettingsStats;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnMateRxSettingsEdit;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private Panel panel5;
        private C1Chart chartMSI;
        private System.Windows.Forms.LinkLabel lblMateRxAdvancedSettings;
        private RadioButton rbMSI;
        private RadioButton rbMK;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmMateRxViewSettings(PMxProject proj, MateRxType mateRx)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Replaces the designer font with an italic, underlined version of the form's own
            // font, so the link takes the form's typeface and size.
            lblMateRxAdvancedSettings.Font = new Font(this.Font, FontStyle.Italic | FontStyle.Underline);
            m_Project = proj;
            m_MateRx = mateRx;
            
            // add controls for settings
            fgMateRxSettingsStats.Rows.Count = 13;
            // The grid has 13 rows and 4 columns, none of them fixed, so headers are ordinary
            // cells. Rows 0 to 4 form the statistics table, row 5 stays blank as a spacer, and
            // rows 6 to 12 list the parameters.
            fgMateRxSettingsStats.Cols.Count = 4;
            fgMateRxSettingsStats.Cols.Fixed = 0;
            fgMateRxSettingsStats.Rows.Fixed = 0;
            fgMateRxSettingsStats[0, 1] = m_Project.StringLibrary.LookupValueFromKey("Minimum");
            fgMateRxSettingsStats[0, 2] = m_Project.StringLibrary.LookupValueFromKey("Mean");
            fgMateRxSettingsStats[0, 3] = m_Project.StringLibrary.LookupValueFromKey("Maximum");
            fgMateRxSettingsStats[1, 0] = m_Project.StringLibrary.LookupValueFromKey("Delta GD");
            fgMateRxSettingsStats[2, 0] = m_Project.StringLibrary.LookupValueFromKey("GV Diff");
            fgMateRxSettingsStats[3, 0] = m_Project.StringLibrary.LookupValueFromKey("Inbr. Coeff");
            // Only the label for row 4 depends on the genetic value type; the numbers always come
            // from GVStats.
            if (m_MateRx.GeneticValueType == MateRxEnums.GeneticValueType.Mean_Kinship)
            {
                fgMateRxSettingsStats[4, 0] = m_Project.StringLibrary.LookupValueFromKey("Mean Kinship");
            }
            else
            {
                fgMateRxSettingsStats[4, 0] = m_Project.StringLibrary.LookupValueFromKey("Kinship Value");
            }
            // Custom format with four decimals, so 0.12345678 shows as "0.1235". ToString uses the
            // current culture, so the decimal separator can vary.
            string sFormat = "0.0000";
            // Each statistics row shows the min, mean and max of the matching GlobalStats, in
            // columns 1, 2 and 3.
            fgMateRxSettingsStats[1, 1] = m_MateRx.Delta_GDStats.GlobalStats.min.ToString(sFormat);
            fgMateRxSettingsStats[1, 2] = m_MateRx.Delta_GDStats.GlobalStats.mean.ToString(sFormat);
            fgMateRxSettingsStats[1, 3] = m_MateRx.Delta_GDStats.GlobalStats.max.ToString(sFormat);
            fgMateRxSettingsStats[2, 1] = m_MateRx.GV_DiffStats.GlobalStats.min.ToString(sFormat);
            fgMateRxSettingsStats[2, 2] = m_MateRx.GV_DiffStats.GlobalStats.mean.ToString(sFormat);
            fgMateRxSettingsStats[2, 3] = m_MateRx.GV_DiffStats.GlobalStats.max.ToString(sFormat);
            fgMateRxSettingsStats[3, 1] = m_MateRx.FStats.GlobalStats.min.ToString(sFormat);
            fgMateRxSettingsStats[3, 2] = m_MateRx.FStats.GlobalStats.mean.ToString(sFormat);
            fgMateRxSettingsStats[3, 3] = m_MateRx.FStats.GlobalStats.max.ToString(sFormat);
            fgMateRxSettingsStats[4, 1] = m_MateRx.GVStats.GlobalStats.min.ToString(sFormat);
            fgMateRxSettingsStats[4, 2] = m_MateRx.GVStats.GlobalStats.mean.ToString(sFormat);
            fgMateRxSettingsStats[4, 3] = m_MateRx.GVStats.GlobalStats.max.ToString(sFormat);
            // In the parameter rows, column 1 holds the enum values turned into text by ToString,
            // so they show member names and are not looked up in the string library.
            fgMateRxSettingsStats[6, 0] = m_Project.StringLibrary.LookupValueFromKey("Parameters");
            fgMateRxSettingsStats[6, 1] = m_Project.StringLibrary.LookupValueFromKey("Settings");
            fgMateRxSettingsStats[7, 0] = m_Project.StringLibrary.LookupValueFromKey("F break point");
            fgMateRxSettingsStats[7, 1] = m_MateRx.MateRx_Assumptions.F_BreakpointMethod.ToString();
            fgMateRxSettingsStats[8, 0] = m_Project.StringLibrary.LookupValueFromKey("Genetic Value Type");
            fgMateRxSettingsStats[8, 1] = m_MateRx.MateRx_Assumptions.GeneticValueType.ToString();
            fgMateRxSettingsStats[9, 0] = m_Project.StringLibrary.LookupValueFromKey("GV Diff Method");
            fgMateRxSettingsStats[9, 1] = m_MateRx.MateRx_Assumptions.GV_Diff_Method.ToString();
            fgMateRxSettingsStats[10, 0] = m_Project.StringLibrary.LookupValueFromKey("MSI Method");
            fgMateRxSettingsStats[10, 1] = m_MateRx.MateRx_Assumptions.MSIMethod.ToString();
            fgMateRxSettingsStats[11, 0] = m_Project.StringLibrary.LookupValueFromKey("For Unknown Sexes");
            fgMateRxSettingsStats[11, 1] = m_MateRx.MateRx_Assumptions.HandleUNKSexMethod.ToString();
            fgMateRxSettingsStats[12, 0] = m_Project.StringLibrary.LookupValueFromKey("How UNKs affect MSI");
            fgMateRxSettingsStats[12, 1] = m_MateRx.MateRx_Assumptions.Unknown_Genes_Method.ToString();

            // Centres columns 1 to 3, both normal and fixed alignment; column 0 keeps its default
            // alignment.
            for (int i = 1; i < 4; i++)
            {
                fgMateRxSettingsStats.Cols[i].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
                fgMateRxSettingsStats.Cols[i].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterBottom;
            }

            // Runs after every cell is filled, so the column widths fit the final text.
            fgMateRxSettingsStats.AutoSizeCols();
       
            //plot distribution of MSI values
            rbMSI.Text = PMxWarning.StringLibrary.LookupValueFromKey("Plot MSIs");
            // The caption for the second radio button follows the assumptions' genetic value type,
            // which matches the choice plotMK makes between KV and MK.
            if (m_MateRx.MateRx_Assumptions.GeneticValueType == MateRxEnums.GeneticValueType.Mean_Kinship)
            {
                rbMK.Text = PMxWarning.StringLibrary.LookupValueFromKey("Plot MK distributions");
            }
            else
            {
                rbMK.Text = PMxWarning.StringLibrary.LookupValueFromKey("Plot KV distributions");
            }
            // rbMSI starts checked in the designer, so the MSI chart drawn first agrees with the
            // radio state.
            plotMSI();
            proj.StringLibrary.SetStringsForForm(this);
            // Set after SetStringsForForm, so this text is the one the link keeps.
            lblMateRxAdvancedSettings.Text = PMxWarning.StringLibrary.LookupValueFromKey("Advanced") + "...";
        }

        /// <summary>
        /// plot the distribution of MSI values
        /// </summary>
        private void plotMSI()
        {
            // plotMSI also runs when switching back from the scatter view, which fixes the X
            // bounds and hides tick labels. It does not set those itself and relies on Reset to
            // return the chart to its defaults.
            chartMSI.Reset();
            List<double> xVal = new List<double>();
            List<double> yVal = new List<double>();
            // Seven bins: bin i-1 becomes the bar at x = i, so bin 0 sits at x = 1 and bin 6 at x
            // = 7. GetBinCounts_MSI must hold at least seven counts.
            for (int i = 1; i <= 7; i++)
            {
                xVal.Add(i);
                yVal.Add(m_MateRx.GetBinCounts.GetBinCounts_MSI[i - 1]);
            }
            chartMSI.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
            chartMSI.Header.Text = m_Project.StringLibrary.LookupValueFromKey("Distribution of MSI values");
            chartMSI.Header.Visible = true;
            // Clears the old series so the chart holds exactly the one series added below.
            chartMSI.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartMSI.ChartArea.AxisX.ValueLabels.Clear();
            chartMSI.ChartArea.AxisX.Text = m_Project.StringLibrary.LookupValueFromKey("MSI");
            chartMSI.ChartArea.AxisY.Text = m_Project.StringLibrary.LookupValueFromKey("Frequency");
            ChartDataSeries plotSeries;
            plotSeries = new ChartDataSeries();
            chartMSI.ChartGroups.Group0.ChartData.SeriesList.Add(plotSeries);
            plotSeries.LineStyle.Thickness = 2;
            plotSeries.LineStyle.Color = Color.Blue;
            for (int i = 0; i < xVal.Count; i++)
            {
                plotSeries.X.Add(xVal[i]);
                plotSeries.Y.Add(yVal[i]);
            }
        }

        /// <summary>
        /// plot the distribution of MK values, or of KV values when the genetic value type is
        /// Kinship Value
        /// </summary>
        private void plotMK()
        {
            // Chooses KVDynamic over MKDynamic for every individual when the type is
            // Kinship_Value; any other type plots MK.
            bool kv = m_MateRx.MateRx_Assumptions.GeneticValueType == MateRxEnums.GeneticValueType.Kinship_Value;
            // Unseeded, so the jitter changes on every redraw.
            System.Random seed = new Random();
            double temp;
            // NextDouble lies in [0,1), so dividing by 20 gives an offset in [0,0.05). A draw of
            // 0.6 places a male at x = 1.03; females sit near 2 the same way.
            double maxJitter = 20;
            // Index 0 holds males and index 1 holds females. xyData_Avg holds jittered x positions
            // and xyData holds the values, paired element by element.
            List<List<double>> xyData = new List<List<double>>();
            List<List<double>> xyData_Avg = new List<List<double>>();

            // for males
            List<double> curData = new List<double>();
            List<double> curData_Avg = new List<double>();
            foreach (Individual indiv in m_MateRx.ilMateRxMales)
            {
                temp = seed.NextDouble() / maxJitter;
                curData_Avg.Add(1 + temp);
                curData.Add(kv ? indiv.KVDynamic : indiv.MKDynamic);
            }
            xyData_Avg.Add(curData_Avg);
            xyData.Add(curData);

            // for females
            curData = new List<double>();
            curData_Avg = new List<double>();
            foreach (Individual indiv in m_MateRx.ilMateRxFemales)
            {
                temp = seed.NextDouble() / maxJitter;
                curData_Avg.Add(2 + temp);
                curData.Add(kv ? indiv.KVDynamic : indiv.MKDynamic);
            }
            xyData_Avg.Add(curData_Avg);
            xyData.Add(curData);

            string plotGraphTitle = "";
            string yAxisTitle = "";
            if (m_MateRx.MateRx_Assumptions.GeneticValueType == MateRxEnums.GeneticValueType.Kinship_Value)
            {
                plotGraphTitle = yAxisTitle = "KV";
            }
            else
            {
                plotGraphTitle = yAxisTitle = "MK";
            }
            // The spaces push the two words apart, so the axis title sits roughly under the male
            // and female columns.
            string graphLegend = PMxWarning.StringLibrary.LookupValueFromKey("Males") + "                    " +
                PMxWarning.StringLibrary.LookupValueFromKey("Females");
            // A range of 0.5 to 2.5 leaves half a unit of margin around the columns at 1 and 2.
            double xMin = 0.5;
            double xMax = 2.5;
            // The jittered positions go in as xData and the kinship values as yData. The legend
            // text becomes the X-axis title.
            DoMultiPlotScatter(chartMSI, plotGraphTitle, graphLegend, yAxisTitle, xMin, xMax, xyData_Avg, xyData);
        }

        /// <summary>
        /// KeyPreview is set on the form, so F1 reaches this handler even when a child control has
        /// focus.
        /// </summary>
        private void frmMateRxViewSettings_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PMxHelp.LaunchHelp("MateRxViewSettings");
            }
        }

        /// <summary>
        /// when the user chooses to edit the settings for the simulation
        /// </summary>
        private void btnMateRxSettingsEdit_Click(object sender, System.EventArgs e)
        {
            // Ignore tells the code that opened this form that the user wants to edit the
            // settings.
            this.DialogResult = DialogResult.Ignore;
        }

        private void label3_Click(object sender, EventArgs e)
        {
            frmMateRxViewAdvancedSettings frmST = new frmMateRxViewAdvancedSettings(m_Project, m_MateRx);
            frmST.ShowDialog();
            if (this.DialogResult == DialogResult.Ignore)
            {
                this.btnMateRxExportSettings_Click(null, null);
            }
        }

        private void btnMateRxExportSettings_Click(object sender, System.EventArgs e)
        {
            // call a static method to display a file save name, collect the text for the grid in comma delimited
            // format and save it to a file
            frmGenetics.ExportTXTTable(fgMateRxSettingsStats);
        }
        /// <summary>
        /// when the user wants to expand the plots
        /// </summary>
        private void chart_DoubleClick(object sender, System.EventArgs e)
        {
            // The chart is passed as a serialized string, so the window opened by Show works from
            // the chart's state at the time of the double-click.
            string chartstring = ((C1Chart)sender).SaveChartToString();
            frmGraph plot = new frmGraph(chartstring, m_Project);
            plot.Show();
        }
        private void lblMateRxAdvancedSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmMateRxViewAdvancedSettings frmST = new frmMateRxViewAdvancedSettings(m_Project, m_MateRx);
            // Ignore returned by the advanced dialog triggers an export of this form's grid.
            DialogResult advResult = frmST.ShowDialog();
            if (advResult == DialogResult.Ignore)
            {
                this.btnMateRxExportSettings_Click(null, null);
            }
        }

        /// <summary>
        /// Only rbMK has this handler. The two radio buttons share panel5, so checking either one
        /// changes rbMK's state and fires it, and rbMSI.Checked decides which plot to draw.
        /// </summary>
        private void rbMK_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMSI.Checked)
            {
                plotMSI();
            }
            else
            {
                plotMK();
            }
        }
        /// <summary>
        /// plot a scatter graph of xData by yData
        /// </summary>
        private void DoMultiPlotScatter(C1Chart chart, string title, string xTitle, string yTitle, double xMin, double xMax, List<List<double>> xData, List<List<double>> yData)
        {
            // Empty or unequal outer lists return without touching the chart, which keeps its
            // previous plot. Each inner yData list needs at least as many items as the matching
            // xData list.
            if (xData.Count == 0 || yData.Count == 0) return;
            if (xData.Count != yData.Count) return;
            chart.Visible = true;
            chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
            chart.Header.Text = title;
            chart.Header.Visible = true;
            chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
            chart.ChartArea.AxisX.ValueLabels.Clear();
            chart.ChartArea.AxisX.Text = xTitle;
            // Turning off automatic bounds makes the given xMin and xMax stick. Jitter does not
            // shift the view.
            chart.ChartArea.AxisX.AutoMax = false;
            chart.ChartArea.AxisX.AutoMin = false;
            chart.ChartArea.AxisX.Min = xMin;
            chart.ChartArea.AxisX.Max = xMax;
            chart.ChartArea.AxisY.Text = yTitle;
            // A single series is created once and every outer list's points are appended to it, so
            // all groups share the same red box symbols and have no connecting lines.
            ChartDataSeries plotSeries = new ChartDataSeries();
            for (int i = 0; i < xData.Count; i++)
            {
                chart.ChartGroups.Group0.ChartData.SeriesList.Add(plotSeries);
                plotSeries.SymbolStyle.Shape = C1.Win.C1Chart.SymbolShapeEnum.Box;
                plotSeries.SymbolStyle.Color = System.Drawing.Color.Red;
                plotSeries.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.None;
                for (int ii = 0; ii < xData[i].Count; ii++)
                {
                    plotSeries.X.Add(xData[i][ii]);
                    plotSeries.Y.Add(yData[i][ii]);
                }
            }
            // The X positions are jittered group slots, not meaningful numbers, so tick labels are
            // hidden and the axis title names the groups.
            chart.ChartArea.AxisX.TickLabels = TickLabelsEnum.None;
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMateRxViewSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMateRxExportSettings = new System.Windows.Forms.Button();
            this.fgMateRxSettingsStats = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblMateRxAdvancedSettings = new System.Windows.Forms.LinkLabel();
            this.btnMateRxSettingsEdit = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chartMSI = new C1.Win.C1Chart.C1Chart();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbMSI = new System.Windows.Forms.RadioButton();
            this.rbMK = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxSettingsStats)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartMSI)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1152, 16);
            this.panel1.TabIndex = 0;
            // 
            // btnMateRxExportSettings
            // 
            this.btnMateRxExportSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMateRxExportSettings.Location = new System.Drawing.Point(139, 455);
            this.btnMateRxExportSettings.Margin = new System.Windows.Forms.Padding(4);
            this.btnMateRxExportSettings.Name = "btnMateRxExportSettings";
            this.btnMateRxExportSettings.Size = new System.Drawing.Size(65, 30);
            this.btnMateRxExportSettings.TabIndex = 4;
            this.btnMateRxExportSettings.Text = "Export";
            this.btnMateRxExportSettings.UseVisualStyleBackColor = true;
            this.btnMateRxExportSettings.Click += new System.EventHandler(this.btnMateRxExportSettings_Click);
            // 
            // fgMateRxSettingsStats
            // 
            this.fgMateRxSettingsStats.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fgMateRxSettingsStats.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fgMateRxSettingsStats.ColumnInfo = "10,0,1,0,0,90,Columns:";
            this.fgMateRxSettingsStats.Dock = System.Windows.Forms.DockStyle.Top;
            this.fgMateRxSettingsStats.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.fgMateRxSettingsStats.Location = new System.Drawing.Point(0, 0);
            this.fgMateRxSettingsStats.Margin = new System.Windows.Forms.Padding(4);
            this.fgMateRxSettingsStats.Name = "fgMateRxSettingsStats";
            this.fgMateRxSettingsStats.Rows.DefaultSize = 23;
            this.fgMateRxSettingsStats.Size = new System.Drawing.Size(552, 298);
            this.fgMateRxSettingsStats.StyleInfo = resources.GetString("fgMateRxSettingsStats.StyleInfo");
            this.fgMateRxSettingsStats.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.fgMateRxSettingsStats);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 16);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(552, 481);
            this.panel2.TabIndex = 1;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblMateRxAdvancedSettings);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 415);
            this.panel4.Margin = new System.Windows.Forms.Padding(4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(552, 66);
            this.panel4.TabIndex = 2;
            // 
            // lblMateRxAdvancedSettings
            // 
            this.lblMateRxAdvancedSettings.AutoSize = true;
            this.lblMateRxAdvancedSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMateRxAdvancedSettings.Location = new System.Drawing.Point(325, 31);
            this.lblMateRxAdvancedSettings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMateRxAdvancedSettings.Name = "lblMateRxAdvancedSettings";
            this.lblMateRxAdvancedSettings.Size = new System.Drawing.Size(63, 17);
            this.lblMateRxAdvancedSettings.TabIndex = 0;
            this.lblMateRxAdvancedSettings.TabStop = true;
            this.lblMateRxAdvancedSettings.Text = "Details...";
            this.lblMateRxAdvancedSettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMateRxAdvancedSettings_LinkClicked);
            // 
            // btnMateRxSettingsEdit
            // 
            this.btnMateRxSettingsEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMateRxSettingsEdit.Location = new System.Drawing.Point(11, 455);
            this.btnMateRxSettingsEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnMateRxSettingsEdit.Name = "btnMateRxSettingsEdit";
            this.btnMateRxSettingsEdit.Size = new System.Drawing.Size(65, 30);
            this.btnMateRxSettingsEdit.TabIndex = 6;
            this.btnMateRxSettingsEdit.Text = "Edit";
            this.btnMateRxSettingsEdit.UseVisualStyleBackColor = true;
            this.btnMateRxSettingsEdit.Click += new System.EventHandler(this.btnMateRxSettingsEdit_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chartMSI);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(552, 16);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(600, 481);
            this.panel3.TabIndex = 7;
            // 
            // chartMSI
            // 
            this.chartMSI.BackColor = System.Drawing.Color.Transparent;
            this.chartMSI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartMSI.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.chartMSI.Location = new System.Drawing.Point(0, 0);
            this.chartMSI.Margin = new System.Windows.Forms.Padding(4);
            this.chartMSI.Name = "chartMSI";
            this.chartMSI.PropBag = resources.GetString("chartMSI.PropBag");
            this.chartMSI.Size = new System.Drawing.Size(600, 415);
            this.chartMSI.TabIndex = 12;
            this.chartMSI.DoubleClick += new System.EventHandler(this.chart_DoubleClick);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbMSI);
            this.panel5.Controls.Add(this.rbMK);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 415);
            this.panel5.Margin = new System.Windows.Forms.Padding(4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(600, 66);
            this.panel5.TabIndex = 3;
            // 
            // rbMSI
            // 
            this.rbMSI.AutoSize = true;
            this.rbMSI.Checked = true;
            this.rbMSI.Location = new System.Drawing.Point(147, 23);
            this.rbMSI.Margin = new System.Windows.Forms.Padding(4);
            this.rbMSI.Name = "rbMSI";
            this.rbMSI.Size = new System.Drawing.Size(80, 21);
            this.rbMSI.TabIndex = 1;
            this.rbMSI.TabStop = true;
            this.rbMSI.Text = "Plot MSI";
            this.rbMSI.UseVisualStyleBackColor = true;
            // 
            // rbMK
            // 
            this.rbMK.AutoSize = true;
            this.rbMK.Location = new System.Drawing.Point(283, 23);
            this.rbMK.Margin = new System.Windows.Forms.Padding(4);
            this.rbMK.Name = "rbMK";
            this.rbMK.Size = new System.Drawing.Size(152, 21);
            this.rbMK.TabIndex = 0;
            this.rbMK.Text = "Plot MK Distribution";
            this.rbMK.UseVisualStyleBackColor = true;
            this.rbMK.CheckedChanged += new System.EventHandler(this.rbMK_CheckedChanged);
            // 
            // frmMateRxViewSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1152, 497);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.btnMateRxSettingsEdit);
            this.Controls.Add(this.btnMateRxExportSettings);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMateRxViewSettings";
            this.ShowIcon = false;
            this.Text = "MateRx Settings";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMateRxViewSettings_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.fgMateRxSettingsStats)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartMSI)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
