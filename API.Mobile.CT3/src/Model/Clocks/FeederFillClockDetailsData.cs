/*
 * Describes the details of FeederFill clocks. It names the clock counter, max-events, event time,
 * preset and feeding-system addresses, and supplies FeederFillClockDetailsDataItem instances
 * through CreateDataItem. The constructor fixes three event time ranges and the clock-indexed
 * preset addresses. SetAddresses builds the subscription list after the base version has run.
 * Callback filters incoming elements, treats a zero clock count as a change of clock data and
 * forwards everything else to the base class. SetWeek1 and SetWeek2 do nothing for this clock
 * type.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeederFillClockDetailsData : ClockDetailsDataBase
    {
        #region Fields
        /// <summary>
        /// These fields hold the start and end address pairs for the TimeOnAt, TimeOffAt and
        /// TimeRunFor ranges built in the constructor.
        /// </summary>
        DataElementAddress _timeOnAtDataElement;
        IDataElementAddress _timeOnAtEndAddress;
        DataElementAddress _timeOffAtDataElement;
        IDataElementAddress _timeOffAtEndAddress;
        DataElementAddress _timeRunForDataElement;
        IDataElementAddress _timeRunForEndAddress;
        #endregion Fields

        #region Constructors, Destructors, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeederFillClockDetailsData"/> class.
        /// </summary>
        public FeederFillClockDetailsData()
            :base(House.FeederFillClock.Root, House.FeederFillClock.Bendpoint.Event.Root)
        {
            // Callback watches this value; a count of zero triggers ClockDataHasChanged instead of
            // a normal update.
            this.NbrOfThisClockAddress = new DataElementAddress(House.FactoryFeederFillClock.NumberOf);
            this.MaxNbrOfEventsAddress = new DataElementAddress(House.FeederFillClock.Bendpoint.MaxNumberOfEvents);

            _timeOnAtDataElement = new DataElementAddress(House.FeederFillClock.Bendpoint.Event.TimeOnAt);
            // Each end address is derived from its own start address, so each of the three ranges
            // stays tied to its own time field.
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(House.FeederFillClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(House.FeederFillClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            // Position 1 gets ClockIndex as it stands when the constructor runs, and nothing in
            // this class re-indexes these three addresses afterwards.
            this.UsePresetAddress = new DataElementAddress(House.FeederFillClock.UsePreset);
            this.UsePresetAddress[1].Index = ClockIndex;

            this.AssignedToFeedingSystemAddress = new DataElementAddress(House.FeederFillClock.AssignedToFeedingSystem);
            this.AssignedToFeedingSystemAddress[1].Index = ClockIndex;

            this.PresetAddress = new DataElementAddress(House.FeederFillClock.Preset);
            this.PresetAddress[1].Index = ClockIndex;

            // The list is built only after all six range addresses exist, and its order is
            // TimeOnAt, TimeOffAt, TimeRunFor.
            _ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),

            };
        }
        #endregion Constructors, Destructors, ~s

        // ---------------------------------------------------------------------------
        // Methods Public
        // ---------------------------------------------------------------------------
        #region Methods Public

        /// <summary>
        /// Does nothing for this clock type.
        /// </summary>
        public override void SetWeek1()
        {
        }

        /// <summary>
        /// Does nothing for this clock type.
        /// </summary>
        public override void SetWeek2()
        {
        }

        #endregion Methods Public

        // ---------------------------------------------------------------------------
        // Methods Protected
        // ---------------------------------------------------------------------------
        #region Methods Protected

        /// <summary>
        /// Creates the data item.
        /// </summary>
        /// <param name="dataItemBaseAddress"></param>
        /// <returns></returns>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            // The returned item binds the FeederFill event addresses at positions 1 and 3 of the
            // given base address.
            return new FeederFillClockDetailsDataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// Sets the addresses of interest.
        /// </summary>
        public override void SetAddresses()
        {
            // The base method runs first, and the list assigned below then replaces whatever the
            // base stored in _subscriptionAddresses.
            base.SetAddresses();

            // Set needed addresses for observers
            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                AssignedToFeedingSystemAddress,
                WeighFillScaleTypeAddress,
                UsePresetAddress,
                PresetAddress,
                NbrOfThisClockAddress,
            };
        }

        /// <summary>
        /// Callback throught which all data changes are processed into the clock data items
        /// </summary>
        /// <param name="dataElement">Returned data element.</param>
        /// <param name="first">Flags whether is this the first element to update within this range.</param>
        /// <param name="last">Flags whether is this the last element to update within this range.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values are dropped before any address test, so BitConverter never
            // receives an empty array.
            if (dataElement.Value != null)
            {
                if (dataElement.Value.Length > 0)
                {
                    // Elements that CheckHouseAddressing rejects are ignored and never reach the
                    // base class.
                    if (CheckHouseAddressing(dataElement))
                    {
                        // The clock count is handled only in this branch and is never forwarded to
                        // base.Callback, whatever its value.
                        if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
                        {
                            // A nonzero count such as 2 is ignored, and only 0 leads to
                            // ClockDataHasChanged. The value needs at least four bytes.
                            if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                            {
                                ClockDataHasChanged();
                            }
                        }
                        else
                        {
                            // Every other element that passed the checks goes to the base class
                            // with its first and last flags unchanged.
                            base.Callback(dataElement, first, last);
                        }
                    }
                }
            }
        }
        #endregion Methods Protected
    }
}
