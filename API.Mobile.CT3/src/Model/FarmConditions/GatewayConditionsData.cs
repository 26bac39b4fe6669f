/*
 * Keeps farm conditions for every house of one gateway as a list of entries. Subscribe rebuilds
 * the list, subscribing each house's entry through the gateway client before adding it, and
 * Unsubscribe releases them again. Callback routes each incoming element to the entry at the
 * position given by the house number in its address. Changes to the list are run on the main
 * thread.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.FarmConditions
{
    public class GatewayConditionsData : BaseModel
    {
        #region Constructors
        #region Public
        public GatewayConditionsData(Gateway gateway)
        {
            this.Gateway = gateway;

            // Address templates set on the inherited subscription list; they name no particular
            // house.
            SubscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryWaterMeter.NumberOf,
                Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.CurrentMode,
                Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TempValue,
                Valroza.CT3.UI.Application.Model.Addresses.House.SetpointTemperature.Setpoint,
                Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount,
                Valroza.CT3.UI.Application.Model.Addresses.AlarmEngine.State
            };

            _entries = new ObservableCollection<FarmConditionsEntry>();
        }
        #endregion
        #endregion

        #region Properties
        #region Public
        public ObservableCollection<FarmConditionsEntry> HouseEntries
        {
            get
            {
                return _entries;
            }
        }

        public Gateway Gateway { get; set; }
        #endregion
        #endregion

        #region Methods
        #region Public
        #region Overrides
        public async override Task Subscribe()
        {
            // Clearing first stops a repeated Subscribe from leaving stale entries behind; the
            // cleared entries are not unsubscribed here.
            await Device.InvokeOnMainThreadAsync(() => { _entries.Clear();  });
            foreach (House h in this.Gateway.Houses.Values)
            {
                FarmConditionsEntry entry = new FarmConditionsEntry(h);
                await entry.SubscribeElements(this.Gateway.Client);
                // An entry is added only after its subscription completes, so the n-th entry added
                // belongs to the n-th house enumerated from Houses.Values.
                await Device.InvokeOnMainThreadAsync(() => { _entries.Add(entry); });
            }
        }

        public async override Task Unsubscribe()
        {
            // Entries stay in the list after unsubscribing; only the next Subscribe clears them.
            foreach (FarmConditionsEntry entry in _entries)
            {
                await entry.UnsubscribeElements(this.Gateway.Client);
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // Position 0 of the address holds a 1-based house number: index 3 updates
                // _entries[2]. This works only if entries were added in house-number order.
                int index = dataElement.Address[0].Index - 1;
                // Elements for houses whose entry has not been added yet are dropped. A house
                // number of 0 gives -1, passes this check, and the resulting exception is
                // swallowed by the empty catch, as is any exception from TryUpdate.
                if (index < _entries.Count)
                {
                    _entries[index].TryUpdate(dataElement, first, last);
                }
            }
            catch { }
        }
        #endregion
        #endregion
        #endregion

        #region Fields
        #region Private
        private ObservableCollection<FarmConditionsEntry> _entries;
        #endregion
        #endregion
    }
}
