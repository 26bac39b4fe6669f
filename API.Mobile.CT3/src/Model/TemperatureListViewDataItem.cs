using LanriLin.Communication.Facp;
using System;
using System.Text;

namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// Temperature row that shows values in °F and writes every edit back to the controller as a
    /// system-unit temperature.
    /// </summary>
    public class TemperatureListViewDataItem : IntegerListViewDataItem
    {
        public TemperatureListViewDataItem(string Label, object Value, IDataElementAddress ValueAddress, IDataElementAddress EnabledAddress = null, int Min = Int32.MinValue, int Max = Int32.MaxValue, bool relative = false) : 
            base(Label, Value, ValueAddress, EnabledAddress, Min, Max)
        {
            Relative = relative;
        }
        private bool Relative { get; set; }

        public override object Value
        {
            get => base.Value;
            set
            {
                // Value comparison on boxed values, so only an edit that changes the number
                // is written.
                if (!Equals(base.Value, value))
                {
                    base.Value = value;
                    // The cast to double throws unless the boxed value is a double.
                    IDataElement element = new DataElement(ValueAddress, BitConverter.GetBytes(UnitConverter.ConvertTemperatureToSystem((double)value, Relative)));
                    App.CommunicationManager.SetDataElement(element, null);
                }
            }
        }
        public override string Unit => "°F";
        public override bool UpdateValue(IDataElement element)
        {
            if (ValueAddress != null && DataElementAddress.AreEqual(element.Address, ValueAddress, false))
            {
                // Assigning through base.Value skips this class's setter, so a value received
                // from the controller is not written back.
                base.Value = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(element.Value, 0), Relative, null);
                return true;
            }
            return false;
        }

    }
}
