/*
 * Provides a small form for adding a house to a gateway from an IP address, a house type and, for
 * CT2 houses, a number. Changing the IP text or the type reruns CheckOkEnabled, which enables OK
 * only when the inputs suit the chosen type. OK builds a House, passes it to CurrentGateway and
 * hides the view, while Cancel only hides it.
 */
using API.Mobile.CT3.Model;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class AddHouseView : ContentView
    {
        /// <summary>
        /// Must be assigned before OK is clicked, because OnOkButtonClicked calls AddHouse on it
        /// without a null check.
        /// </summary>
        public Gateway CurrentGateway { get; set; }

        public AddHouseView ()
		{
			InitializeComponent ();

            if(Device.RuntimePlatform == Device.UWP)
            {
                HorizontalOptions = LayoutOptions.Center;
                MainStackLayout.WidthRequest = 400;
            }

            BackgroundColor = Color.Transparent;
            HouseTypePicker.SelectedIndex = 1;
            OkButton.IsEnabled = false;
            NumberEntry.IsVisible = false;
            NumberLabel.IsVisible = false;

            if(Device.RuntimePlatform == Device.iOS)
            {
                IPAddressEntry.TextColor = Color.Black;
                HouseTypePicker.TextColor = Color.Black;
                NumberEntry.TextColor = Color.Black;
            }
        }

        private void OnIPAddressTextChanged(object sender, EventArgs e)
        {
            CheckOkEnabled();
        }

        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            House house = new House();
            house.IP = IPAddressEntry.Text;
            house.Type = GetSelectedHouseType;

            // A blank or non-numeric number leaves house.Number at its default.
            if (Int32.TryParse(NumberEntry.Text, out int num))
                house.Number = num;

            CurrentGateway.AddHouse(house);

            IsVisible = false;
        }

        void CheckOkEnabled()
        {
            if (IPAddressEntry.Text != null)
            {
                bool validIP = Regex.Match(IPAddressEntry.Text, "^([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})$").Captures.Count > 0;
                bool validNumber = Int32.TryParse(NumberEntry.Text, out int num);
                // CT3 needs only a valid IP, and CT2 also needs an integer number; any other type,
                // including None, keeps OK disabled.
                OkButton.IsEnabled = validIP && (GetSelectedHouseType == HouseType.CT3 || (GetSelectedHouseType == HouseType.CT2 && validNumber));
            }
            else OkButton.IsEnabled = false;
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (GetSelectedHouseType == HouseType.CT2)
            {
                NumberEntry.IsVisible = true;
                NumberLabel.IsVisible = true;
            }
            else
            {
                NumberEntry.IsVisible = false;
                NumberLabel.IsVisible = false;
            }

            CheckOkEnabled();
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            IsVisible = false;
        }

        public HouseType GetSelectedHouseType
        {
            get
            {
                // The picker index is cast straight to HouseType, so the picker's item order must
                // match the enum values; -1 (no selection) maps to None.
                if (HouseTypePicker.SelectedIndex >= 0)
                    return (HouseType)HouseTypePicker.SelectedIndex;
                else return HouseType.None;
            }
        }

        void Entry_OnFocused(object sender, FocusEventArgs e)
        {
            // On UWP, focused entries get black text and unfocused ones white.
            if (Device.RuntimePlatform != Device.UWP)
                return;

            var entry = sender as Entry;
            if (entry != null)
                entry.TextColor = Color.Black;
        }

        void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (Device.RuntimePlatform != Device.UWP)
                return;

            var entry = sender as Entry;
            if (entry != null)
                entry.TextColor = Color.White;
        }
    }
}
