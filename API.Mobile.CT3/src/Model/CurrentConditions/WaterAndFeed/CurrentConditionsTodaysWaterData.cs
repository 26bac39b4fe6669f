/*
 * Tracks today's water consumption for the house: one total plus one entry per water meter, fed by
 * data-element subscriptions through App.CommunicationManager. Subscribe first watches the total
 * amount and the meter count. When a non-zero count arrives, Callback rebuilds DigInputSensors
 * with that many entries and only then subscribes the per-meter description and today-amount
 * ranges. Per-meter updates go to the entry chosen by the second address level's index, and
 * CollectionChanged raises a Reset when each batch ends. Unsubscribe drops both the fixed
 * addresses and the ranges.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    public class CurrentConditionsTodaysWaterData : CurrentCondtitionsTodaysDataItemBase, INotifyCollectionChanged
    {

        private readonly IDataElementAddress _startAddressDescription;
        
        private readonly IDataElementAddress _endAddressDescription;
        
        private readonly IDataElementAddress _startAddressAmountToday;

        private readonly IDataElementAddress _endAddressAmountToday;

        /// <summary>
        /// Fixed addresses passed to Subscribe: today's total amount and the meter count.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Per-meter ranges. They are subscribed only after the meter count is known and the
        /// entries exist.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;

        /// <summary>
        /// Last count received. It bounds which range updates are applied to DigInputSensors.
        /// </summary>
        private uint _numberOfWaterMeters;

        private string _titleResourceText;
        private ObservableCollection<TodaysWaterSensorData> _digInputSensors;

        public CurrentConditionsTodaysWaterData()
        {
            SensorResourceText = Resx.AppResources.CurrentConditions_TodaysWaterSensorHeaderText;
            NameResourceText = Resx.AppResources.CurrentConditions_TodaysWaterNameHeaderText;
            UnitResourceText = UnitConverter.CurrentVolumeUnitText;

            DigInputSensors = new ObservableCollection<TodaysWaterSensorData>();

            _subscriptionAddresses = new List<IDataElementAddress>(1)
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount,
                CounterAddress
            };

            TitleResourceText = Resx.AppResources.CurrentConditions_TodaysWaterTypeText;
            TotalAmountResourceText = Resx.AppResources.CurrentConditions_TodaysWaterTotalText;
            
            _startAddressDescription = Valroza.CT3.UI.Application.Model.Addresses.House.WaterMeter.Description; 
            _endAddressDescription = DataElementAddress.CreateRangeEndAddress(_startAddressDescription, new ushort[] {1});

            _startAddressAmountToday = Valroza.CT3.UI.Application.Model.Addresses.House.WaterMeter.Today.Amount;
            _endAddressAmountToday = DataElementAddress.CreateRangeEndAddress(_startAddressAmountToday, new ushort[] {1});

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressDescription, _endAddressDescription),
                new DataElementRange(_startAddressAmountToday, _endAddressAmountToday)
            };

        }

        [NotNull]
        public IDataElementAddress CounterAddress => Valroza.CT3.UI.Application.Model.Addresses.House.FactoryWaterMeter.NumberOf;

        [NotNull]
        public IDataElementAddress EntryBaseAddress => Valroza.CT3.UI.Application.Model.Addresses.House.WaterMeter.Root;

        [NotNull]
        private TodaysWaterSensorData CreateEntry(IDataElementAddress baseAddress, uint index)
        {
            return new TodaysWaterSensorData(baseAddress, index);
        }

        /// <summary>
        /// Any exception from the subscription is caught and dropped here.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Because this method is async void, Callback does not wait for it. Exceptions are caught
        /// inside and never reach the caller.
        /// </summary>
        private async void SubscribeRanges()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_ranges, Callback).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback).ConfigureAwait(false);
                await App.CommunicationManager.Unsubscribe(_ranges, Callback).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Ignores elements whose value is null or empty or that fail CheckHouseAddressing, but
        /// still refreshes the unit text when last is set. Each value read with
        /// BitConverter.ToUInt32 needs at least four bytes.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if ((dataElement.Value != null) && (dataElement.Value.Length != 0) && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress realAddress = dataElement.Address;
                if (DataElementAddress.AreEqual(realAddress, Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount, false))
                {
                    // The house type decides how the total is scaled. For a standard house, a raw
                    // 12345 becomes 123.45 and shows as 123 under N0. An unknown type yields -1.
                    if (IsCT2)
                    {
                        AmountTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (IsBreeder)
                    {
                        AmountTotal = (UnitConverter.ConvertVolumeToUI(BitConverter.ToUInt32(dataElement.Value, 0)));
                    }
                    else if (IsStandard)
                    {
                        AmountTotal = (BitConverter.ToUInt32(dataElement.Value, 0));
                        AmountTotal /= 100;
                    }
                    else
                    {
                        AmountTotal = -1;
                    }

                    TotalAmount = AmountTotal;
                }
                else if (DataElementAddress.AreEqual(realAddress, CounterAddress, false))
                {
                    // A count of zero returns before the entries are rebuilt or the ranges
                    // subscribed, so existing entries stay as they were.
                    _numberOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (_numberOfWaterMeters == 0)
                    {
                        return;
                    }

                    // Entries must exist before the ranges are subscribed, because range updates
                    // index straight into DigInputSensors.
                    UpdateWaterMeterSensorData();
                    
                    SubscribeRanges();
                }
                else if (dataElement.Address.Count >= 2)
                {
                    // This check uses the stored count. It holds because the list was rebuilt to
                    // exactly that length before the ranges were subscribed. With three meters,
                    // indices 0 to 2 reach entries and any higher index is dropped.
                    if (dataElement.Address[1].Index < _numberOfWaterMeters)
                    {
                        int index = dataElement.Address[1].Index;
                        DigInputSensors[index].TryUpdate(dataElement, first, last);
                    }

                    // The event fires once when a batch ends, not once per element. Its sender is
                    // DigInputSensors, not this object.
                    if (last)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                }
            }
            
            // This runs for every callback that ends a batch, including ignored ones, so the unit
            // caption follows the current volume unit.
            if (last)
                UnitResourceText = UnitConverter.CurrentVolumeUnitText;
        }

        /// <summary>
        /// Disposes every entry, then removes them one at a time, so each removal is a separate
        /// Remove notification. It then adds entries 0 to count-1 from EntryBaseAddress; a count of
        /// 3 leaves entries 0, 1 and 2.
        /// </summary>
        private void UpdateWaterMeterSensorData()
        {
            foreach (TodaysWaterSensorData sensor in DigInputSensors)
            {
                sensor.Dispose();
            }

            while (DigInputSensors.Count > 0)
            {
                DigInputSensors.RemoveAt(0);
            }
            
            for (var i = 0; i < _numberOfWaterMeters; i++)
            {
                DigInputSensors.Add(CreateEntry(EntryBaseAddress, (uint)i));
            }
        }

        /// <summary>
        /// Appends entries from the current length up to the count and leaves existing ones alone.
        /// With 2 entries and a count of 5, it adds indices 2, 3 and 4.
        /// </summary>
        private void AddSensors()
        {
            uint i = (uint)DigInputSensors.Count;
            while (i < _numberOfWaterMeters)
            {
                DigInputSensors.Add(CreateEntry(EntryBaseAddress, i));
                i++;
            }
        }

        /// <summary>
        /// Removes entries from the end until the length equals the count. With 5 entries and a
        /// count of 3, it removes indices 4 and 3. Removed entries are not disposed here.
        /// </summary>
        private void RemoveSensors()
        {
            int i = DigInputSensors.Count - 1;
            while ((i >= _numberOfWaterMeters) && (DigInputSensors.Count > 0))
            {
                DigInputSensors.RemoveAt(i);
                i--;
            }
        }

        public string TitleResourceText
        {
            get => _titleResourceText;
            set
            {
                if (value == _titleResourceText) return;
                _titleResourceText = value;
                OnPropertyChanged(nameof(TitleResourceText));
            }
        }

        public ObservableCollection<TodaysWaterSensorData> DigInputSensors
        {
            get => _digInputSensors;
            set
            {
                _digInputSensors = value;
                OnPropertyChanged(nameof(DigInputSensors));
            }
        }

        /// <summary>
        /// True only for a CT3 house whose ApplRevisionNr is at least 3938.
        /// </summary>
        public bool ManagementShortcutEnabled => IsCT3 && !(App.HouseData.ApplRevisionNr < 3938);

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(DigInputSensors, e);
        }
    }
}
