/*
 * A boolean list row that displays its value as the text ON or OFF while the base class stores the
 * raw boolean; reading Value throws InvalidCastException unless a boxed bool is stored.
 */
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model
{
    public class OnOffListViewDataItem : BooleanListVewDataItem
    {
        public OnOffListViewDataItem(string Label, object Value, IDataElementAddress ValueAddress, IDataElementAddress EnabledAddress = null) :
            base(Label, Value, ValueAddress, EnabledAddress)
        {
        }

        public override object Value 
        {
            get
            { 
                return (bool)base.Value ? "ON" : "OFF";
            }
            set { base.Value = value; }
        }
    }
}
