/*
 * Holds the live state of one variable-speed fan channel for a settings screen and keeps it in
 * step with data elements passed to TryUpdate. The constructor builds a base address from the
 * variable-fan root, puts the channel index in its second segment, and derives addresses for the
 * maximum, minimum and startup-time elements, each wrapped in a DataUInt. TryUpdate routes each
 * incoming element by its address. Elements whose first two segments match the base update the
 * current speed, the limits or the startup time, and raise PropertyChanged. Other elements can
 * only update the sensor mask, and that change raises no notification.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class VentilationSettingsVariableSpeedViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Count of leading address segments, starting at segment 0, that TryUpdate compares with
        /// BaseAddress to decide whether an element belongs to this channel.
        /// </summary>
        private const int BaseAddressLength = 2;

        /// <summary>
        /// Zero-based channel number, used as the index of address segment 1; Index exposes it
        /// one-based.
        /// </summary>
        private readonly uint _index;
        private ushort _sensorMask;
        private uint _currentSpeed;
        private DataUInt _variableSpeedMaximum;
        private DataUInt _variableSpeedMinimum;
        private DataUInt _fanStartupTime;
        private bool _isCT2;

        private readonly IDataElement _maximumPercentageDataElement;
        private readonly IDataElement _minimumPercentageDataElement;
        private readonly IDataElement _fanStartupTimeDataElement;

        public event PropertyChangedEventHandler PropertyChanged;

        private IDataElementAddress BaseAddress { get; set; }

        public VentilationSettingsVariableSpeedViewModel(uint index)
        {
            BaseAddress = new DataElementAddress(House.VariableFan.Root);
            // For index 0 the root address is kept as built.
            if (index != 0)
            {
                BaseAddress[1].Index = Convert.ToUInt16(index);
            }

            _index = index;

            _maximumPercentageDataElement = new DataElement(new DataElementAddress(BaseAddress, House.VariableFan.MaximumPercentage), null);
            _minimumPercentageDataElement = new DataElement(new DataElementAddress(BaseAddress, House.VariableFan.MinimumPercentage), null);
            _fanStartupTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, House.VariableFan.AnalogOutput.StartupTime), null);

            // The channel segment is set on each derived address directly, also when the index is
            // 0.
            _maximumPercentageDataElement.Address[1].Index = (ushort)_index;
            _minimumPercentageDataElement.Address[1].Index = (ushort)_index;
            _fanStartupTimeDataElement.Address[1].Index = (ushort)_index;

            // All three values start at 0 until TryUpdate delivers data; the limits carry a
            // percentage unit and the startup time has none.
            _fanStartupTime = new DataUInt(0, _fanStartupTimeDataElement, UnitType.Unitless);
            _variableSpeedMaximum = new DataUInt(0, _maximumPercentageDataElement, UnitType.Percentage);
            _variableSpeedMinimum = new DataUInt(0, _minimumPercentageDataElement, UnitType.Percentage);
        }

        public uint Index
        {
            // One-based for display and ordering, so channel 0 shows as 1.
            get { return _index + 1; }
        }

        public string HeadingText
        {
            get { return Resx.AppResources.VentilationSettings_VariableSpeedTitle; }
        }

        public ushort SensorMask
        {
            get
            {
                return _sensorMask;
            }
            set
            {
                _sensorMask = value;
            }
        }

        public uint CurrentSpeed
        {
            get { return _currentSpeed; }
        }

        public DataUInt VariableSpeedMaximum
        {
            get { return _variableSpeedMaximum; }
        }

        public DataUInt VariableSpeedMinimum
        {
            get { return _variableSpeedMinimum; }
        }

        public DataUInt FanStartupTime
        {
            get { return _fanStartupTime; }
        }

        /// <summary>
        /// Orders channels by ascending Index, for example Index 2 against Index 3 gives -1. A null
        /// argument or an object of another type compares as equal and returns 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            var vm = obj as VentilationSettingsVariableSpeedViewModel;
            var returnValue = 0;

            if (vm != null)
            {
                if(vm.Index > Index)
                {
                    returnValue = -1;
                }
                else if (vm.Index < Index)
                {
                    returnValue = 1;
                }
            }

            return returnValue;
        }

        public void TryUpdate(IDataElement dataElement, bool isCT2)
        {
            _isCT2 = isCT2;

            // Only elements whose first two address segments match this channel's base address are
            // treated as its fan values.
            if (DataElementAddress.AreEqual(dataElement.Address, BaseAddress, 0, BaseAddressLength, false)) 
            {
                if (DataElementAddress.AreEqual(dataElement.Address, House.VariableFan.CurrentPercentage, 2, 1, false)) 
                {
                    // BitConverter reads the first four bytes of the value and throws if fewer
                    // than four are present.
                    var speed = BitConverter.ToUInt32(dataElement.Value, 0);

                    // The raw speed is in tenths of a percent, so 455 becomes 45; the integer
                    // division drops the remainder.
                    _currentSpeed = speed / 10;

                    OnPropertyChanged(nameof(CurrentSpeed));
                }

                else if (DataElementAddress.AreEqual(dataElement.Address, House.VariableFan.MaximumPercentage, 2, 1, false)) 
                {
                    var maxPercent = BitConverter.ToUInt32(dataElement.Value, 0);

                    // When isCT2 is false the raw limit is in tenths and is scaled down, for
                    // example 800 becomes 80; when it is true the value is used as is.
                    if (!isCT2)
                    {
                        maxPercent /= 10;
                    }

                    _variableSpeedMaximum.SetValue(maxPercent);

                    OnPropertyChanged(nameof(VariableSpeedMaximum));
                }

                else if (DataElementAddress.AreEqual(dataElement.Address, House.VariableFan.MinimumPercentage, 2, 1, false)) 
                {
                    var minPercent = BitConverter.ToUInt32(dataElement.Value, 0);

                    if (!isCT2)
                    {
                        minPercent /= 10;
                    }

                    _variableSpeedMinimum.SetValue(minPercent);

                    OnPropertyChanged(nameof(VariableSpeedMinimum));
                }

                else if (DataElementAddress.AreEqual(dataElement.Address, House.VariableFan.AnalogOutput.StartupTime, 2, 2, false)) 
                {
                    var startupTime = BitConverter.ToUInt32(dataElement.Value, 0);

                    _fanStartupTime.SetValue(startupTime);

                    OnPropertyChanged(nameof(FanStartupTime));
                }
            }
            else 
            {
                // The sensor count is accepted from an address outside this channel; it is
                // converted to a mask, and no PropertyChanged event is raised for it.
                if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryHouseTemp.NumberOf, 2, 1, false)) 
                {
                    _sensorMask = SensorHelper.UInt16ToSensorMask(BitConverter.ToUInt16(dataElement.Value, 0));
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
