/*
 * Decodes a day number, a minimum and a maximum temperature, and the times of both, from incoming
 * data elements into the base item's properties, for one sensor chosen by index. The constructor
 * fixes one of two modes. With todaysValues set, it builds five addresses, keeps them in a
 * subscription list and receives updates through Subscribe. Otherwise it builds five DataElement
 * objects, whose addresses are matched against elements that callers pass to TryUpdate.
 * SensorIndex writes one index into the base address and all five field addresses, so set it
 * before subscribing or matching.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentAuxSensorDataItem : HistoryEnvironmentDataItemBase
    {
        /// <summary>
        /// Holds the same five address objects as the today fields below. It is filled only in
        /// today mode, by SetDataElementIndexes, and is null in the other mode.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Today-mode addresses; all of them are null when todaysValues is false.
        /// </summary>
        private readonly DataElementAddress _todayDayNumberDataElementAddress;
        private readonly DataElementAddress _todayMinTempDataElementAddress;
        private readonly DataElementAddress _todayMinTimeDataElementAddress;
        private readonly DataElementAddress _todayMaxTempDataElementAddress;
        private readonly DataElementAddress _todayMaxTimeDataElementAddress;

        /// <summary>
        /// Non-today-mode elements, used only for their Address and null in today mode. Their own
        /// values start null and are never read; decoded values come from the incoming element.
        /// </summary>
        private readonly IDataElement _dayNumberDataElement;
        private readonly IDataElement _minTempDataElement;
        private readonly IDataElement _minTimeDataElement;
        private readonly IDataElement _maxTempDataElement;
        private readonly IDataElement _maxTimeDataElement;

        /// <summary>
        /// The mode is fixed for the object's lifetime, because only one of the two field sets is
        /// ever created.
        /// </summary>
        public HistoryEnvironmentAuxSensorDataItem(IDataElementAddress baseAddress, bool todaysValues = false)
            : base(baseAddress, 3)
        {
            // Must be assigned first, because SetDataElementIndexes below branches on
            // TodaysValues.
            TodaysValues = todaysValues;

            if (TodaysValues)
            {
                _todayDayNumberDataElementAddress = new DataElementAddress(BaseAddress, 458, 0);
                _todayMinTempDataElementAddress = new DataElementAddress(BaseAddress, 166, 0);
                _todayMinTimeDataElementAddress = new DataElementAddress(BaseAddress, 364, 0);
                _todayMaxTempDataElementAddress = new DataElementAddress(BaseAddress, 165, 0);
                _todayMaxTimeDataElementAddress = new DataElementAddress(BaseAddress, 365, 0);

                // Capacity 5 matches the five addresses that SetDataElementIndexes adds.
                _subscriptionAddresses = new List<IDataElementAddress>(5);

                // Fills the subscription list with index 0. Without this call the list would stay
                // empty until SensorIndex is set, and Subscribe would pass no addresses.
                SetDataElementIndexes(0);
            }
            else
            {
                // Unlike today mode, no index is written here; the index changes only when
                // SensorIndex is assigned.
                _dayNumberDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0), null);
                _minTempDataElement = new DataElement(new DataElementAddress(BaseAddress, 166, 0), null);
                _minTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, 364, 0), null);
                _maxTempDataElement = new DataElement(new DataElementAddress(BaseAddress, 165, 0), null);
                _maxTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, 365, 0), null);
            }
        }

        /// <summary>
        /// Write-only. Each assignment moves every address to the given sensor; for example,
        /// SensorIndex = 2 sets position 1 of the base address and of each field address to 2.
        /// </summary>
        public ushort SensorIndex { set => SetDataElementIndexes(value); }

        /// <summary>
        /// first and last are not read. In today mode an element is decoded only when
        /// CheckHouseAddressing accepts it and its address equals one of the five stored addresses;
        /// an element that matches none is ignored.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress elementAddress = dataElement.Address;

            // If CheckHouseAddressing rejects an element in today mode, the else-if below is
            // skipped as well, so nothing is updated.
            if (TodaysValues && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(elementAddress, _todayDayNumberDataElementAddress, false))
                {
                    // BitConverter reads the first four bytes in machine byte order and throws if
                    // Value holds fewer than four.
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _todayMinTempDataElementAddress, false))
                {
                    // The false argument is passed through as is to UnitConverter together with
                    // the raw signed value.
                    MinTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _todayMaxTempDataElementAddress, false))
                {
                    MaxTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _todayMinTimeDataElementAddress, false))
                {
                    // Only the 24-hour and 12-hour clock types are handled; for any other type
                    // MinTime keeps its previous value.
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
                else if (DataElementAddress.AreEqual(elementAddress, _todayMaxTimeDataElementAddress, false))
                {
                    switch (UnitConverter.CurrentClockType)
                    {
                        case ClockType.Hour24:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                            break;
                        case ClockType.Hour12:
                            MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                            break;
                    }
                }
            }
            else if (!TodaysValues)
            {
                // First checks that the element's address starts with the base address over its
                // first BaseAddressLength positions, then compares the full address with each
                // field element's address.
                if (DataElementAddress.AreEqual(elementAddress, BaseAddress, 0, BaseAddressLength, false))
                {
                    if (DataElementAddress.AreEqual(elementAddress, _dayNumberDataElement.Address, false))
                    {
                        DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(elementAddress, _minTempDataElement.Address, false))
                    {
                        MinTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    }
                    else if (DataElementAddress.AreEqual(elementAddress, _maxTempDataElement.Address, false))
                    {
                        MaxTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    }
                    else if (DataElementAddress.AreEqual(elementAddress, _minTimeDataElement.Address, false))
                    {
                        // Same formatting rule as in today mode: any clock type other than the two
                        // listed leaves MinTime unchanged.
                        switch (UnitConverter.CurrentClockType)
                        {
                            case ClockType.Hour24:
                                MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                                break;
                            case ClockType.Hour12:
                                MinTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                                break;
                        }
                    }
                    else if (DataElementAddress.AreEqual(elementAddress, _maxTimeDataElement.Address, false))
                    {
                        switch (UnitConverter.CurrentClockType)
                        {
                            case ClockType.Hour24:
                                MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock24);
                                break;
                            case ClockType.Hour12:
                                MaxTime = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.Clock12);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches against the field elements' addresses, which exist only when todaysValues was
        /// false. isCT3, first and last are not read; isCT2 only changes how the two time values
        /// are scaled.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT3, bool isCT2)
        {
            IDataElementAddress elementAddress = dataElement.Address;

            if (DataElementAddress.AreEqual(elementAddress, BaseAddress, 0, BaseAddressLength, false))
            {
                if (DataElementAddress.AreEqual(elementAddress, _dayNumberDataElement.Address, false))
                {
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _minTempDataElement.Address, false))
                {
                    MinTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _maxTempDataElement.Address, false))
                {
                    MaxTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                }
                else if (DataElementAddress.AreEqual(elementAddress, _minTimeDataElement.Address, false))
                {
                    // The time is read as unsigned, while the day number and temperatures are read
                    // as signed.
                    uint time = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (isCT2)
                    {
                        // With isCT2 the raw value is multiplied by 60 before formatting; for
                        // example, 90 becomes 5400. Otherwise the value is passed through
                        // unchanged.
                        time = time * 60;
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
                else if (DataElementAddress.AreEqual(elementAddress, _maxTimeDataElement.Address, false))
                {
                    uint time = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (isCT2)
                    {
                        time = time * 60;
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
        /// Only today mode subscribes; in the other mode this completes without registering
        /// anything.
        /// </summary>
        public async override Task Subscribe()
        {
            if (TodaysValues)
            {
                // Registers this object's TryUpdate as the callback for the five addresses
                // currently in the list.
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        public async override Task Unsubscribe()
        {
            if (TodaysValues)
            {
                // Uses the same list and callback as Subscribe. If SensorIndex changed in between,
                // the list holds the same address objects carrying the new index.
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        /// <summary>
        /// Writes the index into position 1 of each address. The address objects are changed in
        /// place, not replaced, so every holder of them sees the new index.
        /// </summary>
        private void SetDataElementIndexes(ushort index)
        {
            // BaseAddress is shared by both modes and is also the prefix used by the non-today
            // match in TryUpdate.
            BaseAddress[1].Index = index;

            if (TodaysValues)
            {
                _todayDayNumberDataElementAddress[1].Index = index;
                _todayMinTempDataElementAddress[1].Index = index;
                _todayMinTimeDataElementAddress[1].Index = index;
                _todayMaxTempDataElementAddress[1].Index = index;
                _todayMaxTimeDataElementAddress[1].Index = index;

                // Clearing first keeps the list at exactly five entries; without it, every
                // SensorIndex assignment would append five duplicates.
                _subscriptionAddresses.Clear();
                _subscriptionAddresses.Add(_todayDayNumberDataElementAddress);
                _subscriptionAddresses.Add(_todayMinTempDataElementAddress);
                _subscriptionAddresses.Add(_todayMinTimeDataElementAddress);
                _subscriptionAddresses.Add(_todayMaxTempDataElementAddress);
                _subscriptionAddresses.Add(_todayMaxTimeDataElementAddress);
            }
            else
            {
                // Changes the Address objects owned by the field elements, which the non-today
                // TryUpdate compares against.
                _dayNumberDataElement.Address[1].Index = index;
                _minTempDataElement.Address[1].Index = index;
                _minTimeDataElement.Address[1].Index = index;
                _maxTempDataElement.Address[1].Index = index;
                _maxTimeDataElement.Address[1].Index = index;
            }
        }
    }
}
