/*
 * Tracks one temperature sensor's display state by filtering incoming data elements against the
 * sensor's base address. TryUpdate matches the address prefix, then the next element picks whether
 * the element sets the in-average flag or the temperature reading. It returns false for anything
 * else.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain;
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    public class CurrentConditionsTemperatureModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Count of leading address elements that identify this sensor; the element right after
        /// them selects which property is updated.
        /// </summary>
        private const int BaseAddressLength = 2;

        public event PropertyChangedEventHandler PropertyChanged;

        private uint _sensorIndex;

        private bool _sensorInAverage;

        private double _sensorValue;

        public IDataElementAddress BaseAddress { get; set; }
        public CurrentConditionsTemperatureModel(IDataElementAddress address)
        {
            BaseAddress = address;

            // The sensor index is taken from the last element of the given address, so that
            // address must hold at least one element.
            _sensorIndex = BaseAddress[BaseAddress.Count - 1].Index;
        }

        public uint SensorIndex { get => _sensorIndex; }
        public bool SensorInAverage { get => _sensorInAverage; }

        public double SensorValue { get => _sensorValue; }

        public bool TryUpdate(IDataElement dataElementValue)
        {
            var result = true;
            var dataElementAddress = dataElementValue.Address;

            // Elements outside this sensor's prefix return false and leave all state unchanged.
            if (DataElementAddress.AreEqual(dataElementAddress, BaseAddress, 0, BaseAddressLength, false))
            {
                if (DataElementAddress.AreEqual(dataElementAddress, SensorPair.UsedInAverage, BaseAddressLength, 1, false))
                {
                    // Reads the byte at offset 0; any nonzero byte means true.
                    _sensorInAverage = BitConverter.ToBoolean(dataElementValue.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, SensorPair.TempSensor.TempValue, BaseAddressLength, 1, false))
                {
                    // The raw reading is a 32-bit integer from the first four bytes, converted for
                    // display before being stored.
                    _sensorValue = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElementValue.Value, 0), false, null);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
