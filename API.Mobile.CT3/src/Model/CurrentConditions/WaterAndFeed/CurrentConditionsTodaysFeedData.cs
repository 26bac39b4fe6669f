/*
 * Tracks today's feed consumption for three kinds of feed sensor: dump scales, mechanical scales
 * and load cells. For each kind it exposes a per-sensor collection, a total amount and a page in a
 * carousel. Subscribe only watches the three sensor-count addresses. Callback reacts to each count
 * by rebuilding that kind's sensor list and subscribing to its total and per-sensor addresses, or
 * by unsubscribing when the count is zero. Per-sensor values are then routed by address into the
 * matching collection under a lock. At the end of each batch (last), Callback either raises
 * FeedIsNotEnabled or refreshes the carousel and raises a Reset CollectionChanged. Unsubscribe
 * removes the count subscription and any per-kind subscriptions that are still active.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    /// <summary>
    /// Its CollectionChanged is raised only with Reset, once per completed batch in which at least
    /// one sensor kind is installed or no count arrived.
    /// </summary>
    public class CurrentConditionsTodaysFeedData : CurrentCondtitionsTodaysDataItemBase, INotifyCollectionChanged
    {
        public delegate void CarouselDataHasChangedEvent(object sender, EventArgs e);
        public delegate void FeedIsNotEnabledEvent(object sender, EventArgs e);

        /// <summary>
        /// Start and end addresses are paired into DataElementRange objects, which
        /// SubscribeToDumpScale and UnsubscribeFromDumpScale rebuild from these same fields.
        /// </summary>
        private readonly IDataElementAddress _dumpScaleStartAddressDescription;
        private readonly IDataElementAddress _dumpScaleEndAddressDescription;
        private readonly IDataElementAddress _dumpScaleStartAddressAmountToday;
        private readonly IDataElementAddress _dumpScaleEndAddressAmountToday;
        private readonly List<IDataElementRange> _dumpScaleRanges;

        private readonly IDataElementAddress _mechScaleStartAddressAmountToday;
        private readonly IDataElementAddress _mechScaleEndAddressAmountToday;
        private readonly List<IDataElementRange> _mechScaleRanges;

        private readonly IDataElementAddress _loadCellStartAddressAmountToday;
        private readonly IDataElementAddress _loadCellEndAddressAmountToday;
        private readonly IDataElementAddress _loadCellReadoutsStartAddressAmountToday;
        private readonly IDataElementAddress _loadCellReadoutsEndAddressAmountToday;
        private readonly List<IDataElementRange> _loadCellRanges;

        /// <summary>
        /// Holds the three sensor-count addresses. Subscribe watches only these, so every other
        /// subscription in this class is started from Callback once a count arrives.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        /// <summary>
        /// Each of these lists holds one total-amount address. It is subscribed together with that
        /// kind's ranges and decoded in its own Callback branch.
        /// </summary>
        private readonly List<IDataElementAddress> _dumpScaleSubscriptionAddresses;
        private readonly List<IDataElementAddress> _mechScaleSubscriptionAddresses;
        private readonly List<IDataElementAddress> _loadCellSubscriptionAddresses;

        /// <summary>
        /// These items are created once and reused. UpdateCarouselItems adds and removes these same
        /// instances, and their Index fixes the page order after sorting.
        /// </summary>
        private TodaysWaterAndFeedCarouselItem _dumpScaleCarouselItem;
        private TodaysWaterAndFeedCarouselItem _mechScaleCarouselItem;
        private TodaysWaterAndFeedCarouselItem _loadCellCarouselItem;
        private TodaysWaterAndFeedCarouselItem _loadCellReadoutsCarouselItem;

        /// <summary>
        /// Counts are decoded from the count addresses. Callback compares sensor indexes against
        /// them, and the per-kind unsubscribe methods set them back to 0.
        /// </summary>
        private int _numberOfDumpScales;
        private int _numberOfMechScales;
        private int _numberOfLoadCells;
        /// <summary>
        /// An installed flag is true while the last non-empty count for that kind was above zero.
        /// It decides carousel membership and whether FeedIsNotEnabled fires, and for mechanical
        /// scales and load cells it gates the total-amount updates.
        /// </summary>
        private bool _dumpScaleInstalled;
        private bool _mechScaleInstalled;
        private bool _loadCellInstalled;
        /// <summary>
        /// These flags stop Callback from subscribing twice when a positive count is sent again.
        /// Unsubscribe reads them to decide which per-kind teardown to run.
        /// </summary>
        private bool _subscribedToDumpScale;
        private bool _subscribedToMechScale;
        private bool _subscribedToLoadCell;
        /// <summary>
        /// Set when any non-empty count arrives in the current batch and cleared at batch end.
        /// FeedIsNotEnabled is raised only when it is set, so a batch that carries only amounts
        /// never reports feed as disabled.
        /// </summary>
        private bool _subscribedSensorsChecked;
        private double _dumpScaleAmountTotal;
        private double _mechScaleAmountTotal;
        private double _loadCellAmountTotal;

        private bool _totalAmountIsVisible;

        /// <summary>
        /// Holds the unsorted working set of visible pages. FeedCarouselItems is the sorted copy
        /// that SortCarouselItems builds from it.
        /// </summary>
        private ObservableCollection<TodaysWaterAndFeedCarouselItem> _feedCarouselItems;

        /// <summary>
        /// Only builds addresses, ranges and carousel items; no subscription is made until
        /// Subscribe is called.
        /// </summary>
        internal CurrentConditionsTodaysFeedData()
        {
            SensorResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedSensorHeaderText;
            NameResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedNameHeaderText;
            TotalAmountResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedTotalText;

            DumpScaleSensors = new ObservableCollection<TodaysFeedSensorData>();
            MechScaleSensors = new ObservableCollection<TodaysFeedSensorData>();
            LoadCellSensors = new ObservableCollection<TodaysFeedSensorData>();
            LoadCellReadoutSensors = new ObservableCollection<TodaysFeedSensorData>();

            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMechanicalScale.NumberOf,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryLoadCell.NumberOf
            };

            // Index gives the page order after sorting: mechanical scale 0, load cell 1, load cell
            // readouts 2, dump scale 3. The order in which items are added does not matter.
            _mechScaleCarouselItem = new TodaysWaterAndFeedCarouselItem()
            {
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedMechanicalScaleText,
                Index = 0
            };
            _loadCellCarouselItem = new TodaysWaterAndFeedCarouselItem()
            {
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedLoadCellText,
                Index = 1
            };

            _loadCellReadoutsCarouselItem = new TodaysWaterAndFeedCarouselItem()
            {
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedLoadCellReadoutsText,
                Index = 2
            };

            _dumpScaleCarouselItem = new TodaysWaterAndFeedCarouselItem()
            {
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedTypeText,
                Index = 3
            };

            _feedCarouselItems = new ObservableCollection<TodaysWaterAndFeedCarouselItem>();
            FeedCarouselItems = new ObservableCollection<TodaysWaterAndFeedCarouselItem>();

            _dumpScaleSubscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.Today
                    .Amount
            };
            _dumpScaleStartAddressDescription = Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.Description;
            // The end address is derived from the start with argument 1. Start and end together
            // bound the description range that is subscribed once dump scales are present.
            _dumpScaleEndAddressDescription =
                DataElementAddress.CreateRangeEndAddress(_dumpScaleStartAddressDescription, 1);
            _dumpScaleStartAddressAmountToday = Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.Today.Amount;
            _dumpScaleEndAddressAmountToday =
                DataElementAddress.CreateRangeEndAddress(_dumpScaleStartAddressAmountToday, 1);
            _dumpScaleRanges = new List<IDataElementRange>()
            {
                new DataElementRange(_dumpScaleStartAddressDescription, _dumpScaleEndAddressDescription),
                new DataElementRange(_dumpScaleStartAddressAmountToday, _dumpScaleEndAddressAmountToday)
            };

            _mechScaleSubscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement
                    .Today.Amount
            };

            _mechScaleStartAddressAmountToday = Valroza.CT3.UI.Application.Model.Addresses.Domain.MechanicalScale
                .History.TodaysValues.Today;
            _mechScaleEndAddressAmountToday =
                DataElementAddress.CreateRangeEndAddress(_mechScaleStartAddressAmountToday, 1);
            _mechScaleRanges = new List<IDataElementRange>()
            {
                new DataElementRange(_mechScaleStartAddressAmountToday, _mechScaleEndAddressAmountToday)
            };

            _loadCellSubscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement
                    .Today.Amount
            };

            _loadCellStartAddressAmountToday = Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.TodaysValues.Today;
            _loadCellEndAddressAmountToday = DataElementAddress.CreateRangeEndAddress(_loadCellStartAddressAmountToday, 1);

            _loadCellReadoutsStartAddressAmountToday = Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.AdjustedValue;
            _loadCellReadoutsEndAddressAmountToday =
                DataElementAddress.CreateRangeEndAddress(_loadCellReadoutsStartAddressAmountToday, 1);

            _loadCellRanges = new List<IDataElementRange>()
            {
                new DataElementRange(_loadCellStartAddressAmountToday, _loadCellEndAddressAmountToday),
                new DataElementRange(_loadCellReadoutsStartAddressAmountToday, _loadCellReadoutsEndAddressAmountToday)
            };


            _subscriptionRanges = new List<IDataElementRange>()
            {
                new DataElementRange(_dumpScaleStartAddressDescription, _dumpScaleEndAddressDescription),
                new DataElementRange(_dumpScaleStartAddressAmountToday, _dumpScaleEndAddressAmountToday),
                new DataElementRange(_mechScaleStartAddressAmountToday, _mechScaleEndAddressAmountToday),
                new DataElementRange(_loadCellStartAddressAmountToday, _loadCellEndAddressAmountToday)
            };

            _subscribedSensorsChecked = false;
        }

        /// <summary>
        /// Subscribes Callback to the three count addresses. The boolean result is ignored, and any
        /// exception is caught and discarded, so the caller never sees a failure.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback))
                {
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Makes three separate subscriptions: the dump scale total, the description range and
        /// today's amount range. The subscribed flag is set after all three awaits, whatever they
        /// return.
        /// </summary>
        public async Task SubscribeToDumpScale()
        {
            if (await App.CommunicationManager.Subscribe(_dumpScaleSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Subscribe(new DataElementRange(_dumpScaleStartAddressDescription,
                _dumpScaleEndAddressDescription), Callback))
            {
            }

            if (await App.CommunicationManager.Subscribe(new DataElementRange(_dumpScaleStartAddressAmountToday,
                _dumpScaleEndAddressAmountToday), Callback))
            {
            }

            _subscribedToDumpScale = true;
        }

        /// <summary>
        /// Mirrors SubscribeToDumpScale. It also clears the installed flag and sets the count to 0,
        /// so later per-sensor values fail the index check in Callback and are dropped.
        /// </summary>
        public async Task UnsubscribeFromDumpScale()
        {
            if (await App.CommunicationManager.Unsubscribe(_dumpScaleSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Unsubscribe(new DataElementRange(_dumpScaleStartAddressDescription,
                _dumpScaleEndAddressDescription), Callback))
            {
            }

            if (await App.CommunicationManager.Unsubscribe(new DataElementRange(_dumpScaleStartAddressAmountToday,
                _dumpScaleEndAddressAmountToday), Callback))
            {
            }

            _subscribedToDumpScale = false;
            _dumpScaleInstalled = false;
            _numberOfDumpScales = 0;
        }

        /// <summary>
        /// Uses the prebuilt _mechScaleRanges list rather than building ranges inline, then sets
        /// the subscribed flag whatever the results were.
        /// </summary>
        public async Task SubscribeToMechScale()
        {
            if (await App.CommunicationManager.Subscribe(_mechScaleSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Subscribe(_mechScaleRanges, Callback))
            {
            }

            _subscribedToMechScale = true;
        }

        public async Task UnsubscribeFromMechScale()
        {
            if (await App.CommunicationManager.Unsubscribe(_mechScaleSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Unsubscribe(_mechScaleRanges, Callback))
            {
            }

            _subscribedToMechScale = false;
            _mechScaleInstalled = false;
            _numberOfMechScales = 0;
        }

        /// <summary>
        /// _loadCellRanges covers both today's load cell amounts and the AdjustedValue readout
        /// range, so one call feeds both LoadCellSensors and LoadCellReadoutSensors.
        /// </summary>
        public async Task SubscribeToLoadCell()
        {
            if (await App.CommunicationManager.Subscribe(_loadCellSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Subscribe(_loadCellRanges, Callback))
            {
            }

            _subscribedToLoadCell = true;
        }

        /// <summary>
        /// Besides unsubscribing, it clears the installed flag and sets the count to 0, as the
        /// other per-kind teardown methods do.
        /// </summary>
        public async Task UnsubscribeFromLoadCell()
        {
            if (await App.CommunicationManager.Unsubscribe(_loadCellSubscriptionAddresses, Callback))
            {
            }

            if (await App.CommunicationManager.Unsubscribe(_loadCellRanges, Callback))
            {
            }

            _subscribedToLoadCell = false;
            _loadCellInstalled = false;
            _numberOfLoadCells = 0;
        }

        /// <summary>
        /// Unsubscribe finishes before Subscribe starts, so the counts arrive again and Callback
        /// rebuilds every installed kind from scratch. The method returns void, so callers cannot
        /// await it.
        /// </summary>
        public async void ReSubscribe()
        {
            await Unsubscribe();
            await Subscribe();
        }

        /// <summary>
        /// Removes the count subscription, then the per-kind subscriptions whose flags are set.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback))
                {
                    
                }

                // Each per-kind teardown also resets that kind's installed flag and count, so a
                // later Subscribe starts from an empty state.
                if (_subscribedToDumpScale)
                {
                    await UnsubscribeFromDumpScale();
                }
                
                if (_subscribedToMechScale)
                {
                    await UnsubscribeFromMechScale();
                }
                
                if (_subscribedToLoadCell)
                {
                    await UnsubscribeFromLoadCell();
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                // Runs even if an unsubscribe threw. The fresh empty set makes the next
                // UpdateCarouselItems see every installed kind as newly added, so it re-sorts and
                // re-marks the icons.
                _feedCarouselItems = new ObservableCollection<TodaysWaterAndFeedCarouselItem>();
                _subscribedToDumpScale = false;
                _subscribedToMechScale = false;
                _subscribedToLoadCell = false;
            }
        }

        /// <summary>
        /// Dispatches on the element's address in this order: the three counts, the three totals,
        /// then per-sensor entries (dump scale root, load cell identifier, mechanical scale
        /// identifier). After dispatch it runs the batch-end step whenever last is true. Because it
        /// is async void, the awaited subscription calls finish inside the callback.
        /// </summary>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            var address = dataElement.Address;
            if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf))
            {
                // An empty value is ignored: the count stays as it was and the batch is not marked
                // as checked.
                if (dataElement.Value.Length != 0)
                {
                    // BitConverter.ToInt32 reads the first four bytes in platform byte order. For
                    // example, bytes 02 00 00 00 on a little-endian device give 2 dump scales.
                    _numberOfDumpScales = BitConverter.ToInt32(dataElement.Value, 0);
                    _subscribedSensorsChecked = true;
                    if (_numberOfDumpScales > 0)
                    {
                        // The installed flag must be set before UpdateDumpScaleSensorData runs,
                        // because that method only adds entries while the flag is true.
                        _dumpScaleInstalled = true;
                        // Runs on every positive count, even an unchanged one, so every entry is
                        // disposed and recreated each time.
                        UpdateDumpScaleSensorData();
                        if (!_subscribedToDumpScale)
                        {
                            // Subscribing after the list is rebuilt means per-sensor values find
                            // entries at their index when they arrive.
                            await SubscribeToDumpScale();
                        }
                    }
                    else
                    {
                        if (_subscribedToDumpScale)
                        {
                            await UnsubscribeFromDumpScale();
                        }
                        _dumpScaleInstalled = false;
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMechanicalScale.NumberOf))
            {
                if (dataElement.Value.Length != 0)
                {
                    _subscribedSensorsChecked = true;
                    _numberOfMechScales = BitConverter.ToInt32(dataElement.Value, 0);
                    if (_numberOfMechScales > 0)
                    {
                        _mechScaleInstalled = true;
                        UpdateMechScaleSensorData();
                        if (!_subscribedToMechScale)
                        {
                            await SubscribeToMechScale();
                        }
                    }
                    else
                    {
                        _mechScaleInstalled = false;
                        if (_subscribedToMechScale)
                        {
                            await UnsubscribeFromMechScale();
                        }
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryLoadCell.NumberOf))
            {
                if (dataElement.Value.Length != 0)
                {
                    _subscribedSensorsChecked = true;
                    _numberOfLoadCells = BitConverter.ToInt32(dataElement.Value, 0);
                    if (_numberOfLoadCells > 0)
                    {
                        _loadCellInstalled = true;
                        UpdateLoadCellSensorData();
                        if (!_subscribedToLoadCell)
                        {
                            await SubscribeToLoadCell();
                        }
                    }
                    else
                    {
                        _loadCellInstalled = false;
                        if (_subscribedToLoadCell)
                        {
                            await UnsubscribeFromLoadCell();
                        }
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.Today.Amount))
            {
                // This address updates the dump scale total only when IsCT2 and IsBreeder are not
                // both true. In that combined case the total is instead summed from the per-sensor
                // amounts in the dump scale entry branch.
                if (_dumpScaleInstalled && (!IsCT2 || !IsBreeder) && dataElement.Value.Length >= sizeof(uint))
                {
                    if (IsCT2)
                    {
                        // With IsCT2 the raw value is used as it is. With IsBreeder it goes
                        // through the weight unit conversion. BitConverter needs at least four
                        // bytes here, so shorter values are skipped by the check above.
                        DumpScaleAmountTotal = BitConverter.ToUInt32(dataElement.Value, 0);

                    }
                    else if (IsBreeder)
                    {
                        DumpScaleAmountTotal = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));

                    }
                    else
                    {
                        // The raw value is in hundredths, so raw 12345 is shown as 123.45.
                        DumpScaleAmountTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        DumpScaleAmountTotal = DumpScaleAmountTotal / 100.0;
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Today.Amount))
            {
                // Unlike the dump scale branch, this one checks only for a non-empty value, not
                // for at least four bytes.
                if (dataElement.Value.Length != 0)
                {
                    if (_mechScaleInstalled)
                    {
                        if (IsBreeder)
                        {
                            // Breeder values go through UnitConverter. Otherwise the raw value is
                            // divided by 100, so 250 becomes 2.5.
                            MechScaleAmountTotal = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        }
                        else
                        {
                            MechScaleAmountTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                            MechScaleAmountTotal = MechScaleAmountTotal / 100.0;
                        }
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Today.Amount))
            {
                if (dataElement.Value.Length != 0)
                {
                    if (_loadCellInstalled)
                    {
                        if (IsBreeder)
                        {
                            // Follows the same rule as the mechanical scale total: breeder values
                            // are converted by UnitConverter, other values are read as hundredths.
                            LoadCellAmountTotal = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        }
                        else
                        {
                            LoadCellAmountTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                            LoadCellAmountTotal = LoadCellAmountTotal / 100.0;
                        }
                    }
                }
            }
            else if (DataElementAddress.AreEqual(address, DumpScaleEntryBaseAddress, 0, 1))
            {
                // The index must be below both the decoded count and the list size. Values for
                // sensors that are no longer installed, or that arrive before the list is rebuilt,
                // are dropped.
                if (dataElement.Value.Length != 0 && dataElement.Address[1].Index < _numberOfDumpScales && dataElement.Address[1].Index < DumpScaleSensors.Count)
                {
                    // When IsCT2 and IsBreeder are both true, today's amount values drive the
                    // total. After one sensor is updated, all amounts are summed, so sensors at
                    // 10.5 and 4 give a total of 14.5.
                    if (IsCT2 && IsBreeder && DataElementAddress.IsBaseEqual(address, _dumpScaleStartAddressAmountToday))
                    {
                        double totalAmount = 0;
                        // The lock covers both the update and the sum, so
                        // UpdateDumpScaleSensorData cannot rebuild the list partway through.
                        lock (DumpScaleSensors)
                        {
                            DumpScaleSensors[(int) dataElement.Address[1].Index].TryUpdate(dataElement, first, last);
                            for (int i = 0; i < DumpScaleSensors.Count; i++)
                            {
                                totalAmount+= DumpScaleSensors[i].Amount;
                            }
                        }
                        DumpScaleAmountTotal = totalAmount;
                    }
                    else
                    {
                        lock (DumpScaleSensors)
                        {
                            DumpScaleSensors[(int)dataElement.Address[1].Index].TryUpdate(dataElement, first, last);
                        }    
                    }

                }
            }
            else if (address[1].Identifier == LoadCellEntryBaseAddress[1].Identifier)
            {
                if (dataElement.Value.Length != 0 && dataElement.Address[1].Index < _numberOfLoadCells && dataElement.Address[1].Index < LoadCellSensors.Count)
                {
                    // AdjustedValue addresses go to the readout list and every other load cell
                    // address goes to LoadCellSensors.
                    if (DataElementAddress.AreEqual(address, LoadCellReadOutValuesEntryBaseAddress, 2, 1))
                    {
                        lock (LoadCellReadoutSensors)
                        {
                            LoadCellReadoutSensors[(int) dataElement.Address[1].Index].TryUpdate(dataElement, first,
                                last);
                            // Names are 1-based, so index 0 becomes the load cell text followed by
                            // " 1".
                            LoadCellReadoutSensors[(int) dataElement.Address[1].Index].Name =
                                API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedLoadCellText + " " +
                                (dataElement.Address[1].Index + 1);
                        }
                    }
                    else
                    {
                        lock (LoadCellSensors)
                        {
                            LoadCellSensors[(int) dataElement.Address[1].Index].TryUpdate(dataElement, first, last);
                            LoadCellSensors[(int) dataElement.Address[1].Index].Name = API.Mobile.CT3.Resx.AppResources
                                                                                           .CurrentConditions_TodaysFeedLoadCellText + " " +
                                                                                       (dataElement.Address[1].Index + 1);
                        }
                    }
                }
            }
            else if (address[1].Identifier == MechScaleEntryBaseAddress[1].Identifier)
            {
                if (dataElement.Value.Length != 0 && dataElement.Address[1].Index < _numberOfMechScales && dataElement.Address[1].Index < MechScaleSensors.Count)
                {
                    // Same rule as for dump scales: when IsCT2 and IsBreeder are both true,
                    // today's amount values make the total the sum of every sensor's Amount.
                    if (IsCT2 && IsBreeder && DataElementAddress.IsBaseEqual(address, _mechScaleStartAddressAmountToday))
                    {
                        double totalAmount = 0;
                        lock (MechScaleSensors)
                        {
                            MechScaleSensors[(int) dataElement.Address[1].Index].TryUpdate(dataElement, first, last);
                            MechScaleSensors[(int) dataElement.Address[1].Index].Name =
                                API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedMechanicalScaleText + " " +
                                (dataElement.Address[1].Index + 1);
                            for (int i = 0; i < MechScaleSensors.Count; i++)
                            {
                                totalAmount+= MechScaleSensors[i].Amount;
                            }
                        }
                        MechScaleAmountTotal = totalAmount;
                    }
                    else 
                    {
                        lock (MechScaleSensors)
                        {
                            MechScaleSensors[(int) dataElement.Address[1].Index].TryUpdate(dataElement, first, last);
                            MechScaleSensors[(int) dataElement.Address[1].Index].Name =
                                API.Mobile.CT3.Resx.AppResources.CurrentConditions_TodaysFeedMechanicalScaleText + " " +
                                (dataElement.Address[1].Index + 1);
                        }
                    }
                }
            }

            // Batch-end processing runs only once the last element of a delivery has been handled.
            if (last)
            {
                // Feed is reported as not enabled only when no kind is installed and at least one
                // count was actually seen in this batch.
                if (!_dumpScaleInstalled && !_mechScaleInstalled && !_loadCellInstalled && _subscribedSensorsChecked)
                {
                    OnFeedIsNotEnabled(EventArgs.Empty);
                }
                else
                {
                    // The carousel is synced before the unit text is refreshed and the Reset is
                    // raised, so listeners that re-read the data see the current pages.
                    UpdateCarouselItems();
                    UnitResourceText = UnitConverter.CurrentWeightUnitText;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                
                }

                // Cleared so that the next batch must carry its own count before FeedIsNotEnabled
                // can fire again.
                _subscribedSensorsChecked = false;
            }
        }

        /// <summary>
        /// Root addresses serve two purposes: they are matched against incoming addresses in
        /// Callback, and they are the base address passed to each new sensor entry.
        /// </summary>
        private IDataElementAddress DumpScaleEntryBaseAddress
        {
            get { return Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.Root; }
        }

        private IDataElementAddress MechScaleEntryBaseAddress
        {
            get { return Valroza.CT3.UI.Application.Model.Addresses.Domain.MechanicalScale.Root; }
        }

        private IDataElementAddress LoadCellEntryBaseAddress
        {
            get { return Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.Root; }
        }

        private IDataElementAddress LoadCellReadOutValuesEntryBaseAddress
        {
            get { return Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.AdjustedValue; }
        }

        private TodaysFeedSensorData CreateEntry(IDataElementAddress baseAddress, uint index)
        {
            return new TodaysFeedSensorData(baseAddress, index);
        }

        /// <summary>
        /// Disposes every existing entry, removes them one at a time, then adds one entry per
        /// sensor. A count of 3 gives indexes 0, 1 and 2, which match the Address[1].Index lookups
        /// in Callback.
        /// </summary>
        private void UpdateDumpScaleSensorData()
        {
            lock (DumpScaleSensors)
            {
                foreach (TodaysFeedSensorData dataItem in DumpScaleSensors)
                {
                    dataItem.Dispose();
                }

                while (DumpScaleSensors.Count > 0)
                {
                    // Removing from the front one item at a time raises one Remove notification
                    // per entry, not the single Reset that Clear raises.
                    DumpScaleSensors.RemoveAt(0); 
                }
                
                if (_dumpScaleInstalled)
                {
                    for (int i = 0; i < _numberOfDumpScales; i++)
                    {
                        DumpScaleSensors.Add(CreateEntry(DumpScaleEntryBaseAddress, (uint)i));
                    }
                }
            }
        }

        /// <summary>
        /// Same rebuild as for dump scales, but Clear empties the list in a single step.
        /// </summary>
        private void UpdateMechScaleSensorData()
        {
            lock (MechScaleSensors)
            {
                foreach (TodaysFeedSensorData dataItem in MechScaleSensors)
                {
                    dataItem.Dispose();
                }

                MechScaleSensors.Clear();
                if (_mechScaleInstalled)
                {
                    for (int i = 0; i < _numberOfMechScales; i++)
                    {
                        MechScaleSensors.Add(CreateEntry(MechScaleEntryBaseAddress, (uint)i));
                    }
                }
            }
        }

        private void UpdateLoadCellSensorData()
        {
            lock (LoadCellSensors)
            {
                foreach (TodaysFeedSensorData dataItem in LoadCellSensors)
                {
                    dataItem.Dispose();
                }

                LoadCellSensors.Clear();
                if (_loadCellInstalled)
                {
                    for (int i = 0; i < _numberOfLoadCells; i++)
                    {
                        LoadCellSensors.Add(CreateEntry(LoadCellEntryBaseAddress, (uint)i));
                    }
                }
            }

            // The readout list is rebuilt to the same length as LoadCellSensors, so an index that
            // passes the LoadCellSensors bounds check also fits here. Its entries are created from
            // the load cell root address.
            lock (LoadCellReadoutSensors)
            {
                foreach (TodaysFeedSensorData dataItem in LoadCellReadoutSensors)
                {
                    dataItem.Dispose();
                }

                LoadCellReadoutSensors.Clear();
                if (_loadCellInstalled)
                {
                    for (int i = 0; i < _numberOfLoadCells; i++)
                    {
                        LoadCellReadoutSensors.Add(CreateEntry(LoadCellEntryBaseAddress, (uint)i));
                    }
                }
            }
        }

        /// <summary>
        /// Keeps _feedCarouselItems in step with the installed flags. The load cell and readout
        /// pages are added and removed together, based only on whether the load cell page is
        /// present.
        /// </summary>
        private void UpdateCarouselItems()
        {
            bool changed = false;

            if (_dumpScaleInstalled)
            {
                if (!_feedCarouselItems.Contains(_dumpScaleCarouselItem))
                {
                    _feedCarouselItems.Add(_dumpScaleCarouselItem);
                    changed = true;
                }
            }
            else
            {
                if (_feedCarouselItems.Contains(_dumpScaleCarouselItem))
                {
                    _feedCarouselItems.Remove(_dumpScaleCarouselItem);
                    changed = true;
                }
            }

            if (_mechScaleInstalled)
            {
                if (!_feedCarouselItems.Contains(_mechScaleCarouselItem))
                {
                    _feedCarouselItems.Add(_mechScaleCarouselItem);
                    changed = true;
                }
            }
            else
            {
                if (_feedCarouselItems.Contains(_mechScaleCarouselItem))
                {
                    _feedCarouselItems.Remove(_mechScaleCarouselItem);
                    changed = true;
                }
            }

            if (_loadCellInstalled)
            {
                if (!_feedCarouselItems.Contains(_loadCellCarouselItem))
                {
                    _feedCarouselItems.Add(_loadCellCarouselItem);
                    _feedCarouselItems.Add(_loadCellReadoutsCarouselItem);
                    changed = true;
                }
            }
            else
            {
                if (_feedCarouselItems.Contains(_loadCellCarouselItem))
                {
                    _feedCarouselItems.Remove(_loadCellCarouselItem);
                    _feedCarouselItems.Remove(_loadCellReadoutsCarouselItem);
                    changed = true;
                }
            }

            // Sorting and icon updates run only when membership changed and at least one page
            // remains.
            if (changed && _feedCarouselItems.Count > 0)
            {
                SortCarouselItems();

                // Each page gets one visibility flag per existing page plus an active tab image at
                // its own position. For mechanical scale and dump scale pages, flags 1 and 2 are
                // true, page 0 marks tab 1 active and page 1 marks tab 2 active.
                for (int i=0; i<FeedCarouselItems.Count; i++)
                {
                    FeedCarouselItems[i].IconVisible1 = FeedCarouselItems.Count > 0;
                    FeedCarouselItems[i].IconVisible2 = FeedCarouselItems.Count > 1;
                    FeedCarouselItems[i].IconVisible3 = FeedCarouselItems.Count > 2;
                    FeedCarouselItems[i].IconVisible4 = FeedCarouselItems.Count > 3;
                    FeedCarouselItems[i].TabImage1 = i == 0 ? "activeicon.png" : "inactiveicon.png";
                    FeedCarouselItems[i].TabImage2 = i == 1 ? "activeicon.png" : "inactiveicon.png";
                    FeedCarouselItems[i].TabImage3 = i == 2 ? "activeicon.png" : "inactiveicon.png";
                    FeedCarouselItems[i].TabImage4 = i == 3 ? "activeicon.png" : "inactiveicon.png";
                }
            }

            // Raised on every call, even when nothing changed, so listeners should re-read
            // FeedCarouselItems each time.
            OnCarouselDataHasChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Assigns a new collection ordered by Index rather than reordering in place, so anyone
        /// holding the earlier FeedCarouselItems instance keeps its old content.
        /// </summary>
        private void SortCarouselItems()
        {
            FeedCarouselItems = new ObservableCollection<TodaysWaterAndFeedCarouselItem>(_feedCarouselItems.OrderBy(x => x.Index).ToList());
        }

        public ObservableCollection<TodaysFeedSensorData> DumpScaleSensors { get; set; }
        public ObservableCollection<TodaysFeedSensorData> MechScaleSensors { get; set; }
        public ObservableCollection<TodaysFeedSensorData> LoadCellSensors { get; set; }
        public ObservableCollection<TodaysFeedSensorData> LoadCellReadoutSensors { get; set; }

        public ObservableCollection<TodaysWaterAndFeedCarouselItem> FeedCarouselItems { get; set; }

        /// <summary>
        /// PropertyChanged is raised only when the new double differs exactly from the stored one,
        /// so repeated identical totals raise nothing.
        /// </summary>
        public double DumpScaleAmountTotal
        {
            get { return _dumpScaleAmountTotal; }
            set
            {
                if (_dumpScaleAmountTotal != value)
                {
                    _dumpScaleAmountTotal = value;
                    OnPropertyChanged(nameof(DumpScaleAmountTotal));
                }
            }
        }

        public double MechScaleAmountTotal
        {
            get { return _mechScaleAmountTotal; }
            set
            {
                if (_mechScaleAmountTotal != value)
                {
                    _mechScaleAmountTotal = value;
                    OnPropertyChanged(nameof(MechScaleAmountTotal));
                }
            }
        }

        public double LoadCellAmountTotal
        {
            get { return _loadCellAmountTotal; }
            set
            {
                if (_loadCellAmountTotal != value)
                {
                    _loadCellAmountTotal = value;
                    OnPropertyChanged(nameof(LoadCellAmountTotal));
                }
            }
        }

        public bool TotalAmountIsVisible
        {
            get { return _totalAmountIsVisible; }
            set
            {
                if (_totalAmountIsVisible != value)
                {
                    _totalAmountIsVisible = value;
                    OnPropertyChanged(nameof(TotalAmountIsVisible));
                }
            }
        }

        /// <summary>
        /// Raised at the end of every UpdateCarouselItems call.
        /// </summary>
        public event CarouselDataHasChangedEvent CarouselDataHasChanged;

        protected virtual void OnCarouselDataHasChanged(EventArgs e)
        {
            CarouselDataHasChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised at batch end when counts were received and none of the three sensor kinds is
        /// installed.
        /// </summary>
        public event FeedIsNotEnabledEvent FeedIsNotEnabled;

        protected virtual void OnFeedIsNotEnabled(EventArgs e)
        {
            FeedIsNotEnabled?.Invoke(this, e);
        }

        /// <summary>
        /// Raised only with Reset, after the carousel and the unit text have been updated for a
        /// batch.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
