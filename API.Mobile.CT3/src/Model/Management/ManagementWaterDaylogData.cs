/*
 * Keeps a list of 24 day-log water entries in step with the controller. Subscribe sizes the list
 * and registers Callback for the Time and Value ranges under Event.Root, and each arriving element
 * is routed by its address index to one entry. When a batch ends, listeners get a Reset
 * notification with the entry list as sender. On a CT2 unit no subscription is made and only a
 * house-data change is raised. OnProgramTypeUpdated pushes the breeder flag into every entry and
 * clears its values.
 */
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses.House.WaterConsumptionDaylog;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementWaterDaylogData : BaseModel
    {
        /// <summary>
        /// Address ranges passed to both Subscribe and Unsubscribe together with Callback; the
        /// constructor replaces this initial empty list.
        /// </summary>
        readonly List<IDataElementRange> _subscriptionRanges = new List<IDataElementRange>();

        public List<ManagementDayLogEntry> WaterDaylogData = new List<ManagementDayLogEntry>();

        public ManagementWaterDaylogData()
        {
            _subscriptionRanges = new List<IDataElementRange>
            {
                new DataElementRange(Event.Time, DataElementAddress.CreateRangeEndAddress(Event.Time, new ushort[] {
                    2 })),
                new DataElementRange(Event.Value, DataElementAddress.CreateRangeEndAddress(Event.Value, new ushort[] {
                    2 })),
            };
        }

        protected IDataElementAddress EntryBaseAddress { get { return Event.Root; } }

        public override async Task Subscribe()
        {
            try
            {
                if (IsCT2)
                {
                    OnHouseDataChanged(EventArgs.Empty);
                    return;
                }
                // Entries must exist before subscribing, because Callback indexes straight into
                // WaterDaylogData and never creates entries.
                OnCounterChanged(24);
                await App.CommunicationManager.Subscribe(_subscriptionRanges, Callback);
            }
            catch (Exception) { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionRanges, Callback);
            }
            catch (Exception) { }
        }

        protected ManagementDayLogEntry CreateEntry(IDataElementAddress baseAddress)
        {
            return new ManagementWaterDayLogEntry(baseAddress);
        }

        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            foreach (ManagementDayLogEntry entry in WaterDaylogData)
            {
                entry.IsBreeder = IsBreeder;
                entry.ResetValues();
            }
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                // Elements with no value, from another house, or outside Event.Root are dropped;
                // an index past the end of the list throws and is swallowed by the catch below.
                if (dataElement.Value == null || dataElement.Value.Length == 0) { return; }

                if (!CheckHouseAddressing(dataElement)) { return; }

                if (!DataElementAddress.IsBaseEqual(dataElement.Address, EntryBaseAddress, 0, EntryBaseAddress.Count)) { return; }

                int index = dataElement.Address[2].Index;

                WaterDaylogData[index].TryUpdate(dataElement, firstItem, lastItem);
            }
            catch (Exception) { }
            finally
            {
                // The finally also runs after the early returns above, so the last element of a
                // batch triggers a Reset whether or not it updated an entry.
                if (lastItem)
                {
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }
        }

        /// <summary>
        /// Grows or shrinks the list to newCount and keeps existing entries; for example, going
        /// from 20 to 24 adds entries for indices 20 to 23, and going from 24 to 20 removes indices
        /// 20 to 23.
        /// </summary>
        protected void OnCounterChanged(int newCount)
        {
            int currentCount = WaterDaylogData.Count;

            if (currentCount > newCount)
            {
                // Delete entries
                int removeCount = currentCount - newCount;
                WaterDaylogData.RemoveRange(newCount, removeCount);
            }
            else if (currentCount < newCount)
            {
                // Add entries
                for (int i = currentCount; i < newCount; i++)
                {
                    // Each new entry gets its own copy of the root address, with the last level's
                    // index set to the entry's position.
                    DataElementAddress baseAddress = new DataElementAddress(EntryBaseAddress);
                    baseAddress[baseAddress.Count - 1].Index = (ushort)i;
                    ManagementDayLogEntry item = CreateEntry(baseAddress);
                    item.IsBreeder = IsBreeder;
                    WaterDaylogData.Add(item);
                }
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(WaterDaylogData, e);
        }
    }
}
