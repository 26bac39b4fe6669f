/*
 * Popover editor that takes hours, minutes and optional seconds as text, checks each field as it
 * is typed, and writes the time back to the bound ClocksPopoverViewModel. The text-changed
 * handlers only set validity flags (HoursValid, HoursMax, MinutesValid, SecondsValid and the Zero
 * flags) on the view model. The OK and send-to-all handlers then convert the text, turn a 12-hour
 * entry into 24-hour hours, call CalculateSysTime, store SysTime in Data and send it. The two
 * differ only in the flag they pass to SendData. Every button hides the view when done, and
 * rebinding clears the three entries.
 */
namespace API.Mobile.CT3.App_Screens.Controls
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class ClocksTimeEditorView : ContentView
    {
        public ClocksTimeEditorView()
        {
            this.InitializeComponent();

            // Items are added in this order so index 0 means AM and index 1 means PM, which the
            // hour conversion in the click handlers relies on.
            this.AmpmPicker.Items.Add("AM");
            this.AmpmPicker.Items.Add("PM");

            this.BackgroundColor = Color.Transparent;

            // On iOS and UWP the entries start with black text; on UWP the focus handlers later
            // switch between black and white.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                this.HoursEntry.TextColor = Color.Black;
                this.MinutesEntry.TextColor = Color.Black;
                this.SecondsEntry.TextColor = Color.Black;
                this.AmpmPicker.TextColor = Color.Black;
            }
        }

        protected override void OnBindingContextChanged()
        {
            // A context that is not a ClocksPopoverViewModel, including null, returns before
            // base.OnBindingContextChanged runs.
            var viewModel = this.BindingContext as ClocksPopoverViewModel;

            if (viewModel == null)
            {
                return;
            }

            // Clearing the entries means an untouched field is skipped by the click handlers, so
            // the view model keeps its current value for it.
            this.HoursEntry.Text = "";
            this.MinutesEntry.Text = "";
            this.SecondsEntry.Text = "";

            // Check server version for send to all support (3.2.3.316)
            var version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;

            if (viewModel.DisableSendToAll || 
                App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2 || 
                version == null || 
                version.Major < 3 || 
                version.Revision <= 316)
            {
                this.SendToAllButton.IsVisible = false;
            }
            else
            {
                this.SendToAllButton.IsVisible = true;
            }

            base.OnBindingContextChanged();
        }

        private void OkButton_Clicked(object sender, System.EventArgs e)
        {
            var dataItem = (ClocksPopoverViewModel)this.BindingContext;

            if (dataItem == null)
            {
                return;
            }

            // Hours change only when text was entered. In 12-hour mode 12 AM becomes 0 and 1–11 PM
            // gain 12, so 3 PM gives 15. 12 PM, all other AM hours and every 24-hour entry pass
            // through unchanged.
            if (!string.IsNullOrEmpty(this.HoursEntry.Text))
            {
                if (dataItem.AmpmPickerVisible && dataItem.AmpmPickerIndex == 0 && System.Convert.ToInt32(this.HoursEntry.Text) == 12)
                {
                    dataItem.Hours = 0;
                }
                else if (dataItem.AmpmPickerVisible && dataItem.AmpmPickerIndex == 1 && System.Convert.ToInt32(this.HoursEntry.Text) < 12)
                {
                    dataItem.Hours = System.Convert.ToInt32(this.HoursEntry.Text) + 12;
                }
                else
                {
                    dataItem.Hours = System.Convert.ToInt32(this.HoursEntry.Text);
                }
            }

            if (!string.IsNullOrEmpty(this.MinutesEntry.Text))
            {
                dataItem.Minutes = System.Convert.ToInt32(this.MinutesEntry.Text);
            }

            // Seconds are read only while the seconds field is shown; otherwise the view model's
            // Seconds is left as it was.
            if (dataItem.SecondsVisible && !string.IsNullOrEmpty(this.SecondsEntry.Text))
            {
                dataItem.Seconds = System.Convert.ToInt32(this.SecondsEntry.Text);
            }

            // CalculateSysTime must run after Hours, Minutes and Seconds are set so SysTime holds
            // the new values before it is stored and sent; OK passes false to SendData, where
            // send-to-all passes true.
            dataItem.CalculateSysTime();
            dataItem.Data.SetValue(dataItem.SysTime);
            dataItem.Data.SendData(false);

            this.IsVisible = false;
        }

        private void SendToAllButton_Clicked(object sender, System.EventArgs e)
        {
            var dataItem = (ClocksPopoverViewModel)this.BindingContext;

            if (dataItem == null)
            {
                return;
            }

            // Same conversion as OkButton_Clicked; the two handlers differ only in passing true to
            // SendData below.
            if (!string.IsNullOrEmpty(this.HoursEntry.Text))
            {
                if (dataItem.AmpmPickerVisible && dataItem.AmpmPickerIndex == 0 && System.Convert.ToInt32(this.HoursEntry.Text) == 12)
                {
                    dataItem.Hours = 0;
                }
                else if (dataItem.AmpmPickerVisible && dataItem.AmpmPickerIndex == 1 && System.Convert.ToInt32(this.HoursEntry.Text) < 12)
                {
                    dataItem.Hours = System.Convert.ToInt32(this.HoursEntry.Text) + 12;
                }
                else
                {
                    dataItem.Hours = System.Convert.ToInt32(this.HoursEntry.Text);
                }
            }

            if (!string.IsNullOrEmpty(this.MinutesEntry.Text))
            {
                dataItem.Minutes = System.Convert.ToInt32(this.MinutesEntry.Text);
            }

            if (dataItem.SecondsVisible && !string.IsNullOrEmpty(this.SecondsEntry.Text))
            {
                dataItem.Seconds = System.Convert.ToInt32(this.SecondsEntry.Text);
            }

            dataItem.CalculateSysTime();
            dataItem.Data.SetValue(dataItem.SysTime);
            dataItem.Data.SendData(true);

            this.IsVisible = false;
        }

        private void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            this.IsVisible = false;
        }

        private void SecondsEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var viewModel = (ClocksPopoverViewModel)this.BindingContext;

            if (viewModel == null)
            {
                return;
            }

            // An empty field counts as valid because the click handlers then keep the existing
            // Seconds, and SecondsZero is taken from that existing value.
            if (string.IsNullOrEmpty(this.SecondsEntry.Text))
            {
                viewModel.SecondsValid = true;
                viewModel.SecondsZero = viewModel.Seconds == 0;
                return;
            }

            // is numeric ?
            viewModel.SecondsValid = System.Text.RegularExpressions.Regex.Match(this.SecondsEntry.Text, @"^([0-9]{1,2})$").Captures.Count > 0;

            // The regex accepts only one or two digits, so signs, spaces and three-digit text fail
            // before ToInt32 is reached; the 0–59 range is checked next, so 75 passes the regex
            // but is invalid.
            if (viewModel.SecondsValid == false)
            {
                return;
            }

            int val = System.Convert.ToInt32(this.SecondsEntry.Text);
            viewModel.SecondsValid = val >= 0 && val <= 59;
            viewModel.SecondsZero = val == 0;
        }

        private void MinutesEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var viewModel = (ClocksPopoverViewModel)this.BindingContext;

            if (viewModel == null)
            {
                return;
            }

            // Same rules as seconds: empty is valid and keeps the current Minutes, otherwise one
            // or two digits in 0–59.
            if (string.IsNullOrEmpty(this.MinutesEntry.Text))
            {
                viewModel.MinutesValid = true;
                viewModel.MinutesZero = viewModel.Minutes == 0;
                return;
            }

            // is numeric ?
            viewModel.MinutesValid = System.Text.RegularExpressions.Regex.Match(this.MinutesEntry.Text, @"^([0-9]{1,2})$").Captures.Count > 0;

            if (viewModel.MinutesValid == false)
            {
                return;
            }

            int val = System.Convert.ToInt32(this.MinutesEntry.Text);
            viewModel.MinutesValid = val >= 0 && val <= 59;
            viewModel.MinutesZero = val == 0;
        }

        private void HoursEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var viewModel = (ClocksPopoverViewModel)this.BindingContext;

            if (viewModel == null)
            {
                return;
            }

            // Empty text is valid, and HoursMax mirrors whether the view model's current Hours is
            // 24.
            if (string.IsNullOrEmpty(this.HoursEntry.Text))
            {
                viewModel.HoursMax = viewModel.Hours == 24;
                viewModel.HoursValid = true;
                return;
            }

            // is numeric ?
            viewModel.HoursValid = System.Text.RegularExpressions.Regex.Match(this.HoursEntry.Text, @"^([0-9]{1,2})$").Captures.Count > 0;

            if (viewModel.HoursValid == false)
            {
                return;
            }

            // In 12-hour mode only 1–12 are valid, so 0 fails; in 24-hour mode 0–23 are valid, and
            // 24 is also accepted but flagged with HoursMax.
            if (viewModel.AmpmPickerVisible)
            {
                int val = System.Convert.ToInt32(this.HoursEntry.Text);
                viewModel.HoursValid = val > 0 && val <= 12;
                viewModel.HoursMax = false;
            }
            else
            {
                int val = System.Convert.ToInt32(this.HoursEntry.Text);

                if (val == 24)
                {
                    viewModel.HoursMax = true;
                    viewModel.HoursValid = true;
                }
                else
                {
                    viewModel.HoursValid = val >= 0 && val <= 23;
                    viewModel.HoursMax = false;
                }
            }
        }

        /// <summary>
        /// Only on UWP: a focused entry gets black text, and Entry_OnUnfocused turns it white
        /// again.
        /// </summary>
        private void Entry_OnFocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                return;
            }

            var item = (Entry)sender;
            if (item != null)
            {
                item.TextColor = Color.Black;
            }
        }

        private void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                return;
            }

            var item = (Entry)sender;
            if (item != null)
            {
                item.TextColor = Color.White;
            }
        }
    }
}
