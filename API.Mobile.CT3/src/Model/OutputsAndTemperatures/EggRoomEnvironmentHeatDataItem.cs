/*
 * Holds the heat output row of the egg-room environment view and derives its on and off slider
 * limits. Raw deviation integers come in through write-only setters, are converted to display
 * temperature units on every read, and are added to reference values. The on limits follow the
 * OnVal of the egg-room set temperature item reached through App. The off limits follow this
 * item's own OnVal. The constructor hides the average, on and off values.
 */
using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class EggRoomEnvironmentHeatDataItem : EggRoomEnvironmentDataItemBase
    {
        int _onMaxDeviationRaw = 0;      
        int _onMinDeviationRaw = 0;
        int _offMaxDeviationRaw = 0;
        int _offMinDeviationRaw = 0;
        /// <summary>
        /// Scratch result object shared by all four deviation getters; each getter overwrites it
        /// and reads Value at once, so it only ever holds the last converted deviation.
        /// </summary>
        private IUnitValue _tempUnitValue = new UnitValue();

        public EggRoomEnvironmentHeatDataItem() 
        {
            AvgValVisible = false;
            OnValVisible = false;
            OffValVisible = false;
        }
        public override double OnMaxValue
        {
            get
            {
                // Example: if the set temperature's OnVal is 37.5 and OnMaxDeviation converts to
                // 0.5, the upper on limit is 38.0.
                return App.EggRoomEnvironmentData.EggRoomSetTemperature.OnVal + OnMaxDeviation;
            }
            
        }
       
        public override double OnMinValue 
        { 
            get
            {
                return App.EggRoomEnvironmentData.EggRoomSetTemperature.OnVal + OnMinDeviation;
            } 
        }

        public override double OffMaxValue 
        { 
            get
            {
                // Off limits are anchored to this item's own on value rather than the set
                // temperature, so they move whenever OnVal changes.
                return OnVal + OffMaxDeviation;
            }
            
        }

        public override double OffMinValue 
        { 
            get
            {
                return OnVal+OffMinDeviation;
            } 
        }

        public int OnMinDeviationRaw
        {
            set
            {
                // The raw setters only store the value and raise no change notification, so the
                // derived limits reflect it on their next read.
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
                return _tempUnitValue.Value;
            }
        }
    }
}
