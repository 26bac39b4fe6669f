/*
 * Keeps a feed-inventory model for one house in step with the controller through the communication
 * manager's subscriptions. Subscribe registers the scale counts, the separate-sexes flag on CT2,
 * and then either a set of per-bin ranges or a set of single-silo addresses, chosen by
 * IsBinInventory and IsOldInventory. Every incoming value passes through Callback. Callback stores
 * scale counts and single-silo values directly and hands bin-management values to the per-bin
 * entries. At the end of each batch it raises NumberOfChanged and copies the entry at BinIndex
 * into the public properties. The three subscribed flags keep subscribe and unsubscribe calls
 * paired when the program type or the sexes flag switches mode.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class ManagementInventoryData : BaseModel
    {
        /// <summary>
        /// Scale-count addresses. They are subscribed and unsubscribed only while App.FACPClient
        /// reports a connection.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Single-silo addresses used in old-inventory mode. Callback matches each reply against
        /// them one by one.
        /// </summary>
        private readonly List<IDataElementAddress> _oldSubscriptionAddresses;
        /// <summary>
        /// Each range runs from a BinManagement SiloBin value to the end address that
        /// CreateRangeEndAddress builds from it with 1. Callback recognises replies by IsBaseEqual
        /// against BinManagement.Root and passes them to the entries.
        /// </summary>
        private readonly List<IDataElementRange> _binSubscriptionRanges;
        
        /// <summary>
        /// In bin mode these back fields mirror the selected entry. In single-silo mode they hold
        /// the controller's value.
        /// </summary>
        private uint _delivered;
        private bool _agreed;

        /// <summary>
        /// Reusable write buffers. In single-silo mode the Delivered and Agreed setters replace
        /// their Value and send them.
        /// </summary>
        private readonly IDataElement _deliveredDataElement;
        private readonly IDataElement _agreedDataElement;
        
        /// <summary>
        /// Position in _binInventoryEntries of the bin being shown. If it is at or past Count,
        /// every copy from an entry is skipped by the Count &gt; _binIndex checks.
        /// </summary>
        private int _binIndex;
        
        /// <summary>
        /// Set when any scale count arrives and cleared once NumberOfChanged has been raised at the
        /// end of the batch, so several counts in one batch produce a single event.
        /// </summary>
        private bool _numberOfChanged;
        /// <summary>
        /// True only after Subscribe has run to its end without throwing. BinIndex and
        /// OnProgramTypeUpdated both check it.
        /// </summary>
        private bool _baseSubscribed;
        /// <summary>
        /// These two record whether each address set is currently registered, so the subscribe and
        /// unsubscribe helpers do nothing when the set is already in the requested state.
        /// </summary>
        private bool _oldInventorySubscribed;
        private bool _binInventorySubscribed;
        
        
        /// <summary>
        /// One entry per bin, sized by OnCounterChanged. Entry i is created with index i.
        /// </summary>
        private List<ManagementBinInventoryEntry> _binInventoryEntries;

        /// <summary>
        /// Raised at most once per batch, from Callback, when any of the three scale counts
        /// arrived.
        /// </summary>
        public event NumberOfEventHandler NumberOfChanged;
        
        public ManagementInventoryData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(3)
            {
                House.FactoryDumpscale.NumberOf,
                House.FactoryMechanicalScale.NumberOf,
                House.FactoryLoadCell.NumberOf
            };

            _oldSubscriptionAddresses = new List<IDataElementAddress>(4)
            {
                House.SiloBin.Delivered,
                House.SiloBin.LastDelivered,
                House.SiloBin.Inventory,
                House.SiloBin.Agreed
            };
            _binSubscriptionRanges = new List<IDataElementRange>(8)
            {
                new DataElementRange(
                    House.BinManagement.SiloBin.Delivered,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.Delivered,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.LastDelivered,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.LastDelivered,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.Inventory,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.Inventory,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.Agreed,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.Agreed,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.ScaleType,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.ScaleType,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.ScaleIndex,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.ScaleIndex,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.Description,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.Description,
                        1)
                ),
                new DataElementRange(
                    House.BinManagement.SiloBin.Gender,
                    DataElementAddress.CreateRangeEndAddress(
                        House.BinManagement.SiloBin.Gender,
                        1)
                )
            };
            
            
            // The addresses are fixed here. Only Value changes later.
            _deliveredDataElement = new DataElement(new DataElementAddress(House.SiloBin.Delivered), null);
            _agreedDataElement = new DataElement(new DataElementAddress(House.SiloBin.Agreed), null);
            _binInventoryEntries = new List<ManagementBinInventoryEntry>();
        }
        
        /// <summary>
        /// Setters stay private, so only Callback and BinIndex change these values.
        /// </summary>
        public uint BinInventory { get; private set; }
        public uint NumberOfDumpScales { get; private set; }
        public uint NumberOfMechanicalScales { get; private set; }
        public uint NumberOfLoadCells { get; private set; }
        public int NumberOfBins { get; private set; }
        /// <summary>
        /// Stays null until the CT2 separate-sexes value arrives. Subscribe resets it to null on
        /// CT2.
        /// </summary>
        public bool? FeedSeparatedBySexes { get; private set; }

        /// <summary>
        /// CT3 uses bins for breeder programs or for revisions above 3761. CT2 uses bins only for
        /// breeder programs, and only once the sexes flag has arrived as true. Example: a CT3
        /// standard program at revision 3761 gets false here and true from IsOldInventory.
        /// </summary>
        public bool IsBinInventory
        {
            get
            {
                if (IsCT3)
                {
                    if (IsBreeder || App.HouseData.ApplRevisionNr > 3761)
                    {
                        return true;
                    }
                }
                else if (IsCT2 && IsBreeder)
                {
                    return FeedSeparatedBySexes == true;
                }

                return false;
            }
        }

        /// <summary>
        /// Subscribe tests IsBinInventory first, so if both properties hold, bin mode wins. For a
        /// CT2 program with IsStandard set and the sexes flag still null, both are false, and only
        /// the base addresses get subscribed.
        /// </summary>
        public bool IsOldInventory
        {
            get
            {
                if (IsCT2 && (!IsStandard || FeedSeparatedBySexes == false))
                {
                    return true;
                }
                else if (IsCT3 && IsStandard && App.HouseData.ApplRevisionNr <= 3761)
                {
                    return true;
                }

                return false;
            }
        }

        public bool ScaleTypeNotLoadCell
        {
            // ScaleType is compared with 39 as stored. On CT2 the result is always true.
            get { return IsCT2 || ScaleType != 39; }
        }

        public uint Delivered
        {
            get => _delivered;
            // In bin mode the value goes only to the selected entry and nothing is sent to the
            // controller. PropertyChanged fires only if an entry exists at _binIndex.
            set
            {
                if (IsBinInventory)
                {
                    _delivered = value;
                    if (_binInventoryEntries.Count > _binIndex)
                    {
                        _binInventoryEntries[_binIndex].Delivered = value;
                        OnPropertyChanged(nameof(Delivered));
                    }

                    return;
                }

                // In single-silo mode an unchanged value is dropped. Otherwise its BitConverter
                // bytes are sent through SetDataElement before listeners are notified.
                if (value != _delivered)
                {
                    _delivered = value;
                    _deliveredDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_deliveredDataElement);
                    OnPropertyChanged(nameof(Delivered));
                }
            }
        }

        public uint LastDelivered { get; private set; }

        public bool Agreed
        {
            get => _agreed;
            // Same split as Delivered, but neither branch raises PropertyChanged.
            set
            {
                if (IsBinInventory)
                {
                    _agreed = value;
                    if (_binInventoryEntries.Count > _binIndex)
                    {
                        _binInventoryEntries[_binIndex].Agreed = value;
                    }

                    return;
                }
                
                if (value != _agreed)
                {
                    _agreed = value;
                    // BitConverter.GetBytes on a bool gives a one-byte payload.
                    _agreedDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_agreedDataElement);
                }
            }
        }
        public string BinName { get; private set; }
        public uint ScaleType { get; private set; }
        public uint ScaleIndex { get; private set; }
        public uint Gender { get; private set; }

        /// <summary>
        /// Codes 1 to 3 map to fixed texts. Any other code, including the default 0, reads Both on
        /// CT2 and -- otherwise.
        /// </summary>
        public string GenderText
        {
            get
            {
                switch (Gender)
                {
                    case 1:
                        return "Male";
                    case 2:
                        return "Female";
                    case 3:
                        return "None";
                    default:
                        return IsCT2 ? "Both" : "--";
                }
            }
        }

        public string ScaleTypeText
        {
            get
            {
                // The raw ScaleType is cast to DomainDeviceType. Values outside the three cases
                // shown read --.
                switch ((DomainDeviceType) ScaleType)
                {
                    case DomainDeviceType.DOMDEVTYPE_LOAD_CELL:
                        return "Load Cell";
                    case DomainDeviceType.DOMDEVTYPE_PULSECOUNTER:
                        return "Dump Scale";
                    case DomainDeviceType.DOMDEVTYPE_MECHANICALSCALE:
                        return "Mechanical Scale";
                    default:
                        return "--";
                }
            }
        }

        public int BinIndex
        {
            get => _binIndex;
            // Before Subscribe completes, the index is only stored. After that, an index at or
            // beyond the entry count, or any index outside bin mode, is ignored and _binIndex
            // keeps its old value. Example: with 2 entries, setting 2 changes nothing.
            set
            {
                if (!_baseSubscribed)
                {
                    _binIndex = value;
                    return;
                }
                
                if (IsBinInventory && _binInventoryEntries.Count > value)
                {
                    _binIndex = value;
                    ManagementBinInventoryEntry entry = _binInventoryEntries[value];
                    
                    
                    // Agreed is copied without notification, which matches its setter.
                    if (entry.Agreed != _agreed)
                        _agreed = entry.Agreed;
                    
                    if (entry.Delivered != _delivered)
                    {
                        _delivered = entry.Delivered;
                        OnPropertyChanged(nameof(Delivered));
                    }
                    
                    if (entry.LastDelivered != LastDelivered)
                    {
                        LastDelivered = entry.LastDelivered;
                        OnPropertyChanged(nameof(LastDelivered));
                    }
                    
                    if (entry.BinInventory != BinInventory)
                    {
                        BinInventory = entry.BinInventory;
                        OnPropertyChanged(nameof(BinInventory));
                    }

                    // Changes to Gender and ScaleType notify the derived properties instead of
                    // themselves.
                    if (entry.Gender != Gender)
                    {
                        Gender = entry.Gender;
                        OnPropertyChanged(nameof(GenderText));
                    }
                    
                    if (entry.ScaleType != ScaleType)
                    {
                        ScaleType = entry.ScaleType;
                        OnPropertyChanged(nameof(ScaleTypeText));
                        OnPropertyChanged(nameof(ScaleTypeNotLoadCell));
                    }
                    
                    if (entry.ScaleIndex != ScaleIndex)
                    {
                        ScaleIndex = entry.ScaleIndex;
                        OnPropertyChanged(nameof(ScaleIndex));
                    }
                    
                    if (entry.BinName != BinName)
                    {
                        BinName = entry.BinName;
                        OnPropertyChanged(nameof(BinName));
                    }
                }
            }
        }

        /// <summary>
        /// On CT2 the sexes flag is reset to null before it is subscribed, so both mode checks see
        /// an unknown state until Callback stores the value and subscribes the matching set. If
        /// Callback gets there first, the helpers' flags turn the later call into a no-op.
        /// Exceptions are swallowed, and _baseSubscribed stays false if one is thrown before the
        /// end.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                // Only the scale counts depend on the connection check. The other subscriptions
                // are attempted regardless.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
                
                if (IsCT2)
                {
                    // First we want to wait for feed housedata to become available
                    FeedSeparatedBySexes = null;
                    await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }

                if (IsBinInventory)
                {
                    if (IsCT3)
                    {
                        // Only CT3 reads the bin count from the controller. CT2 sets it to 2 in
                        // Callback.
                        await App.CommunicationManager.Subscribe(House.FactoryBins.NumberOf, Callback);
                    }
                    await SubscribeBinInventory();
                }
                else if (IsOldInventory)
                {
                    await SubscribeOldInventory();
                }

                _baseSubscribed = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Mirrors Subscribe but evaluates the mode properties again at this point. The finally
        /// block clears all three flags even if an unsubscribe threw, so the next Subscribe starts
        /// from nothing.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }

                if (IsCT2)
                {
                    await App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }

                if (IsBinInventory)
                {
                    if (IsCT3)
                    {
                        await App.CommunicationManager.Unsubscribe(House.FactoryBins.NumberOf, Callback);
                    }
                    await UnsubscribeBinInventory();
                }
                else if (IsOldInventory)
                {
                    await UnsubscribeOldInventory();
                }
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                _baseSubscribed = false;
                _binInventorySubscribed = false;
                _oldInventorySubscribed = false;
            }
        }

        /// <summary>
        /// Checks both the mode and the flag, so a repeat call or a call in the wrong mode does
        /// nothing. The flag is set only after the subscribe call returns without throwing.
        /// </summary>
        private async Task SubscribeBinInventory()
        {
            try
            {
                if (IsBinInventory == false || _binInventorySubscribed == true)
                {
                    return;
                }

                await App.CommunicationManager.Subscribe(_binSubscriptionRanges, Callback);
                _binInventorySubscribed = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Same pattern as SubscribeBinInventory, for the single-silo addresses.
        /// </summary>
        private async Task SubscribeOldInventory()
        {
            try
            {
                if (IsOldInventory == false || _oldInventorySubscribed == true)
                {
                    return;
                }

                await App.CommunicationManager.Subscribe(_oldSubscriptionAddresses, Callback);
                _oldInventorySubscribed = true;
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Unlike the subscribe helpers, these do not catch. An exception reaches the caller, and
        /// the flag stays true.
        /// </summary>
        private async Task UnsubscribeBinInventory()
        {
            if (_binInventorySubscribed == false)
            {
                return;
            }

            await App.CommunicationManager.Unsubscribe(_binSubscriptionRanges, Callback);
            _binInventorySubscribed = false;
        }

        private async Task UnsubscribeOldInventory()
        {
            if (_oldInventorySubscribed == false)
            {
                return;
            }

            await App.CommunicationManager.Unsubscribe(_oldSubscriptionAddresses, Callback);
            _oldInventorySubscribed = false;
        }

        /// <summary>
        /// While base subscriptions are live, this drops whichever set is registered and registers
        /// the one the new program type calls for. It then notifies IsBinInventory and
        /// ScaleTypeNotLoadCell in every case.
        /// </summary>
        protected override async void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (_baseSubscribed)
            {
                if (_binInventorySubscribed)
                {
                    await UnsubscribeBinInventory();
                }

                if (_oldInventorySubscribed)
                {
                    await UnsubscribeOldInventory();
                }
                
                if (IsBinInventory)
                {
                    await SubscribeBinInventory();
                }
                else if (IsOldInventory)
                {
                    await SubscribeOldInventory();
                }
            }
            
            OnPropertyChanged(nameof(IsBinInventory));
            OnPropertyChanged(nameof(ScaleTypeNotLoadCell));
        }

        /// <summary>
        /// Values with a null or empty payload, or that fail CheckHouseAddressing, are skipped. The
        /// end-of-batch work under last still runs for them.
        /// </summary>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryDumpscale.NumberOf))
                    {
                        // Counts are read as a UInt32 from the first four bytes of the payload.
                        NumberOfDumpScales = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryMechanicalScale.NumberOf))
                    {
                        NumberOfMechanicalScales = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryLoadCell.NumberOf))
                    {
                        NumberOfLoadCells = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryBins.NumberOf))
                    {
                        // The bin count is read as a signed Int32 and resizes the entry list
                        // straight away.
                        NumberOfBins = BitConverter.ToInt32(dataElement.Value, 0);
                        OnCounterChanged(NumberOfBins);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.SiloBin.Delivered))
                    {
                        // Writes the back field instead of the Delivered setter, so an incoming
                        // value is never sent back to the controller.
                        _delivered = BitConverter.ToUInt32(dataElement.Value, 0);
                        OnPropertyChanged(nameof(Delivered));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.SiloBin.LastDelivered))
                    {
                        LastDelivered = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT3)
                        {
                            // CT3 sends these two values scaled by 100. Integer division drops the
                            // remainder, so 12345 becomes 123.
                            LastDelivered /= 100;
                        }
                        OnPropertyChanged(nameof(LastDelivered));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.SiloBin.Inventory))
                    {
                        BinInventory = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT3)
                        {
                            BinInventory /= 100;
                        }
                        OnPropertyChanged(nameof(BinInventory));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.SiloBin.Agreed))
                    {
                        // Stored without notification, like every other write to _agreed.
                        _agreed = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes))
                    {
                        if (IsCT2)
                        {
                            bool separated = BitConverter.ToBoolean(dataElement.Value, 0);
                            // For breeders, the set registered under the old flag value is dropped
                            // first. The new value must be stored before the subscribe helpers
                            // run, because their mode checks read it. Example: going from false to
                            // true unsubscribes the single silo, subscribes the bin ranges and
                            // sets two bins. An old value of null drops nothing.
                            if (IsBreeder)
                            {
                                if (FeedSeparatedBySexes == true)
                                {
                                    await UnsubscribeBinInventory();
                                }
                                else if (FeedSeparatedBySexes == false)
                                {
                                    await UnsubscribeOldInventory();
                                }

                                FeedSeparatedBySexes = separated;
                                if (FeedSeparatedBySexes == true)
                                {
                                    await SubscribeBinInventory();
                                    // On CT2 the bin count is fixed at 2 here instead of being
                                    // read from the controller.
                                    NumberOfBins = 2;
                                    OnCounterChanged(NumberOfBins);
                                }
                                else if (FeedSeparatedBySexes == false)
                                {
                                    await SubscribeOldInventory();
                                }

                                OnPropertyChanged(nameof(IsBinInventory));
                            }
                            else
                            {
                                // SubscribeOldInventory checks IsOldInventory again. So when this
                                // flag arrives as true for a program with IsStandard set, nothing
                                // is subscribed.
                                FeedSeparatedBySexes = separated;
                                // A CT2 standard program subscribes nothing until the flag is known
                                // (see IsOldInventory); now it is, so subscribe the single silo.
                                await SubscribeOldInventory();
                            }
                        }
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.BinManagement.Root, 0, 1))
                    {
                        // Every entry is offered each bin-management value through TryUpdate. The
                        // value is not routed by bin index here.
                        for (int i = 0; i < _binInventoryEntries.Count; i++)
                        {
                            _binInventoryEntries[i].TryUpdate(dataElement, first, last);
                        }
                    }
                }

                // Runs for each element flagged last, including one skipped by the payload check
                // above.
                if (last)
                {
                    if (_numberOfChanged)
                    {
                        OnNumberOfChanged(EventArgs.Empty);
                        _numberOfChanged = false;
                    }

                    // Repeats the BinIndex copy, so that entry values refreshed in this batch
                    // reach the public properties without moving the index.
                    if (IsBinInventory && _binInventoryEntries.Count > _binIndex)
                    {
                        ManagementBinInventoryEntry entry = _binInventoryEntries[_binIndex];

                        if (entry.Agreed != _agreed)
                            _agreed = entry.Agreed;
                        
                        if (entry.Delivered != _delivered)
                        {
                            _delivered = entry.Delivered;
                            OnPropertyChanged(nameof(Delivered));
                        }
                        
                        if (entry.LastDelivered != LastDelivered)
                        {
                            LastDelivered = entry.LastDelivered;
                            OnPropertyChanged(nameof(LastDelivered));
                        }
                        
                        if (entry.BinInventory != BinInventory)
                        {
                            BinInventory = entry.BinInventory;
                            OnPropertyChanged(nameof(BinInventory));
                        }

                        if (entry.Gender != Gender)
                        {
                            Gender = entry.Gender;
                            OnPropertyChanged(nameof(GenderText));
                        }
                        
                        if (entry.ScaleType != ScaleType)
                        {
                            ScaleType = entry.ScaleType;
                            OnPropertyChanged(nameof(ScaleTypeText));
                            OnPropertyChanged(nameof(ScaleTypeNotLoadCell));
                        }
                        
                        if (entry.ScaleIndex != ScaleIndex)
                        {
                            ScaleIndex = entry.ScaleIndex;
                            OnPropertyChanged(nameof(ScaleIndex));
                        }
                        
                        if (entry.BinName != BinName)
                        {
                            BinName = entry.BinName;
                            OnPropertyChanged(nameof(BinName));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Grows or trims the list to newCount and keeps existing entries with their values.
        /// Example: with 3 entries, newCount 5 adds entries 3 and 4, and newCount 1 removes entries
        /// 1 and 2. A negative count makes RemoveRange throw, and Callback swallows the exception.
        /// </summary>
        private void OnCounterChanged(int newCount)
        {
            int currentCount = _binInventoryEntries.Count;
            
            if (currentCount < newCount)
            {
                for (int i = currentCount; i < newCount; i++)
                {
                    // The entry's index is its list position, cast to ushort.
                    ManagementBinInventoryEntry entry = new ManagementBinInventoryEntry((ushort) i);
                    _binInventoryEntries.Add(entry);
                }
            }
            else if (currentCount > newCount)
            {
                _binInventoryEntries.RemoveRange(newCount, currentCount - newCount);
            }
            
            // IsCT2 is pushed to every entry, new or kept, on each call.
            for (int i = 0; i < _binInventoryEntries.Count; i++)
            {
                _binInventoryEntries[i].IsCT2 = IsCT2;
            }
            
            // Raised even when the count did not change.
            OnHouseDataChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Invokes the handlers on the calling thread, which for Callback is whatever thread
        /// delivers the batch.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

        public delegate void NumberOfEventHandler(object sender, EventArgs e);
    }
}
