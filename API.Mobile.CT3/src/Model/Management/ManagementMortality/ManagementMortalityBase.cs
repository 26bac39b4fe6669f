/*
 * Exposes mortality figures (picked-up, today, cumulative, percentage and housed counts) as
 * bindable properties backed by data elements exchanged through App.CommunicationManager. Derived
 * classes assign the protected address properties, and the base only reads them. Incoming elements
 * arrive through TryUpdate, which matches the element's address, decodes its bytes into the
 * matching field or property and raises PropertyChanged. The five editable values go the other
 * way: their setters ignore an unchanged value, store a new one and send its bytes out, without
 * raising PropertyChanged themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Management.ManagementMortality
{
    public abstract class ManagementMortalityBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public IDataElementAddress BaseAddress { get; private set; }

        /// <summary>
        /// The list reference is kept as passed, so later changes the caller makes through that
        /// same list show up here.
        /// </summary>
        public List<IDataElementAddress> SubscriptionAddresses { get; private set; } 

        public string HeadingText
        {
            get
            {
                // Read from AppResources on every get rather than cached.
                return AppResources.Management_MortalityTitle;
            }
        }

        public uint PickedUpDead
        {
            get { return _pickedUpDead; }
            set
            {
                // Skipping equal values avoids resending the same data; TryUpdate writes the
                // backing field directly, so an incoming value never loops back out through this
                // setter.
                if (_pickedUpDead == value)
                {
                    return;
                }

                _pickedUpDead = value;
                // GetBytes on a uint yields four bytes in the platform's byte order, the same
                // layout TryUpdate reads back with ToUInt32 at offset 0.
                App.CommunicationManager.SetDataElement(new DataElement(PickedUpDeadAddress, BitConverter.GetBytes(value)));
            }
        }

        public uint PickedUpCulled
        {
            get { return _pickedUpCulled; }
            set
            {
                if (_pickedUpCulled == value)
                {
                    return;
                }

                _pickedUpCulled = value;
                App.CommunicationManager.SetDataElement(new DataElement(PickedUpCulledAddress, BitConverter.GetBytes(value)));
            }
        }

        /// <summary>
        /// This and the read-only figures below are assigned only by TryUpdate from incoming
        /// elements; the private setters keep outside code from changing them.
        /// </summary>
        public uint PickedUpTotal { get; private set; }

        public uint TodayDead { get; private set; }

        public uint TodayCulled { get; private set; }

        public uint TodayTotal { get; private set; }

        public uint CummulativeDead { get; private set; }

        public uint CummulativeCulled { get; private set; }

        public uint CummulativeTotal { get; private set; }

        /// <summary>
        /// Percentages arrive as whole tenths, and TryUpdate divides them by 10, so a raw 125
        /// becomes 12.5.
        /// </summary>
        public decimal PercentageDead { get; private set; }

        public decimal PercentageCulled { get; private set; }

        public decimal PercentageTotal { get; private set; }

        /// <summary>
        /// CurrentHoused is only received, while InitialHoused and PartialTakenOut are editable and
        /// are sent out when they change.
        /// </summary>
        public uint CurrentHoused { get; private set; }

        public bool Agreed
        {
            get { return _agreed; }
            set
            {
                if (_agreed == value)
                {
                    return;
                }

                _agreed = value;
                // GetBytes on a bool yields a single byte, 1 for true and 0 for false, which
                // TryUpdate decodes with ToBoolean.
                App.CommunicationManager.SetDataElement(new DataElement(AgreedAddress, BitConverter.GetBytes(value)));
            }
        }

        public uint InitialHoused
        {
            get { return _initialHoused; }
            set
            {
                if (_initialHoused == value)
                {
                    return;
                }

                _initialHoused = value;
                App.CommunicationManager.SetDataElement(new DataElement(InitialHousedAddress, BitConverter.GetBytes(value)));
            }
        }

        public uint PartialTakenOut
        {
            get { return _partialTakenOut; }
            set
            {
                if (_partialTakenOut == value)
                {
                    return;
                }

                _partialTakenOut = value;
                App.CommunicationManager.SetDataElement(new DataElement(PartialTakenOutAddress, BitConverter.GetBytes(value)));
            }
        }

        /// <summary>
        /// The setter is protected and the getter private, so a derived class assigns each address
        /// and only this class compares against it. An address that is never assigned stays null
        /// and is passed to AreEqual as null.
        /// </summary>
        protected IDataElementAddress PickedUpDeadAddress { private get; set; }
        protected IDataElementAddress PickedUpCulledAddress { private get; set; }
        protected IDataElementAddress PickedUpTotalAddress { private get; set; }

        protected IDataElementAddress TodayDeadAddress { private get; set; }
        protected IDataElementAddress TodayCulledAddress { private get; set; }
        protected IDataElementAddress TodayTotalAddress { private get; set; }

        protected IDataElementAddress CummulativeDeadAddress { private get; set; }
        protected IDataElementAddress CummulativeCulledAddress { private get; set; }
        protected IDataElementAddress CumulativeTotalAddress { private get; set; }

        protected IDataElementAddress PercentageDeadAddress { private get; set; }
        protected IDataElementAddress PercentageCulledAddress { private get; set; }
        protected IDataElementAddress PercentageTotalAddress { private get; set; }

        protected IDataElementAddress InitialHousedAddress { private get; set; }
        protected IDataElementAddress PartialTakenOutAddress { private get; set; }
        protected IDataElementAddress CurrentHousedAddress { private get; set; }
        protected IDataElementAddress AgreedAddress { private get; set; }

        private uint _pickedUpDead;
        private uint _pickedUpCulled;

        /// <summary>
        /// Protected, so only a derived class can create an instance. That class must also set the
        /// address properties for TryUpdate and the setters to reach the right elements.
        /// </summary>
        protected ManagementMortalityBase(IDataElementAddress baseAddress, List<IDataElementAddress> subscriptionAddresses)
        {
            SubscriptionAddresses = subscriptionAddresses;
            BaseAddress = baseAddress;
        }

        /// <summary>
        /// The inverse of ReadOnly, with no backing field of its own; its change is announced from
        /// ReadOnly's setter.
        /// </summary>
        public bool EnableEditing
        {
            get { return !ReadOnly; }
        }

        private bool _readOnly;
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // Only a real change is announced, and the event names EnableEditing rather than
                // ReadOnly itself.
                if (_readOnly != value)
                {
                    _readOnly = value;
                    OnPropertyChanged(nameof(EnableEditing));
                }
            }
        }

        private uint _initialHoused;
        private uint _partialTakenOut;
        private bool _agreed;

        /// <summary>
        /// Compares the element's address against each address property in a fixed order, handles
        /// only the first match and returns at once. If two properties hold the same address, the
        /// earlier check wins, and an element matching none is ignored. Values go into backing
        /// fields or private setters, so nothing is sent back out.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(dataElement.Address, PickedUpDeadAddress))
            {
                // Reads four bytes from offset 0, so Value needs at least four bytes; BitConverter
                // throws ArgumentException on a shorter array.
                _pickedUpDead = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PickedUpDead));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PickedUpCulledAddress))
            {
                _pickedUpCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PickedUpCulled));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PickedUpTotalAddress))
            {
                PickedUpTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PickedUpTotal));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, TodayDeadAddress))
            {
                TodayDead = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayDead));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, TodayCulledAddress))
            {
                TodayCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayCulled));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, TodayTotalAddress))
            {
                TodayTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(TodayTotal));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, CummulativeDeadAddress))
            {
                CummulativeDead = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CummulativeDead));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, CummulativeCulledAddress))
            {
                CummulativeCulled = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CummulativeCulled));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, CumulativeTotalAddress))
            {
                CummulativeTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CummulativeTotal));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PercentageDeadAddress))
            {
                // The cast to decimal before dividing keeps the tenth: a raw 37 gives 3.7, where
                // integer division would give 3.
                PercentageDead = ((decimal)BitConverter.ToUInt32(dataElement.Value, 0) / 10);
                OnPropertyChanged(nameof(PercentageDead));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PercentageCulledAddress))
            {
                PercentageCulled = ((decimal)BitConverter.ToUInt32(dataElement.Value, 0) / 10);
                OnPropertyChanged(nameof(PercentageCulled));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PercentageTotalAddress))
            {
                PercentageTotal = ((decimal)BitConverter.ToUInt32(dataElement.Value, 0) / 10);
                OnPropertyChanged(nameof(PercentageTotal));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, InitialHousedAddress))
            {
                // Writes the field rather than the property, so the setter's send to the
                // communication manager is skipped.
                _initialHoused = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(InitialHoused));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, PartialTakenOutAddress))
            {
                _partialTakenOut = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(PartialTakenOut));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, CurrentHousedAddress))
            {
                CurrentHoused = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CurrentHoused));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, AgreedAddress))
            {
                // ToBoolean reads the single byte at offset 0 and yields true for any nonzero
                // value.
                _agreed = BitConverter.ToBoolean(dataElement.Value, 0);
            }
        }

        /// <summary>
        /// Callers pass names with nameof because there is no CallerMemberName default here; the
        /// null-conditional invoke makes having no subscribers harmless.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
