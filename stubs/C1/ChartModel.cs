// Stand-in for ComponentOne's C1Chart (namespace C1.Win.C1Chart), which no package registry serves.
// This file holds the chart model the program builds: chart groups, series with their X and Y data,
// line, symbol and fill styles, axes, value labels, header and legend. Only the members the program
// calls are here; ChartControl.cs draws the model and saves it.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace C1.Win.C1Chart
{
    /// <summary>How a chart group draws its series: lines and symbols through the points, or bars.</summary>
    public enum Chart2DTypeEnum { XYPlot, Bar }

    /// <summary>The marker drawn at each point of a series.</summary>
    public enum SymbolShapeEnum { None, Dot, Box, Diamond, InvertedTri }

    /// <summary>The pattern of the line joining a series' points; None draws no line.</summary>
    public enum LinePatternEnum { None, Solid, Dash, Dot }

    /// <summary>What an axis writes beside its ticks: the numbers, or the axis' value labels.</summary>
    public enum AnnotationMethodEnum { Values, ValueLabels }

    /// <summary>Show breaks a series' line at hole values; ExcludeHoles leaves them out and joins the rest.</summary>
    public enum SeriesDisplayEnum { Show, ExcludeHoles }

    /// <summary>Whether an axis writes its annotation next to the axis or not at all.</summary>
    public enum TickLabelsEnum { NextToAxis, None }

    /// <summary>How axis numbers are formatted: general (up to 6 significant digits), or the manual "0.##".</summary>
    public enum FormatEnum { NumericGeneral, NumericManual }

    /// <summary>The chart's groups: group 0 is plotted against AxisY, group 1 against AxisY2.</summary>
    public class ChartGroups
    {
        private readonly ChartGroup[] groups = { new ChartGroup(), new ChartGroup() };
        internal ChartGroups() { }
        public ChartGroup Group0 { get { return groups[0]; } }
        public ChartGroup Group1 { get { return groups[1]; } }
        public ChartGroup this[int index] { get { return groups[index]; } }
        internal int Count { get { return groups.Length; } }
    }

    public class ChartGroup
    {
        internal ChartGroup()
        {
            ChartType = Chart2DTypeEnum.XYPlot;
            ChartData = new ChartData();
            Bar = new BarStyle();
        }
        public Chart2DTypeEnum ChartType { get; set; }
        public ChartData ChartData { get; private set; }
        public BarStyle Bar { get; private set; }
    }

    /// <summary>Bar layout of a group: ClusterWidth is the share (percent) of the space between bars that the bars fill.</summary>
    public class BarStyle
    {
        internal BarStyle() { ClusterWidth = 50; }
        public int ClusterWidth { get; set; }
    }

    public class ChartData
    {
        internal ChartData()
        {
            SeriesList = new ChartDataSeriesCollection();
            Hole = double.NaN;
        }
        public ChartDataSeriesCollection SeriesList { get; private set; }
        /// <summary>The Y value that marks a missing point (NaN, the default: none but NaN itself).</summary>
        public double Hole { get; set; }
    }

    public class ChartDataSeriesCollection : List<ChartDataSeries>
    {
        public ChartDataSeries AddNewSeries()
        {
            var series = new ChartDataSeries();
            Add(series);
            return series;
        }
    }

    public class ChartDataSeries
    {
        public ChartDataSeries()
        {
            X = new ChartDataArray();
            Y = new ChartDataArray();
            PointData = new ChartPointData(this);
            LineStyle = new ChartLineStyle();
            SymbolStyle = new ChartSymbolStyle();
            FillStyle = new ChartFillStyle();
            Label = "";
        }
        public ChartDataArray X { get; private set; }
        public ChartDataArray Y { get; private set; }
        public ChartPointData PointData { get; private set; }
        public string Label { get; set; }
        public SeriesDisplayEnum Display { get; set; }
        public ChartLineStyle LineStyle { get; private set; }
        public ChartSymbolStyle SymbolStyle { get; private set; }
        public ChartFillStyle FillStyle { get; private set; }
    }

    /// <summary>The X or Y values of a series.</summary>
    public class ChartDataArray : List<double>
    {
        internal int Length
        {
            set
            {
                if (value < Count) RemoveRange(value, Count - value);
                while (Count < value) Add(0);
            }
        }
    }

    /// <summary>The points of a series as a whole: setting Length sizes both X and Y (new points are 0).</summary>
    public class ChartPointData
    {
        private readonly ChartDataSeries series;
        internal ChartPointData(ChartDataSeries series) { this.series = series; }
        public int Length
        {
            get { return Math.Min(series.X.Count, series.Y.Count); }
            set { series.X.Length = value; series.Y.Length = value; }
        }
    }

    /// <summary>A series' line; an empty Color means the chart's own colour for that series.</summary>
    public class ChartLineStyle
    {
        internal ChartLineStyle() { Pattern = LinePatternEnum.Solid; Thickness = 1; }
        public Color Color { get; set; }
        public LinePatternEnum Pattern { get; set; }
        public int Thickness { get; set; }
    }

    /// <summary>A series' point marker; empty colours follow the series' line colour.</summary>
    public class ChartSymbolStyle
    {
        internal ChartSymbolStyle() { Shape = SymbolShapeEnum.Box; }
        public SymbolShapeEnum Shape { get; set; }
        public Color Color { get; set; }
        public Color OutlineColor { get; set; }
    }

    /// <summary>The fill of a series' bars: Color1 (empty: the series' colour). Color2, the second colour of a
    /// gradient fill, is kept with the chart; the stand-in fills bars plainly with Color1.</summary>
    public class ChartFillStyle
    {
        internal ChartFillStyle() { }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
    }

    public class ChartArea
    {
        internal ChartArea()
        {
            AxisX = new Axis(true);
            AxisY = new Axis(true);
            AxisY2 = new Axis(false);
        }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        /// <summary>Kept with the chart; the stand-in always draws X across and Y upwards.</summary>
        public bool Inverted { get; set; }
    }

    /// <summary>
    /// One axis. Setting Min or Max fixes that end (AutoMin/AutoMax false); with AutoMin/AutoMax true
    /// the end follows the data, rounded out to a whole tick.
    /// </summary>
    public class Axis
    {
        private double min, max;

        internal Axis(bool visible)
        {
            Visible = visible;
            AutoMin = AutoMax = AutoMajor = AutoMinor = true;
            Text = "";
            GridMajor = new ChartGridLines();
            ValueLabels = new ValueLabelsCollection();
        }
        public bool Visible { get; set; }
        /// <summary>The axis title.</summary>
        public string Text { get; set; }
        public double Min { get { return min; } set { min = value; AutoMin = false; } }
        public double Max { get { return max; } set { max = value; AutoMax = false; } }
        public bool AutoMin { get; set; }
        public bool AutoMax { get; set; }
        // Kept with the chart: the stand-in always spaces the ticks automatically.
        public bool AutoMajor { get; set; }
        public bool AutoMinor { get; set; }
        /// <summary>When true, an annotation that would overlap the one before it is not written.</summary>
        public bool NoAnnoOverlap { get; set; }
        public ChartGridLines GridMajor { get; private set; }
        public ValueLabelsCollection ValueLabels { get; private set; }
        public AnnotationMethodEnum AnnoMethod { get; set; }
        public FormatEnum AnnoFormat { get; set; }
        public TickLabelsEnum TickLabels { get; set; }
        /// <summary>Colour of the axis line, numbers and title; empty means the chart's ForeColor.</summary>
        public Color ForeColor { get; set; }

        internal string Format(double value)
        {
            return value.ToString(AnnoFormat == FormatEnum.NumericManual ? "0.##" : "G6");
        }
    }

    public class ChartGridLines
    {
        internal ChartGridLines() { Visible = true; }
        public bool Visible { get; set; }
    }

    /// <summary>A text written on an axis at a value, in place of the number.</summary>
    public class ValueLabel
    {
        internal ValueLabel(double numericValue, string text) { NumericValue = numericValue; Text = text; }
        public double NumericValue { get; set; }
        public string Text { get; set; }
    }

    public class ValueLabelsCollection : List<ValueLabel>
    {
        public ValueLabel Add(double numericValue, string text)
        {
            var label = new ValueLabel(numericValue, text);
            Add(label);
            return label;
        }
    }

    /// <summary>The chart's header, written centred above the plot when visible.</summary>
    public class Title
    {
        internal Title() { Text = ""; Visible = true; }
        public string Text { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>The legend, listing each labelled series beside the plot when visible.</summary>
    public class Legend
    {
        internal Legend() { }
        public bool Visible { get; set; }
    }
}
