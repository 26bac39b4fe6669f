/*
 * A settings page that binds the shared App.VentilationSettingsRhInfluenceData object, edits its
 * numeric values through one shared popover and sends its enabled switch to the gateway. The
 * constructor binds the page and house selector to that object and wires the tap and toggle
 * handlers. OnAppearing subscribes the data and OnDisappearing unsubscribes it. When the data
 * reports zero RH outputs, the page shows an alert once and then pops itself. Numeric popovers
 * open only while RH influence is enabled, each with limits computed from the current values.
 */
using System;
using API.Mobile.CT3.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using API.Mobile.CT3.Model.VentilationSettings;

namespace API.Mobile.CT3
{
  public partial class VentilationSettingsRhInfluence : BasePage
  {
    /// <summary>
    /// Guards the no-outputs alert so it is shown, and the page popped, at most once, even if
    /// NumberOfChanged keeps reporting zero.
    /// </summary>
    bool _alreadyCalled;
    /// <summary>
    /// View model of the popover edit most recently opened; each tap replaces it.
    /// </summary>
    ISingleNumericEditPopoverViewModel _numericPopoverBindingContext;

    #region Constructor
  public VentilationSettingsRhInfluence ()
    {
      InitializeComponent ();

      // The house selector is given the same data object the page binds to.
      HouseSelector.BaseDataModels.Add ( App.VentilationSettingsRhInfluenceData );
      this.HouseSelectorView = HouseSelector;
      DisconnectedView = DisconnectView;
      App.VentilationSettingsRhInfluenceData.HeadingText = AppResources.VentilationSettings_RHInfluence_Title;

      BindingContext = App.VentilationSettingsRhInfluenceData;

      // Register event handlers
      App.VentilationSettingsRhInfluenceData.NumberOfChanged += VentilationSettingsRhInfluenceData_NumberOfChanged;
      RhInfluenceonMinimumVentilationSwitch.OnChanged               += RhInfluenceonMinimumVentilationSwitch_OnChanged;
      AmountOfInfluenceViewCell.Tapped                          += AmountOfInfluenceViewCell_Tapped;
      HighControlLimitViewCell.Tapped      += HighControlLimitViewCell_Tapped;
      LowControlLimitViewCell.Tapped       += LowControlLimitViewCell_Tapped;
      MaximumInfluenceViewCell.Tapped                           += MaximumInfluenceViewCell_Tapped;
    }

