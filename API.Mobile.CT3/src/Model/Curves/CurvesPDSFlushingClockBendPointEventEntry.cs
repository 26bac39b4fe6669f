/*
 * Represents one bend-point event of a flushing-clock curve as six device data elements, all
 * addressed from one shared base address, and turns their raw values into display text. Incoming
 * elements pass through TryUpdate, which filters them by the base address and then by each
 * element's address. A match decodes the first four bytes as a UInt32, stores the value, rebuilds
 * the text and raises PropertyChanged. The 64-bit outputs-enabled value is split across two
 * elements, and the OutputsEnabled setter writes both halves through App.CommunicationManager.
 * UpdateAddresses retargets every element to another curve and bend point.
 */
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using System.Text;

namespace API.Mobile.CT3.Model.Curves
{
	public class CurvesPDSFlushingClockBendPointEventEntry : INotifyPropertyChanged, IOutputSelectionDataItem
	{
		private const int _MaxHistoryTime = 3599940;
		/// <summary>
		/// Number of leading address positions, starting at position 0, that TryUpdate compares
		/// with BaseAddress before it checks the individual elements.
		/// </summary>
		private const int _BaseAddressLength = 4;

		private readonly ushort _index;

		private readonly IDataElement _timeOnAtDataElement;
		private readonly IDataElement _timeOffAtDataElement;
		private readonly IDataElement _timeRunForDataElement;
		private readonly IDataElement _timeRunForTotalDataElement;
		private readonly IDataElement _outputsEnabledLowDataElement;
		private readonly IDataElement _outputsEnabledHighDataElement;

		private DataUInt _timeOnAt;
		private DataUInt _timeOffAt;
		private DataUInt _timeRunFor;
		private uint _timeRunForTotal;
		private ulong _outputsEnabled;
		private ulong _outputsMask;

		/// <summary>
		/// Serves both as the filter in TryUpdate and as the primary sort key (position 2) in
		/// CompareTo.
		/// </summary>
		private IDataElementAddress BaseAddress;

		private uint _bpNumber = 99;

		public event PropertyChangedEventHandler PropertyChanged;

		public CurvesPDSFlushingClockBendPointEventEntry(IDataElementAddress baseAddress)
		{
			BaseAddress = baseAddress;

			// Index is taken from position 3 of the base address and never changes after
			// construction.
			_index = baseAddress[3].Index;

			_timeOnAtDataElement = new DataElement(new DataElementAddress(baseAddress, 249, 0), null);
			_timeOffAtDataElement = new DataElement(new DataElementAddress(baseAddress, 248, 0), null);
			_timeRunForDataElement = new DataElement(new DataElementAddress(baseAddress, 251, 0), null);
			_timeRunForTotalDataElement = new DataElement(new DataElementAddress(baseAddress, 598, 0), null);

			_outputsEnabledLowDataElement = new DataElement(new DataElementAddress(baseAddress, 597, 0), null);
			// The low and high halves share parameter 597 and differ only in position 4 (0 or 1);
			// TryUpdate reads that position to decide which half an update fills.
			_outputsEnabledLowDataElement.Address[4].Index = 0;
			_outputsEnabledHighDataElement = new DataElement(new DataElementAddress(baseAddress, 597, 0), null);
			_outputsEnabledHighDataElement.Address[4].Index = 1;

			// The three time values start at 0 and remain 0 until TryUpdate receives their
			// elements; TimeRunForTotal is kept as a plain uint instead.
			_timeOnAt = new DataUInt(0, _timeOnAtDataElement, UnitType.Unitless);
			_timeOffAt = new DataUInt(0, _timeOffAtDataElement, UnitType.Unitless);
			_timeRunFor = new DataUInt(0, _timeRunForDataElement, UnitType.Unitless);
		}

