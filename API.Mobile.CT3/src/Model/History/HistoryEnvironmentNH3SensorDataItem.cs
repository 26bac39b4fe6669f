/*
 * Holds one day of NH3 sensor history for display: a day offset, minimum and maximum readings, and
 * the times they occurred. TryUpdate is the single entry point for incoming data elements; it
 * decodes each value and writes it to a property, whose setter also refreshes display text. When
 * TodaysValues is set, the item subscribes to a fixed set of today's-values addresses through
 * App.CommunicationManager, with TryUpdate as the callback. Otherwise it only reacts to elements
 * whose address starts with the base address. Subscribe and Unsubscribe must be paired so that the
 * same callback is removed.
 */
using LanriLin.Communication.Facp;
using System;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Passes the base address and the constant 4 to the base class, which exposes them as
    /// BaseAddress and BaseAddressLength, used for prefix matching in TryUpdate.
    /// </summary>
    public class HistoryEnvironmentNH3SensorDataItem : HistoryEnvironmentDataItemBase
    {
        // once populated in the constructor, this list will not change
        private readonly System.Collections.Generic.List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// When todaysValues is false, _subscriptionAddresses stays null; Subscribe and Unsubscribe
        /// check TodaysValues first, so the null list is never handed to the communication manager.
        /// </summary>
        public HistoryEnvironmentNH3SensorDataItem(IDataElementAddress baseAddress, bool todaysValues = false)
            : base(baseAddress, 4)
        {
            TodaysValues = todaysValues;

            if (TodaysValues)
            {
                // the subscription addresses for 'Today's Values'
                _subscriptionAddresses = new System.Collections.Generic.List<IDataElementAddress>(5);
                // The list capacity of 5 matches the five addresses added here; TryUpdate handles
                // these same five addresses in its today's-values branch.
                _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.Age);
                _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MaxNH3);
                _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MaxTime);
                _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MinNH3);
                _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MinTime);
            }
        }

        /// <summary>
        /// Starts at UInt32.MaxValue so that MinNH3Text shows "--" until a reading of 100 or less
        /// arrives. Assigning MaxValue again changes nothing, because the setter ignores unchanged
        /// values.
        /// </summary>
        uint _minNH3 = UInt32.MaxValue;
        public uint MinNH3
        {
            get { return _minNH3; }
            protected set
            {
                if (value != _minNH3)
                {
                    _minNH3 = value;

                    // For example, 101 gives "--" and 35 gives "35". Unlike MaxNH3, a minimum of 0
                    // is shown as "0".
                    if (_minNH3 > 100u)
                    {
                        // values above the maximum indicate we don't have a value
                        MinNH3Text = "--";
                    }
                    else
                    {
                        MinNH3Text = _minNH3.ToString();
                    }
                }
            }
        }

        string _minNH3Text = "--";
        public string MinNH3Text
        {
            get { return _minNH3Text; }
            // OnPropertyChanged is raised on every assignment, even when the text is unchanged, so
            // bound views refresh each time it is set.
            set { if (_minNH3Text != value) { _minNH3Text = value; }; OnPropertyChanged(nameof(MinNH3Text)); }
        }

        /// <summary>
        /// Starts at 0, which the MaxNH3 setter treats as "no value", so the initial text "--"
        /// stays consistent with this field.
        /// </summary>
        uint _maxNH3 = UInt32.MinValue;
        public uint MaxNH3
        {
            get { return _maxNH3; }
            protected set
            {
                if (value != _maxNH3)
                {
                    _maxNH3 = value;

                    // For example, 0 or 250 gives "--" and 42 gives "42". Zero is rejected here,
                    // but MinNH3 accepts it.
                    if (_maxNH3 > 100u || _maxNH3 == 0)
                    {
						// values above the maximum or zero indicate we don't have a value
						MaxNH3Text = "--"; ;
                    }
                    else
                    {
                        MaxNH3Text = _maxNH3.ToString();
                    }
                }
            }
        }

        string _maxNH3Text = "--";
        public string MaxNH3Text
        {
            get { return _maxNH3Text; }
            set { if (_maxNH3Text != value) { _maxNH3Text = value; }; OnPropertyChanged(nameof(MaxNH3Text)); }
        }

        /// <summary>
        /// Each value is decoded from the first 4 bytes of dataElement.Value, so BitConverter
        /// throws if fewer than 4 bytes are supplied. Elements that match none of the known
        /// addresses are silently ignored. The first and last flags are not used.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            // Today's values are matched against exact addresses. If TodaysValues is set but
            // CheckHouseAddressing fails, control falls to the base-address branch below instead.
            if (TodaysValues && CheckHouseAddressing(dataElement))
            {
                // The final false argument is passed to every AreEqual call in this method.
                if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.Age, false))
                {
                    // days to add to Now
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MinNH3, false))
                {
                    MinNH3 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MaxNH3, false))
                {
                    MaxNH3 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MinTime, false))
                {
                    // Any clock type other than Hour12 or Hour24 leaves MinTime unchanged. The
                    // same applies to every time switch in this method.
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;

                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.TodaysValues.MaxTime, false))
                {
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;

                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, BaseAddress, 0, BaseAddressLength, false))  // match the base address
            {
                // Passes BaseAddressLength and 1, so the check covers the address past the base
                // prefix against the HistoryEntry field address, because the base prefix itself
                // was already checked above.
                if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.HistoryEntry.Age, BaseAddressLength, 1, false))
                {
                    // days to add to Now
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.HistoryEntry.MinNH3, BaseAddressLength, 1, false))
                {
                    MinNH3 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.HistoryEntry.MaxNH3, BaseAddressLength, 1, false))
                {
                    MaxNH3 = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.HistoryEntry.MinTime, BaseAddressLength, 1, false))
                {
                    // Decoded once into a local so that both clock formats share the same value.
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);

                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(value, UnitConverter.TimeFormat.Clock12);
                            break;

                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(value, UnitConverter.TimeFormat.Clock24);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History.HistoryEntry.MaxTime, BaseAddressLength, 1, false))
                {
                    // Same decoding as MinTime. The raw value is a time that UnitConverter turns
                    // into a 12-hour or 24-hour string.
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);

                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(value, UnitConverter.TimeFormat.Clock12);
                            break;

                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(value, UnitConverter.TimeFormat.Clock24);
                            break;
                    }
                }
            }
        }

        #region ISubscription

        /// <summary>
        /// Subscribe – asynchronously subscribes the addresses, with this instance's
        /// TryUpdate set as the DataElementChangeCallback.
        /// </summary>
        public override async Task Subscribe()
        {
            // Only the today's-values item subscribes; history entries get their values through
            // TryUpdate without a subscription of their own.
            if (TodaysValues)
            {
                // TryUpdate is registered as the change callback, so updates for the five
                // addresses arrive through the today's-values branch.
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate, false);
            }

            return;
        }

        /// <summary>
        /// Unsubscribe – asynchronously unsubscribes the addresses, with this instance's
        /// TryUpdate set as the DataElementChangeCallback.
        /// </summary>
        public async override Task Unsubscribe()
        {
            // The same list and the same TryUpdate method on this instance are passed, so the
            // delegates compare equal and the registration made in Subscribe can be matched.
            if (TodaysValues)
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate, false);
            }

            return;
        }

        #endregion ISubscription
    }
}
