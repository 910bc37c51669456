using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

using System.Linq;


namespace Calretec.ExpertEstimation.Extensions;

/// <summary>
/// Provides standardised formatting for decimal values
/// </summary>
public static class DecimalExtensions
{

    /// <summary>
    /// Caculates the percentage
    /// </summary>
    /// <param name="value">With this value</param>
    /// <param name="divisor">Divised by this value</param>
    /// <returns>0.25 is 25%</returns>
    public static decimal AsPercentageOf(this decimal value, decimal divisor)
    {
        if (divisor != 0M)
            return value / divisor;

        return 0M;
    }


    /// <summary>
    /// 0.0000000001 for approximate zero tests with <see cref="IsApproxZero(decimal)"/>.
    /// </summary>
    private const decimal ApproxZeroValue = 0.0000000001M;

    /// <summary>
    /// Determines whether the specified value is approximately zero using the <see cref="ApproxZeroValue"/>.
    /// </summary>
    /// <param name="value"></param>
    /// <returns><c>true</c> if the value is approximately zero.</returns>
    public static bool IsApproxZero(this decimal value)
    {
        return Math.Abs(value) < ApproxZeroValue;
    }

    /// <summary>
    /// Determines whether the specified value is null or approximately zero using the <see cref="ApproxZeroValue"/>.
    /// </summary>
    /// <param name="value"></param>
    /// <returns><c>true</c> if the value is null or approximately zero.</returns>
    public static bool IsNullOrApproxZero(this decimal? value)
    {
        return !value.HasValue || value.Value.IsApproxZero();
    }

    /// <summary>
    /// Determines if the specified value is close to the target value
    /// </summary>
    /// <param name="value">The value</param>
    /// <param name="targetValue">The target value</param>
    /// <returns></returns>
    public static bool IsApprox(this decimal value, decimal targetValue)
    {
        return (targetValue - value).IsApproxZero();
    }

    /// <summary>
    /// Factors the specified value with the value provided.
    /// </summary>
    /// <param name="value">The source value.</param>
    /// <param name="factor">The factor.</param>
    /// <returns>The source value multiplied by the factor.</returns>
    public static decimal Factor(this decimal value, decimal factor)
    {
        return value * factor;
    }

    /// <summary>
    /// Factors the specified value with the value provided.
    /// </summary>
    /// <param name="value">The source value.</param>
    /// <param name="factor">The factor.</param>
    /// <returns>The source value multiplied by the factor.</returns>
    public static decimal? Factor(this decimal? value, decimal factor)
    {
        return value.HasValue ? (decimal?)value.Value.Factor(factor) : null;
    }

    /// <summary>
    /// Determines whether the specified value has decimal digits.
    /// </summary>
    /// <param name="value"></param>
    /// <returns><c>true</c> if the specified value has decimal digits; otherwise, <c>false</c>.</returns>a
    public static bool HasDecimalDigits(this decimal value)
    {
        return Decimal.Remainder(value, 1) != 0;
    }

    /// <summary>
    /// Converts an angle to radians.
    /// </summary>
    /// <param name="angle">The angle.</param>
    /// <returns></returns>
    public static decimal ToRadians(this decimal angle)
    {
        return (decimal)(Math.PI * (double)angle / 180);
    }

    /// <summary>
    /// Converts radians to degrees.
    /// </summary>
    /// <param name="radians">The radians.</param>
    /// <returns></returns>
    public static decimal ToDegrees(this decimal radians)
    {
        return radians * 57.29577951308237993927443245M;
    }

    /// <summary>
    /// Truncates the specified value to the provided decimal places.
    /// </summary>
    /// <param name="valueToTruncate">The value to truncate.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static decimal Trunc(this decimal valueToTruncate, int decimalPlaces)
    {
        // round the value to avoid a case where 20.1(closest non-rational representable value to 20.1) is truncated to 20.0
        decimal roundedValueToTruncate = Math.Round(valueToTruncate, decimalPlaces);

        if (valueToTruncate > 0 && roundedValueToTruncate > valueToTruncate)
        {
            return roundedValueToTruncate - new decimal(1, 0, 0, false, (byte)decimalPlaces);
        }
        if (valueToTruncate < 0 && roundedValueToTruncate < valueToTruncate)
        {
            return roundedValueToTruncate + new decimal(1, 0, 0, false, (byte)decimalPlaces);
        }


        return roundedValueToTruncate;
    }

