using System;
using System.Collections.Specialized;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;

namespace API.Mobile.CT3;

public partial class HistoryProductionFeedLines : BasePage
{
    private bool _pickerSetup;

    /// <summary>
    /// Set on the first invalid-data event so only one alert and one pop to root happen, even if
    /// the event fires again while the alert is open.
    /// </summary>
    private bool _alreadyCalled;

    private bool IsActive { get; set; }

    #region Constructor

    public HistoryProductionFeedLines()
    {
        //Do not change the order of these next few lines*****
        InitializeComponent();

        HouseSelectorView = HouseSelector;

        DisconnectedView = DisconnectView;

        App.HistoryProductionFeedLineData.HeadingText = AppResources.History_Production_RuntimeFeedLine_Title;

        BindingContext = App.HistoryProductionFeedLineData;

        App.HistoryProductionFeedLineData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;

        App.HistoryProductionFeedLineData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;

        GeneralHeaderGrid.BindingContext = App.HistoryProductionFeedLineData;

        App.HistoryProductionFeedLineData.HouseDataChanged += HouseChanged;
    }
    #endregion Constructors

    void HouseChanged(object sender, EventArgs e)
    {
    }
    private bool Callback() => true;

    /// <summary>
    /// On appearing of the view, subscribe to the history data and reset the picker setup.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();

        App.HistoryProductionFeedLineData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
        App.HistoryProductionFeedLineData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;

        App.HistoryProductionFeedLineData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
        App.HistoryProductionFeedLineData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;

        App.HistoryProductionFeedLineData.HouseDataChanged -= HouseChanged;
        App.HistoryProductionFeedLineData.HouseDataChanged += HouseChanged;

        App.HistoryProductionFeedLineData.Subscribe().ConfigureAwait(false);

        // Makes the next collection change rebuild the picker from the current feed line count and
        // history index.
        _pickerSetup = false;
    }

    private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
    {
        // The event may be raised off the UI thread, so the flag check and the alert both run on
        // the main thread.
        Device.BeginInvokeOnMainThread(() =>
        {
            if (_alreadyCalled == false)
            {
                _alreadyCalled = true;

                AlertMessage();
            }
        });
    }

    private async void AlertMessage()
    {
        string ErrorMessage = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;

        await DisplayAlert(AppResources.General_Alert, ErrorMessage, AppResources.GenericPopup_OkButtonText);

        // After the user dismisses the alert, the history screen is left and the start page is
        // shown.
        await Navigation.PopToRootAsync();
    }

    /// <summary>
    ///     Since we cant disable Selecting on iOS but I dont want the cell to highlight.
    ///     Within xaml I set to Select = none 
    ///     Here i am setting items selected to null then its cancelled.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        if (HistoryProductionListView.SelectedItem != null)
        {
            HistoryProductionListView.SelectedItem = null;
        }
    }

    private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedIndex is -1 while the items are cleared or nothing is picked. Cast to uint, -1
        // would become 4294967295, so it is never passed on.
        if (ItemPicker.SelectedIndex == -1)
        {
            return;
        }

        // The picker position maps straight to the history index, so position 0 is the item
        // labelled "01".
        await App.HistoryProductionFeedLineData.ChangeHistoryIndex((uint)ItemPicker.SelectedIndex);
    }

    private void SetPicker()
    {
        if (_pickerSetup == false)
        {
            _pickerSetup = true;

            //Set up the picker with one item per feed line.
            SetupPicker(App.HistoryProductionFeedLineData.NumberOfFeedLines, (int)App.HistoryProductionFeedLineData.HistoryIndex, AppResources.History_Production_RuntimeFeedLine_ItemText);
            
            //On index change update current feed line data.
            ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
        }
        else
        {
            // The handler is detached while the items are rebuilt, so Clear and the reassigned
            // SelectedIndex do not reach ChangeHistoryIndex.
            ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;

            SetupPicker(App.HistoryProductionFeedLineData.NumberOfFeedLines, (int)App.HistoryProductionFeedLineData.HistoryIndex, AppResources.History_Production_RuntimeFeedLine_ItemText);

            ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
        }
    }

    private void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
    {
        ItemPicker.Items.Clear();

        // Labels are numbered from 1 with two digits. Three feed lines give "... 01", "... 02" and
        // "... 03". A count of zero leaves the picker empty.
        for (int i = 1; i <= numberOfItems; i++)
        {
            ItemPicker.Items.Add(pickerResourceText + " " + i.ToString("00"));
        }

        // This is set only after the items exist, because the index must fall within 0 to count-1.
        ItemPicker.SelectedIndex = selectedIndex;
    }

    /// <summary>
    /// Unsubscribe from the history data and its events when the view disappears.
    /// </summary>
    protected override void OnDisappearing()
    {
        App.HistoryProductionFeedLineData.Unsubscribe().ConfigureAwait(false);

        App.HistoryProductionFeedLineData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
        
        App.HistoryProductionFeedLineData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;

        App.HistoryProductionFeedLineData.HouseDataChanged -= HouseChanged;

        base.OnDisappearing();
    }

    private void HistoryProductionData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        try
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Both the picker and the list view are UI elements, so this runs on the main
                // thread.
                SetPicker();

                HistoryProductionListView.ItemsSource = App.HistoryProductionFeedLineData.SortedDataItems;
            });
        }
        catch
        {
            // The items have been cleared by the time this collection change fires
        }
    }
}
