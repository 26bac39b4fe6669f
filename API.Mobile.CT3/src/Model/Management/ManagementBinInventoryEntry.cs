/*
 * Mirrors one silo bin's management data from the controller for the mobile UI. The constructor
 * builds a base address for the bin and derives one data element address per bin field from it.
 * TryUpdate receives incoming data elements, ignores any whose address is not this bin's, and
 * decodes the rest into properties. Delivered and Agreed also work in the other direction:
 * assigning either a new value writes its bytes into the matching data element and sends it
 * through App.CommunicationManager. IsCT2 decides whether weights pass through unchanged or
 * through UnitConverter, so set it before updates arrive or values are written.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Text;
using static Valroza.CT3.UI.Application.Model.Addresses.House.BinManagement;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses.House;
using SiloBin = Valroza.CT3.UI.Application.Model.Addresses.House.BinManagement.SiloBin;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementBinInventoryEntry
    {
        private readonly ushort _index;
        /// <summary>
        /// Shared prefix of every field address in this bin. Position Root comes from the
        /// constructor and position Index holds the bin number, and TryUpdate matches incoming
        /// addresses against these first two positions.
        /// </summary>
        private readonly IDataElementAddress _baseAddress;
        /// <summary>
        /// Backing values for Delivered and Agreed. TryUpdate assigns them directly and skips the
        /// setters, so values read from the controller are not sent back to it.
        /// </summary>
        private uint _delivered;
        private bool _agreed;

        /// <summary>
        /// One outgoing element per bin field, each addressed as the base address extended by a
        /// SiloBin member. This class writes and sends only the Delivered and Agreed elements.
        /// </summary>
        private readonly IDataElement _genderDataElement;
        private readonly IDataElement _scaleTypeDataElement;
        private readonly IDataElement _scaleIndexDataElement;
        private readonly IDataElement _descriptionDataElement;
        private readonly IDataElement _currentInventoryDataElement;
        private readonly IDataElement _lastDeliveredDataElement;
        private readonly IDataElement _deliveredDataElement;
        private readonly IDataElement _agreedDataElement;
        

        public ManagementBinInventoryEntry(ushort index)
        {
            // determine addresses
            _index                       = index;
            _baseAddress                 = new DataElementAddress(Addresses.BinManagement.Root, 374, 0);
            // Overwrites the bin position of the base address, so every field address derived
            // below carries this bin's index.
            _baseAddress[(int)Positions.Index].Index = index;
            _genderDataElement           = new DataElement(new DataElementAddress(_baseAddress, SiloBin.Gender), null);
            _scaleTypeDataElement        = new DataElement(new DataElementAddress(_baseAddress, SiloBin.ScaleType), null);
            _scaleIndexDataElement       = new DataElement(new DataElementAddress(_baseAddress, SiloBin.ScaleIndex), null);
            _descriptionDataElement      = new DataElement(new DataElementAddress(_baseAddress, SiloBin.Description), null);
            _currentInventoryDataElement = new DataElement(new DataElementAddress(_baseAddress, SiloBin.Inventory), null);
            _lastDeliveredDataElement    = new DataElement(new DataElementAddress(_baseAddress, SiloBin.LastDelivered), null);
            _deliveredDataElement        = new DataElement(new DataElementAddress(_baseAddress, SiloBin.Delivered), null);
            _agreedDataElement           = new DataElement(new DataElementAddress(_baseAddress, SiloBin.Agreed), null);

            // initialize local data
            BinName = $"Bin {index + 1}";

        }

        public string BinName { get; private set; }
        public uint Gender { get; private set; }
        public uint ScaleIndex { get; private set; }
        public uint ScaleType { get; private set; }
        public uint BinInventory { get; private set; }

        public uint Delivered
        {
            get { return _delivered; }
            set
            {
                // A value is sent only when it changes, so assigning the same value again causes
                // no traffic.
                if (value != _delivered)
                {
                    _delivered = value;
                    // On CT2 the value is sent as is. Otherwise the UI-unit weight is converted to
                    // system units before GetBytes, while _delivered keeps the UI value.
                    if (IsCT2)
                    {
                        _deliveredDataElement.Value = BitConverter.GetBytes(value);
                    }
                    else
                    {
                        _deliveredDataElement.Value = BitConverter.GetBytes(UnitConverter.ConvertWeightToSystem(value));
                    }

                    App.CommunicationManager.SetDataElement(_deliveredDataElement);
                }
            }
        }

        public uint LastDelivered { get; private set; }

        public bool Agreed
        {
            get { return _agreed; }
            set
            {
                if (value != _agreed)
                {
                    _agreed = value;
                    // BitConverter.GetBytes(bool) yields a single byte: 1 for true, 0 for false.
                    _agreedDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_agreedDataElement);
                }
            }
        }

        public bool IsCT2 { get; set; }

        /// <summary>
        /// Positions inside the address: Root at 0 and the bin index at 1. This is why TryUpdate
        /// compares positions 0 and 1 before anything else.
        /// </summary>
        private enum Positions
        {
            Root  = 0,
            Index = 1
        }

        /// <summary>
        /// The address must match the base address over positions 0–1 (root and bin index), and
        /// positions 2–3 then select the field; any other address is ignored. Integer fields read
        /// the first four bytes as a UInt32, and weights go through ConvertWeightToUI unless IsCT2.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            var dataAddress = dataElement.Address;

            if (DataElementAddress.AreEqual(dataAddress, _baseAddress, 0, 2))
            {
                if (DataElementAddress.AreEqual(dataAddress, SiloBin.ScaleType, 2, 2))
                {
                    ScaleType = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.ScaleIndex, 2, 2))
                {
                    ScaleIndex = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.Description, 2, 2))
                {
                    // Decodes the whole buffer as UTF-16 and replaces the "Bin n" placeholder.
                    BinName = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.Gender, 2, 2))
                {
                    Gender = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.Inventory, 2, 2))
                {
                    if (IsCT2)
                    {
                        BinInventory = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else
                    {
                        BinInventory = (uint)UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.LastDelivered, 2, 2))
                {
                    if (IsCT2)
                    {
                        LastDelivered = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else
                    {
                        LastDelivered = (uint)UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.Delivered, 2, 2))
                {
                    if (IsCT2)
                    {
                        _delivered = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else
                    {
                        _delivered = (uint)UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                }
                else if (DataElementAddress.AreEqual(dataAddress, SiloBin.Agreed, 2, 2))
                {
                    // Reads only the first byte, and any nonzero byte is true.
                    _agreed = BitConverter.ToBoolean(dataElement.Value, 0);
                }
            }
        }
    }
}
