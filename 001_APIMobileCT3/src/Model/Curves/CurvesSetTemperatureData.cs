using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The set temperature curve: whether it is active, the current day (the chart marker) and
    /// its bendpoints, with TemperatureSeries holding (day, temperature) per used bendpoint.
    /// </summary>
    public class CurvesSetTemperatureData : BaseModel
    {
        #region fields

        private const int _BaseAddressLength = 3;
        private const ushort _NumberOfBendpoints = 10;

        private readonly DataBool _setTempActive;
        private readonly DataInt _setTempDay;

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        private Collection<CurvesSetTemperatureEntry> _setTemperatureEntries;

        #endregion

        public delegate void CurveDataChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised after each batch, once the bendpoints are sorted and the series rebuilt.
        /// </summary>
        public event CurveDataChangedEventHandler CurveDataChanged;

        public CurvesSetTemperatureData() : base()
        {
            TemperatureSeries = new Line();
            SetTemperatureEntries = new Collection<CurvesSetTemperatureEntry>();

            _setTempActive = new DataBool(false, new DataElement(new DataElementAddress(Addresses.House.SetpointTemperature.CurveActive)));
            _setTempDay = new DataInt(0, new DataElement(new DataElementAddress(Addresses.House.AgeDay.AgeDayNumber)), UnitType.Unitless);

            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                _setTempActive.GetAddress(),
                _setTempDay.GetAddress()
            };

            // The day and temperature of every bendpoint, over all bendpoint indexes (part 3).
            IDataElementAddress dayStart = Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.DayNumber;
            IDataElementAddress tempStart = Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.TempValue;
            _subscriptionRanges = new List<IDataElementRange>(2)
            {
                new DataElementRange(dayStart, DataElementAddress.CreateRangeEndAddress(dayStart, new ushort[] { _BaseAddressLength })),
                new DataElementRange(tempStart, DataElementAddress.CreateRangeEndAddress(tempStart, new ushort[] { _BaseAddressLength }))
            };

            for (ushort index = 0; index < _NumberOfBendpoints; index++)
            {
                DataElementAddress newAddress = new DataElementAddress(Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.Root);
                newAddress[_BaseAddressLength].Index = index;
                SetTemperatureEntries.Add(new CurvesSetTemperatureEntry(newAddress));
            }
        }

        #region properties

        public DataBool SetTempActive => _setTempActive;

        /// <summary>
        /// The page's switch; it follows SetTempActive whenever the controller reports it.
        /// </summary>
        public bool SetTempActiveUI { get; set; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt SetTempDay => _setTempDay;

        public Series TemperatureSeries { get; }

        public Collection<CurvesSetTemperatureEntry> SetTemperatureEntries
        {
            get { return _setTemperatureEntries; }
            set
            {
                if (Object.Equals(value, _setTemperatureEntries))
                {
                    return;
                }
                _setTemperatureEntries = value;
                OnPropertyChanged(nameof(SetTemperatureEntries));
            }
        }

        #endregion

        #region methods

        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
                    await App.CommunicationManager.Subscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);
                    await App.CommunicationManager.Unsubscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            if (((dataElement.Value != null) && (dataElement.Value.Length > 0)) && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;

                if (DataElementAddress.AreEqual(address, Addresses.House.SetpointTemperature.CurveActive, false))
                {
                    _setTempActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    SetTempActiveUI = _setTempActive.GetValue();
                    OnPropertyChanged(nameof(SetTempActiveUI));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.AgeDay.AgeDayNumber, false))
                {
                    _setTempDay.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(SetTempDay));
                }
                else if (address.Count > _BaseAddressLength)
                {
                    foreach (var item in SetTemperatureEntries)
                    {
                        if (item.Index == address[_BaseAddressLength].Index)
                        {
                            item.TryUpdate(dataElement);
                        }
                    }
                }
            }
            if (lastItem)
            {
                SortList();
            }
        }

        /// <summary>
        /// Numbers the bendpoints from 1 in day order and rebuilds the series from those in use
        /// (day below 1000).
        /// </summary>
        private void SortList()
        {
            var array = SetTemperatureEntries.OrderBy(DataItem => DataItem.BPDay.GetValue()).ToList();
            Collection<CurvesSetTemperatureEntry> collection = new Collection<CurvesSetTemperatureEntry>();

            TemperatureSeries.Clear();

            int count = 1;
            foreach (var item in array)
            {
                item.BPNumber = count;
                count++;
                collection.Add(item);

                if (item.BPDay.GetValue() < 1000)
                {
                    TemperatureSeries.Add(item.BPDay.GetValue(), item.BPTemp.GetValue());
                }
            }
            SetTemperatureEntries = collection;

            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
