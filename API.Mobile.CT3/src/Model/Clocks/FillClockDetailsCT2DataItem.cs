/*
 * One event row of a CT2 fill clock. InitializeDataElements creates the start, run-time, time-on
 * and time-off elements, copying only positions 1 and 3 from the base address. TryUpdate ignores
 * elements that do not match the row's base address, handles the start time itself and passes
 * everything else to the base.
 */
using System;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using BitConverter = System.BitConverter;

namespace API.Mobile.CT3.Model.Clocks
{
	public class FillClockDetailsCT2DataItem : ClockDetailsDataItemBase
	{
		public FillClockDetailsCT2DataItem(IDataElementAddress baseAddress) : base(baseAddress, 4)
		{
		}

		public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
		{
			// The flag is stored before the address check, so it updates even for elements this
			// row then ignores.
			_isCT2 = isCT2;
			var addr = dataElement.Address;

			// Elements that fail this comparison against BaseAddress belong to another row and are
			// ignored.
			if (!addr.AreEqual(BaseAddress, 0, 4, false))
				return;

			if (addr.AreEqual(TimeStartDataElement.Address, _baseAddressLength, 1, false))
			{
				uint value = BitConverter.ToUInt32(dataElement.Value, 0);
				// The raw value is multiplied by 60 before it is stored; for example, 90 becomes
				// 5400.
				value *= 60;
				_timeStart.SetValue(value);

				// TimeStartText is only set for the Hour12 and Hour24 clock types; any other type
				// leaves the text unchanged.
				if (UnitConverter.CurrentClockType == ClockType.Hour12)
					TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
				else if (UnitConverter.CurrentClockType == ClockType.Hour24)
					TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
				// Returning here means the base never handles the start-time element.
				return;
			}

			base.TryUpdate(dataElement, first, last, isCT2);
		}

		protected override void InitializeDataElements(IDataElementAddress baseAddress)
		{
			TimeStartDataElement = new DataElement(CT2House.FeederFillClock.Bendpoint.Event.TimeStart);
			// Position 2 is not copied, so it keeps the value from the template address.
			TimeStartDataElement.Address[1].Index = baseAddress[1].Index;
			TimeStartDataElement.Address[3].Index = baseAddress[3].Index;

			TimeRunForDataElement = new DataElement(CT2House.FeederFillClock.Bendpoint.Event.TimeRunFor);
			TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
			TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

			#region Subscription Addresses

			TimeOnAtDataElement = new DataElement(CT2House.FeederFillClock.Bendpoint.Event.TimeOnAt);
			TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

			TimeOffAtDataElement = new DataElement(CT2House.FeederFillClock.Bendpoint.Event.TimeOffAt);
			TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
			TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

			#endregion
		}
	}
}
