/*
 * Lists the feed-winch clocks in the clocks overview. It gives the base the description, status
 * and relay start and end addresses plus the factory clock count address, and creates one
 * FeedWinchOverviewDataItem per clock. On a CT2 controller, Subscribe and Unsubscribe also
 * register or remove Callback for the separate-sexes flag after the base call, and both swallow
 * any exception. Callback raises ClockDataHasChanged when that flag reads false, then passes every
 * accepted element, the flag included, to the base.
 */
using System;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeedWinchOverviewData : ClocksOverviewDataBase
    {
        #region Constructors

        public FeedWinchOverviewData() :
            base(new DataElementAddress(House.FeedWinchClock.Root))
        {
            DescriptionStartAddress = House.FeedWinchClock.Description;
            StatusStartAddress = House.FeedWinchClock.Status;
            RelayAssignedStartAddress = House.FeedWinchClock.Relay;

            // Description and status ends use argument 1; the relay end is created with the extra
            // argument 2.
            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(
                                           House.FeedWinchClock.Description, 1);
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(
                                           House.FeedWinchClock.Status, 1);
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(
                                           House.FeedWinchClock.Relay, 1, 2);

            CounterAddress = new DataElementAddress(House.FactoryFeedWinchClock.NumberOf);

            // The list title is "Spare Clocks", while each item's starting Description is "Feed
            // Winch".
            Title = "Spare Clocks";
        }

        #endregion

        #region Public Methods

        public async override Task Subscribe()
        {
            try
            {
                await base.Subscribe().ConfigureAwait(false);
                
                if (IsCT2)
                {
                    // This runs only after the base subscription succeeds. If the base throws, the
                    // catch below skips the flag subscription as well.
                    await App.CommunicationManager.Subscribe(
                        Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes,
                        Callback, false, (IFacpClient)null);
                }
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        public async override Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);

                if (IsCT2)
                {
                    // The arguments must match those given to Subscribe so that the same
                    // registration is removed.
                    await App.CommunicationManager.Unsubscribe(
                        Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes,
                        Callback, false, (IFacpClient)null);
                }
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        #endregion

        #region Protected Methods

        protected override ClockOverviewDataItemBase CreateDataItem(
                                    IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new FeedWinchOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        #region Callback

        protected override void Callback(IDataElement dataElement,
                                          bool first,
                                          bool last)
        {
            if (dataElement.Value != null &&
                dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                // Only a zero first byte counts as false and raises the change, since
                // BitConverter.ToBoolean treats any nonzero byte as true.
                if (DataElementAddress.AreEqual(dataElement.Address,
                                               CT2House.FeedManagement.SeparateSexes))
                {
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        ClockDataHasChanged();
                    }
                }

                // Unlike the CT2 details callback, the flag element is also passed to the base,
                // after any change notification.
                base.Callback(dataElement, first, last);
            }
        }

        #endregion

        #endregion
    }

    internal class FeedWinchOverviewDataItem : ClockOverviewDataItemBase
    {
        #region Constructors

        /// <summary>
        /// Passes 2 to the base together with the CT2 flag, which the item's TryUpdate does not use
        /// itself.
        /// </summary>
        public FeedWinchOverviewDataItem(IDataElementAddress baseAddress, bool isCT2) :
            base(baseAddress, 2, isCT2)
        {
            // Each item reads the same clock address templates as the overview's range addresses.
            // Description starts as "Feed Winch" before any update.
            DescriptionAddress = House.FeedWinchClock.Description;
            StatusAddress = House.FeedWinchClock.Status;
            RelayAssignedAddress = House.FeedWinchClock.Relay;

            Description = "Feed Winch";
        }
        #endregion

        #region Public Methods

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // The update to the data here will not be affected by the device type.
            // So, nothing special is being done with the isCT2 flag here, all that's
            // in the base method.
            base.TryUpdate(dataElement, first, last);
        }

        #endregion
    }
}
