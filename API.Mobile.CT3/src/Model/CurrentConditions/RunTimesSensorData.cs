/*
 * Tracks today's run time and display name for one house equipment item, such as a cooler, fan,
 * heater, sprinkler, feed line, generator or egg belt, from the data elements addressed to it. The
 * constructor fixes the base address, type and index. TryUpdate is then fed incoming elements:
 * when an address matches, it stores a run time or a heater description and raises PropertyChanged
 * so bound views reread RunTimeText and Name. Run times are kept in seconds, with CT2 values
 * scaled by 60 on arrival. Both text getters compute their result on every read.
 */
using static Valroza.CT3.UI.Application.Model.Addresses;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    public class RunTimesSensorData : INotifyPropertyChanged
    {
        /// <summary>
        /// Number of leading address elements that must equal BaseAddress for an element to concern
        /// this item. The single element after them decides which value the element carries.
        /// </summary>
        private const int BaseAddressLength = 2;
        private uint _index;
        /// <summary>
        /// Run time in seconds as GetTimeString reads it. It stays 0 until a run-time element is
        /// handled.
        /// </summary>
        private uint _runTime;
        /// <summary>
        /// Set only from a heater description element. It is null until one arrives, and that null
        /// is what Name returns for HeatZones until then.
        /// </summary>
        private string _name;
        private RunTimeTypes _type;
        public IDataElementAddress BaseAddress { get; set; }


        public RunTimesSensorData(IDataElementAddress address, RunTimeTypes type)
        {
            BaseAddress = address;
            // The item index comes from the third-to-last element of the address (the second-to-last
            // for feed lines, generator and egg belt), so the address needs at least three elements.
            _index = BaseAddress[BaseAddress.Count - ((type == RunTimeTypes.FeedLines || type == RunTimeTypes.Generator || type == RunTimeTypes.EggBelt) ? 2 : 3)].Index;
            _type = type;
        }

        public uint Index { get { return _index; } }

        /// <summary>
        /// Computed from _runTime on each read, so TryUpdate raises PropertyChanged for this
        /// property instead of storing text.
        /// </summary>
        public string RunTimeText { get { return GetTimeString(); } }

        public string Name { get { return GetName(); } }

        /// <summary>
        /// Returns false only when the first two address elements match BaseAddress but the next
        /// element matches none of the known values. Elements for other base addresses return true
        /// with no change and no notification. isCT2 chooses the description encoding and the ×60
        /// run-time scaling.
        /// </summary>
        public bool TryUpdate(IDataElement dataElementValue, bool isCT2)
        {
            bool UpdateHandled = true;
            bool runTimeCalculationRequired = true;
            IDataElementAddress dataElementAddress = dataElementValue.Address;

            if (!DataElementAddress.AreEqual(dataElementAddress, BaseAddress, 0, BaseAddressLength))
            {
                return UpdateHandled;
            }

            // Each branch compares the single element at position BaseAddressLength with the same
            // position of a known address, so that element alone tells the listed addresses apart.
            // The run time is read from the first four bytes of Value, in the byte order
            // BitConverter uses on this machine.
            if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.Cool.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.EggCounterSwitch.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.FeedLines.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.GeneratorMonitor.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.Heater.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Description, BaseAddressLength, 1))
            {
                // For CT2 the bytes are read as ASCII and the text is cut at the first NUL
                // character. Otherwise the whole buffer is decoded as UTF-16 little-endian.
                if (isCT2)
                {
                    string description = ASCIIEncoding.ASCII.GetString(dataElementValue.Value, 0, dataElementValue.Value.Length);
                    _name = description.Split('\0')[0];
                }
                else
                {
                    _name = UnicodeEncoding.Unicode.GetString(dataElementValue.Value, 0, dataElementValue.Value.Length);
                }
                OnPropertyChanged(nameof(Name));
                // A description carries no run time, so the CT2 scaling below must leave _runTime
                // untouched.
                runTimeCalculationRequired = false;
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.RuntimeToday.Today.Amount, BaseAddressLength, 1))
            {
                _runTime = BitConverter.ToUInt32(dataElementValue.Value, 0);
            }
            else
            {
                UpdateHandled = false;
            }

            // CT2 run times are multiplied by 60 to match the seconds that GetTimeString divides.
            // For example, a CT2 value of 90 becomes 5400 and shows as "1:30".
            if (UpdateHandled && runTimeCalculationRequired && isCT2)
            {
                _runTime *= 60;
            }
            // Raised for every element that passed the base-address check, whether it was handled
            // or not, including description updates.
            OnPropertyChanged(nameof(RunTimeText));

            return UpdateHandled;
        }

        /// <summary>
        /// Minutes wrap at 60 but hours do not, and leftover seconds are dropped. For example, 3725
        /// gives 1 hour and (62 % 60) = 2 minutes, so "1:02", while 90000 gives "25:00".
        /// </summary>
        private string GetTimeString()
        {
            uint seconds = _runTime;
            uint hours = seconds / 3600;
            uint minutes = (seconds / 60) % 60;
            return $"{hours}:{minutes:00}";
        }

        private string GetName()
        {
            // Index is zero-based, so the shown number adds 1; index 0 of a tunnel fan gets the
            // label suffix " 1". Heat zones use the device's own description instead, and an enum
            // value outside the listed cases gives an empty string.
            switch (_type)
            {
                case RunTimeTypes.Cool:
                    return AppResources.CurrentConditions_RunTimes_Cool_CoolText + " " + (Index + 1);
                case RunTimeTypes.TunnelFans:
                    return AppResources.CurrentConditions_RunTimes_TunnelFans_TunnelFanText + " " + (Index + 1);
                case RunTimeTypes.ExhaustFans:
                    return AppResources.CurrentConditions_RunTimes_ExhaustFans_ExhaustFanText + " " + (Index + 1);
                case RunTimeTypes.StirFans:
                    return AppResources.CurrentConditions_RunTimes_StirFans_StirFanText + " " + (Index + 1);
                case RunTimeTypes.VarSpeed:
                    return AppResources.CurrentConditions_RunTimes_VariableSpeed_VariableSpeedText + " " + (Index + 1);
                case RunTimeTypes.CoolPad:
                    return AppResources.CurrentConditions_RunTimes_Coolpad_CoolPadText + " " + (Index + 1);
                case RunTimeTypes.HeatZones:
                    return _name;
                case RunTimeTypes.Sprinkler:
                    return AppResources.CurrentConditions_RunTimes_Sprinklers_SprinklerText + " " + (Index + 1);
                case RunTimeTypes.FeedLines:
                    return AppResources.CurrentConditions_RunTimes_Feedlines_FeedLinesText + " " + (Index + 1);
                case RunTimeTypes.Generator:
                    return AppResources.CurrentConditions_RunTimes_Generator_GeneratorText + " " + (Index + 1);
                case RunTimeTypes.EggBelt:
                    return AppResources.CurrentConditions_RunTimes_EggBelt_EggBeltText + " " + (Index + 1);
                case RunTimeTypes.Unknown:
                    return "Unknown " + (Index + 1);
                default:
                    return "";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
