// Stands in for Steema TeeChart's Area series (namespace Steema.TeeChart.Styles): the filled area under the points; not
// drawn.
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
    public class Area : Series
    {
        public ChartPen LinePen { get; } = new ChartPen();
        public ChartPen AreaLines { get; } = new ChartPen();
        public CustomStack Stacked { get; set; } = CustomStack.None;
        public bool Stairs { get; set; }
    }
}
