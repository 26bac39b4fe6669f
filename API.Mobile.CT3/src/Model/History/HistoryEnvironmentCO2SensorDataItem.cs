/*
 * Holds one day of CO2 sensor history and turns raw data elements into display values. TryUpdate
 * reads the first four bytes of each element's payload and, based on the element's address, routes
 * the value to the CO2 minimum, the CO2 maximum, their times of day, or the day number. The
 * setters in this class and its base then refresh the matching text and raise property change
 * notifications. An item built with todaysValues true matches a fixed set of today's-values
 * addresses and registers TryUpdate through Subscribe, which Unsubscribe reverses with the same
 * list. For any other item, Subscribe and Unsubscribe do nothing, and it matches addresses under
 * its base address.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentCO2SensorDataItem : HistoryEnvironmentDataItemBase
    {
        /// <summary>
        /// Built only when TodaysValues is true, so it stays null otherwise. Subscribe and
        /// Unsubscribe check the same flag before using it.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        private HistorySorter _sorter;

        private uint _maxCO2;
        /// <summary>
        /// Starts at uint.MaxValue, so the minimum counts as unset and its text stays "--" until a
        /// reading at or below 5000 arrives.
        /// </summary>
        private uint _minCO2 = uint.MaxValue;
        private string _minCO2Text = "--";
        private string _maxCO2Text = "--";
        /// <summary>
        /// Passes 4 as the base address length. A history-entry address must match the base address
        /// over that many leading parts before the next part selects the field.
        /// </summary>
        public HistoryEnvironmentCO2SensorDataItem(IDataElementAddress baseAddress, bool todaysValues = false)
            : base(baseAddress, 4)
        {
            TodaysValues = todaysValues;
            if (TodaysValues)
            {
                _subscriptionAddresses = new List<IDataElementAddress>(5)
                {
                    Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.Age,
                    Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MaxCO2,
                    Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MaxTime,
                    Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MinCO2,
                    Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MinTime
                };
            }
        }

        public uint MinCO2
        {
            get
            {
                return _minCO2;
            }
            protected set
            {
                // Repeating the stored value returns early, so the text is not updated and no
                // notification is raised.
                if (value == _minCO2)
                {
                    return;
                }
                _minCO2 = value;
                // Readings above 5000 show "--". For example, 450 gives "450" and 6000 gives "--".
                if (_minCO2 > 5000u)
                {
                    MinCO2Text = "--";
                }
                else
                {
                    MinCO2Text = _minCO2.ToString();
                }

            }
        }

        public string MinCO2Text
        {
            get
            {
                return _minCO2Text;
            }
            set
            {
                if (_minCO2Text != value)
                {
                    _minCO2Text = value;
                }
                // Raises the notification on every assignment, even when the text is unchanged.
                OnPropertyChanged(nameof(MinCO2Text));

            }
        }
        public uint MaxCO2
        {
            get
            {
                return _maxCO2;
            }
            protected set
            {
                if (value == _maxCO2)
                {
                    return;
                }
                _maxCO2 = value;
                // Zero is also treated as no reading, and it is the field's initial value. Both 0
                // and anything above 5000 show "--".
                if (_maxCO2 > 5000u ||
                    _maxCO2 == 0)
                {
                    MaxCO2Text = "--";
                }
                else
                {
                    MaxCO2Text = _maxCO2.ToString();
                }

            }
        }

        public string MaxCO2Text
        {
            get
            {
                return _maxCO2Text;
            }
            set
            {
                if (_maxCO2Text != value)
                {
                    _maxCO2Text = value;
                }
                OnPropertyChanged(nameof(MaxCO2Text));
            }
        }

        /// <summary>
        /// first and last are not used here. Every branch reads the first four bytes of Value with
        /// BitConverter, which uses the platform's byte order and throws if Value is null or
        /// shorter than four bytes.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            // A today's-values item takes this branch only when CheckHouseAddressing also passes;
            // otherwise it falls through to the base-address test below. Once inside, an address
            // that matches none of the five fixed addresses is ignored.
            if (TodaysValues && CheckHouseAddressing(dataElement))
            {

                if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.Age))
                {
                    // The day is decoded as a signed int, unlike the CO2 and time values. The base
                    // class DayNumber setter handles its no-day marker.
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);

                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MinCO2))
                {
                    MinCO2 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MaxCO2))
                {
                    MaxCO2 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MinTime))
                {
                    // An unrecognized clock type reaches the default case and leaves MinTime
                    // unchanged. MaxTime below behaves the same way.
                    var currentTimeType = UnitConverter.CurrentClockType;
                    switch (currentTimeType)
                    {
                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;
                        default:
                            break;
                    }
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.TodaysValues.MaxTime))
                {
                    var currentTimeType = UnitConverter.CurrentClockType;
                    switch (currentTimeType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;
                        default:
                            break;
                    }
                }

            }
            else if (address.AreEqual(BaseAddress, 0, BaseAddressLength))
            {
                if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.HistoryEntry.Age, BaseAddressLength, 1))
                {
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.HistoryEntry.MinCO2, BaseAddressLength, 1))
                {
                    MinCO2 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.HistoryEntry.MaxCO2, BaseAddressLength, 1))
                {
                    MaxCO2 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.HistoryEntry.MinTime, BaseAddressLength, 1))
                {
                    // Decoded once before the switch, so the clock type only chooses the format
                    // passed to ConvertTimeToUIString.
                    uint time = BitConverter.ToUInt32(dataElement.Value, 0);

                    var currentTimeType = UnitConverter.CurrentClockType;
                    switch (currentTimeType)
                    {
                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                        default:
                            break;
                    }
                }
                else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.Domain.CO2Sensor.History.HistoryEntry.MaxTime, BaseAddressLength, 1))
                {
                    uint time = BitConverter.ToUInt32(dataElement.Value, 0);

                    var currentTimeType = UnitConverter.CurrentClockType;
                    switch (currentTimeType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                        default:
                            break;
                    }
                }

            }
        }


        /// <summary>
        /// Registers TryUpdate as the callback for the five today's-values addresses. Items without
        /// TodaysValues complete without subscribing.
        /// </summary>
        public override async Task Subscribe()
        {
            if (TodaysValues)
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
            }
        }
        /// <summary>
        /// Passes the same list and callback that Subscribe registered.
        /// </summary>
        public override async Task Unsubscribe()
        {
            if (TodaysValues)
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);

            }
        }
    }
}
