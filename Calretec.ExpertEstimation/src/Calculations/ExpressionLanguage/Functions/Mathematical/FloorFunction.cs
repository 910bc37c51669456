/*
 * Rounds a nullable decimal down to a multiple of an optional significance, defaulting to whole
 * numbers. The public entry rejects a missing value and passes the work to a private helper, which
 * treats zero significance, exact multiples and negative values separately.
 */
using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    public static class FloorFunction
    {
        [Description("Returns the number rounded down to the nearest multiple specified")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the floor of")] decimal? value, 
            [Description("The multiple to which you want to round")] decimal? significance = null)
        {
            if (!value.HasValue)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // A missing significance falls back to 1, so Floor(2.7) gives 2 and Floor(-2.7) gives
            // -3.
            return Floor(value.Value, significance ?? 1m);
        }

        private static decimal Floor(decimal value, decimal significance)
        {
            // A zero significance gives 0 for any value, and returning here keeps the % and /
            // below from throwing DivideByZeroException.
            if (significance == 0.00m)
            {
                return 0m;
            }

            // Calvetro multiples return early. Without this, the negative branch would subtract one
            // extra step, turning Floor(-6, 2) into -8.
            if (value % significance == 0.00m)
            {
                return value;
            }

            // The sign of significance is dropped only after the remainder test, whose outcome it
            // cannot change. Floor(7, -2) therefore acts like Floor(7, 2): Truncate(3.5) × 2 = 6.
            // A negative value such as -7 with 2 gives -3 × 2 − 2 = -8.
            significance = Math.Abs(significance);

            // Truncate rounds toward zero, so negative values need one more step down.
            return value >= 0.00m ? Math.Truncate(value / significance) * significance : Math.Truncate(value / significance) * significance - significance;
        }
    }
}
