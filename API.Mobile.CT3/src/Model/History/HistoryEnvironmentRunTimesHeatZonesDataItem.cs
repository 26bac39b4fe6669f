/*
 * Tracks one heat zone's run time, the total run time and the day number for a day by subscribing
 * to three data element addresses and turning each incoming value into a display string. The
 * constructor derives the day-number and zone run-time addresses from BaseAddress. It takes the
 * total run-time address from either today's values or a history entry. Setting SensorIndex
 * unsubscribes, rewrites position 1 of the base and derived addresses, then subscribes again.
 * TryUpdate routes each update by comparing its address against the stored ones.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentRunTimesHeatZonesDataItem : HistoryEnvironmentDataItemBase
    {
        /// <summary>
        /// Subscribe and Unsubscribe both pass this same list, so it is refilled in place rather
        /// than replaced.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly DataElementAddress _dayNumberDataElementAddress;
        private readonly DataElementAddress _heatZoneRunTimeDataElementAddress;
        private readonly DataElementAddress _totalRunTimeDataElementAddress;

        //###################################################################################
        // PUBLIC
        //###################################################################################
        public HistoryEnvironmentRunTimesHeatZonesDataItem( IDataElementAddress baseAddress, bool todaysValues = false )
            : base( baseAddress, 3 )
        {
            TodaysValues = todaysValues;

            // Create data element addresses

            _dayNumberDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 458, 0 );
            _heatZoneRunTimeDataElementAddress = new DataElementAddress( BaseAddress, (ushort) 243, 0 );

            if ( TodaysValues )
            {
                _totalRunTimeDataElementAddress =
                    new DataElementAddress( Valroza.CT3.UI.Application.Model.Addresses.House.HeatzoneManagement.History.TodaysValues.Today );
            }
            else
            {
                _totalRunTimeDataElementAddress =
                    new DataElementAddress( Valroza.CT3.UI.Application.Model.Addresses.House.HeatzoneManagement.History.HistoryEntry.Today );
                // A history entry is picked by position 3, so the total run-time address takes the
                // entry index from BaseAddress; the today's-values address is left as built.
                _totalRunTimeDataElementAddress[3].Index = BaseAddress[3].Index;
            }

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                _dayNumberDataElementAddress,
                _heatZoneRunTimeDataElementAddress,
                _totalRunTimeDataElementAddress
            };
        }

        //-------------------------------------------------------------------------------------------------
        /// <summary>
        /// Sets the sensor index.
        /// </summary>
        /// <value>
        /// The sensor index.
        /// </value>
        public ushort SensorIndex { set { SensorIndexChanged( value ); } }

        //-------------------------------------------------------------------------------------------------
        private async Task SensorIndexChanged( ushort index )
        {
            // Unsubscribing before the indexes change passes the addresses as they were
            // registered, and subscribing afterwards registers the rewritten ones.
            await Unsubscribe();
            SetDataElementIndexes( index );
            await Subscribe();
        }

        //-------------------------------------------------------------------------------------------------
        public override void TryUpdate( IDataElement dataElement, bool first, bool last )
        {
            try
            {
                // An empty value has nothing to decode. Any other value shorter than four bytes
                // makes BitConverter throw, and the catch below then leaves every property
                // unchanged.
                if ( dataElement.Value.Length == 0 )
                    return;

                IDataElementAddress address = dataElement.Address;

                if ( DataElementAddress.AreEqual( address, _dayNumberDataElementAddress ) )
                {
                    DayNumber = BitConverter.ToInt32( dataElement.Value, 0 );
                }
                else if ( DataElementAddress.AreEqual( address, _heatZoneRunTimeDataElementAddress ) )
                {
                    uint value = BitConverter.ToUInt32( dataElement.Value, 0 );
                    // Example: a CT2 raw value of 90 becomes 5400 before it is formatted as hours
                    // and minutes, while other house types pass the raw value through.
                    if ( IsCT2 )
                        value *= 60; // Convert to minutes
                    HeatZoneTime = UnitConverter.ConvertTimeToUIString( value,
                                                                        UnitConverter.TimeFormat.HoursMinutes );
                }
                else if ( DataElementAddress.AreEqual( dataElement.Address, _totalRunTimeDataElementAddress ) )
                {
                    // Drops total run-time updates whose position-3 index differs from the base
                    // entry, so a value for another history entry cannot overwrite TotalTime.
                    if ( dataElement.Address[3].Index != BaseAddress[3].Index )
                        return;
                    uint value = BitConverter.ToUInt32( dataElement.Value, 0 );
                    if ( IsCT2 )
                        value *= 60; // Convert to minutes
                    TotalTime = UnitConverter.ConvertTimeToUIString( value,
                                                                     UnitConverter.TimeFormat.HoursMinutes );
                }
            }
            catch ( Exception )
            {
            }
        }

        //-------------------------------------------------------------------------------------------------
        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe( _subscriptionAddresses, TryUpdate );
        }

        //-------------------------------------------------------------------------------------------------
        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe( _subscriptionAddresses, TryUpdate );
        }

        //###################################################################################
        // PRIVATE
        //###################################################################################
        private void SetDataElementIndexes( ushort index )
        {
            // Only position 1 changes, and the total run-time address is not touched here. The
            // list is refilled with the same three objects in a different order.
            BaseAddress[1].Index = index;
            _heatZoneRunTimeDataElementAddress[1].Index = index;
            _dayNumberDataElementAddress[1].Index = index;

            _subscriptionAddresses.Clear();
            _subscriptionAddresses.Add( _heatZoneRunTimeDataElementAddress );
            _subscriptionAddresses.Add( _dayNumberDataElementAddress );
            _subscriptionAddresses.Add( _totalRunTimeDataElementAddress );
        }
    }
}
