using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.History
{
    
    /// <summary>
    /// Shows either the day or the week bird list through CollectionChanged, and routes day and
    /// week counter updates to DayData or WeekData.
    /// </summary>
    public class HistoryBirdsData : BaseModel, INotifyCollectionChanged
    {
        #region Private Members

        private ObservableCollection<HistoryBirdsDataItem> _historyBirdsDataItems;
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private bool _inLandscape;
        /// <summary>
        /// -1 means no list is selected. Only 0 (day) and 1 (week) ever have
        /// GeneralCollectionChanged attached.
        /// </summary>
        private int _currentPickerIndex = -1;
        private GridLength _columnWidth = GridLength.Auto;
        
        #endregion
        
        /// <summary>
        /// Public constructor
        /// </summary>
        public HistoryBirdsData()
        {
            DayData = new HistoryBirdsDayData();
            WeekData = new HistoryBirdsWeekData();
            HistoryBirdsDataItems = new ObservableCollection<HistoryBirdsDataItem>();
            
            // Only the two counter addresses are subscribed here. Callback dispatches each update
            // by address.
            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                DayData.CounterAddress,
                WeekData.CounterAddress
            };
        } 
        
        
        /// <summary>
        /// Retrieves the resources text for the standard label
        /// </summary>
        public string StandardResourceText => Resx.AppResources.History_Birds_Day_StandardText;
        
        /// <summary>
        /// Retrieves the resources text for the growth label
        /// </summary>
        public string GrowthResourceText => Resx.AppResources.History_Birds_Day_GrowthText;

        /// <summary>
        /// Retrieves the resources text for the weight label
        /// </summary>
        public string WeightResourceText => Resx.AppResources.History_Birds_Day_WeightText;
        
        /// <summary>
        /// Retrieves the resources text for the uniformity label
        /// </summary>
        public string UniformityResourceText => Resx.AppResources.History_Birds_Day_UniformityText;
        
        /// <summary>
        /// Retrieves the resources text for the number label
        /// </summary>
        public string NumberResourceText => Resx.AppResources.History_Birds_Week_NumberText;

        /// <summary>
        /// Indicates if the page views the table in a landscape orientation.
        /// </summary>
        public bool InLandscape
        {
            get => _inLandscape;
            set
            {
                if (value == _inLandscape)
                {
                    return;
                }

                _inLandscape = value;
                OnPropertyChanged();

                // Star lets the selected columns share the spare width in landscape. Auto sizes
                // them to their content in portrait.
                ColumnWidth = _inLandscape ? GridLength.Star : GridLength.Auto;
            }
        }

        /// <summary>
        /// Hosts the width of the some selected columns.
        /// These columns will expand if the page is in landscape.
        /// </summary>
        public GridLength ColumnWidth
        {
            get => _columnWidth;
            set
            {
                if (value.Equals(_columnWidth))
                {
                    return;
                }

                _columnWidth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Hosts all history data items sorted according to user settings.
        /// </summary>
        public ObservableCollection<HistoryBirdsDataItem> HistoryBirdsDataItems
        {
            get => _historyBirdsDataItems;
            set
            {
                if (Equals(value, _historyBirdsDataItems))
                {
                    return;
                }
                
                _historyBirdsDataItems = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the data of all history day birds items.
        /// </summary>
        public HistoryBirdsDayData DayData { get; }

        /// <summary>
        /// Holds the data of all history week birds items.
        /// </summary>
        public HistoryBirdsWeekData WeekData { get; }

        public override async Task Subscribe()
        {
            // A null client counts as not connected, so nothing is subscribed.
            if (!(App.FACPClient?.IsConnected ?? false))
            {
                return;
            }

            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            if (!(App.FACPClient?.IsConnected ?? false))
            {
                // This return happens before the try, so the finally block is skipped and the
                // current picker selection stays attached.
                return;
            }

            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                await DayData.Unsubscribe().ConfigureAwait(false);
                await WeekData.Unsubscribe().ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs even when an unsubscribe call throws, so the list handler is detached
                // and the index resets to -1.
                PickerIndexChanged(-1);
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements that fail CheckHouseAddressing are dropped before
            // dispatch.
            if (dataElement.Value == null || dataElement.Value.Length == 0
                                          || !CheckHouseAddressing(dataElement))
            {
                return;
            }

            var address = dataElement.Address;
            
            // Each element goes to at most one counter handler.
            if (DataElementAddress.AreEqual(address, DayData.CounterAddress))
            {
                DayData.OnCounterChanged(dataElement);
                return;
            }

            if (DataElementAddress.AreEqual(address, WeekData.CounterAddress))
            {
                WeekData.OnCounterChanged(dataElement);
            }
        }

        /// <summary>
        /// Index 0 selects the day list and 1 selects the week list. Any other value detaches the
        /// old source and raises nothing. The old handler is removed first so a deselected source
        /// stops forwarding changes.
        /// </summary>
        public void PickerIndexChanged(int newIndex)
        {
            switch (_currentPickerIndex)
            {
                case 0:
                    DayData.CollectionChanged -= GeneralCollectionChanged;
                    break;
                case 1:
                    WeekData.CollectionChanged -= GeneralCollectionChanged;
                    break;
            }

            _currentPickerIndex = newIndex;

            switch (newIndex)
            {
                case 0:
                    // The handler is attached before the Reset is raised, so a sort that ends in
                    // between still reaches the view. The view reloads the full list on each
                    // switch.
                    DayData.CollectionChanged += GeneralCollectionChanged;
                    OnCollectionChanged(DayData.SortedDataItems,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                case 1:
                    WeekData.CollectionChanged += GeneralCollectionChanged;
                    OnCollectionChanged(WeekData.SortedDataItems,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
            }
        }

        /// <summary>
        /// Every change in the attached source is forwarded as a Reset carrying the whole sorted
        /// list. The incoming incremental args are not passed on.
        /// </summary>
        private void GeneralCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (_currentPickerIndex)
            {
                case 0:
                    OnCollectionChanged(DayData.SortedDataItems,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                case 1:
                    OnCollectionChanged(WeekData.SortedDataItems,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        
        /// <summary>
        /// The sender is the sorted item list rather than this object, so listeners take the items
        /// from the sender.
        /// </summary>
        protected virtual void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(sender, e);
        }
    }
}
