// Stands in for Steema TeeChart's Bar series (namespace Steema.TeeChart.Styles): one bar per point; not drawn.
namespace Steema.TeeChart.Styles
{
    public class Bar : Series
    {
        public Bar()
        {
        }

        /// <summary>A bar series added to the chart's series.</summary>
        public Bar(Chart chart) : base(chart)
        {
        }

        public bool SideMargins { get; set; } = true;
    }
}
