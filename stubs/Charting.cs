// Stand-in for the WinForms chart control (System.Windows.Forms.DataVisualization), written from this program's callers only: Mono's own version throws at Chart.BeginInit.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Column, Bar, FastLine }
    public enum ChartDashStyle { NotSet, Solid }
    public enum ChartValueType { Auto, Double, Int32, DateTime }
    public enum AxisType { Primary, Secondary }
    public enum DateTimeIntervalType { Auto, Seconds }
    [Flags] public enum LabelAutoFitStyles { None = 0 }
    public enum ScrollBarButtonStyles { None, SmallScroll }

    /// <summary>A chart area, series or legend: found by its name in the chart's collections.</summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = "";
        internal Chart Chart;
    }

    /// <summary>The chart's Series, ChartAreas and Legends: indexed by position or by name.</summary>
    public class NamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart chart;
        internal NamedElementCollection(Chart chart) { this.chart = chart; }

        public T this[string name]
        {
            get
            {
                foreach (T item in this) if (item.Name == name) return item;
                throw new ArgumentException("No chart element named '" + name + "'.");
            }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Repaint();
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Series = new NamedElementCollection<Series>(this);
            ChartAreas = new NamedElementCollection<ChartArea>(this);
            Legends = new NamedElementCollection<Legend>(this);
        }

        public NamedElementCollection<Series> Series { get; }
        public NamedElementCollection<ChartArea> ChartAreas { get; }
        public NamedElementCollection<Legend> Legends { get; }
        public Color BorderlineColor { get; set; } = Color.Black;
        public ChartDashStyle BorderlineDashStyle { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Repaint(); }

        /// <summary>The real control repaints whenever an axis or series property changes; here the
        /// callers' Update() after such changes does it.</summary>
        public new void Update() { Invalidate(); base.Update(); }

        /// <summary>Asks for a repaint; safe from any thread.</summary>
        internal void Repaint()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke((MethodInvoker)Invalidate);
            else Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (ChartArea area in ChartAreas) PaintArea(e.Graphics, area);
            if (BorderlineDashStyle == ChartDashStyle.Solid)
                using (var pen = new Pen(BorderlineColor)) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        private sealed class Plotted
        {
            public Series Series;
            public double[] X, Y;
        }

        private void PaintArea(Graphics g, ChartArea a)
        {
            // Snapshot the points, so points added meanwhile cannot disturb the painting.
            var plotted = new List<Plotted>();
            foreach (Series s in Series)
            {
                if (s.ChartArea != a.Name && !(string.IsNullOrEmpty(s.ChartArea) && ChartAreas.IndexOf(a) == 0)) continue;
                var p = new Plotted { Series = s };
                s.Points.Snapshot(out p.X, out p.Y);
                plotted.Add(p);
            }
            bool swap = plotted.Exists(p => p.Series.ChartType == SeriesChartType.Bar); // Bar: X axis vertical, Y axis horizontal
            bool dates = plotted.Exists(p => p.Series.XValueType == ChartValueType.DateTime);
            bool useY2 = plotted.Exists(p => p.Series.YAxisType == AxisType.Secondary && p.X.Length > 0);

            double x0 = double.NaN, x1 = double.NaN, y0 = double.NaN, y1 = double.NaN, z0 = double.NaN, z1 = double.NaN;
            foreach (var p in plotted)
            {
                Extent(p.X, ref x0, ref x1);
                if (p.Series.YAxisType == AxisType.Secondary) Extent(p.Y, ref z0, ref z1);
                else Extent(p.Y, ref y0, ref y1);
            }
            AxisScale sx = AxisScale.Of(a.AxisX, x0, x1, dates ? 86400 : 1, false);
            AxisScale sy = AxisScale.Of(a.AxisY, y0, y1, 1, a.AxisY.IsStartedFromZero);
            AxisScale sy2 = useY2 ? AxisScale.Of(a.AxisY2, z0, z1, 1, a.AxisY2.IsStartedFromZero) : null;

            // Layout: the area in percent of the chart, the plot in percent of the area.
            RectangleF client = ClientRectangle;
            RectangleF ar = a.Position.Auto
                ? new RectangleF(client.Width * 0.03f, client.Height * 0.03f, client.Width * 0.94f, client.Height * 0.94f)
                : a.Position.Of(client);
            RectangleF plot;
            if (a.InnerPlotPosition.Auto)
            {
                Axis h = swap ? a.AxisY : a.AxisX, v = swap ? a.AxisX : a.AxisY;
                float left = LabelWidth(g, v, swap ? sx : sy, swap && dates) + 8;
                float right = sy2 != null ? LabelWidth(g, a.AxisY2, sy2, false) + 8 : 8;
                float bottom = (h.LabelStyle.Enabled ? h.LabelStyle.Font.GetHeight(g) : 0) + 8;
                plot = new RectangleF(ar.X + left, ar.Y + 8, ar.Width - left - right, ar.Height - bottom - 8);
            }
            else plot = a.InnerPlotPosition.Of(ar);
            if (plot.Width < 2 || plot.Height < 2) return;

            // Pixels: horizontal scales run left to right, vertical ones bottom to top.
            if (swap) { sx.Place(plot.Bottom, plot.Top); sy.Place(plot.Left, plot.Right); }
            else { sx.Place(plot.Left, plot.Right); sy.Place(plot.Bottom, plot.Top); }
            sy2?.Place(plot.Bottom, plot.Top);
            PointF At(double x, double y, AxisScale ys) => swap ? new PointF(ys.Px(y), sx.Px(x)) : new PointF(sx.Px(x), ys.Px(y));

            // Cursor selection behind the series, cursor line in front.
            Cursor c = a.CursorX;
            var clip = g.Clip;
            g.SetClip(plot);
            if (!double.IsNaN(c.SelectionStart) && !double.IsNaN(c.SelectionEnd) && c.SelectionStart != c.SelectionEnd)
                using (var b = new SolidBrush(c.SelectionColor))
                    g.FillRectangle(b, Box(At(c.SelectionStart, sy.Min, sy), At(c.SelectionEnd, sy.Max, sy)));

            foreach (var p in plotted)
            {
                AxisScale ys = p.Series.YAxisType == AxisType.Secondary ? sy2 : sy;
                int n = p.X.Length;
                if (n == 0 || ys == null) continue;
                Color color = p.Series.Color.IsEmpty ? Color.SteelBlue : p.Series.Color;
                if (p.Series.ChartType == SeriesChartType.FastLine)
                {
                    if (n < 2) continue;
                    var pts = new PointF[n];
                    for (int i = 0; i < n; i++) pts[i] = At(p.X[i], p.Y[i], ys);
                    using (var pen = new Pen(color, p.Series.BorderWidth)) g.DrawLines(pen, pts);
                }
                else
                {
                    // Bars 0.8 of the spacing between points wide, from 0 (or the nearest axis end).
                    double step = double.MaxValue;
                    for (int i = 1; i < n; i++) if (p.X[i] != p.X[i - 1]) step = Math.Min(step, Math.Abs(p.X[i] - p.X[i - 1]));
                    double half = 0.4 * (step == double.MaxValue ? 1 : step), baseline = ys.Clamp(0);
                    using (var b = new SolidBrush(color))
                        for (int i = 0; i < n; i++)
                            g.FillRectangle(b, Box(At(p.X[i] - half, baseline, ys), At(p.X[i] + half, p.Y[i], ys)));
                }
            }

            if (!double.IsNaN(c.Position) && c.Position >= sx.Min && c.Position <= sx.Max)
                using (var pen = new Pen(c.LineColor, c.LineWidth))
                    g.DrawLine(pen, At(c.Position, sy.Min, sy), At(c.Position, sy.Max, sy));
            g.Clip = clip;

            // Axes: each line crosses the other axis where that axis' Crossing says (NaN or beyond the range: at its end).
            double xCross = sy.Clamp(a.AxisY.Crossing), yCross = sx.Clamp(a.AxisX.Crossing);
            float tick = Math.Min(ar.Width, ar.Height) / 100;
            g.DrawLine(Pens.Black, At(sx.Min, xCross, sy), At(sx.Max, xCross, sy));
            g.DrawLine(Pens.Black, At(yCross, sy.Min, sy), At(yCross, sy.Max, sy));
            double xMarks = a.AxisX.IsMarksNextToAxis ? xCross : sy.Min, yMarks = a.AxisY.IsMarksNextToAxis ? yCross : sx.Min;
            DrawMarks(g, a.AxisX, sx, x => At(x, xMarks, sy), !swap, swap ? -1 : 1, dates, plot, tick);
            DrawMarks(g, a.AxisY, sy, y => At(yMarks, y, sy), swap, swap ? 1 : -1, false, plot, tick);
            if (sy2 != null)
            {
                g.DrawLine(Pens.Black, plot.Right, plot.Top, plot.Right, plot.Bottom);
                DrawMarks(g, a.AxisY2, sy2, y => new PointF(plot.Right, sy2.Px(y)), false, 1, false, plot, tick);
            }
        }

        /// <summary>Grid lines, tick marks and labels of one axis; dir is the side (+1: below/right) the marks go.</summary>
        private static void DrawMarks(Graphics g, Axis ax, AxisScale s, Func<double, PointF> at, bool horizontal, int dir, bool dates, RectangleF plot, float tickUnit)
        {
            float len = ax.MajorTickMark.Enabled ? Math.Max(1, ax.MajorTickMark.Size * tickUnit) : 0;
            Font font = ax.LabelStyle.Font;
            using (var grid = new Pen(ax.MajorGrid.LineColor))
                foreach (double v in s.Ticks)
                {
                    PointF p = at(v);
                    if (ax.MajorGrid.Enabled)
                    {
                        if (horizontal) g.DrawLine(grid, p.X, plot.Top, p.X, plot.Bottom);
                        else g.DrawLine(grid, plot.Left, p.Y, plot.Right, p.Y);
                    }
                    if (len > 0)
                    {
                        if (horizontal) g.DrawLine(Pens.Black, p.X, p.Y, p.X, p.Y + dir * len);
                        else g.DrawLine(Pens.Black, p.X, p.Y, p.X + dir * len, p.Y);
                    }
                    if (!ax.LabelStyle.Enabled) continue;
                    string text = Label(v, ax.LabelStyle.Format, dates);
                    SizeF size = g.MeasureString(text, font);
                    PointF q = horizontal
                        ? new PointF(p.X - size.Width / 2, dir > 0 ? p.Y + len + 1 : p.Y - len - 1 - size.Height)
                        : new PointF(dir > 0 ? p.X + len + 1 : p.X - len - 1 - size.Width, p.Y - size.Height / 2);
                    g.DrawString(text, font, Brushes.Black, q);
                }
        }

        private static float LabelWidth(Graphics g, Axis ax, AxisScale s, bool dates)
        {
            float w = 0;
            if (ax.LabelStyle.Enabled)
                foreach (double v in s.Ticks) w = Math.Max(w, g.MeasureString(Label(v, ax.LabelStyle.Format, dates), ax.LabelStyle.Font).Width);
            return w;
        }

        private static string Label(double v, string format, bool dates)
        {
            try
            {
                if (dates) return DateTime.FromOADate(v).ToString(string.IsNullOrEmpty(format) ? "G" : format);
                return v.ToString(string.IsNullOrEmpty(format) ? "G10" : format);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                return v.ToString("G10");
            }
        }

        private static RectangleF Box(PointF p, PointF q) =>
            RectangleF.FromLTRB(Math.Min(p.X, q.X), Math.Min(p.Y, q.Y), Math.Max(p.X, q.X), Math.Max(p.Y, q.Y));

        private static void Extent(double[] values, ref double lo, ref double hi)
        {
            foreach (double v in values)
            {
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                if (double.IsNaN(lo) || v < lo) lo = v;
                if (double.IsNaN(hi) || v > hi) hi = v;
            }
        }

        /// <summary>One axis' value range, its label values, and its mapping to pixels.</summary>
        private sealed class AxisScale
        {
            public double Min, Max;
            public readonly List<double> Ticks = new List<double>();
            private float p0, p1;

            /// <summary>Minimum/Maximum NaN: from the data (lo..hi, NaN when there is none), rounded out to the
            /// interval. Interval 0: about five "nice" steps (1, 2, 5 x 10^n), counted in 1/unit (seconds for date axes).</summary>
            public static AxisScale Of(Axis ax, double lo, double hi, double unit, bool fromZero)
            {
                bool autoMin = double.IsNaN(ax.Minimum), autoMax = double.IsNaN(ax.Maximum), noData = double.IsNaN(lo);
                if (noData) lo = hi = autoMin ? (autoMax ? 0 : ax.Maximum) : ax.Minimum;
                if (fromZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
                var s = new AxisScale { Min = autoMin ? lo : ax.Minimum, Max = autoMax ? hi : ax.Maximum };
                if (!(s.Max > s.Min))
                {
                    if (autoMin && !autoMax) s.Min = s.Max - 1 / unit;
                    else s.Max = s.Min + 1 / unit;
                }
                double interval = ax.Interval > 0 ? ax.Interval : Nice((s.Max - s.Min) * unit / 5) / unit;
                if (autoMin) s.Min = Math.Floor(s.Min / interval) * interval;
                if (autoMax) s.Max = Math.Ceiling(s.Max / interval) * interval;
                // No labels for a range made up without data; a set interval counts from the minimum, an
                // automatic one from multiples of itself.
                if (noData && (autoMin || autoMax)) return s;
                double first = ax.Interval > 0 ? s.Min : Math.Ceiling(s.Min / interval - 1e-9) * interval;
                for (int k = 0; k < 200; k++)
                {
                    double v = first + k * interval;
                    if (v > s.Max + interval * 1e-9) break;
                    s.Ticks.Add(Math.Abs(v) < interval * 1e-9 ? 0 : v);
                }
                return s;
            }

            private static double Nice(double raw)
            {
                if (!(raw > 0) || double.IsInfinity(raw)) return 1;
                double p = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / p;
                return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * p;
            }

            public void Place(float from, float to) { p0 = from; p1 = to; }

            public float Px(double v) => (float)Math.Max(-1e5, Math.Min(1e5, p0 + (v - Min) / (Max - Min) * (p1 - p0)));

            public double Clamp(double v) => double.IsNaN(v) ? Min : Math.Max(Min, Math.Min(Max, v));
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Axis AxisY2 { get; } = new Axis();
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public ElementPosition Position { get; } = new ElementPosition();
        public ElementPosition InnerPlotPosition { get; } = new ElementPosition();
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();

        /// <summary>Scales are worked out at each paint, so this only asks for one.</summary>
        public void RecalculateAxesScale() => Chart?.Repaint();
    }

    public class Axis
    {
        /// <summary>NaN: from the data.</summary>
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        /// <summary>0: automatic.</summary>
        public double Interval { get; set; }
        /// <summary>Value on this axis where the other axis crosses it; NaN or beyond the range: at the range's end.</summary>
        public double Crossing { get; set; } = double.NaN;
        /// <summary>True: tick marks and labels follow the axis line where Crossing moved it; false: at the plot's edge.</summary>
        public bool IsMarksNextToAxis { get; set; } = true;
        /// <summary>True: an automatic range of a Y axis takes in 0.</summary>
        public bool IsStartedFromZero { get; set; } = true;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        // Set by the designer, not used by this stand-in:
        public bool IsLabelAutoFit { get; set; } = true;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public float MaximumAutoSize { get; set; } = 75;
        public Font TitleFont { get; set; }
    }

    public class LabelStyle
    {
        private static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8f);
        public bool Enabled { get; set; } = true;
        public Font Font { get; set; } = DefaultFont;
        /// <summary>.NET format string; a date format on date axes. Empty: general.</summary>
        public string Format { get; set; } = "";
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        /// <summary>Not used: grid lines are drawn at the axis labels.</summary>
        public double Interval { get; set; }
    }

    public class TickMark
    {
        public bool Enabled { get; set; } = true;
        /// <summary>Length in percent of the chart area's smaller side.</summary>
        public float Size { get; set; } = 1;
    }

    public class AxisScrollBar
    {
        public bool Enabled { get; set; }
        public ScrollBarButtonStyles ButtonStyle { get; set; }
    }

    public class ChartArea3DStyle
    {
        public int WallWidth { get; set; }
    }

    /// <summary>A cursor line at Position and a selection band from SelectionStart to SelectionEnd (NaN: none).
    /// Only the X cursor is painted; the program never positions the Y one.</summary>
    public class Cursor
    {
        public double Position { get; set; } = double.NaN;
        public double SelectionStart { get; set; } = double.NaN;
        public double SelectionEnd { get; set; } = double.NaN;
        public Color LineColor { get; set; } = Color.Red;
        public int LineWidth { get; set; } = 1;
        public Color SelectionColor { get; set; } = Color.LightGray;
        // Set by the designer, not used by this stand-in:
        public double Interval { get; set; } = 1;
        public DateTimeIntervalType IntervalType { get; set; }
    }

    /// <summary>A rectangle in percent of its parent's; setting any side turns Auto off.</summary>
    public class ElementPosition
    {
        private float x, y, width, height;
        public bool Auto { get; set; } = true;
        public float X { get => x; set { x = value; Auto = false; } }
        public float Y { get => y; set { y = value; Auto = false; } }
        public float Width { get => width; set { width = value; Auto = false; } }
        public float Height { get => height; set { height = value; Auto = false; } }

        internal RectangleF Of(RectangleF r) =>
            new RectangleF(r.X + r.Width * x / 100, r.Y + r.Height * y / 100, r.Width * width / 100, r.Height * height / 100);
    }

    /// <summary>Never painted: every legend of this program is disabled.</summary>
    public class Legend : ChartNamedElement
    {
        public bool Enabled { get; set; } = true;
    }

    public class Series : ChartNamedElement
    {
        public Series() { Points = new DataPointCollection(this); }

        public DataPointCollection Points { get; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string ChartArea { get; set; } = "";
        public Color Color { get; set; }
        public int BorderWidth { get; set; } = 1;
        /// <summary>DateTime: X values are OLE Automation dates, labelled with the axis' date format.</summary>
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
        // Set by the program, not used by this stand-in:
        public ChartValueType YValueType { get; set; }
        public string Legend { get; set; } = "";
        public bool IsVisibleInLegend { get; set; } = true;
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue) { XValue = xValue; Y = yValue; }
        public double XValue { get; }
        internal readonly double Y;
    }

    /// <summary>A series' points; safe to change from any thread while the chart paints.</summary>
    public class DataPointCollection
    {
        private readonly List<DataPoint> points = new List<DataPoint>();
        private readonly Series series;
        internal DataPointCollection(Series series) { this.series = series; }

        public int Count { get { lock (points) return points.Count; } }

        public void Add(DataPoint point) { lock (points) points.Add(point); Changed(); }

        /// <summary>Adds (x, y); a DateTime x is stored as its OLE Automation date. Returns the point's index.</summary>
        public int AddXY(object xValue, object yValue)
        {
            double x = xValue is DateTime d ? d.ToOADate() : Convert.ToDouble(xValue);
            int index;
            lock (points) { points.Add(new DataPoint(x, Convert.ToDouble(yValue))); index = points.Count - 1; }
            Changed();
            return index;
        }

        public void RemoveAt(int index) { lock (points) points.RemoveAt(index); Changed(); }

        public void Clear() { lock (points) points.Clear(); Changed(); }

        /// <summary>The first point with the smallest "X" or "Y" value; null when empty.</summary>
        public DataPoint FindMinByValue(string valueName = "Y")
        {
            bool byX = valueName == "X";
            if (!byX && valueName != "Y") throw new ArgumentException("Value name must be X or Y.", nameof(valueName));
            DataPoint min = null;
            lock (points)
                foreach (DataPoint p in points)
                    if (min == null || (byX ? p.XValue < min.XValue : p.Y < min.Y)) min = p;
            return min;
        }

        /// <summary>Copies the values. When all X values are 0 (points added as AddXY(0, y)), the points are
        /// placed at 1, 2, 3..., as the real control does with such "indexed" series.</summary>
        internal void Snapshot(out double[] xs, out double[] ys)
        {
            lock (points)
            {
                xs = new double[points.Count];
                ys = new double[points.Count];
                for (int i = 0; i < xs.Length; i++) { xs[i] = points[i].XValue; ys[i] = points[i].Y; }
            }
            if (Array.TrueForAll(xs, v => v == 0))
                for (int i = 0; i < xs.Length; i++) xs[i] = i + 1;
        }

        private void Changed() => series.Chart?.Repaint();
    }
}
