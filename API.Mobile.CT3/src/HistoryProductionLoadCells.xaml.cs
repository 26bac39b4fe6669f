/*
 * Shows load-cell production history for the current house as a three-position carousel. Positions
 * 0 and 1 show a day list or week list with a header and a load-cell picker, and position 2 shows
 * a TeeChart bar chart of day totals. All data comes from the shared
 * App.HistoryProductionLoadCellsData model. Its CollectionChanged event refreshes the picker, list
 * and chart on the main thread, while HouseDataChanged and carousel moves choose which
 * subscription, day or week, is active. Handlers are attached in the constructor, removed in
 * OnDisappearing and attached again in OnAppearing, with IsActive recording whether they are
 * currently attached.
 */
using System.Collections.Specialized;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Valroza.CT3.UI.Application;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace API.Mobile.CT3
{
    /// <summary>
    /// HistoryProductionLoadCells
    /// </summary>
    public partial class HistoryProductionLoadCells : BasePage
    {
        /// <summary>
        /// False makes the next SetPicker build the picker and attach its handler; OnAppearing sets
        /// it back to false on every appearance.
        /// </summary>
        private bool _pickerSetup;

       private Bar _LoadCellsChartStyle;

       /// <summary>
       /// Last axes rectangle the chart reported through GetAxesChartRect.
       /// </summary>
       private Rectangle axisRect;
       private Series _LoadCellsSeries;
       /// <summary>
       /// Set when HouseChanged moves the carousel back to position 0; while set, PositionChanged
       /// ignores every position except 0 and rebuilds the carousel items once 0 is reached.
       /// </summary>
       private bool _resetPosition;
       /// <summary>
       /// Limits the invalid-data alert to a single showing for this page instance; nothing resets
       /// it.
       /// </summary>
       private bool _alreadyCalled;
       /// <summary>
       /// True while the model, carousel and chart handlers are attached; set by AddEventChanges
       /// and cleared by RemoveEventChanges.
       /// </summary>
       private bool IsActive { get; set; }

       public HistoryProductionLoadCells()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.HistoryProductionLoadCellsData.UpdateCarouselItems();
            App.HistoryProductionLoadCellsData.HeadingText = AppResources.History_Production_LoadCells_Title;
            BindingContext = App.HistoryProductionLoadCellsData;
            // Handlers are attached here as well as in OnAppearing: AddEventChanges below sets
            // IsActive, so the first OnAppearing skips its own subscription block and nothing is
            // attached twice.
            App.HistoryProductionLoadCellsData.CollectionChanged +=
                HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionLoadCellsData.CurrentHistoryProductionInvalid +=
                CurrentHistoryProductionIsInvalid;
            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            GeneralHeaderGrid.BindingContext = App.HistoryProductionLoadCellsData;
            CarouselProduction.ItemsSource =  App.HistoryProductionLoadCellsData.CarouselItems;
            // The chart starts hidden; only carousel position 2 shows it.
            HistoryProductionLoadCellsChartView.IsVisible = false;
            InitializeChart();
            AddEventChanges();
            App.HistoryProductionLoadCellsData.HouseDataChanged +=HouseChanged;
        }

       /// <summary>
       /// On the week position (index 1) of a standard model, a house change switches back to day
       /// data and moves the carousel to 0, leaving the item rebuild to
       /// CarouselProduction_PositionChanged through _resetPosition; otherwise the carousel items
       /// are rebuilt right away and the flag is cleared.
       /// </summary>
       private async void HouseChanged(object sender, EventArgs e)
       {
           if ((CarouselProduction.CurrentItem as HistoryProductionCarouselItem)!.Index == 1 && App.HistoryProductionLoadCellsData.IsStandard)
           {
               await App.HistoryProductionLoadCellsData.SubscribeToDayDataElements();
               _resetPosition = true;
               CarouselProduction.Position = 0;
           }
           else
           {
                App.HistoryProductionLoadCellsData.UpdateCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionLoadCellsData.CarouselItems;
                _resetPosition = false;
           }
       }

       private bool Callback()
       {
           return true;
       }

       private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
       {
           // The check and the alert both run on the main thread, so _alreadyCalled is read and
           // set only there and every event after the first is dropped.
           Device.BeginInvokeOnMainThread(() =>
           {
               if (_alreadyCalled is false)
               {
                   _alreadyCalled = true;
                   AlertMessage();
               }
           });
       }

       private async void AlertMessage()
       {
           // The message names the current house; once the user dismisses the alert the page
           // returns to the navigation root.
           var message = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse!.FullHouseName;
           await DisplayAlert(AppResources.General_Alert, message, AppResources.GenericPopup_OkButtonText);
           await Navigation.PopToRootAsync();
       }

       protected override void OnAppearing()
        {
            base.OnAppearing();
           // After OnDisappearing removed the handlers IsActive is false, so they are attached
           // again here; on the first appearance the constructor has already attached them.
           if (IsActive is false)
           {
               App.HistoryProductionLoadCellsData.CollectionChanged +=
                   HistoryProductionData_GeneralListViewCollectionChanged;
               App.HistoryProductionLoadCellsData.CurrentHistoryProductionInvalid +=
                   CurrentHistoryProductionIsInvalid;
               App.HistoryProductionLoadCellsData.HouseDataChanged +=HouseChanged;
               CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
               AddEventChanges();
           }
           // Day data is requested on every appearance without awaiting; clearing _pickerSetup
           // makes the next collection change rebuild the picker and attach its handler.
           App.HistoryProductionLoadCellsData.SubscribeToDayDataElements().ConfigureAwait(false);
           _pickerSetup = false;
        }

       private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
       {
           // Clearing the selection stops rows from staying highlighted; setting it to null raises
           // ItemSelected again, and this check turns that second call into a no-op.
           if (HistoryProductionListView.SelectedItem is not null)
           {
               HistoryProductionListView.SelectedItem = null;
           }
       }

        /// <summary>
        /// Maps carousel position to content: 0 is the day list, 1 the week list, 2 the day chart.
        /// Each branch awaits the day or week subscription before switching which views are
        /// visible.
        /// </summary>
        private async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            var currentItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // After a house change, positions passed on the way back to 0 are skipped; at 0 the
            // carousel items are rebuilt, the flag is cleared and the day branch below runs.
            if (_resetPosition)
            {
                if (currentItem!.Index is not 0)
                {
                  return;
                }

                App.HistoryProductionLoadCellsData.UpdateCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionLoadCellsData.CarouselItems;
                _resetPosition = false;
            }

            if (currentItem!.Index is 0)
            {
                await App.HistoryProductionLoadCellsData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionLoadCellsChartView.IsVisible = false;
            }
            else if (currentItem!.Index is 1)
            {
                await App.HistoryProductionLoadCellsData.SubscribeToWeekDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionLoadCellsChartView.IsVisible = false;
            }
            else if (currentItem!.Index is 2)
            {
                await App.HistoryProductionLoadCellsData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = false;
                HistoryProductionListView.IsVisible = false;
                HistoryProductionLoadCellsChartView.IsVisible = true;
                // The day data may already be there (no new collection change comes): draw it.
                HistoryProductionLoadCellsChanged();
                // The chart gets 80 percent of the page height, for example 400 units when the
                // page is 500 high, and is then redrawn.
                HistoryProductionLoadCellsChartView.HeightRequest = Height * .8;
                HistoryProductionLoadCellsChartView.Chart.Invalidate();
            }
        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected, as after the picker items are cleared, and is
            // not written to the model.
            if (ItemPicker.SelectedIndex == -1)
            {
                return;
            }

            App.HistoryProductionLoadCellsData.HistoryIndex = (uint)ItemPicker.SelectedIndex;
        }

        /// <summary>
        /// Rebuilds the picker from the model's load-cell count and current HistoryIndex. The
        /// handler is detached while SetupPicker sets SelectedIndex, or not yet attached on first
        /// setup, so rebuilding never writes the index back to the model.
        /// </summary>
        private void SetPicker()
        {
            if (_pickerSetup is false)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryProductionLoadCellsData.NumberOfLoadCells,
                    (int) App.HistoryProductionLoadCellsData.HistoryIndex,
                    AppResources.History_Production_LoadCells_ItemText);
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryProductionLoadCellsData.NumberOfLoadCells,
                    (int) App.HistoryProductionLoadCellsData.HistoryIndex,
                    AppResources.History_Production_LoadCells_ItemText);
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Adds one label per load cell, numbered from 1 and padded to two digits: 3 items give the
        /// resource text followed by 01, 02 and 03. selectedIndex is zero-based, so HistoryIndex 0
        /// selects the 01 entry.
        /// </summary>
        private void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
        {
            ItemPicker.Items.Clear();

            for (var index = 1; index <= numberOfItems; index++)
            {
                ItemPicker.Items.Add(pickerResourceText + " " + $"{index:00}");
            }

            ItemPicker.SelectedIndex = selectedIndex;
        }

       protected override void OnDisappearing()
       {
           // These removals pair with the subscriptions made in the constructor and OnAppearing. The data
           // unsubscription is not awaited.
           App.HistoryProductionLoadCellsData.UnsubscribeAndLeave().ConfigureAwait(false);
           App.HistoryProductionLoadCellsData.CurrentHistoryProductionInvalid -=
               CurrentHistoryProductionIsInvalid;
           App.HistoryProductionLoadCellsData.CollectionChanged -=
               HistoryProductionData_GeneralListViewCollectionChanged;
           App.HistoryProductionLoadCellsData.HouseDataChanged -=HouseChanged;
           CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
           base.OnDisappearing();
           // RemoveEventChanges clears IsActive, so the next OnAppearing attaches every handler
           // again.
           RemoveEventChanges();
       }

        private void HistoryProductionData_GeneralListViewCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The refresh runs on the main thread: the picker is rebuilt, the list is rebound
                // to SortedDataItems, and the chart is redrawn when it is showing or the model is
                // standard. The try covers only the scheduling call, since the lambda runs later.
                Device.BeginInvokeOnMainThread(() =>
                    {
                        SetPicker();

                        HistoryProductionListView.ItemsSource = App.HistoryProductionLoadCellsData.SortedDataItems;
                        if (HistoryProductionLoadCellsChartView.IsVisible || App.HistoryProductionLoadCellsData.IsStandard)
                        {
                            HistoryProductionLoadCellsChanged();
                        }
                    });
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Series filled by HistoryProductionLoadCellsChanged; the setter raises PropertyChanged
        /// only when a different series is assigned.
        /// </summary>
        Series LoadCellsSeries
        {
            get => _LoadCellsSeries;
            set
            {
                if (Equals(value, _LoadCellsSeries)) return;
                _LoadCellsSeries = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Replaces the view's chart with a new one and configures it in order: panel, legend and
        /// view mode, axes, then the bar series.
        /// </summary>
        private void InitializeChart()
        {
            HistoryProductionLoadCellsChartView.Chart = new Steema.TeeChart.Chart();
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
        }

        private void SetChartSeriesProperties()
        {
            // A single blue bar series with no marks and no side margins, drawn in one colour for
            // every bar; its X values are kept in ascending order.
            _LoadCellsChartStyle = new Bar()
            {
                Color = Color.Blue,
                SideMargins = false,
                Marks = { Visible = false },
                ColorEach = false
            };
            LoadCellsSeries = _LoadCellsChartStyle;
            HistoryProductionLoadCellsChartView.Chart.Series.Add(LoadCellsSeries);
            LoadCellsSeries.Title = "LoadCells";
            LoadCellsSeries.XValues.Order = ValueListOrder.Ascending;
            LoadCellsSeries.XValues.Sort();
        }

        private void SetChartPanelProperties()
        {
            // On iOS the walls and panel are painted opaque white; other platforms use the
            // DefinedColors panel colour without a gradient. On both, bevels, header, zoom and
            // panning are switched off.
            if (Device.RuntimePlatform == "iOS")
            {
                HistoryProductionLoadCellsChartView.Chart.Walls.Back.Color = Color.White;
                HistoryProductionLoadCellsChartView.Chart.Walls.Bottom.Color = Color.White;
                HistoryProductionLoadCellsChartView.Chart.Walls.Left.Color = Color.White;
                HistoryProductionLoadCellsChartView.Chart.Walls.Right.Color = Color.White;

                HistoryProductionLoadCellsChartView.Chart.Walls.Back.Transparent = false;
                HistoryProductionLoadCellsChartView.Chart.Walls.Bottom.Transparent = false;
                HistoryProductionLoadCellsChartView.Chart.Walls.Left.Transparent = false;
                HistoryProductionLoadCellsChartView.Chart.Walls.Right.Transparent = false;

                HistoryProductionLoadCellsChartView.Chart.Panel.Color = Color.White;
                HistoryProductionLoadCellsChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                HistoryProductionLoadCellsChartView.Chart.Panel.Transparent = false;
                HistoryProductionLoadCellsChartView.Chart.Panel.Transparency = 100;
                HistoryProductionLoadCellsChartView.Chart.Panel.Color = DefinedColors.PanelArea;
                HistoryProductionLoadCellsChartView.Chart.Panel.Gradient.Visible = false;
            }

            HistoryProductionLoadCellsChartView.Chart.Panel.BevelInner = BevelStyles.None;
            HistoryProductionLoadCellsChartView.Chart.Panel.BevelOuter = BevelStyles.None;
            HistoryProductionLoadCellsChartView.Chart.Header.Visible = false;
            HistoryProductionLoadCellsChartView.Chart.Zoom.Allow = false;
            HistoryProductionLoadCellsChartView.Chart.Panning.Allow = ScrollModes.None;
        }

        private void SetChartLegendProperties()
        {
            var legendSymbol = new LegendSymbol(HistoryProductionLoadCellsChartView.Chart.Legend)
            {
                Continous = true,
                Width = 50
            };

            // The legend is hidden and the chart is drawn flat in 2D.
            HistoryProductionLoadCellsChartView.Chart.Legend.Visible = false;
            HistoryProductionLoadCellsChartView.Chart.Walls.View3D = false;
            HistoryProductionLoadCellsChartView.Chart.Aspect.View3D = false;
            HistoryProductionLoadCellsChartView.Chart.Aspect.Orthogonal = false;
        }

        private void SetChartAxesProperties()
        {
            var standardFont = new ChartFont
            {
                Size = 16,
                Color = Color.Black,
                Bold = false
            };

            var boldFont = new ChartFont
            {
                Size = 16,
                Color = Color.Black,
                Bold = true
            };

            var bottomTitle = new AxisTitle
            {
                Caption = AppResources.History_Production_DayText,
                Alignment = TextAlignment.Center,
                Font = boldFont
            };

            // The left axis title joins the load-cell tab name with the current volume unit in
            // brackets and is rotated 90 degrees.
            var leftTitle = new AxisTitle
            {
                Caption = $"{AppResources.History_Production_LoadCells_TabName} ({UnitConverter.CurrentVolumeUnitText})",
                Alignment = TextAlignment.Start,
                Angle = 90,
                Font = boldFont
            };

            // Both axes let the chart choose their range, print whole-number labels and step by 1.
            var bottomAxis = HistoryProductionLoadCellsChartView.Chart.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            bottomAxis.Labels.ValueFormat = "0";
            bottomAxis.Labels.Font = standardFont;
            bottomAxis.Increment = 1.0;
            bottomAxis.Title = bottomTitle;
            
            var leftAxis = HistoryProductionLoadCellsChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Labels.ValueFormat = "0";
            leftAxis.Labels.Font = standardFont;
            leftAxis.Increment = 1.0;
            leftAxis.Title = leftTitle;
            leftAxis.FixedLabelSize = true;
        }


       /// <summary>
       /// Redraws the series from SortedDataItems, skipping null items and items whose DayNumber is
       /// int.MinValue. At most the first 14 remaining items are drawn, and they are added in
       /// reverse list order, so list[0] becomes the last bar; each bar is labelled with its day
       /// number.
       /// </summary>
       private void HistoryProductionLoadCellsChanged()
       {
           LoadCellsSeries.Clear();
           var list = new List<HistoryProductionDataItemBase>();

           foreach (HistoryProductionDataItemBase item in App.HistoryProductionLoadCellsData.SortedDataItems)
           {
               if (item is null)
                   continue;
               if (item.DayNumber == int.MinValue)
                   continue;
               list.Add(item);
           }

           var count = list.Count;
           if (list.Count > 14)
           {
               count = 14;
           }

           for (var index = count - 1; index >= 0; index--)
           {
               var item = list[index];
               LoadCellsSeries.Add(item.TotalValue, item.DayNumber.ToString());
           }

           // Pads the chart with transparent zero bars for each number from list.Count up to 14
           // inclusive: 5 items give 10 padding bars and 15 bars in all, 14 items give one, and
           // more than 14 items give none.
           for (var number = list.Count; number <= 14; number++)
           {
               LoadCellsSeries.Add(0, "", Color.Transparent);
           }
       }

        private void AddEventChanges()
        {
            // Attaches the axes-rectangle handler and marks the page's handlers as attached;
            // RemoveEventChanges below undoes both.
            HistoryProductionLoadCellsChartView.Chart.GetAxesChartRect += LoadCellsChartModel_GetAxesChartRect;
            IsActive = true;
        }

        private void RemoveEventChanges()
        {
            HistoryProductionLoadCellsChartView.Chart.GetAxesChartRect -= LoadCellsChartModel_GetAxesChartRect;
            IsActive = false;
        }

        public void LoadCellsChartModel_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
            axisRect = e.AxesChartRect;
        }
    }
}
