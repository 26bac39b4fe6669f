/*
 * Holds one management increment record (age, time and value) that is filled from data elements
 * and shown as text in bound views. TryUpdate reads each incoming element whose address matches
 * this entry and decodes its bytes into Age, Time or Value. The text properties show placeholders
 * until Time has been set. ResetValues returns the entry to that unset state, and CompareTo orders
 * entries by Time with the newest first.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Management
{
	public class ManagementIncrementEntry : INotifyPropertyChanged, IComparable
	{
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName=null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// An element belongs to this entry only when the first five parts of its address match the
        /// base address.
        /// </summary>
        private const int BaseAddressLength = 5;
        private readonly IDataElementAddress _baseAddress;
        protected IDataElement _AgeDataElement;
        protected IDataElement _TimeDataElement;
        protected IDataElement _ValueDataElement;

        /// <summary>
        /// After the base prefix, the single address part at index 5 decides whether the element is
        /// age, time or value.
        /// </summary>
        private const int startCompareIndex = 5;
        private const int nrOfElementsToCompare = 1;


        /// <summary>
        /// int.MinValue means no value has been received yet, which the IsValid and DayText checks
        /// depend on.
        /// </summary>
        public int Age { get; private set; } = int.MinValue;
        public int Time { get; private set; } = int.MinValue;

        public ManagementIncrementEntry(IDataElementAddress baseAddress)
        {
            _baseAddress = baseAddress;
		}

        public double Value { get; private set; }

        /// <summary>
        /// Validity depends only on Time, so an entry with an age but no time still shows
        /// placeholders.
        /// </summary>
        public bool IsValid => Time!=int.MinValue;

        public DateTime ActualTime
        {
            get
            {
                DateTime start = new DateTime(2009, 1, 1);
                // Time is a count of seconds added to the fixed start date, so Time = 3600 gives
                // one hour after midnight on that date.
                return start.AddSeconds(Time);
            }
        }

        public string DayText
        {
            get
            {
                if (IsValid && Age != int.MinValue)
                {
                    return Age.ToString();
                }

                return "--";
            }
        }

        public string TimeText
        {
            get
            {
                if (IsValid)
                {
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        return ActualTime.ToString("M/dd h:mm tt");
                    }
                    else
                    {
                        return ActualTime.ToString("M/dd HH:mm");
                    }
                }

                return "-/-- --:--";
            }
        }

        public string ValueText
        {
            get
            {
                if(IsValid)
                {
                    return Value.ToString();
                }

                return "--";
            }
        }


        public bool IsBreeder { get; set; }


        /// <summary>
        /// Sorts newest first: with this.Time = 100 and other.Time = 50 the result is -1, so this
        /// entry comes before the other one. Objects of any other type compare as equal.
        /// </summary>
        public int CompareTo(object obj)
        {
            int result = 0;

			if (obj is ManagementIncrementEntry other)
            {
                if (other.Time < Time)
                {
                    result = -1;
                }
                else if (other.Time > Time)
                {
                    result = 1;
                }
            }

            return result;
        }

        public void ResetValues()
        {
            Age = int.MinValue;
            Time = int.MinValue;
            // Value is not shown after a reset, because Time is cleared as well and so ValueText
            // returns "--".
            Value = double.MinValue;
        }


        /// <summary>
        /// The age, time and value data elements must be non-null before this is called, since
        /// their addresses are read for every matching element.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            if (DataElementAddress.AreEqual(address, _baseAddress, 0, BaseAddressLength))
            {
                if (DataElementAddress.AreEqual(address, _AgeDataElement.Address, startCompareIndex, nrOfElementsToCompare))
                {
                    Age = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, _TimeDataElement.Address, startCompareIndex, nrOfElementsToCompare))
                {
                    Time = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, _ValueDataElement.Address, startCompareIndex, nrOfElementsToCompare))
                {
                    uint valueWithSign = BitConverter.ToUInt32(dataElement.Value, 0);

                    // The raw pattern 0x80000000 is shown as zero instead of being converted.
                    if (valueWithSign == 0x80000000u)
                    {
                        Value = 0; 
                    }
                    else if (IsBreeder)
                    {
                        Value = UnitConverter.ConvertVolumeToUI(valueWithSign);
                    }
                    else
                    {
                        // The raw unsigned count is divided by 100, so 1234 becomes 12.34.
                        Value = valueWithSign;
                        Value /= 100.0; // scale by 100 for brooders for proper display
                    }
                }
            }
        }
    }
}
