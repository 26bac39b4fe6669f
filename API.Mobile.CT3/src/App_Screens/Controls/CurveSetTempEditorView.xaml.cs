/*
 * Popover editor for one curve set-temperature point, a day and a temperature typed as text,
 * written to the BPDay and BPTemp values of the bound CurvesSetTemperatureEntry. The text-changed
 * handlers keep DayValid and TemperatureValid current, show a success or error image and color the
 * text. They enable the OK and send-to-all buttons only when both fields are valid. The click
 * handlers then parse the text, set and send the day first and the temperature second, awaiting
 * each, and hide the view; they differ only in the flag passed to SendData.
 */
using API.Mobile.CT3.Model.Curves;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class CurveSetTempEditorView : ContentView
    {
        public CurveSetTempEditorView()
        {
            this.InitializeComponent();

            this.BackgroundColor = Color.Transparent;

            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                this.DayEntry.TextColor = Color.Black;
                this.TemperatureEntry.TextColor = Color.Black;
            }
        }

        private void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            this.IsVisible = false;
        }

        protected override void OnBindingContextChanged()
        {
            // Rebinding to anything other than a CurvesSetTemperatureEntry returns early and skips
            // base.OnBindingContextChanged; unlike the clocks editor, there is no DisableSendToAll
            // check and the entries are not cleared.
            if (this.BindingContext as CurvesSetTemperatureEntry == null)
            {
                return;
            }

            // Check server version for send to all support (3.2.3.316)
            var version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;

            if (App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2)
            {
                this.SendToAllButton.IsVisible = false;
            }
            else if (version == null || version.Major < 3 || version.Revision <= 316)
            {
                this.SendToAllButton.IsVisible = false;
            }
            else
            {
                this.SendToAllButton.IsVisible = true;
            }

            base.OnBindingContextChanged();
        }

        private async void OkButton_Clicked(object sender, System.EventArgs e)
        {
            // Both flags start false, so nothing is sent until each entry has raised TextChanged
            // with parseable text; the view closes either way.
            if (this.DayValid && this.TemperatureValid)
            {
                double val;

                // DayValid already required integer text, so the cast to int keeps the value, e.g.
                // "14" gives 14.
                if (double.TryParse(this.DayEntry.Text, out val))
                {
                    this.DataItem.BPDay.SetValue((int)val);
                    await this.DataItem.BPDay.SendData(false);
                }

                // The temperature is sent as parsed, fraction included, and only after the day's
                // send has completed.
                if (double.TryParse(this.TemperatureEntry.Text, out val))
                {
                    this.DataItem.BPTemp.SetValue(val);
                    await this.DataItem.BPTemp.SendData(false);
                }
            }

            this.IsVisible = false;
        }

        private async void SendToAllButton_Clicked(object sender, System.EventArgs e)
        {
            // Same steps as OkButton_Clicked, but true is passed to SendData.
            if (this.DayValid && this.TemperatureValid)
            {
                double val;

                if (double.TryParse(this.DayEntry.Text, out val))
                {
                    this.DataItem.BPDay.SetValue((int)val);
                    await this.DataItem.BPDay.SendData(true);
                }

                if (double.TryParse(this.TemperatureEntry.Text, out val))
                {
                    this.DataItem.BPTemp.SetValue(val);
                    await this.DataItem.BPTemp.SendData(true);
                }
            }

            this.IsVisible = false;
        }

        private void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            int val;

            // Any text int.TryParse accepts counts, including 0 or negative numbers; empty text or
            // a decimal such as "3.5" is invalid.
            this.DayValid = int.TryParse(e.NewTextValue, out val);
            this.ImageDayValid.Source = this.DayValid ? "success.png" : "error.png";

            // Valid text is black on iOS and UWP and white elsewhere; invalid text is red.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                this.DayEntry.TextColor = this.DayValid ? Color.Black : Color.Red;
            }
            else
            {
                this.DayEntry.TextColor = this.DayValid ? Color.White : Color.Red;
            }

            // Both buttons are re-evaluated on every change, so correcting either field later
            // re-enables them.
            this.OkButton.IsEnabled = this.DayValid && this.TemperatureValid;
            this.SendToAllButton.IsEnabled = this.DayValid && this.TemperatureValid;
        }

        private void TemperatureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            double val;

            // Any text double.TryParse accepts in the current culture counts, with no range check.
            this.TemperatureValid = double.TryParse(e.NewTextValue, out val);
            this.ImageTemperatureValid.Source = this.TemperatureValid ? "success.png" : "error.png";

            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                this.TemperatureEntry.TextColor = this.TemperatureValid ? Color.Black : Color.Red;
            }
            else
            {
                this.TemperatureEntry.TextColor = this.TemperatureValid ? Color.White : Color.Red;
            }

            this.OkButton.IsEnabled = this.DayValid && this.TemperatureValid;
            this.SendToAllButton.IsEnabled = this.DayValid && this.TemperatureValid;
        }

        /// <summary>
        /// Casts BindingContext directly, so it only holds a usable entry while a
        /// CurvesSetTemperatureEntry is bound.
        /// </summary>
        public Model.Curves.CurvesSetTemperatureEntry DataItem
        {
            get { return (Model.Curves.CurvesSetTemperatureEntry)this.BindingContext; }
        }

        public bool DayValid { get; set; }

        public bool TemperatureValid { get; set; }

        /// <summary>
        /// Runs only on UWP, where the entry text is set black on both focus and unfocus.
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
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
                {
                    item.TextColor = Color.Black;
                }
                else
                {
                    item.TextColor = Color.White;
                }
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
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
                {
                    item.TextColor = Color.Black;
                }
                else
                {
                    item.TextColor = Color.White;
                }
            }
        }
    }
}
