/*
 * Shows the shared ProgramsData model as a list page. The constructor points the base page, the
 * house selector and the binding context at that model. Tapping a row or the save button opens the
 * shared ProgramEditor popover in a mode chosen by the handler. The model's subscription starts
 * when the page appears and stops when it disappears.
 */
using System;

using API.Mobile.CT3.App_Screens.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class Programs : BasePage
    {
        public Programs()
        {
            BaseModel = App.ProgramsData;
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.ProgramsData);

            HouseSelectorView = HouseSelector;

            DisconnectedView = DisconnectView;

            App.ProgramsData.HeadingText = Resx.AppResources.Programs_MainScreen_Title;

            BindingContext = App.ProgramsData;

            ProgramEditor.ParentPage = this;

            ListViewPrograms.ItemTapped += ListViewPrograms_ItemTapped;
        }

        private void ListViewPrograms_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Logging.LogMsg(LogLevel.Info, e.Item.GetType().ToString());
            Logging.LogMsg(LogLevel.Info, e.Item.ToString());
            ProgramEditor.BindingContext = e.Item;

            // Program number 7 opens the editor in Yesterday mode, and every other program number
            // gets the activate/delete actions.
            if(((e.Item as Model.Programs.ProgramsViewModel).ProgramNumber == 7))
            {
                ProgramEditor.PopoverMode = ProgramPopoverMode.Yesterday;
            }
            else
            {
                ProgramEditor.PopoverMode = ProgramPopoverMode.ActivateDelete;
            }

                

            ProgramEditor.IsVisible = true;
            // Clearing the selection means no row stays highlighted once the editor is shown.
            ListViewPrograms.SelectedItem = null;
        }

        private void SaveButton_Clicked(object sender, EventArgs e)
        {
            ProgramEditor.PopoverMode = ProgramPopoverMode.Save;
            ProgramEditor.IsVisible = true;
        }

        protected override void OnAppearing()
        {
            // The returned task is not awaited, so the page appears without waiting for the
            // subscription to finish.
            App.ProgramsData.Subscribe().ConfigureAwait(false);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            App.ProgramsData.Unsubscribe().ConfigureAwait(false);
            base.OnDisappearing();
        }

    }
}
