/*
 * Builds one spare clock event's three data elements: on time, off time and run time. Each element
 * starts from its template address and then takes levels 1 and 3 from the item's base address, so
 * all three refer to the same clock and event slot as the item.
 */
using LanriLin.Communication.Facp;
using System;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    public class SpareClockDetailsDataItem : ClockDetailsDataItemBase
    {
        public SpareClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {

        }

        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(FACP.House.SpareClock.Bendpoint.Event.TimeOnAt);
            // Only levels 1 and 3 are copied. Level 2 keeps the index the template address came
            // with.
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(FACP.House.SpareClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(FACP.House.SpareClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
        }
    }
}
