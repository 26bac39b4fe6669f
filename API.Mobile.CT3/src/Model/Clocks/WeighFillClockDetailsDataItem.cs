/*
 * Builds the detail data elements for one weigh-fill clock: time on, time off and run duration.
 * The base constructor calls InitializeDataElements with the clock's base address, and each
 * element is then aimed at that clock.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Clocks
{
	public class WeighFillClockDetailsDataItem : ClockDetailsDataItemBase
	{
		public WeighFillClockDetailsDataItem(IDataElementAddress baseAddress) : base(baseAddress, 4)
		{
		}

		protected override void InitializeDataElements(IDataElementAddress baseAddress)
		{
			TimeOnAtDataElement = new DataElement(WeighFillClock.Bendpoint.Event.TimeOnAt);
			// Each element starts from a fixed template address, and only positions 1 and 3 are
			// overwritten with the clock's indices. Positions 0 and 2 keep their template values.
			TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

			TimeOffAtDataElement = new DataElement(WeighFillClock.Bendpoint.Event.TimeOffAt);
			TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
			
			TimeRunForDataElement = new DataElement(WeighFillClock.Bendpoint.Event.TimeRunFor);
			TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
			TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
		}
	}
}
