/*
 * Represents the spare temperature output as a list item. It tracks on, off and average
 * temperatures, output assignment, visibility, and an active state that drives its colors.
 * TryUpdate matches the first two address levels against BaseAddress, then matches a
 * SpareTempOutput or FactorySpareTempOutput field, decodes the value and raises the related
 * change. Unlike most items here, its on range is fixed and not tied to the set temperature. Only
 * the off upper bound follows the item's own on temperature.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesSpareTempDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 2;
        /// <summary>
        /// OnMinValue and OnMaxValue convert these two as absolute raw temperatures, so the on
        /// range stays constant.
        /// </summary>
        private const int OnMinDeviationRaw = 27;
        private const int OnMaxDeviationRaw = Constants._120_Fahrenheit_Abs;
        private const int OffMinDeviationRaw = 0;
        /// <summary>
        /// Negative raw offset, so the off ceiling stays below this item's on temperature.
        /// </summary>
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        /// <summary>
        /// False until a NumberOf element arrives, so the item starts hidden.
        /// </summary>
        private bool _selectedForAverage;

        internal OutputsAndTemperaturesSpareTempDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            OffTemperatureAddress = new DataElementAddress(BaseAddress, House.SpareTempOutput.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.SpareTempOutput.TempOn);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            Description = "Spare Temperature Output";
            AllowVisible = false;
            AvgTempVisible = (!isCT2);
            OnTempVisible = true;
            OffTempVisible = true;
        }

        public override double OnMinValue => UnitConverter.ConvertTemperatureToUI(OnMinDeviationRaw, false);
        public override double OnMaxValue => UnitConverter.ConvertTemperatureToUI(OnMaxDeviationRaw, false);
        /// <summary>
        /// Lower off bound is raw 0 converted as an absolute temperature.
        /// </summary>
        public override double OffMinValue => UnitConverter.ConvertTemperatureToUI(0, false);
        /// <summary>
        /// Tracks the current on value, so changing the on temperature moves the off ceiling with
        /// it.
        /// </summary>
        public override double OffMaxValue => OnTemperature.GetValue() + OffMaxDeviation;

        public override bool Visible => _selectedForAverage;

        /// <summary>
        /// No exception handling here; a decode error such as a too-short value reaches the caller.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement)
        {
            var address = dataElement.Address;
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
            {
                if (DataElementAddress.AreEqual(address, House.SpareTempOutput.TempOn, 2, 1, false))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                    OnPropertyChanged("OnTemperature");
                }
                else if (DataElementAddress.AreEqual(address, House.SpareTempOutput.TempOff, 2, 1, false))
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                    OnPropertyChanged("OffTemperatureText");
                }
                else if (DataElementAddress.AreEqual(address, House.SpareTempOutput.AverageTemp.TempValue, 2, 2, false))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    OnPropertyChanged("AverageTemp");
                }
                else if (DataElementAddress.AreEqual(address, House.FactorySpareTempOutput.NumberOf, 2, 1, false))
                {
                    // Any nonzero count makes the item visible.
                    _selectedForAverage = (BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    OnPropertyChanged("Visible");
                }
                else if (DataElementAddress.AreEqual(address, House.SpareTempOutput.Relay, 2, 1, false))
                {
                    // Any nonzero relay value marks the output as assigned.
                    OutputAssigned = (BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                }
                else if (DataElementAddress.AreEqual(address, House.SpareTempOutput.Status, 2, 1, false))
                {
                    // Status sets _active and derives three colors from it: blue border and fill
                    // with white text when active, and fixed hex colors with default text
                    // otherwise. Only one property change, ActiveColor, is raised for all three.
                    _active = BitConverter.ToBoolean(dataElement.Value, 0);
                    ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                    ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                    ActiveTextColor = _active ? Color.White : Color.Default;
                    OnPropertyChanged("ActiveColor");
                }
            }
        }
    }
}
