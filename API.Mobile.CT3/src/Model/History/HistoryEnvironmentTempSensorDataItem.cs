/*
 * Shows a temperature sensor's daily minimum and maximum temperatures, the times they occurred,
 * and the day number, in one of two modes fixed at construction. With todaysValues set, it builds
 * five addresses, keeps them in a subscription list and registers them with the communication
 * manager. Otherwise it builds five DataElement objects with no value, and Subscribe and
 * Unsubscribe do nothing. TryUpdate matches each incoming element against the set the mode built
 * and converts its bytes to UI temperatures or clock strings. SensorIndex and house-type changes
 * rewrite position 1 of the addresses, with the CT2 day number pinned to index 0.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentTempSensorDataItem : HistoryEnvironmentDataItemBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The list and the five today address fields are set only in today's-values mode, and the
        /// five element fields below are set only in history mode; the rest stay null.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly DataElementAddress _todayDayNumberDataElementAddress;
        private readonly DataElementAddress _todayMinTempDataElementAddress;
        private readonly DataElementAddress _todayMinTimeDataElementAddress;
        private readonly DataElementAddress _todayMaxTempDataElementAddress;
        private readonly DataElementAddress _todayMaxTimeDataElementAddress;
        private readonly IDataElement _dayNumberDataElement;
        private readonly IDataElement _minTempDataElement;
        private readonly IDataElement _minTimeDataElement;
        private readonly IDataElement _maxTempDataElement;
        private readonly IDataElement _maxTimeDataElement;

        //###################################################################################
        // PUBLIC
        //###################################################################################
        public HistoryEnvironmentTempSensorDataItem( IDataElementAddress baseAddress, bool todaysValues = false ) : base( baseAddress, 3 )
        {
            TodaysValues = todaysValues;

            if ( TodaysValues )
            {
                // Both modes use the same five item numbers; only the container differs, with
                // plain addresses here and DataElement objects in the else branch.
                _todayDayNumberDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 458, 0 );
                _todayMinTempDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 166, 0 );
                _todayMinTimeDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 364, 0 );
                _todayMaxTempDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 165, 0 );
                _todayMaxTimeDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 365, 0 );

                _subscriptionAddresses = new List<IDataElementAddress>( 5 );
                // Fills the subscription list and sets position 1 of BaseAddress and of each
                // address to 0, so a new item points at sensor 0 until SensorIndex is set.
                SetDataElementIndexes( 0 );
            }
            else
            {
                // Elements start with a null value. Their addresses serve only for matching in
                // TryUpdate and are re-indexed by SetDataElementIndexes and OnHouseTypeUpdated.
                _dayNumberDataElement = new DataElement( new DataElementAddress( BaseAddress, (ushort) 458, 0 ),
                                                         null );

                // Create data elements
                _minTempDataElement = new DataElement( new DataElementAddress( BaseAddress, (ushort) 166, 0 ),
                    null );
                _minTimeDataElement = new DataElement( new DataElementAddress( BaseAddress, (ushort) 364, 0 ),
                    null );
                _maxTempDataElement = new DataElement( new DataElementAddress( BaseAddress, (ushort) 165, 0 ),
                    null );
                _maxTimeDataElement = new DataElement( new DataElementAddress( BaseAddress, (ushort) 365, 0 ),
                    null );
            }
        }

        //-------------------------------------------------------------------------------------------------
        public ushort SensorIndex { set { SetDataElementIndexes( value ); } }

        //-------------------------------------------------------------------------------------------------
        public override void TryUpdate( IDataElement dataElement, bool first, bool last )
        {
            // Any exception from decoding, such as a value shorter than four bytes, ends the
            // update and leaves the remaining properties untouched.
            try
            {
                IDataElementAddress address = dataElement.Address;

                // The branches are tried in order: first today's values whose house addressing
                // passes the check, then history elements sharing BaseAddress's first
                // BaseAddressLength positions, and last the CT2 day number, whose position 1 is
                // held at 0.
                if ( TodaysValues && CheckHouseAddressing( dataElement ) )
                {
                    if ( DataElementAddress.AreEqual( address, _todayDayNumberDataElementAddress ) )
                    {
                        DayNumber = BitConverter.ToInt32( dataElement.Value, 0 );
                    }
                    else if ( DataElementAddress.AreEqual( address, _todayMinTempDataElementAddress ) )
                    {
                        // Temperatures are read as signed 32-bit values, so readings below zero
                        // keep their sign before conversion to the UI unit.
                        MinTemp = UnitConverter.ConvertTemperatureToUI( BitConverter.ToInt32( dataElement.Value, 0 ) );
                    }
                    else if ( DataElementAddress.AreEqual( address, _todayMaxTempDataElementAddress ) )
                    {
                        MaxTemp = UnitConverter.ConvertTemperatureToUI( BitConverter.ToInt32( dataElement.Value, 0 ) );
                    }
                    else if ( DataElementAddress.AreEqual( address, _todayMinTimeDataElementAddress ) )
                    {
                        // Today's times are formatted from the raw value with no CT2 scaling. A
                        // clock type other than these two cases leaves MinTime unchanged.
                        switch ( UnitConverter.CurrentClockType )
                        {
                            case ClockType.Hour24:
                                MinTime = UnitConverter.ConvertTimeToUIString(
                                    BitConverter.ToUInt32( dataElement.Value, 0 ),
                                    UnitConverter.TimeFormat.Clock24 );
                                break;
                            case ClockType.Hour12:
                                MinTime = UnitConverter.ConvertTimeToUIString(
                                    BitConverter.ToUInt32( dataElement.Value, 0 ),
                                    UnitConverter.TimeFormat.Clock12 );
                                break;
                        }
                    }
                    else if ( DataElementAddress.AreEqual( address, _todayMaxTimeDataElementAddress ) )
                    {
                        // Mirrors the minimum-time branch, including the unchanged result for
                        // other clock types.
                        switch ( UnitConverter.CurrentClockType )
                        {
                            case ClockType.Hour24:
                                MaxTime = UnitConverter.ConvertTimeToUIString(
                                    BitConverter.ToUInt32( dataElement.Value, 0 ),
                                    UnitConverter.TimeFormat.Clock24 );
                                break;
                            case ClockType.Hour12:
                                MaxTime = UnitConverter.ConvertTimeToUIString(
                                    BitConverter.ToUInt32( dataElement.Value, 0 ),
                                    UnitConverter.TimeFormat.Clock12 );
                                break;
                        }
                    }
                }
                else if ( DataElementAddress.AreEqual( address, BaseAddress, 0, BaseAddressLength ) )
                {
                    if ( DataElementAddress.AreEqual( address, _dayNumberDataElement.Address ) )
                    {
                        DayNumber = BitConverter.ToInt32( dataElement.Value, 0 );
                    }
                    else if ( DataElementAddress.AreEqual( address, _minTempDataElement.Address ) )
                    {
                        MinTemp = UnitConverter.ConvertTemperatureToUI( BitConverter.ToInt32( dataElement.Value, 0 ) );
                    }
                    else if ( DataElementAddress.AreEqual( address, _maxTempDataElement.Address ) )
                    {
                        MaxTemp = UnitConverter.ConvertTemperatureToUI( BitConverter.ToInt32( dataElement.Value, 0 ) );
                    }
                    else if ( DataElementAddress.AreEqual( address, _minTimeDataElement.Address ) )
                    {
                        // History times get the CT2 scaling that today's times do not: for
                        // example, a CT2 raw value of 7 becomes 420 before it is shown as a
                        // 24-hour or 12-hour clock string.
                        uint timeData = BitConverter.ToUInt32( dataElement.Value, 0 );
                        if ( IsCT2 )
                            timeData *= 60; // Convert to minutes

                        switch ( UnitConverter.CurrentClockType )
                        {
                            case ClockType.Hour24:
                                MinTime = UnitConverter.ConvertTimeToUIString( timeData,
                                                                               UnitConverter.TimeFormat.Clock24 );
                                break;
                            case ClockType.Hour12:
                                MinTime = UnitConverter.ConvertTimeToUIString( timeData,
                                                                               UnitConverter.TimeFormat.Clock12 );
                                break;
                        }
                    }
                    else if ( DataElementAddress.AreEqual( address, _maxTimeDataElement.Address ) )
                    {
                        // Uses the same scaling and clock-type choice as the minimum time.
                        uint timeData = BitConverter.ToUInt32( dataElement.Value, 0 );
                        if ( IsCT2 )
                            timeData *= 60; // Convert to minutes

                        switch ( UnitConverter.CurrentClockType )
                        {
                            case ClockType.Hour24:
                                MaxTime = UnitConverter.ConvertTimeToUIString( timeData,
                                                                               UnitConverter.TimeFormat.Clock24 );
                                break;
                            case ClockType.Hour12:
                                MaxTime = UnitConverter.ConvertTimeToUIString( timeData,
                                                                               UnitConverter.TimeFormat.Clock12 );
                                break;
                        }
                    }
                }
                else if ( IsCT2 )
                {
                    // Catches the CT2 day number when its address, with position 1 at 0, does not
                    // share BaseAddress's prefix.
                    if ( DataElementAddress.AreEqual( address, _dayNumberDataElement.Address ) )
                    {
                        DayNumber = BitConverter.ToInt32( dataElement.Value, 0 );
                    }
                }
            }
            catch ( Exception )
            {
            }
        }

        //-------------------------------------------------------------------------------------------------
        protected override void OnHouseTypeUpdated( bool houseTypeChanged )
        {
            // The DayNumber address is the only one that's different on the CT2.

            if ( _dayNumberDataElement == null )
                return;

            // Re-pins the day-number index each time the house type is reported, so moving from
            // CT2 to CT3 restores the sensor index held in BaseAddress.
            if ( IsCT2 )
            {
                _dayNumberDataElement.Address[1].Index = 0;
            }
            else if ( IsCT3 )
            {
                _dayNumberDataElement.Address[1].Index = BaseAddress[1].Index;
            }
        }

        //-------------------------------------------------------------------------------------------------
        public override async Task Subscribe()
        {
            // In history mode these calls do nothing, and this class never registers the elements.
            if ( TodaysValues )
                await App.CommunicationManager.Subscribe( _subscriptionAddresses, TryUpdate );
        }

        //-------------------------------------------------------------------------------------------------
        public override async Task Unsubscribe()
        {
            if ( TodaysValues )
                await App.CommunicationManager.Unsubscribe( _subscriptionAddresses, TryUpdate );
        }

        //###################################################################################
        // PRIVATE
        //###################################################################################
        private void SetDataElementIndexes( ushort index )
        {
            // BaseAddress is updated first in both modes, because the history branch of TryUpdate
            // compares incoming addresses against its prefix.
            BaseAddress[1].Index = index;

            if ( TodaysValues )
            {
                _todayDayNumberDataElementAddress[1].Index = index;
                _todayMinTempDataElementAddress[1].Index = index;
                _todayMinTimeDataElementAddress[1].Index = index;
                _todayMaxTempDataElementAddress[1].Index = index;
                _todayMaxTimeDataElementAddress[1].Index = index;

                // Clears the list and refills it with the same five objects, keeping it in step
                // with the addresses just changed.
                _subscriptionAddresses.Clear();
                _subscriptionAddresses.Add( _todayDayNumberDataElementAddress );
                _subscriptionAddresses.Add( _todayMinTempDataElementAddress );
                _subscriptionAddresses.Add( _todayMinTimeDataElementAddress );
                _subscriptionAddresses.Add( _todayMaxTempDataElementAddress );
                _subscriptionAddresses.Add( _todayMaxTimeDataElementAddress );
            }
            else
            {
                // Example: with index 4, a CT3 day number gets position 1 set to 4 and a CT2 day
                // number stays at 0; a house type that is neither leaves it unchanged.
                if ( IsCT3 )
                {
                    _dayNumberDataElement.Address[1].Index = index;
                }
                else if ( IsCT2 )
                {
                    _dayNumberDataElement.Address[1].Index = 0;
                }

                _minTempDataElement.Address[1].Index = index;
                _minTimeDataElement.Address[1].Index = index;
                _maxTempDataElement.Address[1].Index = index;
                _maxTimeDataElement.Address[1].Index = index;
            }
        }
    }
}
