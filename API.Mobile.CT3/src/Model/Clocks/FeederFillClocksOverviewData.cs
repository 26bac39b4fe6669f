using System;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeederFillClocksOverviewData : ClocksOverviewDataBase
    {
        #region Constructors, Destructors, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeederFillClocksOverviewData"/> class.
        /// </summary>
        public FeederFillClocksOverviewData()
            :base(new DataElementAddress(House.FeederFillClock.Root))
        {
            DescriptionStartAddress = House.FeederFillClock.Description;
            StatusStartAddress = House.FeederFillClock.Status;
            RelayAssignedStartAddress = House.FeederFillClock.Relay;
            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeederFillClock.Description, 1);
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeederFillClock.Status, 1);
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeederFillClock.Relay, 1, 2);
            CounterAddress = new DataElementAddress(House.FactoryFeederFillClock.NumberOf);
            // Relays span two levels and the other fields one, matching the feed clock overview.
            Title = "FeederFill Clocks";
        }

        #endregion Constructors, Destructors, ~

        // ---------------------------------------------------------------------------
        // Methods Public
        // ---------------------------------------------------------------------------
        #region Methods Public

        /// <summary>
        /// Subscribes this instance.
        /// </summary>
        /// <returns></returns>
        public async override Task Subscribe()
        {
            // On anything other than the newer generation nothing is subscribed. Raising the
            // change lets the view reset at once instead of waiting.
            if (!IsCT3)
            {
                ClockDataHasChanged();
                return;
            }
            await base.Subscribe().ConfigureAwait(false);
        }
        #endregion Methods Public

        // ---------------------------------------------------------------------------
        // Methods Protected
        // ---------------------------------------------------------------------------
        #region Methods Protected

        /// <summary>
        /// Creates the data item.
        /// </summary>
        /// <param name="dataItemBaseAddress"></param>
        /// <returns></returns>
        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new FeederFillClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        /// <summary>
        /// Callback throught which all data changes are processed into the clock data items
        /// </summary>
        /// <param name="dataElement">Returned data element.</param>
        /// <param name="first">Flags whether is this the first element to update within this range.</param>
        /// <param name="last">Flags whether is this the last element to update within this range.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null)
            {
                if (dataElement.Value.Length > 0)
                {
                    // Elements with no value, or outside the house addressing, never reach the
                    // base class.
                    if (CheckHouseAddressing(dataElement))
                    {
                        base.Callback(dataElement, first, last);
                    }
                }
            }
        }
        #endregion Methods Protected
    }
}
