/*
 * Holds the humidity output row of the egg-room environment view; its on and off limits are fixed
 * at 0 to 100, independent of any other item, and the constructor hides the average, on and off
 * values.
 */
using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class EggRoomEnvironmentHumidityDataItem :EggRoomEnvironmentDataItemBase
    {
        protected double _avgVal;
        protected double _offVal;
        protected double _onVal;

        public override double OnMaxValue { get { return 100; } }
        public override double OnMinValue { get { return 0; } }

        public override double OffMaxValue { get { return 100; } }
        public override double OffMinValue { get { return 0; } }

        public EggRoomEnvironmentHumidityDataItem() 
        {
            AvgValVisible = false;
            OnValVisible = false;
            OffValVisible = false;
        }
    }

    
}
