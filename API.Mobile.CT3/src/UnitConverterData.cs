/*
 * Subscribes to the controller's unit-setting addresses and writes each received value into
 * UnitConverter's current clock and unit settings. A CT3 controller uses the base-class
 * subscription over the nine addresses added in the constructor. A CT2 controller subscribes
 * directly to a shorter list that includes a combined CT2Units value. Callback handles both paths.
 * It reads the first four bytes as an unsigned integer, logs it, casts it to the enum for that
 * address and swallows any exception.
 */
using API.Mobile.CT3.Model;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    public class UnitConverterData : BaseModel
    {
        private List<IDataElementAddress> _ct2Addresses;

        public UnitConverterData() : base()
        {
          

            // The CT2 path watches only clock type, temperature and the combined CT2Units value.
            // The separate pressure, speed and other unit addresses are not subscribed for CT2.
            _ct2Addresses = new List<IDataElementAddress>(3)
            {
                SystemInfo.ClockType,
                Addresses.UnitTemperature,
                Addresses.CT2Units,
            };


            // This is the base-class list used on the CT3 path. CT2Units is not added here, so on
            // that path SetupCT2Units is reached only through the CT2 subscription.
            SubscriptionAddresses.Add(SystemInfo.ClockType);
            SubscriptionAddresses.Add(Addresses.UnitTemperature);
            SubscriptionAddresses.Add(Addresses.UnitPressure);
            SubscriptionAddresses.Add(Addresses.UnitWaterPressure);
            SubscriptionAddresses.Add(Addresses.UnitSpeed);
            SubscriptionAddresses.Add(Addresses.UnitLength);
            SubscriptionAddresses.Add(Addresses.UnitWeight);
            SubscriptionAddresses.Add(Addresses.UnitBirdWeight);
            SubscriptionAddresses.Add(Addresses.UnitVolume);
        }


        public override async Task Subscribe()
        {
            // If neither IsCT3 nor IsCT2 is true, nothing is subscribed. Unsubscribe uses the same
            // branching, so the same list and callback are removed.
            if (IsCT3)
                await base.Subscribe().ConfigureAwait(false);
            else if (IsCT2)
                await App.CommunicationManager.Subscribe(_ct2Addresses, Callback, false);
        }

        public override async Task Unsubscribe()
        {
            if (IsCT3)
                await base.Unsubscribe().ConfigureAwait(false);
            else if (IsCT2)
                    await App.CommunicationManager.Unsubscribe(_ct2Addresses, Callback, false);
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Any exception is caught and ignored, so the previous setting stays in place. For
            // example, a value shorter than four bytes makes BitConverter.ToUInt32 throw.
            try
            {
                // Null or empty values are skipped before any decoding, and CheckHouseAddressing
                // must also accept the element.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    Logging.LogMsg("UnitConverterData: Callback {0}:\t{1}", dataElement.Address, BitConverter.ToUInt32(dataElement.Value, 0));

                    if (DataElementAddress.AreEqual(dataElement.Address, SystemInfo.ClockType, false))
                    {
                        // The bytes are read in platform byte order, so 02 00 00 00 gives 2 on a
                        // little-endian device. The cast does not check the enum range, so an
                        // undefined number is stored unchanged.
                        UnitConverter.CurrentClockType = (ClockType)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitTemperature, false))
                    {
                        UnitConverter.CurrentTemperatureUnit = (TemperatureUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitPressure, false))
                    {
                        UnitConverter.CurrentPressureUnit = (PressureUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitSpeed, false))
                    {
                        UnitConverter.CurrentSpeedUnit = (SpeedUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitWaterPressure, false))
                    {
                        UnitConverter.CurrentWaterPressureUnit = (WaterPressureUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitLength, false))
                    {
                        UnitConverter.CurrentLengthUnit = (LengthUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitWeight, false))
                    {
                        UnitConverter.CurrentWeightUnit = (WeightUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitBirdWeight, false))
                    {
                        // Bird weight is kept as its own setting but shares the WeightUnit enum
                        // with general weight.
                        UnitConverter.CurrentBirdWeightUnit = (WeightUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.UnitVolume, false))
                    {
                        UnitConverter.CurrentVolumeUnit = (VolumeUnit)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if(DataElementAddress.AreEqual(dataElement.Address, Addresses.CT2Units, false))
                    {
                        // Only the CT2 path subscribes to this address. The whole combined value
                        // is passed to SetupCT2Units instead of being stored in one unit setting.
                        UnitConverter.SetupCT2Units((CT2Unit)BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
