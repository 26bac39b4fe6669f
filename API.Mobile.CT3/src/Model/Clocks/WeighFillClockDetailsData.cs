/*
 * Detail data for a weigh fill clock. Like the spare clock, it subscribes to on, off and run time
 * ranges. It also tracks the preset, the use-preset flag, the feeding system assignment and the
 * scale type. The constructor builds these addresses with level 1 set to ClockIndex, and
 * SetAddresses adds them to the subscription list. Callback treats this clock type's count
 * separately. SetFillControlStatus turns the assignment and scale type into visibility and enabled
 * flags for the fill controls.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Timers;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    public class WeighFillClockDetailsData : ClockDetailsDataBase
    {
        #region Fields

        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;
        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;
        #endregion
        #region Constructors

        public WeighFillClockDetailsData()
            : base(FACP.House.WeighFillClock.Root, FACP.House.WeighFillClock.Bendpoint.Event.Root)
        {
            NbrOfThisClockAddress = new DataElementAddress(FACP.House.FactoryWeighFillClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(FACP.House.WeighFillClock.Bendpoint.MaxNumberOfEvents);

            _timeOnAtDataElement = new DataElementAddress(FACP.House.WeighFillClock.Bendpoint.Event.TimeOnAt);
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(FACP.House.WeighFillClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(FACP.House.WeighFillClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            UsePresetAddress = new DataElementAddress(FACP.House.WeighFillClock.UsePreset);
            // The value ClockIndex has at construction is written into level 1 of the use-preset,
            // assignment and preset addresses.
            UsePresetAddress[1].Index = this.ClockIndex;
            AssignedToFeedingSystemAddress = new DataElementAddress(FACP.House.WeighFillClock.AssignedToFeedingSystem);
            AssignedToFeedingSystemAddress[1].Index = this.ClockIndex;
            PresetAddress = new DataElementAddress(FACP.House.WeighFillClock.Preset);
            PresetAddress[1].Index = ClockIndex;

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
            };
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Both week setters return at once and change nothing for this clock.
        /// </summary>
        public override void SetWeek1()
        {
            return;
        }

        public override void SetWeek2()
        {
            return;
        }
        #endregion

        #region Private methods

        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new WeighFillClockDetailsDataItem(dataItemBaseAddress);
        }

        public override void SetAddresses()
        {
            // The base runs first, then _subscriptionAddresses is replaced. The new list adds the
            // feeding system assignment, use-preset flag, scale type and preset to the addresses
            // the spare clock uses.
            base.SetAddresses();

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,

                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                AssignedToFeedingSystemAddress,
                UsePresetAddress,
                WeighFillScaleTypeAddress,
                PresetAddress,
                NbrOfThisClockAddress
            };
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values, and elements failing CheckHouseAddressing, are dropped before
            // any parsing.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // A zero count of weigh fill clocks calls ClockDataHasChanged. A non-zero
                    // count is consumed here without reaching the base callback.
                    var clocksCounter = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (clocksCounter == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else
                {
                    base.Callback(dataElement, first, last); 
                }
            }
        }

        public override void SetFillControlStatus()
        {
            // With an assignment, scale type 39 shows the use-preset and reset-preset controls and
            // enables the data list and event count. Any other scale type, including 40, hides or
            // disables all four.
            if (AssignedToFeedingSystem)
            {
                if (WeighFillScaleType == 39)
                {
                    FeederFillUsePresetIsVisible = true;
                    FillResetPresetVisible = true;
                    FillDataListEnabled = true;
                    FillDataNbrEventsEnabled = true;
                }
                else if (WeighFillScaleType == 40)
                {
                    FeederFillUsePresetIsVisible = false;
                    FillResetPresetVisible = false;
                    FillDataListEnabled = false;
                    FillDataNbrEventsEnabled = false;
                }
                else
                {
                    FeederFillUsePresetIsVisible = false;
                    FillResetPresetVisible = false;
                    FillDataListEnabled = false;
                    FillDataNbrEventsEnabled = false;
                }

            }
            else
            {
                // Without an assignment, only the two preset controls are hidden.
                // FillDataListEnabled and FillDataNbrEventsEnabled keep whatever values they had
                // before.
                FeederFillUsePresetIsVisible = false;
                FillResetPresetVisible = false;
            }

        }



        #endregion
    }
}
