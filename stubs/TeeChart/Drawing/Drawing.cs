// Stands in for Steema TeeChart's drawing attributes (namespace Steema.TeeChart.Drawing): fonts, pens, brushes,
// bevels, shadows and gradients are kept as set; nothing is drawn.
using Xamarin.Forms;

namespace Steema.TeeChart.Drawing
{
    public enum BevelStyles
    {
        None
    }

    public class ChartFont
    {
        public bool Bold { get; set; }
        public Color Color { get; set; } = Color.Black;
        public double Size { get; set; } = 8;
    }

    public class ChartPen
    {
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = 1;
    }

    public class ChartBrush
    {
        public Color Color { get; set; } = Color.White;
    }

    public class Shadow
    {
        public bool Visible { get; set; } = true;
    }

    public class Gradient
    {
        public bool Visible { get; set; }
    }

    public class Bevel
    {
        public BevelStyles Inner { get; set; }
        public BevelStyles Outer { get; set; }
    }
}
