/*
 * Popup editor for the on and off values of the EggRoomEnvironmentDataItemBase set as its
 * BindingContext. Each entry's TextChanged handler parses its text, checks it against the item's
 * min and max, updates the icon and text colour, and enables OK only when both sides pass. OK and
 * SendToAll write the parsed values into the item, call SendData with false or true respectively,
 * then hide the view. Whether SendToAll is visible depends on the house type and the gateway
 * server version.
 */
using System;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.OutputsAndTemperatures;
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class EggRoomEnvironmentEditorView : ContentView
    {
        private EggRoomEnvironmentDataItemBase tempData;

        /// <summary>
        /// Raw flags set by the TextChanged handlers. They are read through OnIsValid and
        /// OffIsValid, which also count a hidden value as valid.
        /// </summary>
        private bool _onIsValid;
        private bool _offIsValid;

        public EggRoomEnvironmentEditorView()
        {
            InitializeComponent();
            BackgroundColor = Color.Transparent;
            // Stays disabled until the TextChanged handlers find both values valid.
            OkButton.IsEnabled = false;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            tempData = BindingContext as EggRoomEnvironmentDataItemBase;

            var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;

            if (App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2)
            {
                SendToAllButton.IsVisible = false;
            }
            else if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
            {
                SendToAllButton.IsVisible = true;
            }
            else
            {
                SendToAllButton.IsVisible = false;
            }
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            IsVisible = false;
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            // With invalid input nothing is written, but the view still closes below.
            if (OnIsValid && OffIsValid)
            {
               
                // A value is applied only if its side is visible and its text parses. The off
                // value is sent before the on value, and false here contrasts with true in
                // SendToAllButton_Clicked.
                if (DataItem.OffValVisible && double.TryParse(ValOffEntry.Text, out double newVal))
                {
                    DataItem.OffVal.SetValue(newVal);
                    DataItem.OffVal.SendData(false);
                }

                if (DataItem.OnValVisible && double.TryParse(ValOnEntry.Text, out double newVal2))
                {
                    DataItem.OnVal.SetValue(newVal2);
                    DataItem.OnVal.SendData(false);
                }
            }

            IsVisible = false;
        }

        private void SendToAllButton_Clicked(object sender, EventArgs e)
        {
            if (OnIsValid && OffIsValid)
            {

                if (DataItem.OffValVisible && double.TryParse(ValOffEntry.Text, out double newVal))
                {
                    DataItem.OffVal.SetValue(newVal);
                    DataItem.OffVal.SendData(true);
                }

                if (DataItem.OnValVisible && double.TryParse(ValOnEntry.Text, out double newVal2))
                {
                    DataItem.OnVal.SetValue(newVal2);
                    DataItem.OnVal.SendData(true);
                }
            }

            IsVisible = false;
        }

        private void ValOffEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The range check is inclusive. With min 10 and max 30, "30" passes, "30.5" fails, and
            // non-numeric text fails at parsing.
            OffIsValid = double.TryParse(e.NewTextValue, out var newVal);

            if (OffIsValid)
            {
                if (newVal > DataItem.OffMaxValue)
                    OffIsValid = false;

                if (newVal < DataItem.OffMinValue)
                    OffIsValid = false;
            }

            ImageOffTempValid.Source = OffIsValid ? "success.png" : "error.png";
            ((Entry) sender).TextColor = OffIsValid ? Color.White : Color.Red;
            // The on side counts as valid while hidden, so a single visible entry can enable OK.
            OkButton.IsEnabled = OnIsValid && OffIsValid;
        }


        private void ValOnEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnIsValid = double.TryParse(e.NewTextValue, out var newVal);

            if (OnIsValid)
            {
                if (newVal > DataItem.OnMaxValue)
                    OnIsValid = false;

                if (newVal < DataItem.OnMinValue)
                    OnIsValid = false;
            }

            ImageOnTempValid.Source = OnIsValid ? "success.png" : "error.png";
            ((Entry) sender).TextColor = OnIsValid ? Color.White : Color.Red;
            OkButton.IsEnabled = OnIsValid && OffIsValid;
        }

        public bool OnIsValid
        {
            // If OnValVisible is false, this returns true even when nothing was typed.
            get => _onIsValid || !DataItem.OnValVisible;
            set => _onIsValid = value;
        }

        public bool OffIsValid
        {
            get => _offIsValid || !DataItem.OffValVisible;
            set => _offIsValid = value;
        }

        /// <summary>
        /// A direct cast, so any other BindingContext type throws. It is null before binding, and
        /// the validity getters would then throw.
        /// </summary>
        public EggRoomEnvironmentDataItemBase DataItem => (EggRoomEnvironmentDataItemBase) BindingContext;

        private void Entry_OnFocused(object sender, FocusEventArgs e)
        {
            // Only UWP switches the text colour on focus. Other platforms keep the colour the
            // validation handlers set.
            if (Device.RuntimePlatform != Device.UWP) return;

            var entry = (Entry) sender;
            if (entry != null) entry.TextColor = Color.Black;
        }

        private void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP) return;

            var entry = (Entry) sender;
            if (entry != null) entry.TextColor = Color.White;
        }
    }
}
