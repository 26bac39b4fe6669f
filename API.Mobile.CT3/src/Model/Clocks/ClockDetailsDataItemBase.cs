/*
 * Holds the detail values of one clock and turns raw data elements into typed values and display
 * strings. A subclass supplies the element addresses through InitializeDataElements, which the
 * constructor calls before wrapping each element in a DataUInt or DataBool. TryUpdate then takes
 * each incoming element, matches its address against those elements, stores the decoded value and
 * sets the matching text property, whose setter raises PropertyChanged for bound views. The CT2
 * flag passed to TryUpdate changes scaling and formatting, and is kept in _isCT2 for subclasses.
 */
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.Clocks
{
	public abstract class ClockDetailsDataItemBase : INotifyPropertyChanged
	{
		protected int _baseAddressLength;
		/// <summary>
		/// Set from the isCT2 argument on every TryUpdate call, and false until the first call.
		/// </summary>
		protected bool _isCT2;

		protected DataUInt _timeStart;
		protected DataBool _relayOnOff;
		protected DataUInt _timeRiseSet;
		protected DataUInt _dimmerPercentage;

		/// <summary>
		/// Plain flags with no change notification, read and written through AnOutAssigned and
		/// RelayAssigned.
		/// </summary>
		protected bool _anOutAssigned;
		protected bool _relayAssigned;

		#region May be extracted to DataItem

		private DataUInt _timeOnAt;
		private DataUInt _timeOffAt;
		private DataUInt _timeRunFor;
		private DataUInt _timeRunForTotal;
		private string _timeOnAtText;
		private string _timeOffAtText;
		private string _timeRunForText;
		private string _timeRunForTotalText;
		private string _timeRiseSetText;
		private string _timeStartText;
		private bool _itemEnabled;
		private bool _runtimeIsVisible;
		private bool _startIsVisible;
		private bool _onAtIsVisible;
		private bool _offAtIsVisible;

		#endregion

		public ClockDetailsDataItemBase(IDataElementAddress baseAddress, int baseAddressLength)
		{
			BaseAddress = baseAddress;
			_baseAddressLength = baseAddressLength;

			// This runs before the derived constructor body, so the override must fill the
			// DataElement properties from baseAddress alone. The wrappers built below capture
			// whatever those properties hold at this point.
			InitializeDataElements(baseAddress);

			// Can initialize the (dummy) IDataElement with default values using null sources
			_relayOnOff = new DataBool(false, RelayOnOffDataElement);
			_dimmerPercentage = new DataUInt(0, DimPercentageDataElement, UnitType.Percentage);
			_timeOnAt = new DataUInt(0, TimeOnAtDataElement, UnitType.TimeCT2Compat);
			_timeOffAt = new DataUInt(0, TimeOffAtDataElement, UnitType.TimeCT2Compat);
			_timeRunFor = new DataUInt(0, TimeRunForDataElement, UnitType.Unitless);
			_timeStart = new DataUInt(0, TimeStartDataElement, UnitType.TimeCT2Compat);
			_timeRiseSet = new DataUInt(0, TimeRiseSetDataElement, UnitType.TimeCT2Compat);
			_timeRunForTotal = new DataUInt(0, TimeRunForTotalDataElement, UnitType.TimeCT2Compat);
		}

		protected abstract void InitializeDataElements(IDataElementAddress baseAddress);

		#region Model-specific properties

		public IDataElementAddress BaseAddress { get; set; }

		public int Index { get; set; }

		public DataUInt TimeOnAt
		{
			get { return _timeOnAt; }
		}

		public string TimeOnAtText
		{
			get { return _timeOnAtText; }
			set
			{
				if (value == _timeOnAtText) return;
				_timeOnAtText = value;
				OnPropertyChanged();
			}
		}

		public IDataElement TimeOnAtDataElement { get; set; }

		public DataUInt TimeOffAt
		{
			get { return _timeOffAt; }
		}

		public string TimeOffAtText
		{
			get { return _timeOffAtText; }
			set
			{
				if (value == _timeOffAtText) return;
				_timeOffAtText = value;
				OnPropertyChanged();
			}
		}

		public IDataElement TimeOffAtDataElement { get; set; }

		/// <summary>
		/// Unlike the text setters, the four visibility setters raise PropertyChanged on every
		/// assignment, even when the value is unchanged.
		/// </summary>
		public bool RuntimeIsVisible
		{
			get { return _runtimeIsVisible; }
			set
			{
				if (value != _runtimeIsVisible)
				{
					_runtimeIsVisible = value;
				}
				OnPropertyChanged();
			}
		}

		public bool OnAtIsVisible
		{
			get { return _onAtIsVisible; }
			set
			{
				if (value != _onAtIsVisible)
				{
					_onAtIsVisible = value;
				}
				OnPropertyChanged();
			}
		}

		public bool StartIsVisible
		{
			get { return _startIsVisible; }
			set
			{
				if (value != _startIsVisible)
				{
					_startIsVisible = value;
				}
				OnPropertyChanged();
			}
		}

		public bool OffAtIsVisible
		{
			get { return _offAtIsVisible; }
			set
			{
				if (value != _offAtIsVisible)
				{
					_offAtIsVisible = value;
				}
				OnPropertyChanged();
			}
		}


		public DataUInt TimeRunFor
		{
			get { return _timeRunFor; }
		}

		public string TimeRunForText
		{
			get { return _timeRunForText; }
			set
			{
				if (value == _timeRunForText) return;
				_timeRunForText = value;
				OnPropertyChanged();
			}
		}

		public IDataElement TimeRunForDataElement { get; set; }

		public DataUInt TimeRunForTotal
		{
			get { return _timeRunForTotal; }
		}

		public string TimeRunForTotalText
		{
			get { return _timeRunForTotalText; }
			set
			{
				if (value == _timeRunForTotalText) return;
				_timeRunForTotalText = value;
				OnPropertyChanged();
			}
		}

		public DataUInt TimeStart
		{
			get { return _timeStart; }
		}

		// Visual Only!
		public string TimeStartText
		{
			get { return _timeStartText; }
			// Only subclasses can set this, and the base TryUpdate never fills TimeStartText or
			// TimeRiseSetText.
			protected set
			{
				if (value == _timeStartText) return;
				_timeStartText = value;
				OnPropertyChanged();
			}
		}

		public DataBool RelayOnOff
		{
			get { return _relayOnOff; }
		}

		/// <summary>
		/// Plain auto property with no notification and no link to the RelayOnOff wrapper.
		/// </summary>
		public bool RelayOnOffUI { get; set; }

		public DataUInt TimeRiseSet
		{
			get { return _timeRiseSet; }
		}

		// Visual Only!
		public string TimeRiseSetText
		{
			get { return _timeRiseSetText; }
			protected set
			{
				if (value == _timeRiseSetText) return;
				_timeRiseSetText = value;
				OnPropertyChanged();
			}
		}

		public DataUInt DimmerPercentage
		{
			get { return _dimmerPercentage; }
		}

		public bool AnOutAssigned
		{
			get { return _anOutAssigned; }
			set { _anOutAssigned = value; }
		}

		public bool RelayAssigned
		{
			get { return _relayAssigned; }
			set { _relayAssigned = value; }
		}

		public bool ItemEnabled
		{
			get { return _itemEnabled; }
			set
			{
				if (value == _itemEnabled) return;
				_itemEnabled = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Data Elements

		public IDataElement TimeRunForTotalDataElement { get; set; }

		#endregion

		#region Specific Data Elements

		protected IDataElement TimeStartDataElement { get; set; }

		protected IDataElement RelayOnOffDataElement { get; set; }

		protected IDataElement TimeRiseSetDataElement { get; set; }

		protected IDataElement DimPercentageDataElement { get; set; }
		#endregion


		public virtual void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
		{
			// Recorded before any matching, so subclasses overriding this method can read the flag
			// after calling the base.
			_isCT2 = isCT2;
			IDataElementAddress address = dataElement.Address;

			// Only the first four address levels are compared to BaseAddress. Each branch below
			// compares one level at offset _baseAddressLength with a specific element's address
			// and returns on the first match, so one element updates at most one field.
			if (DataElementAddress.AreEqual(address, BaseAddress, 0, 4))
			{
				// ONAT
				if (DataElementAddress.AreEqual(address, TimeOnAtDataElement.Address, _baseAddressLength, 1))
				{
					// Decodes the first four bytes as an unsigned 32-bit value in platform byte
					// order. CT2 values are multiplied by 60, so a raw 90 is stored as 5400.
					uint dataValue = BitConverter.ToUInt32(dataElement.Value, 0);
					if (isCT2)
						dataValue = dataValue * 60;

					_timeOnAt.SetValue(dataValue);
					// The 12- or 24-hour format follows the global CurrentClockType when the
					// element arrives, so changing that setting later does not reformat this text
					// until the element is received again.
					if (UnitConverter.CurrentClockType == ClockType.Hour12)
						TimeOnAtText =
							UnitConverter.ConvertTimeToUIString(_timeOnAt.GetValue(),
								UnitConverter.TimeFormat.Clock12);
					else
						TimeOnAtText =
							UnitConverter.ConvertTimeToUIString(_timeOnAt.GetValue(),
								UnitConverter.TimeFormat.Clock24);
					return;
				}

				// OFFAT
				if (DataElementAddress.AreEqual(address, TimeOffAtDataElement.Address, _baseAddressLength, 1))
				{
					uint dataValue = BitConverter.ToUInt32(dataElement.Value, 0);
					if (isCT2)
						dataValue = dataValue * 60;

					// Both paths store the same scaled value and differ only in format: CT2 uses
					// the clock formats without seconds, while other devices use the formats with
					// seconds.
					if (isCT2)
					{
						_timeOffAt.SetValue(dataValue);
						TimeOffAtText =
							UnitConverter.ConvertTimeToUIString(_timeOffAt.GetValue(),
								UnitConverter.CurrentClockType == ClockType.Hour12
									? UnitConverter.TimeFormat.Clock12
									: UnitConverter.TimeFormat.Clock24);
					}
					else
					{
						_timeOffAt.SetValue(dataValue);
						TimeOffAtText =
							UnitConverter.ConvertTimeToUIString(_timeOffAt.GetValue(),
								UnitConverter.CurrentClockType == ClockType.Hour12
									? UnitConverter.TimeFormat.Clock12WithSeconds
									: UnitConverter.TimeFormat.Clock24WithSeconds);
					}
					return;
				}

				// Run For
				if (DataElementAddress.AreEqual(address, TimeRunForDataElement.Address, _baseAddressLength, 1))
				{
					// Stored unscaled, unlike the on and off times.
					_timeRunFor.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
					// A CT2 zero shows the dashed placeholder instead of a formatted zero
					// duration, while other devices format zero normally.
					if (isCT2 && _timeRunFor == 0)
					{
						TimeRunForText = "--:--:--";
					}
					else
					{
						TimeRunForText =
							UnitConverter.ConvertTimeToUIString(_timeRunFor.GetValue(),
								UnitConverter.TimeFormat.HoursMinutesSeconds);
					}
					return;
				}

				// Total Run For
				if (TimeRunForTotalDataElement != null &&
					DataElementAddress.AreEqual(address, TimeRunForTotalDataElement.Address, _baseAddressLength, 1))
				{
					_timeRunForTotal.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
					TimeRunForTotalText =
						UnitConverter.ConvertTimeToUIString(_timeRunForTotal.GetValue(),
							UnitConverter.TimeFormat.HoursMinutesSeconds);
					return;
				}
			}
		}

		#region Event Handling


		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// This is public, so code outside the class can raise change events for any name.
		/// CallerMemberName fills in the calling property's name when none is given.
		/// </summary>
		[NotifyPropertyChangedInvocator]
		public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
