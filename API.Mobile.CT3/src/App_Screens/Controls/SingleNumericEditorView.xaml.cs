/*
 * Edits a single number for an ISingleNumericEditPopoverViewModel. Each text change parses the
 * entry as a double and accepts it only within MinValue to MaxValue inclusive, updating the status
 * icon and the OK button; the negative button flips the sign of a parsable value. OK and
 * Send-to-all both pass the raw entry text to SetValue, with false and true respectively, and hide
 * the view, while Cancel just hides it. On UWP the entry text turns black while focused and white
 * when focus leaves.
 */
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class SingleNumericEditorView
    {
        #region Fields

        // edit status
        private bool _valueIsValid;

        // alias of the datacontext/binding context
        private ISingleNumericEditPopoverViewModel bindingContext;

        #endregion

        // setup the num pad edit dialog
        public SingleNumericEditorView()
        {
            this.InitializeComponent();

            this.BackgroundColor = Color.Transparent;

            // iOS and UWP start with black entry text; on UWP the focus handlers below then switch
            // it between black and white.
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                this.ValueEntry.TextColor = Color.Black;
            }

            this.ValueValid.Source = "success.png";
        }

        protected override void OnBindingContextChanged()
        {
            // A null or non-matching context returns before the reset and the base call, leaving
            // the entry text untouched but bindingContext now null.
            this.bindingContext = base.BindingContext as ISingleNumericEditPopoverViewModel;
            if (this.bindingContext == null)
            {
                // the context was probably set to null
                return;
            }

            // reset entry values
            this._valueIsValid = false;
            // Clearing the text means any TextChanged handling sees an empty string, which fails
            // to parse, so the value starts out invalid.
            this.ValueEntry.Text = "";

            base.OnBindingContextChanged();

            this.NegativeButton.IsVisible = this.bindingContext.AllowNegatives;

            var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
            // Revision is tested on its own regardless of Major: Major 3 with Revision 317 shows
            // the Send-to-all button, while Major 4 with Revision 300 hides it; a null version
            // hides it too.
            if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
            {
                this.SendToAllButton.IsVisible = true;
            }
            else
            {
                this.SendToAllButton.IsVisible = false;
            }
        }

        private void TempOnEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // double.TryParse uses the current culture; with MinValue 0 and MaxValue 100, "100" is
            // valid but "100.5" and "abc" are not, since both bounds are inclusive.
            this._valueIsValid = double.TryParse(e.NewTextValue, out double result);
            if (this._valueIsValid)
            {
                var max = System.Convert.ToDouble(this.bindingContext.MaxValue);
                var min = System.Convert.ToDouble(this.bindingContext.MinValue);
                if (result > max || result < min)
                {
                    this._valueIsValid = false;
                }
            }

            this.ValueValid.Source = this._valueIsValid ? "success.png" : "error.png";
            this.OkButton.IsEnabled = this._valueIsValid;
        }

        private void NegativeButton_Clicked(object sender, System.EventArgs e)
        {
            // Only a parsable value changes: "12.5" becomes "-12.5" and "-3" becomes "3";
            // unparsable text stays as it is and only the flag turns false.
            this._valueIsValid = double.TryParse(this.ValueEntry.Text, out double result);
            if (this._valueIsValid)
            {
                result *= -1;
                this.ValueEntry.Text = result.ToString();
            }
        }

        private void OkButton_Clicked(object sender, System.EventArgs e)
        {
            // The text is sent as typed, not as the parsed double; the false flag here versus true
            // in SendToAllButton_Clicked is the only difference between the two buttons.
            this.bindingContext.SetValue(this.ValueEntry.Text, false);
            this.IsVisible = false;
        }

        private void SendToAllButton_Clicked(object sender, System.EventArgs e)
        {
            this.bindingContext.SetValue(this.ValueEntry.Text, true);
            this.IsVisible = false;
        }

        private void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            this.IsVisible = false;
        }

        private void Entry_OnFocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                return;
            }

            var entry = (Entry)sender;
            if (entry != null)
            {
                entry.TextColor = Color.Black;
            }
        }

        private void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                return;
            }

            var entry = (Entry)sender;
            if (entry != null)
            {
                entry.TextColor = Color.White;
            }
        }
    }
}
