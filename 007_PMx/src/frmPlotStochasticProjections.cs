/*
 * Displays the stochastic population projections held in the project's demography summary as an
 * animated chart. A Windows Forms timer drives writeData, which copies the stored simulation runs
 * into per-run plot lists, and doPlot, which rebuilds the chart from those lists on every tick.
 * writeData copies either one whole run or one point per tick. When every run has been copied, or
 * Show All is pressed, the timer stops and the controls are enabled. whatToPlot then draws all
 * runs and/or the mean and interval lines, and writeResultsToForm fills in the extinction
 * probability, the lambda ranges and the next-interval probabilities. The indexes x and y and the
 * plot lists are shared state, reset by reset or the rerun button before a new animation.
 */
using Demography;
using PMxCoreData;
using PMx; using C1.Win.C1Chart;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PMx
{
    public class frmPlotStochasticProjections : Form
    {
        private Demography.DemographyType m_demog;
        private PMxProject m_project;
        
        /// <summary>
        /// Projection time values shared by every run; set from the summary in setupChart and used
        /// as the x coordinate of every plotted point.
        /// </summary>
        private List<int> xData = new List<int>();
        /// <summary>
        /// One inner list per simulation run, indexed like xData, so yData[run][i] is read as the
        /// value at xData[i].
        /// </summary>
        private List<List<int>> yData = new List<List<int>>();

        /// <summary>
        /// The part of each run drawn so far: writeData grows these, doPlot draws them and
        /// plotAllData refills them with every run. Lists at the same index must stay paired,
        /// because doPlot reads X by the Y index.
        /// </summary>
        private List<List<int>> xDataToPlot = new List<List<int>>();
        private List<List<int>> yDataToPlot = new List<List<int>>();
        private List<int> lowerCI = new List<int>();
        private List<int> mean = new List<int>();
        private List<int> upperCI = new List<int>();
        /// <summary>
        /// x is the position within the current run in point-by-point mode and starts at -1 so the
        /// first increment lands on 0; y is the run being copied.
        /// </summary>
        private int x = -1, y = 0;
        /// <summary>
        /// IsPlotByPoint chooses between adding one point or one whole run per tick and is toggled
        /// by clicking lblSim.
        /// </summary>
        private bool IsPlotByPoint = false,showData = true, showCIs = true;
        private ProjectionsSummary s;

        private int m_interval = 1000;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtStochLambdaNextYr;
        private System.Windows.Forms.TextBox txtOverallStochLambda;
        private System.Windows.Forms.TextBox txtPExtinction;
        private System.Windows.Forms.Label lblStoLambdaNextYr;
        private System.Windows.Forms.Label lblOverallStochLambda;
        private System.Windows.Forms.Label lblPExtinction;
        private System.Windows.Forms.TextBox txtProbPopSAMESIZE;
        private System.Windows.Forms.TextBox txtProbPopINCREASE;
        private System.Windows.Forms.TextBox txtProbPopDECLINE;
        private System.Windows.Forms.Label lblProbPopSAMESIZE;
        private System.Windows.Forms.Label lblProbPopINCREASE;
        private System.Windows.Forms.Label lblProbPopDECLINE;
        private System.Windows.Forms.Label lblProbPopWill;
        private System.Windows.Forms.Button btnReRunStochSim;
        private System.Windows.Forms.Button btnCloseStochForm;
        private C1.Win.C1Chart.C1Chart chartStochasticProjections;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnShowAll;
        private System.Windows.Forms.Label lblSim;
        private System.Windows.Forms.Label lblSimNumber;
        private System.Windows.Forms.CheckBox cbShowCIs;
        private System.Windows.Forms.CheckBox cbShowSims;

        public int PlotTimer
        {
            get { return m_interval; }
            set { m_interval = value; }
        }
            
        /// <summary>
        /// Shows the form before replacing designer text with string-library lookups, then disables
        /// the after-animation controls and starts the animation through setupChart.
        /// </summary>
        public frmPlotStochasticProjections(PMxProject proj)
        {
            m_project = proj;
            m_demog = m_project.Demog;
            s = m_demog.ProjectionsSummary;

            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = m_interval;
            
            InitializeComponent();
            Show();
            
            lblPExtinction.Text = "P[" + PMxWarning.StringLibrary.LookupValueFromKey("Extinction") + "]";
            lblOverallStochLambda.Text = PMxWarning.StringLibrary.LookupValueFromKey("Overall Stochastic lambda") + ":";
            lblProbPopWill.Text = PMxWarning.StringLibrary.LookupValueFromKey("Probability that the population will") + ":";
            lblSim.Text = PMxWarning.StringLibrary.LookupValueFromKey("Simulation") + ":";
            btnCloseStochForm.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close");
            btnReRunStochSim.Text = PMxWarning.StringLibrary.LookupValueFromKey("Rerun Simulation");
            btnShowAll.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show All");
            cbShowCIs.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show mean, CIs");
            cbShowSims.Text = PMxWarning.StringLibrary.LookupValueFromKey("Show all data");

            // Both options start on, matching the checked state set in the designer; the
            // checkboxes and the rerun button stay disabled until the animation ends.
            showCIs = true;
            showData = true;
            cbShowCIs.Enabled = false;
            cbShowSims.Enabled = false;
            btnReRunStochSim.Enabled = false;

            lowerCI = s.LowerCINTotal;
            upperCI = s.UpperCINTotal;
            // Each mean value is cast to int, which drops any fraction (12.7 becomes 12), so the
            // mean line uses whole values like the CI lists.
            for (int i = 0; i < s.MeanNTotal.Count; i++)
            {
                mean.Add((int)s.MeanNTotal[i]);
            }
            setupChart(); 
        }

        /// <summary>
        /// Opens the help topic for this form when F1 is released.
        /// </summary>
        private void frmPlotStochasticProjections_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                PMxHelp.LaunchHelp("StochasticProjections");
            }
        }

        /// <summary>
        /// Fills the statistics panel; it is called only when the animation stops, from writeData
        /// or btnShowAll_Click.
        /// </summary>
        private void writeResultsToForm()
        {           
            // Each next-interval label gets the interval text from the demographic assumptions
            // appended to its looked-up prefix.
            lblStoLambdaNextYr.Text = PMxWarning.StringLibrary.LookupValueFromKey("Stochastic lambda next") + " " + m_demog.DemoAssumptions.GetUDACInterval();
            lblProbPopDECLINE.Text = PMxWarning.StringLibrary.LookupValueFromKey("DECLINE next") + " " + m_demog.DemoAssumptions.GetUDACInterval();
            lblProbPopINCREASE.Text = PMxWarning.StringLibrary.LookupValueFromKey("INCREASE next") + " " + m_demog.DemoAssumptions.GetUDACInterval();
            lblProbPopSAMESIZE.Text = PMxWarning.StringLibrary.LookupValueFromKey("be the SAME SIZE next") + " " + m_demog.DemoAssumptions.GetUDACInterval();

            txtPExtinction.Text = s.PExtinction.ToString("0.00");

            // Each r value is turned into a lambda by Math.Exp, so 0.05 gives 1.051; each box
            // reads lower <> mean <> upper with three decimals.
            string lci = Math.Exp(s.LowerCIStochROverall).ToString("0.000");
            // This local string hides the mean field within this method.
            string mean;
            string uci = Math.Exp(s.UpperCIStochROverall).ToString("0.000");
            mean = Math.Exp(s.MeanStoROverall).ToString("0.000");
            txtOverallStochLambda.Text = lci + " <> " + mean + " <> " + uci;

            lci = Math.Exp(s.LowerStochRNextYear).ToString("0.000");
            mean = Math.Exp(s.MeanStochasticRNextYear).ToString("0.000");
            uci = Math.Exp(s.UpperStochRNextYear).ToString("0.000");
            txtStochLambdaNextYr.Text = lci + " <> " + mean + " <> " + uci;

            txtProbPopDECLINE.Text = s.ProbDeclineNextYear.ToString("0.00");
            txtProbPopINCREASE.Text = s.ProbIncreaseNextYear.ToString("0.00");
            txtProbPopSAMESIZE.Text = s.ProbSameSizeNextYear.ToString("0.00");
        }
            
        /// <summary>
        /// Takes the years and runs from the summary, resets the plot state, fixes the axes and
        /// starts the timer; the chart gets its series only on the first tick.
        /// </summary>
        private void setupChart()
        {
            xData = s.xData;
            yData = s.yData;

            reset();
            chartStochasticProjections.ChartGroups.Group0.ChartType = Chart2DTypeEnum.XYPlot;
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartStochasticProjections.ChartArea.AxisX.ValueLabels.Clear();

            chartStochasticProjections.ChartArea.AxisX.Text = PMxWarning.StringLibrary.LookupValueFromKey("Stochastic Projections");
            chartStochasticProjections.ChartArea.AxisX.AutoMax = false;
            chartStochasticProjections.ChartArea.AxisX.AutoMin = false;

            // The x axis is fixed from 0 to the projection length, so it does not rescale as
            // points arrive.
            chartStochasticProjections.ChartArea.AxisX.Min = 0;
            chartStochasticProjections.ChartArea.AxisX.Max = m_demog.DemoAssumptions.ProjectNUnits;

            chartStochasticProjections.ChartArea.AxisY.Text = PMxWarning.StringLibrary.LookupValueFromKey("Population size");
            // This later assignment is the x-axis title that remains.
            chartStochasticProjections.ChartArea.AxisX.Text = PMxWarning.StringLibrary.LookupValueFromKey("Year");

            chartStochasticProjections.ChartArea.AxisY.Min = 0;
            
            // The y axis is fixed at 5% above the largest value in any run, so a peak of 200 gives
            // a maximum of 210 and every run fits.
            chartStochasticProjections.ChartArea.AxisY.Max = PMxChart.ListMax(yData) * 1.05;
            chartStochasticProjections.ChartArea.AxisX.GridMajor.Visible = false;
            chartStochasticProjections.ChartArea.AxisY.GridMajor.Visible = false;

            // y is 0 here after reset, so the label shows 1.
            lblSimNumber.Text = (y + 1).ToString();
            timer1.Start();    
        }
        
        /// <summary>
        /// Seeds one empty list per plot collection so writeData can index the first run at y = 0,
        /// and sets x to -1 so the first point-mode increment gives 0.
        /// </summary>
        private void reset()
        {
            xDataToPlot.Clear();
            yDataToPlot.Clear();
            List<int> temp = new List<int>();
            yDataToPlot.Add(temp);
            List<int> temp1 = new List<int>();
            xDataToPlot.Add(temp1);
            x = -1;
            y = 0;
        }
              
        /// <summary>
        /// Clears the chart and redraws it on every call, one thin black solid line per run held in
        /// the plot lists.
        /// </summary>
        private void doPlot()
        {
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Clear();
            for (int i = 0; i < yDataToPlot.Count; i++)
            {
                ChartDataSeries cds = new ChartDataSeries();
                chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Add(cds);
                cds.SymbolStyle.Shape = SymbolShapeEnum.None;
                cds.LineStyle.Pattern = LinePatternEnum.Solid;
                cds.LineStyle.Thickness = 1;
                cds.LineStyle.Color = System.Drawing.Color.Black;

                // This is the series just created, since it was appended at index i after the list
                // was cleared.
                ChartDataSeries xySeries = chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList[i];

                for (int j = 0; j < yDataToPlot[i].Count; j++)
                {
                    xySeries.X.Add(xDataToPlot[i][j]);
                    xySeries.Y.Add(yDataToPlot[i][j]);
                }
            }
            chartStochasticProjections.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
        }

        private void btnCloseStochForm_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each tick first advances the copied data, then redraws the chart from the plot lists.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            writeData();
            doPlot();       
        }

        /// <summary>
        /// Copies the next piece of stored data into the plot lists; the finishing branch runs once
        /// y reaches the number of runs.
        /// </summary>
        private void writeData()
        {
            if (IsPlotByPoint)
            {
                // With 3 years and 2 runs, ticks add run 0's points for years 0 to 2. x then
                // reaches 3, wraps to 0 and run 1 begins. After run 1's third point, the next tick
                // makes y equal 2 and ends the animation.
                x++;
                if (x == xData.Count)
                {
                    x = 0;
                    List<int> tempX = new List<int>();
                    xDataToPlot.Add(tempX);
                    y++;
                    lblSimNumber.Text = (y + 1).ToString();
                    List<int> tempY = new List<int>();
                    yDataToPlot.Add(tempY);
                    // The empty lists just added are never drawn, since whatToPlot redraws the
                    // chart from the full data.
                    if (y == yData.Count)
                    {
                        timer1.Stop();
                        enableControls(true);
                        whatToPlot();
                        writeResultsToForm();
                        return;
                    }
                }
                // Reading yData[y][x] requires each run to hold at least as many values as xData.
                xDataToPlot[y].Add(xData[x]);
                yDataToPlot[y].Add(yData[y][x]);
            }
            else
            {
                // The list pair for run 0 comes from reset, so new pairs are added only from the
                // second run on.
                if (y > 0)
                {
                    List<int> tempY = new List<int>();
                    yDataToPlot.Add(tempY);
                    List<int> tempX = new List<int>();
                    xDataToPlot.Add(tempX);
                }
                // With 2 runs, tick 1 copies run 0, tick 2 copies run 1, and tick 3 finds y = 2
                // and ends the animation.
                if (y == yData.Count)
                {
                    timer1.Stop();
                    enableControls(true);
                    whatToPlot();
                    writeResultsToForm();
                    return;
                }
                for (int i = 0; i < xData.Count; i++)
                {
                    yDataToPlot[y].Add(yData[y][i]);
                    xDataToPlot[y].Add(xData[i]);
                }
                // This mode shows the 0-based run index before incrementing, unlike point mode,
                // which shows y + 1.
                lblSimNumber.Text = y.ToString();
                y++;
            }           
        }

        /// <summary>
        /// Show All is not included, so it stays usable during the animation.
        /// </summary>
        private void enableControls(bool enabled)
        {
            cbShowCIs.Enabled = enabled;
            cbShowSims.Enabled = enabled;
            btnReRunStochSim.Enabled = enabled;
        }

        /// <summary>
        /// Ends the animation at once and runs the same finishing steps writeData runs after the
        /// last run.
        /// </summary>
        private void btnShowAll_Click(object sender, System.EventArgs e)
        {
            timer1.Stop();
            enableControls(true);
            whatToPlot();
            writeResultsToForm();
        }

        private void btnExportStochSimGraph_Click_1(object sender, System.EventArgs e)
        {
            new PMxWarning("Not Currently Available").DisplayMessage();
        }
  
        /// <summary>
        /// Replays the stored runs from the start in the current mode; xData and yData are not
        /// reloaded, and the old series are cleared by the first tick's doPlot.
        /// </summary>
        private void btnReRunStochSim_Click_1(object sender, System.EventArgs e)
        {
            timer1.Stop();
            enableControls(false);
            lblSimNumber.Text = "0";
            x = -1;
            y = 0;
            yDataToPlot.Clear();
            List<int> temp = new List<int>();
            yDataToPlot.Add(temp);
            xDataToPlot.Clear();
            List<int> tempX = new List<int>();
            xDataToPlot.Add(tempX);
            timer1.Start();
        }

        /// <summary>
        /// Copies every run in full into the plot lists and draws them, replacing whatever partial
        /// state the animation left.
        /// </summary>
        private void plotAllData()
        {
            lblSimNumber.Text = yData.Count.ToString();
            yDataToPlot.Clear();
            xDataToPlot.Clear();
            for (int i = 0; i < yData.Count; i++)
            {
                List<int> temp = new List<int>();
                yDataToPlot.Add(temp);
                List<int> tempX = new List<int>();
                xDataToPlot.Add(tempX);
                for (int j = 0; j < xData.Count; j++)
                {
                    yDataToPlot[i].Add(yData[i][j]);
                    xDataToPlot[i].Add(xData[j]);
                }
            }
            lblSimNumber.Text = yDataToPlot.Count.ToString();
            doPlot();
        }

        /// <summary>
        /// Appends a red dashed lower bound, a blue solid mean and a red dashed upper bound after
        /// the series already in the chart. It must come after plotAllData, because that method's
        /// doPlot clears the list. Each list is indexed against xData, so none may be longer than
        /// xData.
        /// </summary>
        private void plotCIs()
        {
            ChartDataSeries cds = new ChartDataSeries();
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Add(cds);
            cds.SymbolStyle.Shape = SymbolShapeEnum.None;
            cds.LineStyle.Pattern = LinePatternEnum.Dash;
            cds.LineStyle.Thickness = 3;
            cds.LineStyle.Color = System.Drawing.Color.Red;
            for (int i = 0; i < lowerCI.Count; i++)
            {
                cds.X.Add(xData[i]);
                cds.Y.Add(lowerCI[i]);
            }

            ChartDataSeries cds1 = new ChartDataSeries();
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Add(cds1);
            cds1.SymbolStyle.Shape = SymbolShapeEnum.None;
            cds1.LineStyle.Pattern = LinePatternEnum.Solid;
            cds1.LineStyle.Thickness = 3;
            cds1.LineStyle.Color = System.Drawing.Color.Blue;
            for (int i = 0; i < mean.Count; i++)
            {
                cds1.X.Add(xData[i]);
                cds1.Y.Add(mean[i]);
            }
            ChartDataSeries cds2 = new ChartDataSeries();
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Add(cds2);
            cds2.SymbolStyle.Shape = SymbolShapeEnum.None;
            cds2.LineStyle.Pattern = LinePatternEnum.Dash;
            cds2.LineStyle.Thickness = 3;
            cds2.LineStyle.Color = System.Drawing.Color.Red;
            for (int i = 0; i < upperCI.Count; i++)
            {
                cds2.X.Add(xData[i]);
                cds2.Y.Add(upperCI[i]);
            }
        }

        private void cbShowSims_CheckedChanged(object sender, System.EventArgs e)
        {
            checkedChanged();
        }

        private void cbShowCIs_CheckedChanged(object sender, System.EventArgs e)
        {
            checkedChanged();
        }

        /// <summary>
        /// With both boxes unchecked it returns before redrawing, so the chart keeps its last
        /// content instead of going blank.
        /// </summary>
        private void checkedChanged()
        {
            showCIs = cbShowCIs.Checked;
            showData = cbShowSims.Checked;
            if (showCIs == false && showData == false)
                return;
             whatToPlot();
        }

        /// <summary>
        /// Order matters: plotAllData clears the series when it draws, so the interval lines are
        /// added last; with showData off, only the three summary lines are drawn.
        /// </summary>
        private void whatToPlot()
        {
            chartStochasticProjections.ChartGroups.Group0.ChartData.SeriesList.Clear();
            chartStochasticProjections.Invalidate();
            if (showData)
            {
                plotAllData();
            }
            if (showCIs)
            {
                plotCIs();
            }
        }

        /// <summary>
        /// Switches the animation mode and restarts from the first run without touching the timer,
        /// so once the animation has stopped the chart does not change until Rerun.
        /// </summary>
        private void lblSim_Click(object sender, System.EventArgs e)
        {
            reset();
            IsPlotByPoint = !IsPlotByPoint;
        }

        /// <summary>
        /// Serializes the current chart with SaveChartToString and opens it, with the project, in a
        /// separate non-modal frmGraph.
        /// </summary>
        private void chartStochasticProjections_DoubleClick(object sender, System.EventArgs e)
        {

            var c = new frmGraph(((C1.Win.C1Chart.C1Chart)sender).SaveChartToString(),m_project);
            c.Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the statistics on the left panel, the buttons and options docked at the bottom
        /// and the chart filling the rest. The constructor and writeResultsToForm replace the
        /// placeholder texts set here with string-library lookups. It also creates timer1 in the
        /// components container and attaches timer1_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlotStochasticProjections));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtProbPopSAMESIZE = new System.Windows.Forms.TextBox();
            this.txtProbPopINCREASE = new System.Windows.Forms.TextBox();
            this.txtProbPopDECLINE = new System.Windows.Forms.TextBox();
            this.lblProbPopSAMESIZE = new System.Windows.Forms.Label();
            this.lblProbPopINCREASE = new System.Windows.Forms.Label();
            this.lblProbPopDECLINE = new System.Windows.Forms.Label();
            this.lblProbPopWill = new System.Windows.Forms.Label();
            this.txtStochLambdaNextYr = new System.Windows.Forms.TextBox();
            this.txtOverallStochLambda = new System.Windows.Forms.TextBox();
            this.txtPExtinction = new System.Windows.Forms.TextBox();
            this.lblStoLambdaNextYr = new System.Windows.Forms.Label();
            this.lblOverallStochLambda = new System.Windows.Forms.Label();
            this.lblPExtinction = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbShowCIs = new System.Windows.Forms.CheckBox();
            this.cbShowSims = new System.Windows.Forms.CheckBox();
            this.lblSimNumber = new System.Windows.Forms.Label();
            this.lblSim = new System.Windows.Forms.Label();
            this.btnShowAll = new System.Windows.Forms.Button();
            this.btnReRunStochSim = new System.Windows.Forms.Button();
            this.btnCloseStochForm = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chartStochasticProjections = new C1.Win.C1Chart.C1Chart();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartStochasticProjections)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtProbPopSAMESIZE);
            this.panel1.Controls.Add(this.txtProbPopINCREASE);
            this.panel1.Controls.Add(this.txtProbPopDECLINE);
            this.panel1.Controls.Add(this.lblProbPopSAMESIZE);
            this.panel1.Controls.Add(this.lblProbPopINCREASE);
            this.panel1.Controls.Add(this.lblProbPopDECLINE);
            this.panel1.Controls.Add(this.lblProbPopWill);
            this.panel1.Controls.Add(this.txtStochLambdaNextYr);
            this.panel1.Controls.Add(this.txtOverallStochLambda);
            this.panel1.Controls.Add(this.txtPExtinction);
            this.panel1.Controls.Add(this.lblStoLambdaNextYr);
            this.panel1.Controls.Add(this.lblOverallStochLambda);
            this.panel1.Controls.Add(this.lblPExtinction);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(254, 464);
            this.panel1.TabIndex = 0;
            // 
            // txtProbPopSAMESIZE
            // 
            this.txtProbPopSAMESIZE.Location = new System.Drawing.Point(185, 281);
            this.txtProbPopSAMESIZE.Name = "txtProbPopSAMESIZE";
            this.txtProbPopSAMESIZE.ReadOnly = true;
            this.txtProbPopSAMESIZE.Size = new System.Drawing.Size(46, 20);
            this.txtProbPopSAMESIZE.TabIndex = 23;
            // 
            // txtProbPopINCREASE
            // 
            this.txtProbPopINCREASE.Location = new System.Drawing.Point(185, 242);
            this.txtProbPopINCREASE.Name = "txtProbPopINCREASE";
            this.txtProbPopINCREASE.ReadOnly = true;
            this.txtProbPopINCREASE.Size = new System.Drawing.Size(46, 20);
            this.txtProbPopINCREASE.TabIndex = 22;
            // 
            // txtProbPopDECLINE
            // 
            this.txtProbPopDECLINE.Location = new System.Drawing.Point(185, 203);
            this.txtProbPopDECLINE.Name = "txtProbPopDECLINE";
            this.txtProbPopDECLINE.ReadOnly = true;
            this.txtProbPopDECLINE.Size = new System.Drawing.Size(46, 20);
            this.txtProbPopDECLINE.TabIndex = 21;
            // 
            // lblProbPopSAMESIZE
            // 
            this.lblProbPopSAMESIZE.AutoSize = true;
            this.lblProbPopSAMESIZE.Location = new System.Drawing.Point(22, 284);
            this.lblProbPopSAMESIZE.Name = "lblProbPopSAMESIZE";
            this.lblProbPopSAMESIZE.Size = new System.Drawing.Size(128, 13);
            this.lblProbPopSAMESIZE.TabIndex = 20;
            this.lblProbPopSAMESIZE.Text = "be SAME SIZE next year:";
            // 
            // lblProbPopINCREASE
            // 
            this.lblProbPopINCREASE.AutoSize = true;
            this.lblProbPopINCREASE.Location = new System.Drawing.Point(22, 245);
            this.lblProbPopINCREASE.Name = "lblProbPopINCREASE";
            this.lblProbPopINCREASE.Size = new System.Drawing.Size(110, 13);
            this.lblProbPopINCREASE.TabIndex = 19;
            this.lblProbPopINCREASE.Text = "INCREASE next year:";
            // 
            // lblProbPopDECLINE
            // 
            this.lblProbPopDECLINE.AutoSize = true;
            this.lblProbPopDECLINE.Location = new System.Drawing.Point(22, 206);
            this.lblProbPopDECLINE.Name = "lblProbPopDECLINE";
            this.lblProbPopDECLINE.Size = new System.Drawing.Size(102, 13);
            this.lblProbPopDECLINE.TabIndex = 18;
            this.lblProbPopDECLINE.Text = "DECLINE next year:";
            // 
            // lblProbPopWill
            // 
            this.lblProbPopWill.AutoSize = true;
            this.lblProbPopWill.Location = new System.Drawing.Point(5, 178);
            this.lblProbPopWill.Name = "lblProbPopWill";
            this.lblProbPopWill.Size = new System.Drawing.Size(167, 13);
            this.lblProbPopWill.TabIndex = 17;
            this.lblProbPopWill.Text = "Probability that the Population will:";
            // 
            // txtStochLambdaNextYr
            // 
            this.txtStochLambdaNextYr.Location = new System.Drawing.Point(37, 148);
            this.txtStochLambdaNextYr.Name = "txtStochLambdaNextYr";
            this.txtStochLambdaNextYr.ReadOnly = true;
            this.txtStochLambdaNextYr.Size = new System.Drawing.Size(165, 20);
            this.txtStochLambdaNextYr.TabIndex = 16;
            // 
            // txtOverallStochLambda
            // 
            this.txtOverallStochLambda.Location = new System.Drawing.Point(37, 95);
            this.txtOverallStochLambda.Name = "txtOverallStochLambda";
            this.txtOverallStochLambda.ReadOnly = true;
            this.txtOverallStochLambda.Size = new System.Drawing.Size(165, 20);
            this.txtOverallStochLambda.TabIndex = 15;
            // 
            // txtPExtinction
            // 
            this.txtPExtinction.Location = new System.Drawing.Point(37, 42);
            this.txtPExtinction.Name = "txtPExtinction";
            this.txtPExtinction.ReadOnly = true;
            this.txtPExtinction.Size = new System.Drawing.Size(165, 20);
            this.txtPExtinction.TabIndex = 14;
            // 
            // lblStoLambdaNextYr
            // 
            this.lblStoLambdaNextYr.AutoSize = true;
            this.lblStoLambdaNextYr.Location = new System.Drawing.Point(13, 125);
            this.lblStoLambdaNextYr.Name = "lblStoLambdaNextYr";
            this.lblStoLambdaNextYr.Size = new System.Drawing.Size(151, 13);
            this.lblStoLambdaNextYr.TabIndex = 13;
            this.lblStoLambdaNextYr.Text = "Stochastic Lambda Next Year:";
            // 
            // lblOverallStochLambda
            // 
            this.lblOverallStochLambda.AutoSize = true;
            this.lblOverallStochLambda.Location = new System.Drawing.Point(13, 72);
            this.lblOverallStochLambda.Name = "lblOverallStochLambda";
            this.lblOverallStochLambda.Size = new System.Drawing.Size(137, 13);
            this.lblOverallStochLambda.TabIndex = 12;
            this.lblOverallStochLambda.Text = "Overall Stochastic Lambda:";
            // 
            // lblPExtinction
            // 
            this.lblPExtinction.AutoSize = true;
            this.lblPExtinction.Location = new System.Drawing.Point(13, 19);
            this.lblPExtinction.Name = "lblPExtinction";
            this.lblPExtinction.Size = new System.Drawing.Size(69, 13);
            this.lblPExtinction.TabIndex = 11;
            this.lblPExtinction.Text = "P[Extinction]:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cbShowCIs);
            this.panel2.Controls.Add(this.cbShowSims);
            this.panel2.Controls.Add(this.lblSimNumber);
            this.panel2.Controls.Add(this.lblSim);
            this.panel2.Controls.Add(this.btnShowAll);
            this.panel2.Controls.Add(this.btnReRunStochSim);
            this.panel2.Controls.Add(this.btnCloseStochForm);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(254, 326);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(511, 138);
            this.panel2.TabIndex = 1;
            // 
            // cbShowCIs
            // 
            this.cbShowCIs.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbShowCIs.AutoSize = true;
            this.cbShowCIs.Checked = true;
            this.cbShowCIs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowCIs.Location = new System.Drawing.Point(79, 60);
            this.cbShowCIs.Name = "cbShowCIs";
            this.cbShowCIs.Size = new System.Drawing.Size(80, 17);
            this.cbShowCIs.TabIndex = 27;
            this.cbShowCIs.Text = "checkBox2";
            this.cbShowCIs.UseVisualStyleBackColor = true;
            this.cbShowCIs.CheckedChanged += new System.EventHandler(this.cbShowCIs_CheckedChanged);
            // 
            // cbShowSims
            // 
            this.cbShowSims.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbShowSims.AutoSize = true;
            this.cbShowSims.Checked = true;
            this.cbShowSims.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowSims.Location = new System.Drawing.Point(79, 36);
            this.cbShowSims.Name = "cbShowSims";
            this.cbShowSims.Size = new System.Drawing.Size(80, 17);
            this.cbShowSims.TabIndex = 26;
            this.cbShowSims.Text = "checkBox1";
            this.cbShowSims.UseVisualStyleBackColor = true;
            this.cbShowSims.CheckedChanged += new System.EventHandler(this.cbShowSims_CheckedChanged);
            // 
            // lblSimNumber
            // 
            this.lblSimNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSimNumber.AutoSize = true;
            this.lblSimNumber.Location = new System.Drawing.Point(433, 3);
            this.lblSimNumber.Name = "lblSimNumber";
            this.lblSimNumber.Size = new System.Drawing.Size(35, 13);
            this.lblSimNumber.TabIndex = 25;
            this.lblSimNumber.Text = "label1";
            // 
            // lblSim
            // 
            this.lblSim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSim.AutoSize = true;
            this.lblSim.Location = new System.Drawing.Point(331, 3);
            this.lblSim.Name = "lblSim";
            this.lblSim.Size = new System.Drawing.Size(35, 13);
            this.lblSim.TabIndex = 24;
            this.lblSim.Text = "label1";
            this.lblSim.Click += new System.EventHandler(this.lblSim_Click);
            // 
            // btnShowAll
            // 
            this.btnShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowAll.Location = new System.Drawing.Point(356, 36);
            this.btnShowAll.Name = "btnShowAll";
            this.btnShowAll.Size = new System.Drawing.Size(129, 23);
            this.btnShowAll.TabIndex = 23;
            this.btnShowAll.Text = "Show All";
            this.btnShowAll.UseVisualStyleBackColor = true;
            this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
            // 
            // btnReRunStochSim
            // 
            this.btnReRunStochSim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReRunStochSim.Location = new System.Drawing.Point(356, 65);
            this.btnReRunStochSim.Name = "btnReRunStochSim";
            this.btnReRunStochSim.Size = new System.Drawing.Size(129, 23);
            this.btnReRunStochSim.TabIndex = 21;
            this.btnReRunStochSim.Text = "Rerun Sim";
            this.btnReRunStochSim.UseVisualStyleBackColor = true;
            this.btnReRunStochSim.Click += new System.EventHandler(this.btnReRunStochSim_Click_1);
            // 
            // btnCloseStochForm
            // 
            this.btnCloseStochForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseStochForm.Location = new System.Drawing.Point(356, 94);
            this.btnCloseStochForm.Name = "btnCloseStochForm";
            this.btnCloseStochForm.Size = new System.Drawing.Size(129, 23);
            this.btnCloseStochForm.TabIndex = 22;
            this.btnCloseStochForm.Text = "Close";
            this.btnCloseStochForm.UseVisualStyleBackColor = true;
            this.btnCloseStochForm.Click += new System.EventHandler(this.btnCloseStochForm_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chartStochasticProjections);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(254, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(511, 326);
            this.panel3.TabIndex = 2;
            // 
            // chartStochasticProjections
            // 
            this.chartStochasticProjections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chartStochasticProjections.Location = new System.Drawing.Point(0, 0);
            this.chartStochasticProjections.Name = "chartStochasticProjections";
            this.chartStochasticProjections.PropBag = resources.GetString("chartStochasticProjections.PropBag");
            this.chartStochasticProjections.Size = new System.Drawing.Size(511, 326);
            this.chartStochasticProjections.TabIndex = 0;
            this.chartStochasticProjections.DoubleClick += new System.EventHandler(this.chartStochasticProjections_DoubleClick);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmPlotStochasticProjections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 464);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "frmPlotStochasticProjections";
            this.Text = "Stochastic Projections";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartStochasticProjections)).EndInit();
            this.ResumeLayout(false);
        }
  
    }
}
