/*
 * Shows a popover for saving a program under a number or for activating, deleting or restoring
 * one. The mode set through PopoverMode decides which buttons, pickers and labels are visible. In
 * Save mode the user picks a number from 1 to 6 and types a name of at most 10 characters. In the
 * other modes a bound ProgramsViewModel fills read-only labels. Each button asks for confirmation
 * through ParentPage, calls App.ProgramsData and then hides the view, so ParentPage and, for
 * activate or delete, the binding context must be set before a button is pressed.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using API.Mobile.CT3.Resx;
using API.Mobile.CT3.Model.Programs;

namespace API.Mobile.CT3.App_Screens.Controls
{
  public partial class ProgramsEditorView : ContentView
  {
    public static string ID = "ProgramsPopover";
    /// <summary>
    /// Backing field for PopoverMode; assigning it directly skips the control changes made by the
    /// property setter.
    /// </summary>
    public ProgramPopoverMode _PopoverMode;

    public ProgramsEditorView()
    {
      InitializeComponent();
      BackgroundColor = Color.Transparent;
      
      ProgramNumberPicker.Items.Clear();
      // Adds "1" to "6", so picker index i stands for program number i + 1; Save relies on this
      // offset.
      for (int i = 0; i < 6; i++)
      {
        ProgramNumberPicker.Items.Add((i + 1).ToString());
      }
      if ((Device.RuntimePlatform == "iOS") || (Device.RuntimePlatform == "UWP"))
      {
        ProgramNumberPicker.TextColor = Color.Black;
        ProgramNameEntry.TextColor = Color.Black;
      }
    }

    private void ProgramNumberPicker_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Passes the zero-based index unchanged. This also runs when the PopoverMode setter selects
      // index 0, if that changes the selection, so entering Save mode pre-fills the name.
      ProgramNameEntry.Text = App.ProgramsData.GetProgramName(ProgramNumberPicker.SelectedIndex);
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();
      // Only a ProgramsViewModel switches the view to read-only labels; any other binding context
      // leaves the controls as they are.
      var item = this.BindingContext as ProgramsViewModel;
      if (item != null)
      {
        Logging.LogMsg("OnBindingContextChange: {0}, {1}", this.BindingContext.GetType(), this.BindingContext.ToString());
        ProgramNumberPicker.IsVisible = false;
        ProgramNumberValueLabel.IsVisible = true;
        ProgramNumberValueLabel.Text = item.ProgramNumber.ToString();

        ProgramNameEntry.IsVisible = false;
        ProgramNameValueLabel.IsVisible = true;
        ProgramNameValueLabel.Text = item.ProgramName;
      }
    }

    private void CancelButton_Clicked(object sender, EventArgs e)
    {
      this.IsVisible = false;
    }

    private async void ActivateButton_Clicked(object sender, EventArgs e)
    {
      // Reads the field, so the action matches the mode last applied through PopoverMode or
      // assigned directly.
      switch (_PopoverMode)
      {
        case ProgramPopoverMode.ActivateDelete:
          if (await this.ParentPage?.DisplayAlert(AppResources.GenericPopup_ConfirmationProceed, AppResources.Programs_Activate_MessageText, AppResources.Programs_Activate_OkText, AppResources.Programs_Activate_CancelText))
          {
            // Uses the number from the bound item, not from the picker.
            App.ProgramsData.Select(DataItem.ProgramNumber);
            this.IsVisible = false;
          }
          break;

        case ProgramPopoverMode.Save:
          // Without a selected number and a non-empty name, the click does nothing and shows no
          // message.
          if (ProgramNumberPicker.SelectedIndex >= 0 && !string.IsNullOrEmpty(ProgramNameEntry.Text))
          {
            if (await this.ParentPage?.DisplayAlert(AppResources.GenericPopup_ConfirmationProceed, AppResources.Programs_Save_MessageText, AppResources.Programs_Activate_OkText, AppResources.Programs_Activate_CancelText))
            {
              // Converts the zero-based index to the program number, for example index 0 saves
              // program 1.
              App.ProgramsData.Save((uint)(ProgramNumberPicker.SelectedIndex + 1), ProgramNameEntry.Text);
              this.IsVisible = false;
            }
          }
          break;
        
        case ProgramPopoverMode.Yesterday:
          // Reuses the activate confirmation texts, and activation takes no program number.
          if (await this.ParentPage?.DisplayAlert(AppResources.GenericPopup_ConfirmationProceed, AppResources.Programs_Activate_MessageText, AppResources.Programs_Activate_OkText, AppResources.Programs_Activate_CancelText))
          {
            App.ProgramsData.ActivateYesterday();
            this.IsVisible = false;
          }
          break;
      }
    }

    private async void DeleteButton_Clicked(object sender, EventArgs e)
    {
      if (await this.ParentPage?.DisplayAlert(AppResources.GenericPopup_ConfirmationProceed, AppResources.Programs_Delete_MessageText, AppResources.Programs_Activate_OkText, AppResources.Programs_Activate_CancelText))
      {
        // Deletes the bound item's program; the view stays open if the user declines.
        App.ProgramsData.Delete(DataItem.ProgramNumber);
        this.IsVisible = false;
      }
    }

    public void ProgramName_TextChanged(Object sender, TextChangedEventArgs e)
    {
      // Writing back the old text raises TextChanged again with the shorter value, which passes
      // this check, so the revert does not loop.
      if (e.NewTextValue != null && e.NewTextValue.Length > 10) // Max 10 chars
      {
        Logging.LogMsg("ProgramName_TextChanged {0};{1}", e.NewTextValue, e.OldTextValue);
        (sender as Entry).Text = e.OldTextValue;
      }
    }

    public ProgramPopoverMode PopoverMode
    {
      get
      {
        return this._PopoverMode;
      }
      set
      {
        // Controls are reconfigured only on a real change, so setting the current mode again does
        // nothing.
        if (value != _PopoverMode)
        {
          switch (value)
          {
            case ProgramPopoverMode.ActivateDelete:
              ActivateButton.Text = AppResources.Programs_Available_ActivateText;
              DeleteButton.IsVisible = true;
              ProgramNameEntry.IsVisible = false;
              ProgramNameValueLabel.IsVisible = true;
              ProgramNumberPickerLabel.IsVisible = true;
              ProgramNumberPicker.IsVisible = false;
              ProgramNumberValueLabel.IsVisible = true;
              break;
            case ProgramPopoverMode.Save:
              ActivateButton.Text = AppResources.Programs_Available_SaveText;
              DeleteButton.IsVisible = false;
              ProgramNameEntry.IsVisible = true;
              ProgramNameValueLabel.IsVisible = false;
              ProgramNumberPickerLabel.IsVisible = true;
              ProgramNumberPicker.IsVisible = true;
              // Starts Save mode with program 1 selected.
              ProgramNumberPicker.SelectedIndex = 0;
              ProgramNumberValueLabel.IsVisible = false;
              break;
            case ProgramPopoverMode.Yesterday:
              ActivateButton.Text = AppResources.Programs_Available_ActivateText;
              DeleteButton.IsVisible = false;
              ProgramNameEntry.IsVisible = false;
              ProgramNameValueLabel.IsVisible = true;
              // Yesterday mode hides the number and its caption, showing only the name label.
              ProgramNumberPickerLabel.IsVisible = false;
              ProgramNumberPicker.IsVisible = false;
              ProgramNumberValueLabel.IsVisible = false;
              break;
          }
          _PopoverMode = value;
        }
      }
    }

    public Page ParentPage { get; set; }

    public ProgramsViewModel DataItem
    {
      // Null when the binding context is missing or is not a ProgramsViewModel, and the activate
      // and delete handlers read ProgramNumber from it.
      get { return this.BindingContext as ProgramsViewModel; }
    }

    #region -------------------------------------- UWP Override --------------------------------------

    /// <summary>
    /// Softkeyboard positioning on non-UWP platforms, text color on UWP
    /// </summary>
    void Entry_OnFocused(object sender, Xamarin.Forms.FocusEventArgs e)
    {
      // Outside UWP, the layout moves to the top with a 100-unit top margin while an entry has
      // focus, keeping it above the on-screen keyboard.
      if (Device.RuntimePlatform != "UWP")
      {
        MainLayout.VerticalOptions = LayoutOptions.StartAndExpand;
        MainGrid.VerticalOptions = LayoutOptions.StartAndExpand;
        ButtonGrid.VerticalOptions = LayoutOptions.StartAndExpand;
        MainGrid.Margin = new Thickness(15, 100, 15, 15);
      }
      else // Change to black
      {
        var entry = sender as Xamarin.Forms.Entry;
        if (entry != null)
          entry.TextColor = Color.Black;
      }
    }

    void Entry_OnUnfocused(object sender, Xamarin.Forms.FocusEventArgs e)
    {
      if (Device.RuntimePlatform != "UWP")
      {
        // Restores the centred layout and the even 15-unit margin set before focus.
        MainLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
        MainGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
        ButtonGrid.VerticalOptions = LayoutOptions.CenterAndExpand;
        MainGrid.Margin = new Thickness(15, 15, 15, 15);
      }
      else // Change back to white
      {
        // On UWP the entry goes back to white text after losing focus, undoing the black set on
        // focus.
        var entry = sender as Xamarin.Forms.Entry;
        if (entry != null)
          entry.TextColor = Color.White;
      }
    }

    #endregion

  }
}
