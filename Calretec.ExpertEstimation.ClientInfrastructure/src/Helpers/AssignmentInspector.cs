/*
 * Checks whether a text value can be assigned to a named property of a given type, so field data
 * can be validated before it is written. CanAssignDataToTargetField finds the property through
 * GetPropertyInfo and rejects blank text when the property is marked [Required]. It then picks a
 * branch by the property's type (enum, numeric, Guid, DateTime, bool, TimeSpan, string or class)
 * and tries to parse the text. Where the branch runs them, the property's remaining validation
 * attributes are checked against the parsed value. Property lookups, required flags and attribute
 * lists are cached in static dictionaries shared by all callers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Autofac;
using DevExpress.Data.Extensions;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers
{
    public static class AssignmentInspector
    {
        /// <summary>
        /// Text accepted as true for bool fields. It is compared case-insensitively after trimming,
        /// so " YES " passes.
        /// </summary>
        public static readonly string[] BooleanTrueValues = new[] { "true", "t", "yes", "1", "checked" };

        public static readonly string[] BooleanFalseValues = new[] { "false", "f", "no", "0", "unchecked" };

        /// <summary>
        /// Caches whether each property carries [Required]. TryAdd keeps only the first value
        /// stored for a property.
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, bool> _isRequiredMap = new ConcurrentDictionary<PropertyInfo, bool>();

        /// <summary>
        /// Caches, per property, the validation attributes checked against parsed values.
        /// Attributes whose type IsInNamespace("System") reports true for are left out.
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, IEnumerable<ValidationAttribute>> _validationAttributeMap = new ConcurrentDictionary<PropertyInfo, IEnumerable<ValidationAttribute>>();

        /// <summary>
        /// Serialises the per-type lookup in GetPropertyInfo, while _propertyInfoLock serialises
        /// the per-name lookup.
        /// </summary>
        private static readonly object _propertyMapLock = new object();

        private static readonly object _propertyInfoLock = new object();

        /// <summary>
        /// Two-level cache from target type to property name to PropertyInfo.
        /// </summary>
        private static readonly IDictionary<Type, IDictionary<string, PropertyInfo>> _propertyMap = new ConcurrentDictionary<Type, IDictionary<string, PropertyInfo>>();

        public static bool IsTargetFieldRequired(Type targetType, string fieldName)
        {
            var propertyInfo = GetPropertyInfo(targetType, fieldName);
            // Returns false when the type has no property with that name.
            return propertyInfo is not null && IsTargetFieldRequired(propertyInfo);
        }

        public static bool IsTargetFieldRequired(PropertyInfo propertyInfo)
        {
            var requiredAttribute = propertyInfo
                .GetCustomAttributes(typeof(RequiredAttribute), false)
                .FirstOrDefault();

            // The return reads the map rather than the local result, so it gives whatever was
            // stored first for this property.
            _isRequiredMap.TryAdd(propertyInfo, requiredAttribute is not null);

            return _isRequiredMap[propertyInfo];
        }

        /// <summary>
        /// Uses NumberStyles.Any with the current culture, so group separators, currency symbol,
        /// parentheses and exponent are accepted. Under en-US, "(1,234.5)" gives -1234.5 and "$12"
        /// gives 12.
        /// </summary>
        public static bool CanConvertStringToDecimal(string value, out decimal numericValue)
        {
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out numericValue);
        }

        /// <summary>
        /// A percent sign must sit at the start or end of the trimmed text, and then the result is
        /// divided by 100. With "%" as the culture's symbol, "12.5%" gives 0.125, "5" gives 5 and
        /// "1%2" fails.
        /// </summary>
        public static bool TryParsePercentageAsDecimal(string value, out decimal numericValue)
        {
            numericValue = default;

            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // Detected before trimming, while the position check runs on the trimmed text, so "
            // 15% " is accepted as 0.15.
            bool containsPercentSymbol = value.Contains("%");
            value = value.Trim();

            if (containsPercentSymbol && (!value.StartsWith("%", StringComparison.CurrentCulture)) && (!value.EndsWith("%", StringComparison.CurrentCulture)))
            {
                return false;
            }

            if (!CanConvertStringToDecimal(value.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty), out decimal initialValue))
            {
                return false;
            }

            numericValue = containsPercentSymbol ? initialValue / 100 : initialValue;
            return true;
        }

        /// <summary>
        /// Same culture rules as the decimal parser plus int range. Under en-US, "1.0" gives 1,
        /// while "1.5" and "3000000000" fail.
        /// </summary>
        public static bool CanConvertStringToInt(string value, out int numericValue)
        {
            return int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out numericValue);
        }

        /// <summary>
        /// Stores the filtered attribute list on first use. Returns true when the list is empty or
        /// every attribute accepts the typed value (int, decimal, Guid or DateTime), not the raw
        /// text.
        /// </summary>
        private static bool IsValidAgainstValidationAttributes(PropertyInfo propertyInfo, object value)
        {
            if (!_validationAttributeMap.ContainsKey(propertyInfo))
            {
                var validationAttributes = propertyInfo.GetCustomAttributes<ValidationAttribute>().Where(attrib => !attrib.GetType().IsInNamespace("System"));
                _validationAttributeMap.TryAdd(propertyInfo, validationAttributes);
            }

            return _validationAttributeMap[propertyInfo].None() || _validationAttributeMap[propertyInfo].All(attrib => attrib.IsValid(value));
        }

        /// <summary>
        /// Returns true for a missing property, parsable text, or a type that takes any text.
        /// Returns false for blank text on a [Required] property, unparsable text, a failed
        /// validation attribute, or an unsupported type such as char.
        /// </summary>
        public static bool CanAssignDataToTargetField(Type targetType, string fieldName, string data, object defaultEnumValue = null)
        {
            var propertyInfo = GetPropertyInfo(targetType, fieldName);
            if (propertyInfo == null)
            {
                return true; // nothing to convert
            }

            // Blank means null, empty or whitespace. Only required properties stop here; others go
            // on to the type checks.
            if (string.IsNullOrWhiteSpace(data) && IsTargetFieldRequired(propertyInfo))
            {
                return false;
            }

            var fieldType = propertyInfo.PropertyType;
            // Enums are tested before numbers because Type.GetTypeCode reports an enum's
            // underlying integer code, which IsNumericType would accept.
            if (IsEnumType(fieldType))
            {
                // For Nullable<TEnum> the text must equal a member name of TEnum apart from case.
                // Numeric text such as "1" and defaultEnumValue play no part in this branch.
                var type = Nullable.GetUnderlyingType(fieldType);
                if (type != null)
                {
                    return Enum.GetNames(type).Contains(data, StringComparer.OrdinalIgnoreCase);
                }

                // For a non-nullable enum, empty text is replaced by the name of defaultEnumValue,
                // so a default of X.Red is checked as "Red".
                if (data.IsNullOrEmpty() && defaultEnumValue != null)
                {
                    data = defaultEnumValue.ToString();
                }

                return Enum.GetNames(fieldType).Contains(data, StringComparer.OrdinalIgnoreCase);
            }

            if (IsNumericType(fieldType))
            {
                // Nullable numbers accept empty text as unset. Whitespace-only text such as " "
                // still goes to parsing and fails.
                if (Nullable.GetUnderlyingType(fieldType) != null && string.IsNullOrEmpty(data))
                {
                    return true;
                }

                // Only exactly int uses the int parser. int? and every other numeric type are
                // parsed as decimal, so their validation attributes receive a decimal.
                if (fieldType == typeof(int))
                {
                    return CanConvertStringToInt(data, out var numericValueInt) && IsValidAgainstValidationAttributes(propertyInfo, numericValueInt);
                }

                return CanConvertStringToDecimal(data, out var numericValue) && IsValidAgainstValidationAttributes(propertyInfo, numericValue);
            }

            if (IsGuidType(fieldType))
            {
                if (Nullable.GetUnderlyingType(fieldType) != null && string.IsNullOrEmpty(data))
                {
                    return true;
                }

                // Guid.TryParse accepts the standard layouts, such as with or without hyphens and
                // braces.
                return Guid.TryParse(data, out var value) && IsValidAgainstValidationAttributes(propertyInfo, value);
            }

            if (IsDateTimeType(fieldType))
            {
                if (Nullable.GetUnderlyingType(fieldType) != null && string.IsNullOrEmpty(data))
                {
                    return true;
                }

                // Parsed with the current culture's date and time conventions.
                return DateTime.TryParse(data, out var value) && IsValidAgainstValidationAttributes(propertyInfo, value);
            }

            if (IsBooleanType(fieldType))
            {
                // Null, empty or whitespace-only text counts as unset and is accepted for both
                // bool and bool?. A required property was already rejected above.
                data = data?.Trim();
                if (string.IsNullOrEmpty(data))
                {
                    return true;
                }
                // Case-insensitive, so "Yes", "T" and "Unchecked" pass while "y" or "on" fail.
                if (BooleanTrueValues.FindIndex(v => v.Equals(data, StringComparison.OrdinalIgnoreCase)) != -1 ||
                    BooleanFalseValues.FindIndex(v => v.Equals(data, StringComparison.OrdinalIgnoreCase)) != -1)
                {
                    return true;
                }
                return false;
            }

            if (IsTimeSpanType(fieldType))
            {
                return CanAssignToTimeSpan(data, fieldType);
            }

            if (IsStringType(fieldType))
            {
                return true;
            }

            // String was handled above. Any other class type is accepted without parsing.
            if (IsComplexType(fieldType))
            {
                return true;
            }

            // Remaining types, such as char or non-enum structs, are rejected.
            return false;
        }

        public static bool IsBooleanType(Type fieldType)
        {
            if (fieldType == null)
            {
                return false;
            }
            return fieldType == typeof(bool) || fieldType == typeof(bool?);
        }

        /// <summary>
        /// Nullable TimeSpan accepts empty text. Otherwise the text must be a TimeSpan literal such
        /// as "1.02:30:00" or match the duration pattern below.
        /// </summary>
        private static bool CanAssignToTimeSpan(string data, Type fieldType)
        {
            if (Nullable.GetUnderlyingType(fieldType) != null && string.IsNullOrEmpty(data))
            {
                return true;
            }
            if (TimeSpan.TryParse(data, out _))
            {
                return true;
            }

            // A whole number, optionally one more character and a digit run, optional spaces, then
            // an optional unit word. "3", "2.5 weeks" and "10d" match; "2 hours" does not, and
            // units are case-sensitive, so "3 Days" fails.
            string regex = @"^(\d+)(.?(\d+))?\s*(days|day|d|weeks|week|wks|wk|w|months|month|mths|mth|m)?$";
            if (data != null && Regex.IsMatch(data, regex))
            {
                return true;
            }
            return false;
        }

        public static bool IsGuidType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            return type == typeof(Guid) || type == typeof(Guid?);
        }

        public static bool IsDateTimeType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            return type == typeof(DateTime) || type == typeof(DateTime?);
        }

        public static bool IsTimeSpanType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            return type == typeof(TimeSpan) || type == typeof(TimeSpan?);
        }

        public static bool IsStringType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            return type == typeof(string);
        }

        /// <summary>
        /// Also true for Nullable&lt;TEnum&gt;.
        /// </summary>
        public static bool IsEnumType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (type.IsEnum)
            {
                return true;
            }
            var underlyingType = Nullable.GetUnderlyingType(type);
            return underlyingType != null && underlyingType.IsEnum;
        }

        /// <summary>
        /// Enums also return true, because GetTypeCode reports their underlying integer type. Char
        /// and bool return false.
        /// </summary>
        public static bool IsNumericType(Type type)
        {
            if (type == null)
            {
                return false;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                // Nullable<T> reports TypeCode.Object, so the check recurses on T; for example,
                // int? goes to Int32 and returns true.
                case TypeCode.Object:
                    // is a Nullable
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        return IsNumericType(Nullable.GetUnderlyingType(type));
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Needs a non-null type. String is a class too, which is why callers test IsStringType
        /// first.
        /// </summary>
        public static bool IsComplexType(Type type)
        {
            return !type.IsPrimitive && type.IsClass;
        }

        public static PropertyInfo GetPropertyInfo(Type targetType, string fieldName)
        {
            // we cache properties as accessing PropertyInfo is slow
            IDictionary<string, PropertyInfo> typeMap;
            lock (_propertyMapLock)
            {
                typeMap = _propertyMap.GetOrAdd(targetType, t => new ConcurrentDictionary<string, PropertyInfo>());
            }
            lock (_propertyInfoLock)
            {
                // The method group binds to Type.GetProperty(string), which matches public
                // instance or static properties by exact, case-sensitive name.
                return typeMap.GetOrAdd(fieldName, targetType.GetProperty);
            }
        }
    }
}
