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
    /// A curve of ten bendpoints: whether it is active, the current day (the chart marker) and
    /// its bendpoints, with one series per bendpoint value holding (day, value) per used
    /// bendpoint. The subclasses name the addresses and the public members.
    /// </summary>
    public abstract class CurvesBendPointData<TEntry> : BaseModel where TEntry : CurvesBendPointEntry
    {
        #region fields

        private const int _BaseAddressLength = 3;
        private const ushort _NumberOfBendpoints = 10;

        private readonly IDataElementAddress _curveActiveAddress;
        private readonly DataBool _curveActive;
        private readonly DataInt _dayNumber;

        /// <summary>
        /// The subclass's properties for the switch, the day and the entries, raised on change.
        /// </summary>
        private readonly string _curveActiveUIName, _dayNumberName, _entriesName;

        private readonly Func<TEntry, double>[] _seriesValues;

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        #endregion

        /// <summary>
        /// Raised after each batch, once the bendpoints are sorted and the series rebuilt.
        /// </summary>
        public event EventHandler CurveDataChanged;

        /// <summary>
        /// names: the switch, day and entries properties; bendpointStarts: the day and value
        /// addresses of a bendpoint, subscribed over all bendpoint indexes (part 3); seriesValues:
        /// per series, the value drawn against the day.
        /// </summary>
        protected CurvesBendPointData(IDataElementAddress curveActive, IDataElementAddress bendpointRoot, Func<IDataElementAddress, TEntry> newEntry,
            string[] names, IDataElementAddress[] bendpointStarts, params Func<TEntry, double>[] seriesValues) : base()
        {
            _seriesValues = seriesValues;
            CurveSeries = seriesValues.Select(value => (Series)new Line()).ToArray();
            Entries = new Collection<TEntry>();
            _curveActiveUIName = names[0];
            _dayNumberName = names[1];
            _entriesName = names[2];

            _curveActiveAddress = curveActive;
            _curveActive = new DataBool(false, new DataElement(new DataElementAddress(curveActive)));
            _dayNumber = new DataInt(0, new DataElement(new DataElementAddress(Addresses.House.AgeDay.AgeDayNumber)), UnitType.Unitless);

            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                _curveActive.GetAddress(),
                _dayNumber.GetAddress()
            };

            _subscriptionRanges = bendpointStarts.Select(start => (IDataElementRange)new DataElementRange(start,
                DataElementAddress.CreateRangeEndAddress(start, new ushort[] { _BaseAddressLength }))).ToList();

            for (ushort index = 0; index < _NumberOfBendpoints; index++)
            {
                DataElementAddress newAddress = new DataElementAddress(bendpointRoot);
                newAddress[_BaseAddressLength].Index = index;
                Entries.Add(newEntry(newAddress));
            }
        }

        #region properties

        protected DataBool Active => _curveActive;

        protected bool ActiveUI { get; set; }

        protected DataInt Day => _dayNumber;

        protected Series[] CurveSeries { get; }

        protected Collection<TEntry> Entries { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// Adds an address to the single subscriptions; its values go to TakeValue.
        /// </summary>
        protected void SubscribeAlso(IDataElementAddress address)
        {
            _subscriptionAddresses.Add(address);
        }

        /// <summary>
        /// Takes a value of an address added with SubscribeAlso; false for any other.
        /// </summary>
        protected virtual bool TakeValue(IDataElement dataElement)
        {
            return false;
        }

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

                if (DataElementAddress.AreEqual(address, _curveActiveAddress, false))
                {
                    _curveActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    ActiveUI = _curveActive.GetValue();
                    OnPropertyChanged(_curveActiveUIName);
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.AgeDay.AgeDayNumber, false))
                {
                    _dayNumber.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(_dayNumberName);
                }
                else if (!TakeValue(dataElement) && address.Count > _BaseAddressLength)
                {
                    foreach (var item in Entries)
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
            var array = Entries.OrderBy(DataItem => DataItem.BPDay.GetValue()).ToList();
            Collection<TEntry> collection = new Collection<TEntry>();

            foreach (var series in CurveSeries)
            {
                series.Clear();
            }

            int count = 1;
            foreach (var item in array)
            {
                item.BPNumber = count;
                count++;
                collection.Add(item);

                if (item.BPDay.GetValue() < 1000)
                {
                    for (int index = 0; index < CurveSeries.Length; index++)
                    {
                        CurveSeries[index].Add(item.BPDay.GetValue(), _seriesValues[index](item));
                    }
                }
            }
            Entries = collection;
            OnPropertyChanged(_entriesName);

            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
