/*
 * Turns humidity history data elements into a day number, minimum and maximum humidity, and
 * formatted minimum and maximum times, all held on the base class. When built for today's values,
 * it keeps a fixed list of five today's-value addresses. Subscribe and Unsubscribe pass that list
 * to the communication manager, with TryUpdate as the callback. Otherwise those two methods do
 * nothing, and updates arrive only through outside calls to TryUpdate for history entry addresses.
 * TryUpdate routes each element by its address to one property, decoding the first four bytes of
 * its value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using RHSensorHistory = Valroza.CT3.UI.Application.Model.Addresses.Domain.RHSensor.History;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Data item for environment humidity sensors
    /// </summary>
    public class HistoryEnvironmentHumidityHouseDataItem : HistoryEnvironmentDataItemBase
    {
        #region Attributes

        /// <summary>
        /// Subscription addresses
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        #endregion Attributes

        /// <summary> Constructor
        /// </summary>
        /// <param name="baseAddress">Facp base address</param>
        /// <param name="todaysValues">Subscribe to today's values</param>
        public HistoryEnvironmentHumidityHouseDataItem(IDataElementAddress baseAddress, bool todaysValues = false) : 
            base(baseAddress, 4)
        {
            // The flag is set before the list below because Subscribe, Unsubscribe and TryUpdate
            // all branch on it.
            TodaysValues = todaysValues;
            if (TodaysValues)
            {
                // The list is created only in today's-values mode and stays null otherwise; every
                // use of it is guarded by the same flag.
                _subscriptionAddresses = new List<IDataElementAddress>(5)
                {
                    RHSensorHistory.TodaysValues.Age,
                    RHSensorHistory.TodaysValues.MaxRH,
                    RHSensorHistory.TodaysValues.MaxTime,
                    RHSensorHistory.TodaysValues.MinRH,
                    RHSensorHistory.TodaysValues.MinTime
                };
            }
        }

        #region Methods

        /// <summary>
        /// Data element change callback, may not be relevant
        /// </summary>
        /// <param name="dataElement">Data element</param>
        /// <param name="first">This is the first element in the sequence</param>
        /// <param name="last">This is the last element in the sequence</param>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            var address = dataElement.Address;
            // Today's-value addresses are tested first. An element that fails
            // CheckHouseAddressing, or any element when the flag is off, falls through to the
            // history entry test below.
            if (TodaysValues && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(address, RHSensorHistory.TodaysValues.Age))
                {
                    // Age is read as a signed 32-bit integer, while the other fields are unsigned.
                    // BitConverter uses the machine's byte order and throws if Value holds fewer
                    // than four bytes.
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, RHSensorHistory.TodaysValues.MinRH))
                {
                    // Humidity values are stored exactly as read, with no scaling or unit
                    // conversion here.
                    MinHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, RHSensorHistory.TodaysValues.MaxRH))
                {
                    MaxHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, RHSensorHistory.TodaysValues.MinTime))
                {
                    var time = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Only the two clock types listed set MinTime; any other clock type leaves the
                    // previous text in place.
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address, RHSensorHistory.TodaysValues.MaxTime))
                {
                    // The time is decoded the same way as MinTime, and today's values are never
                    // scaled.
                    var time = BitConverter.ToUInt32(dataElement.Value, 0);
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, BaseAddress, 0, BaseAddressLength))
            {
                // The outer test matched the base address over its first BaseAddressLength
                // elements. Each entry field is then told apart by the single address element that
                // follows that prefix.
                if (DataElementAddress.AreEqual(address,  RHSensorHistory.HistoryEntry.Age, BaseAddressLength, 1))
                {
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address,  RHSensorHistory.HistoryEntry.MinRH, BaseAddressLength, 1))
                {
                    MinHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address,  RHSensorHistory.HistoryEntry.MaxRH, BaseAddressLength, 1))
                {
                    MaxHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address,  RHSensorHistory.HistoryEntry.MinTime, BaseAddressLength, 1))
                {
                    var time = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Entry times are multiplied by 60 when IsCT2 is true, so a raw value of 5
                    // becomes 300 before formatting. This keeps them on the same footing as the
                    // unscaled today's values.
                    if (IsCT2)
                    {
                        time *= 60;
                    }
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address,  RHSensorHistory.HistoryEntry.MaxTime, BaseAddressLength, 1))
                {
                    var time = BitConverter.ToUInt32(dataElement.Value, 0);
                    // The time is scaled by 60 under IsCT2, exactly as for MinTime, before the
                    // same clock-type formatting.
                    if (IsCT2)
                    {
                        time *= 60;
                    }
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
            }


        }

        /// <summary>
        /// Subscribe
        /// </summary>
        public override async Task Subscribe()
        {
            if (TodaysValues)
            {
                // TryUpdate is registered as the callback, so subscribed changes flow into the
                // same address routing used for history entries.
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        /// <summary>
        /// Unsubscribe
        /// </summary>
        public override async Task Unsubscribe()
        {
            if (TodaysValues)
            {
                // The same list instance and callback that Subscribe registered are passed here.
                // With the flag off, nothing was subscribed, so nothing is removed.
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        #endregion Methods
    }
}
