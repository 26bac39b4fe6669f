/*
 * Defines a water day-log entry whose time and value data elements combine the given base address
 * with the water-consumption day-log event Time and Value fields.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class ManagementWaterDayLogEntry : ManagementDayLogEntry
    {
		public ManagementWaterDayLogEntry(IDataElementAddress baseAddress)
			: base(baseAddress)
        {
            _TimeDataElement = new DataElement(new DataElementAddress(baseAddress, House.WaterConsumptionDaylog.Event.Time));
            _ValueDataElement = new DataElement(new DataElementAddress(baseAddress, House.WaterConsumptionDaylog.Event.Value));
        }
	}
}
