/*
 * Keeps a two-value model of one feeder-window bend point, a day number and a position, that
 * tracks data elements addressed by a curve index and an entry index. The constructor builds both
 * element addresses from the base address, and TryUpdate fills the matching value whenever an
 * incoming element's address equals one of them. Each accepted update raises PropertyChanged for
 * the affected property so bound views refresh.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveFeederWindow;
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesFeederWindowEntry : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private const int _BaseAddressLength = 2;

        private int _BPNumber;
        private int _index;

        private DataInt _BPDay;
        private DataUInt _BPPosition;

        private readonly IDataElement _BPDayDataElement;
        private readonly IDataElement _BPPositionDataElement;

        public CurvesFeederWindowEntry()
        {
        }

        /// <summary>
        /// The last segment of baseAddress gives the entry index, which is written into segment 3
        /// of both element addresses, and segment 1 is copied from baseAddress; for example a base
        /// ending in index 5 makes both elements target entry 5 of the same curve.
        /// </summary>
        public CurvesFeederWindowEntry(IDataElementAddress baseAddress)
        {
            _index = baseAddress[baseAddress.Count - 1].Index;

            _BPDayDataElement = new DataElement(Bendpoint.DayNumber);
            _BPDayDataElement.Address[1].Index = baseAddress[1].Index;
            _BPDayDataElement.Address[3].Index = (ushort)_index;

            _BPPositionDataElement = new DataElement(Bendpoint.FeederWinPosition);
            _BPPositionDataElement.Address[1].Index = baseAddress[1].Index;
            _BPPositionDataElement.Address[3].Index = (ushort)_index;

            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPPosition = new DataUInt(0, _BPPositionDataElement, UnitType.Unitless);
        }

        public int BPNumber
        {
            get
            {
                return _BPNumber;
            }
            set
            {
                if(value != _BPNumber)
                {
                    _BPNumber = value;
                    OnPropertyChanged("BPNumber");
                }
            }
        }

        public int Index { get => _index; }
        public DataInt BPDay { get => _BPDay; }
        public DataUInt BPPosition { get => _BPPosition; }

        /// <summary>
        /// Only exact address matches are taken, and other addresses are ignored, so callers can
        /// pass every received element to each entry.
        /// </summary>
        public void TryUpdate(IDataElement value)
        {
            if (DataElementAddress.AreEqual(value.Address, _BPDayDataElement.Address))
            {
                // The value bytes are read as a four-byte integer starting at offset 0, so a
                // payload shorter than four bytes cannot be decoded here.
                _BPDay.SetValue(BitConverter.ToInt32(value.Value, 0));
                OnPropertyChanged("BPDay");
            }
            else if (DataElementAddress.AreEqual(value.Address, _BPPositionDataElement.Address))
            {
                _BPPosition.SetValue(BitConverter.ToUInt32(value.Value, 0));
                OnPropertyChanged("BPPosition");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
