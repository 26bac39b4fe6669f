/*
 * Represents one point of a light-clock dimmer curve: a start time and a dimmer percentage, each
 * backed by its own data element. The property setters write changed values to the device through
 * App.CommunicationManager. TryUpdate reads incoming elements, matches them by address and stores
 * their values in the fields directly, so nothing is sent back, then sets a read-once Updated
 * flag. UpdateAddresses changes address positions 1 and 2 of both elements, and TryUpdate's
 * full-address matches depend on those positions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.Clocks
{
    public class LightClocksDimmerGraphDataItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Number of leading address positions TryUpdate compares against BaseAddress.
        /// </summary>
        private const int _BaseAddressLength = 5;
        private readonly IDataElement _timeStartDataElement;
        private readonly IDataElement _dimPercentageDataElement;
        private uint _timeStart;
        private uint _dimmerPercentage;
        private bool _updated;

        public LightClocksDimmerGraphDataItem(IDataElementAddress baseAddress)
        {
            BaseAddress = baseAddress;
            // Index comes from the fifth address entry, position 4.
            Index = baseAddress[4].Index;

            _timeStartDataElement = new DataElement(new DataElementAddress(baseAddress, 0xFC, 0), null);
            _dimPercentageDataElement = new DataElement(new DataElementAddress(baseAddress, 0xE1, 0), null);
        }

        /// <summary>
        /// Reading clears the flag, so after one TryUpdate match only the first read returns true.
        /// </summary>
        public bool Updated
        {
            get
            {
                var updated = _updated;
                _updated = false;
                return updated;
            }
        }

        public uint Index { get; set; }

        public uint TimeStart
        {
            get => _timeStart;
            set
            {
                if (value != _timeStart)
                {
                    _timeStart = value;
                    // GetBytes yields four bytes in the machine's byte order, the same order
                    // ToUInt32 reads back in TryUpdate.
                    _timeStartDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_timeStartDataElement);
                }
            }
        }

        public uint DimmerPercentage
        {
            get => _dimmerPercentage;
            set
            {
                if (value != _dimmerPercentage)
                {
                    _dimmerPercentage = value;
                    // The device stores tenths of a percent, so 45 is sent as 450.
                    _dimPercentageDataElement.Value = BitConverter.GetBytes(_dimmerPercentage * 10);
                    App.CommunicationManager.SetDataElement(_dimPercentageDataElement);
                }
            }
        }

        public IDataElementAddress BaseAddress { get; set; }

        public void UpdateAddresses(ushort curve, ushort bendpoint)
        {
            _timeStartDataElement.Address[1].Index = curve;
            _dimPercentageDataElement.Address[1].Index = curve;
            _timeStartDataElement.Address[2].Index = bendpoint;
            _dimPercentageDataElement.Address[2].Index = bendpoint;
        }

        public void TryUpdate(IDataElement dataElement, bool isCT2)
        {
            var address = dataElement.Address;
            // Elements whose first five address positions differ from BaseAddress are ignored
            // without any change.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, _BaseAddressLength))
            {
                if (DataElementAddress.AreEqual(address, _timeStartDataElement.Address))
                {
                    // For example, a raw CT2 value of 5 is stored as 300.
                    _timeStart = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (isCT2)
                    {
                        //Convert from minutes to seconds
                        _timeStart *= 60;
                    }
                    _updated = true;
                }
                else if (DataElementAddress.AreEqual(address, _dimPercentageDataElement.Address))
                {
                    _dimmerPercentage = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (!isCT2)
                    {
                        // Integer division truncates, so a raw 455 becomes 45; CT2 values are kept
                        // as received.
                        _dimmerPercentage /= 10;
                    }
                    _updated = true;
                }
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
