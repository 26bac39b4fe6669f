/*
 * Shows a controller timer status as text in a list row. When a pushed data element matches the
 * row's value address, its first four bytes are read as a TimerStatus and turned into a display
 * string; a match on the enabled address sets the row's visibility instead.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class TimerStatusListViewDataItem : ListViewDataItemBase
    {
        public TimerStatusListViewDataItem(string Label, object Value, IDataElementAddress ValueAddress,
            IDataElementAddress EnabledAddress = null) : base(Label, Value, ValueAddress, EnabledAddress) { }
       
        public override void ShowPopup()
        {
        }

        public override bool UpdateValue(IDataElement element)
        {
            if (ValueAddress != null && DataElementAddress.AreEqual(element.Address, ValueAddress, false))
            {
                Value = UnitConverterHelpers.TimerStatusToString((TimerStatus)BitConverter.ToUInt32(element.Value, 0));
                return true;
            }
            return false;
        }

        public override bool UpdateVisibility(IDataElement element)
        {
            if (EnabledAddress != null && DataElementAddress.AreEqual(element.Address, EnabledAddress, false))
            {
                // The enabled flag may arrive as a one-byte boolean or a four-byte integer, where
                // any non-zero value means visible. Any other length leaves Visible unchanged and
                // returns false.
                if (element.Value.Length == 1)
                {
                    Visible = BitConverter.ToBoolean(element.Value, 0);
                    return true;
                }
                else if (element.Value.Length == 4)
                {
                    Visible = BitConverter.ToUInt32(element.Value, 0) != 0;
                    return true;
                }
            }
            return false;
        }
    }
}
