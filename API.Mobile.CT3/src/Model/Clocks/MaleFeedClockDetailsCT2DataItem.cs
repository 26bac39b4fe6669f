/*
 * Keeps one event row of a male feed clock in the CT2 address layout, which is the only one of
 * these rows with a start time. Each incoming element is first matched against the row's base
 * address. A start-time element is converted and formatted here, and any other element goes to the
 * base class. InitializeDataElements ties the four element addresses to this row by copying two
 * index levels from the base address.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;

namespace API.Mobile.CT3.Model.Clocks
{
    public class MaleFeedClockDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        #region - Constructors -
        public MaleFeedClockDetailsCT2DataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {
        }
        #endregion

        #region + Methods +
        #region - Internal -
        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            // The flag is stored on every call, before the address check, so it reflects the
            // latest caller even when the element is ignored.
            _isCT2 = isCT2;

            var address = dataElement.Address;
            // The 0 and 4 span the same four levels given to the base constructor. An element that
            // differs from this row there is dropped without reaching the base class.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4))
            {

                if (DataElementAddress.AreEqual(address, TimeStartDataElement.Address, _baseAddressLength, 1))
                {
                    // This reads the first four bytes in machine byte order and throws if Value is
                    // shorter. The multiply turns a raw 90 into 5400 and wraps silently on
                    // overflow in the default unchecked context.
                    var time = BitConverter.ToUInt32(dataElement.Value, 0);
                    time *= 60;
                    _timeStart.SetValue(time);
                    // These are two independent checks, so if the clock type is neither Hour12 nor
                    // Hour24, TimeStartText keeps its previous text.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }
                    if (UnitConverter.CurrentClockType == ClockType.Hour24)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
                

            }
        }
        #endregion

        #region - Protected -
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeStartDataElement = new DataElement(CT2House.MaleFeedClock.Bendpoint.Event.TimeStart);
            TimeRunForDataElement = new DataElement(CT2House.MaleFeedClock.Bendpoint.Event.TimeRunFor);
            TimeOnAtDataElement = new DataElement(CT2House.MaleFeedClock.Bendpoint.Event.TimeOnAt);
            TimeOffAtDataElement = new DataElement(CT2House.MaleFeedClock.Bendpoint.Event.TimeOffAt);

            // Only levels 1 and 3 are copied from the row's base address, so level 2 keeps the
            // value from the CT2 address constant.
            TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
            TimeStartDataElement.Address[3].Index = baseAddress[3].Index;
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
        }
        #endregion
        #endregion
    }
}
