/*
 * Keeps the bird weight carousel in step with the controller. It subscribes to the scale count as
 * a single address and to six ranges, each covering one weighing field over every bird weigher
 * entry, and both kinds of value arrive in Callback. The scale count decides how many pages exist,
 * the house plus one per scale, and a change in that number raises CollectionChanged with Reset.
 * Every other value is offered to the pages, and each page keeps it only if the entry index
 * matches. BirdScalesNotInstalled is raised for CT2 houses and whenever a count of zero arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using API.Mobile.CT3.Model.CurrentConditions.BirdWeight;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// Today's bird weighing results: one carousel item for the house and one per bird scale,
    /// built when the controller reports the scale count. The weighing fields arrive through one
    /// range each over the bird weigher entries.
    /// </summary>
    public class CurrentConditionsBirdWeightData : BaseModel
    {
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _ranges;

        public CurrentConditionsBirdWeightData()
        {
            CarouselDataItems = new Collection<BirdWeightCarouselItem>();

            _subscriptionAddresses = new List<IDataElementAddress>(1)
            {
                Addr.House.FactoryScale.NumberOf
            };

            _ranges = new List<IDataElementRange>();
            // Each range runs from the field's start address to the end address that
            // CreateRangeEndAddress makes over part 1, so one subscription covers that field for
            // the house entry and for every scale.
            foreach (IDataElementAddress start in new[] { Addr.House.BirdWeigher.BirdWeight, Addr.House.BirdWeigher.BirdGrowth,
                                                          Addr.House.BirdWeigher.BirdStandard, Addr.House.BirdWeigher.BirdNumber,
                                                          Addr.House.BirdWeigher.BirdUniformity, Addr.House.BirdWeigher.BirdCovariance })
            {
                // The bird weigher entry is address part 1.
                _ranges.Add(new DataElementRange(start, DataElementAddress.CreateRangeEndAddress(start, 1)));
            }
        }

        /// <summary>
        /// Zero until the first count arrives.
        /// </summary>
        public uint NumberOfScales { get; private set; }

        public Collection<BirdWeightCarouselItem> CarouselDataItems { get; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        public event EventHandler BirdScalesNotInstalled;

        protected virtual void OnBirdScalesNotInstalled(EventArgs e)
        {
            BirdScalesNotInstalled?.Invoke(this, e);
        }

        public override async Task Subscribe()
        {
            try
            {
                // CT2 houses have no bird scales in this app.
                if (IsCT2)
                {
                    // Nothing is subscribed in this case, so Callback never runs and the carousel
                    // stays empty.
                    OnBirdScalesNotInstalled(EventArgs.Empty);
                }
                else if (App.FACPClient?.IsConnected == true)
                {
                    // Nothing is subscribed while the client is not connected. Exceptions from
                    // either call are swallowed, so a failure in the second call leaves the first
                    // subscription in place.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false).ConfigureAwait(false);
                    await App.CommunicationManager.Subscribe(_ranges, Callback).ConfigureAwait(false);
                }
            }
            catch (Exception)
            { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false).ConfigureAwait(false);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback).ConfigureAwait(false);
                }
            }
            catch (Exception)
            { }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // Empty values and values that CheckHouseAddressing refuses are dropped before any
                // bytes are read.
                if (dataElement.Value == null || dataElement.Value.Length == 0 || !CheckHouseAddressing(dataElement))
                {
                    return;
                }

                if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryScale.NumberOf))
                {
                    // The count is stored even when it is unchanged; in that case
                    // UpdateCarouselItems returns without raising an event.
                    NumberOfScales = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (NumberOfScales == 0)
                    {
                        // After raising the event, zero also removes every page.
                        OnBirdScalesNotInstalled(EventArgs.Empty);
                    }
                    UpdateCarouselItems();
                }
                else
                {
                    // ToList takes a copy, so the loop walks a snapshot of the pages. The first
                    // page that takes the value ends the loop. A value that arrives while no page
                    // has its entry index, for example before the first count, is dropped.
                    foreach (BirdWeightCarouselItem item in CarouselDataItems.ToList())
                    {
                        if (item.TryUpdate(dataElement))
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The house page plus one page per scale; no scale, no page.
        /// </summary>
        private void UpdateCarouselItems()
        {
            // Example: 2 scales give 3 pages with indexes 0, 1 and 2. 0 scales give no pages at
            // all, not even a house page.
            int wanted = NumberOfScales == 0 ? 0 : (int)NumberOfScales + 1;
            if (wanted == CarouselDataItems.Count)
            {
                return;
            }

            // Pages are removed from the end, and each new page gets an index equal to the current
            // count, so indexes always run from 0 to wanted minus 1. A re-added page shows "--"
            // and zeros until its fields arrive again.
            while (CarouselDataItems.Count > wanted)
            {
                CarouselDataItems.RemoveAt(CarouselDataItems.Count - 1);
            }
            while (CarouselDataItems.Count < wanted)
            {
                CarouselDataItems.Add(new BirdWeightCarouselItem((ushort)CarouselDataItems.Count));
            }
            // One Reset covers the whole change instead of one event per page.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
