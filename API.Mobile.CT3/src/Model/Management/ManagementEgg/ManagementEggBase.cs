/*
 * Keeps the egg-collection figures and calculation settings for one management screen in step with
 * values on a connected controller, at addresses that a derived class assigns through the
 * protected address properties. Readings arrive through TryUpdate, which tests the element's
 * address against each known address in turn, decodes the bytes, stores the result and raises
 * PropertyChanged for the bound property. User edits go the other way: the writable properties
 * compare the new value with the stored one and send bytes through App.CommunicationManager only
 * when it changed. TryUpdate writes backing fields rather than those properties, so device
 * readings are not echoed back as writes. The per-animal and per-weight pickers are built by
 * UpdatePickerLists and exposed by UpdatePickerList according to SeparateSexes and the current
 * weight unit, while IsCT2, Index and a few flags decide which parts of the screen are enabled or
 * shown.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace API.Mobile.CT3.Model.Management.ManagementEgg
{
    /// <summary>
    /// Abstract base: derived classes fill in the protected address properties and Index, and this
    /// class does the decoding, writing and notification; an address property that is never
    /// assigned stays null.
    /// </summary>
    public abstract class ManagementEggBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised for the read-only figures refreshed by TryUpdate and for the computed visibility
        /// flags that depend on IsCT2, EggCounterInstalled, FeedSeparateSexes and SeparateSexes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Bound picker source; starts as an empty list and is replaced by the Female or Bird list
        /// only when UpdatePickerList runs, which is why TryUpdate checks Count before selecting
        /// from it.
        /// </summary>
        public List<PerItem> PerAnimalList { get; private set; }
        /// <summary>
        /// Same as PerAnimalList, but swapped between the lb and kg lists by UpdatePickerList.
        /// </summary>
        public List<PerItem> PerWeightList { get; private set; }

        #region Protected - Use as function utility

        /// <summary>
        /// Stores both addresses, starts the exposed picker lists empty and builds the four source
        /// lists; UpdatePickerList is not called here, so the exposed lists stay empty until
        /// something calls it.
        /// </summary>
        protected ManagementEggBase(
            IDataElementAddress baseAddress,
            List<IDataElementAddress> subscriptionAddresses)
        {
            // The list reference is kept as passed, not copied, so later changes the caller makes
            // to it are visible through SubscriptionAddresses.
            SubscriptionAddresses = subscriptionAddresses;
            BaseAddress = baseAddress;
            PerAnimalList = new List<PerItem>();
            PerWeightList = new List<PerItem>();
            UpdatePickerLists();
        }

        #endregion

        #region Public - The following is the data that will be in the Model

        //Properties in this region will hold an address value based on a real product address

        //Base address used to get all the variable addresses
        public IDataElementAddress BaseAddress { get; private set; }

        //Variables will hold the value of all the addresses that are going to be used for data collection
        public List<IDataElementAddress> SubscriptionAddresses { get; private set; }

        //Header title
        public string HeadingText => Resx.AppResources.Management_Egg_Title;

        //Collected - This are the eggs that we as the supplier software will collect and not the ones in the product
        //Collected and transfer details from Supplier to CT2 and CT3 - Collected and transfer flock wide only
        public uint CollectedHatching
        {
            get { return _collectedHatching; }
            set
            {
                // Equal values return early, so only a real change is sent to the controller.
                if (_collectedHatching == value)
                    return;
                else
                    _collectedHatching = value;

                // The uint goes out as the 4 bytes BitConverter produces in the platform's byte
                // order, the same layout TryUpdate decodes with ToUInt32 at offset 0; no
                // PropertyChanged is raised here.
                App.CommunicationManager.SetDataElement(new DataElement(CollectedHatchingAddress, BitConverter.GetBytes(value)), null);
            }
        }
        //Collected and transferd from Supplier to CT2 and CT3
        public uint CollectedCulled
        {
            get { return _collectedCulled; }
            set
            {
                if (_collectedCulled == value)
                    return;
                else
                    _collectedCulled = value;

                // Written to CollectedCulledAddress; TryUpdate fills _collectedCulled from the
                // same address without coming through here.
                App.CommunicationManager.SetDataElement(new DataElement(CollectedCulledAddress, BitConverter.GetBytes(value)), null);
            }
        }
        //Collected and transferd from Supplier to CT2 and CT3
        public uint CollectedDoubleYolk
        {
            get { return _collectedDoubleYolk; }
            set
            {
                if (_collectedDoubleYolk == value)
                    return;
                else
                    _collectedDoubleYolk = value;

                // Written to CollectedDoubleYolkAddress with the same 4-byte layout.
                App.CommunicationManager.SetDataElement(new DataElement(CollectedDoubleYolkAddress, BitConverter.GetBytes(value)), null);
            }
        }

        //Calculates from the selected per option
        public int CalculationsPerAnimal
        {
            get { return _calculationsPerAnimal; }
            set
            {
                if (_calculationsPerAnimal == value)
                    return;
                else
                    _calculationsPerAnimal = value;

                // Sent as a 4-byte int. On a CT2 this holds 0, 1 or 2 derived from the picker
                // position, otherwise the item's 1, 100 or 1000; see SelectedPerAnimal.
                App.CommunicationManager.SetDataElement(new DataElement(CalculationsPerAnimalAddress, BitConverter.GetBytes(value)), null);
            }
        }

        //Calculates from the selected per option
        public int CalculationsPerWeight
        {
            get { return _calculationsPerWeight; }
            set
            {
                if (_calculationsPerWeight == value)
                    return;
                else
                    _calculationsPerWeight = value;

                // Reached from SelectedPerWeight with 1, 100 or 1000 for both product kinds.
                App.CommunicationManager.SetDataElement(new DataElement(CalculationsPerWeightAddress, BitConverter.GetBytes(value)), null);
            }
        }

        //The total number of collected eggs (hatching, culled and double yolk)
        public uint CollectedAccumulated { get; private set; }

        // Date - 1
        // This are the  values of eggs collected by the user today
        // All is supplier wide collected
        public uint TodayHatching { get; private set; }
        public uint TodayCulled { get; private set; }
        public uint TodayDoubleYolk { get; private set; }
        public uint TodayAccumulated { get; private set;}

        // Date - 8
        // This are the  values of eggs collected by the user in the week
        // All is supplier wide collected
        public uint WeekHatching { get; private set; }
        /// <summary>
        /// Like the Today figures, these change only when TryUpdate decodes them; nothing here adds
        /// them up.
        /// </summary>
        public uint WeekCulled { get; private set; }
        public uint WeekDoubleYolk { get; private set; }
        public uint WeekAccumulated { get; private set;}

        // Date - 9
        // This are the  values of eggs collected by the user in total
        // All is supplier wide collected
        public uint TotalHatching { get; private set; }
        public uint TotalCulled { get; private set; }
        public uint TotalDoubleYolk { get; private set; }
        public uint TotalAccumulated { get; private set; }

        // Save value in floor tab         
        public string FloorCollectedHatching { get; private set; }
        /// <summary>
        /// Floor values are kept as text: TryUpdate wraps the decoded number in parentheses, and
        /// each stays null until its first reading arrives.
        /// </summary>
        public string FloorCollectedCulled { get; private set; }
        public string FloorCollectedDoubleYolk { get; private set; }
        public string FloorCollectedAccumulated { get; private set; }
        public string FloorTodayHatching { get; private set; }
        public string FloorTodayCulled { get; private set; }
        public string FloorTodayDoubleYolk { get; private set; }
        public string FloorTodayAccumulated { get; private set; }
        public string FloorWeekHatching { get; private set; }
        public string FloorWeekCulled { get; private set; }
        public string FloorWeekDoubleYolk { get; private set; }
        public string FloorWeekAccumulated { get; private set; }
        public string FloorTotalHatching { get; private set; }
        public string FloorTotalCulled { get; private set; }
        public string FloorTotalDoubleYolk { get; private set; }
        public string FloorTotalAccumulated { get; private set; }

        // Calculations per Bird  %'s 
        public uint PercentageBirdsHatching { get; private set; }
        /// <summary>
        /// Percentages arrive from the controller as whole uint values and are stored unscaled; no
        /// calculation happens in this class.
        /// </summary>
        public uint PercentageBirdsCulled { get; private set; }
        public uint PercentageBirdsDoubleYolk { get; private set; }
        public uint PercentageBirdsAccumulated { get; private set; }

        // Calculations per Weight / lb / kg 
        public uint PercentageWeightHatching { get; private set; }
        /// <summary>
        /// Filled from the PercentageWeight addresses exactly as received, like the per-bird
        /// percentages.
        /// </summary>
        public uint PercentageWeightCulled { get; private set; }
        public uint PercentageWeightDoubleYolk { get; private set; }
        public uint PercentageWeightAccumulated { get; private set; }

        #endregion

        #region Settings

        /// <summary>
        /// Sent as the single byte BitConverter.GetBytes(bool) yields; TryUpdate reads it back with
        /// ToBoolean and does not raise a change.
        /// </summary>
        public bool Agreed
        {
            get { return _agreed; }
            set
            {
                if (_agreed == value)
                    return;
                else
                    _agreed = value;
                App.CommunicationManager.SetDataElement(new DataElement(AgreedAddress, BitConverter.GetBytes(value)), null);
            }
        }
        /// <summary>
        /// Not written to the controller. A change switches the per-animal picker between the
        /// Female and Bird lists and refreshes DisplayPercentageBirdsValues, which reads it when
        /// IsCT2 is set.
        /// </summary>
        public bool SeparateSexes
        { 
            get { return _separateSexes; }
            set
            {
                 if (_separateSexes == value)
                    return;
                else
                    _separateSexes = value;

                OnPropertyChanged(nameof(DisplayPercentageBirdsValues));

                // UpdatePickerList also re-picks the weight list from
                // UnitConverter.CurrentWeightUnit, so a unit change is picked up here as well.
                UpdatePickerList();
            }
        }

        /// <summary>
        /// The same item and null are both ignored, so a Find in TryUpdate that matches nothing
        /// leaves the previous selection in place.
        /// </summary>
        public PerItem SelectedPerAnimal 
        { 
            get { return _selectedPerAnimal; } 
            set 
            {
                if (_selectedPerAnimal == value)
                    return;

                if (value == null)
                    return;

                _selectedPerAnimal = value;

                // CT2 stores the list position reversed: index 0 (/1) gives 2, index 1 (/100)
                // gives 1, index 2 (/1000) gives 0. Other products store ItemValue itself.
                if (IsCT2)
                    CalculationsPerAnimal = (2 - PerAnimalList.IndexOf(_selectedPerAnimal));
                else
                    CalculationsPerAnimal = _selectedPerAnimal.ItemValue;
            } 
        }

        /// <summary>
        /// Unlike the per-animal picker, both product kinds send ItemValue here.
        /// </summary>
        public PerItem SelectedPerWeight 
        { 
            get { return _selectedPerWeight; } 
            set 
            {
                if (_selectedPerWeight == value)
                    return;

                if (value == null)
                    return;

                _selectedPerWeight = value;
                // When TryUpdate drives this, _calculationsPerWeight already equals ItemValue, so
                // the CalculationsPerWeight setter returns early and nothing is sent back.
                CalculationsPerWeight = _selectedPerWeight.ItemValue;
            } 
        }

        /// <summary>
        /// Backing fields for values that are both read from and written to the controller;
        /// TryUpdate assigns them directly to skip the write path in the setters.
        /// </summary>
        private uint _collectedHatching;
        private uint _collectedCulled;
        private uint _collectedDoubleYolk;

        private int _calculationsPerAnimal;
        private int _calculationsPerWeight;

        private bool _agreed;
        private bool _separateSexes;

        private PerItem _selectedPerAnimal;
        private PerItem _selectedPerWeight;

        /// <summary>
        /// Source lists built by UpdatePickerLists; UpdatePickerList assigns one of each pair to
        /// PerAnimalList and PerWeightList, so the exposed list and its source are the same
        /// instance.
        /// </summary>
        private List<PerItem> _perAnimalListFemale;
        private List<PerItem> _perAnimalListBird;
        private List<PerItem> _perWeightListLbs;
        private List<PerItem> _perWeightListKg;

        #endregion

        #region Protected - Read information from addresses and save in the model

        //Collected
        protected IDataElementAddress CollectedHatchingAddress { private get; set; }
        /// <summary>
        /// Set by derived classes and read only inside this class, by TryUpdate and the writing
        /// setters.
        /// </summary>
        protected IDataElementAddress CollectedCulledAddress { private get; set; }
        protected IDataElementAddress CollectedDoubleYolkAddress { private get; set; }
        protected IDataElementAddress CollectedAccumulatedAddress { private get; set; }

        //Date - 1
        protected IDataElementAddress TodayHatchingAddress { private get; set; }
        protected IDataElementAddress TodayCulledAddress { private get; set; }
        protected IDataElementAddress TodayDoubleYolkAddress { private get; set; }
        protected IDataElementAddress TodayAccumulatedAddress { private get; set; }

        //Date - 8
        protected IDataElementAddress WeekHatchingAddress { private get; set; }
        protected IDataElementAddress WeekCulledAddress { private get; set; }
        protected IDataElementAddress WeekDoubleYolkAddress { private get; set; }
        protected IDataElementAddress WeekAccumulatedAddress { private get; set; }

        //Date - 9
        protected IDataElementAddress TotalHatchingAddress { private get; set; }
        protected IDataElementAddress TotalCulledAddress { private get; set; }
        protected IDataElementAddress TotalDoubleYolkAddress { private get; set; }
        protected IDataElementAddress TotalAccumulatedAddress { private get; set; }

        //Floor
        protected IDataElementAddress FloorCollectedHatchingAddress { private get; set; }
        protected IDataElementAddress FloorCollectedCulledAddress { private get; set; }
        protected IDataElementAddress FloorCollectedDoubleYolkAddress { private get; set; }
        protected IDataElementAddress FloorCollectedAccumulatedAddress { private get; set; }
        protected IDataElementAddress FloorTodayHatchingAddress { private get; set; }
        protected IDataElementAddress FloorTodayCulledAddress { private get; set; }
        protected IDataElementAddress FloorTodayDoubleYolkAddress { private get; set; }
        protected IDataElementAddress FloorTodayAccumulatedAddress { private get; set; }
        protected IDataElementAddress FloorWeekHatchingAddress { private get; set; }
        protected IDataElementAddress FloorWeekCulledAddress { private get; set; }
        protected IDataElementAddress FloorWeekDoubleYolkAddress { private get; set; }
        protected IDataElementAddress FloorWeekAccumulatedAddress { private get; set; }
        protected IDataElementAddress FloorTotalHatchingAddress { private get; set; }
        protected IDataElementAddress FloorTotalCulledAddress { private get; set; }
        protected IDataElementAddress FloorTotalDoubleYolkAddress { private get; set; }
        protected IDataElementAddress FloorTotalAccumulatedAddress { private get; set; }


        //Calulations per Bird - %'s
        protected IDataElementAddress PercentageBirdsHatchingAddress { private get; set; }
        protected IDataElementAddress PercentageBirdsCulledAddress { private get; set; }
        protected IDataElementAddress PercentageBirdsDoubleYolkAddress { private get; set; }
        protected IDataElementAddress PercentageBirdsAccumulatedAddress { private get; set; }

        //Calulations per Weight / lb / kg - %'s
        protected IDataElementAddress PercentageWeightHatchingAddress { private get; set; }
        protected IDataElementAddress PercentageWeightCulledAddress { private get; set; }
        protected IDataElementAddress PercentageWeightDoubleYolkAddress { private get; set; }
        protected IDataElementAddress PercentageWeightAccumulatedAddress { private get; set; }

        //Settings
        protected IDataElementAddress CalculationsPerAnimalAddress { private get; set; }
        /// <summary>
        /// Written by the CalculationsPerAnimal and CalculationsPerWeight setters and matched in
        /// TryUpdate to re-select the pickers.
        /// </summary>
        protected IDataElementAddress CalculationsPerWeightAddress { private get; set; }
        protected IDataElementAddress AgreedAddress { private get; set; }

        //Index
        protected int Index { private get; set;}
        #endregion

        #region Protected - Setting

        /// <summary>
        /// A change refreshes every computed flag that reads IsCT2. Switching to true also forces
        /// the per-weight setting to 1000 and selects the matching picker item.
        /// </summary>
        public bool IsCT2
        {
            get { return _isCT2; }
            set
            {
                if (_isCT2 != value)
                {
                    // The field is set before the notifications so handlers read the new value.
                    _isCT2 = value;
                    OnPropertyChanged(nameof(IsNotCT2));
                    OnPropertyChanged(nameof(EnableCollectedHatching));
                    OnPropertyChanged(nameof(EnableCollectedItems));
                    OnPropertyChanged(nameof(DisplayPercentageBirdsValues));
                    OnPropertyChanged(nameof(DisplayPercentageWeightValues));

                    if (_isCT2)
                    {
                        // Setting the backing field skips the CalculationsPerWeight setter, so
                        // 1000 is not sent to the controller.
                        _calculationsPerWeight = 1000;

                        // With an empty list the selection is left as it was; otherwise Find
                        // matches the /1000 item, whose ItemValue is 1000.
                        if (PerWeightList.Count > 0)
                        {
                            _selectedPerWeight = PerWeightList.Find(delegate (PerItem x) { return x.ItemValue == _calculationsPerWeight; });
                        }

                        OnPropertyChanged(nameof(SelectedPerWeight));
                    }
                }
            }
        }

        /// <summary>
        /// Only EnableCollectedHatching reads this flag, so that is the one notification raised.
        /// </summary>
        public bool EggCounterInstalled
        {
            get { return _eggCounterInstalled; }
            set
            {
                if(_eggCounterInstalled != value)
                {
                    _eggCounterInstalled = value;
                    OnPropertyChanged(nameof(EnableCollectedHatching));
                }
            }
        }

        /// <summary>
        /// Read only by DisplayPercentageWeightValues and not sent to the controller.
        /// </summary>
        public bool FeedSeparateSexes
        {
            get { return _feedSeparateSexes; }
            set
            {
                if (_feedSeparateSexes != value)
                {
                    _feedSeparateSexes = value;
                    OnPropertyChanged(nameof(DisplayPercentageWeightValues));
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles one element per call. The address is tested against the known addresses in a
        /// fixed order and at most one branch runs, so if two address properties compare equal the
        /// earlier one wins; an element matching none is ignored. Counts decode as 4-byte uint and
        /// settings as 4-byte int at offset 0, so a value shorter than 4 bytes makes BitConverter
        /// throw.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(dataElement.Address, CollectedHatchingAddress, false))
            {
                // Backing field rather than the property, so the reading is not sent back to the
                // controller; the notification is raised by hand instead.
                _collectedHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CollectedHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, CollectedCulledAddress, false))
            {
                _collectedCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CollectedCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, CollectedDoubleYolkAddress, false))
            {
                _collectedDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CollectedDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, CollectedAccumulatedAddress, false))
            {
                // Read-only figures have private auto-setters that do not notify, hence the
                // explicit OnPropertyChanged after each.
                CollectedAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CollectedAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TodayHatchingAddress, false))
            {
                TodayHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TodayCulledAddress, false))
            {
                TodayCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDoubleYolkAddress, false))
            {
                TodayDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TodayAccumulatedAddress, false))
            {
                TodayAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, WeekHatchingAddress, false))
            {
                WeekHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(WeekHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, WeekCulledAddress, false))
            {
                WeekCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(WeekCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, WeekDoubleYolkAddress, false))
            {
                WeekDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(WeekDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, WeekAccumulatedAddress, false))
            {
                WeekAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(WeekAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TotalHatchingAddress, false))
            {
                TotalHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TotalHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TotalCulledAddress, false))
            {
                TotalCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TotalCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TotalDoubleYolkAddress, false))
            {
                TotalDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TotalDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, TotalAccumulatedAddress, false))
            {
                TotalAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TotalAccumulated));
            }

            // Save value in floor tab

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorCollectedHatchingAddress, false))
            {
                // A decoded 42, for example, is stored as the string "(42)".
                FloorCollectedHatching = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorCollectedHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorCollectedCulledAddress, false))
            {
                FloorCollectedCulled = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorCollectedCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorCollectedDoubleYolkAddress, false))
            {
                FloorCollectedDoubleYolk = $"({BitConverter.ToUInt32(dataElement.Value, 0)})"; 
                OnPropertyChanged(nameof(FloorCollectedDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorCollectedAccumulatedAddress, false))
            {
                FloorCollectedAccumulated = $"({BitConverter.ToUInt32(dataElement.Value, 0)})"; 
                OnPropertyChanged(nameof(FloorCollectedAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTodayHatchingAddress, false))
            {
                FloorTodayHatching = $"({BitConverter.ToUInt32(dataElement.Value, 0)})"; 
                OnPropertyChanged(nameof(FloorTodayHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTodayCulledAddress, false))
            {
                FloorTodayCulled = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTodayCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTodayDoubleYolkAddress, false))
            {
                FloorTodayDoubleYolk = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTodayDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTodayAccumulatedAddress, false))
            {
                FloorTodayAccumulated = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTodayAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorWeekHatchingAddress, false))
            {
                FloorWeekHatching = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorWeekHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorWeekCulledAddress, false))
            {
                FloorWeekCulled = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorWeekCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorWeekDoubleYolkAddress, false))
            {
                FloorWeekDoubleYolk = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorWeekDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorWeekAccumulatedAddress, false))
            {
                FloorWeekAccumulated = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorWeekAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTotalHatchingAddress, false))
            {
                FloorTotalHatching = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTotalHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTotalCulledAddress, false))
            {
                FloorTotalCulled = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTotalCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTotalDoubleYolkAddress, false))
            {
                FloorTotalDoubleYolk = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTotalDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, FloorTotalAccumulatedAddress, false))
            {
                FloorTotalAccumulated = $"({BitConverter.ToUInt32(dataElement.Value, 0)})";
                OnPropertyChanged(nameof(FloorTotalAccumulated));
            }

            //Percentages

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageBirdsHatchingAddress, false))
            {
                // Stored as the raw whole number received, with no scaling applied.
                PercentageBirdsHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageBirdsHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageBirdsCulledAddress, false))
            {
                PercentageBirdsCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageBirdsCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageBirdsDoubleYolkAddress, false))
            {
                PercentageBirdsDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);

                OnPropertyChanged(nameof(PercentageBirdsDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageBirdsAccumulatedAddress, false))
            {
                PercentageBirdsAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageBirdsAccumulated));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageWeightHatchingAddress, false))
            {
                PercentageWeightHatching = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageWeightHatching));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageWeightCulledAddress, false))
            {
                PercentageWeightCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageWeightCulled));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageWeightDoubleYolkAddress, false))
            {
                PercentageWeightDoubleYolk = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageWeightDoubleYolk));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, PercentageWeightAccumulatedAddress, false))
            {
                PercentageWeightAccumulated = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PercentageWeightAccumulated));
            }

            // Settings

            else if (DataElementAddress.AreEqual(dataElement.Address, CalculationsPerAnimalAddress, false))
            {
                // Stored before the picker is touched: the SelectedPerAnimal setter then computes
                // this same value for CalculationsPerAnimal, whose equality check stops it from
                // being written back.
                _calculationsPerAnimal = BitConverter.ToInt32(dataElement.Value, 0);

                if(PerAnimalList.Count > 0)
                {
                    if(IsCT2)
                    {
                        // Reverses the CT2 mapping: 0 picks index 2 (/1000), 1 picks index 1 and 2
                        // picks index 0; the value has to be 0, 1 or 2 for the index to be in
                        // range.
                        SelectedPerAnimal = PerAnimalList[2 - _calculationsPerAnimal];
                    }
                    else
                    {
                        // Find returns null when no item has this ItemValue, and the setter
                        // ignores null, so the old selection stays.
                        SelectedPerAnimal = PerAnimalList.Find(delegate (PerItem x) { return x.ItemValue == _calculationsPerAnimal; });
                    }
                }

                // Raised even when the list is empty or the selection did not change, so the view
                // re-reads the picker.
                OnPropertyChanged(nameof(SelectedPerAnimal));
            }

            else if (DataElementAddress.AreEqual(dataElement.Address, CalculationsPerWeightAddress, false))
            {
                _calculationsPerWeight = BitConverter.ToInt32(dataElement.Value, 0); 

                if (PerWeightList.Count > 0)
                {
                    // Same ordering as the per-animal branch, but both product kinds match on
                    // ItemValue.
                    SelectedPerWeight = PerWeightList.Find(delegate (PerItem x) { return x.ItemValue == _calculationsPerWeight;  });
                }

                OnPropertyChanged(nameof(SelectedPerWeight));
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, AgreedAddress, false))
            {
                // Only the first byte is read, and any nonzero byte gives true.
                _agreed = BitConverter.ToBoolean(dataElement.Value, 0); 
            }
        }
        /// <summary>
        /// Chooses which prebuilt list each picker shows: Female when SeparateSexes is set,
        /// otherwise Bird, and lb when the current unit is pounds, otherwise kg. The selections are
        /// not touched, so SelectedPerAnimal and SelectedPerWeight may still hold items from the
        /// previous lists.
        /// </summary>
        public void UpdatePickerList()
        {
            if (SeparateSexes)
            {
                PerAnimalList = _perAnimalListFemale;
            }
            else
            {
                PerAnimalList = _perAnimalListBird;
            }

            if(UnitConverter.CurrentWeightUnit == WeightUnit.Pound)
            {
                PerWeightList = _perWeightListLbs;
            }
            else
            {
                PerWeightList = _perWeightListKg;
            }

            OnPropertyChanged(nameof(PerAnimalList));
            OnPropertyChanged(nameof(PerWeightList));
            // Literal names rather than nameof, so the compiler does not check that a property
            // with these names exists.
            OnPropertyChanged("EggsPerAnimalPicker");
            OnPropertyChanged("EggsPerWeightPicker");
        }

        /// <summary>
        /// Rebuilds all four source lists with new items, each holding entries valued 1, 100 and
        /// 1000 in that order, which the CT2 position mapping in SelectedPerAnimal and TryUpdate
        /// depends on. PerAnimalList and PerWeightList are not reassigned here, so UpdatePickerList
        /// must run afterwards to expose the new items.
        /// </summary>
        public void UpdatePickerLists()
        {
            _perAnimalListFemale = new List<PerItem>();
            _perAnimalListBird = new List<PerItem>();
            _perWeightListLbs = new List<PerItem>();
            _perWeightListKg = new List<PerItem>();

            // Descriptions are fixed English text, not taken from Resx as HeadingText is.
            _perAnimalListFemale.Add(new PerItem() { Description = "/1 Female", ItemValue = 1 });
            _perAnimalListFemale.Add(new PerItem() { Description = "/100 Females", ItemValue = 100 });
            _perAnimalListFemale.Add(new PerItem() { Description = "/1000 Females", ItemValue = 1000 }); 
          
            _perAnimalListBird.Add(new PerItem() { Description = "/1 Bird", ItemValue = 1 });
            _perAnimalListBird.Add(new PerItem() { Description = "/100 Birds", ItemValue = 100 });
            _perAnimalListBird.Add(new PerItem() { Description = "/1000 Birds", ItemValue = 1000 });

            _perWeightListLbs.Add(new PerItem() { Description = "/1 lbs", ItemValue = 1 });
            _perWeightListLbs.Add(new PerItem() { Description = "/100 lbs", ItemValue = 100 });
            _perWeightListLbs.Add(new PerItem() { Description = "/1000 lbs", ItemValue = 1000 });
        
            _perWeightListKg.Add(new PerItem() { Description = "/1 kg", ItemValue = 1 });
            _perWeightListKg.Add(new PerItem() { Description = "/100 kg", ItemValue = 100 });
            _perWeightListKg.Add(new PerItem() { Description = "/1000 kg", ItemValue = 1000 });
        }

        #region Binding IsVisible - Options in Setting Tab

        /// <summary>
        /// Backing fields for the flags in the Protected - Setting region.
        /// </summary>
        private bool _isCT2, _eggCounterInstalled, _feedSeparateSexes;

        public bool IsNotCT2 => !IsCT2;

        /// <summary>
        /// Index has no change notification, so these flags are re-read only when IsCT2,
        /// EggCounterInstalled, FeedSeparateSexes or SeparateSexes raise them. Example: Index 1,
        /// not CT2, counter installed gives false; the same with no counter gives true.
        /// </summary>
        public bool EnableCollectedHatching => IsCT2 || (Index == 1 && !EggCounterInstalled) || Index == 2;

        /// <summary>
        /// True for every Index except 0, and for Index 0 only on a CT2.
        /// </summary>
        public bool EnableCollectedItems => Index != 0 || IsCT2;

        /// <summary>
        /// Shown only on Index 0: always for a non-CT2, and for a CT2 only when SeparateSexes is
        /// set.
        /// </summary>
        public bool DisplayPercentageBirdsValues => Index == 0 && (IsNotCT2 || SeparateSexes);

        /// <summary>
        /// Same shape as the per-bird flag, keyed on FeedSeparateSexes instead.
        /// </summary>
        public bool DisplayPercentageWeightValues => Index == 0 && (IsNotCT2 || FeedSeparateSexes);

        #endregion

        /// <summary>
        /// Virtual so derived classes can extend it; the null-conditional call does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }   
}
