/*
 * Keeps one view-model entry per variable-speed fan in Data, sized by a fan count that arrives
 * from the connected panel. Subscribe registers the two count addresses and four per-fan address
 * ranges, all with Callback, and Unsubscribe mirrors those two calls in the same order. When a
 * fan-count update arrives, Callback stores the count, raises NumberOfChanged and then calls
 * updateList to grow or shrink Data. Other updates are passed to the entry whose index is the
 * second part of the address, or to every entry for the house-temperature count.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsVariableSpeedData : BaseModel
    {
        // Number of bytes in the Data Element Address for a Variable Fan
        private const int BaseAddressLength = 2;
        /// <summary>
        /// Handlers of NumberOfChanged run before Data is resized, so at that point NumOfVarFans
        /// may already differ from Data.Count.
        /// </summary>
        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Stays zero until the first fan-count value is read in Callback.
        /// </summary>
        private uint _numOfVarFans;

        // These start and end addresses must be separated because there are
        // other Data Elements that exist within the range. If we subscribed to
        // the the whole range, we would receive updates to Data Elements that
        // we do not need.
        private readonly IDataElementAddress _startAddressMaximumPercentage;
        private readonly IDataElementAddress _endAddressMaximumPercentage;
        private readonly IDataElementAddress _startAddressMinimumPercentage;
        private readonly IDataElementAddress _endAddressMinimumPercentage;
        private readonly IDataElementAddress _startAddressCurrentSpeed;
        private readonly IDataElementAddress _endAddressCurrentSpeed;
        private readonly IDataElementAddress _startAddressFanStartupTime;
        private readonly IDataElementAddress _endAddressFanStartupTime;
        private readonly List<IDataElementAddress> _listFixedDataElements = new List<IDataElementAddress>();
        private readonly List<IDataElementRange> _ranges;

        public event NumberOfChangedEventHandler NumberOfChanged;

        public VentilationSettingsVariableSpeedData()
        {
            _listFixedDataElements.Add(FactoryHouseTemp.NumberOf);
            _listFixedDataElements.Add(FactoryVariableFan.NumberOf);
            // Data starts with one entry at index 0 before any count is received, so it is never
            // empty at start.
            Data.Add(CreateItem(Convert.ToUInt32(0)));

            _startAddressMaximumPercentage = VariableFan.MaximumPercentage;
            // Each field pair below becomes one DataElementRange in _ranges, with the end address
            // built from its start address.
            _endAddressMaximumPercentage = DataElementAddress.CreateRangeEndAddress(_startAddressMaximumPercentage, 1);

            _startAddressMinimumPercentage = VariableFan.MinimumPercentage;
            _endAddressMinimumPercentage = DataElementAddress.CreateRangeEndAddress(_startAddressMinimumPercentage, 1);

            _startAddressCurrentSpeed = VariableFan.CurrentPercentage;
            _endAddressCurrentSpeed = DataElementAddress.CreateRangeEndAddress(_startAddressCurrentSpeed, 1);

            _startAddressFanStartupTime = VariableFan.AnalogOutput.StartupTime;
            _endAddressFanStartupTime = DataElementAddress.CreateRangeEndAddress(_startAddressFanStartupTime, 1);

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressMaximumPercentage, _endAddressMaximumPercentage),
                new DataElementRange(_startAddressMinimumPercentage, _endAddressMinimumPercentage),
                new DataElementRange(_startAddressCurrentSpeed, _endAddressCurrentSpeed),
                new DataElementRange(_startAddressFanStartupTime, _endAddressFanStartupTime),
            };
        }

        private IDataElementAddress CounterAddress => FactoryVariableFan.NumberOf;
        private IDataElementAddress EntryBaseAddress => VariableFan.Root;
        public ObservableCollection<VentilationSettingsVariableSpeedViewModel> Data { get; set; } = new ObservableCollection<VentilationSettingsVariableSpeedViewModel>();
        public uint NumOfVarFans => _numOfVarFans;

        /// <summary>
        /// Brings Data.Count to NumOfVarFans in one call, choosing Add or Remove by comparing the
        /// two.
        /// </summary>
        public void updateList()
        {
            if (Data.Count < NumOfVarFans)
            {
                Add();
                return;
            }
            if (Data.Count > NumOfVarFans)
            {
                Remove();
            }
            return;
        }

        public override async Task Subscribe()
        {
            try
            {
                // Nothing is subscribed while there is no connected client, and any exception from
                // the subscribe calls is swallowed, so a failure here goes unreported.
                if (App.FACPClient?.IsConnected is true)
                {
                    // The two single count addresses and the four ranges are registered in
                    // separate calls, both with the same Callback.
                    await App.CommunicationManager.Subscribe(_listFixedDataElements, Callback, false);
                    await App.CommunicationManager.Subscribe(_ranges, Callback);
                }
            }
            catch
            {
            }
        }
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected is true)
                {
                    await App.CommunicationManager.Unsubscribe(_listFixedDataElements, Callback, false);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                }
            }
            catch
            {
            }
        }
        private void Add()
        {
            // Appends entries for the missing indexes, for example Data.Count 1 and NumOfVarFans 4
            // add indexes 1, 2 and 3.
            for (int i = Data.Count; i < NumOfVarFans; i++)
            {
                Data.Add(CreateItem((uint)i));
            }
        }
        private void Remove()
        {
            // Removes entries from the end until Data.Count equals NumOfVarFans. While
            // NumOfVarFans is zero the loop does not run, so Data keeps its entries.
            for (int i = Data.Count; i > NumOfVarFans && NumOfVarFans > 0; i--) 
            {
                Data.RemoveAt(i-1);
            }

        }
        private VentilationSettingsVariableSpeedViewModel CreateItem(uint index)
        {
            VentilationSettingsVariableSpeedViewModel entry = new VentilationSettingsVariableSpeedViewModel(index);
            // A new entry copies SensorMask from the first entry when one exists, so added fans
            // start with the same mask as fan 0.
            if (Data.Count != 0)
            {
                entry.SensorMask = Data[0].SensorMask;
            }
            return entry;
        }
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Values that are null or empty, or that fail CheckHouseAddressing, are ignored.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, FactoryVariableFan.NumberOf, false)) // This is a Factory house Variable Fan number of entries
                {
                    // A count value shorter than four bytes cannot be read as a uint, so it is
                    // skipped.
                    if (dataElement.Value.Length < sizeof(uint))
                    {
                        return;
                    }
                    // The count is read from the first four bytes in the platform byte order of
                    // BitConverter.
                    uint numOfVarFans = BitConverter.ToUInt32(dataElement.Value, 0);
                    // If _numOfVarFans is already set or the new value differs from the old value,
                    if (_numOfVarFans != 0 || _numOfVarFans != numOfVarFans)
                    {
                        _numOfVarFans = numOfVarFans;
                        OnNumberOfChanged(EventArgs.Empty);
                        updateList();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, FactoryHouseTemp.NumberOf, false)) // housetemp number of entries has changed
                {
                    // A change in the house-temperature count is passed to every fan entry, not
                    // just one.
                    foreach (VentilationSettingsVariableSpeedViewModel vsv in Data)
                    {
                        vsv.TryUpdate(dataElement, IsCT2);
                    }
                }
                else if (dataElement.Address.Count >= BaseAddressLength && dataElement.Address[1].Index < NumOfVarFans)
                {
                    Data[(int)dataElement.Address[1].Index].TryUpdate(dataElement, IsCT2);
                }
            }
        }
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }
    }
}
