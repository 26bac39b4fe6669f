/*
 * Models a single CT2 water clock event. InitializeDataElements creates start, run, on and off
 * elements that share the item's indices at levels 2 and 3. TryUpdate parses the start time itself
 * and passes every other matching element to the base.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    public class WaterClockDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        public WaterClockDetailsCT2DataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {

        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            // _isCT2 is stored on every call, before the address check, even for elements that
            // belong to another item.
            _isCT2 = isCT2;
            var address = dataElement.Address;
            // Only elements whose first four levels match the base address are considered. The one
            // level after the base address then decides whether the element is the start time.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4))
            {
                if (DataElementAddress.AreEqual(address, TimeStartDataElement.Address, _baseAddressLength, 1))
                {
                    // The value needs at least four bytes. It is multiplied by 60 before being
                    // stored, so a raw 90 becomes 5400, and the text is built from the stored
                    // value.
                    var timeStart = BitConverter.ToUInt32(dataElement.Value, 0);
                    timeStart = timeStart * 60;
                    this._timeStart.SetValue(timeStart);


                    // TimeStartText is rewritten only for Hour12 or Hour24. For any other clock
                    // type it keeps its old text, although _timeStart is still updated.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(this._timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }
                    else if (UnitConverter.CurrentClockType == ClockType.Hour24)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(this._timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
            }
        }

        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeStartDataElement = new DataElement(FACP.CT2House.WaterClock.Bendpoint.Event.TimeStart);
            // Here levels 2 and 3 are copied from the base address; level 1 keeps the template's
            // value.
            TimeStartDataElement.Address[2].Index = baseAddress[2].Index;
            TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(FACP.CT2House.WaterClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[2].Index = baseAddress[2].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOnAtDataElement = new DataElement(FACP.CT2House.WaterClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[2].Index = baseAddress[2].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(FACP.CT2House.WaterClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[2].Index = baseAddress[2].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
        }
    }
}
