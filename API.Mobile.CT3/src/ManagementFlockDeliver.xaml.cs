/*
 * Code-behind for a modal page that edits delivery age and weight on
 * App.ManagementFlockDeliverData, subscribing in the constructor and unsubscribing when it
 * disappears. Entries pass parsed values to the model on completion. Agree copies the edited
 * values into the delivery fields and closes the modal; Cancel only closes it.
 */
using System;

using API.Mobile.CT3.Model.Management;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    public partial class ManagementFlockDeliver : BasePage
    {
        /// <summary>
        /// True once a button has closed the modal; otherwise OnDisappearing closes it.
        /// </summary>
        private bool _popped;

        public ManagementFlockDeliver()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.ManagementFlockDeliverData.Subscribe().ConfigureAwait(false);
            App.ManagementFlockDeliverData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_Deliver_Title;
            BindingContext = App.ManagementFlockDeliverData;
            AgreeButton.Clicked += AgreeButton_Clicked;
            CancelButton.Clicked += CancelButton_Clicked;
            DeliverDayEntry.Completed += DeliverDayEntry_Completed;
            DeliverWeightEntry.Completed += DeliverWeightEntry_Completed;
        }

        
        private void DeliverWeightEntry_Completed(object sender, EventArgs e)
        {
            // Only exactly empty text is skipped; whitespace reaches the parse, fails and is then
            // cleared.
            if (DeliverWeightEntry.Text == "")
                return;

            // Parsed with the current culture; text that does not parse is dropped without
            // changing the model, and the entry is cleared either way.
            if (double.TryParse(DeliverWeightEntry.Text, out double weight))
                App.ManagementFlockDeliverData.DeliverBirdScaleWeightChanged(weight);

            DeliverWeightEntry.Text = "";
        }

        private void DeliverDayEntry_Completed(object sender, EventArgs e)
        {
            if (DeliverDayEntry.Text == "")
                return;

            // Text with a dot is rejected. Example: "12" passes 12 to the model, "12.5" passes
            // nothing, and both clear the entry.
            if (!DeliverDayEntry.Text.Contains(".") && int.TryParse(DeliverDayEntry.Text, out int day))
                App.ManagementFlockDeliverData.DeliverAgeDayNumberChanged(day);

            DeliverDayEntry.Text = "";
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (!_popped)
                Navigation.PopModalAsync();

            App.ManagementFlockDeliverData.Unsubscribe().ConfigureAwait(false);
        }

        private async void CancelButton_Clicked(object sender, EventArgs e)
        {
            _popped = true;
            await Navigation.PopModalAsync();
        }

        private async void AgreeButton_Clicked(object sender, EventArgs e)
        {
            // Agreed runs before the weight and day are copied into DeliverWeight and DeliverDay.
            App.ManagementFlockDeliverData.Agreed();
            App.ManagementFlockDeliverData.DeliverWeight = App.ManagementFlockDeliverData.DeliverBirdScaleWeight;
            App.ManagementFlockDeliverData.DeliverDay = App.ManagementFlockDeliverData.DeliverAgeDayNumber;
            // Set before the pop so OnDisappearing does not pop the modal a second time.
            _popped = true;
            await Navigation.PopModalAsync();
        }
    }
}
