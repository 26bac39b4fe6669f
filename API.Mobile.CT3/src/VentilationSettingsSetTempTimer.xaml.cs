/*
 * Code-behind for a settings page that shows MinVent, Timers and CalcVentilation panels in a
 * three-item carousel and lets the user edit numeric values for them. The constructor binds the
 * page to a shared view model held on App and builds the carousel items. OnAppearing wires each
 * Entry's Unfocused event and a progress-changed event, and OnDisappearing removes them again, so
 * the two must stay paired. When an Entry loses focus, its text is parsed and the user may be
 * asked whether to send to the current house or to all houses. The value is then set on the
 * matching field of App.VentilationSettingsSetTempTimerData and sent. Progress updates read a
 * status and three counters from that same data object and write a fraction to the view model for
 * the progress bar.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    public partial class VentilationSettingsSetTempTimer : BasePage
    {
        /// <summary>
        /// Index of the carousel item now shown. It starts at 0, the MinVent item, and OnAppearing
        /// reads it to restore panel visibility when the page is shown again.
        /// </summary>
        private int _currentPosition;

        #region TheIndicatorStatus
        /// <summary>
        /// Mirrors the numeric MvtStatus codes 1 to 4 so UpdateProgressBar can switch on them; a
        /// code outside this range falls to the default branch.
        /// </summary>
        private enum Status
        {
            NotAvailable = 1,
            Stopped = 2,
            On = 3,
            Off = 4
        }
        #endregion TheIndicatorStatus
        
        /// <summary>
        /// Built once by FillCarouselViewList in the constructor. Its order fixes the carousel
        /// positions, so positions 0, 1 and 2 map to the MinVent, Timers and CalcVentilation items.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<SetTempTimerCarouselViewItem> CarouselItems { get; set; }

        public VentilationSettingsSetTempTimer()
        {
            // Must run first so that the XAML-named controls used in the rest of the constructor
            // exist.
            InitializeComponent();

            // Hands the XAML house selector and disconnect controls to the base page properties,
            // which the next lines and the base page then use.
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // Registers the shared page data with the house selector's model list, then sets the
            // heading on its view model.
            HouseSelectorView.BaseDataModels.Add(App.VentilationSettingsSetTempTimerData);
            App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel.HeadingText = Resx.AppResources.VentilationSettings_SetTemperatureAndTimer_Title;

            // Bindings in the XAML resolve against this shared view model. The heading set above
            // and the MinVentProgress value written by UpdateProgressBar reach the page through
            // it.
            BindingContext = App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel;

            // Must run before ItemsSource is assigned, or the carousel would receive a null
            // collection; OnAppearing and the position handler also index CarouselItems.
            FillCarouselViewList();

            SetTempTimerCarouselView.ItemsSource = CarouselItems;
        }

        /// <summary>
        /// Handler for MinVentProgressChanged, attached in OnAppearing and detached in
        /// OnDisappearing. It reads the status and three unsigned counters from the shared data
        /// object and turns them into a progress fraction on the view model.
        /// </summary>
        private void UpdateProgressBar(object sender, EventArgs e)
        {
            var status = (Status)App.VentilationSettingsSetTempTimerData.MvtStatus;
            uint mvtCurrentOn = App.VentilationSettingsSetTempTimerData.MvtCurrentOn;
            uint mvtCurrentOff = App.VentilationSettingsSetTempTimerData.MvtCurrentOff;
            uint mvtProgress = App.VentilationSettingsSetTempTimerData.MvtProgress;

            switch (status)
            {
                // Stopped resets the bar to empty.
                case Status.Stopped:
                    App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel.MinVentProgress = 0.00;
                    break;
                case Status.On:
                    // In the On state, progress is counted past the current Off length and divided
                    // by the On length. For example, progress 90, off 60 and on 60 give (90 - 60)
                    // / 60 = 0.5. Casting the divisor to double makes this a floating-point
                    // division rather than an integer one.
                    App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel.MinVentProgress = (mvtProgress - mvtCurrentOff) / (double)mvtCurrentOn;
                    break;
                case Status.Off:
                    // In the Off state, progress is taken directly against the Off length. For
                    // example, progress 30 with off 60 gives 30 / 60 = 0.5.
                    App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel.MinVentProgress = (mvtProgress / (double)mvtCurrentOff);
                    break;
                // NotAvailable and any unknown code also show an empty bar.
                case Status.NotAvailable:
                default:
                    App.VentilationSettingsSetTempTimerData.VentilationSettingsSetTempTimerViewModel.MinVentProgress = 0.00;
                    break;
            }
        }


        #region EntryValidatedEvents
        /// <summary>
        /// Runs when the StirOn entry loses focus. Empty text returns at once and leaves the entry
        /// as it is. Otherwise the text must parse as an unsigned 32-bit integer. Negative numbers,
        /// decimals and values over uint.MaxValue fail the parse, so nothing is sent, but the entry
        /// is still cleared on non-UWP platforms.
        /// </summary>
        private async void StirTimerSettingsOnEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(StirTimerSettingsOnEntry.Text))
                return;
            if (UInt32.TryParse(StirTimerSettingsOnEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        // DisplayActionSheet returns the text of the tapped button. Choosing
                        // Cancel returns "Cancel", which matches neither case below, so the value
                        // is not sent.
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    // Any exception while reading the version or showing the sheet falls back to
                    // the current house, so the value is still sent rather than dropped.
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // SetValue is called before SendData in both branches; only the All Houses
                        // branch passes true to SendData.
                        App.VentilationSettingsSetTempTimerData.StirOn.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.StirOn.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.StirOn.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.StirOn.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                StirTimerSettingsOnEntry.Text = "";
        }
        /// <summary>
        /// Same flow as the StirOn handler, but it writes Timer2Off. The text is parsed as a uint,
        /// the target may be asked for depending on the gateway version, the value is set and sent,
        /// and the entry is cleared except on UWP.
        /// </summary>
        private async void Timer2SettingsOffEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(Timer2SettingsOffEntry.Text))
                return;
            // For example, "45" parses to 45 and is sent, while "45s" fails the parse and the
            // entry is only cleared.
            if (UInt32.TryParse(Timer2SettingsOffEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        // Shown only when the version check passes. Otherwise the change goes
                        // straight to the current house without asking.
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // The Current House branch calls SendData with no argument.
                        App.VentilationSettingsSetTempTimerData.Timer2Off.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer2Off.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.Timer2Off.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer2Off.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                Timer2SettingsOffEntry.Text = "";
        }
        /// <summary>
        /// Same flow for Timer2On; an unparsable value is never written to the data object.
        /// </summary>
        private async void Timer2SettingsOnEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(Timer2SettingsOnEntry.Text))
                return;
            if (UInt32.TryParse(Timer2SettingsOnEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        // A dismissed or cancelled sheet leaves Timer2On unchanged.
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        App.VentilationSettingsSetTempTimerData.Timer2On.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer2On.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.Timer2On.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer2On.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                Timer2SettingsOnEntry.Text = "";
        }
        /// <summary>
        /// Same flow for Timer1Off. The version fallback and the catch both lead to the current
        /// house.
        /// </summary>
        private async void Timer1SettingsOffEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(Timer1SettingsOffEntry.Text))
                return;
            if (UInt32.TryParse(Timer1SettingsOffEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // The value is stored on Timer1Off and then sent, with the call awaited
                        // before the entry is reset.
                        App.VentilationSettingsSetTempTimerData.Timer1Off.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer1Off.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.Timer1Off.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer1Off.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                Timer1SettingsOffEntry.Text = "";
        }
        /// <summary>
        /// Same flow for Timer1On. Empty text exits before any parse or prompt.
        /// </summary>
        private async void Timer1SettingsOnEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(Timer1SettingsOnEntry.Text))
                return;
            if (UInt32.TryParse(Timer1SettingsOnEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // Current House sends only through the parameterless SendData.
                        App.VentilationSettingsSetTempTimerData.Timer1On.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer1On.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.Timer1On.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Timer1On.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                Timer1SettingsOnEntry.Text = "";
        }
        /// <summary>
        /// Same flow for MvtMax. It uses the same uint parse, so zero is accepted and sent while a
        /// minus sign is rejected.
        /// </summary>
        private async void MinVentTimerSettingsMaxEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(MinVentTimerSettingsMaxEntry.Text))
                return;
            if (UInt32.TryParse(MinVentTimerSettingsMaxEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // MvtMax is updated on the shared data object, the one UpdateProgressBar
                        // and the bindings read from.
                        App.VentilationSettingsSetTempTimerData.MvtMax.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtMax.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.MvtMax.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtMax.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                MinVentTimerSettingsMaxEntry.Text = "";
        }
        /// <summary>
        /// Same flow for MvtOff, one of the counters whose current value UpdateProgressBar uses as
        /// the Off-phase divisor.
        /// </summary>
        private async void MinVentTimerSettingsOffEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(MinVentTimerSettingsOffEntry.Text))
                return;
            if (UInt32.TryParse(MinVentTimerSettingsOffEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // The value is set on MvtOff before it is sent.
                        App.VentilationSettingsSetTempTimerData.MvtOff.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtOff.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.MvtOff.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtOff.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                MinVentTimerSettingsOffEntry.Text = "";
        }
        /// <summary>
        /// Same flow for MvtOn.
        /// </summary>
        private async void MinVentTimerSettingsOnEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(MinVentTimerSettingsOnEntry.Text))
                return;
            if (UInt32.TryParse(MinVentTimerSettingsOnEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // The new MvtOn value is set and sent; SendData is awaited before the
                        // entry text is cleared.
                        App.VentilationSettingsSetTempTimerData.MvtOn.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtOn.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.MvtOn.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.MvtOn.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                MinVentTimerSettingsOnEntry.Text = "";
        }
        /// <summary>
        /// Same flow, but it parses with Int32.TryParse. A negative day such as "-3" is therefore
        /// accepted and sent, while values beyond the int range fail.
        /// </summary>
        private async void DayEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(DayEntry.Text))
                return;
            if (Int32.TryParse(DayEntry.Text, out var result))
            {
                string action;

                try
                {
                    System.Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    //Show All Houses option if version is at least 3.317.
                    if (ver.Major >= 3 && ver.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // Day receives a signed int, unlike the uint values used by the timer
                        // handlers.
                        App.VentilationSettingsSetTempTimerData.Day.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Day.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.Day.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.Day.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                DayEntry.Text = "";
        }
        /// <summary>
        /// Parses a double, so a value such as "21.5" is accepted. Double.TryParse without a format
        /// provider uses the current culture, so the decimal separator follows the device locale.
        /// </summary>
        private async void SetTemperatureEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // No value - we're done
            if (String.IsNullOrEmpty(SetTemperatureEntry.Text))
                return;
            if (Double.TryParse(SetTemperatureEntry.Text, out var result))
            {

                // Unlike the other handlers, this one always shows the target prompt, with no
                // gateway version check and no fallback to the current house.
                var action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses" );
                
                switch (action)
                {
                    case "Current House":
                        // SetTemperature takes the parsed double and is then sent to the chosen
                        // target.
                        App.VentilationSettingsSetTempTimerData.SetTemperature.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.SetTemperature.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsSetTempTimerData.SetTemperature.SetValue(result);
                        await App.VentilationSettingsSetTempTimerData.SetTemperature.SendData(true);
                        break;
                    default:
                        break;
                }
            }
            // Reset control
            if (Device.RuntimePlatform != Device.UWP)
                SetTemperatureEntry.Text = "";
        }
        #endregion EntryValidatedEvents

        /// <summary>
        /// Each of the three items sets exactly one panel flag and marks one tab image as active,
        /// matching its position. The Id runs from 1 to 3, while carousel positions run from 0 to
        /// 2.
        /// </summary>
        private void FillCarouselViewList()
        {
            CarouselItems = new System.Collections.ObjectModel.ObservableCollection<SetTempTimerCarouselViewItem>
            {
                new SetTempTimerCarouselViewItem
                {
                    Id = 1,
                    MinVentVisible = true,
                    TimersVisible = false,
                    CalcVentilationVisible = false,
                    TabImage1 = "activeicon.png",
                    TabImage2 = "inactiveicon.png",
                    TabImage3 = "inactiveicon.png",
                    TabTitleResourceText = Resx.AppResources.VentilationSettings_SetTemperatureAndTimer_MinVent_TabName
                },
                new SetTempTimerCarouselViewItem
                {
                    Id = 2,
                    MinVentVisible = false,
                    TimersVisible = true,
                    CalcVentilationVisible = false,
                    TabImage1 = "inactiveicon.png",
                    TabImage2 = "activeicon.png",
                    TabImage3 = "inactiveicon.png",
                    TabTitleResourceText = Resx.AppResources.VentilationSettings_SetTemperatureAndTimer_Timers_TabName
                },
                new SetTempTimerCarouselViewItem
                {
                    Id = 3,
                    MinVentVisible = false,
                    TimersVisible = false,
                    CalcVentilationVisible = true,
                    TabImage1 = "inactiveicon.png",
                    TabImage2 = "inactiveicon.png",
                    TabImage3 = "activeicon.png",
                    TabTitleResourceText = Resx.AppResources.VentilationSettings_SetTemperatureAndTimer_CalcVentilation_TabName
                }
            };
        }

        /// <summary>
        /// Subscriptions are added here and removed in OnDisappearing. Because += adds a delegate
        /// each time, dropping the removal would make each handler run several times after the page
        /// is shown again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            #region SubscribeEntryEvents
            SetTemperatureEntry.Unfocused += SetTemperatureEntry_Unfocused;
            DayEntry.Unfocused += DayEntry_Unfocused;
            MinVentTimerSettingsOnEntry.Unfocused  += MinVentTimerSettingsOnEntry_Unfocused;
            MinVentTimerSettingsOffEntry.Unfocused+= MinVentTimerSettingsOffEntry_Unfocused;
            MinVentTimerSettingsMaxEntry.Unfocused+= MinVentTimerSettingsMaxEntry_Unfocused;
            Timer1SettingsOnEntry.Unfocused+= Timer1SettingsOnEntry_Unfocused;
            Timer1SettingsOffEntry.Unfocused+= Timer1SettingsOffEntry_Unfocused;
            Timer2SettingsOnEntry.Unfocused+= Timer2SettingsOnEntry_Unfocused;
            Timer2SettingsOffEntry.Unfocused+= Timer2SettingsOffEntry_Unfocused;
            StirTimerSettingsOnEntry.Unfocused+= StirTimerSettingsOnEntry_Unfocused;
            #endregion SubscribeEntryEvents
            // Progress updates reach UpdateProgressBar through this event.
            App.VentilationSettingsSetTempTimerData.MinVentProgressChanged += UpdateProgressBar;
            // The task from Subscribe is not awaited, so OnAppearing goes on before subscribing
            // finishes.
            App.VentilationSettingsSetTempTimerData.Subscribe().ConfigureAwait(false);
            // Restores the MinVent and Timers panels for the remembered carousel position when the
            // page returns.
            MinVentView.IsVisible = CarouselItems[_currentPosition].MinVentVisible;
            TimersView.IsVisible = CarouselItems[_currentPosition].TimersVisible;
        }

        /// <summary>
        /// Undoes each subscription made in OnAppearing, in the same order, so nothing on this page
        /// reacts while it is hidden.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            #region UnsubscribeEntryEvents
            SetTemperatureEntry.Unfocused -= SetTemperatureEntry_Unfocused;
            DayEntry.Unfocused -= DayEntry_Unfocused;
            MinVentTimerSettingsOnEntry.Unfocused  -= MinVentTimerSettingsOnEntry_Unfocused;
            MinVentTimerSettingsOffEntry.Unfocused-= MinVentTimerSettingsOffEntry_Unfocused;
            MinVentTimerSettingsMaxEntry.Unfocused-= MinVentTimerSettingsMaxEntry_Unfocused;
            Timer1SettingsOnEntry.Unfocused-= Timer1SettingsOnEntry_Unfocused;
            Timer1SettingsOffEntry.Unfocused-= Timer1SettingsOffEntry_Unfocused;
            Timer2SettingsOnEntry.Unfocused-= Timer2SettingsOnEntry_Unfocused;
            Timer2SettingsOffEntry.Unfocused-= Timer2SettingsOffEntry_Unfocused;
            StirTimerSettingsOnEntry.Unfocused-= StirTimerSettingsOnEntry_Unfocused;
            #endregion UnsubscribeEntryEvents
            App.VentilationSettingsSetTempTimerData.MinVentProgressChanged -= UpdateProgressBar;
            // As with Subscribe, the Unsubscribe task runs without being awaited.
            App.VentilationSettingsSetTempTimerData.Unsubscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Runs when the carousel position changes. A notification for the position already stored
        /// returns early, so the panels change only on a real move.
        /// </summary>
        private void SetTempTimerCarouselView_OnItemChanged(object sender, PositionChangedEventArgs e)
        {
            if (SetTempTimerCarouselView.Position == _currentPosition)
                return;

            // The stored position is the index used by both this handler and OnAppearing.
            _currentPosition = SetTempTimerCarouselView.Position;

            // For example, swiping from position 0 to 1 shows only TimersView, since item 1 sets
            // just TimersVisible.
            MinVentView.IsVisible = CarouselItems[_currentPosition].MinVentVisible;
            TimersView.IsVisible = CarouselItems[_currentPosition].TimersVisible;
            CalcVentilationView.IsVisible = CarouselItems[_currentPosition].CalcVentilationVisible;
        }
    }
}
