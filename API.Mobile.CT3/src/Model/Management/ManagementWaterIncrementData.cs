/*
 * Keeps the list of water-consumption history entries for one house, along with a copy sorted by
 * time. Two separate subscriptions feed the same Callback: a table set (Age, Time, Increment) and
 * a graph set (Time, Increment). The list length comes from _entryCount, which
 * OnProgramTypeUpdated sets from the controller revision, and OnCounterChanged resizes the list
 * before each subscription. At the end of each batch the sorted copy is rebuilt while the table
 * subscription is active, and a Reset is raised with the sorted copy as sender. DeleteEntries
 * writes a fixed value to every entry's Time and then rebuilds the list.
 */
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.History;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementWaterIncrementData : BaseModel
    {
        public List<ManagementIncrementEntry> WaterIncrementData = new List<ManagementIncrementEntry>();
        /// <summary>
        /// SortItems replaces this with a new instance instead of editing it in place, so holders
        /// of an earlier reference keep the old order.
        /// </summary>
        public ObservableCollection<ManagementIncrementEntry> SortedWaterIncrementData { get; private set; } = new ObservableCollection<ManagementIncrementEntry>();

        readonly List<IDataElementRange> _tableSubscriptionRanges;
        readonly List<IDataElementRange> _graphSubscriptionRanges;

        /// <summary>
        /// These flags track which subscription set is active. _tableSubscribed decides whether
        /// batches are sorted, and _graphSubscribed decides whether a revision or CT2 update raises
        /// a house-data change.
        /// </summary>
        bool _tableSubscribed = false;
        bool _graphSubscribed = false;

        /// <summary>
        /// This stays 0 until OnProgramTypeUpdated sees a CT3 program, so subscribing before that
        /// leaves the list empty.
        /// </summary>
        int _entryCount;

        public ManagementWaterIncrementData()
        {
           _tableSubscriptionRanges = new List<IDataElementRange>
            {
                new DataElementRange(HistoryEntry.Age, DataElementAddress.CreateRangeEndAddress(HistoryEntry.Age, new ushort[] {
                    4 })),
                new DataElementRange(HistoryEntry.Time, DataElementAddress.CreateRangeEndAddress(HistoryEntry.Time, new ushort[] {
                    4 })),
                new DataElementRange(HistoryEntry.Increment, DataElementAddress.CreateRangeEndAddress(HistoryEntry.Increment, new ushort[] {
                    4 })),
            };
            _graphSubscriptionRanges = new List<IDataElementRange>
            {
                new DataElementRange(HistoryEntry.Time, DataElementAddress.CreateRangeEndAddress(HistoryEntry.Time, new ushort[] {
                    4 })),
                new DataElementRange(HistoryEntry.Increment, DataElementAddress.CreateRangeEndAddress(HistoryEntry.Increment, new ushort[] {
                    4 })),
            };
        }

        protected IDataElementAddress EntryBaseAddress { get { return HistoryEntry.Root; } }

        public string DayResourceText { get { return Resx.AppResources.Management_Water_IncrementTable_DayText; } }

        public string TimeResourceText { get { return Resx.AppResources.Management_Water_IncrementTable_TimeText; } }

        public string ValueResourceText { get { return Resx.AppResources.Management_Water_IncrementTable_ValueText; } }

        public override async Task Subscribe()
        {
            try
            {
                if (IsCT2)
                {
                    OnHouseDataChanged(EventArgs.Empty);
                    return;
                }
                OnCounterChanged(_entryCount);
                // Set before subscribing, so a batch that ends while the call is awaited is sorted.
                _tableSubscribed = true;
                await App.CommunicationManager.Subscribe(_tableSubscriptionRanges, Callback);
            }
            catch (Exception) { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_tableSubscriptionRanges, Callback);
            }
            catch (Exception) { }
            finally
            {
                // Cleared in finally, so the flag drops even when unsubscribing throws.
                _tableSubscribed = false;
            }
        }

        public async Task SubscribeRanges()
        {
            try
            {
                OnCounterChanged(_entryCount);
                await App.CommunicationManager.Subscribe(_graphSubscriptionRanges, Callback);
                // Set only after the await completes without throwing, so a failed subscribe
                // leaves the flag false.
                _graphSubscribed = true;
            }
            catch (Exception) { }
        }

        public async Task UnsubscribeRanges()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_graphSubscriptionRanges, Callback);
            }
            catch (Exception) { }
            finally
            {
                _graphSubscribed = false;
            }
        }

        protected ManagementIncrementEntry CreateEntry(IDataElementAddress baseAddress)
        {
            return new ManagementWaterIncrementEntry(baseAddress);
        }

        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            foreach (ManagementIncrementEntry entry in WaterIncrementData)
            {
                entry.IsBreeder = IsBreeder;
                entry.ResetValues();
            }

            if (IsCT3)
            {
                // Revision 3938 and later gives 336 entries and earlier revisions give 168. An
                // earlier revision also raises a house-data change unless the graph subscription
                // is active.
                if (App.HouseData.ApplRevisionNr >= 3938)
                {
                    _entryCount = 336;
                }
                else
                {
                    _entryCount = 168;
                    if (!_graphSubscribed)
                    {
                        OnHouseDataChanged(EventArgs.Empty);
                    }
                }
                // Only a list that already has entries is resized here; an empty list is sized on
                // the next Subscribe or SubscribeRanges.
                if (WaterIncrementData.Count > 0)
                {
                    OnCounterChanged(_entryCount);
                }
            }
            else if (IsCT2)
            {
                if (_graphSubscribed)
                {
                    OnHouseDataChanged(EventArgs.Empty);
                }
            }
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                if (dataElement.Value == null || dataElement.Value.Length == 0) { return; }

                if (!CheckHouseAddressing(dataElement)) { return; }

                if (!DataElementAddress.IsBaseEqual(dataElement.Address, EntryBaseAddress, 0, EntryBaseAddress.Count)) { return; }

                // The entry index is read from address level 4. Elements that fail the checks
                // above are dropped, and an index past the end of the list throws and is
                // swallowed.
                int index = dataElement.Address[4].Index;

                WaterIncrementData[index].TryUpdate(dataElement, firstItem, lastItem);
            }
            catch (Exception) { }
            finally
            {
                // The finally also runs after the early returns, so every batch end raises Reset.
                // Without an active table subscription the sorted copy is not refreshed, and the
                // sender is the previous snapshot.
                if (lastItem)
                {
                    if (_tableSubscribed)
                    {
                        SortItems();
                    }
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }
        }

        /// <summary>
        /// Grows or shrinks the list to newCount and keeps existing entries. Going from 168 to 336
        /// appends indices 168 to 335, and going from 336 to 168 removes 168 entries starting at
        /// index 168.
        /// </summary>
        protected void OnCounterChanged(int newCount)
        {
            int currentCount = WaterIncrementData.Count;

            if (currentCount > newCount)
            {
                // Delete entries
                int removeCount = currentCount - newCount;
                WaterIncrementData.RemoveRange(newCount, removeCount);
            }
            else if (currentCount < newCount)
            {
                // Add entries
                for (int i = currentCount; i < newCount; i++)
                {
                    // Each entry gets its own copy of the root address, with the last level's
                    // index set to its position.
                    DataElementAddress baseAddress = new DataElementAddress(EntryBaseAddress);
                    baseAddress[baseAddress.Count - 1].Index = (ushort)i;
                    ManagementIncrementEntry item = CreateEntry(baseAddress);
                    item.IsBreeder = IsBreeder;
                    WaterIncrementData.Add(item);
                }
            }
        }

        void SortItems()
        {
            // Newest first: entries with times 10:00, 12:00 and 11:00 come out as 12:00, 11:00,
            // 10:00.
            var sortedItems = WaterIncrementData.OrderByDescending(dataItem => dataItem.ActualTime).ToList();
            SortedWaterIncrementData = new ObservableCollection<ManagementIncrementEntry>(sortedItems);
        }

        public void DeleteEntries()
        {
            for (ushort i = 0; i < _entryCount; i++)
            {
                // One write per index below _entryCount. Each write sets that entry's Time to the
                // 4 bytes of int.MinValue, with no completion callback.
                IDataElement element = new DataElement(HistoryEntry.Time, new byte[4]);
                element.Address[4].Index = i;
                element.Value = BitConverter.GetBytes(int.MinValue);
                App.CommunicationManager.SetDataElement(element, null);
            }
            // The list is rebuilt with fresh entries, so the values reported back are received.
            // SortedWaterIncrementData is left untouched, and no change notification is raised.
            WaterIncrementData.Clear();
            OnCounterChanged(_entryCount);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The sender is the sorted copy, not WaterIncrementData.
            CollectionChanged?.Invoke(SortedWaterIncrementData, e);
        }
    }
}