    #endregion
    private void VentilationSettingsRhInfluenceData_NumberOfChanged(object sender, System.EventArgs e)
    {
      // The check, the flag update and the alert all run on the main thread.
      Device.BeginInvokeOnMainThread(() =>
      {
          if (App.VentilationSettingsRhInfluenceData.NumberOfRH == 0 && !_alreadyCalled) 
          {
            _alreadyCalled = true;
            AlertMessage();
          }
      });
    }
    /// <summary>
    /// async void: waits for the user to dismiss the alert, then removes this page from the
    /// navigation stack.
    /// </summary>
    private async void AlertMessage()
    { 
      string message = "There are no RH Influence outputs installed for the selected house: " + App.GatewayModel.CurrentHouse.Name; 
       await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText); 
       await Navigation.PopAsync();
    }
    #region Local (Popover) Editing
    private void AmountOfInfluenceViewCell_Tapped(object sender, System.EventArgs e)
    {
		// Taps are ignored while RH influence is disabled, so no popover opens for a disabled
		// feature.
		if(App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue())
		{
			var bindingContext = (VentilationSettingsRhInfluenceData)((ViewCell)sender).BindingContext;
			// The popover gets the title, the data item, its property name, and a range of 0 to
			// 60.
			_numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_RHInfluence_AmountOfInfluence, bindingContext.RhInfluenceAmount, "RhInfluenceAmount", 0u, 60u, 0u);
			SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
			SingleNumericEditor.IsVisible = true;
		}
    }

    private void LowControlLimitViewCell_Tapped(object sender, System.EventArgs e)
    {
		if(App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue())
		{
			var bindingContext = (VentilationSettingsRhInfluenceData)((ViewCell)sender).BindingContext;
			// The upper bound keeps the low limit at least 2 below the current high; e.g. a high
			// of 70 gives a range of 0 to 68. In C#'s default unchecked context, a high below 2
			// makes this uint subtraction wrap to a very large value.
			_numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_RHInfluence_LowControlLimitLabelText, bindingContext.LowControlLimit, "LowControlLimit", 0u, bindingContext.HighControlLimit.GetValue() - 2u, 0u);
			SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
			SingleNumericEditor.IsVisible = true;
		}
    }

    private void HighControlLimitViewCell_Tapped(object sender, System.EventArgs e)
    {
		if(App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue())
		{
			var bindingContext = (VentilationSettingsRhInfluenceData)((ViewCell)sender).BindingContext;
			// The lower bound keeps the high limit at least 2 above the current low; e.g. a low of
			// 30 gives 32 to 100. Together with the low-limit popover, this keeps the two limits
			// at least 2 apart.
			_numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_RHInfluence_HighControlLimitLabelText, bindingContext.HighControlLimit, "HighControlLimit", bindingContext.LowControlLimit.GetValue() + 2u, 100u, 0u);
			SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
			SingleNumericEditor.IsVisible = true;
		}
    }

    private void MaximumInfluenceViewCell_Tapped(object sender, System.EventArgs e)
    {
		if(App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue())
		{
			var bindingContext = (VentilationSettingsRhInfluenceData)((ViewCell)sender).BindingContext;
			// Maximum influence accepts 0 to 2000.
			_numericPopoverBindingContext = new SingleNumericEditPopoverViewModel<uint>(AppResources.VentilationSettings_RHInfluence_MaximumInfluence, bindingContext.RhInfluenceMaximum, "RhInfluenceMaximum", 0u, 2000u, 0u);
            SingleNumericEditor.BindingContext = _numericPopoverBindingContext;
			SingleNumericEditor.IsVisible = true;
		}
    }
    #endregion



    protected override void OnAppearing()
    {
      base.OnAppearing();

      // Subscribe is started without being awaited, so the page appears without waiting for it.
      App.VentilationSettingsRhInfluenceData.Subscribe().ConfigureAwait(false);
    }

    protected override void OnDisappearing()
    {
      base.OnDisappearing();
      // Detaching here pairs with the constructor's attach, so a hidden page stops reacting to the
      // output count.
      App.VentilationSettingsRhInfluenceData.NumberOfChanged -= VentilationSettingsRhInfluenceData_NumberOfChanged;
      App.VentilationSettingsRhInfluenceData.Unsubscribe().ConfigureAwait(false);
    }
    private async void RhInfluenceonMinimumVentilationSwitch_OnChanged(object sender, ToggledEventArgs e)
    {
        // The toggle is acted on only when the stored enabled value differs from
        // RhInfluenceOnMinVent; otherwise nothing is sent.
        if (App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue() != App.VentilationSettingsRhInfluenceData.RhInfluenceOnMinVent)
        {
            string action = "";
            try
            {
                Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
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
                // Any failure while reading the version falls back to sending to the current house
                // only.
                action = "Current House";
            }
            switch (action)
            {
                case "Current House":
                    App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.SetValue(RhInfluenceonMinimumVentilationSwitch.On);
                    await App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.SendData();
                    break;
                case "All Houses":
                    App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.SetValue(RhInfluenceonMinimumVentilationSwitch.On);
                    // SendData(true) sends the change for all houses rather than only the current
                    // one.
                    await App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.SendData(true);
                    break;
                default:
                    // Cancel or any other result resets the switch to the stored value, so the
                    // toggle is discarded.
                    RhInfluenceonMinimumVentilationSwitch.On = App.VentilationSettingsRhInfluenceData.RhInfluenceEnabled.GetValue();
                    break;
            }
        }
    }
  }
}
