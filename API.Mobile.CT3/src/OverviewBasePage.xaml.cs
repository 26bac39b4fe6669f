/*
 * Base content page that adds two toolbar items to every page derived from it: a messages button
 * that opens the notification overview, and a house selector that shows or hides a view a subclass
 * supplies. The messages icon turns red whenever any gateway holds messages. A one-second timer
 * keeps it current from OnAppearing until OnDisappearing.
 */
using API.Mobile.CT3.Model;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    // Referenced with XAMLC: https://docs.microsoft.com/en-us/xamarin/xamarin-forms/xaml/xamlc
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverviewBasePage : ContentPage
    {

        // This replicates a basecontentpage
        protected OverviewHouseSelectorView HouseSelectorView { get; set; }


        private ToolbarItem HouseSelectorToolbarItem;
        private ToolbarItem MessageToolbarItem;
        public OverviewBasePage()
        {
            InitializeComponent();



            string housePicName;
            string messagePicName;
            if (Device.RuntimePlatform == Device.iOS)
            {
                housePicName = "houselist_ios.png";
                messagePicName = "message_ios.png";
            }
            else
            {
                housePicName = "houselist.png";
                messagePicName = "message.png";
            }
            foreach (Gateway g in App.GatewayModel.GatewayList)
            {
                if (g.MessagesData.Messages?.Count != 0)
                    messagePicName = "messageAlertRed.png";
                g.MessagesData.MessageListChanged += MessagesData_MessageListChanged;
            }

            MessageToolbarItem = new ToolbarItem()
            {
                Command = new Command(() => (Application.Current as App).NavigateToNotificationOverview()),
                IconImageSource = messagePicName,
                Text = "Messages",
                Order = ToolbarItemOrder.Primary
            };

            HouseSelectorToolbarItem = new ToolbarItem()
            {
                Command = new Command(() => Device.BeginInvokeOnMainThread(() =>
                {
                    // HouseSelectorView is only set by a subclass, so on a page that never assigns
                    // it the button does nothing. The toggle runs on the main thread because it
                    // changes a visible view.
                    if (HouseSelectorView != null)
                        HouseSelectorView.IsVisible = !HouseSelectorView.IsVisible;
                })),
                IconImageSource = housePicName,
                Text = App.GatewayModel.CurrentGateway?.GatewayName + " - " + App.GatewayModel.CurrentHouse?.FullHouseName,
                Priority = 0,
                Order = ToolbarItemOrder.Primary
            };

            ToolbarItems.Add(MessageToolbarItem);
            ToolbarItems.Add(HouseSelectorToolbarItem);
            // This first call makes the icon match the current message counts before any timer
            // tick, and it replaces the icon chosen above.
            MessageIconUpdate();
        }

        private void MessagesData_MessageListChanged(object sender, MessageListEventArgs e)
        {

        }

        private bool updateIcon;


        protected override void OnAppearing()
        {
            updateIcon = true;
            // Device.StartTimer repeats while the callback returns true, and MessageIconUpdate
            // returns updateIcon, so clearing that flag in OnDisappearing ends the loop on the
            // next tick.
            Device.StartTimer(TimeSpan.FromSeconds(1), () => MessageIconUpdate());
            MessageIconUpdate();
            foreach (Gateway g in App.GatewayModel.GatewayList)
            {
                // Removing the handler before adding it keeps each gateway subscribed once, even
                // when the constructor or an earlier appearance already attached it.
                g.MessagesData.MessageListChanged -= MessagesData_MessageListChanged;
                g.MessagesData.MessageListChanged += MessagesData_MessageListChanged;
            }
            // A null gateway or house joins as an empty string, so with neither selected the
            // caption is " - ". It is refreshed here because the selection may have changed while
            // the page was hidden.
            HouseSelectorToolbarItem.Text = App.GatewayModel.CurrentGateway?.GatewayName + " - " + App.GatewayModel.CurrentHouse?.FullHouseName;
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            updateIcon = false;
            foreach(Gateway g in App.GatewayModel.GatewayList)
            {
                g.MessagesData.MessageListChanged -= MessagesData_MessageListChanged;
            }
            base.OnDisappearing();
        }

        public bool MessageIconUpdate()
        {
            bool hasMessages = false;
            foreach (Gateway g in App.GatewayModel.GatewayList)
            {
                // A null message list counts as empty, and one gateway with any message is enough
                // to show the red icon.
                if ((g.MessagesData.Messages?.Count ?? 0) != 0)
                    hasMessages = true;
            }
            if (hasMessages)
            {
                MessageToolbarItem.IconImageSource = "messageAlertRed.png";
            }
            else
            {
                MessageToolbarItem.IconImageSource = "message.png";
            }
            // The return value is the timer's continue flag, not whether messages exist.
            return updateIcon;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }
    }
}
