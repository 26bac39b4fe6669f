/*
 * Drives the cool pad settings screen over the shared App.VentilationSettingsCoolPadPageData
 * object. That object is the binding context and is also registered with the house selector. The
 * constructor fills the type picker from the type collection, restores the stored selection and
 * equipment flags, and only then subscribes to picker changes. From then on
 * CoolPadPickerSelectedIndexChanged recomputes the flags and the current CoolPadItem whenever the
 * user picks a type. Two buttons switch between the general and control tables, side note taps
 * open warning dialogs with fixed texts, and value taps load one setting into one of three editor
 * views.
 */
using System;

using API.Mobile.CT3.Converters;
using API.Mobile.CT3.Model.VentilationSettings;
using API.Mobile.CT3.Model.VentilationSettings.VentilationData.DataItemTypes;
using API.Mobile.CT3.Shared.Enums;
using API.Mobile.CT3.Shared.Model;
using System.Linq;
using API.Mobile.CT3.Resx;
using StorageManager;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsCoolPad : BasePage
    {
        public VentilationSettingsCoolPad()
        {
            // InitializeComponent must run first, because the named views such as HouseSelector,
            // CoolPadPicker, DisconnectView, the tables and the editors are null until it does.
            InitializeComponent();
            this.HouseSelectorView = HouseSelector;
            HouseSelector.BaseDataModels.Add(App.VentilationSettingsCoolPadPageData);
            this.DisconnectedView = DisconnectView;

            // Picker rows follow the collection's order, so a picker index is also an index into
            // CoolPadTypesCollection, which the CoolPadItem lookup below relies on.
            App.VentilationSettingsCoolPadPageData.CoolPadTypesCollection.ToObservableCollection().ToList().ForEach(x =>
            {
                CoolPadPicker.Items.Add(x.Description);
            });
            
            App.VentilationSettingsCoolPadPageData.HeadingText = AppResources.VentilationSettings_VentilationUnderConstruction;
            
            // The index is set before the change handler is attached, so restoring it does not run
            // CoolPadPickerSelectedIndexChanged. The equipment flags are instead derived below
            // from the stored index together with EquipmentSelectedId.
            CoolPadPicker.SelectedIndex = App.VentilationSettingsCoolPadPageData.CoolPadTypeSelectedIndex;
            // Each flag is true only when both stored values match a fixed pair: index 1 with id
            // 1, 2 with 0, 3 with 3, or 4 with 2. For example, index 2 with EquipmentSelectedId 0
            // sets Equipment_2, while index 2 with id 1 leaves all four false.
            App.VentilationSettingsCoolPadPageData.Equipment_1 =  App.VentilationSettingsCoolPadPageData.CoolPadTypeSelectedIndex == 1 && App.VentilationSettingsCoolPadPageData.EquipmentSelectedId == 1 ? true :false;

            App.VentilationSettingsCoolPadPageData.Equipment_2 =  App.VentilationSettingsCoolPadPageData.CoolPadTypeSelectedIndex == 2 && App.VentilationSettingsCoolPadPageData.EquipmentSelectedId == 0 ? true :false;
            
            App.VentilationSettingsCoolPadPageData.Equipment_3 =  App.VentilationSettingsCoolPadPageData.CoolPadTypeSelectedIndex == 3 && App.VentilationSettingsCoolPadPageData.EquipmentSelectedId == 3 ? true :false;
            
            App.VentilationSettingsCoolPadPageData.Equipment_4 =  App.VentilationSettingsCoolPadPageData.CoolPadTypeSelectedIndex == 4 && App.VentilationSettingsCoolPadPageData.EquipmentSelectedId == 2 ? true :false;
            
            CoolPadPicker.SelectedIndexChanged += CoolPadPickerSelectedIndexChanged;
            // Falls back to the first type when the picker reports -1 for no selection; ElementAt
            // then needs the collection to hold at least one item.
            var selectedIndex = CoolPadPicker?.SelectedIndex > -1 ? CoolPadPicker.SelectedIndex : 0;

            App.VentilationSettingsCoolPadPageData.CoolPadItem = App.VentilationSettingsCoolPadPageData.CoolPadTypesCollection.ElementAt(selectedIndex);
            // The binding context is assigned after the model values above are written, so the
            // first binding pass sees them.
            BindingContext = App.VentilationSettingsCoolPadPageData;


            // The page opens on the general table with every editor hidden.
            GeneralTableShow();
           
        }

        /// <summary>
        /// Runs on each user change of the picker and sets Equipment_1_2_3_Visible. It leaves
        /// exactly one Equipment flag set for indexes 1 to 4 and none for any other index, then
        /// looks up the matching cool pad type by description and returns to the general table.
        /// Example: choosing index 3 hides the Equipment_1_2_3 group, sets only Equipment_3 and
        /// makes CoolPadItem the type whose Description equals the picked text.
        /// </summary>
        private void CoolPadPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            switch (((Picker)sender).SelectedIndex)
            {
                // Only index 1 shows the group; index 2 and every other index hide it.
                case 1:  App.VentilationSettingsCoolPadPageData.Equipment_1_2_3_Visible = true;
                    break;
                case 2:
                    App.VentilationSettingsCoolPadPageData.Equipment_1_2_3_Visible = false;
                    break;
                default:  App.VentilationSettingsCoolPadPageData.Equipment_1_2_3_Visible = false;
                    break;
            }
            // All four flags are cleared first, so switching types never leaves a flag from the
            // previous choice set.
            App.VentilationSettingsCoolPadPageData.Equipment_1 = false;
            App.VentilationSettingsCoolPadPageData.Equipment_2 = false;
            App.VentilationSettingsCoolPadPageData.Equipment_3 = false;
            App.VentilationSettingsCoolPadPageData.Equipment_4 = false;
            switch (((Picker)sender).SelectedIndex)
            {
                case 1:  App.VentilationSettingsCoolPadPageData.Equipment_1 = true;
                    break;
                case 2: App.VentilationSettingsCoolPadPageData.Equipment_2 = true;
                    break;
                case 3:  App.VentilationSettingsCoolPadPageData.Equipment_3 = true;
                    break;
                case 4: App.VentilationSettingsCoolPadPageData.Equipment_4 = true;
                    break;
                default:
                    App.VentilationSettingsCoolPadPageData.Equipment_1 = false;
                    App.VentilationSettingsCoolPadPageData.Equipment_2 = false;
                    App.VentilationSettingsCoolPadPageData.Equipment_3 = false;
                    App.VentilationSettingsCoolPadPageData.Equipment_4 = false;
                    break;
            }
            

            // Matches on the displayed text rather than the index. FirstOrDefault yields null when
            // no description equals SelectedItem, and if two types share a description the first
            // one in the collection wins.
            var item = App.VentilationSettingsCoolPadPageData.CoolPadTypesCollection.Where(x => x.Description == (string)((Picker)sender).SelectedItem).FirstOrDefault();
            App.VentilationSettingsCoolPadPageData.CoolPadItem = item;
            // Changing the type always returns the page to the general table, closing any open
            // editor.
            GeneralTableShow();
        }

        /// <summary>
        /// Gives the same visibility as GeneralTableShow: the general table alone, with the control
        /// table and all three editors hidden.
        /// </summary>
        private void btnGeneral_OnClicked(object sender, EventArgs e)
        {
            GeneralTable.IsVisible = true;
            ControlTable.IsVisible = false;
            SingleNumericEditor.IsVisible = false;
            ClocksDoubleTimeEditor.IsVisible = false;
            ClocksTimeEditor.IsVisible = false;
        }
        private void btnControl_OnClicked(object sender, EventArgs e)
        {
          
            ControlTableShow();
        }

        /// <summary>
        /// All five views are set on every call, so whichever editor was open is closed when
        /// switching tables.
        /// </summary>
        private void GeneralTableShow()
        {
            GeneralTable.IsVisible = true;
            ControlTable.IsVisible = false;
            SingleNumericEditor.IsVisible = false;
            ClocksDoubleTimeEditor.IsVisible = false;
            ClocksTimeEditor.IsVisible = false;
        }

        private void ControlTableShow()
        {
            GeneralTable.IsVisible = false;
            ControlTable.IsVisible = true;
            SingleNumericEditor.IsVisible = false;
            ClocksDoubleTimeEditor.IsVisible = false;
            ClocksTimeEditor.IsVisible = false;
        }
        #region Side Note Events

        /// <summary>
        /// Each side note handler awaits ShowWarningDialogAsync with one fixed text taken from
        /// SideNoteConverter.Instance.
        /// </summary>
        private async void OnDisableAboveRHSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolPadDisableRH);
        }
        private async void OnAllowFromSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadAllowFromToSettings);
        }
        private async void OnDoNotAllowCoolPadToGoBelowSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadNoGoBelow);
        }
        private async void OnCurrentWaterSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadCurrentWaterOntime);
        }
        private async void OnMaxWaterOnSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadIncreaseDecTime);
        }
        private async void OnExtraAggressiveIfAboveSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.ExtraAggressiveIfAbove);
        }
        private async void OnExtraAggressiveIfBelowSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.ExtraAggressiveIfBelow);
        }
        private async void OnWaterPreFillSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadPreFill);
        }
        private async void OnTimeToWetDryPadSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadWetDryPad);
        }
        private async void OnRepetitionRateSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadWaterOn);
        }
        private async void OnCheckTempEverySideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadCheckTemp);
        }
        private async void OnFlushCoolPadSideNoteTapped(object sender, EventArgs e)
        {
            await ShowWarningDialogAsync(SideNoteConverter.Instance.CoolpadFlushCoolpad);
        }

        #endregion

        #region Editor Event Handlers

        /// <summary>
        /// Each value tap hands one setting object from the shared page data to an editor view.
        /// SingleNumericEditor, ClocksDoubleTimeEditor or ClocksTimeEditor is chosen per setting.
        /// </summary>
        private async void CoolPadOutputsDisabledAboveRHValueOnTapped(object sender, EventArgs e)
        {
            await SingleNumericEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.DisableOutputAboveRH);
        }
    
        /// <summary>
        /// The from and until settings both use ClocksDoubleTimeEditor, each with its own setting
        /// object.
        /// </summary>
        private async void AllowCoolPadFromValueOnTapped(object sender, EventArgs e)
        {
            await ClocksDoubleTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.AllowCoolPadFrom);
        }
        
         
        private async void AllowCoolPadToValueOnTapped(object sender, EventArgs e)
        {
            await ClocksDoubleTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.AllowCoolPadUntil);
        }
        
        
        
        private async void DoNotAllowCoolPadToGoBelowValueOnTapped(object sender, EventArgs e)
        {
            await SingleNumericEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.DoNotAllowCoolPadToGoBelowValue);
        }
   
       
        private async void CurrentWaterOnTimeValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.CurrentWaterOnTimeValue);
        }
        
        
        private async void WaterIncreaseDecreaseTimeValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.IncreaseOrDecreaseWaterAfterValue);
        }
        
        
        private async void MaximumWaterOnAllowedValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.MaximumWaterOnAllowed);
        }
         
        
        /// <summary>
        /// Does nothing while the selected cool pad type has Id 1, so that type cannot open this
        /// value. It reads CoolPadItem.Id, so it depends on CoolPadItem not being null.
        /// </summary>
        private async void ExtraAggressiveIfAboveValueOnTapped(object sender, EventArgs e)
        {
            if(App.VentilationSettingsCoolPadPageData.CoolPadItem.Id != 1)
                await SingleNumericEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.ExtraAggressiveIfAbove);
        }
         
        
        /// <summary>
        /// Uses the same Id 1 check as the above-threshold handler.
        /// </summary>
        private async void ExtraAggressiveIfBelowValueOnTapped(object sender, EventArgs e)
        {
            if(App.VentilationSettingsCoolPadPageData.CoolPadItem.Id != 1)
                await SingleNumericEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.ExtraAggressiveIfBelow);
        }
        
        
        private async void WaterPreFillTimeValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.WaterPreFillTime);
        }
         
        
        private async void TimetoWetDryPadValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.TimetoWetDryPad);
        }
        
        
        private async void RepetitionRateValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.RepetitionRate);
        }
        
         
        private async void CheckTempEveryValueOnTapped(object sender, EventArgs e)
        {
            await ClocksTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.CheckTempEvery);
        }
         
        
        /// <summary>
        /// The flush time uses the double time editor, while FlushCoolPadFor below uses the numeric
        /// editor.
        /// </summary>
        private async void FlushCoolPadAtValueOnTapped(object sender, EventArgs e)
        {
            await ClocksDoubleTimeEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.FlushCoolPadAt);
        }
         
        
        private async void FlushCoolPadForValueOnTapped(object sender, EventArgs e)
        {
            await SingleNumericEditor.LoadValueData(App.VentilationSettingsCoolPadPageData.FlushCoolPadFor);
        }
        #endregion



    }
}
