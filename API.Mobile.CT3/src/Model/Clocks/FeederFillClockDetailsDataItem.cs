using System;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Event item for feeder-fill clocks: on-at, off-at and run-for, with no start time.
    /// </summary>
    public class FeederFillClockDetailsDataItem : ClockDetailsDataItemBase
    {
        #region Construction, Destruction, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeederFillClockDetailsDataItem"/> class.
        /// </summary>
        /// <param name="baseAddress">Base address where the CT3UI data address (with one defined element) is pointing to.</param>
        public FeederFillClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {
        }
        #endregion Construction, Destruction, ~

        // ---------------------------------------------------------------------------
        // Methods Proteced
        // ---------------------------------------------------------------------------
        #region Methods Proteced

        /// <summary>
        /// Initializes the data elements of this instance.
        /// </summary>
        /// <param name="baseAddress"></param>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            // Copying levels 1 and 3 from the base address binds each element to its clock and
            // event.
            this.TimeOnAtDataElement = new DataElement(House.FeederFillClock.Bendpoint.Event.TimeOnAt, null);

            this.TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            this.TimeOffAtDataElement = new DataElement(House.FeederFillClock.Bendpoint.Event.TimeOffAt, null);
            this.TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            this.TimeRunForDataElement = new DataElement(House.FeederFillClock.Bendpoint.Event.TimeRunFor, null);
            this.TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

        }
        #endregion Methods Proteced
    }
}
