using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryProductionEggProduction : BasePage
	{
		/// <summary>
		/// Cleared on every OnAppearing so the first collection change after returning builds the
		/// picker and attaches its handler again.
		/// </summary>
		bool _pickerSetup;
		/// <summary>
		/// Set when a house change moves the carousel back to position 0; PositionChanged ignores
		/// moves until the Day item (index 0) is reached, then rebuilds the items and clears this.
		/// </summary>
		bool _resetPosition;
		/// <summary>
		/// Never cleared once set, so this page instance shows the invalid-data alert at most once
		/// even if the event fires repeatedly.
		/// </summary>
		bool _alreadyCalled;
		/// <summary>
		/// True only while the runtime view (index 2) is shown; collection changes then refresh the
		/// picker and runtime list instead of the general list.
		/// </summary>
		bool _pickerIsVisible;
		bool IsActive { get; set; }

		public HistoryProductionEggProduction()
		{
			// This is needed to init the code behind page. It calls InitializeComponent() found in the auto-generated xaml.cs file. This is normally done via the constructor in xamarin
			InitializeComponent();

			// The house selector is given this page's data model, which is the source of
			// HouseDataChanged.
			HouseSelector.BaseDataModels.Add(App.HistoryProductionEggProductionData);
			HouseSelectorView = HouseSelector;

			// This is a unique thing. I don't particularly like it, but it will work for now.
			// So, I used to set these in each custom control's constructor. Now that I am using the XAML compiler and 'x:Name' attribute makes named control accesible in code behind.
			// This is never called when I set these directly in each control. Don't get me wrong, it was nice being able to do this, but I don't think it's worth the efford to get it to work in XAML.
			// Instead, I'll just explicitly pass the variables here in the constructor themselves... Only real difference really is now we have to wait for the
			// InitializeComponen() to finish then pass the variables or else all these objects have nulls.
			DisconnectedView = DisconnectView;

			// Update the data here so we only need to do it once
			App.HistoryProductionEggProductionData.UpdateCarouselItems();
			App.HistoryProductionEggProductionData.HeadingText = AppResources.History_EggProduction_Day_Title;

			// Set the visibility based on the default index. Needs to match the starting carousel index found on the base data class
			RunTimeHeaderGrid.IsVisible = false;
			// These four visibilities must match the carousel's starting item (Day, index 0);
			// PositionChanged sets the same values for index 0.
			GeneralHeaderGrid.IsVisible = true;
			EggRuntimeSwitchListView.IsVisible = false;
			HistoryProductionListView.IsVisible = true;

			///.... BindingContext, 
			// Passes the binding context to all child objects and/or sibling objects. 
			// This means this can be any ViewModel we want. This object will be set for BindingContexct of all the items in this page. A few things we need to cover the editing of individual controls BindingContext's. 
			BindingContext = App.HistoryProductionEggProductionData;

			// We bind each individual controls BindingContext that needs data binding, bindable properties in this class
			GeneralHeaderGrid.BindingContext = App.HistoryProductionEggProductionData;
			
			// Set up the carousel ItemSource
			CarouselProduction.ItemsSource = App.HistoryProductionEggProductionData.CarouselItems;	

			// Subscribed in the constructor, removed in OnDisappearing and added again in
			// OnAppearing.
			App.HistoryProductionEggProductionData.HouseDataChanged += HouseChanged;
		}

		/// <summary>
		/// Index 1 with IsStandard and index 2 with IsCT2 send the carousel back to Day; any other
		/// non-zero index keeps its place with rebuilt items; at Day the items are replaced and the
		/// ItemsSource is reassigned on the main thread.
		/// </summary>
		private async void HouseChanged(object sender, System.EventArgs e)
		{
			// We grab the object that is the current item in the carousel. When we don't have the UI effect of having this page only appear when the carousel item is the Day, we can use this.
			HistoryProductionCarouselItem _CarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

			// We add this here to prevent the carousel from changing index when the page is already on the same index and the obj was changed.
			// We need to do manual subscription and unsubscription because to be able to keep the conect button active and subscribing when we change houses
			if (_CarouselItem.Index == 1 && App.HistoryProductionEggProductionData.IsStandard)
			{

				// Awaited on the captured context so the carousel position is set on the UI thread.
				await App.HistoryProductionEggProductionData.SubscribeToDayDataElements();
				// Set before assigning Position, so a PositionChanged raised synchronously by that
				// assignment sees the new flag value.
				_resetPosition = true;
				CarouselProduction.Position = 0;
			
			}
			else if (_CarouselItem.Index == 2 &&  App.HistoryProductionEggProductionData.IsCT2)
			{
				_resetPosition = true;
				CarouselProduction.Position = 0;
			}
			else if (_CarouselItem.Index != 0 )
			{
				App.HistoryProductionEggProductionData.UpdateCarouselItems();
				_resetPosition = false;
			}
			else
			{
				App.HistoryProductionEggProductionData.ReplaceCarouselItems();
				Device.BeginInvokeOnMainThread(() => { CarouselProduction.ItemsSource = App.HistoryProductionEggProductionData.CarouselItems; });

				_resetPosition = false;
			}

			
		}

		bool Callback() { return true; }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Not awaited; the Day subscription starts and OnAppearing returns before it
			// completes.
			App.HistoryProductionEggProductionData.SubscribeToDayDataElements().ConfigureAwait(false);

			App.HistoryProductionEggProductionData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
			// The loading started above may have finished before the handler was attached: show what it brought.
			HistoryProductionData_GeneralListViewCollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));

			// These subscriptions are undone in OnDisappearing, so each visit adds exactly one
			// handler of each.
			App.HistoryProductionEggProductionData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
			CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
			App.HistoryProductionEggProductionData.HouseDataChanged -= HouseChanged;
			App.HistoryProductionEggProductionData.HouseDataChanged += HouseChanged;

			// Needed because this way it can unsubscribe or subscribe correctly
			_pickerSetup = false;


		}

		// Alert dialogue switches pages so this event is raied before the view is freed so no object is disposed
		void CurrentHistoryProductionIsInvalid(object sender, System.EventArgs e)
		{
			// The invalid event can be raised off the UI thread; the alert and the _alreadyCalled
			// check both run on the main thread, so the check cannot race with itself.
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
			// Reads the current house name when the alert is built, after the data was reported
			// invalid.
			var _Message = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
			await DisplayAlert(AppResources.General_Alert, _Message, AppResources.GenericPopup_OkButtonText);
			// Returns to the root page only after the user dismisses the alert.
			await Navigation.PopToRootAsync();
		}

		void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection raises ItemSelected again with null, which this check
			// ignores.
			if (HistoryProductionListView.SelectedItem != null)
				HistoryProductionListView.SelectedItem = null;
		}

		async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
		{
			//Now we need to rest this back to day onces the house has been changed
			HistoryProductionCarouselItem _CarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

			// While a reset is pending, every position except 0 is skipped so intermediate
			// carousel moves do not subscribe to Week or runtime data.
			if (_resetPosition)
			{
				// We found ourslefs on a new house so now we are reseting this one back to position 0
				if (_CarouselItem.Index == 0)
				{
					App.HistoryProductionEggProductionData.ReplaceCarouselItems();
					CarouselProduction.ItemsSource = App.HistoryProductionEggProductionData.CarouselItems;
					_resetPosition = false;
				}
				else
				{
					return;
				}
			}


			// The only diff for this page is we change the title and update the list based on what data is on the current carousel
			if (_CarouselItem.Index == 0)
			{
				RunTimeHeaderGrid.IsVisible = false;
				GeneralHeaderGrid.IsVisible = true;
				EggRuntimeSwitchListView.IsVisible = false;
				HistoryProductionListView.IsVisible = true;
				_pickerIsVisible = false;
				App.HistoryProductionEggProductionData.ChangeHeadingText(AppResources.History_EggProduction_Day_Title);
				// Day and Week both reset HistoryIndex to 0 before subscribing; the runtime view
				// keeps the counter chosen in the picker.
				await App.HistoryProductionEggProductionData.ChangeHistoryIndex(0);
				await App.HistoryProductionEggProductionData.SubscribeToDayDataElements();
				HistoryProductionListView.ItemsSource = App.HistoryProductionEggProductionData.SortedDataItems;
			}
			else if (_CarouselItem.Index == 1)
			{

				RunTimeHeaderGrid.IsVisible = false;
				GeneralHeaderGrid.IsVisible = true;
				EggRuntimeSwitchListView.IsVisible = false;
				HistoryProductionListView.IsVisible = true;
				_pickerIsVisible = false;
				App.HistoryProductionEggProductionData.ChangeHeadingText(AppResources.History_EggProduction_Week_Title);
				await App.HistoryProductionEggProductionData.ChangeHistoryIndex(0);
				await App.HistoryProductionEggProductionData.SubscribeToWeekDataElements();
				HistoryProductionListView.ItemsSource = App.HistoryProductionEggProductionData.SortedDataItems;
			}
			else if (_CarouselItem.Index == 2 )
			{
				RunTimeHeaderGrid.IsVisible = true;
				GeneralHeaderGrid.IsVisible = false;
				EggRuntimeSwitchListView.IsVisible = true;
				HistoryProductionListView.IsVisible = false;
				_pickerIsVisible = true;
				App.HistoryProductionEggProductionData.ChangeHeadingText(AppResources.History_EggProduction_RuntimeSwitch_Title);
				// Awaited without ConfigureAwait(false), so the list assignments below run back on
				// the UI thread.
				await App.HistoryProductionEggProductionData.SubscribeToEggRuntimeDataElements();
				EggRuntimeSwitchListView.BindingContext = App.HistoryProductionEggProductionData.SortedDataItems;
				EggRuntimeSwitchListView.ItemsSource = App.HistoryProductionEggProductionData.SortedDataItems;
				
			}
		}	

		void Picker_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 while Items is being cleared or nothing is selected; returning
			// here prevents an overflowing uint cast.
			if (ItemPicker.SelectedIndex == -1)
			{
				return;
			}

			App.HistoryProductionEggProductionData.HistoryIndex = (uint)ItemPicker.SelectedIndex;
		}

		void SetPicker()
		{
			//This loads the picker for the first time
			if (!_pickerSetup)
			{
				_pickerSetup = true;

				// Picker entries are built from NumberOfEggCounters, e.g. 3 counters gives "<text>
				// 01", "<text> 02", "<text> 03".
				SetupPicker(App.HistoryProductionEggProductionData.NumberOfEggCounters, (int)App.HistoryProductionEggProductionData.HistoryIndex, AppResources.History_EggProduction_RuntimeSwitch_ItemText);

				ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}
			// This sets it when new data arrives. Unsubscribes first to not trigger a crash and have the item tapped with the old value
			else
			{
				// Detached while the items are rebuilt so Clear and the SelectedIndex assignment
				// do not write HistoryIndex back to the model.
				ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
				SetupPicker(App.HistoryProductionEggProductionData.NumberOfEggCounters, (int)App.HistoryProductionEggProductionData.HistoryIndex, AppResources.History_EggProduction_RuntimeSwitch_ItemText);
				ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}
		}

		void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
		{
			ItemPicker.Items.Clear();

			for (int i = 1; i <= numberOfItems; ++i)
			{
				// The "00" format pads to two digits, so 9 becomes "09" and 12 stays "12".
				ItemPicker.Items.Add(pickerResourceText + " " + i.ToString("00"));
			}

			// A HistoryIndex at or above numberOfItems is out of range for the rebuilt list.
			ItemPicker.SelectedIndex = selectedIndex;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Not awaited; the unsubscribe runs while the handlers below are removed.
			App.HistoryProductionEggProductionData.UnsubscribeAndLeave().ConfigureAwait(false);

			App.HistoryProductionEggProductionData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
			App.HistoryProductionEggProductionData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;

			CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
			App.HistoryProductionEggProductionData.HouseDataChanged -= HouseChanged;
		}

		void HistoryProductionData_GeneralListViewCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			try
			{
				// The collection can change off the UI thread, so the picker and list updates are
				// marshalled to the main thread; the try only covers queuing the work, not the
				// lambda.
				Device.BeginInvokeOnMainThread(() =>
				{
					if(_pickerIsVisible)
					{
						SetPicker();
						EggRuntimeSwitchListView.ItemsSource = App.HistoryProductionEggProductionData.SortedDataItems;
					}
					else
					{
						HistoryProductionListView.ItemsSource = App.HistoryProductionEggProductionData.SortedDataItems;
					}
				});
			}
			catch { }
		}

	}
}
