/*
 * Tracks the house drinker settings: flushing set temperature and state, drinker average
 * temperature, regulator setpoint and pressure, curve state, and whether a regulator or
 * temperature sensor is fitted. The constructor fixes eight addresses; Subscribe registers
 * Callback for them while the FACP client is connected, and Unsubscribe removes it. Callback
 * matches each incoming element by address, decodes its bytes, converts them to display units
 * where needed, stores the result and announces it through PropertyChanged. After the element
 * flagged last has been processed, LastItemReceived is raised.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class HouseEnvironmentData : BaseModel
    {
        /// <summary>
        /// Raised from Callback once the element flagged last has been handled; see
        /// OnLastItemReceived.
        /// </summary>
        public event EventHandler LastItemReceived;

        private DataDouble _flushingSetTemp;
        private DataInt _regulatorSetpoint;

        private IDataElement _flushingSetTempDataElement;
        private IDataElement _avgTempSensorValueDataElement;
        private IDataElement _regulatorSetpointDataElement;
        private IDataElement _flushingStateDataElement;
        private DataUInt _flushingState; 

        /// <summary>
        /// The full set of addresses passed to Subscribe and Unsubscribe; the same list instance
        /// goes to both calls, so the elements registered are the ones removed.
        /// </summary>
        private readonly List<IDataElementAddress> _listFixedDataElements;

        private string _regulatorSetpointText;
        private string _flushingSetTempText;


        internal HouseEnvironmentData()
        {
            _flushingSetTempDataElement = new DataElement(House.PDSFlushingClock.Temperature);
            _avgTempSensorValueDataElement = new DataElement(House.PDSWaterTempAlarm.AverageTemp.Temperature);
            _regulatorSetpointDataElement = new DataElement(House.PDSControl.DrinkerRegulatorValue);
            _flushingStateDataElement = new DataElement(House.PDSFlushingClock.State); 

            // Four entries are plain addresses and four come from the DataElement objects above,
            // so Callback can compare incoming addresses against either.
            _listFixedDataElements = new List<IDataElementAddress>
            {
                House.FactoryPDSRegulator.NumberOf,
                House.FactoryDrinkerTempSensor.NumberOf,
                Domain.DrinkerPressureSensor.DrinkerPressureValue,
                House.PDSControl.CurveActive,
                _flushingSetTempDataElement.Address,
                _avgTempSensorValueDataElement.Address,
                _regulatorSetpointDataElement.Address,
                _flushingStateDataElement.Address
            };

            // The wrappers start at 0 and bind to the same DataElement objects whose addresses are
            // subscribed; Callback fills them through SetValue.
            _flushingSetTemp = new DataDouble(0, _flushingSetTempDataElement, UnitType.TemperatureUnit, false);
            _regulatorSetpoint = new DataInt(0, _regulatorSetpointDataElement, UnitType.WaterPressureUnit);
            _flushingState = new DataUInt(0, _flushingStateDataElement, UnitType.Unitless);
        }


        #region Public Properties

        //Flushing Set Temp
        public string FlushingSetTemperatureResourceText => AppResources.OutputAndTemperatures_HouseEnvironment_FlushingSetTemperature;
        public DataDouble FlushingSetTemp => _flushingSetTemp;
        public double DrinkerAvgTempSensorValue { get; private set; }

        //Regulator Setpoint
        public string RegulatorSetPointResourceText => AppResources.OutputAndTemperatures_HouseEnvironment_RegulatorSetpoint;

        public string RegulatorSetpointText
        {
            get { return _regulatorSetpointText; }
            set
            {
                // Equal values return early so no redundant PropertyChanged is raised for the
                // bound text.
                if (value == _regulatorSetpointText)
                {
                    return;
                }

                _regulatorSetpointText = value;
                OnPropertyChanged(nameof(RegulatorSetpointText));
            }
        }

        public string FlushingSetTempText
        {
            get { return _flushingSetTempText; }
            set
            {
                if (value == _flushingSetTempText)
                {
                    return;
                }

                _flushingSetTempText = value;
                OnPropertyChanged(nameof(FlushingSetTempText));
            }
        }

        public DataInt RegulatorSetpoint => _regulatorSetpoint;

        public bool PDSFlushingInstalled { get; private set; }
        public bool PDSRegulatorInstalled { get; private set; }
        public bool PDSRegulatorCurveActive { get; private set; }
        public string CurrentTempUnit => UnitConverter.CurrentTemperatureUnitText;
        public string CurrentPressureUnit => UnitConverter.CurrentPressureUnitText;
        public string SubmitChangesResourceText => "Submit Changes";
        public string ClearChangesResourceText => "Clear Changes";
        /// <summary>
        /// Derived from both installed flags, which is why Callback notifies it whenever either
        /// flag changes.
        /// </summary>
        public bool ButtonsVisible => PDSFlushingInstalled || PDSRegulatorInstalled;
        public DataUInt FlushingState => _flushingState;
        public double RegulatorValue { get; private set; }
        #endregion //Public Properties

        #region Public Methods

        public override async Task Subscribe()
        {
            try
            {
                // The null-conditional check means that with no client or no connection nothing is
                // subscribed and the call completes normally; any exception from the subscription
                // is swallowed, so callers get no signal of failure.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_listFixedDataElements, Callback);
                }
            }
            catch (Exception)
            {
                // Just catch it for now
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    // Uses the same list and callback as Subscribe, so the registration made there
                    // is the one removed.
                    await App.CommunicationManager.Unsubscribe(_listFixedDataElements, Callback);
                }
            }
            catch (Exception)
            {
                // Just catch it for now
            }
        }
        #endregion //Public Methods

        #region Private Methods
        protected override void Callback(IDataElement dataElement, Boolean first, Boolean last)
        {
            // A value shorter than the bytes a branch reads makes BitConverter throw; the catch
            // swallows it, and LastItemReceived is then not raised for that element.
            try
            {
                // Null or empty values and elements rejected by CheckHouseAddressing return here,
                // before the last flag is checked, so such an element marked last does not raise
                // LastItemReceived.
                if ((dataElement.Value is null)
                    || (dataElement.Value.Length == 0)
                    || !CheckHouseAddressing(dataElement))
                {
                    return;
                }

                IDataElementAddress dataElementAddress = dataElement.Address;

                if (DataElementAddress.AreEqual(dataElementAddress, House.FactoryPDSRegulator.NumberOf))
                {
                    // Any nonzero count means a regulator is fitted; for example, bytes 02 00 00
                    // 00 read as 2 on a little-endian platform, giving true.
                    PDSRegulatorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(PDSRegulatorInstalled));
                    OnPropertyChanged(nameof(ButtonsVisible));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, Domain.DrinkerPressureSensor.DrinkerPressureValue))
                {
                    // Math.Round uses its default to-even mode here, so a converted 12.5 becomes
                    // 12 and 13.5 becomes 14.
                    RegulatorValue = Math.Round(UnitConverter.ConvertLengthToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(RegulatorValue));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, House.FactoryDrinkerTempSensor.NumberOf))
                {
                    PDSFlushingInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(PDSFlushingInstalled));
                    OnPropertyChanged(nameof(ButtonsVisible));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, _flushingSetTempDataElement.Address))
                {
                    // The first four bytes hold the raw temperature, and the display value
                    // returned by the conversion is stored in the wrapper.
                    _flushingSetTemp.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(FlushingSetTemp));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, _avgTempSensorValueDataElement.Address))
                {
                    DrinkerAvgTempSensorValue = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(DrinkerAvgTempSensorValue));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, _regulatorSetpointDataElement.Address))
                {
                    _regulatorSetpoint.SetValue(UnitConverter.ConvertWaterPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(RegulatorSetpoint));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, _flushingStateDataElement.Address))
                {
                    _flushingState.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(FlushingState));
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, House.PDSControl.CurveActive))
                {
                    // Only the first byte is read, and any nonzero byte means the curve is active.
                    PDSRegulatorCurveActive = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged(nameof(PDSRegulatorCurveActive));
                }

                // Raised for the last element whether or not its address matched one of the
                // branches above.
                if (last) { OnLastItemReceived(EventArgs.Empty); }
            }
            catch
            {
                // Just catch it for now
            }
        }

        /// <summary>
        /// Derived classes can override this to change how the event is raised; the
        /// null-conditional invoke skips it when nothing is subscribed.
        /// </summary>
        protected virtual void OnLastItemReceived(EventArgs e)
        {
            LastItemReceived?.Invoke(this, e);
        }
        #endregion //Private Methods

    }
}
