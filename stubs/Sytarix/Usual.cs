// Stands in for the Sytarix xBase runtime's variant type __Usual (namespace Sytarix): a value that
// holds NIL or one of the xBase types, with the conversions and operators its callers use.
using System;
using System.Globalization;

namespace Sytarix
{
    public struct __Usual : IConvertible
    {
        private readonly object _value;
        private readonly bool _set;

        public static readonly __Usual _NIL = default(__Usual);

        public __Usual(object o)
        {
            if (o is __Usual u) { this = u; return; }
            _value = o;
            _set = true;
        }
        public __Usual(bool b) : this((object)b) { }
        public __Usual(int i) : this((object)i) { }
        public __Usual(uint i) : this((object)i) { }
        public __Usual(double d) : this((object)d) { }
        public __Usual(string s) : this((object)s) { }
        public __Usual(IntPtr p) : this((object)p) { }
        public __Usual(__VOFloat f) : this((object)f) { }
        public __Usual(__VODate d) : this((object)d) { }
        public __Usual(__Usual u) { this = u; }

        internal object Value => _value;

        public bool IsNil => !_set;
        public bool IsArray => _value is __Array;
        public bool IsDate => _value is __VODate || _value is DateTime;
        public bool IsFloat => _value is __VOFloat || _value is double || _value is float || _value is decimal;
        public bool IsLong => _value is int || _value is uint || _value is long || _value is short || _value is ushort || _value is byte || _value is sbyte || _value is ulong;
        public bool IsNumeric => IsFloat || IsLong;
        public bool IsLogic => _value is bool;
        public bool IsString => _value is string;
        public bool IsSymbol => _value is __Symbol;
        public bool IsCodeblock => _value is Codeblock;
        public bool IsPtr => _value is IntPtr;
        public bool IsObject => _set && !(IsArray || IsDate || IsNumeric || IsLogic || IsString || IsSymbol || IsCodeblock || IsPtr);

        public static object ToObject(__Usual u) => u._value;
        public static __Usual Psz2Usual(__Psz p) => new __Usual(p.ToString());

        private double AsDouble()
        {
            switch (_value)
            {
                case null: return 0;
                case __VOFloat f: return f.Value;
                case bool b: return b ? 1 : 0;
                case string s: return double.Parse(s.Trim().Length == 0 ? "0" : s, CultureInfo.InvariantCulture);
                case IntPtr p: return p.ToInt64();
                case __VODate d: return d.JulianDay;
                default: return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
            }
        }

        private long AsLong()
        {
            if (IsFloat) return (long)Math.Round(AsDouble(), MidpointRounding.AwayFromZero);
            return (long)AsDouble();
        }

        // Conversions into __Usual
        public static implicit operator __Usual(bool v) => new __Usual((object)v);
        public static implicit operator __Usual(int v) => new __Usual((object)v);
        public static implicit operator __Usual(uint v) => new __Usual((object)v);
        public static implicit operator __Usual(short v) => new __Usual((object)(int)v);
        public static implicit operator __Usual(ushort v) => new __Usual((object)(int)v);
        public static implicit operator __Usual(byte v) => new __Usual((object)(int)v);
        public static implicit operator __Usual(long v) => new __Usual((object)v);
        public static implicit operator __Usual(double v) => new __Usual((object)v);
        public static implicit operator __Usual(float v) => new __Usual((object)(double)v);
        public static implicit operator __Usual(decimal v) => new __Usual((object)(double)v);
        public static implicit operator __Usual(string v) => new __Usual((object)v);
        public static implicit operator __Usual(DateTime v) => new __Usual((object)new __VODate(v));
        public static implicit operator __Usual(IntPtr v) => new __Usual((object)v);
        public static implicit operator __Usual(__VOFloat v) => new __Usual((object)v);
        public static implicit operator __Usual(__VODate v) => new __Usual((object)v);
        public static implicit operator __Usual(__Symbol v) => new __Usual((object)v);
        public static implicit operator __Usual(__Array v) => new __Usual((object)v);
        public static implicit operator __Usual(Codeblock v) => new __Usual((object)v);
        public static implicit operator __Usual(Error v) => new __Usual((object)v);

