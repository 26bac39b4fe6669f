/*
 * Overview row for one light clock. The constructor points the base class at the description,
 * status and relay addresses. TryUpdate handles the current percentage and the analog-output flag
 * itself when the element matches the first two base levels.
 */
using LanriLin.Communication.Facp;
using System;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Clocks
{
    internal class LightClockOverviewDataItem : ClockOverviewDataItemBase
    {
        public LightClockOverviewDataItem(IDataElementAddress baseAddress, bool IsCT2) : base(baseAddress, 2, IsCT2)
        {
            DescriptionAddress = LightClock.Description;
            StatusAddress = LightClock.Status;
            RelayAssignedAddress = LightClock.Relay;
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            var address = dataElement.Address;

            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2))
            {
                if (DataElementAddress.AreEqual(address, LightClock.CurrentPrecentage, 2, 1))
                {
                    if (IsCT2)
                    {
                        CurrentPercentage = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else
                    {
                        // Non-CT2 panels send tenths, so 455 becomes 45 after truncating division.
                        CurrentPercentage = BitConverter.ToUInt32(dataElement.Value, 0) / 10;
                    }
                }
                else if (DataElementAddress.AreEqual(address, LightClock.AnOut, 2, 1))
                {
                    AnOutAssigned = BitConverter.ToBoolean(dataElement.Value, 0);
                }
            }
            // Every element reaches the base class, including ones already handled above and ones
            // outside this clock.
            base.TryUpdate(dataElement, first, last);
        }
    }
}
