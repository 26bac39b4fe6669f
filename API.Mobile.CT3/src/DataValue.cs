/*
 * Gives the primitive-backed data values their parsing, equality, ordering, conversion and text:
 * typed text is parsed into T with the phone's culture, comparisons look only at the stored
 * primitives, and text comes out culture-formatted, so subclasses only encode the value for
 * sending.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Globalization;
    using LanriLin.Communication.Facp;

    /// <summary>
    /// The members DataUInt, DataInt, DataDouble and DataBool share: each of their values is a
    /// convertible .NET primitive, so the conversions and comparisons go through it. Each concrete
    /// class writes its value into the data element, in the controller's units, before SendData.
    /// </summary>
    public abstract class DataValue<T> : DataType<T> where T : struct, IConvertible, IComparable<T>, IEquatable<T>
    {
        protected DataValue()
        {
        }

        protected DataValue(T value, IDataElementAddress address, UnitType unit, bool relative) : base(value, address, unit, relative)
        {
        }

        protected DataValue(T value, IDataElement dataElement, UnitType unit, bool relative) : base(value, dataElement, unit, relative)
        {
        }

        /// <summary>
        /// Lets a data value stand where T is expected, e.g. uint seconds = clockTime; the value
        /// comes from GetValue.
        /// </summary>
        public static implicit operator T(DataValue<T> data) => data.GetValue();

        /// <summary>
        /// True when the current house is a CT2, which sends some values in other units (minutes,
        /// whole percent).
        /// </summary>
        protected static bool IsCT2House => App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2;

        /// <summary>
        /// The text is parsed with the current culture, so under a German culture "12,5" gives a
        /// double of 12.5; text that does not parse throws rather than leaving the value unchanged.
        /// </summary>
        public override void SetValue(string value) => SetValue((T)Convert.ChangeType(value, typeof(T), CultureInfo.CurrentCulture));

        public override bool Equals(T other) => _value.Equals(other);

        /// <summary>
        /// A null other is unequal; otherwise only the stored primitives are compared, not units or
        /// addresses.
        /// </summary>
        public override bool Equals(DataType<T> other) => other != null && _value.Equals(other.GetValue());

        /// <summary>
        /// Another data value compares by its primitive; any other object is first converted to T,
        /// e.g. the int 5 against a DataDouble holding 4.5 gives a negative result.
        /// </summary>
        public override int CompareTo(object obj) => obj is DataType<T> other ? _value.CompareTo(other.GetValue()) : _value.CompareTo((T)Convert.ChangeType(obj, typeof(T)));

        public override TypeCode TypeCode => _value.GetTypeCode();

        /// <summary>
        /// These members forward to the primitive, so its range checks apply: a DataUInt holding
        /// 300 throws OverflowException from ToByte.
        /// </summary>
        public override bool ToBoolean(IFormatProvider provider) => _value.ToBoolean(provider);

        public override byte ToByte(IFormatProvider provider) => _value.ToByte(provider);

        public override char ToChar(IFormatProvider provider) => _value.ToChar(provider);

        public override DateTime ToDateTime(IFormatProvider provider) => _value.ToDateTime(provider);

        public override decimal ToDecimal(IFormatProvider provider) => _value.ToDecimal(provider);

        public override double ToDouble(IFormatProvider provider) => _value.ToDouble(provider);

        public override short ToInt16(IFormatProvider provider) => _value.ToInt16(provider);

        public override int ToInt32(IFormatProvider provider) => _value.ToInt32(provider);

        public override long ToInt64(IFormatProvider provider) => _value.ToInt64(provider);

        public override sbyte ToSByte(IFormatProvider provider) => _value.ToSByte(provider);

        public override float ToSingle(IFormatProvider provider) => _value.ToSingle(provider);

        public override ushort ToUInt16(IFormatProvider provider) => _value.ToUInt16(provider);

        public override uint ToUInt32(IFormatProvider provider) => _value.ToUInt32(provider);

        public override ulong ToUInt64(IFormatProvider provider) => _value.ToUInt64(provider);

        public override object ToType(Type conversionType, IFormatProvider provider) => _value.ToType(conversionType, provider);

        /// <summary>
        /// Numeric types honour the format; bool is not IFormattable, so a DataBool ignores it and
        /// gives True or False.
        /// </summary>
        public override string ToString(string format, IFormatProvider formatProvider) => _value is IFormattable f ? f.ToString(format, formatProvider) : _value.ToString(formatProvider);

        public override string ToString(IFormatProvider provider) => _value.ToString(provider);

        public string ToString(string format) => ToString(format, CultureInfo.CurrentCulture);

        /// <summary>
        /// Without arguments the text uses the current culture, so a DataDouble of 2.5 shows as 2,5
        /// on a German phone.
        /// </summary>
        public override string ToString() => ToString(CultureInfo.CurrentCulture);
    }
}
