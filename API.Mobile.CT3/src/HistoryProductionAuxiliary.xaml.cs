/*
 * Displays auxiliary-input production history from the shared App.HistoryProductionAuxiliaryData
 * model, with a carousel to switch between daily and weekly data and a picker to choose the input.
 * The constructor starts a day-data subscription, binds the model and attaches model and carousel
 * handlers, and OnDisappearing unsubscribes and detaches them. Each collection change rebuilds the
 * picker and list on the main thread. Carousel moves resubscribe to day or week data, and a house
 * change either rebuilds the carousel items or returns the carousel to the daily item using
 * _resetPosition.
 */
using System;
using System.Collections.Specialized;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
	public partial class HistoryProductionAuxiliary : BasePage
	{                      
		/// <summary>
		/// False means the next SetPicker call is the first since the page appeared, so it attaches
		/// the picker handler without detaching it first; OnAppearing sets it back to false.
		/// </summary>
		bool _pickerSetup = false;
        /// <summary>
        /// Set by HouseChanged just before it moves the carousel to position 0. While set,
        /// PositionChanged ignores items other than index 0, then rebuilds the carousel items once
        /// and clears the flag.
        /// </summary>
        bool _resetPosition = false;
        /// <summary>
        /// Never reset, so one page instance shows the invalid-history alert at most once.
        /// </summary>
        bool _alreadyCalled = false;
        bool IsActive {get; set;}
        
        public HistoryProductionAuxiliary()
		{
            // Not awaited, so the constructor continues while the day data loads.
            App.HistoryProductionAuxiliaryData.SubscribeToDayDataElements().ConfigureAwait(false) ;
            
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.HistoryProductionAuxiliaryData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.HistoryProductionAuxiliaryData.UpdateCarouselItems();
            App.HistoryProductionAuxiliaryData.HeadingText = AppResources.History_Production_AuxiliaryData_Title;
            BindingContext = App.HistoryProductionAuxiliaryData;

            App.HistoryProductionAuxiliaryData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
            // The loading started above may have finished before the handler was attached: show what it brought.
            HistoryProductionData_GeneralListViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            App.HistoryProductionAuxiliaryData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;

            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            GeneralHeaderGrid.BindingContext = App.HistoryProductionAuxiliaryData;
            CarouselProduction.ItemsSource = App.HistoryProductionAuxiliaryData.CarouselItems;
            App.HistoryProductionAuxiliaryData.HouseDataChanged += HouseChanged;
        }       
                
        /// <summary>
        /// Index 1 is the weekly item. For a standard house on that item, day data is resubscribed
        /// and the carousel is sent back to the daily item. The flag is set before Position changes
        /// so that the resulting PositionChanged sees it. In every other case, the items are
        /// rebuilt in place.
        /// </summary>
        async void HouseChanged(object sender, EventArgs e)
        {
            var cI = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;
            
            if(cI.Index == 1 
               && App.HistoryProductionAuxiliaryData.IsStandard)
            {
                await App.HistoryProductionAuxiliaryData.SubscribeToDayDataElements();
                _resetPosition = true;
                CarouselProduction.Position   = 0;
            }
            else
            {                
                App.HistoryProductionAuxiliaryData.UpdateCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionAuxiliaryData.CarouselItems;
                _resetPosition = false;
            }
        }

        bool Callback()
        {
            return true;
        }

        /// <summary>
        /// The alert is shown on the main thread, and the flag is checked there, so repeated events
        /// produce a single alert.
        /// </summary>
        void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        async void AlertMessage()
        {
            string message = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert(AppResources.General_Alert,
                               message,
                               AppResources.GenericPopup_OkButtonText);
            // Runs after the user closes the alert, leaving this page.
            await Navigation.PopToRootAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            _pickerSetup = false;
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null raises ItemSelected again. The null check ends that
            // second call, and the row does not stay highlighted.
            if (HistoryProductionListView.SelectedItem != null)
            {
                HistoryProductionListView.SelectedItem = null;
            }
        }

		async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
		{
            var cI = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // The carousel may pass through other positions on its way to 0 after a house change.
            // Those positions are skipped.
            if (_resetPosition)
            {
                if(cI.Index != 0)
                    return;
                
                App.HistoryProductionAuxiliaryData.UpdateCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionAuxiliaryData.CarouselItems;
                _resetPosition = false;
            }
            
            // Index 0 loads day data and index 1 loads week data. Any other index changes nothing.
            if (cI.Index == 0)  // Daily
            {
                await App.HistoryProductionAuxiliaryData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
            }
            else if (cI.Index == 1)
            {
                await App.HistoryProductionAuxiliaryData.SubscribeToWeekDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
            }
        }

		async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means no item is selected, for example right after Items.Clear, so there is no
            // index to send.
            if (ItemPicker.SelectedIndex == -1)
                return;
            // The cast cannot wrap, because -1 was rejected above.
            await App.HistoryProductionAuxiliaryData.ChangeHistoryIndex((uint)ItemPicker.SelectedIndex);
        }

        void SetPicker()
        {
            if (_pickerSetup == false)
            {                
                _pickerSetup = true;

                SetupPicker(App.HistoryProductionAuxiliaryData.NumberOfAuxiliaryInputs, (int)App.HistoryProductionAuxiliaryData.HistoryIndex, AppResources.History_Production_AuxiliaryData_ItemText);
                
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
                
            }
            else
            {
                // Detaching during the rebuild stops Clear and the SelectedIndex assignment from
                // sending ChangeHistoryIndex for the index the model already holds.
                ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;

                SetupPicker(App.HistoryProductionAuxiliaryData.NumberOfAuxiliaryInputs, (int)App.HistoryProductionAuxiliaryData.HistoryIndex, AppResources.History_Production_AuxiliaryData_ItemText);
                
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }

        void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
        {
            ItemPicker.Items.Clear();
            // Labels are numbered from 1 but picker indexes start at 0. For example, with 3 inputs
            // the items are "text 01", "text 02" and "text 03", and index 0 is "text 01".
            for (var i = 1; i <= numberOfItems; i++)
            {
                ItemPicker.Items.Add(pickerResourceText + " " + (i).ToString("00"));
            }
            ItemPicker.SelectedIndex = selectedIndex;
        }

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
            // Not awaited, so the page finishes disappearing while the unsubscribe is still
            // running.
            App.HistoryProductionAuxiliaryData.UnsubscribeAndLeave().ConfigureAwait(false);
            
			App.HistoryProductionAuxiliaryData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
            App.HistoryProductionAuxiliaryData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionAuxiliaryData.HouseDataChanged -= HouseChanged;

            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
        }

        void HistoryProductionData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The collection may change off the UI thread, so the picker and list are updated
                // through the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetPicker();
                    HistoryProductionListView.ItemsSource = App.HistoryProductionAuxiliaryData.SortedDataItems;
                });
            }
            catch
            {
            }
        }
    }
}
