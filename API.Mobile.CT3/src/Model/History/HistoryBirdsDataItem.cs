/*
 * HistoryBirdsDataItem holds one row of bird-weigher history, for either a day or a week: age,
 * weight, standard, growth, uniformity and bird count. Each setter raises PropertyChanged so a
 * bound view updates. Values arrive through TryUpdate, which reads the first four bytes of a data
 * element as an Int32 and finds the target field by comparing address prefixes: first the
 * three-element root to choose week or day, then the four-element entry prefix, then the single
 * element at index 4. Subscribe and Unsubscribe act only for items built with todaysValues set;
 * other rows are filled by whoever passes them data elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using Xamarin.Forms;
using TodaysValuesDay = Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryDay.TodaysValues;
using HistoryDayEntry = Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryDay.HistoryEntry;
using TodaysValuesWeek = Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.TodaysValues;
using HistoryWeekEntry = Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry;


namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Class that holds a single history birds item.
    /// </summary>
    public class HistoryBirdsDataItem : INotifyPropertyChanged
    {
        #region Private Members

        private int _dayWeekValue;
        private double _weight;
        private double _standard;
        private double _growth;
        private double _uniformity;
        private int _number;
        private bool _inLandscape;
        /// <summary>
        /// Holds the six today's-values addresses, either all day or all week, chosen by the
        /// constructor; Subscribe and Unsubscribe pass this same list so the registrations pair up.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        private string _dayWeekText;
        private GridLength _columnWidth = GridLength.Auto;
        #endregion
        
        /// <summary>
        /// Public constructor
        /// </summary>
        public HistoryBirdsDataItem(IDataElementAddress baseAddress, IDataElementAddress baseEntryAddress,
            bool todaysValues = false)
        {
            // This flag decides whether the item subscribes itself, and which branch of TryUpdate
            // decodes its elements.
            TodaysValues = todaysValues;

            BaseAddress = baseAddress;
            BaseEntryAddress = baseEntryAddress;
            // Prefix lengths used in every address comparison: the first three elements identify
            // the day or week history root, the first four identify one entry, and the element at
            // index 4 names the field.
            BaseAddressLength = 3;
            BaseEntryAddressLength = 4;

            // Only the first three elements of BaseAddress are compared with the day root, so any
            // address under that root matches; the return keeps the week check below from running.
            if (TodaysValues
                && DataElementAddress.AreEqual(BaseAddress, HistoryDayEntry.Root,
                    0, BaseAddressLength))
            {
                _subscriptionAddresses = new List<IDataElementAddress>(7)
                {
                    TodaysValuesDay.Age,
                    TodaysValuesDay.Weight,
                    TodaysValuesDay.Standard,
                    TodaysValuesDay.Growth,
                    TodaysValuesDay.Uniformity,
                    TodaysValuesDay.Number
                };
                return;
            }
            
            // Same test against the week root; if neither root matches, the list is left
            // unassigned.
            if (TodaysValues
                && DataElementAddress.AreEqual(BaseAddress, HistoryWeekEntry.Root,
                    0, BaseAddressLength))
            {
                _subscriptionAddresses = new List<IDataElementAddress>(7)
                {
                    TodaysValuesWeek.Age,
                    TodaysValuesWeek.Weight,
                    TodaysValuesWeek.Standard,
                    TodaysValuesWeek.Growth,
                    TodaysValuesWeek.Uniformity,
                    TodaysValuesWeek.Number
                };
            }
        }
        
        /// <summary>
        /// Compared with HistoryDayEntry.Root and HistoryWeekEntry.Root over BaseAddressLength
        /// elements to tell day items from week items.
        /// </summary>
        public IDataElementAddress BaseAddress { get; }
        public int BaseAddressLength { get; }
        /// <summary>
        /// Its first BaseEntryAddressLength elements must match an incoming address before that
        /// element is accepted for this item, except in the day today's-values branch.
        /// </summary>
        public IDataElementAddress BaseEntryAddress { get; }
        public int BaseEntryAddressLength { get; }
        
        /// <summary>
        /// This item holds the todays' values.
        /// </summary>
        private bool TodaysValues { get; }
        
        /// <summary>
        /// Indicates if this item if for an item that shown in the views with landscape orientation.
        /// </summary>
        public bool InLandscape
        {
            get => _inLandscape;
            set
            {
                if (value == _inLandscape)
                {
                    return;
                }

                // The field is stored and announced before ColumnWidth changes, so listeners see
                // InLandscape first and then ColumnWidth.
                _inLandscape = value;
                OnPropertyChanged();

                // Landscape gives the marked columns a star width so they share the spare space;
                // portrait sizes them to their content.
                ColumnWidth = _inLandscape ? GridLength.Star : GridLength.Auto;
            }
        }

        /// <summary>
        /// Hosts the width of the some selected columns.
        /// These columns will expand if the page is in landscape.
        /// </summary>
        public GridLength ColumnWidth
        {
            get => _columnWidth;
            set
            {
                // GridLength.Equals compares both value and unit type, so Star and Auto differ
                // even though both have a value of 1.
                if (value.Equals(_columnWidth))
                {
                    return;
                }

                _columnWidth = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// The day or week number value.
        /// </summary>
        public int DayWeekValue
        {
            get => _dayWeekValue;
            
            private set
            {
                if (value == _dayWeekValue)
                {
                    return;
                }

                _dayWeekValue = value;
                OnPropertyChanged();

                // DayWeekText follows DayWeekValue: int.MinValue is shown as "--", and any other
                // value as its decimal text, for example 12 gives "12".
                DayWeekText = _dayWeekValue == int.MinValue ? "--" : _dayWeekValue.ToString();
            }
        }
        
        /// <summary>
        /// The day or week number value in string format.
        /// </summary>
        public string DayWeekText
        {
            get => _dayWeekText;
            set
            {
                if (value == _dayWeekText)
                {
                    return;
                }
                
                _dayWeekText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The weight of a bird.
        /// </summary>
        public double Weight
        {
            get => _weight;
            private set
            {
                // double.Equals treats NaN as equal to NaN, so a repeated NaN weight raises no
                // second notification, unlike the == operator.
                if (value.Equals(_weight))
                {
                    return;
                }

                _weight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The standard weight.
        /// </summary>
        public double Standard
        {
            get => _standard;
            private set
            {
                if (value.Equals(_standard))
                {
                    return;
                }

                _standard = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Percentage growth.
        /// </summary>
        public double Growth
        {
            get => _growth;
            private set
            {
                if (value.Equals(_growth))
                {
                    return;
                }

                _growth = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Uniformity percentage.
        /// </summary>
        public double Uniformity
        {
            get => _uniformity;
            private set
            {
                if (value.Equals(_uniformity))
                {
                    return;
                }

                _uniformity = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Amount of birds.
        /// </summary>
        public int Number
        {
            get => _number;
            private set
            {
                if (value == _number)
                {
                    return;
                }

                _number = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This value will be the sorting key, e.g. Day is 1 and will be in the top of the list, descending.
        /// Week 5 will be sorted so much lower in the list.
        /// </summary>
        public int SortKey { get; set; }

        /// <summary>
        /// For today's-values items, this registers TryUpdate as the callback for the six addresses
        /// chosen in the constructor.
        /// </summary>
        public async Task Subscribe()
        {
            if (!TodaysValues)
            {
                return;
            }

            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        /// <summary>
        /// Must be given the same list and the same TryUpdate delegate that Subscribe used.
        /// </summary>
        public async Task Unsubscribe()
        {
            if (!TodaysValues)
            {
                return;
            }
            
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        /// <summary>
        /// Routes a single data element to at most one property. For example, an element under the
        /// week root whose entry prefix matches BaseEntryAddress and whose element at index 4
        /// matches the Weight field sets Weight; any unmatched address leaves the item unchanged.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            var dataElementAddress = dataElement.Address;
            
            // Week addresses are handled first and always end in a return, so only elements
            // outside the week root reach the day branch.
            if (DataElementAddress.AreEqual(dataElementAddress, HistoryWeekEntry.Root, 0, BaseAddressLength))
            {
                if (TodaysValues)
                {
                    // Even today's week values must share the four-element entry prefix of
                    // BaseEntryAddress before a field is chosen.
                    if (!DataElementAddress.AreEqual(dataElementAddress, BaseEntryAddress, 0,
                        BaseEntryAddressLength))
                    {
                        return;
                    }

                    // Only the single element at index BaseEntryAddressLength is compared, so the
                    // field is identified regardless of its position in the entry.
                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Age,
                        BaseEntryAddressLength, 1))
                    {
                        // BitConverter.ToInt32 reads four bytes in the platform's byte order; a
                        // value shorter than four bytes throws ArgumentException, and a null value
                        // throws ArgumentNullException.
                        DayWeekValue = BitConverter.ToInt32(dataElement.Value, 0);
                        return;
                    }

                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Weight,
                        BaseEntryAddressLength, 1))
                    {
                        // Weight, Standard and Growth all pass the raw integer through
                        // UnitConverter.ConvertBirdWeightToUI before display.
                        Weight = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        return;
                    }
                    
                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Standard,
                        BaseEntryAddressLength, 1))
                    {
                        Standard = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        return;
                    }
                    
                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Growth,
                        BaseEntryAddressLength, 1))
                    {
                        Growth = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        return;
                    }
                    
                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Uniformity,
                        BaseEntryAddressLength, 1))
                    {
                        // The raw uniformity is stored in tenths: 853 becomes 85.3. Dividing by
                        // 10.0 keeps the decimal, whereas dividing by the integer 10 would
                        // truncate it.
                        Uniformity = BitConverter.ToInt32(dataElement.Value, 0) / 10.0;
                        return;
                    }
                    
                    if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesWeek.Number,
                        BaseEntryAddressLength, 1))
                    {
                        Number = BitConverter.ToInt32(dataElement.Value, 0);
                    }

                    // This return keeps a week element with an unknown field from falling through
                    // to the day checks below.
                    return;
                }

                // Week history rows share one root, so this entry-prefix match is what lets each
                // row take only its own entry.
                if (!DataElementAddress.AreEqual(dataElementAddress, BaseEntryAddress, 0,
                    BaseEntryAddressLength))
                {
                    return;
                }

                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Age,
                    BaseEntryAddressLength, 1))
                {
                    DayWeekValue = BitConverter.ToInt32(dataElement.Value, 0);
                    return;
                }

                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Weight,
                    BaseEntryAddressLength, 1))
                {
                    Weight = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Standard,
                    BaseEntryAddressLength, 1))
                {
                    Standard = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Growth,
                    BaseEntryAddressLength, 1))
                {
                    Growth = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Uniformity,
                    BaseEntryAddressLength, 1))
                {
                    Uniformity = BitConverter.ToInt32(dataElement.Value, 0) / 10.0;
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Number,
                    BaseEntryAddressLength, 1))
                {
                    Number = BitConverter.ToInt32(dataElement.Value, 0);
                }
                
                return;
            }

            // Anything under neither root is ignored.
            if (!DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Root, 0, BaseAddressLength))
            {
                return;
            }
            
            // Today's day values are matched on the field element alone, without the
            // BaseEntryAddress prefix check that is used for the other groups.
            if (TodaysValues)
            {
                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Age,
                    BaseEntryAddressLength, 1))
                {
                    DayWeekValue = BitConverter.ToInt32(dataElement.Value, 0);
                    return;
                }

                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Weight,
                    BaseEntryAddressLength, 1))
                {
                    Weight = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Standard,
                    BaseEntryAddressLength, 1))
                {
                    Standard = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Growth,
                    BaseEntryAddressLength, 1))
                {
                    Growth = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Uniformity,
                    BaseEntryAddressLength, 1))
                {
                    Uniformity = BitConverter.ToInt32(dataElement.Value, 0) / 10.0;
                    return;
                }
                    
                if (DataElementAddress.AreEqual(dataElementAddress, TodaysValuesDay.Number,
                    BaseEntryAddressLength, 1))
                {
                    Number = BitConverter.ToInt32(dataElement.Value, 0);
                }

                return;
            }

            // Each day history row accepts only elements whose first four address elements equal
            // its BaseEntryAddress.
            if (!DataElementAddress.AreEqual(dataElementAddress, BaseEntryAddress, 0,
                BaseEntryAddressLength))
            {
                return;
            }

            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Age,
                BaseEntryAddressLength, 1))
            {
                DayWeekValue = BitConverter.ToInt32(dataElement.Value, 0);
                return;
            }

            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Weight,
                BaseEntryAddressLength, 1))
            {
                Weight = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                return;
            }
                    
            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Standard,
                BaseEntryAddressLength, 1))
            {
                Standard = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                return;
            }
                    
            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Growth,
                BaseEntryAddressLength, 1))
            {
                Growth = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                return;
            }
                    
            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Uniformity,
                BaseEntryAddressLength, 1))
            {
                Uniformity = BitConverter.ToInt32(dataElement.Value, 0) / 10.0;
                return;
            }
                    
            if (DataElementAddress.AreEqual(dataElementAddress, HistoryDayEntry.Number,
                BaseEntryAddressLength, 1))
            {
                Number = BitConverter.ToInt32(dataElement.Value, 0);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the name of the calling property setter, so bindings
            // receive names such as "Weight" without any string literals.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
