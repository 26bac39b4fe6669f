using System;
using API.Mobile.CT3.Model.OutputsAndTemperatures;
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    /// <summary>
    /// Editor for the on and off temperatures of the output tapped on the outputs and temperatures
    /// page; the page sets the output as BindingContext and then shows the view.
    /// </summary>
    public partial class OutputAndTemperaturesEditorView : ContentView
    {
        public OutputAndTemperaturesEditorView()
        {
            InitializeComponent();
        }

        public OutputsAndTemperaturesDataItemBase DataItem => BindingContext as OutputsAndTemperaturesDataItemBase;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            var item = DataItem;
            if (item == null)
            {
                return;
            }

            // Each opened output starts with empty entries; an empty entry leaves its temperature
            // as it is. An off temperature shown as "VAR" is not edited here.
            OnEntry.Text = string.Empty;
            OffEntry.Text = string.Empty;
            OnStack.IsVisible = item.OnTempVisible;
            OffStack.IsVisible = item.OffTempVisible && item.NotInMinMaxVarSpeedWindow;

            // Send to all needs a gateway from 3.x revision 317 on, and never applies to a CT2 house.
            var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion;
            SendToAllButton.IsVisible = App.GatewayModel?.CurrentHouse?.Type != HouseType.CT2
                                        && version != null && version.Major >= 3 && version.Revision > 316;

            UpdateButtons();
        }

        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// OK and send to all are enabled when every shown entry is empty or holds a number within
        /// the output's limits, and at least one holds a number.
        /// </summary>
        private void UpdateButtons()
        {
            var item = DataItem;
            if (item == null)
            {
                return;
            }

            bool onValid = IsEmpty(OnStack, OnEntry) || TryRead(OnStack, OnEntry, item.OnMinValue, item.OnMaxValue, out _);
            bool offValid = IsEmpty(OffStack, OffEntry) || TryRead(OffStack, OffEntry, item.OffMinValue, item.OffMaxValue, out _);
            bool any = !IsEmpty(OnStack, OnEntry) || !IsEmpty(OffStack, OffEntry);

            OkButton.IsEnabled = onValid && offValid && any;
            SendToAllButton.IsEnabled = OkButton.IsEnabled;
        }

        private static bool IsEmpty(StackLayout stack, Entry entry)
        {
            return !stack.IsVisible || string.IsNullOrEmpty(entry.Text);
        }

        private static bool TryRead(StackLayout stack, Entry entry, double min, double max, out double value)
        {
            value = 0;
            return !IsEmpty(stack, entry) && double.TryParse(entry.Text, out value) && value >= min && value <= max;
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            Send(false);
        }

        private void SendToAllButton_Clicked(object sender, EventArgs e)
        {
            Send(true);
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            IsVisible = false;
        }

        /// <summary>
        /// Both entries are read before anything is sent, because an output's off limits can
        /// follow its own on temperature.
        /// </summary>
        private async void Send(bool sendToAll)
        {
            var item = DataItem;
            IsVisible = false;
            if (item == null)
            {
                return;
            }

            bool sendOn = TryRead(OnStack, OnEntry, item.OnMinValue, item.OnMaxValue, out double on);
            bool sendOff = TryRead(OffStack, OffEntry, item.OffMinValue, item.OffMaxValue, out double off);

            if (sendOn)
            {
                item.OnTemperature.SetValue(on);
                await item.OnTemperature.SendData(sendToAll);
            }

            if (sendOff)
            {
                item.OffTemperature.SetValue(off);
                await item.OffTemperature.SendData(sendToAll);
            }
        }
    }
}
