/*
 * Code-behind for a light-clock curve editor that binds to the shared App.CurvesLightClockData
 * model and keeps its live-data subscription open while the page is shown. The two pickers choose
 * a zero-based curve and bend point, and each change re-targets the model's subscriptions to that
 * pair. Day and event entries, the relay switch and the time and dimmer popovers write single
 * values back through the model's SetValue then SendData. Every write first resolves whether it
 * goes to the current house or to all houses.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Curves;


namespace API.Mobile.CT3
{
  public partial class CurvesLightClock : BasePage
  {
    /// <summary>
    /// When true, OnDisappearing keeps the subscription open, so a modal page opened over this one
    /// still gets live data.
    /// </summary>
    private bool _modalPush;
    /// <summary>
    /// Set when OnDisappearing drops the live-data subscription, so OnAppearing restores it.
    /// </summary>
    private bool _unsubscribed;
    /// <summary>
    /// Holds the time popover's view model from the latest tap, replaced on each new tap.
    /// </summary>
    private ClocksPopoverViewModel _popoverBindingContext;
    private const int _MaxNumberCurves = 4;
    private const int _MaxNumberBendPoints = 10;
    /// <summary>
    /// Subscribing here covers the first appearance, so OnAppearing only re-subscribes after
    /// _unsubscribed is set.
    /// </summary>
    public CurvesLightClock()
    {
      // Subscribes here and is not awaited; OnDisappearing unsubscribes unless a modal push is in
      // progress, and OnAppearing subscribes again after that.
      App.CurvesLightClockData.Subscribe().ConfigureAwait(false);

      this.InitializeComponent();

      // Registers the shared model with the house selector, then hands the selector and disconnect
      // views to BasePage.
      this.HouseSelector.BaseDataModels.Add(App.CurvesLightClockData);
      this.HouseSelectorView = this.HouseSelector;
      this.DisconnectedView = this.DisconnectView;

      this.ActiveFromDayText.Text = Resx.AppResources.Curves_LightClock_ActiveFromDayText;
      this.EventsText.Text = Resx.AppResources.Curves_LightClock_EventsText;
      this.TimeLabel.Text = Resx.AppResources.Curves_LightClock_TimeHeaderText;
      this.RelayLabel.Text = Resx.AppResources.Curves_LightClock_RelayHeaderText;
      this.RunForLabel.Text = Resx.AppResources.Clocks_LightClocks_ClockDetailsHeaderRSText;
      this.DimPercentLabel.Text = Resx.AppResources.Curves_LightClock_DimPercentageHeaderText;

      // "Both" is literal text, while the feed and non-feed day options come from resources.
      this.RunOnDayPicker.Items.Add("Both");
      this.RunOnDayPicker.Items.Add(Resx.AppResources.Clocks_BaseFeedDayText);
      this.RunOnDayPicker.Items.Add(Resx.AppResources.Clocks_BaseNonFeedDayText);

      App.CurvesLightClockData.HeadingText = Resx.AppResources.Curves_LightClock_TitleText;
      this.BindingContext = App.CurvesLightClockData;
    }

    protected override void OnAppearing()
    {
      // OnAppearing runs on every return to the page, so the pickers are filled only when empty;
      // with the constants this gives 4 curve entries and 10 bend-point entries, suffixed " 1"
      // upward.
      if (this.CurveSelection.Items.Count == 0)
      {
        for (int i = 1; i <= _MaxNumberCurves; i++)
        {
          this.CurveSelection.Items.Add(Resx.AppResources.Curves_FeedClock_CurveText + " " + i);
        }
      }

      if (this.BendpointSelection.Items.Count == 0)
      {
        for (int i = 1; i <= _MaxNumberBendPoints; i++)
        {
          this.BendpointSelection.Items.Add(Resx.AppResources.Curves_FeedClock_BendPointText + " " + i);
        }
      }

      if (this._unsubscribed)
      {
        this._unsubscribed = false;
        App.CurvesLightClockData.Subscribe().ConfigureAwait(false);
      }

      // Set the selected indexes
      this.CurveSelection.SelectedIndex = 0;
      this.BendpointSelection.SelectedIndex = 0;

      base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
      if (!this._modalPush)
      {
        App.CurvesLightClockData.Unsubscribe().ConfigureAwait(false);
        this._unsubscribed = true;
      }

      base.OnDisappearing();
    }

    /// <summary>
    /// The picker index passes straight through as the zero-based curve number, so the second entry
    /// sends curve 1 together with the bend point currently held in the model.
    /// </summary>
    private void CurveSelection_SelectedIndexChanged(object sender, EventArgs e)
    {
      App.CurvesLightClockData.SelectedCurve = this.CurveSelection.SelectedIndex;
      App.CurvesLightClockData.ChangeSubscriptions(Convert.ToUInt16(App.CurvesLightClockData.SelectedCurve), Convert.ToUInt16(App.CurvesLightClockData.SelectedBendpoint));
    }

    private void BendpointSelection_SelectedIndexChanged(object sender, EventArgs e)
    {
      App.CurvesLightClockData.SelectedBendpoint = this.BendpointSelection.SelectedIndex;
      App.CurvesLightClockData.ChangeSubscriptions(Convert.ToUInt16(App.CurvesLightClockData.SelectedCurve), Convert.ToUInt16(App.CurvesLightClockData.SelectedBendpoint));
    }

    private async void SetDayEntry_Completed(object sender, EventArgs e)
    {
      // An empty entry or text that is not a whole number sends nothing.
      int dayValue;
      // TryParse rejects text such as "12a", and nothing is sent or cleared in that case.
      if (!String.IsNullOrEmpty(this.SetDayEntry.Text) && int.TryParse(this.SetDayEntry.Text, out dayValue))
      {
        // Which house(s) will we send the change to?
        string changeAction = "";
        try
        {
          Version mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version("0.0.0.0");
          if (mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316)
          {
            changeAction = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
          }
          else
          {
            changeAction = "Current House";
          }
        }
        catch
        {
          changeAction = "Current House";
        }

        // Picking "Cancel" matches neither case, so nothing is sent, though the entry below is
        // still cleared.
        switch (changeAction)
        {
          // SendData's flag is false for this house only and true for all houses, with the value
          // set beforehand in both cases.
          case "Current House":
            App.CurvesLightClockData.ActiveFromDay.SetValue(dayValue);
            await App.CurvesLightClockData.ActiveFromDay.SendData(false);
            break;

          case "All Houses":
            App.CurvesLightClockData.ActiveFromDay.SetValue(dayValue);
            await App.CurvesLightClockData.ActiveFromDay.SendData(true);
            break;
        }

        this.SetDayEntry.Text = "";
      }
    }

    /// <summary>
    /// Same flow as SetDayEntry_Completed, but it writes the event count.
    /// </summary>
    private async void SetEventsEntry_Completed(object sender, EventArgs e)
    {
      int eventsValue;
      if (!String.IsNullOrEmpty(this.SetEventsEntry.Text) && int.TryParse(this.SetEventsEntry.Text, out eventsValue))
      {
        // Which house(s) will we send the change to?
        string changeAction = "";
        try
        {
          Version mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version("0.0.0.0");
          if (mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316)
          {
            changeAction = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
          }
          else
          {
            changeAction = "Current House";
          }
        }
        catch
        {
          changeAction = "Current House";
        }

        switch (changeAction)
        {
          case "Current House":
            App.CurvesLightClockData.NumberOfEvents.SetValue(eventsValue);
            await App.CurvesLightClockData.NumberOfEvents.SendData(false);
            break;

          case "All Houses":
            App.CurvesLightClockData.NumberOfEvents.SetValue(eventsValue);
            await App.CurvesLightClockData.NumberOfEvents.SendData(true);
            break;
        }

        this.SetEventsEntry.Text = "";
      }
    }

    private void OnTimeStartLabelTapped(object sender, EventArgs e)
    {
      // Edits are blocked while App.LightClockDetailsData reports itself disabled.
      if (!App.LightClockDetailsData.IsEnabled)
      {
        return;
      }

      Label theLabel = (Label)sender;
      // The format defaults to 12-hour and switches to 24-hour only when the app clock type is
      // Hour24.
      UnitConverter.TimeFormat clockFormat = UnitConverter.TimeFormat.Clock12;
      CurvesLightClockBendPointEventEntry tappedEntry = (CurvesLightClockBendPointEventEntry)theLabel.BindingContext;
      if (tappedEntry == null)
      {
        return;
      }

      if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Hour24)
      {
        clockFormat = UnitConverter.TimeFormat.Clock24;
      }

      // The "TimeStart" string names the entry field that the popover edits, and the popover
      // starts from the label's displayed text and the entry's current value.
      this._popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_LightClocks_ClockDetailsHeaderTimeText, theLabel.Text, "TimeStart", clockFormat, tappedEntry.TimeStart, false);
      this.ClocksTimeEditor.BindingContext = this._popoverBindingContext;
      this.ClocksTimeEditor.IsVisible = true;
    }

    private void OnTimeRiseSetLabelTapped(object sender, EventArgs e)
    {
      if (!App.LightClockDetailsData.IsEnabled)
      {
        return;
      }

      Label theLabel = (Label)sender;
      // Rise/set times always open in 24-hour format, regardless of the app clock type.
      UnitConverter.TimeFormat clockFormat = UnitConverter.TimeFormat.Clock24;
      CurvesLightClockBendPointEventEntry tappedEntry = (CurvesLightClockBendPointEventEntry)theLabel.BindingContext;

      this._popoverBindingContext = new ClocksPopoverViewModel("Time R/S", theLabel.Text, "TimeRiseSet", clockFormat, tappedEntry.TimeRiseSet, false);
      this.ClocksTimeEditor.BindingContext = this._popoverBindingContext;
      this.ClocksTimeEditor.IsVisible = true;
    }

    private void OnDimmerPercentageLabelTapped(object sender, EventArgs e)
    {
      if (!App.LightClockDetailsData.IsEnabled)
      {
        return;
      }

      CurvesLightClockBendPointEventEntry tappedEntry = (CurvesLightClockBendPointEventEntry)((Label)sender).BindingContext;
      // The dimmer editor is bounded from 0 to 100 and opens on the entry's current percentage.
      SingleNumericEditPopoverViewModel<uint> singleEditorVm = new SingleNumericEditPopoverViewModel<uint>(
        Resx.AppResources.Clocks_LightClocks_ClockDetailsHeaderDimPercText, tappedEntry.DimmerPercentage, "DimmerPercentage", 0, 100, 0, false);
      this.SingleNumericEditor.BindingContext = singleEditorVm;
      this.SingleNumericEditor.IsVisible = true;
    }

    private void LightClockCurveList_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      // Clearing the selection fires this handler again with null, and this check ends that second
      // call.
      if (this.LightClockCurveList.SelectedItem == null)
      {
        return;
      }
      // Deselecting keeps rows from staying highlighted and lets the same row be tapped again.
      this.LightClockCurveList.SelectedItem = null;
    }

    private async void BPRelayOnOff_Toggled(object sender, ToggledEventArgs e)
    {
      if (sender is Switch)
      {
        Switch s = (Switch)sender;
        CurvesLightClockBendPointEventEntry entryContext = (CurvesLightClockBendPointEventEntry)s.BindingContext;
        if (entryContext != null)
        {
          // Proceeds only when the switch-bound value differs from the stored relay value, so a
          // toggle that matches the model sends nothing.
          if (entryContext.RelayOnOff.GetValue() != entryContext.RelayOnOffUI)
          {
            // Which house(s) will we send the change to?
            string changeAction = "";
            try
            {
              Version mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version("0.0.0.0");
              if (mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316)
              {
                changeAction = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
              }
              else
              {
                changeAction = "Current House";
              }
            }
            catch
            {
              changeAction = "Current House";
            }

            switch (changeAction)
            {
              case "Current House":
                // Send the update
                entryContext.RelayOnOff.SetValue(s.IsToggled);
                await entryContext.RelayOnOff.SendData(false);
                break;

              case "All Houses":
                // Send the update
                entryContext.RelayOnOff.SetValue(s.IsToggled);
                await entryContext.RelayOnOff.SendData(true);
                break;

              // Cancel or any unmatched choice returns the switch to the stored relay state, so
              // the UI does not show an unsent change.
              default:
                // Restore the state of the toggle
                s.IsToggled = entryContext.RelayOnOff.GetValue();
                break;
            }
          }
        }
      }
    }
  }
}
