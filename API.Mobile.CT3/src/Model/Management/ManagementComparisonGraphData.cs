/*
 * Holds the TeeChart chart and water series for the management water comparison graph, and reports
 * changes to them to bindings through PropertyChanged. The constructor creates the chart, but
 * WaterSeries starts null and must be assigned before ComparisonGraphChanged is called.
 * AddEventChanges and RemoveEventChanges switch an IsActive flag, which decides whether a change
 * also redraws the chart.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementComparisonGraphData : INotifyPropertyChanged
    {
        Chart _comparisonGraphModel;
        private Rectangle axisRect;
        private Series _waterSeries;
        private string leftAxisLabel;

        public ManagementComparisonGraphData()
        {
            ComparisonGraphModel = new Chart();
        }

        public string Title
        {
            // Read from the localized resources on each get, with nothing stored in the object.
            get { return AppResources.Management_Water_ComparisonGraph_Title; }
        }
        
        public Series WaterSeries
        {
            get
            {
                return _waterSeries;
            }
            set
            {
                // Equal values return early, so assigning the same series again raises no
                // PropertyChanged event.
                if (Equals(value, _waterSeries))
                {
                    return;
                }
                
                _waterSeries = value;
                OnPropertyChanged(nameof(WaterSeries));
            }
        }

        public Chart ComparisonGraphModel
        {
            get { return _comparisonGraphModel; }
            set
            {
                if (Equals(value, _comparisonGraphModel))
                {
                    return;
                }
                _comparisonGraphModel = value;
                OnPropertyChanged(nameof(ComparisonGraphModel));
            }
        }

        public bool IsActive { get; set; }

        public void AddEventChanges()
        {
            IsActive = true;
        }

        public void RemoveEventChanges()
        {
            IsActive = false;
        }

        public void ComparisonGraphChartModel_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
        }

        /// <summary>
        /// Always empties the water series, but redraws the chart only while IsActive is true, as
        /// set by AddEventChanges.
        /// </summary>
        public void ComparisonGraphChanged()
        {
            WaterSeries.Clear();
            if (IsActive)
            {
                ComparisonGraphModel.Draw();
            }
        }

        #region Property Changed and Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }

}