        // Conversions out of __Usual
        public static explicit operator bool(__Usual u) => u._value is bool b ? b : u._set && u._value != null && !(u._value is string) && u.AsDouble() != 0;
        public static explicit operator int(__Usual u) => (int)u.AsLong();
        public static explicit operator uint(__Usual u) => unchecked((uint)u.AsLong());
        public static explicit operator short(__Usual u) => (short)u.AsLong();
        public static explicit operator ushort(__Usual u) => (ushort)u.AsLong();
        public static explicit operator byte(__Usual u) => (byte)u.AsLong();
        public static explicit operator long(__Usual u) => u.AsLong();
        public static explicit operator double(__Usual u) => u.AsDouble();
        public static explicit operator decimal(__Usual u) => (decimal)u.AsDouble();
        public static explicit operator string(__Usual u) => u._value == null ? (u._set ? null : "") : (u._value is string s ? s : u._value is __Symbol y ? y.ToString() : u.ToString());
        public static explicit operator __VOFloat(__Usual u) => u._value is __VOFloat f ? f : new __VOFloat(u.AsDouble(), 0, 0);
        public static explicit operator __VODate(__Usual u) => u._value is __VODate d ? d : u._value is DateTime t ? new __VODate(t) : new __VODate(0);
        public static explicit operator DateTime(__Usual u) => ((__VODate)u).ToDateTime();
        public static explicit operator __Symbol(__Usual u) => u._value is __Symbol y ? y : new __Symbol((string)u);
        public static explicit operator __Array(__Usual u) => (__Array)u._value;
        public static explicit operator Codeblock(__Usual u) => (Codeblock)u._value;
        public static explicit operator IntPtr(__Usual u) => u._value is IntPtr p ? p : new IntPtr(u.AsLong());

        public static bool operator true(__Usual u) => (bool)u;
        public static bool operator false(__Usual u) => !(bool)u;
        public static bool operator !(__Usual u) => !(bool)u;

        private static int Compare(__Usual a, __Usual b)
        {
            if (a.IsString && b.IsString) return string.CompareOrdinal((string)a._value, (string)b._value);
            if (a.IsDate && b.IsDate) return ((__VODate)a).JulianDay.CompareTo(((__VODate)b).JulianDay);
            return a.AsDouble().CompareTo(b.AsDouble());
        }

        /// <summary>Exact equality: strings must match in full; NIL equals only NIL.</summary>
        public static bool operator ==(__Usual a, __Usual b)
        {
            if (a.IsNil || b.IsNil) return a.IsNil && b.IsNil;
            if (a._value == null || b._value == null) return a._value == null && b._value == null;
            if (a.IsNumeric && b.IsNumeric) return a.AsDouble() == b.AsDouble();
            if (a.IsString && b.IsString) return (string)a._value == (string)b._value;
            if (a.IsDate && b.IsDate) return Compare(a, b) == 0;
            return Equals(a._value, b._value);
        }
        public static bool operator !=(__Usual a, __Usual b) => !(a == b);
        public static bool operator <(__Usual a, __Usual b) => Compare(a, b) < 0;
        public static bool operator >(__Usual a, __Usual b) => Compare(a, b) > 0;
        public static bool operator <=(__Usual a, __Usual b) => Compare(a, b) <= 0;
        public static bool operator >=(__Usual a, __Usual b) => Compare(a, b) >= 0;

        /// <summary>xBase "=": a string matches when it starts with the right-hand string.</summary>
        public static bool __InexactEquals(__Usual a, __Usual b)
        {
            if (a.IsString && b.IsString) return ((string)a._value).StartsWith((string)b._value, StringComparison.Ordinal);
            return a == b;
        }
        public static bool __InexactNotEquals(__Usual a, __Usual b) => !__InexactEquals(a, b);

