/*
 * Holds the internal-schedule events of one light clock as graph items. The constructor builds
 * each address object once, and the clock index is written into level 1 of those shared objects
 * before they are used. SubscribeRanges registers two ranges with Callback, which passes each
 * valid element to every item so the item can pick its own values. Sort builds a
 * start-time-ordered copy that the graph can show.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    public class LightClocksDimmerGraphData : BaseModel
    {
        private readonly DataElementAddress _baseAddressEntry;
        private readonly DataElementAddress _nbrOfEventsAddress;
        private readonly IDataElementAddress _timeStartDataElement;
        private readonly IDataElementAddress _dimPercentageDataElement;
        private readonly IDataElementAddress _timeStartEndAddress;
        private readonly IDataElementAddress _dimPercentageEndAddress;
        private readonly Action<IDataElement> _invokeDelegate;
        private ushort _clockIndex;
        private Collection<LightClocksDimmerGraphDataItem> _lightClockDimmerGraphDataItems;
        private Collection<LightClocksDimmerGraphDataItem> _sortedEventsDataItems;

        public LightClocksDimmerGraphData()
        {
            _nbrOfEventsAddress = new DataElementAddress(LightClock.BendPoint.InternalSchedule.NumberOfEvents);
            _baseAddressEntry = new DataElementAddress(LightClock.BendPoint.InternalSchedule.Event.Root);

            _timeStartDataElement = new DataElementAddress(LightClock.BendPoint.InternalSchedule.Event.TimeStart);
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 4);

            _dimPercentageDataElement = new DataElementAddress(LightClock.BendPoint.InternalSchedule.Event.DimmerPercentage);
            _dimPercentageEndAddress = DataElementAddress.CreateRangeEndAddress(_dimPercentageDataElement, 4);
        }
        public Collection<LightClocksDimmerGraphDataItem> LightClockDimmerGraphDataItems
        {
            get => _lightClockDimmerGraphDataItems;
            set
            {
                // Collections compare by reference, so changing the same collection in place, as
                // UnsubscribeRanges does with Clear, raises no notification.
                if (Equals(value, _lightClockDimmerGraphDataItems)) return;
                _lightClockDimmerGraphDataItems = value;
                OnPropertyChanged();
            }
        }

        public Collection<LightClocksDimmerGraphDataItem> SortedEventsDataItems
        {
            get => _sortedEventsDataItems;
            set
            {
                if (Equals(value, _sortedEventsDataItems)) return;
                _sortedEventsDataItems = value;
                OnPropertyChanged();
            }
        }

        private IDataElementAddress CounterAddress
        {
            get
            {
                // The getter changes and returns the one shared instance, so any caller holding it
                // sees later index changes.
                _nbrOfEventsAddress[1].Index = _clockIndex;
                return _nbrOfEventsAddress;
            }
        }

        protected IDataElementAddress EntryBaseAddress
        {
            get
            {
                _baseAddressEntry[1].Index = _clockIndex;
                return _baseAddressEntry;
            }
        }

        private LightClocksDimmerGraphDataItem CreateDataItem(IDataElementAddress baseAddress)
        {
            var address = baseAddress;
            // The passed address is changed in place: level 2 is forced to 0, and the last level
            // becomes the current item count. With three items, the new item gets index 3. The
            // item is not added here, so the caller must add it before creating the next one, or
            // indices repeat.
            baseAddress[2].Index = (ushort)0;
            baseAddress[address.Count - 1].Index = (ushort)LightClockDimmerGraphDataItems.Count;
            return new LightClocksDimmerGraphDataItem(baseAddress);
        }

        public async Task SubscribeRanges()
        {
            //Updates the clock index for subscribed addresses
            _timeStartDataElement[1].Index = _clockIndex;
            // Start and end addresses must carry the same clock index so that each range stays
            // within one clock.
            _timeStartEndAddress[1].Index = _clockIndex;
            _dimPercentageDataElement[1].Index = _clockIndex;
            _dimPercentageEndAddress[1].Index = _clockIndex;

            var subscribeRanges = new List<IDataElementRange>
            {
                new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
                new DataElementRange(_dimPercentageDataElement, _dimPercentageEndAddress),
            };

            await App.CommunicationManager.Subscribe(subscribeRanges, Callback);
        }

        public async Task UnsubscribeRanges()
        {
            // Requires the collection to have been set. Clearing it before unsubscribing means any
            // callback arriving in between loops over nothing.
            LightClockDimmerGraphDataItems.Clear();

            var unsubscribeRanges = new List<IDataElementRange>();
            unsubscribeRanges.Add(new DataElementRange(_timeStartDataElement, _timeStartEndAddress));
            unsubscribeRanges.Add(new DataElementRange(_dimPercentageDataElement, _dimPercentageEndAddress));
            // The same address objects are reused, so this unsubscribes whatever clock index they
            // currently hold.
            await App.CommunicationManager.Unsubscribe(unsubscribeRanges, Callback);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values and elements that fail the house-address check are dropped
            // before any item sees them.
            if (dataElement.Value == null || dataElement.Value.Length == 0 || !CheckHouseAddressing(dataElement)) return;
            foreach (var event_Entry in LightClockDimmerGraphDataItems)
            {
                event_Entry.TryUpdate(dataElement, IsCT2);
            }
        }

        public void Sort()
        {
            // OrderBy is stable, so equal start times keep their collection order. For example,
            // items with indexes 0 to 3 and times 0, 300, 0, 120 sort as index 0, index 2, index 3
            // and index 1, and index 2 is then skipped.
            var list = LightClockDimmerGraphDataItems.OrderBy(dataItem => dataItem.TimeStart).ToList();
            var collection = new Collection<LightClocksDimmerGraphDataItem>();
            collection.Clear();
            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    // A zero start time on any event other than the first marks unused slots, and
                    // they sort to the front. Each unused slot is skipped, so any later real
                    // events are still kept. If there are no items, SortedEventsDataItems
                    // stays as it was.
                    if (item.Index != 0 && item.TimeStart == 0)
                        continue;
                    collection.Add(item);
                }
                // A new instance is assigned so the reference check in the setter passes and the
                // change notification fires.
                SortedEventsDataItems = collection;
            }
        }
    }
}
