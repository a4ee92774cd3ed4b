// Stand-in for ComponentOne's C1Chart (namespace C1.Win.C1Chart), which no package registry serves.
// The C1Chart control holds the model of ChartModel.cs and draws it plainly: header, legend, axes
// with their numbers or value labels, grid and titles, and each series as lines, symbols or bars.
// SaveImage writes the drawing to an image file; SaveChartToString and PropBag write the model to a
// string in this stand-in's own XML form and read it back (an empty PropBag leaves the defaults).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace C1.Win.C1Chart
{
    public class C1Chart : Control, ISupportInitialize
    {
        private static readonly Color[] palette = { Color.DarkBlue, Color.Red, Color.Green, Color.DarkOrange, Color.Purple, Color.Teal, Color.Brown, Color.Gray };
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        private ChartGroups chartGroups;
        private ChartArea chartArea;
        private Title header;
        private Legend legend;

        public C1Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            NewModel();
        }

        // The program changes the model through these four properties and then lets the control
        // paint, so each read of them marks the chart for repainting.
        public ChartGroups ChartGroups { get { Changed(); return chartGroups; } }
        public ChartArea ChartArea { get { Changed(); return chartArea; } }
        public Title Header { get { Changed(); return header; } }
        public Legend Legend { get { Changed(); return legend; } }

        /// <summary>The whole chart as a string (the form SaveChartToString writes); setting it loads the chart.</summary>
        [Browsable(false)]
        public string PropBag
        {
            get { return SaveChartToString(); }
            set { LoadChartFromString(value); }
        }

        /// <summary>Clears the whole chart model back to an empty chart.</summary>
        public void Reset()
        {
            NewModel();
            Changed();
        }

        public void BeginInit() { }
        public void EndInit() { Changed(); }

        private void NewModel()
        {
            chartGroups = new ChartGroups();
            chartArea = new ChartArea();
            header = new Title();
            legend = new Legend();
        }

        private void Changed()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke((Action)Invalidate);
            else Invalidate();
        }

        /// <summary>Draws the chart at its present size into an image file of the given format.</summary>
        public void SaveImage(string fileName, ImageFormat format)
        {
            Size size = ClientSize.Width > 0 && ClientSize.Height > 0 ? ClientSize : new Size(600, 400);
            using (var bmp = new Bitmap(size.Width, size.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(BackColor.A == 255 ? BackColor : Color.White);
                    Draw(g, new Rectangle(Point.Empty, size));
                }
                bmp.Save(fileName, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        #region Drawing

        /// <summary>An axis' drawn range and the step between its ticks.</summary>
        private struct Scale
        {
            public double Min, Max, Step;
            public double Frac(double v) { return (v - Min) / (Max - Min); }
        }

        private Color SeriesColor(ChartDataSeries s, int index, bool bar)
        {
            Color c = bar ? s.FillStyle.Color1 : s.LineStyle.Color;
            return c.IsEmpty ? palette[index % palette.Length] : c;
        }

        private bool IsHole(ChartData data, double y)
        {
            return double.IsNaN(y) || double.IsInfinity(y) || y == data.Hole;
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            if (bounds.Width < 20 || bounds.Height < 20) return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Font font = Font;
            Rectangle area = Rectangle.Inflate(bounds, -4, -4);
            int fh = font.Height;

            if (header.Visible && !string.IsNullOrEmpty(header.Text))
            {
                using (var hf = new Font(font.FontFamily, font.Size * 1.2f, FontStyle.Bold))
                {
                    SizeF hs = g.MeasureString(header.Text, hf, area.Width);
                    var rect = new RectangleF(area.Left, area.Top, area.Width, hs.Height);
                    using (var sf = new StringFormat { Alignment = StringAlignment.Center })
                    using (var brush = new SolidBrush(ForeColor))
                        g.DrawString(header.Text, hf, brush, rect, sf);
                    area.Y += (int)hs.Height + 4;
                    area.Height -= (int)hs.Height + 4;
                }
            }

            // The series of both groups, each with the colour index it is drawn in.
            var all = new List<Tuple<ChartGroup, ChartDataSeries, int>>();
            for (int gi = 0; gi < chartGroups.Count; gi++)
                foreach (ChartDataSeries s in chartGroups[gi].ChartData.SeriesList)
                    all.Add(Tuple.Create(chartGroups[gi], s, all.Count));

            var entries = all.Where(t => !string.IsNullOrEmpty(t.Item2.Label)).ToList();
            if (legend.Visible && entries.Count > 0)
            {
                int w = (int)entries.Max(t => g.MeasureString(t.Item2.Label, font).Width) + 34;
                int h = entries.Count * (fh + 4) + 6;
                var rect = new Rectangle(area.Right - w, area.Top + Math.Max(0, (area.Height - h) / 2), w, h);
                g.DrawRectangle(Pens.Gray, rect);
                for (int i = 0; i < entries.Count; i++)
                {
                    var t = entries[i];
                    int y = rect.Top + 4 + i * (fh + 4) + fh / 2;
                    bool bar = t.Item1.ChartType == Chart2DTypeEnum.Bar;
                    Color c = SeriesColor(t.Item2, t.Item3, bar);
                    if (bar)
                        using (var b = new SolidBrush(c)) g.FillRectangle(b, rect.Left + 6, y - 5, 16, 10);
                    else
                    {
                        if (t.Item2.LineStyle.Pattern != LinePatternEnum.None)
                            using (Pen p = LinePen(t.Item2, c)) g.DrawLine(p, rect.Left + 4, y, rect.Left + 24, y);
                        DrawSymbol(g, t.Item2, c, new PointF(rect.Left + 14, y));
                    }
                    using (var brush = new SolidBrush(ForeColor))
                        g.DrawString(t.Item2.Label, font, brush, rect.Left + 28, y - fh / 2);
                }
                area.Width -= w + 6;
            }

            // ChartArea.Inverted is saved and loaded but never read while drawing, so X always
            // runs along the bottom. C1Chart swaps the X and Y axes when Inverted is true.
            Axis ax = chartArea.AxisX, ay = chartArea.AxisY, ay2 = chartArea.AxisY2;
            Scale sx = XScale(), sy = YScale(chartGroups.Group0, ay), sy2 = YScale(chartGroups.Group1, ay2);

            int left = ay.Visible ? AnnoWidth(g, ay, sy) + 8 + (string.IsNullOrEmpty(ay.Text) ? 0 : fh + 4) : 8;
            int right = ay2.Visible ? AnnoWidth(g, ay2, sy2) + 8 + (string.IsNullOrEmpty(ay2.Text) ? 0 : fh + 4) : 12;
            int bottom = ax.Visible ? (ax.TickLabels == TickLabelsEnum.None ? 6 : fh + 8) + (string.IsNullOrEmpty(ax.Text) ? 0 : fh + 4) : 8;
            var plot = Rectangle.FromLTRB(area.Left + left, area.Top + fh / 2, area.Right - right, area.Bottom - bottom);
            if (plot.Width < 10 || plot.Height < 10) return;

            if (ay.Visible) DrawYAxis(g, ay, sy, plot, plot.Left, -1, area.Left);
            if (ay2.Visible) DrawYAxis(g, ay2, sy2, plot, plot.Right, 1, area.Right);
            if (ax.Visible) DrawXAxis(g, ax, sx, plot, area.Bottom);
            g.DrawRectangle(Pens.Gray, plot);

            GraphicsState state = g.Save();
            g.SetClip(plot);
            for (int gi = 0; gi < chartGroups.Count; gi++)
            {
                ChartGroup group = chartGroups[gi];
                Scale ys = gi == 0 ? sy : sy2;
                var series = all.Where(t => t.Item1 == group).ToList();
                // Every group type other than Bar is drawn here as lines and symbols. C1Chart
                // draws types such as Pie or Area in their own form.
                if (group.ChartType == Chart2DTypeEnum.Bar) DrawBars(g, group, series, sx, ys, plot);
                else foreach (var t in series) DrawLines(g, group.ChartData, t.Item2, SeriesColor(t.Item2, t.Item3, false), sx, ys, plot);
            }
            g.Restore(state);
        }

        private static float Px(Scale s, double x, Rectangle plot) { return (float)(plot.Left + s.Frac(x) * plot.Width); }
        private static float Py(Scale s, double y, Rectangle plot) { return (float)(plot.Bottom - s.Frac(y) * plot.Height); }

        private void DrawLines(Graphics g, ChartData data, ChartDataSeries s, Color c, Scale sx, Scale sy, Rectangle plot)
        {
            int n = s.PointData.Length;
            var run = new List<PointF>();
            var pts = new List<PointF>();
            using (Pen pen = LinePen(s, c))
            {
                for (int i = 0; i <= n; i++)
                {
                    bool hole = i == n || IsHole(data, s.Y[i]) || double.IsNaN(s.X[i]);
                    if (i < n && hole && s.Display == SeriesDisplayEnum.ExcludeHoles) continue;
                    if (hole)
                    {
                        if (run.Count > 1 && s.LineStyle.Pattern != LinePatternEnum.None) g.DrawLines(pen, run.ToArray());
                        run.Clear();
                        continue;
                    }
                    var p = new PointF(Px(sx, s.X[i], plot), Py(sy, s.Y[i], plot));
                    run.Add(p);
                    pts.Add(p);
                }
            }
            foreach (PointF p in pts) DrawSymbol(g, s, c, p);
        }

        private Pen LinePen(ChartDataSeries s, Color c)
        {
            var pen = new Pen(c, Math.Max(1, s.LineStyle.Thickness));
            if (s.LineStyle.Pattern == LinePatternEnum.Dash) pen.DashStyle = DashStyle.Dash;
            else if (s.LineStyle.Pattern == LinePatternEnum.Dot) pen.DashStyle = DashStyle.Dot;
            return pen;
        }

        private void DrawSymbol(Graphics g, ChartDataSeries s, Color lineColor, PointF p)
        {
            SymbolShapeEnum shape = s.SymbolStyle.Shape;
            if (shape == SymbolShapeEnum.None) return;
            Color fill = s.SymbolStyle.Color.IsEmpty ? lineColor : s.SymbolStyle.Color;
            Color outline = s.SymbolStyle.OutlineColor.IsEmpty ? fill : s.SymbolStyle.OutlineColor;
            float r = shape == SymbolShapeEnum.Dot ? 2.5f : 4f;
            PointF[] poly;
            switch (shape)
            {
                case SymbolShapeEnum.Diamond:
                    poly = new[] { new PointF(p.X, p.Y - r), new PointF(p.X + r, p.Y), new PointF(p.X, p.Y + r), new PointF(p.X - r, p.Y) };
                    break;
                case SymbolShapeEnum.InvertedTri:
                    poly = new[] { new PointF(p.X - r, p.Y - r), new PointF(p.X + r, p.Y - r), new PointF(p.X, p.Y + r) };
                    break;
                case SymbolShapeEnum.Box:
                    poly = new[] { new PointF(p.X - r, p.Y - r), new PointF(p.X + r, p.Y - r), new PointF(p.X + r, p.Y + r), new PointF(p.X - r, p.Y + r) };
                    break;
                default:
                    poly = null;
                    break;
            }
            using (var brush = new SolidBrush(fill))
            using (var pen = new Pen(outline))
            {
                if (poly == null)
                {
                    g.FillEllipse(brush, p.X - r, p.Y - r, 2 * r, 2 * r);
                    g.DrawEllipse(pen, p.X - r, p.Y - r, 2 * r, 2 * r);
                }
                else
                {
                    g.FillPolygon(brush, poly);
                    g.DrawPolygon(pen, poly);
                }
            }
        }

        /// <summary>Bars of a group stand side by side around each X value, from 0 (or the axis' nearer end) to Y.</summary>
        private void DrawBars(Graphics g, ChartGroup group, List<Tuple<ChartGroup, ChartDataSeries, int>> series, Scale sx, Scale sy, Rectangle plot)
        {
            if (series.Count == 0) return;
            double spacing = BarSpacing(group);
            double cluster = spacing * Math.Max(1, Math.Min(100, group.Bar.ClusterWidth)) / 100.0;
            double barW = cluster / series.Count;
            double baseY = Math.Max(sy.Min, Math.Min(sy.Max, 0));
            for (int k = 0; k < series.Count; k++)
            {
                ChartDataSeries s = series[k].Item2;
                using (var brush = new SolidBrush(SeriesColor(s, series[k].Item3, true)))
                {
                    for (int i = 0; i < s.PointData.Length; i++)
                    {
                        if (IsHole(group.ChartData, s.Y[i])) continue;
                        double x0 = s.X[i] - cluster / 2 + k * barW;
                        float l = Px(sx, x0, plot), r = Px(sx, x0 + barW, plot);
                        float y1 = Py(sy, s.Y[i], plot), y0 = Py(sy, baseY, plot);
                        var rect = RectangleF.FromLTRB(l, Math.Min(y0, y1), Math.Max(r, l + 1), Math.Max(y0, y1));
                        g.FillRectangle(brush, rect);
                        g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                    }
                }
            }
        }

        /// <summary>The smallest distance between neighbouring X values of a bar group (1 if there is none).</summary>
        private static double BarSpacing(ChartGroup group)
        {
            var xs = group.ChartData.SeriesList.SelectMany(s => s.X.Take(s.PointData.Length)).Where(x => !double.IsNaN(x)).Distinct().OrderBy(x => x).ToList();
            double spacing = double.MaxValue;
            for (int i = 1; i < xs.Count; i++) spacing = Math.Min(spacing, xs[i] - xs[i - 1]);
            return spacing == double.MaxValue ? 1 : spacing;
        }

        private Scale XScale()
        {
            Axis axis = chartArea.AxisX;
            var values = new List<double>();
            for (int gi = 0; gi < chartGroups.Count; gi++)
            {
                ChartGroup group = chartGroups[gi];
                var xs = group.ChartData.SeriesList.SelectMany(s => Enumerable.Range(0, s.PointData.Length)
                    .Where(i => !IsHole(group.ChartData, s.Y[i])).Select(i => s.X[i])).Where(x => !double.IsNaN(x)).ToList();
                if (group.ChartType == Chart2DTypeEnum.Bar && xs.Count > 0)
                {
                    double half = BarSpacing(group) / 2;
                    values.Add(xs.Min() - half);
                    values.Add(xs.Max() + half);
                }
                else values.AddRange(xs);
            }
            if (axis.AnnoMethod == AnnotationMethodEnum.ValueLabels)
                values.AddRange(axis.ValueLabels.Select(v => v.NumericValue));
            return MakeScale(axis, values, false);
        }

        private Scale YScale(ChartGroup group, Axis axis)
        {
            var values = group.ChartData.SeriesList.SelectMany(s => s.Y.Take(s.PointData.Length))
                .Where(y => !IsHole(group.ChartData, y)).ToList();
            if (group.ChartType == Chart2DTypeEnum.Bar && values.Count > 0) values.Add(0);
            return MakeScale(axis, values, true);
        }

        /// <summary>Fixed ends stay as set; automatic ends follow the data, rounded out to a whole tick step.</summary>
        private static Scale MakeScale(Axis axis, List<double> values, bool roundOut)
        {
            double lo = axis.AutoMin ? (values.Count > 0 ? values.Min() : 0) : axis.Min;
            double hi = axis.AutoMax ? (values.Count > 0 ? values.Max() : 1) : axis.Max;
            if (hi < lo) { double t = lo; lo = hi; hi = t; }
            if (hi == lo)
            {
                double pad = lo == 0 ? 1 : Math.Abs(lo) * 0.1;
                if (axis.AutoMin) lo -= pad;
                if (axis.AutoMax || hi == lo) hi += pad;
            }
            // The tick step always comes from NiceStep on a fifth of the range, even when
            // AutoMajor is false. In that case C1Chart ticks at the axis' UnitMajor instead.
            double step = NiceStep((hi - lo) / 5);
            if (roundOut || axis.AnnoMethod == AnnotationMethodEnum.Values)
            {
                if (axis.AutoMin) lo = Math.Floor(lo / step + 1e-9) * step;
                if (axis.AutoMax) hi = Math.Ceiling(hi / step - 1e-9) * step;
            }
            return new Scale { Min = lo, Max = hi, Step = step };
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw)) return 1;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / mag;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * mag;
        }

        /// <summary>The annotation of an axis: (value, text) pairs inside its range.</summary>
        private static List<Tuple<double, string>> Annotations(Axis axis, Scale s)
        {
            var list = new List<Tuple<double, string>>();
            if (axis.TickLabels == TickLabelsEnum.None) return list;
            double eps = (s.Max - s.Min) * 1e-9;
            if (axis.AnnoMethod == AnnotationMethodEnum.ValueLabels)
            {
                foreach (ValueLabel v in axis.ValueLabels)
                    if (v.NumericValue >= s.Min - eps && v.NumericValue <= s.Max + eps) list.Add(Tuple.Create(v.NumericValue, v.Text));
            }
            else
            {
                for (double v = Math.Ceiling(s.Min / s.Step - 1e-9) * s.Step; v <= s.Max + eps; v += s.Step)
                    list.Add(Tuple.Create(Math.Abs(v) < eps ? 0 : v, axis.Format(Math.Abs(v) < eps ? 0 : v)));
            }
            return list;
        }

        private int AnnoWidth(Graphics g, Axis axis, Scale s)
        {
            var annos = Annotations(axis, s);
            return annos.Count == 0 ? 0 : (int)annos.Max(a => g.MeasureString(a.Item2, Font).Width);
        }

        private Color AxisColor(Axis axis) { return axis.ForeColor.IsEmpty ? ForeColor : axis.ForeColor; }

        /// <summary>Draws a Y axis on the plot's left (side -1) or right (side 1) edge, its title at titleEdge.</summary>
        private void DrawYAxis(Graphics g, Axis axis, Scale s, Rectangle plot, int x, int side, int titleEdge)
        {
            Color c = AxisColor(axis);
            using (var pen = new Pen(c))
            using (var brush = new SolidBrush(c))
            using (var grid = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            {
                g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
                float lastTop = float.MaxValue;
                foreach (var a in Annotations(axis, s))
                {
                    float y = Py(s, a.Item1, plot);
                    if (axis.GridMajor.Visible && side < 0) g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    g.DrawLine(pen, x, y, x + 4 * side, y);
                    SizeF size = g.MeasureString(a.Item2, Font);
                    if (axis.NoAnnoOverlap && y + size.Height / 2 > lastTop) continue;
                    g.DrawString(a.Item2, Font, brush, side < 0 ? x - 6 - size.Width : x + 6, y - size.Height / 2);
                    lastTop = y - size.Height / 2;
                }
                if (!string.IsNullOrEmpty(axis.Text))
                {
                    GraphicsState st = g.Save();
                    g.TranslateTransform(titleEdge, plot.Top + plot.Height / 2f);
                    g.RotateTransform(side < 0 ? -90 : 90);
                    using (var sf = new StringFormat { Alignment = StringAlignment.Center })
                        g.DrawString(axis.Text, Font, brush, new RectangleF(-plot.Height / 2f, 0, plot.Height, Font.Height + 2), sf);
                    g.Restore(st);
                }
            }
        }

        private void DrawXAxis(Graphics g, Axis axis, Scale s, Rectangle plot, int bottomEdge)
        {
            Color c = AxisColor(axis);
            using (var pen = new Pen(c))
            using (var brush = new SolidBrush(c))
            using (var grid = new Pen(Color.LightGray) { DashStyle = DashStyle.Dot })
            {
                g.DrawLine(pen, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                float lastRight = float.MinValue;
                foreach (var a in Annotations(axis, s))
                {
                    float x = Px(s, a.Item1, plot);
                    if (axis.GridMajor.Visible) g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    g.DrawLine(pen, x, plot.Bottom, x, plot.Bottom + 4);
                    SizeF size = g.MeasureString(a.Item2, Font);
                    if (axis.NoAnnoOverlap && x - size.Width / 2 < lastRight) continue;
                    g.DrawString(a.Item2, Font, brush, x - size.Width / 2, plot.Bottom + 5);
                    lastRight = x + size.Width / 2;
                }
                if (!string.IsNullOrEmpty(axis.Text))
                    using (var sf = new StringFormat { Alignment = StringAlignment.Center })
                        g.DrawString(axis.Text, Font, brush, new RectangleF(plot.Left, bottomEdge - Font.Height - 2, plot.Width, Font.Height + 2), sf);
            }
        }

        #endregion

        #region Saving and loading

        /// <summary>Writes the whole chart (font, header, legend, axes, groups and series with their data) as XML.</summary>
        public string SaveChartToString()
        {
            var root = new XElement("C1Chart",
                A("Font", Font.Name + "|" + Font.SizeInPoints.ToString(inv) + "|" + Font.Style),
                A("BackColor", BackColor), A("ForeColor", ForeColor),
                new XElement("Header", A("Text", header.Text), A("Visible", header.Visible)),
                new XElement("Legend", A("Visible", legend.Visible)),
                new XElement("ChartArea", A("Inverted", chartArea.Inverted),
                    AxisXml("AxisX", chartArea.AxisX), AxisXml("AxisY", chartArea.AxisY), AxisXml("AxisY2", chartArea.AxisY2)));
            for (int gi = 0; gi < chartGroups.Count; gi++)
            {
                ChartGroup group = chartGroups[gi];
                var ge = new XElement("ChartGroup", A("ChartType", group.ChartType), A("ClusterWidth", group.Bar.ClusterWidth), A("Hole", group.ChartData.Hole));
                foreach (ChartDataSeries s in group.ChartData.SeriesList)
                    ge.Add(new XElement("Series", A("Label", s.Label), A("Display", s.Display),
                        A("LineColor", s.LineStyle.Color), A("Pattern", s.LineStyle.Pattern), A("Thickness", s.LineStyle.Thickness),
                        A("Shape", s.SymbolStyle.Shape), A("SymbolColor", s.SymbolStyle.Color), A("OutlineColor", s.SymbolStyle.OutlineColor),
                        A("Color1", s.FillStyle.Color1), A("Color2", s.FillStyle.Color2),
                        A("X", string.Join(" ", s.X.Select(v => v.ToString("R", inv)))),
                        A("Y", string.Join(" ", s.Y.Select(v => v.ToString("R", inv))))));
                root.Add(ge);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Replaces the chart with one written by SaveChartToString; null or empty text leaves the chart as it is.</summary>
        public void LoadChartFromString(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            XElement root = XElement.Parse(text);
            NewModel();
            string[] font = Get(root, "Font", "").Split('|');
            if (font.Length == 3)
                Font = new Font(font[0], float.Parse(font[1], inv), (FontStyle)Enum.Parse(typeof(FontStyle), font[2]));
            BackColor = Get(root, "BackColor", BackColor);
            ForeColor = Get(root, "ForeColor", ForeColor);
            XElement e = root.Element("Header");
            header.Text = Get(e, "Text", header.Text);
            header.Visible = Get(e, "Visible", header.Visible);
            legend.Visible = Get(root.Element("Legend"), "Visible", legend.Visible);
            e = root.Element("ChartArea");
            chartArea.Inverted = Get(e, "Inverted", false);
            if (e != null)
            {
                foreach (XElement ae in e.Elements("Axis"))
                {
                    string name = Get(ae, "Name", "");
                    ReadAxis(ae, name == "AxisX" ? chartArea.AxisX : name == "AxisY" ? chartArea.AxisY : chartArea.AxisY2);
                }
            }
            int gi = 0;
            foreach (XElement ge in root.Elements("ChartGroup").Take(chartGroups.Count))
            {
                ChartGroup group = chartGroups[gi++];
                group.ChartType = Get(ge, "ChartType", group.ChartType);
                group.Bar.ClusterWidth = Get(ge, "ClusterWidth", group.Bar.ClusterWidth);
                group.ChartData.Hole = Get(ge, "Hole", group.ChartData.Hole);
                foreach (XElement se in ge.Elements("Series"))
                {
                    ChartDataSeries s = group.ChartData.SeriesList.AddNewSeries();
                    s.Label = Get(se, "Label", "");
                    s.Display = Get(se, "Display", s.Display);
                    s.LineStyle.Color = Get(se, "LineColor", Color.Empty);
                    s.LineStyle.Pattern = Get(se, "Pattern", s.LineStyle.Pattern);
                    s.LineStyle.Thickness = Get(se, "Thickness", s.LineStyle.Thickness);
                    s.SymbolStyle.Shape = Get(se, "Shape", s.SymbolStyle.Shape);
                    s.SymbolStyle.Color = Get(se, "SymbolColor", Color.Empty);
                    s.SymbolStyle.OutlineColor = Get(se, "OutlineColor", Color.Empty);
                    s.FillStyle.Color1 = Get(se, "Color1", Color.Empty);
                    s.FillStyle.Color2 = Get(se, "Color2", Color.Empty);
                    s.X.AddRange(Numbers(Get(se, "X", "")));
                    s.Y.AddRange(Numbers(Get(se, "Y", "")));
                }
            }
            Changed();
        }

        private static XElement AxisXml(string name, Axis a)
        {
            var e = new XElement("Axis", A("Name", name), A("Visible", a.Visible), A("Text", a.Text),
                A("Min", a.Min), A("Max", a.Max), A("AutoMin", a.AutoMin), A("AutoMax", a.AutoMax),
                A("AutoMajor", a.AutoMajor), A("AutoMinor", a.AutoMinor), A("NoAnnoOverlap", a.NoAnnoOverlap),
                A("GridMajor", a.GridMajor.Visible), A("AnnoMethod", a.AnnoMethod), A("AnnoFormat", a.AnnoFormat),
                A("TickLabels", a.TickLabels), A("ForeColor", a.ForeColor));
            foreach (ValueLabel v in a.ValueLabels)
                e.Add(new XElement("ValueLabel", A("Value", v.NumericValue), A("Text", v.Text)));
            return e;
        }

        private static void ReadAxis(XElement e, Axis a)
        {
            a.Visible = Get(e, "Visible", a.Visible);
            a.Text = Get(e, "Text", a.Text);
            a.Min = Get(e, "Min", a.Min);
            a.Max = Get(e, "Max", a.Max);
            a.AutoMin = Get(e, "AutoMin", true);
            a.AutoMax = Get(e, "AutoMax", true);
            a.AutoMajor = Get(e, "AutoMajor", a.AutoMajor);
            a.AutoMinor = Get(e, "AutoMinor", a.AutoMinor);
            a.NoAnnoOverlap = Get(e, "NoAnnoOverlap", a.NoAnnoOverlap);
            a.GridMajor.Visible = Get(e, "GridMajor", a.GridMajor.Visible);
            a.AnnoMethod = Get(e, "AnnoMethod", a.AnnoMethod);
            a.AnnoFormat = Get(e, "AnnoFormat", a.AnnoFormat);
            a.TickLabels = Get(e, "TickLabels", a.TickLabels);
            a.ForeColor = Get(e, "ForeColor", Color.Empty);
            foreach (XElement v in e.Elements("ValueLabel"))
                a.ValueLabels.Add(Get(v, "Value", 0.0), Get(v, "Text", ""));
        }

        private static XAttribute A(string name, object value)
        {
            string text = value is double ? ((double)value).ToString("R", inv)
                : value is Color ? ColorTranslator.ToHtml((Color)value)
                : Convert.ToString(value, inv);
            return new XAttribute(name, text ?? "");
        }

        /// <summary>An attribute read as the type of its default, or the default when the attribute is absent.</summary>
        private static T Get<T>(XElement e, string name, T value)
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            if (a == null) return value;
            object v = typeof(T).IsEnum ? Enum.Parse(typeof(T), a.Value)
                : typeof(T) == typeof(Color) ? (object)ColorTranslator.FromHtml(a.Value)
                : Convert.ChangeType(a.Value, typeof(T), inv);
            return (T)v;
        }

        private static IEnumerable<double> Numbers(string text)
        {
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, inv));
        }

        #endregion
    }
}
