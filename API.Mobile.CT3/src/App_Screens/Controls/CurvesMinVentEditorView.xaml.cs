/*
 * Edits the three values of one minimum-ventilation timer entry: a day as a signed integer, and
 * the on and off times as unsigned integers no greater than 2000. Each text box re-checks its own
 * value on every change and keeps one validity flag. All three flags must hold before the OK and
 * send-to-all buttons are enabled. Either button parses the text again, writes each value into the
 * bound entry and calls SendData, with false for OK and true for send-to-all. Every button hides
 * the view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model.Curves;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class CurvesMinVentEditorView : ContentView
    {
        /// <summary>
        /// Flags start true, so both buttons are enabled before anything is typed.
        /// </summary>
        private bool _dayValid = true, _onValid = true, _offValid = true;

        public CurvesMinVentEditorView ()
        {
            InitializeComponent ();

            // The constructor sets black text for iOS and UWP, and the focus handlers switch text
            // between black and white on UWP only.
            BackgroundColor = Color.Transparent;

            //Labels
            DayLabel.Text = Resx.AppResources.Curves_MinimumVentilationTimer_BPDayHeaderText;
            OnLabel.Text = Resx.AppResources.Curves_MinimumVentilationTimer_BPOnHeaderText;
            OffLabel.Text = Resx.AppResources.Curves_MinimumVentilationTimer_BPOffHeaderText;

            //Windows fix 
            if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
            {
                DayEntry.TextColor = Color.Black;
                OnEntry.TextColor = Color.Black;
                OffEntry.TextColor = Color.Black;
            }
        }

        protected override void OnBindingContextChanged()
        {
            // Any other context returns early, before the button check and before the base call.
            if (!(BindingContext is CurvesMinimumVentilationTimerEntry))
                return;

            //Determine which servier version is being used
            Version ver = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
            if (App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2)
            {
                SendToAllButton.IsVisible = false;
            }
            else if (ver != null && ver.Major >= 3 && ver.Revision > 316)
            {
                //Keep button visible
                SendToAllButton.IsVisible = true;
            }
            else
            {
                SendToAllButton.IsVisible = false;
            }

            //Call base
            base.OnBindingContextChanged();
        }

        void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any signed int is accepted here, including negatives; empty or non-numeric text
            // fails.
            _dayValid = int.TryParse(e.NewTextValue, out _);
            ImageDayValid.Source = _dayValid ? "success.png" : "error.png";

            // Recomputed from all three flags, so correcting one field cannot re-enable the
            // buttons while another is still invalid.
            SendToAllButton.IsEnabled = _dayValid && _onValid && _offValid;
            OkButton.IsEnabled = _dayValid && _onValid && _offValid;
        }

        void OffEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Negative text fails uint parsing; 2000 passes and 2001 is rejected.
            _offValid = uint.TryParse(e.NewTextValue, out uint timer);
            if (_offValid && timer > 2000)
                _offValid = false;
            ImageOffValid.Source = _offValid ? "success.png" : "error.png";

            OkButton.IsEnabled = _dayValid && _onValid && _offValid;
            SendToAllButton.IsEnabled = _dayValid && _onValid && _offValid;
        }

        void OnEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            _onValid = uint.TryParse(e.NewTextValue, out uint timer);
            if (_onValid && timer > 2000)
                _onValid = false;
            ImageOnValid.Source = _onValid ? "success.png" : "error.png";

            OkButton.IsEnabled = _dayValid && _onValid && _offValid;
            SendToAllButton.IsEnabled = _dayValid && _onValid && _offValid;
        }

        void CancelButton_Clicked(object sender, EventArgs e)
        {
            IsVisible = false;
        }

        void OkButton_Clicked(object sender, EventArgs e)
        {
            CurvesMinimumVentilationTimerEntry entry = (CurvesMinimumVentilationTimerEntry)BindingContext;
            // When a flag is false nothing is written or sent, but the view still closes below.
            if(_dayValid && _onValid && _offValid)
            {
                // Each field is parsed again from its current text rather than taken from the
                // change handlers; any field that fails to parse is skipped.
                if(int.TryParse(DayEntry.Text, out int day))
                {
                    // Each value is set before its SendData call, once per field, so up to three
                    // sends happen.
                    entry.BPDay.SetValue(day);
                    entry.BPDay.SendData(false);
                }

                if(uint.TryParse(OnEntry.Text, out uint on))
                {
                    entry.BPOn.SetValue(on);
                    entry.BPOn.SendData(false);
                }

                if (uint.TryParse(OffEntry.Text, out uint off))
                {
                    entry.BPOff.SetValue(off);
                    entry.BPOff.SendData(false);
                }
            }
            IsVisible = false;
        }

        void SendToAllButton_Clicked(object sender, EventArgs e)
        {
            CurvesMinimumVentilationTimerEntry entry = (CurvesMinimumVentilationTimerEntry)BindingContext;
            if (_dayValid && _onValid && _offValid)
            {
                if (int.TryParse(DayEntry.Text, out int day))
                {
                    entry.BPDay.SetValue(day);
                    // Same sequence as OK, except SendData receives true.
                    entry.BPDay.SendData(true);
                }

                if (uint.TryParse(OnEntry.Text, out uint on))
                {
                    entry.BPOn.SetValue(on);
                    entry.BPOn.SendData(true);
                }

                if (uint.TryParse(OffEntry.Text, out uint off))
                {
                    entry.BPOff.SetValue(off);
                    entry.BPOff.SendData(true);
                }
            }
            IsVisible = false;
        }

        void Entry_OnFocused(object sender, FocusEventArgs e)
        {
            // On UWP, focus gives black text and blur gives white.
            if (Device.RuntimePlatform == Device.UWP)
            {
                var entry = sender as Entry;
                if (entry != null)
                    entry.TextColor = Color.Black;
            }
        }

        void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                var entry = sender as Entry;
                if (entry != null)
                    entry.TextColor = Color.White;
            }
        }
    }
}
