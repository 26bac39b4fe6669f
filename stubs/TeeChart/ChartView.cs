// Stands in for Steema TeeChart's ChartView (namespace Steema.TeeChart): the Xamarin.Forms view that shows a Chart.
// Chart is bindable (e.g. Chart="{Binding OnOffChart}"); a new chart or a new size repaints, without pixels.
using Xamarin.Forms;

namespace Steema.TeeChart
{
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(
            nameof(Chart), typeof(Chart), typeof(ChartView),
            defaultValueCreator: bindable => Attach((ChartView)bindable, new Chart()),
            propertyChanged: OnChartChanged);

        public Chart Chart
        {
            get { return (Chart)GetValue(ChartProperty); }
            set { SetValue(ChartProperty, value); }
        }

        static Chart Attach(ChartView view, Chart chart)
        {
            chart.View = view;
            chart.Bounds = new Rectangle(0, 0, view.Width > 0 ? view.Width : 0, view.Height > 0 ? view.Height : 0);
            return chart;
        }

        static void OnChartChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ChartView)bindable;
            if (oldValue is Chart old && old.View == view)
                old.View = null;
            if (newValue is Chart chart)
                Attach(view, chart).Invalidate();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Chart != null)
                Attach(this, Chart).Invalidate();
        }
    }
}
