/*
 * Builds the curves menu from what the connected controller reports. Subscribe adds the items
 * every house gets, with airflow only on CT3, then subscribes to six equipment counts. Callback
 * stores each count and adds its curve item when the count is above 0 or removes it at 0. A house
 * type change empties the list so the next Subscribe and its counts rebuild it. Every list change
 * goes through UpdateItem, which runs on the main thread and keeps the items in Index order.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The curves menu. Set temperature and minimum ventilation are always offered, airflow on
    /// CT3 houses; every other curve only when the controller reports the equipment it drives
    /// (PDS regulators, water meters, feeder windows, feed, light and PDS flushing clocks).
    /// </summary>
    public class CurvesMainData : BaseModel
    {
        #region Members

        /// <summary>
        /// One count address per optional menu item; Callback matches by address, so their order
        /// here does not matter.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// The first argument is Index, the menu position key used by Sort.
        /// </summary>
        private readonly CurvesCellItem _setTemp = new CurvesCellItem(0, Resx.AppResources.Curves_MainScreen_SetTempButtonText, "settemp.png", typeof(CurvesSetTemp));
        private readonly CurvesCellItem _minVentilation = new CurvesCellItem(1, Resx.AppResources.Curves_MainScreen_MinVentilButtonText, "fan_tunnel.png", typeof(CurvesMinVentilation));
        private readonly CurvesCellItem _airflow = new CurvesCellItem(2, Resx.AppResources.Curves_MainScreen_AirflowText, "airspeed.png", typeof(CurvesAirflow));
        private readonly CurvesCellItem _drinkerPressure = new CurvesCellItem(3, Resx.AppResources.Curves_MainScreen_DrinkerButtonText, "PDS.png", typeof(CurvesDrinkerPressure));
        private readonly CurvesCellItem _waterflowAlarm = new CurvesCellItem(4, Resx.AppResources.Curves_MainScreen_WaterFlowAlarmButtonText, "water.png", typeof(CurvesWaterflowAlarm));
        /// <summary>
        /// Index 5 places the feeder window item between water flow alarm and feed clock whatever
        /// order the counts arrive in.
        /// </summary>
        private readonly CurvesCellItem _feederWindow = new CurvesCellItem(5, Resx.AppResources.Curves_MainScreen_FeederWindButtonText, "feed.png", typeof(CurvesFeederWindow));
        /// <summary>
        /// CurvesMain opens CurvesCT2RunForClock instead on CT2 houses.
        /// </summary>
        private readonly CurvesCellItem _runForClock = new CurvesCellItem(6, Resx.AppResources.Curves_MainScreen_FeedClockButtonText, "feedclock.png", typeof(CurvesRunForClock));
        private readonly CurvesCellItem _lightClock = new CurvesCellItem(7, Resx.AppResources.Curves_MainScreen_LightClockButtonText, "lightclocks.png", typeof(CurvesLightClock));
        private readonly CurvesCellItem _flushingClock = new CurvesCellItem(8, Resx.AppResources.Curves_MainScreen_PDSFlushingClockButtonText, "PDS.png", typeof(CurvesFlushingClock));

        #endregion

        /// <summary>
        /// Only gathers the addresses; nothing is subscribed and the menu stays empty until
        /// Subscribe runs.
        /// </summary>
        public CurvesMainData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(6)
            {
                Addr.House.FactoryPDSRegulator.NumberOf,
                Addr.House.FactoryWaterMeter.NumberOf,
                Addr.House.FactoryFeederWindow.NumberOf,
                Addr.House.FactoryFeedClock.NumberOf,
                Addr.House.FactoryLightClock.NumberOf,
                Addr.House.FactoryPDSFlushingClock.NumberOf
            };
        }

        /// <summary>
        /// Items are added and removed only on the main thread, since the collection is bound to
        /// the menu list.
        /// </summary>
        public ObservableCollection<CurvesCellItem> MenuItems { get; } = new ObservableCollection<CurvesCellItem>();

        /// <summary>
        /// Each count stays 0 until the controller reports it, and is kept as reported, read as a
        /// 32-bit unsigned value.
        /// </summary>
        public uint NbrOfPDSRegulators { get; private set; }
        public uint NbrOfWaterMeters { get; private set; }
        public uint NbrOfFeederWindows { get; private set; }
        public uint NbrOfFeedClocks { get; private set; }
        public uint NbrOfLightClocks { get; private set; }
        public uint NbrOfPDSFlushClocks { get; private set; }

        #region Lifecycle

        /// <summary>
        /// Repeated calls do not duplicate the fixed items, because UpdateItem adds only items not
        /// already listed. When disconnected, the menu is left as it is.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    UpdateItem(true, _setTemp);
                    UpdateItem(true, _minVentilation);
                    // On a non-CT3 house this removes airflow if it was listed.
                    UpdateItem(IsCT3, _airflow);
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception) { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception) { }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The stored counts keep their old values; only the visible list is emptied.
        /// </summary>
        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            base.OnHouseTypeUpdated(houseTypeChanged);
            // The list is refilled by the next Subscribe and the counts that follow it.
            Device.BeginInvokeOnMainThread(() =>
            {
                MenuItems.Clear();
            });
        }

        /// <summary>
        /// The first and last flags are not used. Each count is matched by its exact address, and
        /// only one branch runs per element. For example, a feeder window count of 2 adds the
        /// feeder window item, and a later 0 removes it.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // A 0 count is a valid value and removes the entry.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryPDSRegulator.NumberOf))
                {
                    NbrOfPDSRegulators = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfPDSRegulators != 0, _drinkerPressure);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryWaterMeter.NumberOf))
                {
                    NbrOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfWaterMeters != 0, _waterflowAlarm);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFeederWindow.NumberOf))
                {
                    NbrOfFeederWindows = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfFeederWindows != 0, _feederWindow);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryFeedClock.NumberOf))
                {
                    NbrOfFeedClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfFeedClocks != 0, _runForClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryLightClock.NumberOf))
                {
                    NbrOfLightClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfLightClocks != 0, _lightClock);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addr.House.FactoryPDSFlushingClock.NumberOf))
                {
                    NbrOfPDSFlushClocks = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateItem(NbrOfPDSFlushClocks != 0, _flushingClock);
                }
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Adds or removes the entry on the main thread and keeps the list in Index order.
        /// </summary>
        private void UpdateItem(bool enable, CurvesCellItem item)
        {
            // Contains is checked when the queued action runs, not when it is queued, so two
            // queued adds of the same item still insert it once.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (enable && !MenuItems.Contains(item))
                {
                    int position = 0;
                    // Finds the first item with an Index not lower than the new one. For example,
                    // with indexes 0, 1 and 5 listed, adding 3 stops at position 2 and gives 0, 1,
                    // 3, 5. This works because every insert comes through here, so the list is
                    // already ordered.
                    while (position < MenuItems.Count && MenuItems[position].Index < item.Index)
                    {
                        position++;
                    }
                    MenuItems.Insert(position, item);
                }
                else if (!enable && MenuItems.Contains(item))
                {
                    // The same field instance is used to add and to remove, so each item appears
                    // at most once.
                    MenuItems.Remove(item);
                }
            });
        }

        #endregion
    }
}
