/*
 * Keeps a house's mortality management settings in sync with the controller through
 * App.CommunicationManager. Two house-level flags (mortality enabled, separate sexes) stay
 * subscribed, and only one of three mortality views (total, males, females) is subscribed at a
 * time, chosen by _currentBaseIndex. Before a view is subscribed, its index is written to a
 * select-index data element, and then the view's addresses are subscribed. Callback decodes the
 * two flags and hands every other value to the selected view. A parallel list of carousel items
 * shows the male and female pages only while separate sexes is installed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Management {
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class ManagementMortalityData : BaseModel, INotifyPropertyChanged {
        public delegate void InstalledChangedEventHandler ( object sender, EventArgs e );
        /// <summary>
        /// Raised each time an Enabled value arrives, even if MortalityInstalled did not change.
        /// </summary>
        public event InstalledChangedEventHandler MortalityInstalledChanged;

        public bool MortalityInstalled { get; private set; }
        public bool SeperateSexesInstalled { get; private set; }

        /// <summary>
        /// The order is fixed: index 0 is the total view, 1 males and 2 females. _currentBaseIndex
        /// and the carousel positions use the same numbering.
        /// </summary>
        public ObservableCollection<ManagementMortality.ManagementMortalityBase> MortalityData { get; }

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Holds the view index as four bytes. It is written to the controller before the matching
        /// view is subscribed.
        /// </summary>
        private readonly DataElement CT2SelectIndexDataElement;
        private int _currentBaseIndex;
        /// <summary>
        /// True from the start of BaseSubscribe until BaseUnsubscribe. It stops the selected view
        /// from being subscribed twice.
        /// </summary>
        private bool _isBaseSubscribed;

        public ManagementMortalityData () {
            _subscriptionAddresses = new List<IDataElementAddress> ( 1 ) {
                House.MortalityManagement.Enabled,
                House.MortalityManagement.SeparateSexes
            };

            MortalityData = new ObservableCollection<ManagementMortality.ManagementMortalityBase> {
                new ManagementMortality.ManagementMortalityTotalData (),
                new ManagementMortality.ManagementMortalityMalesData (),
                new ManagementMortality.ManagementMortalityFemalesData ()
            };

            CT2SelectIndexDataElement = new DataElement ( CT2House.MortalityManagement.SelectIndex, null );

            InitCarouselItems ();
        }

        public override async Task Subscribe () {
            try {
                await App.CommunicationManager.Subscribe ( _subscriptionAddresses, Callback );

                // With a non-zero index the view is not subscribed here. Callback subscribes it
                // once SeparateSexes arrives, and resets the index to 0 if sexes are not separate.
                if ( _currentBaseIndex == 0 ) {
                    BaseSubscribe ();
                }
            }
            catch ( Exception ) {
                // Nothing for the moment.
            }
        }

        public void ChangeBaseSubscribe ( int newIndex ) {
            if ( newIndex == _currentBaseIndex ) {
                return;
            }

            // Without separate sexes only the total view (0) may be chosen, so requests for 1 or 2
            // are ignored.
            if ( SeperateSexesInstalled == false && newIndex != 0 ) {
                return;
            }

            // BaseUnsubscribe reads _currentBaseIndex before its first await, so it must run
            // before the index changes, or it would unsubscribe the new view. Neither call is
            // awaited.
            if ( _isBaseSubscribed ) {
                BaseUnsubscribe ();
                _currentBaseIndex = newIndex;
                BaseSubscribe ();

                return;
            }

            // When nothing is subscribed, the index is only stored and is used by the next
            // BaseSubscribe.
            _currentBaseIndex = newIndex;
        }

        private async void BaseSubscribe () {
            if ( _isBaseSubscribed == false ) {
                // The flag is set before the awaits, so a second call while they run (the
                // SeparateSexes value arriving during Subscribe) does not subscribe the view again.
                _isBaseSubscribed = true;

                // On a little-endian device, index 2 becomes the bytes 2,0,0,0.
                CT2SelectIndexDataElement.Value = BitConverter.GetBytes ( (uint) _currentBaseIndex );

                await App.CommunicationManager.SetDataElement ( CT2SelectIndexDataElement );
                await App.CommunicationManager.Subscribe ( MortalityData[_currentBaseIndex].SubscriptionAddresses, Callback );
            }
        }

        private async void BaseUnsubscribe () {
            if ( _isBaseSubscribed ) {
                _isBaseSubscribed = false;

                await App.CommunicationManager.Unsubscribe ( MortalityData[_currentBaseIndex].SubscriptionAddresses, Callback );
            }
        }

        public override async Task Unsubscribe () {
            try {
                await App.CommunicationManager.Unsubscribe ( _subscriptionAddresses, Callback );

                // The house flags are unsubscribed first, then the view that is currently
                // selected.
                BaseUnsubscribe ();
            }
            catch ( Exception ) {
                // Nothing for the moment.
            }
        }

        protected override void OnProgramTypeUpdated ( bool programTypeChanged ) {
        }

        protected override void Callback ( IDataElement dataElement, bool first, bool last ) {
            // Null or empty values carry nothing to decode and are dropped before address
            // matching.
            if ( dataElement.Value == null || dataElement.Value.Length == 0 ) {
                return;
            }

            if ( !CheckHouseAddressing ( dataElement ) ) {
                return;
            }

            if ( DataElementAddress.AreEqual ( dataElement.Address, House.MortalityManagement.Enabled, false ) ) {
                // ToBoolean reads only the first byte, and any non-zero byte counts as true.
                MortalityInstalled = BitConverter.ToBoolean ( dataElement.Value, 0 );
                OnInstalledChanged ( EventArgs.Empty );
            }
            else if ( DataElementAddress.AreEqual ( dataElement.Address, House.MortalityManagement.SeparateSexes, false ) ) {
                bool separateSexesInstalled = BitConverter.ToBoolean ( dataElement.Value, 0 );
                SeperateSexesInstalled = separateSexesInstalled;
                // When sexes are tracked separately, the total view is read-only.
                MortalityData[0].ReadOnly = separateSexesInstalled;

                // The view is subscribed only if Subscribe did not already do it. Falling back to
                // index 0 keeps a stored male or female choice from being used when sexes are not
                // separate.
                if ( !_isBaseSubscribed ) {
                    if ( !separateSexesInstalled ) {
                        _currentBaseIndex = 0;
                    }

                    BaseSubscribe ();
                }

                OnHouseDataChanged ( EventArgs.Empty );
            }
            else {
                // Any address that is not a house flag is assumed to belong to the selected view,
                // which decides itself whether to take the value.
                MortalityData[_currentBaseIndex].TryUpdate ( dataElement, first, last );
            }
        }

        protected virtual void OnInstalledChanged ( EventArgs e ) {
            MortalityInstalledChanged?.Invoke ( this, e );
        }

        /// <summary>
        /// Items 0, 1 and 2 match the MortalityData order. Each item's tab images mark its own
        /// position as active.
        /// </summary>
        internal ObservableCollection<ManagementMortality.MortalityCarouselItem> CarouselItems { get; private set; }
        private ManagementMortality.MortalityCarouselItem TotalCarouselItem;
        private ManagementMortality.MortalityCarouselItem MaleCarouselItem;
        private ManagementMortality.MortalityCarouselItem FemaleCarouselItem;

        void InitCarouselItems () {
            TotalCarouselItem = new ManagementMortality.MortalityCarouselItem ( "Mortality Total", false, false ) {
                CarouselPosition = 0,
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "inactiveicon.png",
            };
            MaleCarouselItem = new ManagementMortality.MortalityCarouselItem ( "Mortality Male", false, false ) {
                CarouselPosition = 1,
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TabImage3 = "inactiveicon.png"
            };
            FemaleCarouselItem = new ManagementMortality.MortalityCarouselItem ( "Mortality Female", false, false ) {
                CarouselPosition = 2,
                TabImage1 = "inactiveicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "activeicon.png",
            };

            CarouselItems = new ObservableCollection<ManagementMortality.MortalityCarouselItem> {
                TotalCarouselItem,
                MaleCarouselItem,
                FemaleCarouselItem
            };

            // SeperateSexesInstalled is still false here, so the male and female items are removed
            // straight away and only the total item remains.
            UpdateCarouselItems ();
        }

        /// <summary>
        /// Callback does not call this method, so the carousel reflects SeperateSexesInstalled only
        /// as of the last call. Contains checks keep items from being added or removed twice.
        /// </summary>
        public async void UpdateCarouselItems () {
            bool item2Visible;
            bool item3Visible;

            if ( SeperateSexesInstalled ) {
                item2Visible = true;
                item3Visible = true;

                if ( !CarouselItems.Contains ( MaleCarouselItem ) ) {
                    // Changes to the bound collection are made on the main thread.
                    await Device.InvokeOnMainThreadAsync ( () => {
                        CarouselItems.Add ( MaleCarouselItem );
                    } );
                }
                if ( !CarouselItems.Contains ( FemaleCarouselItem ) ) {
                    // The male and female items are added and removed together, so appending
                    // restores the order total, male, female.
                    await Device.InvokeOnMainThreadAsync ( () => {
                        CarouselItems.Add ( FemaleCarouselItem );
                    } );
                }
            }
            else {
                item2Visible = false;
                item3Visible = false;

                if ( CarouselItems.Contains ( MaleCarouselItem ) ) {
                    await Device.InvokeOnMainThreadAsync ( () => {
                        CarouselItems.Remove ( MaleCarouselItem );
                    } );
                }
                if ( CarouselItems.Contains ( FemaleCarouselItem ) ) {
                    await Device.InvokeOnMainThreadAsync ( () => {
                        CarouselItems.Remove ( FemaleCarouselItem );
                    } );
                }
            }
            // Runs after the list changes. With separate sexes off, only the total item remains,
            // and its second and third icons are hidden.
            foreach ( ManagementMortality.MortalityCarouselItem carouselItem in CarouselItems ) {
                carouselItem.Icon2Visible = item2Visible;
                carouselItem.Icon3Visible = item3Visible;
            }
        }
    }
}
