// Stand-in for the WinForms chart control (System.Windows.Forms.DataVisualization.Charting), whose
// Mono build throws in Chart.BeginInit: series and their points.
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : ChartNamedElement
    {
        public Series(string name)
        {
            Name = name;
            Points = new DataPointCollection(this);
        }

        public SeriesChartType ChartType { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        // Kept only: the chart always plots points by their index.
        public bool IsXValueIndexed { get; set; }
        // Empty takes a colour of the chart's palette.
        public Color Color { get; set; }
        public string CustomProperties { get; set; } = string.Empty;
        public int BorderWidth { get; set; } = 1;
        // Empty shows the series' name in the legend.
        public string LegendText { get; set; } = string.Empty;
        public DataPointCollection Points { get; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series _series;

        internal DataPointCollection(Series series)
        {
            _series = series;
        }

        /// <summary>
        /// Adds a point and returns its index. A string X becomes the point's AxisLabel; other X
        /// values are not kept, because points are plotted by index.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint
            {
                AxisLabel = xValue as string ?? string.Empty,
                YValues = yValue.Select(y => Convert.ToDouble(y)).ToArray()
            });
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            item.Series = _series;
            base.InsertItem(index, item);
            _series.Chart?.Invalidate();
        }
    }

    public class DataPoint
    {
        private Color _borderColor = Color.Empty;
        private bool? _isValueShownAsLabel;
        private Color _labelForeColor = Color.Black;

        internal Series Series { get; set; }

        public string AxisLabel { get; set; } = string.Empty;
        public double[] YValues { get; set; } = { 0 };
        /// <summary>
        /// Empty or Transparent draws no border; any other colour draws one of the series'
        /// BorderWidth, at least 2 pixels.
        /// </summary>
        public Color BorderColor { get => _borderColor; set { _borderColor = value; Changed(); } }
        // The series' setting until set on the point.
        public bool IsValueShownAsLabel { get => _isValueShownAsLabel ?? Series?.IsValueShownAsLabel ?? false; set { _isValueShownAsLabel = value; Changed(); } }
        // Transparent hides the point's value label.
        public Color LabelForeColor { get => _labelForeColor; set { _labelForeColor = value; Changed(); } }

        private void Changed() => Series?.Chart?.Invalidate();
    }
}
