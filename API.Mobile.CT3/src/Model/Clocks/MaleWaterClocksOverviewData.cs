using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;


namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Male Water Clock Overview Data
    /// </summary>
    public class MaleWaterClocksOverviewData : ClocksOverviewDataBase
    {
        /// <summary>
        /// Default constructor.
        /// Renders overview data base with basic addresses.
        /// Also sets status, description, and assigned relay ranges.
        /// </summary>
        public MaleWaterClocksOverviewData() : base(new DataElementAddress(Addresses.House.MaleWaterClock.Root))
        {
            // The three start addresses come from the same MaleWaterClock block that the overview
            // items read, so the overview ranges and the items stay aligned.
            DescriptionStartAddress = Addresses.House.MaleWaterClock.Description;
            StatusStartAddress = Addresses.House.MaleWaterClock.Status;
            RelayAssignedStartAddress = Addresses.House.MaleWaterClock.Relay;

            // Description and Status end addresses get one index value, while Relay gets two, so
            // the relay range spans an extra index level.
            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.MaleWaterClock.Description, new ushort[] { 1 });
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.MaleWaterClock.Status, new ushort[] { 1 });
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.MaleWaterClock.Relay, new ushort[] { 1, 2 });
            // The clock count is read from the FactoryMaleWaterClock block, not from the
            // MaleWaterClock root the items live under.
            CounterAddress = new DataElementAddress(Addresses.House.FactoryMaleWaterClock.NumberOf);
            Title = "Male Water Clocks";
        }

        /// <summary>
        /// Creates <see cref="MaleWaterClockOverviewDataItem"/>.
        /// </summary>
        /// <param name="dataItemBaseAddress">Base Address that represents <see cref="MaleWaterClockOverviewDataItem"/> onscreen</param>
        /// <param name="isCT2">True is house file is CT2</param>
        /// <returns></returns>
        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new MaleWaterClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        /// <summary>
        /// Callback that is executed when a change is detected in the house file and subscription is active.
        /// </summary>
        /// <param name="dataElement">IDataElement which represents what has been changed in house file.</param>
        /// <param name="first">Is first DataElement being sent.</param>
        /// <param name="last">Is last DataElement being sent.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values, and elements that fail the house addressing check, never reach
            // the base callback. The Length test is safe because the null test short-circuits
            // first.
            if ((dataElement.Value != null) && (dataElement.Value.Length != 0) && CheckHouseAddressing(dataElement))
            {
                base.Callback(dataElement, first, last);
            }
        }
    }
}
