using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// Base of the current-conditions detail lists (drinker pressure and temperature, egg room,
    /// auxiliary inputs and temperatures, variable speed): one range per field over every sensor
    /// index, subscribed together with CurrentConditionsData. The received bytes are kept per
    /// sensor; the list shows the first Count sensors, one line each, formatted by the subclass.
    /// </summary>
    public abstract class CurrentConditionsSensorValuesData : BaseModel
    {
        private readonly IDataElementAddress[] _fieldAddresses;
        private readonly int[] _indexParts;
        private readonly List<IDataElementRange> _ranges;
        private readonly SortedDictionary<uint, byte[][]> _sensors = new SortedDictionary<uint, byte[][]>();
        private readonly object _lock = new object();

        /// <param name="fieldAddresses">The fields read for each sensor.</param>
        /// <param name="indexParts">The address parts whose index numbers the sensor.</param>
        protected CurrentConditionsSensorValuesData(IDataElementAddress[] fieldAddresses, params int[] indexParts)
        {
            _fieldAddresses = fieldAddresses;
            _indexParts = indexParts;
            _ranges = new List<IDataElementRange>(fieldAddresses.Length);
            ushort[] rangeParts = indexParts.Select(p => (ushort)p).ToArray();
            foreach (IDataElementAddress address in fieldAddresses)
            {
                _ranges.Add(new DataElementRange(address, DataElementAddress.CreateRangeEndAddress(address, rangeParts)));
            }
        }

        /// <summary>
        /// The number of sensors installed, as CurrentConditionsData reports it; until then every
        /// sensor received is listed.
        /// </summary>
        public uint Count { get; protected set; } = uint.MaxValue;

        public async Task SubscribeRanges(IFacpClient client)
        {
            try
            {
                await App.CommunicationManager.Subscribe(_ranges, Callback, client);
            }
            catch (Exception)
            { }
        }

        public async Task UnsubscribeRanges(IFacpClient client)
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_ranges, Callback, client);
            }
            catch (Exception)
            { }
        }

        protected void SetCount(uint count)
        {
            Count = count;
            OnPropertyChanged(nameof(Count));
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                if (dataElement.Value == null || dataElement.Value.Length == 0 || !CheckHouseAddressing(dataElement))
                {
                    return;
                }

                for (int field = 0; field < _fieldAddresses.Length; field++)
                {
                    if (DataElementAddress.IsBaseEqual(dataElement.Address, _fieldAddresses[field]))
                    {
                        // Sensors are numbered by their index parts, e.g. pair 2, sensor 1 of a
                        // two-part index gives 2 * 65536 + 1.
                        uint key = 0;
                        foreach (int part in _indexParts)
                        {
                            key = (key << 16) | dataElement.Address[part].Index;
                        }
                        lock (_lock)
                        {
                            if (!_sensors.TryGetValue(key, out byte[][] values))
                            {
                                values = new byte[_fieldAddresses.Length][];
                                _sensors.Add(key, values);
                            }
                            values[field] = dataElement.Value;
                        }
                        break;
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                if (last)
                {
                    OnPropertyChanged(nameof(Values));
                }
            }
        }

        /// <summary>
        /// One line per sensor, in index order.
        /// </summary>
        public string[] Values
        {
            get
            {
                List<string> lines = new List<string>();
                lock (_lock)
                {
                    int position = 0;
                    foreach (KeyValuePair<uint, byte[][]> sensor in _sensors)
                    {
                        if (position >= Count)
                        {
                            break;
                        }
                        lines.Add(FormatSensor(position, sensor.Value));
                        position++;
                    }
                }
                return lines.ToArray();
            }
        }

        /// <summary>
        /// The line for the sensor at the given position; a field not yet received is null.
        /// </summary>
        protected abstract string FormatSensor(int position, byte[][] values);

        protected static string Text(byte[] value, Func<byte[], string> format)
        {
            return value == null ? "--" : format(value);
        }
    }
}
