/*
 * Rounds a nullable decimal to a given number of decimal places, with midpoints going away from
 * zero, and a negative place count rounds to tens, hundreds and so on. Missing arguments throw
 * ArgumentNullException and a fractional place count throws ArgumentException.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class RoundFunction
    {
        [Description("Rounds the specified number (away from zero for midpoint values)")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The number to round")] decimal? value, 
            [Description("The number of decimal places to round to. Negative numbers are allowed. If not specified, 0 is used")] decimal? numDigits = 0)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The default of 0 applies only when the argument is omitted; an explicit null still
            // reaches this check and throws.
            if (!numDigits.HasValue)
            {
                throw new ArgumentNullException(nameof(numDigits));
            }
            
            // The place count is checked here, before the (int) casts below, because those casts
            // would otherwise drop any fraction silently.
            if (numDigits.Value.HasDecimalDigits())
            {
                throw new ArgumentException("The round function can only accept whole numbers as the numDigits argument", nameof(numDigits));
            }

            if (numDigits < 0)
            {
                // For a negative place count the value is scaled down, rounded to an integer and
                // scaled back up. For example, 1250 with -2 gives a multiplier of 100, 12.5 rounds
                // to 13, and the result is 1300.
                var multiplier = (decimal) Math.Pow(10.00d, (int) numDigits.Value * - 1);
                return Math.Round(value.Value / multiplier, MidpointRounding.AwayFromZero) * multiplier;
            }

            // Midpoints go away from zero, so 2.345 with 2 gives 2.35. Math.Round throws
            // ArgumentOutOfRangeException for more than 28 places.
            return Math.Round(value.Value, (int) numDigits.Value, MidpointRounding.AwayFromZero);
        }
    }
}
