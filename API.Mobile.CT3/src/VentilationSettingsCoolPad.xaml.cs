/*
 * Drives the page where the cool pad ventilation settings of the current house are edited, on top
 * of the shared App.VentilationSettingsCoolPadData model. The constructor subscribes that model
 * once per app run, registers it with the house selector and binds the page to the model's entry
 * at its SelectedIndex. OnAppearing attaches the picker, button and cell handlers and fills the
 * picker. Each cell tap builds a popover view model from the tapped cell's view model, its current
 * value and the property's name, then shows one of three editor views. NumberOfChanged either
 * rebuilds the picker or, when there are no cool pads, shows an alert once and leaves the page.
 */
using System;
using API.Mobile.CT3.Model.VentilationSettings;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsCoolPad : BasePage
    {
        /// <summary>
        /// Becomes true when the no-cool-pads alert is triggered; after that every NumberOfChanged
        /// event is ignored, so the alert and the page pop run only once.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Each of these three fields holds the latest popover view model of its kind and is
        /// replaced on every tap; the numeric one is typed by interface so both uint and double
        /// editors fit.
        /// </summary>
        private ISingleNumericEditPopoverViewModel _numericPopoverBindingContext;
        private ClocksPopoverViewModel _timePopoverBindingContext;
        private DoubleTimePopoverViewModel _doubleTimePopoverBindingContext ;

        
        public VentilationSettingsCoolPad()
        {
            // The flag lives on the shared App model rather than the page, so a new instance of
            // this page does not subscribe again. The returned task is not awaited, so the flag is
            // set and construction goes on before the subscription has finished.
            if (!App.VentilationSettingsCoolPadData.subscibed)
            {
                App.VentilationSettingsCoolPadData.Subscribe().ConfigureAwait(false);
                App.VentilationSettingsCoolPadData.subscibed = true;
            }
            
            InitializeComponent();

            // Hands the shared model to the house selector, then assigns the selector and the
            // disconnect view to HouseSelectorView and DisconnectedView, which this class does not
            // declare.
            HouseSelector.BaseDataModels.Add(App.VentilationSettingsCoolPadData as Model.BaseModel);
            HouseSelectorView = HouseSelector;
            
            DisconnectedView = DisconnectView;

            CoolPadPicker.SelectedIndex = 0;
            // Binds to the entry chosen by the model's SelectedIndex, not by the picker: with
            // SelectedIndex 2 the page shows the third cool pad even though the picker was just
            // set to 0. Data must already hold an entry at that index when the page is built.
            BindingContext = App.VentilationSettingsCoolPadData.Data[App.VentilationSettingsCoolPadData.SelectedIndex];
        }

        private void VentilationSettingsCoolPadData_NumberOfChanged(object sender, EventArgs e)
        {
            // The picker changes and the alert are UI work, so they run on the main thread
            // whatever thread raised the event.
            Device.BeginInvokeOnMainThread(() =>
            {
                // First event with NumOfCoolPads 0: the flag is set, the alert is shown and
                // nothing else runs. Any later event, even one with a count above zero, then fails
                // both checks and does nothing.
                if (App.VentilationSettingsCoolPadData.NumOfCoolPads == 0 && _alreadyCalled == false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                    return;
                }
                
                if (!_alreadyCalled)
                {
                    PopulatePicker();
                    
                    // PopulatePicker may restore the model's SelectedIndex, but this overrides it
                    // to 0 whenever Data has entries; e.g. after the count drops from 3 to 2 the
                    // picker shows Cool Pad 1.
                    if (App.VentilationSettingsCoolPadData.Data.Count > 0)
                    {
                        CoolPadPicker.SelectedIndex = 0;
                    }
                }
            });
        }


        private void WaterPrefillViewCell_Tapped(object sender, EventArgs e)
        {
            // The cast uses as, so the handler relies on the cell carrying a
            // VentilationSettingsCoolPadViewModel as its binding context.
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            // Every numeric handler passes title, current value, property name and three numbers;
            // only the first two numbers vary per setting, here 0 and 60.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.VentilationSettings_CoolPad_Control_WaterPreFillTime, selectedViewModel.WaterPrefill,
                nameof(selectedViewModel.WaterPrefill),0,60,0);

            // The binding context is set before the editor is made visible, so it opens showing
            // this setting and not the one edited before.
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void WetDryPadViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.VentilationSettings_CoolPad_Control_TimeToWetDryPad, selectedViewModel.WetDryPad,
                nameof(selectedViewModel.WetDryPad),0,1200,0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void RepetitionRateViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            // Shows RepetitionRate but names RepetitionRateInt and passes its value, in
            // minutes-and-seconds format. The last argument is true here and false in the flush
            // and allow editors.
            _timePopoverBindingContext = new ClocksPopoverViewModel("Repetition Rate", selectedViewModel.RepetitionRate,
                nameof(selectedViewModel.RepetitionRateInt), UnitConverter.TimeFormat.MinutesSeconds,
                selectedViewModel.RepetitionRateInt, true);
            
            ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
            
            ClocksTimeEditor.IsVisible = true;
        }

        private void CheckRateViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            // The title joins two resource strings with " - "; the numbers for this setting are 1
            // and 10.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.VentilationSettings_CoolPad_Control_CheckTempEvery + " - " + AppResources.VentilationSettings_CoolPad_Control_RepetitionRates, selectedViewModel.CheckRate,
                nameof(selectedViewModel.CheckRate),1,10, 0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void FlushAtForViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            // The At time follows the user's 12 or 24 hour setting, while For below always uses
            // hours and minutes.
            var atClocks = UnitConverter.TimeFormat.Clock24;

            if (UnitConverter.CurrentClockType == ClockType.Hour12)
            {
                atClocks = UnitConverter.TimeFormat.Clock12;
            }
            
            ClocksPopoverViewModel atClocksViewModel = new ClocksPopoverViewModel("At", selectedViewModel.FlushAt,
                nameof(selectedViewModel.FlushAtInt),atClocks , selectedViewModel.FlushAtInt, false);
            
            ClocksPopoverViewModel forClocksViewModel = new ClocksPopoverViewModel(AppResources.VentilationSettings_CoolPad_Control_For, selectedViewModel.FlushFor,
                nameof(selectedViewModel.FlushForInt),UnitConverter.TimeFormat.HoursMinutes , selectedViewModel.FlushForInt, false);

            // Both clock view models go into one double editor, so At and For are edited in a
            // single popover.
            _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Flush", atClocksViewModel, forClocksViewModel);
            
            ClocksDoubleTimeEditor.BindingContext =  _doubleTimePopoverBindingContext;
            ClocksDoubleTimeEditor.IsVisible = true;
        }
        
        

        private void DisableAboveRHViewCell_Tapped(object sender, EventArgs e)
        {
            // Reads RHInstalled from the model's selected entry rather than from the tapped cell;
            // when it is false the tap opens nothing.
            if (App.VentilationSettingsCoolPadData.Data[App.VentilationSettingsCoolPadData.SelectedIndex].RHInstalled)
            {
                var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;
            
                _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                    AppResources.VentilationSettings_CoolPad_General_CoolPadDisableAboveRH, selectedViewModel.DisableAboveRHInt,
                    nameof(selectedViewModel.DisableAboveRHInt),0,100,0);
            
                SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
                SingleNumericEditor.IsVisible = true;
            }
        }

        private void AllowFromToViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;
            
            var fromClocks = UnitConverter.TimeFormat.Clock24;

            if (UnitConverter.CurrentClockType == ClockType.Hour12)
            {
                fromClocks = UnitConverter.TimeFormat.Clock12;
            }

            ClocksPopoverViewModel fromClocksViewModel = new ClocksPopoverViewModel("From", selectedViewModel.AllowFrom,
                nameof(selectedViewModel.AllowFromInt),fromClocks,selectedViewModel.AllowFromInt, false);
            
            // From and To share the same clock format, so both switch together between 12 and 24
            // hour display.
            ClocksPopoverViewModel allowClocksViewModel = new ClocksPopoverViewModel(AppResources.VentilationSettings_CoolPad_General_To, selectedViewModel.AllowTo, 
                nameof(selectedViewModel.AllowToInt), fromClocks,selectedViewModel.AllowToInt,false);

            _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Allow Cool Pad" ,fromClocksViewModel, allowClocksViewModel);
            
            ClocksDoubleTimeEditor.BindingContext = _doubleTimePopoverBindingContext;
            
            ClocksDoubleTimeEditor.IsVisible = true;
        }

        private void NotAllowedBelowViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            // A double-typed editor, unlike the uint ones above, with 32 and 120 as its numbers.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(
                AppResources.VentilationSettings_CoolPad_General_DoNotAllowCoolpadToGoBelowReason, selectedViewModel.NotAllowedBelow,
                nameof(selectedViewModel.NotAllowedBelow),32,120,0);
            
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void WaterIncreaseViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;
            
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.VentilationSettings_CoolPad_General_WaterIncreaseDecreaseTime, selectedViewModel.WaterIncrease,
                nameof(selectedViewModel.WaterIncrease),2,60,0);
            
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void MaxWaterOnAllowedViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.VentilationSettings_CoolPad_General_MaximumWaterOnAllowed, selectedViewModel.MaxWaterOnAllowed,
                nameof(selectedViewModel.MaxWaterOnAllowed),0,300,0);
            
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void ExtraAgressiveAboveViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;
            
            // Above and Below pass the same numbers, 2 and 15, and differ only in title suffix and
            // property.
            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(
                AppResources.VentilationSettings_CoolPad_General_ExtraAgressiveIf + " - " + AppResources.VentilationSettings_CoolPad_General_Above, selectedViewModel.ExtraAgressiveAbove,
                nameof(selectedViewModel.ExtraAgressiveAbove),2,15,0);
            
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        private void ExtraAgressiveBelowViewCell_Tapped(object sender, EventArgs e)
        {
            var selectedViewModel = ((ViewCell) sender).BindingContext as VentilationSettingsCoolPadViewModel;

            _numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<double>(
                AppResources.VentilationSettings_CoolPad_General_ExtraAgressiveIf + " - " + AppResources.VentilationSettings_CoolPad_General_Below, selectedViewModel.ExtraAgressiveBelow,
                nameof(selectedViewModel.ExtraAgressiveBelow),2,15,0);

            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
            
            SingleNumericEditor.IsVisible = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // The handlers are attached on each appearance; nothing in this class detaches them.
            App.VentilationSettingsCoolPadData.NumberOfChanged += VentilationSettingsCoolPadData_NumberOfChanged;
            CoolPadPicker.SelectedIndexChanged += CoolPadPicker_SelectedIndexChanged;
            btnControl.Clicked += btnControlClicked;
            btnGeneral.Clicked += btnGeneralClicked;
            
            DisableAboveRHViewCell.Tapped += DisableAboveRHViewCell_Tapped;
            AllowFromToViewCell.Tapped += AllowFromToViewCell_Tapped;
            NotAllowedBelowViewCell.Tapped += NotAllowedBelowViewCell_Tapped;
            WaterIncreaseViewCell.Tapped += WaterIncreaseViewCell_Tapped;
            MaxWaterOnAllowedViewCell.Tapped += MaxWaterOnAllowedViewCell_Tapped;
            ExtraAgressiveAboveViewCell.Tapped += ExtraAgressiveAboveViewCell_Tapped;
            ExtraAgressiveBelowViewCell.Tapped += ExtraAgressiveBelowViewCell_Tapped;
            WaterPrefillViewCell.Tapped += WaterPrefillViewCell_Tapped;
            WetDryPadViewCell.Tapped += WetDryPadViewCell_Tapped;
            RepetitionRateViewCell.Tapped += RepetitionRateViewCell_Tapped;
            CheckRateViewCell.Tapped += CheckRateViewCell_Tapped;
            FlushAtForViewCell.Tapped += FlushAtForViewCell_Tapped;
            
            // Runs last, so the picker reflects the model's current cool pad count each time the
            // page appears.
            PopulatePicker();
        }
        
        private void PopulatePicker()
        {
            // The picker is rebuilt from scratch. The first item is the literal "Cool Pad 1" and
            // later items use the resource text plus the number; with 3 cool pads the loop adds 2
            // and 3.
            CoolPadPicker.Items.Clear();
            CoolPadPicker.Items.Add("Cool Pad 1");

            if (App.VentilationSettingsCoolPadData.NumOfCoolPads > 1)
            {
                for (int i = 2; i <= App.VentilationSettingsCoolPadData.NumOfCoolPads; i++)
                {
                    CoolPadPicker.Items.Add(AppResources.VentilationSettings_CoolPad_General_CmbCoolPadText + " " + i);
                }

                // Restores the model's selection only when it is in range: SelectedIndex 1 with 3
                // pads selects the second item, while SelectedIndex 3 with 3 pads sets no
                // selection here.
                if (App.VentilationSettingsCoolPadData.SelectedIndex < App.VentilationSettingsCoolPadData.NumOfCoolPads)
                {
                    CoolPadPicker.SelectedIndex = App.VentilationSettingsCoolPadData.SelectedIndex;
                }
            }
            else
            {
                // With one cool pad or none, the single "Cool Pad 1" item is selected, since the
                // count is only tested for being above 1.
                CoolPadPicker.SelectedIndex = 0;
            }
        }
        
        private async void AlertMessage()
        {
            // Names the current house from GatewayModel so the user knows which house has no cool
            // pad outputs.
            string message = "There are no cool pad outputs installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            // Both calls are awaited, so the page is popped only after the user has dismissed the
            // alert.
            await Navigation.PopAsync();
        }
    }
}
