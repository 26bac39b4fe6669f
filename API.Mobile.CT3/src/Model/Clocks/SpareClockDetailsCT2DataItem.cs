/*
 * Models one event of the CT2 spare clock. It adds handling of the start time, received in
 * minutes, on top of the base time fields. TryUpdate converts the start time to seconds and
 * formats its text by the current clock type; other fields of the event go to the base class, and
 * elements outside this event are ignored. InitializeDataElements builds the four time elements
 * from CT2 templates, copying address parts 1 and 3 from the base address.
 */
using System;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
    public class SpareClockDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        #region Fields

        #endregion

        #region Constructors

        public SpareClockDetailsCT2DataItem(IDataElementAddress baseAddress) : base(baseAddress, 4)
        {
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// Records isCT2 before matching, so the base class sees the latest value even for
        /// start-time elements handled here.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            _isCT2 = isCT2;

            var address = dataElement.Address;

            // An element that fails this four-part prefix check is ignored, and the base class
            // never sees it.
            if (DataElementAddress.AreEqual(address as IDataElementAddress, BaseAddress, 0, 4))
            {
                if (DataElementAddress.AreEqual(address as IDataElementAddress, TimeStartDataElement.Address, _baseAddressLength, 1))
                {
                    // The controller sends minutes; stored values are seconds, e.g. 90 becomes
                    // 5400.
                    _timeStart.SetValue(BitConverter.ToUInt32(dataElement.Value, 0) * 60);
                    
                    // When the clock type is neither Hour12 nor Hour24, TimeStartText keeps its
                    // previous value.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }

                    else if (UnitConverter.CurrentClockType == ClockType.Hour24)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    // On-at, off-at and run-for values of this event are handled by the base
                    // class.
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
            }
        }

        /// <summary>
        /// Each element starts from its CT2 template, and parts 1 and 3 are copied from baseAddress
        /// so it addresses this item's slot.
        /// </summary>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeOnAt, null);
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeOffAt, null);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeStartDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeStart, null);
            TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
            TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeRunFor, null);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
        }

        #endregion

        #region Events
        #endregion
    }
}
