// Stands in for Steema TeeChart's Chart (namespace Steema.TeeChart): holds the series, axes and look settings the app
// gives it; Draw raises GetAxesChartRect as a paint would, but nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Xamarin.Forms;

namespace Steema.TeeChart
{
    public delegate void GetAxesChartRectEventHandler(object sender, GetAxesChartRectEventArgs e);

    public class GetAxesChartRectEventArgs : EventArgs
    {
        public GetAxesChartRectEventArgs(Rectangle axesChartRect)
        {
            AxesChartRect = axesChartRect;
        }

        /// <summary>Where the axes are drawn, in the view's coordinates.</summary>
        public Rectangle AxesChartRect { get; set; }
    }

    /// <summary>Gives Chart a member named Chart (a member can't share its own class's name).</summary>
    public abstract class ChartBase
    {
        internal ChartBase()
        {
        }

        /// <summary>The chart itself.</summary>
        public Chart Chart => (Chart)this;
    }

    public class Chart : ChartBase
    {
        public Chart()
        {
            Axes = new Axes(this);
            Legend = new Legend();
            Series = new SeriesCollection(this);
            Zoom = new Zoom(this);
            Graphics3D = new Graphics3D();
        }

        /// <summary>Raised on each Draw, before the series would be drawn.</summary>
        public event GetAxesChartRectEventHandler GetAxesChartRect;

        public Axes Axes { get; }
        public SeriesCollection Series { get; }
        public Legend Legend { get; }
        public ChartAspect Aspect { get; } = new ChartAspect();
        public ChartTitle Header { get; } = new ChartTitle();
        public ChartPanel Panel { get; } = new ChartPanel();
        public Walls Walls { get; } = new Walls();
        public Zoom Zoom { get; }
        public Scroll Panning { get; } = new Scroll();
        public Graphics3D Graphics3D { get; }
        public bool CustomChartRect { get; set; }

        // The view showing this chart and the size it gave it; set by ChartView.
        internal ChartView View { get; set; }
        internal Rectangle Bounds { get; set; }

        /// <summary>
        /// A paint without pixels: the texts of the last pass are dropped and GetAxesChartRect is raised with the
        /// chart's bounds (no margins or labels are laid out).
        /// </summary>
        public void Draw()
        {
            Graphics3D.Clear();
            GetAxesChartRect?.Invoke(this, new GetAxesChartRectEventArgs(Bounds));
        }

        /// <summary>Repaints now when a ChartView shows the chart; otherwise there is nothing to paint.</summary>
        public void Invalidate()
        {
            if (View != null)
                Draw();
        }
    }

    public class SeriesCollection : IEnumerable<Series>
    {
        readonly Chart _chart;
        readonly List<Series> _items = new List<Series>();

        internal SeriesCollection(Chart chart)
        {
            _chart = chart;
        }

        public int Count => _items.Count;

        public Series this[int index] => _items[index];

        public Series Add(Series series)
        {
            if (series == null)
                throw new ArgumentNullException(nameof(series));
            if (series.ParentChart != null && series.ParentChart != _chart)
                series.ParentChart.Series._items.Remove(series);
            if (!_items.Contains(series))
                _items.Add(series);
            series.ParentChart = _chart;
            return series;
        }

        public void Clear()
        {
            foreach (var s in _items)
                s.ParentChart = null;
            _items.Clear();
        }

        public IEnumerator<Series> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Text output of a paint: the texts written in the last Draw are kept in order.</summary>
    public class Graphics3D
    {
        readonly List<string> _texts = new List<string>();

        internal ChartFont Font { get; } = new ChartFont();

        public IReadOnlyList<string> Texts => _texts;

        public void TextOut(double x, double y, string text)
        {
            _texts.Add(text);
        }

        /// <summary>Estimated width in pixels: an average glyph is taken as 0.6 of the font size.</summary>
        public double TextWidth(string text)
        {
            return (text ?? "").Length * Font.Size * 0.6;
        }

        internal void Clear()
        {
            _texts.Clear();
        }
    }

    public class Zoom
    {
        readonly Chart _chart;

        internal Zoom(Chart chart)
        {
            _chart = chart;
        }

        public bool Allow { get; set; } = true;
        public ZoomDirections Direction { get; set; } = ZoomDirections.Both;

        /// <summary>
        /// Zooms about each axis's centre: 200 halves the shown range, 50 doubles it. Horizontal touches only the
        /// horizontal axes.
        /// </summary>
        public void ZoomPercent(double percent)
        {
            if (percent <= 0)
                throw new ArgumentOutOfRangeException(nameof(percent));
            foreach (var axis in _chart.Axes.All())
            {
                if (Direction == ZoomDirections.Horizontal && !axis.Horizontal)
                    continue;
                double min = axis.Minimum, max = axis.Maximum;
                double centre = (min + max) / 2, half = (max - min) / 2 * 100 / percent;
                axis.SetMinMax(centre - half, centre + half);
            }
        }
    }

    public class Scroll
    {
        public ScrollModes Allow { get; set; } = ScrollModes.None;
    }

    public class ChartAspect
    {
        public bool View3D { get; set; } = true;
        public bool Orthogonal { get; set; } = true;
    }

    public class ChartTitle
    {
        public bool Visible { get; set; } = true;
    }

    public class ChartPanel
    {
        public Color Color { get; set; } = Color.White;
        public BevelStyles BevelInner { get; set; }
        public BevelStyles BevelOuter { get; set; }
        public Gradient Gradient { get; } = new Gradient();
        public int Transparency { get; set; }
        public bool Transparent { get; set; }
    }

    public class Walls
    {
        public Wall Back { get; } = new Wall();
        public Wall Bottom { get; } = new Wall();
        public Wall Left { get; } = new Wall();
        public Wall Right { get; } = new Wall();
        public bool View3D { get; set; } = true;
    }

    public class Wall
    {
        public Color Color { get; set; } = Color.White;
        public BevelStyles BevelInner { get; set; }
        public BevelStyles BevelOuter { get; set; }
        public ChartPen Pen { get; } = new ChartPen();
        public bool Transparent { get; set; }
    }
}
