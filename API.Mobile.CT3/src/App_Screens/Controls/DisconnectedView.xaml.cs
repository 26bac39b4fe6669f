/*
 * Shows a banner over its content while the tracked gateway or house is disconnected. It tracks
 * the current house and gateway taken from the app's model. Model-wide disconnect events raise an
 * update only for the tracked objects. After that, per-object connection events update the banner
 * while it is active. UpdateStatus decides on the main thread whether the banner is active and
 * whether it is visible.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisconnectedView : ContentView
    {
        /// <summary>
        /// Create a new DisconnectedView
        /// </summary>
        public DisconnectedView()
        {
            this.InitializeComponent();

            //Track Global Variables
            House = App.GatewayModel.CurrentHouse;
            Gateway = App.GatewayModel.CurrentGateway;
            // These model-wide events are subscribed here and removed while the view has no parent.
            App.GatewayModel.GatewayDisconnected += GatewayModel_GatewayDisconnected;
            App.GatewayModel.HouseDisconnected += GatewayModel_HouseDisconnected;

            //Change Activity Color for IOS
            if (Device.RuntimePlatform == Device.iOS)
                ReconnectingIndicator.Color = Color.Goldenrod;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Removing first and then re-adding only when a parent exists keeps each handler
            // attached at most once, even across repeated parent changes.
            App.GatewayModel.GatewayDisconnected -= GatewayModel_GatewayDisconnected;
            App.GatewayModel.HouseDisconnected -= GatewayModel_HouseDisconnected;
            if (Parent != null)
            {
                App.GatewayModel.GatewayDisconnected += GatewayModel_GatewayDisconnected;
                App.GatewayModel.HouseDisconnected += GatewayModel_HouseDisconnected;
            }
        }

        #region Event Handlers

        private void GatewayModel_GatewayDisconnected(object sender, Model.GatewayDisconnectedEventArgs e)
        {
            // The tracked gateway is matched by reference, so disconnects of other gateways are
            // ignored.
            if (_gateway == e.Gateway)
                UpdateStatus();
        }

        private void GatewayModel_HouseDisconnected(object sender, Model.HouseDisconnectedEventArgs e)
        {
            if (_house == e.House)
                UpdateStatus();
        }

        private void Gateway_GatewayConnectionChanged(object sender, EventArgs e)
        {
            // The status is updated only while the banner is active, which lets it notice a
            // reconnect. The event is always forwarded to listeners of GatewayConnectionChanged.
            if (_active)
                UpdateStatus();
            GatewayConnectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void House_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsConnected changes matter, and only while the banner is active.
            if (e.PropertyName == nameof(Model.House.IsConnected))
                if (_active)
                    UpdateStatus();
        }

        #endregion

        #region Local Variables

        private Model.House _house;
        private Model.Gateway _gateway;
        /// <summary>
        /// True after UpdateStatus finds a disconnected gateway or house. A gateway message needs
        /// this to be already true.
        /// </summary>
        private bool _active;

        #endregion

        #region External Properties

        /// <summary>
        /// Get or set the house to track.
        /// If not set, we will use the global variable.
        /// </summary>
        public Model.House House
        {
            get { return _house; }
            set
            {
                // The old object is unsubscribed before the new one is hooked, so replacing it
                // leaves no stale handler. Assigning null just unhooks and refreshes.
                if (_house != value)
                {
                    if (_house != null)
                        _house.PropertyChanged -= House_PropertyChanged;

                    _house = value;

                    if (_house != null)
                        _house.PropertyChanged += House_PropertyChanged;

                    UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Get or set the gateway to track.
        /// If not set, we will use the global variable.
        /// </summary>
        public Model.Gateway Gateway
        {
            get { return _gateway; }
            set
            {
                if (_gateway != value)
                {
                    if (_gateway != null)
                        _gateway.GatewayConnectionChanged -= Gateway_GatewayConnectionChanged;

                    _gateway = value;

                    if (_gateway != null)
                        _gateway.GatewayConnectionChanged += Gateway_GatewayConnectionChanged;

                    UpdateStatus();
                }
            }
        }

        #endregion

        #region Event Listeners

        /// <summary>
        /// Raised after every connection change of the tracked gateway, whether or not the banner
        /// is active.
        /// </summary>
        internal Model.Gateway.GatewayConnectionChangedHandler GatewayConnectionChanged;

        #endregion

        #region Private Methods

        /// <summary>
        /// Update
        /// </summary>
        public async void UpdateStatus()
        {
            // The UI properties below are changed only inside this callback. Because the method is
            // async void, callers cannot await it.
            await Device.InvokeOnMainThreadAsync(() => 
            {
                //Determine if we are connected to House and Gateway
                bool activate = false;
                bool show = false;

                // A gateway disconnect takes precedence over a house disconnect. The first call
                // that sees it only arms _active while the view stays hidden. For example, when
                // the gateway drops, the first update leaves the view hidden and sets _active
                // true. The next update then shows the message.
                if(_gateway != null && !_gateway.IsConnected)
                {
                    activate = true;
                    if(_active)
                    {
                        DisconnectedLabel.Text = "The application is currently disconnected from the server. Attempting to reconnect...";
                        show = true;
                    }
                }
                else if(_house != null && !_house.IsConnected)
                {
                    // A house disconnect shows its message on the first call.
                    activate = true;
                    DisconnectedLabel.Text = "The server is currently disconnected from the House. Attempting to reconnect...";
                    show = true;
                }

                //Update Status
                _active = activate;
                IsVisible = show;
            });            
        }

        #endregion
    }
}
