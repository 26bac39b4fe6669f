using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of a curve: from day BPDay on, the subclass's values hold. The subclasses
    /// name the value addresses and make each value's data element through Track.
    /// </summary>
    public abstract class CurvesBendPointEntry : System.ComponentModel.INotifyPropertyChanged
    {
        private int _BPNumber;
        private readonly DataInt _BPDay;
        private readonly uint _index;

        /// <summary>
        /// The day first, then the subclass's values: each one's data element, what takes the
        /// controller's bytes and the text property raised after.
        /// </summary>
        private readonly List<(IDataElement element, Action<byte[]> take, string textName)> _values = new List<(IDataElement, Action<byte[]>, string)>();

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An entry bound to no bendpoint, the editor's starting value; TryUpdate takes nothing.
        /// </summary>
        protected CurvesBendPointEntry()
        {
            _BPDay = new DataInt();
        }

        /// <summary>
        /// Address constructor: baseAddress is the bendpoint root with the bendpoint's index set
        /// in part 3.
        /// </summary>
        protected CurvesBendPointEntry(IDataElementAddress baseAddress, IDataElementAddress dayAddress)
        {
            _BPDay = new DataInt(0, Track(baseAddress, dayAddress, bytes => _BPDay.SetValue(BitConverter.ToInt32(bytes, 0)), nameof(BPDayText)), UnitType.Unitless);
            _index = baseAddress[3].Index;
        }

        public uint Index => _index;

        /// <summary>
        /// The bendpoint's position in day order, from 1; set by the curve after sorting.
        /// </summary>
        public int BPNumber
        {
            get { return _BPNumber; }
            set
            {
                if (value != _BPNumber)
                {
                    _BPNumber = value;
                    OnPropertyChanged(nameof(BPNumber));
                }
            }
        }

        public DataInt BPDay => _BPDay;

        /// <summary>
        /// A day of 1000 or more marks an unused bendpoint and shows "-".
        /// </summary>
        public string BPDayText => _BPDay.GetValue() >= 1000 ? "-" : _BPDay.GetValue().ToString();

        /// <summary>
        /// Makes the data element of the value at valueAddress under baseAddress; TryUpdate hands
        /// its bytes to take and then raises textName.
        /// </summary>
        protected IDataElement Track(IDataElementAddress baseAddress, IDataElementAddress valueAddress, Action<byte[]> take, string textName)
        {
            IDataElement element = new DataElement(new DataElementAddress(baseAddress, valueAddress));
            _values.Add((element, take, textName));
            return element;
        }

        /// <summary>
        /// Takes the value when its address is one of this bendpoint's.
        /// </summary>
        public void TryUpdate(IDataElement value)
        {
            foreach (var (element, take, textName) in _values)
            {
                if (DataElementAddress.AreEqual(value.Address, element.Address))
                {
                    take(value.Value);
                    OnPropertyChanged(textName);
                    return;
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
