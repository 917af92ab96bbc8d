// Stand-in for the WinForms chart control (System.Windows.Forms.DataVisualization.Charting), whose
// Mono build throws in Chart.BeginInit: the chart elements that FrmProcessDataChart sets up. The
// 3D style and custom properties are kept, not drawn.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { StackedColumn, StackedArea }

    public enum ChartColorPalette { None, Pastel }

    public enum LegendSeparatorStyle { None, ThickLine }

    // An element that a chart keeps in a collection that can be indexed by name.
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = string.Empty;

        internal Chart Chart { get; set; }
    }

    // Chart areas, series, legends or titles of one chart; each change repaints the chart.
    public class ChartElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart _chart;

        internal ChartElementCollection(Chart chart)
        {
            _chart = chart;
        }

        public T this[string name] => this.FirstOrDefault(e => e.Name == name)
            ?? throw new ArgumentException($"No chart element is named '{name}'.", nameof(name));

        protected override void InsertItem(int index, T item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Chart = null;
            base.RemoveItem(index);
            _chart.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.Chart = null;
            }
            base.ClearItems();
            _chart.Invalidate();
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea3DStyle Area3DStyle { get; set; } = new ChartArea3DStyle();
        public Axis AxisX { get; set; } = new Axis();
        public Axis AxisY { get; set; } = new Axis();
        public ElementPosition Position { get; set; } = new ElementPosition();
    }

    // Kept, not drawn: the chart draws in 2D.
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
    }

    public class Axis
    {
        public string Title { get; set; } = string.Empty;
        // Every Interval-th X label is drawn; 0 draws every label.
        public double Interval { get; set; }
        public StringAlignment TitleAlignment { get; set; } = StringAlignment.Center;
        public Color TitleForeColor { get; set; } = Color.Black;
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
    }

    public class LabelStyle
    {
        // Kept, not drawn: labels are drawn level.
        public int Angle { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
    }

    /// <summary>
    /// A chart area's place in percent of the chart's size; Auto places it below the titles and
    /// beside the legend.
    /// </summary>
    public class ElementPosition
    {
        public bool Auto { get; set; } = true;
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public Legend(string name)
        {
            Name = name;
        }

        public LegendSeparatorStyle HeaderSeparator { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
    }

    public class Title : ChartNamedElement
    {
        public Title(string name)
        {
            Name = name;
        }

        public string Text { get; set; } = string.Empty;
        // Null draws in the chart's font.
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
    }
}
