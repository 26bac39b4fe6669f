// Stands in for Steema TeeChart's Legend and LegendSymbol (namespace Steema.TeeChart): the legend settings are kept
// as set; no legend is drawn.
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart
{
    public class Legend
    {
        public Legend()
        {
            Symbol = new LegendSymbol(this);
        }

        public bool Visible { get; set; } = true;
        public LegendAlignments Alignment { get; set; } = LegendAlignments.Left;
        public LegendStyles LegendStyle { get; set; } = LegendStyles.Auto;
        public LegendSymbol Symbol { get; set; }
        public bool AutoSize { get; set; } = true;
        public bool ResizeChart { get; set; } = true;
        public bool CustomPosition { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int MaxNumRows { get; set; }
        public bool Transparent { get; set; }
        public Bevel Bevel { get; } = new Bevel();
        public ChartBrush Brush { get; } = new ChartBrush();
        public ChartFont Font { get; } = new ChartFont();
        public ChartPen Pen { get; } = new ChartPen();
        public Shadow Shadow { get; } = new Shadow();
    }

    public class LegendSymbol
    {
        public LegendSymbol(Legend legend)
        {
            Legend = legend;
        }

        internal Legend Legend { get; }
        public bool Continous { get; set; }
        public int Width { get; set; } = 20;
    }
}
