/*
 * Holds one day-log record, a time and a value, filled from device data elements passed to
 * TryUpdate. TryUpdate keeps only elements whose address matches the base address in its first
 * three parts, then uses the address part at index 3 to tell the time element from the value
 * element. Time counts seconds from 1 January 2009 and stays at int.MinValue, which makes the
 * entry invalid, until a time element arrives.
 */
using System;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementDayLogEntry
    {
        /// <summary>
        /// Count of leading address parts that must equal the base address before an element can
        /// belong to this entry.
        /// </summary>
        private const int BaseAddressLength = 3;
        /// <summary>
        /// Index of the single address part that tells the time element from the value element.
        /// </summary>
        private const int startCompareIndex = 3;
        private const int nrOfElementsToCompare = 1;

        protected IDataElement _TimeDataElement;
        protected IDataElement _ValueDataElement;
        private IDataElementAddress _baseAddress;

        public int Time { get; private set; } = int.MinValue;

        public ManagementDayLogEntry(IDataElementAddress baseAddress)
        {
            _baseAddress = baseAddress;
        }

        public double Value { get; private set; } = 0;

        public bool IsValid
        {
            // Only the time decides validity; an entry holding a value but no time is still
            // invalid.
            get { return Time != int.MinValue; }
        }

        public DateTime ActualTime
        {
            get
            {
                var startTime = new DateTime(2009, 1, 1);
                // A raw Time of 86400 gives 2 January 2009.
                return startTime.AddSeconds(Time);
            }
        }

        public bool IsBreeder { get; set; }

        /// <summary>
        /// Orders entries by ascending Time; any other object type compares as equal (0).
        /// </summary>
        public int CompareTo(object obj)
        {
            int result = 0;
            if (obj is ManagementDayLogEntry dayLogEntry)
            {
                if (dayLogEntry.Time > Time)
                {
                    result = -1;
                }
                else if (dayLogEntry.Time < Time)
                {
                    result = 1;
                }
            }
            return result;
        }

        public void ResetValues()
        {
            Time = int.MinValue;
            // After a reset Value is double.MinValue, not the initial 0.
            Value = double.MinValue;
        }

        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            if (!DataElementAddress.AreEqual(address, _baseAddress, 0, BaseAddressLength, false))
                return;

            if (DataElementAddress.AreEqual(address, _TimeDataElement.Address, startCompareIndex, nrOfElementsToCompare, false))
            {
                Time = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(address, _ValueDataElement.Address, startCompareIndex, nrOfElementsToCompare, false))
            {
                var value = BitConverter.ToUInt32(dataElement.Value, 0);
                // The all-ones raw value is shown as 0 rather than 4294967295.
                if (value == uint.MaxValue)
                {
                    Value = 0;
                    return;
                }
                if (IsBreeder)
                    Value = UnitConverter.ConvertVolumeToUI(value);
                else
                {
                    Value = value;
                    // Outside breeder programs the raw value holds hundredths, so a raw 1234
                    // becomes 12.34.
                    Value /= 100;
                }
            }
        }
    }
}
