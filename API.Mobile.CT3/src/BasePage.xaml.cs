/*
 * Gives pages a shared toolbar with message, alarm and house-selector buttons, kept in step with
 * the app's gateway model. The constructor builds the items, picking icons by platform and by
 * whether the current gateway has messages. It adds the message button only for new enough mobile
 * server versions. OnAppearing subscribes to house, gateway and connection events and starts a
 * one-second timer that polls the alarm engine state. OnDisappearing unsubscribes and lets that
 * timer end, so DisconnectedView must be set before the page first appears.
 */
using System;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Model.Alarms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage
    {
        /// <summary>
        /// Set by the page that uses it; the house button toggles it and BasePage_HouseSelected
        /// hides it, and the toggle does nothing while it is null.
        /// </summary>
        protected HouseSelectorView HouseSelectorView { get; set; }
        protected App_Screens.Controls.DisconnectedView DisconnectedView { get; set; }

        ToolbarItem HouseSelectorToolbarItem;
        ToolbarItem AlarmToolbarItem;
        ToolbarItem MessageToolbarItem;

        /// <summary>
        /// Alarm state last drawn on the icon; it starts at Good, matching the green default icon
        /// on non-iOS, so a state that is still Good triggers no redraw.
        /// </summary>
        AlarmEngineState lastState = AlarmEngineState.Good;


        public Model.BaseModel BaseModel { get; set; }

        /// <summary>
        /// Returned by AlarmIconUpdate as the timer's keep-running flag: true while the page is
        /// shown, false after it disappears.
        /// </summary>
        private bool updateIcon;

        public BasePage()
        {
            //Needed for navigation
            BindingContext = App.GatewayModel;

            InitializeComponent();

            string houseIconName;
            string alarmIconName;
            string messageIconName;

            if (Device.RuntimePlatform == Device.iOS)
            {
                houseIconName = "houselist_ios.png";
                alarmIconName = "alarm_ios.png";
                messageIconName = "message.png";
            }
            else
            {
                houseIconName = "houselist.png";
                alarmIconName = "alarm_green.png";
                messageIconName = "message.png";
            }

            // If the gateway or its message list is null, the lifted comparison is false and the
            // plain icon stays.
            if (App.GatewayModel.CurrentGateway?.MessagesData.Messages?.Count > 0)
            {
                messageIconName = "messageAlertRed.png";
            }

            MessageToolbarItem = new ToolbarItem
            {
                Command = new Command(() =>
                {
                    ((App)Application.Current).NavigateToNotifications();
                }),

                IconImageSource = messageIconName,
                Text = "Messages",
                Order = ToolbarItemOrder.Primary
            };

            AlarmToolbarItem = new ToolbarItem
            {
                Command = new Command(() =>
                {
                    ((App)Application.Current).NavigateToAlarms();
                }),

                IconImageSource = alarmIconName,
                Text = "Alarm's active",
                Order = ToolbarItemOrder.Primary
            };

            HouseSelectorToolbarItem = new ToolbarItem
            {
                Command = new Command(() =>
                {
                    // The visibility toggle is posted to the main thread because it changes a
                    // view.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (HouseSelectorView != null)
                        {
                            HouseSelectorView.IsVisible = !HouseSelectorView.IsVisible;
                        }
                    });
                }),

                IconImageSource = houseIconName,
                Text = App.GatewayModel.CurrentGateway?.GatewayName + " - " + App.GatewayModel.CurrentHouse?.FullHouseName,
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };

            var version = App.GatewayModel.CurrentGateway?.MobileServer?.ParsedVersion;

            if(version != null && version.Major >= 3)
            {
                if(version.Revision > 316)
                {
                    ToolbarItems.Add(MessageToolbarItem);
                }
            }
            

            // These items are added after the optional message item, so it comes first in the
            // toolbar when present.
            ToolbarItems.Add(AlarmToolbarItem);
            ToolbarItems.Add(HouseSelectorToolbarItem);

            Title = App.GatewayModel.CurrentHouse?.FullHouseName;

            // Sets the initial alarm icon; the result is ignored here because no timer is running
            // yet.
            AlarmIconUpdate();
        }

        /// <summary>
        /// Attached only while the page is shown; refreshes the toolbar label, title and
        /// disconnected view on the main thread for the newly selected house.
        /// </summary>
        void GatewayModel_HouseChanged(object sender, Model.HouseChangedEventArgs e) {
            Device.InvokeOnMainThreadAsync(() =>
            {
                HouseSelectorToolbarItem.Text = App.GatewayModel.CurrentGateway.GatewayName + " - " + App.GatewayModel.CurrentHouse.FullHouseName;
                Title = App.GatewayModel.CurrentHouse?.FullHouseName;

                DisconnectedView.House = App.GatewayModel.CurrentHouse;
            });

        }

        void GatewayModel_GatewayChanged(object sender, Model.GatewayChangedEventArgs e) {
            DisconnectedView.Gateway = App.GatewayModel.CurrentGateway;
        }

        protected override void OnAppearing()
        {
            updateIcon = true;

            // Device.StartTimer repeats while the callback returns true, so this timer stops on
            // the first tick after OnDisappearing clears updateIcon; the direct call that follows
            // draws the icon without waiting a second.
            Device.StartTimer(TimeSpan.FromSeconds(1), AlarmIconUpdate);
            AlarmIconUpdate();

            DisconnectedView.House = App.GatewayModel.CurrentHouse;
            DisconnectedView.Gateway = App.GatewayModel.CurrentGateway;

            // House and gateway are assigned before the status refresh so that UpdateStatus works
            // with the current values.
            DisconnectedView.GatewayConnectionChanged += Gateway_ConnectionChanged;
            DisconnectedView.UpdateStatus();

            App.GatewayModel.HouseChanged += GatewayModel_HouseChanged;
            App.GatewayModel.GatewayChanged += GatewayModel_GatewayChanged;

            HouseSelectorToolbarItem.Text = App.GatewayModel.CurrentGateway?.GatewayName + " - " + App.GatewayModel.CurrentHouse?.FullHouseName;
            Title = App.GatewayModel.CurrentHouse?.FullHouseName;

            // Re-evaluated on each appearance because messages may have changed while another page
            // was shown.
            if (App.GatewayModel.CurrentGateway?.MessagesData.Messages?.Count > 0)
            {
                MessageToolbarItem.IconImageSource = "messageAlertRed.png";
            }
            else
            {
                MessageToolbarItem.IconImageSource = "message.png";
            }



            base.OnAppearing();
        }

        /// <summary>
        /// Mirrors OnAppearing: each subscription made there is removed here, so repeated
        /// appearances do not stack handlers.
        /// </summary>
        protected override void OnDisappearing()
        {
            updateIcon = false;

            DisconnectedView.GatewayConnectionChanged -= Gateway_ConnectionChanged;

            App.GatewayModel.HouseChanged -= GatewayModel_HouseChanged;
            App.GatewayModel.GatewayChanged -= GatewayModel_GatewayChanged;

            base.OnDisappearing();
        }

        /// <summary>
        /// Acts only when the connection comes back; the current house is reloaded with the
        /// selector's data models, or an empty list if there is no selector, and only after that is
        /// the message icon refreshed.
        /// </summary>
        async void Gateway_ConnectionChanged(object sender, EventArgs e) {
            if(DisconnectedView.Gateway.IsConnected)
            {
                await App.GatewayModel.ChangeCurrentHouse(App.GatewayModel.CurrentHouse, HouseSelectorView?.BaseDataModels ?? new System.Collections.Generic.List<Model.BaseModel>());


                await Device.InvokeOnMainThreadAsync(()=>{
                    if (App.GatewayModel.CurrentGateway?.MessagesData.Messages?.Count > 0)
                    {
                        MessageToolbarItem.IconImageSource = "messageAlertRed.png";
                    }
                    else
                    {
                        MessageToolbarItem.IconImageSource = "message.png";
                    }
                });
            }
        }

        /// <summary>
        /// Handler for a house choice in the selector view; it closes the selector.
        /// </summary>
        protected void BasePage_HouseSelected(object obj, EventArgs args)
        {
            HouseSelectorView.IsVisible = false;
        }

        /// <summary>
        /// Timer callback and initial icon setter; it redraws only when the alarm state has changed
        /// since the last call.
        /// </summary>
        public bool AlarmIconUpdate()
        {
            if (lastState != App.CurrentConditionsData.AlarmEngineState)
            {
                // iOS uses one icon for every state, so only lastState is tracked there.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    AlarmToolbarItem.IconImageSource = "alarm_ios.png";
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Example: Warning or Standby gives orange, Alarm gives red, and Good or
                        // any other state gives green.
                        switch (App.CurrentConditionsData.AlarmEngineState)
                        {
                            case AlarmEngineState.Warning:
                            case AlarmEngineState.Standby:
                                AlarmToolbarItem.IconImageSource = "alarm_orange.png";
                                break;

                            case AlarmEngineState.Alarm:
                                AlarmToolbarItem.IconImageSource = "alarm_red.png";
                                break;

                            default:
                                AlarmToolbarItem.IconImageSource = "alarm_green.png";
                                break;
                        }
                    });
                }

                // Recorded right away, so the next tick skips the redraw even before the posted
                // Android update has run.
                lastState = App.CurrentConditionsData.AlarmEngineState;
            }

            return updateIcon;
        }

        public bool ChangeCurrentHouse(Model.House house)
        {
            return false;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }
    }
}
