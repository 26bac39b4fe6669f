/*
 * Tracks the relays of a set of I/O boards and turns raw controller data into a display list of
 * switch view models, one per relay. The constructor builds eight address ranges for board fields
 * plus one relay-count address, and Subscribe registers Callback for both while the client is
 * connected. Callback sends relay-count changes to UpdateRelayCount, which rebuilds the list. It
 * stores every other value in a per-board entry in SwitchData, matched by board index. DataChanged
 * then walks each entry's relay span and writes state, mode text, label and colors into the
 * matching list slot, using GetSwitchNumber to step over the spacer rows.
 */
#region Using

using static Valroza.CT3.UI.Application.Model.Addresses;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

#endregion

namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// Callback fills SwitchData and DataChanged reads it, both under a lock on that collection; in
    /// this class SwitchStatusData is rebuilt or edited only from delegates posted to the main
    /// thread.
    /// </summary>
    public class CurrentConditionsSwitchStatusData : BaseModel
    {
        #region Feilds

        /// <summary>
        /// Per-board raw entries, matched by board index, and also the lock object shared by
        /// Callback and DataChanged.
        /// </summary>
        private Collection<CurrentConditionsSwitchStatusEntry> SwitchData { get; set; }
        /// <summary>
        /// Flat display list with one item per relay, numbered from 1, and an empty spacer item
        /// after every eighth relay except the last.
        /// </summary>
        public ObservableCollection<CurrentConditionsSwitchStatusViewModel> SwitchStatusData { get; set; }

        /// <summary>
        /// Label table indexed by the low byte of a control-type value; the position is the
        /// meaning, so inserting or reordering an entry shifts every label after it.
        /// </summary>
        private readonly List<string> ControlStrings = new List<string>(45);

        /// <summary>
        /// The relay count is subscribed as a single address and the board fields as ranges;
        /// neither list changes after the constructor.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _subscriptionRanges;

        private readonly IDataElementAddress _relayCountAddress;
        private readonly IDataElementAddress _startAddressBoardName;
        private readonly IDataElementAddress _endAddressBoardName;
        private readonly IDataElementAddress _startAddressBoardType;
        private readonly IDataElementAddress _endAddressBoardType;
        private readonly IDataElementAddress _startAddressDigitalOutputCount;
        private readonly IDataElementAddress _endAddressDigitalOutputCount;
        private readonly IDataElementAddress _startAddressSwitchState;
        private readonly IDataElementAddress _endAddressSwitchState;
        private readonly IDataElementAddress _startAddressOutputState;
        private readonly IDataElementAddress _endAddressOutputState;
        private readonly IDataElementAddress _startAddressControlTypes;
        private readonly IDataElementAddress _endAddressControlTypes;
        private readonly IDataElementAddress _startAddressFirstRelay;
        private readonly IDataElementAddress _endAddressFirstRelay;
        private readonly IDataElementAddress _startAddressLastRelay;
        private readonly IDataElementAddress _endAddressLastRelay;

        /// <summary>
        /// Last relay count seen. It starts at 0, so a first reported count of 0 causes no rebuild,
        /// and DataChanged skips every entry until a positive count arrives.
        /// </summary>
        private int _relayCount;

        #endregion


        #region Constructors
        public CurrentConditionsSwitchStatusData()
        {
            SwitchData = new Collection<CurrentConditionsSwitchStatusEntry>();
            SwitchStatusData = new ObservableCollection<CurrentConditionsSwitchStatusViewModel>();

            _startAddressBoardName = BoardList.IOBoard.Description;
            _endAddressBoardName = DataElementAddress.CreateRangeEndAddress(_startAddressBoardName, 1);

            _startAddressBoardType = BoardList.IOBoard.BoardType;
            _endAddressBoardType = DataElementAddress.CreateRangeEndAddress(_startAddressBoardType, 1);

            _startAddressDigitalOutputCount = BoardList.IOBoard.NrDigitalOut;
            _endAddressDigitalOutputCount = DataElementAddress.CreateRangeEndAddress(_startAddressDigitalOutputCount, 1);

            _startAddressSwitchState = BoardList.IOBoard.SwitchState;
            _endAddressSwitchState = DataElementAddress.CreateRangeEndAddress(_startAddressSwitchState, 1);

            _startAddressOutputState = BoardList.IOBoard.OutputState;
            _endAddressOutputState = DataElementAddress.CreateRangeEndAddress(_startAddressOutputState, 1);

            _startAddressControlTypes = BoardList.IOBoard.ControlledBy;
            _endAddressControlTypes = DataElementAddress.CreateRangeEndAddress(_startAddressControlTypes, 1, 2);

            _startAddressFirstRelay = BoardList.IOBoard.FirstRelayNumber;
            _endAddressFirstRelay = DataElementAddress.CreateRangeEndAddress(_startAddressFirstRelay, 1, 2);

            _startAddressLastRelay = BoardList.IOBoard.LastRelayNumber;
            _endAddressLastRelay = DataElementAddress.CreateRangeEndAddress(_startAddressLastRelay, 1, 2);

            // Eight ranges, one per board field; Callback matches incoming elements by address, so
            // their order here does not matter.
            _subscriptionRanges = new List<IDataElementRange>(8);

            _subscriptionRanges.Add(new DataElementRange(_startAddressBoardName, _endAddressBoardName));
            _subscriptionRanges.Add(new DataElementRange(_startAddressBoardType, _endAddressBoardType));
            _subscriptionRanges.Add(new DataElementRange(_startAddressDigitalOutputCount, _endAddressDigitalOutputCount));
            _subscriptionRanges.Add(new DataElementRange(_startAddressSwitchState, _endAddressSwitchState));
            _subscriptionRanges.Add(new DataElementRange(_startAddressOutputState, _endAddressOutputState));
            _subscriptionRanges.Add(new DataElementRange(_startAddressControlTypes, _endAddressControlTypes));
            _subscriptionRanges.Add(new DataElementRange(_startAddressFirstRelay, _endAddressFirstRelay));
            _subscriptionRanges.Add(new DataElementRange(_startAddressLastRelay, _endAddressLastRelay));

            _subscriptionAddresses = new List<IDataElementAddress>(1);

            _relayCountAddress = RelayConfig.RelayCount;

            _subscriptionAddresses.Add(_relayCountAddress);

            // Fills the label table before Subscribe can deliver any value that DataChanged would
            // label.
            CreateControlStrings();
        }

        #endregion

        #region Abstract methods

        protected IDataElementAddress CounterAddress
            => BoardList.NumberOf;

        protected IDataElementAddress EntryBaseAddress
            => BoardList.IOBoard.Root;

        #endregion

        protected CurrentConditionsSwitchStatusEntry CreateEntry(IDataElementAddress baseAddress)
        {
            return new CurrentConditionsSwitchStatusEntry(baseAddress);
        }

        /// <summary>
        /// Registers Callback for the relay-count address first and then for the board ranges, only
        /// when a client exists and reports a connection; with no client the null-conditional
        /// yields false and nothing is subscribed. An exception in the first call skips the second,
        /// and the method still returns normally.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);

                    await App.CommunicationManager.Subscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirrors Subscribe with the same lists, callback and flag, in the same order and under
        /// the same connection check.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);

                    await App.CommunicationManager.Unsubscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            // Elements with no bytes, and any that CheckHouseAddressing rejects, are dropped
            // before any value is read.
            if ((dataElement.Value is object) && (dataElement.Value.Length > 0)// Sanity check
                && (CheckHouseAddressing(dataElement)))
            {
                var elementAddress = dataElement.Address;

                // The relay count is read as a 32-bit integer from the first four bytes. Only a
                // change triggers a rebuild, so repeated reports of the same count keep the
                // current switch states.
                if (DataElementAddress.AreEqual(elementAddress, RelayConfig.RelayCount, false))
                {
                    var relayCount = BitConverter.ToInt32(dataElement.Value, 0);

                    if (_relayCount != relayCount)
                    {
                        _relayCount = relayCount;

                        // Rebuild first, then refill, both on the main thread: UpdateRelayCount
                        // clears the list, and DataChanged needs the new slots to exist.
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            UpdateRelayCount();
                            DataChanged();
                        });
                    }

                }
                else
                {
                    // A board field carries one more address component than the board itself. The
                    // shortened address keeps the board index at position 1, which is what an
                    // entry's Index holds.
                    var clonedAddress = new DataElementAddress(elementAddress, elementAddress.Count - 1);
                    lock (SwitchData)
                    {
                    var found = false;

                    // Linear search by board index; the first match takes the element, and
                    // TryUpdate decides which field it fills.
                    foreach (var entry in SwitchData)
                    {
                        if (clonedAddress[1].Index == entry.Index)
                        {
                            found = true;

                            entry.TryUpdate(dataElement);
                            break;
                        }
                    }

                    // The first value for a board not seen before creates its entry from the
                    // shortened address, so later values for that board reach the same entry.
                    if (!found)
                    {
                        var entry = CreateEntry(clonedAddress);

                        entry.TryUpdate(dataElement);

                        SwitchData.Add(entry);
                    }
                    }

                    // The display is refreshed once per batch, when the subscription reports its
                    // last item, not once for each element.
                    if (lastItem)
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            DataChanged();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the display list from _relayCount, where i is the 1-based relay number and a
        /// spacer follows relay 8, 16 and so on unless that relay is the last. For 20 relays this
        /// gives 22 items: relays 1-8, spacer, 9-16, spacer, 17-20. For 16 relays it gives 17.
        /// Every relay starts unchecked with empty texts until DataChanged runs.
        /// </summary>
        private void UpdateRelayCount()
        {
            SwitchStatusData.Clear();
            uint i = 1;
            for (uint j = 0; j < _relayCount; ++j)
            {
                SwitchStatusData.Add(new CurrentConditionsSwitchStatusViewModel(i, false, "", ""));

                if (((i % 8) == 0) && i != _relayCount)
                {
                    SwitchStatusData.Add(new CurrentConditionsSwitchStatusViewModel());
                }
                i++;
            }
        }

        /// <summary>
        /// Copies each board's state into the display list. A board is used only when its first
        /// relay number is positive and below _relayCount and its last relay number is positive;
        /// zeros mean those fields have not arrived yet. Relays whose slot falls beyond the list
        /// are skipped.
        /// </summary>
        public void DataChanged()
        {
            lock (SwitchData)
            foreach (var output in SwitchData)
            {
                if (output.FirstRelayNumber < _relayCount && output.FirstRelayNumber > 0 && output.LastRelayNumber > 0)
                {
                    for (int index = (int)output.FirstRelayNumber; index <= output.LastRelayNumber; ++index)
                    {
                        int j = GetSwitchNumber(index);
                        if (j < SwitchStatusData.Count)
                        {
                            // Bit (relay - FirstRelayNumber) is read from each state word: set in
                            // OutputState means on, set in SwitchState means Manual, clear means
                            // Auto. For a first relay of 9 and relay 11, bit 2 of each word is
                            // used.
                            SwitchStatusData[j].SwitchChecked = ((output.OutputState >> (ushort)(index - output.FirstRelayNumber)) & 1) == 1;
                            SwitchStatusData[j].SwitchStateText = ((output.SwitchState >> (ushort)(index - output.FirstRelayNumber)) & 1) == 1 ? "Manual" : "Auto";

                            // A low byte of 0 means no controlling function, so the label is left
                            // empty.
                            if ((output.ControlType[index - output.FirstRelayNumber] & 0xFF) == 0)
                            {
                                SwitchStatusData[j].OutputLabel = "";
                            }
                            else
                            {
                                // The low byte selects the label, and the upper 16 bits hold a
                                // zero-based instance number that is shown from 1, so 0x0002000C
                                // gives ControlStrings[12], "Exhaust Fan", followed by 3. From 27
                                // upward, when IsStandard is true, the lookup moves one entry
                                // further along the table.
                                int controlIndex = (int)output.ControlType[index - output.FirstRelayNumber] & 0xFF;
                                if (controlIndex >= 27 && IsStandard)
                                {
                                    controlIndex++;
                                }
                                SwitchStatusData[j].OutputLabel = ControlStrings[controlIndex] + " " + (((output.ControlType[index - output.FirstRelayNumber] >> 16) + 1).ToString());
                            }
                            // Relays that are on get a blue fill and border with white text;
                            // relays that are off get a fixed light fill, a separate border color
                            // and black text.
                            if (SwitchStatusData[j].SwitchChecked)
                            {
                                SwitchStatusData[j].ActiveColor = Xamarin.Forms.Color.Blue;
                                SwitchStatusData[j].ActiveBorderColor = Xamarin.Forms.Color.Blue;
                                SwitchStatusData[j].ActiveTextColor = Xamarin.Forms.Color.White;
                            }
                            else
                            {
                                SwitchStatusData[j].ActiveColor = Xamarin.Forms.Color.FromHex("#FFDDDDDD");
                                SwitchStatusData[j].ActiveBorderColor = Xamarin.Forms.Color.FromHex("#FFD21034");
                                SwitchStatusData[j].ActiveTextColor = Xamarin.Forms.Color.Black;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a 1-based relay number to its list slot by adding one spacer for each group of
        /// eight before it. A multiple of eight sits before its own group's spacer, which is why it
        /// gets the extra decrement. Relay 1 maps to 0, 8 to 7, 9 to 9, 16 to 16 and 17 to 18.
        /// </summary>
        private int GetSwitchNumber(int curSwitchNumber)
        {
            int j = curSwitchNumber + (curSwitchNumber / 8) - 1;

            if ((curSwitchNumber % 8) == 0)
            {
                j--;
            }
            return j;
        }

        private void CreateControlStrings()
        {
            // Entry 0 is the empty label; DataChanged never looks it up, because a zero low byte
            // is handled before the lookup.
            ControlStrings.Add("");
            ControlStrings.Add("RUNTIMEBASE");
            ControlStrings.Add("PUSLCOUNTINGBASE");
            ControlStrings.Add("WATERMETER");
            ControlStrings.Add("DUMPSCALE");
            ControlStrings.Add("AUXILIARY_INPUT");
            ControlStrings.Add("FEEDLINE");
            ControlStrings.Add("AIRSPEEDALARM");
            ControlStrings.Add("AIRSPEED");
            ControlStrings.Add("AUGERRUNTIME");
            ControlStrings.Add("WATERPRESSURE");
            ControlStrings.Add("UNKNOWN_CONTROL");
            ControlStrings.Add("Exhaust Fan");
            ControlStrings.Add("Tunnel Fan");
            ControlStrings.Add("Stir Fan");
            ControlStrings.Add("Heater");
            ControlStrings.Add("Cool");
            ControlStrings.Add("SETTEMP_CONTROL");
            ControlStrings.Add("VENT_MODE_CONTROL");
            ControlStrings.Add("Coolpad");
            ControlStrings.Add("Inlet");
            ControlStrings.Add("Tunnel Inlet");
            ControlStrings.Add("Variable Speed Fan");
            ControlStrings.Add("Backup Relay");
            ControlStrings.Add("Light Clock");
            ControlStrings.Add("Run Clock");
            ControlStrings.Add("Feed Clock");
            ControlStrings.Add("Water Clock");
            ControlStrings.Add("Spare Clock");
            ControlStrings.Add("Ceiling Inlet");
            ControlStrings.Add("Attic Inlet");
            ControlStrings.Add("Sidewall Inlet");
            ControlStrings.Add("Sidewall Assist");
            ControlStrings.Add("Tunnel Assist");
            ControlStrings.Add("Damper Door Assist");
            ControlStrings.Add("Feed Window");
            ControlStrings.Add("Damper Door Inlet");
            ControlStrings.Add("Main Door Inlet");
            ControlStrings.Add("Spare Temp Control");
            ControlStrings.Add("BIRDWEIGHER");
            ControlStrings.Add("TESTRESPONSE_CONTROL");
            ControlStrings.Add("Main Curtain");
            ControlStrings.Add("PDS Regulator");
            ControlStrings.Add("PDS Flush Clock");
            ControlStrings.Add("Sprinkler");
            ControlStrings.Add("WATERTEMP");
            ControlStrings.Add("Egg Room");
            ControlStrings.Add("Egg Counter");
            ControlStrings.Add("Egg Counter Switch");
            ControlStrings.Add("Feed System Control");
            ControlStrings.Add("Male Feed Clock");
            ControlStrings.Add("Female Feed Clock");
            ControlStrings.Add("Feed Winch Clock");
            ControlStrings.Add("Feeder Fill Clock");
            ControlStrings.Add("Weigh Fill Clock");
            ControlStrings.Add("Male Water Clock");
            ControlStrings.Add("Female Water Clock");
        }
    }
}
