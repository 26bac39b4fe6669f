using System;
using System.Collections.Generic;
using System.Linq;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Messages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.AppScreens.Overview
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationOverviewPage : OverviewBasePage
    {
        public NotificationOverviewPage()
        {
            InitializeComponent();
            this.HouseSelectorView = this.HouseSelector;
            Title = "Farm Notifications";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Bound on each appearance because OnDisappearing clears it.
            BindingContext = App.GatewayModel;
            // if mobile server has notifications, override empty placeholder visibility
            List<Message> notifications = App.GatewayModel.GatewayList[0].MessagesData.Messages;
            if (notifications != null && notifications.Count > 0)
                this.MessagesCollectionView.ItemsSource = notifications;
            // subscribe to the messages list changed event in all gateways
            foreach (Gateway ga in App.GatewayModel.GatewayList)
                ga.MessagesData.MessageListChanged += MessagesData_MessageListChanged;
        }

        private async void MessagesData_MessageListChanged(object sender, MessageListEventArgs e)
        {
            // Events from gateways not currently shown are ignored, so switching servers must
            // reload the list itself (see PositionChanged).
            if (e.Gateway == MessagesCarouselView.CurrentItem)
            {
                // changed event called from bg task thread, but UI changes need to be done in the UI thread only 
                await Device.InvokeOnMainThreadAsync(() =>
                    {
                        this.MessagesCollectionView.ItemsSource = e.NewList;
                    }
                );
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // unsubscribe from the messages list changed event in all gateways
            foreach (Gateway ga in App.GatewayModel.GatewayList)
                ga.MessagesData.MessageListChanged -= MessagesData_MessageListChanged;
            BindingContext = null;
        }

        private void MessagesCarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            Gateway ga = (Gateway)((CarouselView)sender).CurrentItem;
            this.MessagesCollectionView.ItemsSource = ga.MessagesData.Messages;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // get dismiss button of tapped message
            VisualElement dismissButton = ((Grid)sender).Children[4];
            // toggle message dismissability
            dismissButton.IsVisible = !dismissButton.IsVisible;
        }

        private async void DismissButton_Clicked(object sender, EventArgs e)
        {
            // get message of dismiss button tapped
            Message m = (Message)((CustomButton)sender).Parent.BindingContext;

            Gateway ga = (Gateway)MessagesCarouselView.CurrentItem;
            await ga.MessagesData.DismissMessage(m.MessageNumber);
        }

        private async void DismissAllButton_Clicked(object sender, EventArgs e)
        {
            Gateway ga = (Gateway)MessagesCarouselView.CurrentItem;
            await ga.MessagesData.DismissAllMessages();
        }
    }
}
