/*
 * Shows the history menu for the current house from App.HistoryMainData and routes each selected
 * row. The selection handler, the collection handler and the data subscription are attached when
 * the page appears and removed when it disappears. A row with Index 3 resets history data after a
 * confirmation. Every other row pushes a new page of the row's TargetType.
 */
#region

using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.AppScreens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;

#endregion

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryMain : BasePage
    {
        public HistoryMain()
        {
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.HistoryMainData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.HistoryMainData.HeadingText = AppResources.History_MainScreenTitle;
            BindingContext = App.HistoryMainData;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            HistoryMainListView.ItemSelected += OnItemSelected;
            App.HistoryMainData.CollectionChanged += HistoryMainData_GeneralListViewCollectionChanged;
            App.HistoryMainData.Subscribe().ConfigureAwait(false);
        }

    

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            HistoryMainListView.ItemSelected -= OnItemSelected;
            App.HistoryMainData.CollectionChanged -= HistoryMainData_GeneralListViewCollectionChanged;
            App.HistoryMainData.Unsubscribe().ConfigureAwait(false);
        }

        #region Page Events

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedItem = e.SelectedItem as HistoryCellItem;

            if (selectedItem == null)
            {
                return;
            }

            if (selectedItem.Index == 3)
            {
                if (await DisplayAlert("Warning!", "All History data will be lost. Continue?", AppResources.Yes, AppResources.No))
                {
                        string SelectedAction;
                        try
                        {
                            System.Version CurrentVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion
                                                            ?? new System.Version(0, 0, 0, 0);
                            if (CurrentVersion.Major >= 3 && CurrentVersion.Revision > 316)
                            {
                                SelectedAction = await DisplayActionSheet("Send Change To:", "Cancel", null, "Current House", "All Houses");
                            }
                            else
                                SelectedAction = "Current House";
                        }
                        catch
                        {
                            SelectedAction = "Current House";
                        }

                        // Cancel, or any other result from the sheet, matches neither case, so
                        // nothing is reset.
                        switch (SelectedAction)
                        {
                            case "Current House":
                                await App.HistoryMainData.Reset(false);
                                break;

                            case "All Houses":
                                await App.HistoryMainData.Reset(true);
                                break;

                            default:
                                break;
                        }

                }
            }
            else
            {

                // TargetType must be a Page type with a public parameterless constructor, or
                // CreateInstance or the cast throws.
                await Navigation.PushAsync((Page)Activator.CreateInstance(selectedItem.TargetType));
            }

            // Clearing the selection after either branch lets the same row be chosen again.
            // Setting SelectedItem to null raises this handler once more, and that call returns at
            // the null check.
            HistoryMainListView.SelectedItem = null;
        }

        private void HistoryMainData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The whole list is pointed again at MenuItems rather than patched, and this
                    // runs on the main thread.
                    HistoryMainListView.ItemsSource = App.HistoryMainData.MenuItems;
                });
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
