/*
 * A list-view row for an integer setting. Every value set from the UI is written to its controller
 * address as a 4-byte unsigned integer, while incoming updates for that address are taken without
 * being written back. The row shows or hides itself from an optional enable address and keeps the
 * Min and Max bounds given at construction.
 */
using LanriLin.Communication.Facp;
using System;
using System.Text;

namespace API.Mobile.CT3.Model
{
    public class IntegerListViewDataItem : ListViewDataItemBase
    {
        public IntegerListViewDataItem(
            string Label, 
            object Value, 
            IDataElementAddress ValueAddress, 
            IDataElementAddress EnabledAddress = null, 
            int Min = int.MinValue, 
            int Max = int.MaxValue) :
            base(Label, Value, ValueAddress, EnabledAddress)
        {
            this.Min = Min;
            this.Max = Max;
        }
        public virtual int Min { get; set; }
        public virtual int Max { get; set; }

        public override object Value {
            get { return base.Value; }
            set {
                base.Value = value;
                // The unboxing cast needs a boxed UInt32, and a boxed int or other type throws
                // InvalidCastException. BitConverter gives 4 bytes in machine byte order, so 5
                // becomes 05 00 00 00 on little-endian hardware.
                IDataElement element = new DataElement(ValueAddress, BitConverter.GetBytes((UInt32)value));
                App.CommunicationManager.SetDataElement(element);
            }
        }

        public override void ShowPopup() {
        }

        public override bool UpdateValue(IDataElement element) {
            if (ValueAddress != null && DataElementAddress.AreEqual(element.Address, ValueAddress)) {
                // Received values bypass the setter, so incoming updates are not written back to
                // the controller.
                base.Value = BitConverter.ToUInt32(element.Value, 0);
                return true;
            }
            return false;
        }

        public override bool UpdateVisibility(IDataElement element) {
            if (EnabledAddress != null && DataElementAddress.AreEqual(element.Address, EnabledAddress)) {
                // A 1-byte value is read as a bool, where any non-zero byte is true, and a 4-byte
                // value is true when non-zero. Other lengths leave Visible unchanged and return
                // false.
                if (element.Value.Length == 1) {
                    Visible = BitConverter.ToBoolean(element.Value, 0);
                    return true;
                } else if (element.Value.Length == 4) {
                    Visible = BitConverter.ToUInt32(element.Value, 0) != 0;
                    return true;
                }
            }
            return false;
        }
    }
}
