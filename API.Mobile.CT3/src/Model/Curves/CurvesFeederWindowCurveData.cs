using LanriLin.Communication.Facp;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One feeder window with its curve: whether the curve is active, the window's status and
    /// position, and the curve's bendpoints. Address part 1 carries the feeder window index and
    /// part 3 the bendpoint index.
    /// </summary>
    public class CurvesFeederWindowCurveData : INotifyPropertyChanged
    {
        private const int _numberOfBendPoints = 10;

        private readonly uint _index;
        private readonly DataBool _curveActive;
        private readonly IDataElement _positionDataElement;
        private uint _currentPosition;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <param name="baseAddress">The window's curve root with the window index in part 1.</param>
        public CurvesFeederWindowCurveData(IDataElementAddress baseAddress)
        {
            _index = baseAddress[1].Index;

            IDataElement curveActiveDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveActive, null);
            curveActiveDataElement.Address[1].Index = (ushort)_index;
            _curveActive = new DataBool(false, curveActiveDataElement);

            _positionDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.FeederWinPosition, null);
            _positionDataElement.Address[1].Index = (ushort)_index;

            BendPoints = new Collection<CurvesFeederWindowEntry>();
            for (ushort i = 0; i < _numberOfBendPoints; i++)
            {
                IDataElementAddress address = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveFeederWindow.Bendpoint.Root);
                address[1].Index = (ushort)_index;
                address[3].Index = i;
                BendPoints.Add(new CurvesFeederWindowEntry(address));
            }
        }

        public uint Index => _index;

        public Collection<CurvesFeederWindowEntry> BendPoints { get; }

        public DataBool CurveActive => _curveActive;

        /// <summary>
        /// The page's switch; it follows CurveActive whenever the controller reports it.
        /// </summary>
        public bool CurveActiveUI { get; set; }

        public CurrentStatus CurrentStatus { get; private set; }

        /// <summary>
        /// Whether the controller lets the curve be edited from here.
        /// </summary>
        public bool ReadOnly { get; set; } = true;

        /// <summary>
        /// The window's position; setting a new one sends it to the controller.
        /// </summary>
        public uint CurrentPosition
        {
            get => _currentPosition;
            set
            {
                if (value != _currentPosition)
                {
                    _currentPosition = value;
                    _positionDataElement.Value = BitConverter.GetBytes(value);
                    _ = App.CommunicationManager.SetDataElement(_positionDataElement);
                    OnPropertyChanged(nameof(CurrentPosition));
                }
            }
        }

        /// <summary>
        /// Takes the value when it belongs to this window: its own fields are told apart by part 2,
        /// bendpoint values go to the bendpoint with the same index.
        /// </summary>
        public void TryUpdate(IDataElement dataElement)
        {
            IDataElementAddress address = dataElement.Address;
            if (address.Count < 3 || address[1].Index != _index)
            {
                return;
            }

            if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveActive, 2, 1))
            {
                _curveActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                CurveActiveUI = _curveActive.GetValue();
                OnPropertyChanged(nameof(CurveActiveUI));
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.FeederWinPosition, 2, 1))
            {
                _currentPosition = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CurrentPosition));
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.Status, 2, 1))
            {
                CurrentStatus = (CurrentStatus)BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CurrentStatus));
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.ReadOnly, 2, 1))
            {
                ReadOnly = BitConverter.ToBoolean(dataElement.Value, 0);
                OnPropertyChanged(nameof(ReadOnly));
            }
            else if (address.Count > 3)
            {
                foreach (CurvesFeederWindowEntry entry in BendPoints)
                {
                    if (entry.Index == address[3].Index)
                    {
                        entry.TryUpdate(dataElement);
                        break;
                    }
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
