/*
 * Shows the summary of a stochastic population projection in a Windows Forms dialog. The
 * constructor keeps the demography object and translates the fixed labels. A caller then passes a
 * StochasticProjections result to WriteResultsToForm, which fills the read-only text boxes and
 * adds the assumptions' interval to the "next" labels. The rerun button closes this dialog and
 * asks the demography object to run the projections again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PMxCoreData;

namespace Demography{
	public class frmStochasticProjections:Form
	{
		/// <summary>
		/// Set once by the constructor and used later for the interval wording and for rerunning;
		/// it is not checked for null.
		/// </summary>
		private DemographyType m_demog = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.Panel pnlChartProjections;
		private System.Windows.Forms.Label lblPExtinction;
		private System.Windows.Forms.Label lblOverallStochLambda;
		private System.Windows.Forms.Label lblStoLambdaNextYr;
		private System.Windows.Forms.Label lblProbPopWill;
		private System.Windows.Forms.Label lblProbPopDECLINE;
		private System.Windows.Forms.Label lblProbPopINCREASE;
		private System.Windows.Forms.Label lblProbPopSAMESIZE;
		private System.Windows.Forms.TextBox txtPExtinction;
		private System.Windows.Forms.TextBox txtOverallStochLambda;
		private System.Windows.Forms.TextBox txtStochLambdaNextYr;
		private System.Windows.Forms.TextBox txtProbPopDECLINE;
		private System.Windows.Forms.TextBox txtProbPopINCREASE;
		private System.Windows.Forms.TextBox txtProbPopSAMESIZE;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnExportStochSimGraph;
		private System.Windows.Forms.Button btnReRunStochSim;
		private System.Windows.Forms.Button btnCloseStochForm;

		public frmStochasticProjections(DemographyType d)
		{
			m_demog = d;
			// Must run before the label assignments below, because it is what creates the
			// controls; setting Text earlier would dereference null fields.
			InitializeComponent();
			lblPExtinction.Text = "P[" + PMxWarning.StringLibrary.LookupValueFromKey("Extinction" ) + "]";
			lblOverallStochLambda.Text = PMxWarning.StringLibrary.LookupValueFromKey("Overall Stochastic lambda" ) + ":";
			lblProbPopWill.Text = PMxWarning.StringLibrary.LookupValueFromKey("Probability that the population will" ) + ":";
			btnCloseStochForm.Text = PMxWarning.StringLibrary.LookupValueFromKey("Close" );
			btnReRunStochSim.Text = PMxWarning.StringLibrary.LookupValueFromKey("Run Simulation" );
		}

		private void frmStochasticProjections_KeyUp( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.F1 )
				PMxHelp.LaunchHelp( "StochasticProjections" );
		}

		#region StochResults stuff
		public void WriteResultsToForm( StochasticProjections s )
		{
			// Each label becomes the looked-up phrase, a space, then whatever GetUDACInterval
			// returns, so the wording follows the current assumptions each time results are
			// written.
			lblStoLambdaNextYr.Text = PMxWarning.StringLibrary.LookupValueFromKey("Stochastic lambda next" ) + " " + m_demog.DemoAssumptions.GetUDACInterval();
			lblProbPopDECLINE.Text = PMxWarning.StringLibrary.LookupValueFromKey("DECLINE next" ) + " " + m_demog.DemoAssumptions.GetUDACInterval();
			lblProbPopINCREASE.Text = PMxWarning.StringLibrary.LookupValueFromKey("INCREASE next" ) + " " + m_demog.DemoAssumptions.GetUDACInterval();
			lblProbPopSAMESIZE.Text = PMxWarning.StringLibrary.LookupValueFromKey("be the SAME SIZE next" ) + " " + m_demog.DemoAssumptions.GetUDACInterval();

			txtPExtinction.Text = s.PExtinction.ToString( "0.00" );
			//	lower&upper confidence intervals around overall mean lambda
			string lo = Math.Exp( s.LowerCIStochROverall ).ToString( "0.000" );
			string result, hi = Math.Exp( s.UpperCIStochROverall ).ToString( "0.000" );
			// The stored values are growth rates on a log scale, turned into lambda by Math.Exp.
			// For example, a mean of 0.05 shows as "1.051", and the box reads "lo <> mean <> hi".
			result = Math.Exp( s.MeanStoROverall ).ToString( "0.000" );

			txtOverallStochLambda.Text = lo + " <> " + result + " <> " + hi;
			//	lower&upper confidence intervals around *next year* lambda(Stoch)
			lo = Math.Exp( s.LowerStochRNextYear ).ToString( "0.000" );
			result = Math.Exp( s.MeanStochasticRNextYear ).ToString( "0.000" );
			hi = Math.Exp( s.UpperStochRNextYear ).ToString( "0.000" );

			txtStochLambdaNextYr.Text = lo + " <> " + result + " <> " + hi;
			// Probabilities are shown with two decimals, so 0.1234 appears as "0.12".
			txtProbPopDECLINE.Text = s.ProbDeclineNextYear.ToString( "0.00" );
			txtProbPopINCREASE.Text = s.ProbIncreaseNextYear.ToString( "0.00" );
			txtProbPopSAMESIZE.Text = s.ProbSameSizeNextYear.ToString( "0.00" );
		}
		#endregion


		private void btnExportStochSimGraph_Click( object sender, EventArgs e )
		{
			PMxWarning warn = new PMxWarning( PMxWarning.StringLibrary.LookupValueFromKey("Not Currently Available" ) );
			warn.DisplayMessage();
		}

		private void btnReRunStochSim_Click( object sender, EventArgs e )
		{
			// The dialog closes before the rerun is requested, and this handler writes nothing new
			// into this instance.
			Close();
			m_demog.RunStochasticProjections();
		}

		private void btnCloseStochForm_Click( object sender, EventArgs e )
		{
			Close();
		}

		/// <summary>
		/// Frees the designer container only when called with disposing true. The base Form handles
		/// its child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out the dialog: the chart panel is docked on the right at 595 pixels wide, and the
		/// result boxes on the left are read-only.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlChartProjections = new System.Windows.Forms.Panel();
			this.lblPExtinction = new System.Windows.Forms.Label();
			this.lblOverallStochLambda = new System.Windows.Forms.Label();
			this.lblStoLambdaNextYr = new System.Windows.Forms.Label();
			this.lblProbPopWill = new System.Windows.Forms.Label();
			this.lblProbPopDECLINE = new System.Windows.Forms.Label();
			this.lblProbPopINCREASE = new System.Windows.Forms.Label();
			this.lblProbPopSAMESIZE = new System.Windows.Forms.Label();
			this.txtPExtinction = new System.Windows.Forms.TextBox();
			this.txtOverallStochLambda = new System.Windows.Forms.TextBox();
			this.txtStochLambdaNextYr = new System.Windows.Forms.TextBox();
			this.txtProbPopDECLINE = new System.Windows.Forms.TextBox();
			this.txtProbPopINCREASE = new System.Windows.Forms.TextBox();
			this.txtProbPopSAMESIZE = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnExportStochSimGraph = new System.Windows.Forms.Button();
			this.btnReRunStochSim = new System.Windows.Forms.Button();
			this.btnCloseStochForm = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlChartProjections
			// 
			this.pnlChartProjections.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlChartProjections.Location = new System.Drawing.Point(258, 0);
			this.pnlChartProjections.Name = "pnlChartProjections";
			this.pnlChartProjections.Size = new System.Drawing.Size(595, 476);
			this.pnlChartProjections.TabIndex = 0;
			// 
			// lblPExtinction
			// 
			this.lblPExtinction.AutoSize = true;
			this.lblPExtinction.Location = new System.Drawing.Point(12, 25);
			this.lblPExtinction.Name = "lblPExtinction";
			this.lblPExtinction.Size = new System.Drawing.Size(69, 13);
			this.lblPExtinction.TabIndex = 1;
			this.lblPExtinction.Text = "P[Extinction]:";
			// 
			// lblOverallStochLambda
			// 
			this.lblOverallStochLambda.AutoSize = true;
			this.lblOverallStochLambda.Location = new System.Drawing.Point(12, 78);
			this.lblOverallStochLambda.Name = "lblOverallStochLambda";
			this.lblOverallStochLambda.Size = new System.Drawing.Size(137, 13);
			this.lblOverallStochLambda.TabIndex = 2;
			this.lblOverallStochLambda.Text = "Overall Stochastic Lambda:";
			// 
			// lblStoLambdaNextYr
			// 
			this.lblStoLambdaNextYr.AutoSize = true;
			this.lblStoLambdaNextYr.Location = new System.Drawing.Point(12, 131);
			this.lblStoLambdaNextYr.Name = "lblStoLambdaNextYr";
			this.lblStoLambdaNextYr.Size = new System.Drawing.Size(151, 13);
			this.lblStoLambdaNextYr.TabIndex = 3;
			this.lblStoLambdaNextYr.Text = "Stochastic Lambda Next Year:";
			// 
			// lblProbPopWill
			// 
			this.lblProbPopWill.AutoSize = true;
			this.lblProbPopWill.Location = new System.Drawing.Point(6, 22);
			this.lblProbPopWill.Name = "lblProbPopWill";
			this.lblProbPopWill.Size = new System.Drawing.Size(167, 13);
			this.lblProbPopWill.TabIndex = 4;
			this.lblProbPopWill.Text = "Probability that the Population will:";
			// 
			// lblProbPopDECLINE
			// 
			this.lblProbPopDECLINE.AutoSize = true;
			this.lblProbPopDECLINE.Location = new System.Drawing.Point(23, 50);
			this.lblProbPopDECLINE.Name = "lblProbPopDECLINE";
			this.lblProbPopDECLINE.Size = new System.Drawing.Size(102, 13);
			this.lblProbPopDECLINE.TabIndex = 5;
			this.lblProbPopDECLINE.Text = "DECLINE next year:";
			// 
			// lblProbPopINCREASE
			// 
			this.lblProbPopINCREASE.AutoSize = true;
			this.lblProbPopINCREASE.Location = new System.Drawing.Point(23, 89);
			this.lblProbPopINCREASE.Name = "lblProbPopINCREASE";
			this.lblProbPopINCREASE.Size = new System.Drawing.Size(110, 13);
			this.lblProbPopINCREASE.TabIndex = 6;
			this.lblProbPopINCREASE.Text = "INCREASE next year:";
			// 
			// lblProbPopSAMESIZE
			// 
			this.lblProbPopSAMESIZE.AutoSize = true;
			this.lblProbPopSAMESIZE.Location = new System.Drawing.Point(23, 128);
			this.lblProbPopSAMESIZE.Name = "lblProbPopSAMESIZE";
			this.lblProbPopSAMESIZE.Size = new System.Drawing.Size(128, 13);
			this.lblProbPopSAMESIZE.TabIndex = 7;
			this.lblProbPopSAMESIZE.Text = "be SAME SIZE next year:";
			// 
			// txtPExtinction
			// 
			this.txtPExtinction.Location = new System.Drawing.Point(36, 48);
			this.txtPExtinction.Name = "txtPExtinction";
			this.txtPExtinction.ReadOnly = true;
			this.txtPExtinction.Size = new System.Drawing.Size(165, 20);
			this.txtPExtinction.TabIndex = 8;
			// 
			// txtOverallStochLambda
			// 
			this.txtOverallStochLambda.Location = new System.Drawing.Point(36, 101);
			this.txtOverallStochLambda.Name = "txtOverallStochLambda";
			this.txtOverallStochLambda.ReadOnly = true;
			this.txtOverallStochLambda.Size = new System.Drawing.Size(165, 20);
			this.txtOverallStochLambda.TabIndex = 9;
			// 
			// txtStochLambdaNextYr
			// 
			this.txtStochLambdaNextYr.Location = new System.Drawing.Point(36, 154);
			this.txtStochLambdaNextYr.Name = "txtStochLambdaNextYr";
			this.txtStochLambdaNextYr.ReadOnly = true;
			this.txtStochLambdaNextYr.Size = new System.Drawing.Size(165, 20);
			this.txtStochLambdaNextYr.TabIndex = 10;
			// 
			// txtProbPopDECLINE
			// 
			this.txtProbPopDECLINE.Location = new System.Drawing.Point(186, 47);
			this.txtProbPopDECLINE.Name = "txtProbPopDECLINE";
			this.txtProbPopDECLINE.ReadOnly = true;
			this.txtProbPopDECLINE.Size = new System.Drawing.Size(46, 20);
			this.txtProbPopDECLINE.TabIndex = 11;
			// 
			// txtProbPopINCREASE
			// 
			this.txtProbPopINCREASE.Location = new System.Drawing.Point(186, 86);
			this.txtProbPopINCREASE.Name = "txtProbPopINCREASE";
			this.txtProbPopINCREASE.ReadOnly = true;
			this.txtProbPopINCREASE.Size = new System.Drawing.Size(46, 20);
			this.txtProbPopINCREASE.TabIndex = 12;
			// 
			// txtProbPopSAMESIZE
			// 
			this.txtProbPopSAMESIZE.Location = new System.Drawing.Point(186, 125);
			this.txtProbPopSAMESIZE.Name = "txtProbPopSAMESIZE";
			this.txtProbPopSAMESIZE.ReadOnly = true;
			this.txtProbPopSAMESIZE.Size = new System.Drawing.Size(46, 20);
			this.txtProbPopSAMESIZE.TabIndex = 13;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtProbPopSAMESIZE);
			this.groupBox1.Controls.Add(this.txtProbPopINCREASE);
			this.groupBox1.Controls.Add(this.txtProbPopDECLINE);
			this.groupBox1.Controls.Add(this.lblProbPopSAMESIZE);
			this.groupBox1.Controls.Add(this.lblProbPopINCREASE);
			this.groupBox1.Controls.Add(this.lblProbPopDECLINE);
			this.groupBox1.Controls.Add(this.lblProbPopWill);
			this.groupBox1.Location = new System.Drawing.Point(6, 180);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(246, 159);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// btnExportStochSimGraph
			// 
			this.btnExportStochSimGraph.Enabled = false;
			this.btnExportStochSimGraph.Location = new System.Drawing.Point(20, 368);
			this.btnExportStochSimGraph.Name = "btnExportStochSimGraph";
			this.btnExportStochSimGraph.Size = new System.Drawing.Size(129, 23);
			this.btnExportStochSimGraph.TabIndex = 15;
			this.btnExportStochSimGraph.Text = "Export Graph";
			this.btnExportStochSimGraph.UseVisualStyleBackColor = true;
			this.btnExportStochSimGraph.Click += new System.EventHandler(this.btnExportStochSimGraph_Click);
			// 
			// btnReRunStochSim
			// 
			this.btnReRunStochSim.Location = new System.Drawing.Point(20, 397);
			this.btnReRunStochSim.Name = "btnReRunStochSim";
			this.btnReRunStochSim.Size = new System.Drawing.Size(129, 23);
			this.btnReRunStochSim.TabIndex = 16;
			this.btnReRunStochSim.Text = "Rerun Sim";
			this.btnReRunStochSim.UseVisualStyleBackColor = true;
			this.btnReRunStochSim.Click += new System.EventHandler(this.btnReRunStochSim_Click);
			// 
			// btnCloseStochForm
			// 
			this.btnCloseStochForm.Location = new System.Drawing.Point(20, 426);
			this.btnCloseStochForm.Name = "btnCloseStochForm";
			this.btnCloseStochForm.Size = new System.Drawing.Size(129, 23);
			this.btnCloseStochForm.TabIndex = 17;
			this.btnCloseStochForm.Text = "Close";
			this.btnCloseStochForm.UseVisualStyleBackColor = true;
			this.btnCloseStochForm.Click += new System.EventHandler(this.btnCloseStochForm_Click);
			// 
			// frmStochasticProjections
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(853, 476);
			this.Controls.Add(this.btnCloseStochForm);
			this.Controls.Add(this.btnReRunStochSim);
			this.Controls.Add(this.btnExportStochSimGraph);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.txtStochLambdaNextYr);
			this.Controls.Add(this.txtOverallStochLambda);
			this.Controls.Add(this.txtPExtinction);
			this.Controls.Add(this.lblStoLambdaNextYr);
			this.Controls.Add(this.lblOverallStochLambda);
			this.Controls.Add(this.lblPExtinction);
			this.Controls.Add(this.pnlChartProjections);
			this.KeyPreview = true;
			this.Name = "frmStochasticProjections";
			this.ShowIcon = false;
			this.Text = "Stochastic Projections";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
