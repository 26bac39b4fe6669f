/*
 * Represents one CT2 feed-winch event. Its four data elements are built from the CT2House event
 * templates and take their slot indices from the item's base address. TryUpdate records the CT2
 * flag and ignores any element that fails the comparison with BaseAddress. For the start-time
 * element, it multiplies the raw value by 60, stores it and formats it as 12- or 24-hour text. All
 * other matching elements go to the base.
 */
using System;

using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    public class FeedWinchDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        #region Constructors

        /// <summary>
        /// Passes 4 to the base, as FeedWinchDetailsDataItem does.
        /// </summary>
        public FeedWinchDetailsCT2DataItem(IDataElementAddress baseAddress) :
            base(baseAddress, 4)
        {

        }

        #endregion

        #region Protected Methods

        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeStartDataElement = new DataElement(
                                     CT2House.FeedWinchClock.Bendpoint.Event.TimeStart);
            // Only address parts 1 and 3 are copied from the base address, and the other parts
            // keep the template values. Elements of two items therefore differ only in those two
            // parts; the same pattern repeats for each element below.
            TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
            TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(
                                     CT2House.FeedWinchClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOnAtDataElement = new DataElement(
                                     CT2House.FeedWinchClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(
                                     CT2House.FeedWinchClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
        }

        #endregion

        #region Public Methods

        public override void TryUpdate(IDataElement dataElement, 
                                        bool first, bool last, 
                                        bool isCT2)
        {
            // The flag is stored before any address check, so even an element this item ignores
            // updates it.
            _isCT2 = isCT2;
            IDataElementAddress address = dataElement.Address;

            const uint SECONDS_TO_MINUTES = 60;

            // Elements that fail this comparison with BaseAddress are dropped outright and are not
            // passed to the base.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4))
            {
                if (DataElementAddress.AreEqual(address,
                    TimeStartDataElement.Address, _baseAddressLength, 1))
                {
                    // The raw value is scaled before it is stored; for example, a raw 90 is stored
                    // as 5400 and that stored value is what gets formatted.
                    uint timeStart = BitConverter.ToUInt32(dataElement.Value, 0);
                    timeStart *= SECONDS_TO_MINUTES;
                    _timeStart.SetValue(timeStart);

                    // The clock type is read only when a start time arrives. Changing it does not
                    // alter TimeStartText until the next start-time element is received.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(
                            _timeStart.GetValue(), 
                            UnitConverter.TimeFormat.Clock12);
                    }
                    else
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(
                            _timeStart.GetValue(),
                            UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
            }
        }

        #endregion
    }
}
