// Stand-in for the WinForms chart control (System.Windows.Forms.DataVisualization.Charting), whose
// Mono build throws in Chart.BeginInit: a plain 2D chart that draws its titles, legend, stacked
// columns and stacked areas, and answers HitTest from the same layout.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        // Colours of series without a Color of their own.
        private static readonly Color[] PaletteColors = { Color.SkyBlue, Color.LimeGreen, Color.MediumOrchid, Color.LightCoral, Color.SteelBlue, Color.Khaki };

        public Chart()
        {
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TabStop = true;
            BackColor = Color.White;
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Series = new ChartElementCollection<Series>(this);
            Legends = new ChartElementCollection<Legend>(this);
            Titles = new ChartElementCollection<Title>(this);
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; }
        public ChartElementCollection<Series> Series { get; }
        public ChartElementCollection<Legend> Legends { get; }
        public ChartElementCollection<Title> Titles { get; }
        // Kept only: series without a Color take colours of one fixed palette.
        public ChartColorPalette Palette { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// The series and point index of the column segment at (x, y) in client coordinates, from
        /// the layout of the current size; elsewhere Series is null and PointIndex -1.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            var hit = ComputeFrame().Columns.LastOrDefault(c => c.Rect.Contains(x, y));
            return new HitTestResult(hit.Series, hit.Series is null ? -1 : hit.Index);
        }

        // The click gives the focus, so that the window's KeyDown handler gets Enter and Space.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override bool IsInputKey(Keys keyData) =>
            (keyData & Keys.KeyCode) is Keys.Enter or Keys.Space
            || base.IsInputKey(keyData);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Frame f = ComputeFrame();
            foreach (var (title, at) in f.Titles)
            {
                using var brush = new SolidBrush(title.ForeColor);
                g.DrawString(title.Text, title.Font ?? Font, brush, at);
            }
            if (!f.Legend.IsEmpty)
            {
                DrawLegend(g, f.Legend);
            }
            ChartArea area = ChartAreas.FirstOrDefault();
            if (area is null || f.Count == 0 || f.Plot.Width <= 0 || f.Plot.Height <= 0)
            {
                return;
            }
            DrawAxes(g, f, area);

            // Labels go last, so that no area or border covers them.
            var labels = new List<(DataPoint Point, PointF Centre)>();
            var lower = Enumerable.Range(0, f.Count).Select(i => new PointF(f.X(i), f.Plot.Bottom)).ToArray();
            var sums = new double[f.Count];
            foreach (Series s in Series.Where(s => s.ChartType == SeriesChartType.StackedArea))
            {
                var upper = new PointF[f.Count];
                for (int i = 0; i < f.Count; i++)
                {
                    sums[i] += Value(s, i);
                    upper[i] = new PointF(f.X(i), f.Y(sums[i]));
                    if (i < s.Points.Count)
                    {
                        labels.Add((s.Points[i], new PointF(upper[i].X, upper[i].Y - Font.Height / 2f)));
                    }
                }
                if (f.Count > 1)
                {
                    using var brush = new SolidBrush(ColorOf(s));
                    g.FillPolygon(brush, upper.Concat(Enumerable.Reverse(lower)).ToArray());
                }
                lower = upper;
            }
            foreach (var c in f.Columns)
            {
                using var brush = new SolidBrush(ColorOf(c.Series));
                g.FillRectangle(brush, c.Rect);
            }
            foreach (var c in f.Columns)
            {
                DataPoint point = c.Series.Points[c.Index];
                if (point.BorderColor.A > 0)
                {
                    using var pen = new Pen(point.BorderColor, Math.Max(2, c.Series.BorderWidth));
                    g.DrawRectangle(pen, c.Rect.X, c.Rect.Y, c.Rect.Width, c.Rect.Height);
                }
                labels.Add((point, new PointF(c.Rect.X + c.Rect.Width / 2, c.Rect.Y + c.Rect.Height / 2)));
            }
            foreach (var (point, centre) in labels.Where(l => l.Point.IsValueShownAsLabel && l.Point.LabelForeColor.A > 0))
            {
                string text = point.YValues[0].ToString();
                SizeF size = g.MeasureString(text, Font);
                using var brush = new SolidBrush(point.LabelForeColor);
                g.DrawString(text, Font, brush, centre.X - size.Width / 2, centre.Y - size.Height / 2);
            }
        }

        private void DrawLegend(Graphics g, RectangleF bounds)
        {
            Legend legend = Legends[0];
            if (legend.BackColor.A > 0)
            {
                using var back = new SolidBrush(legend.BackColor);
                g.FillRectangle(back, bounds);
            }
            float y = bounds.Top + 3;
            using var text = new SolidBrush(legend.ForeColor);
            foreach (Series s in Series)
            {
                using var box = new SolidBrush(ColorOf(s));
                g.FillRectangle(box, bounds.Left + 4, y + 2, 16, Font.Height - 4);
                g.DrawString(LegendText(s), Font, text, bounds.Left + 24, y);
                y += Font.Height + 4;
            }
        }

        private void DrawAxes(Graphics g, Frame f, ChartArea area)
        {
            using var grid = new Pen(Color.Gainsboro);
            using var line = new Pen(Color.Gray);
            using var yBrush = new SolidBrush(area.AxisY.LabelStyle.ForeColor);
            using var xBrush = new SolidBrush(area.AxisX.LabelStyle.ForeColor);
            for (double v = 0; v <= f.Top + f.Step / 2; v += f.Step)
            {
                float y = f.Y(v);
                string text = v.ToString("0.##");
                SizeF size = g.MeasureString(text, Font);
                g.DrawLine(grid, f.Plot.Left, y, f.Plot.Right, y);
                g.DrawString(text, Font, yBrush, f.Plot.Left - size.Width - 3, y - size.Height / 2);
            }
            g.DrawLine(line, f.Plot.Left, f.Plot.Top, f.Plot.Left, f.Plot.Bottom);
            g.DrawLine(line, f.Plot.Left, f.Plot.Bottom, f.Plot.Right, f.Plot.Bottom);
            // Labels are drawn level, every Interval-th one; Interval 0 draws all.
            int every = Math.Max(1, (int)Math.Round(area.AxisX.Interval));
            for (int i = 0; i < f.Count; i += every)
            {
                string text = Series.Where(s => i < s.Points.Count).Select(s => s.Points[i].AxisLabel)
                    .FirstOrDefault(l => l.Length > 0) ?? (i + 1).ToString();
                SizeF size = g.MeasureString(text, Font);
                g.DrawString(text, Font, xBrush, f.X(i) - size.Width / 2, f.Plot.Bottom + 2);
            }
            if (area.AxisX.Title.Length > 0)
            {
                using var brush = new SolidBrush(area.AxisX.TitleForeColor);
                using var format = new StringFormat { Alignment = area.AxisX.TitleAlignment };
                var bounds = new RectangleF(f.Plot.Left, f.Plot.Bottom + Font.Height + 4, f.Plot.Width, Font.Height + 2);
                g.DrawString(area.AxisX.Title, Font, brush, bounds, format);
            }
        }

        /// <summary>
        /// Lays the chart out in its current client size: titles centred on top, the first legend
        /// at the right, then the first chart area with its axes, Y scale and column segments.
        /// Points are placed by index.
        /// </summary>
        private Frame ComputeFrame()
        {
            var f = new Frame();
            Size client = ClientSize;
            float top = 4;
            foreach (Title title in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                Size size = TextRenderer.MeasureText(title.Text, title.Font ?? Font);
                f.Titles.Add((title, new PointF((client.Width - size.Width) / 2f, top)));
                top += size.Height + 2;
            }
            float legendWidth = 0;
            if (Legends.Count > 0 && Series.Count > 0)
            {
                legendWidth = Series.Max(s => TextRenderer.MeasureText(LegendText(s), Font).Width) + 30;
                f.Legend = new RectangleF(client.Width - legendWidth - 4, top, legendWidth, Series.Count * (Font.Height + 4) + 4);
            }
            ChartArea area = ChartAreas.FirstOrDefault();
            ElementPosition position = area?.Position;
            RectangleF bounds = position is null || position.Auto
                ? new RectangleF(0, top, client.Width - (legendWidth > 0 ? legendWidth + 8 : 0), client.Height - top)
                : new RectangleF(client.Width * position.X / 100, client.Height * position.Y / 100,
                    client.Width * position.Width / 100, client.Height * position.Height / 100);

            f.Count = Series.Count == 0 ? 0 : Series.Max(s => s.Points.Count);
            double max = 0;
            for (int i = 0; i < f.Count; i++)
            {
                max = Math.Max(max, Series.Where(s => s.ChartType == SeriesChartType.StackedColumn).Sum(s => Value(s, i)));
                max = Math.Max(max, Series.Where(s => s.ChartType == SeriesChartType.StackedArea).Sum(s => Value(s, i)));
            }
            // About five ticks of 1, 2 or 5 times a power of ten.
            max = max > 0 ? max : 1;
            f.Step = Math.Pow(10, Math.Floor(Math.Log10(max / 5)));
            f.Step *= new[] { 1, 2, 5, 10 }.First(m => max / (f.Step * m) <= 5);
            f.Top = Math.Ceiling(max / f.Step) * f.Step;

            float labelWidth = TextRenderer.MeasureText(f.Top.ToString("0.##"), Font).Width + 8;
            float bottom = Font.Height + 4 + (area?.AxisX.Title.Length > 0 ? Font.Height + 4 : 0);
            f.Plot = new RectangleF(bounds.Left + labelWidth, bounds.Top + Font.Height,
                bounds.Width - labelWidth - 10, bounds.Height - Font.Height - bottom);

            // Every StackedColumn series stacks its point i on the column at index i.
            float slot = f.Count > 0 ? f.Plot.Width / f.Count : 0;
            for (int i = 0; i < f.Count; i++)
            {
                double sum = 0;
                foreach (Series s in Series.Where(s => s.ChartType == SeriesChartType.StackedColumn && i < s.Points.Count))
                {
                    double value = Value(s, i);
                    float y = f.Y(sum + value);
                    f.Columns.Add((s, i, new RectangleF(f.X(i) - slot * 0.4f, y, slot * 0.8f, f.Y(sum) - y)));
                    sum += value;
                }
            }
            return f;
        }

        private static double Value(Series s, int index) => index < s.Points.Count ? Math.Max(0, s.Points[index].YValues[0]) : 0;

        private static string LegendText(Series s) => string.IsNullOrEmpty(s.LegendText) ? s.Name : s.LegendText;

        private Color ColorOf(Series s) => s.Color.IsEmpty ? PaletteColors[Series.IndexOf(s) % PaletteColors.Length] : s.Color;

        private sealed class Frame
        {
            public List<(Title Title, PointF At)> Titles = new List<(Title, PointF)>();
            public RectangleF Legend, Plot;
            public int Count;
            public double Top, Step;
            public List<(Series Series, int Index, RectangleF Rect)> Columns = new List<(Series, int, RectangleF)>();

            public float X(int index) => Plot.Left + (index + 0.5f) * Plot.Width / Count;

            public float Y(double value) => Plot.Bottom - (float)(value / Top) * Plot.Height;
        }
    }

    public class HitTestResult
    {
        internal HitTestResult(Series series, int pointIndex)
        {
            Series = series;
            PointIndex = pointIndex;
        }

        public Series Series { get; }
        public int PointIndex { get; }
    }
}
