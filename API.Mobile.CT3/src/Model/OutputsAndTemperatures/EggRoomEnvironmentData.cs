/*
 * Keeps the egg-room climate view model in step with live controller values. The constructor
 * builds one item each for the setpoint, heat, cool, humidity setpoint and humidifier, binds each
 * item to its data-element addresses, and gathers every address of interest into one fixed
 * subscription list. Subscribe hands that list and Callback to the communication manager, and
 * Callback decodes each incoming value into the matching item and records that something changed.
 * When a batch ends, RefreshOutputEntries rebuilds the temperature and humidity lists from the
 * items that have received values. Sort then orders the temperature list, and CollectionChanged
 * and LastItemReceived tell listeners to reload.
 */
using LanriLin.Communication;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Domain = Valroza.CT3.UI.Application.Model.Addresses.Domain;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// List replacements are announced through BaseModel's property notification, and each sort
    /// also raises a CollectionChanged Reset for this model.
    /// </summary>
    public class EggRoomEnvironmentData : BaseModel, INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// Raised at most once per batch, after the lists are rebuilt, when Callback handles an
        /// element flagged last without returning early or throwing.
        /// </summary>
        public event EventHandler LastItemReceived;

        /// <summary>
        /// Filled once in the constructor and passed unchanged to both Subscribe and Unsubscribe.
        /// An address added here is subscribed, but it only counts as an update if Callback has a
        /// branch that matches it.
        /// </summary>
        private readonly List<IDataElementAddress> _listFixedDataElements = new List<IDataElementAddress>();

        // Heat/Cool/Humidity subscriptions
        private IDataElement _eggRoomAverageTempDataElement;

        /// <summary>
        /// These three elements share the Status address and differ only by index. Their boolean
        /// value decides each output's highlight colours.
        /// </summary>
        private IDataElement _eggRoomCoolStateDataElement;
        private IDataElement _eggRoomHeatStateDataElement;
        private IDataElement _eggRoomHumidifierStateDataElement;

        /// <summary>
        /// Set from the three factory NumberOf counts; each flag is true when its count is nonzero.
        /// </summary>
        private bool _eggRoomInstalled;
        private bool _eggRoomRHSensorInstalled;

        private bool _eggRoomTempSensorInstalled;

        /// <summary>
        /// Public, unlike the other items. Its AvgVal holds the room average temperature, which
        /// RefreshOutputEntries copies into the heat and cool rows.
        /// </summary>
        public EggRoomEnvironmentSetTemperatureDataItem EggRoomSetTemperature;

        // Property variables
        private List<EggRoomEnvironmentDataItemBase> _outputEntries;
        /// <summary>
        /// Holds the humidity setpoint and humidifier rows. RefreshOutputEntries clears and refills
        /// it in place, so the instance never changes.
        /// </summary>
        private List<EggRoomEnvironmentDataItemBase> _outputEntriesHumidity;
        /// <summary>
        /// Written into the third level of the TempOn, TempOff and Status addresses to select the
        /// cool output. Heat uses 2 and the humidifier uses 3.
        /// </summary>
        public const int CoolIndex = 1;
        private EggRoomEnvironmentCoolDataItem EggRoomCool;

        private EggRoomEnvironmentHumidityDataItem EggRoomHumidifier;
        private EggRoomEnvironmentHeatDataItem EggRoomHeat;
        private EggRoomEnvironmentHumidityDataItem EggRoomHumidity;
        public const int HeatIndex = 2;
        public const int HumidifierIndex = 3;

        /// <summary>
        /// Callback sets this when it receives an address it recognises, and RefreshOutputEntries
        /// clears it. A batch made up only of unrecognised addresses leaves both lists untouched.
        /// </summary>
        private bool _hasUpdates = false;

        internal EggRoomEnvironmentData()
        {
            OutputEntries = new List<EggRoomEnvironmentDataItemBase>();
            OutputEntriesHumidity = new List<EggRoomEnvironmentDataItemBase>();

            EggRoomHeat = new EggRoomEnvironmentHeatDataItem();
            EggRoomHeat.Description = AppResources.OutputAndTemperatures_HeaterName;
            // Heat's on-deviation range runs from the negated _50_Fahrenheit_Rel to
            // _10_Fahrenheit_Rel, and its off range runs from _0_5_Fahrenheit_Rel to
            // _10_5_Fahrenheit_Rel. Cool's on range lies above zero, and its off bounds are 0 and
            // the negated _0_5_Fahrenheit_Rel.
            EggRoomHeat.OnMinDeviationRaw = -Constants._50_Fahrenheit_Rel;
            EggRoomHeat.OnMaxDeviationRaw = Constants._10_Fahrenheit_Rel;
            EggRoomHeat.OffMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
            EggRoomHeat.OffMaxDeviationRaw = Constants._10_5_Fahrenheit_Rel;

            EggRoomCool = new EggRoomEnvironmentCoolDataItem();
            EggRoomCool.Description = AppResources.OutputAndTemperatures_CoolName;
            EggRoomCool.OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
            EggRoomCool.OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
            EggRoomCool.OffMinDeviationRaw = 0;
            EggRoomCool.OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;

            EggRoomSetTemperature = new EggRoomEnvironmentSetTemperatureDataItem();
            EggRoomSetTemperature.Description = AppResources.OutputAndTemperatures_SetpointTempName;
            EggRoomHumidity = new EggRoomEnvironmentHumidityDataItem();
            EggRoomHumidity.Description = AppResources.OutputAndTemperatures_SetpointHumidityName;
            EggRoomHumidifier = new EggRoomEnvironmentHumidityDataItem();
            EggRoomHumidifier.Description = AppResources.Setup_Outputs_Ventilation_EggRoom_Outputs_HumidistatHeaderText;

            // Set temperature
            EggRoomSetTemperature.OnIDataElement = new DataElement(House.EggRoomTemperatureMonitor.SetPointTemperature.Setpoint);
            // Each DataDouble wraps its element and starts at 0, and Callback later fills it in
            // place through SetValue.
            EggRoomSetTemperature.OnVal = new DataDouble(0, EggRoomSetTemperature.OnIDataElement, UnitType.TemperatureUnit);
            // The average temperature has no row of its own; Callback stores its value in
            // EggRoomSetTemperature.AvgVal.
            _eggRoomAverageTempDataElement = new DataElement(House.EggRoomTemperatureMonitor.RelTemperature.EggRoomAverageTemp.TempValue);

            // Cool
            EggRoomCool.OnIDataElement = new DataElement(House.EggRoom.TempOn);
            // Heat and cool share the TempOn and TempOff addresses, and only the index at position
            // 2 separates them, for example TempOn index 1 for cool-on and index 2 for heat-on.
            // The index is set before the address is added to the subscription list, and Callback
            // compares against these same indexed addresses.
            EggRoomCool.OnIDataElement.Address[2].Index = CoolIndex;
            EggRoomCool.OnVal = new DataDouble(0, EggRoomCool.OnIDataElement, UnitType.TemperatureUnit);

            EggRoomCool.OffIDataElement = new DataElement(House.EggRoom.TempOff);
            EggRoomCool.OffIDataElement.Address[2].Index = CoolIndex;
            EggRoomCool.OffVal = new DataDouble(0, EggRoomCool.OffIDataElement, UnitType.TemperatureUnit);

            // Heat
            EggRoomHeat.OnIDataElement = new DataElement(House.EggRoom.TempOn);
            EggRoomHeat.OnIDataElement.Address[2].Index = HeatIndex;
            EggRoomHeat.OnVal = new DataDouble(0, EggRoomHeat.OnIDataElement, UnitType.TemperatureUnit);

            EggRoomHeat.OffIDataElement = new DataElement(House.EggRoom.TempOff);
            EggRoomHeat.OffIDataElement.Address[2].Index = HeatIndex;
            EggRoomHeat.OffVal = new DataDouble(0, EggRoomHeat.OffIDataElement, UnitType.TemperatureUnit);

            // Humidity
            EggRoomHumidity.OnIDataElement = new DataElement(House.EggRoomRHSensorMonitor.SetpointRH);
            // Humidity values are Unitless, and Callback reads them as unsigned integers with no
            // temperature conversion.
            EggRoomHumidity.OnVal = new DataDouble(0, EggRoomHumidity.OnIDataElement, UnitType.Unitless);

            // Humidifier
            EggRoomHumidifier.OnIDataElement = new DataElement(House.EggRoom.RHOn);
            // Unlike heat and cool, the humidifier addresses get no index override.
            EggRoomHumidifier.OffIDataElement = new DataElement(House.EggRoom.RHOff);
            EggRoomHumidifier.OnVal = new DataDouble(0, EggRoomHumidifier.OnIDataElement, UnitType.Unitless);
            EggRoomHumidifier.OffVal = new DataDouble(0, EggRoomHumidifier.OffIDataElement, UnitType.Unitless);

            _eggRoomCoolStateDataElement = new DataElement(House.EggRoom.Status);
            _eggRoomCoolStateDataElement.Address[2].Index = CoolIndex;

            _eggRoomHeatStateDataElement = new DataElement(House.EggRoom.Status);
            _eggRoomHeatStateDataElement.Address[2].Index = HeatIndex;

            _eggRoomHumidifierStateDataElement = new DataElement(House.EggRoom.Status);
            _eggRoomHumidifierStateDataElement.Address[2].Index = HumidifierIndex;

            // Add Heat/Cool/Humidity subscriptions
            _listFixedDataElements.Add(House.FactoryEggRoom.NumberOf);
            _listFixedDataElements.Add(House.FactoryEggRoomRH.NumberOf);
            _listFixedDataElements.Add(House.FactoryEggRoomTemp.NumberOf);

            _listFixedDataElements.Add(Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.Value);

            _listFixedDataElements.Add(new DataElementAddress(House.EggRoom.Root, 276, 0));
            _listFixedDataElements.Add(new DataElementAddress(House.EggRoom.Root, 276, 1));
            _listFixedDataElements.Add(new DataElementAddress(House.EggRoom.Root, 276, 2));

            _listFixedDataElements.Add(House.EggRoomTemperatureMonitor.SetPointTemperature.Setpoint);
            _listFixedDataElements.Add(_eggRoomAverageTempDataElement.Address);
            _listFixedDataElements.Add(EggRoomCool.OnIDataElement.Address);
            _listFixedDataElements.Add(EggRoomCool.OffIDataElement.Address);
            _listFixedDataElements.Add(EggRoomHeat.OnIDataElement.Address);
            _listFixedDataElements.Add(EggRoomHeat.OffIDataElement.Address);
            _listFixedDataElements.Add(EggRoomHumidity.OnIDataElement.Address);
            _listFixedDataElements.Add(EggRoomHumidifier.OnIDataElement.Address);
            _listFixedDataElements.Add(EggRoomHumidifier.OffIDataElement.Address);
            _listFixedDataElements.Add(_eggRoomCoolStateDataElement.Address);
            _listFixedDataElements.Add(_eggRoomHeatStateDataElement.Address);
            _listFixedDataElements.Add(_eggRoomHumidifierStateDataElement.Address);
        }

        /// <summary>
        /// Header text for binding; the humidity header reuses the same humidistat resource as the
        /// humidifier description.
        /// </summary>
        public string SetTemperatureResourceText => AppResources.OutputAndTemperatures_SetpointTempName;
        public string SetHumidityResourceText => AppResources.Setup_Outputs_Ventilation_EggRoom_Outputs_HumidistatHeaderText;

        public List<EggRoomEnvironmentDataItemBase> OutputEntries
        {
            get => _outputEntries;
            set
            {
                // object.Equals compares list references, so assigning the same instance raises
                // nothing. Sort always assigns a new list, so a sort always notifies.
                if (object.Equals(value, _outputEntries))
                    return;

                _outputEntries = value;
                OnPropertyChanged();
            }
        }

        public List<EggRoomEnvironmentDataItemBase> OutputEntriesHumidity
        {
            get => _outputEntriesHumidity;
            set
            {
                if (object.Equals(value, _outputEntriesHumidity))
                    return;

                _outputEntriesHumidity = value;
                OnPropertyChanged();
            }
        }

        public void RefreshOutputEntries()
        {
            // Skips the rebuild unless a recognised value arrived since the last one. The flag is
            // cleared first, so any later update re-arms it.
            if (!_hasUpdates)
                return;

            _hasUpdates = false;

            // Clear existing lists
            OutputEntries.Clear();
            OutputEntriesHumidity.Clear();

            // The setpoint row is always added, even before any of its values have arrived.
            OutputEntries.Add(EggRoomSetTemperature);

            // Heat and cool rows appear only after one of their on or off values has arrived. They
            // take the room average as it stands at this moment, so a later average reaches them
            // only on the next rebuild.
            if (EggRoomHeat.OffValVisible || EggRoomHeat.OnValVisible)
            {
                EggRoomHeat.AvgValVisible = true;
                EggRoomHeat.AvgVal = EggRoomSetTemperature.AvgVal;
                OutputEntries.Add(EggRoomHeat);
            }

            if (EggRoomCool.OffValVisible || EggRoomCool.OnValVisible)
            {
                EggRoomCool.AvgValVisible = true;
                EggRoomCool.AvgVal = EggRoomSetTemperature.AvgVal;
                OutputEntries.Add(EggRoomCool);
            }

            // Humidity values
            if (EggRoomHumidity.OffValVisible || EggRoomHumidity.OnValVisible || EggRoomHumidity.AvgValVisible)
            {
                OutputEntriesHumidity.Add(EggRoomHumidity);
            }

            // Humidifier values
            if (EggRoomHumidifier.OffValVisible || EggRoomHumidifier.OnValVisible || EggRoomHumidifier.AvgValVisible)
            {
                OutputEntriesHumidity.Add(EggRoomHumidifier);
            }

            // Sorting runs after every rebuild, and its Reset covers both lists because the event
            // carries only this model as sender.
            Sort();
        }

        public void Sort()
        {
            try
            {
                // Sorting: On value, maximum first
                var outputEntriesOrderedByValue = OutputEntries.OrderByDescending(dataItem => dataItem.OnVal).ToList();
                // Copying into a new list gives the setter a new reference, so it raises
                // PropertyChanged.
                OutputEntries = new List<EggRoomEnvironmentDataItemBase>(outputEntriesOrderedByValue);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            catch (Exception e)
            {
            }
        }

        public override async Task Subscribe()
        {
            try
            {
                // Subscribes only when the client exists and is connected; otherwise it returns
                // without subscribing. Exceptions from the manager are swallowed, so the caller
                // cannot tell whether the subscription succeeded.
                if (App.FACPClient?.IsConnected ?? false)
                    await App.CommunicationManager.Subscribe(_listFixedDataElements, Callback);
            }
            catch (Exception e)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // Passes the same list and Callback that Subscribe registered.
                if (App.FACPClient?.IsConnected ?? false)
                    await App.CommunicationManager.Unsubscribe(_listFixedDataElements, Callback);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Clears all three highlights when the program type updates, before the base handling
        /// runs. The next Status values repaint them.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            // Heat/Cool
            EggRoomHeat.ActiveColor = Color.Default;
            EggRoomHeat.ActiveTextColor = Color.Default;
            EggRoomCool.ActiveColor = Color.Default;
            EggRoomCool.ActiveTextColor = Color.Default;
            EggRoomHumidifier.ActiveColor = Color.Default;
            EggRoomHumidifier.ActiveTextColor = Color.Default;

            base.OnProgramTypeUpdated(programTypeChanged);
        }

        /// <summary>
        /// Called by the communication manager once per element. The flag last marks the end of a
        /// batch and triggers the rebuild.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // A scratch holder for temperature conversions, shared by each temperature branch.
            IUnitValue temp = new UnitValue();

            try
            {
                // An empty payload returns before the success bookkeeping. It neither arms a
                // refresh nor triggers one, even when last is true.
                if (dataElement.Value == null || dataElement.Value.Length == 0)
                    return;

                // Elements rejected by the base check also return early and skip the last-item
                // handling.
                if (!CheckHouseAddressing(dataElement))
                    return;

                IDataElementAddress address = dataElement.Address;
                bool success = true;

                if (DataElementAddress.AreEqual(address, House.FactoryEggRoom.NumberOf))
                {
                    // The count is read from the first four bytes in machine byte order. For
                    // example, bytes 02 00 00 00 on a little-endian device give 2, which marks the
                    // room installed. A payload shorter than four bytes throws, and the catch
                    // below drops the element.
                    _eggRoomInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryEggRoomRH.NumberOf))
                {
                    _eggRoomRHSensorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryEggRoomTemp.NumberOf))
                {
                    _eggRoomTempSensorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                }
                else if (DataElementAddress.AreEqual(address, House.EggRoomTemperatureMonitor.RelTemperature.EggRoomAverageTemp.TempValue))
                {
                    // The signed raw value is converted for display and stored as the setpoint
                    // row's average, which also makes that average visible.
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    EggRoomSetTemperature.AvgVal = temp.Value;
                    EggRoomSetTemperature.AvgValVisible = true;
                }

                // Heat/Cool
                else if (DataElementAddress.AreEqual(address, House.EggRoomTemperatureMonitor.SetPointTemperature.Setpoint))
                {
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    // SetValue changes the existing DataDouble, so the item's OnVal setter and its
                    // PropertyChanged do not run.
                    EggRoomSetTemperature.OnVal.SetValue(temp.Value);
                    EggRoomSetTemperature.OnValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, EggRoomHeat.OnIDataElement.Address))
                {
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    EggRoomHeat.OnVal.SetValue(temp.Value);
                    EggRoomHeat.OnValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, EggRoomHeat.OffIDataElement.Address))
                {
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    EggRoomHeat.OffVal.SetValue(temp.Value);
                    EggRoomHeat.OffValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, EggRoomCool.OnIDataElement.Address))
                {
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    EggRoomCool.OnVal.SetValue(temp.Value);
                    EggRoomCool.OnValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, EggRoomCool.OffIDataElement.Address))
                {
                    UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, temp);
                    EggRoomCool.OffVal.SetValue(temp.Value);
                    EggRoomCool.OffValVisible = true;
                }

                // Humidity
                else if (DataElementAddress.AreEqual(address, House.EggRoomRHSensorMonitor.SetpointRH))
                {
                    // The unsigned raw value becomes a double without scaling.
                    EggRoomHumidity.OnVal.SetValue(Convert.ToDouble(BitConverter.ToUInt32(dataElement.Value, 0)));
                    EggRoomHumidity.OnValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, House.EggRoom.RHOn))
                {
                    EggRoomHumidifier.OnVal.SetValue(Convert.ToDouble(BitConverter.ToUInt32(dataElement.Value, 0)));
                    EggRoomHumidifier.OnValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, House.EggRoom.RHOff))
                {
                    EggRoomHumidifier.OffVal.SetValue(Convert.ToDouble(BitConverter.ToUInt32(dataElement.Value, 0)));
                    EggRoomHumidifier.OffValVisible = true;
                }
                else if (DataElementAddress.AreEqual(address, Domain.EggRoomRHSensor.Value))
                {
                    // The sensor reading is read as signed and stored raw in the humidifier's
                    // average, with no conversion.
                    EggRoomHumidifier.AvgVal = BitConverter.ToInt32(dataElement.Value, 0);
                    EggRoomHumidifier.AvgValVisible = true;
                }

                // Egg Room state values
                else if (DataElementAddress.AreEqual(address, _eggRoomCoolStateDataElement.Address))
                {
                    // BitConverter.ToBoolean reads only the first byte, and any nonzero value is
                    // true. For example, 01 paints the row blue with white text, and 00 restores
                    // the default colours.
                    if (BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        EggRoomCool.ActiveColor = Color.Blue;
                        EggRoomCool.ActiveTextColor = Color.White;
                    }
                    else
                    {
                        EggRoomCool.ActiveColor = Color.Default;
                        EggRoomCool.ActiveTextColor = Color.Default;
                    }
                }
                else if (DataElementAddress.AreEqual(address, _eggRoomHeatStateDataElement.Address))
                {
                    if (BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        EggRoomHeat.ActiveColor = Color.Blue;
                        EggRoomHeat.ActiveTextColor = Color.White;
                    }
                    else
                    {
                        EggRoomHeat.ActiveColor = Color.Default;
                        EggRoomHeat.ActiveTextColor = Color.Default;
                    }
                }
                else if (DataElementAddress.AreEqual(address, _eggRoomHumidifierStateDataElement.Address))
                {
                    if (BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        EggRoomHumidifier.ActiveColor = Color.Blue;
                        EggRoomHumidifier.ActiveTextColor = Color.White;
                    }
                    else
                    {
                        EggRoomHumidifier.ActiveColor = Color.Default;
                        EggRoomHumidifier.ActiveTextColor = Color.Default;
                    }
                }
                else
                {
                    // Unrecognised addresses leave success false, so they do not arm a refresh.
                    success = false;
                }

                // The OR keeps the flag set across a batch until the next refresh clears it.
                _hasUpdates |= success;

                // Only the element flagged last rebuilds the lists and raises the event, so the
                // rebuild happens once per batch.
                if (last)
                {
                    RefreshOutputEntries();
                    OnLastItemReceived(EventArgs.Empty);
                }
            }
            catch
            {
            }
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Listeners receive this model as the sender.
            CollectionChanged?.Invoke(this, e);
        }

        protected virtual void OnLastItemReceived(EventArgs e)
        {
            LastItemReceived?.Invoke(this, e);
        }
    }
}
