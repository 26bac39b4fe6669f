using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryProductionFeederFill : BasePage
	{
		bool _pickerSetup;
		/// <summary>
		/// Never reset, so this page shows the invalid-data alert at most once per instance.
		/// </summary>
		bool _alreadyCalled;
		/// <summary>
		/// Set on every OnAppearing so the next collection change rebuilds the picker and attaches
		/// its handler once more.
		/// </summary>
		bool IsActive { get; set; }

		public HistoryProductionFeederFill()
		{
			// This is needed to init the code behind page. It calls InitializeComponent() found in the auto-generated xaml.cs file. This is normally done via the constructor in xamarin
			InitializeComponent();

			HouseSelectorView = HouseSelector;

			// This is a unique thing. I don't particularly like it, but it will work for now.
			// So, I used to set these in each custom control's constructor. Now that I am using the XAML compiler and 'x:Name' attribute makes named control accesible in code behind.
			// This is never called when I set these directly in each control. Don't get me wrong, it was nice being able to do this, but I don't think it's worth the efford to get it to work in XAML.
			// Instead, I'll just explicitly pass the variables here in the constructor themselves... Only real difference really is now we have to wait for the
			// InitializeComponen() to finish then pass the variables or else all these objects have nulls.
			DisconnectedView = DisconnectView;

			// Update the data here so we only need to do it once
			App.HistoryProductionFeederFillData.UpdateCarouselItems();
			App.HistoryProductionFeederFillData.HeadingText = AppResources.History_Production_FeederFill_Title;

			///.... BindingContext, 
			// Passes the binding context to all child objects and/or sibling objects. 
			// This means this can be any ViewModel we want. This object will be set for BindingContexct of all the items in this page. A few things we need to cover the editing of individual controls BindingContext's. 
			BindingContext = App.HistoryProductionFeederFillData;

			// These three handlers are attached here, removed in OnDisappearing and attached
			// again in OnAppearing, so a hidden and reshown instance still receives collection,
			// invalid and carousel events.
			App.HistoryProductionFeederFillData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
			App.HistoryProductionFeederFillData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
			CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;


			// We bind each individual controls BindingContext that needs data binding, bindable properties in this class
			GeneralHeaderGrid.BindingContext = App.HistoryProductionFeederFillData;
			
			// Set up the carousel ItemSource
			CarouselProduction.ItemsSource = App.HistoryProductionFeederFillData.CarouselItems;
		}

		bool Callback() { return true; }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			App.HistoryProductionFeederFillData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
			App.HistoryProductionFeederFillData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
			App.HistoryProductionFeederFillData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
			App.HistoryProductionFeederFillData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
			CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
			CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;

			// Not awaited; Day data is requested each time the page appears, matching the
			// carousel's default item.
			App.HistoryProductionFeederFillData.SubscribeToDayDataElements().ConfigureAwait(false);

			// Needed because this way it can unsubscribe or subscribe correctly
			_pickerSetup = false;
		}

		// Alert dialogue switches pages so this event is raied before the view is freed so no object is disposed
		void CurrentHistoryProductionIsInvalid(object sender, System.EventArgs e)
		{
			// Marshals to the main thread before showing the alert; the flag ensures only one
			// alert and one PopToRootAsync are issued.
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
			var _Message = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
			// Navigation back to the root page waits until the alert is dismissed.
			await DisplayAlert(AppResources.General_Alert, _Message, AppResources.GenericPopup_OkButtonText);
			await Navigation.PopToRootAsync();
		}

		void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (HistoryProductionListView.SelectedItem != null)
				HistoryProductionListView.SelectedItem = null;
		}

		async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
		{
			HistoryProductionCarouselItem _CarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

			// Only indices 0 (Day) and 1 (Week) subscribe; any other carousel item leaves the
			// current subscription in place.
			if (_CarouselItem.Index == 0)
			{
				await App.HistoryProductionFeederFillData.SubscribeToDayDataElements().ConfigureAwait(false);
			}
			else if (_CarouselItem.Index == 1)
			{
				await App.HistoryProductionFeederFillData.SubscribeToWeekDataElements().ConfigureAwait(false);
			}
		}	

		void Picker_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// -1 occurs while the picker is being rebuilt or has no selection and must not be cast
			// to uint.
			if (ItemPicker.SelectedIndex == -1)
			{
				return;
			}

			App.HistoryProductionFeederFillData.HistoryIndex = (uint)ItemPicker.SelectedIndex;
		}

		void SetPicker()
		{
			//This loads the picker for the first time
			if (!_pickerSetup)
			{
				_pickerSetup = true;

				// One entry per feeder fill clock, labelled with a two-digit number, e.g. 2 clocks
				// gives "<text> 01" and "<text> 02".
				SetupPicker(App.HistoryProductionFeederFillData.NumberOfFeederFillClocks, (int)App.HistoryProductionFeederFillData.HistoryIndex, AppResources.History_Production_FeederFill_Day_TabName);

				ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}
			// This sets it when new data arrives. Unsubscribes first to not trigger a crash and have the item tapped with the old value
			else
			{
				// Detached so rebuilding the items and restoring SelectedIndex does not write back
				// to HistoryIndex.
				ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
				SetupPicker(App.HistoryProductionFeederFillData.NumberOfFeederFillClocks, (int)App.HistoryProductionFeederFillData.HistoryIndex, AppResources.History_Production_FeederFill_Day_TabName);
				ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}
		}

		void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
		{
			ItemPicker.Items.Clear();

			for (int i = 1; i <= numberOfItems; ++i)
			{
				ItemPicker.Items.Add(pickerResourceText + " " + i.ToString("00"));
			}

			ItemPicker.SelectedIndex = selectedIndex;
		}

		protected override void OnDisappearing()
		{
			// Unsubscription is started before base.OnDisappearing and is not awaited.
			App.HistoryProductionFeederFillData.Unsubscribe().ConfigureAwait(false);

			App.HistoryProductionFeederFillData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
			App.HistoryProductionFeederFillData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
			CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;

			base.OnDisappearing();
		}

		void HistoryProductionData_GeneralListViewCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			try
			{
				// Every collection change rebuilds the picker and reassigns the list on the main
				// thread, whichever carousel item is shown.
				Device.BeginInvokeOnMainThread(() =>
				{
					SetPicker();
					HistoryProductionListView.ItemsSource = App.HistoryProductionFeederFillData.SortedDataItems;
				});
			}
			catch { }
		}
	}
}
