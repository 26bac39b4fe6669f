/*
 * Tracks which egg-management features a house has and feeds live egg counts to one of three
 * views: total, collected and floor. Subscribe registers three fixed flag addresses (plus a feed
 * separate-sexes flag on CT2 houses) and the addresses of the currently selected view. Callback
 * sets the flags and passes them to the matching view, and hands every other element to the
 * selected view. ChangeBaseSubscribe moves the view subscription when the selected index changes,
 * and the carousel items mirror the same three views for the UI.
 */
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.ComponentModel;
using LanriLin.Communication.Facp;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using API.Mobile.CT3.Model.Management.ManagementEgg;

namespace API.Mobile.CT3.Model.Management
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class ManagementEggData : BaseModel, INotifyPropertyChanged
    {
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Index into EggData of the view whose addresses are subscribed; 0 total, 1 collected, 2
        /// floor.
        /// </summary>
        private int _currentBaseIndex = 0;
        /// <summary>
        /// Tells ChangeBaseSubscribe whether a view subscription exists that must be moved.
        /// </summary>
        private bool _subscribed;
        private EggCarousellItem TotalCarouselItem;
        private EggCarousellItem CollectedCarouselItem;
        private EggCarousellItem FloorCarouselItem;

        public delegate void InstalledChangedEventHandler(object sender, EventArgs e);
        public event InstalledChangedEventHandler EggManagementInstalledChanged;

        public ManagementEggData()
        {
            _subscriptionAddresses = new List<IDataElementAddress> { House.MortalityManagement.SeparateSexes, House.EggManagement.Enabled, House.FactoryEggCounter.NumberOf };
            // The order must stay total, collected, floor: Callback writes EggData[0] and
            // EggData[1] directly, and the index matches the carousel positions.
            EggData = new ObservableCollection<ManagementEggBase>
            {
                new ManagementEggTotalData(),
                new ManagementEggCollectedData(),
                new ManagementEggFloorData()
            };

            InitCarouselItems();
        }

        public bool EggManagementInstalled { get; private set; }
        public bool SeparateSexesInstalled { get; private set; }
        public bool EggCounterInstalled { get; private set; }
        public bool FeedSeparateSexesInstalled { get; private set; }
        public ObservableCollection<ManagementEggBase> EggData { get; }

        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                if (IsCT2)
                    await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                // The view subscription is started without being awaited, so _subscribed is set
                // before it completes.
                BaseSubscribe();
                _subscribed = true;
            }
            catch (Exception)
            {
            }
        }

        public void ChangeBaseSubscribe(int newIndex)
        {
            if (newIndex == _currentBaseIndex)
                return; //No change

            // On CT2 houses only the total view (index 0) can be selected.
            if (IsCT2 && newIndex != 0)
                return; //CT2 does not support collected and floor eggs

            if (_subscribed)
            {
                // The old subscription is dropped before the index changes; BaseUnsubscribe reads
                // EggData[_currentBaseIndex] before its first await, so it still takes the old
                // view's addresses.
                BaseUnsubscribe();
                _currentBaseIndex = newIndex;
                BaseSubscribe();
            }
            else
                _currentBaseIndex = newIndex;
        }

        /// <summary>
        /// Returns at its first await; any exception from the subscribe call is caught here and
        /// does not reach the caller.
        /// </summary>
        private async void BaseSubscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(EggData[_currentBaseIndex].SubscriptionAddresses, Callback);
            }
            catch (Exception)
            {
            }
        }

        private async void BaseUnsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(EggData[_currentBaseIndex].SubscriptionAddresses, Callback);
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                if (IsCT2)
                    await App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                BaseUnsubscribe();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared even when an unsubscribe call fails, so a later ChangeBaseSubscribe only
                // changes the index.
                _subscribed = false;
            }
        }

        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            if (houseTypeChanged)
            {
                EggData[0].IsCT2 = IsCT2;
                EggData[1].IsCT2 = IsCT2;
                EggData[2].IsCT2 = IsCT2;
            }
            // Only the index is reset here; no subscribe or unsubscribe call is made.
            if (IsCT2 && _currentBaseIndex != 0)
                _currentBaseIndex = 0;//Default to total eggs
        }

        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            // Outside breeder programs egg management counts as not installed, and listeners are
            // told at once.
            if (!IsBreeder)
            {
                EggManagementInstalled = false;
                OnInstalledChanged(EventArgs.Empty);
            }
            else
                base.OnProgramTypeUpdated(programTypeChanged);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value == null || dataElement.Value.Length == 0)
                return;

            // Elements that fail the house address check are dropped before any flag or view sees
            // them.
            if (!CheckHouseAddressing(dataElement))
                return;

            // Fixed flag addresses are tested first; only an element matching none of them goes to
            // the selected view.
            if (DataElementAddress.AreEqual(dataElement.Address, House.EggManagement.Enabled,false))
            {
                EggManagementInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                OnInstalledChanged(EventArgs.Empty);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, House.MortalityManagement.SeparateSexes,false))
            {
                SeparateSexesInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                EggData[0].SeparateSexes = SeparateSexesInstalled;
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryEggCounter.NumberOf, false))
            {
                uint count = BitConverter.ToUInt32(dataElement.Value, 0);
                // Any nonzero counter count means installed: 0 gives false, 2 gives true.
                EggCounterInstalled = count != 0;
                EggData[1].EggCounterInstalled = EggCounterInstalled;
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes,false))
            {
                FeedSeparateSexesInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                EggData[0].FeedSeparateSexes = FeedSeparateSexesInstalled;
            }
            else
                EggData[_currentBaseIndex].TryUpdate(dataElement, first, last);

        }

        protected virtual void OnInstalledChanged(EventArgs e)
        {
            EggManagementInstalledChanged?.Invoke(this, e);
        }

        internal ObservableCollection<EggCarousellItem> CarouselItems { get; private set; }

        private void InitCarouselItems()
        {
            // Each item marks its own tab icon active and the other two inactive, matching its
            // CarouselPosition.
            TotalCarouselItem = new EggCarousellItem("Total", false, false);
            TotalCarouselItem.CarouselPosition = 0;
            TotalCarouselItem.TabImage1 = "activeicon.png";
            TotalCarouselItem.TabImage2 = "inactiveicon.png";
            TotalCarouselItem.TabImage3 = "inactiveicon.png";
            CollectedCarouselItem = new EggCarousellItem("Collected", false, false);
            CollectedCarouselItem.CarouselPosition = 1;
            CollectedCarouselItem.TabImage1 = "inactiveicon.png";
            CollectedCarouselItem.TabImage2 = "activeicon.png";
            CollectedCarouselItem.TabImage3 = "inactiveicon.png";
            FloorCarouselItem = new EggCarousellItem("Floor", false, false);
            FloorCarouselItem.CarouselPosition = 2;
            FloorCarouselItem.TabImage1 = "inactiveicon.png";
            FloorCarouselItem.TabImage2 = "inactiveicon.png";
            FloorCarouselItem.TabImage3 = "activeicon.png";
            CarouselItems = new ObservableCollection<EggCarousellItem>()
            {
                TotalCarouselItem,
                CollectedCarouselItem,
                FloorCarouselItem
            };
        }

        /// <summary>
        /// CT3 houses show all three items and icons 2 and 3; other houses keep only Total and hide
        /// those icons.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool icon2visible;
            bool icon3visible;

            if (IsCT3)
            {
                icon2visible = true;
                icon3visible = true;

                // The Contains checks prevent duplicate items; an item added back goes to the end
                // of the list.
                if (!CarouselItems.Contains(CollectedCarouselItem))
                    CarouselItems.Add(CollectedCarouselItem);

                if (!CarouselItems.Contains(FloorCarouselItem))
                    CarouselItems.Add(FloorCarouselItem);
            }
            else
            {
                icon2visible = false;
                icon3visible = false;

                if (CarouselItems.Contains(CollectedCarouselItem))
                    CarouselItems.Remove(CollectedCarouselItem);

                if (CarouselItems.Contains(FloorCarouselItem))
                    CarouselItems.Remove(FloorCarouselItem);
            }
            // Visibility is set on every item still in the collection, including Total.
            foreach (EggCarousellItem eggItem in CarouselItems)
            {
                eggItem.Icon2Visible = icon2visible;
                eggItem.Icon3Visible = icon3visible;
            }
        }
    }
}
