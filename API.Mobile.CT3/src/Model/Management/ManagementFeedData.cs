/*
 * Keeps a house's feed-management values in step with the controller over the FACP link. It
 * subscribes to one of three nine-address lists: combined, male (channel index 1) or female
 * (channel index 2), with _currentBaseIndex choosing which. Callback decodes each pushed value
 * into a scaled property and raises PropertyChanged, while the PreviousConsumedPeriod and
 * CalculationsPer setters write changes back. ChangeBaseIndex swaps lists by unsubscribing from
 * the old list before the index changes, so Unsubscribe removes the list that Subscribe added.
 * Changes to the scale and load-cell counts are gathered across a batch and reported once through
 * NumberOfChanged when the batch's last item arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFeedData : BaseModel
    {
        /// <summary>
        /// Combined list, used whenever _currentBaseIndex is 0 or any value other than 1 or 2.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Used only by the PreviousConsumedPeriod setter; its Value is replaced before each write.
        /// </summary>
        private readonly IDataElement _previousConsumedPeriodDataElement;
        private readonly IDataElement _calculationsPerDataElement;
        /// <summary>
        /// Set when any of the three count addresses arrives, and cleared once NumberOfChanged has
        /// fired for the batch.
        /// </summary>
        private bool _numberOfChanged = false;
        /// <summary>
        /// Holds the same nine entries as the combined list, except that the four per-channel
        /// addresses carry index 1 at position 1.
        /// </summary>
        private readonly List<IDataElementAddress> _maleSubscriptionAddresses;
        private readonly List<IDataElementAddress> _femaleSubscriptionAddresses;

        /// <summary>
        /// 0 selects the combined list, 1 the male list and 2 the female list; only ChangeBaseIndex
        /// and the non-CT2 branch of Subscribe change it.
        /// </summary>
        private int _currentBaseIndex = 0;
        /// <summary>
        /// Callback writes this backing field directly, so values received from the controller are
        /// not sent back through the setter.
        /// </summary>
        private uint _previousConsumedPeriod;
        /// <summary>
        /// Holds the UI form of the setting; the setter and Callback convert between this and the
        /// controller's encoding.
        /// </summary>
        private uint _calculationsPer;
        /// <summary>
        /// Set only after a connected Subscribe finishes without throwing, and cleared by a
        /// connected Unsubscribe; ChangeBaseIndex uses it to decide whether to resubscribe.
        /// </summary>
        private bool _subscribed = false;


        public ManagementFeedData()
        {   
            _subscriptionAddresses = new List<IDataElementAddress>(9)
            {
               FactoryDumpscale.NumberOf,                                                                  // number of dumpscales
               FactoryMechanicalScale.NumberOf,                                                            // number of mechanical scales
               FactoryLoadCell.NumberOf,                                                                   // number of load cells
               FeedManagement.Consumption.ConsumedSince,                                                   // previous cumulative
               FeedManagement.Consumption.Interval,                                                        // previous delta
               FeedManagement.Consumption.TotalManagement.Cumulative.Amount,                               // cumulative
               FeedManagement.CumPerNbrAnimals,                                                            // cumulative per number of animals
               FeedManagement.TodayPerNbrAnimals,                                                          // per head today
               CalculatePerNbrAnimals.Value,                                                               // calculations period
            };

            // get the male channels
            var maleConsumedIDataElementAddress = new DataElementAddress(FeedManagement.Consumption.ConsumedSince);
            // Sets position 1 of this address to index 1, the male channel in this model; the
            // count addresses, Interval and CalculatePerNbrAnimals stay the same in all three
            // lists.
            maleConsumedIDataElementAddress[1].Index = 1;

            var maleTotalCumulativeIDataElementAddress = new DataElementAddress(FeedManagement.Consumption.TotalManagement.Cumulative.Amount);
            maleTotalCumulativeIDataElementAddress[1].Index = 1;

            var maleConsumedPerNumberOfAnimalsTotalCumulative = new DataElementAddress(FeedManagement.CumPerNbrAnimals);
            maleConsumedPerNumberOfAnimalsTotalCumulative[1].Index = 1;

            var maleConsumedPerNumberOfAnimalsToday = new DataElementAddress(FeedManagement.TodayPerNbrAnimals);
            maleConsumedPerNumberOfAnimalsToday[1].Index = 1;

            _maleSubscriptionAddresses = new List<IDataElementAddress>(9)
            {
               FactoryDumpscale.NumberOf,                                                                  // number of dumpscales
               FactoryMechanicalScale.NumberOf,                                                            // number of mechanical scales
               FactoryLoadCell.NumberOf,                                                                   // number of load cells
               maleConsumedIDataElementAddress,                                                            // previous cumulative
               FeedManagement.Consumption.Interval,                                                        // previous delta
               maleTotalCumulativeIDataElementAddress,                                                     // cumulative
               maleConsumedPerNumberOfAnimalsTotalCumulative,                                              // cumulative per number of animals
               maleConsumedPerNumberOfAnimalsToday,                                                        // per head today
               CalculatePerNbrAnimals.Value,                                                               // calculations period
            };

            // get the female channels
            var femaleConsumedIDataElementAddress = new DataElementAddress(FeedManagement.Consumption.ConsumedSince);
            // The same four per-channel addresses take index 2 here, the female channel.
            femaleConsumedIDataElementAddress[1].Index = 2;

            var femaleTotalCumulativeIDataElementAddress = new DataElementAddress(FeedManagement.Consumption.TotalManagement.Cumulative.Amount);
            femaleTotalCumulativeIDataElementAddress[1].Index = 2;

            var femaleConsumedPerNumberOfAnimalsTotalCumulative = new DataElementAddress(FeedManagement.CumPerNbrAnimals);
            femaleConsumedPerNumberOfAnimalsTotalCumulative[1].Index = 2;

            var femaleConsumedPerNumberOfAnimalsToday = new DataElementAddress(FeedManagement.TodayPerNbrAnimals);
            femaleConsumedPerNumberOfAnimalsToday[1].Index = 2;

            _femaleSubscriptionAddresses = new List<IDataElementAddress>(9)
            {
               FactoryDumpscale.NumberOf,                                                                  // number of dumpscales
               FactoryMechanicalScale.NumberOf,                                                            // number of mechanical scales
               FactoryLoadCell.NumberOf,                                                                   // number of load cells
               femaleConsumedIDataElementAddress,                                                          // previous cumulative
               FeedManagement.Consumption.Interval,                                                        // previous delta
               femaleTotalCumulativeIDataElementAddress,                                                   // cumulative
               femaleConsumedPerNumberOfAnimalsTotalCumulative,                                            // cumulative per number of animals
               femaleConsumedPerNumberOfAnimalsToday,                                                      // per head today
               CalculatePerNbrAnimals.Value,                                                               // calculations period
            };

            // These two elements serve only the property setters, which refill their Value before
            // each SetDataElement call.
            _previousConsumedPeriodDataElement = new DataElement(new DataElementAddress(FeedManagement.Consumption.Interval));
            _calculationsPerDataElement = new DataElement(new DataElementAddress(CalculatePerNbrAnimals.Value));

        }
        public uint Cummulative { get; private set; }

        public uint PreviousConsumed { get; private set; }

        public uint PreviousConsumedPeriod
        {
            get => _previousConsumedPeriod;
            set
            {
                // Equal values return early, so setting the current value sends nothing to the
                // controller.
                if (_previousConsumedPeriod == value) return;
                _previousConsumedPeriod = value;
                // Sent as the four bytes from BitConverter.GetBytes for a uint.
                _previousConsumedPeriodDataElement.Value = BitConverter.GetBytes(value);
                App.CommunicationManager.SetDataElement(_previousConsumedPeriodDataElement);
            }
        }

        public uint CalculationsPer
        {
            get => _calculationsPer;
            set
            {
                // As with PreviousConsumedPeriod, unchanged values are not written.
                if (_calculationsPer == value) return;
                _calculationsPer = value;
                // CT2 stores 2 minus the UI value and other types store the UI value plus 1, so UI
                // 0 is written as 2 on CT2 and 1 otherwise, and UI 1 as 1 on CT2 and 2 otherwise.
                // Callback applies the inverse mapping.
                if (IsCT2)
                    _calculationsPerDataElement.Value = BitConverter.GetBytes(2-value);
                else
                    _calculationsPerDataElement.Value = BitConverter.GetBytes(value+1);
                App.CommunicationManager.SetDataElement(_calculationsPerDataElement);
            }
        }

        public double CummulativePerAnimals { get; private set; }

        public double TodayPerAnimals { get; private set; }

        public uint NumberOfDumpScales { get; private set; }
        public uint NumberOfMechanicalScales { get; private set; }
        public uint NumberOfLoadCells { get; private set; }

        public bool SeparateBySexes { get; private set; }

        public override async Task Subscribe()
        {
            try
            {
                // With no connected client nothing is subscribed and _subscribed keeps its old
                // value.
                if (App.FACPClient?.IsConnected == true)
                {
                    // Only CT2 also listens to the separate-sexes flag and keeps the chosen
                    // channel index. Other types reset the index to 0, so they only ever use the
                    // combined list.
                    if (IsCT2)
                    {
                        await App.CommunicationManager.Subscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, Callback);
                    }
                    else
                    {
                        _currentBaseIndex = 0;
                    }

                    // The index chosen here must still be in place when Unsubscribe runs, so that
                    // the same list is removed.
                    switch (_currentBaseIndex)
                    {
                        case 1:
                            await App.CommunicationManager.Subscribe(_maleSubscriptionAddresses, Callback);
                            break;
                        case 2:
                            await App.CommunicationManager.Subscribe(_femaleSubscriptionAddresses, Callback);
                            break;
                        default:
                            await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                            break;
                    }

                    // The mechanical-scale and load-cell counts are zeroed after the subscribe
                    // call; the dump-scale count keeps its last value. New values arrive later
                    // through Callback.
                    NumberOfMechanicalScales = 0;
                    NumberOfLoadCells = 0;

                    // Reached only when the subscribe calls return without throwing. Exceptions
                    // are swallowed, which leaves _subscribed unchanged.
                    _subscribed = true;
                }
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    // Mirrors Subscribe, removing the CT2 separate-sexes subscription first.
                    if (IsCT2)
                    {
                        await App.CommunicationManager.Unsubscribe(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, Callback);
                    }

                    // Uses the current index, which ChangeBaseIndex changes only after this call
                    // has completed.
                    switch (_currentBaseIndex)
                    {
                        case 1:
                            await App.CommunicationManager.Unsubscribe(_maleSubscriptionAddresses, Callback);
                            break;
                        case 2:
                            await App.CommunicationManager.Unsubscribe(_femaleSubscriptionAddresses, Callback);
                            break;
                        default:
                            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                            break;
                    }

                    // Stays true if there is no connection or an exception is swallowed, so a
                    // later ChangeBaseIndex will still try to unsubscribe.
                    _subscribed = false;
                }
            }
            catch (Exception)
            {
            }
        }

        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);
        public event NumberOfChangedEventHandler NumberOfChanged;

        /// <summary>
        /// For any program type other than a CT2 breeder, this falls back to the combined list and
        /// clears SeparateBySexes. ChangeBaseIndex is started without being awaited, so the swap
        /// can finish after this method returns.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (!(IsCT2 && IsBreeder))
            {
                _ = ChangeBaseIndex(0).ConfigureAwait(false);
                SeparateBySexes = false;
            }
            // Raised in both branches, so the UI re-reads the flag whether or not it was cleared.
            OnPropertyChanged(nameof(SeparateBySexes));
            base.OnProgramTypeUpdated(programTypeChanged);
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                // Empty values and elements that fail CheckHouseAddressing are skipped. The
                // last-item check below still runs for them.
                if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
                {
                    // Count and setting addresses are matched exactly. The per-channel addresses
                    // use IsBaseEqual, so their male and female variants with index 1 or 2 also
                    // match.
                    if (DataElementAddress.AreEqual(dataElement.Address, FactoryDumpscale.NumberOf, false))
                    {
                        // Each value is read as a uint from the first four bytes of the element.
                        NumberOfDumpScales = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, FactoryMechanicalScale.NumberOf, false))
                    {
                        NumberOfMechanicalScales = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, FactoryLoadCell.NumberOf, false))
                    {
                        NumberOfLoadCells = BitConverter.ToUInt32(dataElement.Value, 0);
                        _numberOfChanged = true;
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, FeedManagement.Consumption.ConsumedSince))
                    {
                        // The CT3 division is integer division, so a raw 12345 becomes 123 and the
                        // remainder is lost.
                        PreviousConsumed = BitConverter.ToUInt32(dataElement.Value, 0);
                        // ct3 return past years in 0.01 and current year in 0.1 !!!
                        if (IsCT3)
                            PreviousConsumed /= 100;
                        OnPropertyChanged(nameof(PreviousConsumed));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, FeedManagement.Consumption.Interval, false))
                    {
                        // Written to the backing field rather than the property, which would send
                        // the value straight back to the controller.
                        _previousConsumedPeriod = BitConverter.ToUInt32(dataElement.Value, 0);
                        OnPropertyChanged(nameof(PreviousConsumedPeriod));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, FeedManagement.Consumption.TotalManagement.Cumulative.Amount))
                    {
                        // Same CT3 scaling as PreviousConsumed, for example raw 5099 becomes 50.
                        Cummulative = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT3)
                            Cummulative /= 100;
                        OnPropertyChanged(nameof(Cummulative));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, FeedManagement.CumPerNbrAnimals))
                    {
                        // The division is done in double, so a raw 2500 gives 250 on CT2 and 2.5
                        // on other types.
                        CummulativePerAnimals = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT2)
                            CummulativePerAnimals /= 10;
                        else
                            CummulativePerAnimals /= 1000;
                        OnPropertyChanged(nameof(CummulativePerAnimals));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, FeedManagement.TodayPerNbrAnimals))
                    {
                        // Scaled in the same way as CummulativePerAnimals.
                        TodayPerAnimals = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT2)
                            TodayPerAnimals /= 10;
                        else
                            TodayPerAnimals /= 1000;
                        OnPropertyChanged(nameof(TodayPerAnimals));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, CalculatePerNbrAnimals.Value, false))
                    {
                        // CaclPerNbr: feed/water consumption per nr animals calculation method.
                        // 0=twice daily, 1=once a day
                        if (IsCT2)
                            _calculationsPer = 2- BitConverter.ToUInt32(dataElement.Value, 0);
                        else
                            _calculationsPer = BitConverter.ToUInt32(dataElement.Value, 0)-1;
                        // The backing field is updated without going through the setter, so
                        // nothing is written back.
                        OnPropertyChanged(nameof(CalculationsPer));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, false))
                    {
                        // BitConverter.ToBoolean reads only the first byte, and any nonzero byte
                        // means true. When the flag is off, the model returns to the combined
                        // list.
                        SeparateBySexes = BitConverter.ToBoolean(dataElement.Value, 0);
                        if (!SeparateBySexes)
                            _ = ChangeBaseIndex(0).ConfigureAwait(false);
                        OnPropertyChanged(nameof(SeparateBySexes));
                    }
                }

                // Checked for every item, including skipped ones, so a batch whose last element is
                // empty still raises the event.
                if (lastItem && _numberOfChanged)
                {
                    OnNumberOfChanged(EventArgs.Empty);
                    // Cleared after invoking, so the next batch starts from a clean flag.
                    _numberOfChanged = false;
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            // Handlers run synchronously on whatever thread delivered the callback.
            NumberOfChanged?.Invoke(this, e);
        }


        /// <summary>
        /// Does nothing if the index is already current. When subscribed, it unsubscribes the old
        /// list, stores the new index and then subscribes the new list. Otherwise it only stores
        /// the index, and on non-CT2 types the next Subscribe resets it to 0.
        /// </summary>
        public async Task ChangeBaseIndex(int index)
        {
            if (index == _currentBaseIndex) return;

            if (_subscribed)
            {
                await Unsubscribe();
                _currentBaseIndex = index;
                await Subscribe();
            }
            else
            {
                _currentBaseIndex = index;
            }
        }
    }
}
