// Stand-in for Nancy 1.x: Nancy.DynamicDictionary and Nancy.DynamicDictionaryValue, the dynamic
// bags that hold route captures, query string and form fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;

namespace Nancy
{
    /// <summary>
    /// Keys are matched without regard to case. Reading a missing key gives a value whose
    /// HasValue is false (never null), so <c>bag.name.Value</c> is null rather than an error.
    /// </summary>
    public class DynamicDictionary : DynamicObject, IEnumerable<string>
    {
        private readonly Dictionary<string, dynamic> _values = new Dictionary<string, dynamic>(StringComparer.OrdinalIgnoreCase);

        public static DynamicDictionary Empty => new DynamicDictionary();

        /// <summary>
        /// In this stub the key is used exactly as given, so "first-name" and "firstname" are
        /// separate entries, unlike Nancy, which removes dashes from every key before storing or
        /// reading it.
        /// </summary>
        public dynamic this[string name]
        {
            get
            {
                return _values.TryGetValue(name, out var value) ? value : new DynamicDictionaryValue(null);
            }
            set
            {
                _values[name] = value is DynamicDictionaryValue ? value : new DynamicDictionaryValue(value);
            }
        }

        public int Count => _values.Count;

        public IEnumerable<string> Keys => _values.Keys;

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            this[key] = value;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            result = this[Convert.ToString(indexes[0], CultureInfo.InvariantCulture)];
            return true;
        }

        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            this[Convert.ToString(indexes[0], CultureInfo.InvariantCulture)] = value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _values.Keys;
        }

        /// <summary>The keys with their plain (unwrapped) values.</summary>
        public IDictionary<string, object> ToDictionary()
        {
            return _values.ToDictionary(kv => kv.Key, kv => (object)((DynamicDictionaryValue)kv.Value).Value, StringComparer.OrdinalIgnoreCase);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _values.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One value of a DynamicDictionary. Converts to the type it is cast or passed as (string,
    /// Guid, numbers, bool, DateTime, enums and their nullable forms); a missing value converts
    /// to the type's default, and text that does not parse throws a FormatException.
    /// </summary>
    public class DynamicDictionaryValue : DynamicObject, IConvertible
    {
        public DynamicDictionaryValue(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public bool HasValue => Value != null;

        public T TryParse<T>(T defaultValue = default(T))
        {
            try
            {
                return HasValue ? (T)ConvertTo(typeof(T)) : defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public T Default<T>(T defaultValue = default(T))
        {
            return HasValue ? (T)ConvertTo(typeof(T)) : defaultValue;
        }

        public object ConvertTo(Type type)
        {
            return ConvertValue(Value, type);
        }

        internal static object ConvertValue(object value, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null || (value is string s0 && s0.Length == 0 && underlying != null))
            {
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            }

            var target = underlying ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }

            var text = value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(string))
            {
                return text;
            }
            if (target == typeof(object))
            {
                return value;
            }
            if (target == typeof(Guid))
            {
                return Guid.Parse(text);
            }
            if (target.IsEnum)
            {
                return Enum.Parse(target, text, true);
            }
            if (target == typeof(bool))
            {
                if (text == "1" || string.Equals(text, "on", StringComparison.OrdinalIgnoreCase)) return true;
                if (text == "0" || string.Equals(text, "off", StringComparison.OrdinalIgnoreCase)) return false;
                return bool.Parse(text);
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (target == typeof(TimeSpan))
            {
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            }
            if (target.IsPrimitive || target == typeof(decimal))
            {
                return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }

            var converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(typeof(string)))
            {
                return converter.ConvertFromInvariantString(text);
            }
            throw new InvalidCastException($"Cannot convert '{text}' to {target.Name}.");
        }

        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            result = ConvertTo(binder.Type);
            return true;
        }

        public override bool TryBinaryOperation(BinaryOperationBinder binder, object arg, out object result)
        {
            // Supports comparisons such as parameters.id == null.
            var other = arg is DynamicDictionaryValue d ? d.Value : arg;
            switch (binder.Operation)
            {
                case System.Linq.Expressions.ExpressionType.Equal:
                    result = Equals(Value == null ? null : (other == null ? Value : ConvertValue(Value, other.GetType())), other);
                    return true;
                case System.Linq.Expressions.ExpressionType.NotEqual:
                    result = !Equals(Value == null ? null : (other == null ? Value : ConvertValue(Value, other.GetType())), other);
                    return true;
            }
            return base.TryBinaryOperation(binder, arg, out result);
        }

        public override string ToString()
        {
            return Value == null ? null : Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        public static implicit operator string(DynamicDictionaryValue v) => v?.ToString();
        public static implicit operator Guid(DynamicDictionaryValue v) => (Guid)v.ConvertTo(typeof(Guid));
        public static implicit operator Guid?(DynamicDictionaryValue v) => (Guid?)v?.ConvertTo(typeof(Guid?));
        public static implicit operator int(DynamicDictionaryValue v) => (int)v.ConvertTo(typeof(int));
        public static implicit operator int?(DynamicDictionaryValue v) => (int?)v?.ConvertTo(typeof(int?));
        public static implicit operator long(DynamicDictionaryValue v) => (long)v.ConvertTo(typeof(long));
        public static implicit operator bool(DynamicDictionaryValue v) => (bool)v.ConvertTo(typeof(bool));
        public static implicit operator double(DynamicDictionaryValue v) => (double)v.ConvertTo(typeof(double));
        public static implicit operator decimal(DynamicDictionaryValue v) => (decimal)v.ConvertTo(typeof(decimal));
        public static implicit operator DateTime(DynamicDictionaryValue v) => (DateTime)v.ConvertTo(typeof(DateTime));

        /// <summary>
        /// This stub always reports TypeCode.Object and ignores the format provider, using the
        /// invariant culture. Nancy instead reports the type code of the held value (Empty when
        /// there is none) and passes the provider on to Convert.
        /// </summary>
        TypeCode IConvertible.GetTypeCode() => TypeCode.Object;
        bool IConvertible.ToBoolean(IFormatProvider provider) => (bool)ConvertTo(typeof(bool));
        byte IConvertible.ToByte(IFormatProvider provider) => (byte)ConvertTo(typeof(byte));
        char IConvertible.ToChar(IFormatProvider provider) => (char)ConvertTo(typeof(char));
        DateTime IConvertible.ToDateTime(IFormatProvider provider) => (DateTime)ConvertTo(typeof(DateTime));
        decimal IConvertible.ToDecimal(IFormatProvider provider) => (decimal)ConvertTo(typeof(decimal));
        double IConvertible.ToDouble(IFormatProvider provider) => (double)ConvertTo(typeof(double));
        short IConvertible.ToInt16(IFormatProvider provider) => (short)ConvertTo(typeof(short));
        int IConvertible.ToInt32(IFormatProvider provider) => (int)ConvertTo(typeof(int));
        long IConvertible.ToInt64(IFormatProvider provider) => (long)ConvertTo(typeof(long));
        sbyte IConvertible.ToSByte(IFormatProvider provider) => (sbyte)ConvertTo(typeof(sbyte));
        float IConvertible.ToSingle(IFormatProvider provider) => (float)ConvertTo(typeof(float));
        string IConvertible.ToString(IFormatProvider provider) => ToString();
        object IConvertible.ToType(Type conversionType, IFormatProvider provider) => ConvertTo(conversionType);
        ushort IConvertible.ToUInt16(IFormatProvider provider) => (ushort)ConvertTo(typeof(ushort));
        uint IConvertible.ToUInt32(IFormatProvider provider) => (uint)ConvertTo(typeof(uint));
        ulong IConvertible.ToUInt64(IFormatProvider provider) => (ulong)ConvertTo(typeof(ulong));
    }
}
