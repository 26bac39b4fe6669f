/*
 * Keeps a list of per-coolpad view models in step with live controller data. The constructor
 * builds one default model at index 0, two single fixed addresses (the house-temperature count and
 * the coolpad count) and eighteen one-element address ranges of coolpad settings. Subscribe and
 * Unsubscribe register or drop both address sets with Callback while the client is connected.
 * Callback routes each incoming element by address: a changed coolpad count resizes Data through
 * updateList and then raises NumberOfChanged; the house-temperature count goes to every model; any
 * other element goes to the one model picked by the second address segment's index.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System.Threading.Tasks;
using System.Collections.ObjectModel;


namespace API.Mobile.CT3.Model.VentilationSettings
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class VentilationSettingsCoolPadData:BaseModel
    {
        /// <summary>
        /// Only stored and returned through SelectedIndex; the constructor sets it to 0.
        /// </summary>
        private int _SelectedIndex;
        /// <summary>
        /// Single addresses subscribed apart from the ranges; Callback tells them apart from range
        /// elements by comparing against the same two House addresses.
        /// </summary>
        private List<IDataElementAddress> _listFixedDataElements = new List<IDataElementAddress>();


        #region Private Event and Event Datas

        /// <summary>
        /// Each start/end pair below becomes one entry of _ranges; every end address is derived
        /// from its start with a count of 1, so each range covers one data element.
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
        private readonly IDataElementAddress _startAddressWaterPrefill;
        private readonly IDataElementAddress _endAddressWaterPrefill;
        private readonly IDataElementAddress _startAddressWetDryPad;
        private readonly IDataElementAddress _endAddressWetDryPad;
        private readonly IDataElementAddress _startAddresscheckRate;
        private readonly IDataElementAddress _endAddressCheckRate;
        private readonly IDataElementAddress _startAddressFlushAt;
        private readonly IDataElementAddress _endAddressFlushAt;
        private readonly IDataElementAddress _startAddressFlushFor;
        private readonly IDataElementAddress _endAddressFlushFor;


        /// <summary>
        /// The eighteen ranges passed as one list to Subscribe and Unsubscribe, alongside
        /// _listFixedDataElements.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;

         
        #endregion

        /// <summary>
        /// Raised by Callback only after a changed coolpad count has been applied to Data.
        /// </summary>
        public event NumberOfChangedEvent NumberOfChanged;


        /// <summary>
        /// The position in this collection must equal the coolpad index, because Callback reads
        /// Data at the index taken from the element's address.
        /// </summary>
        public ObservableCollection<VentilationSettingsCoolPadViewModel> Data { get; set; }

        /// <summary>
        /// -1 marks that no count has arrived yet; Add and Remove both do nothing while it is
        /// negative.
        /// </summary>
        private int _numOfCoolPads = -1;

         public VentilationSettingsCoolPadData()
         {
             _SelectedIndex = 0;
            Data = new  ObservableCollection<VentilationSettingsCoolPadViewModel>();
            // One model exists from the start, so the view has an entry for coolpad 0 before any
            // count is received.
            Data.Add(CreateModel(0));
            // The coolpad count added here is the value that drives the resizing of Data in
            // Callback.
            _listFixedDataElements.Add(House.FactoryHouseTemp.NumberOf);
            _listFixedDataElements.Add(House.FactoryCoolpad.NumberOf);
            _startAddressDisableAboveRH = House.Coolpad.Humidistat.DisableAboveRH;
            _endAddressDisableAboveRH = DataElementAddress.CreateRangeEndAddress(_startAddressDisableAboveRH, 1);
            // The only start address in this list that is taken from FactoryRH rather than from
            // under House.Coolpad.
            _startAddressBlockedByRH = House.FactoryRH.NumberOf;
            _endAddressBlockedByRH = DataElementAddress.CreateRangeEndAddress(_startAddressBlockedByRH, 1);
            _startAddressRhInstalled = House.Coolpad.Humidistat.Status;
            _endAddressRhInstalled = DataElementAddress.CreateRangeEndAddress(_startAddressRhInstalled, 1);
            _startAddressAllowFrom = House.Coolpad.Allowed.Start;
            _endAddressAllowFrom = DataElementAddress.CreateRangeEndAddress(_startAddressAllowFrom, 1);
            _startAddressAllowTo = House.Coolpad.Allowed.End;
            _endAddressAllowTo = DataElementAddress.CreateRangeEndAddress(_startAddressAllowTo, 1);
            _startAddressBlockedByTime = House.Coolpad.Allowed.Status;
            _endAddressBlockedByTime = DataElementAddress.CreateRangeEndAddress(_startAddressBlockedByTime, 1);
            _startAddressNotAllowedBelow = House.Coolpad.CoolpadWaterTimer.AbsMinTemp.MinimumTemperature;
            _endAddressNotAllowedBelow = DataElementAddress.CreateRangeEndAddress(_startAddressNotAllowedBelow, 1);
            _startAddressWaterOnTime = House.Coolpad.CoolpadWaterTimer.WaterOnTime;
            _endAddressWaterOnTime = DataElementAddress.CreateRangeEndAddress(_startAddressWaterOnTime, 1);
            _startAddressWaterIncrease = House.Coolpad.CoolpadWaterTimer.WaterIncrease;
            _endAddressWaterIncrease = DataElementAddress.CreateRangeEndAddress(_startAddressWaterIncrease, 1);
            _startAddressMaxWaterOnAllowed = House.Coolpad.CoolpadWaterTimer.WaterMaxOnTime;
            _endAddressMaxWaterOnAllowed = DataElementAddress.CreateRangeEndAddress(_startAddressMaxWaterOnAllowed, 1);
            _startAddressExtraAgressiveAbove = House.Coolpad.CoolpadWaterTimer.ExtraAgressiveAbove;
            _endAddressExtraAgressiveAbove = DataElementAddress.CreateRangeEndAddress(_startAddressExtraAgressiveAbove, 1);
            _startAddressExtraAgressiveBelow = House.Coolpad.CoolpadWaterTimer.ExtraAgressiveBelow;
            _endAddressExtraAgressiveBelow = DataElementAddress.CreateRangeEndAddress(_startAddressExtraAgressiveBelow, 1);
            _startAddressRepetitionRate = House.Coolpad.CoolpadWaterTimer.RepetitionRate;
            _endAddressRepetitionRate = DataElementAddress.CreateRangeEndAddress(_startAddressRepetitionRate, 1);
            _startAddressWaterPrefill = House.Coolpad.CoolpadWaterTimer.PrefillTime;
            _endAddressWaterPrefill = DataElementAddress.CreateRangeEndAddress(_startAddressWaterPrefill, 1);
            _startAddressWetDryPad = House.Coolpad.CoolpadWaterTimer.FullOnTime;
            _endAddressWetDryPad = DataElementAddress.CreateRangeEndAddress(_startAddressWetDryPad, 1);
            _startAddresscheckRate = House.Coolpad.CoolpadWaterTimer.RepetitionRateInterval;
            _endAddressCheckRate = DataElementAddress.CreateRangeEndAddress(_startAddresscheckRate, 1);
            _startAddressFlushAt = House.Coolpad.CoolpadFlush.Start;
            _endAddressFlushAt = DataElementAddress.CreateRangeEndAddress(_startAddressFlushAt, 1);
            _startAddressFlushFor = House.Coolpad.CoolpadFlush.RunFor;
            _endAddressFlushFor = DataElementAddress.CreateRangeEndAddress(_startAddressFlushFor, 1);


            // Order here is the order passed to the communication manager; it has no effect on
            // routing, which Callback does by address alone.
            _ranges = new List<IDataElementRange>()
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
                new DataElementRange(_startAddressWaterPrefill, _endAddressWaterPrefill),
                new DataElementRange(_startAddressWetDryPad, _endAddressWetDryPad),
                new DataElementRange(_startAddresscheckRate, _endAddressCheckRate),
                new DataElementRange(_startAddressFlushAt, _endAddressFlushAt),
                new DataElementRange(_startAddressFlushFor, _endAddressFlushFor),
                                             
             };
        }

       
         public bool subscibed { get; set; }
        /// <summary>
        /// Represents the value of the SelectedIndex
        /// </summary>
        public int SelectedIndex { get { return _SelectedIndex; } set { _SelectedIndex = value; } }
           
        /// <summary>
        /// Read-only from outside; only Callback changes the backing field.
        /// </summary>
        public int NumOfCoolPads { get{ return _numOfCoolPads ; } }
       
        /// <summary>
        /// Represents the Address of the Counter
        /// </summary>
        private IDataElementAddress CounterAddress => House.FactoryCoolpad.NumberOf;

        /// <summary>
        /// Represents the base Address of an entry
        /// </summary>
        private IDataElementAddress EntryBaseAddress => House.Coolpad.Root;


        /// <summary>
        /// Create the Model
        /// </summary>
        /// <param name="index">index of the Coolpad</param>
        /// <returns></returns>
        private VentilationSettingsCoolPadViewModel CreateModel(uint index)
        {
            // The index is handed to the model, which uses it together with the data it receives
            // in TryUpdate.
            return new VentilationSettingsCoolPadViewModel(index);
        }

        /// <summary>
        /// Add new CoolPadModels up to the number of cool pads
        /// </summary>
        private void Add()
        {
           

            // Appends models for the indices from the current count up to NumOfCoolPads - 1; for
            // example, with 1 model and a count of 4 it adds indices 1, 2 and 3, keeping position
            // equal to index.
            for (int i = Data.Count; i < NumOfCoolPads; i++)
            {
                Data.Add(CreateModel((uint)i));
            }
        }
        private void Remove()
        {
            // Removes from the end while the list is longer than the count, but only when the
            // count is above zero; with 5 models and a count of 2 it removes positions 4, 3 and 2,
            // while a count of 0 leaves the list unchanged.
            for (int i = Data.Count; i > NumOfCoolPads && NumOfCoolPads > 0; i--)
            {
                Data.RemoveAt(i - 1);
            }
        }

        /// <summary>
        /// Chooses Add or Remove from the size difference; equal sizes need no change.
        /// </summary>
        public void updateList()
        {
            if (Data.Count < NumOfCoolPads)
            {
                Add();
            }
            else if (Data.Count > NumOfCoolPads)
            {
                Remove();
            }
        }


        public override async Task Subscribe()
        {
            try
            {
                // Does nothing when the client is absent or not connected, and nothing retries
                // later.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // Fixed addresses are subscribed first, then the ranges, both to the same
                    // Callback; an exception from either call ends the method quietly, so if the
                    // second throws only the fixed set stays subscribed.
                    await App.CommunicationManager.Subscribe(_listFixedDataElements, Callback);

                    await App.CommunicationManager.Subscribe(_ranges, Callback);
                }
            }
            catch (Exception)
            { }
        }
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // Mirrors Subscribe in order and callback, and likewise does nothing unless
                    // the client is connected.
                    await App.CommunicationManager.Unsubscribe(_listFixedDataElements, Callback);

                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                }
            }
            catch
            { }
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                // Skips elements with no bytes and elements that fail the base class's
                // house-addressing check before any routing.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryCoolpad.NumberOf, false))
                    {
                        // The uint read here is compared with the int field by widening both to
                        // long, so the first count always differs from -1; for example, a received
                        // 3 compares as 3 against -1 and is applied.
                        if (_numOfCoolPads != BitConverter.ToUInt32(dataElement.Value, 0))
                        {
                            // The same first four bytes are stored as a signed int, which is the
                            // value Add, Remove and the index guard use.
                            _numOfCoolPads = BitConverter.ToInt32(dataElement.Value, 0);
                            // Data is resized before the event fires, so handlers of
                            // NumberOfChanged see the list at its new size.
                            updateList();
                            this.OnNumberOfChanged(EventArgs.Empty);
                        }
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryHouseTemp.NumberOf, false))
                    {
                        // The house-temperature count applies to all coolpads, so each model gets
                        // it along with the IsCT2 flag.
                        foreach (VentilationSettingsCoolPadViewModel item in Data)
                        {
                            item.TryUpdate(dataElement, IsCT2);
                        }
                    }
                    else if (dataElement.Address.Count >= 2 && dataElement.Address[1].Index < NumOfCoolPads)
                    {
                        // Once a count above zero has been applied, updateList keeps Data.Count
                        // equal to NumOfCoolPads, so this index guard keeps the lookup within the
                        // list.
                        Data[(int)dataElement.Address[1].Index].TryUpdate(dataElement, IsCT2);
                    }
                }
            }
            catch (Exception)
            { }
        }      
       
        /// <summary>
        /// Invokes the event only if it has handlers, so firing with none attached is harmless.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            this.NumberOfChanged?.Invoke(this, e);
        }


        /// <summary>
        /// Handler signature for NumberOfChanged; Callback passes EventArgs.Empty.
        /// </summary>
        public delegate void NumberOfChangedEvent(object sender, EventArgs e);
    }
}
