/*
 * Mirrors one bend point of a light-clock curve for display: start time, relay state, rise/set
 * time and dimmer percentage, each held in a DataUInt or DataBool bound to its own data element
 * whose address extends a four-part base address. TryUpdate is the inbound path: it accepts an
 * element only when its first four address parts match the base, works out which of the four
 * values it carries, converts CT2 and CT3 units, stores it, refreshes the matching text or UI copy
 * and raises PropertyChanged. UpdateAddresses retargets all four elements to another curve and
 * bend point. CompareTo orders entries by the next-to-last base address index, then by start time.
 */
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesLightClockBendPointEventEntry : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A rise/set time equal to this value is shown by CreateTimeString as "--:--" instead of
        /// hours and minutes.
        /// </summary>
        private const int _MaxHistoryTime = 3599940;
        /// <summary>
        /// Number of leading address parts TryUpdate compares against the base; the last of them,
        /// position 3, supplies Index.
        /// </summary>
        private const int _BaseAddressLength = 4;

        private readonly ushort _index;
        private readonly IDataElement _timeStartDataElement;
        private readonly IDataElement _relayOnOffDataElement;
        private readonly IDataElement _timeRiseSetDataElement;
        private readonly IDataElement _dimPercentageDataElement;

        private DataUInt _timeStart;
        private DataBool _relayOnOff;
        private DataUInt _timeRiseSet;
        private DataUInt _dimmerPercentage;
        /// <summary>
        /// Starts at 99 until a caller assigns a bend point number.
        /// </summary>
        private uint _bpNumber = 99;

        public IDataElementAddress BaseAddress;
        private bool _isCT2 = false;

        public CurvesLightClockBendPointEventEntry(IDataElementAddress baseAddress)
        {
            BaseAddress = baseAddress;
            _index = baseAddress[_BaseAddressLength - 1].Index;
            // Each element address is built from the base plus extra parts and starts with no
            // value; the wrappers below start at 0 or false and carry the unit type used for
            // display.
            _timeStartDataElement = new DataElement(new DataElementAddress(baseAddress, 252, 0), null);
            _relayOnOffDataElement = new DataElement(new DataElementAddress(baseAddress, 238, 0), null);
            _timeRiseSetDataElement = new DataElement(new DataElementAddress(baseAddress, 250, 0), null);
            _dimPercentageDataElement = new DataElement(new DataElementAddress(baseAddress, 225, 0), null);
            _dimmerPercentage = new DataUInt(0, _dimPercentageDataElement, UnitType.Percentage);
            _timeStart = new DataUInt(0, _timeStartDataElement, UnitType.TimeCT2Compat);
            _timeRiseSet = new DataUInt(0, _timeRiseSetDataElement, UnitType.TimeCT2Compat);
            _relayOnOff = new DataBool(false, _relayOnOffDataElement);
        }

        public uint Index
        {
            get { return _index; }
        }

        /// <summary>
        /// Null until TryUpdate formats a start time, unless a caller sets it directly.
        /// </summary>
        public string TimeStartText
        {
            get; set;
        }

        public string TimeRiseSetText
        {
            get; set;
        }

        public uint BPNumber
        {
            get { return _bpNumber; }
            set
            {
                if (value != _bpNumber)
                {
                    _bpNumber = value;
                    // Raised only on a real change, so reassigning the same number notifies no
                    // one.
                    OnPropertyChanged("BPNumber");
                }
            }
        }

        public DataUInt TimeStart
        {
            get { return _timeStart; }
        }

        public DataBool RelayOnOff
        {
            get { return _relayOnOff; }
        }

        /// <summary>
        /// UI copy of the relay state, refreshed by TryUpdate; assigning it neither writes the
        /// relay element nor raises PropertyChanged.
        /// </summary>
        public bool RelayOnOffUI
        {
            get; set;
        }

        public DataUInt TimeRiseSet
        {
            get { return _timeRiseSet; }
        }

        public DataUInt DimmerPercentage
        {
            get { return _dimmerPercentage; }
        }



        /// <summary>
        /// Both assignment flags always read true and ignore any value assigned to them.
        /// </summary>
        public bool AnOutAssigned
        {
            get { return true; }
            set { }
        }

        public bool RelayAssigned
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Comparing history bendpoint for display purposes
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>0 if neither greater than the other, -1 if less than, 1 if greater than</returns>
        public int CompareTo(object obj)
        {
            // Non-matching types and null compare as 0.
            CurvesLightClockBendPointEventEntry other = obj as CurvesLightClockBendPointEventEntry;
            int retVal = 0;

            if (other != null)
            {
                // Group index first, start time only on a tie: equal indexes with other at 600 and
                // this at 300 gives -1; other index 2 against this index 1 gives -1 whatever the
                // times.
                if (other.BaseAddress[other.BaseAddress.Length - 2].Index == BaseAddress[BaseAddress.Length - 2].Index)
                {
                    if (other.TimeStart.GetValue() > TimeStart.GetValue())
                    {
                        // 'This' object is less than
                        retVal = -1;
                    }
                    else if (other.TimeStart.GetValue() < TimeStart.GetValue())
                    {
                        // 'This' object is greater than
                        retVal = 1;
                    }
                    //else, they're equal
                }
                else if (other.BaseAddress[BaseAddress.Length - 2].Index > BaseAddress[BaseAddress.Length - 2].Index)
                {
                    // 'This' object is less than
                    retVal = -1;
                }
                else if (other.BaseAddress[BaseAddress.Length - 2].Index < BaseAddress[BaseAddress.Length - 2].Index)
                {
                    // 'This' object is greater than
                    retVal = 1;
                }
            }
            return retVal;
        }

        public void UpdateAddresses(UInt16 curve, UInt16 bendpoint)
        {
            // Positions 1 and 2 of every element address receive the curve and bend point, so
            // later exact matches in TryUpdate use the new location.
            _timeStartDataElement.Address[1].Index = curve;
            _relayOnOffDataElement.Address[1].Index = curve;
            _timeRiseSetDataElement.Address[1].Index = curve;
            _dimPercentageDataElement.Address[1].Index = curve;
            _timeStartDataElement.Address[2].Index = bendpoint;
            _relayOnOffDataElement.Address[2].Index = bendpoint;
            _timeRiseSetDataElement.Address[2].Index = bendpoint;
            _dimPercentageDataElement.Address[2].Index = bendpoint;
        }

        public void TryUpdate(IDataElement value, bool isCT2)
        {
            _isCT2 = isCT2;

            IDataElementAddress valueAddress = value.Address;
            // The prefix test runs first, so elements for other bend points are dropped before any
            // single field is compared.
            if (DataElementAddress.AreEqual(valueAddress, BaseAddress, 0, _BaseAddressLength, false))
            {
                // Only the start time needs a full address match; the three later branches compare
                // a single part from position 4, using the same overload that checks the base
                // prefix from position 0.
                if (DataElementAddress.AreEqual(valueAddress, _timeStartDataElement.Address, false))
                {
                    // Throws if the payload has fewer than four bytes; in CT2 mode the raw value
                    // is multiplied by 60, so 90 becomes 5400 before storing.
                    uint tempTimeStart = BitConverter.ToUInt32(value.Value, 0);
                    if (isCT2)
                    {
                        tempTimeStart *= 60; 	// CT2 compatibility mode
                    }

                    _timeStart.SetValue(tempTimeStart);
                    // The text follows the clock type in effect at the moment of this update;
                    // changing CurrentClockType afterwards does not reformat it here.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }
                    else
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                    OnPropertyChanged("TimeStartText");
                }
                else if (DataElementAddress.AreEqual(valueAddress, _relayOnOffDataElement.Address, 4, 1, false))
                {
                    // ToBoolean treats any nonzero first byte as true.
                    _relayOnOff.SetValue(BitConverter.ToBoolean(value.Value, 0));
                    RelayOnOffUI = _relayOnOff.GetValue();
                    OnPropertyChanged("RelayOnOffUI");
                }
                else if (DataElementAddress.AreEqual(valueAddress, _timeRiseSetDataElement.Address, 4, 1, false))
                {
                    // Scaled like the start time, then shown as hours and minutes with no clock
                    // format, e.g. 5400 becomes "1:30".
                    UInt32 tempTimeRiseSet = BitConverter.ToUInt32(value.Value, 0);
                    if (isCT2)
                    {
                        tempTimeRiseSet *= 60; 	// CT2 compatibility mode
                    }
                    _timeRiseSet.SetValue(tempTimeRiseSet);
                    TimeRiseSetText = CreateTimeString(_timeRiseSet.GetValue());
                    OnPropertyChanged("TimeRiseSetText");
                }
                else if (DataElementAddress.AreEqual(valueAddress, _dimPercentageDataElement.Address, 4, 1, false))
                {
                    // Integer division truncates, so 455 from a CT3 controller becomes 45; CT2
                    // values are kept as they are.
                    uint temp = BitConverter.ToUInt32(value.Value, 0);
                    if (!isCT2)
                    {
                        temp /= 10; // Data is always stored in tenths of a percent, so for CT3 devices we need to divide by 10
                    }
                    _dimmerPercentage.SetValue(temp);
                    // The event names the DimmerPercentage property itself, since no separate text
                    // property exists for it.
                    OnPropertyChanged("DimmerPercentage");
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Used for the history records, to display as a string
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string CreateTimeString(uint time)
        {
            string retVal;
            if (time != _MaxHistoryTime)
            {
                // Treats time as seconds: hours are not wrapped at 24, minutes are padded to two
                // digits and leftover seconds are dropped, so 45296 gives "12:34", 90000 gives
                // "25:00" and 300 gives "0:05".
                uint hours = time / 3600;
                uint minutes = time / 60 % 60;
                retVal = string.Format("{0}:{1:00}", hours, minutes);
            }
            else
            {
                retVal = "--:--";
            }
            return retVal;
        }
    }
}
