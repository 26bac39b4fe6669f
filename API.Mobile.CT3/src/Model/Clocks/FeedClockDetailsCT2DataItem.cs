/*
 * Holds one feed clock event read from a CT2 controller and binds its time-on, time-off,
 * time-start and run-for data elements to the indices of a base address. InitializeDataElements
 * builds the four elements from the CT2House address set. TryUpdate then turns the time start from
 * minutes into seconds and formats it as 12- or 24-hour text. Every other element that matches the
 * base address goes to the base class.
 */
using System;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
    public class FeedClockDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        #region Construction, Destruction, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedClockDetailsCT2DataItem"/> class.
        /// </summary>
        /// <param name="baseAddress">Base address where the CT3UI data address (with one defined element) is pointing to.</param>
        public FeedClockDetailsCT2DataItem(IDataElementAddress baseAddress)
            : base(baseAddress,  4)
        {
        }
        #endregion Construction, Destruction, ~

        // ---------------------------------------------------------------------------
        // Methods Public
        // ---------------------------------------------------------------------------
        #region Methods Public

        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            // The flag is stored before the address check, so it follows the latest call even when
            // the element is then ignored.
            _isCT2 = isCT2;
            IDataElementAddress address = dataElement.Address;

            // Elements that differ from BaseAddress in the compared span (arguments 0 and 4) are
            // dropped here and never reach the base class.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4, false))
            {
                #region Event parameters
                // Only the time start gets special handling; all other matching elements fall
                // through to the base update.
                if (DataElementAddress.AreEqual(address, TimeStartDataElement.Address, _baseAddressLength, 1, false))
                {
                    // Time start is sent in minutes, convert to seconds
                    UInt32 seconds = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Example: 90 minutes become 5400 seconds. BitConverter.ToUInt32 needs at
                    // least four bytes in Value.
                    seconds *= (UInt32)60;
                    _timeStart.SetValue(seconds);
                    // The text follows the global clock type at the moment of the update, so
                    // changing that setting later needs a new update before the text is
                    // reformatted.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }
                    else
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
                #endregion Event parameters
            }
        }

        #endregion Methods Public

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
            this.TimeOnAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedClock.Bendpoint.Event.TimeOnAt, null);

            // Copies positions 1 and 3 from the base address, so each element uses the same
            // indices as this item while its other positions keep their static values.
            this.TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            this.TimeOffAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedClock.Bendpoint.Event.TimeOffAt, null);
            this.TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            // Unlike FeedClockDetailsDataItem, this item also binds TimeStart, which TryUpdate
            // converts.
            this.TimeStartDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedClock.Bendpoint.Event.TimeStart, null);
            this.TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

            this.TimeRunForDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedClock.Bendpoint.Event.TimeRunFor, null);
            this.TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            this.TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

        }
        #endregion Methods Proteced
    }
}
