/*
 * Keeps a list of history production tabs (water, dump scales, mortality, feeder fill, mechanical
 * scales, load cells, auxiliary data, feed lines, egg production, generator) in step with the
 * equipment the connected house reports. Subscribe registers Callback for ten house addresses;
 * each value received is decoded into a count or an enabled flag, and that sets a per-tab presence
 * flag. When a batch ends with its last element, UpdateListViewItems runs on the UI thread and
 * adds or removes the prebuilt items to match those flags. If anything was added, it sorts the
 * list by each item's Index, then raises a single Reset CollectionChanged. OnHouseTypeUpdated
 * clears every presence flag so the next batch decides the tabs from scratch.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionMainData : BaseModel
    {
        public HistoryProductionMainData()
            : base()
        {
            // The items must exist before the list is used, because UpdateListViewItems adds and
            // removes these same instances and finds them with Contains.
            InitListViewItems();

            // Assigned through the property, so PropertyChanged is raised once for the new
            // collection.
            ListViewItems = new ObservableCollection<HistoryProductionListViewItem>();

            _possibleListViewItems = new List<HistoryProductionListViewItem>
            {
                _waterListViewItem,
                _mortalityListViewItem,
                _feederFillListViewItem,
                _auxDataListViewItem,
                _feedLinesListViewItem,
                _feederFillListViewItem,
                _mechScalesListViewItem,
                _loadCellsListViewItem,
                _dumpScalesListViewItem,
                _eggProductionListViewItem,
                _generatorListViewItem
            };

            // Callback has one branch for each of these ten addresses, and Unsubscribe passes this
            // same list back.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                Addresses.House.FactoryWaterMeter.NumberOf,
                Addresses.House.FactoryDumpscale.NumberOf,
                Addresses.House.FactoryAuxiliaryInput.NumberOf,
                Addresses.House.FactoryFeedLine.NumberOf,
                Addresses.House.MortalityManagement.Enabled,
                Addresses.House.FactoryMechanicalScale.NumberOf,
                Addresses.House.FactoryLoadCell.NumberOf,
                Addresses.House.FactoryFeederFillClock.NumberOf,
                Addresses.House.FactoryEggCounter.NumberOf,
                Addresses.House.FactoryGenerator.NumberOf
            };
        }

        #region Private Members

        /// <summary>
        /// Each tab item is built once in InitListViewItems and reused for the life of this object.
        /// Its constructor argument is the Index that Sort orders by.
        /// </summary>
        private HistoryProductionListViewItem _waterListViewItem;
        private HistoryProductionListViewItem _mortalityListViewItem;
        private HistoryProductionListViewItem _auxDataListViewItem;
        private HistoryProductionListViewItem _feedLinesListViewItem;
        private HistoryProductionListViewItem _feederFillListViewItem;
        private HistoryProductionListViewItem _mechScalesListViewItem;
        private HistoryProductionListViewItem _loadCellsListViewItem;
        private HistoryProductionListViewItem _dumpScalesListViewItem;
        private HistoryProductionListViewItem _eggProductionListViewItem;
        private HistoryProductionListViewItem _generatorListViewItem;

        /// <summary>
        /// The presence flags are written by Callback and cleared by OnHouseTypeUpdated.
        /// UpdateListViewItems reads them to decide membership in ListViewItems.
        /// </summary>
        private bool _waterListViewItemIsPresent;
        private bool _mortalityListViewItemIsPresent;
        private bool _auxDataListViewItemIsPresent;
        private bool _feedLinesListViewItemIsPresent;
        private bool _feederFillListViewItemIsPresent;
        private bool _mechScalesListViewItemIsPresent;
        private bool _loadCellsListViewItemIsPresent;
        private bool _dumpScalesListViewItemIsPresent;
        private bool _eggProductionListViewItemIsPresent;
        private bool _generatorListViewItemIsPresent;

        /// <summary>
        /// These hold the last value decoded for each address. Only the comparison with zero, or
        /// the boolean itself, feeds a presence flag.
        /// </summary>
        private int NumberOfWaterMeters;
        private int NumberOfDumpScales;
        private int NumberOfAuxInputs;
        private int NumberOfFeedLines;
        private int NumberOfMechanicalScales;
        private int NumberOfFeederFillClocks;
        private int NumberOfLoadCells;
        private int NumberOfEggCounters;
        private int NumberOfGenerators;
        private bool MortalityEnabled;

        private readonly List<HistoryProductionListViewItem> _possibleListViewItems;
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        private ObservableCollection<HistoryProductionListViewItem> _listViewItems;

        #endregion

        /// <summary>
        /// Raised with a Reset action after an update pass adds or removes at least one item. It
        /// does not fire for a pass that only rewrites the dump scales title.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public ObservableCollection<HistoryProductionListViewItem> ListViewItems
        {
            get => _listViewItems;
            // The setter raises PropertyChanged only when a different collection instance is
            // assigned, not when items inside it change.
            set
            {
                if (_listViewItems != value)
                {
                    _listViewItems = value;
                    OnPropertyChanged(nameof(ListViewItems));
                }
            }
        }

        public override async Task Subscribe()
        {
            try
            {
                // The same Callback delegate is passed here and to Unsubscribe, so the pair
                // registers and removes the same handler.
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Only the flags are cleared. ListViewItems and the stored counts stay as they are until
        /// the next batch's last element triggers UpdateListViewItems and removes any tab whose
        /// flag was not set again.
        /// </summary>
        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            _waterListViewItemIsPresent = false;
            _mortalityListViewItemIsPresent = false;
            _auxDataListViewItemIsPresent = false;
            _feedLinesListViewItemIsPresent = false;
            _feederFillListViewItemIsPresent = false;
            _mechScalesListViewItemIsPresent = false;
            _loadCellsListViewItemIsPresent = false;
            _dumpScalesListViewItemIsPresent = false;
            _eggProductionListViewItemIsPresent = false;
            _generatorListViewItemIsPresent = false;
        }

        /// <summary>
        /// The communication manager calls this once per data element in a batch. The first and
        /// last arguments mark the batch bounds, and only last is used here.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // Empty or missing values, and elements that fail the base class's house
                // addressing check, change no state. The finally block still runs for them.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryWaterMeter.NumberOf))
                    {
                        // BitConverter reads the bytes in the machine's byte order. A value
                        // shorter than four bytes throws, and the catch below keeps the previous
                        // count and flag.
                        NumberOfWaterMeters = BitConverter.ToInt32(dataElement.Value);

                        _waterListViewItemIsPresent = NumberOfWaterMeters > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryDumpscale.NumberOf))
                    {
                        NumberOfDumpScales = BitConverter.ToInt32(dataElement.Value);

                        _dumpScalesListViewItemIsPresent = NumberOfDumpScales > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryAuxiliaryInput.NumberOf))
                    {
                        NumberOfAuxInputs = BitConverter.ToInt32(dataElement.Value);

                        _auxDataListViewItemIsPresent = NumberOfAuxInputs > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryFeedLine.NumberOf))
                    {
                        NumberOfFeedLines = BitConverter.ToInt32(dataElement.Value);

                        _feedLinesListViewItemIsPresent = NumberOfFeedLines > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.MortalityManagement.Enabled))
                    {
                        // ToBoolean reads only the first byte, so any nonzero first byte enables
                        // the mortality tab.
                        MortalityEnabled = BitConverter.ToBoolean(dataElement.Value);

                        _mortalityListViewItemIsPresent = MortalityEnabled;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryFeederFillClock.NumberOf))
                    {
                        NumberOfFeederFillClocks = BitConverter.ToInt32(dataElement.Value);

                        // Unlike the other counts, the feeder fill tab also needs IsCT3. A house
                        // with clocks that is not CT3 gets no feeder fill tab.
                        _feederFillListViewItemIsPresent = NumberOfFeederFillClocks > 0 && IsCT3;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryMechanicalScale.NumberOf))
                    {
                        NumberOfMechanicalScales = BitConverter.ToInt32(dataElement.Value);

                        _mechScalesListViewItemIsPresent = NumberOfMechanicalScales > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryLoadCell.NumberOf))
                    {
                        NumberOfLoadCells = BitConverter.ToInt32(dataElement.Value);

                        _loadCellsListViewItemIsPresent = NumberOfLoadCells > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryEggCounter.NumberOf))
                    {
                        NumberOfEggCounters = BitConverter.ToInt32(dataElement.Value);

                        _eggProductionListViewItemIsPresent = NumberOfEggCounters > 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryGenerator.NumberOf))
                    {
                        NumberOfGenerators = BitConverter.ToInt32(dataElement.Value);

                        _generatorListViewItemIsPresent = NumberOfGenerators > 0;
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
            finally
            {
                // Inside finally, so a failed or skipped last element still schedules the refresh
                // for the batch. Flags from earlier elements in the batch are applied together.
                if (last)
                {
                    // The refresh is marshalled to the UI thread because it mutates the bound
                    // ObservableCollection.
                    Device.BeginInvokeOnMainThread(UpdateListViewItems);
                }
            }
        }

        /// <summary>
        /// Indexes run 0, 2, 3, 4, 5, 6, 7, 8, 9, 10. Index 1 is not assigned, and Sort places tabs
        /// by these numbers whatever order they were added in.
        /// </summary>
        private void InitListViewItems()
        {
            _waterListViewItem = new HistoryProductionListViewItem(0)
            {
                TitleResourceText = AppResources.History_Production_Water_TabName
            };
            _mortalityListViewItem = new HistoryProductionListViewItem(2)
            {
                TitleResourceText = AppResources.History_Production_Mortality_TabName
            };
            _feederFillListViewItem = new HistoryProductionListViewItem(3)
            {
                TitleResourceText = AppResources.History_Production_FeederFill_Day_TabName
            };
            _mechScalesListViewItem = new HistoryProductionListViewItem(4)
            {
               TitleResourceText = AppResources.History_Production_MechanicalScales_TabName
            };
            _loadCellsListViewItem = new HistoryProductionListViewItem(5)
            {
                TitleResourceText = AppResources.History_Production_LoadCells_ItemText
            };
            // No title is set here, because UpdateListViewItems picks the dump scales title from
            // the house type each time the tab is present.
            _dumpScalesListViewItem = new HistoryProductionListViewItem(6);
            _auxDataListViewItem = new HistoryProductionListViewItem(7)
            {
                TitleResourceText = AppResources.History_Production_AuxiliaryData_TabName
            };
            _feedLinesListViewItem = new HistoryProductionListViewItem(8)
            {
                TitleResourceText = AppResources.History_Production_RuntimeFeedLine_TabName
            };
            _eggProductionListViewItem = new HistoryProductionListViewItem(9)
            {
                TitleResourceText = AppResources.History_Production_Egg_TabName
            };
            _generatorListViewItem = new HistoryProductionListViewItem(10)
            {
                TitleResourceText = AppResources.History_Production_RuntimeGenerator_TabName
            };
        }

        /// <summary>
        /// Each tab follows the same pattern: add it when its flag is set and it is missing, remove
        /// it when the flag is clear and it is present, otherwise leave it alone. Only adds set
        /// listSorted, because a removal keeps the remaining items in order.
        /// </summary>
        private void UpdateListViewItems()
        {
            bool listSorted = false;
            bool listChanged = false;

            if (_waterListViewItemIsPresent && !ListViewItems.Contains(_waterListViewItem))
            {
                ListViewItems.Add(_waterListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_waterListViewItemIsPresent && ListViewItems.Contains(_waterListViewItem))
            {
                ListViewItems.Remove(_waterListViewItem);
                listChanged = true;
            }

            if (_dumpScalesListViewItemIsPresent)
            {
                // Standard houses and any type that is neither standard nor breeder get the Feed
                // title. Only breeder houses get the DumpScales title.
                if (IsStandard)
                {
                    _dumpScalesListViewItem.TitleResourceText = AppResources.History_Production_Feed_TabName;
                }
                else if (IsBreeder)
                {
                    _dumpScalesListViewItem.TitleResourceText = AppResources.History_Production_DumpScales_TabName;
                }
                else
                {
                    _dumpScalesListViewItem.TitleResourceText = AppResources.History_Production_Feed_TabName;
                }

                // The title is rewritten on every pass while the tab is present, even when the
                // item is already in the list, so a house type change retitles it in place.
                if (!ListViewItems.Contains(_dumpScalesListViewItem))
                {
                    ListViewItems.Add(_dumpScalesListViewItem);
                    listSorted = true;
                    listChanged = true;
                }
            }
            else if (!_dumpScalesListViewItemIsPresent && ListViewItems.Contains(_dumpScalesListViewItem))
            {
                ListViewItems.Remove(_dumpScalesListViewItem);
                listChanged = true;
            }

            if (_mortalityListViewItemIsPresent && !ListViewItems.Contains(_mortalityListViewItem))
            {
                ListViewItems.Add(_mortalityListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_mortalityListViewItemIsPresent && ListViewItems.Contains(_mortalityListViewItem))
            {
                ListViewItems.Remove(_mortalityListViewItem);
                listChanged = true;
            }

            if (_feederFillListViewItemIsPresent && !ListViewItems.Contains(_feederFillListViewItem))
            {
                ListViewItems.Add(_feederFillListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_feederFillListViewItemIsPresent && ListViewItems.Contains(_feederFillListViewItem))
            {
                ListViewItems.Remove(_feederFillListViewItem);
                listChanged = true;
            }

            if (_mechScalesListViewItemIsPresent && !ListViewItems.Contains(_mechScalesListViewItem))
            {
                ListViewItems.Add(_mechScalesListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_mechScalesListViewItemIsPresent && ListViewItems.Contains(_mechScalesListViewItem))
            {
                ListViewItems.Remove(_mechScalesListViewItem);
                listChanged = true;
            }

            if (_loadCellsListViewItemIsPresent && !ListViewItems.Contains(_loadCellsListViewItem))
            {
                ListViewItems.Add(_loadCellsListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_loadCellsListViewItemIsPresent && ListViewItems.Contains(_loadCellsListViewItem))
            {
                ListViewItems.Remove(_loadCellsListViewItem);
                listChanged = true;
            }

            if (_auxDataListViewItemIsPresent && !ListViewItems.Contains(_auxDataListViewItem))
            {
                ListViewItems.Add(_auxDataListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_auxDataListViewItemIsPresent && ListViewItems.Contains(_auxDataListViewItem))
            {
                ListViewItems.Remove(_auxDataListViewItem);
                listChanged = true;
            }

            if (_feedLinesListViewItemIsPresent && !ListViewItems.Contains(_feedLinesListViewItem))
            {
                ListViewItems.Add(_feedLinesListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_feedLinesListViewItemIsPresent && ListViewItems.Contains(_feedLinesListViewItem))
            {
                ListViewItems.Remove(_feedLinesListViewItem);
                listChanged = true;
            }


            if (_eggProductionListViewItemIsPresent && !ListViewItems.Contains(_eggProductionListViewItem))
            {
                ListViewItems.Add(_eggProductionListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_eggProductionListViewItemIsPresent && ListViewItems.Contains(_eggProductionListViewItem))
            {
                ListViewItems.Remove(_eggProductionListViewItem);
                listChanged = true;
            }


            // CT2 houses and application revisions below 3930 never show the generator tab. It is
            // removed whatever its presence flag says, and the later branches are skipped.
            if (IsCT2 || App.HouseData.ApplRevisionNr < 3930)
            {
                if (ListViewItems.Contains(_generatorListViewItem))
                {
                    ListViewItems.Remove(_generatorListViewItem);
                    listChanged = true;
                }
            }
            else if (_generatorListViewItemIsPresent && !ListViewItems.Contains(_generatorListViewItem))
            {
                ListViewItems.Add(_generatorListViewItem);
                listSorted = true;
                listChanged = true;
            }
            else if (!_generatorListViewItemIsPresent && ListViewItems.Contains(_generatorListViewItem))
            {
                ListViewItems.Remove(_generatorListViewItem);
                listChanged = true;
            }

            // Sorting only after adds relies on the list already being in Index order from the
            // last pass.
            if (listSorted)
            {
                Sort();
            }

            if (listChanged)
            {
                // A single Reset is raised for the whole pass instead of one event per item.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// This is an in-place insertion sort by Index, ascending. Each item is walked left by
        /// adjacent swaps until its left neighbour's Index is not greater. For example, [6, 0, 2]
        /// becomes [0, 6, 2] and then [0, 2, 6]. Each indexer assignment on the
        /// ObservableCollection raises its own Replace notification.
        /// </summary>
        private void Sort()
        {
            try
            {
                // The outer loop stops at Count - 1 because j starts at i + 1. An empty or
                // single-item list does no passes.
                for (int i = 0; i < ListViewItems.Count - 1; i++)
                {
                    for (int j = i + 1; j > 0; j--)
                    {
                        // Positions 0 to j - 1 are already sorted, so the first in-order pair ends
                        // the walk for this item. Equal indexes are not swapped.
                        if (ListViewItems[j - 1].Index <= ListViewItems[j].Index)
                        {
                            break;
                        }

                        HistoryProductionListViewItem temporaryValue = ListViewItems[j - 1];
                        ListViewItems[j - 1] = ListViewItems[j];
                        ListViewItems[j] = temporaryValue;
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Raises the event only if it has subscribers. It is virtual so a derived class can
        /// intercept the Reset before it is raised.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
