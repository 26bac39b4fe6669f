/*
 * Keeps the list of programs known to the controller and sends program commands to it. The
 * constructor subscribes to the current and last activated program numbers and to two address
 * ranges holding each program's name and in-use flag. Callback runs as those values arrive and
 * updates or adds matching ProgramsViewModel entries and the two numbers. Sort then publishes only
 * in-use programs, ordered by number, and raises change events for the displayed names again.
 * Select, delete and save first write a program number element and then a trigger flag, all
 * through App.CommunicationManager.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ChtFacp = LanriLin.Communication.Facp;
using DataElement = LanriLin.Communication.Facp.DataElement;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;
using addresses = Valroza.CT3.UI.Application.Model.Addresses.Programs;
using System.ComponentModel;
namespace API.Mobile.CT3.Model.Programs
{
    public class ProgramsData : BaseListModel<ProgramsViewModel>, INotifyPropertyChanged
    {
        const int _MaxPrograms = 7;   // Same way MCU has it defined.

        // Index of Yesterdays program is always _MaxPrograms
        const int _YesterdaysProgramIndex = _MaxPrograms;

        /// <summary>
        /// Zero stands for no program: the text properties show empty text for it.
        /// </summary>
        private uint _currentProgramNumber;
        private uint _lastActivatedProgramNumber;


        private readonly IList<ChtFacp.IDataElementAddress> _subscriptionAddresses;
        readonly ChtFacp.IDataElementAddress _currentProgramNumberAddress;
        readonly ChtFacp.IDataElementAddress _lastActivatedProgramNumberAddress;
        readonly ChtFacp.IDataElementAddress _programNamesAddress;
        readonly ChtFacp.IDataElementAddress _programNamesEndAddress;
        readonly ChtFacp.IDataElementAddress _programInUseAddress;
        readonly ChtFacp.IDataElementAddress _programInUseEndAddress;


        /// <summary>
        /// Command elements are created once with no value and reused; each command fills Value
        /// just before sending.
        /// </summary>
        readonly ChtFacp.IDataElement _programNameDataElement;
        readonly ChtFacp.IDataElement _selectedProgramNumberDataElement;
        readonly ChtFacp.IDataElement _deleteSelectedProgramDataElement;
        readonly ChtFacp.IDataElement _saveProgramNumberDataElement;
        readonly ChtFacp.IDataElement _saveProgramNameDataElement;
        readonly ChtFacp.IDataElement _activateSaveDataElement;
        readonly ChtFacp.IDataElement _activateyesterdaysProgramDataElement;
        readonly ChtFacp.IDataElement _activateSelectedProgramDataElement;

        public ProgramsData()
        {
            _currentProgramNumberAddress = new ChtFacp.DataElementAddress(addresses.CurrentProgram);
            _lastActivatedProgramNumberAddress = new ChtFacp.DataElementAddress(addresses.LastActivatedProgram);
            _programNamesAddress = new ChtFacp.DataElementAddress(addresses.ProgramInfo.Name);
            // The range end is derived from the start address with argument 1. Callback compares
            // incoming addresses against the same start address to route name updates.
            _programNamesEndAddress = ChtFacp.DataElementAddress.CreateRangeEndAddress(_programNamesAddress, 1);
            _programInUseAddress = new ChtFacp.DataElementAddress(addresses.ProgramInfo.InUse);
            _programInUseEndAddress = ChtFacp.DataElementAddress.CreateRangeEndAddress(_programInUseAddress, 1);

            _programNameDataElement = new DataElement(addresses.ProgramInfo.Name, null);
            _activateSelectedProgramDataElement = new DataElement(addresses.ActivateSelectedProgram, null);
            _selectedProgramNumberDataElement = new DataElement(addresses.SelectedProgramNumber, null);
            _activateyesterdaysProgramDataElement = new DataElement(addresses.ActivateYesterdaysProgram, null);
            _deleteSelectedProgramDataElement = new DataElement(addresses.DeleteSelectedProgram, null);
            _saveProgramNumberDataElement = new DataElement(addresses.SaveProgramNumber, null);
            _saveProgramNameDataElement = new DataElement(addresses.SaveProgramName, null);
            _activateSaveDataElement = new DataElement(addresses.ActivateSaveProgram, null);



            // These registrations decide what Callback receives: two single values, plus the name
            // and in-use ranges, which arrive as one element per program slot.
            SubscriptionAddresses.Add(_currentProgramNumberAddress);
            SubscriptionAddresses.Add(_lastActivatedProgramNumberAddress);
            SubscriptionRanges.Add(new ChtFacp.DataElementRange(_programNamesAddress, _programNamesEndAddress));
            SubscriptionRanges.Add(new ChtFacp.DataElementRange(_programInUseAddress, _programInUseEndAddress));
        }

        public void Delete(string ProgramName)
        {
            // Only the first program with this exact name is deleted; if no name matches, nothing
            // is sent.
            foreach (ProgramsViewModel p in InternalCollection)
            {
                if (p.ProgramName == ProgramName)
                {
                    Delete(p.ProgramNumber);
                    break;
                }
            }
        }

        public void Delete(uint ProgramNumber)
        {
            // The number goes out as 4 bytes in machine byte order. It is written before the
            // delete flag, so the flag applies to the program number selected here.
            _selectedProgramNumberDataElement.Value = BitConverter.GetBytes(ProgramNumber);
            App.CommunicationManager.SetDataElement(_selectedProgramNumberDataElement);
            _deleteSelectedProgramDataElement.Value = BitConverter.GetBytes(true);
            App.CommunicationManager.SetDataElement(_deleteSelectedProgramDataElement);
        }

        public void Select(string ProgramName)
        {
            foreach (ProgramsViewModel p in InternalCollection)
            {
                if (p.ProgramName == ProgramName)
                {
                    Select(p.ProgramNumber);
                    break;
                }
            }
        }

        public void Select(uint ProgramNumber)
        {
            _selectedProgramNumberDataElement.Value = BitConverter.GetBytes(ProgramNumber);
            App.CommunicationManager.SetDataElement(_selectedProgramNumberDataElement);

            // GetBytes(true) yields the single byte 1, which triggers activation of the program
            // number written just above.
            _activateSelectedProgramDataElement.Value = BitConverter.GetBytes(true);
            App.CommunicationManager.SetDataElement(_activateSelectedProgramDataElement);
        }

        public void ActivateYesterday()
        {
            _activateyesterdaysProgramDataElement.Value = BitConverter.GetBytes(true);
            App.CommunicationManager.SetDataElement(_activateyesterdaysProgramDataElement);
        }

        public void Save(uint ProgramNumber, string ProgramName)
        {
            _saveProgramNumberDataElement.Value = BitConverter.GetBytes(ProgramNumber);
            App.CommunicationManager.SetDataElement(_saveProgramNumberDataElement);

            // The name is sent as UTF-16 little-endian bytes, the same encoding Callback uses to
            // read names back.
            _saveProgramNameDataElement.Value = Encoding.Unicode.GetBytes(ProgramName);
            App.CommunicationManager.SetDataElement(_saveProgramNameDataElement);

            // The trigger is sent last, after both the number and the name have been written.
            _activateSaveDataElement.Value = BitConverter.GetBytes(true);
            App.CommunicationManager.SetDataElement(_activateSaveDataElement);
        }


        public string GetProgramName(int ProgramNumber)
        {
            // The argument is a position in the unsorted internal list, not a program number. A
            // position past its end makes ElementAt throw ArgumentOutOfRangeException.
            return InternalCollection.ElementAt(ProgramNumber).ProgramName;
        }

        public int YesterdaysProgramIndex
        {
            get { return _YesterdaysProgramIndex; }
        }

        public string CurrentProgramNumberText
        {
            get
            {
                return _currentProgramNumber != 0 ? _currentProgramNumber.ToString() : "";
            }
        }

        public uint CurrentProgramNumber
        {
            get
            {
                return _currentProgramNumber;
            }
            set
            {
                if (_currentProgramNumber != value)
                {
                    _currentProgramNumber = value;
                    // This raises changes for the dependent text and name properties, not for
                    // CurrentProgramNumber itself.
                    OnPropertyChanged("CurrentProgramNumberText");
                    OnPropertyChanged("CurrentProgramName");
                }
            }
        }

        public string CurrentProgramName
        {
            get
            {
                // The list is read here on the main thread while the subscription adds to it.
                lock (InternalCollection)
                {
                    foreach (var p in InternalCollection)
                    {
                        if (p.ProgramNumber == _currentProgramNumber)
                            return p.ProgramName;
                    }
                }
                // Returned when no listed program has the current number, including while names
                // have not arrived yet.
                return "-";
            }
        }


        public uint LastActivatedProgramNumber
        {
            get
            {
                return _lastActivatedProgramNumber;
            }
            set
            {
                if (value != _lastActivatedProgramNumber)
                {
                    _lastActivatedProgramNumber = value;
                    OnPropertyChanged("LastActivatedProgramNumberText");
                    OnPropertyChanged("LastActivatedProgramName");
                }
            }
        }

        public string LastActivatedProgramNumberText
        {
            get
            {
                return _lastActivatedProgramNumber != 0 ? _lastActivatedProgramNumber.ToString() : "";
            }
        }

        public string LastActivatedProgramName
        {
            get
            {
                // The list is read here on the main thread while the subscription adds to it.
                lock (InternalCollection)
                {
                    foreach (var p in InternalCollection)
                    {
                        if (p.ProgramNumber == _lastActivatedProgramNumber)
                            return p.ProgramName;
                    }
                }
                return "-";
            }
        }

        public string LastSavedProgramNumber
        {
            get
            {
                return "";
            }
        }

        public string LastSavedProgramName
        {
            get
            {
                return "-";
            }
        }

        public void SetProgramName(int index, string programName)
        {
            // The second address part selects which program's name slot is written. Because this
            // changes the shared element's address, the index must be set before each send.
            _programNameDataElement.Address[1].Index = (ushort)index;
            _programNameDataElement.Value = Encoding.Unicode.GetBytes(programName);
            App.CommunicationManager.SetDataElement(_programNameDataElement);
        }


        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values, or ones failing the house addressing check, skip all parsing but are
            // still passed to the base callback.
            if ((dataElement.Value == null) || (dataElement.Value.Length <= 0) || !CheckHouseAddressing(dataElement))
            {
                base.Callback(dataElement, first, last);
                return;
            }
            if (DataElementAddress.AreEqualRange(dataElement.Address, _programNamesAddress))
            {
                string name = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                Logging.LogMsg("Name Update");
                // The second address part is the zero-based slot, and a slot matches the program
                // whose number is one higher, so slot 2 updates program 3. A program number of 0
                // wraps to uint.MaxValue when 1u is subtracted, so it never matches a slot.
                ushort nameIndex = dataElement.Address[1].Index;
                bool nameFound = false;
                foreach (ProgramsViewModel programViewModel in InternalCollection)
                {
                    Logging.LogMsg(programViewModel.ToString());
                    if (programViewModel.ProgramNumber - 1u == nameIndex)
                    {
                        Logging.LogMsg("Found: {0}", programViewModel.ToString());
                        programViewModel.ProgramName = name;
                        nameFound = true;
                        break;
                    }
                }
                // An unknown slot becomes a new entry marked not in use until its in-use flag says
                // otherwise.
                if (!nameFound)
                {
                    lock (InternalCollection)
                        InternalCollection.Add(new ProgramsViewModel(nameIndex, name, false));

                }
            }
            else if (DataElementAddress.AreEqualRange(dataElement.Address, _programInUseAddress))
            {
                Logging.LogMsg("InUse Update");
                // Only the first byte is read, and any non-zero byte counts as in use.
                bool inUse = BitConverter.ToBoolean(dataElement.Value, 0);
                ushort inUseIndex = dataElement.Address[1].Index;
                bool inUseFound = false;
                foreach (ProgramsViewModel programViewModel in InternalCollection)
                {
                    Logging.LogMsg(programViewModel.ToString());
                    if (programViewModel.ProgramNumber - 1u == inUseIndex)
                    {
                        Logging.LogMsg("Found: {0}", programViewModel.ToString());
                        programViewModel.InUse = inUse;
                        inUseFound = true;
                        break;
                    }
                }
                if (!inUseFound)
                {
                    // When the in-use flag arrives for a slot with no entry, the entry is created
                    // with the placeholder name "--" so the flag is kept.
                    ProgramsViewModel newProgram = new ProgramsViewModel(inUseIndex, "--", inUse);
                    lock (InternalCollection)
                        InternalCollection.Add(newProgram);
                }
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, _currentProgramNumberAddress, false))
                CurrentProgramNumber = BitConverter.ToUInt32(dataElement.Value, 0);
            else if (DataElementAddress.AreEqual(dataElement.Address, _lastActivatedProgramNumberAddress, false))
                LastActivatedProgramNumber = BitConverter.ToUInt32(dataElement.Value, 0);
            // Every element reaches the base callback, whether it was parsed or not, with its
            // first and last flags passed on unchanged.
            base.Callback(dataElement, first, last);
        }

        protected override void Sort()
        {
            // Programs whose in-use flag is false are left out. For example, entries 3 (in use), 1
            // (in use) and 2 (not in use) are published as 1, 3.
            var sorted = InternalCollection.Where(o => o.InUse == true).OrderBy(o => o.ProgramNumber).ToList();
            // A new list is assigned, so entries that Callback adds later do not show until the
            // next sort.
            DataCollection = new List<ProgramsViewModel>(sorted);
            // The names can arrive after the numbers: the shown names follow them.
            OnPropertyChanged("CurrentProgramName");
            OnPropertyChanged("LastActivatedProgramName");
        }
    }
}
