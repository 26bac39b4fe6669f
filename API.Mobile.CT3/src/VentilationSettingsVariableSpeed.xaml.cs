/*
 * Code-behind for a page that edits settings for each variable speed fan of the current house,
 * using the shared App.VentilationSettingsVariableSpeedData object. The constructor calls
 * Subscribe on that object, binds the page to its first Data entry and wires the event handlers.
 * The picker holds one entry per Data item, and choosing an entry swaps the page's BindingContext
 * to that item. Tapping a settings cell fills the shared numeric popover with the chosen fan's
 * value and its allowed range, then shows it. A NumberOfChanged event either rebuilds the picker
 * or, when there are no variable fans, shows an alert and leaves the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.VentilationSettings;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsVariableSpeed : BasePage
    {
        #region Private Fields
        /// <summary>
        /// This flag is set before the alert is shown, so repeated zero-fan events raise only one
        /// alert and one PopAsync. Nothing resets it.
        /// </summary>
        bool _alreadyCalled = false;
        /// <summary>
        /// Each cell tap replaces this with a new popover view model.
        /// </summary>
        ISingleNumericEditPopoverViewModel _numericPopoverBindingContext;
        #endregion

        #region Constructors
        public VentilationSettingsVariableSpeed()
        {
            App.VentilationSettingsVariableSpeedData.Subscribe().ConfigureAwait(false);
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.VentilationSettingsVariableSpeedData);
            HouseSelectorView = HouseSelector;

            DisconnectedView = DisconnectView;
            // The index is set before SelectedIndexChanged is attached, so the handler does not
            // run here, and the next line binds Data[0] directly.
            VariableFanPicker.SelectedIndex = 0;
            BindingContext = App.VentilationSettingsVariableSpeedData.Data[0];

            VariableFanPicker.SelectedIndexChanged += VariableFanPicker_SelectedIndexChanged;
            App.VentilationSettingsVariableSpeedData.NumberOfChanged += VentilationSettingsVariableSpeedData_NumberOfChanged;
            VariableSpeedMaximumViewCell.Tapped += VariableSpeedMaximumViewCell_Tapped;
            VariableSpeedMinimumViewCell.Tapped += VariableSpeedMinimumViewCell_Tapped;
            FanStartupTimeViewCell.Tapped += FanStartupTimeViewCell_Tapped;
        }

        #endregion



        #region Methods
        private void VentilationSettingsVariableSpeedData_NumberOfChanged(object sender, EventArgs e)
        {
            // The handler runs on the main thread because it changes the picker and the navigation
            // stack.
            Device.BeginInvokeOnMainThread(() =>
            {
                // After the alert has been shown once, a later zero count falls to the else branch
                // and rebuilds the picker.
                if (App.VentilationSettingsVariableSpeedData.NumOfVarFans == 0 && !this._alreadyCalled)
                {
                    if (!this._alreadyCalled)
                    {
                        this._alreadyCalled = true;

                        this.AlertMessage();

                    }
                }
                else  //If NOT NumOfVarFans == 0
                {
                    PopulatePicker();
                }
            });
        }
        /// <summary>
        /// The page is popped only after the user dismisses the alert.
        /// </summary>
        private async void  AlertMessage()
        {
            string message = "There are no variable speed outputs installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopAsync();
        }


        private void FanStartupTimeViewCell_Tapped(object sender, EventArgs e)
        {
            // When no fan is selected, there is no view model to edit, so the tap is ignored.
            if (VariableFanPicker.SelectedIndex == -1)
                return;
            // The cast expects the cell's BindingContext to be the fan view model that the picker
            // placed on the page.
            var bindingContext = (VentilationSettingsVariableSpeedViewModel)((ViewCell)sender).BindingContext;
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                Resx.AppResources.VentilationSettings_VariableSpeedFanStartupTimeText,
                bindingContext.FanStartupTime,
                nameof(VentilationSettingsVariableSpeedViewModel.FanStartupTime), 0, 25, 0, false);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void VariableSpeedMinimumViewCell_Tapped(object sender, EventArgs e)
        {
            if (VariableFanPicker.SelectedIndex == -1)
                return;
            var bindingContext = (VentilationSettingsVariableSpeedViewModel)((ViewCell)sender).BindingContext;
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                Resx.AppResources.VentilationSettings_VariableSpeedVariableSpeedMinimumLabelText,
                bindingContext.VariableSpeedMinimum,
                nameof(VentilationSettingsVariableSpeedViewModel.VariableSpeedMinimum), 
                0, bindingContext.VariableSpeedMaximum.GetValue(), 0, false);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void VariableSpeedMaximumViewCell_Tapped(object sender, EventArgs e)
        {
            if (VariableFanPicker.SelectedIndex == -1)
                return;

            var bindingContext = (VentilationSettingsVariableSpeedViewModel)((ViewCell)sender).BindingContext;
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                Resx.AppResources.VentilationSettings_VariableSpeedVariableSpeedMaximumLabelText,
                bindingContext.VariableSpeedMaximum,
                nameof(VentilationSettingsVariableSpeedViewModel.VariableSpeedMaximum), 
                bindingContext.VariableSpeedMinimum.GetValue(), 100, 0, false);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The picker is rebuilt from the current fan data each time the page appears.
            PopulatePicker();
        }

        private void PopulatePicker()
        {
            // The first entry is a literal, and later entries are the resource text plus a number.
            // The loop runs to Data.Count, so the picker has one entry per Data item and its index
            // can index Data directly. If NumOfVarFans is 0 or 1, only the first entry is added.
            VariableFanPicker.Items.Clear();
            VariableFanPicker.Items.Add("Variable Fan 1");

            if (App.VentilationSettingsVariableSpeedData.NumOfVarFans > 1)
            {
                for (int i = 2; i <= App.VentilationSettingsVariableSpeedData.Data.Count; i++)
                {
                    VariableFanPicker.Items.Add(Resx.AppResources.VentilationSettings_VariableSpeedVariableFanSelectCmbText + " " + i.ToString());
                }
            }

            //Set an initial index
            VariableFanPicker.SelectedIndex = 0;
        }

        void VariableFanPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means there is no selection, and it must not be used to index Data.
            if (VariableFanPicker.SelectedIndex != -1)
            {
                // Picker index i maps to Data[i], which relies on PopulatePicker's one-to-one
                // listing.
                BindingContext = App.VentilationSettingsVariableSpeedData.Data[VariableFanPicker.SelectedIndex];
            }
        }

        protected override void OnDisappearing()
        {
            // This unsubscribes and detaches the handler that the constructor attached. The picker
            // and cell handlers remain attached.
            App.VentilationSettingsVariableSpeedData.Unsubscribe().ConfigureAwait(false);
            App.VentilationSettingsVariableSpeedData.NumberOfChanged -= VentilationSettingsVariableSpeedData_NumberOfChanged;
            base.OnDisappearing();
        }

        #endregion
    }
}
