using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Curves
{
	/// <summary>
	/// One timed event on a run-for-clock bend point: on at, off at and run for. Unlike a PDS
	/// flushing event it has no run-for total and drives no output set. The editors write the
	/// times back through their DataUInt values.
	/// </summary>
	public class CurvesRunForClockBendPointEventEntry : INotifyPropertyChanged
	{
		private const int _BaseAddressLength = 4;

		private readonly ushort _index;

		private readonly IDataElement _timeOnAtDataElement;
		private readonly IDataElement _timeOffAtDataElement;
		private readonly IDataElement _timeRunForDataElement;

		private readonly DataUInt _timeOnAt;
		private readonly DataUInt _timeOffAt;
		private readonly DataUInt _timeRunFor;

		private uint _bpNumber = 99;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <param name="baseAddress">The event's root (bend point, 149) with the event index in part 3.</param>
		public CurvesRunForClockBendPointEventEntry(IDataElementAddress baseAddress)
		{
			_index = baseAddress[3].Index;

			_timeOnAtDataElement = new DataElement(new DataElementAddress(baseAddress, 249, 0), null);
			_timeOffAtDataElement = new DataElement(new DataElementAddress(baseAddress, 248, 0), null);
			_timeRunForDataElement = new DataElement(new DataElementAddress(baseAddress, 251, 0), null);

			_timeOnAt = new DataUInt(0, _timeOnAtDataElement, UnitType.Unitless);
			_timeOffAt = new DataUInt(0, _timeOffAtDataElement, UnitType.Unitless);
			_timeRunFor = new DataUInt(0, _timeRunForDataElement, UnitType.Unitless);
		}

		public String TimeOnAtText { get; private set; }
		public String TimeOffAtText { get; private set; }
		public String TimeRunForText { get; private set; }

		public uint Index => _index;

		/// <summary>
		/// The event's position in time order, from 1; set by the curve after sorting.
		/// </summary>
		public uint BPNumber
		{
			get => _bpNumber;
			set
			{
				if (_bpNumber != value)
				{
					_bpNumber = value;
					OnPropertyChanged(nameof(BPNumber));
				}
			}
		}

		public DataUInt TimeOnAt => _timeOnAt;

		public DataUInt TimeOffAt => _timeOffAt;

		public DataUInt TimeRunFor => _timeRunFor;

		/// <summary>
		/// Takes the value when its address is one of this event's three; the on time is shown
		/// without seconds, the off time with them, the run-for time as a duration.
		/// </summary>
		public bool TryUpdate(IDataElement value)
		{
			IDataElementAddress address = value.Address;
			if (DataElementAddress.AreEqual(address, _timeOnAtDataElement.Address, false))
			{
				_timeOnAt.SetValue(BitConverter.ToUInt32(value.Value, 0));
				TimeOnAtText = UnitConverter.ConvertTimeToUIString(_timeOnAt.GetValue(),
					UnitConverter.CurrentClockType == ClockType.Hour12 ? UnitConverter.TimeFormat.Clock12 : UnitConverter.TimeFormat.Clock24);
				OnPropertyChanged(nameof(TimeOnAtText));
			}
			else if (DataElementAddress.AreEqual(address, _timeOffAtDataElement.Address, false))
			{
				_timeOffAt.SetValue(BitConverter.ToUInt32(value.Value, 0));
				TimeOffAtText = UnitConverter.ConvertTimeToUIString(_timeOffAt.GetValue(),
					UnitConverter.CurrentClockType == ClockType.Hour12 ? UnitConverter.TimeFormat.Clock12WithSeconds : UnitConverter.TimeFormat.Clock24WithSeconds);
				OnPropertyChanged(nameof(TimeOffAtText));
			}
			else if (DataElementAddress.AreEqual(address, _timeRunForDataElement.Address, false))
			{
				_timeRunFor.SetValue(BitConverter.ToUInt32(value.Value, 0));
				TimeRunForText = UnitConverter.ConvertTimeToUIString(_timeRunFor.GetValue(), UnitConverter.TimeFormat.HoursMinutesSeconds);
				OnPropertyChanged(nameof(TimeRunForText));
			}
			else
			{
				return false;
			}
			return true;
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
