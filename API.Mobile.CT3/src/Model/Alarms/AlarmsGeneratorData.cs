/*
 * Keeps a local copy of the panel's generator-test settings for the UI: the enabled flag, the test
 * weekday, the time of day, the start-of-test alarm delay, the expected duration, and whether any
 * generator is installed. The constructor ties each setting to a panel address and collects six
 * addresses into one list. Subscribe registers that list with the communication manager. Callback
 * then decodes each incoming value into the matching field and raises property changes. At the end
 * of each batch, Callback clears SettingData and raises AlarmsDataChanged, and Unsubscribe removes
 * the same list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.Alarms
{
    public class AlarmsGeneratorData : BaseModel
    {
        #region Fields (7) 

        /// <summary>
        /// Subscribe and Unsubscribe both pass this single list, so the addresses they register and
        /// remove always match.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        public event EventHandler AlarmsDataChanged;

        /// <summary>
        /// These stay at zero or false until Callback receives the first panel value for each
        /// address.
        /// </summary>
        DataBool _generatorTestEnabled;
        DataInt _testDayOfWeek;
        DataUInt _testTimeOfDay;
        DataUInt _startOfTestAlarmDelay;
        DataUInt _expectedTestDuration;

        /// <summary>
        /// Callback matches each incoming element against the Address of one of these to decide
        /// which field to update.
        /// </summary>
        readonly IDataElement _generatorTestEnabledDataElement,
                              _testDayOfWeekDataElement,
                              _testTimeOfDayDataElement,
                              _startOfTestAlarmDelayDataElement,
                              _expectedTestDurationDataElement;

        /// <summary>
        /// These bounds are in the units Callback stores, which are the raw panel value divided by
        /// 60. Nothing in this class checks values against them.
        /// </summary>
        public readonly uint MinStartOfTestAlarmDelay = 1;
        public readonly uint MaxStartOfTestAlarmDelay = 60;
        public readonly uint MinTestDuration = 1;
        public readonly uint MaxTestDuration = 99;

        #endregion Fields 

        #region Constructors (1) 

        public AlarmsGeneratorData()
        {
            _generatorTestEnabledDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.Enabled, null);
            _testDayOfWeekDataElement        = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.TimeStamp.Date, null);
            _testTimeOfDayDataElement        = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.TimeStamp.Time, null);
            _startOfTestAlarmDelayDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.TimeDelay, null);
            _expectedTestDurationDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.TimeRunFor, null);

            // The capacity of 6 covers the five settings plus the generator count. That count has
            // no wrapper field and only drives GeneratorInstalled.
            _subscriptionAddresses = new List<IDataElementAddress>(6);
            _subscriptionAddresses.Add (_generatorTestEnabledDataElement.Address );
            _subscriptionAddresses.Add (_testDayOfWeekDataElement.Address );
            _subscriptionAddresses.Add (_testTimeOfDayDataElement.Address );
            _subscriptionAddresses.Add (_startOfTestAlarmDelayDataElement.Address );
            _subscriptionAddresses.Add (_expectedTestDurationDataElement.Address );
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryGenerator.NumberOf);

            _startOfTestAlarmDelay = new DataUInt(0, _startOfTestAlarmDelayDataElement, UnitType.Unitless);
            _expectedTestDuration = new DataUInt(0, _expectedTestDurationDataElement, UnitType.Unitless);
            _testTimeOfDay = new DataUInt(0, _testTimeOfDayDataElement, UnitType.Unitless);
            _testDayOfWeek = new DataInt (0, _testDayOfWeekDataElement, UnitType.Unitless);
            _generatorTestEnabled = new DataBool(false, _generatorTestEnabledDataElement);
        }

        #endregion Constructors 

        #region Properties (9) 

        /// <summary>
        /// Callback sets this to true when the generator count is nonzero. Subscribe sets it to
        /// false for older panel revisions.
        /// </summary>
        public bool GeneratorInstalled { get; private set; }

        public DataBool GeneratorTestEnabled
        {
            get { return _generatorTestEnabled; }
        }

        /// <summary>
        /// This is a UI-side copy that Callback refreshes from the panel value. Writing it does not
        /// change GeneratorTestEnabled.
        /// </summary>
        public bool GeneratorTestEnabledUI { get; set; }

        public bool DisplayTestDetails
        {
            get
            {
                // Test details show only when both conditions hold. For example, with no generator
                // installed they stay hidden even if the test is enabled.
                return GeneratorInstalled && GeneratorTestEnabled.GetValue();
            }
        }

        public DataInt TestDayOfWeek
        {
            get { return _testDayOfWeek; }
        }

        /// <summary>
        /// This holds the DayOfWeek as an int, from 0 for Sunday to 6 for Saturday.
        /// </summary>
        public int TestDayOfWeekUI { get; set; }

        public DataUInt TestTimeOfDay
        {
            get { return _testTimeOfDay; }
        }

        public string TestTimeOfDayText
        {
            // The 12- or 24-hour format is chosen each time the property is read. Callback raises
            // a change for this text after storing a new time.
            get { return UnitConverter.CurrentClockType == ClockType.Hour12 ?
                                     UnitConverter.ConvertTimeToUIString(_testTimeOfDay.GetValue(), UnitConverter.TimeFormat.Clock12) :
                                     UnitConverter.ConvertTimeToUIString(_testTimeOfDay.GetValue(), UnitConverter.TimeFormat.Clock24);
            }
        }

        public DataUInt StartOfTestAlarmDelay
        {
            get { return _startOfTestAlarmDelay; }
        }

        public DataUInt ExpectedTestDuration
        {
            get { return _expectedTestDuration; }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (2) 

        public override async Task Subscribe()
        {
            try
            {
                // Below revision 3934 nothing is subscribed. The generator is reported absent and
                // AlarmsDataChanged is raised at once so listeners still refresh.
                if (App.HouseData.ApplRevisionNr < 3934u)
                {
                    GeneratorInstalled = false;
                    OnAlarmsDataChanged(EventArgs.Empty);

                    return;
                }

                // While disconnected, the call does nothing. Any exception from subscribing is
                // swallowed by the empty catch.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false, null);
                }
            }
            catch (Exception)
            { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false, null);
                }
            }
            catch (Exception)
            { }
        }

        // Protected Methods (1) 

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                // Empty values, and values that fail CheckHouseAddressing, are skipped. The
                // finally block still runs, so the batch end is still signalled.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    // SettingData stays true from the first applied value until the last item of
                    // the batch, when finally resets it.
                    SettingData = true;

                    if (DataElementAddress.AreEqual(dataElement.Address, _generatorTestEnabledDataElement.Address, false))
                    {
                        _generatorTestEnabled.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                        GeneratorTestEnabledUI = _generatorTestEnabled.GetValue();
                        OnPropertyChanged("GeneratorTestEnabledUI");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _testDayOfWeekDataElement.Address, false))
                    {
                        // The packed date holds the year in the upper 16 bits, the month in bits 8
                        // to 15 and the day in the low byte.
                        uint data = BitConverter.ToUInt32(dataElement.Value, 0);
                        int year = (int)(data >> 16);
                        int month = (int)((data >> 8) & 0xff);
                        int day = (int)(data & 0xff);

                        // Clamp date items
                        if (year < 1 || year > 9999)
                        {
                            // Out-of-range parts are replaced so that the DateTime constructor
                            // cannot throw. A bad month or day also forces year 9999; for example,
                            // month 13 becomes January 9999.
                            year = 9999;
                        }

                        if (month < 1 || month > 12)
                        {
                            month = 1;
                            year = 9999;
                        }

                        // This runs after year and month are known valid. For example, day 30 in
                        // month 2 becomes day 1 and the year becomes 9999.
                        int maxDay = DateTime.DaysInMonth(year, month);
                        if (day < 1 || day > maxDay)
                        {
                            day = 1;
                            year = 9999;
                        }

                        DateTime testDate = new DateTime(year, month, day);
                        // Only the weekday is kept. Year, month and day are discarded after this
                        // point.
                        _testDayOfWeek.SetValue((int)testDate.DayOfWeek);
                        TestDayOfWeekUI = _testDayOfWeek.GetValue();
                        OnPropertyChanged("TestDayOfWeekUI");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _testTimeOfDayDataElement.Address, false))
                    {
                        // The raw value is stored unchanged. Only the formatted text property is
                        // notified, because that is what the UI binds to.
                        _testTimeOfDay.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                        OnPropertyChanged("TestTimeOfDayText");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _startOfTestAlarmDelayDataElement.Address, false))
                    {
                        // Integer division truncates, so a raw 150 is stored as 2.
                        _startOfTestAlarmDelay.SetValue(BitConverter.ToUInt32(dataElement.Value, 0) / 60);
                        OnPropertyChanged("StartOfTestAlarmDelay");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _expectedTestDurationDataElement.Address, false))
                    {
                        _expectedTestDuration.SetValue(BitConverter.ToUInt32(dataElement.Value, 0) / 60);
                        OnPropertyChanged("ExpectedTestDuration");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryGenerator.NumberOf, false))
                    {
                        // Any nonzero count counts as installed. No property change is raised
                        // here; listeners learn of it through AlarmsDataChanged at the end of the
                        // batch.
                        GeneratorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                // This runs even when the value was skipped or decoding threw. That way
                // SettingData is reset and listeners are notified once per batch.
                if (lastItem)
                {
                    SettingData = false;

                    // Raise the event to inform subscribers that general data changed
                    OnAlarmsDataChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnAlarmsDataChanged(EventArgs e)
        {
            // If no handler is attached, the null-conditional call does nothing.
            AlarmsDataChanged?.Invoke(this, e);
        }

        #endregion Methods 
    }
}
