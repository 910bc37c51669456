using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;

namespace Calretec.ExpertEstimation.Enums
{
    /// <summary>
    /// Most helpers here pass values through Convert.ToInt32, so enums whose values fall outside
    /// the Int32 range throw from that conversion.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Ascertains whether the specified <paramref name="edition"/> is eitherthe Read-Only or
        /// Management edition.
        /// </summary>
        /// <param name="edition">The edition.</param>
        /// <returns>
        /// <c>true</c> if the specified <paramref name="edition"/> is ReadOnly or Management;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReadOnlyEdition(
            this Editions edition
        )
        {
            // IsAnyOf checks that all of the edition's bits lie within ReadOnly|Management. A
            // single edition therefore matches only when it is one of those two.
            return edition.IsAnyOf(
                Editions.ReadOnly | Editions.Management
            );
        }

        /// <summary>
        /// This lists every declared member whose bits are all set in values, separated by spaces.
        /// A zero-valued member is always listed, since x &amp; 0 == 0.
        /// </summary>
        public static string ToSerializableString<TEnum>(
            this TEnum values
        ) where TEnum : struct
        {
            var list =
                new List<string>();

            foreach ( TEnum key in Enum.GetValues( typeof( TEnum )))
            {
                if ( values.HasFlag( key ))
                    list.Add( key.ToString());
            }

            return string.Join(
                " ",
                list
            );
        }

        /// <summary>
        /// Gets a list of enum member descriptions for the particular enum instance.
        /// </summary>
        /// <typeparam name="TEnum">The enum type.</typeparam>
        /// <param name="enumeration">The enum member.</param>
        /// <returns>A list of descriptions.</returns>
        public static IEnumerable<string> GetDescriptions<TEnum>(
            this TEnum enumeration
        )
            where TEnum : struct
        {
            return enumeration
                .GetValues()
                .Cast<Enum>()
                .Select(
                    v =>
                        v.ToDescription()
                );
        }

        /// <summary>
        /// Gets a list of enum member values for the particular enum instance.
        /// </summary>
        /// <typeparam name="TEnum">The type of enum.</typeparam>
        /// <param name="enumeration">The enum with flags.</param>
        /// <returns>A list of values.</returns>
        public static IEnumerable<TEnum> GetValues<TEnum>(
            this TEnum enumeration
        )
            where TEnum : struct
        {
            // An input of zero yields an empty sequence. Otherwise it returns the nonzero members
            // whose bits are all set, so composite members such as A|B are included too.
            return Convert.ToInt32(
                    enumeration
                ) == 0 ?
                    Enumerable.Empty<TEnum>() :
                    Enum.GetValues(
                            enumeration.GetType()
                        )
                        .Cast<TEnum>()
                        .Where(
                            value =>
                                Convert.ToInt32(
                                    value
                                ) != 0 &&
                                enumeration
                                    .HasFlag(
                                        value
                                    )
                        );
        }

        /// <summary>
        /// This returns the parsed members whose names start with the prefix, using a
        /// case-sensitive, culture-sensitive StartsWith. A non-enum type yields an empty list.
        /// </summary>
        public static IEnumerable<object> GetValueStartingWith<TEnum>(
            this TEnum enumeration,
            string startsWith
        )
            where TEnum : Type
        {
            return enumeration.IsEnum ?
                Enum.GetNames(
                        enumeration
                    )
                    .Where(
                        name =>
                            name.StartsWith(
                                startsWith
                            )
                    )
                    .Select(
                        name =>
                            Enum.Parse(
                                enumeration,
                                name
                            )
                    )
                    .ToArray() :
                ( IEnumerable<object> ) new List<TEnum>();
        }

        public static bool HasFlag<TEnum>(
            this object enumeration,
            TEnum value
        )
            where TEnum : struct
        {
            // The boxed value must be exactly TEnum; any other type raises ArgumentException.
            if ( !( enumeration is TEnum ))
            {
                throw new ArgumentException(
                    "Enumeration must be of same type as supplied value" );
            }

            return ( ( TEnum ) enumeration ).HasFlag( value );
        }

        public static bool HasFlag<TEnum>(
            this TEnum enumeration,
            TEnum value
        ) where TEnum : struct
        {
            // This is true when every bit of value is set in enumeration, e.g. 6 has flag 4. A
            // value of 0 is always true.
            var enumInt = Convert.ToInt32( enumeration );
            var valueInt = Convert.ToInt32( value );

            return ( enumInt & valueInt ) == valueInt;
        }

        /// <summary>
        /// Ascertains whether the specified value has any of the flags
        /// in the <paramref name="flags"/> instance.
        /// </summary>
        /// <typeparam name="TEnum">The type of enum.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="flags">The flags.</param>
        /// <returns>
        ///   <c>true</c> if the specified flags is any of; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsAnyOf<TEnum>(
            this TEnum value,
            TEnum flags
        )
            where TEnum : struct
        {
            // Note the argument order: this checks that value's bits all lie in flags. For
            // example, value 2 with flags 2|4 gives true, and value 2|8 gives false.
            return flags.HasFlag( value );
        }

        /// <summary>
        /// Ascertains whether the specified value has none of the flags
        /// in the <paramref name="flags"/> instance.
        /// </summary>
        /// <typeparam name="TEnum">The type of enum.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="flags">The flags.</param>
        /// <returns>
        ///   <c>true</c> if the specified flags is any of; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNotAnyOf<TEnum>(
            this TEnum value,
            TEnum flags
        )
            where TEnum : struct
        {
            return !value.IsAnyOf(
                flags
            );
        }

        /// <summary>
        /// Gets an array of the values of this enumeration with its value less than the specified
        /// <paramref name="value"/>
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>The values with values equal to or than the specified value.</returns>
        public static TEnum[] ValuesLessThan<TEnum>(
            this TEnum value
        ) where TEnum : struct
        {
            // The comparison is inclusive (<=), so the given value itself is part of the result.
            return Enum.GetValues( typeof( TEnum ))
                .Cast<TEnum>()
                .Where(
                    t =>
                        Convert.ToInt32( t )
                            <=
                        Convert.ToInt32( value )
                )
                .ToArray();
        }

        /// <summary>
        /// Gets an array of the values of this enumeration with its value greater than the specified
        /// <paramref name="value"/>
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The values with values more than the specified value.
        /// </returns>
        public static TEnum[] ValuesGreaterThan<TEnum>(
            this TEnum value
        ) where TEnum : struct
        {
            // The comparison is strict (>), so the given value is excluded.
            return Enum.GetValues( typeof( TEnum ))
                .Cast<TEnum>()
                .Where(
                    t =>
                        Convert.ToInt32( t )
                            >
                        Convert.ToInt32( value )
                )
                .ToArray();
        }


        /// <summary>
        /// Ascertains whether the specified value is at least the specified <paramref name=
        /// "minimumValue"/>.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="value">The value to check.</param>
        /// <param name="minimumValue">The minimum value.</param>
        /// <returns><c>true</c> if value is greater or equal to minimum value; otherwise,<c>false</c>.
        /// </returns>
        public static bool IsAtLeast<TEnum>(
            this TEnum value,
            TEnum minimumValue
        ) where TEnum : struct
        {
            // The comparison uses the underlying numeric values, so the order in which members are
            // declared has no effect.
            var valueToCheck = Convert.ToInt32( value );
            var minValue = Convert.ToInt32( minimumValue );

            return valueToCheck >= minValue;
        }

        public static string[] GetDescriptions(
            this Type type
        )
        {
            if ( type == null ||
                 !type.IsEnum )
                throw new ArgumentNullException(
                    "type"
                );

            // Descriptions come back in Enum.GetValues order, which sorts by the underlying value
            // rather than by declaration order.
            return Enum.GetValues(
                    type
                )
                .Cast<Enum>()
                .Select(
                    value =>
                        value.ToDescription()
                )
                .ToArray();
        }

        /// <summary>
        /// A field with a DescriptionAttribute matches only on its description; other fields match
        /// on their name. With no match, default(T) is returned, which cannot be told apart from a
        /// real match on the zero member.
        /// </summary>
        public static T GetValueFromDescription<T>(
            string description
        )
        {
            var type = typeof( T );
            if ( !type.IsEnum )
                throw new InvalidOperationException();

            foreach ( var field in type.GetFields() )
            {
                if ( Attribute.GetCustomAttribute(
                            field,
                            typeof( DescriptionAttribute )
                        ) is DescriptionAttribute
                        attribute )
                {
                    if ( attribute.Description == description )
                        return ( T ) field.GetValue(
                            null
                        );
                }
                else
                {
                    if ( field.Name == description )
                        return ( T ) field.GetValue(
                            null
                        );
                }
            }

            return default( T );
        }

        /// <summary>
        /// Returns the description of the enum field value as a string.
        /// </summary>
        /// <param name="e">The enum field.</param>
        /// <returns>
        /// The field's description, or ToString() if no description is present.
        /// </returns>
        public static string ToDescription(
            this Enum e
        )
        {
            if ( e == null )
            {
                return string.Empty;
            }

            // A combined flag value or an undefined number has a ToString that is not a field
            // name. GetField then returns null, and an empty string is returned.
            var fieldInfo = e.GetType().GetField(
                e.ToString()
            );

            if ( fieldInfo == default( FieldInfo ))
            {
                return string.Empty;
            }

            var descriptions = fieldInfo.GetCustomAttributes(
                    typeof( DescriptionAttribute ),
                    true
                )
                .Cast<DescriptionAttribute>();

            // When several DescriptionAttributes are found, the first one is used.
            return descriptions.Any() ?
                descriptions
                    .First()
                    .Description :
                e.ToString();
        }

        /// <summary>
        /// This works like GetValueFromDescription but reads CodeAttribute. A field that has a code
        /// matches only on that code.
        /// </summary>
        public static T GetValueFromCode<T>(
            this string code
        )
        {
            var type = typeof( T );
            if ( !type.IsEnum )
                throw new InvalidOperationException();

            foreach ( var field in type.GetFields() )
            {
                if ( Attribute.GetCustomAttribute(
                            field,
                            typeof( CodeAttribute )
                        ) is CodeAttribute
                        attribute )
                {
                    if ( attribute.Code == code )
                        return ( T ) field.GetValue(
                            null
                        );
                }
                else
                {
                    if ( field.Name == code )
                        return ( T ) field.GetValue(
                            null
                        );
                }
            }

            return default( T );
        }

        public static string ToCode(
            this Enum e
        )
        {
            if ( e == null )
            {
                return string.Empty;
            }

            // Combined or undefined values find no field, so they return an empty string rather
            // than a code.
            var fieldInfo = e.GetType().GetField(
                e.ToString()
            );

            if ( fieldInfo == default( FieldInfo ))
            {
                return string.Empty;
            }

            var codes = fieldInfo.GetCustomAttributes(
                    typeof( CodeAttribute ),
                    true
                )
                .Cast<CodeAttribute>();

            return codes.Any() ?
                codes
                    .First()
                    .Code :
                e.ToString();
        }

        public static string ToSplitCamelCase(
            this Enum e
        )
        {
            // This inserts a space before each capital letter and then trims the leading one, e.g.
            // "TypographyAlert" becomes "Typography Alert". Consecutive capitals are split singly,
            // so "ABC" becomes "A B C".
            return
                Regex.Replace(
                        e.ToString(),
                        "([A-Z])", " $1",
                        RegexOptions.Compiled
                    )
                    .Trim();
        }

        /// <summary>
        /// Gets a attribute on an enum field value
        /// </summary>
        /// <typeparam name="T">The type of the attribute you want to retrieve</typeparam>
        /// <param name="value">The enum value</param>
        /// <returns>The attribute of type T that exists on the enum value</returns>
        /// <example>string desc = myEnumVariable.GetAttribute&lt;DescriptionAttribute&gt;().Description;</example>
        public static T GetAttribute<T>(
            this Object value
        )
            where T : Attribute
        {
            // The value must be a single named member, since its ToString is looked up as a member
            // name. Inherited attributes are not searched.
            if ( value == null )
                throw new ArgumentNullException( "value" );

            // Look for our attribute
            var attrs = value
                .GetType()
                .GetMember( value.ToString() )[ 0 ]
                .GetCustomAttributes(
                    typeof( T ),
                    false
                );
            if ( !attrs.None() )
                return ( T ) attrs[ 0 ];
            // Return null
            return null;
        }

        public static Editions? GetSupportedEdition(
            this Enum enumeration
        )
        {
            var editionMarker = enumeration.GetAttribute<SupportedInEditionsAttribute>();

            // This returns null when the member has no SupportedInEditionsAttribute.
            return editionMarker?.Edition;
        }

        public static bool IsSupportedInEdition(
            this Enum enumeration,
            Editions currentEdition
        )
        {
            var editionMarker = enumeration.GetSupportedEdition();

            // Unmarked members count as supported in every edition. Marked members require the
            // current edition to be numerically at least the marker.
            return
                editionMarker == null
                ||
                currentEdition.IsAtLeast( editionMarker.Value );
        }

        public static bool IsIgnored(
            this Enum enumeration
        )
        {
            var ignoreAttribute = enumeration.GetAttribute<IgnoreMemberAttribute>();

            return ignoreAttribute != null;
        }

        /// <summary>
        /// Gets the values of the specified <see cref="Enum"/> types where <see cref="Editions"/> attribute
        /// support the specified edition.
        /// </summary>
        /// <param name="enumType">The type of enum.</param>
        /// <param name="currentEdition">The current edition.</param>
        /// <returns>The array requested</returns>
        public static Enum[] GetEnumsAvailableIn(
            this Type enumType,
            Editions currentEdition
        )
        {
            if ( !enumType.IsEnum )
                throw new ArgumentException( "Type {0} is not an Enum.".FormatWith( enumType.Name ) );

            // Ignored members are dropped before the edition check.
            return Enum.GetValues( enumType )
                .Cast<Enum>()
                .Where(
                    enumValue => !enumValue.IsIgnored()
                )
                .Where(
                    enumValue => enumValue.IsSupportedInEdition( currentEdition )
                )
                .ToArray();
        }

        public static string[] GetFlagsAsStringArray(
            this Enum enumeration
        )
        {
            // This relies on Enum.ToString joining flag names with ", ". A non-flag or undefined
            // value gives one element, e.g. "5".
            var value = enumeration.ToString();

            return value.Split(
                new[]
                {
                    ", ",
                }, StringSplitOptions.RemoveEmptyEntries
            );
        }
    }
}
