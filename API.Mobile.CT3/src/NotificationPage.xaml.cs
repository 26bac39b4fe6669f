/*
 * Shows the current gateway's messages in a collection view and keeps the list in step while the
 * page is visible. Appearing binds to the current gateway and subscribes to gateway and
 * message-list changes, and disappearing undoes each subscription. Tapping a row shows or hides
 * its dismiss button.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Messages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationPage : BasePage
	{
		public NotificationPage() : base()
		{
			InitializeComponent();

			this.HouseSelectorView = HouseSelector;
			this.DisconnectedView = DisconnectView;

			Title = "Farm Notifications";
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			BindingContext = App.GatewayModel.CurrentGateway;

			App.GatewayModel.GatewayChanged += GatewayModel_GatewayChanged;

			MessagesCollectionView.ItemsSource = App.GatewayModel.CurrentGateway.MessagesData.Messages;
			App.GatewayModel.CurrentGateway.MessagesData.MessageListChanged += MessagesData_MessageListChanged;
		}

		private void MessagesData_MessageListChanged(object sender, MessageListEventArgs e)
		{
			// Each list change replaces the whole ItemsSource, and the update is marshalled to the
			// main thread.
			Device.InvokeOnMainThreadAsync(() =>
			{
				MessagesCollectionView.ItemsSource = e.NewList;
			});
		}

		private void GatewayModel_GatewayChanged(object sender, GatewayChangedEventArgs e)
		{
			Device.InvokeOnMainThreadAsync(() =>
			{
				// The handler leaves the old gateway first, so its later list changes cannot
				// overwrite the new gateway's list.
				e.OldGateway.MessagesData.MessageListChanged -= MessagesData_MessageListChanged;
				MessagesCollectionView.ItemsSource = e.NewGateway.MessagesData.Messages;
				e.NewGateway.MessagesData.MessageListChanged += MessagesData_MessageListChanged;
			});
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			BindingContext = null;
			MessagesCollectionView.ItemsSource = null;
			// This mirrors OnAppearing so that showing the page again does not attach each handler
			// a second time.
			App.GatewayModel.GatewayChanged -= GatewayModel_GatewayChanged;
			if (App.GatewayModel?.CurrentGateway?.MessagesData != null)
			{
				App.GatewayModel.CurrentGateway.MessagesData.MessageListChanged -= MessagesData_MessageListChanged;
			}
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			// This relies on the row grid's fifth child (index 4) being the button, so reordering
			// the row layout breaks the cast.
			CustomButton button = (CustomButton)((Grid)sender).Children[4];
			button.IsVisible = !button.IsVisible;
		}

		private async void DismissButton_Clicked(object sender, EventArgs e)
		{
			// The button's parent carries the row's Message as its binding context.
			Message message = (Message)((CustomButton)sender).Parent.BindingContext;
			await App.GatewayModel.CurrentGateway.MessagesData.DismissMessage(message.MessageNumber);
		}

		private async void DismissAllButton_Clicked(object sender, EventArgs e)
		{
			await App.GatewayModel.CurrentGateway.MessagesData.DismissAllMessages();
		}
	}
}
