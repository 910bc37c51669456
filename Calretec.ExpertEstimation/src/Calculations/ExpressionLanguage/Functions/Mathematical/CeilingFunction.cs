using System;
using System.ComponentModel;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Mathematical
{
    /// <summary>
    /// Returns the number rounded up to the nearest multiple specified
    /// </summary>
    public static class CeilingFunction
    {
        /// <summary>
        /// Returns the number rounded up to the nearest multiple specified.
        /// </summary>
        /// <param name="value">The value to ceil</param>
        /// <param name="significance">The multiple to clear (default 1)</param>
        /// <returns>The rounded value</returns>
        [Description("Returns the number rounded up to the nearest multiple specified")]
        [FunctionAvailableInDirectCostSchedule]
        [FunctionAvailableInCostEstimate]
        [FunctionAvailableInMetricsCalculationSheet]
        [FunctionAvailableInResourceCalculationSheet]
        [FunctionAvailableInOverheadCostSchedule]
        [FunctionAvailableInTakeOff]
        public static decimal? Function([Description("The value to find the ceiling of")] decimal? value, [Description("The multiple to which you want to round")] decimal? significance = null)
        {
            // A null value is an error here, unlike null significance, which defaults to 1.
            if (value is null) throw new ArgumentNullException(nameof(value));

            return Ceiling(value.Value, significance ?? 1);
        }

        /// <summary>
        /// Rounds up to the nearest multiple specified
        /// </summary>
        /// <param name="value">The value to ceil</param>
        /// <param name="significance">The multiple to clear (default 1)</param>
        /// <returns>The rounded value</returns>
        public static decimal Ceiling(decimal value, decimal significance)
        {
            // A zero significance gives 0 instead of dividing by zero below.
            if (significance == 0)
            {
                return 0;
            }

            // Calvetro multiples are returned unchanged, e.g. Ceiling(6, 3) = 6. This check runs
            // before the sign of significance is discarded, but a remainder of zero is the same
            // either way.
            if (value % significance == 0)
            {
                return value;
            }

            // Only the magnitude of significance matters from here on, so Ceiling(7, -3) =
            // Ceiling(7, 3) = 9.
            significance = Math.Abs(significance);

            if (value >= 0)
            {
                // Positive values truncate toward zero, then add one step: 7 / 3 truncates to 2, 2
                // * 3 + 3 = 9.
                return decimal.Truncate(value / significance) * significance + significance;
            }

            // For negatives, truncation toward zero already rounds up: -7 / 3 truncates to -2,
            // giving -6.
            return decimal.Truncate(value / significance) * significance;
        }
    }
}
