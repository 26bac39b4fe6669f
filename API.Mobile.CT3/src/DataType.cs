/*
 * Wraps a value of type T together with a data element, a unit and a relative flag, and can push
 * that data element through the app's communication manager. Subclasses supply equality, ordering,
 * string parsing and every IConvertible conversion; this base class only stores state and forwards
 * calls. SendData sends the stored data element as is, and nothing in this class copies _value
 * into it.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;
    using Xamarin.Forms;

    public abstract class DataType<T> : IEquatable<DataType<T>>, IConvertible, IComparable, IFormattable
    {
        protected T _value;

        /// <summary>
        /// Stays null after the parameterless constructor, so GetAddress and SendData then operate
        /// on null, and GetAddress throws NullReferenceException.
        /// </summary>
        protected IDataElement _dataElement;

        protected UnitType _unit;

        protected bool _relative;

        public DataType()
        {

        }

        public DataType(T value, IDataElementAddress address, UnitType unit = UnitType.Unitless, bool relative = false)
        {
            _value = value;
            // Builds a new element from the address, with null passed as its second argument.
            _dataElement = new DataElement(address, null);
            _relative = relative;
            _unit = unit;
        }

        public DataType(T value, IDataElement dataElement, UnitType unit = UnitType.Unitless, bool relative = false)
        {
            _value = value;
            _dataElement = dataElement;
            _unit = unit;
            _relative = relative;
        }

        public DataType(DataType<T> dataType)
        {
            _value = dataType.GetValue();
            // The copy keeps the same IDataElement reference as the source, so both instances send
            // through one element.
            _dataElement = dataType.GetDataElement();
            _unit = dataType._unit;
            _relative = dataType._relative;
        }

        /// <summary>
        /// Subclasses parse the text; this is separate from the SetValue(T) overload, which assigns
        /// directly.
        /// </summary>
        public abstract void SetValue(string value);

        // operations

        public abstract bool Equals(T other);

        public abstract bool Equals(DataType<T> other);

        public abstract bool ToBoolean(IFormatProvider provider);

        public abstract byte ToByte(IFormatProvider provider);

        public abstract char ToChar(IFormatProvider provider);

        public abstract DateTime ToDateTime(IFormatProvider provider);

        public abstract decimal ToDecimal(IFormatProvider provider);

        public abstract double ToDouble(IFormatProvider provider);

        public abstract short ToInt16(IFormatProvider provider);

        public abstract int ToInt32(IFormatProvider provider);

        public abstract long ToInt64(IFormatProvider provider);

        public abstract sbyte ToSByte(IFormatProvider provider);

        public abstract float ToSingle(IFormatProvider provider);

        public abstract string ToString(string format, IFormatProvider formatProvider);

        public abstract string ToString(IFormatProvider provider);

        public abstract object ToType(Type conversionType, IFormatProvider provider);

        public abstract ushort ToUInt16(IFormatProvider provider);

        public abstract uint ToUInt32(IFormatProvider provider);

        public abstract ulong ToUInt64(IFormatProvider provider);

        public abstract TypeCode TypeCode { get; }

        public abstract int CompareTo(object obj);

        // properties

        public IDataElementAddress GetAddress()
        {
            return _dataElement.Address;
        }

        public T GetValue()
        {
            return _value;
        }

        public void SetValue(T value)
        {
            _value = value;
        }

        public IDataElement GetDataElement()
        {
            return _dataElement;
        }

        /// <summary>
        /// With sendToAll true the element goes to SetDataElementForAll, otherwise to
        /// SetDataElement; either call is awaited before the task completes.
        /// </summary>
        public virtual async Task SendData(bool sendToAll = false)
        {
            if (sendToAll)
            {
                await App.CommunicationManager.SetDataElementForAll(_dataElement);
            }
            else
            {
                await App.CommunicationManager.SetDataElement(_dataElement);
            }
        }

        public object GetFormat(Type formatType)
        {
            // Returns the wrapped value itself, whatever formatType is requested.
            return _value;
        }

        public TypeCode GetTypeCode()
        {
            // Delegates to the abstract TypeCode property, which each subclass defines.
            return TypeCode;
        }
    }
}
