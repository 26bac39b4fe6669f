/*
 * Mirrors one dimmer event of a light-clock bend point: a start time and a dimmer percentage, each
 * tied to its own data element whose address extends a five-part base address. Values come in
 * through TryUpdate, which accepts only elements whose address prefix matches the base and
 * converts them from the controller's units. Values go out through the property setters, which
 * encode the new value and hand the element to App.CommunicationManager. The CT2 flag recorded by
 * TryUpdate decides how DimmerPercentage is scaled on the way out, and UpdateAddresses can move
 * both elements to another curve and bend point.
 */
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using System.Text;

namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesLightClockBendPointDimmerEventEntry : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Number of base address parts TryUpdate compares from position 0; the last of them,
        /// position 4, supplies Index.
        /// </summary>
        private const int _BaseAddressLength = 5;

        private readonly ushort _index;
        private readonly IDataElement _timeStartDataElement;
        private readonly IDataElement _dimPercentageDataElement;

        /// <summary>
        /// Set once TryUpdate has read the matching value; nothing here clears them, so IsComplete
        /// stays true after both have arrived.
        /// </summary>
        private bool _timeSet = false;
        private bool _dimmerSet = false;
        private UInt32 _timeStart = 0;
        private UInt32 _dimmerPercentage = 0;

        /// <summary>
        /// Remembered from the last TryUpdate and false until then, so a DimmerPercentage write
        /// before any update is multiplied by 10.
        /// </summary>
        private bool _isCT2 = false;


        public CurvesLightClockBendPointDimmerEventEntry(IDataElementAddress baseAddress)
        {
            BaseAddress = baseAddress;
            _index = baseAddress[_BaseAddressLength - 1].Index;
            // Both elements are built from the base address plus extra address parts and start
            // with a null value; the setters fill Value before each send.
            _timeStartDataElement = new DataElement(new DataElementAddress(baseAddress, 252, 0), null);
            _dimPercentageDataElement = new DataElement(new DataElementAddress(baseAddress, 225, 0), null);
        }

        public UInt32 Index
        {
            get { return _index; }
        }

    public UInt32 TimeStart
        {
            get
            {
                return _timeStart;
            }
            set
            {
                // Sends only when the value changes, so assigning the same number again writes
                // nothing; BitConverter yields four bytes in the platform's byte order.
                if (value != _timeStart)
                {
                    _timeStart = value;

                    _timeStartDataElement.Value = BitConverter.GetBytes(value);

                    App.CommunicationManager.SetDataElement(_timeStartDataElement);
                }
            }
        }

        public UInt32 DimmerPercentage
        {
            get
            {
                return _dimmerPercentage;
            }
            set
            {
                if (value != _dimmerPercentage)
                {
                    _dimmerPercentage = value;

                    // A CT3 controller holds tenths of a percent, so 45 is sent as 450; CT2 values are sent as they are.
                    _dimPercentageDataElement.Value = BitConverter.GetBytes(_isCT2 ? _dimmerPercentage : _dimmerPercentage * 10);
                    App.CommunicationManager.SetDataElement(_dimPercentageDataElement);
                }
            }
        }

        public IDataElementAddress BaseAddress;

        /// <summary>
        /// Comparing history bendpoint for display purposes
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>0 if neither greater than the other, -1 if less than, 1 if greater than</returns>
        public int CompareTo(object obj)
        {
            // Anything that is not this type, including null, compares as 0.
            CurvesLightClockBendPointDimmerEventEntry other = obj as CurvesLightClockBendPointDimmerEventEntry;
            int retVal = 0;

            if (other != null)
            {
                // The next-to-last base address index ranks first and start time only breaks ties,
                // e.g. equal indexes with other at 600 and this at 300 gives -1.
                if (other.BaseAddress[BaseAddress.Length - 2].Index == BaseAddress[BaseAddress.Length - 2].Index)
                {
                    if (other.TimeStart > TimeStart)
                    {
                        // 'This' object is less than
                        retVal = -1;
                    }
                    else if (other.TimeStart < TimeStart)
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

        /// <summary>
        /// Sets address positions 1 and 2 of both data elements to the given curve and bend point,
        /// so later setter writes and TryUpdate's exact matches use the new location.
        /// </summary>
        public void UpdateAddresses(UInt16 curve, UInt16 bendpoint)
        {
            _timeStartDataElement.Address[1].Index = curve;
            _dimPercentageDataElement.Address[1].Index = curve;
            _timeStartDataElement.Address[2].Index = bendpoint;
            _dimPercentageDataElement.Address[2].Index = bendpoint;
        }

        public void TryUpdate(IDataElement value, bool isCT2)
        {
            // Stored before the address check, so even an element meant for another entry changes
            // how the next DimmerPercentage write is scaled.
            _isCT2 = isCT2;

            IDataElementAddress valueAddress = value.Address;
            // The first five address parts must match the base before the full address is compared
            // against either element.
            if (DataElementAddress.AreEqual(valueAddress, BaseAddress, 0, _BaseAddressLength, false))
            {
                if (DataElementAddress.AreEqual(valueAddress, _timeStartDataElement.Address, false))
                {
                    // ToUInt32 reads the first four bytes and throws if fewer are present; in CT2
                    // mode 90 becomes 5400.
                    _timeStart = BitConverter.ToUInt32(value.Value, 0);
                    if (isCT2)
                    {
                        _timeStart *= 60; 	// CT2 compatibility mode
                    }
                    _timeSet = true;
                    IsComplete();
                }
                else if (DataElementAddress.AreEqual(valueAddress, _dimPercentageDataElement.Address, false))
                {
                    // Integer division truncates, so 455 from a CT3 controller becomes 45.
                    _dimmerPercentage = BitConverter.ToUInt32(value.Value, 0);
                    if (!isCT2)
                    {
                        _dimmerPercentage /= 10; // Data is always stored in tenths of a percent, so for CT3 devices we need to divide by 10
                    }
                    _dimmerSet = true;
                    IsComplete();
                }
            }
        }

        /// <summary>
        /// True only after both a time and a dimmer value have been received through TryUpdate.
        /// </summary>
        private bool IsComplete()
        {
            return _timeSet && _dimmerSet;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
