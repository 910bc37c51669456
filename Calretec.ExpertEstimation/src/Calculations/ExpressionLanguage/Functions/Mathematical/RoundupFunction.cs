/*
 * Rounds a nullable decimal away from zero at a given number of decimal places, and a negative
 * place count rounds to tens, hundreds and so on. A missing argument yields null, and a fractional
 * place count throws ArgumentException.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class RoundupFunction
    {
        [Description("Rounds up the specified number (away from zero)")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The number to round up")] decimal? value,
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
                throw new ArgumentException("The roundup function can only accept whole numbers as the numDigits argument", nameof(numDigits));
            }

            // This is 10 to the power of the place count, computed in double and cast to decimal.
            // A count of -2 gives 0.01, so the same scale-and-divide steps also cover negative
            // counts.
            var multiplier = (decimal) Math.Pow(10.00d, (int) numDigits.Value);
            var number = value.Value * multiplier;
            // Floor for negatives and Ceiling for positives both move away from zero. For example,
            // 2.561 with 2 becomes 256.1, then 257, then 2.57; -2.561 gives -2.57; 1201 with -2
            // gives 1300.
            return (number < 0.00M ? Math.Floor(number) : Math.Ceiling(number)) / multiplier;
        }
    }
}
