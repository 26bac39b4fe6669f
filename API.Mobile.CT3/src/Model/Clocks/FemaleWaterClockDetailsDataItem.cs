/*
 * Holds one event row of a female water clock. The constructor passes the row's base address and 4
 * to the base. InitializeDataElements creates the time-on, time-off and run-time elements from
 * their template addresses, then copies the base address's indices at positions 1, 2 and 3 into
 * each one, so all three elements share the row's position.
 */
using System;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
	public class FemaleWaterClockDetailsDataItem : ClockDetailsDataItemBase
	{
		public FemaleWaterClockDetailsDataItem(IDataElementAddress baseAddress) : base(baseAddress, 4)
		{
		}

		protected override void InitializeDataElements(IDataElementAddress baseAddress)
		{
			#region Time On
			TimeOnAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeOnAt);
			// In the details data, position 1 carries ClockIndex and position 2 carries
			// FeedDayIndex, so these copies tie the element to the same clock and feed day as the
			// subscribed ranges.
			TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOnAtDataElement.Address[2].Index = baseAddress[2].Index;
			TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;
			#endregion

			#region Time Off
			TimeOffAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeOffAt);
			TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOffAtDataElement.Address[2].Index = baseAddress[2].Index;
			TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
			#endregion

			#region Time Run For
			TimeRunForDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeRunFor);
			TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
			TimeRunForDataElement.Address[2].Index = baseAddress[2].Index;
			TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
			#endregion
		}
	}
}
