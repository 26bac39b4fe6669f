/*
 * Keeps a live copy of a house controller's water-management values. It subscribes to data-element
 * addresses through the communication manager, and Callback decodes each update into a scaled
 * property and raises a change notification. Three address lists are built up front: a plain set,
 * and two copies whose second address segment index is set to 1 or 2. `_currentBaseIndex` picks
 * which list Subscribe and Unsubscribe use, so both calls must see the same index. Writable
 * settings are encoded and sent back to the controller by their setters through prepared data
 * elements.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3.Model.Management
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class ManagementWaterData : BaseModel
    {
        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised only when the water-meter count arrives; every other value goes through
        /// OnPropertyChanged instead.
        /// </summary>
        public event NumberOfChangedEventHandler NumberOfChanged;

        public uint Cummulative { get; private set; }
        public uint PreviousConsumed { get; private set; }
        public uint NbrOfWaterMeters { get; private set; }

        /// <summary>
        /// The setter acts only on a real change. It stores the value, sends its four BitConverter
        /// bytes to the Interval element, and clears the entries held by
        /// App.ManagementWaterIncrementData. Callback assigns the backing field directly, so
        /// incoming updates skip this write-back.
        /// </summary>
        public uint PreviousConsumedPeriod
        {
            get
            {
                return _previousConsumedPeriod;
            }
            set
            {
                if (_previousConsumedPeriod != value)
                {
                    _previousConsumedPeriod = value;
                    _previousConsumedPeriodDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_previousConsumedPeriodDataElement);
                    App.ManagementWaterIncrementData.DeleteEntries();
                }
            }
        }

        /// <summary>
        /// The controller stores this setting differently per program type. CT2 stores 2 minus the
        /// value and other types store the value plus 1, so value 0 is sent as 2 on CT2 and as 1
        /// otherwise. Callback applies the inverse.
        /// </summary>
        public uint CalculationsPer
        {
            get
            {
                return _calculationsPer;
            }
            set
            {
                if (_calculationsPer != value)
                {
                    _calculationsPer = value;

                    if (IsCT2)
                    {
                        _calculationsPerDataElement.Value = BitConverter.GetBytes(2u - value);
                    }
                    else
                    {
                        _calculationsPerDataElement.Value = BitConverter.GetBytes(value + 1u);
                    }

                    App.CommunicationManager.SetDataElement(_calculationsPerDataElement);
                }
            }
        }

        public double CummulativePerAnimals { get; private set; }
        public double TodayPerAnimals { get; private set; }
        public bool SeparateBySexes { get; private set; }

        /// <summary>
        /// True only on CT3 with an application revision of at least 3938.
        /// </summary>
        public bool TableEnabled
        {
            get 
            { 
                return IsCT3 && App.HouseData.ApplRevisionNr >= 3938u;
            }
        }

        public ManagementWaterData()
         : base()
        {
            // Default list with unindexed addresses, used whenever `_currentBaseIndex` is neither
            // 1 nor 2.
            _subscriptionAddresses = new List<IDataElementAddress>(7)
            {
                House.FactoryWaterMeter.NumberOf,
                House.WaterManagement.Consumption.ConsumedSince,
                House.WaterManagement.Consumption.Interval,
                House.WaterManagement.Consumption.TotalManagement.Cumulative.Amount,
                House.WaterManagement.CumPerNbrAnimals,
                House.WaterManagement.TodayPerNbrAnimals,
                House.CalculatePerNbrAnimals.Value,
            };
            
            // Copies of the four per-group addresses with segment [1] index set to 1. The meter
            // count, interval and calculate-per addresses stay shared by all three lists. Callback
            // matches these with IsBaseEqual, so any index updates the same property.
            IDataElementAddress consumedSinceAddressM = new DataElementAddress(House.WaterManagement.Consumption.ConsumedSince);
            consumedSinceAddressM[1].Index = 1;
            IDataElementAddress cummulativeAddressM = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.Cumulative.Amount);
            cummulativeAddressM[1].Index = 1;
            IDataElementAddress cummulativePerAnimalsAddressM = new DataElementAddress(House.WaterManagement.CumPerNbrAnimals);
            cummulativePerAnimalsAddressM[1].Index = 1;
            IDataElementAddress todayPerAnimalsAddressM = new DataElementAddress(House.WaterManagement.TodayPerNbrAnimals);
            todayPerAnimalsAddressM[1].Index = 1;
            _maleSubscriptionAddresses = new List<IDataElementAddress>(7)
            {
                House.FactoryWaterMeter.NumberOf,
                consumedSinceAddressM,
                House.WaterManagement.Consumption.Interval,
                cummulativeAddressM,
                cummulativePerAnimalsAddressM,
                todayPerAnimalsAddressM,
                House.CalculatePerNbrAnimals.Value,
            };

            // Same four addresses as above, with segment [1] index set to 2 for the third list.
            IDataElementAddress consumedSinceAddressF = new DataElementAddress(House.WaterManagement.Consumption.ConsumedSince);
            consumedSinceAddressF[1].Index = 2;
            IDataElementAddress cummulativeAddressF = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.Cumulative.Amount);
            cummulativeAddressF[1].Index = 2;
            IDataElementAddress cummulativePerAnimalsAddressF = new DataElementAddress(House.WaterManagement.CumPerNbrAnimals);
            cummulativePerAnimalsAddressF[1].Index = 2;
            IDataElementAddress todayPerAnimalsAddressF = new DataElementAddress(House.WaterManagement.TodayPerNbrAnimals);
            todayPerAnimalsAddressF[1].Index = 2;
            _femaleSubscriptionAddresses = new List<IDataElementAddress>(7)
            {
                House.FactoryWaterMeter.NumberOf,
                consumedSinceAddressF,
                House.WaterManagement.Consumption.Interval,
                cummulativeAddressF,
                cummulativePerAnimalsAddressF,
                todayPerAnimalsAddressF,
                House.CalculatePerNbrAnimals.Value,
            };

            // Prepared once and reused by the setters; only Value changes on each write.
            _previousConsumedPeriodDataElement = new DataElement(new DataElementAddress(House.WaterManagement.Consumption.Interval));
            _calculationsPerDataElement = new DataElement(new DataElementAddress(House.CalculatePerNbrAnimals.Value));
        }

        /// <summary>
        /// Does nothing unless the client is connected. CT2 also subscribes to the separate-sexes
        /// flag. Other types force index 0, so they always use the default list. `_subscribed` is
        /// set only after the subscription call returns; an exception is swallowed and leaves it
        /// unchanged.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    if (IsCT2)
                    {
                        await App.CommunicationManager.Subscribe(CT2House.WaterManagement.SeparateSexes, Callback);
                    }
                    else
                    {
                        _currentBaseIndex = 0;
                    }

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

                    _subscribed = true;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Mirrors Subscribe and picks the list by the current index, so the index must still be
        /// the one used when subscribing. Errors are swallowed and `_subscribed` stays true in that
        /// case.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    if (IsCT2)
                    {
                        await App.CommunicationManager.Unsubscribe(CT2House.WaterManagement.SeparateSexes, Callback);
                    }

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
                    _subscribed = false;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Unless the program is a CT2 breeder, falls back to the default list and clears
        /// SeparateBySexes. ChangeBaseIndex is not awaited, so resubscription may still be running
        /// when the notification below is raised.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (!(IsCT2 && IsBreeder))
            {
                ChangeBaseIndex(0).ConfigureAwait(false);
                SeparateBySexes = false;
            }

            OnPropertyChanged(nameof(SeparateBySexes));

            base.OnProgramTypeUpdated(programTypeChanged);
        }

        /// <summary>
        /// Ignores null or empty values and elements that fail CheckHouseAddressing. Each branch
        /// reads the first four bytes as a uint. The meter count, Interval and calculate-per
        /// addresses match exactly; the per-group addresses match on base, whatever their index.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0)
            {
                if (CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryWaterMeter.NumberOf))
                    {
                        NbrOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
                        OnNumberOfChanged(EventArgs.Empty);
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.WaterManagement.Consumption.ConsumedSince))
                    {
                        PreviousConsumed = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT3)
                        {
                            // Integer division on CT3 drops the remainder, so a raw 12345 becomes
                            // 123.
                            PreviousConsumed = PreviousConsumed / 100;
                        }
                        OnPropertyChanged(nameof(PreviousConsumed));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.WaterManagement.Consumption.Interval))
                    {
                        // Written to the field rather than the property, so the value is not sent
                        // back to the controller and increment entries are kept.
                        _previousConsumedPeriod = BitConverter.ToUInt32(dataElement.Value, 0);
                        OnPropertyChanged(nameof(PreviousConsumedPeriod));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.WaterManagement.Consumption.TotalManagement.Cumulative.Amount))
                    {
                        Cummulative = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT3)
                        {
                            // Same integer scaling as PreviousConsumed: a raw 250 becomes 2 on
                            // CT3.
                            Cummulative = Cummulative / 100;
                        }
                        OnPropertyChanged(nameof(Cummulative));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.WaterManagement.CumPerNbrAnimals))
                    {
                        CummulativePerAnimals = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT2)
                        {
                            // The raw value is scaled to a fraction. A raw 2500 gives 250.0 on CT2
                            // and 2.5 on other types.
                            CummulativePerAnimals = CummulativePerAnimals / 10d;
                        }
                        else
                        {
                            CummulativePerAnimals = CummulativePerAnimals / 1000d;
                        }
                        OnPropertyChanged(nameof(CummulativePerAnimals));
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.WaterManagement.TodayPerNbrAnimals))
                    {
                        TodayPerAnimals = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (IsCT2)
                        {
                            TodayPerAnimals = TodayPerAnimals / 10d;
                        }
                        else
                        {
                            TodayPerAnimals = TodayPerAnimals / 1000d;
                        }
                        OnPropertyChanged(nameof(TodayPerAnimals));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, House.CalculatePerNbrAnimals.Value))
                    {
                        if (IsCT2)
                        {
                            // Inverse of the setter's encoding: a raw 2 gives 0 on CT2, and a raw
                            // 1 gives 0 on other types.
                            _calculationsPer = 2u - BitConverter.ToUInt32(dataElement.Value, 0);
                        }
                        else
                        {
                            _calculationsPer = BitConverter.ToUInt32(dataElement.Value, 0) - 1u;
                        }
                        OnPropertyChanged(nameof(CalculationsPer));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.WaterManagement.SeparateSexes))
                    {
                        // True when the first byte is nonzero. When the flag is off, the model
                        // returns to the default address list.
                        SeparateBySexes = BitConverter.ToBoolean(dataElement.Value, 0);
                        if (!SeparateBySexes)
                        {
                            ChangeBaseIndex(0).ConfigureAwait(false);
                        }
                        OnPropertyChanged(nameof(SeparateBySexes));
                    }
                }
            }
        }

        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

        /// <summary>
        /// 0 selects the default list, and 1 and 2 the indexed copies; any other value falls to the
        /// default branch of the switches.
        /// </summary>
        private int _currentBaseIndex;

        /// <summary>
        /// No-op when the index is unchanged. While subscribed, it unsubscribes with the old index
        /// before switching, so the old list is released, then subscribes with the new one.
        /// Otherwise it only stores the index for the next Subscribe.
        /// </summary>
        public async Task ChangeBaseIndex(int index)
        {
            if (index != _currentBaseIndex)
            {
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

        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementAddress> _maleSubscriptionAddresses;
        private readonly List<IDataElementAddress> _femaleSubscriptionAddresses;

        /// <summary>
        /// True only after a Subscribe call completed while connected; ChangeBaseIndex uses it to
        /// decide whether to resubscribe.
        /// </summary>
        private bool _subscribed;
        private uint _previousConsumedPeriod;
        private uint _calculationsPer;

        private readonly IDataElement _previousConsumedPeriodDataElement;
        private readonly IDataElement _calculationsPerDataElement;
    }
}
