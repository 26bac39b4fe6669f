/*
 * Shows three carousel tabs (outputs and temperatures, house environment, egg room), each bound to
 * a shared App data model, and switches the visible layout as the carousel moves. The constructor
 * builds the tab items and wires handlers. OnAppearing subscribes the three models on background
 * tasks and attaches the data event handlers; OnDisappearing detaches them, unsubscribes and
 * clears the carousel source. When the egg-room model reports a house change, the tab set is
 * rebuilt from its IsCT3 and IsBreeder flags. A reset flag makes the position handler wait until
 * the carousel is back on tab 0 before swapping items.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.OutputsAndTemperatures;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
	public partial class OutputsAndTemperaturesPage : BasePage
	{
		/// <summary>
		/// The three tab items are created once in InitCarouselItems and reused. Ids 0, 1 and 2
		/// identify a tab regardless of its index in CarouselItems, and that index shifts when tabs
		/// are hidden.
		/// </summary>
		private OutputsAndTemperaturesCarouselViewItem OutputsAndTempsCarouselItem;
		private OutputsAndTemperaturesCarouselViewItem HouseEnvironmentCarouselItem;
		private OutputsAndTemperaturesCarouselViewItem EggRoomCarouselItem;
		/// <summary>
		/// Holds the carousel index from the last PositionChanged; UpdateCurrentItemList does
		/// nothing while it is 0.
		/// </summary>
		private int _currentPosition;
		/// <summary>
		/// Set by HouseChanged when the current tab must be left. While true, PositionChanged
		/// ignores every item except Id 0, where it rebuilds the items and clears the flag.
		/// </summary>
		private bool _resetPosition;

		/// <summary>
		/// The carousel's items. UpdateCarouselItems edits this collection in place, while
		/// ReplaceCarouselItems swaps in a new one that only shows once assigned to ItemsSource.
		/// </summary>
		ObservableCollection<OutputsAndTemperaturesCarouselViewItem> CarouselItems { get; set; }

		public OutputsAndTemperaturesPage()
		{
			InitializeComponent();
			// All three models go to the house selector, and the base page receives the selector
			// and disconnect views.
			HouseSelector.BaseDataModels.Add(App.OutputsAndTemperaturesData);
			HouseSelector.BaseDataModels.Add(App.HouseEnvironmentData);
			HouseSelector.BaseDataModels.Add(App.EggRoomEnvironmentData);

			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;

			if (Device.RuntimePlatform == "UWP")
			{
				OutputsAndTempsCarouselView.HeightRequest = 75;
			}

			App.OutputsAndTemperaturesData.HeadingText = AppResources.OutputAndTemperatures_Title;
			App.HouseEnvironmentData.HeadingText = AppResources.OutputAndTemperatures_Title;
			App.EggRoomEnvironmentData.HeadingText = AppResources.OutputAndTemperatures_Title;

			// The page starts on the outputs tab: its model is the page binding context and only
			// its layout is visible, matching the first carousel item.
			BindingContext = App.OutputsAndTemperaturesData;
			OutputsAndTempsStackLayout.IsVisible = true;
			HouseEnvironmentStackLayout.IsVisible = false;
			EggRoomEnvironmentListView.IsVisible = false;
			EggRoomEnvironmentListViewHumidity.IsVisible = false;

			// Items must exist before PositionChanged can fire, since that handler reads
			// CarouselItems. HouseChanged attached here is removed and re-added in OnAppearing, so
			// it stays attached once.
			InitCarouselItems();
			OutputsAndTempsCarouselView.PositionChanged += OutputsAndTempsCarouselView_PositionChanged;
			App.OutputsAndTemperaturesData.HouseDataChanged += OutputsAndTemperaturesData_HouseDataChanged;
			App.EggRoomEnvironmentData.HouseDataChanged += HouseChanged;
			OutputsAndTempsListView.BindingContext = App.OutputsAndTemperaturesData;
			HouseEnvironmentGrid.BindingContext = App.HouseEnvironmentData;
			EggRoomEnvironmentListView.BindingContext = App.EggRoomEnvironmentData;
			EggRoomEnvironmentListViewHumidity.BindingContext = App.EggRoomEnvironmentData;
		}

		private void OutputsAndTemperaturesData_HouseDataChanged(object sender, EventArgs e)
		{
		}

		private bool ChangeHouseTimer()
		{
			App.OutputsAndTemperaturesData.OnTemperatureChanged += OutputsAndTemperaturesData_OnTemperatureChanged;
			App.OutputsAndTemperaturesData.CollectionChanged += OutputsAndTemperaturesData_CollectionChanged;
			return false;
		}

		void InitCarouselItems()
		{
			// Each item marks its own dot as active, so TabImage1 to 3 show which of the three
			// tabs is current.
			OutputsAndTempsCarouselItem = new OutputsAndTemperaturesCarouselViewItem
			{
				Id = 0,
				TabImage1 = "activeicon.png",
				TabImage2 = "inactiveicon.png",
				TabImage3 = "inactiveicon.png",
				TabTitleResourceText = AppResources.OutputAndTemperatures_TabName,
				BindingContext = App.OutputsAndTemperaturesData
			};
			HouseEnvironmentCarouselItem = new OutputsAndTemperaturesCarouselViewItem
			{
				Id = 1,
				TabImage1 = "inactiveicon.png",
				TabImage2 = "activeicon.png",
				TabImage3 = "inactiveicon.png",
				TabTitleResourceText = AppResources.OutputAndTemperatures_HouseEnvironment_TabName,
				BindingContext = App.HouseEnvironmentData
			};
			EggRoomCarouselItem = new OutputsAndTemperaturesCarouselViewItem
			{
				Id = 2,
				TabImage1 = "inactiveicon.png",
				TabImage2 = "inactiveicon.png",
				TabImage3 = "activeicon.png",
				TabTitleResourceText = AppResources.OutputAndTemperatures_EggRoom_TabName,
				BindingContext = App.EggRoomEnvironmentData
			};

			CarouselItems = new ObservableCollection<OutputsAndTemperaturesCarouselViewItem>
			{
				OutputsAndTempsCarouselItem,
				HouseEnvironmentCarouselItem,
				EggRoomCarouselItem
			};

			// The full three-item list is trimmed at once to the tabs the egg-room model allows.
			UpdateCarouselItems();
		}

		/// <summary>
		/// Adds or removes tabs in place, so the carousel sees the change through collection
		/// notifications. The house tab goes back at index 1 to keep the order 0, 1, 2, and the
		/// egg-room tab is appended at the end. Every item then shows dots 2 and 3 only if those
		/// tabs exist. For example, IsCT3 false and IsBreeder true leaves Ids 0 and 2, each showing
		/// dots 1 and 3.
		/// </summary>
		void UpdateCarouselItems()
		{
			bool visible2;
			if (App.EggRoomEnvironmentData.IsCT3)
			{
				visible2 = true;
				if (!CarouselItems.Contains(HouseEnvironmentCarouselItem))
				{
					CarouselItems.Insert(1, HouseEnvironmentCarouselItem);
				}
			}
			else
			{
				visible2 = false;
				if (CarouselItems.Contains(HouseEnvironmentCarouselItem))
				{
					CarouselItems.Remove(HouseEnvironmentCarouselItem);
				}
			}
			bool visible3;
			if (App.EggRoomEnvironmentData.IsBreeder)
			{
				visible3 = true;
				if (!CarouselItems.Contains(EggRoomCarouselItem))
				{
					CarouselItems.Add(EggRoomCarouselItem);
				}
			}
			else
			{
				visible3 = false;
				if (CarouselItems.Contains(EggRoomCarouselItem))
				{
					CarouselItems.Remove(EggRoomCarouselItem);
				}
			}
			foreach (OutputsAndTemperaturesCarouselViewItem item in CarouselItems)
			{
				item.TabImage2IsVisible = visible2;
				item.TabImage3IsVisible = visible3;
			}
		}

		/// <summary>
		/// Builds a fresh collection instead of editing the bound one. It always starts with tab 0,
		/// adds tabs by the same flags and sets dot visibility. The caller must assign
		/// CarouselItems to ItemsSource for the change to show.
		/// </summary>
		void ReplaceCarouselItems()
		{
			bool visible2 = false;
			bool visible3 = false;
			ObservableCollection<OutputsAndTemperaturesCarouselViewItem> NewCarouselItems = new ObservableCollection<OutputsAndTemperaturesCarouselViewItem>
			{
				OutputsAndTempsCarouselItem
			};
			
			if (App.EggRoomEnvironmentData.IsCT3)
			{
				visible2 = true;
				NewCarouselItems.Add(HouseEnvironmentCarouselItem);
			}
			if (App.EggRoomEnvironmentData.IsBreeder)
			{
				visible3 = true;
				NewCarouselItems.Add(EggRoomCarouselItem);
			}
			foreach (OutputsAndTemperaturesCarouselViewItem item in NewCarouselItems)
			{
				item.TabImage2IsVisible = visible2;
				item.TabImage3IsVisible = visible3;
			}	
			
			CarouselItems = NewCarouselItems;
		}

		/// <summary>
		/// Runs when the egg-room model reports a house change. If the current tab is Id 1 and the
		/// house is CT2, or Id 2 and the house is standard, it sets the reset flag and moves to
		/// position 0, and PositionChanged rebuilds the items there. On tab 1 or 2 otherwise, the
		/// list is edited in place on the main thread. On tab 0, a rebuilt collection is bound.
		/// </summary>
		private void HouseChanged(object sender, EventArgs e)
		{
			OutputsAndTemperaturesCarouselViewItem CurrentItem = OutputsAndTempsCarouselView.CurrentItem as OutputsAndTemperaturesCarouselViewItem;
			if (CurrentItem.Id == 1 && App.EggRoomEnvironmentData.IsCT2)
			{
				_resetPosition = true;
				Device.BeginInvokeOnMainThread(() => { OutputsAndTempsCarouselView.Position = 0; });
			}
			else if (CurrentItem.Id == 2 && App.EggRoomEnvironmentData.IsStandard)
			{
				_resetPosition = true;
				Device.BeginInvokeOnMainThread(() => { OutputsAndTempsCarouselView.Position = 0; });
			}
			else if (CurrentItem.Id != 0)
			{
				Device.BeginInvokeOnMainThread(UpdateCarouselItems);
				_resetPosition = false;
			}				
			else
			{
				// The new collection is built on the event's thread but assigned to the carousel
				// on the main thread.
				ReplaceCarouselItems();
				Device.BeginInvokeOnMainThread(() => { OutputsAndTempsCarouselView.ItemsSource = CarouselItems; });
				_resetPosition = false;
			}
		}

		/// <summary>
		/// The activity indicator shows while the outputs model has no entries and hides once any
		/// arrive.
		/// </summary>
		private void OutputsAndTemperaturesData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() => {
				ActivityIndicatorStack.IsVisible = App.OutputsAndTemperaturesData.OutputEntries.Count == 0;
			});
		}

		/// <summary>
		/// Both egg-room lists get their sources reassigned on the main thread each time that
		/// model's collection changes.
		/// </summary>
		private void EggRoomEnvironmentData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() => {
				EggRoomEnvironmentListView.ItemsSource = App.EggRoomEnvironmentData.OutputEntries;
				EggRoomEnvironmentListViewHumidity.ItemsSource = App.EggRoomEnvironmentData.OutputEntriesHumidity;
				});
		}

		/// <summary>
		/// Every temperature change re-sorts the outputs model.
		/// </summary>
		private void OutputsAndTemperaturesData_OnTemperatureChanged(object sender, EventArgs e)
		{
			App.OutputsAndTemperaturesData.Sort();
		}

		private void LastItemReceived(object sender, EventArgs e)
		{
			UpdateCurrentItemList();
		}

		/// <summary>
		/// Acts only when the carousel is off position 0 and the current tab is the egg room (Id
		/// 2); it then asks that model to refresh its entries. Runs after any model's last item and
		/// after each position change.
		/// </summary>
		private void UpdateCurrentItemList()
		{
			if (_currentPosition == 0)
			{
				return;
			}

			if ((OutputsAndTempsCarouselView.CurrentItem as OutputsAndTemperaturesCarouselViewItem)?.Id == 2)
			{
				App.EggRoomEnvironmentData.RefreshOutputEntries();
				return;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The subscriptions run on tasks that are not awaited, so OnAppearing returns without
			// waiting for them.
			Task.Run(App.OutputsAndTemperaturesData.Subscribe).ConfigureAwait(false);
			Task.Run(App.HouseEnvironmentData.Subscribe).ConfigureAwait(false);
			Task.Run(App.EggRoomEnvironmentData.Subscribe).ConfigureAwait(false);

			App.OutputsAndTemperaturesData.EnableSort = true;

			App.OutputsAndTemperaturesData.OnTemperatureChanged += OutputsAndTemperaturesData_OnTemperatureChanged;
			App.OutputsAndTemperaturesData.CollectionChanged += OutputsAndTemperaturesData_CollectionChanged;
			App.EggRoomEnvironmentData.CollectionChanged += EggRoomEnvironmentData_CollectionChanged;
			// Removing before adding keeps HouseChanged attached once, since the constructor
			// already attached it.
			App.EggRoomEnvironmentData.HouseDataChanged -= HouseChanged;
			App.EggRoomEnvironmentData.HouseDataChanged += HouseChanged;
			// The carousel is rebound each time the page appears, because OnDisappearing sets
			// ItemsSource to null.
			OutputsAndTempsCarouselView.ItemsSource = CarouselItems;
			
			App.OutputsAndTemperaturesData.LastItemReceived += LastItemReceived;
			App.HouseEnvironmentData.LastItemReceived += LastItemReceived;
			App.EggRoomEnvironmentData.LastItemReceived += LastItemReceived;
		}

		/// <summary>
		/// Detaches the handlers attached in OnAppearing, plus the outputs HouseDataChanged handler
		/// from the constructor. It then starts unsubscribing without waiting.
		/// </summary>
		protected override void OnDisappearing()
		{
			App.OutputsAndTemperaturesData.LastItemReceived -= LastItemReceived;
			App.HouseEnvironmentData.LastItemReceived -= LastItemReceived;
			App.EggRoomEnvironmentData.LastItemReceived -= LastItemReceived;

			App.OutputsAndTemperaturesData.OnTemperatureChanged -= OutputsAndTemperaturesData_OnTemperatureChanged;
			App.OutputsAndTemperaturesData.CollectionChanged -= OutputsAndTemperaturesData_CollectionChanged;
			App.EggRoomEnvironmentData.HouseDataChanged -= HouseChanged;
			App.EggRoomEnvironmentData.CollectionChanged -= EggRoomEnvironmentData_CollectionChanged;


			App.OutputsAndTemperaturesData.HouseDataChanged -= OutputsAndTemperaturesData_HouseDataChanged;
			Task.Run(App.OutputsAndTemperaturesData.Unsubscribe).ConfigureAwait(false);
			Task.Run(App.HouseEnvironmentData.Unsubscribe).ConfigureAwait(false);
			Task.Run(App.EggRoomEnvironmentData.Unsubscribe).ConfigureAwait(false);

			App.OutputsAndTemperaturesData.EnableSort = true;

			OutputsAndTempsCarouselView.ItemsSource = null;

			base.OnDisappearing();
		}

		/// <summary>
		/// Position 0 is the outputs CollectionView and the egg-room tab (Id 2) the egg-room ListView;
		/// the sender is cast to match.
		/// </summary>
		private void OnSelection(object sender, SelectedItemChangedEventArgs e)
		{
			if (OutputsAndTempsCarouselView.Position == 0)
			{
				// The outputs list is cast to CollectionView here. Clearing SelectedItem
				// afterwards fires another selection with null, which the early return absorbs.
				if (((CollectionView)sender)?.SelectedItem == null)
					return;

				OutputAndTemperaturesEditor.BindingContext = ((CollectionView)sender).SelectedItem;
				OutputAndTemperaturesEditor.IsVisible = true;

				//Deselect Row
				((CollectionView)sender).SelectedItem = null;
			}
			else if ((OutputsAndTempsCarouselView.CurrentItem as OutputsAndTemperaturesCarouselViewItem)?.Id == 2)
			{
				if(((ListView)sender)?.SelectedItem == null)
					return;

				EggRoomEnvironmentEditor.BindingContext = ((ListView)sender).SelectedItem;
				EggRoomEnvironmentEditor.IsVisible = true;

				//Deselect Row
				((ListView)sender).SelectedItem = null;
			}
		}

		/// <summary>
		/// Clears the two pending text fields without sending anything.
		/// </summary>
		void ClearChanges_OnClicked(object sender, EventArgs e)
		{
			App.HouseEnvironmentData.FlushingSetTempText = string.Empty;
			App.HouseEnvironmentData.RegulatorSetpointText = string.Empty;
		}

		async void SubmitChanges_OnClicked(object sender, EventArgs e)
		{
			string answer = "";
			try
			{
				Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

				if (version.Major >= 3 && version.Revision > 316)
				{
					answer = await this.DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
				}
				else
				{
					answer = "Current House";
				}
			}
			catch
			{
				answer = "Current House";
			}

			// Any other answer, such as Cancel, skips both sends; the text fields are cleared in
			// every case.
			switch (answer)
			{
				case "Current House":
					if (double.TryParse(App.HouseEnvironmentData.FlushingSetTempText, out double flushSetTempCurrent))
					{
						// The flushing temperature is sent before the regulator setpoint; each is
						// sent only when its field holds a number.
						App.HouseEnvironmentData.FlushingSetTemp.SetValue(flushSetTempCurrent);
						await App.HouseEnvironmentData.FlushingSetTemp.SendData(false);
					}

					// The regulator setpoint must be a whole number from 1 to 29; 0 or 30 parses
					// but is not sent.
					if (int.TryParse(App.HouseEnvironmentData.RegulatorSetpointText, out int regulatorSetpoint))
					{
						if (regulatorSetpoint < 30 && regulatorSetpoint > 0)
						{
							App.HouseEnvironmentData.RegulatorSetpoint.SetValue(regulatorSetpoint);
							await App.HouseEnvironmentData.RegulatorSetpoint.SendData(false);
						}
					}

					break;

				// Same parsing and range checks as the current-house case, but each send passes
				// true instead of false.
				case "All Houses":
					if (double.TryParse(App.HouseEnvironmentData.FlushingSetTempText, out double flushSetTempAll))
					{
						App.HouseEnvironmentData.FlushingSetTemp.SetValue(flushSetTempAll);
						await App.HouseEnvironmentData.FlushingSetTemp.SendData(true);
					}

					if (int.TryParse(App.HouseEnvironmentData.RegulatorSetpointText, out int regulatorSetpointAll))
					{
						if (regulatorSetpointAll < 30 && regulatorSetpointAll > 0)
						{
							App.HouseEnvironmentData.RegulatorSetpoint.SetValue(regulatorSetpointAll);
							await App.HouseEnvironmentData.RegulatorSetpoint.SendData(true);
						}
					}

					break;
			}
			App.HouseEnvironmentData.FlushingSetTempText = "";
			App.HouseEnvironmentData.RegulatorSetpointText = "";
		}

		/// <summary>
		/// Handles every carousel move. While a reset is pending, only tab 0 is accepted, and there
		/// the items are rebuilt and rebound first. It then shows the layout for the current tab's
		/// Id, records the index, lets the egg-room list refresh, and binds the page to the tab's
		/// model.
		/// </summary>
		private void OutputsAndTempsCarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
		{
			OutputsAndTemperaturesCarouselViewItem CurrentItem = OutputsAndTempsCarouselView.CurrentItem as OutputsAndTemperaturesCarouselViewItem;
			if (_resetPosition)
			{
				if (CurrentItem.Id == 0)
				{
					ReplaceCarouselItems();
					OutputsAndTempsCarouselView.ItemsSource = CarouselItems;
					_resetPosition = false;
				}
				else
				{
					return;
				}
			}
			
			if (CurrentItem.Id == 0)
			{
				OutputsAndTempsStackLayout.IsVisible = true;
				HouseEnvironmentStackLayout.IsVisible = false;
				EggRoomEnvironmentListView.IsVisible = false;
				EggRoomEnvironmentListViewHumidity.IsVisible = false;
			}
			else if(CurrentItem.Id == 1)
			{
				OutputsAndTempsStackLayout.IsVisible = false;
				HouseEnvironmentStackLayout.IsVisible = true;
				EggRoomEnvironmentListView.IsVisible = false;
				EggRoomEnvironmentListViewHumidity.IsVisible = false;
			}
			else if (CurrentItem.Id == 2)
			{
				OutputsAndTempsStackLayout.IsVisible = false;
				HouseEnvironmentStackLayout.IsVisible = false;
				EggRoomEnvironmentListView.IsVisible = true;
				EggRoomEnvironmentListViewHumidity.IsVisible = true;
			}

			_currentPosition = OutputsAndTempsCarouselView.Position;
			UpdateCurrentItemList();

			// CarouselItems is indexed by position, not Id. With the house tab hidden, position 1
			// is the egg-room item (Id 2). A position of -1 skips the binding.
			if (_currentPosition != -1 && CarouselItems.Count > 0) { BindingContext = CarouselItems[_currentPosition].BindingContext; }
		}

		/// <summary>
		/// Opens the outputs editor for the tapped row, then clears the selection. A null
		/// selection, including the one this handler causes, returns early.
		/// </summary>
		private void OutputsAndTempsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (((CollectionView)sender)?.SelectedItem == null)
				return;

			OutputAndTemperaturesEditor.BindingContext = ((CollectionView)sender).SelectedItem;
			OutputAndTemperaturesEditor.IsVisible = true;

			//Deselect Row
			((CollectionView)sender).SelectedItem = null;
		}
	}
}
