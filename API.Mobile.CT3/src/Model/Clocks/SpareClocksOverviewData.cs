/*
 * Supplies the spare clock overview list. The constructor fixes the start and end addresses for
 * description, status and relay, the clock count address and the title. CreateDataItem hands the
 * base one SpareClockOverviewDataItem per row, and Callback screens incoming elements before the
 * base sees them.
 */
using LanriLin.Communication.Facp;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    public class SpareClocksOverviewData : ClocksOverviewDataBase
    {
        #region Constructors

        public SpareClocksOverviewData()
            : base(new DataElementAddress(FACP.House.SpareClock.Root))
        {
            DescriptionStartAddress = FACP.House.SpareClock.Description;
            StatusStartAddress = FACP.House.SpareClock.Status;
            RelayAssignedStartAddress = FACP.House.SpareClock.Relay;

            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.House.SpareClock.Description, 1);
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.House.SpareClock.Status, 1);
            // Description and status end addresses get level 1 only, while the relay end address
            // also gets the extra argument 2.
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.House.SpareClock.Relay, 1, 2);

            CounterAddress = new DataElementAddress(FACP.House.FactorySpareClock.NumberOf);

            Title = "Spare Clocks";
        }

        #endregion

        #region Protected Methods

        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new SpareClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or zero-length values, and elements that fail CheckHouseAddressing, are dropped
            // without any notice.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                base.Callback(dataElement, first, last);
            }
        }

        #endregion
    }
}
