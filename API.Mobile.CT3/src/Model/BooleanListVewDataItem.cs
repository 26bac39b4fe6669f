/*
 * Binds one boolean value and an optional visibility flag to panel data elements. Setting Value
 * writes the new value to the panel as a data element. Incoming elements whose address matches
 * ValueAddress or EnabledAddress update the value or visibility without writing back.
 */
using LanriLin.Communication.Facp;
using System;
using System.Text;

namespace API.Mobile.CT3.Model
{
    public class BooleanListVewDataItem : ListViewDataItemBase
    {
        public BooleanListVewDataItem(string Label, object Value, IDataElementAddress ValueAddress, IDataElementAddress EnabledAddress = null) : base(Label, Value, ValueAddress, EnabledAddress)
        { }
        public override void ShowPopup()
        {
        }

        public override object Value
        {
            get => base.Value;
            set
            {
                // Compares the boxed values, so an unchanged value is not written again.
                if (Equals(base.Value, value)) return;

                base.Value = value;

                // The value must be a boxed bool, or the unboxing cast throws. BitConverter
                // encodes it as one byte.
                IDataElement de = new DataElement(ValueAddress, BitConverter.GetBytes((bool)value));
                App.CommunicationManager.SetDataElement(de);
            }
        }

        public override bool UpdateValue(IDataElement element)
        {
            if (ValueAddress == null) return false;

            // True tells the caller this element belonged to the item. ToBoolean treats any
            // nonzero first byte as true, and an empty array throws.
            if (DataElementAddress.AreEqual(element.Address, ValueAddress))
            {
                // Bypasses the setter, so a value read from the panel is not written back to it.
                base.Value = BitConverter.ToBoolean(element.Value, 0);
                return true;
            }

            return false;
        }

        public override bool UpdateVisibility(IDataElement element)
        {
            if (EnabledAddress == null) return false;

            if (DataElementAddress.AreEqual(element.Address, EnabledAddress))
            {
                // Accepts a one-byte bool or a four-byte integer, for example bytes 0,0,0,0 hide
                // the item and 1,0,0,0 show it. Any other length returns false and leaves Visible
                // unchanged.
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