    /// <summary>
    /// Truncates the specified value to the provided decimal places.
    /// </summary>
    /// <param name="value">The value to truncate.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static decimal Trunc(this decimal? value, int decimalPlaces)
    {
        return value.HasValue ? value.Value.Trunc(decimalPlaces) : 0;
    }

    /// <summary>
    /// Truncates the value to as many decimal places as fit in <see cref="Constants.ApiConstants.DecimalLengthLimit"/>
    /// digits together with its integer digits.
    /// </summary>
    public static decimal Trunc(this decimal value)
    {
        var integerDigits = Math.Truncate(Math.Abs(value)).ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
        var decimalPlaces = Math.Max(0, Math.Min(28, Constants.ApiConstants.DecimalLengthLimit - integerDigits));
        return value.Trunc(decimalPlaces);
    }

    /// <summary>
    /// Truncates the value as <see cref="Trunc(decimal)"/> does; null stays null.
    /// </summary>
    public static decimal? Trunc(this decimal? value)
    {
        return value?.Trunc();
    }


    /// <summary>
    /// Totals the values contained in the decimal collection, handling null values
    /// </summary>
    /// <param name="values">Potentially null values contained in a decimal collection</param>
    /// <returns>The sum of the values, or null if all the values are null</returns>
    public static decimal? SumWithNullCheck(this IEnumerable<decimal?> values)
    {
        var total = (decimal?)0;
        var allTheReturnedValuesAreNull = true;

        foreach (var value in values)
        {
            if (value != null)
            {
                allTheReturnedValuesAreNull = false;
                total += value;
            }
        }
        return allTheReturnedValuesAreNull ? (decimal?)null : total;
    }

    /// <summary>
    /// Rounds the specified value to the provided decimal places.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static decimal? Round(this decimal? value, int decimalPlaces)
    {
        return value.HasValue ? (decimal?)Math.Round(value.Value, decimalPlaces) : null;
    }

    /// <summary>
    /// Rounds to 7 decimal places
    /// </summary>
    /// <param name="value">The value</param>
    /// <returns>The value rounded to 7 decimal places</returns>
    public static decimal Round(this decimal value)
    {
        return Round(value, 7);
    }

    /// <summary>
    /// Rounds the specified value to the provided decimal places.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static decimal Round(this decimal value, int decimalPlaces)
    {
        return Math.Round(value, decimalPlaces);
    }

    /// <summary>
    /// Rounds the current value and returns it as a string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <param name="asCurrency">if set to <c>true</c> [as currency].</param>
    /// <param name="nullAsZero">if set to <c>true</c> [null as zero].</param>
    /// <returns></returns>
    public static string RoundAndToString(this decimal? value, int decimalPlaces, bool asCurrency = false, bool nullAsZero = false)
    {
        if (value.HasValue)
            return value.Value.RoundAndToString(decimalPlaces, asCurrency);

        return nullAsZero ? decimal.Zero.RoundAndToString(decimalPlaces, asCurrency) : null;
    }

    /// <summary>
    /// Rounds the current value and returns it as a string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <param name="asCurrency">if set to <c>true</c> [as currency].</param>
    /// <returns></returns>
    public static string RoundAndToString(this decimal value, int decimalPlaces, bool asCurrency = false)
    {
        var stringFormat = asCurrency
        ? string.Format("c{0}", decimalPlaces)
        : string.Format("n{0}", decimalPlaces);

        return Math.Round(value, decimalPlaces).ToString(stringFormat);
    }

