/*
 * Runs the cool pad settings page's teardown, its picker of cool pads and its two-tab view.
 * Picking an item rebinds the page to that entry of the shared App data and records its index
 * there, while the Control and General buttons each show one table and hide the other.
 */
using API.Mobile.CT3.Model.VentilationSettings;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{

    public partial class VentilationSettingsCoolPad : BasePage
    {
        protected override void OnDisappearing()
        {
            // The returned task is not awaited, so the rest of the teardown runs without waiting
            // for the unsubscribe to finish.
            App.VentilationSettingsCoolPadData.Unsubscribe().ConfigureAwait(false);
            App.VentilationSettingsCoolPadData.subscibed = false;
            // After the reset, SelectedIndex points at the first cool pad, not the last one
            // viewed.
            App.VentilationSettingsCoolPadData.SelectedIndex = 0;
            WaterPrefillViewCell.Tapped -= WaterPrefillViewCell_Tapped;
            WetDryPadViewCell.Tapped -= WetDryPadViewCell_Tapped;
            RepetitionRateViewCell.Tapped -= RepetitionRateViewCell_Tapped;
            CheckRateViewCell.Tapped -= CheckRateViewCell_Tapped;
            FlushAtForViewCell.Tapped -= FlushAtForViewCell_Tapped;
            btnControl.Clicked -= btnControlClicked;
            btnGeneral.Clicked -= btnGeneralClicked;
            DisableAboveRHViewCell.Tapped -= DisableAboveRHViewCell_Tapped;
            AllowFromToViewCell.Tapped -= AllowFromToViewCell_Tapped;
            NotAllowedBelowViewCell.Tapped -= NotAllowedBelowViewCell_Tapped;
            WaterIncreaseViewCell.Tapped -= WaterIncreaseViewCell_Tapped;
            MaxWaterOnAllowedViewCell.Tapped -= MaxWaterOnAllowedViewCell_Tapped;
            ExtraAgressiveAboveViewCell.Tapped -= ExtraAgressiveAboveViewCell_Tapped;
            ExtraAgressiveBelowViewCell.Tapped -= ExtraAgressiveBelowViewCell_Tapped;
            CoolPadPicker.SelectedIndexChanged -= CoolPadPicker_SelectedIndexChanged;
            // Removing this handler drops the shared App data's reference to this page's method.
            App.VentilationSettingsCoolPadData.NumberOfChanged -= VentilationSettingsCoolPadData_NumberOfChanged;

            base.OnDisappearing();
        }

        private void CoolPadPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picker reports -1 when nothing is selected, and the guard keeps Data from being
            // indexed with it. Picking item 2 binds Data[2] and stores 2.
            if (CoolPadPicker.SelectedIndex != -1)
            {
                BindingContext = App.VentilationSettingsCoolPadData.Data[CoolPadPicker.SelectedIndex];
                App.VentilationSettingsCoolPadData.SelectedIndex = CoolPadPicker.SelectedIndex;
            }
        }

        private void btnControlClicked(object sender, EventArgs e)
        {
            // Both tables visible or both hidden also pass, and either way Control ends shown and
            // General hidden.
            if (GeneralTable.IsVisible || !ControlTable.IsVisible)
            {
                GeneralTable.IsVisible = false;
                ControlTable.IsVisible = true;
            }
        }

        private void btnGeneralClicked(object sender, EventArgs e)
        {
            if (!GeneralTable.IsVisible || ControlTable.IsVisible)
            {
                ControlTable.IsVisible = false;
                GeneralTable.IsVisible = true;
            }
        }
    }
}
