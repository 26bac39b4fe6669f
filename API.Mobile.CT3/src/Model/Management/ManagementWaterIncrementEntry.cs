/*
 * Binds one water consumption history entry to age, time and increment data elements located under
 * the given base address.
 */
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementWaterIncrementEntry : ManagementIncrementEntry
    {
        public ManagementWaterIncrementEntry(IDataElementAddress baseAddress) : base(baseAddress)
        {
            // Each element's address joins this entry's base address with a water history
            // sub-address.
            _AgeDataElement = new DataElement(new DataElementAddress(baseAddress, Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.History.HistoryEntry.Age), null);
            _TimeDataElement = new DataElement(new DataElementAddress(baseAddress, Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.History.HistoryEntry.Time), null);
            // The increment sub-address fills the generic value field.
            _ValueDataElement = new DataElement(new DataElementAddress(baseAddress, Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.History.HistoryEntry.Increment), null);
        }
    }
}
