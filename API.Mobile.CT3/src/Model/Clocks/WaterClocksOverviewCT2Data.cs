/*
 * Feeds the CT2 water clock overview list. The constructor sets the description, status and relay
 * range addresses, the count address and the title. Subscribe subscribes only on CT2 panels, and
 * Callback screens incoming values before the base handles them. CreateDataItem yields
 * WaterClockOverviewCT2DataItem rows. The small carousel item class only holds an id, two tab
 * image names and a title resource text.
 */
using System;
using LanriLin.Communication.Facp;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Clocks
{
    class WaterClocksCarouselViewItem
    {
        public uint Id { get; set; }
        public string TabImage1 { get; set; }
        public string TabImage2 { get; set; }
        public string TabTitleResourceText { get; set; }
    }
    public class WaterClocksOverviewCT2Data : ClocksOverviewDataBase
    {
        #region Constructors

        public WaterClocksOverviewCT2Data()
            : base(new DataElementAddress(FACP.CT2House.WaterClock.Root))
        {
            DescriptionStartAddress = FACP.CT2House.WaterClock.Description;
            StatusStartAddress = FACP.CT2House.WaterClock.Status;
            RelayAssignedStartAddress = FACP.CT2House.WaterClock.Relay;

            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.CT2House.WaterClock.Description, 1);
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.CT2House.WaterClock.Status, 1);
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(FACP.CT2House.WaterClock.Relay, 1, 2);
            // As in the CT2 water clock details, the count is read from the
            // FactoryFemaleWaterClock entry of the House branch.
            CounterAddress = new DataElementAddress(FACP.House.FactoryFemaleWaterClock.NumberOf);
            Title = "Water Clocks";
        }

        public async override Task Subscribe()
        {
            // For any panel that is not CT2, ClockDataHasChanged is called and base.Subscribe is
            // skipped.
            if (!IsCT2)
            {
                this.ClockDataHasChanged();
                return;
            }

            await base.Subscribe().ConfigureAwait(false);
        }

        #endregion

        #region Protected Methods

        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new WaterClockOverviewCT2DataItem(dataItemBaseAddress, isCT2);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values, and elements failing CheckHouseAddressing, never reach the
            // base callback.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                base.Callback(dataElement, first, last);
            }
        }
        #endregion
    }
}
