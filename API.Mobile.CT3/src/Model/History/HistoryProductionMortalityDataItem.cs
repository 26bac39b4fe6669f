/*
 * Shows one row of production mortality history: age, dead, culled, total, male and female counts,
 * read from data elements whose addresses are built from a shared base address. The constructor
 * creates the six elements and, only for today's values, collects their addresses into a
 * subscription list. Subscribe and Unsubscribe hand that list and TryUpdate to the app's
 * communication manager. Each incoming element is matched by address, decoded and stored in a
 * property that raises change notification.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// The PulseFactor unit type is passed to the base constructor, and the base also keeps the
    /// address length used for matching in TryUpdate.
    /// </summary>
    public class HistoryProductionMortalityDataItem : HistoryProductionDataItemBase
    {
        private int _dayNumber;
        private string _dayNumberText;
        private uint _dead;
        private uint _total;
        private uint _culled;
        private uint _male;
        private uint _female;
        /// <summary>
        /// Starts as Auto. The constructor switches it to Star when the row is created in
        /// landscape.
        /// </summary>
        private GridLength _columnWidth = GridLength.Auto;

        private bool _inLandscape;

        /// <summary>
        /// Only built when todaysValues is true, so it stays null for other rows.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// These six elements are created once in the constructor. Their addresses are used both
        /// for the subscription list and as the match keys in TryUpdate.
        /// </summary>
        private IDataElement _dataElementAge;
        private IDataElement _dataElementDead;
        private IDataElement _dataElementCulled;
        private IDataElement _dataElementTotal;
        private IDataElement _dataElementMales;
        private IDataElement _dataElementFemales;

        public HistoryProductionMortalityDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues, bool inLandscape) : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.PulseFactor)
        {
            TodaysValues = todaysValues;

            _inLandscape = inLandscape;
            // The width is taken from the landscape flag only here. Later changes to InLandscape
            // do not update it; ColumnWidth has its own setter.
            _columnWidth = _inLandscape ? GridLength.Star : GridLength.Auto;

            // Each address combines baseAddress with a fixed index and a zero.
            _dataElementAge = new DataElement(new DataElementAddress(baseAddress, 458, 0));
            _dataElementDead = new DataElement(new DataElementAddress(baseAddress, 386, 0));
            _dataElementCulled = new DataElement(new DataElementAddress(baseAddress, 387, 0));
            _dataElementTotal = new DataElement(new DataElementAddress(baseAddress, 361, 0));
            _dataElementMales = new DataElement(new DataElementAddress(baseAddress, 362, 0));
            _dataElementFemales = new DataElement(new DataElementAddress(baseAddress, 363, 0));

            // Rows that are not today's values return here without a subscription list.
            if (!todaysValues) return;
            _subscriptionAddresses = new List<IDataElementAddress>(6)
            {
                _dataElementAge.Address,
                _dataElementDead.Address,
                _dataElementCulled.Address,
                _dataElementTotal.Address,
                _dataElementMales.Address,
                _dataElementFemales.Address
            };
        }

        #region Public properties

        public uint Dead
        {
            get { return _dead; }
            // This and the other setters return early on an equal value, so PropertyChanged fires
            // only on a real change.
            private set
            {
                if (value == _dead) return;
                _dead = value;
                OnPropertyChanged(nameof(Dead));
            }
        }

        public uint Total
        {
            get { return _total; }
            private set
            {
                if (value == _total) return;
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        public uint Culled
        {
            get { return _culled; }
            private set
            {
                if (value == _culled) return;
                _culled = value;
                OnPropertyChanged(nameof(Culled));
            }
        }

        public uint Male
        {
            get { return _male; }
            private set
            {
                if (value == _male) return;
                _male = value;
                OnPropertyChanged(nameof(Male));
            }
        }

        public uint Female
        {
            get { return _female; }
            private set
            {
                if (value == _female) return;
                _female = value;
                OnPropertyChanged(nameof(Female));
            }
        }

        public bool InLandscape
        {
            get => _inLandscape;
            set
            {
                if (value == _inLandscape) return;
                _inLandscape = value;
                OnPropertyChanged(nameof(InLandscape));
            }
        }

        public GridLength ColumnWidth
        {
            get => _columnWidth;
            set
            {
                // GridLength is compared with Equals, so both the value and the unit type must
                // match before the update is skipped.
                if (value.Equals(_columnWidth)) return;
                _columnWidth = value;
                OnPropertyChanged(nameof(ColumnWidth));
            }
        }

        #endregion Public properties
        #region Public methods

        public override async Task Subscribe()
        {
            // The same callback and list are later passed to Unsubscribe to remove this
            // subscription.
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // Addresses are checked in a fixed order, and the first match wins. An address that
            // matches none of the six is ignored. The first four bytes of Value are read in the
            // machine's byte order. On a little-endian device, bytes 05 00 00 00 give 5. A Value
            // shorter than four bytes makes BitConverter throw. Age is decoded as signed into
            // DayNumber; the counts are decoded as unsigned.
            var elementAddress = dataElement.Address;
            if (DataElementAddress.AreEqual(elementAddress, _dataElementAge.Address, BaseAddressLength, 1))
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(elementAddress, _dataElementDead.Address, BaseAddressLength, 1))
                Dead = BitConverter.ToUInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(elementAddress, _dataElementCulled.Address, BaseAddressLength, 1))
                Culled = BitConverter.ToUInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(elementAddress, _dataElementTotal.Address, BaseAddressLength, 1))
                Total = BitConverter.ToUInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(elementAddress, _dataElementMales.Address, BaseAddressLength, 1))
                Male = BitConverter.ToUInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(elementAddress, _dataElementFemales.Address, BaseAddressLength, 1))
                Female = BitConverter.ToUInt32(dataElement.Value, 0);
        }

        #endregion Public methods
    }
}