        public static __Usual operator +(__Usual a, __Usual b)
        {
            if (a.IsString || b.IsString) return (string)a + (string)b;
            if (a.IsDate) return new __VODate(((__VODate)a).JulianDay + (int)b.AsLong());
            if (a.IsLong && b.IsLong) return a.AsLong() + b.AsLong();
            return a.AsDouble() + b.AsDouble();
        }
        public static __Usual operator ++(__Usual a) => a + 1;
        public static __Usual operator --(__Usual a) => a - 1;

        public static __Usual operator -(__Usual a, __Usual b)
        {
            if (a.IsDate && b.IsDate) return ((__VODate)a).JulianDay - ((__VODate)b).JulianDay;
            if (a.IsDate) return new __VODate(((__VODate)a).JulianDay - (int)b.AsLong());
            if (a.IsLong && b.IsLong) return a.AsLong() - b.AsLong();
            return a.AsDouble() - b.AsDouble();
        }

        public override bool Equals(object obj) => obj is __Usual u ? this == u : Equals(_value, obj);
        public override int GetHashCode() => _value?.GetHashCode() ?? 0;
        public override string ToString() => _set ? (_value?.ToString() ?? "") : "NIL";

        // IConvertible: lets Convert/ToType turn a field value into a CLR type.
        public TypeCode GetTypeCode() => TypeCode.Object;
        public bool ToBoolean(IFormatProvider provider) => (bool)this;
        public char ToChar(IFormatProvider provider) { var s = (string)this; return string.IsNullOrEmpty(s) ? '\0' : s[0]; }
        public sbyte ToSByte(IFormatProvider provider) => (sbyte)AsLong();
        public byte ToByte(IFormatProvider provider) => (byte)AsLong();
        public short ToInt16(IFormatProvider provider) => (short)AsLong();
        public ushort ToUInt16(IFormatProvider provider) => (ushort)AsLong();
        public int ToInt32(IFormatProvider provider) => (int)AsLong();
        public uint ToUInt32(IFormatProvider provider) => (uint)AsLong();
        public long ToInt64(IFormatProvider provider) => AsLong();
        public ulong ToUInt64(IFormatProvider provider) => (ulong)AsLong();
        public float ToSingle(IFormatProvider provider) => (float)AsDouble();
        public double ToDouble(IFormatProvider provider) => AsDouble();
        public decimal ToDecimal(IFormatProvider provider) => (decimal)AsDouble();
        public DateTime ToDateTime(IFormatProvider provider) => (DateTime)this;
        public string ToString(IFormatProvider provider) => (string)this;

        /// <summary>
        /// Converts to the CLR type asked for (nullable types take null for NIL or an empty date);
        /// strings come back as stored, with the field's padding.
        /// </summary>
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            var underlying = Nullable.GetUnderlyingType(conversionType);
            if (underlying != null)
            {
                if (IsNil || _value == null || (IsDate && ((__VODate)this).IsEmpty)) return null;
                conversionType = underlying;
            }
            if (conversionType == typeof(__Usual)) return this;
            if (conversionType == typeof(object)) return _value;
            if (conversionType == typeof(string)) return IsNil || _value == null ? null : (string)this;
            if (conversionType.IsInstanceOfType(_value)) return _value;
            if (conversionType.IsEnum) return Enum.ToObject(conversionType, AsLong());
            switch (Type.GetTypeCode(conversionType))
            {
                case TypeCode.Boolean: return ToBoolean(provider);
                case TypeCode.Char: return ToChar(provider);
                case TypeCode.SByte: return ToSByte(provider);
                case TypeCode.Byte: return ToByte(provider);
                case TypeCode.Int16: return ToInt16(provider);
                case TypeCode.UInt16: return ToUInt16(provider);
                case TypeCode.Int32: return ToInt32(provider);
                case TypeCode.UInt32: return ToUInt32(provider);
                case TypeCode.Int64: return ToInt64(provider);
                case TypeCode.UInt64: return ToUInt64(provider);
                case TypeCode.Single: return ToSingle(provider);
                case TypeCode.Double: return ToDouble(provider);
                case TypeCode.Decimal: return ToDecimal(provider);
                case TypeCode.DateTime: return ToDateTime(provider);
            }
            return Convert.ChangeType(_value, conversionType, provider);
        }
    }
}
