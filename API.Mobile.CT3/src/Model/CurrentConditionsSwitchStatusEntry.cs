/*
 * Holds the last decoded values of one I/O board's fields, identified by the board index in its
 * address. TryUpdate receives elements from the data class's Callback. It checks that the leading
 * address components match this board, picks the field from the next component and decodes the
 * bytes into it. The read-only properties expose those values to DataChanged, and each field reads
 * 0 or null until its element arrives.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Text;

namespace API.Mobile.CT3.Model
{
    public class CurrentConditionsSwitchStatusEntry
    {
        #region Constants

        /// <summary>
        /// Number of leading address components that name a board; component 1 carries the board
        /// index, and the component right after them selects the field.
        /// </summary>
        private const int BaseAddressLength = 2;
        /// <summary>
        /// Number of control-type slots; a control-type value whose last address index is 16 or
        /// more is not stored.
        /// </summary>
        private const int DefaultOutputs = 16;

        #endregion


        #region Fields

        /// <summary>
        /// Board index taken from the base address; Callback finds entries by it.
        /// </summary>
        ushort _index;

        readonly IDataElement _numberOfDigitalOutputsDataElement;
        uint _numberOfDigitalOutputs;

        readonly IDataElement _boardTypeDataElement;
        uint _boardType;

        readonly IDataElement _boardNameDataElement;
        string _boardName;

        readonly IDataElement _switchStateDataElement;
        uint _switchState;

        readonly IDataElement _outputStateDataElement;
        uint _outputState;

        readonly IDataElement _firstRelayNumberDataElement;
        uint _firstRelayNumber;

        readonly IDataElement _lastRelayNumberDataElement;
        uint _lastRelayNumber;

        readonly IDataElement[] _controlTypeDataElement = new IDataElement[DefaultOutputs];
        readonly uint[] _controlType = new uint[DefaultOutputs];

        public readonly IDataElementAddress BaseAddress;

        #endregion


        #region Constructors
        /// <summary>
        /// Stores the board address and its index. It then builds one data element per field by
        /// joining the base address with that field's address and setting component 1 to this
        /// board's index. All sixteen control-type elements get the same address.
        /// </summary>
        internal CurrentConditionsSwitchStatusEntry(IDataElementAddress address)
        {
            BaseAddress = address;
            _index = address[BaseAddressLength - 1].Index;

            for (var i = 0; i < _controlTypeDataElement.Length; ++i)
            {
                _controlTypeDataElement[i] = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.ControlledBy), null);
                _controlTypeDataElement[i].Address[BaseAddressLength - 1].Index = _index;
            }

            _numberOfDigitalOutputsDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.NrDigitalOut), null);
            _numberOfDigitalOutputsDataElement.Address[BaseAddressLength - 1].Index = _index;

            _boardNameDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.Description), null);
            _boardNameDataElement.Address[BaseAddressLength - 1].Index = _index;

            _boardTypeDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.BoardType), null);
            _boardTypeDataElement.Address[BaseAddressLength - 1].Index = _index;

            _switchStateDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.SwitchState), null);
            _switchStateDataElement.Address[BaseAddressLength - 1].Index = _index;

            _outputStateDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.OutputState), null);
            _outputStateDataElement.Address[BaseAddressLength - 1].Index = _index;

            _firstRelayNumberDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.FirstRelayNumber), null);
            _firstRelayNumberDataElement.Address[BaseAddressLength - 1].Index = _index;

            _lastRelayNumberDataElement = new DataElement(new DataElementAddress(BaseAddress, BoardList.IOBoard.LastRelayNumber), null);
            _lastRelayNumberDataElement.Address[BaseAddressLength - 1].Index = _index;
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns true when the element belongs to this board and names a known field, false
        /// otherwise. The board name is decoded from all bytes as UTF-16 little-endian; numeric
        /// fields read an unsigned 32-bit value from the first four bytes.
        /// </summary>
        public bool TryUpdate(IDataElement value)
        {
            var updated = true;
            var elementAddress = value.Address;

            if (DataElementAddress.AreEqual(elementAddress, BaseAddress, 0,
                BaseAddressLength, false))
            {
                if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.Description, BaseAddressLength, 1, false))
                {
                    _boardName = Encoding.Unicode.GetString(value.Value, 0, value.Value.Length);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.NrDigitalOut, BaseAddressLength, 1, false))
                {
                    _numberOfDigitalOutputs = BitConverter.ToUInt32(value.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.BoardType, BaseAddressLength, 1, false))
                {
                    _boardType = BitConverter.ToUInt32(value.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.SwitchState, BaseAddressLength, 1, false))
                {
                    _switchState = BitConverter.ToUInt32(value.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.OutputState, BaseAddressLength, 1, false))
                {
                    _outputState = BitConverter.ToUInt32(value.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.FirstRelayNumber, BaseAddressLength, 1, false))
                {
                    _firstRelayNumber = BitConverter.ToUInt32(value.Value, 0);
                }
                else if (DataElementAddress.AreEqual(elementAddress, BoardList.IOBoard.LastRelayNumber, BaseAddressLength, 1, false))
                {
                    _lastRelayNumber = BitConverter.ToUInt32(value.Value, 0);
                }
                else
                {
                    // Control-type values are recognised by identifier 433 at component 2, and the
                    // index of the last component picks the slot. An index of 16 or more is
                    // skipped but still counts as handled.
                    if ((value.Address.Count >= 3) && (value.Address[2].Identifier == 433))
                    {
                        var i = value.Address[value.Address.Count - 1].Index;

                        if (i < _controlType.Length)
                        {
                            _controlType[i] = BitConverter.ToUInt32(value.Value, 0);
                        }
                    }
                    else
                    {
                        updated = false;
                    }
                }
            }
            else
            {
                updated = false;
            }

            return updated;
        }

        #endregion


        #region Properties

        public uint Index { get { return _index; } }
        public uint DigitalOutputs { get { return _numberOfDigitalOutputs; } }
        public uint BoardType { get { return _boardType; } }
        public string BoardName { get { return _boardName; } }
        public uint SwitchState { get { return _switchState; } }
        public uint OutputState { get { return _outputState; } }
        /// <summary>
        /// Returns the array itself, so readers see later updates in place.
        /// </summary>
        public uint[] ControlType { get { return _controlType; } }
        /// <summary>
        /// Relay numbers are treated as 1-based by DataChanged; 0 means the value has not been
        /// received.
        /// </summary>
        public uint FirstRelayNumber { get { return _firstRelayNumber; } }
        public uint LastRelayNumber { get { return _lastRelayNumber; } }

        #endregion
    }
}
