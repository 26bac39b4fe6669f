/*
 * Builds the fill clock overview for a CT2 house and keeps its list of clock items in step with
 * whether sexes are fed separately and which of the female and male fill clocks are enabled.
 * Subscribe registers the base subscriptions plus three extra addresses, and Unsubscribe undoes
 * the same set. Every update goes through Callback, which dispatches on the address and passes
 * unknown addresses to the base. SeparateSexes, the two enable flags and the two cached items form
 * shared state that Callback keeps consistent with ClocksDataItems.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    ///     fill clock overview data.
    /// </summary>
    /// <seealso cref="ClocksOverviewDataBase" />
    public class FillClocksOverviewCT2Data : ClocksOverviewDataBase
    {
        /// <summary>
        /// Enable flags start false and are stored on every Females or Males update, even while
        /// sexes are not separate, so a later rebuild sees the latest value.
        /// </summary>
        private bool _enableFemaleFill;
        private bool _enableMaleFill;

        /// <summary>
        /// Cached female and male items, kept so the enable callbacks can add or remove the same
        /// instances; both are null after a rebuild without separate sexes.
        /// </summary>
        private ClockOverviewDataItemBase _femaleItem;
        private ClockOverviewDataItemBase _maleItem;

        public FillClocksOverviewCT2Data() : base(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Root))
        {
            // Description and status ranges end via CreateRangeEndAddress with 1, while the relay
            // range passes an extra argument of 2.
            DescriptionStartAddress = Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Description;
            StatusStartAddress = Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Status;
            RelayAssignedStartAddress = Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Relay;

            DescriptionEndAddress =
                DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Description, 1);
            StatusEndAddress =
                DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Status, 1);
            RelayAssignedEndAddress =
                DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Relay, 1, 2);

            // The counter address comes from the House address set rather than CT2House; Callback
            // compares incoming addresses against it.
            CounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederFillClock.NumberOf);

            Title = "Fill Clocks";
        }

        /// <summary>
        ///     the CT2 house separate sexes status
        /// </summary>
        public bool SeparateSexes { get; private set; }

        /// <summary>
        ///     Subscribe for data updates.
        /// </summary>
        /// <returns></returns>
        public override async Task Subscribe()
        {
            // Non-CT2 houses subscribe to nothing and only raise ClockDataHasChanged once.
            if (!IsCT2)
            {
                ClockDataHasChanged();
                return;
            }

            // Any exception is swallowed, and because the subscriptions run in sequence, those
            // after a failing one are never made.
            try
            {
                await base.Subscribe().ConfigureAwait(false);

                // All three extra addresses use the same Callback, which tells them apart by
                // address.
                await App.CommunicationManager
                    .Subscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, Callback)
                    .ConfigureAwait(false);

                await App.CommunicationManager
                    .Subscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Females, Callback)
                    .ConfigureAwait(false);

                await App.CommunicationManager
                    .Subscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Males, Callback)
                    .ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Unsubscribe from data updates.
        /// </summary>
        /// <returns></returns>
        public override async Task Unsubscribe()
        {
            // No IsCT2 check here, so unsubscribing is attempted even when Subscribe returned
            // early; failures are swallowed the same way.
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);

                await App.CommunicationManager
                    .Unsubscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, Callback)
                    .ConfigureAwait(false);

                await App.CommunicationManager
                    .Unsubscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Females, Callback)
                    .ConfigureAwait(false);

                await App.CommunicationManager
                    .Unsubscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Males, Callback)
                    .ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Factory function to create a <see cref="FillClockOverviewCT2DataItem" />
        /// </summary>
        /// <returns></returns>
        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            // SeparateSexes is read at creation time, so Callback must set it before creating
            // items. With separate sexes, a last-segment index of 0 gives "Female Fill", 1 gives
            // "Male Fill", and any other index keeps "Fill"; without separate sexes the title is
            // always "Fill".
            var title = "Fill";

            if (SeparateSexes)
            {
                var index = dataItemBaseAddress[dataItemBaseAddress.Count - 1].Index;

                if (index == 0)
                {
                    title = "Female Fill";
                }
                else if (index == 1)
                {
                    title = "Male Fill";
                }
            }

            return new FillClockOverviewCT2DataItem(dataItemBaseAddress, isCT2, title);
        }

        /// <summary>
        ///     Function called when a requested piece of data has been updated
        /// </summary>
        /// <param name="dataElement">an IDataElement which represents the data that has been received</param>
        /// <param name="first">Denotes if this is the first piece of data of this type (used mostly for serial protocol)</param>
        /// <param name="last">Denotes if this is the last piece of data of this type (used mostly for serial protocol)</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Updates with no bytes, or that fail the house addressing check, are ignored.
            if (dataElement.Value == null || dataElement.Value.Length == 0 ||
                !CheckHouseAddressing(dataElement))
            {
                return;
            }

            var address = dataElement.Address;

            if (DataElementAddress.AreEqual(address, CounterAddress, false))
            {
                // Reads the first four bytes as an unsigned count, so the value needs at least
                // four bytes; only a count of zero triggers ClockDataHasChanged, and other counts
                // do nothing here.
                if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                {
                    ClockDataHasChanged();
                }
            }
            else if (DataElementAddress.AreEqual(address,
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, false))
            {
                //Changed to the CT-2 Separate Sexes status
                var oldFeedingSeparateSexes = SeparateSexes;
                // The first byte decides the flag: any nonzero byte means true.
                SeparateSexes = BitConverter.ToBoolean(dataElement.Value, 0);

                // The empty-list check forces a build on the first update after subscribing,
                // because SeparateSexes starts false and a false value would otherwise count as
                // unchanged.
                if (oldFeedingSeparateSexes != SeparateSexes || ClocksDataItems.Count == 0)
                {
                    ClocksDataItems.Clear();

                    if (SeparateSexes)
                    {
                        // Each item gets its own copy of DataItemBaseAddress with the last
                        // segment's index set: 0 for female, 1 for male.
                        var femaleAddress = new DataElementAddress(DataItemBaseAddress);
                        femaleAddress[femaleAddress.Count - 1].Index = 0;
                        _femaleItem = CreateDataItem(femaleAddress, IsCT2);

                        var maleAddress = new DataElementAddress(DataItemBaseAddress);
                        maleAddress[maleAddress.Count - 1].Index = 1;
                        _maleItem = CreateDataItem(maleAddress, IsCT2);

                        // Both items are always created, but only enabled ones are shown, so the
                        // enable callbacks can add them later without recreating them.
                        if (_enableFemaleFill)
                        {
                            ClocksDataItems.Add(_femaleItem);
                        }

                        if (_enableMaleFill)
                        {
                            ClocksDataItems.Add(_maleItem);
                        }
                    }
                    else
                    {
                        // Without separate sexes, one item at index 0 is shown and the cached
                        // items are dropped.
                        var singleAddress = new DataElementAddress(DataItemBaseAddress);
                        singleAddress[singleAddress.Count - 1].Index = 0;
                        ClocksDataItems.Add(CreateDataItem(singleAddress, IsCT2));
                        _femaleItem = null;
                        _maleItem = null;
                    }

                    // A Reset notification is raised because the whole list may have been
                    // replaced.
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Reset));
                }
            }
            else if (DataElementAddress.AreEqual(address,
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Females, false))
            {
                // Any nonzero four-byte value counts as enabled. For example, a change from 0 to 5
                // turns the flag from false to true.
                var enableFemaleFill = BitConverter.ToUInt32(dataElement.Value, 0);
                var oldEnableFemaleFill = _enableFemaleFill;
                _enableFemaleFill = enableFemaleFill != 0;

                // The list is touched only when sexes are separate and the flag actually changed.
                // Otherwise the new value is just kept for the next rebuild.
                if (SeparateSexes && oldEnableFemaleFill != _enableFemaleFill)
                {
                    if (_enableFemaleFill)
                    {
                        ClocksDataItems.Add(_femaleItem);
                    }
                    else
                    {
                        ClocksDataItems.Remove(_femaleItem);
                    }

                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Reset));
                }
            }
            else if (DataElementAddress.AreEqual(address,
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeederFillClock.Males, false))
            {
                // Same handling as the female flag, applied to the male item.
                var enableMaleFill = BitConverter.ToUInt32(dataElement.Value, 0);
                var oldEnableMaleFill = _enableMaleFill;
                _enableMaleFill = enableMaleFill != 0;

                if (SeparateSexes && oldEnableMaleFill != _enableMaleFill)
                {
                    if (_enableMaleFill)
                    {
                        ClocksDataItems.Add(_maleItem);
                    }
                    else
                    {
                        ClocksDataItems.Remove(_maleItem);
                    }

                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                        NotifyCollectionChangedAction.Reset));
                }
            }
            else
            {
                // Any address not handled above, such as description, status or relay data, is
                // passed to the base class.
                base.Callback(dataElement, first, last);
            }
        }
    }
}
