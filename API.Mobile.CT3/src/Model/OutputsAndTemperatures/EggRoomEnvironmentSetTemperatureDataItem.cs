/*
 * Holds the egg-room set temperature row and supplies fixed limits: the on range runs from the
 * display conversion of raw 0 to that of Constants._120_Fahrenheit_Abs, and both off limits are 0.
 * The constructor hides the average, on and off values.
 */
using Valroza.CT3.UI.Application;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class EggRoomEnvironmentSetTemperatureDataItem : EggRoomEnvironmentDataItemBase 
    {
        private double _offMaxval;
        private double _offMinval;

        public EggRoomEnvironmentSetTemperatureDataItem() 
        {
            AvgValVisible=false;
            OnValVisible=false;
            OffValVisible=false;
        }
        public override double OnMaxValue 
        { 
            get 
            {
               UnitValue val = new UnitValue();
               // Passes false, where the deviation conversions in the heat and attic items pass
               // true, and builds a fresh UnitValue on each read so nothing is shared between
               // getters.
               UnitConverter.ConvertTemperatureToUI(Constants._120_Fahrenheit_Abs, false, val);
                return val.Value;
            }
        }

        public override double OnMinValue 
        { 
            get
            { 
                UnitValue val = new UnitValue();
                UnitConverter.ConvertTemperatureToUI(0, false, val);
                return val.Value;
            } 
        }

        public override double OffMaxValue
        {
            get
            {
                _offMaxval = 0;
                return _offMaxval;
            }
        }

        public override double OffMinValue
        {
            get
            {
                _offMinval = 0;
                return _offMinval;
            }
        }
    }
}
