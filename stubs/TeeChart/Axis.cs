// Stands in for Steema TeeChart's axes (namespace Steema.TeeChart): each axis keeps its settings and labels, and an
// automatic end is worked out from the visible series on that axis when it is read.
using System;
using System.Collections.Generic;
using System.Linq;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Xamarin.Forms;

namespace Steema.TeeChart
{
    public class Axes
    {
        internal Axes(Chart chart)
        {
            Left = new Axis(false, false, chart, false);
            Right = new Axis(false, true, chart, false);
            Bottom = new Axis(true, false, chart, false);
            Custom = new CustomAxes();
        }

        public Axis Left { get; }
        public Axis Right { get; }
        public Axis Bottom { get; }
        public CustomAxes Custom { get; }

        internal IEnumerable<Axis> All()
        {
            yield return Left;
            yield return Right;
            yield return Bottom;
            foreach (var axis in Custom)
                yield return axis;
        }
    }

    public class CustomAxes : IEnumerable<Axis>
    {
        readonly List<Axis> _items = new List<Axis>();

        public Axis Add(Axis axis)
        {
            if (axis == null)
                throw new ArgumentNullException(nameof(axis));
            _items.Add(axis);
            return axis;
        }

        public IEnumerator<Axis> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Axis
    {
        readonly bool _custom;
        double _minimum, _maximum;

        /// <summary>A custom axis: horizontal or vertical, on the other side (top or right) or not.</summary>
        public Axis(bool horizontal, bool otherSide, Chart chart) : this(horizontal, otherSide, chart, true)
        {
        }

        internal Axis(bool horizontal, bool otherSide, Chart chart, bool custom)
        {
            Horizontal = horizontal;
            OtherSide = otherSide;
            ParentChart = chart;
            _custom = custom;
            Labels = new AxisLabels(this);
        }

        internal Chart ParentChart { get; }
        internal bool Horizontal { get; }
        internal bool OtherSide { get; }

        public bool IsCustom() => _custom;

        public bool Visible { get; set; } = true;

        public bool AutomaticMinimum { get; set; } = true;
        public bool AutomaticMaximum { get; set; } = true;

        /// <summary>Both ends automatic; setting it sets both.</summary>
        public bool Automatic
        {
            get { return AutomaticMinimum && AutomaticMaximum; }
            set { AutomaticMinimum = value; AutomaticMaximum = value; }
        }

        /// <summary>The lower end: worked out from the series while AutomaticMinimum holds; setting it turns that off.</summary>
        public double Minimum
        {
            get { return AutomaticMinimum ? DataRange().Item1 : _minimum; }
            set { _minimum = value; AutomaticMinimum = false; }
        }

        /// <summary>The upper end: worked out from the series while AutomaticMaximum holds; setting it turns that off.</summary>
        public double Maximum
        {
            get { return AutomaticMaximum ? DataRange().Item2 : _maximum; }
            set { _maximum = value; AutomaticMaximum = false; }
        }

        public double MaxXValue => Maximum;
        public double MaxYValue => Maximum;
        public double MinYValue => Minimum;

        public void SetMinMax(double min, double max)
        {
            Minimum = min;
            Maximum = max;
        }

        public double Increment { get; set; }
        public int MinimumOffset { get; set; }
        public int MaximumOffset { get; set; }
        public double StartPosition { get; set; }
        public double EndPosition { get; set; } = 100;
        public double RelativePosition { get; set; }
        public bool FixedLabelSize { get; set; }
        public bool LabelsOnAxis { get; set; } = true;
        public bool TickOnLabelsOnly { get; set; } = true;
        public ChartPen Grid { get; } = new ChartPen();
        public ChartPen Ticks { get; } = new ChartPen();
        public AxisLabels Labels { get; }
        public AxisTitle Title { get; set; } = new AxisTitle();

        // The smallest and largest value of the visible series drawn against this axis (X for a horizontal axis,
        // Y for a vertical one); 0 and 0 when there is none.
        Tuple<double, double> DataRange()
        {
            var values = ParentChart.Series.Where(s => s.Visible && s.IsOn(this))
                .SelectMany(s => Enumerable.Range(0, s.Count).Select(i => Horizontal ? s[i].X : s[i].Y))
                .ToList();
            return values.Count == 0 ? Tuple.Create(0d, 0d) : Tuple.Create(values.Min(), values.Max());
        }
    }

    public class AxisLabels
    {
        readonly Axis _axis;

        internal AxisLabels(Axis axis)
        {
            _axis = axis;
        }

        public AxisLabelsItems Items { get; } = new AxisLabelsItems();
        public ChartFont Font { get; set; } = new ChartFont();
        public AxisLabelStyle Style { get; set; } = AxisLabelStyle.Auto;
        public string DateTimeFormat { get; set; } = "";
        public string ValueFormat { get; set; } = "#,##0.###";
        public bool ExactDateTime { get; set; } = true;
        public bool AutoSize { get; set; } = true;
        public int Separation { get; set; } = 10;

        /// <summary>
        /// Where the labels start across the chart: with no layout, the edge of the axes rectangle the axis sits on
        /// (its right edge for an axis on the other side).
        /// </summary>
        public int Left
        {
            get
            {
                var bounds = _axis.ParentChart.Bounds;
                return (int)(!_axis.Horizontal && _axis.OtherSide ? bounds.Right : bounds.Left);
            }
        }
    }

    public class AxisLabelItem
    {
        internal AxisLabelItem(double value, string text)
        {
            Value = value;
            Text = text;
        }

        public double Value { get; }
        public string Text { get; }
    }

    /// <summary>Labels given by hand; while there are any, they are the axis's only labels.</summary>
    public class AxisLabelsItems : IEnumerable<AxisLabelItem>
    {
        readonly List<AxisLabelItem> _items = new List<AxisLabelItem>();

        public int Count => _items.Count;

        public AxisLabelItem this[int index] => _items[index];

        public AxisLabelItem Add(double value, string text)
        {
            var item = new AxisLabelItem(value, text);
            _items.Add(item);
            return item;
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator<AxisLabelItem> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class AxisTitle
    {
        public string Caption { get; set; } = "";
        public TextAlignment Alignment { get; set; } = TextAlignment.Center;
        public int Angle { get; set; }
        public ChartFont Font { get; set; } = new ChartFont();
        public bool Visible { get; set; } = true;
    }
}
