/*
 * Truncates a nullable decimal toward zero at a given number of decimal places, and a negative
 * place count truncates to tens, hundreds and so on. Unlike the round function, a missing argument
 * yields null instead of an exception.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class RounddnFunction
    {
        [Description("Rounds down the specified number (towards zero)")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The number to round down")] decimal? value,
            [Description("The number of decimal places to round to. Negative numbers are allowed. If not specified, 0 is used")] decimal? numDigits = 0)
        {
            if (!value.HasValue || !numDigits.HasValue)
            {
                return null;
            }
            
            // Only a fractional place count is rejected, and the check runs before the (int) cast
            // below would drop the fraction.
            if (numDigits.Value.HasDecimalDigits())
            {
                throw new ArgumentException("The rounddn function can only accept whole numbers as the numDigits argument", nameof(numDigits));
            }

            // This is 10 to the power of the place count, computed in double and cast to decimal.
            // A count of -2 gives 0.01, so the same scale-and-divide steps also cover negative
            // counts.
            var multiplier = (decimal) Math.Pow(10.00d, (int) numDigits.Value);
            var number = value.Value * multiplier;
            // Ceiling for negatives and Floor for positives both move toward zero. For example,
            // -2.567 with 2 becomes -256.7, then -256, then -2.56; 1299 with -2 becomes 12.99,
            // then 12, then 1200.
            return (number < 0.00M ? Math.Ceiling(number) : Math.Floor(number)) / multiplier;
        }
    }
}
