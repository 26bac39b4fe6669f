/*
 * Lets a sprinkler ventilation settings page switch between its general and control tables, and
 * detaches the page when it leaves the screen. Each tab handler shows one table and hides the
 * other. OnDisappearing removes the page's handlers from the shared App data object, the picker,
 * the tab buttons and each tappable cell. It then ends the data subscription and resets the shared
 * state.
 */
namespace API.Mobile.CT3 {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class VentilationSettingsSprinkler : BasePage {
        
        private void btnControlClicked(object sender, EventArgs e) {
            // This acts unless the control table is already the only one shown. For example,
            // general visible and control hidden gives true, so the two tables swap.
            if (this.GeneralTable.IsVisible || !this.ControlTable.IsVisible) {
                this.GeneralTable.IsVisible = false;
                this.ControlTable.IsVisible = true;
            }
        }
        
        private void btnGeneralClicked(object sender, EventArgs e) {
            // This mirrors the control tab check: nothing changes when the general table is
            // already shown alone.
            if (this.GeneralTable.IsVisible == false || this.ControlTable.IsVisible) {
                this.ControlTable.IsVisible = false;
                this.GeneralTable.IsVisible = true;
            }
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            // Removing a newly created delegate works because delegates compare equal by target
            // and method. Handlers left on the App data object would keep calling into this page
            // after it disappears.
            App.VentilationSettingsSprinklerData.NumberOfChanged -= new API.Mobile.CT3.Model.VentilationSettings.VentilationSettingsSprinklerData.NumberOfChangedHandler(this.VentilationSettingsSprinklerData_NumberOfChanged);
            App.VentilationSettingsSprinklerData.HouseDataChanged -= new API.Mobile.CT3.Model.BaseModel.HouseDataChangedEvent(this.VentilationSettingsSprinklerData_HouseDataChanged);
            this.SprinklerPicker.SelectedIndexChanged -= new System.EventHandler(this.SprinklerPicker_SelectedIndexChanged);
            this.btnControl.Clicked -= new System.EventHandler(this.btnControlClicked);
            this.btnGeneral.Clicked -= new System.EventHandler(this.btnGeneralClicked);
            this.InitialWaterOnTimeViewCell.Tapped -= new System.EventHandler(this.InitialWaterOnTimeViewCell_Tapped);
            this.RepetitionRateViewCell.Tapped -= new System.EventHandler(this.RepetitionRateViewCell_Tapped);
            this.CheckRateViewCell.Tapped -= new System.EventHandler(this.CheckRateViewCell_Tapped);
            this.FlushAtForViewCell.Tapped -= new System.EventHandler(this.FlushAtForViewCell_Tapped);
            this.DisableAboveRHViewCell.Tapped -= new System.EventHandler(this.DisableAboveRHViewCell_Tapped);
            this.AllowFromToViewCell.Tapped -= new System.EventHandler(this.AllowFromToViewCell_Tapped);
            this.NotAllowedBelowViewCell.Tapped -= new System.EventHandler(this.NotAllowedBelowViewCell_Tapped);
            this.WaterIncreaseViewCell.Tapped -= new System.EventHandler(this.WaterIncreaseViewCell_Tapped);
            this.MaxWaterOnAllowedViewCell.Tapped -= new System.EventHandler(this.MaxWaterOnAllowedViewCell_Tapped);
            this.ExtraAgressiveAboveViewCell.Tapped -= new System.EventHandler(this.ExtraAgressiveAboveViewCell_Tapped);
            this.ExtraAgressiveBelowViewCell.Tapped -= new System.EventHandler(this.ExtraAgressiveBelowViewCell_Tapped);
            // The returned task is not awaited, so the flags below are reset before unsubscribing
            // finishes.
            App.VentilationSettingsSprinklerData.Unsubscribe().ConfigureAwait(false);
            App.VentilationSettingsSprinklerData.Subscribed = false;
            App.VentilationSettingsSprinklerData.SelectedIndex = 0;
        }
    }
}
