/*
 * Mirrors the sprinkler settings of the current house into an observable list with one
 * VentilationSettingsSprinklerViewModel per sprinkler. Subscribe registers two counter addresses
 * and eighteen per-setting address ranges with App.CommunicationManager, and every update arrives
 * in Callback. Callback uses the sprinkler counter to grow or shrink Data through updateList,
 * forwards the house temperature counter to every model, and routes each other element to the
 * model whose index matches the element address. _numberOfSprinklers is the state shared by
 * Callback, updateList, Add and Remove, and it is the bound for routing. Unsubscribe takes the
 * same two lists off again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;

    public class VentilationSettingsSprinklerData : BaseModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Index of the chosen sprinkler; the setter only stores it and raises no change
        /// notification.
        /// </summary>
        private int _selectedIndex;
        /// <summary>
        /// Starts at 0 and only Callback changes it, so a first reported count of 0 is treated as
        /// no change and raises no event.
        /// </summary>
        private uint _numberOfSprinklers;
        /// <summary>
        /// Raised from Callback only when the reported sprinkler count differs from the stored one,
        /// after Data has already been resized.
        /// </summary>
        public event NumberOfChangedHandler NumberOfChanged;
        /// <summary>
        /// Each setting has a start address taken from the House address tree and an end address
        /// built from it in the constructor; the pairs become the entries of _ranges.
        /// </summary>
        private readonly IDataElementAddress _startAddressDisableAboveRH;
        private readonly IDataElementAddress _endAddressDisableAboveRH;
        private readonly IDataElementAddress _startAddressBlockedByRH;
        private readonly IDataElementAddress _endAddressBlockedByRH;
        private readonly IDataElementAddress _startAddressRhInstalled;
        private readonly IDataElementAddress _endAddressRhInstalled;
        private readonly IDataElementAddress _startAddressAllowFrom;
        private readonly IDataElementAddress _endAddressAllowFrom;
        private readonly IDataElementAddress _startAddressAllowTo;
        private readonly IDataElementAddress _endAddressAllowTo;
        private readonly IDataElementAddress _startAddressBlockedByTime;
        private readonly IDataElementAddress _endAddressBlockedByTime;
        private readonly IDataElementAddress _startAddressNotAllowedBelow;
        private readonly IDataElementAddress _endAddressNotAllowedBelow;
        private readonly IDataElementAddress _startAddressWaterOnTime;
        private readonly IDataElementAddress _endAddressWaterOnTime;
        private readonly IDataElementAddress _startAddressWaterIncrease;
        private readonly IDataElementAddress _endAddressWaterIncrease;
        private readonly IDataElementAddress _startAddressMaxWaterOnAllowed;
        private readonly IDataElementAddress _endAddressMaxWaterOnAllowed;
        private readonly IDataElementAddress _startAddressExtraAgressiveAbove;
        private readonly IDataElementAddress _endAddressExtraAgressiveAbove;
        private readonly IDataElementAddress _startAddressExtraAgressiveBelow;
        private readonly IDataElementAddress _endAddressExtraAgressiveBelow;
        private readonly IDataElementAddress _startAddressRepetitionRate;
        private readonly IDataElementAddress _endAddressRepetitionRate;
        private readonly IDataElementAddress _startAddressInitialWaterOnTime;
        private readonly IDataElementAddress _endAddressInitialWaterOnTime;
        private readonly IDataElementAddress _startAddresscheckRate;
        private readonly IDataElementAddress _endAddressCheckRate;
        private readonly IDataElementAddress _startAddressFlushAt;
        private readonly IDataElementAddress _endAddressFlushAt;
        private readonly IDataElementAddress _startAddressFlushFor;
        private readonly IDataElementAddress _endAddressFlushFor;
        private readonly IDataElementAddress _startAddressRelaySequence;
        private readonly IDataElementAddress _endAddressRelaySequence;

        /// <summary>
        /// Eighteen ranges, one per setting, subscribed with the default form of the Subscribe and
        /// Unsubscribe calls.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;
        /// <summary>
        /// The sprinkler counter and the house temperature counter, subscribed separately from the
        /// ranges with the extra flag set to false.
        /// </summary>
        private readonly List<IDataElementAddress> _listFixedDataElements = new List<IDataElementAddress>();

        /// <summary>
        /// Holds one model for index 0 from construction on, even before any sprinkler count has
        /// been received.
        /// </summary>
        public ObservableCollection<VentilationSettingsSprinklerViewModel> Data { get; set; }

        /// <summary>
        /// Builds the model list, the two fixed counter addresses and all eighteen start/end range
        /// pairs. It does no I/O, so Subscribe must be called before any data arrives.
        /// </summary>
        public VentilationSettingsSprinklerData()
        {
            _selectedIndex = 0;

            Data = new ObservableCollection<VentilationSettingsSprinklerViewModel>();
            Data.Add(CreateModel(0));

            _listFixedDataElements.Add(House.FactoryHouseTemp.NumberOf);
            _listFixedDataElements.Add(House.FactorySprinkler.NumberOf);

            _startAddressDisableAboveRH = House.Sprinkler.Humidistat.DisableAboveRH;
            // Every end address follows the same pattern: CreateRangeEndAddress applied to its
            // start address with the argument 1.
            _endAddressDisableAboveRH = DataElementAddress.CreateRangeEndAddress(_startAddressDisableAboveRH, 1);

            _startAddressBlockedByRH = House.FactoryRH.NumberOf;
            _endAddressBlockedByRH = DataElementAddress.CreateRangeEndAddress(_startAddressBlockedByRH, 1);

            _startAddressRhInstalled = House.Sprinkler.Humidistat.Status;
            _endAddressRhInstalled = DataElementAddress.CreateRangeEndAddress(_startAddressRhInstalled, 1);

            _startAddressAllowFrom = House.Sprinkler.Allowed.Start;
            _endAddressAllowFrom = DataElementAddress.CreateRangeEndAddress(_startAddressAllowFrom, 1);

            _startAddressAllowTo = House.Sprinkler.Allowed.End;
            _endAddressAllowTo = DataElementAddress.CreateRangeEndAddress(_startAddressAllowTo, 1);

            _startAddressBlockedByTime = House.Sprinkler.Allowed.Status;
            _endAddressBlockedByTime = DataElementAddress.CreateRangeEndAddress(_startAddressBlockedByTime, 1);

            _startAddressNotAllowedBelow = House.Sprinkler.SprinklerWaterTimer.AbsMinTemp.MinimumTemperature;
            _endAddressNotAllowedBelow = DataElementAddress.CreateRangeEndAddress(_startAddressNotAllowedBelow, 1);

            _startAddressWaterOnTime = House.Sprinkler.SprinklerWaterTimer.WaterOnTime;
            _endAddressWaterOnTime = DataElementAddress.CreateRangeEndAddress(_startAddressWaterOnTime, 1);

            _startAddressWaterIncrease = House.Sprinkler.SprinklerWaterTimer.WaterIncrease;
            _endAddressWaterIncrease = DataElementAddress.CreateRangeEndAddress(_startAddressWaterIncrease, 1);

            _startAddressMaxWaterOnAllowed = House.Sprinkler.SprinklerWaterTimer.WaterMaxOnTime;
            _endAddressMaxWaterOnAllowed = DataElementAddress.CreateRangeEndAddress(_startAddressMaxWaterOnAllowed, 1);

            _startAddressExtraAgressiveAbove = House.Sprinkler.SprinklerWaterTimer
                .ExtraAgressiveAbove;
            _endAddressExtraAgressiveAbove = DataElementAddress.CreateRangeEndAddress(_startAddressExtraAgressiveAbove, 1);

            _startAddressExtraAgressiveBelow = House.Sprinkler.SprinklerWaterTimer
                .ExtraAgressiveBelow;
            _endAddressExtraAgressiveBelow = DataElementAddress.CreateRangeEndAddress(_startAddressExtraAgressiveBelow, 1);

            _startAddressRepetitionRate = House.Sprinkler.SprinklerWaterTimer.RepetitionRate;
            _endAddressRepetitionRate = DataElementAddress.CreateRangeEndAddress(_startAddressRepetitionRate, 1);

            _startAddressInitialWaterOnTime = House.Sprinkler.SprinklerWaterTimer.InitialWaterOnTime;
            _endAddressInitialWaterOnTime = DataElementAddress.CreateRangeEndAddress(_startAddressInitialWaterOnTime, 1);

            _startAddresscheckRate = House.Sprinkler.SprinklerWaterTimer.RepetitionRateInterval;
            _endAddressCheckRate = DataElementAddress.CreateRangeEndAddress(_startAddresscheckRate, 1);

            _startAddressFlushAt = House.Sprinkler.SprinklerFlush.Start;
            _endAddressFlushAt = DataElementAddress.CreateRangeEndAddress(_startAddressFlushAt, 1);

            _startAddressFlushFor = House.Sprinkler.SprinklerFlush.RunFor;
            _endAddressFlushFor = DataElementAddress.CreateRangeEndAddress(_startAddressFlushFor, 1);

            _startAddressRelaySequence = House.Sprinkler.SprinklerWaterTimer.RelaySequence;
            _endAddressRelaySequence = DataElementAddress.CreateRangeEndAddress(_startAddressRelaySequence, 1);

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressDisableAboveRH, _endAddressDisableAboveRH),
                new DataElementRange(_startAddressBlockedByRH, _endAddressBlockedByRH),
                new DataElementRange(_startAddressRhInstalled, _endAddressRhInstalled),
                new DataElementRange(_startAddressAllowFrom, _endAddressAllowFrom),
                new DataElementRange(_startAddressAllowTo, _endAddressAllowTo),
                new DataElementRange(_startAddressBlockedByTime, _endAddressBlockedByTime),
                new DataElementRange(_startAddressNotAllowedBelow, _endAddressNotAllowedBelow),
                new DataElementRange(_startAddressWaterOnTime, _endAddressWaterOnTime),
                new DataElementRange(_startAddressWaterIncrease, _endAddressWaterIncrease),
                new DataElementRange(_startAddressMaxWaterOnAllowed, _endAddressMaxWaterOnAllowed),
                new DataElementRange(_startAddressExtraAgressiveAbove, _endAddressExtraAgressiveAbove),
                new DataElementRange(_startAddressExtraAgressiveBelow, _endAddressExtraAgressiveBelow),
                new DataElementRange(_startAddressRepetitionRate, _endAddressRepetitionRate),
                new DataElementRange(_startAddressInitialWaterOnTime, _endAddressInitialWaterOnTime),
                new DataElementRange(_startAddresscheckRate, _endAddressCheckRate),
                new DataElementRange(_startAddressFlushAt, _endAddressFlushAt),
                new DataElementRange(_startAddressFlushFor, _endAddressFlushFor),
                new DataElementRange(_startAddressRelaySequence, _endAddressRelaySequence)
            };
        }

        public bool Subscribed { get; set; }

        public uint NumberOfSprinklers
        {
            get => _numberOfSprinklers;
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => _selectedIndex = value;
        }

        private IDataElementAddress CounterAddress => House.FactorySprinkler.NumberOf;
        private IDataElementAddress EntryBaseAddress => House.Sprinkler.Root;

        /// <summary>
        /// The index passed here is the sprinkler position that Callback later matches against the
        /// second part of an element address.
        /// </summary>
        private VentilationSettingsSprinklerViewModel CreateModel(uint index)
        {
            return new VentilationSettingsSprinklerViewModel(index);
        }
        /// <summary>
        /// Any exception from the checks or from the subscriptions is swallowed, so a failed
        /// subscribe leaves the object unsubscribed without telling the caller.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                // An emulator house raises the house-data-changed notification and returns without
                // registering any subscription.
                if (App.GatewayModel.CurrentHouse.Type == HouseType.Emulator) //Subscriptions may be unnecessary for Emulator
                {
                    OnHouseDataChanged(EventArgs.Empty);
                    return;
                }

                // When there is no connected client, the method returns quietly and nothing is
                // registered.
                if (App.FACPClient?.IsConnected != true) return;

                // The counters are subscribed before the ranges, so the sprinkler count can size
                // Data before range updates are routed by index.
                await App.CommunicationManager.Subscribe(_listFixedDataElements, Callback, false);
                await App.CommunicationManager.Subscribe(_ranges, Callback);
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Has no emulator check, so for an emulator house it still goes through the connection
        /// check and the unsubscribe calls. Exceptions are swallowed, the same as in Subscribe.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected != true) return;

                await App.CommunicationManager.Unsubscribe(_listFixedDataElements, Callback, false);
                await App.CommunicationManager.Unsubscribe(_ranges, Callback);
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Elements with a null or empty value, or that fail CheckHouseAddressing, are dropped
        /// first; any exception after that, including a failed conversion, is caught and ignored.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                if (dataElement.Value == null || dataElement.Value.Length == 0 || !CheckHouseAddressing(dataElement))
                    return;
                
                //If the address is the counter address, add or remove models accordingly
                if (DataElementAddress.AreEqual(dataElement.Address, House.FactorySprinkler.NumberOf))
                {
                    // Reads the first four bytes as a UInt32 in the machine's byte order; a value
                    // shorter than four bytes throws and ends up in the catch. When the value
                    // arrives as 3 while the stored count is 1, Data grows to hold indices 0 to 2
                    // and NumberOfChanged fires.
                    if (_numberOfSprinklers != BitConverter.ToUInt32(dataElement.Value, 0))
                    {
                        _numberOfSprinklers = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateList();
                        OnNumberOfChanged(EventArgs.Empty);
                    }
                    return;
                }

                // The house temperature count is not tied to one sprinkler, so every model gets
                // the chance to take it.
                if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryHouseTemp.NumberOf))
                {
                    foreach (var dataModel in Data)
                    {
                        dataModel.TryUpdate(dataElement);
                    }
                    return;
                }

                //If the Index isn't within the number of sprinklers, and doesn't match the counter address, return
                if ((dataElement.Address.Count < 2) || dataElement.Address[1].Index >= _numberOfSprinklers)
                    return;

                // The second part of the address carries the sprinkler index. With a count of 3,
                // index 2 updates Data[2], while index 3 was already rejected by the check above.
                Data[(int)dataElement.Address[1].Index].TryUpdate(dataElement);
            }
            catch (Exception ex)
            {
                //ignored
            }
        }
        /// <summary>
        /// Invokes the handlers on the calling thread, which is the thread Callback runs on.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

       

        /// <summary>
        /// Appends models from the current list size up to the count, giving each its position as
        /// index; a list of 1 with a count of 3 gains models 1 and 2.
        /// </summary>
        private void Add()
        {
            for (var x = Data.Count; x < NumberOfSprinklers; x++)
            {
                Data.Add(CreateModel((uint)x));
            }
        }

        /// <summary>
        /// Removes models from the end until the list size equals the count; a list of 4 with a
        /// count of 2 removes the entries at positions 3 and 2.
        /// </summary>
        private void Remove()
        {
            for (var x = Data.Count; x > NumberOfSprinklers; x--)
            {
                // With a count of 0 the loop stops before removing anything, so the list keeps its
                // current models rather than becoming empty.
                if (NumberOfSprinklers <= 0) break;
                Data.RemoveAt(x - 1);
            }
        }

        /// <summary>
        /// Update the number of Models based on current number of sprinklers
        /// When # of sprinklers decreases, models are removed
        /// And when # of sprinklers increases, more models are added with a new Index
        /// </summary>
        public void updateList()
        {
            // Only one of the two branches can apply on a call, and when the sizes already match,
            // nothing changes.
            if (Data.Count < NumberOfSprinklers)
            {
                Add();
                return;
            }
            if (Data.Count > NumberOfSprinklers)
            {
                Remove();
            }
        }
        /// <summary>
        /// Signature used by NumberOfChanged; the sender is this data object and the arguments are
        /// always EventArgs.Empty.
        /// </summary>
        public delegate void NumberOfChangedHandler(object sender, EventArgs e);
    }
}
