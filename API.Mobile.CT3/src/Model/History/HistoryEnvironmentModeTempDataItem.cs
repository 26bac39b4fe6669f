using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// One day of ventilation mode and temperature history: the day, the lowest and highest
    /// temperature with their times and the modes at those times. A stored entry is found under
    /// BaseAddress (House or CT2House VentilationMode.History.HistoryEntry with the entry's
    /// index); today's row is read from TodaysValues through its own subscription.
    /// </summary>
    public class HistoryEnvironmentModeTempDataItem : HistoryEnvironmentDataItemBase
    {
        private const ushort AgeId = 458;
        private const ushort MinTempId = 166;
        private const ushort MaxTempId = 165;
        private const ushort MinTimeId = 364;
        private const ushort MaxTimeId = 365;
        private const ushort MinModeId = 368;
        private const ushort MaxModeId = 369;

        /// <summary>
        /// Stays null unless todaysValues was true.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// The base length of 4 covers the house, VentilationMode, History and the entry; the
        /// fifth part picks the field.
        /// </summary>
        public HistoryEnvironmentModeTempDataItem(IDataElementAddress baseAddress, bool todaysValues = false)
            : base(baseAddress, 4)
        {
            TodaysValues = todaysValues;

            if (TodaysValues)
            {
                _subscriptionAddresses = new List<IDataElementAddress>(7);
                foreach (ushort id in new[] { AgeId, MinTempId, MaxTempId, MinTimeId, MaxTimeId, MinModeId, MaxModeId })
                {
                    _subscriptionAddresses.Add(new DataElementAddress(baseAddress, id, 0));
                }
            }
        }

        public IDataElementAddress Root => BaseAddress;

        /// <summary>
        /// Only the first four bytes of the value are read.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            if (BaseAddress == null || address.Count != BaseAddressLength + 1 || !address.AreEqual(BaseAddress, 0, BaseAddressLength))
            {
                return;
            }
            if (TodaysValues && !CheckHouseAddressing(dataElement))
            {
                return;
            }

            switch (address[BaseAddressLength].Identifier)
            {
                case AgeId:
                    DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
                    break;
                case MinTempId:
                    MinTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    break;
                case MaxTempId:
                    MaxTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    break;
                case MinTimeId:
                    MinTime = TimeText(BitConverter.ToUInt32(dataElement.Value, 0));
                    break;
                case MaxTimeId:
                    MaxTime = TimeText(BitConverter.ToUInt32(dataElement.Value, 0));
                    break;
                case MinModeId:
                    MinMode = (HistoryVentilationMode)BitConverter.ToInt32(dataElement.Value, 0);
                    break;
                case MaxModeId:
                    MaxMode = (HistoryVentilationMode)BitConverter.ToInt32(dataElement.Value, 0);
                    break;
            }
        }

        private static string TimeText(uint time)
        {
            return UnitConverter.ConvertTimeToUIString(time, UnitConverter.CurrentClockType == ClockType.Hour12
                ? UnitConverter.TimeFormat.Clock12
                : UnitConverter.TimeFormat.Clock24);
        }

        public override async Task Subscribe()
        {
            if (TodaysValues)
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
            }
        }

        public override async Task Unsubscribe()
        {
            if (TodaysValues)
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
            }
        }
    }
}
