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
    /// The PDS regulator (drinker) pressure curve: whether it is active, the current day (the
    /// chart marker) and its bendpoints, with PressureSeries holding (day, pressure) per used
    /// bendpoint.
    /// </summary>
    public class CurvesPDSRegulatorPressureData : BaseModel
    {
        #region fields

        private const int _BaseAddressLength = 3;
        private const ushort _NumberOfBendpoints = 10;

        private readonly DataBool _regulatorPressureActive;
        private readonly DataInt _regulatorPressureDay;

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        private Collection<CurvesPDSRegulatorPressureEntry> _regulatorPressureEntries;

        #endregion

        public delegate void CurveDataChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised after each batch, once the bendpoints are sorted and the series rebuilt.
        /// </summary>
        public event CurveDataChangedEventHandler CurveDataChanged;

        public CurvesPDSRegulatorPressureData() : base()
        {
            PressureSeries = new Line();
            RegulatorPressureEntries = new Collection<CurvesPDSRegulatorPressureEntry>();

            _regulatorPressureActive = new DataBool(false, new DataElement(new DataElementAddress(Addresses.House.PDSControl.CurveActive)));
            _regulatorPressureDay = new DataInt(0, new DataElement(new DataElementAddress(Addresses.House.AgeDay.AgeDayNumber)), UnitType.Unitless);

            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                _regulatorPressureActive.GetAddress(),
                _regulatorPressureDay.GetAddress()
            };

            // The day and pressure of every bendpoint, over all bendpoint indexes (part 3).
            IDataElementAddress dayStart = Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DayNumber;
            IDataElementAddress pressureStart = Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DrinkerRegulatorValue;
            _subscriptionRanges = new List<IDataElementRange>(2)
            {
                new DataElementRange(dayStart, DataElementAddress.CreateRangeEndAddress(dayStart, new ushort[] { _BaseAddressLength })),
                new DataElementRange(pressureStart, DataElementAddress.CreateRangeEndAddress(pressureStart, new ushort[] { _BaseAddressLength }))
            };

            for (ushort index = 0; index < _NumberOfBendpoints; index++)
            {
                DataElementAddress newAddress = new DataElementAddress(Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.Root);
                newAddress[_BaseAddressLength].Index = index;
                RegulatorPressureEntries.Add(new CurvesPDSRegulatorPressureEntry(newAddress));
            }
        }

        #region properties

        public DataBool RegulatorPressureActive => _regulatorPressureActive;

        /// <summary>
        /// The page's switch; it follows RegulatorPressureActive whenever the controller reports it.
        /// </summary>
        public bool RegulatorPressureActiveUI { get; set; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt RegulatorPressureDay => _regulatorPressureDay;

        public Series PressureSeries { get; }

        public Collection<CurvesPDSRegulatorPressureEntry> RegulatorPressureEntries
        {
            get { return _regulatorPressureEntries; }
            set
            {
                if (Object.Equals(value, _regulatorPressureEntries))
                {
                    return;
                }
                _regulatorPressureEntries = value;
                OnPropertyChanged(nameof(RegulatorPressureEntries));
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

                if (DataElementAddress.AreEqual(address, Addresses.House.PDSControl.CurveActive, false))
                {
                    _regulatorPressureActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    RegulatorPressureActiveUI = _regulatorPressureActive.GetValue();
                    OnPropertyChanged(nameof(RegulatorPressureActiveUI));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.AgeDay.AgeDayNumber, false))
                {
                    _regulatorPressureDay.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(RegulatorPressureDay));
                }
                else if (address.Count > _BaseAddressLength)
                {
                    foreach (var item in RegulatorPressureEntries)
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
            var array = RegulatorPressureEntries.OrderBy(DataItem => DataItem.BPDay.GetValue()).ToList();
            Collection<CurvesPDSRegulatorPressureEntry> collection = new Collection<CurvesPDSRegulatorPressureEntry>();

            PressureSeries.Clear();

            int count = 1;
            foreach (var item in array)
            {
                item.BPNumber = count;
                count++;
                collection.Add(item);

                if (item.BPDay.GetValue() < 1000)
                {
                    PressureSeries.Add(item.BPDay.GetValue(), item.BPRegulatorPressure.GetValue());
                }
            }
            RegulatorPressureEntries = collection;

            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
