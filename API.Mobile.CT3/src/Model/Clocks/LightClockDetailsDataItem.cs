/*
 * Turns incoming data elements for one light-clock bend-point event into stored values and UI
 * text. TryUpdate first checks that an element matches the base address (start 0, count 4). It
 * then compares level 4 against the four event addresses that InitializeDataElements builds, and
 * updates the matching field. Values are normalised on the way in: CT2 times are scaled by 60, and
 * non-CT2 dimmer values are divided by 10.
 */
using System;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Clocks
{
    public class LightClockDetailsDataItem : ClockDetailsDataItemBase
    {
        public LightClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            var address = dataElement.Address;
            // Kept in the field as well as passed in, so members outside this method can see which
            // encoding the latest update used.
            _isCT2 = isCT2;

            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4))
            {
                if (DataElementAddress.AreEqual(address, TimeStartDataElement.Address, 4, 1))
                {
                    // ToUInt32 reads the first four bytes in the machine's byte order and throws
                    // if Value holds fewer than four.
                    var value = BitConverter.ToUInt32(dataElement.Value,0);
                    
                    // For example, a CT2 value of 90 is stored as 5400.
                    if(isCT2)
                        value = value * 60; // conversion to seconds
                    
                    _timeStart.SetValue(value);

                    // If the clock type is neither Hour12 nor Hour24, the value is still stored
                    // but TimeStartText keeps its previous text.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    else if(UnitConverter.CurrentClockType == ClockType.Hour24)
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);

                }
                else if (DataElementAddress.AreEqual(address, RelayOnOffDataElement.Address, 4, 1))
                {
                    _relayOnOff.SetValue(BitConverter.ToBoolean(dataElement.Value,0));
                    RelayOnOffUI = _relayOnOff.GetValue();
                    // The notification is raised by name because RelayOnOffUI is assigned directly
                    // here.
                    OnPropertyChanged("RelayOnOffUI");
                }
                else if (DataElementAddress.AreEqual(address, TimeRiseSetDataElement.Address, 4, 1))
                {
                    var value = BitConverter.ToUInt32(dataElement.Value,0);

                    if (isCT2)
                        value = value * 60; // conversion to seconds

                    _timeRiseSet.SetValue(value);
                    // Unlike the start time, this text is always in 24-hour format, whatever the
                    // current clock type.
                    TimeRiseSetText = UnitConverter.ConvertTimeToUIString(_timeRiseSet.GetValue(), UnitConverter.TimeFormat.Clock24);
                }
                else if (DataElementAddress.AreEqual(address, DimPercentageDataElement.Address, 4, 1))
                {
                    var value = BitConverter.ToUInt32(dataElement.Value,0);

                    // Non-CT2 values arrive in tenths, and integer division truncates: 755 becomes
                    // 75.
                    if (!isCT2)
                        value = value / 10; // conversion to percentage

                    _dimmerPercentage.SetValue(value);
                    OnPropertyChanged("DimmerPercentage");
                }
            }
        }

        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeStartDataElement = new DataElement(LightClock.BendPoint.Event.TimeStart);
            // Only levels 1 and 3 come from the base address; every other level keeps the value
            // from the LightClock event constant.
            TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
            TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

            RelayOnOffDataElement = new DataElement(LightClock.BendPoint.Event.RelayOnOff);
            RelayOnOffDataElement.Address[1].Index = baseAddress[1].Index;
            RelayOnOffDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRiseSetDataElement = new DataElement(LightClock.BendPoint.Event.TimeRiseSet);
            TimeRiseSetDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRiseSetDataElement.Address[3].Index = baseAddress[3].Index;

            DimPercentageDataElement = new DataElement(LightClock.BendPoint.Event.DimmerPercentage);
            DimPercentageDataElement.Address[1].Index = baseAddress[1].Index;
            DimPercentageDataElement.Address[3].Index = baseAddress[3].Index;
        }
    }
}
