// Stands in for Steema TeeChart's Series (namespace Steema.TeeChart.Styles): a series keeps the points added to it
// (x, y, label, color) in X order, so what a page puts into a chart can be read back; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Steema.TeeChart.Styles
{
    public enum HorizontalAxis
    {
        Bottom
    }

    public enum VerticalAxis
    {
        Left,
        Right,
        Custom
    }

    public enum ValueListOrder
    {
        None,
        Ascending
    }

    public enum CustomStack
    {
        None,
        Overlap,
        Stack
    }

    public class Series
    {
        internal sealed class Point
        {
            public double X, Y;
            public string Label;
            public Color? Color;
        }

        internal readonly List<Point> Points = new List<Point>();
        object _dataSource;

        protected Series()
        {
            XValues = new ValueList(this);
        }

        protected Series(Chart chart) : this()
        {
            chart?.Series.Add(this);
        }

        internal Chart ParentChart { get; set; }

        public string Title { get; set; } = "";
        public Color Color { get; set; } = Color.Default;
        public bool ColorEach { get; set; }
        public bool Visible { get; set; } = true;
        public bool ShowInLegend { get; set; } = true;
        public SeriesLegend Legend { get; } = new SeriesLegend();
        public SeriesMarks Marks { get; } = new SeriesMarks();
        public VerticalAxis VertAxis { get; set; } = VerticalAxis.Left;
        public HorizontalAxis HorizAxis { get; set; } = HorizontalAxis.Bottom;
        public Axis CustomVertAxis { get; set; }

        /// <summary>The X values' settings; with Order Ascending each point goes in at its place by X.</summary>
        public ValueList XValues { get; }

        public int Count => Points.Count;

        public SeriesPoint this[int index]
        {
            get
            {
                if (index < 0 || index >= Points.Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return new SeriesPoint(this, Points[index]);
            }
        }

        /// <summary>Adds the point (x, y) and returns its index.</summary>
        public int Add(double x, double y)
        {
            return Insert(new Point { X = x, Y = y });
        }

        /// <summary>Adds a point at a date-time X (stored as DateTime.ToOADate, as the axes count in days).</summary>
        public int Add(DateTime x, double y)
        {
            return Add(x.ToOADate(), y);
        }

        /// <summary>Adds the value with a label; its X is the number of points before it.</summary>
        public int Add(double value, string text)
        {
            return Insert(new Point { X = Points.Count, Y = value, Label = text });
        }

        public int Add(double value, string text, Color color)
        {
            return Insert(new Point { X = Points.Count, Y = value, Label = text, Color = color });
        }

        int Insert(Point point)
        {
            var index = Points.Count;
            if (XValues.Order == ValueListOrder.Ascending)
            {
                while (index > 0 && Points[index - 1].X > point.X)
                    index--;
            }
            Points.Insert(index, point);
            return index;
        }

        public void Clear()
        {
            Points.Clear();
        }

        /// <summary>Replaces this series' points with a copy of the source's.</summary>
        public void AssignValues(Series source)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            var copy = source.Points.Select(p => new Point { X = p.X, Y = p.Y, Label = p.Label, Color = p.Color }).ToList();
            Points.Clear();
            Points.AddRange(copy);
        }

        /// <summary>A series to take the points from; setting it copies them, and CheckDataSource copies them again.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                CheckDataSource();
            }
        }

        public void CheckDataSource()
        {
            if (_dataSource is Series source)
                AssignValues(source);
            else if (_dataSource != null)
                throw new NotSupportedException("Only a Series is taken as a data source here: " + _dataSource.GetType());
        }

        public double MinXValue() => Points.Count == 0 ? 0 : Points.Min(p => p.X);

        public double MaxXValue() => Points.Count == 0 ? 0 : Points.Max(p => p.X);

        // Whether this series is drawn against the axis (the axis's automatic range comes from such series).
        internal bool IsOn(Axis axis)
        {
            var axes = axis.ParentChart.Axes;
            if (axis == axes.Bottom)
                return HorizAxis == HorizontalAxis.Bottom;
            if (axis == axes.Left)
                return VertAxis == VerticalAxis.Left;
            if (axis == axes.Right)
                return VertAxis == VerticalAxis.Right;
            return VertAxis == VerticalAxis.Custom && CustomVertAxis == axis;
        }

        internal void SortByX()
        {
            // Stable, so points with equal X keep their order.
            var sorted = Points.OrderBy(p => p.X).ToList();
            Points.Clear();
            Points.AddRange(sorted);
        }
    }

    /// <summary>One point of a series; setting X or Y changes the point in the series.</summary>
    public class SeriesPoint
    {
        readonly Series.Point _point;
        readonly Series _series;

        internal SeriesPoint(Series series, Series.Point point)
        {
            _series = series;
            _point = point;
        }

        public double X
        {
            get { return _point.X; }
            set { _point.X = value; }
        }

        public double Y
        {
            get { return _point.Y; }
            set { _point.Y = value; }
        }

        public string Label => _point.Label;

        /// <summary>The point's own color, else the series' color.</summary>
        public Color Color => _point.Color ?? _series.Color;
    }

    public class ValueList
    {
        readonly Series _series;

        internal ValueList(Series series)
        {
            _series = series;
        }

        /// <summary>Whether the values are dates (DateTime.ToOADate).</summary>
        public bool DateTime { get; set; }

        public ValueListOrder Order { get; set; } = ValueListOrder.Ascending;

        /// <summary>Puts the series' points in X order when Order asks for one.</summary>
        public void Sort()
        {
            if (Order == ValueListOrder.Ascending)
                _series.SortByX();
        }
    }

    public class SeriesMarks
    {
        public bool Visible { get; set; } = true;
    }

    public class SeriesLegend
    {
        /// <summary>The series' text in the legend, in place of its title when not empty.</summary>
        public string Text { get; set; } = "";
    }
}
