/*
 * Shows and edits the sprinkler settings of the current house in Xamarin.Forms, one sprinkler at a
 * time, chosen from a picker. The constructor registers the shared
 * App.VentilationSettingsSprinklerData with the house selector and starts its subscription.
 * OnAppearing then wires the data events, the picker and every settings cell, and fills the
 * picker. Choosing a picker entry binds the page to that sprinkler's entry in Data and stores the
 * index back on the shared data. Each tapped cell builds a popover view model from the cell's
 * bound view model, with a property name and limits, and shows the matching editor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.VentilationSettings;
using API.Mobile.CT3.Resx;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VentilationSettingsSprinkler : BasePage
	{
        /// <summary>
        /// Set once the "no sprinklers" alert has been shown. After that, both data handlers do
        /// nothing, so the alert appears at most once and the picker is not rebuilt while the page
        /// is closing.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// Holds the most recent popover view model built for a cell. Each tap replaces the
        /// previous one, and the editor is bound to whichever is current.
        /// </summary>
        private ISingleNumericEditPopoverViewModel _numericPopoverBindingContext;
        private ClocksPopoverViewModel _timePopoverBindingContext;
        private DoubleTimePopoverViewModel _doubleTimePopoverBindingContext;

        public VentilationSettingsSprinkler()
		{
			// SelectedIndexChanged is only attached in OnAppearing, so setting SelectedIndex here
			// does not yet change the page's BindingContext.
			InitializeComponent();

			// Add in the house selector display
			HouseSelector.BaseDataModels.Add(App.VentilationSettingsSprinklerData);
			this.HouseSelectorView = HouseSelector;

			DisconnectedView = DisconnectView;

			SprinklerPicker.SelectedIndex = 0;

			// First we need to start the listeners
			App.VentilationSettingsSprinklerData.Subscribe().ConfigureAwait(false);
			App.VentilationSettingsSprinklerData.Subscribed = true;
        }

        private async void VentilationSettingsSprinklerData_NumberOfChanged(object sender, EventArgs e)
        {
            // The UI is updated on the main thread, because the data event may be raised on
            // another thread.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                // For example, if the first event reports 0 sprinklers, the alert is shown and the
                // page is popped. Any later event finds _alreadyCalled set and skips both
                // branches.
                if (App.VentilationSettingsSprinklerData.NumberOfSprinklers == 0 && !_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
                else
                {
                    if (!_alreadyCalled)
                    {
                        PopulatePicker();

                        // Selecting index 0 here overrides the earlier selection that
                        // PopulatePicker restored from the shared SelectedIndex.
                        if (App.VentilationSettingsSprinklerData.Data.Count > 0)
                        {
                            SprinklerPicker.SelectedIndex = 0;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// This is async void and its callers do not await it, so the page is popped only after the
        /// user dismisses the alert.
        /// </summary>
        private async void AlertMessage()
        {
            var noSprinklerInstalledString = "There are no sprinkler outputs installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;

            await DisplayAlert("Alert", noSprinklerInstalledString, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Builds one item per sprinkler, labelled 1 to N. Item 1 is added even when
        /// NumberOfSprinklers is 0.
        /// </summary>
        private void PopulatePicker()
        {
            SprinklerPicker.Items.Clear();
            SprinklerPicker.Items.Add(AppResources.VentilationSettings_Sprinkler_General_CmbSprinklerText + " 1");

            if (App.VentilationSettingsSprinklerData.NumberOfSprinklers > 1)
            {
                for (var i = 2; i <= App.VentilationSettingsSprinklerData.NumberOfSprinklers; i++)
                {
                    SprinklerPicker.Items.Add(AppResources.VentilationSettings_Sprinkler_General_CmbSprinklerText + " " + i);
                }

                // Restores the earlier choice only if it is still in range. With 3 sprinklers, a
                // saved index of 2 selects the third item, while a saved index of 3 leaves the
                // selection unchanged.
                if (App.VentilationSettingsSprinklerData.SelectedIndex < App.VentilationSettingsSprinklerData.NumberOfSprinklers)
                {
                    SprinklerPicker.SelectedIndex = App.VentilationSettingsSprinklerData.SelectedIndex;
                }
            }
            else
            {
                SprinklerPicker.SelectedIndex = 0;
            }
        }

        private void SprinklerPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
			// The index becomes -1 when the items are cleared. Skipping that case avoids indexing
			// Data with -1.
			if (SprinklerPicker.SelectedIndex != -1)
            {
                // The picker index is used directly as an index into Data. This relies on Data
                // holding at least as many entries as the picker has items.
                BindingContext = App.VentilationSettingsSprinklerData.Data[SprinklerPicker.SelectedIndex];
                App.VentilationSettingsSprinklerData.SelectedIndex = SprinklerPicker.SelectedIndex;
            }
        }

        private void InitialWaterOnTimeViewCell_Tapped(object sender, EventArgs e)
        {
            // The cell's BindingContext is the sprinkler view model that the picker handler set as
            // the page's BindingContext.
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // Edits InitialWaterOnTime within 0 to 60. The target property is named with nameof,
            // so the name stays correct if the property is renamed.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_Sprinkler_Control_InitialWaterOnTimeText,
                viewModel.InitialWaterOnTime,
                nameof(VentilationSettingsSprinklerViewModel.InitialWaterOnTime),
                0u,
                60u,
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void RepetitionRateViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // The popover shows RepetitionRate but targets RepetitionRateInt, in
            // minutes-and-seconds format.
            _timePopoverBindingContext = new ClocksPopoverViewModel("Repetition Rate", viewModel.RepetitionRate, nameof(VentilationSettingsSprinklerViewModel.RepetitionRateInt), UnitConverter.TimeFormat.MinutesSeconds, viewModel.RepetitionRateInt, true);

            ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void CheckRateViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // The int literals 1 and 10 convert to uint here, so CheckRate is limited to 1 to 10.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_Sprinkler_Control_CheckTempEvery + " - " + AppResources.VentilationSettings_Sprinkler_Control_RepetitionRates,
                viewModel.CheckRate,
                nameof(VentilationSettingsSprinklerViewModel.CheckRate),
                1,
                10,
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void FlushAtForViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // The "At" time follows the user's 12- or 24-hour clock setting. The "For" duration
            // below always uses hours and minutes.
            var clockFormat = UnitConverter.TimeFormat.Clock24;
            if (UnitConverter.CurrentClockType == ClockType.Hour12)
            {
                clockFormat = UnitConverter.TimeFormat.Clock12;
            }

            var flushAt = new ClocksPopoverViewModel("At", viewModel.FlushAt, nameof(VentilationSettingsSprinklerViewModel.FlushAtInt), clockFormat, viewModel.FlushAtInt);
            var flushFor = new ClocksPopoverViewModel(AppResources.VentilationSettings_Sprinkler_Control_For, viewModel.FlushFor, nameof(VentilationSettingsSprinklerViewModel.FlushForInt), UnitConverter.TimeFormat.HoursMinutes, viewModel.FlushForInt);

            // Both clock view models go into a single two-clock popover, so the flush start time
            // and the flush duration are edited together.
            _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Flush", flushAt, flushFor);

            ClocksDoubleTimeEditor.BindingContext = _doubleTimePopoverBindingContext;
            ClocksDoubleTimeEditor.IsVisible = true;
        }

        private void DisableAboveRHViewCell_Tapped(object sender, EventArgs e)
        {
            // The editor opens only when the selected sprinkler reports RHInstalled; otherwise the
            // tap does nothing. The check reads Data at the shared SelectedIndex rather than the
            // cell's view model, and the two agree once the picker handler has run.
            if (App.VentilationSettingsSprinklerData.Data[App.VentilationSettingsSprinklerData.SelectedIndex].RHInstalled)
            {
                var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

                // The humidity limit is edited as a uint from 0 to 100.
                _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_Sprinkler_General_SprinklerDisabledAboveRH, 
                    viewModel.DisableAboveRHInt, 
                    nameof(VentilationSettingsSprinklerViewModel.DisableAboveRHInt), 
                    0u,
                    100u, 
                    0);

                SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
                SingleNumericEditor.IsVisible = true;
            }
        }

        private void AllowFromToViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // Unlike the flush editor, both ends of the allowed window use the user's clock
            // format.
            var clockFormat = UnitConverter.TimeFormat.Clock24;
            if (UnitConverter.CurrentClockType == ClockType.Hour12)
            {
                clockFormat = UnitConverter.TimeFormat.Clock12;
            }

            var allowFrom = new ClocksPopoverViewModel("From", viewModel.AllowFrom, nameof(VentilationSettingsSprinklerViewModel.AllowFromInt), clockFormat, viewModel.AllowFromInt);
            var allowTo = new ClocksPopoverViewModel(AppResources.VentilationSettings_Sprinkler_General_To, viewModel.AllowTo, nameof(VentilationSettingsSprinklerViewModel.AllowToInt), clockFormat, viewModel.AllowToInt);

            _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Allow Sprinkler", allowFrom, allowTo);

            ClocksDoubleTimeEditor.BindingContext = _doubleTimePopoverBindingContext;
            ClocksDoubleTimeEditor.IsVisible = true;
        }

        private void NotAllowedBelowViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // The lower limit is edited as a double from 32 to 120.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(AppResources.VentilationSettings_Sprinkler_General_DoNotAllowSprinklerBelow, 
                viewModel.NotAllowedBelow, 
                nameof(VentilationSettingsSprinklerViewModel.NotAllowedBelow), 
                32d,
                120d, 
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void WaterIncreaseViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // Limited to 1 to 60. Zero is not allowed, unlike the initial water-on time.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_Sprinkler_General_WaterIncreaseDecreaseTime, 
                viewModel.WaterIncrease, 
                nameof(VentilationSettingsSprinklerViewModel.WaterIncrease), 
                1u,
                60u, 
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void MaxWaterOnAllowedViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // Limited to 0 to 30.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_Sprinkler_General_MaximumWaterOnAllowed,
                viewModel.MaxWaterOnAllowed, 
                nameof(VentilationSettingsSprinklerViewModel.MaxWaterOnAllowed), 
                0u,
                30u, 
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void ExtraAgressiveAboveViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            // The above and below thresholds share the same 2 to 15 range and differ only in title
            // and target property.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(AppResources.VentilationSettings_Sprinkler_General_ExtraAgressiveIf + " - " + AppResources.VentilationSettings_Sprinkler_General_Above, 
                viewModel.ExtraAgressiveAbove, 
                nameof(VentilationSettingsSprinklerViewModel.ExtraAgressiveAbove),
                2d,
                15d,
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void ExtraAgressiveBelowViewCell_Tapped(object sender, EventArgs e)
        {
            var viewModel = (VentilationSettingsSprinklerViewModel)((ViewCell)sender).BindingContext;

            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(AppResources.VentilationSettings_Sprinkler_General_ExtraAgressiveIf + " - " + AppResources.VentilationSettings_Sprinkler_General_Below, 
                viewModel.ExtraAgressiveBelow, 
                nameof(VentilationSettingsSprinklerViewModel.ExtraAgressiveBelow), 
                2d,
                15d, 
                0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            SingleNumericEditor.IsVisible = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The handlers are attached here rather than in the constructor, so none of them run
            // before the page appears.
            App.VentilationSettingsSprinklerData.NumberOfChanged += VentilationSettingsSprinklerData_NumberOfChanged;
            App.VentilationSettingsSprinklerData.HouseDataChanged += VentilationSettingsSprinklerData_HouseDataChanged;
            SprinklerPicker.SelectedIndexChanged += SprinklerPicker_SelectedIndexChanged;
            btnControl.Clicked += btnControlClicked;
            btnGeneral.Clicked += btnGeneralClicked;
            InitialWaterOnTimeViewCell.Tapped += InitialWaterOnTimeViewCell_Tapped;
            RepetitionRateViewCell.Tapped += RepetitionRateViewCell_Tapped;
            CheckRateViewCell.Tapped += CheckRateViewCell_Tapped;
            FlushAtForViewCell.Tapped += FlushAtForViewCell_Tapped;
            DisableAboveRHViewCell.Tapped += DisableAboveRHViewCell_Tapped;
            AllowFromToViewCell.Tapped += AllowFromToViewCell_Tapped;
            NotAllowedBelowViewCell.Tapped += NotAllowedBelowViewCell_Tapped;
            WaterIncreaseViewCell.Tapped += WaterIncreaseViewCell_Tapped;
            MaxWaterOnAllowedViewCell.Tapped += MaxWaterOnAllowedViewCell_Tapped;
            ExtraAgressiveAboveViewCell.Tapped += ExtraAgressiveAboveViewCell_Tapped;
            ExtraAgressiveBelowViewCell.Tapped += ExtraAgressiveBelowViewCell_Tapped;

            // Filling the picker, and restoring its selection, raises SelectedIndexChanged, which
            // now has a handler. That sets the page's BindingContext to the chosen sprinkler.
            PopulatePicker();
        }

        private async void VentilationSettingsSprinklerData_HouseDataChanged(object sender, EventArgs e)
        {
            await Device.InvokeOnMainThreadAsync(() =>
            {
                // This shares _alreadyCalled with the NumberOfChanged handler. Whichever event is
                // handled first shows the single alert and closes the page.
                if (App.VentilationSettingsSprinklerData.IsCT2 && !_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }
    }
}