		/// <summary>
		/// Orders entries by position 2 of the base address, then by TimeOnAt, both ascending; for
		/// example, with equal position 2, a TimeOnAt of 100 against another entry's 200 gives -1.
		/// A null argument or another type gives 0.
		/// </summary>
		public int CompareTo(Object obj)
		{
			CurvesPDSFlushingClockBendPointEventEntry entry = obj as CurvesPDSFlushingClockBendPointEventEntry;
			Int32 retVal = 0;

			if (entry != null)
			{
				if (entry.BaseAddress[2].Index == BaseAddress[2].Index)
				{
					if (entry.TimeOnAt.GetValue() > TimeOnAt.GetValue())
					{
						retVal = -1;
					}
					else if (entry.TimeOnAt.GetValue() < TimeOnAt.GetValue())
					{
						retVal = 1;
					}
				}
				else if (entry.BaseAddress[2].Index > BaseAddress[2].Index)
				{
					retVal = -1;
				}
				else if (entry.BaseAddress[2].Index < BaseAddress[2].Index)
				{
					retVal = 1;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Elements whose first four address positions differ from BaseAddress are ignored, and
		/// only the first matching branch runs.
		/// </summary>
		public void TryUpdate(IDataElement value)
		{
			IDataElementAddress address = value.Address;
			if (DataElementAddress.AreEqual(address, BaseAddress, 0, _BaseAddressLength, false))
			{
				if (DataElementAddress.AreEqual(address, _timeOnAtDataElement.Address, false))
				{
					_timeOnAt.SetValue(BitConverter.ToUInt32(value.Value, 0));
					// Time-on is shown without seconds and time-off with seconds; either uses the
					// 12-hour form when CurrentClockType is Hour12.
					UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock24;
					if (UnitConverter.CurrentClockType == ClockType.Hour12)
					{
						format = UnitConverter.TimeFormat.Clock12;
					}
					TimeOnAtText = UnitConverter.ConvertTimeToUIString(_timeOnAt.GetValue(), format);
					OnPropertyChanged("TimeOnAtText");
				}
				else if (DataElementAddress.AreEqual(address, _timeOffAtDataElement.Address, 4, 1, false))
				{
					_timeOffAt.SetValue(BitConverter.ToUInt32(value.Value, 0));
					UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock24WithSeconds;
					if (UnitConverter.CurrentClockType == ClockType.Hour12)
					{
						format = UnitConverter.TimeFormat.Clock12WithSeconds;
					}
					TimeOffAtText = UnitConverter.ConvertTimeToUIString(_timeOffAt.GetValue(), format);
					OnPropertyChanged("TimeOffAtText");
				}
				else if (DataElementAddress.AreEqual(address, _timeRunForDataElement.Address, 4, 1, false))
				{
					_timeRunFor.SetValue(BitConverter.ToUInt32(value.Value, 0));
					TimeRunForText = UnitConverter.ConvertTimeToUIString(_timeRunFor.GetValue(), UnitConverter.TimeFormat.HoursMinutesSeconds);
					OnPropertyChanged("TimeRunForText");
				}
				else if (DataElementAddress.AreEqual(address, _timeRunForTotalDataElement.Address, 4, 1, false))
				{
					_timeRunForTotal = BitConverter.ToUInt32(value.Value, 0);
					TimeRunForTotalText = UnitConverter.ConvertTimeToUIString(_timeRunForTotal, UnitConverter.TimeFormat.HoursMinutesSeconds);
					OnPropertyChanged("TimeRunForTotalText");
				}
				else if (DataElementAddress.AreEqual(address, _outputsEnabledLowDataElement.Address, 4, 1, false)
					|| DataElementAddress.AreEqual(address, _outputsEnabledHighDataElement.Address, 4, 1, false))
				{
					// Position 4 of the incoming address picks which 32-bit half to replace.
					UInt16 parameterIndex = address[4].Index;
					// Example: with _outputsEnabled 0x0000000500000003 and a new low half of 8,
					// the result is 0x0000000500000008. Any other index leaves the value unchanged
					// but still rebuilds the text.
					if (parameterIndex == 0)
					{
						_outputsEnabled = (_outputsEnabled & 0xFFFFFFFF00000000) | BitConverter.ToUInt32(value.Value, 0);
					}
					else if (parameterIndex == 1)
					{
						_outputsEnabled = (_outputsEnabled & 0x00000000FFFFFFFF) | (((ulong)BitConverter.ToUInt32(value.Value, 0)) << 32);
					}

					SetOutputsEnabledText();
				}
			}
		}

		/// <summary>
		/// These are plain auto-properties, so assigning them directly raises no notification;
		/// TryUpdate raises PropertyChanged itself after each assignment.
		/// </summary>
		public String TimeOnAtText { get; set; }
		public String TimeOffAtText { get; set; }
		public String TimeRunForText { get; set; }
		public String TimeRunForTotalText { get; set; }
		public String OutputsEnabledText { get; set; }

		public uint Index
		{
			get
			{
				return _index;
			}
		}

		public uint BPNumber
		{
			get
			{
				return _bpNumber;
			}
			set
			{
				// The notification is raised only when the value actually changes.
				if (value != _bpNumber)
				{
					_bpNumber = value;
					OnPropertyChanged("BPNumber");
				}
			}
		}

		public DataUInt TimeOnAt
		{
			get
			{
				return _timeOnAt;
			}
		}

		public DataUInt TimeOffAt
		{
			get
			{
				return _timeOffAt;
			}
		}

		public DataUInt TimeRunFor
		{
			get
			{
				return _timeRunFor;
			}
		}

		public UInt32 TimeRunForTotal
		{
			get
			{
				return _timeRunForTotal;
			}
		}

		public UInt64 OutputsEnabled
		{
			get
			{
				return _outputsEnabled;
			}
			set
			{
				// The equality check means an unchanged value is not sent to the device again.
				if (_outputsEnabled != value)
				{
					_outputsEnabled = value;
					// The truncating cast keeps the low 32 bits, and the shift keeps the high 32;
					// 0x0000000100000002 is sent as 2 to index 0 and 1 to index 1.
					_outputsEnabledLowDataElement.Value = BitConverter.GetBytes((UInt32)_outputsEnabled);
					_outputsEnabledHighDataElement.Value = BitConverter.GetBytes((UInt32)(_outputsEnabled >> 32));

					App.CommunicationManager.SetDataElement(_outputsEnabledLowDataElement, null);
					App.CommunicationManager.SetDataElement(_outputsEnabledHighDataElement, null);

					SetOutputsEnabledText();
				}
			}
		}

		public UInt64 OutputsMask
		{
			get
			{
				return _outputsMask;
			}
			set
			{
				if (_outputsMask != value)
				{
					_outputsMask = value;

					SetOutputsEnabledText();
				}
			}
		}

		/// <summary>
		/// Writes the curve into position 1 and the bend point into position 2 of all six element
		/// addresses; the BaseAddress field and _index are not reassigned.
		/// </summary>
		public void UpdateAddresses(ushort curve, ushort bendpoint)
		{
			_timeOnAtDataElement.Address[1].Index = curve;
			_timeOffAtDataElement.Address[1].Index = curve;
			_timeRunForDataElement.Address[1].Index = curve;
			_timeRunForTotalDataElement.Address[1].Index = curve;
			_outputsEnabledLowDataElement.Address[1].Index = curve;
			_outputsEnabledHighDataElement.Address[1].Index = curve;

			_timeOnAtDataElement.Address[2].Index = bendpoint;
			_timeOffAtDataElement.Address[2].Index = bendpoint;
			_timeRunForDataElement.Address[2].Index = bendpoint;
			_timeRunForTotalDataElement.Address[2].Index = bendpoint;
			_outputsEnabledLowDataElement.Address[2].Index = bendpoint;
			_outputsEnabledHighDataElement.Address[2].Index = bendpoint;
		}

		protected virtual void OnPropertyChanged(String propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Counts the set bits of _outputsEnabled over all 64 positions and formats the result as
		/// "count of total", where the total comes from BitHelper.BitMaskToUInt16 applied to
		/// _outputsMask; for example, 0b1011 gives a count of 3.
		/// </summary>
		private void SetOutputsEnabledText()
		{
			StringBuilder sb = new StringBuilder();

			UInt64 outputsEnabled;
			UInt16 outputsEnabledCount = 0;
			sb.Length = 0;
			for (UInt16 index = 0; index <= 63; index++)
			{
				// Builds a mask with only bit index set, covering bits 0 through 63.
				outputsEnabled = (UInt64)0x1 << index;
				if ((_outputsEnabled & outputsEnabled) == outputsEnabled)
				{
					outputsEnabledCount++;
				}
			}

			sb.Append(outputsEnabledCount);
			sb.Append(" of ");
			sb.Append(BitHelper.BitMaskToUInt16(_outputsMask));

			OutputsEnabledText = sb.ToString();
			OnPropertyChanged("OutputsEnabledText");
		}
	}
}
