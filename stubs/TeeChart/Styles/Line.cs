// Stands in for Steema TeeChart's Line series (namespace Steema.TeeChart.Styles): points joined by a pen; not drawn.
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    public class Line : Series
    {
        public Line()
        {
        }

        /// <summary>A line added to the chart's series.</summary>
        public Line(Chart chart) : base(chart)
        {
        }

        public ChartPen LinePen { get; } = new ChartPen();
    }
}
