/*
 * Keeps one row of egg-room humidity history (day number, minimum and maximum humidity, and the
 * time of each) filled in from incoming data elements. Values arrive through TryUpdate, either
 * from the today-values addresses when the item was built with todaysValues set, or from elements
 * whose address falls under the item's base address. Subscribe registers TryUpdate with the
 * communication manager for the five today-values addresses, and Unsubscribe removes that
 * registration; both do nothing for other items. Time values become display strings using the
 * clock type that is current when each element arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor;

namespace API.Mobile.CT3.Model.History
{
    using History = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History;

    public class HistoryEnvironmentEggRoomRhDataItem : HistoryEnvironmentDataItemBase
    {
        /// <summary>
        /// Built only when todaysValues is true and left null otherwise. Subscribe and Unsubscribe
        /// check TodaysValues before using it, so an item without today's values never reads the
        /// null list.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        public HistoryEnvironmentEggRoomRhDataItem(IDataElementAddress baseAddress, bool todaysValues = false) : base(baseAddress, 4)
        {
            // The property is set first because the check below and every later method read
            // TodaysValues, not the constructor argument.
            TodaysValues = todaysValues;
            if (TodaysValues)
            {
                _subscriptionAddresses = new List<IDataElementAddress>(5)
                {
                    History.TodaysValues.Age, History.TodaysValues.MaxRH, History.TodaysValues.MaxTime,
                    History.TodaysValues.MinRH, History.TodaysValues.MinTime,
                };
            }
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            var address = dataElement.Address;
            // Today-values items compare the element's full address. If TodaysValues is false or
            // CheckHouseAddressing rejects the element, control falls through to the base-address
            // test below, so a today-values item can still take a matching history entry.
            if (TodaysValues && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(address, History.TodaysValues.Age, false))
                {
                    // BitConverter reads the first four bytes of the value in the machine's byte
                    // order and throws if the value is shorter than four bytes. The same applies
                    // to every read in this method.
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);

                }
                else if (DataElementAddress.AreEqual(address, History.TodaysValues.MinRH, false))
                {
                    MinHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, History.TodaysValues.MaxRH, false))
                {
                    MaxHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, History.TodaysValues.MinTime, false))
                {
                    // Only Hour24 and Hour12 are handled here. Any other clock type leaves MinTime
                    // as it was, and the MaxTime branch below behaves the same way.
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MinTime =
                                UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0),
                                    UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime =
                                UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0),
                                    UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address, History.TodaysValues.MaxTime, false))
                {
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MaxTime =
                                UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0),
                                    UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime =
                                UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0),
                                    UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }

            }
            else if (DataElementAddress.AreEqual(address, BaseAddress, 0, BaseAddressLength, false))
            {
                if (DataElementAddress.AreEqual(address, History.HistoryEntry.Age, BaseAddressLength, 1, false))
                {
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);

                }
                else if (DataElementAddress.AreEqual(address, History.HistoryEntry.MinRH, BaseAddressLength, 1, false))
                {
                    MinHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, History.HistoryEntry.MaxRH, BaseAddressLength, 1, false))
                {
                    MaxHumidity = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, History.HistoryEntry.MinTime, BaseAddressLength, 1, false))
                {
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);
                    // When IsCT2 is set, the raw value is multiplied by 60 before formatting, so a
                    // stored 90 is passed on as 5400. Otherwise the value is formatted exactly as
                    // read, as in the today-values branch.
                    if (IsCT2) value *= 60;
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MinTime =
                                UnitConverter.ConvertTimeToUIString(
                                    value,
                                    UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime =
                                UnitConverter.ConvertTimeToUIString(
                                    value,
                                    UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(address, History.HistoryEntry.MaxTime, BaseAddressLength, 1, false))
                {
                    uint value2 = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Scaled the same way as the minimum time, so both times of a CT2 entry go
                    // through the same conversion.
                    if (IsCT2) value2 *= 60;
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(value2,
                                UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(value2,
                                UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
            }
        }

        public override async Task Subscribe()
        {
            if (TodaysValues)
            {
                // TryUpdate is the callback, so pushed elements go through the today-values branch
                // above. Unsubscribe passes the same list and method so that this registration can
                // be removed.
                await
                    App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        public override async Task Unsubscribe()
        {
            if (TodaysValues)
            {
                await
                    App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
            }
        }
    }
}
