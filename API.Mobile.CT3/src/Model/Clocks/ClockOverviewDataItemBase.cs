/*
 * Models one clock row in an overview list, filled from data elements under a fixed base address.
 * The constructor derives Index from that address, and a subclass sets the description, status and
 * relay-assigned addresses. TryUpdate routes each incoming element to the matching property, whose
 * setter raises PropertyChanged only on real changes. Relay assignment is combined from four
 * elements, and the CT2 flag chooses the description's text encoding.
 */
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;

#pragma warning disable 108
namespace API.Mobile.CT3.Model.Clocks
{
	public abstract class ClockOverviewDataItemBase : INotifyPropertyChanged
	{
		private bool _status;
		private bool _relayAssigned;

		private Color _color;
		private Color _activeTextColor;
		private string _description;

		private readonly int _baseAddressLength;

		private bool _anOutAssigned;

		private uint _currentPercentage;

		private uint _pauseTime;

		/// <summary>
		/// One flag per relay, for indices 0 to 3; RelayAssigned is true when any of them is set.
		/// </summary>
		protected bool[] _relayStatus = new bool[4];

		#region Model-specific properties

		public IDataElementAddress BaseAddress { get; set; }

		public bool Status
		{
			get { return _status; }
			set
			{
				if (value == _status) return;
				_status = value;
				OnPropertyChanged();
			}
		}

		public bool RelayAssigned
		{
			get { return _relayAssigned; }
			protected set
			{
				if (Equals(value, _relayAssigned)) return;
				_relayAssigned = value;
				OnPropertyChanged();
			}
		}

		public Color ActiveColor
		{
			get { return _color; }
			set
			{
				if (_color == value) return;
				_color = value;
				OnPropertyChanged();
			}
		}

		public Color ActiveTextColor
		{
			get { return _activeTextColor; }
			set
			{
				if (_activeTextColor == value) return;
				_activeTextColor = value;
				OnPropertyChanged();
			}
		}

		public bool AnOutAssigned
		{
			get { return _anOutAssigned; }
			set
			{
				if (value == _anOutAssigned) return;
				_anOutAssigned = value;
				OnPropertyChanged();
			}
		}

		public uint CurrentPercentage
		{
			get { return _currentPercentage; }
			set
			{
				if (value == _currentPercentage) return;
				_currentPercentage = value;
				OnPropertyChanged();
			}
		}

		public uint PauseTime
		{
			get { return _pauseTime; }
			set
			{
				if (value == _pauseTime) return;
				_pauseTime = value;
				OnPropertyChanged();
			}
		}

		public string Description
		{
			get { return _description; }
			protected set
			{
				if (value == _description) return;
				_description = value;
				OnPropertyChanged();
			}
		}

		public int Index
		{
			get;
		}

		#endregion

		#region Data Elements
		/// <summary>
		/// The getters are private, so only this base class reads these addresses; subclasses can
		/// only assign them.
		/// </summary>
		protected IDataElementAddress DescriptionAddress { private get; set; }

		protected IDataElementAddress StatusAddress { private get; set; }

		protected IDataElementAddress RelayAssignedAddress { private get; set; }
		#endregion

		public bool IsCT2 { get; set; }

		public ClockOverviewDataItemBase(IDataElementAddress baseAddress, int baseAddressLength, bool isCT2)
		{
			BaseAddress = baseAddress;
			IsCT2 = isCT2;
			_baseAddressLength = baseAddressLength;
			// For example, with a base address length of 3 the index is taken from level 2, the
			// last level of the base.
			Index = BaseAddress[_baseAddressLength - 1].Index;
			
		}

		public virtual void TryUpdate(IDataElement dataElement, bool first, bool last)
		{
			IDataElementAddress address = dataElement.Address;

			// Ignore irrelevant DataElements
			if (!DataElementAddress.AreEqual(address, BaseAddress, 0, _baseAddressLength))
			{
				return;
			}

			// Descr
			if (DataElementAddress.AreEqual(address, DescriptionAddress, _baseAddressLength, 1))
			{
				if (IsCT2)
				{
					// May contain more chars than Description, so we must cut off the string at the \0
					string value = Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length);
					// For example, the bytes for "Clock1" followed by NULs and leftover characters
					// give "Clock1", and a value with no NUL is kept whole.
					Description = value.Split('\0')[0];
				}
				else
				{
					// Decoded as UTF-16 little-endian over the whole buffer, with no cut at a NUL.
					Description = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
				}
				return;
			}

			// Status
			if (DataElementAddress.AreEqual(address, StatusAddress, _baseAddressLength, 1))
			{
				// Reads only the first byte, and any nonzero byte counts as true. True gives a
				// blue background with white text; false resets both colors to Default.
				Status = BitConverter.ToBoolean(dataElement.Value, 0);
				ActiveColor = Status ? Color.Blue : Color.Default;
				ActiveTextColor = Status ? Color.White : Color.Default;
				return;
			}

			// Matched two levels above the other fields, with the relay number taken from address
			// level 2.
			if (DataElementAddress.AreEqual(address, RelayAssignedAddress, _baseAddressLength - 2, 1))
			{
				int index = address[2].Index;
				// Indices 4 and above are ignored, but RelayAssigned is still recomputed; for
				// example, flags false, false, true, false give true.
				if (index < 4)
				{
					_relayStatus[index] = BitConverter.ToBoolean(dataElement.Value, 0);
				}

				RelayAssigned = _relayStatus[0] || _relayStatus[1] || _relayStatus[2] || _relayStatus[3];
			}
		}

		#region Event Handling


		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
#pragma warning restore 108