    /// <summary>
    /// Rounds the current value and returns it as a string percentage.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <param name="asCurrency">if set to <c>true</c> [as currency].</param>
    /// <returns></returns>
    public static string RoundAndToPercentageString(this decimal? value, int decimalPlaces, bool asCurrency = false)
    {
        const int pctMultiplier = 100;
        return value != null ? $"{(value * pctMultiplier).RoundAndToString(decimalPlaces, asCurrency)}%" : null;
    }

    /// <summary>
    /// Rounds the current value and returns it as a string percentage.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <param name="asCurrency">if set to <c>true</c> [as currency].</param>
    /// <returns></returns>
    public static string RoundAndToPercentageString(this decimal value, int decimalPlaces, bool asCurrency = false)
    {
        const int pctMultiplier = 100;
        return $"{(value * pctMultiplier).RoundAndToString(decimalPlaces, asCurrency)}%";
    }

    /// <summary>
    /// Determines whether the specified value is null or equals zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public static bool IsNullOrZero(this decimal? value)
    {
        return value == null || value.GetValueOrDefault().IsZero();
    }

    /// <summary>
    /// Determines whether the specified value is not null or it does not equals zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public static bool IsNotNullOrZero(this decimal? value)
    {
        return !value.IsNullOrZero();
    }

    /// <summary>
    /// Determines whether the specified value equals zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public static bool IsZero(this decimal value)
    {
        return value.Equals(0);
    }
    /// <summary>
    /// Determines whether the specified value is greater than a specified threshold.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="threshold">The threshold.</param>
    /// <returns></returns>
    public static bool IsGreaterThan(this decimal? value, decimal? threshold)
    {
        return value != null && threshold != null && value.Value > threshold.Value;
    }

    /// <summary>
    /// Determines whether the specified value is not greater than a specified threshold.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="threshold">The threshold.</param>
    /// <returns></returns>
    public static bool IsNotGreaterThan(this decimal? value, decimal? threshold)
    {
        return !value.IsGreaterThan(threshold);
    }

    /// <summary>
    /// Determines whether the specified value is lesser than a specified threshold.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="threshold">The threshold.</param>
    /// <returns></returns>
    public static bool IsLessThan(this decimal? value, decimal? threshold)
    {
        return value != null && threshold != null && value.Value < threshold.Value;
    }

    /// <summary>
    /// Determines whether the specified value is not lesser than a specified threshold.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="threshold">The threshold.</param>
    /// <returns></returns>
    public static bool IsNotLessThan(this decimal? value, decimal? threshold)
    {
        return !value.IsLessThan(threshold);
    }

    /// <summary>
    /// Determines whether the specified value has more decimal places than a specified decimal place value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static bool HasMoreDecimalPlacesThan(this decimal? value, int? decimalPlaces)
    {
        if (!decimalPlaces.HasValue || !value.HasValue)
            return false;

        var newValue = (value.Value) * ((decimal)Math.Pow(10, decimalPlaces.Value));
        return (newValue) != Math.Floor(newValue);
    }

    /// <summary>
    /// Determines whether the specified value has more decimal places than a specified decimal place value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="decimalPlaces">The decimal places.</param>
    /// <returns></returns>
    public static bool DoesntHaveMoreDecimalPlacesThan(this decimal? value, int? decimalPlaces)
    {
        return !value.HasMoreDecimalPlacesThan(decimalPlaces);
    }

    /// <summary>
    /// Divides a value by a divisor, gracefully handling things where the divisor is equal to zero.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="divisor">The divisor.</param>
    /// <returns></returns>
    public static decimal? DivideBy(this decimal? value, decimal? divisor)
    {
        return !divisor.IsNullOrZero() ? value / divisor : (decimal?)null;
    }

    public static decimal? SumNullableDecimals(this decimal? a, decimal?[] values)
    {
        if (!a.HasValue && values.All(i => !i.HasValue))
            return null;

        return a.GetValueOrDefault(0.00M) + values.Sum(value => value.GetValueOrDefault(0.00M));
    }

    public static int Scale(this decimal value)
    {
        string s = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        int i = s.IndexOf('.');
        if (i >= 0)
            return s.Length - (i + 1);

        return 0; // no digits after dot
    }
}
