/*
 * Builds the clock menu for the current house, showing an entry for each kind of clock that the
 * controller reports as present. Subscribe registers Callback for eleven clock-count addresses,
 * plus the separate-sexes flag on CT2 houses. Each notification stores a decoded uint count and
 * calls UpdateItem, which adds or removes the matching entry on the main thread and keeps the list
 * ordered by Index. Feed-related entries also depend on house type and the sexes setting, through
 * FeedClockSeparateSexes and FeedClockCombinedSexes. A house-type update clears the menu so that
 * later notifications can rebuild it.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    public class ClocksMainData : BaseModel
    {
        #region Members

        // Clocks
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// The first constructor argument is the entry's Index, which Sort uses for display order,
        /// so light (0) always sorts before fill entries (10 to 12). Contains and Remove match
        /// these exact instances, so each field must keep the same object for the life of the
        /// model.
        /// </summary>
        private readonly ClocksCellItem _lightClock = new ClocksCellItem(0, Resx.AppResources.Clocks_MainScreenLightButtonText, "lightclocks.png", typeof(LightClocksMain));
        private readonly ClocksCellItem _feedClock = new ClocksCellItem(1, Resx.AppResources.Clocks_MainScreenFeedButtonText, "feedclock.png", typeof(FeedClocksMain));
        private readonly ClocksCellItem _PDSFlushingClock = new ClocksCellItem(2, Resx.AppResources.Clocks_MainScreenPDSFlushButtonText, "PDS.png", typeof(PDSFlushClockDetails));
        private readonly ClocksCellItem _SpareClock = new ClocksCellItem(3, Resx.AppResources.Clocks_MainScreenSpareButtonText, "spareclock.png", typeof(SpareClocksMain));

        /// <summary>
        /// On CT3 this entry and the CT2 water entry share the female-water count, and the house
        /// type picks which one is shown.
        /// </summary>
        private readonly ClocksCellItem _FemaleWaterClock = new ClocksCellItem(4, Resx.AppResources.Clocks_MainScreenFemaleWaterButtonText, "water.png", typeof(FemaleWaterClocksMain));
        private readonly ClocksCellItem _MaleWaterClock = new ClocksCellItem(5, Resx.AppResources.Clocks_MainScreenMaleWaterButtonText, "water.png", typeof(MaleWaterClocksMain));
        /// <summary>
        /// Has no count address of its own and is driven by the female-water count when IsCT2.
        /// </summary>
        private readonly ClocksCellItem _CT2WaterClock = new ClocksCellItem(6, Resx.AppResources.Clocks_MainScreenWaterButtonText, "water.png", typeof(WaterClocksCT2Main));

        private readonly ClocksCellItem _FeedWinchClock = new ClocksCellItem(7, Resx.AppResources.Clocks_MainScreenFeedWinchButtonText, "feedwinch.png", typeof(FeedWinchesMain));
        private readonly ClocksCellItem _FemaleFeedClock = new ClocksCellItem(8, Resx.AppResources.Clocks_MainScreenFemaleFeedButtonText, "feed.png", typeof(FemaleFeedClocksMain));
        private readonly ClocksCellItem _MaleFeedClock = new ClocksCellItem(9, Resx.AppResources.Clocks_MainScreenMaleFeedButtonText, "feed.png", typeof(MaleFeedClocksMain));

        private readonly ClocksCellItem _FeederFillClock = new ClocksCellItem(10, Resx.AppResources.Clocks_MainScreenFeederFillButtonText, "inventory.png", typeof(FeederFillClocksMain));
        private readonly ClocksCellItem _WeighFillClock = new ClocksCellItem(11, Resx.AppResources.Clocks_MainScreenWeighFillButtonText, "inventory.png", typeof(WeighFillClocksMain));
        /// <summary>
        /// Has no count address of its own and is driven by the feeder-fill count when IsCT2.
        /// </summary>
        private readonly ClocksCellItem _CT2FillClock = new ClocksCellItem(12, Resx.AppResources.Clocks_MainScreenFillButtonText, "inventory.png", typeof(FillClocksCT2Main));

        #endregion

        #region Constructor and Properties

        /// <summary>
        /// Only UpdateItem and OnHouseTypeUpdated change this collection, and both do it inside
        /// main-thread invocations.
        /// </summary>
        public ObservableCollection<ClocksCellItem> MenuItems { get; } = new ObservableCollection<ClocksCellItem>(); // Needed for CollectionView items source (not a list) 

        public ClocksMainData()
        {
            // The capacity of 11 matches the eleven count addresses. The CT2 separate-sexes flag
            // is left out because it is subscribed on its own only when IsCT2.
            _subscriptionAddresses = new List<IDataElementAddress>(11){Addr.House.FactoryLightClock.NumberOf,
                                                                       Addr.House.FactoryFeedClock.NumberOf,
                                                                       Addr.House.FactorySpareClock.NumberOf,
                                                                       Addr.House.FactoryPDSFlushingClock.NumberOf,
                                                                       Addr.House.FactoryFemaleFeedClock.NumberOf,
                                                                       Addr.House.FactoryFemaleWaterClock.NumberOf,
                                                                       Addr.House.FactoryFeederFillClock.NumberOf,
                                                                       Addr.House.FactoryWeighFillClock.NumberOf,
                                                                       Addr.House.FactoryMaleFeedClock.NumberOf,
                                                                       Addr.House.FactoryMaleWaterClock.NumberOf,
                                                                       Addr.House.FactoryFeedWinchClock.NumberOf};
        }     
        
        // Number of clocks for CT3 
        public uint NbrOfLightClocks { get; private set; }
        public uint NbrOfFeedClocks { get; private set; }
        public uint NbrOfSpareClocks { get; private set; }
        public uint NbrOfPDSFlushClocks { get; private set; }

        public uint NbrOfFemaleFeedClocks { get; set; }
        public uint NbrOfFemaleWaterClocks { get; set; }

        public uint NbrOfFeederFillClocks { get; set; }
        public uint NbrOfWeighFillClocks { get; set; }

        public uint NbrOfMaleFeedClocks { get; set; }
        public uint NbrOfMaleWaterClocks { get; set; }

        public uint NbrOfFeedWinchClocks { get; set; }

        /// <summary>
        /// Null means no value has been received yet. While it is null on a CT2 breeder that is not
        /// standard, both derived properties below are false, so the feed, female feed, male feed
        /// and feed winch entries stay hidden until the flag arrives.
        /// </summary>
        public bool? CT2BreederSeparateSexes { get; set; } = null;
        /// <summary>
        /// On a breeder CT3 this is true whatever the flag holds. On a breeder CT2 it is true only
        /// once the flag has been received as true.
        /// </summary>
        public bool FeedClockSeparateSexes => IsBreeder && (IsCT3 || (IsCT2 && (CT2BreederSeparateSexes == true)));  
        /// <summary>
        /// On a standard house this is true on its own. On a CT2 it is also true when the flag has
        /// been received as false.
        /// </summary>
        public bool FeedClockCombinedSexes => IsStandard || (IsCT2 && (CT2BreederSeparateSexes == false));

        #endregion

        #region Lifecycle

        public override async Task Subscribe()
        {
            try
            {
                // When there is no connected client, nothing is subscribed and the method returns
                // without error.
                if (App.FACPClient?.IsConnected == true )
                {
                    // One Callback serves every address and tells them apart by comparing
                    // addresses.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                    // Subscribe separately for CT2Breeder only, so all clocks are still available
                    if (IsCT2)
                    {
                        // Reset before subscribing so that feed entries are judged on the value
                        // the controller now reports, not on one kept from earlier.
                        CT2BreederSeparateSexes = null;
                        _ = await App.CommunicationManager.Subscribe(Addr.CT2House.FeedManagement.SeparateSexes, Callback);
                    }
                }
            }
            catch (Exception) { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true )
                {
                    // Uses the same address list and callback as Subscribe so the same
                    // registrations are removed.
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    if (IsCT2)
                    {
                        _ = await App.CommunicationManager.Unsubscribe(Addr.CT2House.FeedManagement.SeparateSexes, Callback);
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The houseTypeChanged argument is ignored and the menu is cleared on every update.
        /// Entries return only when Callback next calls UpdateItem for them.
        /// </summary>
        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Clear the list of clocks, to that it can be refreshed with the correct list
                MenuItems.Clear();
            });
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values and elements rejected by CheckHouseAddressing are dropped
            // without touching any count or entry.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryLightClock.NumberOf))
                {
                    // Reads four bytes from offset 0 in machine byte order. Any nonzero count
                    // shows the entry.
                    NbrOfLightClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfLightClocks != 0, _lightClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFeedClock.NumberOf))
                {
                    NbrOfFeedClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    // The plain feed entry appears only for combined-sexes houses, and the female,
                    // male and winch entries cover the separate-sexes case.
                    UpdateItem(NbrOfFeedClocks > 0 && FeedClockCombinedSexes, _feedClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactorySpareClock.NumberOf))
                {
                    NbrOfSpareClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfSpareClocks != 0, _SpareClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryPDSFlushingClock.NumberOf))
                {
                    NbrOfPDSFlushClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfPDSFlushClocks != 0, _PDSFlushingClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFemaleFeedClock.NumberOf))
                {
                    NbrOfFemaleFeedClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfFemaleFeedClocks > 0 && FeedClockSeparateSexes, _FemaleFeedClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFemaleWaterClock.NumberOf))
                {
                    NbrOfFemaleWaterClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfFemaleWaterClocks > 0 && IsCT3, _FemaleWaterClock);
                    // One count drives two entries, and IsCT3 or IsCT2 decides which of them can
                    // be visible.
                    UpdateItem(NbrOfFemaleWaterClocks > 0 && IsCT2, _CT2WaterClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFeederFillClock.NumberOf))
                {
                    NbrOfFeederFillClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfFeederFillClocks > 0 && IsCT3, _FeederFillClock);
                    // As with water, the CT3 feeder-fill entry and the CT2 fill entry share this
                    // count.
                    UpdateItem(NbrOfFeederFillClocks > 0 && IsCT2, _CT2FillClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryWeighFillClock.NumberOf))
                {
                    NbrOfWeighFillClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfWeighFillClocks != 0, _WeighFillClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryMaleFeedClock.NumberOf))
                {
                    NbrOfMaleFeedClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfMaleFeedClocks > 0 && FeedClockSeparateSexes, _MaleFeedClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryMaleWaterClock.NumberOf))
                {
                    NbrOfMaleWaterClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Unlike the female water count, this shows its entry on any house type once
                    // the count is nonzero.
                    UpdateItem(NbrOfMaleWaterClocks != 0, _MaleWaterClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFeedWinchClock.NumberOf))
                {
                    NbrOfFeedWinchClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    // The feed winch entry is tied to the separate-sexes rule, not to a house
                    // type.
                    UpdateItem(NbrOfFeedWinchClocks > 0 && FeedClockSeparateSexes, _FeedWinchClock);
                }
                // Extra CT2 notifications
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.CT2House.FeedManagement.SeparateSexes))
                {
                    // The Feed management separate sexes variable is managed only for Breeder CT2 and is never notified in other houses
                    CT2BreederSeparateSexes = BitConverter.ToBoolean(dataElement.Value, 0);
                    // A new flag value changes both derived properties, so all four feed entries
                    // are recomputed from the last stored counts. A count not yet received is
                    // still 0 and keeps its entry hidden.
                    UpdateItem(NbrOfFeedClocks > 0 && FeedClockCombinedSexes, _feedClock);
                    UpdateItem(NbrOfFemaleFeedClocks > 0 && FeedClockSeparateSexes, _FemaleFeedClock);
                    UpdateItem(NbrOfMaleFeedClocks > 0 && FeedClockSeparateSexes, _MaleFeedClock);
                    UpdateItem(NbrOfFeedWinchClocks > 0 && FeedClockSeparateSexes, _FeedWinchClock);
                }
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Update and Sort item if necessary
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="item"></param>
        private void UpdateItem(bool enable, ClocksCellItem item)
        {
            // The change is posted to the main thread so that the bound CollectionView only sees
            // the collection change on the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Add or remove item
                if (enable && !MenuItems.Contains(item))
                {
                    // The new item goes at the end, and Sort then moves it back into its Index
                    // position.
                    MenuItems.Add(item);

                    // Ignore sort if not needed
                    if (MenuItems.Count > 1)
                    {
                        Sort();
                    }
                }
                else if (!enable && MenuItems.Contains(item))
                {
                    // Removing an item leaves the others in order, so no sort is needed here.
                    MenuItems.Remove(item);
                }
            });
        }

        /// <summary>
        /// Simple bubble sort in case it's necessary to insert a new sensor in the list
        /// </summary>
        private void Sort()
        {
            try
            {
                // Works as an insertion sort: each pass moves element i+1 back past larger
                // predecessors. Because the list was ordered before the append, only the new last
                // item actually moves.
                for (int i = 0; i < MenuItems.Count - 1; i++)
                {
                    // Example with Indexes [0,4,9,2]: the passes for i=0 and i=1 stop at once. For
                    // i=2, 2 is swapped past 9 and then past 4, and the pass stops at 0, giving
                    // [0,2,4,9].
                    for (int j = i + 1; j > 0; j--)
                    {
                        if (MenuItems[j - 1].Index > MenuItems[j].Index)
                        {
                            var temp = MenuItems[j - 1];
                            // Each indexed assignment raises its own collection-change
                            // notification, so one swap produces two updates in the view.
                            MenuItems[j - 1] = MenuItems[j];
                            MenuItems[j] = temp;
                        }
                        else break;
                    }
                }
            }
            catch (Exception) { }
        }

        #endregion
    }
}
