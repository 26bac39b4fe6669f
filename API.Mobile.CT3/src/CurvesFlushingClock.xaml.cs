/*
 * Drives a page for editing a flushing clock's settings held in the shared
 * App.CurvesPDSFlushingClockData model, which is both the page's binding context and the target of
 * every write. The model is subscribed when the page appears and unsubscribed when it disappears,
 * and the bend point picker is rebuilt with translated labels on each appearance. The two text
 * entries act when they lose focus: they parse a start day or an event count, ask where to send
 * the change when the gateway's server version allows it, then set the value on the model and send
 * it. Tapping a time label or the outputs label opens an in-page editor bound to a new view model
 * built from that row's entry.
 */
using System; 
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    public partial class CurvesFlushingClock : BasePage
    {
        //Popover
        private ClocksPopoverViewModel _popoverBindingContext;

        //Output selection
        private OutputSelectionViewModel _outputSelectionBindingContext;

        /// <summary>
        /// Number of bend points listed in the picker; OnAppearing labels them 1 to 10, held at
        /// picker indexes 0 to 9.
        /// </summary>
        const int _MaxNumberBendPoints = 10;

        public CurvesFlushingClock()
        {
            // InitializeComponent has to run first so that the named controls used below exist.
            this.InitializeComponent();

            // The selector is given the shared model and is then handed to the base page's
            // HouseSelectorView, just as DisconnectView is handed to DisconnectedView.
            HouseSelector.BaseDataModels.Add(App.CurvesPDSFlushingClockData);
            this.HouseSelectorView = this.HouseSelector;

            this.DisconnectedView = this.DisconnectView;

            ActiveFromDayText.Text = Resx.AppResources.Curves_PDSFlushingClock_ActiveFromDayText;
            EventsText.Text = Resx.AppResources.Curves_PDSFlushingClock_EventsText;
            OnAtLabel.Text = Resx.AppResources.Curves_PDSFlushingClock_TimeOnAtHeaderText;
            OffAtLabel.Text = Resx.AppResources.Curves_PDSFlushingClock_TimeOffAtHeaderText;
            RunForLabel.Text = Resx.AppResources.Curves_PDSFlushingClock_TimeRunForHeaderText;

            //Bind heading (Functional name) to models
            App.CurvesPDSFlushingClockData.HeadingText = Resx.AppResources.Curves_PDSFlushingClock_TitleText;

            // The heading is set on the model before the model becomes the binding context, so the
            // title binding reads the translated text from the start.
            BindingContext = App.CurvesPDSFlushingClockData;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The subscribe call is started and not awaited, so the picker setup below runs
            // without waiting for it.
            App.CurvesPDSFlushingClockData.Subscribe().ConfigureAwait(false);

            //Populate bendpoint picker (since need translated text)
            BendpointSelection.Items.Clear();
            // The picker was cleared just before this loop, so repeated appearances do not stack a
            // second set of ten labels.
            for (int i = 1; i <= _MaxNumberBendPoints; i++)
            {
                BendpointSelection.Items.Add(Resx.AppResources.Curves_PDSFlushingClock_BendPointText + " " + i.ToString());
            }
            // Index 0 is bend point 1, and BendpointSelection_SelectedIndexChanged writes this
            // zero-based index to the model.
            BendpointSelection.SelectedIndex = 0;
        }

        protected override void OnDisappearing()
        {
            // The unsubscribe is started without awaiting it. It is the counterpart of the
            // Subscribe in OnAppearing.
            App.CurvesPDSFlushingClockData.Unsubscribe().ConfigureAwait(false); 
            base.OnDisappearing();
        }

        private void BendpointSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Update model
            App.CurvesPDSFlushingClockData.SelectedBendpoint = BendpointSelection.SelectedIndex;
        }

        /// <summary>
        /// An empty entry does nothing and non-numeric text is cleared without sending. A whole
        /// number is sent to the current house or to all houses, and the entry is cleared
        /// afterwards, including when the sheet is cancelled.
        /// </summary>
        private async void SetDayEntry_OnUnfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetDayEntry.Text))
            {
                return;
            }

            if (!int.TryParse(SetDayEntry.Text, out int dayValue))
            {
                SetDayEntry.Text = "";
                return;
            }

            string optionChosen = "";

            try
            {
                //check availble send options
                Version sversion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

                if (sversion.Major >= 3 && sversion.Revision > 316)
                {
                    optionChosen = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    optionChosen = "Current House";
                }
            }
            catch
            {
                // Any exception from the version lookup or from the sheet falls back to sending to
                // the current house only.
                optionChosen = "Current House";
            }

            // Cancel, or dismissing the sheet, matches neither case, so nothing is set or sent,
            // but the entry is still cleared below.
            switch (optionChosen)
            {
                case "Current House":
                    {
                        // The text was parsed above, so only a whole number reaches this point.
                        App.CurvesPDSFlushingClockData.ActiveFromDay.SetValue(dayValue);
                        await App.CurvesPDSFlushingClockData.ActiveFromDay.SendData(false);
                    }
                    break;

                case "All Houses":
                    {
                        App.CurvesPDSFlushingClockData.ActiveFromDay.SetValue(dayValue);
                        // Only the "All Houses" choice passes true to SendData.
                        await App.CurvesPDSFlushingClockData.ActiveFromDay.SendData(true);
                    }
                    break;
            }

            //Clear entry
            SetDayEntry.Text = "";
        }

        private async void SetEventsEntry_OnUnfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetEventsEntry.Text))
            {
                return;
            }

            // Text that is not a whole number becomes -1, which the range check drops.
            if (!int.TryParse(SetEventsEntry.Text, out int tempValue)) tempValue = -1;

            // Accepts 0 to 24 inclusive. "24" goes on to the send step, while "25" or "abc" skip
            // straight to clearing the entry.
            if (tempValue >= 0 && tempValue <= 24)
            {
                string optionChosen = "";

                try
                {
                    //check availble send options
                    Version sversion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

                    if (sversion.Major >= 3 && sversion.Revision > 316)
                    {
                        optionChosen = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        optionChosen = "Current House";
                    }
                }
                catch
                {
                    optionChosen = "Current House";
                }

                switch (optionChosen)
                {
                    case "Current House":
                        {
                            App.CurvesPDSFlushingClockData.NumberOfEvents.SetValue(tempValue);
                            await App.CurvesPDSFlushingClockData.NumberOfEvents.SendData(false);
                        }
                        break;

                    case "All Houses":
                        {
                            App.CurvesPDSFlushingClockData.NumberOfEvents.SetValue(tempValue);
                            await App.CurvesPDSFlushingClockData.NumberOfEvents.SendData(true);
                        }
                        break;
                }
            }

            //Clear entry
            SetEventsEntry.Text = "";
        }

        /// <summary>
        /// Each tap replaces _popoverBindingContext, so the editor always shows the row that was
        /// tapped last. Times use 12-hour format unless UnitConverter reports a 24-hour clock.
        /// </summary>
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            // The cast assumes the tapped control is a Label whose binding context is a bend point
            // event entry; anything else throws InvalidCastException.
            Label tapped = (Label)sender;

            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12;
            Model.Curves.CurvesPDSFlushingClockBendPointEventEntry curvesData = 
                (Model.Curves.CurvesPDSFlushingClockBendPointEventEntry)tapped.BindingContext;

            //Check display format
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24;
            }

            // The key "TimeOnAt" matches the entry property whose value is passed alongside it.
            // The last argument is false here and true in the run-for editor.
            _popoverBindingContext = new ClocksPopoverViewModel(
                Resx.AppResources.Curves_PDSFlushingClock_TimeOnAtHeaderText,
                tapped.Text,
                "TimeOnAt",
                timeFormat,
                curvesData.TimeOnAt,
                false);

            //Show the popup
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label tapped = (Label)sender;
            // Run-for is a duration, so it always uses hours-minutes-seconds whatever the clock
            // setting is.
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;

            Model.Curves.CurvesPDSFlushingClockBendPointEventEntry curvesData =
                (Model.Curves.CurvesPDSFlushingClockBendPointEventEntry)tapped.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(
                Resx.AppResources.Curves_PDSFlushingClock_TimeRunForHeaderText,
                tapped.Text,
                "TimeRunFor",
                timeFormat,
                curvesData.TimeRunFor,
                true);

            //Show the popup
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnOutputsEnabledTapped(object sender, EventArgs e)
        {
            Label tapped = (Label)sender;
            Model.Curves.CurvesPDSFlushingClockBendPointEventEntry curvesData =
                (Model.Curves.CurvesPDSFlushingClockBendPointEventEntry)tapped.BindingContext; 

            // The output editor gets the whole row entry rather than a single value.
            _outputSelectionBindingContext = new OutputSelectionViewModel("Outputs Enabled", curvesData);

            //Show the popup
            OutputSelectionEditor.BindingContext = _outputSelectionBindingContext;
            OutputSelectionEditor.IsVisible = true;
        }

        /// <summary>
        /// Unfocus makes the entry lose focus, and that is what SetEventsEntry_OnUnfocused reacts
        /// to, so on UWP pressing Enter validates and sends the event count.
        /// </summary>
        private void SetEventsEntry_Completed(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                //On the PC there is no focus removing control. Force to happen when 'enter' is pushed
                //Does not interfere with phones since there is a '[return]' on soft keyboards
                SetEventsEntry.Unfocus();
            }
        }

        /// <summary>
        /// Same as the events entry: on UWP, Enter runs SetDayEntry_OnUnfocused's parse-and-send
        /// path.
        /// </summary>
        private void SetDayEntry_Completed(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                //On the PC there is no focus removing control. Force to happen when 'enter' is pushed
                //Does not interfere with phones since there is a '[return]' on soft keyboards
                SetDayEntry.Unfocus();
            }
        }
    }
}
