/*
 * Keeps a bird weigher's daily history entries in step with the controller and offers them as a
 * sorted list for display. OnCounterChanged reads the entry count and adds one item per new index.
 * On its first run it subscribes to six address ranges and to today's values. Callback sends each
 * incoming element to the item whose index is at address level 3, and re-sorts when a batch ends.
 * SortItems rebuilds SortedDataItems with today's values first, then raises CollectionChanged with
 * Reset. The _subscribed flag is shared by OnCounterChanged, Subscribe and Unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher;

namespace API.Mobile.CT3.Model.History;

public class HistoryBirdsDayData : BaseModel
{
    #region Instance variables

    // ReSharper disable InconsistentNaming

    #region DataElementRanges

    private readonly IDataElementAddress _startAddressDayNumber;
    /// <summary>
    /// Each start address is paired with its end address to form one entry in _ranges. The end
    /// address is made in the constructor by CreateRangeEndAddress with the argument 3.
    /// </summary>
    private readonly IDataElementAddress _endAddressDayNumber;

    private readonly IDataElementAddress _startAddressWeight;
    private readonly IDataElementAddress _endAddressWeight;

    private readonly IDataElementAddress _startAddressStandard;
    private readonly IDataElementAddress _endAddressStandard;

    private readonly IDataElementAddress _startAddressGrowth;
    private readonly IDataElementAddress _endAddressGrowth;

    private readonly IDataElementAddress _startAddressUniformity;
    private readonly IDataElementAddress _endAddressUniformity;

    private readonly IDataElementAddress _startAddressNumber;
    private readonly IDataElementAddress _endAddressNumber;

    /// <summary>
    /// OnCounterChanged sets this to true before it awaits Subscribe, so a second counter change
    /// during that await does not subscribe again. Subscribe sets it back to false when
    /// disconnected or when it fails.
    /// </summary>
    private bool _subscribed;

    /// <summary>
    /// The same list instance goes to both Subscribe and Unsubscribe of the communication manager,
    /// so the ranges removed are the ranges that were registered.
    /// </summary>
    private readonly List<IDataElementRange> _ranges;

    // ReSharper enable InconsistentNaming

    #endregion DataElementRanges

    #endregion Instance variables

    #region Instance properties

    #region DataItem

    /// <summary>
    /// This gets the address for the number of history entries
    /// </summary>
    public IDataElementAddress CounterAddress => Addresses.House.BirdWeigher.HistoryDay.NumberOf;

    /// <summary>
    /// This gets the base history data item address
    /// </summary>
    public IDataElementAddress BaseEntryAddress => Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Root;

    /// <summary>
    /// This gets the DataElementAddress
    /// </summary>
    public IDataElementAddress BaseAddress { get; }

    /// <summary>
    /// This gets the todays data item
    /// </summary>
    private HistoryBirdsDataItem TodaysValues { get; }

    /// <summary>
    /// This gets the HistoryDataItems
    /// </summary>
    public Collection<HistoryBirdsDataItem> HistoryDataItems { get; }

    #endregion DataItem

    #region Viewing list

    /// <summary>
    /// SortItems swaps in a new instance instead of editing this one. Anyone holding the old
    /// reference must take the new one from CollectionChanged, whose sender is this property.
    /// </summary>
    public ObservableCollection<HistoryBirdsDataItem> SortedDataItems { get; set; }

    #endregion Viewing list

    #endregion Instance properties

    #region Constructors

    public HistoryBirdsDayData()
    {
        // TodaysValues and every history item made in OnCounterChanged share this address.
        BaseAddress = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Root, 3);
        HistoryDataItems = new Collection<HistoryBirdsDataItem>();
        SortedDataItems = new ObservableCollection<HistoryBirdsDataItem>();

        #region Create item

        // Today's values are kept out of HistoryDataItems, so Callback never indexes them. The
        // item subscribes on its own and is placed at the front in SortItems.
        TodaysValues = new HistoryBirdsDataItem(BaseAddress, Addresses.House.BirdWeigher.HistoryDay.TodaysValues.Root, true);

        #endregion Create item

        #region ReSharper dataelement ranges

        _startAddressDayNumber = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Age);
        _endAddressDayNumber = DataElementAddress.CreateRangeEndAddress(_startAddressDayNumber, 3);

        _startAddressWeight = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Weight);
        _endAddressWeight = DataElementAddress.CreateRangeEndAddress(_startAddressWeight, 3);

        _startAddressStandard = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Standard);
        _endAddressStandard = DataElementAddress.CreateRangeEndAddress(_startAddressStandard, 3);

        _startAddressGrowth = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Growth);
        _endAddressGrowth = DataElementAddress.CreateRangeEndAddress(_startAddressGrowth, 3);

        _startAddressUniformity = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Uniformity);
        _endAddressUniformity = DataElementAddress.CreateRangeEndAddress(_startAddressUniformity, 3);

        _startAddressNumber = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.HistoryEntry.Number);
        _endAddressNumber = DataElementAddress.CreateRangeEndAddress(_startAddressNumber, 3);

        // The capacity matches the six field ranges: age, weight, standard, growth, uniformity and
        // number.
        _ranges = new List<IDataElementRange>(6)
                  {
                      new DataElementRange(_startAddressDayNumber, _endAddressDayNumber),
                      new DataElementRange(_startAddressWeight, _endAddressWeight),
                      new DataElementRange(_startAddressStandard, _endAddressStandard),
                      new DataElementRange(_startAddressGrowth, _endAddressGrowth),
                      new DataElementRange(_startAddressUniformity, _endAddressUniformity),
                      new DataElementRange(_startAddressNumber, _endAddressNumber)
                  };

        #endregion ReSharper dataelement ranges
    }

    #endregion Constructors

    #region Instance methods

    #region Trends

    /// <summary>
    /// This creates a history item
    /// </summary>
    /// <param name="baseAddress">The base address</param>
    /// <param name="baseEntryAddress">The base entry address</param>
    /// <returns></returns>
    private HistoryBirdsDataItem CreateItem(IDataElementAddress baseAddress, IDataElementAddress baseEntryAddress)
    {
        // History entries pass false, while TodaysValues is created with true.
        return new HistoryBirdsDataItem(baseAddress, baseEntryAddress, false);
    }

    #endregion Trends

    #region Subscribe

    public override async Task Subscribe()
    {
        try
        {
            // Nothing is subscribed while disconnected. Any failure is swallowed and clears
            // _subscribed, so the next counter change tries again.
            if (App.FACPClient?.IsConnected ?? false)
            {
                // Callback is registered for all six ranges before today's values subscribe.
                // _subscribed becomes true only after both awaits succeed.
                await App.CommunicationManager.Subscribe(_ranges, Callback, null);

                await TodaysValues.Subscribe()
                                  .ConfigureAwait(false);

                _subscribed = true;
            }
            else
            {
                _subscribed = false;
            }
        }
        catch (Exception) { _subscribed = false; }
    }

    #endregion Subscribe

    #region Unsubscribe

    public override async Task Unsubscribe()
    {
        try
        {
            if (App.FACPClient?.IsConnected ?? false)
            {
                // Errors while unsubscribing are ignored. The flag is still cleared below, so a
                // later counter change subscribes again.
                await App.CommunicationManager.Unsubscribe(_ranges, Callback, null);

                await TodaysValues.Unsubscribe()
                                  .ConfigureAwait(false);
            }
        }
        catch (Exception) { }

        _subscribed = false;
    }

    #endregion Unsubscribe

    #endregion Instance methods

    #region Events

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    #region Callback

    protected override void Callback(IDataElement dataElement, bool first, bool last)
    {
        // Elements whose value is null or empty are skipped, as are those that fail the house
        // address check.
        if (dataElement.Value is { Length: > 0 } && CheckHouseAddressing(dataElement))
        {
            // The index at address level 3 chooses the entry. For example, an element whose
            // level-3 index is 2 updates HistoryDataItems[2].
            HistoryDataItems[dataElement.Address[3].Index].TryUpdate(dataElement, first, last);

            // Sorting waits for the last element of a batch, so the list is rebuilt once per batch
            // and not once per element.
            if (last)
            {
                SortItems();
            }
        }
    }

    #endregion Callback

    #region CounterChanged

    internal async void OnCounterChanged(IDataElement dataElement)
    {
        int oldCount = HistoryDataItems.Count;
        // The first four bytes of the value are read as an Int32 in the machine's byte order.
        int newCount = BitConverter.ToInt32(dataElement.Value, 0);

        // The list only grows. For example, going from 3 to 5 adds entries 3 and 4. If the new
        // count is lower, the existing items are kept.
        if (oldCount < newCount)
        {
            for (int i = oldCount; i < newCount; i++)
            {
                // The root entry address is copied and its last level's index is set to i, so each
                // item points at its own history slot.
                IDataElementAddress address = new DataElementAddress(BaseEntryAddress);
                address[address.Count - 1].Index = (ushort)i;

                HistoryBirdsDataItem item = CreateItem(BaseAddress, address);

                HistoryDataItems.Add(item);
            }
        }

        // Reset is raised even when the count did not change.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

        if (!_subscribed)
        {
            // The flag is set before the await so that overlapping calls to this async void method
            // do not start a second subscription.
            _subscribed = true;
            await Subscribe();
        }
    }

    #endregion CounterChanged

    #region SortItems

    /// <summary>
    /// This sorts the items
    /// </summary>
    public void SortItems()
    {
        // Entries are ordered by highest DayWeekValue first. Entries with equal values keep their
        // collection order, because OrderByDescending is stable.
        List<HistoryBirdsDataItem> sortedItems = HistoryDataItems.OrderByDescending(dataItem => dataItem.DayWeekValue)
                                                                 .ToList();
        sortedItems.Insert(0, TodaysValues);

        SortedDataItems = new ObservableCollection<HistoryBirdsDataItem>(sortedItems);

        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    #endregion SortItems

    /// <summary>
    /// This raises the CollectionChanged event
    /// </summary>
    /// <param name="e">The NotifyCollectionChangedEventArgs</param>
    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // The sorted list is passed as the sender, not this object.
        CollectionChanged?.Invoke(SortedDataItems, e);
    }

    #endregion Events
}
