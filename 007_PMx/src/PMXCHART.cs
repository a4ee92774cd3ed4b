/*
 * Static helpers that fill a C1Chart control with line, scatter, bar, dual-axis,
 * frequency-histogram and census plots. Overloads that lack a Y range work it out with
 * ListMin/ListMax and forward to a fuller overload, so each chart kind ends in one method that
 * sets the header, axes and series. Those methods first clear the series of both chart groups and
 * the X value labels (DoPlotXYBar resets the whole chart instead), so each call replaces what the
 * chart showed. Series colours come from a shared static palette. DoPlot and DoPlotMultiAxes
 * choose a style by comparing a title with a localized string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;
using C1.Win.C1Chart;
using PMxCoreData;

namespace PMx{
	
	/// <summary>
	/// Holds no instance state; the only field is the static colour palette, which the methods read
	/// but never change.
	/// </summary>
	public class PMxChart
	{
		/// <summary>
		/// Styles series number i of the stochastic projection plot and returns the same series
		/// object. Indexes 0 and 2 become thin blue dotted lines, index 1 a thicker red solid line,
		/// and any other index a black dashed line; no point symbols are drawn for any of them.
		/// </summary>
		private static ChartDataSeries stochasticChartSettings(int i, ChartDataSeries ds){
			ds.SymbolStyle.Shape = SymbolShapeEnum.None;
			if ((i == 0) || (i == 2)) {
				ds.LineStyle.Thickness = 2;
				ds.LineStyle.Color = Color.Blue;
				ds.LineStyle.Pattern = LinePatternEnum.Dot;
		} else {
				if ((i == 1)) {
					ds.LineStyle.Thickness = 3;
					ds.LineStyle.Color = Color.Red;
					ds.LineStyle.Pattern = LinePatternEnum.Solid;
			} else {
					ds.LineStyle.Thickness = 2;
					ds.LineStyle.Color = Color.Black;
					ds.LineStyle.Pattern = LinePatternEnum.Dash;
				}
			}
			return ds;
		}

		/// <summary>
		/// Palette that the plot methods index by series number. DoPlot and DoPlotScatter take the
		/// index modulo its seven entries, so series 7 repeats Blue.
		/// </summary>
		private static Color[] colorList = new [] { Color.Blue, Color.Red, Color.LimeGreen, Color.DarkViolet, Color.Black, Color.DeepSkyBlue, Color.LightSeaGreen };

		/// <summary>
		/// Uses the smallest and largest bar values as the Y range; the full overload then lowers a
		/// positive minimum to zero.
		/// </summary>
		public static void DoPlotBarTextLabels(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<string> xData, List<double> yData) {
			DoPlotBarTextLabels(chart, title, xTitle, yTitle, ListMin(yData), ListMax(yData), xData, yData);
		}
		public static void DoPlotBarTextLabels(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, List<string> xData, List<double> yData) {
			DoPlotBarTextLabels(chart, title, xTitle, yTitle, yMin, ListMax(yData), xData, yData);
		}
		/// <summary>
		/// Draws one bar per category at integer X positions 0, 1, 2 and so on, and shows the
		/// matching xData string as the label under each bar. yData must hold at least as many
		/// values as xData, because it is indexed by xData's positions.
		/// </summary>
		public static void DoPlotBarTextLabels(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<string> xData, List<double> yData) {
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Bar;
			chart.ChartGroups.Group0.Bar.ClusterWidth = 100;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartArea.AxisY.Text = yTitle;
			// Keeps zero on the axis so bars grow from a zero baseline: values 5..20 give an axis
			// of 0..20, while a negative minimum such as -3 is kept as it is.
			if (yMin > 0) {
				yMin = 0;
			}
			chart.ChartArea.AxisY.Min = yMin;
			chart.ChartArea.AxisY.Max = yMax;
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = true;
			chart.ChartArea.AxisX.AutoMin = true;
			chart.ChartArea.AxisX.AutoMajor = true;
			chart.ChartArea.AxisX.AutoMinor = true;
			chart.ChartArea.AxisX.NoAnnoOverlap = true;
			// With more than 40 categories the major X grid lines are turned off.
			if (xData.Count > 40) {
				chart.ChartArea.AxisX.GridMajor.Visible = false;
			}
			var Series1 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(Series1);
			// Any value equal to -9999 is treated as a hole, and every series in the group is set
			// to skip holes, so those categories show no bar.
			chart.ChartGroups.Group0.ChartData.Hole = -9999;
			for (int SeriesCount = 0; SeriesCount < chart.ChartGroups.Group0.ChartData.SeriesList.Count; SeriesCount++) {
				chart.ChartGroups.Group0.ChartData.SeriesList[SeriesCount].Display = SeriesDisplayEnum.ExcludeHoles;
			}
			Series1.SymbolStyle.Shape = SymbolShapeEnum.None;
			Series1.FillStyle.Color1 = colorList[0];
			for (int i = 0; i < xData.Count; i++) {
				Series1.X.Add(i);
				Series1.Y.Add(yData[i]);
				chart.ChartArea.AxisX.ValueLabels.Add(i, xData[i]);
			}
			chart.Legend.Visible = false;
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
		}
		/// <summary>
		/// Draws up to three bar series side by side over the same text categories. seriesNames
		/// needs at least as many entries as yData has series, and each series must be at least as
		/// long as xData. Unlike the single-series version, yMin is used exactly as given.
		/// </summary>
		public static void DoPlotBarTextLabels(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<string> xData, List<List<double>> yData, List<string> seriesNames) {
			// More than three series, or no series or categories, hides the chart instead of
			// drawing it.
			if ((yData.Count > 3) || (yData.Count == 0) || (xData.Count == 0)) {
				chart.Visible = false;
				return;
			}
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = Chart2DTypeEnum.Bar;
			chart.ChartGroups.Group0.Bar.ClusterWidth = 100;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = yMin;
			chart.ChartArea.AxisY.Max = yMax;
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = true;
			chart.ChartArea.AxisX.AutoMin = true;
			var numBars = yData.Count;
			List<double> barData = new List<double>();
			barData = yData[0];
			var Series1 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(Series1);
			Series1.Label = seriesNames[0];
			Series1.SymbolStyle.Shape = SymbolShapeEnum.None;
			Series1.FillStyle.Color1 = colorList[0];
			// The category labels are added only in this first loop; the second and third series
			// sit at the same X positions, so they reuse these labels.
			for (int i = 0; i < xData.Count; i++) {
				Series1.X.Add(i);
				Series1.Y.Add(barData[i]);
				chart.ChartArea.AxisX.ValueLabels.Add(i, xData[i]);
			}
			// The second series is drawn only when there are two or more, and the third only when
			// there are exactly three; each takes the next palette colour.
			if ((numBars >= 2)) {
				List<double> barData2 = new List<double>();
				barData2 = yData[1];
				var Series2 = new ChartDataSeries();
				chart.ChartGroups.Group0.ChartData.SeriesList.Add(Series2);
				Series2.Label = seriesNames[1];
				Series2.SymbolStyle.Shape = SymbolShapeEnum.None;
				Series2.FillStyle.Color1 = colorList[1];
				for (int i = 0; i < xData.Count; i++) {
					Series2.X.Add(i);
					Series2.Y.Add(barData2[i]);
				}
				if ((numBars == 3)) {
					List<double> barData3 = new List<double>();
					barData3 = yData[2];
					var Series3 = new ChartDataSeries();
					chart.ChartGroups.Group0.ChartData.SeriesList.Add(Series3);
					Series3.Label = seriesNames[2];
					Series3.SymbolStyle.Shape = SymbolShapeEnum.None;
					Series3.FillStyle.Color1 = colorList[2];
					for (int i = 0; i < xData.Count; i++) {
						Series3.X.Add(i);
						Series3.Y.Add(barData3[i]);
					}
				}
			}
			chart.Legend.Visible = true;
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
		}

		/// <summary>
		/// Uses the smallest and largest Y values as the Y range and forwards to the multi-series
		/// overloads.
		/// </summary>
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<double> xData, List<double> yData) {
			DoPlot(chart, title, xTitle, yTitle, ListMin(yData), ListMax(yData), xData, yData);
		}
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, List<double> xData, List<double> yData) {
			DoPlot(chart, title, xTitle, yTitle, yMin, ListMax(yData), xData, yData);
		}
		/// <summary>
		/// Wraps the single Y list in a list of lists so that it goes through the multi-series code
		/// path.
		/// </summary>
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<double> xData, List<double> yData) {
			List<List<double>> yData2 = new List<List<double>>();
			yData2.Add(yData);
			DoPlot(chart, title, xTitle, yTitle, yMin, yMax, xData, yData2);
		}
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<double> xData, List<List<double>> yData) {
			double dMin = ListMin(yData);
			DoPlot(chart, title, xTitle, yTitle, dMin, ListMax(yData), xData, yData);
		}

		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, List<double> xData, List<List<double>> yData) {
			DoPlot(chart, title, xTitle, yTitle, yMin, ListMax(yData), xData, yData);
		}

		/// <summary>
		/// Passes null labels, which makes the final overload hide the legend.
		/// </summary>
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<double> xData, List<List<double>> yData) {
			DoPlot(chart, title, xTitle, yTitle, yMin, yMax, xData, yData, null);
		}

		/// <summary>
		/// Draws each list in yData as a line against the shared xData values. Each Y list must be
		/// at least as long as xData. yLabels may be null or shorter than yData; series without a
		/// label are left unnamed.
		/// </summary>
		public static void DoPlot(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<double> xData, List<List<double>> yData, List<string> yLabels) {
			// With no data the method returns before any change, so the chart keeps its previous
			// contents and visibility.
			if ((xData.Count == 0) || (yData.Count == 0)) {
				return;
			}
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = false;
			chart.ChartArea.AxisX.AutoMin = false;
			// The X axis spans exactly from the smallest to the largest x value rather than using
			// automatic limits.
			chart.ChartArea.AxisX.Min = ListMin(xData);
			chart.ChartArea.AxisX.Max = ListMax(xData);
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = yMin;
			chart.ChartArea.AxisY.Max = yMax;
			for (int j = 0; j < yData.Count; j++) {
				ChartDataSeries ds = new ChartDataSeries();
				chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds);
				// The hole value and the skip-holes display are set again on each pass, so every
				// series added so far, including this one, skips points equal to -9999.
				chart.ChartGroups.Group0.ChartData.Hole = -9999;
				for (int SeriesCount = 0; SeriesCount < chart.ChartGroups.Group0.ChartData.SeriesList.Count; SeriesCount++) {
					chart.ChartGroups.Group0.ChartData.SeriesList[SeriesCount].Display = SeriesDisplayEnum.ExcludeHoles;
				}
				// When the title equals the localized "Stochastic Projections", series get the
				// fixed blue, red and black styles from stochasticChartSettings instead of palette
				// colours.
				if ((title == PMxWarning.StringLibrary.LookupValueFromKey("Stochastic Projections"))) {
					ds = stochasticChartSettings(j, ds);
			} else {
					ds.SymbolStyle.Shape = SymbolShapeEnum.None;
					ds.LineStyle.Pattern = LinePatternEnum.Solid;
					ds.LineStyle.Thickness = 2;
					// Each colour comes from the palette by position: series 0 is blue, series 1
					// red, and series 8 wraps round to palette entry 1, which is red.
					ds.LineStyle.Color = colorList[j % colorList.Length];
				}
				if ((yLabels != null) && j < yLabels.Count) {
					ds.Label = yLabels[j];
				}
				for (int i = 0; i < xData.Count; i++) {
					ds.X.Add(xData[i]);
					ds.Y.Add(yData[j][i]);
				}
			}
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
			// The legend appears only when a label list was given, even if that list is shorter
			// than yData.
			if (yLabels == null) {
				chart.Legend.Visible = false;
			} else {
				chart.Legend.Visible = true;
			}
		}

		/// <summary>
		/// Works out each Y axis range from the smallest and largest values of its own series.
		/// </summary>
		public static void DoPlotMultiAxes(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle1, string yTitle2, List<double> xData, List<double> yData1, List<double> yData2) {
			DoPlotMultiAxes(chart, title, xTitle, yTitle1, yTitle2, ListMin(yData1), ListMax(yData1), ListMin(yData2), ListMax(yData2), xData, yData1, yData2);
		}
		/// <summary>
		/// Draws two lines over the same x values with separate Y scales: yData1 in Group0, red,
		/// against AxisY, and yData2 in Group1, dark blue, against AxisY2. The axis text colours
		/// match the line colours. Both Y lists must be at least as long as xData.
		/// </summary>
		public static void DoPlotMultiAxes(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle1, string yTitle2, double yMin1, double yMax1, double yMin2, double yMax2, List<double> xData, List<double> yData1, List<double> yData2) {
			if ((xData.Count == 0) || (yData1.Count == 0) || (yData2.Count == 0)) {
				return;
			}
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			ChartDataSeries ds1 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds1);
			ds1.SymbolStyle.Shape = SymbolShapeEnum.None;
			ds1.LineStyle.Thickness = 2;
			ds1.LineStyle.Color = Color.Red;
			ChartDataSeries ds2 = new ChartDataSeries();
			// The second series goes into Group1 rather than Group0, so it is plotted against the
			// second Y axis configured below.
			chart.ChartGroups.Group1.ChartData.SeriesList.Add(ds2);
			ds2.SymbolStyle.Shape = SymbolShapeEnum.None;
			ds1.LineStyle.Pattern = LinePatternEnum.Solid;
			ds2.LineStyle.Thickness = 2;
			ds2.LineStyle.Color = Color.DarkBlue;
			for (int i = 0; i < xData.Count; i++) {
				ds1.X.Add(xData[i]);
				ds1.Y.Add(yData1[i]);
				ds2.X.Add(xData[i]);
				ds2.Y.Add(yData2[i]);
			}
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = true;
			// The X axis starts at the smallest x value, while its maximum is left to the chart.
			chart.ChartArea.AxisX.AutoMin = false;
			chart.ChartArea.AxisX.Min = ListMin(xData);
			chart.ChartArea.AxisY.Text = yTitle1;
			chart.ChartArea.AxisY.Max = yMax1;
			chart.ChartArea.AxisY.Min = yMin1;
			chart.ChartArea.AxisY.ForeColor = Color.Red;
			chart.ChartArea.AxisY2.Visible = true;
			chart.ChartArea.AxisY2.Text = yTitle2;
			chart.ChartArea.AxisY2.Max = yMax2;
			// The lower limit of the second axis is the smaller of the supplied yMin2 and the data
			// minimum. For example, a supplied 10 with data falling to 4 gives 4.
			chart.ChartArea.AxisY2.Min = Math.Min(yMin2, ListMin(yData2));
			chart.ChartArea.AxisY2.ForeColor = Color.DarkBlue;
			// The title is compared with the localized "Year", which takes numeric annotation; any
			// other title gets a value label for each x value.
			if ((xTitle == PMxWarning.StringLibrary.LookupValueFromKey("Year"))) {
				chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
			} else {
				chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.ValueLabels;
				foreach (double x in xData) chart.ChartArea.AxisX.ValueLabels.Add(x, x.ToString());
			}
		}

		/// <summary>
		/// Derives the Y range from the data and forwards to the multi-series scatter overloads.
		/// </summary>
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<double> xData, List<double> yData) {
			DoPlotScatter(chart, title, xTitle, yTitle, ListMin(yData), ListMax(yData), xData, yData);
		}
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double ymin, List<double> xData, List<double> yData) {
			DoPlotScatter(chart, title, xTitle, yTitle, ymin, ListMax(yData), xData, yData);
		}
		/// <summary>
		/// Wraps the single Y list in a list of lists and forwards it together with xData.
		/// </summary>
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<double> xData, List<double> yData) {
			List<List<double>> yData2 = new List<List<double>>();
			yData2.Add(yData);
			DoPlotScatter(chart, title, xTitle, yTitle, xData, yData2);
		}
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<double> xData, List<List<double>> yData) {
			double dMin = ListMin(yData);
			DoPlotScatter(chart, title, xTitle, yTitle, dMin, ListMax(yData), xData, yData);
		}
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, List<double> xData, List<List<double>> yData) {
			DoPlotScatter(chart, title, xTitle, yTitle, yMin, ListMax(yData), xData, yData);
		}
		/// <summary>
		/// Plots each Y list as unconnected diamond markers against the shared x values. The X axis
		/// is fixed to the data range and the Y axis to the range given. Each Y list must be at
		/// least as long as xData.
		/// </summary>
		public static void DoPlotScatter(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double yMin, double yMax, List<double> xData, List<List<double>> yData) {
			if ((xData.Count == 0) || (yData.Count == 0)) {
				return;
			}
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = false;
			chart.ChartArea.AxisX.AutoMin = false;
			chart.ChartArea.AxisX.Min = ListMin(xData);
			chart.ChartArea.AxisX.Max = ListMax(xData);
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = yMin;
			chart.ChartArea.AxisY.Max = yMax;
			// A new series object is added for each input list, and each gets its own symbol
			// colour from colorList.
			for (int j = 0; j < yData.Count; j++) {
				var ds = new ChartDataSeries();
				chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds);
				ds.SymbolStyle.Shape = SymbolShapeEnum.Diamond;
				ds.SymbolStyle.Color = colorList[j % colorList.Length];
				ds.SymbolStyle.OutlineColor = colorList[j % colorList.Length];
				ds.LineStyle.Pattern = LinePatternEnum.None;
				for (int i = 0; i < xData.Count; i++) {
					ds.X.Add(xData[i]);
					ds.Y.Add(yData[j][i]);
				}
			}
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
		}

		/// <summary>
		/// Plots two series over the same x values: yData[0] as red inverted-triangle markers with
		/// black outlines and no line, and yData[1] as a blue solid line without markers. Returns
		/// the chart it was given.
		/// </summary>
		public static C1Chart DoPlotScatterLine(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<string> yLegend, double yMin, double yMax, List<double> xData, List<List<double>> yData) {
			// Anything other than exactly two Y series returns the chart untouched.
			if ((xData.Count == 0) || (yData.Count == 0) || (yData.Count != 2)) {
				return chart;
			}
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = false;
			chart.ChartArea.AxisX.AutoMin = false;
			chart.ChartArea.AxisX.Min = ListMin(xData);
			chart.ChartArea.AxisX.Max = ListMax(xData);
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = yMin;
			chart.ChartArea.AxisY.Max = yMax;
			var ds = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds);
			ds.SymbolStyle.Shape = SymbolShapeEnum.InvertedTri;
			ds.SymbolStyle.Color = Color.Red;
			ds.SymbolStyle.OutlineColor = Color.Black;
			ds.LineStyle.Pattern = LinePatternEnum.None;
			for (int i = 0; i < xData.Count; i++) {
				ds.X.Add(xData[i]);
				ds.Y.Add(yData[0][i]);
			}
			// The first label is optional, but the second is read without a check, so yLegend
			// needs two entries whenever data is plotted.
			if (yLegend.Count > 0) {
				ds.Label = yLegend[0];
			}
			var ds2 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds2);
			ds2.SymbolStyle.Shape = SymbolShapeEnum.None;
			ds2.LineStyle.Color = Color.Blue;
			ds2.LineStyle.Pattern = LinePatternEnum.Solid;
			for (int i = 0; i < xData.Count; i++) {
				ds2.X.Add(xData[i]);
				ds2.Y.Add(yData[1][i]);
			}
			ds2.Label = yLegend[1];
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
			return chart;
		}
		/// <summary>
		/// Counts the values of yData into bins of width binSize and draws the counts as bars, or
		/// running totals when cumulative is true. The Y axis starts at 0 and its maximum is set
		/// automatically.
		/// </summary>
		public static void DoPlotFreqHistogram(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, double binSize, bool cumulative, List<double> yData) {
			// An empty list returns and leaves the chart as it was, while a zero bin size hides
			// the chart.
			if (yData.Count == 0) {
				return;
			}
			if (binSize == 0) {
				chart.Visible = false;
				return;
			}
			chart.Visible = true;
			double dMax = ListMax(yData);
			double ymax;
			// The top edge is the maximum rounded up to a whole number of bins. For example,
			// binSize 10 and maximum 25 give 30. A maximum below one bin gives a top edge of
			// binSize.
			if (dMax < binSize) {
				ymax = binSize;
		} else {
				ymax = binSize * Math.Ceiling(dMax / binSize);
			}
			double yMin = ListMin(yData);
			double miny = 0;
			// The bottom edge stays at 0 unless some value is negative. A minimum between -binSize
			// and 0 gives one bin below zero, for example -4 with bin 10 gives -10. Lower minima
			// are rounded down to a multiple of the bin size, for example -23 gives -30.
			if (yMin < 0) {
				if (yMin > (0 - binSize)) {
					miny = (0 - binSize);
			} else {
					miny = binSize * Math.Floor(yMin / binSize);
				}
			}
			// Convert.ToInt32 rounds to the nearest integer rather than truncating, so a quotient
			// that comes out just below a whole number still gives the full bin count. Edges -10
			// and 30 with bin 10 give 4 bins.
			int nBin = Convert.ToInt32((ymax - miny) / binSize);
			double[] dXRange = new double[nBin];
			int[] iYRange = new int[nBin];
			// dXRange holds the upper edge of each bin. For miny -10 and bin 10 these are 0, 10,
			// 20 and 30.
			for (int i = 1; i <= nBin; i++) {
				dXRange[i - 1] = miny + (binSize * i);
				iYRange[i - 1] = 0;
			}
			int j = 0;
			for (int i = 0; i < yData.Count; i++) {
				j = 0;
				// The strict comparison means each bin covers (lower, upper], so a value equal to
				// an edge lands in the lower bin. The j < nBin - 1 test caps the search at the
				// last bin. With edges 0, 10, 20 and 30, the value 3 goes to bin 1 and 25 to bin
				// 3.
				while ((yData[i] > dXRange[j]) && (j < (nBin - 1))) {
						j += 1;
					}
				iYRange[j] += 1;
			}
			// Turns the counts into running totals, so counts 1, 1, 1, 1 become 1, 2, 3, 4.
			if (cumulative) {
				for (int i = 1; i < nBin; i++) {
					iYRange[i] += iYRange[i - 1];
				}
		}
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.Bar;
			chart.ChartGroups.Group0.Bar.ClusterWidth = 100;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = 0;
			chart.ChartArea.AxisY.AutoMax = true;
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = true;
			chart.ChartArea.AxisX.AutoMin = true;
			ChartDataSeries Series1 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(Series1);
			Series1.SymbolStyle.Shape = SymbolShapeEnum.None;
			Series1.FillStyle.Color1 = colorList[0];
			for (j = 0; j < nBin; j++) {
				// Each bar is centred in its bin by taking half a bin off the upper edge: edges 0,
				// 10, 20 and 30 give bars at -5, 5, 15 and 25.
				Series1.X.Add(dXRange[j] - (0.5 * binSize));
				Series1.Y.Add(iYRange[j]);
			}
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
		}
		/// <summary>
		/// Combines a bar series in chart group 0 and a line series in group 1, both at integer X
		/// positions that carry the xData strings as labels. When BarIs is 1, yData1 is drawn as
		/// bars and yData2 as the line; any other value swaps them. The Y axis maximum comes from
		/// the yMax argument of the series drawn as bars.
		/// </summary>
		public static void DoPlotXYBar(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle1, string yTitle2, double yMin1, double yMax1, double yMin2, double yMax2, List<string> xData, List<double> yData1, List<double> yData2, int BarIs) {
			if ((xData.Count == 0) || (yData1.Count == 0) || (yData2.Count == 0)) {
				return;
			}
			chart.Visible = true;
			// Reset returns the whole chart to its default settings first, so earlier axis, header
			// and legend settings do not carry over.
			chart.Reset();
			chart.ChartArea.Inverted = false;
			chart.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
			ChartDataSeriesCollection sc = chart.ChartGroups[0].ChartData.SeriesList;
			sc.Clear();
			int i;
			ChartDataSeries series = sc.AddNewSeries();
			series.FillStyle.Color1 = Color.Blue;
			series.FillStyle.Color2 = Color.Black;
			if (BarIs == 1) {
				series.Label = yTitle1;
		} else {
				series.Label = yTitle2;
			}
			if (BarIs == 1) {
				series.PointData.Length = yData1.Count;
				for (i = 0; i < yData1.Count; i++) {
					series.X[i] = i;
					series.Y[i] = yData1[i];
					// The axis maximum is 1.25 times the bar series maximum, giving 25% headroom:
					// yMax1 of 80 gives an axis maximum of 100. The assignment is repeated on each
					// pass with the same value.
					chart.ChartArea.AxisY.Max = yMax1 * 1.25;
				}
		} else {
				series.PointData.Length = yData2.Count;
				for (i = 0; i < yData2.Count; i++) {
					series.X[i] = i;
					series.Y[i] = yData2[i];
					chart.ChartArea.AxisY.Max = yMax2 * 1.25;
				}
			}
			C1.Win.C1Chart.Axis ax = chart.ChartArea.AxisX;
			ax.AnnoMethod = AnnotationMethodEnum.ValueLabels;
			// One label is added for each bar point, so xData must have at least as many entries
			// as the bar series.
			for (i = 0; i < series.PointData.Length; i++) {
				ax.ValueLabels.Add(i, xData[i]);
			}
			chart.ChartArea.AxisY.AnnoFormat = FormatEnum.NumericManual;
			chart.Legend.Visible = true;
			chart.ChartArea.AxisY.Text = yTitle1;
			chart.ChartArea.AxisY2.Text = yTitle2;
			// The second series goes into chart group 1 as a solid line with red symbols; its
			// label is the title of whichever data set is not drawn as bars.
			ChartDataSeriesCollection sc1 = chart.ChartGroups[1].ChartData.SeriesList;
			sc1.Clear();
			series = sc1.AddNewSeries();
			series.SymbolStyle.Color = Color.Red;
			series.LineStyle.Pattern = LinePatternEnum.Solid;
			if (BarIs == 1) {
				series.Label = yTitle2;
				series.PointData.Length = yData2.Count;
				for (i = 0; i < yData2.Count; i++) {
					series.X[i] = i;
					series.Y[i] = yData2[i];
				}
			} else {
				series.Label = yTitle1;
				series.PointData.Length = yData1.Count;
				for (i = 0; i < yData1.Count; i++) {
					series.X[i] = i;
					series.Y[i] = yData1[i];
				}
			}
		}
		/// <summary>
		/// Plots the project's census as four lines over the years: males, females, others and
		/// total. The Y axis runs from 0 to the largest value in any series. The legend shows
		/// because labels are passed.
		/// </summary>
		public static void PlotCensus(PMxProject m_Project, C1.Win.C1Chart.C1Chart chart) {
			bool blnHasData = false;
			// If the census equals its type's default value, there is nothing to plot, and the
			// chart is hidden.
			if ((m_Project.Demog.CensusData != default(Demography.Census))) {
				blnHasData = true;
		} else {
				chart.Visible = false;
				return;
		}
		int i;
		List<double> year = new List<double>();
		List<List<double>> n = new List<List<double>>();
		List<string> yLabels = new List<string>();
		n.Add(new List<double>());
		n.Add(new List<double>());
		n.Add(new List<double>());
		n.Add(new List<double>());
		yLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Males"));
		yLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Females"));
		yLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Others"));
		yLabels.Add(m_Project.StringLibrary.LookupValueFromKey("Total"));
		if ((blnHasData)) {
			for (i = 0; i < m_Project.Demog.CensusData.Year.Count; i++) {
				year.Add((double)m_Project.Demog.CensusData.Year[i]);
				n[0].Add((double)m_Project.Demog.CensusData.NMale[i]);
				n[1].Add((double)m_Project.Demog.CensusData.NFemale[i]);
				// Others is the total minus males and females: a total of 50 with 20 males and 25
				// females gives 5.
				n[2].Add((double)m_Project.Demog.CensusData.NTotal[i] - (m_Project.Demog.CensusData.NFemale[i] + m_Project.Demog.CensusData.NMale[i]));
				n[3].Add((double)m_Project.Demog.CensusData.NTotal[i]);
			}
		}
		string strTitle = m_Project.StringLibrary.LookupValueFromKey("Census");
		// When the census has no years, the lists are empty and DoPlot returns without changing
		// the chart.
		DoPlot(chart, strTitle, m_Project.StringLibrary.LookupValueFromKey("Year"), m_Project.StringLibrary.LookupValueFromKey("N"), 0, ListMax(n), year, n, yLabels);
		}
		
		/// <summary>
		/// Draws three series over the same x values: yDataMax as a red line, yDataAverage as a
		/// blue line and yDataMx as black dots with no line. There is no empty-input check; every Y
		/// list must be at least as long as xData, and yLegend needs three entries.
		/// </summary>
		public static void DoPlotMX(C1.Win.C1Chart.C1Chart chart, string title, string xTitle, string yTitle, List<double> xData, List<double> yDataMax, List<double> yDataAverage, List<double> yDataMx, List<string> yLegend) {
			chart.Visible = true;
			chart.ChartGroups.Group0.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;
			chart.Header.Text = title;
			chart.Header.Visible = true;
			chart.ChartGroups.Group0.ChartData.SeriesList.Clear();
			chart.ChartGroups.Group1.ChartData.SeriesList.Clear();
			chart.ChartArea.AxisX.ValueLabels.Clear();
			chart.ChartArea.AxisX.Text = xTitle;
			chart.ChartArea.AxisX.AutoMax = true;
			chart.ChartArea.AxisX.AutoMin = true;
			chart.ChartArea.AxisY.Text = yTitle;
			chart.ChartArea.AxisY.Min = 0;
			var ds1 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds1);
			ds1.SymbolStyle.Shape = SymbolShapeEnum.None;
			ds1.LineStyle.Color = Color.Red;
			ds1.LineStyle.Pattern = LinePatternEnum.Solid;
			for (int i = 0; i < xData.Count; i++) {
				ds1.X.Add(xData[i]);
				ds1.Y.Add(yDataMax[i]);
			}
			ds1.Label = yLegend[0];
			var ds2 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds2);
			ds2.SymbolStyle.Shape = SymbolShapeEnum.None;
			ds2.LineStyle.Color = Color.Blue;
			ds2.LineStyle.Pattern = LinePatternEnum.Solid;
			for (int i = 0; i < xData.Count; i++) {
				ds2.X.Add(xData[i]);
				ds2.Y.Add(yDataAverage[i]);
			}
			ds2.Label = yLegend[1];
			var ds3 = new ChartDataSeries();
			chart.ChartGroups.Group0.ChartData.SeriesList.Add(ds3);
			ds3.SymbolStyle.Shape = SymbolShapeEnum.Dot;
			ds3.SymbolStyle.Color = Color.Black;
			ds3.LineStyle.Pattern = LinePatternEnum.None;
			for (int i = 0; i < xData.Count; i++) {
				ds3.X.Add(xData[i]);
				ds3.Y.Add(yDataMx[i]);
			}
			ds3.Label = yLegend[2];
			// The series labels are set, but the legend is hidden and the grid lines are turned
			// off.
			chart.Legend.Visible = false;
			chart.ChartArea.AxisX.GridMajor.Visible = false;
			chart.ChartArea.AxisY.GridMajor.Visible = false;
			chart.ChartArea.AxisX.AnnoMethod = AnnotationMethodEnum.Values;
		}

		/// <summary>
		/// Returns the smallest value, or 0 for a null or empty list; the plot overloads rely on
		/// that 0 when they get empty data.
		/// </summary>
		public static double ListMin(List<double> list) {
			if (list == null || list.Count == 0) {
				return 0;
			}
			double dMin = list[0];
			for (int i = 1; i < list.Count; i++) {
				dMin = Math.Min(dMin, list[i]);
			}
			return dMin;
		}
		/// <summary>
		/// Returns the smallest value across all inner lists, starting from list[0][0]. It returns
		/// 0 when the outer list is null or empty or the first inner list is empty, even if later
		/// lists hold values: { {}, {5} } gives 0.
		/// </summary>
		public static double ListMin(List<List<double>> list) {
			if (list == null || list.Count == 0 || list[0].Count == 0) {
				return 0;
			}
			double dMin = list[0][0];
			for (int j = 0; j < list.Count; j++) {
				for (int i = 0; i < list[j].Count; i++) {
					dMin = Math.Min(dMin, list[j][i]);
				}
			}
			return dMin;
		}
		/// <summary>
		/// Returns the largest value, or 0 for a null or empty list.
		/// </summary>
		public static double ListMax(List<double> list) {
			if (list == null || list.Count == 0) {
				return 0;
			}
			double dMax = list[0];
			for (int i = 1; i < list.Count; i++) {
				dMax = Math.Max(dMax, list[i]);
			}
			return dMax;
		}
		/// <summary>
		/// Returns the largest value across all inner lists. It uses the same empty checks as the
		/// nested ListMin, so an empty first inner list gives 0.
		/// </summary>
		public static double ListMax(List<List<double>> list) {
			if (list == null || list.Count == 0 || list[0].Count == 0) {
				return 0;
			}
			double dMax = list[0][0];
			for (int j = 0; j < list.Count; j++) {
				for (int i = 0; i < list[j].Count; i++) {
					dMax = Math.Max(dMax, list[j][i]);
				}
			}
			return dMax;
		}
		/// <summary>
		/// Integer form of the nested maximum, with the same rule of returning 0 when the outer
		/// list or its first inner list is empty.
		/// </summary>
		public static int ListMax(List<List<int>> list) {
			if (list == null || list.Count == 0 || list[0].Count == 0) {
				return 0;
			}
			int dMax = list[0][0];
			for (int j = 0; j < list.Count; j++) {
				for (int i = 0; i < list[j].Count; i++) {
					dMax = Math.Max(dMax, list[j][i]);
				}
			}
			return dMax;
		}

		public static void DoPlotIndividual(C1Chart chart, string title, string xTitle, string yTitle, List<Individual> inds, IndFunction fun) {

		}

		public delegate string IndFunction(PMxCoreData.Individual ind);
		
		/// <summary>
		/// Array forms of ListMax and ListMin; each returns 0 for a null or empty array.
		/// </summary>
		public static double ArrayMax(double[] array) {
			if (array == null || array.Length == 0) {
				return 0;
			}
			double dMax = array[0];
			for (int i = 1; i < array.Length; i++) {
				dMax = Math.Max(dMax, array[i]);
			}
			return dMax;
		}

		public static double ArrayMin(double[] array) {
			if (array == null || array.Length == 0) {
				return 0;
			}
			double dMin = array[0];
			for (int i = 1; i < array.Length; i++) {
				dMin = Math.Min(dMin, array[i]);
			}
			return dMin;
		}
	}
}
