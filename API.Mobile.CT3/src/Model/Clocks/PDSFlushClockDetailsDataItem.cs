/*
 * Models one event of a flushing clock. To the base time fields it adds a 64-bit outputs-enabled
 * mask, which the controller holds as two 32-bit data elements: index 0 is the low half and index
 * 1 the high half. TryUpdate merges each incoming half into _outputsEnabled, then rebuilds
 * OutputsEnabledText from it and the outputs mask, and passes anything it does not match to the
 * base class. The OutputsEnabled setter works the other way, splitting the value and sending both
 * halves. Both paths use the elements InitializeDataElements creates, so it must have run first;
 * CompareTo orders items by TimeOnAt.
 */
using System;
using System.Text;

using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
    public class PDSFlushClockDetailsDataItem : ClockDetailsDataItemBase, IComparable, IOutputSelectionDataItem
    {
        #region Fields

        IDataElementAddress baseAddress;

        /// <summary>
        /// Address position that holds the half selector of the outputs-enabled elements; TryUpdate
        /// also compares this many leading parts against BaseAddress.
        /// </summary>
        private const int _StartIndex = 4;
        private const int BaseAddressLength = 3;

        /// <summary>
        /// Both elements share one address and differ only in the Index at position _StartIndex (0
        /// low, 1 high).
        /// </summary>
        private IDataElement _outputsEnabledLowDataElement;
        private IDataElement _outputsEnabledHighDataElement;

        private ulong _outputsEnabled;
        private string _outputsEnabledText;
        /// <summary>
        /// Stays all ones until a NumberOfOutputs element arrives in TryUpdate.
        /// </summary>
        private ulong _outputsMask = ulong.MaxValue;

        #endregion

        #region Constructors

        public PDSFlushClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, _StartIndex)
        {
        }

        #endregion

        #region Properties

        public ulong OutputsEnabled
        {
            get
            {
                return _outputsEnabled;
            }
            // Writes go to the controller only when the value changes, and both halves are always
            // sent together. OutputsEnabledText is not rebuilt here; only TryUpdate does that.
            set
            {
                if (_outputsEnabled != value)
                {
                    _outputsEnabled = value;

                    // The uint cast keeps the low 32 bits and the shift brings down the high 32.
                    // For example, 0x0000000500000003 sends 3 in the low element and 5 in the high
                    // one, each as BitConverter bytes.
                    _outputsEnabledLowDataElement.Value = BitConverter.GetBytes((uint)_outputsEnabled);
                    _outputsEnabledHighDataElement.Value = BitConverter.GetBytes((uint)(_outputsEnabled>>32));

                    App.CommunicationManager.SetDataElement(_outputsEnabledLowDataElement);
                    App.CommunicationManager.SetDataElement(_outputsEnabledHighDataElement);
                }
            }
        }

        public string OutputsEnabledText
        {
            get
            {
                return _outputsEnabledText;
            }
            set
            {
                // An equal text returns before any change notice is raised.
                if (value == _outputsEnabledText)
                {
                    return;
                }

                _outputsEnabledText = value;

                OnPropertyChanged("OutputsEnabledText");
            }
        }

        public ulong OutputsMask
        {
            get
            {
                return _outputsMask;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Takes an element either under this item's base address (one outputs-enabled half) or the
        /// clock-wide NumberOfOutputs element. Every other element, and an unknown part at position
        /// _StartIndex, falls through to base.TryUpdate.
        /// </summary>
        public override void TryUpdate(IDataElement value, bool first, bool last, bool isCT2)
        {
            var parsed = true;

            var address = value.Address;

            // Only the first _StartIndex address parts are compared, so every element of this
            // event passes here.
            if (DataElementAddress.AreEqual(address as IDataElementAddress, BaseAddress, 0, _StartIndex))
            {
                if (DataElementAddress.AreEqual(address as IDataElementAddress, _outputsEnabledLowDataElement.Address, _StartIndex, 1))
                {
                    // The Index at position _StartIndex chooses which half the 32-bit value
                    // replaces; any other index leaves _outputsEnabled as it is, but the text is
                    // still rebuilt.
                    int index = address[_StartIndex].Index;

                    if (index == 0)
                    {
                        // The mask keeps the high half. For example, 0x0000000A0000000F with 3
                        // received becomes 0x0000000A00000003.
                        _outputsEnabled &= 0xFFFFFFFF00000000;
                        _outputsEnabled |= BitConverter.ToUInt32(value.Value, 0);
                    }
                    else if (index == 1)
                    {
                        // This mask keeps the low half, and the received value is shifted into
                        // bits 32 to 63.
                        _outputsEnabled &= 0x00000000FFFFFFFF;
                        _outputsEnabled |= ((ulong)BitConverter.ToUInt32(value.Value, 0)) << 32;       
                    }

                    // The text is set through the property, so a change notice is raised here.
                    OutputsEnabledText = String.Format("{0}/{1}", BitHelper.BitMaskToUInt16(_outputsEnabled), BitHelper.BitMaskToUInt16(_outputsMask));
                }
                else
                {
                    parsed = false;
                }
            }
            else
            {
                if (DataElementAddress.AreEqual(address as IDataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.Bendpoint.NumberOfOutputs))
                {
                    // The outputs mask is derived from the received 16-bit count by
                    // BitHelper.UInt16ToBitMask, and the displayed text is refreshed with it.
                    _outputsMask = BitHelper.UInt16ToBitMask(BitConverter.ToUInt16(value.Value, 0));

                    OutputsEnabledText = String.Format("{0}/{1}", BitHelper.BitMaskToUInt16(_outputsEnabled), BitHelper.BitMaskToUInt16(_outputsMask));
                }
                else
                {
                    parsed = false;
                }
            }

            if (!parsed)
            {
                base.TryUpdate(value, first, last, isCT2);
            }
        }

        /// <summary>
        /// Sorts by TimeOnAt in ascending order. If the other item's TimeOnAt is 600 and this one's
        /// is 300, the result is -1, so this item comes first. A null or a different type compares
        /// as equal (0).
        /// </summary>
        public int CompareTo(object obj)
        {
            var dataItem = obj as PDSFlushClockDetailsDataItem;

            int result = 0;

            if (dataItem != null)
            {
                if (dataItem.TimeOnAt.GetValue() > TimeOnAt.GetValue())
                {
                    result = -1;
                }
                else if (dataItem.TimeOnAt.GetValue() < TimeOnAt.GetValue())
                {
                    result = 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Each time element starts from its address template, and parts 1 and 3 are copied from
        /// baseAddress so it addresses this item's slot.
        /// </summary>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeOnAt,null);
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeOffAt, null);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeRunFor, null);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForTotalDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeRunForTotal, null);
            TimeRunForTotalDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForTotalDataElement.Address[3].Index = baseAddress[3].Index;

            // Both outputs elements are built from the same baseAddress-derived address, and only
            // the Index at position _StartIndex is set differently afterwards; TryUpdate reads
            // that Index back to pick the half.
            _outputsEnabledLowDataElement = new DataElement(new LanriLin.Communication.Facp.DataElementAddress(baseAddress, 597, 0), null);
            _outputsEnabledLowDataElement.Address[_StartIndex].Index = 0;

            _outputsEnabledHighDataElement = new DataElement(new LanriLin.Communication.Facp.DataElementAddress(baseAddress, 597, 0), null);
            _outputsEnabledHighDataElement.Address[_StartIndex].Index = 1;
        }
        #endregion

        #region Events
        #endregion
    }
}
