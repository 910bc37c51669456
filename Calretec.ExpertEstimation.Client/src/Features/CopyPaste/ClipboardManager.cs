/*
 * Checks pasted clipboard question values and converts values to a target type by reflection.
 * ConvertIt.To picks a branch from AssignmentInspector's type checks, parses nullable targets
 * through their underlying type, and otherwise returns the value's string form.
 */
using System;
using System.Globalization;
using System.Reflection;
using DevExpress.Data.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Helpers;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public static class ValidationHelperClass
    {
        /// <summary>
        /// Null fails; otherwise all three checks on Value against MaxValue, MinValue and
        /// DecimalPlaces must pass.
        /// </summary>
        public static bool IsValid(this ClipboardModel.QuestionDefineClipboardModel item)
        {
            if (item == null)
                return false;

            return item.Value.IsNotGreaterThan(item.MaxValue)
                && item.Value.IsNotLessThan(item.MinValue)
                && item.Value.DoesntHaveMoreDecimalPlacesThan(item.DecimalPlaces);
        }
    }

	public static class ConvertIt
	{
		public static object To(Type type, object value)
		{
			// Reference types get null; value types get a default instance, such as 0 for int.
			if (value == null)
			{
				if (!type.IsValueType)
				{
					return null;
				}

				return Activator.CreateInstance(type);
			}

			// An exact type match skips the string round trip.
			if (value.GetType() == type)
			{
				return value;
			}

			var stringValue = value.ToString();
			// Non-null only for Nullable<T>; parsing then targets T.
			var underlyingType = Nullable.GetUnderlyingType(type);

			if (AssignmentInspector.IsEnumType(type))
			{
				if (underlyingType != null)
				{
					// Parsing ignores case; an unknown name throws.
					return Enum.Parse(underlyingType, stringValue, true);
				}

				return Enum.Parse(type, stringValue, true);
			}

			if (AssignmentInspector.IsNumericType(type))
			{
				MethodInfo parseMethod;
				if (underlyingType != null)
				{
					// For nullable numbers, empty text gives null instead of a parse failure.
					if (!string.IsNullOrEmpty(stringValue))
					{
						parseMethod = underlyingType.GetMethod(
							"Parse",
							new[]
							{
								typeof(string),
								typeof(NumberStyles),
								typeof(CultureInfo)
							});
						// NumberStyles.Any with the current culture accepts group separators and
						// currency symbols, so under en-US "1,234.5" parses to 1234.5 for decimal.
						return parseMethod
							.Invoke(
								null,
								new object[]
								{
									value.ToString(),
									NumberStyles.Any,
									CultureInfo.CurrentCulture
								});
					}

					return null;
				}

				parseMethod = type.GetMethod(
					"Parse",
					new[]
					{
						typeof(string),
						typeof(NumberStyles),
						typeof(CultureInfo)
					});
				return parseMethod
					.Invoke(
						null,
						new object[]
						{
							value.ToString(),
							NumberStyles.Any,
							CultureInfo.CurrentCulture
						});
			}

			if (AssignmentInspector.IsBooleanType(type))
			{
				// Empty text becomes false, even for bool?.
				if (string.IsNullOrEmpty(stringValue))
				{
					return false;
				}

				if (underlyingType != null)
				{
					// If no Parse(string) overload is found, the result is null.
					return underlyingType
						.GetMethod("Parse", new[] { typeof(string) })
						?.Invoke(null, new object[] { TranslateBooleanValue(value.ToString()) });
				}

				return type
					.GetMethod("Parse", new[] { typeof(string) })
					?.Invoke(null, new object[] { TranslateBooleanValue(value.ToString()) });
			}

			if (AssignmentInspector.IsGuidType(type) || AssignmentInspector.IsDateTimeType(type))
			{
				if (underlyingType != null)
				{
					// Empty text gives null for Guid? and DateTime?; for non-nullable targets a
					// parse failure surfaces wrapped by Invoke.
					if (!string.IsNullOrEmpty(stringValue))
					{
						return underlyingType
							.GetMethod("Parse", new[] { typeof(string) })
							.Invoke(null, new object[] { value.ToString() });
					}

					return null;
				}

				return type
					.GetMethod("Parse", new[] { typeof(string) })
					.Invoke(null, new object[] { value.ToString() });
			}

			// Any other type receives the value's ToString text.
			return stringValue;
		}

		/// <summary>
		/// Trims the text and maps entries in AssignmentInspector's true list, checked first, or
		/// false list to bool.TrueString or bool.FalseString, ignoring case; unmatched text is
		/// returned trimmed for bool.Parse.
		/// </summary>
		private static string TranslateBooleanValue(string booleanValue)
		{
			booleanValue = booleanValue.Trim();

			if (AssignmentInspector
				    .BooleanTrueValues
				    .FindIndex(v => v.Equals(booleanValue, StringComparison.OrdinalIgnoreCase)) !=
			    -1)
			{
				return bool.TrueString;
			}

			if (AssignmentInspector
				    .BooleanFalseValues
				    .FindIndex(v => v.Equals(booleanValue, StringComparison.OrdinalIgnoreCase)) !=
			    -1)
			{
				return bool.FalseString;
			}

			return booleanValue;
		}
	}
}
