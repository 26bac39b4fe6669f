/*
 * Builds the management main menu by subscribing to eight controller data elements and showing a
 * menu cell only when the matching equipment or feature is reported. Subscribe registers Callback
 * for the address list. Each delivered element updates a count or flag, and UpdateItem then adds
 * or removes its cell on the main thread, keeping the cells ordered by Index. On the last item of
 * a delivery, the combined cells (relationships and reset) are re-evaluated, and the egg cell is
 * dropped when the setup is not a breeder. Agreed is read through the same subscription and
 * written back to the controller when it is set locally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementMainMenuData : BaseModel
    {

        /// <summary>
        /// Subscribe and Unsubscribe both pass this list with Callback, so the same addresses are
        /// registered and removed together.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses = new List<IDataElementAddress>(8)
        {
            FactoryWaterMeter.NumberOf,
            FactoryDumpscale.NumberOf,
            FactoryMechanicalScale.NumberOf,
            FactoryLoadCell.NumberOf,
            MortalityManagement.Enabled,
            FactoryScale.NumberOf,
            EggManagement.Enabled,
            ManagementReset.Agreed
        };

        /// <summary>
        /// Callback writes this field directly instead of using the Agreed setter, so a value
        /// received from the controller is not sent back to it.
        /// </summary>
        private bool _agreed;
        private readonly IDataElement _agreedDataElement;

        public ObservableCollection<ManagementCellItem> ManagementDataItems { get; } = new ObservableCollection<ManagementCellItem>();
        /// <summary>
        /// The first argument is the Index that Sort orders by. For example, with Water (1) and Egg
        /// (6) already shown, adding Feed (2) ends up between them.
        /// </summary>
        private readonly ManagementCellItem _mortality = new ManagementCellItem(0, "Mortality", "mortality.png", typeof (global::API.Mobile.CT3.ManagementMortality));
        private readonly ManagementCellItem _water = new ManagementCellItem(1, "Water", "water.png", typeof (ManagementWater));
        private readonly ManagementCellItem _feed = new ManagementCellItem(2, "Feed", "feed.png", typeof(ManagementFeed));
        private readonly ManagementCellItem _relationships = new ManagementCellItem(3, "Relationships", "relationships.png", typeof(ManagementRelationships));
        private readonly ManagementCellItem _inventory = new ManagementCellItem(4, "Inventory", "inventory.png", typeof(ManagementInventory));
        private readonly ManagementCellItem _flock = new ManagementCellItem(5, "Flock", "flock.png", typeof(ManagementFlockMenu));
        private readonly ManagementCellItem _egg = new ManagementCellItem(6, "Egg", "egg.png", typeof(global::API.Mobile.CT3.ManagementEgg));
        /// <summary>
        /// Reset is the only cell built with a null page type.
        /// </summary>
        private readonly ManagementCellItem _reset = new ManagementCellItem(7, "Reset", "reset.png", null);

        public bool Agreed
        {
            get { return _agreed; }
            set
            {
                // The equality check skips a controller write when nothing changed. Otherwise the
                // bool is converted with BitConverter, sent through the reused element, and pushed
                // with SetDataElement.
                if (value == _agreed) return;
                _agreed = value;
                _agreedDataElement.Value = BitConverter.GetBytes(value);
                App.CommunicationManager.SetDataElement(_agreedDataElement);
            }
        }

        public uint NbrOfWaterMeters { get; private set; }
        public uint NbrOfDumpScales { get; private set; }
        public uint NbrOfMechanicalScales { get; private set; }
        public uint NbrOfLoadCells { get; private set; }
        public bool MortalityInstalled { get; private set; }
        public bool BirdWeigherInstalled { get; private set; }
        public bool EggManagementInstalled { get; private set; }

        public bool FeedInstalled
        {
            // Feed counts as present when any of the three scale counts is nonzero. This also
            // gates the inventory cell and, together with water meters, the relationships cell.
            get { return NbrOfDumpScales > 0 || NbrOfMechanicalScales > 0 || NbrOfLoadCells != 0; }
        }

        public ManagementMainMenuData()
        {
            // The element is created once for the reset-agreement address and reused by every
            // Agreed write.
            _agreedDataElement = new DataElement(new DataElementAddress(ManagementReset.Agreed));
        }

        public override async Task Subscribe()
        {
            try
            {
                // Nothing is subscribed when the client is missing or disconnected. Any exception
                // is swallowed, so a failed call leaves the menu as it was.
                if (App.FACPClient?.IsConnected == true)
                {
                    // Reset before subscribing, so counts delivered while the call is awaited are kept.
                    NbrOfMechanicalScales = 0;
                    NbrOfLoadCells = 0;
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool firstitem, bool lastitem)
        {
            // An element with a null or empty value, or one that fails CheckHouseAddressing, skips
            // the per-address updates. The lastitem step below still runs for it.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, FactoryWaterMeter.NumberOf))
                {
                    // The count is read as a 32-bit unsigned value from the first four bytes of
                    // the value.
                    NbrOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfWaterMeters != 0, _water);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, FactoryDumpscale.NumberOf))
                {
                    NbrOfDumpScales = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(FeedInstalled, _feed);
                    UpdateItem(FeedInstalled, _inventory);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, FactoryMechanicalScale.NumberOf))
                {
                    NbrOfMechanicalScales = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(FeedInstalled, _feed);
                    UpdateItem(FeedInstalled, _inventory);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, FactoryLoadCell.NumberOf))
                {
                    NbrOfLoadCells = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(FeedInstalled, _feed);
                    UpdateItem(FeedInstalled, _inventory);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, MortalityManagement.Enabled))
                {
                    MortalityInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    UpdateItem(MortalityInstalled, _mortality);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, FactoryScale.NumberOf))
                {
                    // Only the presence of a scale is kept. For example, a count of 2 gives true
                    // and shows the flock cell.
                    BirdWeigherInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    UpdateItem(BirdWeigherInstalled, _flock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, EggManagement.Enabled))
                {
                    EggManagementInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    UpdateItem(EggManagementInstalled, _egg);
                }

                // The agreement value only updates the backing field and changes no menu cell.
                if (DataElementAddress.AreEqual(dataElement.Address, ManagementReset.Agreed))
                {
                    _agreed = BitConverter.ToBoolean(dataElement.Value,0);
                }
            }

            // These cells depend on several values, so they are settled once per delivery. For
            // example, 1 dump scale and 0 water meters hides relationships but shows reset.
            if (lastitem)
            {
                UpdateItem(FeedInstalled && NbrOfWaterMeters != 0, _relationships);
                UpdateItem(FeedInstalled || NbrOfWaterMeters > 0 || MortalityInstalled || BirdWeigherInstalled || EggManagementInstalled, _reset);
                // This runs after any earlier add of the egg cell in the same delivery. Because
                // both actions are queued to the main thread in call order, the removal wins.
                if (!IsBreeder){ UpdateItem(false, _egg);}
            }
        }

        private void UpdateItem(bool enable, ManagementCellItem item)
        {
            // Every change to the collection is queued to the main thread, so it is only modified
            // there, in the order UpdateItem was called.
            Device.BeginInvokeOnMainThread(()=> {

            // The Contains checks mean that enabling a cell already shown, or disabling one that
            // is absent, does nothing.
            if (enable && !ManagementDataItems.Contains(item))
            {
                ManagementDataItems.Add(item);
                // A new cell is appended at the end, and Sort then moves it into Index order.
                if (ManagementDataItems.Count > 2) Sort();
            }
            else if (!enable && ManagementDataItems.Contains(item)){ ManagementDataItems.Remove(item);}
            });
        }

        private void Sort()
        {
            try
            {
                // This is an insertion sort done in place. Each pass walks item i+1 leftward while
                // its predecessor has a larger Index. For example, [1, 6, 2] becomes [1, 2, 6]
                // after one swap. The swaps go through the indexer, so the collection reports item
                // replacements rather than a reset.
                for (var i = 0; i < ManagementDataItems.Count - 1; i++)
                {
                    for (var j = i + 1; j > 0; j--)
                    {
                        // Using <= stops at equal indices, so the pass ends as soon as the item is
                        // in place.
                        if (ManagementDataItems[j - 1].Index <= ManagementDataItems[j].Index) break;
                        var temp = ManagementDataItems[j - 1];
                        ManagementDataItems[j - 1] = ManagementDataItems[j];
                        ManagementDataItems[j] = temp;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
