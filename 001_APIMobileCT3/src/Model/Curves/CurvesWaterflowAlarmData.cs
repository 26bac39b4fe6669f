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
    /// The water flow alarm curve: whether it is active, the current day (the chart marker), the
    /// current water flow rate, and its bendpoints, with LowSeries and HighSeries holding
    /// (day, lowest / highest allowed flow) per used bendpoint.
    /// </summary>
    public class CurvesWaterflowAlarmData : BaseModel
    {
        #region fields

        private const int _BaseAddressLength = 3;
        private const ushort _NumberOfBendpoints = 10;

        private readonly DataBool _curveActive;
        private readonly DataInt _dayNumber;

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        private Collection<CurvesWaterflowAlarmEntry> _waterflowAlarmEntries;

        #endregion

        public delegate void CurveDataChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised after each batch, once the bendpoints are sorted and the series rebuilt.
        /// </summary>
        public event CurveDataChangedEventHandler CurveDataChanged;

        public CurvesWaterflowAlarmData() : base()
        {
            LowSeries = new Line();
            HighSeries = new Line();
            WaterflowAlarmEntries = new Collection<CurvesWaterflowAlarmEntry>();

            _curveActive = new DataBool(false, new DataElement(new DataElementAddress(Addresses.House.WaterFlowAlarm.CurveActive)));
            _dayNumber = new DataInt(0, new DataElement(new DataElementAddress(Addresses.House.AgeDay.AgeDayNumber)), UnitType.Unitless);

            _subscriptionAddresses = new List<IDataElementAddress>(3)
            {
                _curveActive.GetAddress(),
                _dayNumber.GetAddress(),
                Addresses.House.WaterFlowAlarm.UnitWaterFlowRate
            };

            // The day and both limits of every bendpoint, over all bendpoint indexes (part 3).
            IDataElementAddress dayStart = Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.DayNumber;
            IDataElementAddress lowStart = Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MinFlow;
            IDataElementAddress highStart = Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MaxFlow;
            _subscriptionRanges = new List<IDataElementRange>(3)
            {
                new DataElementRange(dayStart, DataElementAddress.CreateRangeEndAddress(dayStart, new ushort[] { _BaseAddressLength })),
                new DataElementRange(lowStart, DataElementAddress.CreateRangeEndAddress(lowStart, new ushort[] { _BaseAddressLength })),
                new DataElementRange(highStart, DataElementAddress.CreateRangeEndAddress(highStart, new ushort[] { _BaseAddressLength }))
            };

            for (ushort index = 0; index < _NumberOfBendpoints; index++)
            {
                DataElementAddress newAddress = new DataElementAddress(Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.Root);
                newAddress[_BaseAddressLength].Index = index;
                WaterflowAlarmEntries.Add(new CurvesWaterflowAlarmEntry(newAddress));
            }
        }

        #region properties

        public DataBool CurveActive => _curveActive;

        /// <summary>
        /// The page's switch; it follows CurveActive whenever the controller reports it.
        /// </summary>
        public bool CurveActiveUI { get; set; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt DayNumber => _dayNumber;

        public Series LowSeries { get; }

        public Series HighSeries { get; }

        /// <summary>
        /// The water flow rate now, drawn as a level line across the chart.
        /// </summary>
        public uint UnitWaterFlowRate { get; private set; }

        public Collection<CurvesWaterflowAlarmEntry> WaterflowAlarmEntries
        {
            get { return _waterflowAlarmEntries; }
            set
            {
                if (Object.Equals(value, _waterflowAlarmEntries))
                {
                    return;
                }
                _waterflowAlarmEntries = value;
                OnPropertyChanged(nameof(WaterflowAlarmEntries));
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

                if (DataElementAddress.AreEqual(address, Addresses.House.WaterFlowAlarm.CurveActive, false))
                {
                    _curveActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    CurveActiveUI = _curveActive.GetValue();
                    OnPropertyChanged(nameof(CurveActiveUI));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.AgeDay.AgeDayNumber, false))
                {
                    _dayNumber.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(DayNumber));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.WaterFlowAlarm.UnitWaterFlowRate, false))
                {
                    UnitWaterFlowRate = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnPropertyChanged(nameof(UnitWaterFlowRate));
                }
                else if (address.Count > _BaseAddressLength)
                {
                    foreach (var item in WaterflowAlarmEntries)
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
            var array = WaterflowAlarmEntries.OrderBy(DataItem => DataItem.BPDay.GetValue()).ToList();
            Collection<CurvesWaterflowAlarmEntry> collection = new Collection<CurvesWaterflowAlarmEntry>();

            LowSeries.Clear();
            HighSeries.Clear();

            int count = 1;
            foreach (var item in array)
            {
                item.BPNumber = count;
                count++;
                collection.Add(item);

                if (item.BPDay.GetValue() < 1000)
                {
                    LowSeries.Add(item.BPDay.GetValue(), item.BPLow.GetValue());
                    HighSeries.Add(item.BPDay.GetValue(), item.BPHigh.GetValue());
                }
            }
            WaterflowAlarmEntries = collection;

            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
