/*
 * Gives an egg room environment entry its on and off limits as UI temperatures. The on limits and
 * the lowest off limit come from the egg room set temperature's OnVal, which is read from the
 * app-wide environment data on every get. Raw deviations are stored by write-only setters and are
 * converted to UI units only when read, through one shared scratch unit value.
 */
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class EggRoomEnvironmentCoolDataItem : EggRoomEnvironmentDataItemBase
    {
        /// <summary>
        /// Raw deviations stay in device units and are never exposed directly, only through the
        /// converting getters below.
        /// </summary>
        private int _onMaxDeviationRaw = 0;
        private int _onMinDeviationRaw = 0;
        private int _offMaxDeviationRaw = 0;
        private int _offMinDeviationRaw = 0;


        /// <summary>
        /// Scratch target shared by all four deviation getters: each conversion overwrites it, so
        /// its Value must be read straight after the conversion call, as each getter does.
        /// </summary>
        private IUnitValue _tempUnitValue = new UnitValue();


        public EggRoomEnvironmentCoolDataItem()
            : base()
        {
            // Only the limit values are meant to show for this entry, so the average, on and off
            // values start hidden.
            AvgValVisible = false;
            OnValVisible = false;
            OffValVisible = false;
        }

        public override double OnMaxValue
        {
            get
            {
                // The limit is an offset from the set temperature. For example, a set value of
                // 20.0 with an on max deviation of 1.5 gives 21.5.
                return App.EggRoomEnvironmentData.EggRoomSetTemperature.OnVal.GetValue() + OnMaxDeviation;
            }
        }

        public override double OnMinValue
        {
            get
            {
                return App.EggRoomEnvironmentData.EggRoomSetTemperature.OnVal.GetValue() + OnMinDeviation;
            }
        }

        public override double OffMaxValue
        {
            get
            {
                // Unlike the other limits, this one is based on this entry's own OnVal and not on
                // the set temperature.
                return OnVal + OffMaxDeviation;
            }
        }


        public override double OffMinValue
        {
            get
            {
                return App.EggRoomEnvironmentData.EggRoomSetTemperature.OnVal.GetValue();
            }
        }

        public int OnMinDeviationRaw
        {
            set 
            {
                // Equal values are skipped, and no change is raised either way, so readers only
                // see a new value on their next get.
                if (_onMinDeviationRaw != value)
                {
                    _onMinDeviationRaw = value;                
                }
            }
        }

        public double OnMinDeviation
        {
            get
            {
                UnitConverter.ConvertTemperatureToUI(_onMinDeviationRaw, true, _tempUnitValue);
                return _tempUnitValue.Value;
            }
        }


        public int OnMaxDeviationRaw
        {
            set
            {
                if (_onMaxDeviationRaw != value)
                {
                    _onMaxDeviationRaw = value;
                }
            }
        }

        public double OnMaxDeviation
        {
            get
            {
                UnitConverter.ConvertTemperatureToUI(_onMaxDeviationRaw, true, _tempUnitValue);
                return _tempUnitValue.Value;    
            }
        }


        public int OffMinDeviationRaw
        {
            set 
            {
                if (_offMinDeviationRaw != value)
                {
                    _offMinDeviationRaw = value;
                }                
            }
        }

        public double OffMinDeviation
        {
            get
            {
                UnitConverter.ConvertTemperatureToUI(_offMinDeviationRaw, true, _tempUnitValue);
                return _tempUnitValue.Value;    
            }
        }

        public int OffMaxDeviationRaw
        {
            set
            {
                if (_offMaxDeviationRaw != value)
                {
                    _offMaxDeviationRaw = value;
                }
            }
        }

        public double OffMaxDeviation
        {
            get
            {      
                UnitConverter.ConvertTemperatureToUI(_offMaxDeviationRaw, true, _tempUnitValue);
                return  _tempUnitValue.Value;             
            }
        }
    }
}
