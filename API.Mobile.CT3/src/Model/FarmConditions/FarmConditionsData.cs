/*
 * Builds a UI-bound collection of per-gateway condition feeds from the app's gateway list.
 * Subscribe clears it, subscribes an entry for each gateway whose mobile server version qualifies,
 * adds each on the main thread, then raises GatewayListPopulated. Unsubscribe walks the same
 * entries to unsubscribe them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.FarmConditions
{
    public class FarmConditionsData: INotifyPropertyChanged
    {
        public FarmConditionsData()
        {
            Entries = new ObservableCollection<GatewayConditionsData>();
        }

        public ObservableCollection<GatewayConditionsData> Entries { get; }

        public async Task Subscribe()
        {
            // Entries is observable, so changes to it are run on the main thread.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                Entries.Clear();
            });

            foreach (var gateway in App.GatewayModel.GatewayList)
            {
                if(gateway.MobileServer.ParsedVersion != null && gateway.MobileServer.ParsedVersion.Major >= 3 && gateway.MobileServer.ParsedVersion.Revision > 316)
                {
                    GatewayConditionsData entry = new GatewayConditionsData(gateway);
                    // Gateways are subscribed one at a time, and each entry is added only after
                    // its own subscription completes.
                    await entry.Subscribe();
                    await Device.InvokeOnMainThreadAsync(() =>
                    {
                        Entries.Add(entry);
                    });
                }
            }

            // Raised once after the loop, even when no gateway qualified.
            GatewayListPopulated?.Invoke();
        }

        public async Task Unsubscribe()
        {
            // Entries stay in the collection after unsubscribing, and a later Subscribe clears
            // them.
            foreach (GatewayConditionsData entry in Entries)
            {
                await entry.Unsubscribe();
            }
        }

        public delegate void GatewayListPopulatedEventHandler();
        public event GatewayListPopulatedEventHandler GatewayListPopulated;

        #region INotifyPropertyChanged implementation

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
