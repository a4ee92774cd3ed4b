/*
 * Declares the state behind a demography form, which works on one DemographyType structure exposed
 * through the public Demog property. Alongside it sit flags that record which parts of the data
 * have changed, column indices for edited life-table values, per-age lists of individuals after
 * smoothing, lists of individuals with unknown age, and a record of one grid cell. The designer
 * region then holds a reference to every control on the form's tab pages, grouped by topic: life
 * tables, age-based and generic stages, age distribution, census, seasonality, projections,
 * reproduction planning, add/remove plans, availability, graphs, settings, individual data and an
 * overview. Every field here is private, so other classes reach the demography data only through
 * Demog. Each field starts at its C# default (null references, false flags, zero integers) until
 * something assigns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Demography;
using Genetics;
using Overview;
using PMxCoreData;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra.Double;
using CsvHelper;
using CsvHelper.Configuration;
using Goals;

namespace PMx
{
    public partial class frmDemography : System.Windows.Forms.Form
    {
        /// <summary>
        /// Project this form works against; as a reference field it is null until assigned, so any
        /// code that reads it must run after it has been set.
        /// </summary>
        private PMxProject m_Project;

        /// ///////////////////   Start  form setup 
        /// <summary> 
        /// The Demog type has been modfied by previous actions
        /// </summary>
        public DemographyType Demog
        {
            // Hands back whatever m_Demog currently holds, with no check, so a read before any
            // assignment yields the field's default value.
            get { return m_Demog; }      // user refreases data for graphs
            // Replaces the backing field outright and sets none of the change flags below, so
            // assigning a new structure does not by itself mark life tables or projections as
            // changed.
            set { m_Demog = value; }
        }

        /// <summary>
        /// Backing field of Demog; every read and write through the property lands here.
        /// </summary>
        private DemographyType m_Demog;             // The main structure

        /// <summary>
        /// Like every flag in this group, starts at false, so a flag that has not been set reads
        /// the same as "not done" or "not changed".
        /// </summary>
        private bool IsfrmDemographyInitialized;       // main frm iniital setup done
        /// <summary>
        /// Male and female flags are kept apart so that an edit to one sex's model life table can
        /// be tracked without implying an edit to the other.
        /// </summary>
        private bool IsMaleLTChanged;                  // ModelMale(LifeTable), one of 28 values changed
        private bool IsFemaleLTChanged;                // ModelFemale(LifeTable), one of 28 values changed
        /// <summary>
        /// Third life-table change flag, next to the male and female ones; it follows the same
        /// false-by-default rule.
        /// </summary>
        private bool IsMonoeciousLTChanged;
        /// <summary>
        /// Starts false, so projections are not marked as needing recalculation until something
        /// sets this.
        /// </summary>
        private bool IsProjectionsChanged;             // something changed so Project
        private bool IsAddRemoveChanged;               // saslected value changed
        /// <summary>
        /// A single flag for all settings, so it shows that at least one setting changed but not
        /// which one.
        /// </summary>
        private bool IsSettingsChange;                 // at least one of the setting has been updated.

        /// <summary>
        /// Defaults to 0, which is also the index of a grid's first column, so a value of 0 alone
        /// cannot show whether a change was recorded; read it together with IsMaleLTChanged.
        /// </summary>
        private int m_maleCol;                /// ModelMale(LifeTable) one of 28 values changed Col# of 'value'
        /// <summary>
        /// Same zero default as m_maleCol, so it is only meaningful alongside IsFemaleLTChanged.
        /// </summary>
        private int m_femaleCol;              /// ModelFemale(LifeTable) one of 28 values changed Col# of 'value'
        /// <summary>
        /// Column index for the unknown-sex case, with the same zero default as the male and female
        /// column fields.
        /// </summary>
        private int m_UnkCol;                 ///  unk changed
        /// <summary>
        /// Boolean that defaults to false, so the age-distribution title counts as not user-set
        /// until assigned.
        /// </summary>
        private bool userSetAgeDistTitle;          // if percent show females .  When show IDs or ?

        /// <summary>
        /// Null until a list is created and assigned, so adding SeasonControls entries needs that
        /// step first.
        /// </summary>
        private List<SeasonControls> sControls;   // alist of controls that user selects for summary of data used for season Anal.
        /// <summary>
        /// Reference to the main form; null until assigned, like m_Project.
        /// </summary>
        private frmMain m_frmMain;
        /// <summary>
        /// DateTime is a value type, so before assignment this holds DateTime.MinValue rather than
        /// null; an elapsed time measured against it before it is set comes out very large.
        /// </summary>
        private DateTime m_start;


        /// <summary>
        /// Integer tab marker that reads 0 until assigned.
        /// </summary>
        private int overviewTab;
        /// <summary>
        /// Together with focus_Name, focus_row and focus_col this records one grid and one cell in
        /// it; the grid reference starts null and the indices start at 0, so only focus_fg shows
        /// whether anything has been recorded, since cell 0,0 is also a real cell.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid focus_fg;
        /// <summary>
        /// Name string paired with focus_fg; null until assigned.
        /// </summary>
        private String focus_Name;
        /// <summary>
        /// Row and column are separate ints, so they need to change together with focus_fg for the
        /// three to keep naming one cell.
        /// </summary>
        private int focus_row;
        private int focus_col;

        // AS - after smoothing
        // [age starting from 0 ][number of alive animals in that age(0 or more)]
        private List<List<Individual>> AS_ShowMales;
        /// <summary>
        /// Same shape as AS_ShowMales: the outer index is the age and the inner list holds that
        /// age's individuals. For example, AS_ShowFemales[2].Count is the number of females listed
        /// at age 2, and an age with none still keeps its slot as an empty inner list.
        /// </summary>
        private List<List<Individual>> AS_ShowFemales;
        /// <summary>
        /// Third per-age list with the same layout, for individuals of unknown sex; the outer list
        /// is null until assigned, as are the male and female ones.
        /// </summary>
        private List<List<Individual>> AS_ShowUnks;

        // whoever entered unknown age
        private List<Individual> AS_MalesUNKAge;
        /// <summary>
        /// A flat list rather than a per-age one, because these individuals have no known age to
        /// index by.
        /// </summary>
        private List<Individual> AS_FemalesUNKAge;
        /// <summary>
        /// Holds individuals whose sex and age are both unknown; note the prefix is spelled As_
        /// here and not AS_, which matters when searching for this group of fields.
        /// </summary>
        private List<Individual> As_UnkUnkAge;

        /// ///////////////////   End form setup 


        #region Windows Form Designer generated 

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each control below is a private reference to one control object. The prefixes match the
        /// declared types in every case here: fg for C1FlexGrid grids, chart for C1Chart charts,
        /// tbp for tab pages, cbo for combo boxes, cb for check boxes, rb or radio for radio
        /// buttons, and txt for text boxes, plain or rich.
        /// </summary>
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblOverallStats;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label lblStochasticRunsStatus;
        /// <summary>
        /// Start of the settings tab's controls. The values in these text boxes arrive as strings,
        /// so any numeric setting taken from them has to be parsed, and empty or non-numeric
        /// entries must be handled by whatever reads them.
        /// </summary>
        private System.Windows.Forms.TabPage tbpSettings;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtEarlyMortality;
        private System.Windows.Forms.TextBox txtAgeClassDuration;
        private System.Windows.Forms.TextBox txtProbUnknownSexMale;
        private System.Windows.Forms.TextBox txtPadN;
        private System.Windows.Forms.TextBox txtProjectionProbBirthsMale;
        private System.Windows.Forms.TextBox txtYearsProject;
        private System.Windows.Forms.TextBox txtNIterations;
        private System.Windows.Forms.Label label34;
        /// <summary>
        /// Combo box for the age class unit, next to txtAgeClassDuration, which takes the duration
        /// as text.
        /// </summary>
        private System.Windows.Forms.ComboBox cboAgeClassUnit;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.ComboBox cboMultipleParents;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox txtLTPropBirthMale;
        /// <summary>
        /// Two ways of assigning sex at birth. If these radio buttons share a container, WinForms
        /// unchecks one when the other is checked, so at most one reads true.
        /// </summary>
        private System.Windows.Forms.RadioButton rbSexAssignedInProp;
        private System.Windows.Forms.RadioButton rbUseActualSex;
        private System.Windows.Forms.GroupBox groupBox10;
        /// <summary>
        /// Exclude or proportion choice for unknown-sex individuals in the Mx figures; the same
        /// mutual exclusion applies when the two buttons share a container.
        /// </summary>
        private System.Windows.Forms.RadioButton rbUnkMxExclude;
        private System.Windows.Forms.RadioButton rbUnkMxProportion;
        private System.Windows.Forms.GroupBox groupBox9;
        /// <summary>
        /// Continuous versus pulse birth flow; the spellings radioContinous and radioBirthFlowPulse
        /// are the field names as declared.
        /// </summary>
        private System.Windows.Forms.RadioButton radioContinous;
        private System.Windows.Forms.RadioButton radioBirthFlowPulse;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label lblProjectUnites;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblMxRatio;
        private System.Windows.Forms.Label lblMaxFemalesPerMale;
        private System.Windows.Forms.TextBox txtSettingsAverageFemalePerMale;
        /// <summary>
        /// Defaults and OK buttons for the settings group; the OK button is the natural point to
        /// apply the settings-changed flag.
        /// </summary>
        private System.Windows.Forms.Button btnSettingsGetDefaults;
        private System.Windows.Forms.Button btnSettingsOK;
        private System.Windows.Forms.GroupBox groupBox12;
        /// <summary>
        /// Four confidence-interval choices, 68, 75, 90 and 95; when they share a group box,
        /// checking one clears the others, so exactly one level can be active at a time.
        /// </summary>
        private System.Windows.Forms.RadioButton radioCI68;
        private System.Windows.Forms.RadioButton radioCI75;
        private System.Windows.Forms.RadioButton radioCI90;
        private System.Windows.Forms.RadioButton radioCI95;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox cboAgeReportUnit;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        /// <summary>
        /// Graphs tab, with its own nested TabControl tabGraphs holding a standard page and a
        /// custom page.
        /// </summary>
        private System.Windows.Forms.TabPage tbpGraphs;
        private System.Windows.Forms.TabControl tabGraphs;
        private System.Windows.Forms.TabPage tbpGraphStandard;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        /// <summary>
        /// Four fixed charts on the standard graph page, arranged through tableLayoutPanel5.
        /// </summary>
        private C1.Win.C1Chart.C1Chart chartVx;
        private C1.Win.C1Chart.C1Chart chartModelQx;
        private C1.Win.C1Chart.C1Chart chartModelLx;
        private C1.Win.C1Chart.C1Chart chartModelMx;
        private System.Windows.Forms.TabPage tbpGraphCustom;
        private System.Windows.Forms.Panel panel50;
        private System.Windows.Forms.Panel panel49;
        private System.Windows.Forms.TableLayoutPanel tblGraphsCensusVariables2;
        private System.Windows.Forms.Panel panel47;
        private System.Windows.Forms.Panel panel46;
        private System.Windows.Forms.TableLayoutPanel tblGraphsVariables;
        private System.Windows.Forms.Panel panel43;
        private System.Windows.Forms.Button btnGraphsClearSelection;
        private System.Windows.Forms.Panel panel45;
        private System.Windows.Forms.TableLayoutPanel tblGraphMaleFemale;
        private System.Windows.Forms.Panel panel44;
        private System.Windows.Forms.Label lblGraphsTotalsOnly;
        private System.Windows.Forms.Label lblGraphsFor;
        private System.Windows.Forms.Panel panel57;
        private System.Windows.Forms.Label lblGraphsPlotVariables;
        private System.Windows.Forms.Label lblGraphsType;
        private System.Windows.Forms.Panel panel55;
        private System.Windows.Forms.GroupBox gbGraphSelectType;
        /// <summary>
        /// Choice of census-type or life-table-type variables for the custom graph.
        /// </summary>
        private System.Windows.Forms.RadioButton rbGraphsCensusType;
        private System.Windows.Forms.RadioButton rbGraphsLifeTableType;
        private System.Windows.Forms.Panel panel51;
        private System.Windows.Forms.Panel panel54;
        private C1.Win.C1Chart.C1Chart chartGraphs;
        private System.Windows.Forms.Panel panel53;
        private System.Windows.Forms.Button btnGraphsGoBackToFirstYear;
        private System.Windows.Forms.Button btnGraphUpdateChart;
        /// <summary>
        /// Plot start value entered as text, so it needs parsing before it can select a year; the
        /// go-back button beside it sits alongside for resetting to the first year.
        /// </summary>
        private System.Windows.Forms.TextBox txtGraphPlotFrom;
        private System.Windows.Forms.Label lblGraphPlotFrom;
        private System.Windows.Forms.GroupBox gbGraphGraphType;
        /// <summary>
        /// Three chart styles for the custom graph: bar and line, bar only, or line only.
        /// </summary>
        private System.Windows.Forms.RadioButton rbGraphsBarAndLine;
        private System.Windows.Forms.RadioButton rbGraphBarGraph;
        private System.Windows.Forms.RadioButton rbGraphLineGraph;
        private System.Windows.Forms.Panel panel52;
        private System.Windows.Forms.Panel panel42;
        /// <summary>
        /// Availability tab: two grids, one for removed counts and one for proportions, plus a
        /// chart and export, reset and go buttons.
        /// </summary>
        private System.Windows.Forms.TabPage tbpAvailability;
        private System.Windows.Forms.Panel panel18;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAvailableRemoved;
        private System.Windows.Forms.Panel panel28;
        private System.Windows.Forms.Panel panel17;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAvailableProportion;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel34;
        private C1.Win.C1Chart.C1Chart chartAvailable;
        private System.Windows.Forms.Button btnAvailableExport;
        private System.Windows.Forms.Button btnAvailableReset;
        private System.Windows.Forms.Button btnAvailableGo;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label lblAvailableNBySex;
        /// <summary>
        /// Two targets for the availability calculation, each paired with its own text box: holding
        /// lambda at a value or keeping the population at a size. The choice made here decides
        /// which of the two text values is relevant.
        /// </summary>
        private System.Windows.Forms.RadioButton rbAvailableMaintainLambdaAt;
        private System.Windows.Forms.TextBox txtAvailableMaintainLambdaAt;
        private System.Windows.Forms.RadioButton rbAvailableKeepPopAtSize;
        private System.Windows.Forms.TextBox txtAvailableKeepPopAtSize;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Label labelNumbAgesAnimToRemo;
        private System.Windows.Forms.Label labelHowManyAnimalsToRemove;
        /// <summary>
        /// Add/remove tab: charts of counts and population size, a grid of overall results, and a
        /// grid of plans with buttons that act on all plans at once (delete, disable, enable).
        /// </summary>
        private System.Windows.Forms.TabPage tbpAddRemove;
        private System.Windows.Forms.Panel panel36;
        private C1.Win.C1Chart.C1Chart chartAddRemoveN;
        private System.Windows.Forms.Panel panel35;
        private C1.Win.C1Chart.C1Chart chartAddRemovePopSize;
        private System.Windows.Forms.Panel panel33;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAddRemoveOverall;
        private System.Windows.Forms.Panel panel38;
        private System.Windows.Forms.Button btnAddRemoveExportOverall;
        private System.Windows.Forms.Panel panel37;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Panel panel29;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAddRemovePlans;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button btnAddRemoveDeleteAll;
        private System.Windows.Forms.Button btnAddRemoveDisableAll;
        private System.Windows.Forms.Button btnAddRemoveEnableALL;
        private System.Windows.Forms.Button btnAddRemovePlan;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;
        /// <summary>
        /// Reproduction-planning tab. The many text boxes (N0, target N, lambda, probability of
        /// success, litters per year, litter size, duration, males, females) all hold string values
        /// that must be parsed before any calculation.
        /// </summary>
        private System.Windows.Forms.TabPage tbpReproPlan;
        private C1.Win.C1Chart.C1Chart chartRepro;
        private System.Windows.Forms.Panel panel23;
        private System.Windows.Forms.Label labelReproNeeds;
        private System.Windows.Forms.Label labelInfMort;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox txtLittersNeeded;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Button btnDefaultReproPlan;
        private System.Windows.Forms.Label labelMeanCI;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        /// <summary>
        /// Needed pairs, births and litters are shown in text boxes rather than labels, so their
        /// contents can be edited like any other entry box.
        /// </summary>
        private System.Windows.Forms.TextBox txtPairsNeeded;
        private System.Windows.Forms.TextBox txtBirthsNeeded;
        private System.Windows.Forms.Button btnReproPlanExport;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtReproFemales;
        private System.Windows.Forms.TextBox txtReproMales;
        private System.Windows.Forms.Label labelBirthSexRatio;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtReproDuration;
        private System.Windows.Forms.TextBox txtReproLitterSize;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtReproLitPerYear;
        private System.Windows.Forms.TextBox txtReproLambda;
        private System.Windows.Forms.TextBox txtReproProbSuccess;
        private System.Windows.Forms.TextBox txtReproNTarget;
        private System.Windows.Forms.TextBox txtReproN0;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        /// <summary>
        /// Total-projection tab, with separate deterministic and stochastic run buttons, a results
        /// grid and chart, and a combo box for choosing which projection to display.
        /// </summary>
        private System.Windows.Forms.TabPage tbpTotalProject;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Panel panel20;
        private C1.Win.C1Chart.C1Chart chartTotalProject;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.Button btnTotalRunDeterministic;
        private System.Windows.Forms.Button btnTotalRunStochastic;
        private System.Windows.Forms.Panel panel22;
        private C1.Win.C1FlexGrid.C1FlexGrid fgTotalProject;
        private System.Windows.Forms.Panel panel30;
        /// <summary>
        /// Check box tied to a projection run that excludes births.
        /// </summary>
        private System.Windows.Forms.CheckBox cbTotalProjectWithNoBirths;
        private System.Windows.Forms.Button btnTotalProjectExport;
        private System.Windows.Forms.Panel panel32;
        private System.Windows.Forms.Label labelDisplayProj;
        private System.Windows.Forms.ComboBox cboProjections;
        /// <summary>
        /// Seasonality tab with two parallel halves, A and B, each with its own edit and clear
        /// buttons, title, filter and event labels, chart, grid and about text box.
        /// </summary>
        private System.Windows.Forms.TabPage tbpSeason;
        private System.Windows.Forms.TableLayoutPanel tableSeasonality;
        private System.Windows.Forms.Panel panel48;
        private System.Windows.Forms.Button btnSeasonAClear;
        private System.Windows.Forms.Button btnSeasonAEdit;
        private System.Windows.Forms.Label lblSeasonATitle;
        private System.Windows.Forms.Label lblSeasonAFilteredOn;
        private System.Windows.Forms.Label lblSeasonAEvents;
        private System.Windows.Forms.Panel panel56;
        private System.Windows.Forms.Button btnSeasonBClear;
        private System.Windows.Forms.Button btnSeasonBEdit;
        private System.Windows.Forms.Label lblSeasonBTitle;
        private System.Windows.Forms.Label lblSeasonBFilteredOn;
        private System.Windows.Forms.Label lblSeasonBEvents;
        private System.Windows.Forms.Panel panel58;
        /// <summary>
        /// Check box for comparing season A against season B, shown alongside the rich-text box
        /// rtbSeason.
        /// </summary>
        private System.Windows.Forms.CheckBox cbSeasonCompareSeasons;
        private System.Windows.Forms.RichTextBox rtbSeason;
        private System.Windows.Forms.Panel panel59;
        private C1.Win.C1Chart.C1Chart chartSeasonA;
        private System.Windows.Forms.Panel panel62;
        private C1.Win.C1FlexGrid.C1FlexGrid fgSeasonA;
        private System.Windows.Forms.Panel panel60;
        private C1.Win.C1Chart.C1Chart chartSeasonB;
        private System.Windows.Forms.Panel panel63;
        private C1.Win.C1FlexGrid.C1FlexGrid fgSeasonB;
        private System.Windows.Forms.Panel panel61;
        private System.Windows.Forms.Panel panel64;
        private System.Windows.Forms.Button btnSeasonExportData;
        private System.Windows.Forms.Button btnSeasonExportChart;
        /// <summary>
        /// Census tab: the main census grid, import and export buttons, a chart, and a label for
        /// when census data is not available.
        /// </summary>
        private System.Windows.Forms.TabPage tbpCensus;
        private C1.Win.C1FlexGrid.C1FlexGrid fgCensus;
        private System.Windows.Forms.Panel panel41;
        private System.Windows.Forms.Button btnCensusImport;
        private System.Windows.Forms.Label lblCensusNotAvailable;
        private System.Windows.Forms.Button btnExportCensusGrid;
        private System.Windows.Forms.Panel panel39;
        private C1.Win.C1Chart.C1Chart chartCensus;
        private System.Windows.Forms.Panel panel40;
        private System.Windows.Forms.Button btnCensusResetYearStart;
        private System.Windows.Forms.Button btnCensusChartUpdate;
        /// <summary>
        /// Start year for the census plot, typed as text; the reset button beside it sits next to
        /// it for restoring the start.
        /// </summary>
        private System.Windows.Forms.TextBox txtCensusYearStartPlot;
        private System.Windows.Forms.Label lblCensusYrStart;
        private System.Windows.Forms.GroupBox groupBox5;
        /// <summary>
        /// Histogram or line-graph display for the census chart.
        /// </summary>
        private System.Windows.Forms.RadioButton rbCensusHistogram;
        private System.Windows.Forms.RadioButton rbCensusLineGraph;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Three census breakdowns: by origin, by sex, or total.
        /// </summary>
        private System.Windows.Forms.RadioButton rbByOrigin;
        private System.Windows.Forms.RadioButton rbCensusBySex;
        private System.Windows.Forms.RadioButton rbCensusTotal;
        /// <summary>
        /// Age-distribution tab, laid out with tableLayoutAgeDist; pnlAgeDist is the drawing area
        /// and the four box panels with matching labels form a legend for breeding and non-breeding
        /// groups.
        /// </summary>
        private System.Windows.Forms.TabPage tbpAgeDist;
        private System.Windows.Forms.TableLayoutPanel tableLayoutAgeDist;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.Panel pnlAgeDist;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.Panel boxOtherBreed;
        private System.Windows.Forms.Panel boxOtherNonBreed;
        private System.Windows.Forms.Panel boxMFBreed;
        private System.Windows.Forms.Panel boxMFNonBreed;
        private System.Windows.Forms.Label lblOtherBreed;
        private System.Windows.Forms.Label lblOtherNonBreed;
        private System.Windows.Forms.Label lblMFBreed;
        private System.Windows.Forms.Label lblMFNonBreed;
        private System.Windows.Forms.Label lblAgeDistTitle;
        private System.Windows.Forms.Label label32;
        /// <summary>
        /// Filter for the age structure, next to buttons for exporting the plot and for animating
        /// the age structure and resetting the animation.
        /// </summary>
        private System.Windows.Forms.ComboBox cboAgeStruFilter;
        private System.Windows.Forms.Button btnAgeDistPlotExport;
        private System.Windows.Forms.Button btnResetAnimate;
        private System.Windows.Forms.Button btnAnimateAgeStructure;
        private System.Windows.Forms.Panel panel26;
        private C1.Win.C1FlexGrid.C1FlexGrid fgAgeDist;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.GroupBox groupBox8;
        /// <summary>
        /// Three display modes for the age-distribution grid: summary, IDs or counts.
        /// </summary>
        private System.Windows.Forms.RadioButton rbAgeStructureShowSummary;
        private System.Windows.Forms.RadioButton rbAgeDistShowIDs;
        private System.Windows.Forms.RadioButton rbAgeDistShowCounts;
        private System.Windows.Forms.Button btnAgeDistExport;
        /// <summary>
        /// Female life-table tab, split into an actual-data grid and a model grid; only the model
        /// side has smooth, reset, save and import buttons, which marks it as the editable one.
        /// </summary>
        private System.Windows.Forms.TabPage tbpLTFemale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel8;
        private C1.Win.C1FlexGrid.C1FlexGrid fgLTFemaleActual;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button btnLTFemaleActualExport;
        private System.Windows.Forms.Label lblLTFemaleStatsActual;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Label labelFemActData;
        private System.Windows.Forms.Panel panel11;
        private C1.Win.C1FlexGrid.C1FlexGrid fgLTFemaleModel;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Button btnLTFemaleModelExport;
        private System.Windows.Forms.Button btnLTFemaleReset;
        private System.Windows.Forms.Button btnLTFemaleSmooth;
        private System.Windows.Forms.Label lblLTFemaleStatsModel;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label lblFemaleModelData;
        /// <summary>
        /// Male life-table tab, mirroring the female one with actual and model grids and the same
        /// set of model-side buttons.
        /// </summary>
        private System.Windows.Forms.TabPage tbpLTMale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private C1.Win.C1FlexGrid.C1FlexGrid fgLTMaleActual;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnMaleActualExport;
        private System.Windows.Forms.Label lblLTMaleStatsActual;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private C1.Win.C1FlexGrid.C1FlexGrid fgLTMaleModel;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnLTMaleModelExport;
        private System.Windows.Forms.Button btnLTMaleReset;
        private System.Windows.Forms.Button btnLTMaleSmooth;
        private System.Windows.Forms.Label lblLTMaleStatsModel;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// Overview tab: census, projections, Mx, offspring and deaths charts, plus the fgOverview
        /// grid and an export button.
        /// </summary>
        private System.Windows.Forms.TabPage tbpOverview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Panel pnlOverviewAgeDist;
        private System.Windows.Forms.Panel pnlOverviewCensus;
        private C1.Win.C1Chart.C1Chart chartOverviewCensus;
        private System.Windows.Forms.Panel pnlOverviewProjections;
        private C1.Win.C1Chart.C1Chart chartOverviewProjections;
        private System.Windows.Forms.Panel pnlOverviewMx;
        private C1.Win.C1Chart.C1Chart chartOverviewMx;
        private System.Windows.Forms.Panel panel15;
        private C1.Win.C1FlexGrid.C1FlexGrid fgOverview;
        private System.Windows.Forms.Panel panel31;
        private System.Windows.Forms.Button btnOverviewExport;
        /// <summary>
        /// Top-level tab control that holds all the tab pages above.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        /// <summary>
        /// Individual-data tab; the two radio buttons choose between move data and living
        /// individuals for the fgIndividualData grid.
        /// </summary>
        private System.Windows.Forms.TabPage tbpIndividualData;
        private System.Windows.Forms.Panel panel66;
        private System.Windows.Forms.RadioButton rbIndividualDataMoveData;
        private System.Windows.Forms.RadioButton rbIndividualDataLiving;
        private System.Windows.Forms.Button btnIndividualDataExport;
        private System.Windows.Forms.Panel panel65;
        private System.Windows.Forms.Label lblIndividualData;
        /// <summary>
        /// Check box on the age-distribution tab for showing the stable distribution.
        /// </summary>
        private System.Windows.Forms.CheckBox cbAgeDistShowStable;
        private System.Windows.Forms.Panel pnlAgeDistLegend;
        private System.Windows.Forms.CheckBox cbSettingsDetailedOutput;
        /// <summary>
        /// Check box for carrying reproduction-planning results over into the projections.
        /// </summary>
        private System.Windows.Forms.CheckBox cbReproPlanningApplyToProjections;
        /// <summary>
        /// Grid of planned births, with a chart of Mx and a rich-text warning box beside it.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid fgReproPlanBirths;
        private System.Windows.Forms.Panel panel67;
        private System.Windows.Forms.Panel panel69;
        private System.Windows.Forms.Panel panel68;
        private System.Windows.Forms.RichTextBox txtReproPlanMxWarning;
        private C1.Win.C1Chart.C1Chart chartReproPlanMx;
        /// <summary>
        /// Rich-text box for the census maximum lambda; its three inputs (start year, minimum N,
        /// consecutive time steps) are the text boxes in gbSettingsMaxLambda.
        /// </summary>
        private System.Windows.Forms.RichTextBox txtCensusMaxLambda;
        private System.Windows.Forms.GroupBox gbSettingsMaxLambda;
        private System.Windows.Forms.Label lblSettingsMaxLamTimeSteps;
        private System.Windows.Forms.TextBox txtSettingsMaxLamSequence;
        private System.Windows.Forms.TextBox txtSettingsMaxLamMinN;
        private System.Windows.Forms.TextBox txtSettingsMaxLamYearStart;
        private System.Windows.Forms.Label lblSettingsMaxLamMinN;
        private System.Windows.Forms.Label lblSettingsMaxLamConsecutive;
        private System.Windows.Forms.Label lblSettingsMaxLambdaYearStart;
        /// <summary>
        /// Group box for entering births manually: a births-per-year text box and its own go
        /// button.
        /// </summary>
        private System.Windows.Forms.GroupBox gbReproPlanningManual;
        private System.Windows.Forms.Button btnReproPlanningManualGo;
        private System.Windows.Forms.Label lblReproPlanningBirthPerYear;
        private System.Windows.Forms.TextBox txtReproPlanningBirthPerYear;
        private System.Windows.Forms.Label lblReproPlanningProduce;
        private System.Windows.Forms.Label lblReproPlanningEnterBirthsManually;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Three ways of obtaining births for the plan: enter them, calculate the number needed, or
        /// use the status quo. The status quo option has its own group box with a text box and go
        /// button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbReproPlanEnterBirths;
        private System.Windows.Forms.RadioButton rbReproPlanCalcBirthsNeeded;
        private System.Windows.Forms.RadioButton rbReproPlanUseStatusQuo;
        private System.Windows.Forms.GroupBox gbReproPlanStatusQuo;
        private System.Windows.Forms.Button btnReproPlanStatusQuoGo;
        private System.Windows.Forms.Label lblReproPlanStatusQuo3;
        private System.Windows.Forms.TextBox txtReproPlanStatusQuo;
        private System.Windows.Forms.Label lblReproPlanStatusQuo2;
        private System.Windows.Forms.Label lblReproPlanStatusQuo1;
        private System.Windows.Forms.Label lblAssumptions;
        /// <summary>
        /// Save and import buttons for the female and male life tables.
        /// </summary>
        private System.Windows.Forms.Button btnLTFemaleSave;
        private System.Windows.Forms.Button btnLTFemaleImport;
        private System.Windows.Forms.Button btnLTMaleSave;
        private System.Windows.Forms.Button btnLTMaleImport;
        private C1.Win.C1FlexGrid.C1FlexGrid fgIndividualData;
        private System.Windows.Forms.Label lblOverviewCensus;
        private System.Windows.Forms.Label lblMaleModelData;
        private System.Windows.Forms.Label labelMalesActData;
        private System.Windows.Forms.GroupBox gbReproPlanCalBirths;
        private System.Windows.Forms.TextBox txtAAbout;
        private System.Windows.Forms.TextBox txtBAbout;
        /// <summary>
        /// Check box for black-and-white display; the field name is spelled cbShowBlackAndWhile.
        /// </summary>
        private System.Windows.Forms.CheckBox cbShowBlackAndWhile;
        /// <summary>
        /// Text box of demographic settings, with a button for sending it to notes.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxDemogSettings;
        private System.Windows.Forms.Button btnDemogSettingsToNotes;
        /// <summary>
        /// Maximum N entered as text, beside its label lblMaxN.
        /// </summary>
        private System.Windows.Forms.TextBox txtMaxN;
        private System.Windows.Forms.Label lblMaxN;
        /// <summary>
        /// Check box for showing confidence intervals on Lx.
        /// </summary>
        private System.Windows.Forms.CheckBox cbShowLxCIs;
        /// <summary>
        /// Age-based stage tabs for each sex. Each one pairs a stages grid, which has a
        /// define-stages button, with a model grid that has smooth, reset, save, import and export
        /// buttons.
        /// </summary>
        private System.Windows.Forms.TabPage tbpAgeBasedStagesMale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TabPage tbpAgeBasedStagesFemale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Panel panel70;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleABStagesModel;
        private System.Windows.Forms.Panel panel71;
        private System.Windows.Forms.Button btnModelMaleStagesSave;
        private System.Windows.Forms.Button btnModelMaleStagesImport;
        private System.Windows.Forms.Button btnModelMaleStagesReset;
        private System.Windows.Forms.Button btnModelMaleStagesSmooth;
        private System.Windows.Forms.Button btnModelMaleStagesExport;
        private System.Windows.Forms.Label lblMaleStagesStatsModel;
        private System.Windows.Forms.Panel panel72;
        private System.Windows.Forms.Label lblMaleModelDataStageTab;
        private System.Windows.Forms.Panel panel73;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleABStages;
        private System.Windows.Forms.Panel panel74;
        private System.Windows.Forms.Button btnMaleDefineStages;
        private System.Windows.Forms.Button btnMaleStagesSave;
        private System.Windows.Forms.Button btnMaleStagesImport;
        private System.Windows.Forms.Button btnMaleStagesExport;
        private System.Windows.Forms.Button btnMaleStagesReset;
        private System.Windows.Forms.Label lblMaleStagesStats;
        private System.Windows.Forms.Panel panel75;
        private System.Windows.Forms.Label lblMaleStageDataStageTab;
        private System.Windows.Forms.Panel panel79;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleABStages;
        private System.Windows.Forms.Panel panel80;
        private System.Windows.Forms.Button btnFemaleDefineStages;
        private System.Windows.Forms.Button btnFemaleStagesSave;
        private System.Windows.Forms.Button btnFemaleStagesImport;
        private System.Windows.Forms.Button btnFemaleStagesExport;
        private System.Windows.Forms.Button btnFemaleStagesReset;
        private System.Windows.Forms.Label lblFemaleStagesStats;
        private System.Windows.Forms.Panel panel81;
        private System.Windows.Forms.Label lblFemaleStageDataStageTab;
        private System.Windows.Forms.Panel panel76;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleABStagesModel;
        private System.Windows.Forms.Panel panel77;
        private System.Windows.Forms.Button btnModelFemaleStagesSave;
        private System.Windows.Forms.Button btnModelFemaleStagesImport;
        private System.Windows.Forms.Button btnModelFemaleStagesReset;
        private System.Windows.Forms.Button btnModelFemaleStagesSmooth;
        private System.Windows.Forms.Button btnModelFemaleStagesExport;
        private System.Windows.Forms.Label lblFemaleStagesStatsModel;
        private System.Windows.Forms.Panel panel78;
        private System.Windows.Forms.Label lblFemaleModelDataStageTab;
        private System.Windows.Forms.Label lblMaleStagesNote;
        private System.Windows.Forms.Label lblFemaleStagesNote;
        /// <summary>
        /// Generic-stage tab for males: transition, fertility, fecundity and projection matrices,
        /// each in its own grid.
        /// </summary>
        private System.Windows.Forms.TabPage tbpGenericStagesMale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleTransitionMatrix;
        private System.Windows.Forms.Label lblMaleGenericStagesFertilityMatrix;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleFertilityMatrix;
        private System.Windows.Forms.Label lblMaleGenericStagesTransitionMatrix;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleProjectionMatrix;
        private System.Windows.Forms.Label lblMaleGenericStagesStats;
        private System.Windows.Forms.Label lblMaleGenericStagesProjectionMatrix;
        /// <summary>
        /// Generic-stage tab for females, with the same four matrix grids as the male tab and an
        /// export button for the projection matrix.
        /// </summary>
        private System.Windows.Forms.TabPage tbpGenericStagesFemale;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleTransitionMatrix;
        private System.Windows.Forms.Label lblFemaleGenericStagesFertilityMatrix;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleFertilityMatrix;
        private System.Windows.Forms.Label lblFemaleGenericStagesTransitionMatrix;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleProjectionMatrix;
        private System.Windows.Forms.Button btnFemaleStagesProjMatrixExport;
        private System.Windows.Forms.Label lblFemaleGenericStagesStats;
        private System.Windows.Forms.Label lblFemaleGenericStagesProjectionMatrix;
        private System.Windows.Forms.Label lblMaleGenericStagesNote;
        private System.Windows.Forms.Label lblFemaleGenericStagesNote;
        private System.Windows.Forms.Label lblStageSetting;
        /// <summary>
        /// Extra layout panels that arrange the stage-matrix grids and their labels.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.Label lblFemaleGenericStagesFecundityMatrix;
        private C1.Win.C1FlexGrid.C1FlexGrid fgFemaleFecundityMatrix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private C1.Win.C1FlexGrid.C1FlexGrid fgMaleFecundityMatrix;
        private System.Windows.Forms.Label lblMaleGenericStagesFecundityMatrix;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel17;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel18;
        private System.Windows.Forms.Button btnMaleStagesProjMatrixExport;
        /// <summary>
        /// Two overview charts for offspring and deaths, declared after the other overview charts.
        /// </summary>
        private C1.Win.C1Chart.C1Chart chartOverviewOffspring;
        private C1.Win.C1Chart.C1Chart chartOverviewDeaths;




        #endregion
    }
}
